namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Values the error-history reading compares reply fields with and writes into its records. The
    /// checkout lacks them; each is chosen consistent with how ErrorReportHistoryLibrary uses it:
    /// SuccessCode is both the OK result field and the two-digit number format, the support bits are
    /// binary masks (one bit each), the day/hour/minute marks follow their names, the "no error" code,
    /// the error field and the not-collected mark are chosen, and the status texts hold their own names.
    /// </summary>
    public static class MnetCommandValues
    {
        public const string SuccessCode = "00";
        public const string Error = "FF";
        public const string NoErrorCode = "0000";
        public const string NotCollected = "-";
        public const string Wildcard = "*";
        public const string SupportCommandDateTime = "1";
        public const string SupportCommandStatus = "10";
        public const string SupportCommandSystem = "100";
        public const string Kanji_Nichi = "日";
        public const string Kanji_Jikan = "時";
        public const string Kanji_Hun = "分";
        public const string Kanji_Hokyuu = nameof(Kanji_Hokyuu);
        public const string Kanji_OutOfService = nameof(Kanji_OutOfService);
        public const string DisplayStatus_Norma = nameof(DisplayStatus_Norma);
    }
}
