/*
 * Icon that loads the _SENS_T XAML in its constructor and registers a type-keyed default style
 * once in the static constructor. CloneLight constructs a new instance, which already has its
 * image, and then applies Copy, which only calls the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 温度センサーアイコン
    /// </summary>
    public class acIcon_SENS_T : acIconBase
    {
        static acIcon_SENS_T()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_SENS_T)
                , new FrameworkPropertyMetadata(typeof(acIcon_SENS_T))
            );
        }
        public acIcon_SENS_T()
        {
            InitializeFromXaml(@"_SENS_T");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_SENS_T();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }


}
