/*
 * Icon that loads the _PS XAML on construction, with a default style keyed to this type.
 * CloneLight returns a new instance filled through Copy, which passes straight to the base
 * implementation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public class acIcon_PS : acIconBase
    {
        static acIcon_PS()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_PS)
                , new FrameworkPropertyMetadata(typeof(acIcon_PS))
            );
        }

        public acIcon_PS()
        {
            InitializeFromXaml(@"_PS");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_PS();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }
    }
}
