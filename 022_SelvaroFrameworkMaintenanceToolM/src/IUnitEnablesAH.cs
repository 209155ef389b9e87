/*
 * Grants an AH unit four capabilities: status monitoring, operation, error history and changing
 * connection settings. Each of these overrides returns true with no condition. Every other check
 * keeps the behaviour of UnitEnablesBase, which receives the unit attribute through the
 * constructor.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// AH機器の接続時の制限
    /// </summary>
    internal sealed class IUnitEnablesAH : UnitEnablesBase
    {
        internal IUnitEnablesAH(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 状態監視
        /// </summary>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// 運転操作
        /// </summary>
        public override bool CanOperate()
        {
            return true;
        }

        /// <summary>
        /// エラー履歴
        /// </summary>
        public override bool CanErrorHistory()
        {
            return true;
        }

        /// <summary>
        /// 通信アドレス等の変更
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
    }

}
