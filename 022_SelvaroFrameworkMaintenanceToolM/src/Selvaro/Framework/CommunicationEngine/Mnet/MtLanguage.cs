namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Fixed terms of the AHC/AHC-FX files: the begin-end range pattern and the marks of the FX
    /// display-format table.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members AHCCommon, FXCommon and FXDisplayFormatTable
    /// read are declared, with values consistent with those callers: a range is "begin-end"
    /// (decimal or hexadecimal, groups "begin" and "end"), "1" marks operation/analog in the table,
    /// "-" an unset bound, and lines holding the comment mark are skipped.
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
    }
}
