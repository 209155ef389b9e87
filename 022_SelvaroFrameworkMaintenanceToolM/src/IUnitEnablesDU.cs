
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 室外ユニット
    /// （排気ユニット）
    /// </summary>
    internal sealed class IUnitEnablesDU : UnitEnablesBase
    {
        /// <summary>
        /// 室外ユニット属性クラスのコンストラクタ
        /// </summary>
        /// <param name="a">アドレス属性</param>
        internal IUnitEnablesDU(UnitAttribute a) : base(a) { }

        /// <summary>
        /// ステータスモニタ出きるかどうかの判定
        /// </summary>
        public override bool CanStatusMonitor() => true;

        /// <summary>
        /// 接続情報モニタできるかどうかの判定
        /// </summary>
        public override bool CanConnectInfo() => true;

        /// <summary>
        /// 異常履歴モニタできるかどうかの判定
        /// </summary>
        public override bool CanErrorHistory() => true;

        /// <summary>
        /// 事前異常対応かどうかの判定
        /// </summary>
        public override bool CanPreErrorMonitor() => true;
    }
}
