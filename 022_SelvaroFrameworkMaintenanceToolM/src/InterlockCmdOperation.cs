// The command codes of the interlock operations that MNetInterlockOperationCmdModel reads and shows.
// The checkout lacks this class. The character positions and lengths inside the command are those
// its twin InterlockOperationCmdModel reads (fields of two hex digits from position 4, the lossnay
// field at 8, capacity save at 6, the temperature as four digits).
// The HD/CM codes, operand codes, their texts and the hex prefix are hidden text in that twin (tv
// accessors) and are not in the checkout: each string constant holds only its own name, a marker
// that no command contains, so a real command parses as None and shows the NULL marker.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public static class InterlockCmdOperation
    {
        public const int MNET_CHARG_HEX_LENGTH = 2;
        public const int MNET_CHARG_HEX_LENGTH2 = 4;
        public const int MNET_CHARG_DCOUTPUT_CH1_ADDR_DIGT = 4;
        public const int MNET_CHARG_ONOFF_OPE_ADDR_DIGT = 4;
        public const int MNET_CHARG_ONOFF_LOSSNAY_ADDR_DIGT = 8;
        public const int MNET_CHARG_RUNMODE_ADDR_DIGT = 4;
        public const int MNET_CHARG_TEMP_ADDR_DIGT = 4;
        public const int MNET_CHARG_CAPASAVE_ADDR_DIGT = 6;
        public const int MNET_CHARG_FUNSPEED_ADDR_DIGT = 4;

        public const string MNET_CHARG_HEX_HEADER = nameof(MNET_CHARG_HEX_HEADER);
        public const string MNET_CHARG_DCOUTPUT_CH1_STR = nameof(MNET_CHARG_DCOUTPUT_CH1_STR);

        public const string MNET_CMD_DCOUTPUT_HD_CM = nameof(MNET_CMD_DCOUTPUT_HD_CM);
        public const string MNET_CMD_ONOFF_HD_CM = nameof(MNET_CMD_ONOFF_HD_CM);
        public const string MNET_CMD_RUNMODE_HD_CM = nameof(MNET_CMD_RUNMODE_HD_CM);
        public const string MNET_CMD_TEMPERATURE_HD_CM = nameof(MNET_CMD_TEMPERATURE_HD_CM);
        public const string MNET_CMD_CAPACITYSAVE_HD_CM = nameof(MNET_CMD_CAPACITYSAVE_HD_CM);
        public const string MNET_CMD_FANSOPEED_HD_CM = nameof(MNET_CMD_FANSOPEED_HD_CM);

        public const string MNET_OPCMD_NULL = nameof(MNET_OPCMD_NULL);
        public const string MNET_OPCMD_DCOUTPUT_SELF_SYUDOU = nameof(MNET_OPCMD_DCOUTPUT_SELF_SYUDOU);
        public const string MNET_OPCMD_DCOUTPUT_SELF_SETTENAI = nameof(MNET_OPCMD_DCOUTPUT_SELF_SETTENAI);
        public const string MNET_OPCMD_DCOUTPUT_SELF_NULL = nameof(MNET_OPCMD_DCOUTPUT_SELF_NULL);
        public const string MNET_OPCMD_DCOUTPUT_NULL = nameof(MNET_OPCMD_DCOUTPUT_NULL);
        public const string MNET_OPCMD_DCOUTPUT_DELIMIT = nameof(MNET_OPCMD_DCOUTPUT_DELIMIT);
        public const string MNET_OPCMD_ONOFF_OPE_STOP = nameof(MNET_OPCMD_ONOFF_OPE_STOP);
        public const string MNET_OPCMD_ONOFF_OPE_OPERATION = nameof(MNET_OPCMD_ONOFF_OPE_OPERATION);
        public const string MNET_OPCMD_ONOFF_OPE_TESTRUN = nameof(MNET_OPCMD_ONOFF_OPE_TESTRUN);
        public const string MNET_OPCMD_ONOFF_OPE_NULL = nameof(MNET_OPCMD_ONOFF_OPE_NULL);
        public const string MNET_OPCMD_ONOFF_OPE_DELIMIT = nameof(MNET_OPCMD_ONOFF_OPE_DELIMIT);
        public const string MNET_OPCMD_ONOFF_LOSSNAY_SYUDOU = nameof(MNET_OPCMD_ONOFF_LOSSNAY_SYUDOU);
        public const string MNET_OPCMD_ONOFF_LOSSNAY_NOWLOW = nameof(MNET_OPCMD_ONOFF_LOSSNAY_NOWLOW);
        public const string MNET_OPCMD_ONOFF_LOSSNAY_NOWHIGH = nameof(MNET_OPCMD_ONOFF_LOSSNAY_NOWHIGH);
        public const string MNET_OPCMD_ONOFF_LOSSNAY_NULL = nameof(MNET_OPCMD_ONOFF_LOSSNAY_NULL);
        public const string MNET_OPCMD_RUNMODE_HEAT = nameof(MNET_OPCMD_RUNMODE_HEAT);
        public const string MNET_OPCMD_RUNMODE_COOL = nameof(MNET_OPCMD_RUNMODE_COOL);
        public const string MNET_OPCMD_RUNMODE_FAN = nameof(MNET_OPCMD_RUNMODE_FAN);
        public const string MNET_OPCMD_RUNMODE_DRY = nameof(MNET_OPCMD_RUNMODE_DRY);
        public const string MNET_OPCMD_RUNMODE_VENTILATION = nameof(MNET_OPCMD_RUNMODE_VENTILATION);
        public const string MNET_OPCMD_RUNMODE_AUTO = nameof(MNET_OPCMD_RUNMODE_AUTO);
        public const string MNET_OPCMD_RUNMODE_NULL = nameof(MNET_OPCMD_RUNMODE_NULL);
        public const string MNET_OPCMD_TEMPALATURE_FORMAT = nameof(MNET_OPCMD_TEMPALATURE_FORMAT);
        public const string MNET_OPCMD_FUNSPEED_HIGH = nameof(MNET_OPCMD_FUNSPEED_HIGH);
        public const string MNET_OPCMD_FUNSPEED_MID_H = nameof(MNET_OPCMD_FUNSPEED_MID_H);
        public const string MNET_OPCMD_FUNSPEED_MID_L = nameof(MNET_OPCMD_FUNSPEED_MID_L);
        public const string MNET_OPCMD_FUNSPEED_LOW = nameof(MNET_OPCMD_FUNSPEED_LOW);
        public const string MNET_OPCMD_FUNSPEED_NULL = nameof(MNET_OPCMD_FUNSPEED_NULL);
    }
}
