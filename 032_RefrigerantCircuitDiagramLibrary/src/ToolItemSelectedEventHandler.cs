namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// ツールアイテム選択変更イベントハンドラ
	/// </summary>
	public delegate void ToolItemSelectedEventHandler(object sender, ToolItemSelectedEventArgs e);
}
