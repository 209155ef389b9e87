// Holders of the "not read yet" values and attribute names that the MA/MB/MC/MD/MFCU, NONE/RC/OC,
// WH and FC unit classes use and that nothing in the checkout declares. As in Consts and
// Constants: an unread code is 999 (the code every unit class starts from), an unread text is "-"
// (the HYPHEN label the chiller classes use for the same fields), and an attribute name is its
// letters followed by "系", as the IC and GR classes spell theirs.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class OT
    {
        public const string SetSotwereVersion = "-";
    }
}
