/*
 * Icon whose constructor loads the _WaterPump XAML. The static constructor redirects WPF's default
 * style lookup to this type. CloneLight returns a fresh instance populated through the base Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 水ポンプのアイコン
    /// </summary>
    public class acIcon_WaterPump : acIconBase
    {
        static acIcon_WaterPump()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_WaterPump)
                , new FrameworkPropertyMetadata(typeof(acIcon_WaterPump))
            );
        }

        public acIcon_WaterPump()
        {
            InitializeFromXaml(@"_WaterPump");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_WaterPump();
            this.Copy(newobj);
            return newobj;
        }
    }
}
