namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IUnitのフラグ用クラス(FL)
    /// </summary>
    internal sealed class IUnitEnablesFL : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">アドレスごとに管理元となるインスタンス</param>
        internal IUnitEnablesFL(UnitAttribute unitAttribute)
        : base(unitAttribute)
        {}

        /// <summary>
        /// 機器状態モニタ
        /// </summary>
        public override bool CanStatusMonitor()
        {
            // The FL turns on status, operation, error history and connection change; other flags
            // keep the base setting.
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
        /// <summary>
        /// 接続変更
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
    }
}
