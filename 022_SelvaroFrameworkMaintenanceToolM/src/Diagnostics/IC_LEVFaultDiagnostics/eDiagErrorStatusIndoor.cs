namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// Why an indoor unit drops out of the diagnosis (indoorInfo.ErrorStatus); None keeps it in.
    /// </summary>
    public enum eDiagErrorStatusIndoor
    {
        None,
        CommError,
        NotOperationMonitor,
        NotTargetKisyu,
    }
}
