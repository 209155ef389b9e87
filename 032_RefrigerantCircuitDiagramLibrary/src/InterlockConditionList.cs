/*
 * An ordered list of conditions that clones each element deeply and compares the lists element by
 * element, in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    public class InterlockConditionList : List<InterlockConditionBase>, ICloneable
    {
        /// <summary>
        /// This property hides List&lt;T&gt;.Capacity, so assigning it does not resize the list's
        /// storage; the attribute keeps the designer serializer from writing it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Capacity { get; set; }

        public object Clone()
        {
            var list = new InterlockConditionList();

            list.AddRange(this.Select(a => (InterlockConditionBase)a.Clone()));

            return list;
        }

        public override bool Equals(object obj)
        {
            InterlockConditionList icl = obj as InterlockConditionList;

            if (icl == null)
            {
                return false;
            }

            return this.SequenceEqual(icl);
        }

        /// <summary>
        /// A constant hash keeps hashing consistent with the content-based Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
