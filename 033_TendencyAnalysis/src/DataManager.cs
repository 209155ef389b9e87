/*
 * Loads one or more SQL Server Compact database files at construction and caches each file's name,
 * cycle and unit attribute list, a merged attribute list sorted by code, and the maintenance item
 * names for each attribute code. Query methods then reopen a stored connection by file index, read
 * from it, and close it again. Index i in the connection list matches index i in the per-file info
 * list, because any file that fails to load ends the process. Extraction depends on call order:
 * GetExtractUnitAdditionalParamCandidate stores a candidate list per series, and GetDBBaseInfo
 * later matches positions in that list against the indices the caller chose when it filters
 * monitor rows. Most query methods return Constants.Result values, log exceptions, and close the
 * connection in a finally block.
 */
namespace TendencyAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlServerCe;
    using System.Globalization;
    using System.Windows.Forms;
    using TendencyAnalysis.Properties;

    /// <summary>
    /// DB接続管理クラスです。
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// ユニット属性一覧を属性コードの昇順にソートする比較処理
        /// </summary>
        private static Comparison<UnitAttributeInfo> attributeCodeComparison;

        /// <summary>
        /// 冷却回路情報の属性か判定する処理
        /// </summary>
        private static Predicate<UnitAttributeInfo> circuitInfoPredicate;

        /// <summary>
        /// SCファイルのコネクションリスト
        /// </summary>
        private List<SqlCeConnection> sqlConList = new List<SqlCeConnection>();

        /// <summary>
        /// SCファイル情報リスト
        /// </summary>
        private List<ScInfo> scInfoList = new List<ScInfo>();

        /// <summary>
        /// SCファイル情報リスト（機種抽出系の共通属性略称、属性コード）
        /// </summary>
        private List<UnitAttributeInfo> unitAttributeInfoList = new List<UnitAttributeInfo>();

        /// <summary>
        /// 機種抽出条件に求める機種付属情報リスト
        /// </summary>
        private List<UnitAdditionalParamInfo> extractUnitAdditionalParamInfoList = new List<UnitAdditionalParamInfo>();

        /// <summary>
        /// 整備データ情報リスト
        /// </summary>
        private List<MainteDataInfo> mainteDataInfoList = new List<MainteDataInfo>();

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public DataManager()
        {
            // Builds an instance with no database files loaded. Every list keeps its empty field
            // initializer, so lookups by name find nothing and loops over files run zero times.
            LogManager.TRACE("");
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="dbFilePathList">DBファイルパス一覧</param>
        public DataManager(List<string> dbFilePathList)
        {
            // Fresh empty lists are set up before InitializeScInfoList because that method appends
            // to unitAttributeInfoList, mainteDataInfoList and extractUnitAdditionalParamInfoList
            // instead of replacing all of them.
            this.scInfoList = new List<ScInfo>();
            this.unitAttributeInfoList = new List<UnitAttributeInfo>();
            this.extractUnitAdditionalParamInfoList = new List<UnitAdditionalParamInfo>();
            this.mainteDataInfoList = new List<MainteDataInfo>();

            this.sqlConList = new List<SqlCeConnection>();

            // All loading happens inside InitializeScInfoList. If a file is missing or unreadable,
            // it shows a message box and ends the process, so an instance that finishes
            // construction holds every listed file.
            LogManager.TRACE(Resources.STR_FuncStart);

            // SC情報リスト初期化
            this.InitializeScInfoList(dbFilePathList);

            LogManager.TRACE(Resources.STR_FuncEnd);
        }

        /// <summary>
        /// SC情報リストの初期化を行います。
        /// </summary>
        /// <param name="dbFilePathList">DBファイルパス一覧</param>
        private void InitializeScInfoList(List<string> dbFilePathList)
        {
            // Opens each path in order and reads its RemoteInfo row and attribute list into
            // scInfoList. It then rebuilds the merged attribute list, merges the maintenance item
            // names, closes the connection and keeps it for later queries. Afterwards each
            // maintenance name list is sorted and two empty candidate slots are added, one per
            // series index.
            LogManager.TRACE(Resources.STR_FuncStart);

            this.scInfoList = new List<ScInfo>();

            // A null or empty path list cannot be loaded: the user sees an error box and
            // Environment.Exit(0) ends the process, so the loop below can rely on at least one
            // path.
            if (dbFilePathList == null || dbFilePathList.Count <= 0)
            {
                LogManager.TRACE(Resources.ERR_ScFileNotFound);

                // 異常時はメッセージ出力し、エラー終了
                MessageBox.Show(Resources.DBFileNotFoundErrMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            // SCファイルのコネクションリストを初期化
            this.sqlConList = new List<SqlCeConnection>();

            // SCファイル毎にDB情報を読み込む
            for (int i = 0; i < dbFilePathList.Count; i++)
            {
                // DBコネクションを作成
                LogManager.TRACE(Resources.STR_ScFilePath + dbFilePathList[i]);

                // The connection string is the path placed between two resource fragments. The
                // connection object starts closed and is opened only inside the try, so the
                // finally block closes it again after reading.
                string sqlScFilePath = Resources.SQLCONNECT_Header_sqlce + dbFilePathList[i] + Resources.SQLCONNECT_Footer_sqlce;
                SqlCeConnection scFileConnect = new SqlCeConnection(sqlScFilePath);

                // DB接続～クローズ
                try
                {
                    // 変数定義
                    Constants.Result result = Constants.Result.OK;

                    // DB接続してRemoteInfoテーブルを読み込む。（サイクル、SC名の取得のため）
                    LogManager.TRACE(Resources.STR_GetRemoteInfoStart + i);
                    // The connection must be open before GetRemoteInfoFromDB and
                    // UpdateMainteDataInfoList run, since both execute readers on the connection
                    // they receive and do not open it themselves.
                    scFileConnect.Open();
                    // scInfoList is passed by ref and is appended to only on success, so a failed
                    // file adds no entry. The process then exits, which keeps scInfoList and
                    // sqlConList the same length and aligned by index.
                    result = this.GetRemoteInfoFromDB(scFileConnect, ref this.scInfoList);
                    if (result != Constants.Result.OK)
                    {
                        LogManager.TRACE(Resources.STR_DbClose);
                        scFileConnect.Close();

                        LogManager.ERROR(Resources.STR_ScFilePath + dbFilePathList[i]);

                        // 異常時はメッセージ出力し、エラー終了
                        MessageBox.Show(Resources.DBInitReadErrMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The exit happens inside the try, so a file whose RemoteInfo table or
                        // attribute list is empty never reaches sqlConList and no later file is
                        // opened.
                        Environment.Exit(0);
                    }

                    // ユニット属性情報リストの初期化
                    if (this.unitAttributeInfoList == null)
                    {
                        this.unitAttributeInfoList = new List<UnitAttributeInfo>();
                    }

                    // The merged list is rebuilt after every file from all scInfoList entries read
                    // so far: it is cleared, then filled with each attribute code once. This call
                    // must follow GetRemoteInfoFromDB, because it reads the entry that call just
                    // added.
                    this.GetExtractAttributeCandidate(ref this.unitAttributeInfoList);

                    // 保守DB項目情報リストの初期化
                    if (this.mainteDataInfoList == null)
                    {
                        this.mainteDataInfoList = new List<MainteDataInfo>();
                    }

                    // Merges this file's pairs of attribute code and maintenance header name into
                    // mainteDataInfoList. Entries from earlier files stay, and exact duplicates
                    // are skipped.
                    this.UpdateMainteDataInfoList(scFileConnect);

                    LogManager.TRACE(Resources.STR_GetI00AllReocrdEnd + i);
                }
                catch (Exception ex)
                {
                    // 例外ログ出力
                    LogManager.ERROR(ex.TargetSite.ToString());
                    // Any exception thrown while reading, such as a failed Open or a cast on an
                    // unexpected column type, shows an error box and ends the process, so a partly
                    // loaded instance is never returned to a caller.
                    LogManager.ERROR(ex.ToString());

                    // 異常時はメッセージ出力し、エラー終了
                    MessageBox.Show(Resources.DBInitExceptionMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                finally
                {
                    // DB接続クローズ
                    LogManager.TRACE(Resources.STR_DbClose);
                    // Closing here puts the file back in a closed state. Later public methods
                    // reopen sqlConList[index] and close it again in their own finally blocks.
                    scFileConnect.Close();
                }

                // The connection is stored after closing, so every connection in sqlConList stays
                // closed between calls. Its position equals the file's position in dbFilePathList
                // and in scInfoList.
                this.sqlConList.Add(scFileConnect);

                // ユニット属性一覧データを属性コードの昇順にソートする。
                this.unitAttributeInfoList.Sort(attributeCodeComparison ?? (attributeCodeComparison = GetAttributeName));
            }

            // The merged attribute list was sorted by code after each file through the cached
            // comparison GetAttributeName. Here each maintenance name list is sorted in default
            // string order, so GetMaintenanceDataList returns names in that order.
            for (int i = 0; i < this.mainteDataInfoList.Count; i++)
            {
                this.mainteDataInfoList[i].mainteDataList.Sort();
            }

            // 機種抽出系の機種付属情報格納
            for (int i = 0; i < 2; i++)
            {
                // Exactly two empty candidate entries are added.
                // GetExtractUnitAdditionalParamCandidate overwrites them and GetMonitorInfo reads
                // them by (int)series, so only series values 0 and 1 have a slot. A slot read
                // before it is filled holds empty lists.
                UnitAdditionalParamInfo tmp = new UnitAdditionalParamInfo();
                this.extractUnitAdditionalParamInfoList.Add(tmp);
            }
        }

        /// <summary>
        /// SC情報リスト取得
        /// </summary>
        /// <param name="resultScInfoList">SC情報リスト</param>
        public void GetSCInfoList(ref List<ScInfo> resultScInfoList)
        {
            // Returns the internal list itself rather than a copy, so any change the caller makes
            // to the list or to its ScInfo entries is seen by every later method here.
            LogManager.TRACE("");
            resultScInfoList = this.scInfoList;

            // 確認用ログ出力（SCファイル名、サイクル、ユニット属性情報）
            LogManager.TRACE(Resources.Str_ViewInfoScCount + this.scInfoList.Count);
            // Trace output only: for each file, its name, its cycle, and every attribute code and
            // name it declared.
            for (int i = 0; i < this.scInfoList.Count; i++)
            {
                LogManager.TRACE(Resources.Str_ViewInfoScStart + i);
                LogManager.TRACE(Resources.Str_ViewInfoScName + this.scInfoList[i].scName);
                LogManager.TRACE(Resources.Str_ViewInfoScCycle + this.scInfoList[i].cycle);

                // ユニット属性情報の確認
                for (int j = 0; j < this.scInfoList[i].unitAttributeInfoList.Count; j++)
                {
                    LogManager.TRACE(Resources.Str_ViewInfoUnitAttributeCode + this.scInfoList[i].unitAttributeInfoList[j].attributeCode);
                    LogManager.TRACE(Resources.Str_ViewInfoUnitAttributeName + this.scInfoList[i].unitAttributeInfoList[j].attributeName);
                }
            }
        }

        /// <summary>
        /// RemoteInfoからSC情報リストを取得。
        /// 取得したリモートIDのサイクル、SC名順に取得。引数のSC情報リストにADDします。
        /// </summary>
        /// <param name="sqlConnect">DB情報</param>
        /// <param name="scInfoList">SC情報リスト</param>
        /// <returns>Result</returns>
        private Constants.Result GetRemoteInfoFromDB(SqlCeConnection sqlConnect, ref List<ScInfo> scInfoList)
        {
            // Reads only the first RemoteInfo row and ignores any others. That row supplies the
            // file's name and cycle; the file's own attribute list is then loaded on the same open
            // connection.
            LogManager.TRACE(Resources.STR_FuncStart);

            // 読み込みRemoteInfoテーブル実行
            string sqlSentence = Resources.SQL_SELECT_REMOTEINFO_DB;
            SqlCeCommand remoteInfoCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataRemoteInfoSql = remoteInfoCmdSql.ExecuteReader();
            // Without a row the file has no name or cycle, so the reader and command are released
            // and DB_REC_EMPTY is returned without adding anything to the list.
            if (!dataRemoteInfoSql.Read())
            {
                // クローズ
                dataRemoteInfoSql.Close();
                remoteInfoCmdSql.Dispose();

                // エラー出力して、レコード無しを返却
                LogManager.ERROR(Resources.ERR_ScRemoteInfoTableNoRecord);
                return Constants.Result.DB_REC_EMPTY;
            }

            // 取得した値でSCファイル情報のインスタンスを作成（SC名、サイクル）
            ScInfo tmpScInfo = new ScInfo();
            // The direct casts need a text name column and a 16-bit cycle column. A NULL or a
            // different type throws InvalidCastException, which the caller's catch turns into an
            // exit.
            tmpScInfo.scName = (string)dataRemoteInfoSql[Resources.COL_SCName];
            tmpScInfo.cycle = (Int16)dataRemoteInfoSql[Resources.COL_Cycle];

            // クローズ
            dataRemoteInfoSql.Close();
            // The reader and command are released before the attribute query runs on the same
            // connection.
            remoteInfoCmdSql.Dispose();

            // ユニット属性種別情報リストを初期化
            tmpScInfo.unitAttributeInfoList = new List<UnitAttributeInfo>();

            // ユニット属性種別情報（I00テーブル）を読み込む
            LogManager.TRACE(Resources.STR_GetI00_ALLrecordStart + tmpScInfo.cycle);
            // A file with no attribute rows makes this call return DB_REC_EMPTY, and the file is
            // not added. The caller treats that as a load failure.
            Constants.Result result = this.GetUnitAttributeInfoFromDB(sqlConnect, ref tmpScInfo.unitAttributeInfoList);
            if (result != Constants.Result.OK)
            {
                LogManager.TRACE(Resources.STR_GetI00_ALLrecordStart + tmpScInfo.cycle);
                return result;
            }

            // SCファイル情報リストに保存
            scInfoList.Add(tmpScInfo);

            LogManager.TRACE(Resources.STR_FuncEnd);

            // 正常終了（Resultをリターン）
            return Constants.Result.OK;
        }


        /// <summary>
        /// ユニット属性種別情報を取得します。
        /// </summary>
        /// <param name="sqlConnect">DB情報</param>
        /// <param name="unitAttributeInfoList">DBから抽出したユニット属性一覧</param>
        /// <returns>Result</returns>
        private Constants.Result GetUnitAttributeInfoFromDB(SqlCeConnection sqlConnect, ref List<UnitAttributeInfo> unitAttributeInfoList)
        {
            // Appends one UnitAttributeInfo per row to the list passed in, casting the code to
            // short and the common abbreviation to string. The list is not cleared first, so the
            // empty check below also counts entries that were already there.
            LogManager.TRACE(Resources.STR_FuncStart);

            // データ取得（属性一覧を取得。）
            string sqlSentence = Resources.SQL_SELECT_UNIT_ATTRIBUTE_INFO;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // レコードの読み込み処理 
            while (dataSqlSdr.Read())
            {
                // 属性情報インスタンスの設定
                UnitAttributeInfo tmpUnitAttributeInfo = new UnitAttributeInfo();
                tmpUnitAttributeInfo.attributeCode = (short)dataSqlSdr[Resources.COL_AttributeCode];
                tmpUnitAttributeInfo.attributeName = (string) dataSqlSdr[Resources.COL_CommonAttributeInfo];

                // ログ出力
                LogManager.TRACE(Resources.STR_GetUnitAttributeInfo + tmpUnitAttributeInfo.attributeCode + Resources.STR_Space2 + tmpUnitAttributeInfo.attributeName);

                unitAttributeInfoList.Add(tmpUnitAttributeInfo);
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();

            // 取得結果の件数が０件の時
            if (unitAttributeInfoList.Count <= 0)
            {
                // Only a list that is still empty after reading counts as an error. The reader and
                // command were already released above, so the early return needs no further
                // cleanup.
                LogManager.ERROR(Resources.STR_GetUnitAttributeInfoIsZero);

                // レコード無しを返却
                return Constants.Result.DB_REC_EMPTY;
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            // 正常終了（Resultをリターン）
            return Constants.Result.OK;
        }

        /// <summary>
        /// 機種抽出条件候補取得
        /// </summary>
        /// <param name="unitAttributeInfoList">ユニット属性情報一覧</param>
        public void GetExtractAttributeCandidate(ref List<UnitAttributeInfo> unitAttributeInfoList)
        {
            // Rebuilds the merged attribute list: for each code, the first file in scInfoList
            // order that declares it supplies the name. Example: file 0 has codes 1 and 2 named A
            // and B, file 1 has codes 2 and 3 named C and D; the result is 1 A, 2 B, 3 D, in the
            // order met, until the caller sorts it. The caller's list object is reused through
            // Clear, so existing references to it stay valid.
            LogManager.TRACE(Resources.STR_FuncStart);

            // リスト初期化
            unitAttributeInfoList.Clear();

            // 全てのSCファイル一覧をループしてユニット属性種別情報を重複なく集める
            int i;
            int scIndex;
            UnitAttributeInfo tmpUnitAttribute;
            for (scIndex = 0; scIndex < this.scInfoList.Count; scIndex++)
            {
                for (int unitInfoIndex = 0; unitInfoIndex < this.scInfoList[scIndex].unitAttributeInfoList.Count; unitInfoIndex++)
                {
                    LogManager.TRACE(Resources.STR_UnitAttributeCode + this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeCode);
                    // Matching is by code only, so if a later file gives the same code a different
                    // name, that name is dropped. FindIndex scans the whole merged list for each
                    // attribute of each file.
                    i = unitAttributeInfoList.FindIndex(unitInfoFind => unitInfoFind.attributeCode == this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeCode);
                    if (i < 0)
                    {
                        // 属性コードが重複していなかったら、機種属性コードとユニット属性略称を保存
                        LogManager.TRACE(Resources.STR_UnitAttributeName + this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeName);
                        // A new object is stored instead of the per-file entry, so the merged list
                        // shares no instances with scInfoList.
                        tmpUnitAttribute = new UnitAttributeInfo();
                        tmpUnitAttribute.attributeCode = this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeCode;
                        tmpUnitAttribute.attributeName = this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeName;
                        unitAttributeInfoList.Add(tmpUnitAttribute);
                    }
                }
            }

            LogManager.TRACE(Resources.STR_FuncEnd);
        }

        /// <summary>
        /// 機種抽出系の追加パラメータを解析して、各プロパティ属性に値を格納します
        /// </summary>
        /// <param name="series">通常・更新</param>
        /// <param name="attributeName">機種系列名称</param>
        /// <param name="scIndexList">SCインデックス番号</param>
        /// <param name="resultUnitAdditionalParamInfo">機種抽出系の機種付属情報</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetExtractUnitAdditionalParamCandidate(Constants.Series series, string attributeName, List<int> scIndexList, out UnitAdditionalParamInfo resultUnitAdditionalParamInfo)
        {
            // Looks up the code for attributeName in the merged list. For each requested file
            // index it then merges that file's type names, versions and capacities for that code
            // into one candidate set. The set is stored for the series, and a separate deep copy
            // is returned, so the caller may change its lists without touching the stored ones.
            // List positions matter, because GetMonitorInfo later compares a row's position in the
            // stored lists with the indices in the extraction condition.
            LogManager.TRACE(Resources.STR_FuncStart);
            resultUnitAdditionalParamInfo = new UnitAdditionalParamInfo();

            // 機種属性略称から属性コードの検索
            int unitInfoIndex = this.unitAttributeInfoList.FindIndex(unitInfoFind => unitInfoFind.attributeName == attributeName);
            // An unknown name returns NG with an empty result object and leaves the stored
            // candidates for this series unchanged.
            if (unitInfoIndex < 0)
            {
                // なかったらNGリターン
                return Constants.Result.NG;
            }

            short attributeCode = this.unitAttributeInfoList[unitInfoIndex].attributeCode;

            LogManager.TRACE(Resources.STR_UnitAttributeName + attributeName + Resources.STR_UnitAttributeCode + attributeCode);

            // 機種付属情報（対象SCファイル分を集約）
            UnitAdditionalParamInfo tmpGetUnitInfo = new UnitAdditionalParamInfo();
            // scIndexList holds positions in sqlConList. A repeated index only repeats work,
            // because GetUnitAdditionalParamInfo skips values it already holds.
            for (int i = 0; i < scIndexList.Count; i++)
            {
                int scIndex = scIndexList[i];

                LogManager.TRACE(Resources.STR_Index + scIndexList[i]);

                // DB接続～クローズ
                try
                {
                    // Each connection is opened only for this read and is closed in finally,
                    // including when an exception makes the method return NG.
                    LogManager.TRACE(Resources.STR_DbOpen);

                    // DB接続
                    this.sqlConList[scIndex].Open();

                    // 機種付属情報をDBから取得
                    this.GetUnitAdditionalParamInfo(this.sqlConList[scIndex], attributeCode, ref tmpGetUnitInfo);
                }
                catch (Exception ex)
                {
                    // 例外ログ出力
                    LogManager.ERROR(ex.TargetSite.ToString());
                    LogManager.ERROR(ex.ToString());
                    LogManager.TRACE(Resources.STR_FuncEnd);
                    // A failure on any file ends the whole call. Values gathered from earlier
                    // files are discarded, and the stored candidates for the series keep their
                    // previous contents.
                    return Constants.Result.NG;
                }
                finally
                {
                    // DB接続クローズ
                    LogManager.TRACE(Resources.STR_DbClose);
                    this.sqlConList[scIndex].Close();
                }
            }
            {
                // 機種抽出候補を機種抽出系のフィールド変数にセット
                this.extractUnitAdditionalParamInfoList[(int)series] = this.CopyUnitAdditionalParamInfo(tmpGetUnitInfo);

                // 取得結果を返却
                resultUnitAdditionalParamInfo = this.CopyUnitAdditionalParamInfo(tmpGetUnitInfo);
            }
            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// 対象のSCファイル毎の機種付属情報を取得し、各プロパティ属性のList<T>に未登録だったら格納します。
        /// </summary>
        /// <param name="sqlConnect">DB接続クラス</param>
        /// <param name="attributeCode">属性コード</param>
        /// <param name="unitAdditionalParamInfo">機種付属情報</param>
        private void GetUnitAdditionalParamInfo(SqlCeConnection sqlConnect, Int16 attributeCode, ref UnitAdditionalParamInfo unitAdditionalParamInfo)
        {
            // Adds this file's distinct values for one attribute code to the three lists of the
            // object passed in, skipping values already there from this or earlier files. Each
            // list is deduplicated on its own, so the lists are not aligned by row. Example: rows
            // (A, 1.0, 5), (A, 1.1, 5), (B, 1.0, 7) give type names A and B, versions 1.0 and 1.1,
            // and capacities 5 and 7.
            LogManager.TRACE(Resources.STR_FuncStart);

            // 機種付属情報のnullチェック
            if (unitAdditionalParamInfo == null)
            {
                // A null object, or any null list among the three checks, makes the method return
                // without querying. Nothing is added and the caller gets no error.
                LogManager.TRACE(Resources.STR_unitAdditionalParamInfoIsNull);
                return;
            }

            // 機種系列名称nullチェック
            if (unitAdditionalParamInfo.TypeNameList == null)
            {
                LogManager.TRACE(Resources.STR_unitTypeNameIsNull);
                return;
            }

            // ソフトバージョンnullチェック
            if (unitAdditionalParamInfo.VersionList == null)
            {
                LogManager.TRACE(Resources.STR_unitVersionIsNull);
                return;
            }

            // 容量コードnullチェック
            if (unitAdditionalParamInfo.CapacityList == null)
            {
                LogManager.TRACE(Resources.STR_unitCapacityIsNull);
                return;
            }

            // SQLの実行 
            string sqlSentence = Resources.SQL_SELECT_UNIT_ADDITIONAL_PARAM + attributeCode;
            // The attribute code's decimal text is appended directly to the end of the resource
            // SQL; for example, code 12 adds the characters 12 at the end.
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // レコード読み込み開始
            while (dataSqlSdr.Read())
            {
                // レコードから機種系列名称、ソフトバージョン、容量を取得
                string typeName = (string)dataSqlSdr[Resources.COL_TypeAbbreviation];
                string version = (string)dataSqlSdr[Resources.COL_Version];
                // The casts expect text for the type abbreviation and the version and a 16-bit
                // capacity. A NULL in any of them throws, and the caller reports that as NG.
                Int16 capacity = (Int16)dataSqlSdr[Resources.COL_Capacity];

                LogManager.TRACE(Resources.STR_GetUnitTypeName + typeName + Resources.STR_ViewInfoVersion + version + Resources.STR_ViewInfoCapacity + capacity);

                // The comparison is exact, case-sensitive string equality, so values that differ
                // only in case or spacing are kept as separate entries.
                if (unitAdditionalParamInfo.TypeNameList.FindIndex(typeNameFind => typeNameFind == typeName) < 0)
                {
                    // 機種系列名称が無かったら格納（重複したものは格納しない）
                    LogManager.TRACE(Resources.STR_TypeNameIsNotInUnitAdditionalParamInfo);
                    unitAdditionalParamInfo.TypeNameList.Add(typeName);
                }
                if (unitAdditionalParamInfo.VersionList.FindIndex(versionFind => versionFind == version) < 0)
                {
                    // ソフトバージョンが無かったら格納（重複したものは格納しない）
                    LogManager.TRACE(Resources.STR_VersionIsNotInUnitAdditionalParamInfo);
                    unitAdditionalParamInfo.VersionList.Add(version);
                }
                if (unitAdditionalParamInfo.CapacityList.FindIndex(capacityFind => capacityFind == capacity) < 0)
                {
                    // 容量コードが無かったら格納（重複したものは格納しない）
                    LogManager.TRACE(Resources.STR_CapacityIsNotInUnitAdditionalParamInfo);
                    unitAdditionalParamInfo.CapacityList.Add(capacity);
                }
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
            LogManager.TRACE(Resources.STR_FuncEnd);
        }

        /// <summary>
        /// <para>機種付属情報のList<>型のプロパティ属性をDeepCopyします。</para>
        /// </summary>
        /// <param name="unitAdditionalParamInfo">ソースの機種付属情報</param>
        /// <returns>新しく複製した機種付属情報</returns>
        private UnitAdditionalParamInfo CopyUnitAdditionalParamInfo(UnitAdditionalParamInfo unitAdditionalParamInfo)
        {
            // 機種付属情報のnullチェック
            if (unitAdditionalParamInfo == null ||
                unitAdditionalParamInfo.TypeNameList == null ||
                unitAdditionalParamInfo.VersionList == null ||
                unitAdditionalParamInfo.CapacityList == null)
            {
                // Returns null when the source or any of its lists is null. Otherwise each list is
                // rebuilt element by element; strings are immutable and Int16 is a value type, so
                // the copy shares nothing mutable with the source.
                return null;
            }

            // 機種付属情報の機種系列名称のDeepCopy
            UnitAdditionalParamInfo copyUnitAdditionalParamInfo = new UnitAdditionalParamInfo();
            copyUnitAdditionalParamInfo.TypeNameList = new List<string>();
            for (int i = 0; i < unitAdditionalParamInfo.TypeNameList.Count; i++)
            {
                copyUnitAdditionalParamInfo.TypeNameList.Add(unitAdditionalParamInfo.TypeNameList[i]);
            }

            // 機種付属情報のソフトバージョンをDeepCopy
            copyUnitAdditionalParamInfo.VersionList = new List<string>();
            for (int j = 0; j < unitAdditionalParamInfo.VersionList.Count; j++)
            {
                copyUnitAdditionalParamInfo.VersionList.Add(unitAdditionalParamInfo.VersionList[j]);
            }

            // 機種付属情報の容量コードをDeepCopy
            copyUnitAdditionalParamInfo.CapacityList = new List<Int16>();
            for (int k = 0; k < unitAdditionalParamInfo.CapacityList.Count; k++)
            {
                copyUnitAdditionalParamInfo.CapacityList.Add(unitAdditionalParamInfo.CapacityList[k]);
            }

            return copyUnitAdditionalParamInfo;
        }

        /// <summary>
        /// 整備データリスト更新処理
        /// </summary>
        /// <returns>処理結果</returns>
        public Constants.Result UpdateMaintenanceDataList()
        {
            // Re-reads maintenance item names from every loaded file and merges them into the
            // existing lists. Entries are only added here, so a name that has since left a file
            // stays listed.
            LogManager.TRACE(Resources.STR_FuncStart);

            // SCファイル毎に保守DB項目情報を更新
            for (int scIndex = 0; scIndex < this.scInfoList.Count; scIndex++)
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続～クローズ
                try
                {
                    // The loop runs up to scInfoList.Count but indexes sqlConList, which relies on
                    // both lists having the same length; loading ensures that.
                    this.sqlConList[scIndex].Open();

                    this.UpdateMainteDataInfoList(this.sqlConList[scIndex]);
                }
                catch (Exception ex)
                {
                    // 例外ログ出力
                    LogManager.ERROR(ex.TargetSite.ToString());
                    LogManager.ERROR(ex.ToString());
                    LogManager.TRACE(Resources.STR_FuncEnd);
                    // An exception stops the pass. Files after the failing one are not merged and
                    // the final sort is skipped, but names added before the failure remain.
                    return Constants.Result.NG;
                }
                finally
                {
                    // DB接続クローズ
                    LogManager.TRACE(Resources.STR_DbClose);
                    this.sqlConList[scIndex].Close();
                }
            }

            for (int i = 0; i < this.mainteDataInfoList.Count; i++)
            {
                // The lists are sorted again because names merged from files are appended at the
                // end of each list.
                this.mainteDataInfoList[i].mainteDataList.Sort();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// 保守項目一覧検索処理
        /// </summary>
        /// <param name="typeName">機種系統系列名称</param>
        /// <param name="maintenaceDataList">機種データリスト</param>
        public void GetMaintenanceDataList(string typeName, ref List<string> maintenaceDataList)
        {
            // Maps a type name to its attribute code through the merged list, then to that code's
            // maintenance names. An unknown name, or a code with no maintenance items, leaves the
            // caller holding a new empty list.
            LogManager.TRACE(Resources.STR_TypeName + typeName);

            // 機種データリストを初期化
            maintenaceDataList = new List<string>();

            // 属性コードの取得
            int unitAttributeI00Index = this.unitAttributeInfoList.FindIndex(unitAttributeInfoFind => unitAttributeInfoFind.attributeName == typeName);
            if (unitAttributeI00Index < 0)
            {
                LogManager.TRACE(Resources.ERR_StrTypeBname);
                return;
            }

            short attributeCode = this.unitAttributeInfoList[unitAttributeI00Index].attributeCode;

            // mainteDataInfoListから属性コードの保守データをListで取得
            int mainteDataLstIndex = this.mainteDataInfoList.FindIndex(mainteDataInfoFind => mainteDataInfoFind.attributeCode == attributeCode);
            // On success the caller receives the stored list itself, not a copy. Editing it
            // changes what later calls return and what UpdateMaintenanceDataList merges into.
            if (mainteDataLstIndex < 0)
            {
                LogManager.TRACE(Resources.ERR_MaintenanceItems);
                return;
            }

            // Listをリターンさせる
            maintenaceDataList = this.mainteDataInfoList[mainteDataLstIndex].mainteDataList;
        }

        /// <summary>
        /// 対象のSCファイルの（属性コード、保守ヘッダー名称）の組み合わせを保守DB項目リストにADDします。
        /// </summary>
        /// <param name="sqlCon">SCファイルのDB接続（Sqlコネクションクラス）</param>
        public void UpdateMainteDataInfoList(SqlCeConnection sqlCon)
        {
            // Needs a connection that is already open. Groups header names by attribute code: a
            // code seen for the first time gets a new entry appended at the end, which is why its
            // index is Count - 1. Example: rows (5, P), (5, Q), (7, P), (5, P) give code 5 with P
            // and Q, and code 7 with P.
            LogManager.TRACE(Resources.STR_FuncStart);

            // 保守DB項目の取得
            string sqlSentence = Resources.SQL_SELECT_MAINTE_ITEM;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlCon);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // レコード読み込み開始
            while (dataSqlSdr.Read())
            {
                // The name column must hold text and the code column a 16-bit value. The casts
                // throw on NULL, and the exception reaches the caller's catch.
                string mainteData = (string)dataSqlSdr[Resources.Col_MaintenanceHeaderName];
                LogManager.TRACE(Resources.ViewInfoMaintItemStr + mainteData);
                short attributeCode = (short)dataSqlSdr[Resources.COL_AttributeCode];

                // 保守DB項目情報リストから指定した属性コードが存在するか検索
                int mainteDataLstIndex = this.mainteDataInfoList.FindIndex(mainteDataInfoFind => mainteDataInfoFind.attributeCode == attributeCode);
                if (mainteDataLstIndex < 0)
                {
                    // 見つからなければ、保守DB項目情報を作成してリストにADD
                    LogManager.TRACE(Resources.ADD_MainteDataInfoList + attributeCode);
                    MainteDataInfo tmpMainteDataInfo = new MainteDataInfo();

                    // 保守DB項目リストを初期化して属性コードを保存
                    tmpMainteDataInfo.mainteDataList = new List<string>();
                    tmpMainteDataInfo.attributeCode = attributeCode;

                    // 保守DB項目情報リストにADD
                    this.mainteDataInfoList.Add(tmpMainteDataInfo);

                    // 追加した要素のインデックス
                    mainteDataLstIndex = this.mainteDataInfoList.Count - 1;
                }

                // 保守データリストに保守DBのレコードセットの保守ヘッダー名称が無かったら格納
                int mainteDataIndex = this.mainteDataInfoList[mainteDataLstIndex].mainteDataList.FindIndex(mainteDataListFind => mainteDataListFind == mainteData);
                // Names are compared exactly, so a name repeated within a file or across files is
                // stored once per code.
                if (mainteDataIndex < 0)
                {
                    LogManager.TRACE(Resources.ADD_MainteDataInfo + mainteData);
                    this.mainteDataInfoList[mainteDataLstIndex].mainteDataList.Add(mainteData);
                }
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
        }

        /// <summary>
        /// 対象年月抽出条件の年月時分リスト取得
        /// </summary>
        /// <param name="scIndex">SCファイルへのインデックス</param>
        /// <param name="monDateTimeInfoList">MON日時情報リスト</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetMonitorDateTimeInfoList(int scIndex, ref List<MonDateTimeInfo> monDateTimeInfoList)
        {
            // Appends one MonDateTimeInfo per row of the file at scIndex and does not clear the
            // list. The caller owns the list, and repeated calls keep adding to it.
            LogManager.TRACE(Resources.STR_Index + scIndex);

            // DB接続～クローズ
            try
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続
                this.sqlConList[scIndex].Open();

                // データの年月時分をDBから取得して、リストに追加
                this.GetRecordDateTimeInfo(this.sqlConList[scIndex], ref monDateTimeInfoList);
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.TRACE(Resources.STR_FuncEnd);
                // Any exception, such as a failed Open or a failed cast, returns NG. Rows appended
                // before the failure stay in the caller's list.
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// I60テーブルからレコード全件を走査して日時情報をリストに追加します
        /// </summary>
        /// <param name="sqlConnect">SCファイルのDB接続</param>
        /// <param name="monDateTimeInfoList">日時情報を格納するリスト</param>
        private void GetRecordDateTimeInfo(SqlCeConnection sqlConnect, ref List<MonDateTimeInfo> monDateTimeInfoList)
        {
            // Reads every row the query returns, in the order it returns them. The date column
            // must be a DateTime and the record number a 32-bit int, or the cast throws.
            LogManager.TRACE("");
            string sqlSentence = Resources.SQL_SELECT_I60_MONITOR;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // レコードの読み込み処理 
            while (dataSqlSdr.Read())
            {
                MonDateTimeInfo tmpMonDateTime = new MonDateTimeInfo();

                // MON日時とレコードNOを格納
                tmpMonDateTime.monDateTime = (DateTime)dataSqlSdr[Resources.COL_MonDateTime];
                tmpMonDateTime.recordNo = (int)dataSqlSdr[Resources.COL_RecordNo];

                monDateTimeInfoList.Add(tmpMonDateTime);
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
        }

        /// <summary>
        /// 抽出データ取得。
        /// </summary>
        /// <param name="series">通常・更新データの識別</param>
        /// <param name="extractCondition">抽出条件</param>
        /// <param name="dbBaseInfo">DBベース情報</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDBBaseInfo(Constants.Series series, ControllerSettings.ExtractCondition extractCondition, Controller.DBBaseInfo dbBaseInfo)
        {
            // Builds one DBExtractInfo for each listed file that declares the requested unit type,
            // holding the file's index, name and cycle and the monitor rows that pass the series
            // filter. Files without the type are skipped, so the result can hold fewer entries
            // than structureList, or none.
            LogManager.TRACE(Resources.STR_UnitName + extractCondition.unitType);
            dbBaseInfo.dbExtractInfoList = new List<Controller.DBExtractInfo>();

            // SCファイル単位でDBを取得
            for (int i = 0; i < extractCondition.structureList.Count; i++)
            {
                // The type is looked up in this file's own attribute list, not the merged one, so
                // the code used for the monitor query is the code this file assigns.
                int scIndex = extractCondition.structureList[i];

                // I00からunitTypeで指定した機種属性略称を検索する。
                int unitInfoIndex = this.scInfoList[scIndex].unitAttributeInfoList.FindIndex(unitInfoFind => unitInfoFind.attributeName == extractCondition.unitType);
                if (unitInfoIndex < 0)
                {
                    // 見つからなかったら次へ
                    LogManager.TRACE(Resources.ERR_UnitAttributeNotFound);
                    continue;
                }

                Int16 attributeCode = this.scInfoList[scIndex].unitAttributeInfoList[unitInfoIndex].attributeCode;
                // attributeName and attributeCode on dbBaseInfo are overwritten for each matching
                // file. After the loop they hold the last matching file's values, or whatever the
                // caller set if no file matched.
                dbBaseInfo.attributeName = extractCondition.unitType;
                dbBaseInfo.attributeCode = attributeCode;

                // DB抽出結果（保存用）を初期化
                Controller.DBExtractInfo dbExtractInfo = new Controller.DBExtractInfo();

                // SCファイル名、SCファイルインデックス番号、サイクルを取得
                dbExtractInfo.scIndex = scIndex;
                dbExtractInfo.scName = this.scInfoList[scIndex].scName;
                dbExtractInfo.cycleInterval = this.scInfoList[scIndex].cycle;
                LogManager.TRACE(Resources.STR_UnitAttributeCode + attributeCode + Resources.STR_ScIndex + dbExtractInfo.scIndex + Resources.STR_ScName + dbExtractInfo.scName + Resources.STR_RemoteCycle + dbExtractInfo.cycleInterval);

                // DB接続～クローズ
                try
                {
                    LogManager.TRACE(Resources.STR_DbOpen);

                    // DB接続
                    this.sqlConList[scIndex].Open();

                    // 機種別のモニター情報をDBから取得
                    dbExtractInfo.monUnitInfoList = new List<Controller.MonUnitInfo>();
                    // The monitor list is created before the call, so a file whose rows all fail
                    // the filter still yields an entry with an empty list.
                    this.GetMonitorInfo(series, this.sqlConList[scIndex], attributeCode, extractCondition, ref dbExtractInfo.monUnitInfoList);
                }
                catch (Exception ex)
                {
                    // 例外ログ出力
                    LogManager.ERROR(ex.TargetSite.ToString());
                    LogManager.ERROR(ex.ToString());
                    LogManager.TRACE(Resources.STR_FuncEnd);
                    // An exception returns NG at once. dbExtractInfoList keeps the entries for
                    // files already processed, and the failing file's entry is not added.
                    return Constants.Result.NG;
                }
                finally
                {
                    // DB接続クローズ
                    this.sqlConList[scIndex].Close();
                    LogManager.TRACE(Resources.STR_DbClose);
                }

                // DBベース情報の抽出指定SCファイル取得結果を保存
                dbBaseInfo.dbExtractInfoList.Add(dbExtractInfo);
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// モニター情報DBから、引数の属性コードのレコードを抽出して、機種付属情報の抽出条件でフィルタリングし
        /// モニター情報リストにADDします。
        /// </summary>
        /// <param name="series">通常・更新を判別するための値</param>
        /// <param name="sqlConnect">DB接続（SCファイル指定）</param>
        /// <param name="attributeCode">属性コード</param>
        /// <param name="extractCondition">抽出条件</param>
        /// <param name="monUnitInfoList">モニター情報リスト</param>
        private void GetMonitorInfo(Constants.Series series, SqlCeConnection sqlConnect, Int16 attributeCode, ControllerSettings.ExtractCondition extractCondition, ref List<Controller.MonUnitInfo> monUnitInfoList)
        {
            // Reads every monitor row for one attribute code and keeps the rows that pass the
            // filter chosen by extractCondition.unitAdditionalParam: the row's type name, version
            // or capacity must sit at a position in the stored series candidates that the
            // condition lists. Kept rows are copied into MonUnitInfo, with a cooling circuit label
            // derived from the ConstData column when a matching attribute exists.
            LogManager.TRACE(Resources.STR_GetUnitAttributeInfo + attributeCode + Resources.STR_AdditionalParam + extractCondition.unitAdditionalParam);

            // モニター情報の取得
            string sqlSentence = Resources.SQL_SELECT_MONITOR_INFO + attributeCode;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();
            {
                // レコード読み込み開始
                while (dataSqlSdr.Read())
                {
                    // 抽出対象判断フラグ
                    bool ignoreFlg = false;

                    // 機種付属情報（機種系列名称、ソフトバージョン、容量）で抽出条件と照合
                    switch (extractCondition.unitAdditionalParam)
                    {
                        // 機種系列名称を抽出
                        case Constants.UnitAdditionalParam.TypeName:
                            // The filter works on positions, not values. The row's type name is
                            // looked up in the candidate list that
                            // GetExtractUnitAdditionalParamCandidate stored for this series, and
                            // that position must appear in unitAdditionalParamList. Example: with
                            // candidates A, B, C and condition indices 0 and 2, rows of A and C
                            // are kept, B is dropped, and any type not among the candidates is
                            // dropped.
                            List<string> TypeNameList = this.extractUnitAdditionalParamInfoList[(int)series].TypeNameList;
                            int typeNameIndex = TypeNameList.FindIndex(typeNameFind => typeNameFind == (string)dataSqlSdr[Resources.COL_TypeAbbreviation]);
                            if (typeNameIndex < 0)
                            {
                                LogManager.TRACE(Resources.STR_NoMatchingTypeName + (string)dataSqlSdr[Resources.COL_TypeAbbreviation]);
                            }
                            else
                            {
                                if (extractCondition.unitAdditionalParamList.FindIndex(extractAdditionalParamListIndexFind => extractAdditionalParamListIndexFind == typeNameIndex) < 0)
                                {
                                    LogManager.TRACE(Resources.STR_MatchingTypeNameIsNotInExtractConditionList + typeNameIndex);
                                }
                                else
                                {
                                    LogManager.TRACE(Resources.STR_MatchingTypeName + (string)dataSqlSdr[Resources.COL_TypeAbbreviation] + Resources.STR_ArrayIndex + typeNameIndex);
                                    // Setting ignoreFlg to true marks the row as kept. It stays
                                    // false on every branch that only logs a mismatch.
                                    ignoreFlg = true;
                                }
                            }

                            break;

                        // ソフトバージョンを抽出条件
                        case Constants.UnitAdditionalParam.SwVersion:
                            // Versions follow the same positional rule, checked against the stored
                            // version list.
                            List<string> versionslst = this.extractUnitAdditionalParamInfoList[(int)series].VersionList;
                            int versionIndex = versionslst.FindIndex(versionFind => versionFind == (string)dataSqlSdr[Resources.COL_Version]);
                            if (versionIndex < 0)
                            {
                                LogManager.TRACE(Resources.STR_NoMatchingVersion + (string)dataSqlSdr[Resources.COL_Version]);
                            }
                            else
                            {
                                if (extractCondition.unitAdditionalParamList.FindIndex(extractAdditionalParamListIndexFind => extractAdditionalParamListIndexFind == versionIndex) < 0)
                                {
                                    LogManager.TRACE(Resources.STR_MatchingVersionInExtractConditionList + versionIndex);
                                }
                                else
                                {
                                    LogManager.TRACE(Resources.STR_MatchingVersion + (string)dataSqlSdr[Resources.COL_Version] + Resources.STR_ArrayIndex + versionIndex);
                                    ignoreFlg = true;
                                }
                            }

                            break;

                        // 容量を抽出
                        case Constants.UnitAdditionalParam.Capacity:
                            // Capacities follow the same rule, and the column is unboxed as Int16
                            // for each comparison.
                            List<Int16> capacityslst = this.extractUnitAdditionalParamInfoList[(int)series].CapacityList;
                            int capacityIndex = capacityslst.FindIndex(capacityFind => capacityFind == (Int16)dataSqlSdr[Resources.COL_Capacity]);
                            if (capacityIndex < 0)
                            {
                                LogManager.TRACE(Resources.STR_NoMatchingCapcity + (Int16)dataSqlSdr[Resources.COL_Capacity]);
                            }
                            else
                            {
                                if (extractCondition.unitAdditionalParamList.FindIndex(extractAdditionalParamListIndexFind => extractAdditionalParamListIndexFind == capacityIndex) < 0)
                                {
                                    LogManager.TRACE(Resources.STR_MatchingCapacityInExtractConditionList + capacityIndex);
                                }
                                else
                                {
                                    ignoreFlg = true;
                                    LogManager.TRACE(Resources.STR_MatchingCapacity + (Int16)dataSqlSdr[Resources.COL_Capacity] + Resources.STR_ArrayIndex + capacityIndex);
                                }
                            }

                            break;

                        // 指定なし。
                        case Constants.UnitAdditionalParam.None:
                            // With no additional parameter every row is kept. An enum value not
                            // listed falls through to default and keeps no rows.
                            LogManager.TRACE(Resources.STR_UnitAdditionalParamNone);
                            ignoreFlg = true;
                            break;
                        default:
                            break;
                    }

                    if (ignoreFlg)
                    {
                        // 機種付属情報が一致したので、物理アドレスなどをレコードから取得
                        Controller.MonUnitInfo tmpMonitorInfo = new Controller.MonUnitInfo();
                        // The address must be a 32-bit int, the group and capacity 16-bit values,
                        // and the version, subversion and type name text. A NULL in any of them
                        // throws, and the caller returns NG.
                        tmpMonitorInfo.address = (int)dataSqlSdr[Resources.COL_PhysicalAddr];
                        tmpMonitorInfo.groupNo = (Int16)dataSqlSdr[Resources.COL_Group];
                        tmpMonitorInfo.version = (string)dataSqlSdr[Resources.COL_Version];
                        tmpMonitorInfo.subVersion = (string)dataSqlSdr[Resources.COL_SubVersion];
                        tmpMonitorInfo.typeName = (string)dataSqlSdr[Resources.COL_TypeAbbreviation];
                        tmpMonitorInfo.capacity = (Int16)dataSqlSdr[Resources.COL_Capacity];

                        // 冷却回路情報の表示決定。
                        int i;
                        // Finds the first merged attribute whose name equals the same resource
                        // text that later prefixes the label. The predicate is created once and
                        // cached in a static field. If no such attribute exists, this step does
                        // not set refrigerantSystem.
                        i = this.unitAttributeInfoList.FindIndex(circuitInfoPredicate ?? (circuitInfoPredicate = JudgeCircuitOrNot));
                        if (i >= 0)
                        {
                            // The search key is a resource prefix followed by that attribute's
                            // code, formatted with a resource format string.
                            string targetStr = Resources.STR_Attribute + string.Format(Resources.STR_AttributeFormat02X, this.unitAttributeInfoList[i].attributeCode);
                            // ConstData must be non-NULL text; a NULL throws and the caller
                            // returns NG.
                            string cstr = (string)dataSqlSdr[Resources.COL_ConstData];
                            string[] tmpstar = new string[] { Resources.STR_Comma };
                            tmpMonitorInfo.refrigerantSystem = string.Empty;
                            // ConstData is split on a resource separator, and the first piece
                            // containing the key decides the result. The text before the key is
                            // read as hexadecimal, so a piece starting with 1A followed by the key
                            // gives 26, which is formatted into the label. If that text is not
                            // valid hex, an error is logged and the label stays empty. Pieces
                            // without the key are only traced.
                            string[] splitTmps = cstr.Split(tmpstar, System.StringSplitOptions.None);
                            for (int j = 0; j < splitTmps.Length; j++)
                            {
                                int hitIndex = splitTmps[j].IndexOf(targetStr);
                                if (hitIndex >= 0)
                                {
                                    string modelCodeStr = splitTmps[j].Substring(0, hitIndex);
                                    short hexValue;
                                    // TryParse checks the prefix first; Convert.ToInt16 with base
                                    // 16 then parses the same text again to get the value
                                    // formatted into the label.
                                    if (short.TryParse(modelCodeStr, NumberStyles.HexNumber, null, out hexValue))
                                    {
                                        tmpMonitorInfo.refrigerantSystem = Resources.STR_System + string.Format(Resources.STR_systemNo, Convert.ToInt16(modelCodeStr, 16));
                                        break;
                                    }
                                    else
                                    {
                                        LogManager.ERROR(Resources.STR_ByteNumberConversionFailure + cstr);
                                        break;
                                    }
                                }
                                else
                                {
                                    LogManager.TRACE(Resources.STR_SearchOperationFailed + cstr);
                                }
                            }
                        }
                        else
                        {
                            LogManager.TRACE(Resources.STR_CircuitInfoShowingSkip);
                        }

                        // 取得結果をログに出力
                        LogManager.TRACE(Resources.STR_ViewInfoPhysicalAddr + tmpMonitorInfo.address + Resources.STR_ViewInfoGroupNo + tmpMonitorInfo.groupNo + Resources.STR_ViewInfoVersion + tmpMonitorInfo.version + Resources.STR_ViewInfoSubVersion + tmpMonitorInfo.subVersion + Resources.STR_ViewInfoTypeName + tmpMonitorInfo.typeName + Resources.STR_ViewInfoCapacity + tmpMonitorInfo.capacity + Resources.STR_ViewInfoRefrigerantSystem + tmpMonitorInfo.refrigerantSystem);

                        // 取得結果を返却
                        monUnitInfoList.Add(tmpMonitorInfo);
                    }
                }
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
        }

        /// <summary>
        /// カラム番号を取得します
        /// </summary>
        /// <param name="scIndex">SCインデックス番号</param>
        /// <param name="press">圧力計測値</param>
        /// <param name="temperture">温度計測値</param>
        /// <param name="sqlSentence">SQL文</param>
        /// <param name="columnNo">カラム番号</param>
        /// <param name="columnInfo">カラム情報</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetColumnNo(int scIndex, Constants.MeasureOfPressure press, Constants.MeasureOfTemperature temperture, string sqlSentence, out string columnNo, out string columnInfo, params SqlCeParameter[] parameters)
        {
            // Runs caller-supplied SQL with parameters against one file and reads the column
            // number and display pattern from the first row. columnNo and columnInfo both become
            // the column number placed between two resource fragments; only columnInfo then gets a
            // unit conversion appended. Both outputs stay empty strings when there is no row or an
            // exception occurs.
            LogManager.TRACE(Resources.STR_Index + scIndex + Resources.STR_SqlSentence + sqlSentence);
            columnNo = "";
            columnInfo = "";
            // DB接続～クローズ
            try
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続
                this.sqlConList[scIndex].Open();

                // データ取得
                SqlCeCommand layoutCmdSql = new SqlCeCommand(sqlSentence, this.sqlConList[scIndex]);
                // With no trailing arguments, parameters is an empty array and AddRange adds
                // nothing.
                layoutCmdSql.Parameters.AddRange(parameters);
                SqlCeDataReader dataSqlSdr = layoutCmdSql.ExecuteReader();
                int clmnNoVal;
                Int16 dispPatternVal;
                // Only the first row is used; any further rows are ignored.
                if (dataSqlSdr.Read())
                {
                    // カラム番号と表示パターンを取得
                    clmnNoVal = (int)dataSqlSdr[Resources.COL_ClmnNo];
                    dispPatternVal = (Int16)dataSqlSdr[Resources.COL_DispPattern];
                    dataSqlSdr.Close();
                    layoutCmdSql.Dispose();
                }
                else
                {
                    // レコードの読み込みに失敗したら0件なので、コネクションクローズして終了
                    dataSqlSdr.Close();
                    layoutCmdSql.Dispose();
                    LogManager.ERROR(Resources.STR_ScLayoutTableNoRecord + sqlSentence);
                    this.sqlConList[scIndex].Close();
                    // No row yields DB_REC_EMPTY. The connection is closed here and again by the
                    // finally block.
                    return Constants.Result.DB_REC_EMPTY;
                }

                // Example: column number 7 gives the text of STR_TERM, then 7, then STR_MAX,
                // joined together.
                columnNo = Resources.STR_TERM + clmnNoVal + Resources.STR_MAX;
                columnInfo = Resources.STR_TERM + clmnNoVal + Resources.STR_MAX;
                // The temperature conversion runs before the pressure one, but they react to
                // different pattern codes (1100 and 1110 versus 1200 and 1201), so at most one of
                // the two calls appends anything. Example: pattern 1200 with Fahrenheit and pounds
                // selected adds only the pressure conversion.
                if (temperture == Constants.MeasureOfTemperature.F)
                {
                    this.GetChangeMeasureOfTemperatureSQLSelectSentence(dispPatternVal, ref columnInfo);
                }

                if (press == Constants.MeasureOfPressure.Pound)
                {
                    this.GetChangeMeasureOfPressureSQLSelectSentence(dispPatternVal, ref columnInfo);
                }
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.ERROR(Resources.STR_SCLayout_FAIL + sqlSentence);
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// 対象フレームの指定日時のデータを取得する
        /// </summary>
        /// <param name="scIndex">SCファイルへのインデックス</param>
        /// <param name="sqlSentence">SQL文</param>
        /// <param name="extractResultDataList">抽出結果（リスト）格納</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDBDataTable(int scIndex, string sqlSentence, ref List<ExtractResultData> extractResultDataList, params SqlCeParameter[] parameters)
        {
            // Appends one ExtractResultData per row, holding the record number and the numeric
            // column parsed into decimal. Rows added before a NULL or an unparseable value stay in
            // the caller's list, even though the method then returns DB_REC_EMPTY or NG.
            LogManager.TRACE(Resources.STR_FuncStart + Resources.STR_Index + scIndex + Resources.STR_SqlSentence + sqlSentence);
            int recordNo;
            decimal decimalVal;

            // DB接続～クローズ
            try
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続
                this.sqlConList[scIndex].Open();

                // DBからデータ取得
                SqlCeCommand historyCmdSql = new SqlCeCommand(sqlSentence, this.sqlConList[scIndex]);
                // Parameters are attached to the command, so their values reach the query as
                // parameters rather than as text inside sqlSentence.
                historyCmdSql.Parameters.AddRange(parameters);
                SqlCeDataReader historyDataSqlSdr = historyCmdSql.ExecuteReader();

                // 指定日のデータ取得
                while (historyDataSqlSdr.Read())
                {
                    ExtractResultData tmpResultData = new ExtractResultData();
                    recordNo = (int)historyDataSqlSdr[Resources.COL_RecordNo];
                    tmpResultData.recordNo = recordNo;

                    // データが空だったらレコード無しで終了
                    if (System.DBNull.Value.Equals(historyDataSqlSdr[Resources.COL_NumData]))
                    {
                        // The first NULL value ends the whole read, and later rows are not read.
                        historyDataSqlSdr.Close();
                        historyCmdSql.Dispose();
                        LogManager.TRACE(Resources.STR_NoData);
                        return Constants.Result.DB_REC_EMPTY;
                    }

                    // The value is turned into text with the current culture and parsed back with
                    // the same culture and Float style, so the decimal separator matches. A value
                    // outside decimal's range fails; for example, 1E+30 exceeds the limit of about
                    // 7.9E+28. Such a value shows an error box and returns NG.
                    string strTmp = historyDataSqlSdr[Resources.COL_NumData].ToString();
                    if (!decimal.TryParse(strTmp, NumberStyles.Float, System.Threading.Thread.CurrentThread.CurrentCulture, out decimalVal))
                    {
                        // 取得値がオーバーフローして、decimal型に格納できなかったら、エラーメッセージを表示してエラー終了
                        historyDataSqlSdr.Close();
                        historyCmdSql.Dispose();

                        // 異常時はメッセージ出力し、エラー終了
                        LogManager.ERROR(Resources.STR_OverFlow);
                        MessageBox.Show(Resources.NumericalDataOverFlowMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Constants.Result.NG;
                    }

                    tmpResultData.data = decimalVal;
                    extractResultDataList.Add(tmpResultData);
                }

                // クローズ
                historyDataSqlSdr.Close();
                historyCmdSql.Dispose();
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.ERROR(Resources.STR_SCLayout_FAIL + sqlSentence);
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// DBデータ取得・サイクル
        /// </summary>
        /// <param name="scIndex">SCファイルへのインデックス</param>
        /// <param name="sqlSentence">SQL文</param>
        /// <param name="ans">取得値</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDbData(int scIndex, string sqlSentence, out decimal ans)
        {
            // Reads one value from the NumData column of the first row into ans. Returns
            // DB_NO_DATA when there is no row, DB_REC_EMPTY when the value is NULL, and NG when
            // parsing or the query fails; on the no-row, NULL and parse-failure paths ans is 0.
            LogManager.TRACE(Resources.STR_FuncStart + Resources.STR_Index + scIndex + Resources.STR_SqlSentence + sqlSentence);
            ans = 0;

            // DB接続～クローズ
            try
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続
                this.sqlConList[scIndex].Open();

                // データ取得
                SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, this.sqlConList[scIndex]);
                SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();
                // Unlike GetDBDataTable, this overload takes no parameters, so any values must
                // already be written into sqlSentence.
                if (dataSqlSdr.Read())
                {
                    if (System.DBNull.Value.Equals(dataSqlSdr[Resources.COL_NumData]))
                    {
                        // データがnullだったらクローズして、レコード無しを返却
                        dataSqlSdr.Close();
                        executeCmdSql.Dispose();
                        LogManager.TRACE(Resources.STR_NoData);
                        return Constants.Result.DB_REC_EMPTY;
                    }

                    string strTmp = dataSqlSdr[Resources.COL_NumData].ToString();
                    if (!decimal.TryParse(strTmp, NumberStyles.Float, System.Threading.Thread.CurrentThread.CurrentCulture, out ans))
                    {
                        // 取得値がオーバーフローして、decimal型に格納できなかったら、エラーメッセージを表示してエラー終了
                        dataSqlSdr.Close();
                        executeCmdSql.Dispose();

                        // 異常時はメッセージ出力し、エラー終了
                        LogManager.ERROR(Resources.STR_OverFlow);
                        MessageBox.Show(Resources.NumericalDataOverFlowMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Constants.Result.NG;
                    }

                    dataSqlSdr.Close();
                    executeCmdSql.Dispose();
                    LogManager.TRACE(Resources.STR_DbDataCycle + ans);
                }
                else
                {
                    // データ無しでクローズして、エラーログを出してデータ無しを返却
                    dataSqlSdr.Close();
                    executeCmdSql.Dispose();
                    LogManager.ERROR(Resources.STR_ReadFail + sqlSentence);
                    return Constants.Result.DB_NO_DATA;
                }
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.ERROR(Resources.STR_SCLayout_FAIL + sqlSentence);
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            // 正常終了（Resultをリターン）
            return Constants.Result.OK;
        }

        /// <summary>
        /// DBデータ取得
        /// </summary>
        /// <param name="scIndex">SCファイルへのインデックス</param>
        /// <param name="sqlSentence">SQL文</param>
        /// <param name="ans1">取得値(最大)</param>
        /// <param name="ans2">取得値(最小)</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDbData(int scIndex, string sqlSentence, out decimal ans1, out decimal ans2)
        {
            // Reads MAXData and MINData from the first row into ans1 and ans2. If either column is
            // NULL, DB_REC_EMPTY is returned before anything is parsed. If the maximum parses but
            // the minimum does not, ans1 keeps its parsed value while NG is returned.
            LogManager.TRACE(Resources.STR_FuncStart + Resources.STR_Index + scIndex + Resources.STR_SqlSentence + sqlSentence);
            ans1 = 0;
            ans2 = 0;

            // DB接続～クローズ
            try
            {
                // DB接続
                this.sqlConList[scIndex].Open();

                // データ取得
                SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, this.sqlConList[scIndex]);
                SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();
                if (dataSqlSdr.Read())
                {
                    // Both columns are checked for NULL first, so ans1 is never parsed from a row
                    // whose minimum is missing.
                    if (System.DBNull.Value.Equals(dataSqlSdr[Resources.COL_MAXData]) || System.DBNull.Value.Equals(dataSqlSdr[Resources.COL_MINData]))
                    {
                        // データがnullだったらクローズして、レコード無しを返却
                        dataSqlSdr.Close();
                        executeCmdSql.Dispose();
                        LogManager.TRACE(Resources.STR_NoData);
                        return Constants.Result.DB_REC_EMPTY;
                    }

                    // 最大値（ans1）
                    string strTmp = dataSqlSdr[Resources.COL_MAXData].ToString();
                    if (!decimal.TryParse(strTmp, NumberStyles.Float, System.Threading.Thread.CurrentThread.CurrentCulture, out ans1))
                    {
                        // 取得値がオーバーフローして、decimal型に格納できなかったら、エラーメッセージを表示してエラー終了
                        dataSqlSdr.Close();
                        executeCmdSql.Dispose();

                        // 異常時はメッセージ出力し、エラー終了
                        LogManager.ERROR(Resources.STR_OverFlow);
                        MessageBox.Show(Resources.NumericalDataOverFlowMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Constants.Result.NG;
                    }

                    // 最小値（ans2）
                    strTmp = dataSqlSdr[Resources.COL_MINData].ToString();
                    if (!decimal.TryParse(strTmp, NumberStyles.Float, System.Threading.Thread.CurrentThread.CurrentCulture, out ans2))
                    {
                        // 取得値がオーバーフローして、decimal型に格納できなかったら、エラーメッセージを表示してエラー終了
                        dataSqlSdr.Close();
                        executeCmdSql.Dispose();

                        // 異常時はメッセージ出力し、エラー終了
                        LogManager.ERROR(Resources.STR_OverFlow);
                        MessageBox.Show(Resources.NumericalDataOverFlowMsg, Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Constants.Result.NG;
                    }

                    // クローズ
                    dataSqlSdr.Close();
                    executeCmdSql.Dispose();
                }
                else
                {
                    // データ無しでクローズして、エラーログを出してデータ無しを返却
                    dataSqlSdr.Close();
                    executeCmdSql.Dispose();
                    LogManager.ERROR(Resources.STR_ReadFail + sqlSentence);
                    return Constants.Result.DB_NO_DATA;
                }
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.ERROR(Resources.STR_SCLayout_FAIL + sqlSentence);
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);
            return Constants.Result.OK;
        }

        /// <summary>
        /// 表示パターン名称リスト取得
        /// </summary>
        /// <param name="unitType">機種系統略称</param>
        /// <param name="maintenanceDataName">表示対象項目名称</param>
        /// <param name="dispPattern">デフォルト表示の表示パターン</param>
        /// <param name="dispPatternNameList">コンボボックス表示用の表示パターン名称リスト</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDispPatternInfoList(string unitType, string maintenanceDataName, out int dispPattern, ref List<Controller.DispPatternName> dispPatternNameList)
        {
            // Finds the attribute code for unitType in the merged list, then visits every loaded
            // file. The display pattern comes from the first file that yields a non-negative one,
            // while display pattern names are merged from all files. dispPattern stays -1 when no
            // file has a pattern. NG is returned for an unknown unitType or on the first
            // exception, with names from earlier files already added to the list.
            dispPattern = -1;
            LogManager.TRACE(Resources.STR_MenteName + unitType + Resources.STR_DispPatternNameStr + maintenanceDataName);

            // ユニット属性一覧から、指定した機種系統略称を探索する
            int unitAttributeIndex = this.unitAttributeInfoList.FindIndex(unitInfoFind => unitInfoFind.attributeName == unitType);
            if (unitAttributeIndex < 0)
            {
                return Constants.Result.NG;
            }

            Int16 attributeCode = this.unitAttributeInfoList[unitAttributeIndex].attributeCode;

            // SCファイル単位でDBアクセス
            for (int scIndex = 0; scIndex < this.scInfoList.Count; scIndex++)
            {
                // DB接続～クローズ
                try
                {
                    LogManager.TRACE(Resources.STR_DbOpen);

                    // DB接続
                    this.sqlConList[scIndex].Open();

                    // レイアウト情報テーブルから、対象属性コードの表示パターンを取得
                    if (dispPattern == -1)
                    {
                        // Once a file has supplied a pattern, later files are not asked for one
                        // again.
                        int dispPatternVal;

                        // 表示パターンを取得
                        this.GetDispPatternInfo(this.sqlConList[scIndex], attributeCode, maintenanceDataName, out dispPatternVal);

                        if (dispPatternVal >= 0)
                        {
                            // 表示中の空調機の表示パターン
                            dispPattern = dispPatternVal;
                        }
                    }

                    // 表示パターン名称を取得
                    this.GetDispPatternNameList(this.sqlConList[scIndex], maintenanceDataName, ref dispPatternNameList);
                }
                catch (Exception ex)
                {
                    // 例外ログ出力
                    LogManager.ERROR(ex.TargetSite.ToString());
                    LogManager.ERROR(ex.ToString());
                    LogManager.TRACE(Resources.STR_FuncEnd);
                    return Constants.Result.NG;
                }
                finally
                {
                    // DB接続クローズ
                    LogManager.TRACE(Resources.STR_DbClose);
                    this.sqlConList[scIndex].Close();
                }
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// レイアウト情報テーブルから属性コード、表示パターンを取得します
        /// </summary>
        /// <param name="sqlConnect">対象のSCファイルのコネクション</param>
        /// <param name="attributeCode">属性コード</param>
        /// <param name="maintenanceDataName">表示対象項目名称</param>
        /// <param name="dispPattern">表示パターン</param>
        private void GetDispPatternInfo(SqlCeConnection sqlConnect, Int16 attributeCode, string maintenanceDataName, out int dispPattern)
        {
            // Builds the SQL from resource fragments, the numeric code, and the item name with its
            // single quotes doubled. Scans rows until one has a non-negative pattern; if every row
            // is negative the last one read remains, and no rows leaves -1.
            LogManager.TRACE(Resources.STR_AttributeCodeStr + attributeCode + Resources.STR_DispPatternNameStr + maintenanceDataName);

            // 表示パターンを-1で初期化（取得できなかったら-1になる）
            dispPattern = -1;

            // データの取得（属性コード、ヘッダー表示名称から表示パターンを検索する）
            string sqlSentence = Resources.SQL_SELECT_DISP_PATTERN_NAME_MAX + attributeCode + Resources.SQL_SELECT_DISP_PATTERN_WHERE_START + EscapeSqlString(maintenanceDataName) + Resources.SQL_SELECT_DISP_PATTERN_WHERE_END;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // 取得レコードの表示パターンが0以上になったら、その値で終了
            while (dataSqlSdr.Read())
            {
                // The pattern column is unboxed as Int16 and widened to int.
                dispPattern = (Int16)dataSqlSdr[Resources.COL_DispPattern];

                LogManager.TRACE(Resources.STR_DispPatternStr + dispPattern);
                if (dispPattern >= 0)
                {
                    break;
                }
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();

            LogManager.TRACE(Resources.STR_FuncEnd);
        }

        /// <summary>
        /// SCファイルから表示パターン名称を取得し、リストにADDします
        /// </summary>
        /// <param name="sqlConnect">対象のSCファイルのコネクション</param>
        /// <param name="maintenanceDataName">保守データ名称</param>
        /// <param name="dispPatternNameList">コンボボックス表示用の表示パターン名称リスト</param>
        private void GetDispPatternNameList(SqlCeConnection sqlConnect, string maintenanceDataName, ref List<Controller.DispPatternName> dispPatternNameList)
        {
            // Adds one DispPatternName for each pattern value not yet in the list, taking its name
            // from the first row with that value. Values already present from earlier files are
            // skipped, so the earliest file's name for a value wins.
            LogManager.TRACE(Resources.STR_AccessInfoAttributeCode + maintenanceDataName);

            // 保守データ名称を条件に表示パターンと表示パターン名称を取得
            string sqlSentence = Resources.SQL_SELECT_DISP_PATTERN_INFO + EscapeSqlString(maintenanceDataName) + Resources.SQL_SELECT_DISP_PATTERN_NO_FORMAT;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // 取得開始と表示パターン名称リストにADD
            while (dataSqlSdr.Read())
            {
                // The pattern column is read as Int16 three times per row: for the trace, for the
                // duplicate check, and for the stored value.
                LogManager.TRACE(Resources.STR_dispPattern + (Int16)dataSqlSdr[Resources.COL_DispPattern]);

                // 表示パターン名と表示パターンをDispPatternNameListにまだ格納されていなかったら格納する
                if (dispPatternNameList.FindIndex(dispPatternNameFind => dispPatternNameFind.value == (Int16)dataSqlSdr[Resources.COL_DispPattern]) < 0)
                {
                    Controller.DispPatternName tmp = new Controller.DispPatternName();
                    tmp.value = (Int16)dataSqlSdr[Resources.COL_DispPattern];
                    tmp.name = (string)dataSqlSdr[Resources.COL_DataKind];

                    LogManager.TRACE(Resources.STR_AccessInfoTypeName + tmp.name + Resources.STR_AccessInfoTypeNameEnd + tmp.value);
                    dispPatternNameList.Add(tmp);
                }
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
        }

        /// <summary>
        /// 対象の機種系統名称が含まれている物理アドレスを検索します
        /// </summary>
        /// <param name="scIndex">SCファイルのインデックス番号</param>
        /// <param name="attributeName">機種系統名称</param>
        /// <param name="addressList">物理アドレス格納リスト</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetAddressList(int scIndex, string attributeName, ref List<int> addressList)
        {
            // Fills addressList with the physical addresses from the file at scIndex whose type
            // matches attributeName, and returns NG on any exception.
            LogManager.TRACE(Resources.STR_Index + scIndex + Resources.STR_SearchTypeName + attributeName);

            // DB接続～クローズ
            try
            {
                LogManager.TRACE(Resources.STR_DbOpen);

                // DB接続
                this.sqlConList[scIndex].Open();

                // SCファイルから機種系統名称が含まれている全ての物理アドレスを検索
                this.GetPhysicalAddrList(this.sqlConList[scIndex], attributeName, ref addressList);
            }
            catch (Exception ex)
            {
                // 例外ログ出力
                LogManager.ERROR(ex.TargetSite.ToString());
                LogManager.ERROR(ex.ToString());
                LogManager.TRACE(Resources.STR_FuncEnd);
                return Constants.Result.NG;
            }
            finally
            {
                // DB接続クローズ
                LogManager.TRACE(Resources.STR_DbClose);
                this.sqlConList[scIndex].Close();
            }

            LogManager.TRACE(Resources.STR_FuncEnd);

            return Constants.Result.OK;
        }

        /// <summary>
        /// 機種系統名称が一致するレコードの物理アドレスをリストに保存
        /// </summary>
        /// <param name="sqlConnect">対象のDBコネクション</param>
        /// <param name="attributeName">機種系統名称</param>
        /// <param name="addressList">物理アドレス格納リスト</param>
        private void GetPhysicalAddrList(SqlCeConnection sqlConnect, string attributeName, ref List<int> addressList)
        {
            // The new list is assigned only after ExecuteReader succeeds, so if the query throws,
            // the caller's list is left as it was; otherwise its previous contents are replaced,
            // not merged. The escaped name keeps quotes inside the literal; for example, a'b goes
            // into the SQL as a''b.
            LogManager.TRACE(Resources.STR_TypeName + attributeName);

            // 該当する物理アドレスを取得
            string sqlSentence = Resources.SQL_SELECT_PHYSICAL_ADDR + EscapeSqlString(attributeName) + Resources.SQL_SELECT_PHYSICAL_WHERE_END;
            SqlCeCommand executeCmdSql = new SqlCeCommand(sqlSentence, sqlConnect);
            SqlCeDataReader dataSqlSdr = executeCmdSql.ExecuteReader();

            // アドレスリストを初期化して、取得した物理アドレスを格納
            addressList = new List<int>();
            while (dataSqlSdr.Read())
            {
                addressList.Add((int)dataSqlSdr[Resources.COL_PhysicalAddr]);
            }

            // クローズ
            dataSqlSdr.Close();
            executeCmdSql.Dispose();
            LogManager.TRACE(Resources.STR_FuncEnd);
        }

        /// <summary>
        /// DBに記録されたデータ時間の中で、最も古い時間と最も新しい時間からデフォルトの表示期間を返却
        /// </summary>
        /// <param name="startDateTime">開始日</param>
        /// <param name="endDateTime">終了日</param>
        /// <returns>処理結果</returns>
        public Constants.Result GetDefaultTermDate(out DateTime startDateTime, out DateTime endDateTime)
        {
            // Collects monitoring dates from every file and returns the earliest date at 00:00:00
            // and the latest at 23:59:59 as the default period. The list is not cleared between
            // files, so each scan also revisits earlier files' dates; this leaves the minimum and
            // maximum unchanged.
            LogManager.TRACE(Resources.STR_FuncStart);

            // 始めはOK
            Constants.Result result = Constants.Result.OK;

            // 最も古い日時と最も新しい日時の初期化
            DateTime oldDateTime = new DateTime(9999, 12, 31);
            // oldDateTime starts at the year-9999 sentinel and oldDateTime1 at DateTime.MinValue,
            // so any real date replaces them. If no rows exist at all, the start falls in year
            // 9999 and the end in year 1.
            DateTime oldDateTime1;
            oldDateTime1 = new DateTime();

            // MON日時情報のListを初期化
            List<MonDateTimeInfo> monDateTimeInfoList = new List<MonDateTimeInfo>();

            // SCファイルの数だけループ
            for (int scIndex = 0; scIndex < this.scInfoList.Count; scIndex++)
            {
                // SCファイルのMON日時情報を取得
                result = this.GetMonitorDateTimeInfoList(scIndex, ref monDateTimeInfoList);
                if (result != Constants.Result.OK)
                {
                    // A failing file stops the loop. Dates from files read so far still fill both
                    // outputs, and NG is returned.
                    result = Constants.Result.NG;
                    LogManager.TRACE(Resources.ERR_Data);
                    break;
                }

                // 最も古い日時を検索
                foreach (MonDateTimeInfo data in monDateTimeInfoList)
                {
                    if (oldDateTime > data.monDateTime)
                    {
                        oldDateTime = data.monDateTime;
                    }
                }

                // 最も新しい日時を検索
                foreach (MonDateTimeInfo data in monDateTimeInfoList)
                {
                    if (oldDateTime1 < data.monDateTime)
                    {
                        oldDateTime1 = data.monDateTime;
                    }
                }
            }

            // 開始日と終了日の時分秒をセット
            startDateTime = new DateTime(oldDateTime.Year, oldDateTime.Month, oldDateTime.Day, 0, 0, 0);
            // The start is cut back to the beginning of its day and the end moved to the last
            // second of its day; for example, a latest time of 14:30 gives an end of 23:59:59 on
            // that same day.
            endDateTime = new DateTime(oldDateTime1.Year, oldDateTime1.Month, oldDateTime1.Day, 23, 59, 59);

            LogManager.TRACE(Resources.STR_ReturnResult + result + Resources.STR_FuncEndStr);

            return result;
        }

        /// <summary>
        /// 温度を華氏に換算するときのSQL文を追加します
        /// </summary>
        /// <param name="dispPattern">表示パターン</param>
        /// <param name="resultSqlSelect">整形後の値</param>
        public void GetChangeMeasureOfTemperatureSQLSelectSentence(short dispPattern, ref string resultSqlSelect)
        {
            // 換算係数
            double tmp = (double)9 / (double)5;

            // データを取得する表示パターンコード毎に、SQL内容の追加を変更
            switch (dispPattern)
            {
                // Appends a Fahrenheit conversion to an SQL select fragment for two pattern codes.
                // The factor 9 / 5 = 1.8 is computed in double and inserted as text between
                // resource fragments. 1100 adds the temperature form and 1110 the temperature
                // difference form, which uses a different closing fragment; any other pattern
                // leaves the string unchanged.
                case 1100:

                    // 温度
                    resultSqlSelect += Resources.STR_RoundingOff + tmp + Resources.SQL9_SELECT_Pattern1to5_KEY2;
                    break;
                case 1110:

                    // 温度差
                    resultSqlSelect += Resources.STR_RoundingOff + tmp + Resources.SQL9_SELECT_Pattern1to5_End;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 圧力をポンドに換算するときのSQL文を追加します
        /// </summary>
        /// <param name="dispPattern">現在表示中の空調機の表示パターン</param>
        /// <param name="resultSqlSelect">整形前の値</param>
        public void GetChangeMeasureOfPressureSQLSelectSentence(short dispPattern, ref string resultSqlSelect)
        {
            // SQL文で計算させる換算係数
            decimal hpSch, hpConversionInLb, hpConversionInLb2;

            // データを取得する表示パターンコードによって、SQLの変更
            switch (dispPattern)
            {
                // Appends a pound-unit conversion for two pattern codes. 1200 inserts the factors
                // 0.4536 and 6.4516 among resource fragments, and 1201 inserts 145.038; each
                // decimal literal appears in the SQL as its text. Any other pattern leaves the
                // string unchanged, which lets GetColumnNo call both converters one after the
                // other.
                case 1200:

                    // 圧力（HP)
                    hpSch = 0.4536m;
                    hpConversionInLb = 6.4516m;

                    // SQL文を追加
                    resultSqlSelect += Resources.STR_RoundOffRoundingOff + hpSch + Resources.STR_RoundingOff + hpConversionInLb + Resources.SQL9_SELECT_Pattern1to5_End;
                    break;
                case 1201:

                    // 圧力（SC）
                    hpConversionInLb2 = 145.038m;

                    // SQL文を追加
                    resultSqlSelect += Resources.STR_RoundingOff + hpConversionInLb2 + Resources.SQL9_SELECT_Pattern1to5_End;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 機種属性一覧を属性コードの昇順にソートする比較関数
        /// </summary>
        /// <param name="a">比較元</param>
        /// <param name="b">比較先</param>
        /// <returns>比較結果</returns>
        private static int GetAttributeName(UnitAttributeInfo a, UnitAttributeInfo b)
        {
            // The Int16 operands are promoted to int before subtracting, so the difference cannot
            // overflow. Codes 3 and 10 give -7, which places 3 first. List.Sort is not stable, but
            // the merged list holds each code only once.
            return a.attributeCode - b.attributeCode;
        }

        /// <summary>
        /// 機種属性名称が冷却回路情報か判定する関数
        /// </summary>
        /// <param name="a">判定したい属性</param>
        /// <returns>比較結果</returns>
        private static bool JudgeCircuitOrNot(UnitAttributeInfo a)
        {
            // Exact equality with the same resource text that GetMonitorInfo uses to prefix
            // refrigerantSystem labels.
            return a.attributeName == Resources.STR_System;
        }

        /// <summary>
        /// SQL文字列リテラルに埋め込む値のシングルクォートをエスケープします
        /// </summary>
        /// <param name="value">埋め込む値</param>
        /// <returns>エスケープ後の値</returns>
        private static string EscapeSqlString(string value)
        {
            // Doubling each single quote keeps the value inside an SQL string literal; for
            // example, a'b becomes a''b. A null value passes through, and concatenating null into
            // the SQL adds no characters.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// ユニット属性情報
        /// </summary>
        public class UnitAttributeInfo
        {
            /// <summary>
            /// 属性コード
            /// </summary>
            public Int16 attributeCode;

            /// <summary>
            /// 共通属性略称
            /// </summary>
            public string attributeName = string.Empty;
        }

        /// <summary>
        /// SCファイル情報クラス
        /// </summary>
        public class ScInfo
        {
            /// <summary>
            /// サイクル
            /// </summary>
            public Int16 cycle;

            /// <summary>
            /// SCファイル名
            /// </summary>
            public string scName = string.Empty;

            /// <summary>
            /// ユニット属性情報一覧
            /// </summary>
            public List<UnitAttributeInfo> unitAttributeInfoList = new List<UnitAttributeInfo>();
        }

        /// <summary>
        /// 抽出結果クラス（数値）
        /// </summary>
        public class ExtractResultData
        {
            /// <summary>
            /// レコードNO
            /// </summary>
            public int recordNo;

            /// <summary>
            /// 結果数値
            /// </summary>
            public decimal data;
        }

        /// <summary>
        /// MON日時情報
        /// </summary>
        public class MonDateTimeInfo
        {
            /// <summary>
            /// レコードNO
            /// </summary>
            public int recordNo;

            /// <summary>
            /// 日時
            /// </summary>
            public DateTime monDateTime = new DateTime();
        }

        /// <summary>
        /// 機種付属情報
        /// </summary>
        public class UnitAdditionalParamInfo
        {
            /// <summary>
            /// 機種系列名称
            /// </summary>
            public List<string> TypeNameList = new List<string>();

            /// <summary>
            /// ソフトバージョン
            /// </summary>
            public List<string> VersionList = new List<string>();

            /// <summary>
            /// 容量コード
            /// </summary>
            public List<Int16> CapacityList = new List<Int16>();
        }

        /// <summary>
        /// 保守DB項目情報クラス
        /// </summary>
        public class MainteDataInfo
        {
            /// <summary>
            /// 属性コード
            /// </summary>
            public Int16 attributeCode;

            /// <summary>
            /// 保守DB項目リスト
            /// </summary>
            public List<string> mainteDataList = new List<string>();
        }
    }
}
