/*
 * Parses MNET reply telegrams, held as hex text, into typed values. It covers compressor-model
 * attribute codes, refrigerant-cycle and controller setting monitors, indoor temperature ranges,
 * demand interface address bitmaps, indoor function values, and the AHC model, name and remote I/O
 * setting replies. Most methods wrap the reply in MnetCommand and compare HD+CM with an expected
 * MnetRecieveCommands code. They then check a status byte against NG or not-used markers and read
 * OP fields as hex through Conversion.Val("&H" + ...). A few methods read fixed character
 * positions with Strings.Mid instead. Results go out through out or ref parameters, and the return
 * value tells whether they hold parsed data or defaults; the methods share no state.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCRemoteIOSettingTable;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
        #region 【MNET】适用压缩机等机型信息监控
        /// <summary>
        /// 室内机属性监控信息
        /// </summary>
        /// <remarks>
        /// <br>Update note : 2016/04/07 由老代码(MnetUtCommand中定义)移植</br>
        /// </remarks>
        /// <param name="rcvCommand">接收的返回电文指令</param>
        /// <param name="attributeCode"></param>
        /// <param name="kisyuCode"></param>
        /// <param name="factoryPlaceCode"></param>
        public static void UnitAtrVDMonRes(string rcvCommand, out int attributeCode, out int kisyuCode, out int factoryPlaceCode)
        {
            // The 999 starting values never reach the caller, because int.Parse below either
            // assigns each one or throws. No command or length check is made before reading.
            int iiShuKoBun = 999;
            int iiKiShuCode = 999;
            int iiShisanChishiCode = 999;
            // Strings.Mid is 1-based, so start 5 with length 2 takes the third two-character hex
            // byte (0-based characters 4 and 5). For example, "1A" gives Val("&H1A") = 26. Val
            // returns a double, which is turned to text and parsed back to int.
            iiShuKoBun = int.Parse(Conversion.Val("&H" + Strings.Mid(rcvCommand, 5, 2)).ToString());
            // Start 7 is the fourth hex byte and start 9, below, is the fifth; the three bytes sit
            // side by side after the attribute byte.
            iiKiShuCode = int.Parse(Conversion.Val("&H" + Strings.Mid(rcvCommand, 7, 2)).ToString());
            iiShisanChishiCode = int.Parse(Conversion.Val("&H" + Strings.Mid(rcvCommand, 9, 2)).ToString());
            attributeCode = iiShuKoBun;
            kisyuCode = iiKiShuCode;
            factoryPlaceCode = iiShisanChishiCode;
        }

        /// <summary>
        /// M监控指令解析
        /// </summary>
        /// <remarks>
        /// <br>Update note : 2016/04/07 由老代码(MnetUtCommand中定义)移植</br>
        /// </remarks>
        /// <param name="rcvCommand">接收的返回电文指令</param>
        /// <param name="mCode"></param>
        [Obsolete("このメソッドは互換性維持のために残しています。UnitAtrMonRes(string, out UnitAtrInfo)を使用してください。")]
        public static void MCodeMonRes(string rcvCommand, out int mCode)
        {
            // 999 is handed back as mCode when the reply is too short to reach the position read
            // below, so callers can tell "not read" from a real code.
            int iiMSet = 999;
            if (15 <= rcvCommand.Length)
            {
                // Start 15 is the eighth two-character hex byte of the reply.
                iiMSet = int.Parse(Conversion.Val("&H" + Strings.Mid(rcvCommand, 15, 2)).ToString());
            }
            mCode = iiMSet;
        }
        #endregion 【MNET】适用压缩机等机型信息监控

        #region 【MNET】設定値監視（冷媒サイクル）
        /// <summary>
        ///  設定値監視（冷媒サイクル）受信電文分析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <remarks>
        ///		Note			:  MNETユニットユーティリティから移行。</br>
        /// </remarks>
        public static MnetCommandAnalyzerResult SetICFunctionItemMonitorRes(string rcvCmdStr, out Int32 value)
        {
            // -1 is what the caller sees in value on every result other than OK.
            value = -1;
            // A null or empty reply gives the same NG_NoAnswer as a reply to another command, so
            // the caller cannot tell the two apart from the result alone.
            if (string.IsNullOrEmpty(rcvCmdStr)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr);
            // This overload tests a prefix of the whole ToString text without upper-casing. The
            // ICFunctionMonitorModel overload compares HD+CM on an upper-cased copy instead.
            if (!(rcvCmd.ToString().StartsWith(MnetRecieveCommands.SetICFunctionItemMonitorRes)))
            { return MnetCommandAnalyzerResult.NG_NoAnswer;   }

            //IVC有無チェック
            //ありなしともに制限なし
            if (rcvCmd.OP[14] != "" && rcvCmd.OP[1] != MnetCmdParameter.NOTUSE_BYTE)
            {
                // A non-empty OP[14] shows the reply carried all fields, and OP[1] must not be the
                // not-used marker. OP[5] is then returned as a raw hex number, for example "05"
                // gives 5.
                value = (Int32)Conversion.Val("&H" + rcvCmd.OP[5]);
                return MnetCommandAnalyzerResult.OK;
            }
            // NG_BadAnswer means the command matched but the reply was short or its status said
            // not used.
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }

        /// <summary>
        ///  設定値監視（冷媒サイクル）受信電文分析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="icModel"></param>
        /// <returns></returns>
        /// <remarks>
        ///		Note			:  MNETユニットユーティリティから移行。</br>
        /// </remarks>
        public static bool SetICFunctionItemMonitorRes(string rcvCmdStr, ref ICFunctionMonitorModel icModel)
        {
            //入力値が不正
            if (rcvCmdStr == null)
            { return false; }

            // Upper-casing lets lowercase hex or command letters still match the expected code and
            // the marker constants.
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            //コマンドが異なる
            if (rcvCmd.HD + rcvCmd.CM != MnetRecieveCommands.SetICFunctionItemMonitorRes)
            {
                // Only a null reply or a different command returns false. In both cases icModel is
                // left exactly as the caller passed it.
                return false;
            }

            //IVC有無チェック
            //ありなしともに制限なし
            if (rcvCmd.OP[14]!="" && rcvCmd.OP[1] != MnetCmdParameter.NOTUSE_BYTE)
            {
                // Codes 3 to 9 map to a dead band of code × 0.5, so "06" gives 3.0 and "09" gives
                // 4.5. Any other code, including 0 to 2, turns dead-band control off.
                switch ((Int32)Conversion.Val("&H" + rcvCmd.OP[5]))
                {
                    case 0x03:
                        icModel.DeadBandValue = 1.5;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x04:
                        icModel.DeadBandValue = 2.0;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x05:
                        icModel.DeadBandValue = 2.5;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x06:
                        icModel.DeadBandValue = 3.0;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x07:
                        icModel.DeadBandValue = 3.5;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x08:
                        icModel.DeadBandValue = 4.0;
                        icModel.CanDeadBandControl = true;
                        break;
                    case 0x09:
                        icModel.DeadBandValue = 4.5;
                        icModel.CanDeadBandControl = true;
                        break;
                    default:
                        icModel.DeadBandValue = 0.0;
                        icModel.CanDeadBandControl = false;
                        break;
                }
            }
            else
            {
                // A short reply or a not-used status still returns true, but with the same
                // disabled values as an out-of-range code. The caller cannot tell these cases
                // apart.
                icModel.DeadBandValue = 0.0;
                icModel.CanDeadBandControl = false;
            }
            // True means icModel was overwritten with either decoded or disabled values.
            return true;
            }

        /// <summary>
        /// LC 機能項目監視受信電文分析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="rcvFunctionNo"></param>
        /// <param name="rcvValue"></param>
        /// <returns></returns>
        /// <remarks>
        ///		Note			:  LCサイクル耐力の確認</br>
        /// </remarks>
        public static MnetCommandAnalyzerResult LcFunctionItemMonitorRes(string rcvCmdStr, out Int32 rcvFunctionNo, out Int32 rcvValue)
        {
            // Both outputs stay 0 on every non-OK result.
            rcvFunctionNo = 0;
            rcvValue = 0;

            // The expected code is the same one the two SetICFunctionItemMonitorRes overloads use,
            // so a single reply can be passed to any of the three.
            if (!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.SetICFunctionItemMonitorRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Unlike several parsers here, the reply is not upper-cased before it is wrapped.
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr);
            // LCのOKかNGを調べる
            if (rcvCmd.OP[1] == MnetCmdParameter.NONLC_BYTE
                || rcvCmd.OP[1] == MnetCmdParameter.NOTUSE_BYTE)
            {
                // Only the NONLC and NOTUSE status values are rejected; any other status byte goes
                // on to decoding.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // 機能Noを調べる
            rcvFunctionNo = (Int32)Conversion.Val("&H" + rcvCmd.OP[4]);

            // 機能Noに対する値を取得
            rcvValue = (Int32)Conversion.Val("&H" + rcvCmd.OP[5]);

            // OK is returned after OP[4] gives the function number and OP[5] its value, both read
            // as hex. For example, "1F" and "0A" give 31 and 10.
            return MnetCommandAnalyzerResult.OK;
        }


        /// <summary>
        /// 設定値監視（コントローラー機能）受信電文分析
        /// </summary>
        /// <remarks>
        ///		Note			:  MNETユニットユーティリティから移行。
        /// </remarks>
        public static void ControllerFunctionMonRes(string rcvCmdStr, out bool isValidETShiftLevelSetting)
        {
            // Null input, a wrong command, an empty OP[8], a not-used status and a clear bit all
            // leave this false. The caller gets no separate failure signal.
            isValidETShiftLevelSetting = false;
            //入力値が不正
            if (rcvCmdStr != null)
            {
                // Upper-casing is done before the HD+CM comparison and before the marker
                // comparisons below.
                MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
                //コマンドが異なる
                if (rcvCmd.HD + rcvCmd.CM == MnetRecieveCommands.ControllerFunctionMonRes
                    && rcvCmd.OP[8] != ""
                    && rcvCmd.OP[1] != MnetCmdParameter.NOTUSE_BYTE
                    && (((Int32)Conversion.Val("&H" + rcvCmd.OP[8]) & 0x20) != 0)) 
                {
                    // The && chain stops before Val if OP[8] is empty. Bit 0x20 decides the
                    // result: "A4" (1010 0100) has it set and gives true, while "C4" (1100 0100)
                    // does not.
                    isValidETShiftLevelSetting = true;
                }
            }
            return;
        }
        #endregion

        /// <summary>
        /// 室内機温度範囲監視受信電文分析
        /// </summary>
        /// <param name="rcvCommand">受信データ</param>
        /// <param name="minValue">下限温度</param>
        /// <param name="maxValue">上限温度</param>
        /// <returns></returns>
        public static bool ICTempRangeMonRes(string rcvCommand, out double minValue, out double maxValue)
        {
            // A BCD pair can decode to at most 7×100 + 15×10 + 15 + 1.5 = 866.5 in magnitude, so
            // -1000 can only mean "not used".
            const double invalidTemperature = -1000.0;
            bool result = false;
            // These defaults (0.0 lower, 99.0 upper) are returned on failure and also replace any
            // single bound whose bytes are not used.
            minValue = 0.0;
            maxValue = 99.0;
            //入力値が不正
            if (rcvCommand != null)
            {
                MnetCommand rcvCmd = new MnetCommand(rcvCommand.ToUpper());
                //コマンドが異なる
                if (rcvCmd.HD + rcvCmd.CM == MnetRecieveCommands.ICTempRangeMonRes
                    && rcvCmd.OP[1] != ""
                    && rcvCmd.OP[1] != MnetCmdParameter.NOTUSE_BYTE)
                {
                    // Index 0 is the lower bound taken from OP[4] and OP[5]; index 1 is the upper
                    // bound taken from OP[6] and OP[7].
                    double[] temperatures = new double[2];
                    for (int index = 0; index < 2; index++)
                    {
                        // opIndex is 4 on the first pass and 6 on the second, giving the high
                        // byte; opIndex + 1 gives the low byte.
                        int opIndex = 4 + index * 2;
                        if (rcvCmd.OP[opIndex] != MnetCmdParameter.NOTUSE_BYTE && rcvCmd.OP[opIndex + 1] != MnetCmdParameter.NOTUSE_BYTE)
                        {
                            int highByte = int.Parse(Conversion.Val("&H" + rcvCmd.OP[opIndex]).ToString());
                            int lowByte = int.Parse(Conversion.Val("&H" + rcvCmd.OP[opIndex + 1]).ToString());
                            // BCD形式（上位バイトの最上位ビットは符号）
                            temperatures[index] = ((highByte >> 4) & 0x7) * 100.0 + (highByte & 0xF) * 10.0 + (lowByte >> 4) + (lowByte & 0xF) * 0.1;
                            // The hundreds digit uses only 3 bits because bit 0x80 carries the
                            // sign. For example, high 0x82 and low 0x35 give 0 + 20 + 3 + 0.5 =
                            // 23.5, and the set sign bit makes it -23.5.
                            temperatures[index] *= (highByte & 0x80) != 0 ? -1 : 1;
                        }
                        else
                        {
                            // If either byte of a pair is the not-used marker, the whole
                            // temperature is treated as unavailable.
                            temperatures[index] = invalidTemperature;
                        }
                    }
                    // Each bound falls back on its own. A valid lower bound of 16.0 with an unused
                    // upper bound returns (16.0, 99.0).
                    minValue = temperatures[0] != invalidTemperature ? temperatures[0] : 0.0;
                    maxValue = temperatures[1] != invalidTemperature ? temperatures[1] : 99.0;
                    // True is returned even when both bounds fell back to their defaults.
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// デマンドI/F対象アドレス設定監視受信電文分析
        /// </summary>
        /// <param name="rcvCommand">受信データ</param>
        /// <param name="targetAddressList">対象アドレスリスト</param>
        /// <returns></returns>
        public static bool DemandIFAddressSettingMonRes(string rcvCommand, out List<int> targetAddressList)
        {
            bool result = false;
            // The list is empty, never null, whenever false is returned.
            targetAddressList = new List<int>();
            //入力値が不正
            if (rcvCommand != null)
            {
                // The reply is not upper-cased here, so the HD+CM and marker comparisons are
                // case-sensitive as received.
                MnetCommand rcvCmd = new MnetCommand(rcvCommand);
                //コマンドが異なる
                if (rcvCmd.HD + rcvCmd.CM == MnetRecieveCommands.DemandIFAddressSettingMonRes
                    && rcvCmd.OP[1] != ""
                    && rcvCmd.OP[1] != MnetCmdParameter.NG_BYTE
                    && rcvCmd.OP[1] != MnetCmdParameter.NOTUSE_BYTE)
                {
                    // One counter runs across all bytes. OP[2] to OP[13] give 12 × 8 = 96 bits and
                    // OP[14] gives 5 more, so addresses span 0 to 100.
                    int address = 0;
                    for (int opIndex = 2; opIndex <= 14; opIndex++)
                    {
                        // Each byte is read least-significant bit first. Bit 0 of OP[2] is address
                        // 0, and bit 0 of OP[3] is address 8.
                        int bits = (int)Conversion.Val("&H" + rcvCmd.OP[opIndex]);
                        // OP[14]は下位5bitのみ有効
                        int bitCount = (opIndex == 14) ? 5 : 8;
                        for (int bit = 0; bit < bitCount; bit++)
                        {
                            // Shift binds tighter than &, so this tests (bits >> bit) & 1. OP[2] =
                            // "05" adds addresses 0 and 2.
                            if ((bits >> bit & 1) == 1)
                            {
                                targetAddressList.Add(address);
                            }
                            // The counter moves on for clear bits too, which keeps later bytes
                            // aligned to their address ranges.
                            address++;
                        }
                    }
                    // True is set after a matching command with a usable status; the list may
                    // still be empty if no bit was set.
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 機能項目の設定値読み込み受信電文分析
        /// </summary>
        /// <param name="rcvCommand">受信データ</param>
        /// <param name="functionNo">機能項目No</param>
        /// <param name="tempDisplayType">入力された機能項目Noが温度を表すもの場合の、温度表示方法(摂氏温度／華氏温度)※デフォルトは摂氏</param>
        /// <param name="currentValue">機能項目の値設定値</param>
        /// <returns></returns>
        /// <remarks>
        ///		Note			:  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool IndoorUnitFunctionMonReqRes(string rcvCommand, IndoorUnitFunctionSetting.eFunctionNumber functionNo, ValueDisplayTypeModel.TempDisplayType tempDisplayType, out string currentValue)
        {
            currentValue = "";
            // 入力値が不正
            if (rcvCommand == null)
            {
                return false;
            }

            // This flag becomes true whenever the command prefix matches, whatever the status
            // byte.
            bool returnResult = false;

            // The upper-cased text is compared directly with the command prefix and with the
            // marker constants by character position.
            string rcvCmd = rcvCommand.ToUpper();
            // データNoが正しい
            if (rcvCmd.StartsWith(MnetRecieveCommands.IndoorUnitFunctionMon))
            {
                // Start 5 with length 2 is the third hex byte, the status; only OK_BYTE leads to
                // value decoding.
                if (Strings.Mid(rcvCmd, 5, 2).Equals(MnetCmdParameter.OK_BYTE))
                {

                    switch (functionNo)
                    {
                        // These four function numbers fall through to break and leave currentValue
                        // as "", while the method still returns true.
                        case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialFor2CoolAndHeat:
                        case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialFor3CoolAndHeat:
                        case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialFor2Auto:
                        case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialFor3Auto:
                            break;

                        //温差系の場合
                        case IndoorUnitFunctionSetting.eFunctionNumber.ThermoDifferential:
                        // Byte 7 of the reply, at character 13, holds the temperature difference
                        // for these two functions.
                        case IndoorUnitFunctionSetting.eFunctionNumber.DifferentialOfAuto:
                            // 入力データNOに応じて返ってきた温度を数値化して、℃か°Fかに応じて表示させる
                            if (Strings.Mid(rcvCmd, 13, 2).Equals(MnetCmdParameter.NOTUSE_BYTE))
                            {
                                // When the byte is marked not used, the display message with key
                                // E20025 is returned instead of a number.
                                currentValue = Common.BralefenMessage.DispMessage("E20025");
                            }
                            else
                            {
                                // Val is given no "&H" prefix here, so the two characters are read
                                // as decimal digits and scaled by 0.1: "25" gives 2.5, formatted
                                // with TemperatureFormatS.
                                currentValue = (Conversion.Val(Strings.Mid(rcvCmd, 13, 2)) * 0.1).ToString(Common.BralefenCommon.TemperatureFormatS);
                                if (tempDisplayType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
                                {
                                    // Only the 1.8 factor is applied, with no 32 offset, so 2.5
                                    // becomes 4.5. The formatted text is read back with Val and
                                    // rounded to one decimal place, with midpoints rounded away
                                    // from zero.
                                    currentValue = Math.Round(Conversion.Val(currentValue) * 1.8, 1, MidpointRounding.AwayFromZero).ToString(Common.BralefenCommon.TemperatureFormatS);
                                }
                            }
                            break;

                        default:
                            // Function numbers this method does not decode get NO_BYTE.
                            currentValue = MnetCmdParameter.NO_BYTE;
                            break;
                    }
                }
                else
                {
                    // A status other than OK still returns true, with NOTUSE_BYTE as the value, so
                    // callers must check currentValue.
                    currentValue = MnetCmdParameter.NOTUSE_BYTE;
                }
                returnResult = true;
            }
            else
            {
                // データNoが正しくない
                currentValue = MnetCmdParameter.NO_BYTE;
                // A different reply gives NO_BYTE together with false.
                returnResult = false;
            }

            return returnResult;
        }

        #region 2017/05/17 add
        /// <summary>
        /// Soft-ECO設定のIsSupportedPowerSaveではないか電文解析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool IsSupportedPowerSaveMonRes(string rcvCommand)
        {
            // 入力値が不正
            if (rcvCommand == null)
            {
                return false;
            }
            string rcvCmd = rcvCommand.ToUpper();
            // iSb17 holds the ninth reply byte, which carries the power-save support flag.
            Int32 iSb17 = 0;

            // Start 17 with length 2 is the ninth hex byte. It is parsed before the command check,
            // so it is read for any non-null reply.
            iSb17 = int.Parse(Conversion.Val("&H" + Strings.Mid(rcvCmd, 17, 2)).ToString());
            // Both conditions must hold. "C0" has bit 0x40 set and gives true, while "80" gives
            // false.
            if (rcvCmd.StartsWith(MnetRecieveCommands.IsSupportedPowerSaveMon) && ((iSb17 & 0x40) != 0))
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// マルチセットアップ機能設定読み込み受信電文分析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="functionMode"></param>
        /// <returns></returns>
        /// <remarks>
        ///		Note			：  AHCユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCSetupFunctionModeSettingMonRes(string rcvCommand, ref bool functionMode)
        {
            //入力値が不正
            if (rcvCommand == null)
            { return false; }

            // The reply is wrapped as received, without upper-casing.
            MnetCommand rcvCmd = new MnetCommand(rcvCommand);

            //コマンドが異なる
            if (rcvCmd.HD + rcvCmd.CM != MnetRecieveCommands.AHCSetupFunctionModeSettingMon) 
            { return false; }

            // OP[1] is read as an on/off flag, compared by text with the ON and OFF markers.
            if (rcvCmd.OP[1] == MnetCmdParameter.ON_BYTE)
            {
                functionMode = true;
            }
            else if (rcvCmd.OP[1] == MnetCmdParameter.OFF_BYTE)
            {
                functionMode = false;
            }
            else
            {
                // Any other status value returns false, and the ref value keeps whatever the
                // caller passed in.
                return false;
            }

            return true;
        }

        /// <summary>
        /// AHC機種/拡張モジュール設定確認 受信電文データ分析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCKishiSettingMonRes(string rcvCommand, out AHCMonitor.UseExpandModule useExpandModule, out AHCMonitor.AHCKisyu kishu, out List<bool> changeAIDI, out bool changeSetting)
        {
            // These defaults are returned on early failure. changeSetting stays false on every
            // return path.
            useExpandModule = AHCMonitor.UseExpandModule.None;
            kishu = AHCMonitor.AHCKisyu.AL2_24MR_DA;
            changeAIDI = new List<bool>();
            changeSetting = false;

            if (rcvCommand == null)
            { return false; }

            MnetCommand rcvCmd = new MnetCommand(rcvCommand);
            // After this check, the low nibble of OP[1] selects the expansion module. "A3" gives
            // 3, which is kept only if UseExpandModule defines it; otherwise the result is None.
            if (rcvCmd.HD + rcvCmd.CM != MnetRecieveCommands.AHCKishiSettingMon)
            { return false; }

            // 今回は4bit有効
            Convert.ToInt32(rcvCmd.OP[1], 16);
            //OP[2]下位4bit
            Int32 expandModule = (Int32)Conversion.Val("&H" + rcvCmd.OP[1]) & 0xF;                   
            //OP[2]下位4bit以降を破棄してから返ってきた数を変換する
            if (System.Enum.IsDefined(typeof(AHCMonitor.UseExpandModule), expandModule))
            { useExpandModule = (AHCMonitor.UseExpandModule)expandModule; }
            else
            { useExpandModule = AHCMonitor.UseExpandModule.None;  }

            // OP[2] is read as a whole byte. Values not defined in AHCKisyu become Unknown rather
            // than the AL2_24MR_DA default used for early failures.
            Int32 iKishu = (Int32)Conversion.Val("&H" + rcvCmd.OP[2]);                       //OP[2]バイナリを16進数に変換
            if (System.Enum.IsDefined(typeof(AHCMonitor.AHCKisyu), iKishu))
            { kishu = (AHCMonitor.AHCKisyu)iKishu; }
            else
            { kishu = AHCMonitor.AHCKisyu.Unknown; }

            // OP[3] is a bit field with one AI/DI change flag per bit.
            Int32 iRetAIDIChange = (Int32)Conversion.Val("&H" + rcvCmd.OP[3]);               //OP[3]バイナリを16進数に変換

            // OP[3]の8bit分をリストに格納する
            for (int i = 0; i < 8; i++)
            {
                // The list always ends with 8 entries, bit 0 first. For example, "05" gives [true,
                // false, true, false, false, false, false, false].
                if ((iRetAIDIChange >> i & 1) == 1)
                {
                    //設定変更の有無(AI/DI)をリストに格納する
                    changeAIDI.Add(true);
                }
                else
                {
                    changeAIDI.Add(false);
                }
            }
                // True is returned after a matching command with no status-byte check, so every
                // output reflects whatever the fields held.
                return true;
        }

        /// <summary>
        /// AHC名称設定1確認 受信電文データ分析(AL2-14ではDIの名称設定が2つあるので、それぞれに分けて解析しています)
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCNameSetting1MonRes(SessionInfo rcvSession, out List<int> ahcDIO, out List<int> ahcEIO)
        {
            // Both lists are new and empty on every false return.
            ahcDIO = new List<int>();
            ahcEIO = new List<int>();
            if (rcvSession == null)
            { return false; }
            // 受信データがDIとEIの場合、受信電文は2つ来る為、両方存在するか確認
            if (rcvSession.ResponseCommands.Count != 2)
            { return false; }

            // 受信電文リストから2つ取得
            MnetCommand rcvCodeDI = new MnetCommand(rcvSession.ResponseCommands[0]);
            // The first response is read as the DI reply and the second as the EI reply, so the
            // order of ResponseCommands decides which data goes where.
            MnetCommand rcvCodeEI = new MnetCommand(rcvSession.ResponseCommands[1]);

            // 受信データがかみ合わなかった場合
            if ((rcvCodeDI.HD + rcvCodeDI.CM != MnetRecieveCommands.AHCNameSetting1Mon) || (rcvCodeEI.HD + rcvCodeEI.CM != MnetRecieveCommands.AHCNameSetting1Mon))
            { return false;   }

            // Only the first reply's OP[0] and OP[1] are tested against NG_BYTE before both
            // replies are read.
            if (rcvCodeDI.OP[0] != MnetCmdParameter.NG_BYTE && rcvCodeDI.OP[1] != MnetCmdParameter.NG_BYTE)
            {
                // 表示番号を格納
                for (int i = 2; i <= 14; i++)
                {
                    // The first reply's OP[2] to OP[14] give the first 13 DI display numbers.
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeDI.OP[i]);
                    ahcDIO.Add(tempValue);
                }
                for (int i = 2; i <= 3; i++)
                {
                    // OP[2] and OP[3] of the second reply add two more DI numbers, so a full DI
                    // list has 15 entries.
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeEI.OP[i]);
                    ahcDIO.Add(tempValue);
                }
                for (int i = 4; i <= 7; i++)
                {
                    // OP[4] to OP[7] of the second reply give the 4 EI display numbers.
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeEI.OP[i]);
                    ahcEIO.Add(tempValue);
                }
           }
            else
            {
                // With an NG status, false is returned and both lists are left empty.
                return false;
            }

            return true;
        }

        /// <summary>
        /// AHC名称設定1確認 受信電文データ分析(AL2-14ではDIの名称設定が2つあるので、それぞれに分けて解析しています)
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCNameSetting1MonRes(CommandSet rcvCommandSet, out List<int> ahcDIO, out List<int> ahcEIO)
        {
            ahcDIO = new List<int>();
            ahcEIO = new List<int>();

            if (rcvCommandSet == null)
            { return false; }

            // Entries 0 and 1 of the set must both be present; entry 0 is read as DI and entry 1
            // as EI.
            if (rcvCommandSet[0] == null || rcvCommandSet[1] == null)
            {
                return false;
            }

            // 受信データがDIとEIの場合、受信電文は2つ来る為、両方存在するか確認
            if (rcvCommandSet[0].ResponseCommands.Count != 1 || rcvCommandSet[1].ResponseCommands.Count != 1)
            { return false; }

            // 受信電文リストから2つ取得
            MnetCommand rcvCodeDI = new MnetCommand(rcvCommandSet[0].ResponseCommands[0]);
            // Each entry must hold exactly one response. From here the layout matches the
            // SessionInfo overload: 13 + 2 DI values and 4 EI values.
            MnetCommand rcvCodeEI = new MnetCommand(rcvCommandSet[1].ResponseCommands[0]);

            // 受信データがかみ合わなかった場合
            if ((rcvCodeDI.HD + rcvCodeDI.CM != MnetRecieveCommands.AHCNameSetting1Mon) || (rcvCodeEI.HD + rcvCodeEI.CM != MnetRecieveCommands.AHCNameSetting1Mon))
            { return false; }

            // As in the other overload, only the DI reply's two status fields are checked.
            if (rcvCodeDI.OP[0] != MnetCmdParameter.NG_BYTE && rcvCodeDI.OP[1] != MnetCmdParameter.NG_BYTE)
            {
                // 表示番号を格納
                for (int i = 2; i <= 14; i++)
                {
                    // The DI values come from OP[2] to OP[14] of the first entry's reply.
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeDI.OP[i]);
                    ahcDIO.Add(tempValue);
                }
                for (int i = 2; i <= 3; i++)
                {
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeEI.OP[i]);
                    // The second entry's OP[2] and OP[3] extend the DI list to 15 values.
                    ahcDIO.Add(tempValue);
                }
                for (int i = 4; i <= 7; i++)
                {
                    int tempValue = (int)Conversion.Val("&H" + rcvCodeEI.OP[i]);
                    // The EI values come from OP[4] to OP[7] of the second entry's reply.
                    ahcEIO.Add(tempValue);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// AHC名称設定2確認 受信電文データ分析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCNameSetting2MonRes(string rcvCommand, out List<int> ahcAIO)
        {
            ahcAIO = new List<int>();
            // 入力値が不正
            if (rcvCommand == null)
            { return false;  }

            // 受信データが違う
            MnetCommand rcvCode = new MnetCommand(rcvCommand);
            if (rcvCode.HD + rcvCode.CM != MnetRecieveCommands.AHCNameSetting2Mon)
            { return false; }

            // Only OP[1] is checked as the status here.
            if (rcvCode.OP[1] != MnetCmdParameter.NG_BYTE)
            {
                for (int i = 2; i <= 9; i++)
                {
                    // OP[2] to OP[9] give 8 AI display numbers, in field order.
                    int tempValue = (int)Conversion.Val("&H" + rcvCode.OP[i]);
                    ahcAIO.Add(tempValue);
                }
            }
            else
            {
                // An NG status returns false with an empty list.
                return false;
            }

            return true;
        }

        /// <summary>
        /// AHC名称設定3確認 受信電文データ分析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCNameSetting3MonRes(string rcvCommand, out List<int> ahcDO, out List<int> ahcEO)
        {
            ahcDO = new List<int>();
            ahcEO = new List<int>();
            // 入力値が不正
            if (rcvCommand == null) 
            { return false;    }

            MnetCommand rcvCode = new MnetCommand(rcvCommand);
            // 受信データが違う
            if (rcvCode.HD + rcvCode.CM != MnetRecieveCommands.AHCNameSetting3Mon)
            { return false; }

            // The status is again OP[1]; when it is NG, both lists stay empty.
            if (rcvCode.OP[1] != MnetCmdParameter.NG_BYTE)
            {
                for (int i = 2; i <= 10; i++)
                {
                    // OP[2] to OP[10] give 9 DO display numbers.
                    int tempValue = (int)Conversion.Val("&H" + rcvCode.OP[i]);
                    ahcDO.Add(tempValue);
                }
                for (int i = 11; i <= 14; i++)
                {
                    // OP[11] to OP[14] give 4 EO display numbers.
                    int tempValue = (int)Conversion.Val("&H" + rcvCode.OP[i]);
                    ahcEO.Add(tempValue);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// AHC名称設定4確認 受信電文データ分析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCNameSetting4MonRes(string rcvCommand, out List<int> ahcAO)
        {
            ahcAO = new List<int>();
            // 入力値が不正
            if (rcvCommand == null) 
            { return false; }

            MnetCommand rcvCode = new MnetCommand(rcvCommand);
            // 受信データが違う
            if (rcvCode.HD + rcvCode.CM != MnetRecieveCommands.AHCNameSetting4Mon) 
            { return false; }

            if (rcvCode.OP[1] != MnetCmdParameter.NG_BYTE)
            {
                for (int i = 2; i <= 3; i++)
                {
                    // Only OP[2] and OP[3] are read, giving 2 AO display numbers.
                    int tempValue = (int)Conversion.Val("&H" + rcvCode.OP[i]);
                    ahcAO.Add(tempValue);
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 遠隔信号設定変更 確認
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCRemoteIOChangeSettingMonRes(string rcvCommand, out List<int> remoteFuncitons, out bool isFlexible)
        {
            // The list stays empty and isFlexible stays false when false is returned.
            remoteFuncitons = new List<int>();
            isFlexible = false;

            // 入力値が不正
            if (rcvCommand == null) 
            { return false;  }

            MnetCommand rcvCode = new MnetCommand(rcvCommand);
            // 受信データが違う
            if (rcvCode.HD + rcvCode.CM != MnetRecieveCommands.AHCRemoteIOChangeSettingMon) 
            { return false; }

            // 設定のリストを作成する
            Int32 iSettingCnt = 1;

            // iP1 is the field index; it starts at OP[1] and is later moved to OP[13].
            Int32 iP1 = 1;

            Int32 iTemp = (Int32)Conversion.Val("&H" + rcvCode.OP[iP1]);         // OP[1]バイナリを10進数に変換

            // OP[1]の7bit分をリストに格納する
            for (Int32 i = 0; i < 7; i++)
            {
                // Function numbers are 1-based. Bits 0 to 6 of OP[1] map to 1 to 7, and bit 7 of
                // OP[1] is not read.
                if ((iTemp >> i & 1) == 1)
                {
                    remoteFuncitons.Add(iSettingCnt);
                }
                // The counter moves on for every bit, set or clear, so each function number stays
                // tied to one bit position.
                iSettingCnt += 1;
            }

            // ↑ｺﾏﾝﾄﾞを1個ずつずらす為、+1、OP[2]から処理を始める　256-13=243
            for (Int32 j = 2; j <= 12; j++)
            {
                // OP[2] to OP[12] cover 11 × 8 = 88 numbers, 8 to 95; OP[2] = "01" adds function
                // 8.
                iTemp = (Int32)Conversion.Val("&H" + rcvCode.OP[j]);    // OP[2～12]バイナリを10進数に変換

                // OP[2～12]の8bit分をリストに格納する
                for (Int32 i = 0; i < 8; i++)
                {
                   if ((iTemp >> i & 1) == 1)
                   {
                       remoteFuncitons.Add(iSettingCnt);
                   }
                   iSettingCnt += 1;
                }
            }

            // ↑ｺﾏﾝﾄﾞを1個ずつずらす為、+1、OP[13]から処理を始める　120-5=115
            iP1 = 13;
            // OP[13] adds numbers 96 to 100 from its low 5 bits, making 7 + 88 + 5 = 100 functions
            // in all.
            iTemp = (Int32)Conversion.Val("&H" + rcvCode.OP[iP1]);   // OP[13]バイナリを10進数に変換

            // OP[13]の5bit分をリストに格納する
            for (Int32 i = 0; i < 5; i++)
            {
                if ((iTemp >> i & 1) == 1)
                {
                    remoteFuncitons.Add(iSettingCnt);
                }
                iSettingCnt += 1;
            }

            //13番目のコマンドの8Bit目は”任意設定”のフラグに使われる。
            if ((iTemp >> 7) == 1)
            {
                // A two-digit hex field is at most 0xFF, so iTemp >> 7 is 1 only when bit 7 is
                // set. "81" sets the flexible flag and also selects function 96.
                isFlexible = true;
            }
            else
            {
                isFlexible = false;
            }

            // True follows any matching command, as no status byte is checked here.
            return true;

        }

        /// <summary>
        /// 遠隔信号詳細設定確認　分析
        /// </summary>
        /// <remarks>
        ///		Note			：  MNETユニットユーティリティから移行。
        /// </remarks>
        public static bool AHCRemoteIODetailSettingMon(string rcvCommand, int ioNo, bool isFlexible, out RemoteIOTableModel remoteIOTableData)
        {
            // parameter carries ioNo and, later, commandNo; its Find predicates select the table
            // entry below.
            var parameter = new RemoteIOFindParameter();
            parameter.ioNo = ioNo;
            remoteIOTableData = new RemoteIOTableModel();
            
            // 入力値が不正
            if (rcvCommand == null) 
            { return false;  }

            MnetCommand rcvCode = new MnetCommand(rcvCommand);
            // 受信データが違う
            if (rcvCode.HD + rcvCode.CM != MnetRecieveCommands.AHCRemoteIODetailSettingMon) 
            { return false; }

            //rcvCode.OP[1]（結果ステータス）で判定する
            if (rcvCode.OP[1] == MnetCmdParameter.NG_BYTE)
            { return false; }

            // IO番号
            // ※非対応なら-１になり、IO番号判定で抜ける
            List<int> targetAddressList = new List<int>();
            // OP[3] must echo the requested I/O number; any other value returns false with an
            // empty model.
            if ((int)Conversion.Val("&H" + rcvCode.OP[3]) != parameter.ioNo)
            { return false; }

            // 0-250ブロック判定
            Int32 iBlockAdr;
            Int32 iBlock;

            iBlock = (Int32)Conversion.Val("&H" + rcvCode.OP[4]);       // OP[4]バイナリを10進数に変換

            // Only the lowest five bits of OP[4] are tested, from 0x10 downward, so the highest
            // set bit wins. For example, 0x06 gives 150.
            if ((iBlock & 0x10) == 0x10)
            {
                iBlockAdr = 250;
            }
            else if ((iBlock & 0x8) == 0x8)
            {
                iBlockAdr = 200;
            }
            else if ((iBlock & 0x4) == 0x4)
            {
                iBlockAdr = 150;
            }
            else if ((iBlock & 0x2) == 0x2)
            {
                iBlockAdr = 100;
            }
            else if ((iBlock & 0x1) == 0x1)
            {
                iBlockAdr = 50;
            }
            else
            {
                iBlockAdr = 0;
            }

            // 各ブロックにある対象アドレスを判定してリストに格納する
            Int32 i;
            // j starts at 1, so addresses are 1-based within a block of 50.
            Int32 j = 1;
            for (Int32 iP5 = 5; iP5 < 11; iP5++)
            {
                // OP[5] to OP[10] supply positions 1 to 48, read least-significant bit first.
                i = (Int32)Conversion.Val("&H" + rcvCode.OP[iP5]);    //OP[5～10]バイナリを10進数に変換

                // それぞれ8桁見る
                for (Int32 iJ = 0; iJ < 8; iJ++)
                {
                    // For example, with block base 100, OP[5] = "03" adds addresses 101 and 102.
                    if ((i >> iJ & 1) == 1)
                    {
                        // ブロックに合わせてアドレスを加算する
                        targetAddressList.Add(j + iBlockAdr);
                    }
                    j += 1;
                }
            }

            // 255ブロック
            i = (Int32)Conversion.Val("&H" + rcvCode.OP[11]);      // OP[11]バイナリを10進数に変換
            // 下位２桁のみ見る
            for (Int32 j2 = 0; j2 < 2; j2++)
            {
                // The low 2 bits of OP[11] give positions 49 and 50, so base 200 reaches address
                // 250.
                if ((i >> j2 & 1) == 1)
                {
                    // ブロックに合わせてアドレスを加算する
                    targetAddressList.Add(j + iBlockAdr);
                }
                j += 1;
            }

            // 入力選択コンテンツ、または出力選択コンテンツ
            Int32 iContents = (Int32)Conversion.Val("&H" + rcvCode.OP[12]);

            // 混在 OR or AND判定
            Int32 iMix = (Int32)Conversion.Val("&H" + rcvCode.OP[13]);

            bool isUseMixOn_MixAnd;     // 混在ON
            AHCRemoteIOSettingTable.AndOr mixAnd;

            // Bit 0 of OP[13] turns mixing on, and bit 1 then chooses AND (set) or OR (clear).
            if ((iMix & 0x1) == 0x1)
            {
                // 混在あり
                isUseMixOn_MixAnd = true;
                if ((iMix & 0x2) == 0x2)
                {
                    // 混在AND
                    mixAnd = AHCRemoteIOSettingTable.AndOr.AND;
                }
                else
                {
                    // 混在OR
                    mixAnd = AHCRemoteIOSettingTable.AndOr.OR;
                }
            }
            else
            {
                // 混在なし
                isUseMixOn_MixAnd = false;
                // With mixing off, AND is stored, and IsUseAndOr below is false.
                mixAnd = AHCRemoteIOSettingTable.AndOr.AND;

            }

            // OP[13]とOP[11]からコマンド番号を算出する
            string mixeROrCode = rcvCode.OP[13];
            // Convert.ToInt32 with base 16 throws FormatException on non-hex text, where Val would
            // stop quietly.
            Int32 mixeROrCodeIntValue = Convert.ToInt32(mixeROrCode, 16);

            // Bits 5 and 6 (mask 0x60) are kept in place here.
            Int32 functionNumberForMatchOP12 = mixeROrCodeIntValue & 0b01100000;
            // Bits 2 and 3 (mask 0x0C) are kept in place here.
            Int32 logicalOpForMatchOP13 = mixeROrCodeIntValue & 0b00001100;

            // For example, OP[13] = 0x6C gives (0x60 << 1) + (0x0C << 2) = 192 + 48 = 240.
            Int32 logicalOp = ((functionNumberForMatchOP12 << 1) + (logicalOpForMatchOP13 << 2));
            Int32 touchNoForMatchOP11 = Convert.ToInt32(rcvCode.OP[11], 16);
            // The upper nibble of OP[11] is used, so "35" gives 3.
            Int32 touchNoForMatchOP11withZeroIfNoIO = (touchNoForMatchOP11 & 0b11110000) >> 4;

            // Continuing the example, commandNo = 240 + 3 = 243.
            parameter.commandNo = (logicalOp + (touchNoForMatchOP11withZeroIfNoIO));

            // 入出力判定
            if (isFlexible)
            {
                // In flexible mode, the entry is matched with FindExactlyCommandNo. The object
                // returned by DeepCopy, not the table entry, gets the fields set below.
                remoteIOTableData = Common.BralefenCommon.DeepCopy<RemoteIOTableModel>(AHCRemoteIOSettingTable.FlexibleRemoteIOTable.Find(parameter.FindExactlyCommandNo));
                remoteIOTableData.SettingCount = 1;
            }
            else
            {
                // In non-flexible mode, the standard table is searched with
                // FindExactlyLogicalOpNoOnly instead.
                remoteIOTableData = Common.BralefenCommon.DeepCopy<RemoteIOTableModel>(AHCRemoteIOSettingTable.RemoteIOTable.Find(parameter.FindExactlyLogicalOpNoOnly));
                remoteIOTableData.SettingCount = 1;
            }
              
            // The requested I/O number and the decoded address list replace what the table entry
            // held.
            remoteIOTableData.IONo = parameter.ioNo;
            remoteIOTableData.AddressList = targetAddressList;
            remoteIOTableData.IsUseAndOr = isUseMixOn_MixAnd;

            //375740 アドレス無し且つ機能項目が機器とアドレス順設定で設定されてる場合、R/C=ONで確定させる。
            if (remoteIOTableData.IsAddressSettingSwitch && remoteIOTableData.AddressList.Count == 0)
            {
                // An entry flagged IsAddressSettingSwitch that decoded no addresses is forced to
                // remote control on.
                remoteIOTableData.IsRC = true;
            }

            // Contents is rebuilt with the table's ContentsKind, the OP[12] value and an empty
            // string.
            remoteIOTableData.Contents = new AHCRemoteIOSettingTable.ContentsModel(remoteIOTableData.Contents.ContentsKind, iContents, "");
            remoteIOTableData.AndOr = mixAnd;
            // True means remoteIOTableData is the looked-up entry updated with this reply's
            // fields.
            return true;
        }
    }
}
