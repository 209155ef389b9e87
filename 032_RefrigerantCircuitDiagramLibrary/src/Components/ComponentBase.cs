/*
 * Abstract WPF control that every component drawn on an rcCanvas derives from, holding the redraw,
 * selection, edit-mode, tooltip, size and copy logic they share. The constructor only stores
 * CanEdit. On Loaded the control caches its canvas, replaces a NaN size with its actual size,
 * applies the stored edit state by adding or removing a ComponentAdorner, applies the tooltip and
 * forces a first redraw. After that, changes to ComponentBase-owned dependency properties set
 * m_isPropertyChanged. A later SizeChanged or UpdateVisual call consumes that flag through the
 * virtual updateVisual. Subclasses raise OnEndEditMode through callOnEndEditModeEventHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace RefrigerantCircuitDiagramLibrary.Components
{
	/// <summary>
	/// コンポーネントのインタフェース(抽象メソッド)
	/// </summary>
	public abstract class ComponentBase : Control, ICloneable, IDisposable
	{
		#region DependencyPropertyオブジェクト
		// ID
		public static readonly DependencyProperty IDProperty = DependencyProperty.Register("ID", typeof(string), typeof(ComponentBase), new FrameworkPropertyMetadata(""));

		// Visible
		public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ComponentBase), new FrameworkPropertyMetadata(true));
		#endregion

		#region m_field
		/// <summary>
		/// Created by SwitchEditMode when editing is enabled on a loaded control and set back to
		/// null when it is disabled; while it is null, IsSelected reads false and ignores writes.
		/// </summary>
		protected ComponentAdorner m_arrangeAdorner;

		private string m_tooltipText; // ToolTipに表示される文字列
		private bool m_isArrangingFromToolBox; // ToolBoxからドラッグ＆ドロップでComponetを配置するときtrue
		private bool m_canEdit; // 配置されたComponentを編集でき可能性があるときtrue
		/// <summary>
		/// Backing delegate for OnEndEditMode, replaced only through Interlocked.CompareExchange in
		/// the event accessors.
		/// </summary>
		private EventHandler OnEndEditModeHnadlers; // 外部に編集完了することを教えるためのイベント。
		/// <summary>
		/// Stored reduced by the Angle setter; because C# % keeps the sign of the dividend, 370
		/// becomes 10 but -30 stays -30.
		/// </summary>
		private double m_angle;
		/// <summary>
		/// Filled on Loaded or lazily by ParentCanvas, and not refreshed once it is non-null.
		/// </summary>
		private rcCanvas m_parentCanvas;
		#endregion

		#region Event
		/// <summary>
		/// プロパティが変わった時
		/// </summary>
		public event Action<DependencyPropertyChangedEventArgs> OnPropertyChanged2;
		#endregion

		/// <summary>
		/// この要素の簡易コピーを作成
		/// </summary>
		public abstract object CloneLight();

		/// <summary>
		/// OnPropertyChanged2 is raised for every change, even before loading; the redraw flag is
		/// set only after loading, because componentBase_Loaded forces a full redraw anyway.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (OnPropertyChanged2 != null) OnPropertyChanged2(e);

			if (!IsLoaded)
			{
				return;
			}

			// Only properties registered by ComponentBase or a subclass count; inherited ones such
			// as Width or Margin do not set the flag, and size changes reach UpdateVisual through
			// SizeChanged instead.
			if (typeof(ComponentBase).IsAssignableFrom(e.Property.OwnerType))
			{
				// ComponentBaseXXXのプロパティが変わった。
				if (e.NewValue != e.OldValue) m_isPropertyChanged = true;
			}
		}

		#region 再描画
		/// <summary>
		/// プロパティが変更した時にtrue。編集画面から戻ってデータを更新したときは編集ダイアログでプロパティを変更して、一度レンダリングサイズを変更してから
		/// 編集画面の設定に戻す。
		/// </summary>
		public bool m_isPropertyChanged = false;

		/// <summary>
		/// プロパティを変更した時に再描画する。
		/// </summary>
		public void UpdateVisual(bool force = false)
		{
			// The flag is cleared even when the control is not loaded, so a pending change is
			// consumed without drawing; Loaded later forces a redraw regardless.
			if (force || m_isPropertyChanged)
			{
				m_isPropertyChanged = false;
				if (IsLoaded)
				{
					// The subclass work runs first, then InvalidateVisual queues a render and
					// UpdateLayout runs layout synchronously, so ActualWidth and ActualHeight
					// reflect the change when this returns.
					updateVisual(force);
					InvalidateVisual();
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// 再描画の個別処理
		/// </summary>
		protected virtual void updateVisual(bool force = false)
		{
			// An override that does not call this base method skips the Visible handling below.
			UpdateVisibility();
		}

		/// <summary>
		/// Visibleに合わせて表示状態を切り替える。編集可能なときは半透明で表示する。
		/// </summary>
		private void UpdateVisibility()
		{
			// A visible component is fully opaque, which also resets the 0.5 opacity left by the
			// editable-hidden case.
			if (Visible)
			{
				Opacity = 1;
				Visibility = Visibility.Visible;
				return;
			}

			// A hidden part that can be edited stays on the canvas at half opacity so it can still
			// be selected.
			if (CanEdit)
			{
				Opacity = 0.5;
				Visibility = Visibility.Visible;
				return;
			}

			// Hidden keeps the component's layout slot, unlike Collapsed; Opacity is left at its
			// last value.
			Visibility = Visibility.Hidden;
		}
		#endregion

		#region 外観
		/// <summary>
		/// These new members forward to the base properties unchanged; they exist so that the
		/// Hidden attribute keeps designer serialization from writing them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Brush Foreground
		{
			get { return base.Foreground; }
			set { base.Foreground = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Brush Background
		{
			get { return base.Background; }
			set { base.Background = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool IsHitTestVisible
		{
			get { return base.IsHitTestVisible; }
			set { base.IsHitTestVisible = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object ToolTip
		{
			get { return base.ToolTip; }
			set { base.ToolTip = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool IsTabStop
		{
			get { return base.IsTabStop; }
			set { base.IsTabStop = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Visibility Visibility
		{
			get { return base.Visibility; }
			set { base.Visibility = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new double Opacity
		{
			get { return base.Opacity; }
			set { base.Opacity = value; }
		}
		#endregion     

		#region プロパティ
		#region ユーザーがリサイズできるプロパティ
		/// <summary>
		/// ユーザーがComponentのサイズを変更できるか
		/// </summary>
		public virtual bool CanResizeWidth { get { return false; } }

		/// <summary>
		/// ユーザーがComponentのサイズを変更できるか
		/// </summary>
		public virtual bool CanResizeHeight { get { return false; } }

		/// <summary>
		/// ユーザーがComponentのサイズを変更できるか
		/// </summary>
		public virtual bool CanResizeWidthHeight { get { return false; } }

		/// <summary>
		/// ユーザーがComponentを回転できるか
		/// </summary>
		public virtual bool CanRotate { get { return false; } }

		/// <summary>
		/// ユーザーがコンテキストメニュー「編集」機能「8：コンポーネント編集1(xxxEditDataWindow利用)」を使えるか。
		/// </summary>
		public virtual bool HasMenuItem_EditMode { get { return false; } }

		/// <summary>
		/// 編集モードのときtrue
		/// </summary>
		public virtual bool IsEditMode { get { return false; } }
		#endregion

		#region 選択状態
		/// <summary>
		/// 選択されているときに表示される領域
		/// </summary>
		public ComponentAdorner ArrangeAdorner
		{
			get { return m_arrangeAdorner; }
		}

		/// <summary>
		/// Falls back to the logical Parent when Loaded has not yet cached it, and returns null if
		/// that parent is not an rcCanvas.
		/// </summary>
		public rcCanvas ParentCanvas
		{
			get
			{
				if (m_parentCanvas == null)
				{
					m_parentCanvas = Parent as rcCanvas;
				}
				return m_parentCanvas;
			}
		}

		/// <summary>
		/// 選択されているか
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelected
		{
			get
			{
				if (m_arrangeAdorner == null) return false;
				return m_arrangeAdorner.IsSelected;
			}

			set
			{
				if (m_arrangeAdorner == null) return;

				// The change is measured before assigning, so redraws happen only on real
				// selection transitions.
				bool ischanged = m_arrangeAdorner.IsSelected != value;

				m_arrangeAdorner.IsSelected = value;

				// 再描画
				if (ischanged)
				{
					// Both the component and its adorner are invalidated, since
					// DrawAdornerGeometry draws differently depending on IsSelected.
					InvalidateVisual();
					m_arrangeAdorner.InvalidateVisual();
				}
			}
		}
		#endregion

		public virtual double Angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				// Example: setting 725 stores 5, because only whole turns are removed.
				m_angle = value % 360;
			}
		}

		/// <summary>
		/// ID
		/// </summary>
		[EditablePropertyString(true, 100, new string[] { })]
		public string ID
		{
			get
			{
				return (string)GetValue(IDProperty);
			}

			set
			{
				SetValue(IDProperty, value);
			}
		}

		/// <summary>
		/// Visible
		/// </summary>
		[EditablePropertyBoolean()]
		public bool Visible
		{
			get
			{
				return (bool)GetValue(VisibleProperty);
			}

			set
			{
				SetValue(VisibleProperty, value);
			}
		}

		/// <summary>
		/// The setter pushes the text to both the control and its adorner; when the adorner does
		/// not exist yet, Loaded and SwitchEditMode leave it without one until the next reapply.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ToolTipText
		{
			get
			{
				return m_tooltipText;
			}
			set
			{
				m_tooltipText = value;
				OnToolTipChanged(m_tooltipText);
			}
		}

		private void OnToolTipChanged(string text)
		{
			// The parameter is ignored and the field is read instead; the setter passes the same
			// field, so the two agree.
			SetToolTip(this, m_tooltipText);
			SetToolTip(ArrangeAdorner, m_tooltipText);
		}

		private void SetToolTip(FrameworkElement element, string text)
		{
			if (element == null) return;

			if (string.IsNullOrEmpty(text))
			{
				element.ToolTip = null;
				return;
			}

			element.ToolTip = CreateToolTip(element, text);
		}

		private object CreateToolTip(FrameworkElement element, string text)
		{
			// A show duration of int.MaxValue milliseconds keeps the tooltip open for as long as
			// the pointer stays, and is set on the element each time a tooltip is built.
			ToolTipService.SetShowDuration(element, int.MaxValue);
			return new ToolTip() { Content = text };
		}

		/// <summary>
		/// 配置開始時(Preview KeyDown or mouse click)true。ToolBoxからドラッグ＆ドロップで配置するまでtrue。
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsArrangingFromToolBox
		{
			get
			{
				return m_isArrangingFromToolBox;
			}
			set
			{
				m_isArrangingFromToolBox = value;
			}
		}

		/// <summary>
		/// 編集モードになるか
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanEdit
		{
			get
			{
				return m_canEdit;
			}

			set
			{
				// Before loading only the field is stored; componentBase_Loaded applies it through
				// onCanEditChanged.
				m_canEdit = value;
				if (IsLoaded) onCanEditChanged(m_canEdit);
			}
		}

		protected virtual void onCanEditChanged(bool canEdit)
		{
			SwitchEditMode(canEdit);
		}

		private void SwitchEditMode(bool isEditmode)
		{
			if (isEditmode)
			{
				// The adorner is created once and reused. procAdornerLayer does not add
				// it again if it is already in the layer.
				if (m_arrangeAdorner == null) m_arrangeAdorner = new ComponentAdorner(this);
				addAdorner(m_arrangeAdorner);
			}
			else
			{
				// Dropping the reference makes IsSelected false, and the next enable builds a
				// fresh adorner, so selection is not kept across edit toggles.
				removeAdorner(m_arrangeAdorner);
				m_arrangeAdorner = null;
			}
		}
		#endregion

		#region Adorner
		/// <summary>
		/// procAdornerLayer adds the adorner only when it is not already attached to this element.
		/// </summary>
		protected void addAdorner(Adorner adorner)
		{
			procAdornerLayer(adorner, (ay) =>
			{
				ay.Add(adorner);
			});
		}

		protected void removeAdorner(Adorner adorner)
		{
			if (adorner == null) return;

			// When the control has no adorner layer above it, nothing is removed.
			AdornerLayer ay = AdornerLayer.GetAdornerLayer(this);
			if (ay != null)
			{
				ay.Remove(adorner);
			}
		}

		/// <summary>
		/// act runs only when the adorner is non-null, an adorner layer exists, and the adorner is
		/// not already among this element's adorners; GetAdorners returns null when there are none.
		/// </summary>
		protected void procAdornerLayer(Adorner adorner, Action<AdornerLayer> act)
		{
			if (adorner != null)
			{
				AdornerLayer ay = AdornerLayer.GetAdornerLayer(this);
				if (ay != null)
				{
					Adorner[] ads = ay.GetAdorners(this);
					if (ads == null || !ads.Contains(adorner))
					{
						// なければ追加
						act(ay);
					}
				}
			}
		}

		protected void setAdornerVisibility(Adorner adorner, bool visible)
		{
			if (adorner == null) return;

			// Disabling the adorner as well as collapsing it stops it from taking input while it
			// is not shown.
			adorner.IsEnabled = visible;
			adorner.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion

		#region init & dispose
		static ComponentBase()
		{
			// Points the default style key at ComponentBase, so template lookup uses a
			// ComponentBase style unless a subclass overrides the key again.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentBase),
				new FrameworkPropertyMetadata(typeof(ComponentBase)));
		}

		/// <summary>
		/// ComponentBaseコンストラクタ
		/// </summary>
		public ComponentBase()
		{
			IsTabStop = false; // 指定しないとCanvasのフォーカスが中央に移動するため。(Trueにすると、コンポーネントの座標を変更できない)

			// The control is not loaded yet, so this only stores false in the field.
			CanEdit = false;

			Loaded += componentBase_Loaded; // Loaded.

			this.SizeChanged += componentBase_SizeChanged;
		}

		/// <summary>
		/// ComponentBase init.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void componentBase_Loaded(object sender, RoutedEventArgs e)
		{
			// componentBase init
			// ComponentBaseを継承するComponentCrtlは「Width,Height=NaN」で生成され、描画時に「Width,Height」を実寸に合わせる。ComponentSelectorで再描画しているときに「Width,Height」がNaNのままだと選択された特、呼ばれるApplyActualSize()で「0,0」になってしまう。
			m_parentCanvas = Parent as rcCanvas; // ParentはOnApplyTemplate()では"null"

			// Components created with NaN Width or Height get their measured size here, so
			// GetRect, RotationOrigin and Copy work with numbers.
			if (double.IsNaN(this.Width) || double.IsNaN(this.Height)) ApplyActualSize();

			// The virtual method is called directly because the field already holds the value that
			// the setter stored before loading.
			onCanEditChanged(m_canEdit);

			OnToolTipChanged(m_tooltipText);

			UpdateVisual(true); // この時点でのActualWidth,ActualHeightは有効
		}

		void componentBase_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Passes false, so a resize redraws only when a property change is pending.
			UpdateVisual(false);
		}

		public static ComponentBase CreateInstance(Type type)
		{
			// Returns null when the type does not derive from ComponentBase; Activator throws if
			// there is no public parameterless constructor.
			return Activator.CreateInstance(type) as ComponentBase;
		}
		#endregion

		/// <summary>
		/// 編集中止、元に戻す
		/// </summary>
		public virtual void CencelEdit()
		{
		}

		/// <summary>
		/// 編集モードに入る
		/// </summary>
		public virtual void EnterEditMode()
		{
		}

		#region イベント
		/// <summary>
		/// 編集モードが完了したときに呼びだされるeventハンドラ。個々のコンポーネントのEditDataWindowが閉じられたときに呼び出されるeventはコンポーネント側でしか確実にイベントを取得できないので、Editor側にeventを通知するために使う。
		/// </summary>
		public event EventHandler OnEndEditMode
		{
			add
			{
				// Lock-free add: the loop retries whenever another thread replaced the delegate
				// between the read and the exchange.
				EventHandler hnds;
				EventHandler hnds_new;
				do
				{
					hnds = OnEndEditModeHnadlers;
					hnds_new = (EventHandler)EventHandler.Combine(hnds, value);
				}
				// While (Interlocked.CompareExchange(ref href, newhref, orighref);に保存されていたhrefがorighrefと違ったらループする。違わなかったらhrefにnewhrefを代入する。

				while (System.Threading.Interlocked.CompareExchange(ref OnEndEditModeHnadlers, hnds_new, hnds) != hnds);
			}
			remove
			{
				// Removal uses the same compare-exchange retry; removing a handler that was never
				// added leaves the list unchanged.
				EventHandler hnds;
				EventHandler hnds_new;
				do
				{
					hnds = OnEndEditModeHnadlers;
					hnds_new = (EventHandler)EventHandler.Remove(hnds, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref OnEndEditModeHnadlers, hnds_new, hnds) != hnds);
			}
		}
		protected void callOnEndEditModeEventHandler()
		{
			// Handlers receive this component as sender and EventArgs.Empty.
			if (OnEndEditModeHnadlers != null)
			{
				OnEndEditModeHnadlers(this, EventArgs.Empty); // event handler.
			}
		}

		#endregion

		#region Sizeテーブル登録
		public void ApplySize(Size s)
		{
			ApplySize(s.Width, s.Height);
		}

		public void ApplySize(double w, double h)
		{
			// Both values must pass Util.IsNum, otherwise neither Width nor Height is changed.
			if (Util.IsNum(w) && Util.IsNum(h))
			{
				this.Width = w;
				this.Height = h;
			}
		}

		public void ApplyActualSize()
		{
			ApplySize(this.ActualWidth, this.ActualHeight);
		}
		#endregion

		public virtual bool IntersectsWith(Rect canvasRect)
		{
			// The test uses GetRect, so it is based on Margin and Width/Height rather than on the
			// rendered position.
			return GetRect().IntersectsWith(canvasRect);
		}

		public virtual void ResetAnimation()
		{
		}

		public virtual void OnMouseDown2(MouseButtonEventArgs e)
		{
		}

		#region プロパティ
		/// <summary>
		/// コンポーネントが配置される場所の左上隅
		/// </summary>
		public Point Location
		{
			get
			{
				return GetRect().Location;
			}
		}

		/// <summary>
		/// コンポーネントが配置される矩形領域
		/// </summary>
		/// <returns></returns>
		public Rect GetRect()
		{
			Thickness t = this.Margin;
			// Placement comes from Margin.Left and Margin.Top with Width and Height; for example,
			// Margin (10,20,…) and a size of 30x40 give Rect(10, 20, 30, 40).
			return new Rect(t.Left, t.Top, this.Width, this.Height);
		}

		/// <summary>
		/// 回転の軸となる座標
		/// </summary>
		public Point RotationOrigin
		{
			get
			{
				// The centre of the local box; a 30x40 component rotates about (15, 20).
				return new Point(Width / 2, Height / 2);
			}
		}
		#endregion

		public virtual void Dispose()
		{
			// No resources are released here; subclasses that own some override this method.
			GC.SuppressFinalize(this);
		}

		#region 座標計算
		public virtual Point CalcMovePosition(Point mousePt)
		{
			// Snapping of the dragged point is left entirely to Ruler.RulePointIfNeeded.
			return Ruler.RulePointIfNeeded(mousePt);
		}
		#endregion

		#region 描画
		public virtual void DrawAdornerGeometry(DrawingContext dc)
		{
			// When selected, the fill is LightSteelBlue at 30% opacity with a 0.5-wide blue
			// border; otherwise the fill is transparent with no border.
			SolidColorBrush backgroundColor;
			if (IsSelected == false)
			{
				backgroundColor = Brushes.Transparent;
			}
			else
			{
				backgroundColor = new SolidColorBrush(Colors.LightSteelBlue);
				backgroundColor.Opacity = 0.3;
			}
			Pen borderPen = IsSelected ? new Pen(Brushes.Blue, 0.5) : null;
			// The unselected case still draws a transparent rectangle over the full ActualWidth by
			// ActualHeight, and a transparent brush stays hit-testable in WPF, so the whole area
			// can still be clicked.
			Rect rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);

			dc.DrawRectangle(backgroundColor, borderPen, rect);
		}

		/// <summary>
		/// この要素のコピーを作成
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// 現在の要素全体をxaml形式で出力
			string xamlstr = XamlWriter.Save(this);

			// xamlを文字列ストリームにロード
			using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xamlstr)))
			{
				// ストリームからxaml内オブジェクトを作成
				return XamlReader.Load(ms);
			}
		}
		#endregion

		public virtual void OnPreviewKeyDown2(KeyEventArgs e)
		{
			// Keys reach the adorner only while editing is enabled, because only then does it
			// exist.
			if (m_arrangeAdorner != null) m_arrangeAdorner.OnPreviewKeyDown2(e);
		}

		/// <summary>
		/// 自分の座標を画面に対する座標に変換する(Window座標)
		/// </summary>
		/// <param name="myPoint">コンポーネント座標</param>
		/// <returns></returns>
		public Point GetScreenPoint(Point myPoint)
		{
			// Starts from component coordinates shifted by the component's own Margin, since
			// placement on the canvas is done by Margin.
			Point windowPt = myPoint;
			windowPt.Offset(this.Margin.Left, this.Margin.Top);

			Visual content = this;
			Visual v;
			// Walks up the visual parents, adding each ancestor's margin and applying its
			// transform until an rcCanvas is reached; the final PointToScreen then converts from
			// that ancestor, or from the tree root when no rcCanvas is found.
			while ((v = VisualTreeHelper.GetParent(content) as Visual) != null)
			{
				content = v;
				if (content is rcCanvas) break; // ComponentCanvas内での座標に変換
				if (content is FrameworkElement) windowPt.Offset(((FrameworkElement)content).Margin.Left, ((FrameworkElement)content).Margin.Top);
				if (content != null)
				{
					Transform transform = VisualTreeHelper.GetTransform(content);
					if (transform != null)
					{
						windowPt = transform.Transform(windowPt);
					}
				}
			}
			return content.PointToScreen(windowPt);
		}

		/// <summary>
		/// 自分が所属するComponentCanvasを取得
		/// </summary>
		public rcCanvas GetParentCanvas()
		{
			// Unlike ParentCanvas, this follows the visual tree rather than the logical Parent,
			// and returns null when no rcCanvas ancestor exists.
			rcCanvas canvas = null;
			DependencyObject target = this;

			do
			{
				target = VisualTreeHelper.GetParent(target);
				if (target == null) return null;
			}
			while (target is rcCanvas == false);
			canvas = target as rcCanvas;

			return canvas;
		}

		/// <summary>
		/// Copies only the listed base properties onto target, cloning RenderTransform so the two
		/// components do not share one transform; a target that is not a ComponentBase fails at the
		/// first assignment.
		/// </summary>
		public virtual void Copy(object target)
		{
			(target as ComponentBase).ToolTipText = ToolTipText;
			(target as ComponentBase).ID = ID;
			(target as ComponentBase).Angle = Angle;
			(target as ComponentBase).Margin = Margin;
			(target as ComponentBase).Width = Width;
			(target as ComponentBase).Height = Height;
			(target as ComponentBase).Visible = Visible;
			(target as ComponentBase).RenderTransform = RenderTransform.Clone();
		}

		public override string ToString()
		{
			// For a component whose ID is "A1", the result is "[C] " followed by the runtime type
			// name and " A1".
			return string.Format("[C] {0} {1}", GetType().Name, ID);
		}
	}
}
