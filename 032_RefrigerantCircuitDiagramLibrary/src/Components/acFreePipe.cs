/*
 * A pipe drawn through points the user places, switching between an arrange adorner for moving it
 * and an edit adorner for changing its points. The edit adorner exists only while editing is
 * allowed. A pipe placed from the toolbox starts with one point at the origin and goes straight
 * into edit mode; any other pipe starts in arrange mode. When an edit ends with fewer than two
 * points, the pipe removes itself from its canvas; otherwise it calls the end-of-edit handlers.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System;
    using System.Linq;
    using System.Windows;

    public class acFreePipe : acPipeBase
    {
        private acFreePipeEditAdorner EditAdorner;

        public override bool HasMenuItem_EditMode
        {
            get { return true; }
        }

        public override bool IsEditMode
        {
            get { return EditAdorner != null && EditAdorner.IsEnabled; }
        }


        static acFreePipe()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
              typeof(acFreePipe),
              new FrameworkPropertyMetadata(typeof(acFreePipe)));
        }

        public acFreePipe()
        {
            Loaded += onLoad;
        }


        protected override void onCanEditChanged(bool canEdit)
        {
            base.onCanEditChanged(canEdit);
            // An existing adorner is kept when editing is enabled again, so it is not rebuilt on
            // every toggle.
            if (canEdit)
                EditAdorner = EditAdorner ?? new acFreePipeEditAdorner(this);
            else
                EditAdorner = null;
        }


        private void onLoad(object sender, RoutedEventArgs e)
        {
            if (IsArrangingFromToolBox)
            {
                // Drops any copied points so drawing starts from a single point at the origin.
                ClearPoints();
                AddPoint(new Point());

                AfterUpdatePoint();
                toEditMode();
            }
            else
            {
                toArrangeMode();
            }
            updateGeometry();
            UpdateVisual(true);
        }


        public override void CencelEdit()
        {
            // EditAdorner is null when editing is disabled, and the cancel is then ignored.
            if (EditAdorner != null && EditAdorner.IsVisible)
                EditAdorner.EndEdit();
        }


        public override void EnterEditMode()
        {
            toEditMode();

            // Needs EditAdorner, which exists only after editing was enabled. With fewer than two
            // points, editing starts by adding points.
            if (m_points.Count() < 2)
                EditAdorner.StartEdit_AddPoint();
            else
                EditAdorner.StartEdit();
        }


        public void EndEditMode()
        {
            toArrangeMode();

            // A pipe with fewer than two points is removed rather than kept.
            if (m_points.Count() < 2)
            {
                ParentCanvas.RemoveComponent(this);
            }
            else
                callOnEndEditModeEventHandler();
        }


        public override void OnPreviewKeyDown2(System.Windows.Input.KeyEventArgs e)
        {
            // Keys go to the edit adorner while it is visible, otherwise to the base handling.
            if (EditAdorner != null && EditAdorner.IsVisible)
                EditAdorner.OnPreviewKeyDown2(e);
            else
                base.OnPreviewKeyDown2(e);
        }


        private void toEditMode()
        {
            setAdornerVisibility(ArrangeAdorner, false);
            setAdornerVisibility(EditAdorner, true);
            addAdorner(EditAdorner);
        }

        private void toArrangeMode()
        {
            setAdornerVisibility(EditAdorner, false);
            setAdornerVisibility(ArrangeAdorner, true);
            addAdorner(ArrangeAdorner);
        }


        #region ICloneLight
        public override object CloneLight()
        {
            acFreePipe component = new acFreePipe();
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
