
/*
 * Capability settings for units with no model-specific class. It overrides just the connect-info
 * update check, which returns true, and every other check keeps the UnitEnablesBase result.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存のユニットが存在しない不明ユニットの機能設定クラス</summary>
    internal class IUnitEnablesAllDisabled : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesAllDisabled(UnitAttribute a) : base(a) { }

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
