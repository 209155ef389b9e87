/*
 * Icon that loads the _SENS_P XAML in its constructor and registers a type-keyed default style
 * once in the static constructor. CloneLight constructs a new instance, which already has its
 * image, and then applies Copy, which only calls the base copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 圧力センサーアイコン
    /// </summary>
    public class acIcon_SENS_P : acIconBase
    {
        static acIcon_SENS_P()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_SENS_P)
                , new FrameworkPropertyMetadata(typeof(acIcon_SENS_P))
            );
        }
        public acIcon_SENS_P()
        {
            InitializeFromXaml(@"_SENS_P");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_SENS_P();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }

    }


}
