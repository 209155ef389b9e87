namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// The conditions of the LEV diagnosis: the two sampling lengths (in monitor cycles) and the
    /// temperature and superheat margins of the open-lock and close-lock checks. The checkout lacks
    /// this class; the members are those LevDiagnosis reads, set by whoever starts the diagnosis.
    /// </summary>
    public class LevDiagnosisConditionModel
    {
        public int SamplingCycle1;
        public int SamplingCycle2;
        public double OpenLockCond1;
        public double OpenLockCond2;
        public double OpenLockCond3_1;
        public double OpenLockCond3_2;
        public double OpenLockCond3_3;
        public double CloseLockCond1;
        public double CloseLockCond2_1;
        public double CloseLockCond2_2;
        public double CloseLockCond3;
    }
}
