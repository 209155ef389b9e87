namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Operand codes of replies and the refrigerant texts MnetCommandsAnalyzer gives for them. The
    /// product's codes are not in the checkout: they are chosen, distinct where they share a switch;
    /// the refrigerant texts are the names the analyzer's comments give, StrRefO the three spaces
    /// its comment names as the initial value.
    /// </summary>
    internal static class MnetCodes
    {
        public const string HexAnsOk = "00";
        public const string HexAnsNg = "01";
        public const string HexYes = "01";
        public const string HexReqSteep = "FF";
        public const string NoVD = "00";
        public const string HexRefI = "00";
        public const string HexRefA = "01";
        public const string HexRefB = "02";
        public const string HexRefC = "03";
        public const string HexRefD = "04";
        public const string StrRefI = "IC";
        public const string StrRefA = "R410";
        public const string StrRefB = "R717";
        public const string StrRefC = "CO2";
        public const string StrRefD = "LPG";
        public const string StrRefO = "   ";
    }
}
