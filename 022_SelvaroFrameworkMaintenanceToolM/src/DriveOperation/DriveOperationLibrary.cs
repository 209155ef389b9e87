/*
 * Turns the monitor and set commands that a maintenance tool exchanges with units over the Mnet
 * link into typed reads and writes of drive state. Each getter builds a request with
 * MnetCommandsGenerator and sends it through MtNetPack.MonManager, either as one string with
 * Polling or as a CommandSet with MultiPolling. It then maps the reply through
 * MnetCommandsAnalyzer to a display-model enum or value, and each sender maps an enum back to a
 * short command string. GetIcFunction fills an ICFunctionMonitorModel that CheckSetTempSetting and
 * CheckModeSetting use to validate and adjust temperatures and modes. SendLevSetting and
 * SendValveOpenSetting record the addresses they fixed so UnlockAll can release them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using MainteToolNetLibrary = Selvaro.Framework.MaintenanceTool.MtNetLibrary.MainteToolNetLibrary;
using UnitAttribute = Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitAttribute;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// 運転操作に関するライブラリクラスです。
    /// </summary>
    public class DriveOperationLibrary
    {
        /// <summary>
        /// Shared handle to the unit table, display settings and MonManager. Every poll and every
        /// send in this class goes through it, so it must be non-null before any method other than
        /// the constructor runs.
        /// </summary>
        private MainteToolNetLibrary MtNetPack { set; get; }

        /// <summary>
        /// One dictionary per LEV valve, indexed by valve number minus one, so only valve numbers 1
        /// and 2 can be recorded. Each maps a unit address to the opening level last sent with Fix.
        /// SendLevSetting adds and removes entries, and UnlockAllLev replays them as releases
        /// before clearing.
        /// </summary>
        private Dictionary<int, int>[] levFixedUnits;
        /// <summary>
        /// A single dictionary mapping a unit address to the refrigerant valve level last fixed
        /// through SendValveOpenSetting. UnlockAllValveOpen releases each entry, and
        /// SendValveOpenSetting removes an entry once its release gets a reply.
        /// </summary>
        private Dictionary<int, int>[] valvOpenFixedUnits;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public DriveOperationLibrary(MainteToolNetLibrary mtNetPack)
        {
            // Both tables start empty for each instance, so UnlockAll only releases what this
            // instance itself fixed. A second instance built on the same mtNetPack keeps its own,
            // separate record.
            MtNetPack = mtNetPack;
            levFixedUnits = new Dictionary<int, int>[2];
            levFixedUnits[0] = new Dictionary<int, int>();
            levFixedUnits[1] = new Dictionary<int, int>();
            valvOpenFixedUnits = new Dictionary<int, int>[1];
            valvOpenFixedUnits[0] = new Dictionary<int, int>();
        }

        /// <summary>
        /// 表示単位が'C'のときにtrue
        /// </summary>
        public bool IsCelsiusMode()
        {
            // Read on every call rather than cached, so a change of the display setting in
            // MtNetPack takes effect on the next dead-band check in CheckTemp3and2 or
            // CheckTemp4and5.
            return MtNetPack.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius; 
        }

        /// <summary>
        /// 設定温度から現在の単位を計算する。
        /// </summary>
        public int ChangeTempCurrentMode(int tempC)
        {
            // A new ValueDisplayType is built from MtNetPack on each call, so the conversion
            // follows the current display setting. The cast to int truncates any fractional part
            // toward zero.
            var valueDispType = new ValueDisplayType(MtNetPack);
            return (int)valueDispType.ConvertTempValueCurrentSetting(tempC, false);
        }

        /// <summary>
        /// IC機能情報を取得する
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="icModel"></param>
        /// <returns></returns>
        public bool GetIcFunction(int adr, out ICFunctionMonitorModel icModel)
        {
            // Only the first poll decides the return value. The four follow-up steps below always
            // run and write into icModel even when this first request got no reply, so a false
            // result still comes with a filled, partly defaulted model.
            bool retval = true;

            string strTx = MnetCommandsGenerator.ICFunctionMonReq(adr).RequestCommand;

            // MonManager.Polling sends one request string to adr and returns the reply as text.
            // Callers in this class that check the reply treat null or empty as no answer.
            string rxString = MtNetPack.MonManager.Polling(strTx, adr);
            if (!string.IsNullOrEmpty(rxString))
            {
                // The analyzer's own result is not used, so the method reports true for any
                // non-empty reply.
                MnetCommandsAnalyzer.ICFunctionMonRes(rxString, out icModel);
            }
            else
            {
                // With no reply, a default model is built with the two-step wind velocity type. A
                // caller that later passes this WindVelocityType to GetFan or SendFanSetting
                // therefore uses the two-step tables rather than their default branches.
                icModel = new ICFunctionMonitorModel();
                icModel.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.Step2;
                retval = false;
            }

            // 冷暖おきかえモード、冷房・自動1モード または 冷房 + 自動1モード取得
            GetIcFunctionForGroup(adr, ref icModel);

            // 不感帯制御情報取得
            GetIcFunctionForDeadBand(adr, ref icModel);

            // 冷房、暖房、自動1モード設定温度範囲取得
            GetIcFunctionForTempRange(adr, ref icModel);

            // 不感帯制御・設定解除温度切替 制御判定
            CheckIcFunctionForRelease(ref icModel);

            // The release check runs after the group, dead-band and range steps. It sets
            // CanAuto2DeadBand and CanSetbackDeadBand, which CheckTemp3and2 and CheckTemp4and5
            // combine with the CanDeadBandControl flag set by the dead-band step.
            return retval;
        }

        /// <summary>
        /// 冷暖おきかえモード、冷房・自動1モード または 冷房 + 自動1モード取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="icModel"></param>
        private void GetIcFunctionForGroup(int adr, ref ICFunctionMonitorModel icModel)
        {
            // With no reply, the four group flags are first cleared. The empty reply is then still
            // handed to GroupFunctionMonRes, and its return value decides whether
            // CanModeTempSetting is taken from CanGroupAutoMode.
            bool retval = true;
            string strTx = MnetCommandsGenerator.GroupFunctionMonReq(adr).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);
            if (string.IsNullOrEmpty(strRx))
            {
                icModel.CanModeTempSetting = false;
                icModel.HasAuto2Mode = false;
                icModel.CanGroupAutoMode = false;
                icModel.CanGroupSetback = false;
            }
            // CanModeTempSetting is reset before parsing, so it ends up true only when
            // GroupFunctionMonRes succeeds and reports CanGroupAutoMode. A failed parse leaves it
            // false whatever it held before.
            icModel.CanModeTempSetting = false;

            retval = MnetCommandsAnalyzer.GroupFunctionMonRes(strRx, ref icModel);
            if (retval)
            {
                icModel.CanModeTempSetting = icModel.CanGroupAutoMode;
            }
        }

        /// <summary>
        /// 不感帯制御情報取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="icModel"></param>
        private void GetIcFunctionForDeadBand(int adr, ref ICFunctionMonitorModel icModel)
        {
            // Cleared first so that a missing reply, a failed parse or an unlisted number all
            // leave the unit marked as having no dead-band control. DeadBandValue is only written
            // once a parse succeeds.
            icModel.CanDeadBandControl = false;

            // The request names SetTempDeadBandMonRes as the item to read, so the generic IC
            // function item request selects which setting it monitors by the receive command it is
            // given.
            var strTx = MnetCommandsGenerator.SetICFunctionItemMonitorReq(adr, MnetRecieveCommands.SetTempDeadBandMonRes).RequestCommand;
            var strRx = MtNetPack.MonManager.Polling(strTx, adr);
            if (!string.IsNullOrEmpty(strRx))
            {
                int deadBandNo;
                MnetCommandAnalyzerResult commandAnalyzerResult = MnetCommandsAnalyzer.SetICFunctionItemMonitorRes(strRx, out deadBandNo);
                if (commandAnalyzerResult == MnetCommandAnalyzerResult.OK)
                {
                    // Numbers 3 to 9 map to half their value: 3 gives 1.5, 5 gives 2.5 and 9 gives
                    // 4.5. CheckTemp3and2 and CheckTemp4and5 compare against this value directly
                    // in Celsius and against twice it otherwise.
                    switch (deadBandNo)
                    {
                        case 3:
                            icModel.DeadBandValue = 1.5;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 4:
                            icModel.DeadBandValue = 2;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 5:
                            icModel.DeadBandValue = 2.5;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 6:
                            icModel.DeadBandValue = 3;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 7:
                            icModel.DeadBandValue = 3.5;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 8:
                            icModel.DeadBandValue = 4;
                            icModel.CanDeadBandControl = true;
                            break;
                        case 9:
                            icModel.DeadBandValue = 4.5;
                            icModel.CanDeadBandControl = true;
                            break;
                        // Any other number, including 0 to 2 and anything above 9, turns dead-band
                        // control off and zeroes DeadBandValue.
                        default:
                            icModel.DeadBandValue = 0.0;
                            icModel.CanDeadBandControl = false;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 冷房、暖房、自動1モード設定温度範囲取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="icModel"></param>
        private void GetIcFunctionForTempRange(int adr, ref ICFunctionMonitorModel icModel)
        {
            // The flags 0x08, 0x07 and 0x20 are the same codes GetDriveOperationMode reads as
            // Cool, Heat and Auto, so each call fetches the range for one mode. Each pair falls
            // back to 0 and 99 on its own when its poll or parse fails.
            GetIcFunctionForTempRange(adr, 0x08, out icModel.CoolTempMinValue, out icModel.CoolTempMaxValue);
            GetIcFunctionForTempRange(adr, 0x07, out icModel.HeatTempMinValue, out icModel.HeatTempMaxValue);
            GetIcFunctionForTempRange(adr, 0x20, out icModel.AutoTempMinValue, out icModel.AutoTempMaxValue);
        }

        /// <summary>
        /// IC機能 設定温度範囲を取得する
        /// </summary>
        /// <param name="flgNum"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        private void GetIcFunctionForTempRange(int adr, int flgNum, out double minValue, out double maxValue)
        {
            // The defaults are set before polling because out parameters must be assigned on every
            // path. With them, CheckTemp1 to CheckTemp5 accept any temperature from 0 to 99 for a
            // mode whose range could not be read.
            minValue = 0;
            maxValue = 99;

            string strTx = MnetCommandsGenerator.ICTempRangeMonReq(adr, flgNum).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);
            if (!string.IsNullOrEmpty(strRx))
            {
                double tempMin = 0;
                double tempMax = 99;
                // The locals are copied out only when the analyzer reports success, so a reply
                // that fails to parse cannot leave half-written limits in the model.
                bool isSuccess = MnetCommandsAnalyzer.ICTempRangeMonRes(strRx, out tempMin, out tempMax);
                if (isSuccess)
                {
                    minValue = tempMin;
                    maxValue = tempMax;
                }
            }
        }
        /// <summary>
        /// 不感帯制御・設定解除温度切替 制御判定
        /// </summary>
        /// <param name="icModel"></param>
        private void CheckIcFunctionForRelease(ref ICFunctionMonitorModel icModel)
        {
            // Only the spec decides the two flags. D and F allow the dead band between the setback
            // cool and heat temperatures, G allows it between the cool and heat temperatures, and
            // H allows both. Every other spec, including A, B, C and E, allows neither.
            switch (icModel.GetICOpeSpec())
            {
                case ICFunctionMonitorModel.ICOperationSpec.D_New_NoAuto_Setback:
                case ICFunctionMonitorModel.ICOperationSpec.F_New_Auto1_Setback:
                    icModel.CanAuto2DeadBand = false;
                    icModel.CanSetbackDeadBand = true;
                    break;
                case ICFunctionMonitorModel.ICOperationSpec.G_New_Auto2_NoSetback:
                    icModel.CanAuto2DeadBand = true;
                    icModel.CanSetbackDeadBand = false;
                    break;
                case ICFunctionMonitorModel.ICOperationSpec.H_New_Auto2_Setback:
                    icModel.CanAuto2DeadBand = true;
                    icModel.CanSetbackDeadBand = true;
                    break;
                default:
                    icModel.CanAuto2DeadBand = false;
                    icModel.CanSetbackDeadBand = false;
                    break;
            }

        }

        /// <summary>
        /// 換気ユニットの機能情報を取得する（戻り値：取得成功／失敗）
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="ventilationUnitFunctionModel"></param>
        /// <returns></returns>
        public bool GetVentilationUnitFunction(int adr, out VentilationUnitFunctionModel ventilationUnitFunctionModel)
        {
            string strTx = MnetCommandsGenerator.VentilationUnitFunctionMonReq(adr).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);
            if (string.IsNullOrEmpty(strRx))
            {
                ventilationUnitFunctionModel = new VentilationUnitFunctionModel();
                // With no reply, the default model gets WindVelocityType None. GetSendFanCommand
                // maps None to an empty command, so a fan setting built from this model is not
                // sent.
                ventilationUnitFunctionModel.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.None;
                return false;
            }

            // A non-empty reply is parsed into the out model, and only an OK analyzer result
            // counts as success. Whatever model the analyzer produced is still handed back when
            // the result is not OK.
            MnetCommandAnalyzerResult result = MnetCommandsAnalyzer.VentilationUnitFunctionMonRes(strRx, out ventilationUnitFunctionModel);
            return result == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 運転 ON/OFF 状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="delay"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public bool GetDriveOnOff(int adr, out int delay, out DriveOperationDisplayModel.OnOff onOff)
        {
            // delay is preset to 0 so it is defined when no reply arrives. On a reply the analyzer
            // overwrites it, and the third value it returns is discarded.
            delay = 0;

            string strTx = MnetCommandsGenerator.OperationMonReq(adr).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);
            if (!string.IsNullOrEmpty(strRx))
            {
                Int32 ctrlnmod;
                int dummy;
                MnetCommandsAnalyzer.OperationMonRes(strRx, out ctrlnmod, out delay, out dummy);
                // Only 0, 1 and 3 are recognised run states. Any other value yields Stop with
                // false, so callers must check the return value to tell an unknown state from a
                // real stop.
                switch (ctrlnmod)
                {
                    case 0:
                        onOff = DriveOperationDisplayModel.OnOff.Stop;
                        return true;
                    case 1:
                        onOff = DriveOperationDisplayModel.OnOff.Operation;
                        return true;
                    case 3:
                        onOff = DriveOperationDisplayModel.OnOff.Test;
                        return true;
                    default:
                        onOff = DriveOperationDisplayModel.OnOff.Stop;
                        return false;
                }
            }
            else
            {
                onOff = DriveOperationDisplayModel.OnOff.Stop;
                return false;
            }
        }

        /// <summary>
        /// 運転 ON/OFF 状態の取得 Ver.LC用
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public bool GetDriveOnOffLC(int adr, out DriveOperationDisplayModel.OnOff onOff)
        {
            string strTx = MnetCommandsGenerator.OperationLCMonReq(adr).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);
            // Unlike GetDriveOnOff, any non-zero state counts as Operation, so Test is never
            // reported here, and a missing reply gives None instead of Stop.
            if (!string.IsNullOrEmpty(strRx))
            {
                Int32 ctrlnmod;
                MnetCommandsAnalyzer.OperationLCMonRes(strRx, out ctrlnmod);
                if (ctrlnmod == 0)
                {
                    onOff = DriveOperationDisplayModel.OnOff.Stop;
                    return true;
                }
                else
                {
                    onOff = DriveOperationDisplayModel.OnOff.Operation;
                    return true;
                }
            }
            else
            {
                onOff = DriveOperationDisplayModel.OnOff.None;
                return false;
            }
        }

        /// <summary>
        ///  運転モード
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="driveOperationMode">運転モード</param>
        /// <param name="isAuto2Unit">IC機能がAuto2の場合はTrue、判別しない場合はfalse</param>
        /// <returns>取得できたらtrue/失敗ならfalse</returns>
        public bool GetDriveOperationMode(int adr, out DriveOperationDisplayModel.Mode driveOperationMode, bool? isAuto2Unit = null)
        {
            // The same numeric codes appear in the mode switch of GetDriveOperationForAhFlVd and
            // as range flags in GetIcFunctionForTempRange.
            string reqCommand = MnetCommandsGenerator.ModeMonReq(adr).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);
            
            if (!string.IsNullOrEmpty(rxString))
            {
                int modeMonDat;
                MnetCommandsAnalyzer.ModeMonRes(rxString, out modeMonDat);
                switch (modeMonDat)
                {
                    case 0x07:  // "暖房"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Heat;
                        return true;
                    case 0x08:  // "冷房"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Cool;
                        return true;
                    case 0x0D:  // "送風"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Fan;
                        return true;
                    case 0x0E:  // "除湿"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Dry;
                        return true;
                    // The ventilation code, which SendModeSetting writes back as "F".
                    case 0x0F:
                        driveOperationMode = DriveOperationDisplayModel.Mode.Ventilation;
                        return true;
                    case 0x20:  // "自動"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Auto;
                        return true;
                    case 0x2C:  // "自動ディスプレイ（2,3快適PM制御）"
                    case 0x2D:  // "連動自動"
                        // Only an explicit false maps these two codes to Auto. Both null (the
                        // default) and true give Auto2, so a caller that omits isAuto2Unit sees
                        // 0x2D as Auto2.
                        if (isAuto2Unit == false)
                        {
                            driveOperationMode = DriveOperationDisplayModel.Mode.Auto;
                        }
                        else
                        {
                            driveOperationMode = DriveOperationDisplayModel.Mode.Auto2;
                        }
                        return true;
                    case 0x62:  // "自動２"
                        driveOperationMode = DriveOperationDisplayModel.Mode.Auto2;
                        return true;
                    // Three separate codes collapse into Setback, so reading a mode and writing it
                    // back with SendModeSetting sends "1" whichever of the three was read.
                    case 0x02:  // "セットバック"
                    case 0x60:
                    case 0x61:
                        driveOperationMode = DriveOperationDisplayModel.Mode.Setback;
                        return true;
                    default:
                        driveOperationMode = DriveOperationDisplayModel.Mode.Auto;
                        return false;  // 他の機能で使用している運転モード、及び未サポートのため自動を規定
                }
            }
            else
            {
                // None is kept for the no-reply case, so callers can tell it apart from the
                // unknown-code case, which reports Auto.
                driveOperationMode = DriveOperationDisplayModel.Mode.None;
                return false;
            }
        }
        /// <summary>
        /// 運転モード(水熱機用)
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="driveOperationMode"></param>
        /// <returns></returns>
        public bool GetDriveOperationModeForBuWh(int adr, out DriveOperationDisplayModel.ModeBuWh driveOperationMode)
        {
            // Uses the same ModeMonReq as GetDriveOperationMode. Only the decoding table differs,
            // so which method fits depends on the kind of unit at adr.
            string reqCommand = MnetCommandsGenerator.ModeMonReq(adr).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);

            if (!string.IsNullOrEmpty(rxString))
            {
                int modeMonDat;
                MnetCommandsAnalyzer.ModeMonRes(rxString, out modeMonDat);
                switch (modeMonDat)
                {
                    case 0x90:  // "暖房"
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.Heating;
                        return true;
                    case 0x91:  // "標準暖房"
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.HeatEco;
                        return true;
                    case 0x92:  // "給湯"
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.HotWater;
                        return true;
                    case 0x93:  // "不凍液運転"
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.AntiFreeze;
                        return true;
                    case 0x94:  // "冷房"
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.Cooling;
                        return true;
                    // Unlike the other mode readers, an unknown code still returns true, with
                    // None. Only a missing reply returns false, so None alone does not tell the
                    // two cases apart.
                    default:
                        driveOperationMode = DriveOperationDisplayModel.ModeBuWh.None;
                        return true;
                }
            }
            driveOperationMode = DriveOperationDisplayModel.ModeBuWh.None;
            return false;
        }

        /// <summary>
        /// 吸込温度の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="temp">温度</param>
        /// <returns></returns>
        public bool GetTemp(int adr, out double temp)
        {
            // temp stays 0.0 on failure. The analyzer's second temperature is discarded and its
            // result is not checked, so any non-empty reply returns true.
            temp = 0.0;

            string reqCommand = MnetCommandsGenerator.TempObjMon(adr).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);
            if (!string.IsNullOrEmpty(rxString))
            {
                double dummy;
                MnetCommandsAnalyzer.TempObjMonRes(rxString, out temp, out dummy);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 5モード分の設定温度の取得
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="tempMode">温度データ(5)</param>
        /// <returns></returns>
        public bool GetTemp(int adr, out double[] tempMode)
        {
            // A zeroed five-slot array is the result on failure; on a reply the analyzer supplies
            // the array. Monitor mode 0 is passed to ModeTempObjMon, while GetDOASTemp sends the
            // same request with a mode chosen by the caller.
            tempMode = new double[5] { 0, 0, 0, 0, 0 };

            string reqCommand = MnetCommandsGenerator.ModeTempObjMon(adr, 0).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);
            if (!string.IsNullOrEmpty(rxString))
            {
                MnetCommandsAnalyzer.ModeTempObjMonRes(rxString, out tempMode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// DOASユニット 設定温度の取得
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="monitorMode">モニタモード</param>
        /// <param name="doasMode">DOASユニットモード</param>
        /// <param name="doasTempMode">温度データ(5)</param>
        /// <returns></returns>
        public bool GetDOASTemp(int adr, int monitorMode, out DriveOperationDisplayModel.DOASMode doasMode, out double[] doasTempMode)
        {
            // Both outs are preset so that the early return on no reply leaves None and five
            // zeros.
            doasMode = DriveOperationDisplayModel.DOASMode.None;
            doasTempMode = new double[5];

            //DOASユニット 温度（SV、ソフト値）モニタ要求
            string reqCommand = MnetCommandsGenerator.ModeTempObjMon(adr, monitorMode).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);

            if (string.IsNullOrEmpty(rxString))
            {
                return false;
            }

            //温度データ取得
            int facilityFunction = 0; //施設機器機能要求
            // facilityFunction comes back alongside the temperatures. 0x02 and 0x42 are the values
            // SendDOASTempSetting sends for MANUAL and AUTO, so a mode read here can be written
            // back unchanged.
            MnetCommandsAnalyzer.ModeTempObjMonRes(rxString, out facilityFunction, out doasTempMode);

            switch (facilityFunction)
            {
                case 0x02:  // 手動モード
                    doasMode = DriveOperationDisplayModel.DOASMode.MANUAL;
                    return true;

                case 0x42:  // 自動モード
                    doasMode = DriveOperationDisplayModel.DOASMode.AUTO;
                    return true;

                // An unrecognised facility value still counts as success, with None.
                // SendDOASTempSetting would send such a None mode as 0.
                default:
                    doasMode = DriveOperationDisplayModel.DOASMode.None;
                    return true;
            }
        }

        /// <summary>
        /// 風量の取得
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="fan">風量</param>
        /// <returns>MnetCommandAnalyzerResultの結果値</returns>
        public MnetCommandAnalyzerResult GetFan(int adr, out int fan)
        {
            // Success depends on IsExpectedCommand accepting the reply as a WindValueMon answer,
            // not merely on the reply being non-empty. Any rejection is reported as NG_NoAnswer,
            // and fan then stays 0.
            fan = 0;

            string reqCommand = MnetCommandsGenerator.WindValueMonReq(adr).RequestCommand;
            string rxString = MtNetPack.MonManager.Polling(reqCommand, adr);
            if (!MnetCommandsAnalyzer.IsExpectedCommand(rxString, MnetRecieveCommands.WindValueMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The raw fan value is returned without mapping to DriveOperationDisplayModel.Fan.
            // This matches SendFan(int, int), which sends a raw number.
            MnetCommandsAnalyzer.WindValueMonRes(rxString, out fan);
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 風量の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="windVelocity"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        public bool GetFan(int adr, ICFunctionMonitorModel.ICFunctionWindVelocityType windVelocity, out DriveOperationDisplayModel.Fan fan)
        {
            // ベリ換気、FCUユニットの場合
            if (windVelocity == ICFunctionMonitorModel.ICFunctionWindVelocityType.MB ||
                windVelocity == ICFunctionMonitorModel.ICFunctionWindVelocityType.FCU)
            {
                // MB and FCU units are read with MBWindValueMonReq and decoded by exact value.
                // Every other type goes through WindValueMonReq and threshold decoding.
                return this.GetFanFromMnetCommunication(adr, windVelocity, out fan);
            }
            // それ以外
            return GetFanCommonly(adr, windVelocity, out fan);
        }

        /// <summary>
        /// ベリ換気／FCU以外からIC機能状態付きで風量を取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="windVelocity"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        private bool GetFanCommonly(int adr, ICFunctionMonitorModel.ICFunctionWindVelocityType windVelocity, out DriveOperationDisplayModel.Fan fan)
        {
            // A one-command CommandSet is sent with MultiPolling. rxPack[0] is that command, and
            // its ResponseCommands holds the replies; only the first reply is decoded, and an
            // empty list means no answer.
            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.WindValueMonReq(adr));

            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);
            if (rxPack[0].ResponseCommands.Count > 0)
            {
                int monitorInfo;
                MnetCommandsAnalyzer.WindValueMonRes(rxPack[0].ResponseCommands[0], out monitorInfo);
                // 0x0B is checked before the step type, so Auto is reported for every wind
                // velocity type, including one that would otherwise reach the default branch.
                if (monitorInfo == 0x0B)  // 自動
                {
                    fan = DriveOperationDisplayModel.Fan.Auto;
                    return true;
                }
                // The step type picks the threshold table, so the same raw value decodes
                // differently per type. For example, 0x06 gives Low for Step2, Middle for Step3
                // and MiddleHigh for Step4.
                switch (windVelocity)
                {
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step2:  // Step2
                        fan = Step2(monitorInfo);
                        return true;
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step3:  // Step3
                        fan = Step3(monitorInfo);
                        return true;
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step4:  // Step4
                        fan = Step4(monitorInfo);
                        return true;
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step2:
                        fan = ToFanFromVentilationUnitStep2(monitorInfo);
                        return true;
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step3:
                        fan = ToFanFromVentilationUnitStep3(monitorInfo);
                        return true;
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step4:
                        fan = ToFanFromVentilationUnitStep4(monitorInfo);
                        return true;
                    // Types without a table here, such as None, report High with false. MB and FCU
                    // never reach this switch because GetFan routes them to
                    // GetFanFromMnetCommunication.
                    default:  // 未取得
                        fan = DriveOperationDisplayModel.Fan.High;  // どういう状態であったとしても 高 で強制しちゃって良い。
                        return false;
                }
            }
            else
            {
                // No reply at all yields None, which differs from the High reported for an unknown
                // type, so the fan value also tells the two failures apart.
                fan = DriveOperationDisplayModel.Fan.None;
                return false;
            }
        }

        /// <summary>
        /// ベリ換気／FCUからIC機能状態付きで風量を取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="windVelocity"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        private bool GetFanFromMnetCommunication(int adr, ICFunctionMonitorModel.ICFunctionWindVelocityType windVelocity, out DriveOperationDisplayModel.Fan fan)
        {
            CommandSet commands = new CommandSet();

            // ベリ換気、FCUユニット
            commands.Add(MnetCommandsGenerator.MBWindValueMonReq(adr));

            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            if (rxPack[0].ResponseCommands.Count > 0)
            {
                int monitorInfo;
                // The reply is parsed with MBWindValueMonRes, the counterpart of the
                // MBWindValueMonReq sent above. 0x0B again means Auto before the type is examined.
                MnetCommandsAnalyzer.MBWindValueMonRes(rxPack[0].ResponseCommands[0], out monitorInfo);
                if (monitorInfo == 0x0B)  // 自動
                {
                    fan = DriveOperationDisplayModel.Fan.Auto;
                    return true;
                }
                switch (windVelocity)
                {
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.MB: // ベリ換気
                        return GetFanMBWindValue(monitorInfo, out fan);
                    case ICFunctionMonitorModel.ICFunctionWindVelocityType.FCU: // FCU
                        return GetFanMBWindValueFCU(monitorInfo, out fan);
                    // GetFan routes only MB and FCU here, so this branch is reached only when
                    // another type is passed in.
                    default:
                        fan = DriveOperationDisplayModel.Fan.None;
                        return false;
                }
            }
            else
            {
                fan = DriveOperationDisplayModel.Fan.None;
                return false;
            }
        }

        /// <summary>
        /// ファン速度（Step2）
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan Step2(int monitorInfo)
        {
            // Values up to 0x06 are Low, and everything above, including 0x07, is High. Step2 has
            // no middle speed.
            if (monitorInfo <= 0x06)  // "1"速
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            return DriveOperationDisplayModel.Fan.High;  // "3"速
        }

        /// <summary>
        /// ファン速度（Step3）
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan Step3(int monitorInfo)
        {
            // Up to 0x05 is Low, exactly 0x06 is Middle, and anything above is High. For example,
            // 0x04 gives Low and 0x07 gives High.
            if (monitorInfo <= 0x05)  // "1"速
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            if (monitorInfo <= 0x06)  // "2"速
            {
                return DriveOperationDisplayModel.Fan.Middle;
            }
            return DriveOperationDisplayModel.Fan.High;  // "3"速
        }

        /// <summary>
        /// ファン速度（Step4）
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan Step4(int monitorInfo)
        {
            // Up to 0x04 is Low, 0x05 is MiddleLow, 0x06 is MiddleHigh and anything above is High,
            // so each middle band is a single value wide.
            if (monitorInfo <= 0x04)  // "1"速
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            if (monitorInfo <= 0x05)  // "2"速
            {
                return DriveOperationDisplayModel.Fan.MiddleLow;
            }
            if (monitorInfo <= 0x06)  // "3"速
            {
                return DriveOperationDisplayModel.Fan.MiddleHigh;
            }
            return DriveOperationDisplayModel.Fan.High;  // "決め打ち"
        }

        /// <summary>
        /// 換気扇 風量読み出し：ベリ換気パルスモート変換
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan ToFanFromVentilationUnitStep2(int monitorInfo)
        {
            // Same split as Step2: up to 0x06 is Low and anything above is High.
            if (monitorInfo <= 0x06)
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            return DriveOperationDisplayModel.Fan.High;
        }
        /// <summary>
        /// 換気扇 風量読み出し：ベリ換気パルスモート変換
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan ToFanFromVentilationUnitStep3(int monitorInfo)
        {
            // Up to 0x03 is Lowest, 0x04 to 0x06 is Low and anything above is High. There is no
            // Middle, so 0x06 gives Low here but Middle in Step3.
            if (monitorInfo <= 0x03)
            {
                return DriveOperationDisplayModel.Fan.Lowest;
            }
            if (monitorInfo <= 0x06)
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            return DriveOperationDisplayModel.Fan.High;  // 決め打ち
        }
        /// <summary>
        /// 換気扇 風量読み出し：ベリ換気パルスモート変換
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <returns></returns>
        private static DriveOperationDisplayModel.Fan ToFanFromVentilationUnitStep4(int monitorInfo)
        {
            // Adds a fourth band: up to 0x03 is Lowest, up to 0x06 is Low, 0x07 and 0x08 are High,
            // and anything above is Highest. For example, 0x09 gives Highest.
            if (monitorInfo <= 0x03)
            {
                return DriveOperationDisplayModel.Fan.Lowest;
            }
            if (monitorInfo <= 0x06)
            {
                return DriveOperationDisplayModel.Fan.Low;
            }
            if (monitorInfo <= 0x08)
            {
                return DriveOperationDisplayModel.Fan.High;  // 決め打ち
            }
            return DriveOperationDisplayModel.Fan.Highest;  // 決め打ち
        }

        /// <summary>
        /// ファン速度データ取得(MB4WAY)
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        private bool GetFanMBWindValue(int monitorInfo, out DriveOperationDisplayModel.Fan fan)
        {
            // Exact matches only: 0x05 is Low and 0x07 is High. Any other value, including 0x06,
            // returns None with false.
            switch (monitorInfo)
            {
                case 0x05:
                    fan = DriveOperationDisplayModel.Fan.Low;
                    return true;
                case 0x07:
                    fan = DriveOperationDisplayModel.Fan.High;
                    return true;
                default:  //未取得ステータスのためfalseを返す
                    fan = DriveOperationDisplayModel.Fan.None;
                    return false;
            }
        }

        /// <summary>
        /// ファン速度データ取得(MB3WAY、MB2WAY、FCU)
        /// </summary>
        /// <param name="monitorInfo"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        private bool GetFanMBWindValueFCU(int monitorInfo, out DriveOperationDisplayModel.Fan fan)
        {
            // Exact matches 0x05 Low, 0x06 Middle and 0x07 High. Other values return None with
            // false, unlike the threshold decoders, which always produce a speed.
            switch (monitorInfo)
            {
                case 0x05:
                    fan = DriveOperationDisplayModel.Fan.Low;
                    return true;
                case 0x06:
                    fan = DriveOperationDisplayModel.Fan.Middle;
                    return true;
                case 0x07:
                    fan = DriveOperationDisplayModel.Fan.High;
                    return true;
                default:  //未取得ステータスのためfalseを返す
                    fan = DriveOperationDisplayModel.Fan.None;
                    return false;
            }
        }

        /// <summary>
        /// ダンパ状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="damper"></param>
        /// <returns></returns>
        public bool GetDamper(int adr, out DriveOperationDisplayModel.Damper damper)
        {
            bool retval = true;

            CommandSet commands = new CommandSet();

            commands.Add(MnetCommandsGenerator.DumperOpeMonReq(adr));

            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            // Reply codes 0x00, 0x01 and 0x02 mirror the "0", "1" and "2" that SendDamperSetting
            // sends for Lossnay, ByPass and Auto.
            if (rxPack[0].ResponseCommands.Count > 0)
            {
                int monitorInfo;
                MnetCommandsAnalyzer.DumperOpeMonRes(rxPack[0].ResponseCommands[0], out monitorInfo);
                switch (monitorInfo)
                {
                    case 0x00:  // ロス換気
                        damper = DriveOperationDisplayModel.Damper.Lossnay;
                        break;
                    case 0x01:  // バイパス
                        damper = DriveOperationDisplayModel.Damper.ByPass;
                        break;
                    case 0x02:  // 自動
                        damper = DriveOperationDisplayModel.Damper.Auto;
                        break;
                    // Unknown codes report Auto rather than None, so only the false return marks
                    // them. None is kept for the no-reply path below.
                    default:  //説明  未取得ステータスのためfalseを返す
                        damper = DriveOperationDisplayModel.Damper.Auto;
                        retval = false;
                        break;
                }
            }
            else
            {
                damper = DriveOperationDisplayModel.Damper.None;
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// 加湿器状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="humidifier"></param>
        /// <returns></returns>
        public bool GetHumidifier(int adr, out DriveOperationDisplayModel.Humidifier humidifier)
        {
            //加湿器状態の要求コマンド生成
            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.HumidOpeMonReq(adr));

            //モニター要求送受信
            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            //モニター応答解析
            if (rxPack[0].ResponseCommands.Count <= 0)
            {
                humidifier = DriveOperationDisplayModel.Humidifier.None;
                return false;
            }

            // Both 0x00 and 0x83 read as Stop. SendHumidifierSetting writes Stop as "0", Operation
            // as "1" and Auto as "A".
            int monitorInfo;
            MnetCommandsAnalyzer.HumidOpeMonRes(rxPack[0].ResponseCommands[0], out monitorInfo);
            switch (monitorInfo)
            {
                case 0x00:  // 停止
                case 0x83:  // 風量低下
                    humidifier = DriveOperationDisplayModel.Humidifier.Stop;
                    return true;

                case 0x01:  // 運転
                    humidifier = DriveOperationDisplayModel.Humidifier.Operation;
                    return true;

                case 0x20:  // アクチュエータ自動モード
                    humidifier = DriveOperationDisplayModel.Humidifier.Auto;
                    return true;

                // Unknown codes report Auto with false, as in GetDamper.
                default:
                    humidifier = DriveOperationDisplayModel.Humidifier.Auto;
                    return false;
            }
        }

        /// <summary>
        /// DOASユニットインターロック状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="doasInterlock"></param>
        /// <returns></returns>
        public bool GetDOASInterlock(int adr, out DriveOperationDisplayModel.DOASInterlock doasInterlock)
        {
            //DOASユニットインターロック要求コマンド生成
            string strTx = MnetCommandsGenerator.DOASInterlockControlMonReq(adr).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);

            //モニター応答解析
            if (string.IsNullOrEmpty(strRx))
            {
                doasInterlock = DriveOperationDisplayModel.DOASInterlock.None;
                return false;
            }

            int doasInterlockInfo;
            MnetCommandsAnalyzer.DOASInterlockControlMonRes(strRx, out doasInterlockInfo);
            // Only 0x00 and 0x01 are known. SendDOASInterlockSetting sends 1 for ON and 0
            // otherwise, so these values round-trip.
            switch (doasInterlockInfo)
            {
                case 0x00:  // OFF
                    doasInterlock = DriveOperationDisplayModel.DOASInterlock.OFF;
                    return true;

                case 0x01:  // ON
                    doasInterlock = DriveOperationDisplayModel.DOASInterlock.ON;
                    return true;

                default:  //説明  未取得ステータスのためfalseを返す
                    doasInterlock = DriveOperationDisplayModel.DOASInterlock.OFF;
                    return false;
            }
        }

        /// <summary>
        /// LEV状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="valveNo"></param>
        /// <param name="levOpenNum"></param>
        /// <param name="levOpen"></param>
        /// <returns></returns>
        public bool GetLev(int adr, int valveNo, out int levOpenNum, out DriveOperationDisplayModel.LevFix levOpen)
        {
            bool retval = true;

            CommandSet commands = new CommandSet();

            // The valveNo parameter selects the valve in the request. It is then reused as an out
            // target for the analyzer, so after parsing it holds the valve number from the reply.
            commands.Add(MnetCommandsGenerator.IcLevMonReq(adr, valveNo));

            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            if (rxPack[0].ResponseCommands.Count > 0)
            {
                int command, num1, num2, num3;
                MnetCommandsAnalyzer.IcLevMonRes(rxPack[0].ResponseCommands[0], out valveNo, out command, out num1,
                    out num2, out num3);

                try
                {
                    // The opening is rebuilt from two parsed parts as num1 * 100 + num2; for
                    // example, num1 4 and num2 80 give 480. Parsing each number's own text returns
                    // the same integer, and any exception in this block takes the catch path.
                    levOpenNum = int.Parse(num1.ToString(CultureInfo.CurrentCulture)) * 100
                        + int.Parse(num2.ToString(CultureInfo.CurrentCulture));
                    // Fix is reported only when the first reply is at least 14 characters long and
                    // num3 is 0x00. A shorter reply or a non-zero num3 gives FixRelease.
                    if (rxPack[0].ResponseCommands[0].Length >= 14 && num3 == 0x00)
                    {
                        levOpen = DriveOperationDisplayModel.LevFix.Fix;
                    }
                    else
                    {
                        levOpen = DriveOperationDisplayModel.LevFix.FixRelease;
                    }
                }
                catch
                {
                    // On any exception the outs are reset, false is returned, and the receive
                    // buffer for adr is cleared through MonManager.ClearRxBuffer.
                    levOpenNum = 0;
                    levOpen = DriveOperationDisplayModel.LevFix.None;
                    retval = false;
                    MtNetPack.MonManager.ClearRxBuffer(adr);
                }
            }
            else
            {
                levOpenNum = 0;
                levOpen = DriveOperationDisplayModel.LevFix.None;
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// 冷媒制御バルブ開度の取得
        /// </summary>
        public bool GetValveOpen(int adr, out int valveOpenNum, out DriveOperationDisplayModel.LevFix valveOpen)
        {
            // Both outs start as 0 and None, so every early false return leaves them defined.
            valveOpenNum = 0;
            valveOpen = DriveOperationDisplayModel.LevFix.None;

            string rxString = MtNetPack.MonManager.Polling(MnetCommandsGenerator.ValvOpenMonReq(adr).RequestCommand, adr);
            if (string.IsNullOrEmpty(rxString))
            {
                return false;
            }
            eValveFixRelease valveMode;
            if (MnetCommandsAnalyzer.ValveOpenMonRes(rxString, out valveOpenNum, out valveMode) != MnetCommandAnalyzerResult.OK)
            {
                return false;
            }
            // Release maps to FixRelease and every other eValveFixRelease value to Fix. This is
            // the inverse of the mapping in SendValveOpenSetting.
            valveOpen = valveMode == eValveFixRelease.Release 
                ? DriveOperationDisplayModel.LevFix.FixRelease 
                : DriveOperationDisplayModel.LevFix.Fix;
            return true;
        }

        /// <summary>
        /// DOASユニットLEV状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="valveNo"></param>
        /// <param name="levOpenNum"></param>
        /// <returns></returns>
        public bool GetDOASLev(int adr, int valveNo, out int levOpenNum)
        {
            // Uses the same IcLevMonReq as GetLev, but with a single Polling and the DOAS parser.
            // That parser yields only an opening number, and its bool result is returned directly.
            levOpenNum = 0;

            //DOASユニットLEV要求コマンド生成
            string strTx = MnetCommandsGenerator.IcLevMonReq(adr, valveNo).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);

            if (string.IsNullOrEmpty(strRx))
            {
                return false;
            }

            return MnetCommandsAnalyzer.DOASLevMonRes(strRx, out levOpenNum);
        }

        /// <summary>
        /// A/H,FL/D,VD状態の取得
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="retModel"></param>
        /// <returns></returns>
        public bool GetDriveOperationForAhFlVd(int adr, out DriveOperationDisplayModel retModel)
        {
            bool retval = true;

            // A fresh model is returned on every path, so the caller never receives null. Only
            // OnOffStatus, ModeStatus and SetTemp are filled.
            DriveOperationDisplayModel model = new DriveOperationDisplayModel();

            CommandSet commands = new CommandSet();

            commands.Add(MnetCommandsGenerator.AirOpareteMonReq(adr));

            //モニター要求送受信
            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            if (rxPack[0].ResponseCommands.Count > 0)
            {
                int ctrlnmod, mode;
                double settemp;
                
                // One reply carries run state, mode and set temperature together, decoded below in
                // that order. The set temperature is truncated to a whole number before it is
                // stored, so 25.5 is kept as 25.
                MnetCommandsAnalyzer.AirOpareteMonRes(rxPack[0].ResponseCommands[0], out ctrlnmod, out mode, out settemp);

                // ON/OFFステータス
                if (ctrlnmod == 0x01)
                {
                    // The run-state table is the same as in GetDriveOnOff: 1 is Operation, 3 is
                    // Test, 0 is Stop, and anything else is Stop with false.
                    model.OnOffStatus = DriveOperationDisplayModel.OnOff.Operation;
                }
                else if (ctrlnmod == 0x03)
                {
                    model.OnOffStatus = DriveOperationDisplayModel.OnOff.Test;
                }
                else if (ctrlnmod == 0x00)
                {
                    model.OnOffStatus = DriveOperationDisplayModel.OnOff.Stop;
                }
                else
                {
                    model.OnOffStatus = DriveOperationDisplayModel.OnOff.Stop;
                    retval = false;
                }

                // モード情報
                switch (mode)
                {
                    // Unlike GetDriveOperationMode, 0x2C and 0x2D always map to Auto, and there
                    // are no Auto2 or Setback codes. Any unlisted code, including 0x62 and 0x02,
                    // reports Auto with false.
                    case 0x07:  // "暖房"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Heat;
                        break;
                    case 0x08:  // "冷房"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Cool;
                        break;
                    case 0x0D:  // "送風"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Fan;
                        break;
                    case 0x0E:  // "除湿"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Dry;
                        break;
                    case 0x0F:
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Ventilation;
                        break;
                    case 0x20:  // "自動"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Auto;
                        break;
                    case 0x2C:  // "自動ディスプレイ（2,3快適PM制御）"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Auto;
                        break;
                    case 0x2D:  // "連動自動"
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Auto;
                        break;
                    default:  // 未取得ステータスのためfalseを返す
                        model.ModeStatus = DriveOperationDisplayModel.Mode.Auto;
                        retval = false;
                        break;
                }
                
                // 設定温度
                model.SetTemp = (int)settemp;

            }
            else
            {
                // No reply clears all three fields to None and zero.
                model.OnOffStatus = DriveOperationDisplayModel.OnOff.None;
                model.ModeStatus = DriveOperationDisplayModel.Mode.None;
                model.SetTemp = 0.0;

                retval = false;
            }
            retModel = model;
            
            return retval;
        }

        /// <summary>
        /// 風量制御情報を取得する。
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="wind"></param>
        /// <returns></returns>
        public bool GetVavWind(int adr, out int wind)
        {
            bool retval = true;

            // windInfo starts at 0 and is copied to wind on both paths, so a failed poll still
            // yields 0 together with false.
            int windInfo = 0;

            CommandSet commands = new CommandSet();

            commands.Add(MnetCommandsGenerator.VavWindMonReq(adr));

            //モニター要求送受信
            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            if (rxPack[0].ResponseCommands.Count > 0)
            {
                // The analyzer's result is not checked, so any reply counts as success.
                MnetCommandsAnalyzer.VavWindMonRes(rxPack[0].ResponseCommands[0], out windInfo);
            }
            else
            {
                retval = false;
            }
            
            wind = windInfo;

            return retval;
        }

        #region "送信"

        /// <summary>
        /// フィルター計時時間リセット
        /// </summary>
        public bool FilterReset(UnitAttribute unit)
        {
            // Success means only that MultiPolling returned at least one reply. The reply's
            // content is not analyzed.
            bool result = true;

            CommandSet commands = new CommandSet();

            commands.Add(MnetCommandsGenerator.SetFilterReset(unit.Address));
            CommandSet ret = MtNetPack.MonManager.MultiPolling(commands);

            if (ret[0].ResponseCommands.Count <= 0)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 給水スタンドフィルター計時時間リセット
        /// </summary>
        public bool WaterReset(int adr)
        {
            // Same pattern as FilterReset, but keyed by a plain address rather than a
            // UnitAttribute.
            bool result = true;

            CommandSet commands = new CommandSet();

            commands.Add(MnetCommandsGenerator.SetWaterReset(adr));
            CommandSet ret = MtNetPack.MonManager.MultiPolling(commands);

            if (ret[0].ResponseCommands.Count <= 0)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 運転 ON/OFF の設定（ディレイ付）
        /// </summary>
        public MnetCommandAnalyzerResult SendOnOffSetting(int adr, DriveOperationDisplayModel.OnOff onOff, int? delay)
        {
            CommandSet requestCommands;
            CommandSet responseCommands;

            // The command text is the run-state character followed by the delay. Operation with
            // delay 5 gives "15", Test with no delay gives "A0", and Stop always gives "00".
            StringBuilder commandBuilder = new StringBuilder();
            switch (onOff)
            {
                case DriveOperationDisplayModel.OnOff.Stop:
                    commandBuilder.Append("0");
                    break;
                case DriveOperationDisplayModel.OnOff.Operation:
                    commandBuilder.Append("1");
                    break;

                case DriveOperationDisplayModel.OnOff.Test:
                    commandBuilder.Append("A");
                    break;
                // Any other state, such as None, returns NG_NoAnswer without sending anything.
                default:
                    return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Stop ignores the delay. For the other states the delay is appended as its decimal
            // digits with no padding or limit, so 12 gives "112".
            if (onOff == DriveOperationDisplayModel.OnOff.Stop)
            {
                commandBuilder.Append("0");
            }
            else
            {
                if (delay != null)
                {
                    commandBuilder.Append(delay.Value.ToString(CultureInfo.CurrentCulture.NumberFormat));
                }
                else
                {
                    commandBuilder.Append("0");
                }
            }

            requestCommands = new CommandSet();
            requestCommands.Add(MnetCommandsGenerator.SetDriveOpe(adr, commandBuilder.ToString()));
            responseCommands = MtNetPack.MonManager.MultiPolling(requestCommands);

            // No reply is reported as NG_NoAnswer. Otherwise AnalizeSetCommandRes checks the first
            // reply against DriveOpeSetRes.
            if (responseCommands.Commands[0].ResponseCommands.Count == 0)
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(responseCommands.Commands[0].ResponseCommands[0], MnetRecieveCommands.DriveOpeSetRes); 
        }

        /// <summary>
        /// 運転 ON/OFF の設定(LC用)
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="onOff"></param>
        public void SendOnOffLCSetting(int adr, DriveOperationDisplayModel.OnOff onOff)
        {
            CommandSet requestCommands;
            StringBuilder commandBuilder = new StringBuilder();
            string str;
            string str2;
            // The command is str2, then "0", then str: Operation gives "10+", Stop gives "000" and
            // Test gives "A01". Both branches of the if below build the same text.
            switch (onOff)
            {
                case DriveOperationDisplayModel.OnOff.Operation:
                    str = "+";  // 運転モード変更 
                    str2 = "1";
                    break;
                case DriveOperationDisplayModel.OnOff.Stop:
                    str = "0";  // 停止も0
                    str2 = "0";
                    break;
                case DriveOperationDisplayModel.OnOff.Test:
                    str = "1";  // 試運転
                    str2 = "A";
                    break;
                // An unlisted state returns without sending. The method returns nothing and
                // ignores the reply, so callers cannot learn whether the unit accepted the
                // command.
                default:
                    return;
            }
            
            if (str2 == "0")
            {
                commandBuilder.Append(str2).Append("0").Append(str);
            }
            else
            {
                commandBuilder.Append(str2).Append("0").Append(str);
            }

            requestCommands = new CommandSet();
            requestCommands.Add(MnetCommandsGenerator.SetDriveOpe(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(requestCommands);
        }



        /// <summary>
        /// 運転モードの設定
        /// </summary>
        public MnetCommandAnalyzerResult SendModeSetting(int adr, DriveOperationDisplayModel.Mode mode)
        {
            CommandSet requestCommands;
            CommandSet responseCommands;

            StringBuilder commandBuilder = new StringBuilder();
            // The letters are Fan "D", Dry "E", Cool "H", Heat "G", Auto "I", Ventilation "F",
            // Auto2 "5" and Setback "1". When the mode comes from CheckModeSetting, Auto and Auto2
            // have already been adjusted to the unit's spec.
            switch (mode)
            {
                case DriveOperationDisplayModel.Mode.Fan:
                    commandBuilder.Append("D");
                    break;
                case DriveOperationDisplayModel.Mode.Dry:
                    commandBuilder.Append("E");
                    break;
                case DriveOperationDisplayModel.Mode.Cool:
                    commandBuilder.Append("H");
                    break;
                case DriveOperationDisplayModel.Mode.Heat:
                    commandBuilder.Append("G");
                    break;
                case DriveOperationDisplayModel.Mode.Auto:
                    commandBuilder.Append("I");
                    break;
                case DriveOperationDisplayModel.Mode.Ventilation:
                    commandBuilder.Append("F");
                    break;
                case DriveOperationDisplayModel.Mode.Auto2:
                    commandBuilder.Append("5");
                    break;
                case DriveOperationDisplayModel.Mode.Setback:
                    commandBuilder.Append("1");
                    break;
                // None, or any other value, returns NG_NoAnswer without sending.
                default:
                    return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            requestCommands = new CommandSet();
            requestCommands.Add(MnetCommandsGenerator.SetDriveMode(adr, commandBuilder.ToString()));
            responseCommands = MtNetPack.MonManager.MultiPolling(requestCommands);

            if (responseCommands.Commands[0].ResponseCommands.Count == 0)
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(responseCommands.Commands[0].ResponseCommands[0], MnetRecieveCommands.DriveModeSetRes);
        }

        /// <summary>
        /// 運転モードの設定(水熱機用)
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="mode">運転モード</param>
        /// <returns>設定のステータス</returns>
        public MnetCommandAnalyzerResult SendModeSettingForBuWh(int adr, DriveOperationDisplayModel.ModeBuWh mode)
        {
            CommandSet requestCommands;
            CommandSet responseCommands;

            StringBuilder commandBuilder = new StringBuilder();
            // Five lowercase letters, "r" to "v", select the modes in the same order as the codes
            // 0x90 to 0x94 that GetDriveOperationModeForBuWh decodes.
            switch (mode)
            {
                case DriveOperationDisplayModel.ModeBuWh.Heating:
                    commandBuilder.Append("r");
                    break;
                case DriveOperationDisplayModel.ModeBuWh.HeatEco:
                    commandBuilder.Append("s");
                    break;
                case DriveOperationDisplayModel.ModeBuWh.HotWater:
                    commandBuilder.Append("t");
                    break;
                case DriveOperationDisplayModel.ModeBuWh.AntiFreeze:
                    commandBuilder.Append("u");
                    break;
                case DriveOperationDisplayModel.ModeBuWh.Cooling:
                    commandBuilder.Append("v");
                    break;
                default:
                    return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            requestCommands = new CommandSet();
            requestCommands.Add(MnetCommandsGenerator.SetDriveMode(adr, commandBuilder.ToString()));
            responseCommands = MtNetPack.MonManager.MultiPolling(requestCommands);

            // Replies are checked against DriveModeSetRes, the same expected response as in
            // SendModeSetting.
            if (responseCommands.Commands[0].ResponseCommands.Count == 0)
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(responseCommands.Commands[0].ResponseCommands[0], MnetRecieveCommands.DriveModeSetRes); 
        }

        /// <summary>
        /// 設定温度のチェック
        /// Minを下回っていたら falseを返し、下回らなければ trueを返す
        /// Maxを上回っていたら falseを返し、上回らなければ trueを返す
        /// </summary>
        /// <param name="modeTemp">モード温度</param>
        /// <param name="targetICModel">ターゲットIC</param>
        /// <returns></returns>
        public bool CheckSetTempSetting(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // Only specs C to H are validated; A, B and any other spec return false without
            // touching modeTemp. On success the unused slots are overwritten with
            // InvalidModeTempValue, so the caller's array changes. On false the array is left as
            // it was, because every checker returns before its first write.
            switch (targetICModel.GetICOpeSpec())
            {
                case ICFunctionMonitorModel.ICOperationSpec.C_New_NoAuto_NoSetback:
                    return CheckSetTempSettingForIcC(modeTemp, targetICModel);
                case ICFunctionMonitorModel.ICOperationSpec.D_New_NoAuto_Setback:
                    return CheckSetTempSettingForIcD(modeTemp, targetICModel);
                case ICFunctionMonitorModel.ICOperationSpec.E_New_Auto1_NoSetback:
                    return CheckSetTempSettingForIcE(modeTemp, targetICModel);
                case ICFunctionMonitorModel.ICOperationSpec.F_New_Auto1_Setback:
                    return CheckSetTempSettingForIcF(modeTemp, targetICModel);
                case ICFunctionMonitorModel.ICOperationSpec.G_New_Auto2_NoSetback:
                    return CheckSetTempSettingForIcG(modeTemp, targetICModel);
                case ICFunctionMonitorModel.ICOperationSpec.H_New_Auto2_Setback:
                    return CheckSetTempSettingForIcH(modeTemp, targetICModel);
            }
            return false;
        }

        /// <summary>
        /// IcOperationSpec.C用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcC(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // 冷房温度チェック
            if (!CheckTemp1(modeTemp, targetICModel))
            {
                return false;
            }

            // Slot 0 (cool) is always checked, and CoolOnly units invalidate slot 1 (heat) instead
            // of checking it. Spec C has neither auto1 nor setback, so slots 2 to 4 are always
            // invalidated; {26, 20, 24, 28, 18} within range ends as {26, 20, Invalid, Invalid,
            // Invalid}.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue; // 暖房：設定温度無効
            }

            else // 冷房専用ではない
            {
                if (!CheckTemp2(modeTemp, targetICModel))
                {
                    return false;
                }
            }
            modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue; // 自動1：設定温度無効
            modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除冷房：設定温度無効
            modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除暖房：設定温度無効
            return true;
        }

        /// <summary>
        /// IcOperationSpec.D用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcD(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // 冷房温度チェック
            if (!CheckTemp1(modeTemp, targetICModel))
            {
                return false;
            }

            // Spec D adds the setback pair. For units that can heat, slots 3 and 4 must pass their
            // ranges and the dead-band check in CheckTemp4and5, while CoolOnly units invalidate
            // heat and both setback slots. Slot 2 is always invalidated.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue; // 暖房：設定温度無効
                modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除冷房：設定温度無効
                modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除暖房：設定温度無効
            }
            else // 冷房専用ではない
            {
                if (!CheckTemp2(modeTemp, targetICModel))
                {
                    return false;
                }
                if (!CheckTemp4and5(modeTemp, targetICModel))
                {
                    return false;
                }
            }
            modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue; // 自動1：設定温度無効
            return true;
        }

        /// <summary>
        /// IcOperationSpec.E用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcE(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // 冷房温度チェック
            if (!CheckTemp1(modeTemp, targetICModel))
            {
                return false;
            }

            // Spec E has auto1 but no setback. Units that can heat must pass the heat and auto
            // ranges, CoolOnly units invalidate slots 1 and 2, and slots 3 and 4 are always
            // invalidated.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue; // 暖房：設定温度無効
                modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue; // 自動1：設定温度無効
            }
            else // 冷房専用ではない
            {
                if (!CheckTemp2(modeTemp, targetICModel))
                {
                    return false;
                }

                if (!CheckTemp3(modeTemp, targetICModel))
                {
                    return false;
                }
            }
            modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除冷房：設定温度無効
            modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除暖房：設定温度無効

            return true;
        }

        /// <summary>
        /// IcOperationSpec.F用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcF(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            
            // 冷房温度チェック
            if (!CheckTemp1(modeTemp, targetICModel))
            {
                return false;
            }

            // Spec F uses all five slots for units that can heat, so nothing is invalidated on
            // that path. A CoolOnly unit keeps only slot 0.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue; // 暖房：設定温度無効
                modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue; // 自動1：設定温度無効
                modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除冷房：設定温度無効
                modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue; // 設定解除暖房：設定温度無効
            }
            else // 冷房専用ではない
            {
                if (!CheckTemp2(modeTemp, targetICModel))
                {
                    return false;
                }

                if (!CheckTemp3(modeTemp, targetICModel))
                {
                    return false;
                }
                if (!CheckTemp4and5(modeTemp, targetICModel))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// IcOperationSpec.G用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcG(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // Under G, CheckTemp3and2 checks cool and heat (slots 0 and 1) and their dead band.
            // Slot 2 is invalidated on both paths, and slots 3 and 4 always are, as G has no
            // setback.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                // 冷房のみの場合は1つめの設定温度のみ
                if (!CheckTemp1(modeTemp, targetICModel))
                {
                    return false;
                }
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue;
                modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue;
            }
            else // 冷房専用ではない
            {
                if (!CheckTemp3and2(modeTemp, targetICModel))
                {
                    return false;
                }
                modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue;
            }
            modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue;
            modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue;

            return true;
        }

        /// <summary>
        /// IcOperationSpec.H用 設定温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckSetTempSettingForIcH(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // H adds the setback pair to G's cool/heat check. A CoolOnly unit keeps only slot 0,
            // and slot 2 is invalidated on every successful path.
            if (targetICModel.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                // 冷房のみの場合は1つめの設定温度のみ
                if (!CheckTemp1(modeTemp, targetICModel))
                {
                    return false;
                }
                modeTemp[1] = DriveOperationDisplayModel.InvalidModeTempValue;
                modeTemp[3] = DriveOperationDisplayModel.InvalidModeTempValue;
                modeTemp[4] = DriveOperationDisplayModel.InvalidModeTempValue;
            }
            else // 冷房専用ではない
            {
                if (!CheckTemp3and2(modeTemp, targetICModel))
                {
                    return false;
                }

                if (!CheckTemp4and5(modeTemp, targetICModel))
                {
                    return false;
                }
            }
            modeTemp[2] = DriveOperationDisplayModel.InvalidModeTempValue;

            return true;
        }

        /// <summary>
        /// 冷房温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp1(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // Both bounds are inclusive: with a cool range of 19 to 30, 19 and 30 pass while 18.5
            // and 30.5 fail. The range comes from GetIcFunctionForTempRange, or is 0 to 99 when it
            // could not be read.
            if (modeTemp[0] < targetICModel.CoolTempMinValue)
            {
                return false;
            }
            if (modeTemp[0] > targetICModel.CoolTempMaxValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 暖房温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp2(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // The same inclusive check, for slot 1 against the heat range.
            if (modeTemp[1] < targetICModel.HeatTempMinValue)
            {
                return false;
            }
            if (modeTemp[1] > targetICModel.HeatTempMaxValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 自動温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp3(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // Checks slot 2 against the auto range. Only specs E and F call this.
            if (modeTemp[2] < targetICModel.AutoTempMinValue)
            {
                return false;
            }
            if (modeTemp[2] > targetICModel.AutoTempMaxValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定解除冷房温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp4(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // The setback cool temperature in slot 3 is held to the ordinary cool range rather
            // than a range of its own.
            if (modeTemp[3] < targetICModel.CoolTempMinValue)
            {
                return false;
            }
            if (modeTemp[3] > targetICModel.CoolTempMaxValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定解除暖房温度チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp5(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // Likewise, slot 4 is held to the heat range.
            if (modeTemp[4] < targetICModel.HeatTempMinValue)
            {
                return false;
            }
            if (modeTemp[4] > targetICModel.HeatTempMaxValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定解除冷暖温度の共通チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp4and5(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // 設定解除冷房温度
            if (!CheckTemp4(modeTemp, targetICModel))
            {
                return false;
            }

            // 設定解除暖房温度
            if (!CheckTemp5(modeTemp, targetICModel))
            {
                return false;
            }

            // 不感帯制御(可)、設定解除温度制御(可)
            if (targetICModel.CanDeadBandControl && targetICModel.CanSetbackDeadBand)
            {
                // 不感帯チェック
                double deadBandCalc = IsCelsiusMode() ? (modeTemp[3] - modeTemp[4]) : SearchFTempMethod.SearchFTemp(modeTemp[3], 1) - SearchFTempMethod.SearchFTemp(modeTemp[4], 1);
                // The setback cool temperature must exceed the setback heat temperature by at
                // least the dead band. In Celsius, 28 and 25 with a dead band of 2 give 3 and
                // pass, while 26 and 25 give 1 and fail. Otherwise both temperatures go through
                // SearchFTempMethod.SearchFTemp with argument 1, and the difference is compared
                // with twice DeadBandValue.
                double deadBand = IsCelsiusMode() ? targetICModel.DeadBandValue : targetICModel.DeadBandValue*2;
                // A difference exactly equal to the dead band passes. A heat temperature above the
                // cool one always fails, because the difference is negative and the dead band is
                // at least 1.5 whenever the check runs.
                if (deadBandCalc < deadBand)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 冷暖と自動温度の共通チェック
        /// </summary>
        /// <param name="modeTemp"></param>
        /// <param name="targetICModel"></param>
        /// <returns></returns>
        private bool CheckTemp3and2(double[] modeTemp, ICFunctionMonitorModel targetICModel)
        {
            // 冷房温度
            if (!CheckTemp1(modeTemp, targetICModel))
            {
                return false;
            }

            // 暖房温度
            if (!CheckTemp2(modeTemp, targetICModel))
            {
                return false;
            }

            // 不感帯制御(可)、自動2(可)
            if (targetICModel.CanDeadBandControl && targetICModel.CanAuto2DeadBand)
            {
                // 不感帯チェック
                double deadBandCalc = IsCelsiusMode() ? (modeTemp[0] - modeTemp[1]) : SearchFTempMethod.SearchFTemp(modeTemp[0], 1) - SearchFTempMethod.SearchFTemp(modeTemp[1], 1);
                // Cool in slot 0 must be at least the dead band above heat in slot 1: 24 and 22
                // with a band of 1.5 pass, while 23 and 22 fail. The check runs only when
                // CanDeadBandControl and CanAuto2DeadBand are both set, which
                // CheckIcFunctionForRelease allows for specs G and H.
                double deadBand = IsCelsiusMode() ? targetICModel.DeadBandValue : targetICModel.DeadBandValue * 2;
                if (deadBandCalc < deadBand)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 設定温度の更新
        /// </summary>
        [Obsolete("SendTempSetting2()を使用してください。")]
        public void SendTempSetting(int adr, double temp)
        {
            // Marked obsolete in favour of SendTempSetting2. The text is the temperature times
            // ten, rounded, followed by "+", and the reply is not examined.
            StringBuilder commandBuilder = new StringBuilder();
            
            // Math.Round with no mode rounds halves to even, and only the last four characters are
            // kept. For example, 22.5 gives "225+", and 1234.5 gives 12345, cut to "2345+".
            int num2 = (int)Math.Round((temp * 10), 0);
            commandBuilder.Append(Strings.Right(num2.ToString(CultureInfo.CurrentCulture.NumberFormat), 4));
            commandBuilder.Append("+");

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetTempSetting(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);
        }

        /// <summary>
        /// 設定温度の更新
        /// </summary>
        public MnetCommandAnalyzerResult SendTempSetting2(int adr, double temp)
        {
            var commandBuilder = new StringBuilder();

            // Same encoding as the obsolete overload, but terminated with "&", so 26.0 is sent as
            // "260&".
            var value = (int)Math.Round((temp * 10), 0);
            commandBuilder.Append(Strings.Right(value.ToString(CultureInfo.CurrentCulture.NumberFormat), 4));
            commandBuilder.Append("&");

            var commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetTempSetting(adr, commandBuilder.ToString()));

            // The reply of a single Polling call goes to the analyzer even when empty, so
            // AnalizeSetCommandRes alone decides how a missing answer against SetTempSetRes is
            // reported.
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(MtNetPack.MonManager.Polling(commands.Commands[0].RequestCommand, adr), MnetRecieveCommands.SetTempSetRes);
        }

        /// <summary>
        /// モード温度の更新
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="modeTemp">モード温度(5種)</param>
        /// <returns></returns>
        public bool SendTempSetting(int adr, double[] modeTemp)
        {
            bool retval = false;

            StringBuilder commandBuilder = new StringBuilder();
            // The text is a leading "0", then for each of the five slots either the rounded
            // temperature times ten (last four characters, unpadded) or "-" for
            // InvalidModeTempValue. {26, 22, Invalid, Invalid, Invalid} gives "0260220---".
            // modeTemp needs at least five elements.
            commandBuilder.Append("0");
            for (int i = 0; i < 5; i++)
            {
                // The exact equality test works because CheckSetTempSetting writes this same
                // constant into unused slots.
                if (modeTemp[i] != DriveOperationDisplayModel.InvalidModeTempValue)
                {
                    int num2 = (int)Math.Round((modeTemp[i] * 10), 0);
                    commandBuilder.Append(Microsoft.VisualBasic.Strings.Right(num2.ToString(CultureInfo.CurrentCulture.NumberFormat), 4));
                }
                else
                {
                    commandBuilder.Append("-");
                }
            }

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetModeTempSetting(adr, commandBuilder.ToString()));
            CommandSet rxPack = MtNetPack.MonManager.MultiPolling(commands);

            // Without a reply, retval stays false. Otherwise SetModeTempSettingRes decides the
            // result.
            if (rxPack[0].ResponseCommands.Count > 0)
            {
                retval = MnetCommandsAnalyzer.SetModeTempSettingRes(rxPack[0].ResponseCommands[0]);
            }
            return retval;
        }

        /// <summary>
        /// DOASユニットモード温度の更新
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="doasMode">DOASユニットモード</param>
        /// <param name="modeTemp">モード温度(5種)</param>
        /// <returns></returns>
        public bool SendDOASTempSetting(int adr, DriveOperationDisplayModel.DOASMode doasMode, double[] modeTemp)
        {
            // A mode other than AUTO or MANUAL, including None, leaves the facility command at 0.
            // The two values match those GetDOASTemp decodes.
            int facilityCommand = 0;  // 施設機器指令

            switch (doasMode)
            {
                case DriveOperationDisplayModel.DOASMode.AUTO:
                    facilityCommand = 0x42;  // 自動モード
                    break;
                case DriveOperationDisplayModel.DOASMode.MANUAL:
                    facilityCommand = 0x02;  // 手動モード
                    break;
            }

            //DOASユニット 温度（SV、ソフト値）設定要求
            string strTx = MnetCommandsGenerator.SetModeTempSetting(adr, facilityCommand, modeTemp).RequestCommand;
            // This SetModeTempSetting overload takes the facility command and the array itself, so
            // the generator formats modeTemp rather than this method.
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);

            if (string.IsNullOrEmpty(strRx))
            {
                return false;
            }
            return MnetCommandsAnalyzer.SetModeTempSettingRes(strRx);
        }

        /// <summary>
        /// 風量の更新
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="fan">風量</param>
        /// <returns>アーカイブコマンド処理結果</returns>
        public MnetCommandAnalyzerResult SendFan(int adr, int fan)
        {
            CommandSet commands = new CommandSet();
            // The fan value is sent as plain decimal text with no mapping. The reply, empty or
            // not, goes straight to AnalizeSetCommandRes against FanSetRes.
            commands.Add(MnetCommandsGenerator.SetFan(adr, fan.ToString(CultureInfo.CurrentCulture.NumberFormat)));
            var strRx = MtNetPack.MonManager.Polling(commands.Commands[0].RequestCommand, adr);
            return MnetCommandsAnalyzer.AnalizeSetCommandRes(strRx, MnetRecieveCommands.FanSetRes);
        }

        /// <summary>
        /// 風量の更新
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="operationMode"></param>
        /// <param name="windVelocity"></param>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        public void SendFanSetting(int adr, DriveOperationDisplayModel.ICDriveOperationMode operationMode, ICFunctionMonitorModel.ICFunctionWindVelocityType windVelocity, DriveOperationDisplayModel.Fan fan, bool hasAutoMode = false)
        {
            StringBuilder commandBuilder = new StringBuilder();
            // Individual units use the table for their wind velocity type. Any other operation
            // mode uses the four-step table without Auto, so Auto, Lowest and Highest produce no
            // command there.
            if (operationMode == DriveOperationDisplayModel.ICDriveOperationMode.Individual)
            {
                commandBuilder.Append(GetSendFanCommand(windVelocity, fan, hasAutoMode));
            }
            else
            {
                commandBuilder.Append(SendFanStep4(fan));
            }

            // An empty command means the fan value has no code for this type, for example Middle
            // on a Step2 unit or Auto when hasAutoMode is false. Nothing is sent in that case.
            if (commandBuilder.ToString() == "")
            {
                return;
            }

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetFan(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);
        }

        /// <summary>
        /// 風量段数に応じたファン速度操作コマンドを取得する
        /// </summary>
        /// <param name="windVelocity"></param>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string GetSendFanCommand(ICFunctionMonitorModel.ICFunctionWindVelocityType windVelocity, DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // MB and FCU use the single-argument tables, which send "D" for Low where the others
            // send "E" and allow Auto regardless of hasAutoMode. None and unknown types give an
            // empty command.
            switch (windVelocity)
            {
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step2:
                    return SendFanStep2(fan, hasAutoMode);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step3:
                    return SendFanStep3(fan, hasAutoMode);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.Step4:
                    return SendFanStep4(fan, hasAutoMode);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.MB:  // ベリ換気
                    return SendFanStep2(fan);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.FCU:  // FCU
                    return SendFanStep3(fan);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step2:
                    return SendFanVentilationUnitStep2(fan, hasAutoMode);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step3:
                    return SendFanVentilationUnitStep3(fan, hasAutoMode);
                case ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step4:
                    return SendFanVentilationUnitStep4(fan, hasAutoMode);
                default:
                    return "";
            }
        }

        /// <summary>
        /// ファン速度操作送信（Step2）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanStep2(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Only High, Low and Auto have codes, and Auto needs hasAutoMode. Any other value,
            // such as Middle, gives an empty command.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";  // "1速
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";  // "自動
                default:
                    return "";  // "中"は機能外なので空を返す(送信できない）
            }
        }

        /// <summary>
        /// ファン速度操作送信（Step3）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanStep3(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Three speeds plus Auto. The codes "7", "C" and "E" are shared with the four-step
            // table, which adds "D" for MiddleLow.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.Middle:
                    return "C";  // "3速
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";  // "1速
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";  // "自動
                default:
                    return "";
            }
        }

        /// <summary>
        /// ファン速度操作送信（Step4）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanStep4(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Four speeds plus Auto. GetFanCommonly's Step4 decoder reports the same four speeds.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.MiddleHigh:
                    return "C";  // "3速
                case DriveOperationDisplayModel.Fan.MiddleLow:
                    return "D";  // "2速
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";  // "1速
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";  // "自動
                default:
                    return "";
            }
        }

        /// <summary>
        /// 換気扇 パルス速度操作送信（Step 2）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanVentilationUnitStep2(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Same codes as SendFanStep2 with hasAutoMode.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 換気扇 パルス速度操作送信（Step 3）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanVentilationUnitStep3(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Adds Lowest as "0" to the two-step ventilation table. Middle and Highest have no
            // code and give an empty command.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";
                case DriveOperationDisplayModel.Fan.Lowest:
                    return "0";
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 換気扇 パルス速度操作送信（Step 4）
        /// </summary>
        /// <param name="fan"></param>
        /// <param name="hasAutoMode"></param>
        /// <returns></returns>
        private static string SendFanVentilationUnitStep4(DriveOperationDisplayModel.Fan fan, bool hasAutoMode)
        {
            // Highest is sent as "^". The cases cover the five values
            // ToFanFromVentilationUnitStep4 can report, plus Auto.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.Highest:
                    return "^";
                case DriveOperationDisplayModel.Fan.High:
                    return "7";
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";
                case DriveOperationDisplayModel.Fan.Lowest:
                    return "0";
                case DriveOperationDisplayModel.Fan.Auto:
                    if (hasAutoMode == false)
                    {
                        return "";
                    }
                    return ";";
                default:
                    return "";
            }
        }

        /// <summary>
        /// ファン速度操作送信（Step2）
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        private static string SendFanStep2(DriveOperationDisplayModel.Fan fan)
        {
            // Used for MB units: Low is "D" here rather than "E", and Auto is always allowed.
            switch(fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.Low:
                    return "D";  // "1速
                case DriveOperationDisplayModel.Fan.Auto:
                    return ";";  // "自動
                default:
                    return "";
            }
        } 

        /// <summary>
        /// ファン速度操作送信（Step3）
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        private static string SendFanStep3(DriveOperationDisplayModel.Fan fan)
        {
            // Used for FCU units: Middle is "C", Low is "D", and Auto is always allowed.
            switch(fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.Middle:
                    return "C";  // "3速
                case DriveOperationDisplayModel.Fan.Low:
                    return "D";  // "1速
                case DriveOperationDisplayModel.Fan.Auto:
                    return ";";  // "自動
                default:
                    return "";
            }
        }

        /// <summary>
        /// ファン速度操作送信（Step4）
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        private static string SendFanStep4(DriveOperationDisplayModel.Fan fan)
        {
            // Used by SendFanSetting for non-individual units. There is no Auto branch, so Auto
            // falls through to the empty command and is not sent.
            switch (fan)
            {
                case DriveOperationDisplayModel.Fan.High:
                    return "7";  // "3速
                case DriveOperationDisplayModel.Fan.MiddleHigh:
                    return "C";  // "3速
                case DriveOperationDisplayModel.Fan.MiddleLow:
                    return "D";  // "2速
                case DriveOperationDisplayModel.Fan.Low:
                    return "E";  // "1速
                default:
                    return "";
            }
        }

        /// <summary>
        /// ダンパ状態の更新
        /// </summary>
        public void SendDamperSetting(int adr, DriveOperationDisplayModel.Damper damper)
        {
            // Lossnay, ByPass and Auto map to "0", "1" and "2". None or other values return
            // without sending, and the reply is not checked.
            StringBuilder commandBuilder = new StringBuilder();
            switch (damper)
            {
                case DriveOperationDisplayModel.Damper.Lossnay:
                    commandBuilder.Append("0");
                    break;

                case DriveOperationDisplayModel.Damper.ByPass:
                    commandBuilder.Append("1");
                    break;

                case DriveOperationDisplayModel.Damper.Auto:
                    commandBuilder.Append("2");
                    break;
                default:
                    return;
            }

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetDamper(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);
        }

        /// <summary>
        /// 加湿器状態の更新
        /// </summary>
        public void SendHumidifierSetting(int adr, DriveOperationDisplayModel.Humidifier humid)
        {
            // Stop, Operation and Auto map to "0", "1" and "A". Other values return without
            // sending, and the reply is not checked.
            StringBuilder commandBuilder = new StringBuilder();
            switch (humid)
            {
                case DriveOperationDisplayModel.Humidifier.Stop:
                    commandBuilder.Append("0");
                    break;

                case DriveOperationDisplayModel.Humidifier.Operation:
                    commandBuilder.Append("1");
                    break;

                case DriveOperationDisplayModel.Humidifier.Auto:
                    commandBuilder.Append("A");
                    break;

                default:
                    return;
            }

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetHumidifier(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);
        }

        /// <summary>
        /// 開度制御設定の更新
        /// </summary>
        public void SendLevSetting(int adr, int valveNo, int levLevel, DriveOperationDisplayModel.LevFix levFix)
        {
            // The command starts with "0" and the valve number in hex: valve 1 gives "01" and
            // valve 10 gives "0A".
            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append(string.Format(CultureInfo.CurrentCulture, "0{0:X}", valveNo));

            // Conversion.Val parses "6" followed by the level's digits, so level 123 gives 6123,
            // which is 17EB in hex. FixRelease sets bit 0x8000 to give 97EB, while Fix clears that
            // bit and leaves 17EB. Only the last four hex digits are appended.
            int mylevcode = int.Parse(Microsoft.VisualBasic.Conversion.Val("6" + levLevel.ToString(CultureInfo.CurrentCulture)).ToString(CultureInfo.CurrentCulture));
            switch (levFix)
            {
                case DriveOperationDisplayModel.LevFix.Fix:
                    mylevcode = mylevcode & ~0x8000;
                    break;
                case DriveOperationDisplayModel.LevFix.FixRelease:
                    mylevcode = mylevcode | 0x8000;
                    break;
                // Any other LevFix value returns before anything is sent or recorded.
                default:
                    return;
            }                        

            commandBuilder.Append(Microsoft.VisualBasic.Strings.Right(mylevcode.ToString("X"), 4));

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetICLev(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);

            // The record is updated whether or not the unit replied, because the MultiPolling
            // result is not examined. valveNo must be 1 or 2, since levFixedUnits has two entries;
            // any other number throws IndexOutOfRangeException after the command has been sent.
            if (levFix == DriveOperationDisplayModel.LevFix.Fix)
            {
                levFixedUnits[valveNo - 1][adr] = levLevel;
            }
            else
            {
                levFixedUnits[valveNo - 1].Remove(adr);
            }
        }

        /// <summary>
        /// 冷媒制御バルブ開度制御設定の更新
        /// </summary>
        public bool SendValveOpenSetting(int adr, int valveLevel, DriveOperationDisplayModel.LevFix valveFix)
        {
            // Anything other than Fix, including None, is sent as Release.
            var valveMode = valveFix == DriveOperationDisplayModel.LevFix.Fix 
                ? eValveFixRelease.Fix 
                : eValveFixRelease.Release;
            string rxString = MtNetPack.MonManager.Polling(
                MnetCommandsGenerator.ValveOpenSetReq(
                adr, 
                valveLevel, 
                valveMode).RequestCommand, 
                adr);

            // An empty reply returns false and leaves the record unchanged. A valve whose release
            // got no answer therefore stays listed, and the next UnlockAll tries it again.
            if (string.IsNullOrEmpty(rxString))
            {
                return false;
            }
            // valveMode は送信値なので結果の確認は不要

            if (valveFix == DriveOperationDisplayModel.LevFix.Fix)
            {
                // Only addresses that replied are recorded as fixed. The indexer overwrites any
                // earlier level for the same address.
                valvOpenFixedUnits[0][adr] = valveLevel;
            }
            else
            {
                valvOpenFixedUnits[0].Remove(adr);
            }
            return true;
        }

        /// <summary>
        /// 全LEVと冷媒制御バルブ開度制御設定の解除
        /// </summary>
        public void UnlockAll()
        {
            // LEV valves are released first, then refrigerant valves. Neither step reports
            // failures to the caller.
            UnlockAllLev();
            UnlockAllValveOpen();
        }

        private void UnlockAllLev()
        {
            // i carries the valve number (1 for levFixedUnits[0], 2 for levFixedUnits[1]), because
            // the dictionaries are keyed only by address.
            int i = 1;
            foreach (Dictionary<int, int> d in levFixedUnits)
            {
                foreach (KeyValuePair<int, int> p in d)
                {
                    int adr = p.Key;
                    int lev = p.Value;

                    StringBuilder commandBuilder = new StringBuilder();
                    // This command carries the valve number in hex, followed by the hex code.
                    // It follows the format used in SendLevSetting.
                    commandBuilder.Append(String.Format(CultureInfo.CurrentCulture, "0{0:X}", i));
                    // Rebuilds the code SendLevSetting sends for FixRelease: "6" plus the last
                    // four characters of the stored level, with bit 0x8000 set. A stored level of
                    // 123 is sent as 97EB after the "01" or "02" valve prefix.
                    int mylevcode = int.Parse(Microsoft.VisualBasic.Conversion.Val("6" + Microsoft.VisualBasic.Strings.Right(lev.ToString(), 4)).ToString(CultureInfo.CurrentCulture));
                    mylevcode |= 0x8000;
                    commandBuilder.Append(Microsoft.VisualBasic.Strings.Right(mylevcode.ToString("X"), 4));

                    CommandSet commands = new CommandSet();
                    commands.Add(MnetCommandsGenerator.SetICLev(adr, commandBuilder.ToString()));
                    // Replies are not checked, and each entry is sent once whatever the outcome.
                    MtNetPack.MonManager.MultiPolling(commands);
                }
                i++;
            }

            // All LEV records are cleared after the loops, including units that did not answer.
            // Clearing inside the foreach over the same dictionary would break its enumeration.
            foreach (Dictionary<int, int> d in levFixedUnits)
            {
                d.Clear();
            }
        }

        private void UnlockAllValveOpen()
        {
            foreach (Dictionary<int, int> d in valvOpenFixedUnits)
            {
                // A copy is enumerated because SendValveOpenSetting removes the entry from this
                // dictionary on success. Changing a Dictionary while enumerating it throws
                // InvalidOperationException.
                foreach (KeyValuePair<int, int> p in new Dictionary<int, int>(d))
                {
                    this.SendValveOpenSetting(p.Key, p.Value, DriveOperationDisplayModel.LevFix.FixRelease);
                }
            }
        }

        /// <summary>
        /// DOASユニットインターロック状態の更新
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="doasInterlock">DOASユニットインターロック状態</param>
        /// <returns></returns>
        public bool SendDOASInterlockSetting(int adr, DriveOperationDisplayModel.DOASInterlock doasInterlock)
        {
            // Anything other than ON, including None, is sent as 0, which GetDOASInterlock reads
            // back as OFF.
            int doasInterlockCommand = doasInterlock == DriveOperationDisplayModel.DOASInterlock.ON ? 1 : 0;
            string strTx = MnetCommandsGenerator.DOASInterlockControlSetReq(adr, doasInterlockCommand).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);

            if (string.IsNullOrEmpty(strRx))
            {
                return false;
            }
            return MnetCommandsAnalyzer.DOASInterlockControlSetRes(strRx);
        }

        /// <summary>
        /// DOASユニット開度制御設定の更新
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="levLevel">機器レベル</param>
        /// <returns></returns>
        public bool SendDOASLevLevelSetting(int adr, int levLevel)
        {
            // The valve number is fixed at 1 for these units. The level is not recorded in
            // levFixedUnits, so UnlockAll does not release it.
            string strTx = MnetCommandsGenerator.DOASLevLevelSetReq(adr, 1, levLevel).RequestCommand;
            string strRx = MtNetPack.MonManager.Polling(strTx, adr);

            if (string.IsNullOrEmpty(strRx))
            {
                return false;
            }
            return MnetCommandsAnalyzer.IcLevControlRes(strRx);
        }

        /// <summary>
        /// A/H,FL/D,VD運転操作の実行
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="model">運転操作情報</param>
        /// <param name="delay">ディレー時間（分単位）</param>
        public void SendAcOparationfSettingForAhFlVd(int adr, DriveOperationDisplayModel model, int? delay)
        {
            StringBuilder commandBuilder = new StringBuilder();

            // The layout is "1", run state, delay, "0", mode letter, "r", temperature times ten,
            // then "r". Operation with no delay, Cool and 26 degrees gives "1100Hr260r".
            commandBuilder.Append("1");

            //ON/OFFステータス
            switch (model.OnOffStatus)
            {
                case DriveOperationDisplayModel.OnOff.Stop:  // "OFF"
                    commandBuilder.Append("0");
                    break;

                case DriveOperationDisplayModel.OnOff.Operation:  // "ON"
                    commandBuilder.Append("1");
                    break;

                case DriveOperationDisplayModel.OnOff.Test:  // "試験運転"
                    commandBuilder.Append("A");
                    break;
                // An unlisted run state returns without sending anything.
                default:
                    return;
            }

            //ディレー分
            if (model.OnOffStatus == DriveOperationDisplayModel.OnOff.Stop)
            {
                // Stop always sends a zero delay. Other states append the delay's decimal digits
                // unpadded, so a two-digit delay shifts every later field by one character.
                commandBuilder.Append("0");
            }
            else 
            {
                if (delay != null)
                {
                    commandBuilder.Append(delay.Value.ToString(CultureInfo.CurrentCulture.NumberFormat));
                }
                else
                {
                    commandBuilder.Append("0");
                }
            }


            //モード情報
            commandBuilder.Append("0");
            switch (model.ModeStatus)
            {
                case DriveOperationDisplayModel.Mode.Fan:  // "送風"
                    commandBuilder.Append("D");
                    break;

                case DriveOperationDisplayModel.Mode.Dry:  // "除湿"
                    commandBuilder.Append("E");
                    break;

                case DriveOperationDisplayModel.Mode.Cool:  // "冷房"
                    commandBuilder.Append("H");
                    break;

                case DriveOperationDisplayModel.Mode.Heat:  // "暖房"
                    commandBuilder.Append("G");
                    break;

                case DriveOperationDisplayModel.Mode.Auto:  // "自動"
                    commandBuilder.Append("I");
                    break;

                case DriveOperationDisplayModel.Mode.Ventilation:
                    commandBuilder.Append("F");
                    break;
                // Auto2, Setback and None return without sending. The letters match
                // SendModeSetting for the six modes both methods share.
                default:
                    return;
            }
            
            commandBuilder.Append("r");

            //設定温度
            int num = (int)Math.Round((double)model.SetTemp * 10, 0);
            // SetTemp is cast to double, multiplied by ten, rounded and cut to its last four
            // characters, as in SendTempSetting2.
            commandBuilder.Append(Microsoft.VisualBasic.Strings.Right(num.ToString(CultureInfo.CurrentCulture.NumberFormat), 4));
            commandBuilder.Append("r");

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetAcOperation(adr, commandBuilder.ToString()));
            // The reply is not checked, so the caller gets no indication of success.
            MtNetPack.MonManager.MultiPolling(commands);
            
        }

        /// <summary>
        /// 風量制御の設定を更新する。
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="vavWind"></param>
        /// <param name="mode"></param>
        public void SendVavControlSetting(int adr, int vavWind, DriveOperationDisplayModel.Mode mode)
        {
            StringBuilder commandBuilder = new StringBuilder();

            // The wind value's decimal digits come first and the mode letter last, so 3 with Cool
            // gives "3H". The letters are those of SendModeSetting.
            commandBuilder.Append(vavWind.ToString(CultureInfo.CurrentCulture.NumberFormat));

            //運転モード
            switch (mode)
            {
                case DriveOperationDisplayModel.Mode.Fan:  // "送風"
                    commandBuilder.Append("D");
                    break;

                case DriveOperationDisplayModel.Mode.Dry:  // "除湿"
                    commandBuilder.Append("E");
                    break;

                case DriveOperationDisplayModel.Mode.Cool:  // "冷房"
                    commandBuilder.Append("H");
                    break;

                case DriveOperationDisplayModel.Mode.Heat:  // "暖房"
                    commandBuilder.Append("G");
                    break;

                case DriveOperationDisplayModel.Mode.Auto:  // "自動"
                    commandBuilder.Append("I");
                    break;

                case DriveOperationDisplayModel.Mode.Ventilation:
                    commandBuilder.Append("F");
                    break;
                // Auto2, Setback and None send nothing.
                default:
                    return;
            }

            CommandSet commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.SetVavControl(adr, commandBuilder.ToString()));
            MtNetPack.MonManager.MultiPolling(commands);
        }

        #endregion

        /// <summary>
        /// 運転モードチェック
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="targetIcFunctionMonitor"></param>
        /// <returns></returns>
        public bool CheckModeSetting(ref DriveOperationDisplayModel.Mode mode, ICFunctionMonitorModel targetIcFunctionMonitor)
        {
            // Only Heat, Auto, Auto2 and Setback are checked, and every other mode passes
            // unchanged. mode is passed by ref because Auto and Auto2 can be swapped to the
            // variant the unit's spec supports.
            switch (mode)
            {
                case DriveOperationDisplayModel.Mode.Heat:  // "暖房"
                    return CheckModeSettingForHeatMode(targetIcFunctionMonitor);
                case DriveOperationDisplayModel.Mode.Auto:  // "自動"
                    return CheckModeSettingForAutoMode(ref mode, targetIcFunctionMonitor);
                case DriveOperationDisplayModel.Mode.Auto2:  // "自動2"
                    return CheckModeSettingForAuto2Mode(ref mode, targetIcFunctionMonitor);
                case DriveOperationDisplayModel.Mode.Setback:  // "設定解除"
                    return CheckModeSettingForSetbackMode(targetIcFunctionMonitor);
                default:
                    return true;
            }
        }

        /// <summary>
        /// "暖房" 運転モードチェック
        /// </summary>
        /// <param name="targetIcFunctionMonitor"></param>
        /// <returns></returns>
        private static bool CheckModeSettingForHeatMode(ICFunctionMonitorModel targetIcFunctionMonitor)
        {
            // CoolOnly units reject Heat; every other heat type accepts it regardless of spec.
            if (targetIcFunctionMonitor.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                return false;  // 暖房不可
            }
            return true;
        }

        /// <summary>
        /// "自動" 運転モードチェック
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="targetIcFunctionMonitor"></param>
        /// <returns></returns>
        private static bool CheckModeSettingForAutoMode(ref DriveOperationDisplayModel.Mode mode, ICFunctionMonitorModel targetIcFunctionMonitor)
        {
            // CoolOnly rejects Auto first, whatever the spec.
            if (targetIcFunctionMonitor.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                return false;  // 冷房専用には自動がないので対象外
            }

            // Specs without auto (A, C, D) reject it. G and H accept it but rewrite mode to Auto2,
            // so SendModeSetting sends "5" instead of "I". B, E, F and any unlisted spec keep
            // Auto.
            switch (targetIcFunctionMonitor.GetICOpeSpec())
            {
                case ICFunctionMonitorModel.ICOperationSpec.A_Old_NoAuto:  // (A)旧："自動なし（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.C_New_NoAuto_NoSetback:  // (C)新："自動なし（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.D_New_NoAuto_Setback:  // (D)新："自動なし（設定解除あり）対象外
                    return false;

                case ICFunctionMonitorModel.ICOperationSpec.G_New_Auto2_NoSetback:  // (G)新："自動2あり（セットバックなし）自動2
                case ICFunctionMonitorModel.ICOperationSpec.H_New_Auto2_Setback:  // (H)新："自動2あり（設定解除あり）自動2
                    mode = DriveOperationDisplayModel.Mode.Auto2;
                    return true;
                default:
                    return true;
            }
        }


        /// <summary>
        /// "自動2" 運転モードチェック
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="targetIcFunctionMonitor"></param>
        /// <returns></returns>
        private static bool CheckModeSettingForAuto2Mode(ref DriveOperationDisplayModel.Mode mode, ICFunctionMonitorModel targetIcFunctionMonitor)
        {
            if (targetIcFunctionMonitor.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                return false;  // 冷房専用には自動がないので対象外
            }

            // Mirrors the Auto check: A, C and D reject it, B, E and F rewrite Auto2 to Auto, and
            // G, H or any unlisted spec keep Auto2.
            switch (targetIcFunctionMonitor.GetICOpeSpec())
            {
                case ICFunctionMonitorModel.ICOperationSpec.A_Old_NoAuto:  // (A)旧："自動なし（セットバックなし）対象外2
                case ICFunctionMonitorModel.ICOperationSpec.C_New_NoAuto_NoSetback:  // (C)新："自動なし（セットバックなし）対象外2
                case ICFunctionMonitorModel.ICOperationSpec.D_New_NoAuto_Setback:  // (D)新："自動なし（設定解除あり）対象外2
                    return false;

                case ICFunctionMonitorModel.ICOperationSpec.B_Old_Auto1:  // (B)旧："自動1（セットバックなし）自動
                case ICFunctionMonitorModel.ICOperationSpec.E_New_Auto1_NoSetback:  // (E)新："自動1（セットバックなし）自動
                case ICFunctionMonitorModel.ICOperationSpec.F_New_Auto1_Setback:  // (F)新："自動1（設定解除あり）自動
                    mode = DriveOperationDisplayModel.Mode.Auto;
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// "設定解除" 運転モードチェック
        /// </summary>
        /// <param name="targetIcFunctionMonitor"></param>
        /// <returns></returns>
        private static bool CheckModeSettingForSetbackMode(ICFunctionMonitorModel targetIcFunctionMonitor)
        {
            if (targetIcFunctionMonitor.HeatType == ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly)
            {
                return false;  // 冷房専用には設定解除がないので対象外
            }
            
            // Setback is allowed only on D, F and H, plus any spec not listed here. A, B, C, E and
            // G reject it.
            switch (targetIcFunctionMonitor.GetICOpeSpec())
            {
                case ICFunctionMonitorModel.ICOperationSpec.A_Old_NoAuto:  // (A)旧："自動なし（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.B_Old_Auto1:  // (B)旧："自動1（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.C_New_NoAuto_NoSetback:  // (C)新："自動なし（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.E_New_Auto1_NoSetback:  // (E)新："自動1（セットバックなし）対象外
                case ICFunctionMonitorModel.ICOperationSpec.G_New_Auto2_NoSetback:  // (G)新："自動2あり（セットバックなし）対象外
                    return false;
                default:
                    return true;  // 他の制御は設定解除があるため制御可
            }
        }
        
        #region プロパティ

        /// <summary>
        /// ユニット情報を取得する
        /// </summary>
        /// <returns></returns>
        public UnitAttribute GetUnitInfoWithKobetsuSearch(int addr)
        {
            // addr must be a valid index into UnitAttributeInfo, because no range check is made
            // here.
            var unit = MtNetPack.UnitAttributeInfo[addr];

            // A UnitAttributeNONE placeholder or an unfinished search triggers CreateUnit, then
            // IndividualMonitor in Normal mode on the new entry. A unit whose search is already
            // complete is returned without either call.
            if (unit is UnitAttributeNONE || unit.IsSearchCompeleted == false)
            {
                MtNetPack.UnitInfoManager.CreateUnit(addr);
                MtNetPack.UnitAttributeInfo[addr].IndividualMonitor(IndividualMonitorMode.Normal);
                // After the individual monitor, an AttributeCode of 999 makes the method return
                // null. Any other code returns the new entry read back from the table.
                if (MtNetPack.UnitAttributeInfo[addr].AttributeCode != 999)
                {
                    unit = MtNetPack.UnitAttributeInfo[addr];
                }
                else
                {
                    unit = null;
                }
            }
            return unit;
        }

        /// <summary>
        /// 簡易アドレスサーチを利用して対象ユニットに（室外・室内・グループ用）を取得
        /// </summary>
        /// <param name="addr">アドレス（１オリジン）</param>
        /// <returns>取得が失敗した場合はNULL</returns>
        public UnitAttribute GetUnitInfoWithoutKobetsuSearch(int addr)
        {
            UnitAttribute unit = null;

            // Address 0, negative addresses and addresses at or past the table length return null
            // without any communication.
            if (addr > 0 && addr < MtNetPack.UnitAttributeInfo.Length)
            {
                unit = MtNetPack.UnitAttributeInfo[addr];

                // A UnitAttributeNONE placeholder is replaced by calling CreateUnit and reading
                // the table again. Unlike GetUnitInfoWithKobetsuSearch, no individual monitor is
                // run and no attribute code is checked.
                if (unit is UnitAttributeNONE)
                {
                    MtNetPack.UnitInfoManager.CreateUnit(addr);
                    unit = MtNetPack.UnitAttributeInfo[addr];
                }
            }

            return unit;
        }
        #endregion
    }
}
