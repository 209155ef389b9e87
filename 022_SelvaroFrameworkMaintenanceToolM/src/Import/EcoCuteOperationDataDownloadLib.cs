/*
 * Downloads stored operation data from one unit over the Mnet link into a tab-separated file,
 * using a queue-fed state machine. Public calls and background request completions only enqueue
 * events. EcoCuteOperationDataDownloadMain dequeues them and runs the handler that the state/event
 * table selects, which sends the next request and moves State on. The steps are function
 * identification, a license hand-off, a start notification, the monitor target command list,
 * identification frames, date/time entries, and then operation data written in batches. Each
 * completion stores its parsed response in a field before enqueuing, and the handler reads that
 * field after dequeuing.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;
    using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
    using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary;

    /// <summary>
    /// To use it, construct it, call Start, and run EcoCuteOperationDataDownloadMain, which blocks
    /// until the download ends and returns the result. Cancel and SetLicense may be called
    /// meanwhile. IsFinish is never cleared, so one instance carries out one download.
    /// </summary>
    public class EcoCuteOperationDataDownloadLib
    {
        /// <summary>
        /// Status-only reports pass -1 as the percentage, and the operation data phase passes a
        /// computed percentage. The user state carries an EcoCuteOperationDataDownloadProgressModel
        /// status. Handlers run synchronously on whichever thread reports, which includes callers
        /// of Start, Cancel and SetLicense.
        /// </summary>
        public event ProgressChangedEventHandler OnProgressChanged;
        /// <summary>
        /// Raised once function identification shows that the unit supports the download. The
        /// machine then waits in s03 until SetLicense is called.
        /// </summary>
        public event SetLicenseRequestEventHandler OnSetLicenseRequested;

        /// <summary>
        /// Batch size in serials. When SerialNo reaches a nonzero multiple of this, the rows
        /// collected so far are appended to the file before more data is requested.
        /// </summary>
        private const int FILE_OUTPUT_SERIAL_THRESHOLD = 50;
        private ILogOutput _processLog;

        /// <summary>
        /// Static, so every instance shares this one lock around its own queue.
        /// </summary>
        private static object _eventLock = new object();

        private MainteToolNetLibrary MainteToolNetPackage { get; set; }
        private Edition Edition { get; set; }
        private CultureInfo MainThreadCulture { get; set; }
        /// <summary>
        /// Written into the file header as the application version, and is empty when not supplied.
        /// </summary>
        private string BralefenVersion { get; set; }

        /// <summary>
        /// Filled in by whichever handler ends the run, then returned by the main loop.
        /// </summary>
        private EcoCuteOperationDataDownloadResultModel EcoCuteOperationDataDownloadResult { get; set; }

        private int TargetUnitAddress { get; set; }
        private UnitAttribute TargetUnitAttribute { get; set; }
        /// <summary>
        /// Set when the output file is created. The cancel and failure paths also use it to delete
        /// the partial file.
        /// </summary>
        private string OutputFilePath { get; set; }

        /// <summary>
        /// Display columns sorted by GridNo, then Col. This order sets both the column-name line
        /// and the value order in every data row.
        /// </summary>
        private List<MonitorDispTbl> DispTableList { get; set; }

        /// <summary>
        /// Copied into the result when the loop ends. Only the cancel handlers set it.
        /// </summary>
        private bool IsCancel { get; set; }
        /// <summary>
        /// Every terminating handler sets this. The main loop exits as soon as a handler returns
        /// with it true.
        /// </summary>
        private bool IsFinish { get; set; }

        /// <summary>
        /// Starts at s01_Starting, the enum's zero value, so a new instance reacts only to
        /// e01_Start.
        /// </summary>
        private EcoCuteOperationDataDownloadState State { get; set; }
        private Queue<EcoCuteOperationDataDownloadEvent> EventQueue { get; set; }

        /// <summary>
        /// Compared with MonitorTargetCommandInfo.CommandIndex, not with list position, when the
        /// command to send is picked. It counts from 0 up to the command count minus 1.
        /// </summary>
        private int OPIndex { get; set; }
        /// <summary>
        /// 1-based frame number sent with each data identification request.
        /// </summary>
        private int FrameIndex { get; set; }
        private int FrameCount { get; set; }
        /// <summary>
        /// Serial being requested. It advances by 2 during date/time collection and by 1 during
        /// operation data collection.
        /// </summary>
        private int SerialNo { get; set; }
        /// <summary>
        /// Last serial already written to the file. It is -1 before the first batch, so the first
        /// batch starts at serial 0.
        /// </summary>
        private int LastSerialNo { get; set; }
        private FunctionIdentifyMonResModel FunctionIdentifyMonitorResponse { get; set; }
        /// <summary>
        /// Set by the notification completion handler before it queues e03, and read by the e03
        /// handler.
        /// </summary>
        private bool IsOperationDataDownloadNotificationOK { get; set; }

        private List<MonitorTargetCommandInfo> MonitorTargetCommandList { get; set; }

        private DataIdentificationFrameInfoModel DataIdentificationMonitorInfo { get; set; }
        private List<DataIdentificationFrameInfoModel> DataIdentificationMonitorList { get; set; }

        /// <summary>
        /// Latest date/time reply. The e06 handler reads its entries at index 0 and 1.
        /// </summary>
        private List<OperationDataDateTimeInfoModel> OperationDataDateTimeInfo { get; set; }
        /// <summary>
        /// Every valid date/time entry collected. Its count is the progress denominator, and
        /// whether it holds SerialNo + 1 decides when the download ends.
        /// </summary>
        private List<OperationDataDateTimeInfoModel> OperationDataDateTimeInfoList { get; set; }

        /// <summary>
        /// Latest operation data reply, appended to the list by the e07 handler.
        /// </summary>
        private OperationDataMonitorInfoModel OperationDataMonitorInfo { get; set; }
        /// <summary>
        /// All operation data replies of the run. The writer picks them out by SerialNo.
        /// </summary>
        private List<OperationDataMonitorInfoModel> OperationDataMonitorInfoList { get; set; }

        /// <summary>
        /// Indexed as [(int)State, (int)event], so both enums' integer values must stay aligned
        /// with the table layout.
        /// </summary>
        private EcoCuteOperationDataDownloadProc[,] _EcoCuteOperationDataDownloadTable;


        /// <summary>
        /// Only stores dependencies and builds the table. Nothing is sent to the unit until Start.
        /// </summary>
        public EcoCuteOperationDataDownloadLib(MainteToolNetLibrary mtNetPack, Edition edition, CultureInfo mainThreadCulture, string bralefenVersion = "")
        {
            this.MainteToolNetPackage = mtNetPack;
            this.Edition = edition;
            this.MainThreadCulture = mainThreadCulture;
            this.BralefenVersion = bralefenVersion;

            this._processLog = LogManager.GetLogOutputInstance(LogType.MainteToolLog);
            setEcoCuteOperationDataDownloadTable();

            // The queue must exist before Start or any completion handler enqueues.
            this.EventQueue = new Queue<EcoCuteOperationDataDownloadEvent>();

            this.EcoCuteOperationDataDownloadResult = new EcoCuteOperationDataDownloadResultModel();
        }


        /// <summary>
        /// Sends nothing itself: it reports Starting and queues e01_Start, which the main loop
        /// handles in s01 by issuing the function identification request.
        /// </summary>
        public void Start(int targetUnitAddress)
        {
            this.TargetUnitAddress = targetUnitAddress;
            // The attribute found here later supplies the table number, the conversion tables and
            // the file header, so the address must be known to UnitInfoManager.
            this.TargetUnitAttribute = this.MainteToolNetPackage.UnitInfoManager.UnitAttributeInfo[this.TargetUnitAddress];

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.Starting });
            this.raiseEvent(EcoCuteOperationDataDownloadEvent.e01_Start);
        }


        /// <summary>
        /// What happens depends on the state when the event is dequeued. It is ignored in s01. In
        /// s02 and s03 the run ends at once. In s04 to s07 the End notification is also sent, and
        /// in s08 and s09 the output file is deleted as well.
        /// </summary>
        public void Cancel()
        {
            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.UserCanceling });
            this.raiseEvent(EcoCuteOperationDataDownloadEvent.e90_NotifyUserCancel);
        }


        /// <summary>
        /// Queues e80, which only s03 acts on, by sending the Start download notification.
        /// </summary>
        public void SetLicense()
        {
            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.SetLicenseWaiting });
            this.raiseEvent(EcoCuteOperationDataDownloadEvent.e80_NotifyEcoCuteLicenseSet);
        }

        /// <summary>
        /// Runs on the caller's thread until a handler sets IsFinish, then copies IsCancel into the
        /// result it returns.
        /// </summary>
        public EcoCuteOperationDataDownloadResultModel EcoCuteOperationDataDownloadMain()
        {
            // The supplied culture is applied to this thread, so date and number formatting in the
            // output file follow it rather than this thread's own default.
            Thread.CurrentThread.CurrentCulture = this.MainThreadCulture;
            Thread.CurrentThread.CurrentUICulture = this.MainThreadCulture;

            while (this.IsFinish == false)
            {
                // An empty queue yields e00_None, whose cell is idle in every state. The loop
                // therefore sleeps about 100 ms between polls instead of spinning.
                EcoCuteOperationDataDownloadEvent dequeuedEvent = this.dequeueEvent();
                if (dequeuedEvent != EcoCuteOperationDataDownloadEvent.e00_None)
                {
                    // Only real events are logged, each with the state it arrived in.
                    this._processLog.OutputLog(string.Format(English.LogWriteStrVal, State.ToString(), dequeuedEvent.ToString()));
                }

                // Events that mean nothing in the current state also land on idle, so they are
                // consumed and dropped. For example, a late e91 that arrives while in s03 is
                // ignored.
                _EcoCuteOperationDataDownloadTable[(int)this.State, (int)dequeuedEvent]();
            }

            this.EcoCuteOperationDataDownloadResult.IsCancel = this.IsCancel;
            return this.EcoCuteOperationDataDownloadResult;
        }

        /// <summary>
        /// Returns e00_None instead of blocking when the queue is empty.
        /// </summary>
        private EcoCuteOperationDataDownloadEvent dequeueEvent()
        {
            EcoCuteOperationDataDownloadEvent dequeuedEvent = EcoCuteOperationDataDownloadEvent.e00_None;

            lock (_eventLock)
            {
                if (this.EventQueue.Count > 0)
                {
                    dequeuedEvent = this.EventQueue.Dequeue();
                }
            }
            return dequeuedEvent;
        }


        /// <summary>
        /// Callers include the public methods, the BackgroundWorker completion handlers and
        /// handlers on the loop thread. The lock keeps the Queue consistent across them.
        /// </summary>
        private void raiseEvent(EcoCuteOperationDataDownloadEvent newEvent)
        {
            lock (_eventLock)
            {
                this.EventQueue.Enqueue(newEvent);
            }
        }

        private void reportEventProgressChanged(int progressPercentage)
        {
            if (this.OnProgressChanged != null)
            {
                this.OnProgressChanged(this, new ProgressChangedEventArgs(progressPercentage, null));
            }
        }

        /// <summary>
        /// Skips silently when there is no subscriber. Subscribers run synchronously before this
        /// returns.
        /// </summary>
        private void reportEventProgressChanged(int progressPercentage, object userState)
        {
            if (this.OnProgressChanged != null)
            {
                this.OnProgressChanged(this, new ProgressChangedEventArgs(progressPercentage, userState));
            }
        }


        /// <summary>
        /// Every request follows the same pattern: a new BackgroundWorker, a blocking poll in
        /// DoWork, and the event queued in RunWorkerCompleted. This method returns at once, so the
        /// calling handler can set State right after it.
        /// </summary>
        private void doFunctionIdentifyMonitorCommunication()
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_FunctionIdentifyMonitorCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_FunctionIdentifyMonitorCommunication);

            bGWorker_Comm.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the loop thread. Any exception from polling or parsing reaches the completion
        /// handler as e.Error.
        /// </summary>
        private void bGWorker_Comm_DoWork_FunctionIdentifyMonitorCommunication(object sender, DoWorkEventArgs e)
        {
            SessionInfo sendSession = MnetCommandsGenerator.FunctionIdentifyMonReq(this.TargetUnitAddress);

            FunctionIdentifyMonResModel functionIdentifyMonitorResponse;
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.FunctionIdentifyMonRes(this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress), out functionIdentifyMonitorResponse);

            // Bundles the analyzer verdict with the parsed reply, so the completion handler can
            // cast Parameter back to the type it expects.
            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = functionIdentifyMonitorResponse };
            e.Result = commResult;
        }

        /// <summary>
        /// An exception and any non-OK verdict both become e91. The reply is stored before e02 is
        /// queued, so setSetLicenseWaitingState finds it set.
        /// </summary>
        private void bGWorker_Comm_RunWorkerCompleted_FunctionIdentifyMonitorCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
            }
            else
            {
                CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
                if (commResult.Result == MnetCommandAnalyzerResult.OK)
                {
                    FunctionIdentifyMonResModel functionIdentifyMonitorResponse = commResult.Parameter as FunctionIdentifyMonResModel;
                    this.FunctionIdentifyMonitorResponse = functionIdentifyMonitorResponse;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e02_FunctionMonitorResponse);
                }
                else
                {
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                }
            }
        }


        /// <summary>
        /// The mode travels as the worker argument. Start opens the download. End is sent on
        /// success, on cancel from s04 onward, and when writing a batch fails.
        /// </summary>
        private void doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode mode)
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_OperationDataDownloadNotificationCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_OperationDataDownloadNotificationCommunication);

            bGWorker_Comm.RunWorkerAsync(mode);
        }

        private void bGWorker_Comm_DoWork_OperationDataDownloadNotificationCommunication(object sender, DoWorkEventArgs e)
        {
            MnetCommandsGenerator.EOperationDataDownloadNotificationMode mode = (MnetCommandsGenerator.EOperationDataDownloadNotificationMode)e.Argument;

            SessionInfo sendSession = MnetCommandsGenerator.OperationDataDownloadNotificationReq(this.TargetUnitAddress, mode);
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.OperationDataDownloadNotificationRes(this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress));

            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = null };
            e.Result = commResult;
        }

        /// <summary>
        /// OK and NG_BadAnswer both queue e03, with the flag set to true and false respectively,
        /// and NG_NoAnswer queues e91. Any other verdict queues nothing, so the machine stays in
        /// its state until another event such as a cancel arrives. End notifications are sent only
        /// from handlers that also set IsFinish, so their events are never dequeued.
        /// </summary>
        private void bGWorker_Comm_RunWorkerCompleted_OperationDataDownloadNotificationCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                return;
            }

            CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
            switch (commResult.Result)
            {
                case MnetCommandAnalyzerResult.OK:
                    this.IsOperationDataDownloadNotificationOK = true;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e03_OperationDataDownloadNotificationResponse);
                    break;

                case MnetCommandAnalyzerResult.NG_BadAnswer:
                    this.IsOperationDataDownloadNotificationOK = false;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e03_OperationDataDownloadNotificationResponse);
                    break;

                case MnetCommandAnalyzerResult.NG_NoAnswer:
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                    break;
            }
        }


        /// <summary>
        /// Requests the list of commands that make up operation data for the unit, in
        /// OperationDataMonitor mode.
        /// </summary>
        private void doMonitorTargetCommandMonitorCommunication()
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_MonitorTargetCommandMonitorCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_MonitorTargetCommandMonitorCommunication);

            bGWorker_Comm.RunWorkerAsync();
        }

        private void bGWorker_Comm_DoWork_MonitorTargetCommandMonitorCommunication(object sender, DoWorkEventArgs e)
        {
            SessionInfo sendSession = MnetCommandsGenerator.MonitorTargetCommandMonReq(this.TargetUnitAddress, MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationDataMonitor);

            List<MonitorTargetCommandInfo> monitorTargetCommandList;
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.MonitorTargetCommandMonitorRes(this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress), MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationDataMonitor, out monitorTargetCommandList);

            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = monitorTargetCommandList };
            e.Result = commResult;
        }

        /// <summary>
        /// On OK, the reply list replaces MonitorTargetCommandList before e04 is queued.
        /// </summary>
        private void bGWorker_Comm_RunWorkerCompleted_MonitorTargetCommandMonitorCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
            }
            else
            {
                CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
                if (commResult.Result == MnetCommandAnalyzerResult.OK)
                {
                    List<MonitorTargetCommandInfo> monitorTargetCommandList = commResult.Parameter as List<MonitorTargetCommandInfo>;
                    MonitorTargetCommandList = monitorTargetCommandList;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e04_MonitorTargetCommandMonitorResponse);
                }
                else
                {
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                }
            }
        }


        /// <summary>
        /// DoWork reads OPIndex and FrameIndex when it runs. Handlers change them only just before
        /// starting the next request, so each request sees the values set for it.
        /// </summary>
        private void doDataIdentificationMonitorCommunication()
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_DataIdentificationMonitorCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_DataIdentificationMonitorCommunication);

            bGWorker_Comm.RunWorkerAsync();
        }

        private void bGWorker_Comm_DoWork_DataIdentificationMonitorCommunication(object sender, DoWorkEventArgs e)
        {
            // The command is chosen by CommandIndex equal to OPIndex. If there is no match, the
            // property access throws inside DoWork and the run ends with e91.
            SessionInfo sendSession = MnetCommandsGenerator.DataIdentificationMonReq(this.TargetUnitAddress, this.MonitorTargetCommandList.Find(m => m.CommandIndex == this.OPIndex).OPString, MnetCommandsGenerator.EDataIdentificationMonitorMode.OperationDataMonitor, this.FrameIndex);
            string responseCommand = this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress);

            DataIdentificationFrameInfoModel dataIdentificationFrameInfo;
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.DataIdentificationMonitorRes(responseCommand, out dataIdentificationFrameInfo);
            // TableNo and CommandNo are added here rather than by the analyzer. CommandNo is
            // OPIndex + 1, so the first command is 1. TableNo later indexes the conversion table,
            // and CommandNo becomes RxPos1.
            dataIdentificationFrameInfo.TableNo = MonitorCommandAnalyzer.GetTableFile(responseCommand, this.TargetUnitAttribute);
            dataIdentificationFrameInfo.CommandNo = this.OPIndex + 1;

            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = dataIdentificationFrameInfo };
            e.Result = commResult;
        }

        private void bGWorker_Comm_RunWorkerCompleted_DataIdentificationMonitorCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
            }
            else
            {
                CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
                if (commResult.Result == MnetCommandAnalyzerResult.OK)
                {
                    DataIdentificationFrameInfoModel dataIdentificationMonitorInfo = commResult.Parameter as DataIdentificationFrameInfoModel;
                    this.DataIdentificationMonitorInfo = dataIdentificationMonitorInfo;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e05_DataIdentificationMonitorResponse);
                }
                else
                {
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                }
            }
        }


        private void doOperationDataDateTimeMonitorCommunication()
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_OperationDataDateTimeMonitorCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_OperationDataDateTimeMonitorCommunication);

            bGWorker_Comm.RunWorkerAsync();
        }

        private void bGWorker_Comm_DoWork_OperationDataDateTimeMonitorCommunication(object sender, DoWorkEventArgs e)
        {
            SessionInfo sendSession = MnetCommandsGenerator.OperationDataDateTimeMonReq(this.TargetUnitAddress, this.SerialNo);

            List<OperationDataDateTimeInfoModel> operationDataDateTimeInfo;
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.OperationDataDateTimeMonitorRes(this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress), out operationDataDateTimeInfo);

            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = operationDataDateTimeInfo };
            e.Result = commResult;
        }

        private void bGWorker_Comm_RunWorkerCompleted_OperationDataDateTimeMonitorCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
            }
            else
            {
                CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
                if (commResult.Result == MnetCommandAnalyzerResult.OK)
                {
                    List<OperationDataDateTimeInfoModel> operationDataDateTimeInfo = commResult.Parameter as List<OperationDataDateTimeInfoModel>;
                    this.OperationDataDateTimeInfo = operationDataDateTimeInfo;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e06_OperationDataDateTimeMonitorResponse);
                }
                else
                {
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                }
            }
        }


        /// <summary>
        /// Requests one command's data for the current SerialNo. OPIndex selects the command, as in
        /// the identification phase.
        /// </summary>
        private void doOperationDataMonitorCommunication()
        {
            BackgroundWorker bGWorker_Comm = new BackgroundWorker();
            bGWorker_Comm.DoWork += new DoWorkEventHandler(this.bGWorker_Comm_DoWork_OperationDataMonitorCommunication);
            bGWorker_Comm.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bGWorker_Comm_RunWorkerCompleted_OperationDataMonitorCommunication);

            bGWorker_Comm.RunWorkerAsync();
        }

        /// <summary>
        /// The same OPString is passed to the analyzer so it can parse the reply for that command.
        /// </summary>
        private void bGWorker_Comm_DoWork_OperationDataMonitorCommunication(object sender, DoWorkEventArgs e)
        {
            SessionInfo sendSession = MnetCommandsGenerator.OperationDataMonReq(this.TargetUnitAddress, this.MonitorTargetCommandList.Find(m => m.CommandIndex == this.OPIndex).OPString, this.SerialNo);

            OperationDataMonitorInfoModel operationDataMonitorInfo;
            MnetCommandAnalyzerResult analyzerResult = MnetCommandsAnalyzer.OperationDataMonitorRes(this.MainteToolNetPackage.MonManager.Polling(sendSession.RequestCommand, sendSession.SendAddress), this.MonitorTargetCommandList.Find(m => m.CommandIndex == this.OPIndex).OPString, out operationDataMonitorInfo);

            CommBackGroundWorkerResultModel commResult = new CommBackGroundWorkerResultModel() { Result = analyzerResult, Parameter = operationDataMonitorInfo };
            e.Result = commResult;
        }

        /// <summary>
        /// On OK, the reply is stored in OperationDataMonitorInfo before e07 is queued.
        /// </summary>
        private void bGWorker_Comm_RunWorkerCompleted_OperationDataMonitorCommunication(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
            }
            else
            {
                CommBackGroundWorkerResultModel commResult = e.Result as CommBackGroundWorkerResultModel;
                if (commResult.Result == MnetCommandAnalyzerResult.OK)
                {
                    OperationDataMonitorInfoModel operationDataMonitorInfo = commResult.Parameter as OperationDataMonitorInfoModel;
                    this.OperationDataMonitorInfo = operationDataMonitorInfo;
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e07_OperationDataMonitorDownload);
                }
                else
                {
                    this.raiseEvent(EcoCuteOperationDataDownloadEvent.e91_CommNoResponse);
                }
            }
        }


        /// <summary>
        /// Carries the analyzer verdict and the parsed payload from DoWork to RunWorkerCompleted.
        /// Parameter is null for the notification request.
        /// </summary>
        private class CommBackGroundWorkerResultModel
        {
            public MnetCommandAnalyzerResult Result { get; set; }
            public object Parameter { get; set; }
        }



        /// <summary>
        /// Rows are states in EcoCuteOperationDataDownloadState order, and columns are events in
        /// EcoCuteOperationDataDownloadEvent order. Every cell must name a handler, with idle for
        /// events that mean nothing in that state. Each instance has its own table, built by its
        /// constructor.
        /// </summary>
        private void setEcoCuteOperationDataDownloadTable()
        {
            // On the normal path, each state acts on its own response event: e01 in s01, e02 in
            // s02, e80 in s03, e03 in s04, and so on up to e08 in s09. Handlers that loop within a
            // phase leave State unchanged and rely on the same event arriving again.
            _EcoCuteOperationDataDownloadTable = new EcoCuteOperationDataDownloadProc[,] {
                {
                    //// s01_Starting
                    idle,                                                   //// e00_None
                    setFunctionIdentifyMonitorResponseWaitingState,         //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    idle,                                                   //// e90_NotifyUserCancel
                    idle,                                                   //// e91_CommNoResponse
                },
                {
                    //// s02_FunctionMonitorResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    setSetLicenseWaitingState,                              //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setUserCancelState,                                     //// e90_NotifyUserCancel
                    setCommNoResponseState,                                 //// e91_CommNoResponse
                },
                {
                    //// s03_SetLicenseWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    setOperationDataDownloadNotificationWaitingState,       //// e80_NotifyEcoCuteLicenseSet
                    setUserCancelState,                                     //// e90_NotifyUserCancel
                    idle,                                                   //// e91_CommNoResponse
                },
                {
                    //// s04_OperationDataDownloadNotificationResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    setOperationDataDownloadNotificationNGState,            //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataDownloadNotificationEndThenUserCancel,  //// e90_NotifyUserCancel
                    setCommNoResponseState,                                 //// e91_CommNoResponse
                },
                {
                    //// s05_MonitorTargetCommandMonitorResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    setDataIdentificationMonitorResponseWaitingState,       //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataDownloadNotificationEndThenUserCancel,  //// e90_NotifyUserCancel
                    setCommNoResponseState,                                 //// e91_CommNoResponse
                },
                {
                    //// s06_DataIdentificationMonitorResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    setOperationDataDateTimeMonitorResponseWaitingState,    //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataDownloadNotificationEndThenUserCancel,  //// e90_NotifyUserCancel
                    setCommNoResponseState,                                 //// e91_CommNoResponse
                },
                {
                    //// s07_OperationDataDateTimeMonitorResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    setOperationDataMonitorResponseWaitingState,            //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataDownloadNotificationEndThenUserCancel,  //// e90_NotifyUserCancel
                    setCommNoResponseState,                                 //// e91_CommNoResponse
                },
                {
                    //// s08_OperationDataMonitorResWaiting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    setOperationDataWriteStart,                             //// e07_OperationDataMonitorDownload
                    idle,                                                   //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataWriteEndThenUserCancel,                 //// e90_NotifyUserCancel
                    setOperationDataWriteEndThenCommNoResponseState,        //// e91_CommNoResponse
                },
                {
                    //// s09_OperationDataWriting
                    idle,                                                   //// e00_None
                    idle,                                                   //// e01_Start
                    idle,                                                   //// e02_FunctionMonitorResponse
                    idle,                                                   //// e03_OperationDataDownloadNotificationResponse
                    idle,                                                   //// e04_MonitorTargetCommandMonitorResponse
                    idle,                                                   //// e05_DataIdentificationMonitorResponse
                    idle,                                                   //// e06_OperationDataDateTimeMonitorResponse
                    idle,                                                   //// e07_OperationDataMonitorDownload
                    setDownloadEndState,                                    //// e08_OperationDataWriteStart
                    idle,                                                   //// e80_NotifyEcoCuteLicenseSet
                    setOperationDataWriteEndThenUserCancel,                 //// e90_NotifyUserCancel
                    idle,                                                   //// e91_CommNoResponse
                },
            };
        }


        /// <summary>
        /// Serves both the empty-queue poll and ignored events, so each ignored event also costs
        /// one 100 ms pause.
        /// </summary>
        private void idle()
        {
            Thread.Sleep(100);
        }

        /// <summary>
        /// The request starts before State changes. Its completion event still cannot be handled
        /// early, because only this loop thread dequeues, and only after this handler returns.
        /// </summary>
        private void setFunctionIdentifyMonitorResponseWaitingState()
        {
            this.doFunctionIdentifyMonitorCommunication();

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.FunctionMonitorResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s02_FunctionMonitorResWaiting;
        }

        /// <summary>
        /// Ends with InvalidModel unless the unit reports support for both operation data download
        /// and individual identification response. Otherwise it asks the subscriber for a license
        /// and waits in s03 for e80.
        /// </summary>
        private void setSetLicenseWaitingState()
        {
            if ((this.FunctionIdentifyMonitorResponse.CanOperationDataDownload == false) || (this.FunctionIdentifyMonitorResponse.CanIdentificationIndividualResponse == false))
            {
                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.InvalidModel;
                this.IsFinish = true;
                return;
            }

            // Subscribers run synchronously here on the loop thread, so a subscriber that calls
            // SetLicense directly only queues e80 for the next pass.
            this.OnSetLicenseRequested(this, new EventArgs());

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.SetLicenseWaiting });
            this.State = EcoCuteOperationDataDownloadState.s03_SetLicenseWaiting;
        }

        /// <summary>
        /// Used in s02 and s03, where no download notification has gone out yet, so nothing is sent
        /// to the unit.
        /// </summary>
        private void setUserCancelState()
        {
            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.UserCancel;
            this.IsCancel = true;
            this.IsFinish = true;
        }

        /// <summary>
        /// Ends without sending anything. It is used from s02 and from s04 to s07, where no output
        /// file exists yet.
        /// </summary>
        private void setCommNoResponseState()
        {
            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.CommNoResponse;
            this.IsFinish = true;
        }

        /// <summary>
        /// Reached only after e80, so the Start notification always follows the license step.
        /// </summary>
        private void setOperationDataDownloadNotificationWaitingState()
        {
            this.doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode.Start);

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataDownloadNotificationResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s04_OperationDataDownloadNotificationResWaiting;
        }

        /// <summary>
        /// Handles both outcomes of e03. A false flag ends the run with
        /// FailedNotifyOperationDataDownload and sends no End. A true flag starts the monitor
        /// target command request and moves to s05.
        /// </summary>
        private void setOperationDataDownloadNotificationNGState()
        {
            if (this.IsOperationDataDownloadNotificationOK == false)
            {
                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.FailedNotifyOperationDataDownload;
                this.IsFinish = true;
                return;
            }

            this.MonitorTargetCommandList = new List<MonitorTargetCommandInfo>();
            this.doMonitorTargetCommandMonitorCommunication();

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.MonitorTargetCommandMonitorResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s05_MonitorTargetCommandMonitorResWaiting;
        }

        /// <summary>
        /// Used in s04 to s07, after the Start notification has gone out. It sends End, then
        /// finishes as a user cancel. No file exists yet, so nothing is deleted.
        /// </summary>
        private void setOperationDataDownloadNotificationEndThenUserCancel()
        {
            this.doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode.End);

            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.UserCancel;
            this.IsCancel = true;
            this.IsFinish = true;
        }

        /// <summary>
        /// An empty command list ends the run with NoOperationData. Otherwise identification starts
        /// at the first command, frame 1.
        /// </summary>
        private void setDataIdentificationMonitorResponseWaitingState()
        {
            if (this.MonitorTargetCommandList.Count <= 0)
            {
                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.NoOperationData;
                this.IsFinish = true;
                return;
            }

            this.DataIdentificationMonitorList = new List<DataIdentificationFrameInfoModel>();

            this.OPIndex = 0;
            this.FrameIndex = 1;
            this.doDataIdentificationMonitorCommunication();

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.DataIdentificationMonitorResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s06_DataIdentificationMonitorResWaiting;
        }

        /// <summary>
        /// Runs for each identification reply while State stays s06, walking frames and then
        /// commands. With two commands and FrameCount 3 on the first, requests go to OP 0 frames 1,
        /// 2 and 3, then OP 1 frame 1 onward. Date/time requests start only after the last frame of
        /// the last command.
        /// </summary>
        private void setOperationDataDateTimeMonitorResponseWaitingState()
        {
            this.DataIdentificationMonitorList.Add(this.DataIdentificationMonitorInfo);
            // The frame count is taken from each reply, so each command may report its own count.
            this.FrameCount = this.DataIdentificationMonitorInfo.FrameCount;
            if (this.FrameCount > this.FrameIndex)
            {
                this.FrameIndex++;
                this.doDataIdentificationMonitorCommunication();
                return;
            }

            if ((this.MonitorTargetCommandList.Count - 1) > this.OPIndex)
            {
                this.OPIndex++;
                this.FrameIndex = 1;
                this.doDataIdentificationMonitorCommunication();
                return;
            }

            // Date/time collection always starts at serial 0.
            this.OperationDataDateTimeInfoList = new List<OperationDataDateTimeInfoModel>();

            this.SerialNo = 0;
            this.doOperationDataDateTimeMonitorCommunication();

            this.reportEventProgressChanged(-1, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataDateTimeMonitorResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s07_OperationDataDateTimeMonitorResWaiting;
        }

        /// <summary>
        /// Runs for each date/time reply, with State left in s07. Valid entries are appended in
        /// order, and the first invalid one ends collection. When both entries are valid, SerialNo
        /// goes 0, 2, 4 and so on. At 65534, collection stops even if both entries are valid.
        /// </summary>
        private void setOperationDataMonitorResponseWaitingState()
        {
            // Index 1 is examined only after index 0 proves valid, so an invalid first entry also
            // leaves the second out.
            if (this.OperationDataDateTimeInfo[0].IsValid != true)
            {
                this.getOperationDataOrCheckIfStartOperationDataOutput();
                return;
            }
            this.OperationDataDateTimeInfoList.Add(this.OperationDataDateTimeInfo[0]);

            if (this.OperationDataDateTimeInfo[1].IsValid != true)
            {
                this.getOperationDataOrCheckIfStartOperationDataOutput();
                return;
            }
            this.OperationDataDateTimeInfoList.Add(this.OperationDataDateTimeInfo[1]);

            if (this.SerialNo >= 65534)
            {
                this.getOperationDataOrCheckIfStartOperationDataOutput();
                return;
            }
            this.SerialNo = this.SerialNo + 2;
            this.doOperationDataDateTimeMonitorCommunication();
        }


        /// <summary>
        /// Moves to the data phase only if an entry with serial 0 was collected; otherwise the run
        /// ends with NoOperationData. It then builds and sorts the display columns, creates the
        /// file with its two heading lines, and requests the first command for serial 0.
        /// </summary>
        private void getOperationDataOrCheckIfStartOperationDataOutput()
        {
            if (this.OperationDataDateTimeInfoList.Find(m => m.SerialNo == 0) == null)
            {
                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.NoOperationData;
                this.IsFinish = true;
                return;
            }

            List<MonitorDispTbl> dispTableList = this.getDispMonitorTable();
            // Orders by GridNo and breaks ties by Col. For example, (grid 2, col 1), (grid 1, col
            // 5) and (grid 1, col 3) become (1, 3), (1, 5), (2, 1).
            dispTableList.Sort((a, b) =>
            {
                if (a.GridNo != b.GridNo)
                {
                    return (a.GridNo - b.GridNo);
                }
                else
                {
                    return (a.Col - b.Col);
                }
            });
            this.DispTableList = dispTableList;

            // The file goes in BralefenFile.DataDirectory, and its name embeds the current local
            // time formatted with a format string from Common.
            this.OutputFilePath = Path.Combine(BralefenFile.DataDirectory, string.Format(Common.SW_TMP_DOWNLOAD_FILE_06, DateTime.Now.ToString(Common.SW_TMP_DOWNLOAD_FILE_01)));
            // If the file cannot be created, the run ends with FailedOperationDataWriting, and no
            // End notification is sent on this path.
            if (this.openOperationDataOutputFile(this.OutputFilePath) != true)
            {
                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.FailedOperationDataWriting;
                this.IsFinish = true;
                return;
            }

            this.OperationDataMonitorInfoList = new List<OperationDataMonitorInfoModel>();

            this.SerialNo = 0;
            // Set to -1 so that the first batch write covers serial 0.
            this.LastSerialNo = -1;
            this.OPIndex = 0;
            this.doOperationDataMonitorCommunication();

            // The first report with a percentage instead of -1.
            this.reportEventProgressChanged(0, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataMonitorResWaiting });
            this.State = EcoCuteOperationDataDownloadState.s08_OperationDataMonitorResWaiting;
        }


        /// <summary>
        /// Runs for each operation data reply in s08. It first walks every command for the current
        /// SerialNo. At a nonzero multiple of 50 it queues e08 and enters s09 to write a batch. If
        /// there is no date/time entry for SerialNo + 1, it queues e08 for the final batch.
        /// Otherwise it moves to the next serial, starting again at command 0.
        /// </summary>
        private void setOperationDataWriteStart()
        {
            this.OperationDataMonitorInfoList.Add(this.OperationDataMonitorInfo);
            if ((this.MonitorTargetCommandList.Count - 1) > this.OPIndex)
            {
                this.OPIndex++;
                this.doOperationDataMonitorCommunication();
                return;
            }

            // Serial 0 is excluded, so the first batch covers serials 0 to 50, which is 51 rows.
            // Later batches cover 51 to 100, and so on.
            if ((this.SerialNo != 0) && ((this.SerialNo % FILE_OUTPUT_SERIAL_THRESHOLD) == 0))
            {
                // Queuing e08 before changing State still works, because the loop dequeues it only
                // after this handler returns, and by then State is s09.
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e08_OperationDataWriteStart);

                // With SerialNo 50 and 200 collected entries, (51 / 200) * 100 = 25.5, which
                // truncates to 25.
                this.reportEventProgressChanged((int)(((double)(this.SerialNo + 1) / (double)this.OperationDataDateTimeInfoList.Count) * 100), new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataWriting });
                this.State = EcoCuteOperationDataDownloadState.s09_OperationDataWriting;
                return;
            }

            if (this.OperationDataDateTimeInfoList.Find(t => t.SerialNo == (this.SerialNo + 1)) == null)
            {
                this.raiseEvent(EcoCuteOperationDataDownloadEvent.e08_OperationDataWriteStart);

                // The final batch reports 100 whatever the ratio.
                this.reportEventProgressChanged(100, new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataWriting });
                this.State = EcoCuteOperationDataDownloadState.s09_OperationDataWriting;
                return;
            }

            this.reportEventProgressChanged((int)(((double)(this.SerialNo + 1) / (double)this.OperationDataDateTimeInfoList.Count) * 100), new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataMonitorResWaiting });
            this.SerialNo++;
            this.OPIndex = 0;
            this.doOperationDataMonitorCommunication();
        }

        /// <summary>
        /// Used in s08 and s09. It sends End, deletes the partly written file, and finishes as a
        /// user cancel.
        /// </summary>
        private void setOperationDataWriteEndThenUserCancel()
        {
            this.doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode.End);

            this.deleteIncompleteOperationDataFile(this.OutputFilePath);

            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.UserCancel;
            this.IsCancel = true;
            this.IsFinish = true;
        }

        /// <summary>
        /// Deletes the partly written file and finishes. Unlike the cancel path, this path sends no
        /// End notification.
        /// </summary>
        private void setOperationDataWriteEndThenCommNoResponseState()
        {
            this.deleteIncompleteOperationDataFile(this.OutputFilePath);

            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.CommNoResponse;
            this.IsFinish = true;
            return;
        }

        /// <summary>
        /// Writes the serials after LastSerialNo up to SerialNo. A failed write sends End, deletes
        /// the file, and ends with FailedOperationDataWriting. If a date/time entry exists for
        /// SerialNo + 1, it returns to s08 for that serial; otherwise it sends End and ends OK with
        /// the file path.
        /// </summary>
        private void setDownloadEndState()
        {
            if (this.writeOperationData(this.OutputFilePath) != true)
            {
                this.doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode.End);
                this.deleteIncompleteOperationDataFile(this.OutputFilePath);

                this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.FailedOperationDataWriting;
                this.IsFinish = true;
                return;
            }

            // For example, if the entries run from 0 to 72, the batch at 50 is followed by serials
            // 51 to 72. At 72, e08 is queued, this handler writes 51 to 72, finds no 73, and ends.
            if (this.OperationDataDateTimeInfoList.Find(t => t.SerialNo == (this.SerialNo + 1)) != null)
            {
                this.reportEventProgressChanged((int)(((double)(this.SerialNo + 1) / (double)this.OperationDataDateTimeInfoList.Count) * 100), new EcoCuteOperationDataDownloadProgressModel() { Status = EcoCuteOperationDataDownloadProgressModel.ProgressKind.OperationDataMonitorResWaiting });

                // LastSerialNo advances only here, after a batch is on disk, so the next batch
                // starts right after it.
                this.LastSerialNo = this.SerialNo;
                this.SerialNo++;
                this.OPIndex = 0;
                this.doOperationDataMonitorCommunication();

                this.State = EcoCuteOperationDataDownloadState.s08_OperationDataMonitorResWaiting;
                return;
            }

            this.doOperationDataDownloadNotificationCommunication(MnetCommandsGenerator.EOperationDataDownloadNotificationMode.End);

            this.EcoCuteOperationDataDownloadResult.OutputFilePath = this.OutputFilePath;
            this.EcoCuteOperationDataDownloadResult.Result = EcoCuteOperationDataDownloadResultModel.ResultKind.OK;
            this.IsFinish = true;
            return;
        }


        /// <summary>
        /// Builds one display column per usable item across all collected identification frames,
        /// using the unit's conversion table and two pattern tables. Each column records which
        /// command's reply holds the value (RxPos1), where in it (RxPos2), how long it is (DatLen),
        /// and how to convert it.
        /// </summary>
        private List<MonitorDispTbl> getDispMonitorTable()
        {
            List<MonitorDispTbl> monitorDispTblList = new List<MonitorDispTbl>();

            FileName transferOperationMap = this.MainteToolNetPackage.MonDataFile.GetMonFileName(this.TargetUnitAttribute);
            ConvTbl[,] convTbls = this.MainteToolNetPackage.MonDataFile.LoadConvTable(this.TargetUnitAttribute, this.Edition);
            PatternTbl[] ptnTbls = this.MainteToolNetPackage.MonDataFile.LoadPatternTable(this.Edition);
            // Two pattern tables are loaded: one for the unit's monitor file name and a general
            // one. Scalar items prefer the first.
            PatternTbl[] ptnEmTbls = this.MainteToolNetPackage.MonDataFile.LoadPatternTable(transferOperationMap, this.Edition);

            this.DataIdentificationMonitorList.ForEach(frameInfo =>
            {
                for (int itemIndex = 0; itemIndex < frameInfo.Data.Count; itemIndex++)
                {
                    DataIdentificationFrameDataInfoModel itemData = frameInfo.Data[itemIndex];
                    // Item or pattern numbers of 0 or 255 produce no column.
                    if ((itemData.ItemNo == 0) || (itemData.ItemNo == 255) || (itemData.PatternNo == 0) || (itemData.PatternNo == 255))
                    {
                        continue;
                    }

                    // Indexed by the frame's table number and the item number. A missing entry
                    // means the item gets no column.
                    ConvTbl convTbl = convTbls[frameInfo.TableNo, itemData.ItemNo];
                    if (convTbl == null)
                    {
                        continue;
                    }

                    // Data types outside the six listed produce no column.
                    switch (frameInfo.DataType)
                    {
                        case DataIdentificationFrameInfoModel.EDataType.Int8:
                        case DataIdentificationFrameInfoModel.EDataType.UInt8:
                        case DataIdentificationFrameInfoModel.EDataType.Int32:
                            MonitorDispTbl monitorDispTbl1 = new MonitorDispTbl();

                            monitorDispTbl1.ConvTableFileNo = frameInfo.TableNo;
                            monitorDispTbl1.ItemNo = itemData.ItemNo;
                            monitorDispTbl1.ItemName = convTbl.Name;
                            monitorDispTbl1.GridNo = convTbl.Dsp1PosY;
                            monitorDispTbl1.Row = 1;
                            monitorDispTbl1.Col = convTbl.Dsp1PosX;
                            monitorDispTbl1.ClassicDspTitle = string.Empty;
                            // RxPos1 is the 1-based command number. RxPos2 steps by the data
                            // type's integer value for each item, so with StartOP 10, itemIndex 3
                            // and a type value of 2, RxPos2 is 16.
                            monitorDispTbl1.RxPos1 = frameInfo.CommandNo;
                            monitorDispTbl1.RxPos2 = frameInfo.StartOP + (itemIndex * (int)frameInfo.DataType);
                            monitorDispTbl1.DatLen = (int)frameInfo.DataType;
                            monitorDispTbl1.ClassicDspX = 0;
                            monitorDispTbl1.ClassicDspY = 0;
                            monitorDispTbl1.DispEnabled = true;
                            monitorDispTbl1.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTbl.DspFlg, this.Edition);
                            monitorDispTbl1.TextEnabled = false;
                            monitorDispTbl1.ThreshEnabled = convTbl.ThreshFlg;

                            // When neither pattern table has an entry, TrsPtn and DspTblNo keep
                            // their defaults.
                            if (ptnEmTbls[itemData.PatternNo] != null)
                            {
                                monitorDispTbl1.TrsPtn = ptnEmTbls[itemData.PatternNo].TrsPtn;
                                monitorDispTbl1.DspTblNo = ptnEmTbls[itemData.PatternNo].DspPtn;
                            }
                            else if (ptnTbls[itemData.PatternNo] != null)
                            {
                                monitorDispTbl1.TrsPtn = ptnTbls[itemData.PatternNo].TrsPtn;
                                monitorDispTbl1.DspTblNo = ptnTbls[itemData.PatternNo].DspPtn;
                            }
                            monitorDispTblList.Add(monitorDispTbl1);
                            break;

                        // For bit-field types, every item of a frame points at the frame's StartOP
                        // with DatLen 128. TrsPtn, built from the data type and the 1-based item
                        // position, tells the items apart.
                        case DataIdentificationFrameInfoModel.EDataType.OR8:
                        case DataIdentificationFrameInfoModel.EDataType.OR16:
                        case DataIdentificationFrameInfoModel.EDataType.OR32:
                            MonitorDispTbl monitorDispTbl2 = new MonitorDispTbl();

                            monitorDispTbl2.ConvTableFileNo = frameInfo.TableNo;
                            monitorDispTbl2.ItemNo = itemData.ItemNo;
                            monitorDispTbl2.ItemName = convTbl.Name;
                            monitorDispTbl2.GridNo = convTbl.Dsp1PosY;
                            monitorDispTbl2.Row = 1;
                            monitorDispTbl2.Col = convTbl.Dsp1PosX;
                            monitorDispTbl2.ClassicDspTitle = string.Empty;
                            monitorDispTbl2.RxPos1 = frameInfo.CommandNo;
                            monitorDispTbl2.RxPos2 = frameInfo.StartOP;
                            monitorDispTbl2.DatLen = 128;
                            monitorDispTbl2.ClassicDspX = 0;
                            monitorDispTbl2.ClassicDspY = 0;
                            monitorDispTbl2.DispEnabled = true;
                            monitorDispTbl2.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTbl.DspFlg, this.Edition);
                            monitorDispTbl2.TextEnabled = false;
                            monitorDispTbl2.ThreshEnabled = convTbl.ThreshFlg;

                            // Only the general pattern table is consulted here. Without an entry,
                            // TrsPtn and DspTblNo stay at their defaults.
                            if (ptnTbls[itemData.PatternNo] != null)
                            {
                                monitorDispTbl2.TrsPtn = MonitorCommandAnalyzer.CreateTableFileNo((int)frameInfo.DataType, itemIndex + 1);
                                monitorDispTbl2.DspTblNo = ptnTbls[itemData.PatternNo].DspPtn;
                            }
                            monitorDispTblList.Add(monitorDispTbl2);
                            break;
                    }
                }
            });

            return monitorDispTblList;
        }



        /// <summary>
        /// FileMode.Create empties any existing file of the same name. The header and column lines
        /// are written and the file is closed, and each later batch reopens it in append mode. Any
        /// exception makes this return false.
        /// </summary>
        private bool openOperationDataOutputFile(string outputFilePath)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(File.Open(outputFilePath, FileMode.Create), Encoding.GetEncoding(Common.SW_TMP_DOWNLOAD_FILE_10)))
                {
                    this.writeOperationDataHeader(sw);
                    this.writeOperationDataColumn(sw);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes one tab-separated line of unit facts, with labels from the English or Japanese
        /// resources chosen by English.IsEnglish. Capacity is 0 unless the unit attribute
        /// implements IOperationStatus, and it is converted when capacity display is set to
        /// UL_ModelNumber.
        /// </summary>
        private void writeOperationDataHeader(StreamWriter sw)
        {
            int operationCapacity = 0;
            if (this.TargetUnitAttribute is IOperationStatus)
            {
                operationCapacity = ((this.TargetUnitAttribute as IOperationStatus).Capacity);
                if (this.MainteToolNetPackage.ValueDispType.CapacityDispType == ValueDisplayTypeModel.CapacityDisplayType.UL_ModelNumber)
                {
                    operationCapacity = new ValueDisplayType(this.MainteToolNetPackage).ConvertCapacityValueCapaToULModel(operationCapacity);
                }
            }

            // The version string is trimmed and left-padded to four digits, then split. The first
            // two digits are parsed as an integer, which drops a leading zero, and the last two
            // stay as text. For example, "305" becomes "0305", giving 3 and "05".
            string softwareVersion = this.TargetUnitAttribute.SoftwareVersion.Trim().PadLeft(4, '0');
            softwareVersion = string.Format(Common.SW_TMP_DOWNLOAD_FILE_11, int.Parse(softwareVersion.Substring(0, 2)), softwareVersion.Substring(2, 2));

            string subSoftwareVersion = this.TargetUnitAttribute.SubSoftwareVersion.Trim().PadLeft(4, '0');
            subSoftwareVersion = string.Format(Common.SW_TMP_DOWNLOAD_FILE_11, int.Parse(subSoftwareVersion.Substring(0, 2)), subSoftwareVersion.Substring(2, 2));

            // Each item is one formatted label/value pair followed by a tab, so the header line
            // ends with a trailing tab.
            sw.Write(string.Format(CommonOP.SW_TMP_DOWNLOAD_FILE_03, English.IsEnglish ? English.FileFormat_UnitTypeName : Japanese.FileFormat_UnitTypeName, this.TargetUnitAttribute.UnitTypeName) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_UnitIndex, English.IsEnglish ? English.FileFormat_UnitIndexName : Japanese.FileFormat_UnitIndexName, this.TargetUnitAttribute.Address) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_UnitIndex, English.IsEnglish ? English.FileFormat_AttributeCode : Japanese.FileFormat_AttributeCode, this.TargetUnitAttribute.AttributeCode) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_UnitIndex, English.IsEnglish ? English.FileFormat_KisyuCode : Japanese.FileFormat_KisyuCode, this.TargetUnitAttribute.KisyuCode) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_SoftwareVersion, English.IsEnglish ? English.FileFormat_SoftwareVersion : Japanese.FileFormat_SoftwareVersion, softwareVersion) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_SoftwareVersion, English.IsEnglish ? English.FileFormat_SubSoftwareVersion : Japanese.FileFormat_SubSoftwareVersion, subSoftwareVersion) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_OperationCapacity, English.IsEnglish ? English.FileFormat_OperationCapacity : Japanese.FileFormat_OperationCapacity, operationCapacity) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_UnitIndex, English.IsEnglish ? English.FileFormat_FactoryPlaceCode : Japanese.FileFormat_FactoryPlaceCode, this.TargetUnitAttribute.FactoryPlaceCode) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_UnitIndex, English.IsEnglish ? English.FileFormat_UnitTypeCode : Japanese.FileFormat_UnitTypeCode, this.TargetUnitAttribute.TypeCode) + Common.FILE_SEPARATORE_TAB);
            sw.Write(string.Format(English.FileFormat_BralefenVersion, English.IsEnglish ? English.FileFormat_AppVersion : Japanese.FileFormat_AppVersion, this.BralefenVersion) + Common.FILE_SEPARATORE_TAB);
            sw.WriteLine();
        }

        /// <summary>
        /// The column line lists date, time and serial, then one name per DispTableList entry in
        /// sorted order. Every data row follows the same order.
        /// </summary>
        private void writeOperationDataColumn(StreamWriter sw)
        {
            sw.Write((English.IsEnglish ? English.FileFormat_DateTimeString : Japanese.FileFormat_DateTimeString) + Common.FILE_SEPARATORE_TAB);
            sw.Write((English.IsEnglish ? English.FileFormat_TimeString : Japanese.FileFormat_TimeString) + Common.FILE_SEPARATORE_TAB);
            sw.Write((English.IsEnglish ? English.FileFormat_SerialNo : Japanese.FileFormat_SerialNo) + Common.FILE_SEPARATORE_TAB);

            foreach (MonitorDispTbl cnvTb in this.DispTableList)
            {
                sw.Write(cnvTb.ItemName + Common.FILE_SEPARATORE_TAB);
            }

            sw.WriteLine();
        }



        /// <summary>
        /// Appends one row per collected date/time entry whose serial lies after LastSerialNo and
        /// up to SerialNo. For each row, the replies with that serial are gathered in arrival
        /// order, which is command order. They are paired with each command's receive header and
        /// decoded into a fresh array built from DispTableList. Any exception makes this return
        /// false.
        /// </summary>
        private bool writeOperationData(string outputFilePath)
        {
            try
            {
                List<OperationDataDateTimeInfoModel> operationDataDateTimeInfoList = this.OperationDataDateTimeInfoList.FindAll(p => ((p.SerialNo > this.LastSerialNo) && (p.SerialNo <= this.SerialNo)));

                using (StreamWriter sw = new StreamWriter(File.Open(outputFilePath, FileMode.Append), Encoding.GetEncoding(Common.SW_TMP_DOWNLOAD_FILE_10)))
                {
                    operationDataDateTimeInfoList.ForEach(
                        (operationDataDateTimeInfo) =>
                        {
                            List<OperationDataMonitorInfoModel> operationDataMonitorInfoList = this.OperationDataMonitorInfoList.FindAll(p => p.SerialNo == operationDataDateTimeInfo.SerialNo);
                            if (operationDataMonitorInfoList == null)
                            {
                                return;
                            }

                            string[] monitorCommand = operationDataMonitorInfoList.ConvertAll(m => m.Data).ToArray();
                            string[] txCommand = this.MonitorTargetCommandList.ConvertAll(m => string.Format(Common.SW_TMP_DOWNLOAD_FILE_07, m.RxHeaderString)).ToArray();
                            MonitorDispTbl[] dispTable = this.DispTableList.ToArray();
                            // The values written next are read from ItemValue in the array as it
                            // stands after this call.
                            MonitorCommandAnalyzer.CreateMonDataDsp(monitorCommand, txCommand, this.MainteToolNetPackage.MonDataFile.MonConvTbl, ref dispTable, this.MainteToolNetPackage.ValueDispType);

                            this.writeOperationData(sw, dispTable, operationDataDateTimeInfo);
                        }
                    );
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Row layout matches writeOperationDataColumn: date, time, the serial plus 1 (stored
        /// serial 0 is written as 1), then one value per column, each followed by a tab.
        /// </summary>
        private void writeOperationData(StreamWriter sw, MonitorDispTbl[] dispTable, OperationDataDateTimeInfoModel operationDataDateTimeInfo)
        {
            // Date and time come from the same DateTime, formatted twice with different format
            // strings.
            sw.Write(operationDataDateTimeInfo.DataDateTime.ToString(Common.SW_TMP_FILE_07) + Common.FILE_SEPARATORE_TAB);
            sw.Write(operationDataDateTimeInfo.DataDateTime.ToString(Common.SW_TMP_FILE_04) + Common.FILE_SEPARATORE_TAB);
            sw.Write((operationDataDateTimeInfo.SerialNo + 1).ToString() + Common.FILE_SEPARATORE_TAB);

            for (int index = 0; index < dispTable.Length; index++)
            {
                sw.Write(dispTable[index].ItemValue + Common.FILE_SEPARATORE_TAB);
            }

            sw.WriteLine();
        }


        /// <summary>
        /// Does nothing for an empty path, such as one used before the file name is set, or for a
        /// file that does not exist.
        /// </summary>
        private void deleteIncompleteOperationDataFile(string outputFilePath)
        {
            if (string.IsNullOrEmpty(outputFilePath))
            {
                return;
            }

            if (File.Exists(outputFilePath) != true)
            {
                return;
            }

            File.Delete(outputFilePath);
        }


        /// <summary>
        /// The values index the table's columns, so the table's column order must follow them.
        /// Names do not match values; for example, e80 is 9. EventCount, at 12, equals the column
        /// count and is not itself a column.
        /// </summary>
        private enum EcoCuteOperationDataDownloadEvent : int
        {
            e00_None = 0,
            e01_Start = 1,
            e02_FunctionMonitorResponse = 2,
            e03_OperationDataDownloadNotificationResponse = 3,
            e04_MonitorTargetCommandMonitorResponse = 4,
            e05_DataIdentificationMonitorResponse = 5,
            e06_OperationDataDateTimeMonitorResponse = 6,
            e07_OperationDataMonitorDownload = 7,
            e08_OperationDataWriteStart = 8,
            e80_NotifyEcoCuteLicenseSet = 9,
            e90_NotifyUserCancel = 10,
            e91_CommNoResponse = 11,
            EventCount = 12,
        }

        /// <summary>
        /// Signature shared by every table cell. Cells take no arguments and work only on instance
        /// fields.
        /// </summary>
        private delegate void EcoCuteOperationDataDownloadProc();

        /// <summary>
        /// The values index the table's rows. StateCount, at 9, equals the row count and is not a
        /// state.
        /// </summary>
        private enum EcoCuteOperationDataDownloadState : int
        {
            s01_Starting = 0,
            s02_FunctionMonitorResWaiting = 1,
            s03_SetLicenseWaiting = 2,
            s04_OperationDataDownloadNotificationResWaiting = 3,
            s05_MonitorTargetCommandMonitorResWaiting = 4,
            s06_DataIdentificationMonitorResWaiting = 5,
            s07_OperationDataDateTimeMonitorResWaiting = 6,
            s08_OperationDataMonitorResWaiting = 7,
            s09_OperationDataWriting = 8,
            StateCount = 9,
        }

        /// <summary>
        /// Signature of OnSetLicenseRequested, which is raised with an empty EventArgs.
        /// </summary>
        public delegate void SetLicenseRequestEventHandler(object sender, EventArgs e);
    }
}
