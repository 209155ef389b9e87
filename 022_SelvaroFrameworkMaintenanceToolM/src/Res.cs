namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// String resources that ValidityCheck and UnitAttributeHU read as Res.StringResDef.xxx. The class
    /// is not in the checkout; the values are chosen to fit their callers: ValidityCheck writes the
    /// limit-date file with these formats and reads it back by line position, taking the first 19
    /// characters of each line (the length of libTimerFmt) through Val and DateTime.TryParse, so every
    /// line starts with its value. The file lies in %TEMP% joined directly to PATHDLL, so PATHDLL
    /// begins with the separator (the tool's own folder name is not in the checkout).
    /// </summary>
    internal static class Res
    {
        internal static class StringResDef
        {
            internal const string environmentTEMP = "TEMP";
            internal const string PATHDLL = "\\";
            internal const string libTimerFmt = "yyyy/MM/dd HH:mm:ss";
            internal const string tempFileInfo = "{0}";
            internal const string tempFileLimitInfo = "{0}";
            internal const string tempFileLimitInfoEnd = "{0}";
            internal const string tempFileUseInfoEnd = "{0}";
            internal const string tempFileRemain = "{0}";
            // The HU unit's attribute name, spelled as the other unit classes spell theirs.
            internal const string hexProcess = "HU系";
        }
    }
}
