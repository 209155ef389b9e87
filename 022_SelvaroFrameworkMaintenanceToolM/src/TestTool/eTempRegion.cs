namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Temperature region of a region temperature monitor request: sent and matched in the reply as its
    /// number, so each thermistor takes its own number (TH1 = 1, TH2 = 2, chosen from the names).
    /// </summary>
    public enum eTempRegion
    {
        TH1 = 1,
        TH2 = 2,
    }
}
