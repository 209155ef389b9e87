/*
 * Rotatable icon that loads the _SightGlass XAML. The static constructor sets a type-keyed default
 * style and registers an Angle dependency property on this class. Reads of Angle go straight to
 * that property, and writes go through the base SetAngle helper given the same property.
 * CloneLight creates a new instance and lets Copy fill it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// サイトグラスのアイコン
    /// </summary>
    public class acIcon_SightGlass : acIconBase
    {

        static acIcon_SightGlass()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_SightGlass)
                , new FrameworkPropertyMetadata(typeof(acIcon_SightGlass))
            );

            // Registered without metadata, so Angle starts at 0.0 for every instance until it is
            // assigned. The owner type is this class.
            AngleProperty = DependencyProperty.Register("Angle"
                                                        , typeof(double)
                                                        , typeof(acIcon_SightGlass)
                                                        );
        }
        public acIcon_SightGlass()
        {
            InitializeFromXaml(@"_SightGlass");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_SightGlass();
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
                // Passing this class's AngleProperty makes the base helper write the property that
                // the getter above reads.
                base.SetAngle(value, AngleProperty);
            }
        }

    }
}
