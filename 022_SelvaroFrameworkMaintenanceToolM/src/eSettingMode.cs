namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Mode of the M-NET converter as ErrorReportModeSetting.ModeMonitor reports it: maintenance
    /// or fault report.
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its caller names are declared.</remarks>
    public enum eSettingMode
    {
        MaintenanceMode,
        ErrorReportMode,
    }
}
