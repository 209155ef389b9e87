namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// リセットする時間の種別 (MnetCommandsGenerator.OperationTimeResetReq: EntireTime sends
    /// time type 13, the others 14; DcOperationTimeReset passes Output and Input)
    /// </summary>
    public enum TimeCategory
    {
        EntireTime,
        Output,
        Input,
    }
}
