namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ロスナイ系 実行可能処理リスト
    /// </summary>
    internal sealed class IUnitEnablesCC : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IUnitEnablesCC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 状態監視が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanStatusMonitor()
        {
            // Every capability override in this class returns a constant true, independent of the
            // unit's codes.
            return true;
        }

        /// <summary>
        /// 表示データ監視が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanPreErrorMonitor()
        {
            return true;
        }

        /// <summary>
        /// エラー履歴の取得が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanErrorHistory()
        {
            return true;
        }

        /// <summary>
        /// 不揮発性メモリデータ取得可否
        /// </summary>
        /// <returns></returns>
        public override bool CanMemoryMonitor()
        {
            return true;
        }
    }
}
