namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 圧縮機機種
    /// </summary>
    /// <remarks>
    /// Members in the order of GracLeap's tables; the checkout gives no numbers, so they count from 0.
    /// </remarks>
    public enum eCompressorModel
    {
        ENB52,
        ENB62,
        HNS68,
        HNB71,
        HNB78,
        HNB83,
        HNB84,
        HNB97,
    }
}
