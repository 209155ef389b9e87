/*
 * Runs the operation monitor for a set of unit addresses. It builds per-unit transmit frames,
 * receive headers and display tables, hands them to the monitor manager of the shared
 * MainteToolNetLibrary, then decodes each completed cycle into the online tables and writes that
 * cycle to the database. Stored records are later read back by record number to rebuild the
 * offline tables, and m_idList tracks a small window of the record ranges shown. UnitAddress, the
 * lump-monitor flags and the request ID must be set before MakeMonitorComamnds or
 * SetMonitorComamnds, and one of those must run before monitoring starts, because every per-unit
 * array is indexed in UnitAddress order. Helpers also derive the monitor cycle from frame counts,
 * group and sort address lists, build trend titles and export recorded data to files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionManager;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 運転モニタ用ライブラリ
    /// </summary>
    /// <remarks></remarks>
    public partial class OperationMonitorLibrary : IDisposable
    {
        #region メンバ

        #region 公開定数
        /// <summary>
        /// 監視データのディスパッチコマンドの最初
        /// </summary>
        public static readonly string MONITOR_START_STRING = "#HDCMON";
        #endregion

        #region 公開定数 
        /// <summary>
        /// 監視周期最小値
        /// </summary>
        /// <remarks></remarks>
        public readonly int MONITOR_CYCLE_MIN = 2;
        /// <summary>
        /// 監視周期最大値
        /// </summary>
        /// <remarks></remarks>
        public readonly int MONITOR_CYCLE_MAX = 300;
        /// <summary>
        /// MNCの伝送間隔(ms)
        /// </summary>
        /// <remarks></remarks>
        public readonly int COMMAND_INTERVAL_MNC = 200;
        /// <summary>
        /// MNCの伝送間隔(ms)(M3IC)
        /// </summary>
        /// <remarks></remarks>
        public readonly int COMMAND_INTERVAL_MNC_M3IC = 400;
        /// <summary>
        /// G50の伝送間隔(ms)
        /// </summary>
        /// <remarks></remarks>
        public readonly int COMMAND_INTERVAL_G50 = 300;
        /// <summary>
        /// G50の伝送間隔(ms)(M3IC)
        /// </summary>
        /// <remarks></remarks>
        public readonly int COMMAND_INTERVAL_G50_M3IC = 400;
        /// <summary>
        /// 一括監視対応室内機の監視間隔(ms)
        /// </summary>
        /// <remarks></remarks>
        private readonly int LUMP_MONITOR_INTERVAL = 700;
        /// <summary>
        /// LMAP/CS-LMAPの監視周期
        /// </summary>
        /// <remarks></remarks>
        private readonly int MONITOR_CYCLE_LMAP = 90;
        /// <summary>
        /// MNCの計算式の調整用マージン
        /// </summary>
        /// <remarks></remarks>
        private readonly double MONITOR_CYCLE_MARGIN_MNC = 0.8;
        /// <summary>
        ///  G50の計算式の調整用マージン
        /// </summary>
        /// <remarks></remarks>
        private readonly double MONITOR_CYCLE_MARGIN_G50 = 0.9;
        /// <summary>
        /// 監視周期の丸め単位
        /// </summary>
        /// <remarks></remarks>
        private readonly int MONITOR_CYCLE_RATE = 10;
        #endregion

        #region メンバ変数            
        /// <summary>
        /// MainteToolNetLibraryのインスタンス
        /// </summary>
        /// <remarks></remarks>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// 監視の一周期完了を通知するデリゲート
        /// </summary>
        /// <remarks></remarks>
        private MonitorCycleCompletedHandler _monCycleCompleted;

        /// <summary>
        /// 監視の一周期開始を通知するデリゲート
        /// </summary>
        /// <remarks></remarks>
        private MonitorCycleStartedHandler _monCycleStarted;

        /// <summary>
        /// 監視対象の機器アドレス
        /// </summary>
        /// <remarks></remarks>
        private int[] _unitAdrs;

        /// <summary>
        /// 一括監視を使用しない機器アドレスリスト
        /// </summary>
        /// <remarks></remarks>
        private List<int> _noUselumpMonitor;

        /// <summary>
        /// リクエストID
        /// </summary>
        /// <remarks></remarks>
        private string _requestID;


        /// <summary>
        /// 監視周期(s)
        /// </summary>
        /// <remarks></remarks>
        private int _monitorCycle;

        /// <summary>
        /// 伝送回数
        /// </summary>
        /// <remarks></remarks>
        private int _cycleNumber;

        /// <summary>
        /// 最大伝送回数
        /// </summary>
        /// <remarks></remarks>
        private int _cycleNumberMax;

        /// <summary>
        /// 伝送時間
        /// </summary>
        /// <remarks></remarks>
        private DateTime _txTime;

        /// <summary>
        /// オフラインでの伝送時間
        /// </summary>
        /// <remarks></remarks>
        private DateTime _txTimeOffline;

        /// <summary>
        /// 監視データの版
        /// </summary>
        /// <remarks></remarks>
        private Edition _edition;

        /// <summary>
        /// 監視送信フレーム全リスト
        /// </summary>
        /// <remarks></remarks>
        private string[][] _txCommandAll;

        /// <summary>
        /// 監視受信ヘッダ全リスト
        /// </summary>
        /// <remarks></remarks>
        private string[][] _rxCommandAll;

        /// <summary>
        /// 監視データ表示テーブル
        /// </summary>
        /// <remarks></remarks>
        private MonitorDispTbl[][] _dspTblAll;

        /// <summary>
        /// オフライン表示監視データ表示テーブル
        /// </summary>
        /// <remarks></remarks>
        private MonitorDispTbl[][] _dspTblOffline;

        /// <summary>
        /// 確認コマンド設定リスト
        /// </summary>
        /// <remarks></remarks>
        private MonitorCommandSet[] _monCmdSets;

        /// <summary>
        /// 表示形態
        /// </summary>
        /// <remarks></remarks>
        private DispType _dispType;

        /// <summary>
        /// 監視周期種別(省略可能)
        /// </summary>
        /// <remarks></remarks>
        private MonitorCycleType _cycleType;

        /// <summary>
        /// 監視周期の固定値
        /// </summary>
        /// <remarks></remarks>
        private int _fixedCycle;

        /// <summary>
        /// 一括監視を使うか
        /// </summary>
        /// <remarks></remarks>
        private bool[] _isLumpMonitor;

        /// <summary>
        /// クラシック画面で監視テーブルの作成に失敗した機器を保持する変数
        /// </summary>
        internal CreateMonitorTableResult[] CreateMonitorTableResultList;
        #endregion

        #region ユーザコード

        #region 内部クラス
        /// <summary>
        /// 別機器コード対応のファイル名
        /// </summary>
        public class FileName
        {
            /// <summary>
            /// マスタファイル名
            /// </summary>
            /// <remarks></remarks>
            public string master = "";

            /// <summary>
            /// シンボルファイル名
            /// </summary>
            /// <remarks></remarks>
            public string symbol = "";

            // Pre-error data tables PreErrorDataMonitor reads from the table directory: the transmit-frame
            // and display-table extensions, the fixed table names of the special unit kinds and the
            // conversion table. The checkout does not give them: chosen as the member names themselves
            // (extensions ".tx" and ".dsp"), distinct so that no two tables share a file.
            public const string EFM_EXTTXFILE = ".tx";
            public const string EFM_EXTDSPFILE = ".dsp";
            public const string EFM_KIMUKOH = "EFM_KIMUKOH";
            public const string EFM_DVM_S = "EFM_DVM_S";
            public const string EFM_MDS = "EFM_MDS";
            public const string EFM_NORMAL = "EFM_NORMAL";
            public const string EFM_TABLECNV = "EFM_TABLECNV.csv";
        }

        #endregion

        #region 列挙型
        /// <summary>
        /// 監視テーブル作成結果
        /// </summary>
        public enum CreateMonitorTableResult : int
        {
            /// <summary>未作成</summary>
            None = 0,
            /// <summary>成功</summary>
            Succeed = 1,
            /// <summary>失敗</summary>
            Failed = 2,
        }

        /// <summary>
        /// 表示形態
        /// </summary>
        public enum DispType : int
        {
            /// <summary>トレンド</summary>
            Trend = 0,
            /// <summary>クラシック</summary>
            Classic = 1,
        }

        /// <summary>
        /// 監視データの版
        /// </summary>
        public enum Edition : int
        {
            /// <summary>国内通常</summary>
            DomesticNormal = 0,
            /// <summary>国内簡易</summary>
            DomesticSimple = 1,
            /// <summary>海外通常</summary>
            ForeignNormal = 2,
            /// <summary>海外簡易</summary>
            ForeignSimple = 3,
        }

        /// <summary>
        /// 出力形式のフラグ
        /// </summary>
        [Flags]
        public enum eOutFileFlags : int
        {
            /// <summary>記録したフォーマット</summary>
            MTDZ = 1,
            /// <summary>テキスト変換</summary>
            TextComvert = 2,
            /// <summary>全て</summary>
            All = 255,
        }
        #endregion

        #region 定数
        /// <summary>
        /// モニタ項目を構成する要素のシートページ数の最大値
        /// </summary>
        public static int PAGE_MAX = 7;

        // Trend-window titles and table names this class reads; the checkout does not declare
        // them. The formats join the parts their callers pass; the unit-type names and the
        // multi-line indoor table names are not in the checkout and are left without text.
        private const string TREND_TITLE_FORMAT = "{0} {1}";
        private const string TREND_TITLE_FORMAT_MULTI_LINE_IC = "{0} {1}";
        /// <summary>
        /// GetVentilationTrendTitleName fills this as brand type name, address caption, address and
        /// version; {1} and {2} have no space between them, so the caption and the address run
        /// together.
        /// </summary>
        private const string TREND_TITLE_FORMAT_VENTILATION = "{0} {1}{2} {3}";
        /// <summary>
        /// Major and minor version parts joined by a dot, e.g. 5 and "12" give "5.12".
        /// </summary>
        private const string SOFTWARE_VERSION_FORMAT = "{0}.{1}";
        private static readonly string TREND_TITLE_KISYU_25;
        private static readonly string TREND_TITLE_KISYU_27;
        private static readonly string TREND_TITLE_KISYU_31;
        private static readonly string TREND_TITLE_TYPE_127;
        private static readonly string MULTI_LINE_IC_TABLE_NAME_1;
        private static readonly string MULTI_LINE_IC_TABLE_NAME_2;
        #endregion

        #region 構造体
        /// <summary>
        /// 監視データ表示項目と項目番号のマッピング
        /// </summary>
        private struct strMonDispTable
        {
            /// <summary>表示ID</summary>
            public MonDspID id;
            /// <summary>テーブル番号</summary>
            public int tableNo;
            /// <summary>テーブル項目番号</summary>
            public int itemNo;
        }
        #endregion

        /// <summary>
        /// 監視データ表示項目と項目番号のマッピング
        /// </summary>
        private static strMonDispTable[] MonDispIdTable = new strMonDispTable[]
        {
            new strMonDispTable() { id = MonDspID.OC_63HS1, tableNo = 1, itemNo = 145 },
            new strMonDispTable() { id = MonDspID.OC_63LS, tableNo = 1, itemNo = 147 },
            new strMonDispTable() { id = MonDspID.OC_F1, tableNo = 3, itemNo = 88 },
            new strMonDispTable() { id = MonDspID.OC_Foc_5F, tableNo = 3, itemNo = 95 },
            new strMonDispTable() { id = MonDspID.OC_Foc_60, tableNo = 3, itemNo = 96 },
            new strMonDispTable() { id = MonDspID.OC_Fos, tableNo = 3, itemNo = 97 },
            new strMonDispTable() { id = MonDspID.OC_TH2, tableNo = 1, itemNo = 2 },
            new strMonDispTable() { id = MonDspID.OC_TH3, tableNo = 1, itemNo = 3 },
            new strMonDispTable() { id = MonDspID.OC_TH4, tableNo = 1, itemNo = 4 },
            new strMonDispTable() { id = MonDspID.OC_TH5, tableNo = 1, itemNo = 5 },
            new strMonDispTable() { id = MonDspID.OC_TH7, tableNo = 1, itemNo = 7 },
            new strMonDispTable() { id = MonDspID.OC_Tc, tableNo = 1, itemNo = 36 },
            new strMonDispTable() { id = MonDspID.OC_Te, tableNo = 1, itemNo = 37 },
            new strMonDispTable() { id = MonDspID.OC_CtlMode, tableNo = 2, itemNo = 82 },
            new strMonDispTable() { id = MonDspID.OC_LEV1, tableNo = 3, itemNo = 53 },
            new strMonDispTable() { id = MonDspID.IC_TH1, tableNo = 1, itemNo = 2 },
        };

        /// <summary>
        /// 運転モニタ再描画ダイアログで使用するデータ
        /// </summary>
        protected class PageData
        {
            /// <summary>
            /// 監視周期中の最小番号
            /// </summary>
            /// <value>The min rec no.</value>
            public int MinRecNo { get; set; }
            /// <summary>
            /// 監視周期中の最大番号
            /// </summary>
            /// <value>The max rec no.</value>
            public int MaxRecNo { get; set; }
            /// <summary>
            /// 監視周期中のレコード件数
            /// </summary>
            public int RecCount { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="min">最小値</param>
            /// <param name="max">最大値</param>
            /// <param name="cnt">件数</param>
            public PageData(int min, int max, int cnt) { this.MinRecNo = min; this.MaxRecNo = max; this.RecCount = cnt; }
        }
        #region 変数
        /// <summary>
        /// Lowest stored record number; it stays 1 until SetMonitorInfoFromDB replaces it with the
        /// minimum read from the database.
        /// </summary>
        private int _cycleNumberMin = 1;
        /// <summary>
        /// Record number shown in offline replay; SetMonitorInfoFromDB resets it to the stored
        /// minimum.
        /// </summary>
        private int _cycleNumberOffline = 1;
        /// <summary>
        /// Set only from the stored monitor info in SetMonitorInfoFromDB, so a live session keeps
        /// the empty string.
        /// </summary>
        private string _monitorName = "";


        /// <summary>
        /// 運転モニタ再描画ダイアログで使用する採用情報保持用
        /// </summary>
        /// <remarks></remarks>
        private Dictionary<int, PageData> m_idList = new Dictionary<int, PageData>();

        /// <summary>
        /// 監視テーブルファイル情報バッファ（MDPファイル名：表示テーブル）
        /// </summary>
        /// <remarks></remarks>
        private Dictionary<string, MonitorDispTbl[]> m_mdpBuf = new Dictionary<string, MonitorDispTbl[]>();

        /// <summary>
        /// 変換処理テーブル情報バッファ（CONVファイル名：（監視テーブルNo：（項目番号：変換情報）））
        /// </summary>
        /// <remarks></remarks>
        private Dictionary<string, Dictionary<int, Dictionary<int, ConvTbl>>> m_convBuf = new Dictionary<string, Dictionary<int, Dictionary<int, ConvTbl>>>();
        #endregion

        #endregion //ユーザコードここまで

        #endregion

        #region イベント
        /// <summary>
        /// 監視の１周期完了イベント
        /// </summary>
        /// <remarks></remarks>
        public event MonitorCycleCompleted OnMonitorCycleCompleted;

        /// <summary>
        /// 監視の一周期開始イベント
        /// </summary>
        /// <remarks></remarks>
        public event MonitorCycleStarted OnMonitorCycleStarted;


        /// <summary>
        /// 監視の１周期完了デリゲート
        /// </summary>
        /// <remarks></remarks>
        public delegate void MonitorCycleCompleted();

        /// <summary>
        /// 監視の一周期開始デリゲート
        /// </summary>
        /// <remarks></remarks>
        public delegate void MonitorCycleStarted();

        #endregion //イベントここまで

        /// <summary>
        /// OperationMonitorLibraryのコンストラクタ
        /// </summary>
        /// <param name="mtNetPac">MainteToolNetLibraryのインスタンス</param>
        public OperationMonitorLibrary(MainteToolNetLibrary mtNetPac)
        {
            // This constructor takes no edition or request ID, so _edition stays at its default
            // DomesticNormal, _requestID stays null (MakeMonitorComamnds then creates one), and
            // _noUselumpMonitor is not assigned.
            _mtNetPack = mtNetPac;

            // Both handlers are held in the private delegates, which MonitorStart passes to the
            // monitor manager so it can call back into this instance at each cycle start and
            // completion.
            _monCycleCompleted += MonitorOneCycleComplete;
            _monCycleStarted += MonitorOneCycleStart;

            // One slot per unit address 0-255; every slot starts as None because None is the
            // enum's zero value.
            CreateMonitorTableResultList = new CreateMonitorTableResult[256];
        }

        /// <summary>
        ///  OperationMonitorLibraryのコンストラクタ
        /// </summary>
        /// <param name="mtNetPac">MainteToolNetLibraryのインスタンス</param>
        /// <param name="edition">監視データの版</param>
        /// <param name="requestID">リクエストID</param>
        public OperationMonitorLibrary(MainteToolNetLibrary mtNetPac, int edition, string requestID)
        {
            _mtNetPack = mtNetPac;
            // The int is cast straight to Edition, so 0-3 map to DomesticNormal, DomesticSimple,
            // ForeignNormal and ForeignSimple in that order; the edition is fixed from here on and
            // is used when conversion tables are loaded.
            _edition = (Edition)edition;
            _requestID = requestID;
            // Only this constructor creates _noUselumpMonitor, the list that
            // SetLumpMonitorDisenabled appends to.
            _noUselumpMonitor = new List<int>();
            _monCycleCompleted += MonitorOneCycleComplete;
            _monCycleStarted += MonitorOneCycleStart;

            CreateMonitorTableResultList = new CreateMonitorTableResult[256];
        }

        #region プロパティ
        /// <summary>
        /// 監視対象の機器アドレス
        /// </summary>
        public int[] UnitAddress
        {
            // The array is stored as given, not copied. Every per-unit array built later
            // (_txCommandAll, _rxCommandAll, _dspTblAll, the offline tables) is indexed in this
            // order, so the order must not change after the commands are built.
            get { return _unitAdrs; }
            set { _unitAdrs = value; }
        }

        /// <summary>
        /// データベースに保存する場合のguid、保存しない場合はnull
        /// </summary>
        /// <remarks></remarks>
        public string RequestID
        {
            // A null value makes MakeMonitorComamnds request a new ID from the monitor manager;
            // the same ID keys every database read, write and delete in this class.
            get { return _requestID; }
            set { _requestID = value; }
        }

        /// <summary>
        /// 表示形態
        /// </summary>
        public DispType SetDispType
        {
            set { _dispType = value; }
        }

        /// <summary>
        /// 監視周期
        /// </summary>
        /// <remarks></remarks>
        public int MonitorCycle
        {
            // Held in seconds: MonitorStart multiplies it by 1000 for the manager, and in Auto
            // mode MonitorOneCycleStart overwrites it with the manager's interval divided by 1000.
            get { return _monitorCycle; }
            set { _monitorCycle = value; }
        }

        /// <summary>
        /// 監視名称
        /// </summary>
        /// <remarks></remarks>
        public string MonitorName
        {
            get { return _monitorName; }
        }

        /// <summary>
        /// 伝送回数
        ///  </summary>
        /// <remarks></remarks>
        public int CycleNumber
        {
            get { return _cycleNumber; }
            set { _cycleNumber = value; }
        }

        /// <summary>
        /// 監視最小回数
        /// </summary>
        /// <remarks></remarks>
        public int CycleNumberMin { get { return _cycleNumberMin; } }

        /// <summary>
        /// 監視最大回数
        /// </summary>
        /// <remarks></remarks>
        public int CycleNumberMax { get { return _cycleNumberMax; } }

        /// <summary>
        /// オフライン表示データの伝送回数
        /// </summary>
        /// <remarks></remarks>
        public int CycleNumberOffline
        {
            get { return _cycleNumberOffline; }
            set { _cycleNumberOffline = value; }
        }

        /// <summary>
        /// 監視データの版
        /// </summary>
        /// <remarks></remarks>
        public Edition MonitorEdition { get { return _edition; } }

        /// <summary>
        /// 監視周期種別
        /// </summary>
        /// <remarks></remarks>
        public MonitorCycleType CycleType
        {
            // Auto makes MonitorOneCycleStart replace MonitorCycle with the interval reported at
            // each cycle start, and MonitorStart passes the same choice to the manager as a flag.
            get { return _cycleType; }
            set { _cycleType = value; }
        }

        /// <summary>
        /// 監視周期の固定値
        /// </summary>
        /// <remarks></remarks>
        public int FixedCycleValue
        {
            get { return _fixedCycle; }
            set { _fixedCycle = value; }
        }

        /// <summary>
        /// 一括監視を使うか
        /// </summary>
        /// <remarks></remarks>
        public bool[] IsLumpMonitor
        {
            // Indexed by unit address, not by position in UnitAddress. SetLumpMonitor fills all
            // 256 entries from the unit attributes, and callers can then clear single entries
            // through this array.
            get { return _isLumpMonitor; }
            set { _isLumpMonitor = value; }
        }
        #endregion

        /// <summary>
        /// 機器情報から監視命令を生成
        /// </summary>
        /// <returns>戻り値 true:成功、false:失敗 </returns>
        /// <remarks></remarks>
        public bool MakeMonitorComamnds()
        {
            // A caller-set ID is kept, so the commands and recorded data can be tied to an
            // existing request.
            if (_requestID == null)
            {
                _requestID = _mtNetPack.MonManager.CreateRequestID();
            }

            // The outer arrays are sized to the unit count, and slot i always belongs to
            // _unitAdrs[i].
            _txCommandAll = new string[_unitAdrs.Length][];
            _rxCommandAll = new string[_unitAdrs.Length][];
            _dspTblAll = new MonitorDispTbl[_unitAdrs.Length][];

            var monCmdSets = new List<MonitorCommandSet>();

            // One generator is reused for every unit. Its A0Commands list is read right after each
            // unit's call and copied with ToArray, so each command set keeps its own snapshot.
            var monitorCommandGenerator = new MonitorCommandGenerator(_mtNetPack, this);
            for (int i = 0; i < _unitAdrs.Length; i++)
            {
                // This is true only when the unit attribute supports lump monitoring and the
                // unit's _isLumpMonitor entry is set, so IsLumpMonitor must already hold entries
                // for these addresses (see SetLumpMonitor).
                bool canUseLumpMonitor = isSupportEachIdentification(_unitAdrs[i]);

                // A false result from yt ends the whole build with false. Entries already written
                // for earlier units stay in the arrays, and _monCmdSets and the offline tables
                // keep their previous contents.
                if (!monitorCommandGenerator.yt(_unitAdrs[i], _unitAdrs, _requestID, canUseLumpMonitor, false, out _txCommandAll[i], out _rxCommandAll[i], out _dspTblAll[i]))
                {
                    return false;
                }

                //生成した情報を、監視設定のコマンドセットに追加
                MonitorCommandSet monCmdSet = new MonitorCommandSet();
                monCmdSet.Address = _unitAdrs[i];
                // The manager is told to lump-monitor a unit only on an MnConverter connection; on
                // any other device this flag is false even when canUseLumpMonitor is true.
                monCmdSet.UseLumpMonitorUnit = _mtNetPack.OpeMode.ConnectDevice != OperateMode.ConnectDeviceType.MnConverter ? false : canUseLumpMonitor;
                // Both operands are bools, so & gives true only when lump monitoring is usable for
                // the unit and its attribute reports individual-response identification.
                monCmdSet.CanIdentificationIndividualResponse = canUseLumpMonitor & this._mtNetPack.UnitAttributeInfo[this._unitAdrs[i]].CanIdentificationIndividualResponse;

                // Array.Clone copies the string references into new arrays, so replacing an entry
                // of _txCommandAll[i] or _rxCommandAll[i] later does not change the command set
                // handed to the manager.
                monCmdSet.TxCommand = (string[])_txCommandAll[i].Clone();
                monCmdSet.RxCommand = (string[])_rxCommandAll[i].Clone();
                monCmdSet.RequestID = _requestID;
                monCmdSet.A0Commands = monitorCommandGenerator.A0Commands.ToArray();

                monCmdSets.Add(monCmdSet);
            }
            // Reached only when yt succeeded for every unit, so the command sets are replaced all
            // at once.
            _monCmdSets = monCmdSets.ToArray();

            //オフライン表示データを作成
            _dspTblOffline = new MonitorDispTbl[_unitAdrs.Length][];

            // The offline tables start as row-by-row clones of the freshly built online tables.
            // Offline navigation therefore edits its own copies and never the rows the live
            // decoder fills.
            for (int u = 0; u < _dspTblAll.GetLength(0); u++)
            {
                _dspTblOffline[u] = new MonitorDispTbl[_dspTblAll[u].Length];
                for (int i = 0; i < _dspTblAll[u].Length; i++)
                {
                    _dspTblOffline[u][i] = _dspTblAll[u][i].Clone();
                }
            }
            return true;
        }

        /// <summary>
        /// 外部システムから運転モニタが受けとった監視命令を設定する。
        /// ※MakeMonitorCommandsメソッドが呼ばれない経路なので注意※
        /// </summary>
        /// <param name="txCommandAll">監視送信フレーム全リスト</param>
        /// <param name="rxCommandAll">監視受信ヘッダ全リスト</param>
        /// <param name="dspTblAll">監視データ表示テーブル</param>
        public void SetMonitorComamnds(string[][] txCommandAll, string[][] rxCommandAll, MonitorDispTbl[][] dspTblAll)
        {
            // The unit count comes from dspTblAll. txCommandAll and rxCommandAll are expected to
            // have the same length and the same unit order as UnitAddress, which this method
            // leaves to the caller to set.
            int unitCt = dspTblAll.GetLength(0);
            // Only the outer arrays are cloned, so each unit's inner string array is still shared
            // with the caller.
            this._txCommandAll = (string[][])txCommandAll.Clone();
            this._rxCommandAll = (string[][])rxCommandAll.Clone();

            // Display rows are cloned one by one into two independent sets, online and offline, so
            // decoding never modifies the caller's rows.
            this._dspTblAll = new MonitorDispTbl[unitCt][];
            this._dspTblOffline = new MonitorDispTbl[unitCt][];

            for (int i = 0; i < unitCt; i++)
            {
                this._dspTblAll[i] = new MonitorDispTbl[dspTblAll[i].Length];
                this._dspTblOffline[i] = new MonitorDispTbl[dspTblAll[i].Length];
                for (int j = 0; j < dspTblAll[i].Length; j++)
                {
                    this._dspTblAll[i][j] = dspTblAll[i][j].Clone();
                    this._dspTblOffline[i][j] = dspTblAll[i][j].Clone();
                }
            }
        }

        /// <summary>
        /// 一括監視づかうかを調べる
        /// </summary>
        /// <param name="adr">対象機器アドレス</param>
        /// <returns>true:使う、false使わない</returns>
        private bool isSupportEachIdentification(int adr)
        {
            //一括監視に対応しているか
            var unitAttribute = _mtNetPack.UnitAttributeInfo[adr];
            // A unit whose attribute cannot lump-monitor is never lump-monitored, whatever its
            // user flag says; the flag is read only after this check passes.
            if (unitAttribute.CanUseLumpMonitor == false)
            {
                return false;
            }
            //一括監視を使うか
            if (_isLumpMonitor[adr] == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 運転モニタ開始
        /// </summary>
        /// <remarks></remarks>
        public void MonitorStart()
        {
            // In Auto mode the manager gets the flag, and MonitorCycle still supplies the first
            // interval.
            bool isAuto = (_cycleType == MonitorCycleType.Auto);
            int monCycleMSec = _monitorCycle;

            // MonitorCycle is in seconds, so 60 becomes 60000 ms here. The command sets must
            // already exist from MakeMonitorComamnds, and the two private delegates route the
            // manager's callbacks back to MonitorOneCycleStart and MonitorOneCycleComplete.
            _mtNetPack.MonManager.StartMonitor(_monCmdSets, monCycleMSec * 1000, isAuto, _monCycleCompleted, _monCycleStarted, _mtNetPack);
        }

        /// <summary>
        /// 運転モニタ開始(G50)
        /// </summary>
        /// <param name="g50MonMailSet">G50監視用のメール情報を管理するクラス</param>
        /// <returns>true:成功、false：失敗</returns>
        /// <remarks></remarks>
        public bool MonitorStart(G50MonitorMailSettingModel g50MonMailSet)
        {
            // The mail model carries the request ID, the cycle in seconds and the fixed 300 ms G50
            // command interval into the G50 start.
            g50MonMailSet.RequestID = this._requestID;
            g50MonMailSet.SendInterval = this._monitorCycle;
            g50MonMailSet.CommandInterval = this.COMMAND_INTERVAL_G50;

            var monitorUnitAttributes = new List<UnitAttribute>(0);
            // Attributes are collected in UnitAddress order, so they line up index for index with
            // _monCmdSets.
            foreach (int a in _unitAdrs)
            {
                monitorUnitAttributes.Add(this._mtNetPack._unitInfoManager.UnitAttributeInfo[a]);
            }
            var unitAttributes = monitorUnitAttributes.ToArray();

            bool sucessStartG50Monitor = _mtNetPack.MonManager.StartMonitor(_monCmdSets, g50MonMailSet, unitAttributes);
            // The request row is written only after a successful start, and it replaces any
            // earlier row with the same request ID.
            if (sucessStartG50Monitor)
            {
                StoreRequestDataToMonitorInfoTable(g50MonMailSet);
            }

            return sucessStartG50Monitor;
        }

        /// <summary>
        /// 運転モニタ開始（外部システム連携用）
        /// </summary>
        /// <param name="dataStorageMng">データ格納を行うマネージャクラス</param>
        /// <remarks></remarks>
        public void MonitorStart(DataStorageManager dataStorageMng)
        {
            // Uses the filtered online copy, so lump-monitored units on an MnConverter connection
            // pass only their enabled rows to the storage manager.
            MonitorDispTbl[][] monTables = GetMonitorDispTbl(true);

            var txFrame = new List<MonTxFrame>();
            var rxFrame = new List<MonRxFrame>();
            // One transmit entry and one receive entry per unit, in UnitAddress order, each
            // holding that unit's whole frame array.
            for (int i = 0; i < this._unitAdrs.Length; i++)
            {
                MonTxFrame frame = new MonTxFrame();
                frame.Address = this._unitAdrs[i];
                frame.Command = this._txCommandAll[i];
                txFrame.Add(frame);

                MonRxFrame header = new MonRxFrame();
                header.Address = this._unitAdrs[i];
                header.Header = this._rxCommandAll[i];
                rxFrame.Add(header);
            }
            // Frames are handed over before the cycle, addresses and tables are set.
            dataStorageMng.SetTxRxFrame(txFrame.ToArray(), rxFrame.ToArray());

            dataStorageMng.SetMonitorSetting(_monitorCycle, _unitAdrs, monTables);
        }

        /// <summary>
        /// 運転モニタ表示更新完了通知
        /// </summary>
        /// <remarks></remarks>
        public void MonitorResultDisplayed()
        {
            // In offline replay no monitor is running, so the display-completed notice is not
            // sent.
            if (_mtNetPack.OpeMode.OnOffModeInfo == OperateMode.OnOffModeInfomation.OfflineMode)
            {
                return;
            }
            _mtNetPack.MonManager.NotifyDisplayCompleted();
        }

        /// <summary>
        /// 運転モニタ終了
        /// </summary>
        /// <param name="saveOpLog">
        /// 一時フォルダの操作ログをデータベースに保存するかどうか
        /// 警告の「保存せずに終了する」を選択した場合は保存処理をスキップ
        /// </param>
        public void MonitorEnd(bool saveOpLog = true)
        {
            // The operation log is copied to the database before the monitor ends; passing false
            // skips only the copy, and the monitor is still ended.
            if (saveOpLog)
            {
                this.SaveOperationLog();
            }

            _mtNetPack.MonManager.EndMonitor();
        }

        /// <summary>
        /// MonitorDataManagerクラスから呼ばれます
        /// 監視の一周期開始メソッド
        /// </summary>
        /// <param name="sender">送信側</param>
        /// <param name="e">監視周期開始イベント引数</param>
        public void MonitorOneCycleStart(object sender, MonitorCycleStartedArgs e)
        {
            // In Auto mode the interval chosen by the manager replaces MonitorCycle. Integer
            // division drops the milliseconds, e.g. 45500 ms becomes 45 s.
            if (CycleType == MonitorCycleType.Auto)
            {
                _monitorCycle = e.MonitorInterval / 1000;
            }

            // The event is invoked without a null check, so a handler must be attached to
            // OnMonitorCycleStarted before monitoring starts.
            OnMonitorCycleStarted();
        }

        /// <summary>
        /// MonitorDataManagerクラスから呼ばれます
        /// 監視周期完了メソッド
        /// </summary>
        /// <param name="sender">送信側</param>
        /// <param name="e">監視周期完了イベント引数</param>
        public void MonitorOneCycleComplete(object sender, MonitorCycleCompletedArgs e)
        {
            // Both counters move together: _cycleNumber is the record number this cycle is saved
            // under, and _cycleNumberMax is the highest number written to the monitor info row.
            _cycleNumber += 1;
            _cycleNumberMax += 1;
            _txTime = e.DispTxDateTime;

            // e.MonitorData is read with the same index as _unitAdrs and _rxCommandAll, so the
            // manager must return the command sets in the order MakeMonitorComamnds built them.
            // Each unit's received frames are decoded into its online table in place.
            for (int i = 0; i < this._unitAdrs.Length; i++)
            {
                MonitorCommandAnalyzer.CreateMonDataDsp(e.MonitorData[i].RxCommand, this._rxCommandAll[i], this._mtNetPack.MonDataFile.MonConvTbl, ref this._dspTblAll[i], _mtNetPack.ValueDispType);
            }

            // The request, unit and frame tables are written only on the first completed cycle,
            // because the stored start time is taken from that cycle's first transmit time.
            if (this._cycleNumber == 1)
            {
                //運転モニタ情報をDBに保存する
                StoreDataToMonitorInfoTable(e.MonitorData);
            }

            //劣化常用：1周期分のデータを保存するメソッドを呼ぶ
            this.StoreDataToTxRxCollectTable(e.MonitorData);

            // Raised after the tables and the database are updated, so handlers see this cycle's
            // values. Like the start event, it needs a handler attached.
            OnMonitorCycleCompleted();
        }

        /// <summary>
        /// 運転モニタ画面更新終了通知
        /// </summary>
        /// <remarks></remarks>
        public void MonitorFormUpdated()
        {
            return;
        }

        /// <summary>
        /// 監視テーブルコピーを返却
        /// </summary>
        /// <param name="online">オンライン／オフライン</param>
        /// <returns>監視テーブル</returns>
        /// <remarks></remarks>
        public MonitorDispTbl[][] GetMonitorDispTbl(bool online)
        {
            // Picks the live set or the offline replay set. The result never shares rows with
            // either set, because every kept row is cloned.
            MonitorDispTbl[][] tbl = (online ? _dspTblAll : _dspTblOffline);

            MonitorDispTbl[][] monitorDisptbl = new MonitorDispTbl[tbl.GetLength(0)][];
            for (int i = 0; i < tbl.GetLength(0); i++)
            {
                var countedManitorTableList = new List<MonitorDispTbl>();
                //取得したい要素なら取得
                for (int j = 0; j < tbl[i].Length; j++)
                {
                    // Rows are filtered only when all three hold: the unit supports lump
                    // monitoring, the connection is an MnConverter and the unit's _isLumpMonitor
                    // entry is true. Short-circuiting means _isLumpMonitor is read only for
                    // lump-capable units on an MnConverter link. Example: such a unit with 120
                    // rows, 40 of them with DispEnabled, yields 40 rows, while any other unit
                    // keeps all 120.
                    if ( //一括監視対応機器であり
                        _mtNetPack.UnitAttributeInfo[_unitAdrs[i]].CanUseLumpMonitor
                        //MNC接続
                        && _mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.MnConverter
                        //一括監視を使用する
                        && _isLumpMonitor[_unitAdrs[i]])
                    {
                        //一括監視対象なら、表示フラグがtrueの要素のみ取得
                        if (tbl[i][j].DispEnabled)
                        {
                            countedManitorTableList.Add(tbl[i][j].Clone());
                        }
                    }
                    else
                    {
                        countedManitorTableList.Add(tbl[i][j].Clone());
                    }
                }

                monitorDisptbl[i] = countedManitorTableList.ToArray();
            }

            return monitorDisptbl;
        }

        /// <summary>
        /// オンライン／オフライン表示、全データを取得する
        /// </summary>
        /// <param name="online">オンライン／オフライン</param>
        /// <returns>監視テーブル</returns>
        public MonitorDispTbl[][] GetMonitorDispTblAll(bool online)
        {
            // Returns the stored arrays themselves, not copies, so a caller that changes rows also
            // changes the tables this class decodes into.
            if (!online)
            {
                return _dspTblOffline;
            }
            else
            {
                return _dspTblAll;
            }
        }
        /// <summary>
        /// オンライン／オフライン表示、全データを取得する(Dictionary版）
        /// </summary>
        public Dictionary<int, MonitorDispTbl[]> GetMonitorDispTblAllDictionary(bool online)
        {
            // テーブルをDictionaryに詰めなおして返す
            var dict = new Dictionary<int, MonitorDispTbl[]>();
            // The tables pass through MonitorDispTbl.Clone before they are keyed, and table i is
            // keyed by UnitAddress[i]; if an address repeats, the last table wins.
            var tbl = MonitorDispTbl.Clone(this.GetMonitorDispTblAll(online));
            for (int i = 0; i < UnitAddress.Length; i++)
            {
                dict[UnitAddress[i]] = tbl[i];
            }
            return dict;
        }
        /// <summary>
        /// オンライン／オフライン表示、全データを参照で取得する
        /// </summary>
        /// <param name="online">オンライン／オフライン</param>
        /// <param name="adrMap">機器アドレスから配列インデックスへのマップ</param>
        public MonitorDispTbl[][] GetMonitorDispTblRefAll(
            bool online
            , out Dictionary<int, int> adrMap)
        {
            // 先にマップを決めておく
            int idx = 0;
            // idx is captured by the lambda, and ToDictionary walks UnitAddress in order, so
            // UnitAddress[i] maps to i. Example: addresses {51, 1, 52} give {51:0, 1:1, 52:2}. A
            // repeated address makes ToDictionary throw. The returned arrays are the live ones.
            adrMap = this.UnitAddress.ToDictionary(a => a, a => idx++);
            // 配列でいい
            return GetMonitorDispTblAll(online);
        }

        /// <summary>
        /// 該当する監視項目を取得
        /// </summary>
        /// <param name="dspTbl">監視値</param>
        /// <param name="address">アドレス</param>
        /// <param name="ids">項目名ID</param>
        /// <returns>返却値</returns>
        public static string GetMonDispValueStr(IDictionary<int, MonitorDispTbl[]> dspTbl, int address, params MonDspID[] ids)
        {
            // An address with no table returns null, which GetMonDispValue turns into NaN.
            if (!dspTbl.ContainsKey(address)) { return null; }
            // IDs are resolved lazily through MonDispIdTable with First, which throws when the
            // loop reaches an ID that has no entry. IDs are tried in the order given, and the
            // first whose table and item number is present wins, e.g. (OC_63HS1, OC_63LS) tries
            // table 1 item 145, then table 1 item 147. Matching uses only the table and item
            // numbers, so OC_TH2 and IC_TH1 both find table 1 item 2.
            foreach (var table in ids.Select(id => MonDispIdTable.First(a => a.id == id)))
            {
                var matchItem = dspTbl[address].FirstOrDefault(
                    tbl => tbl.ConvTableFileNo == table.tableNo && tbl.ItemNo == table.itemNo);
                // ItemValue2 is the value returned, not ItemValue.
                if (matchItem != null) { return matchItem.ItemValue2; }
            }
            return null;
        }

        /// <summary>
        /// 該当する監視項目のDouble値を取得
        /// </summary>
        /// <param name="dspTbl">監視値</param>
        /// <param name="address">アドレス</param>
        /// <param name="ids">項目名ID</param>
        /// <returns>返却値</returns>
        public static double GetMonDispValue(IDictionary<int, MonitorDispTbl[]> dspTbl, int address, params MonDspID[] ids)
        {
            // Both a null lookup and text that double.TryParse cannot read after trimming become
            // NaN, so callers must test with double.IsNaN rather than compare. Parsing follows the
            // current culture.
            string val = GetMonDispValueStr(dspTbl, address, ids);
            if (val == null) { return double.NaN; }
            double valDbl;
            if (!double.TryParse(val.Trim(), out valDbl)) { return double.NaN; }
            return valDbl;
        }

        /// <summary>
        /// 不正な回数情報
        /// </summary>
        public int? IncorrectCycleNo { get; private set; }

        /// <summary>
        /// DBから取得したデータで情報更新
        /// </summary>
        /// <remarks></remarks>
        public void SetMonitorInfoFromDB()
        {
            // Loads the stored request by _requestID, so MonitorCycle and MonitorName then reflect
            // the record rather than any live setting.
            var _MonitorInfo = this._mtNetPack.DBManager.MonitorInfo.Get(this._requestID);
            _monitorCycle = _MonitorInfo.SendInterval;
            _monitorName = _MonitorInfo.MonitorName;
            // Conversion.Val reads the leading numeric part of the text, so "12" gives 12 and text
            // starting with a letter gives 0. A null field leaves IncorrectCycleNo null.
            this.IncorrectCycleNo = _MonitorInfo.AnotherInfo1 == null ? (int?)null : (int)Conversion.Val(_MonitorInfo.AnotherInfo1);
            List<int> adrsList = new List<int>();
            // Each stored unit is recreated in the unit info manager and then restored from its
            // row, so UnitAttributeInfo[adr] matches the recorded unit for every address placed in
            // _unitAdrs.
            var unitInfoList = _mtNetPack.DBManager.UnitInfo.Get(this._requestID);
            foreach (var unitInfo in unitInfoList)
            {
                adrsList.Add(unitInfo.UnitAdrs);
                //リストに機器情報を作成
                this._mtNetPack.UnitInfoManager.CreateUnit(unitInfo.UnitAdrs, unitInfo.UnitAttrCode, unitInfo.UnitKisyuCode, unitInfo.LocationCode);
                this._mtNetPack.UnitInfoManager.UnitAttributeInfo[unitInfo.UnitAdrs].FromDB(unitInfo);
            }
            // Addresses keep the order in which the database returned the units.
            _unitAdrs = adrsList.ToArray();

            // The current and offline record numbers both start at the lowest stored number.
            // Example: records 3 to 250 give CycleNumber 3, CycleNumberOffline 3 and
            // CycleNumberMax 250.
            _cycleNumberMin = _mtNetPack.DBManager.TxRxData.GetMinRecordNumber(_requestID);
            _cycleNumberMax = _mtNetPack.DBManager.TxRxData.GetMaxRecordNumber(_requestID);
            _cycleNumber = _cycleNumberMin;
            _cycleNumberOffline = _cycleNumberMin;
        }

        /// <summary>
        /// オフラインで表示するデータを情報更新
        /// </summary>
        /// <param name="cycleNumber">記録番号</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool SetOfflineData(int cycleNumber)
        {
            // Decodes into this instance's own offline time and tables, which
            // GetMonitorTime(false) and GetMonitorDispTbl(false) then return.
            return GetOfflineData(cycleNumber, ref _txTimeOffline, ref _dspTblOffline);
        }

        /// <summary>
        /// オフラインで表示するデータを情報更新
        /// </summary>
        /// <param name="cycleNumber">記録番号</param>
        /// <param name="rfTxTimeOffline">伝送時間</param>
        /// <param name="rfDspTblOffline">監視テーブル</param>
        /// <returns>成否</returns>
        /// <remarks></remarks>
        public bool GetOfflineData(int cycleNumber, ref DateTime rfTxTimeOffline, ref MonitorDispTbl[][] rfDspTblOffline)
        {
            //該当記録番号の検索
            var txRxDataModels = _mtNetPack.DBManager.TxRxData.Get(_requestID, cycleNumber, true);
            //実際に検索した結果に基づいて、テーブルを更新
            return UpdateDspTblByTxRxData(txRxDataModels, ref rfTxTimeOffline, ref rfDspTblOffline);
        }

        /// <summary>
        /// 監視記録番号一覧を取得
        /// </summary>
        /// <returns>監視記録番号一覧</returns>
        public IEnumerable<int> GetIdentities()
        {
            // Record numbers for this request, as the database layer returns them.
            return _mtNetPack.DBManager.TxRxData.GetIdentities(_requestID);
        }

        /// <summary>
        /// オフラインで表示するデータを情報更新
        /// </summary>
        /// <param name="dspTblOffline">監視テーブル</param>
        /// <param name="curID">固定ID</param>
        /// <param name="delCnt">監視履歴で削除対象になるデータ件数</param>
        /// <param name="isExistHidden">非表示データがあるかどうか</param>
        /// <param name="act">記録番号に対して実行する処理</param>
        /// <param name="isNext">次へ送る</param>
        /// <param name="isPrev">戻る</param>
        /// <returns>データを取得できたかどうか</returns>
        public bool GetOfflineData_TargetID(MonitorDispTbl[][] dspTblOffline,
            int? curID, ref int delCnt, ref bool isExistHidden,
            Action<MonitorDispTbl[][], int> act, bool isNext, bool isPrev)
        {
            // ID指定の場合
            var txRxDataModels = _mtNetPack.DBManager.TxRxData.Get(_requestID, ref curID, ref isExistHidden, isNext, isPrev);
            //実際に検索した結果に基づいて、テーブルを更新
            if (txRxDataModels.Count == 0) return false;
            // minRecNo starts at int.MaxValue and maxRecNo at 0, so the first group sets both.
            // Example: groups for records 41, 42 and 43 leave minRecNo 41 and maxRecNo 43.
            int minRecNo = int.MaxValue, maxRecNo = 0;
            // Records are grouped by record number, and each group is decoded into dspTblOffline
            // in turn. act runs after every group, so the caller sees the table for that record
            // before the next group overwrites it.
            foreach (var gr in txRxDataModels.GroupBy(a => a.MoniRecordNo))
            {
                // Each group's cycle time is discarded here.
                DateTime dum = new DateTime();
                this.UpdateDspTblByTxRxData(gr, ref dum, ref dspTblOffline);
                act(dspTblOffline, gr.First().MoniRecordNo);
                if (minRecNo > gr.First().MoniRecordNo) { minRecNo = gr.First().MoniRecordNo; }
                if (maxRecNo < gr.First().MoniRecordNo) { maxRecNo = gr.First().MoniRecordNo; }
            }
            // m_idList is a window of at most PAGE_MAX (7) pages keyed by ID. When the window is
            // full, moving forward drops the lowest ID and moving back drops the highest, and
            // delCnt reports how many records that page held so the caller can remove them from
            // its view. With neither flag set, nothing is dropped even when the window is full.
            if (m_idList.Count >= PAGE_MAX)
            {
                if (isNext)
                {
                    delCnt = m_idList[m_idList.Keys.Min()].RecCount;
                    m_idList.Remove(m_idList.Keys.Min());
                }
                else if (isPrev)
                {
                    delCnt = m_idList[m_idList.Keys.Max()].RecCount;
                    m_idList.Remove(m_idList.Keys.Max());
                }
            }
            // curID is passed by ref to the query and now holds the ID the database layer chose,
            // so an existing page for that ID is replaced rather than added twice. curID must be
            // non-null here, or .Value throws.
            if (m_idList.ContainsKey(curID.Value)) { m_idList.Remove(curID.Value); }

            // The page stores its record range and the count of distinct record numbers, e.g. 41
            // to 43 with 3 records. Because eviction runs first, the window stays at PAGE_MAX
            // pages or fewer.
            m_idList.Add(curID.Value
                , new PageData(
                    minRecNo
                    , maxRecNo
                    , txRxDataModels.GroupBy(a => a.MoniRecordNo).Count()
                    ));
            return true;
        }


        /// <summary>
        /// オフラインで表示するデータを情報更新
        /// </summary>
        /// <param name="dspTblOffline">監視テーブル</param>
        /// <param name="delCnt">監視履歴で削除対象になるデータ件数</param>
        /// <param name="isExistHidden">非表示データがあるかどうか</param>
        /// <param name="act">記録番号に対して実行する処理</param>
        /// <param name="isNext">次へ送る</param>
        /// <param name="isPrev">戻る</param>
        public bool GetOfflineData_TargetID(MonitorDispTbl[][] dspTblOffline,
            ref int delCnt, ref bool isExistHidden,
            Action<MonitorDispTbl[][], int> act,
            bool isNext, bool isPrev)
        {
            // With no explicit ID, paging forward starts from the highest ID in the window and
            // paging back from the lowest; if both flags are set, the lowest wins. An empty window
            // makes Keys.Max or Keys.Min throw, so SetOnlineID or the other overload must have
            // added a page first.
            int? curID = null;
            if (isNext) { curID = m_idList.Keys.Max(); }
            if (isPrev) { curID = m_idList.Keys.Min(); }

            var txRxDataModels = _mtNetPack.DBManager.TxRxData.Get(_requestID, ref curID, ref isExistHidden, isNext, isPrev);
            //実際に検索した結果に基づいて、テーブルを更新
            if (txRxDataModels.Count == 0) return false;
            // Decoding, act calls and window bookkeeping below follow the same rules as the
            // ID-taking overload.
            int minRecNo = int.MaxValue, maxRecNo = 0;
            foreach (var gr in txRxDataModels.GroupBy(a => a.MoniRecordNo))
            {
                DateTime dum = new DateTime();
                this.UpdateDspTblByTxRxData(gr, ref dum, ref dspTblOffline);
                act(dspTblOffline, gr.First().MoniRecordNo);
                if (minRecNo > gr.First().MoniRecordNo) { minRecNo = gr.First().MoniRecordNo; }
                if (maxRecNo < gr.First().MoniRecordNo) { maxRecNo = gr.First().MoniRecordNo; }
            }
            if (m_idList.Count >= PAGE_MAX)
            {
                if (isNext)
                {
                    delCnt = m_idList[m_idList.Keys.Min()].RecCount;
                    m_idList.Remove(m_idList.Keys.Min());
                }
                else if (isPrev)
                {
                    delCnt = m_idList[m_idList.Keys.Max()].RecCount;
                    m_idList.Remove(m_idList.Keys.Max());
                }
            }
            if (m_idList.ContainsKey(curID.Value)) { m_idList.Remove(curID.Value); }

            m_idList.Add(curID.Value
                , new PageData(
                    minRecNo
                    , maxRecNo
                    , txRxDataModels.GroupBy(a => a.MoniRecordNo).Count()
                    ));
            return true;
        }

        /// <summary>
        /// オンライン表示データを採用順にidとして保持
        /// </summary>
        /// <param name="cycle">監視周期</param>
        /// <param name="txTime">伝送時間</param>
        public bool SetOnlineID(int cycle, DateTime txTime)
        {
            bool ret = true;
            // The page ID is the one the database assigns to this transmit time.
            var additionalNo = _mtNetPack.DBManager.TxRxData.GetIdentify(_requestID, txTime);
            if (!m_idList.ContainsKey(additionalNo))
            {
                // A new ID is refused once the window already holds PAGE_MAX pages; the method
                // then returns false and adds nothing.
                if (m_idList.Count >= PAGE_MAX) { ret = false; }
                // A new page starts as a single record, running from cycle to cycle with count 1.
                if (ret) { m_idList[additionalNo] = new PageData(cycle, cycle, 1); }
            }
            // An existing page grows only when cycle is above its current maximum, e.g. (10, 12,
            // 3) with cycle 13 becomes (10, 13, 4). A repeated or lower cycle changes nothing, so
            // one record is never counted twice, and a page created just above is not bumped.
            if (ret && m_idList[additionalNo].MaxRecNo < cycle) { m_idList[additionalNo].MaxRecNo = cycle; m_idList[additionalNo].RecCount++; }
            return ret;
        }

        /// <summary>
        /// 管理中のidのうち、最小のMinRecNoを返す
        /// </summary>
        /// <returns></returns>
        public int GetMinRecNo()
        {
            // Keys.Min picks the lowest page ID, so the window must hold at least one page or this
            // throws; the same holds for the three getters below.
            return m_idList[m_idList.Keys.Min()].MinRecNo;
        }

        /// <summary>
        /// 管理中のidのうち、最大のMaxRecNoを返す
        /// </summary>
        /// <returns></returns>
        public int GetMaxRecNo()
        {
            return m_idList[m_idList.Keys.Max()].MaxRecNo;
        }

        /// <summary>
        /// 管理中のidのうち、最小のRecCountを返す
        /// </summary>
        /// <returns></returns>
        public int GetMinRecCnt()
        {
            return m_idList[m_idList.Keys.Min()].RecCount;
        }

        /// <summary>
        /// 管理中のidのうち、最大のRecCountを返す
        /// </summary>
        /// <returns></returns>
        public int GetMaxRecCnt()
        {
            return m_idList[m_idList.Keys.Max()].RecCount;
        }

        /// <summary>
        /// 管理中のidのRecCountの合計を返す
        /// </summary>
        /// <returns></returns>
        public int GetAllRecCnt()
        {
            // Total of the record counts of every page in the window; 0 when the window is empty.
            return m_idList.Values.Sum(a => a.RecCount);
        }

        /// <summary>
        /// 指定された範囲の監視記録番号の伝送時間のリストを返す
        /// </summary>
        /// <param name="cycleFrom">取得開始監視記録番号</param>
        /// <param name="cycleTo">取得終了監視記録番号</param>
        /// <returns></returns>
        public IEnumerable<DateTime> GetTimeList(int cycleFrom, int cycleTo)
        {
            var time = _mtNetPack.DBManager.TxRxData.GetTxTimeList(_requestID, cycleFrom, cycleTo);
            return time;
        }

        /// <summary>
        /// 取得したレコードの監視周期ごとに監視テーブルを更新する
        /// </summary>
        /// <param name="txrxDataList">取得した送受信記録のリスト</param>
        /// <param name="rfTxTimeOffline">伝送時間参照先変数</param>
        /// <param name="rfDspTblOffline">オフライン監視テーブル参照渡し変数</param>
        /// <returns>true;正常終了 false:未処理</returns>
        public bool UpdateDspTblByTxRxData(IEnumerable<TxRxDataModel> txrxDataList,
                                                   ref DateTime rfTxTimeOffline,
                                                   ref MonitorDispTbl[][] rfDspTblOffline)
        {
            // An empty input returns false without touching the ref arguments, so the previous
            // table and time stay in place.
            if (txrxDataList.Any())
            {
                // A fresh array per unit, shaped like _rxCommandAll with every slot null. Slots
                // that no record matches stay null and are passed to CreateMonDataDsp that way.
                var rxCmdAll = new string[this._rxCommandAll.GetLength(0)][];
                for (int i = 0; i < this._rxCommandAll.GetLength(0); i++)
                {
                    rxCmdAll[i] = new string[this._rxCommandAll[i].Length];
                }

                foreach (TxRxDataModel txrxData in txrxDataList)
                {
                    //監視開始の記録かスペースのみの場合
                    if (txrxData.HDCMOP == OperationMonitorLibrary.MONITOR_START_STRING || txrxData.HDCMOP.Trim() == "")
                    {
                        // Start markers (MONITOR_START_STRING) and blank frames carry the cycle
                        // time, not data; when several appear in the input, the last one read sets
                        // the time.
                        rfTxTimeOffline = txrxData.TxDateTime;
                    }
                    else
                    {
                        // Records for addresses outside _unitAdrs give -1 and are skipped.
                        int unitNumber = Array.IndexOf(_unitAdrs, (int)txrxData.UnitAdrs);

                        if (unitNumber > -1)
                        {
                            for (int i = 0; i < this._rxCommandAll[unitNumber].Length; i++)
                            {
                                // A frame goes into the first header slot whose full text equals
                                // the frame's prefix of the same length; Strings.Left returns the
                                // whole string when it is shorter than the length asked for.
                                // Example: header "AB1" matches frame "AB1xyz" but not "AB2xyz".
                                int headerLength = this._rxCommandAll[unitNumber][i].Length;
                                if (Strings.Left(this._rxCommandAll[unitNumber][i], headerLength) == Strings.Left(txrxData.HDCMOP, headerLength))
                                {
                                    rxCmdAll[unitNumber][i] = txrxData.HDCMOP;
                                    // break keeps a frame in one slot only. A later frame matching
                                    // the same header overwrites that slot.
                                    break;
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < this._unitAdrs.Length; i++)
                {
                    // Every unit's table is passed to CreateMonDataDsp, including units with no
                    // frames in this input, whose slots are all null.
                    MonitorCommandAnalyzer.CreateMonDataDsp(rxCmdAll[i], this._rxCommandAll[i], this._mtNetPack.MonDataFile.MonConvTbl, ref rfDspTblOffline[i], _mtNetPack.ValueDispType);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// オフラインで表示するデータを機器アドレス指定で取得
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="cycleMin">開始記録番号</param>
        /// <param name="cycleMax">終了記録番号</param>
        /// <param name="dspTbls">監視テーブル</param>
        /// <param name="recordNoToDspTblDict">記録番号ごとの監視テーブル</param>
        /// <param name="recordNoToTimeDict">記録番号ごとの伝送時刻</param>
        public void GetOfflineDataByAddress(int address, int cycleMin, int cycleMax, ref MonitorDispTbl[][] dspTbls,
            out Dictionary<int, IEnumerable<MonitorDispTbl>> recordNoToDspTblDict, out Dictionary<int, DateTime> recordNoToTimeDict)
        {
            //該当記録番号の検索
            var txRxDataModels = _mtNetPack.DBManager.TxRxData.GetRecordsByAddress(_requestID, address, cycleMin, cycleMax);
            // Times come only from marker and blank rows, keyed by record number.
            recordNoToTimeDict = CreateRecordNoToTimeDictinary(txRxDataModels);
            //実際に検索した結果に基づいて、テーブルを更新
            recordNoToDspTblDict = new Dictionary<int, IEnumerable<MonitorDispTbl>>();
            // The time each group yields is not needed here, because recordNoToTimeDict already
            // holds it.
            DateTime dum = new DateTime();
            // dspTbls is overwritten by each group in turn, so after the loop it holds the last
            // group's values.
            foreach (var gr in txRxDataModels.GroupBy(a => a.MoniRecordNo))
            {
                UpdateDspTblByTxRxData(gr, ref dum, ref dspTbls);
                // The address must be in _unitAdrs; otherwise IndexOf returns -1 and the indexer
                // throws. Each record gets its own cloned rows, so later groups do not change
                // earlier snapshots.
                recordNoToDspTblDict[gr.Key] = dspTbls[Array.IndexOf(_unitAdrs, address)].Select(a => a.Clone()).ToArray();
            }
        }
        /// <summary>
        /// 記録番号キー、値採用時刻のディクショナリを作成
        /// </summary>
        /// <param name="txRxDataModels">採用記録一覧</param>
        /// <returns></returns>
        private Dictionary<int, DateTime> CreateRecordNoToTimeDictinary(IEnumerable<TxRxDataModel> txRxDataModels)
        {
            Dictionary<int, DateTime> recordNoToTimeDict = new Dictionary<int, DateTime>();
            // Same marker rule as UpdateDspTblByTxRxData; a later marker row with the same record
            // number replaces an earlier one.
            foreach (var txRxData in txRxDataModels.Where(a => a.HDCMOP == OperationMonitorLibrary.MONITOR_START_STRING || a.HDCMOP.Trim() == ""))
            {
                recordNoToTimeDict[txRxData.MoniRecordNo] = txRxData.TxDateTime;
            }
            return recordNoToTimeDict;
        }

        /// <summary>
        /// 伝送時刻から記録番号を取得
        /// </summary>
        /// <param name="key">伝送時刻</param>
        /// <returns></returns>
        public int GetCycleNoFromTime(DateTime key)
        {
            return _mtNetPack.DBManager.TxRxData.Get(_requestID, key);
        }

        /// <summary>
        /// 一括監視の使用を禁止にする
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        public void SetLumpMonitorDisenabled(int adr)
        {
            // Duplicates are kept. The list exists only when the three-argument constructor was
            // used.
            _noUselumpMonitor.Add(adr);
        }

        /// <summary>
        /// 一括監視使用の設定
        /// </summary>
        public void SetLumpMonitor()
        {
            // Replaces the array with 256 entries indexed by address, each copied from that unit's
            // CanUseLumpMonitor. Every lump-capable unit therefore starts switched on, and callers
            // can clear single entries through IsLumpMonitor afterwards.
            _isLumpMonitor = new bool[256];
            for (int x = 0; x <= 255; x++)
            {
                _isLumpMonitor[x] = _mtNetPack.UnitAttributeInfo[x].CanUseLumpMonitor;
            }
        }

        /// <summary>
        /// 運転モニタ一時停止(MTmanagerからのみ呼ばれる）
        /// </summary>
        /// <param name="monitorPausedHandler">一時停止を実行するデリゲート</param>
        /// <remarks></remarks>
        public void PauseMonitor(MonitorPausedHandler monitorPausedHandler)
        {
            _mtNetPack.MonManager.PauseMonitor(monitorPausedHandler);
        }

        /// <summary>
        /// 運転モニタ一時停止（MTmanagerからのみ呼ばれる）
        /// </summary>
        /// <param name="monitorPausedHandler">一時停止を実行するデリゲート</param>
        /// <remarks></remarks>
        public void ForcedPauseMonitor(MonitorPausedHandler monitorPausedHandler)
        {
            _mtNetPack.MonManager.ForcedPauseMonitor(monitorPausedHandler);
        }

        /// <summary>
        /// 運転モニタ再開（MTmanagerからのみ呼ばれる）
        /// </summary>
        /// <remarks></remarks>
        public void ResumeMonitor()
        {
            _mtNetPack.MonManager.ResumeMonitor();
        }

        /// <summary>
        /// 監視時刻を返す
        /// </summary>
        /// <param name="online">オンライン、オフライン</param>
        public DateTime GetMonitorTime(bool online)
        {
            // The offline time comes from the last SetOfflineData call and the online time from
            // the last completed cycle; each is DateTime.MinValue until first set.
            if (!online)
            {
                return _txTimeOffline;
            }
            else
            {
                return _txTime;
            }
        }

        /// <summary>
        /// 監視対象の全機器でクラシックフォームを表示できるかどうか
        /// </summary>
        public bool CanUseMonitorClassicForm()
        {
            // Reads CanClassicOperationMonitor as written by SetCanUseMonitorType, so that must
            // run first for current values. An empty address list gives true.
            foreach (int adr in _unitAdrs)
            {
                if (_mtNetPack.UnitAttributeInfo[adr].CanClassicOperationMonitor == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 対応している監視テーブルの種類を判定する
        /// </summary>
        /// <returns>判定結果</returns>
        /// <remarks></remarks>
        public bool SetCanUseMonitorType()
        {
            // With no units there is nothing to show on either screen.
            if (_unitAdrs.Length == 0)
            {
                return false;
            }

            bool canUse = true;
            // Both flags are written into each unit's attribute, where CanUseMonitorClassicForm
            // and other callers read them later.
            foreach (int adr in _unitAdrs)
            {
                //トレンド対応
                _mtNetPack.UnitAttributeInfo[adr].CanTrendOperationMonitor = this.JudgeTrendDispEnabled(
                    _mtNetPack.UnitAttributeInfo[adr]);

                //クラシック対応
                _mtNetPack.UnitAttributeInfo[adr].CanClassicOperationMonitor = this.JudgeClassicDispEnabled(_mtNetPack.UnitAttributeInfo[adr]);

                //どちらもfalseだった場合、どちらの画面でも表示できないため、falseを返す。
                if (!_mtNetPack.UnitAttributeInfo[adr].CanTrendOperationMonitor && !_mtNetPack.UnitAttributeInfo[adr].CanClassicOperationMonitor)
                {
                    canUse = false;
                    // The loop stops at the first unit that fits neither screen, so units after it
                    // keep whatever flags they had before.
                    break;
                }
            }
            return canUse;
        }

        /// <summary>
        /// 指定した機器のマスタファイル名を
        /// MonDataFileクラスのGetTableFileNameメソッドから取得する。
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <returns></returns>
        public string GetTableFileName(int adr)
        {
            FileName filename = _mtNetPack.MonDataFile.GetMonFileName(_mtNetPack.UnitAttributeInfo[adr]);
            // Only the master name is returned; the symbol name from the same lookup is not used.
            return filename.master;
        }

        /// <summary>
        /// MNC一括対応監視機器かどうか判定し、
        /// MonDataFile.GetTableFileNameメソッドでテーブルファイルを確認する
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <param name="refAtr">機器属性名取得用参照</param>
        /// <param name="refFileName">ファイル名取得用参照</param>
        /// <returns></returns>
        public bool CheckTableFile(int adr, ref string refAtr, ref string refFileName)
        {
            // The ref outputs are cleared first and are filled only when monitor files are
            // missing.
            refAtr = "";
            refFileName = "";
            UnitAttribute unitAtr = _mtNetPack.UnitAttributeInfo[adr];
            string strFileName = "";

            // 個別識別受信用コマンド対応室内機があればtrue
            if (unitAtr.CanUseLumpMonitor)
            {
                // オフラインモードの場合制御しない
                if (_mtNetPack.OpeMode.OnOffModeInfo == OperateMode.OnOffModeInfomation.OfflineMode)
                {
                    // For a lump-capable unit, any one of offline mode, an MnConverter link or
                    // individual-response identification skips the file check and returns true.
                    return true;
                }
                // オンラインかつMNCの場合制御しない
                else if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.MnConverter)
                {
                    return true;
                }
                // 個別識別受信用コマンド対応機器の場合は制御しない
                else if (unitAtr.CanIdentificationIndividualResponse)
                {
                    return true;
                }
            }

            // Every other unit must have its monitor files present. On failure the attribute name
            // and the missing file name go back to the caller, and the method returns false.
            if (_mtNetPack.MonDataFile.IsExistMonFiles(unitAtr, out strFileName) == false)
            {
                refAtr = unitAtr.AttributeName;
                refFileName = strFileName;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 各ユニット属性クラスのGetGDPTableメソッドを
        /// Monitor.MonDataFile.GetGDPTableメソッドへリダイレクトする。
        /// </summary>
        /// <param name="unitAtr">機器属性インスタンス</param>
        /// <returns>テーブル</returns>
        public GraphDispTbl[] GetGdpTable(UnitAttribute unitAtr)
        {
            return _mtNetPack.MonDataFile.LoadGraphDispTable(unitAtr);
        }

        /// <summary>
        /// グラフ表示を禁じる項目の取得
        /// </summary>
        /// <returns>項目名(ディスパッチ名)リスト</returns>
        public string[] GetGraphProhibitTable()
        {
            return _mtNetPack.MonDataFile.LoadGraphPrintFormat();
        }

        /// <summary>
        /// 表形式表示を禁じる項目の取得
        /// </summary>
        /// <returns>項目名(ディスパッチ名)リスト</returns>
        public string[] GetSpreadProhibitTable()
        {
            return _mtNetPack.MonDataFile.LoadSpreadPrintFormat();
        }

        /// <summary>
        /// 指定した機種がトレンド表示を対応しているかどうか
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        /// <returns></returns>
        public bool JudgeTrendDispEnabled(UnitAttribute unitAtr)
        {
            // Each check below only rules a unit out; a unit passes only if it clears every code
            // check and its conversion tables exist. MSpec must be exactly 4.
            if (unitAtr.MSpec != 4)
            {
                return false;
            }

            // An outdoor-series unit needs lump monitoring to be shown as a trend.
            if (unitAtr.IsOutdoorUnitSeries() && unitAtr.CanUseLumpMonitor == false)
            {
                return false;
            }

            // 対応していない機種 
            if (unitAtr is UnitAttributeAIC)
            {
                return false;
            }

            if (unitAtr.AttributeCode == 128 &&
                unitAtr.KisyuCode == 87)
            {
                return false;
            }

            if (unitAtr.AttributeCode == 128 &&
                unitAtr.KisyuCode == 48)
            {
                return false;
            }

            if (unitAtr.AttributeCode == 128 &&
                unitAtr.KisyuCode == 122)
            {
                return false;
            }

            if (unitAtr.AttributeCode == 131 && unitAtr.FactoryPlaceCode == 3 && unitAtr.CanUseLumpMonitor == false)
            {
                return false;
            }

            if (unitAtr.AttributeCode == 131 &&
                unitAtr.KisyuCode == 86 &&
                unitAtr.TypeCode == 172 &&
                unitAtr.FactoryPlaceCode == 2)
            {
                return false;
            }

            // 簡易タイプ
            if (UnitAttributeBC.IsSimplifiedBC(unitAtr))
            {
                return false;
            }

            //トレンドファイルを取得できるか
            if (!_mtNetPack.MonDataFile.IsExistConvTables(unitAtr))
            {
                // Reached only by units that pass every code check above, so the answer then rests
                // on the conversion tables being present.
                return false;
            }

            return true;
        }

        /// <summary>
        /// クラシックフォームを表示できるかどうかを判定する。
        /// </summary>
        /// <param name="unitAtr">判定する機器</param>
        /// <returns>クラシックフォームを表示できるかどうか</returns>
        internal bool JudgeClassicDispEnabled(UnitAttribute unitAtr)
        {
            return _mtNetPack.MonDataFile.IsMonitorAvailable(unitAtr);
        }

        /// <summary>
        /// 監視周期を計算で求める。ロガーの場合用
        /// </summary>
        /// <param name="isRounding">丸めを行う</param>
        /// <returns>フレキシブル監視周期</returns>
        /// <remarks></remarks>
        public int CalculateMonitorCycle(bool isRounding)
        {
            return this.CalculateMonitorCycle_Private(true);
        }

        /// <summary>
        /// 監視周期を計算で求める。
        /// </summary>
        /// <param name="isRounding">丸めを行う</param>
        /// <param name="key">ライセンスキー</param>
        /// <returns>監視周期</returns>
        public int CalculateMonitorCycle(bool isRounding, string key)
        {
            // Unrounded results need a valid license key of type MainteToolNetLibraryCreate, while
            // rounded results need no key. A failed check returns 0, which is below
            // MONITOR_CYCLE_MIN.
            if (isRounding == false)
            {
                //丸めない前提の場合はDEVライセンスを持たないとだめにする。
                var licenses = new SKManager();
                if (licenses.ValidateSK(SKType.MainteToolNetLibraryCreate, key) == false)
                {
                    return 0;
                }
            }

            return this.CalculateMonitorCycle_Private(isRounding);
        }

        /// <summary>
        /// 監視周期を計算で求める。
        /// </summary>
        /// <param name="isRounding">丸めを行うかどうか</param>
        /// <returns>監視周期</returns>
        private int CalculateMonitorCycle_Private(bool isRounding)
        {
            // Only the first address decides: when its attribute code is 127, the fixed 90 s is
            // returned and the frame-based calculation is skipped. An empty address list makes
            // this index throw.
            if (this._mtNetPack.UnitAttributeInfo[this._unitAdrs[0]].AttributeCode == 127)
            {
                //LMAP/CS-LMAPの場合はMNC,G50に依存しない固定値を利用する。
                return MONITOR_CYCLE_LMAP;
            }

            double time;
            double margin;

            // Any connection other than G50 uses the MNC timing.
            if (this._mtNetPack.OpeMode.ConnectDevice != OperateMode.ConnectDeviceType.G50)
            {
                //MNCの場合の計算式の調整用マージン
                margin = this.MONITOR_CYCLE_MARGIN_MNC;

                // MNC totals are divided by the margin 0.8 and G50 totals by 0.9; a smaller margin
                // stretches the cycle more.
                time = this.CalculateTotalCommandIntervalMNC();
            }
            else
            {
                //G50の場合の計算式の調整用マージン
                margin = this.MONITOR_CYCLE_MARGIN_G50;

                time = this.CalculateTotalCommandIntervalG50();
            }

            //ただし最低が2秒、最大を5分
            int retCycle = this.CalculateMonitorCycle_PrivateSub(time, margin, isRounding);
            // The result is clamped to 2..300 s. Rounded results are already between 60 and 300,
            // so the lower clamp matters only for unrounded ones; e.g. a 1.0 s total with margin
            // 0.8 gives 2, kept as is, while 0.5 s gives 1, raised to 2.
            if (retCycle < MONITOR_CYCLE_MIN)
            {
                return MONITOR_CYCLE_MIN;
            }
            if (retCycle > MONITOR_CYCLE_MAX)
            {
                return MONITOR_CYCLE_MAX;
            }
            return retCycle;
        }

        /// <summary>
        /// MNCの伝送間隔による監視周期を計算する。
        /// </summary>
        /// <returns>合計時間(s)</returns>
        private double CalculateTotalCommandIntervalMNC()
        {
            // Costs are summed in milliseconds and returned in seconds.
            double totalSec = 0.0;
            for (int i = 0; i < _unitAdrs.Length; i++)
            {
                UnitAttribute unitAtr = _mtNetPack.UnitAttributeInfo[_unitAdrs[i]];

                // Units with attribute code 128 and MSpec 3 cost 400 ms per transmit frame.
                // Lump-capable units cost a fixed 700 ms plus 200 ms per receive header, and all
                // others cost 200 ms per transmit frame. Example: a 10-frame unit of the first
                // kind, a lump unit with 6 headers and an 8-frame other unit give 4000 + 1900 +
                // 1600 = 7500 ms, returned as 7.5.
                if (unitAtr.AttributeCode == 128 && unitAtr.MSpec == 3)
                {
                    totalSec += _txCommandAll[i].Length * COMMAND_INTERVAL_MNC_M3IC;
                }
                else if (unitAtr.CanUseLumpMonitor == true)
                {
                    totalSec += LUMP_MONITOR_INTERVAL + _rxCommandAll[i].Length * COMMAND_INTERVAL_MNC;
                }
                else
                {
                    totalSec += _txCommandAll[i].Length * COMMAND_INTERVAL_MNC;
                }
            }
            return totalSec / 1000.0;
        }

        /// <summary>
        /// G50の伝送間隔による監視周期を計算する。
        /// </summary>
        /// <returns>合計時間(s)</returns>
        private double CalculateTotalCommandIntervalG50()
        {
            double totalSec = 0.0;

            // The multiplier becomes 4 only in Cloud mode with controller part number 11;
            // otherwise every frame uses the base interval.
            int controllerPartNum = this._mtNetPack.GetControllerPartNumber(this._mtNetPack.G50SystemData.Model);

            int g50Model = 1;
            if (this._mtNetPack.MtNetMode == MtNetModeKind.Cloud && controllerPartNum == 11)
            {
                g50Model = 4;
            }
            for (int i = 0; i < _unitAdrs.Length; i++)
            {
                UnitAttribute unitAtr = _mtNetPack.UnitAttributeInfo[_unitAdrs[i]];

                // Example: 12 frames at 300 ms with multiplier 4 give 14400 ms, returned as 14.4;
                // with multiplier 1 they give 3.6.
                if (unitAtr.AttributeCode == 128 && unitAtr.MSpec == 3)
                {
                    totalSec += this._txCommandAll[i].Length * (this.COMMAND_INTERVAL_G50_M3IC * g50Model);
                }
                else
                {
                    totalSec += this._txCommandAll[i].Length * (this.COMMAND_INTERVAL_G50 * g50Model);
                }
            }
            return totalSec / 1000.0;
        }

        /// <summary>
        /// 監視周期を計算する。
        /// </summary>
        /// <param name="totalSec">総伝送間隔(s)</param>
        /// <param name="margin">監視周期算出の際のマージン</param>
        /// <param name="isRounding">丸めを行うかどうか</param>
        private int CalculateMonitorCycle_PrivateSub(double totalSec, double margin, bool isRounding)
        {
            if (!isRounding)
            {
                // Unrounded: divide by the margin, add 0.9 and truncate, which rounds up any
                // fraction of 0.1 or more. Example: 7.5 s / 0.8 = 9.375, plus 0.9 is 10.275,
                // giving 10.
                return (int)(totalSec / margin + 0.9);
            }
            else
            {
                // Rounded: start at 60 s and add 10 s until cal times margin covers the total or
                // cal reaches 300. Example: 70 s with margin 0.8 tries 60 (48), 70 (56), 80 (64)
                // and stops at 90 (72 is at least 70), so 90. Any total up to 48 s returns 60.
                int cal = 60;
                while (totalSec > cal * margin)
                {
                    // The cap is checked before each step, so the result never exceeds 300.
                    if (cal >= MONITOR_CYCLE_MAX)
                    {
                        break;
                    }
                    cal += MONITOR_CYCLE_RATE;
                }
                return cal;
            }
        }

        /// <summary>
        /// 外部向け連携用の監視対象-アドレスリストを返します。
        /// </summary>
        /// <param name="selectedAddressList">系列単位の監視対象-アドレスリスト</param>
        /// <returns>外部向けのシステム単位の監視対象-アドレスリスト</returns>
        public List<List<int>> GetAddressListForMonitor(List<int> selectedAddressList)
        {
            var retAddressList = new List<List<int>>();

            // If any selected address has an attribute code other than 131, the whole selection
            // becomes a single group, and that group is the caller's own list object, not a copy.
            if (selectedAddressList.Exists(a => !(_mtNetPack.UnitAttributeInfo[a].AttributeCode == 131)))
            {
                // 属性コード131以外のアドレスが監視対象に含まれている場合
                retAddressList.Add(selectedAddressList);
            }
            else
            {
                // 属性コード131の機器のみが監視対象に含まれている場合
                // 各監視対象に接続されたユニットを追加した監視対象リストを作成する
                selectedAddressList.ForEach(a =>
                {
                    // Otherwise each address starts its own group, followed by the addresses in
                    // its ConnectInfo.UnitList in list order. Example: selection {1, 2} gives {1,
                    // units of 1} and {2, units of 2}. An empty selection fails Exists, lands here
                    // and yields no groups.
                    var selectedSeriesAddressList = new List<int>();
                    selectedSeriesAddressList.Add(a);
                    _mtNetPack.UnitAttributeInfo[a].ConnectInfo.UnitList.ForEach(unit => selectedSeriesAddressList.Add(unit.Address));

                    retAddressList.Add(selectedSeriesAddressList);
                });
            }

            return retAddressList;
        }

        /// <summary>
        /// 監視対象アドレスリストに追加するべきアドレスをリストアップして返します。
        /// </summary>
        /// <param name="addressListForMonitor">外部向けのシステム単位の監視対象-アドレスリスト</param>
        /// <returns>追加監視対象の外部向け-アドレスリスト</returns>
        public List<List<int>> GetAdditionalAddressListForMonitor(List<List<int>> addressListForMonitor)
        {
            // One list is added per input group, even when it stays empty, so index i of the
            // result always pairs with input group i in UpdateAddressListForMonitor.
            var addtionalAddressListForMonitor = new List<List<int>>();

            foreach (var listForMonitor in addressListForMonitor)
            {
                var list = new List<int>();
                addtionalAddressListForMonitor.Add(list);

                foreach (var address in listForMonitor)
                {
                    var unitAttr = _mtNetPack.UnitAttributeInfo[address];
                    // Only UnitAttributeOC entries contribute, each adding the addresses returned
                    // by GetConnectedCs.
                    if (unitAttr is UnitAttributeOC)
                    {
                        list.AddRange(unitAttr.GetConnectedCs().Select(cs => cs.Address));
                    }
                }
            }

            return addtionalAddressListForMonitor;
        }

        /// <summary>
        /// 監視対象アドレスリストを更新します。
        /// </summary>
        /// <param name="addressListForMonitor">外部向けのシステム単位の監視対象-アドレスリスト</param>
        /// <param name="additionalAddressListForMonitor">追加監視対象の外部向け-アドレスリスト</param>
        public void UpdateAddressListForMonitor(ref List<List<int>> addressListForMonitor,
                                                List<List<int>> additionalAddressListForMonitor)
        {
            for (int i = 0; i < addressListForMonitor.Count; i++)
            {
                // If the additional list is shorter, the update stops at its end and the remaining
                // groups stay as they were.
                if (i >= additionalAddressListForMonitor.Count)
                {
                    return;
                }

                if (additionalAddressListForMonitor[i].Any())
                {
                    // The group is rebuilt in place: original order first, then the additions,
                    // with Distinct keeping the first occurrence. Example: {1, 51} plus {51, 100}
                    // becomes {1, 51, 100}. Because the inner list object itself is changed, any
                    // other holder of it sees the change.
                    var concated = addressListForMonitor[i].Concat(additionalAddressListForMonitor[i]).ToArray();

                    addressListForMonitor[i].Clear();
                    addressListForMonitor[i].AddRange(concated.Distinct());
                }
            }
        }
        /// <summary>
        /// 系統単位の監視対象選択の状態が事前モニタ可能状態かを検証
        /// </summary>
        /// <param name="selectedAddressList">選択中の監視対象アドレス</param>
        /// <returns>検証結果</returns>
        /// <remarks>
        /// 対象が全部属性コード131の機器か
        /// </remarks>
        public bool IsSystemUnitMonitorEnabled(IEnumerable<int> selectedAddressList)
        {
            // All returns true for an empty selection.
            return selectedAddressList.All(a => this._mtNetPack.UnitAttributeInfo[a].AttributeCode == 131);
        }

        /// <summary>
        /// 各システムの監視対象アドレスをソート
        /// </summary>
        /// <param name="targetSeriesAddressList">ソート前の外部向け-監視対象リスト</param>
        /// <returns>返却値</returns>
        /// <remarks></remarks>
        public List<List<int>> GetSortedAddressListForMonitor(List<List<int>> targetSeriesAddressList)
        {
            var sortedSeriesAddressList = new List<List<int>>();

            targetSeriesAddressList.ForEach(a =>
            {
                // Each group goes through SortAddresslist, which also sorts the caller's inner
                // list in place.
                sortedSeriesAddressList.Add(this.SortAddresslist(a));
            });

            return sortedSeriesAddressList;
        }

        /// <summary>
        /// 監視設定を保存する
        /// </summary>
        /// <param name="monitorName">監視名称</param>
        /// <param name="comment">コメント</param>
        /// <param name="areaName">地域名</param>
        /// <param name="customerName">顧客名</param>
        /// <param name="systemName">システム名</param>
        public void SaveMonitorSetting(string monitorName, string comment, string areaName, string customerName, string systemName)
        {
            // Short form: no versions or connection status are stored, and no system information
            // is copied.
            SaveMonitorSetting(monitorName, comment, areaName, customerName, systemName, null, null, null, false);
        }

        /// <summary>
        /// 監視設定を保存する
        /// </summary>
        /// <param name="monitorName">監視名称</param>
        /// <param name="comment">コメント</param>
        /// <param name="areaName">地域名</param>
        /// <param name="customerName">顧客名</param>
        /// <param name="systemName">システム名</param>
        /// <param name="appVersion">ツールのバージョン</param>
        /// <param name="osVersion">OSのバージョン</param>
        /// <param name="connectInfo">接続状態</param>
        /// <param name="isSaveSysInfo">システム情報を保存するかどうか</param>
        public void SaveMonitorSetting(string monitorName, string comment, string areaName, string customerName, string systemName,
            string appVersion, string osVersion, string connectInfo, bool isSaveSysInfo = false)
        {
            // Only the naming, version and connection fields are filled before SetName.
            MonitorInfoModel m = new MonitorInfoModel();
            m.RequestID = this._requestID;
            m.MonitorName = monitorName;
            m.Comment = comment;
            m.CustomerName = customerName;
            m.AreaName = areaName;
            m.AcSystemName = systemName;
            m.Updated = DateTime.Now;
            m.BralefenToolVersion = appVersion;
            m.OSVersion = osVersion;
            m.ConnectStatus = connectInfo;
            this._mtNetPack.DBManager.MonitorInfo.SetName(m);

            // Any exception from the system-information copy is caught and dropped, so the names
            // stay saved even when that copy fails.
            if (isSaveSysInfo)
            {
                try
                {
                    new SystemInfo(this._mtNetPack).Copy(this._requestID);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 一時フォルダの操作ログをデータベースに保存する
        /// </summary>
        public void SaveOperationLog()
        {
            this._mtNetPack.OperationLogMng.CopyToTxRx(this._requestID);
        }

        /// <summary>
        /// 監視データを削除する
        /// </summary>
        public void DeleteMonitorData()
        {
            // All three stores are cleared by request ID, in the order monitor info, unit info,
            // then records.
            this._mtNetPack.DBManager.MonitorInfo.Delete(this._requestID);
            this._mtNetPack.DBManager.UnitInfo.Delete(this._requestID);
            this._mtNetPack.DBManager.TxRxData.Delete(this._requestID);
        }

        /// <summary>
        /// 複数行表示の室内機監視テーブルかどうか
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        /// <param name="dspTbl">監視テーブル</param>
        /// <returns>複数行表示かどうか</returns>
        public static bool IsMultiLineIcDspTbl(UnitAttribute unitAtr, MonitorDispTbl[] dspTbl)
        {
            // Only the three listed table names can be multi-line; any other name returns false
            // before the rows are read.
            if (unitAtr.TableAttributeName != RefrigerantCircuitDiagramLibrary.OperationMonitorDataKeyConst.TABLE_NAME_IC &&
                unitAtr.TableAttributeName != MULTI_LINE_IC_TABLE_NAME_1 &&
                unitAtr.TableAttributeName != MULTI_LINE_IC_TABLE_NAME_2)
            {
                return false;
            }

            if (dspTbl != null)
            {
                // A table counts as multi-line when at least one enabled row sits in grid 2 or
                // above; a null table gives false.
                return dspTbl.Any(a => a.GridNo >= 2 && a.DispEnabled);
            }
            return false;
        }

        /// <summary>
        /// トレンド画面のタイトル名を取得する
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        /// <param name="dspTbl">監視テーブル</param>
        /// <returns>タイトル名</returns>
        public string GetTrendTitleName(UnitAttribute unitAtr, MonitorDispTbl[] dspTbl)
        {
            // The type name is built for every unit, even for the branches that do not use it.
            string typeName = unitAtr.GetUnitTypeName(true);

            switch (unitAtr.AttributeCode)
            {
                // Code 128 goes to the indoor rules. Codes 129 and 137 use the ventilation format
                // only for lump-monitored ventilation units and otherwise the bare attribute name.
                // Codes 132 and 166-169 show the trimmed type name alone, and every other code
                // joins attribute and type name, e.g. "X" and " Y " give "X Y".
                case 128:
                    return GetIndoorTrendTitleName(unitAtr, dspTbl, typeName);
                case 129:
                case 137:
                    if (unitAtr.IsLumpMonitoredVentilationUnit())
                    {
                        return GetVentilationTrendTitleName(unitAtr, typeName);
                    }
                    return unitAtr.AttributeName;
                case 132:
                case 166:
                case 167:
                case 168:
                case 169:
                    return typeName.Trim();
                default:
                    return string.Format(TREND_TITLE_FORMAT, unitAtr.AttributeName, typeName.Trim());
            }
        }

        /// <summary>
        /// 室内機のトレンド画面のタイトル名を取得する
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        /// <param name="dspTbl">監視テーブル</param>
        /// <param name="typeName">機種名</param>
        /// <returns>タイトル名</returns>
        private string GetIndoorTrendTitleName(UnitAttribute unitAtr, MonitorDispTbl[] dspTbl, string typeName)
        {
            // Checks run in a fixed order and the first hit decides: multi-line table, then HVRF
            // indoor unit, then the KisyuCode cases, then type 127, then lump-monitored
            // ventilation, and finally the bare attribute name.
            if (IsMultiLineIcDspTbl(unitAtr, dspTbl))
            {
                return string.Format(TREND_TITLE_FORMAT_MULTI_LINE_IC, unitAtr.AttributeName, unitAtr.getAdrString(), unitAtr.Address);
            }

            if (unitAtr.IsHVRFIC())
            {
                return unitAtr.AttributeName;
            }

            // Kisyu 135 returns the type name only with type code 148; otherwise it falls through
            // to the checks after the switch.
            switch (unitAtr.KisyuCode)
            {
                case 27:
                    return TREND_TITLE_KISYU_27;
                case 25:
                    return TREND_TITLE_KISYU_25;
                case 31:
                    return TREND_TITLE_KISYU_31;
                case 135:
                    if (unitAtr.TypeCode == 148)
                    {
                        return typeName;
                    }
                    break;
                case 136:
                    return typeName;
            }

            // Type 127 splits again: lump-monitored ventilation units use the ventilation format,
            // and the rest use the fixed type-127 title.
            if (unitAtr.TypeCode == 127)
            {
                if (unitAtr.IsLumpMonitoredVentilationUnit())
                {
                    return GetVentilationTrendTitleName(unitAtr, typeName);
                }
                return TREND_TITLE_TYPE_127;
            }

            if (unitAtr.IsLumpMonitoredVentilationUnit())
            {
                return string.Format(TREND_TITLE_FORMAT, unitAtr.AttributeName, typeName.Trim());
            }
            return unitAtr.AttributeName;
        }

        /// <summary>
        /// 一括監視対応換気機器のトレンド画面のタイトル名を取得する
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        /// <param name="typeName">機種名</param>
        /// <returns>タイトル名</returns>
        private string GetVentilationTrendTitleName(UnitAttribute unitAtr, string typeName)
        {
            // The version is cut from SoftwareVersion: the first two characters are read as a
            // number and the next two are kept as text. Example: "0512" gives 5 and "12", so
            // "5.12"; a two-character value such as "05" leaves the minor part empty, giving "5.".
            string version = string.Format(SOFTWARE_VERSION_FORMAT,
                (int)Conversion.Val(Strings.Left(unitAtr.SoftwareVersion, 2)),
                Strings.Mid(unitAtr.SoftwareVersion, 3, 2));
            // The result reads as brand type name, a space, then the address caption and the
            // address run together, a space and the version.
            return string.Format(TREND_TITLE_FORMAT_VENTILATION,
                unitAtr.ProductBrandUnitTypeName, Resources.Caption_Address, unitAtr.Address, version);
        }

        /// <summary>
        /// 監視対象のうち、スリム機種の機器アドレスを取得する
        /// </summary>
        /// <returns>機器アドレスリスト</returns>
        public List<int> GetSlimUnitAdrs()
        {
            var slimAdrs = new List<int>();
            foreach (int adr in _unitAdrs)
            {
                UnitAttribute unitAtr = _mtNetPack.UnitAttributeInfo[adr];
                // Attribute 128 with KisyuCode 33 to 36 inclusive counts; addresses come back in
                // UnitAddress order.
                if (unitAtr.AttributeCode == 128 && unitAtr.KisyuCode >= 33 && unitAtr.KisyuCode <= 36)
                {
                    slimAdrs.Add(adr);
                }
            }
            return slimAdrs;
        }

        /// <summary>
        /// 表示用の機種名を取得する
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <returns>機種名</returns>
        public string GetDispUnitTypeName(int adr)
        {
            return _mtNetPack.UnitAttributeInfo[adr].GetUnitTypeName(true);
        }

        /// <summary>
        /// 機器の表示行数を取得する
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <returns>表示行数</returns>
        public int GetUnitDispLineCount(int adr)
        {
            // A non-zero line count from the monitor data file takes precedence.
            int lineCount = _mtNetPack.MonDataFile.Get_DispLineCount(_mtNetPack.UnitAttributeInfo[adr]);
            if (lineCount != 0)
            {
                return lineCount;
            }

            // Otherwise the count is the largest ClassicDspY among this unit's online rows. An
            // address outside UnitAddress, or a table with no row position above 0, gives 0.
            int maxY = 0;
            if (Array.IndexOf(_unitAdrs, adr) > -1)
            {
                foreach (MonitorDispTbl item in _dspTblAll[Array.IndexOf(_unitAdrs, adr)])
                {
                    if (maxY < item.ClassicDspY)
                    {
                        maxY = item.ClassicDspY;
                    }
                }
            }
            return maxY;
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// 指定した機器の監視テーブル作成結果を取得する
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <returns>作成結果</returns>
        public CreateMonitorTableResult GetCreateMonitorTableResult(int adr)
        {
            CreateMonitorTableResult result = CreateMonitorTableResult.None;
            // Addresses outside 0-255 report None instead of indexing past the array.
            if (adr >= 0 && adr < 256)
            {
                result = CreateMonitorTableResultList[adr];
            }
            return result;
        }

        /// <summary>
        /// 全機器の監視テーブル作成結果を取得する
        /// </summary>
        /// <returns>1台でも失敗していればFailed</returns>
        public CreateMonitorTableResult GetCreateMonitorTableResult()
        {
            // The result is Succeed unless some address is Failed. None entries do not count as
            // failures, so a list never filled still reports Succeed.
            CreateMonitorTableResult result = CreateMonitorTableResult.Succeed;
            for (int adr = 0; adr < 256; adr++)
            {
                if (CreateMonitorTableResultList[adr] == CreateMonitorTableResult.Failed)
                {
                    result = CreateMonitorTableResult.Failed;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 代表となる機器アドレスを取得する
        /// </summary>
        /// <returns>機器アドレス</returns>
        public IEnumerable<int> GetRcRepresentativeAdrs()
        {
            // Min throws on an empty address list. When IsRAC_MSeries holds for the lowest
            // address, that address alone is returned.
            int minAdr = _unitAdrs.Min();
            if (_mtNetPack.UnitAttributeInfo[minAdr].IsRAC_MSeries())
            {
                return new int[] { minAdr };
            }
            // Otherwise every address with attribute code 131 or 176 is returned in ascending
            // order; the result can be empty.
            return _unitAdrs.Where(IsRcRepresentativeTarget).OrderBy(a => a);
        }

        /// <summary>
        /// 代表機器の候補かどうか
        /// </summary>
        /// <param name="adr">機器アドレス</param>
        /// <returns>候補かどうか</returns>
        private bool IsRcRepresentativeTarget(int adr)
        {
            return _mtNetPack.UnitAttributeInfo[adr].AttributeCode == 131 || _mtNetPack.UnitAttributeInfo[adr].AttributeCode == 176;
        }

        /// <summary>
        /// 機器情報をDBに反映する
        /// </summary>
        /// <param name="unitAtr">機器属性</param>
        public void UpdateUnitInfoToDB(UnitAttribute unitAtr)
        {
            // Units not already recorded for this request are skipped, so this only updates rows
            // and never adds them.
            UnitInfoModel current = this._mtNetPack.DBManager.UnitInfo.Get(this._requestID).FirstOrDefault(a => a.UnitAdrs == unitAtr.Address);
            if (current == null)
            {
                return;
            }

            UnitInfoModel ui = unitAtr.ToDB(this._requestID);
            // LumpMonitorEnabled and UnitNo come from the stored row rather than from ToDB,
            // keeping the values written when monitoring started.
            ui.LumpMonitorEnabled = current.LumpMonitorEnabled;
            ui.UnitNo = current.UnitNo;
            ui.Updated = DateTime.Now;
            this._mtNetPack.DBManager.UnitInfo.Set(new List<UnitInfoModel>() { ui });
        }

        /// <summary>
        /// 系列単位の監視対象アドレスリストを種別の優先度順に並び替え
        /// アドレス順
        /// </summary>
        /// <param name="unitAddressList">監視対象アドレスリスト</param>
        /// <returns>優先度順の監視対象アドレスリスト</returns>
        private List<int> SortAddresslist(List<int> unitAddressList)
        {
            // Priority order of attribute kinds; addresses of earlier kinds come first in the
            // result.
            var attributeOrder = new List<AttributeCodes>();
            attributeOrder.Add(AttributeCodes.OC);
            attributeOrder.Add(AttributeCodes.OS);
            attributeOrder.Add(AttributeCodes.BC);
            attributeOrder.Add(AttributeCodes.HB);
            attributeOrder.Add(AttributeCodes.HU);
            attributeOrder.Add(AttributeCodes.BS);
            attributeOrder.Add(AttributeCodes.HS);
            attributeOrder.Add(AttributeCodes.BU);
            attributeOrder.Add(AttributeCodes.WH);
            attributeOrder.Add(AttributeCodes.IC);
            attributeOrder.Add(AttributeCodes.FU);
            attributeOrder.Add(AttributeCodes.LC);

            //アドレス順
            unitAddressList.Sort((a, b) => { return a - b; });

            // The input list was sorted in place just above, so the caller's list is reordered
            // too, and addresses within each kind stay ascending.
            var sortedAddressList = new List<int>();
            var restAddressList = new List<int>();
            restAddressList.AddRange(unitAddressList);

            // For each kind in priority order, matching addresses are appended and removed from
            // the rest list; DiscrimateAttributeOrder lets each address match one kind at most.
            attributeOrder.ForEach(a =>
            {
                unitAddressList.ForEach(targetUnitAddress =>
                {
                    if (this.DiscrimateAttributeOrder(a, targetUnitAddress))
                    {
                        sortedAddressList.Add(targetUnitAddress);
                        restAddressList.RemoveAll(b => b == targetUnitAddress);
                    }
                });
            });

            // Addresses that match no kind keep ascending order at the end. Example: with 51 of
            // kind OC, 1 of kind IC and 200 of an unlisted kind, {200, 1, 51} becomes {51, 1,
            // 200}.
            if (restAddressList.Count > 0)
            {
                sortedAddressList.AddRange(restAddressList);
            }

            return sortedAddressList;
        }

        /// <summary>
        /// 指定した属性識別か、指定したコードと一致するか調査
        /// </summary>
        /// <param name="attribute">属性識別</param>
        /// <param name="targetUnitAddress">調査対象機器</param>
        /// <returns>返却値</returns>
        /// <remarks></remarks>
        private bool DiscrimateAttributeOrder(AttributeCodes attribute, int targetUnitAddress)
        {
            // Attribute-128 units with type code 127 are taken out of IC and counted under FU;
            // every other case compares the attribute code with the enum's numeric value.
            switch (attribute)
            {
                case AttributeCodes.IC:
                    if (_mtNetPack.UnitAttributeInfo[targetUnitAddress].AttributeCode == 128
                        && _mtNetPack.UnitAttributeInfo[targetUnitAddress].TypeCode == 127)
                    {
                        return false;
                    }
                    break;
                case AttributeCodes.FU:
                    if (_mtNetPack.UnitAttributeInfo[targetUnitAddress].AttributeCode == 128
                        && _mtNetPack.UnitAttributeInfo[targetUnitAddress].TypeCode == 127)
                    {
                        return true;
                    }
                    break;
            }
            if (this._mtNetPack.UnitAttributeInfo[targetUnitAddress].AttributeCode != (int)attribute)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 運転モニタ情報をDBに保存
        /// </summary>
        /// <param name="monCmdSets"></param>
        /// <remarks></remarks>
        private void StoreDataToMonitorInfoTable(MonitorCommandSet[] monCmdSets)
        {
            //Record Monitorテーブル
            MonitorInfoModel m = new MonitorInfoModel();
            m.RequestID = this._requestID;
            // The monitor name starts as the request ID, and SaveMonitorSetting can rename it
            // later.
            m.MonitorName = this._requestID;
            m.G50_ProductNo = null;
            m.G50_Name = null;
            m.G50_LocationID = null;
            m.Finished = 0;
            m.DataType = "MAINTENANCETOOL";
            m.MoniType = "";
            m.Comment = null;
            // The start time is the first unit's first transmit time in this cycle, so the command
            // set array must not be empty.
            m.StartDateTime = monCmdSets[0].TxDateTime[0];
            m.SendInterval = this._monitorCycle;
            m.EndDateTime = DateTime.Parse("9999/12/31 23:59:59");
            m.CurTxDateTime = DateTime.Now;
            m.CurMoniRecordNo = 0;
            m.Updated = DateTime.Now;
            m.CustomerName = null;
            m.DatabaseName = null;
            m.TableName = null;
            m.AreaName = null;
            m.AcSystemName = null;
            m.OperateMode = 0;
            m.AccessNo = null;
            m.SeriesNo = 0;
            m.SeriesName = null;
            m.IsFlexibleCycle = 0;
            m.BralefenToolVersion = null;
            m.OSVersion = null;
            m.OSLocalizeInfo = null;
            m.ConnectStatus = null;
            m.SupportComment = null;
            // The login password is stored only in password mode; otherwise the column is null.
            if (this._mtNetPack.IsPasswordMode)
            {
                m.LoginPassword = this._mtNetPack.LoginPassword;
            }
            else
            {
                m.LoginPassword = null;
            }

            // オンライン(G50)のとき
            if (this._mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                // On a G50 link, the G50 address, mail settings and notify interval come from the
                // current G50 info with the 300 ms command interval. On any other link those
                // fields stay null and the 200 ms MNC interval is stored.
                G50Infomation g50Info = this._mtNetPack.OpeMode.G50Info;
                m.DialUpName = g50Info.DialupEntryName;
                m.G50_IpAddress = g50Info.G50IPAddress;
                m.G50_MailFrom = g50Info.SmtpFromAddress;
                m.SMTP_IpAddress = g50Info.SmtpServer;
                m.G50_MailTo1 = g50Info.SmtpToAddress;
                m.G50_MailTo2 = null;
                m.G50_MailTo3 = null;
                m.G50_MailTo4 = null;
                m.G50_MailTo5 = null;
                m.CommandInterval = this.COMMAND_INTERVAL_G50;
                m.NotifyInterval = g50Info.IntervalSec;
                m.PopAccessInterval = 0;
            }
            else
            {
                m.DialUpName = null;
                m.G50_IpAddress = null;
                m.G50_MailFrom = null;
                m.SMTP_IpAddress = null;
                m.G50_MailTo1 = null;
                m.G50_MailTo2 = null;
                m.G50_MailTo3 = null;
                m.G50_MailTo4 = null;
                m.G50_MailTo5 = null;
                m.CommandInterval = this.COMMAND_INTERVAL_MNC;
                m.NotifyInterval = 0;
                m.PopAccessInterval = 0;
            }
            // Delete then Set replaces any earlier row for this request ID.
            this._mtNetPack.DBManager.MonitorInfo.Delete(this._requestID);
            this._mtNetPack.DBManager.MonitorInfo.Set(m);

            //Record UnitInfoテーブル
            var unitInfoModelList = new List<UnitInfoModel>();
            for (int i = 0; i < this._unitAdrs.Length; i++)
            {
                UnitInfoModel ui = this._mtNetPack.UnitAttributeInfo[this._unitAdrs[i]].ToDB(this._requestID);
                // The LumpMonitorEnabled value from ToDB is kept only when the unit's
                // _isLumpMonitor entry is set and is otherwise forced to 0. UnitNo is the unit's
                // 1-based position in UnitAddress.
                ui.LumpMonitorEnabled = this._isLumpMonitor[this._unitAdrs[i]] ? ui.LumpMonitorEnabled : (short)0;
                ui.UnitNo = (byte)(i + 1);
                ui.Updated = DateTime.Now;
                unitInfoModelList.Add(ui);
            }

            // Unit rows for the request are replaced as a whole set.
            this._mtNetPack.DBManager.UnitInfo.Delete(this._requestID);
            this._mtNetPack.DBManager.UnitInfo.Create(unitInfoModelList);

            for (int i = 0; i < this._unitAdrs.Length; i++)
            {
                var unit = this._mtNetPack.UnitAttributeInfo[this._unitAdrs[i]];
                //一括監視に対応機器は、Tx/Rxコマンド、ディスパッチコマンドのテーブルを容量削減版に変更。
                if (unit.CanUseLumpMonitor)
                {
                    //Record TxRxFrameテーブル

                    //MonTxRxFrameテーブル用のリスト
                    var monTxRxFrameModelList = new List<MonTxRxFrameModel>();
                    // Only lump-capable units get their frames and display master stored; other
                    // units store nothing here. Frame No is 1-based, and transmit and receive
                    // frames are paired by index, so _rxCommandAll[i] needs at least as many
                    // entries as _txCommandAll[i].
                    for (int count = 0; count < this._txCommandAll[i].Length; count++)
                    {
                        MonTxRxFrameModel mf = new MonTxRxFrameModel();
                        mf.UnitKey = this.MakeUnitKeyString(unit);

                        mf.SWVer1 = unit.SoftwareVersion;
                        mf.SWVer2 = unit.SubSoftwareVersion;
                        mf.No = (short)(count + 1);
                        mf.TxFrame = this._txCommandAll[i][count];
                        mf.RxFrame = this._rxCommandAll[i][count];
                        mf.Updated = DateTime.Now;
                        monTxRxFrameModelList.Add(mf);
                    }
                    //DB登録処理 
                    this._mtNetPack.DBManager.MonTxRxFrame.Delete(this.MakeUnitKeyString(unit), unit.SoftwareVersion, unit.SubSoftwareVersion);
                    // The frame master is keyed by unit key and both software versions, not by
                    // request, so units that share all three share one stored frame set. The old
                    // set is deleted first, and the same list is then linked to this request and
                    // address.
                    this._mtNetPack.DBManager.MonTxRxFrame.Set(monTxRxFrameModelList);

                    this._mtNetPack.DBManager.TxRxData.SetMonTxRxFrame(this.RequestID, unit.Address, monTxRxFrameModelList);



                    //Record DspMasterテーブル

                    //モニター値表示マスタ用のリスト
                    var monDspMasterModelList = new List<MonDspMasterModel>();
                    // One master row per display row, carrying item numbers, receive positions,
                    // length, pattern and layout. The short casts expect each value to fit in 16
                    // bits.
                    for (int count = 0; count < this._dspTblAll[i].Length; count++)
                    {
                        MonDspMasterModel dm = new MonDspMasterModel();
                        dm.UnitKey = this.MakeUnitKeyString(unit);

                        dm.SWVer1 = unit.SoftwareVersion;
                        dm.SWVer2 = unit.SubSoftwareVersion;
                        dm.TableNo = (short)this._dspTblAll[i][count].ConvTableFileNo;
                        dm.ItemNo = (short)this._dspTblAll[i][count].ItemNo;
                        dm.Name = this._dspTblAll[i][count].ClassicDspTitle;
                        dm.TrendName = this._dspTblAll[i][count].ItemName;
                        dm.RxPos1 = (short)this._dspTblAll[i][count].RxPos1;
                        dm.RxPos2 = (short)this._dspTblAll[i][count].RxPos2;
                        dm.DatLen = (short)this._dspTblAll[i][count].DatLen;
                        dm.TrsPtn = (short)this._dspTblAll[i][count].TrsPtn;
                        dm.DspTblNo = (short)this._dspTblAll[i][count].DspTblNo;
                        dm.DspResX = (short)this._dspTblAll[i][count].ClassicDspX;
                        dm.DspResY = (short)this._dspTblAll[i][count].ClassicDspY;
                        dm.Trend1DspY = (short)this._dspTblAll[i][count].Row;
                        dm.Trend1DspX = (short)this._dspTblAll[i][count].Col;
                        dm.Updated = DateTime.Now;
                        dm.GridNo = (short)this._dspTblAll[i][count].GridNo;

                        monDspMasterModelList.Add(dm);
                    }
                    //DB登録処理
                    this._mtNetPack.DBManager.MonDspMaster.Delete(this.MakeUnitKeyString(unit), unit.SoftwareVersion, unit.SubSoftwareVersion);
                    // Replaced the same way as the frames: delete by key and versions, store, then
                    // link to this request and address.
                    this._mtNetPack.DBManager.MonDspMaster.Set(monDspMasterModelList);

                    this._mtNetPack.DBManager.TxRxData.SetMonDspMaster(this.RequestID, unit.Address, monDspMasterModelList);
                }

            }
        }

        /// <summary>
        /// G50監視リクエスト情報をDBに保存
        /// </summary>
        /// <param name="mailModel">G50監視用のメール情報</param>
        /// <remarks></remarks>
        private void StoreRequestDataToMonitorInfoTable(G50MonitorMailSettingModel mailModel)
        {
            //Record Monitorテーブル
            MonitorInfoModel m = new MonitorInfoModel();
            m.RequestID = this._requestID;
            m.MonitorName = this._requestID;
            m.G50_ProductNo = null;
            m.G50_Name = null;
            m.G50_LocationID = null;
            m.Finished = 0;
            m.DataType = "MAINTENANCETOOL";
            m.MoniType = "flexible";
            m.Comment = null;
            // Unlike the MNC path, the start time is the moment of the successful G50 start, not a
            // cycle's transmit time.
            m.StartDateTime = DateTime.Now;
            m.SendInterval = this._monitorCycle;
            m.EndDateTime = DateTime.Parse("9999/12/31 23:59:59");
            m.CurTxDateTime = DateTime.Now;
            m.CurMoniRecordNo = 0;
            m.Updated = DateTime.Now;
            m.CustomerName = null;
            m.DatabaseName = null;
            m.TableName = null;
            m.AreaName = null;
            m.AcSystemName = null;
            m.OperateMode = 0;
            m.AccessNo = null;
            m.SeriesNo = 0;
            m.SeriesName = null;
            m.IsFlexibleCycle = 0;
            m.BralefenToolVersion = null;
            m.OSVersion = null;
            m.OSLocalizeInfo = null;
            m.ConnectStatus = null;
            m.SupportComment = null;
            if (this._mtNetPack.IsPasswordMode)
            {
                m.LoginPassword = this._mtNetPack.LoginPassword;
            }
            else
            {
                m.LoginPassword = null;
            }

            G50Infomation g50Info = this._mtNetPack.OpeMode.G50Info;
            m.DialUpName = g50Info.DialupEntryName;
            m.G50_IpAddress = g50Info.G50IPAddress;
            m.G50_MailFrom = mailModel.FromMailAddress;
            m.SMTP_IpAddress = mailModel.SmtpServer;
            // Up to five recipient addresses are stored in order. Extra addresses are not stored,
            // and unused columns are null.
            m.G50_MailTo1 = mailModel.ToMailAddress.Any() ? mailModel.ToMailAddress[0] : null;
            m.G50_MailTo2 = mailModel.ToMailAddress.Length > 1 ? mailModel.ToMailAddress[1] : null;
            m.G50_MailTo3 = mailModel.ToMailAddress.Length > 2 ? mailModel.ToMailAddress[2] : null;
            m.G50_MailTo4 = mailModel.ToMailAddress.Length > 3 ? mailModel.ToMailAddress[3] : null;
            m.G50_MailTo5 = mailModel.ToMailAddress.Length > 4 ? mailModel.ToMailAddress[4] : null;
            m.CommandInterval = this.COMMAND_INTERVAL_G50;
            m.NotifyInterval = mailModel.MailNotifyInterval;
            m.PopAccessInterval = 0;

            // Delete then Set replaces any earlier row for this request.
            this._mtNetPack.DBManager.MonitorInfo.Delete(this._requestID);
            this._mtNetPack.DBManager.MonitorInfo.Set(m);
        }

        /// <summary>
        /// 運転モニタ情報を劣化常用DBに保存
        /// </summary>
        /// <param name="monCmdSet">監視設定クラス</param>
        private void StoreDataToTxRxCollectTable(MonitorCommandSet[] monCmdSet)
        {

            // Every cycle updates the request row's current time and highest record number; the
            // time is the first unit's first transmit time.
            MonitorInfoModel m = new MonitorInfoModel();
            m.RequestID = this._requestID;
            m.MonitorName = this._requestID;
            m.MoniType = "flexible";
            m.CurTxDateTime = monCmdSet[0].TxDateTime[0];
            // This uses _cycleNumberMax, which MonitorOneCycleComplete advanced just before the
            // call.
            m.CurMoniRecordNo = this._cycleNumberMax;
            m.Updated = DateTime.Now;
            //MonitorInfoテーブルの監視時刻と最大記録番号を更新
            this._mtNetPack.DBManager.MonitorInfo.SetDateTimeRecordNumber(m);

            List<TxRxDataModel> txrxDataModelList = new List<TxRxDataModel>();
            //監視ジョブ開始の監視記録を追加
            TxRxDataModel m1 = new TxRxDataModel();
            // The first row of each record is a marker with unit address 0 and
            // MONITOR_START_STRING that carries the cycle time. UpdateDspTblByTxRxData and
            // CreateRecordNoToTimeDictinary read record times from these rows.
            m1.MoniRecordNo = this._cycleNumber;
            m1.TxDateTime = this._txTime;
            m1.RxDateTime = this._txTime;
            m1.SelfAdrs = 0;
            m1.UnitAdrs = 0;
            m1.HDCMOP = MONITOR_START_STRING;
            m1.XML = "";
            m1.TxOrRx = 1;
            m1.Updated = DateTime.Now;
            m1.Comment = "";
            txrxDataModelList.Add(m1);

            for (int i = 0; i < monCmdSet.Length; i++)
            {
                // One row per receive slot of every unit, all under the same record number.
                for (int j = 0; j < monCmdSet[i].RxCommand.Length; j++)
                {
                    TxRxDataModel m2 = new TxRxDataModel();
                    m2.MoniRecordNo = this._cycleNumber;
                    // A slot whose time is DateTime.MinValue takes the cycle time instead, for
                    // both the transmit and the receive time.
                    m2.TxDateTime = (monCmdSet[i].TxDateTime[j] == DateTime.MinValue) ? this._txTime : monCmdSet[i].TxDateTime[j];
                    m2.RxDateTime = (monCmdSet[i].RxDateTime[j] == DateTime.MinValue) ? this._txTime : monCmdSet[i].RxDateTime[j];
                    m2.SelfAdrs = (byte)this._mtNetPack.MonManager.SelfMnetAddress;
                    m2.UnitAdrs = (byte)this._unitAdrs[i];
                    // An unanswered slot is stored as an empty string. Readers treat blank rows
                    // like marker rows, so such a row only sets the time and decodes no data.
                    m2.HDCMOP = (monCmdSet[i].RxCommand[j] == null) ? "" : monCmdSet[i].RxCommand[j];
                    m2.XML = "";
                    m2.TxOrRx = 1;
                    m2.Updated = DateTime.Now;
                    m2.Comment = "";
                    txrxDataModelList.Add(m2);
                }
            }
            // All rows of the cycle are written in one call.
            this._mtNetPack.DBManager.TxRxData.Create(this._requestID, txrxDataModelList);
        }

        //段階的アップデートの対応：
        //主キーの機器情報のkeyを作成
        internal string MakeUnitKeyString(UnitAttribute mf)
        {
            // The key joins the fields with hyphens and keeps only the low four bits of
            // FactoryPlaceCode and MSpec. Example: attribute 128, kisyu 33, factory place 0x12,
            // MSpec 4 and type 100 give "128-33-2-4-100". GetMdpTable and the frame and display
            // master tables use this key.
            string key = "";
            if (mf.TypeCode > 255)
            {
                key = string.Format("{0}-{1}-{2}-{3}", mf.AttributeCode, mf.KisyuCode,
                                     (mf.FactoryPlaceCode & 0xf), (mf.MSpec & 0xf), mf.TypeCode);
            }
            else
            {
                key = string.Format("{0}-{1}-{2}-{3}-{4}", mf.AttributeCode, mf.KisyuCode,
                                     (mf.FactoryPlaceCode & 0xf), (mf.MSpec & 0xf), mf.TypeCode);
            }

            return key;
        }

        /// <summary>
        /// 数値を文字列に変換します。
        /// </summary>
        /// <param name="strInt">数値</param>
        /// <returns>変換後の文字列(未定義値の場合は空文字)</returns>
        /// <remarks></remarks>
        private string StrToIntStr(int strInt)
        {
            if (strInt == 999)
            {
                return "";
            }
            return strInt.ToString();
        }

        /// <summary>
        /// 監視テーブルファイルから、同じキーの項目の項目番号と変換テーブル番号を反映する。
        /// </summary>
        /// <remarks></remarks>
        public void ApplyItemNoAndConvTblNoFromMDP(MonitorDispTbl dspItem, UnitAttribute unitAtr)
        {
            // The first MDP row with the same key as dspItem supplies both numbers; with no match,
            // dspItem keeps its current numbers.
            MonitorDispTbl mdp = this.GetMdpTable(unitAtr).FirstOrDefault(a => a.HasSameKey(dspItem));
            if (mdp != null)
            {
                dspItem.ConvTableFileNo = mdp.ConvTableFileNo;
                dspItem.ItemNo = mdp.ItemNo;
            }
        }

        /// <summary>
        /// 項目番号、変換TBLファイル番号が取れていない監視テーブルを読み込む
        /// </summary>
        /// <param name="unitAtr">対象機器</param>
        /// <returns>監視テーブル</returns>
        public MonitorDispTbl[] GetMdpTable(UnitAttribute unitAtr)
        {
            // The cache is keyed by MakeUnitKeyString, so units with equal keys share one loaded
            // table, and entries last as long as this instance.
            string unitKey = this.MakeUnitKeyString(unitAtr);
            //何度も読み込むと重いのでキャッシュしとく
            if (!m_mdpBuf.ContainsKey(unitKey))
            {
                m_mdpBuf[unitKey] = _mtNetPack.MonDataFile.ReadMDP(unitKey);
            }
            return m_mdpBuf[unitKey];
        }

        /// <summary>
        /// モニタ項目の表示設定を変換テーブルを使用して機種ごと(または系列ごと)に判定させます。
        /// </summary>
        /// <param name="dspItem">監視テーブル</param>
        /// <param name="tableName">テーブルバージョン</param>
        /// <param name="unitAtr">対象機器</param>
        /// <remarks></remarks>
        public void ApplyDispEnabledFromCONV(MonitorDispTbl dspItem, string tableName, UnitAttribute unitAtr)
        {
            // The conversion entry is found by the row's table file number and item number; an
            // item number missing from the table leaves DispEnabled unchanged.
            Dictionary<int, ConvTbl> tbl = this.GetConvTbl(tableName, dspItem.ConvTableFileNo);

            if (!tbl.ContainsKey(dspItem.ItemNo))
            {
                return;
            }
            ConvTbl convtbl = tbl[dspItem.ItemNo];

            // The entry's display flag is checked against this instance's edition.
            dspItem.DispEnabled = MonitorCommandAnalyzer.CheckEnabled(convtbl.DspFlg, _edition);
        }

        /// <summary>
        /// CONVテーブルの取得
        /// </summary>
        /// <param name="tableName">機器のテーブルバージョン</param>
        /// <param name="convTableFileNo">項目を引くCONVテーブル番号</param>
        /// <remarks></remarks>
        internal Dictionary<int, ConvTbl> GetConvTbl(string tableName, int convTableFileNo)
        {
            //何度も読み込むと重いのでキャッシュしとく
            if (!m_convBuf.ContainsKey(tableName))
            {
                // Two-level cache, keyed by table name and then by conversion file number. The
                // edition is not part of the key; it comes from this instance, which fixes it at
                // construction.
                m_convBuf[tableName] = new Dictionary<int, Dictionary<int, ConvTbl>>();
            }
            if (!m_convBuf[tableName].ContainsKey(convTableFileNo))
            {
                m_convBuf[tableName][convTableFileNo] = _mtNetPack.MonDataFile.LoadConvTable(tableName, convTableFileNo, MonitorEdition);
            }
            return m_convBuf[tableName][convTableFileNo];
        }

        /// <summary>
        /// 監視データファイルを出力する(現在の監視)
        /// </summary>
        /// <param name="mtNetLib">出力対象のMNetライブラリクラスインスタンス</param>
        /// <param name="outputDirPath">出力先ディレクトリパス</param>
        /// <param name="filename">出力ファイル名</param>
        /// <param name="flags">出力形式のフラグ</param>
        public IEnumerable<string> OutputOperationMonitorCurrentData(MainteToolNetLibrary mtNetLib, string outputDirPath,
                                                                     string filename, eOutFileFlags flags)
        {
            // Exports through the static method using this instance's request ID.
            return OutputOperationMonitorData(mtNetLib, this.RequestID, outputDirPath, filename, flags);
        }

        /// <summary>
        /// 監視データファイルを出力する
        /// </summary>
        /// <param name="mtNetLib">出力対象のMNetライブラリクラスインスタンス</param>
        /// <param name="requestID">REQUEST_ID</param>
        /// <param name="outputDirPath">出力先ディレクトリパス</param>
        /// <param name="filename">出力ファイル名</param>
        /// <param name="flags">出力形式のフラグ</param>
        public static IEnumerable<string> OutputOperationMonitorData(MainteToolNetLibrary mtNetLib, string requestID,
            string outputDirPath, string filename, eOutFileFlags flags)
        {
            var ret = new List<string>();
            // A null or empty request ID exports nothing and returns an empty list.
            if (string.IsNullOrEmpty(requestID)) { return ret; }
            // Export reads from a separate offline library loaded with this request's stored data,
            // not from the live library.
            MainteToolNetLibrary mtNetLibOffline = OperationMonitorLibrary.CreateMtNetLibraryOffline(mtNetLib, requestID);
            Export export = new Export(requestID, mtNetLibOffline, null);
            export.ProgressChanged += (sender, e) => { };
            var retModel = export.GetDispData();
            DateTime from = new DateTime();
            DateTime to = new DateTime();
            try
            {
                // The first data-period row supplies the start and end text, and 999 ms is added
                // to the end so records within its last second are included. If either parse
                // fails, the values not yet set stay at DateTime.MinValue.
                from = DateTime.Parse(retModel.DataPeriod[0][1]);
                to = DateTime.Parse(retModel.DataPeriod[0][2]).AddMilliseconds(999);
            }
            catch { }

            // Directory.CreateDirectory creates missing folders and does nothing when the folder
            // exists.
            System.IO.Directory.CreateDirectory(outputDirPath);

            //記録したフォーマット
            if ((flags & eOutFileFlags.MTDZ) != 0)
            {
                // For the recorded format, the live library's operation log is first copied into
                // the records so the export includes it; the export then reports the written path
                // through filepath.
                mtNetLib.OperationLogMng.CopyToTxRx(requestID);
                var filepath = "";
                export.ExportStart(outputDirPath, filename, 0, from, to, ref filepath);
                ret.Add(filepath);
            }

            //テキスト変換        
            if ((flags & eOutFileFlags.TextComvert) != 0)
            {
                var textConv = new TextConvert(
                    mtNetLibOffline,
                    Behavior.IFunctionDriveMonitor.GetOperationalMode(),
                    requestID,
                    Behavior.IFunctionDriveMonitor.CanEstimateSpurtTemperature());
                textConv.ProgressChanged += (iValue) => { };
                //安定時間を取得
                var settingManager = new SettingManager();
                textConv.StabilizationWaitTime = settingManager.GetStabilizationWaitTime();
                // Every unit the converter lists for the current text-convert mode is written,
                // each with a 0 in the parallel array, into a single file named after filename
                // with a .txt extension.
                int[] addresses = textConv.GetUnitModels(Behavior.IFunctionOfflineMain.GetTextConvertMode()).Select(a => a.Address).ToArray();
                int fileCount;
                var filepath = System.IO.Path.Combine(outputDirPath, string.Format("{0}.txt", filename));
                textConv.Run(addresses, addresses.Select(a => 0).ToArray(),
                    from, to, 1, filepath, out fileCount);
                // With All (255) both flag bits are set, so both files are produced and the list
                // holds the recorded-format path first, then the text path.
                ret.Add(filepath);
            }
            return ret;
        }

        /// <summary>
        /// 現在の監視のレポートTSVを出力する。
        /// </summary>
        public void OutputReportDataFile(
            MainteToolNetLibrary mtNetLib,
            string requestID,
            IEnumerable<int> targetAddressList,
            IEnumerable<DateTime> outputTimeList,
            string outputDirPath,
            string filename)
        {
            if (string.IsNullOrEmpty(requestID)) { return; }
            MainteToolNetLibrary mtNetLibOffline = OperationMonitorLibrary.CreateMtNetLibraryOffline(mtNetLib, requestID);
            System.IO.Directory.CreateDirectory(outputDirPath);
            var textConv = new TextConvert(
                mtNetLibOffline,
                Behavior.IFunctionDriveMonitor.GetOperationalMode(),
                requestID,
                Behavior.IFunctionDriveMonitor.CanEstimateSpurtTemperature());
            var settingManager = new SettingManager();
            textConv.StabilizationWaitTime = settingManager.GetStabilizationWaitTime();
            textConv.ProgressChanged += (iValue) => { };
            var addresses = textConv.GetUnitModels(Behavior.IFunctionOfflineMain.GetTextConvertMode()).Select(a => a.Address).ToList();
            // Only units that the converter lists and the caller asks for are written; Intersect
            // keeps the converter's order and drops duplicates.
            addresses = addresses.Intersect(targetAddressList).ToList();
            int fileCount;
            // The output name is filename with the fixed "_監視レポート用" suffix, and the time list is
            // materialized before the call.
            textConv.RunTsv(
                addresses.ToArray(),
                addresses.Select(a => 0).ToArray(),
                outputTimeList.ToList(),
                System.IO.Path.Combine(outputDirPath, string.Format("{0}_監視レポート用", filename)),
                out fileCount);
        }



        /// <summary>
        /// オフライン表示用のMNetライブラリクラスインスタンスを作成する。
        /// 別のところからたくさん呼ばれる想定で実装しているのでstatic
        /// </summary>
        /// <param name="mtNetLib">メモリ展開するMNetライブラリクラスインスタンス</param>
        /// <param name="requestID">REQUEST_ID</param>
        /// <remarks></remarks>
        public static MainteToolNetLibrary CreateMtNetLibraryOffline(MainteToolNetLibrary mtNetLib, string requestID)
        {
            // The instance name is made unique by a timestamp down to ten-thousandths of a second,
            // and the base and data directories are shared with the source library.
            MainteToolNetLibrary mtNetLibOffline = new MainteToolNetLibrary(
                "OFFLINE_EXPORT" + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
                mtNetLib.BaseDirectory,
                mtNetLib.DataDirectory,
                English.IsEnglish,
                Options.IsDevelop,
                Options.IsUS,
                Options.IsAnalysisToolAuth,
                MtNetModeKind.Normal);
            mtNetLibOffline.InitializeUnitInfoManager();
            mtNetLibOffline.SetValueDispTypeModel(mtNetLib.CustomerSettingInfo);
            // Offline mode is set before the monitor data loader is created and before the
            // request's units are restored.
            mtNetLibOffline.SetOperateMode(
                new OperateMode()
                {
                    OnOffModeInfo = OperateMode.OnOffModeInfomation.OfflineMode
                });
            mtNetLibOffline.CreateMonitorDataFileLoader();

            //監視周期等を表示するためにリクエストIDをDBから流し込む
            new OperationMonitorLibrary(mtNetLibOffline, Behavior.IFunctionDriveMonitor.GetOperationalMode(), requestID).SetMonitorInfoFromDB();
            // The temporary OperationMonitorLibrary created just above restores the request's
            // units into mtNetLibOffline's unit info manager; only the library is returned.
            return mtNetLibOffline;
        }


        /// <summary>
        /// OperationDataContainerのディクショナリを作成する。
        /// </summary>
        public Dictionary<int, RefrigerantCircuitDiagramLibrary.OperationDataContainer>
            CreateOperationDataDictionary(Dictionary<int, MonitorDispTbl[]> dispModels)
        {
            var ret = new Dictionary<int, RefrigerantCircuitDiagramLibrary.OperationDataContainer>();

            // 他設備IDを参照するため、先にフィールドにセットするためのクラスを初期化
            var opeDataAll = dispModels.Select(
                a => this.ToOperationDataContainer(a.Key, a.Value)
                ).ToDictionary(
                a => a.Address, a => a);
            // Containers are built for every address first, and then each one receives every other
            // container as RelationUnitDatas, so links between units resolve within one set. Two
            // containers with the same Address make ToDictionary throw.
            foreach (var opeData in opeDataAll.Values)
            {
                // Except removes this container from the others, so a unit is never listed as
                // related to itself.
                opeData.RelationUnitDatas = opeDataAll.Values.Except(new[] { opeData }).ToArray();
                ret.Add(opeData.Address, opeData);
            }

            return ret;
        }

        /// <summary>
        /// OperationDataContainer作成
        /// </summary>
        /// <param name="address"></param>
        /// <param name="dispModel"></param>
        /// <returns></returns>
        public RefrigerantCircuitDiagramLibrary.OperationDataContainer
            ToOperationDataContainer(int address, MonitorDispTbl[] dispModel)
        {
            // Each row becomes one entry keyed by table name, conversion file number and item
            // number; a later row with the same key replaces the earlier one.
            var unitAttr = this._mtNetPack.UnitAttributeInfo[address];
            var tableName = unitAttr.TableAttributeName;
            var opeData = new RefrigerantCircuitDiagramLibrary.OperationDataDictionary();
            foreach (var item in dispModel)
            {
                var id = new RefrigerantCircuitDiagramLibrary.ConvTableItemID(
                    tableName, item.ConvTableFileNo, item.ItemNo);
                opeData[id] = new RefrigerantCircuitDiagramLibrary.OperationData(
                    id, item.ItemName, item.ItemValue, item.ItemValue2, item.DispEnabled);
            }

            // Indoor extras are added after all rows have been placed.
            this.AddAddtionalOpeDataIC(opeData, unitAttr);

            return new RefrigerantCircuitDiagramLibrary.OperationDataContainer(
                address,
                unitAttr.AttributeName,
                unitAttr.ProductBrandUnitTypeName,
                unitAttr.GetUnitKey(),
                unitAttr.IsHbcVerticalSeparate(),
                opeData,
                null);
        }

        /// <summary>
        /// 室内機の追加情報を監視情報に追加
        /// </summary>
        /// <param name="opeData"></param>
        /// <param name="unitAtr"></param>
        public void AddAddtionalOpeDataIC(
            RefrigerantCircuitDiagramLibrary.OperationDataDictionary opeData, UnitAttribute unitAtr)
        {
            // The upper-cased table name is compared, so only IC and FU tables receive the extra
            // entries.
            if (unitAtr.TableAttributeName.ToUpper() == RefrigerantCircuitDiagramLibrary.OperationMonitorDataKeyConst.TABLE_NAME_IC ||
                unitAtr.TableAttributeName.ToUpper() == RefrigerantCircuitDiagramLibrary.OperationMonitorDataKeyConst.TABLE_NAME_FU)
            {
                var indoorUnitAttr = unitAtr as IIndoorSeries;
                if (indoorUnitAttr != null)
                {
                    // Branch and group numbers come from the IIndoorSeries view. The group number
                    // is stored under table 1 item 17, with the same text for both values.
                    var bkno = RefrigerantCircuitDiagramLibrary.ConvTableItemID.MakeID_BranchNo(unitAtr.TableAttributeName);
                    var bkval = indoorUnitAttr.BranchNo.ToString();
                    opeData.Add(bkno, new RefrigerantCircuitDiagramLibrary.OperationData(bkno, Resources.Caption_BranchNo, bkval, bkval, true));
                    var groupNo = new RefrigerantCircuitDiagramLibrary.ConvTableItemID(unitAtr.TableAttributeName, 1, 17);
                    var grval = indoorUnitAttr.GroupNo.ToString();
                    opeData.Add(groupNo, new RefrigerantCircuitDiagramLibrary.OperationData(groupNo, Resources.Caption_GroupNo, grval, grval, true));
                }

                var opeStatus = unitAtr as IOperationStatus;
                if (opeStatus != null)
                {
                    // Capacity is stored under table 1 item 1. The first value is the result of
                    // ConvertCapaToULModelIfNeeded, while the second keeps the raw capacity.
                    var icCapacity = opeStatus.Capacity;
                    var conv = new ValueDisplayType(this._mtNetPack).ConvertCapaToULModelIfNeeded(unitAtr.AttributeCode, icCapacity);
                    var convCapacity = new RefrigerantCircuitDiagramLibrary.ConvTableItemID(unitAtr.TableAttributeName, 1, 1);
                    opeData.Add(convCapacity, new RefrigerantCircuitDiagramLibrary.OperationData(convCapacity, Resources.Caption_Monitor_Rated, conv.ToString(), icCapacity.ToString(), true));
                }
            }
        }
    }
}
