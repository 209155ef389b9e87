/*
 * Reads and writes rows of one table through a shared dbAccessManager, converting between database
 * rows and AcSystemListModel objects. Create, Set and Delete each open a TransactionScope and then
 * a Memory-journal connection, bind named parameters from SqlResource, run one InsertUpdateDelete
 * call and commit only if no exception is thrown. Get, GetByCustomer and GetAll open a connection
 * without a scope and copy each row into a model by column position. Every method catches its own
 * exceptions and passes them to WriteError. Writes then return -1, and reads return whatever they
 * had built so far.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;


namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// 伝送装置リストクラス
    /// </summary>
    public class AcSystemList
    {

        /// <summary>
        /// Accessor supplied by the constructor and used by every method for connections,
        /// parameters, SQL execution, null handling and error logging. It is never replaced after
        /// construction.
        /// </summary>
        private dbAccessManager dbAccessManager;

        /// <summary>
        /// Internal, so only code in the same assembly can create this class. The accessor is
        /// stored as given, with no null check, so a null argument only fails when a method first
        /// uses it.
        /// </summary>
        internal AcSystemList(dbAccessManager dbAccessManager)
        {
            this.dbAccessManager = dbAccessManager;
        }

        /// <summary>
        /// 伝送装置リストコール登録を実施します。
        /// </summary>
        /// <param name="sysModel">AcSystemListModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Create(AcSystemListModel sysModel)
        {
            // Starts at 0 and only ever has one InsertUpdateDelete result added to it, so a
            // successful call returns that result unchanged.
            int ret = 0;
            // The connection is opened inside this scope so its work can join the ambient
            // transaction. If the scope is disposed without Complete, as on the exception path,
            // the transaction is rolled back rather than committed.
            using (TransactionScope sc = new TransactionScope())
            {
                // The inner using disposes the connection before the scope ends, on both the
                // success and the error return.
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        // The SQL text comes from SqlResource. Its parameter names must match
                        // those produced by the SqlResource name methods used below.
                        string sql = (string)SqlResource.AcSystemListCreateSql();

                        // Parameters are bound by name, and Set binds the same twenty model
                        // values. A column added to the model must be added in both arrays and in
                        // all three read mappings, or it will silently not persist or load.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), sysModel.CustomerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), sysModel.AcSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemName(), sysModel.AcSystemName),
                            dbAccessManager.CreateParameter((string)SqlResource.ConnectType(), sysModel.ConnectType),
                            dbAccessManager.CreateParameter((string)SqlResource.G50MailAdrs(), sysModel.G50MailAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetName(), sysModel.DialupNetName),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetUser(), sysModel.DialupNetUser),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetPassword(), sysModel.DialupNetPassword),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetG50IpAdrs(), sysModel.DialupNetG50IpAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.LanG50IpAdrs(), sysModel.LanG50IpAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.G50_ProductNo(), sysModel.G50_ProductNo),
                            dbAccessManager.CreateParameter((string)SqlResource.ModemConnectName(), sysModel.ModemConnectName),
                            dbAccessManager.CreateParameter((string)SqlResource.Comment(), sysModel.Comment),
                            dbAccessManager.CreateParameter((string)SqlResource.Updated(), sysModel.Updated),
                            dbAccessManager.CreateParameter((string)SqlResource.MNConverterType(), sysModel.MNConverterType),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo1(), sysModel.AnotherInfo1),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo2(), sysModel.AnotherInfo2),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo3(), sysModel.AnotherInfo3),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo4(), sysModel.AnotherInfo4),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo5(), sysModel.AnotherInfo5)
                        };
                        ret += dbAccessManager.InsertUpdateDelete(sql, parameter, conn);
                        // Complete is called only after InsertUpdateDelete returns without
                        // throwing, so a failed statement leaves the transaction uncommitted.
                        sc.Complete();
                        return ret;
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and swallowed, so callers must check the return
                        // value: -1 marks a caught failure, and anything else is the
                        // InsertUpdateDelete result.
                        dbAccessManager.WriteError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 伝送装置リストコールを変更を実施します。
        /// </summary>
        /// <param name="sysModel">AcSystemListModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Set(AcSystemListModel sysModel)
        {
            // Same steps and same parameter set as Create. Only the SQL resource differs, so
            // Create and Set succeed or fail in the same way, including the -1 on any caught
            // exception.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AcSystemListSetSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), sysModel.CustomerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), sysModel.AcSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemName(), sysModel.AcSystemName),
                            dbAccessManager.CreateParameter((string)SqlResource.ConnectType(), sysModel.ConnectType),
                            dbAccessManager.CreateParameter((string)SqlResource.G50MailAdrs(), sysModel.G50MailAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetName(), sysModel.DialupNetName),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetUser(), sysModel.DialupNetUser),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetPassword(), sysModel.DialupNetPassword),
                            dbAccessManager.CreateParameter((string)SqlResource.DialupNetG50IpAdrs(), sysModel.DialupNetG50IpAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.LanG50IpAdrs(), sysModel.LanG50IpAdrs),
                            dbAccessManager.CreateParameter((string)SqlResource.G50_ProductNo(), sysModel.G50_ProductNo),
                            dbAccessManager.CreateParameter((string)SqlResource.ModemConnectName(), sysModel.ModemConnectName),
                            dbAccessManager.CreateParameter((string)SqlResource.Comment(), sysModel.Comment),
                            dbAccessManager.CreateParameter((string)SqlResource.Updated(), sysModel.Updated),
                            dbAccessManager.CreateParameter((string)SqlResource.MNConverterType(), sysModel.MNConverterType),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo1(), sysModel.AnotherInfo1),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo2(), sysModel.AnotherInfo2),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo3(), sysModel.AnotherInfo3),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo4(), sysModel.AnotherInfo4),
                            dbAccessManager.CreateParameter((string)SqlResource.AnotherInfo5(), sysModel.AnotherInfo5)
                        };
                        ret += dbAccessManager.InsertUpdateDelete(sql, parameter, conn);
                        sc.Complete();
                        return ret;
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 伝送装置リスト情報を参照します。
        /// </summary>
        ///  <param name="customerNo">ユーザ番号</param>
        ///  <param name="acSystemNo">処理連動システム番号</param>
        /// <returns>AcSystemListModel</returns>
        public AcSystemListModel Get(int customerNo, int acSystemNo)
        {
            // Created before the query, so a caller always receives a model. If no row matches, it
            // keeps its defaults: 0 for the numbers and ConnectType, null strings, and
            // DateTime.MinValue for Updated. A caught error can return the same default or a
            // partly filled model.
            AcSystemListModel ret = new AcSystemListModel();
            // Reads open no TransactionScope. Each call uses its own connection, which is disposed
            // when the method returns.
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AcSystemListGetSql();

                        // The two values identify the row to fetch. Delete binds the same pair.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), customerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), acSystemNo)
                        };
                        // The reader is disposed before the connection that produced it.
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            // The null check covers a null reader from Select. Only the first row
                            // is read, so if the SQL matched several rows the rest are ignored.
                            if (rd != null && rd.Read())
                            {
                                // Copies the whole row into an array sized to the column count.
                                // CheckNull then runs on the raw values before any Convert call
                                // sees them.
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);
                                // Columns are mapped by position, not by name. Index 0 to 19 must
                                // follow the SELECT list order in the SQL resource, and a
                                // reordered query would put values into the wrong fields without
                                // an error.
                                ret.CustomerNo = Convert.ToInt32(val[0]);
                                ret.AcSystemNo = Convert.ToInt32(val[1]);
                                ret.AcSystemName = Convert.ToString(val[2]);
                                // Convert.ToByte accepts only 0 to 255. A stored ConnectType of
                                // 300 throws OverflowException, which the catch below logs,
                                // leaving the model filled only through index 2.
                                ret.ConnectType = Convert.ToByte(val[3]);
                                ret.G50MailAdrs = Convert.ToString(val[4]);
                                ret.DialupNetName = Convert.ToString(val[5]);
                                ret.DialupNetUser = Convert.ToString(val[6]);
                                ret.DialupNetPassword = Convert.ToString(val[7]);
                                ret.DialupNetG50IpAdrs = Convert.ToString(val[8]);
                                ret.LanG50IpAdrs = Convert.ToString(val[9]);
                                ret.G50_ProductNo = Convert.ToString(val[10]);
                                ret.ModemConnectName = Convert.ToString(val[11]);
                                ret.Comment = Convert.ToString(val[12]);
                                // Convert.ToDateTime needs a value convertible to DateTime. A
                                // string or value it cannot parse throws FormatException or
                                // InvalidCastException, and fields from index 14 on stay at their
                                // defaults.
                                ret.Updated = Convert.ToDateTime(val[13]);
                                ret.MNConverterType = Convert.ToString(val[14]);
                                ret.AnotherInfo1 = Convert.ToString(val[15]);
                                ret.AnotherInfo2 = Convert.ToString(val[16]);
                                ret.AnotherInfo3 = Convert.ToString(val[17]);
                                ret.AnotherInfo4 = Convert.ToString(val[18]);
                                ret.AnotherInfo5 = Convert.ToString(val[19]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);

                    }
                    // Reached on both success and caught failure, so a missing row and an error
                    // cannot be told apart from the returned model alone.
                    return ret;
                }
            }
        }

        /// <summary>
        /// 伝送装置リスト情報を参照します。
        /// </summary>
        ///  <param name="customerNo">ユーザ番号</param>
        /// <returns>List AcSystemListModel</returns>
        public List<AcSystemListModel> GetByCustomer(int customerNo)
        {
            // Returned even when the query fails, so an empty list can mean either no rows for the
            // customer or an error that was logged.
            List<AcSystemListModel> ret = new List<AcSystemListModel>();
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AcSystemListGetByCustomerSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), customerNo)
                        };
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            // Reads every row the query yields. If one row throws during
                            // conversion, the loop stops there and the list keeps only the rows
                            // added before it. For example, with four rows where the third fails,
                            // two models are returned.
                            while (rd != null && rd.Read())
                            {
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);

                                // A new model is made for each row so that list entries never
                                // share state. The column positions are the same as in Get.
                                AcSystemListModel detailret = new AcSystemListModel();
                                detailret.CustomerNo = Convert.ToInt32(val[0]);
                                detailret.AcSystemNo = Convert.ToInt32(val[1]);
                                detailret.AcSystemName = Convert.ToString(val[2]);
                                detailret.ConnectType = Convert.ToByte(val[3]);
                                detailret.G50MailAdrs = Convert.ToString(val[4]);
                                detailret.DialupNetName = Convert.ToString(val[5]);
                                detailret.DialupNetUser = Convert.ToString(val[6]);
                                detailret.DialupNetPassword = Convert.ToString(val[7]);
                                detailret.DialupNetG50IpAdrs = Convert.ToString(val[8]);
                                detailret.LanG50IpAdrs = Convert.ToString(val[9]);
                                detailret.G50_ProductNo = Convert.ToString(val[10]);
                                detailret.ModemConnectName = Convert.ToString(val[11]);
                                detailret.Comment = Convert.ToString(val[12]);
                                detailret.Updated = Convert.ToDateTime(val[13]);
                                detailret.MNConverterType = Convert.ToString(val[14]);
                                detailret.AnotherInfo1 = Convert.ToString(val[15]);
                                detailret.AnotherInfo2 = Convert.ToString(val[16]);
                                detailret.AnotherInfo3 = Convert.ToString(val[17]);
                                detailret.AnotherInfo4 = Convert.ToString(val[18]);
                                detailret.AnotherInfo5 = Convert.ToString(val[19]);
                                // Added only after all twenty fields convert, so a row that fails
                                // part way is never in the list.
                                ret.Add(detailret);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);

                    }
                    // The list is returned after the catch as well. Callers get the rows read
                    // before any failure, and the failure itself is visible only in the log.
                    return ret;
                }
            }
        }

        /// <summary>
        /// 伝送装置リスト情報を参照します。
        /// </summary>
        /// <returns>List AcSystemListModel</returns>
        public List<AcSystemListModel> GetAll()
        {
            // Same row mapping and the same partial-result rule as GetByCustomer, with no filter
            // parameter.
            List<AcSystemListModel> ret = new List<AcSystemListModel>();
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AcSystemListGetAllSql();

                        // An empty array rather than null is passed to Select, for a query with no
                        // placeholders.
                        DbParameter[] parameter =
                        {
                        };
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            while (rd != null && rd.Read())
                            {
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);

                                AcSystemListModel detailret = new AcSystemListModel();
                                detailret.CustomerNo = Convert.ToInt32(val[0]);
                                detailret.AcSystemNo = Convert.ToInt32(val[1]);
                                detailret.AcSystemName = Convert.ToString(val[2]);
                                detailret.ConnectType = Convert.ToByte(val[3]);
                                detailret.G50MailAdrs = Convert.ToString(val[4]);
                                detailret.DialupNetName = Convert.ToString(val[5]);
                                detailret.DialupNetUser = Convert.ToString(val[6]);
                                detailret.DialupNetPassword = Convert.ToString(val[7]);
                                detailret.DialupNetG50IpAdrs = Convert.ToString(val[8]);
                                detailret.LanG50IpAdrs = Convert.ToString(val[9]);
                                detailret.G50_ProductNo = Convert.ToString(val[10]);
                                detailret.ModemConnectName = Convert.ToString(val[11]);
                                detailret.Comment = Convert.ToString(val[12]);
                                detailret.Updated = Convert.ToDateTime(val[13]);
                                detailret.MNConverterType = Convert.ToString(val[14]);
                                detailret.AnotherInfo1 = Convert.ToString(val[15]);
                                detailret.AnotherInfo2 = Convert.ToString(val[16]);
                                detailret.AnotherInfo3 = Convert.ToString(val[17]);
                                detailret.AnotherInfo4 = Convert.ToString(val[18]);
                                detailret.AnotherInfo5 = Convert.ToString(val[19]);
                                ret.Add(detailret);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);

                    }
                    return ret;
                }
            }
        }

        /// <summary>
        /// 伝送装置リストコールを削除を実施します。
        /// </summary>
        ///  <param name="customerNo">ユーザ番号</param>
        ///  <param name="acSystemNo">処理連動システム番号</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Delete(int customerNo, int acSystemNo)
        {
            // Follows the same transaction and -1 error rule as Create. The return is the
            // InsertUpdateDelete result, so a key that matches nothing still goes through the
            // success path.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AcSystemListDeleteSql();

                        // The same customer and system number pair that Get uses to find a row.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), customerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), acSystemNo)
                        };
                        ret += dbAccessManager.InsertUpdateDelete(sql, parameter, conn);
                        sc.Complete();
                        return ret;
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);
                        return -1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 伝送装置リストModel
    /// </summary>
    public class AcSystemListModel
    {
        /// <summary>
        /// ユーザ番号
        /// </summary>
        public int CustomerNo = 0;
        /// <summary>
        /// 処理連動システム番号
        /// </summary>
        public int AcSystemNo = 0;
        /// <summary>
        /// 処理連動システム名
        /// </summary>
        public string AcSystemName;
        /// <summary>
        /// 接続形態
        /// </summary>
        public byte ConnectType = 0;
        /// <summary>
        /// G50のメールアドレス
        /// </summary>
        public string G50MailAdrs;
        /// <summary>
        /// ダイアルアップネットワークの名前
        /// </summary>
        public string DialupNetName;
        /// <summary>
        /// ダイアルアップネットワーク接続に使うユーザー名
        /// </summary>
        public string DialupNetUser;
        /// <summary>
        /// ダイアルアップネットワーク接続に使うパスワード
        /// </summary>
        public string DialupNetPassword;
        /// <summary>
        /// 本システムで保有している通信子機のＩＰアドレス(ダイアルアップネットワーク使用時)
        /// </summary>
        public string DialupNetG50IpAdrs;
        /// <summary>
        /// 本システムで保有している通信子機のＩＰアドレス(Lan接続)
        /// </summary>
        public string LanG50IpAdrs;
        /// <summary>
        /// 製品機番
        /// </summary>
        public string G50_ProductNo;
        /// <summary>
        /// モデム接続先
        /// </summary>
        public string ModemConnectName;
        /// <summary>
        /// コメント
        /// </summary>
        public string Comment;
        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime Updated = new DateTime();
        /// <summary>
        /// 伝送器タイプ
        /// </summary>
        public string MNConverterType;
        /// <summary>
        /// 予備情報1
        /// </summary>
        public string AnotherInfo1;
        /// <summary>
        /// 予備情報2
        /// </summary>
        public string AnotherInfo2;
        /// <summary>
        /// 予備情報3
        /// </summary>
        public string AnotherInfo3;
        /// <summary>
        /// 予備情報4
        /// </summary>
        public string AnotherInfo4;
        /// <summary>
        /// 予備情報5
        /// </summary>
        public string AnotherInfo5;
    }
}
