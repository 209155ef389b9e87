/*
 * Combines child conditions by logical AND: a match needs every child to match, so an empty list
 * always matches.
 */
using System.Linq;
using System.Windows.Markup;

namespace RefrigerantCircuitDiagramLibrary
{
    public class AND : InterlockComplexConditionBase
    {
        public override bool IsMatch(OperationDataContainer opeData)
        {
            return Conditions.All(a => a.IsMatch(opeData));
        }
    }
}
