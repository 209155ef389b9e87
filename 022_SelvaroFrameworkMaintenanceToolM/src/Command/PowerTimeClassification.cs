namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 電力量の時間区分 (old measuring controller; value chosen)
    /// </summary>
    public enum PowerTimeClassification
    {
        Old7MorningTimeAmount = 1,
    }
}
