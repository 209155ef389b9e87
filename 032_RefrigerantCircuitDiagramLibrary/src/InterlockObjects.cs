/*
 * A list of interlock objects that can check which properties their actions set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace RefrigerantCircuitDiagramLibrary
{
    public class InterlockObjects : List<InterlockObject>
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Capacity { get; set; }

        /// <summary>
        /// Gathers the actions from both lists of every object and removes each one whose Name
        /// matches a given property. The method returns true only if no action remains, so an empty
        /// collection gives true, and an empty property list gives false whenever there is any
        /// action.
        /// </summary>
        public bool HasOnlySpecifiedProperties(IEnumerable<PropertyInfo> propInfoList)
        {
            var ios = Enumerable.Concat<InterlockActionBase>(this.SelectMany(a => a.Actions), this.SelectMany(a => a.ElseActions)).ToList();

            foreach (var p in propInfoList)
            {
                ios.RemoveAll(a => a.Name == p.Name);

                if (!ios.Any()) { break; }
            }

            return !ios.Any();
        }
    }

}
