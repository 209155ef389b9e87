namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Sign of an initial-setting value; read from the item table as a decimal number (Unsigned when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared, numbered in the order given.</remarks>
    public enum HWHPInitializeSettingSign
    {
        Unsigned,
    }
}
