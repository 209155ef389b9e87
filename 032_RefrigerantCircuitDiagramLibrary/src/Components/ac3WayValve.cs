namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;

	/// <summary>3方弁</summary>
	public class ac3WayValve : acIconBase
	{
		public static readonly DependencyProperty StateProperty;

		static ac3WayValve()
		{
			// Registered without metadata, so the property's default is the enum's zero value.
			StateProperty = DependencyProperty.Register("State", typeof(eState_3WayValve), typeof(ac3WayValve));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ac3WayValve), new FrameworkPropertyMetadata(typeof(ac3WayValve)));
		}

		public ac3WayValve()
			: base()
		{
			// Close_All is the default value, so no change event fires; the next line draws explicitly.
			State = eState_3WayValve.Close_All;
			updateImage(State);
		}

		/// <summary>
		/// Any state other than the three closed ones, Close_All included, uses the plain
		/// "_3WayValve" image.
		/// </summary>
		protected virtual void updateImage(eState_3WayValve st)
		{
			switch (st)
			{
				case eState_3WayValve.Close_Left:
					InitializeFromXaml(@"_Close_Left");
					break;
				case eState_3WayValve.Close_Upper:
					InitializeFromXaml(@"_Close_Up");
					break;
				case eState_3WayValve.Close_LeftUpper:
					InitializeFromXaml(@"_Close_LeftUp");
					break;
				default:
					InitializeFromXaml(@"_3WayValve");
					break;
			}
		}

		[EditablePropertyEnum(typeof(eState_3WayValve), false)]
		public eState_3WayValve State
		{
			get { return (eState_3WayValve)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// The image follows every State change, including one made by Copy or by a binding.
			if (e.Property == StateProperty)
				updateImage((eState_3WayValve)e.NewValue);
		}

		public override object CloneLight()
		{
			var component = new ac3WayValve();
			// The constructor's Close_All is replaced here by the source's State.
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			// target must be an ac3WayValve. Any other type makes the cast null, and the next line
			// throws NullReferenceException.
			base.Copy(target);
			(target as ac3WayValve).State = State;
		}
	}
}
