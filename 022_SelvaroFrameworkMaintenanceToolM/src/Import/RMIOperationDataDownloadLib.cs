/*
 * Runs a table-driven state machine that fetches unit operation records from a central controller
 * over HTTP and packs them into one password-protected zip archive at a path the caller chooses.
 * Public methods, HTTP client callbacks and timer Elapsed handlers only queue events under a lock.
 * RMIOperationDataDownloadMain takes them one at a time on its own thread and calls the handler
 * stored at [State, Event], so State only changes on that thread. A run checks the controller
 * model and version, waits for a license, checks maintenance mode and lists the remote files. It
 * then downloads a unit status file, asks the caller for a date range and an output path, reads
 * the controller clock, orders a write and polls until it is done, and finally downloads the
 * chosen files into a temporary directory and zips them. Requests to the caller go out as events,
 * and the caller answers through SetLicense, SetDownloadDataDateRange and SetRMIFilePath, each of
 * which queues the event that resumes the machine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// UNIT稼動実績のダウンロード処理を担当するクラス
    /// </summary>
    public class RMIOperationDataDownloadLib
    {
        /// <summary>
        /// 公開メソッドのモデル
        /// </summary>
        protected enum RMIOperationDataDownloadEvent
        {
            /// <summary>
            /// Each value is also a column index into the transition table, so the values must stay
            /// 0 to 11 in this order; e00_None is what getEvent returns on an empty queue, and its
            /// column always holds nopProc.
            /// </summary>
            e00_None = 0,
            e01_Start = 1,
            e02_GetResponseXML = 2,
            e03_ElapseRMIWriteMonitorPollingTimer = 3,
            e04_GetFileListResponse = 4,
            e05_CompleteFileDownload = 5,
            /// <summary>
            /// The numbers in these names do not match their values: e70 is column 6, e71 column 7,
            /// e72 column 8, e90 column 9, e97 column 10 and e98 column 11.
            /// </summary>
            e70_NotifyRMIFilePathSet = 6,
            e71_NotifyDownloadDataDateRangeSet = 7,
            e72_NotifyLicenseSet = 8,
            e90_NotifyUserCancel = 9,
            e97_CommTimeout = 10,
            e98_CommError = 11,
            /// <summary>
            /// Equals the number of table columns (12) and is never queued as an event.
            /// </summary>
            EventCount = 12,
        }

        /// <summary>
        /// 状態
        /// </summary>
        protected enum RMIOperationDataDownloadState
        {
            /// <summary>
            /// 0 - 起動待機中
            /// </summary>
            s01_Starting = 0,

            /// <summary>
            /// 1 - システムデータの応答待機中
            /// </summary>
            s02_GetSystemDataResWaiting = 1,

            /// <summary>
            /// 2 - 時刻の応答待機中
            /// </summary>
            s03_GetDateTimeResWaiting = 2,

            /// <summary>
            /// 3 - U1000抽出要求の応答待ち
            /// </summary>
            s04_OrderRMIWriteResWaiting = 3,

            /// <summary>
            /// 4 - U1000抽出監視の応答待機中
            /// </summary>
            s05_OrderRMIWriteMonitorResWaiting = 4,

            /// <summary>
            /// 5 - U1000抽出監視の監視待機中
            /// </summary>
            s06_OrderRMIWriteMonitorTimerWaiting = 5,

            /// <summary>
            /// 6 - ファイルリストの応答待機中
            /// </summary>
            s07_GetFileListResWaiting = 6,

            /// <summary>
            /// 7 - ファイルダウンロード中
            /// </summary>
            s08_FileDownloading = 7,

            /// <summary>
            /// 8 - 保存先ファイルパスの設定待ち
            /// </summary>
            s09_SetRMIFilePathWaiting = 8,

            /// <summary>
            /// 9 - ユニット状態ファイルダウンロード中
            /// </summary>
            s10_MonitorInfoFileDownloading = 9,

            /// <summary>
            /// 10 - データ取得日時範囲の設定待ち
            /// </summary>
            s11_SetDownloadDataDateRangeWaiting = 10,

            /// <summary>
            /// 11 - ライセンス設定待ち
            /// </summary>
            s12_SetLicenseWaiting = 11,

            /// <summary>
            /// 12 -  メンテナンスモードの応答待ち
            /// </summary>
            s13_MaintenanceModeWaiting = 12,

            /// <summary>
            /// 状態定義の数
            /// </summary>
            StateCount = 13,
        }

        /// <summary>
        /// 各状態における動作を規定したテーブル用デリゲート定義
        /// </summary>
        protected delegate void RMIOperationDataDownloadProc();

        /// <summary>
        /// 処理の進捗が変化した際のイベント
        /// </summary>
        public event ProgressChangedEventHandler OnProgressChanged;

        /// <summary>
        /// UNIT稼動実績ダウンロード保存先ファイルパスの入力依頼 
        /// </summary>
        public delegate void SetFilePathRequestEventHandler(object sender, EventArgs e);

        /// <summary>
        /// UNIT稼動実績ダウンロード取得日時範囲の入力依頼
        /// </summary>
        public delegate void SetDownloadDataDateRangeRequestEventHandler(object sender, SetDownloadDataDateRangeRequestEventArgs e);

        /// <summary>
        /// ライセンス入力依頼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SetLicenseRequestEventHandler(object sender, EventArgs e);

        /// <summary>
        /// UNIT稼動実績ダウンロード保存先ファイルパスの入力依頼イベント
        /// </summary>
        public event SetFilePathRequestEventHandler OnSetFilePathRequested;

        /// <summary>
        /// UNIT稼動実績ダウンロード取得日時範囲の入力依頼イベント
        /// </summary>
        public event SetDownloadDataDateRangeRequestEventHandler OnSetDownloadDataDateRangeRequested;

        /// <summary>
        /// ライセンス入力依頼イベント
        /// </summary>
        public event SetLicenseRequestEventHandler OnSetLicenseRequested;

        /// <summary>
        /// ログ
        /// </summary>
        protected ILogOutput _processLog;

        /// <summary>
        /// 状態遷移表
        /// </summary>
        protected RMIOperationDataDownloadProc[,] _rmiOperationDataDownloadTable;

        /// <summary>
        /// マスターデータ展開ライブラリ
        /// </summary>
        protected MainteToolNetLibrary MainteToolNetPackage { get; set; }

        /// <summary>
        /// MTDSファイルの出力先パス
        /// </summary>
        protected string OutputMTDSFilePath { get; set; }

        /// <summary>
        /// 一時ディレクトリのファイルパス
        /// </summary>
        protected string TemporaryDirectoryPath { get; set; }

        /// <summary>
        /// ユニット状態ファイル情報
        /// </summary>
        protected FileInformation MonitorInfoFileInfo { get; set; }

        /// <summary>
        /// 取得日時の範囲（開始日）
        /// </summary>
        protected DateTime BeginDateTime { get; set; }

        /// <summary>
        /// 取得日時の範囲（終了日）
        /// </summary>
        protected DateTime EndDateTime { get; set; }

        /// <summary>
        /// 処理結果
        /// </summary>
        protected RMIOperationDataDownloadResultModel RMIOperationDataDownloadResult { get; set; }

        /// <summary>
        /// 中断フラグ
        /// </summary>
        protected bool IsCancel { get; set; }

        /// <summary>
        /// 終了フラグ
        /// </summary>
        protected bool IsFinish { get; set; }

        /// <summary>
        /// 処理の中断を通知
        /// </summary>
        public void Cancel()
        {
            // Reports UserCanceling at once but only queues the cancel, so what happens depends on
            // the state when the loop takes it; in s01_Starting the cancel column is nopProc and
            // the event is dropped.
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.UserCanceling, Parameter = null });
            setEvent(RMIOperationDataDownloadEvent.e90_NotifyUserCancel);
        }


        /// <summary>
        /// ライセンス設定を通知
        /// </summary>
        public void SetLicense()
        {
            // Answers OnSetLicenseRequested; only the s12_SetLicenseWaiting row acts on e72, and
            // in any other state the event is taken from the queue and dropped.
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetLicenseWaiting, Parameter = null });
            setEvent(RMIOperationDataDownloadEvent.e72_NotifyLicenseSet);
        }

        /// <summary>
        /// 処理を開始
        /// </summary>
        public void Start()
        {
            // Only queues e01_Start, which only the s01_Starting row handles; the handler runs
            // once RMIOperationDataDownloadMain is looping, so Start can be called before or after
            // that loop begins.
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.Starting, Parameter = null });
            setEvent(RMIOperationDataDownloadEvent.e01_Start);
        }

        /// <summary>
        /// UNIT稼動実績ダウンロード保存先ファイルパスの指定を設定
        /// </summary>
        /// <param name="outputMTDSFilePath"></param>
        public void SetRMIFilePath(string outputMTDSFilePath)
        {
            // The path is stored before the event is queued, so the disk checks in s05 and s08 and
            // makeMTDSFile already see it when they run on the loop thread.
            OutputMTDSFilePath = outputMTDSFilePath;
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetRMIFilePathWaiting, Parameter = null });
            setEvent(RMIOperationDataDownloadEvent.e70_NotifyRMIFilePathSet);
        }


        /// <summary>
        /// UNIT稼動実績ダウンロード対象日時範囲の指定を設定
        /// </summary>
        /// <param name="beginDateTime"></param>
        /// <param name="endDateTime"></param>
        public void SetDownloadDataDateRange(DateTime beginDateTime, DateTime endDateTime)
        {
            // Both bounds are stored before e71 is queued because s11e71 reads them; that handler
            // compares them inclusively against file dates that always fall at midnight.
            BeginDateTime = beginDateTime;
            EndDateTime = endDateTime;
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetDownloadDataDateRangeWaiting, Parameter = null });
            setEvent(RMIOperationDataDownloadEvent.e71_NotifyDownloadDataDateRangeSet);
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack"></param>
        /// <param name="isHddCheck"></param>
        public RMIOperationDataDownloadLib(MainteToolNetLibrary mtNetPack, bool isHddCheck = true)
        {
            // Remote directory passed to GetFileList and to every GetFile request.
            _httpFileDirectory = "/dirlist.ezr";
            // These entries are used later as regular expression patterns, matched
            // case-insensitively anywhere in a listed name, so each '.' matches any character.
            ValidFileNameList = new string[]
            {
                "datereq.ezs",
                "report.ezt",
                "system.ezu",
                "temp_rh.ezv",
                "unit_hour.ezw",
                "uniup_hh.ezx",
                "uniup_st.ezy"
            };

            MainteToolNetPackage = mtNetPack;
            IsHddCheck = isHddCheck;
            _processLog = LogManager.GetLogOutputInstance(LogType.Process);

            // Keeps the client's send token in step with the package whenever the package raises
            // GetToken; Dispose removes this handler, which works because two delegates on the
            // same target and method compare equal.
            mtNetPack.GetToken += new EventHandler<EventArgs>(mtNetPack_GetToken);

            _httpClient = new Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http.MainteHttpClient();
            // With a token the client talks on port 443, otherwise on the port configured for the
            // controller.
            _httpClient.Port = mtNetPack.HasToken ? 443 : MainteToolNetPackage.OpeMode.G50Info.PortNo;
            _httpClient.SendToken = mtNetPack.SendToken;
            _httpClient.IPAddress = MainteToolNetPackage.OpeMode.G50Info.G50IPAddress;
            // The three receive callbacks only store the reply and queue an event; the state
            // handlers act on it later in the main loop.
            _httpClient.OnReceiveXml += httpClient_ReceiveXML;
            _httpClient.OnReceiveFileList += httpClient_ReceiveFileList;
            _httpClient.OnReceiveFile += httpClient_ReceiveFile;

            // The table has to exist before the loop dispatches anything, because every dispatch
            // indexes it by State and event.
            setStateTable();
            EventQueue = new System.Collections.Generic.Queue<RMIOperationDataDownloadEvent>();

            // One result object per instance; handlers fill its Result, and the main loop adds
            // IsCancel before returning it.
            RMIOperationDataDownloadResult = new RMIOperationDataDownloadResultModel();

            // Each listing line must start with a date and time in the form yyyy-MM-dd HH:mm:ss,
            // then spaces, a decimal size, spaces and a name made of printable ASCII characters,
            // which can include spaces; the named groups feed getFileInformation.
            FileListRegex = new Regex(@"(?<DetailField>(?<DateField>\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}) +(?<SizeField>\d+) +(?<NameField>[\x20-\x7E]+)[^\n\r]*)[\n\r]*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        /// <summary>
        /// UNIT稼動実績ダウンロード処理を実行
        /// </summary>
        /// <returns></returns>
        public RMIOperationDataDownloadResultModel RMIOperationDataDownloadMain()
        {
            // Each pass takes one event, or e00_None when the queue is empty, and calls the
            // handler at [State, event]; nopProc sleeps 100 ms, so every idle pass and every event
            // the current state ignores costs one 100 ms pause.
            while (!IsFinish)
            {
                RMIOperationDataDownloadEvent evacuationEvent = getEvent();
                // Only real events are logged, so the idle passes leave nothing in the log.
                if (evacuationEvent != RMIOperationDataDownloadEvent.e00_None)
                {
                    _processLog.OutputLog(String.Format("【UnitMaintenanceData】State={0},Event={1}.", State.ToString(), evacuationEvent.ToString()));
                }
                // The handler runs on this thread, and State is assigned only inside handlers;
                // callbacks on other threads store ResponseXML or FileInfo and queue an event.
                _rmiOperationDataDownloadTable[(int)State, (int)evacuationEvent]();
            }

            // Removes the temporary download directory and all its contents, on success and on
            // failure alike; the path is set only after a file list has passed the checks in
            // s07e04.
            if (!String.IsNullOrEmpty(TemporaryDirectoryPath))
            {
                Directory.Delete(TemporaryDirectoryPath, true);
            }

            // Copies the cancel flag into the result, so the caller can tell a user cancel apart
            // from other ends.
            RMIOperationDataDownloadResult.IsCancel = IsCancel;
            return RMIOperationDataDownloadResult;
        }


        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            // Detaches the token handler added in the constructor; the http client handlers and
            // timers stay attached.
            MainteToolNetPackage.GetToken -= new EventHandler<EventArgs>(mtNetPack_GetToken);
        }

        // 状態変数
        protected RMIOperationDataDownloadState State { get; set; }

        // イベントキュー
        protected System.Collections.Generic.Queue<RMIOperationDataDownloadEvent> EventQueue { get; set; }

        // 排他処理
        protected static object _eventLock = new object();
        /// <summary>
        /// Polling waits 10 s between write-monitor requests, and up to 24 replies that are still
        /// processing are allowed; each XML or file request gets 60 s before a timeout event.
        /// </summary>
        protected const int TIMER_POLLING_INTERVAL = 10000;
        protected const int TIMER_XMLCOMM_TIMEOUT = 60000;
        protected const int TIMER_FILECOMM_TIMEOUT = 60000;
        protected const int TIMER_POLLING_COUNT = 24;

        /// <summary>
        /// Used as a 100 ms pause, both in nopProc and right before each GetFile call.
        /// </summary>
        protected const int INT_FILE_DOWNLOAD = 100;

        // ドライブの空き領域閾値にするマージン値
        protected const long DRIVE_EMPTY_SPACE_MARGIN = 1024 * 1024 * 50;

        /// <summary>
        /// Minimum software versions for three groups of controller models in
        /// isValidCentralizedController; a reported version below the group's value fails the model
        /// check.
        /// </summary>
        protected const double RMI_J_VALID_VER = 7.2;
        protected const double RMI_E_VALID_VER = 7.3;
        protected const double RMI_C_VALID_VER = 7.4;

        // 書き出し監視のポーリングカウント数
        protected int WriteMonitorPollingCount { get; set; }

        // 実行HTTPクライアント
        protected Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http.MainteHttpClient _httpClient;

        // ダウンロード中のファイルインデックス
        protected int DownloadFileIndex { get; set; }

        // 受信XML格納用
        protected string ResponseXML { get; set; }

        // 受信ファイルリスト格納用
        protected string FileInfo { get; set; }

        // ファイル情報
        protected List<FileInformation> FileInfoList { get; set; }

        // HTTP先のファイルディレクトリ
        protected readonly string _httpFileDirectory;

        // ドライブの空き領域閾値
        protected long DriveEmptySpaceThreshold { get; set; }

        // ダウンロード要求時に有効なダウンロード対象となるファイル名
        protected readonly string[] ValidFileNameList;

        // ファイルリスト解析用
        protected Regex FileListRegex { get; set; }

        // 書き出し監視ポーリング用タイマ
        protected Timer OrderRMIWriteMonitorPollingTimer { get; set; }

        // XML通信タイマ
        protected Timer XMLCommTimeoutTimer { get; set; }

        // ファイル通信タイマ
        protected Timer FileCommTimeoutTimer { get; set; }

        // ドライブの容量チェックフラグ
        protected bool IsHddCheck { get; set; }

        /// <summary>
        /// HTTPクライアント受信イベント（XML受信）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void httpClient_ReceiveXML(object sender, Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http.ReceiveXMLEventArgs e)
        {
            // A successful XML reply is kept for whichever handler takes the next e02; it is
            // parsed there, against the state the machine is in, not here.
            if (e.Result)
            {
                ResponseXML = e.ResponseXML;
                setEvent(RMIOperationDataDownloadEvent.e02_GetResponseXML);
            }
            else
            {
                // On failure the stored XML is cleared and e98 is queued; rows that expect no XML
                // map e98 to nopProc, so there it is dropped.
                ResponseXML = "";
                setEvent(RMIOperationDataDownloadEvent.e98_CommError);
            }
        }

        /// <summary>
        /// HTTPクライアント受信イベント（ファイルリスト受信）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void httpClient_ReceiveFileList(object sender, Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http.ReceiveHttpFileListEventArgs e)
        {
            // After the run has finished, late list replies are ignored, so nothing is queued for
            // a loop that no longer runs.
            if (IsFinish) { return; }

            if (e.Result)
            {
                FileInfo = e.FileList;
                setEvent(RMIOperationDataDownloadEvent.e04_GetFileListResponse);
            }
            else
            {
                FileInfo = "";
                setEvent(RMIOperationDataDownloadEvent.e98_CommError);
            }
        }

        /// <summary>
        /// HTTPクライアント受信イベント（ファイル受信）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void httpClient_ReceiveFile(object sender, Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http.ReceiveHttpFileEventArgs e)
        {
            // After the run has finished, late file replies are ignored in the same way.
            if (IsFinish) { return; }

            if (e.Result)
            {
                setEvent(RMIOperationDataDownloadEvent.e05_CompleteFileDownload);
            }
            else
            {
                setEvent(RMIOperationDataDownloadEvent.e98_CommError);
            }
        }

        /// <summary>
        /// 書き出し監視ポーリングタイマ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OrderRMIWriteMonitorPollingTimer_Elapsed(object sender, EventArgs e)
        {
            // The timer has AutoReset set to false, so it fires once per Start; only the s06 row
            // handles e03.
            OrderRMIWriteMonitorPollingTimer.Stop();
            setEvent(RMIOperationDataDownloadEvent.e03_ElapseRMIWriteMonitorPollingTimer);
        }

        /// <summary>
        /// XML通信タイマ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void XMLCommTimeoutTimer_Elapsed(object sender, EventArgs e)
        {
            // Only the XML-waiting rows map e97 to a handler; in s06, s09, s11 and s12 the timeout
            // is taken from the queue and dropped.
            XMLCommTimeoutTimer.Stop();
            setEvent(RMIOperationDataDownloadEvent.e97_CommTimeout);
        }

        /// <summary>
        /// ファイル通信タイマ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FileCommTimeoutTimer_Elapsed(object sender, EventArgs e)
        {
            // Shares e97 with the XML timer; the file-waiting rows s07, s08 and s10 all map it to
            // s07e97, which ends the run as CommError.
            FileCommTimeoutTimer.Stop();
            setEvent(RMIOperationDataDownloadEvent.e97_CommTimeout);
        }

        /// <summary>
        /// 状態遷移表を設定するメソッド
        /// </summary>
        protected void setStateTable()
        {
            // Rows are indexed by State (13 rows, s01 to s13) and columns by event value (12
            // columns), so the row and column order must match both enums exactly. Several rows
            // reuse another state's handler. Every XML-waiting row and s12 cancel through s02e90.
            // s05 times out and fails through the s04 handlers as FailedWrite. s08, s10 and s11
            // cancel through s07e90, which also sets the HTTP client's IsCancel. A nopProc cell
            // means that event is discarded in that state.
            _rmiOperationDataDownloadTable = new RMIOperationDataDownloadProc[,]
            {
                {
                    nopProc                                                 , s01e01_Starting_Start                                              , nopProc                                     , nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , nopProc                                          , nopProc                                      , nopProc
                },
                {
                    nopProc                                                 , nopProc                                                            , s02e02_GetSystemDataResWaiting_GetResponseXML, nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , s02e97_GetSystemDataResWaiting_CommTimeout   , s02e98_GetSystemDataResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , s03e02_GetDateTimeResWaiting_GetResponseXML , nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , s03e97_GetDateTimeResWaiting_CommTimeout   , s03e98_GetDateTimeResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , s04e02_OrderRMIWriteResWaiting_GetResponseXML, nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , s04e97_OrderRMIWriteResWaiting_CommTimeout  , s04e98_OrderRMIWriteResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , s05e02_OrderRMIWriteMonitorResWaiting_GetResponseXML, nopProc                                             , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , s04e97_OrderRMIWriteResWaiting_CommTimeout  , s04e98_OrderRMIWriteResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , s06e03_OrderRMIWriteMonitorTimerWaiting_ElapseRMIWriteMonitorPollingTimer, nopProc                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , nopProc                                      , nopProc
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , s07e04_GetFileListResWaiting_GetFileListResponse, nopProc                                          , nopProc                                    , nopProc                                                          , nopProc                                                        , s07e90_GetFileListResWaiting_NotifyUserCancel    , s07e97_GetFileListResWaiting_CommTimeout    , s07e98_GetFileListResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , nopProc                                       , s08e05_FileDownloading_CompleteFileDownload    , nopProc                                    , nopProc                                                          , nopProc                                                        , s07e90_GetFileListResWaiting_NotifyUserCancel    , s07e97_GetFileListResWaiting_CommTimeout    , s07e98_GetFileListResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , nopProc                                       , nopProc                                        , s09e70_SetRMIFilePathWaiting_NotifyRMIFilePathSet, nopProc                                                    , nopProc                                        , s09e90_SetRMIFilePathWaiting_NotifyUserCancel    , nopProc                                      , nopProc
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , nopProc                                       , s10e05_MonitorInfoFileDownloading_CompleteFileDownload, nopProc                                    , nopProc                                                          , nopProc                                                        , s07e90_GetFileListResWaiting_NotifyUserCancel    , s07e97_GetFileListResWaiting_CommTimeout    , s07e98_GetFileListResWaiting_CommError
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , s11e71_SetDownloadDataDateRangeWaiting_NotifyDownloadDataDateRangeSet, nopProc                                                  , s07e90_GetFileListResWaiting_NotifyUserCancel    , nopProc                                      , nopProc
                },
                {
                    nopProc                                                 , nopProc                                                            , nopProc                                     , nopProc                                                    , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , s12e72_SetLicenseWaiting_NotifyLicenseSet                      , s02e90_GetSystemDataResWaiting_NotifyUserCancel  , nopProc                                      , nopProc
                },
                {
                    nopProc                                                 , nopProc                                                            , s13e02_GetMaintenanceModeResWaiting_GetResponseXML, nopProc                                  , nopProc                                       , nopProc                                        , nopProc                                    , nopProc                                                          , nopProc                                                        , s02e90_GetSystemDataResWaiting_NotifyUserCancel    , s13e97_GetMaintenanceModeResWaiting_CommTimeout    , s13e98_GetMaintenanceModeResWaiting_CommError
                },
            };
        }

        /// <summary>
        /// 何もせずにWaitするメソッド
        /// </summary>
        protected void nopProc()
        {
            // Runs for the empty event and for every ignored event, so the loop does not spin
            // while it waits for replies.
            System.Threading.Thread.Sleep(INT_FILE_DOWNLOAD);
        }

        /// <summary>
        /// (開始待機中、起動要求)処理実行メソッド
        /// </summary>
        protected virtual void s01e01_Starting_Start()
        {
            // 通信タイマ初期化
            XMLCommTimeoutTimer = new Timer();
            // The XML timeout timer is created once here and reused by every later XML request;
            // with AutoReset false, each Start fires at most one timeout, 60 s later.
            XMLCommTimeoutTimer.Enabled = false;
            XMLCommTimeoutTimer.Interval = TIMER_XMLCOMM_TIMEOUT;
            XMLCommTimeoutTimer.AutoReset = false;
            XMLCommTimeoutTimer.Elapsed += new ElapsedEventHandler(XMLCommTimeoutTimer_Elapsed);

            // システムデータ取得要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetSystemInfoRequrestXML();
            // The system data reply comes back through httpClient_ReceiveXML as e02, which the s02
            // row parses.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.GetSystemDataResWaiting, Parameter = null });
            // State is set last, after the request is sent and the timer is running, so the loop
            // handles the reply in s02.
            State = RMIOperationDataDownloadState.s02_GetSystemDataResWaiting;
        }

        /// <summary>
        /// (システムデータの応答待機中、受信(XML))処理実行メソッド
        /// </summary>
        protected void s02e02_GetSystemDataResWaiting_GetResponseXML()
        {
            // Stops the timer before parsing, so a reply that has already arrived is not followed
            // by a timeout.
            XMLCommTimeoutTimer.Stop();
            Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.SystemDataValueModel systemData;
            // Ends as InvalidModel both when the reply cannot be parsed and when
            // isValidCentralizedController rejects the model or its version.
            if (!Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLParser.ParseSystemInfoRequrestXML(ResponseXML, out systemData) || !isValidCentralizedController(systemData))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.InvalidModel;
                IsFinish = true;
                return;
            }

            // Hands control to the caller for license entry; the machine then waits in s12 until
            // SetLicense queues e72.
            OnSetLicenseRequested(this, new EventArgs());         
            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetLicenseWaiting, Parameter = null });
            State = RMIOperationDataDownloadState.s12_SetLicenseWaiting;
 
        }

        /// <summary>
        /// (システムデータの応答待機中、中止要求)処理実行メソッド
        /// </summary>
        protected void s02e90_GetSystemDataResWaiting_NotifyUserCancel()
        {
            // Cancel handler for every XML-waiting state and for s12; it stops only the XML timer
            // and leaves the file timer and the HTTP client alone.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
            IsCancel = true;
            IsFinish = true;
        }

        /// <summary>
        /// (システムデータの応答待機中、通信タイムアウト)処理実行メソッド
        /// </summary>
        protected void s02e97_GetSystemDataResWaiting_CommTimeout()
        {
            // A missing system data reply within 60 s ends the run as FailedGetSystemData.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetSystemData;
            IsFinish = true;
        }

        /// <summary>
        /// (システムデータの応答待機中、通信エラー)処理実行メソッド
        /// </summary>
        protected void s02e98_GetSystemDataResWaiting_CommError()
        {
            // A failed system data request ends the run with the same result as a timeout.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetSystemData;
            IsFinish = true;
        }

        /// <summary>
        ///(時刻の応答待ち、受信(XML))処理実行メソッド
        /// </summary>
        protected void s03e02_GetDateTimeResWaiting_GetResponseXML()
        {
            // Stops the timer first, so a timeout cannot follow the clock reply.
            XMLCommTimeoutTimer.Stop();
            DateTime currentDatetime;
            // The controller clock must parse and must lie strictly between 00:20 and 23:20 of its
            // own day (see isValidDateTime) before a write is ordered.
            if (!Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLParser.ParseClockRequrestXML(ResponseXML, out currentDatetime))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetDatetime;
                IsFinish = true;
                return;
            }
            if (!isValidDateTime(currentDatetime))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.InvalidDatetime;
                IsFinish = true;
                return;
            }

            // 書き出し要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetRMIDataWriteRequrestXML();
            // Orders the data write; the reply is handled in s04 and is followed by the monitor
            // polling.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.OrderRMIWriteResWaiting, Parameter = null });
            // Moves to s04, whose timeout and error both end the run as FailedWrite.
            State = RMIOperationDataDownloadState.s04_OrderRMIWriteResWaiting;
        }

        /// <summary>
        /// (時刻の応答待機中、通信タイムアウト)処理実行メソッド
        /// </summary>
        protected void s03e97_GetDateTimeResWaiting_CommTimeout()
        {
            // A clock reply that misses the 60 s window ends the run as FailedGetDatetime.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetDatetime;
            IsFinish = true;
        }

        /// <summary>
        /// (時刻の応答待機中、通信エラー)処理実行メソッド
        /// </summary>
        protected void s03e98_GetDateTimeResWaiting_CommError()
        {
            // A failed clock request ends the run as FailedGetDatetime.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetDatetime;
            IsFinish = true;
        }

        /// <summary>
        /// (U1000抽出要求の応答待ち、受信(XML))処理実行メソッド
        /// </summary>
        protected void s04e02_OrderRMIWriteResWaiting_GetResponseXML()
        {
            // The write-order reply stops the timer before it is parsed.
            XMLCommTimeoutTimer.Stop();
            string result;
            // A reply that cannot be parsed ends the run as FailedWrite.
            if (!Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLParser.ParseRMIDataWriteRequrestXML(ResponseXML, out result))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedWrite;
                IsFinish = true;
                return;
            }

            // 書き出しポーリングタイマ初期化
            WriteMonitorPollingCount = 0;
            // Resets the polling counter and builds a fresh one-shot 10 s timer for this write;
            // each reply that is still processing starts it once.
            OrderRMIWriteMonitorPollingTimer = new Timer();
            OrderRMIWriteMonitorPollingTimer.Enabled = false;
            OrderRMIWriteMonitorPollingTimer.Interval = TIMER_POLLING_INTERVAL;
            OrderRMIWriteMonitorPollingTimer.AutoReset = false;
            OrderRMIWriteMonitorPollingTimer.Elapsed += new ElapsedEventHandler(OrderRMIWriteMonitorPollingTimer_Elapsed);

            // 書き出し監視要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetRMIDataWriteMonitorRequrestXML();
            // The first monitor request goes out at once; the polling timer only spaces out the
            // requests that follow.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.OrderRMIWriteMonitorResWaiting, Parameter = null });
            // s05 shares the s04 timeout and error handlers, so a failed monitor reply also ends
            // as FailedWrite.
            State = RMIOperationDataDownloadState.s05_OrderRMIWriteMonitorResWaiting;
        }

        /// <summary>
        /// (U1000抽出要求の応答待ち、通信タイムアウト)処理実行メソッド
        /// </summary>
        protected void s04e97_OrderRMIWriteResWaiting_CommTimeout()
        {
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedWrite;
            IsFinish = true;
        }

        /// <summary>
        /// (U1000抽出要求の応答待ち、通信エラー)処理実行メソッド
        /// </summary>
        protected void s04e98_OrderRMIWriteResWaiting_CommError()
        {
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedWrite;
            IsFinish = true;
        }

        /// <summary>
        ///(U1000抽出監視の応答待機中、受信(XML))処理実行メソッド
        /// </summary>
        protected void s05e02_OrderRMIWriteMonitorResWaiting_GetResponseXML()
        {
            // The monitor reply stops the XML timer, because the wait that follows uses the
            // polling timer instead.
            XMLCommTimeoutTimer.Stop();

            string result;
            // A reply that cannot be parsed ends the run as FailedWrite.
            if (!Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLParser.ParseRMIDataWriteMonitorRequrestXML(ResponseXML, out result))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedWrite;
                IsFinish = true;
                return;
            }
            // There are three outcomes: '0' waits and polls again, '1' starts the downloads, and
            // any other value ends the run as FailedWrite.
            switch (result.ToUpper())
            {
                case "0":
                    // 処理中の場合
                    WriteMonitorPollingCount++;
                    // The counter rises on each '0', so the 24th '0' ends the run as RetryOver; at
                    // most 23 waits of 10 s happen, roughly 230 s plus reply times.
                    if (WriteMonitorPollingCount >= TIMER_POLLING_COUNT)
                    {
                        RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RetryOver;
                        IsFinish = true;
                        break;
                    }
                    // Only the polling timer runs in s06; its Elapsed handler queues e03, which
                    // sends the next monitor request.
                    OrderRMIWriteMonitorPollingTimer.Start();
                    reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.OrderRMIWriteMonitorTimerWaiting, Parameter = WriteMonitorPollingCount });
                    State = RMIOperationDataDownloadState.s06_OrderRMIWriteMonitorTimerWaiting;
                    break;

                case "1":
                    // 処理完了の場合
                    if (IsHddCheck)
                    {
                        // The threshold is the total size of the files on the download list plus
                        // the 50 MiB margin of 52,428,800 bytes; for example, files of 10,000,000
                        // and 2,000,000 bytes give 64,428,800. The output drive and the temporary
                        // drive must each have at least that much free.
                        DriveEmptySpaceThreshold = getFileSizeSum(FileInfoList) + DRIVE_EMPTY_SPACE_MARGIN;
                        var isOutputEmptySpace = hasDriveEmptySpace(OutputMTDSFilePath);
                        var isDirectoryEmptySpace = hasDriveEmptySpace(TemporaryDirectoryPath);
                        if (!isOutputEmptySpace || !isDirectoryEmptySpace)
                        {
                            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.NoDriveEmpty;
                            IsFinish = true;
                            return;
                        }
                    }

                    // ファイルダウンロード開始
                    DownloadFileIndex = 0;
                    // Downloads start at index 0 of FileInfoList, which s11 has already narrowed
                    // and sorted by name.
                    System.Threading.Thread.Sleep(INT_FILE_DOWNLOAD);
                    _httpClient.GetFile(_httpFileDirectory, FileInfoList[DownloadFileIndex].Name);

                    // 通信タイマ起動
                    FileCommTimeoutTimer.Start();

                    // The percent is (index + 1) / count * 100, truncated; with 3 files the first
                    // request reports 33, then 66, then 100.
                    reportProgress((int)((double)(DownloadFileIndex + 1) / FileInfoList.Count * 100), new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.FileDownloading, Parameter = FileInfoList[DownloadFileIndex].Name });
                    State = RMIOperationDataDownloadState.s08_FileDownloading;
                    break;

                default:
                    // エラー時
                    RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedWrite;
                    IsFinish = true;
                    break;
            }
        }

        /// <summary>
        /// (U1000抽出監視の監視待機中、書き出しポーリングタイマ経過)処理実行メソッド
        /// </summary>
        protected void s06e03_OrderRMIWriteMonitorTimerWaiting_ElapseRMIWriteMonitorPollingTimer()
        {
            // Defensive stop; the timer is one-shot and has already stopped itself in its Elapsed
            // handler.
            OrderRMIWriteMonitorPollingTimer.Stop();

            // 書き出し監視要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetRMIDataWriteMonitorRequrestXML();
            // Sends the monitor request again, restarts the 60 s XML timeout and returns to s05 to
            // wait for the reply.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.OrderRMIWriteMonitorResWaiting, Parameter = null });
            State = RMIOperationDataDownloadState.s05_OrderRMIWriteMonitorResWaiting;
        }

        /// <summary>
        ///(ファイルリストの応答待機中、ファイルリスト受信(ファイルリスト))処理実行メソッド
        /// </summary>
        protected void s07e04_GetFileListResWaiting_GetFileListResponse()
        {
            // 通信タイマ停止
            FileCommTimeoutTimer.Stop();

            // Ends the run as UserCancel when the cancel flag is already set, before anything is
            // parsed or created.
            if (IsCancel)
            {
                // 中断が行われた場合
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
                IsFinish = true;
                return;
            }

            // ダウンロード対象ファイルの抽出
            FileInfoList = analyzeFileListString(FileInfo);

            // 取得対象ファイルの有無をチェック
            var bralefenNetDownloadTargetFile = FileInfoList.FindAll(x => x.Name.ToUpper().StartsWith("BRALEFEN"));
            // The listing must contain at least one file whose name starts with BRALEFEN, regardless of
            // case.
            if (FileInfoList.Count <= 0 || bralefenNetDownloadTargetFile.Count <= 0)
            {
                // Ends as RMINoDownloadFile before any temporary directory exists, so the main
                // loop has nothing to delete.
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RMINoDownloadFile;
                IsFinish = true;
                return;
            }
            // Creates the temporary directory only after the list passes, and points the HTTP
            // client's local directory at it, so every later GetFile writes there; the main loop
            // deletes it when the run ends.
            TemporaryDirectoryPath = BralefenFile.MakeTemporaryDirectory(Path.GetRandomFileName());
            _httpClient.LocalDirectory = TemporaryDirectoryPath;

            // ユニット状態ファイルの取得
            MonitorInfoFileInfo = FileInfoList.Find(x => 0 == String.Compare(x.Name, "unitMon.ezy"));
            // The exact name unitMon.ezy, compared case-sensitively, must be in the filtered list;
            // if it is absent, the run ends as RMINoDownloadFile.
            if (MonitorInfoFileInfo == null)
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RMINoDownloadFile;
                IsFinish = true;
                return;
            }

            // 一時ディレクトリのドライブの空き領域閾値のチェック
            if (IsHddCheck)
            {
                // Only the temporary drive is checked here, against DriveEmptySpaceThreshold as
                // currently stored.
                var isDirectoryEmptySpace = hasDriveEmptySpace(TemporaryDirectoryPath);
                if (!isDirectoryEmptySpace)
                {
                    RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.NoDriveEmpty;
                    IsFinish = true;
                    return;
                }
            }

            // ユニット状態ファイルのダウンロードを開始
            System.Threading.Thread.Sleep(INT_FILE_DOWNLOAD);
            // Downloads only the status file at this point; the other files wait until the caller
            // has chosen a date range and an output path.
            _httpClient.GetFile(_httpFileDirectory, MonitorInfoFileInfo.Name);

            // 通信タイマ起動
            FileCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.FileDownloading, Parameter = MonitorInfoFileInfo.Name });
            // The status file's completion comes back as e05 and is handled by s10, not by the
            // general download handler in s08.
            State = RMIOperationDataDownloadState.s10_MonitorInfoFileDownloading;
        }

        /// <summary>
        /// (ファイルリストの応答待機中、中止要求)処理実行メソッド
        /// </summary>
        protected void s07e90_GetFileListResWaiting_NotifyUserCancel()
        {
            // Besides stopping the file timer, sets the HTTP client's own cancel flag; s08, s10
            // and s11 reach this same handler through the table.
            FileCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
            IsCancel = true;
            _httpClient.IsCancel = true;
            IsFinish = true;
        }

        /// <summary>
        /// (ファイルリストの応答待機中、通信タイムアウト)処理実行メソッド
        /// </summary>
        protected void s07e97_GetFileListResWaiting_CommTimeout()
        {
            // A file-list or file reply that misses the 60 s window ends the run as CommError.
            FileCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.CommError;
            IsFinish = true;
        }

        /// <summary>
        /// (ファイルリストの応答待機中、通信エラー)処理実行メソッド
        /// </summary>
        protected void s07e98_GetFileListResWaiting_CommError()
        {
            // A failed file-list or file request ends the run as CommError.
            FileCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.CommError;
            IsFinish = true;
        }

        /// <summary>
        /// (ファイルダウンロード中、ファイルダウンロード完了)処理実行メソッド
        /// </summary>
        protected void s08e05_FileDownloading_CompleteFileDownload()
        {
            // Stops the file timeout before anything else, so a timeout cannot follow a file that
            // has already arrived.
            FileCommTimeoutTimer.Stop();
            if (IsCancel)
            {
                // 中断が行われた場合
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
                IsFinish = true;
                return;
            }

            // Moves on to the next file; once the index reaches Count, every file in the list has
            // been received.
            DownloadFileIndex++;
            if (DownloadFileIndex < FileInfoList.Count)
            {
                if (IsHddCheck)
                {
                    // Free space is checked again before each further file, against the threshold
                    // fixed in s05, which stays the same as files arrive.
                    var isOutputEmptySpace = hasDriveEmptySpace(OutputMTDSFilePath);
                    var isDirectoryEmptySpace = hasDriveEmptySpace(TemporaryDirectoryPath);
                    if (!isOutputEmptySpace || !isDirectoryEmptySpace)
                    {
                        RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.NoDriveEmpty;
                        IsFinish = true;
                        return;
                    }
                }
                System.Threading.Thread.Sleep(INT_FILE_DOWNLOAD);
                // Each file lands in the temporary directory set in s07e04.
                _httpClient.GetFile(_httpFileDirectory, FileInfoList[DownloadFileIndex].Name);

                // 通信タイマ起動
                FileCommTimeoutTimer.Start();

                // 指定ファイルのダウンロード未完了時は、次ファイルのダウンロードを行う。
                reportProgress((int)((double)(DownloadFileIndex + 1) / FileInfoList.Count * 100), new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.FileDownloading, Parameter = FileInfoList[DownloadFileIndex].Name });
                // The state stays s08, so the next e05 comes back to this same handler.
                return;
            }
            else
            {
                // After the last file, the whole temporary directory is zipped to
                // OutputMTDSFilePath; a failure ends the run as FailedOutputFile.
                if (!makeMTDSFile())
                {
                    RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedOutputFile;
                    IsFinish = true;
                    return;
                }
            }

            // On the success path Result is not assigned here, so it keeps whatever value the
            // result model already held.
            IsFinish = true;
        }

        /// <summary>
        /// (保存先ファイルパスの設定待ち、ファイルパスの指定を通知)処理実行メソッド
        /// </summary>
        protected virtual void s09e70_SetRMIFilePathWaiting_NotifyRMIFilePathSet()
        {
            // 時刻取得要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetClockRequrestXML();
            // Reading the clock is the first step after the caller supplies the output path; the
            // write order follows only if that clock passes isValidDateTime.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.GetDateTimeResWaiting, Parameter = null });
            // XML timeouts and errors from here on end as FailedGetDatetime, through the s03 row.
            State = RMIOperationDataDownloadState.s03_GetDateTimeResWaiting;
        }

        /// <summary>
        /// (保存先ファイルパスの設定待ち、処理の中断要求)処理実行メソッド
        /// </summary>
        protected void s09e90_SetRMIFilePathWaiting_NotifyUserCancel()
        {
            // No request or timer is active while the machine waits for the path, so only the
            // flags and the result are set.
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
            IsCancel = true;
            IsFinish = true;
        }

        /// <summary>
        ///(ユニット状態ファイルダウンロード中、ファイルダウンロード完了)処理実行メソッド
        /// </summary>
        protected void s10e05_MonitorInfoFileDownloading_CompleteFileDownload()
        {
            // The status file has arrived, so its timeout is stopped before the file is read.
            FileCommTimeoutTimer.Stop();
            if (IsCancel)
            {
                // 中断が行われた場合
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
                IsFinish = true;
                return;
            }

            // Checks for a subscriber before any work, because without one the caller never learns
            // a range is needed; the run ends as SequenceError.
            if (OnSetDownloadDataDateRangeRequested == null)
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.SequenceError;
                IsFinish = true;
                return;
            }

            var monitorInfoFile = new MonitorInfoFile();
            MonitorInfoFile.Record monitorInfo;
            // Reads the status file from the temporary directory; a load failure is reported as
            // RMINoDownloadFile.
            if (!monitorInfoFile.LoadFile(Path.Combine(TemporaryDirectoryPath, MonitorInfoFileInfo.Name), out monitorInfo))
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RMINoDownloadFile;
                IsFinish = true;
                return;
            }

            // Taken from the full filtered list, which at this point still holds every listed
            // file.
            var bralefenNetDownloadTargetFile = FileInfoList.FindAll(x => x.Name.ToUpper().StartsWith("BRALEFEN"));

            //ファイル日時と依頼日時の比較用に時刻を「00:00:00.0」にしておく。
            var requestDateTime = new DateTime(monitorInfo.RequestDate.Year, monitorInfo.RequestDate.Month, monitorInfo.RequestDate.Day);
            // File dates come from yyyyMMdd digits and so are at midnight; comparing them against
            // the request date cut to midnight keeps the file from the request day itself, so a
            // request at 15:30 still admits that day's file.
            if (bralefenNetDownloadTargetFile.FindAll(x => x.Date >= requestDateTime).Count <= 0)
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RMINoDownloadFile;
                IsFinish = true;
                return;
            }

            // ダウンロードデータの取得日時分割対応のため、抽出日時情報の作成
            var downliadDateList = getDownloadDataDateFullRange(bralefenNetDownloadTargetFile, monitorInfo.RequestDate);
            // Gives the caller the distinct file dates from the request day onward, in ascending
            // order, to choose from; the caller answers through SetDownloadDataDateRange.
            OnSetDownloadDataDateRangeRequested(this, new SetDownloadDataDateRangeRequestEventArgs { DownliadDateList = downliadDateList });

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetDownloadDataDateRangeWaiting, Parameter = null });
            // Waits in s11 with no timer running; only e71 or a cancel moves the machine on.
            State = RMIOperationDataDownloadState.s11_SetDownloadDataDateRangeWaiting;
        }

        /// <summary>
        /// (データ取得日時範囲の設定待ち、ダウンロードデータ取得日時が指定された))処理実行メソッド
        /// </summary>
        protected void s11e71_SetDownloadDataDateRangeWaiting_NotifyDownloadDataDateRangeSet()
        {
            // Ends the run as UserCancel when the cancel flag is already set, before the list is
            // changed.
            if (IsCancel)
            {
                // ダウンロードデータ日時指定中の中止時は、中止処理を行う。
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.UserCancel;
                IsFinish = true;
                return;
            }

            // DLファイル情報の作成
            var notBralefenNetDownloadTargetFile = FileInfoList.FindAll(x => !x.Name.ToUpper().StartsWith("BRALEFEN"));
            var notDateBetweenDownloadTargetDataFiles = FileInfoList.FindAll(x => x.Name.ToUpper().StartsWith("BRALEFEN"));
            // Despite the names, notDateBetweenDownloadTargetDataFiles holds every BRALEFEN entry
            // and this step keeps those with BeginDateTime <= Date <= EndDateTime. Because file
            // dates fall at midnight, a range from day X 00:00 to day Y 00:00 keeps days X through
            // Y, while a BeginDateTime of day X 10:00 drops day X; undated entries carry
            // DateTime.MinValue and fall out.
            var dateBetweenDownloadTargetDataFiles = notDateBetweenDownloadTargetDataFiles.FindAll(x => x.Date >= BeginDateTime)
                .FindAll(x => x.Date <= EndDateTime);
            // At least one dated BRALEFEN file must fall inside the range, otherwise nothing is
            // downloaded.
            if (FileInfoList.Count <= 0 || dateBetweenDownloadTargetDataFiles.Count <= 0)
            {
                // Ends as NoDownloadFile, which is distinct from the RMINoDownloadFile used for
                // earlier checks.
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.NoDownloadFile;
                IsFinish = true;
                return;
            }

            // The download list becomes every non-BRALEFEN file plus the BRALEFEN files inside the chosen
            // range, sorted by name, which fixes the download order.
            FileInfoList.Clear();
            FileInfoList.AddRange(notBralefenNetDownloadTargetFile);
            FileInfoList.AddRange(dateBetweenDownloadTargetDataFiles);
            // String.Compare here is culture-sensitive and case-sensitive, so the download order
            // follows the current culture's ordering of names.
            FileInfoList.Sort(delegate (FileInformation a, FileInformation b) { return String.Compare(a.Name, b.Name); });

            // Checks for a subscriber first; without one no path can ever arrive, so the run ends
            // as SequenceError.
            if (OnSetFilePathRequested == null)
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.SequenceError;
                IsFinish = true;
                return;
            }
            // The caller answers with SetRMIFilePath, which stores the path and queues e70 for
            // s09.
            OnSetFilePathRequested(this, new EventArgs());

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.SetRMIFilePathWaiting, Parameter = null });
            State = RMIOperationDataDownloadState.s09_SetRMIFilePathWaiting;
        }

        /// <summary>
        /// (ライセンス設定待ち、　ライセンス設定完了した)処理実行メソッド
        /// </summary>
        protected void s12e72_SetLicenseWaiting_NotifyLicenseSet()
        {
            // Sends the maintenance mode request and moves to s13.
            SendMaintenanceModeReq(); 
        }

        /// <summary>
        ///(メンテナンスモードの応答待ち、受信(XML))処理実行メソッド
        /// </summary>
        protected void s13e02_GetMaintenanceModeResWaiting_GetResponseXML()
        {
            // Stops the timer before the maintenance mode reply is parsed.
            XMLCommTimeoutTimer.Stop();

            Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MaintenanceModeValueModel maintenanceMode;
            // Continues only if the reply parses and IsRMIEnabled returns true for it; otherwise
            // the run ends as RMIDisabled.
            if (!Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLParser.ParseMaintenanceModeRequrestXML(ResponseXML, out maintenanceMode) || !maintenanceMode.IsRMIEnabled()) 
            {
                RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.RMIDisabled;
                IsFinish = true;
                return;
            }

            // Moves on to the file listing, which also creates the file timeout timer.
            SendFileListReq();
        }

        /// <summary>
        /// (メンテナンスモードの応答待機中、通信タイムアウト)処理実行メソッド
        /// </summary>
        protected void s13e97_GetMaintenanceModeResWaiting_CommTimeout()
        {
            // A maintenance mode reply that misses the 60 s window ends the run as
            // FailedGetMaintenanceMode.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetMaintenanceMode;
            IsFinish = true;
        }

        /// <summary>
        ///  (メンテナンスモードの応答待機中、通信エラー)処理実行メソッド
        /// </summary>
        protected void s13e98_GetMaintenanceModeResWaiting_CommError()
        {
            // A failed maintenance mode request ends the run as FailedGetMaintenanceMode.
            XMLCommTimeoutTimer.Stop();
            RMIOperationDataDownloadResult.Result = RMIOperationDataDownloadResultModel.ResultKind.FailedGetMaintenanceMode;
            IsFinish = true;
        }

        #region 処理メソッドから呼び出すサブルーチン

        /// <summary>
        /// メンテナンスモード取得要求を送信する
        /// </summary>
        protected void SendMaintenanceModeReq()
        {
            // メンテナンスモード取得要求送信
            var request = Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.MainteXMLCreator.GetMaintenanceModeRequrestXML();
            // Reuses the XML timer created in s01e01; the reply comes back as e02 in s13.
            _httpClient.SendXml(request);

            // 通信タイマ起動
            XMLCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.GetMaintenanceModeResWaiting, Parameter = null });
            // State is set after the request is sent, so the reply is handled by the s13 row.
            State = RMIOperationDataDownloadState.s13_MaintenanceModeWaiting;
        }

        /// <summary>
        /// ファイルリスト取得要求を送信する
        /// </summary>
        protected void SendFileListReq()
        {
            // 通信タイマ初期化
            FileCommTimeoutTimer = new Timer();
            // The file timeout timer is created here, before the first file-list request, and
            // every later GetFile in s05, s07 and s08 restarts the same timer.
            FileCommTimeoutTimer.Enabled = false;
            FileCommTimeoutTimer.Interval = TIMER_FILECOMM_TIMEOUT;
            FileCommTimeoutTimer.AutoReset = false;
            FileCommTimeoutTimer.Elapsed += new ElapsedEventHandler(FileCommTimeoutTimer_Elapsed);

            // ファイルリスト取得要求送信
            _httpClient.GetFileList(_httpFileDirectory);

            // 通信タイマ起動
            FileCommTimeoutTimer.Start();

            reportProgress(-1, new RMIOperationDataDownloadProgressModel { Status = RMIOperationDataDownloadProgressModel.ProgressKind.GetFileListResWaiting, Parameter = null });
            // The listing reply arrives as e04 through httpClient_ReceiveFileList; FileInfo holds
            // the raw text until s07e04 parses it.
            State = RMIOperationDataDownloadState.s07_GetFileListResWaiting;
        }

        /// <summary>
        /// イベントを取り出すメソッド
        /// </summary>
        /// <returns></returns>
        protected RMIOperationDataDownloadEvent getEvent()
        {
            RMIOperationDataDownloadEvent returnValue = RMIOperationDataDownloadEvent.e00_None;
            // The lock object is static, so all instances of this class share it and serialize
            // their queue access on one object.
            lock (_eventLock)
            {
                if (EventQueue.Count > 0)
                {
                    // Events come out in the order they were queued; an empty queue yields
                    // e00_None.
                    returnValue = EventQueue.Dequeue();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// イベントを登録するメソッド
        /// </summary>
        /// <param name="newEvent"></param>
        protected void setEvent(RMIOperationDataDownloadEvent newEvent)
        {
            // Called from the public methods, the HTTP callbacks and the System.Timers.Timer
            // Elapsed handlers, which can run on other threads; the lock keeps Enqueue and Dequeue
            // from overlapping.
            lock (_eventLock)
            {
                EventQueue.Enqueue(newEvent);
            }
        }

        /// <summary>
        /// トークン受信操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mtNetPack_GetToken(object sender, EventArgs e)
        {
            // Copies the package's current token into the client, so requests sent after this use
            // it.
            _httpClient.SendToken = MainteToolNetPackage.SendToken;
        }

        /// <summary>
        /// 処理の進捗を伝達するメソッド
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="status"></param>
        protected void reportProgress(int percentage, object status)
        {
            // Handlers run on whichever thread calls this method, which is the caller's thread for
            // the public methods and the loop thread otherwise; the percentage is -1 for every
            // step except file downloads.
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, new ProgressChangedEventArgs(percentage, status));
            }
        }

        /// <summary>
        /// システムデータから、集中コントローラ種類、ソフトウェアバージョンをチェック
        /// RMIが動作可能な集中コントローラかチェック処理
        /// </summary>
        /// <param name="systemData"></param>
        /// <returns></returns>
        protected static bool isValidCentralizedController(Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml.SystemDataValueModel systemData)
        {
            // The model name must match one of these strings exactly, since a switch on strings is
            // case-sensitive; any other name fails.
            switch (systemData.Model)
            {
                case "Conductor Advanced":
                case "Conductor AE32":
                    // The version is parsed with Double.Parse in the current culture and compared
                    // numerically, so '7.25' passes the 7.2 minimum and '7.1' fails.
                    if (RMI_J_VALID_VER > Double.Parse(systemData.Version))
                    {
                        return false;
                    }
                    return true;

                // This model passes with no version check.
                case "Conductor AE50":
                    return true;

                // The 7.3 minimum applies to each of these six names.
                case "G-50E":
                case "G-32E":
                case "G-50(SHI)E":
                case "G-32(SHI)E":
                case "MINI50":
                case "G-32E(SHI)":
                    if (RMI_E_VALID_VER > Double.Parse(systemData.Version))
                    {
                        return false;
                    }
                    return true;

                // The 7.4 minimum applies to each of these three names.
                case "G-50C":
                case "G-32C":
                case "G-50(SHI)C":
                    if (RMI_C_VALID_VER > Double.Parse(systemData.Version))
                    {
                        return false;
                    }
                    return true;

                // These nine models pass with no version check.
                case "Conductor AE50S":
                case "MINI50(SHI)":
                case "G-50A":
                case "G-32A":
                case "G-50(SHI)A":
                case "G-32(SHI)A":
                case "G-32(SHI)C":
                case "G-32C(SHI)":
                case "Conductor SQ-50":
                    return true;

                // Unknown models are rejected, so a new controller name must be added here before
                // it can pass.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 日付は間違ってないか
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        protected static bool isValidDateTime(DateTime datetime)
        {
            // Rejects any time at or after 23:20 of the same day, so 23:20:00 and 23:45 both fail.
            DateTime _dateTime = new DateTime(datetime.Year, datetime.Month, datetime.Day, 23, 20, 0);
            if (DateTime.Compare(datetime,  _dateTime) >= 0) { return false; }
            // Rejects any time at or before 00:20, so 00:20:00 fails and 00:20:01 passes; 12:00
            // passes both checks.
            _dateTime = new DateTime(datetime.Year, datetime.Month, datetime.Day, 0, 20, 0);
            if (DateTime.Compare(datetime, _dateTime) <= 0) { return false; }
            return true;
        }

        /// <summary>
        /// ダウンロード対象ファイルの抽出
        /// </summary>
        /// <param name="fileListString"></param>
        /// <returns></returns>
        protected List<FileInformation> analyzeFileListString(String fileListString)
        {
            List<FileInformation> returnFileList = new List<FileInformation>();

            // ファイル情報文字列を抽出
            String[] fileInfoList = Regex.Split(fileListString, @"[\n\r]+");

            // ダウンロード対象ファイルとして解析
            foreach (String fileInfo in fileInfoList)
            {
                // A line that does not match the listing pattern gives null and is skipped, and so
                // is a name that matches none of ValidFileNameList; an empty listing gives an
                // empty list.
                FileInformation fileLine = getFileInformation(fileInfo);
                if (fileLine != null && isValidDownloadFileName(fileLine))
                {
                    returnFileList.Add(fileLine);
                }
            }
            return returnFileList;
        }

        /// <summary>
        /// ファイル情報文字列を解析
        /// </summary>
        /// <param name="fileInfoString"></param>
        /// <returns></returns>
        protected FileInformation getFileInformation(String fileInfoString)
        {
            // ファイル情報を解析
            Match fileMatch = FileListRegex.Match(fileInfoString);
            // Lines without the date, size and name layout, blank lines included, give null.
            if (!fileMatch.Success)
            {
                return null;
            }

            // DateTime.MinValue marks an undated entry; getDownloadDataDateFullRange filters on
            // this value.
            DateTime fileDate = DateTime.MinValue;
            // Only names of the form bralefen, fourteen digits, underscore, digits, then _unit and an
            // ezp extension carry a date; other files keep DateTime.MinValue.
            Match DateMatch = Regex.Match(fileMatch.Groups["NameField"].Value, @"(?<NameField>bralefen(?<YearField>\d{4})(?<MonthField>\d{2})(?<DayField>\d{2})(?<HourField>\d{2})(?<MinutesField>\d{2})(?<SecondField>\d{2})_\d+_unit.ezp)", RegexOptions.IgnoreCase);
            if (DateMatch.Success)
            {
                // Only the yyyyMMdd digits are parsed, so the date falls at midnight and the six
                // time digits are ignored; if the digits are not a real date, TryParseExact leaves
                // fileDate at DateTime.MinValue.
                DateTime.TryParseExact(DateMatch.Groups["YearField"].Value + DateMatch.Groups["MonthField"].Value + DateMatch.Groups["DayField"].Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out fileDate);
            }

            // The size is the size field's digits read as Int64, and the name is the printable run
            // after it, spaces included.
            return new FileInformation()
            {
                Size = Int64.Parse(fileMatch.Groups["SizeField"].Value),
                Name = fileMatch.Groups["NameField"].Value,
                Date = fileDate
            };
        }

        /// <summary>
        /// 指定したファイルがダウンロード対象となるファイル名を持つか
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        protected bool isValidDownloadFileName(FileInformation fileInfo)
        {

            for (int i = 0; i < ValidFileNameList.Length; i++)
            {
                // Regex.IsMatch finds the pattern anywhere in the name, so any name that contains,
                // for example, report.ezt passes.
                if (Regex.IsMatch(fileInfo.Name, ValidFileNameList[i], RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ダウンロードデータの取得対象日時の開始から実データがある最終日までを返す
        /// </summary>
        /// <param name="targetFileList"></param>
        /// <param name="requestDate"></param>
        /// <returns></returns>
        protected List<DateTime> getDownloadDataDateFullRange(List<FileInformation> targetFileList, DateTime requestDate)
        {
            var fileDateTimeList = new List<DateTime>();
            // Undated entries, which carry DateTime.MinValue, are dropped.
            targetFileList.FindAll(x => x.Date != DateTime.MinValue).ForEach(x => fileDateTimeList.Add(x.Date));
            var downliadDateList = new List<DateTime>();
            // Removes duplicate dates, then sorts the rest in ascending order.
            downliadDateList.AddRange(fileDateTimeList.Distinct().OrderBy(a => a).ToArray());
            // Keeps the dates on or after the request date's day; for dates D1 < D2 < D3 with D2
            // listed twice and a request made during D2, the result is D2, D3.
            return downliadDateList.FindAll(x => DateTime.Compare(x.Date, requestDate.Date) >= 0);
        }


        /// <summary>
        /// 指定したファイル一覧の合計ファイルサイズを取得する
        /// </summary>
        /// <param name="fileInfoList"></param>
        /// <returns></returns>
        protected long getFileSizeSum(List<FileInformation> fileInfoList)
        {
            // Adds the sizes as long; an empty list gives 0.
            long sum = 0;
            foreach (FileInformation info in fileInfoList)
            {
                sum += info.Size;
            }
            return sum;
        }

        /// <summary>
        /// ドライブ空き容量のチェック
        /// </summary>
        /// <returns></returns>
        protected bool hasDriveEmptySpace(string targetDirectory)
        {
            // Takes the first character as the drive letter, for example 'C' for a path starting
            // with C:\.
            var driveName = targetDirectory.Substring(0, 1);

            // A path that does not start with a letter, such as a UNC path beginning with a
            // backslash, is treated as having enough space.
            if (!Regex.IsMatch(driveName, "[a-zA-Z]"))
            {
                return true;
            }

            // The free space available to the current user is compared with
            // DriveEmptySpaceThreshold; an amount exactly equal to the threshold passes.
            if (new System.IO.DriveInfo(driveName).AvailableFreeSpace < DriveEmptySpaceThreshold)
            { 
                return false;
            }
            return true;
        }

        /// <summary>
        /// MTDSファイルを作成する
        /// </summary>
        /// <returns></returns>
        protected bool makeMTDSFile()
        {
            string outputFilePath = OutputMTDSFilePath;

            // The output folder must already exist, because this method does not create it.
            if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
            {
                return false;
            }

            string temporaryDirectoryPath = TemporaryDirectoryPath;
            // The temporary directory must still exist; the main loop deletes it only after the
            // run ends.
            if (!Directory.Exists(temporaryDirectoryPath))
            {
                return false;
            }

            // MTDSの作成する
            try
            {
                // Builds a DotNetZip archive of the whole temporary directory and saves it to
                // OutputMTDSFilePath.
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    zip.ProvisionalAlternateEncoding = Encoding.GetEncoding("Shift_JIS");
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    // Names are encoded as Shift_JIS, entries that fail to read are skipped, and
                    // the password is set before AddDirectory so it applies to the entries added.
                    zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip;
                    zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    zip.AddDirectory(temporaryDirectoryPath);
                    zip.Save(outputFilePath);
                }
            }
            catch
            {
                // Any exception while building or saving becomes false, which s08 reports as
                // FailedOutputFile.
                return false;
            }
            return true;
        }
        #endregion
    }
}
