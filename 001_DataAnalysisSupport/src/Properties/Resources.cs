namespace DataAnalysisSupport.Properties
{
    /// <summary>
    /// Plain resources that the code reads as <c>Resources.X</c> and that the checkout lacks (they are
    /// not hidden strings), in their plainest working form. The connection string hands the data
    /// source to the SQL CE stand-in; the database passwords are not in the checkout and stay empty.
    /// </summary>
    internal partial class Resources
    {
        // データベース接続 ({0} data source, {1} password, {2} lock timeout; {3}-{5} are not used by SQL CE files)
        internal static string DatabaseConnectionString { get { return "Data Source={0};Password={1};Default Lock Timeout={2}"; } }
        internal static string DatabaseConnectionID { get { return ""; } }
        internal static string DatabaseConnectionPassword { get { return ""; } }
        internal static string MaintenanceToolDatabasePassword { get { return ""; } }
        internal static string ErrorMailPassword { get { return ""; } }
        internal static string TABLE_ERROR_MAIL { get { return "ErrorMail"; } }
        internal static string DBLanguage { get { return "@Language"; } }

        // チャートのスクロールバー倍率メニュー
        internal static string XMinutesOfThirdMagnification { get { return "x1/3"; } }
        internal static string XMinutesOf1Magnification { get { return "x1"; } }
        internal static string XMinutesOf2Magnification { get { return "x2"; } }
        internal static string XMinutesOf3Magnification { get { return "x3"; } }
        internal static string XMinutesOf4Magnification { get { return "x4"; } }
        internal static string XMinutesOf5Magnification { get { return "x5"; } }
        internal static string XMinutesOf7Magnification { get { return "x7"; } }
        internal static string XMinutesOf9Magnification { get { return "x9"; } }
        internal static string XMinutesOf10Magnification { get { return "x10"; } }

        // JPEG保存フォルダ名 ({0}-{5}: year, month, day, hour, minute, second)
        internal static string SaveFolderName { get { return "{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}{5:D2}"; } }

        // 解析項目 (AddChartItemForm)
        internal static string AnalysisItemControl_NoMatchRegex { get { return @"^(?<No>\d+)$"; } }
        internal static string AlarmZoneInfoManager_PropertyFormat { get { return "{0:D2}:{1}"; } }
        internal static string AlarmZoneInfoManager_NoMatchRegex { get { return @"^(?<No>\d+):(?<PropertyName>.*)$"; } }
        internal static string AlarmZoneInfoManager_OperatorFormat { get { return "{0} {1} {2}"; } }
        internal static string AlarmZoneDialog_INDEX { get { return "{0}"; } }

        internal static class Strings
        {
            // {0} section, {1} version tag, {2} assembly version
            internal static string VersionCheckMessage { get { return "{0}: {1} {2}"; } }
            internal static string ReadMeasurementMessage { get { return "{0}: {1} {2}"; } }
        }

        /// <summary>Favourites file format: section markers "#%$Name#%$" and the version tag.</summary>
        internal static class StringResources
        {
            internal static string VersionSharp { get { return "#Version1"; } }
            internal static string SectionMatch { get { return @"^#%\$(?<Name>[A-Za-z]+)#%\$$"; } }
            internal static string SectionGroupName { get { return "Name"; } }
        }
    }
}
