/*
 * Builds the maintenance tool's two database helpers after checking a key supplied by the caller.
 * ErrorMailInfo works on files under the base directory and OperationMonitorData works under the
 * data directory, each through its own dbAccessManager. When the key check fails, both directories
 * are blanked before the helpers are built, so each helper receives a manager with no source
 * directory.
 */
using System.Data.SQLite;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// オープンDB管理クラス
    /// </summary>
    public class OpenDatabaseManager
    {
        /// <summary>
        /// 稼働状況情報取得クラス
        /// </summary>
        public OperationMonitorData OperationMonitorData { get; private set; }

        /// <summary>
        /// エラーメール情報操作クラス
        /// </summary>
        public ErrorMailInfo ErrorMailInfo { get; private set; }

        /// <summary>
        /// オープンDBの場所設定が有効であることを取得する<br />
        /// 参照先ディレクトリ、保存先ディレクトリが共に設定されているかを確認する
        /// </summary>
        public bool IsSettingDirectory
        {
            get
            {
                // True only when the key check passed and both directories given were non-empty.
                // If a null directory is passed with a valid key, this getter throws.
                return this.mBaseDirectory.Length > 0 && this.mDataDirectory.Length > 0;
            }
        }

        /// <summary>
        /// 参照先ディレクトリ
        /// </summary>
        public string BaseDirectory
        {
            get
            { 
                return this.mBaseDirectory; 
            }
        }

        /// <summary>
        /// 保存先ディレクトリ
        /// </summary>
        public string DataDirectory
        {
            get
            { 
                return this.mDataDirectory; 
            }
        }

        /// <summary>
        /// 参照先ディレクトリ
        /// </summary>
        private string mBaseDirectory = "";

        /// <summary>
        /// 保存先ディレクトリ
        /// </summary>
        private string mDataDirectory = "";

        /// <summary>
        /// OPENDBファイルの格納ファイル名称書式(DataDirectory格納用)
        /// </summary>
        public static readonly string OPEN_DB_FILE_NAME_FORMAT = OperationMonitorData.OPEN_DB_FILE_NAME_FORMAT;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseDirectory">参照ディレクトリ</param>
        /// <param name="dataDirectory">保存先ディレクトリ</param>
        /// <param name="secretKey">キー</param>
        public OpenDatabaseManager(string baseDirectory, string dataDirectory, string secretKey)
        {
            this.mBaseDirectory = baseDirectory;
            this.mDataDirectory = dataDirectory;

            // キーチェック
            var sk = new SKManager();
            // Whether a key is valid depends on the current time, so the same key string can pass
            // now and fail later.
            if (!sk.IsSecretKey(SKType.DatabaseAccess, secretKey))
            {
                this.mBaseDirectory = "";
                this.mDataDirectory = "";
            }

            // The helpers are built even when the key failed. Their managers' open and execute
            // calls then return null or -1 instead of reaching a database.
            var dbAccessMngBase = new dbAccessManager(this.mBaseDirectory);
            this.ErrorMailInfo = new ErrorMailInfo(dbAccessMngBase);
            var dbAccessMngData = new dbAccessManager(this.mDataDirectory);
            this.OperationMonitorData = new OperationMonitorData(dbAccessMngData);
        }
    }
}
