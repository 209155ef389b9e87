// Type codes of an indoor unit that MonitorTableLoader picks the indoor table by. Nothing in the
// checkout declares them or tells their values: they are chosen apart from each other and from
// 999, the type code of a unit not read yet.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public enum IcTypeCodes
    {
        STANDARD = 0,
        RCM1 = 1,
    }
}
