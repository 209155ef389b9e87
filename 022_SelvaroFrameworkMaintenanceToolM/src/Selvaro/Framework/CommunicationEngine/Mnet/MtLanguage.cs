namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Fixed terms of the AHC/AHC-FX files: the begin-end range pattern, the marks of the FX
    /// display-format table and the flexible (version 2) AHC setting-file rows.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members AHCCommon, FXCommon, FXDisplayFormatTable
    /// and AHCFileVersion2 read are declared, with values consistent with those callers: a range
    /// is "begin-end" (decimal or hexadecimal, groups "begin" and "end"), "1" marks
    /// operation/analog in the table, "-" an unset bound, and lines holding the comment mark are
    /// skipped. The version 2 rows follow AHCFileVersion2's column enums, under the "[Section]"
    /// lines and comment-marked column names AHCFileManager reads (NetFactory).
    /// </remarks>
    public static class MtLanguage
    {
        public const string CLsy03001 = @"^\s*(?<begin>[0-9A-Fa-f]+)\s*-\s*(?<end>[0-9A-Fa-f]+)\s*$";
        public const string CLsy03002 = "begin";
        public const string CLsy03003 = "end";
        public const string CRec80CC = "FXDisplayFormatTable.tbl";
        public const string CTel05025 = "'";
        public const string CTel05026 = "1";
        public const string CRec80CD = "-";
        public const string CRec8003 = "[{0}]";
        public const string CLsy23001 = "'IONo,CommandNo,Address";
        public const string CLsy23002 = "{0},{1},{2}";
        public const string CLsy23003 = "'IONo,CommandNo,AndOrDisp,AndOr,Contents,Address";
        public const string CLsy23004 = "{0},{1},{2},{3},{4},{5}";
        public const string CLsy23005 = "'IONo,CommandNo,PortNumber,Address";
        public const string CLsy23006 = "{0},{1},{2},{3}";
        public const string CLsy23008 = "{0},";
        public const string CLsy2300C = "{0}";
    }
}
