/*
 * Writes ChillerCompMonitorModel records for up to five compressors per unit, reads them back and
 * deletes them by request ID through the injected dbAccessManager, and checks for its table when
 * an instance is built. The constructor runs ReCreateTable, which reads existing table names
 * through CheckExistTable and calls CreateTable only when the chiller compressor monitor table is
 * not among them. Create and Delete each run inside a TransactionScope with a connection opened
 * inside it, and return the summed ExecuteNonQuery count, or -1 after logging an error. Get
 * returns every column for one request ID; GetList returns request ID, monitor date and comment
 * without a request ID filter. After a logged error, both return the list built so far. The SQL
 * text is assembled from resource fragments, so the column order in those fragments decides the
 * array indexes used to read values back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// チラーコンプレッサモニタデータベースクラス
    /// </summary>
    public class ChillerCompMonitor
    {
        #region フィールド
        /// <summary>
        /// データベースアクセスオブジェクト
        /// </summary>
        private dbAccessManager DBAccessManager { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a">DBアクセスオブジェクト</param>
        internal ChillerCompMonitor(dbAccessManager a)
        {
            // Assigned before ReCreateTable runs, because the table check and the table creation
            // both open their connections through this object.
            DBAccessManager = a;

            // Runs during construction so the table is in place before Create, Get, GetList or
            // Delete is called on this instance. Query errors inside the check are swallowed and
            // creation errors are only logged, so a constructed instance does not by itself prove
            // the table exists.
            ReCreateTable();
        }

        /// <summary>
        /// チラーコンプレッサモニタテーブルを作成
        /// </summary>
        public int Create(List<ChillerCompMonitorModel> chillerCompModelList)
        {
            // 作成件数
            int createCount = 0;

            // トランザクション
            using (TransactionScope tran = new TransactionScope())
            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                // The connection is opened inside the scope so its work can join the ambient
                // transaction. If any item fails, control jumps to the catch and Complete is never
                // called, so disposing the scope rolls back what was enlisted. An error while
                // opening the connection happens before this try and reaches the caller.
                try
                {
                    // Each model becomes one statement executed on the shared connection, and the
                    // lambda adds to the captured createCount. An empty list executes nothing,
                    // still completes the scope and returns 0. A null list throws inside the try
                    // and yields -1.
                    chillerCompModelList.ForEach(chillerCompModel =>
                    {
                        // SQLを作成
                        StringBuilder sql = new StringBuilder();
                        // The column-list fragments and the value fragments must stay in the same
                        // order, so that each value lines up with its column: request ID, unit
                        // address, unit attribute, then operating time and startup count for
                        // compressors 1 to 5, then monitor date and comment. AppendLine puts each
                        // fragment on its own line.
                        sql.AppendLine(Resource.Resource.SQLID_CreateChillerCompMonitor)
                           .AppendLine(Resource.Resource.Sql_Insert_ch_requestid)
                           .AppendLine(Resource.Resource.Sql_Insert_in_unitadr)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_in_unitatr)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no1CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no1CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no2CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no2CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no3CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no3CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no4CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no4CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no5CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_no5CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_Insert_dt_monitordate)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Insert_ch_comment)
                           .AppendLine(Resource.Resource.Sql_str_CloseParenthesis)
                           .AppendLine(Resource.Resource.Sql_str_Values)
                           .AppendLine(Resource.Resource.Sql_Values_ch_requestid)
                           .AppendLine(Resource.Resource.Sql_Values_in_unitadr)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_in_unitatr)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no1CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no1CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no2CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no2CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no3CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no3CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no4CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no4CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no5CompOperatingTime)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_no5CompStartupCount)
                           .AppendLine(Resource.Resource.Sql_Values_dt_monitordate)
                           .AppendLine(Resource.Resource.Sql_ChillerComp_Values_ch_comment)
                           .AppendLine(Resource.Resource.Sql_str_CloseParenthesis);

                        // パラメータを作成
                        DbParameter[] dbParams = new DbParameter[15];
                        // There are fifteen parameters at indexes 0 to 14, one per value fragment.
                        // Each name comes from a DB_NEP resource; the same DB_NEP_ch_requestid
                        // name is used by the Get and Delete filters.
                        dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, chillerCompModel.RequestID);
                        dbParams[1] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_in_unitadr, chillerCompModel.UnitAdr);
                        dbParams[2] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_in_unitatr, chillerCompModel.UnitAtr);
                        dbParams[3] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no1CompOperatingTime, chillerCompModel.No1CompOperatingTime);
                        dbParams[4] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no1CompStartupCount, chillerCompModel.No1CompStartupCount);
                        dbParams[5] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no2CompOperatingTime, chillerCompModel.No2CompOperatingTime);
                        dbParams[6] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no2CompStartupCount, chillerCompModel.No2CompStartupCount);
                        dbParams[7] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no3CompOperatingTime, chillerCompModel.No3CompOperatingTime);
                        dbParams[8] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no3CompStartupCount, chillerCompModel.No3CompStartupCount);
                        dbParams[9] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no4CompOperatingTime, chillerCompModel.No4CompOperatingTime);
                        dbParams[10] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no4CompStartupCount, chillerCompModel.No4CompStartupCount);
                        dbParams[11] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no5CompOperatingTime, chillerCompModel.No5CompOperatingTime);
                        dbParams[12] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no5CompStartupCount, chillerCompModel.No5CompStartupCount);
                        dbParams[13] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_dt_monitordate, chillerCompModel.MonitorDate);
                        dbParams[14] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_comment, chillerCompModel.Comment);

                        // Adds the count ExecuteNonQuery returns for this model to the running
                        // total. For example, three models each reporting 1 give a result of 3.
                        createCount += DBAccessManager.ExecuteNonQuery(sql.ToString(), dbParams, con);
                    });

                    // Reached only when every item ran without an exception. Marking the scope
                    // complete lets its disposal, after the return value is taken, commit the
                    // work.
                    tran.Complete();
                    return createCount;
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);

                    // Returns -1 instead of the partial createCount. The scope is disposed without
                    // Complete.
                    return -1;
                }
            }
        }

        /// <summary>
        /// チラーコンプレッサモニタテーブルを取得
        /// </summary>
        /// <param name="requestID">依頼ID</param>
        public List<ChillerCompMonitorModel> Get(string requestID)
        {
            // Created before the connection is opened, so the method returns an empty list rather
            // than null when no row is read.
            List<ChillerCompMonitorModel> chillerCompinfoList = new List<ChillerCompMonitorModel>();

            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                try
                {
                    // SQLを作成
                    StringBuilder sql = new StringBuilder();
                    // The select-list fragments fix the column order that the retobj indexes below
                    // rely on. Index 0 is request ID, 1 unit address and 2 unit attribute. Indexes
                    // 3 to 12 alternate operating time and startup count for compressors 1 to 5.
                    // Index 13 is the monitor date and 14 the comment.
                    sql.AppendLine(Resource.Resource.SQLID_GetChillerCompMonitorInfo)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_requestid)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_in_unitadr)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_in_unitatr)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no1CompOperatingTime)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no1CompStartupCount)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no2CompOperatingTime)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no2CompStartupCount)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no3CompOperatingTime)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no3CompStartupCount)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no4CompOperatingTime)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no4CompStartupCount)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no5CompOperatingTime)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_no5CompStartupCount)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_dt_monitordate)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_comment)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_From)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_WhereRequestID)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_InfoSuffix);

                    // パラメータを作成
                    DbParameter[] dbParams = new DbParameter[1];
                    // The request ID is bound under the same DB_NEP_ch_requestid name that Create
                    // uses for the column value.
                    dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, requestID);

                    using (DbDataReader reader = DBAccessManager.ExecuteReader(sql.ToString(), dbParams, con))
                    {
                        // A null reader from ExecuteReader counts as no rows. A using statement
                        // accepts a null resource, so the loop is simply skipped.
                        while (reader != null && (reader.Read() == true))
                        {
                            object[] retobj = new object[reader.FieldCount];
                            reader.GetValues(retobj);
                            // The whole row is copied into an object array, sized by FieldCount,
                            // and passed to DBNullConvert before any Convert call reads it.
                            DBAccessManager.DBNullConvert(retobj);

                            ChillerCompMonitorModel chillerCompMonitorModel = new ChillerCompMonitorModel();

                            chillerCompMonitorModel.RequestID = Convert.ToString(retobj[0]);
                            // Unit address and attribute are converted to int and the compressor
                            // values to string, matching the model's property types.
                            chillerCompMonitorModel.UnitAdr = Convert.ToInt32(retobj[1]);
                            chillerCompMonitorModel.UnitAtr = Convert.ToInt32(retobj[2]);
                            chillerCompMonitorModel.No1CompOperatingTime = Convert.ToString(retobj[3]);
                            chillerCompMonitorModel.No1CompStartupCount = Convert.ToString(retobj[4]);
                            chillerCompMonitorModel.No2CompOperatingTime = Convert.ToString(retobj[5]);
                            chillerCompMonitorModel.No2CompStartupCount = Convert.ToString(retobj[6]);
                            chillerCompMonitorModel.No3CompOperatingTime = Convert.ToString(retobj[7]);
                            chillerCompMonitorModel.No3CompStartupCount = Convert.ToString(retobj[8]);
                            chillerCompMonitorModel.No4CompOperatingTime = Convert.ToString(retobj[9]);
                            chillerCompMonitorModel.No4CompStartupCount = Convert.ToString(retobj[10]);
                            chillerCompMonitorModel.No5CompOperatingTime = Convert.ToString(retobj[11]);
                            chillerCompMonitorModel.No5CompStartupCount = Convert.ToString(retobj[12]);
                            // If this or any other conversion throws for a row, the catch below
                            // logs the error, and the rows already added stay in the returned
                            // list.
                            chillerCompMonitorModel.MonitorDate = Convert.ToDateTime(retobj[13]);
                            chillerCompMonitorModel.Comment = Convert.ToString(retobj[14]);

                            chillerCompinfoList.Add(chillerCompMonitorModel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);
                }
            }
            // After a logged error, this holds only the rows converted before it.
            return chillerCompinfoList;
        }

        /// <summary>
        /// チラーコンプレッサモニタテーブルを取得
        /// </summary>
        public List<ChillerCompMonitorModel> GetList()
        {
            List<ChillerCompMonitorModel> chillerCompinfoList = new List<ChillerCompMonitorModel>();

            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                try
                {
                    // SQLを作成
                    StringBuilder sql = new StringBuilder();
                    // Selects only three columns and binds no request ID, so the indexes differ
                    // from Get: 0 is request ID, 1 monitor date and 2 comment.
                    sql.AppendLine(Resource.Resource.SQLID_GetChillerCompMonitorSummary)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_requestid)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_dt_monitordate)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_ch_comment)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_From)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_SummarySuffix);

                    // パラメータを作成
                    DbParameter[] dbParams = new DbParameter[0];

                    using (DbDataReader reader = DBAccessManager.ExecuteReader(sql.ToString(), dbParams, con))
                    {
                        while (reader != null && (reader.Read() == true))
                        {
                            object[] retobj = new object[reader.FieldCount];
                            reader.GetValues(retobj);
                            DBAccessManager.DBNullConvert(retobj);

                            ChillerCompMonitorModel chillerCompMonitorModel = new ChillerCompMonitorModel();

                            // Properties not selected here keep their defaults in the returned
                            // models: UnitAdr and UnitAtr are 0, and the compressor strings are
                            // null.
                            chillerCompMonitorModel.RequestID = Convert.ToString(retobj[0]);
                            chillerCompMonitorModel.MonitorDate = Convert.ToDateTime(retobj[1]);
                            chillerCompMonitorModel.Comment = Convert.ToString(retobj[2]);

                            chillerCompinfoList.Add(chillerCompMonitorModel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);
                }
            }
            return chillerCompinfoList;
        }

        /// <summary>
        /// チラーコンプレッサモニタテーブルを削除
        /// </summary>
        /// <param name="requestID">依頼ID</param>
        public int Delete(string requestID)
        {
            int delCount = 0;

            // トランザクション
            using (TransactionScope tran = new TransactionScope())
            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                try
                {
                    // SQLを作成
                    StringBuilder sql = new StringBuilder();
                    // Uses the same FROM and request ID filter fragments as Get, bound to the same
                    // parameter name.
                    sql.AppendLine(Resource.Resource.SQLID_DeleteChillerCompMonitor)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_From)
                       .AppendLine(Resource.Resource.Sql_ChillerComp_WhereRequestID);

                    // パラメータを作成
                    DbParameter[] dbParams = new DbParameter[1];
                    dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, requestID);

                    // delCount starts at 0 and receives the single ExecuteNonQuery result. That
                    // result is returned once the scope has been marked complete.
                    delCount += DBAccessManager.ExecuteNonQuery(sql.ToString(), dbParams, con);

                    tran.Complete();
                    return delCount;
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);

                    // Returns -1 after logging. Complete was skipped, so disposing the scope rolls
                    // back what was enlisted.
                    return -1;
                }
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// テーブル作成
        /// </summary>
        private void ReCreateTable()
        {
            // string.Compare returns 0 only for an equal name, compared case-sensitively and
            // culture-aware. Find returns null when no name matched, so creation is skipped only
            // if the exact table name was listed.
            if (this.CheckExistTable().Find(tableName => string.Compare(tableName, Resource.Resource.DB_ChillerCompMonitor) == 0) != null)
            {
                return;
            }

            // Also reached when CheckExistTable swallowed an error and returned an incomplete
            // list. If the table then already exists, the resulting failure is logged by
            // CreateTable.
            this.CreateTable();
        }

        /// <summary>
        /// テーブル存在チェック
        /// </summary>
        private List<string> CheckExistTable()
        {
            List<string> tableNames = new List<string>();

            // SQLを作成
            String sql = Resource.Resource.SQLID_CheckExistTable;

            // パラメータを作成
            DbParameter[] dbParams = new DbParameter[0];

            // 件数取得
            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                // Any query error is swallowed and the names gathered so far are returned.
                // ReCreateTable treats a name missing from that list as an absent table.
                try
                {
                    // データリーダ取得
                    using (DbDataReader reader = DBAccessManager.ExecuteReader(sql, dbParams, con))
                    {
                        if (reader != null)
                        {
                            // Only column 0 is read. Reading stops at the first row whose first
                            // column is null, so names on later rows are not collected.
                            while (reader.Read() == true && reader.IsDBNull(0) != true)
                            {
                                tableNames.Add(reader.GetString(0));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Callers only test membership, so an empty list after a swallowed error looks the
            // same as a database with no tables.
            return tableNames;
        }

        /// <summary>
        /// テーブル作成
        /// </summary>
        private void CreateTable()
        {
            // Unlike the other methods, the SQL is looked up through SqlResourceManager.GetString
            // using a resource value as the key. The ExecuteNonQuery result is ignored, and errors
            // are only logged.
            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                try
                {
                    // SQLを作成
                    string sql = SqlResourceManager.GetString(Resource.Resource.SQLID_CREATETABLE_CHILLERCOMPMONITOR);

                    // パラメータを作成
                    DbParameter[] dbParams = new DbParameter[0];

                    // テーブル作成
                    DBAccessManager.ExecuteNonQuery(sql.ToString(), dbParams, con);
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);
                }
            }
        }
        #endregion
    }
}
