using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Display master of the pre-error data monitor (per unit key and software versions), the
    /// counterpart of MonDspMaster for error data. Declared nowhere in the checkout; written from
    /// its callers (DatabaseManager, TxRxData, MonitorInfo, PreErrorDataMonitor) in MonDspMaster's
    /// form: the same table shape without the trend columns, plus the display row and the
    /// conversion-table flag PreErrorDataMonitor stores.
    /// </summary>
    public class ErrDspMaster
    {
        public static readonly string TableName = "BRALEFEN_U4_ERR_DSP_MASTER";

        private const string InsertSql = "INSERT INTO BRALEFEN_U4_ERR_DSP_MASTER (UnitKey, SWVer1, SWVer2, TableNo, ItemNo, Item, RxPos1, RxPos2, DatLen, TrsPtn, DspTblNo, DispPosY, ConversionTbl, Updated) VALUES (@UnitKey, @SWVer1, @SWVer2, @TableNo, @ItemNo, @Item, @RxPos1, @RxPos2, @DatLen, @TrsPtn, @DspTblNo, @DispPosY, @ConversionTbl, @Updated)";

        /// <summary>
        /// Versions are matched exactly here, after trimming. Delete matches them as prefixes, so
        /// it can remove rows this query would not return for the same versions.
        /// </summary>
        private const string SelectSql = "SELECT UnitKey, SWVer1, SWVer2, TableNo, ItemNo, Item, RxPos1, RxPos2, DatLen, TrsPtn, DspTblNo, DispPosY, ConversionTbl, Updated FROM BRALEFEN_U4_ERR_DSP_MASTER WHERE UnitKey = @UnitKey AND SWVer1 = @SWVer1 AND SWVer2 = @SWVer2 ORDER BY TableNo, ItemNo";

        /// <summary>
        /// LIKE treats "%" and "_" in a version as wildcards. SQLite's LIKE also ignores ASCII
        /// case.
        /// </summary>
        private const string DeleteSql = "DELETE FROM BRALEFEN_U4_ERR_DSP_MASTER WHERE UnitKey = @UnitKey AND SWVer1 LIKE @SWVer1 AND SWVer2 LIKE @SWVer2";

        private readonly dbAccessManager instance;

        internal ErrDspMaster(dbAccessManager parent)
        {
            instance = parent;
        }

        /// <summary>
        /// The scope joins an ambient transaction when there is one. If it is left uncompleted,
        /// that transaction aborts as well, so the outer Set must not commit after a -1.
        /// </summary>
        public int Set(List<ErrDspMasterModel> models, DbConnection con)
        {
            int count = 0;
            using (var tx = new TransactionScope())
            {
                try
                {
                    foreach (var m in models)
                    {
                        DbParameter[] parameter = {
                            instance.CreateParameter("@UnitKey", m.UnitKey),
                            instance.CreateParameter("@SWVer1", m.SWVer1.Trim()),
                            instance.CreateParameter("@SWVer2", m.SWVer2.Trim()),
                            instance.CreateParameter("@TableNo", m.TableNo),
                            instance.CreateParameter("@ItemNo", m.ItemNo),
                            instance.CreateParameter("@Item", m.Name),
                            instance.CreateParameter("@RxPos1", m.RxPos1),
                            instance.CreateParameter("@RxPos2", m.RxPos2),
                            instance.CreateParameter("@DatLen", m.DatLen),
                            instance.CreateParameter("@TrsPtn", m.TrsPtn),
                            instance.CreateParameter("@DspTblNo", m.DspTblNo),
                            instance.CreateParameter("@DispPosY", m.DispPosY),
                            instance.CreateParameter("@ConversionTbl", m.ConversionTbl),
                            instance.CreateParameter("@Updated", m.Updated),
                        };
                        count += instance.ExecuteNonQuery(InsertSql, parameter, con);
                    }
                    tx.Complete();
                    return count;
                }
                catch (Exception e)
                {
                    instance.CatchError(e);
                    // -1 tells a failure apart from an empty list, which returns 0.
                    return -1;
                }
            }
        }

        public int Set(List<ErrDspMasterModel> models)
        {
            // The connection is opened inside the scope so that the inserts enlist in it.
            using (var tx = new TransactionScope())
            using (DbConnection con = instance.CreateConnection())
            {
                int count = Set(models, con);
                // Committed only when every insert succeeded. After -1, the inner scope has
                // already doomed the transaction.
                if (count != -1)
                {
                    tx.Complete();
                }
                return count;
            }
        }

        public List<ErrDspMasterModel> Get(string unitKey, string swVer1, string swVer2)
        {
            // The connection closes on return. This is fine because Get reads every row before it
            // returns.
            using (DbConnection con = instance.CreateConnection())
            {
                return Get(unitKey, swVer1, swVer2, con);
            }
        }

        public List<ErrDspMasterModel> Get(string unitKey, string swVer1, string swVer2, DbConnection con)
        {
            var list = new List<ErrDspMasterModel>();
            try
            {
                DbParameter[] parameter = {
                    instance.CreateParameter("@UnitKey", unitKey),
                    instance.CreateParameter("@SWVer1", swVer1?.Trim()),
                    instance.CreateParameter("@SWVer2", swVer2?.Trim()),
                };
                using (var data = instance.ReadData(SelectSql, parameter, con))
                {
                    while (data != null && data.Read())
                    {
                        object[] values = new object[data.FieldCount];
                        data.GetValues(values);
                        instance.FitToBralefenToolDbValues(values);
                        list.Add(new ErrDspMasterModel
                        {
                            UnitKey = Convert.ToString(values[0]),
                            SWVer1 = Convert.ToString(values[1]),
                            SWVer2 = Convert.ToString(values[2]),
                            TableNo = Convert.ToInt16(values[3]),
                            ItemNo = Convert.ToInt16(values[4]),
                            Name = Convert.ToString(values[5]),
                            RxPos1 = Convert.ToInt16(values[6]),
                            RxPos2 = Convert.ToInt16(values[7]),
                            DatLen = Convert.ToInt16(values[8]),
                            TrsPtn = Convert.ToInt16(values[9]),
                            DspTblNo = Convert.ToInt16(values[10]),
                            DispPosY = Convert.ToInt16(values[11]),
                            ConversionTbl = Convert.ToInt16(values[12]),
                            Updated = Convert.ToDateTime(values[13]),
                        });
                    }
                }
            }
            catch (Exception e)
            {
                instance.CatchError(e);
            }
            return list;
        }

        public int Delete(string unitKey, string swVer1, string swVer2)
        {
            using (var tx = new TransactionScope())
            using (DbConnection con = instance.CreateConnection())
            {
                try
                {
                    // One key through the list overload. That overload has no catch of its own, so
                    // its exceptions are logged here and -1 is returned.
                    int count = Delete(new List<UnitInfo.UnitKeys> { new UnitInfo.UnitKeys { UnitKey = unitKey, SWVer1 = swVer1, SWVer2 = swVer2 } }, con);
                    tx.Complete();
                    return count;
                }
                catch (Exception e)
                {
                    instance.CatchError(e);
                    return -1;
                }
            }
        }

        /// <summary>Deletes the rows of each unit key, the versions matched as prefixes (MonitorInfo calls it ed).</summary>
        internal int Delete(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            int count = 0;
            foreach (UnitInfo.UnitKeys uI in uIList)
            {
                DbParameter[] parameter = {
                    instance.CreateParameter("@UnitKey", uI.UnitKey),
                    instance.CreateParameter("@SWVer1", uI.SWVer1.Trim() + "%"),
                    instance.CreateParameter("@SWVer2", uI.SWVer2.Trim() + "%"),
                };
                count += instance.ExecuteNonQuery(DeleteSql, parameter, con);
            }
            return count;
        }

        /// <summary>The rows of the unit keys as export text, as MonDspMaster.SelectInYuug writes them.</summary>
        internal string MakeExportString(List<UnitInfo.UnitKeys> uIList, DbConnection con)
        {
            string header = "";
            var sb = new StringBuilder();
            // Cast throws outside the try if an element is not a LumpDbModel. Distinct drops
            // repeated keys by LumpDbModel's own equality, so no key's rows are exported twice.
            foreach (LumpDbModel uI in uIList.Cast<LumpDbModel>().Distinct())
            {
                DbParameter[] parameter = {
                    instance.CreateParameter("@UnitKey", uI.UnitKey),
                    instance.CreateParameter("@SWVer1", uI.SWVer1?.Trim()),
                    instance.CreateParameter("@SWVer2", uI.SWVer2?.Trim()),
                };
                try
                {
                    using (var data = instance.ReadData(SelectSql, parameter, con))
                    {
                        if (data != null)
                        {
                            // The header is taken from the first key's reader only. Every key runs
                            // the same SELECT, so the field names match.
                            if (header == "")
                            {
                                header = MonitorInfo.getFieldNames(data);
                            }
                            sb.Append(MonitorInfo.getValueS(data));
                        }
                    }
                }
                catch
                {
                    // Any failure throws away everything collected and returns the same "" as no
                    // rows.
                    return "";
                }
            }
            // The header is written only when at least one row's text was appended; otherwise the
            // result is "".
            return sb.Length > 0 ? header + sb.ToString() : "";
        }

        // MonitorInfo calls these under short names.
        internal int ed(List<UnitInfo.UnitKeys> uIList, DbConnection con) => Delete(uIList, con);

        internal string lp(List<UnitInfo.UnitKeys> uIList, DbConnection con) => MakeExportString(uIList, con);
    }

    /// <summary>One item of the pre-error display master.</summary>
    public class ErrDspMasterModel : LumpDbModel
    {
        public short TableNo;
        public short ItemNo;
        public string Name;
        public short RxPos1;
        public short RxPos2;
        public short DatLen;
        public short TrsPtn;
        public short DspTblNo;
        public short DispPosY;
        public short ConversionTbl;
        public DateTime Updated;
    }
}
