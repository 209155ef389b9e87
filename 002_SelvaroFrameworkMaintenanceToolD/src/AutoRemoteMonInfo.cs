/*
 * Stores and loads AutoRemoteMonInfoModel rows through a shared dbAccessManager. A row is
 * addressed by four numbers: customer, area, system and sequence number. Create, Set and Delete
 * each wrap one InsertUpdateDelete call in a TransactionScope and complete it only after the call
 * returns, returning -1 after logging any exception. Get and GetAll open a connection without a
 * transaction, copy row values into an object array, run CheckNull on it and convert by column
 * position. Caught read errors leave a default model or a partial list.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;


namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// リモート連続測定定義クラス
    /// </summary>
    public class AutoRemoteMonInfo
    {

        /// <summary>
        /// Set once by the internal constructor and used by every method for connections,
        /// parameters, SQL execution and error logging.
        /// </summary>
        private dbAccessManager dbAccessManager;

        /// <summary>
        /// Internal, so only this assembly constructs the class. The argument is stored without a
        /// null check.
        /// </summary>
        internal AutoRemoteMonInfo(dbAccessManager dbAccessManager)
        {
            this.dbAccessManager = dbAccessManager;
        }

        /// <summary>
        /// リモート連続測定定義コール登録を実施します。
        /// </summary>
        /// <param name="autoModel">AutoRemoteMonInfoModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Create(AutoRemoteMonInfoModel autoModel)
        {
            // Holds the InsertUpdateDelete result, which is returned unchanged on success.
            int ret = 0;
            // The connection below is opened inside this scope. Without Complete, disposal rolls
            // the transaction back instead of committing it.
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AutoRemoteMonInfoCreateSql();

                        // All eleven model fields are bound by name, and Set binds the same
                        // eleven. The first four are the values Get and Delete use to address a
                        // row.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), autoModel.CustomerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), autoModel.AreaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), autoModel.AcSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.No(), autoModel.No),
                            dbAccessManager.CreateParameter((string)SqlResource.SettingName(), autoModel.SettingName),
                            dbAccessManager.CreateParameter((string)SqlResource.MonitorInterval(), autoModel.MonitorInterval),
                            dbAccessManager.CreateParameter((string)SqlResource.EndDateTime(), autoModel.EndDateTime),
                            dbAccessManager.CreateParameter((string)SqlResource.OutPutCSV(), autoModel.OutPutCSV),
                            dbAccessManager.CreateParameter((string)SqlResource.EncryptCSV(), autoModel.EncryptCSV),
                            dbAccessManager.CreateParameter((string)SqlResource.DeleteAfterOutput(), autoModel.DeleteAfterOutput),
                            dbAccessManager.CreateParameter((string)SqlResource.BaseRequestID(), autoModel.BaseRequestID)
                        };
                        ret += dbAccessManager.InsertUpdateDelete(sql, parameter, conn);
                        // Complete follows the statement, so an exception thrown by
                        // InsertUpdateDelete skips it and the transaction is not committed.
                        sc.Complete();
                        return ret;
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and not rethrown. -1 is the only signal a caller
                        // receives.
                        dbAccessManager.WriteError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// リモート連続測定定義コールを変更を実施します。
        /// </summary>
        /// <param name="autoModel">AutoRemoteMonInfoModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Set(AutoRemoteMonInfoModel autoModel)
        {
            // Same steps and parameters as Create, differing only in the SQL resource.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AutoRemoteMonInfoSetSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), autoModel.CustomerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), autoModel.AreaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), autoModel.AcSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.No(), autoModel.No),
                            dbAccessManager.CreateParameter((string)SqlResource.SettingName(), autoModel.SettingName),
                            dbAccessManager.CreateParameter((string)SqlResource.MonitorInterval(), autoModel.MonitorInterval),
                            dbAccessManager.CreateParameter((string)SqlResource.EndDateTime(), autoModel.EndDateTime),
                            dbAccessManager.CreateParameter((string)SqlResource.OutPutCSV(), autoModel.OutPutCSV),
                            dbAccessManager.CreateParameter((string)SqlResource.EncryptCSV(), autoModel.EncryptCSV),
                            dbAccessManager.CreateParameter((string)SqlResource.DeleteAfterOutput(), autoModel.DeleteAfterOutput),
                            dbAccessManager.CreateParameter((string)SqlResource.BaseRequestID(), autoModel.BaseRequestID)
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
        /// リモート連続測定定義情報を参照します。
        /// </summary>
        ///  <param name="customerNo">ユーザ番号</param>
        ///  <param name="areaNo">地区No</param>
        ///  <param name="acSystemNo">処理連動システム番号</param>
        ///  <param name="No">連番</param>
        /// <returns>AutoRemoteMonInfoModel</returns>
        public AutoRemoteMonInfoModel Get(int customerNo, int areaNo, int acSystemNo, int No)
        {
            // Built before the query and returned in every case. If no row matches, the four
            // numbers stay 0, EndDateTime stays DateTime.MinValue and the strings stay null.
            AutoRemoteMonInfoModel ret = new AutoRemoteMonInfoModel();
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AutoRemoteMonInfoGetSql();

                        // These four values are bound as the lookup. Delete binds the same four.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), customerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), areaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), acSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.No(), No)
                        };
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            // Only the first matching row is read. A null reader from Select is
                            // treated like an empty result.
                            if (rd != null && rd.Read())
                            {
                                // The raw row is copied into an array sized to the column count,
                                // and CheckNull runs on it before any conversion.
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);
                                // Indexes 0 to 10 must follow the SELECT column order of the Get
                                // SQL, because fields are matched by position.
                                ret.CustomerNo = Convert.ToInt32(val[0]);
                                ret.AreaNo = Convert.ToInt32(val[1]);
                                ret.AcSystemNo = Convert.ToInt32(val[2]);
                                ret.No = Convert.ToInt32(val[3]);
                                ret.SettingName = Convert.ToString(val[4]);
                                // A stored value above 2147483647 makes Convert.ToInt32 throw
                                // OverflowException. The catch then leaves fields from index 5 on
                                // at their defaults.
                                ret.MonitorInterval = Convert.ToInt32(val[5]);
                                ret.EndDateTime = Convert.ToDateTime(val[6]);
                                // OutPutCSV, EncryptCSV and DeleteAfterOutput are converted to
                                // byte, so each stored value must lie between 0 and 255. A value
                                // of 256, for example, throws OverflowException.
                                ret.OutPutCSV = Convert.ToByte(val[7]);
                                ret.EncryptCSV = Convert.ToByte(val[8]);
                                ret.DeleteAfterOutput = Convert.ToByte(val[9]);
                                ret.BaseRequestID = Convert.ToString(val[10]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        dbAccessManager.WriteError(e);

                    }
                    // Reached after success and after a caught error alike, so the model alone
                    // does not show whether the read failed.
                    return ret;
                }
            }
        }

        /// <summary>
        /// リモート連続測定定義情報を参照します。
        /// </summary>
        /// <returns>List AutoRemoteMonInfoModel</returns>
        public List<AutoRemoteMonInfoModel> GetAll()
        {
            // Returned even if the query throws, so an empty list can mean no rows or a logged
            // error.
            List<AutoRemoteMonInfoModel> ret = new List<AutoRemoteMonInfoModel>();
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AutoRemoteMonInfoGetAllSql();

                        // An empty parameter array for a query that takes no parameters.
                        DbParameter[] parameter =
                        {
                        };
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            // Continues until the reader is exhausted, or until a conversion
                            // throws. For example, with five rows where the fourth fails, three
                            // models are returned.
                            while (rd != null && rd.Read())
                            {
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);

                                // A fresh model is made for each row, using the same column
                                // positions as Get.
                                AutoRemoteMonInfoModel detailret = new AutoRemoteMonInfoModel();
                                detailret.CustomerNo = Convert.ToInt32(val[0]);
                                detailret.AreaNo = Convert.ToInt32(val[1]);
                                detailret.AcSystemNo = Convert.ToInt32(val[2]);
                                detailret.No = Convert.ToInt32(val[3]);
                                detailret.SettingName = Convert.ToString(val[4]);
                                detailret.MonitorInterval = Convert.ToInt32(val[5]);
                                detailret.EndDateTime = Convert.ToDateTime(val[6]);
                                detailret.OutPutCSV = Convert.ToByte(val[7]);
                                detailret.EncryptCSV = Convert.ToByte(val[8]);
                                detailret.DeleteAfterOutput = Convert.ToByte(val[9]);
                                detailret.BaseRequestID = Convert.ToString(val[10]);
                                // Added only after all eleven fields convert, so a half-filled row
                                // never appears in the list.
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
        /// リモート連続測定定義コールを削除を実施します。
        /// </summary>
        ///  <param name="customerNo">ユーザ番号</param>
        ///  <param name="areaNo">地区No</param>
        ///  <param name="acSystemNo">処理連動システム番号</param>
        ///  <param name="No">連番</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Delete(int customerNo, int areaNo, int acSystemNo, int No)
        {
            // Uses the same four-part address as Get, with the same transaction and -1 error
            // handling as Create.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AutoRemoteMonInfoDeleteSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.CustomerNo(), customerNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), areaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AcSystemNo(), acSystemNo),
                            dbAccessManager.CreateParameter((string)SqlResource.No(), No)
                        };
                        // The InsertUpdateDelete result is returned as is. A caught exception
                        // returns -1 instead, and its scope is disposed without Complete.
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
    /// リモート連続測定定義Model
    /// </summary>
    public class AutoRemoteMonInfoModel
    {
        /// <summary>
        /// ユーザ番号
        /// </summary>
        public int CustomerNo = 0;
        /// <summary>
        /// 地区No
        /// </summary>
        public int AreaNo = 0;
        /// <summary>
        /// 処理連動システム番号
        /// </summary>
        public int AcSystemNo = 0;
        /// <summary>
        /// 連番
        /// </summary>
        public int No = 0;
        /// <summary>
        /// 設定データ名称
        /// </summary>
        public string SettingName;
        /// <summary>
        /// 停止時測定間隔
        /// </summary>
        public int MonitorInterval = 0;
        /// <summary>
        /// 測定処理終了日時
        /// </summary>
        public DateTime EndDateTime = new DateTime();
        /// <summary>
        /// 測定データのＣＳＶ出力先
        /// </summary>
        public byte OutPutCSV = 0;
        /// <summary>
        /// ＣＳＶ暗合化
        /// </summary>
        public byte EncryptCSV = 0;
        /// <summary>
        /// ＣＳＶ自動出力後測定データ削除
        /// </summary>
        public byte DeleteAfterOutput = 0;
        /// <summary>
        /// 部位別依頼ＩＤ設定
        /// </summary>
        public string BaseRequestID;
    }
}
