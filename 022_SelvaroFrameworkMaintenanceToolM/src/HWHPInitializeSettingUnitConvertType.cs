namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Temperature kind of an initial-setting value; read from the item table as a hex number (Temp_Calc when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared, numbered in the order given.</remarks>
    public enum HWHPInitializeSettingUnitConvertType
    {
        Temp_Calc,
    }
}
