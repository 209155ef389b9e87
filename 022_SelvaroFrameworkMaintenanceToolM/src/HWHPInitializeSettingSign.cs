namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Sign of an initial-setting value; read from the item table as a decimal number (Unsigned when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; numbered as the iST table's Sign column says (0: signed, 1: unsigned).</remarks>
    public enum HWHPInitializeSettingSign
    {
        Signed = 0,
        Unsigned = 1,
    }
}
