namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// HEXの状態を表す列挙型
    /// </summary>
    public enum eState_HEX
    {
        /// <summary>冷房</summary>
        Cooling,

        /// <summary>暖房</summary>
        Heating,

        /// <summary>停止</summary>
        Stop
    }
}
