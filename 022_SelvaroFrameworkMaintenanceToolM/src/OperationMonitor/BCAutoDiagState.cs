namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断の状態
    /// </summary>
    /// <remarks>Numbered as the member names count them.</remarks>
    public enum BCAutoDiagState
    {
        s02_HeatTestRunWaiting = 2,
        s03_OperationMonitoring15minTimerWaiting = 3,
        s04_LEVforIndoorUnitWaiting = 4,
        s05_OperationMonitoring35minTimerWaiting = 5,
        s06_StopWaiting = 6,
        s07_StopWaitingBeforeDiagnosis = 7,
        s08_StopCompleteWaitingBeforeDiagnosis = 8,
        s09_OperationMonitoring10minTimerWaiting = 9,
        s10_LEVforBCBSWaiting = 10,
    }
}
