/*
 * Permits connection-setting changes and error history by returning true for both. Every other
 * capability check comes unchanged from UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// CCH機器の接続時の制限
    /// </summary>
    internal sealed class IUnitEnablesAHC : UnitEnablesBase
    {
        internal IUnitEnablesAHC(UnitAttribute a) : base(a) { }


        /// <summary>
        /// 通信アドレス等の変更
        /// </summary>
        public override bool CanChangeConnectInfo()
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
    }

}
