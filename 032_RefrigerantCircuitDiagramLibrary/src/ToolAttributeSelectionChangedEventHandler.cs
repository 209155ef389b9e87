namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// 属性アイテム選択変更イベント
	/// </summary>
	public delegate void ToolAttributeSelectionChangedEventHandler(object sender , string e);
}
