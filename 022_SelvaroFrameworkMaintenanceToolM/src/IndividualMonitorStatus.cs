// Declared nowhere in the checkout; UnitAttribute keeps how far its individual monitor got.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>個別監視の完了状態</summary>
    public enum IndividualMonitorStatus
    {
        Unsearched,
        SimpleComplete,
        NormalComplete,
        DetailComplete,
    }
}
