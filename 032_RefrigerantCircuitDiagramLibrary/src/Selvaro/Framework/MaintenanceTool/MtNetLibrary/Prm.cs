namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string table of attribute codes and comparison operators (missing from the checkout).
    /// The text is left out. Frm_* and Fun_001..006 stand in case labels, so each must be a distinct
    /// constant: each holds a NUL character and its own member name, a value no data can hold, so
    /// no data matches them and a job that needs one of these strings stops there. Fun_010 is null.
    /// </summary>
    internal sealed class Prm
    {
        internal const string Frm_031 = "\0" + nameof(Frm_031);
        internal const string Frm_032 = "\0" + nameof(Frm_032);
        internal const string Frm_033 = "\0" + nameof(Frm_033);
        internal const string Frm_034 = "\0" + nameof(Frm_034);
        internal const string Fun_001 = "\0" + nameof(Fun_001);
        internal const string Fun_002 = "\0" + nameof(Fun_002);
        internal const string Fun_003 = "\0" + nameof(Fun_003);
        internal const string Fun_004 = "\0" + nameof(Fun_004);
        internal const string Fun_005 = "\0" + nameof(Fun_005);
        internal const string Fun_006 = "\0" + nameof(Fun_006);
        internal static readonly string Fun_010;
    }
}
