/*
 * Icon whose constructor loads the _CJ XAML, with a default style keyed to this type that is set
 * once in the static constructor. CloneLight builds a fresh instance and copies state into it
 * through Copy, which only calls the base implementation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //ﾘｷｯﾄﾞｼﾞｬﾝｸｼｮﾝBOXのアイコン
    public class acIcon_CJ : acIconBase
    {

        static acIcon_CJ()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_CJ)
                , new FrameworkPropertyMetadata(typeof(acIcon_CJ))
            );
        }

        public acIcon_CJ()
        {
            InitializeFromXaml(@"_CJ");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_CJ();
            this.Copy(newobj);
            return newobj;
        }

        public override void Copy(object target)
        {
            base.Copy(target);
        }
    }
}
