namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 監視データ表示項目ID
    /// </summary>
    /// <remarks>The item each ID stands for is given by OperationMonitorLibrary.MonDispIdTable (table and item number).</remarks>
    public enum MonDspID
    {
        OC_63HS1,
        OC_63LS,
        OC_F1,
        OC_Foc_5F,
        OC_Foc_60,
        OC_Fos,
        OC_TH2,
        OC_TH3,
        OC_TH4,
        OC_TH5,
        OC_TH7,
        OC_Tc,
        OC_Te,
        OC_CtlMode,
        OC_LEV1,
        IC_TH1,
        /// <summary>TestRunSupportLib reads it as the discharge (high) pressure it gives GracLeap; it is the
        /// 63HS1 item of MonDispIdTable, which no other caller reads. Kept last so it shifts no other value.</summary>
        OC_FS = OC_63HS1,
    }
}
