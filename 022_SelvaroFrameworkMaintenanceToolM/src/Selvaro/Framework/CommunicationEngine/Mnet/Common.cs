namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Reply codes shared by the monitors (IndividualMonitorBase compares a whole reply with FFF04,
    /// the reply of a unit that does not support the request). Declared nowhere in the checkout.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The unsupported reply. Its text is not in the checkout: chosen as the field's own name,
        /// five characters, which no reply frame (whole hex bytes) can equal, so a real reply is
        /// never taken for it.
        /// </summary>
        public const string FFF04 = nameof(FFF04);
    }
}
