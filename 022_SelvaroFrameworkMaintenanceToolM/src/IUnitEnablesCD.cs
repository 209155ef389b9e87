namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// キャビファン系 実行可能処理リスト
    /// </summary>
    internal class IUnitEnablesCD : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IUnitEnablesCD(UnitAttribute a) : base(a) { }

        /// <summary>
        /// エラー履歴の取得が可能か？
        /// </summary>
        public override bool CanErrorHistory()
        {
            // Only error history is enabled; every other capability keeps the base default.
            return true;
        }
    }
}
