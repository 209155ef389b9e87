/*
 * Turns on five capability checks for this unit type: each override returns true whatever
 * attribute the constructor passed to the base, and any check not overridden keeps the base
 * behavior.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal sealed class IUnitEnablesHU : UnitEnablesBase
    {
        internal IUnitEnablesHU(UnitAttribute unitAtr) : base(unitAtr) { }

        public override bool CanStatusMonitor()
        {
            return true;
        }

        public override bool CanOperate()
        {
            return true;
        }

        public override bool CanPreErrorMonitor()
        {
            return true;
        }

        public override bool CanErrorHistory()
        {
            return true;
        }

        public override bool CanDispSystemDiagram()
        {
            return true;
        }
    }
}
