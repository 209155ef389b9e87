/*
 * Grants MB units status monitoring and connect-info changes without any condition; all other
 * capability queries are left to UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MBの実施可否情報を管理します。
    /// </summary>
    /// <remarks></remarks>
    internal sealed class IUnitEnablesMB : UnitEnablesBase
    {

        #region 引数付コンストラクター
        /// <summary>
        /// No state is added here; the attribute goes straight to the base constructor.
        /// </summary>
        internal IUnitEnablesMB(UnitAttribute unitAttribute) : base(unitAttribute)
        {
        }
        #endregion

        #region 状態監視

        /// <summary>
        /// 状態監視の可否を返します。
        /// </summary>
        /// <returns>True：状態監視可</returns>
        /// <remarks></remarks>
        public override bool CanStatusMonitor()
        {
            // The result is constant and does not depend on the MB unit's attribute values.
            return true;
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
            return true;
        }
        #endregion

    }
}
