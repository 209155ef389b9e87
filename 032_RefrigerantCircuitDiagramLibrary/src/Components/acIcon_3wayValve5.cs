/*
 * Rotatable icon whose constructor loads the _WPV XAML. The static constructor sets a type-keyed
 * default style and registers an Angle dependency property owned by this type. The Angle getter
 * reads that property directly, while the setter routes writes through the base SetAngle helper.
 * CloneLight creates a fresh instance and fills it through Copy.
 */
using System.Windows;
using System.Windows.Controls;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    //3方弁5
    public class acIcon_3wayValve5 : acIconBase
    {
        #region コンストラクタ

        static acIcon_3wayValve5()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(acIcon_3wayValve5)
                , new FrameworkPropertyMetadata(typeof(acIcon_3wayValve5))
            );
            // A static readonly field can be assigned only in its declaration or in the static
            // constructor. No metadata is given, so an Angle that was never set reads as 0.0, the
            // default for double.
            AngleProperty = DependencyProperty.Register("Angle"
                                                        , typeof(double)
                                                        , typeof(acIcon_3wayValve5)
                                                        );

        }

        //コンストラクタ
        public acIcon_3wayValve5()
        {
            InitializeFromXaml("_WPV");
        }

        //コンストラクタ（ライトコピー）
        public override object CloneLight()
        {
            var newobj = new acIcon_3wayValve5();
            this.Copy(newobj);
            return newobj;
        }

        #endregion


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
                // Passing this type's AngleProperty makes the base helper target the same property
                // that the getter reads back.
                base.SetAngle(value, AngleProperty);
            }
        }

 
    }
}
