using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Running-time and startup-count totals per unit part (compressors, pumps) of one monitor
    /// request. Declared nowhere in the checkout; written from its callers (DatabaseManager and the
    /// chiller compressor monitor: Create, Get, Delete), in the form of the other table classes
    /// here: -1 after a logged failure, an empty list when nothing is read.
    /// </summary>
    public class DrivingTotalData
    {
        internal const string TableName = "DrivingTotalData";

        /// <summary>
        /// IF NOT EXISTS lets every new instance run this against an existing table. The table has
        /// no key, so inserting the same rows twice stores them twice.
        /// </summary>
        private const string CreateSql =
            "CREATE TABLE IF NOT EXISTS DrivingTotalData (RequestID TEXT, UnitAdr INTEGER, Part INTEGER, OperatingTime INTEGER, StartupCount INTEGER, MonitorDate TEXT)";
        private const string InsertSql =
            "INSERT INTO DrivingTotalData (RequestID, UnitAdr, Part, OperatingTime, StartupCount, MonitorDate) VALUES (@RequestID, @UnitAdr, @Part, @OperatingTime, @StartupCount, @MonitorDate)";
        /// <summary>
        /// Columns in the index order Get reads them, sorted by unit address and then part.
        /// </summary>
        private const string SelectSql =
            "SELECT RequestID, UnitAdr, Part, OperatingTime, StartupCount, MonitorDate FROM DrivingTotalData WHERE RequestID = @RequestID ORDER BY UnitAdr, Part";
        private const string DeleteSql = "DELETE FROM DrivingTotalData WHERE RequestID = @RequestID";

        private readonly dbAccessManager _dbAccessManager;

        /// <summary>
        /// The table is created here; a failure is only logged. Later calls on a missing table then
        /// fail and return -1 or an empty list.
        /// </summary>
        internal DrivingTotalData(dbAccessManager dbAccessManager)
        {
            _dbAccessManager = dbAccessManager;
            using (DbConnection con = _dbAccessManager.CreateConnection())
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
        }

        /// <summary>
        /// An empty list inserts nothing and returns 0. A null list throws inside the try and gives
        /// -1.
        /// </summary>
        public int Create(List<DrivingTotalDataModel> models)
        {
            int count = 0;
            // The scope is opened before the connection so the inserts enlist in it. If any insert
            // throws, Complete is not reached and disposing the scope rolls back the rows already
            // inserted.
            using (TransactionScope scope = new TransactionScope())
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                try
                {
                    foreach (DrivingTotalDataModel m in models)
                    {
                        DbParameter[] parameters =
                        {
                            _dbAccessManager.CreateParameter("@RequestID", m.RequestID),
                            _dbAccessManager.CreateParameter("@UnitAdr", m.UnitAdr),
                            _dbAccessManager.CreateParameter("@Part", m.Part),
                            _dbAccessManager.CreateParameter("@OperatingTime", m.OperatingTime),
                            _dbAccessManager.CreateParameter("@StartupCount", m.StartupCount),
                            _dbAccessManager.CreateParameter("@MonitorDate", m.MonitorDate),
                        };
                        count += _dbAccessManager.ExecuteNonQuery(InsertSql, parameters, con);
                    }
                    scope.Complete();
                    // The commit happens when the scope is disposed after this return, because
                    // Complete has been called.
                    return count;
                }
                catch (Exception e)
                {
                    _dbAccessManager.CatchError(e);
                    return -1;
                }
            }
        }

        public List<DrivingTotalDataModel> Get(string requestID)
        {
            var result = new List<DrivingTotalDataModel>();
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                try
                {
                    DbParameter[] parameters = { _dbAccessManager.CreateParameter("@RequestID", requestID) };
                    using (DbDataReader reader = _dbAccessManager.ReadData(SelectSql, parameters, con))
                    {
                        // A null reader ends the loop at once and gives an empty list.
                        while (reader != null && reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            _dbAccessManager.FitToBralefenToolDbValues(values);
                            result.Add(new DrivingTotalDataModel
                            {
                                RequestID = Convert.ToString(values[0]),
                                UnitAdr = Convert.ToInt32(values[1]),
                                Part = Convert.ToInt32(values[2]),
                                OperatingTime = dbAccessManager.ToSystemInt(values[3]),
                                StartupCount = dbAccessManager.ToSystemInt(values[4]),
                                MonitorDate = Convert.ToDateTime(values[5]),
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    _dbAccessManager.CatchError(e);
                }
            }
            return result;
        }

        public int Delete(string requestID)
        {
            // Returns the number of rows removed: 0 when the request has none, -1 after a logged
            // failure.
            using (TransactionScope scope = new TransactionScope())
            using (DbConnection con = _dbAccessManager.CreateConnection())
            {
                try
                {
                    DbParameter[] parameters = { _dbAccessManager.CreateParameter("@RequestID", requestID) };
                    int count = _dbAccessManager.ExecuteNonQuery(DeleteSql, parameters, con);
                    scope.Complete();
                    return count;
                }
                catch (Exception e)
                {
                    _dbAccessManager.CatchError(e);
                    return -1;
                }
            }
        }
    }

    /// <summary>One part's totals (DrivingTotalData); OperatingTime and StartupCount are empty when not read.</summary>
    public class DrivingTotalDataModel
    {
        public string RequestID;
        public int UnitAdr;
        public int Part;
        public int? OperatingTime;
        public int? StartupCount;
        public DateTime MonitorDate;
    }
}
