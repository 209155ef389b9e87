namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// OP5 of the unit attribute reply that marks a water-refrigerant indoor unit (value chosen:
    /// not in the checkout).
    /// </summary>
    internal static class MnetHexCodes
    {
        public const string WaterRefrigerantIc = "01";
    }
}
