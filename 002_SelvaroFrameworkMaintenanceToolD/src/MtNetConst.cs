namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Delimiters and number format of the unit-information text columns (UnitInfoModel). The
    /// connected-unit list is written the way the G50 driver (010) writes the same list: address
    /// and attribute code as two hex digits, every value separated by a comma.
    /// </summary>
    internal static class MtNetConst
    {
        internal const string FD = ",";

        internal const string RECORD = ",";

        internal const string License_Key_Hexadecimal = "X2";
    }
}
