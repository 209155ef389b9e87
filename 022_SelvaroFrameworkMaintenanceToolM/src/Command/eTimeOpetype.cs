namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 運転種別 (one decimal digit of the running-time monitor command; value chosen)
    /// </summary>
    public enum eTimeOpetype
    {
        Total = 1,
    }
}
