/*
 * Decodes monitoring replies received over Mnet into model objects and plain values, one static
 * method per reply type in this part of the partial class. Each decoder builds an MnetCommand from
 * the reply text, checks the command identity against a MnetRecieveCommands constant (by comparing
 * HD plus CM, by prefix, or through CheckResponse or IsExpectedCommand), then reads individual OP
 * fields as bit masks, concatenated digits or sentinel codes. Out parameters are assigned defaults
 * before any check, so a caller always gets a usable value even when the method reports failure.
 * Results come back as a bool or as a MnetCommandAnalyzerResult that separates a missing reply
 * (NG_NoAnswer) from a malformed one (NG_BadAnswer). The methods share no state and need no
 * particular call order. A few of them, such as OperationStatusMonRes and TempAirMonRes, read
 * fixed character positions of the raw string with Strings.Mid instead of building an MnetCommand.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCStatusMonitor;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// The Mnet Command Analyzer
    /// </summary>
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        /// ARC602 Input端子状態監視(DI)
        /// </summary>
        /// <param name="rcmCommand"></param>
        /// <param name="inputPortStatus"></param>
        /// <returns></returns>
        public static bool AHCInputPortStatusMonRes(string rcvCommand, out List<AHCPortStatusValueModel> inputPortStatus)
        {
            // Number of ports carried by OP[1], OP[2] and OP[3] in turn, so a decoded reply always
            // yields 7 + 8 + 5 = 20 entries, numbered 1 to 20.
            int[] infoPortNums = { 7, 8, 5 };
            // The list is created before any check, so callers get an empty list rather than null
            // whenever the method returns false.
            inputPortStatus = new List<AHCPortStatusValueModel>();
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand);

            // チェック
            if ((command.HD + command.CM) != MnetRecieveCommands.AHCInputPortStatusMon)
            {
                return false;
            }

            // 「FF」時は受信なし
            if ((int)Conversion.Val(Mnet.tv.cue() + command.OP[1]) >= 0x80)
            {
                return false;
            }

            // ID-ver1.09想定
            {
                // 機能ボタン・DIテストでPort表示が表示されなかった不具合改修（機能ボタン・DIテストでPort表示は存在していたが、値の表示が出来ていなかった）
                var portNo = 1;
                // Port numbers run on across the three fields: OP[1] supplies ports 1–7, OP[2]
                // ports 8–15 and OP[3] ports 16–20. Bits above each field's count are ignored.
                for (int i = 1; i <= 3; i++)
                {
                    // Each field is parsed with Conversion.Val after the Mnet.tv.cue() value is
                    // put in front of it. Val does not throw on unreadable text; it returns 0,
                    // which shows every port in that group as 0.
                    var bits = (int)Conversion.Val(Mnet.tv.cue() + command.OP[i]);
                    for (int j = 0; j < infoPortNums[i - 1]; ++j)
                    {
                        // Bit j of the field becomes the port state 0 or 1. For example, if OP[2]
                        // parses to 5 (binary 101), ports 8 and 10 get 1 and ports 9 and 11–15 get
                        // 0.
                        var portInfo = new AHCPortStatusValueModel(portNo, (bits >> j) & 0x01);
                        inputPortStatus.Add(portInfo);
                        portNo++;
                    }
                }
            }
            // True only after all 20 entries have been added. The earlier exits leave the list
            // empty.
            return true;
        }

        /// <summary>
        /// ARC602 Output端子状態監視(DO)
        /// </summary>
        /// <param name="rcmCommand"></param>
        /// <param name="outputPortStatus"></param>
        /// <returns></returns>
        public static bool AHCOutputPortStatusMonRes(string rcvCommand, out List<AHCPortStatusValueModel> outputPortStatus)
        {
            // Same 7/8/5 split as the input version, so outputs are also numbered 1 to 20.
            int[] infoPortNums = { 7, 8, 5 };
            outputPortStatus = new List<AHCPortStatusValueModel>();
            if (rcvCommand == null)
            {
                return false;
            }
            // Unlike the Dc* decoders below, the reply is not upper-cased here, so the identity
            // check compares the text as received.
            MnetCommand command = new MnetCommand(rcvCommand);

            // チェック
            if ((command.HD + command.CM) != MnetRecieveCommands.AHCOutputPortStatusMon)
            {
                return false;
            }

            // 「FF」時は受信なし
            if ((int)Conversion.Val(Mnet.tv.cue() + command.OP[1]) >= 0x80)
            {
                return false;
            }

            // ID-ver1.09想定
            {
                // 機能ボタン・DIテストでPort表示が表示されなかった不具合改修（機能ボタン・DIテストでPort表示は存在していたが、値の表示が出来ていなかった）
                var portNo = 1;
                // Same unpacking as AHCInputPortStatusMonRes, but it is accepted only under the
                // AHCOutputPortStatusMon identity. A reply of the other type returns false with an
                // empty list.
                for (int i = 1; i <= 3; i++)
                {
                    var bits = (int)Conversion.Val(Mnet.tv.cue() + command.OP[i]);
                    for (int j = 0; j < infoPortNums[i - 1]; ++j)
                    {
                        // Each entry pairs the running port number with one bit of the current
                        // field, least significant bit first.
                        var portInfo = new AHCPortStatusValueModel(portNo, (bits >> j) & 0x01);
                        outputPortStatus.Add(portInfo);
                        portNo++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///  DI運転状態監視 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="chState"></param>
        /// <returns></returns>
        public static bool DcInputOperationMonRes(string rcvCmdStr, out List<DcOperationInputStatusModel> inputStatusList)
        {
            // The list starts empty and gains exactly six entries only when the identity matches,
            // so a false return always leaves it empty.
            inputStatusList = new List<DcOperationInputStatusModel>();
            if (rcvCmdStr == null)
            {
                return false;
            }
            // The reply is upper-cased before parsing, so letter case in the received text does
            // not affect the identity comparison or the field values.
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.DcInputOperationMon)
            {
                // Channels 1–6 come from OP[1] through OP[6]. List index 0 holds channel 1.
                for (int i = 1; i <= 6; ++i)
                {
                    var inputStatus = new DcOperationInputStatusModel();
                    // Only bits 0 and 1 of each field are used. A field of 3 yields Run with
                    // Abnormal, 2 yields Stop with Abnormal, and 0 yields Stop with Normal.
                    int nVal = (int)Conversion.Val(Mnet.tv.cue() + rcvCmd.OP[i]);
                    if ((nVal & 0x01) != 0)
                    {
                        inputStatus.InputState = DcOperationInputStatusModel.InputStatus.Run;
                    }
                    else
                    {
                        inputStatus.InputState = DcOperationInputStatusModel.InputStatus.Stop;
                    }
                    if ((nVal & 0x02) != 0)
                    {
                        inputStatus.AbnormalState = DcOperationInputStatusModel.AbnormalStatus.Abnormal;
                    }
                    else
                    {
                        inputStatus.AbnormalState = DcOperationInputStatusModel.AbnormalStatus.Normal;
                    }

                    // One model is added per channel in channel order, so callers can index the
                    // list by channel number minus one.
                    inputStatusList.Add(inputStatus);
                }
                return true;
            }
            // Any other command identity is treated as not this reply. The list stays empty.
            return false;
        }

        /// <summary>
        ///  汎用入力監視 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="bitData"></param>
        /// <param name="bitDataOpt"></param>
        /// <returns></returns>
        public static bool OldEnvMcGeneralPurposeInputMonRes(string rcvCmdStr, out int bitData, out int bitDataOpt)
        {
            // Both masks are zeroed first, so a false return reports no bits set.
            bitData = 0;
            bitDataOpt = 0;
            if (rcvCmdStr == null)
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.GeneralPurposeInputMon)
            {
                // OP[2] and OP[3] are joined through the pattern from Mnet.tv.edm() and parsed as
                // one number for the main bit mask.
                bitData = (int)(Conversion.Val(string.Format(Mnet.tv.edm(), rcvCmd.OP[2], rcvCmd.OP[3])));
                // OP[4] and OP[5] form the optional mask the same way, so a reply of this type
                // fills both values at once.
                bitDataOpt = (int)(Conversion.Val(string.Format(Mnet.tv.edm(), rcvCmd.OP[4], rcvCmd.OP[5])));
                return true;
            }
            return false;
        }

        /// <summary>
        ///  汎用出力監視 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="bitData"></param>
        /// <returns></returns>
        public static bool OldEnvMcGeneralPurposeOutputMonRes(string rcvCmdStr, out int bitData)
        {
            bitData = 0;
            if (rcvCmdStr == null)
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.OldEnvMcGeneralPurposeOutputMon)
            {
                // Only OP[2] and OP[3] are read. This reply type carries no optional mask.
                bitData = (int)(Conversion.Val(string.Format(Mnet.tv.edm(), rcvCmd.OP[2], rcvCmd.OP[3])));
                return true;
            }
            return false;
        }
        /// <summary>
        /// オンサイト調整入力運転状態監視受 要求応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static bool OldDDCOnsiteInputMonRes(string rcvCmdStr)
        {
            if (rcvCmdStr == null)
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            // Only the identity is checked; no field is read. True just confirms that a
            // GeneralPurposeInputMon reply arrived.
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.GeneralPurposeInputMon)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///   汎用入力制御(VD)信号監視
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool VdGeneralInputMonRes(string rcvCmdStr, out OldVdInputOutputModel.ContactState state)
        {
            state = OldVdInputOutputModel.ContactState.None;
            // An empty string is rejected here as well as null, before MnetCommand is built.
            if ((rcvCmdStr == null) || (rcvCmdStr == ""))
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.GeneralPurposeInputMon)
            {
                // OP[5] is matched against two codes: the Mnet.tv.cud() value means OFF and the
                // Mnet.tv.cux() value means ON.
                if (rcvCmd.OP[5] == Mnet.tv.cud())
                {
                    state = OldVdInputOutputModel.ContactState.OFF;
                }
                else if (rcvCmd.OP[5] == Mnet.tv.cux())
                {
                    state = OldVdInputOutputModel.ContactState.ON;
                }
                else
                {
                    state = OldVdInputOutputModel.ContactState.None;
                }
                // Any other OP[5] still returns true with None, so true means the reply type
                // matched, not that the contact state was recognised.
                return true;
            }
            return false;
        }


        /// <summary>
        ///  DO運転状態監視
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="chState"></param>
        /// <returns></returns>
        public static bool DcOutputOperationMonReqRes(string rcvCommand, ref DcOperationOutputStatusModel[] chState)
        {
            // chState is supplied and owned by the caller and is updated in place. It must hold at
            // least six non-null elements, and on false it is left untouched.
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
            if ((command.HD + command.CM) == MnetRecieveCommands.DcOutputOperationMon)
            {
                // Channels 1–6 map to chState[0]–chState[5], each read from OP[i].
                for (int i = 1; i <= 6; i++)
                {
                    // Only bit 0 decides the state: an even value means Stop and an odd value
                    // means Run. All other bits are ignored.
                    if (((int)Conversion.Val(Mnet.tv.cue() + command.OP[i]) & 0x01) == 0)
                    {
                        chState[i - 1].State = DcOperationOutputStatusModel.OutputStatus.Stop;
                    }
                    else
                    {
                        chState[i - 1].State = DcOperationOutputStatusModel.OutputStatus.Run;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        ///  汎用入力監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="OptionValue"></param>
        /// <returns></returns>
        public static bool GeneralPurposeInputMonRes(string rcvCmdStr, out OldDCOnsiteAdjusetmentModel.OptionKind OptionValue)
        {
            OptionValue = OldDCOnsiteAdjusetmentModel.OptionKind.None;
            if (rcvCmdStr == null)
            {
                return false;
            }

            string OP5;
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.GeneralPurposeInputMon)
            {
                // OP[5] is read with the same cud()/cux() codes as VdGeneralInputMonRes, but the
                // result is mapped to the option kind of the on-site adjustment model.
                OP5 = rcvCmd.OP[5];

                if (OP5 == Mnet.tv.cud())
                {
                    OptionValue = OldDCOnsiteAdjusetmentModel.OptionKind.OFF;
                }
                else if (OP5 == Mnet.tv.cux())
                {
                    OptionValue = OldDCOnsiteAdjusetmentModel.OptionKind.ON;
                }
                else
                {
                    OptionValue = OldDCOnsiteAdjusetmentModel.OptionKind.None;
                }
                // True once the identity matched, even when OP[5] was neither code and the value
                // stays None.
                return true;
            }
            return false;
        }

        /// <summary>
        ///  On-Site-DOASサーボLEVモニタ応答
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="lalveLevel"></param>
        /// <returns></returns>
        public static bool DOASLevMonRes(string rcvCommand, out int levLevel)
        {
            levLevel = 0;

            // Null and empty replies are both rejected before parsing, and levLevel stays 0.
            if (string.IsNullOrEmpty(rcvCommand)) { return false; }

            var command = new MnetCommand(rcvCommand);
            // The identity is tested as a prefix of the rebuilt command text rather than by
            // comparing HD plus CM.
            if (!command.ToString().StartsWith(MnetRecieveCommands.DOASLevMonRes)) { return false; }
            // OP[3] and OP[4] are joined as decimal digits, so "01" and "23" give 123. The parse
            // is not guarded, so non-decimal text throws out of this method.
            levLevel = int.Parse(command.OP[3] + command.OP[4]);

            return true;
        }

        /// <summary>
        ///  弁開度監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="lalveLevel"></param>
        /// <param name="fixRel"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult ValveOpenMonRes(string rcvCmdStr, out int lalveLevel, out eValveFixRelease fixRel)
        {
            lalveLevel = 0;
            fixRel = eValveFixRelease.Release;

            // Null or empty input counts as no answer, not as a bad answer.
            if (string.IsNullOrEmpty(rcvCmdStr)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }
            var command = new MnetCommand(rcvCmdStr);
            // A reply of another type is also reported as NG_NoAnswer, the same as no reply at
            // all.
            if (!command.ToString().StartsWith(MnetRecieveCommands.ValveOpenMon)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }

            // At least six OP entries are needed because OP[5] is read below. A shorter reply is
            // reported as a bad answer, not an exception.
            if (command.OP.Count < 6) { return MnetCommandAnalyzerResult.NG_BadAnswer; }

            try
            {
                // The opening comes from OP[1] and OP[2] joined as decimal digits. For example,
                // "00" and "45" give 45.
                lalveLevel = int.Parse(command.OP[1] + command.OP[2]);
                // The fix/release flag is OP[5] cast straight to the enum. Any integer is
                // accepted, including ones with no named member.
                fixRel = (eValveFixRelease)int.Parse(command.OP[5]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }


        /// <summary>
        ///  bit信号監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="region"></param>
        /// <param name="fixRel"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult ValveMonRes(string rcvCmdStr, out eValveRegion region, out eFixRelease fixRel, out eValveOnOff onOff)
        {
            // Defaults are set first, so every result other than OK leaves region and fixRel at
            // Null1 and onOff at OFF.
            region = eValveRegion.Null1;
            fixRel = eFixRelease.Null1;
            onOff = eValveOnOff.OFF;

            //コマンドの解析
            var command = new MnetCommand(rcvCmdStr);
            // Unlike ValveOpenMonRes, empty input is not screened first; it reaches this prefix
            // test and is reported as NG_NoAnswer if it does not match.
            if (!command.ToString().StartsWith(MnetRecieveCommands.ValveMon)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }

            try
            {
                // The three fields are decoded in fixed order, OP[1] to OP[3]. A parse failure
                // part way through returns NG_BadAnswer, but the values already assigned stay in
                // the out parameters.
                fixRel = (eFixRelease)int.Parse(command.OP[1]);
                region = (eValveRegion)int.Parse(command.OP[2]);
                onOff = (eValveOnOff)int.Parse(command.OP[3]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 冷媒回路温度監視（要求応答）
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult MonitorRefSystemTempRes(string rcvCmdStr, out double temp)
        {
            temp = 0.0;

            // The identity check against the Mnet.tv.ejg() code happens first, so a mismatched or
            // missing reply leaves temp at 0.0 and returns NG_NoAnswer.
            if (!IsExpectedCommand(rcvCmdStr, Mnet.tv.ejg()))
                return MnetCommandAnalyzerResult.NG_NoAnswer;

            MnetCommand cmd = new MnetCommand(rcvCmdStr);

            try
            {
                // OP[3] and OP[4] are joined and decoded by ParseSignedBcd. Any exception it
                // throws is reported as NG_BadAnswer.
                temp = ParseSignedBcd(cmd.OP[3] + cmd.OP[4]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        ///  コンプレッサトータル起動回数 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult StartupCountMonRes(UnitAtrInfo unitAtrInfo, string rcvCmdStr, out CompTotalCount ret, eStartupCountParts? p1 = null, eStartupCountParts? p2 = null)
        {
            //DTRのアトリの運転時間に関しては圧縮機の情報は返さないので
            //共通化のため強制的にNullをパラメータに入れている
            if (unitAtrInfo != null && UnitAttribute.IsDTR(unitAtrInfo.AttributeCode, unitAtrInfo.KisyuCode))
            {
                // Clearing p1 and p2 disables the part-code checks below, so for DTR units both
                // counts are taken from the reply without matching OP[1] or OP[5].
                p1 = null;
                p2 = null;
            }

            ret = new CompTotalCount();
            var rcvCmd = new MnetCommand(rcvCmdStr);

            // CheckResponse decides the identity and any non-OK result is passed back unchanged.
            // ret is already a fresh CompTotalCount at that point.
            var isOk = rcvCmd.CheckResponse(MnetRecieveCommands.CompTotalCountMonRes);
            if (isOk != MnetCommandAnalyzerResult.OK) { return isOk; }

            try
            {
                int tmp;

                // When p1 is given, OP[1] must equal p1's numeric value formatted with the
                // Mnet.tv.csp() pattern. On a mismatch the empty branch leaves Comp1 null, and
                // TryParseBcd is called with bounds 2 and 4 only when it matches.
                if (p1.HasValue && ((int)p1.Value).ToString(Mnet.tv.csp()) != rcvCmd.OP[1])
                {

                }
                else if (TryParseBcd(rcvCmd, 2, 4, out tmp))
                {
                    // Comp1 is set only when TryParseBcd succeeds. A failed parse leaves it null
                    // rather than 0.
                    ret.Comp1 = tmp;
                }

                if (p2.HasValue && ((int)p2.Value).ToString(Mnet.tv.csp()) != rcvCmd.OP[5])
                {

                }
                else if (TryParseBcd(rcvCmd, 6, 8, out tmp))
                {
                    ret.Comp2 = tmp;
                }
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // At least one compressor value must be decoded. If both part checks fail or both
            // parses fail, the reply counts as bad even though its identity matched.
            return (ret.Comp1 == null && ret.Comp2 == null) ? MnetCommandAnalyzerResult.NG_BadAnswer : MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// Classifies the two characters at 1-based positions 5–6 of the raw reply. Strings.Mid
        /// returns an empty string when the reply is shorter than five characters, and that case
        /// falls into Unsupported.
        /// </summary>
        public static void OperationStatusMonRes(string rcvCommand, out UpdateOperationStatus.OperationStatus operationStatus)
        {
            UpdateOperationStatus.OperationStatus returnVaue = UpdateOperationStatus.OperationStatus.Others;
            // Strings.Mid is 1-based, so this reads the fifth and sixth characters of the reply
            // without building an MnetCommand or checking its identity.
            string strStatus = Strings.Mid(rcvCommand, 5, 2);
            if ((strStatus == Mnet.tv.cud()))
            {
                returnVaue = UpdateOperationStatus.OperationStatus.Stop;
            }
            else if ((strStatus == Mnet.tv.ecl()))
            {
                returnVaue = UpdateOperationStatus.OperationStatus.Abnomal;
            }
            else if ((strStatus == "") || (strStatus == Mnet.tv.cup()))
            {
                // Any code that matches none of the stop, abnormal or unsupported codes, including
                // unexpected text, is reported as Operation.
                returnVaue = UpdateOperationStatus.OperationStatus.Unsupported;
            }
            else
            {
                returnVaue = UpdateOperationStatus.OperationStatus.Operation;
            }
            operationStatus = returnVaue;
        }

        /// <summary>
        /// Decodes a packed signed temperature from two byte fields at character positions 7–8 (i)
        /// and 9–10 (v). It assumes a reply long enough to hold them and does not check the command
        /// identity.
        /// </summary>
        public static void TempAirMonRes(string rcvCommand, out double temperature)
        {
            double gTempVal = 999;
            int i;
            int v;
            // Both fields are parsed with the Mnet.tv.cue() value in front, then turned back into
            // text and parsed again as an int.
            i = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());
            v = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 9, 2)).ToString());
            // The low nibble of v gives tenths and its high nibble gives units. The low nibble of
            // i gives tens, bits 4–6 of i give hundreds, and bit 7 of i is the sign.
            gTempVal = (v & 0x0f) * 0.1f;

            gTempVal = gTempVal + (v >> 4);

            gTempVal = gTempVal + (i & 0x0f) * 10;

            // For example, i = 0x12 and v = 0x34 give 0.4 + 3 + 20 + 100 = 123.4, and i = 0x92
            // with the same v gives -123.4.
            gTempVal = gTempVal + ((i & 0x70) >> 4) * 100;

            if ((i & 0x80) > 0)
            {
                gTempVal = gTempVal * (-1);
            }
            temperature = gTempVal;
        }

        /// <summary>
        /// Returns the numeric value of characters 5–6 of the raw reply, parsed like the fields
        /// elsewhere in this file. No identity or length check is made.
        /// </summary>
        public static void OperationStatusMonResOP1(string rcvCommand, out int operationStatus)
        {
            int returnVaue;
            returnVaue = (int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 5, 2));
            operationStatus = returnVaue;
        }


        /// <summary>
        /// 目標温度監視の応答解析処理を行います。
        /// </summary>
        /// <param name="rcvCommand"> 取得コマンド</param>
        /// <param name="channelNo"> ch番号</param>
        /// <param name="environmentalMeasurementValue"> 環境計測値</param>
        public static bool AHCEnvironmentalMeasurementMonRes(string rcvCommand, int channelNo, out AHCEnvironmentalMeasurementValueModel environmentalMeasurementValue)
        {
            // A placeholder model with channel 0, an empty temperature and alarm 0 is returned on
            // every false path, so the out value is never null.
            environmentalMeasurementValue = new AHCEnvironmentalMeasurementValueModel(0, "", 0);
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand);

            // チェック
            if ((command.HD + command.CM) != MnetRecieveCommands.AHCEnvironmentalMeasurementMon)
            {
                return false;
            }

            // 「Full」時は受信なし
            if (command.OP[1] == Mnet.tv.cup())
            {
                return false;
            }

            // ch番号チェック
            if ((int)Conversion.Val(Mnet.tv.cue() + command.OP[3]) != channelNo)
            {
                // A reply for a different channel is rejected even though its identity matched.
                // Callers must pass the channel they asked for.
                return false;
            }

            // The temperature is kept as text: OP[4] and OP[5] are joined through the
            // Mnet.tv.cts() pattern and not converted to a number here.
            var temperature = string.Format(Mnet.tv.cts(), command.OP[4], command.OP[5]);
            // The alarm status is taken from OP[6] in the same prefixed Val form as the channel
            // number.
            var alarmStatus = (int)Conversion.Val(Mnet.tv.cue() + command.OP[6]);

            environmentalMeasurementValue = new AHCEnvironmentalMeasurementValueModel(channelNo, temperature, alarmStatus);
            return true;
        }

        /// <summary>
        /// 出力端子アナログ設定状態監視の応答解析処理を行います。
        /// </summary>
        /// <param name="rcvCommand"> 取得コマンド</param>
        /// <param name="outputAnalogStatusValue"> 出力端子アナログ設定状態値リストモデル</param>
        public static bool AHCOutputAnalogStatusMonRes(string rcvCommand, out List<AHCOutputAnalogStatusValueModel> outputAnalogStatusValue)
        {
            outputAnalogStatusValue = new List<AHCOutputAnalogStatusValueModel>();
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand);

            // チェック
            if ((command.HD + command.CM) != MnetRecieveCommands.AHCOutputAnalogStatusMon)
            {
                return false;
            }

            // 「FF」時は受信なし
            if (command.OP[1] == Mnet.tv.cup())
            {
                return false;
            }

            // Exactly two entries are produced, from OP[1] and OP[2], in that order.
            for (int i = 1; i <= 2; ++i)
            {
                // Each field is stored as the parsed integer. An unreadable field becomes 0 rather
                // than failing the call.
                var status = new AHCOutputAnalogStatusValueModel((int)Conversion.Val(Mnet.tv.cue() + command.OP[i]));
                outputAnalogStatusValue.Add(status);
            }
            return true;
        }

        /// <summary>
        /// リモートIOデータ監視の応答解析処理を行います。
        /// </summary>
        /// <param name="rcvCommand"> 取得コマンド</param>
        /// <param name="remoteIONo"> リモートIO No.</param>
        /// <param name="remoteIOStatusValue"> リモートIO接続状態値</param>
        public static bool AHCRemoteIOStatusMonRes(string rcvCommand, int remoteIONo, out AHCRemoteIOStatusValueModel remoteIOStatusValue)
        {
            remoteIOStatusValue = new AHCRemoteIOStatusValueModel(0, "");
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand);

            // チェック
            if ((command.HD + command.CM) != MnetRecieveCommands.AHCRemoteIOStatusMon)
            {
                return false;
            }

            // 「FF」時は受信なし
            if (command.OP[1] == Mnet.tv.cup())
            {
                return false;
            }

            // remoteIONoチェック
            if ((int)Conversion.Val(Mnet.tv.cue() + command.OP[3]) != remoteIONo)
            {
                return false;
            }

            // As with the environmental measurement, OP[4] and OP[5] are combined into a string
            // through the Mnet.tv.cts() pattern, and the requested remoteIONo is echoed into the
            // model.
            var linkStatus = string.Format(Mnet.tv.cts(), command.OP[4], command.OP[5]);

            remoteIOStatusValue = new AHCRemoteIOStatusValueModel(remoteIONo, linkStatus);
            return true;
        }

        /// <summary>
        /// コンプレッサトータル運転時間 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="opeTime"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult OperationTimeMonRes(UnitAtrInfo unitAtrInfo, string rcvCmdStr, out CompTotalTime opeTime, eStartupCountParts? p1 = null, eStartupCountParts? p2 = null)
        {
            //DTRのアトリの運転時間に関しては圧縮機の情報は返さないので
            //共通化のため強制的にNullをパラメータに入れている
            if (unitAtrInfo != null && UnitAttribute.IsDTR(unitAtrInfo.AttributeCode, unitAtrInfo.KisyuCode))
            {
                p1 = null;
                p2 = null;
            }

            opeTime = new CompTotalTime();
            // A null reply means no answer and is reported before the command is parsed.
            if (rcvCmdStr == null) { return MnetCommandAnalyzerResult.NG_NoAnswer; }
            // Upper-casing follows the null check above, so ToUpper is never called on null.
            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // This reply is validated against the DcOperationTimeMon identity, the same constant
            // that DcOperationTimeMonRes uses.
            var isOk = command.CheckResponse(MnetRecieveCommands.DcOperationTimeMon);
            if (isOk != MnetCommandAnalyzerResult.OK) { return isOk; }

            try
            {
                int tmp;
                // The field layout differs from StartupCountMonRes: the part code for compressor 1
                // is OP[2] with TryParseBcd bounds 3 and 5, and for compressor 2 it is OP[9] with
                // bounds 10 and 12.
                if (p1.HasValue && ((int)p1.Value).ToString(Mnet.tv.csp()) != command.OP[2])
                {

                }
                else if (TryParseBcd(command, 3, 5, out tmp))
                {
                    opeTime.Comp1 = tmp;
                }

                if (p2.HasValue && (((int)p2.Value).ToString(Mnet.tv.csp())) != command.OP[9])
                {

                }
                else if (TryParseBcd(command, 10, 12, out tmp))
                {
                    opeTime.Comp2 = tmp;
                }
            }
            catch (Exception)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // Matches StartupCountMonRes: the result is a bad answer unless at least one of Comp1
            // or Comp2 was filled.
            return (opeTime.Comp1 == null && opeTime.Comp2 == null) ? MnetCommandAnalyzerResult.NG_BadAnswer : MnetCommandAnalyzerResult.OK;
        }


        /// <summary>
        ///  DO運転時間監視 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public static bool DcOperationTimeMonRes(string rcvCmdStr, ref int time)
        {
            // time is passed by ref and keeps the caller's value on every false return.
            if (rcvCmdStr == null)
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.DcOperationTimeMon)
            {
                // OP[3], OP[4] and OP[5] are joined and parsed with no prefix, so they are read as
                // plain decimal digits. For example, "00", "12" and "34" give 1234.
                time = (int)(Conversion.Val(rcvCmd.OP[3] + rcvCmd.OP[4] + rcvCmd.OP[5]));
                return true;
            }
            return false;
        }

        /// <summary>
        ///  計測値監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="value"></param>
        /// <param name="unitCode"></param>
        /// <returns></returns>
        public static bool OldEnvMcMeasurementMonRes(string rcvCmdStr, out int value, out int unitCode)
        {
            value = 0;
            unitCode = 0;
            if (rcvCmdStr == null)
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.OldEnvMcMeasurementMon)
            {
                //P/T対応（湿度対応）
                value = (int)(Conversion.Val(rcvCmd.OP[4] + rcvCmd.OP[5]));
                // value above is read as plain decimal from OP[4]+OP[5], but the unit code is
                // parsed with the Mnet.tv.cue() prefix, so the two fields are read in different
                // number forms.
                unitCode = (int)(Conversion.Val(Mnet.tv.cue() + rcvCmd.OP[6]));
                return true;
            }
            return false;
        }


        /// <summary>
        ///  運転状態監視
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="value"></param>
        /// <param name="unitCode"></param>
        /// <returns></returns>
        public static bool VdOperationStatusMonRes(string rcvCmdStr, out OldVdInputOutputModel.ContactState state)
        {
            state = OldVdInputOutputModel.ContactState.None;
            if ((rcvCmdStr == null) || (rcvCmdStr == ""))
            {
                return false;
            }
            MnetCommand rcvCmd = new MnetCommand(rcvCmdStr.ToUpper());
            if ((rcvCmd.HD + rcvCmd.CM) == MnetRecieveCommands.OperationStatusMon)
            {
                // OP[1] equal to the Mnet.tv.cud() code means Stop and the Mnet.tv.edn() code
                // means Run. The other decoders in this file do not use edn().
                if ((rcvCmd.OP[1] == Mnet.tv.cud()))
                {
                    state = OldVdInputOutputModel.ContactState.Stop;
                }
                else if ((rcvCmd.OP[1] == Mnet.tv.edn()))
                {
                    state = OldVdInputOutputModel.ContactState.Run;
                }
                else
                {
                    // Unrecognised codes still return true with None, the same rule as
                    // VdGeneralInputMonRes.
                    state = OldVdInputOutputModel.ContactState.None;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        ///  上下限履歴監視 要求応答
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="antiFlag"></param>
        /// <param name="currentType"></param>
        /// <param name="data"></param>
        /// <param name="chNo"></param>
        /// <returns></returns>
        public static bool LimitAlarmHistoryMonReqRes(string rcvCommand, ValueDisplayTypeModel.TempDisplayType currentType, ref LimitAlarmHistoryModel data, ref int chNo)
        {
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());

            if ((command.HD + command.CM) == MnetRecieveCommands.LimitAlarmHistoryMon)
            {
                // An OP[2] equal to the cup() code, or OP[2] and OP[3] both equal to the cud()
                // code, marks an empty history slot.
                if ((command.OP[2] == Mnet.tv.cup()) ||
                    ((command.OP[2] == Mnet.tv.cud()) && (command.OP[3] == Mnet.tv.cud())))
                {
                    // data is passed by ref, so the caller's variable becomes null while the
                    // method still returns true. Callers must check data for null before use.
                    data = null;
                }
                else
                {

                    // The channel number is parsed with no prefix, so OP[2] is read as plain
                    // decimal.
                    chNo = (int)(Conversion.Val(command.OP[2]));

                    int year, month, day, hour, minute, second;
                    // OP[5] holds the year offset from 2000, so "24" gives 2024. Months through
                    // seconds come from OP[6]–OP[10] in order.
                    year = (int)(Conversion.Val(command.OP[5])) + 2000;
                    month = (int)(Conversion.Val(command.OP[6]));
                    day = (int)(Conversion.Val(command.OP[7]));
                    hour = (int)(Conversion.Val(command.OP[8]));
                    minute = (int)(Conversion.Val(command.OP[9]));
                    second = (int)(Conversion.Val(command.OP[10]));
                    // DateTime throws ArgumentOutOfRangeException for an impossible date such as
                    // month 0. Nothing here catches it, so it reaches the caller.
                    data.Time = new DateTime(year, month, day, hour, minute, second);


                    // op3 is a bit field: bit 0 is detection or release, bits 1–2 are the level,
                    // bit 3 is minimum or maximum, and bit 4 is the switch output.
                    int op3 = (int)(Conversion.Val(Mnet.tv.cue() + command.OP[3]));
                    // The detection, level and min/max categories are decoded only when the low
                    // nibble is nonzero. Otherwise all three are set to None together.
                    if ((op3 & 0x0F) != 0)
                    {
                        if ((op3 & 0x01) == 0)
                        {
                            data.DRCategory = LimitAlarmHistoryModel.DetectionRelease.Release;
                        }
                        else
                        {
                            data.DRCategory = LimitAlarmHistoryModel.DetectionRelease.Detection;
                        }
                        // For example, op3 = 0x1B gives Detection (bit 0), Level1 (0x1B & 0x06 =
                        // 0x02), Maximum (bit 3) and Output (bit 4).
                        switch ((op3 & 0x06))
                        {
                            case 0x02:
                                data.LevelCategory = LimitAlarmHistoryModel.LimitLevel.Level1;
                                break;
                            case 0x04:
                                data.LevelCategory = LimitAlarmHistoryModel.LimitLevel.Level2;
                                break;
                            case 0x06:
                                data.LevelCategory = LimitAlarmHistoryModel.LimitLevel.Level3;
                                break;
                            default:
                                data.LevelCategory = LimitAlarmHistoryModel.LimitLevel.None;
                                break;
                        }
                        if ((op3 & 0x08) == 0)
                        {
                            data.MinMaxCategory = LimitAlarmHistoryModel.LimitCategory.Minimum;
                        }
                        else
                        {
                            data.MinMaxCategory = LimitAlarmHistoryModel.LimitCategory.Maximum;
                        }
                    }
                    else
                    {
                        data.DRCategory = LimitAlarmHistoryModel.DetectionRelease.None;
                        data.LevelCategory = LimitAlarmHistoryModel.LimitLevel.None;
                        data.MinMaxCategory = LimitAlarmHistoryModel.LimitCategory.None;
                    }
                    // The output flag is decoded outside the low-nibble test, so it is set even
                    // when the other categories are None.
                    if ((op3 & 0x10) == 0)
                    {
                        data.OutputCategory = LimitAlarmHistoryModel.SwitchOutput.NoOutput;
                    }
                    else
                    {
                        data.OutputCategory = LimitAlarmHistoryModel.SwitchOutput.Output;
                    }
                    //P/T対応（湿度対応）
                    if (command.OP[4] == Mnet.tv.cuo())
                    {
                        data.MeasureCategory = EnvMcMeasurementCategory.Humidity;
                    }
                    else if (command.OP[4] == Mnet.tv.cun())
                    {
                        data.MeasureCategory = EnvMcMeasurementCategory.Temperature;
                    }
                    else
                    {
                        data.MeasureCategory = EnvMcMeasurementCategory.None;
                    }

                    //温度計 温度値
                    string hex_value = (command.OP[11] + command.OP[12]);
                    // A value equal to the Mnet.tv.cvo() code means no measurement and gives a
                    // null MeasuredValue.
                    if (hex_value == Mnet.tv.cvo())
                    {
                        data.MeasuredValue = null;
                    }
                    else
                    {
                        // The field is in tenths: a parsed value of 253 becomes 25.3. The sign is
                        // handled by EnvMcUtility.ParseSignedStr.
                        double targetValue = EnvMcUtility.ParseSignedStr(hex_value) * 0.1;

                        switch (data.MeasureCategory)
                        {
                            case EnvMcMeasurementCategory.Humidity:
                                data.MeasuredValue = targetValue;
                                break;
                            case EnvMcMeasurementCategory.Temperature:
                                // Only temperatures are passed through the display-type conversion
                                // with currentType. Humidity is stored unconverted, and an unknown
                                // category gives null.
                                data.MeasuredValue = EnvMcUtility.ConvertCelToFahUseDispType(currentType, targetValue);
                                break;
                            default:
                                data.MeasuredValue = null;
                                break;
                        }
                    }
                }
                return true;
            }
            return false;
        }

    }
}
