/*
 * Compares operating data containers by Address alone, so Distinct keeps one container per
 * address, using the address as the hash.
 */
using System.Collections.Generic;

namespace RefrigerantCircuitDiagramLibrary
{
    internal class opeDataAddressComparer : IEqualityComparer<OperationDataContainer>
    {
        public bool Equals(OperationDataContainer x, OperationDataContainer y)
        {
            return x.Address == y.Address;
        }

        public int GetHashCode(OperationDataContainer obj)
        {
            return obj.Address;
        }
    }
}
