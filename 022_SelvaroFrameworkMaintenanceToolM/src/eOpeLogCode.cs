namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Kind of an operation-log entry (OperationLogHistory.Code; stored as an integer in the
    /// OperationLogModel table). The checkout names only these two; values chosen: Unknown is 0,
    /// the default of an unset row, and codes outside the enum load as Unknown.
    /// </summary>
    public enum eOpeLogCode
    {
        Unknown = 0,
        Command = 1,
    }
}
