/*
 * Declares the feature-availability questions the tool asks of a unit, and a base implementation
 * that answers no to most of them. Subclasses override only the features their unit type supports.
 * Four answers are computed from the wrapped UnitAttribute. The two OC setting checks use its
 * attribute code and refrigerating flag, and the IC_LEV and port-connection checks go through the
 * diagnostics and test-tool helpers.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public interface IUnitEnables
    {
        bool CanConnectInfo();

        bool CanStatusMonitor();

        bool CanOperate();

        bool CanForceOperate();

        bool CanOCForceOperate();

        bool CanActuatorOperate();

        bool CanPreErrorMonitor();

        bool CanMultiplePreErrorMonitor();

        bool CanErrorHistory();

        bool CanDispSystemDiagram();

        bool CanSystemDiagramTop();

        bool CanSelfDiagnosisMonitor();

        bool CanMemoryMonitor();

        bool CanChangeConnectInfo();

        bool CanSaveCapacity();

        bool CanFuFunctionMonitor();

        bool CanSettingFunctionIC();

        bool CanSettingFunctionOC();

        bool CanSettingFunctionOCRef();

        bool CanSettingFunctionChiller();

        bool CanSoftPowerSaveSetting();

        bool CanFunctionBackUp();

        bool CanDriveOperateHVRF();

        bool CanICFunctionItemSetting();

        bool CanBralefenDataIdentityCache();

        /// <summary>
        /// IC_LEV 判定 対象機器か
        /// </summary>
        bool CanIcLEVProblemDetectionSupport();

        /// <summary>
        /// 配管 誤接続　チェック 対象機器か
        /// </summary>
        bool CanIncorrectPortConnectionSettingDetectionSupport();
    }

    /// <summary>
    /// The constructor is internal, so only this assembly can create or derive enablers; UnitAtr
    /// must be non-null for the four checks that read it.
    /// </summary>
    public class UnitEnablesBase : IUnitEnables
    {
        protected UnitAttribute UnitAtr { get; set; }
        internal UnitEnablesBase(UnitAttribute a) { UnitAtr = a; }

        public virtual bool CanConnectInfo()
        {
            return false;
        }

        public virtual bool CanStatusMonitor()
        {
            return false;
        }

        public virtual bool CanOperate()
        {
            return false;
        }

        public virtual bool CanForceOperate()
        {
            return false;
        }

        public virtual bool CanOCForceOperate()
        {
            return false;
        }

        public virtual bool CanActuatorOperate()
        {
            return false;
        }

        public virtual bool CanPreErrorMonitor()
        {
            return false;
        }

        public virtual bool CanMultiplePreErrorMonitor()
        {
            return false;
        }

        public virtual bool CanErrorHistory()
        {
            return false;
        }

        public virtual bool CanDispSystemDiagram()
        {
            return false;
        }

        public virtual bool CanSystemDiagramTop()
        {
            return false;
        }

        public virtual bool CanSelfDiagnosisMonitor()
        {
            return false;
        }

        public virtual bool CanMemoryMonitor()
        {
            return false;
        }

        public virtual bool CanChangeConnectInfo()
        {
            return false;
        }

        public virtual bool CanSaveCapacity()
        {
            return false;
        }

        public virtual bool CanFuFunctionMonitor()
        {
            return false;
        }

        public virtual bool CanSettingFunctionIC()
        {
            return false;
        }

        public virtual bool CanSettingFunctionOC()
        {
            // Only codes 131 and 155 qualify, and a refrigerating unit is excluded, so at most one
            // of this and CanSettingFunctionOCRef is true for a unit; e.g. code 131 and
            // refrigerating gives false here and true there.
            int attrCode = UnitAtr.AttributeCode;
            return (attrCode == 131 || attrCode == 155) && !(UnitAtr.IsRefrigeratingUnit());
        }

        public virtual bool CanSettingFunctionOCRef()
        {
            // True for any refrigerating unit, whatever its attribute code.
            return UnitAtr.IsRefrigeratingUnit();
        }

        public virtual bool CanSettingFunctionChiller()
        {
            return false;
        }

        public virtual bool CanSoftPowerSaveSetting()
        {
            return false;
        }

        public virtual bool CanFunctionBackUp()
        {
            return false;
        }

        public virtual bool CanDriveOperateHVRF()
        {
            return false;
        }

        public virtual bool CanICFunctionItemSetting()
        {
            return false;
        }

        public virtual bool CanBralefenDataIdentityCache()
        {
            return false;
        }

        public virtual bool CanIcLEVProblemDetectionSupport()
        {
            // The decision is delegated to the IC_LEV diagnostics, which receive the whole unit
            // attribute.
            return Diagnostics.IC_LEVFaultDiagnostics.diagnosticsProcess.IsTargetOc(this.UnitAtr);
        }

        public virtual bool CanIncorrectPortConnectionSettingDetectionSupport()
        {
            // True when the attribute and kisyu codes identify either an R2 or a WR2 outdoor unit
            // according to TestToolLibrary.
            int attrCode = UnitAtr.AttributeCode;
            int kisyuCode = UnitAtr.KisyuCode;
            return TestToolLibrary.IsR2OutdoorUnit(attrCode, kisyuCode)
                   || TestToolLibrary.IsWR2OutdoorUnit(attrCode, kisyuCode);
        }
    }
}
