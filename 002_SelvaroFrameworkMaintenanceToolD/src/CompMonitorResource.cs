namespace Selvaro.Framework.MaintenanceTool.Database.Resource
{
    /// <summary>
    /// SQL text, fragments and parameter names of the compressor monitor tables (CompMonitor,
    /// ChillerCompMonitor). The original texts are not in the checkout; these are written from
    /// their callers: fragments join in the order the callers append them, every value is bound
    /// by the parameter names below, and columns come back in the order the readers take them.
    /// </summary>
    internal static class Resource
    {
        internal const string DB_ChillerCompMonitor = "ChillerCompMonitor";
        /// <summary>
        /// Each placeholder must match the one written in the SQL text it is bound to. An unmatched
        /// name leaves the placeholder without a value.
        /// </summary>
        internal const string DB_NEP_ch_comment = "@ch_comment";
        internal const string DB_NEP_ch_no1CompOperatingTime = "@ch_no1CompOperatingTime";
        internal const string DB_NEP_ch_no1CompStartupCount = "@ch_no1CompStartupCount";
        internal const string DB_NEP_ch_no1comp = "@ch_no1comp";
        internal const string DB_NEP_ch_no2CompOperatingTime = "@ch_no2CompOperatingTime";
        internal const string DB_NEP_ch_no2CompStartupCount = "@ch_no2CompStartupCount";
        internal const string DB_NEP_ch_no2comp = "@ch_no2comp";
        internal const string DB_NEP_ch_no3CompOperatingTime = "@ch_no3CompOperatingTime";
        internal const string DB_NEP_ch_no3CompStartupCount = "@ch_no3CompStartupCount";
        internal const string DB_NEP_ch_no3comp = "@ch_no3comp";
        internal const string DB_NEP_ch_no4CompOperatingTime = "@ch_no4CompOperatingTime";
        internal const string DB_NEP_ch_no4CompStartupCount = "@ch_no4CompStartupCount";
        internal const string DB_NEP_ch_no5CompOperatingTime = "@ch_no5CompOperatingTime";
        internal const string DB_NEP_ch_no5CompStartupCount = "@ch_no5CompStartupCount";
        internal const string DB_NEP_ch_requestid = "@ch_requestid";
        internal const string DB_NEP_dt_compmonitordate = "@dt_compmonitordate";
        internal const string DB_NEP_dt_monitordate = "@dt_monitordate";
        internal const string DB_NEP_in_unitadr = "@in_unitadr";
        internal const string DB_NEP_in_unitatr = "@in_unitatr";
        internal const string SQLID_CREATETABLE_CHILLERCOMPMONITOR = "SQL_CREATE_TABLE_CHILLER_COMP_MONITOR";
        /// <summary>
        /// type = 'table' keeps indexes and views out of the name list.
        /// </summary>
        internal const string SQLID_CheckExistTable = "SELECT name FROM sqlite_master WHERE type = 'table'";
        /// <summary>
        /// Only the opening of the chiller insert. The column fragments, Sql_str_CloseParenthesis,
        /// Sql_str_Values, the value fragments and a final close parenthesis are appended to it.
        /// </summary>
        internal const string SQLID_CreateChillerCompMonitor = "INSERT INTO ChillerCompMonitor (";
        internal const string SQLID_CreateCompMonitor = "INSERT INTO CompMonitor (RequestID, UnitAdr, UnitAtr, No1Comp, No2Comp, No3Comp, MonitorDate, Comment) VALUES (@ch_requestid, @in_unitadr, @in_unitatr, @ch_no1comp, @ch_no2comp, @ch_no3comp, @dt_compmonitordate, @ch_comment)";
        /// <summary>
        /// Only the keyword; the statement is completed from Sql_ChillerComp_From and
        /// Sql_ChillerComp_WhereRequestID.
        /// </summary>
        internal const string SQLID_DeleteChillerCompMonitor = "DELETE";
        internal const string SQLID_DeleteCompMonitor = "DELETE FROM CompMonitor WHERE RequestID = @ch_requestid";
        /// <summary>
        /// Only the keyword; the column fragments, Sql_ChillerComp_From and the where and
        /// InfoSuffix fragments complete it.
        /// </summary>
        internal const string SQLID_GetChillerCompMonitorInfo = "SELECT";
        internal const string SQLID_GetChillerCompMonitorSummary = "SELECT";
        /// <summary>
        /// The column order is the index order the readers take values in. Inserting a column in
        /// the middle shifts every later read.
        /// </summary>
        internal const string SQLID_GetCompMonitorInfo = "SELECT RequestID, UnitAdr, UnitAtr, No1Comp, No2Comp, No3Comp, MonitorDate, Comment FROM CompMonitor WHERE RequestID = @ch_requestid ORDER BY UnitAdr";
        /// <summary>
        /// One row per request ID. SQLite takes MonitorDate and Comment from some row of each
        /// group. The sort is on the stored date text.
        /// </summary>
        internal const string SQLID_GetCompMonitorSummary = "SELECT RequestID, MonitorDate, Comment FROM CompMonitor GROUP BY RequestID ORDER BY MonitorDate";
        internal const string Sql_ChillerComp_From = "FROM ChillerCompMonitor";
        internal const string Sql_ChillerComp_InfoSuffix = "ORDER BY UnitAdr";
        /// <summary>
        /// The only column fragment without a trailing comma, so it must be the last one appended.
        /// </summary>
        internal const string Sql_ChillerComp_Insert_ch_comment = "Comment";
        /// <summary>
        /// Same text as the Sql_ChillerComp_ fragments below, but kept separate for the insert's
        /// column list.
        /// </summary>
        internal const string Sql_ChillerComp_Insert_ch_no1CompOperatingTime = "No1CompOperatingTime,";
        internal const string Sql_ChillerComp_Insert_ch_no1CompStartupCount = "No1CompStartupCount,";
        internal const string Sql_ChillerComp_Insert_ch_no2CompOperatingTime = "No2CompOperatingTime,";
        internal const string Sql_ChillerComp_Insert_ch_no2CompStartupCount = "No2CompStartupCount,";
        internal const string Sql_ChillerComp_Insert_ch_no3CompOperatingTime = "No3CompOperatingTime,";
        internal const string Sql_ChillerComp_Insert_ch_no3CompStartupCount = "No3CompStartupCount,";
        internal const string Sql_ChillerComp_Insert_ch_no4CompOperatingTime = "No4CompOperatingTime,";
        internal const string Sql_ChillerComp_Insert_ch_no4CompStartupCount = "No4CompStartupCount,";
        internal const string Sql_ChillerComp_Insert_ch_no5CompOperatingTime = "No5CompOperatingTime,";
        internal const string Sql_ChillerComp_Insert_ch_no5CompStartupCount = "No5CompStartupCount,";
        internal const string Sql_ChillerComp_Insert_in_unitatr = "UnitAtr,";
        internal const string Sql_ChillerComp_SummarySuffix = "GROUP BY RequestID ORDER BY MonitorDate";
        /// <summary>
        /// Last value fragment: it has no comma, matching the Comment column fragment.
        /// </summary>
        internal const string Sql_ChillerComp_Values_ch_comment = "@ch_comment";
        internal const string Sql_ChillerComp_Values_ch_no1CompOperatingTime = "@ch_no1CompOperatingTime,";
        internal const string Sql_ChillerComp_Values_ch_no1CompStartupCount = "@ch_no1CompStartupCount,";
        internal const string Sql_ChillerComp_Values_ch_no2CompOperatingTime = "@ch_no2CompOperatingTime,";
        internal const string Sql_ChillerComp_Values_ch_no2CompStartupCount = "@ch_no2CompStartupCount,";
        internal const string Sql_ChillerComp_Values_ch_no3CompOperatingTime = "@ch_no3CompOperatingTime,";
        internal const string Sql_ChillerComp_Values_ch_no3CompStartupCount = "@ch_no3CompStartupCount,";
        internal const string Sql_ChillerComp_Values_ch_no4CompOperatingTime = "@ch_no4CompOperatingTime,";
        internal const string Sql_ChillerComp_Values_ch_no4CompStartupCount = "@ch_no4CompStartupCount,";
        internal const string Sql_ChillerComp_Values_ch_no5CompOperatingTime = "@ch_no5CompOperatingTime,";
        internal const string Sql_ChillerComp_Values_ch_no5CompStartupCount = "@ch_no5CompStartupCount,";
        internal const string Sql_ChillerComp_Values_in_unitatr = "@in_unitatr,";
        internal const string Sql_ChillerComp_WhereRequestID = "WHERE RequestID = @ch_requestid";
        internal const string Sql_ChillerComp_ch_comment = "Comment";
        internal const string Sql_ChillerComp_ch_no1CompOperatingTime = "No1CompOperatingTime,";
        internal const string Sql_ChillerComp_ch_no1CompStartupCount = "No1CompStartupCount,";
        internal const string Sql_ChillerComp_ch_no2CompOperatingTime = "No2CompOperatingTime,";
        internal const string Sql_ChillerComp_ch_no2CompStartupCount = "No2CompStartupCount,";
        internal const string Sql_ChillerComp_ch_no3CompOperatingTime = "No3CompOperatingTime,";
        internal const string Sql_ChillerComp_ch_no3CompStartupCount = "No3CompStartupCount,";
        internal const string Sql_ChillerComp_ch_no4CompOperatingTime = "No4CompOperatingTime,";
        internal const string Sql_ChillerComp_ch_no4CompStartupCount = "No4CompStartupCount,";
        internal const string Sql_ChillerComp_ch_no5CompOperatingTime = "No5CompOperatingTime,";
        internal const string Sql_ChillerComp_ch_no5CompStartupCount = "No5CompStartupCount,";
        internal const string Sql_ChillerComp_ch_requestid = "RequestID,";
        internal const string Sql_ChillerComp_dt_monitordate = "MonitorDate,";
        internal const string Sql_ChillerComp_in_unitadr = "UnitAdr,";
        internal const string Sql_ChillerComp_in_unitatr = "UnitAtr,";
        /// <summary>
        /// RequestID, MonitorDate and UnitAdr have no Sql_ChillerComp_Insert_ fragment; these and
        /// their Sql_Values_ partners supply them.
        /// </summary>
        internal const string Sql_Insert_ch_requestid = "RequestID,";
        internal const string Sql_Insert_dt_monitordate = "MonitorDate,";
        internal const string Sql_Insert_in_unitadr = "UnitAdr,";
        internal const string Sql_Values_ch_requestid = "@ch_requestid,";
        internal const string Sql_Values_dt_monitordate = "@dt_monitordate,";
        internal const string Sql_Values_in_unitadr = "@in_unitadr,";
        /// <summary>
        /// Closes the column list and also the value list.
        /// </summary>
        internal const string Sql_str_CloseParenthesis = ")";
        internal const string Sql_str_Values = "VALUES (";
    }
}
