namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Reply codes shared by the monitors (IndividualMonitorBase compares a whole reply with FFF04,
    /// the reply of a unit that does not support the request). Declared nowhere in the checkout.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The unsupported reply. Its text is not in the checkout: chosen as the field's own name,
        /// five characters, which no reply frame (whole hex bytes) can equal, so a real reply is
        /// never taken for it.
        /// </summary>
        public const string FFF04 = nameof(FFF04);

        // Terms of the operation-data file EcoCuteOperationDataDownloadLib writes. The checkout does
        // not give them; chosen from their uses: a tab-separated Shift-JIS text file (as the other
        // downloads' files) named with the time of the download (the date format of the Download
        // file names), versions "major.minor", a record's date and time in two columns.
        public const string FILE_SEPARATORE_TAB = "\t";
        public const string SW_TMP_DOWNLOAD_FILE_01 = "yyyyMMdd_HHmm";
        public const string SW_TMP_DOWNLOAD_FILE_06 = "OperationData_{0}.txt";
        public const string SW_TMP_DOWNLOAD_FILE_10 = "shift_jis";
        public const string SW_TMP_DOWNLOAD_FILE_11 = "{0}.{1}";
        public const string SW_TMP_FILE_07 = "yyyy/MM/dd";
        public const string SW_TMP_FILE_04 = "HH:mm";
        /// <summary>
        /// Header of an operation-data reply for one monitor target command ({0}: its OP string):
        /// the reply code and OP1 echoing the command. MonitorCommandAnalyzer.CreateMonDataDsp reads
        /// an item RxPos2 bytes from the header's last byte, so a data start point n (1-based, as the
        /// data identification reply gives it) reads OP n of the reply.
        /// </summary>
        public const string SW_TMP_DOWNLOAD_FILE_07 = MaintenanceTool.MtNetLibrary.Command.MnetRecieveCommands.OperationDataMonitorRes + "{0}";
    }
}
