using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Hidden-string accessors that MnetCommandsAnalyzer.Mnet reads as K24.ABT.HDXZT.xxx. The class
    /// and its table are not in the checkout: each accessor is declared without its text and fails
    /// the way the tv accessors do when their slice is absent.
    /// </summary>
    internal static class K24
    {
        internal static class ABT
        {
            internal static class HDXZT
            {
                private static string NotInTable()
                {
                    throw new ArgumentOutOfRangeException(nameof(HDXZT));
                }

                internal static string vkb => NotInTable();
                internal static string vkd => NotInTable();
                internal static string vkf => NotInTable();
                internal static string vkh => NotInTable();
                internal static string vkl => NotInTable();
                internal static string vkm => NotInTable();
                internal static string vkn => NotInTable();
                internal static string vko => NotInTable();
                internal static string vku => NotInTable();
            }
        }
    }
}
