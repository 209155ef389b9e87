// The log text MonitorFinishDialog writes when removing the oldest archive fails. The class is not
// in the checkout and its text is nowhere in it: declared without text.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class RemoveOldestMtlzFile_0002
    {
        internal static readonly string s = string.Empty;
    }
}
