// Declared nowhere in the checkout; used by the GR/HB/HS/IC unit classes and the HB monitor.
// NotInitValueMnet is 999, the code every unit class starts from, and its text form "999".
// Hb4Model, the lowest spec that takes the traffic-reduction command, has no value anywhere in
// the checkout: 0 keeps that lower bound from refusing any spec that was read.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class MnetConstant
    {
        public const int NotInitValueMnet = 999;
        public const string NotInitValueMnetStr = "999";
        public const int Hb4Model = 0;
    }
}
