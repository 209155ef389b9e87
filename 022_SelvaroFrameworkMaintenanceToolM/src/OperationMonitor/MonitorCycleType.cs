namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 監視周期の種類
    /// </summary>
    /// <remarks>Normal: the cycle set by the user; Auto: the cycle OperationMonitorLibrary works out.</remarks>
    public enum MonitorCycleType
    {
        Normal,
        Auto,
    }
}
