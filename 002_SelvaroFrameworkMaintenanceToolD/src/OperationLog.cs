using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Log of the operation commands sent to units (OperationLogManager), kept in the main
    /// database and copied into a request's data file (TxRxData). Declared nowhere in the
    /// checkout; written from its callers in the form of the other table classes here.
    /// </summary>
    public class OperationLog : AbsDatabase<OperationLogModel>
    {
        /// <summary>
        /// Get reads the columns by position (values[0] is Date, values[7] is Comment), and the
        /// export header takes its names from here. Reordering this list means changing the mapping
        /// in Get too.
        /// </summary>
        private static readonly string Columns = "Date, Code, UnitAdrs, AttributeCode, AttributeName, Request, Responses, Comment";

        /// <summary>
        /// The resource key is TableName, which is the model type name "OperationLogModel".
        /// Renaming the model class changes both the table name and the key looked up.
        /// </summary>
        private static string CreateSql => SqlResourceManager.GetString(TableName);

        private readonly dbAccessManager _dbAccessManager;

        internal OperationLog(dbAccessManager dbAccessManager)
        {
            _dbAccessManager = dbAccessManager;
            // The create statement runs on every construction, on a connection disposed straight
            // after. Its errors go to CatchError rather than out of the constructor.
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                Create(con);
            }
        }

        private void Create(DbConnection con)
        {
            try
            {
                _dbAccessManager.ExecuteNonQuery(CreateSql, new DbParameter[0], con);
            }
            catch (Exception e)
            {
                _dbAccessManager.CatchError(e);
            }
        }

        /// <summary>Empties the log (drops and creates the table).</summary>
        public void ReCreate()
        {
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                ReCreate(con);
            }
        }

        internal void ReCreate(DbConnection con)
        {
            try
            {
                _dbAccessManager.ExecuteNonQuery("DROP TABLE IF EXISTS " + TableName, new DbParameter[0], con);
            }
            catch (Exception e)
            {
                _dbAccessManager.CatchError(e);
            }
            // Create runs even when the drop failed, so a failed drop is followed by a create
            // attempt against the existing table.
            Create(con);
        }

        public int Insert(DataBaseModelList<OperationLogModel> models)
        {
            // The scope is created before the connection so that a connection opened inside it can
            // join the ambient transaction.
            using (TransactionScope scope = new TransactionScope())
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                int count = Insert(models, con);
                // Insert gives -1 on any error, so the scope is completed only on success.
                // Otherwise, disposing the scope rolls back the rows inserted before the failure.
                // An empty list gives 0 and still completes.
                if (count >= 0)
                {
                    scope.Complete();
                }
                return count;
            }
        }

        internal int Insert(DataBaseModelList<OperationLogModel> models, DbConnection con)
        {
            int count = 0;
            try
            {
                // The statement text is built once; only the parameters differ from row to row.
                string sql = "INSERT INTO " + TableName + " (" + Columns + ") VALUES (@Date, @Code, @UnitAdrs, @AttributeCode, @AttributeName, @Request, @Responses, @Comment)";
                foreach (OperationLogModel m in models)
                {
                    DbParameter[] parameters =
                    {
                        _dbAccessManager.CreateParameter("@Date", m.Date),
                        _dbAccessManager.CreateParameter("@Code", m.Code),
                        _dbAccessManager.CreateParameter("@UnitAdrs", m.UnitAdrs),
                        _dbAccessManager.CreateParameter("@AttributeCode", m.AttributeCode),
                        _dbAccessManager.CreateParameter("@AttributeName", m.AttributeName),
                        _dbAccessManager.CreateParameter("@Request", m.Request),
                        _dbAccessManager.CreateParameter("@Responses", m.Responses),
                        _dbAccessManager.CreateParameter("@Comment", m.Comment),
                    };
                    count += _dbAccessManager.ExecuteNonQuery(sql, parameters, con);
                }
                return count;
            }
            catch (Exception e)
            {
                _dbAccessManager.CatchError(e);
                // On an error this returns -1, not the partial count, which is what keeps the
                // scope above from completing.
                return -1;
            }
        }

        /// <summary>
        /// Entries in time order; with a request list only those whose request starts with one of
        /// its commands (a null list gives every entry).
        /// </summary>
        public DataBaseModelList<OperationLogModel> Get(List<string> requests)
        {
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                return Get(con, requests);
            }
        }

        internal DataBaseModelList<OperationLogModel> Get(DbConnection con, List<string> requests)
        {
            var result = new DataBaseModelList<OperationLogModel>();
            try
            {
                // Filtering by request happens after reading, so every row is read and converted
                // even when the request list is narrow.
                using (DbDataReader reader = _dbAccessManager.ReadData("SELECT " + Columns + " FROM " + TableName + " ORDER BY Date", new DbParameter[0], con))
                {
                    // A null reader is treated as an empty table, not as an error.
                    while (reader != null && reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // This is called before the Convert calls below, so they see the adjusted
                        // values.
                        _dbAccessManager.FitToBralefenToolDbValues(values);
                        // A DBNull in Date or in a number column makes Convert throw. The catch
                        // then ends the read, and only the rows collected so far are returned.
                        var model = new OperationLogModel
                        {
                            Date = Convert.ToDateTime(values[0]),
                            Code = Convert.ToInt32(values[1]),
                            UnitAdrs = Convert.ToInt32(values[2]),
                            AttributeCode = Convert.ToInt32(values[3]),
                            AttributeName = Convert.ToString(values[4]),
                            Request = Convert.ToString(values[5]),
                            Responses = Convert.ToString(values[6]),
                            Comment = Convert.ToString(values[7]),
                        };
                        // Convert.ToString turns null and DBNull into "", so Request is never null
                        // here. An empty string in requests matches every row, and an empty list
                        // matches none.
                        if (requests == null || requests.Any(r => model.Request.StartsWith(r)))
                        {
                            result.Add(model);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _dbAccessManager.CatchError(e);
            }
            // After an error the partly filled list is returned, never null.
            return result;
        }

        /// <summary>The log as export text: header and rows as MonitorInfo writes them.</summary>
        internal string MakeExportString(DbConnection con)
        {
            try
            {
                using (DbDataReader reader = _dbAccessManager.ReadData("SELECT " + Columns + " FROM " + TableName + " ORDER BY Date", new DbParameter[0], con))
                {
                    // A null reader gives the same empty string as a failure, so callers cannot
                    // tell the two apart.
                    if (reader == null)
                    {
                        return "";
                    }
                    // The left operand is evaluated first, so the header is taken before getValueS
                    // advances the reader.
                    return MonitorInfo.getFieldNames(reader) + MonitorInfo.getValueS(reader);
                }
            }
            catch (Exception e)
            {
                _dbAccessManager.CatchError(e);
                return "";
            }
        }
    }
}
