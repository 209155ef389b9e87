namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 時間データ種別 (one decimal digit of the running-time commands; value chosen)
    /// </summary>
    public enum eTimeType
    {
        Total = 1,
    }
}
