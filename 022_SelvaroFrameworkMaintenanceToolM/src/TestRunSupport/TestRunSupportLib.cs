/*
 * Drives one test run for the group of units under a representative address. Init records the
 * settings in the log, builds the list of status-monitorable target units in operation-monitor
 * order and attaches a TestRunUnitInfo to each; the other public methods then send commands (drive
 * state, valves, fans, LEV1 and SHm targets) and store monitored readings in per-cycle data. Each
 * cycle the caller passes a dictionary of monitor display tables keyed by address; CycleUpdate
 * uses it to update the F count, compute a capacity-weighted rated-capacity value and, when
 * JudgeFCount passes, store a temperature range. The state shared by these methods is
 * _targetAttrs, _FCount, JudgeControlStarted and each target's ExtendedData, so Init must run
 * before any other instance method. The static save methods write one CSV whose columns come from
 * every instance's targets and whose rows are cycles 1 to the final cycle.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    /// <summary>
    /// 試験運転用
    /// </summary>
    public class TestRunSupportLib
    {
        ///////////////
        // 共通
        ///////////////

        private const double _JUDGE_TOLERANCE_ZERO = 1e-06;

        /// <summary>
        /// Shared library handle. Every CommandSender, OperationMonitorLibrary and TestRunUnitInfo
        /// created here is built from it, and its UnitAttributeInfo supplies the attributes looked
        /// up by address.
        /// </summary>
        private MainteToolNetLibrary m_lib;
        /// <summary>
        /// Address the group is built from. It labels every log line, supplies TH7 for the start
        /// and F-count judgements, and its cycle data supplies the temperature ta in FixSHm.
        /// </summary>
        public int RepresentativeAddress { get; private set; }
        /// <summary>
        /// Stored by reference and never reassigned here, so changes the caller makes later to the
        /// same Param object are seen on later calls.
        /// </summary>
        private TestRunSupportLib.Param _param;
        /// <summary>
        /// Builds a new list from _targetAttrs on every read, so changes to the returned list do
        /// not touch the targets.
        /// </summary>
        public List<int> TargetAddressList => _targetAttrs.Select(attr => attr.Address).ToList();
        /// <summary>
        /// Unlike TargetAddressList, this returns the internal list itself. Init replaces that
        /// list, so a reference taken before Init still holds the old units.
        /// </summary>
        public List<UnitAttribute> TargetAttributeList => _targetAttrs;
        /// <summary>
        /// Comes straight from Param, which defaults to 60.
        /// </summary>
        public int FinalCycleNo => _param.FinalCycleNo;
        /// <summary>
        /// Target units in operation-monitor order, keeping only those that can be
        /// status-monitored. The list is empty until Init runs, and every loop over it does nothing
        /// until then. The three MakeTextConvert methods rely on this order to keep CSV headers and
        /// values aligned.
        /// </summary>
        private List<UnitAttribute> _targetAttrs = new List<UnitAttribute>();
        /// <summary>
        /// Latched by JudgeCtrlStart: once it is true, later calls return true without reading
        /// data. Only Init clears it.
        /// </summary>
        public bool JudgeControlStarted { get; private set; }
        /// <summary>
        /// Updated by CycleUpdate: plus one for a cycle where any OC/OS value is positive, reset to
        /// 0 only when all are zero, otherwise left as it is. JudgeFCount compares it with
        /// ThresholdFCount.
        /// </summary>
        private int _FCount;

        /// <summary>
        /// Stays Cool until Init sets it. OperateIC sends it to each IC, and Heat makes JudgeFCount
        /// return false while threshold judgement is on.
        /// </summary>
        private eDriveMode _driveMode = eDriveMode.Cool;

        /// <summary>
        /// Log sink. OutputLog is its only writer and prefixes each line with the representative
        /// address label.
        /// </summary>
        private ILogOutput _processLog;

        /// <summary>
        /// Starts with an empty handler, so Init can raise it without a null check. Init raises it
        /// once for the representative address and once for each monitor address.
        /// </summary>
        public event EventHandler<IndividualMonitorCompletedEventArgs> OnIndividualMonitorCompleted = (s, e) => { };

        /// <summary>
        /// Only stores its arguments. No units are read and no commands are sent until Init.
        /// </summary>
        public TestRunSupportLib(
            MainteToolNetLibrary lib,
            int repAddr,
            ILogOutput logger,
            Param param
        )
        {
            m_lib = lib;
            _param = param;
            _processLog = logger;

            RepresentativeAddress = repAddr;
        }

        public void Init(eDriveMode mode)
        {
            // Resetting the mode, the counter and the start latch lets the same instance run again
            // for a new mode without state from the previous run.
            _driveMode = mode;
            _FCount = 0;
            JudgeControlStarted = false;

            // The log header records the capacity code line, the compressor model of each address
            // in UnitParams, then every tuning value, so a log can be read back alongside the
            // settings that produced it.
            OutputLog(TbDefine.CAP_CODE);
            foreach (var kv in _param.UnitParams)
            {
                OutputLog(string.Format(TbDefine.CAP_MODEL_I, kv.Key, kv.Value.Model.ToString()));
            }
            OutputLog(string.Format(TbDefine.TEM_MONITOR_OP2, _param.TemMonitorOp2After));
            OutputLog(string.Format(TbDefine.LEV1_FIX_TH7, _param.LEV1_Fix_TH7));
            OutputLog(string.Format(TbDefine.LEV1_FIX_DELTALEV1));
            OutputLog(string.Format(TbDefine.LEV1_FIX_DELTALEV1_1, _param.LEV1_Fix_DeltaLEV1_1));
            OutputLog(string.Format(TbDefine.LEV1_FIX_DELTALEV1_2, _param.LEV1_Fix_DeltaLEV1_2));
            OutputLog(string.Format(TbDefine.LEV1_FIX_DELTALEV1_3, _param.LEV1_Fix_DeltaLEV1_3));
            OutputLog(string.Format(TbDefine.SHM_FIX_TH4, _param.SHm_Fix_TH4));
            OutputLog(string.Format(TbDefine.SHM_FIX_DELTASHM));
            OutputLog(string.Format(TbDefine.SHM_FIX_DELTASHM_FORMULA));
            OutputLog(string.Format(TbDefine.SHM_FIX_DELTASHM_1, _param.SHm_Fix_DeltaSHm_1));
            OutputLog(string.Format(TbDefine.SHM_FIX_DELTASHM_2, _param.SHm_Fix_DeltaSHm_2));
            OutputLog(string.Format(TbDefine.SHM_FIX_DELTASHM_3, _param.SHm_Fix_DeltaSHm_3));
            OutputLog(string.Format(TbDefine.THRESHOLD_JUDGMENT, _param.Threshold_Judge.ToString()));
            OutputLog(string.Format(TbDefine.AL_GRAC_TH5, _param.AL_GRAC_TH5_MIN, _param.AL_GRAC_TH5_MAX, _param.AL_GRAC_TH5_DEF));
            OutputLog(string.Format(TbDefine.AL_GRAC_ALPHA));
            OutputLog(string.Format(TbDefine.AL_GRAC_Α, _param.AL_GRAC_ALPHA_1));
            OutputLog(string.Format(TbDefine.AL_GRAC_Β, _param.AL_GRAC_ALPHA_2));
            OutputLog(string.Format(TbDefine.AL_GRAC_Γ, _param.AL_GRAC_ALPHA_3));
            OutputLog(string.Format(TbDefine.AL_DTCH));
            OutputLog(string.Format(TbDefine.AL_DTCH_ETA, _param.AL_DTCH_1));
            OutputLog(string.Format(TbDefine.AL_DTCH_ZETA, _param.AL_DTCH_2));
            OutputLog(string.Format(TbDefine.AL_DTCH_IHPE, _param.AL_DTCH_3));
            OutputLog(string.Format(TbDefine.AL_DTCH_EFF, _param.AL_DTCH_4));
            OutputLog(string.Format(TbDefine.AL_HL));
            OutputLog(string.Format(TbDefine.AL_HL_ΘAND, _param.AL_HL_1));
            OutputLog(string.Format(TbDefine.AL_HL_ΛAND, _param.AL_HL_2));
            OutputLog(string.Format(TbDefine.AL_AL));
            OutputLog(string.Format(TbDefine.AL_AL_CF, _param.AL_AL_1));
            OutputLog(string.Format(TbDefine.FAN_FIX_VALUE, _param.FAN_FIX_VALUE));
            OutputLog(string.Format(TbDefine.SV5b_FIX_VALUE, _param.SV5b_FIX_VALUE));
            OutputLog(string.Format(TbDefine.SV8_FIX_VALUE, _param.SV8_FIX_VALUE));
            OutputLog(string.Format(TbDefine.THRESHOLD_FCOUNT, _param.ThresholdFCount));
            OutputLog(string.Format(TbDefine.FINAL_CYCLENO, _param.FinalCycleNo));
            OutputLog(string.Format(TbDefine.NOMODEL_JUDGE, _param.NoModelJudge.ToString()));

            // 試験アドレスの属性情報作成
            OnIndividualMonitorCompleted(this, new IndividualMonitorCompletedEventArgs()
            {
                UnitAttr = m_lib.UnitInfoManager.GetOrCreateUnitAttribute(RepresentativeAddress,
                    IndividualMonitorMode.Normal)
            });

            // 操作監視にて使用様に作成した代表アドレスの属性情報を取得
            var opeMon = new OperationMonitorLibrary(m_lib);
            // GetAddressListForMonitor returns nested lists. They are flattened so that each
            // address gets its own attribute and its own event.
            var addrForMon = opeMon.GetAddressListForMonitor(new List<int>() { RepresentativeAddress });
            var addrList = addrForMon.SelectMany(list => list).ToList();
            // CreateUnitAttribute goes through GetOrCreateUnitAttribute, so an address already
            // known reuses its attribute. Each result is handed to listeners.
            foreach (var unitAtr in addrList.Select(this.CreateUnitAttribute))
            {
                OnIndividualMonitorCompleted(this, new IndividualMonitorCompletedEventArgs()
                {
                    UnitAttr = unitAtr
                });
            }

            // 操作監視上の順番に並び替え済みのアドレスリストを取得する
            var lst = new List<List<int>> { addrList };
            // The flat list is wrapped as the single inner list because the sorter works on lists
            // of lists. lst[0] below is that same list back in monitor order.
            lst = new OperationMonitorLibrary(m_lib).GetSortedAddressListForMonitor(lst);

            // 状態監視可能なユニットに絞り込み
            _targetAttrs = lst[0]
                .Select(this.GetUnitAttribute)
                .Where(attr => attr.IUnitEnables.CanStatusMonitor())
                .ToList();

            // 単ユニット材料を入れておく
            foreach (var attr in _targetAttrs)
            {
                // A new TestRunUnitInfo on each target discards cycle data from any earlier run.
                // Every method that casts ExtendedData to TestRunUnitInfo relies on this
                // assignment, so Init must come first.
                attr.ExtendedData = new TestRunUnitInfo(m_lib);
            }
        }

        /// <summary>
        /// 指定アドレスが試験運転対象のOCであるかの判定
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool IsTargetOC(int address)
        {
            // Looks the attribute up by address through UnitAttributeInfo and applies this run's
            // NoModelJudge setting.
            return IsTargetOC(m_lib.UnitAttributeInfo[address], _param.NoModelJudge);
        }

        /// <summary>
        /// With isNoModelJudge set, any unit whose AttributeCode is OC qualifies. Otherwise the
        /// unit must be an OC and also have KisyuCode 169. A unit that is not an OC never
        /// qualifies.
        /// </summary>
        public static bool IsTargetOC(UnitAttribute unitAtr, bool isNoModelJudge = false)
        {
            // IMを下位に持つOCは対象外とする
            // 強制モデル判定がONであればIMを下位に持つOCは対象とする
            if (isNoModelJudge && unitAtr.AttributeCode == (int)AttributeCodes.OC)
            {
                return true;
            }

            return unitAtr.AttributeCode == (int)AttributeCodes.OC && unitAtr.KisyuCode == 169;
        }

        public void OperateIC()
        {
            // For each IC target, sends test-run drive state, then the stored drive mode, then fan
            // speed High2. A failed command is only logged; the next command and the next unit
            // still go ahead.
            var commandSender = new CommandSender.CommandSender(m_lib);

            foreach (var atr in TargetAttributes(AttributeCodes.IC))
            {
                bool ret = commandSender.SetDriveState(atr.Address, eDriveState.TestRun);     // 試験運転
                OutputLog(string.Format(TbDefine.IC_DRIVESTATE2, atr.Address, ret2str(ret), (int)eDriveState.TestRun, eDriveState.TestRun.ToString()));

                ret = commandSender.SetDriveMode(atr.Address, _driveMode);                    // 冷暖房設定
                OutputLog(string.Format(TbDefine.IC_DRIVEMODE, atr.Address, ret2str(ret), (int)_driveMode, _driveMode.ToString()));

                ret = commandSender.SetFanSpeedValue(atr.Address, eFanSpeedValue.High2);
                OutputLog(string.Format(TbDefine.IC_FANSPEEDVALUE, atr.Address, ret2str(ret), (int)eFanSpeedValue.High2, eFanSpeedValue.High2.ToString()));
            }
        }

        /// <summary>
        /// 容量監視
        /// </summary>
        /// <returns>true:成功, false:失敗</returns>
        public bool CapacityMonitor()
        {
            // Reads the capacity code of each OC/OS in target order and stores it for calcAL and
            // Calc. With no OC/OS targets it returns true.
            var commandSender = new CommandSender.CommandSender(m_lib);

            foreach (var atr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS))
            {
                bool ret;

                // 容量監視
                ret = commandSender.MonitorCapacity(atr.Address, out int capCode);
                // capCode is logged even when the read failed, because logging happens before the
                // check.
                OutputLog(string.Format(TbDefine.CAP, atr.Address, ret2str(ret), toDbStr(capCode)));
                if (!ret)
                {
                    // Stops at the first failure and returns false. Units read earlier keep their
                    // new Capacity and later units keep their previous value.
                    return false; //　即リトライ脱出
                }

                // 容量コードをセット
                ((TestRunUnitInfo)atr.ExtendedData).Capacity = capCode;
            }

            return true;
        }

        public bool TemMonitor(int cycle)
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            // Readings use Celsius, kgf/cm2 and capacity-code display settings, so stored
            // temperatures are in °C.
            var vdType = new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius,
                                                   ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                                                   ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                                                   ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);

            bool total = true;
            // Every OC is tried even after a failure. A failed unit gets NaN for this cycle so
            // later steps treat it as missing. The result is true only if all reads succeeded, and
            // also true when there are no OCs.
            foreach (var atr in TargetAttributes(AttributeCodes.OC))
            {
                // 温度情報を取得
                bool ret = commandSender.MonitorTem(atr.Address, _param.TemMonitorOp2After, vdType, out double tem);

                // The value is logged as read even when ret is false; only the stored value is
                // replaced by NaN.
                OutputLog(string.Format(TbDefine.IC_TEM, atr.Address, ret2str(ret), toDbStr(tem)));
                ((TestRunUnitInfo)atr.ExtendedData).SetTem(cycle, ret ? tem : double.NaN);

                total = total && ret;
            }

            return total;
        }

        /// <summary>
        /// Same pattern as TemMonitor but over IC targets, storing SHm per cycle. FixSHm later
        /// skips any IC whose stored SHm for the cycle is NaN.
        /// </summary>
        public bool SHmMonitor(int cycle)
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            var vdType = new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius,
                                                   ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                                                   ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                                                   ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);
            
            bool total = true;
            foreach (var atr in TargetAttributes(AttributeCodes.IC))
            {
                // SHm情報を取得
                bool ret = commandSender.MonitorSHm(atr.Address, vdType, out double shm);

                OutputLog(string.Format(TbDefine.IC_SHM, atr.Address, ret2str(ret), toDbStr(shm)));
                ((TestRunUnitInfo)atr.ExtendedData).SetSHm(cycle, ret ? shm : double.NaN);

                total = total && ret;
            }

            return total;
        }

        public void CycleUpdate(int cycle,Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // Per-cycle order: update the F count, then Calc for the rated value, then the range
            // step, which runs only when JudgeFCount passes.
            var ocs = TargetAttributes(AttributeCodes.OC, AttributeCodes.OS).ToArray();

            // OC/OSの値を取得
            var cTes = ocs.Select(ocAttr => get(dspTbl,
                                              ocAttr.Address,
                                              MonDspID.OC_Foc_5F, MonDspID.OC_Foc_60, MonDspID.OC_Fos))
                          .ToArray();

            // いずれかの値が正であればFカウントを増分する
            if (cTes.Any(cTe => cTe > 0))
            {
                // Example: values [0, 3] add one; [0, 0] reset the count to 0; [0, -1], or a NaN
                // among zeros, leave it unchanged, because NaN is neither positive nor within the
                // zero tolerance.
                _FCount++;
            }
            else
            {
                // 全ての値が0の場合のみリセットする
                if (cTes.All(cTe => Math.Abs(cTe) < _JUDGE_TOLERANCE_ZERO))
                {
                    // Zero means within 1e-06 of 0, so tiny noise still resets the count. An empty
                    // OC/OS list also resets it, because Any over nothing is false and All over
                    // nothing is true.
                    _FCount = 0;
                }
            }

            // Addresses are cast to double only so the toDbStr list formatter can be reused.
            OutputLog(string.Format(TbDefine.CYCLEUPDATE_RES, toDbStr(ocs.Select(ocAttr => (double)ocAttr.Address)),
                                                              toDbStr(cTes),
                                                              _FCount));

            // サイクル毎の定格能力算出
            Calc(cycle, dspTbl);

            // FCount>=10なのかの判断
            if (JudgeFCount(dspTbl))
            {
                // Ranges are written only on cycles that pass JudgeFCount; on other cycles the
                // stored range for that cycle is not written.
                calcAL_OC(cycle, dspTbl);
            }
        }

        /// <summary>
        /// For cycles with no usable data. Sets AL and both range bounds to NaN for every OC/OS so
        /// the CSV shows empty cells.
        /// </summary>
        public void CycleUpdateBlank(int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            foreach (var ocAttr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS))
            {
                ((TestRunUnitInfo)ocAttr.ExtendedData).SetAL(cycle, double.NaN);
                ((TestRunUnitInfo)ocAttr.ExtendedData).SetALRange(cycle, double.NaN, double.NaN);
            }
        }
        
        /// <summary>
        /// サイクル毎の計算
        /// </summary>
        public void Calc(int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // Each OC/OS unit's calcAL result is scaled by 100. TakeWhile keeps values only up to
            // the first NaN, so a failed unit leaves out itself and every unit after it, and als
            // can be shorter than caps.
            var ocs = TargetAttributes(AttributeCodes.OC, AttributeCodes.OS).ToArray();

            // 定格能力（算出した値）取得
            var als = ocs.Select(ocAttr => calcAL(ocAttr, dspTbl) * 100.0).TakeWhile(al => !double.IsNaN(al)).ToList();

            // 各OCの容量
            var caps = ocs.Select(ocAttr => ((TestRunUnitInfo)ocAttr.ExtendedData).Capacity ?? double.NaN)
                          .ToArray();

            // 定格能力
            double al = double.NaN;
            // Any exception from WeightedAverage is logged against the representative address, and
            // al then stays NaN.
            try
            {
                al = BralefenCommon.WeightedAverage(caps, als);
                if (!double.IsNaN(al))
                {
                    // Rounded through decimal to 3 places, half away from zero: 12.3455 becomes
                    // 12.346.
                    al = (double)p2((decimal)al, 3);
                }
            }
            catch (Exception ex)
            {
                OutputLog(string.Format(TbDefine.ALREP, RepresentativeAddress, ret2str(false), ex.Message));
            }

            // One group-wide al is logged with the per-unit values and capacities, then stored for
            // every OC/OS in this cycle instead of a per-unit value.
            OutputLog(string.Format(TbDefine.CALC_RES, RepresentativeAddress, toDbStr(al), toDbStr(als), toDbStr(caps)));
            // 各OCに対して定格能力をセット
            foreach (var ocAttr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS))
            {
                ((TestRunUnitInfo)ocAttr.ExtendedData).SetAL(cycle, al);
            }
        }

        /// <summary>
        /// Only OC units get a range; OS units do not. The overload with out parameters supplies
        /// the bounds.
        /// </summary>
        private void calcAL_OC(int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // 計算に使用する温度範囲
            foreach (var ocAttr in TargetAttributes(AttributeCodes.OC))
            {
                calcAL(ocAttr, out var rangeL, out var rangeH);
                ((TestRunUnitInfo)ocAttr.ExtendedData).SetALRange(cycle, rangeL, rangeH);
            }
        }

        /// <summary>
        /// 定格能力導出に必要な RangeL, RangeH を計算
        /// </summary>
        /// <param name="ocAttr"></param>
        /// <param name="rangeL"></param>
        /// <param name="rangeH"></param>
        private void calcAL (UnitAttribute ocAttr, out double rangeL, out double rangeH)
        {
            // The bounds are constants: every OC gets 15.0 and 17.5, whatever ocAttr holds.
            rangeL = 15.0;
            rangeH = 17.5;
        }

        /// <summary>
        /// 試験運転開始判定（動作弁制御モード＝時間制御であること）
        /// </summary>
        /// <returns>true:定格能力演算の開始 false:しない</returns>
        public bool JudgeCtrlStart(Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // 一度開始していたらスルー
            if (JudgeControlStarted)
            {
                // Latched: after one success, no data is read again.
                return true;
            }

            // 中央指令TH（代表アドレス１）の温度取得
            double th7 = get(dspTbl, RepresentativeAddress, MonDspID.OC_TH7);

            // 数値の異常判定
            if (double.IsNaN(th7) || th7 < 0)
            {
                // A NaN or negative TH7 at the representative address rejects the start without
                // looking at control modes. JudgeControlStarted stays false, so the next call
                // tries again.
                OutputLog(string.Format(TbDefine.JUDGECTRLSTART_TH_RES, ret2str(false), toDbStr(th7)));
                return false;
            }

            // 動作弁制御モードの取得
            eControlMode[] modes = TargetAttributes(AttributeCodes.OC, AttributeCodes.OS)
                .Select(ocAttr => (eControlMode)(int)get(dspTbl,
                                                       ocAttr.Address,
                                                       MonDspID.OC_CtlMode)).ToArray();

            // 判定する
            JudgeControlStarted = modes.All(mode => mode == eControlMode.Time);

            // The start needs every OC/OS to report control mode Time, and with no OC/OS units All
            // returns true. Each monitored value is truncated to int before it is read as
            // eControlMode.
            OutputLog(string.Format(TbDefine.JUDGECTRLSTART_RES, ret2str(JudgeControlStarted), toDbStr(th7), modestr(modes)));

            return JudgeControlStarted;
        }

        /// <summary>
        /// 動作弁固定（LEV1固定）
        /// </summary>
        /// <param name="dspTbl"></param>
        public void FixActuator(Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // 対象: OC, OS
            var targetOCs = TargetAttributes(AttributeCodes.OC, AttributeCodes.OS);

            // For each OC/OS in target order: LEV1 first, then both motor fans, then the two
            // four-way valves. Each step logs its own result, and a failure does not stop the
            // others.
            foreach (var targetOC in targetOCs)
            {
                fixActuatorLEV1(targetOC, dspTbl);
                fixActuatorMotorFan(targetOC);
                fixActuatorFourWayValve(targetOC);
            }
        }

        private void fixActuatorLEV1(UnitAttribute atr, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            double calc_lev1 = 0;

            double lev1 = get(dspTbl, atr.Address, MonDspID.OC_LEV1);
            double th2 = get(dspTbl, atr.Address, MonDspID.OC_TH2);
            double th7 = get(dspTbl, atr.Address, MonDspID.OC_TH7);
            double te = get(dspTbl, atr.Address, MonDspID.OC_Te);

            // Any NaN among LEV1, TH2, TH7 and Te skips this unit entirely, and nothing is sent to
            // it.
            if (!isOk(lev1, th2, th7, te))
            {
                OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_RES, atr.Address, ret2str(false), toDbStr(lev1), toDbStr(th2), toDbStr(th7), toDbStr(te)));
                return;
            }
            else
            {
                OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_IN, atr.Address, toDbStr(lev1), toDbStr(th2), toDbStr(th7), toDbStr(te)));
            }

            // TH7 here is this unit's own reading, compared with LEV1_Fix_TH7 (default 15.0). At
            // or below the threshold, the valve is sent 0.
            if (th7 > _param.LEV1_Fix_TH7)
            {
                if (Math.Abs(lev1) < _JUDGE_TOLERANCE_ZERO)
                {
                    // 0の場合は55とする
                    lev1 = 55;
                }
                // Example with the defaults 0.01, 5 and 40: lev1 100, th2 30 and te 10 give 0.01 ×
                // (30 − 10 − 5) × (100 − 40) = 9, so 109 goes on. A reading of 0 is first treated
                // as 55, giving a factor of 15 instead of −40.
                double delta_lev1 = _param.LEV1_Fix_DeltaLEV1_1 * (th2 - te - _param.LEV1_Fix_DeltaLEV1_2) * (lev1 - _param.LEV1_Fix_DeltaLEV1_3);
                OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_CALC,
                    delta_lev1, th2, te, lev1, _param.LEV1_Fix_DeltaLEV1_1, _param.LEV1_Fix_DeltaLEV1_2, _param.LEV1_Fix_DeltaLEV1_3));
                // The sum is rounded half away from zero, then passed to Between with bounds 50.0
                // and 480.0.
                calc_lev1 = BralefenCommon.Between(Math.Round(lev1 + delta_lev1, MidpointRounding.AwayFromZero), 50.0, 480.0);
                OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_MORE, calc_lev1, lev1, delta_lev1));
            }
            else
            {
                calc_lev1 = 0;
                OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_LESS, toDbStr(calc_lev1)));
            }

            // Sent for valve number 1 with the last flag true. Success means the result is
            // MnetCommandAnalyzerResult.OK.
            var ret = commandSender.SendOcLev(atr.Address, 1, (int)calc_lev1, true);
            OutputLog(string.Format(TbDefine.FIXACTUATOR_LEV1_OUT, atr.Address, ret2str(ret == MnetCommandAnalyzerResult.OK)));
        }

        /// <summary>
        /// Fans 1 and 2 are each set to FAN_FIX_VALUE (default 100) with SetValueAndFix. Both are
        /// attempted and logged separately.
        /// </summary>
        private void fixActuatorMotorFan(UnitAttribute atr)
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            OutputLog(string.Format(TbDefine.FIXFANOC, atr.Address, ret2str(commandSender.OperateFan(atr.Address,eFanOperation.SetValueAndFix,1, _param.FAN_FIX_VALUE))));
            OutputLog(string.Format(TbDefine.FIXFANOC2, atr.Address, ret2str(commandSender.OperateFan(atr.Address, eFanOperation.SetValueAndFix, 2, _param.FAN_FIX_VALUE))));
        }

        /// <summary>
        /// SV5b and SV8 are held at the int settings cast to eValveOnOff (defaults 1 and 0).
        /// </summary>
        private void fixActuatorFourWayValve(UnitAttribute atr)
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            OutputLog(string.Format(TbDefine.FIXOC4W, atr.Address,
                ret2str(commandSender.OperateValve(atr.Address, eValveRegion.SV5b, eFixRelease.Fix, (eValveOnOff)_param.SV5b_FIX_VALUE))));
            OutputLog(string.Format(TbDefine.FIXOC4W2, atr.Address,
                ret2str(commandSender.OperateValve(atr.Address, eValveRegion.SV8, eFixRelease.Fix, (eValveOnOff)_param.SV8_FIX_VALUE))));
        }

        /// <summary>
        /// SHｍ固定
        /// </summary>
        public void FixSHm(int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // The group inputs are gathered first, and any missing one ends the call before any IC
            // is touched. th4 is the highest non-NaN TH4 over OC/OS, ta is the representative's
            // stored Tem for this cycle, and te is the mean of non-NaN Te over OC/OS.
            var commandSender = new CommandSender.CommandSender(m_lib);

            double th4 = ex_SH(TargetAttributes(AttributeCodes.OC, AttributeCodes.OS),
                                dspTbl,
                                MonDspID.OC_TH4,
                                out var th4s);

            if (double.IsNaN(th4))
            {
                OutputLog(string.Format(TbDefine.FIXSHm_RES, ret2str(false), toDbStr(th4), toDbStr(th4s)));
                return;
            }

            // Depends on TemMonitor having stored this cycle's temperature and on the
            // representative's ExtendedData being a TestRunUnitInfo.
            double ta = ((TestRunUnitInfo)m_lib.UnitAttributeInfo[RepresentativeAddress].ExtendedData).GetCycleData(cycle).Tem;

            if (double.IsNaN(ta))
            {
                OutputLog(string.Format(TbDefine.FIXSHm_TA_RES, ret2str(false), toDbStr(ta)));
                return;
            }

            double te = cal_SH(TargetAttributes(AttributeCodes.OC, AttributeCodes.OS),
                               dspTbl,
                               MonDspID.OC_Te,
                               out var tes);

            if (double.IsNaN(te))
            {
                OutputLog(string.Format(TbDefine.FIXSHm_RES2, ret2str(false), toDbStr(te), toDbStr(tes)));
                return;
            }

            OutputLog(string.Format(TbDefine.FIXSHM_RES, toDbStr(th4), toDbStr(th4s),
                                                         toDbStr(ta),
                                                         toDbStr(te), toDbStr(tes)));

            foreach (var icAttr in TargetAttributes(AttributeCodes.IC))
            {

                var cdata = ((TestRunUnitInfo)icAttr.ExtendedData).GetCycleData(cycle);
                // An IC without a stored SHm for this cycle is logged and skipped; the remaining
                // ICs still proceed.
                if (double.IsNaN(cdata.SHm))
                {
                    OutputLog(string.Format(TbDefine.FIXSHM_SH_RES, icAttr.Address, ret2str(false), toDbStr(double.NaN)));
                    continue;
                }

                // IC個別のSH
                double sh = cdata.SHm;
                OutputLog(string.Format(TbDefine.FIXSHM_SH_RES2, icAttr.Address, toDbStr(cdata.SHm)));

                double delta_shm = double.NaN;

                // Example with the defaults: th4 90 (≤ 95), te 10 and ta 6 give 0.2 × (10 − (6 +
                // 2)) = 0.4. A th4 of 100 instead gives 95 − 100 = −5.
                if (th4 <= _param.SHm_Fix_TH4)
                {
                    delta_shm = _param.SHm_Fix_DeltaSHm_1 * (te - (ta + _param.SHm_Fix_DeltaSHm_2));
                    OutputLog(string.Format(TbDefine.FIXSHm_CALC_RES,
                        delta_shm, te, ta, _param.SHm_Fix_DeltaSHm_1, _param.SHm_Fix_DeltaSHm_2));
                }
                else
                {
                    delta_shm = _param.SHm_Fix_DeltaSHm_3 - th4;
                    OutputLog(string.Format(TbDefine.FIXSHm_CALC_RES2, delta_shm, th4, _param.SHm_Fix_DeltaSHm_3));
                }

                // Rounded up, then passed to Between with bounds 10.0 and 20.0. For example, sh 12
                // plus 0.4 becomes 13.
                double calc_shm = BralefenCommon.Between(Math.Ceiling(sh + delta_shm), 10.0, 20.0);
                OutputLog(string.Format(TbDefine.FIXSHm_CALC_RES3, calc_shm, sh, delta_shm));

                // The cast to int truncates before the value is sent as a double; null goes as the
                // last argument.
                bool ret = commandSender.OperateTargetShScFix(icAttr.Address, eFixRelease.Fix, (double)(int)calc_shm, null);
                OutputLog(string.Format(TbDefine.FIXSHm_RES_OUT, icAttr.Address, ret2str(ret)));
            }
        }

        /// <summary>
        /// Turns every IC target off and logs the result for each unit.
        /// </summary>
        public void StopIC()
        {
            var commandSender = new CommandSender.CommandSender(m_lib);

            foreach (var atr in TargetAttributes(AttributeCodes.IC))
            {
                bool ret = commandSender.SetDriveState(atr.Address, eDriveState.Off);
                OutputLog(string.Format(TbDefine.IC_DRIVESTATE2, atr.Address, ret2str(ret), (int)eDriveState.Off, eDriveState.Off.ToString()));
            }
        }

        /// <summary>
        /// Writes all current operation-monitor data through opeMon into outDir under fileName.
        /// </summary>
        public static void SaveResultFiles(MainteToolNetLibrary mtLib,
                                   IEnumerable<TestRunSupportLib> testRunLibs,
                                   OperationMonitorLibrary opeMon,
                                   string outDir, string fileName)
        {
            opeMon.OutputOperationMonitorCurrentData(mtLib, outDir, fileName,
                                                     OperationMonitorLibrary.eOutFileFlags.All);
        }

        /// <summary>
        /// Layout: row one holds each column's unit name and address, row two the item titles, then
        /// one row per cycle from 1 to finalCycle. Instances are joined left to right in the order
        /// given, and an existing file is overwritten.
        /// </summary>
        public static void SaveTestRunResultFile(IEnumerable<TestRunSupportLib> testRunLibs,
                                                 int finalCycle,
                                                 string outDir, string fileName)
        {
            // 結果ファイル作成
            Directory.CreateDirectory(outDir);
            // Creating the directory first means a missing outDir is not an error. The encoding is
            // looked up by the TbDefine.ASCII name.
            using (var sw = new System.IO.StreamWriter(Path.Combine(outDir, fileName + TbDefine.CSV_EXT), false, Encoding.GetEncoding(TbDefine.ASCII)))
            {
                // ヘッダー部分
                sw.WriteLine(TbDefine.COL + string.Join(TbDefine.COL, testRunLibs.Select(lib => lib.MakeTextConvertUnit()).ToArray()));
                sw.WriteLine(TbDefine.COL + string.Join(TbDefine.COL, testRunLibs.Select(lib => lib.MakeTextConvertTitle()).ToArray()));

                // 有効サイクルの出力
                for (int cycle = 1; cycle <= finalCycle; cycle++)
                {
                    // Each cycle row begins with the formatted CYCLEDATA_HEADER instead of the COL
                    // that starts the header rows.
                    sw.WriteLine(string.Format(TbDefine.CYCLEDATA_HEADER, cycle) + string.Join(TbDefine.COL, testRunLibs.Select(lib => lib.MakeTextConvertContents(cycle)).ToArray()));
                }
                // ファイルクローズ処理は using の機能で実装
            }
        }

        /// <summary>
        /// The three MakeTextConvert methods must walk the same units in the same order and apply
        /// the same IsConvert filter, or headers and values fall out of step. Here a new
        /// TestRunData only supplies the property list.
        /// </summary>
        public string MakeTextConvertUnit()
        {
            var td = new TestRunUnitInfo.TestRunData(m_lib);

            var list = new List<string>();
            foreach (var atr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS, AttributeCodes.IC))
            {
                // The property set depends on the unit's attribute code, so OC, OS and IC units
                // add different column sets.
                var props = td.GetMonitorItemProperties(td, (AttributeCodes)atr.AttributeCode);
                foreach (var prop in props)
                {
                    var attr = prop.GetCustomAttributes(typeof(MonitorItemAttribute), true).FirstOrDefault() as MonitorItemAttribute;
                    if (attr == null || attr.IsConvert == false)
                    {
                        continue;
                    }

                    // One cell for each converted property, labelled with the unit's attribute
                    // name and address.
                    list.Add(string.Format(TbDefine.COL_UNIT, atr.AttributeName, atr.Address));
                }
            }

            return string.Join(TbDefine.COL, list.ToArray());
        }

        public string MakeTextConvertTitle()
        {
            var td = new TestRunUnitInfo.TestRunData(m_lib);

            var list = new List<string>();
            foreach (var atr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS, AttributeCodes.IC))
            {
                var props = td.GetMonitorItemProperties(td, (AttributeCodes)atr.AttributeCode);
                foreach (var prop in props)
                {
                    var attr = prop.GetCustomAttributes(typeof(MonitorItemAttribute), true).FirstOrDefault() as MonitorItemAttribute;
                    if (attr == null || attr.IsConvert == false)
                    {
                        continue;
                    }

                    // Titles follow English.IsEnglish at save time, choosing NameEn or NameJa.
                    list.Add(string.Format(TbDefine.COL_TITLE, English.IsEnglish ? attr.NameEn : attr.NameJa));
                }
            }

            return string.Join(TbDefine.COL, list.ToArray());
        }

        public string MakeTextConvertContents(int cycle)
        {
            var list = new List<string>();
            foreach (var atr in TargetAttributes(AttributeCodes.OC, AttributeCodes.OS, AttributeCodes.IC))
            {
                // Reads the data stored for this cycle. Properties are taken from that same object
                // so the values match the titles.
                var td = ((TestRunUnitInfo)atr.ExtendedData).GetCycleData(cycle);
                var props = td.GetMonitorItemProperties(td, (AttributeCodes)atr.AttributeCode);
                foreach (var prop in props)
                {
                    var attr = prop.GetCustomAttributes(typeof(MonitorItemAttribute), true).FirstOrDefault() as MonitorItemAttribute;
                    if (attr == null || attr.IsConvert == false)
                    {
                        continue;
                    }

                    // A converted property must be a string or a double; any other type fails the
                    // unboxing cast to double, and the exception leaves the method. NaN doubles
                    // become empty cells.
                    list.Add(string.Format(TbDefine.COL_TITLE, prop.PropertyType == typeof(String) ? (String)prop.GetValue(td, null) : toDbStr((double)prop.GetValue(td, null))));
                }
            }

            return string.Join(TbDefine.COL, list.ToArray());
        }

        // 以降はメソッドの抽象化用

        /// <summary>
        /// 与えられた値が全て正常値であるか
        /// </summary>
        /// <param name="vals"></param>
        /// <returns></returns>
        private bool isOk(params double[] vals)
        {
            // True when no value is NaN. Infinities still pass, and a call with no values returns
            // true.
            return vals.All(val => !double.IsNaN(val));
        }

        /// <summary>
        /// 試験運転対象となっているユニット属性列挙
        /// </summary>
        /// <param name="atrCodes"></param>
        /// <returns></returns>
        private IEnumerable<UnitAttribute> TargetAttributes(params AttributeCodes[] atrCodes)
        {
            // Filters the ordered _targetAttrs, so results keep operation-monitor order. Units
            // whose code is not listed are left out.
            return _targetAttrs.Where(atr => atrCodes.Any(a => (int)a == atr.AttributeCode));
        }

        /// <summary>
        /// 与えられた温度データ群からFCount判定用の値を得て判定する
        /// しきい値制御が Off の場合は何もせずに True を返す事
        /// </summary>
        /// <param name="dspTbl"></param>
        /// <returns> Fカウントとして完了するか否か </returns>
        private bool JudgeFCount(IDictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // With threshold judgement off, the range step runs every cycle whatever the drive
            // mode or data.
            if (_param.Threshold_Judge == false)
            {
                OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_TH));
                return true;
            }

            // In Heat mode the range step never runs while threshold judgement is on.
            if (_driveMode == eDriveMode.Heat)
            {
                return false;
            }

            if (_FCount < _param.ThresholdFCount)
            {
                // Logs when the count is still below ThresholdFCount (default 10).
                OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_FCOUNT, ret2str(false), _FCount, _param.ThresholdFCount));
            }

            double th7 = get(dspTbl, this.RepresentativeAddress, MonDspID.OC_TH7);
            // The negated comparison also logs when TH7 is NaN, because NaN > 15.0 is false.
            if (!(th7 > 15.0))
            {
                OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_TH7, ret2str(false), toDbStr(th7)));
            }

            // te here is the mean of the IC units' TH1 readings, ignoring NaN; it is NaN when none
            // were read.
            double te = cal_SH(TargetAttributes(AttributeCodes.IC),
                               dspTbl,
                               MonDspID.IC_TH1,
                               out var tes);
            if (!(th7 > te))
            {
                OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_TE, ret2str(false), toDbStr(th7), toDbStr(te), toDbStr(tes)));
            }

            eControlMode[] modes = TargetAttributes(AttributeCodes.OC, AttributeCodes.OS)
                    .Select(ocAttr => (eControlMode)(int)get(dspTbl,
                                                           ocAttr.Address,
                                                           MonDspID.OC_CtlMode))
                .ToArray();

            // If any OC/OS is not in Time control mode, the method returns false.
            if (modes.Any(mode => mode != eControlMode.Time))
            {
                OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_MODE, ret2str(false), modestr(modes)));
                return false;
            }

            OutputLog(string.Format(TbDefine.JUDGE_FCOUNT_SUCCESS, ret2str(true), _FCount, toDbStr(th7), toDbStr(te), toDbStr(tes), modestr(modes)));

            return true;
        }
        
        /// <summary>
        /// FCount==10のときの演算
        /// </summary>
        /// <param name="ocAttr"></param>
        /// <param name="dspTbl"></param>
        private double calcAL(UnitAttribute ocAttr, IDictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // Any exception in this chain, such as a decimal division by zero or a NaN or infinite
            // double cast to decimal, is logged and becomes NaN. Calc then treats that unit as
            // failed.
            try
            {
                CompressorModel CompressorModel = new CompressorModel();
                // 事前確認
                double f1 = get(dspTbl, ocAttr.Address, MonDspID.OC_F1);
                double lsFS = get(dspTbl, ocAttr.Address, MonDspID.OC_FS);
                double l63LS = get(dspTbl, ocAttr.Address, MonDspID.OC_63LS);
                double th3 = get(dspTbl, ocAttr.Address, MonDspID.OC_TH3);
                double th4 = get(dspTbl, ocAttr.Address, MonDspID.OC_TH4);
                double th5 = get(dspTbl, ocAttr.Address, MonDspID.OC_TH5);
                double th7 = get(dspTbl, ocAttr.Address, MonDspID.OC_TH7);
                double tc = get(dspTbl, ocAttr.Address, MonDspID.OC_Tc);
                double te = get(dspTbl, ocAttr.Address, MonDspID.OC_Te);
                double cap = ((TestRunUnitInfo)ocAttr.ExtendedData).Capacity ?? double.NaN;
                // Addresses missing from UnitParams use ENB52, the same model that UnitParam
                // defaults to.
                eCompressorModel model = _param.UnitParams.ContainsKey(ocAttr.Address) ? _param.UnitParams[ocAttr.Address].Model : eCompressorModel.ENB52;
                // 値チェック
                if (!isOk(f1, lsFS, l63LS, th3, th4, th7, tc, te, cap))
                {
                    // TH5 is not part of this check; a NaN TH5 falls back to the default value
                    // below.
                    OutputLog(string.Format(TbDefine.AL_OK, ocAttr.Address, ret2str(false), toDbStr(f1), toDbStr(lsFS), toDbStr(l63LS), toDbStr(th3), toDbStr(th4), toDbStr(th5), toDbStr(th7), toDbStr(tc), toDbStr(te), toDbStr(cap), CompressorModel.ToName(model)));
                    return double.NaN;
                }
                else
                {
                    OutputLog(string.Format(TbDefine.AL_OK2, ocAttr.Address, ret2str(true), toDbStr(f1), toDbStr(lsFS), toDbStr(l63LS), toDbStr(th3), toDbStr(th4), toDbStr(th5), toDbStr(th7), toDbStr(tc), toDbStr(te), toDbStr(cap), CompressorModel.ToName(model)));
                }

                // αの計算 //

                // 範囲チェック
                decimal dth5h;
                // Example with the defaults: th5 40 lies within −30..50, and with te 5 gives th5h
                // 35, so α = −0.0055 × (35 − 15) + 1 = 0.89. A TH5 that is out of range or NaN
                // uses 15 instead, which gives α exactly 1.
                if (!double.IsNaN(th5) && _param.AL_GRAC_TH5_MIN <= th5 && th5 <= _param.AL_GRAC_TH5_MAX)
                {
                    // th5h算出
                    dth5h = p2((decimal)th5 - (decimal)te);
                    OutputLog(string.Format(TbDefine.AL_TH5H, dth5h, th5, te));
                }
                else
                {
                    // 条件を満たさない場合はデフォルト値
                    dth5h = p2((decimal)_param.AL_GRAC_TH5_DEF);
                    OutputLog(string.Format(TbDefine.AL_TH5H_ERR, dth5h, dth5h, _param.AL_GRAC_TH5_MIN, toDbStr(th5), _param.AL_GRAC_TH5_MAX));
                }

                // α算出
                var dal = p2((decimal)_param.AL_GRAC_ALPHA_1 * (dth5h - (decimal)_param.AL_GRAC_ALPHA_2) + (decimal)_param.AL_GRAC_ALPHA_3);
                OutputLog(string.Format(TbDefine.AL_AL, dal, _param.AL_GRAC_ALPHA_1, dth5h, _param.AL_GRAC_ALPHA_2, _param.AL_GRAC_ALPHA_3));

                // 排除熱量Qdの計算 //

                // 補間計算
                var q = new GracLeap();
                // Qd comes from GracLeap interpolation using the model, F1, 63LS and FS. Like
                // every intermediate here, it is rounded to 3 places.
                var dlfs = p2((decimal)q.Calc(model, f1, l63LS, lsFS));
                OutputLog(string.Format(TbDefine.AL_LFS, dlfs, CompressorModel.ToName(model), f1, lsFS, l63LS));

                // αにより補正した排除熱量 α・Qd
                var dalfs = p2(dal * dlfs);
                OutputLog(string.Format(TbDefine.AL_DALFS, dalfs, dal, dlfs));

                // αηζ
                var deta = p2(dalfs / ((decimal)_param.AL_DTCH_3 * ((decimal)cap / (decimal)_param.AL_DTCH_4)));

                // ICPH
                var dicph = p2((decimal)_param.AL_DTCH_1 * (decimal)Math.Pow((double)deta, _param.AL_DTCH_2));
                // Example: capacity 200 with IHPE 614 and EFF 50 gives a divisor of 614 × 4 =
                // 2456, so an αQd of 2456 makes the ratio 1 and ICPH = 2.85 × 1^1.22 = 2.85. A
                // zero capacity throws on the decimal division, and a negative ratio gets NaN from
                // Math.Pow, whose decimal cast throws.
                OutputLog(string.Format(TbDefine.AL_ICPH1, dicph, _param.AL_DTCH_1, dalfs, _param.AL_DTCH_3, cap, _param.AL_DTCH_4, _param.AL_DTCH_2));
                OutputLog(string.Format(TbDefine.AL_ICPH2, dicph, _param.AL_DTCH_1, deta, _param.AL_DTCH_2));

                // 潜熱比率の計算 //

                // ΘCD
                var dthcd = p2((decimal)tc - (decimal)th7);
                // ΘCD is Tc minus TH7. It is also the divisor for ΛCH below, so a Tc equal to TH7
                // throws there; ICPH is likewise a divisor for ΛCD.
                OutputLog(string.Format(TbDefine.AL_THCD, dthcd, tc, th7));

                // Λ凝縮器 ΘCD/ICPH
                var dlcd = p2(dthcd / dicph + (decimal)th7);
                OutputLog(string.Format(TbDefine.AL_LCD, dlcd, dthcd, dicph, th7));

                // 補間計算
                var dlcdt = p2((decimal)Lerp.Calc(new CprLerpConvertTable(),
                                                       (double)dlcd,
                                                       3.15, 3.15));
                OutputLog(string.Format(TbDefine.AL_LCDT, dlcdt, dlcd));

                // ΘCH
                var dthch = p2((decimal)tc - (decimal)th3);
                OutputLog(string.Format(TbDefine.AL_THCH, dthch, tc, th3));

                // ΛCH
                var dlch = p2(dthch / dthcd);

                // 補間計算
                var dlchjp = p2((decimal)Lerp.Calc(new NturLerpConvertTable(),
                                                       (double)dlch,
                                                       4.5, 4.5));
                OutputLog(string.Format(TbDefine.AL_LCHJP2, dlchjp, dlch, dthch, dthcd));

                // 補間計算 補正値 Cf 
                var dhlcf = p2((decimal)Lerp.Calc(new HdLerpConvertTable(),
                                                       th4, tc,
                                                       423.0, 423.0));

                OutputLog(string.Format(TbDefine.AL_LHLCF2, dhlcf, tc, th4));

                // ΘAND
                var dthand = p2((decimal)_param.AL_HL_1 * (decimal)th3 + (decimal)_param.AL_HL_2);
                OutputLog(string.Format(TbDefine.AL_HL, dthand, _param.AL_HL_1, th3, _param.AL_HL_2));

                // ΛND
                var dland = p2(dhlcf - dthand);
                // With the defaults, ΘAND = 1.7 × TH3 + 198.9, so TH3 10 gives 215.9. ΛND divides
                // the final result, so a Cf equal to ΘAND throws.
                OutputLog(string.Format(TbDefine.AL_LAND, dland, dhlcf, dthand));

                // 最終的な演算結果 //
                var dnum = dthcd * dlcdt * ((decimal)_param.AL_AL_1 / dicph);
                // Result = ΛCHJP × (ΘCD × ΛCDT × CF / ICPH) / ΛND, rounded to 5 places; the
                // numerator is not rounded before the division. Calc multiplies the result by 100.
                var dr = p2(dlchjp * (dnum / dland), 5);
                OutputLog(string.Format(TbDefine.AL_RESULT, dr, dlchjp, dthcd, dlcdt, _param.AL_AL_1, dicph, dland));
                OutputLog(string.Format(TbDefine.AL_RESULT2, dr, dlchjp, p2(dnum / dland)));

                return (double)dr;
            }
            catch (Exception ex)
            {
                OutputLog(string.Format(TbDefine.AL_ERROR, ex.Message));
                return double.NaN;
            }
        }

        /// <summary>
        /// Decimal rounding, half away from zero, to 3 places by default: 2.0005 becomes 2.001 and
        /// −2.0005 becomes −2.001.
        /// </summary>
        private decimal p2(decimal d, int decimals = 3)
        {
            return Math.Round(d, decimals, MidpointRounding.AwayFromZero);
        }

        private double get(IDictionary<int, MonitorDispTbl[]> dspTbl, int addr, params MonDspID[] ids)
        {
            // Looks up the monitored value for an address by one or more display ids through
            // OperationMonitorLibrary. Callers here treat NaN as missing.
            return OperationMonitorLibrary.GetMonDispValue(dspTbl, addr, ids);
        }

        private double cal_SH(IEnumerable<UnitAttribute> attrs,
                      IDictionary<int, MonitorDispTbl[]> dspTbl,
                      MonDspID id, out IEnumerable<double> vals)
        {
            // Mean of the non-NaN readings for id across attrs, or NaN when every reading is NaN
            // or attrs is empty. vals returns the readings actually used, for logging.
            vals = attrs.Select(attr => get(dspTbl, attr.Address, id))
                    .Where(temp => double.IsNaN(temp) == false)
                    .ToArray();

            if (vals.Any() == false)
            {
                return double.NaN;
            }
            return vals.Average();
        }

        private double ex_SH(IEnumerable<UnitAttribute> attrAddrs,
                     IDictionary<int, MonitorDispTbl[]> dspTbl,
                     MonDspID id, out IEnumerable<double> vals)
        {
            // Same filtering as cal_SH, but returns the largest reading: TH4 values 80, NaN and 92
            // give 92.
            vals = attrAddrs.Select(attr => get(dspTbl, attr.Address, id))
                    .Where(temp => double.IsNaN(temp) == false)
                    .ToArray();

            if (vals.Any() == false)
            {
                return double.NaN;
            }
            return vals.Max();
        }

        private string ret2str(bool ret)
        {
            return ret ? TbDefine.SUCCESSS : TbDefine.FAILED;
        }

        private string toDbStr(IEnumerable<double> vals)
        {
            return string.Join(TbDefine.COL,
                               vals.Select(val => toDbStr(val)).ToArray());
        }


        private string modestr(IEnumerable<eControlMode> modes)
        {
            // Each mode is written with both its numeric value and its name.
            return string.Join(TbDefine.COL,
                               modes.Select(mode => string.Format(TbDefine.TIME_CTYPESTR, (int)mode, mode.ToString())).ToArray());
        }

        protected string toDbStr(double val)
        {
            // NaN becomes an empty cell and infinities get TbDefine labels. Other values use the
            // invariant culture, so the decimal separator is a dot on any machine locale.
            if (double.IsNaN(val))
            {
                return "";
            }
            if (double.IsNegativeInfinity(val))
            {
                return TbDefine.N_INF;
            }
            if (double.IsPositiveInfinity(val))
            {
                return TbDefine.P_INF;
            }
            if (double.IsInfinity(val))
            {
                return TbDefine.INF;
            }

            return val.ToString(CultureInfo.InvariantCulture);
        }

        private void OutputLog(string str)
        {
            // Each line is labelled with the representative address, so logs from several
            // instances that share one sink can be told apart.
            _processLog.OutputLog(string.Format(TbDefine.LOG_LABEL, RepresentativeAddress,
                                                                    str));
        }

        private UnitAttribute CreateUnitAttribute(int addr)
        {
            // Creates the attribute in normal individual-monitor mode, or returns the one already
            // known for that address.
            return m_lib.UnitInfoManager
                        .GetOrCreateUnitAttribute(addr, IndividualMonitorMode.Normal);

        }

        private UnitAttribute GetUnitAttribute(int addr)
        {
            // Init uses this only after the GetOrCreateUnitAttribute calls for the same addresses.
            return m_lib.UnitAttributeInfo[addr];
        }

        /// <summary>
        /// Per-address setting that holds only the compressor model, which defaults to ENB52.
        /// </summary>
        [Serializable]
        public class UnitParam
        {
            public eCompressorModel Model { get; set; }

            public UnitParam()
            {
                Model = eCompressorModel.ENB52;
            }
        }

        public class Param
        {
            #region 試験運転用補正係数1 (通称：試験運転用補正係数1)

            /// <summary>
            /// 強制判定フラグ（デフォルトは false（強制判定を行わない）で定義）
            /// </summary>
            public bool NoModelJudge { get; set; }

            /// <summary>
            /// アドレスごとの機種情報
            /// </summary>
            public Dictionary<int, TestRunSupportLib.UnitParam> UnitParams;

            /// <summary>
            /// 温度監視アドレスオプション2マスタデータパス更新時の更新値
            /// </summary>
            public string TemMonitorOp2After { get; set; }

            /// <summary>
            /// しきい値判断のFカウント閾値
            /// </summary>
            public int ThresholdFCount { get; set; }

            /// <summary>
            /// 最終サイクル番号
            /// </summary>
            public int FinalCycleNo { get; set; }

            /// <summary>
            /// 動作弁固定（LEV1固定）における吸込み温度を基準とした値（LEV1_Fix_TH7の略）
            /// </summary>
            public double LEV1_Fix_TH7 { get; set; }

            /// <summary>
            /// 動作弁固定（LEV1固定）におけるDCLEV補正量を出すための計算式　調整値1
            /// </summary>
            public double LEV1_Fix_DeltaLEV1_1 { get; set; }

            /// <summary>
            /// 動作弁固定（LEV1固定）におけるDCLEV補正量を出すための計算式　調整値2
            /// </summary>
            public double LEV1_Fix_DeltaLEV1_2 { get; set; }

            /// <summary>
            /// 動作弁固定（LEV1固定）におけるDCLEV補正量を出すための計算式　調整値3
            /// </summary>
            public double LEV1_Fix_DeltaLEV1_3 { get; set; }

            /// <summary>
            /// SHm固定 SHm固定値(SHm_Fix_TH4の略)
            /// </summary>
            public double SHm_Fix_TH4 { get; set; }

            /// <summary>
            /// SHm固定 DSHm補正値調整数値①
            /// </summary>
            public double SHm_Fix_DeltaSHm_1 { get; set; }

            /// <summary>
            /// SHm固定 DSHm補正値調整数値②
            /// </summary>
            public double SHm_Fix_DeltaSHm_2 { get; set; }

            /// <summary>
            /// SHm固定 DSHm補正値調整数値③
            /// </summary>
            public double SHm_Fix_DeltaSHm_3 { get; set; }

            /// <summary>
            /// しきい値判断（OFFの場合はFカウント判定を行わない）
            /// </summary>
            public bool Threshold_Judge { get; set; }

            /// <summary>
            /// 定格能力導出に使う閾値 (摂氏) 最小値
            /// </summary>
            public double AL_GRAC_TH5_MIN { get; set; }

            /// <summary>
            /// 定格能力導出に使う閾値 (摂氏) 最大値
            /// </summary>
            public double AL_GRAC_TH5_MAX { get; set; }

            /// <summary>
            /// 定格能力導出に使う閾値 (摂氏) デフォルト値
            /// </summary>
            public double AL_GRAC_TH5_DEF { get; set; }

            /// <summary>
            /// α 算出用パラメータ1 (-0.0055)
            /// </summary>
            public double AL_GRAC_ALPHA_1 { get; set; }

            /// <summary>
            /// α 算出用パラメータ2 (15)
            /// </summary>
            public double AL_GRAC_ALPHA_2 { get; set; }

            /// <summary>
            /// α 算出用パラメータ3 (1)
            /// </summary>
            public double AL_GRAC_ALPHA_3 { get; set; }

            /// <summary>
            /// 排除熱量 算出用定数 η (2.85)
            /// </summary>
            public double AL_DTCH_1 { get; set; }

            /// <summary>
            /// 排除熱量 算出用定数 ζ (1.22)
            /// </summary>
            public double AL_DTCH_2 { get; set; }

            /// <summary>
            /// 排除熱量 算出用定数 IHPE (614)
            /// </summary>
            public double AL_DTCH_3 { get; set; }

            /// <summary>
            /// 排除熱量 算出用定数 EFF (50)
            /// </summary>
            public double AL_DTCH_4 { get; set; }

            /// <summary>
            /// ΘAND 算出用パラメータ1 (1.7)
            /// </summary>
            public double AL_HL_1 { get; set; }

            /// <summary>
            /// ΘAND 算出用パラメータ2 (198.9)
            /// </summary>
            public double AL_HL_2 { get; set; }

            /// <summary>
            /// AL 算定用 CF (1)
            /// </summary>
            public double AL_AL_1 { get; set; }

            #endregion

            #region 試験運転用補正係数2 (通称：試験運転用補正係数2)

            /// <summary>
            /// 動作弁固定（モーターファン固定）における制御値（FAN固定値）
            /// </summary>
            public int FAN_FIX_VALUE { get; set; }

            /// <summary>
            /// 動作弁固定（4WV固定）におけるSV5b制御値（SV5b固定値）
            /// </summary>
            public int SV5b_FIX_VALUE { get; set; }

            /// <summary>
            /// 動作弁固定（4WV固定）におけるSV8制御値（SV8固定値）
            /// </summary>
            public int SV8_FIX_VALUE { get; set; }

            #endregion

            /// <summary>
            /// Defaults apply unless the caller overrides them: F-count threshold 10, 60 cycles,
            /// threshold judgement on, forced model judgement off.
            /// </summary>
            public Param()
            {
                TemMonitorOp2After = TbDefine.TEM_MONITOR_OP2_DEFAULT;
                ThresholdFCount = 10;
                FinalCycleNo = 60;
                LEV1_Fix_TH7 = 15.0;
                LEV1_Fix_DeltaLEV1_1 = 0.01;
                LEV1_Fix_DeltaLEV1_2 = 5.0;
                LEV1_Fix_DeltaLEV1_3 = 40.0;
                SHm_Fix_TH4 = 95.0;
                SHm_Fix_DeltaSHm_1 = 0.2;
                SHm_Fix_DeltaSHm_2 = 2.0;
                SHm_Fix_DeltaSHm_3 = 95.0;
                AL_GRAC_TH5_MIN = -30.0;
                AL_GRAC_TH5_MAX = 50.0;
                AL_GRAC_TH5_DEF = 15.0;
                AL_GRAC_ALPHA_1 = -0.0055;
                AL_GRAC_ALPHA_2 = 15.0;
                AL_GRAC_ALPHA_3 = 1.0;
                AL_DTCH_1 = 2.85;
                AL_DTCH_2 = 1.22;
                AL_DTCH_3 = 614.0;
                AL_DTCH_4 = 50.0;
                AL_HL_1 = 1.7;
                AL_HL_2 = 198.9;
                AL_AL_1 = 1.0;
                FAN_FIX_VALUE = 100;
                SV5b_FIX_VALUE = 1;
                SV8_FIX_VALUE = 0;
                Threshold_Judge = true;
                NoModelJudge = false;
                // Starts as an empty dictionary rather than null, so the lookups in Init and
                // calcAL work without setup, and every address falls back to ENB52.
                UnitParams = new Dictionary<int, TestRunSupportLib.UnitParam>();
            }
        }
    }
}
