namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// Drive mode the diagnosis runs an outdoor unit's group in.
    /// </summary>
    public enum eDiagMode
    {
        Cooling,
        Heating,
    }
}
