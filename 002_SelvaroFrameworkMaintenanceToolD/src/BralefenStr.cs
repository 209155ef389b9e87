namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// SQL pieces and parameter names of the startup-count table (StartupCountInfo). The
    /// original texts are not in the checkout; these are written from the caller: pieces join in
    /// the order it appends them, values are bound by the parameter names, and columns come back
    /// in the order it reads them.
    /// </summary>
    internal static class BralefenStr
    {
        /// <summary>
        /// Backquote that closes a table name opened by FROM or InsertInto; OpenParenthesis closes
        /// one with "` (", so the name sits between the backquotes.
        /// </summary>
        internal const string BackQuote = "`";
        internal const string CloseParenthesis = ")";
        internal const string ColumnComment = "Comment";
        /// <summary>
        /// Each column piece carries its own trailing comma, so appending them gives the list
        /// without separators. The Comment piece has none, so it must be appended last or the
        /// statement gets a stray or missing comma.
        /// </summary>
        internal const string ColumnCount1 = "Count1,";
        internal const string ColumnCount2 = "Count2,";
        internal const string ColumnCount3 = "Count3,";
        internal const string ColumnCount4 = "Count4,";
        internal const string ColumnCount5 = "Count5,";
        internal const string ColumnMonitorDate = "MonitorDate,";
        internal const string ColumnRequestID = "RequestID,";
        internal const string ColumnReserved1 = "Reserved1,";
        internal const string ColumnReserved2 = "Reserved2,";
        internal const string ColumnReserved3 = "Reserved3,";
        internal const string ColumnUnitAdr = "UnitAdr,";
        internal const string ColumnUnitAtr = "UnitAtr,";
        internal const string DeleteWhere = "RequestID = @requestid";
        internal const string FROM = "FROM `";
        internal const string GetCreateTableForTbStartupCount = "SQL_CREATE_TABLE_STARTUPCOUNT_INFO";
        internal const string InsertInto = "INSERT INTO `";
        internal const string OpenParenthesis = "` (";
        internal const string OrderByUnit = "ORDER BY UnitAdr";
        internal const string SELECT = "SELECT";
        internal const string SelectComment = "Comment";
        internal const string SelectCount1 = "Count1,";
        internal const string SelectCount2 = "Count2,";
        internal const string SelectCount3 = "Count3,";
        internal const string SelectCount4 = "Count4,";
        internal const string SelectCount5 = "Count5,";
        internal const string SelectMonitorDate = "MonitorDate,";
        internal const string SelectRequestID = "RequestID,";
        internal const string SelectReserved1 = "Reserved1,";
        internal const string SelectReserved2 = "Reserved2,";
        internal const string SelectReserved3 = "Reserved3,";
        internal const string SelectUnitAdr = "UnitAdr,";
        internal const string SelectUnitAtr = "UnitAtr,";
        internal const string TABLE_NAME_STARTUPCOUNT_INFO = "StartupCountInfo";
        internal const string ValueComment = "@comment";
        internal const string ValueCount1 = "@count1,";
        internal const string ValueCount2 = "@count2,";
        internal const string ValueCount3 = "@count3,";
        internal const string ValueCount4 = "@count4,";
        internal const string ValueCount5 = "@count5,";
        internal const string ValueMonitorDate = "@monitordate,";
        internal const string ValueRequestID = "@requestid,";
        internal const string ValueReserved1 = "@reserved1,";
        internal const string ValueReserved2 = "@reserved2,";
        internal const string ValueReserved3 = "@reserved3,";
        internal const string ValueUnitAdr = "@unitAddress,";
        internal const string ValueUnitAtr = "@unitAttribute,";
        internal const string ValuesOpenParenthesis = "VALUES (";
        internal const string WhereRequestID = "WHERE RequestID = @requestid";
        /// <summary>
        /// Names without a trailing comma, for binding values to the placeholders written by the
        /// Value pieces.
        /// </summary>
        internal const string prefix_of_parameter_comment = "@comment";
        internal const string prefix_of_parameter_count1 = "@count1";
        internal const string prefix_of_parameter_count2 = "@count2";
        internal const string prefix_of_parameter_count3 = "@count3";
        internal const string prefix_of_parameter_count4 = "@count4";
        internal const string prefix_of_parameter_count5 = "@count5";
        internal const string prefix_of_parameter_monitordate = "@monitordate";
        internal const string prefix_of_parameter_requestid = "@requestid";
        internal const string prefix_of_parameter_reserved1 = "@reserved1";
        internal const string prefix_of_parameter_reserved2 = "@reserved2";
        internal const string prefix_of_parameter_reserved3 = "@reserved3";
        internal const string prefix_of_parameter_unitAddress = "@unitAddress";
        internal const string prefix_of_parameter_unitAttribute = "@unitAttribute";
    }
}
