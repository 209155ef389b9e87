/*
 * Icon that loads the _MOTank XAML in its constructor and declares a type-keyed default style in
 * its static constructor. CloneLight creates a new instance and copies this one onto it through
 * Copy, whose override just defers to the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 油タンクのアイコン
    /// </summary>
    public class acIcon_MOTank : acIconBase
    {

        static acIcon_MOTank()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_MOTank)
                , new FrameworkPropertyMetadata(typeof(acIcon_MOTank))
            );
        }

        public acIcon_MOTank()
        {
            InitializeFromXaml(@"_MOTank");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_MOTank();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }
    }
}
