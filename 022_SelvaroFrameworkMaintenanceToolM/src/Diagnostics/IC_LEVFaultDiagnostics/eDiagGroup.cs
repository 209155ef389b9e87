namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// Diagnosis group of an outdoor unit's indoor units (OcInfo.DiagGroup): not run yet, group A or group B.
    /// </summary>
    public enum eDiagGroup
    {
        Unexecuted,
        A,
        B,
    }
}
