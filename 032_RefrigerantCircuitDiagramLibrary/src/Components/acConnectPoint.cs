namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.Windows;

	/// <summary>接続金具。機器と配管の接続点を示し、大きさはスタイル(Generic.xaml)で決まる。</summary>
	public class acConnectPoint : ComponentBase
	{
		/// <summary>
		/// No metadata is given, so a new connector's Kind is the enum's zero value.
		/// </summary>
		public static readonly DependencyProperty KindProperty =
			DependencyProperty.Register("Kind", typeof(eConnectorID), typeof(acConnectPoint));

		static acConnectPoint()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(acConnectPoint), new FrameworkPropertyMetadata(typeof(acConnectPoint)));
		}

		/// <summary>接続金具の種別</summary>
		[EditablePropertyEnum(typeof(eConnectorID), false)]
		public eConnectorID Kind
		{
			get { return (eConnectorID)GetValue(KindProperty); }
			set { SetValue(KindProperty, value); }
		}

		/// <summary>キャンバス上の中心座標</summary>
		public Point GetCenter()
		{
			var r = GetRect();
			// Midpoint of GetRect. A rect at (10, 20) sized 8×6 gives (14, 23).
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		public override object CloneLight()
		{
			var component = new acConnectPoint();
			Copy(component);
			return component;
		}

		public override void Copy(object target)
		{
			// target must be an acConnectPoint, or the cast below yields null and throws.
			base.Copy(target);
			(target as acConnectPoint).Kind = Kind;
		}
	}
}
