namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// Text form of an attribute code that has no name (AHCMonitor).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; the values are chosen so that GetAttributeCode reads back
    /// what AttributeName writes: "0x" and two hexadecimal digits, the prefix taken off before
    /// the digits are parsed.
    /// </remarks>
    public static class MnetConsts
    {
        public const string ATTRIBUTE = "0x{0:X2}";
        public const string HEXADECIMAL_REG = @"^(?<hex>0x[0-9A-Fa-f]+)$";
        public const string HEX_GROUP = "hex";
        public const string ZERO_STRING = "0x";
    }
}
