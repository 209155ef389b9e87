namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// 方向を表す列挙型
    /// </summary>
    public enum eDirection
    {
        /// <summary>正転</summary>
        Forward,

        /// <summary>逆転</summary>
        Reverse,

        /// <summary>停止</summary>
        Stop
    }
}
