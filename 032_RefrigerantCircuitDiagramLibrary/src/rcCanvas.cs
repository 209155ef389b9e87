/*
 * Declares the canvas's designer-facing property surface. Four inherited Canvas properties are
 * re-declared with `new` so they can carry DesignerSerializationVisibility.Hidden, and simple
 * per-diagram settings are added alongside them. The static constructor in the other half of the
 * partial class fills CURRENT_VERSION, and the constructor there replaces the null defaults of
 * InterlockList and AnimationInfoList.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using RefrigerantCircuitDiagramLibrary.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace RefrigerantCircuitDiagramLibrary
{
    public partial class rcCanvas
    {
        public static readonly string CURRENT_VERSION;

        #region DPs


        /// <summary>
        /// Each wrapper only forwards to base; re-declaring the member lets the Hidden attribute
        /// apply to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Windows.Controls.ContextMenu ContextMenu
        {
            get { return base.ContextMenu; } set { base.ContextMenu = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IsHitTestVisible
        {
            get { return base.IsHitTestVisible; } set { base.IsHitTestVisible = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Brush Background
        {
            get { return base.Background; } set { base.Background = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowDrop
        {
            get { return base.AllowDrop; } set { base.AllowDrop = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Address { get; set; } = 0;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSeparateHBC { get; set; } = false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InterlockObjects InterlockList { get; set; } = null;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Comment { get; set; } = null;
        /// <summary>
        /// Unlike the neighbouring settings, this one is not marked Hidden; UpdateToCurrentVersion
        /// overwrites it with CURRENT_VERSION.
        /// </summary>
        public string Version { get; set; } = null;
        // Animation master data
        public AnimationInfoList AnimationInfoList { get; set; } = null;

        #endregion DPs
    }
}
