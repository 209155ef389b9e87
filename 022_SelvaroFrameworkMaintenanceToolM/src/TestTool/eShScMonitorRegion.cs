namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Region of a sub-cool monitor request (TestToolLibrary.MonitorSubCool sends it as a number; no member is named)
    /// </summary>
    public enum eShScMonitorRegion
    {

    }
}
