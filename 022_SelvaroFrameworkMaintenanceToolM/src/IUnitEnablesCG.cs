namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラーナイトパージ系 実行可能処理リスト
    /// </summary>
    internal sealed class IUnitEnablesCG : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IUnitEnablesCG(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 接続情報の変更が可能か？
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            // Only connect-info changes are enabled for this family.
            return true;
        }
    }
}
