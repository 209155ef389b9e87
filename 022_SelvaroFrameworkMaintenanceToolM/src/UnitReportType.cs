// Declared nowhere in the checkout; used by the SC/SE/SO/TR unit classes. CODE_UNKNOWN is 999,
// the code every unit class starts from; TEXT_UNKNOWN is "-", the label the chiller classes
// give an unread unit type (MessageLibrary.MessageKey.HYPHEN).

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class UnitReportType
    {
        public const int CODE_UNKNOWN = 999;
        public const string TEXT_UNKNOWN = "-";
    }
}
