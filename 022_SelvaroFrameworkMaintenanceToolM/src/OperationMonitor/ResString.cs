namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// Strings of the operation-monitor jobs (real-time text output, OC LEV monitor, refrigerant
    /// circuit rows).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; the members are those OcLevOperation, RcDispModel and
    /// RealtimeTextConvert read. The real-time text file is a comma-separated Shift-JIS file named
    /// by its start time; the monitor item codes, the circuit row names and the settings file
    /// name of the checkout are not there and are left without text.
    /// </remarks>
    public static class ResString
    {
        public const string TextConvert_delimiter = ",";
        public const string TextConvert_CSVEncord = "shift_jis";
        public const string TextConvert_Format_Hms = "HH:mm:ss";
        public const string TextConvert_Format_FileName = "yyyyMMdd_HHmmss";
        public const string TextConvert_FileName_Realtime = "_Realtime.csv";
        public static readonly string Setting_CsvName_RealtimeTextConvert;
        public static readonly string MonitorCommand_CompFrequency;
        public static readonly string MonitorCommand_OutdoorLev01;
        public static readonly string MonitorCommand_OutdoorLev02;
        public static readonly string MonitorCommand_OutdoorLev03;
        public static readonly string MonitorCommand_OutdoorLev04;
        public static readonly string MonitorCommand_OutdoorLev05;
        public static readonly string MonitorCommand_OutdoorLev06;
        public static readonly string MonitorCommand_OutdoorLev07;
        public static readonly string MonitorCommand_OutdoorLev08;
        public static readonly string MonitorCommand_OutdoorLev09;
        public static readonly string MonitorCommand_OutdoorLev10;
        public static readonly string MonitorCommand_OutdoorLev11;
        public static readonly string MonitorCommand_OutdoorLevChangeCondManual;
        public static readonly string MonitorCommand_OutdoorLevChangeCondAuto;
        public static readonly string RefCircuit_String002;
        public static readonly string RefCircuit_String003;
        public static readonly string RefCircuit_String006;
        public static readonly string RefCircuit_String008;
        public static readonly string RefCircuit_String009;
        public static readonly string RefCircuit_String010;
        public static readonly string Communication_String003;
    }
}
