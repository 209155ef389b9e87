namespace TendencyAnalysis.Properties {
    // Members the code calls that Resources.Designer.cs lacks. The designer's own members read a
    // resource whose base name is a hidden bj string; these were never in the checkout and read a
    // plain resource of their own (033_TendencyAnalysis/res/Resources.Missing.resx).
    internal partial class Resources {

        /// <summary>
        /// A second manager kept apart from the designer's one, so the keys below are resolved only
        /// against their own embedded resource and never collide with or fall back to the
        /// designer's entries.
        /// </summary>
        private static global::System.Resources.ResourceManager missingResourceMan;

        /// <summary>
        /// Built lazily on first access. Concurrent first reads can each create a manager; the last
        /// assignment stays, and every instance reads the same embedded resource, so results do not
        /// differ.
        /// </summary>
        internal static global::System.Resources.ResourceManager MissingResourceManager {
            get {
                if (object.ReferenceEquals(missingResourceMan, null)) {
                    // This base name has to equal the manifest name of the embedded
                    // Resources.Missing resource. If it drifts through a renamed file or root
                    // namespace, GetString throws MissingManifestResourceException on the first
                    // lookup, for every key here alike.
                    missingResourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resources.Missing", typeof(Resources).Assembly);
                }
                return missingResourceMan;
            }
        }

        /// <summary>
        /// Every getter asks the manager afresh. ResourceManager caches the loaded resource set per
        /// culture, so repeated reads cost a dictionary lookup, not a file read.
        /// </summary>
        internal static string ADD_MainteDataInfo {
            get {
                // resourceCulture is the class-wide field, so a culture assigned for the class
                // governs these keys too. When it is null, the current UI culture chooses the
                // satellite, falling back to the neutral resource.
                return MissingResourceManager.GetString("ADD_MainteDataInfo", resourceCulture);
            }
        }

        /// <summary>
        /// A key absent from both the satellite and the neutral resource yields null, not an
        /// exception. Code that calls methods on the result then fails at that later point instead.
        /// </summary>
        internal static string ADD_MainteDataInfoList {
            get {
                return MissingResourceManager.GetString("ADD_MainteDataInfoList", resourceCulture);
            }
        }

        /// <summary>
        /// The property name and the key string are kept identical, so a rename has to be made in
        /// three places: the property, the key literal and the resx entry.
        /// </summary>
        internal static string COL_AttributeCode {
            get {
                return MissingResourceManager.GetString("COL_AttributeCode", resourceCulture);
            }
        }

        internal static string COL_Capacity {
            get {
                return MissingResourceManager.GetString("COL_Capacity", resourceCulture);
            }
        }

        internal static string COL_ClmnNo {
            get {
                return MissingResourceManager.GetString("COL_ClmnNo", resourceCulture);
            }
        }

        internal static string COL_CommonAttributeInfo {
            get {
                return MissingResourceManager.GetString("COL_CommonAttributeInfo", resourceCulture);
            }
        }

        internal static string COL_ConstData {
            get {
                return MissingResourceManager.GetString("COL_ConstData", resourceCulture);
            }
        }

        internal static string COL_Cycle {
            get {
                return MissingResourceManager.GetString("COL_Cycle", resourceCulture);
            }
        }

        internal static string COL_DataKind {
            get {
                return MissingResourceManager.GetString("COL_DataKind", resourceCulture);
            }
        }

        internal static string COL_DispPattern {
            get {
                return MissingResourceManager.GetString("COL_DispPattern", resourceCulture);
            }
        }

        internal static string COL_Group {
            get {
                return MissingResourceManager.GetString("COL_Group", resourceCulture);
            }
        }

        internal static string COL_MAXData {
            get {
                return MissingResourceManager.GetString("COL_MAXData", resourceCulture);
            }
        }

        internal static string COL_MINData {
            get {
                return MissingResourceManager.GetString("COL_MINData", resourceCulture);
            }
        }

        internal static string COL_MonDateTime {
            get {
                return MissingResourceManager.GetString("COL_MonDateTime", resourceCulture);
            }
        }

        internal static string COL_NumData {
            get {
                return MissingResourceManager.GetString("COL_NumData", resourceCulture);
            }
        }

        internal static string COL_PhysicalAddr {
            get {
                return MissingResourceManager.GetString("COL_PhysicalAddr", resourceCulture);
            }
        }

        internal static string COL_RecordNo {
            get {
                return MissingResourceManager.GetString("COL_RecordNo", resourceCulture);
            }
        }

        internal static string COL_SCName {
            get {
                return MissingResourceManager.GetString("COL_SCName", resourceCulture);
            }
        }

        internal static string COL_SubVersion {
            get {
                return MissingResourceManager.GetString("COL_SubVersion", resourceCulture);
            }
        }

        internal static string COL_TypeAbbreviation {
            get {
                return MissingResourceManager.GetString("COL_TypeAbbreviation", resourceCulture);
            }
        }

        internal static string COL_Version {
            get {
                return MissingResourceManager.GetString("COL_Version", resourceCulture);
            }
        }

        /// <summary>
        /// Lookups are case-sensitive because the manager's IgnoreCase stays false. Col_ here and
        /// COL_ above are different keys and must match the resx casing exactly.
        /// </summary>
        internal static string Col_MaintenanceHeaderName {
            get {
                return MissingResourceManager.GetString("Col_MaintenanceHeaderName", resourceCulture);
            }
        }

        /// <summary>
        /// Key and property share this exact spelling; changing either without the resx entry makes
        /// the getter return null rather than fail.
        /// </summary>
        internal static string ERR_Data {
            get {
                return MissingResourceManager.GetString("ERR_Data", resourceCulture);
            }
        }

        internal static string ERR_MaintenanceItems {
            get {
                return MissingResourceManager.GetString("ERR_MaintenanceItems", resourceCulture);
            }
        }

        internal static string ERR_ScFileNotFound {
            get {
                return MissingResourceManager.GetString("ERR_ScFileNotFound", resourceCulture);
            }
        }

        internal static string ERR_ScRemoteInfoTableNoRecord {
            get {
                return MissingResourceManager.GetString("ERR_ScRemoteInfoTableNoRecord", resourceCulture);
            }
        }

        internal static string ERR_StrTypeBname {
            get {
                return MissingResourceManager.GetString("ERR_StrTypeBname", resourceCulture);
            }
        }

        internal static string ERR_UnitAttributeNotFound {
            get {
                return MissingResourceManager.GetString("ERR_UnitAttributeNotFound", resourceCulture);
            }
        }

        /// <summary>
        /// SQL text comes from the resource like any other string, so a satellite carrying this key
        /// would replace the statement for that culture only.
        /// </summary>
        internal static string SQL9_SELECT_Pattern1to5_End {
            get {
                return MissingResourceManager.GetString("SQL9_SELECT_Pattern1to5_End", resourceCulture);
            }
        }

        internal static string SQL9_SELECT_Pattern1to5_KEY2 {
            get {
                return MissingResourceManager.GetString("SQL9_SELECT_Pattern1to5_KEY2", resourceCulture);
            }
        }

        /// <summary>
        /// Fallback works per key, so if a satellite supplies only one of header and footer, the
        /// other still comes from the neutral resource.
        /// </summary>
        internal static string SQLCONNECT_Footer_sqlce {
            get {
                return MissingResourceManager.GetString("SQLCONNECT_Footer_sqlce", resourceCulture);
            }
        }

        internal static string SQLCONNECT_Header_sqlce {
            get {
                return MissingResourceManager.GetString("SQLCONNECT_Header_sqlce", resourceCulture);
            }
        }

        /// <summary>
        /// Returned verbatim: GetString applies no trimming or substitution, so the stored
        /// statement reaches the caller unchanged.
        /// </summary>
        internal static string SQL_SELECT_CLMN_NO {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_CLMN_NO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_INFO {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_DISP_PATTERN_INFO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_NAME_MAX {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_DISP_PATTERN_NAME_MAX", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_NO_FORMAT {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_DISP_PATTERN_NO_FORMAT", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_WHERE_END {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_DISP_PATTERN_WHERE_END", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_WHERE_START {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_DISP_PATTERN_WHERE_START", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_DATA {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_I60_DATA", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_DATA_FROM {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_I60_DATA_FROM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_MONITOR {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_I60_MONITOR", resourceCulture);
            }
        }

        internal static string SQL_SELECT_MAINTE_ITEM {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_MAINTE_ITEM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_MONITOR_INFO {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_MONITOR_INFO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_PHYSICAL_ADDR {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_PHYSICAL_ADDR", resourceCulture);
            }
        }

        internal static string SQL_SELECT_PHYSICAL_WHERE_END {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_PHYSICAL_WHERE_END", resourceCulture);
            }
        }

        internal static string SQL_SELECT_REMOTEINFO_DB {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_REMOTEINFO_DB", resourceCulture);
            }
        }

        internal static string SQL_SELECT_UNIT_ADDITIONAL_PARAM {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_UNIT_ADDITIONAL_PARAM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_UNIT_ATTRIBUTE_INFO {
            get {
                return MissingResourceManager.GetString("SQL_SELECT_UNIT_ATTRIBUTE_INFO", resourceCulture);
            }
        }

        internal static string STR_AccessInfoAttributeCode {
            get {
                return MissingResourceManager.GetString("STR_AccessInfoAttributeCode", resourceCulture);
            }
        }

        internal static string STR_AccessInfoTypeName {
            get {
                return MissingResourceManager.GetString("STR_AccessInfoTypeName", resourceCulture);
            }
        }

        internal static string STR_AccessInfoTypeNameEnd {
            get {
                return MissingResourceManager.GetString("STR_AccessInfoTypeNameEnd", resourceCulture);
            }
        }

        internal static string STR_AdditionalParam {
            get {
                return MissingResourceManager.GetString("STR_AdditionalParam", resourceCulture);
            }
        }

        internal static string STR_ArrayIndex {
            get {
                return MissingResourceManager.GetString("STR_ArrayIndex", resourceCulture);
            }
        }

        internal static string STR_Attribute {
            get {
                return MissingResourceManager.GetString("STR_Attribute", resourceCulture);
            }
        }

        internal static string STR_AttributeCodeStr {
            get {
                return MissingResourceManager.GetString("STR_AttributeCodeStr", resourceCulture);
            }
        }

        /// <summary>
        /// Any format placeholders inside the value are filled only by the caller, and a null
        /// result passed to string.Format raises ArgumentNullException.
        /// </summary>
        internal static string STR_AttributeFormat02X {
            get {
                return MissingResourceManager.GetString("STR_AttributeFormat02X", resourceCulture);
            }
        }

        internal static string STR_ByteNumberConversionFailure {
            get {
                return MissingResourceManager.GetString("STR_ByteNumberConversionFailure", resourceCulture);
            }
        }

        internal static string STR_CapacityIsNotInUnitAdditionalParamInfo {
            get {
                return MissingResourceManager.GetString("STR_CapacityIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_CircuitInfoShowingSkip {
            get {
                return MissingResourceManager.GetString("STR_CircuitInfoShowingSkip", resourceCulture);
            }
        }

        /// <summary>
        /// No trimming is applied, so any surrounding whitespace stored in the value reaches the
        /// caller intact.
        /// </summary>
        internal static string STR_Comma {
            get {
                return MissingResourceManager.GetString("STR_Comma", resourceCulture);
            }
        }

        internal static string STR_DbClose {
            get {
                return MissingResourceManager.GetString("STR_DbClose", resourceCulture);
            }
        }

        internal static string STR_DbDataCycle {
            get {
                return MissingResourceManager.GetString("STR_DbDataCycle", resourceCulture);
            }
        }

        internal static string STR_DbOpen {
            get {
                return MissingResourceManager.GetString("STR_DbOpen", resourceCulture);
            }
        }

        internal static string STR_DispPatternNameStr {
            get {
                return MissingResourceManager.GetString("STR_DispPatternNameStr", resourceCulture);
            }
        }

        internal static string STR_DispPatternStr {
            get {
                return MissingResourceManager.GetString("STR_DispPatternStr", resourceCulture);
            }
        }

        internal static string STR_FuncEnd {
            get {
                return MissingResourceManager.GetString("STR_FuncEnd", resourceCulture);
            }
        }

        internal static string STR_FuncEndStr {
            get {
                return MissingResourceManager.GetString("STR_FuncEndStr", resourceCulture);
            }
        }

        internal static string STR_FuncStart {
            get {
                return MissingResourceManager.GetString("STR_FuncStart", resourceCulture);
            }
        }

        internal static string STR_GetI00AllReocrdEnd {
            get {
                return MissingResourceManager.GetString("STR_GetI00AllReocrdEnd", resourceCulture);
            }
        }

        internal static string STR_GetI00_ALLrecordStart {
            get {
                return MissingResourceManager.GetString("STR_GetI00_ALLrecordStart", resourceCulture);
            }
        }

        internal static string STR_GetRemoteInfoStart {
            get {
                return MissingResourceManager.GetString("STR_GetRemoteInfoStart", resourceCulture);
            }
        }

        internal static string STR_GetUnitAttributeInfo {
            get {
                return MissingResourceManager.GetString("STR_GetUnitAttributeInfo", resourceCulture);
            }
        }

        internal static string STR_GetUnitAttributeInfoIsZero {
            get {
                return MissingResourceManager.GetString("STR_GetUnitAttributeInfoIsZero", resourceCulture);
            }
        }

        internal static string STR_GetUnitTypeName {
            get {
                return MissingResourceManager.GetString("STR_GetUnitTypeName", resourceCulture);
            }
        }

        internal static string STR_Index {
            get {
                return MissingResourceManager.GetString("STR_Index", resourceCulture);
            }
        }

        internal static string STR_MAX {
            get {
                return MissingResourceManager.GetString("STR_MAX", resourceCulture);
            }
        }

        internal static string STR_MatchingCapacity {
            get {
                return MissingResourceManager.GetString("STR_MatchingCapacity", resourceCulture);
            }
        }

        internal static string STR_MatchingCapacityInExtractConditionList {
            get {
                return MissingResourceManager.GetString("STR_MatchingCapacityInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MatchingTypeName {
            get {
                return MissingResourceManager.GetString("STR_MatchingTypeName", resourceCulture);
            }
        }

        internal static string STR_MatchingTypeNameIsNotInExtractConditionList {
            get {
                return MissingResourceManager.GetString("STR_MatchingTypeNameIsNotInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MatchingVersion {
            get {
                return MissingResourceManager.GetString("STR_MatchingVersion", resourceCulture);
            }
        }

        internal static string STR_MatchingVersionInExtractConditionList {
            get {
                return MissingResourceManager.GetString("STR_MatchingVersionInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MenteName {
            get {
                return MissingResourceManager.GetString("STR_MenteName", resourceCulture);
            }
        }

        internal static string STR_NoData {
            get {
                return MissingResourceManager.GetString("STR_NoData", resourceCulture);
            }
        }

        internal static string STR_NoMatchingCapcity {
            get {
                return MissingResourceManager.GetString("STR_NoMatchingCapcity", resourceCulture);
            }
        }

        internal static string STR_NoMatchingTypeName {
            get {
                return MissingResourceManager.GetString("STR_NoMatchingTypeName", resourceCulture);
            }
        }

        internal static string STR_NoMatchingVersion {
            get {
                return MissingResourceManager.GetString("STR_NoMatchingVersion", resourceCulture);
            }
        }

        internal static string STR_OverFlow {
            get {
                return MissingResourceManager.GetString("STR_OverFlow", resourceCulture);
            }
        }

        internal static string STR_ReadFail {
            get {
                return MissingResourceManager.GetString("STR_ReadFail", resourceCulture);
            }
        }

        internal static string STR_RemoteCycle {
            get {
                return MissingResourceManager.GetString("STR_RemoteCycle", resourceCulture);
            }
        }

        internal static string STR_ReturnResult {
            get {
                return MissingResourceManager.GetString("STR_ReturnResult", resourceCulture);
            }
        }

        internal static string STR_RoundOffRoundingOff {
            get {
                return MissingResourceManager.GetString("STR_RoundOffRoundingOff", resourceCulture);
            }
        }

        internal static string STR_RoundingOff {
            get {
                return MissingResourceManager.GetString("STR_RoundingOff", resourceCulture);
            }
        }

        internal static string STR_SCLayout_FAIL {
            get {
                return MissingResourceManager.GetString("STR_SCLayout_FAIL", resourceCulture);
            }
        }

        internal static string STR_ScFilePath {
            get {
                return MissingResourceManager.GetString("STR_ScFilePath", resourceCulture);
            }
        }

        internal static string STR_ScIndex {
            get {
                return MissingResourceManager.GetString("STR_ScIndex", resourceCulture);
            }
        }

        internal static string STR_ScLayoutTableNoRecord {
            get {
                return MissingResourceManager.GetString("STR_ScLayoutTableNoRecord", resourceCulture);
            }
        }

        internal static string STR_ScName {
            get {
                return MissingResourceManager.GetString("STR_ScName", resourceCulture);
            }
        }

        internal static string STR_SearchOperationFailed {
            get {
                return MissingResourceManager.GetString("STR_SearchOperationFailed", resourceCulture);
            }
        }

        internal static string STR_SearchTypeName {
            get {
                return MissingResourceManager.GetString("STR_SearchTypeName", resourceCulture);
            }
        }

        internal static string STR_Space2 {
            get {
                return MissingResourceManager.GetString("STR_Space2", resourceCulture);
            }
        }

        internal static string STR_SqlSentence {
            get {
                return MissingResourceManager.GetString("STR_SqlSentence", resourceCulture);
            }
        }

        internal static string STR_System {
            get {
                return MissingResourceManager.GetString("STR_System", resourceCulture);
            }
        }

        internal static string STR_TERM {
            get {
                return MissingResourceManager.GetString("STR_TERM", resourceCulture);
            }
        }

        internal static string STR_TypeName {
            get {
                return MissingResourceManager.GetString("STR_TypeName", resourceCulture);
            }
        }

        internal static string STR_TypeNameIsNotInUnitAdditionalParamInfo {
            get {
                return MissingResourceManager.GetString("STR_TypeNameIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_UnitAdditionalParamNone {
            get {
                return MissingResourceManager.GetString("STR_UnitAdditionalParamNone", resourceCulture);
            }
        }

        internal static string STR_UnitAttributeCode {
            get {
                return MissingResourceManager.GetString("STR_UnitAttributeCode", resourceCulture);
            }
        }

        internal static string STR_UnitAttributeName {
            get {
                return MissingResourceManager.GetString("STR_UnitAttributeName", resourceCulture);
            }
        }

        internal static string STR_UnitName {
            get {
                return MissingResourceManager.GetString("STR_UnitName", resourceCulture);
            }
        }

        internal static string STR_VersionIsNotInUnitAdditionalParamInfo {
            get {
                return MissingResourceManager.GetString("STR_VersionIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_ViewInfoCapacity {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoCapacity", resourceCulture);
            }
        }

        internal static string STR_ViewInfoGroupNo {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoGroupNo", resourceCulture);
            }
        }

        internal static string STR_ViewInfoPhysicalAddr {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoPhysicalAddr", resourceCulture);
            }
        }

        internal static string STR_ViewInfoRefrigerantSystem {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoRefrigerantSystem", resourceCulture);
            }
        }

        internal static string STR_ViewInfoSubVersion {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoSubVersion", resourceCulture);
            }
        }

        internal static string STR_ViewInfoTypeName {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoTypeName", resourceCulture);
            }
        }

        internal static string STR_ViewInfoVersion {
            get {
                return MissingResourceManager.GetString("STR_ViewInfoVersion", resourceCulture);
            }
        }

        internal static string STR_dispPattern {
            get {
                return MissingResourceManager.GetString("STR_dispPattern", resourceCulture);
            }
        }

        internal static string STR_systemNo {
            get {
                return MissingResourceManager.GetString("STR_systemNo", resourceCulture);
            }
        }

        internal static string STR_unitAdditionalParamInfoIsNull {
            get {
                return MissingResourceManager.GetString("STR_unitAdditionalParamInfoIsNull", resourceCulture);
            }
        }

        internal static string STR_unitCapacityIsNull {
            get {
                return MissingResourceManager.GetString("STR_unitCapacityIsNull", resourceCulture);
            }
        }

        internal static string STR_unitTypeNameIsNull {
            get {
                return MissingResourceManager.GetString("STR_unitTypeNameIsNull", resourceCulture);
            }
        }

        internal static string STR_unitVersionIsNull {
            get {
                return MissingResourceManager.GetString("STR_unitVersionIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// Under case-sensitive lookup, Str_ keys are distinct from STR_ keys; the three casings in
        /// this class map to separate resx entries.
        /// </summary>
        internal static string Str_ViewInfoScCount {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoScCount", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScCycle {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoScCycle", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScName {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoScName", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScStart {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoScStart", resourceCulture);
            }
        }

        internal static string Str_ViewInfoUnitAttributeCode {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoUnitAttributeCode", resourceCulture);
            }
        }

        internal static string Str_ViewInfoUnitAttributeName {
            get {
                return MissingResourceManager.GetString("Str_ViewInfoUnitAttributeName", resourceCulture);
            }
        }

        internal static string ViewInfoMaintItemStr {
            get {
                return MissingResourceManager.GetString("ViewInfoMaintItemStr", resourceCulture);
            }
        }
    }
}
