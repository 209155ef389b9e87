namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Log messages MonitorCommandAnalyzer writes. Declared nowhere in the checkout and its text is
    /// not in it: as with MessageManager, each message holds its own name.
    /// </summary>
    internal static class Logger
    {
        internal static class ErrorMsg
        {
            internal const string InternalPgmError = nameof(InternalPgmError);
        }
    }
}
