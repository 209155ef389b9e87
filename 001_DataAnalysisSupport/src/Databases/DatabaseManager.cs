/*
 * Keeps one process-wide instance that reads lookup tables from a SQL Server Compact
 * maintenance-tool database and from a separate error-mail database, and answers display-pattern
 * lookups from those tables. CreateInstance builds the instance from a file path and then loads
 * the unit, data-info, connect, data-name and display-pattern tables in that order; later callers
 * reach the same object through GetInstance. Each loader opens and disposes its own connection.
 * When the path is null or empty, each loader stores an empty result instead of connecting. The
 * lookup methods chain together: a unit string leads to a unit record's No, that No leads to a
 * data-name record's display pattern number, and that number plus a name or value leads to a
 * display pattern record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using DataAnalysisSupport.Databases.ReadTables;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Databases
{
    public class DatabaseManager
    {
        /// <summary>
        /// Set once in the constructor from resources and only inserted into the connection string.
        /// </summary>
        readonly string maintenanceToolDatabasePassword;
        readonly string errorMailDatabasePassword;

        /// <summary>
        /// Replaced on every CreateInstance call; GetInstance returns null until the first call.
        /// </summary>
        static DatabaseManager databaseManager;

        #region メンバ変数

        /// <summary>
        /// Null or empty means there is no maintenance-tool database, which every maintenance-tool
        /// loader checks first.
        /// </summary>
        string maintenanceToolDataSource;     //メンテナンスツールのデータベースパス
        string errorMailDataSource;           //Eメールセンターのデータベースパス

        MonitorDataInfo monitorDataInfo;            //定周期収集管理テーブルアクセス
        MonitorConnectInfo monitorConnectInfo;    //CHコネクト情報テーブルアクセス
        MonitorUnitInfo monitorUnitInfo;          //単位情報テーブルアクセス
        MonitorData monitorData;                    //定周期収集データテーブルアクセス
        MonitorDataNameInfo monitorDataNameInfo;            //計測項目情報テーブルアクセス
        DispPatternInfo dispPatternInfo;            //表示パターン情報テーブルアクセス
        ErrorMailInfo errorMailInfo;              //Eメールセンターエラーメール情報テーブルアクセス
        #endregion

        #region プロパティ

        string MaintenanceToolDataSource
        {
            get { return this.maintenanceToolDataSource; }
            set { this.maintenanceToolDataSource = value; }
        }

        string ErrorMailDataSource
        {
            get { return this.errorMailDataSource; }
            set { this.errorMailDataSource = value; }
        }

        #region データベース接続文字列
        /// <summary>
        /// メンテナンスツールのデータベースに接続するためのテキスト
        /// </summary>
        string MaintenanceToolConnectionString
        {
            // Rebuilt on every read, so a change to MaintenanceToolDataSource takes effect on the
            // next connection that is opened. The format resource receives the data source, the
            // password, the maximum wait and the resource ID and password values as its arguments.
            get { return string.Format(Resources.DatabaseConnectionString, MaintenanceToolDataSource, maintenanceToolDatabasePassword, MaintenanceTool.DatabaseMaxWait, Resources.DatabaseConnectionID, Resources.DatabaseConnectionPassword, Resources.DatabaseConnectionPassword); }
        }

        /// <summary>
        /// Eメールセンターのデータベースに接続するためのテキスト
        /// </summary>
        string ErrorMailConnectionString
        {
            // Same format as the maintenance-tool string, but uses the error-mail path and
            // password, which are independent of the file name passed to CreateInstance.
            get { return string.Format(Resources.DatabaseConnectionString, ErrorMailDataSource, errorMailDatabasePassword, MaintenanceTool.DatabaseMaxWait, Resources.DatabaseConnectionID, Resources.DatabaseConnectionPassword, Resources.DatabaseConnectionPassword); }
        }
        #endregion

        MonitorDataInfo MonitorDataInfo
        {
            get { return this.monitorDataInfo; }
            set { this.monitorDataInfo = value; }
        }

        MonitorConnectInfo MonitorConnectInfo
        {
            get { return this.monitorConnectInfo; }
            set { this.monitorConnectInfo = value; }
        }

        MonitorUnitInfo MonitorUnitInfo
        {
            get { return this.monitorUnitInfo; }
            set { this.monitorUnitInfo = value; }
        }

        MonitorData MonitorData
        {
            get { return this.monitorData; }
            set { this.monitorData = value; }
        }

        MonitorDataNameInfo MonitorDataNameInfo
        {
            get { return this.monitorDataNameInfo; }
            set { this.monitorDataNameInfo = value; }
        }

        DispPatternInfo DispPatternInfo
        {
            get { return this.dispPatternInfo; }
            set { this.dispPatternInfo = value; }
        }

        ErrorMailInfo ErrorMailInfo
        {
            get { return this.errorMailInfo; }
            set { this.errorMailInfo = value; }
        }

        /// <summary>
        /// メンテナンスツールのデータベースがない場合はtrue
        /// </summary>
        bool IsNoMaintenanceToolToolData
        {
            // Only the maintenance-tool loaders and LoadDataTable check this.
            // LoadErrorMailInfoList uses the other database and ignores it.
            get { return string.IsNullOrEmpty(MaintenanceToolDataSource); }
        }
        /// <summary>
        /// 単位情報テーブル
        /// </summary>
        public List<MonitorUnitInfo.UnitInfoRecord> UnitInfoList { get; private set; }

        /// <summary>
        /// CHコネクト情報テーブル
        /// </summary>
        public List<MonitorConnectInfo.ConnectInfoRecord> ConnectInfoList { get; private set; }

        /// <summary>
        /// 定周期収集管理テーブル
        /// </summary>
        public MonitorDataInfo.DataInfoRecord DataInfo { get; private set; }

        /// <summary>
        /// 取得データテーブル
        /// </summary>
        public DataTable DataTable { get; private set; }

        /// <summary>
        /// 計測項目情報テーブル
        /// </summary>
        public List<MonitorDataNameInfo.DataNameInfoRecord> DataNameInfoList { get; private set; }

        /// <summary>
        /// 表示パターン情報テーブル
        /// </summary>
        public List<DispPatternInfo.DispPatternInfoRecord> DispPatternInfoList { get; private set; }

        /// <summary>
        /// Eメールセンターエラーメール情報テーブル
        /// </summary>
        public List<ErrorMailInfo.ErrorMailInfoRecord> ErrorMailInfoList { get; private set; }

        #endregion

        #region 生成 / 破棄
        /// <summary>
        /// インスタンスを作成する。
        /// </summary>
        public static void CreateInstance(string fileName)
        {
            // If a load fails, a dialog is shown and the next load still runs. The failed property
            // keeps its earlier value, which is null on a new instance. DataTable and
            // ErrorMailInfoList are not loaded here; they stay null until LoadDataTable and
            // LoadErrorMailInfoList are called.
            databaseManager = new DatabaseManager(fileName);
            databaseManager.LoadUnitInfo();
            databaseManager.LoadDataInfo();
            databaseManager.LoadConnectInfo();
            databaseManager.LoadDataNameInfo();
            databaseManager.LoadDispPatternInfo();
        }

        /// <summary>
        /// インスタンスを取得する。
        /// </summary>
        /// <returns>DatabaseManagerを返す</returns>
        public static DatabaseManager GetInstance()
        {
            // Returns null if CreateInstance has not run yet.
            return databaseManager;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileName">導出データベースにつなぐ為のパス</param>
        DatabaseManager(string fileName)
        {
            // Only stores settings and creates the table accessors; no connection is opened until
            // a Load method runs.
            maintenanceToolDatabasePassword = Resources.MaintenanceToolDatabasePassword;
            errorMailDatabasePassword = Resources.ErrorMailPassword;
            MaintenanceToolDataSource = fileName;
            // The error-mail database always lives at a fixed file name under the roaming folder,
            // whatever fileName is.
            ErrorMailDataSource = Path.Combine(FilePath.RoamingFolder, FilePath.ErrorMaildbFileName);
            //クラス
            MonitorDataInfo = new MonitorDataInfo();
            MonitorConnectInfo = new MonitorConnectInfo();
            MonitorUnitInfo = new MonitorUnitInfo();
            MonitorData = new MonitorData();
            MonitorDataNameInfo = new MonitorDataNameInfo();
            DispPatternInfo = new DispPatternInfo();
            ErrorMailInfo = new ErrorMailInfo();
        }
        #endregion

        #region メンバ関数

        /// <summary>
        /// 単位情報テーブルを読み込む。
        /// </summary>
        void LoadUnitInfo()
        {
            //メンテナンスツールのデータベースがない場合は次へ
            if (IsNoMaintenanceToolToolData)
            {
                // An empty list rather than null lets the GetDispPattern lookups run without a
                // database and return 0 or "".
                UnitInfoList = new List<MonitorUnitInfo.UnitInfoRecord>();
                return;
            }

            try
            {
                // The using block closes the connection even when GetList throws, so no connection
                // stays open between loads.
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    UnitInfoList = MonitorUnitInfo.GetList(con);
                }
            }
            catch (Exception ex)
            {
                // The first argument, 9001 to 9005 across the five loaders, tells which table
                // failed. The dialog is modal, and the method then returns normally instead of
                // rethrowing.
                new ExceptionMessageForm(9001, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E102))).ShowDialog();
            }
        }

        /// <summary>
        /// CHコネクト情報テーブルを読み込む。
        /// </summary>
        void LoadConnectInfo()
        {
            //メンテナンスツールのデータベースがない場合は次へ
            if (IsNoMaintenanceToolToolData)
            {
                ConnectInfoList = new List<MonitorConnectInfo.ConnectInfoRecord>();
                return;
            }

            try
            {
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    ConnectInfoList = MonitorConnectInfo.GetList(con);
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageForm(9002, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E102))).ShowDialog();
            }
        }

        /// <summary>
        /// 定周期収集管理テーブルを読み込む。
        /// </summary>
        void LoadDataInfo()
        {
            //メンテナンスツールのデータベースがない場合は次へ
            if (IsNoMaintenanceToolToolData)
            {
                // This table is read as a single record through GetItem, so the empty case is a
                // default record rather than an empty list.
                DataInfo = new MonitorDataInfo.DataInfoRecord();
                return;
            }

            try
            {
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    DataInfo = MonitorDataInfo.GetItem(con);
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageForm(9003, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E102))).ShowDialog();
            }
        }

        /// <summary>
        /// 計測項目情報テーブルを読み込む。
        /// </summary>
        void LoadDataNameInfo()
        {
            //メンテナンスツールのデータベースがない場合は次へ
            if (IsNoMaintenanceToolToolData)
            {
                DataNameInfoList = new List<MonitorDataNameInfo.DataNameInfoRecord>();
                return;
            }

            try
            {
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    DataNameInfoList = MonitorDataNameInfo.GetList(con);
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageForm(9004, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E102))).ShowDialog();
            }
        }


        /// <summary>
        /// 表示パターン情報テーブルを読み込む。
        /// </summary>
        void LoadDispPatternInfo()
        {
            //メンテナンスツールのデータベースがない場合は次へ
            if (IsNoMaintenanceToolToolData)
            {
                DispPatternInfoList = new List<DispPatternInfo.DispPatternInfoRecord>();
                return;
            }

            try
            {
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    DispPatternInfoList = DispPatternInfo.GetList(con);
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageForm(9005, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E102))).ShowDialog();
            }
        }

        /// <summary>
        /// テーブルを読込む。
        /// </summary>
        /// <param name="conditionList">検索条件</param>
        /// <param name="beginDateTime">開始日時</param>
        /// <param name="endDateTime">終了日時</param>
        /// <exception cref="SystemException">未確認のSystemException継承クラス。</exception>
        public void LoadDataTable(List<MonitorData.Condition> conditionList, DateTime beginDateTime, DateTime endDateTime)
        {
            // Called after startup with search conditions and a time range. Each call replaces
            // DataTable as a whole.
            if (IsNoMaintenanceToolToolData)
            {
                DataTable = new DataTable();
                return;
            }

            try
            {
                using (var con = new SqlCeConnection(MaintenanceToolConnectionString))
                {
                    con.Open();
                    // The same MonitorData instance is the one whose IsCancel flag
                    // CancelGetDataTable sets.
                    DataTable = MonitorData.GetDataTable(con, conditionList, beginDateTime, endDateTime);
                }

            }
            catch (Exception ex)
            {
                // Unlike the startup loaders, no dialog is shown here. The error is logged and
                // rethrown with its original stack, so the caller must handle it, and DataTable
                // keeps its previous value.
                LogManager.Error(ex);
                throw;
            }
        }


        /// <summary>
        /// Eメールセンターエラーメール情報テーブルを読み込む。
        /// </summary>
        public void LoadErrorMailInfoList()
        {
            try
            {
                using (var con = new SqlCeConnection(ErrorMailConnectionString))
                {
                    con.Open();
                    //現在の言語をDBにわたす
                    var parameter = new SqlCeParameter();
                    parameter.ParameterName = Resources.DBLanguage;
                    parameter.Value = CultureManager.DBLanguage;
                    ErrorMailInfoList = ErrorMailInfo.GetList(con, parameter);
                }
            }
            catch (Exception ex)
            {
                // The error code here is the int value of MessageCode.BGMessage_Start_04 rather
                // than a literal number. The E701 message text is shown, and ErrorMailInfoList
                // keeps its previous value.
                new ExceptionMessageForm((int)MessageCode.BGMessage_Start_04, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.E701))).ShowDialog();
            }
        }

        /// <summary>
        /// LoadDataTableを中止する。
        /// </summary>
        public void CancelGetDataTable()
        {
            // Only sets a flag on the MonitorData instance used by LoadDataTable; how a running
            // read reacts to it is decided inside MonitorData.
            MonitorData.IsCancel = true;
        }
        #region 表示パターン情報取得関連
        /// <summary>
        /// No.より基準値レベル表示パターンを取得する。
        /// </summary>
        /// <param name="no">測定ポイントNo</param>
        /// <returns>表示パターンNo</returns>
        public int GetDispPatternNo(int no)
        {
            // Find returns the first record whose No matches. For example, no 3 with a record
            // whose DispPattern is 2 gives 2. Returns 0 when there is no match.
            MonitorDataNameInfo.DataNameInfoRecord item = this.DataNameInfoList.Find(m => m.No == no);
            if (item != null)
            {
                return item.DispPattern;
            }
            return 0;
        }
        /// <summary>
        /// 単位で基準値レベル表示パターンを取得する。
        /// </summary>
        /// <param name="unit">表示単位</param>
        /// <returns>表示パターンNo</returns>
        public int GetDispPatternNo(string unit)
        {
            // Exact, case-sensitive string equality; the first matching unit wins. For example, a
            // unit "A" whose record has No 5 leads to GetDispPatternNo(5).
            int index = UnitInfoList.FindIndex(item => item.DispUnitItem == unit);
            if (index == -1)
            {
                return 0;
            }

            // Whatever No the unit record holds is then looked up in the data-name table, so both
            // tables must agree on No.
            return GetDispPatternNo(UnitInfoList[index].No);
        }
        /// <summary>
        /// 基準値レベルで表示パターンを取得する。
        /// </summary>
        /// <param name="unit">表示単位</param>
        /// <param name="patternName">基準値レベル</param>
        /// <returns>表示パターン値 無ければ0</returns>
        public int GetDispPatternValue(string unit, string patternName)
        {
            // An unknown unit gives 0 here, and the search below still runs with 0. For example,
            // unit "A" giving pattern 2 and patternName "High" returns the PatternValue of the
            // first record with DispPatternNo 2 and PatternName "High", or 0 if there is none.
            int dispPatternNo = GetDispPatternNo(unit);
            DispPatternInfo.DispPatternInfoRecord item = this.DispPatternInfoList.Find(m => m.DispPatternNo == dispPatternNo && m.PatternName == patternName);
            if (item != null)
            {
                return item.PatternValue;
            }
            return 0;
        }
        /// <summary>
        /// 表示パターン値から一致するパターン名を取得する。
        /// </summary>
        /// <param name="dispPatternNo">表示パターンIDの目印</param>
        /// <param name="pattternValue">パターン値</param>
        /// <returns>一致するパターン名ない場合には空を返す</returns>
        public string GetDispPatternName(int dispPatternNo, double pattternValue)
        {
            // PatternValue is compared with == against a double, so only exact equality matches.
            // For example, 2.0 matches a record value of 2, but 2.5 matches nothing and "" is
            // returned.
            DispPatternInfo.DispPatternInfoRecord item = this.DispPatternInfoList.Find(m => m.DispPatternNo == dispPatternNo && m.PatternValue == pattternValue);
            if (item != null)
            {
                return item.PatternName;
            }
            return "";
        }
        /// <summary>
        /// 表示パターン名を取得する
        /// </summary>
        /// <param name="dispPatternNo">表示パターンIDの目印</param>
        /// <returns>一致するパターン名ない場合には空を返す</returns>
        public List<string> GetDispPatternNameList(int dispPatternNo)
        {
            var dispPatternList = new List<string>();
            // Names keep the order of DispPatternInfoList. Null or empty names are skipped,
            // duplicate names are kept, and an unknown number gives an empty list rather than
            // null.
            DispPatternInfoList.FindAll(m => m.DispPatternNo == dispPatternNo && !string.IsNullOrEmpty(m.PatternName)).ForEach(m => dispPatternList.Add(m.PatternName));
            return dispPatternList;
        }
        #endregion
        #endregion
    }
}
