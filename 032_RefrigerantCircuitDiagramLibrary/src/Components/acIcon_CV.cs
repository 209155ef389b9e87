/*
 * An icon with one fixed drawing from Draw_cv.xaml, using the shared acIconBase style. Cloning
 * creates a new instance and copies base settings such as Scale.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;


	/// <summary>Icon CV</summary>
	public class acIcon_CV : acIconBase
	{
		static acIcon_CV()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acIcon_CV), new FrameworkPropertyMetadata(typeof(acIconBase)));
		}


		public acIcon_CV()
			: base()
		{
			InitializeFromXaml("Draw_cv.xaml");
		}


		#region ICloneLight
        public override object CloneLight()
		{
			acIcon_CV component = new acIcon_CV();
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
