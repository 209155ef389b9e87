namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 単位コード (one decimal digit of the running-time set command; value chosen)
    /// </summary>
    public enum eUnitCodes
    {
        Hour = 1,
    }
}
