/*
 * Base class for interlock conditions; each condition tests an operation-data container and can
 * clone itself.
 */
using System;

namespace RefrigerantCircuitDiagramLibrary
{
    public abstract class InterlockConditionBase : ICloneable
    {
        public abstract bool IsMatch(OperationDataContainer opeData);

        public abstract object Clone();
    }
}
