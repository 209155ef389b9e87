/*
 * Writes, reads and deletes CompMonitorModel rows, which hold three compressor values per unit,
 * through the injected dbAccessManager; each method opens its own connection. Create runs one
 * statement per model inside a TransactionScope and returns the summed ExecuteNonQuery count, or
 * -1 after logging. Delete follows the same pattern for one request ID. Get and GetList copy rows
 * by column position into new models: Get for one request ID, and GetList with three summary
 * columns. Neither catches exceptions, so query or conversion errors reach the caller. Each
 * statement is a single resource string, and the constructor performs no table setup.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// コンプレッサモニタデータベースクラス
    /// </summary>
    public class CompMonitor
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
        internal CompMonitor(dbAccessManager a)
        {
            // Only stores the access object; no table existence check runs here, unlike
            // ChillerCompMonitor.
            DBAccessManager = a;
        }

        /// <summary>
        /// コンプレッサモニタテーブルを作成
        /// </summary>
        public int Create(List<CompMonitorModel> compModelList)
        {
            int createCount = 0;

            // トランザクション
            using (TransactionScope tran = new TransactionScope())
            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                try
                {
                    // Each model runs the same resource statement with its own eight parameters on
                    // the shared connection. An empty list completes the scope and returns 0. An
                    // exception on any item skips Complete, so disposing the scope rolls back what
                    // was enlisted.
                    foreach (CompMonitorModel compModel in compModelList)
                    {
                        // SQLを取得
                        String sql = Resource.Resource.SQLID_CreateCompMonitor;

                        // パラメータを作成
                        DbParameter[] dbParams = new DbParameter[8];
                        // The monitor date is bound under DB_NEP_dt_compmonitordate, not the
                        // DB_NEP_dt_monitordate name used by ChillerCompMonitor. Each name must
                        // match the one the resource statement refers to.
                        dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, compModel.RequestID);
                        dbParams[1] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_in_unitadr, compModel.UnitAdr);
                        dbParams[2] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_in_unitatr, compModel.UnitAtr);
                        dbParams[3] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no1comp, compModel.No1Comp);
                        dbParams[4] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no2comp, compModel.No2Comp);
                        dbParams[5] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_no3comp, compModel.No3Comp);
                        dbParams[6] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_dt_compmonitordate, compModel.Monitordate);
                        dbParams[7] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_comment, compModel.Comment);

                        createCount += DBAccessManager.ExecuteNonQuery(sql.ToString(), dbParams, con);
                    }

                    tran.Complete();
                    return createCount;
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);

                    // Returns -1 instead of the partial count, after logging.
                    return -1;
                }
            }
        }

        /// <summary>
        /// コンプレッサモニタテーブルを取得
        /// </summary>
        /// <param name="requestID">依頼ID</param>
        public List<CompMonitorModel> Get(string requestID)
        {
            List<CompMonitorModel> compinfoList = new List<CompMonitorModel>();

            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                // SQLを取得
                string sql = Resource.Resource.SQLID_GetCompMonitorInfo;

                // パラメータを作成
                DbParameter[] dbParams = new DbParameter[1];
                dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, requestID);

                // There is no try block here: an error from ExecuteReader or from a conversion
                // propagates to the caller once the using blocks dispose the reader and the
                // connection. A null reader yields an empty list.
                using (DbDataReader reader = DBAccessManager.ExecuteReader(sql, dbParams, con))
                {
                    while (reader != null && (reader.Read() == true))
                    {
                        object[] retobj = new object[reader.FieldCount];
                        reader.GetValues(retobj);
                        DBAccessManager.DBNullConvert(retobj);

                        CompMonitorModel compMonitorModel = new CompMonitorModel();

                        // The code expects the resource query's columns in this order: 0 request
                        // ID, 1 unit address, 2 unit attribute, 3 to 5 compressors 1 to 3, 6
                        // monitor date and 7 comment.
                        compMonitorModel.RequestID = Convert.ToString(retobj[0]);
                        compMonitorModel.UnitAdr = Convert.ToInt32(retobj[1]);
                        compMonitorModel.UnitAtr = Convert.ToInt32(retobj[2]);
                        compMonitorModel.No1Comp = Convert.ToString(retobj[3]);
                        compMonitorModel.No2Comp = Convert.ToString(retobj[4]);
                        compMonitorModel.No3Comp = Convert.ToString(retobj[5]);
                        compMonitorModel.Monitordate = Convert.ToDateTime(retobj[6]);
                        compMonitorModel.Comment = Convert.ToString(retobj[7]);

                        compinfoList.Add(compMonitorModel);
                    }
                }
            }

            return compinfoList;
        }

        /// <summary>
        /// コンプレッサモニタテーブルを取得
        /// </summary>
        public List<CompMonitorModel> GetList()
        {
            List<CompMonitorModel> chillerCompinfoList = new List<CompMonitorModel>();

            using (DbConnection con = DBAccessManager.OpenDbConnection(JournalMode.Memory))
            {
                // SQLを作成
                string sql = Resource.Resource.SQLID_GetCompMonitorSummary;

                // パラメータを作成
                DbParameter[] dbParams = new DbParameter[0];

                using (DbDataReader reader = DBAccessManager.ExecuteReader(sql, dbParams, con))
                {
                    while (reader != null && (reader.Read() == true))
                    {
                        object[] retobj = new object[reader.FieldCount];
                        reader.GetValues(retobj);
                        DBAccessManager.DBNullConvert(retobj);

                        CompMonitorModel compMonitorModel = new CompMonitorModel();

                        // The summary query is expected to return request ID, monitor date and
                        // comment at indexes 0 to 2. The other fields keep their defaults: 0 for
                        // the unit fields and null for the compressor strings.
                        compMonitorModel.RequestID = Convert.ToString(retobj[0]);
                        compMonitorModel.Monitordate = Convert.ToDateTime(retobj[1]);
                        compMonitorModel.Comment = Convert.ToString(retobj[2]);

                        chillerCompinfoList.Add(compMonitorModel);
                    }
                }
            }
            return chillerCompinfoList;
        }

        /// <summary>
        /// コンプレッサモニタテーブルを削除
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
                    // SQLを取得
                    String sql = Resource.Resource.SQLID_DeleteCompMonitor;

                    // パラメータを作成
                    DbParameter[] dbParams = new DbParameter[1];
                    dbParams[0] = DBAccessManager.CreateDataBaseParameter(Resource.Resource.DB_NEP_ch_requestid, requestID);

                    // The ExecuteNonQuery count becomes the return value after Complete. On error
                    // the catch returns -1, and the scope rolls back when it is disposed.
                    delCount += DBAccessManager.ExecuteNonQuery(sql, dbParams, con);

                    tran.Complete();
                    return delCount;
                }
                catch (Exception ex)
                {
                    // 例外ログ
                    DBAccessManager.WriteErrorLog(ex);

                    return -1;
                }
            }
        }
        #endregion
    }
}
