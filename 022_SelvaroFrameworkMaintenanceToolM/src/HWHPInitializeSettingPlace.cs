namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Decimal point position of an initial-setting value; read from the item table as a hex number (Integer when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared, numbered in the order given.</remarks>
    public enum HWHPInitializeSettingPlace
    {
        Integer,
    }
}
