namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Date formats and marks of the Japanese period display (EditMonitorDataInformation).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members its caller reads are declared, each with the
    /// value its name tells (year/month/day, hour:minute, the wave dash between start and end).
    /// </remarks>
    internal static class DateString
    {
        internal const string YYYY_MM_DD = "yyyy/MM/dd";
        internal const string HH_MM = "HH:mm";
        internal const string SPACE = " ";
        internal const string WAVE = "～";
        internal const string L_PARENTHESIS = "(";
        internal const string R_PARENTHESIS = ")";
    }
}
