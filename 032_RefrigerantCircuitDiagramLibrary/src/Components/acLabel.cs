namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;

	/// <summary>文字列を表示するラベル。表示はスタイル(Generic.xaml)のテンプレートが Text を示す。</summary>
	public class acLabel : ComponentBase
	{
		/// <summary>
		/// The default "" means a new label's Text reads as empty, not null.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(acLabel), new FrameworkPropertyMetadata(""));

		static acLabel()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acLabel), new FrameworkPropertyMetadata(typeof(acLabel)));
		}

		/// <summary>表示するテキストの文字列</summary>
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public override object CloneLight()
		{
			var component = new acLabel();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			// target must be an acLabel, or the cast below yields null and throws.
			base.Copy(target);
			(target as acLabel).Text = Text;
		}
	}
}
