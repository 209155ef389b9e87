/*
 * Reads and writes unit rows keyed by a request ID through one dbAccessManager, which opens
 * connections, builds parameters, runs statements and logs errors. Each public write method opens
 * its own TransactionScope and connection and runs its statements. It completes the scope only
 * after all of them succeed, then calls CommitTransaction once both are disposed. An exception
 * inside the work is logged and becomes -1, and the uncompleted scope rolls back. DeleteInternal
 * and GetConnectInfo run on a connection the caller supplies and open no scope. Set falls back to
 * Create when its updates touch no row, and the fy overloads forward to the internal helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Transactions;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Every method goes through the dbAccessManager given to the constructor, and the class keeps
    /// no other state between calls.
    /// </summary>
    public class UnitInfo
    {
        /// <summary>
        /// コネクションを保持したクラスです。
        /// </summary>
        private dbAccessManager dbManager;

        /// <summary>
        /// ユニット情報管理クラスのインスタンスを初期化します。
        /// </summary>
        internal UnitInfo(dbAccessManager dbManager)
        {
            // The manager is stored as given with no check, so a null manager only fails at the
            // first call that uses it.
            this.dbManager = dbManager;
        }

        /// <summary>
        /// ユニット情報テーブルに、情報を登録します。
        /// </summary>
        /// <param name="unitModellList">登録対象のユニット情報一覧</param>
        public int Create(List<UnitInfoModel> unitModellList)
        {
            // count sums the ExecuteNonQuery results over the list, so three units that each
            // insert one row return 3. An empty list runs nothing, still completes the scope and
            // returns 0.
            int count = 0;
            bool isSuccessComplete = false;
            // The scope is created before the connection is opened, so a connection that enlists
            // in ambient transactions joins it. If the loop throws, the scope is disposed without
            // Complete and every row inserted so far rolls back.
            using (var scope = new TransactionScope())
            {
                // OpenDB sits outside the try, so a failure to open the database propagates to the
                // caller instead of becoming -1.
                using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
                {
                    try
                    {
                        foreach (var unitModel in unitModellList)
                        {
                            // The same INSERT text is reused for every unit; only the parameter
                            // values change from one unit to the next.
                            var sql = Def.UnitInfo.Sql.INSERT;
                            // Twenty-three parameters, one per model column, each named by a
                            // Def.UnitInfo.Columns constant. The Comment value is the joined text
                            // from the model's Comment property, not a single stored field.
                            DbParameter[] param ={
                                                     dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, unitModel.RequestID)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_NO, unitModel.UnitNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ADRS, unitModel.UnitAdrs)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ATTR_CODE, unitModel.UnitAttrCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_KISYU_CODE, unitModel.UnitKisyuCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE_CODE, unitModel.UnitTypeCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_CAPA, unitModel.UnitCapa)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.LOCATION_CODE, unitModel.LocationCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.MNET_VER, unitModel.MNETver)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.ROM_VER_MAIN, unitModel.RomVerMain)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.ROM_VER_SUB, unitModel.RomVerSub)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ROM_SUB_NO, unitModel.UnitRomSubNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE, unitModel.UnitType)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.GROUP_NO, unitModel.GroupNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.BUNKI_NO, unitModel.BunkiNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.CONNECT_INFO, unitModel.ConnectInfo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.COMMENT, unitModel.Comment)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UPDATED, unitModel.Updated)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE_NAME, unitModel.UnitTypeName)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.LUMP_MONITOR_ENABLED, unitModel.LumpMonitorEnabled)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.PRE_ERROR_DATA_NUM, unitModel.PreErrorDataNum)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.MON_COMM_GENE, unitModel.MonCommGene)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.INCIDENT_STATUS, unitModel.IncidentStatus) //インシデントステータス

                            };
                            count += dbManager.ExecuteNonQuery(sql, param, con);
                        }
                        // Reached only after every unit's statement succeeded; it marks the
                        // ambient transaction to commit when the scope is disposed.
                        scope.Complete();
                        isSuccessComplete = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed. Returning here disposes the
                        // connection and then the uncompleted scope, which rolls back, and
                        // CommitTransaction is skipped.
                        dbManager.WriteErrorLog(ex);
                        return -1;
                    }
                }
            }
            // Runs after the scope and connection are disposed. On this path the flag is always
            // true, because every failure has either returned -1 or propagated.
            dbManager.CommitTransaction(isSuccessComplete);
            return count;
        }

        /// <summary>
        /// ユニット設定の登録。
        /// </summary>
        /// <param name="unitModellList">登録対象のユニット情報一覧</param>
        /// <returns>登録結果行数</returns>
        public int Set(List<UnitInfoModel> unitModellList)
        {
            int count = 0;
            bool isSuccessComplete = false;
            using (var scope = new TransactionScope())
            {
                using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
                {
                    try
                    {
                        foreach (var unitModel in unitModellList)
                        {
                            // UPDE runs once per unit with the same twenty-three parameters that
                            // Create binds.
                            var sql = Def.UnitInfo.Sql.UPDE;

                            DbParameter[] param ={
                                                     dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, unitModel.RequestID)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_NO, unitModel.UnitNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ADRS, unitModel.UnitAdrs)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ATTR_CODE, unitModel.UnitAttrCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_KISYU_CODE, unitModel.UnitKisyuCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE_CODE, unitModel.UnitTypeCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_CAPA, unitModel.UnitCapa)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.LOCATION_CODE, unitModel.LocationCode)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.MNET_VER, unitModel.MNETver)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.ROM_VER_MAIN, unitModel.RomVerMain)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.ROM_VER_SUB, unitModel.RomVerSub)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ROM_SUB_NO, unitModel.UnitRomSubNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE, unitModel.UnitType)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.GROUP_NO, unitModel.GroupNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.BUNKI_NO, unitModel.BunkiNo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.CONNECT_INFO, unitModel.ConnectInfo)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.COMMENT, unitModel.Comment)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UPDATED, unitModel.Updated)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_TYPE_NAME, unitModel.UnitTypeName)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.LUMP_MONITOR_ENABLED, unitModel.LumpMonitorEnabled)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.PRE_ERROR_DATA_NUM, unitModel.PreErrorDataNum)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.MON_COMM_GENE, unitModel.MonCommGene)
                                                    ,dbManager.CreateParameter(Def.UnitInfo.Columns.INCIDENT_STATUS, unitModel.IncidentStatus) //インシデントステータス
                            };
                            // Rows affected add up across units, and a statement that matches no
                            // row adds 0.
                            count += dbManager.ExecuteNonQuery(sql, param, con);
                        }
                        scope.Complete();
                        isSuccessComplete = true;
                    }
                    catch (Exception ex)
                    {
                        dbManager.WriteErrorLog(ex);
                        return -1;
                    }
                }
            }
            dbManager.CommitTransaction(isSuccessComplete);
            // Create runs only when the whole list updated zero rows. Two units that both match
            // give 2. Two units where only one matches give 1, and the other unit is not inserted.
            if (count != 0) return count;

            //このケースはインサート分
            return Create(unitModellList);
        }

        /// <summary>
        /// 機器の一括監視設定を更新する。
        /// </summary>
        /// <param name="unitModel">更新したい設定値</param>
        /// <returns>更新件数</returns>
        public int UpdateLumpMonitorEnabled(UnitInfoModel unitModel)
        {
            int count = 0;
            bool isSuccessComplete = false;
            using (var scope = new TransactionScope())
            {
                using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
                {
                    try
                    {
                        // UPLM binds only the request ID, unit address and flag, so only
                        // LumpMonitorEnabled is taken from the model and its other fields are
                        // ignored.
                        var sql = Def.UnitInfo.Sql.UPLM;

                        DbParameter[] param ={
                                                 dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, unitModel.RequestID)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ADRS, unitModel.UnitAdrs)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.LUMP_MONITOR_ENABLED, unitModel.LumpMonitorEnabled)
                        };
                        // One statement, so the result is the number of matching rows, or 0 when
                        // none match.
                        count += dbManager.ExecuteNonQuery(sql, param, con);

                        scope.Complete();
                        isSuccessComplete = true;
                    }
                    catch (Exception ex)
                    {
                        dbManager.WriteErrorLog(ex);
                        return -1;
                    }
                }
            }
            dbManager.CommitTransaction(isSuccessComplete);
            return count;
        }

        /// <summary>
        /// 機器のインシデントステータス、機器コメント、機器更新日時を更新する。
        /// </summary>
        /// <param name="unitModellList">更新したい設定値</param>
        /// <returns>更新件数</returns>
        public int UpdateIncidentStatus(List<UnitInfoModel> unitModellList)
        {
            // count totals rows across the list; an empty list completes the scope and returns 0.
            int count = 0;
            bool isSuccessComplete = false;
            using (var scope = new TransactionScope())
            {
                using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
                {
                    try
                    {
                        foreach (var unitModel in unitModellList)
                        {
                            // Only the five values bound below reach this statement; other model
                            // fields are ignored.
                            var sql = Def.UnitInfo.Sql.UPIS;

                            DbParameter[] param = {
                                                 dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, unitModel.RequestID)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.UNIT_ADRS, unitModel.UnitAdrs)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.COMMENT, unitModel.Comment)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.UPDATED, unitModel.Updated)
                                                ,dbManager.CreateParameter(Def.UnitInfo.Columns.INCIDENT_STATUS, unitModel.IncidentStatus) //インシデントステータス
                            };
                            count += dbManager.ExecuteNonQuery(sql, param, con);
                        }

                        // The status, comment and updated time for every listed unit commit together
                        // or not at all.
                        scope.Complete();
                        isSuccessComplete = true;
                    }
                    catch (Exception ex)
                    {
                        dbManager.WriteErrorLog(ex);
                        return -1;
                    }
                }
            }
            dbManager.CommitTransaction(isSuccessComplete);
            return count;
        }

        /// <summary>
        /// 探索情報IDを元に、該当する探索情報のユニット情報を取得します。
        /// </summary>
        /// <param name="requestID">探索ID</param>
        public List<UnitInfoModel> Get(string requestID)
        {
            // Opens a connection just for this read and disposes it once the list is built; reads
            // use no TransactionScope.
            using (DbConnection firstCon = dbManager.OpenDB(JournalMode.Memory))
            {
                return Get(requestID, firstCon);
            }
        }

        /// <summary>
        /// 探索情報IDを元に、該当する探索情報のユニット情報を取得します。
        /// </summary>
        /// <param name="requestID">探索ID</param>
        /// <param name="con">データベースコネクション</param>
        public List<UnitInfoModel> Get(string requestID, DbConnection con)
        {
            // This read has no try/catch, so unlike the write methods a failure propagates as an
            // exception instead of returning -1.
            var resultList = new List<UnitInfoModel>();

            var sql = Def.UnitInfo.Sql.SELE;
            DbParameter[] param =
            {
                dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, requestID)
            };

            // A null reader is treated as no rows and gives an empty list.
            using (DbDataReader dr = dbManager.ExecuteReader(sql, param, con))
            {
                while (dr != null && dr.Read())
                {
                    // Values are copied out by position, so the mapping below depends on SELE
                    // returning exactly this column order; a reordered select shifts every field.
                    var o = new object[dr.FieldCount];
                    dr.GetValues(o);

                    // Escape runs on the whole raw row before any conversion, so the conversions
                    // below see its output rather than the values as stored.
                    dbManager.Escape(o);

                    var res = new UnitInfoModel();
                    res.RequestID = Convert.ToString(o[0]);
                    // Convert.ToByte throws OverflowException outside 0..255, and Convert.ToInt16
                    // does the same outside -32768..32767, so one out-of-range column aborts the
                    // whole read.
                    res.UnitNo = Convert.ToByte(o[1]);
                    res.UnitAdrs = Convert.ToByte(o[2]);
                    res.UnitAttrCode = Convert.ToInt16(o[3]);
                    res.UnitKisyuCode = Convert.ToInt16(o[4]);
                    res.UnitTypeCode = Convert.ToInt16(o[5]);
                    res.UnitCapa = Convert.ToInt16(o[6]);
                    res.LocationCode = Convert.ToInt16(o[7]);
                    res.MNETver = Convert.ToInt16(o[8]);
                    res.RomVerMain = Convert.ToString(o[9]);
                    res.RomVerSub = Convert.ToString(o[10]);
                    res.UnitRomSubNo = Convert.ToString(o[11]);
                    res.UnitType = Convert.ToString(o[12]);
                    res.GroupNo = Convert.ToInt16(o[13]);
                    res.BunkiNo = Convert.ToInt16(o[14]);
                    res.ConnectInfo = Convert.ToString(o[15]);
                    // Assigning Comment splits the stored text into the model's six sub-fields,
                    // padded or cut by SplitCsv.
                    res.Comment = Convert.ToString(o[16]);
                    res.Updated = Convert.ToDateTime(o[17]);
                    res.UnitTypeName = Convert.ToString(o[18]);
                    res.LumpMonitorEnabled = Convert.ToInt16(o[19]);
                    res.PreErrorDataNum = Convert.ToInt16(o[20]);
                    // Read as double and narrowed to float, so only about seven significant digits
                    // survive.
                    res.MonCommGene = (float)Convert.ToDouble(o[21]);
                    res.IncidentStatus = Convert.ToString(o[22]);

                    resultList.Add(res);
                }
            }
            return resultList;
        }

        /// <summary>
        /// 探索情報IDに該当する情報を削除します。
        /// </summary>
        /// <param name="requestID">探索ID</param>
        public int Delete(string requestID)
        {
            // Same pattern as Create for a single statement: count is the number of rows removed
            // for the request ID, or 0 when there are none.
            int count = 0;
            bool isSuccessComplete = false;
            using (var scope = new TransactionScope())
            {
                using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
                {
                    try
                    {
                        var sql = Def.UnitInfo.Sql.DELE;
                        DbParameter[] param ={
                                                 dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, requestID)
                        };
                        count += dbManager.ExecuteNonQuery(sql, param, con);

                        scope.Complete();
                        isSuccessComplete = true;
                    }
                    catch (Exception ex)
                    {
                        dbManager.WriteErrorLog(ex);
                        return -1;
                    }
                }
            }
            dbManager.CommitTransaction(isSuccessComplete);
            return count;
        }

        /// <summary>
        /// 探索情報IDに該当する情報を削除します。
        /// </summary>
        /// <param name="requestID">探索ID</param>
        internal int DeleteInternal(string requestID, DbConnection con)
        {
            // Runs on the caller's connection with no scope and no CommitTransaction, so the
            // delete commits or rolls back with whatever transaction the caller has open.
            int count = 0;

            try
            {
                var sql = Def.UnitInfo.Sql.DELE;
                DbParameter[] param ={
                                         dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, requestID)
                };
                count += dbManager.ExecuteNonQuery(sql, param, con);
                return count;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller learns of the failure only through
                // -1; this method does not abort the caller's transaction.
                dbManager.WriteErrorLog(ex);
                return -1;
            }
        }

        /// <summary>
        /// ユニットキー情報の取得。
        /// </summary>
        internal List<UnitKeys> GetKeysInternal(string requestID)
        {
            // Like Get, there is no try/catch here; errors while opening or reading propagate to
            // the caller.
            var resultList = new List<UnitKeys>();

            var sql = Def.UnitInfo.Sql.MONITOR_KEYS;
            DbParameter[] param =
            {
                dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, requestID)
            };

            // The reader and then the connection are disposed when the loop ends.
            using (DbConnection con = dbManager.OpenDB(JournalMode.Memory))
            using (DbDataReader dr = dbManager.ExecuteReader(sql, param, con))
            {
                // A null reader yields an empty list.
                while (dr != null && dr.Read())
                {
                    var res = new UnitKeys();
                    // Column 4 chooses the key format. Above 255, all five columns are written in
                    // decimal joined by dashes, so 1, 2, 3, 4, 300 gives "1-2-3-4-300".
                    if (dr.GetInt16(4) > 255)
                    {
                        res.UnitKey = $"{dr.GetInt16(0)}-{dr.GetInt16(1)}-{dr.GetInt16(2)}-{dr.GetInt16(3)}-{dr.GetInt16(4)}";
                    }
                    else
                    {
                        // Otherwise each column becomes uppercase hex, with columns 0, 1 and 4
                        // padded to two digits. PadLeft(1) never adds anything, since hex text
                        // always has at least one digit. For example, 1, 26, 3, 10, 5 gives
                        // "01"+"1A"+"3"+"A"+"05" = "011A3A05".
                        res.UnitKey =
                            Convert.ToString(dr.GetInt16(0), 16).ToUpper().PadLeft(2, '0')
                            + Convert.ToString(dr.GetInt16(1), 16).ToUpper().PadLeft(2, '0')
                            + Convert.ToString(dr.GetInt16(2), 16).ToUpper().PadLeft(1, '0')
                            + Convert.ToString(dr.GetInt16(3), 16).ToUpper().PadLeft(1, '0')
                            + Convert.ToString(dr.GetInt16(4), 16).ToUpper().PadLeft(2, '0');
                    }
                    res.SWVer1 = dr.GetString(5);
                    res.SWVer2 = dr.GetString(6);
                    // Column 7 is read as a byte and widened into the int UnitAdrs field.
                    res.UnitAdrs = dr.GetByte(7);

                    resultList.Add(res);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Extends LumpDbModel with the unit address; UnitKey, SWVer1 and SWVer2, set above, come
        /// from that base class.
        /// </summary>
        public class UnitKeys : LumpDbModel
        {
            public int UnitAdrs;
        }

        /// <summary>
        /// 接続情報を取得します。
        /// </summary>
        /// <param name="requestID">探索ID</param>
        /// <param name="unitAdrs">ユニットアドレス</param>
        /// <param name="con">データベースコネクション</param>
        internal string GetConnectInfo(string requestID, int unitAdrs, DbConnection con)
        {
            // A request ID containing whitespace or any of ' " ; ` [ ] returns "" without touching
            // the database, because the ID is joined into the statement text below. A null ID
            // passes this check.
            if (requestID != null && requestID.Any(c => char.IsWhiteSpace(c) || "'\";`[]".IndexOf(c) >= 0)) return "";

            // With address 0 the table name is the request ID alone; otherwise the address is
            // formatted with a Def format constant and appended.
            var table = requestID + (unitAdrs == 0 ? "" : unitAdrs.ToString(Def.LabelSettingMonitorDataOut.ATUserOrderLabel_GroupNo_1));

            // The statement text is a Def prefix, the table name and the CONN suffix joined
            // together, and the request ID is also bound as a parameter.
            var sql = Def.LabelSettingMonitorDataOut.ATUserOrderLabel_GroupNo_0 + table + Def.UnitInfo.Sql.CONN;
            DbParameter[] param = {
                dbManager.CreateParameter(Def.UnitInfo.Columns.REQUEST_ID, requestID)
            };

            using (DbDataReader dr = dbManager.ExecuteReader(sql, param, con))
            {
                if (dr != null)
                {
                    // Both section numbers come from the same reader, minimum first, and the
                    // returned string is the minimum followed by the maximum.
                    var min = MonitorInfo.GetMinSectionNo(dr);
                    var max = MonitorInfo.GetMaxSectionNo(dr);
                    return min + max;
                }
                // A null reader gives "".
                return "";
            }
        }

        // MonitorInfo calls these under short names.
        internal int fy(string requestID, DbConnection con) => DeleteInternal(requestID, con);

        /// <summary>
        /// These overloads differ only by parameters and forward unchanged. The two-argument
        /// connection form deletes and returns -1 on failure, the single-argument form opens its
        /// own connection, and the three-argument form keeps the request ID guard.
        /// </summary>
        internal List<UnitKeys> fy(string requestID) => GetKeysInternal(requestID);

        internal string fy(string requestID, int unitAdrs, DbConnection con) => GetConnectInfo(requestID, unitAdrs, con);
    }
}
