namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 冷媒系統温度の部位 (callers pass it on as a number; no member is named)
    /// </summary>
    public enum eRefSysTempMonitorRegion
    {

    }
}
