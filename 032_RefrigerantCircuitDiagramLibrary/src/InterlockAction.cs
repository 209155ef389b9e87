/*
 * Applies one property assignment to every component whose ID equals this action's ID; if no
 * component has that ID, nothing changes.
 */
using RefrigerantCircuitDiagramLibrary.Components;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    public class InterlockAction : InterlockActionBase
    {
        public override void Apply(IEnumerable<ComponentBase> components)
        {
            foreach (var c in components.Where(a => a.ID == this.ID))
            {
                applyProperty(c);
            }
        }
    }
}
