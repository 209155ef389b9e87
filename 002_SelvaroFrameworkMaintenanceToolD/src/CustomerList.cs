/*
 * Reads and writes rows of the customer list table through a shared dbAccessManager and maps each
 * row to a CustomerListModel. The SQL text and parameter names all come from MtNetLibrary
 * resources, so the column order the read queries return decides which model field each value
 * lands in. Writes run inside a TransactionScope and return a row count, or -1 on failure. Reads
 * return an empty model or a list instead of throwing, once the connection has opened. Each method
 * opens and disposes its own connection, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// CM客先リストテーブルの管理クラス
    /// </summary>
    public class CustomerList
    {
        /// <summary>
        /// Supplied by DatabaseManager and shared with its other table accessors. When it was built
        /// with an empty source directory, its connections and parameters come back null and
        /// ExecuteNonQuery returns -1, so Create, Set and Delete return -1 and Get and GetAll
        /// return empty results without touching a file.
        /// </summary>
        dbAccessManager _daManager;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="daManager"></param>
        internal CustomerList(dbAccessManager daManager)
        {
            _daManager = daManager;
        }

        /// <summary>
        /// 新規登録
        /// </summary>
        /// <param name="cstModel"></param>
        /// <returns></returns>
        public int Create(CustomerListModel cstModel)
        {
            // Inserts one row from all five model fields and returns the affected row count from
            // ExecuteNonQuery. It returns -1 when the insert throws or when the manager has no
            // source directory.
            int result = 0;
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // The connection is opened before the try. A failure to open it is logged inside
                // CreateConnection and then escapes this method instead of becoming -1. A null
                // connection is accepted by using.
                using (DbConnection conn = _daManager.CreateConnection())
                {
                    try
                    {
                        string query = MtNetLibrary.Properties.Resources.CM_CstList_CreateQuery;

                        // The parameters are bound by name, so their order here need not match the
                        // placeholders in the query. A null model string becomes DBNull, and
                        // Updated is stored as text by CreateParameter.
                        DbParameter[] dbParameter = new DbParameter[5]
                            {
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_CustomerNo, cstModel.CustomerNo),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_CustomerName, cstModel.CustomerName),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_AreaNo, cstModel.AreaNo),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_Comment, cstModel.Comment),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_Updated, cstModel.Updated),
                            };

                        // ExecuteNonQuery logs and rethrows any failure, so the error reaches the
                        // catch below and is logged a second time there.
                        result += _daManager.ExecuteNonQuery(query, dbParameter, conn);

                        // Complete is reached only after the statement succeeded. Leaving through
                        // the catch disposes the scope uncompleted, so the ambient transaction
                        // does not commit.
                        transactionScope.Complete();
                        return result;
                    }
                    catch (Exception e)
                    {
                        // Returns -1 instead of rethrowing, so callers see the failure only
                        // through the result and the log.
                        _daManager.CatchError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="cstModel"></param>
        /// <returns></returns>
        public int Set(CustomerListModel cstModel)
        {
            // Sends the same five parameters as Create, but to the update query, so the query text
            // in the resources decides which row is changed. The result is the affected count: 0
            // when no row matches, -1 on failure.
            int result = 0;
            using (TransactionScope transactionScope = new TransactionScope())
            {
                using (DbConnection conn = _daManager.CreateConnection())
                {
                    try
                    {
                        string query = MtNetLibrary.Properties.Resources.CM_CstList_UpdateQuery;

                        DbParameter[] dbParameter = new DbParameter[5]
                            {
                            _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_CustomerNo, cstModel.CustomerNo),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_CustomerName, cstModel.CustomerName),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_AreaNo, cstModel.AreaNo),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_Comment, cstModel.Comment),
                                _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_h_Updated, cstModel.Updated),
                            };

                        result += _daManager.ExecuteNonQuery(query, dbParameter, conn);

                        transactionScope.Complete();
                        return result;
                    }
                    catch (Exception e)
                    {
                        _daManager.CatchError(e);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="customerNo"></param>
        /// <returns></returns>
        public CustomerListModel Get(int customerNo)
        {
            // Starts as an empty model, so a missing row, a read error or an unset source
            // directory all return CustomerNo 0, null strings and DateTime.MinValue rather than
            // null.
            CustomerListModel result = new CustomerListModel();
            using (DbConnection conn = _daManager.CreateConnection())
            {

                try
                {
                    string query = MtNetLibrary.Properties.Resources.CM_CstList_SelectOneQuery;

                    DbParameter[] dbParameter = new DbParameter[1]
                            {
                            _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_CustomerNo, customerNo),
                            };

                    // ReadData returns null when no source directory is set, which is why the
                    // reader is tested for null before Read. Only the first row is used even if
                    // more match.
                    using (DbDataReader dbReader = _daManager.ReadData(query, dbParameter, conn))
                    {
                        //検索できたら
                        if (dbReader != null && dbReader.Read())
                        {
                            object[] values = new object[dbReader.FieldCount];
                            dbReader.GetValues(values);
                            // Normalizes the values before the Convert calls: DBNull becomes null,
                            // SQLite longs become ints and date-like text becomes DateTime. A NULL
                            // column then converts to 0, an empty string or DateTime.MinValue.
                            _daManager.FitToBralefenToolDbValues(values);

                            // Columns are taken by position: 0 CustomerNo, 1 CustomerName, 2
                            // AreaNo, 3 Comment, 4 Updated. The select query must keep that order
                            // and return at least five columns.
                            result.CustomerNo = Convert.ToInt32(values[0]);
                            result.CustomerName = Convert.ToString(values[1]);
                            result.AreaNo = Convert.ToInt32(values[2]);
                            result.Comment = Convert.ToString(values[3]);
                            result.Updated = Convert.ToDateTime(values[4]);

                        }
                    }
                }
                catch (Exception e)
                {
                    _daManager.CatchError(e);
                }

                // An exception is logged and swallowed, and the fields set before it stay filled.
                // For example, a bad Updated value still returns the number, name, area and
                // comment.
                return result;
            }
        }

        /// <summary>
        /// リスト取得
        /// </summary>
        /// <returns></returns>
        public List<CustomerListModel> GetAll()
        {
            // Rows are appended as they are read. If a later row fails to convert, the rows before
            // it are still returned, because the exception is logged and swallowed.
            List<CustomerListModel> result = new List<CustomerListModel>();

            using (DbConnection conn = _daManager.CreateConnection())
            {

                try
                {
                    string query = MtNetLibrary.Properties.Resources.CM_CstList_SelectAllQuery;
                    DbParameter[] dbParameter = new DbParameter[0];

                    // A null reader, as returned with no source directory, ends the loop at once
                    // and leaves the list empty.
                    using (DbDataReader dbReader = _daManager.ReadData(query, dbParameter, conn))
                    {
                        //検索できたら
                        while (dbReader != null && dbReader.Read())
                        {
                            object[] values = new object[dbReader.FieldCount];
                            dbReader.GetValues(values);
                            _daManager.FitToBralefenToolDbValues(values);

                            CustomerListModel cstModel = new CustomerListModel();
                            cstModel.CustomerNo = Convert.ToInt32(values[0]);
                            cstModel.CustomerName = Convert.ToString(values[1]);
                            cstModel.AreaNo = Convert.ToInt32(values[2]);
                            cstModel.Comment = Convert.ToString(values[3]);
                            cstModel.Updated = Convert.ToDateTime(values[4]);

                            result.Add(cstModel);

                        }
                    }
                }
                catch (Exception e)
                {
                    _daManager.CatchError(e);
                }

                return result;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="customerNo"></param>
        /// <returns></returns>
        public int Delete(int customerNo)
        {
            // Deletes by customer number alone and returns the affected count: 0 when no row has
            // that number, -1 when the delete throws or no source directory is set.
            int result = 0;
            using (TransactionScope transactionScope = new TransactionScope())
            {
                using (DbConnection conn = _daManager.CreateConnection())
                {
                    try
                    {
                        string query = MtNetLibrary.Properties.Resources.CM_CstList_DeleteQuery;

                        DbParameter[] dbParameter = new DbParameter[1]
                            {
                            _daManager.CreateParameter(MtNetLibrary.Properties.Resources.param_i_CustomerNo, customerNo),
                            };

                        result += _daManager.ExecuteNonQuery(query, dbParameter, conn);

                        transactionScope.Complete();
                        return result;
                    }
                    catch (Exception e)
                    {
                        _daManager.CatchError(e);
                        return -1;
                    }
                }
            }
        }

    }
}
