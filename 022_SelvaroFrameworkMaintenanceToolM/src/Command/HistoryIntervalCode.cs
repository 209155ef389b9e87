namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 測定履歴間隔 (set by MeasMcHistoryIntervalSettingMonRes from the reply)
    /// </summary>
    public enum HistoryIntervalCode
    {
        None,
        Nothing,
        Interval10Minutes,
        Interval15Minutes,
        Interval30Minutes,
    }
}
