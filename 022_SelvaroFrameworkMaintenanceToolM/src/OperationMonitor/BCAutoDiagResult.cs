namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断の結果
    /// </summary>
    public enum BCAutoDiagResult
    {
        /// <summary>
        /// OK is 0, the enum default, so a result never assigned reads as OK.
        /// </summary>
        OK,
        NG,
        InterruptedOK,
        InterruptedNG,
        Impossible,
        CommError,
    }
}
