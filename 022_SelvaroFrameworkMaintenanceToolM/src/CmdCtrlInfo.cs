// The operands LevDiagnosis sends with its drive-mode, drive and fan settings, and the run-mode
// texts it compares the indoor units' monitored mode with. The class is not in the checkout and
// nothing in it tells these codes or texts: each holds its own name, so no unit matches them and a
// command built with them is not one the unit knows.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class CmdCtrlInfo
    {
        internal const string CMD_COOL_OPERATION = nameof(CMD_COOL_OPERATION);
        internal const string CMD_OPERATION = nameof(CMD_OPERATION);
        internal const string CMD_SET_AUTO = nameof(CMD_SET_AUTO);
        internal const string FORCE_STOP_DRIVE_MODE = nameof(FORCE_STOP_DRIVE_MODE);
        internal const string FORCE_WORK_DRIVE_MODE = nameof(FORCE_WORK_DRIVE_MODE);
        internal const string LEV_MON_MODE_COOL = nameof(LEV_MON_MODE_COOL);
        internal const string LEV_MON_MODE_HEAT = nameof(LEV_MON_MODE_HEAT);
    }
}
