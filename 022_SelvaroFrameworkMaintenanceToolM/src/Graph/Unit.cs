using Selvaro.Framework.CommunicationEngine;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph
{
    /// <summary>
    /// One unit's entry in a cycle's operation data (OpeData.OC, OpeData.IC), made for the unit it describes.
    /// </summary>
    public abstract class Unit
    {
        public IUnitAttributeBase UnitAttr { get; private set; }

        protected Unit(IUnitAttributeBase unitAtr)
        {
            UnitAttr = unitAtr;
        }
    }
}
