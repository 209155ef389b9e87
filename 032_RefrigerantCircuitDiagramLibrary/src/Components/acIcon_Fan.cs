/*
 * An icon whose drawing follows State: OFF loads the off drawing and every other value loads the
 * on drawing. The drawing reloads whenever State changes, and copies carry State over.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System.Windows;

    public class acIcon_Fan : acIconBase
    {
        public static readonly DependencyProperty StateProperty;

        static acIcon_Fan()
        {
            StateProperty = DependencyProperty.Register("State", typeof(eState_Fan), typeof(acIcon_Fan));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_Fan), new FrameworkPropertyMetadata(typeof(acIconBase)));
        }

        public acIcon_Fan()
            : base()
        {
            State = eState_Fan.OFF;
            // Loads the drawing even when the assignment above raised no change, because it
            // equalled the current value.
            updateImage(State);
        }

        private void updateImage(eState_Fan st) 
        {
            if (st == eState_Fan.OFF)
                InitializeFromXaml("Draw_fan_OFF.xaml");
            else
                InitializeFromXaml("Draw_fan_ON.xaml");
        }

        [EditablePropertyEnum(typeof(eState_Fan), false)]
        public eState_Fan State
        {
            get { return (eState_Fan)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }


        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Each change reloads the XAML, which also resets the natural size Scale works from.
            if (e.Property == StateProperty)
                updateImage((eState_Fan)e.NewValue);
        }

        #region ICloneLight
        public override object CloneLight()
        {
            acIcon_Fan component = new acIcon_Fan();
            Copy(component);
            return component;
        }

        public override void Copy(object target)
        {
            // Setting State on the target reloads its drawing to match.
            base.Copy(target);
            (target as acIcon_Fan).State = State;
        }
        #endregion
    }
}
