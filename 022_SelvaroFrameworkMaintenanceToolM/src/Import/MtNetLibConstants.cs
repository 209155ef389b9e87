namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Delimiters of a unit's connection info ("key=value" pairs joined by '&amp;'), the marks their names say.
    /// </summary>
    internal static class MtNetLibConstants
    {
        internal const string DELIMITER_AND = "&";
        internal const string DELIMITER_EQUAL = "=";
    }
}
