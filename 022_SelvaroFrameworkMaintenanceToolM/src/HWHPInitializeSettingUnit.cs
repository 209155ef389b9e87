namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Unit of an initial-setting value; read from the item table as a hex number (ConstValue when unreadable).
    /// </summary>
    /// <remarks>The checkout lacks this enum; numbered as the iST table's Unit column lists them (00 to 0C).</remarks>
    public enum HWHPInitializeSettingUnit
    {
        FL = 0x00,
        MCho = 0x01,
        Bar = 0x02,
        Ampere = 0x03,
        Volt = 0x04,
        Hertz = 0x05,
        Rpm = 0x06,
        Kilogram = 0x07,
        ConstValue = 0x08,
        Second = 0x09,
        Step = 0x0A,
        KiloPascal = 0x0B,
        MegaPascal = 0x0C,
    }
}
