namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// ３方弁の状態を示す列挙型
    /// </summary>
    public enum eState_3WayValve
    {
        /// <summary>
        /// 全閉
        /// </summary>
        Close_All,

        /// <summary>
        /// L側配管閉
        /// </summary>
        Close_Left,

        /// <summary>
        /// U側配管閉
        /// </summary>
        Close_Upper,

        /// <summary>
        /// L&U配管閉
        /// </summary>
        Close_LeftUpper,
    }
}
