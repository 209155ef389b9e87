namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IUnitのフラグ用クラス(FCU)
    /// </summary>
    internal sealed class IUnitEnablesFCU : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">アドレスごとに管理元となるインスタンス</param>
        internal IUnitEnablesFCU(UnitAttribute unitAttribute)
        : base(unitAttribute)
        {}

        /// <summary>
        /// 機器状態モニタ
        /// </summary>
        public override bool CanStatusMonitor()
        {
            // The FCU turns on status monitoring, operation and error history; anything not
            // overridden keeps the base setting.
            return true;
        }
        /// <summary>
        /// 操作機能
        /// </summary>
        public override bool CanOperate()
        {
            return true;
        }
        /// <summary>
        /// エラーヒストリモニタ
        /// </summary>
        public override bool CanErrorHistory()
        {
            return true;
        }
    }
}
