namespace TendencyAnalysis.Properties {
    // Members the code calls that the designer class in Resources.Designer.cs lacks.
    // They read through the class's ResourceManager, whose base name is a hidden bj string, so
    // they stop there like the designer's own members; no .resx can be shipped for them.
    internal partial class Resources {

        internal static string ADD_MainteDataInfo {
            get {
                return ResourceManager.GetString("ADD_MainteDataInfo", resourceCulture);
            }
        }

        internal static string ADD_MainteDataInfoList {
            get {
                return ResourceManager.GetString("ADD_MainteDataInfoList", resourceCulture);
            }
        }

        internal static string COL_AttributeCode {
            get {
                return ResourceManager.GetString("COL_AttributeCode", resourceCulture);
            }
        }

        internal static string COL_Capacity {
            get {
                return ResourceManager.GetString("COL_Capacity", resourceCulture);
            }
        }

        internal static string COL_ClmnNo {
            get {
                return ResourceManager.GetString("COL_ClmnNo", resourceCulture);
            }
        }

        internal static string COL_CommonAttributeInfo {
            get {
                return ResourceManager.GetString("COL_CommonAttributeInfo", resourceCulture);
            }
        }

        internal static string COL_ConstData {
            get {
                return ResourceManager.GetString("COL_ConstData", resourceCulture);
            }
        }

        internal static string COL_Cycle {
            get {
                return ResourceManager.GetString("COL_Cycle", resourceCulture);
            }
        }

        internal static string COL_DataKind {
            get {
                return ResourceManager.GetString("COL_DataKind", resourceCulture);
            }
        }

        internal static string COL_DispPattern {
            get {
                return ResourceManager.GetString("COL_DispPattern", resourceCulture);
            }
        }

        internal static string COL_Group {
            get {
                return ResourceManager.GetString("COL_Group", resourceCulture);
            }
        }

        internal static string COL_MAXData {
            get {
                return ResourceManager.GetString("COL_MAXData", resourceCulture);
            }
        }

        internal static string COL_MINData {
            get {
                return ResourceManager.GetString("COL_MINData", resourceCulture);
            }
        }

        internal static string COL_MonDateTime {
            get {
                return ResourceManager.GetString("COL_MonDateTime", resourceCulture);
            }
        }

        internal static string COL_NumData {
            get {
                return ResourceManager.GetString("COL_NumData", resourceCulture);
            }
        }

        internal static string COL_PhysicalAddr {
            get {
                return ResourceManager.GetString("COL_PhysicalAddr", resourceCulture);
            }
        }

        internal static string COL_RecordNo {
            get {
                return ResourceManager.GetString("COL_RecordNo", resourceCulture);
            }
        }

        internal static string COL_SCName {
            get {
                return ResourceManager.GetString("COL_SCName", resourceCulture);
            }
        }

        internal static string COL_SubVersion {
            get {
                return ResourceManager.GetString("COL_SubVersion", resourceCulture);
            }
        }

        internal static string COL_TypeAbbreviation {
            get {
                return ResourceManager.GetString("COL_TypeAbbreviation", resourceCulture);
            }
        }

        internal static string COL_Version {
            get {
                return ResourceManager.GetString("COL_Version", resourceCulture);
            }
        }

        internal static string Col_MaintenanceHeaderName {
            get {
                return ResourceManager.GetString("Col_MaintenanceHeaderName", resourceCulture);
            }
        }

        internal static string ERR_Data {
            get {
                return ResourceManager.GetString("ERR_Data", resourceCulture);
            }
        }

        internal static string ERR_MaintenanceItems {
            get {
                return ResourceManager.GetString("ERR_MaintenanceItems", resourceCulture);
            }
        }

        internal static string ERR_ScFileNotFound {
            get {
                return ResourceManager.GetString("ERR_ScFileNotFound", resourceCulture);
            }
        }

        internal static string ERR_ScRemoteInfoTableNoRecord {
            get {
                return ResourceManager.GetString("ERR_ScRemoteInfoTableNoRecord", resourceCulture);
            }
        }

        internal static string ERR_StrTypeBname {
            get {
                return ResourceManager.GetString("ERR_StrTypeBname", resourceCulture);
            }
        }

        internal static string ERR_UnitAttributeNotFound {
            get {
                return ResourceManager.GetString("ERR_UnitAttributeNotFound", resourceCulture);
            }
        }

        internal static string SQL9_SELECT_Pattern1to5_End {
            get {
                return ResourceManager.GetString("SQL9_SELECT_Pattern1to5_End", resourceCulture);
            }
        }

        internal static string SQL9_SELECT_Pattern1to5_KEY2 {
            get {
                return ResourceManager.GetString("SQL9_SELECT_Pattern1to5_KEY2", resourceCulture);
            }
        }

        internal static string SQLCONNECT_Footer_sqlce {
            get {
                return ResourceManager.GetString("SQLCONNECT_Footer_sqlce", resourceCulture);
            }
        }

        internal static string SQLCONNECT_Header_sqlce {
            get {
                return ResourceManager.GetString("SQLCONNECT_Header_sqlce", resourceCulture);
            }
        }

        internal static string SQL_SELECT_CLMN_NO {
            get {
                return ResourceManager.GetString("SQL_SELECT_CLMN_NO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_INFO {
            get {
                return ResourceManager.GetString("SQL_SELECT_DISP_PATTERN_INFO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_NAME_MAX {
            get {
                return ResourceManager.GetString("SQL_SELECT_DISP_PATTERN_NAME_MAX", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_NO_FORMAT {
            get {
                return ResourceManager.GetString("SQL_SELECT_DISP_PATTERN_NO_FORMAT", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_WHERE_END {
            get {
                return ResourceManager.GetString("SQL_SELECT_DISP_PATTERN_WHERE_END", resourceCulture);
            }
        }

        internal static string SQL_SELECT_DISP_PATTERN_WHERE_START {
            get {
                return ResourceManager.GetString("SQL_SELECT_DISP_PATTERN_WHERE_START", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_DATA {
            get {
                return ResourceManager.GetString("SQL_SELECT_I60_DATA", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_DATA_FROM {
            get {
                return ResourceManager.GetString("SQL_SELECT_I60_DATA_FROM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_I60_MONITOR {
            get {
                return ResourceManager.GetString("SQL_SELECT_I60_MONITOR", resourceCulture);
            }
        }

        internal static string SQL_SELECT_MAINTE_ITEM {
            get {
                return ResourceManager.GetString("SQL_SELECT_MAINTE_ITEM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_MONITOR_INFO {
            get {
                return ResourceManager.GetString("SQL_SELECT_MONITOR_INFO", resourceCulture);
            }
        }

        internal static string SQL_SELECT_PHYSICAL_ADDR {
            get {
                return ResourceManager.GetString("SQL_SELECT_PHYSICAL_ADDR", resourceCulture);
            }
        }

        internal static string SQL_SELECT_PHYSICAL_WHERE_END {
            get {
                return ResourceManager.GetString("SQL_SELECT_PHYSICAL_WHERE_END", resourceCulture);
            }
        }

        internal static string SQL_SELECT_REMOTEINFO_DB {
            get {
                return ResourceManager.GetString("SQL_SELECT_REMOTEINFO_DB", resourceCulture);
            }
        }

        internal static string SQL_SELECT_UNIT_ADDITIONAL_PARAM {
            get {
                return ResourceManager.GetString("SQL_SELECT_UNIT_ADDITIONAL_PARAM", resourceCulture);
            }
        }

        internal static string SQL_SELECT_UNIT_ATTRIBUTE_INFO {
            get {
                return ResourceManager.GetString("SQL_SELECT_UNIT_ATTRIBUTE_INFO", resourceCulture);
            }
        }

        internal static string STR_AccessInfoAttributeCode {
            get {
                return ResourceManager.GetString("STR_AccessInfoAttributeCode", resourceCulture);
            }
        }

        internal static string STR_AccessInfoTypeName {
            get {
                return ResourceManager.GetString("STR_AccessInfoTypeName", resourceCulture);
            }
        }

        internal static string STR_AccessInfoTypeNameEnd {
            get {
                return ResourceManager.GetString("STR_AccessInfoTypeNameEnd", resourceCulture);
            }
        }

        internal static string STR_AdditionalParam {
            get {
                return ResourceManager.GetString("STR_AdditionalParam", resourceCulture);
            }
        }

        internal static string STR_ArrayIndex {
            get {
                return ResourceManager.GetString("STR_ArrayIndex", resourceCulture);
            }
        }

        internal static string STR_Attribute {
            get {
                return ResourceManager.GetString("STR_Attribute", resourceCulture);
            }
        }

        internal static string STR_AttributeCodeStr {
            get {
                return ResourceManager.GetString("STR_AttributeCodeStr", resourceCulture);
            }
        }

        internal static string STR_AttributeFormat02X {
            get {
                return ResourceManager.GetString("STR_AttributeFormat02X", resourceCulture);
            }
        }

        internal static string STR_ByteNumberConversionFailure {
            get {
                return ResourceManager.GetString("STR_ByteNumberConversionFailure", resourceCulture);
            }
        }

        internal static string STR_CapacityIsNotInUnitAdditionalParamInfo {
            get {
                return ResourceManager.GetString("STR_CapacityIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_CircuitInfoShowingSkip {
            get {
                return ResourceManager.GetString("STR_CircuitInfoShowingSkip", resourceCulture);
            }
        }

        internal static string STR_Comma {
            get {
                return ResourceManager.GetString("STR_Comma", resourceCulture);
            }
        }

        internal static string STR_DbClose {
            get {
                return ResourceManager.GetString("STR_DbClose", resourceCulture);
            }
        }

        internal static string STR_DbDataCycle {
            get {
                return ResourceManager.GetString("STR_DbDataCycle", resourceCulture);
            }
        }

        internal static string STR_DbOpen {
            get {
                return ResourceManager.GetString("STR_DbOpen", resourceCulture);
            }
        }

        internal static string STR_DispPatternNameStr {
            get {
                return ResourceManager.GetString("STR_DispPatternNameStr", resourceCulture);
            }
        }

        internal static string STR_DispPatternStr {
            get {
                return ResourceManager.GetString("STR_DispPatternStr", resourceCulture);
            }
        }

        internal static string STR_FuncEnd {
            get {
                return ResourceManager.GetString("STR_FuncEnd", resourceCulture);
            }
        }

        internal static string STR_FuncEndStr {
            get {
                return ResourceManager.GetString("STR_FuncEndStr", resourceCulture);
            }
        }

        internal static string STR_FuncStart {
            get {
                return ResourceManager.GetString("STR_FuncStart", resourceCulture);
            }
        }

        internal static string STR_GetI00AllReocrdEnd {
            get {
                return ResourceManager.GetString("STR_GetI00AllReocrdEnd", resourceCulture);
            }
        }

        internal static string STR_GetI00_ALLrecordStart {
            get {
                return ResourceManager.GetString("STR_GetI00_ALLrecordStart", resourceCulture);
            }
        }

        internal static string STR_GetRemoteInfoStart {
            get {
                return ResourceManager.GetString("STR_GetRemoteInfoStart", resourceCulture);
            }
        }

        internal static string STR_GetUnitAttributeInfo {
            get {
                return ResourceManager.GetString("STR_GetUnitAttributeInfo", resourceCulture);
            }
        }

        internal static string STR_GetUnitAttributeInfoIsZero {
            get {
                return ResourceManager.GetString("STR_GetUnitAttributeInfoIsZero", resourceCulture);
            }
        }

        internal static string STR_GetUnitTypeName {
            get {
                return ResourceManager.GetString("STR_GetUnitTypeName", resourceCulture);
            }
        }

        internal static string STR_Index {
            get {
                return ResourceManager.GetString("STR_Index", resourceCulture);
            }
        }

        internal static string STR_MAX {
            get {
                return ResourceManager.GetString("STR_MAX", resourceCulture);
            }
        }

        internal static string STR_MatchingCapacity {
            get {
                return ResourceManager.GetString("STR_MatchingCapacity", resourceCulture);
            }
        }

        internal static string STR_MatchingCapacityInExtractConditionList {
            get {
                return ResourceManager.GetString("STR_MatchingCapacityInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MatchingTypeName {
            get {
                return ResourceManager.GetString("STR_MatchingTypeName", resourceCulture);
            }
        }

        internal static string STR_MatchingTypeNameIsNotInExtractConditionList {
            get {
                return ResourceManager.GetString("STR_MatchingTypeNameIsNotInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MatchingVersion {
            get {
                return ResourceManager.GetString("STR_MatchingVersion", resourceCulture);
            }
        }

        internal static string STR_MatchingVersionInExtractConditionList {
            get {
                return ResourceManager.GetString("STR_MatchingVersionInExtractConditionList", resourceCulture);
            }
        }

        internal static string STR_MenteName {
            get {
                return ResourceManager.GetString("STR_MenteName", resourceCulture);
            }
        }

        internal static string STR_NoData {
            get {
                return ResourceManager.GetString("STR_NoData", resourceCulture);
            }
        }

        internal static string STR_NoMatchingCapcity {
            get {
                return ResourceManager.GetString("STR_NoMatchingCapcity", resourceCulture);
            }
        }

        internal static string STR_NoMatchingTypeName {
            get {
                return ResourceManager.GetString("STR_NoMatchingTypeName", resourceCulture);
            }
        }

        internal static string STR_NoMatchingVersion {
            get {
                return ResourceManager.GetString("STR_NoMatchingVersion", resourceCulture);
            }
        }

        internal static string STR_OverFlow {
            get {
                return ResourceManager.GetString("STR_OverFlow", resourceCulture);
            }
        }

        internal static string STR_ReadFail {
            get {
                return ResourceManager.GetString("STR_ReadFail", resourceCulture);
            }
        }

        internal static string STR_RemoteCycle {
            get {
                return ResourceManager.GetString("STR_RemoteCycle", resourceCulture);
            }
        }

        internal static string STR_ReturnResult {
            get {
                return ResourceManager.GetString("STR_ReturnResult", resourceCulture);
            }
        }

        internal static string STR_RoundOffRoundingOff {
            get {
                return ResourceManager.GetString("STR_RoundOffRoundingOff", resourceCulture);
            }
        }

        internal static string STR_RoundingOff {
            get {
                return ResourceManager.GetString("STR_RoundingOff", resourceCulture);
            }
        }

        internal static string STR_SCLayout_FAIL {
            get {
                return ResourceManager.GetString("STR_SCLayout_FAIL", resourceCulture);
            }
        }

        internal static string STR_ScFilePath {
            get {
                return ResourceManager.GetString("STR_ScFilePath", resourceCulture);
            }
        }

        internal static string STR_ScIndex {
            get {
                return ResourceManager.GetString("STR_ScIndex", resourceCulture);
            }
        }

        internal static string STR_ScLayoutTableNoRecord {
            get {
                return ResourceManager.GetString("STR_ScLayoutTableNoRecord", resourceCulture);
            }
        }

        internal static string STR_ScName {
            get {
                return ResourceManager.GetString("STR_ScName", resourceCulture);
            }
        }

        internal static string STR_SearchOperationFailed {
            get {
                return ResourceManager.GetString("STR_SearchOperationFailed", resourceCulture);
            }
        }

        internal static string STR_SearchTypeName {
            get {
                return ResourceManager.GetString("STR_SearchTypeName", resourceCulture);
            }
        }

        internal static string STR_Space2 {
            get {
                return ResourceManager.GetString("STR_Space2", resourceCulture);
            }
        }

        internal static string STR_SqlSentence {
            get {
                return ResourceManager.GetString("STR_SqlSentence", resourceCulture);
            }
        }

        internal static string STR_System {
            get {
                return ResourceManager.GetString("STR_System", resourceCulture);
            }
        }

        internal static string STR_TERM {
            get {
                return ResourceManager.GetString("STR_TERM", resourceCulture);
            }
        }

        internal static string STR_TypeName {
            get {
                return ResourceManager.GetString("STR_TypeName", resourceCulture);
            }
        }

        internal static string STR_TypeNameIsNotInUnitAdditionalParamInfo {
            get {
                return ResourceManager.GetString("STR_TypeNameIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_UnitAdditionalParamNone {
            get {
                return ResourceManager.GetString("STR_UnitAdditionalParamNone", resourceCulture);
            }
        }

        internal static string STR_UnitAttributeCode {
            get {
                return ResourceManager.GetString("STR_UnitAttributeCode", resourceCulture);
            }
        }

        internal static string STR_UnitAttributeName {
            get {
                return ResourceManager.GetString("STR_UnitAttributeName", resourceCulture);
            }
        }

        internal static string STR_UnitName {
            get {
                return ResourceManager.GetString("STR_UnitName", resourceCulture);
            }
        }

        internal static string STR_VersionIsNotInUnitAdditionalParamInfo {
            get {
                return ResourceManager.GetString("STR_VersionIsNotInUnitAdditionalParamInfo", resourceCulture);
            }
        }

        internal static string STR_ViewInfoCapacity {
            get {
                return ResourceManager.GetString("STR_ViewInfoCapacity", resourceCulture);
            }
        }

        internal static string STR_ViewInfoGroupNo {
            get {
                return ResourceManager.GetString("STR_ViewInfoGroupNo", resourceCulture);
            }
        }

        internal static string STR_ViewInfoPhysicalAddr {
            get {
                return ResourceManager.GetString("STR_ViewInfoPhysicalAddr", resourceCulture);
            }
        }

        internal static string STR_ViewInfoRefrigerantSystem {
            get {
                return ResourceManager.GetString("STR_ViewInfoRefrigerantSystem", resourceCulture);
            }
        }

        internal static string STR_ViewInfoSubVersion {
            get {
                return ResourceManager.GetString("STR_ViewInfoSubVersion", resourceCulture);
            }
        }

        internal static string STR_ViewInfoTypeName {
            get {
                return ResourceManager.GetString("STR_ViewInfoTypeName", resourceCulture);
            }
        }

        internal static string STR_ViewInfoVersion {
            get {
                return ResourceManager.GetString("STR_ViewInfoVersion", resourceCulture);
            }
        }

        internal static string STR_dispPattern {
            get {
                return ResourceManager.GetString("STR_dispPattern", resourceCulture);
            }
        }

        internal static string STR_systemNo {
            get {
                return ResourceManager.GetString("STR_systemNo", resourceCulture);
            }
        }

        internal static string STR_unitAdditionalParamInfoIsNull {
            get {
                return ResourceManager.GetString("STR_unitAdditionalParamInfoIsNull", resourceCulture);
            }
        }

        internal static string STR_unitCapacityIsNull {
            get {
                return ResourceManager.GetString("STR_unitCapacityIsNull", resourceCulture);
            }
        }

        internal static string STR_unitTypeNameIsNull {
            get {
                return ResourceManager.GetString("STR_unitTypeNameIsNull", resourceCulture);
            }
        }

        internal static string STR_unitVersionIsNull {
            get {
                return ResourceManager.GetString("STR_unitVersionIsNull", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScCount {
            get {
                return ResourceManager.GetString("Str_ViewInfoScCount", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScCycle {
            get {
                return ResourceManager.GetString("Str_ViewInfoScCycle", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScName {
            get {
                return ResourceManager.GetString("Str_ViewInfoScName", resourceCulture);
            }
        }

        internal static string Str_ViewInfoScStart {
            get {
                return ResourceManager.GetString("Str_ViewInfoScStart", resourceCulture);
            }
        }

        internal static string Str_ViewInfoUnitAttributeCode {
            get {
                return ResourceManager.GetString("Str_ViewInfoUnitAttributeCode", resourceCulture);
            }
        }

        internal static string Str_ViewInfoUnitAttributeName {
            get {
                return ResourceManager.GetString("Str_ViewInfoUnitAttributeName", resourceCulture);
            }
        }

        internal static string ViewInfoMaintItemStr {
            get {
                return ResourceManager.GetString("ViewInfoMaintItemStr", resourceCulture);
            }
        }
    }
}
