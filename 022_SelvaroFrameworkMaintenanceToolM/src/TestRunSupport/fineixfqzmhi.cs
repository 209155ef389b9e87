using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    /// <summary>
    /// Hidden-string accessors the chart data reads (a unit name and a time format). The class and its
    /// table are not in the checkout: each accessor fails the way one does when its slice is absent.
    /// </summary>
    internal static class fineixfqzmhi
    {
        private static object NotInTable()
        {
            throw new ArgumentOutOfRangeException(nameof(fineixfqzmhi));
        }

        internal static object duvsv1 => NotInTable();
        internal static object fifithraj => NotInTable();
    }
}
