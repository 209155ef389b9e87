/*
 * Holds a control mode and an error-suspension flag, with no logic.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class OCControlMode
    {
        public eControlMode CtrlMode { get; set; }
        public bool IsErrorSuspend { get; set; }
    }
}
