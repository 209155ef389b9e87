using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string accessors that ZipFileExtractor, MonitorTableExtractor and RefCircuitFilesExtractor
    /// read (archive name encoding, folder and file names, patterns). The class and its byte table are
    /// not in the checkout: the table is declared empty, so each accessor throws
    /// ArgumentOutOfRangeException the way the tv accessors do, instead of returning text.
    /// </summary>
    internal static class IntelligentMonitoringConstant
    {
        private static readonly object tbl = new byte[0];

        private static readonly object enc = Encoding.UTF8;

        private static object NotInTable()
        {
            return ((Encoding)enc).GetString((byte[])tbl, 0, 1);
        }

        internal static object cto() => NotInTable();
        internal static object elv() => NotInTable();
        internal static object gxg() => NotInTable();
        internal static object gxh() => NotInTable();
        internal static object gxi() => NotInTable();
        internal static object gxj() => NotInTable();
        internal static object gxk() => NotInTable();
        internal static object gxl() => NotInTable();
        internal static object gxm() => NotInTable();
        internal static object gxn() => NotInTable();
        internal static object gxo() => NotInTable();
        internal static object gxp() => NotInTable();
        internal static object gxq() => NotInTable();
    }
}
