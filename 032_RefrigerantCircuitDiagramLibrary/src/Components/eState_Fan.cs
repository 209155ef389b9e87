namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// FANの状態を示す
    /// </summary>
    public enum eState_Fan
    {
        /// <summary>ON</summary>
        ON,

        /// <summary>OFF</summary>
        OFF
    }
}
