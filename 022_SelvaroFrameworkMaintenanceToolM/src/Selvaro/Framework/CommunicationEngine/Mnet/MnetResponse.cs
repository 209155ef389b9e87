namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Reply markers IndividualMonitorIC compares whole replies with. Declared nowhere in the checkout.
    /// </summary>
    public static class MnetResponse
    {
        /// <summary>The reply of a unit that does not support the request: the same marker as <see cref="Common.FFF04"/>.</summary>
        public static string GetUnsupportedResponse()
        {
            return Common.FFF04;
        }
    }
}
