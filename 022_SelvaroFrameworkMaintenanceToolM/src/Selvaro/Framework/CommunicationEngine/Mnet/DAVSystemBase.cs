using System;

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Hidden-string accessors for the monitor thread's log lines. The class and its table are
    /// not in the checkout: each accessor fails as a tv accessor does when its slice is absent.
    /// </summary>
    internal static class DAVSystemBase
    {
        private static string NotInTable()
        {
            throw new ArgumentOutOfRangeException(nameof(DAVSystemBase));
        }

        internal static string tu() => NotInTable();

        internal static string tv() => NotInTable();

        internal static string dax() => NotInTable();

        internal static string day() => NotInTable();

        internal static string daz() => NotInTable();

        internal static string dba() => NotInTable();
    }
}
