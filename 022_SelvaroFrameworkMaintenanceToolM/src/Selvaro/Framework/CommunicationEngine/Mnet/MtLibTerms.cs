namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Fixed terms of the library (date and time formats).
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class; only the members BralefenCommon, BralefenFile and CSVLoader read are declared. The
    /// values are chosen so that BralefenCommon.ParseDateTime reads back what ToDateString and
    /// ToDateTimeString write (Japanese year/month/day, English month/day/year).
    /// </remarks>
    internal static class MtLibTerms
    {
        internal const string outputFrmtJpn = "yyyy/MM/dd";
        internal const string outputFrmtEng = "MM/dd/yyyy";
        internal const string outputFrmtTime = "HH:mm:ss";
        internal const string outputFrmtEng2 = "yyyy/MM/dd HH:mm:ss";
        internal const string outputFrmt2024 = "MM/dd/yyyy HH:mm:ss";
        internal const string outputFrmt2025 = "yyyy/MM/dd HH:mm";
        internal const string formatForYear = "yyyy";
        internal const string formatForMonthWP = "MM";
        internal const string formatForDayWP = "dd";
        internal const string formatForHourWP = "HH";
        internal const string formatForMinuteWP = "mm";
        internal const string formatForSecondWP = "ss";

        // Folders and archive settings BralefenFile reads. The folder names beside the program
        // follow the member names; the company folder name and the archive password are not in
        // the checkout (the folder takes the member's own name, the password is empty); archive
        // entry names are read as UTF-8.
        internal const string dirnameData = "Data";
        internal const string dirnameTable = "Table";
        internal const string dirnameDevelop = "Develop";
        internal const string dirnameBralefenDataIdentityCache = "BralefenDataIdentityCache";
        internal const string orgCompanyName = nameof(orgCompanyName);
        internal const string infomationEncoding = "utf-8";
        internal const string luckyDayPassword = "";

        // Terms CSVLoader reads. The table files are Shift-JIS (code page 932, as the engine's other
        // text files); a hex text is read through Conversion.Val with VB's "&H" prefix; model-name
        // patterns are anchored at both ends and a trailing "@" stands for any model code; a unit
        // key is attribute, model, destination, M spec and type code in the widths UnitInfo reads
        // keys in. The section markers and the separator patterns are not in the checkout: each
        // holds its own name.
        internal const string HeatexchangerCSVEncoding = "shift_jis";
        internal const string csvTermDataTypeStart = nameof(csvTermDataTypeStart);
        internal const string csvTermDataTypeStart2 = nameof(csvTermDataTypeStart2);
        internal const string csvTermDataTypeEnd = nameof(csvTermDataTypeEnd);
        internal const string csvTermDataTypeEnd2 = nameof(csvTermDataTypeEnd2);
        internal const string formatStringHexaNum = "&H{0}";
        internal const string formatStringDecNum = "{0}";
        internal const string commaRex = nameof(commaRex);
        internal const string commaRegex = nameof(commaRegex);
        internal const string factoryCodeRex = nameof(factoryCodeRex);
        internal const string regexWildCodeString = ".*";
        internal const string regexLineHead = "^";
        internal const string regexLineTail = "$";
        internal const string formatUnitKey = "{0:X2}{1:X2}{2:X1}{3:X1}{4:X2}";

        // Registry keys and command line TroubleShootingUtil finds and starts the PDF reader with.
        // The checkout does not give them: each key takes its member's name as Windows spells such
        // keys (wow6432Node is the key as it stands under HKEY_CLASSES_ROOT), the reader's program
        // file is AcroRd32.exe, and a page is opened with the reader's open parameter
        // ({0} page, {1} file).
        internal const string wow6432Node = "Wow6432Node";
        internal const string adobe = "Adobe";
        internal const string acrobatReader = "Acrobat Reader";
        internal const string acrobat = "Acrobat";
        internal const string fildHandlers = "FileHandlers";
        internal const string acroRdrDOpen = "AcroRdrDOpen";
        internal const string acroRdrFile = "AcroRdrFile";
        internal const string shell = "shell";
        internal const string command = "command";
        internal const string a10 = "10.0";
        internal const string installPath = "InstallPath";
        internal const string mainFileName = "MainFileName";
        internal const string regPdfLaucherFileName = "AcroRd32.exe";
        internal const string PDFfilePath = "/A \"page={0}\" \"{1}\"";
    }
}
