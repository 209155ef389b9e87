using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-text accessors CompMonitorRecord reads for the empty reset time and total times.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class and its text table: the accessors are declared without text
    /// and fail as the table accessors do when their slice is absent.
    /// </remarks>
    internal static class ztFrame
    {
        internal static string dnU() => throw new ArgumentOutOfRangeException(nameof(dnU));
        internal static string keU() => throw new ArgumentOutOfRangeException(nameof(keU));
    }
}
