// Declared nowhere in the checkout; used by the virtual and unknown unit classes (TU, UNKNOWN,
// VC, VD, VR) and their monitors. CodeInit is 999, the code every other unit class starts from.
// The "not read yet" text is "-", the label the chiller classes give the same fields
// (MessageLibrary.MessageKey.HYPHEN). The tp_val_* attribute names are text the checkout does
// not hold: they are declared without it.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class Consts
    {
        /// <summary>未取得のコード</summary>
        public const int CodeInit = 999;

        /// <summary>未取得のソフトウェアバージョン</summary>
        public const string SoftwareVersionInit = "-";

        /// <summary>バージョン番号の書式（数字のみ）。書式は不明のため、桁を揃えない "0" とする。</summary>
        public const string MachineInfoFormat = "0";

        public static readonly string tp_val_036 = string.Empty;
        public static readonly string tp_val_043 = string.Empty;
        public static readonly string tp_val_046 = string.Empty;
        public static readonly string tp_val_053 = string.Empty;
        public static readonly string tp_val_054 = string.Empty;
    }
}
