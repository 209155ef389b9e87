// Declared nowhere in the checkout; the LC monitor formats the first part of the product model
// number with SpecGetTrimZero(). As the name says, the number is written without leading zeros.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class MnetMessageStorage
    {
        public static string SpecGetTrimZero() => "0";
    }
}
