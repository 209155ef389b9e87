// Declared nowhere in the checkout; the reply analyser maps OP1 0 to PowerOutage and 1 to
// Energized, and a unit without a reply is Unknown.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>ユニットの電源状態</summary>
    public enum ePowerStatus
    {
        Unknown,
        PowerOutage,
        Energized,
    }
}
