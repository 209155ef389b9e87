namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormMain.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormMain {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormMain() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormMain", typeof(Resource_FormMain).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string FormDayText {
            get {
                return ResourceManager.GetString("FormDayText", resourceCulture);
            }
        }

        internal static string FormMainCSVSaveDialogFilter {
            get {
                return ResourceManager.GetString("FormMainCSVSaveDialogFilter", resourceCulture);
            }
        }

        internal static string FormMainCSVSaveDialogTitle {
            get {
                return ResourceManager.GetString("FormMainCSVSaveDialogTitle", resourceCulture);
            }
        }

        internal static string FormMainErrBeSure {
            get {
                return ResourceManager.GetString("FormMainErrBeSure", resourceCulture);
            }
        }

        internal static string FormMainErrCannotExecute {
            get {
                return ResourceManager.GetString("FormMainErrCannotExecute", resourceCulture);
            }
        }

        internal static string FormMainErrDBAccess {
            get {
                return ResourceManager.GetString("FormMainErrDBAccess", resourceCulture);
            }
        }

        internal static string FormMainErrDBListAccess {
            get {
                return ResourceManager.GetString("FormMainErrDBListAccess", resourceCulture);
            }
        }

        internal static string FormMainErrMsgErrString {
            get {
                return ResourceManager.GetString("FormMainErrMsgErrString", resourceCulture);
            }
        }

        internal static string FormMainErrMsgSeries {
            get {
                return ResourceManager.GetString("FormMainErrMsgSeries", resourceCulture);
            }
        }

        internal static string FormMainErrMsgSeries1 {
            get {
                return ResourceManager.GetString("FormMainErrMsgSeries1", resourceCulture);
            }
        }

        internal static string FormMainErrMsgSeries2 {
            get {
                return ResourceManager.GetString("FormMainErrMsgSeries2", resourceCulture);
            }
        }

        internal static string FormMainErrPresetFileAutoError {
            get {
                return ResourceManager.GetString("FormMainErrPresetFileAutoError", resourceCulture);
            }
        }

        internal static string FormMainErrPresetFileBroken {
            get {
                return ResourceManager.GetString("FormMainErrPresetFileBroken", resourceCulture);
            }
        }

        internal static string FormMainErrSaveCSV {
            get {
                return ResourceManager.GetString("FormMainErrSaveCSV", resourceCulture);
            }
        }

        internal static string FormMainErrSaveJPEG {
            get {
                return ResourceManager.GetString("FormMainErrSaveJPEG", resourceCulture);
            }
        }

        internal static string FormMainFormulaDetailSettingErrString {
            get {
                return ResourceManager.GetString("FormMainFormulaDetailSettingErrString", resourceCulture);
            }
        }

        internal static string FormMainJPEGSaveDialogFilter {
            get {
                return ResourceManager.GetString("FormMainJPEGSaveDialogFilter", resourceCulture);
            }
        }

        internal static string FormMainJPEGSaveDialogTitle {
            get {
                return ResourceManager.GetString("FormMainJPEGSaveDialogTitle", resourceCulture);
            }
        }

        internal static string FormMainMsgString {
            get {
                return ResourceManager.GetString("FormMainMsgString", resourceCulture);
            }
        }

        internal static string FormMainSetBlankFormulaErrString {
            get {
                return ResourceManager.GetString("FormMainSetBlankFormulaErrString", resourceCulture);
            }
        }

        internal static string FormMainSetTempAndPressureErrString {
            get {
                return ResourceManager.GetString("FormMainSetTempAndPressureErrString", resourceCulture);
            }
        }

        internal static string FormMainWarningMsgString {
            get {
                return ResourceManager.GetString("FormMainWarningMsgString", resourceCulture);
            }
        }

        internal static string FormMainWarningSCChange1 {
            get {
                return ResourceManager.GetString("FormMainWarningSCChange1", resourceCulture);
            }
        }

        internal static string FormMainWarningSCChange2 {
            get {
                return ResourceManager.GetString("FormMainWarningSCChange2", resourceCulture);
            }
        }

        internal static string FormMainWarningTermChange {
            get {
                return ResourceManager.GetString("FormMainWarningTermChange", resourceCulture);
            }
        }

        internal static string FormMainWarningUnitTypeChange {
            get {
                return ResourceManager.GetString("FormMainWarningUnitTypeChange", resourceCulture);
            }
        }

        internal static string FormMonth1 {
            get {
                return ResourceManager.GetString("FormMonth1", resourceCulture);
            }
        }

        internal static string FormMonth10 {
            get {
                return ResourceManager.GetString("FormMonth10", resourceCulture);
            }
        }

        internal static string FormMonth11 {
            get {
                return ResourceManager.GetString("FormMonth11", resourceCulture);
            }
        }

        internal static string FormMonth12 {
            get {
                return ResourceManager.GetString("FormMonth12", resourceCulture);
            }
        }

        internal static string FormMonth2 {
            get {
                return ResourceManager.GetString("FormMonth2", resourceCulture);
            }
        }

        internal static string FormMonth3 {
            get {
                return ResourceManager.GetString("FormMonth3", resourceCulture);
            }
        }

        internal static string FormMonth4 {
            get {
                return ResourceManager.GetString("FormMonth4", resourceCulture);
            }
        }

        internal static string FormMonth5 {
            get {
                return ResourceManager.GetString("FormMonth5", resourceCulture);
            }
        }

        internal static string FormMonth6 {
            get {
                return ResourceManager.GetString("FormMonth6", resourceCulture);
            }
        }

        internal static string FormMonth7 {
            get {
                return ResourceManager.GetString("FormMonth7", resourceCulture);
            }
        }

        internal static string FormMonth8 {
            get {
                return ResourceManager.GetString("FormMonth8", resourceCulture);
            }
        }

        internal static string FormMonth9 {
            get {
                return ResourceManager.GetString("FormMonth9", resourceCulture);
            }
        }

        internal static string FormWeekDay0 {
            get {
                return ResourceManager.GetString("FormWeekDay0", resourceCulture);
            }
        }

        internal static string FormWeekDay1 {
            get {
                return ResourceManager.GetString("FormWeekDay1", resourceCulture);
            }
        }

        internal static string FormWeekDay2 {
            get {
                return ResourceManager.GetString("FormWeekDay2", resourceCulture);
            }
        }

        internal static string FormWeekDay3 {
            get {
                return ResourceManager.GetString("FormWeekDay3", resourceCulture);
            }
        }

        internal static string FormWeekDay4 {
            get {
                return ResourceManager.GetString("FormWeekDay4", resourceCulture);
            }
        }

        internal static string FormWeekDay5 {
            get {
                return ResourceManager.GetString("FormWeekDay5", resourceCulture);
            }
        }

        internal static string FormWeekDay6 {
            get {
                return ResourceManager.GetString("FormWeekDay6", resourceCulture);
            }
        }

        internal static string FormYearText {
            get {
                return ResourceManager.GetString("FormYearText", resourceCulture);
            }
        }

        internal static string GroupingTypeBlock {
            get {
                return ResourceManager.GetString("GroupingTypeBlock", resourceCulture);
            }
        }

        internal static string GroupingTypeCapacity {
            get {
                return ResourceManager.GetString("GroupingTypeCapacity", resourceCulture);
            }
        }

        internal static string GroupingTypeGroup {
            get {
                return ResourceManager.GetString("GroupingTypeGroup", resourceCulture);
            }
        }

        internal static string GroupingTypeLocation {
            get {
                return ResourceManager.GetString("GroupingTypeLocation", resourceCulture);
            }
        }

        internal static string GroupingTypeRefrigerantSystem {
            get {
                return ResourceManager.GetString("GroupingTypeRefrigerantSystem", resourceCulture);
            }
        }

        internal static string GroupingTypeSwSubVersion {
            get {
                return ResourceManager.GetString("GroupingTypeSwSubVersion", resourceCulture);
            }
        }

        internal static string GroupingTypeSwVersion {
            get {
                return ResourceManager.GetString("GroupingTypeSwVersion", resourceCulture);
            }
        }

        internal static string GroupingTypeTermDate {
            get {
                return ResourceManager.GetString("GroupingTypeTermDate", resourceCulture);
            }
        }

        internal static string GroupingTypeTermMonth {
            get {
                return ResourceManager.GetString("GroupingTypeTermMonth", resourceCulture);
            }
        }

        internal static string GroupingTypeTermWeekday {
            get {
                return ResourceManager.GetString("GroupingTypeTermWeekday", resourceCulture);
            }
        }

        internal static string GroupingTypeTermYear {
            get {
                return ResourceManager.GetString("GroupingTypeTermYear", resourceCulture);
            }
        }

        internal static string GroupingTypeTypeName {
            get {
                return ResourceManager.GetString("GroupingTypeTypeName", resourceCulture);
            }
        }

        internal static string GroupingTypeUnit {
            get {
                return ResourceManager.GetString("GroupingTypeUnit", resourceCulture);
            }
        }

        internal static string labelConditionSelectXAxis {
            get {
                return ResourceManager.GetString("labelConditionSelectXAxis", resourceCulture);
            }
        }

        internal static string labelConditionSelectYAxis {
            get {
                return ResourceManager.GetString("labelConditionSelectYAxis", resourceCulture);
            }
        }

        internal static string log_buttonConditionSelectSeriesI {
            get {
                return ResourceManager.GetString("log_buttonConditionSelectSeriesI", resourceCulture);
            }
        }

        internal static string log_buttonConditionSelectSeriesI2 {
            get {
                return ResourceManager.GetString("log_buttonConditionSelectSeriesI2", resourceCulture);
            }
        }

        internal static string log_buttonGroupTypeDetailSeries1_Click {
            get {
                return ResourceManager.GetString("log_buttonGroupTypeDetailSeries1_Click", resourceCulture);
            }
        }

        internal static string log_buttonGroupTypeDetailSeries2_Click {
            get {
                return ResourceManager.GetString("log_buttonGroupTypeDetailSeries2_Click", resourceCulture);
            }
        }

        internal static string log_buttonGroupingTypeChangeSeries1_Click {
            get {
                return ResourceManager.GetString("log_buttonGroupingTypeChangeSeries1_Click", resourceCulture);
            }
        }

        internal static string log_buttonGroupingTypeChangeSeries2_Click {
            get {
                return ResourceManager.GetString("log_buttonGroupingTypeChangeSeries2_Click", resourceCulture);
            }
        }

        internal static string log_show_input_setting {
            get {
                return ResourceManager.GetString("log_show_input_setting", resourceCulture);
            }
        }

        internal static string log_バージョン情報ToolStripMenuItem_Click {
            get {
                return ResourceManager.GetString("log_バージョン情報ToolStripMenuItem_Click", resourceCulture);
            }
        }

        internal static string log_単位の設定ToolStripMenuItem_Click {
            get {
                return ResourceManager.GetString("log_単位の設定ToolStripMenuItem_Click", resourceCulture);
            }
        }
    }
}
