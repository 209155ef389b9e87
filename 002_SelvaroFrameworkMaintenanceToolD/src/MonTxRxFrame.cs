/*
 * Reads, upserts and deletes rows of the monitor send/receive frame table, which are keyed by unit
 * key and two software versions, and builds an export string that joins those keys with monitor
 * information. Every statement, parameter, connection and log write goes through the
 * dbAccessManager passed to the internal constructor. Set and Delete run inside a TransactionScope
 * and return -1 on failure; otherwise they return the summed affected-row count and, after the
 * scope is disposed, call ExecuteTransaction with the outcome. The Set and Get overloads without a
 * connection open their own JournalMode.Memory connection and delegate to the overloads that take
 * one. Delete opens its own connection and does the work itself, while the internal bulk-delete
 * and join methods use the caller's connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Data.Common;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// モニタ送受信フレーム情報クラス
    /// </summary>
    public class MonTxRxFrame
    {
        //*********************************************************************
        // フィールド
        //*********************************************************************

        private dbAccessManager _dbAccessManager;


        //*********************************************************************
        // プロパティ
        //*********************************************************************

        /// <summary>テーブル名</summary>
        public static readonly string TableName = MNStorageModelManager.TableName_MonTxRxFrame;


        //*********************************************************************
        // コンストラクタ
        //*********************************************************************

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbAccessManager">データベースアクセスマネージャ</param>
        /// <returns>なし</returns>
        internal MonTxRxFrame(dbAccessManager dbAccessManager)
        {
            // This manager is the class's only per-instance state, so all methods of one instance
            // share the same data access and logging.
            this._dbAccessManager = dbAccessManager;
        }


        //*********************************************************************
        // 公開メソッド
        //*********************************************************************

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="mFrameModellList">送受信フレームのモデルのリスト</param>
        /// <param name="con">DB接続</param>
        /// <returns>処理結果(失敗:-1 成功:影響を受けた行数)</returns>
        /// <remarks>送受信フレームのテーブルの情報を更新する</remarks>
        public int Set(List<MonTxRxFrameModel> mFrameModellList, DbConnection con)
        {
            // rt accumulates the affected-row counts of all upserts, and complete records whether
            // the scope reached Complete before being handed to ExecuteTransaction.
            int rt = 0;
            bool complete = false;

            // All upserts of the list share this one scope, so a failure on any model disposes it
            // without Complete and the scope does not commit.
            using (TransactionScope tran = new TransactionScope())
            {
                try
                {
                    // An empty list runs no statement, still completes the scope and returns 0.
                    foreach (MonTxRxFrameModel mrf in mFrameModellList)
                    {
                        string sqlString = SQLBase.UPSERT1_MonTxRxFrame;
                        // Versions are trimmed before binding, so "1.0 " is stored as "1.0". A
                        // null SWVer1 or SWVer2 throws here, which is caught below and ends the
                        // call with -1.
                        DbParameter[] paramsCollection = new DbParameter[]
                        {
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.UnitKey, mrf.UnitKey),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer1, mrf.SWVer1.Trim()),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer2, mrf.SWVer2.Trim()),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.No, mrf.No),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.TxFrame, mrf.TxFrame),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.RxFrame, mrf.RxFrame),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.Updated, mrf.Updated)
                        };

                        // Counts are summed across models: two upserts affecting one row each give
                        // rt = 2.
                        rt = rt + this._dbAccessManager.ExecuteNonQueryWithLongTimeout(sqlString, paramsCollection, con);
                    }

                    tran.Complete();
                    complete = true;
                }
                catch (Exception e)
                {
                    this._dbAccessManager.WriteErrorLog(e);
                    // Returning from inside the using disposes the scope uncompleted and skips
                    // ExecuteTransaction.
                    return -1;
                }
            }

            this._dbAccessManager.ExecuteTransaction(complete);

            return rt;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="mFrameModellList">送受信フレームのモデルのリスト</param>
        /// <returns>処理結果(失敗:-1 成功:影響を受けた行数)</returns>
        /// <remarks>送受信フレームのテーブルの情報を更新する</remarks>
        public int Set(List<MonTxRxFrameModel> mFrameModellList)
        {
            // Opens a connection just for this call, inside the scope so the writes enlist in the
            // transaction, and disposes it after the save, whether or not it succeeded.
            int rt;
            // A TransactionScope with default options joins any ambient transaction, so the scope
            // opened inside Set(list, con) becomes part of this one, and the transaction commits
            // only if this outer scope is completed as well.
            using (TransactionScope tran = new TransactionScope())
            {
                using (DbConnection con = this._dbAccessManager.CreateConnection(JournalMode.Memory))
                {
                    rt = Set(mFrameModellList, con);
                    // -1 is the only failure value; any other count, 0 included, is treated as
                    // success and lets the outer scope complete.
                    if (rt != -1)
                    {
                        tran.Complete();
                    }
                }
            }

            // The copy Set makes runs before this scope commits, so it is made again now.
            this._dbAccessManager.ExecuteTransaction(rt != -1);

            return rt;
        }

        /// <summary>
        /// 送受信フレームのモデルのリストを取得する
        /// </summary>
        /// <param name="unitKey">ユニットキー</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        /// <returns>送受信フレームのモデルのリスト</returns>
        /// <remarks>送受信フレームのテーブルの情報を取得する</remarks>
        public List<MonTxRxFrameModel> Get(string unitKey, string swVer1, string swVer2)
        {
            // The connection is disposed as soon as the inner Get returns, which is safe because
            // that method reads every row into the list before returning.
            using (DbConnection con = this._dbAccessManager.CreateConnection(JournalMode.Memory))
            {
                return Get(unitKey, swVer1, swVer2, con);
            }
        }

        /// <summary>
        /// 送受信フレームのモデルのリストを取得する
        /// </summary>
        /// <param name="unitKey">ユニットキー</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        /// <param name="con">DB接続</param>
        /// <returns>送受信フレームのモデルのリスト</returns>
        /// <remarks>送受信フレームのテーブルの情報を取得する</remarks>
        public List<MonTxRxFrameModel> Get(string unitKey, string swVer1, string swVer2, DbConnection con)
        {
            // The list is created before the try, so callers never get null. It is empty when
            // nothing matches, and it keeps the rows already read if a later row or the query
            // itself throws.
            List<MonTxRxFrameModel> rt = new List<MonTxRxFrameModel>();

            try
            {
                string sqlString = SQLBase.SELECT1_MonTxRxFrame;
                // Unlike Set and Delete, null versions are accepted and bound as null. Non-null
                // versions are trimmed to match the trimmed values that Set stores.
                DbParameter[] paramsCollection = new DbParameter[]
                {
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.UnitKey, unitKey),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer1, swVer1 == null ? null : swVer1.Trim()),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer2, swVer2 == null ? null : swVer2.Trim())
                 };

                using (DbDataReader dbDataReader = this._dbAccessManager.ExecuteReader(sqlString, paramsCollection, con))
                {
                    // A null reader is treated as no rows, not as an error.
                    while ((dbDataReader != null) && dbDataReader.Read())
                    {
                        object[] values = new object[dbDataReader.FieldCount];
                        dbDataReader.GetValues(values);

                        this._dbAccessManager.WriteDebugLog(values);

                        MonTxRxFrameModel mFrameModel = new MonTxRxFrameModel();
                        // Columns are read by position, so the SELECT must return UnitKey, SWVer1,
                        // SWVer2, No, TxFrame, RxFrame and Updated in that order.
                        mFrameModel.UnitKey = Convert.ToString(values[0]);
                        mFrameModel.SWVer1 = Convert.ToString(values[1]);
                        mFrameModel.SWVer2 = Convert.ToString(values[2]);
                        // Convert.ToInt16 and Convert.ToDateTime throw on DBNull or an
                        // unconvertible value, which stops the read through the catch with earlier
                        // rows kept. Convert.ToString turns DBNull into an empty string.
                        mFrameModel.No = Convert.ToInt16(values[3]);
                        mFrameModel.TxFrame = Convert.ToString(values[4]);
                        mFrameModel.RxFrame = Convert.ToString(values[5]);
                        mFrameModel.Updated = Convert.ToDateTime(values[6]);

                        rt.Add(mFrameModel);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so a failed query gives the same kind of
                // result as one that matched nothing.
                this._dbAccessManager.WriteErrorLog(e);
            }

            return rt;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="unitKey">ユニットキー</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        /// <returns>処理結果(失敗:-1 成功:影響を受けた行数)</returns>
        /// <remarks>送受信フレームのテーブルの情報を削除する</remarks>
        public int Delete(string unitKey, string swVer1, string swVer2)
        {
            int rt = 0;
            bool complete = false;

            // Here the connection is created inside the scope, and the usings dispose the
            // connection first and then the scope.
            using (TransactionScope tran = new TransactionScope())
            {
                using (DbConnection con = this._dbAccessManager.CreateConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sqlString = SQLBase.DELETE1_MonTxRxFrame;
                        // Each trimmed version gets a trailing %, so "1.2 " is sent as "1.2%". A
                        // null version throws, and the call returns -1.
                        DbParameter[] paramsCollection = new DbParameter[]
                        {
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.UnitKey, unitKey),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer1, swVer1.Trim() + "%"),
                            this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer2, swVer2.Trim() + "%")
                         };

                        // Only one statement runs, so rt is its affected-row count, which is 0
                        // when no row matches.
                        rt = rt + this._dbAccessManager.ExecuteNonQueryWithLongTimeout(sqlString, paramsCollection, con);

                        tran.Complete();
                        complete = true;
                    }
                    catch (Exception e)
                    {
                        this._dbAccessManager.WriteErrorLog(e);
                        // Returning here disposes the connection and then the uncompleted scope,
                        // and skips ExecuteTransaction.
                        return -1;
                    }
                }
            }

            this._dbAccessManager.ExecuteTransaction(complete);

            return rt;
        }


        //*********************************************************************
        // 非公開メソッド
        //*********************************************************************

        /// <summary>
        /// 指定されたユニットキーの送受信フレームを一括削除する
        /// </summary>
        /// <param name="ukeys">ユニットキーのリスト</param>
        /// <param name="con">DB接続</param>
        /// <returns>影響を受けた行数</returns>
        internal int BulkMonTxRxFrameSet(List<UnitInfo.UnitKeys> ukeys, DbConnection con)
        {
            int rtCount = 0;

            // Runs one DELETE1 statement per key on the caller's connection, with no scope or try
            // of its own. Transactions and error handling are left to the caller, and an exception
            // stops the loop partway through. An empty list returns 0.
            foreach (UnitInfo.UnitKeys uk in ukeys)
            {
                string sqlString = SQLBase.DELETE1_MonTxRxFrame;
                // Versions get the same trim plus trailing % as in Delete, and a null version
                // throws.
                DbParameter[] paramsCollection = new DbParameter[]
                {
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.UnitKey, uk.UnitKey),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer1, uk.SWVer1.Trim() + "%"),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer2, uk.SWVer2.Trim() + "%")
                 };

                rtCount = rtCount + this._dbAccessManager.ExecuteNonQueryWithLongTimeout(sqlString, paramsCollection, con);
            }

            return rtCount;
        }

        /// <summary>
        /// モニタ情報とモニタ送受信フレームの情報を組み合わせて、文字列を作成する
        /// </summary>
        /// <param name="ukeys">ユニットキーのリスト</param>
        /// <param name="con">DB接続</param>
        /// <returns>作成した文字列</returns>
        internal string MonitorInfoJoin(List<UnitInfo.UnitKeys> ukeys, DbConnection con)
        {
            // FrameString holds the title frame, built once, while sb collects the frame text of
            // every key in order.
            string FrameString = "";
            StringBuilder sb = new StringBuilder();

            // Cast needs each element to be a LumpDbModel at run time, and a failed cast is thrown
            // outside the try. Distinct drops repeated entries according to that type's equality,
            // so each distinct key is queried once.
            foreach (LumpDbModel l in ukeys.Cast<LumpDbModel>().Distinct())
            {
                // SQLの実行
                string sqlJoinString = SQLBase.SELECT1_MonitorInfoJoin;
                DbParameter[] paramsCollectionJoin = new DbParameter[]
                {
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.UnitKey, l.UnitKey),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer1, l.SWVer1 == null ? null : l.SWVer1.Trim()),
                    this._dbAccessManager.CreateParameter(HM1_MonTxRxFrame.SWVer2, l.SWVer2 == null ? null : l.SWVer2.Trim())
                 };

                // Any error in the query or in building a frame abandons the whole export and
                // returns an empty string, not the part built so far.
                try
                {
                    using (DbDataReader dbDataReader = this._dbAccessManager.ExecuteReader(sqlJoinString, paramsCollectionJoin, con))
                    {
                        if (dbDataReader != null)
                        {
                            // The title comes from the first key whose reader is non-null. With
                            // keys A and B, for example, the title is built from A's reader, then
                            // A's and B's frames follow it.
                            if (FrameString == "")
                            {
                                FrameString = MonitorInfo.CreateTitleFrame(dbDataReader);
                            }
                            sb.Append(MonitorInfo.CreateFrame(dbDataReader));
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }

            // If no frame text was appended, the title alone is not returned and the result is
            // empty.
            if (sb.Length > 0)
            {
                return FrameString + sb.ToString();
            }

            return "";
        }

        // MonitorInfo and TxRxData call these under other names.
        internal int fh(List<UnitInfo.UnitKeys> ukeys, DbConnection con) => BulkMonTxRxFrameSet(ukeys, con);

        /// <summary>
        /// lt and MakeExportString both return exactly what MonitorInfoJoin builds for the same
        /// keys and connection.
        /// </summary>
        internal string lt(List<UnitInfo.UnitKeys> ukeys, DbConnection con) => MonitorInfoJoin(ukeys, con);

        internal string MakeExportString(List<UnitInfo.UnitKeys> ukeys, DbConnection con) => MonitorInfoJoin(ukeys, con);
    }
}
