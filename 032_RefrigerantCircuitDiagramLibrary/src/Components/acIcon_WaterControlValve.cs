/*
 * Icon whose constructor loads the _WaterControlValve XAML. The static constructor makes WPF
 * resolve a default style keyed by this type. CloneLight creates a new instance, with its image
 * already loaded, and then copies this instance's state onto it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 水制御弁のアイコン
    /// </summary>
    public class acIcon_WaterControlValve : acIconBase
    {
        static acIcon_WaterControlValve()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_WaterControlValve)
                , new FrameworkPropertyMetadata(typeof(acIcon_WaterControlValve))
            );
        }

        public acIcon_WaterControlValve()
        {
            InitializeFromXaml(@"_WaterControlValve");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_WaterControlValve();
            this.Copy(newobj);
            return newobj;
        }
    }
}
