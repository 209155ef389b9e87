/*
 * Wraps single M-NET maintenance commands for one unit address as one method call each. Most
 * methods build a request session with MnetCommandsGenerator, send it through the inherited
 * polling method, and give the reply to MnetCommandsAnalyzer, which fills the out parameters.
 * Other operations go through DriveOperationLibrary, DriveOperationBc or OcLevOperation, created
 * new in each call over the shared MtNetLibrary. Return types differ by method: some return the
 * analyzer result unchanged, some turn it into a bool, and some report success only because a
 * reply arrived. BC SV states are translated both ways between the BcSvStates shape and the
 * index-based arrays of DriveOperationBcSvModel.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool;
using System;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender
{
    /// <summary>
    /// プロジェクト間参照回避のためのクラス
    /// </summary>
    public class CommandSender : TestToolLibrary
    {
        /// <summary>
        /// Hands the library to the base class, which supplies the polling method and the
        /// MtNetLibrary property that every method below depends on.
        /// </summary>
        public CommandSender(MainteToolNetLibrary lib) : base(lib) { }

        /// <summary>
        /// ユニット属性モニタ(0x3D)かユニット属性モニタII(0x7C)を送信する。
        /// 監視種類判定は、既知属性情報から行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="unitAtrInfo">応答結果</param>
        public MnetCommandAnalyzerResult MonitorUnitAttribute(int address, out UnitAtrInfo unitAtrInfo)
        {
            // Generator, polling and analyzer are chained in one expression. The analyzer result
            // is returned unchanged, so callers should check it before trusting unitAtrInfo.
            var result = MnetCommandsAnalyzer.UnitAtrMonRes(polling(MnetCommandsGenerator.UnitAtrMonReq(address)), out unitAtrInfo);
            return result;
        }

        /// <summary>
        /// グループ機能監視(0x39)
        /// </summary>
        public MnetCommandAnalyzerResult MonitorGroupFunction(int address, out ICFunctionMonitorModel icModel)
        {

            // Group function monitoring uses the GroupFunctionMonRes2 parser but fills the same
            // ICFunctionMonitorModel type as the IC function monitor below.
            var result = MnetCommandsAnalyzer.GroupFunctionMonRes2(polling(MnetCommandsGenerator.GroupFunctionMonReq(address)), out icModel);
            return result;
        }

        /// <summary>
        /// IC機能監視(0x3A)
        /// </summary>
        public MnetCommandAnalyzerResult MonitorIcFunction(int address, out ICFunctionMonitorModel icModel)
        {
            var result = MnetCommandsAnalyzer.ICFunctionMonRes(polling(MnetCommandsGenerator.ICFunctionMonReq(address)), out icModel);
            return result;
        }

        /// <summary>
        /// 温度設定(0x58)
        /// </summary>
        public bool SetTemperature(int address, double temp)
        {
            // A new DriveOperationLibrary is built over the shared library on each call. No helper
            // instance is kept between calls.
            var driveOpe = new DriveOperation.DriveOperationLibrary(MtNetLibrary);
            driveOpe.SendTempSetting(address, temp);
            // This always returns true: SendTempSetting sends without reading a reply.
            // SetTemperatureNew passes the analyzer result back instead.
            return true;
        }

        /// <summary>
        /// 温度設定(0x58)
        /// </summary>
        public MnetCommandAnalyzerResult SetTemperatureNew(int address, double temp)
        {
            var driveOpe = new DriveOperation.DriveOperationLibrary(MtNetLibrary);

            // Forwards whatever result SendTempSetting2 reports about the unit's reply.
            return driveOpe.SendTempSetting2(address, temp);
        }

        /// <summary>
        /// 温度設定(0x58)
        /// </summary>
        public MnetCommandAnalyzerResult SetTemperatures(int address, double[] temp)
        {
            var driveOpe = new DriveOperation.DriveOperationLibrary(MtNetLibrary);
            // The array overload of SendTempSetting returns only a bool. A false is always
            // reported as NG_NoAnswer, whatever caused it.
            var result = driveOpe.SendTempSetting(address, temp) ? MnetCommandAnalyzerResult.OK : MnetCommandAnalyzerResult.NG_NoAnswer;
            return result;
        }

        /// <summary>
        /// ファン風量監視(0x33)
        /// </summary>
        public MnetCommandAnalyzerResult MonitorFanSpeedValue(int address, out eFanSpeedValue fanspeed)
        {
            int value;
            // The analyzer reads the fan speed as a plain integer.
            var result = MnetCommandsAnalyzer.WindValueMonRes(polling(MnetCommandsGenerator.WindValueMonReq(address)), out value);
            // fanspeed is cast from value whatever result is, so callers should check for OK
            // before using it.
            fanspeed = (eFanSpeedValue)value;
            return result;
        }

        /// <summary>
        /// ファン風量設定(0x40)
        /// </summary>
        public bool SetFanSpeedValue(int address, eFanSpeedValue fanspeed)
        {
            // SetFan takes the fan speed as text, so the enum is sent as its integer value in
            // decimal, e.g. a member with value 2 goes as "2".
            SessionInfo session = MnetCommandsGenerator.SetFan(address, ((int)fanspeed).ToString());
            // True only when the reply analyses as a FanSetRes with result OK. Every other
            // analyzer result collapses to false, and the reason is lost.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(polling(session), MnetRecieveCommands.FanSetRes) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// ドライブ状態監視(0x32)
        /// </summary>
        public bool MonitorDriveState(int address, out eDriveState state)
        {
            // par is the raw reply collection returned by polling. Its emptiness decides the
            // return value below.
            var par = polling(MnetCommandsGenerator.OperationMonReq(address));
            int aa, bb, cc;
            // Any return value of the analyzer is discarded. Of the three values read, only the
            // first becomes the drive state, and bb and cc are unused.
            MnetCommandsAnalyzer.OperationMonRes(par, out aa, out bb, out cc);
            state = (eDriveState)aa;
            // True means only that some reply arrived, not that it parsed as an operation monitor
            // reply. state holds whatever the analyzer put in aa.
            return par.Any();
        }

        /// <summary>
        /// ドライブモード監視
        /// </summary>
        public bool MonitorDriveMode(int address, out eDriveMode mode)
        {
            var par = polling(MnetCommandsGenerator.ModeMonReq(address));
            int mod;
            // As with the drive state, the parse outcome is not checked. mode is cast from mod
            // whatever the reply held.
            MnetCommandsAnalyzer.ModeMonRes(par, out mod);
            mode = (eDriveMode)mod;
            // Success again means only that the reply collection is non-empty.
            return par.Any();
        }

        /// <summary>
        /// 温度監視(0x63)
        /// </summary>
        public bool MonitorTemperature(int address, out double temp)
        {
            var par = polling(MnetCommandsGenerator.TempObjMon(address));
            double inlet;
            // The analyzer writes temp directly. The second temperature it returns, inlet, is
            // discarded.
            MnetCommandsAnalyzer.TempObjMonRes(par, out temp, out inlet);
            return par.Any();
        }

        /// <summary>
        /// ダンパー機能モニタ(0x8E)
        /// </summary>
        public MnetCommandAnalyzerResult MonitorDamper(int address, out eDamper damper)
        {
            // The analyzer result and the damper value both come straight from the analyzer.
            return MnetCommandsAnalyzer.DumperOpeMonRes(polling(MnetCommandsGenerator.DumperOpeMonReq(address)), out damper);
        }

        /// <summary>
        /// ダンパー機能設定
        /// </summary>
        public MnetCommandAnalyzerResult SendDamper(int address, eDamper damper)
        {
            // The damper is sent as a set command, and the reply must analyse as DamperSetRes.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(polling(MnetCommandsGenerator.SetDamper(address, damper)), MnetRecieveCommands.DamperSetRes);
        }

        /// <summary>
        /// 加湿器運転モードモニタ
        /// </summary>
        public MnetCommandAnalyzerResult MonitorHumidifierMode(int address, out eHumidifierMode humidifierMode)
        {
            return MnetCommandsAnalyzer.HumidOpeMonRes(polling(MnetCommandsGenerator.HumidOpeMonReq(address)), out humidifierMode);
        }

        /// <summary>
        /// 加湿器運転モード設定
        /// </summary>
        public MnetCommandAnalyzerResult SendHumidifierMode(int address, eHumidifierMode humidifierMode)
        {
            // The humidifier mode set follows the same pattern, checked against HumidifierSetRes.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(polling(MnetCommandsGenerator.SetHumidifier(address, humidifierMode)), MnetRecieveCommands.HumidifierSetRes);
        }

        /// <summary>
        /// 強制締めレベル監視
        /// </summary>
        public bool MonitorIcLev(int address, int levNo, out int levLevel, out bool isFixed)
        {
            // isFixed is given a value first so the out parameter is assigned on the early return
            // below. levLevel is assigned by GetLev.
            isFixed = false;
            DriveOperationLibrary driveOpe = new DriveOperationLibrary(MtNetLibrary);
            DriveOperationDisplayModel.LevFix levFixFlag;
            // If GetLev fails, the method returns false and isFixed stays false.
            if (!driveOpe.GetLev(address, levNo, out levLevel, out levFixFlag))
                return false;

            // Only LevFix.Fix counts as fixed. Any other flag value gives false.
            isFixed = levFixFlag == DriveOperationDisplayModel.LevFix.Fix;
            return true;
        }

        /// <summary>
        /// 強制締めレベル送信
        /// </summary>
        public MnetCommandAnalyzerResult SendIcLev(int address, int levNo, int levLevel, bool isFixed)
        {
            // IC LEV is sent directly as a generated set command whose reply must be IcLevSet. OC
            // LEV, below, goes through OcLevOperation instead.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(polling(MnetCommandsGenerator.SetICLev(address, levNo, levLevel, isFixed)), MnetRecieveCommands.IcLevSet);
        }

        /// <summary>
        /// 強制締めレベル送信
        /// </summary>
        public MnetCommandAnalyzerResult SendOcLev(int address, int levNo, int levLevel, bool isFixed)
        {
            var ocLevMonitor = new OcLevOperation(MtNetLibrary);
            // OcLevOperation reports only a bool, so a false from it is always mapped to
            // NG_NoAnswer.
            var result =  ocLevMonitor.SendOcLevData(address, levNo, levLevel, isFixed) ?
                MnetCommandAnalyzerResult.OK : MnetCommandAnalyzerResult.NG_NoAnswer;
            return result;
        }

        /// <summary>
        /// BC科応変レベル監視
        /// </summary>
        public bool MonitorBcLev(int address, int levNo, out int levLevel, out bool isFixed)
        {
            // The request model carries only the target address and the LEV number. MonitorLev
            // returns a model with the values filled in.
            var bcOpe = new DriveOperationBc(MtNetLibrary);
            var model = new DriveOperationBcLevModel()
            {
                ToAddress = address,
                LevNo = levNo
            };

            // levLevel and isFixed are read from the returned model even when IsMonitorSuccess is
            // false. Callers should trust them only when the method returns true.
            model = bcOpe.MonitorLev(model);
            levLevel = model.LevStep;

            isFixed = (model.LevFlag == DriveOperationBcLevModel.Flag.Fixed);

            return model.IsMonitorSuccess;
        }
        /// <summary>
        /// BC科応変レベル送信
        /// </summary>
        public bool SendBcLev(int address, int levNo, int levLevel, bool isFixed)
        {
            var bcLev = new DriveOperationBcLevModel();
            bcLev.ToAddress = address;
            bcLev.LevNo = levNo;
            bcLev.LevStep = levLevel;
            // The bool is converted to the Fixed or UnFix flag that DriveOperationBc expects.
            bcLev.LevFlag = isFixed ? DriveOperationBcLevModel.Flag.Fixed : DriveOperationBcLevModel.Flag.UnFix;

            var bcOpe = new DriveOperationBc(MtNetLibrary);
            return bcOpe.SendLev(bcLev);
        }


        /// <summary>
        /// BC科応変SV状態監視
        /// </summary>
        public bool MonitorBcSv(int address, out BcSvStates svStates)
        {
            // svStates stays null unless the monitor succeeds, so a false return always comes with
            // a null out value.
            svStates = null;
            var svModel = new DriveOperationBcSvModel();
            var BcOpe = new DriveOperationBc(MtNetLibrary);
            svModel.ToAddress = address;

            svModel = BcOpe.MonitorSv(svModel);
            if (svModel.IsMonitorSuccsess)
                svStates = TranslateBcSvStates(svModel);

            return svModel.IsMonitorSuccsess;
        }

        /// <summary>
        /// BC科応変SV状態設定
        /// </summary>
        public bool SendBcSv(int address, BcSvStates svStates)
        {
            var BcOpe = new DriveOperationBc(MtNetLibrary);
            var result = true;

            // SV states go out in two passes, first the SVs marked fixed and then the unfixed
            // ones. Each pass runs only if the translated model holds entries of that kind.
            // Results are combined with AND, so one failed send makes the whole call false, and a
            // skipped pass counts as success. Both sends use the same second argument, 255.
            var svModel = TranslateBcSvModel(address, svStates, DriveOperationBcSvModel.Flag.Fixed);
            // svSendFlag tells SendSv which pass this model belongs to. It must match the flag
            // used in the translation on the line above.
            svModel.svSendFlag = DriveOperationBcSvModel.Flag.Fixed;
            if (svModel.HasFixedSv())
                result &= BcOpe.SendSv(svModel, 255);

            svModel = TranslateBcSvModel(address, svStates, DriveOperationBcSvModel.Flag.UnFix);
            svModel.svSendFlag = DriveOperationBcSvModel.Flag.UnFix;
            if (svModel.HasUnfixSv())
                result &= BcOpe.SendSv(svModel, 255);

            return result;
        }

        /// <summary>
        /// DriveOperation用のModelをBC科応変SV状態用に翻訳します。
        /// </summary>
        private BcSvStates TranslateBcSvStates(DriveOperationBcSvModel model)
        {
            var svStates = new BcSvStates();

            // Array index i maps to SV number (i+1) mod 16. For example, index 0 fills
            // SVStates[1], index 14 fills SVStates[15], and index 15, if present, wraps to
            // SVStates[0]. A, B and C count as true only when the value is SvValue.ON.
            for (var index = 0; index < model.svAValue.Count(); index++)
            {
                var index2 = (index+1) % 16;
                svStates.SVStates[index2].A = model.svAValue[index] == DriveOperationBcSvModel.SvValue.ON;
                svStates.SVStates[index2].B = model.svBValue[index] == DriveOperationBcSvModel.SvValue.ON;
                svStates.SVStates[index2].C = model.svCValue[index] == DriveOperationBcSvModel.SvValue.ON;
                svStates.SVStates[index2].IsFix = model.svABCFlag[index] == DriveOperationBcSvModel.Flag.Fixed;
            }

            // Every SVM kind gets a new SvmState, even when its index is past the end of svMValue.
            // In that case the entry keeps its default Value and IsFix.
            Action<int, BcSvStates.SvmState.SvmKind> chgSvmState = (index, kind) =>
            {
                svStates.SVMStates[kind] = new BcSvStates.SvmState(kind);
                if (index < model.svMValue.Count())
                {
                    svStates.SVMStates[kind].Value = model.svMValue[index] == DriveOperationBcSvModel.SvValue.ON;
                    svStates.SVMStates[kind].IsFix = model.svMFlag[index] == DriveOperationBcSvModel.Flag.Fixed;
                }
            };
            // Indexes 0 to 4 map to the SVM kinds in this fixed order. TranslateBcSvModel uses the
            // same order, so both directions must be changed together.
            chgSvmState(0, BcSvStates.SvmState.SvmKind._1);
            chgSvmState(1, BcSvStates.SvmState.SvmKind._2);
            chgSvmState(2, BcSvStates.SvmState.SvmKind._1b);
            chgSvmState(3, BcSvStates.SvmState.SvmKind._2b);
            chgSvmState(4, BcSvStates.SvmState.SvmKind._21S4A);
            return svStates;
        }

        /// <summary>
        /// BC科応変SV状態用のModelをDriveOperation用のModelに翻訳します。
        /// </summary>
        private DriveOperationBcSvModel TranslateBcSvModel(int address, BcSvStates svStates, DriveOperationBcSvModel.Flag isFixed)
        {
            var model = new DriveOperationBcSvModel();
            model.ToAddress = address;
            // The loop length comes from the svAValue array of the new model, and the same
            // index-to-SV mapping as TranslateBcSvStates is used.
            for (var index = 0; index < model.svAValue.Count(); index++)
            {
                var index2 = (index+1) % 16;
                // An SV is selected for this pass only if it is enabled and its IsFix matches the
                // pass. In the Fixed pass, an enabled fixed SV gets Fixed, and every other SV gets
                // UnFix. In the UnFix pass the flags are inverted: an enabled unfixed SV gets
                // UnFix, and all others get Fixed. In each pass, the flag equal to the pass type
                // marks the SVs to send.
                var enableAndIsFix = svStates.SVStates[index2].Enabled && (svStates.SVStates[index2].IsFix == (isFixed == DriveOperationBcSvModel.Flag.Fixed));
                if (isFixed == DriveOperationBcSvModel.Flag.Fixed)
                    model.svABCFlag[index] = enableAndIsFix ? DriveOperationBcSvModel.Flag.Fixed : DriveOperationBcSvModel.Flag.UnFix;
                else
                    model.svABCFlag[index] = enableAndIsFix ? DriveOperationBcSvModel.Flag.UnFix : DriveOperationBcSvModel.Flag.Fixed;
                // A, B and C values are copied for every SV whether or not it is selected. Only
                // the flag array tells which SVs are being sent.
                model.svAValue[index] = svStates.SVStates[index2].A ? DriveOperationBcSvModel.SvValue.ON : DriveOperationBcSvModel.SvValue.OFF;
                model.svBValue[index] = svStates.SVStates[index2].B ? DriveOperationBcSvModel.SvValue.ON : DriveOperationBcSvModel.SvValue.OFF;
                model.svCValue[index] = svStates.SVStates[index2].C ? DriveOperationBcSvModel.SvValue.ON : DriveOperationBcSvModel.SvValue.OFF;
            }

            // The SVM entries use the same selection rule. Here svMValue and svMFlag are indexed
            // without a bounds check, so both arrays must have at least five entries.
            Action<int, BcSvStates.SvmState.SvmKind> chgSvmState = (index, kind) =>
            {
                var enableAndIsFix = svStates.SVMStates[kind].Enabled && (svStates.SVMStates[kind].IsFix == (isFixed == DriveOperationBcSvModel.Flag.Fixed));
                if (isFixed == DriveOperationBcSvModel.Flag.Fixed)
                    model.svMFlag[index] = enableAndIsFix ? DriveOperationBcSvModel.Flag.Fixed : DriveOperationBcSvModel.Flag.UnFix;
                else
                    model.svMFlag[index] = enableAndIsFix ? DriveOperationBcSvModel.Flag.UnFix : DriveOperationBcSvModel.Flag.Fixed;
                model.svMValue[index] = svStates.SVMStates[kind].Value ? DriveOperationBcSvModel.SvValue.ON : DriveOperationBcSvModel.SvValue.OFF;
            };
            chgSvmState(0, BcSvStates.SvmState.SvmKind._1);
            chgSvmState(1, BcSvStates.SvmState.SvmKind._2);
            chgSvmState(2, BcSvStates.SvmState.SvmKind._1b);
            chgSvmState(3, BcSvStates.SvmState.SvmKind._2b);
            chgSvmState(4, BcSvStates.SvmState.SvmKind._21S4A);
            return model;
        }

        /// <summary>
        /// HB Vb3モニタ
        /// </summary>
        public bool MonitorHbVb3(int address, int vb3No, out int level, out bool isFixed)
        {
            // Vb3 numbers are offset into the SV LEV numbering, e.g. vb3No 3 gives svNo 131. The
            // monitor and the send use the same offset, so they address the same valve.
            var svNo = 128 + vb3No;
            var session = MnetCommandsGenerator.SvLevLevelMonReq(address, svNo);
            var monRes = polling(session);
            // svNo is also passed to the analyzer, so the reply is matched against the SV number
            // requested.
            return MnetCommandsAnalyzer.SvLevLevelMonRes(monRes, svNo, out level, out isFixed);
        }
        /// <summary>
        /// HB Vb3送信
        /// </summary>
        public bool SendHbVb3(int address, int vb3No, int level, bool isFixed)
        {
            var svNo = 128 + vb3No;
            var session = MnetCommandsGenerator.SetSvLevLevel(address, svNo, level, isFixed);
            var monRes = polling(session);
            // The reply is checked against BcLevSet, the same set reply expected by SendHbValve.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(monRes, MnetRecieveCommands.BcLevSet) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// HBの開度指令値モニタ
        /// </summary>
        public bool MonitorHbValve(int address, int valveNo, out int level, out bool isFixed)
        {
            // Unlike Vb3, valveNo is used as the SV number directly, with no offset.
            var session = MnetCommandsGenerator.SvLevLevelMonReq(address, valveNo);
            var monRes = polling(session);
            return MnetCommandsAnalyzer.SvLevLevelMonRes(monRes, valveNo, out level, out isFixed);
        }
        /// <summary>
        /// HBの開度指令値送信
        /// </summary>
        public bool SendHbValve(int address, int valveNo, int level, bool isFixed)
        {
            var session = MnetCommandsGenerator.SetSvLevLevel(address, valveNo, level, isFixed);
            var monRes = polling(session);
            // True only for an OK BcLevSet reply. Any other result becomes false.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(monRes, MnetRecieveCommands.BcLevSet) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 起動回数監視
        /// </summary>
        public MnetCommandAnalyzerResult MonitorStartupCount(int address, out CompTotalCount ret, eStartupCountParts p1, eStartupCountParts? p2 = default(eStartupCountParts?))
        {
            // Passes null for unitAtrInfo and otherwise delegates to the full overload.
            return MonitorStartupCount(address, null, out ret, p1, p2);
        }

        /// <summary>
        /// 起動回数監視
        /// </summary>
        public MnetCommandAnalyzerResult MonitorStartupCount(int address, UnitAtrInfo unitAtrInfo, out CompTotalCount ret, eStartupCountParts p1, eStartupCountParts? p2 = default(eStartupCountParts?))
        {
            // p1 and p2 go to both the request and the analyzer, so the reply is parsed for the
            // same parts that were asked for.
            var session = MnetCommandsGenerator.StartupCountMonReq(address, p1, p2);
            var monRes = polling(session);
            return MnetCommandsAnalyzer.StartupCountMonRes(unitAtrInfo, monRes, out ret, p1, p2);
        }


        /// <summary>
        /// 積算時間(時)監視
        /// </summary>
        public MnetCommandAnalyzerResult MonitorOperationTime(int address, out CompTotalTime opeTime, eTimeType timType1, eStartupCountParts part1, eTimeOpetype opeType1, eTimeType? timType2 = default(eTimeType?), eStartupCountParts? part2 = default(eStartupCountParts?), eTimeOpetype? opeType2 = default(eTimeOpetype?))
        {
            // Passes null for unitAtrInfo and otherwise delegates to the full overload.
            return MonitorOperationTime(address, null, out opeTime, timType1, part1, opeType1, timType2, part2, opeType2);
        }

        /// <summary>
        /// 積算時間(時)監視
        /// </summary>
        public MnetCommandAnalyzerResult MonitorOperationTime(int address, UnitAtrInfo unitAtrInfo, out CompTotalTime opeTime, eTimeType timType1, eStartupCountParts part1, eTimeOpetype opeType1, eTimeType? timType2 = default(eTimeType?), eStartupCountParts? part2 = default(eStartupCountParts?), eTimeOpetype? opeType2 = default(eTimeOpetype?))
        {
            var session = MnetCommandsGenerator.OperationTimeMonReq(address, timType1, part1, opeType1, timType2, part2, opeType2);
            var monRes = polling(session);
            // Time types and operation types shape only the request. The analyzer receives just
            // the parts and the unit attribute information.
            return MnetCommandsAnalyzer.OperationTimeMonRes(unitAtrInfo, monRes, out opeTime, part1, part2);
        }

        /// <summary>
        /// ユニット種別番号監視
        /// </summary>
        public bool MonitorUnitIdentify(int address, out UnitIdentifyMonResModel resModel)
        {
            // Uses kisyuCode 0 when the caller has none.
            return MonitorUnitIdentify(address, 0, out resModel);
        }

        /// <summary>
        /// ユニット種別番号監視
        /// </summary>
        public bool MonitorUnitIdentify(int address, int kisyuCode, out UnitIdentifyMonResModel resModel)
        {
            int typeCode, capacity, mSpec;
            string swVer, subSwVer, unitType;
            // resModel is filled from the out values whatever result is, so callers should check
            // the returned bool first.
            var result = MonitorUnitIdentify(address, kisyuCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            resModel = new UnitIdentifyMonResModel();
            resModel.TypeCode = typeCode;
            resModel.SwVer = swVer;
            resModel.SubSwVer = subSwVer;
            resModel.Capacity = capacity;
            resModel.MSpec = mSpec;
            resModel.UnitType = unitType;
            return result;
        }

        /// <summary>
        /// ユニット種別番号監視
        /// </summary>
        public bool MonitorUnitIdentify(int address, int kisyuCode, out int typeCode, out string swVer, 
                                        out string subSwVer, out int capacity, out int mSpec, 
                                        out string unitType)
        {
            var session = MnetCommandsGenerator.KisyuIdMonReq(address);
            var monRes = polling(session);
            // The parse outcome of TypeMonRes is not used for the return value.
            MnetCommandsAnalyzer.TypeMonRes(monRes, kisyuCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            // Success means only that the reply is the expected TypeMonRes command.
            return MnetCommandsAnalyzer.IsExpectedCommand(monRes, MnetRecieveCommands.TypeMonRes);
        }

        /// <summary>
        /// Queries the unit's function identification and copies the parsed capabilities into the
        /// public FunctionIdentifyMonResModel. The analyzer result is returned unchanged.
        /// </summary>
        public MnetCommandAnalyzerResult MonitorFunctionIdentify(int address, int attributeCode, int kisyuCode, int typeCode, out FunctionIdentifyMonResModel functionIdentifyMonRes)
        {
            functionIdentifyMonRes = new FunctionIdentifyMonResModel();
            var session = MnetCommandsGenerator.FunctionIdentifyMonReq(address);


            MnetCommandsAnalyzer.FunctionIdentifyMonResModel analyzerResult;
            // The analyzer also receives the attribute, model and type codes and the library's
            // current OpeMode.ConnectDevice, which it uses to interpret the reply.
            var commandAnalyzerResult = MnetCommandsAnalyzer
                .FunctionIdentifyMonRes(polling(session), attributeCode, kisyuCode, typeCode,
                    MtNetLibrary.OpeMode.ConnectDevice, out analyzerResult);

            // Each capability is copied field by field from the analyzer's model, whatever the
            // analyzer result. A property added to one model must also be copied here.
            functionIdentifyMonRes.CanLumpMonitor = analyzerResult.CanLumpMonitor;
            functionIdentifyMonRes.CanOCFunctionSetting = analyzerResult.CanOCFunctionSetting;
            functionIdentifyMonRes.IsShowErrorSystem = analyzerResult.IsShowErrorSystem;
            functionIdentifyMonRes.IsShowNowErrorState = analyzerResult.IsShowNowErrorState;
            functionIdentifyMonRes.HasDateTimeData = analyzerResult.HasDateTimeData;
            functionIdentifyMonRes.CanPreErrorMonitorByMaintenanceCommand = analyzerResult.CanPreErrorMonitorByMaintenanceCommand;
            functionIdentifyMonRes.PreErrorDataCount = analyzerResult.PreErrorDataCount;
            functionIdentifyMonRes.ErrorHistoryDataCount = analyzerResult.ErrorHistoryDataCount;
            functionIdentifyMonRes.IsTrafficReductionCommandSupport = analyzerResult.IsTrafficReductionCommandSupport;
            functionIdentifyMonRes.CanIdentificationIndividualResponse = analyzerResult.CanIdentificationIndividualResponse;
            functionIdentifyMonRes.CanOperationDataDownload = analyzerResult.CanOperationDataDownload;
            functionIdentifyMonRes.CanChillerFunctionSetting = analyzerResult.CanChillerFunctionSetting;
            functionIdentifyMonRes.HasExpansionTypeCode = analyzerResult.HasExpansionTypeCode;
            functionIdentifyMonRes.IsNewChillerErrorHistory = analyzerResult.IsNewChillerErrorHistory;
            functionIdentifyMonRes.ExpansionTypeCode = analyzerResult.ExpansionTypeCode;
            functionIdentifyMonRes.CanCompMonitor = analyzerResult.CanCompMonitor;
            functionIdentifyMonRes.IsMultiplePreErrorData = analyzerResult.IsMultiplePreErrorData;
            functionIdentifyMonRes.HasUnitIdentificationFunction = analyzerResult.HasUnitIdentificationFunction;

            return commandAnalyzerResult;
        }

        public MnetCommandAnalyzerResult MonitorFunctionIdentify(int address, out FunctionIdentifyMonResModel functionIdentifyMonRes)
        {
            // Uses the attribute, model and type codes already held in
            // MtNetLibrary.UnitAttributeInfo for this address, instead of querying the unit for
            // them.
            var unitAttribute = MtNetLibrary.UnitAttributeInfo[address];
            return MonitorFunctionIdentify(address, unitAttribute.AttributeCode, unitAttribute.KisyuCode, unitAttribute.TypeCode, out functionIdentifyMonRes);
        }
    }
}
