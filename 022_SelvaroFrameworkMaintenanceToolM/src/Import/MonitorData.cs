namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// Value each byte of a rebuilt monitor reply starts from (read as a hex byte; not in the checkout,
    /// 00 is chosen).
    /// </summary>
    internal static class MonitorData
    {
        internal const string INIT_DATA = "00";
    }
}
