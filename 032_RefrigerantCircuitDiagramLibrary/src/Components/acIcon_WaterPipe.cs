/*
 * Icon that loads the _WaterPipe XAML in its constructor and sets a type-keyed default style once
 * in its static constructor. CloneLight creates a new instance and applies Copy, which only defers
 * to the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //配水管のアイコン
    public class acIcon_WaterPipe : acIconBase
    {
        static acIcon_WaterPipe()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_WaterPipe)
                , new FrameworkPropertyMetadata(typeof(acIcon_WaterPipe))
            );
        }

        public acIcon_WaterPipe()
        {
            InitializeFromXaml(@"_WaterPipe");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_WaterPipe();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }
}
