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
        OC_FS,
        IC_TH1,
    }
}
