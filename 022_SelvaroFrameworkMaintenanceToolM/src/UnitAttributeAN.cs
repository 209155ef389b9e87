/*
 * Unit record for the AN type. It supplies a constant type name and, in its constructor, sets
 * every base-class field to a placeholder or to the passed library instance.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// サービスプロジェクターモニター（未使用）のユニット情報クラス
    /// </summary>
    public class UnitAttributeAN : UnitAttribute
    {
        #region プロパティ

        /// <summary>
        /// ユニットタイプ名を取得する
        /// </summary>
        public override string AttributeName
        {
            // Fixed constant, independent of any monitored data.
            get { return Constants.UnitTypeNameAn; }
        }

        #endregion プロパティ

        /// <summary>
        /// 種別機種内部型番クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="mtNetPackage">MtNetライブラリのインスタンス</param>
        public UnitAttributeAN(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            // 999 marks the attribute, kisyu, type and factory codes as not yet known.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0f;
            // MSPEC_NON, together with the NOT_ constants below, marks spec, software versions and
            // unit type as unknown.
            _mSpec = MainteToolNetLibrary.MSPEC_NON;
            _softwareVersion = Constants.NOT_SOFTWAREVERSION;
            _subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
            _unitType = Constants.NOT_BNRUNITTYPE;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }
    }
}
