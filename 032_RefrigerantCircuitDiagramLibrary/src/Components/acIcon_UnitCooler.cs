/*
 * Rotatable icon whose constructor loads the _UnitCooler XAML. The static constructor sets a
 * type-keyed default style and registers this class's own Angle dependency property. The Angle
 * getter reads it directly, and the setter hands the value and that property to the base SetAngle.
 * CloneLight returns a new instance filled by Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //ユニットクーラのアイコン
    public class acIcon_UnitCooler : acIconBase
    {

        static acIcon_UnitCooler()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_UnitCooler)
                , new FrameworkPropertyMetadata(typeof(acIcon_UnitCooler))
            );

            // No metadata is passed, so the default is 0.0. The field is static readonly, and
            // therefore it can only be assigned here or at its declaration.
            AngleProperty = DependencyProperty.Register("Angle"
                                                        , typeof(double)
                                                        , typeof(acIcon_UnitCooler)
                                                        );
        }
        public acIcon_UnitCooler()
        {
            InitializeFromXaml(@"_UnitCooler");
        }

        public override object CloneLight()
        {
            var newobj = new acIcon_UnitCooler();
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
                // SetAngle gets this class's AngleProperty, so writes land on the property that
                // the getter returns.
                base.SetAngle(value, AngleProperty);
            }
        }

    }
}
