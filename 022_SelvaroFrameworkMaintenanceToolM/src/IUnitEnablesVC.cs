
/*
 * Enables status monitoring, operation, error history and connect-info update by returning true
 * for every unit of this type, whatever its model codes or connection. All remaining capability
 * checks keep the UnitEnablesBase result. IndividualMonitorVC fills the unit's capacity and error
 * code into UnitAttributeVC.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存の全熱交換ユニットの機能設定クラス</summary>
    internal sealed class IUnitEnablesVC : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesVC(UnitAttribute a) : base(a) { }

        #region IUnitEnablesより継承したメンバメソッド、プロパティ等

        /// <summary>
        /// 状態監視が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// 操作が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanOperate()
        {
            return true;
        }

        /// <summary>
        /// エラー履歴が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanErrorHistory()
        {
            return true;
        }

        /// <summary>
        /// 接続情報更新が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
        #endregion
    }
}
