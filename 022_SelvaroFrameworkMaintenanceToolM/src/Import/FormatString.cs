namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// Date format of an imported monitor's name (not in the checkout; a sortable date and time is chosen).
    /// </summary>
    internal static class FormatString
    {
        internal const string DefaultDateTime = "yyyy/MM/dd HH:mm:ss";
    }
}
