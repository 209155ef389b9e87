namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機種コード (each member named after its code)
    /// </summary>
    public enum KisyuList
    {
        KC0x21 = 0x21,
        KC0x22 = 0x22,
        KC0x23 = 0x23,
        KC0x24 = 0x24,
    }
}
