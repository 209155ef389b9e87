/*
 * Stores and reads transmit/receive monitor records in per-request SQLite files under
 * DBAccessManager.SourceDirectory. Each file is named "{requestID}-NNN.dat" and holds one table
 * named "{requestID}_xxx", where the index is the whole number of days between the request's
 * StartTime in TxRxMaster and the record's TxDateTime. Writes are grouped by target file into
 * DBSetModel batches, and the private Set runs each batch inside one transaction. File 000 also
 * holds the lump monitor tables and the operation log; their unit keys are wrapped by
 * MakeFilterString on the way in and unwrapped on the way out. A shared IsCancel flag, set through
 * SetCancel, cuts long loops short.
 */
using Selvaro.Framework.MaintenanceTool;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    public class TxRxData
    {
        #region イベント定義
        /// <summary>collect操作を行った時に加えて、情報をIOする時などの大きな進捗時に発火します。
        /// </summary>
        public delegate void OnProgressUpdate(int value, object obj = null);
        /// <summary>collect操作を行った時に加えて、情報をIOする時などの大きな進捗時に発火します。
        /// </summary>
        public event OnProgressUpdate ProgressUpdate;
        #endregion

        #region inner class
        /// <summary>
        /// Describes one data file as GetId sees it: its day index, its table name and the lowest
        /// and highest MoniRecordNo above 1 that it holds. GetId uses these ranges in its binary
        /// search, and Get(requestID, recordNo, foward) then queries the chosen table.
        /// </summary>
        public class RecordInfoModel
        {
            public int Id { get; set; }
            public string TableName { get; set; }
            public int MinRecordNo { get; set; }
            public int MaxRecordNo { get; set; }
        }

        /// <summary>
        /// A batch of SQL statements bound for one data file. Set, Create and the time-range Get
        /// each build a list of these with at most one entry per DBFileName. The private Set then
        /// opens each file once and runs its SQLList in list order.
        /// </summary>
        public class DBSetModel
        {
            public string DBFileName { get; set; }
            public List<SQLParameterModel> SQLList { get; set; }

            /// <summary>
            /// One statement with its own parameter array. The parameter names must match the
            /// placeholders written in SQL, because the array is passed to DBAccessManager
            /// unchanged.
            /// </summary>
            public class SQLParameterModel
            {
                public string SQL { get; set; }
                public DbParameter[] DbParameter { get; set; }
            }
        }
        #endregion

        #region プロパティの定義
        /// <summary>
        /// Connection to the base database. It is used only for the TxRxMaster lookups of a
        /// request's StartTime in GetIdentifyByStartTime and MakeStartDateTime; all per-request
        /// data files go through DBAccessManager.
        /// </summary>
        private dbAccessManager BaseDBAccessManager { get; set; }
        /// <summary>
        /// Manager for the per-request data files. Its SourceDirectory is the folder every file
        /// path is built in, and when SourceDirectory is empty most methods return an empty, -1 or
        /// false result.
        /// </summary>
        private dbAccessManager DBAccessManager { get; set; }
        /// <summary>
        /// Read inside the write, read and search loops. Once it is true, those loops stop at their
        /// next check and return what they have so far, or false. Nothing in this class clears it
        /// again; that takes SetCancel(false).
        /// </summary>
        private bool IsCancel { get; set; }
        #endregion

        #region 内部インスタンス化
        private UnitInfo unitinfo;
        /// <summary>
        /// These table helpers are all built on DBAccessManager and receive an open connection on
        /// each call. So whatever file the caller opens, normally file 000, is the file they read
        /// or write.
        /// </summary>
        private MonDspMaster monDspMaster;
        private MonTxRxFrame monTxRxFrame;
        private ErrDspMaster errDspMaster;
        private ErrTxFrame errTxFrame;
        private OperationLog operationLog;
        #endregion
        //--------------------------------------------------------------------------------
        //機　　能：コンストラクタ
        //　　　　　
        //入　　力：（I）  manager    データベースアクセスマネージャ
        //--------------------------------------------------------------------------------
        /// <summary>旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。
        /// </summary>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        internal TxRxData(dbAccessManager manager) : this(manager, manager) { }
        /// <summary>コンストラクタ
        /// </summary>
        internal TxRxData(dbAccessManager baseManager, dbAccessManager manager)
        {
            // The two managers may differ: TxRxMaster is read through baseManager, and the data
            // files are read and written through manager. The obsolete overload passes the same
            // manager for both.
            this.BaseDBAccessManager = baseManager;
            this.DBAccessManager = manager;

            //内部インスタンス化
            this.unitinfo = new UnitInfo(this.DBAccessManager);
            this.monDspMaster = new MonDspMaster(this.DBAccessManager);
            this.monTxRxFrame = new MonTxRxFrame(this.DBAccessManager);
            this.errDspMaster = new ErrDspMaster(this.DBAccessManager);
            this.errTxFrame = new ErrTxFrame(this.DBAccessManager);
            this.operationLog = new OperationLog(this.DBAccessManager);
        }

        /// <summary>
        /// Wraps a unit key with its address so that lump monitor rows from different addresses
        /// stay apart in file 000. For example, key "K1" at address 2 becomes "TXRX[K1,]-2".
        /// RemoveFilterString reverses exactly this form.
        /// </summary>
        private static string MakeFilterString(int address, string externalKey)
        {
            return string.Format(@"TXRX[{0},]-{1}", externalKey, address);
        }

        private static string RemoveFilterString(int address, string unitKey)
        {
            // Takes the key back out of MakeFilterString's form "TXRX[key,]-address" for this
            // address, case-insensitively; a key in any other form is returned unchanged.
            return Regex.Replace(unitKey, string.Format(@"^TXRX\[(.*),\]-{0}$", address), "$1", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Sets the flag that the batch and read loops check. A value set here stays in effect for
        /// every later call until it is changed again.
        /// </summary>
        public void SetCancel(bool isCancel)
        {
            this.IsCancel = isCancel;
        }

        /// <summary>リモートモニタ[データ表示]、を一塊にしたものをインポートします。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="models">リモートモニタ[データ表示]</param>
        public bool SetMonDspMaster(string requestId, int address, List<MonDspMasterModel> models)
        {
            // Converts the keys to the internal form on clones, so the caller's list items keep
            // their plain keys.
            List<MonDspMasterModel> clone = this.Clone(address, models, true);
            // The 0 selects file 000. The private Set returns -1 both when the file cannot be
            // prepared and when the table helper throws, so false covers both failures.
            return (-1 != this.Set(requestId, 0, MonDspMaster.TableName, (con) => { return this.monDspMaster.Set(clone, con); }));
        }

        /// <summary>操作ログを一塊にしたものをインポートします。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="models">操作ログ</param>
        public bool SetOperationLog(string requestId, DataBaseModelList<OperationLogModel> models)
        {
            // ReCreate runs before Insert on the same connection, so the inserted models are
            // written into the table in the state ReCreate leaves it, not added to rows from an
            // earlier import.
            return (-1 != this.Set(requestId, 0, AbsDatabase<OperationLogModel>.TableName, (con) => { this.operationLog.ReCreate(con); return this.operationLog.Insert(models, con); }));
        }

        /// <summary>リモートモニタ[送受信フレーム]、を一塊にしたものをインポートします。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="models">リモートモニタ[送受信フレーム]</param>
        public bool SetMonTxRxFrame(string requestId, int address, List<MonTxRxFrameModel> models)
        {
            List<MonTxRxFrameModel> clone = this.Clone(address, models, true);
            return (-1 != this.Set(requestId, 0, MonTxRxFrame.TableName, (con) => { return this.monTxRxFrame.Set(clone, con); }));
        }

        /// <summary>プレエラー[データ表示]、を一塊にしたものをインポートします。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="models">プレエラー[データ表示]</param>
        public bool SetErrDspMaster(string requestId, int address, List<ErrDspMasterModel> models)
        {
            List<ErrDspMasterModel> clone = this.Clone(address, models, true);
            return (-1 != this.Set(requestId, 0, ErrDspMaster.TableName, (con) => { return this.errDspMaster.Set(clone, con); }));
        }

        /// <summary>プレエラー[送信フレーム]、を一塊にしたものをインポートします。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="models">プレエラー[送信フレーム]</param>
        public bool SetErrTxFrame(string requestId, int address, List<ErrTxFrameModel> models)
        {
            List<ErrTxFrameModel> clone = this.Clone(address, models, true);
            return (-1 != this.Set(requestId, 0, ErrTxFrame.TableName, (con) => { return this.errTxFrame.Set(clone, con); }));
        }

        /// <summary>受信
        /// </summary>
        public bool Set(string requestID, List<TxRxDataModel> txrxModelList, DateTime startDateTime)
        {
            // Groups the inserts by target file so that each file is opened once and written in a
            // single transaction. Records whose TxDateTime falls on different days since
            // startDateTime end up in different files.
            List<DBSetModel> SQLList = new List<DBSetModel>();

            #region 送受信データDBファイルの生成
            foreach (TxRxDataModel txModel in txrxModelList)
            {
                // A cancel while the batches are still being built returns false before anything
                // is written. Any files CreateTable has already made are kept.
                if (IsCancel)
                {
                    return false;
                }

                #region DBファイルの生成
                // Day index of this record relative to startDateTime. For example, with a start at
                // 08:00 and a TxDateTime two days and three hours later, the index is 2, giving
                // file "-002.dat" and table "_002". Times before the start, or 1000 or more days
                // after it, fall back to 0.
                int identities = GetIdentify(requestID, startDateTime, txModel.TxDateTime);
                string tableName = GetTableName(requestID, identities);

                StringBuilder insert_sql = new StringBuilder();
                // The [HD+CMOP] column needs brackets because of the '+'. Its placeholder is
                // @HDCMOP, which must equal "@" + TxRxDataModel.HDCMOPName for the binding below
                // to work.
                insert_sql.AppendLine(@"INSERT INTO [" + tableName + @"]")
                    .AppendLine(@"([MoniRecordNo],")
                    .AppendLine(@" [TxDateTime],")
                    .AppendLine(@" [RxDateTime],")
                    .AppendLine(@" [SelfAdrs],")
                    .AppendLine(@" [UnitAdrs],")
                    .AppendLine(@" [HD+CMOP],")
                    .AppendLine(@" [XML],")
                    .AppendLine(@" [TxOrRx],")
                    .AppendLine(@" [Updated],")
                    .AppendLine(@" [Comment])")
                    .AppendLine(@"VALUES")
                    .AppendLine(@"(@MoniRecordNo,")
                    .AppendLine(@" @TxDateTime,")
                    .AppendLine(@" @RxDateTime,")
                    .AppendLine(@" @SelfAdrs,")
                    .AppendLine(@" @UnitAdrs,")
                    .AppendLine(@" @HDCMOP, ")
                    .AppendLine(@" @XML,")
                    .AppendLine(@" @TxOrRx,")
                    .AppendLine(@" @Updated,")
                    .AppendLine(@" @Comment)");

                // Each name is "@" plus a column-name constant of TxRxDataModel, so these
                // constants must stay in step with the placeholders in the INSERT text above.
                DbParameter[] parameters =
                {
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.MoniRecordNoName, txModel.MoniRecordNo),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.TxDateTimeName, txModel.TxDateTime),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.RxDateTimeName, txModel.RxDateTime),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.SelfAdrsName, txModel.SelfAdrs),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.UnitAdrsName, txModel.UnitAdrs),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.HDCMOPName, txModel.HDCMOP),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.XMLName, txModel.XML),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.TxOrRxName, txModel.TxOrRx),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.UpdatedName, txModel.Updated),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.CommentName, txModel.Comment)
                };

                /* SQLを一括発行させるための準備 */
                string sql = insert_sql.ToString();

                string dbFile = GetAbsoluteFilePath(requestID, identities);

                // The file and its tables must exist before the batch opens them. CreateTable does
                // nothing when the file is already there, so calling it for every record costs
                // only an existence check after the first.
                CreateTable(requestID, identities);

                /* DBファイルごとのSQL、パラメータリスト作成 */
                DBSetModel model = SQLList.Find(p => p.DBFileName == dbFile);
                // First record for this file: start its batch. Later records for the same file are
                // appended in input order, which is also the order the inserts run.
                if (model == null)
                {
                    model = new DBSetModel();
                    model.DBFileName = dbFile;
                    model.SQLList = new List<DBSetModel.SQLParameterModel>();
                    SQLList.Add(model);
                }
                DBSetModel.SQLParameterModel sqlParameter = new DBSetModel.SQLParameterModel();
                sqlParameter.SQL = sql.ToString();
                sqlParameter.DbParameter = parameters;
                model.SQLList.Add(sqlParameter);
                #endregion
            }
            #endregion
            int retValue = 0;
            // Returns false if the batch is cancelled or any insert reports a negative count.
            // Exceptions from the batch are logged and rethrown by the private Set, not turned
            // into false.
            return Set(SQLList, out retValue);
        }

        /// <summary>オペレーションログ一括監視コマンドが存在するかを確認を行う。
        /// </summary>
        public bool IsOperationLumpMonitorCommandExist(DbConnection con)
        {
            // Adds the row counts of the two remote monitor lump tables on the given connection,
            // so one row in either table is enough for true.
            int value = 0;
            value += GetColumnCount(MonDspMaster.TableName, con);
            value += GetColumnCount(MonTxRxFrame.TableName, con);
            return value > 0 ? true : false;
        }

        /// <summary>プレエラー一括監視コマンドが存在するかを確認を行う。
        /// </summary>
        public bool IsPreErrorLumpMonitorCommandExist(DbConnection con)
        {
            // Same test as for the operation lump tables, applied to the pre-error display and
            // transmit frame tables.
            int value = 0;
            value += GetColumnCount(ErrDspMaster.TableName, con);
            value += GetColumnCount(ErrTxFrame.TableName, con);
            return value > 0 ? true : false;
        }

        /// <summary>コマンドテーブル内にレコードがあるかを返します。
        /// </summary>
        private int GetColumnCount(string tableName, DbConnection con)
        {
            // Despite its name, this counts the rows of the table with COUNT(*). When no row comes
            // back it returns 0.
            int retValue = 0;

            StringBuilder sql = new StringBuilder();
            sql.AppendLine(@"SELECT")
               .AppendLine(@"COUNT(*)")
               .AppendLine(@"FROM")
               .AppendLine(@"" + tableName + "");

            DbParameter[] parameters =
            {
            };

            object[] obj = ExecuteReaderSingle(con, sql.ToString(), parameters);
            if (obj != null)
            {
                retValue = ((int?)obj[0]).GetValueOrDefault();
            }

            return retValue;
        }

        /// <summary>プレエラー
        /// </summary>
        public int Create(string requestID, List<TxRxDataModel> txrxModelList)
        {
            #region 送受信データDBファイルの生成
            // Works like the receive Set above, but the start time is read from TxRxMaster. It
            // returns the number of rows inserted rather than a success flag.
            List<DBSetModel> SQLList = new List<DBSetModel>();
            // If TxRxMaster has no row for this request, this is DateTime.MaxValue. Every
            // difference from it is then negative, so GetIdentify puts every record into file 000.
            DateTime startDateTime = MakeStartDateTime(requestID);
            foreach (TxRxDataModel txModel in txrxModelList)
            {
                #region DBファイルの生成
                int identities = GetIdentify(requestID, startDateTime, txModel.TxDateTime);
                StringBuilder insert_sql = new StringBuilder();
                insert_sql.AppendLine(@"INSERT INTO [" + GetTableName(requestID, identities) + @"]")
                    .AppendLine(@"([MoniRecordNo],")
                    .AppendLine(@" [TxDateTime],")
                    .AppendLine(@" [RxDateTime],")
                    .AppendLine(@" [SelfAdrs],")
                    .AppendLine(@" [UnitAdrs],")
                    .AppendLine(@" [HD+CMOP],")
                    .AppendLine(@" [XML],")
                    .AppendLine(@" [TxOrRx],")
                    .AppendLine(@" [Updated],")
                    .AppendLine(@" [Comment])")
                    .AppendLine(@"VALUES")
                    .AppendLine(@"(@MoniRecordNo,")
                    .AppendLine(@" @TxDateTime,")
                    .AppendLine(@" @RxDateTime,")
                    .AppendLine(@" @SelfAdrs,")
                    .AppendLine(@" @UnitAdrs,")
                    .AppendLine(@" @HDCMOP, ")
                    .AppendLine(@" @XML,")
                    .AppendLine(@" @TxOrRx,")
                    .AppendLine(@" @Updated,")
                    .AppendLine(@" @Comment)");


                DbParameter[] parameters =
                {
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.MoniRecordNoName, txModel.MoniRecordNo),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.TxDateTimeName, txModel.TxDateTime),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.RxDateTimeName, txModel.RxDateTime),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.SelfAdrsName, txModel.SelfAdrs),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.UnitAdrsName, txModel.UnitAdrs),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.HDCMOPName, txModel.HDCMOP),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.XMLName, txModel.XML),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.TxOrRxName, txModel.TxOrRx),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.UpdatedName, txModel.Updated),
                    DBAccessManager.CreateParameter(@"@" + TxRxDataModel.CommentName, txModel.Comment)
                };

                // Only the DBFileName of this object is used, for the lookup below; the batch
                // itself lives in find.
                DBSetModel model = new DBSetModel();
                /* SQLを一括発行させるための準備 */
                string sql = insert_sql.ToString();

                string dbFile = GetAbsoluteFilePath(requestID, identities);
                model.DBFileName = dbFile;
                CreateTable(requestID, identities);

                /* DBファイルごとのSQL、パラメータリスト作成 */
                DBSetModel find = SQLList.Find(p => p.DBFileName == dbFile);
                if (find == null)
                {
                    find = new DBSetModel();
                    find.DBFileName = model.DBFileName;
                    find.SQLList = new List<DBSetModel.SQLParameterModel>();
                    SQLList.Add(find);
                }
                DBSetModel.SQLParameterModel sqlParameter = new DBSetModel.SQLParameterModel();
                sqlParameter.SQL = sql.ToString();
                sqlParameter.DbParameter = parameters;
                find.SQLList.Add(sqlParameter);
                #endregion
            }
            #endregion
            int retValue = 0;
            // The success flag from Set is dropped; callers only see the summed row count, which
            // counts 0 for any statement that reports a negative value.
            this.Set(SQLList, out retValue);

            return retValue;
        }

        /// <summary>接続を試みる
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <returns>成功：接続、 失敗：null</returns>
        public DbConnection Connect(string requestId)
        {
            // Always opens file 000, the file that holds the lump monitor tables and the operation
            // log.
            return DBAccessManager.Connect(GetAbsoluteFilePath(requestId, 0), JournalMode.Memory);
        }

        /// <summary>接続が可能かどうか
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <returns>true：可能、 false：不可能</returns>
        public bool CanConnect(string requestId)
        {
            // True only when requestId is non-empty, SourceDirectory is set and file 000 exists on
            // disk.
            return IsUsableFile(requestId, 0);
        }

        /// <summary>No.から単発を取得
        /// </summary>
        public List<TxRxDataModel> Get(string requestID, int recordNo, bool foward)
        {
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();

            // GetId picks the file whose MoniRecordNo range contains recordNo, or file 000 when
            // none does. Only that one file is searched, both for the exact match and for the
            // nearest-neighbour fallback.
            RecordInfoModel model = GetId(requestID, recordNo);
            retModels = this.GetSingle(model.Id, requestID, recordNo);
            // When no exact match is found in the located file, the nearest record number in that
            // table is returned instead: the next lower one if foward, else the next higher one.
            if (retModels.Count == 0)
            {
                if (foward)
                {
                    retModels = this.GetReverse(model.TableName, model.Id, requestID, recordNo);
                }
                else
                {
                    retModels = this.GetForward(model.TableName, model.Id, requestID, recordNo);
                }
            }

            return retModels;
        }

        /// <summary>
        /// Pages through the data files one at a time. curID holds the current file index between
        /// calls, and isExistHidden reports whether more files lie beyond the one returned in the
        /// direction of travel. For example, with files [0,1,2] and curID 0, isNext moves to 1 with
        /// isExistHidden true, and a second isNext moves to 2 with false.
        /// </summary>
        public List<TxRxDataModel> Get(string requestID, ref int? curID, ref bool isExistHidden, bool isNext, bool isPrev)
        {
            isExistHidden = false;
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();

            List<int> identities = GetIdentityList(requestID);
            if (identities.Count > 0)
            {
                // A null curID starts at the lowest index. A curID that is not in the list gives
                // IndexOf -1, so isNext then lands on the first file and isPrev finds nothing.
                int nowId = curID ?? identities.First();
                if (isNext)
                {
                    // Already on the last file: an empty list is returned and curID is left
                    // unchanged.
                    if (identities.IndexOf(nowId) + 1 >= identities.Count)
                    {
                        /* オーバーフローの場合は現ｲﾝﾃﾞｯｸｽを返す。 */
                        return retModels;
                    }
                    nowId = identities[identities.IndexOf(nowId) + 1];
                    isExistHidden = nowId != identities.Last();
                }
                else if (isPrev)
                {
                    // Already on the first file: an empty list is returned and curID is left
                    // unchanged.
                    if (identities.IndexOf(nowId) - 1 < 0)
                    {
                        /* オーバーフローの場合は現ｲﾝﾃﾞｯｸｽを返す。 */
                        return retModels;
                    }
                    nowId = identities[identities.IndexOf(nowId) - 1];
                    isExistHidden = nowId != identities.First();
                }
                else
                {
                    // With neither direction set, the file at curID is reloaded, and there are
                    // hidden pages whenever more than one file exists.
                    isExistHidden = identities.Count != 1;
                }

                // GetRange returns every record of the file nowId.
                retModels.AddRange(GetRange(nowId, requestID));
                // Written back only when a page was actually loaded, so the caller's position
                // moves only on success.
                curID = nowId;
            }

            return retModels;
        }


        /// <summary>テーブル名の取得
        /// </summary>
        public IEnumerable<int> GetIdentities(string requestID)
        {
            // Returns the sorted day indexes of the files that exist for the request. Gaps are
            // possible when days have no file.
            return this.GetIdentityList(requestID);
        }

        /// <summary>テーブルのIDを取得
        /// </summary>
        public int GetIdentify(string requestID, DateTime txTime)
        {
            // Measures txTime against this request's StartTime in TxRxMaster. When no master row
            // exists, the result is 0.
            return GetIdentifyByStartTime(requestID, txTime);
        }

        /// <summary>向かうべき単発No.を取得
        /// </summary>
        public int Get(string requestID, DateTime keyTime)
        {
            DateTime startTime;
            DateTime endTime;
            return Get(requestID, keyTime, out startTime, out endTime);
        }

        /// <summary>向かうべき単発No.を取得
        /// </summary>
        public int Get(string requestID, DateTime keyTime, out DateTime startTime, out DateTime endTime)
        {
            // Looks for a record near keyTime. The first search starts 58 seconds before keyTime
            // and runs 3 hours after it, and if that finds nothing a second search covers the 6
            // hours up to keyTime. The out parameters report the window of the last search that
            // was run.
            int retValue = -1;

            startTime = keyTime.AddSeconds(-58);
            endTime = keyTime.AddHours(3);

            /* 前方にあった場合の最後尾を返す */
            List<TxRxDataModel> findForwardModels = Get(requestID, startTime, endTime);
            if (findForwardModels.Count > 0)
            {
                // Rows come sorted by TxDateTime, so this is the earliest record in the forward
                // window.
                retValue = findForwardModels[0].MoniRecordNo;
            }
            else
            {
                // Fallback window: the six hours ending at keyTime.
                startTime = keyTime.AddHours(-6);
                endTime = keyTime;

                /* 存在しなかった場合は後方にあるかを検索し始めの単発を返す */
                List<TxRxDataModel> findReverseModels = Get(requestID, startTime, endTime);
                if (findReverseModels.Count > 0)
                {
                    // The latest record before keyTime, as the rows are sorted ascending. If both
                    // windows are empty, -1 is returned.
                    retValue = findReverseModels[findReverseModels.Count - 1].MoniRecordNo;
                }
            }

            return retValue;
        }

        /// <summary>時間帯と機番からソートされた単発を取得
        /// </summary>
        public List<TxRxDataModel> Get(string requestID, DateTime startTime, DateTime endTime, params int[] unitAdr)
        {
            // Gathers records with TxDateTime between startTime and endTime, inclusive, from every
            // day file the range touches, optionally limited to the given unit addresses. The
            // results are concatenated in ascending file order, and each file's rows are sorted by
            // TxDateTime and then the other columns.
            List<DBSetModel> AttachSQLList = new List<DBSetModel>();
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();

            /* 単発No.からIDを取得 */
            int startIdentities = GetIdentify(requestID, startTime);
            int endIdentities;
            // A MinValue or MaxValue end stands for an open end, and the highest existing file
            // index is used as the last file.
            if (endTime != DateTime.MinValue && endTime != DateTime.MaxValue)
                endIdentities = GetIdentify(requestID, endTime);
            else
                endIdentities = this.GetIdentityMax(requestID);

            // Each index is a separate file, so every file gets exactly one SELECT. A missing day
            // inside the range is simply skipped.
            for (int identity = startIdentities; identity <= endIdentities; identity++)
            {
                #region SQL初期化

                if (!IsUsableFile(requestID, identity))
                    continue;

                // Builds an OR group from the addresses. For example, {3,5} gives " AND (
                // [UnitAdrs] = 3 OR [UnitAdrs] = 5)", while no addresses adds no filter. The
                // values are ints, so only digits reach the SQL.
                StringBuilder unitAdrs = new StringBuilder();
                foreach (int adr in unitAdr)
                    unitAdrs.Append(unitAdrs.Length == 0 ? @" AND (" : @" OR").Append(@" [UnitAdrs] = ").Append(adr.ToString());
                if (unitAdrs.Length > 0)
                    unitAdrs.Append(@")");

                StringBuilder sql = new StringBuilder()
                    .AppendLine(@"SELECT")
                    .AppendLine(@" [No],")
                    .AppendLine(@" [MoniRecordNo],")
                    .AppendLine(@" [TxDateTime],")
                    .AppendLine(@" [RxDateTime],")
                    .AppendLine(@" [SelfAdrs],")
                    .AppendLine(@" [UnitAdrs],")
                    .AppendLine(@" [HD+CMOP],")
                    .AppendLine(@" [XML],")
                    .AppendLine(@" [TxOrRx],")
                    .AppendLine(@" [Updated], ")
                    .AppendLine(@" [Comment] ")
                    .AppendLine(@"FROM")
                    .AppendLine(@"" + GetTableName(requestID, identity) + "")
                    .AppendLine(@"WHERE")
                    .AppendLine(@" [TxDateTime] BETWEEN @StartTime AND @EndTime")
                    .AppendLine(@" " + unitAdrs + "")
                    .AppendLine(@"ORDER BY")
                    .AppendLine(@" [TxDateTime],")
                    .AppendLine(@" [MoniRecordNo],")
                    .AppendLine(@" [RxDateTime],")
                    .AppendLine(@" [SelfAdrs],")
                    .AppendLine(@" [UnitAdrs],")
                    .AppendLine(@" [TxOrRx],")
                    .AppendLine(@" [No]");

                DbParameter[] parameters =
                {
                    DBAccessManager.CreateParameter(@"@StartTime", startTime),
                    DBAccessManager.CreateParameter(@"@EndTime", endTime)
                };

                DBSetModel model = new DBSetModel();
                /* SQLを一括発行させるための準備 */

                model.DBFileName = GetAbsoluteFilePath(requestID, identity);

                /* DBファイルごとのSQL、パラメータリスト作成 */
                DBSetModel findModel = AttachSQLList.Find(p => p.DBFileName == model.DBFileName);
                // The lookup keeps one batch per file, even though each index already maps to a
                // distinct path.
                if (findModel == null)
                {
                    findModel = new DBSetModel();
                    findModel.DBFileName = model.DBFileName;
                    findModel.SQLList = new List<DBSetModel.SQLParameterModel>();
                    AttachSQLList.Add(findModel);
                }
                DBSetModel.SQLParameterModel sqlParameter = new DBSetModel.SQLParameterModel();
                sqlParameter.SQL = sql.ToString();
                sqlParameter.DbParameter = parameters;
                findModel.SQLList.Add(sqlParameter);
                #endregion
            }

            #region SQL発行
            /* ファイルごとにSQLを発行 */
            /* DBファイルごとの発行 */
            foreach (DBSetModel fileModel in AttachSQLList)
            {
                // Each file is opened once for reading and closed before the next. Files are read
                // in the order their batches were added, which is ascending index.
                using (DbConnection conn = DBAccessManager.Connect(fileModel.DBFileName, JournalMode.Memory))
                {
                    /* SQLごとの発行 */
                    foreach (DBSetModel.SQLParameterModel sqlModel in fileModel.SQLList)
                    {
                        // On cancel, the rows collected so far from earlier files and queries are
                        // returned as they are.
                        if (IsCancel)
                        {
                            return retModels;
                        }

                        List<object[]> objs = ExecuteReader(conn, sqlModel.SQL, sqlModel.DbParameter);
                        retModels.AddRange(MakeTxRxDataModels(objs));
                    }
                }
            }
            #endregion
            return retModels;
        }

        /// <summary>ファイルごとの送信時刻の範囲を取得
        /// </summary>
        public List<DateTime[]> GetTxTimeEachDay(string requestID)
        {
            // Returns one [earliest, latest] TxDateTime pair per existing file, in ascending index
            // order. Missing files add no entry, so a position in the list need not equal the file
            // index.
            List<DateTime[]> retDateTimes = new List<DateTime[]>();

            int recordNoMax = GetIdentityMax(requestID);
            for (int i = 0; i <= recordNoMax; i++)
            {
                string absoluteFile = GetAbsoluteFilePath(requestID, i);

                if (!System.IO.File.Exists(absoluteFile))
                {
                    continue;
                }

                StringBuilder sql = new StringBuilder();
                sql.AppendLine(@"SELECT")
                   .AppendLine(@" MIN([TxDateTime]),")
                   .AppendLine(@" MAX([TxDateTime])")
                   .AppendLine(@"FROM")
                   .AppendLine(@"" + GetTableName(requestID, i) + "");

                DbParameter[] parameters =
                {

                };

                using (DbConnection conn = DBAccessManager.Connect(absoluteFile, JournalMode.Memory))
                {
                    object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                    if (obj != null)
                    {
                        // Both values go through ToString and ParseDbDateTime rather than a direct
                        // cast, so they are parsed from the text the reader returned.
                        retDateTimes.Add(new DateTime[] { obj[0].ToString().ParseDbDateTime(), obj[1].ToString().ParseDbDateTime() });
                    }
                }
            }
            return retDateTimes;
        }

        /// <summary>監視周期番号の範囲から送信時刻の一覧を取得
        /// </summary>
        public List<DateTime> GetTxTimeList(string requestID, int from, int to)
        {
            // Lists the distinct TxDateTime values of records whose MoniRecordNo lies between from
            // and to, inclusive, across all files in ascending index order. Duplicates are removed
            // only within each file.
            List<DateTime> retDateTimes = new List<DateTime>();

            int recordNoMax = GetIdentityMax(requestID);
            for (int i = 0; i <= recordNoMax; i++)
            {
                string absoluteFile = GetAbsoluteFilePath(requestID, i);

                if (!System.IO.File.Exists(absoluteFile))
                {
                    continue;
                }

                StringBuilder sql = new StringBuilder();
                // from and to are ints formatted straight into the SQL text; they are not bound as
                // parameters.
                sql.AppendLine(@"SELECT")
                   .AppendLine(@" DISTINCT([TxDateTime])")
                   .AppendLine(@"FROM")
                   .AppendLine(@"" + GetTableName(requestID, i) + "")
                   .AppendLine(@"WHERE [MoniRecordNo] BETWEEN " + from + " AND " + to + "");

                DbParameter[] parameters =
                {
                };

                using (DbConnection conn = DBAccessManager.Connect(absoluteFile, JournalMode.Memory))
                {
                    List<object[]> obj = ExecuteReader(conn, sql.ToString(), parameters);
                    foreach (object[] t in obj)
                    {
                        retDateTimes.Add(t[0].ToString().ParseDbDateTime());
                    }
                }
            }
            return retDateTimes;
        }

        /// <summary>存在する送信データの一番小さな値を取得
        /// </summary>
        public int GetMinRecordNumber(string requestID)
        {
            // Reads only file 000, so the smallest record number in later files is not considered.
            // Returns -1 when that file does not exist.
            int findRecordNomber = -1;

            if (!IsUsableFile(requestID, 0))
            {
                return findRecordNomber;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" MIN([MoniRecordNo])")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, 0));

            DbParameter[] parameters =
            {
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, 0), JournalMode.Memory))
            {
                object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (obj != null)
                {
                    findRecordNomber = (int)obj[0];
                }
            }

            return findRecordNomber;
        }

        /// <summary>存在する送信データの一番小さな値を取得
        /// </summary>
        public int GetMinRecordNumber(string requestID, DateTime fromTime, DateTime toTime)
        {
            int findRecordNomber = -1;
            // Only the file for fromTime's day is searched, so records from the same range that
            // fall into later files do not take part.
            int startIdentities = GetIdentify(requestID, fromTime);

            if (!IsUsableFile(requestID, startIdentities))
            {
                return findRecordNomber;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" MIN([MoniRecordNo])")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, startIdentities) + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" [TxDateTime]")
                .AppendLine(@" BETWEEN @From AND @To");

            DbParameter[] parameters =
            {
                DBAccessManager.CreateParameter(@"@From", fromTime),
                DBAccessManager.CreateParameter(@"@To", toTime)
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, startIdentities), JournalMode.Memory))
            {
                object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (obj != null)
                {
                    findRecordNomber = (int)obj[0];
                }
            }

            return findRecordNomber;
        }

        /// <summary>存在する送信データの一番大きな値を取得
        /// </summary>
        public int GetMaxRecordNumber(string requestID)
        {
            // Uses the highest existing file index and returns -1 if that file cannot be used.
            int findRecordNomber = -1;

            int endIdentities = GetIdentityMax(requestID);

            if (!IsUsableFile(requestID, endIdentities))
            {
                return findRecordNomber;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" MAX([MoniRecordNo])")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, endIdentities) + "");

            DbParameter[] parameters =
            {
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, endIdentities), JournalMode.Memory))
            {
                object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (obj != null)
                {
                    findRecordNomber = (int)obj[0];
                }
            }

            return findRecordNomber;
        }

        /// <summary>存在する送信データの一番大きな値を取得
        /// </summary>
        public int GetMaxRecordNumber(string requestID, DateTime fromTime, DateTime toTime)
        {
            int findRecordNomber = -1;
            // The file is chosen from toTime, so the maximum is taken from the last day's file.
            int endIdentities = GetIdentify(requestID, toTime);

            if (!IsUsableFile(requestID, endIdentities))
            {
                return findRecordNomber;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" MAX([MoniRecordNo])")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, endIdentities) + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" [TxDateTime]")
                .AppendLine(@" BETWEEN @From AND @To");

            DbParameter[] parameters =
            {
                DBAccessManager.CreateParameter(@"@From", fromTime),
                DBAccessManager.CreateParameter(@"@To", toTime),
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, endIdentities), JournalMode.Memory))
            {
                object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (obj != null)
                {
                    findRecordNomber = (int)obj[0];
                }
            }

            return findRecordNomber;
        }

        /// <summary>指定したテーブルの一番大きな値を返します。
        /// </summary>
        public int GetMaxNo(string requestID, int identity)
        {
            // Gives the largest [No] in one file, 0 when its table is empty thanks to IFNULL, and
            // -1 when the file does not exist.
            int findRecordNomber = -1;

            if (!IsUsableFile(requestID, identity))
            {
                return findRecordNomber;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" IFNULL(MAX([No]), 0)")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, identity) + "");

            DbParameter[] parameters =
            {
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, identity), JournalMode.Memory))
            {
                object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (obj != null)
                {
                    findRecordNomber = ((int?)obj[0]).GetValueOrDefault();
                }
            }

            return findRecordNomber;
        }

        /// <summary>受信時刻から送信時刻の探索
        /// </summary>
        /// <param name="requestID">接続番号</param>
        /// <param name="dteStartDateTime">開始時刻</param>
        /// <param name="dteRxDateTime">受信時刻</param>
        /// <param name="intSendInterval">送信間隔</param>
        /// <param name="lngBlockNumber">ブロック番号</param>   
        public void Get_NearTxDateTimeRecordNo(string requestID, DateTime dteStartDateTime, DateTime dteRxDateTime, int intSendInterval, bool blnMonStartFlag, ref DateTime dteTxDateTime, ref int lngBlockNumber)
        {
            try
            {
                // Finds the transmit record that belongs to a receive time. First it looks for the
                // latest record sent within one send interval before dteRxDateTime. If none is
                // found it extrapolates from an earlier record or from the start time. The results
                // are written to dteTxDateTime and lngBlockNumber, which are left untouched if an
                // exception is logged.
                int findRecordNo = -1;
                DateTime dteFindTime = DateTime.MinValue;

                /* 前後N秒の送信時刻から送信要求コマンド番号を探す */
                DateTime dteCondTime = dteRxDateTime.AddSeconds(-intSendInterval);
                // The file is chosen by the window's start time, so a window that crosses a day
                // boundary is searched only in the earlier day's file.
                int iCondFileNo = GetIdentify(requestID, dteStartDateTime, dteCondTime);

                // Newest first, with ties broken by the highest [No], so the single row read is
                // the latest record in the window.
                StringBuilder sql = new StringBuilder()
                    .AppendLine(@"SELECT")
                    .AppendLine(@" [MoniRecordNo],")
                    .AppendLine(@" [TxDateTime]")
                    .AppendLine(@"FROM")
                    .AppendLine(@"" + GetTableName(requestID, iCondFileNo) + "")
                    .AppendLine(@"WHERE")
                    .AppendLine(@" [TxDateTime] BETWEEN @StartTxTime AND @EndTxTime")
                    .AppendLine(@"ORDER BY")
                    .AppendLine(@" [TxDateTime] DESC,")
                    .AppendLine(@" [No] DESC");

                DbParameter[] parameters =
                {
                        DBAccessManager.CreateParameter(@"@StartTxTime", dteCondTime),
                        DBAccessManager.CreateParameter(@"@EndTxTime", dteRxDateTime)
                    };

                // Raising an error here sends a missing file to the catch below, which only logs
                // it, so the ref values keep whatever the caller passed in.
                if (!File.Exists(GetAbsoluteFilePath(requestID, iCondFileNo)))
                {
                    throw new SQLiteException(@"送信データDBファイルが存在していません。");
                }

                using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, iCondFileNo), JournalMode.Memory))
                {
                    object[] obj = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                    if (obj != null)
                    {
                        if (obj[0] != null) findRecordNo = (int)obj[0];
                        if (obj[1] != null) dteFindTime = (DateTime)obj[1];
                    }
                }

                /* 存在しなかった場合は時間を推測する */
                if (findRecordNo == -1 && dteFindTime == DateTime.MinValue)
                {
                    // Nothing was found in the window: take the latest record at or before the
                    // receive time in the same file and count whole send intervals forward from
                    // it.
                    StringBuilder sqlsub = new StringBuilder()
                        .AppendLine(@"SELECT")
                        .AppendLine(@" [MoniRecordNo],")
                        .AppendLine(@" [TxDateTime]")
                        .AppendLine(@"FROM")
                        .AppendLine(@"" + GetTableName(requestID, iCondFileNo) + "")
                        .AppendLine(@"WHERE")
                        .AppendLine(@" [TxDateTime] <= @EndTxTime")
                        .AppendLine(@"ORDER BY")
                        .AppendLine(@" [TxDateTime] DESC,")
                        .AppendLine(@" [No] DESC");

                    DbParameter[] subParameters =
                    {
                        DBAccessManager.CreateParameter(@"@StartTxTime", dteCondTime),
                        DBAccessManager.CreateParameter(@"@EndTxTime", dteRxDateTime)
                    };

                    using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, iCondFileNo), JournalMode.Memory))
                    using (DbDataReader reader = DBAccessManager.ExecuteReader(sqlsub.ToString(), subParameters, conn))
                    {
                        // Extrapolates from that record. For example, with an interval of 10,
                        // record 40 sent at 12:00:00 and a receive at 12:00:35, t is 35 seconds,
                        // so 3 intervals give block 43 and a Tx time of 12:00:30.
                        if (reader != null && reader.Read() && !reader.IsDBNull(0) && !reader.IsDBNull(1))
                        {
                            TimeSpan t = dteRxDateTime - reader.GetDateTime(1);
                            lngBlockNumber = reader.GetInt32(0) + (int)(t.TotalSeconds / intSendInterval);
                            dteTxDateTime = reader.GetDateTime(1).AddSeconds((int)(t.TotalSeconds / intSendInterval) * intSendInterval);
                        }
                        else if (dteStartDateTime.ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00")
                        {
                            // No earlier record and no start time (start equal to
                            // DateTime.MinValue): block 0, with the receive time used as the
                            // transmit time.
                            lngBlockNumber = 0;
                            dteTxDateTime = dteRxDateTime;
                        }
                        else
                        {
                            // Counts intervals from the start time, with the first block numbered
                            // 1. For example, a start at 09:00:00, a receive at 09:01:05 and an
                            // interval of 30 give 2 whole intervals, so block 3 and a Tx time of
                            // 09:01:00.
                            TimeSpan t = dteRxDateTime - dteStartDateTime;
                            lngBlockNumber = 1 + (int)(t.TotalSeconds / intSendInterval);
                            dteTxDateTime = dteStartDateTime.AddSeconds((int)(t.TotalSeconds / intSendInterval) * intSendInterval);
                        }
                    }
                    // The extrapolated values are final; the comparison logic below applies only
                    // when the window search found a row.
                    return;
                }

                // A row was found but gave no time, so the transmit time is set to this fixed
                // value. Otherwise, when the monitor-start flag is off, the found time is adopted
                // as it is.
                if (dteFindTime == DateTime.MinValue)
                {
                    dteTxDateTime = DateTime.Parse("1900/01/01 01:05:52");
                }
                else if (!blnMonStartFlag)
                {
                    dteTxDateTime = dteFindTime;
                }

                /* リモートモニタ起動で単発が一つも記録されていない */
                if (findRecordNo == -1)
                {
                    // Reached when a time was read but no record number was.
                    lngBlockNumber = 0;
                }
                else if (blnMonStartFlag)
                {
                    // With the monitor-start flag set, the caller's dteTxDateTime is kept and
                    // compared with the found time. A gap of more than half an interval moves the
                    // block one step. For example, with an interval of 10, found record 40 at
                    // 12:00:00 and a caller time of 12:00:07, the gap of 7 is over 5, so the block
                    // is 41.
                    if ((dteTxDateTime - dteFindTime).TotalSeconds > intSendInterval * 0.5)
                    {
                        lngBlockNumber = findRecordNo + 1;
                    }
                    else if ((dteFindTime - dteTxDateTime).TotalSeconds > intSendInterval * 0.5)
                    {
                        lngBlockNumber = findRecordNo - 1;
                    }
                    else
                    {
                        lngBlockNumber = findRecordNo;
                    }
                }
                else
                {
                    lngBlockNumber = findRecordNo;
                }

            }
            catch (Exception ex)
            {
                // Every failure, including the missing-file case above, ends here. It is logged
                // and not rethrown.
                DBAccessManager.WriteErrorLog(ex);
            }
        }

        /// <summary>リモートモニタ[データ表示]、を取得します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        public List<MonDspMasterModel> GetMonDspMaster(string requestId, int address, string unitKey, string swVer1, string swVer2)
        {
            // Queries file 000 with the key in its internal "TXRX[key,]-address" form and converts
            // the keys of the returned rows back to plain keys. If file 000 is missing, the result
            // is an empty list.
            string internalUnitKey = MakeFilterString(address, unitKey);
            return Clone(address, this.Get(requestId, (con) =>
            {
                return this.monDspMaster.Get(internalUnitKey, swVer1, swVer2, con);
            }), false);
        }

        /// <summary>リモートモニタ[送受信フレーム]、を取得します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        public List<MonTxRxFrameModel> GetMonTxRxFrame(string requestId, int address, string unitKey, string swVer1, string swVer2)
        {
            // Same key round trip as GetMonDspMaster, for the remote monitor transmit/receive
            // frame table.
            string internalUnitKey = MakeFilterString(address, unitKey);
            return Clone(address, this.Get(requestId, (con) =>
            {
                return this.monTxRxFrame.Get(internalUnitKey, swVer1, swVer2, con);
            }), false);
        }

        /// <summary>プレエラー[データ表示]、を取得します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        public List<ErrDspMasterModel> GetErrDspMaster(string requestId, int address, string unitKey, string swVer1, string swVer2)
        {
            // Same key round trip as GetMonDspMaster, for the pre-error display table.
            string internalUnitKey = MakeFilterString(address, unitKey);
            return Clone(address, this.Get(requestId, (con) =>
            {
                return this.errDspMaster.Get(internalUnitKey, swVer1, swVer2, con);
            }), false);
        }

        /// <summary>プレエラー[送信フレーム]、を取得します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="address">アドレス(内部/外部)</param>
        /// <param name="swVer1">ソフトバージョン1</param>
        /// <param name="swVer2">ソフトバージョン2</param>
        public List<ErrTxFrameModel> GetErrTxFrame(string requestId, int address, string unitKey, string swVer1, string swVer2)
        {
            // Same key round trip as GetMonDspMaster, for the pre-error transmit frame table.
            string internalUnitKey = MakeFilterString(address, unitKey);
            return Clone(address, this.Get(requestId, (con) =>
            {
                return this.errTxFrame.Get(internalUnitKey, swVer1, swVer2, con);
            }), false);
        }

        /// <summary>操作ログを返します。
        /// </summary>
        /// <param name="requestId">World.IDTを設定して下さい。</param>
        /// <param name="requests">取得したい操作内容を指定して下さい、省略した場合は全てが検索を行います。</param>
        public List<OperationLogModel> GetOperationLog(string requestId, List<string> requests = null)
        {
            // Reads from file 000; with no file it returns an empty list without calling the
            // operation log helper.
            return this.Get(requestId, (con) => { return this.operationLog.Get(con, requests); });
        }

        /// <summary>存在しているかを確認
        /// </summary>
        public bool Exists(string requestId)
        {
            // True when at least one file matching "{requestId}-??*.dat" exists in
            // SourceDirectory.
            return this.GetFiles(requestId).Any();
        }

        /// <summary>ファイル削除
        /// </summary>
        public int Delete(string requestID)
        {
            // Deletes every file that GetFiles matches and returns how many were deleted, or -1
            // when no source directory is set. An exception from File.Delete propagates, and files
            // deleted before it stay deleted.
            if (string.IsNullOrEmpty(DBAccessManager.SourceDirectory))
            {
                return -1;
            }

            int retValue = 0;
            string[] files = this.GetFiles(requestID);
            if (files == null)
            {
                return -1;
            }

            foreach (string file in files)
            {
                System.IO.File.Delete(file);
                retValue++;
            }

            return retValue;
        }

        /// <summary>リモートモニタ[データ表示]、のCSVを作成します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="unitkeysList">機器情報</param>
        /// <param name="result">作成したCSV文字列</param>
        public bool MakeExportMonDspMasterString(string requestId, List<UnitInfo.UnitKeys> unitkeysList, out string result)
        {
            // The keys are wrapped with MakeFilterString on copies so that they match the stored
            // rows. The result is true only for a non-empty CSV string, which also covers a
            // missing file 000.
            List<UnitInfo.UnitKeys> clone = Clone(unitkeysList);
            result = this.Get(requestId, (con) => { return this.monDspMaster.MakeExportString(clone, con); });
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>リモートモニタ[送受信フレーム]、のCSVを作成します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="unitkeysList">機器情報</param>
        /// <param name="result">作成したCSV文字列</param>
        public bool MakeExportTxRxFrameString(string requestId, List<UnitInfo.UnitKeys> unitkeysList, out string result)
        {
            // Same flow as the display export, for the transmit/receive frame table.
            List<UnitInfo.UnitKeys> clone = Clone(unitkeysList);
            result = this.Get(requestId, (con) => { return this.monTxRxFrame.MakeExportString(clone, con); });
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>操作ログ、のCSVを作成します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="result">作成したCSV文字列</param>
        public bool MakeExportOperationLogString(string requestId, out string result)
        {
            // The operation log export needs no key conversion; it only reads file 000.
            result = this.Get(requestId, (con) => { return this.operationLog.MakeExportString(con); });
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>プレエラー[データ表示]、のCSVを作成します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="unitkeysList">機器情報</param>
        /// <param name="result">作成したCSV文字列</param>
        public bool MakeExportErrDspMasterString(string requestId, List<UnitInfo.UnitKeys> unitkeysList, out string result)
        {
            // Same flow as the remote monitor display export, for the pre-error display table.
            List<UnitInfo.UnitKeys> clone = Clone(unitkeysList);
            result = this.Get(requestId, (con) => { return this.errDspMaster.MakeExportString(clone, con); });
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>プレエラー[送信フレーム]、のCSVを作成します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="unitkeysList">機器情報</param>
        /// <param name="result">作成したCSV文字列</param>
        public bool MakeExportErrTxFrameString(string requestId, List<UnitInfo.UnitKeys> unitkeysList, out string result)
        {
            // Same flow as the remote monitor display export, for the pre-error transmit frame
            // table.
            List<UnitInfo.UnitKeys> clone = Clone(unitkeysList);
            result = this.Get(requestId, (con) => { return this.errTxFrame.MakeExportString(clone, con); });
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>SQLを実行し一つの値を取り出します。IxDBに格納されている値を解析し、読み込むといった使い方で利用します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="func">SELECT結果を取得する方法です。</param>
        private string Get(string requestId, Func<DbConnection, string> func)
        {
            // Runs func on a connection to file 000 that is closed once func returns. An empty
            // string means the file is missing, or that func itself produced nothing.
            string findValue = "";

            if (!IsUsableFile(requestId, 0))
            {
                return findValue;
            }

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestId, 0), JournalMode.Memory))
            {
                findValue = func(conn);
            }

            return findValue;
        }

        /// <summary>SQLを実行しリスト形式で複数の値を取り出します。IxDBに格納されている値を解析し、読み込むといった使い方で利用します。
        /// </summary>
        /// <param name="requestId">World.IDT</param>
        /// <param name="func">SELECT結果を取得する方法です。</param>
        private List<T> Get<T>(string requestId, Func<DbConnection, List<T>> func)
        {
            // List counterpart of the string Get; a missing file 000 gives an empty list and func
            // is not called.
            List<T> findValue = new List<T>();

            if (!IsUsableFile(requestId, 0))
            {
                return findValue;
            }

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestId, 0), JournalMode.Memory))
            {
                findValue = func(conn);
            }

            return findValue;
        }

        /// <summary>
        /// The wrapped key is set on the object that each item's Clone returns. Each entry uses its
        /// own UnitAdrs as the address, whereas the lump Clone below uses one address for all
        /// items.
        /// </summary>
        private List<UnitInfo.UnitKeys> Clone(List<UnitInfo.UnitKeys> unitkeysList)
        {
            List<UnitInfo.UnitKeys> cloneList = new List<UnitInfo.UnitKeys>();

            unitkeysList.ForEach(unitKeys =>
            {
                UnitInfo.UnitKeys clone = (UnitInfo.UnitKeys)unitKeys.Clone();
                clone.UnitKey = TxRxData.MakeFilterString(clone.UnitAdrs, clone.UnitKey);
                cloneList.Add(clone);
            });
            return cloneList;
        }

        /// <summary>機番と時間帯からソートされた単発を取得
        /// </summary>
        public IEnumerable<TxRxDataModel> GetRecordsByAddress(string requestID, int address, int? cycleMin = null, int? cycleMax = null)
        {
            // Collects all rows for one unit address from every existing file in ascending index
            // order, optionally limited to a MoniRecordNo range. Since the indexes are day
            // offsets, the result runs in time order across files.
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();

            /* テーブル名はID順に並んでいるので時間順にソートされる */
            foreach (int identity in GetIdentityList(requestID))
            {
                List<string> conditions = new List<string>();
                // The address and both bounds are ints formatted into the text, so the condition
                // holds only digits and fixed SQL.
                conditions.Add(string.Format(@" [UnitAdrs] = {0}", address));

                /* システム起動：サイクル一覧の監視周期番号(最小値、最大値)を条件に付与 */
                if (cycleMin != null)
                    conditions.Add(string.Format(@" [MoniRecordNo] >= {0}", cycleMin.Value));
                if (cycleMax != null)
                    conditions.Add(string.Format(@" [MoniRecordNo] <= {0}", cycleMax.Value));

                // For example, address 4 with cycleMin 10 gives " [UnitAdrs] = 4 AND
                // [MoniRecordNo] >= 10".
                string condition = string.Join(@" AND ", conditions.ToArray());
                retModels.AddRange(this.Get(identity, requestID, condition));
            }
            return retModels;
        }

        /// <summary>SQLを実行します。
        /// </summary>
        /// <param name="identities">単発のid。又は、ファイルの連続番号</param>
        /// <param name="requestId">World.IDT</param>
        /// <param name="condition">条件</param>
        private List<TxRxDataModel> Get(int identities, string requestId, string condition, DbParameter[] parameters = null)
        {
            // Runs a SELECT of all columns with a caller-built WHERE condition against one file,
            // sorted like the time-range Get. The condition must not be empty, because WHERE is
            // always written.
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();

            if (!IsUsableFile(requestId, identities))
            {
                return retModels;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [No],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [HD+CMOP],")
                .AppendLine(@" [XML],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [Updated],")
                .AppendLine(@" [Comment] ")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestId, identities) + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" " + condition + "")
                .AppendLine(@"ORDER BY")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [No]");

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestId, identities), JournalMode.Memory))
            {
                // A null parameter array is replaced by an empty one, so conditions without
                // placeholders work.
                List<object[]> objs = ExecuteReader(conn, sql.ToString(), parameters ?? new DbParameter[] { });
                retModels.AddRange(MakeTxRxDataModels(objs));
            }
            return retModels;
        }


        #region 処理メソッド
        /// <summary>コピー
        /// </summary>
        public void ExtractSystemMonitorData(string requestID, int ocAddress, int[] connectAddressList)
        {
            // Makes a copy of each data file for the system request "requestID_ocAddress". It
            // renames the copy's table and keeps only rows whose UnitAdrs is 0, ocAddress or one
            // of connectAddressList, plus every row with MoniRecordNo 0. If no source directory is
            // set, it logs and throws before copying anything.
            string[] files = this.GetFiles(requestID);
            if (files == null)
            {
                InvalidOperationException invalidOperationException = new InvalidOperationException("送受信データDBファイルが見つかりません。");
                DBAccessManager.WriteErrorLog(invalidOperationException);
                throw invalidOperationException;
            }

            foreach (string file in files)
            {
                string nameTxt = Path.GetFileNameWithoutExtension(file);
                // The copy belongs to the system request "requestID_ocAddress" (022 gives the
                // system's monitor and unit records that id), so the copy's name becomes
                // "requestID_ocAddress-NNN"; with '_' the next system's GetFiles does not pick it
                // up. The request id is used as a regex pattern, so any regex characters in it
                // change the match.
                string edited = Regex.Replace(nameTxt, requestID, string.Format(@"{0}_{1}", requestID, ocAddress), RegexOptions.IgnoreCase);
                // The copy is written next to the source files in SourceDirectory.
                string absoluteEditedFile = Path.Combine(DBAccessManager.SourceDirectory, edited + @".dat");

                try
                {
                    // The copy's table takes the system request id in GetTableName's form, from
                    // the file's index NNN.
                    int identity = int.Parse(nameTxt.Substring(nameTxt.Length - 3));
                    string editedTable = GetTableName(string.Format(@"{0}_{1}", requestID, ocAddress), identity);
                    // File.Copy without overwrite throws if the copy already exists, so a second
                    // run for the same system fails here and the catch wraps the error.
                    File.Copy(file, absoluteEditedFile);
                    // Renames the table to the new name, which the UPDATE and the DELETE after it
                    // address.
                    CopyOrMoveRecord(absoluteEditedFile, GetTableName(requestID, identity), editedTable);
                    // Address 0 and the system's own address are always kept, in addition to the
                    // connected addresses.
                    List<int> addressList = new List<int>();
                    addressList.Add(0);
                    addressList.Add(ocAddress);
                    addressList.AddRange(connectAddressList);
                    DeleteNotExistraRecord(absoluteEditedFile, editedTable, addressList.ToArray());
                }
                catch (Exception ex)
                {
                    // Files copied before the failing one remain on disk; the wrapped exception
                    // stops the loop.
                    DBAccessManager.WriteErrorLog(ex);
                    throw new Exception(@"ファイルの複製に失敗しました。", ex);
                }
            }
        }

        /// <summary>アドレスの変更を行います。
        /// </summary>
        private void CopyOrMoveRecord(string absoluteEditedFile, string origianlName, string newName)
        {
            // Both statements go in one command text: the table is renamed, and then every
            // occurrence of the old table name inside [HD+CMOP] is replaced with the new name. The
            // names are inserted as text, so a quote in a name would change the statement.
            StringBuilder sql = new StringBuilder(@"ALTER TABLE")
                .AppendLine(@"[" + origianlName + "]")
                .AppendLine(@"RENAME TO")
                .AppendLine(@"[" + newName + "];")
                .AppendLine(@"UPDATE")
                .AppendLine(@"[" + newName + "]")
                .AppendLine(@"SET")
                .AppendLine(@"[HD+CMOP] = REPLACE([HD+CMOP], '" + origianlName + "', '" + newName + "')");

            using (DbConnection conn = DBAccessManager.Connect(absoluteEditedFile, JournalMode.Memory))
            {
                DbParameter[] parameters =
                {
                };
                DBAccessManager.ExecuteNonQuery(sql.ToString(), parameters, conn);
            }
        }


        /// <summary>MULTIフレーなどの存在しない値を削除を行います。
        /// </summary>
        private void DeleteNotExistraRecord(string absoluteEditedFile, string tableName, int[] existraAddressList)
        {
            // Rows with MoniRecordNo 0 survive whatever their address is. For example, the list
            // {0,1,5,6} deletes every other row whose unit address is not 0, 1, 5 or 6.
            StringBuilder sql = new StringBuilder()
                .AppendLine(@"DELETE FROM")
                .AppendLine(@"[" + tableName + "]")
                .AppendLine(@"WHERE")
                .AppendLine(@"[MoniRecordNo] != 0 AND ([UnitAdrs] NOT IN (" + string.Join<int>(@",", existraAddressList) + @"))");

            using (DbConnection conn = DBAccessManager.Connect(absoluteEditedFile, JournalMode.Memory))
            {
                DbParameter[] parameters =
                {
                };
                DBAccessManager.ExecuteNonQuery(sql.ToString(), parameters, conn);
                // VACUUM rebuilds the database file, so the space freed by the DELETE is released
                // from the copy.
                DBAccessManager.ExecuteNonQuery(@"VACUUM [main];", parameters, conn);
            }
        }
        #endregion

        #region 内部ロジック
        /// <summary>
        /// Creates a data file only when it does not exist yet: first the monitor table, from
        /// resource SQL formatted with the table name, and then the lump monitor tables and the
        /// operation log table. If the file already exists, nothing is checked or added.
        /// </summary>
        internal void CreateTable(string requestID, int identity)
        {
            if (string.IsNullOrEmpty(DBAccessManager.SourceDirectory))
            {
                return;
            }

            string absoluteFile = GetAbsoluteFilePath(requestID, identity);
            if (System.IO.File.Exists(absoluteFile))
            {
                return;
            }

            // Creates an empty SQLite database file, which the connection below then fills with
            // the monitor table.
            SQLiteConnection.CreateFile(absoluteFile);
            using (DbConnection conn = DBAccessManager.Connect(absoluteFile, JournalMode.Memory))
            {
                String sql = String.Format(SqlResourceManager.GetString(@"SQL_CREATE_TABLE_IA_TXRX_MONITOR_01"),
                         GetTableName(requestID, identity));

                DbParameter[] parameters =
                {
                };
                DBAccessManager.ExecuteNonQuery(sql.ToString(), parameters, conn);
            }

            // These tables are created in every data file, not only in file 000.
            DBAccessManager.CreateTable(absoluteFile, MonDspMaster.TableName);
            DBAccessManager.CreateTable(absoluteFile, MonTxRxFrame.TableName);
            DBAccessManager.CreateTable(absoluteFile, ErrTxFrame.TableName);
            DBAccessManager.CreateTable(absoluteFile, ErrDspMaster.TableName);

            DBAccessManager.CreateTable(absoluteFile, AbsDatabase<OperationLogModel>.TableName);
        }

        /// <summary>
        /// Builds one text block from all records sent between errorDateTime and dteAddTimeLimit,
        /// across every file in that day range. The header comes from the first file whose reader
        /// gives a non-empty one, and the body parts of all files are appended in index order. An
        /// empty string means no file gave any body.
        /// </summary>
        internal string MakeErrTxFrame(string requestID, DateTime requestTimeStart, DateTime errorDateTime, DateTime dteAddTimeLimit)
        {
            string canSendHeader = "";
            StringBuilder retSequence = new StringBuilder();

            // Both ends are measured from requestTimeStart, so the loop covers every day file
            // between the error time and the limit.
            int firstIdentities = GetIdentify(requestID, requestTimeStart, errorDateTime);
            int lastIdentities = GetIdentify(requestID, requestTimeStart, dteAddTimeLimit);

            for (int i = firstIdentities; i <= lastIdentities; i++)
            {
                if (!IsUsableFile(requestID, i))
                {
                    continue;
                }

                StringBuilder Sql = new StringBuilder();
                Sql.AppendLine(@" SELECT MIN([MoniRecordNo]), ")
                    .AppendLine(@"   [XML], ")
                    .AppendLine(@"   [RxDateTime], ")
                    .AppendLine(@"   [SelfAdrs],  ")
                    .AppendLine(@"   [TxOrRx],  ")
                    .AppendLine(@"   [HD+CMOP],  ")
                    .AppendLine(@"   [UnitAdrs] ")
                    .AppendLine(@" FROM ")
                    .AppendLine(@"" + GetTableName(requestID, i) + "")
                    .AppendLine(@"WHERE ")
                    .AppendLine(@"   [TxDateTime] BETWEEN @StartTime AND @EndTime ");
                DbParameter[] Params =
                {
                    DBAccessManager.CreateParameter(@"@StartTime", errorDateTime),
                    DBAccessManager.CreateParameter(@"@EndTime", dteAddTimeLimit),
                };

                using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, i), JournalMode.Memory))
                using (DbDataReader reader = DBAccessManager.ExecuteReader(Sql.ToString(), Params, conn))
                {
                    if (reader != null)
                    {
                        // The header is taken once; later files only add their rest strings.
                        if (string.IsNullOrEmpty(canSendHeader))
                        {
                            canSendHeader = MonitorInfo.MakeHeaderString(reader);
                        }
                        retSequence.Append(MonitorInfo.MakeRestString(reader));
                    }
                }
            }

            if (retSequence.Length > 0)
            {
                return canSendHeader + retSequence.ToString();
            }
            return string.Empty;

        }

        /// <summary>
        /// Counts whole days from fromTime, with its milliseconds dropped, to toTime. For example,
        /// 2.9 days gives 2. A result below 0 or above 999 falls back to 0, and a fraction of a day
        /// before the start truncates to 0 as well.
        /// </summary>
        internal int GetIdentify(string requestID, DateTime fromTime, DateTime toTime)
        {
            TimeSpan timeSpan = toTime - fromTime.AddMilliseconds(fromTime.Millisecond * -1);
            int diffCount = (int)timeSpan.TotalDays;
            if (0 <= (diffCount) && diffCount <= 999)
            {
                return diffCount;
            }
            return 0;
        }

        /// <summary>
        /// The file index is written as three decimal digits, for example 7 gives
        /// "{requestID}-007.dat". GetTableName writes the same index in hexadecimal, so file 010
        /// holds table "_00a".
        /// </summary>
        internal string GetAbsoluteFilePath(string requestID, int id)
        {
            return Path.Combine(DBAccessManager.SourceDirectory, string.Format(@"{0}-{1}.dat", requestID, id.ToString(@"D3")));
        }

        /// <summary>
        /// Returns null when no source directory is set. Callers that take this null check it, or
        /// return early, or throw.
        /// </summary>
        private string[] GetFiles(string requestID)
        {
            if (string.IsNullOrEmpty(DBAccessManager.SourceDirectory))
            {
                return null;
            }

            // The pattern requires at least two characters between "-" and ".dat", as the data
            // files' three-digit index gives. The underscore in a system copy's name keeps a
            // request's copies out of its own file list.
            string filter = string.Format(@"{0}-??*.dat", requestID);
            return Directory.GetFiles(DBAccessManager.SourceDirectory, filter);
        }

        /// <summary>トランザクションをかけて、テーブルの作成から、挿入作業を行います。(MoniRecordNoは最小が0の記録)
        /// </summary>
        /// <param name="sQLModels">SQL</param>
        /// <param name="RowsAffected">影響を受けるだろう行数(INSERTした順とは限りませんので)</param>
        /// <param name="isSubstanceMonitor">モニタON/OFFの切り替え要求時はtrue、それ以外はfalse</param>
        /// <param name="initial">プログレスバーの開始場所</param>
        /// <param name="end">プログレスバーの終了場所</param>
        private bool Set(List<DBSetModel> sQLModels, out int RowsAffected, bool isSubstanceMonitor = false, int initial = 0, int end = 100)
        {
            // Runs every batch, one file at a time, each inside its own transaction. It returns
            // false when a statement reports a negative count or the run is cancelled, and it
            // rethrows any exception after rolling back the current file's transaction and logging
            // the error.
            bool success = true;
            RowsAffected = 0;

            // all is the total number of statements across every file, and count is how many have
            // run, which together drive the progress value.
            int all = 0;
            int count = 0;

            foreach (DBSetModel databaseSet in sQLModels)
            {
                all += databaseSet.SQLList.Count;
            }

            foreach (DBSetModel databaseSet in sQLModels)
            {
                // Writes open the file with JournalMode.Off, while the read paths use
                // JournalMode.Memory.
                using (DbConnection conn = DBAccessManager.Connect(databaseSet.DBFileName, JournalMode.Off))
                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        /* SQLごとの発行 */
                        foreach (DBSetModel.SQLParameterModel sqlModel in databaseSet.SQLList)
                        {
                            // Cancelling rolls back only the file in progress; files handled
                            // earlier have already been committed.
                            if (IsCancel)
                            {
                                transaction.Rollback();
                                return false;
                            }
                            int ra = DBAccessManager.ExecuteNonQuery(sqlModel.SQL, sqlModel.DbParameter, conn);
                            // A negative count marks failure but does not stop the batch, and it
                            // adds nothing to RowsAffected.
                            success = ra < 0 ? false : success;
                            RowsAffected += ra < 0 ? 0 : ra;
                            count++;

                            /* リモートモニタ起動時はその旨を通知 */
                            if (isSubstanceMonitor)
                            {
                                // Maps progress into the range initial to end. For example, with
                                // 25 of 100 statements done, initial 20 and end 80, the value is
                                // 25/100*60+20 = 35.
                                RaiseProgressUpdate((int)((double)count / (double)all * (end - initial)) + initial);
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // Rollback first, then the log entry, and then the same exception goes to
                        // the caller.
                        transaction.Rollback();
                        DBAccessManager.WriteErrorLog(e);
                        throw;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Reads every row into object arrays, after ConvertDBNull has processed them. A cancel
        /// stops the read and returns the rows gathered so far, and a null reader gives an empty
        /// list.
        /// </summary>
        private List<object[]> ExecuteReader(DbConnection conn, string sql, params DbParameter[] parameters)
        {
            List<object[]> results = new List<object[]>();
            using (DbDataReader dbData = DBAccessManager.ExecuteReader(sql, parameters, conn))
            {
                while (dbData != null && dbData.Read())
                {
                    if (IsCancel)
                    {
                        return results;
                    }
                    object[] result = new object[dbData.FieldCount];
                    dbData.GetValues(result);
                    DBAccessManager.ConvertDBNull(result);
                    results.Add(result);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns only the first row, or null when the reader is null or has no rows. The using
        /// block disposes the reader before the method returns.
        /// </summary>
        private object[] ExecuteReaderSingle(DbConnection con, string sql, params DbParameter[] parameters)
        {
            using (DbDataReader dbData = DBAccessManager.ExecuteReader(sql, parameters, con))
            {
                while (dbData != null && dbData.Read())
                {
                    object[] result2 = new object[dbData.FieldCount];
                    dbData.GetValues(result2);
                    DBAccessManager.ConvertDBNull(result2);
                    return result2;
                }
            }
            return null;
        }

        /// <summary>
        /// Binary search over the sorted file indexes for the file whose MoniRecordNo range
        /// contains recordNo. With one file or none, and whenever the search fails, it returns file
        /// 000.
        /// </summary>
        private RecordInfoModel GetId(string requestID, int recordNo)
        {
            List<int> identities = GetIdentityList(requestID);
            RecordInfoModel model = new RecordInfoModel();
            model.Id = 0;
            model.TableName = GetTableName(requestID, 0);
            if (identities.Count <= 1)
            {
                return model;
            }

            int up = identities.Count - 1;
            int low = 0;
            while (low <= up)
            {
                // The division is done on ints first, so mid is the midpoint rounded down. For
                // example, with low 0 and up 3, mid is 1.
                int mid = (int)Math.Ceiling((double)((low + up) / 2));
                RecordInfoModel tmpModel = this.MakeRecordInfoModel(identities[mid], requestID);
                // A missing file is treated as if its records were all too low, so the search
                // moves to higher indexes.
                if (tmpModel == null)
                {
                    low = mid + 1;
                    continue;
                }
                // For example, with files holding 100–199, 200–299 and 300–399 and recordNo 250,
                // the first probe hits the middle file and returns it directly.
                if (tmpModel.MinRecordNo <= recordNo && recordNo <= tmpModel.MaxRecordNo)
                {
                    return tmpModel;
                }
                if (tmpModel.MaxRecordNo < recordNo)
                {
                    low = mid + 1;
                }
                else if (tmpModel.MinRecordNo > recordNo)
                {
                    up = mid - 1;
                }
            }
            return model;
        }

        #region GetIdentifyの追加
        /// <summary>
        /// Looks up this request's StartTime in TxRxMaster through the base database and converts
        /// txTime into a day index from it. Without a master row the index is 0.
        /// </summary>
        private int GetIdentifyByStartTime(string requestID, DateTime txTime)
        {
            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [StartTime]")
                .AppendLine(@"FROM")
                .AppendLine(@"[TxRxMaster]")
                .AppendLine(@"WHERE")
                .AppendLine(@" [RequestId] = @RequestId");

            DbParameter[] parameters =
            {
                    BaseDBAccessManager.CreateParameter(@"@RequestId", requestID)
                };

            // Uses the base manager's own default database, not a per-request data file.
            using (DbConnection conn = this.BaseDBAccessManager.Connect(JournalMode.Memory))
            {
                object[] objs = this.ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (objs != null)
                {
                    return GetIdentify(requestID, (DateTime)objs[0], txTime);
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans the file names for the three-digit index and keeps the largest. It returns 0 both
        /// when no files exist and when only file 000 does.
        /// </summary>
        private int GetIdentityMax(string requestID)
        {
            int intIdentityMax = 0;

            string[] files = GetFiles(requestID);
            if (files == null)
            {
                return intIdentityMax;
            }

            foreach (string file in files)
            {
                // The pattern is not anchored, and the request id and the "." are read as regex
                // syntax, so names with extra text around the match still count.
                Match match = new Regex(requestID + @"-(?<id>[0-9]{3}).dat", RegexOptions.IgnoreCase).Match(Path.GetFileName(file));
                if (match.Success)
                {
                    int windowId = 0;
                    int.TryParse(match.Groups["id"].Value, out windowId);
                    if (windowId > intIdentityMax)
                    {
                        intIdentityMax = windowId;
                    }
                }
            }

            return intIdentityMax;
        }

        /// <summary>
        /// Same name match as GetIdentityMax, but keeps every index and sorts them ascending.
        /// Callers such as paging and GetId rely on that order.
        /// </summary>
        private List<int> GetIdentityList(string requestID)
        {
            List<int> identities = new List<int>();

            string[] files = GetFiles(requestID);
            if (files == null)
            {
                return identities;
            }

            foreach (string file in files)
            {
                Match match = new Regex(requestID + @"-(?<id>[0-9]{3}).dat", RegexOptions.IgnoreCase).Match(Path.GetFileName(file));
                if (match.Success)
                {
                    int Identity = 0;
                    if (int.TryParse(match.Groups["id"].Value, out Identity))
                    {
                        identities.Add(Identity);
                    }
                }
            }

            // Directory.GetFiles does not promise any order, so the sort is what makes the list
            // ascending.
            identities.Sort();
            return identities;
        }
        #endregion

        #region GetIdの追加
        /// <summary>
        /// Returns null for a missing file. Otherwise it reads the MoniRecordNo range of the file,
        /// ignoring record numbers 0 and 1.
        /// </summary>
        private RecordInfoModel MakeRecordInfoModel(int id, string requestID)
        {
            if (!IsUsableFile(requestID, id))
            {
                return null;
            }

            string tableName = GetTableName(requestID, id);
            RecordInfoModel model = new RecordInfoModel();
            model.Id = id;
            model.TableName = tableName;

            // The table name is put in brackets here, unlike most other queries in this class,
            // which insert it bare.
            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@"MIN([MoniRecordNo]),")
                .AppendLine(@"MAX([MoniRecordNo])")
                .AppendLine(@"FROM")
                .AppendLine(@"[" + tableName + "]")
                .AppendLine(@"WHERE")
                .AppendLine(@" [MoniRecordNo]")
                .AppendLine(@" > 1");
            DbParameter[] parameters =
            {
            };

            using (DbConnection conn = DBAccessManager.Connect(GetAbsoluteFilePath(requestID, id), JournalMode.Memory))
            {
                object[] results = ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (results != null)
                {
                    model.MinRecordNo = (int)results[0];
                    model.MaxRecordNo = (int)results[1];
                }
            }
            return model;
        }
        #endregion

        #region GetIdentifyの追加
        /// <summary>
        /// Returns DateTime.MaxValue when TxRxMaster has no row for the request. GetIdentify then
        /// gives 0 for every time, so all writes go to file 000.
        /// </summary>
        private DateTime MakeStartDateTime(string requestID)
        {
            DateTime targetDateTime = DateTime.MaxValue;
            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [StartTime]")
                .AppendLine(@"FROM")
                .AppendLine(@"[TxRxMaster]")
                .AppendLine(@"WHERE")
                .AppendLine(@" [RequestId] = @RequestId");

            DbParameter[] parameters =
            {
                    BaseDBAccessManager.CreateParameter(@"@RequestId", requestID)
                };

            using (DbConnection conn = this.BaseDBAccessManager.Connect(JournalMode.Memory))
            {

                object[] objs = this.ExecuteReaderSingle(conn, sql.ToString(), parameters);
                if (objs != null)
                {
                    targetDateTime = (DateTime)objs[0];
                }
            }
            return targetDateTime;
        }
        #endregion

        /// <summary>単発(TABLE)の名称を生成します
        /// </summary>
        /// <returns>単発(TABLE)の名称</returns>
        /// <param name="requestID">データベース接続ID</param>
        /// <param name="id">単発の連続番号</param>
        public static string GetTableName(string requestID, int id)
        {
            // The index is written as three lowercase hex digits. For example, 7 gives
            // "{requestID}_007" and 26 gives "{requestID}_01a".
            return string.Format(@"{0}_{1}", requestID, id.ToString(@"x3"));
        }

        /// <summary>
        /// Every read path checks this before opening a file, so that a missing file yields an
        /// empty or -1 result rather than a new empty database.
        /// </summary>
        private bool IsUsableFile(string requestID, int id)
        {
            if (string.IsNullOrEmpty(requestID))
            {
                return false;
            }
            if (string.IsNullOrEmpty(DBAccessManager.SourceDirectory))
            {
                return false;
            }
            return System.IO.File.Exists(GetAbsoluteFilePath(requestID, id));
        }

        private List<TxRxDataModel> MakeTxRxDataModels(List<object[]> objs)
        {
            List<TxRxDataModel> ret = new List<TxRxDataModel>();
            foreach (object[] result in objs)
            {
                ret.Add(MakeTxRxDataModel(result));
            }
            return ret;
        }

        /// <summary>
        /// Maps columns by position, so every SELECT feeding this must list No, MoniRecordNo,
        /// TxDateTime, RxDateTime, SelfAdrs, UnitAdrs, HD+CMOP, XML, TxOrRx, Updated and Comment in
        /// that order. The byte conversions throw for values above 255.
        /// </summary>
        private TxRxDataModel MakeTxRxDataModel(object[] values)
        {
            TxRxDataModel newModel = new TxRxDataModel()
            {
                No = Convert.ToInt32(values[0]),
                MoniRecordNo = Convert.ToInt32(values[1]),
                TxDateTime = Convert.ToDateTime(values[2]),
                RxDateTime = Convert.ToDateTime(values[3]),
                SelfAdrs = Convert.ToByte(values[4]),
                UnitAdrs = Convert.ToByte(values[5]),
                HDCMOP = Convert.ToString(values[6]),
                XML = Convert.ToString(values[7]),
                TxOrRx = Convert.ToByte(values[8]),
                Updated = Convert.ToDateTime(values[9]),
                Comment = Convert.ToString(values[10])
            };
            return newModel;
        }

        /// <summary>単発を取得
        /// </summary>
        private List<TxRxDataModel> GetSingle(int identities, string requestID, int no)
        {
            // Returns every row with exactly this MoniRecordNo in one file, or an empty list when
            // the file is missing.
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();
            if (!IsUsableFile(requestID, identities))
            {
                return retModels;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [No],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [HD+CMOP],")
                .AppendLine(@" [XML],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [Updated], ")
                .AppendLine(@" [Comment] ")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, identities) + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" [MoniRecordNo] = @No");

            DbParameter[] parameters =
            {
                    DBAccessManager.CreateParameter(@"@No", no),
                };

            using (DbConnection conn = this.DBAccessManager.Connect(GetAbsoluteFilePath(requestID, identities), JournalMode.Memory))
            {
                List<object[]> objs = this.ExecuteReader(conn, sql.ToString(), parameters);
                retModels.AddRange(MakeTxRxDataModels(objs));
            }
            return retModels;
        }

        /// <summary>単発を取得
        /// </summary>
        private List<TxRxDataModel> GetReverse(string tableName, int identities, string requestID, int no)
        {
            // Finds the nearest lower record number: rows below no, newest [No] first. Only the
            // leading run of the first MoniRecordNo seen is kept. For example, rows 49, 49, 48 for
            // no 50 return the two rows of 49.
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();
            if (!IsUsableFile(requestID, identities))
            {
                return retModels;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [No],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [HD+CMOP],")
                .AppendLine(@" [XML],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [Updated],")
                .AppendLine(@" [Comment] ")
                .AppendLine(@"FROM")
                .AppendLine(@"" + tableName + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" [MoniRecordNo] < @No")
                .AppendLine(@"ORDER BY")
                .AppendLine(@" [No] DESC");

            DbParameter[] parameters =
            {
                    DBAccessManager.CreateParameter(@"@No", no)
            };

            List<TxRxDataModel> findModels = new List<TxRxDataModel>();
            using (DbConnection conn = this.DBAccessManager.Connect(GetAbsoluteFilePath(requestID, identities), JournalMode.Memory))
            {

                List<object[]> objs = this.ExecuteReader(conn, sql.ToString(), parameters);
                findModels.AddRange(MakeTxRxDataModels(objs));
            }

            /* 最初に見つかった監視周期番号の単発のみを返す */
            int findRecordNo = -1;
            // The run ends at the first different record number. Cancel returns the part of the
            // run collected so far.
            foreach (TxRxDataModel findModel in findModels)
            {
                if (IsCancel)
                {
                    return retModels;
                }
                if (findRecordNo == -1)
                {
                    findRecordNo = findModel.MoniRecordNo;
                }
                if (findModel.MoniRecordNo != findRecordNo)
                {
                    break;
                }
                retModels.Add(findModel);
            }

            return retModels;
        }

        /// <summary>
        /// Takes the rows above no and keeps the first run of equal MoniRecordNo. The query has no
        /// ORDER BY, so that run follows the order SQLite returns the rows in.
        /// </summary>
        private List<TxRxDataModel> GetForward(string tableName, int identities, string requestID, int no)
        {
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();
            if (!IsUsableFile(requestID, identities))
            {
                return retModels;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [No],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [HD+CMOP],")
                .AppendLine(@" [XML],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [Updated],")
                .AppendLine(@" [Comment] ")
                .AppendLine(@"FROM")
                .AppendLine(@"" + tableName + "")
                .AppendLine(@"WHERE")
                .AppendLine(@" [MoniRecordNo] > @No");

            DbParameter[] parameters =
            {
                    DBAccessManager.CreateParameter(@"@No", no)
            };

            List<TxRxDataModel> findModels = new List<TxRxDataModel>();
            using (DbConnection conn = this.DBAccessManager.Connect(GetAbsoluteFilePath(requestID, identities), JournalMode.Memory))
            {
                List<object[]> objs = this.ExecuteReader(conn, sql.ToString(), parameters);
                findModels.AddRange(MakeTxRxDataModels(objs));
            }

            /* 最初に見つかった監視周期番号の単発のみを返す */
            int findRecordNo = -1;
            foreach (TxRxDataModel findModel in findModels)
            {
                if (IsCancel)
                {
                    return retModels;
                }
                if (findRecordNo == -1)
                {
                    findRecordNo = findModel.MoniRecordNo;
                }
                if (findModel.MoniRecordNo != findRecordNo)
                {
                    break;
                }
                retModels.Add(findModel);
            }
            return retModels;
        }

        private List<TxRxDataModel> GetRange(int identities, string requestID)
        {
            // Reads every row of one file's table, unfiltered and unsorted, or returns an empty
            // list when the file is missing.
            List<TxRxDataModel> retModels = new List<TxRxDataModel>();
            if (!IsUsableFile(requestID, identities))
            {
                return retModels;
            }

            StringBuilder sql = new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@" [No],")
                .AppendLine(@" [MoniRecordNo],")
                .AppendLine(@" [TxDateTime],")
                .AppendLine(@" [RxDateTime],")
                .AppendLine(@" [SelfAdrs],")
                .AppendLine(@" [UnitAdrs],")
                .AppendLine(@" [HD+CMOP],")
                .AppendLine(@" [XML],")
                .AppendLine(@" [TxOrRx],")
                .AppendLine(@" [Updated],")
                .AppendLine(@" [Comment] ")
                .AppendLine(@"FROM")
                .AppendLine(@"" + GetTableName(requestID, identities) + "");

            using (DbConnection conn = this.DBAccessManager.Connect(GetAbsoluteFilePath(requestID, identities), JournalMode.Memory))
            {
                List<object[]> objs = this.ExecuteReader(conn, sql.ToString(), null);
                retModels.AddRange(MakeTxRxDataModels(objs));
            }

            return retModels;
        }
        #endregion

        /// <summary>進捗を通知します。
        /// </summary>
        private void RaiseProgressUpdate(int value, object obj = null)
        {
            // Raised only when a handler is attached; the obj argument is not passed on and
            // handlers receive null.
            if (this.ProgressUpdate != null)
            {
                this.ProgressUpdate(value, null);
            }
        }

        /// <summary>
        /// Prepares file 000 for a lump import and runs func on it. The file is created when
        /// missing, the target table is created in it, and -1 is returned when func or the table
        /// creation throws. The address argument is used as the file index, and every caller passes
        /// 0.
        /// </summary>
        private int Set(string requestId, int address, string tableName, Func<DbConnection, int> func)
        {
            int retValue = -1;
            string filePath = GetAbsoluteFilePath(requestId, address);
            // CreateTable is a no-op when no source directory is set, so the table creation below
            // then fails and -1 comes back.
            if (!IsUsableFile(requestId, address))
            {
                this.CreateTable(requestId, address);
            }

            try
            {
                // Needed even for an existing file, because CreateTable skips files that are
                // already on disk.
                this.DBAccessManager.CreateTable(filePath, tableName);
                using (DbConnection conn = this.DBAccessManager.Connect(filePath, JournalMode.Memory))
                {
                    retValue = func(conn);
                }
            }
            catch (Exception ex)
            {
                // Logged but not rethrown, so callers only see -1.
                this.DBAccessManager.WriteErrorLog(ex);
            }
            return retValue;
        }

        #region Clone
        /// <summary>
        /// Returns new list items with their UnitKey converted. isToInternal wraps the key in
        /// "TXRX[key,]-address" for storage, and false strips that wrapper for this address. A key
        /// from another address, or in another form, is left as it is.
        /// </summary>
        private List<T> Clone<T>(int address, List<T> worlds, bool isToInternal) where T : LumpDbModel
        {
            List<T> cloneList = new List<T>();

            worlds.ForEach(world =>
            {
                T clone = (T)world.Clone();
                clone.UnitKey = isToInternal ? (MakeFilterString(address, clone.UnitKey)) : TxRxData.RemoveFilterString(address, clone.UnitKey);
                cloneList.Add(clone);
            });
            return cloneList;
        }
        #endregion

        // MonitorInfo calls these under short names.
        internal string ft(string requestID, DateTime requestTimeStart, DateTime errorDateTime, DateTime dteAddTimeLimit) => MakeErrTxFrame(requestID, requestTimeStart, errorDateTime, dteAddTimeLimit);

        internal int ft(string requestID, DateTime fromTime, DateTime toTime) => GetIdentify(requestID, fromTime, toTime);

        internal void ft(string requestID, int identity) => CreateTable(requestID, identity);

        internal string fw(string requestID, int id) => GetAbsoluteFilePath(requestID, id);
    }
}
