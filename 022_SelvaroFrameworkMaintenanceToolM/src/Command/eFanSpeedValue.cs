namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 風速値 (SetFan writes the number, WindValueMonRes reads it; values chosen: not in the checkout)
    /// </summary>
    public enum eFanSpeedValue
    {
        High1 = 2,
        High2 = 3,
    }
}
