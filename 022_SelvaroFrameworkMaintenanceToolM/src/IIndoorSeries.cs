// Declared nowhere in the checkout; the members are those every indoor-series UnitAttributeXX
// class declares besides its IOperationStatus members, the address UnitInfoManager reads and the
// attribute code SystemDiagram reads.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>室内機系のユニット（グループ・分岐・運転モード・温度を持つ）</summary>
    public interface IIndoorSeries
    {
        /// <summary>ユニットのマシンアドレス</summary>
        int Address { get; }
        int AttributeCode { get; }
        int GroupNo { get; }
        int BranchNo { get; }
        int Mode { get; }
        int OnOff { get; }
        double TempAirIntake { get; }
        double TempAirSet { get; }
        bool IsHalfStepEnabled { get; }
        int SlimReibaiType { get; }
        bool HasBunkiNo();
        bool CanDispTempAirSet();
        double GetTempAirIntake();
        double GetTempAirSet();
        void SetGroupNo(int groupNo);
        void SetBranchNo(int branchNo);
        void SetMode(int mode);
        void SetOnOff(int onOff);
        void SetTempAirIntake(double tempAirIntake);
        void SetTempAirSet(double tempAirSet);
        void SetIsHalfStepEnabled(bool isHalfStepEnabled);
        void SetSlimReibaiType(int slimReibaiType);
    }
}
