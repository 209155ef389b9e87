// Declared nowhere in the checkout; used by the AM/AN/AR/BC/BS/BU/CA/CC unit classes and the BC
// monitor. The "not read yet" texts are "-", the label the chiller classes give the same fields
// (MessageLibrary.MessageKey.HYPHEN). The type names follow the literal names the IC and GR
// classes give ("IC系", "GR系"). SOFTWARE_VER_ACD is the version "ACD" the BC monitor's comment
// names.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class Constants
    {
        public const string NOT_SOFTWAREVERSION = "-";
        public const string NOT_BNRUNITTYPE = "-";
        public const string SOFTWARE_VER_ACD = "ACD";
        public const string UnitTypeNameAm = "AM系";
        public const string UnitTypeNameAn = "AN系";
        public const string UnitTypeNameAr = "AR系";
        public const string UnitTypeNameBc = "BC系";
        public const string UnitTypeNameBs = "BS系";
        public const string UnitTypeNameBu = "BU系";
        public const string UnitTypeNameCa = "CA系";
        public const string UnitTypeNameCc = "CC系";
        // Operand of the BC SV set that TestToolLibrary.ResetAntiFreezing sends to leave the
        // anti-freezing mode; the checkout does not give it: chosen as the two-digit hex "00" (off).
        public const string RESET = "00";
    }
}
