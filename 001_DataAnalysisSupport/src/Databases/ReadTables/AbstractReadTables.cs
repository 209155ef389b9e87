/*
 * Runs a query supplied by a subclass against a SQL Server Compact connection and turns each
 * result row into a record of type T. GetList and GetItem both pass that query and its parameters
 * to ReadTable. They copy each row's column values into an array, replace DBNull entries with
 * null, and hand the array to a new T's SetFields. GetList collects every row, while GetItem stops
 * after the first.
 */
using DataAnalysisSupport.Managers;
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace DataAnalysisSupport.Databases.ReadTables
{
    /// <summary>
    /// T needs a parameterless constructor so that each row can be built with new T() before
    /// SetFields fills it.
    /// </summary>
    public abstract class AbstractReadTables<T> where T : IReadTablesRecord, new()
    {
        #region method

        /// <summary>
        /// Gets the SQL
        /// </summary>
        /// <returns>statement</returns>
        protected abstract string GetSelectSQL();

        /// <summary>
        /// Reads the records of the table
        /// </summary>
        /// <param name="connection">connection object</param>
        /// <param name="parameters">parameters</param>
        /// <returns>list contained the records</returns>
        public List<T> GetList(SqlCeConnection connection, params SqlCeParameter[] parameters)
        {
            var list = new List<T>();

            using (var reader = ReadTable(GetSelectSQL(), parameters, connection))
            {
                // A query that returns no rows ends this loop at once, and the method returns an
                // empty list.
                while (reader != null && reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);

                    // SetFields receives the values in the SELECT's column order, with SQL NULLs
                    // already turned into null.
                    ConvertDBNullToNull(values);

                    T record = new T();
                    record.SetFields(values);
                    list.Add(record);
                }
            }

            return list;
        }

        /// <summary>
        /// Reads the first record of the table
        /// </summary>
        /// <param name="connection">connection object</param>
        /// <param name="parameters">parameters</param>
        /// <returns>the first record, or the default value when there is none</returns>
        public T GetItem(SqlCeConnection connection, params SqlCeParameter[] parameters)
        {
            using (var reader = ReadTable(GetSelectSQL(), parameters, connection))
            {
                // The loop returns on its first row, so only the first record in the query's order
                // is read.
                while (reader != null && reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);

                    ConvertDBNullToNull(values);

                    T record = new T();
                    record.SetFields(values);
                    return record;
                }
            }
            // This is reached only when there are no rows; it gives null when T is a class.
            return default(T);
        }

        /// <summary>
        /// The command is disposed on return, but the open reader goes to the caller, who must
        /// dispose it, as GetList and GetItem do with using.
        /// </summary>
        public static SqlCeDataReader ReadTable(string sql, SqlCeParameter[] parameters, SqlCeConnection con)
        {
            using (var cmd = new SqlCeCommand(sql, con))
            {
                try
                {
                    cmd.Parameters.AddRange(parameters);

                    // The SQL text is logged before it runs, and any failure is logged and then
                    // rethrown unchanged.
                    LogManager.Info(cmd.CommandText);
                    var reader = cmd.ExecuteReader();
                    return reader;
                }
                catch (Exception ex)
                {
                    LogManager.Error(ex);
                    throw;
                }
            }
        }

        // Change DBNull to Null
        public static void ConvertDBNullToNull(object[] obj)
        {
            for (var i = 0; i < obj.Length; i++)
            {
                // SQL NULL columns come back as DBNull; they are replaced in place so callers see
                // plain null.
                if (obj[i].GetType() == typeof(DBNull))
                {
                    obj[i] = null;
                }
            }
        }
        #endregion method
    }
}
