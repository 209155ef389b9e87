namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Fixed values of the AHC-FX setting file (FX file) and its I/O table.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; the members are those FXFileManager and FXIODataTable read,
    /// with values chosen so that the file FXFileManager.SaveSettingFile writes is read back by
    /// LoadSettingFile: a "[Section]" line per section, a column-name line that starts with the
    /// comment mark (BralefenFile.GetReadLine skips lines holding it), then one comma-separated
    /// row per entry; "0"/"1" mark monitor/operation (and digital/analog).
    /// </remarks>
    public static class Value
    {
        public const string ShiftJis = "shift_jis";
        public const string Comma = "'";
        public const string DblQuotation = ",";
        public const string OpFormat_2S = "[{0}]";
        public const string DefRegexBracket = @"^\[(?<word>\w+)\]$";
        public const string Word = "word";
        public const string DisplayMonitor = "0";
        public const string DisplayOperation = "1";
        public const string FormatCsvFxDp = "{0},{1},{2},{3},{4},{5},{6}";
        public const string FormatCsvFxIo = "{0},{1},{2},{3},{4},{5}";
        public const string FormatH = "X4";
        public const string FormatD3 = "D3";
        public const string FileMonitorIo = "FXIODataTable.tbl";
    }
}
