/*
 * An icon whose drawing follows State: Cooling and Heating load their own drawings, and every
 * other value loads the stop drawing. The drawing reloads on each State change, and copies carry
 * State over.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;

	public class acIcon_HEX : acIconBase
	{
		public static readonly DependencyProperty StateProperty;

		static acIcon_HEX()
		{
			StateProperty = DependencyProperty.Register("State", typeof(eState_HEX), typeof(acIcon_HEX));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_HEX), new FrameworkPropertyMetadata(typeof(acIconBase)));
		}

		public acIcon_HEX() : base()
		{
            State = eState_HEX.Stop;
            // Loads the drawing even when the assignment above raised no change.
            updateImage(State);
		}

		/// <summary>
		/// The default branch covers Stop and any unlisted value.
		/// </summary>
		protected virtual void updateImage(eState_HEX st) 
		{
			switch (st)
			{
				case eState_HEX.Cooling:
					InitializeFromXaml("Draw_hx_Cool.xaml");
					break;
				case eState_HEX.Heating:
					InitializeFromXaml("Draw_hx_Heat.xaml");
					break;
				default:
					InitializeFromXaml("Draw_hx_Stop.xaml");
					break;
			}
		}

        [EditablePropertyEnum(typeof(eState_HEX), false)]
		public eState_HEX State
		{
			get { return (eState_HEX)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == StateProperty)
				updateImage((eState_HEX)e.NewValue);
		}

		#region ICloneLight
        public override object CloneLight()
		{
			acIcon_HEX component = new acIcon_HEX();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			// Setting State on the target reloads its drawing to match.
			base.Copy(target);
			(target as acIcon_HEX).State = State;
		}
		#endregion
	}
}
