namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断の状態
    /// </summary>
    /// <remarks>Numbered as the rows of BCAutoDiagnosis's processing table (InitBCAutoDiagProcTable) stand;
    /// the worker indexes that table with these values. Row 0 is the initial state (no member).</remarks>
    public enum BCAutoDiagState
    {
        s02_HeatTestRunWaiting = 3,
        s03_OperationMonitoring15minTimerWaiting = 6,
        s04_LEVforIndoorUnitWaiting = 7,
        s05_OperationMonitoring35minTimerWaiting = 8,
        s06_StopWaiting = 9,
        s07_StopWaitingBeforeDiagnosis = 1,
        s08_StopCompleteWaitingBeforeDiagnosis = 2,
        s09_OperationMonitoring10minTimerWaiting = 4,
        s10_LEVforBCBSWaiting = 5,
    }
}
