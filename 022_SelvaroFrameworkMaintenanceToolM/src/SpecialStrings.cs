namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Fixed codes and characters CompMonitor reads.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members CompMonitor reads are declared. Nothing in
    /// the checkout tells their values, so they are chosen consistent with CompMonitor: the three
    /// compressor module codes are the two-digit codes it reads back from positions 6 and 7 of the
    /// condition request (01 to 03, in compressor order); the code a startup count setting reply
    /// carries on success is 00; the path separator is the Windows one the rest of the library
    /// writes.
    /// </remarks>
    internal static class SpecialStrings
    {
        internal static class SystemCharactor
        {
            internal const string ADDRESS_SEG_CONTROLLER_ID = "01";
            internal const string ADDRESS_SEG_UNIT_CONN_GROUP = "02";
            internal const string ADDRESS_SEG_ADDRESS_FOR_CENTRALIZED_INSTRUCTIONS = "03";
            internal const string ADDRESS_SEG_RESET_INTERLOCK = "00";
            internal const string FILE_PATH_SEP = "\\";
        }
    }
}
