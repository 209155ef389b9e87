/*
 * Holds the attribute data for one MA unit. It fills the shared UnitAttribute fields with starting
 * values and supplies a localized attribute name. It has no capacity or operation-status data of
 * its own, so it implements neither IOperationStatus nor IIndoorSeries.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 属性：MAを管理します。
    /// </summary>
    /// <remarks></remarks>
    public class UnitAttributeMA : UnitAttribute
    {

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// 情報の初期化を行います。
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        /// <param name="mtNetPackage">本監視で使用しているメインテナンスツールネットライブラリ</param>
        /// <remarks></remarks>
        public UnitAttributeMA(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The numeric codes start at 999, the same starting value used by the other attribute
            // classes here, and the monitor generation starts at 0.
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0;
            _mSpec = 999;
            _softwareVersion = OT.SetSotwereVersion;
            _subSoftwareVersion = OT.SetSotwereVersion;
            _unitType = OT.SetSotwereVersion;
            _unitTypeName = "";
            // The library reference is kept for code that needs shared settings later, such as
            // display types.
            _mtNetPackage = mtNetPackage;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 属性名を返します。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public override string AttributeName
        {
            get
            {
                // The text comes from the resource file, so the displayed name can change with the
                // resource culture without any code change.
                return Resources.AttributeMA;
            }
        }
        #endregion

        #endregion

    }
}
