/*
 * Icon whose constructor loads the _OT XAML. The static constructor redirects WPF's default style
 * lookup to this type. CloneLight builds a fresh instance and applies Copy, which here adds
 * nothing beyond base.Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //クーリングタワーのアイコン
    public class acIcon_OT : acIconBase
    {

        static acIcon_OT()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_OT)
                , new FrameworkPropertyMetadata(typeof(acIcon_OT))
            );
        }

        public acIcon_OT()
        {
            InitializeFromXaml(@"_OT");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_OT();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }
}
