
/*
 * Turns on status, pre-error, error history and memory monitoring for this unit kind. These
 * answers are fixed and ignore the attribute; every other capability keeps the base class answer.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    // ミニチラー、電池空調
    internal sealed class IUnitEnablesCS : UnitEnablesBase
    {
        /// <summary>
        /// ミニチラー対応アドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="a">アドレス属性</param>
        internal IUnitEnablesCS(UnitAttribute a) : base(a) { }

        public override bool CanStatusMonitor() => true;
        public override bool CanPreErrorMonitor() => true;

        public override bool CanErrorHistory() => true;
        public override bool CanMemoryMonitor() => true;
    }
}
