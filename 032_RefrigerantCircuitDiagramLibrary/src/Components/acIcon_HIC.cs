/*
 * An icon with one fixed drawing from Draw_hic.xaml, sharing the acIconBase default style. Cloning
 * builds a new instance and copies base settings such as Scale.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System.Windows;

    public class acIcon_HIC : acIconBase
    {
        static acIcon_HIC()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_HIC), new FrameworkPropertyMetadata(typeof(acIconBase)));
        }

        public acIcon_HIC() : base()
        {
            InitializeFromXaml("Draw_hic.xaml");
        }

        public override object CloneLight()
        {
            acIcon_HIC component = new acIcon_HIC();
            Copy(component);
            return component;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }
    }
}
