namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// One-operand values of the AHC and setting replies (values chosen: not in the checkout).
    /// </summary>
    internal static class MnetCmdParameter
    {
        public const string OK_BYTE = "00";
        public const string NG_BYTE = "FF";
        public const string NOTUSE_BYTE = "FE";
        public const string NONLC_BYTE = "FD";
        public const string ON_BYTE = "01";
        public const string OFF_BYTE = "00";
        /// <summary>the text shown for a value the unit does not give</summary>
        public const string NO_BYTE = "--";
    }
}
