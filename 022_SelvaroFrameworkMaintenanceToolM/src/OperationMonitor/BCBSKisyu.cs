namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC/BS機種
    /// </summary>
    public enum BCBSKisyu
    {
        /// <summary>
        /// Unknown is first and 0, so an unset model reads as Unknown.
        /// </summary>
        Unknown,
        G,
        GA,
        GB,
        HA,
        HB,
    }
}
