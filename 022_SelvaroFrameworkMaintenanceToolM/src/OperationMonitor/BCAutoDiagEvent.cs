namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断のイベント
    /// </summary>
    /// <remarks>Numbered as the member names count them.</remarks>
    public enum BCAutoDiagEvent
    {
        e00_None = 0,
        e01_Start = 1,
        e02_UserCancel = 2,
        e03_PauseOperationMonitor = 3,
        e04_15minTimerTick = 4,
        e05_35minTimerTick = 5,
        e06_StopCheckTimerTick = 6,
        e07_OCCtrlModeCheckTimerTick = 7,
        e08_10minTimerTick = 8,
    }
}
