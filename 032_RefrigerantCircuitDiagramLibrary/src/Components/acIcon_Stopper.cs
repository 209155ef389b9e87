/*
 * Icon that loads the _Stopper XAML when constructed. Its static constructor switches WPF's
 * default style lookup to this type. CloneLight builds a fresh instance and copies state into it
 * through Copy, which only calls the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //ｽﾄｯﾊﾟのアイコン
    public class acIcon_Stopper : acIconBase
    {
        static acIcon_Stopper()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_Stopper)
                , new FrameworkPropertyMetadata(typeof(acIcon_Stopper))
            );
        }

        public acIcon_Stopper()
        {
            InitializeFromXaml(@"_Stopper");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_Stopper();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }
    }
}
