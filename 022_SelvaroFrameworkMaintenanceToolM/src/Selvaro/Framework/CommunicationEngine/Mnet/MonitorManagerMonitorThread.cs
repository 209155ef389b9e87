/*
 * Runs a background monitoring loop that polls a fixed set of devices once per period and stores
 * their reply telegrams in the caller's MonitorCommandSet objects. Start picks one of two loops by
 * connection type. StartLocalMonitor queues requests to MonitorManagerTxThread and reads replies
 * from IMnet, running a lump pass, a lump receive pass and a per-unit pass each cycle.
 * StartG50Monitor hands the whole command list to an IG50OperationMonitor, which calls
 * OnMonitorResultCallback to fill the results. Cycle-started, cycle-completed and paused events
 * are posted through an AsyncOperation. Pause and close work through flags and ManualResetEvents
 * that both the calling thread and the monitor thread read and write.
 */
using Selvaro.Framework.CommunicationEngine.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ConnectDeviceType = Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperateMode.ConnectDeviceType;

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    //▼2014/04/17 MtNet内でのMN監視用のスレッド
    internal class MonitorManagerMonitorThread
    {
        #region 定数
        // 同時に通信するセッション数
        private const Int32 MON_SESSION_UNIT_NUM = 5;
        // MNC中の一括監視の監視開始時間 [ms]
        private const Int32 MON_COLLECT_LUMPMON_SEC = 3000;
        // MNC中のポート再取得時間
        private const Int32 MON_MNC_PORT_REFRESH_TIME = 3000;
        // MNC中の監視周期リフレッシュ間隔
        private const Int32 MON_MNC_PORT_REFRESH_CYCLE_COUNT = 60;
        // MNC中の一括監視のタイムアウト時間 [ms]
        private const Int32 MON_MNC_LUMPMON_TIMEOUT_TIME = 15000;

        // バッファアドレスの最大値
        private const Int32 BUF_ADDRESS_MAX = 256;
        #endregion

        #region private変数
        //▼2014/05/01 MN監視用のスレッド        
        private Thread _monitorThread = null;                                  // スレッドオブジェクト
        /// <summary>
        /// Set only by Close; every loop of the monitor thread tests it to finish.
        /// </summary>
        private Boolean _isCloseFlag = false;                               // 終了フラグ
        /// <summary>
        /// Set by the monitor thread once it has posted the paused event. SetOnMonitorPaused then
        /// calls a late handler directly instead of registering it. ResetMonitorPauseEvents clears
        /// it.
        /// </summary>
        private Boolean _isPausedFlag = false;                              // 一時停止中フラグ
        /// <summary>
        /// When true and a pause handler is registered, the lump and per-unit passes break out
        /// mid-cycle and no cycle-completed event is posted. When false, a pause only takes effect
        /// between cycles.
        /// </summary>
        private Boolean _isForcedFlag = false;                              // 強制停止フラグ
        /// <summary>
        /// Created in the constructor, so every Post runs the wrapper methods on the
        /// synchronization context that was current when this object was built.
        /// </summary>
        private AsyncOperation _ao = null;                                     // スレッドセーフなイベントを生成するため
        /// <summary>
        /// SetOnMonitorPaused replaces it with an unsignalled event, and the local loop blocks on
        /// it while paused. ResetMonitorPauseEvents or Close signals it.
        /// </summary>
        private ManualResetEvent _pauseWaitEvents;                            // 再開待機用のイベントオブジェクト
        /// <summary>
        /// Signalled by SetMonitorResultCallback and Close, and recreated unsignalled at the start
        /// of each local cycle.
        /// </summary>
        private ManualResetEvent _dispWaitEvents;                             // 結果通知待機用のイベントオブジェクト
        /// <summary>
        /// Reply source for the local loop: Receive and ClearRxBuffer are keyed by device address
        /// and RequestID.
        /// </summary>
        private IMnet _mnet = null;                                                // 通信用クラスのオブジェクト
        private IXmlManager _xmlMng;								                        // XMLマネージャのオブジェクト
        /// <summary>
        /// Set only when the IMnet instance also implements IG50OperationMonitor. StartG50Monitor
        /// calls it without a check, so the G50 path depends on that cast having succeeded.
        /// </summary>
        private IG50OperationMonitor _g50OperationMonitor = null;       // G50運転状態監視用クラスのオブジェクト
        /// <summary>
        /// Request queue for the local loop. Lump requests carry a callback; per-unit requests
        /// carry none, and their replies are read from IMnet.
        /// </summary>
        private MonitorManagerTxThread _txThreadObject;                       // コマンド送受信スレッドの参照
        /// <summary>
        /// In the G50 path, true means the next result callback starts a new cycle. That callback
        /// resets every unit's buffers and stamps the cycle's transmit time.
        /// </summary>
        private Boolean _isNewMonitor = true;                                 // 1周期目を知るフラグ
        private Boolean _isSetMonitorBuffer = false;                          // 1回でもバッファに値をセットしたことを知るフラグ
        //▲2014/05/01

        // 監視機器情報
        private MonitorCommandSet[] _monitorSourceBuffer;


        // 一括監視対象機器情報
        private List<MonitorCommandSet> _lumpMonitorCommandSet;
        // 個別監視対象機器情報
        private List<MonitorCommandSet> _monitorCommandSet;
        /// <summary>
        /// Maps a per-unit unit's Address to its index in _monitorCommandSet. Hashtable.Add throws
        /// ArgumentException if two per-unit units share an address.
        /// </summary>
        private Hashtable _monitorCommandSetAddressList;


        // 監視周期[ms]
        private int _monitorInterval;						                        // 監視周期[ms]
        //▼2014/05/01 MN監視用のスレッド
        private Int32 _monitorDispTime;														// 監視周期での結果表示受信時に差し引く時間
        //▲2014/05/01

        private DateTime _txDateTime;
        /// <summary>
        /// G50 deadline: the absolute time at which the current cycle is closed. Both the polling
        /// loop and the result callback advance it by one interval.
        /// </summary>
        private DateTime _monLimitTime;
        /// <summary>
        /// Last non-sentinel transmit time reported while a G50 cycle was already running. It is
        /// used as the cycle time when a new cycle's first callback reports only the sentinel.
        /// </summary>
        private DateTime _lastMonTime;

        /// <summary>
        /// When true, every local cycle that leaves either pass incomplete, or has no time left,
        /// lengthens _monitorInterval by 1000 ms. It is never shortened again.
        /// </summary>
        private bool _isAutoCycle;

        // 全アドレスの監視完了フラグ
        private Boolean _isMonitorAllCompleted = false;

        // 全アドレスの一括監視完了フラグ
        private Boolean _isLumpMonitorAllCompleted = false;

        /// <summary>
        /// Counts local cycles started. It is read before its increment, so the value is the number
        /// of earlier cycles; used in log lines and for the port-refresh schedule.
        /// </summary>
        private Int32 _monitorCycleNumber = 0;

        /// <summary>
        /// LumpMonitorManager recreates it before queuing each lump request and waits on it.
        /// ReceiverThreadCallBack signals it.
        /// </summary>
        private ManualResetEvent _rcvWaitEvents;

        /// <summary>
        /// Latest reply set stored by ReceiverThreadCallBack and read by LumpMonitorManager after
        /// the wait.
        /// </summary>
        private CommandSet _rcvCommandList;

        /// <summary>
        /// Tick value from MnetCommon.GetTickTime taken at the start of the current local cycle.
        /// Every pass measures its deadline from it with GetTickDifference.
        /// </summary>
        private Int32 _lastMonitorCycleStartTime;
        /// <summary>
        /// Tick of the last per-unit send and receive. These are compared with MonitorMan's send
        /// and receive intervals, which that method keeps at zero.
        /// </summary>
        private Int32 _lastMonitorCommandTxTime;
        private Int32 _lastMonitorCommandRxTime;
        //▼2014/05/03
        private Int32 _lastMonitorG50RefreshTime;
        //▲2014/05/03

        private Int32 MON_G50_REFRESH_INT = 7200000; // G50リフレッシュ間隔
        /// <summary>
        /// Both G50 limits are in ms and passed on in seconds. For a controller reported by
        /// IsSmtpProblemController they drop to 1800000 and 300000.
        /// </summary>
        private int MON_G50_MONITOR_MAX = 10800000;  // G50監視秒数の最大値

        /// <summary>
        /// Chooses the loop in Start, and tells SessionInfo whether the target is an MnConverter.
        /// </summary>
        private ConnectDeviceType _conType = ConnectDeviceType.None;

        /// <summary>
        /// Communication log, written at each cycle start, around the lump receive pass and after
        /// the per-unit pass.
        /// </summary>
        ILogOutput _comLog;

        /// <summary>
        /// Marks that InitializeDevice ran in this cycle, so the failure check at cycle end does
        /// not request a second reset straight away. It is cleared at the end of every cycle.
        /// </summary>
        private Boolean _isAlreadyReset = false;

        // 最終電文送信情報
        private TxCheckInfo[] _lastTxList;

        /// <summary>通信再確立要求フラグ(外部クラスから操作する)</summary>
        private bool _isDeviceReset;
        // MtNetLibraryの親クラスへのアクセスキー
        private MainteToolNetLibrary _mtNetPack;

        #endregion

        #region 内部クラス

        /// <summary>
        /// 送信履歴情報保持用クラス
        /// </summary>
        private class TxCheckInfo
        {
            /// <summary>
            /// IsSendTimingReach compares this request's first command SendAddress and
            /// RequestCommand with the next request's.
            /// </summary>
            public TxBufferInfo TxBufferInfoData;
            /// <summary>
            /// Local time the request was queued. The next request to the same address is measured
            /// against it.
            /// </summary>
            public DateTime LastSendDateTime;

            public TxCheckInfo(TxBufferInfo txBufferInfoData, DateTime lastSendDateTime)
            {
                this.TxBufferInfoData = txBufferInfoData;
                this.LastSendDateTime = lastSendDateTime;
            }

        }

        /// <summary>
        /// Pairs a received telegram with its receive time. The parameterless constructor fills in
        /// an empty string and the fixed sentinel DateTime.
        /// </summary>
        private class RcvDataElem
        {
            public String RxCommand;
            public DateTime RxDateTime;

            public RcvDataElem()
                : this("", new DateTime(2001, 1, 1, 0, 0, 0))
            {
            }

            public RcvDataElem(String rxCommand, DateTime rxDateTime)
            {
                this.RxCommand = rxCommand;
                this.RxDateTime = rxDateTime;
            }

        }

        #endregion
        //▲2014/04/17

        //▼2014/04/24
        /// <summary>
        /// 監視完了ハンドラ
        /// </summary>
        public event MonitorCycleCompletedHandler OnMonitorCycleCompleted;
        /// <summary>
        /// 一時停止ハンドラ
        /// </summary>
        public event MonitorPausedHandler OnMonitorPaused;
        /// <summary>
        /// 監視周期開始ハンドラ
        /// </summary>
        public event MonitorCycleStartedHandler OnMonitorCycleStarted;

        /// <summary>
        /// 監視周期[ms]
        /// </summary>
        public Int32 MonitorInterval
        {
            // Write-only. The running local loop picks up the new value at its next comparison
            // with the tick counter.
            set { _monitorInterval = value; }
        }
        //▲2014/04/24

        //▼2014/04/17 MtNet内でのMN監視用コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mnetInstance">通信用クラスのインスタンス</param>
        public MonitorManagerMonitorThread(
            MonitorManagerTxThread      txThreadObject
            , IMnet                    mnetInstance
			, IXmlManager               xmlMng
            , ConnectDeviceType         conType
            , System.Globalization.CultureInfo mainThreadCulture
            , MainteToolNetLibrary      mtNetPack
            )
        {
            // 各スレッドで使用するカルチャ情報を伝達し設定させる
            Thread.CurrentThread.CurrentCulture = mainThreadCulture;
            // Both cultures are set on Thread.CurrentThread, the thread that runs this
            // constructor.
            Thread.CurrentThread.CurrentUICulture = mainThreadCulture;

            // 親クラスへのアクセスキーを共有
            this._mtNetPack = mtNetPack;

            // Communication log from LogManager; see _comLog for where it is written.
            this._comLog = LogManager.GetLogOutputInstance(LogType.Comm);

            this._isCloseFlag = false;
            this._mnet = mnetInstance;
			this._xmlMng = xmlMng;
			this._txThreadObject = txThreadObject;
            this._conType = conType;

            // G50 monitoring is only possible when the same object implements both interfaces.
            if (mnetInstance is IG50OperationMonitor) { this._g50OperationMonitor = (IG50OperationMonitor)mnetInstance; }

            // Captures the caller's synchronization context for all later Post calls.
            this._ao = AsyncOperationManager.CreateOperation(this);

            this._lumpMonitorCommandSet = new List<MonitorCommandSet>();
            this._monitorCommandSet = new List<MonitorCommandSet>();
            // Capacity 257, covering device addresses 0 to 256.
            this._monitorCommandSetAddressList = new Hashtable(BUF_ADDRESS_MAX + 1);

            // Default period of 60 s, in effect until Start or MonitorInterval sets another.
            this._monitorInterval = 60000;
            this._isDeviceReset = false;
        }
        //▲2014/04/17

        // 監視スレッド起動処理
        internal void Start(MonitorCommandSet[] monitorCommandSets, Int32 monitorInterval, Boolean isAutoCycle, MonitorCycleCompletedHandler cycleCompletedHandler, MonitorCycleStartedHandler cycleStartedHandler)
        {
            // Array.Clone copies only the array. The MonitorCommandSet objects are shared with the
            // caller, and both loops write their results into them.
            this._monitorSourceBuffer = (MonitorCommandSet[])monitorCommandSets.Clone();
            this._monitorInterval = monitorInterval;

            this._isAutoCycle = isAutoCycle;

            //▼2014/04/24
            this.OnMonitorCycleCompleted += cycleCompletedHandler;
            // Handlers are added with +=, so they stay attached to these events for this object's
            // lifetime.
            this.OnMonitorCycleStarted += cycleStartedHandler;
            // Margin kept before each period ends; see _monitorDispTime.
            this._monitorDispTime = 1000;
            //▲2014/04/24

            //▼2014/05/01
            this._pauseWaitEvents = new ManualResetEvent(true);
            // Starts unsignalled; SetMonitorResultCallback or Close signals it.
            this._dispWaitEvents = new ManualResetEvent(false);
            //▲2014/05/01

            this._monitorCycleNumber = 0;
            //▼2014/05/01

            switch (this._conType) {
            // An MnConverter uses the queue-based local loop.
            case ConnectDeviceType.MnConverter:
                this._monitorThread = new Thread(new ThreadStart(this.StartLocalMonitor));
                break;
            // A G50 over a LAN with HTTPS also uses the local loop. Otherwise the G50
            // operation-monitor loop runs.
            case ConnectDeviceType.G50:
                // MNCの電文も送信しないため、httpsなら新関数バージョン
                if (this._mtNetPack.OpeMode.IsG50LanAndHTTPS) { this._monitorThread = new Thread(new ThreadStart(this.StartLocalMonitor)); }       // 新式           
                else                                          { this._monitorThread = new Thread(new ThreadStart(this.StartG50Monitor));   }       // 旧式
                break;
            default:
                this._monitorThread = null;
                break;
            }
            // As a background thread it does not keep the process alive. Close joins it to stop it
            // in order.
            this._monitorThread.IsBackground = true;
            this._monitorThread.Start();
            //▲2014/05/01
        }


        // 監視スレッド終了メソッド
        internal void Close()
        {
            // The close flag is set first so that each loop sees it when woken. Signalling the
            // pause event releases a local loop blocked while paused. Join then blocks the caller
            // until the loop has run its shutdown steps, which in the local loop include a 3 s
            // sleep and buffer clearing.
            this._isCloseFlag = true;
            //▼2014/05/01
            this._dispWaitEvents.Set();
            this._pauseWaitEvents.Set();
            this._monitorThread.Join();
            //▲2014/05/01
        }

        // 再開待機処理の設定
        internal void SetOnMonitorPaused(MonitorPausedHandler handler, Boolean isForced = false)
        {
            // Not yet paused: store the forced flag, register the handler and swap in an
            // unsignalled pause event. The monitor thread notices the non-null OnMonitorPaused.
            // Already paused: the handler is invoked at once on the caller's thread and is not
            // registered.
            if (!this._isPausedFlag)
            {
                this._isForcedFlag = isForced;
                //▼2014/04/24
                this.OnMonitorPaused += handler;
                //▲2014/04/24
                this._pauseWaitEvents = new ManualResetEvent(false);
            }
            else
            {
                // The null check guards only this direct call; the registering branch adds the
                // handler as given.
                if (handler != null) handler(this, new EventArgs());
            }
        }

        // 再開処理
        internal void ResetMonitorPauseEvents()
        {
            // Set releases a waiting loop before the event is replaced with a signalled one.
            // Clearing OnMonitorPaused ends the pause, because the loops test the handler rather
            // than the flag.
            this._pauseWaitEvents.Set();
            this._pauseWaitEvents = new ManualResetEvent(true);
            //▼2014/04/24
            this.OnMonitorPaused = null;
            //▲2014/04/24
            this._isPausedFlag = false;
        }

        // 結果通知完了処理
        internal void SetMonitorResultCallback()
        {
            //▼2014/05/01
            this._dispWaitEvents.Set();
            //▲2014/05/01
        }

        //▼2014/05/01 private関数

        /// <summary>
        /// 送受信スレッドで監視機種のみを扱うスレッド
        /// </summary>
        private void StartLocalMonitor()
        {
            // Indexed by device address, so per-unit addresses must be 0 to 255 or
            // IsSendTimingReach throws.
            this._lastTxList = new TxCheckInfo[BUF_ADDRESS_MAX];

            // Splits the source units into lump and per-unit lists. For both, the configured
            // RxCommand entries are copied to RxCommandPlace as the reply prefixes. RxCommand
            // itself is then reused as the result slot array.
            foreach (MonitorCommandSet mcs in this._monitorSourceBuffer)
            {
                if (mcs.UseLumpMonitorUnit)
                {
                    mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                    mcs.RxCommandPlace = (String[])mcs.RxCommand.Clone(); // 受信電文置き場
                    this._lumpMonitorCommandSet.Add(mcs);
                }
                else
                {
                    mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];

                    mcs.RxCommandPlace = (String[])mcs.RxCommand.Clone(); // 受信電文置き場  

                    mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];

                    //▼2014/06/02
                    this._monitorCommandSet.Add(mcs);
                    // Stores the index the unit just received in _monitorCommandSet.
                    this._monitorCommandSetAddressList.Add(mcs.Address, _monitorCommandSet.Count - 1);
                    //▲2014/06/02
                }
            }

            // A zero start tick lets the first cycle begin without waiting a full period from
            // construction.
            this._lastMonitorCycleStartTime = 0;

            // Set on every 60th cycle and cleared at each cycle end. A refresh missed for lack of
            // time therefore waits another 60 cycles.
            Boolean tRefresh = false;       // ポートナンバの更新が必要か

            this._isDeviceReset = false;
            this._isAlreadyReset = false;

            do {
                // The outer branch opens once the cycle is within _monitorDispTime of its end, and
                // the inner loop then waits for the exact period. With 60000 and 1000, the branch
                // opens at 59000 ms and the cycle starts at 60000 ms.
                if (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) >= this._monitorInterval - this._monitorDispTime) {
                    // 監視周期の監視開始時間の経過待ち
                    while (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) < this._monitorInterval) {
                        Thread.Sleep(10);
                    }
                    // A new unsignalled result event for this cycle.
                    this._dispWaitEvents = new ManualResetEvent(false);     // 結果待ち用のイベント
                    // The start tick is taken before anything is posted, so all pass deadlines
                    // count from here.
                    this._lastMonitorCycleStartTime = MnetCommon.GetTickTime();
                    // The interval is boxed here and unboxed by OnMonitorCycleStartedWrapper.
                    this._ao.Post(new SendOrPostCallback(this.OnMonitorCycleStartedWrapper), this._monitorInterval);

                    // 送信日時を初期化する
                    this._txDateTime = new DateTime(2001, 01, 01, 00, 00, 00);
                    // The format string comes from DAVSystemBase and is filled with the one-based
                    // cycle number and the interval.
                    this._comLog.OutputLog(String.Format(DAVSystemBase.tu(), this._monitorCycleNumber + 1, this._monitorInterval));

                    // The previous cycle's DeviceResetCheck requested a reset. A failing
                    // InitializeDevice is only traced. The finally block still counts the attempt,
                    // so no further reset is requested in this cycle.
                    if (this._isDeviceReset) {
                        try { 
                            this._mnet.InitializeDevice();

                        } catch (Exception ex) {
                            Trace.WriteLine(ex.Message);
                        } finally {
                            this._isDeviceReset = false;
                            this._isAlreadyReset = true;
                        }
                    }

                    // 監視の実行
                    try {
                        // 一括監視の送受信処理
                        this.LumpMonitorManager();

                        // 一括監視の受信処理
                        this.LumpMonitorReceiveManager();

                        // 個別監視の送受信処理
                        this.MonitorMan();

                    } catch (Exception ex) {
                        // An exception from any of the three passes skips the passes after it in
                        // this cycle. It is only traced, and completion handling below still runs.
                        Trace.WriteLine(ex.Message);
                    }

                    // Completion is posted only when a handler exists, the thread is not closing,
                    // and no forced pause is pending.
                    if (this.OnMonitorCycleCompleted != null) {
                        if (!this._isCloseFlag) {
                            if ((this.OnMonitorPaused == null) || (!this._isForcedFlag)) {
                                // 一周分の監視が完了したことを知らせる

                                //▼2014/05/01
                                MonitorCycleCompletedArgs arg = new MonitorCycleCompletedArgs(this._monitorSourceBuffer, this._txDateTime);
                                this._ao.Post(new SendOrPostCallback(this.OnMonitorCycleCompletedWrapper), arg);
                                //▲2014/05/01
                            }
                        }
                    }

                    // MNC,MNCLANの場合、ポートの再取得を行うため
                    if (this._monitorCycleNumber != 0 && this._monitorCycleNumber % MON_MNC_PORT_REFRESH_CYCLE_COUNT == 0) {
                        // The cycle count is tested before its increment, so the 61st, 121st and
                        // later cycles set the refresh flag. Cycle 0 is excluded.
                        tRefresh = true;
                    }

                    // Remaining time in this period; it goes negative when the passes overran.
                    Int32 sleepTime = this._monitorInterval - MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime);
                    // 一括監視と個別監視が完了した場合
                    if ((sleepTime > 0) && this._isMonitorAllCompleted && this._isLumpMonitorAllCompleted) {
                        // 残り時間が3000msを超える場合は再取得処理を行う
                        if (sleepTime > MON_MNC_PORT_REFRESH_TIME) {
                            // Port refresh and log flushing happen only when more than 3000 ms are
                            // left.
                            this._comLog.ForceOutputLog();

                            if (tRefresh) {
                                // Happens only when this is a refresh cycle and there is time;
                                // otherwise the flag is dropped.
                                this._mnet.Refresh();      // ポートナンバの更新が必要な場合
                            }

                            // 再検索の結果、監視時間が減っているかもしれないので更新する
                            sleepTime = this._monitorInterval - MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime);
                        }

                        if (sleepTime > 0) {
                            // Idles until the same early-start point tested at the loop top, then
                            // leaves the wait to the branch above. A pause or close breaks it
                            // early.
                            while (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) <= this._monitorInterval - this._monitorDispTime) {
                                // 一時停止指示や終了指示があったらループを抜ける
                                if (this.OnMonitorPaused != null || this._isCloseFlag) {
                                    break;
                                }
                                Thread.Sleep(10);
                            }
                        }

                    } else {
                        // 異常原因を判断し、機器初期化要求
                        if (!this._isAlreadyReset) {
                            // An incomplete cycle requests a device reset for the next cycle only
                            // if no slot of any unit holds a matching reply. The reset is skipped
                            // when one already ran in this cycle.
                            this._isDeviceReset = this.DeviceResetCheck();
                        } else {
                            this._isDeviceReset = false;
                        }

                        // 監視間隔を長くする
                        if (this._isAutoCycle) { 
                            // For example, after three incomplete cycles a 60000 ms interval
                            // becomes 63000 ms.
                            this._monitorInterval += 1000; 
                        }
                    }

                    // ポートの再取得の有無
                    tRefresh = false;
                    // Both per-cycle markers are cleared whether or not the cycle completed.
                    this._isAlreadyReset = false;

                    // 監視周期数のカウントアップ
                    this._monitorCycleNumber++;
                } else {
                    // Before the early-start point the loop just polls every 10 ms.
                    Thread.Sleep(10);
                }

                // 一時停止指示がきたら、再開指示があるまで待機
                if (this.OnMonitorPaused != null) {
                    if (!this._isCloseFlag) {
                        // Pause handling waits 2 s, clears every unit's receive buffer and posts
                        // the paused event. It then blocks until ResetMonitorPauseEvents or Close
                        // signals the pause event.
                        Thread.Sleep(2000);

                        // 受信バッファをクリアする
                        foreach (MonitorCommandSet mcs in this._monitorSourceBuffer) {
                            this._mnet.ClearRxBuffer(mcs.Address, mcs.RequestID);
                        }

                        // 一時停止状態になったことを伝える
                        this._ao.Post(new SendOrPostCallback(this.OnMonitorPausedWrapper), null);
                        // The flag is set after the Post, so a handler passed to
                        // SetOnMonitorPaused in between is still registered normally.
                        this._isPausedFlag = true;

                        // 再開指示があるまで待機
                        EventWaitHandle.WaitAny(new WaitHandle[] { this._pauseWaitEvents });
                    }
                }
            } while (!this._isCloseFlag);

            // 送信要求の処理待ち時間経過スリープ
            Thread.Sleep(3000);

            // 最後に監視用リクエストNo.のクリアをしておく
            String tRequestId = this._monitorSourceBuffer[0].RequestID;
            // Clears addresses 0 to 255 under the first source unit's RequestID, which assumes the
            // source array is not empty.
            for (Int32 i = 0; i < BUF_ADDRESS_MAX; i++) {
                this._mnet.ClearRxBuffer(i, tRequestId);
            }
        }

        // 応答が全くない場合には機器初期化要求
        private Boolean DeviceResetCheck()
        {
            // Returns false as soon as any lump or per-unit slot holds a non-empty reply that
            // starts with its expected prefix. It returns true, meaning reset, only when no slot
            // of any unit does. With both lists empty it returns true.
            foreach (MonitorCommandSet mc in this._lumpMonitorCommandSet) {
                for (Int32 ix = 0; ix < mc.RxCommandPlace.Length; ix++)
                {
                    String ccmd = mc.RxCommand[ix];
                    if ((ccmd != null) && (ccmd.Length > 0)) {
                        if (ccmd.StartsWith(mc.RxCommandPlace[ix])) {
                            return false;
                        }
                    }
                }
            }

            foreach (MonitorCommandSet mc in this._monitorCommandSet) {
                for (Int32 ix = 0; ix < mc.RxCommandPlace.Length; ix++)
                {
                    String ccmd = mc.RxCommand[ix];
                    if ((ccmd != null) && (ccmd.Length > 0)) {
                        if (ccmd.StartsWith(mc.RxCommandPlace[ix])) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 一括監視を行う
        /// </summary>
        private void LumpMonitorManager()
        {
            // Sends one lump request per unit in list order, waiting up to 15 s for each reply
            // before the next. It stops at the period deadline, so units not reached keep the null
            // slots from the reset below.
            Int32 tLumpCount = 0;
            
            // 現在の監視実行状態を判定
            this._isLumpMonitorAllCompleted = true;
            
            // 一括監視が設定されていない場合は処理を抜ける
            if (this._lumpMonitorCommandSet.Count <= 0) {
                return;
            }

            // Reset to false because some lump units exist; recomputed after each unit.
            this._isLumpMonitorAllCompleted = false;

            // 一括監視対象機器情報の初期化
            foreach (MonitorCommandSet mcs in this._lumpMonitorCommandSet) {
                // Every lump unit is reset before any is sent, so units the deadline cuts off
                // report incomplete with null replies.
                mcs.IsMonitorCompleted = false;
                mcs.NextTxDataIndex = 0;
                mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                mcs.RxCommand = new String[mcs.TxCommand.Length];
                mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];
                this._mnet.ClearRxBuffer(mcs.Address, mcs.RequestID);
            }

            // Ends when every unit has had its request or the cycle reaches the point
            // _monitorDispTime before its end.
            while (tLumpCount < this._lumpMonitorCommandSet.Count 
            && (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) < (this._monitorInterval - this._monitorDispTime))
            ) {
                MonitorCommandSet mcs = this._lumpMonitorCommandSet[tLumpCount];
                CommandSet tTxCmds = new CommandSet { RequestID = mcs.RequestID };
                // Address, the two fixed arguments and the current interval go into the lump
                // request built by MnetCommandsGenerator.
                tTxCmds.Commands.Add(MnetCommandsGenerator.OperationLumpMonitorReq(mcs.Address, 100, 200, this._monitorInterval, mcs.CanIdentificationIndividualResponse));

                tLumpCount++;

                // Only the cycle's first send, lump or per-unit, replaces the sentinel, so later
                // sends keep that earliest time.
                if (this._txDateTime == new DateTime(2001, 01, 01, 00, 00, 00)) {
                    // 初回：送信した経過時間を知らせる
                    this._txDateTime = DateTime.Now;
                }
                // A placeholder reply set. ReceiverThreadCallBack replaces it when a reply
                // arrives; after a timeout the placeholder is what gets read below.
                _rcvCommandList= new CommandSet(new SessionInfo());
                // Made before the request is queued, so a quick reply sets it.
                this._rcvWaitEvents = new ManualResetEvent(false);

                // Queued with high priority as a Polling request; the reply comes back through
                // ReceiverThreadCallBack.
                this._txThreadObject.PushTxBufferQue(new TxBufferInfo(tTxCmds, new SendOrPostCallback(this.ReceiverThreadCallBack), TxFunctionKind.Polling), TxPriority.High);

                // Every slot gets the cycle's first send time, not this unit's own send time.
                for (Int32 i = 0; i < mcs.TxDateTime.Length; i++) {
                    mcs.TxDateTime[i] = this._txDateTime;
                }

                // The wait result is ignored: a timeout and a reply both continue to the parsing
                // below.
                EventWaitHandle.WaitAny(new WaitHandle[] { this._rcvWaitEvents }, MON_MNC_LUMPMON_TIMEOUT_TIME);

                // 受信した電文の中から期待するデータを探す
                List<String> tRxCommands = new List<String>();

                // Fresh receive times. The unit is assumed complete until an expected prefix finds
                // no reply.
                mcs.RxDateTime = new DateTime[mcs.RxCommand.Length];
                mcs.IsMonitorCompleted = true;

                CommandSet tCmds = this._rcvCommandList;

                // 一括で受信したデータ一覧を作成
                if ((tCmds.Commands[0].SendAddress == mcs.Address) && tCmds.Commands[0].HasResponse()) {
                    for (Int32 i = 0; i < tCmds.Commands[0].ResponseCommands.Count; i++) {
                        // Any response containing the character 0xFF is skipped.
                        if (tCmds.Commands[0].ResponseCommands[i].IndexOf(((Char)0xFF).ToString()) == -1) {
                            tRxCommands.Add(tCmds.Commands[0].ResponseCommands[i]);
                        }
                    }
                    // Each slot takes the first reply that starts with its prefix; a slot with no
                    // match gets an empty string and marks the unit incomplete. For prefixes {A1,
                    // B2} and replies {B2x}: slot 0 is empty, slot 1 is B2x, and the unit is
                    // incomplete.
                    for (Int32 i = 0; i < mcs.RxCommand.Length; i++) {
                        Boolean tHit = false;
                        foreach (String rCmd in tRxCommands) {
                            if (rCmd.StartsWith(mcs.RxCommandPlace[i])) {
                                mcs.RxDateTime[i] = DateTime.Now;
                                mcs.RxCommand[i] = rCmd;
                                tHit = true;
                                break;
                            }
                        }
                        if (!tHit) {
                            mcs.RxDateTime[i] = DateTime.Now;
                            mcs.RxCommand[i] = "";
                            mcs.IsMonitorCompleted = false;
                        }
                    }

                } else { 
                    // No usable reply: every slot gets an empty string.
                    for (Int32 i = 0; i < mcs.RxCommand.Length; i++) {
                        mcs.RxDateTime[i] = DateTime.Now;
                        mcs.RxCommand[i] = "";
                    }
                }

                Thread.Sleep(1);

                // All lump units are checked, including ones not yet sent this cycle, which are
                // still incomplete from the reset. The flag can only become true after the last
                // unit.
                this._isLumpMonitorAllCompleted = true;
                for (Int32 tTmpTmpLumpCount = 0 ; tTmpTmpLumpCount < this._lumpMonitorCommandSet.Count; tTmpTmpLumpCount++) {
                    if (!this._lumpMonitorCommandSet[tTmpTmpLumpCount].IsMonitorCompleted) {
                        this._isLumpMonitorAllCompleted = false;
                        break;
                    }
                }

                // 停止指示がきた
                // 強制停止フラグがたっていて、監視スレッドを一時停止中の設定になっているのでループを抜ける
                if (this._isCloseFlag || (this.OnMonitorPaused != null && this._isForcedFlag)) {
                    break;
                }
            }
        }

        /// <summary>
        /// 一括監視の受信を行う
        /// </summary>
        private void LumpMonitorReceiveManager()
        {
            // Marks the start of the lump receive pass in the communication log, using strings
            // from DAVSystemBase.
            this._comLog.OutputLog(String.Format(DAVSystemBase.dax(), DAVSystemBase.day(), DAVSystemBase.daz()));

            Int32 tSize;
            // The pass lasts at most 3000 ms from here and also stops at the cycle deadline.
            Int32 tStartTime = MnetCommon.GetTickTime();

            while (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) < (this._monitorInterval - this._monitorDispTime)
            && MnetCommon.GetTickDifference(tStartTime) < MON_COLLECT_LUMPMON_SEC) {
                // Assumed true for each sweep, then ANDed with each unit that still had missing
                // slots.
                this._isLumpMonitorAllCompleted = true;

                foreach (MonitorCommandSet mcs in this._lumpMonitorCommandSet) {
                    // 未受信の電文数を数える
                    Int32 tRestCount = 0;
                    // Null and empty slots both count as missing.
                    foreach (String cmd in mcs.RxCommand) {
                        if (cmd == null || cmd.Length <= 0) {
                            tRestCount++;
                        }
                    }
                    if (tRestCount == 0) {
                        continue;
                    }

                    // Makes exactly one Receive call per missing slot, whatever it returns. One
                    // telegram fills every slot whose prefix it starts with, overwriting earlier
                    // values.
                    while (tRestCount > 0) {
                        String tRxCommand;
                        tSize = this._mnet.Receive(mcs.Address, out tRxCommand, mcs.RequestID);
                        // A reply is used only when the size is from 0 up to but not including
                        // 99999 and the text is not empty.
                        if ((tSize < 99999) && (tSize > -1) && tRxCommand != null && tRxCommand.Length > 0) {
                            for (Int32 i = 0; i < mcs.RxCommand.Length; i++) {
                                if (tRxCommand.StartsWith(mcs.RxCommandPlace[i])) {
                                    mcs.RxDateTime[i] = DateTime.Now;
                                    mcs.RxCommand[i] = tRxCommand;
                                }
                            }
                        }
                        tRestCount--;
                        Thread.Sleep(1);
                    }

                    // A unit is complete only when it has no null or empty slot left.
                    mcs.IsMonitorCompleted = true;
                    foreach (String cmd in mcs.RxCommand) {
                        if (cmd == null || cmd.Length <= 0) {
                            mcs.IsMonitorCompleted = false;
                            break;
                        }
                    }
                    // Units skipped by continue were already full and leave the flag unchanged.
                    this._isLumpMonitorAllCompleted &= mcs.IsMonitorCompleted;
                }

                // 全て受信したか、停止指示がきた
                if (this._isLumpMonitorAllCompleted || this._isCloseFlag || (this.OnMonitorPaused != null && this._isForcedFlag)) {
                    break;
                }
                Thread.Sleep(1);
            }

            // Marks the end of the lump receive pass in the log.
            this._comLog.OutputLog(String.Format(DAVSystemBase.dax(), DAVSystemBase.dba(), DAVSystemBase.daz()));
        }

        /// <summary>
        /// 個別監視を行う
        /// </summary>
        private void MonitorMan()
        {
            // Round-robin position in _monitorCommandSet, kept across send batches within one
            // call.
            Int32 tMonitorCount = 0;

            // Addresses sent in the current batch; meeting one again ends the batch.
            List<Int32> tTxProcAddressList = new List<Int32>();                // 送信したアドレス
            List<Int32> tRxedAddressList = new List<Int32>();                 // 受信したアドレス

            // 個別監視の送受信間隔
            Int32 tTxIntervalMilliSeconds = 0;           // 送信間隔
            // Both intervals stay zero in this method.
            Int32 tRxIntervalMilliSeconds = 0;           // 受信間隔

            // With no per-unit units there is nothing to wait for, so the pass counts as completed.
            this._isMonitorAllCompleted = true;

            if (this._monitorCommandSet.Count > 0) {
                // Per-unit units exist, so the pass starts out incomplete.
                this._isMonitorAllCompleted = false;

                // RxCommand becomes all null. In this pass null means not yet received, while the
                // lump passes use empty strings.
                foreach (MonitorCommandSet mcs in this._monitorCommandSet) {
                    mcs.IsMonitorCompleted = false;
                    mcs.NextTxDataIndex = 0;
                    mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                    mcs.RxCommand = new String[mcs.TxCommand.Length];
                    mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];
                    this._mnet.ClearRxBuffer(mcs.Address, mcs.RequestID);
                }

                // Batches of sends and receives repeat until every unit is complete, the thread
                // closes, or the cycle deadline arrives.
                while (!this._isMonitorAllCompleted 
                && (!this._isCloseFlag)
                && (MnetCommon.GetTickDifference(this._lastMonitorCycleStartTime) < (this._monitorInterval - this._monitorDispTime))) {
                    // 送信バッファの大きさだけ送信する
                    tTxProcAddressList.Clear();

                    // 送信パート
                    Int32 tSessCtr = 0;
                    // Up to five units per batch, counting completed units passed over. The batch
                    // also ends when the round-robin reaches an address already sent: with three
                    // incomplete units it sends 0, 1, 2, wraps to unit 0 and stops.
                    while (tSessCtr < MON_SESSION_UNIT_NUM) {
                        if (tMonitorCount >= this._monitorCommandSet.Count) {
                            tMonitorCount = 0;
                        }

                        if (MnetCommon.GetTickDifference(this._lastMonitorCommandTxTime) >= tTxIntervalMilliSeconds) {
                            // 監視番号から機器アドレスを取得
                            MonitorCommandSet mcs = this._monitorCommandSet[tMonitorCount];

                            if (!mcs.IsMonitorCompleted) {
                                // 監視未完了の場合
                                if (tTxProcAddressList.IndexOf(mcs.Address) != -1) {
                                    // 同じアドレスへ送信済みの場合はループを抜ける
                                    break;
                                }

                                // The first null slot picks the command to send, one per unit per
                                // batch. The slot stays null until a matching reply arrives, so
                                // the same command is sent again in the next batch.
                                Int32 tCommandIndex = -1;

                                for (Int32 ix = 0; ix < mcs.RxCommand.Length; ix++) {
                                    if (mcs.RxCommand[ix] == null) {
                                        tCommandIndex = ix;
                                        break;
                                    }
                                }

                                // The continue skips the session counter, so a unit with no null
                                // slot does not use one of the five sessions.
                                if (tCommandIndex < 0) {
                                    // nullがないということは最後を送信し終わっているということ
                                    tMonitorCount++;
                                    continue;
                                }

                                CommandSet tCmdSet = new CommandSet { RequestID = mcs.RequestID };
                                // The third argument is true only for an MnConverter connection.
                                tCmdSet.Commands.Add(new SessionInfo(mcs.Address, mcs.TxCommand[tCommandIndex], this._conType==ConnectDeviceType.MnConverter));

                                if (this._txDateTime == new DateTime(2001, 01, 01, 00, 00, 00)) {
                                    // 初回：送信した経過時間を知らせる
                                    this._txDateTime = DateTime.Now;
                                }

                                // No callback: replies for per-unit requests are read from IMnet
                                // in the receive part.
                                TxBufferInfo txRequest = new TxBufferInfo(tCmdSet, (SendOrPostCallback)null, TxFunctionKind.Transmit);

                                // 重複送信防止策
                                TxCheckInfo tTxCheckInfoData = new TxCheckInfo(txRequest, DateTime.Now);
                                // A suppressed duplicate still counts as sent for this batch,
                                // since its address is recorded and the index advances. Only
                                // TxDateTime and _lastTxList stay unchanged.
                                if (this.IsSendTimingReach(tTxCheckInfoData)) {
                                    this._txThreadObject.PushTxBufferQue(txRequest, TxPriority.High);
                                    this._lastTxList[mcs.Address] = tTxCheckInfoData;
                                    mcs.TxDateTime[tCommandIndex] = this._txDateTime;
                                }

                                tTxProcAddressList.Add(mcs.Address);
                                tMonitorCount++;
                                // Time of the last per-unit send, compared with
                                // tTxIntervalMilliSeconds.
                                this._lastMonitorCommandTxTime = MnetCommon.GetTickTime();
                            } else {
                                tMonitorCount++;
                            }
                            tSessCtr++;
                        } else {
                            Thread.Sleep(10);
                        }
                    }

                    tRxedAddressList.Clear();
                    tRxedAddressList.AddRange(tTxProcAddressList);

                    // 受信パート
                    Int32 svCtr = 0;
                    // Every unit is visited once in list order; only incomplete units are read.
                    while (svCtr < this._monitorCommandSet.Count) {
                        String tRxCommand = "";
                        if (MnetCommon.GetTickDifference(this._lastMonitorCommandRxTime) >= tRxIntervalMilliSeconds) {
                            // 監視番号から機器アドレスを取得
                            MonitorCommandSet tMonitorCommandSetDatum = this._monitorCommandSet[svCtr];

                            if (!tMonitorCommandSetDatum.IsMonitorCompleted) {
                                // 監視未完了の場合
                                List<String> tRxCommands = new List<String>();

                                Int32 tSize;
                                do {
                                    Thread.Sleep(10);
                                    // Drains the unit's buffer with a 10 ms pause before each
                                    // read. Reading continues while the returned size is from 1 to
                                    // 99998.
                                    tSize = this._mnet.Receive(tMonitorCommandSetDatum.Address, out tRxCommand, tMonitorCommandSetDatum.RequestID);
                                    if ((tSize < 99999) && (tSize > -1) && tRxCommand != null && tRxCommand.Length > 0) {
                                        tRxCommands.Add(tRxCommand);
                                    }
                                } while ((tSize >= 1) && (tSize < 99999));

                                // Each telegram fills the first slot whose prefix it starts with.
                                // A later telegram with the same prefix overwrites it.
                                if (tRxCommands.Count > 0) {
                                    String[] tRxCommandsBuf = (String[])(tRxCommands.ToArray()).Clone();
                                    for (Int32 rxCmdCtr = 0; rxCmdCtr < tRxCommandsBuf.Length; rxCmdCtr++) {
                                        for (Int32 rxCmdRangeCtr = 0; rxCmdRangeCtr < tMonitorCommandSetDatum.RxCommand.Length; rxCmdRangeCtr++)
                                        {
                                            if (tRxCommandsBuf[rxCmdCtr].StartsWith(tMonitorCommandSetDatum.RxCommandPlace[rxCmdRangeCtr])) {
                                                tMonitorCommandSetDatum.RxCommand[rxCmdRangeCtr] = tRxCommandsBuf[rxCmdCtr];
                                                tMonitorCommandSetDatum.RxDateTime[rxCmdRangeCtr] = DateTime.Now;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // A unit is complete only when no slot is null. An empty reply
                                // string still counts as received here.
                                Boolean tHit = true;
                                foreach (String cmd in tMonitorCommandSetDatum.RxCommand) {
                                    if (cmd == null) {
                                        tHit = false;
                                        break;
                                    }
                                }
                                tMonitorCommandSetDatum.IsMonitorCompleted = tHit;
                                // Time of the last per-unit receive, compared with
                                // tRxIntervalMilliSeconds.
                                this._lastMonitorCommandRxTime = MnetCommon.GetTickTime();
                            }
                            svCtr++;
                        }else {
                            Thread.Sleep(10);
                        }
                    }

                    // Recomputed over all units after each batch; this ends the outer loop once
                    // all are complete.
                    this._isMonitorAllCompleted = true;
                    for (Int32 ix = 0; ix < this._monitorCommandSet.Count; ix++) {
                        if (!this._monitorCommandSet[ix].IsMonitorCompleted) {
                            this._isMonitorAllCompleted = false;
                            break;
                        }
                    }

                    // A forced pause ends the pass mid-cycle. Close is handled by the loop
                    // condition.
                    if (this.OnMonitorPaused != null && this._isForcedFlag) {
                        //停止指示がきた
                        break;
                    }

                } // ここまでで一周期終了

                // Logs the one-based cycle number and whether all per-unit units completed, using
                // a format from DAVSystemBase.
                this._comLog.OutputLog(String.Format(DAVSystemBase.tv(),this._monitorCycleNumber + 1, this._isMonitorAllCompleted.ToString()));

            }

            return ;
        }

        /// <summary>
        /// 最終送信日時との比較を行い、直近で送信したものと同じ内容のものはスキップ判定を返す
        /// </summary>
        /// <param name="sendChekInfo"></param>
        /// <returns></returns>
        private Boolean IsSendTimingReach(TxCheckInfo sendChekInfo)
        {
            // A request is suppressed when the last one to the same address had the same
            // RequestCommand and was queued within a window. The window is (int)(0.4 × per-unit
            // count + 1) seconds, at least 3. With 10 units it is 5 s; with 4 units 2.6 truncates
            // to 2 and is raised to 3; with 20 units it is 9 s.
            Boolean tSend = true;

            // Indexed by the request's address; an address of 256 or more throws
            // IndexOutOfRangeException.
            TxCheckInfo tLastTx = this._lastTxList[sendChekInfo.TxBufferInfoData.Cmds[0].SendAddress];
            if (tLastTx != null && tLastTx.TxBufferInfoData.Cmds[0].RequestCommand == sendChekInfo.TxBufferInfoData.Cmds[0].RequestCommand) {

                // 2016/04/18対応：送信時間間隔自動調整
                Int32 tTmpTTxCommandSet = (Int32)((Double)0.4 * (Double)this._monitorCommandSet.Count + 1);
                if (tTmpTTxCommandSet < 3) {
                    tTmpTTxCommandSet = 3;
                }

                if ((sendChekInfo.LastSendDateTime - tLastTx.LastSendDateTime) <= new TimeSpan(0, 0, tTmpTTxCommandSet)) {

                    // 機器の数に応じた値：機器＊０．４秒＋１秒以内に送信済みと同じリクエストの場合は送信しない
                    tSend = false;
                }
            }

            return tSend;
        }

        /// <summary>
        /// 送受信スレッドへのコールバック処理
        /// </summary>
        private void ReceiverThreadCallBack(Object tobj)
        {
            // TxThreadからの戻り値の受付。
            CommandSet tReCmd = (CommandSet)tobj;
            // The reply is stored before the event is set, because LumpMonitorReceiveManager-side
            // waiting in LumpMonitorManager reads _rcvCommandList as soon as the wait ends. It
            // runs on whichever thread MonitorManagerTxThread uses for the callback.
            this._rcvCommandList = tReCmd;
            this._rcvWaitEvents.Set();

        }
        //▲2014/06/01

        // G50監視
        private void StartG50Monitor()
        {
            // The first result callback will start a new cycle and reset all units.
            this._isNewMonitor = true;
            this._isSetMonitorBuffer = false;
            // The first unit's RequestID identifies the whole G50 monitoring session.
            String tRequestId = this._monitorSourceBuffer[0].RequestID;

            //▼2016/07/01
            if (this._mtNetPack.IsSmtpProblemController()) {
                // For such a controller, a fixed prefix is put before the RequestID with two
                // characters removed at offset 10. The result is assigned to every unit, and both
                // G50 limits are shortened.
                tRequestId = "32000101001210000000"+ tRequestId.Remove(10, 2);
                foreach (MonitorCommandSet monitoringTimerChannelManagement in this._monitorSourceBuffer) {
                    monitoringTimerChannelManagement.RequestID = tRequestId; }
                this.MON_G50_MONITOR_MAX = 1800000;    //30分
                this.MON_G50_REFRESH_INT = 300000;     // 5分
            }
            //▲2016/07/01



            List<Int32> tAddresses = new List<Int32>();
            List<String> tCmds = new List<String>();

            // Flattens all units into parallel address and command arrays, one entry per command:
            // a unit at address 5 with three commands adds 5 three times.
            foreach (MonitorCommandSet mcs in this._monitorSourceBuffer) {
                for (Int32 cmdCtr = 0; cmdCtr < mcs.TxCommand.Length; cmdCtr++) {
                    tAddresses.Add(mcs.Address);
                    tCmds.Add(mcs.TxCommand[cmdCtr]);
                }
                // The configured replies become the prefixes, and RxCommand starts as all null.
                mcs.RxCommandPlace = (String[])mcs.RxCommand.Clone(); // 受信電文置き場  
                mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                mcs.RxCommand = new String[mcs.TxCommand.Length];
                mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];
            }
            // Interval and maximum go over in seconds: 60000 ms becomes 60 and 10800000 ms becomes
            // 10800. Results arrive through OnMonitorResultCallback.
            this._g50OperationMonitor.StartG50OperationMonitor(tAddresses.ToArray(), tCmds.ToArray(), tRequestId, this._monitorInterval / 1000, MON_G50_MONITOR_MAX / 1000, new RxMonitorResultCallback(this.OnMonitorResultCallback));
            this._txDateTime = new DateTime(2001, 01, 01, 00, 00, 00);
            this._monLimitTime = DateTime.Now;
            // The first deadline is now plus one interval plus 15 s. Later deadlines add one
            // interval each, so the 15 s offset carries into every cycle.
            this._monLimitTime = this._monLimitTime.AddMilliseconds(this._monitorInterval);

            //2016/04/05 受信待ち時間が足りないので延長
            this._monLimitTime = this._monLimitTime.AddSeconds(15);



            // One refresh at start, then one every MON_G50_REFRESH_INT ms.
            this._g50OperationMonitor.RefreshG50OperationMonitor(tRequestId);
            this._lastMonitorG50RefreshTime = MnetCommon.GetTickTime();

            do {
                Thread.Sleep(10);
                // Deadline passed without the callback closing the cycle. If no callback started a
                // new cycle since the last close, the units are reset first. Completion is posted
                // even when no data arrived.
                if (DateTime.Now >= this._monLimitTime) {
                    if (this._isNewMonitor) {
                        foreach (MonitorCommandSet mcs in this._monitorSourceBuffer) {
                            mcs.IsMonitorCompleted = false;
                            mcs.NextTxDataIndex = 0;
                            mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                            mcs.RxCommand = new String[mcs.TxCommand.Length];
                            mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];
                        }
                    }
                    this._isNewMonitor = true;
                    this._monLimitTime = this._monLimitTime.AddMilliseconds(this._monitorInterval);

                    if (this.OnMonitorCycleCompleted != null) {
                        if (!this._isCloseFlag) {
                            // 一周分の監視が完了したことを知らせる
                            MonitorCycleCompletedArgs arg = new MonitorCycleCompletedArgs(this._monitorSourceBuffer, this._txDateTime);
                            this._ao.Post(new SendOrPostCallback(this.OnMonitorCycleCompletedWrapper), arg);
                        }
                    }
                }

                // Periodic refresh of the G50 operation monitor under the session RequestID.
                if (MnetCommon.GetTickDifference(this._lastMonitorG50RefreshTime) >= MON_G50_REFRESH_INT) {
                    this._g50OperationMonitor.RefreshG50OperationMonitor(tRequestId);
                    this._lastMonitorG50RefreshTime = MnetCommon.GetTickTime();
                }

                // The G50 loop posts the paused event once but does not block. Polling and
                // callbacks go on while paused.
                if (this.OnMonitorPaused != null) {
                    if (!this._isCloseFlag) {
                        if (!this._isPausedFlag) {
                            this._ao.Post(new SendOrPostCallback(this.OnMonitorPausedWrapper), null);
                            this._isPausedFlag = true;
                        } else {
                            Thread.Sleep(10);
                        }
                    }
                }

            } while (!this._isCloseFlag);

            // Stops the G50 operation monitor for the session RequestID after the close flag ends
            // the loop.
            this._g50OperationMonitor.StopG50OperationMonitor(tRequestId);
        }

        // 新監視用
        private void OnMonitorResultCallback(DateTime TXDateTime)
        {
            // The first callback of a cycle takes the reported transmit time, or _lastMonTime when
            // the sentinel is reported. Later callbacks only remember non-sentinel times for the
            // next cycle.
            if (this._isNewMonitor) {
                if (TXDateTime != (new DateTime(2001, 01, 01, 00, 00, 00))) {
                    this._txDateTime = TXDateTime;
                } else {
                    this._txDateTime = this._lastMonTime;
                }
            } else {
                if (TXDateTime != (new DateTime(2001, 01, 01, 00, 00, 00))) {
                    this._lastMonTime = TXDateTime;
                }
            }
            if (this._isNewMonitor) {
                // A new cycle resets every unit and stamps all its send times with the cycle's
                // transmit time.
                foreach (MonitorCommandSet mcs in this._monitorSourceBuffer) {
                    mcs.IsMonitorCompleted = false;
                    mcs.NextTxDataIndex = 0;
                    mcs.TxDateTime = new DateTime[mcs.TxCommand.Length];
                    for (Int32 ix = 0; ix < mcs.TxDateTime.Length; ix++) {
                        mcs.TxDateTime[ix] = this._txDateTime;
                    }
                    mcs.RxCommand = new String[mcs.TxCommand.Length];
                    mcs.RxDateTime = new DateTime[mcs.TxCommand.Length];
                }
                this._isNewMonitor = false;
            }
            // Reads each incomplete unit until all its slots are filled, nothing more is waiting,
            // or the cycle deadline passes.
            foreach (MonitorCommandSet mcs in this._monitorSourceBuffer) {
                if (!mcs.IsMonitorCompleted) {       // 完了していないとき
                    Int32 tRetSize = 0;
                    do {
                        String tRxCommand = "";
                        DateTime tRevDateTime;
                        tRetSize = this._g50OperationMonitor.Receive(mcs.Address, out tRxCommand, out tRevDateTime, mcs.RequestID);
                        if ((tRetSize < 99999) && (tRetSize > -1)) {
                            // 受信時間と受信電文の取得
                            for (Int32 ix = 0; ix < mcs.RxCommand.Length; ix++) {
                                // Both prefix and telegram need at least 4 characters. Only the
                                // first reply fills a slot, and NextTxDataIndex counts filled
                                // slots. The break after any prefix match drops a duplicate reply
                                // for an already filled slot.
                                if (mcs.RxCommandPlace[ix].Length >= 4 && tRxCommand.Length >= 4 && tRxCommand.StartsWith(mcs.RxCommandPlace[ix])) {
                                    if (mcs.RxCommand[ix] == null || mcs.RxCommand[ix] == "") {
                                        mcs.RxCommand[ix] = tRxCommand;
                                        mcs.RxDateTime[ix] = tRevDateTime;
                                        mcs.NextTxDataIndex++;
                                    }
                                    break;
                                }
                            }
                        }
                        if (this.IsAllResponsesReceived(mcs)) {
                            mcs.IsMonitorCompleted = true;        // 監視完了
                            break;
                        } else if (tRetSize < 1 && tRetSize != 99999) {
                            break; //リクエストしたが、未応答の場合
                        }
                    } while (DateTime.Now < this._monLimitTime);
                }
            }

            // The cycle closes when every unit is complete or the deadline has passed. The next
            // deadline moves one interval on, and completion is posted.
            if (this.IsAllResponsesReceived(this._monitorSourceBuffer) || (DateTime.Now >= this._monLimitTime)) {    // 完了判断 && 監視時間の満了判断
                this._isNewMonitor = true;
                // 次の監視時間をセットする
                this._monLimitTime = this._monLimitTime.AddMilliseconds(this._monitorInterval);

                if (this.OnMonitorCycleCompleted != null) {
                    if (!this._isCloseFlag) {
                        // 一周分の監視が完了したことを知らせる
                        MonitorCycleCompletedArgs arg = new MonitorCycleCompletedArgs(this._monitorSourceBuffer, this._txDateTime);
                        this._ao.Post(new SendOrPostCallback(this.OnMonitorCycleCompletedWrapper), arg);
                    }
                }
            }
        }

        /// <summary>
        /// Null and empty strings both count as not received; a unit with no slots counts as
        /// complete.
        /// </summary>
        private Boolean IsAllResponsesReceived(MonitorCommandSet commandSet)
        {
            Boolean tAllReceived = true;
            for (Int32 ix = 0; ix < commandSet.RxCommand.Length; ix++) {
                if (commandSet.RxCommand[ix] == null || commandSet.RxCommand[ix] == "") {
                    tAllReceived = false; break;
                }
            }
            return tAllReceived;
        }

        /// <summary>
        /// ANDs the completion flags; an empty array yields true.
        /// </summary>
        private Boolean IsAllResponsesReceived(MonitorCommandSet[] commandSets)
        {
            Boolean tAllReceived = true;
            for (Int32 ix = 0; ix < commandSets.Length; ix++) {
                tAllReceived &= commandSets[ix].IsMonitorCompleted;
            }
            return tAllReceived;
        }

        private void OnMonitorCycleCompletedWrapper(Object tobj)
        {
            // Runs on the AsyncOperation context; the handler was checked for null before the
            // Post.
            this.OnMonitorCycleCompleted(this, (MonitorCycleCompletedArgs)tobj);
        }

        private void OnMonitorPausedWrapper(Object tobj)
        {
            // Raised through the context captured at construction, with empty EventArgs.
            this.OnMonitorPaused(this, new EventArgs());
        }

        private void OnMonitorCycleStartedWrapper(Object tobj)
        {
            // Unboxes the interval posted at cycle start into MonitorCycleStartedArgs.
            this.OnMonitorCycleStarted(this, new MonitorCycleStartedArgs((Int32)tobj));
        }
        //▲2014/05/01 private関数

    }
}
//▲2014/04/17
