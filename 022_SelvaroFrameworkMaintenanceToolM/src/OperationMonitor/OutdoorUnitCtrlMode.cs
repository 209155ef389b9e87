namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 室外機の制御モード(BC自動診断での分類)
    /// </summary>
    public enum OutdoorUnitCtrlMode
    {
        /// <summary>
        /// Any is 0, so a mode never assigned reads as Any.
        /// </summary>
        Any,
        Stop,
        ThermoOff,
        Defrost,
        Error,
    }
}
