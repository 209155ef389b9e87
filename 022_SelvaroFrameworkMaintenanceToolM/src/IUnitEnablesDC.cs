
/*
 * Reports the capabilities for this unit kind. Error history is always offered, and operation
 * depends on the stored KisyuCode.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal sealed class IUnitEnablesDC : UnitEnablesBase
    {
        /// <summary>
        /// Dc属性クラスのコンストラクタ
        /// </summary>
        /// <param name="a">アドレス属性</param>
        internal IUnitEnablesDC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 試運転などで使用することができるかどうかの判定
        /// </summary>
        public override bool CanOperate()
        {
            // KisyuCode 243 alone blocks operation; any other code, including the 999 the
            // attribute constructors preset, allows it.
            if (UnitAtr.KisyuCode == 243)
            {
                return false;
            }
            return true;
        }
        public override bool CanErrorHistory() => true;
    }
}
