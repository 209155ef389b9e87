/*
 * Draws a refrigerant pipe as a polyline with rounded elbows and shows flowing fluid by sliding a
 * dash pattern along it. The points in m_points become a frozen PathGeometry in createGeometry.
 * updateGeometry shifts the points so the stroked bounds start at (0,0) and resizes the control.
 * updateVisual rebuilds the pens and the dashed Path child whose StrokeDashOffset is animated. One
 * static Timer shared by every loaded instance triggers renderAnimation on the UI dispatcher.
 * Pipes can be bound to peers so that PipeState and Direction follow connected pipes, either
 * through direct event subscriptions or through a PipeStateBinder.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RefrigerantCircuitDiagramLibrary.Components {
	/// <summary>
	/// 自分の管と前後をつなげた管をまとめて描画するための基本となるノード。このコントロールは、RunOrStopで管を通っている流体を流したり
	/// 止めたりできる。
	/// </summary>
	[ContentProperty("PipePoints")]
	public abstract class acPipeBase : ComponentBase, IPipeAnimation {
		#region 基本情報

		//配管の色を決定する
		public static Dictionary<ePipeState, Color[]> PipeColors = new Dictionary<ePipeState, Color[]>
		{
			{ ePipeState.High,		new[] { Colors.White, Color.FromRgb(0xFF, 0x00, 0x00) } },
			{ ePipeState.High2,     new[] { Colors.White, Color.FromRgb(255, 100, 100)	} },	//High2
			{ ePipeState.Middle,	new[] { Colors.White, Color.FromRgb(0x70, 0xAD, 0x47) } },
			{ ePipeState.Low,		new[] { Colors.White, Color.FromRgb(0x2F, 0x75, 0xB5) } },
			{ ePipeState.Stop,		new[] { Colors.White, Colors.Gray } },
		};

		/// <summary>
		/// 配管状態をbindするためのプロパティ
		/// </summary>
		public static readonly DependencyProperty PipeStateProperty = DependencyProperty.Register(ek.agw(), typeof(ePipeState), typeof(acPipeBase));

		//Direction bind用
		public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(ek.agx(), typeof(eDirection), typeof(acPipeBase));

		/// <summary>
		/// 配管の太さを指定する
		/// </summary>
		public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(ek.agy(), typeof(double), typeof(acPipeBase));

		/// <summary>
		/// 結合している配管と、その配管が同じ向きかどうか
		/// </summary>
		private Dictionary<acPipeBase, bool> m_directionFowardPipeBindings = new Dictionary<acPipeBase, bool>();

		/// <summary>
		/// 配管状態をまとめて同期するバインダー
		/// </summary>
		private PipeStateBinder m_binder;

		/// <summary>
		/// 自分自身の情報
		/// </summary>
		protected PipePoint/*CalculatedPoint*/[] m_points = new PipePoint[0];

		/// <summary>
		/// The new modifier only re-declares the inherited size so the attribute can keep it out of
		/// designer serialization; get and set go straight to base, and updateGeometry sets the
		/// size from the path through ApplySize.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new double Width {
			get { return base.Width; }
			set { base.Width = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new double Height {
			get { return base.Height; }
			set { base.Height = value; }
		}

		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static acPipeBase() {
			var t = typeof(acPipeBase);
			// Makes WPF look up the default style keyed by this type instead of the base type's.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(t, new FrameworkPropertyMetadata(t));

			//アニメーション用のタイマーを作る
			timer = new Timer(1000 / FrameRate);
			// The interval is 1000 / FrameRate ms, about 142.9 ms at the default 7 fps. AutoReset
			// makes it fire repeatedly, but it is not started here; the Loaded handler or the
			// FrameRate setter starts it.
			timer.AutoReset = true;
			timer.Elapsed += timer_Elapsed;
		}

		/// <summary>
		/// 配管アニメーションを一時中断する
		/// </summary>
		public static void SuspendPipeAnimation() {
			// Stops only the shared timer; a render batch already queued on the dispatcher still
			// runs.
			timer.Stop();
		}

		/// <summary>
		/// 配管アニメーションを再開する
		/// </summary>
		public static void ResumePipeAnimation() {
			// Uses the same guard as the FrameRate setter, so a zero or negative rate keeps the
			// timer stopped.
			if (frameRate > 0) {
				timer.Start();
			}
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public acPipeBase() {
			// Color1 and Color2 are set explicitly because assigning a property its current value
			// raises no change notification, and OnPropertyChanged would then never call
			// updateColorsFromPipeState.
			PipeState = ePipeState.High;
			Direction = eDirection.Forward;
			updateColorsFromPipeState(PipeState);

			//子要素を追加
			m_childGrid = new Grid();
			// The Grid is the only visual child; VisualChildrenCount, GetVisualChild,
			// MeasureOverride and ArrangeOverride all expose just this element.
			AddVisualChild(m_childGrid);

			//Loadedイベント
			Loaded += (o, e) => {
				// Registering in the static list is what makes timer_Elapsed render this pipe.
				pipes.Add(this);
				pipes.Distinct();
				timer.Start();
			};

			Unloaded += (o, _) => {
				// Removal stops animation for this pipe; the shared timer is stopped only when the
				// list becomes empty.
				pipes.Remove(this);

				//一つもコントロールが存在しなくなったらアニメーションを清算する
				if (!pipes.Any())
					timer.Stop();
			};
		}

		public override void Dispose() {
			base.Dispose();

			// Removes this pipe's handlers from its peers' OnPropertyChanged2 events so those
			// peers no longer call back into it.
			unbindEvents();
		}

		#endregion


		#region プロパティ

		[EditablePropertyEnum(typeof(ePipeState), false)]
		public virtual ePipeState PipeState {
			get { return (ePipeState)GetValue(PipeStateProperty); }
			set { SetValue(PipeStateProperty, value); }
		}

		[EditablePropertyEnum(typeof(eDirection), false)]
		public eDirection Direction {
			get { return (eDirection)GetValue(DirectionProperty); }
			set { SetValue(DirectionProperty, value); }
		}

		public double Thickness {
			get { return (double)GetValue(ThicknessProperty); }
			set { SetValue(ThicknessProperty, value); }
		}

		//UI上から消えないようにStack式に結合情報をセットできるようにしてみよう。
		//バインドするときは前の配管の情報を入れて、バインドを解除するときにはnullを入れる。

		/// <summary>
		/// bind元になる配管を入れて、いずれかの配管のStateが変わったら、全員のaだの 違うとき反応して同じStateになるように動く。
		/// 流れている流体が一緒になるパイプをまとめる
		/// </summary>
		public void BindProperties(IEnumerable<acPipeBase> bindSourcePipes) {
			// Clearing the previous bindings first means calling this again replaces the handlers
			// instead of adding more. Each source pipe is stored with a flag from
			// HasContinuousCoordinate, and SynchronizeProperty later uses that flag to decide
			// whether to invert the peer's Direction.
			unbindEvents();

			foreach (var otherPipe in bindSourcePipes) {
				//自分の始点ー他のパイプの始終点
				m_directionFowardPipeBindings[otherPipe] = HasContinuousCoordinate(otherPipe);
			}

			foreach (var p in m_directionFowardPipeBindings.Keys)
				p.OnPropertyChanged2 += onPeerPropertyChanged;

			SynchronizeProperty();
		}

		/// <summary>
		/// The flag is looked up with IndexOf, so if a pipe appears twice the flag at its first
		/// index is used. hasSameDirection must be at least as long as bindSourcePipes.
		/// </summary>
		public void BindProperties(List<acPipeBase> bindSourcePipes, List<bool> hasSameDirection) {
			unbindEvents();

			foreach (acPipeBase otherPipe in bindSourcePipes) {
				m_directionFowardPipeBindings[otherPipe] = hasSameDirection[bindSourcePipes.IndexOf(otherPipe)];
			}

			foreach (var p in m_directionFowardPipeBindings.Keys)
				p.OnPropertyChanged2 += onPeerPropertyChanged;

			SynchronizeProperty();
		}

		/// <summary>
		/// This overload leaves the direction dictionary empty and stores the binder, so later peer
		/// changes go to m_binder.Synchronize instead of SynchronizeProperty. The loop calls the
		/// pipe overload of onPeerPropertyChanged, which subscribes this pipe to each other pipe in
		/// the binder.
		/// </summary>
		public void BindProperties(PipeStateBinder binder) {
			unbindEvents();

			m_binder = binder;
			foreach (var pipe in m_binder.Pipes) {
				onPeerPropertyChanged(pipe);
			}
			m_binder.Synchronize();
		}

		private void unbindEvents() {
			//イベントも忘れずにremove
			foreach (var p in m_directionFowardPipeBindings.Keys)
				unbindPeerPipe(p);

			// Cleared after unsubscribing, because the loop above needs the keys to find which
			// events to detach from.
			m_directionFowardPipeBindings.Clear();

			//directionだけbindしたpipeのイベントを解除
			if (m_binder != null) {
				// Detaches from every pipe in the binder, the set that the binder overload of
				// BindProperties subscribed to.
				foreach (var pipe in m_binder.Pipes) {
					unbindPeerPipe(pipe);
				}
				m_binder = null;
			}
		}

		private void onPeerPropertyChanged(acPipeBase other) {
			// Null entries and this pipe itself are skipped, so a pipe never listens to its own
			// changes.
			if (other != null && other != this) {
				other.OnPropertyChanged2 += onPeerPropertyChanged;
			}
		}

		private void unbindPeerPipe(acPipeBase other) {
			if (other != null) {
				other.OnPropertyChanged2 -= onPeerPropertyChanged;
			}
		}

		private void onPeerPropertyChanged(DependencyPropertyChangedEventArgs e) {
			// Properties are compared by name, and only PipeState or Direction changes cause a
			// resync. The binder takes priority when one is set.
			if (e.Property.Name == PipeStateProperty.Name || e.Property.Name == DirectionProperty.Name) {
				if (m_binder != null)
					m_binder.Synchronize();
				else
					SynchronizeProperty();
			}
		}

		/// <summary>
		/// The loop keeps the PipeState of the last bound pipe that is not Stop, in dictionary
		/// order; the result is Stop only when no pipe is bound or all are Stop. For example, peers
		/// [Low, Stop, High] give High, and peers [High, Low] give Low. Direction works the same
		/// way: the last non-Stop peer's direction, inverted when its flag is false.
		/// </summary>
		private void SynchronizeProperty() {
			//他のパイプのStateのなかで、最大のStateを自分にもセットする
			var max = ePipeState.Stop;
			var direction = eDirection.Stop;
			foreach (var pair in m_directionFowardPipeBindings) {
				var pipe = pair.Key;
				var forward = pair.Value;

				if (pipe.PipeState != ePipeState.Stop)
					max = pipe.PipeState;

				if (pipe.Direction != eDirection.Stop)
					direction = forward ? pipe.Direction : invertDirection(pipe.Direction);
			}

			// Values are written only when they differ, so a sync that changes nothing starts no
			// further updates or redraws.
			if (PipeState != max || Direction != direction) {
				PipeState = max;
				Direction = direction;
				UpdateVisual(false);
			}
		}

		/// <summary>
		/// Forward and Reverse swap; Stop and any other value map to Stop.
		/// </summary>
		public static eDirection invertDirection(eDirection v) {
			switch (v) {
				case eDirection.Forward: return eDirection.Reverse;
				case eDirection.Reverse: return eDirection.Forward;
			}

			return eDirection.Stop;
		}

		#endregion

		#region アニメーション

		/// <summary>
		/// The default of 7 fps matches ResetFrameRate.
		/// </summary>
		private static double frameRate = 7;
		public static double FrameRate {
			get { return frameRate; }
			set {
				frameRate = value;
				if (frameRate > 0) {
					// For example, 3 fps gives an interval of 333.3 ms. Setting a positive rate
					// also starts the timer, even if it was suspended.
					timer.Interval = 1000 / frameRate;
					timer.Start();
				}
				else
					timer.Stop();
			}
		}


		/// <summary>
		/// With 25 or more, the rate drops to 3 fps; anything lower restores 7 fps.
		/// </summary>
		public static void AdjustFrameRate(int icCount) {
			if (icCount >= 25)
				FrameRate = 3;
			else
				ResetFrameRate();
		}

		public static void ResetFrameRate() => FrameRate = 7;//7FPSで固定;

		/// <summary>
		/// 基準となるアニメーションサイクル[p/s]
		/// </summary>
		public static double ms_animationCycle_ptnPerSec = 1.5;

		/// <summary>
		/// アニメーション遅れ時間
		/// </summary>
		private double m_animationDelayCounter_s;

		/// <summary>
		/// 基準となる1周期の長さ[px]
		/// </summary>
		public static double ms_basePtnSize = 7.5;

		/// <summary>
		/// アニメーションサイクルを求める[p/s]
		/// </summary>
		public virtual double AnimationCycle_ptnPerSec => ms_animationCycle_ptnPerSec * (7.5 / PatternSize);

		/// <summary>
		/// 1周期の長さを求める[px]
		/// </summary>
		public virtual double PatternSize => ms_basePtnSize;

		/// <summary>
		/// color1 fills the pipe background pen, and color2 colors the moving dashes in
		/// getAnimationPen.
		/// </summary>
		private Color color1;
		private Color color2;

		/// <summary>
		/// 管内を流れる流体一片の中で、背景色が見える割合。値を小さくしすぎると、配色部分が見えなくなる。
		/// </summary>
		public static double ColoredPartRatio = 0.7;

		protected Color Color1 { get { return color1; } set { color1 = value; } }
		protected Color Color2 { get { return color2; } set { color2 = value; } }

		/// <summary>
		/// 配管状態が変わったら色を更新する
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);

			// Only PipeState changes recolor here; the pens that use these colors are rebuilt only
			// in updateVisual.
			if (e.Property == PipeStateProperty) {
				updateColorsFromPipeState((ePipeState)e.NewValue);
			}
		}

		protected virtual void updateColorsFromPipeState(ePipeState c) {
			// Index 0 is the background color and index 1 is the fluid color. A state missing from
			// PipeColors throws KeyNotFoundException.
			Color1 = PipeColors[c][0];
			Color2 = PipeColors[c][1];
		}

		#endregion

		#region 判定

		/// <summary>
		/// 矩形を与えて、管がその矩形と交差するかを判定する
		/// </summary>
		/// <param name="canvasRect">矩形</param>
		/// <returns></returns>
		public override bool IntersectsWith(Rect canvasRect) {
			//この管は範囲内に含まない
			if (!GetRect().IntersectsWith(canvasRect))
				return false;

			//管を通るか(管の線の部分のみで判定)
			var rect = canvasRect;
			// The path points are local to the control, so the canvas rectangle is moved into
			// local coordinates instead.
			rect.Offset(-Location.X, -Location.Y); //StrokeContainsWithDetailでは座標指定できなない。矩形を移動することで代替えする。
			// The stroke is widened by 2 px with a transparent pen, so hits slightly outside the
			// visible pipe still count.
			return getPath().StrokeContainsWithDetail(new Pen(Brushes.Transparent, Thickness + 2), new RectangleGeometry(rect)) != IntersectionDetail.Empty;
		}

		#endregion

		#region 描画

		/// <summary>
		/// 管の基準線
		/// </summary>
		protected PathGeometry m_path;

		/// <summary>
		/// Difference between the stroked bounds and the bare geometry bounds, rounded;
		/// CalcMovePosition uses it to snap the line rather than the stroke edge.
		/// </summary>
		private Vector leftTopOffset;

		/// <summary>
		/// 全配管で共有するアニメーション用タイマー
		/// </summary>
		private static Timer timer;

		/// <summary>
		/// 表示中の配管
		/// </summary>
		private static List<acPipeBase> pipes = new List<acPipeBase>();

		protected Grid m_childGrid;
		protected Path m_pathVisual;

		/// <summary>
		/// Set while a render batch runs on the UI thread, so Elapsed ticks in that time queue no
		/// second batch.
		/// </summary>
		private static bool timerSuspended = false;

		/// <summary>
		/// Elapsed time within the current pattern cycle, kept in the range 0 to m_anm_duration_ms
		/// by renderAnimation.
		/// </summary>
		protected double m_anmCounter_ms;
		/// <summary>
		/// Dash-offset change per millisecond; zero means the animation is stopped.
		/// </summary>
		protected double m_anmValuePerMs;
		protected double m_anm_duration_ms;
		protected double m_offset;

		protected Pen m_outlinePen;
		protected Pen m_backgroundPen;
		protected Pen m_outlinePen_OnSelected;
		protected Pen m_backgroundPen_OnSelected;

		/// <summary>
		/// 管の基準線を取得する
		/// </summary>
		/// <returns></returns>
		protected PathGeometry getPath() {
			// The geometry is cached; updateGeometry and extendPoints rebuild it, and nothing else
			// here clears it.
			if (m_path == null) //XPathDataは、コンポーネントの最小外接矩形を左上を原点とした形に正規化し、このXPathDataを保持する。
				m_path = createGeometry();

			return m_path;
		}

		/// <summary>
		/// 管の基準線を作る。負の方向にいけるように形を調整しておく。
		/// pointsは1回以上更新されているという前提になる。
		/// </summary>
		/// <returns></returns>
		protected PathGeometry createGeometry() {
			// No points gives an empty geometry, which makes updateGeometry return early because
			// the render bounds are empty.
			if (!m_points.Any())
				return new PathGeometry();

			List<PathSegment> list = new List<PathSegment>();
			// The figure starts at the first point; each later point adds a straight line and, at
			// an interior corner, possibly a quarter arc.
			var p1 = m_points[0].Point; //始点

			Point current = p1;
			for (int i = 1; i < m_points.Count(); i++) {
				var pt = m_points[i].Point;

				//曲がり角でプラス側に行くように調整する
				ArcSegment elbow = null;
				// Only interior points (those with a next point) can get an elbow; the last point
				// is always reached with a straight line.
				if (i + 1 < m_points.Count()) {
					var normalToNext = m_points[i + 1].Point - pt;
					var normalFromBefore = pt - current;
					// The radius is clamped to both neighboring segment lengths. For example,
					// radius 10 with an incoming segment 6 px long becomes 6, so the arc never
					// passes the previous point.
					var r = m_points[i].Radius;

					//normalToNext.Length --> pt間の距離、ベジェの高さ調整用
					//normalFormBefore.Length -->前の点と角の距離

					// ptが変更されて値がバグったとき用
					r = Math.Min(r, 
						Math.Abs(normalToNext.Length));

					// ptが変更されて値がバグったとき用
					r = Math.Min(r,
						Math.Abs(normalFromBefore.Length));

					// Only turns between a vertical and a horizontal segment get an arc. Diagonal
					// corners, or a straight run on, leave elbow null and keep a sharp corner.
					if (normalFromBefore.Y > 0) {
						if (normalToNext.Y == 0) {
							//------
							//    |
							//    |
							if (normalToNext.X > 0) {
								elbow = new ArcSegment(new Point(pt.X + r, pt.Y), new Size(r, r), 0, false, SweepDirection.Counterclockwise, true);
							}
							//    |
							//    |
							//----
							else if (normalToNext.X < 0) {
								elbow = new ArcSegment(new Point(pt.X - r, pt.Y), new Size(r, r), 0, false, SweepDirection.Clockwise, true);
							}
							// The line stops r before the corner and the arc ends r past it. For
							// example, going down to (10,20) with r = 5 and turning right gives a
							// line to (10,15) and an arc to (15,20).
							pt.Y -= r;
						}
					}
					else if (normalFromBefore.Y < 0) {
						if (normalToNext.Y == 0) {
							//    |
							//    |
							//----
							if (normalToNext.X > 0) {
								elbow = new ArcSegment(new Point(pt.X + r, pt.Y), new Size(r, r), 0, false, SweepDirection.Clockwise, true);
							}
							//----
							//    |
							//    |
							else if (normalToNext.X < 0) {
								elbow = new ArcSegment(new Point(pt.X - r, pt.Y), new Size(r, r), 0, false, SweepDirection.Counterclockwise, true);
							}
							pt.Y += r;
						}
					}
					else if (normalFromBefore.X > 0) {
						if (normalToNext.X == 0) {
							//   |
							//   |
							//   |
							// --
							if (normalToNext.Y > 0) {
								elbow = new ArcSegment(new Point(pt.X, pt.Y + r), new Size(r, r), 0, false, SweepDirection.Clockwise, true);
							}
							//--
							//   |
							//   |
							//   |
							else if (normalToNext.Y < 0) {
								elbow = new ArcSegment(new Point(pt.X, pt.Y - r), new Size(r, r), 0, false, SweepDirection.Counterclockwise, true);
							}
							pt.X -= r;
						}
					}
					else if (normalFromBefore.X < 0) {
						if (normalToNext.X == 0) {
							// |
							// |
							// |
							//  --
							if (normalToNext.Y > 0) {
								elbow = new ArcSegment(new Point(pt.X, pt.Y + r), new Size(r, r), 0, false, SweepDirection.Counterclockwise, true);
							}
							//  --
							// |
							// |
							// |
							else if (normalToNext.Y < 0) {
								elbow = new ArcSegment(new Point(pt.X, pt.Y - r), new Size(r, r), 0, false, SweepDirection.Clockwise, true);
							}
							pt.X += r;
						}
					}
				}

				// Zero-length lines are skipped, such as when the clamped radius equals the whole
				// incoming segment.
				if (!current.Equals(pt)) {
					var segment = new LineSegment(pt, true);
					segment.Freeze();
					list.Add(segment);

					current = pt;
				}

				if (elbow != null) {
					elbow.Freeze();
					list.Add(elbow);

					// current moves to the arc's end, so the next corner's incoming vector is
					// measured from there.
					current = elbow.Point;
				}
			}

			// The figure is open, and everything is frozen, making the geometry read-only.
			var fig = new PathFigure(p1, list, false);
			fig.Freeze();

			var data = new PathGeometry(new[] { fig });
			data.Freeze();
			return data;
		}

		/// <summary>
		/// 変更後のPointsを戻す
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point[] Points {
			// The setter wraps each point with the single-argument PipePoint constructor. Neither
			// this nor PipePoints rebuilds m_path; AfterUpdatePoint does that.
			get { return m_points.Select(a => a.Point).ToArray(); }
			set { m_points = value.Select(a => new PipePoint(a)).ToArray(); }
		}

		public PipePoint[] PipePoints {
			// The assigned array is stored as is, not copied.
			get => m_points;
			set => m_points = value;
		}

		public Vector LeftTopOffset {
			get => leftTopOffset;
			protected set => leftTopOffset = value;
		}

		public override Point CalcMovePosition(Point mousePt) {
			// Snapping works in a frame shifted by the stroke margin, then shifts back, so the
			// grid applies to the path line and not the outer edge of the stroke.
			return Ruler.rulePoint(mousePt - LeftTopOffset, 0.5) + LeftTopOffset;
		}

		public IEnumerable<acPipeBase> GetPipes() => new[] { this };

		/// <summary>
		/// レイアウトやサイズ情報を更新する
		/// </summary>
		protected void updateGeometry() {
			//全てのPointsがOriginにあることを前提に、Pathを再度描画し、それの最小外接矩形を得る。
			//通常は配管の領域を最小外接矩形として扱うが、Strokeはその矩形を突き抜けるので、skipThickness==false
			//pathに少しWidthがあるものを囲む矩形を生成します
			m_path = createGeometry();
			// Bounds of the bare line, compared with the stroked bounds to get the margin. For
			// example, a 6 px pipe from (0,0) to (100,0) has bare left/top 0 but stroked left/top
			// -3, so LeftTopOffset is (-3,-3).
			var originalBounds = m_path.Bounds;
			var skipThickness = m_path.GetRenderBounds(new Pen { Thickness = Thickness });

			// Empty stroked bounds, for example with no points, leave the points, size and
			// position unchanged.
			if (skipThickness.IsEmpty)
				return;

			LeftTopOffset = new Vector(Util.Round(skipThickness.Left - originalBounds.Left), Util.Round(skipThickness.Top - originalBounds.Top));

			//最小外接矩形上のPathがOriginにあることを前提に、それを左上を原点にするために、マイナス分を計算
			var minX = skipThickness.Left;
			// The points are shifted so the stroked top-left becomes (0,0); with minX = -3, every
			// X grows by 3. The geometry is then rebuilt and resized, and the parent canvas moves
			// the control by (minX, minY) so the drawing stays where it was.
			var minY = skipThickness.Top;

			//MinX,MinYが原点(0,0)になるように、points情報を更新する。300がPoint(0,0)の時は、-300足して、Point(0,0)にしたい。
			m_points = normalizeCoordinates(minX, minY, m_points).ToArray();

			//informationを再描画
			m_path = createGeometry();

			//Sizeを最新の情報に更新
			ApplySize(skipThickness.Size);

			//親のCanvasから位置を合わせる
			if (ParentCanvas != null)
				ParentCanvas.MoveOffset(this, new Vector(minX, minY));
		}

		/// <summary>
		/// 座標が0以下になっているときは、0以下にならないように左上を原点にするようにずらす
		/// </summary>
		protected IEnumerable<PipePoint> normalizeCoordinates(double minX, double minY, IEnumerable<PipePoint> points) {
			var ret = new List<PipePoint>();
			foreach (var pt in points) {
				// Each point is shifted and rounded by Util.Round; the radius is kept.
				var x = Util.Round(pt.X - minX);
				var y = Util.Round(pt.Y - minY);
				ret.Add(new PipePoint(x, y, pt.Radius));
			}
			return ret.ToArray();
		}

		/// <summary>
		/// 管の始端と終端を入れ替える
		/// </summary>
		public void ReversePoints() {
			// Each radius stays with its point, so a corner's rounding is kept when the order
			// flips.
			this.updatePoints(l => l.Reverse());
		}

		/// <summary>
		/// キャンバス上に配置されているときは、スナップポイントのガイドが使用される。
		/// </summary>
		public void SetPoints(IEnumerable<Point> points) {
			// All existing radii are discarded; the new points get the single-argument PipePoint
			// radius.
			this.updatePoints(l => {
				l.Clear();
				l.AddRange(points.Select(q => new PipePoint(q)));
			});
		}

		/// <summary>
		/// 特定のインデックスの座標を新規の値に変更する
		/// </summary>
		public void SetPoint(int idx, Point newPt) {
			this.updatePoints(l => {
				var r = l[idx];
				// The new coordinate keeps the old point's radius.
				l[idx] = new PipePoint(newPt, r.Radius);
			});
		}

		/// <summary>
		/// 特定のインデックスのRを新規の値に変更する
		/// </summary>
		public void SetDefalutRadius(int idx) {
			SetRadius(idx, PipePoint.R_default);
		}

		public void SetRadius(int idx, double r) {
			this.updatePoints(l => {
				var p = l[idx];
				// The element is read, changed, and written back; the write-back is what stores
				// the change when PipePoint is a value type.
				p.Radius = r;
				l[idx] = p;
			});
		}

		public double GetRadius(int idx) {
			return m_points[idx].Radius;
		}

		/// <summary>
		/// Pointを追加
		/// </summary>
		public void AddPoint(Point p) {
			this.updatePoints(l => l.Add(new PipePoint(p)));
		}

		/// <summary>
		/// Pointを挿入
		/// </summary>
		public void InsertPoint(int idxBefore, Point p) {
			// The new point goes after idxBefore: 0 puts it at index 1.
			this.updatePoints(l => l.Insert(idxBefore + 1, new PipePoint(p)));
		}

		/// <summary>
		/// Pointを削除
		/// </summary>
		public void DeletePoint(int idx) {
			this.updatePoints(l => l.RemoveAt(idx));
		}

		/// <summary>
		/// Pointsをクリアする
		/// </summary>
		public void ClearPoints() {
			this.updatePoints(l => l.Clear());
		}

		private void updatePoints(Action<List<PipePoint>> func) {
			// The work is done on a copy and a new array is stored, so an array returned earlier
			// by PipePoints is not changed. Geometry is not rebuilt here; callers use
			// AfterUpdatePoint.
			var l = new List<PipePoint>(m_points);
			func(l);
			m_points = l.ToArray();
		}

		/// <summary>
		/// クラス自体の情報が変更した後に、Pointsをもとに位置情報を補正して、再描画。
		/// </summary>
		public void AfterUpdatePoint() {
			// Normalizes the points and size first, so the forced visual rebuild draws the updated
			// geometry.
			updateGeometry();
			UpdateVisual(true);
		}

		/// <summary>
		/// 複数の配管のStastic変数timerのEvent監視 全部の配管が同時に動く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void timer_Elapsed(object sender, ElapsedEventArgs e) {
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so the render work is
			// posted to the first pipe's Dispatcher with BeginInvoke.
			if (timerSuspended)
				return;

			//Dispatcherタイマーで処理する場合はUIスレッドで更新しなければならない
			try {
				if (!pipes.Any())
					return;

				pipes[0].Dispatcher.BeginInvoke(new Action(() => {
					//static timerを止めて/もしくはタイマーが0になったら一個ずつすすめる
					//staticクラス内で管を流すスピード決めて、０じゃないときで配管の数だけfor回す。
					timerSuspended = true;

					// Each pipe advances by one timer interval per batch, so all pipes move
					// together.
					for (int i = 0; i < pipes.Count; i++) {
						pipes[i].renderAnimation();
					}

					timerSuspended = false;
				}));
			}
			catch { } //終了時バグ回避
		}

		public static void AnimateManually(double prog) {
			pipes[0].Dispatcher.BeginInvoke(new Action(() => {
				for (int i = 0; i < pipes.Count; i++) {
					pipes[i].renderAnimationManually(prog);
				}
			}));
		}

		protected virtual void renderAnimationManually(double prog) {
			// A zero speed means the pipe is stopped or was never set up by updateAnimationParam.
			if (m_anmValuePerMs == 0)
				return;
			if(!(this is acWaterPipe))
				prog *= 2;
			// Progress is scaled by the cycle length and added to the delay, and the offset is set
			// absolutely, not accumulated. For example, delay 0, duration 666.7 ms and prog 0.25
			// (doubled to 0.5) give 333.3 ms.
			var count = m_animationDelayCounter_s * 1000 + m_anm_duration_ms * prog;
			m_pathVisual.StrokeDashOffset = m_offset + m_anmValuePerMs * count;
		}

		private void renderAnimation() {
			if (m_anmValuePerMs == 0)
				return;

			m_anmCounter_ms += timer.Interval;
			// The modulo wraps the counter to one pattern cycle. For example, with a 142.86 ms
			// interval and a 666.7 ms duration, five ticks give 714.3 % 666.7 = 47.6.
			m_anmCounter_ms %= m_anm_duration_ms;

			m_pathVisual.StrokeDashOffset = m_offset + m_anmValuePerMs * m_anmCounter_ms;
		}

		/// <summary>
		/// 描画するStrokeに関する情報を取得
		/// </summary>
		private Pen getAnimationPen() {
			var size = PatternSize;
			// Dash lengths are in multiples of the pen thickness, so pixel lengths are divided by
			// t. For example, with Thickness 6, border 1, size 7.5 and ratio 0.7: t = 4, blank
			// 0.5625, formed 1.3125, and the array [0, 0.28125, 1.3125, 0.28125] sums to 1.875,
			// which is 7.5 px.
			var t = Thickness - BorderLineThickness * 2;

			//１つ目のPen　ボーダーラインのところの線を決める
			var pen1 = new Pen(new SolidColorBrush(Color2), t) { DashCap = PenLineCap.Flat };

			//ColoreedPartRatioは、流れてる流体割合を配色している色で色づけする割合を決める。=> Offsetは、色づけされないところ
			var dashBlank1 = size * (1 - ColoredPartRatio) / t;
			var dashFormed = size * ColoredPartRatio / t;

			//Offsetは流体の波の位相を決めるための値
			var off = 0.0;
			// In Reverse the phase is aligned to the path's end. For example, a length of 100 and
			// size 7.5 give a remainder of 2.5, so off = (7.5 - 2.5) / 4 = 1.25.
			if (Direction == eDirection.Reverse)
				off = (size - calcPathLength() % size) / t;

			pen1.DashStyle = new DashStyle(new[] { 0, dashBlank1 / 2, dashFormed, dashBlank1 / 2 }, off);

			//アニメーション用のパラメータの決定
			updateAnimationParam(size / t, off);

			// Building the pen also resets the animation speed and base offset through
			// updateAnimationParam.
			return pen1;
		}

		//流体アニメーションパット一周期の値と経過時間から、アニメーション速度を計画する
		protected void updateAnimationParam(double ptnLen, double offset) {
			// Speed is cleared first, so Stop, or a zero-length cycle, leaves the animation
			// frozen.
			m_anmValuePerMs = 0; //速度が0のときはアニメーションを止めている状態にする
			m_offset = offset;

			if (Direction != eDirection.Stop) {
				if (getDuration().TotalSeconds != 0) {
					// With the base values, the cycle is 1.5 patterns per second, so the duration
					// is 666.7 ms. For a 1.875 pattern, that gives 0.0028125 per ms: negative for
					// Forward and positive for Reverse.
					m_anm_duration_ms = getDuration().TotalSeconds * 1000;
					m_anmValuePerMs = -ptnLen / m_anm_duration_ms;

					if (Direction == eDirection.Reverse)
						m_anmValuePerMs *= -1;
				}
			}
		}

		//LineSegment/ArcSegmentをもとに管を伸縮させます
		protected void extendPoints(double ptnSize) {
			//PointsがLineSegmentだったときに、NodeのSideが１個も登録されていなかったら伸張しないように対応しておく。
			if (m_points.Count() < 2)
				return;

			//始点を少し伸ばして初期値に戻すために、最後のLoopの終点Line上にあるPointを1PtnSize伸ばす。TotalLength%PatternSize＝前回描画シフト値
			extendSub(ptnSize, m_points.ElementAt(0), m_points.ElementAt(1));

			//終点を少し伸ばす
			extendSub(ptnSize, m_points.ElementAt(m_points.Count() - 1), m_points.ElementAt(m_points.Count() - 2));
			// Runs only after both end segments have gone through extendSub; the geometry is
			// rebuilt from m_points.
			m_path = createGeometry();
		}

		protected void contractPoints(double ptnSize) {
			// Contracting is the same as extending by a negative size.
			extendPoints(-ptnSize);
		}

		//上の関数から呼び出される伸張の処理。ExtendX/Yのコードを重複して書かない用。
		protected virtual void extendSub(double ptnSize, PipePoint p0, PipePoint p1) {
			//同じ始点に伸ばした分だけ戻して、Nodeは伸びたり伸びなかったりするように調整する
			if (p0.X == p1.X) {
				// Only axis-aligned end segments are handled, moving the endpoint away from its
				// neighbor by ptnSize. Diagonal or coincident points stay as they are.
				if (p0.Y < p1.Y) {
					p0.Y -= ptnSize;//Y座標が短い方が始点と仮定して進む。
				} else if (p0.Y > p1.Y) {
					p0.Y += ptnSize;
				}
			} else if (p0.Y == p1.Y) {
				if (p0.X < p1.X) {
					p0.X -= ptnSize;
				} else if (p0.X > p1.X) {
					p0.X += ptnSize;
				}
			}
		}

		protected TimeSpan getDuration() {
			// A zero cycle gives a zero duration, which updateAnimationParam treats as stopped.
			if (AnimationCycle_ptnPerSec == 0)
				return TimeSpan.FromSeconds(0);

			return TimeSpan.FromSeconds(1 / AnimationCycle_ptnPerSec);
		}

		/// <summary>
		/// アニメーションを最初からやり直します
		/// </summary>
		public override void ResetAnimation() {
			// The counter restarts at the delay times 1000, so a delayed pipe begins partway
			// through its cycle.
			m_anmCounter_ms = m_animationDelayCounter_s * 1000;
		}

		/// <summary>
		/// アニメーション遅れ時間を指定します
		/// </summary>
		public void SetAnimationDelay(double delay_ms) {
			m_animationDelayCounter_s = delay_ms;
		}

		/// <summary>
		/// このコントロールの遅れたアニメーション秒を計算します。ほかの配管とつながっているときに使用します。ほかの配管とつながっ
		/// ていないときは利用しないでください。 0 を返したらエラーです
		/// </summary>
		public double CalcAnimationDelay() {
			//端数の計算(何ピクセル横にずれるかの計算)
			var mod = calcPathLength() % PatternSize;

			//Stop時はAnimationCycle_ptnbPerSecが直近で0になる場合があり、その場合の返り値は0が正しい
			if (mod != 0 && PatternSize != 0 && AnimationCycle_ptnPerSec != 0) {
				// For example, a length of 100, pattern 7.5 and cycle 1.5 give mod 2.5, so the
				// delay is (1/1.5) * (1 - 2.5/7.5) = 0.444 s. A length that is an exact multiple
				// of the pattern also returns 0.
				var delay = 1 / AnimationCycle_ptnPerSec * (1 - mod / PatternSize);
				return delay;
			}

			return 0;
		}

		/// <summary>
		/// 配管1の長さを求める【ピクセル】
		/// </summary>
		protected double calcPathLength() {
			double sum = 0;

			foreach (var fig in getPath().Figures) {
				var p1 = fig.StartPoint;
				foreach (var ps in fig.Segments) {
					if (ps is LineSegment) {
						var p2 = ((LineSegment)ps).Point;
						sum += (p1 - p2).Length;
						p1 = p2;
					} else if (ps is ArcSegment) {
						// Every arc is counted as a quarter circle, 2πr/4, matching the 90-degree
						// elbows from createGeometry; r = 5 adds 7.854.
						var p2 = 2 * Math.PI * ((ArcSegment)ps).Size.Width / 4;
						sum += p2;
						p1 = ((ArcSegment)ps).Point;
					}
				}
			}

			return sum;
		}

		protected override void updateVisual(bool force = false) {
			base.updateVisual(force);

			// state情報から適切な色を作る
			updateColorsFromPipeState(PipeState);

			// The gray outline uses the full thickness. The background pen is 2 *
			// BorderLineThickness narrower, so a gray edge shows on both sides: 6 becomes 4.
			m_outlinePen = new Pen(Brushes.Gray, Thickness);
			m_outlinePen_OnSelected = new Pen(Brushes.Blue, Thickness + 1);

			m_backgroundPen = new Pen(new SolidColorBrush(Color1), Thickness - BorderLineThickness * 2);
			m_backgroundPen_OnSelected = new Pen(Brushes.SkyBlue, Thickness - BorderLineThickness * 2);

			//UIスレッドに受け渡されたオブジェクトのFreezeを試みると例外が発生するバグ対応
			m_outlinePen.Freeze();
			m_outlinePen_OnSelected.Freeze();
			m_backgroundPen.Freeze();
			m_backgroundPen_OnSelected.Freeze();

			//ガイド用のコンテナは毎回作り直す
			//再利用すると「UIコンテキストの中にビジュアル[XXX]を加えようとしましたが、ビジュアルはすでに別のUIコンテキストの中にあります。」といった例外が発生する
			m_pathVisual = makeAnimationPathVisual();

			//子要素をクリアして、新しい要素をセット
			m_childGrid.Children.Clear();
			// The Grid holds only the new dashed Path; the old one is dropped.
			m_childGrid.Children.Add(m_pathVisual);
		}

		protected virtual Path makeAnimationPathVisual() {
			var pen = getAnimationPen();
			// The pen's brush, thickness and dash settings are copied into a Path, because the
			// timer animates Path.StrokeDashOffset.
			return new Path {
				Data = getPath(),
				StrokeThickness = pen.Thickness,
				Stroke = pen.Brush,
				StrokeDashArray = pen.DashStyle.Dashes,
				StrokeDashOffset = pen.DashStyle.Offset
			};
		}

		/// <summary>
		/// The Grid is always the single child, whatever index is asked for.
		/// </summary>
		protected override int VisualChildrenCount { get { return 1; } }
		protected override Visual GetVisualChild(int index) { return m_childGrid; }

		protected override Size MeasureOverride(Size availableSize) {
			// The control's desired size is simply the Grid's.
			m_childGrid.Measure(availableSize);
			return m_childGrid.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize) {
			m_childGrid.Arrange(new Rect(finalSize));
			return finalSize;
		}

		#endregion

		#region アニメーション状態判定

		public static bool HasSameDirectionOfAnimation(acPipeBase myPipe, acPipeBase otherPipe, Point myFirstPt, Point myLastPt, Point OtherFirstPt, Point OtherLastPt) {
			//管が反時計回りなら、方向が異なるので@q==@qチェックを逆にしなければならない
			if (HasContinuousCoordinate(myFirstPt, myLastPt, OtherFirstPt, OtherLastPt))
				return myPipe.Direction == otherPipe.Direction;
			else//自分のStart点が隣の管であるEndに接している場合or配管Endが隣の管であるStartに接している場合
				return myPipe.Direction != otherPipe.Direction;
		}

		public bool HasContinuousCoordinate(acPipeBase otherPipe) {
			// The endpoints are compared in screen coordinates because the two pipes' local points
			// have different origins. Empty Points make First() throw.
			var myFirstPt = GetScreenPoint(Points.First());
			var myLastPt = GetScreenPoint(Points.Last());

			var otherFirstPt = otherPipe.GetScreenPoint(otherPipe.Points.First());
			var otherLastPt = otherPipe.GetScreenPoint(otherPipe.Points.Last());

			return HasContinuousCoordinate(myFirstPt, myLastPt, otherFirstPt, otherLastPt);
		}

		public static bool HasContinuousCoordinate(Point myFirstPt, Point myLastPt, Point OtherFirstPt, Point OtherLastPt) {
			var ff = (myFirstPt - OtherFirstPt).Length;
			var fl = (myFirstPt - OtherLastPt).Length;
			var lf = (myLastPt - OtherFirstPt).Length;
			var ll = (myLastPt - OtherLastPt).Length;

			// The closest pair of endpoints decides the join. For example, mine (0,0)-(10,0) and
			// the other (10,0)-(20,0) give lf = 0, so the result is true. A tie with ff or ll
			// gives false.
			var min = Math.Min(ff, Math.Min(fl, Math.Min(lf, ll)));
			return min != ff && min != ll;
		}

		#endregion

		#region アドーナの描画

		/// <summary>
		/// アドーナを描画する
		/// </summary>
		/// <param name="dc"></param>
		public override void DrawAdornerGeometry(DrawingContext dc) {
			//アドーナではストロークが少し大きくなる透明での表示を行う
			dc.DrawGeometry(null, new Pen(Brushes.Transparent, Thickness + 2), getPath());
		}

		#endregion

		#region 再描画
		protected override void OnRender(DrawingContext dc) {
			base.OnRender(dc);

			var path = getPath();

			// The outline is drawn first and the narrower background over it; the dashed Path
			// child renders above both.
			dc.DrawGeometry(null, IsSelected ? m_outlinePen_OnSelected : m_outlinePen, path);
			dc.DrawGeometry(null, IsSelected ? m_backgroundPen_OnSelected : m_backgroundPen, path);
		}

		#endregion

		/// <summary>
		/// Shared by all pipes; it narrows both the background pen and the animation pen.
		/// </summary>
		public static double BorderLineThickness = 1.0;

		public override void Copy(object target) {
			base.Copy(target);

			//管の詳細情報
			var aPipeBase = target as acPipeBase;
			// The target is cast with as, so it must be an acPipeBase.
			aPipeBase.PipeState = PipeState;
			aPipeBase.Direction = Direction;
			aPipeBase.Thickness = Thickness;
			// A new PipePoint array is built, so the copy does not share the source's array.
			var l = new List<PipePoint>();
			foreach (var p in PipePoints) {
				l.Add(new PipePoint(p.Point, p.Radius));
			}
			aPipeBase.PipePoints = l.ToArray();
		}
	}
}
