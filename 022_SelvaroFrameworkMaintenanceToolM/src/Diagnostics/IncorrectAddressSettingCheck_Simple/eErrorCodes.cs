namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary>
    /// Why a unit is listed in the check's error list (ErrorInfo.ErrorCode).
    /// </summary>
    public enum eErrorCodes
    {
        CommunicationError,
        ThermoError,
    }
}
