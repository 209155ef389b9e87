/*
 * Keeps an SQLite database file holding error mail records, error-status names and error names,
 * placed in the directory of the dbAccessManager it is given. The constructor only makes the empty
 * file. Every public method first asks CheckTableExistence whether its table is present: inserts
 * create a missing table first, and deletes return quietly when it is missing. Table names, DDL,
 * DML and parameter names all come from MtNetLibrarySecretKey entries, joined line by line with
 * StringBuilder. Each operation opens its own connection through the manager and closes it with
 * using, and every insert and delete runs inside a TransactionScope that is completed only after
 * the command returns. Failures raised in the manager's open and execute calls are logged there
 * and then rethrown out of this class.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    #region ErrorMailInfoクラス
    /// <summary>
    /// ErrorMailConverter.dbを操作するクラス
    /// </summary>
    public class ErrorMailInfo
    {
        /// <summary>
        /// エラー情報取得クラスから値を書き込む際に使用するDBファイル名称
        /// </summary>
        private readonly string ErrorMailConverterDatabaseName;

        /// <summary>
        /// データベースアクセスマネージャ
        /// </summary>
        private dbAccessManager mDbAccessManager;

        /// <summary>
        /// OpenDBファイルフルパス
        /// </summary>
        private string mErrorMailConverterDBFileFullPath;

        /// <summary>
        /// コンストラクタ<br />
        /// コンストラクタでは、データベースファイルの作成のみを行い
        /// データベースファイルのテーブル作成・削除は各メソッド単位で行う
        /// </summary>
        /// <param name="DatabaseAccessManager">データベースアクセスマネージャ</param>
        internal ErrorMailInfo(dbAccessManager DatabaseAccessManager)
        {
            // ソース取得用
            this.ErrorMailConverterDatabaseName = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailConverterDatabaseName;
            // データ取得元データベースアクセスオブジェクト
            this.mDbAccessManager = DatabaseAccessManager;

            // With a valid directory the file goes in SourceDirectory. When OpenDatabaseManager
            // has blanked the directory, Path.Combine returns the bare file name, so the existence
            // check and the creation are resolved against the process working directory.
            this.mErrorMailConverterDBFileFullPath = Path.Combine(this.mDbAccessManager.SourceDirectory, this.ErrorMailConverterDatabaseName);
            if (!File.Exists(this.mErrorMailConverterDBFileFullPath))
            {
                // CreateFile runs only when no file exists, so rows in an existing database
                // survive a new instance. Tables are never created here; each method adds its own
                // table on first need.
                SQLiteConnection.CreateFile(this.mErrorMailConverterDBFileFullPath);
            }
        }

        /// <summary>
        /// エラーメール変換情報テーブルを新規作成します。<br />
        /// 既に存在する場合、何もしない。
        /// </summary>
        public void CreateErrorMailInfo()
        {
            // Repeated calls do no harm, because a table that already exists is detected and left
            // untouched.
            if (!this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorInfo))
            {
                // Table creation is not wrapped in a transaction scope, unlike the inserts and
                // deletes.
                this.CreateErrorMailInfoTable();
            }
        }

        /// <summary>
        /// エラーメール変換情報テーブルに指定レコードを追加する。<br />
        /// 存在しない場合は新規作成し、登録を行う。
        /// </summary>
        /// <param name="errorMailInfo">エラーメール変換情報</param>
        /// <remarks>登録失敗した場合は例外が発生する</remarks>
        public void InsertErrorMailInfo(ErrorMailInfoModel errorMailInfo)
        {
            // Checking first lets an insert be the very first call on a freshly created file. The
            // check, the create and the insert each open a separate connection, one after another.
            if (!this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorInfo))
            {
                this.CreateErrorMailInfoTable();
            }

            // Success gives no return value. Any failure reaches the caller as an exception, and
            // the row count the manager reports is not passed on.
            this.ErrorMailInfoInsert(errorMailInfo);
        }

        /// <summary>
        /// エラーステータス名称情報テーブルに指定レコードを追加する。<br />
        /// 存在しない場合は新規作成し、登録を行う。
        /// </summary>
        /// <param name="errorStatusNameInfo">エラーステータス名称情報</param>
        /// <remarks>登録失敗した場合は例外が発生する</remarks>
        public void InsertErrorStatusNameInfo(ErrorStatusNameInfoModel errorStatusNameInfo)
        {
            // The status-name table is checked under its own name entry, separate from the mail
            // table, so each table is created independently the first time it is written.
            if (!this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorStatus))
            {
                this.CreateErrorStatusNameInfoTable();
            }

            // A single status row is written in its own transaction.
            this.ErrorStatusNameInfoInsert(errorStatusNameInfo);
        }

        /// <summary>
        /// エラー情報名称情報テーブルに指定レコードを追加する。<br />
        /// 存在しない場合は新規作成し、登録を行う。
        /// </summary>
        /// <param name="errorNameInfo">エラー情報名称情報</param>
        /// <remarks>登録失敗した場合は例外が発生する</remarks>
        public void InsertErrorNameInfo(ErrorNameInfoModel errorNameInfo)
        {
            // Same create-on-demand rule as the other inserts, applied to the error-name table.
            if (!this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorName))
            {
                this.CreateErrorNameInfoTable();
            }

            this.ErrorNameInfoInsert(errorNameInfo);
        }

        /// <summary>
        /// エラー情報名称情報テーブルに指定レコードを追加する。<br />
        /// 存在しない場合は新規作成し、登録を行う。
        /// </summary>
        /// <param name="errorNameInfoList">エラー情報名称情報の配列</param>
        /// <remarks>
        /// <para>登録失敗した場合は例外が発生する</para>
        /// </remarks>
        public void InsertErrorNameInfo(ErrorNameInfoModel[] errorNameInfoList)
        {
            // The same name-table check as the single-row overload, so the two overloads can be
            // mixed freely on one file.
            if (!this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorName))
            {
                this.CreateErrorNameInfoTable();
            }

            // The whole array is inserted under one transaction scope and over one connection, not
            // one scope per element.
            this.ErrorNameInfoInsert(errorNameInfoList);
        }

        /// <summary>
        /// エラーステータス名称情報テーブルの指定言語レコードを削除する。
        /// </summary>
        /// <param name="language">言語</param>
        /// <remarks>削除失敗した場合は例外が発生する</remarks>
        public void DeleteErrorStatusNameInfo(string language)
        {
            // A missing table means there is nothing to delete, so the call returns silently
            // rather than running a DELETE against a table that does not exist.
            if (this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorStatus))
            {
                ErrorStatusNameInfoDelete(language);
            }
        }

        /// <summary>
        /// エラー情報名称情報テーブルの指定言語レコードを削除する。
        /// </summary>
        /// <param name="language">言語</param>
        /// <remarks>削除失敗した場合は例外が発生する</remarks>
        public void DeleteErrorNameInfo(string language)
        {
            // Same guard as the status-name delete: without the error-name table the language
            // delete is skipped.
            if (this.CheckTableExistence((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoTableNameErrorName))
            {
                ErrorNameInfoDelete(language);
            }
        }

        /// <summary>
        /// エラーメール変換情報テーブルを新規作成
        /// </summary>
        private void CreateErrorMailInfoTable()
        {
            // The DDL is split across eight entries. AppendLine adds a newline after each entry,
            // so adjacent fragments never run together into one token.
            StringBuilder createErrorMailInfoTableQuery = new StringBuilder();
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable1);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable2);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable3);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable4);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable5);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable6);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable7);
            createErrorMailInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorMailInfoTable8);

            // When the manager has no source directory, OpenConnection returns null and
            // ExecuteNonQuery returns -1 without running anything, so no table is made and no
            // error is raised.
            using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
            {
                // An empty array rather than null is passed, because ExecuteNonQuery hands it
                // straight to Parameters.AddRange.
                DbParameter[] createErrorMailInfoParameters = { };
                this.mDbAccessManager.ExecuteNonQuery(createErrorMailInfoTableQuery.ToString(), createErrorMailInfoParameters, errorMailConverterConnection);
            }
        }


        /// <summary>
        /// エラーステータス名称情報テーブルを新規作成
        /// </summary>
        private void CreateErrorStatusNameInfoTable()
        {
            // Five DDL fragments for the status-name table, joined the same way as the mail-table
            // DDL.
            StringBuilder createErrorStatusNameInfoTableQuery = new StringBuilder();
            createErrorStatusNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable1);
            createErrorStatusNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable2);
            createErrorStatusNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable3);
            createErrorStatusNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable4);
            createErrorStatusNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorStatusNameInfoTable5);

            // Opened outside any transaction scope; on a disabled manager this silently creates
            // nothing.
            using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
            {
                DbParameter[] createErrorStatusNameInfoParameters = { };
                this.mDbAccessManager.ExecuteNonQuery(createErrorStatusNameInfoTableQuery.ToString(), createErrorStatusNameInfoParameters, errorMailConverterConnection);
            }
        }

        /// <summary>
        /// エラー情報名称情報テーブルを新規作成
        /// </summary>
        private void CreateErrorNameInfoTable()
        {
            // Five DDL fragments for the error-name table.
            StringBuilder createErrorNameInfoTableQuery = new StringBuilder();
            createErrorNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable1);
            createErrorNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable2);
            createErrorNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable3);
            createErrorNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable4);
            createErrorNameInfoTableQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCreateErrorNameInfoTable5);

            // Same connection and empty-parameter pattern as the other create methods.
            using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
            {
                DbParameter[] createErrorNameInfoParameters = { };
                this.mDbAccessManager.ExecuteNonQuery(createErrorNameInfoTableQuery.ToString(), createErrorNameInfoParameters, errorMailConverterConnection);
            }
        }

        /// <summary>
        /// エラーメール変換情報テーブルに1レコード追加する
        /// </summary>
        /// <param name="errorMailInfo">エラーメール変換情報</param>
        private void ErrorMailInfoInsert(ErrorMailInfoModel errorMailInfo)
        {
            try
            {
                // The connection is opened inside the scope so that it can join the ambient
                // transaction. If ExecuteNonQuery throws, Complete is skipped and disposing the
                // scope aborts the transaction.
                using (TransactionScope ts = new TransactionScope())
                {
                    // Disposed before ts.Complete runs, so the connection is closed before the
                    // scope commits on its own disposal.
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder insertErrorMailInfoQuery = new StringBuilder();
                        // The statement text comes from these entries in exactly this order,
                        // including the ErrorNameInfoInsert5 and ErrorNameInfoInsert6 entries at
                        // two places. Reordering or swapping entries changes the SQL that runs.
                        insertErrorMailInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert1)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert2)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert3)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert4)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert5)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert6)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert6)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert9)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert10)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert11)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert12)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert13)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5);

                        // Five named values are bound: the error time, sender address, unit
                        // address, error code and status. ErrorDateTime is turned into a formatted
                        // string by CreateDbParameter, Status goes in as its byte value, and the
                        // model's No property is not bound.
                        DbParameter[] insertErrorMailInfoParameters =
                        {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert14, errorMailInfo.ErrorDateTime),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert15, errorMailInfo.FromAddress),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert16, errorMailInfo.ErrorUnitAddress),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert7, errorMailInfo.ErrorCode),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert24, errorMailInfo.Status)
                        };
                        // The affected-row count is discarded, so an insert that adds no row is
                        // not reported.
                        this.mDbAccessManager.ExecuteNonQuery(insertErrorMailInfoQuery.ToString(), insertErrorMailInfoParameters, errorMailConverterConnection);
                    }
                    // Reached only if the command returned normally; this marks the scope to
                    // commit when it is disposed.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // The same exception object is rethrown to the public caller. Failures from
                // OpenConnection or ExecuteNonQuery have already been logged by the manager.
                throw ex;
            }
        }

        /// <summary>
        /// エラーステータス名称情報テーブルに1レコード追加する
        /// </summary>
        /// <param name="errorStatusNameInfo">エラーステータス名称情報</param>
        private void ErrorStatusNameInfoInsert(ErrorStatusNameInfoModel errorStatusNameInfo)
        {
            try
            {
                // Same transaction pattern as the mail insert, applied to one status-name row.
                using (TransactionScope ts = new TransactionScope())
                {
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder insertErrorStatusNameInfoQuery = new StringBuilder();
                        // The ErrorStatusNameInfoInsert5 entry appears twice, once in the middle
                        // and once at the end, and the order must be kept.
                        insertErrorStatusNameInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert1)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert2)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert3)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert4)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert5)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert6)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert7)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert8)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert9)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert5);

                        // Status is bound under the same parameter-name entry the mail insert uses
                        // for its status. Language is bound under the entry the name-table insert
                        // uses. The SQL fragments must refer to these same names.
                        DbParameter[] insertErrorStatusNameInfoParameters =
                        {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert24, errorStatusNameInfo.Status),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoInsert11, errorStatusNameInfo.StatusName),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13, errorStatusNameInfo.Language)
                        };
                        // A null StatusName or Language is stored as SQL NULL, because
                        // CreateDbParameter maps null to DBNull.
                        this.mDbAccessManager.ExecuteNonQuery(insertErrorStatusNameInfoQuery.ToString(), insertErrorStatusNameInfoParameters, errorMailConverterConnection);
                    }
                    // Committing depends on reaching this line; any exception above leaves the
                    // scope uncompleted.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // Rethrown unchanged to InsertErrorStatusNameInfo and on to its caller.
                throw ex;
            }
        }

        /// <summary>
        /// エラー情報名称情報テーブルに1レコード追加する
        /// </summary>
        /// <param name="errorNameInfo">エラー情報名称情報</param>
        private void ErrorNameInfoInsert(ErrorNameInfoModel errorNameInfo)
        {
            try
            {
                // One row in one transaction. The batch overload below uses the same SQL text but
                // a single scope for all its rows.
                using (TransactionScope ts = new TransactionScope())
                {
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder insertErrorNameInfoQuery = new StringBuilder();
                        // These same ten entries, in the same order, also build the batch insert.
                        // A change here must be repeated there to keep the two overloads writing
                        // the same way.
                        insertErrorNameInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert1)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert2)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert3)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert4)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert6)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert7)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert8)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert9)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5);

                        // The error code is bound under the mail insert's error-code entry, so
                        // both tables share that parameter name.
                        DbParameter[] insertErrorNameInfoParameters =
                        {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert7, errorNameInfo.ErrorCode),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert12, errorNameInfo.ErrorName),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13, errorNameInfo.Language)
                        };
                        this.mDbAccessManager.ExecuteNonQuery(insertErrorNameInfoQuery.ToString(), insertErrorNameInfoParameters, errorMailConverterConnection);
                    }
                    // Marks the single-row insert for commit only after it succeeded.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // Rethrown unchanged to the public caller.
                throw ex;
            }
        }

        /// <summary>
        /// エラー情報名称情報テーブルに配列単位で複数エラー情報を登録する
        /// </summary>
        /// <param name="errorNameInfoList">エラー情報名称情報の配列</param>
        private void ErrorNameInfoInsert(ErrorNameInfoModel[] errorNameInfoList)
        {
            try
            {
                // One scope covers every element of the array.
                using (TransactionScope ts = new TransactionScope())
                {
                    // One connection is reused for every row in the array instead of reopening it
                    // for each one.
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder insertErrorNameInfoQuery = new StringBuilder();
                        // The text is built once, but ToString is called again on each loop pass.
                        insertErrorNameInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert1)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert2)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert3)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert4)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert6)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert7)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert8)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert9)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert5);

                        // For an empty array nothing runs and the scope still completes. A null
                        // array throws at foreach before Complete is reached.
                        foreach (ErrorNameInfoModel errorNameInfo in errorNameInfoList)
                        {
                            // A fresh parameter set is built for each element, binding that
                            // element's code, name and language.
                            DbParameter[] insertErrorNameInfoParameters =
                            {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorMailInfoInsert7, errorNameInfo.ErrorCode),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert12, errorNameInfo.ErrorName),
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13, errorNameInfo.Language)
                            };
                            // If any element throws here, the rows already executed in this batch
                            // are not committed either, because Complete is never reached and the
                            // scope aborts.
                            this.mDbAccessManager.ExecuteNonQuery(insertErrorNameInfoQuery.ToString(), insertErrorNameInfoParameters, errorMailConverterConnection);
                        }
                    }
                    // A single Complete for the whole batch, so the batch commits as one unit.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // The failure from any element ends the whole batch and reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// エラー情報テーブルの存在の有無を取得する
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns>エラー情報テーブル存在フラグ（True：存在する、False：存在しない）</returns>
        private bool CheckTableExistence(string tableName)
        {
            // Stays false when the manager has no source directory, because ExecuteReader then
            // returns null and nothing is read.
            bool isExists = false;

            try
            {
                StringBuilder checkTableExistenceQuery = new StringBuilder();
                checkTableExistenceQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence1);
                checkTableExistenceQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence2);
                checkTableExistenceQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence3);
                checkTableExistenceQuery.AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence4);

                // The table name is bound as a parameter rather than placed into the query text.
                DbParameter[] checkTableExistenceParameters =
                {
                    this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoCheckTableExistence5, tableName)
                };

                using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                {
                    // The reader is disposed before the connection that carries it, which is the
                    // order a data reader needs.
                    using (DbDataReader dataReader = this.mDbAccessManager.ExecuteReader(checkTableExistenceQuery.ToString(), checkTableExistenceParameters, errorMailConverterConnection))
                    {
                        // Three guards all leave the result false: a null reader, no row returned,
                        // and a NULL first column.
                        if (dataReader != null && dataReader.Read() && !dataReader.IsDBNull(0))
                        {
                            // Any positive integer in the first column counts as present. For
                            // example 1 gives true and 0 gives false.
                            isExists = (dataReader.GetInt32(0) > 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Query failures propagate to the public method, so neither the create nor the
                // delete is attempted.
                throw ex;
            }

            // Callers rely on this result alone to choose between creating a table, inserting and
            // skipping.
            return isExists;
        }

        /// <summary>
        /// エラーステータス名称情報テーブルから指定言語レコードを削除する
        /// </summary>
        /// <param name="language">言語</param>
        private void ErrorStatusNameInfoDelete(string language)
        {
            try
            {
                // Runs the delete under a scope in the same way the inserts do.
                using (TransactionScope ts = new TransactionScope())
                {
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder deleteErrorStatusNameInfoQuery = new StringBuilder();
                        // Two fragments make up the DELETE statement for the status-name table.
                        deleteErrorStatusNameInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoDelete1)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorStatusNameInfoDelete2);

                        // Language is bound under the same parameter-name entry the inserts use
                        // for language.
                        DbParameter[] deleteErrorStatusNameInfoParameters =
                        {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13, language),
                        };
                        // The affected-row count is ignored, so a language with no rows passes
                        // quietly.
                        this.mDbAccessManager.ExecuteNonQuery(deleteErrorStatusNameInfoQuery.ToString(), deleteErrorStatusNameInfoParameters, errorMailConverterConnection);
                    }
                    // Commits only after the delete command has returned.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // Rethrown to DeleteErrorStatusNameInfo's caller.
                throw ex;
            }
        }

        /// <summary>
        /// エラー情報名称情報テーブルの指定言語レコードを削除する
        /// </summary>
        /// <param name="language">言語</param>
        private void ErrorNameInfoDelete(string language)
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // Same scope and connection pattern as the status-name delete.
                    using (DbConnection errorMailConverterConnection = this.mDbAccessManager.OpenConnection(this.mErrorMailConverterDBFileFullPath))
                    {
                        StringBuilder deleteErrorNameInfoQuery = new StringBuilder();
                        // Uses the Delete3 and Delete4 entries, not Delete1 and Delete2, and that
                        // pairing must be kept.
                        deleteErrorNameInfoQuery
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoDelete3)
                            .AppendLine((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoDelete4);

                        // The language value is bound as a parameter, so it never becomes part of
                        // the SQL text.
                        DbParameter[] deleteErrorNameInfoParameters =
                        {
                            this.mDbAccessManager.CreateDbParameter((string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerErrorMailInfoErrorNameInfoInsert13, language),
                        };
                        this.mDbAccessManager.ExecuteNonQuery(deleteErrorNameInfoQuery.ToString(), deleteErrorNameInfoParameters, errorMailConverterConnection);
                    }
                    // Reached only if the delete returned without throwing.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                // Rethrown unchanged to DeleteErrorNameInfo's caller.
                throw ex;
            }
        }
    }
    #endregion
}
