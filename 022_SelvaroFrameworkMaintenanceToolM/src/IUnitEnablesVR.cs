
/*
 * Turns on connect-info update for every unit of this type, with no model or connection check. All
 * other capability checks are left to UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存の連続風量調整ユニットの機能設定クラス</summary>
    internal sealed class IUnitEnablesVR : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesVR(UnitAttribute a) : base(a) { }

        #region IUnitEnablesより継承したメンバメソッド、プロパティ等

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
