// Declared nowhere in the checkout; the monitor items of UnitAttrExtendedBase say whether a value
// is a temperature (converted for the temperature display unit) or not.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>モニタ項目の値の種類</summary>
    public enum MonitorItemType
    {
        None,
        Temp,
    }
}
