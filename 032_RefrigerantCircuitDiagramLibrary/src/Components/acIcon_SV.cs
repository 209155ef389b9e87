/*
 * An icon showing one of two drawings by State: Open selects the open drawing and every other
 * value the closed one. The drawing reloads on each State change, and copies carry State over.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;


	/// <summary>SV</summary>
	public class acIcon_SV : acIconBase
	{
		public static readonly DependencyProperty StateProperty;

		static acIcon_SV()
		{
			StateProperty = DependencyProperty.Register("State", typeof(eState_SV), typeof(acIcon_SV));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_SV), new FrameworkPropertyMetadata(typeof(acIconBase)));
		}

		public acIcon_SV()
			: base()
		{
			State = eState_SV.Close;
			// Loads the closed drawing even when assigning Close raised no change.
			updateImage(State);
		}

		private void updateImage(eState_SV st)
		{
			if (st == eState_SV.Open)
				InitializeFromXaml("Draw_vc_OPEN.xaml");
			else
				InitializeFromXaml("Draw_vc_CLOSE.xaml");
		}


        [EditablePropertyEnum(typeof(eState_SV), false)]
		public eState_SV State
		{
			get { return (eState_SV)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}


		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// Each change reloads the XAML and with it the natural size Scale works from.
			if (e.Property == StateProperty)
				updateImage((eState_SV)e.NewValue);
		}

		public override object CloneLight()
		{
			acIcon_SV component = new acIcon_SV();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			// Setting State on the target reloads its drawing to match.
			base.Copy(target);
			(target as acIcon_SV).State = State;
		}
	}
}
