namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// Fixed values of the AHC initial-setting file that AHCFileManager writes and reads.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; the members are those AHCFileManager uses, with values chosen
    /// so that the file SaveAHCInitializeSettingFile writes is read back by
    /// LoadAHCInitializeSettingFile: a "[Section]" line per section, then a column-name line that
    /// starts with the comment mark ' (BralefenFile.GetReadLine skips lines holding it when given a
    /// non-empty skip text, EmptyString here), then comma-separated rows. A port in standby
    /// (NOT_EXIST) is written as not used (NOT_USE), the codes AHCCommon and AHCMonitor give.
    /// </remarks>
    public static class NetFactory
    {
        public const string ShiftJIS = "shift_jis";
        public const string EmptyString = "'";
        public const string SettingFileSectionKayID = "[{0}]";
        public const string SettingFileSectionJudge = @"^\[(?<section>\w+)\]$";
        public const string SettingFileSectionNameKey = "section";
        public const string RemoteAddress = "'Address";
        public const string DIAISetting = "'Port,AI";
        public const string FuncComma = "'Function,Use";
        public const string ExPopModuleSetting = "'ExpandModule";
        public const string SensorSetting = "'IONo,Address";
        public const string OperationStateSetting = "'IONo,AndOrDisp,AndOr,Contents,Address";
        public const string Operationsetting = "'IONo,PortNumber,Address";
        public const string Item1 = "{0}";
        public const string Item2 = "{0},{1}";
        public const string TreeItem = "{0},{1},{2}";
        public const string Item5 = "{0},{1},{2},{3},{4}";
        public const string Address = "{0},";
        public const int PortStandby = AHCCommon.NOT_EXIST;
        public const int InvalidFuncCode = AHCCommon.NOT_USE;
    }
}
