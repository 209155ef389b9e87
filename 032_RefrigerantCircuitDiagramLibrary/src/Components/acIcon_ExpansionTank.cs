/*
 * Icon whose constructor loads the _ExpansionTank XAML. The static constructor makes WPF resolve a
 * default style keyed by this type. CloneLight returns a new instance, with its image already
 * loaded by its constructor, and then filled with this instance's state by Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 膨張タンクのアイコン
    /// </summary>
    public class acIcon_ExpansionTank : acIconBase
    {
        static acIcon_ExpansionTank()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_ExpansionTank)
                , new FrameworkPropertyMetadata(typeof(acIcon_ExpansionTank))
            );
        }

        public acIcon_ExpansionTank()
        {
            InitializeFromXaml(@"_ExpansionTank");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_ExpansionTank();
            this.Copy(newobj);
            return newobj;
        }
    }
}
