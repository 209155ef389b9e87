/*
 * Rotatable icon that loads the _PressureGauge XAML. Its static constructor sets a type-keyed
 * default style and registers an Angle dependency property owned by this class. The Angle getter
 * reads that property directly, while the setter delegates to the base SetAngle with the same
 * property. CloneLight creates a new instance and copies state into it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    public class acIcon_PressureGauge : acIconBase
    {

        static acIcon_PressureGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_PressureGauge)
                , new FrameworkPropertyMetadata(typeof(acIcon_PressureGauge))
            );

            // With no metadata, an unset Angle reads as 0.0. A static readonly field can only be
            // assigned here or at its declaration.
            AngleProperty = DependencyProperty.Register("Angle"
                                                        , typeof(double)
                                                        , typeof(acIcon_PressureGauge)
                                                        );
        }

        public acIcon_PressureGauge()
        {
            InitializeFromXaml(@"_PressureGauge");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_PressureGauge();
            this.Copy(newobj);
            return newobj;
        }
        /// <summary>
        /// 角度依存プロパティ
        /// </summary>
        public static readonly DependencyProperty AngleProperty;

        /// <summary>
        /// 角度プロパティ
        /// </summary>
        [EditablePropertyNumber(0, 360, true, 0, 90, 180, 270)]
        public override double Angle
        {

            get
            {
                return (double)GetValue(AngleProperty);
            }
            set
            {
                // SetAngle receives this class's AngleProperty, so the setter and the getter stay
                // on the same dependency property.
                base.SetAngle(value, AngleProperty);
            }
        }

    }
}
