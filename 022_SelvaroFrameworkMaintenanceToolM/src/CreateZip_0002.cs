// The log text MonitorFinishDialog.SaveMTLZFile writes when saving the archive fails. The class is
// not in the checkout and its text is nowhere in it: declared without text.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class CreateZip_0002
    {
        internal static readonly string s = string.Empty;
    }
}
