/*
 * Parses reply strings received over the MNet link into typed results for dumper, soft
 * power-saving, VD contact, operation-prohibition, water-supply, air-conditioner, DOAS interlock,
 * time-set, metering-core, history and charge time-zone monitors. Most methods follow the same
 * path: reject a null or empty reply, upper-case it, split it with MnetCommand, and compare HD +
 * CM (or a prefix of the text) with the expected MnetRecieveCommands code. They then read OP
 * fields by 1-based index, or by fixed character offsets, and convert them with Conversion.Val or
 * int.TryParse. Out parameters are given defaults before any check, so callers get a defined value
 * even when false or an NG result comes back. None of these methods reads or writes shared fields;
 * the one private helper maps a channel number to the pair of reply codes that
 * MeasMcChCoreValueMonRes checks.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Globalization;
using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation.DriveOperationCe;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// MNext通信コマンド解析クラス
    /// </summary>
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        /// ｿﾌﾄ省エネ強制ON/OFF(ﾀﾞﾝﾊﾟ)ﾗｯﾁ監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="dumperOpe">結果の格納先</param>
        public static void DumperOpeMonRes(string rcvCommand, out int dumperOpe)
        {
            // Strings.Mid is 1-based, so this takes characters 5 and 6 of the raw reply, just
            // after the first four, prefixes them with Define.MTNET_CHAR and passes them to
            // Conversion.Val. The double it returns is turned into text and parsed again with
            // int.Parse to get the integer. No reply code is checked here and the text is not
            // upper-cased, unlike the other parsers in this file.
            int ret = int.Parse(Conversion.Val(Define.MTNET_CHAR + Strings.Mid(rcvCommand, 5, 2)).ToString());
            dumperOpe = ret;
        }


        /// <summary>
        /// ダンパー開閉状態応答
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="damper"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult DumperOpeMonRes(string rcvCommand, out eDamper damper)
        {
            // 初期値
            damper = eDamper.Lossnay;

            // 期待する応答か判定
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.DamperMonRes))
            {
                // Any reply other than the damper-monitor response is reported as no answer, and
                // damper keeps the Lossnay default assigned above.
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // コマンドのパース
            MnetCommand command = new MnetCommand(rcvCommand);
            try
            {
                // OP[1] is passed to ParseEnum with NumberStyles.AllowHexSpecifier. If anything
                // inside the try throws, damper is never reassigned, so it keeps Lossnay and the
                // caller gets NG_BadAnswer instead of an exception.
                damper = ParseEnum<eDamper>(command.OP[1], NumberStyles.AllowHexSpecifier);
            }
            catch (Exception)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// ｿﾌﾄ省ｴﾈ強制ON/OF値(0～99)ﾗｯﾁ監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="level">結果の格納先</param>
        /// <returns>結果</returns>
        public static bool SoftPowerSaveLevelMonRes(string rcvCmdStr, out int level)
        {
            // The result stays false and level stays 0 unless the reply code matches and OP[1]
            // holds a value from 0 to 99.
            bool state = false;
            level = 0;

            if (rcvCmdStr != null)
            {
                // 大文字に変換してから分解
                MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
                // HD and CM concatenated form the reply code. Only the soft power-save level reply
                // is accepted here.
                if ((command.HD + command.CM)==MnetRecieveCommands.SoftPowerSaveLevelMonRes)
                {
                    // An empty OP[1], or one equal to Define.MTNET_ST, is treated as having no
                    // value and leaves the result false.
                    if (command.OP[1] != "" && command.OP[1] != Define.MTNET_ST)
                    {
                        int work = (int)Conversion.Val((Define.MTNET_CHAR) + command.OP[1]);
                        // Values outside 0 to 99 are rejected. For example, a decoded 100 returns
                        // false with level still 0, while a decoded 42 sets level to 42 and
                        // returns true.
                        if (work >= 0 && work <= 99)
                        {
                            level = work;
                            state = true;
                        }
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// ｿﾌﾄ省ｴﾈ高低差取得／高低差自動ON/OFF設定監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <returns>高低差設定状態</returns>
        public static SoftPowerSaveSetting.HeightDiffType HeightDiffMonRes(string rcvCommand)
        {
            // A null reply maps to None instead of throwing.
            if (rcvCommand == null)
            {
                return SoftPowerSaveSetting.HeightDiffType.None;
            }

            string command = rcvCommand.ToUpper();
            // This is a prefix test on the whole upper-cased string, without splitting it through
            // MnetCommand. Characters 5 and 6 (1-based, via Strings.Mid) then pick the result:
            // Define.MTNET_LETE gives High and Define.MTNET_LETF gives Low.
            if (command.StartsWith(MnetRecieveCommands.HeightDiffMon))
            {
                switch (Strings.Mid(command, 5, 2))
                {
                    case Define.MTNET_LETE:
                        return SoftPowerSaveSetting.HeightDiffType.High;
                    case Define.MTNET_LETF:
                        return SoftPowerSaveSetting.HeightDiffType.Low;
                    default:
                        break;
                }
            }
            // Any other prefix or value in that position falls through to None.
            return SoftPowerSaveSetting.HeightDiffType.None;
        }

        /// <summary>
        /// ｿﾌﾄ省ｴﾈ有効/無効状態監視
        /// </summary>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別メソッドを使用すること")]
        public static SoftPowerSaveSetting.PowerSavingState PowerSavingStateMonRes(string rcvCommand)
        {
            // This wrapper keeps only ETControlState from the full parse. The advanced-control
            // state and OP2Value are dropped.
            SoftPowerSaveSettingModel unused;

            // ｿﾌﾄ省ｴﾈ有効無効応答のパース
            if (!PowerSavingStateMonRes(rcvCommand, out unused))
            {
                // A failed parse, from a null reply or a different reply code, maps to
                // PowerSavingState.None.
                return SoftPowerSaveSetting.PowerSavingState.None;
            }

            return unused.ETControlState;
        }

        /// <summary>
        /// ｿﾌﾄ省ｴﾈ有効無効応答のパース
        /// </summary>
        /// <param name="rcvCommand">応答コマンド</param>
        /// <param name="monitorValue">ｿﾌﾄ省ｴﾈ設定</param>
        /// <returns>正しく解析できたか</returns>
        public static bool PowerSavingStateMonRes(string rcvCommand, out SoftPowerSaveSettingModel monitorValue)
        {
            // パース成功フラグ
            var ret = false;

            // A new model is assigned before any check, so on false the caller gets a model with
            // default field values rather than null.
            monitorValue = new SoftPowerSaveSettingModel();

            if (rcvCommand != null)
            {
                // 大文字に変換してから分解
                MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
                if ((command.HD + command.CM) == MnetRecieveCommands.PowerSavingStateMon)
                {
                    // ｿﾌﾄ省ｴﾈOP1のパース
                    switch (command.OP[1])
                    {
                        // OP[1] decides ETControlState: Define.MTNET_LETE means Normal,
                        // Define.MTNET_LETF means Invalid, and any other value means None.
                        case Define.MTNET_LETE:
                            monitorValue.ETControlState = SoftPowerSaveSetting.PowerSavingState.Normal;
                            break;
                        case Define.MTNET_LETF:
                            monitorValue.ETControlState = SoftPowerSaveSetting.PowerSavingState.Invalid;
                            break;
                        default:
                            monitorValue.ETControlState = SoftPowerSaveSetting.PowerSavingState.None;
                            break;
                    }

                    // 高度運転空調機OP2のパース
                    var state = (byte)((int)Conversion.Val(string.Format(Define.MTNET_PA_PU, command.OP[2])) & 0xFF);
                    // OP[2] is formatted through Define.MTNET_PA_PU, converted with Conversion.Val
                    // and masked to one byte, and then only bit 1 (0x02) is tested. For example, a
                    // byte of 0x03 gives Invalid and 0x01 gives Normal. Because state & 0x02 can
                    // only be 0x00 or 0x02, the default branch is never taken.
                    switch (state & 0x02)
                    {
                        case 0x00:
                            monitorValue.AdvancedPowerSaveControlState = SoftPowerSaveSetting.PowerSavingState.Normal;
                            break;
                        case 0x02:
                            monitorValue.AdvancedPowerSaveControlState = SoftPowerSaveSetting.PowerSavingState.Invalid;
                            break;
                        default:
                            monitorValue.AdvancedPowerSaveControlState = SoftPowerSaveSetting.PowerSavingState.None;
                            break;
                    }
                    // The whole masked byte is stored, including the bits other than 0x02.
                    monitorValue.OP2Value = state;

                    // True only means the reply code matched. ETControlState can still be None
                    // when OP[1] is not recognised.
                    ret = true;
                }
                else
                {
                    ret = false;
                }

            }

            return ret;
        }

        /// <summary>
        /// VD入出力監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="function">監視するコマンドの機能</param>
        /// <param name="state">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool VdOperationMonRes(string rcvCmdStr, OldCdContact.FunctionCategory function, out OldVdInputOutputModel.ContactState state)
        {
            state = OldVdInputOutputModel.ContactState.None;

            // 機能に受信コマンドが対応するかチェック
            if (function != OldCdContact.FunctionCategory.Level &&
                function != OldCdContact.FunctionCategory.RunPulse &&
                function != OldCdContact.FunctionCategory.StopPulse)
            {
                // Only the Level, RunPulse and StopPulse categories are handled. Any other
                // category returns false before the reply is looked at, with state left at None.
                return false;
            }

            // Both null and empty replies return false before MnetCommand is built.
            if (rcvCmdStr == null || rcvCmdStr == "")
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.OperationMon)
            {
                // Level and RunPulse read Define.MTNET_LETE in OP[1] as OFF, while StopPulse reads
                // the same value as ON. Every other OP[1] gives the opposite state, so once the
                // reply code matches, state is never None.
                if (function == OldCdContact.FunctionCategory.Level || function == OldCdContact.FunctionCategory.RunPulse)
                {
                    if (command.OP[1] == Define.MTNET_LETE)
                    {
                        state = OldVdInputOutputModel.ContactState.OFF;
                    }
                    else
                    {
                        state = OldVdInputOutputModel.ContactState.ON;
                    }
                }
                else
                {
                    if (command.OP[1] == Define.MTNET_LETE)
                    {
                        state = OldVdInputOutputModel.ContactState.ON;
                    }
                    else
                    {
                        state = OldVdInputOutputModel.ContactState.OFF;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 内機運転禁止状態監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="chStatus">結果の格納先</param>
        /// <returns>結果</returns>
        public static bool OperationProhibitionMonReqRes(string rcvCommand, ref ProhibitionStatusModel[] chStatus)
        {
            // chStatus is supplied by the caller and its length sets how many OP fields are read:
            // element i - 1 takes OP[i]. Its entries are updated in place; the array is not
            // replaced.
            if (rcvCommand == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.OperationProhibitionMon)
            {
                for (int i = 1; i <= chStatus.Length; i++)
                {
                    // Only bit 0 of each decoded value counts. For example, a decoded 3 gives 1
                    // and marks Prohibition, and a decoded 2 gives 0 and marks Release.
                    int work = (int)Conversion.Val(Define.MTNET_CHAR + command.OP[i]) & 1;
                    if (work == 0x00)
                    {
                        chStatus[i - 1].Status = ProhibitionStatusModel.ProhibitionStatus.Release;
                    }
                    else
                    {
                        chStatus[i - 1].Status = ProhibitionStatusModel.ProhibitionStatus.Prohibition;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 給湯器系統運転返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="model">結果の格納先</param>
        /// <returns>結果</returns>
        public static bool WaterSupplySysOpeMonReqRes(string rcvCommand, out WaterSupplySysOperationModel model)
        {
            // model is created before any check, so a false result still leaves a non-null model
            // with OperationMode at its default.
            model = new WaterSupplySysOperationModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            // The + binds tighter than !=, so this compares the joined HD + CM with the expected
            // water-supply reply code.
            if (command.HD + command.CM != MnetRecieveCommands.WaterSupplySysOpeMonRes)
            {
                return false;
            }

            int work;
            // OP[1] is parsed as hex only when at least two OP entries exist. If the field is
            // missing or is not valid hex, OperationMode keeps its default, yet the method still
            // returns true below.
            if (command.OP.Count >= 2 && int.TryParse(command.OP[1], NumberStyles.HexNumber, null, out work))
            {
                // For example, OP[1] "01" parses to 1 and gives Operation, "00" gives Stop, and
                // "02" gives None.
                switch (work)
                {
                    case 0x00:
                        model.OperationMode = DriveOperationDisplayModel.OnOff.Stop;                // 運転/停止状態：0x00 停止
                        break;
                    case 0x01:
                        model.OperationMode = DriveOperationDisplayModel.OnOff.Operation;           // 運転/停止状態：0x01 運転中
                        break;
                    default:
                        model.OperationMode = DriveOperationDisplayModel.OnOff.None;                // 運転/停止状態：上記以外 無効データ
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// 空調機運転状態の監視返信コマンドの解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="runOperation">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool AirOperationStatusMonRes(string rcvCmdStr, out OldDCOnsiteAdjusetmentModel.RunOperationKind runOperation)
        {
            runOperation = OldDCOnsiteAdjusetmentModel.RunOperationKind.None;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.AirOperationStatusMon)
            {
                // OP[1] values Define.MTNET_LETE, Define.MTNET_LETF, Define.MTNET_08 and
                // Define.MTNET_09 map to Stop, Run, SetBackRun and TrialRun. Any other value
                // leaves None but still returns true, because only the reply code decides the
                // return value.
                switch (command.OP[1])
                {
                    case Define.MTNET_LETE:
                        runOperation = OldDCOnsiteAdjusetmentModel.RunOperationKind.Stop;
                        break;
                    case Define.MTNET_LETF:
                        runOperation = OldDCOnsiteAdjusetmentModel.RunOperationKind.Run;
                        break;
                    case Define.MTNET_08:
                        runOperation = OldDCOnsiteAdjusetmentModel.RunOperationKind.SetBackRun;
                        break;
                    case Define.MTNET_09:
                        runOperation = OldDCOnsiteAdjusetmentModel.RunOperationKind.TrialRun;
                        break;
                    default:
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// DOASインターロック制御ステータスの応答解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="interlock"></param>
        /// <returns></returns>
        public static bool DOASInterlockControlMonRes(string rcvCommand, out int interlock)
        {
            interlock = 0;

            // Unlike most parsers here, this reply is not upper-cased, and the reply code is
            // matched with StartsWith on MnetCommand.ToString() rather than by comparing HD + CM.
            if (string.IsNullOrEmpty(rcvCommand))
            {
                return false;
            }

            // コマンドのパース
            MnetCommand command = new MnetCommand(rcvCommand);

            // DOASインターロック制御ステータスかを判定
            if (!command.ToString().StartsWith(MnetRecieveCommands.DOASInterlockControlMonRes))
            {
                return false;
            }

            // 制御状態
            // OP1
            if (!int.TryParse(command.OP[1], NumberStyles.AllowHexSpecifier, null, out interlock))
            {
                // OP[1] is parsed as hex. On failure TryParse sets interlock to 0 before false is
                // returned.
                return false;
            }

            // 値が異常なら正常ではない
            if (interlock > 1)
            {
                // Only 0 and 1 count as valid. For example, OP[1] "02" leaves interlock at 2 in
                // the out parameter but returns false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 運転禁止状態の応答解析 
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="operationProhibitionStatus"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult OperationProhibitionMonRes(string rcvCommand, out OperationProhibitionStatusModel operationProhibitionStatus)
        {
            operationProhibitionStatus = new OperationProhibitionStatusModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                // Both an empty reply and a reply with a different prefix report NG_NoAnswer. No
                // bad-answer result is produced by this method.
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // コマンドのパース
            MnetCommand command = new MnetCommand(rcvCommand);

            // 運転禁止状態かを判定
            if (!command.ToString().StartsWith(MnetRecieveCommands.OperationProhibitionMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // OP[3]
            operationProhibitionStatus.OnOffOperationProhibitionStatus = command.OP.GetBit(3, 0) == 1;
            // Six positions of OP field 3 are read through GetBit and compared with 1. Positions
            // 0, 1, 2, 5, 6 and 7 set the on/off, mode, set-temperature, timer, wind-velocity and
            // wind-direction flags. Positions 3 and 4 are not read.
            operationProhibitionStatus.ModeOperationProhibitionStatus = command.OP.GetBit(3, 1) == 1;
            operationProhibitionStatus.SetTempOperationProhibitionStatus = command.OP.GetBit(3, 2) == 1;
            operationProhibitionStatus.TimerOperationProhibitionStatus = command.OP.GetBit(3, 5) == 1;
            operationProhibitionStatus.WindVelocityOperationProhibitionStatus = command.OP.GetBit(3, 6) == 1;
            operationProhibitionStatus.WindDirectionOperationProhibitionStatus = command.OP.GetBit(3, 7) == 1;

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 時刻設定応答の解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <returns></returns>
        public static bool DateTimeSetRes(string rcvCommand)
        {
            // 受信コマンド無しは集配信NGとする
            if (rcvCommand == null)
            {
                return false;
            }

            // 大文字に変換
            string command = rcvCommand.ToUpper();

            // This is a prefix test for the DateTimeSet code followed directly by
            // Define.MTNET_LETE, so any characters after that are ignored. The IsNullOrEmpty part
            // can only catch an empty string, because null was rejected above.
            if (string.IsNullOrEmpty(command)
                || !command.StartsWith(MnetRecieveCommands.DateTimeSet + Define.MTNET_LETE))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 計測メータコア属性設定監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="pulseSettings">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool MeasMcAttrSettingMonRes(string rcvCmdStr, out Dictionary<int, PulseSettingModel> pulseSettings)
        {
            // Four default PulseSettingModel entries are created before any check, so the
            // dictionary always holds keys 1 to 4, even when false is returned.
            pulseSettings = new Dictionary<int, PulseSettingModel>();
            for (int i = 1; i <= 4; i++)
            {
                pulseSettings[i] = new PulseSettingModel();
            }

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.MeasMcAttrSettingMon)
            {
                for (int core = 1; core <= 4; core++)
                {
                    // Each core takes three OP fields in a row, starting at (core - 1) * 3 + 1:
                    // core 1 uses OP[1] to OP[3], core 2 OP[4] to OP[6], and core 4 OP[10] to
                    // OP[12]. The first field picks the unit and the next two together form the
                    // weight.
                    int CoreInfoNo = ((core - 1) * 3) + 1;

                    // コア設定 状態出力単位
                    switch (command.OP[CoreInfoNo])
                    {
                        // Define.MTNET_10, Define.MTNET_20, Define.MTNET_21 and Define.MTNET_22
                        // map to Nothing, kWh, m3 and MJ. Any other code gives None.
                        case Define.MTNET_10:
                            pulseSettings[core].Units = PulseUnitCode.Nothing;
                            break;
                        case Define.MTNET_20:
                            pulseSettings[core].Units = PulseUnitCode.kWh;
                            break;
                        case Define.MTNET_21:
                            pulseSettings[core].Units = PulseUnitCode.m3;
                            break;
                        case Define.MTNET_22:
                            pulseSettings[core].Units = PulseUnitCode.MJ;
                            break;
                        default:
                            pulseSettings[core].Units = PulseUnitCode.None;
                            break;
                    }

                    // OPコア設定データ③とOPコア設定データ④を','を除いて一つのデータにする。
                    // これは、，が入っていると変換できないので取り除くため。
                    string work = command.OP[CoreInfoNo + 1] + command.OP[CoreInfoNo + 2];

                    // コア設定 状態出力単位あたりのVA[kWh]重み(データ）
                    double tmpValue = ((int)Conversion.Val(string.Format(Define.MTNET_PA_PU, work))) & 0x7FFF;
                    // The two joined fields are converted through Define.MTNET_PA_PU and masked
                    // with 0x7FFF, which keeps the low 15 bits, and the result is divided by 100.
                    // For example, a raw 12345 becomes a weight of 123.45.
                    pulseSettings[core].Weight = tmpValue / 100.0;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 計測メータ履歴周期設定監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="historyIntervalCode">結果の格納先</param>
        /// <returns>結果</returns>
        public static bool MeasMcHistoryIntervalSettingMonRes(string rcvCmdStr, out HistoryIntervalCode historyIntervalCode)
        {
            historyIntervalCode = HistoryIntervalCode.None;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.MeasMcHistoryIntervalSettingMon)
            {
                switch (command.OP[1])
                {
                    // In OP[1], Define.MTNET_LETE means no history, and Define.MTNET_OE,
                    // Define.MTNET_OF and Define.MTNET_OG mean 10, 15 and 30 minutes. Unknown
                    // codes give None but still return true.
                    case Define.MTNET_LETE:
                        historyIntervalCode = HistoryIntervalCode.Nothing;
                        break;
                    case Define.MTNET_OE:
                        historyIntervalCode = HistoryIntervalCode.Interval10Minutes;
                        break;
                    case Define.MTNET_OF:
                        historyIntervalCode = HistoryIntervalCode.Interval15Minutes;
                        break;
                    case Define.MTNET_OG:
                        historyIntervalCode = HistoryIntervalCode.Interval30Minutes;
                        break;
                    default:
                        historyIntervalCode = HistoryIntervalCode.None;
                        break;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 計測メータ精算日設定監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="adjustmentTimeHour">解析結果の格納先（時）</param>
        /// <param name="adjustmentTimeMinute">解析結果の格納先（分）</param>
        /// <param name="adjustmentDay">解析結果の格納先（日）</param>
        /// <returns>結果</returns>
        public static bool MeasMcAdjustmentDaySettingMonRes(string rcvCmdStr,
            out int adjustmentTimeHour, out int adjustmentTimeMinute, out int adjustmentDay)
        {
            adjustmentTimeHour = 0;
            adjustmentTimeMinute = 0;
            adjustmentDay = 0;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) != MnetRecieveCommands.MeasMcSettlementDaySettingMon)
            {
                return false;
            }

            // Hour, minute and day come from OP[1], OP[2] and OP[3] through plain Conversion.Val,
            // without the Define.MTNET_CHAR prefix used elsewhere, and are passed on as read. For
            // example, fields "13", "30" and "25" give 13, 30 and 25.
            adjustmentTimeHour = (int)Conversion.Val(command.OP[1]);
            adjustmentTimeMinute = (int)Conversion.Val(command.OP[2]);
            adjustmentDay = (int)Conversion.Val(command.OP[3]);

            return true;
        }

        /// <summary>
        /// 計測メータ計測値監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="measuredValue">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool MeasMcMeasuredValueMonRes(string rcvCmdStr, out Dictionary<int, double> measuredValue)
        {
            // On false the dictionary is empty rather than null.
            measuredValue = new Dictionary<int, double>();

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.MeasMcMeasuredValueMon)
            {
                for (int i = 1; i <= 4; i++)
                {
                    // Values are read by character offset from command.ToString(), not from OP
                    // fields. Each core's value is 7 characters starting at 4 + (i - 1) * 7, so
                    // cores 1 to 4 start at indexes 4, 11, 18 and 25, and the reply text must be
                    // at least 32 characters long for Substring to succeed.
                    int ptn = 4 + (i - 1) * 7;

                    string STR = command.ToString().Substring(ptn, 7);
                    // The first character is decoded with Define.MTNET_CHAR and masked with 7,
                    // which keeps its low three bits. It is then formatted with Define.MTNET_D1,
                    // and the other six characters are appended unchanged.
                    STR = (((int)Conversion.Val(Define.MTNET_CHAR + STR[0].ToString()) & 7).ToString(Define.MTNET_D1) + STR.Substring(1));

                    // 符号化10進数から数値に変換。
                    double value = Conversion.Val(string.Format(Define.MTNET_PA_PU, STR)) / 100.0;
                    // The converted value is divided by 100 and rounded to two places, away from
                    // zero at the midpoint. For example, a converted 1234567 becomes 12345.67.
                    measuredValue[i] = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 計測メータパルス値監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStr">解析するコマンド文字列</param>
        /// <param name="pulseValue">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool MeasMcPulseValueMonRes(string rcvCmdStr, out Dictionary<int, double> pulseValue)
        {
            pulseValue = new Dictionary<int, double>();

            if (rcvCmdStr == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.MeasMcPulseValueMon)
            {
                for (int i = 1; i <= 4; i++)
                {
                    int ptn = 4 + (i - 1) * 7;

                    string STR = command.ToString().Substring(ptn, 7);
                    // This uses the same 7-character slices and first-character masking as the
                    // measured-value parser, but the converted number is stored as is, with no
                    // division or rounding.
                    STR = (((int)Conversion.Val(Define.MTNET_CHAR + STR[0].ToString()) & 7).ToString(Define.MTNET_D1) + STR.Substring(1));

                    // 符号化10進数から数値に変換。
                    pulseValue[i] = Conversion.Val(string.Format(Define.MTNET_PA_PU, STR));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// チャージ制御コア実測値監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCmdStrs">解析するコマンド文字列</param>
        /// <param name="chNumber">チャネル番号</param>
        /// <param name="historyDate">結果を格納する変数（抽出日付）</param>
        /// <param name="measuredValue">結果を格納する変数（各コア計測値）</param>
        /// <returns>結果</returns>
        public static bool MeasMcChCoreValueMonRes(List<string> rcvCmdStrs, int chNumber,
            out DateTime historyDate, out Dictionary<int, double> measuredValue)
        {
            historyDate = new DateTime();
            measuredValue = null;

            // Both strings in rcvCmdStrs are needed. If the list or either entry is null, false is
            // returned with historyDate at the DateTime default and measuredValue null.
            if (rcvCmdStrs == null || rcvCmdStrs[0] == null || rcvCmdStrs[1] == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command1 = new MnetCommand(rcvCmdStrs[0].ToUpper());
            MnetCommand command2 = new MnetCommand(rcvCmdStrs[1].ToUpper());

            // The expected pair of reply codes depends on chNumber. For a channel outside 1 to 4
            // both expected codes are empty strings.
            List<string> codeList = ConvertCodeStringToChNumber(chNumber);

            // 電気明細取得をするチャネル以外の応答や、電気明細の保存先がない場合の応答は無視
            if ((command1.HD + command1.CM) != codeList[0] || (command2.HD + command2.CM) != codeList[1])
            {
                return false;
            }

            // 保持データが無い場合は値なしで正常終了とする。
            if (command1.OP[2] == Define.MTNET_ST || command2.OP[2] == Define.MTNET_ST)
            {
                // Define.MTNET_ST in OP[2] of either reply means no stored data. True is returned
                // with measuredValue still null, so callers have to check it before use.
                return true;
            }

            // 電気明細対象日付を取得する
            int year = (int)Conversion.Val(Define.MTNET_CHAR + command1.OP[3]);
            // Year comes from OP[3], day from OP[2], and month from the low four bits of OP[1],
            // each decoded with the Define.MTNET_CHAR prefix, and DateSerial builds the date from
            // them.
            int month = ((int)Conversion.Val(Define.MTNET_CHAR + command1.OP[1]) & 0xF);
            int day = (int)Conversion.Val(Define.MTNET_CHAR + command1.OP[2]);
            historyDate = DateAndTime.DateSerial(year, month, day);

            measuredValue = new Dictionary<int, double>();

            // リクエスト対象のデータを各コアに分けて取得する
            string Core1_3Data1 = command1.ToString().Substring(10, 7);
            // Core values are fixed 7-character slices of each reply text. The first reply holds
            // cores 1 to 3 at indexes 10, 17 and 24, and the second holds cores 4 and 5 at 10 and
            // 17, so the two texts need at least 31 and 24 characters.
            string Core1_3Data2 = command1.ToString().Substring(17, 7);
            string Core1_3Data3 = command1.ToString().Substring(24, 7);
            string Core4_5Data1 = command2.ToString().Substring(10, 7);
            string Core4_5Data2 = command2.ToString().Substring(17, 7);

            // 取得したデータを数値化できるデータに整える
            Core1_3Data1 = (((int)Conversion.Val(Define.MTNET_CHAR + Core1_3Data1[0].ToString()) & 7).ToString(Define.MTNET_D1) + Core1_3Data1.Substring(1));
            // Each slice has its first character masked with 7 and formatted with Define.MTNET_D1,
            // the same way as in MeasMcMeasuredValueMonRes.
            Core1_3Data2 = (((int)Conversion.Val(Define.MTNET_CHAR + Core1_3Data2[0].ToString()) & 7).ToString(Define.MTNET_D1) + Core1_3Data2.Substring(1));
            Core1_3Data3 = (((int)Conversion.Val(Define.MTNET_CHAR + Core1_3Data3[0].ToString()) & 7).ToString(Define.MTNET_D1) + Core1_3Data3.Substring(1));
            Core4_5Data1 = (((int)Conversion.Val(Define.MTNET_CHAR + Core4_5Data1[0].ToString()) & 7).ToString(Define.MTNET_D1) + Core4_5Data1.Substring(1));
            Core4_5Data2 = (((int)Conversion.Val(Define.MTNET_CHAR + Core4_5Data2[0].ToString()) & 7).ToString(Define.MTNET_D1) + Core4_5Data2.Substring(1));

            // 符号化10進数から数値に変換します。
            double core1 = Conversion.Val(string.Format(Define.MTNET_PA_PU, Core1_3Data1));
            // Each adjusted slice is formatted through Define.MTNET_PA_PU and converted with
            // Conversion.Val.
            double core2 = Conversion.Val(string.Format(Define.MTNET_PA_PU, Core1_3Data2));
            double core3 = Conversion.Val(string.Format(Define.MTNET_PA_PU, Core1_3Data3));
            double core4 = Conversion.Val(string.Format(Define.MTNET_PA_PU, Core4_5Data1));
            double core5 = Conversion.Val(string.Format(Define.MTNET_PA_PU, Core4_5Data2));

            // 実測値に変換します。
            measuredValue[1] = core1 / 100.0;
            // Dividing by 100 gives the actual values, keyed 1 to 5. Unlike
            // MeasMcMeasuredValueMonRes, no rounding is applied.
            measuredValue[2] = core2 / 100.0;
            measuredValue[3] = core3 / 100.0;
            measuredValue[4] = core4 / 100.0;
            measuredValue[5] = core5 / 100.0;

            return true;
        }

        /// <summary>
        /// 電力履歴監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="data">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool PowerHistoryMonReqRes(string rcvCommand, ref PowerHistoryModel data)
        {
            // 受信コマンド無しは集配信NGとする
            if (rcvCommand == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.PowerHistoryMon)
            {
                // 履歴が保存されていない場合は時刻データがブランクになる。時刻変換エラーを起こさないためにここでnullを設定し上にパスできるようにする。
                if (command.OP[2] == Define.MTNET_ST)
                {
                    // data is a ref parameter. When OP[2] equals Define.MTNET_ST, the caller's
                    // reference is replaced with null and true is returned, so true alone does not
                    // mean a record was read.
                    data = null;
                    return true;
                }

                // 発生した時刻を求める
                int year = (int)Conversion.Val(command.OP[2]) + 2000;
                // OP[2] to OP[7] hold the year offset from 2000, then month, day, hour, minute and
                // second, read as plain numbers; a value v in OP[2] becomes year 2000 + v. data
                // must be non-null here because its fields are set in place, and the DateTime
                // constructor throws for an impossible value such as month 13.
                int month = (int)Conversion.Val(command.OP[3]);
                int day = (int)Conversion.Val(command.OP[4]);
                int hour = (int)Conversion.Val(command.OP[5]);
                int minute = (int)Conversion.Val(command.OP[6]);
                int seconds = (int)Conversion.Val(command.OP[7]);
                data.Time = new DateTime(year, month, day, hour, minute, seconds);

                switch (command.OP[8])
                {
                    case Define.MTNET_LETE:
                        // OP[8] Define.MTNET_LETE means power return, Define.MTNET_LETF means
                        // power failure, and any other value gives None.
                        data.PowerCategory = PowerHistoryModel.PowerFailureReturn.PowerReturn;
                        break;
                    case Define.MTNET_LETF:
                        data.PowerCategory = PowerHistoryModel.PowerFailureReturn.PowerFailure;
                        break;
                    default:
                        data.PowerCategory = PowerHistoryModel.PowerFailureReturn.None;
                        break;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// パルス単価履歴監視返信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="data">結果を格納する変数</param>
        /// <returns>結果</returns>
        public static bool PulseUnitHistoryMonReqRes(string rcvCommand, ref PulseUnitHistoryModel data)
        {
            // 受信コマンド無しは集配信NGとする
            if (rcvCommand == null)
            {
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.PulseUnitHistoryMon)
            {
                // 設定された時刻を求める
                // 履歴が保存されていない場合は時刻データがブランクになる。時刻変換エラーを起こさないためにここでnullを設定し上にパスできるようにする。
                if (command.OP[2] == Define.MTNET_ST)
                {
                    // As in PowerHistoryMonReqRes, a blank time field replaces the caller's data
                    // with null and still returns true.
                    data = null;
                    return true;
                }

                int year = (int)Conversion.Val(command.OP[2]) + 2000;
                int month = (int)Conversion.Val(command.OP[3]);
                int day = (int)Conversion.Val(command.OP[4]);
                int hour = (int)Conversion.Val(command.OP[5]);
                int minute = (int)Conversion.Val(command.OP[6]);
                int seconds = (int)Conversion.Val(command.OP[7]);
                data.Time = new DateTime(year, month, day, hour, minute, seconds);

                // The channel is OP[8] decoded with the Define.MTNET_CHAR prefix. Only 1 to 4 are
                // kept; anything else stores 0.
                if ((int)Conversion.Val(Define.MTNET_CHAR + command.OP[8]) >= 1 && (int)Conversion.Val(Define.MTNET_CHAR + command.OP[8]) <= 4)
                {
                    data.ChNo = (int)Conversion.Val(Define.MTNET_CHAR + command.OP[8]);
                }
                else
                {
                    data.ChNo = 0;
                }

                // OP[9] and OP[10] are combined through Define.MTNET_ER_C9, masked with 0x7FFF and
                // multiplied by 0.01. For example, a raw 250 gives a pulse unit of 2.5.
                int work = (int)Conversion.Val(string.Format(Define.MTNET_ER_C9, command.OP[9], command.OP[10])) & 0x7FFF;
                data.PulseUnit = work * 0.01;

                return true;
            }

            return false;
        }


        /// <summary>
        /// チャージ料金タイムゾーン設定（5コア分の解析）
        /// </summary>
        /// <param name="rcvCommand">解析するコマンド文字列</param>
        /// <param name="timeZoneSetting">結果を格納する変数</param>
        /// <returns></returns>
        public static bool MeasMcChargeTimeZoneMonReqRes(string rcvCommand,
            ref List<MeasMcCoreSettingModel> timeZoneSetting)
        {
            // 受信コマンド無しは集配信NGとする
            if (rcvCommand == null)
            {
                // timeZoneSetting is only added to, never cleared, so entries already in the
                // caller's list stay ahead of the parsed ones, and the list must be non-null.
                return false;
            }

            // 大文字に変換してから分解
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.MeasMcChargeTimeZoneMon)
            {
                // 5コア分繰り返す
                for (int core = 1; core <= 5; core++)
                {
                    // 各コアごとのデータ
                    MeasMcCoreSettingModel model = new MeasMcCoreSettingModel();

                    // データが未設定のときは、保存されたデータがないということ
                    string work = command.OP[((core - 1) * 2) + 5] + command.OP[((core - 1) * 2) + 6];
                    // Core n joins OP[2n + 3] and OP[2n + 4], so core 1 uses OP[5] + OP[6] and
                    // core 5 uses OP[13] + OP[14]. A pair equal to Define.MTNET_BD ends the stored
                    // zones: the method returns true at once and later cores are not examined.
                    if (work != Define.MTNET_BD)
                    {
                        // 開始時刻
                        int tmpValue = ((int)Conversion.Val(string.Format(Define.MTNET_PA_PU, work))) & 0x0FFF;
                        // The low 12 bits are a minute count that becomes StartTime, and the bits
                        // above bit 11, shifted down by 12, become PriceCategory. For example, a
                        // raw 0x213C gives 0x13C = 316 minutes, which is 5 h 16 min, and price
                        // category 2.
                        model.StartTime = new TimeSpan(tmpValue / 60, tmpValue % 60, 0);

                        // 料金区分
                        model.PriceCategory = ((int)Conversion.Val(string.Format(Define.MTNET_PA_PU, work))) >> 12;

                        // 結果に加える
                        timeZoneSetting.Add(model);
                    }
                    else
                    {
                        // A zone marked empty part-way through still counts as a successful parse,
                        // with only the earlier cores added.
                        return true;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// チャネル番号から実測値監視返信コマンドの一覧を取得する
        /// </summary>
        /// <param name="chNumber">チャネル番号</param>
        /// <returns>コア1～3、コア4～5の返信コマンド</returns>
        private static List<string> ConvertCodeStringToChNumber(int chNumber)
        {
            List<string> codeList = new List<string>();

            switch (chNumber)
            {
                // For channels 1 to 4, index 0 holds the reply code for cores 1 to 3 and index 1
                // the code for cores 4 to 5.
                case 1:
                    codeList.Add(MnetRecieveCommands.MeasMcCh1Core1to3ValueMon);
                    codeList.Add(MnetRecieveCommands.MeasMcCh1Core4to5ValueMon);
                    break;
                case 2:
                    codeList.Add(MnetRecieveCommands.MeasMcCh2Core1to3ValueMon);
                    codeList.Add(MnetRecieveCommands.MeasMcCh2Core4to5ValueMon);
                    break;
                case 3:
                    codeList.Add(MnetRecieveCommands.MeasMcCh3Core1to3ValueMon);
                    codeList.Add(MnetRecieveCommands.MeasMcCh3Core4to5ValueMon);
                    break;
                case 4:
                    codeList.Add(MnetRecieveCommands.MeasMcCh4Core1to3ValueMon);
                    codeList.Add(MnetRecieveCommands.MeasMcCh4Core4to5ValueMon);
                    break;
                default:
                    // An unknown channel yields two empty strings rather than an empty list, so
                    // callers that index [0] and [1] do not go out of range.
                    codeList.Add("");
                    codeList.Add("");
                    break;
            }

            return codeList;
        }
    } // Command Analyzer

}
