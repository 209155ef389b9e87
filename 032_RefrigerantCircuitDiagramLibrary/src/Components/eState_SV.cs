namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// SVの状態を示す列挙型
    /// </summary>
    public enum eState_SV
    {
        /// <summary>閉</summary>
        Close,

        /// <summary>開</summary>
        Open
    }
}
