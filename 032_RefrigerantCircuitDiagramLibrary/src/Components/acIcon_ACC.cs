/*
 * Icon whose constructor loads the _ACC XAML. The static constructor makes WPF look up a default
 * style keyed by this type rather than by acIconBase. CloneLight creates a new instance, whose
 * constructor has already loaded the image, and then applies Copy, which passes straight through
 * to the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// アキュムレータのアイコン
    /// </summary>
    public  class acIcon_ACC : acIconBase
    {
        static acIcon_ACC()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_ACC)
                , new FrameworkPropertyMetadata(typeof(acIcon_ACC))
            );
        }
        public acIcon_ACC()
        {
            InitializeFromXaml(@"_ACC");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_ACC();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }
}
