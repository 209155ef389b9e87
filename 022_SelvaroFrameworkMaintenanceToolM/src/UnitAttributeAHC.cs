/*
 * Record for a unit kind that has base identification and connection data plus a spec version. It
 * implements neither IOperationStatus nor IIndoorSeries, so monitors that test for those
 * interfaces skip capacity, group and operating values for it.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// AHCクラス
    /// </summary>
    public class UnitAttributeAHC : UnitAttribute
    {
        /// <summary>
        /// コールドチェーンの仕様バージョン
        /// </summary>
        public int SpecVer { get; private set; }

        /// <summary>
        /// 属性名
        /// </summary>
        public override string AttributeName
        {
            get { return global::Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources.UnitAttributeAHC_AttributeName; }
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="adr">通信アドレス</param>
        /// <param name="mtNetPackage">MainteToolNetLibrary</param>
        public UnitAttributeAHC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0.0F;
            _mSpec = 999;
            _softwareVersion = tv.dak();
            _subSoftwareVersion = tv.dak();
            _unitType = tv.dak();

            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }

        /// <summary>
        /// バージョン情報設定
        /// </summary>
        /// <param name="specVer"></param>
        public void SetSpecVer(int specVer)
        {
            // SpecVer is 0 until this is called; the constructor does not set it, and the private
            // setter leaves this method as the only way to change it.
            SpecVer = specVer;
        }
    }
}
