// Model (kisyu) codes BCAutoDiagnosis picks its outdoor units and BC/BS kinds by. Nothing in the checkout
// declares them or tells their values: the BC and BS codes take the number their names carry, the others
// are chosen apart from every model code the checkout names (eKisyuCodes, KisyuCodes, UnitAttributeBC's
// simplified BC 6).
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public enum Kisyus
    {
        KIS_4HP = 0x04,
        KIS_5HP = 0x05,
        KIS_EC = 0xEC,
        KIS_5HP_H = 0xB5,
        KIS_8HP_H = 0xB8,
    }
}
