/*
 * Inserts, reads and deletes rows of one table keyed by a unit key and two software-version
 * strings, and maps each row to a MonDspMasterModel by column position. SQL text and parameter
 * names come from MtNetLibrary.Read. The dbAccessManager given to the constructor builds
 * parameters, opens SQLite connections, executes commands and handles errors. The insert and the
 * single-key delete call the manager's SetSuccessOnlyIn60 after their TransactionScope is
 * disposed, and Set(list) calls it once more after its outer scope. A successful Set(list)
 * therefore calls it twice, the first time before the outer transaction commits. The list-based
 * delete and export work on a caller's connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    public class MonDspMaster
    {
        /// <summary>
        /// Used by every method for parameters, connections, execution, error handling and the
        /// SetSuccessOnlyIn60 call; assigned only in the constructor.
        /// </summary>
        private dbAccessManager instance;

        #region TableDefinition
        /// <summary>Table Name</summary>
        public static readonly string TableName = //BRALEFEN_U4_MON_DSP_MASTER
            MtNetLibrary.Read.MON_DSP_MSTR();
        #endregion

        #region Constructor
        /// <summary>
        /// Internal, so only code in this assembly creates it, passing in the owning manager.
        /// </summary>
        internal MonDspMaster(dbAccessManager parent)
        {
            instance = parent;
        }
        #endregion

        #region Method
        /// <summary>vÅ®f[^[e[uÉo^µÜ·D</summary>
        /// <param name="mMasterModellList">vÅ®f[^[f[^</param>
        /// <param name="con">DbConnection</param>
        /// <returns>o^£s</returns>
        public int Set(List<MonDspMasterModel> mMasterModellList, DbConnection con)
        {
            int count = 0;
            bool Result = false;

            // Joins an ambient transaction when one exists, as when Set(list) calls this;
            // disposing it without Complete rolls back every insert made in this call.
            using (var Tx = new TransactionScope())
            {
                try
                {
                    // An empty list inserts nothing, completes the scope and returns 0. A null
                    // SWVer1 or SWVer2 throws at Trim inside the try and ends in -1.
                    foreach (var mm in mMasterModellList)
                    {
                        //AçSÌe[uNÉo^·é
                        var sql =
                            MtNetLibrary.Read.MonDspMaster_InsertQry(); 
                        // Eighteen values are bound with GridNo last, and Get likewise reads
                        // GridNo as the eighteenth column.
                        DbParameter[] parameter = {
                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), mm.UnitKey),
                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), mm.SWVer1.Trim()),
                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), mm.SWVer2.Trim()),
                            instance.CreateParameter(MtNetLibrary.Read.TableNo(), mm.TableNo),
                            instance.CreateParameter(MtNetLibrary.Read.ItemNo(), mm.ItemNo),
                            instance.CreateParameter(MtNetLibrary.Read.Item(), mm.Name),
                            instance.CreateParameter(MtNetLibrary.Read.TxName(), mm.TrendName),
                            instance.CreateParameter(MtNetLibrary.Read.RxPos1(), mm.RxPos1),
                            instance.CreateParameter(MtNetLibrary.Read.RxPos2(), mm.RxPos2),
                            instance.CreateParameter(MtNetLibrary.Read.DatLen(), mm.DatLen),
                            instance.CreateParameter(MtNetLibrary.Read.TrsPtn(), mm.TrsPtn),
                            instance.CreateParameter(MtNetLibrary.Read.DspTblNo(), mm.DspTblNo),
                            instance.CreateParameter(MtNetLibrary.Read.DspResX(), mm.DspResX),
                            instance.CreateParameter(MtNetLibrary.Read.DspResY(), mm.DspResY),
                            instance.CreateParameter(MtNetLibrary.Read.TrDspY(), mm.Trend1DspY),
                            instance.CreateParameter(MtNetLibrary.Read.TrDspX(), mm.Trend1DspX),
                            instance.CreateParameter(MtNetLibrary.Read.Updated(), mm.Updated),
                            instance.CreateParameter(MtNetLibrary.Read.GrdNo(), mm.GridNo)
                        };
                        count += instance.ExecuteNonQuery(sql, parameter, con);
                    }
                    Tx.Complete();
                    Result = true;
                }
                catch (Exception dbex)
                {
                    instance.Handling(dbex);
                    // Returning inside the catch skips SetSuccessOnlyIn60, so the call below is
                    // reached only after Complete, and Result is true whenever it runs.
                    return -1;
                }
            }
            //TransactionScope »èãImmPARTIALL0Cøº
            instance.SetSuccessOnlyIn60(Result);
            // Sum of affected-row counts; for example, four models that each insert one row return
            // 4.
            return count;
        }

        /// <summary>vÅ®f[^[e[uÉõð½·D</summary>
        /// <param name="mMasterModellList">vÅ®f[^[f[^</param>
        /// <returns>o^£s</returns>
        public int Set(List<MonDspMasterModel> mMasterModellList)
        {
            // This overload owns its connection for the length of a single Set.
            // Opened inside the scope so the inserts enlist in the transaction.
            int ret;
            using (var Tx = new TransactionScope())
            {
                using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
                {
                    ret = Set(mMasterModellList, con);
                    // ret is either -1 or a count of zero or more, so this test is the same as ret
                    // != -1.
                    if (ret >= 0)
                    {
                        Tx.Complete();
                    }
                }
            }
            // The copy Set makes runs before this scope commits, so it is made again now.
            instance.SetSuccessOnlyIn60(ret >= 0);
            // On success SetSuccessOnlyIn60 has now run twice, with true both times; on failure it
            // has run once, with false, from the line above.
            return ret;
        }

        /// <summary>üÍøÉÆèÇ¿îñðÅXæ¾µÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        /// <returns>vÅ®f[^[f[^</returns>
        public List<MonDspMasterModel> Get(string unitKey, string swVer1, string swVer2)
        {
            using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
            {
                // Opens and closes its own connection around the read; no transaction scope is
                // created.
                return Get(unitKey, swVer1, swVer2, con);
            }
        }

        /// <summary>üÍøÉÆèÇ¿îñðÅXæ¾µÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        /// <param name="con">DbConnection</param>
        /// <returns>vÅ®f[^[f[^</returns>
        public List<MonDspMasterModel> Get(string unitKey, string swVer1, string swVer2, DbConnection con)
        {
            var dataList = new List<MonDspMasterModel>();

            try
            {
                //^CvLÉ´¿éàÌðÛæ·é
                var sql = MtNetLibrary.Read.MonDspMaster_SelectQry();
                // The versions are trimmed with ?., so null passes through as a null parameter
                // here, while Set and Delete would throw on it; no LkSgn3 suffix is added.
                DbParameter[] parameter = {
                                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), unitKey),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), swVer1?.Trim()),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), swVer2?.Trim()),
                                         };
                using (var data = instance.ExecuteReader(sql, parameter, con))
                {
                    // A null reader gives an empty list rather than an error.
                    while (data != null && data.Read())
                    {
                        object[] values = new object[data.FieldCount];
                        data.GetValues(values);
                        // Handling runs on the raw array before any conversion, and the model is
                        // built from the array as it stands afterward.
                        instance.Handling(values);

                        var model = new MonDspMasterModel();
                        // Positions 0 to 17 are fixed, so the select query must return its
                        // eighteen columns in this order, or values land in the wrong fields or
                        // fail to convert.
                        model.UnitKey = Convert.ToString(values[0]);
                        model.SWVer1 = Convert.ToString(values[1]);
                        model.SWVer2 = Convert.ToString(values[2]);
                        // Twelve fields use Convert.ToInt16; a value outside -32768 to 32767
                        // throws OverflowException, and the rows read before it are still
                        // returned.
                        model.TableNo = Convert.ToInt16(values[3]);
                        model.ItemNo = Convert.ToInt16(values[4]);
                        model.Name = Convert.ToString(values[5]);
                        model.TrendName = Convert.ToString(values[6]);
                        model.RxPos1 = Convert.ToInt16(values[7]);
                        model.RxPos2 = Convert.ToInt16(values[8]);
                        model.DatLen = Convert.ToInt16(values[9]);
                        model.TrsPtn = Convert.ToInt16(values[10]);
                        model.DspTblNo = Convert.ToInt16(values[11]);
                        model.DspResX = Convert.ToInt16(values[12]);
                        model.DspResY = Convert.ToInt16(values[13]);
                        model.Trend1DspY = Convert.ToInt16(values[14]);
                        model.Trend1DspX = Convert.ToInt16(values[15]);
                        model.Updated = Convert.ToDateTime(values[16]);
                        model.GridNo = Convert.ToInt16(values[17]);
                        dataList.Add(model);
                    }
                }
            }
            catch (Exception dbex)
            {
                // The exception goes to the manager and is not rethrown; the list holds whatever
                // rows were mapped before it.
                instance.Handling(dbex);
            }
            return dataList;
        }

        /// <summary>vÅ®f[^[e[uîñðíµÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        public int Delete(string unitKey, string swVer1, string swVer2)
        {
            int count = 0;
            bool Result = false;

            using (var Tx = new TransactionScope())
            {
                using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
                {
                    try
                    {
                        var sql = MtNetLibrary.Read.MonDspMaster_DeleteQry(); 
                        // Versions are trimmed and then suffixed with MtNetLibrary.Read.LkSgn3(),
                        // so the delete query matches on that suffixed form rather than on the
                        // exact values Get uses.
                        DbParameter[] parameter = {
                                                    instance.CreateParameter(MtNetLibrary.Read.UnitKey(), unitKey),
                                                    instance.CreateParameter(MtNetLibrary.Read.SWVer1(), swVer1.Trim() + MtNetLibrary.Read.LkSgn3()),
                                                    instance.CreateParameter(MtNetLibrary.Read.SWVer2(), swVer2.Trim() + MtNetLibrary.Read.LkSgn3()),
                                                  };
                        count += instance.ExecuteNonQuery(sql, parameter, con);
                        Tx.Complete();
                        Result = true;
                    }
                    catch (Exception dbex)
                    {
                        instance.Handling(dbex);
                        // Returns -1 with the scope rolled back and SetSuccessOnlyIn60 skipped.
                        return -1;
                    }
                }
            }
            //TransactionScope »èãImmPARTIALL0Cøº
            instance.SetSuccessOnlyIn60(Result);
            // Number of deleted rows; SetSuccessOnlyIn60 has just run with true, after this
            // method's own scope committed unless an ambient transaction was active.
            return count;
        }

        //äðâ·½êvðï
        internal int DeleteInYuug(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            // Has no transaction or try of its own: the caller owns the connection and any scope,
            // and an exception for one key stops the loop and reaches the caller.
            int count = 0;

            foreach (UnitInfo.UnitKeys uI in uIList)
            {
                var sql = MtNetLibrary.Read.MonDspMaster_DeleteQry();
                DbParameter[] parameter = {
                                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), uI.UnitKey),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), uI.SWVer1.Trim() + MtNetLibrary.Read.LkSgn3()),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), uI.SWVer2.Trim() + MtNetLibrary.Read.LkSgn3()),
                                          };
                // Deleted-row counts add up across keys; an empty list returns 0.
                count += instance.ExecuteNonQuery(sql, parameter, con);
            }
            return count;
        }

        //äðâ·½êvðï
        internal string SelectInYuug(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            string result = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Cast runs outside the try, so an element that is not a LumpDbModel throws to the
            // caller; Distinct drops duplicates only as far as LumpDbModel's equality defines
            // them.
            foreach (LumpDbModel uI in uIList.Cast<LumpDbModel>().Distinct())
            {
                //Eº«LÌÝÉÆèåµ
                var sql = MtNetLibrary.Read.MonDspMaster_SelectInUnitKeyQry();
                DbParameter[] parameter = {
                    instance.CreateParameter(MtNetLibrary.Read.UnitKey(), uI.UnitKey),
                    instance.CreateParameter(MtNetLibrary.Read.SWVer1(), uI.SWVer1?.Trim()),
                    instance.CreateParameter(MtNetLibrary.Read.SWVer2(), uI.SWVer2?.Trim()),
                };
                try
                {
                    using (var data = instance.ExecuteReader(sql, parameter, con))
                    {
                        if (data != null)
                        {
                            // The header is taken from the first non-null reader, and is tried
                            // again on later keys while getFieldNames keeps returning an empty
                            // string.
                            if (result == "")
                            {
                                result = MonitorInfo.getFieldNames(data);
                            }
                            // One header is followed by every key's values: two keys that yield
                            // rows R1 and R2 produce header + R1 + R2.
                            sb.Append(MonitorInfo.getValueS(data));
                        }
                    }
                }
                catch
                {
                    // One failing key discards all output, including rows already gathered for
                    // earlier keys.
                    return "";
                }
            }
            // With no values appended, the result is an empty string even when a header was read.
            if (sb.Length > 0)
            {
                return result + sb.ToString();
            }
            return "";
        }
        #endregion

        // MonitorInfo and TxRxData call these under other names.
        internal int eh(List<UnitInfo.UnitKeys> uIList, DbConnection con) => DeleteInYuug(uIList, con);

        internal string lr(List<UnitInfo.UnitKeys> uIList, DbConnection con) => SelectInYuug(uIList, con);

        /// <summary>
        /// Same as lr: both forward to SelectInYuug, so a format change there reaches every caller.
        /// </summary>
        internal string MakeExportString(List<UnitInfo.UnitKeys> uIList, DbConnection con) => SelectInYuug(uIList, con);
    }
}
