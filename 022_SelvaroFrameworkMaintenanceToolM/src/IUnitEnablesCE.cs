namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラーロスナイ系 実行可能処理リスト
    /// </summary>
    internal sealed class IUnitEnablesCE : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IUnitEnablesCE(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 状態監視が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanStatusMonitor()
        {
            // All capabilities here return a constant true, including operation and chiller
            // function setting.
            return true;
        }

        /// <summary>
        /// 運転制御が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanOperate()
        {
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
        /// 自己診断モニタが可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanSelfDiagnosisMonitor()
        {
            return true;
        }

        /// <summary>
        /// チラー機能設定が可能か？
        /// </summary>
        public override bool CanSettingFunctionChiller()
        {
            return true;
        }
    }
}
