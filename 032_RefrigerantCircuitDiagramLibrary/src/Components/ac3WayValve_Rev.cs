/*
 * Three-way valve control that shows its own set of images. The static constructor gives WPF a
 * default style keyed to this type. updateImage maps each valve state to one of the _Rev XAML keys
 * and passes it to the base InitializeFromXaml. CloneLight builds a new instance through the
 * parameterless constructor and then lets Copy write this instance's state onto it.
 */
using System.Windows;
using System.Windows.Controls;


using RefrigerantCircuitDiagramLibrary.Components;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 3ways反転Valve
    /// </summary>
    public class ac3WayValve_Rev : ac3WayValve
    {
        static ac3WayValve_Rev()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
               typeof(ac3WayValve_Rev)
                , new FrameworkPropertyMetadata(typeof(ac3WayValve_Rev))
            );
        }

        #region イメージ生成系
        protected override void updateImage(eState_3WayValve st)
        {
            // Three closed states each have their own key. Every other enum value falls to the
            // default branch and loads the plain _Rev image.
            switch (st)
            {
                case eState_3WayValve.Close_Left:
                    //左閉状態
                    base.InitializeFromXaml(@"_RevClose_Left");
                    break;
                case eState_3WayValve.Close_Upper:
                    //上閉状態
                    base.InitializeFromXaml(@"_RevClose_Up");
                    break;
                case eState_3WayValve.Close_LeftUpper:
                    //左上閉状態
                    base.InitializeFromXaml(@"_RevClose_LeftUp");
                    break;
                default:
                    //全開状態
                    base.InitializeFromXaml(@"_Rev");
                    break;
            }
        }
        #endregion
        public override object CloneLight()
        {

            var newobj = new ac3WayValve_Rev();

            this.Copy(newobj);

            return newobj;
        }

    }
}
