namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// ツールボックスのインターフェイス
	/// </summary>
	public interface IToolBox
	{
		/// <summary>
		/// ツールアイテム選択イベント用イベントハンドラ
		/// </summary>
		event ToolItemSelectedEventHandler OnToolItemSelected;

        /// <summary>
        /// ツールアイテム非選択状態に戻します
        /// </summary>
        void DeselectAll();
	}
}
