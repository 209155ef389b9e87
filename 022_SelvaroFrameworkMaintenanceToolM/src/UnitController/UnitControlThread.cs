/*
 * Runs a unit-control library loaded from a DLL path in a timed loop on a BackgroundWorker,
 * bridging it to the M-NET communication thread. Each cycle takes up to five responses for this
 * address from the communication thread, retires as many frames from the sending queue, and
 * presents the rest of that queue as pending monitor frames. The cycle then feeds these and any
 * queued external requests into the input values, steps the library, and forwards the requests and
 * responses it produces. Initialize must run before Start because it creates both queues and the
 * three value sets the loop reads. Start and Stop move Status through Working, Stopping and
 * Stopped, and the On events report each change.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    public class UnitControlThread : IDisposable
    {
        private int _address = -1;
        /// <summary>
        /// Ring buffer of the last ten cycle times in milliseconds, written by Main and averaged by
        /// CycleAverage.
        /// </summary>
        private readonly long[] _cycleMeasurements;
        private readonly int _cycleMeasurementMax = 10;
        private readonly UnitCtlLibrary _unitCtrLib;
        private readonly BackgroundWorker _bkMain;
        private bool _isStopRequest;
        private readonly UnitControlCommunicationThread _unitControlCommunicationThread;
        private UnitCtrDspMaster _confVals;
        private UnitCtrDspMaster _inVals;
        private UnitCtrDspMaster _outVals;
        /// <summary>
        /// HD and CM of the request whose first appearance marks the plug-in's start-up as done.
        /// The product's codes are not in the checkout; these are chosen (HD 01, CM 00).
        /// </summary>
        private const string mnetphcdefhd = "01";
        private const string mnetphcdefcm = "00";

        public event StartedHandler OnStarted;

        public event CompletedHandler OnCompleted;

        public event StartupCompletedHandler OnStartupCompleted;

        public event ErrorHandler OnError;

        /// <summary>
        /// Frames sent to the communication thread that have not yet been matched by a response.
        /// </summary>
        private LockQueue<MnetCommandFrame> _sendingQueue { get; set; }

        /// <summary>
        /// Frames handed in through Request, drained in full at the start of the next cycle.
        /// </summary>
        private LockQueue<MnetCommandFrame> _requestQueue { get; set; }

        public int Address
        {
            get { return _address; }
        }

        public UnitCtrDspMaster ConfigValues
        {
            get { return _confVals; }
        }

        public UnitCtrDspMaster InputValues
        {
            get { return _inVals; }
        }

        public UnitCtrDspMaster OutputValues
        {
            get { return _outVals; }
        }

        public UnitCtrLibInfo UnitLibInfo
        {
            get { return _unitCtrLib.LibInfo; }
        }

        /// <summary>
        /// Cycle period in milliseconds; zero or negative means the library's own DeltaT is used
        /// when Main starts.
        /// </summary>
        public int DeltaT { get; set; }

        public ThreadStatus Status { get; private set; }

        public int CycleAverage
        {
            // Averages all ten slots, including those not yet written, with integer truncation;
            // after two 100 ms cycles it reports 20.
            get { return (int)_cycleMeasurements.Average(); }
        }

        public bool IsStartup { get; private set; }

        public UnitControlThread(string dllPath, UnitControlCommunicationThread comThread)
        {
            _unitCtrLib = new UnitCtlLibrary(dllPath);
            _cycleMeasurements = new long[_cycleMeasurementMax];
            Status = ThreadStatus.Stopped;
            IsStartup = false;
            _isStopRequest = false;
            _unitControlCommunicationThread = comThread;

            _bkMain = new BackgroundWorker();
            _bkMain.DoWork += new DoWorkEventHandler(Main);
            _bkMain.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MainCompleted);
        }

        /// <summary>
        /// Settings from initParams overwrite config values before the library's Init sees them,
        /// and the config values are then copied into input values by name.
        /// </summary>
        public void Initialize(int address, IDictionary<string, string> initParams)
        {
            _address = address;
            _sendingQueue = new LockQueue<MnetCommandFrame>();
            _requestQueue = new LockQueue<MnetCommandFrame>();
            _unitCtrLib.GetConfigValueInfo(out _confVals);
            _unitCtrLib.GetInputValueInfo(out _inVals);
            _unitCtrLib.GetOutputValueInfo(out _outVals);

            foreach (var pair in initParams)
            {
                _confVals.SetVal(pair.Key, pair.Value, false);
            }
            _unitCtrLib.Init(ref _confVals);
            _confVals.ForEach(WriteInInputValue);
        }

        /// <summary>
        /// Any exception is swallowed, so if one Dispose call throws, the later ones in this block
        /// do not run.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_inVals != null)
                {
                    _inVals.Dispose();
                }
                if (_outVals != null)
                {
                    _outVals.Dispose();
                }
                if (_confVals != null)
                {
                    _confVals.Dispose();
                }
                _unitCtrLib.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A second Start while Working only raises OnStarted again, and Start while Stopping is
        /// ignored; RunWorkerAsync is reached only from Stopped.
        /// </summary>
        public void Start()
        {
            if (Status == ThreadStatus.Working)
            {
                InvokeOnStarted();
                return;
            }
            if (Status == ThreadStatus.Stopping)
            {
                return;
            }
            Status = ThreadStatus.Working;
            _isStopRequest = false;
            _bkMain.RunWorkerAsync();
        }

        /// <summary>
        /// Only sets a flag; the loop ends at its next check, which can be up to one full cycle
        /// including the sleep, and MainCompleted then raises OnCompleted.
        /// </summary>
        public void Stop()
        {
            if (Status == ThreadStatus.Stopped)
            {
                InvokeOnCompleted();
                return;
            }
            if (Status == ThreadStatus.Stopping)
            {
                return;
            }

            Status = ThreadStatus.Stopping;
            _isStopRequest = true;
        }

        #region Private Methods

        /// <summary>
        /// Runs on the worker thread, so OnStarted, OnStartupCompleted and OnError handlers raised
        /// from here run off the caller's thread.
        /// </summary>
        private void Main(object sender, DoWorkEventArgs e)
        {
            InvokeOnStarted();
            DeltaT = DeltaT <= 0 ? _unitCtrLib.LibInfo.DeltaT : DeltaT;
            var sw = new Stopwatch();
            int cycle = 0;

            try
            {
                while (!_isStopRequest)
                {
                    sw.Reset();
                    sw.Start();

                    // Responses come from the shared communication instance; each one retires the
                    // oldest frame in the sending queue. With three frames pending and two
                    // responses, one frame stays and is added below as a monitor frame, so
                    // monitorFrames holds three entries.
                    var monitorFrames = UnitControlCommunicationThread.GetInstance().DequeueResponses(_address, 5);
                    _sendingQueue.Dequeue(monitorFrames.Count);
                    monitorFrames.AddRange(_sendingQueue.PeekAll().Select(n => new MnetMonitorFrame(n)));

                    // Request frames and monitor frames reach the library together in one call,
                    // before Execute steps it.
                    _inVals.SetMnetCommandFrames(_requestQueue.DequeueAll(), monitorFrames);
                    Execute();

                    List<MnetCommandFrame> requests;
                    List<MnetCommandFrame> responses;
                    _outVals.GetMnetCommandFrames(_address, out requests, out responses);
                    if (requests.Count > 0)
                    {
                        // IsStartup is set only here and never cleared, so OnStartupCompleted
                        // fires at most once per instance, even across a Stop and a later Start.
                        if (!IsStartup)
                        {
                            if (requests.Any(n => n.Command.HD == mnetphcdefhd && n.Command.CM == mnetphcdefcm))
                            {
                                IsStartup = true;
                                InvokeStartupCompleted();
                            }
                        }
                        // Requests also stay in the sending queue until later responses retire
                        // them.
                        _unitControlCommunicationThread.EnqueueRequests(requests);
                        _sendingQueue.Enqueue(requests);
                    }
                    if (responses.Count > 0)
                    {
                        _unitControlCommunicationThread.EnqueueResponses(responses);
                    }

                    var el = (long)sw.Elapsed.TotalMilliseconds;
                    // Sleeps for the rest of the period, or 10 ms if the work overran. With DeltaT
                    // 100 and 30 ms elapsed it sleeps 70 ms; with 120 ms elapsed it sleeps 10 ms.
                    Thread.Sleep(el > DeltaT ? 10 : (int)(DeltaT - el));

                    sw.Stop();
                    el = (long)sw.Elapsed.TotalMilliseconds;

                    // The recorded time includes the sleep, so a cycle that did not overrun
                    // measures close to DeltaT.
                    _cycleMeasurements[cycle++] = el;
                    cycle = cycle >= _cycleMeasurementMax ? 0 : cycle;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop; MainCompleted then marks the thread Stopped.
                InvokeOnError(new UnitControlNotifyErrorEventArg { Detail = ex });
            }

        }

        /// <summary>
        /// Can be called from any thread because LockQueue locks each access; the frame is used in
        /// the next cycle.
        /// </summary>
        public void Request(MnetCommandFrame frame)
        {
            _requestQueue.Enqueue(frame);
        }

        /// <summary>
        /// Set, Step and Get run in this order, so the outputs always come from a step over the
        /// inputs just written.
        /// </summary>
        private void Execute()
        {
            _unitCtrLib.Set(ref _inVals);
            _unitCtrLib.Step();
            _unitCtrLib.Get(ref _outVals);
        }

        #endregion

        #region Private EventHandler

        /// <summary>
        /// Runs when the worker ends, which always leaves the thread Stopped. It only raises
        /// OnCompleted when Stop was requested, not after an error exit.
        /// </summary>
        private void MainCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Status = ThreadStatus.Stopped;
            if (_isStopRequest)
            {
                InvokeOnCompleted();
            }
        }

        /// <summary>
        /// Config values with empty data are skipped, which leaves the matching input value as the
        /// library supplied it.
        /// </summary>
        private void WriteInInputValue(UnitCtrDspMasterModel val)
        {
            // A config value without data (not in the settings) leaves the input value empty.
            if (val.Data != "")
            {
                _inVals.SetVal(val.Name, val.Data, false);
            }
        }

        #endregion

        #region Events Method

        protected virtual void InvokeOnStarted()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null call.
            var eventHandler = OnStarted;
            if (eventHandler != null)
            {
                // Status is read when the event is raised: Working when raised from Main, and
                // Working or Stopped when raised from Start or Stop.
                eventHandler(this, new UnitControlThreadEventArg() { Address = _address, Status = Status });
            }
        }

        protected virtual void InvokeOnCompleted()
        {
            var eventHandler = OnCompleted;
            if (eventHandler != null)
            {
                eventHandler(this, new UnitControlThreadEventArg() { Address = _address, Status = Status });
            }
        }

        protected virtual void InvokeOnError(UnitControlNotifyErrorEventArg ex)
        {
            var eventHandler = OnError;
            if (eventHandler != null)
            {
                eventHandler(this, ex);
            }
        }

        /// <summary>
        /// Raised only from Main, the first time a request matching the start-up HD and CM is
        /// produced.
        /// </summary>
        protected virtual void InvokeStartupCompleted()
        {
            var eventHandler = OnStartupCompleted;
            if (eventHandler != null)
            {
                eventHandler(this, new UnitControlEventArg() { Address = _address });
            }
        }

        #region Events Delegate

        /// <summary>ユニット制御スレッド開始イベントデリゲート</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ユニット制御スレッド開始イベント引数</param>
        public delegate void StartedHandler(object sender, UnitControlThreadEventArg e);

        /// <summary>ユニット制御スレッド終了イベントデリゲート</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ユニット制御スレッド終了イベント引数</param>
        public delegate void CompletedHandler(object sender, UnitControlThreadEventArg e);

        public delegate void StartupCompletedHandler(object sender, UnitControlEventArg e);

        /// <summary>エラーイベントデリゲート</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">エラーイベント引数</param>
        public delegate void ErrorHandler(object sender, UnitControlNotifyErrorEventArg e);

        /// <summary>受信イベントデリゲート</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">受信イベント引数</param>
        public delegate void NotifyReceiveCommandHandler(object sender, UnitControlNotifyCommandEventArg e);

        /// <summary>送信イベントデリゲート</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">送信イベント引数</param>
        public delegate void NotifySendCommandHandler(object sender, UnitControlNotifyCommandEventArg e);

        #endregion

        #endregion

        #region ThreadStatus

        /// <summary>ユニット制御スレッドの状態を表す列挙型</summary>
        public enum ThreadStatus
        {
            /// <summary>作動中</summary>
            Working,
            /// <summary>停止中</summary>
            Stopping,
            /// <summary>停止</summary>
            Stopped
        }
        #endregion
    }
}
