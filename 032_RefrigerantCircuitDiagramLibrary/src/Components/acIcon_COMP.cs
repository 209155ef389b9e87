/*
 * An icon with one fixed drawing from Draw_COMP.xaml, using the shared acIconBase style. Cloning
 * creates a new instance and copies base settings such as Scale.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;

	public class acIcon_COMP : acIconBase
	{
		static acIcon_COMP()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_COMP), new FrameworkPropertyMetadata(typeof(acIconBase)));
		}

		public acIcon_COMP()
			: base()
		{
			InitializeFromXaml("Draw_COMP.xaml");
		}

		public override object CloneLight()
		{
			var component = new acIcon_COMP();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			base.Copy(target);
		}
	}
}
