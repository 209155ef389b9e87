/*
 * Reads, inserts and deletes rows of one table keyed by a unit key and two software-version
 * strings, and maps each row to an ErrTxFrameModel by column position. All SQL text and parameter
 * names come from MtNetLibrary.Read. The dbAccessManager passed to the constructor builds
 * parameters, opens SQLite connections, runs commands and receives errors. Overloads without a
 * connection open their own, and the write overloads also open their own TransactionScope;
 * overloads that take a connection leave its lifetime to the caller. The internal list-based
 * delete lets exceptions propagate, while the export turns a failure during reading into an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    public class ErrTxFrame
    {
        /// <summary>
        /// Used by every method for parameters, connections, command execution and error handling;
        /// set once by the constructor and never replaced.
        /// </summary>
        private dbAccessManager instance;

        #region TableDefinition
        /// <summary>Table Name</summary>
        public static readonly string TableName = //BRALEFEN_U4_ERR_TXFRM
            MtNetLibrary.Read.ERR_TXFM();
        #endregion

        #region Constructor
        /// <summary>
        /// Internal, so instances are created inside the assembly, with the owning manager passed
        /// in.
        /// </summary>
        internal ErrTxFrame(dbAccessManager parent)
        {
            instance = parent;
        }
        #endregion

        #region Method
        /// <summary>v/e[uN (Ïu)</summary>
        /// <param name="eFrameModelList">ou²f[^</param>
        /// <param name="con">DbConnection</param>
        /// <returns>o^£s</returns>
        public int Set(List<ErrTxFrameModel> eFrameModelList, DbConnection con)
        {
            int count = 0;

            // With the default option this scope joins an ambient transaction if one exists, as
            // when Set(list) calls it. Leaving it without Complete rolls back every insert of this
            // call, so a failure on the third model also undoes the first two.
            using (var Tx = new TransactionScope())
            {
                try
                {
                    // An empty list inserts nothing, still completes and returns 0. SWVer1 and
                    // SWVer2 are trimmed here, so a null version throws inside the try and the
                    // whole call returns -1.
                    foreach (var em in eFrameModelList)
                    {
                        //AçSÌe[uNÉo^·é
                        var sql =
                            MtNetLibrary.Read.ErrTxFrame_INSrtQry();
                        DbParameter[] parameter = {
                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), em.UnitKey),
                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), em.SWVer1.Trim()),
                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), em.SWVer2.Trim()),
                            instance.CreateParameter(MtNetLibrary.Read.TxFrmNo(), em.TxFrameNo),
                            instance.CreateParameter(MtNetLibrary.Read.TxDatNo(), em.TxDataNo),
                            instance.CreateParameter(MtNetLibrary.Read.TxCmd(),  em.TxCommand),
                            instance.CreateParameter(MtNetLibrary.Read.DataLen(), em.DataLength),
                            instance.CreateParameter(MtNetLibrary.Read.TxFrmCnt(), em.TxFrameCnt),
                            instance.CreateParameter(MtNetLibrary.Read.BTxFrmCnt(), em.BaseTxFrameCnt),
                            instance.CreateParameter(MtNetLibrary.Read.StrtAddr(), em.StartAddr),
                            instance.CreateParameter(MtNetLibrary.Read.TxFrm(), em.TxFrame),
                            instance.CreateParameter(MtNetLibrary.Read.Updated(), em.Updated),
                        };
                        // The result is the sum of affected-row counts; for example, three models
                        // that each insert one row give 3.
                        count += instance.ExecuteNonQuery(sql, parameter, con);
                    }
                    Tx.Complete();
                    return count;
                }
                catch (Exception dbex)
                {
                    // The exception goes to the manager instead of being rethrown, and control
                    // falls through to return -1 with the scope disposed uncompleted.
                    instance.Handling(dbex);
                }
                return -1;
            }
        }

        /// <summary>v/e[uNÉõð½·</summary>
        /// <param name="eFrameModelList">ou²f[^</param>
        /// <returns>o^£s</returns>
        public int Set(List<ErrTxFrameModel> eFrameModelList)
        {
            using (var Tx = new TransactionScope())
            {
                // The connection is opened inside the scope so that it enlists in the transaction.
                using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
                {
                    int result = Set(eFrameModelList, con);
                    // -1 is the only failure value Set(list, con) returns; any other count,
                    // including 0 for an empty list, lets the outer scope commit.
                    if (result != -1)
                    {
                        Tx.Complete();
                    }
                    return result;
                }
            }
        }

        /// <summary>üÍuNîñðÅXæ¾µÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        /// <returns>ou²f[^</returns>
        public List<ErrTxFrameModel> Get(string unitKey, string swVer1, string swVer2)
        {
            using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
            {
                // Opens its own connection with the same journal mode the write methods use, and
                // closes it once the read returns.
                return Get(unitKey, swVer1, swVer2, con);
            }
        }

        /// <summary>üÍuNîñðÅXæ¾µÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        /// <param name="con">DbConnection</param>
        /// <returns>ou²f[^</returns>
        public List<ErrTxFrameModel> Get(string unitKey, string swVer1, string swVer2, DbConnection con)
        {
            var dataList = new List<ErrTxFrameModel>();

            try
            {
                //^CvLÉ´¿éàÌðÛæ·é
                var sql = MtNetLibrary.Read.ErrTxFrame_SltQry();
                // Unlike Set and Delete, the versions are trimmed with ?. here, so a null version
                // becomes a null parameter instead of throwing; no LkSgn3 suffix is added, unlike
                // in the deletes.
                DbParameter[] parameter = {
                                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), unitKey),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), swVer1?.Trim()),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), swVer2?.Trim()),
                                         };
                using (var data = instance.ExecuteReader(sql, parameter, con))
                {
                    // A null reader is treated as no rows, which gives an empty list.
                    while (data != null && data.Read())
                    {
                        object[] values = new object[data.FieldCount];
                        data.GetValues(values);
                        // The raw values go through Handling before conversion, so the model is
                        // filled from the array as it stands after that call.
                        instance.Handling(values);

                        var model = new ErrTxFrameModel();
                        // Columns are taken by position, so the select query must return its
                        // twelve columns in exactly the order these assignments expect.
                        model.UnitKey = Convert.ToString(values[0]);
                        model.SWVer1 = Convert.ToString(values[1]);
                        model.SWVer2 = Convert.ToString(values[2]);
                        // A value outside the Int16 range, or one Convert cannot turn into a
                        // number, throws; the catch below then returns the models read before that
                        // row.
                        model.TxFrameNo = Convert.ToInt16(values[3]);
                        model.TxDataNo = Convert.ToInt16(values[4]);
                        model.TxCommand = Convert.ToString(values[5]);
                        model.DataLength = Convert.ToInt16(values[6]);
                        model.TxFrameCnt = Convert.ToInt16(values[7]);
                        model.BaseTxFrameCnt = Convert.ToInt16(values[8]);
                        model.StartAddr = Convert.ToString(values[9]);
                        model.TxFrame = Convert.ToString(values[10]);
                        model.Updated = Convert.ToDateTime(values[11]);
                        dataList.Add(model);
                    }
                }
            }
            catch (Exception dbex)
            {
                // Errors are handed to the manager and not rethrown; the caller receives whatever
                // rows were mapped before the failure.
                instance.Handling(dbex);
            }
            return dataList;
        }

        /// <summary>uNîñðíµÜ·D</summary>
        /// <param name="unitKey">^CvL[</param>
        /// <param name="swVer1">\ögo[W1</param>
        /// <param name="swVer2">\ögo[W2</param>
        public int Delete(string unitKey, string swVer1, string swVer2)
        {
            int count = 0;

            using (var Tx = new TransactionScope())
            {
                using (DbConnection con = instance.OpenSQLite(JournalMode.Memory))
                {
                    try
                    {
                        var sql = MtNetLibrary.Read.ErrTxFrame_DelQry();
                        // Both versions are trimmed and then suffixed with
                        // MtNetLibrary.Read.LkSgn3(), so the delete query matches on that suffixed
                        // form rather than on the exact trimmed text that Get uses.
                        DbParameter[] parameter = {
                                                    instance.CreateParameter(MtNetLibrary.Read.UnitKey(), unitKey),
                                                    instance.CreateParameter(MtNetLibrary.Read.SWVer1(), swVer1.Trim() + MtNetLibrary.Read.LkSgn3()),
                                                    instance.CreateParameter(MtNetLibrary.Read.SWVer2(), swVer2.Trim() + MtNetLibrary.Read.LkSgn3()),
                                                  };
                        count += instance.ExecuteNonQuery(sql, parameter, con);
                        Tx.Complete();
                        // Returns the number of deleted rows; after a failure handled below it
                        // returns -1 and the scope is rolled back.
                        return count;
                    }
                    catch (Exception dbex)
                    {
                        instance.Handling(dbex);
                    }
                    return -1;
                }
            }
        }

        //äðâ·½êvðï
        internal int Delete(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            // There is no transaction or try here: the caller supplies the connection and any
            // ambient scope, and an exception on one key stops the loop and reaches the caller.
            int count = 0;

            foreach (UnitInfo.UnitKeys uI in uIList)
            {
                var sql = MtNetLibrary.Read.ErrTxFrame_DelQry();
                DbParameter[] parameter = {
                                            instance.CreateParameter(MtNetLibrary.Read.UnitKey(), uI.UnitKey),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer1(), uI.SWVer1.Trim() + MtNetLibrary.Read.LkSgn3()),
                                            instance.CreateParameter(MtNetLibrary.Read.SWVer2(), uI.SWVer2.Trim() + MtNetLibrary.Read.LkSgn3()),
                                          };
                // Counts add up across keys; an empty list returns 0.
                count += instance.ExecuteNonQuery(sql, parameter, con);
            }
            return count;
        }

        //äðâ·½êvðï
        internal string SelectInUnitKey(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            string result = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Cast runs outside the try, so an element that is not a LumpDbModel throws straight
            // to the caller; Distinct removes duplicates only as far as LumpDbModel's equality
            // defines them.
            foreach (LumpDbModel uI in uIList.Cast<LumpDbModel>().Distinct())
            {
                //Eº«LÌÝÉÆèåµ
                var sql = MtNetLibrary.Read.ErrTxFrame_SltQryInU();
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
                            // The header comes from the first non-null reader; while getFieldNames
                            // returns an empty string, it is tried again on the next key.
                            if (result == "")
                            {
                                result = MonitorInfo.getFieldNames(data);
                            }
                            // Values from every key are joined after a single header: keys A and B
                            // that give rows RA and RB produce header + RA + RB.
                            sb.Append( MonitorInfo.getValueS(data) );
                        }
                    }
                }
                catch
                {
                    // Any failure discards everything gathered so far, including rows from earlier
                    // keys, and yields an empty string.
                    return "";
                }
            }
            // An empty string also results when no values were appended, even if a header was
            // read.
            if(sb.Length > 0)
            {
                return result + sb.ToString();
            }
            return "";
        }


        #endregion

        // MonitorInfo and TxRxData call these under other names.
        internal int ef(List<UnitInfo.UnitKeys> uIList, DbConnection con) => Delete(uIList, con);

        internal string lq(List<UnitInfo.UnitKeys> uIList, DbConnection con) => SelectInUnitKey(uIList, con);

        /// <summary>
        /// Like lq, this forwards to SelectInUnitKey, so a change to the output format there
        /// reaches both callers.
        /// </summary>
        internal string MakeExportString(List<UnitInfo.UnitKeys> uIList, DbConnection con) => SelectInUnitKey(uIList, con);
    }
}
