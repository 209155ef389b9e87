/*
 * Extension that logs a diagnostic line as funcName[address] followed by the formatted text:
 * DiagLog("Check", 5, "n={0}", 2) writes "Check[5] n=2".
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    internal static class ProcessLog
    {
        public static void DiagLog(this ILogOutput log, string funcName, int address, string format, params object[] param)
        {
            log.OutputLog($"{funcName}[{address}] {string.Format(format, param)}");
        }
    }
}
