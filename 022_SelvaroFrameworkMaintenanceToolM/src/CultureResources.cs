using System.Globalization;

// Culture-dependent texts of the result files (BCAutoDiagnosis.SaveToBCAutoDiagResultFile). The checkout
// lacks this class; the project writes its files in Shift-JIS (MNet.CMN_SJIS, Mnet.Value.ShiftJis) and marks
// a value it has none for with a dash, so every culture gets those.
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public static class CultureResources
    {
        /// <summary>Encoding name of the culture's Shift-JIS files</summary>
        public static string GetShiftJisName(CultureInfo culture) => "shift_jis";

        /// <summary>Marker of a value not given</summary>
        public static string GetDash(CultureInfo culture) => "-";
    }
}
