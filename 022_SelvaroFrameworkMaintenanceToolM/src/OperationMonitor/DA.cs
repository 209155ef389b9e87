namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// Codes and names the operation-monitor jobs put into frames and onto the display.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; the members are those CompFrequencyOperation,
    /// EstimateSpurtTemperature and RcDiagramLibrary read. An ADR_n code is memory address n as
    /// the four hexadecimal digits the frame generators append (like the level they write with
    /// "x4"); LEV_RELEASE_OPEN is the fix-state byte of a released valve (eValveFixRelease.Release).
    /// The content file names and captions are not in the checkout and are left without text.
    /// </remarks>
    public static class DA
    {
        public const string ADR_9299 = "2453";
        public const string ADR_10867 = "2a73";
        public const string ADR_10868 = "2a74";
        public const string ADR_10869 = "2a75";
        public const string ADR_10870 = "2a76";
        public const string ADR_10871 = "2a77";
        public const string ADR_10872 = "2a78";
        public const string LEV_RELEASE_OPEN = "00";
        public static readonly string RC_IC_CANCEL;
        public static readonly string RC_IC_FIRST;
        public static readonly string RC_IC_SIC;
        public static readonly string RC_OUTDOOR_FAN_PAIRING_NAME;
        public static readonly string SPURT_TARGET_NAME;
        public static readonly string SPURT_TARGET_NAME_En;
    }
}
