namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Decimal point position of an initial-setting value; read from the item table as a hex number (Integer when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; numbered as the iST table's Place column says (0: integer, 1 and 2: digits after the point).</remarks>
    public enum HWHPInitializeSettingPlace
    {
        Integer = 0,
        Decimal1 = 1,
        Decimal2 = 2,
    }
}
