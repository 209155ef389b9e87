namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// Whether an indoor unit's LEV is locked open or closed (Diagnosis): not judged yet, no fault, fault.
    /// </summary>
    public enum eDiaglock
    {
        Unknown,
        OK,
        Failed,
    }
}
