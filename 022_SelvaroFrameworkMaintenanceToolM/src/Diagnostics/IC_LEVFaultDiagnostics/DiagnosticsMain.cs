/*
 * Runs one diagnostic pass over the selected outdoor units and their indoor units. Run narrows the
 * selected addresses with getTargetOcAddrs, builds the shared diagnosticsData, starts the
 * operation monitor and blocks until it reports started. It then calls OnDiagnosticsStarted, which
 * runs ExecuteDiagnostics (save drive states, judge mode and group, group indoors, diagnose the
 * LEV, restore drive states) and writes the result files. While the run is in progress, a
 * one-minute timer re-estimates the remaining time and raises OnProgress, and progress from
 * diagnosticsProcess is re-raised the same way. Once the try block in Run is entered, its finally
 * raises OnCompleted and clears the per-run fields (m_currentProc, m_diagData, m_resultFiles,
 * timer) so another Run can start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// 診断処理メインクラス
    /// </summary>
    public class DiagnosticsMain
    {
        /// <summary>
        /// 診断の進捗状況を表すイベント引数
        /// </summary>
        public class OnProgressEventArgs : EventArgs
        {
            /// <summary>
            /// 診察対象の状態
            /// </summary>
            public diagnosticsData DiagData { get; set; }

            /// <summary>
            /// 残時間（分）
            /// </summary>
            public int RemainingTime_min { get; set; }

            /// <summary>
            /// 必要時間（分）
            /// </summary>
            public int RequiredTime_min { get; set; }
            
            /// <summary>
            /// 診断の進捗状況を指定して、構築する。
            /// </summary>
            /// <param name="data">診察対象の状態</param>
            /// <param name="remainingMin">残時間</param>
            /// <param name="requiredMin">必要時間</param>
            public OnProgressEventArgs(diagnosticsData data, int remainingMin, int requiredMin)
            {
                this.DiagData = data;
                this.RemainingTime_min = remainingMin;
                this.RequiredTime_min = requiredMin;
            }
        }

        /// <summary>
        /// 診察完了後のイベント引数
        /// </summary>
        public class OnCompletedEventArgs : EventArgs
        {
            /// <summary>
            /// 診察対象の最終状態
            /// </summary>
            public diagnosticsData DiagData { get; set; }

            /// <summary>
            /// IC-LEV診断の出力ファイル
            /// </summary>
            /// <remarks>
            /// 構築時にnullの場合、空。
            /// </remarks>
            public IEnumerable<string> ResultFiles { get; set; }

            /// <summary>
            /// 二つの引数から診察完了後のイベント引数を構築する。
            /// </summary>
            /// <param name="data">診察対象</param>
            /// <param name="resultFiles">出力ファイル</param>
            public OnCompletedEventArgs(diagnosticsData data, IEnumerable<string> resultFiles)
            {
                this.DiagData = data;
                // A null file list becomes an empty array, so OnCompleted subscribers can
                // enumerate ResultFiles without a null check; the early-exit paths of Run pass
                // null here.
                this.ResultFiles = resultFiles ?? new string[0];
            }
        }

        /// <summary>
        /// Each event starts with an empty delegate, so the class raises them directly without
        /// checking for subscribers.
        /// </summary>
        public event EventHandler OnCanceled = delegate { };
        public event EventHandler<OnProgressEventArgs> OnProgress = delegate { };
        public event EventHandler OnOperationMonitorStarted = delegate { };
        public event EventHandler<OnCompletedEventArgs> OnCompleted = delegate { };

        ILogOutput processLog;

        /// <summary>
        /// DecreaseRemainingTime subtracts this period divided by 60000 with integer division, so
        /// at 60000 each tick removes one minute; any value below 60000 makes that step 0.
        /// </summary>
        int m_rmainingTimeUpdatePeriod_ms = 60000;
        /// <summary>
        /// The starting estimate is three wait periods in minutes; for example, a wait of 600 s
        /// gives 600*3/60 = 30 minutes for both the required and the remaining time.
        /// </summary>
        int m_requiredTime_min = (int)(Parameter.ICLEVDiagnostics_WaitSecond * 3 / 60d);
        int m_remainingTime_min = (int)(Parameter.ICLEVDiagnostics_WaitSecond * 3 / 60d);

        MainteToolNetLibrary m_mtNetLibrary;
        OperationMonitorManager m_operationMonitorManager;
        /// <summary>
        /// One restorer is created per instance, so the drive states stored by SaveDriveData are
        /// still held in its DriveDataSaveArea when RestoreDriveData runs.
        /// </summary>
        public DriveDataRestorer m_driveDataRestorer;
        diagnosticsProcess m_currentProc;
        diagnosticsData m_diagData;
        IEnumerable<string> m_resultFiles;
        System.Timers.Timer m_remainingTimeUpdateTimer;

        public DiagnosticsMain(MainteToolNetLibrary mtNetLibrary)
        {
            this.m_mtNetLibrary = mtNetLibrary;
            this.processLog = LogManager.GetLogOutputInstance(LogType.Process);
            this.m_driveDataRestorer = new DriveDataRestorer(this.m_mtNetLibrary);
        }

        /// <summary>
        /// 診断処理の主体
        /// </summary>
        /// <param name="diagSettings"></param>
        public void Run(DiagSettings diagSettings)
        {
            // A second Run while one is in progress returns at once without raising any event;
            // m_currentProc is cleared only in the finally below.
            if (m_currentProc != null) return;

            //オペレーションモニタの管理情報生成
            this.m_operationMonitorManager = new OperationMonitorManager(m_mtNetLibrary);
            this.m_currentProc = new diagnosticsProcess(m_mtNetLibrary, m_operationMonitorManager);
            // The timer is created here but started only after target outdoor units are confirmed,
            // and it is disposed in the finally.
            this.m_remainingTimeUpdateTimer = new System.Timers.Timer(m_rmainingTimeUpdatePeriod_ms);
            this.m_remainingTimeUpdateTimer.Elapsed += OnRemainingTimeUpdateTimerElapsed;
            //この初期化しないと、下記の変数でUnhandledが発生する可能性がある。
            this.m_diagData = m_currentProc.CreateDiagnosticsData(new int[0]);
            try
            {
                IEnumerable<int> targetOcs;
                {
                    try
                    {
                        // A UserCancelException from the unit checks is logged as an abort and
                        // ends Run; the finally still raises OnCompleted with the placeholder
                        // data.
                        targetOcs = getTargetOcAddrs(m_currentProc, diagSettings.SelectedAddresses);
                    }
                    catch (UserCancelException)
                    {
                        this.processLog.OutputLog(MessageManager.Instance["i_aboarted"]);
                        return;
                    }
                }

            // Built from every selected address, not only the accepted ones, so excluded outdoor
            // units stay in the results and are relabelled by the loop below.
            m_diagData = m_currentProc.CreateDiagnosticsData(diagSettings.SelectedAddresses);
            //診断対象に含まれないOCを診断対象外とする。
            foreach (diagOcInfo info in m_diagData.OcInfos.Where(a => a.Status.State == eState.None && !targetOcs.Contains(a.MasterUnitAddr)))
            {
                // Only outdoor units still in eState.None are relabelled, so any state
                // CreateDiagnosticsData already set is kept.
                info.Status.State = eState.NoTargetOC;
            }

            //診断対象がなければ早々に終了する。
            if (!targetOcs.Any()) return;

            // Progress from the diagnosis process is forwarded through OnProgressChanged, which
            // re-raises OnProgress with the current time estimates.
            ProgressEventHandler handler = new ProgressEventHandler(this.OnProgressChanged);
            m_currentProc.OnProgress += handler;

            m_remainingTimeUpdateTimer.Start();

                // The handler is attached before StartOperationMonitor is called, so a start
                // notification raised during that call still sets the event and WaitOne does not
                // miss it.
                ManualResetEvent mre = new ManualResetEvent(false);
                m_operationMonitorManager.OnOperationMonitorStarted += delegate { mre.Set(); };

                // If the monitor does not start, the run ends here with the outdoor states as they
                // are, and OnCompleted still fires from the finally.
                if (!StartOperationMonitor(m_diagData))
                {
                    processLog.OutputLog(MessageManager.Instance["f_operationMonitorMayBeRunning"]);
                    return;
                }

                // Waits with no timeout, so Run goes on only after the manager raises
                // OnOperationMonitorStarted.
                mre.WaitOne();
                OnOperationMonitorStarted(this, EventArgs.Empty);

            // Diagnosis and file output run synchronously on the caller's thread, so Run returns
            // only after both have finished or failed.
            OnDiagnosticsStarted(diagSettings, m_currentProc, m_diagData);
        }
            finally
        {
                // Raised on every path that entered the try; m_resultFiles is still null unless
                // OnDiagnosticsStarted reached OutputResultFiles.
                OnCompleted(this, new OnCompletedEventArgs(m_diagData, m_resultFiles));
            m_resultFiles = null;
            m_currentProc = null;
            m_diagData = null;
            // After disposal a tick that was already queued can still run; it finds m_diagData
            // null and returns.
            m_remainingTimeUpdateTimer.Dispose();
            m_remainingTimeUpdateTimer = null;
            }
        }

        /// <summary>
        /// Only forwards the request. getTargetOcAddrs checks IsAborted after each
        /// MonitorConnectedUnits call, and a UserCancelException from the process is caught in Run
        /// or ExecuteDiagnostics.
        /// </summary>
        public void Abort()
        {
            if (m_currentProc != null)
            {
                m_currentProc.Abort();
            }
        }

        //複数回実行されてもOKとしてください。
        public void StopOperationMonitor()
        {
            // m_operationMonitorManager is not cleared in Run's finally, so this reaches the last
            // run's monitor even after completion, and it does nothing before the first Run.
            if (m_operationMonitorManager != null)
            {
                m_operationMonitorManager.EndOperationMonitor();
            }
        }

        void OnRemainingTimeUpdateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Returns for ticks that arrive after Run's finally has cleared the data.
            if (m_diagData == null) return;

            // Holds one wait period expressed in minutes, for example 600 s / 60 = 10.
            double msPerMin = Parameter.ICLEVDiagnostics_WaitSecond / 60d;
            // All returns true on an empty sequence, so with no target outdoor units the estimate
            // takes the two-period branch.
            bool normal = m_diagData.DiagTargetOcInfos.All(a => a.Status.State == eState.StablizedWaiting_Only);
            bool powerful = m_diagData.DiagTargetOcInfos.Any(a => a.Status.State == eState.StablizedWaiting_1 || a.Status.State == eState.CtrlModeStablizedWaiting_2);
            bool fan = m_diagData.DiagTargetOcInfos.Any(a => a.Status.State == eState.StablizedWaiting_2);

            // With a 10-minute period: normal needs 20 minutes, capping the remaining time at 20
            // with floor 0; powerful caps at 30 with floor 11; fan caps at 11 with floor 0. If no
            // state matches, the remaining time is unchanged but OnProgress is still raised.
            m_requiredTime_min = (int)(normal ? msPerMin * 2 : msPerMin * 3);
            if (normal) m_remainingTime_min = DecreaseRemainingTime(m_remainingTime_min, (int)(msPerMin * 2), 0);
            else if (powerful) m_remainingTime_min = DecreaseRemainingTime(m_remainingTime_min, (int)(msPerMin * 3), (int)msPerMin + 1);
            else if (fan) m_remainingTime_min = DecreaseRemainingTime(m_remainingTime_min, (int)msPerMin + 1, 0);
            OnProgress(this, new OnProgressEventArgs(m_diagData, m_remainingTime_min, m_requiredTime_min));
        }
        /// <summary>
        /// Clamps first, then subtracts one tick: for example, remaining 29 moving into the fan
        /// case (cap 11, floor 0) gives min(29,11) - 1 = 10. In the powerful case, remaining 12
        /// gives max(12-1, 11) = 11 and then stays at 11.
        /// </summary>
        int DecreaseRemainingTime(int remainingMin, int upperMin, int lowerMin)
        {
            return Math.Max(Math.Min(remainingMin, upperMin) - (m_rmainingTimeUpdatePeriod_ms / 60000), lowerMin);
        }

        /// <summary>
        /// ICLEV診断対象の接続ユニットアドレスを取得する（引数の接続ユニットアドレスが対象）
        /// </summary>
        /// <param name="proc">診断処理クラス</param>
        /// <param name="ocaddr">接続ユニットアドレス</param>
        /// <returns>診断処理の対象の室外機のアドレス</returns>
        public IEnumerable<int> getTargetOcAddrs(diagnosticsProcess proc, IEnumerable<int> ocaddr)
        {
            // For each address the checks run in order: model check, connected-unit monitoring,
            // abort check, target indoor check, then mixed BC check. Any failed check logs a
            // reason and moves to the next address.
            List<int> targetOcs = new List<int>();

            foreach (int addr in ocaddr)
            {
                processLog.OutputLog(string.Format(MessageManager.Instance["t_diagWillStart"], addr));

                //ユニット属性情報をGetする
                UnitAttribute ocAttribute = m_mtNetLibrary.UnitInfoManager.GetOrCreateUnitAttribute(addr, IndividualMonitorMode.Normal);
                {
                    //診察対象の室外機かを調べる
                    if (!m_currentProc.IsTargetOc(addr))
                    {
                        // Re-reads the attribute from UnitAttributeInfo only to log its kisyu and
                        // type codes in the rejection message.
                        ocAttribute = m_mtNetLibrary.UnitAttributeInfo[addr];

                        processLog.OutputLog(string.Format(MessageManager.Instance["i_diagCanceledByKisyuCode"],
                            addr,
                            ocAttribute.KisyuCode.ToString(MessageManager.Instance["f_kisyuCodeViewFormat"]),
                            ocAttribute.TypeCode.ToString(MessageManager.Instance["f_kisyuCodeViewFormat"])));
                        //継続考慮
                        continue;
                    }

                    //接続しているユニット情報を取得する
                    m_currentProc.MonitorConnectedUnits(addr);
                    //処理のキャンセルが要求されているかを調べる
                    if (m_currentProc.IsAborted) break;

                    //診断対象の室内機が存在しているかを調べる
                    if (!m_currentProc.HasDiagnosticsTargetIndoor(addr))
                    {
                        processLog.OutputLog(string.Format(MessageManager.Instance["t_diagCanceledByTarget"], addr));
                        //継続考慮
                        continue;
                    }

                    //接続しているユニットにBC（混合）があるかを調べる
                    if (m_currentProc.HasDiagnosticsNoTargetBC(addr))
                    {
                        processLog.OutputLog(string.Format(MessageManager.Instance["t_diagCanceledByUnsupportModel"], addr));
                        //継続考慮
                        continue;
                    }
                }

                // An address is reached here only after passing every check above.
                targetOcs.Add(addr);
            }
            // After an abort, the loop breaks and the addresses accepted so far are returned as
            // the result; a UserCancelException thrown by the calls above propagates to Run
            // instead.
            return targetOcs;
        }

        /// <summary>
        /// 接続機器のオペレーションモニタを開始する
        /// </summary>
        /// <param name="currentDiagnosticsData">進捗状態を含む診断情報</param>
        /// <returns>確実にスタートした場合はtrueを返す。スタートしなかった場合はfalseを返す。</returns>
        /// <remarks>currentDiagnosticsData引数はユニットアドレスしか使用しない。</remarks>
        bool StartOperationMonitor(diagnosticsData currentDiagnosticsData)
        {
            // Every entry in OcInfos is passed to the monitor, including those marked NoTargetOC;
            // GetAllConnectedUnitAttributes removes duplicate connected units.
            processLog.OutputLog(MessageManager.Instance["t_startingMonitor"]);

            //接続しているユニットのユニット属性情報を抽出(重複排除)
            var connectedUnitAttribute = OperationMonitorManager.GetAllConnectedUnitAttributes(m_mtNetLibrary, currentDiagnosticsData.OcInfos.Select(a => a.Me));

            return m_operationMonitorManager.StartOperationMonitor(connectedUnitAttribute);
        }

        /// <summary>
        /// 診断開始直後に実行されるメソッド
        /// </summary>
        /// <param name="diagSettings"></param>
        /// <param name="proc"></param>
        /// <param name="data"></param>
        void OnDiagnosticsStarted(DiagSettings diagSettings, diagnosticsProcess proc, diagnosticsData data)
        {
            // Set once before diagnosis; OutputResultFiles uses it as the file-name prefix, so all
            // files from one run share one timestamp.
            diagSettings.StartDateTime = DateTime.Now;

            ExecuteDiagnostics(diagSettings, proc, data);
            // Reached only if ExecuteDiagnostics returns normally; otherwise m_resultFiles stays
            // null and OnCompleted receives an empty list.
            m_resultFiles = OutputResultFiles(diagSettings);
        }

        /// <summary>
        /// Only writes the threshold and wait parameters to the process log; it changes no state.
        /// </summary>
        void OutputDiagnosisSettings()
        {
            processLog.OutputLog(MessageManager.Instance["i_SummaryOfDiagnosisSetting"]);
            //{0}度, {1}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold1"], Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_C));
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold2"], Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_F));
            //{0}度, {1}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold3"], Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold2_C));
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold4"], Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold2_F));
            //{0}s
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_waitSecond1"], Parameter.ICLEVDiagnostics_WaitSecondBeforeMAJudgement));
            //{0}s
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_waitSecond2"], Parameter.ICLEVDiagnostics_CtrlModeJdg1_WaitSecond));
            //{0}s
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_waitSecond3"], Parameter.ICLEVDiagnostics_WaitSecond));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold5"], Parameter.ICLEVDiagnostics_DiagCool_Close_Threshold_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold6"], Parameter.ICLEVDiagnostics_DiagCool_Close_Threshold_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold7"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold_Y_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold8"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold_Y_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold9"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold10"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold11"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold12"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold13"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold14"], Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold15"], Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold16"], Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_F));
            //{0}度
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold17"], Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_C));
            //{0}°F
            processLog.OutputLog(string.Format(MessageManager.Instance["i_diagSettings_threshold18"], Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_F));

            processLog.OutputLog(MessageManager.Instance["i_diagSettings_equq"]);
        }

        void ExecuteDiagnostics(DiagSettings diagSettings, diagnosticsProcess proc, diagnosticsData data)
        {
            // Steps run in a fixed order: log settings, mark units without monitor data, list
            // targets, then the guarded sequence save, mode, group, grouping and LEV diagnosis,
            // with restore always last.
            OutputDiagnosisSettings();

            // Runs before the target listing below, which shows only outdoor units still in
            // eState.None, so units without monitor data are already excluded.
            JudgeOperationMonitorError(data);

            processLog.OutputLog(MessageManager.Instance["i_ic_lev_smokecheckStart"]);
            processLog.OutputLog(MessageManager.Instance["i_ic_lev_target"]);
            //{0}
            foreach (diagOcInfo info in data.OcInfos.Where(a => a.Status.State == eState.None))
            {
                processLog.OutputLog(string.Format(MessageManager.Instance["i_ic_lev_outdoorAddress"], info.Me.Address.ToString(), info.Me.UnitTypeName));
                //{0}
                processLog.OutputLog(string.Format(MessageManager.Instance["i_ic_lev_indoorAddressAll"], string.Join(MessageManager.Instance["i_lev_indoorAddressDelimiter"],
                    info.TargetIndoors.Select(a => a.Me.Address.ToString()).ToArray())));
            }

            try
            {
                processLog.OutputLog(MessageManager.Instance["i_risk_status"]);
                SaveDriveData(data);
                // If no outdoor unit remains a diagnosis target after saving, this is handled as a
                // save failure and the mode and group steps are skipped.
                if (!data.DiagTargetOcInfos.Any()) throw new DriveDataSaveFailureException();

                processLog.OutputLog(MessageManager.Instance["i_start_judging_operation_mode"]);
                proc.JudgeMode(data);

                processLog.OutputLog(MessageManager.Instance["i_ic_lev_judging_control_mode"]);
                proc.JudgeGroup(data);

                processLog.OutputLog(MessageManager.Instance["i_start_judging_operational_group"]);
                // An empty target set after JudgeGroup is reported as a multi-system grouping
                // failure before GroupingIndoor runs.
                if (!data.DiagTargetOcInfos.Any()) throw new MultiSystemGroupingAllUnitException();
                proc.GroupingIndoor(data);
                
                processLog.OutputLog(MessageManager.Instance["i_ic_lev_start_judgment_state"]);
                proc.DiagnoseLEV(data);

                //処理終了
                processLog.OutputLog(MessageManager.Instance["i_ic_lev_endOfJudgmentState"]);
            }
            catch (UserCancelException)
            {
                //中断
                processLog.OutputLog(MessageManager.Instance["i_aboarted"]);
            }
            catch (DriveDataSaveFailureException)
            {
                processLog.OutputLog(MessageManager.Instance["i_dataForResumeOperationNotBeSaved"]);
            }
            catch (MultiSystemGroupingAllUnitException)
            {
                processLog.OutputLog(MessageManager.Instance["f_DiagnosticsFailureCauseIsMultiGrouped"]);
            }
            catch (Exception ex)
            {
                // Any other exception is logged with its full text and not rethrown, so the
                // restore and the Completed marking below still happen.
                processLog.OutputLog(MessageManager.Instance["f_ic_lev_exceptionInDiagnosticsProcess"] + ex.ToString());
            }
            finally
            {
                //最後に室内機の運転状態を復帰させる
                processLog.OutputLog(MessageManager.Instance["i_returnOperationInformationOfIndoor"]);
                // Placed in finally so indoor units are returned to their saved state after
                // success, cancel or failure; RestoreDriveData skips outdoor units marked
                // DriveStateSaveFailure.
                RestoreDriveData(data);

                processLog.OutputLog(MessageManager.Instance["i_endDiagOcBeforeRestore"]);
                // Clears the monitor-cycle callback by passing null.
                m_operationMonitorManager.ReplaceMoniorCycleCallback(null);
            }

            //診断状態遷移図
            foreach (diagOcInfo info in data.DiagTargetOcInfos)
            {
                //最終的に診断状態遷移図を確定させる。
                info.Status.State = eState.Completed;
            }
            // The loop above marks every outdoor unit still in DiagTargetOcInfos as Completed
            // before the data set is flagged complete.
            data.CompleteFlg = true;
        }

        void JudgeOperationMonitorError(diagnosticsData data)
        {
            // The display model is looked up by unit address for both outdoor and indoor units.
            var monitorDispModel = m_operationMonitorManager.GetDispModel();

            //オペレーションモニタの表示データがないユニットは診断不可とする。
            foreach (diagOcInfo ocInfo in data.OcInfos)
            {
                // An outdoor unit is marked only while still in eState.None, but its indoor units
                // are checked whatever the outdoor state is.
                if (!monitorDispModel.ContainsKey(ocInfo.Me.Address) && ocInfo.Status.State == eState.None)
                {
                    ocInfo.Status.State = eState.CantStartOperationMonitor;
                }

                foreach (indoorInfo icInfo in ocInfo.AllIndoors)
                {
                    if (!monitorDispModel.ContainsKey(icInfo.Me.Address))
                    {
                        // Indoor units with this status drop out of TargetIndoorsErrorStatusNone
                        // and so out of the group capacity total.
                        icInfo.ErrorStatus = eDiagErrorStatusIndoor.NotOperationMonitor;
                    }
                }
            }
        }

        void SaveDriveData(diagnosticsData data)
        {
            // Paired with ResumeOperationMonitor(this) in the finally, so monitoring resumes even
            // if a save throws.
            m_operationMonitorManager.PauseOperationMonitor(this);

            try
            {
            foreach (diagOcInfo ocinfo in data.DiagTargetOcInfos)
            {
                foreach (indoorInfo icinfo in ocinfo.AllIndoors)
                {
                    //運転情報の退避
                    if (m_driveDataRestorer.Save_DriveOnOff(icinfo.Me.Address)
                        && m_driveDataRestorer.Save_DriveOperationMode(icinfo.Me.Address)
                        && m_driveDataRestorer.Save_Temp(icinfo.Me.Address)
                        && m_driveDataRestorer.Save_Fan(icinfo.Me.Address))
                    {
                        // Because of &&, the first failing save skips the later ones;
                        // SavedDriveData is set only when all four succeed, and it is taken from
                        // the restorer's area keyed by indoor address.
                        icinfo.SavedDriveData = m_driveDataRestorer.DriveDataSaveArea[icinfo.Me.Address];
                    }
                        else
                        {
                            // The break leaves only this outdoor unit's indoor loop; indoor units
                            // saved before the failure keep their data, and the remaining outdoor
                            // units are still processed.
                            ocinfo.Status.State = eState.DriveStateSaveFailure;
                            break;
                        }
                    }
                }
            }
            finally { m_operationMonitorManager.ResumeOperationMonitor(this); }
        }

        void RestoreDriveData(diagnosticsData data)
        {
            m_operationMonitorManager.PauseOperationMonitor(this);

            try
            {
                // Covers all outdoor units except those whose save failed; RestoreResult stays
                // null for indoor units of skipped outdoor units.
                foreach (diagOcInfo ocinfo in data.OcInfos.Where(a => a.Status.State != eState.DriveStateSaveFailure))
                {
                    foreach (indoorInfo icinfo in ocinfo.AllIndoors)
                    {
                        //退避しておいた運転情報の復帰
                        icinfo.RestoreResult = m_driveDataRestorer.RestoreAll(icinfo.Me.Address);
                    }
                }
            }
            finally { m_operationMonitorManager.ResumeOperationMonitor(this); }
        }

        /// <summary>
        /// 診断結果ファイルを出力する
        /// </summary>
        /// <param name="settings"></param>
        /// <returns>出力した結果ファイルのパスのリストを返す。</returns>
        IEnumerable<string> OutputResultFiles(DiagSettings settings) 
        {
            //ファイル名先頭の日時部分
            string filenameHeaderDateTime = settings.StartDateTime.ToString(MessageManager.Instance["f_diagResultFilenameTimeFormat"]);
            //診断結果保存先フォルダパス
            string outputFolderPath = settings.OutputFolderPath;

            // Each output step has its own try with an empty catch, so one failure does not stop
            // the other, and the list holds only the files that were written.
            List<string> outputFiles = new List<string>();

            //オペレーションモニタの監視結果を出力する
            try
            {
                // The monitor data files are named with the run timestamp plus the
                // operation-monitor tail taken from the message table.
                IEnumerable<string> outputFilesPart = m_operationMonitorManager.OutputOperationMonitorCurrentData(m_mtNetLibrary, outputFolderPath, filenameHeaderDateTime + MessageManager.Instance["f_diagResultFilenameOperationMonitorTail"], OperationMonitorLibrary.eOutFileFlags.All);
                outputFiles.AddRange(outputFilesPart);
            }
            catch { }

            //終了画面のクラスに託す。
            try
            {
                // The MTLZ file is written by MonitorFinishDialog.SaveMTLZFile into the same
                // folder with the same timestamp prefix.
                string outputFileName = MonitorFinishDialog.SaveMTLZFile(outputFolderPath, filenameHeaderDateTime);
                outputFiles.Add(outputFileName);
            }
            catch { }

            return outputFiles;
        }

        void OnProgressChanged(object sender, MtNetLibrary.Diagnostics.Common.ProgressEventArgs e)
        {
            // Re-raises with the last values computed by the timer; the time estimates change only
            // on timer ticks, not on process progress.
            OnProgress(this, new OnProgressEventArgs(m_diagData, m_remainingTime_min, m_requiredTime_min));
        }
    }
}
