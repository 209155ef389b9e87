/*
 * Smaller heat-exchanger variant that keeps the base class's state handling but swaps the artwork.
 * It sets its own default style key once. Whenever the base asks for an image for an eState_HEX
 * value, it loads one of three _HEX_small keys. CloneLight makes a new instance and copies state
 * into it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 熱交換器の小さいタイプ
    /// </summary>
    public class acIcon_HEX_small : acIcon_HEX
    {
        static acIcon_HEX_small()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_HEX_small)
                , new FrameworkPropertyMetadata(typeof(acIcon_HEX_small))
            );
        }

        #region imageupdate
        protected override void updateImage(eState_HEX st)
        {
            // Cooling and Heating each have a dedicated key. Every other state value uses the
            // _HEX_small_03 image.
            switch (st)
            {
                case eState_HEX.Cooling:
                    //冷却状態
                    base.InitializeFromXaml(@"_HEX_small_01");
                    break;
                case eState_HEX.Heating:
                    //加熱状態
                    base.InitializeFromXaml(@"_HEX_small_02");
                    break;
                default:
                    // 冷却熱0
                    base.InitializeFromXaml(@"_HEX_small_03");
                    break;
            }
        }
        #endregion

        public override object CloneLight()
        {
            var newobj = new acIcon_HEX_small();
            this.Copy(newobj);
            return newobj;
        }
    }
}
