namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Unit of an initial-setting value; read from the item table as a hex number (ConstValue when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared, numbered in the order given.</remarks>
    public enum HWHPInitializeSettingUnit
    {
        ConstValue,
    }
}
