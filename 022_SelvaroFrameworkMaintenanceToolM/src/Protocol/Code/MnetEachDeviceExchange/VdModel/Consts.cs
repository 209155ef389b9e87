namespace Protocol.Code.MnetEachDeviceExchange.VdModel
{
    /// <summary>
    /// Codes of the devices and pulse units connected to a DDC input/output channel, as they
    /// appear in the channel setting frame (ConnectDeviceModel reads them).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class. The values are the two-digit codes that
    /// MnetCommandsGenerator.SetOldMcIOClassification writes for the same device kinds (0 to 6) and
    /// pulse units (22 to 26), so a channel setting reads back as it was sent.
    /// </remarks>
    internal static class Consts
    {
        internal const string PowerKWhAll100V = "00";
        internal const string PowerKWhAll200V = "01";
        internal const string Gaz = "02";
        internal const string Water = "03";
        internal const string Calorie = "04";
        internal const string WholeHeat100V = "05";
        internal const string WholeHeat200V = "06";

        internal const string PowerKWhAll = "22";
        internal const string PowerKWh = "23";
        internal const string PowerM3 = "24";
        internal const string PowerL = "25";
        internal const string PowerMCal = "26";
    }
}
