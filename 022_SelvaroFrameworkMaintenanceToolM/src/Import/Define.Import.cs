namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static partial class Define
    {
        // Names RMIFileAnalysis sorts the files of an RMI archive by, and the values it writes for an
        // imported monitor. The checkout lacks them: the file-type codes (the part of a file name
        // before its first '.', compared upper-cased, the info and result types by prefix) and the
        // section names are chosen distinct, so no type is the prefix of another; the two reply
        // codes are distinct four-digit hex; the monitor name prefix and data type say what they hold.
        public const string DEFINE_HD_MONITOR_INFO = "MI";
        public const string DEFINE_HD_OPERATION_DATA = "OD";
        public const string DEFINE_HD_UNIT_MODEL_INFO = "UM";
        public const string DEFINE_HD_UNIT_MODEL_RES_INFO = "UR";
        public const string DEFINE_SEND_FILE = "SEND";
        public const string DEFINE_RECV_FILE = "RECV";
        public const string DEFINE_NAME_FILE = "NAME";
        public const string DEFINE_INFO_FILE = "INFO";
        public const string DEFINE_MON_COMMAND_NO = "0E00";
        public const string DEFINE_KOSINENZ_COMMAND_NO = "0E01";
        public const string DEFINE_MONITOR_NAME = "RMI_";
        public const string IMPORTED_DATA_MONITOR_NUMBER = "1";
        public const string BSC1_BSC2_BCAST_COMMAND_RESET = nameof(BSC1_BSC2_BCAST_COMMAND_RESET);
    }
}
