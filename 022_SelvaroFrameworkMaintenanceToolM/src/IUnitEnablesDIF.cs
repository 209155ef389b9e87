
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インバーター用
    /// </summary>
    internal sealed class IUnitEnablesDIF : UnitEnablesBase
    {
        /// <summary>
        /// インバーター属性クラスのコンストラクタ
        /// </summary>
        /// <param name="a">アドレス属性</param>
        internal IUnitEnablesDIF(UnitAttribute a) : base(a) { }
    }
}
