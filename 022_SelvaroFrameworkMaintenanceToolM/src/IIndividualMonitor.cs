// Declared nowhere in the checkout; the members are those every IndividualMonitorXX class
// implements and UnitAttribute calls through its _iIndividualMonitor field.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>個別監視を行うオブジェクト（ユニット種別ごとの IndividualMonitorXX）</summary>
    public interface IIndividualMonitor
    {
        /// <summary>簡易監視</summary>
        void IndividualMonitorSimple();

        /// <summary>個別監視（Normal:通常、Simple:簡易、Detail:詳細）</summary>
        void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal);

        /// <summary>運転状態の更新</summary>
        void UpdateUnitOperationStatus();

        /// <summary>電源状態の更新</summary>
        void UpdateUnitPowerStatus();
    }
}
