namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Commissioning
{
    public partial class CommissioningHVRFR2Lib
    {
        // Constants the commissioning code reads and the checkout lacks. Formats, separator and
        // extension are written from how the code uses them (addresses as three digits, error codes
        // as four hex digits, one CSV record a line); folder, file and header names say what each
        // holds; the "smart server has no such unit" operand is not in the checkout, "00" is chosen.
        private const string MT_SERVERLESS_MON_SMARTHEAT_NOT_EXIST = "00";
        private const string PATH_CONFIG_FILE1 = "Commissioning";
        private const string PATH_CONFIG_FILE2 = "Commissioning";
        private const string FILE_CONFIG_FILE_350 = "CommissioningConfig350.ini";
        private const string FILE_CONFIG_FILE_500 = "CommissioningConfig500.ini";
        private const string PATH_COMMISSIONING_LOG = "CommissioningLog";
        private const string FORMAT_DATETIME_FILENAME = "yyyyMMddHHmmss";
        private const string FORMAT_DATETIME2 = "yyyy/MM/dd HH:mm:ss";
        private const string EXTENSION_CSV = ".csv";
        private const string COMMA = ",";
        private const string FORMAT_ADDRESS = "000";
        private const string FORMAT_HEX4 = "X4";
        private const string FORMAT_INT = "0";
        private const string CSV_HEADER_TIME1 = nameof(CSV_HEADER_TIME1);
        private const string CSV_HEADER_TIME = nameof(CSV_HEADER_TIME);
        private const string CSV_HEADER_ERROR_CODE = nameof(CSV_HEADER_ERROR_CODE);
        private const string CSV_HEADER_ERROR_DETAIL = nameof(CSV_HEADER_ERROR_DETAIL);
        private const string CSV_HEADER_ERROR_ADDRESS = nameof(CSV_HEADER_ERROR_ADDRESS);
        private const string MT_COMMISSIONING_TXT_8 = nameof(MT_COMMISSIONING_TXT_8);
        private const string MT_COMMISSIONING_TXT_9 = nameof(MT_COMMISSIONING_TXT_9);
    }
}
