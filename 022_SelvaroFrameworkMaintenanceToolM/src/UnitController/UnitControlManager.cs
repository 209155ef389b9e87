/*
 * Loads unit control settings into one UnitControlThread per MNET address, registers each with a
 * shared UnitControlCommunicationThread, and starts, stops and disposes them as a group. Start
 * runs the communication thread and starts each unit thread from that thread's started callback.
 * Unit threads report their status through callbacks serialised by _statusLock, and OnStarted or
 * OnCompleted is raised only when every recorded status is Working or Stopped. The last unit to
 * stop causes the communication thread to be stopped, and that stop is waited for before
 * OnCompleted is raised. Errors from either kind of thread stop all units and are passed on. Poll
 * sends one command and waits for its reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    /// <summary>
    /// Unitコントロールを管理するクラス
    /// </summary>
    public class UnitControlManager
    {
        #region event, delegate定義

        public delegate void StartedHandler(object sender, EventArgs e);
        public delegate void CompletedHandler(object sender, EventArgs e);
        public delegate void ErrorHandler(object sender, UnitControlNotifyErrorEventArg e);
        public delegate void StartupCompletedHandler(object sender, UnitControlEventArg e);
        public delegate void NotifyMNetCommunicationHandler(object sender, UnitControlNotifyCommandEventArg e);

        /// <summary>
        /// OnError, OnStartupCompleted and OnNotifyMNetCommunication pass on the sender of the
        /// thread that raised them, while OnStarted and OnCompleted use this manager as sender.
        /// </summary>
        public event StartedHandler OnStarted;
        public event CompletedHandler OnCompleted;
        public event ErrorHandler OnError;
        public event StartupCompletedHandler OnStartupCompleted;
        public event NotifyMNetCommunicationHandler OnNotifyMNetCommunication;

        #endregion event, delegate定義

        /// <summary>
        /// Selects which value set of a unit thread GetUnitCtrDspMaster returns: InputValues,
        /// OutputValues or ConfigValues.
        /// </summary>
        public enum UnitCtrDspType
        {
            Input,
            Output,
            Config
        }

        /// <summary>
        /// Poll requests are built with this fixed address, and their replies are taken from the
        /// communication thread's queue by the same address, so every poll shares one reply slot.
        /// </summary>
        private const int PollMnetAddress = 253;

        /// <summary>
        /// The plug-in's output value of the 7-segment display (VirtualOcManager.Get7SegDisplay). The
        /// plug-in's value names are not in the checkout; this one is its identifier.
        /// </summary>
        public const string AP_WBL_CMD_SEVENSEGDISP = "AP_WBL_CMD_SEVENSEGDISP";

        /// <summary>
        /// Unit threads keyed by their resolved MNET address. Only AddConfig fills it and only
        /// LoadConfig empties it. The callbacks index it by the address the thread reports, so an
        /// address missing from it makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, UnitManageInfo> _manageInfos = new Dictionary<int, UnitManageInfo>();
        private readonly ILogOutput _log;
        private readonly MainteToolNetLibrary _lib;

        /// <summary>
        /// Obtained from UnitControlCommunicationThread.GetInstance and initialised with the
        /// library here and again on every LoadConfig, so registrations from earlier loads are
        /// reset before new units are added.
        /// </summary>
        private UnitControlCommunicationThread _unitControlCommunicationThread;

        private readonly object _statusLock = new object(); // ステータス保護用
        private readonly object _pollLock = new object(); // ポーリング保護用

        private enum UnitCtlLogType
        {
            INFO,      // 情報ログ
            EVENT,     // イベントログ
            FATAL,     // 通信不能エラーログ
        }

        /// <summary>
        /// Pairs a unit thread with the last status it reported through OnStarted or OnCompleted.
        /// The all-started and all-stopped checks read this recorded Status, while IsRunning reads
        /// the thread's own Status.
        /// </summary>
        private class UnitManageInfo
        {
            public UnitControlThread Thread { get; set; }
            public UnitControlThread.ThreadStatus Status = UnitControlThread.ThreadStatus.Stopped;
        }

        public UnitControlManager(MainteToolNetLibrary lib)
        {
            _unitControlCommunicationThread = UnitControlCommunicationThread.GetInstance();
            _unitControlCommunicationThread.Initialize(lib);
            _lib = lib;

            _log = LogManager.GetLogOutputInstance(LogType.UnitCtr);
        }

        /// <summary>
        /// Unitコントロールが稼働中であるか判定する
        /// </summary>
        /// <returns></returns>
        public bool IsRunning()
        {
            // With no units loaded this returns false even if the communication thread is still
            // running.
            if (_manageInfos.Count == 0)
            {
                return false;
            }
            return _unitControlCommunicationThread.Status != UnitControlCommunicationThread.ThreadStatus.Stopped || _manageInfos.Any(x => x.Value.Thread.Status != UnitControlThread.ThreadStatus.Stopped);
        }

        /// <summary>
        /// Unitコントロールの設定情報をロードする
        /// </summary>
        /// <param name="configInfo"></param>
        public void LoadConfig(UnitControlConfigInfo configInfo)
        {
            // Replacing units is refused while any thread is active, so a reload must follow Stop
            // once every thread has reached Stopped.
            if (IsRunning())
            {
                throw new ThreadStateException(tv.gaj());
            }

            // Threads from a previous load are disposed, and the communication thread is
            // initialised again so that it drops their registrations.
            Close();
            _manageInfos.Clear();
            _unitControlCommunicationThread.Initialize(_lib);

            // Each parameter set becomes one unit thread, and all of them share DeltaT. If two
            // sets resolve to the same address, Dictionary.Add throws partway through, and the
            // units added before it stay loaded.
            foreach (var param in configInfo.Params)
            {
                AddConfig(param.Value, configInfo.DeltaT);
            }
        }

        /// <summary>
        /// 単体設定情報追加
        /// </summary>
        /// <param name="config"></param>
        /// <param name="deltaT"></param>
        /// <returns></returns>
        private int AddConfig(UnitControlConfigParam config, int deltaT = 0)
        {
            // MNetアドレスの修正
            if (config.Items.ContainsKey(UnitControlConfig.SWU_NAME))
            {
                // An SWU_NAME item takes precedence over MNETADR_NAME, and the existing Address is
                // kept only when neither is present. Items holding SWU_NAME "3" and MNETADR_NAME
                // "5" give address 3. Non-numeric item text makes int.Parse throw FormatException.
                config.ChangeAddress(int.Parse(config.Items[UnitControlConfig.SWU_NAME]));
            }
            else if (config.Items.ContainsKey(UnitControlConfig.MNETADR_NAME))
            {
                config.ChangeAddress(int.Parse(config.Items[UnitControlConfig.MNETADR_NAME]));
            }
            else
            {
                config.ChangeAddress(config.Address);
            }

            var addr = config.Address;
            // Each unit gets its own thread, built from its DLL path and bound to the shared
            // communication thread. It is initialised with the resolved address and the items
            // before it is registered.
            var unitControlThread = new UnitControlThread(config.DllPath, _unitControlCommunicationThread);
            unitControlThread.Initialize(addr, config.Items);
            unitControlThread.DeltaT = deltaT;    // モニタサイクル間隔

            // Started and completed reports feed the status tracking under _statusLock, while
            // errors and startup completion are forwarded to this manager's own events.
            unitControlThread.OnStarted += OnUnitControlThreadStarted;
            unitControlThread.OnCompleted += OnUnitControlThreadCompleted;
            unitControlThread.OnError += InvokeOnError;
            unitControlThread.OnStartupCompleted += InvokeStartupCompleted;

            // A duplicate address throws here, before the thread has been registered with the
            // communication thread.
            _manageInfos.Add(addr, new UnitManageInfo { Thread = unitControlThread });

            _unitControlCommunicationThread.RegistUnitControlThread(unitControlThread);

            return addr;
        }

        /// <summary>
        /// Unitコントロールを開始する
        /// </summary>
        public void Start()
        {
            // Calling Start while anything is still running does nothing.
            if (IsRunning())
            {
                return;
            }

            // For each unit, the communication thread is started again and this loop blocks until
            // the handler has started that unit, so units start one after another.
            foreach (var info in _manageInfos.Values)
            {
                // OnStartを呼ぶ前にスレッドクラスが走り始めてしまうので、明示的にスレッド生成とStartを呼ぶように制御

                // 子クラスのStart処理が完了するまで待ち合わせする
                var mre = new ManualResetEvent(false);

                // The lambda captures this iteration's info, so it starts only the current unit.
                // It is removed after the wait so that the next iteration's Start cannot start
                // earlier units again.
                var handle = new UnitControlCommunicationThread.StartedHandler((o, e) =>
                {
                    info.Thread.Start();
                    // 子クラスでの初期化処理が終わったら信号を送る
                    mre.Set();
                });

                // 子クラスのイベントを登録
                _unitControlCommunicationThread.OnError -= InvokeOnError;
                // Removing each handler before adding it keeps exactly one subscription however
                // many units pass through the loop. OnUnitControlThreadCompleted removes them
                // again after a full stop.
                _unitControlCommunicationThread.OnNotifyMNetCommunication -= InvokeOnNotifyMNetCommunication;
                _unitControlCommunicationThread.OnError += InvokeOnError;
                _unitControlCommunicationThread.OnNotifyMNetCommunication += InvokeOnNotifyMNetCommunication;
                _unitControlCommunicationThread.OnStarted += handle;
                _unitControlCommunicationThread.Start();

                // The wait has no timeout, so Start does not return until the communication thread
                // raises OnStarted.
                mre.WaitOne();
                _unitControlCommunicationThread.OnStarted -= handle;
            }


        }

        /// <summary>
        /// Unitコントロールを停止する
        /// </summary>
        public void Stop()
        {
            // Only the unit threads are told to stop here. The communication thread is stopped
            // later, in OnUnitControlThreadCompleted, once every unit has reported Stopped.
            foreach (var info in _manageInfos.Values)
            {
                info.Thread.Stop();
            }
        }

        /// <summary>
        /// Unitコントロールをクローズする
        /// </summary>
        public void Close()
        {
            // Every unit thread is disposed, but the entries stay in _manageInfos; LoadConfig
            // clears them immediately after calling this.
            foreach (var info in _manageInfos)
            {
                info.Value.Thread.Dispose();
            }
        }

        /// <summary>
        /// 指定したMNETアドレスのユニットに対してポーリングを実行する
        /// </summary>
        /// <param name="address"></param>
        /// <param name="cmd">ポーリング対象のコマンド。「RD CTR SF00」など。</param>
        /// <returns></returns>
        public List<string> Poll(int address, string cmd)
        {
            var result = new List<string>();

            // Unless the communication thread is Working, nothing is sent and an empty list is
            // returned.
            if (_unitControlCommunicationThread.Status != UnitControlCommunicationThread.ThreadStatus.Working)
            {
                return result;
            }

            // Because all polls share one reply address, the lock keeps concurrent Poll calls from
            // taking each other's replies.
            lock (_pollLock)
            {
                _unitControlCommunicationThread.EnqueueRequests(new List<MnetCommandFrame> 
                {
                    new MnetCommandFrame(CommDirection.Request, PollMnetAddress, address, cmd) 
                });
                MnetMonitorFrame response;
                // Checks for a reply every 100 ms with no timeout. The only way out without a
                // reply is the communication thread leaving Working, which returns an empty list.
                do
                {
                    if (_unitControlCommunicationThread.Status != UnitControlCommunicationThread.ThreadStatus.Working)
                    {
                        return result;
                    }
                    Thread.Sleep(100);
                    response = _unitControlCommunicationThread.DequeueResponse(PollMnetAddress);
                } while (response == null);

                // Each response command is rendered as text by ToCommand(true); a reply with no
                // responses gives an empty list.
                result.AddRange(response.Responses.Count > 0 ? response.Responses.Select(x => x.Command.ToCommand(true)) : new List<string>());
            }

            return result;
        }

        public UnitCtrDspMaster GetUnitCtrDspMaster(int address, UnitCtrDspType type)
        {
            // An unknown address gives null rather than an exception, and GetUnitCtrDspVal turns
            // that null into an empty string.
            if (!_manageInfos.ContainsKey(address))
            {
                return null;
            }
            switch (type)
            {
                case UnitCtrDspType.Input:
                    return _manageInfos[address].Thread.InputValues;
                case UnitCtrDspType.Config:
                    return _manageInfos[address].Thread.ConfigValues;
                case UnitCtrDspType.Output:
                    return _manageInfos[address].Thread.OutputValues;
                default:
                    throw new ArgumentOutOfRangeException(tv.gai(), type, null);
            }
        }

        public string GetUnitCtrDspVal(int address, string item, UnitCtrDspType type)
        {
            var param = GetUnitCtrDspMaster(address, type);
            return param != null ? param.GetDspVal(item) : "";
        }

        public bool GetIsStartup(int address)
        {
            // Returns false both for an unknown address and for a unit whose startup has not
            // completed.
            return _manageInfos.ContainsKey(address) && _manageInfos[address].Thread.IsStartup;
        }

        /// <summary>
        /// Unitコントロールのサイクルモニタ平均を取得する
        /// </summary>
        /// <param name="address"></param>
        /// <returns>サイクルモニタ平均</returns>
        public int GetCycleAverage(int address)
        {
            if (!_manageInfos.ContainsKey(address))
            {
                // -1 marks an unknown address.
                return -1;
            }
            return _manageInfos[address].Thread.CycleAverage;
        }

        /// <summary>
        /// Unitコントロールスレッドのステータスを取得する
        /// </summary>
        /// <param name="address">取得するスレッドのMNETアドレス</param>
        public UnitControlThread.ThreadStatus GetUnitControlThreadStatus(int address)
        {
            // An unknown address also returns Stopped, so callers cannot tell the two cases apart
            // from this value.
            return _manageInfos.ContainsKey(address) ? _manageInfos[address].Thread.Status : UnitControlThread.ThreadStatus.Stopped;
        }

        /// <summary>
        /// Unitコントロール通信スレッドのステータスを取得する
        /// </summary>
        public UnitControlCommunicationThread.ThreadStatus GetUnitCommunicationThreadStatus()
        {
            return _unitControlCommunicationThread.Status;
        }


        /// <summary>
        /// Called once every unit reports Working, with the address of whichever unit reported
        /// last.
        /// </summary>
        private void SetMNetAddressForLoopback(int address)
        {
            OutputLog(UnitCtlLogType.INFO, $"Adjust MNET Adr : 6 --> {address}");
            _unitControlCommunicationThread.FixSelfMnetAddress(address);
        }

        private void UnsetMNetAddressForLoopback()
        {
            OutputLog(UnitCtlLogType.INFO, $"Adjust MNET Adr : --> 6");
            _unitControlCommunicationThread.FixSelfMnetAddress(-1);
        }

        protected virtual void InvokeOnStarted()
        {
            OutputLog(UnitCtlLogType.EVENT, "All Thread is Started");
            // The delegate is copied before the null check, so a handler removed on another thread
            // between the check and the call cannot cause a NullReferenceException.
            var handle = OnStarted;
            if (handle != null)
            {
                handle(this, EventArgs.Empty);
            }
        }

        protected virtual void InvokeOnCompleted()
        {
            OutputLog(UnitCtlLogType.EVENT, "All Thread is Stopped");
			// ログを強制出力する
            _log.ForceOutputLog();
            var handle = OnCompleted;
            if (handle != null)
            {
                handle(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subscribed to the communication thread in Start. Each frame is logged with its header
        /// fields and command text before it is forwarded.
        /// </summary>
        protected virtual void InvokeOnNotifyMNetCommunication(object sender, UnitControlNotifyCommandEventArg e)
        {
            var frame = e.Frame;
            OutputLog(UnitCtlLogType.EVENT,
                $"MNETインターフェース通知({frame.Pr}) : {frame.Direction} SA={frame.Sa}, DA={frame.Da}, CC={frame.Cc}, BC={frame.Bc}, Cmd=\"{frame.Command.ToCommand(true)}\"");
            var handle = OnNotifyMNetCommunication;
            if (handle != null)
            {
                handle(sender, e);
            }
        }

        /// <summary>
        /// Reached from both the unit threads and the communication thread. Every unit thread is
        /// stopped before the error is forwarded, so one failing unit ends the whole group's run.
        /// </summary>
        protected virtual void InvokeOnError(object sender, UnitControlNotifyErrorEventArg e)
        {
            OutputLog(UnitCtlLogType.FATAL, $"Unitコントロール内でエラーが発生しました。処理を中断します。{Environment.NewLine}message={e.Message}, detail={e.Detail}");
            Stop();
            var handle = OnError;
            if (handle != null)
            {
                handle(sender, e);
            }
        }

        protected virtual void InvokeStartupCompleted(object sender, UnitControlEventArg e)
        {
            OutputLog(UnitCtlLogType.EVENT, "Unitコントロールの起動処理が完了しました。");
            var handle = OnStartupCompleted;
            if (handle != null)
            {
                handle(sender, e);
            }
        }

        private void OutputLog(UnitCtlLogType t, string msg)
        {
            _log.OutputLog($"[UnitControl]{t.ToString()} {msg}");
        }

        #region entry thread callback

        /// <summary>
        /// Records the reporting unit's status and acts only when every recorded status is Working.
        /// With units at 1 and 2, a report from unit 1 alone leaves unit 2 Stopped, so nothing
        /// happens. The later report from unit 2 completes the set, passes address 2 to
        /// SetMNetAddressForLoopback and raises OnStarted.
        /// </summary>
        private void OnUnitControlThreadStarted(object sender, UnitControlThreadEventArg e)
        {
            // 複数のスレッドから呼ばれるのでロック
            lock (_statusLock)
            {
                _manageInfos[e.Address].Status = e.Status;
                if (_manageInfos.All(x => x.Value.Status == UnitControlThread.ThreadStatus.Working))
                {
                    SetMNetAddressForLoopback(e.Address);   // 先にbstart等を送る場合はそのスレッドで通信呼び出してくる
                    InvokeOnStarted();
                }
            }
        }

        /// <summary>
        /// The wait for the communication thread happens while _statusLock is still held, so other
        /// unit callbacks block until the shutdown has finished.
        /// </summary>
        private void OnUnitControlThreadCompleted(object sender, UnitControlThreadEventArg e)
        {
            // 複数のスレッドから呼ばれるのでロック
            lock (_statusLock)
            {
                _manageInfos[e.Address].Status = e.Status;
                // Every report before the last one returns here; only the final one stops the
                // communication thread.
                if (_manageInfos.Any(x => x.Value.Status != UnitControlThread.ThreadStatus.Stopped))
                {
                    return;
                }

                UnsetMNetAddressForLoopback();

                var mre = new ManualResetEvent(false);

                var handle = new UnitControlCommunicationThread.CompletedHandler((o, eArg) =>
                {
                    // 子クラスでの終了処理が終わったら信号を送る
                    mre.Set();
                });

                // The handler is subscribed before Stop is called, so a completion raised during
                // Stop is not missed.
                _unitControlCommunicationThread.OnCompleted += handle;

                _unitControlCommunicationThread.Stop();

                mre.WaitOne();

                // 子クラスのイベントを削除
                _unitControlCommunicationThread.OnError -= InvokeOnError;
                _unitControlCommunicationThread.OnNotifyMNetCommunication -= InvokeOnNotifyMNetCommunication;
                _unitControlCommunicationThread.OnCompleted -= handle;

                InvokeOnCompleted();
            }
        }

        #endregion entry thread callback
    }
}
