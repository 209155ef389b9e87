namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    internal sealed partial class tv
    {
        // Named constants CsvReader/CsvWriter read through this class; no tv file declares them.
        // They are not slices of the table: the code page is Shift-JIS, as the engine's other
        // text files, and the reader turns CR LF into LF before it splits rows on '\n'.
        internal const int COMMUNICATION_CODE_PAGE = 932;
        internal const string COMMUNICATION_CR_LF = "\r\n";
        internal const string COMMUNICATION_LF = "\n";

        // Registry key and value names and patterns ComPorts reads through this class. They are text
        // of the table, which is not in the checkout, so each fails as the missing accessors do.
        internal static string COMMUNICATION_SERIALCOMM => NotInTable();
        internal static string COMMUNICATION_USB_DESCRIPTION => NotInTable();
        internal static string COMMUNICATION_NUMBER_FORMAT => NotInTable();
        internal static string DELETION => NotInTable();
        internal static string COMMUNICATION_USB_MON_PARENT => NotInTable();
        internal static string COMMUNICATION_USB_PARAMETERS => NotInTable();
        internal static string COMMUNICATION_TYPE_REG_MATH_TARGET => NotInTable();
        internal static string COMMUNICATION_SERIAL_KEY => NotInTable();
        internal static string COMMUNICATION_NAME => NotInTable();
        internal static string COMMUNICATION_DEVICE_DESCRIPTION => NotInTable();
    }
}
