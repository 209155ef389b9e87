namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック履歴の機器種別
    /// </summary>
    public enum MCDDCAttribute
    {
        /// <summary>
        /// MC is 0, so a field of this type that is never set reads as MC.
        /// </summary>
        MC,
        DDC,
    }
}
