/*
 * Runs the simple diagnosis on each OC address in the settings, one after another, and shares a
 * single IascStatusInfo across the whole run. Run logs the TestToolParameter values and then
 * handles each OC in turn: it builds a fresh IascSimpleProcess under m_cancelLock, runs it, writes
 * operation-monitor data and raises OnProgress. DoWithOutExceptionHandling turns per-OC exceptions
 * into OC states, so one failing OC does not stop the others. Abort may be called from another
 * thread while Run is working; it sets m_isCanceled and aborts the current process under the same
 * lock. Run raises OnCompleted at its end whether it finishes, is cancelled or returns early.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    using System;
    using System.Linq;
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool;

    public class IascSimpleMain
    {
        #region メンバ変数

        /// <summary>
        /// 処理ロジック本体
        /// </summary>
        private IascSimpleProcess m_iascMain;

        /// <summary>
        /// プロセスログ出力
        /// </summary>
        private ILogOutput processLog;

        /// <summary>
        /// MtNetLibrary本体
        /// </summary>
        private MainteToolNetLibrary m_mtNetLibrary;

        /// <summary>
        /// 操作モニタマネージャ
        /// </summary>
        private OperationMonitorManager m_operationMonitorManager;

        /// <summary>
        /// キャンセル済みかどうか
        /// </summary>
        private bool m_isCanceled;

        /// <summary>
        /// 処理途中でキャンセルされたか
        /// </summary>
        public bool IsCanceled
        {
            // Only Abort sets this flag and nothing in this class clears it, so after one Abort
            // every later Run on this instance cancels at its first OC.
            get { return m_isCanceled; }
        }

        /// <summary>
        /// キャンセル処理の排他用
        /// </summary>
        private object m_cancelLock = new object();

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler OnCanceled = delegate { };
        public event EventHandler<ProgressEventArgs> OnProgress = delegate { };
        public event EventHandler OnOperationMonitorStarted = delegate { };
        public event EventHandler<OnCompletedEventArgs> OnCompleted = delegate { };

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Builds its own OperationMonitorManager on the same library instance that the process and
        /// the monitor output will use.
        /// </summary>
        public IascSimpleMain(MainteToolNetLibrary mtNetLibrary)
            : this(mtNetLibrary, new OperationMonitorManager(mtNetLibrary))
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IascSimpleMain(
            MainteToolNetLibrary mtNetLibrary,
            OperationMonitorManager opeMonMng)
        {
            m_operationMonitorManager = opeMonMng;
            m_mtNetLibrary = mtNetLibrary;

            // 出力先はプロセスのログに出す
            processLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        #endregion

        #region publicメソッド

        /// <summary>
        /// 簡易誤接診断判定処理開始
        /// </summary>
        /// <param name="settings">指定条件情報</param>
        public void Run(Settings settings)
        {
            // Null settings or an empty address list end the run at once: two log lines are
            // written and OnCompleted carries a null status, so subscribers must accept null.
            if (settings == null
                || !settings.TargetOcAddresses.Any())
            {
                processLog.OutputLog(tv.evj());
                processLog.OutputLog(tv.evk());
                OnCompleted(this, new OnCompletedEventArgs(null));
                return;
            }

            // This one status object is passed to every IascSimpleProcess, sent with every
            // progress event and handed to OnCompleted at the end.
            IascStatusInfo iascStatus = new IascStatusInfo();

            // 待機時間は、プログレスバー表示の計算には関係しないため、適当で問題ない
            iascStatus.InitializeToWaiting(
                Settings.TIME_INCORRECT_ADR_CHECK_PER_GROUP,
                settings.TargetOcAddresses);
            iascStatus.SetState(eState.OnProgress);
            // 初期化時はイベント通知
            OnProgress(this, new ProgressEventArgs(iascStatus));

            #region パラメータ出力

            // Each value is logged after its tv label, so the process log records the parameters
            // this run used.
            processLog.OutputLog(tv.evl());

            processLog.OutputLog(tv.evm() + TestToolParameter.IASCs_OcFanOperationValue);
            processLog.OutputLog(tv.evn() + TestToolParameter.IASCs_WaitSec_AfterOcFanOperation);
            processLog.OutputLog(tv.evo() + TestToolParameter.IASCs_OutTempThreshold);
            processLog.OutputLog(tv.evp() + TestToolParameter.IASCs_TimeoutSec_WaitAfterIcDrive);
            processLog.OutputLog(tv.evq() + TestToolParameter.IASCs_ThermoOnWaitMin_Heat);
            processLog.OutputLog(tv.evr() + TestToolParameter.IASCs_ThermoOffMin_DiagCancel);
            processLog.OutputLog(tv.evs() + TestToolParameter.IASCs_TimeoutMin_DiagCancel);
            processLog.OutputLog(tv.evt() + TestToolParameter.IASCs_WaitSec_BeforeDiag);
            processLog.OutputLog(tv.evu() + TestToolParameter.IASCs_Times_CheckPipeTemp);
            processLog.OutputLog(tv.evv() + TestToolParameter.IASCs_TimeoutSec_ForCheckPipeTemp);
            processLog.OutputLog(tv.evw() + TestToolParameter.IASCs_CheckValue_PipeTempCool);
            processLog.OutputLog(tv.evx() + TestToolParameter.IASCs_CheckValue_PipeTempCool2);
            processLog.OutputLog(tv.evy() + TestToolParameter.IASCs_Operator_PipeTempCool2);
            processLog.OutputLog(tv.evz() + TestToolParameter.IASCs_CheckValue_PipeTempHeat);
            processLog.OutputLog(tv.ewa() + TestToolParameter.IASCs_CheckValue_PipeTempCool_F);
            processLog.OutputLog(tv.ewb() + TestToolParameter.IASCs_CheckValue_PipeTempCool2_F);
            processLog.OutputLog(tv.ewc() + TestToolParameter.IASCs_CheckValue_PipeTempHeat_F);

            #endregion

            // A UserCancelException from any OC leaves the loop at once. Later OCs keep their
            // initial state and no final OK or NG state is set, but the finally block still
            // reports completion.
            try
            {
                // パラメータ内の全OCに対し、処理を実行する
                foreach (var ocAddr in settings.TargetOcAddresses)
                {
                    // The address from the settings is looked up in the unit attribute table, and
                    // the OC address and attribute code read from that entry feed both the log and
                    // the process.
                    var targetOC = m_mtNetLibrary.UnitInfoManager.UnitAttributeInfo[ocAddr];
                    OCInfo ocInfo = new OCInfo(targetOC.Address, targetOC.AttributeCode);

                    processLog.OutputLog(tv.evj());
                    processLog.OutputLog(string.Concat(tv.ewd(), targetOC.Address, tv.cwo()));

                    // Progress is reset to 0 and the OC is marked in progress before its
                    // diagnosis, so the event shows which unit is being worked on.
                    iascStatus.SetOcProgress(targetOC.Address, 0);
                    iascStatus.SetOcState(targetOC.Address, eState.OnProgress);
                    /* IASC検査が開始されたことのメッセージを表示 */
                    OnProgress(this, new ProgressEventArgs(iascStatus));

                    // Everything inside this lambda runs under per-OC exception mapping, so a
                    // failure here marks only this OC and the loop continues.
                    DoWithOutExceptionHandling(ocInfo, iascStatus, () =>
                    {
                        // 診断実施
                        lock (m_cancelLock)
                        {
                            // 処理開始前にキャンセル済みかを判定
                            if (m_isCanceled) throw new UserCancelException();

                            // キャンセル時中断用インスタンス生成
                            m_iascMain = new IascSimpleProcess(
                                m_mtNetLibrary,
                                m_operationMonitorManager,
                                settings,
                                iascStatus);
                            // This lambda forwards to whatever handlers OnProgress has at call
                            // time. The next line attaches the handler list that
                            // OnOperationMonitorStarted holds right now, so subscribers added
                            // later to that event are not forwarded.
                            m_iascMain.OnProgress += (a, b) => OnProgress(a, b);
                            m_iascMain.OnOperationMonitorStarted += OnOperationMonitorStarted;
                        }
                        // The process is created under the same lock as the cancel check, so Abort
                        // either sees the new instance or has already set the flag. Run itself is
                        // called outside the lock so Abort can take it and reach the working
                        // process. The operation-monitor files, named with the header, tv.dfk()
                        // and the OC address, are written only if this call returns normally.
                        m_iascMain.Run(iascStatus.IASC_S_ResultDetail, ocInfo);

                        // 操作モニタ実行
                        m_operationMonitorManager.OutputOperationMonitorCurrentData(
                            m_mtNetLibrary,
                            settings.SaveFolderPath,
                            settings.OutputFileNameHeader + tv.dfk() + targetOC.Address.ToString(), 
                            Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary.eOutFileFlags.All);
                    });

                    // Reached for every OC, including those whose diagnosis failed or was skipped,
                    // because those exceptions are swallowed; only a cancel bypasses it.
                    iascStatus.SetOcProgress(ocInfo.Address, 100);
                    /* 1ﾕﾆｯﾄ分の診断が終了したことのメッセージを表示 */
                    OnProgress(this, new ProgressEventArgs(iascStatus));

                    processLog.OutputLog(string.Concat(tv.eve(), targetOC.Address, tv.cwo()));
                }
                /* 診断結果表示 */
                eState state = eState.Finished_OK;
                // Any OC in the failure or error lists makes the whole result NG; only a run where
                // both lists are empty ends OK.
                if (iascStatus.GetFailureOCs.Any() || iascStatus.GetErrorOCs.Any())
                {
                    state = eState.Finished_NG;
                }
                iascStatus.SetState(state);
                OnProgress(this, new ProgressEventArgs(iascStatus));
            }
            catch (UserCancelException)
            {
                // The cancel is only logged, and the status is reported as it stood when the
                // cancel happened.
                processLog.OutputLog(tv.ewe());
            }
            finally
            {
                // OnCompleted also runs when some other exception escapes the loop, before that
                // exception reaches the caller.
                OnCompleted(this, new OnCompletedEventArgs(iascStatus));
            }
        }

        /// <summary>
        /// Maps exceptions to OC states: a non-target unit becomes Disabled, failures and any
        /// unexpected exception become Error, and a cancel is rethrown so Run can stop the loop.
        /// </summary>
        private void DoWithOutExceptionHandling(
            OCInfo aOC,
            IascStatusInfo iascStatus,
            Action act)
        {
            try
            {
                act();
            }
            catch (NotTargetUnitException)
            {
                processLog.OutputLog(string.Concat(tv.eve(), aOC.Address, tv.evf()));

                // 対象機器でない場合はOC単位で診断を行わないため、この時点でスルー
                iascStatus.SetOcState(aOC.Address, eState.Disabled);
            }
            catch (FailureException)
            {
                processLog.OutputLog(string.Concat(tv.evg(), aOC.Address, tv.cwo()));
                iascStatus.SetOcState(aOC.Address, eState.Error);
            }
            catch (CommErrorException ce)
            {
                // 通信エラー
                processLog.OutputLog(string.Concat(tv.evg(), aOC.Address, tv.evh(), ce.Address));
                iascStatus.SetOcState(aOC.Address, eState.Error);
                // A communication error also records the address that failed, which can differ
                // from the OC being diagnosed, under the CommunicationError code.
                iascStatus.ErrorList.Add(new ErrorInfo(aOC.Address, ce.Address, eErrorCodes.CommunicationError));
            }
            catch (UserCancelException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The full exception text is logged, and the remaining OCs still run.
                processLog.OutputLog(string.Concat(tv.evg(), aOC.Address, tv.evi(), ex.ToString()));
                iascStatus.SetOcState(aOC.Address, eState.Error);

            }
            finally
            {
                // A progress event fires on every exit, so a successful OC raises this event plus
                // the one Run raises after setting progress to 100.
                OnProgress(this, new ProgressEventArgs(iascStatus));
            }

        }

        /// <summary>
        /// 簡易誤接診断判定処理を中止
        /// </summary>
        public void Abort()
        {
            // Uses the same lock as the process creation in Run, so setting the flag and checking
            // the current process cannot interleave with it.
            lock (m_cancelLock)
            {
                m_isCanceled = true;

                // 中止処理は詳細ロジックに依存
                if (m_iascMain != null)
                {
                    // m_iascMain still points at the last OC's process after that process returns,
                    // so this may also abort a process that has already finished.
                    m_iascMain.Abort();
                }
            }
        }

        #endregion

        #region ドメインルール

        /// <summary>
        /// 誤接診断対象機器 OC 判定
        /// </summary>
        public static bool IsTargetOc(int attrCode, int kisyuCode)
        {
            // An OC qualifies when TestToolLibrary recognises it as either an R2 or a WR2 outdoor
            // unit.
            return TestToolLibrary.IsR2OutdoorUnit(attrCode, kisyuCode)
                    || TestToolLibrary.IsWR2OutdoorUnit(attrCode, kisyuCode);
        }

        /// <summary>
        /// 誤接診断対象機器 IC 判定
        /// </summary>
        public static bool IsTargetIndoorUnit(int attrCode)
        {
            // Only attribute code 128 counts as a target indoor unit.
            return attrCode == 128;
        }

        #endregion
    }
}
