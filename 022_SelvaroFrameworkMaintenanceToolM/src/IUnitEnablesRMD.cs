/*
 * Gives RMD units the base class's operation permissions unchanged, overriding none of them.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// RMD系UnitAttribute向け、可能な操作を動的に変化させるクラス
	/// </summary>
	internal sealed class IUnitEnablesRMD : UnitEnablesBase
	{
		internal IUnitEnablesRMD(UnitAttribute a)
			: base(a) { }
	}
}
