namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Literals TrsDispDataMethod (its only caller) converts monitor data with. The class is not in the
    /// checkout; every value is chosen to fit the way the converters use it:
    /// SIGN_PLUSMINUS prefixes raw hex text for Conversion.Val, so it is the hex prefix; the invalid and
    /// timer codes are the hex words the converters blank or show as over-range (the all-ones word is
    /// the 65535 timer, as the converters' remarks say); formats are .NET/VB format patterns.
    /// The display labels (bit, status, source and unload-reason labels) are not in the checkout:
    /// each shows its own name, so every label stays distinct.
    /// </summary>
    internal static class MnetConst
    {
        // prefixes, signs and formats
        internal const string SIGN_PLUSMINUS = "&H";
        internal const string HEX_PREFIX_LONG = "&H";
        internal const string FORMAT_HEX_VALUE = "&H{0}";
        internal const string SIGN_PLUS = "+";
        internal const string SIGN_MINUS = "-";
        internal const string SIGN_SPACE = " ";
        internal const string SIGN_STAR = "*";
        internal const string FORMAT_SIGN_VALUE = "{0}{1}";
        internal const string FORMAT_DIGIT = "0";
        internal const string FORMAT_SIGNED = "0";
        internal const string FORMAT_HEX = "X2";
        internal const string FORMAT_DECIMAL_1 = "0.0";
        internal const string FORMAT_DECIMAL_2 = "0.00";
        internal const string FORMAT_PAD = "   ";
        internal const string FORMAT_4_STAR = "****";
        internal const string FORMAT_5STR_STAR = "*****";
        internal const string TIME_PAD = "0000";
        internal const string TIME_SEPARATOR = ":";
        internal const string PATTERN_NUMERIC = "^[0-9]+$";
        internal const string PATTERN_INVALID = "^F+$";
        internal const string DISPLAYTYPE_FLAG_OFF = "0";
        internal const string DISPLAYTYPE_FLAG_ON = "1";
        internal const string DISP_NO_DATA = "-";
        internal const string DISP_OVER = "OVER";

        // codes
        internal const string DATA_INVALID_CODE = "FF";
        internal const string TIMER_65535S = "FFFF";
        internal const string THERMAL_SETTING_INVALID_HIGH_HIGH = "7FFF";
        internal const string THERMAL_SETTING_INVALID_HIGH_LOW = "8000";
        internal const string PRESSURE_INVALID_HIGH_HIGH = "7FFF";
        internal const string PRESSURE_INVALID_HIGH_LOW = "8000";
        internal const string CONNECTSTATUS_CONNECTED_UNABLE_CTL = "FFFE";
        internal const string CONNECTSTATUS_INVALID = "FFFD";
        internal const string DATE_TIME_YEAR_MONTH = "00";
        internal const string TIMER_23 = "23";
        internal const string VESSEL_NO_ACTIVE = "01";
        // The logic data is shown as its bits, MSB first (pattern 60).
        internal const string LOGIC_DATA_PATTERN = "60";

        // labels
        internal const string BIT_LABEL_0 = "0";
        internal const string BIT_LABEL_1 = "1";
        internal const string BIT_LABEL_2 = "2";
        internal const string BIT_LABEL_3 = "3";
        internal const string BIT_LABEL_4 = "4";
        internal const string BIT_LABEL_5 = "5";
        internal const string BIT_LABEL_6 = "6";
        internal const string BIT_LABEL_7 = "7";
        internal const string OPTION_LABEL = "OPTION";
        internal const string STATUS_LABEL_A = "A";
        internal const string STATUS_LABEL_B = "B";
        internal const string STATUS_LABEL_C = "C";
        internal const string STATUS_LABEL_D = "D";
        internal const string STATUS_LABEL_E = "E";
        internal const string STATUS_LABEL_F = "F";
        internal const string STATUS_LABEL_G = "G";
        internal const string STATUS_LABEL_H = "H";
        internal const string STATUS_LABEL_I = "I";
        internal const string STATUS_LABEL_J = "J";
        internal const string STATUS_LABEL_K = "K";
        internal const string STATUS_LABEL_L = "L";
        internal const string STATUS_LABEL_M = "M";
        internal const string STATUS_LABEL_N = "N";
        internal const string STATUS_LABEL_O = "O";
        internal const string DATATYPE_MC_CENTRAL = "CENTRAL";
        internal const string DATATYPE_MC_WIRELESS = "WIRELESS";
        internal const string DATATYPE_MC_PC = "PC";
        internal const string DATATYPE_MC_BM = "BM";
        internal const string DATATYPE_MC_BM_MASTER = "BM_MASTER";
        internal const string DATATYPE_MC_X1 = "X1";
        internal const string DATATYPE_MC_OPTION_FLF = "OPTION_FLF";
        internal const string DATATYPE_MC_OPTION_FILTER = "OPTION_FILTER";
        internal const string UNLOAD_INVERTER = "INVERTER";
        internal const string UNLOAD_STORE_HEATING_APP = "STORE_HEATING_APP";
        internal const string UNLOAD_INDOOR_TIME = "INDOOR_TIME";
        internal const string UNLOAD_INDOOR_STEP = "INDOOR_STEP";
        internal const string UNLOAD_EQUIPMENT_TIME = "EQUIPMENT_TIME";
        internal const string UNLOAD_EQUIPMENT_STEP = "EQUIPMENT_STEP";
        internal const string UNLOAD_LIQUID_HIGHPRESS = "LIQUID_HIGHPRESS";
    }

    /// <summary>
    /// Separator literal TrsDispDataMethod builds its number formats with (not in the checkout).
    /// </summary>
    internal static class String_Define
    {
        internal const string POINT = ".";
    }
}
