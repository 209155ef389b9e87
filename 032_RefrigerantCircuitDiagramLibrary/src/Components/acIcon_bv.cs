/*
 * Icon class acIcon_BV, which loads the _BV XAML on construction and sets a type-keyed default
 * style once. CloneLight builds a new instance and applies Copy, which only calls the base
 * implementation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public class acIcon_BV : acIconBase
    {
        static acIcon_BV()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_BV)
                , new FrameworkPropertyMetadata(typeof(acIcon_BV))
            );
        }
        public acIcon_BV()
        {
            InitializeFromXaml(@"_BV");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_BV();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }

}
