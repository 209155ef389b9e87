// Model (kisyu) codes of the M-NET type reply that UnitAttribute and the refrigerant-circuit
// library compare with; nothing in the checkout declares them. R2, WR2 and Y outdoor units are
// 0xA2, 0xA7 and 0xA9, as TestToolLibrary tells them apart. The other codes are not in the
// checkout: they are chosen apart from every model code the checkout names.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public enum eKisyuCodes
    {
        OC_R410_R2 = 0xA2,
        OC_R410_WR2 = 0xA7,
        OC_R410_Y = 0xA9,
        IC_Slim = 0xE0,
        IC_P_series = 0xE1,
        OC_Slim_Inverter_R410A = 0xE2,
        OC_R410_WY = 0xE3,
        OC_R32_Y = 0xE4,
        OC_R32_R2 = 0xE5,
    }
}
