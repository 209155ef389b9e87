namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.G50.Maintenance.Diagnostics.FeefoDiagnosis
{
    /// <summary>
    /// Why a unit is listed in the check's error list (ErrorInfo.ErrorCode), in the namespace FeefoDiagnosis.cs imports.
    /// </summary>
    public enum eErrorCodes
    {
        CommunicationError,
        ThermoError,
    }
}
