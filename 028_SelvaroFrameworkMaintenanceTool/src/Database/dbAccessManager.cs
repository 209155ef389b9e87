/*
 * Wraps System.Data.SQLite access for one source directory. It builds password-bearing connection
 * strings, opens connections, turns values into SQLite parameters and runs commands, logging any
 * failure before rethrowing it. An empty or null source directory switches it off: OpenConnection,
 * CreateDbParameter and ExecuteReader return null and ExecuteNonQuery returns -1, so callers get
 * neither an error nor any data. Callers own the connections and readers it returns and must
 * dispose them. The logger is a single static instance shared by all managers and is created on
 * the first failure.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using Selvaro.Framework;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// データベース接続コントローラクラス
    /// </summary>
    internal class dbAccessManager
    {
        /// <summary>Dbアクセスマネージャ用SecretKey</summary>
        private readonly string DbAccessManagerSecretKey;

        /// <summary>DB作成用SecretKey</summary>
        private readonly string DbAccessCreateSecretKey;

        /// <summary>パス</summary>
        private string mSourceDirecoty;

        /// <summary>
        /// ログ出力クラスのインスタンス
        /// </summary>
        internal static ILogOutput mLog;

        /// <summary>
        /// 参照ディレクトリ
        /// </summary>
        internal string SourceDirectory
        {
            get
            {
                return this.mSourceDirecoty;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceDirectory">参照ディレクトリ</param>
        internal dbAccessManager(string sourceDirectory)
        {
            this.DbAccessManagerSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerDbAccessManagerSecretKey;
            this.DbAccessCreateSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerDbAccessCreateSecretKey;
            this.mSourceDirecoty = sourceDirectory;
        }

        /// <summary>
        /// DB接続用文字列を取得する
        /// </summary>
        /// <param name="dbFileName">DBファイルパス</param>
        /// <returns>DB接続用文字列</returns>
        internal string GetConnectionString(string dbFileName)
        {
            // Version 3 selects the SQLite 3 file format. Password passes the key the provider
            // opens the file with, and every manager instance uses the same library entry for it.
            var builder = new SQLiteConnectionStringBuilder()
            {
                DataSource = dbFileName,
                Version = 3,
                Password = this.DbAccessManagerSecretKey
            };
            return builder.ConnectionString;
        }

        /// <summary>
        /// DB接続を取得する
        /// </summary>
        /// <param name="dbFileName">DBファイルパス</param>
        /// <returns>DB接続</returns>
        internal DbConnection OpenConnection(string dbFileName)
        {
            DbConnection conn = null;
            // The guard checks the source directory, not dbFileName, so a manager with an empty
            // directory opens nothing even when given a full path.
            if (string.IsNullOrEmpty(this.SourceDirectory))
            {
                return null;
            }

            try
            {
                conn = new SQLiteConnection();
                conn.ConnectionString = this.GetConnectionString(dbFileName);
                // If Open throws, no connection is returned; the failure is logged and then
                // rethrown to the caller.
                conn.Open();
            }
            catch (Exception ex)
            {
                this.WriteExceptionLog(ex);
                throw;
            }

            return conn;
        }

        /// <summary>
        /// SQLの実行に必要なパラメータを作成する
        /// </summary>
        /// <param name="strParamName">DBパラメータ名</param>
        /// <param name="objValue">DBパラメータに設定する値</param>
        /// <returns>DBアクセス用パラメータ</returns>
        internal DbParameter CreateDbParameter(string strParamName, object objValue)
        {
            // Returning null here causes no failure in the shown callers, because ExecuteNonQuery
            // and ExecuteReader return early under the same condition before they touch any
            // parameter.
            if (string.IsNullOrEmpty(this.mSourceDirecoty))
            {
                return null;
            }

            DbParameter dbParameter = new SQLiteParameter();
            dbParameter.ParameterName = strParamName;
            dbParameter.Value = objValue;
            // A null value becomes DBNull, so the column receives SQL NULL.
            if (objValue == null)
            {
                dbParameter.Value = DBNull.Value;
            }
            else if (objValue is DateTime && (DateTime)objValue == DateTime.MinValue)
            {
                dbParameter.Value = DateTime.Parse((string)MtNetLibrarySecretKey.SqliteDateTimeMinValue).ToBralefenToolDateTimeString();
            }
            else if (objValue is DateTime && (DateTime)objValue == DateTime.MaxValue)
            {
                dbParameter.Value = DateTime.Parse((string)MtNetLibrarySecretKey.SqliteDateTimeMaxValue).ToBralefenToolDateTimeString();
            }
            else if (objValue is DateTime)
            {
                // Every DateTime is stored as the text ToBralefenToolDateTimeString produces, not
                // as a provider date value.
                dbParameter.Value = ((DateTime)objValue).ToBralefenToolDateTimeString();
            }
            else
            {
                dbParameter.Value = objValue;
            }

            return dbParameter;
        }
        /// <summary>
        /// 更新系のコマンドを実行する
        /// </summary>
        /// <param name="sqlQuery">SQL文</param>
        /// <param name="dbParameters">SQL文に設定するパラメータ</param>
        /// <param name="conn">DB接続</param>
        /// <returns>変更された行数</returns>
        internal int ExecuteNonQuery(string sqlQuery, DbParameter[] dbParameters, DbConnection conn)
        {
            // -1 marks the disabled case; otherwise the result is the provider's count of affected
            // rows.
            int ret = -1;
            if (string.IsNullOrEmpty(this.mSourceDirecoty))
            {
                return ret;
            }
            // The command is disposed after it runs, while the connection stays open for the
            // caller.
            using (DbCommand cmd = new SQLiteCommand())
            {
                try
                {
                    cmd.Connection = conn;
                    cmd.CommandText = sqlQuery;
                    // A null array would fail here, so statements without parameters pass an empty
                    // one instead.
                    cmd.Parameters.AddRange(dbParameters);
                    ret = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    this.WriteExceptionLog(ex);
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// 参照系のコマンドを実行する
        /// </summary>
        /// <param name="sqlQuery">SQL文</param>
        /// <param name="dbParameters">SQL文に設定するパラメータ</param>
        /// <param name="conn">DB接続</param>
        /// <returns>データ格納リーダーモード</returns>
        internal DbDataReader ExecuteReader(string sqlQuery, DbParameter[] dbParameters, DbConnection conn)
        {
            DbDataReader drReader = null;
            if (string.IsNullOrEmpty(this.mSourceDirecoty))
            {
                return drReader;
            }

            // The reader is returned after its command has been disposed. The caller reads and
            // disposes it before closing the connection, as CheckTableExistence does.
            using (DbCommand cmd = new SQLiteCommand())
            {
                try
                {
                    cmd.Connection = conn;
                    cmd.CommandText = sqlQuery;
                    cmd.Parameters.AddRange(dbParameters);
                    drReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    this.WriteExceptionLog(ex);
                    throw;
                }
            }

            return drReader;
        }

        /// <summary>
        /// 例外が発生した事を知らせます。
        /// </summary>
        /// <param name="ex">例外情報</param>
        internal void WriteExceptionLog(Exception ex)
        {
            // The logger is fetched on first use and kept in a static field, so every manager
            // shares one instance.
            if (dbAccessManager.mLog == null)
            {
                dbAccessManager.mLog = LogManager.GetLogOutputInstance(LogType.Default);
            }

            // Both the full exception text and its stack trace are passed into the library's
            // format string.
            dbAccessManager.mLog.OutputLog(string.Format((string)MtNetLibrarySecretKey.DebugLogPrintException, ex.ToString(), ex.StackTrace));
        }
    }
}
