namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Log lines and labels OpenDBConvert formats while it builds the open database. Declared nowhere
    /// in the checkout and their text is not in it: as with MessageManager, each holds its own name.
    /// </summary>
    internal static class MessageString
    {
        internal const string ST00012 = nameof(ST00012);
        internal const string ST00013 = nameof(ST00013);
        internal const string ST00022 = nameof(ST00022);
        internal const string ST00024 = nameof(ST00024);
        internal const string ST00025 = nameof(ST00025);
        internal const string ST00026 = nameof(ST00026);
    }
}
