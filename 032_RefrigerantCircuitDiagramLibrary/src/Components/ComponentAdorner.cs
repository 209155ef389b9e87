/*
 * Turns a diagram component into an interactive object on its canvas. The adorner draws the hover
 * frame, the selection frame and the resize and rotate handles. It handles clicks and drags, and
 * offers a context menu for edit, copy, paste, remove and z-order. Each mouse move with the button
 * up checks which handle the pointer is over and builds the matching drag operation (a procBase
 * subclass) in m_proc. Moves with the button down feed that operation, which applies changes
 * through the parent canvas. Mouse-up records an undo entry for the selected components.
 * Overlapping components are resolved to one partner component that receives menu, selection and
 * drag actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// Adorner for one ComponentBase. Most actions go to the parent canvas, which works on the
    /// current selection rather than only on this component.
    /// </summary>
    public class ComponentAdorner : Adorner
    {
        /// <summary>
        /// Side length of each square resize handle, in adorner units.
        /// </summary>
        private static double s_RenderPointSize = 5.0;
        /// <summary>
        /// Radius of the circular rotate handle.
        /// </summary>
        private static double s_rotateCursorCap = 5.0;
        /// <summary>
        /// Offset of the rotate handle's centre from the top edge. It is negative, so the handle
        /// sits 20 units above the frame.
        /// </summary>
        private static double s_rotateCaptionLength = -20.0;

        private ComponentBase m_componentBase;
        private bool m_selected;
        private static Pen s_pen_Frame;
        private static Pen s_pen_Box;
        private MenuItem m_menuitemEdit;
        private MenuItem m_menuitemCopy;
        private MenuItem m_menuitemPaste;
        private MenuItem m_menuitem_Remove;
        private MenuItem m_menuitem_BringToFront;
        private MenuItem m_menuitem_BringToBack;
        private Separator m_menuSeparator;
        /// <summary>
        /// Pointer position on the canvas, taken when the context menu opened. Paste uses it so
        /// pasted items land where the menu was opened, not where the Paste item was clicked.
        /// </summary>
        private Point m_pasetTargetPos;
        /// <summary>
        /// Drag operation under way or ready to start. It is rebuilt on each button-up mouse move
        /// and cleared on mouse-up.
        /// </summary>
        private procBase m_proc;

        /// <summary>
        ///     Gets or sets a value indicating whether component is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return m_selected; }
            set { m_selected = value; }
        }

        static ComponentAdorner()
        {
            // Frozen pens cannot be changed and can be shared by every adorner instance. WPF can
            // also render them without tracking changes.
            s_pen_Frame = new Pen(Brushes.Gray, 0.5);
            s_pen_Frame.Freeze();
            s_pen_Box = new Pen(Brushes.Gray, 1.0);
            s_pen_Box.Freeze();
        }

        public ComponentAdorner(ComponentBase component)
            : base(component)
        {
            // The constructor's argument is also the adorned element, so this cast yields that
            // component.
            m_componentBase = AdornedElement as ComponentBase;
            Loaded += new RoutedEventHandler(onLoaded);
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            // The tooltip and the context menu are set once the adorner is loaded. The menu is
            // then rebuilt on each load.
            RefrigerantCircuitDiagramLibrary.Resources.ResUtil.ApplyResource(this, ResourceId.STR_ADORNER_TOOLTIP.ToString());
            this.ContextMenu = createContextMenu();
        }

        private ContextMenu createContextMenu()
        {
            // Each menu item is kept in a field because resetMenuEnabled changes its visibility or
            // enabled state each time the menu opens.
            m_menuitemEdit = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_EDIT.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitemEdit_Clicked(sender, e); }));
            m_menuSeparator = new Separator();
            m_menuitemCopy = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_COPY.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitemCopy_Clicked(sender, e); }));
            m_menuitemPaste = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_PASTE.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitemPaste_Clicked(sender, e); }));
            m_menuitem_Remove = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_REMOVE.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitem_Remove_Clicked(sender, e); }));
            m_menuitem_BringToFront = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_BRINGTOFRONT.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitem_BringToFront_Clicked(sender, e); }));
            m_menuitem_BringToBack = Util.makeMenuItem(RefrigerantCircuitDiagramLibrary.Resources.ResUtil.GetStrResource(this, ResourceId.STR_ADORNER_MENUITEM_BRINGTOBACK.ToString()),
                new RoutedEventHandler((object sender, RoutedEventArgs e) => { m_menuitem_BringToBack_Clicked(sender, e); }));

            return new ContextMenu()
            {
                Items =
                {
                    m_menuitemEdit,
                    m_menuSeparator,
                    m_menuitemCopy,
                    m_menuitemPaste,
                    m_menuitem_Remove,
                    m_menuitem_BringToFront,
                    m_menuitem_BringToBack
                }
            };
        }

        private void resetMenuEnabled(ComponentBase adorner)
        {
            // The selection is read from this component's canvas, while paste and edit state come
            // from the partner component.
            bool anySelected = m_componentBase.ParentCanvas.GetSelectedComponents().Any();
            m_menuitemPaste.IsEnabled = adorner.ParentCanvas.HasCopy;
            // The edit item and the separator above it appear only when the partner supports an
            // edit mode. This keeps a lone separator from showing.
            m_menuitemEdit.Visibility = m_menuSeparator.Visibility = adorner.HasMenuItem_EditMode ? Visibility.Visible : Visibility.Collapsed;
            // Copy, remove and both z-order items act on the selection, so they are hidden when
            // nothing is selected.
            m_menuitemCopy.Visibility = m_menuitem_Remove.Visibility =
            m_menuitem_BringToFront.Visibility = m_menuitem_BringToBack.Visibility = anySelected ? Visibility.Visible : Visibility.Collapsed;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);
            // The partner is found once here, and both the menu's visibility and paste position
            // are set up for it before the menu shows.
            ComponentBase adorner = getMenuPartnerAdorner();
            m_pasetTargetPos = Mouse.GetPosition(m_componentBase.ParentCanvas);
            resetMenuEnabled(adorner);
        }

        private void m_menuitemCopy_Clicked(object sender, RoutedEventArgs e)
        {
            m_componentBase.ParentCanvas.Copy();
        }

        private void m_menuitemPaste_Clicked(object sender, RoutedEventArgs e)
        {
            m_componentBase.ParentCanvas.Paste(m_pasetTargetPos);
        }

        private void m_menuitem_Remove_Clicked(object sender, RoutedEventArgs e)
        {
            m_componentBase.ParentCanvas.RemoveComponent_Undoable();
        }

        private void m_menuitem_BringToFront_Clicked(object sender, RoutedEventArgs e)
        {
            m_componentBase.ParentCanvas.BringToFront_Undoable();
        }

        private void m_menuitem_BringToBack_Clicked(object sender, RoutedEventArgs e)
        {
            m_componentBase.ParentCanvas.BringToBack_Undoable();
        }

        private void m_menuitemEdit_Clicked(object sender, RoutedEventArgs e)
        {
            // Edit mode is entered on the partner component, which may be another component under
            // the pointer rather than this one.
            getMenuPartnerAdorner().EnterEditMode();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // While the canvas is arranging, the canvas takes mouse capture so pointer input keeps
            // going to it instead of to this adorner.
            if (m_componentBase.ParentCanvas.IsArranging)
            {
                m_componentBase.ParentCanvas.CaptureMouse();
            }
            else
            {
                // A redraw lets OnRender add the hover frame now that IsMouseOver is true.
                this.InvalidateVisual();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // The cursor is reset here because OnMouseMove may have set a resize or rotate cursor.
            this.Cursor = Cursors.Arrow;
            this.InvalidateVisual();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left and right buttons change selection. The right button selects too, so
            // the context menu acts on the clicked item.
            if (!Util.IsLeftDown(e) && !Util.IsRightDown(e)) return;
            ComponentBase adorner = getMenuPartnerAdorner();

            if (Util.IsMultiSelecting())
            {
                // With the multi-select modifier, the partner's selection is flipped without
                // touching other components.
                adorner.IsSelected = !adorner.IsSelected;
                adorner.ParentCanvas.OnSelectionChanged();
            }
            else
            {
                // Pressing on an already selected member of a multi-selection keeps the group, so
                // a following drag moves all of it.
                if (m_componentBase.ParentCanvas.GetSelectedComponents().Count() > 1 && IsSelected)
                {
                    //何もしません
                }
                else if (!adorner.IsSelected)
                {
                    // A plain press on an unselected component makes it the only selection. If it
                    // is already selected, nothing changes.
                    adorner.ParentCanvas.DeselectExcept(new ComponentBase[] { adorner });
                    adorner.IsSelected = true;

                    adorner.ParentCanvas.OnSelectionChanged();
                }
            }

            // Both the partner's adorner and the partner itself are redrawn, since the one under
            // the pointer may differ from this one.
            adorner.ArrangeAdorner.InvalidateVisual();
            adorner.InvalidateVisual();
        }

        /// <summary>
        /// Picks which component should get the click, menu or drag when components overlap. If
        /// this adorner is selected, this component wins. Otherwise it takes the last selected
        /// component whose adorner reports the pointer over it, then the last such component, and
        /// finally this component. For example, with two components under the pointer and only the
        /// first selected, the first is chosen.
        /// </summary>
        private ComponentBase getMenuPartnerAdorner()
        {
            ComponentBase selectingObj = m_componentBase;
            if (!IsSelected)
            {
                var selectables = getSelectableUnderlyings();
                selectingObj = selectables.LastOrDefault(c => c.IsSelected);
                if (selectingObj == null) selectingObj = selectables.LastOrDefault();
                if (selectingObj == null) selectingObj = m_componentBase;
            }
            return selectingObj;
        }

        private IEnumerable<ComponentBase> getSelectableUnderlyings()
        {
            // The result is turned into an array, so hit testing runs once and both LastOrDefault
            // calls see the same list.
            return m_componentBase.ParentCanvas.GetComponents()
                .Where(c => c.ParentCanvas != null && c.ArrangeAdorner != null && c.ArrangeAdorner.IsMouseOver2()).ToArray();
        }

        /// <summary>
        ///     Mouseが自分が持っている形状の上にいるかどうかを返します。
        /// </summary>
        /// <returns>MouseがAdornerの上にいるならtrue、それ以外ならfalse。</returns>
        public bool IsMouseOver2()
        {
            // The hit test uses the component's own shape, so the pointer inside the bounding box
            // but off the drawn shape does not count.
            var pos = Mouse.GetPosition(m_componentBase);
            var hitResult = m_componentBase.InputHitTest(pos);
            if (hitResult is DependencyObject)
            {
                return true;
            }
            else
            {
                // The rotate handle lies outside the component's shape, so it is checked apart
                // from the hit test. It only counts while the handle is drawn, that is, when the
                // component is selected and can rotate.
                return m_componentBase.IsSelected && m_componentBase.CanRotate && rect_RotateElipse(pos);
            }
        }

        private bool rect_RotateElipse(Point pos)
        {
            // The test uses the circle's bounding box. With width 100 the box covers x 45 to 55
            // and y -25 to -15.
            return calc_EllipseGeometry().Bounds.Contains(pos);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The move goes to the partner's adorner, so dragging over an overlapped component
            // acts on the selected one. Its cursor is then copied here.
            ComponentBase adorner = getMenuPartnerAdorner();

            adorner.ArrangeAdorner.calc_ProcAndDo(e);
            this.Cursor = adorner.ArrangeAdorner.Cursor;
        }

        /// <summary>
        /// With the left button up, this only chooses which operation a press would start and shows
        /// its cursor. The checks run in priority order: rotate, corner, right, left, bottom, top,
        /// then move. On a component under 5 units tall, the right and corner handles overlap, and
        /// this order makes the corner win.
        /// </summary>
        private void calc_ProcAndDo(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released)
            {
                var pos = e.GetPosition(this);
                if (m_componentBase.CanRotate && rect_RotateElipse(pos))
                {
                    m_proc = new proc_Rotate(this, m_componentBase.Angle);
                }
                else if (m_componentBase.CanResizeWidthHeight && rect_ResizeWitdhHeight().Contains(pos))
                {
                    m_proc = new proc_ChgWidthHeight(this, m_componentBase.Width);
                }
                else if (m_componentBase.CanResizeWidth && rect_ResizeWidthR().Contains(pos))
                {
                    m_proc = new proc_ChgWidthR(this, m_componentBase.Width);
                }
                else if (m_componentBase.CanResizeWidth && rect_ResizeWidthL().Contains(pos))
                {
                    m_proc = new proc_ChgWidthL(this, m_componentBase.Width);
                }
                else if (m_componentBase.CanResizeHeight && rect_ResizeHeight().Contains(pos))
                {
                    m_proc = new proc_ChgHeight(this, m_componentBase.Height);
                }
                else if (m_componentBase.CanResizeHeight && rect_ResizeHeightTop().Contains(pos))
                {
                    m_proc = new proc_ChgHeightTop(this, m_componentBase.Height);
                }
                else
                {
                    m_proc = new proc_Move(this);
                }

                // The cursor gives hover feedback before any press.
                this.Cursor = m_proc.Cursor;
            }
            else if (m_proc != null)
            {
                // Capture keeps mouse moves coming here after the pointer leaves the adorner
                // mid-drag.
                this.CaptureMouse();
                m_proc.Do(e);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // The selection is read before m_proc is cleared so the undo entry covers every
            // selected component.
            IEnumerable<ComponentBase> selectedComponents = m_componentBase.ParentCanvas.GetSelectedComponents();

            if (m_proc != null)
            {
                // PushUndoBuffer records nothing unless Do ran at least once, so a click without a
                // drag adds no undo entry.
                m_proc.PushUndoBuffer(selectedComponents);
            }

            this.Cursor = Cursors.Arrow;
            m_proc = null;
            this.ReleaseMouseCapture();
        }

        /// <summary>
        /// Base of the drag operations. Do keeps pointer positions in two frames: adorner-local,
        /// used by resizing, and canvas, used by moving. Both are passed through
        /// Ruler.RulePointIfNeeded. Subclasses apply one step per move in moveFunc and build the
        /// undo entry in pushUndo.
        /// </summary>
        private abstract class procBase
        {
            protected ComponentAdorner m_adorner;
            protected ComponentBase m_obj;
            protected Point m_mousePosRuled;
            protected Point m_canvasMousePosRuled;
            protected Point m_lastMousePos;
            protected Point m_lastCanvasMousePos;
            protected Point m_firstMousePos;
            protected Point m_firstCanvasMousePos;
            /// <summary>
            /// Set on the first Do call. It tells PushUndoBuffer whether anything was dragged.
            /// </summary>
            private bool m_dragged = false;

            public abstract Cursor Cursor { get; }
            protected abstract void moveFunc(MouseEventArgs e);
            protected abstract void pushUndo(IEnumerable<ComponentBase> objs);

            public procBase(ComponentAdorner adorner)
            {
                m_adorner = adorner;
                m_obj = adorner.m_componentBase;
            }

            public void Do(MouseEventArgs e)
            {
                m_mousePosRuled = Ruler.RulePointIfNeeded(e.GetPosition(m_adorner));
                m_canvasMousePosRuled = Ruler.RulePointIfNeeded(e.GetPosition(m_obj.ParentCanvas));
                // On the first step, the first and last positions are seeded with the current one,
                // so the first delta is zero rather than measured from the origin.
                if (!m_dragged)
                {
                    m_dragged = true;
                    m_firstMousePos = m_mousePosRuled;
                    m_firstCanvasMousePos = m_canvasMousePosRuled;
                    m_lastMousePos = m_mousePosRuled;
                    m_lastCanvasMousePos = m_canvasMousePosRuled;
                }

                moveFunc(e);

                // Last positions are updated after moveFunc, so moveFunc sees the previous step. A
                // subclass can change m_mousePosRuled to set the next step's reference point.
                m_lastMousePos = m_mousePosRuled;
                m_lastCanvasMousePos = m_canvasMousePosRuled;
            }

            public void PushUndoBuffer(IEnumerable<ComponentBase> objs)
            {
                if (m_dragged)
                {
                    pushUndo(objs);
                }
            }
        }

        private class proc_Move : procBase
        {
            private Vector m_totalVector;

            public override Cursor Cursor { get { return Cursors.SizeAll; } }

            public proc_Move(ComponentAdorner adorner)
                : base(adorner)
            {
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // Moving uses canvas coordinates. Adorner-local coordinates would shift with the
                // component as it moves.
                var vector = calc_diffVector(m_canvasMousePosRuled, m_lastCanvasMousePos);
                m_totalVector += vector;
                // The step is applied through the canvas, so every selected component moves, not
                // only this one.
                m_obj.ParentCanvas.MoveOffset(vector);
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                var moveVector = m_totalVector;
                // A drag that returns to its start, or is fully blocked by CalcMovePosition, gives
                // zero length and no undo entry.
                if (moveVector.Length != 0)
                {
                    UndoManager.Push(UndoCommandBatch.Create(objs, c =>
                        new UndoCmd_Transform(c, null, null, moveVector)));
                }
            }

            private Vector calc_diffVector(Point thisPos, Point lastPos)
            {
                var vector = thisPos - lastPos;
                // The raw delta is passed through CalcMovePosition, and only the delta actually
                // allowed is returned. This keeps m_totalVector equal to the movement applied. For
                // example, a raw (10, 0) that is limited to (6, 0) adds 6.
                return m_obj.CalcMovePosition(m_obj.Location + vector) - m_obj.Location;
            }
        }

        private class proc_Rotate : procBase
        {
            protected double m_firstAngle;
            protected double m_lastAngle;

            public override Cursor Cursor { get { return ResourceManager.GetCursor(ResourceId.CUR_MOVE_ROTATEPOINT.ToString()); } }

            public proc_Rotate(ComponentAdorner adorner, double angle)
                : base(adorner)
            {
                m_firstAngle = angle;
                m_lastAngle = angle;
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // The ruled angle is compared with the previous one, and only the change is sent
                // to RotateOffset. Steps that round to the same angle do nothing.
                var currentAngle = Ruler.RuleAngle(calc_Angle(e.GetPosition(m_adorner)));
                if (m_lastAngle != currentAngle)
                {
                    var diff = currentAngle - m_lastAngle;
                    m_obj.ParentCanvas.RotateOffset(diff);
                }
                m_lastAngle = currentAngle;
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                var diff = m_obj.Angle - m_firstAngle;
                // The change is reduced modulo 360, so a full turn records nothing. For example,
                // 370 becomes 10. In C# the sign is kept, so -370 becomes -10.
                diff = diff % 360.0;
                if (diff != 0.0)
                {
                    // Only selected components that can rotate get an entry. Each gets the same
                    // angle change measured on this component.
                    UndoManager.Push(UndoCommandBatch.Create(
                        objs.Where(c => c.CanRotate), c => new UndoCmd_Transform(c, null, diff, null)));
                }
            }

            private double calc_Angle(Point mousePos)
            {
                // Both points are turned into screen coordinates, so the angle is measured in
                // screen space around the rotation origin.
                var vec = m_adorner.PointToScreen(mousePos) - m_adorner.PointToScreen(m_obj.RotationOrigin);
                // The +90 makes straight up read as 0 degrees. A pointer directly above the origin
                // gives atan2(-d, 0) = -90, plus 90 = 0. A pointer directly to the right gives 90.
                return Math.Atan2(vec.Y, vec.X) * 180.0 / Math.PI + 90.0;
            }
        }

        private class proc_ChgWidthR : procBase
        {
            protected double m_firstWidth;

            public override Cursor Cursor { get { return Cursors.SizeWE; } }

            public proc_ChgWidthR(ComponentAdorner adorner, double firstWidth)
                : base(adorner)
            {
                m_firstWidth = firstWidth;
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // The right edge follows the local X delta, so dragging 4 units right asks the
                // canvas to add 4 to the width.
                m_obj.ParentCanvas.Resize(new Vector(m_mousePosRuled.X - m_lastMousePos.X, 0.0));
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                // The width change is measured on this component and recorded for every selected
                // component that can resize width.
                var v = new Vector(m_obj.Width - m_firstWidth, 0.0);
                UndoManager.Push(UndoCommandBatch.Create(
                    objs.Where(c => c.CanResizeWidth || c.CanResizeWidthHeight), c => new UndoCmd_Transform(c, v, null, null)));
            }
        }

        /// <summary>
        /// Reuses the right-edge width logic unchanged. Only the cursor differs.
        /// </summary>
        private class proc_ChgWidthHeight : proc_ChgWidthR
        {
            public override Cursor Cursor { get { return Cursors.SizeNWSE; } }

            public proc_ChgWidthHeight(ComponentAdorner adorner, double firstWidth)
                : base(adorner, firstWidth)
            {
            }
        }

        private class proc_ChgWidthL : procBase
        {
            protected double m_firstWidth;

            public override Cursor Cursor { get { return Cursors.SizeWE; } }

            public proc_ChgWidthL(ComponentAdorner adorner, double firstWidth)
                : base(adorner)
            {
                m_firstWidth = firstWidth;
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // The delta is reversed, so dragging left gives a positive X and a wider
                // component. For example, moving from x 2 to x -3 gives +5.
                var vector = m_lastMousePos - m_mousePosRuled;
                // A step that would bring the width to zero or below is skipped. With width 3 and
                // a drag 4 right, 3 - 4 < 0, so nothing happens.
                if (Math.Abs(vector.X) > 0.0 && m_obj.Width + vector.X > 0.0)
                {
                    // The location shifts by the local delta turned into canvas space, so the
                    // right edge stays put even when the component is rotated.
                    m_obj.ParentCanvas.MoveOffset(calc_CanvasDiffVector(m_mousePosRuled, m_lastMousePos));
                    m_obj.ParentCanvas.Resize(new Vector(vector.X, 0.0));
                    // Once the left edge has moved under the pointer, the next delta is measured
                    // from the adorner's new origin. Do saves this (0, 0) as the last position.
                    m_mousePosRuled = new Point(0.0, 0.0);
                }
                else
                {
                    // A skipped step keeps the old reference point, so later movement is measured
                    // from the last applied position.
                    m_mousePosRuled = m_lastMousePos;
                }
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                var rv = new Vector(m_obj.Width - m_firstWidth, 0.0);
                // The location change is the width change turned into canvas space with the sign
                // reversed. With no rotation, a width gain of 10 gives (-10, 0).
                var mv = calc_CanvasDiffVector(
                    new Point(m_mousePosRuled.X, 0.0),
                    new Point(m_mousePosRuled.X + (m_obj.Width - m_firstWidth), 0.0));
                // An entry is pushed only when both the size change and the matching location
                // change are non-zero.
                if (rv.Length != 0.0 && mv.Length != 0.0)
                {
                    UndoManager.Push(UndoCommandBatch.Create(
                        objs.Where(c => c.CanResizeWidth), c => new UndoCmd_Transform(c, rv, null, mv)));
                }
            }

            private Vector calc_CanvasDiffVector(Point thisPos, Point lastPos)
            {
                // Point is a value type, so zeroing Y here does not affect the caller. Subtracting
                // two transformed points cancels the translation, leaving only rotation and scale
                // applied to the X offset.
                thisPos.Y = lastPos.Y = 0.0;
                return m_obj.RenderTransform.Transform(thisPos) - m_obj.RenderTransform.Transform(lastPos);
            }
        }

        private class proc_ChgHeight : procBase
        {
            protected double m_firstHeight;

            public override Cursor Cursor { get { return Cursors.SizeNS; } }

            public proc_ChgHeight(ComponentAdorner adorner, double firstHeight)
                : base(adorner)
            {
                m_firstHeight = firstHeight;
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // The bottom edge follows the local Y delta, so dragging 4 units down adds 4 to
                // the height.
                m_obj.ParentCanvas.Resize(new Vector(0.0, m_mousePosRuled.Y - m_lastMousePos.Y));
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                // The height change is measured on this component and recorded for every selected
                // component that can resize height.
                var v = new Vector(0.0, m_obj.Height - m_firstHeight);
                UndoManager.Push(UndoCommandBatch.Create(
                    objs.Where(c => c.CanResizeHeight || c.CanResizeWidthHeight), c => new UndoCmd_Transform(c, v, null, null)));
            }
        }

        private class proc_ChgHeightTop : procBase
        {
            protected double m_firstHeight;

            public override Cursor Cursor { get { return Cursors.SizeNS; } }

            public proc_ChgHeightTop(ComponentAdorner adorner, double firstHeight)
                : base(adorner)
            {
                m_firstHeight = firstHeight;
            }

            protected override void moveFunc(MouseEventArgs e)
            {
                // The delta is reversed, so dragging upward gives a positive Y and a taller
                // component. A step that would bring the height to zero or below is skipped.
                var vector = m_lastMousePos - m_mousePosRuled;
                if (Math.Abs(vector.Y) > 0.0 && m_obj.Height + vector.Y > 0.0)
                {
                    // The top edge moves in canvas space while the height grows by the same
                    // amount, so the bottom edge stays put.
                    m_obj.ParentCanvas.MoveOffset(calc_CanvasDiffVector(m_mousePosRuled, m_lastMousePos));
                    m_obj.ParentCanvas.Resize(new Vector(0.0, vector.Y));
                    // As with the left handle, the next delta is measured from the new top edge at
                    // the local origin.
                    m_mousePosRuled = new Point(0.0, 0.0);
                }
                else
                {
                    m_mousePosRuled = m_lastMousePos;
                }
            }

            protected override void pushUndo(IEnumerable<ComponentBase> objs)
            {
                var rv = new Vector(0.0, m_obj.Height - m_firstHeight);
                // The location change is the height change with the sign reversed, in canvas
                // space. With no rotation, a gain of 8 gives (0, -8).
                var mv = calc_CanvasDiffVector(
                    new Point(0.0, m_mousePosRuled.Y),
                    new Point(0.0, m_mousePosRuled.Y + (m_obj.Height - m_firstHeight)));
                if (rv.Length != 0.0 && mv.Length != 0.0)
                {
                    UndoManager.Push(UndoCommandBatch.Create(
                        objs.Where(c => c.CanResizeHeight), c => new UndoCmd_Transform(c, rv, null, mv)));
                }
            }

            private Vector calc_CanvasDiffVector(Point thisPos, Point lastPos)
            {
                // Only the Y offset is transformed, and the translation cancels in the
                // subtraction.
                thisPos.X = lastPos.X = 0.0;
                return m_obj.RenderTransform.Transform(thisPos) - m_obj.RenderTransform.Transform(lastPos);
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            Rect the_rect = calc_RenderRect();
            // The component's own adorner geometry is drawn in every state, before any frame or
            // handles.
            m_componentBase.DrawAdornerGeometry(dc);

            if (IsSelected)
            {
                // When selected, the frame and one handle for each allowed resize direction are
                // drawn. These are the same rectangles the hit tests in calc_ProcAndDo use.
                dc.DrawRectangle(null, s_pen_Frame, the_rect);
                if (m_componentBase.CanResizeWidth)
                {
                    dc.DrawRectangle(Brushes.White, s_pen_Box, rect_ResizeWidthL());
                    dc.DrawRectangle(Brushes.White, s_pen_Box, rect_ResizeWidthR());
                }
                if (m_componentBase.CanResizeHeight)
                {
                    dc.DrawRectangle(Brushes.White, s_pen_Box, rect_ResizeHeight());
                    dc.DrawRectangle(Brushes.White, s_pen_Box, rect_ResizeHeightTop());
                }
                if (m_componentBase.CanResizeWidthHeight)
                {
                    dc.DrawRectangle(Brushes.White, s_pen_Box, rect_ResizeWitdhHeight());
                }
                if (m_componentBase.CanRotate)
                {
                    // A stem runs from the top centre up to the rotate handle, which is drawn last
                    // so it sits on top of the stem.
                    dc.DrawLine(s_pen_Frame, new Point(ActualWidth / 2, the_rect.Top), new Point(ActualWidth / 2, the_rect.Top + s_rotateCaptionLength));
                    dc.DrawGeometry(Brushes.White, s_pen_Box, calc_EllipseGeometry());
                }
            }
            else if (IsMouseOver)
            {
                // An unselected component under the pointer gets only the thin frame, as hover
                // feedback.
                dc.DrawRectangle(null, s_pen_Frame, the_rect);
            }
        }

        private Rect calc_RenderRect()
        {
            return new Rect(0.0, 0.0, ActualWidth, ActualHeight);
        }

        private EllipseGeometry calc_EllipseGeometry()
        {
            Rect the_rect = calc_RenderRect();
            // The circle is centred above the top edge at half width. Its radius is
            // s_rotateCursorCap.
            return new EllipseGeometry(new Point(ActualWidth / 2, the_rect.Top + s_rotateCaptionLength), s_rotateCursorCap, s_rotateCursorCap);
        }

        private Rect rect_ResizeWidthR()
        {
            // Each handle is a 5 by 5 square centred on an edge midpoint or a corner. With width
            // 100 and height 40, this right-edge handle is at (97.5, 17.5).
            return new Rect(frameWidth - (s_RenderPointSize / 2.0),
                frameHeight / 2.0 - (s_RenderPointSize / 2.0),
                s_RenderPointSize, s_RenderPointSize);
        }

        private Rect rect_ResizeWidthL()
        {
            return new Rect(-(s_RenderPointSize / 2.0),
                frameHeight / 2.0 - (s_RenderPointSize / 2.0),
                s_RenderPointSize, s_RenderPointSize);
        }

        private Rect rect_ResizeHeight()
        {
            return new Rect(frameWidth / 2.0 - (s_RenderPointSize / 2.0),
                frameHeight - (s_RenderPointSize / 2.0),
                s_RenderPointSize, s_RenderPointSize);
        }
        private Rect rect_ResizeHeightTop()
        {
            return new Rect(frameWidth / 2.0 - (s_RenderPointSize / 2.0),
                0.0 - (s_RenderPointSize / 2.0),
                s_RenderPointSize, s_RenderPointSize);
        }

        private Rect rect_ResizeWitdhHeight()
        {
            return new Rect(frameWidth - (s_RenderPointSize / 2.0),
                frameHeight - (s_RenderPointSize / 2.0),
                s_RenderPointSize, s_RenderPointSize);
        }

        private double frameWidth { get { return ActualWidth; } }
        private double frameHeight { get { return ActualHeight; } }

        /// <summary>
        /// Arrow keys nudge every selected component by 0.5 units, or 7.5 when the ruler is used.
        /// Other keys are left unhandled.
        /// </summary>
        public void OnPreviewKeyDown2(KeyEventArgs e)
        {
            double diff = Util.IsRulerUsed() ? 7.5 : 0.5;
            // When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
            // arrows still work with Alt down.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            Vector? moveVector = null;
            switch (key)
            {
                case Key.Left:
                    moveVector = new Vector(-diff, 0.0);
                    break;
                case Key.Right:
                    moveVector = new Vector(diff, 0.0);
                    break;
                case Key.Up:
                    moveVector = new Vector(0.0, -diff);
                    break;
                case Key.Down:
                    moveVector = new Vector(0.0, diff);
                    break;
            }
            if (moveVector != null)
            {
                // This method moves nothing before this call, so the move is left to
                // UndoManager.DoAndPush. Each selected component gets the same offset.
                UndoManager.DoAndPush(UndoCommandBatch.Create(
                    m_componentBase.ParentCanvas.GetSelectedComponents(),
                    c => new UndoCmd_Transform(c, null, null, moveVector)));
                // The key is marked handled only when it caused a move, so other keys continue
                // along the event route.
                e.Handled = true;
            }
        }
    }
}
