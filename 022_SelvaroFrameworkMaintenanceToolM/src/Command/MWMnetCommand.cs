namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// OP1 codes of a reply that carries no data (MnetCommand.CheckResponse). The product's codes
    /// are not in the checkout: these two are chosen, distinct, and outside the data values the
    /// analyzers read from OP1.
    /// </summary>
    public static class MWMnetCommand
    {
        /// <summary>応答データなし</summary>
        public const string DATA_NO_RESPONSE = "FF";

        /// <summary>未対応</summary>
        public const string DATA_NOT_SUPPORTED = "FE";
    }
}
