/*
 * Holds the attribute data for one MD unit. It fills the shared UnitAttribute fields with starting
 * values and supplies a localized attribute name, and it adds no operation-status or indoor-series
 * data of its own.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 属性：MDを管理します。
    /// </summary>
    /// <remarks></remarks>
    public class UnitAttributeMD : UnitAttribute
    {

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// 情報の初期化を行います。
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        /// <param name="mtNetPackage">本監視で使用しているメインテナンスツールネットライブラリ</param>
        /// <remarks></remarks>
        public UnitAttributeMD(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The address and library come from the caller, the numeric codes start at 999, and
            // the monitor generation starts at 0.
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
            // The library reference is kept on the base so that shared settings can be reached
            // later.
            _mtNetPackage = mtNetPackage;
        }
        #endregion

        #region var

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
                // The text comes from the resource file, so the displayed name follows the
                // resource culture.
                return Resources.AttributeMD;
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
