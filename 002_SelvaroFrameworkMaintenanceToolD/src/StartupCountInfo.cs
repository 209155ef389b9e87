/*
 * Stores and reads per-unit startup counter rows in one database table, grouped by a request ID.
 * Building an instance creates the table if it is missing. Each public call then opens its own
 * connection through the shared access manager in memory journal mode. Create inserts one row per
 * model inside a transaction scope and sums the affected rows. Get rebuilds models from the rows
 * that match a request ID, reading columns by position. Delete removes those rows, and errors in
 * the other calls go to the manager's Error method instead of being thrown.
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
    /// 起動回数情報テーブルクラス
    /// </summary>
    public class StartupCountInfo
    {
        /// <summary>起動回数情報テーブル名</summary>
        public static string TABLE_NAME = BralefenStr.TABLE_NAME_STARTUPCOUNT_INFO;

        /// <summary>
        /// dbAccessManager
        /// </summary>
        private dbAccessManager _dbAccessManager;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbAccessMgr"></param>
        internal StartupCountInfo(dbAccessManager dbAccessMgr)
        {
            // The field must be set before CreateTable runs, because CreateTable reaches the
            // database only through it.
            _dbAccessManager = dbAccessMgr;
            CreateTable();
        }

        /// <summary>
        /// テーブル作成
        /// </summary>
        private void CreateTable()
        {
            // An existing table ends the method here, so building several instances runs the
            // create statement at most once per database.
            if (_dbAccessManager.IsExistsTable(TABLE_NAME))
            {
                return;
            }

            // The using block disposes the connection whether the create statement succeeds or
            // throws.
            using (DbConnection con = _dbAccessManager.GetConnection(JournalMode.Memory))
            {
                try
                {
                    //SQL文を取得
                    string sql = SqlResourceManager.GetString(BralefenStr.GetCreateTableForTbStartupCount);
                    //コマンドを実行
                    _dbAccessManager.ExecuteNonSelect(sql.ToString(), new DbParameter[]{}, con);
                }
                catch (Exception ex)
                {
                    // The exception is handed to Error and not rethrown, so the constructor still
                    // finishes even when the table could not be created.
                    _dbAccessManager.Error(ex);
                }
            }
        }

        /// <summary>
        /// 起動回数情報テーブルに行を追加
        /// </summary>
        /// <param name="models">起動回数情報リスト</param>
        /// <returns>影響を受けた行数</returns>
        public int Create(IEnumerable<StartupCountInfoModel> models)
        {
            // This holds the running total of affected rows, e.g. three models that each insert
            // one row give 3. An empty sequence skips the loop, completes the scope and returns 0.
            int retVal = 0;

            // The scope is opened before the connection so that the connection can enlist in the
            // ambient transaction when the provider supports it. That lets all inserts commit or
            // roll back together.
            using (TransactionScope ts = new TransactionScope())
            using (DbConnection con = _dbAccessManager.GetConnection(JournalMode.Memory))
            {
                try
                {
                    // The statement text is the same for every model and is rebuilt on each pass.
                    // Only the parameter values change, and model data never goes into the SQL
                    // text.
                    foreach (StartupCountInfoModel m in models)
                    {
                        var sb = new StringBuilder();
                        // The column list and the value list each name the same 13 fields in the
                        // same order. Adding or moving a column means changing both lists and the
                        // parameter array together.
                        sb.AppendLine(BralefenStr.InsertInto + TABLE_NAME + BralefenStr.OpenParenthesis)
                            .AppendLine(BralefenStr.ColumnRequestID)
                            .AppendLine(BralefenStr.ColumnUnitAdr)
                            .AppendLine(BralefenStr.ColumnUnitAtr)
                            .AppendLine(BralefenStr.ColumnCount1)
                            .AppendLine(BralefenStr.ColumnCount2)
                            .AppendLine(BralefenStr.ColumnCount3)
                            .AppendLine(BralefenStr.ColumnCount4)
                            .AppendLine(BralefenStr.ColumnCount5)
                            .AppendLine(BralefenStr.ColumnReserved1)
                            .AppendLine(BralefenStr.ColumnReserved2)
                            .AppendLine(BralefenStr.ColumnReserved3)
                            .AppendLine(BralefenStr.ColumnMonitorDate)
                            .AppendLine(BralefenStr.ColumnComment)
                            .AppendLine(BralefenStr.CloseParenthesis)
                            .AppendLine(BralefenStr.ValuesOpenParenthesis)
                            .AppendLine(BralefenStr.ValueRequestID)
                            .AppendLine(BralefenStr.ValueUnitAdr)
                            .AppendLine(BralefenStr.ValueUnitAtr)
                            .AppendLine(BralefenStr.ValueCount1)
                            .AppendLine(BralefenStr.ValueCount2)
                            .AppendLine(BralefenStr.ValueCount3)
                            .AppendLine(BralefenStr.ValueCount4)
                            .AppendLine(BralefenStr.ValueCount5)
                            .AppendLine(BralefenStr.ValueReserved1)
                            .AppendLine(BralefenStr.ValueReserved2)
                            .AppendLine(BralefenStr.ValueReserved3)
                            .AppendLine(BralefenStr.ValueMonitorDate)
                            .AppendLine(BralefenStr.ValueComment)
                            .AppendLine(BralefenStr.CloseParenthesis);

                        // Each parameter name must match a placeholder in the value list. Null
                        // counts or strings from the model are passed on unchanged.
                        DbParameter[] cmdParams = new DbParameter[]
                                {
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_requestid, m.RequestID),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_unitAddress, m.UnitAdr),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_unitAttribute, m.UnitAtr),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_count1, m.Count1),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_count2, m.Count2),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_count3, m.Count3),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_count4, m.Count4),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_count5, m.Count5),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_reserved1, m.Reserved1),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_reserved2, m.Reserved2),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_reserved3, m.Reserved3),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_monitordate, m.MonitorDate),
                                    _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_comment, m.Comment)
                                };

                        //コマンドを実行
                        retVal += _dbAccessManager.ExecuteNonSelect(sb.ToString(), cmdParams, con);
                    }
                    // Complete is reached only after every insert has succeeded. If any insert
                    // throws, the scope is disposed without it and the earlier inserts of this
                    // call are not committed.
                    ts.Complete();

                    return retVal;
                }
                catch (Exception ex)
                {
                    _dbAccessManager.Error(ex);
                    // The value -1 lets callers tell a failure apart from an empty input, which
                    // returns 0. The partial total is discarded.
                    return -1;
                }
            }
        }

        /// <summary>
        /// 起動回数情報テーブルの情報を返す
        /// </summary>
        /// <param name="requestID">要求ID</param>
        /// <returns>起動回数情報リスト</returns>
        public List<StartupCountInfoModel> Get(String requestID)
        {
            // The list stays empty when no row matches or when the query fails before any row is
            // read.
            List<StartupCountInfoModel> retVal = new List<StartupCountInfoModel>();
            using (DbConnection con = _dbAccessManager.GetConnection(JournalMode.Memory))
            {
                try
                {
                    //SQL文を作成
                    var sb = new StringBuilder();
                    // The order of these Select lines fixes the index of each column in the values
                    // array used below. Moving one line means changing the matching index.
                    sb.AppendLine(BralefenStr.SELECT)
                        .AppendLine(BralefenStr.SelectRequestID)
                        .AppendLine(BralefenStr.SelectUnitAdr)
                        .AppendLine(BralefenStr.SelectUnitAtr)
                        .AppendLine(BralefenStr.SelectCount1)
                        .AppendLine(BralefenStr.SelectCount2)
                        .AppendLine(BralefenStr.SelectCount3)
                        .AppendLine(BralefenStr.SelectCount4)
                        .AppendLine(BralefenStr.SelectCount5)
                        .AppendLine(BralefenStr.SelectReserved1)
                        .AppendLine(BralefenStr.SelectReserved2)
                        .AppendLine(BralefenStr.SelectReserved3)
                        .AppendLine(BralefenStr.SelectMonitorDate)
                        .AppendLine(BralefenStr.SelectComment)
                        .AppendLine(BralefenStr.FROM + TABLE_NAME + BralefenStr.BackQuote)
                        .AppendLine(BralefenStr.WhereRequestID)
                        .AppendLine(BralefenStr.OrderByUnit);

                    DbParameter[] cmdParams = new DbParameter[]
                               {
                                   _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_requestid, requestID)
                               };

                    //コマンドを実行
                    using ( DbDataReader dr = _dbAccessManager.ExecuteQuery(sb.ToString(), cmdParams, con) )
                    {
                        // The null check keeps a null reader from the manager from causing an
                        // exception. In that case the method simply returns the empty list.
                        while (dr != null && dr.Read())
                        {
                            // The array is sized from the reader. The code below indexes up to 12,
                            // so the query must return at least 13 columns.
                            object[] values = new object[dr.FieldCount];

                            dr.GetValues(values);

                            _dbAccessManager.GetDBNull(values);

                            StartupCountInfoModel m = new StartupCountInfoModel();
                            //データセット
                            m.RequestID = Convert.ToString(values[0]);
                            // Unit address and attribute are converted to plain int, while the
                            // counts go through GetNullableInt. This matches the model's int and
                            // int? property types.
                            m.UnitAdr = Convert.ToInt32(values[1]);
                            m.UnitAtr = Convert.ToInt32(values[2]);
                            m.Count1 = dbAccessManager.GetNullableInt(values[3]);
                            m.Count2 = dbAccessManager.GetNullableInt(values[4]);
                            m.Count3 = dbAccessManager.GetNullableInt(values[5]);
                            m.Count4 = dbAccessManager.GetNullableInt(values[6]);
                            m.Count5 = dbAccessManager.GetNullableInt(values[7]);
                            m.Reserved1 = Convert.ToString(values[8]);
                            m.Reserved2 = Convert.ToString(values[9]);
                            m.Reserved3 = Convert.ToString(values[10]);
                            // When the value is a string, Convert.ToDateTime parses it with the
                            // current culture's date format.
                            m.MonitorDate = Convert.ToDateTime( values[11]);
                            m.Comment = Convert.ToString(values[12]);

                            retVal.Add(m);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rows added before the exception stay in the list, so a failure can return a
                    // partial result rather than an empty one.
                    _dbAccessManager.Error(ex);
                }
            }//using

            return retVal;
        }

        /// <summary>
        /// 起動回数情報テーブルの要求IDが一致するレコードを削除する
        /// </summary>
        /// <param name="requestID">要求ID</param>
        /// <returns>影響を受けた行数</returns>
        public int Delete(String requestID)
        {
            // Only the fixed where-clause text is taken from the string table. The request ID
            // itself is bound through the parameter below.
            string wharePhrase = BralefenStr.DeleteWhere;

            DbParameter[] cmdParams = new DbParameter[]
                                          {
                                              _dbAccessManager.CreateParameter(BralefenStr.prefix_of_parameter_requestid, requestID)
                                          };

            //コマンドを実行
            return _dbAccessManager.Delete(TABLE_NAME, wharePhrase, cmdParams);
        }
    }

}
