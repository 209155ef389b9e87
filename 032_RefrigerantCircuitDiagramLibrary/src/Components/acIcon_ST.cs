/*
 * Icon whose constructor loads the _ST XAML, with WPF's default style lookup pointed at this type.
 * CloneLight returns a fresh instance populated by Copy, which passes straight through to the base
 * implementation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //STのアイコン
    public class acIcon_ST : acIconBase
    {
        static acIcon_ST()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_ST)
                , new FrameworkPropertyMetadata(typeof(acIcon_ST))
            );
        }

        public acIcon_ST()
        {
            InitializeFromXaml(@"_ST");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_ST();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }
}
