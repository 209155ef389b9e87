/*
 * Base class for conditions built from child conditions, which each subclass combines in IsMatch.
 * The list is the XAML content property, so nested condition elements fill it.
 */
using System;
using System.Windows.Markup;

namespace RefrigerantCircuitDiagramLibrary
{
    [ContentProperty("Conditions")]
    public abstract class InterlockComplexConditionBase : InterlockConditionBase
    {
        private InterlockConditionList conditions;

        public InterlockConditionList Conditions
        {
            get { return conditions; }
            set { conditions = value; }
        }

        public InterlockComplexConditionBase()
        {
            Conditions = new InterlockConditionList();
        }

        public override object Clone()
        {
            var o = Activator.CreateInstance(this.GetType()) as InterlockComplexConditionBase;
            // The new instance's own empty list is replaced by a deep copy, so changes to the
            // clone's children never reach the original.
            o.Conditions = (InterlockConditionList)this.Conditions.Clone();
            return o;
        }

        public override bool Equals(object obj)
        {
            InterlockComplexConditionBase cb = obj as InterlockComplexConditionBase;

            if (cb == null)
            {
                return false;
            }
            // Only the child lists are compared, not the runtime type, so an AND and an OR holding
            // equal lists count as equal.
            return this.Conditions.Equals(cb.Conditions);
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }

    
}
