namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 加湿運転データ (OP1 of the humidifier reply; numbers as the comment on MnetCommandsAnalyzer.HumidOpeMonRes lists them)
    /// </summary>
    public enum eHumidifierMode
    {
        Off = 0,
        On = 1,
        WaterShortage = 2,
        NoSetting = 3,
        NotInstalled = 4,
        SettingError = 5,
        UnitCountOver = 6,
    }
}
