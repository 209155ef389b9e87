// Type codes that tell BCAutoDiagnosis's BC/BS kinds (G, GA, GB, HA, HB) apart within a model code.
// Nothing in the checkout declares them or tells their values: they are chosen apart from each other
// and from 999, the type code of a unit not read yet.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public enum TypeCodes
    {
        TYP_4HP_GA = 1,
        TYP_4HP_HA_60m = 2,
        TYP_EC_G_140m = 3,
        TYP_5HP_HB_GB_120m = 4,
        TYP_5HP_HB_HB_150m = 5,
    }
}
