/*
 * Base for icons drawn from a XAML file and sized by Scale, a percentage of the drawing's natural
 * size. Changing Width or Height recomputes Scale. Changing Scale clamps it to 1..500 and resizes
 * both dimensions, so size and Scale stay in step.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;

	public abstract class acIconBase : ComponentBase
	{
		public static readonly DependencyProperty ScaleProperty;
		private const double MINIMUM_SCALE = 1d;
		private const double MAXIMUM_SCALE = 500d;

		public override bool CanResizeWidthHeight { get { return true; } }
		public override bool CanRotate { get { return true; } }


		/// <summary>
		/// Offers 25, 50, 100 and 200 as choices; typed values are clamped to 1..500 by the
		/// attribute's Parse.
		/// </summary>
		[EditablePropertyNumber(MINIMUM_SCALE, MAXIMUM_SCALE, true, new double[] { 25d, 50d, 100d, 200d})]
		public double Scale
		{
			get { return (double)GetValue(ScaleProperty); }
			set { SetValue(ScaleProperty, value); }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new double Opacity
		{
			get { return base.Opacity; }
			set { base.Opacity = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Visibility Visibility
		{
			get { return base.Visibility; }
			set { base.Visibility = value; }
		}


		static acIconBase()
		{
			ScaleProperty = DependencyProperty.Register("Scale", typeof(double), typeof(acIconBase), new FrameworkPropertyMetadata(100.0));
			DefaultStyleKeyProperty.OverrideMetadata(
			  typeof(acIconBase),
			  new FrameworkPropertyMetadata(typeof(acIconBase)));
		}

		protected Size m_originalSize;

		public acIconBase() : base() { }

		protected void InitializeFromXaml(string filename)
		{
			try
			{
				// Any failure while loading leaves size and background as they were, because the
				// catch below swallows it.
				var w = Xaml.LoadFromFile(ResourceManager.GetIconPath(filename), false) as FrameworkElement;
				// Zero until a load succeeds, which OnPropertyChanged uses as a guard.
				m_originalSize = new Size(w.Width, w.Height);
				updateSizeByScale(Scale);
				Background = new VisualBrush(w);
			}
			catch { }
		}

		protected virtual void updateSizeByScale(double scale)
		{
			// E.g. a 40 by 20 drawing at Scale 150 becomes 60 by 30.
			Width = m_originalSize.Width * scale / 100;
			Height = m_originalSize.Height * scale / 100;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.OldValue != e.NewValue)
			{
				if (e.Property == FrameworkElement.WidthProperty)
				{
					if (m_originalSize.Width == 0) return;
					// E.g. Width 60 on a 40-wide drawing gives Scale 150, and that Scale change
					// then sets Height from the original height.
					Scale = Util.Round((double)e.NewValue / m_originalSize.Width * 100);
				}
				else if (e.Property == FrameworkElement.HeightProperty)
				{
					if (m_originalSize.Height == 0) return;
					Scale = Util.Round((double)e.NewValue / m_originalSize.Height * 100);
				}
				else if (e.Property == ScaleProperty)
				{
					// Setting Scale here re-enters this method with the clamped value, e.g. 0
					// becomes 1 and 900 becomes 500.
					if ((double)e.NewValue < MINIMUM_SCALE) Scale = MINIMUM_SCALE;
					if ((double)e.NewValue > MAXIMUM_SCALE) Scale = MAXIMUM_SCALE;
					updateSizeByScale(Scale);
				}
			}
		}

		protected override void updateVisual(bool force = false)
		{
			base.updateVisual(force);
			// Every visual refresh reapplies the size from Scale.
			updateSizeByScale(Scale);
		}

		public override void Copy(object target)
		{
			base.Copy(target);
			(target as acIconBase).Scale = Scale;
		}

		protected void SetAngle(double angle, DependencyProperty angleProperty)
		{
			// 0～360に割り戻し
			double angle360 = (angle + 360d) % 360;

			// From -360 upward, an angle lands in 0 to under 360, e.g. -90 gives 270 and 450 gives
			// 90.
			this.SetValue(angleProperty, angle360);
			// Rotates about the centre of the current size.
			RenderTransform = new RotateTransform(Angle, Width / 2, Height / 2);
		}
	}

}
