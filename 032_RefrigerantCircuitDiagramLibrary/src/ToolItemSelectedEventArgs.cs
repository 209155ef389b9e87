/*
 * Event argument for a tool palette choice. It carries one ComponentBase, set only by the
 * constructor and stored as the reference that was passed in.
 */
using RefrigerantCircuitDiagramLibrary.Components;
using System;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// ツールパレットが選択されたイベント用引数
    /// </summary>
    public class ToolItemSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// 選択されたコンポーネント
        /// </summary>
        public ComponentBase Component { get; private set; }

        public ToolItemSelectedEventArgs(ComponentBase component)
        {
            Component = component;
        }
    }
}
