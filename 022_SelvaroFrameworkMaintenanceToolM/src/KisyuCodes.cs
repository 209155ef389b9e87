// Model (kisyu) codes MonitorTableLoader picks the indoor-unit and VA conversion tables by. Nothing
// in the checkout declares them or tells their values: they are chosen apart from every model code
// the checkout names (eKisyuCodes, UnitAttributeIC.Kisyu), so no unit is taken for one of them by
// mistake. The table names they lead to are hidden text (tv) as well.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public enum KisyuCodes
    {
        RU1 = 0xD0,
        RU2 = 0xD1,
        RC1 = 0xD2,
        RC2 = 0xD3,
        RCM1 = 0xD4,
        T_RCM = 0xD5,
        CRT = 0xD6,
        VAM = 0xD7,
    }
}
