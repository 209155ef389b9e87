/*
 * Parses received Mnet command strings into status results, flags and models. Each public method
 * either wraps the text in an MnetCommand or slices it with 1-based Strings.Mid, checks that the
 * header plus command code (or a string prefix) matches an expected MnetRecieveCommands value, and
 * then reads OP fields or fixed character positions. Hex fields become numbers either through
 * Microsoft.VisualBasic.Conversion.Val with an "&H" prefix or through int/byte parsing with
 * NumberStyles.AllowHexSpecifier. ICFunctionMonRes runs a fixed set of private per-feature helpers
 * that each fill their own properties of one shared ICFunctionMonitorModel. The version and
 * unit-attribute parsers likewise hand off to a shared private parser or to the newest
 * UnitAtrMonRes overload. The methods shown keep no state between calls; results go back only
 * through return values and out or ref parameters.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;
using System.Globalization;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OldDCOnsiteAdjusetmentModel;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        ///    受信コマンドから運転制御の状態を取得するメソッド。
        /// </summary>
        /// <param name="rcvCmdStr">受信した運転制御コマンド文字列。</param>
        /// <param name="controlReturn">運転制御の状態。</param>
        public static bool OcOperationControlRes( string rcvCmdStr, out ReturnKind controlReturn )
        {
            // Set first so the out value is defined on every return path, including the null and
            // wrong-command cases that return false.
            controlReturn = ReturnKind.None;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // The string is upper-cased before parsing, so the comparisons below see the same text
            // whatever letter case the reply used.
            var command = new MnetCommand(rcvCmdStr.ToUpper());
            // HD and CM are joined and compared as one string; any other command leaves
            // controlReturn at None and returns false.
            if (command.HD + command.CM == MnetRecieveCommands.OcOperationControl)
            {
                // OP[1] carries the answer code. Only the OK and NG codes map to a result;
                // anything else stays None while the method still returns true, so callers must
                // check controlReturn as well as the return value.
                switch ( command.OP[ 1 ] )
                {
                    case MnetCodes.HexAnsOk:
                        controlReturn = ReturnKind.Complete;
                        break;

                    case MnetCodes.HexAnsNg:
                        controlReturn = ReturnKind.CanNot;
                        break;

                    default:
                        controlReturn = ReturnKind.None;
                        break;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 強制送風の状態取得応答電文か判定する
        /// </summary>
        /// <param name="rcvCmdStr">判定対象文字列</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult FanOutputControlRes( string rcvCmdStr )
        {
            // Null and empty input both count as no answer, and no parsing is attempted.
            if ( string.IsNullOrEmpty( rcvCmdStr ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Unlike the HD + CM checks elsewhere, this is a prefix test on the command's string
            // form, and the input is not upper-cased first.
            MnetCommand command = new MnetCommand( rcvCmdStr );
            if ( !command.ToString().StartsWith( MnetRecieveCommands.FanOutputControlRes ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Only an explicit NG code in OP[1] counts as a refusal; every other value, including
            // an unexpected one, falls through to OK.
            if ( command.OP[ 1 ] == MnetCodes.HexAnsNg )
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 送風量固定機能の設定応答電文か判定する
        /// </summary>
        /// <param name="rcvCmdStr">判定対象文字列</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult WindLevelFixSetRes( string rcvCmdStr )
        {
            if ( string.IsNullOrEmpty( rcvCmdStr ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Matching is by prefix, so a longer reply that begins with the expected text is
            // accepted.
            MnetCommand command = new MnetCommand( rcvCmdStr );
            if ( !command.ToString().StartsWith( MnetRecieveCommands.WindLevelFixSetRes ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Same three-step order as FanOutputControlRes: empty input, then the expected prefix,
            // then the NG code.
            if ( command.OP[ 1 ] == MnetCodes.HexAnsNg )
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 設定温度下限(暖房時)の設定応答電文か判定する
        /// </summary>
        /// <param name="rcvCmdStr">判定対象文字列</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult TargetSHSCSetRes( string rcvCmdStr )
        {
            if ( string.IsNullOrEmpty( rcvCmdStr ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Same pattern again; among these three methods, only the expected prefix constant
            // differs.
            MnetCommand command = new MnetCommand( rcvCmdStr );
            if ( !command.ToString().StartsWith( MnetRecieveCommands.TargetSHSCSetRes ) )
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // An NG code yields NG_BadAnswer, which is kept distinct from NG_NoAnswer so callers
            // can tell a refusal from a missing or foreign reply.
            if ( command.OP[ 1 ] == MnetCodes.HexAnsNg )
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 全熱交換形の制御電文を解析する
        /// </summary>
        /// <param name="reqCmd">受電文</param>
        /// <param name="ctrl">電源が入っているかどうか：true=入っている／false=入っていない／null=非対応</param>
        public static void AirVentControlReq(string reqCmd, out bool? ctrl)
        {
            // Nothing here checks for null or for the command header, so the input must already be
            // a reply of this command.
            var cmd = new MnetCommand(reqCmd);
            // The value from AsHex(1) is compared with decimal 1 and 128, that is 0x01 and 0x80.
            var val = cmd.OP.AsHex(1);

            switch (val)
            {
                case 1:// ECB要求 電源ON指令
                    ctrl = true;
                    break;

                case 128:// ECB要求 電源OFF指令
                    ctrl = false;
                    break;

                // Any other value, such as 129 (0x81) with both of those bits set, yields null
                // rather than a guess.
                default:
                    ctrl = null;
                    break;
            }
        }

        /// <summary>
        /// 異常履歴のクリアサポート状態応答受電文解析
        /// ※クリアサポート状態取得と履歴クリアを行う
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="isClearEnabled">クリア可</param>
        public static void ErrorHistoryClearRes(string rcvCommand, out bool isClearEnabled)
        {
            var clearEnabled = false;
            // Strings.Mid is 1-based, so this reads characters 5 and 6 of the raw string without
            // building an MnetCommand. A string shorter than five characters gives an empty slice
            // and leaves the flag false.
            if (Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2) == MnetCodes.HexAnsOk)
            {
                clearEnabled = true;
            }

            isClearEnabled = clearEnabled;
        }

        /// <summary>
        /// バージョン監視応答受電文解析
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="isVersionMonSupported">保守用ソフトウェアバージョンモニタサポート状態</param>
        /// <param name="op5to6">NO.5～6</param>
        /// <param name="ver">NO.7～8:ソフトウェアバージョン</param>
        /// <param name="subVer">NO.9～10:ソフトウェアバージョン</param>
        /// <param name="monVer">NO.11～12:保守モニタソフトウェアバージョン</param>
        /// <param name="monSubVer">NO.13～14:保守モニタソフトウェアバージョン</param>
        /// <param name="monVer2">保守モニタソフトウェアバージョン②</param>
        public static void VersionMonRes(string rcvCommand, out bool isVersionMonSupported, out string op5to6, out string ver, out string subVer, out string monVer, out string monSubVer, out string monVer2)
        {
            bool supported = false;
            string op5to6Value = "";
            string verValue = "";
            string subVerValue = "";
            string monVerValue = "";
            string monSubVerValue = "";
            string monVer2Value = "";

            // Characters 5–6, upper-cased, choose the layout. The Yes code means the version
            // fields sit two characters later, so the shared parser is called with 6 instead of 5.
            switch (Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2).ToUpper())
            {
                case MnetCodes.HexYes:
                    supported = true;
                    // With no = 6 the parser reads the version text from characters 15–18 and the
                    // refrigerant code from 25–26.
                    ParseVersionMonRes(6, rcvCommand, out op5to6Value, out verValue, out subVerValue, out monVerValue, out monSubVerValue, out monVer2Value);
                    break;

                default:
                    supported = false;
                    // Any other code, including an empty slice from a short string, parses with no
                    // = 5: version text from 13–16 and refrigerant code from 23–24.
                    ParseVersionMonRes(5, rcvCommand, out op5to6Value, out verValue, out subVerValue, out monVerValue, out monSubVerValue, out monVer2Value);
                    break;
            }

            isVersionMonSupported = supported;
            op5to6 = op5to6Value;
            ver = verValue;
            subVer = subVerValue;
            monVer = monVerValue;
            monVer2 = monVer2Value;
            monSubVer = monSubVerValue;
        }

        /// <summary>
        /// バージョン監視応答受電文解析
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="op5to6">NO.5～6</param>
        /// <param name="ver">NO.7～8:ソフトウェアバージョン</param>
        /// <param name="subVer">NO.9～10:ソフトウェアバージョン</param>
        /// <param name="monVer">NO.11～12:保守モニタソフトウェアバージョン</param>
        /// <param name="monSubVer">NO.13～14:保守モニタソフトウェアバージョン</param>
        /// <param name="monVer2">NO.15～19:保守モニタソフトウェアバージョン②</param>
        public static void MemoryVersionMonRes(string rcvCommand, out string op5to6, out string ver, out string subVer, out string monVer, out string monSubVer, out string monVer2)
        {
            // Always uses the no = 5 layout, the same one VersionMonRes falls back to when the
            // support code is absent.
            ParseVersionMonRes(5, rcvCommand, out op5to6, out ver, out subVer, out monVer, out monSubVer, out monVer2);
        }

        /// <summary>
        /// バージョン監視応答受電文を指定の位置から解析する
        /// </summary>
        /// <param name="no">解析位置の番号</param>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="op5to6">NO.5～6</param>
        /// <param name="ver">ソフトウェアバージョン</param>
        /// <param name="subVer">ソフトウェアバージョン</param>
        /// <param name="monVer">保守モニタソフトウェアバージョン</param>
        /// <param name="monSubVer">保守モニタソフトウェアバージョン</param>
        /// <param name="monVer2">保守モニタソフトウェアバージョン②</param>
        private static void ParseVersionMonRes(int no, string rcvCommand, out string op5to6, out string ver, out string subVer, out string monVer, out string monSubVer, out string monVer2)
        {
            string strVer = "";

            // op5to6 comes from characters 13–16 whatever no is, so it does not follow the layout
            // shift.
            string op = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 13, 4);
            // The offset 2 * (no - 1) moves every layout-dependent read by two characters per step
            // of no. No = 5 gives 8 and no = 6 gives 10, so this reads characters 23–24 or 25–26.
            string vm = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 2 * (no - 1) + 15, 2).ToUpper();
            // The two-character code is mapped to a display string; any code not listed, including
            // an empty slice, maps to StrRefO.
            switch (vm)
            {
                case MnetCodes.HexRefI:  // 内部IC
                    strVer = MnetCodes.StrRefI;
                    break;
                case MnetCodes.HexRefA:  // R410
                    strVer = MnetCodes.StrRefA;
                    break;
                case MnetCodes.HexRefB:  // アンモニア（R717）
                    strVer = MnetCodes.StrRefB;
                    break;
                case MnetCodes.HexRefC:  // 二酸化炭素
                    strVer = MnetCodes.StrRefC;
                    break;
                case MnetCodes.HexRefD:  // 液化石油ガス
                    strVer = MnetCodes.StrRefD;
                    break;
                default:
                    strVer = MnetCodes.StrRefO;
                    break;
            }

            // m reads four characters starting at 2*(no-1)+5, for example characters 13–16 when no
            // = 5.
            var m = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 2 * (no - 1) + 5, 4);
            // subM starts right after m, at character 17 for no = 5 or 19 for no = 6.
            var subM = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 2 * (no - 1) + 5 + 4, 2);
            // monVer2 comes from the fixed characters 11–14, so it shares characters 13–14 with
            // the op slice and, for no = 5, with the start of m.
            var monVer2_local = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 11, 4);
            // 2*(no-1)+9 equals 2*(no-1)+5+4, so subMCommand and subM always hold the same two
            // characters.
            var subMCommand = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 2 * (no - 1) + 9, 2);

            // The out names do not follow the slice names: monVer receives m, ver receives the
            // mapped refrigerant string rather than the raw code, and subVer receives subMCommand.
            op5to6 = op;
            ver = strVer;
            subVer = subMCommand;
            monVer = m;
            monSubVer = subM;
            monVer2 = monVer2_local;
        }

        /// <summary>
        /// ソフトウェアバージョン②監視応答受電文解析
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="canBCDipSWMonitor">BC機器最終ビットをこのコマンドで取得可能</param>
        public static void VersionMonRes(string rcvCommand, out bool canBCDipSWMonitor)
        {
            // ToUpper is called directly on the argument, so a null string throws here.
            var command = new MnetCommand(rcvCommand.ToUpper());

            //ソフトウェアバージョン監視コマンドにバージョン情報が格納されているとき
            if (command.OP[1] == MnetCodes.HexYes)
            {
                //NO.5をチェック
                int no5Ver = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[3]));
                // OP[3] is read as hex through Val. Any value from 3 to 254 is enough on its own;
                // for example, "10" gives 16 and the flag is set.
                if (no5Ver >= 3 && no5Ver <= 254)
                {
                    canBCDipSWMonitor = true;
                }
                else if (no5Ver == 2 || no5Ver == 255)
                {
                    //NO.6をチェック
                    int no6Ver = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[4]));
                    // When OP[3] is 2 or 255, OP[4] decides, and only 3, 4 or 5 set the flag.
                    // OP[3] "02" with OP[4] "04" gives true; with "06" it gives false.
                    if (no6Ver == 3 || no6Ver == 4 || no6Ver == 5)
                    {
                        canBCDipSWMonitor = true;
                    }
                    else
                    {
                        canBCDipSWMonitor = false;
                    }
                }
                else
                {
                    // OP[3] values of 0 or 1 clear the flag without looking at OP[4].
                    canBCDipSWMonitor = false;
                }
            }
            else
            {
                // Without the Yes code in OP[1], the remaining operands are not examined.
                canBCDipSWMonitor = false;
            }
        }

        /// <summary>
        /// 保守用通信用ソフトウェアバージョン取得応答電文を解析
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="monResult">保守用通信用ソフトウェアバージョン文字コード</param>
        /// <returns>判定結果</returns>
        public static bool MemoryMonReqRes(string rcvCommand, out string monResult)
        {
            // Cleared first so callers get an empty string on every false return.
            monResult = "";

            if (rcvCommand == null)
            {
                return false;
            }

            string upperCommand = rcvCommand.ToUpper();
            // The null check above is needed because ToUpper would throw. IsNullOrEmpty then
            // catches the empty string, and the prefix test runs on the upper-cased text.
            if (string.IsNullOrEmpty(upperCommand) || !(upperCommand.StartsWith(MnetRecieveCommands.MemoryMon)))
            {
                return false;
            }

            // Mid with only a start position returns everything from character 13 to the end, or
            // an empty string when the reply is 12 characters or shorter.
            monResult = Microsoft.VisualBasic.Strings.Mid(upperCommand, 13);
            return true;
        }

        /// <summary>
        ///    室内機のリセット指令結果
        /// </summary>
        /// <param name="rcvCmdStr">受信したコマンド文字列。</param>
        /// <returns>判定結果。</returns>
        public static bool ResetAbnormalityRes( string rcvCmdStr )
        {
            if (rcvCmdStr == null)
            {
                return false;
            }

            var command = new MnetCommand(rcvCmdStr.ToUpper());
            // True means only that the header matched; OP[1] is not examined, unlike the overload
            // that also returns a ReturnKind.
            if (command.HD + command.CM == MnetRecieveCommands.ResetAbnormality)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// RBCポスト割付設定応答電文か判定する
        /// </summary>
        /// <param name="rcvCmdStr">判定対象文字列</param>
        /// <returns>判定結果</returns>
        public static bool ContactAssignmentSetRes(string rcvCmdStr)
        {
            if (rcvCmdStr == null)
            {
                return false;
            }

            var command = new MnetCommand(rcvCmdStr.ToUpper());
            // Only HD + CM is checked, so any answer code in the operands still yields true.
            if (command.HD + command.CM == MnetRecieveCommands.ContactAssignmentSet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///    受信コマンドから室内機リセットの状態を取得するメソッド。
        /// </summary>
        /// <param name="rcvCmdStr">受信した室内機リセットコマンド文字列。</param>
        /// <param name="ResetReturn">室内機リセットの状態。</param>
        public static bool ResetAbnormalityRes(string rcvCmdStr, out ReturnKind ResetReturn)
        {
            // Set first so the out value is None on both false paths.
            ResetReturn = ReturnKind.None;

            if (rcvCmdStr == null)
            {
                return false;
            }

            var command = new MnetCommand(rcvCmdStr.ToUpper());
            if (command.HD + command.CM == MnetRecieveCommands.ResetAbnormality)
            {
                // Same mapping as OcOperationControlRes: OK gives Complete, NG gives CanNot, and
                // anything else stays None while still returning true.
                switch (command.OP[1])
                {
                    case MnetCodes.HexAnsOk:
                        ResetReturn = ReturnKind.Complete;
                        break;

                    case MnetCodes.HexAnsNg:
                        ResetReturn = ReturnKind.CanNot;
                        break;

                    default:
                        ResetReturn = ReturnKind.None;
                        break;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// DIPスイッチBC・BS機監視応答受信電文解析
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="dipSW4">DIPスイッチ④の値</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult DipSwitchBCBSMonRes(string rcvCommand, out byte dipSW4)
        {
            // Zero is the value left in dipSW4 on every non-OK result.
            dipSW4 = 0;

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand command = new MnetCommand(rcvCommand);
            if (!command.ToString().StartsWith(MnetRecieveCommands.DipSwitchBCBSMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Unlike the fan and wind-level checks, anything other than the OK code is treated as
            // a bad answer here.
            if (command.OP[1] != MnetCodes.HexAnsOk)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // The count check guards OP[5] before it is parsed, so a reply with fewer than six
            // operand entries becomes a bad answer rather than a failed lookup.
            if (command.OP.Count < 6)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // AllowHexSpecifier parses plain hex digits with no prefix, so "1F" gives 31.
            // byte.Parse throws on non-hex text or on a value above FF.
            dipSW4 = byte.Parse(command.OP[5], NumberStyles.AllowHexSpecifier);
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// RBCS発報内容通知受信電文から「発報内容」（異常コード）を取得する。
        /// </summary>
        /// <param name="cmdStr">RBCS発報内容通知コマンド</param>
        /// <param name="errorCode">発報内容：発報が無い場合は null</param>
        public static void ErrorCodeNotifyReq(string cmdStr, out int? errorCode)
        {
            // Null is what remains when the fields do not parse, meaning no alarm content.
            errorCode = null;

            var command = new MnetCommand(cmdStr);
            // OP[6] and OP[7] are joined as the high and low halves of one hex number: "01" + "2C"
            // parses to 0x012C = 300. Empty or non-hex text fails TryParse and leaves errorCode
            // null.
            if (int.TryParse(command.OP[6] + command.OP[7], NumberStyles.AllowHexSpecifier, null, out int ec))
            {
                errorCode = ec;
            }
        }

        /// <summary>
        ///    ＢＣ機監視通信応答受電文による不在台数。
        /// </summary>
        /// <param name="rcvCommand">受信した不在台数コマンド文字列。</param>
        /// <param name="bunkiNo">BC機不在台数。</param>
        public static void BunkiMonRes(string rcvCommand, out int bunkiNo)
        {
            var count = 999;
            // Characters 5–6 are read as hex through Val, turned into text and parsed again as an
            // int; for example, "0A" gives 10.
            count = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2)).ToString());
            bunkiNo = count;
        }

        /// <summary>
        ///    K-NETシステム接続情報・IP回線アドレスの受電文を解釈するメソッド。
        /// </summary>
        /// <param name="rcvSession">受信したコマンド文字列。</param>
        /// <param name="connectInfo">受け取ったシステム接続情報とIP回線アドレスをセットするクラス。</param>
        public static void ConnectInfoMonRes(SessionInfo rcvSession, out ConnectInfo connectInfo)
        {
            // An empty ConnectInfo is assigned first, so callers get a non-null object even when
            // the session has no response.
            connectInfo = new ConnectInfo();

            if (!rcvSession.HasResponse())
            {
                return;
            }

            // Entries from every matching response go into one object, which replaces the empty
            // one only after the loop finishes.
            var newConnectInfo = new ConnectInfo();
            for (int i = 0; i < rcvSession.ResponseCommands.Count; i++)
            {
                var command = new MnetCommand(rcvSession.ResponseCommands[i].ToUpper());

                // Responses with a different header are skipped, so a session may mix other
                // replies with this one.
                if (command.HD + command.CM != MnetRecieveCommands.ConnectInfoMonRes)
                {
                    continue;
                }

                // A reply whose OP[1] equals HexReqSteep is skipped without adding any entries.
                if (command.OP[1] == MnetCodes.HexReqSteep)
                {
                    continue;
                }

                // Only the low three bits of OP[1] give the entry count, from 0 to 7: "0A" is 10 &
                // 7 = 2 entries. int.Parse throws if OP[1] is not hex.
                var code = int.Parse(command.OP[1], NumberStyles.AllowHexSpecifier) & 7;
                for (int j = 1; j <= code; j++)
                {
                    // Entry j occupies the operand pair at 4 + 2(j-1) and 5 + 2(j-1), so two
                    // entries read OP[4]/OP[5] and then OP[6]/OP[7].
                    int int1 = int.Parse(command.OP[4 + (j - 1) * 2], NumberStyles.AllowHexSpecifier);  // IPのドット区切りの4つめ。
                    int int2 = int.Parse(command.OP[5 + (j - 1) * 2], NumberStyles.AllowHexSpecifier);  // システムアドレス。
                    // Add receives the second field of the pair first, then the first.
                    newConnectInfo.Add(int2, int1);
                }

            }
            connectInfo = newConnectInfo;
        }

        /// <summary>
        ///    VD用　K-NETシステム接続情報・IP回線アドレスの受電文を解釈するメソッド。
        /// </summary>
        /// <param name="rcvSession">受信したコマンド文字列。</param>
        /// <param name="connectInfo">受け取ったシステム接続情報とIP回線アドレスをセットするクラス。</param>
        public static void ConnectInfoMonResVD(SessionInfo rcvSession, out ConnectInfo connectInfo)
        {
            // Unlike ConnectInfoMonRes, this reads raw characters and checks neither HasResponse
            // nor the command header.
            var newConnectInfo = new ConnectInfo();
            for (int i = 0; i < rcvSession.ResponseCommands.Count; i++)
            {
                var rc = rcvSession.ResponseCommands[i];
                int code = 0;
                // A response whose text after its first two characters equals NoVD contributes no
                // entries, and Substring(2) requires at least two characters.
                if (rc.Substring(2) != MnetCodes.NoVD)
                {
                    // Character 6 is a single hex digit whose low three bits give the count; for
                    // example, "B" is 11 & 7 = 3.
                    code = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(rc, 6, 1)).ToString()) & 7;
                }
                for (int j = 1; j <= code; j++)
                {
                    // Entry j uses two-character fields at 4(j-1)+11 and 4(j-1)+13. Entry 1 reads
                    // characters 11–12 and 13–14, and entry 2 reads 15–16 and 17–18.
                    int int1 = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(rc, (4 * (j - 1)) + 11, 2)).ToString());
                    int int2 = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(rc, (4 * (j - 1)) + 13, 2)).ToString());
                    // Same argument order as in ConnectInfoMonRes: the second field is passed
                    // first.
                    newConnectInfo.Add(int2, int1);
                }
            }
            connectInfo = newConnectInfo;
        }

        /// <summary>
        ///   室内機機能監視通信受電文を解釈するメソッド。
        /// </summary>
        /// <param name="rcvCommand">受信したコマンド文字列。</param>
        /// <param name="icFunctionMonitorModel">受け取った室内機機能をセットするクラス。</param>
        public static MnetCommandAnalyzerResult ICFunctionMonRes(string rcvCommand, out ICFunctionMonitorModel icFunctionMonitorModel)
        {
            // The model is built before validation but handed out only on success; both failure
            // paths return null instead.
            var icFunction = new ICFunctionMonitorModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                icFunctionMonitorModel = null;
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand command = new MnetCommand(rcvCommand.ToUpper());

            if (command.HD + command.CM != MnetRecieveCommands.ICFunctionMon)
            {
                icFunctionMonitorModel = null;
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // Each helper sets only its own properties, so their order does not change the result.
            // Several of them read different bits of the same operand, OP[1] or OP[2].
            ICFunctionMonRes_Byte1(command, ref icFunction);
            ICFunctionMonRes_Byte2(command, ref icFunction);
            ICFunctionMonRes_Byte3(command, ref icFunction);
            ICFunctionMonRes_Byte4(command, ref icFunction);
            ICFunctionMonRes_Byte5VaneType(command, ref icFunction);
            ICFunctionMonRes_Byte6(command, ref icFunction);
            ICFunctionMonRes_Byte7(command, ref icFunction);
            ICFunctionMonRes_Byte8(command, ref icFunction);
            ICFunctionMonRes_Byte9(command, ref icFunction);
            ICFunctionMonRes_Byte10(command, ref icFunction);
            ICFunctionMonRes_Byte11(command, ref icFunction);
            ICFunctionMonRes_Byte12(command, ref icFunction);
            ICFunctionMonRes_Byte13(command, ref icFunction);
            ICFunctionMonRes_Byte14(command, ref icFunction);

            // The dead-band flag is read last and is set true for any non-zero value of GetBit(7,
            // 0).
            icFunctionMonRes_DeadBandInvalidation(command, ref icFunction);

            icFunctionMonitorModel = icFunction;

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（1:温調機種区分）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte1(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Val reads the OP text as a hex literal ("&H"). The masks below test bits of the
            // value obtained this way.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[1]));

            //ヒートポンプ機かの判定
            icFunction.HeatType = ICFunctionMonitorModel.ICFunctionHeatType.CoolOnly;
            // Bit 0 of OP[1] decides: "41" is 65, 65 & 1 = 1, giving HeatPump, while an even value
            // leaves CoolOnly.
            if (1 == (bits & 1))
            {
                icFunction.HeatType = ICFunctionMonitorModel.ICFunctionHeatType.HeatPump;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（2:自動運転対応可否）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte2(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Reads OP[1] again. Bit 1 (value 2) gives the auto-mode flag, so "03" sets it and
            // "01" does not.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[1]));

            //自動運転対応可否判定
            icFunction.HasAutoMode = false;
            if (2 == (bits & 2))
            {
                icFunction.HasAutoMode = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（3:風量調節種別A、自動風量調節対応可否）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte3(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 自動風量調節対応可否
            icFunction.HasAutoWindVelocity = (command.OP.GetBit(4, 0) == 1);

            // 風量調節種別A
            int velocityType = ((command.OP.GetBit(2, 7) << 2) | (command.OP.GetBit(1, 4) << 1) | (command.OP.GetBit(1, 3)));
            // The three GetBit results form a 3-bit code with GetBit(2, 7) as the high bit. Values
            // 1, 1, 0 give 4 + 2 + 0 = 6, which is Step3; codes 0, 3, 4, 5 and 7 fall to None.
            switch (velocityType)
            {
                case 1:  // ２段階風量
                    icFunction.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.Step2;
                    break;

                case 2:  // ４段階風量
                    icFunction.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.Step4;
                    break;

                case 6:  // ３段階風量
                    icFunction.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.Step3;
                    break;

                default:  // その他
                    icFunction.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.None;
                    break;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（4:昇降気流サポート）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte4(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 1: 昇降気流ルーバ対応可能 0: 昇降気流ルーバ対応不可
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[1]));
            // Bit 5 (value 32) of OP[1] sets HasLouver, as in "20" or "A1" (161 = 128 + 32 + 1).
            icFunction.HasLouver = false;
            if (32 == (bits & 32))
            {
                icFunction.HasLouver = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（5:ベーン種類）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte5VaneType(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[1]));

            // Bits 6 and 7 of OP[1] are shifted down to a value from 0 to 3. "C1" is 193, and 193
            // >> 6 = 3 gives VaneAndSwingExist; "80" gives 2, which is Undefined.
            switch ((bits >> 6) & 3)
            {
                case 0:  // ベーンなし
                    icFunction.VaneType = ICFunctionMonitorModel.ICFunctionVaneType.None;
                    break;
                case 1:  // ベーン有り、スイング無し
                    icFunction.VaneType = ICFunctionMonitorModel.ICFunctionVaneType.VaneExistWithoutSwing;
                    break;
                case 3:  // ベーン有り、スイング有り
                    icFunction.VaneType = ICFunctionMonitorModel.ICFunctionVaneType.VaneAndSwingExist;
                    break;
                default:
                    icFunction.VaneType = ICFunctionMonitorModel.ICFunctionVaneType.Undefined;
                    break;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（6:換気装置連動対応可否）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte6(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 1: 換気連動対応可
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[2]));
            // The OP[2] flags start here; bit 0 gives the ventilation-link flag.
            icFunction.HasVentilationConnect = false;
            if (1 == (bits & 1))
            {
                icFunction.HasVentilationConnect = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（7:温度センサ位置）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte7(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 1:リモコン温度センサにて運転制御
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[2]));
            // OnBody is the value left when bit 1 is clear, for example when OP[2] is "01".
            icFunction.SensorPosition = ICFunctionMonitorModel.ICFunctionSensorPosition.OnBody;
            // Bit 1 (value 2) of OP[2] flags the remote controller sensor.
            if (2 == (bits & 2))
            {
                icFunction.SensorPosition = ICFunctionMonitorModel.ICFunctionSensorPosition.OnRemote;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（8:冷房設定温度範囲A）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte8(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 設定温度範囲（冷房）
            //   0: 19～30℃　1: 19～33℃
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[2]));
            // Bit 3 (value 8) of OP[2] decides: "08" gives Middle, and "00" leaves Normal.
            icFunction.CoolTempRange1 = ICFunctionMonitorModel.ICFunctionCoolTempRange.Normal;
            if (8 == (bits & 8))
            {
                icFunction.CoolTempRange1 = ICFunctionMonitorModel.ICFunctionCoolTempRange.Middle;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（9:冷房設定温度範囲B）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte9(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // 設定温度範囲（冷房）
            //   0: 19～33℃　1: 5～33℃
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[2]));
            // Bit 5 (value 32) of OP[2] sets CoolTempRange2 to Low. This is independent of
            // CoolTempRange1, so one byte such as "28" (32 + 8) sets both.
            icFunction.CoolTempRange2 = ICFunctionMonitorModel.ICFunctionCoolTempRange.Normal;
            if (32 == (bits & 32))
            {
                icFunction.CoolTempRange2 = ICFunctionMonitorModel.ICFunctionCoolTempRange.Low;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（10:再熱除湿運転対応可否）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte10(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Bit 2 (value 4) of OP[2] gives the dry-mode flag; "2C" (32 + 8 + 4) sets it together
            // with both range bits.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[2]));

            //再熱除湿運転対応可否判定
            icFunction.HasDryMode = false;
            if (4 == (bits & 4))
            {
                icFunction.HasDryMode = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。（11:室内温度判定能力付冷房運転対応可否）
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte11(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Only bit 0 of OP[5] is tested.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[5]));
            icFunction.HasCoolMode = false;
            if (1 == (bits & 1))
            {
                icFunction.HasCoolMode = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。(12:バイト12:運転モードA)
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte12(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Bit 4 (value 16) of OP[3] decides; for example, "10" allows half-step set
            // temperatures.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[3]));
            icFunction.CanSetTempHalfStep = false;
            if (16 == (bits & 16))
            {
                icFunction.CanSetTempHalfStep = true;
            }
        }

        /// <summary>
        /// 受信電文のバイト7から、「設定温度下限／デッドバンド切替」機能への不適合によるデッドバンド機能の強制無効を取得する
        /// </summary>
        /// <param name="rxCmd">受信したコマンド。</param>
        /// <param name="icFunctionMonitorModel">
        /// 戻り値を格納するModel
        /// </param>
        public static void icFunctionMonRes_DeadBandInvalidation(MnetCommand rxCmd, ref ICFunctionMonitorModel icFunctionMonitorModel)
        {
            // Both branches assign the flag, so a value left from an earlier call on a reused
            // model never survives.
            if (rxCmd.OP.GetBit(7, 0) != 0)
            {
                icFunctionMonitorModel.ForcedInvalidationForDeadBand = true;
            }
            else
            {
                icFunctionMonitorModel.ForcedInvalidationForDeadBand = false;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。(13:バイト13:運転モードB)
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte13(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Bit 6 (value 64) of OP[4] decides; for example, "40" sets HasAuto2Mode.
            var bits = (int)Microsoft.VisualBasic.Conversion.Val(string.Format("&H{0}", command.OP[4]));
            icFunction.HasAuto2Mode = false;
            if (64 == (bits & 64))
            {
                icFunction.HasAuto2Mode = true;
            }
        }

        /// <summary>
        ///    室内機機能監視通信受電文を解釈するメソッド。(14:運転禁止/許可設定指令対応フラグ)
        /// </summary>
        /// <param name="command">受信したコマンド文字列。</param>
        /// <param name="icFunction">受け取った室内機機能をセットするクラス。</param>
        private static void ICFunctionMonRes_Byte14(MnetCommand command, ref ICFunctionMonitorModel icFunction)
        {
            // Cleared first so that both early returns leave the flag false.
            icFunction.CanSetOperationProhibition = false;
            // A reply with six or fewer operand entries is treated as lacking this flag, and OP
            // index 6 is never read.
            if ((command.OP.Count <= 6))
            {
                return;
            }

            // A non-zero GetBit(6, 4) is required to set the flag.
            if (command.OP.GetBit(6, 4) == 0)
            {
                return;
            }

            icFunction.CanSetOperationProhibition = true;
        }

        /// <summary>
        /// グループ機能の状態を取得するメソッド
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="icFunctionMonitorModel">ICFunction</param>
        /// <returns>判定結果</returns>
        public static bool GroupFunctionMonRes(string rcvCommand, ref ICFunctionMonitorModel icFunctionMonitorModel)
        {
            bool ret = false;
            // A null model is replaced with a new one, which the ref parameter passes back to the
            // caller.
            if (icFunctionMonitorModel == null)
            {
                icFunctionMonitorModel = new ICFunctionMonitorModel();
            }
            // Both flags are reset before any check, so a false return always leaves them false.
            icFunctionMonitorModel.CanGroupAutoMode = false;
            icFunctionMonitorModel.CanGroupSetback = false;

            if (rcvCommand != null)
            {
                MnetCommand command = new MnetCommand(rcvCommand.ToUpper());
                if (command.HD + command.CM == MnetRecieveCommands.GroupFunctionMonRes)
                {
                    // An empty OP[1] or the HexReqSteep code returns false without setting either
                    // flag.
                    if (command.OP[1] != "" && command.OP[1] != MnetCodes.HexReqSteep)
                    {
                        // Bit 0 sets CanGroupAutoMode and bit 1 sets CanGroupSetback, so "03" sets
                        // both and "02" sets only setback.
                        int bit = (int)Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[1]);
                        if ((bit & 1) != 0)
                        {
                            icFunctionMonitorModel.CanGroupAutoMode = true;
                        }
                        if ((bit & 2) != 0)
                        {
                            icFunctionMonitorModel.CanGroupSetback = true;
                        }
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// グループ機能の状態を取得するメソッド
        /// </summary>
        /// <param name="rcvCommand">受信文字列</param>
        /// <param name="icModel">対象となるモデルクラス</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult GroupFunctionMonRes2(string rcvCommand, out ICFunctionMonitorModel icModel)
        {
            icModel = new ICFunctionMonitorModel();

            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.GroupFunctionMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The bool result is not used. Once the header check passes, OK is returned even if
            // OP[1] was empty or HexReqSteep and both flags stayed false.
            GroupFunctionMonRes(rcvCommand, ref icModel);
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// ユニット属性監視応答の受信電文が該当のものであるかを判定する。
        /// </summary>
        /// <param name="rcvCmdStr">ユニット属性の判定対象の受信電文文字列。</param>
        /// <returns>有効（true）/ 無効（false）。</returns>
        public static bool UnitAtrMonRes_RspCheck(string rcvCmdStr)
        {
            // There is no null check, so calling ToUpper on a null string throws
            // NullReferenceException.
            MnetCommand command = new MnetCommand(rcvCmdStr.ToUpper());

            if (command.HD + command.CM == MnetRecieveCommands.UnitAtrMon)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ユニット属性監視の受信メッセージを解釈するメソッド。
        /// </summary>
        /// <param name="rcvCommand">受け取ったメッセージ。</param>
        /// <param name="attributeCode">属性コード16進数値。</param>
        /// <param name="kisyuCode">機種コード16進数値。</param>
        /// <param name="factoryPlaceCode">工場・事業所別コード。</param>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public static void UnitAtrMonRes(string rcvCommand, out int attributeCode, out int kisyuCode, out int factoryPlaceCode)
        {
            UnitAtrInfo unitAtrInfo = new UnitAtrInfo();
            // Delegates to the UnitAtrInfo overload and drops its result, so a failed parse
            // returns whatever a fresh UnitAtrInfo holds.
            UnitAtrMonRes(rcvCommand, out unitAtrInfo);
            attributeCode = unitAtrInfo.AttributeCode;
            kisyuCode = unitAtrInfo.KisyuCode;
            factoryPlaceCode = unitAtrInfo.FactoryPlaceCode;
        }

        /// <summary>
        /// ユニット属性監視の受信メッセージを解釈するメソッド。
        /// </summary>
        /// <param name="rcvCommand">受け取ったメッセージ。</param>
        /// <param name="attributeCode">属性コード16進数値。</param>
        /// <param name="kisyuCode">機種コード16進数値。</param>
        /// <param name="factoryPlaceCode">工場・事業所別コード。</param>
        /// <param name="swVer">ソフトウェアバージョン情報。(18-19byte目)</param>
        /// <param name="bcVer">BC機器用ソフトウェアバージョン情報。(24byte目)</param>
        [Obsolete("このメソッドは互換性維持のために残しています。同名の別メソッドを使用してください。")]
        public static void UnitAtrMonRes(
            string rcvCommand,
            out int attributeCode,
            out int kisyuCode,
            out int factoryPlaceCode,
            out string swVer,
            out int bcVer)
        {
            UnitAtrInfo unitAtrInfo = new UnitAtrInfo();
            // Same delegation, also returning the software-version text and BC version, which are
            // filled only for the matching attribute codes.
            UnitAtrMonRes(rcvCommand, out unitAtrInfo);
            attributeCode = unitAtrInfo.AttributeCode;
            kisyuCode = unitAtrInfo.KisyuCode;
            factoryPlaceCode = unitAtrInfo.FactoryPlaceCode;
            swVer = unitAtrInfo.SWVer;
            bcVer = unitAtrInfo.BCVer;
        }

        /// <summary>
        /// ユニット属性監視の受信メッセージを解釈するメソッド。
        /// </summary>
        /// <param name="rcvCommand">受け取ったメッセージ。</param>
        /// <param name="unitAtrInfo">受け取ったユニット属性をセットするクラス。</param>
        /// <returns>判定結果</returns>
        public static MnetCommandAnalyzerResult UnitAtrMonRes(string rcvCommand, out UnitAtrInfo unitAtrInfo)
        {
            // A fresh object is assigned first, so the out value is never null, even on NG
            // results.
            unitAtrInfo = new UnitAtrInfo();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            rcvCommand = rcvCommand.PadRight(16, 'F'); // 　16文字未満の場合にFで補完し16文字にする。

            MnetCommand command = new MnetCommand(rcvCommand);
            if (!command.ToString().StartsWith(MnetRecieveCommands.UnitAtrMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // カスタムコード(0xBA)取得時はユニット属性バイトにFFが入る
            if (command.OP[1] == MnetCodes.HexReqSteep)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // The padded text, not the original argument, is what gets stored.
            unitAtrInfo.UnitAtrRes = rcvCommand;
            // OP[1] to OP[3] are read as hex through Val and reparsed as int; for example, "8A"
            // gives 138, which matches case 0x8A below.
            unitAtrInfo.AttributeCode = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[1]).ToString());
            unitAtrInfo.KisyuCode = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[2]).ToString());
            unitAtrInfo.FactoryPlaceCode = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[3]).ToString());

            // SpecVersion is set only when OP[5] parses as hex; otherwise it keeps its initial
            // value.
            if (int.TryParse(command.OP[5], NumberStyles.AllowHexSpecifier, null, out int byte17Parse))
            {
                unitAtrInfo.SpecVersion = byte17Parse;
            }

            // Extra fields depend on the attribute code. Codes without a case go straight to the
            // operand-count checks below.
            switch (unitAtrInfo.AttributeCode)
            {
                // WaterRefrigerantIc is true only when the model code is 255 and OP[5] equals the
                // WaterRefrigerantIc hex code.
                case 0x80:  // リモコン
                    // 水熱源機器_冷媒機器識別確認
                    unitAtrInfo.WaterRefrigerantIc = unitAtrInfo.KisyuCode == 255 && command.OP[5] == MnetHexCodes.WaterRefrigerantIc;
                    break;
                // For 0x8A and 0x95, the version text uses characters 13 and 14 of the padded
                // string as single hex digits joined by a dot, so "1A" gives "1.10".
                case 0x8A:
                case 0x95:
                    // カスタムコード(0xBA)確認
                    if (command.OP[5] != MnetCodes.HexReqSteep)
                    {
                        // ソフトウエアバージョン
                        unitAtrInfo.SWVer = string.Format("{0}.{1}",
                                                          (int)Microsoft.VisualBasic.Conversion.Val("&H" + rcvCommand.Substring(13 - 1, 1)),
                                                          (int)Microsoft.VisualBasic.Conversion.Val("&H" + rcvCommand.Substring(14 - 1, 1)));
                    }
                    break;
                // For 0x84 and 0xA6, OP[5] is stored as an int BC version unless it is the
                // HexReqSteep code.
                case 0x84:  // ＢＣ機
                case 0xA6:
                    // カスタムコード(0xBA)確認
                    if (command.OP[5] != MnetCodes.HexReqSteep)
                    {
                        unitAtrInfo.BCVer = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[5]).ToString());
                    }
                    break;
                // Four flags come from operand 2: bits 7, 4 and 2 map directly, while bit 6 maps
                // inversely.
                case 0x81:  // 全熱交換機
                    unitAtrInfo.CanVentilationUnitFunctionMonitor = command.OP.GetBit(2, 7) == 1;
                    unitAtrInfo.HasDamperFunction = command.OP.GetBit(2, 6) == 0; // 0：ダンパ機能有り 1：ダンパ機能無し
                    unitAtrInfo.HasAutoDamper = command.OP.GetBit(2, 4) == 1;
                    unitAtrInfo.HasHumidifierFunction = command.OP.GetBit(2, 2) == 1;
                    break;
                // For 0xB3, OP[5] goes into SpecVer, which is a separate property from the
                // SpecVersion set above.
                case 0xB3:
                    if (command.OP[5] != MnetCodes.HexReqSteep)
                    {
                        unitAtrInfo.SpecVer = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[5]).ToString());
                    }
                    break;
            }

            // 保守用通信内部バイト取得
            if (command.OP.Count >= 7)
            {
                // Each count check guards the highest index it reads: at least 7 entries for
                // OP[6], 11 for OP[10] and 13 for GetBit(12, …).
                unitAtrInfo.MCode = (int)Microsoft.VisualBasic.Conversion.Val("&H" + command.OP[6]);
            }

            // 保守用通信用ソフトウエアバージョン取得
            unitAtrInfo.MVersion = MnetCodes.StrRefO;  // 初期値"　　　"（スペース3つ）
            // MVersion keeps StrRefO unless OP[9] and OP[10] exist. Their text is then joined and
            // padded to four characters with '_', so "12" and "" give "12__".
            if (command.OP.Count >= 11)
            {
                unitAtrInfo.MVersion = string.Format("{0}{1}", command.OP[9], command.OP[10]).PadRight(4, '_');
            }

            if (command.OP.Count >= 13)
            {
                // Bits 0 and 1 of operand 12 give the flow-control-valve and HasKimuKohSupport
                // flags.
                unitAtrInfo.HasFlowControlValve = command.OP.GetBit(12, 0) == 1;
                unitAtrInfo.HasKimuKohSupport = command.OP.GetBit(12, 1) == 1;
            }

            // OK is returned for any attribute code once the prefix matched and OP[1] was not
            // HexReqSteep.
            return MnetCommandAnalyzerResult.OK;
        }
    }
}
