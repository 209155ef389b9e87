namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    internal sealed partial class tv
    {
        // Named values CsvReader/CsvWriter read through this class; no tv file declares them, and
        // their text is not in the checkout, so each fails as the missing accessors do.
        internal static int COMMUNICATION_CODE_PAGE => int.Parse(NotInTable());
        internal static string COMMUNICATION_CR_LF => NotInTable();
        internal static string COMMUNICATION_LF => NotInTable();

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

        // Accessors G50MailToDb and G50UnitInfoList call that no tv file declares; their slices
        // of the table are not in the checkout.
        internal static string elt() => NotInTable();
        internal static string eyn() => NotInTable();
        internal static string gbl() => NotInTable();
        internal static string gze() => NotInTable();
        internal static string gzf() => NotInTable();
        internal static string gzg() => NotInTable();
        internal static string gzh() => NotInTable();
        internal static string gzi() => NotInTable();
        internal static string gzj() => NotInTable();
        internal static string gzk() => NotInTable();
        internal static string gzl() => NotInTable();
        internal static string gzm() => NotInTable();
        internal static string gzn() => NotInTable();
        internal static string gzo() => NotInTable();
        internal static string gzp() => NotInTable();
        internal static string gzq() => NotInTable();
        internal static string gzr() => NotInTable();
        internal static string gzs() => NotInTable();
        internal static string gzt() => NotInTable();

        // Named texts CustomerSetting, EditMonitorDataInformation and ErrorReportBulletinHistory read
        // (qualified there as Mnet.X); their text is not in the checkout.
        internal static string CONTENTS => NotInTable();
        internal static string CTR_QOT => NotInTable();
        internal static string D2 => NotInTable();
        internal static string D3 => NotInTable();
        internal static string D4 => NotInTable();
        internal static string DATE_24_FORMAT => NotInTable();
        internal static string D_YYYY_MM_DD_HH_NN_SS => NotInTable();
        internal static string EC_CTRL_BGN => NotInTable();
        internal static string EC_CTRL_END => NotInTable();
        internal static string EC_MAIN_BGN => NotInTable();
        internal static string EC_MAIN_END => NotInTable();
        internal static string ERROR => NotInTable();
        internal static string ERROR_CD => NotInTable();
        internal static string ERROR_CD_FILE => NotInTable();
        internal static string ERROR_CD_FILE_G10 => NotInTable();
        internal static string ERROR_END => NotInTable();
        internal static string KIND => NotInTable();
        internal static string MON_DATE => NotInTable();
        internal static string NO_CONNECT => NotInTable();
        internal static string OUTPUT_ERROR => NotInTable();
        internal static string SEMICORON => NotInTable();
        internal static string SERIAL_ADDR => NotInTable();
        internal static string SITE => NotInTable();
        internal static string TONE_NO => NotInTable();
        internal static string YYYY_FORMAT => NotInTable();
        internal static string YYYY_MM_DD => NotInTable();

        // Named texts and codes ConnectionInfoMonitor and DateTimeSetting read; not in the checkout.
        internal static string COMMUNICATION_UNIT_DELIMITER => NotInTable();
        internal static string COMMUNICATION_BLANK => NotInTable();
        internal static string COMMUNICATION_SEMICOLON => NotInTable();
        internal static string COMMUNICATION_RADIX_DECIMAL => NotInTable();
        internal static string COMMUNICATION_CLOCK_RESPONSE => NotInTable();
        internal static string COMMUNICATION_OC_DST_CHK_HEADER => NotInTable();
        internal static int COMMUNICATION_OC_DST_CHECK_MASK => int.Parse(NotInTable());
        internal static int COMMUNICATION_DATA_OFF => int.Parse(NotInTable());

        // Named number formats MainFormLib and MainDisplayString show values with (qualified there
        // as Mnet.X); their text is not in the checkout.
        internal static string HEX_FORMAT => NotInTable();
        internal static string F1_FORMAT => NotInTable();
        internal static string NO_FORMAT => NotInTable();

        // Section and key of the stabilisation wait time SettingManager reads; not in the checkout.
        internal static string STABILIZATION_WAIT_TIME_SECTION => NotInTable();
        internal static string STABILIZATION_WAIT_TIME_KEY => NotInTable();

        // AHC I/O setting table file name and the line-break mark in its names (MainteToolNetLibrary
        // hands them to AHCIOSettingTable); not in the checkout.
        internal static string CNA_IO_SETTING_TABLE => NotInTable();
        internal static string NL_SIGNAL => NotInTable();
    }
}
