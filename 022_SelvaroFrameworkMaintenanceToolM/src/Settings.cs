using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string accessors TextConvert reads (formats, separators, encodings and file names of the
    /// text export). The class and its byte table are not in the checkout: the table is declared empty,
    /// so each accessor throws ArgumentOutOfRangeException the way the tv accessors do, instead of
    /// returning text.
    /// </summary>
    internal static class Settings
    {
        private static readonly object tbl = new byte[0];

        private static readonly object enc = Encoding.UTF8;

        private static string NotInTable()
        {
            return ((Encoding)enc).GetString((byte[])tbl, 0, 1);
        }

        internal static string aoo() => NotInTable();
        internal static string aoq() => NotInTable();
        internal static string aoy() => NotInTable();
        internal static string dhb() => NotInTable();
        internal static string evc() => NotInTable();
        internal static string lzc() => NotInTable();
        internal static string mhh() => NotInTable();
        internal static string mlv() => NotInTable();
        internal static string mrb() => NotInTable();
        internal static string mrx() => NotInTable();
        internal static string mzs() => NotInTable();
        internal static string oql() => NotInTable();
        internal static string oqm() => NotInTable();
        internal static string rcj() => NotInTable();
        internal static string tc() => NotInTable();
        internal static string vr() => NotInTable();
    }
}
