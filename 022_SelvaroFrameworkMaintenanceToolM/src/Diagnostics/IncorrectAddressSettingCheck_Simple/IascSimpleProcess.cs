/*
 * Runs the simplified incorrect-connection check for one outdoor unit. It reads the unit's
 * attribute and connection list to classify it as Air or Water and to collect its indoor units, OS
 * units and BCs, groups the indoor units, and picks cooling or heating. Every indoor unit is put
 * into fan operation, then each group in turn is test-run in that mode, waited on until thermo-on,
 * and judged from pipe temperatures taken from the operation monitor. The monitor is started once
 * and kept paused except inside startUpOutdoorUnits. Progress, errors and per-group results go to
 * the shared IascStatusInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary>誤接続チェック（簡易版）の冷媒配管接続情報を処理を行うクラス</summary>
    internal class IascSimpleProcess : AbsProcessBase
    {
        #region Const

        /// <summary>監視種別（室内機）</summary>
        private const int MONITOR_KIND_IC = 1;
        /// <summary>表示項目番号（運転モード）</summary>
        private const int ITEM_NO_RUN_MODE = 12;
        /// <summary>表示項目番号（温度3）</summary>
        private const int ITEM_NO_T3 = 2;
        /// <summary>表示項目番号（温度2）</summary>
        private const int ITEM_NO_T2 = 3;
        /// <summary>表示項目番号（温度4）</summary>
        private const int ITEM_NO_T4 = 4;
        /// <summary>診断キャンセル監視周期[秒]</summary>
        private const double DIAG_CANCEL_MON_CYCLE_SEC = 60d;
        /// <summary>待機時のスリープ時間[ミリ秒]</summary>
        private const int SLEEP_MSEC = 100;

        #endregion

        #region Private Members

        /// <summary>TH7温度</summary>
        private double m_TH7_outTemp;
        /// <summary>ステータス情報</summary>
        private IascStatusInfo m_iascStatus;
        /// <summary>外部ツールのライブラリ</summary>
        private CommandSender.CommandSender m_testToolLib;

        /// <summary>化氏か判定</summary>
        private bool isFahrenheit
        {
            // Picks the Fahrenheit thresholds in the pipe-temperature checks. The values read from
            // the monitor are display values, so their unit follows the library's temperature
            // display setting.
            get { return m_mtNetLibrary.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit; }
        }

        /// <summary>
        /// Set per outdoor unit by monitorOutdoorAttribute. Air means Run fixes the outdoor fan and
        /// uses the outdoor temperature to choose the mode; Water means the mode is voted from the
        /// indoor units' current run modes.
        /// </summary>
        private enum eCooling
        {
            /// <summary>空冷</summary>
            Air = 0,
            /// <summary>水冷</summary>
            Water
        }

        #endregion

        /// <summary>処理開始時イベント</summary>
        public event EventHandler OnOperationMonitorStarted = (sender, e) => { };

        /// <summary>グループリスト</summary>
        private Dictionary<OCInfo, eCooling> m_cooling = new Dictionary<OCInfo, eCooling>();
        /// <summary>誤接続結果リスト</summary>
        private IascSimple_Result m_IC_group = new IascSimple_Result();

        /// <summary>
        /// Shared across groups. Only the first group run in Heat mode waits
        /// IASCs_ThermoOnWaitMin_Heat minutes of continuous thermo-on. Any other group uses -1,
        /// which any running stopwatch already meets. It is cleared only when a group leaves
        /// startIndoorUnit through the thermo-on path.
        /// </summary>
        private bool m_isFirstGroup = true;

        /// <summary>コンストラクタ</summary>
        public IascSimpleProcess(MainteToolNetLibrary lib, OperationMonitorManager opeMonMng, Settings setting,
            IascStatusInfo status) : base(lib, opeMonMng)
        {
            // Every unit command in this class (drive state, mode, fan fix, BC valve fix and
            // release, monitoring) goes through this sender built on the same library instance.
            m_testToolLib = new CommandSender.CommandSender(lib);
            // The status object is shared with the caller, which reads progress, the current group
            // number, the error list and the final per-outdoor-unit state from it.
            m_iascStatus = status;
        }

        /// <summary>誤接続チェック（簡易版）を開始します。</summary>
        public void Run(IascSimple_Result result, OCInfo ocInfo)
        {
            // Only used as the function name in the end-of-diagnosis log written from finally.
            string funcName = nameof(Run);
            // The completion signal is cleared here and set again in finally, so anything waiting
            // on it is released even when a step throws.
            m_compeledObj.Reset();
            try
            {
                // monitorOutdoorAttribute must run before anything else. It fills m_cooling, the
                // indoor, OS and BC lists on ocInfo and m_IC_group, and all later steps read
                // these.
                checkAbortion();
                monitorOutdoorAttribute(ocInfo);
                // Fixed milestones are 10 after attribute and grouping, 15 after the air-cooled
                // fan fix, and 20 after all indoor units are in fan operation. The remaining share
                // is split among the groups.
                updateProgress(m_iascStatus, ocInfo.Address, 10);

                // グループ情報を整理する
                result.Merge(m_IC_group.GroupList);

                // Chosen once and used for every group, so all groups of this outdoor unit are
                // checked in the same mode.
                eDriveMode operationMode;
                // The indexer throws if monitorOutdoorAttribute did not record this ocInfo. It
                // always records it or throws first, so this lookup is reached only after
                // classification.
                if (m_cooling[ocInfo] == eCooling.Air)
                {
                    // 風量固定
                    fixOutdoorFanOperation(ocInfo);
                    // The outdoor temperature read during the fan fix decides the mode. Above
                    // IASCs_OutTempThreshold gives Cool; equal or below gives Heat. For example, a
                    // reading equal to the threshold yields Heat.
                    updateProgress(m_iascStatus, ocInfo.Address, 15);
                    operationMode = m_TH7_outTemp > TestToolParameter.IASCs_OutTempThreshold ?
                        eDriveMode.Cool : eDriveMode.Heat;
                }
                else
                {
                    // Water-cooled units skip the fan fix and temperature read, so for them
                    // progress goes from 10 straight to 20.
                    operationMode = getOperationMode(ocInfo);
                }
                // 全室内機を風扇運転する
                startAllIndoorUnitWithFan(ocInfo);
                // Every indoor unit runs in fan mode first. Units of the group under test are
                // later switched to test run, and units outside it are set to fan again.
                updateProgress(m_iascStatus, ocInfo.Address, 20);

                var progressBefore = 20;
                // One percent is held back so 100 is reported only from finally. For example, with
                // 2 groups each gets (100 - 1 - 20) / 2 = 39.5, so group ends report 59 and 99.
                // With no groups the division gives infinity but the loop below never runs.
                var percentPerGroup = (100d - 1d - progressBefore) / m_IC_group.GroupList.Count();
                // Running total of the shares of finished groups. The timer callback adds its
                // partial share on top of it.
                var groupProgressSum = 0d;

                // Groups are handled one after another. Each one is started, waited on and judged
                // before the next begins.
                foreach (var g in m_IC_group.GroupList)
                {
                    // Published so the status shows which group is in progress. It is cleared to
                    // null after the last group.
                    m_iascStatus.CurrentGroupNo = g.GroupNo;
                    using (var timer = new ProgressTimer((e, remainTime) =>
                    {
                        // Scales the value the timer passes as its second argument against the
                        // configured time per group (at least 1 second) to get a share of
                        // percentPerGroup. For example, 30 of 60 seconds with a 39.5 share gives
                        // 19.75.
                        var percent = remainTime.TotalSeconds * percentPerGroup / Math.Max(Settings.TIME_INCORRECT_ADR_CHECK_PER_GROUP.TotalSeconds, 1);
                        // The cap keeps a group from reporting more than its own share when the
                        // timer value exceeds the configured per-group time.
                        percent = Math.Min(percent, percentPerGroup);
                        updateProgress(m_iascStatus, ocInfo.Address, (int)(percent + groupProgressSum + progressBefore));
                    }))
                    {
                        // startIndoorUnit changes the group result to Aborded when the diagnosis
                        // is cancelled for thermo reasons. It returns without changing the result
                        // on thermo-on or error stop.
                        startIndoorUnit(ocInfo, g, operationMode);
                        // The piping check runs only while the group's result is still Finished_OK
                        // after the start phase, so a group aborted during start-up keeps its
                        // Aborded result.
                        if (g.Result == eGroupResult.Finished_OK)
                        {
                            // 各グループの誤接続チェック
                            checkIncorrectPipingConnection(ocInfo, g, operationMode);
                        }
                    }
                    // Added after the timer is disposed, so the next group's partial progress
                    // starts from the full share of this one.
                    groupProgressSum += percentPerGroup;
                    updateProgress(m_iascStatus, ocInfo.Address, (int)(groupProgressSum + progressBefore));
                }
                // Only reached when every group finished without throwing. On an exception, the
                // finally below still runs but this reset is skipped.
                m_iascStatus.CurrentGroupNo = null;
            }
            finally
            {
                // The monitor is resumed before being ended because every step pauses it between
                // wait cycles.
                m_opeMonManager.ResumeOperationMonitor(this);
                m_opeMonManager.EndOperationMonitor();

                // Logged in every case, including after a communication error, abort or
                // unsupported-unit exception, since it sits in finally.
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_EndGeneralDiag);

                // 室内ユニットの試運転OFF
                foreach (var ic in ocInfo.ICInfoList)
                {
                    // Every indoor unit in the list is turned off whatever state the check left it
                    // in. The return value is not examined, so a failed command here does not stop
                    // the others.
                    m_testToolLib.SetDriveState(ic.Address, eDriveState.Off);
                }
                // 100 is reported only here. The per-group updates stop at 99.
                updateProgress(m_iascStatus, ocInfo.Address, 100);
                // Set last in finally, after units are off and progress is final, so a waiter sees
                // the finished state.
                m_compeledObj.Set();
            }
            // Skipped when an exception leaves Run, so the outdoor unit state is set only on
            // normal completion. All groups must be Finished_OK. An empty group list also counts
            // as OK because All is true on an empty sequence.
            var state = m_IC_group.GroupList.All(v => v.Result == eGroupResult.Finished_OK) ?
                eState.Finished_OK : eState.Finished_NG;
            m_iascStatus.SetOcState(ocInfo.Address, state);
            // This overload without an address comes from the base class. It publishes the status
            // after the state change above.
            updateProgress(m_iascStatus);
        }

        /// <summary>室外ユニットの属性を監視し外部ツールに結果を返す</summary>
        /// <param name="ocInfo">室外機情報</param>
        private void monitorOutdoorAttribute(OCInfo ocInfo)
        {
            // Each failure below logs its own message before throwing, so the log shows which
            // query step failed.
            string funcName = nameof(monitorOutdoorAttribute);
            //室外属性監視
            int attribute, unitTick;
            // Reads the outdoor unit's attribute and unit code. The unit code is logged in hex and
            // is used together with the attribute to classify the unit.
            if (!m_testToolLib.MonitorUnitAttribute(ocInfo.Address, out attribute, out unitTick))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_CommError);
                // Communication failures throw CommErrorException carrying the address. The
                // exception leaves Run through its finally block.
                throw new CommErrorException(ocInfo.Address);
            }
            // Every step below is followed by checkAbortion so a cancel request is seen between
            // unit commands.
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_Get + unitTick.ToString(TestToolLog.Fmt_Hex4));
            checkAbortion();

            // 空冷か水冷か判定
            if (TestToolLibrary.IsR2OutdoorUnit(attribute, unitTick))
            {
                // 空冷
                m_cooling[ocInfo] = eCooling.Air;
                // R2 is checked before WR2. A unit matching neither is not a target, and
                // NotTargetUnitException ends the check for this outdoor unit.
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_Air);
            }
            else if (TestToolLibrary.IsWR2OutdoorUnit(attribute, unitTick))
            {
                // 水冷
                m_cooling[ocInfo] = eCooling.Water;
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_Water);
            }
            else
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_Invalid);
                // Thrown before any unit has been commanded. Run's finally still loops over
                // ICInfoList, which is still empty at this point.
                throw new NotTargetUnitException();
            }

            //室外機に接続している室内機を認識している接続内容を取得する
            checkAbortion();
            // Holds the list of units the outdoor unit reports as connected to it. It is the only
            // source for the indoor, OS and BC lists built below.
            ConnectInfo connectInfo;
            // A failed query is treated like the attribute query: logged and turned into
            // CommErrorException.
            if (!m_testToolLib.MonitorConnectionInfo(ocInfo.Address, out connectInfo))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcConnect_CommError);
                throw new CommErrorException(ocInfo.Address);
            }
            // Logs each connected unit as its attribute code in hex plus its address, joined with
            // the unit separator.
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcConnect + string.Join(TestToolLog.IASCs_OcConnect_UnitSep,
                connectInfo.UnitList.Select(u => u.AttributeCode.ToString(TestToolLog.Fmt_Hex2) + TestToolLog.IASCs_OcConnect_UnitLog + u.Address.ToString()).ToArray()));
            // Cancellation is checked again before the lists on ocInfo are filled.
            checkAbortion();

            //接続内容から室内機一覧とBC一覧を作成する
            foreach (var c in connectInfo.UnitList)
            {
                // Each connected unit goes to exactly one list or none. The 0x9B code goes to
                // OSInfoList, the 0x84 and 0xA6 codes to BCInfoList, and other codes to ICInfoList
                // only when IascSimpleMain accepts them as target indoor units. The rest are
                // dropped.
                switch (c.AttributeCode)
                {
                    case AttributeCode.OC0x9B_PC:
                        // Entries are appended. The lists are not cleared here, so their contents
                        // depend on what ocInfo held before this call.
                        ocInfo.OSInfoList.Add(new OSInfo(c.Address, c.AttributeCode));
                        break;
                    case AttributeCode.OC0x84_BC:
                    case AttributeCode.OC0xA6_WBC:
                        ocInfo.BCInfoList.Add(new BCInfo(c.Address, c.AttributeCode));
                        break;
                    default:
                        // Indoor units rejected here are not commanded, grouped or turned off at
                        // the end.
                        if (IascSimpleMain.IsTargetIndoorUnit(c.AttributeCode))
                        {
                            // Only units added here are driven, grouped and turned off in Run's
                            // finally.
                            ocInfo.ICInfoList.Add(new ICInfo(c.Address, c.AttributeCode));
                        }
                        break;
                }
            }

            // 対象の室内機が接続していない場合
            if (!ocInfo.ICInfoList.Any())
            {
                // With no target indoor unit there is nothing to group, so the check fails before
                // grouping.
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_NotFoundIC);
                // FailureException is used for missing units, unlike CommErrorException for failed
                // communication.
                throw new FailureException();
            }

            // BCが接続していない場合
            if (!ocInfo.BCInfoList.Any())
            {
                // A BC is required as well, since indoor units are later linked to BCs and cooling
                // closes BC valves per connected BC.
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcAttribute_NotFoundBC);
                throw new FailureException();
            }

            // グルーピング処理
            decideGroup(ocInfo);

            // グループ情報を出力する
            foreach (var g in m_IC_group.GroupList)
            {
                // Group number 0 is logged as IASCs_NoInfoChar, followed by the group's unit
                // addresses joined by the separator.
                outputLog(funcName, ocInfo.Address,
                    string.Format(TestToolLog.IASCs_GroupInfo_Format,
                        (g.GroupNo != 0 ? g.GroupNo.ToString() : TestToolLog.IASCs_NoInfoChar),
                        string.Join(TestToolLog.IASCs_UnitAddress_Separator,
                            g.GroupUnitAddresses.Select(l => l.ToString()))));
            }

            // BCと室内機の接続情報を初期化する
            ocInfo.InitializeBcIcConnection(m_mtNetLibrary);
        }

        /// <summary>グループを決定する</summary>
        /// <param name="ocInfo">室外機情報</param>
        private void decideGroup(OCInfo ocInfo)
        {
            // Grouping takes a map from outdoor address to its indoor addresses. Only this one
            // outdoor unit is passed.
            var ocRelations = new Dictionary<int, IEnumerable<int>>();
            ocRelations.Add(ocInfo.Address, ocInfo.ICInfoList.Select(v => v.Address).ToArray());

            // Grouping shares m_waitObj and this class's abort check, so a cancel request can
            // interrupt grouping too.
            var grouping = new Grouping(m_mtNetLibrary, m_waitObj);
            grouping.checkAbortion += checkAbortion;
            var groupInfo = grouping.Start(ocRelations);

            // Every indoor unit must appear in some group's TargetIndoors. For example, 5 indoor
            // units but 4 grouped targets raises CommErrorException for the outdoor address.
            if (ocInfo.ICInfoList.Count() != groupInfo.SelectMany(v => v.TargetIndoors).Count())
            {
                // No group has been added to m_IC_group yet when this throws.
                throw new CommErrorException(ocInfo.Address);
            }

            // グループ情報結果リストの作成
            foreach (var v in groupInfo)
            {
                // Only IndoorsWithNoError are kept as group members. A unit counted as a target
                // above but with an error is therefore never test-run in its group.
                m_IC_group.AddGroup(ocInfo.Address, v.GroupNo, v.IndoorsWithNoError.Select(l => l.Me.Address));
            }
        }

        /// <summary>全室内機に対し風扇運転させる</summary>
        /// <param name="ocInfo">室外機情報</param>
        private void startAllIndoorUnitWithFan(OCInfo ocInfo)
        {
            // Passes its own name so the fan-start logs are tagged with this step.
            string funcName = nameof(startAllIndoorUnitWithFan);
            // 接続室内機を風扇
            startIndoorUnitWithFan(funcName, ocInfo.ICInfoList.Select(l => l.Address));
        }
        /// <summary>風扇運転する</summary>
        /// <param name="addrList">ユニット番号一覧</param>
        private void startIndoorUnitWithFan(string funcName, IEnumerable<int> addrList)
        {
            // Units are commanded one at a time. The first failure throws, leaving later units
            // unchanged.
            foreach (int fUnitNo in addrList)
            {
                // 試運転にて風扇運転
                if (!m_testToolLib.SetDriveState(fUnitNo, eDriveState.On) ||
                    !m_testToolLib.SetDriveMode(fUnitNo, eDriveMode.Fan))
                {
                    outputLog(funcName, fUnitNo, TestToolLog.IASCs_IcFanStart_CommError);
                    // Both the drive-state and drive-mode commands must succeed. The || stops at
                    // the first failure, so the mode is not sent when the state command fails.
                    throw new CommErrorException(fUnitNo);
                }
                outputLog(funcName, fUnitNo, TestToolLog.IASCs_IcFanStart);
                checkAbortion();
            }
        }

        /// <summary>室外機の風量を固定しTH7温度を取得する</summary>
        /// <param name="ocInfo">室外機情報</param>
        private void fixOutdoorFanOperation(OCInfo ocInfo)
        {
            // Order matters: fan fix, then monitor start and pause, then wait, then temperature
            // read.
            string funcName = nameof(fixOutdoorFanOperation);
            // 外部ツールにて強制風量固定
            if (!m_testToolLib.OperateFan(ocInfo.Address, eFanOperation.SetValueAndFix, 1, TestToolParameter.IASCs_OcFanOperationValue))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcFanFix_CommError);
                throw new CommErrorException(ocInfo.Address);
            }
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcFanFix);
            checkAbortion();

            //モニタ開始
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_StartMonitor);
            // The monitor is started here for air-cooled units. For water-cooled units
            // getOperationMode starts it instead, so either way it is running before any group is
            // checked.
            if (!startOperationMonitor(ocInfo))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_StartMonitor_Failure);
                throw new FailureException();
            }
            checkAbortion();

            // モニタを停止する
            m_opeMonManager.PauseOperationMonitor(this);
            checkAbortion();

            // 室外機を強制風量固定してから指定時間待つ。
            m_waitObj.WaitOne(TestToolParameter.IASCs_WaitSec_AfterOcFanOperation * 1000);
            checkAbortion();

            //外部ツールにTH7温度を収集依頼
            double outTemp;
            // A failed read throws, so m_TH7_outTemp is only updated with a value that was
            // actually read.
            if (!m_testToolLib.MonitorOutdoorTemp(ocInfo.Address, out outTemp))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcTH7_CommError);
                throw new CommErrorException(ocInfo.Address);
            }
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcTH7_Get + outTemp);
            // Read back by Run to choose Cool or Heat for air-cooled units.
            m_TH7_outTemp = outTemp;
            checkAbortion();
        }

        /// <summary>運転モードを判定する</summary>
        /// <param name="ocInfo">室外機情報</param>
        private eDriveMode getOperationMode(OCInfo ocInfo)
        {
            // Run uses the result for all groups of a water-cooled outdoor unit.
            string funcName = nameof(getOperationMode);

            // 監視開始
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_StartMonitor);
            // Same start-then-pause sequence as the air-cooled path. Monitor reads below come
            // through the manager while it is paused.
            if (!startOperationMonitor(ocInfo))
            {
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_StartMonitor_Failure);
                throw new FailureException();
            }
            checkAbortion();

            // モニタを停止
            m_opeMonManager.PauseOperationMonitor(this);
            checkAbortion();

            //運転モードごとにクールダウン、ウォームアップをカウント
            eDriveMode[] cool = new[] { eDriveMode.Cool, eDriveMode.AutoCool, eDriveMode.Dry };
            eDriveMode[] warm = new[] { eDriveMode.Heat, eDriveMode.AutoHeat };
            int coolIC = 0, warmIC = 0;

            // 全室内機の運転モードを監視
            foreach (var ic in ocInfo.ICInfoList)
            {
                MonitorDispTbl mon;
                // Reads only the run-mode item of each indoor unit. A null result means no data
                // and ends the check with a communication error.
                if ((mon = m_opeMonManager.GetMonitorDispTbl(ic.Address, MONITOR_KIND_IC, new List<int> { ITEM_NO_RUN_MODE })) == null)
                {
                    outputLog(funcName, ic.Address, TestToolLog.IASCs_ModMon_CommError);
                    throw new CommErrorException(ic.Address);
                }
                try
                {
                    // A value the conversion table cannot map throws here. That unit is then
                    // skipped, neither counted nor logged, by the empty catch below.
                    var opeMode = CommandValueConverter.DriveModeConvTable.ToValue(mon.ItemValue);
                    outputLog(funcName, ic.Address, string.Format(TestToolLog.IASCs_ModMon_Get, ic.Address, opeMode));

                    if (cool.Contains(opeMode))
                    {
                        coolIC++;
                    }
                    else if (warm.Contains(opeMode))
                    {
                        warmIC++;
                    }
                }
                catch (Exception) { }
            }

            // クールダウン、ウォームアップの数で運転モードを判定
            if (coolIC >= warmIC)
            {
                // Ties go to Cool, including the case where no unit voted. For example, 2 cool and
                // 2 heat votes, or 0 and 0, give Cool; 1 cool and 2 heat give Heat.
                outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_ModMon_Cool);
                return eDriveMode.Cool;
            }
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_ModMon_Heat);
            return eDriveMode.Heat;
        }

        /// <summary>グループの室内機を試運転させる</summary>
        private void startIndoorUnit(OCInfo ocInfo, IascSimple_GroupInfo groupInfo, eDriveMode operationMode)
        {
            // The mode suffix on the function name keeps cooling and heating runs apart in the
            // log.
            var funcName = nameof(startIndoorUnit) + (operationMode == eDriveMode.Cool ? TestToolLog.IASCs_Cool : TestToolLog.IASCs_Heat);
            // 室内機を試運転
            startIndoorUnit(funcName, groupInfo, operationMode);

            // 試運転状態になるまで監視
            waitTestRun(funcName, ocInfo, groupInfo);
            // The result of waitTestRun is not used, so the thermo-on polling below runs even
            // after that wait times out.
            checkAbortion();

            // グループに含まれない室内機を風扇
            startIndoorUnitWithFan(funcName, ocInfo.ICInfoList.Select(ic => ic.Address).Where(addr => !groupInfo.GroupUnitAddresses.Contains(addr)));

            // 室外機のサーモON状態を監視
            var sw = new Stopwatch();
            sw.Start();
            var swThermoOn = new Stopwatch();
            var swThermoOff = new Stopwatch();
            // The minimum thermo-on time applies only to the first group in Heat. With -1, the
            // first thermo-on reading already satisfies the check below.
            var waitMin = m_isFirstGroup && operationMode == eDriveMode.Heat ? TestToolParameter.IASCs_ThermoOnWaitMin_Heat : -1;
            while (true)
            {
                OCControlMode ocMode;
                // A negative address means no outdoor unit to monitor. That case is handled as
                // Defrost, which falls into none of the thermo-on, timeout or error-stop sets, so
                // isIncreasedDiagCancel cancels the group on that pass.
                var targetOcAddress = startUpOutdoorAddress(funcName, ocInfo);
                if (targetOcAddress < 0)
                {
                    outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcCtrlMode_OtherSystem);
                    ocMode = new OCControlMode { CtrlMode = eControlMode.Defrost };
                }
                else if (!monitorOutdoorControlMode(funcName, targetOcAddress, out ocMode))
                {
                    ocMode.CtrlMode = eControlMode.Stop;
                }

                // Marks the start of this pass so the pass can be padded to a full
                // DIAG_CANCEL_MON_CYCLE_SEC below.
                var intervalSw = new Stopwatch();
                intervalSw.Start();

                if (isThermoOnControlMode(ocMode))
                {
                    // Starting an already running Stopwatch has no effect, so thermo-on time keeps
                    // adding up across consecutive passes. Reset stops and zeroes the other
                    // stopwatch.
                    swThermoOn.Start();
                    swThermoOff.Reset();
                }
                else
                {
                    swThermoOn.Reset();
                    swThermoOff.Start();
                }

                if (swThermoOn.IsRunning)
                {
                    // For example, with a 5-minute minimum, readings of thermo-on at 0, 1, ... 5
                    // minutes return on the sixth pass. One non-thermo-on reading in between
                    // starts the count again.
                    if (swThermoOn.Elapsed.TotalMinutes >= waitMin)
                    {
                        // Cleared only on this success path, so a later group can still get the
                        // heating wait if the first one left another way.
                        m_isFirstGroup = false;
                        outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_ThermoOn);
                        return;
                    }
                }

                // An error stop ends the start phase without changing the group result, so Run
                // still goes on to the piping check for that group.
                if (isErrorStopControlMode(ocMode))
                {
                    outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_IcErr);
                    return;
                }

                // Three cancel conditions: continuous non-thermo-on time over
                // IASCs_ThermoOffMin_DiagCancel, total polling time over
                // IASCs_TimeoutMin_DiagCancel, or a mode outside the known sets, such as the
                // Defrost used for a missing address.
                var ocThermoOffErr = swThermoOff.Elapsed.TotalMinutes >= TestToolParameter.IASCs_ThermoOffMin_DiagCancel;
                var ocTimeoutErr = sw.Elapsed.TotalMinutes >= TestToolParameter.IASCs_TimeoutMin_DiagCancel;
                var otherThermoError = isIncreasedDiagCancel(ocMode);
                if (ocThermoOffErr || ocTimeoutErr || otherThermoError)
                {
                    outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_ThermoOff);
                    // Aborded stops Run from checking piping for this group, and the ThermoError
                    // entry records it in the status error list.
                    groupInfo.Result = eGroupResult.Aborded;
                    m_iascStatus.ErrorList.Add(new ErrorInfo(ocInfo.Address, ocInfo.Address, groupInfo, eErrorCodes.ThermoError));
                    return;
                }

                // 監視周期1回分待機する
                startUpOutdoorUnits(funcName, ocInfo, 1);
                while (intervalSw.Elapsed.TotalSeconds < DIAG_CANCEL_MON_CYCLE_SEC)
                {
                    Thread.Sleep(SLEEP_MSEC);
                    // Checked on every 100 ms step, so a cancel is noticed within one sleep.
                    checkAbortion();
                }
            }
        }

        /// <summary>グループに含まれている室内機を試運転状態にする</summary>
        private void startIndoorUnit(string funcName, IascSimple_GroupInfo groupInfo, eDriveMode operationMode)
        {
            // 試運転のステートをオンにしてモードをセット
            foreach (int iUnitNo in groupInfo.GroupUnitAddresses)
            {
                // 試運転にてグループ化した室内機の運転
                if (!m_testToolLib.SetDriveState(iUnitNo, eDriveState.TestRun) ||
                    !m_testToolLib.SetDriveMode(iUnitNo, operationMode))
                {
                    // The group-tagged log includes the unit address. The first unit that fails
                    // ends the whole check with a communication error.
                    outputGroupLog(funcName, groupInfo, iUnitNo, TestToolLog.IASCs_IcStart_CommError);
                    throw new CommErrorException(iUnitNo);
                }
                outputGroupLog(funcName, groupInfo, iUnitNo, TestToolLog.IASCs_IcStart);
                // Units before the failing one stay in test run until Run's finally turns them
                // off.
                checkAbortion();
            }
        }

        /// <summary>試運転状態になるまで監視</summary>
        private bool waitTestRun(string funcName, OCInfo ocInfo, IascSimple_GroupInfo groupInfo)
        {
            // The timeout is in seconds from the first poll. Each pass below also waits one
            // monitor cycle, so a pass takes at least that long.
            var sw = new Stopwatch();
            sw.Start();
            while (true)
            {
                // True only when every group unit reports thermo-on and none failed to answer.
                var isIcThermoOn = isGroupUnitThermoOn(funcName, groupInfo);
                var isOcThermoOn = false;
                {
                    OCControlMode ocMode;
                    var targetOcAddress = startUpOutdoorAddress(funcName, ocInfo);
                    // A negative outdoor address or a failed control-mode read leaves isOcThermoOn
                    // false for this pass.
                    if (targetOcAddress >= 0 && monitorOutdoorControlMode(funcName, targetOcAddress, out ocMode))
                    {
                        isOcThermoOn = isThermoOnControlMode(ocMode);
                    }
                }

                // Both sides must be thermo-on in the same pass. Otherwise polling goes on until
                // IASCs_TimeoutSec_WaitAfterIcDrive.
                if (isIcThermoOn && isOcThermoOn)
                {
                    outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ModWaitEnd);
                    return true;
                }
                if (sw.Elapsed.TotalSeconds >= TestToolParameter.IASCs_TimeoutSec_WaitAfterIcDrive)
                {
                    outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ModWaitEnd_TimeOut);
                    return false;
                }
                startUpOutdoorUnits(funcName, ocInfo, 1);
            }
        }

        /// <summary>ONサーモ状態か判定</summary>
        private bool isGroupUnitThermoOn(string funcName, IascSimple_GroupInfo groupInfo)
        {
            // Stops at the first unit that fails to answer or is not thermo-on. Later units are
            // not queried on that pass.
            foreach (int icAddress in groupInfo.GroupUnitAddresses)
            {
                OperationStatus status;
                if (!m_testToolLib.MonitorOperationStatus(icAddress, out status))
                {
                    outputGroupLog(funcName, groupInfo, icAddress, TestToolLog.IASCs_ModTarget_CommError);
                    // A read failure counts as not thermo-on and is logged rather than thrown.
                    return false;
                }
                outputGroupLog(funcName, groupInfo, icAddress, TestToolLog.IASCs_ModTarget_Get + status.OnOff_Thermo.ToString());
                if (!status.OnOff_Thermo)
                {
                    return false;
                }
                checkAbortion();
            }
            return true;
        }

        /// <summary>起動する室外機のアドレスを取得する</summary>
        private int startUpOutdoorAddress(string funcName, OCInfo ocInfo)
        {
            // Without OS units the outdoor unit itself is monitored. Otherwise the operation
            // monitor manager says which outdoor unit to watch, and callers treat a negative
            // result as no unit.
            if (!ocInfo.OSInfoList.Any())
            {
                // サブ室外機が接続していない
                return ocInfo.Address;
            }
            return m_opeMonManager.GetStartupOutdoorAddress(m_mtNetLibrary);
        }

        /// <summary>室外機の試運転を監視する</summary>
        private bool monitorOutdoorControlMode(string funcName, int monAddress, out OCControlMode ocMode)
        {
            // On failure the mode is forced to Stop so callers that ignore the return value still
            // see a stop state.
            if (!m_testToolLib.MonitorControlMode(monAddress, out ocMode))
            {
                ocMode.CtrlMode = eControlMode.Stop;
                outputLog(funcName, monAddress, TestToolLog.IASCs_OcCtrlMode_CommError);
                return false;
            }
            var ctrlMode = ocMode.CtrlMode;
            // Logs the first key name the conversion table holds for the mode when it knows the
            // mode, else the enum name, plus the mode's numeric value.
            outputLog(funcName, monAddress, TestToolLog.IASCs_OcCtrlMode_Get,
                CommandValueConverter.ControlModeConvTable.ContainsValue(ctrlMode) ?
                CommandValueConverter.ControlModeConvTable.First(o => o.Value == ctrlMode).Key[0] : ctrlMode.ToString(), (int)ctrlMode);
            return true;
        }

        /// <summary>ONサーモの制御モードかを判定する</summary>
        private bool isThermoOnControlMode(OCControlMode ctrlMode)
        {
            // These control modes count as the outdoor unit running with thermo on. Every other
            // mode counts as not running in thermo-on.
            switch (ctrlMode.CtrlMode)
            {
                case eControlMode.Time:
                case eControlMode.SigmaQj:
                case eControlMode.Oil_RH:
                case eControlMode.Oil_RL:
                case eControlMode.UnifOil:
                case eControlMode.Ordinary:
                case eControlMode.RefRec:
                case eControlMode.CRefRec:
                case eControlMode.HRefRec:
                case eControlMode.Oil_RL2:
                case eControlMode.ThermoOn:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>タイムアウトや停止中などの終了条件かを判定する</summary>
        private bool isTimeoutControlMode(OCControlMode ctrlMode)
        {
            // Stop and ThermoOff mean the outdoor unit is not running. In the piping check they
            // are treated like an error stop.
            switch (ctrlMode.CtrlMode)
            {
                case eControlMode.Stop:
                case eControlMode.ThermoOff:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>異常停止かを判定する</summary>
        private bool isErrorStopControlMode(OCControlMode ctrlMode)
        {
            if (ctrlMode.CtrlMode == eControlMode.ErrorStop)
            {
                return true;
            }
            return false;
        }
        /// <summary>診断キャンセル条件かを判定する</summary>
        private bool isIncreasedDiagCancel(OCControlMode ctrlMode)
        {
            // True only for modes in none of the three sets, such as Defrost. Callers treat such a
            // mode as a reason to cancel the diagnosis.
            if (isThermoOnControlMode(ctrlMode) ||
                isTimeoutControlMode(ctrlMode) ||
                isErrorStopControlMode(ctrlMode))
            {
                return false;
            }
            return true;
        }

        /// <summary>誤接続チェック</summary>
        /// <param name="ocInfo">室外機情報</param>
        /// <param name="groupInfo">グループ情報</param>
        private void checkIncorrectPipingConnection(OCInfo ocInfo, IascSimple_GroupInfo groupInfo, eDriveMode operationMode)
        {
            // Three exits set a group result: an outdoor error or stop gives Finished_NG, a cancel
            // condition gives Aborded, and enough consecutive passing passes give Finished_OK.
            // Running past IASCs_TimeoutSec_ForCheckPipeTemp also gives Finished_NG.
            string funcName = nameof(checkIncorrectPipingConnection) + (operationMode == eDriveMode.Cool ? TestToolLog.IASCs_Cool : TestToolLog.IASCs_Heat);
            //温度条件を連続で満たした回数
            var sw = new Stopwatch();
            sw.Start();
            // Counts consecutive passes meeting the temperature condition. Any pass that fails the
            // condition resets it to 0.
            int thermoOffCount = 0;
            // Counts consecutive failed control-mode reads. A successful read resets it.
            int timeoutCount = 0;
            while (true)
            {
                // 冷房時はグループ外の室内機のBC電磁弁を閉止固定する
                if (operationMode == eDriveMode.Cool)
                {
                    // Reapplied on every pass, so valves of units outside the group stay closed
                    // for the whole cooling check.
                    stopIndoorUnit(funcName, getNeedBCControlIndoors(ocInfo, groupInfo));
                }

                // 室外機の運転状態監視
                int targetOcAddress = startUpOutdoorAddress(funcName, ocInfo);
                // With a negative address the whole monitoring block is skipped. Only the overall
                // timeout can then end the loop.
                if (targetOcAddress >= 0)
                {
                    OCControlMode ocMode;
                    if (!monitorOutdoorControlMode(funcName, targetOcAddress, out ocMode))
                    {
                        timeoutCount++;
                        // A failed read is treated as Time, a thermo-on mode, so a single failure
                        // neither stops nor cancels. The third failure in a row cancels through
                        // timeoutCount.
                        ocMode.CtrlMode = eControlMode.Time;
                    }
                    else
                    {
                        timeoutCount = 0;
                    }

                    // 室外機の監視結果をグループに反映する
                    groupInfo.IsOcError = isErrorStopControlMode(ocMode) || isTimeoutControlMode(ocMode);

                    if (groupInfo.IsOcError)
                    {
                        // 室外機の異常停止または停止発生
                        outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_OcErr);
                        groupInfo.Result = eGroupResult.Finished_NG;
                        // Turns each group unit on and then off before leaving the loop. In
                        // cooling, the valve release after the loop still runs.
                        abortSlaveThermoonControlIcValve(funcName, ocInfo, groupInfo);
                        break;
                    }

                    // For example, failed reads on three passes in a row reach timeoutCount 3 and
                    // cancel the group even though each one looked like Time.
                    if (isIncreasedDiagCancel(ocMode) || timeoutCount >= 3)
                    {
                        // サーモオフ or タイムアウト発生により診断キャンセル多発
                        outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_ThermoOff);
                        groupInfo.Result = eGroupResult.Aborded;
                        m_iascStatus.ErrorList.Add(new ErrorInfo(ocInfo.Address, ocInfo.Address, groupInfo, eErrorCodes.ThermoError));
                        // Leaving the loop here still runs the BC valve release at the end, so
                        // closed valves are released after an abort in cooling mode.
                        break;
                    }

                    // Before IASCs_WaitSec_BeforeDiag seconds have passed, only outdoor errors and
                    // cancels are checked. The continue also skips the overall timeout check at
                    // the bottom.
                    if (sw.Elapsed.TotalSeconds < TestToolParameter.IASCs_WaitSec_BeforeDiag)
                    {
                        // 診断開始前の待機時間が経過するまで待つ
                        startUpOutdoorUnits(funcName, ocInfo, 1);
                        checkAbortion();
                        // The wait for one monitor cycle is done in the line above, so continue
                        // does not repeat it.
                        continue;
                    }

                    // Temperatures come from the monitor values gathered during the last wait
                    // cycle. Any missing or non-numeric value counts as not meeting the condition.
                    if (compareGroupTemperatureCondition(funcName, groupInfo, operationMode))
                    {
                        thermoOffCount++;
                    }
                    else
                    {
                        thermoOffCount = 0;
                    }

                    // For example, with 3 required passes, results of true, true, false, true,
                    // true, true reach OK on the sixth pass.
                    if (thermoOffCount >= TestToolParameter.IASCs_Times_CheckPipeTemp)
                    {
                        // 誤接続が発生している可能性がないため終了
                        outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_OkResult);
                        groupInfo.Result = eGroupResult.Finished_OK;
                        break;
                    }
                }
                // Measured from the start of this method, including the waiting phase above.
                if (sw.Elapsed.TotalSeconds >= TestToolParameter.IASCs_TimeoutSec_ForCheckPipeTemp)
                {
                    // 時間内に温度条件を満たさなかった
                    outputGroupLog(funcName, groupInfo, TestToolLog.IASCs_ErrorResult_NgResult);
                    groupInfo.Result = eGroupResult.Finished_NG;
                    break;
                }
                // Resumes the monitor for one cycle so the next pass reads fresh control mode and
                // temperature values.
                startUpOutdoorUnits(funcName, ocInfo, 1);
            }

            // Runs after every exit from the loop, but not when an exception leaves the method.
            if (operationMode == eDriveMode.Cool)
            {
                // BCの電磁弁固定を解除する
                startIndoorUnit(funcName, getNeedBCControlIndoors(ocInfo, groupInfo));
            }
        }

        /// <summary>BC制御が必要な室内機を取得</summary>
        /// <param name="ocInfo">室外機情報</param>
        /// <param name="targetGroupInfo">グループ情報</param>
        /// <returns>BC制御が必要な室内機</returns>
        private IEnumerable<ICInfo> getNeedBCControlIndoors(OCInfo ocInfo, IascSimple_GroupInfo targetGroupInfo)
        {
            //グループに含まれない室内機
            return ocInfo.ICInfoList.Where(ic => !targetGroupInfo.GroupUnitAddresses.Contains(ic.Address));
        }

        /// <summary>室内機に接続するBCの電磁弁を閉止固定する</summary>
        private void stopIndoorUnit(string funcName, IEnumerable<ICInfo> stopUnitInfoList)
        {
            //BCごとに電磁弁を閉止固定する
            foreach (var group in stopUnitInfoList.GroupBy(ic => ic.ConnectBCInfo.Address))
            {
                // Branch numbers of all units on the same BC are collected so each BC gets one
                // command covering all its branches.
                var bcUnitAddresses = group.SelectMany(ic => ic.BranchNoList).ToArray();
                var setStates = new BcSvStates();
                foreach (var b in bcUnitAddresses)
                {
                    // Enabled marks the branch as controlled. A, B and C set to false hold its
                    // valves closed. Branches not listed keep the defaults of a new BcSvStates.
                    setStates.SVStates[b].Enabled = true;
                    setStates.SVStates[b].A = false;
                    setStates.SVStates[b].B = false;
                    setStates.SVStates[b].C = false;
                }
                // The command's return value is not examined, so a failed fix is neither logged as
                // an error nor thrown.
                m_testToolLib.FixBcSv(group.Key, setStates);
                outputLog(funcName, group.Key, TestToolLog.IASCs_IcUnstart_SVOpen + string.Join(TestToolLog.IASCs_UnitAddress_Separator,
                    bcUnitAddresses.Select(l => l.ToString()).ToArray()));
            }
        }
        /// <summary>グループのBC制御を解除する</summary>
        private void startIndoorUnit(string funcName, IEnumerable<ICInfo> stopUnitInfoList)
        {
            //BC制御のアドレスのBC制御状態を解除する
            foreach (var group in stopUnitInfoList.GroupBy(ic => ic.ConnectBCInfo.Address))
            {
                // Uses the same grouping as the closing step, so the same BC branches are released
                // that were fixed.
                var bcUnitAddresses = group.SelectMany(ic => ic.BranchNoList).ToArray();
                var setStates = new BcSvStates();
                foreach (var b in bcUnitAddresses)
                {
                    // Only Enabled is set. It marks which branches the release applies to.
                    setStates.SVStates[b].Enabled = true;
                }
                m_testToolLib.RleaseBcSv(group.Key, setStates);
                outputLog(funcName, group.Key, TestToolLog.IASCs_IcStart_SVClose + string.Join(TestToolLog.IASCs_UnitAddress_Separator,
                    bcUnitAddresses.Select(l => l.ToString()).ToArray()));
            }
        }

        /// <summary>温度条件を比較する</summary>
        /// <returns>条件を満たしている場合は<c>true</c></returns>
        private bool compareGroupTemperatureCondition(string funcName, IascSimple_GroupInfo groupInfo, eDriveMode operationMode)
        {
            // モニタ表示値を取得
            var dicMonitor = m_opeMonManager.GetDispModel();
            // 対象グループ内の室内機ごとに
            foreach (int address in groupInfo.GroupUnitAddresses)
            {
                try
                {
                    // Every unit in the group must pass. The first failing unit ends the loop with
                    // false.
                    if (!(operationMode == eDriveMode.Cool ? compareIcPipeTempCool(funcName, dicMonitor, groupInfo, address) :
                        compareIcPipeTempHeat(funcName, dicMonitor, groupInfo, address)))
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from missing or non-numeric monitor items are caught, logged with
                    // their message and counted as not met. They never leave this method.
                    outputGroupLog(funcName, groupInfo, address, TestToolLog.IASCs_ErrorResult_OtherInformation + ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>室内機にて観測する熱交温度の比較</summary>
        /// <returns>条件を満たしている場合は<c>true</c></returns>
        private bool compareIcPipeTempCool(string funcName, Dictionary<int, MonitorDispTbl[]> monitor, IascSimple_GroupInfo groupInfo, int address)
        {
            // Items T3 and T2 are compared first. The threshold is subtracted from T3.
            var t3 = getIcMonitorDisplay(address, ITEM_NO_T3, monitor);
            var t2 = getIcMonitorDisplay(address, ITEM_NO_T2, monitor);

            // 3 - Check値 > 2
            int diffThreshold = isFahrenheit ? TestToolParameter.IASCs_CheckValue_PipeTempCool_F : TestToolParameter.IASCs_CheckValue_PipeTempCool;
            // For example, T3 20, threshold 5 and T2 12 give 15 > 12, so this part passes. T2 15
            // would fail it.
            bool isIC56temDef = t3 - diffThreshold > t2;
            outputGroupLog(funcName, groupInfo, address,
                TestToolLog.IASCs_ModJudge_Cool_IC56, t3, t2, diffThreshold,
                isIC56temDef ? TestToolLog.IASCs_ModJudge_GoodResult : TestToolLog.IASCs_ModJudge_NgResult);

            var t4 = getIcMonitorDisplay(address, ITEM_NO_T4, monitor);

            // 3 - 4 と Check値を比較
            int diffThreshold2 = isFahrenheit ? TestToolParameter.IASCs_CheckValue_PipeTempCool2_F : TestToolParameter.IASCs_CheckValue_PipeTempCool2;
            var operatorStr = TestToolParameter.IASCs_Operator_PipeTempCool2;
            // The second part compares T3 - T4 with a second threshold using the operator named in
            // IASCs_Operator_PipeTempCool2. An operator string it does not recognise makes this
            // part fail.
            bool isIC13temDef = compareDecimal(t3 - t4, diffThreshold2, operatorStr);
            outputGroupLog(funcName, groupInfo, address,
                TestToolLog.IASCs_ModJudge_Cool_IC13, t3, t4, operatorStr, diffThreshold2,
                isIC13temDef ? TestToolLog.IASCs_ModJudge_GoodResult : TestToolLog.IASCs_ModJudge_NgResult);

            // Both parts must pass for the unit to meet the cooling condition.
            return isIC56temDef && isIC13temDef;
        }
        /// <summary>室内機にて観測する熱交温度の比較</summary>
        /// <returns>条件を満たしている場合は<c>true</c></returns>
        private bool compareIcPipeTempHeat(string funcName, Dictionary<int, MonitorDispTbl[]> monitor, IascSimple_GroupInfo groupInfo, int address)
        {
            var t3 = getIcMonitorDisplay(address, ITEM_NO_T3, monitor);
            var t4 = getIcMonitorDisplay(address, ITEM_NO_T4, monitor);

            // 3 + Check値 < 4
            int diffThreshold = isFahrenheit ? TestToolParameter.IASCs_CheckValue_PipeTempHeat_F : TestToolParameter.IASCs_CheckValue_PipeTempHeat;
            // For example, T3 30, threshold 5 and T4 40 give 35 < 40, so the method returns true.
            // T4 35 gives false.
            bool isIC34TempDef = t3 + diffThreshold < t4;
            if (isIC34TempDef)
            {
                outputGroupLog(funcName, groupInfo, address, TestToolLog.IASCs_ModJudge_Heat_IC34_Ng, t3, t4, diffThreshold);
            }
            else
            {
                outputGroupLog(funcName, groupInfo, address, TestToolLog.IASCs_ModJudge_Heat_IC34_Good, t3, t4, diffThreshold);
            }

            return isIC34TempDef;
        }

        /// <summary>グループの室内機を運転ONにした後OFFにする</summary>
        private void abortSlaveThermoonControlIcValve(string funcName, OCInfo ocInfo, IascSimple_GroupInfo groupInfo)
        {
            // Each group unit gets an On followed immediately by Off. Neither result is checked.
            foreach (int groupAddr in groupInfo.GroupUnitAddresses)
            {
                m_testToolLib.SetDriveState(groupAddr, eDriveState.On);
                m_testToolLib.SetDriveState(groupAddr, eDriveState.Off);
                outputGroupLog(funcName, groupInfo, groupAddr, TestToolLog.IASCs_IcPVClose);
            }
        }
        /// <summary>時間待機</summary>
        /// <param name="cycle">監視周期</param>
        private void startUpOutdoorUnits(string funcName, OCInfo ocInfo, int cycle)
        {
            // The cycle count is logged before waiting.
            outputLog(funcName, ocInfo.Address, TestToolLog.IASCs_OcWait_Cycle, cycle);
            // Monitoring data is collected only between this resume and the pause below. All other
            // code reads what the last such wait produced.
            m_opeMonManager.ResumeOperationMonitor(this);
            // Waits on m_waitObj, the same handle as the fan-fix wait, so a signal on it can
            // shorten the wait.
            m_opeMonManager.WaitSpecifiedCycles(cycle, m_waitObj);
            m_opeMonManager.PauseOperationMonitor(this);
            // Each wait ends with a cancel check, so polling loops that call this do not need
            // their own check.
            checkAbortion();
        }

        #region OutputLog
        protected void outputGroupLog(string funcName, IascSimple_GroupInfo groupInfo, string format, params object[] param)
        {
            // Group-tagged entry: function name, group number, then the formatted message.
            m_processLog.OutputLog(string.Format(TestToolLog.IASCs_GroupLog, funcName, groupInfo.GroupNo, string.Format(format, param)));
        }
        protected void outputGroupLog(string funcName, IascSimple_GroupInfo groupInfo, int address, string format, params object[] param)
        {
            // Like the group entry but with a unit address between group number and message.
            m_processLog.OutputLog(string.Format(TestToolLog.IASCs_GroupUnitLog, funcName, groupInfo.GroupNo, address, string.Format(format, param)));
        }
        protected void outputLog(string funcName, int address, string format, params object[] param)
        {
            // Unit entry without a group: function name, address, formatted message.
            m_processLog.OutputLog(string.Format(TestToolLog.IASCs_UnitLog, funcName, address, string.Format(format, param)));
        }
        #endregion

        #region Comparison

        /// <summary>モニタリング結果から指定室内機の表示の指定項目の数値を返す</summary>
        private decimal getIcMonitorDisplay(int address, int itemNo, Dictionary<int, MonitorDispTbl[]> monitor)
        {
            // Only the first entry with a matching item number is used, even if the monitor
            // returned several.
            var inModelValues = getIcMonitorDisplays(address, itemNo, monitor).First();
            decimal val;
            // Parsed with decimal.TryParse using the current culture. A value that does not parse
            // throws, with address, item number in hex, item name and raw value.
            if (!decimal.TryParse(inModelValues.ItemValue, out val))
            {
                throw new Exception(string.Format(TestToolLog.IASCs_DispNotNumeric, address, itemNo.ToString(TestToolLog.Fmt_Hex4), inModelValues.ItemName, inModelValues.ItemValue));
            }
            return val;
        }
        /// <summary>モニタリング結果から指定室内機の表示の指定項目を返す</summary>
        private IEnumerable<MonitorDispTbl> getIcMonitorDisplays(int address, int itemNo, Dictionary<int, MonitorDispTbl[]> monitor)
        {
            // A missing address or item throws rather than returning an empty sequence, so callers
            // always get at least one entry.
            var monDispTbls = getIcMonitorInfo(address, itemNo, monitor);
            if (!monDispTbls.Any())
            {
                throw new Exception(string.Format(TestToolLog.IASCs_DispNotFound, address, itemNo.ToString(TestToolLog.Fmt_Hex4)));
            }
            return monDispTbls;
        }
        private IEnumerable<MonitorDispTbl> getIcMonitorInfo(int address, int itemNo, Dictionary<int, MonitorDispTbl[]> monitor)
        {
            // An address the monitor has no data for gives an empty array, which the caller turns
            // into an exception.
            if (monitor.ContainsKey(address))
            {
                // ToArray takes the matches at once, so the result does not depend on the
                // dictionary after this call.
                return monitor[address].Where(v => v.ItemNo == itemNo).ToArray();
            }
            return new MonitorDispTbl[0];
        }

        /// <summary>比較を行う</summary>
        /// <returns>条件を満たしている場合は<c>true</c></returns>
        private bool compareDecimal(decimal left, decimal right, string op)
        {
            // The operator string is trimmed, then matched against the two operator constants. Any
            // other text returns false, so the condition counts as not met.
            switch (op.Trim())
            {
                case TestToolParameter.IASCs_Operator_LessThan:
                    return left < right;
                case TestToolParameter.IASCs_Operator_GreaterThan:
                    return left > right;
            }
            return false;
        }

        #endregion

        #region Misc

        /// <summary>監視を開始する</summary>
        protected bool startOperationMonitor(OCInfo ocInfo)
        {
            // A monitor that is not running is started over all system unit addresses and the
            // OnOperationMonitorStarted event is raised. One that is already running is only
            // resumed.
            if (!m_opeMonManager.IsMonitorWorking)
            {
                if (!m_opeMonManager.StartOperationMonitor(m_mtNetLibrary,
                    ocInfo.SystemUnitAddresses))
                {
                    // A failed start returns false. Both callers log it and throw
                    // FailureException.
                    return false;
                }
                // Raised only when this call started the monitor. A resume does not raise it.
                OnOperationMonitorStarted(this, EventArgs.Empty);
            }
            else
            {
                m_opeMonManager.ResumeOperationMonitor(m_opeMonManager);
            }
            return true;
        }

        /// <summary>進捗状況を更新する</summary>
        protected void updateProgress(IascStatusInfo status, int ocAddress, int progress)
        {
            // Stores this outdoor unit's percentage on the status, then the base class publishes
            // the whole status.
            status.SetOcProgress(ocAddress, progress);
            base.updateProgress(status);
        }
        #endregion
    }
}
