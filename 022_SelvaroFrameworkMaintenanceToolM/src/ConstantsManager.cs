namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// File names, command codes and the encoding SettingStep25 (standard function setting) uses. The
    /// class is not in the checkout; values are chosen to fit SettingStep25:
    /// - requests are HD+CM codes in a range no other request or reply of the checkout uses (03xx), and
    ///   each reply code is its request code + 0x80, the rule the Command tables follow; the reply's
    ///   result byte is "00" when normal;
    /// - the FST tables and their index lie in a folder below the program's, the default table keeps
    ///   the name SettingStep25 gives it (Default.FST); monitor output goes to the monitor data folder.
    /// </summary>
    internal static class ConstantsManager
    {
        internal static class FileName
        {
            internal const string MonitorDataFilePathBase = "MonitorData\\";
            internal const string MonitorAddressDataFilePathBase = "MonitorData\\FuncSet\\";
            internal const string FUNCSET_INDEX = MonitorAddressDataFilePathBase + "FuncSetIndex.dat";
            internal const string FUNCSET_DEFAULT = MonitorAddressDataFilePathBase + "Default.FST";
        }

        internal static class Command
        {
            internal const string MONITOR_UNITFUNCTION = "0340";
            internal const string MONITOR_UNITFUNCTION_ACK = "03C0";
            internal const string MONITOR_UNITFUNCVALUE = "0341";
            internal const string MONITOR_UNITFUNCVALUE_ACK = "03C1";
            internal const string MONITOR_UNITFUNCVALUE_NEW = "0342";
            internal const string MONITOR_UNITFUNCVALUE_NEW_ACK = "03C2";
            internal const string SETTING_UNITFUNCVALUE = "0301";
            internal const string SETTING_UNITFUNCVALUE_ACK = "0381";
            internal const string SETTING_UNITFUNCVALUE_NEW = "0302";
            internal const string SETTING_UNITFUNCVALUE_NEW_ACK = "0382";
            internal const string RES_NORMAL = "00";
        }

        internal static class EncodingName
        {
            internal const string SHIFT_JIS = "shift_jis";
        }
    }
}
