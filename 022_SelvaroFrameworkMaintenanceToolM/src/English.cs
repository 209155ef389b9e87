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

        // Log line and file texts of EcoCuteOperationDataDownloadLib (not in the checkout; written
        // from their names). The header formats take {0} the label, {1} the value ("label:value").
        // FileFormat_SoftwareVersion and FileFormat_OperationCapacity are both the format and the
        // English label there, so they carry their label and {1} only.
        internal const string LogWriteStrVal = "[EcoCuteOperationData]State={0},Event={1}.";
        internal const string FileFormat_UnitIndex = "{0}:{1}";
        internal const string FileFormat_BralefenVersion = "{0}:{1}";
        internal const string FileFormat_SoftwareVersion = "Software Version:{1}";
        internal const string FileFormat_OperationCapacity = "Capacity:{1}";
        internal const string FileFormat_UnitTypeName = "Unit Type";
        internal const string FileFormat_UnitIndexName = "Address";
        internal const string FileFormat_AttributeCode = "Attribute Code";
        internal const string FileFormat_KisyuCode = "Model Code";
        internal const string FileFormat_SubSoftwareVersion = "Sub Software Version";
        internal const string FileFormat_FactoryPlaceCode = "Factory Code";
        internal const string FileFormat_UnitTypeCode = "Type Code";
        internal const string FileFormat_AppVersion = "Application Version";
        internal const string FileFormat_DateTimeString = "Date";
        internal const string FileFormat_TimeString = "Time";
        internal const string FileFormat_SerialNo = "Serial No.";
    }
}
