/*
 * Event argument for a selection change. It holds the component sequence handed to the constructor
 * as the same reference, without copying or enumerating it.
 */
using System;
using System.Collections.Generic;

namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// コンポーネントの選択状態変更イベント用引数
	/// </summary>
	public class ComponentSelectionChangedEventArgs : EventArgs
	{
        public IEnumerable<Components.ComponentBase> Components { get; private set; }

		public ComponentSelectionChangedEventArgs(IEnumerable<Components.ComponentBase> components)
		{
            Components = components;
		}
	}
}
