using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// Fixed data of the library: code pages, line ends, file name parts and the texts of the
    /// fault-report option codes.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members its callers read are declared. Where the
    /// code tells a value it is given: the code page is Shift-JIS, the Japanese code page the
    /// engine's text files use (also for the entry names of the export archives); ENTER is the
    /// CR LF pair that FCWriter turns into ENTER_0X0A before it splits records on '\n', and that
    /// FCReader puts back between records; the archive extension is .zip. The other members are
    /// texts and formats nothing in the checkout tells (the monitoring kind Export compares with,
    /// the export file name patterns, the fault-report option codes ErrorReportModeSetting builds
    /// and reads): they are declared without text and fail when read, so the jobs that need them
    /// stop there.
    /// </remarks>
    internal static class MtnetData
    {
        internal const int BigEndian_ShiftJIS = 932;
        internal const string ENTER = "\r\n";
        internal const string ENTER_0X0A = "\n";
        internal const int ZIP_CP = 932;
        internal const string FILEEXT_ZIP = ".zip";

        private static string NotInCheckout(string name)
        {
            throw new InvalidOperationException(name);
        }

        internal static string MONI_P => NotInCheckout(nameof(MONI_P));
        internal static string ZNUMP => NotInCheckout(nameof(ZNUMP));
        internal static string ZNUM_1 => NotInCheckout(nameof(ZNUM_1));
        internal static string DAT5FIX => NotInCheckout(nameof(DAT5FIX));
        internal static string FILEFIX2 => NotInCheckout(nameof(FILEFIX2));
        internal static string IDFIX => NotInCheckout(nameof(IDFIX));
        internal static string OEIDFIX => NotInCheckout(nameof(OEIDFIX));
        internal static string NUM => NotInCheckout(nameof(NUM));
        internal static string FREEEX_S => NotInCheckout(nameof(FREEEX_S));
        internal static string COM_S => NotInCheckout(nameof(COM_S));
        internal static string DKI_S => NotInCheckout(nameof(DKI_S));
        internal static string I_S => NotInCheckout(nameof(I_S));
        internal static string CNA_S => NotInCheckout(nameof(CNA_S));
        internal static string HO_S => NotInCheckout(nameof(HO_S));
        internal static string AA_S => NotInCheckout(nameof(AA_S));
        internal static string AB_S => NotInCheckout(nameof(AB_S));
    }
}
