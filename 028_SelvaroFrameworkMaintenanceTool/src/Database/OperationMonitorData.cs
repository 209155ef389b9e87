/*
 * Writes batches of monitor readings into SQLite "open DB" files for one request ID, and reads
 * their header data back. InsertMonitorData first assigns each timestamp to a two-year file window
 * in OpenDBRecordMasterList. It then queues create and insert statements per target file in
 * DBSetModel entries, creates files that do not exist yet together with their metadata tables, and
 * runs each file's statements in its own transaction while raising ProgressUpdate.
 * SetOpenDBBaseData must run before InsertMonitorData, because it stores the metadata lists and
 * creates the window list that later calls grow and that UpdateBlockCount walks afterwards.
 * SetCancel sets a flag that the build loops, the statement loop and InsertMonitorData check
 * between steps.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// オープンDB作成ロジック
    /// </summary>
    public class OperationMonitorData
    {
        #region Event

        /// <summary>
        /// Receives a percentage between the caller's start and end progress values, and the full
        /// path of the database file whose statements are running.
        /// </summary>
        public delegate void OnProgressUpdate(int value, string fileName);
        /// <summary>
        /// Raised only through ProgressSet, and only from SetTransactionData runs that ask for
        /// progress, which here means the data transaction of InsertMonitorData.
        /// </summary>
        public event OnProgressUpdate ProgressUpdate;

        #endregion

        #region Property

        /// <summary>
        /// Set once in the constructor. It supplies the source directory for every file path, plus
        /// the connections, parameters and query execution used by every method here.
        /// </summary>
        private dbAccessManager DBAccessManager { get; set; }
        /// <summary>
        /// Stays set until SetCancel is called again. While true, the statement loop stops before
        /// its next statement and InsertMonitorData returns false at its next check.
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// オープンDBの管理番号リスト
        /// </summary>
        private List<OpenDBRecordMasterModel> OpenDBRecordMasterList { get; set; }

        /// <summary>
        /// オープンDB基本情報
        /// </summary>
        private OperationMonitorDataInfoModel OperationMonitorDataInfo { get; set; }

        /// <summary>
        /// 装置/ブロック情報
        /// </summary>
        private List<OperationMonitorUnitInfoModel> OperationMonitorUnitInfoList { get; set; }

        /// <summary>
        /// 監視項目マスタ
        /// </summary>
        private List<OperationMonitorDataNameInfoModel> OperationMonitorDataNameInfoList { get; set; }

        /// <summary>
        /// 画面表示パターン情報
        /// </summary>
        private List<OperationMonitorDispPatternInfoModel> OperationMonitorDispPatternInfoList { get; set; }

        /// <summary>
        /// ユニット属性コード情報
        /// </summary>
        private List<UnitAttributeInfoModel> UnitAttributeInfoList { get; set; }

        #endregion

        #region 定数
        /// <summary>
        /// Used in two ways: formatted with the request ID and a file index to build one file name,
        /// and with its DEF part replaced by a wildcard to list every file of a request.
        /// </summary>
        public static readonly string OPEN_DB_FILE_NAME_FORMAT = Constants.OpenDB.S02.MtOpenData.FILE_NAME_FORMAT;
        /// <summary>
        /// 4294967296 bytes is 2^32 bytes, the base from which the split threshold is derived.
        /// </summary>
        private const long MAX_FILE_SIZE = 4294967296; // 4GB
        /// <summary>
        /// 4294967296 × 0.9 = 3865470566.4, which is truncated to 3865470566 bytes. A file at or
        /// above that size is skipped in favour of the next index.
        /// </summary>
        private const double FILE_SIZE_RATE = 0.9; // ファイル分割をする容量の割合
        /// <summary>
        /// A window starting at time T holds timestamps from T up to T plus two years minus one
        /// second. A timestamp at T plus exactly two years opens a new window.
        /// </summary>
        private const int DIVIDE_YEARS = 2; // オープンDBを分割する年数
        #endregion

        #region Method
        // ---- public ----

        // コンストラクタ
        internal OperationMonitorData(dbAccessManager dbIFLog)
        {
            // The helper is kept for the object's lifetime; no method here replaces it.
            DBAccessManager = dbIFLog;
        }

        // キャンセル処理
        public void SetCancel(bool isCancel)
        {
            // Passing false clears a previous cancel, so the same instance can be used for another
            // run.
            IsCancel = isCancel;
        }


        // オープンDB書込みの基本情報をセットする
        public void SetOpenDBBaseData(OperationMonitorDataInfoModel operationMonitorDataInfo,
                                     List<OperationMonitorUnitInfoModel> operationMonitorUnitInfoList,
                                     List<OperationMonitorDataNameInfoModel> operationMonitorDataNameInfoList,
                                     List<OperationMonitorDispPatternInfoModel> operationMonitorDispPatternInfoList,
                                     List<UnitAttributeInfoModel> unitAttributeInfoList)
        {
            OperationMonitorDataInfo = operationMonitorDataInfo;
            OperationMonitorUnitInfoList = operationMonitorUnitInfoList;
            OperationMonitorDataNameInfoList = operationMonitorDataNameInfoList;
            OperationMonitorDispPatternInfoList = operationMonitorDispPatternInfoList;
            UnitAttributeInfoList = unitAttributeInfoList;
            // Starting a fresh list here means window tracking begins again for each base-data
            // set. Until this runs the list is null, so OpenDBFileControl, SetMetaDataSQLString
            // and UpdateBlockCount depend on this call coming first.
            OpenDBRecordMasterList = new List<OpenDBRecordMasterModel>();
        }

        // DBファイルのフルファイルパスリストを取得する
        public string[] GetOpenDBFilePathList(string requestID)
        {
            // The wildcard replaces only the DEF part of the name format, and the request ID is
            // then formatted in. The result matches every indexed file of that request in the
            // source directory, without subfolders, and full paths are returned.
            return Directory.GetFiles(DBAccessManager.SourceDirectory, string.Format(OPEN_DB_FILE_NAME_FORMAT.Replace(Constants.OpenDB.S02.MtOpenData.DEF, Constants.CommRegexPattern.c__ALLWILD), requestID), SearchOption.TopDirectoryOnly);
        }

        // SQLリストからトランザクション実行する
        private bool SetTransactionData(List<DBSetModel> dbSetList, out int insertDataCount, bool isUpdateProgress = false, int startProgressRate = 0, int endProgressRate = 100)
        {
            // 正常終了したかどうか
            bool isRes = true;

            // 登録されたレコードの総数
            insertDataCount = 0;

            // 進行状況割合の計算用
            int totalSQLCount = 0;
            // Counts statements over all files, not per file, so one progress scale spans the
            // whole list.
            int processingCount = 0;
            // Sums the statement counts first so the percentage can be worked out as statements
            // complete. With no statements the inner loop never runs, so the division is never
            // reached.
            foreach (DBSetModel dbSetModel in dbSetList)
            {
                // A file with an empty SQL list adds nothing here, but it still gets a connection
                // and an empty committed transaction below.
                totalSQLCount += dbSetModel.SQLList.Count;
            }

            // 前回発行したprogressRateを保存し、同じ値の時は発行しないようにする
            int previousParsedProgressRate = 0;

            // Each DBSetModel is one database file. Files are processed in list order, each on its
            // own connection and transaction, so files committed earlier stay committed if a later
            // file fails or is cancelled.
            foreach (DBSetModel dbSetModel in dbSetList)
            {
                using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbSetModel.DBFileName))
                {
                    // Everything queued for one file, create statements included, succeeds or
                    // fails as a unit.
                    using (DbTransaction tran = conMonitorData.BeginTransaction())
                    {
                        try
                        {
                            foreach (DBSetModel.SQLParameterModel sqlParameter in dbSetModel.SQLList)
                            {
                                // The cancel check comes before each statement. Returning here
                                // leaves the using blocks without Commit, so the disposed
                                // transaction discards this file's pending statements.
                                if (IsCancel)
                                {
                                    return false;
                                }
                                // The insertDataCount total counts only statements that report
                                // rows. Create statements and other zero or negative results do
                                // not change it.
                                int c = DBAccessManager.ExecuteNonQuery(sqlParameter.SQL, sqlParameter.DbParameter, conMonitorData);
                                if (0 < c)
                                {
                                    insertDataCount = insertDataCount + c;
                                }
                                processingCount++;

                                if (isUpdateProgress)
                                {
                                    // Maps completed statements onto the caller's range and
                                    // truncates. For example, with start 20, end 80 and 50 of 200
                                    // statements done: 50/200 = 0.25, 0.25 × 60 = 15, and 15 + 20
                                    // = 35.
                                    int progressRate = (int)(((double)processingCount / (double)totalSQLCount) * (endProgressRate - startProgressRate)) + startProgressRate;
                                    // パーセント変化なしの場合は表示を更新しない
                                    if (previousParsedProgressRate != progressRate)
                                    {
                                        // Raised only when the whole percentage changes, so
                                        // thousands of statements do not flood listeners. Because
                                        // the previous value starts at 0, a computed 0 is never
                                        // reported.
                                        ProgressSet(progressRate, dbSetModel.DBFileName);
                                        previousParsedProgressRate = progressRate;
                                    }
                                }
                            }
                            // Reached only after every statement for this file ran without a
                            // cancel or an exception.
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // The exception is rethrown after this, so callers see it. Leaving the
                            // using blocks disposes the uncommitted transaction for this file.
                            isRes = false;
                            throw;
                        }
                    }
                }
            }
            // Returns true when every file's transaction committed; the cancel and exception paths
            // leave earlier.
            return isRes;
        }

        // 監視データをオープンDBへ挿入する
        public bool InsertMonitorData(string requestID,
                         MonitorDateTimeInfoModel[] monitorDateTimeInfo,
                         int[] addressList,
                         List<OperationMonitorDataModel> operationMonitorDataList,
                         OperationMonitorDataInfoModel operationMonitorDataInfoList,
                         int startProgress, int endProgress)
        {
            // オープンDBの分割をする
            string strCurrentUseOpenDbMainPath = OpenDBFileControl(requestID, monitorDateTimeInfo);

            // The path above is the file used after the last timestamp was placed. Both SQL
            // builders below use only that path, so the list ends up with one entry for it.
            List<DBSetModel> dbSetList = new List<DBSetModel>();

            // 年月日時分秒書き込みするテーブルのDB SQLを作成する
            SetDateTimeSQLString(requestID, strCurrentUseOpenDbMainPath, monitorDateTimeInfo, ref dbSetList);

            // At this point statements are only queued; nothing has been written yet.
            if (IsCancel)
            {
                return false;
            }

            // データ取り込みのSQL情報を作る
            SetMonitorDataSQLString(requestID, strCurrentUseOpenDbMainPath, addressList, operationMonitorDataList, ref dbSetList);

            // Checked again after the data statements are built, which can be a long loop over
            // many addresses.
            if (IsCancel)
            {
                return false;
            }

            // メタ情報取り込みのSQLを作る
            foreach (DBSetModel dbSetModel in dbSetList)
            {
                // Metadata is written only when the file does not exist yet. It is created empty,
                // and SetMetaDataSQLString fills its metadata tables in a separate transaction
                // before the data transaction below runs. The result of that call is not checked
                // here.
                if (!File.Exists(dbSetModel.DBFileName))
                {
                    // 指定されたファイルパスのファイルがない場合には、新規にSQLiteデータベースファイルを作成します。
                    SQLiteConnection.CreateFile(dbSetModel.DBFileName);

                    // 新規ファイルの場合はSQL挿入処理を行う
                    SetMetaDataSQLString(requestID, dbSetModel.DBFileName);
                }
            }

            // トランザクション内でデータ処理の実行
            int insertDataCount = 0;
            // This is the only run that reports progress, and it uses the caller's start and end
            // values. The inserted-row count is read but not returned.
            bool isCommit = SetTransactionData(dbSetList, out insertDataCount, true, startProgress, endProgress);

            // A cancel set during or after the transaction makes the result false, even when the
            // file's statements were already committed.
            if (IsCancel)
            {
                return false;
            }

            return isCommit;
        }

        // 書込んだオープンDBファイルごとに基本情報を更新する
        public void UpdateBlockCount(string requestID, int cycleInterval)
        {
            // Walks every window recorded since the last SetOpenDBBaseData. Each window's file is
            // read and then updated on its own connection.
            foreach (OpenDBRecordMasterModel omrm in OpenDBRecordMasterList)
            {
                // These defaults are what gets written when the query below returns no row or a
                // null first column.
                DateTime devMon = DateTime.MinValue;
                int devMta = 0;
                // キーフィールドの値取得
                GetDevMon(omrm.OpenDBFilePath, requestID, ref devMon, ref devMta);

                // 取得した値で基本情報を更新する
                UpdateOpenDBRecordMasterModelRecordCount(omrm.OpenDBFilePath, requestID, devMta, cycleInterval, devMon);
            }
        }

        // 監視項目マスタと表示データから、指定アドレスの監視データを作成する
        public OperationMonitorDataModel GetOperationMonitorDataNameInfo(int address, int recordNo, List<DispTableItemModel> dispTableItemList)
        {
            // 監視項目マスタをもとに表示用のデータを取得する
            OperationMonitorDataModel omnm = new OperationMonitorDataModel();
            // The record number is copied unchanged. Later it becomes the record value in the
            // INSERT text built by CreateOperationMonitorDataInfoText.
            omnm.Address = address;
            omnm.RecordNo = recordNo;
            omnm.Item = new List<OperationMonitorDataModel.DataElement>();
            // Keeps only master entries for this address, in master-list order. Each produces one
            // element whose No is the column name. An address with no entries yields an empty Item
            // list.
            foreach (OperationMonitorDataNameInfoModel oppni in OperationMonitorDataNameInfoList.FindAll(rec => rec.Address == address).ToArray())
            {
                OperationMonitorDataModel.DataElement de = new OperationMonitorDataModel.DataElement();
                de.No = oppni.ColName;
                // The value stays null when the display slot is null or its text is empty. Later a
                // null value is written as the CSV_05 text instead of a number.
                de.ItemValue = null;
                // DispPosIndex is truncated to int and used directly as a list index. An index
                // outside dispTableItemList throws instead of being skipped.
                DispTableItemModel di = dispTableItemList[(int)oppni.DispPosIndex];
                if (di != null)
                {
                    string itemValue = di.ItemValue;

                    // Only non-empty text is cleaned with the element-value pattern and parsed.
                    if (string.IsNullOrEmpty(itemValue) == false)
                    {
                        // 全ての記号とスペース、改行を削除する
                        itemValue = Regex.Replace(itemValue, Constants.CommRegexPattern.c__ELEMENT_VALUE, "", RegexOptions.IgnoreCase | RegexOptions.ECMAScript);

                        // 値はfloat型とする。変換できないときは0を代入
                        if (float.TryParse(itemValue, out float value))
                        {
                            // The float is parsed with the current culture's number rules.
                            de.ItemValue = value;
                        }
                        else
                        {
                            // Text that cannot be parsed becomes 0 rather than null, so it is
                            // stored as a number, not as the CSV_05 placeholder.
                            de.ItemValue = (float?)0;
                        }
                    }
                }
                // Every matching master entry adds exactly one element, even when its display slot
                // is missing.
                omnm.Item.Add(de);
            }
            return omnm;
        }

        // openDBからオープンDB基本情報を取得する
        public OperationMonitorDataInfoModel GetOperationMonitorDataInfo(string dbFilePath)
        {
            // オープンDB基本情報を取得する
            return CreateOperationMonitorDataInfo(dbFilePath);
        }
        #endregion

        #region SQL文作成

        /// <summary>
        /// メタ情報をオープンDBへ書込む
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private bool SetMetaDataSQLString(string requestID, string dbFileName)
        {
            // 書込み対象のDBリスト
            List<DBSetModel> updDbSetList = new List<DBSetModel>();

            // Called only for files that InsertMonitorData has just created. The returned value
            // tells whether the metadata transaction committed.
            bool isRes;

            var oldDbSetModel = new DBSetModel();
            oldDbSetModel.DBFileName = dbFileName;
            // Table names are read before anything runs, and the Rewriting methods use this list
            // to decide which create statements to queue.
            oldDbSetModel.TableNameList = DbTableNameList(dbFileName);
            oldDbSetModel.SQLList = new List<DBSetModel.SQLParameterModel>();

            // 既存テーブルの処理
            CreateItemInfo(dbFileName, requestID);

            // オープンDB基本情報テーブルに追加する情報を作成
            OpenDBRecordMasterModel omm = OpenDBRecordMasterList.Find(rec => rec.OpenDBFilePath == dbFileName);
            // The window is looked up by exact path string. If no window has this path, no
            // metadata is written and false is returned, after the per-table statements of
            // CreateItemInfo have already run.
            if (omm is null)
            {
                return false;
            }
            // Writes this file's window end into the shared info object, so each file's info row
            // gets its own end time. The shared object keeps the last value written.
            OperationMonitorDataInfo.EndDateTime = omm.EndDateTime;

            // The metadata statements go in a fixed order: info, unit, item name, display pattern,
            // then unit attribute. Each group is preceded by its create statement when that table
            // is missing.
            oldDbSetModel.SQLList.AddRange(RewritingDataOPenDBInfoSQLString(dbFileName, OperationMonitorDataInfo, oldDbSetModel.TableNameList));
            oldDbSetModel.SQLList.AddRange(RewritingDataOpenDBUnitInfoSQLString(dbFileName, OperationMonitorUnitInfoList, oldDbSetModel.TableNameList));
            oldDbSetModel.SQLList.AddRange(RewritingDataOPenDBItemNameInfoSQLString(dbFileName, OperationMonitorDataNameInfoList, oldDbSetModel.TableNameList));
            oldDbSetModel.SQLList.AddRange(RewritingDataOpenDBDispPatternInfoSQLString(dbFileName, OperationMonitorDispPatternInfoList, oldDbSetModel.TableNameList));
            oldDbSetModel.SQLList.AddRange(RewritingDataOpenDBUnitAttributeSQLString(dbFileName, UnitAttributeInfoList, oldDbSetModel.TableNameList));


            updDbSetList.Add(oldDbSetModel);

            // トランザクション内でデータ処理の実行
            int insertDataCount = 0;
            // Runs as its own one-file transaction without progress events, so it commits before
            // the data transaction starts.
            isRes = SetTransactionData(updDbSetList, out insertDataCount);

            return isRes;
        }
        /// <summary>
        /// オープンDB基本情報テーブル書込SQL文を取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="operationMonitorDataInfo"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        private List<DBSetModel.SQLParameterModel> RewritingDataOPenDBInfoSQLString(string dbFileName, OperationMonitorDataInfoModel operationMonitorDataInfo, List<string> tableNames)
        {

            // List.Find returns null when the name is absent, and IsNullOrEmpty then selects the
            // create statement.
            List<DBSetModel.SQLParameterModel> results = new List<DBSetModel.SQLParameterModel>();
            // TB_OPENDB_INFOテーブルがなければ作成するSQL
            if (string.IsNullOrEmpty(tableNames.Find(rec => rec == Constants.OpenDB.S01.CbOpendbInfo.TABLE_NAME)))
            {
                DBSetModel.SQLParameterModel dbSQL = CreateTbOpendbInfoSQLString(dbFileName);
                results.Add(dbSQL);
            }

            // Exactly one info row insert is queued each time, whether the table was created or
            // not.
            DBSetModel.SQLParameterModel sqlParam = InsertTbOpendbInfoSqlString(dbFileName, operationMonitorDataInfo);
            results.Add(sqlParam);
            return results;
        }
        /// <summary>
        /// オープンDB基本情報テーブルを作るのSQL文を取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbOpendbInfoSQLString(string dbFileName)
        {
            // The statement is the constant fragments joined one per line, with no parameters.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_04);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_05);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_07);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_12);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_13);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_14);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_29);

            // An empty array rather than null is stored, because SetTransactionData passes the
            // parameters straight to ExecuteNonQuery.
            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }
        /// <summary>
        /// オープンDB基本情報テーブルへの挿入するSQL文を作る
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="operationMonitorDataInfo"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel InsertTbOpendbInfoSqlString(string dbFileName, OperationMonitorDataInfoModel operationMonitorDataInfo)
        {
            StringBuilder sbSQL = new StringBuilder();

            // The fragments are joined line by line into one statement whose named parameters are
            // bound below.
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_15);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_16);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_17);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_18);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_19);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_20);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_21);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_22);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_23);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_24);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_25);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_26);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_27);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_28);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_30);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_31);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_32);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_33);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_34);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_35);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_36);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_37);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_38);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_39);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_40);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_41);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_42);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_43);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_44);
            sbSQL.AppendLine(Constants.OpenDB.S01.CbOpendbInfo.SQL_30);

            // Thirteen named parameters are bound. The drawing-data count is always 0 here, and
            // the end time is the window end copied in by SetMetaDataSQLString.
            DbParameter[] param = new DbParameter[]
            {
                // パラメータ。

                // 開始日時
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_START_DATETIME, operationMonitorDataInfo.StartDateTime),
                //終了日時
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_END_DATETIME, operationMonitorDataInfo.EndDateTime),
                // 取込み装置数
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_FAC_CNT, operationMonitorDataInfo.UnitCount),
                // 取込みブロック数
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_ITEM_CNT, operationMonitorDataInfo.BlockCount),
                // 図面取込みデータ数
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_PTN_CNT, 0),
                // サイクル取込み間隔
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_CYCLE_INT, operationMonitorDataInfo.CycleInterval),
                // リクエストID
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_REQUEST_ID, operationMonitorDataInfo.RequestID),
                // モニタ名
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_MON_NAME, operationMonitorDataInfo.MonitorName),
                // メールアドレス
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_G50MAIL_FROM, operationMonitorDataInfo.G50MailFrom),
                // コメント
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_COMMENT, operationMonitorDataInfo.Comment),
                // エリア名
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_AREA_NAME, operationMonitorDataInfo.AreaName),
                // 客先名
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_CUSTOMER_NAME, operationMonitorDataInfo.CustomerName),
                // システム名
                DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_SYSTEM_NAME, operationMonitorDataInfo.SystemName)
            };


            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        /// <summary>
        /// 装置/ブロック情報書込みのSQL文を取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="operationMonitorUnitInfoList"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        private List<DBSetModel.SQLParameterModel> RewritingDataOpenDBUnitInfoSQLString(string dbFileName, List<OperationMonitorUnitInfoModel> operationMonitorUnitInfoList, List<string> tableNames)
        {
            // The create statement, if needed, comes first so the inserts after it find the table
            // inside the same transaction.
            List<DBSetModel.SQLParameterModel> sps = new List<DBSetModel.SQLParameterModel>();
            // TB_UNIT_INFOテーブルがなければ、作成するSQL
            if (string.IsNullOrEmpty(tableNames.Find(rec => rec == Constants.OpenDB.S02.CbItemInfo.TABLE_NAME)))
            {
                DBSetModel.SQLParameterModel sqlParam = CreateTbUnitInfoSQLString(dbFileName);
                sps.Add(sqlParam);
            }

            // 管理装置の数分SQLの情報を作成する
            foreach (OperationMonitorUnitInfoModel oomui in operationMonitorUnitInfoList)
            {
                // One insert per unit in list order. An empty list queues only the possible create
                // statement.
                sps.Add(SetMonitorUnitInfoSQLString(dbFileName, oomui));
            }

            return sps;
        }
        /// <summary>
        /// 装置/ブロック情報書込テーブル作成SQL文
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbUnitInfoSQLString(string dbFileName)
        {
            // 装置/ブロック情報書込テーブル
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_04);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_05);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_07);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_12);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_13);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_14);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_15);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_16);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_17);

            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }
        /// <summary>
        /// 装置/ブロック情報書込みのSQL文
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="omuim"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel SetMonitorUnitInfoSQLString(string dbFileName, OperationMonitorUnitInfoModel omuim)
        {
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_21);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_22);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_23);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_24);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_25);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_26);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_27);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_28);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_29);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_30);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_31);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_32);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_33);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_34);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_35);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_36);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_37);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_38);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_39);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_40);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_41);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_42);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_43);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_44);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_45);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_46);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_47);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_48);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_49);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_50);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_51);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_52);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_53);
            sbSQL.AppendLine(Constants.OpenDB.S02.CbItemInfo.SQL_37);

            // Fifteen parameters, one per unit field, each bound under its column constant.
            DbParameter[] param = new DbParameter[]
            {
                      // アドレス
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_ADDRESS, omuim.Address),
                      // 属性コード
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_A_CODE, omuim.AttributeCode),
                      // 機種コード
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_K_CODE, omuim.KisyuCode),
                      // 場所コード
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_P_CODE, omuim.PlaceCode),
                      // M-SPEC
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_M_SPEC, omuim.MSpec),
                      // 処理種別コード
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_T_CODE, omuim.TypeCode),
                      // 容量
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_CAPACITY, omuim.Capacity),
                      // グループNo
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_GROUP_NO, omuim.GroupNo),
                      //  ブランチNo
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_BRANCH_NO, omuim.BranchNo),
                      // フレーム数
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_FRAME_CNT, omuim.FrameCount),
                      // バージョン
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_VERSION, omuim.Version),
                      //  サブバージョン
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_SUB_VERSION, omuim.SubVersion),
                      // サブ番号
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_SUB_NUMBER, omuim.SubNumber),
                      // 種別名
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_TYPE_NAME, omuim.TypeName),
                      //  接続情報
                      DBAccessManager.CreateParameter(Constants.OpenDB.S02.CbItemInfo.FACILITY_CONNECT_INFO, omuim.ConnectInfo)
            };

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        /// <summary>
        /// 監視項目名テーブルを作成するSQLを作成する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbItemNameInfoSQLString(string dbFileName)
        {
            // 監視項目名テーブル
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_04);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_05);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_07);

            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }
        /// <summary>
        /// 監視項目名テーブルへ書込みするSQL文を取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="operationMonitorDataNameInfoList"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        private List<DBSetModel.SQLParameterModel> RewritingDataOPenDBItemNameInfoSQLString(string dbFileName, List<OperationMonitorDataNameInfoModel> operationMonitorDataNameInfoList, List<string> tableNames)
        {
            // The create-then-insert layout is the same as for the info and unit tables.
            List<DBSetModel.SQLParameterModel> results = new List<DBSetModel.SQLParameterModel>();

            // TB_ITEM_NAME_INFOテーブルがなければ、作成するSQL
            if (string.IsNullOrEmpty(tableNames.Find(rec => rec == Constants.OpenDB.S03.CbItemName.TABLE_NAME)))
            {
                DBSetModel.SQLParameterModel sqlParam = CreateTbItemNameInfoSQLString(dbFileName);
                results.Add(sqlParam);
            }
            // 監視項目マスタに登録されているブロックの情報の数分
            foreach (OperationMonitorDataNameInfoModel oppnim in operationMonitorDataNameInfoList)
            {
                // One row per master entry, for all addresses, not only the ones present in the
                // current data.
                results.Add(SetDataOpenDBItemNameInfoSQLString(dbFileName, oppnim));
            }

            return results;
        }
        /// <summary>
        /// 監視項目名テーブル書込みのSQLを作る
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="oppnim"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel SetDataOpenDBItemNameInfoSQLString(string dbFileName, OperationMonitorDataNameInfoModel oppnim)
        {
            // 監視項目名テーブル
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_12);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_13);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_14);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_15);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_16);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_17);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_18);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_19);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_20);
            sbSQL.AppendLine(Constants.OpenDB.S03.CbItemName.SQL_14);

            // DispPosIndex is stored alongside the display index. It is the same value
            // GetOperationMonitorDataNameInfo uses to pick an entry from the display list.
            DbParameter[] param = new DbParameter[]
            {
                // 引数
                // アドレス
                DBAccessManager.CreateParameter(Constants.OpenDB.S03.CbItemName.COL_ADDRESS, oppnim.Address),
                // 項目名
                DBAccessManager.CreateParameter(Constants.OpenDB.S03.CbItemName.COL_KOMOKU_NAME, oppnim.ItemName),
                // index
                DBAccessManager.CreateParameter(Constants.OpenDB.S03.CbItemName.COL_INDEX_DISP_DATA, oppnim.DispPosIndex),
                // インデックス
                DBAccessManager.CreateParameter(Constants.OpenDB.S03.CbItemName.COL_INDEX_DISP, oppnim.DispIndex),
                // カラム名
                DBAccessManager.CreateParameter(Constants.OpenDB.S03.CbItemName.COL_COL_NAME, oppnim.ColName)
            };

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        /// <summary>
        /// 画面表示パターンテーブルへ書込みする
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="oppdim"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        private List<DBSetModel.SQLParameterModel> RewritingDataOpenDBDispPatternInfoSQLString(string dbFileName, List<OperationMonitorDispPatternInfoModel> oppdim, List<string> tableNames)
        {
            // The check and ordering are the same as for the other metadata tables.
            List<DBSetModel.SQLParameterModel> results = new List<DBSetModel.SQLParameterModel>();

            // TB_DISP_PATTERN_INFOテーブルがなければ、作成するSQL
            if (string.IsNullOrEmpty(tableNames.Find(rec => rec == Constants.OpenDB.S04.CbDispPattern.TABLE_NAME)))
            {
                DBSetModel.SQLParameterModel sqlParam = CreateTbDispPattenInfoSQLString(dbFileName);
                results.Add(sqlParam);
            }
            // 画面表示パターンの数分
            foreach (OperationMonitorDispPatternInfoModel oppdi in oppdim)
            {
                // One insert per display pattern in list order.
                results.Add(SetDispPattenInfoSQLString(dbFileName, oppdi));
            }
            return results;
        }
        /// <summary>
        /// 画面表示パターンテーブルを作成するSQL文を作る
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbDispPattenInfoSQLString(string dbFileName)
        {
            // 画面表示パターンテーブル
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_04);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_10);

            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        private DBSetModel.SQLParameterModel SetDispPattenInfoSQLString(string dbFileName, OperationMonitorDispPatternInfoModel oppdim)
        {
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_07);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_12);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_13);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_14);
            sbSQL.AppendLine(Constants.OpenDB.S04.CbDispPattern.SQL_10);

            // Three parameters: the pattern index, its label and its value.
            DbParameter[] param = new DbParameter[]
            {
                // インデックス
                DBAccessManager.CreateParameter(Constants.OpenDB.S04.CbDispPattern.COL_DISP_INDEX, oppdim.DispPattern),
                DBAccessManager.CreateParameter(Constants.OpenDB.S04.CbDispPattern.COL_DISP_PATTERN_LABEL, oppdim.PatternName),
                DBAccessManager.CreateParameter(Constants.OpenDB.S04.CbDispPattern.COL_DISP_PATTERN, oppdim.PatternValue)
            };

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        /// <summary>
        /// ユニット属性テーブルへ書込みするSQLを作る
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="uaim"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        private List<DBSetModel.SQLParameterModel> RewritingDataOpenDBUnitAttributeSQLString(string dbFileName, List<UnitAttributeInfoModel> uaim, List<string> tableNames)
        {
            // Unit attribute rows follow the same create-if-missing rule.
            List<DBSetModel.SQLParameterModel> results = new List<DBSetModel.SQLParameterModel>();

            // TB_UNIT_ATTRIBUTE_INFOテーブルがなければ、作成するSQL
            if (string.IsNullOrEmpty(tableNames.Find(rec => rec == Constants.OpenDB.S05.CbUnitAttr.TABLE_NAME)))
            {
                DBSetModel.SQLParameterModel sqlParam = CreateTbUnitAttribeInfoSQLString(dbFileName);
                results.Add(sqlParam);
            }
            // One insert per attribute entry; an empty list adds no inserts.
            foreach (UnitAttributeInfoModel uai in uaim)
            {

                results.Add(SetUnitAttributeInfoSQLString(dbFileName, uai));
            }

            return results;

        }
        /// <summary>
        /// ユニット属性書込みのテーブルを作成するSQLを作成する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbUnitAttribeInfoSQLString(string dbFileName)
        {
            // ユニット属性テーブル
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_04);

            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }
        /// <summary>
        /// ユニット属性テーブルのSQLを作る
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="uai"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel SetUnitAttributeInfoSQLString(string dbFileName, UnitAttributeInfoModel uai)
        {
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_05);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_07);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S05.CbUnitAttr.SQL_08);

            // Two parameters: the attribute code and the attribute name.
            DbParameter[] param = new DbParameter[]
            {
                // 属性コード
                DBAccessManager.CreateParameter(Constants.OpenDB.S05.CbUnitAttr.COL_A_CODE, uai.AttributeCode),
                // 属性名
                DBAccessManager.CreateParameter(Constants.OpenDB.S05.CbUnitAttr.COL_A_NAME, uai.AttributeName)
            };

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;

        }

        /// <summary>
        /// 年月日時分書込みテーブルを作成するのSQLを取得
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbDevMonSQLString(string dbFileName)
        {
            StringBuilder sbSQL = new StringBuilder();
            // SQL_01 must stay the first fragment, because CreateOpenDBMasterInfo recognises an
            // already queued create statement by checking that its text starts with SQL_01.
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_01);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_02);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_03);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_04);
            DbParameter[] param = new DbParameter[0];

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;
            return sqlParam;
        }

        /// <summary>
        /// 年月日時分書込みのSQLを作る
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="dbFileName"></param>
        /// <param name="monitorDateTimes"></param>
        /// <param name="dbSetList"></param>
        private void SetDateTimeSQLString(string requestID, string dbFileName, MonitorDateTimeInfoModel[] monitorDateTimes, ref List<DBSetModel> dbSetList)
        {
            // 年月日時分のデータ挿入
            bool addNewDBFile = true;

            // The flag starts true so the first timestamp checks whether the date/time table
            // exists. The inner overload clears it once no further check is needed.
            foreach (MonitorDateTimeInfoModel md in monitorDateTimes)
            {
                // A cancel leaves the statements queued so far in the list. InsertMonitorData then
                // sees the flag and returns before any run.
                if (IsCancel)
                {
                    return;
                }
                // Each timestamp adds one insert to the set for dbFileName, after any create
                // statement.
                SetDateTimeSQLString(requestID, md, dbFileName, ref addNewDBFile, ref dbSetList);
            }
        }

        /// <summary>
        /// 年月日時分書込みテーブルのSQLを作る
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="monitorDateTime"></param>
        /// <param name="dbPath"></param>
        /// <param name="addNewDBFile"></param>
        /// <param name="dbSetList"></param>
        private void SetDateTimeSQLString(string requestID, MonitorDateTimeInfoModel monitorDateTime, string dbPath, ref bool addNewDBFile, ref List<DBSetModel> dbSetList)
        {
            // 年月日時分書込みテーブルに追加する情報

            // 書き込み処理をするDB名を決定する
            DBSetModel dbSetModel = GetDBSetModel(dbPath, ref dbSetList, ref addNewDBFile);

            // ---- 新規ファイルを作成した際に必要となるSQLの作成 ----
            if (addNewDBFile)
            {
                // 年月日時分書込みテーブルの作成SQLを追加できなければ、以降は確認しない
                if (!CreateOpenDBMasterInfo(dbPath, ref dbSetModel))
                {
                    // For a new file with the table missing: the first timestamp queues the create
                    // and keeps the flag true, the second finds it queued and clears the flag, and
                    // later timestamps skip the check. If the table already exists, the first
                    // timestamp clears the flag.
                    addNewDBFile = false;
                }
            }
            // One insert per timestamp, with the date/time and record number bound as parameters.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_05);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_06);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_07);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_08);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_09);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_10);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_11);
            sbSQL.AppendLine(Constants.OpenDB.S06.CbDevMon.SQL_08);

            // INSERT文のパラメータ
            DbParameter[] param = new DbParameter[]{
                DBAccessManager.CreateParameter(Constants.OpenDB.S06.CbDevMon.COL_DATE_TIME, monitorDateTime.MonDateTime),
                DBAccessManager.CreateParameter(Constants.OpenDB.S06.CbDevMon.COL_RECORD_NO, monitorDateTime.RecordNo)};

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = sbSQL.ToString();
            sqlParam.DbParameter = param;

            // Appending after any create statement keeps the table creation ahead of its inserts
            // in the transaction.
            dbSetModel.SQLList.Add(sqlParam);
        }

        /// <summary>
        /// 年月日時分書込みテーブルがなければ、作成するSQLを追加する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dbSetModel"></param>
        /// <returns></returns>
        private bool CreateOpenDBMasterInfo(string dbPath, ref DBSetModel dbSetModel)
        {
            // DB内のテーブル名取得する
            dbSetModel.TableNameList = DbTableNameList(dbPath);

            // 年月日時分書込テーブルが既にあれば作成しない
            if (!string.IsNullOrEmpty(dbSetModel.TableNameList.Find(rec => rec == Constants.OpenDB.S06.CbDevMon.TABLE_NAME)))
            {
                // The table names are read from the file on every call, so an existing table means
                // no create statement is needed.
                return false;
            }

            // 作成SQLが既にある場合はSQLは作成しない
            if (dbSetModel.SQLList.Find(rec => rec.SQL.StartsWith(Constants.OpenDB.S06.CbDevMon.SQL_01)) != null)
            {
                // Guards against a second create for the same file within one build, since the
                // file on disk does not have the table until the transaction runs.
                return false;
            }

            // 年月日時分書込テーブル作成のSQLを取得
            DBSetModel.SQLParameterModel sqlParam = CreateTbDevMonSQLString(dbPath);
            // Returning true keeps the caller's flag set, so the next timestamp checks again and
            // clears it through the duplicate guard.
            dbSetModel.SQLList.Add(sqlParam);

            return true;
        }

        /// <summary>
        /// 監視データ書込みのSQLを作る
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="dbFileName"></param>
        /// <param name="addressList"></param>
        /// <param name="omdm"></param>
        /// <param name="dbSetList"></param>
        private void SetMonitorDataSQLString(string requestID, string dbFileName, int[] addressList, List<OperationMonitorDataModel> omdm, ref List<DBSetModel> dbSetList)
        {
            // テーブル作成の確認をするかどうか
            bool isTrans = true;


            // 監視データごとのSQL
            foreach (OperationMonitorDataModel omdmi in omdm)
            {
                // Each address gets its own data table, whose name is made by formatting the
                // address into TABLE_NAME_ADDRRESS.
                string tableName = string.Format(Constants.OpenDB.S06.CbDevMon.TABLE_NAME_ADDRRESS, omdmi.Address);
                // The flag is set again for every address, so each address whose table is missing
                // gets a create statement.
                isTrans = true;
                // Models for the same address share a table. Only the first of them can queue its
                // create statement, because of the duplicate check.
                SetMonitorDataSQLString(requestID, dbFileName, tableName, omdmi, ref isTrans, ref dbSetList);
            }
        }
        #endregion

        #region 共通処理

        /// <summary>
        /// オープンDBの分割終了日時を取得する
        /// </summary>
        /// <param name="ommIndex"></param>
        /// <returns></returns>
        private DateTime GetOpenDbEndDateTime(int ommIndex)
        {
            // Returns start plus two years, one second after the stored EndDateTime, so the >=
            // test means "past this window's end".
            return OpenDBRecordMasterList[ommIndex].StartDateTime.AddYears(DIVIDE_YEARS);
        }

        /// <summary>
        /// 取込み日時からオープンDBの分割を管理し、書込み先のファイルパスを取得する
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="monitorDateTimeInfo"></param>
        /// <returns></returns>
        private string OpenDBFileControl(string requestID, MonitorDateTimeInfoModel[] monitorDateTimeInfo)
        {
            List<MonitorDateTimeInfoModel> mts = new List<MonitorDateTimeInfoModel>();
            // The loop below works on this copy, in the order the caller gave.
            mts.AddRange(monitorDateTimeInfo);
            // 1回目の保存
            // 分割されることがなければ、このPathのまま保存する。
            int tmp = OpenDBRecordMasterList.Count <= 0 ? 0 : OpenDBRecordMasterList.Count - 1;
            // The variable tmp is the index of the last known window, or 0 when none exist yet. It
            // also serves as the window index within the loop.
            string currentUseOpenDBPath = CreateOpenDBMainPath(requestID, tmp);

            foreach (MonitorDateTimeInfoModel mdim in mts)
            {
                // The first timestamp ever seen opens window 0 at that time, bound to the path
                // computed above.
                if (OpenDBRecordMasterList.Count <= 0)
                {
                    OpenDBRecordMasterList.Add(new OpenDBRecordMasterModel
                    {
                        StartDateTime = mdim.MonDateTime,
                        EndDateTime = mdim.MonDateTime.AddYears(DIVIDE_YEARS).AddSeconds(-1),
                        RecordNo = mdim.RecordNo,
                        OpenDBFilePath = currentUseOpenDBPath,
                        RecordCount = 0
                    }
                    );
                }

                // Compared with the current window only. A timestamp at or after its start plus
                // two years opens one new window starting at that timestamp, even if the gap spans
                // several windows.
                if (mdim.MonDateTime >= GetOpenDbEndDateTime(tmp))
                {
                    // The new window index goes to CreateOpenDBMainPath, which checks the existing
                    // files and their sizes to choose the path.
                    tmp = tmp + 1;
                    currentUseOpenDBPath = CreateOpenDBMainPath(requestID, tmp);
                    OpenDBRecordMasterList.Add(new OpenDBRecordMasterModel
                    {
                        StartDateTime = mdim.MonDateTime,
                        EndDateTime = mdim.MonDateTime.AddYears(DIVIDE_YEARS).AddSeconds(-1),
                        RecordNo = mdim.RecordNo,
                        OpenDBFilePath = currentUseOpenDBPath,
                        RecordCount = 0
                    });
                }

                // Counts timestamps per window, including the one that opened it.
                OpenDBRecordMasterList[tmp].RecordCount = OpenDBRecordMasterList[tmp].RecordCount + 1;
            }
            // Only the path of the last window touched is returned. Windows opened earlier in the
            // loop keep their paths in the list.
            return currentUseOpenDBPath;
        }

        /// <summary>
        /// 書込み先のオープンDBファイルパスを取得する
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string CreateOpenDBMainPath(string requestID, int index)
        {
            // With no windows the loop does not run, and the index 0 path is the result.
            string filePath = GetOpenDBFilePath(requestID, 0);
            // Only indices of known windows are checked, from 0 upward.
            for (int cnt = 0; cnt < OpenDBRecordMasterList.Count; cnt++)
            {
                filePath = GetOpenDBFilePath(requestID, cnt);
                // The first missing file is returned, so a new index is used only once the earlier
                // ones exist.
                if (!File.Exists(filePath))
                {
                    return filePath;
                }

                // This value starts at the current index. IsOverFileSize moves it forward past
                // every consecutive file at or above the size limit.
                int nextIndex = cnt;
                bool isOverSize = false;
                string nextFilePath = string.Empty;
                // ファイルサイズが上限を超えていれば次のファイルを使う
                if (IsOverFileSize(requestID, ref isOverSize, ref nextIndex, ref nextFilePath))
                {
                    // When the file at cnt is too large, the path after the run of oversized files
                    // is returned, whether that file exists or not.
                    return nextFilePath;
                }

                if (OpenDBRecordMasterList.Count <= nextIndex)
                {
                    return filePath;
                }

                if (OpenDBRecordMasterList[cnt].RecordNo <= index && index < OpenDBRecordMasterList[nextIndex].RecordNo)
                {
                    return filePath;
                }
            }
            // Reached when every checked index has an existing file below the limit. The path of
            // the last index checked is returned.
            return filePath;
        }

        /// <summary>
        /// オープンDBファイルのサイズが上限を超えているか確認し、超えていれば次のファイルパスを取得する
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="isOverSize"></param>
        /// <param name="index"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsOverFileSize(string requestID, ref bool isOverSize, ref int index, ref string filePath)
        {
            // The path is recomputed for the current index at each recursion step, so on return
            // filePath matches the final index.
            filePath = GetOpenDBFilePath(requestID, index);
            if (!File.Exists(filePath))
            {
                // A missing file ends the walk. On the first call this gives false, and after at
                // least one oversized file it gives true.
                return isOverSize;
            }

            FileInfo fileInfo = new FileInfo(filePath);
            // The limit is 3865470566 bytes, from 4294967296 × 0.9 truncated to long.
            long limitSize = (long)(MAX_FILE_SIZE * FILE_SIZE_RATE);
            // For example, if files 0 and 1 are at or above the limit and file 2 does not exist,
            // the walk ends with index 2, file 2's path and true.
            if (fileInfo.Length >= limitSize)
            {
                isOverSize = true;
                index = index + 1;
                // The result flows back through the ref parameters; each oversized file adds one
                // level of recursion.
                IsOverFileSize(requestID, ref isOverSize, ref index, ref filePath);
            }
            return isOverSize;
        }

        /// <summary>
        /// オープンDBファイルのフルパスを取得する
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetOpenDBFilePath(string requestID, int index)
        {
            // The request ID and index are the two format arguments, and the file sits directly in
            // the source directory.
            string fileName = string.Format(OPEN_DB_FILE_NAME_FORMAT, requestID, index);
            return Path.Combine(DBAccessManager.SourceDirectory, fileName);
        }

        /// <summary>
        /// DB情報の取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="dbSetList"></param>
        /// <param name="isAddNewDBFile"></param>
        /// <returns></returns>
        private DBSetModel GetDBSetModel(string dbFileName, ref List<DBSetModel> dbSetList, ref bool isAddNewDBFile)
        {
            // Sets are matched by exact path string, so the same file written with differently
            // formed paths would get two sets.
            DBSetModel dbSetModel = dbSetList.Find(db => db.DBFileName == dbFileName);
            if (dbSetModel is null)
            {
                // A new set is added at the end, so transactions run in first-use order.
                dbSetModel = new DBSetModel
                {
                    DBFileName = dbFileName
                };
                // Both lists start empty so callers can add statements and replace table names
                // without null checks.
                dbSetModel.SQLList = new List<DBSetModel.SQLParameterModel>();
                dbSetModel.TableNameList = new List<string>();
                // The flag is set to true only when a set is created. A found set leaves the
                // caller's flag unchanged.
                dbSetList.Add(dbSetModel);

                // 新規SQLの取得をする
                isAddNewDBFile = true;
            }
            // The returned set is the list's own entry, so statements added to it go into
            // dbSetList.
            return dbSetModel;
        }

        /// <summary>
        /// 監視データ書込みテーブルにデータ挿入のSQLを作る
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="dbFileName"></param>
        /// <param name="tableName"></param>
        /// <param name="omdm"></param>
        /// <param name="isTrans"></param>
        /// <param name="dbSetList"></param>
        private void SetMonitorDataSQLString(string requestID, string dbFileName, string tableName, OperationMonitorDataModel omdm, ref bool isTrans, ref List<DBSetModel> dbSetList)
        {
            // The flag passed in is true for each address, since the caller sets it before every
            // call.
            DBSetModel dbSetModel = GetDBSetModel(dbFileName, ref dbSetList, ref isTrans);

            // 新規SQL情報があればテーブル作成をする
            if (isTrans)
            {
                // A create statement is queued when this address's table is missing and none is
                // queued yet. The caller sets the flag again for the next address.
                if (!CreateMonitorDateTableInfo(dbFileName, tableName, omdm, ref dbSetModel))
                {
                    isTrans = false;
                }
            }

            // Values are written into the SQL text rather than bound, which is why the parameter
            // array below is empty.
            StringBuilder insSQL1 = new StringBuilder();
            // The address table name is formatted into SQL_05, followed by the value text built
            // for this model.
            insSQL1.AppendLine(string.Format(Constants.OpenDB.S06.CbMoltiData.SQL_05, tableName));
            insSQL1.AppendLine(CreateOperationMonitorDataInfoText(omdm, true));
            // An empty array rather than null is stored, because SetTransactionData passes it
            // straight to ExecuteNonQuery.
            DbParameter[] param1 = new DbParameter[] { };
            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = insSQL1.ToString();
            sqlParam.DbParameter = param1;
            // Added after any create statement for the same table, so the table exists when the
            // insert runs.
            dbSetModel.SQLList.Add(sqlParam);
        }

        /// <summary>
        /// 監視データ書込みテーブルがなければ、作成するSQLを追加する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="tableName"></param>
        /// <param name="omdm"></param>
        /// <param name="dbSetModel"></param>
        /// <returns></returns>
        private bool CreateMonitorDateTableInfo(string dbFileName, string tableName, OperationMonitorDataModel omdm, ref DBSetModel dbSetModel)
        {
            // The table names are read from the file on each call, which opens a connection each
            // time.
            dbSetModel.TableNameList = DbTableNameList(dbFileName);

            // 監視データ格納テーブルが既にあれば作成しない
            if (!string.IsNullOrEmpty(dbSetModel.TableNameList.Find(rec => rec == tableName)))
            {
                // A table already on disk needs no create statement.
                return false;
            }

            // 作成SQLが既にある場合はSQLは作成しない
            if (dbSetModel.SQLList.Find(rec => rec.SQL.StartsWith(string.Format(Constants.OpenDB.S06.CbMoltiData.CREATE_HEAD, tableName))) != null)
            {
                // The duplicate check works only while the create text built by
                // CreateTbDataSQLString starts with CREATE_HEAD formatted with the same table
                // name.
                return false;
            }

            // 監視データ格納テーブルを作るSQLを取得する
            DBSetModel.SQLParameterModel sqlParam = CreateTbDataSQLString(tableName, omdm, dbSetModel.DBFileName);
            // Returning true leaves the caller's flag set.
            dbSetModel.SQLList.Add(sqlParam);
            return true;
        }
        /// <summary>
        /// 監視データ書込みテーブルを作成するSQLを作る
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="omdm"></param>
        /// <param name="dbFileName"></param>
        /// <returns></returns>
        private DBSetModel.SQLParameterModel CreateTbDataSQLString(string tableName, OperationMonitorDataModel omdm, string dbFileName)
        {
            StringBuilder insSQL0 = new StringBuilder();
            // 監視データの取り込みSQL情報テーブル作成
            insSQL0.AppendLine(string.Format(Constants.OpenDB.S06.CbMoltiData.SQL_01, tableName));
            // The create statement is built from the formatted head, one column line per element
            // and a closing fragment.
            insSQL0.AppendLine(Constants.OpenDB.S06.CbMoltiData.SQL_02);

            // 監視項目の数分カラムを追加する
            foreach (OperationMonitorDataModel.DataElement de in omdm.Item)
            {
                // The columns come from the elements of the model that queued the create. Later
                // models for the address go into that same column set.
                insSQL0.AppendLine(string.Format(Constants.OpenDB.S06.CbMoltiData.SQL_03, de.No));
            }
            // Closes the column list after the last element.
            insSQL0.AppendLine(Constants.OpenDB.S06.CbMoltiData.SQL_04);

            DbParameter[] param0 = new DbParameter[] { };

            DBSetModel.SQLParameterModel sqlParam = new DBSetModel.SQLParameterModel();
            sqlParam.SQL = insSQL0.ToString();
            sqlParam.DbParameter = param0;
            return sqlParam;
        }

        /// <summary>
        /// 対象の年月日時分を取得する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="requestID"></param>
        /// <param name="omm_DevMon"></param>
        /// <param name="omm_DevMta"></param>
        private void GetDevMon(string dbFileName, string requestID, ref DateTime omm_DevMon, ref int omm_DevMta)
        {
            try
            {
                // The read uses its own connection, separate from any write.
                using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbFileName))
                {
                    StringBuilder sbSQL1 = new StringBuilder();

                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_06);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_07);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_08);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_09);

                    DbParameter[] param1 = new DbParameter[0];

                    // The query takes no parameters.
                    using (DbDataReader dr = DBAccessManager.ExecuteReader(sbSQL1.ToString(), param1, conMonitorData))
                    {
                        // Only the first row is read; further rows are ignored.
                        if (dr != null && dr.Read())
                        {
                            // A null first column leaves both ref values at the caller's defaults.
                            if (!dr.IsDBNull(0))
                            {
                                omm_DevMon = dr.GetDateTime(0);
                                // Column 0 is read as a date/time and column 1 as a 32-bit
                                // integer.
                                omm_DevMta = dr.GetInt32(1);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// オープンDB基本情報のブロック数、取込み間隔、終了日時を更新する
        /// </summary>
        /// <param name="dbFileName"></param>
        /// <param name="requestID"></param>
        /// <param name="devMta"></param>
        /// <param name="cycleInterval"></param>
        /// <param name="devMon"></param>
        private void UpdateOpenDBRecordMasterModelRecordCount(string dbFileName, string requestID, int devMta, int cycleInterval, DateTime devMon)
        {
            try
            {
                // The update runs directly on its own connection, with no explicit transaction.
                using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbFileName))
                {
                    StringBuilder sbSQL1 = new StringBuilder();
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_10);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_11);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_12);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_13);
                    sbSQL1.AppendLine(Constants.OpenDB.S08.CbProcessingStatus.SQL_14);

                    // Reuses the info-table parameter names: the block count, cycle interval, end
                    // date/time and request ID.
                    DbParameter[] param1 = new DbParameter[]
                    {
                        DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_ITEM_CNT, devMta),
                        DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_CYCLE_INT, cycleInterval),
                        DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_END_DATETIME, devMon),
                        DBAccessManager.CreateParameter(Constants.OpenDB.S01.CbOpendbInfo.OP_REQUEST_ID, requestID)
                    };

                    // The number of rows changed is not checked.
                    DBAccessManager.ExecuteNonQuery(sbSQL1.ToString(), param1, conMonitorData);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 進捗を通知する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fileName"></param>
        private void ProgressSet(int value, string fileName)
        {
            // With no subscriber, progress is computed but not reported.
            if (ProgressUpdate != null)
            {
                ProgressUpdate(value, fileName);
            }
        }
        #endregion

        #region 各テーブルの情報

        /// <summary>
        /// テーブル一覧リストを取得する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        private List<string> DbTableNameList(string dbPath)
        {
            List<string> list = new List<string>();
            // A missing file yields an empty list without opening a connection, so every table
            // counts as absent.
            if (!File.Exists(dbPath))
            {
                return list;
            }
            // The query takes no parameters; the first column of each row is read as a table name.
            string sql = Constants.OpenDB.S32.Main.SQL_01;
            DbParameter[] param = new DbParameter[0];

            try
            {
                using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbPath))
                {
                    using (DbDataReader dr = DBAccessManager.ExecuteReader(sql, param, conMonitorData))
                    {
                        if (dr != null)
                        {
                            // Reading stops at the first row whose first column is null.
                            while (dr.Read() && !dr.IsDBNull(0))
                            {
                                list.Add(dr.GetString(0));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception while reading is swallowed. The names read before it, possibly none,
            // are returned, and callers queue create statements for tables not in the list.
            return list;
        }

        /// <summary>
        /// オープンDB基本情報テーブルの情報を取得する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        private OperationMonitorDataInfoModel CreateOperationMonitorDataInfo(string dbPath)
        {
            // The info-table query takes no parameters.
            string sql = Constants.OpenDB.S36.CbOchOpendbInfo.SQL_01;
            DbParameter[] param = new DbParameter[0];

            OperationMonitorDataInfoModel omdim = new OperationMonitorDataInfoModel();

            try
            {
                using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbPath))
                {
                    using (DbDataReader dr = DBAccessManager.ExecuteReader(sql, param, conMonitorData))
                    {
                        // With no row, or a null first column, the model is returned with its
                        // default values.
                        if (dr != null && dr.Read() && !dr.IsDBNull(0))
                        {
                            omdim.StartDateTime = dr.GetDateTime(0);
                            omdim.EndDateTime = dr.GetDateTime(1);
                            // The unit count is read as a byte and the block count as a 32-bit
                            // integer.
                            omdim.UnitCount = dr.GetByte(2);
                            omdim.BlockCount = dr.GetInt32(3);
                            // Column 4 is skipped, and the cycle interval comes from column 5 as a
                            // 16-bit integer.
                            omdim.CycleInterval = dr.GetInt16(5);
                            omdim.RequestID = dr.GetString(6);
                            omdim.MonitorName = dr.GetString(7);
                            omdim.G50MailFrom = dr.GetString(8);
                            omdim.Comment = dr.GetString(9);
                            omdim.AreaName = dr.GetString(10);
                            omdim.CustomerName = dr.GetString(11);
                            omdim.SystemName = dr.GetString(12);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return omdim;
        }

        /// <summary>
        /// 対象のテーブルが既に存在する場合、テーブルごとのSQLを実行する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="requestID"></param>
        private void CreateItemInfo(string dbPath, string requestID)
        {
            // Five metadata tables are checked in this order; the display pattern table comes
            // after unit attributes here.
            string[] tableNameList = new string[] { Constants.OpenDB.S01.CbOpendbInfo.TABLE_NAME, Constants.OpenDB.S02.CbItemInfo.TABLE_NAME, Constants.OpenDB.S03.CbItemName.TABLE_NAME, Constants.OpenDB.S05.CbUnitAttr.TABLE_NAME, Constants.OpenDB.S04.CbDispPattern.TABLE_NAME };

            List<string> exsistTables = DbTableNameList(dbPath);

            // One connection serves every statement, and each runs at once, outside the metadata
            // transaction that follows.
            using (DbConnection conMonitorData = DBAccessManager.GetDBConnection(dbPath))
            {
                foreach (string targetTableName in tableNameList)
                {
                    // Only tables found in the file get the statement.
                    if (!string.IsNullOrEmpty(exsistTables.Find(rec => rec == targetTableName)))
                    {
                        StringBuilder sbSQL1 = new StringBuilder();
                        sbSQL1.AppendLine(string.Format(Constants.OpenDB.S34.Main.SQL_01, targetTableName));

                        DbParameter[] param = new DbParameter[0];

                        // Each statement is S34 SQL_01 formatted with the table name, and its
                        // result is not checked.
                        DBAccessManager.ExecuteNonQuery(sbSQL1.ToString(), param, conMonitorData);
                    }
                }
            }

        }
        #endregion

        #region 共通SQL

        /// <summary>
        /// 監視データの挿入値部分のSQLを作成する
        /// </summary>
        /// <param name="omdm"></param>
        /// <param name="isAddress"></param>
        /// <returns></returns>
        private string CreateOperationMonitorDataInfoText(OperationMonitorDataModel omdm, bool isAddress)
        {
            StringBuilder results = new StringBuilder();
            // The value text is built from CSV_01, then the record number, then one line per
            // element.
            results.AppendLine(Constants.OpenDB.S39.Main.CSV_01);
            results.AppendLine(string.Format(Constants.OpenDB.S39.Main.CSV_02, omdm.RecordNo));

            // CSV_03 is the default, and CSV_04 replaces it when isAddress is true, as it is for
            // the only caller here.
            string format = Constants.OpenDB.S39.Main.CSV_03;
            if (isAddress)
            {
                // The chosen format gets the value, or the CSV_05 text, as argument 0 and the
                // column name as argument 1.
                format = Constants.OpenDB.S39.Main.CSV_04;
            }

            for (int cnt = 0; cnt < omdm.Item.Count; cnt++)
            {
                // Elements are written in Item order, the same order as the columns created from
                // the first model for the address.
                if (omdm.Item[cnt].ItemValue.HasValue)
                {
                    // The float is turned into text with the invariant culture, so the decimal
                    // separator is always a point in the SQL text.
                    results.AppendLine(string.Format(CultureInfo.InvariantCulture, format, omdm.Item[cnt].ItemValue, omdm.Item[cnt].No));
                }
                else
                {
                    // A null value is written as the CSV_05 text in place of a number.
                    results.AppendLine(string.Format(format, Constants.OpenDB.S39.Main.CSV_05, omdm.Item[cnt].No));
                }
            }

            return results.ToString();
        }

        #endregion

    }

}
