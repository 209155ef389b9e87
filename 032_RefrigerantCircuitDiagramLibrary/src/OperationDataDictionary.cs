/*
 * A dictionary of operation data keyed by table item ID, with a lookup that goes through the IDs
 * the conversion table reports as duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    public class OperationDataDictionary : Dictionary<ConvTableItemID, OperationData>
    {
        public OperationData Find(ConvTableItemID id)
        {
            // Returns the entry for the first duplicate item with the same Attribute as id that is
            // a key here, in the order the table lists them, or null if none is.
            foreach (var v in ConvTableManager.GetAllConvTable()
                        .GetDupulicateItems(id)
                        .Where(a => a.Attribute == id.Attribute))
            {
                if (this.ContainsKey(v.ID))
                {
                    return this[v.ID];
                }
            }
            return null;
        }

        public OperationData Find(string attr, int tableNo, int itemNo)
        {
            return Find(new ConvTableItemID(attr, tableNo, itemNo));
        }
    }
}
