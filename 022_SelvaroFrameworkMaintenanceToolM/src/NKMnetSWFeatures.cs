// The digits MonitorCommandAnalyzer reads and shows switch bits with. The class is not in the
// checkout; the values follow from its callers: a set bit is the "1" that Convert.ToString(value, 2)
// gives, and the bit display writes "0" for a clear one.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class NKMnetSWFeatures
    {
        internal const string _switch = "1";
        internal const string _open = "0";
    }
}
