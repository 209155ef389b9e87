/*
 * Lets MD units change connect info without any condition and otherwise relies on the answers of
 * UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MDの実施可否情報を管理します。
    /// </summary>
    /// <remarks></remarks>
    internal sealed class IUnitEnablesMD : UnitEnablesBase
    {

        #region 引数付コンストラクター
        internal IUnitEnablesMD(UnitAttribute unitAttribute) : base(unitAttribute)
        {
        }
        #endregion

        #region 接続情報

        /// <summary>
        /// 接続情報の可否を返します。
        /// </summary>
        /// <returns>True：接続情報可能</returns>
        /// <remarks></remarks>
        public override bool CanChangeConnectInfo()
        {
            // The result is constant; MD attribute values such as the type code are never
            // consulted.
            return true;
        }
        #endregion

    }
}
