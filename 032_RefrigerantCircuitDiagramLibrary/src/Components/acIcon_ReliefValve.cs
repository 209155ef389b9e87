/*
 * Icon whose constructor loads the _ReliefValve XAML. Its static constructor makes WPF pick a
 * default style keyed by this type. CloneLight makes a new instance and copies this one onto it
 * through the base Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public class acIcon_ReliefValve : acIconBase
    {
        static acIcon_ReliefValve()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_ReliefValve)
                , new FrameworkPropertyMetadata(typeof(acIcon_ReliefValve))
            );
        }

        public acIcon_ReliefValve()
        {
            InitializeFromXaml(@"_ReliefValve");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_ReliefValve();
            this.Copy(newobj);
            return newobj;
        }
    }
}
