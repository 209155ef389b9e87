/*
 * Wraps System.Data.SQLite for the table classes. It builds connection strings, opens connections,
 * binds parameters, runs commands and normalizes read values, each gated on a non-empty source
 * directory, so an unconfigured manager returns null or -1 instead of touching a file. Dates
 * travel as text: CreateParameter formats DateTime values and FitToBralefenToolDbValues parses
 * matching strings back. The low-level calls write errors to a static LogOutput, which every new
 * instance replaces, and then rethrow them. TrySyncDbConfig copies the database file from the
 * source directory to the copy directory under a static lock, and the short members at the end
 * forward to these methods under other names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Properties = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;


namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// 汎用データベースアクセスを担うクラス。
    /// 継承することを想定していないため、特に具象メソッドには、
    /// 仮想キーワードは宣言していない。
    /// </summary>
    internal class dbAccessManager
    {
        public readonly string DATABASE_FILENAME;

        private readonly string SALT;           //データベースのパスワード
        /// <summary>
        /// Static, so the logger set by the most recently constructed instance serves every
        /// instance.
        /// </summary>
        internal static ILogOutput LogOutput;

        private string _sourceDirectory;
        private string _copyDirectory;

        internal string SourceDirectory { get { return _sourceDirectory; } }

        internal string CopyDirectory { get { return _copyDirectory; } }

        /// <summary>
        /// Static, so copies from all instances are serialized. TrySyncDbConfig only tries to take
        /// it and never waits.
        /// </summary>
        private static object listLock = new object();      //ファイルコピーのロック用オブジェクト

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceDirectory">アプリケーションのソースが格納されているディレクトリ</param>
        internal dbAccessManager(string sourceDirectory) : this(sourceDirectory, "") { }

        internal dbAccessManager(string sourceDirectory, string copyDirectory)
        {
            DATABASE_FILENAME = Properties.Resources.DatabaseFileName;
            SALT = Properties.Resources.DatabaseSALT;
            _sourceDirectory = "";
            _copyDirectory = "";
            // An empty source directory is what switches off the connection, parameter and command
            // methods below. An empty copy directory makes TrySyncDbConfig return false.
            _sourceDirectory = sourceDirectory;
            _copyDirectory = copyDirectory;

            // LogManager has no writer for a query log, so it hands out the discarding writer it gives None.
            LogOutput = LogManager.GetLogOutputInstance(LogType.None);
        }


        #region SQLiteに特化した処理 */

        /// <summary>
        /// 引数より、DBの接続文字列を作成します。
        /// </summary>
        /// <returns></returns>
        internal string createConnectionString(string dbPath, JournalMode useMode = JournalMode.Memory)
        {
            //SQLiteConnectionの接続文字列を作る
            SQLiteConnectionStringBuilder scsb = new SQLiteConnectionStringBuilder();
            // The journal mode defaults to Memory. A mode other than Off or Memory leaves the
            // provider's own sync and journal settings in place.
            scsb.DataSource = dbPath;
            scsb.Version = 3; //SQLite3を使う
            // Even an empty Password makes the provider call sqlite3_key, which an SQLite library
            // without encryption (Debian's, under Mono) lacks; the salt is not in the checkout, so
            // the file is opened without a key then.
            if (!string.IsNullOrEmpty(SALT))
            {
                scsb.Password = SALT;
            }

            if (useMode == JournalMode.Off)
            {
                // 影響が甚大と思われる点を速度向上に寄せることを選択
                scsb.SyncMode = SynchronizationModes.Off;
                scsb.JournalMode = SQLiteJournalModeEnum.Off;
            }
            else if (useMode == JournalMode.Memory)
            {
                // 速度向上と影響のバランスがそれなりに取れる点を選択
                scsb.SyncMode = SynchronizationModes.Off;
                scsb.JournalMode = SQLiteJournalModeEnum.Memory;
            }

            return scsb.ToString();
        }

        /// <summary>
        /// ファイルから自動的にパスを判定する
        /// </summary>
        /// <returns></returns>
        internal DbConnection CreateConnection(JournalMode useMode = JournalMode.Memory)
        {
            // Returns null when no source directory is set. Callers that wrap the result in using
            // accept this, and the command methods return early for the same reason.
            if (!string.Equals(_sourceDirectory, ""))
            {
                return CreateConnection(Path.Combine(_sourceDirectory, DATABASE_FILENAME), useMode);
            }
            return null;
        }

        /// <summary>
        /// データベース接続オブジェクトを作成します。
        /// </summary>
        /// <returns></returns>
        internal DbConnection CreateConnection(string dbPath, JournalMode useMode = JournalMode.Memory)
        {
            DbConnection conn;

            // The check is on the source directory, not on dbPath, so even an explicit path gives
            // null when the manager has no source directory.
            if (!string.Equals(_sourceDirectory, ""))
            {
                try
                {
                    conn = new SQLiteConnection();
                    conn.ConnectionString = createConnectionString(dbPath, useMode);
                    conn.Open();
                }
                catch (Exception e)
                {
                    // An open failure is logged here and rethrown, so callers that catch it log it
                    // a second time.
                    this.CatchError(e);
                    throw;
                }
            }
            else
            {
                return null;
            }

            return conn;
        }

        /// <summary>
        /// パラメータを作成します。
        /// </summary>
        /// <returns></returns>
        internal DbParameter CreateParameter(string name, object value)
        {
            // Returns null with no source directory. Otherwise it converts values that SQLite does
            // not store directly.
            if (!string.Equals(_sourceDirectory, ""))
            {
                DbParameter param;

                param = new SQLiteParameter();
                param.ParameterName = name;
                // null becomes DBNull so the command binds SQL NULL.
                if (value == null)
                {
                    param.Value = DBNull.Value;
                }
                //SQLiteには、日時型はない
                else if (value is DateTime && (DateTime)value == DateTime.MinValue)
                {
                    // DateTime.MinValue and MaxValue are replaced by the MinTimeString and
                    // MaxTimeString resources before formatting. The sentinels are stored as those
                    // fixed texts; every other DateTime goes through the same
                    // ToBralefenToolDateTimeString format.
                    param.Value = DateTime.Parse(Properties.Resources.MinTimeString).ToBralefenToolDateTimeString();
                }
                else if (value is DateTime && (DateTime)value == DateTime.MaxValue)
                {
                    param.Value = DateTime.Parse(Properties.Resources.MaxTimeString).ToBralefenToolDateTimeString();
                }
                else if (value is DateTime)
                {
                    param.Value = ((DateTime)value).ToBralefenToolDateTimeString();
                }
                else
                {
                    param.Value = value;
                }

                return param;
            }
            return null;
        }




        /// <summary>
        /// SQLを実行する
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dbParameters"></param>
        /// <param name="conn"></param>
        internal int ExecuteNonQuery(string query, DbParameter[] dbParameters, DbConnection conn)
        {
            // With no source directory the command is never built and -1 is returned, the same
            // value the table classes return on failure.
            if (!string.Equals(_sourceDirectory, ""))
            {
                using (DbCommand cmd = new SQLiteCommand())
                {
                    try
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = query;
                        // Unlike ReadData, this does not skip a null array, so callers must pass
                        // at least an empty one.
                        cmd.Parameters.AddRange(dbParameters);

                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        this.CatchError(e);
                        throw;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// SQLを実行する
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dbParameters"></param>
        /// <param name="conn"></param>
        internal DbDataReader ReadData(string query, DbParameter[] dbParameters, DbConnection conn)
        {
            if (!string.Equals(_sourceDirectory, ""))
            {
                using (DbCommand cmd = new SQLiteCommand())
                {
                    try
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = query;

                        // A null parameter array is allowed for queries without placeholders.
                        if (dbParameters != null)
                        {
                            cmd.Parameters.AddRange(dbParameters);
                        }

                        // The reader is returned open and the caller must dispose it. The
                        // connection stays open until the caller disposes or closes it.
                        return cmd.ExecuteReader();
                    }
                    catch (Exception e)
                    {
                        this.CatchError(e);
                        throw;
                    }
                }
            }
            return null;
        }

        #endregion

        #region 共通処理 */

        /// <summary>
        /// 例外処理を行う
        /// </summary>
        /// <param name="e"></param>
        internal void CatchError(Exception e)
        {
            // The exception text, a resource message and the stack trace are joined into one log
            // entry.
            LogOutput.OutputLog(e.ToString() + Properties.Resources.UpdateServerError_message_Query + e.StackTrace);
        }

        internal void CatchError(string str)
        {
            LogOutput.OutputLog(str);
        }

        /// <summary>
        /// DBの取得した値をいったん、クライアント標準に合わせる
        /// </summary>
        /// <param name="values"></param>
        internal void FitToBralefenToolDbValues(object[] values)
        {
            // Normalizes the array in place so positional reads can use Convert directly.
            // Examples: DBNull becomes null, 42L becomes 42, 5000000000L stays long, and any
            // string that TryParseBralefenToolDateTime accepts becomes a DateTime, whatever column
            // it came from.
            for (int i = 0; i < values.Length; i++)
            {
                if (object.Equals(DBNull.Value, values[i]))
                {
                    values[i] = null;
                }
                else if (values[i] is DBNull)
                {
                    values[i] = null;
                }
                else if (values[i] is long && (long)values[i] >= Int32.MinValue && (long)values[i] <= Int32.MaxValue)
                {
                    // SQLite returns integers as long; they are narrowed to int, and values outside
                    // int range stay as long.
                    values[i] = (Int32)(Int64)values[i];
                }
                else if (values[i] is string && ((string)values[i]).TryParseBralefenToolDateTime(out DateTime dt))
                {
                    values[i] = dt;
                }
            }
        }

        internal bool TrySyncDbConfig(bool toCopy)
        {
            // Returns true when the copy succeeded or when no copy is needed. Returns false when a
            // directory is unset or another thread holds the lock. Errors during the copy are
            // logged and rethrown.
            bool result = false;

            //プロパティ未設定の場合エラー
            if (string.IsNullOrEmpty(_sourceDirectory) || string.IsNullOrEmpty(_copyDirectory))
            {
                return false;
            }

            //コピー可能な場合
            string sourcePath = Path.GetFullPath(_sourceDirectory).ToUpper().TrimEnd('\\');
            string copyPath = Path.GetFullPath(_copyDirectory).ToUpper().TrimEnd('\\');
            // When copying is not allowed, the method reports success without copying: toCopy is
            // false, a directory is missing, or source and copy are the same.
            if (this.CheckCanUseNow(toCopy, sourcePath, copyPath))
            {

                //ファイルパス作成
                string srcPath = Path.Combine(sourcePath, DATABASE_FILENAME);    //コピー元のパス
                string dstPath = Path.Combine(copyPath, DATABASE_FILENAME);     //コピー先のパス

                //コピー
                if (Monitor.TryEnter(listLock))
                {
                    try
                    {
                        // Overwrites any existing file at the copy path.
                        System.IO.File.Copy(srcPath, dstPath, true);
                        result = true;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // StackFrame(1) puts the calling method's name in the log message, e.g.
                        // CommitTransaction when the call comes through that alias.
                        LogOutput.OutputLog(string.Format(Properties.Resources.CopyDataBaseFileErrorMessage,
                                                           ex.Message, new StackFrame(1).GetMethod().Name));
                        throw;
                    }
                    catch (Exception e)
                    {
                        this.CatchError(e);
                        throw;
                    }
                    finally
                    {
                        Monitor.Exit(listLock);
                    }
                }
                else
                {
                    LogOutput.OutputLog(string.Format(Properties.Resources.DatabaseBusyWarning_message_CopyTimeOut, new StackFrame(1).GetMethod().Name));
                }
            }
            else
            {
                //コピーしない場合
                //OKを返却して終了する
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 指定したGUIDのデータが指定ファイルのDBに無い場合、メインDBから取得したクエリを指定ファイルのDBで実行する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dataGuid"></param>
        internal void SyncDataByGuid(string dbPath, string dataGuid)
        {
            // Makes sure the database at dbPath has the row for dataGuid. When the row is absent
            // there, the SQL text in column 0 of the main database's row is run against dbPath.
            // syncQuery stays empty when the main database has no row either.
            string syncQuery = "";

            DbConnection conn = null;
            DbConnection selectConn = null;

            if (!File.Exists(dbPath))
            {
                throw new System.IO.FileNotFoundException();
            }

            string query = Properties.Resources.DataBaseQuerySelectGuid;

            try
            {
                conn = this.CreateConnection();
                // conn points at the main file under the source directory and selectConn at
                // dbPath. Both are closed in the finally block on every path, including the early
                // return.
                selectConn = this.CreateConnection(dbPath);

                //データが存在すれば何もしない
                using (DbDataReader reader = this.ReadData(query, new DbParameter[] { this.CreateParameter(Properties.Resources.DataGuidColumnName, dataGuid) }, selectConn))
                {
                    // A matching row in the target counts as already in sync, so nothing is
                    // replayed.
                    if (reader != null && reader.Read())
                    {
                        return;
                    }
                }

                //メインDBから取得
                using (DbDataReader reader = this.ReadData(query, new DbParameter[] { this.CreateParameter(Properties.Resources.DataGuidColumnName, dataGuid) }, conn))
                {
                    // Only the first row is read, and its first column is taken as the SQL
                    // statement to replay.
                    while (reader != null && reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
               
                        reader.GetValues(values);
                        this.FitToBralefenToolDbValues(values);
                        
                        syncQuery = Convert.ToString(values[0]);
                        break;
                    }
                }

                // Runs with no parameters, so the stored statement must be complete SQL text.
                this.ExecuteNonQuery(syncQuery, new DbParameter[0], selectConn);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                if (selectConn != null)
                {
                    selectConn.Close();
                }
            }
        }

        /// <summary>
        /// クライアントの定義テーブルの更新(指定したキー値を持つレコードを削除)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="keyCol"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        internal int DeleteFromClientConfig(string tableName, string keyCol = null, params DbParameter[] parameters)
        {
            // Builds the resource delete query for tableName. When keyCol is given, WHERE and
            // keyCol are appended as raw condition text whose placeholders the parameters fill;
            // without keyCol, the query runs with no WHERE clause.
            int result;

            using (TransactionScope transactionScope = new TransactionScope())
            {
                using (DbConnection conn = this.CreateConnection())
                {
                    try
                    {
                        // The table name is formatted into the SQL text, since SQL parameters
                        // cannot stand for table names.
                        string query = string.Format(Properties.Resources.DataBaseQueryDelete, tableName);

                        if (!string.IsNullOrEmpty(keyCol))
                        {
                            query = query + Properties.Resources.WHERE + keyCol;
                        }

                        List<DbParameter> dbParameter = new List<DbParameter>();
                        if (parameters != null)
                        {
                            dbParameter.AddRange(parameters);
                        }

                        // Returns the deleted row count. A failure is logged by ExecuteNonQuery,
                        // logged again in the catch and answered with -1, and the transaction is
                        // left uncompleted.
                        result = this.ExecuteNonQuery(query, dbParameter.ToArray(), conn);
                        transactionScope.Complete();

                        return result;
                    }
                    catch (Exception e)
                    {
                        this.CatchError(e);
                        return -1;
                    }
                }
            }
        }


        internal bool ExistsTable(string tableName)
        {
            // List.Contains compares ordinally, so the name must match the stored case exactly.
            return TableList().Contains(tableName);
        }

        internal IEnumerable<string> TableList()
        {
            List<string> tables = new List<string>();
            using (DbConnection conn = this.CreateConnection())
            {
                try
                {
                    // Any exception is swallowed, so an unreadable database looks like one with no
                    // tables. Reading also stops at the first NULL name, and with no source
                    // directory the list stays empty.
                    using (DbDataReader dbReader = this.ReadData(Properties.Resources.DataBaseQuerySelectAllTable, new DbParameter[] { }, conn))
                    {
                        //検索できたら
                        if (dbReader != null)
                        {
                            while (dbReader.Read() && !dbReader.IsDBNull(0))
                            {
                                tables.Add(dbReader.GetString(0));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return tables;
        }

        /// <summary>
        /// コピー可能な状態か？
        /// </summary>
        /// <returns></returns>
        private bool CheckCanUseNow(bool toCopy, string sourcePath, string copyPath)
        {
            // Each later check runs only while result is still true, so the first failing
            // condition decides. The existence checks use the stored directories, while the
            // sameness check uses the normalized paths.
            bool result = true;

            if (!toCopy)
            {
                result = false;
            }

            if (result && string.IsNullOrEmpty(_sourceDirectory))
            {
                result = false;
            }

            if (result && string.IsNullOrEmpty(_copyDirectory))
            {
                result = false;
            }

            if (result && !Directory.Exists(_sourceDirectory))
            {
                result = false;
            }

            if (result && !Directory.Exists(_copyDirectory))
            {
                result = false;
            }

            if (result && String.Compare(sourcePath, copyPath) == 0)
            {
                result = false;
            }

            return result;
        }

        internal static int? ToSystemInt(object obj)
        {
            // null stays null and anything else goes through Convert.ToInt32: 42L gives 42, an
            // out-of-range long throws OverflowException, and DBNull throws InvalidCastException.
            // Run FitToBralefenToolDbValues first to turn DBNull into null.
            return obj == null ? (int?)null : Convert.ToInt32(obj);
        }
        #endregion

        #region 呼び出し側が使う別名
        // The table classes call the members above under these names.

        internal DbConnection GetDbConnection(JournalMode useMode = JournalMode.Memory) => CreateConnection(useMode);

        /// <summary>
        /// Each alias forwards unchanged, with the same defaults and the same null and -1 results
        /// as its target.
        /// </summary>
        internal int InsertUpdateDelete(string query, DbParameter[] dbParameters, DbConnection conn) => ExecuteNonQuery(query, dbParameters, conn);

        internal DbDataReader Select(string query, DbParameter[] dbParameters, DbConnection conn) => ReadData(query, dbParameters, conn);

        internal void CheckNull(object[] values) => FitToBralefenToolDbValues(values);

        internal void WriteError(Exception e) => CatchError(e);

        internal DbConnection OpenDbConnection(JournalMode useMode = JournalMode.Memory) => CreateConnection(useMode);

        internal DbParameter CreateDataBaseParameter(string name, object value) => CreateParameter(name, value);

        internal DbDataReader ExecuteReader(string query, DbParameter[] dbParameters, DbConnection conn) => ReadData(query, dbParameters, conn);

        internal void DBNullConvert(object[] values) => FitToBralefenToolDbValues(values);

        internal void WriteErrorLog(Exception e) => CatchError(e);

        internal DbConnection GetConnection(JournalMode useMode = JournalMode.Memory) => CreateConnection(useMode);

        internal int ExecuteNonSelect(string query, DbParameter[] dbParameters, DbConnection conn) => ExecuteNonQuery(query, dbParameters, conn);

        internal DbDataReader ExecuteQuery(string query, DbParameter[] dbParameters, DbConnection conn) => ReadData(query, dbParameters, conn);

        internal void GetDBNull(object[] values) => FitToBralefenToolDbValues(values);

        internal void Error(Exception e) => CatchError(e);

        internal bool IsExistsTable(string tableName) => ExistsTable(tableName);

        internal static int? GetNullableInt(object obj) => ToSystemInt(obj);

        /// <summary>
        /// The second argument is the raw WHERE condition text, passed on as keyCol.
        /// </summary>
        internal int Delete(string tableName, string wherePhrase, DbParameter[] parameters) => DeleteFromClientConfig(tableName, wherePhrase, parameters);

        internal DbConnection OpenDB(JournalMode useMode = JournalMode.Memory) => CreateConnection(useMode);

        internal DbConnection OpenSQLite(JournalMode useMode = JournalMode.Memory) => CreateConnection(useMode);

        /// <summary>
        /// The two Connect overloads differ only in whether a file path is given. Without a path,
        /// the connection goes to the main file in the source directory.
        /// </summary>
        internal DbConnection Connect(string dbPath, JournalMode useMode = JournalMode.Memory) => CreateConnection(dbPath, useMode);

        internal DbConnection Connect(JournalMode useMode) => CreateConnection(useMode);

        // The open-DB classes (028) open a database file by its path under these names.
        internal DbConnection GetDBConnection(string dbPath) => CreateConnection(dbPath);

        internal DbConnection OpenConnection(string dbPath) => CreateConnection(dbPath);

        internal DbParameter CreateDbParameter(string name, object value) => CreateParameter(name, value);

        /// <summary>
        /// Creates a table in the database file at dbPath from its definition in
        /// SqlResourceManager (looked up by table name); a table without a definition is left out.
        /// </summary>
        internal void CreateTable(string dbPath, string tableName)
        {
            string sql = SqlResourceManager.GetString(tableName);
            if (sql == null)
            {
                return;
            }
            // Opened through CreateConnection(dbPath), so nothing runs when the source directory
            // is empty. The statement's result is not checked.
            using (DbConnection conn = CreateConnection(dbPath))
            {
                ExecuteNonQuery(sql, new DbParameter[0], conn);
            }
        }

        /// <summary>
        /// Forwards to ExecuteNonQuery as is; no timeout is set on the command here.
        /// </summary>
        internal int ExecuteNonQueryWithLongTimeout(string query, DbParameter[] dbParameters, DbConnection conn) => ExecuteNonQuery(query, dbParameters, conn);

        internal void Escape(object[] values) => FitToBralefenToolDbValues(values);

        internal void ConvertDBNull(object[] values) => FitToBralefenToolDbValues(values);

        /// <summary>
        /// WriteDebugLog, like Escape, ConvertDBNull and Handling(object[]), only normalizes the
        /// array in place and writes no log.
        /// </summary>
        internal void WriteDebugLog(object[] values) => FitToBralefenToolDbValues(values);

        internal void Handling(object[] values) => FitToBralefenToolDbValues(values);

        internal void Handling(Exception e) => CatchError(e);

        // After a write the callers hand on whether it completed; a completed write is copied to
        // the copy directory (TrySyncDbConfig).
        internal void CommitTransaction(bool isSuccessComplete) => TrySyncDbConfig(isSuccessComplete);

        /// <summary>
        /// The bool from TrySyncDbConfig is dropped, so a copy skipped because the lock was busy
        /// shows only in the log. Copy exceptions still propagate.
        /// </summary>
        internal void ExecuteTransaction(bool isSuccessComplete) => TrySyncDbConfig(isSuccessComplete);

        internal void SetSuccessOnlyIn60(bool isSuccessComplete) => TrySyncDbConfig(isSuccessComplete);

        // MonitorInfo calls the members above under these short names.

        internal DbConnection cz(JournalMode useMode) => CreateConnection(useMode);

        /// <summary>
        /// The cz overloads are told apart only by parameter types. cz(string, JournalMode) returns
        /// a connection string, not a connection.
        /// </summary>
        internal DbParameter cz(string name, object value) => CreateParameter(name, value);

        internal int cz(string query, DbParameter[] dbParameters, DbConnection conn) => ExecuteNonQuery(query, dbParameters, conn);

        internal void cz(Exception e) => CatchError(e);

        internal void cz(object[] values) => FitToBralefenToolDbValues(values);

        internal string cz(string dbPath, JournalMode useMode) => createConnectionString(dbPath, useMode);

        internal DbDataReader lo(string query, DbParameter[] dbParameters, DbConnection conn) => ReadData(query, dbParameters, conn);

        internal DbConnection ln(string dbPath, JournalMode useMode) => CreateConnection(dbPath, useMode);

        /// <summary>
        /// Forwards to TrySyncDbConfig and, unlike CommitTransaction, returns its bool.
        /// </summary>
        internal bool db(bool isSuccessComplete) => TrySyncDbConfig(isSuccessComplete);

        /// <summary>
        /// Logs the text as given, with no stack trace.
        /// </summary>
        internal void da(string text) => CatchError(text);

        #endregion
    }
}
