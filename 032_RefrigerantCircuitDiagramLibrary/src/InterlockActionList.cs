/*
 * An ordered list of interlock actions that can be cloned deeply and compared by content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    public class InterlockActionList : List<InterlockActionBase>, ICloneable
    {
        /// <summary>
        /// This property hides List&lt;T&gt;.Capacity, so setting it leaves the list's storage
        /// unchanged; the attribute keeps designer serialization from writing it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Capacity { get; set; }

        public object Clone()
        {
            var list = new InterlockActionList();

            list.AddRange(this.Select(a => (InterlockActionBase)a.Clone()));

            return list;
        }

        public override bool Equals(object obj)
        {
            InterlockActionList ial = obj as InterlockActionList;

            if (ial == null)
            {
                return false;
            }

            // Order matters here: two lists with the same actions in a different order are not
            // equal.
            return this.SequenceEqual(ial);
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
