namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// Number format of a frame byte: two hex digits, as its name says.
    /// </summary>
    internal static class StringFormat
    {
        internal const string ByteHexDoubleDigits = "X2";
    }
}
