using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    static class English
    {
        /// <summary>
        /// Process-wide flag shared by all callers. It stays false, meaning Japanese, until
        /// SetIsEnglish is called.
        /// </summary>
        private static bool _isEnglish = false;
        /// <summary>
        /// 設定値による英語モードの判定。
        /// </summary>
        internal static bool IsEnglish { get { return _isEnglish; } }

        /// <summary>
        /// 設定値により英語モードを代入する。
        /// </summary>
        /// <param name="english">Trueで英語処理を行う。Falseで日本語を行う。</param>
        internal static void SetIsEnglish(bool english) { _isEnglish = english;}

        // Texts MonitorCommandAnalyzer builds values with. The checkout does not give them; written
        // from their names and callers: the hex prefix Conversion.Val reads ("&H", as the engine's
        // Tx thread writes it), the empty string, an opening bracket before a unit, and an integer format.
        internal const string swap_high_low_hex_string = "&H";
        internal const string empty_string = "";
        internal const string start_sc_bracket = "(";
        internal const string format_specifier = "0";
    }
}
