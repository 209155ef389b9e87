/*
 * Keeps a table of areas in step with AreaListModel objects through a shared dbAccessManager.
 * Create, Set and Delete each run one InsertUpdateDelete call inside a TransactionScope, commit
 * only if no exception is thrown, and otherwise log the exception and return -1. GetAll reads
 * every row without a transaction and maps columns by position into models. Errors are caught and
 * logged in every method, so callers see failure only through -1 or a short or empty list.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;


namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// 地区リストクラス
    /// </summary>
    public class AreaList
    {

        /// <summary>
        /// Accessor set once by the constructor and shared by every method for connections,
        /// parameters, execution and logging.
        /// </summary>
        private dbAccessManager dbAccessManager;

        /// <summary>
        /// Internal constructor with no null check on the accessor.
        /// </summary>
        internal AreaList(dbAccessManager dbAccessManager)
        {
            this.dbAccessManager = dbAccessManager;
        }

        /// <summary>
        /// 地区リストコール登録を実施します。
        /// </summary>
        /// <param name="areaModel">AreaListModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Create(AreaListModel areaModel)
        {
            // Holds the single InsertUpdateDelete result. The -1 on the error path replaces it.
            int ret = 0;
            // Work on the connection opened inside this scope is committed only when Complete
            // runs. Disposing without it, as after an exception, aborts the transaction.
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AreaListCreateSql();

                        // Set binds the same four named values, so a new model field must be added
                        // to both arrays and to GetAll's mapping.
                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), areaModel.AreaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaName(), areaModel.AreaName),
                            dbAccessManager.CreateParameter((string)SqlResource.Comment(), areaModel.Comment),
                            dbAccessManager.CreateParameter((string)SqlResource.Updated(), areaModel.Updated)
                        };
                        ret += dbAccessManager.InsertUpdateDelete(sql, parameter, conn);
                        // Reached only if the statement did not throw.
                        sc.Complete();
                        return ret;
                    }
                    catch (Exception e)
                    {
                        // Logged and swallowed. The caller sees only the -1.
                        dbAccessManager.WriteError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 地区リストコールを変更を実施します。
        /// </summary>
        /// <param name="areaModel">AreaListModel</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Set(AreaListModel areaModel)
        {
            // Identical to Create except for the SQL resource, so both return -1 on any caught
            // exception.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AreaListSetSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), areaModel.AreaNo),
                            dbAccessManager.CreateParameter((string)SqlResource.AreaName(), areaModel.AreaName),
                            dbAccessManager.CreateParameter((string)SqlResource.Comment(), areaModel.Comment),
                            dbAccessManager.CreateParameter((string)SqlResource.Updated(), areaModel.Updated)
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
        /// 地区リスト情報を参照します。
        /// </summary>
        /// <returns>List AreaListModel</returns>
        public List<AreaListModel> GetAll()
        {
            // Returned even on failure, so an empty list can mean no rows or a logged error.
            List<AreaListModel> ret = new List<AreaListModel>();
            using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
            {
                {
                    try
                    {
                        string sql = (string)SqlResource.AreaListGetAllSql();

                        DbParameter[] parameter =
                        {
                        };
                        using (DbDataReader rd = dbAccessManager.Select(sql, parameter, conn))
                        {
                            // Stops at the first row whose conversion throws, and the list keeps
                            // the rows already added.
                            while (rd != null && rd.Read())
                            {
                                object[] val = new object[rd.FieldCount];
                                rd.GetValues(val);
                                dbAccessManager.CheckNull(val);

                                AreaListModel detailret = new AreaListModel();
                                // Positions 0 to 3 must follow the SELECT column order of the
                                // GetAll SQL.
                                detailret.AreaNo = Convert.ToInt32(val[0]);
                                detailret.AreaName = Convert.ToString(val[1]);
                                detailret.Comment = Convert.ToString(val[2]);
                                detailret.Updated = Convert.ToDateTime(val[3]);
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
        /// 地区リストコールを削除を実施します。
        /// </summary>
        ///  <param name="areaNo">地区No</param>
        /// <returns>成功時したら、int型>0</returns>
        public int Delete(int areaNo)
        {
            // Deletes by area number alone, inside a scope, with the same -1 error rule as Create.
            int ret = 0;
            using (TransactionScope sc = new TransactionScope())
            {
                using (DbConnection conn = dbAccessManager.GetDbConnection(JournalMode.Memory))
                {
                    try
                    {
                        string sql = (string)SqlResource.AreaListDeleteSql();

                        DbParameter[] parameter =
                        {
                            dbAccessManager.CreateParameter((string)SqlResource.AreaNo(), areaNo)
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
    /// 地区リストModel
    /// </summary>
    public class AreaListModel
    {
        /// <summary>
        /// 地区No1
        /// </summary>
        public int AreaNo = 0;
        /// <summary>
        /// 地区名1
        /// </summary>
        public string AreaName;
        /// <summary>
        /// コメント1
        /// </summary>
        public string Comment;
        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime Updated = new DateTime();
    }
}
