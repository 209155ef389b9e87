/*
 * Rotatable icon that loads the _Driers XAML. The static constructor sets a type-keyed default
 * style and registers an Angle dependency property on this type. Angle reads that property
 * directly and writes through the base SetAngle helper with the same property. CloneLight creates
 * a new instance and lets Copy carry state across.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //ドライヤのアイコン
    public class acIcon_Driers : acIconBase
    {

        static acIcon_Driers()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_Driers)
                , new FrameworkPropertyMetadata(typeof(acIcon_Driers))
            );

            // Registered without metadata, so the default value is 0.0 until something assigns
            // Angle. The name is registered against this owner type.
            AngleProperty = DependencyProperty.Register("Angle"
                                                        , typeof(double)
                                                        , typeof(acIcon_Driers)
                                                        );
        }
        public acIcon_Driers()
        {
            InitializeFromXaml(@"_Driers");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_Driers();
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
                // Handing SetAngle this class's AngleProperty keeps the write and the getter on
                // the same dependency property.
                base.SetAngle(value, AngleProperty);
            }
        }
    }
}
