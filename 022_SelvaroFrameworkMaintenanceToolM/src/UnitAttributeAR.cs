/*
 * Unit record for the AR type. It supplies a constant type name, and its constructor sets the
 * base-class fields to placeholders plus the address and library instance.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 省エネアシスト（未使用）のユニット情報クラス
    /// </summary>
    public class UnitAttributeAR : UnitAttribute
    {
        #region プロパティ

        /// <summary>
        /// ユニットタイプ名を取得する
        /// </summary>
        public override string AttributeName
        {
            // Fixed constant, independent of any monitored data.
            get { return Constants.UnitTypeNameAr; }
        }
        #endregion プロパティ

        /// <summary>
        /// 種別機種内部型番クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        public UnitAttributeAR(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            // 999 marks the attribute, kisyu, type and factory codes as unknown.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0f;
            // MSPEC_NON and the NOT_ constants below mark spec, versions and unit type as unknown.
            _mSpec = MainteToolNetLibrary.MSPEC_NON;
            _softwareVersion = Constants.NOT_SOFTWAREVERSION;
            _subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
            _unitType = Constants.NOT_BNRUNITTYPE;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }
    }
}
