/*
 * An icon with one fixed drawing from Draw_lev.xaml, using the shared acIconBase style. Cloning
 * creates a new instance and copies base settings such as Scale.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;


	/// <summary>LEV</summary>
	public class acIcon_LEV : acIconBase
	{
		static acIcon_LEV()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_LEV), new FrameworkPropertyMetadata(typeof(acIconBase)));
		}


		public acIcon_LEV()
			: base()
		{
			InitializeFromXaml("Draw_lev.xaml");
		}

		#region ICloneLight
		public override object CloneLight()
		{
			acIcon_LEV component = new acIcon_LEV();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			base.Copy(target);
		}
		#endregion
	}
}
