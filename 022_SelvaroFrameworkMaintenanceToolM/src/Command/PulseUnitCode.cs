namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// パルス単位 (set by MnetCommandsAnalyzer from the measuring controller's pulse setting reply)
    /// </summary>
    public enum PulseUnitCode
    {
        None,
        Nothing,
        kWh,
        m3,
        MJ,
    }
}
