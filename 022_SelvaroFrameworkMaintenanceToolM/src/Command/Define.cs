namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// M-NET 応答解析用の定数. The product's values are not in the checkout; each follows its callers
    /// in MnetCommandsAnalyzer: the formats feed Conversion.Val with hex text, the codes are two
    /// characters compared with one operand (values chosen, distinct where they share a switch).
    /// </summary>
    internal static partial class Define
    {
        /// <summary>Conversion.Val prefix of hex text</summary>
        public const string MTNET_CHAR = "&H";
        /// <summary>Conversion.Val format of one hex field</summary>
        public const string MTNET_PA_PU = "&H{0}";
        /// <summary>Conversion.Val format of two hex operands joined</summary>
        public const string MTNET_ER_C9 = "&H{0}{1}";
        /// <summary>one-digit number format</summary>
        public const string MTNET_D1 = "D1";
        /// <summary>a blank operand (the callers reject an empty or blank OP)</summary>
        public const string MTNET_ST = "  ";
        /// <summary>a time-zone core that holds no setting (chosen)</summary>
        public const string MTNET_BD = "FFFF";
        public const string MTNET_LETE = "00";
        public const string MTNET_LETF = "01";
        public const string MTNET_08 = "08";
        public const string MTNET_09 = "09";
        public const string MTNET_10 = "10";
        public const string MTNET_20 = "20";
        public const string MTNET_21 = "21";
        public const string MTNET_22 = "22";
        public const string MTNET_OE = "0E";
        public const string MTNET_OF = "0F";
        public const string MTNET_OG = "10";
    }
}
