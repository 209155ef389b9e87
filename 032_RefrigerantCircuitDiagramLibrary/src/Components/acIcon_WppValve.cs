/*
 * Icon whose constructor loads the _WppValve XAML. Its static constructor makes WPF choose a
 * default style keyed by this type. CloneLight returns a new instance that Copy has filled with
 * this instance's state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 水圧制御弁のアイコン
    /// </summary>
    public class acIcon_WppValve : acIconBase
    {
        static acIcon_WppValve()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_WppValve)
                , new FrameworkPropertyMetadata(typeof(acIcon_WppValve))
            );
        }

        public acIcon_WppValve()
        {
            InitializeFromXaml(@"_WppValve");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_WppValve();
            this.Copy(newobj);
            return newobj;
        }
    }
}
