using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// Message table RcDispModel reads its error texts from by key
    /// (e.g. "Database.DispRefrigerant.DispRefrigerantBase_044").
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class and its texts; the table is declared without text. A key it does
    /// not hold gives an empty text, so RcDispModel still throws its FileLoadException (with an empty
    /// message) as its callers expect.
    /// </remarks>
    internal static class BaseCommon
    {
        private static readonly Dictionary<string, string> _resStrings = new Dictionary<string, string>();

        internal static string GetResString(string key)
        {
            string text;
            return _resStrings.TryGetValue(key, out text) ? text : string.Empty;
        }
    }
}
