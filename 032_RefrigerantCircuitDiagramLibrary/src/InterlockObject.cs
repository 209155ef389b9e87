/*
 * Pairs one condition with two action lists. Apply evaluates the condition once against the
 * operation data. On a match it applies every action in Actions, and otherwise every action in
 * ElseActions, each in list order. Condition is the XAML content property. ConditionalExpression
 * and Comment are stored text that is copied and compared but not used by Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RefrigerantCircuitDiagramLibrary.Components;
using System.Windows.Markup;

namespace RefrigerantCircuitDiagramLibrary
{
    [ContentProperty("Condition")]
    public class InterlockObject : ICloneable
    {
        private string modelCondition;

        public string ConditionalExpression
        {
            get { return modelCondition; }
            set { modelCondition = value; }
        }

        private InterlockConditionBase condition;

        public InterlockConditionBase Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        private InterlockActionList actions;

        public InterlockActionList Actions
        {
            get { return actions; }
            set { actions = value; }
        }

        private InterlockActionList elseActions;

        public InterlockActionList ElseActions
        {
            get { return elseActions; }
            set { elseActions = value; }
        }

        private string comment;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }


        /// <summary>
        /// Only the two action lists get empty defaults. Condition stays null until it is set, and
        /// Apply, IsMatch, Clone and Equals all dereference it.
        /// </summary>
        public InterlockObject()
        {
            Actions = new InterlockActionList();
            ElseActions = new InterlockActionList();
        }

        public void Apply(IEnumerable<ComponentBase> components, OperationDataContainer opeData)
        {
              
            // Actions run in list order, so if two actions set the same property on the same
            // component, the later action's value is the one that remains.
            if (IsMatch(opeData))
            {
                foreach (var a in Actions)
                {
                    a.Apply(components);
                }
            }
            else
            {
                foreach (var a in ElseActions)
                {
                    a.Apply(components);
                }
            }
        }

        public bool IsMatch(OperationDataContainer opeData)
        {
            return Condition.IsMatch(opeData);
        }

        /// <summary>
        /// Returns true when either list holds an action with this ID, compared with string.Equals;
        /// this searches the actions, not the components.
        /// </summary>
        public bool HasID(string id)
        {
            return Actions.Any(a => a.ID.Equals(id)) ||
                   ElseActions.Any(a => a.ID.Equals(id));
        }

        public object Clone()
        {
            // Makes a deep copy: the condition tree and both action lists are cloned, while the
            // strings are shared.
            return new InterlockObject()
            {
                ConditionalExpression = this.ConditionalExpression,
                Condition = (InterlockConditionBase)this.Condition.Clone(),
                Actions = (InterlockActionList)this.Actions.Clone(),
                ElseActions = (InterlockActionList)this.ElseActions.Clone(),
                Comment = this.Comment
            };
        }

        public override bool Equals(object obj)
        {
            InterlockObject io = obj as InterlockObject;

            if (io == null)
            {
                return false;
            }

            // Condition and both action lists are compared by content through their own Equals
            // overrides.
            return this.Comment     == io.Comment
                && this.Condition.Equals(io.Condition)
                && this.ConditionalExpression == io.ConditionalExpression
                && this.Actions.Equals(io.Actions)
                && this.ElseActions.Equals(io.ElseActions);
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
