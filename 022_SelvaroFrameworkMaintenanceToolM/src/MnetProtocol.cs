using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Codes and texts of the M-NET replies (FunctionBackup, LimitAlarmHistory).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class. Nothing in it tells the result code of a successful setting
    /// reply, the time-out text or the value formats, so each member is declared without its text
    /// and fails when read: the jobs that need them stop there.
    /// </remarks>
    internal static class MnetProtocol
    {
        internal static string Result_OK => throw new InvalidOperationException(nameof(Result_OK));
        internal static string CommandTimeOutErr => throw new InvalidOperationException(nameof(CommandTimeOutErr));
        internal static string TemperatureFormat => throw new InvalidOperationException(nameof(TemperatureFormat));
        internal static string HumidityFormat => throw new InvalidOperationException(nameof(HumidityFormat));
    }
}
