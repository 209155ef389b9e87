/*
 * Plain holder for an operation state, a heat-reserve state and three on/off flags, with no logic;
 * a new instance reads OFF with every flag false.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class OperationStatus
    {
        public enum eOperationState
        {
            OFF,
            ON
        }
        public enum eHeatReserveState
        {
            dummy,
        }

        public eOperationState OperationState { get; set; }
        public eHeatReserveState HeatReserveState { get; set; }
        public bool OnOff_Thermo { get; set; }
        public bool OnOff_SubHeater { get; set; }
        public bool OnOff_SubHeatSource { get; set; }
    }
}
