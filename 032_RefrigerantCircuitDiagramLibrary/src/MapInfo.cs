/*
 * Wraps a WPF refrigerant-circuit diagram (a UserControl passed in or loaded from a XAML file) and
 * keeps references to its named panels, connecting canvases and scroll viewers. The constructor
 * looks up every part by name before any other call, and most methods then use those fields
 * without null checks, so CanDrawPipe should be checked first. GetChildren, Dispose and
 * ClearCanvas all work across the three stack panels and the three connecting canvases. The stack
 * panels hold rcCanvas children, and each rcCanvas holds the components.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    #region "using define"

    #region "system"

    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    #endregion

    #region "other"

    using RefrigerantCircuitDiagramLibrary.Components;

    using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

    using System.IO;

    using System.Windows.Markup;

    using System.Windows.Media;

    #endregion

    #endregion

    public class MapInfo
    {
        public UserControl m_root;
        public Grid m_rootGrid;
        public Grid m_menuGrid;
        public StackPanel m_stackPanelOCOS;
        public StackPanel m_stackPanelBCBS;
        public StackPanel m_stackPanelIC;
        public rcCanvas m_canvasOCtoBC;
        public rcCanvas m_canvasBCtoBS;
        public rcCanvas m_canvasBCtoIC;
        public ScrollViewer m_ocScroll;
        public ScrollViewer m_bcicScroll;

        #region "Constructor/Destructor"

        public MapInfo(UserControl obj)
        {
            Initialize(obj);
        }

        public MapInfo(string path)
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
            {
                // XamlReader.Load parses the whole file. The "as" cast yields null if the root
                // element is not a UserControl.
                UserControl _root = System.Windows.Markup.XamlReader.Load(fs) as UserControl;

                Initialize(_root);
            }
        }

        void Initialize(UserControl root)
        {
            m_root = root;
            {
                // Each lookup uses "as", so a missing element or one of another type leaves its
                // field null instead of throwing.
                m_menuGrid = Util.FindByName(m_root, (string)ek.aol()) as Grid;

                m_stackPanelOCOS = Util.FindByName(m_root, (string)ek.aom()) as StackPanel;
                m_stackPanelBCBS = Util.FindByName(m_root, (string)ek.aon()) as StackPanel;
                m_stackPanelIC = Util.FindByName(m_root, (string)ek.aoo()) as StackPanel;

                m_canvasOCtoBC = Util.FindByName(m_root, (string)ek.aop()) as rcCanvas;
                m_canvasBCtoBS = Util.FindByName(m_root, (string)ek.aoq()) as rcCanvas;
                m_canvasBCtoIC = Util.FindByName(m_root, (string)ek.aor()) as rcCanvas;

                m_rootGrid = Util.FindByName(m_root, (string)ek.aos()) as Grid;

                m_ocScroll = Util.FindByName(m_root, (string)ek.aot()) as ScrollViewer;
                m_bcicScroll = Util.FindByName(m_root, (string)ek.aou()) as ScrollViewer;
            }
            // ResetSize reads each panel without a null check, so all three stack panels must
            // exist in the markup.
            ResetSize(m_stackPanelOCOS);
            ResetSize(m_stackPanelBCBS);
            ResetSize(m_stackPanelIC);
        }

        void ResetSize(StackPanel sp)
        {
            // In WPF, NaN means Auto, so the panel sizes itself to its children instead of keeping
            // any fixed size set in the XAML.
            sp.Width = double.NaN;
            sp.Height = double.NaN;
        }

        public bool CanDrawPipe()
        {
            // The grids and scroll viewers are not checked here, so Resize can still fail when
            // this returns true.
            return null != m_root &&
                null != m_stackPanelOCOS &&
                null != m_canvasOCtoBC &&
                null != m_stackPanelBCBS &&
                null != m_canvasBCtoBS &&
                null != m_canvasBCtoIC &&
                null != m_stackPanelIC;
        }

        /// <summary>
        /// Canvas上のコンポーネントの取得
        /// </summary>
        public IEnumerable<ComponentBase> GetChildren()
        {
            // The result order is fixed: components from the OC/OS, BC/BS and IC panels, then the
            // three connecting canvases. Panel children that are not rcCanvas are skipped.
            var _children = new List<ComponentBase>();

            _children.AddRange(m_stackPanelOCOS.Children.OfType<rcCanvas>().SelectMany((c) => c.GetComponents()));
            _children.AddRange(m_stackPanelBCBS.Children.OfType<rcCanvas>().SelectMany((c) => c.GetComponents()));
            _children.AddRange(m_stackPanelIC.Children.OfType<rcCanvas>().SelectMany((c) => c.GetComponents()));
            _children.AddRange(m_canvasOCtoBC.GetComponents());
            _children.AddRange(m_canvasBCtoBS.GetComponents());
            _children.AddRange(m_canvasBCtoIC.GetComponents());

            return _children;
        }

        public void Dispose()
        {
            // The three connecting canvases are not null-checked, unlike the panels below. Their
            // children stay attached, while ClearCanvas also removes them.
            m_canvasOCtoBC.DisposeComponents();
            m_canvasBCtoBS.DisposeComponents();
            m_canvasBCtoIC.DisposeComponents();
            DisposeStackPanel(m_stackPanelOCOS);
            DisposeStackPanel(m_stackPanelBCBS);
            DisposeStackPanel(m_stackPanelIC);
        }

        void DisposeStackPanel(StackPanel sp)
        {
            if (null != sp)
            {
                // Components are disposed while their canvases are still reachable. The panel is
                // cleared only afterwards.
                foreach (var c in sp.Children.OfType<rcCanvas>())
                    c.DisposeComponents();
                sp.Children.Clear();
            }
        }

        #endregion

        #region "method"

        public void ClearCanvas()
        {
            ClearCanvas(m_canvasOCtoBC);
            ClearCanvas(m_canvasBCtoBS);
            ClearCanvas(m_canvasBCtoIC);
        }

        public void ClearCanvas(rcCanvas canvas)
        {
            // Disposing comes before Children.Clear so the canvas can still enumerate the
            // components it owns.
            canvas.DisposeComponents();
            canvas.Children.Clear();
        }
        #endregion

        public void Resize(double scale)
        {
            Resize(scale, scale);
        }

        /// <summary>
        /// LayoutTransform is applied before layout, so the scroll extents follow the scale. For
        /// example, scale 2 doubles both axes and the scrollable area. Each scroll viewer's Content
        /// must be a Grid.
        /// </summary>
        public void Resize(double scaleX, double scaleY)
        {
            (m_ocScroll.Content as Grid).LayoutTransform = new ScaleTransform(scaleX, scaleY);
            (m_bcicScroll.Content as Grid).LayoutTransform = new ScaleTransform(scaleX, scaleY);
        }
    }
}
