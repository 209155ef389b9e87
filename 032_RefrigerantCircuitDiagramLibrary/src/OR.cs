/*
 * Combines child conditions by logical OR: one matching child is enough, so an empty list never
 * matches.
 */
using System.Linq;
using System.Windows.Markup;

namespace RefrigerantCircuitDiagramLibrary
{
    public class OR : InterlockComplexConditionBase
    {
        public override bool IsMatch(OperationDataContainer opeData)
        {
            return Conditions.Any(a => a.IsMatch(opeData));
        }
    }
}
