/*
 * Hosts diagram components on a WPF Canvas and sends all mouse and render input through one
 * swappable componentOperator state object. The canvas starts with a do-nothing operator, switches
 * to Idle in InitializeAsArrangeable, to SelectArea when a left-button drag begins while idle, and
 * to ArrangeComponent when a toolbox item is picked. Each operator returns the canvas to Idle
 * through EndOperation. Selection lives in each component's IsSelected flag, and
 * OnSelectionChanged raises the event only when the selected sequence differs from the last one
 * reported. Delete, paste, placement and z-order changes are recorded as UndoManager commands,
 * while file save, load and change detection go through Xaml. Animation master data fills
 * InterlockList and AnimationInfoList.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using RefrigerantCircuitDiagramLibrary.Components;
using RefrigerantCircuitDiagramLibrary.i18n;
using RefrigerantCircuitDiagramLibrary.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace RefrigerantCircuitDiagramLibrary
{
    public partial class rcCanvas : System.Windows.Controls.Canvas, ICloneable
    {
        /// <summary>
        /// Runs once before the type is first used; only Major and Minor are kept, so build and
        /// revision changes leave CURRENT_VERSION unchanged.
        /// </summary>
        static rcCanvas()
        {
            var v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            CURRENT_VERSION = string.Join(".", v.Major.ToString(), v.Minor.ToString());
        }
        #region event

        public event ComponentSelectionChangedEventHandler OnComponentSelectionChanged;

        #endregion event

        #region public property



        /// <summary>
        /// True only while a toolbox component is being placed with the pointer.
        /// </summary>
        public bool IsArranging
        { get { return m_componentOperator is componentOperator_ArrangeComponent; } }

        /// <summary>
        /// Holds clones rather than the selected originals, so later edits on the canvas do not
        /// alter what gets pasted; starting empty keeps HasCopy false.
        /// </summary>
        private IEnumerable<ComponentBase> m_copiedComponents = new ComponentBase[] { };

        public bool IsAnyComponentEditMode
        {
            get
            {
                return GetComponents().Any(x => x.IsEditMode);
            }
        }
        #endregion public property

        #region Common

        private IToolBox m_toolbox;

        /// <summary>
        /// Starts with the NOP operator, whose canvas is null, so mouse and render forwarding has
        /// no effect until InitializeAsArrangeable installs an Idle operator.
        /// </summary>
        public rcCanvas()
        {
            InitializeComponent();

            this.Unloaded += rcCanvas_Unloaded;

            // Replaces the property's null default so ApplyOperationData, Copy and the animation
            // loaders can use the list without a null check.
            InterlockList = new InterlockObjects();

            this.AnimationInfoList = new AnimationInfoList();

            m_componentOperator = new componentOperator_NOP();
        }

        /// <summary>
        /// Detaches the two handlers attached in InitializeAsArrangeable; the toolbox is checked
        /// for null because a canvas that was never made arrangeable has none.
        /// </summary>
        void rcCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            this.LayoutUpdated -= this_LayoutUpdated;

            if (m_toolbox != null)
            {
                m_toolbox.OnToolItemSelected -= m_toolbox_OnToolItemSelected;
            }
        }

        /// <summary>
        /// common setting for canvas
        /// </summary>
        public void InitializeAsArrangeable(IToolBox toolbox)
        {
            // The toolbox must not be null: it is used without a check below and in
            // DeselectToolItem.
            m_toolbox = toolbox;

            this.IsHitTestVisible = true;

            ResUtil.ApplyResource(this, ResKey.rcDiagramBackgroundPattern);

            this.ContextMenu = CreateContextMenu();

            m_componentOperator = new componentOperator_Idle(this);

            // Only components already on the canvas are made editable here; pasted components get
            // CanEdit in Paste.
            foreach (var c in this.Children.OfType<ComponentBase>())
            {
                c.CanEdit = true;
            }

            // Removing before adding keeps exactly one subscription if this method is called more
            // than once.
            this.LayoutUpdated -= this_LayoutUpdated;
            this.LayoutUpdated += this_LayoutUpdated;

            m_toolbox.OnToolItemSelected -= m_toolbox_OnToolItemSelected;
            m_toolbox.OnToolItemSelected += m_toolbox_OnToolItemSelected;
        }

        /// <summary>
        /// Call a adorner arrange when a component arrange operation was canceled
        /// </summary>
        void this_LayoutUpdated(object sender, EventArgs e)
        {
            // Before the control is attached to a visual tree with an adorner layer there is
            // nothing to refresh.
            AdornerLayer adorner = AdornerLayer.GetAdornerLayer(this);
            if (adorner == null)
            {
                return;
            }

            // True when any visible adorner on any component still needs an arrange pass; only
            // then is the whole layer's arrange invalidated.
            bool isAdornersValid = GetComponents()
                .Select(x => adorner.GetAdorners(x))
                .Any(x => x != null
                       && x.Any(y => y.IsVisible && !y.IsArrangeValid));
            if (isAdornersValid)
            {
                adorner.InvalidateArrange();
            }
        }

        #endregion Common

        #region Context menu

        /// <summary>
        /// Kept as a field so its enabled state can be refreshed each time the menu opens.
        /// </summary>
        MenuItem m_contextPasteMenu;

        /// <summary>
        /// Captured when the menu opens, so a paste lands where the right-click happened rather
        /// than where the pointer is when the menu item is clicked.
        /// </summary>
        private Point m_contextMenuMouseCapturedPosition;

        /// <summary>
        /// Create context menu for this canvas
        /// </summary>
        ContextMenu CreateContextMenu()
        {
            m_contextPasteMenu = Util.makeMenuItem(ResUtil.GetStrResource(this, SR.Paste), contextPasteMenuItem_click);
            var result =
                new ContextMenu()
                {
                    Items = { m_contextPasteMenu },
                };

            return result;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);

            // confirm context menu exist
            if (ContextMenu == null)
            {
                return;
            }
            // save mouse position of making context menu
            m_contextMenuMouseCapturedPosition = Mouse.GetPosition(this);
            // The Paste item is enabled only while something has been copied.
            CheckContextMenuPasteStatus();
        }

        private void CheckContextMenuPasteStatus()
        {
            m_contextPasteMenu.IsEnabled = HasCopy;
        }

        private void contextPasteMenuItem_click(object sender, RoutedEventArgs e)
        {
            Paste(m_contextMenuMouseCapturedPosition);
        }

        #endregion Context menu

        #region Events

        /// <summary>
        /// Cancels any running operation (an unfinished placement removes its component) and clears
        /// the selection. With a null component, the canvas keeps whatever operator Cancel left in
        /// place.
        /// </summary>
        private void m_toolbox_OnToolItemSelected(object sender, ToolItemSelectedEventArgs e)
        {
            m_componentOperator.Cancel();
            this.DeselectAll();
            OnSelectionChanged();
            if (e.Component != null)
            {
                m_componentOperator = new componentOperator_ArrangeComponent(this, e.Component);
            }
        }
        #endregion Events

        #region operation

        public void DeselectToolItem()
        {
            m_toolbox.DeselectAll();
        }

        /// <summary>
        /// Releases the mouse capture taken by SelectArea or ArrangeComponent and returns input
        /// handling to Idle.
        /// </summary>
        public void EndOperation()
        {
            m_componentOperator = new componentOperator_Idle(this);
            this.ReleaseMouseCapture();
        }
        #endregion operation

        #region Selection model

        /// <summary>
        /// Lazy query: each enumeration re-reads IsSelected on the current children.
        /// </summary>
        public IEnumerable<ComponentBase> GetSelectedComponents()
        {
            return GetComponents().Where(x => x.IsSelected);
        }

        /// <summary>
        /// Click key event and execute command to BO
        /// </summary>
        public void OnPreviewKeyDown2(KeyEventArgs e)
        {
            // Keys are ignored while the canvas is not hit-testable.
            if (IsHitTestVisible == false /* Do not operate when canvas is not eneble */)
            {
                return;
            }

            // Offers the key to each selected component in turn and stops at the first one that
            // marks it handled.
            foreach (ComponentBase c in GetSelectedComponents())
            {
                c.OnPreviewKeyDown2(e);
                if (e.Handled)
                {
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Click key event and execute command to BO
        /// </summary>
        public void OnKeyDown2(KeyEventArgs e)
        {
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
            Key keyCode = e.Key == Key.System ? e.SystemKey : e.Key;

            if (e.IsDown)
            {
                // esc pressed?
                if (keyCode == Key.Escape)
                {
                    m_componentOperator.Cancel();
                    DeselectAll();
                    CancelEdit();
                    OnSelectionChanged();
                }
                // delete pressed?
                else if (keyCode == Key.Delete)
                {
                    RemoveComponent_Undoable();
                }

                // Ctrl + Key
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    switch (keyCode)
                    {
                        case Key.C:
                            Copy();
                            break;
                        case Key.V:
                            Paste(Mouse.GetPosition(this));
                            break;
                        case Key.A:
                            foreach (var c in GetComponents())
                            {
                                c.IsSelected = true;
                            }
                            OnSelectionChanged();
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// cancel editing components
        /// </summary>
        public void CancelEdit()
        {
            // Iterates a snapshot list, so changes to Children during CencelEdit cannot disturb
            // the enumeration.
            foreach (var c in this.GetComponents().ToList())
            {
                if (c.HasMenuItem_EditMode)
                {
                    c.CencelEdit();
                }
            }
        }

        /// <summary>
        /// Stored as a materialised list so the next comparison sees the selection as it was, not a
        /// re-evaluated query.
        /// </summary>
        private IEnumerable<ComponentBase> m_lastSelectedComponents = new ComponentBase[] { };

        public void OnSelectionChanged()
        {
            // With no subscribers nothing is compared and the stored snapshot is not updated.
            if (OnComponentSelectionChanged != null)
            {
                IEnumerable<ComponentBase> newSelectedComponents = this.GetSelectedComponents();
                // SequenceEqual is order-sensitive. For example, a stored [A] against the current
                // [A, B] raises the event, while [] against [] (such as clearing an empty
                // selection) raises nothing.
                if (!m_lastSelectedComponents.SequenceEqual(newSelectedComponents))
                {
                    m_lastSelectedComponents = newSelectedComponents.ToList();
                    // Subscribers receive a fresh lazy query over the selection, not the stored
                    // snapshot.
                    OnComponentSelectionChanged(this,
                        new ComponentSelectionChangedEventArgs(this.GetSelectedComponents()));
                }
            }
        }

        public void DeselectAll()
        {
            DeselectExcept(new ComponentBase[] { });
        }

        /// <summary>
        /// Contains is evaluated per component, so a lazy exceptComponents query is re-run for each
        /// child.
        /// </summary>
        public void DeselectExcept(IEnumerable<ComponentBase> exceptComponents)
        {
            foreach (ComponentBase c in GetComponents())
            {
                if (!exceptComponents.Contains(c))
                {
                    c.IsSelected = false;
                }
            }
        }

        #endregion Selection model

        #region Copy and Paste

        /// <summary>
        /// Counts pasted components whose Loaded event has fired, so the selection notification can
        /// wait for all of them.
        /// </summary>
        private int m_loadedComponentCount;

        public bool HasCopy
        {
            get
            {
                return m_copiedComponents.Any();
            }
        }

        public void Copy()
        {
            m_copiedComponents = CloneComponents(GetSelectedComponents());
        }

        private IEnumerable<ComponentBase> CloneComponents(IEnumerable<ComponentBase> a)
        {
            return a.Select(x => x.Clone() as ComponentBase).ToList();
        }



        /// <summary>
        /// Shifts the copied group so its top-left corner lands on pastePosition. For example,
        /// copies at (100,50) and (140,80) pasted at (300,200) give an offset of (200,150), placing
        /// them at (300,200) and (340,230).
        /// </summary>
        public void Paste(Point pastePosition)
        {
            // Nothing was copied, so the selection is left untouched.
            if (!HasCopy)
            {
                return;
            }

            this.DeselectAll();

            // calculate current component location by size of picture
            var minP = new Point(Double.MaxValue, Double.MaxValue);
            foreach (var c in m_copiedComponents)
            {
                var cP = c.Location;
                minP.X = Math.Min(minP.X, cP.X);
                minP.Y = Math.Min(minP.Y, cP.Y);
            }

            // The clipboard instances themselves are added as one undoable batch.
            UndoManager.DoAndPush(
                UndoCommandBatch.Create(m_copiedComponents,
                    x => {
                        var p = x.Location; p.Offset(pastePosition.X - minP.X, pastePosition.Y - minP.Y);
                        return new UndoCmd_Add(this, x, p);
                    }));

            // Reset before the Loaded hooks are attached; each pasted component selects itself
            // when it loads.
            m_loadedComponentCount = 0;
            foreach (var c in m_copiedComponents)
            {
                c.CanEdit = true;
                c.Loaded += new RoutedEventHandler(OnLoadedToPasteComponent);
            }

            // Re-clones the clipboard so the next paste adds new instances instead of the ones
            // just placed on the canvas.
            this.m_copiedComponents = CloneComponents(this.m_copiedComponents);
        }

        void OnLoadedToPasteComponent(object sender, RoutedEventArgs e)
        {
            (sender as ComponentBase).Loaded -= OnLoadedToPasteComponent;
            (sender as ComponentBase).IsSelected = true;
            m_loadedComponentCount++;
            // Compared against the new clipboard list, which has the same number of items as the
            // pasted batch; the selection event fires once, after the last component loads.
            if (m_loadedComponentCount == m_copiedComponents.Count())
            {
                OnSelectionChanged();
            }
        }
        #endregion Copy and Paste

        #region Arranging functions

        #region arrange component

        /// <summary>
        /// Unlike the other undoable methods, this calls Push rather than DoAndPush; its caller
        /// here, the arrange operator, has already put the component on the canvas.
        /// </summary>
        public void ArrangeComponent_Undoable(ComponentBase c, Point position)
        {
            UndoManager.Push(new UndoCmd_Add(this, c, position));
        }

        public void ArrangeComponent(ComponentBase c, Point position)
        {
            // Position is expressed through Margin rather than Canvas.Left/Top, using rounded
            // coordinates from MakeMargin.
            this.Children.Add(c);
            c.Margin = MakeMargin(position);
        }

        #endregion arrange component

        #region remove component

        public void RemoveComponent_Undoable()
        {
            // One batch holds a delete command per selected component, each recording its current
            // index in Children.
            UndoManager.DoAndPush(
                UndoCommandBatch.Create(GetSelectedComponents(),
                    x => new UndoCmd_Delete(this, x, GetZorder(x))));
        }

        public void RemoveComponent(ComponentBase c)
        {
            // Deselecting and notifying before removal keeps the reported selection free of a
            // component that is leaving the canvas.
            c.IsSelected = false;
            OnSelectionChanged();

            this.Children.Remove(c);
        }
        #endregion remove component

        #region set z-index

        public void BringToFront_Undoable()
        {
            // Components are processed from lowest index up, each targeting index Count, which
            // SetZorder clamps to the last position.
            SetZindex_Undoable(
                GetSelectedComponents().OrderBy(a => GetZorder(a)),
                GetComponents().Count());
        }
        public void BringToBack_Undoable()
        {
            // Components are processed from highest index down, each targeting index 0.
            SetZindex_Undoable(
                GetSelectedComponents().OrderByDescending(a => GetZorder(a)),
                0);
        }
        public void SetZindex_Undoable(IEnumerable<ComponentBase> components, int newIdx)
        {
            UndoManager.DoAndPush(
                UndoCommandBatch.Create(components,
                                        x => new UndoCmd_Zorder(x, GetZorder(x), newIdx)));
        }
        public int GetZorder(ComponentBase c)
        {
            // The index in Children serves as the z-order; later children are drawn on top.
            return this.Children.IndexOf(c);
        }
        public void SetZorder(ComponentBase c, int newIdx)
        {
            // Clamps into 0..Count-1. For example, with 4 children a target of 4 becomes 3; after
            // removal the count is 3, and Insert(3) appends, so the element ends up last.
            if (newIdx < 0)
            {
                newIdx = 0;
            }
            if (newIdx >= this.Children.Count)
            {
                newIdx = this.Children.Count - 1;
            }

            this.Children.Remove(c);
            this.Children.Insert(newIdx, c);
            this.InvalidateVisual();
        }
        #endregion set z-index

        #region Move component

        public void MoveOffset(Vector offset)
        {
            foreach (var c in GetSelectedComponents())
            {
                MoveOffset(c, offset);
            }
        }

        public void MoveOffset(ComponentBase c, Vector offset)
        {
            // The move is applied only when IsNum holds for both offset components; otherwise the
            // component stays put.
            if (offset.X.IsNum()
                && offset.Y.IsNum())
            {
                // The new location is the current Location plus the offset, written back as a
                // rounded margin.
                Point cP = c.Location;
                cP.Offset(offset.X, offset.Y);
                c.Margin = MakeMargin(cP);
            }
        }

        #endregion Move component

        #region Rotation component
        public void RotateOffset(double angle)
        {
            foreach (var c in GetSelectedComponents())
            {
                RotateOffset(c, angle);
            }
        }

        /// <summary>
        /// Adds to the current angle, while Rotate below sets it absolutely; both rebuild the
        /// transform around RotationOrigin and leave components with CanRotate false unchanged.
        /// </summary>
        public void RotateOffset(ComponentBase c, double angle)
        {
            if (c.CanRotate)
            {
                c.Angle += angle;
                c.RenderTransform = new RotateTransform(c.Angle, c.RotationOrigin.X, c.RotationOrigin.Y);
            }
        }

        public void Rotate(ComponentBase c, double angle)
        {
            if (c.CanRotate)
            {
                c.Angle = angle;
                c.RenderTransform = new RotateTransform(c.Angle, c.RotationOrigin.X, c.RotationOrigin.Y);
            }
        }

        #endregion  Rotation component

        #region Resize component

        public void Resize(Vector vect)
        {
            foreach (var c in GetSelectedComponents())
            {
                Resize(c, vect);
            }
        }

        public void Resize(ComponentBase c, Vector vect)
        {
            // Each axis changes only if its own flag or CanResizeWidthHeight is set, and is
            // floored at the minimum. For example, Width 40 with vect.X -30 and MinWidth 20 gives
            // 20.
            if (c.CanResizeWidth
             || c.CanResizeWidthHeight)
            {
                c.Width = Math.Max(c.Width + vect.X, c.MinWidth);
            }
            if (c.CanResizeHeight
             || c.CanResizeWidthHeight)
            {
                c.Height = Math.Max(c.Height + vect.Y, c.MinHeight);
            }
        }

        #endregion  Resize component

        #region Make margin
        /// <summary>
        /// convet a position(System.Windows.Point) to a margin(System.Windows.Thickness)
        /// </summary>
        public Thickness MakeMargin(Point position)
        {
            // Right and bottom are zero; left and top carry the rounded position.
            return new Thickness(position.X.Round(), position.Y.Round(), 0, 0);
        }

        #endregion Make margin

        #endregion Arranging functions

        #region Input device event

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Each input override runs the base handler and then delegates to the current
            // operator.
            m_componentOperator.OnMouseEnter(e);
            return;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While idle, a move with the left button pressed starts a rubber-band selection at
            // the pointer, unless some component is in edit mode; in that case the move is not
            // forwarded at all.
            if (m_componentOperator is componentOperator_Idle)
            {
                if (GetComponents().Any(x => x.IsEditMode))
                {
                    return;
                }
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    m_componentOperator = new componentOperator_SelectArea(this, Mouse.GetPosition(this));
                }
            }

            // The move is forwarded to the operator, including one just created on this same move.
            m_componentOperator.OnMouseMove(e);
            return;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            m_componentOperator.OnMouseDown(e);
            return;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            m_componentOperator.OnMouseUp(e);
            return;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Lets SelectArea draw its dashed rectangle; operators call InvalidateVisual to
            // trigger this.
            m_componentOperator.OnRender(dc);
            return;
        }

        #region Component Operator Base

        /// <summary>
        /// Base state for canvas input handling; every hook defaults to doing nothing.
        /// </summary>
        abstract class componentOperator
        {
            public componentOperator(rcCanvas c)
            {
                m_canvas = c;
            }

            protected rcCanvas m_canvas;

            public virtual void Cancel() { }
            public virtual void OnMouseEnter(MouseEventArgs e) { }
            public virtual void OnMouseMove(MouseEventArgs e) { }

            public virtual void OnMouseDown(MouseButtonEventArgs e) { }

            public virtual void OnMouseUp(MouseButtonEventArgs e) { }

            public virtual void OnRender(DrawingContext dc) { }
        }

        #endregion Component Operator Base

        #region Component Operator Implement



        class componentOperator_NOP : componentOperator
        {
            /// <summary>
            /// Passes a null canvas, which works only because none of the hooks is overridden.
            /// </summary>
            public componentOperator_NOP() : base(null)
            {
            }
        }

        class componentOperator_Idle : componentOperator
        {
            public componentOperator_Idle(rcCanvas c) : base(c)
            {
            }

            public override void OnMouseDown(MouseButtonEventArgs e)
            {
                // Without the multi-select condition reported by Util.IsMultiSelecting, a click on
                // empty canvas clears the selection, unless a component is in edit mode.
                if (!Util.IsMultiSelecting())
                {
                    if (m_canvas.GetComponents().Any(a => a.IsEditMode))
                    {
                        return;
                    }
                    m_canvas.DeselectAll();
                    m_canvas.OnSelectionChanged();
                }
            }
        }

        class componentOperator_SelectArea : componentOperator
        {
            public componentOperator_SelectArea(rcCanvas c, Point origin) : base(c)
            {
                m_origin = origin;
                // Capturing the mouse keeps move and up events arriving when the drag leaves the
                // canvas.
                m_canvas.CaptureMouse();
            }

            Point m_origin = new Point();


            /// <summary>
            /// Shared by every selection drag.
            /// </summary>
            static Pen s_areaPen = new Pen(System.Windows.Media.Brushes.Gray, 1) { DashStyle = DashStyles.Dot };

            public override void Cancel()
            {
                m_canvas.EndOperation();
                m_canvas.InvalidateVisual();
            }

            public override void OnMouseMove(MouseEventArgs e)
            {
                m_canvas.InvalidateVisual();
            }

            public override void OnMouseUp(MouseButtonEventArgs e)
            {
                if (Util.IsLeftUp(e))
                {
                    // Rect normalises the two corners, so dragging up or left also works.
                    var selectedCanvasRect = new Rect(m_origin,
                                                        Mouse.GetPosition(m_canvas));

                    // Lazy query; it is re-evaluated by DeselectExcept, which still yields the
                    // same intersecting components.
                    var children = m_canvas.GetComponents()
                                        .Where(a => a.IntersectsWith(selectedCanvasRect));
                    foreach (ComponentBase c in children)
                    {
                        c.IsSelected = true;
                    }

                    // Without multi-select, everything outside the rectangle is deselected; with
                    // it, earlier selections are kept.
                    if (!Util.IsMultiSelecting())
                    {
                        m_canvas.DeselectExcept(children);
                    }

                    m_canvas.OnSelectionChanged();

                    m_canvas.EndOperation();
                    m_canvas.InvalidateVisual();
                }
            }

            public override void OnRender(DrawingContext dc)
            {
                Rect areaRect = new Rect(m_origin, Mouse.GetPosition(m_canvas));
                dc.DrawRectangle(null, s_areaPen, areaRect);
            }
        }

        class componentOperator_ArrangeComponent : componentOperator
        {
            /// <summary>
            /// m_isArranged tracks whether the preview component is currently in Children.
            /// </summary>
            private ComponentBase m_newComponent;
            private bool m_isArranged = false;

            public componentOperator_ArrangeComponent(rcCanvas canvas, ComponentBase component) : base(canvas)
            {
                m_newComponent = component;
                return;
            }

            public override void Cancel()
            {
                CancelArranging();
                m_canvas.EndOperation();
                return;
            }

            /// <summary>
            /// register component location to canvas if not arranged
            /// </summary>
            private void MakeIfNotArranged()
            {
                // Adds the component at the pointer only once per entry; further calls only keep
                // the flag set.
                if (!m_isArranged)
                {
                    m_canvas.ArrangeComponent(m_newComponent,
                                            Mouse.GetPosition(m_canvas));
                }

                m_isArranged = true;
            }
            /// <summary>
            /// remove component location from canvas if arranged
            /// </summary>
            private void CancelArranging()
            {
                // Called on cancel and whenever the pointer leaves the canvas; m_isArranged lets
                // the next entry add the component again.
                m_canvas.RemoveComponent(m_newComponent);
                m_isArranged = false;
            }

            public override void OnMouseEnter(MouseEventArgs e)
            {
                MakeIfNotArranged();

                m_canvas.CaptureMouse();
            }

            public override void OnMouseMove(MouseEventArgs e)
            {
                Point cur = Mouse.GetPosition(m_canvas);
                // Inside the canvas bounds the preview follows the pointer; outside it, the
                // preview is removed and the capture released.
                if (cur.X >= 0 && cur.Y >= 0 && cur.X <= m_canvas.Width && cur.Y <= m_canvas.Height)
                {
                    MakeIfNotArranged();

                    m_canvas.CaptureMouse();

                    // Centres the component on the pointer. For example, a cursor at (200,100)
                    // with a 40x20 component gives (180,90), which is then adjusted by the ruler
                    // and CalcMovePosition.
                    Point newP = new Point(cur.X - m_newComponent.ActualWidth / 2,
                                           cur.Y - m_newComponent.ActualHeight / 2);
                    Point calcPosition = m_newComponent
                        .CalcMovePosition(Ruler.RulePointIfNeeded(newP));
                    // Moves by the difference between the adjusted target and the component's
                    // current rect location.
                    m_canvas.MoveOffset(m_newComponent, calcPosition - m_newComponent.GetRect().Location);
                }
                else
                {
                    CancelArranging();

                    m_canvas.ReleaseMouseCapture();
                }
            }

            public override void OnMouseDown(MouseButtonEventArgs e)
            {
                // Both left-down and left-up call Arrange, but the first call ends the operation,
                // so the matching up event goes to the new Idle operator; each click places the
                // component once.
                if (Util.IsLeftDown(e))
                {
                    Arrange();
                }

                return;
            }

            public override void OnMouseUp(MouseButtonEventArgs e)
            {
                if (Util.IsLeftUp(e))
                {
                    Arrange();
                }

                return;
            }

            private void Arrange()
            {
                // Records the placement at the component's current location for undo.
                m_canvas.ArrangeComponent_Undoable(m_newComponent, m_newComponent.GetRect().Location);

                // Components with an edit menu enter edit mode first, and the post-placement steps
                // wait for OnEndEditMode; the operation ends immediately either way.
                if (m_newComponent.HasMenuItem_EditMode)
                {
                    m_newComponent.OnEndEditMode += m_newComponentPosition_OnEndEditMode;
                    m_newComponent.EnterEditMode();
                }
                else
                {
                    ArrangeAfter();
                }

                m_canvas.EndOperation();

                return;
            }

            void m_newComponentPosition_OnEndEditMode(object sender, EventArgs e)
            {
                // The handler unsubscribes itself so the post-placement steps run only once.
                m_newComponent.OnEndEditMode -= m_newComponentPosition_OnEndEditMode;
                ArrangeAfter();
            }

            private void ArrangeAfter()
            {
                // Clears the component's placement flag, selects only the new component, reports
                // the change and releases the toolbox item.
                m_newComponent.IsArrangingFromToolBox = false;
                m_newComponent.IsSelected = true;
                m_canvas.OnSelectionChanged();
                m_canvas.DeselectToolItem();
            }
            #endregion Component Operator Implement
        }
        #endregion Input device event

        #region component operator

        /// <summary>
        /// Current input state; mouse, render, cancel and key-driven actions all go through it.
        /// </summary>
        private componentOperator m_componentOperator;

        #endregion component operator

        #region save and load xml

        public void UpdateToCurrentVersion()
        {
            Version = CURRENT_VERSION;
        }

        public static rcCanvas LoadFromXaml(string filePath, bool doesUpdateXaml = false)
        {
            // Create new workspace instance
            rcCanvas newWorkspace = (rcCanvas)Xaml.LoadFromFile(filePath, doesUpdateXaml);
            newWorkspace.Comment = Xaml.LoadHeader(filePath);
            return newWorkspace;
        }

        public void SaveToFile(string filePath)
        {
            // Writes Comment as the header followed by the serialised canvas.
            Xaml.SaveToFile(Comment, this, filePath);
        }

        public bool IsCanvasChanged(string filePath)
        {
            // An unsaved canvas counts as changed as soon as it holds any component.
            if (string.IsNullOrEmpty(filePath))
            {
                return this.GetComponents().Any();
            }

            try
            {
                using (FileStream savedFileStream = File.OpenRead(filePath))
                using (StreamReader savedStreamReader = new StreamReader(savedFileStream))
                using (MemoryStream currentStream = new MemoryStream())
                using (StreamReader currentStreamReader = new StreamReader(currentStream))
                {
                    // Serialises the current canvas exactly as a save would, then compares the
                    // text with the file on disk.
                    Xaml.SaveToStream(Comment, this, currentStream);
                    // Writing leaves the memory stream at its end, so it must be rewound before
                    // reading.
                    currentStream.Seek(0, SeekOrigin.Begin);
                    string stored = savedStreamReader.ReadToEnd();
                    string current = currentStreamReader.ReadToEnd();
                    return stored != current;
                }
            }
            catch
            {
                // Any failure, such as a missing or unreadable file, is reported as changed.
                return true;
            }
        }

        #endregion save and load xml

        #region dispose component

        public void DisposeComponents()
        {
            foreach (var c in GetComponents())
            {
                c.Dispose();
            }
        }

        #endregion dispose component

        #region common data access

        /// <summary>
        /// get componentBase instance iterator
        /// </summary>
        public IEnumerable<ComponentBase> GetComponents()
        {
            // Only ComponentBase children count; other elements on the canvas are ignored by every
            // operation that uses this.
            return this.Children.OfType<ComponentBase>();
        }

        /// <summary>
        /// HBC用コールドチェーン接続点を返す。
        /// </summary>
        /// <param name="c">接続点</param>
        /// <returns>Kindプロパティがc に合致するコネクタ</returns>
        public IEnumerable<acConnectPoint> GetConnectors(eConnectorID c)
        {
            return this.Children.OfType<acConnectPoint>().Where(a=>a.Kind==c);
        }
        #endregion common data access


        #region common editing

        public void UpdateVisual(bool force = false)
        {
            foreach (var c in GetComponents())
            {
                c.UpdateVisual(force);
            }
        }

        public void ResetAnimation()
        {
            foreach (var c in GetComponents())
            {
                c.ResetAnimation();
            }
        }

        #endregion common editing

        #region animation
        public void ApplyOperationData(OperationDataContainer opeData)
        {
            // Lazy query, re-evaluated by each of the three loops.
            var comps = GetComponents();
            // Interlocks are applied first, then the data labels, then every component is redrawn
            // so its visual reflects both earlier steps.
            foreach (var a in InterlockList)
            {
                a.Apply(comps, opeData);
            }
            foreach (var l in comps.OfType<acOpeDataLabel>())
            {
                l.ApplyOperationData(opeData, false);
            }
            foreach (var c in comps)
            {
                c.UpdateVisual();
            }

        }

        public void UpdateAnimationRevisionByMaster()
        {
            // Rebuilds only the revision records from master entries matching IDs used on the
            // canvas; InterlockList is left as it is.
            this.AnimationInfoList.Clear();
            foreach (var kvp in this.CreateMasterDictionaryNarrowedByUsedID())
            {
                this.AnimationInfoList.Add(new AnimationInfo(kvp.Key, kvp.Value.Revision));
            }
        }

        public IEnumerable<string> GetAnimationRevisionErrorIDList()
        {
            List<string> retVal = new List<string>();
            var masterDictionary = AnimationMaster.GetMasterDictionary();

            foreach (var ai in this.AnimationInfoList)
            {
                // An ID is an error when the master lacks it or the stored revision is newer than
                // the master's. For example, stored 5 against master 4 is an error, while stored 3
                // against master 4 is not.
                if (!masterDictionary.ContainsKey(ai.ID)
                    || (ai.Revision > masterDictionary[ai.ID].Revision))
                {
                    retVal.Add(ai.ID);
                }
            }
            return retVal;
        }

        /// <summary>
        /// 指定したIDのアニメーションマスターがロードしていなければロードする
        /// </summary>
        public void LoadAnimationMasterIfNotLoaded(string idNo)
        {
            // AnimationInfoとしてロード済みならそのまま
            if (this.AnimationInfoList.Any(x => x.ID == idNo))
            {
                return;
            }

            // Key equality matches at most one dictionary entry; its interlock objects and
            // revision record are added.
            foreach (var kvp in AnimationMaster.GetMasterDictionary()
                                .Where(x => x.Key == idNo))
            {
                this.InterlockList
                    .AddRange(kvp.Value.AnimationObjList);

                this.AnimationInfoList.Add(new AnimationInfo(kvp.Key, kvp.Value.Revision));
            }
        }

        public void LoadAnimationMaster()
        {
            // Clears both lists before reloading, so interlocks from a previous load are
            // discarded.
            this.AnimationInfoList.Clear();

            this.InterlockList.Clear();
            foreach (var kvp in this.CreateMasterDictionaryNarrowedByUsedID())
            {
                this.InterlockList
                    .AddRange(kvp.Value.AnimationObjList);

                this.AnimationInfoList.Add(new AnimationInfo(kvp.Key, kvp.Value.Revision));
            }
        }

        public void LoadAnimationMaster2()
        {
            this.AnimationInfoList.Clear();

            this.InterlockList.Clear();

            // Asks ReadSpecifiedMaster for the distinct component IDs instead of filtering
            // GetMasterDictionary.
            foreach (var kvp in AnimationMaster
                .ReadSpecifiedMaster(this
                .GetComponents()
                .Select(a => a.ID)
                .Distinct().ToArray()))
            {
                this.InterlockList
                    .AddRange(kvp.Value.AnimationObjList);

                this.AnimationInfoList.Add(new AnimationInfo(kvp.Key, kvp.Value.Revision));
            }
        }

        public Dictionary<string, AnimationMaster> CreateMasterDictionaryNarrowedByUsedID()
        {
            // Lazy distinct query; Contains below re-runs it for every master entry.
            var idList = this.GetComponents()
                .Select(c => c.ID)
                .Distinct();
            var retVal = new Dictionary<string, AnimationMaster>();
            // Master entries are visited in ascending key order, so matches are added in that
            // order.
            foreach (var kvp in AnimationMaster.GetMasterDictionary().OrderBy(x=>x.Key))
            {
                var k = kvp.Key;
                var v = kvp.Value;
                if (idList.Contains(k))
                {
                    retVal[k] = v;
                }
            }
            return retVal;
        }
        #endregion animation


        #region clone

        /// <summary>
        /// 現在の情報のレプリカ
        /// </summary>
        public object Clone()
        {
            // Built through the normal constructor, so the clone starts with the NOP operator and
            // is not arrangeable.
            var newDoc = new rcCanvas();
            Copy(newDoc);
            return newDoc;
        }

        /// <summary>
        /// 引数に自分のレプリカを作る。
        /// </summary>
        public void Copy(rcCanvas target)
        {
            // Only size, a deep copy of the interlock list and lightweight component clones are
            // transferred; Comment, Version, Address, IsSeparateHBC and AnimationInfoList keep the
            // new canvas's values.
            target.Width = this.Width;
            target.Height = this.Height;
            target.InterlockList = new InterlockObjects();
            target.InterlockList
                  .AddRange(this.InterlockList
                                .Select(a => a.Clone()).OfType<InterlockObject>()
                                .ToArray());

            foreach (var c in this.GetComponents())
            {
                target.Children.Add(c.CloneLight() as UIElement);
            }
        }
        #endregion clone
    }
}
