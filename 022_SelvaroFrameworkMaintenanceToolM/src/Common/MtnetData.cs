namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// Fixed data of the library: the code page of the scrambled files and the line ends they
    /// split on.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members FC, FCReader and FCWriter read are declared.
    /// The code page is Shift-JIS, the Japanese code page the engine's text files use; ENTER is
    /// the CR LF pair that FCWriter turns into ENTER_0X0A before it splits records on '\n', and
    /// that FCReader puts back between records.
    /// </remarks>
    internal static class MtnetData
    {
        internal const int BigEndian_ShiftJIS = 932;
        internal const string ENTER = "\r\n";
        internal const string ENTER_0X0A = "\n";
    }
}
