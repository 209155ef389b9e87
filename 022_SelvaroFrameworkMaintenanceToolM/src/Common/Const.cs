namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// Pattern of a request ID in the branch IDs "requestID_n" of monitors sent on from the tool (not in
    /// the checkout: a run of characters without the '_' that separates the branch number).
    /// </summary>
    internal static class Const
    {
        internal const string SendToolReqRegex = "[^_]+";
    }
}
