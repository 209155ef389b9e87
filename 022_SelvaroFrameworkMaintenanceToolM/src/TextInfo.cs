// Texts and formats the LEV diagnosis (LevDiagnosis) shows, and the monitor item names it reads
// the indoor units' values by. The class is not in the checkout. Given by the callers: a blank is
// empty, an aborted row is marked with a star, the address is shown in three digits, the start
// delay is taken from a five-digit number, the rest time is minutes and seconds. The messages,
// captions, result labels and the monitor item names (which have to match the item names of the
// monitor tables, also not in the checkout) are nowhere: each holds its own name.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class TextInfo
    {
        internal const string CM_FIVE_DIGITS = "00000";
        internal const string CM_IC_NOW3 = "000";
        internal const string LD_BLANK = "";
        internal const string LD_CHAR_STAR = "*";
        internal const string LD_REST_TIME = nameof(LD_REST_TIME) + " {0}:{1:00}";
        internal const string LD_COND_NG = nameof(LD_COND_NG);
        internal const string LD_COND_OK = nameof(LD_COND_OK);
        internal const string LD_COND_RUN = nameof(LD_COND_RUN);
        internal const string LD_COND_STOP = nameof(LD_COND_STOP);
        internal const string LD_DO_GROUP_A01 = nameof(LD_DO_GROUP_A01);
        internal const string LD_DO_GROUP_A02 = nameof(LD_DO_GROUP_A02);
        internal const string LD_DO_GROUP_A03 = nameof(LD_DO_GROUP_A03);
        internal const string LD_DO_GROUP_B01 = nameof(LD_DO_GROUP_B01);
        internal const string LD_DO_GROUP_B02 = nameof(LD_DO_GROUP_B02);
        internal const string LD_DO_GROUP_B03 = nameof(LD_DO_GROUP_B03);
        internal const string LD_ERR_MSG_01 = nameof(LD_ERR_MSG_01);
        internal const string LD_ERR_MSG_07 = nameof(LD_ERR_MSG_07);
        internal const string LD_HYPHENS = nameof(LD_HYPHENS);
        internal const string LD_HYPHENS_ROW = nameof(LD_HYPHENS_ROW);
        internal const string LD_OP_FINISH_MSG = nameof(LD_OP_FINISH_MSG);
        internal const string LD_RESULT_ABORT = nameof(LD_RESULT_ABORT);
        internal const string LD_RESULT_NA = nameof(LD_RESULT_NA);
        internal const string LD_RESULT_REVERSE = nameof(LD_RESULT_REVERSE);
        internal const string MON_ITEM_NAME_INCONDENSER = nameof(MON_ITEM_NAME_INCONDENSER);
        internal const string MON_ITEM_NAME_OC_DISPLAY_MONITOR1 = nameof(MON_ITEM_NAME_OC_DISPLAY_MONITOR1);
        internal const string MON_ITEM_NAME_SUCTIONSUPERHEAT = nameof(MON_ITEM_NAME_SUCTIONSUPERHEAT);
        internal const string MON_ITEM_NAME_UNIT_CONTROL = nameof(MON_ITEM_NAME_UNIT_CONTROL);
        internal const string MON_ITEM_NAME_UNIT_STATE = nameof(MON_ITEM_NAME_UNIT_STATE);
    }
}
