/*
 * Icon that loads the _AirPurgeValve XAML when constructed. Its static constructor switches WPF's
 * default style lookup to this type. CloneLight returns a new instance populated by the base Copy
 * after the new instance's own constructor has run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //空気抜き弁のアイコン
    public class acIcon_AirPurgeValve : acIconBase
    {
        static acIcon_AirPurgeValve()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_AirPurgeValve)
                , new FrameworkPropertyMetadata(typeof(acIcon_AirPurgeValve))
            );
        }

        public acIcon_AirPurgeValve()
        {
            InitializeFromXaml(@"_AirPurgeValve");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_AirPurgeValve();
            this.Copy(newobj);
            return newobj;
        }
    }
}
