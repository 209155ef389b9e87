/*
 * Lets the user edit the point list of the adorned free pipe through a small state machine of
 * nested editor objects. The adorner keeps the current state in m_pipeEditor and forwards its
 * mouse, key and render callbacks to it. StartEdit and StartEdit_AddPoint capture the mouse and
 * switch to the editing or appending state. EndEdit switches back to the idle state, ends the
 * pipe's edit mode and releases capture. Each change to the points goes through the pipe's add,
 * insert, delete, set or reverse calls and is followed by AfterUpdatePoint. A context menu built
 * on Loaded offers these actions and is re-enabled each time it opens, based on what the editing
 * state is hovering over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    ///     acFreePipeEditAdorner
    /// </summary>
    public class acFreePipeEditAdorner : Adorner
    {
        #region constructors and destructors

        /// <summary>
        /// The adorner starts in the idle state, so input and rendering add nothing beyond the
        /// first-point marker until one of the StartEdit methods runs. The context menu is built
        /// only on Loaded because its texts come from resources applied to this element at that
        /// point.
        /// </summary>
        public acFreePipeEditAdorner(ComponentBase ac)
            : base(ac)
        {
            m_freePipe = AdornedElement as acFreePipe;
            m_pipeEditor = new pipeEditor_NOP(this);

            Loaded += OnAdornerLoaded;
        }

        private void OnAdornerLoaded(object sender, RoutedEventArgs e)
        {
            // Resources must be applied before create_context_menu, which reads the menu texts
            // from them.
            RefrigerantCircuitDiagramLibrary.Resources.ResUtil.ApplyResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.ahe());
            create_context_menu();
        }

        #endregion

        #region private members

        /// <summary>
        ///     create_context_menu
        ///     コンテキストメニュー生成
        /// </summary>
        private void create_context_menu()
        {
            // Each item takes its text from a string resource of this adorner and wires its click
            // handler; update_context_menu later toggles these fields.
            m_ExitMenu = Util.makeMenuItem(
                RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.agz()),
                m_ExitMenu_Click);

            m_ReverseOrderMenu = Util.makeMenuItem(
                RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.aha()),
                m_ReverseOrderMenu_Click);

            m_AddPointMenu = Util.makeMenuItem(
                RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.ahb()),
                m_AddPointMenu_Click);

            m_InsertPointMenu = Util.makeMenuItem(
                RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.ahc()),
                m_InsertPointMenu_Click);

            m_DeletePointMenu = Util.makeMenuItem(
                RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.ahd()),
                m_DeletePointMenu_Click);

            // Resulting order is exit, separator, reverse, separator, then the three point
            // commands.
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(m_ExitMenu);
            cm.Items.Add(new Separator());
            cm.Items.Add(m_ReverseOrderMenu);
            cm.Items.Add(new Separator());
            cm.Items.Add(m_AddPointMenu);
            cm.Items.Add(m_InsertPointMenu);
            cm.Items.Add(m_DeletePointMenu);
            ContextMenu = cm;
        }

        /// <summary>
        ///     update_context_menu
        ///     コンテキストメニュー更新
        /// </summary>
        private void update_context_menu()
        {
            // The cast is null in the idle and append states, which leaves only the exit item
            // enabled. Insert needs a hovered segment (two indices), and delete needs exactly one
            // hovered point.
            pipeEditor_Edit e = m_pipeEditor as pipeEditor_Edit;

            m_ReverseOrderMenu.IsEnabled = e != null;
            m_AddPointMenu.IsEnabled = e != null;
            m_InsertPointMenu.IsEnabled = (e != null) ? e.IsSelectLine : false;
            m_DeletePointMenu.IsEnabled = (e != null) ? e.IsSelectPoint : false;
        }

        private void m_ReverseOrderMenu_Click(object sender, RoutedEventArgs e)
        {
            // Reversal flips the pipe's drawing direction; AfterUpdatePoint follows it, as after
            // every point change in this class.
            m_freePipe.ReversePoints();
            m_freePipe.AfterUpdatePoint();
        }

        private void m_AddPointMenu_Click(object sender, RoutedEventArgs e)
        {
            StartEdit_AddPoint();
        }

        private void m_InsertPointMenu_Click(object sender, RoutedEventArgs e)
        {
            // Uses the index and click position saved when the menu opened, because the mouse is
            // over the menu by now. For a hovered segment the saved index is the first of its
            // pair, and the click position is snapped with getRulePoint.
            m_freePipe.InsertPoint(m_cmmselectedPointIndex, getRulePoint(m_cmmclicked));
            m_freePipe.AfterUpdatePoint();
        }

        private void m_DeletePointMenu_Click(object sender, RoutedEventArgs e)
        {
            (m_pipeEditor as pipeEditor_Edit).ClearSelectedPoint();
            // Hover and selection are cleared first so that no stale index refers past the
            // shortened list when the editor next renders or handles a key.
            m_freePipe.DeletePoint(m_cmmselectedPointIndex);
            m_freePipe.AfterUpdatePoint();
        }

        private void m_ExitMenu_Click(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        #endregion

        #region public members

        #region public operations

        /// <summary>
        ///     begin_edit_addpoint
        /// </summary>
        public void StartEdit_AddPoint()
        {
            // Capture keeps mouse moves reaching the adorner outside its bounds; the first preview
            // point is the current mouse position, snapped.
            CaptureMouse();
            m_pipeEditor = new pipeEditor_Add(this, getRulePoint(Mouse.GetPosition(this)));
        }

        /// <summary>
        ///     begin_edit
        /// </summary>
        public void StartEdit()
        {
            CaptureMouse();
            // The editing state starts with nothing hovered or selected.
            m_pipeEditor = new pipeEditor_Edit(this);
        }

        /// <summary>
        ///     end_edit
        /// </summary>
        public void EndEdit()
        {
            // The order is idle state first, then the pipe's edit mode ends, then capture is
            // released, so no later input reaches an editing state.
            m_pipeEditor = new pipeEditor_NOP(this);
            m_freePipe.EndEditMode();
            ReleaseMouseCapture();
        }

        #endregion

        #region override

        /// <summary>
        /// Saves the hovered index and mouse position for the menu handlers. If nothing is hovered,
        /// m_cmmselectedPointIndex keeps the value from an earlier opening.
        /// </summary>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);

            pipeEditor_Edit edit = m_pipeEditor as pipeEditor_Edit;
            if (edit != null)
            {
                var n = edit.SelectedPointIndex();
                if (n.Any())
                    m_cmmselectedPointIndex = n[0];
            }
            m_cmmclicked = Mouse.GetPosition(this);

            update_context_menu();
        }

        protected override void OnContextMenuClosing(ContextMenuEventArgs e)
        {
            base.OnContextMenuClosing(e);

            //コンテキストメニューオープン時にMouseCaptureが解除される対策
            CaptureMouse();
            // A redraw follows the regained capture so that hover hints are shown again after the
            // menu closes.
            InvalidateVisual();
        }

        private Point getRulePoint(Point pt)
        {
            // Snapping happens in the space shifted by the pipe's LeftTopOffset, and the offset is
            // removed again afterward. For example, with an offset of (100,50), local (3,4) is
            // passed as (103,54), and the snapped result minus (100,50) is returned.
            return Ruler.RulePointIfNeeded(pt + m_freePipe.LeftTopOffset) - m_freePipe.LeftTopOffset;
        }

        #endregion

        /// <summary>
        /// This is not an override, so it runs only when other code calls it; the current state
        /// decides what a key does.
        /// </summary>
        public void OnPreviewKeyDown2(KeyEventArgs e)
        {
            m_pipeEditor.OnPreviewKeyDown2(e);
        }

        #region mouse event-handlers (from UIElement)

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // The base handler runs before the current state sees the event; the same holds for up
            // and move.
            m_pipeEditor.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            m_pipeEditor.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            m_pipeEditor.OnMouseMove(e);
        }

        #endregion

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // The first point is marked in every state, the idle one included; with an empty list
            // FirstOrDefault yields (0,0) and the marker is drawn there.
            drawEllipse(dc, m_freePipe.Points.FirstOrDefault());
            m_pipeEditor.OnRender(dc);
        }

        /// <summary>
        /// Draws each segment between consecutive points, shortened by diff at both ends on each
        /// axis where the two points differ, and then draws a circle on every point. For example,
        /// (0,0) to (10,0) with diff 1 is drawn from (1,0) to (9,0). The list is enumerated twice.
        /// </summary>
        private void drawEndPointMarker(DrawingContext dc, IEnumerable<Point> pts)
        {
            Point? ptPrev = null;
            foreach (var pt_curr in pts)
            {
                if (ptPrev != null)
                {
                    Point pt = ptPrev.Value;
                    Point pt_target = pt_curr;

                    double
                        x1 = pt.X,
                        y1 = pt.Y,
                        x2 = pt_target.X,
                        y2 = pt_target.Y;

                    if (pt_target.X > pt.X)
                    {
                        x1 += diff;
                        x2 -= diff;
                    }
                    if (pt_target.X < pt.X)
                    {
                        x1 -= diff;
                        x2 += diff;
                    }
                    if (pt_target.Y > pt.Y)
                    {
                        y1 += diff;
                        y2 -= diff;
                    }
                    if (pt_target.Y < pt.Y)
                    {
                        y1 -= diff;
                        y2 += diff;
                    }
                    dc.DrawLine(pens.ms_pen, new Point(x1, y1), new Point(x2, y2));
                }
                // Carries the current point forward so that the next iteration draws the segment
                // ending at the following point.
                ptPrev = pt_curr;
            }

            //描画終点をペイント
            foreach (var pt in pts)
            {
                drawEllipse(dc, pt);
            }
        }

        private void drawEllipse(DrawingContext dc, Point pt)
        {
            // The fill is fully transparent, so only the outline ring of radius m_width shows.
            dc.DrawEllipse(pens.m_fillBrush, pens.ms_pen, pt, m_width, m_width);
        }

        #endregion

        #region private member variables

        private acFreePipe m_freePipe;
        private pipeEditor m_pipeEditor;

        private MenuItem m_ReverseOrderMenu;
        private MenuItem m_AddPointMenu;
        private MenuItem m_InsertPointMenu;
        private MenuItem m_DeletePointMenu;
        private MenuItem m_ExitMenu;

        /// <summary>
        /// Saved in OnContextMenuOpening and read by the insert and delete handlers after the menu
        /// is clicked.
        /// </summary>
        private int m_cmmselectedPointIndex;
        private Point m_cmmclicked;

        /// <summary>
        /// m_width is the marker radius; diff, half of it (1.0), is how far each drawn segment is
        /// pulled back from its end points.
        /// </summary>
        private static double m_width = 2.0;
        private static double diff = m_width / 2.0;

        /// <summary>
        ///     パス定義
        /// </summary>
        private static class pens
        {
            /// <summary>
            /// ms_pen is an opaque blue 1-unit pen for pipes and markers, m_selectPen is opaque red
            /// for hover and selection hints, and m_fillBrush has zero alpha.
            /// </summary>
            public static Pen ms_pen = new Pen(new SolidColorBrush(new Color
            {
                A = 0xFF,
                R = 0x00,
                G = 0x00,
                B = 0xFF
            }), 1.0);

            public static Pen m_selectPen = new Pen(new SolidColorBrush(new Color
            {
                A = 0xFF,
                R = 0xFF,
                G = 0x00,
                B = 0x00
            }), 1.0);

            public static Brush m_fillBrush = new SolidColorBrush(new Color
            {
                A = 0x00,
                R = 0xFF,
                G = 0xFF,
                B = 0xFF
            });
        }

        /// <summary>
        /// Base state with no-op handlers; subclasses override only what they use. It keeps the
        /// adorner and the pipe it edits.
        /// </summary>
        private abstract class pipeEditor
        {
            #region constructors and destructors

            public pipeEditor(acFreePipeEditAdorner adorner)
            {
                m_adorner = adorner;
                m_freePipe = adorner.m_freePipe;
            }
            #endregion

            #region public members

            public virtual void OnPreviewKeyDown2(KeyEventArgs e)
            { }

            #region mouse event-handlers ctx UIElement

            public virtual void OnMouseDown(MouseButtonEventArgs e)
            { }

            public virtual void OnMouseUp(MouseButtonEventArgs e)
            { }

            public virtual void OnMouseMove(MouseEventArgs e)
            { }

            #endregion

            public virtual void OnRender(DrawingContext dc)
            { }

            #endregion

            #region protected members

            protected acFreePipeEditAdorner m_adorner;
            protected acFreePipe m_freePipe;

            #endregion
        }

        private class pipeEditor_NOP : pipeEditor
        {
            /// <summary>
            /// The idle state overrides nothing, so every forwarded call does nothing.
            /// </summary>
            public pipeEditor_NOP(acFreePipeEditAdorner adorner) : base(adorner)
            { }
        }

        /// <summary>
        /// Append state: m_Mouse holds a preview end point, drawn after the existing points, which
        /// a left click appends.
        /// </summary>
        private class pipeEditor_Add : pipeEditor
        {
            public pipeEditor_Add(acFreePipeEditAdorner adorner, Point pt):base(adorner)
            {
                m_Mouse = pt;
            }

            private bool checkAcceptablePoint(Point pt)
            {
                //位置チェック
                Point screenPt = m_adorner.PointToScreen(pt);
                // The candidate is mapped through screen coordinates into the parent canvas and
                // rejected if it falls outside the canvas's Width by Height rectangle.
                rcCanvas panel = m_adorner.m_freePipe.ParentCanvas;
                Point panelPt = panel.PointFromScreen(screenPt);
                Rect r = new Rect(0, 0, panel.Width, panel.Height);
                if (!r.Contains(panelPt)) return false;

                //長さチェック
                if (!m_freePipe.Points.Any()) return true;
                Vector v = m_freePipe.Points.Last() - pt;
                // A new point must be at least 7.5 away from the last point on at least one axis,
                // so zero-length or tiny segments are rejected. This calls Last(), so it runs only
                // when the pipe already contains a point.
                return (Math.Abs(v.X) >= 7.5 || Math.Abs(v.Y) >= 7.5);
            }

            public override void OnMouseDown(MouseButtonEventArgs e)
            {
                //左ボタン以外
                if (!(Util.IsLeftDown(e))) return;

                //クリックポイントが存在していない
                if (!(m_Mouse.HasValue)) return;

                // After a point is appended, the preview is cleared, so a second click adds
                // nothing until a mouse move sets a new preview.
                if (checkAcceptablePoint(m_Mouse.Value))
                {
                    m_freePipe.AddPoint(m_Mouse.Value);

                    //登録済みで
                    m_Mouse = null;
                    m_freePipe.AfterUpdatePoint();
                }
            }

            public override void OnMouseMove(MouseEventArgs e)
            {
                //描画再取得のため
                m_adorner.CaptureMouse();

                // Capture is taken again first so that moves keep arriving for the preview.
                updateMouseRulePoint();
            }

            private void updateMouseRulePoint()
            {
                //ルーラーに合わせたポイントを取得
                Point pt = m_adorner.getRulePoint(Mouse.GetPosition(m_adorner));

                //始点から垂直もしくは水平になるように配管をかきたい
                if (m_freePipe.Points.Any())
                {
                    // Keeps the new segment horizontal or vertical along its larger axis. For
                    // example, with last (0,0) and mouse (20,5), |20|>|5| gives (20,0), which is
                    // then snapped again.
                    Point last = m_freePipe.Points.Last();
                    Vector v = pt - last;
                    if (Math.Abs(v.X) > Math.Abs(v.Y))
                        pt = new Point(last.X + v.X, last.Y);
                    else
                        pt = new Point(last.X, last.Y + v.Y);
                    pt = m_adorner.getRulePoint(pt);
                }

                // The preview changes only for a new, acceptable point; otherwise the last valid
                // preview stays and no redraw happens.
                if (pt != m_Mouse && checkAcceptablePoint(pt))
                {
                    m_Mouse = pt;
                    m_adorner.InvalidateVisual();
                }
            }

            public override void OnRender(DrawingContext dc)
            {
                // Works on a copy so that the preview point is drawn without being added to the
                // pipe.
                List<Point> plist = m_freePipe.Points.ToList();
                if (m_Mouse.HasValue)
                {
                    plist.Add(m_Mouse.Value);
                }

                m_adorner.drawEndPointMarker(dc, plist);
            }

            private Point? m_Mouse;

        }

        /// <summary>
        /// Editing state. Hover holds one index for a point or two adjacent indices for a segment;
        /// a mouse down on something hovered copies hover into select, which dragging and arrow
        /// keys then move.
        /// </summary>
        private class pipeEditor_Edit : pipeEditor
        {
            public pipeEditor_Edit(acFreePipeEditAdorner adorner) : base(adorner)
            { }

            /// <summary>
            /// Hover radius: a point or segment counts as hovered only when it is closer than 5.
            /// </summary>
            private const double max_d = 5.0;

            private bool m_DragState = false;

            private int[] m_indicesHover = new int[] { };

            private int[] m_indicesSelect = new int[] { };

            public bool IsSelectPoint
            {
                // Both properties read the hover set, not the selection; they drive the context
                // menu items.
                get{ return (m_indicesHover.Count() == 1); }
            }

            public bool IsSelectLine
            {
                get { return (m_indicesHover.Count() == 2); }
            }

            public void ClearSelectedPoint()
            {
                m_indicesHover = new int[] { };
                m_indicesSelect = new int[] { };
            }

            public int[] SelectedPointIndex()
            {
                return m_indicesHover;
            }

            public override void OnMouseDown(MouseButtonEventArgs e)
            {
                //左ボタン以外
                if (e.ChangedButton != MouseButton.Left || e.ButtonState != MouseButtonState.Pressed) return;

                //ポイントを捕まえた
                if (m_indicesHover.Any())
                {
                    // Pressing on a hovered item starts a drag; pressing on empty space ends
                    // editing altogether.
                    m_DragState = true;
                    m_indicesSelect = m_indicesHover.ToArray();
                    return;
                }

                m_adorner.EndEdit();
            }

            public override void OnMouseUp(MouseButtonEventArgs e)
            {
                // Only the release of the left button ends a drag.
                if (e.LeftButton == MouseButtonState.Released)
                    m_DragState = false;
            }

            public override void OnPreviewKeyDown2(KeyEventArgs e)
            {
                if (!m_indicesSelect.Any()) return;

                // The step is 7.5 per key press with the ruler and 0.5 without, so four presses of
                // Right move 30 or 2.
                double delta = (Util.IsRulerUsed()) ? 7.5 : 0.5;

                // With Alt held, WPF reports Key.System and puts the real key in SystemKey.
                Key k = (e.Key == Key.System) ? e.SystemKey : e.Key;
                Vector v;
                switch (k)
                {
                    //移動量
                    case Key.Left: v = new Vector(-delta, 0); break;
                    case Key.Right: v = new Vector(delta, 0); break;
                    case Key.Up: v = new Vector(0, -delta); break;
                    case Key.Down: v = new Vector(0, delta); break;

                    // Other keys return without setting Handled, so they keep routing.
                    default: return;
                }


              // One index moves a single point; two move both ends of the segment by the same
              // vector.
              if (m_indicesSelect.Count() == 1)
                {
                    Point pt = m_freePipe.Points[m_indicesSelect[0]];
                    pt.Offset(v.X, v.Y);
                    m_freePipe.SetPoint(m_indicesSelect[0], pt);
                    m_freePipe.AfterUpdatePoint();
                }
                else if (m_indicesSelect.Count() == 2)
                {
                    Point pt1 = m_freePipe.Points[m_indicesSelect[0]];
                    Point pt2 = m_freePipe.Points[m_indicesSelect[1]];
                    m_freePipe.SetPoint(m_indicesSelect[0], new Point(pt1.X + v.X, pt1.Y + v.Y));
                    m_freePipe.SetPoint(m_indicesSelect[1], new Point(pt2.X + v.X, pt2.Y + v.Y));
                    m_freePipe.AfterUpdatePoint();
                }
                // Only arrow keys moving a selection reach this point and are marked handled.
                e.Handled = true;
            }

            public override void OnMouseMove(MouseEventArgs e)
            {
                //描画再取得のため
                m_adorner.CaptureMouse();

                if (m_DragState)
                {
                    //点ドラッグ
                    Point mousePosition = m_adorner.getRulePoint(Mouse.GetPosition(m_adorner));
                    if (m_indicesSelect.Count() == 1)
                    {
                        m_freePipe.SetPoint(m_indicesSelect[0], mousePosition);
                        m_freePipe.AfterUpdatePoint();
                    }
                    else if (m_indicesSelect.Count() == 2)
                    {
                        Point pt1 = m_freePipe.Points[m_indicesSelect[0]];
                        Point pt2 = m_freePipe.Points[m_indicesSelect[1]];

                        // A vertical segment moves sideways to the mouse X, and any other segment
                        // moves to the mouse Y, so it keeps its orientation. For example,
                        // (5,0)-(5,20) dragged to x 12 becomes (12,0)-(12,20).
                        if(pt1.X == pt2.X)
                        {
                            m_freePipe.SetPoint(m_indicesSelect[0], new Point(mousePosition.X, pt1.Y));
                            m_freePipe.SetPoint(m_indicesSelect[1], new Point(mousePosition.X, pt2.Y));
                        }else
                        {
                            m_freePipe.SetPoint(m_indicesSelect[0], new Point(pt1.X, mousePosition.Y));
                            m_freePipe.SetPoint(m_indicesSelect[1], new Point(pt2.X, mousePosition.Y));
                        }
                        m_freePipe.AfterUpdatePoint();
                    }
                }
                else
                {
                    //点ホバー
                    m_indicesHover = hoverdPointIndices(Mouse.GetPosition(m_adorner), max_d);
                }

                // Redrawn after every move so that hover and drag hints follow the mouse.
                m_adorner.InvalidateVisual();
            }

            /// <summary>
            /// Walks each adjacent pair and keeps the closest candidate under the threshold,
            /// testing the earlier end, then the later end, then the segment. The segment is tested
            /// only while the best result is not a single point, so a point hit stays ahead of
            /// later segments. For points (0,0),(20,0) and mouse (10,3), both ends are about 10.4
            /// away, but the segment is 3 away, giving {0,1}. With fewer than two points the result
            /// is empty.
            /// </summary>
            private int[] hoverdPointIndices(Point pt, double threshold_max_d)
            {
                //先勝：より短い距離の点群を採用
                double d_min = threshold_max_d;
                int[] ret = new int[] { };
                for (int i = 1; i < m_freePipe.Points.Count(); ++i)
                {
                    Point pt_prev = m_freePipe.Points[i - 1];
                    Point pt_curr = m_freePipe.Points[i];

                    double d_prec = (pt - pt_prev).Length;
                    double d_curr = (pt - pt_curr).Length;
                    if (d_prec < d_min)
                    {
                        d_min = d_prec;
                        ret = new int[] { i - 1 };
                    }
                    else if (d_curr < d_min)
                    {
                        d_min = d_curr;
                        ret = new int[] { i };
                    }
                    else if (ret==null || ret.Count()!=1)
                    {
                        //線分
                        double x1 = Math.Min(pt_prev.X, pt_curr.X);
                        double y1 = Math.Min(pt_prev.Y, pt_curr.Y);
                        double x2 = Math.Max(pt_prev.X, pt_curr.X);
                        double y2 = Math.Max(pt_prev.Y, pt_curr.Y);

                        // The segment is considered only if the mouse falls within its X or its Y
                        // range.
                        if((x1 <= pt.X && pt.X <= x2) ||
                           (y1 <= pt.Y && pt.Y <= y2))
                        {
                            double d = checkLineDist(pt_prev, pt_curr, pt);
                            if (d < d_min)
                            {
                                d_min = d;
                                ret = new int[] { i - 1, i };
                            }
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            ///     ptからp1-p2の線分に降ろした垂線との距離
            /// </summary>
            /// <param name="p1"></param>
            /// <param name="p2"></param>
            /// <param name="pt"></param>
            /// <returns></returns>
            private double checkLineDist(Point p1, Point p2, Point pt)
            {
                Vector v0 = p1 - pt;
                Vector v = p1 - p2;

                // AngleBetween gives degrees, so the angle is converted to radians; |v0|·sin θ is
                // the distance to the infinite line through p1 and p2. For p1 (0,0), p2 (20,0) and
                // pt (10,3) this gives 10.44 × (3/10.44) = 3.
                double th = Vector.AngleBetween(v0, v) / 180 * Math.PI;
                return Math.Abs(v0.Length * Math.Sin(th));
            }

            public override void OnRender(DrawingContext dc)
            {
                //描画
                m_adorner.drawEndPointMarker(dc, m_freePipe.Points);

                //ヒントを描く
                drawHintSelection(dc, m_indicesHover);
                // Selection is drawn after hover, so its red hint lies on top when both refer to
                // the same item.
                drawHintSelection(dc, m_indicesSelect);
            }

            private void drawHintSelection(DrawingContext dc, int[] index)
            {
                // One index draws a red ring on the point, two draw the segment in red, and any
                // other count draws nothing.
                if (index == null) return;

                if(index.Count() == 1)
                {
                    dc.DrawEllipse(pens.m_fillBrush, pens.m_selectPen, m_freePipe.Points[index[0]], m_width, m_width);
                }else if(index.Count() == 2)
                {
                    dc.DrawLine(pens.m_selectPen, m_freePipe.Points[index[0]], m_freePipe.Points[index[1]]);
                }
            }
        }

        #endregion
    }
}
