namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断のイベント
    /// </summary>
    /// <remarks>Numbered as the columns of BCAutoDiagnosis's processing table (InitBCAutoDiagProcTable) stand;
    /// the worker indexes that table with these values.</remarks>
    public enum BCAutoDiagEvent
    {
        e00_None = 0,
        e01_Start = 1,
        e02_UserCancel = 2,
        e03_PauseOperationMonitor = 3,
        e04_15minTimerTick = 7,
        e05_35minTimerTick = 8,
        e06_StopCheckTimerTick = 4,
        e07_OCCtrlModeCheckTimerTick = 5,
        e08_10minTimerTick = 6,
    }
}
