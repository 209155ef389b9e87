/*
 * Runs a BC diagnosis as an event-driven state machine on a BackgroundWorker thread. The diagnosis
 * timers, the operation-monitor pause callback and the public Start and Cancel methods only
 * enqueue events. BCAutoDiagnosisThreadProc dequeues each event and calls the handler stored at
 * [state, event] in _bcAutoDiagProcTable. Every step that sends commands first pauses the
 * operation monitor, waits for the pause callback, sends, then resumes monitoring. A run stops the
 * IC-list units, waits until every OC-list unit reports Stop, starts heating test runs and sets
 * valves at 10 and 15 minutes. At 35 minutes it turns monitor values into per-unit SCJ results,
 * downgraded by recorded communication and control-mode faults.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor {
    /// <summary>
    /// BC自動診断クラス
    /// </summary>
    public partial class BCAutoDiagnosis {

        #region 定数
        /// <summary>
        /// The 10, 15 and 35 minute timers are all started together in HeatPreTestRunProc and are
        /// one-shot. Each interval is therefore measured from the start of the heating test run,
        /// not from the previous step.
        /// </summary>
        private const int TIMER_INT_10MIN               = 600000; // 10分(10min*60sec/min*1000msec/sec)
        private const int TIMER_INT_15MIN               = 900000; // 15分(15min*60sec/min*1000msec/sec)
        private const int TIMER_INT_35MIN               = 2100000; // 35分(35min*60sec/min*1000msec/sec)
        /// <summary>
        /// Each 3-second tick only raises _canReportProgress; the worker loop sends the percentage
        /// on its next pass.
        /// </summary>
        private const int TIMER_INT_PROGRESS            = 3000; // 3秒(3sec*1000msec/sec)
        /// <summary>
        /// Stop confirmation polls once a minute. With a limit of 5 ticks, the units get about five
        /// minutes to reach Stop before the run is marked interrupted.
        /// </summary>
        private const int TIMER_INT_STOPCHECK           = 60000; // 1分(1min*60sec/min*1000msec/sec)
        private const int TIMER_INT_OCCTRLMODECHECK     = 60000; // 1分(1min*60sec/min*1000msec/sec)
        private const int TIMER_COUNT_LIMIT_STOPCHECK   = 5;
        /// <summary>
        /// The control-mode check ignores its first five ticks. The counter goes from 0 to 5 on
        /// ticks 1 to 5, so tick 6, about six minutes into the test run, is the first that reads
        /// control modes.
        /// </summary>
        private const int TIMER_COUNT_THRESH_OCCTRLMODECHECK    = 5;

        // LEV/SV値
        private const int LEV_VALVE_BC_1        = 1;
        private const int LEV_VALVE_BC_2        = 2;
        private const int LEV_VALVE_BC_3        = 3;
        /// <summary>
        /// Valve number and level pairs are formatted into BcLevSet commands together with
        /// LEV_LEVEL_BC_FIX. GSet sends valves 1 and 3, GASet and HASet send 1, 2 and 3, and GBSet
        /// and HBSet send only valve 3.
        /// </summary>
        private const int LEV_LEVEL_BC_1        = 110;
        private const int LEV_LEVEL_BC_2        = 60;
        private const int LEV_LEVEL_BC_3        = 2000;
        private const int LEV_LEVEL_BC_FIX      = 1;
        private const int LEV_SVM_FIX           = 1;
        /// <summary>
        /// Flag and value pairs for the BcSvSet command, chosen per BC kisyu. GSet uses the G pair,
        /// GASet the GA pair and HASet the HA pair; GB and HB units get no SV command.
        /// </summary>
        private const int LEV_SVM_G_FLAG        = 1;
        private const int LEV_SVM_G_VALUE       = 0;
        private const int LEV_SVM_GA_FLAG       = 3;
        private const int LEV_SVM_GA_VALUE      = 2;
        private const int LEV_SVM_HA_FLAG       = 15;
        private const int LEV_SVM_HA_VALUE      = 10;
        private const int LEV_VALVE_IC_1        = 1;
        /// <summary>
        /// EachLevSet, BuLevSet and WhLevSet each read their own constant, so changing one affects
        /// only that unit type. All three are sent on valve LEV_VALVE_IC_1.
        /// </summary>
        private const int LEV_LEVEL_IC_1        = 1800;  // for GA
        private const int LEV_LEVEL_IC_1_BU     = 1800;  // for HA(BU)
        private const int LEV_LEVEL_IC_1_WH     = 1800;  // for HA(WH)
        // 運転指示値
        private const int DRVOPE_ONOFF_OFF      = 0;
        /// <summary>
        /// The OFF values are sent by CancelIntakeTempMode before diagnosis and by
        /// IcFUDriveOperationStop at the end. The TEST values are sent by EachHeatTestRun,
        /// BuTestRun and WhTestRun. All of them go through
        /// DriveOperationOnOffTempDetectSettingFormat together with a delay value.
        /// </summary>
        private const int DRVOPE_ONOFF_OFF_INTERLOCK = 0; // ONOFFインターロックOFF時
        private const int DRVOPE_ONOFF_TEST     = 3;
        private const int DRVOPE_ONOFF_TEST_INTERLOCK = 1; // ONOFFインターロックON時
        /// <summary>
        /// DRVOPE_MODE_HEAT goes into SetDriveMode and DRVOPE_FAN_HIGH into SetFan, both formatted
        /// with DriveModeSettingFormat. They are sent only to IC and FU units.
        /// </summary>
        private const int DRVOPE_MODE_HEAT      = 7; // 暖房
        private const int DRVOPE_FAN_HIGH       = 7; // 強
        /// <summary>
        /// Sent only by BuTestRun, as the two arguments of SetTempSettingFormat.
        /// </summary>
        private const int DRVOPE_TEMP_BU        = 1792; // 0x0700 水温末端温度情報(BU)
        private const int DRVOPE_TEMP_DIFFERENTIAL = 255; // 0xFF 水温差異値設定

        // 診断閾値
        private const double SCJ_DENOMINATOR_ADJUSTMENT = 4.0; // SCJ算出の分母を調整する値[degC]
        /// <summary>
        /// A unit passes when its SCJ is at or below its threshold. The comparison is inclusive, so
        /// exactly 0.67 is OK.
        /// </summary>
        private const double SCJ_THRESH_ICFU    = 0.67; // ICFU正常側閾値
        private const double SCJ_THRESH_BU      = 0.67; // BU正常側閾値
        private const double SCJ_THRESH_WH      = 0.67; // WH正常側閾値
        #endregion

        #region 定数

        /// <summary>
        /// DoWorkイベントで呼び出す対象メソッドの型
        /// </summary>
        /// <param name="bw">The BackgroundWorker</param>
        private delegate void BCAutoDiagProc(BackgroundWorker bw);
        #endregion

        #region 列挙型

        /// <summary>診断結果判定</summary>
        private enum DiagnosisResult {
            /// <summary>OK</summary>
            OK = 0,
            /// <summary>NG</summary>
            NG,
            /// <summary>ゼロ除算エラー</summary>
            ZeroDivide,
        }
        #endregion

        #region フィールド
        /// <summary>
        /// Copied onto the worker thread's CurrentCulture and CurrentUICulture, so resource strings
        /// and number formats there follow the calling thread's culture.
        /// </summary>
        private CultureInfo _mainThreadCulture;
        private MainteToolNetLibrary _mtNetPack;
        private OperationMonitorLibrary _monitorLib;
        /// <summary>
        /// Communication log; the worker loop writes one line per dequeued event, together with the
        /// state it was dequeued in.
        /// </summary>
        private ILogOutput _comLog = LogManager.GetLogOutputInstance(LogType.Comm);

        /// <summary>
        /// Current row of the dispatch table. The constructor never sets it, so it starts at the
        /// enum's zero value, which indexes the first row. Only handlers running on the worker
        /// thread change it.
        /// </summary>
        private BCAutoDiagState _bcAutoDiagState;
        /// <summary>
        /// Static, so one lock is shared by every instance. It guards the event queue, which timer
        /// callbacks on thread-pool threads and callers of the public methods write while the
        /// worker thread reads.
        /// </summary>
        private static object _eventLock = new object();
        /// <summary>
        /// FIFO of pending events. The worker takes one per loop pass, so events are handled
        /// strictly in arrival order.
        /// </summary>
        private Queue<BCAutoDiagEvent> _bcAutoDiagEventQueue;

        /// <summary>
        /// 処理テーブル[現在の状態,発生したイベント]
        /// </summary>
        private BCAutoDiagProc[,] _bcAutoDiagProcTable;

        /// <summary>
        /// Diagnosis timers: all six are created stopped in the constructor, and ErrProc stops
        /// every one of them on cancel.
        /// </summary>
        private System.Timers.Timer _10minTimer;
        private System.Timers.Timer _15minTimer;
        private System.Timers.Timer _35minTimer;
        private System.Timers.Timer _progressTimer;
        /// <summary>
        /// Tick value taken from MnetCommon.GetTickTime when the heating test run starts;
        /// CalcDiagTimeRatio measures progress against it.
        /// </summary>
        private int _bcAutoDiagTickTime;
        private System.Timers.Timer _stopCheckTimer;
        /// <summary>
        /// Counts stop-check ticks from construction; no code resets it.
        /// </summary>
        private int _stopCheckTimerCount;
        private System.Timers.Timer _ocCtrlModeCheckTimer;
        /// <summary>
        /// Counts the skipped control-mode ticks up to TIMER_COUNT_THRESH_OCCTRLMODECHECK and then
        /// stays at that value.
        /// </summary>
        private int _ocCtrlModeCheckTimerCount;

        /// <summary>
        /// Set once the heating test-run commands have been sent. FinishProc sends stop commands
        /// only when it is true, so a cancel or stop timeout before that point sends none.
        /// </summary>
        private volatile bool _isDriveOperated;
        /// <summary>
        /// Set by ErrProc; it makes BCAutoDiagnosisThreadProc return null instead of results.
        /// </summary>
        private volatile bool _isCancelled;
        /// <summary>
        /// Set when units fail to reach Stop in time. SetDiagnosisResult then gives InterruptedOK
        /// or InterruptedNG instead of a measured verdict, and the returned result list carries the
        /// flag.
        /// </summary>
        private volatile bool _isInterrupt;
        /// <summary>
        /// Set only by FinishProc; it ends the worker loop.
        /// </summary>
        private volatile bool _isFinished;
        /// <summary>
        /// Raised by the 3-second progress timer and cleared by the worker after it reports.
        /// </summary>
        private volatile bool _canReportProgress;

        /// <summary>
        /// Diagnosis targets, one per qualifying OC unit, fixed at construction.
        /// </summary>
        private List<BCDiagTargetSeries> _seriesList;

        /// <summary>
        /// Failure flags indexed directly by unit address, so addresses must be below 256. They are
        /// only ever set to true and never cleared, so one failed command anywhere in the run can
        /// turn that unit's verdict into CommError.
        /// </summary>
        private bool[] _isCommError;
        /// <summary>
        /// Control-mode flags indexed by address minus 51, so valid addresses run from 51 to 100;
        /// address 51 maps to index 0.
        /// </summary>
        private bool[] _isOCOSCtrlModeError;

        /// <summary>
        /// Monitor display rows keyed by unit address, rebuilt from a fresh table by
        /// GetOCOSCtrlMode and SetDiagnosisResult. GetMonitorItemValue reads only this snapshot.
        /// </summary>
        private Dictionary<int, MonitorDispTbl[]> _dispDataDictionary;

        /// <summary>
        /// Rebuilt by each SetDiagnosisResult call and handed out by BCAutoDiagnosisThreadProc when
        /// the run was not cancelled.
        /// </summary>
        private List<BCAutoDiagResultModel> _bcAutoDiagResultList;

        /// <summary>
        /// Running value put into each test-run command; DriveOperatef resets it to 0, and each
        /// per-unit test-run method adds 1.
        /// </summary>
        private int _driveOperationDelay;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// BC自動診断クラス コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolNetLibrary</param>
        /// <param name="monitorLib">OperationMonitorLibrary</param>
        /// <param name="monitorTargetUnitList">監視対象アドレスリスト</param>
        /// <param name="mainThreadCulture">メインスレッドカルチャ情報</param>
        public BCAutoDiagnosis(MainteToolNetLibrary mtNetPack, OperationMonitorLibrary monitorLib, int[] monitorTargetUnitList, CultureInfo mainThreadCulture) {
            _mtNetPack = mtNetPack;
            _monitorLib = monitorLib;
            _mainThreadCulture = mainThreadCulture;

            // Targets are chosen once here, from the unit information as it stands now.
            // CanBCAutoDiagnotics only reports whether this list is non-empty.
            _seriesList = SelectBCDiagTargetUnits(monitorTargetUnitList);
            // This builds this instance's table with delegates bound to this instance.
            InitBCAutoDiagProcTable();
            _bcAutoDiagEventQueue = new Queue<BCAutoDiagEvent>();
            _isDriveOperated = false;
            _isCancelled = false;
            _isInterrupt = false;
            _isFinished = false;
            _isCommError = new bool[256];
            _isOCOSCtrlModeError = new bool[50];
            _canReportProgress = false;
            // 15分タイマー
            _15minTimer = new System.Timers.Timer();
            _15minTimer.Enabled = false;
            _15minTimer.Interval = TIMER_INT_15MIN;
            // With AutoReset false a timer fires once per Start, so each fixed-delay step produces
            // exactly one event.
            _15minTimer.AutoReset = false;
            _15minTimer.Elapsed += Timer15MinTick;
            // 35分タイマー
            _35minTimer = new System.Timers.Timer();
            _35minTimer.Enabled = false;
            _35minTimer.Interval = TIMER_INT_35MIN;
            _35minTimer.AutoReset = false;
            _35minTimer.Elapsed += Timer35MinTick;
            // タイマー進捗処理用
            _progressTimer = new System.Timers.Timer();
            _progressTimer.Enabled = false;
            _progressTimer.Interval = TIMER_INT_PROGRESS;
            // With AutoReset true, the progress, stop-check and control-mode timers keep firing
            // every interval until Stop is called.
            _progressTimer.AutoReset = true;
            _progressTimer.Elapsed += TimerProgressTick;
            // Stop確認用
            _stopCheckTimer = new System.Timers.Timer();
            _stopCheckTimer.Enabled = false;
            _stopCheckTimer.Interval = TIMER_INT_STOPCHECK;
            _stopCheckTimer.AutoReset = true;
            _stopCheckTimer.Elapsed += StopDetectTick;
            _stopCheckTimerCount = 0;
            // 制御モード確認用
            _ocCtrlModeCheckTimer = new System.Timers.Timer();
            _ocCtrlModeCheckTimer.Enabled = false;
            _ocCtrlModeCheckTimer.Interval = TIMER_INT_OCCTRLMODECHECK;
            _ocCtrlModeCheckTimer.AutoReset = true;
            _ocCtrlModeCheckTimer.Elapsed += OCCtrlModeChekTimerTick;
            _ocCtrlModeCheckTimerCount = 0;
            // 10分タイマー
            _10minTimer = new System.Timers.Timer();
            _10minTimer.Enabled = false;
            _10minTimer.Interval = TIMER_INT_10MIN;
            _10minTimer.AutoReset = false;
            _10minTimer.Elapsed += Timer10MinTick;
        }
        #endregion

        #region イベントハンドラ
        private void PauseOperationMonitor(object o, EventArgs a) {
            // Callback passed to every PauseMonitor call. It turns each completed pause into a
            // queued event that drives the next state.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e03_PauseOperationMonitor);
        }

        /// <summary>
        /// LEV/SV設定用15分タイマーの処理
        /// </summary>
        private void Timer15MinTick(object o, EventArgs a) {
            // Runs on a thread-pool thread like the other timer callbacks. It only enqueues; the
            // worker thread does the work.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e04_15minTimerTick);
        }

        /// <summary>
        /// LEV/SV設定用35分タイマーの処理
        /// </summary>
        private void Timer35MinTick(object o, EventArgs a) {
            SetBCAutoDiagEvent(BCAutoDiagEvent.e05_35minTimerTick);
        }

        /// <summary>
        /// 進捗レポート送信設定タイマーの処理
        /// </summary>
        private void TimerProgressTick(object o, EventArgs a) {
            // Only sets a flag, because ReportProgress is called from the worker loop and not from
            // this thread-pool callback.
            _canReportProgress = true;
        }

        /// <summary>
        /// 機器停止確認タイマーの処理
        /// </summary>
        private void StopDetectTick(object o, EventArgs a) {
            // Queued once a minute until StopDetectTickProc or ErrProc stops the timer.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e06_StopCheckTimerTick);
        }

        /// <summary>
        /// 制御モード確認タイマーの処理
        /// </summary>
        private void OCCtrlModeChekTimerTick(object o, EventArgs a) {
            // Queued once a minute from the start of the test run until ThirtyfiveMinProc or
            // ErrProc stops the timer.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e07_OCCtrlModeCheckTimerTick);
        }

        /// <summary>
        /// 10分タイマーの処理
        /// </summary>
        private void Timer10MinTick(object o, EventArgs a) {
            // Fires once, 10 minutes after the test run starts. In any state without a handler for
            // it, the event is consumed by EventNone.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e08_10minTimerTick);
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// BC自動診断開始可否の判断
        /// </summary>
        /// <returns>BC自動診断開始可否</returns>
        public bool CanBCAutoDiagnotics() {
            // True when the constructor found at least one target series; nothing is rechecked
            // here.
            bool canBCDiagEx = false;
            if (_seriesList.Count > 0) {
                canBCDiagEx = true;
            }
            return canBCDiagEx;
        }

        /// <summary>
        /// BC自動診断開始
        /// </summary>
        public void StartBCAutoDiagnosis() {
            // Only enqueues. Nothing happens until BCAutoDiagnosisThreadProc is running on a
            // BackgroundWorker and dequeues the event.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e01_Start);
        }

        /// <summary>
        /// BC自動診断キャンセル
        /// </summary>
        public void CancelBCAutoDiagnosis() {
            // Only enqueues. ErrProc handles the event in every row but the final one, whose slot
            // runs EventNone, so a cancel during shutdown has no effect.
            SetBCAutoDiagEvent(BCAutoDiagEvent.e02_UserCancel);
        }

        /// <summary>
        /// BC自動診断スレッド処理プロシージャ
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <returns>BC自動診断結果</returns>
        public BCAutoDiagResultListModel BCAutoDiagnosisThreadProc(object sender) {
            // The sender must be the BackgroundWorker running this method, otherwise the cast
            // throws; every handler reports progress through it.
            BackgroundWorker bw = (BackgroundWorker)sender;
            Thread.CurrentThread.CurrentCulture = _mainThreadCulture;
            Thread.CurrentThread.CurrentUICulture = _mainThreadCulture;
            // Message-only reports pass -1 as the percentage; steps after the test run starts pass
            // CalcDiagTimeRatio instead.
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_Start);

            // One event is handled per pass. With an empty queue GetBCAutoDiagEvent returns
            // e00_None, which the table maps to EventNone, and that handler sleeps 100 ms so the
            // loop does not spin.
            while (!_isFinished) {
                BCAutoDiagEvent ev = GetBCAutoDiagEvent();
                if (ev != BCAutoDiagEvent.e00_None) {
                    // Only real events are logged, so idle passes do not flood the communication
                    // log.
                    _comLog.OutputLog(string.Format(CultureInfo.CurrentCulture, BCAutoDiagStateAndEventOutputFormat, _bcAutoDiagState.ToString(), ev.ToString()));
                }
                // The state and event enums are cast straight to table indices. A handler may
                // change _bcAutoDiagState, and the new state applies from the next pass.
                _bcAutoDiagProcTable[(int)_bcAutoDiagState, (int)ev](bw);
                // Checked after every pass, so a percentage is reported at most once per progress
                // tick even when several events arrive.
                if (_canReportProgress) {
                    _canReportProgress = false;
                    bw.ReportProgress(CalcDiagTimeRatio(), "");
                }
            }

            // A cancelled run returns null. A finished or interrupted run returns the list built
            // by SetDiagnosisResult, and IsInterrupt tells the two apart.
            if (!_isCancelled) {
                BCAutoDiagResultListModel resultList = new BCAutoDiagResultListModel();
                resultList.ResultList = _bcAutoDiagResultList;
                resultList.IsInterrupt = _isInterrupt;
                return resultList;
            }
            return null;
        }

        /// <summary>
        /// BC自動診断結果ファイルへ出力
        /// </summary>
        /// <param name="filePath">出力先ファイルパス</param>
        /// <param name="resultList">診断結果一覧</param>
        public void SaveToBCAutoDiagResultFile(string filePath, List<BCAutoDiagResultModel> resultList) {
            // Overwrites any existing file (append is false) and writes in the encoding that
            // CultureResources names for the current culture. It writes a header line, then one
            // line per result.
            using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.GetEncoding(CultureResources.GetShiftJisName(CultureInfo.CurrentCulture)))) {
                sw.WriteLine(Properties.Resources.BCAutoDiagnosis_ResultFile_Header);
                foreach (BCAutoDiagResultModel resultModel in resultList) {
                    // The SCJ column is filled only for OK and NG; CommError, Impossible and both
                    // interrupted results get the culture's dash.
                    sw.WriteLine(string.Format(CultureInfo.CurrentCulture, BCAutoDiagResultFileOutPutFormat,
                        resultModel.OCAddress,
                        resultModel.BCBSAddress,
                        resultModel.BrunchNo,
                        resultModel.ICAddress,
                        EnumStringAttribute.GetString(resultModel.ICAttribute),
                        ((resultModel.Result == BCAutoDiagResult.OK) || (resultModel.Result == BCAutoDiagResult.NG)) ? string.Format(CultureInfo.CurrentCulture, ResultFileFormatDouble, resultModel.SubCoolJudgement) : CultureResources.GetDash(CultureInfo.CurrentCulture),
                        GetBCAutoDiagResultString(resultModel.Result)
                    ));
                }
            }
        }

        /// <summary>
        /// BC自動診断結果文字列の取得
        /// </summary>
        /// <param name="resultValue">BC自動診断結果の値</param>
        /// <returns>BC自動診断結果文字列</returns>
        public static string GetBCAutoDiagResultString(BCAutoDiagResult resultValue) {
            // Any value not listed falls through to the empty string.
            string result = "";
            switch (resultValue) {
            case BCAutoDiagResult.OK:
                result = Properties.Resources.BCAutoDiagnosis_Result_OK;
                break;
            case BCAutoDiagResult.NG:
                result = Properties.Resources.BCAutoDiagnosis_Result_NG;
                break;
            case BCAutoDiagResult.CommError:
                result = Properties.Resources.BCAutoDiagnosis_Result_CommError;
                break;
            case BCAutoDiagResult.Impossible:
                result = Properties.Resources.BCAutoDiagnosis_Result_Impossible;
                break;
            case BCAutoDiagResult.InterruptedOK:
                result = Properties.Resources.BCAutoDiagnosis_Result_InterruptedOK;
                break;
            case BCAutoDiagResult.InterruptedNG:
                result = Properties.Resources.BCAutoDiagnosis_Result_InterruptedNG;
                break;
            }
            return result;
        }
        #endregion

        #region 非公開メソッド

        /// <summary>
        /// BCAutoDiagEvent取得
        /// </summary>
        /// <returns>発生イベント</returns>
        private BCAutoDiagEvent GetBCAutoDiagEvent() {
            BCAutoDiagEvent evBCDiagEx = BCAutoDiagEvent.e00_None;
            // Dequeues under the shared lock so a timer thread cannot enqueue while the queue is
            // read. An empty queue yields e00_None rather than blocking.
            lock (_eventLock) {
                if (_bcAutoDiagEventQueue.Count > 0) {
                    evBCDiagEx = _bcAutoDiagEventQueue.Dequeue();
                }
            }
            return evBCDiagEx;
        }

        /// <summary>
        /// BC自動診断イベント設定
        /// </summary>
        /// <param name="ev">設定するイベント</param>
        private void SetBCAutoDiagEvent(BCAutoDiagEvent ev) {
            // Called from timer threads, from the pause callback and from the public methods. The
            // lock keeps the Queue, which is not thread-safe, consistent.
            lock (_eventLock) {
                _bcAutoDiagEventQueue.Enqueue(ev);
            }
        }

        /// <summary>
        /// BC自動診断対象シリーズの抽出
        /// </summary>
        /// <param name="monitorTargetUnitList">監視対象アドレスリスト</param>
        /// <returns>BC自動診断対象シリーズ一覧</returns>
        private List<BCDiagTargetSeries> SelectBCDiagTargetUnits(int[] monitorTargetUnitList) {
            // Builds targets in two passes. The first pass collects the monitored units whose
            // attribute is OC. The second pass builds a connected series for each of them of kisyu
            // KIS_5HP_H or KIS_8HP_H. A series is kept only if its BC/BS kisyus are known, it has
            // at least one IC-list unit, and all its members are monitored. A repeated OC address
            // in the input gives a repeated series.
            List<BCDiagTargetSeries> result = new List<BCDiagTargetSeries>();
            // 全台室外機を抽出する
            List<Units> ecBcList = new List<Units>();
            for (int i = 0; i < monitorTargetUnitList.Length; i++) {
                // The first pass reads attributes from _mtNetPack.UnitAttributeInfo, while the
                // series walk reads them from _unitInfoManager.UnitAttributeInfo.
                if (_mtNetPack.UnitAttributeInfo[monitorTargetUnitList[i]].AttributeCode == (int)AttributeCodes.OC) {
                    UnitAttribute bcAttr = _mtNetPack.UnitAttributeInfo[monitorTargetUnitList[i]];
                    ecBcList.Add(new Units(bcAttr.Address, bcAttr.AttributeCode));
                }
            }

            foreach (Units ecBC in ecBcList) {
                UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[ecBC.Address];
                if ((bcAttr.KisyuCode == (int)Kisyus.KIS_5HP_H) || (bcAttr.KisyuCode == (int)Kisyus.KIS_8HP_H)) {
                    BCDiagTargetSeries unitsEx = GetBCDiagTargetSeries(ecBC);
                    // All three checks must pass. A series with an unknown BC/BS kisyu, no IC-list
                    // unit, or any member outside the monitored list is dropped.
                    if (ExistBCBS(unitsEx) && ExistIC(unitsEx) && ExistMonitoringTarget(unitsEx, monitorTargetUnitList)) {
                        result.Add(unitsEx);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// BC自動診断対象シリーズオブジェクトの作成
        /// </summary>
        /// <param name="bcUnit">対象室外機</param>
        /// <returns>BC自動診断対象シリーズオブジェクト</returns>
        private BCDiagTargetSeries GetBCDiagTargetSeries(Units bcUnit) {
            // Breadth-first walk over ConnectInfo, starting from bcUnit. reqHistoryList collects
            // the series members and reqQueue the units still to visit. A unit is enqueued only if
            // it is in neither list, so no unit waits in the queue twice at once. After the walk,
            // the monitorable members are sorted into OCList, BCList and ICList by attribute.
            List<Units> reqHistoryList = new List<Units>();
            Queue<Units> reqQueue = new Queue<Units>();
            BCDiagTargetSeries unitsEx = new BCDiagTargetSeries(bcUnit.Address);
            reqQueue.Enqueue(bcUnit);
            do {
                Units reqUnit = reqQueue.Dequeue();
                UnitAttribute unitAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[reqUnit.Address];
                // A unit whose attribute object is UnitAttributeNONE becomes a member without
                // being expanded; the classification step later keeps only monitorable members.
                if (!(unitAttr is UnitAttributeNONE)) {
                    switch (reqUnit.AttributeCode) {
                    case (int)AttributeCodes.OC:
                        // Only the starting OC is recorded and expanded. Any other OC the walk
                        // reaches is neither recorded nor expanded, so that OC's own connections
                        // are not followed.
                        if (reqUnit.Equals(bcUnit)) {
                            if (!reqHistoryList.Contains(reqUnit)) {
                                reqHistoryList.Add(reqUnit);
                            }
                            foreach (Units tempReq in unitAttr.ConnectInfo) {
                                if ((!reqHistoryList.Contains(tempReq)) && (!reqQueue.Contains(tempReq))) {
                                    reqQueue.Enqueue(tempReq);
                                }
                            }
                        }
                        break;
                    case (int)AttributeCodes.IC:
                    case (int)AttributeCodes.BC:
                    case (int)AttributeCodes.OS:
                    case (int)AttributeCodes.BS:
                    case (int)AttributeCodes.WH:
                    case (int)AttributeCodes.BU:
                        // A unit of these types joins the series only if its ConnectInfo lists
                        // bcUnit directly. Its neighbours are queued either way, so the walk can
                        // pass through units that are not members.
                        foreach (Units connectUnit in unitAttr.ConnectInfo) {
                            if (connectUnit.Equals(bcUnit)) {
                                if (!reqHistoryList.Contains(reqUnit)) {
                                    reqHistoryList.Add(reqUnit);
                                }
                                break;
                            }
                        }
                        foreach (Units tempReq in unitAttr.ConnectInfo) {
                            if ((!reqHistoryList.Contains(tempReq)) && (!reqQueue.Contains(tempReq))) {
                                reqQueue.Enqueue(tempReq);
                            }
                        }
                        break;
                    case (int)AttributeCodes.FU:
                        // 接続先の室内機が対象室外機に接続されていれば、自身と接続先を対象にする
                        foreach (Units preSib in unitAttr.ConnectInfo) {
                            // An FU joins only through a neighbour of type IC, BU or WH that
                            // connects directly to bcUnit, and that neighbour joins with it. The
                            // FU's own neighbours are never queued.
                            if ((preSib.AttributeCode == (int)AttributeCodes.IC) || (preSib.AttributeCode == (int)AttributeCodes.BU) || (preSib.AttributeCode == (int)AttributeCodes.WH)) {
                                foreach (Units preSibPF in _mtNetPack._unitInfoManager.UnitAttributeInfo[preSib.Address].ConnectInfo) {
                                    if (preSibPF.Equals(bcUnit)) {
                                        if (!reqHistoryList.Contains(reqUnit)) {
                                            reqHistoryList.Add(reqUnit);
                                        }
                                        if (!reqHistoryList.Contains(preSib)) {
                                            reqHistoryList.Add(preSib);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        // Any other attribute code joins the series without being expanded.
                        if (!reqHistoryList.Contains(reqUnit)) {
                            reqHistoryList.Add(reqUnit);
                        }
                        break;
                    }
                } else {
                    if (!reqHistoryList.Contains(reqUnit)) {
                        reqHistoryList.Add(reqUnit);
                    }
                }
            } while (reqQueue.Count > 0);
            // Only units whose IUnitEnables.CanStatusMonitor() is true are sorted. OC and OS go to
            // OCList, BC and BS to BCList, and IC, FU, WH and BU to ICList; any other type is
            // dropped.
            foreach (Units add in reqHistoryList) {
                UnitAttribute attr = _mtNetPack.UnitAttributeInfo[add.Address];
                AttributeCodes report = (AttributeCodes)attr.AttributeCode;
                if (attr.IUnitEnables.CanStatusMonitor()) {
                    switch (report) {
                    case AttributeCodes.OC:
                    case AttributeCodes.OS:
                        unitsEx.OCList.Add(add);
                        break;
                    case AttributeCodes.BC:
                        unitsEx.BCList.Add(add);
                        // When several BC units are members, SystemBCAddress ends up as the last
                        // one in walk order. Its PT1 value feeds every SCJ in the series.
                        unitsEx.SystemBCAddress = add.Address;
                        break;
                    case AttributeCodes.BS:
                        unitsEx.BCList.Add(add);
                        break;
                    case AttributeCodes.IC:
                    case AttributeCodes.FU:
                    case AttributeCodes.WH:
                    case AttributeCodes.BU:
                        unitsEx.ICList.Add(add);
                        break;
                    default:
                        break;
                    }
                }
            }
            return unitsEx;
        }

        /// <summary>
        /// BC-BS自動診断対象機種の判断
        /// </summary>
        /// <param name="bcDiagExUnits">BC自動診断対象シリーズオブジェクト</param>
        /// <returns>BC-BS自動診断対象機種</returns>
        private bool ExistBCBS(BCDiagTargetSeries bcDiagExUnits) {
            // True only when BCList is non-empty and every entry maps to a known BCBSKisyu; a
            // single Unknown entry rejects the whole series.
            bool existBCBS = true;
            if (bcDiagExUnits.BCList.Count > 0) {
                foreach (Units unit in bcDiagExUnits.BCList) {
                    if (GetBCBSKisyus(unit.Address) == BCBSKisyu.Unknown) {
                        existBCBS = false;
                        break;
                    }
                }
            } else {
                existBCBS = false;
            }

            return existBCBS;
        }

        /// <summary>
        /// BC-BS自動診断対象機種の判断(個別)
        /// </summary>
        /// <param name="bcbsAddr">対象のBC-BSアドレス</param>
        /// <returns>BC自動診断対象機種</returns>
        private BCBSKisyu GetBCBSKisyus(int bcbsAddr) {
            // Maps attribute, kisyu and type codes to a BCBSKisyu. BC with KIS_4HP gives GA or HA,
            // BC with KIS_EC gives G, and BS with KIS_5HP gives GB or HB, each only for its listed
            // type code. Every other combination, including any other attribute code, stays
            // Unknown.
            BCBSKisyu bcbsKisyus = BCBSKisyu.Unknown;
            UnitAttribute bcbsAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcbsAddr];

            switch (bcbsAttr.AttributeCode) {
            case (int)AttributeCodes.BC:
                if (bcbsAttr.KisyuCode == (int)Kisyus.KIS_4HP) {
                    if (bcbsAttr.TypeCode == (int)TypeCodes.TYP_4HP_GA) {
                        bcbsKisyus = BCBSKisyu.GA;
                    } else if (bcbsAttr.TypeCode == (int)TypeCodes.TYP_4HP_HA_60m) {
                        bcbsKisyus = BCBSKisyu.HA;
                    }
                } else if (bcbsAttr.KisyuCode == (int)Kisyus.KIS_EC) {
                    if (bcbsAttr.TypeCode == (int)TypeCodes.TYP_EC_G_140m) {
                        bcbsKisyus = BCBSKisyu.G;
                    }
                }
                break;
            case (int)AttributeCodes.BS:
                if (bcbsAttr.KisyuCode == (int)Kisyus.KIS_5HP) {
                    if (bcbsAttr.TypeCode == (int)TypeCodes.TYP_5HP_HB_GB_120m) {
                        bcbsKisyus = BCBSKisyu.GB;
                    } else if (bcbsAttr.TypeCode == (int)TypeCodes.TYP_5HP_HB_HB_150m) {
                        bcbsKisyus = BCBSKisyu.HB;
                    }
                }
                break;
            }

            return bcbsKisyus;
        }

        /// <summary>
        /// ICの存在判定
        /// </summary>
        /// <param name="bcDiagExUnits">BC自動診断対象シリーズオブジェクト</param>
        /// <returns>ICが存在する場合真</returns>
        private bool ExistIC(BCDiagTargetSeries bcDiagExUnits) {
            bool existIC = true;
            // An empty ICList leaves nothing to diagnose, so the series is rejected.
            if (bcDiagExUnits.ICList.Count <= 0) {
                existIC = false;
            }

            return existIC;
        }

        /// <summary>
        /// 監視対象機器のみで構成されているか
        /// </summary>
        /// <param name="bcDiagExUnits">BC自動診断対象シリーズオブジェクト</param>
        /// <param name="monitorUnitList">監視対象ユニット</param>
        /// <returns>監視対象機器のみで構成されている場合真</returns>
        private bool ExistMonitoringTarget(BCDiagTargetSeries bcDiagExUnits, int[] monitorUnitList) {
            bool existMonitoringTarget = true;
            // Every address in the series' UnitList must be among the monitored addresses. One
            // missing address rejects the series; an empty UnitList passes.
            List<int> temp = new List<int>(monitorUnitList);
            foreach (Units unit in bcDiagExUnits.UnitList) {
                if (!temp.Contains(unit.Address)) {
                    existMonitoringTarget = false;
                    break;
                }
            }
            return existMonitoringTarget;
        }

        /// <summary>
        /// 室外機の制御モード取得
        /// </summary>
        /// <returns>室外機アドレスごとの制御モード</returns>
        private Dictionary<int, OutdoorUnitCtrlMode> GetOCOSCtrlMode() {
            Dictionary<int, OutdoorUnitCtrlMode> OCOSCtrlMode = new Dictionary<int, OutdoorUnitCtrlMode>();

            // Takes a fresh display table and, as a side effect, rebuilds _dispDataDictionary by
            // pairing row i with _monitorLib.UnitAddress[i]. Addresses beyond the table's row
            // count are left out, so their values read back as null.
            MonitorDispTbl[][] monDispTbl = _monitorLib.GetMonitorDispTbl(true);
            _dispDataDictionary = new Dictionary<int, MonitorDispTbl[]>();
            for (int i = 0; i < _monitorLib.UnitAddress.Length; i++) {
                if (i < monDispTbl.GetLength(0)) {
                    _dispDataDictionary[_monitorLib.UnitAddress[i]] = monDispTbl[i];
                }
            }
            // Dictionary.Add throws on a repeated key, so an OC-list address must not appear in
            // more than one series or twice in one OCList.
            foreach (BCDiagTargetSeries existUnit in _seriesList) {
                foreach (Units unit in existUnit.OCList) {
                    string ctrlModeString = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_OC_CtrlMode, unit.Address);
                    // Compares the value with localized resource strings. Text that matches none
                    // of the four known modes becomes Any, while a missing or empty value is
                    // treated as Error.
                    if ((ctrlModeString != null) && (ctrlModeString.Length > 0)) {
                        if (ctrlModeString == Properties.Resources.BCAutoDiagnosis_MonData_OC_CtrlMode_Stop) {
                            OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.Stop);
                        } else if (ctrlModeString == Properties.Resources.BCAutoDiagnosis_MonData_OC_CtrlMode_Error) {
                            OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.Error);
                        } else if (ctrlModeString == Properties.Resources.BCAutoDiagnosis_MonData_OC_CtrlMode_Defrost) {
                            OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.Defrost);
                        } else if (ctrlModeString == Properties.Resources.BCAutoDiagnosis_MonData_OC_CtrlMode_ThermoOff) {
                            OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.ThermoOff);
                        } else {
                            OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.Any);
                        }
                    } else {
                        // モニタ値が取れない場合はエラー
                        OCOSCtrlMode.Add(unit.Address, OutdoorUnitCtrlMode.Error);
                    }
                }
            }

            return OCOSCtrlMode;
        }

        /// <summary>
        /// 全台停止かの判断
        /// </summary>
        /// <param name="OCOSCtrlMode">室外機制御モードのディクショナリ</param>
        /// <returns>全台停止の場合真</returns>
        private bool CheckOCOSCtrlMode(Dictionary<int, OutdoorUnitCtrlMode> OCOSCtrlMode) {
            // 制御モードが停止かを確認する
            bool ret = true;
            // Used by the pre-diagnosis stop check. It returns true only if every entry is Stop,
            // which includes an empty dictionary. It does not stop early and rewrites every unit's
            // flag, clearing it for Stop units. A successful check therefore starts the diagnosis
            // with all flags cleared, and a timed-out check leaves the non-stopped units flagged
            // for the interrupted verdict.
            foreach (KeyValuePair<int, OutdoorUnitCtrlMode> ctrlMode in OCOSCtrlMode) {
                if (ctrlMode.Value != OutdoorUnitCtrlMode.Stop) {
                    ret = false;
                    _isOCOSCtrlModeError[ctrlMode.Key - 51] = true;
                } else {
                    _isOCOSCtrlModeError[ctrlMode.Key - 51] = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 診断中の全台制御モードチェック
        /// </summary>
        /// <param name="OCOSCtrlMode">室外機制御モードのディクショナリ</param>
        private void CheckOCOSCtrlModeEntiry(Dictionary<int, OutdoorUnitCtrlMode> OCOSCtrlMode) {
            // Used during the test run. Flags are only set here and never cleared, so one bad
            // sample marks the unit for the rest of the run. Stop, Error and Defrost flag the
            // single unit. ThermoOff flags units only when every OC-list unit of the same series
            // reports ThermoOff at once. Example: with two OC-list units, ThermoOff plus Any
            // leaves both unflagged, while two ThermoOff flag both.
            foreach (BCDiagTargetSeries existUnit in _seriesList) {
                bool isAllThermoOff = true;
                foreach (Units unit in existUnit.OCList) {
                    // The indexer throws for a missing address. GetOCOSCtrlMode adds every OC-list
                    // address of every series, so a dictionary it builds always holds them.
                    OutdoorUnitCtrlMode nowCtrlMode = OCOSCtrlMode[unit.Address];
                    // 制御モードが停止、エラー、デフロスト中だったら記録しておく
                    if (nowCtrlMode == OutdoorUnitCtrlMode.Stop || nowCtrlMode == OutdoorUnitCtrlMode.Error || nowCtrlMode == OutdoorUnitCtrlMode.Defrost) {
                        _isOCOSCtrlModeError[unit.Address - 51] = true;
                    }
                    isAllThermoOff &= nowCtrlMode == OutdoorUnitCtrlMode.ThermoOff;
                }
                // 同一系統の全室外機の制御モードがサーモOFFだったら記録しておく
                if (isAllThermoOff) {
                    foreach (Units unit in existUnit.OCList) {
                        _isOCOSCtrlModeError[unit.Address - 51] = true;
                    }
                }
            }
        }

        /// <summary>
        /// 診断中の制御モードエラーチェック
        /// </summary>
        /// <param name="bcDiagExAddrs">対象機器</param>
        /// <returns>制御モードエラーフラグ</returns>
        private bool CheckOCOSCtrlModeEntiry(BCDiagTargetSeries bcDiagExAddrs) {
            // True if any OC-list unit of the series carries a control-mode flag.
            // SetDiagnosisResult uses this to mark every IC-list unit of that series Impossible or
            // InterruptedNG.
            bool result = false;
            foreach (Units unit in bcDiagExAddrs.OCList) {
                if (_isOCOSCtrlModeError[unit.Address - 51]) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 運転停止(診断前)
        /// </summary>
        private void CancelIntakeTempMode() {
            // Sends an OFF drive operation with delay 0 and interlock OFF to each IC-list unit,
            // one MultiPolling call per unit. A missing or rejected response flags that unit's
            // address in _isCommError, and sending continues with the next unit.
            int delay = 0;
            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                foreach (Units unit in bcDiagUnits.ICList) {
                    if ((unit.AttributeCode == (int)AttributeCodes.IC) || (unit.AttributeCode == (int)AttributeCodes.FU) || (unit.AttributeCode == (int)AttributeCodes.WH) || (unit.AttributeCode == (int)AttributeCodes.BU)) {
                        CommandSet cmds, resCmdSet;
                        bool result;
                        cmds = new CommandSet();
                        cmds.Add(MnetCommandsGenerator.SetDriveOpe(unit.Address, string.Format(CultureInfo.CurrentCulture, DriveOperationOnOffTempDetectSettingFormat, DRVOPE_ONOFF_OFF, delay, DRVOPE_ONOFF_OFF_INTERLOCK)));
                        // 通信実行
                        resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
                        result = true;
                        // Results are read by the position each command was added at. An empty
                        // ResponseCommands counts as a failure, the same as a rejected response.
                        if (resCmdSet[0].ResponseCommands.Count > 0) {
                            result &= MnetCommandsAnalyzer.DriveOperationSettingRes(resCmdSet[0].ResponseCommands[0]);
                        } else {
                            result = false;
                        }
                        if (!result) {
                            _isCommError[unit.Address] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 暖房テスト運転
        /// </summary>
        private void DriveOperatef() {
            // Starts the heating test run on every IC-list unit of every series, choosing the
            // command set by attribute. The delay written into each command counts up across all
            // series: with three units the commands carry 0, 1 and 2.
            _driveOperationDelay = 0;
            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                foreach (Units unit in bcDiagUnits.ICList) {
                    switch (unit.AttributeCode) {
                    case (int)AttributeCodes.IC:
                    case (int)AttributeCodes.FU:
                        EachHeatTestRun(unit.Address);
                        break;
                    case (int)AttributeCodes.BU:
                        BuTestRun(unit.Address);
                        break;
                    case (int)AttributeCodes.WH:
                        WhTestRun(unit.Address);
                        break;
                    default:
                        // 自動診断対象はICFU、BU、WHのみなのでここに来ない。
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 暖房テスト運転(ICFU)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void EachHeatTestRun(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.SetDriveMode(unitAddr, string.Format(CultureInfo.CurrentCulture, DriveModeSettingFormat, DRVOPE_MODE_HEAT)));
            // IC and FU units get three commands in one batch: heating mode, test-run drive
            // operation and high fan. The checks read the responses at positions 0, 1 and 2 in
            // that order.
            cmds.Add(MnetCommandsGenerator.SetDriveOpe(unitAddr, string.Format(CultureInfo.CurrentCulture, DriveOperationOnOffTempDetectSettingFormat, DRVOPE_ONOFF_TEST, _driveOperationDelay, DRVOPE_ONOFF_TEST_INTERLOCK)));
            cmds.Add(MnetCommandsGenerator.SetFan(unitAddr, string.Format(CultureInfo.CurrentCulture, DriveModeSettingFormat, DRVOPE_FAN_HIGH)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.DriveModeSettingRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[1].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.DriveOperationSettingRes(resCmdSet[1].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[2].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.FanSettingRes(resCmdSet[2].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
            // Incremented whether or not the commands succeeded, so a failed unit still uses up
            // its delay value.
            _driveOperationDelay++;
        }
        /// <summary>
        /// 暖房テスト運転(BU)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void BuTestRun(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.SetDriveOpe(unitAddr, string.Format(CultureInfo.CurrentCulture, DriveOperationOnOffTempDetectSettingFormat, DRVOPE_ONOFF_TEST, _driveOperationDelay, DRVOPE_ONOFF_TEST_INTERLOCK)));
            // BU units get the test-run drive operation plus a temperature setting; no mode or fan
            // command is sent to them.
            cmds.Add(MnetCommandsGenerator.SetTempSetting(unitAddr, string.Format(CultureInfo.CurrentCulture, SetTempSettingFormat, DRVOPE_TEMP_BU, DRVOPE_TEMP_DIFFERENTIAL)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.DriveOperationSettingRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[1].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.SetTempSettingRes(resCmdSet[1].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
            _driveOperationDelay++;
        }
        /// <summary>
        /// 暖房テスト運転(WH)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void WhTestRun(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            // WH units get only the test-run drive operation.
            cmds.Add(MnetCommandsGenerator.SetDriveOpe(unitAddr, string.Format(CultureInfo.CurrentCulture, DriveOperationOnOffTempDetectSettingFormat, DRVOPE_ONOFF_TEST, _driveOperationDelay, DRVOPE_ONOFF_TEST_INTERLOCK)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.DriveOperationSettingRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
            _driveOperationDelay++;
        }

        /// <summary>
        /// LEV設定 No1
        /// </summary>
        private void SetLev1() {
            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                foreach (Units unit in bcDiagUnits.BCList) {
                    // For each BC or BS member, the kisyu picks the LEV/SV command set. An Unknown
                    // kisyu sends nothing and leaves result true, so no error is flagged for it;
                    // ExistBCBS keeps such series out of the target list.
                    if ((int)unit.AttributeCode == (int)AttributeCodes.BC || (int)unit.AttributeCode == (int)AttributeCodes.BS) {
                        BCBSKisyu bcbsKisyus = GetBCBSKisyus(unit.Address);
                        bool result = true;
                        switch (bcbsKisyus) {
                        case BCBSKisyu.G:
                            result = GSet(unit.Address);
                            break;
                        case BCBSKisyu.GA:
                            result = GASet(unit.Address);
                            break;
                        case BCBSKisyu.GB:
                            result = GBSet(unit.Address);
                            break;
                        case BCBSKisyu.HA:
                            result = HASet(unit.Address);
                            break;
                        case BCBSKisyu.HB:
                            result = HBSet(unit.Address);
                            break;
                        default:
                            break;
                        }
                        if (!result) {
                            _isCommError[unit.Address] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// G機のLEV設定
        /// </summary>
        /// <param name="bcAddr">LEV設定対象BCアドレス</param>
        private bool GSet(int bcAddr) {
            UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcAddr];

            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            // Each Set method batches its commands in one MultiPolling call. It returns true only
            // if every response is present and accepted, and the caller records a failure in
            // _isCommError.
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_1, LEV_LEVEL_BC_1, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_3, LEV_LEVEL_BC_3, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcSvSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCSvmSettingFormat, bcAttr.KisyuCode, LEV_SVM_FIX, LEV_SVM_G_FLAG, LEV_SVM_G_VALUE)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[1].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[1].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[2].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(resCmdSet[2].ResponseCommands[0]);
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// GA機のLEV設定
        /// </summary>
        /// <param name="bcAddr">LEV設定対象BCアドレス</param>
        private bool GASet(int bcAddr) {
            UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcAddr];

            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_1, LEV_LEVEL_BC_1, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_2, LEV_LEVEL_BC_2, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_3, LEV_LEVEL_BC_3, LEV_LEVEL_BC_FIX)));
            // GASet and HASet send the same three valve commands and differ only in the SV flag
            // and value pair.
            cmds.Add(MnetCommandsGenerator.BcSvSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCSvmSettingFormat, bcAttr.KisyuCode, LEV_SVM_FIX, LEV_SVM_GA_FLAG, LEV_SVM_GA_VALUE)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[1].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[1].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[2].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[2].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[3].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(resCmdSet[3].ResponseCommands[0]);
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// GB機のLEV設定
        /// </summary>
        /// <param name="bcAddr">LEV設定対象BCアドレス</param>
        private bool GBSet(int bcAddr) {
            UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcAddr];

            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            // GB and HB units get a single valve-3 command and no SV command.
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_3, LEV_LEVEL_BC_3, LEV_LEVEL_BC_FIX)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// HA機のLEV設定
        /// </summary>
        /// <param name="bcAddr">LEV設定対象BCアドレス</param>
        private bool HASet(int bcAddr) {
            UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcAddr];

            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_1, LEV_LEVEL_BC_1, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_2, LEV_LEVEL_BC_2, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_3, LEV_LEVEL_BC_3, LEV_LEVEL_BC_FIX)));
            cmds.Add(MnetCommandsGenerator.BcSvSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCSvmSettingFormat, bcAttr.KisyuCode, LEV_SVM_FIX, LEV_SVM_HA_FLAG, LEV_SVM_HA_VALUE)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[1].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[1].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[2].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[2].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (resCmdSet[3].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(resCmdSet[3].ResponseCommands[0]);
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// HB機のLEV設定
        /// </summary>
        /// <param name="bcAddr">LEV設定対象アドレス</param>
        private bool HBSet(int bcAddr) {
            UnitAttribute bcAttr = _mtNetPack._unitInfoManager.UnitAttributeInfo[bcAddr];

            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.BcLevSet(bcAddr, string.Format(CultureInfo.CurrentCulture, BCLevSettingFormat, LEV_VALVE_BC_3, LEV_LEVEL_BC_3, LEV_LEVEL_BC_FIX)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.BcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// LEV設定 No2
        /// </summary>
        private void SetLev2() {
            // Sends the IC-side valve setting to every IC-list unit. Unlike in SetLev1, each
            // per-unit method flags its own failure.
            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                foreach (Units unit in bcDiagUnits.ICList) {
                    switch (unit.AttributeCode) {
                    case (int)AttributeCodes.IC:
                    case (int)AttributeCodes.FU:
                        EachLevSet(unit.Address);
                        break;
                    case (int)AttributeCodes.BU:
                        BuLevSet(unit.Address);
                        break;
                    case (int)AttributeCodes.WH:
                        WhLevSet(unit.Address);
                        break;
                    default:
                        // 自動診断対象はICFU、BU、WHのみなのでここに来ない。
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// LEV設定(ICFU)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void EachLevSet(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            // One valve command per unit; a missing or rejected response sets this unit's
            // _isCommError flag.
            cmds.Add(MnetCommandsGenerator.SetICLev(unitAddr, string.Format(CultureInfo.CurrentCulture, ICLevSettingFormat, LEV_VALVE_IC_1, LEV_LEVEL_IC_1)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.IcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
        }
        /// <summary>
        /// LEV設定(BU)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void BuLevSet(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.SetICLev(unitAddr, string.Format(CultureInfo.CurrentCulture, ICLevSettingFormat, LEV_VALVE_IC_1, LEV_LEVEL_IC_1_BU)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.IcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
        }
        /// <summary>
        /// LEV設定(WH)
        /// </summary>
        /// <param name="unitAddr"></param>
        private void WhLevSet(int unitAddr) {
            CommandSet cmds, resCmdSet;
            bool result;
            cmds = new CommandSet();
            cmds.Add(MnetCommandsGenerator.SetICLev(unitAddr, string.Format(CultureInfo.CurrentCulture, ICLevSettingFormat, LEV_VALVE_IC_1, LEV_LEVEL_IC_1_WH)));
            // 通信実行
            resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
            result = true;
            if (resCmdSet[0].ResponseCommands.Count > 0) {
                result &= MnetCommandsAnalyzer.IcLevControlRes(resCmdSet[0].ResponseCommands[0]);
            } else {
                result = false;
            }
            if (!result) {
                _isCommError[unitAddr] = true;
            }
        }

        /// <summary>
        /// 暖房テスト運転停止
        /// </summary>
        private void IcFUDriveOperationStop() {
            // Ends the heating test run with the same OFF command as CancelIntakeTempMode.
            // FinishProc calls it only when test-run commands were sent.
            int delay = 0;
            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                foreach (Units unit in bcDiagUnits.ICList) {
                    if ((unit.AttributeCode == (int)AttributeCodes.IC) || (unit.AttributeCode == (int)AttributeCodes.FU) || (unit.AttributeCode == (int)AttributeCodes.WH) || (unit.AttributeCode == (int)AttributeCodes.BU)) {
                        CommandSet cmds, resCmdSet;
                        bool result;
                        cmds = new CommandSet();
                        cmds.Add(MnetCommandsGenerator.SetDriveOpe(unit.Address, string.Format(CultureInfo.CurrentCulture, DriveOperationOnOffTempDetectSettingFormat, DRVOPE_ONOFF_OFF, delay, DRVOPE_ONOFF_OFF_INTERLOCK)));
                        // 通信実行
                        resCmdSet = _mtNetPack.MonManager.MultiPolling(cmds);
                        result = true;
                        if (resCmdSet[0].ResponseCommands.Count > 0) {
                            result &= MnetCommandsAnalyzer.DriveOperationSettingRes(resCmdSet[0].ResponseCommands[0]);
                        } else {
                            result = false;
                        }
                        if (!result) {
                            _isCommError[unit.Address] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 診断値取得
        /// </summary>
        private void SetDiagnosisResult() {
            // Starts a new result list, then refreshes the display snapshot so every value read
            // after this comes from one fresh table.
            _bcAutoDiagResultList = new List<BCAutoDiagResultModel>();
            MonitorDispTbl[][] monDispTbl = _monitorLib.GetMonitorDispTbl(true);
            _dispDataDictionary = new Dictionary<int, MonitorDispTbl[]>();
            // Same index pairing as in GetOCOSCtrlMode: row i belongs to UnitAddress[i], and rows
            // beyond the table are skipped.
            for (int i = 0; i < _monitorLib.UnitAddress.Length; i++) {
                if (i < monDispTbl.GetLength(0)) {
                    _dispDataDictionary[_monitorLib.UnitAddress[i]] = monDispTbl[i];
                }
            }

            foreach (BCDiagTargetSeries bcDiagUnits in _seriesList) {
                double PT1 = 0.0;
                // PT1 comes from the series' SystemBCAddress. A missing value flags that BC
                // address and leaves PT1 at 0, which still feeds every SCJ calculation of the
                // series.
                string bcPT1 = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_BC_PT1, bcDiagUnits.SystemBCAddress);
                if ((bcPT1 != null) && (bcPT1.Length > 0)) {
                    // Conversion.Val reads the leading numeric part of the text, so a number
                    // followed by other text parses to that number, and text that does not start
                    // with a number gives 0.
                    PT1 = Microsoft.VisualBasic.Conversion.Val(bcPT1);
                } else {
                    _isCommError[bcDiagUnits.SystemBCAddress] = true;
                }

                foreach (Units unit in bcDiagUnits.ICList) {
                    DiagnosisResult result;
                    double checkSubCool = double.MaxValue; // 読込時異常の場合は数値を大きくして判定不能にする
                    switch (unit.AttributeCode) {
                    case (int)AttributeCodes.IC:
                    case (int)AttributeCodes.FU:
                        result = GetResultEachICFU(unit.Address, PT1, out checkSubCool);
                        break;
                    case (int)AttributeCodes.BU:
                        result = GetResultBU(unit.Address, PT1, out checkSubCool);
                        break;
                    case (int)AttributeCodes.WH:
                        result = GetResultWH(unit.Address, PT1, out checkSubCool);
                        break;
                    default:
                        // 自動診断対象はICFU、BU、WHのみなのでここに来ない。
                        continue;
                    }

                    UnitAttribute unitAttribute = _mtNetPack._unitInfoManager.UnitAttributeInfo[unit.Address];
                    // 診断値を出力
                    BCAutoDiagResultModel resultModel = new BCAutoDiagResultModel();
                    resultModel.OCAddress = bcDiagUnits.ParentUnitAddress;
                    // GetBCBSAddress picks the BS or BC that serves this unit. Its address is also
                    // used to look up communication errors for the verdict.
                    resultModel.BCBSAddress = GetBCBSAddress(bcDiagUnits, unit.Address);
                    // The cast requires every IC-list unit's attribute object to implement
                    // IIndoorSeries; otherwise it throws and the whole pass stops.
                    resultModel.BrunchNo = ((IIndoorSeries)unitAttribute).BranchNo;
                    resultModel.ICAddress = unit.Address;
                    resultModel.ICAttribute = (AttributeCodes)unit.AttributeCode;
                    // The raw SCJ is stored for every verdict, including double.MaxValue when it
                    // could not be computed. SaveToBCAutoDiagResultFile prints it only for OK and
                    // NG.
                    resultModel.SubCoolJudgement = checkSubCool;
                    // 判定ロジック
                    if (!_isInterrupt) {
                        // 正常　Normal if SCJ≦0.67
                        if ((result != DiagnosisResult.ZeroDivide) && (!CheckOCOSCtrlModeEntiry(bcDiagUnits))) {
                            // Reached only without a zero denominator or a control-mode flag. A
                            // communication error on the unit, its BC/BS or the series' BC gives
                            // CommError; otherwise the SCJ comparison decides OK or NG.
                            if ((!_isCommError[unit.Address]) && (!_isCommError[resultModel.BCBSAddress]) && (!_isCommError[bcDiagUnits.SystemBCAddress])) {
                                if (result == DiagnosisResult.OK) {
                                    resultModel.Result = BCAutoDiagResult.OK;
                                } else {
                                    resultModel.Result = BCAutoDiagResult.NG;
                                }
                            } else {
                                resultModel.Result = BCAutoDiagResult.CommError;
                            }
                        } else {
                            // A zero denominator or any flagged control mode in the series takes
                            // precedence over communication errors and the SCJ value.
                            resultModel.Result = BCAutoDiagResult.Impossible;
                        }
                    } else {
                        // After a stop timeout no SCJ verdict is given; the series' control-mode
                        // flags alone choose InterruptedOK or InterruptedNG.
                        if (!CheckOCOSCtrlModeEntiry(bcDiagUnits)) {
                            resultModel.Result = BCAutoDiagResult.InterruptedOK;
                        } else {
                            resultModel.Result = BCAutoDiagResult.InterruptedNG;
                        }
                    }
                    _bcAutoDiagResultList.Add(resultModel);
                }
            }
        }

        /// <summary>
        /// 各室ICFUの判定
        /// </summary>
        /// <param name="unitAddr">判定対象アドレス</param>
        /// <param name="bcTPT1">BCのPT1値</param>
        /// <param name="scj">SCJ値</param>
        /// <returns>判定結果</returns>
        private DiagnosisResult GetResultEachICFU(int unitAddr, double bcTPT1, out double scj) {
            // For IC and FU units, SCJ is the SC monitor value divided by (PT1 - TH1 - 4.0).
            // Example: PT1 45, TH1 30 and SC 5 give 5 / 11 ≈ 0.45, which is OK; SC 8 gives ≈ 0.73,
            // which is NG. A PT1 - TH1 of exactly 4 makes the denominator zero, giving ZeroDivide
            // and an SCJ of double.MaxValue.
            DiagnosisResult result = DiagnosisResult.NG;
            double sctf;

            double condLiq = 0.0;
            // A missing reading flags the unit and leaves the value at 0, and the calculation
            // still runs with it. The flag later makes the verdict CommError unless Impossible
            // applies.
            string monveClLq = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_IC_SC, unitAddr);
            if ((monveClLq != null) && (monveClLq.Length > 0)) {
                condLiq = Microsoft.VisualBasic.Conversion.Val(monveClLq);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }
            double t1 = 0.0;
            string th4 = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_IC_TH1, unitAddr);
            if ((th4 != null) && (th4.Length > 0)) {
                t1 = Microsoft.VisualBasic.Conversion.Val(th4);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }

            sctf = bcTPT1 - t1 - SCJ_DENOMINATOR_ADJUSTMENT;

            // The comparison with 0.0 is exact, so only a denominator of exactly zero is caught.
            if (sctf != 0.0) {
                scj = condLiq / sctf;
                // 判定
                if (scj <= SCJ_THRESH_ICFU) {
                    result = DiagnosisResult.OK;
                }
            } else {
                scj = double.MaxValue; // 算出できなかった場合
                result = DiagnosisResult.ZeroDivide;
            }
            return result;
        }

        /// <summary>
        /// BUの判定
        /// </summary>
        /// <param name="unitAddr">判定対象アドレス</param>
        /// <param name="bcTPT1">BCのPT1値</param>
        /// <param name="scj">SCJ値</param>
        /// <returns>判定結果</returns>
        private DiagnosisResult GetResultBU(int unitAddr, double bcTPT1, out double scj) {
            // For BU units, SCJ is (PT1 - TH22) / (PT1 - Te). Example: PT1 50, TH22 40 and Te 30
            // give 10 / 20 = 0.5, which is OK; TH22 30 and Te 40 give 20 / 10 = 2.0, which is NG.
            // A Te equal to PT1 gives ZeroDivide.
            DiagnosisResult result = DiagnosisResult.NG;
            double sctf;
            double basinOutT = 0.0;
            string monveBaOut = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_BU_TH22, unitAddr);
            if ((monveBaOut != null) && (monveBaOut.Length > 0)) {
                basinOutT = Microsoft.VisualBasic.Conversion.Val(monveBaOut);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }
            double baTw = 0.0;
            string thBaTw = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_BU_Te, unitAddr);
            if ((thBaTw != null) && (thBaTw.Length > 0)) {
                baTw = Microsoft.VisualBasic.Conversion.Val(thBaTw);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }

            sctf = bcTPT1 - baTw;

            if (sctf != 0.0) {
                scj = (bcTPT1 - basinOutT) / sctf;
                // 判定
                if (scj <= SCJ_THRESH_BU) {
                    result = DiagnosisResult.OK;
                }
            } else {
                scj = double.MaxValue; // 算出できなかった場合
                result = DiagnosisResult.ZeroDivide;
            }
            return result;
        }

        /// <summary>
        /// WHの判定
        /// </summary>
        /// <param name="unitAddr">判定対象アドレス</param>
        /// <param name="bcTPT1">BCのPT1値</param>
        /// <param name="scj">SCJ値</param>
        /// <returns>判定結果</returns>
        private DiagnosisResult GetResultWH(int unitAddr, double bcTPT1, out double scj) {
            // For WH units, SCJ is (PT1 - TH22) / (PT1 - TH6), the same form as for BU but with WH
            // monitor items. Example: PT1 50, TH22 44 and TH6 35 give 6 / 15 = 0.4, which is OK.
            DiagnosisResult result = DiagnosisResult.NG;
            double sctf;
            double whIn = 0.0;
            string monveWhIn = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_WH_TH22, unitAddr);
            if ((monveWhIn != null) && (monveWhIn.Length > 0)) {
                whIn = Microsoft.VisualBasic.Conversion.Val(monveWhIn);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }
            double whInT = 0.0;
            string thWhIn = GetMonitorItemValue(Properties.Resources.BCAutoDiagnosis_MonData_WH_TH6, unitAddr);
            if ((thWhIn != null) && (thWhIn.Length > 0)) {
                whInT = Microsoft.VisualBasic.Conversion.Val(thWhIn);
            } else {
                // モニタ値が取れない場合はエラー
                _isCommError[unitAddr] = true;
            }

            sctf = bcTPT1 - whInT;

            if (sctf != 0.0) {
                scj = (bcTPT1 - whIn) / sctf;
                // 判定
                if (scj <= SCJ_THRESH_WH) {
                    result = DiagnosisResult.OK;
                }
            } else {
                scj = double.MaxValue; // 算出できなかった場合
                result = DiagnosisResult.ZeroDivide;
            }
            return result;
        }

        /// <summary>
        /// モニタ値の取得
        /// </summary>
        /// <param name="itemName">項目名</param>
        /// <param name="unitAddr">ユニットアドレス</param>
        /// <returns>データ値</returns>
        private string GetMonitorItemValue(string itemName, int unitAddr) {
            // Searches the address's snapshot row for the first item whose trimmed name equals the
            // trimmed itemName, case-sensitively. It returns null when the address or item is
            // absent, an empty string when the item has no value, and the trimmed value otherwise.
            // Callers treat null and empty alike as a failed reading.
            if (_dispDataDictionary.ContainsKey(unitAddr)) {
                foreach (MonitorDispTbl monitorDispTbl in _dispDataDictionary[unitAddr]) {
                    if ((monitorDispTbl != null) && (monitorDispTbl.ItemName != null) && (monitorDispTbl.ItemName.Trim().Equals(itemName.Trim()))) {
                        if (monitorDispTbl.ItemValue == null) {
                            return "";
                        } else {
                            return monitorDispTbl.ItemValue.Trim();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 対象機器のBCBSの取得
        /// </summary>
        /// <param name="bcDiagUnits">BC自動診断対象機器群</param>
        /// <param name="unitAddr">ユニットアドレス</param>
        /// <returns>対象機器のBCBS</returns>
        private int GetBCBSAddress(BCDiagTargetSeries bcDiagUnits, int unitAddr) {
            // 999 marks that no BS or BC was found. BCList is sorted in place by descending
            // address, which also reorders the series' own list. The first BS whose address minus
            // 50 is at most unitAddr wins. Example: with BS 60 and BS 55, unit 12 gets 60 (12 ≥
            // 10) and unit 8 gets 55 (8 ≥ 5). Without a BS match, the highest-addressed BC is
            // used.
            int result = 999;
            List<Units> bcDiagTargetBcBsList = bcDiagUnits.BCList;

            bcDiagTargetBcBsList.Sort(delegate(Units x, Units y) { return y.Address.CompareTo(x.Address); });
            // 対象機器のアドレス以下を受け持つBSがあればそのBSを対象とする
            foreach (Units unit in bcDiagTargetBcBsList) {
                if ((unit.AttributeCode == (int)AttributeCodes.BS) && (unitAddr >= unit.Address - 50)) {
                    result = unit.Address;
                    break;
                }
            }
            if (result == 999) {
                foreach (Units unit in bcDiagTargetBcBsList) {
                    if (unit.AttributeCode == (int)AttributeCodes.BC) {
                        result = unit.Address;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 診断経過時間の割合[%]の算出
        /// </summary>
        /// <returns>経過時間の割合</returns>
        private int CalcDiagTimeRatio() {
            // Elapsed ticks since the test run started, as a percentage of the 35-minute span,
            // truncated by the int cast. Example: a difference of 1,050,000 gives 50.
            return (int)(MnetCommon.GetTickDifference(_bcAutoDiagTickTime) / (double)TIMER_INT_35MIN * 100.0);
        }
        #endregion

        #region 非公開メソッド(バックグラウンドワーカー系処理)

        /// <summary>
        /// イベント無し時の処理
        /// </summary>
        /// <param name="bw">バックグラウンドワーカー</param>
        private void EventNone(BackgroundWorker bw) {
            // ループを無駄に繰り返さないようにスリープする
            Thread.Sleep(100);
        }

        /// <summary>
        /// 開始処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void StartProc(BackgroundWorker bw) {
            // 操作モニタを停止する
            _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
            // The new state waits for the pause event, whose handler there is
            // DriveOperationStopProc.
            _bcAutoDiagState = BCAutoDiagState.s07_StopWaitingBeforeDiagnosis;
        }

        /// <summary>
        /// エラー・キャンセル発生時処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void ErrProc(BackgroundWorker bw) {

            // すべてのTimerを停止
            _10minTimer.Stop();
            _15minTimer.Stop();
            _35minTimer.Stop();
            _stopCheckTimer.Stop();
            _ocCtrlModeCheckTimer.Stop();
            _progressTimer.Stop();

            // 操作モニタを停止する
            _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
            // Cancellation still passes through the final state. There, the pause event runs
            // FinishProc, which stops the test run if it was started and resumes the monitor, and
            // _isCancelled makes the worker return null.
            _isCancelled = true;
            // Timer events queued before cancellation land in the final row, where only the pause
            // event has a handler.
            _bcAutoDiagState = BCAutoDiagState.s06_StopWaiting;
        }

        /// <summary>
        /// 診断前の運転停止用送信処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void DriveOperationStopProc(BackgroundWorker bw) {
            // 運転停止コマンドを送信する
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_DriveOpeStop);
            // Stop commands go out while the monitor is paused. Monitoring resumes afterwards so
            // the stop check can read fresh control modes.
            CancelIntakeTempMode();
            // 操作モニタを稼働する
            _mtNetPack.MonManager.ResumeMonitor();
            // 停止確認開始
            _stopCheckTimer.Start();
            // The stop-check timer has just been started; its ticks run StopDetectTickProc from
            // the state set next.
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_WaitStop);
            _bcAutoDiagState = BCAutoDiagState.s08_StopCompleteWaitingBeforeDiagnosis;
        }

        /// <summary>
        /// 停止完了確認処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void StopDetectTickProc(BackgroundWorker bw) {
            // Each tick counts toward the five-tick limit before the control modes are read.
            _stopCheckTimerCount++;
            // 制御モードチェック
            Dictionary<int, OutdoorUnitCtrlMode> ctrlMode = GetOCOSCtrlMode();
            // If every OC-list unit has stopped, checking ends and the monitor is paused, so the
            // pause event starts the heating test run. Otherwise, the fifth unsuccessful tick
            // marks the run interrupted and produces results without any test run, and the next
            // pause event goes to the final state. Example: Stop reached on tick 3 proceeds; no
            // Stop by tick 5 gives InterruptedOK or InterruptedNG for every IC-list unit.
            if (CheckOCOSCtrlMode(ctrlMode)) {
                // 停止完了確認終了
                _stopCheckTimer.Stop();
                // 操作モニタを停止する
                _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
                bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
                _bcAutoDiagState = BCAutoDiagState.s02_HeatTestRunWaiting;
            } else {
                // 制御モードが停止になるのを待つ回数の上限
                if (_stopCheckTimerCount >= TIMER_COUNT_LIMIT_STOPCHECK) {
                    // 停止完了確認終了
                    _stopCheckTimer.Stop();
                    // 中断扱い
                    _isInterrupt = true;
                    // 診断結果を出力
                    SetDiagnosisResult();
                    // 操作モニタを停止する
                    _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
                    bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
                    _bcAutoDiagState = BCAutoDiagState.s06_StopWaiting;
                }
            }
        }

        /// <summary>
        /// 暖房テスト運転駆動用送信処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void HeatPreTestRunProc(BackgroundWorker bw) {
            // 暖房テスト運転駆動
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_DriveOpeHeatTest);
            // Test-run commands go out while the monitor is paused; failures only set _isCommError
            // flags and do not stop the run.
            DriveOperatef();
            // From here on, FinishProc sends stop commands even if the run is cancelled.
            _isDriveOperated = true;
            // 操作モニタを稼働する
            _mtNetPack.MonManager.ResumeMonitor();
            // 10分カウント開始
            _10minTimer.Start();
            // 15分、35分カウント開始
            _15minTimer.Start();
            // The three step timers start together, so the BC/BS step follows at 10 minutes, the
            // IC-side step at 15 and the diagnosis at 35, all counted from this moment.
            _35minTimer.Start();
            // 制御モードチェック開始
            _ocCtrlModeCheckTimer.Start();
            // 進捗表示開始
            _progressTimer.Start();
            // The progress base is set before the first CalcDiagTimeRatio call, which therefore
            // reports about 0.
            _bcAutoDiagTickTime = MnetCommon.GetTickTime();
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_Wait);
            _bcAutoDiagState = BCAutoDiagState.s09_OperationMonitoring10minTimerWaiting;
        }
        /// <summary>
        /// 制御モードチェック処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void OCCtrlModeChekTimerTickProc(BackgroundWorker bw) {
            // 規定回数までは制御モードをチェックしない
            if (_ocCtrlModeCheckTimerCount < TIMER_COUNT_THRESH_OCCTRLMODECHECK) {
                // Skipped ticks only count, so no control mode is read during the first five
                // minutes of the test run.
                _ocCtrlModeCheckTimerCount++;
                return;
            }
            // Reads fresh control modes and flags units; no flag is cleared afterwards.
            Dictionary<int, OutdoorUnitCtrlMode> ctrlMode = GetOCOSCtrlMode();
            // 制御モードを確認して異常があれば記録する
            CheckOCOSCtrlModeEntiry(ctrlMode);
        }
        /// <summary>
        /// BC/BS LEV/SV設定用10分Timerチェック
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void TenMinProc(BackgroundWorker bw) {
            _10minTimer.Stop();
            // 操作モニタを停止する
            _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
            // The pause event in the new state runs BCBSLevSetProc, and control-mode ticks are
            // still handled there.
            _bcAutoDiagState = BCAutoDiagState.s10_LEVforBCBSWaiting;
        }
        /// <summary>
        /// BC/BS LEV/SV設定用送信処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void BCBSLevSetProc(BackgroundWorker bw) {
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_ValveControl);
            // BC/BS valve and SV commands are sent while the monitor is paused; a failure only
            // flags the BC/BS address.
            SetLev1();
            // 操作モニタを稼働する
            _mtNetPack.MonManager.ResumeMonitor();
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_Wait);
            // Waits for the 15-minute tick. That timer started together with the 10-minute one, so
            // about five minutes remain.
            _bcAutoDiagState = BCAutoDiagState.s03_OperationMonitoring15minTimerWaiting;
        }
        /// <summary>
        /// 室内機LEV設定用15分Timerチェック
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void FifteenMinProc(BackgroundWorker bw) {
            // 操作モニタを停止する
            _15minTimer.Stop();
            // Pauses so that the IC-side valve commands can be sent from the next state when the
            // pause event arrives.
            _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
            _bcAutoDiagState = BCAutoDiagState.s04_LEVforIndoorUnitWaiting;
        }
        /// <summary>
        /// 室内機LEV設定用送信処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void IndoorLevSetProc(BackgroundWorker bw) {
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_ValveControl);
            // IC-side valve commands; failures flag the individual unit addresses.
            SetLev2();
            // 操作モニタを稼働する
            _mtNetPack.MonManager.ResumeMonitor();
            bw.ReportProgress(CalcDiagTimeRatio(), Properties.Resources.BCAutoDiagnosis_Progress_Message_Wait);
            // Waits for the 35-minute tick, about twenty minutes after the 15-minute step.
            _bcAutoDiagState = BCAutoDiagState.s05_OperationMonitoring35minTimerWaiting;
        }
        /// <summary>
        /// 診断、35分終了処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void ThirtyfiveMinProc(BackgroundWorker bw) {
            // 進捗停止
            _progressTimer.Stop();
            // The final progress report is 100, whatever the measured ratio.
            bw.ReportProgress(100, Properties.Resources.BCAutoDiagnosis_Progress_Message_Diag);
            _15minTimer.Stop();
            // 制御モードチェック停止
            _ocCtrlModeCheckTimer.Stop();
            // 診断値を出力
            SetDiagnosisResult();
            // 操作モニタを停止する
            _mtNetPack.MonManager.PauseMonitor(new MonitorPausedHandler(PauseOperationMonitor));
            // Results are computed from a fresh display table before this pause; the pause event
            // then runs FinishProc.
            bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_PauseOpeMon);
            _bcAutoDiagState = BCAutoDiagState.s06_StopWaiting;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="bw">バックグラウンド ワーカー</param>
        private void FinishProc(BackgroundWorker bw) {
            // Stop commands are sent only if the test run was started. A run cancelled or
            // interrupted before that point sends none.
            if (_isDriveOperated) {
                // 暖房テスト運転を停止する
                bw.ReportProgress(-1, Properties.Resources.BCAutoDiagnosis_Progress_Message_DriveOpeStop);
                IcFUDriveOperationStop();
            }
            // The operation monitor is resumed on every exit path, since each path pauses it
            // before reaching this state.
            _mtNetPack.MonManager.ResumeMonitor();
            // Ends the worker loop after the current pass.
            _isFinished = true;
        }
        #endregion

        #region 定数

        /// <summary>状態*イベントの処理テーブル初期化</summary>
        private void InitBCAutoDiagProcTable() {
            // Each row is one state and each column one event, with the handler at [state, event].
            // Row order must match the integer values of the state enum and column order those of
            // the event enum, because the worker indexes the table with those casts. Every row
            // needs exactly nine handlers. Each instance holds its own table, with delegates bound
            // to that instance.
            _bcAutoDiagProcTable = new BCAutoDiagProc[,] {
                // 初期状態
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(StartProc), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 操作モニタ停止待ち(診断前)
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(DriveOperationStopProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 停止完了待ち(診断前)
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(StopDetectTickProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 暖房テスト運転待ち
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(HeatPreTestRunProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 10分カウント中の監視
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(OCCtrlModeChekTimerTickProc), new BCAutoDiagProc(TenMinProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // BC/BS LEV/SV設定待ち
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(BCBSLevSetProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(OCCtrlModeChekTimerTickProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 15分カウント中の監視
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(OCCtrlModeChekTimerTickProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(FifteenMinProc), new BCAutoDiagProc(EventNone) },
                // 室内機LEV設定待ち
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(IndoorLevSetProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(OCCtrlModeChekTimerTickProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
                // 35分カウント中の監視
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ErrProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(OCCtrlModeChekTimerTickProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(ThirtyfiveMinProc) },
                // 終了前の操作モニタ停止待ち
                { new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(FinishProc), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone), new BCAutoDiagProc(EventNone) },
            };
        }
        #endregion
    }
}
