namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// ２　コンポーネント選択変更イベントハンドラ
    /// </summary>
    public delegate void ComponentSelectionChangedEventHandler(object sender, ComponentSelectionChangedEventArgs e);
}
