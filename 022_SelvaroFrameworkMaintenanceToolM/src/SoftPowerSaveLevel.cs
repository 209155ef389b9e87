namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ソフト節電レベル. Declared from SettingSoftPowerSaveLevel, which casts the levels 0..3 of the reply
    /// to it and sends the value back as an int.
    /// </summary>
    public enum SoftPowerSaveLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
    }
}
