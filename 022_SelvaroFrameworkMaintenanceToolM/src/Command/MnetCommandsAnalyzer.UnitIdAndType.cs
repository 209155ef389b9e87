using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Globalization;
using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
        #region 全システム共通

        /// <summary>
        /// インターロック履歴情報解析
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="data">ただし書き：null指定でデータなし</param>
        /// <returns>解析結果、正：True、否：Flase</returns>
        public static bool InterlockHistoryMonReqRes(string rcvCommand, ref InterlockHistoryModel data)
        {
            // A null reply returns false and leaves data untouched. Otherwise the reply is
            // upper-cased before parsing, so the code comparison and the operand checks below are
            // made against upper-case text.
            if (rcvCommand == null)
            {
                return false;
            }
            MnetCommand cmd = new MnetCommand(rcvCommand.ToUpper());
            // HD and CM are joined to form the reply code. Only InterlockHistoryMon is parsed; any
            // other code returns false without writing to data.
            string command = cmd.HD + cmd.CM;

            if (command == MnetRecieveCommands.InterlockHistoryMon)
            {
                // No.
                if (cmd.OP[2] == (string)tv.cup())
                {
                    // When OP[2] equals tv.cup(), data is replaced by null and the method still
                    // returns true. A true result therefore does not guarantee an entry, and
                    // callers must test data for null.
                    data = null;
                }
                else
                {
                    // data is a ref argument and must already hold an instance, because its fields
                    // are assigned directly. OP[2] is prefixed with tv.cue() before
                    // Conversion.Val, the same prefix used for the status byte below.
                    data.No = (int)Conversion.Val(tv.cue() + cmd.OP[2]);
                    // The year arrives as two digits offset from 2000; for example, OP[3] "24"
                    // gives 2024. Conversion.Val yields 0 for non-numeric text, so a zero month or
                    // day makes the DateTime constructor below throw ArgumentOutOfRangeException.
                    int year = (int)Conversion.Val(cmd.OP[3]) + 2000;
                    int month = (int)Conversion.Val(cmd.OP[4]);
                    int day = (int)Conversion.Val(cmd.OP[5]);
                    int hour = (int)Conversion.Val(cmd.OP[6]);
                    int minute = (int)Conversion.Val(cmd.OP[7]);
                    int second = (int)Conversion.Val(cmd.OP[8]);

                    // 発生時刻
                    data.Time = new DateTime(year, month, day, hour, minute, second);

                    // The status byte in OP[9] packs three results: bit 0x10 chooses the output
                    // category, bit 0x08 the M-NET response, and the low two bits the link result.
                    int code = (int)Conversion.Val(tv.cue() + cmd.OP[9]);
                    // With bit 0x10 clear the output is MNET, and only then is bit 0x08 read:
                    // clear gives Normal, set gives Abnormal.
                    if ((code & 0x10) == 0)
                    {
                        data.OutputCategory = InterlockHistoryModel.InterlockOutputCategory.MNET;

                        if ((code & 0x08) == 0)
                        {
                            data.MOutputRes = InterlockHistoryModel.MNETOutputResponse.Normal;
                        }
                        else
                        {
                            data.MOutputRes = InterlockHistoryModel.MNETOutputResponse.Abnormal;
                        }
                    }
                    else
                    {
                        // Point output carries no M-NET response, so MOutputRes is forced to None
                        // whatever bit 0x08 holds.
                        data.OutputCategory = InterlockHistoryModel.InterlockOutputCategory.Point;
                        data.MOutputRes = InterlockHistoryModel.MNETOutputResponse.None;
                    }

                    // Low bits 0x02 give Link, 0x01 gives Unlink, and 0x00 or 0x03 give None. For
                    // example, code 0x1A has 0x10 set (Point) and low bits 0x02, so the result is
                    // Point with Link and MOutputRes None.
                    if ((code & 0x03) == 0x02)
                    {
                        data.OutputResult = InterlockHistoryModel.InterlockOutputResult.Link;
                    }
                    else if ((code & 0x03) == 0x01)
                    {
                        data.OutputResult = InterlockHistoryModel.InterlockOutputResult.Unlink;
                    }
                    else
                    {
                        data.OutputResult = InterlockHistoryModel.InterlockOutputResult.None;
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
        #region OCS SO

        /// <summary>
        /// （旧）M-NET用積算電力量監視結果を取得（OCS SO専用）
        /// </summary>
        /// <param name="rcvCmdStr">返信電文</param>
        /// <param name="powerData">解析結果、正：PowerModel.OCSO、否：null</param>
        /// <returns>変数pwrDataの内容、正：True、否：Flase</returns>
        public static bool OldMeasMcPhotocalorieMonRes(string rcvCmdStr, ref PowerModel powerData)
        {
            // A null reply returns false and leaves powerData as it was.
            if (rcvCmdStr == null)
            {
                return false;
            }

            // The reply is upper-cased first, so the tv.cud() comparison on OP[4] is made against
            // upper-case text.
            MnetCommand cmd = new MnetCommand(rcvCmdStr.ToUpper());
            string command = cmd.HD + cmd.CM;

            // Only the OldMeasMcPhotocalorieMon reply is parsed. powerData is a ref argument that
            // must already be an instance, since its members are set directly.
            if (command == MnetRecieveCommands.OldMeasMcPhotocalorieMon)
            {
                //要求ステータスが「FF:要求力行」の場合、「履歴計測データ要求」とする。
                if (cmd.OP[4] == (string)tv.cud())
                {
                    powerData.FlagHistoryPower = false;
                }
                else
                {
                    // Any OP[4] value other than tv.cud() sets FlagHistoryPower to true.
                    powerData.FlagHistoryPower = true;
                }
                // 積算開始月日
                int month = (int)Conversion.Val(cmd.OP[5]);
                int day = (int)Conversion.Val(cmd.OP[6]);
                // Year 4, a leap year, is a placeholder because the reply holds only the start month
                // and day. An invalid month or day makes the DateTime constructor throw.
                powerData.Date = new DateTime(4, month, day);

                // The whole-number part is built by passing OP[10], OP[11] and OP[12] through the
                // tv.ejf() format string. Conversion.Val then reads the resulting text, and a
                // non-numeric result becomes 0.
                int pwrVal = (int)Conversion.Val(string.Format((string)tv.ejf(), cmd.OP[10], cmd.OP[11], cmd.OP[12]));
                // OP[13] holds the hundredths part. It is prefixed with tv.cue() and read with
                // Conversion.Val.
                int pwrVal2 = (int)Conversion.Val(tv.cue() + cmd.OP[13]);

                // For example, pwrVal 1234 and pwrVal2 56 give 1234.56. Dividing by 100.0 instead
                // of 100 keeps integer division from dropping the fraction.
                powerData.PowerValue = pwrVal + (pwrVal2 / 100.0);
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
        #region 個別監視

        /// <summary>
        /// （シングルマルチ個別）空調制御状態監視要求
        /// </summary>
        /// <param name="rcvCmdStr">返信電文</param>
        public static bool AirOperationControlMonRes(string rcvCmdStr, out OldDCOnsiteAdjusetmentModel.RunStateKind runState)
        {
            // runState is set to None first, so a null reply or a different reply code still
            // leaves a defined value alongside the false result.
            runState = OldDCOnsiteAdjusetmentModel.RunStateKind.None;

            if (rcvCmdStr == null)
            {
                return false;
            }

            // The reply is upper-cased before parsing, so the OP[1] comparisons are made against
            // upper-case text.
            MnetCommand cmd = new MnetCommand(rcvCmdStr.ToUpper());
            string command = cmd.HD + cmd.CM;

            if (command == MnetRecieveCommands.OperationStatusMon)
            {
                // OP[1] holds the run state: tv.cud() means Stop and tv.edn() means Run.
                string state = cmd.OP[1];
                if (state == (string)tv.cud())
                {
                    runState = OldDCOnsiteAdjusetmentModel.RunStateKind.Stop;
                }
                else if (state == (string)tv.edn())
                {
                    runState = OldDCOnsiteAdjusetmentModel.RunStateKind.Run;
                }
                else
                {
                    // Any other OP[1] value still returns true, with runState None. Callers must
                    // test runState as well as the return value.
                    runState = OldDCOnsiteAdjusetmentModel.RunStateKind.None;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 汎用入出力運転状態監視結果を解析する
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="operationStatus">汎用入出力運転状態</param>
        public static void DUOperationStatusMonRes(string rcvCommand, out UpdateOperationStatus.OperationStatus operationStatus)
        {
            // 初期設定
            UpdateOperationStatus.OperationStatus dummyOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;
            // operationStatus starts as Unsupported. That value stands on a null reply, on a
            // different reply code and when the operand list is empty.
            operationStatus = dummyOperationStatus;
            if (rcvCommand == null)
            {
                return;
            }
            MnetCommand cmd = new MnetCommand(rcvCommand.ToUpper());
            string command = cmd.HD + cmd.CM;

            // 判定
            if (command != MnetRecieveCommands.DUOperationStatusMon)
            {
                return;
            }
            // 電文チェック
            if (cmd.OP.Count < 1)
            {
                return;
            }

            // OP[1] is checked in this order: tv.cud() gives Stop, tv.ecl() gives Abnomal, empty
            // text or tv.cup() gives Unsupported, and anything else gives Operation. The final
            // else catches every unlisted value, so a new state must be tested before it.
            string state = cmd.OP[1];
            if (state == (string)tv.cud())
            {
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Stop;
            }
            else if (state == (string)tv.ecl())
            {
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Abnomal;
            }
            else if (state == "" || state == (string)tv.cup())
            {
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;
            }
            else
            {
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Operation;
            }

            // 出力
            operationStatus = dummyOperationStatus;
        }
        #endregion
        #region 共通ユニット情報



        /// <summary>
        /// ユニット機種情報監視結果
        /// </summary>
        /// <param name="rcvCommands">返信電文</param>
        /// <param name="unitTypeNameInf">機種情報</param>
        /// <param name="writeSts">書き込み可否状態</param>
        /// <returns>解析結果</returns>
        public static bool UnitTypeInfMonRes(IEnumerable<string> rcvCommands, out string unitTypeNameInf, out UnitIdFunc_WriteSts writeSts)
        {
            // UnitIdInfoMonRes_TypeName is passed as the per-frame parser, so the shared collector
            // checks every frame against the UnitTypeInfMonRes reply code.
            return UnitIdInfoMonRes(rcvCommands, UnitIdInfoMonRes_TypeName, out unitTypeNameInf, out writeSts);
        }

        /// <summary>
        /// ユニットシリアル番号情報監視結果
        /// </summary>
        /// <param name="rcvCommands">返信電文</param>
        /// <param name="serialNumber">シリアル番号情報</param>
        /// <param name="writeSts">書き込み可否状態</param>
        /// <returns>解析結果</returns>
        public static bool SerialNumberInfMonRes(IEnumerable<string> rcvCommands, out string serialNumber, out UnitIdFunc_WriteSts writeSts)
        {
            // Same collector as for the type name, but each frame is checked against the
            // SerialNumberMonRes reply code.
            return UnitIdInfoMonRes(rcvCommands, UnitIdInfoMonRes_SerialNumber, out serialNumber, out writeSts);

        }

        /// <summary>
        /// 受信コマンドからユニットIDを解析する
        /// </summary>
        private static bool UnitIdInfoMonRes(IEnumerable<string> rcvCommands, UnitIdInfoResFunc func_resAnalayze, out string idInfo, out UnitIdFunc_WriteSts writeSts)
        {
            // 複数フレーム返信に対応するために、
            // フレームNoでソート可能なリストを準備しておく
            SortedDictionary<int, string> tmpKeyList = new SortedDictionary<int, string>();

            // all stays -1 until one frame parses OK. If none does, a Count of 0 never equals -1,
            // so the method returns false.
            int all = -1;						// 全フレーム数
            // idInfo stays empty on every false return and is filled only after a complete frame
            // set has been collected.
            idInfo = "";						// 名称

            // 反映・入力可否応答
            writeSts = UnitIdFunc_WriteSts.No;

            // Frames may arrive in any order, because the SortedDictionary orders them by frame
            // number.
            foreach (string cmd in rcvCommands)
            {
                string tmpTypeName;
                string tmpIdInfo;
                int tmpFrameNo;
                int tmpAllFrameNum;
                UnitIdFunc_WriteSts tmpWriteSts;

                // Only the decoded text in tmpTypeName is kept. tmpIdInfo, the raw extra field of
                // frame 1, is not passed on to the caller.
                MnetCommandAnalyzerResult res = func_resAnalayze(cmd, out tmpTypeName, out tmpIdInfo, out tmpFrameNo, out tmpAllFrameNum, out tmpWriteSts);

                // A NG_BadAnswer frame, such as one with bit 7 of OP[1] set or with an unreadable
                // operand, is skipped so that the other frames can still complete the set.
                if (res == MnetCommandAnalyzerResult.NG_BadAnswer)
                {
                    // 返信が正しくなかった時はスルーする
                    continue;
                }
                // Any other failure, such as NG_NoAnswer for a string that is not the expected
                // reply, stops the whole collection with false.
                if (res != MnetCommandAnalyzerResult.OK)
                {
                    // それ以外で解析できなかった時は解析を中断
                    return false;
                }
                // The total frame count and the write status are taken from the last accepted
                // frame. A frame number seen twice makes SortedDictionary.Add throw
                // ArgumentException, which propagates from this method.
                all = tmpAllFrameNum;
                writeSts = tmpWriteSts; // 書き込み可否応答をセット

                //フレームNO順にソートしながら名称をセット
                tmpKeyList.Add(tmpFrameNo, tmpTypeName);
            }

            // すべてのフレームが揃ってなければ（1つでも受け取ってなかったら）空白を返す
            if (tmpKeyList.Count != all)
            {
                // For example, frames 2 and 1 with a total of 2 give Count 2, so the texts join in
                // key order 1 then 2. If only frame 1 of 2 arrives, Count 1 differs from 2 and the
                // result is false.
                return false;
            }

            // 名称生成
            idInfo = string.Join("", tmpKeyList.Values.ToArray());

            return true;
        }

        /// <summary>
        /// 受信コマンド解析
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="expectedCommand">期待する返信コマンド</param>
        /// <param name="unitTypeName">機種情報</param>
        private static MnetCommandAnalyzerResult UnitIdInfoMonRes(string rcvCommand, string expectedCommand, out string unitTypeName, out string idInfo, out int frameNo, out int allFrameNum, out UnitIdFunc_WriteSts writeSts)
        {
            // Every out is reset first, so each early return leaves empty strings, zero frame
            // values and No write status.
            unitTypeName = string.Empty;
            idInfo = string.Empty;
            frameNo = 0;
            allFrameNum = 0;
            writeSts = UnitIdFunc_WriteSts.No;

            // Unlike several parsers in this class, this reply is wrapped without upper-casing.
            MnetCommand cmd = new MnetCommand(rcvCommand);

            // 応答電文かどうか
            if (!IsExpectedCommand(rcvCommand, expectedCommand))
            {
                // A string that IsExpectedCommand does not match gives NG_NoAnswer, which makes
                // the collector stop processing.
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 反映・入力可否応答
            if (cmd.OP.GetBit(1, 7) == 1)
            {
                // Bit 7 of OP[1] set rejects the frame as NG_BadAnswer, and the collector then
                // skips it.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }


            try
            {
                //反映・入力可否応答
                //全てファクトリーならファクトリー
                //全て手入力なら手入力
                if (cmd.OP.GetBit(1, 7) == 0)
                {
                    // Bits 1 and 0 of OP[1] decide the write status: 0 and 1 give Factory, 1 and 0
                    // give Market, and 0/0 or 1/1 leave No.
                    if (cmd.OP.GetBit(1, 1) == 0 && cmd.OP.GetBit(1, 0) == 1)
                    {
                        writeSts = UnitIdFunc_WriteSts.Factory;
                    }
                    else if (cmd.OP.GetBit(1, 1) == 1 && cmd.OP.GetBit(1, 0) == 0)
                    {
                        writeSts = UnitIdFunc_WriteSts.Market;
                    }
                }

                //フレーム数
                int frameCnf = int.Parse(cmd.OP[2], NumberStyles.AllowHexSpecifier);
                // OP[2] is parsed as hex. The high nibble is the frame number and the low nibble
                // the total, so each ranges from 0 to 15. For example, "23" gives frame 2 of 3.
                frameNo = (frameCnf >> 4) & 0xf;//フレームNO
                allFrameNum = frameCnf & 0xf;        //フレーム数

                // ４byte目からユニットIDをアスキーコード解析
                int ptr = 4;	// 情報位置
                // Frame 1 carries an extra field at OP[4], returned raw in idInfo, so its text
                // starts at OP[5]. Every other frame starts its text at OP[4].
                if (frameNo == 1)
                {
                    idInfo = cmd.OP[4];
                    ptr = 5;
                }

                // Text operands are read up to and including OpCount, and reading stops at the
                // first operand equal to tv.cup(). Each operand is converted by AsciiCodeToString
                // and appended.
                for (; ptr <= cmd.OP.OpCount; ptr++)
                {
                    if (cmd.OP[ptr] == (string)tv.cup())
                    {
                        break;
                    }

                    unitTypeName += AsciiCodeToString(new string[] { cmd.OP[ptr] });
                }
            }
            catch
            {
                // Any exception while reading or converting operands, such as a non-hex OP[2], is
                // reported as NG_BadAnswer. The collector skips such a frame.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // OK
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 機種名取得コマンドの解析
        /// </summary>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="unitTypeName">機種名</param>
        /// <param name="idInfo">ユニットID</param>
        /// <param name="frameNo">フレーム番号</param>
        /// <param name="allFrameNum">総フレーム数</param>
        /// <param name="writeSts">書き込み可否状態</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult UnitIdInfoMonRes_TypeName(string rcvCommand, out string unitTypeName, out string idInfo, out int frameNo, out int allFrameNum, out UnitIdFunc_WriteSts writeSts)
        {
            // Fixes the expected reply code to UnitTypeInfMonRes, so this method fits the
            // UnitIdInfoResFunc shape that the collector calls once per frame.
            return UnitIdInfoMonRes(rcvCommand, MnetRecieveCommands.UnitTypeInfMonRes, out unitTypeName, out idInfo, out frameNo, out allFrameNum, out writeSts);
        }

        /// <summary>
        /// シリアル番号取得コマンドの解析
        /// </summary>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="serialNumber">シリアル番号</param>
        /// <param name="idInfo">ユニットID</param>
        /// <param name="frameNo">フレーム番号</param>
        /// <param name="allFrameNum">総フレーム数</param>
        /// <param name="writeSts">書き込み可否状態</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult UnitIdInfoMonRes_SerialNumber(string rcvCommand, out string serialNumber, out string idInfo, out int frameNo, out int allFrameNum, out UnitIdFunc_WriteSts writeSts)
        {
            // Fixes the expected reply code to SerialNumberMonRes. Apart from that it is identical
            // to the type-name parser.
            return UnitIdInfoMonRes(rcvCommand, MnetRecieveCommands.SerialNumberMonRes, out serialNumber, out idInfo, out frameNo, out allFrameNum, out writeSts);
        }

        /// <summary>
        /// 機種情報・シリアル番号ライト応答の解析
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="isWritingComplete">ライト完了か、ユニット起動待機中か</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult UnitIdInfoWriteMonRes(int adr, string rcvCommand, out bool isWritingComplete)
        {
            // isWritingComplete stays false on every path except OP[1] equal to tv.cud().
            isWritingComplete = false;
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.UnitIdInfoWriteMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand cmd = new MnetCommand(rcvCommand);
            // OP[1] equal to tv.dae() gives NG_BadAnswer. tv.cud() means the write finished. Any
            // other value returns OK with isWritingComplete false, which the parameter note
            // describes as the unit waiting to start.
            if (cmd.OP[1] == (string)tv.dae())
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            else if (cmd.OP[1] == (string)tv.cud())
            {
                isWritingComplete = true;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        #endregion
        #region 熱源

        /// <summary>
        /// サブクールを解析する
        /// </summary>
        /// <param name="rcvCmdStr">返信電文</param>
        public static MnetCommandAnalyzerResult MonitorSCRes(string rcvCmdStr, int region, int branchNo, out double scValue)
        {
            // -799.9 is what callers receive on every result other than OK.
            scValue = -799.9;

            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand cmd = new MnetCommand(rcvCmdStr);
            // The prefix of the rebuilt command text is compared with SubCoolMon, not the HD plus
            // CM pair used elsewhere.
            if (!cmd.ToString().StartsWith(MnetRecieveCommands.SubCoolMon)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }
            // The reply must echo the requested region and branch, formatted with tv.csp() and
            // tv.cvm(). A mismatch means the reply answers another query and gives NG_BadAnswer.
            if (cmd.OP[1] != region.ToString((string)tv.csp())) { return MnetCommandAnalyzerResult.NG_BadAnswer; }
            if (cmd.OP[2] != branchNo.ToString((string)tv.cvm())) { return MnetCommandAnalyzerResult.NG_BadAnswer; }

            // OP[3] and OP[4] are joined into a single field before DecimalConversion.
            scValue = DecimalConversion(cmd.OP[3] + cmd.OP[4]);
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// リージョン温度監視
        /// </summary>
        public static MnetCommandAnalyzerResult RegionTempMonRes(string rcvCmdStr, out List<RegionTempInfo> regionTempInfoList)
        {
            // The list is created before any check, so callers get a non-null, possibly empty list
            // on every return.
            regionTempInfoList = new List<RegionTempInfo>();

            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand cmd = new MnetCommand(rcvCmdStr);
            if (!cmd.ToString().StartsWith(MnetRecieveCommands.RegionTempMon)) { return MnetCommandAnalyzerResult.NG_NoAnswer; }

            // OP[1] is the record count in hex, and each record takes three operands starting at
            // OP[2]. No try block guards this loop, so a parse failure propagates to the caller.
            int count = int.Parse(cmd.OP[1], NumberStyles.AllowHexSpecifier);

            for (int i = 0; i < count; i++)
            {
                // For example, record i = 1 reads its number from OP[5] and its value from OP[6]
                // joined with OP[7].
                int index = 2 + 3 * i;
                int no = int.Parse(cmd.OP[index], NumberStyles.AllowHexSpecifier);
                double value = DecimalConversion(cmd.OP[index + 1] + cmd.OP[index + 2]);

                regionTempInfoList.Add(new RegionTempInfo() { No = no, Value = value });
            }
            return MnetCommandAnalyzerResult.OK;
        }


        /// <summary>
        /// 受信コマンドから熱交TH15の値を解析する
        /// </summary>
        /// <param name="rcvCmdStr">受信コマンド</param>
        /// <param name="th15">熱交TH15の値</param>
        public static MnetCommandAnalyzerResult MonitorBcTh15Res(string rcvCmdStr, out double th15)
        {
            th15 = 0.0;

            // The expected reply code comes from tv.eje() instead of a MnetRecieveCommands
            // constant.
            if (!IsExpectedCommand(rcvCmdStr, (string)tv.eje()))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // ここで初めてコマンドとして分解（原則、分解したコマンドはここから先で解析する）
            MnetCommand cmd = new MnetCommand(rcvCmdStr);

            try
            {
                // The signed value spans OP[7] joined with OP[8]. An exception from ParseSignedBcd
                // or from reading the operands gives NG_BadAnswer and leaves th15 at 0.0.
                th15 = ParseSignedBcd(cmd.OP[7] + cmd.OP[8]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// ・系統名：システム情報(バージョン)監視要求
        /// </summary>
        /// <param name="rcvCmdStr">受信コマンド</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult SwVersionMonRes(string rcvCmdStr, out string swVer)
        {
            swVer = "";

            if (!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.SwVerisonMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            try
            {
                MnetCommand cmd = new MnetCommand(rcvCmdStr);

                // At least four operands are required, because OP[2] to OP[4] are read below.
                if (cmd.OP.OpCount < 4)
                {
                    return MnetCommandAnalyzerResult.NG_BadAnswer;
                }
                // The three operands are combined through the tv.dau() format, then padded with
                // spaces to at least six characters. PadRight does not shorten a longer result.
                swVer = string.Format((string)tv.dau(), cmd.OP[2], cmd.OP[3], cmd.OP[4]).PadRight(6, ' ');
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// (OSやBCで使用している) 空調制御状態監視結果
        /// </summary>
        /// <param name="rcvCmdStr">受信コマンド</param>
        /// <param name="status">運転状態情報</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult MonitorOperationStatusAllRes(string rcvCmdStr, out OperationStatus status)
        {
            status = new OperationStatus();

            // 電文チェック
            if (!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.OperationStatusMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand cmd = new MnetCommand(rcvCmdStr);
            try
            {
                // OP[1] and OP[2] are parsed as hex and cast straight to the enums. A number with
                // no named member is still cast without error.
                status.OperationState = (OperationStatus.eOperationState)int.Parse(cmd.OP[1], NumberStyles.AllowHexSpecifier);
                status.HeatReserveState = (OperationStatus.eHeatReserveState)int.Parse(cmd.OP[2], NumberStyles.AllowHexSpecifier);

                // OP[3] bit flags: 0x01 thermo, 0x02 sub heater, 0x04 sub heat source. For
                // example, 0x05 sets thermo and sub heat source only.
                int onOffControl = int.Parse(cmd.OP[3], NumberStyles.AllowHexSpecifier);
                status.OnOff_Thermo = (onOffControl & 0x01) != 0;
                status.OnOff_SubHeater = (onOffControl & 0x02) != 0;
                status.OnOff_SubHeatSource = (onOffControl & 0x04) != 0;
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            //解析OK
            return MnetCommandAnalyzerResult.OK;
        }
        #endregion
        #region OCS

        /// <summary>
        ///  返信コマンドを解析して結果を取得
        /// </summary>
        /// <param name="rcvCommand">返信コマンド</param>
        public static MonitorCommandResponseCheckKind CheckResponse(string rcvCommand)
        {
            // A null or empty reply gives NoResponse, and a reply starting with tv.cxl() gives
            // Invalid. Any other text, even unrecognised, gives OK.
            var result = MonitorCommandResponseCheckKind.OK;

            // 返信無し
            if (rcvCommand == null || rcvCommand.Length <= 0)
            {
                result = MonitorCommandResponseCheckKind.NoResponse;
            }
            // 無効
            else if (rcvCommand.StartsWith((string)tv.cxl()))
            {
                result = MonitorCommandResponseCheckKind.Invalid;
            }
            return result;
        }


        /// <summary>
        /// エラー履歴（CH）監視の結果を解析する
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="errorHistoryCHInfo">エラー別履歴情報監視（Ｍコントローラ）</param>
        public static void ErrorHistoryMonCHRes(string rcvCommand, out ErrorHistoryCHInfo errorHistoryCHInfo)
        {
            // Fields are cut by 1-based character position with Strings.Mid, so the reply must
            // follow a fixed layout. No reply code is checked, and parse errors propagate to the
            // caller.
            errorHistoryCHInfo = new ErrorHistoryCHInfo();

            // Each numeric field passes through Conversion.Val, then ToString and int.Parse.
            // Characters 9-10 give the error line and 11-14 the error code, both prefixed with
            // tv.cue().
            errorHistoryCHInfo.ErrLine = int.Parse(Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 9, 2)).ToString());
            errorHistoryCHInfo.ErrorCode = int.Parse(Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 11, 4)).ToString());

            // The occurrence date takes the month from characters 15-16 and the day from 17-18,
            // with year 0 passed to DateSerial. The time takes the hour from 19-20 and the minute
            // from 21-22, with seconds set to 0.
            DateTime d = DateAndTime.DateSerial(0, int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 15, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 17, 2)).ToString()));
            DateTime t = DateAndTime.TimeSerial(int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 19, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 21, 2)).ToString()), 0);
            errorHistoryCHInfo.OccurTime = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);

            // The restore date uses the current year from DateTime.Now, the month from characters
            // 23-24 and the day from 25-26. The hour comes from 27-28 and the minute from 29-30.
            d = DateAndTime.DateSerial(DateTime.Now.Year, int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 23, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 25, 2)).ToString()));
            t = DateAndTime.TimeSerial(int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 27, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 29, 2)).ToString()), 0);
            errorHistoryCHInfo.RestoreTime = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);

            // Characters 31-32, prefixed with tv.cue(), give the detail code.
            errorHistoryCHInfo.ErrorDetailCode = int.Parse(Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 31, 2)).ToString());
        }

        /// <summary>
        /// エラー履歴　時刻情報（Ｍコントローラ）監視の結果を解析する
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="isGotData">時刻情報取得　・取得OK(True) ・取得NG(False)</param>
        /// <param name="errorHistoryMonTime">時刻情報</param>
        /// <param name="flag">更新フラグ　・Mコンの時刻より続けて表示(False) ・設定された時刻より続けて表示(True)</param>
        /// <param name="weekday">曜日　＊通年発熱エラー履歴で使用する情報</param>
        public static void ErrorHistoryMonTimeRes(string rcvCommand, out bool isGotData, out DateTime errorHistoryMonTime, out bool flag, out int weekday)
        {
            // Results are built in locals and copied to the outs at the end. When characters 5-6
            // equal tv.cup(), the outs are therefore false, default DateTime, false and 0.
            bool dummyIsGotData = false;
            DateTime dummyErrorHistoryMonTime = default(DateTime);
            bool dummyFlag = false;
            int dummyWeekday = 0;
            // 返信が流動のときは時刻情報取得「False」とし、抜ける

            // 対象が流動でない時の処理
            if (Strings.Mid(rcvCommand, 5, 2).ToUpper() != (string)tv.cup())
            {
                // The year is 2000 plus characters 9-10, the month comes from 11-12 and the day
                // from 13-14. For example, "24", "03", "15" give 2024-03-15. Characters 5-6 are
                // upper-cased before the tv.cup() test above.
                DateTime d = DateAndTime.DateSerial(2000 + int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 9, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 11, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 13, 2)).ToString()));
                // The time comes from characters 19-20, 21-22 and 23-24. The weekday is read
                // separately from characters 17-18.
                DateTime t = DateAndTime.TimeSerial(int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 19, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 21, 2)).ToString()), int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 23, 2)).ToString()));
                dummyErrorHistoryMonTime = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                dummyWeekday = int.Parse(Conversion.Val(Strings.Mid(rcvCommand, 17, 2)).ToString());

                // 表示フラグの更新
                if (Conversion.Val(Strings.Mid(rcvCommand, 25, 2)) == 0)
                {
                    // Characters 25-26 that evaluate to 0 clear the flag, and any nonzero value
                    // sets it.
                    dummyFlag = false;
                }
                else
                {
                    dummyFlag = true;
                }
                dummyIsGotData = true;
            }
            isGotData = dummyIsGotData;
            errorHistoryMonTime = dummyErrorHistoryMonTime;
            flag = dummyFlag;
            weekday = dummyWeekday;
        }

        /// <summary>
        /// 機能識別監視の結果を解析する
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="isLumpMonEnabled">一括監視 ・有効(True) ・使用しない(False)</param>
        /// <param name="isErrMonitorEnabled">障害履歴監視 ・有効(True) ・使用しない(False)</param>
        /// <param name="isInitMonitorEnabled">稼動設定監視 ・有効(True) ・使用しない(False)</param>
        /// <param name="hasDate">発生日時情報有無 ・有り(True) ・無し（Mnet接続のみ）(False)</param>
        public static void MtFunctionIdentifyMonRes(string rcvCommand, out bool isLumpMonEnabled, out bool isErrMonitorEnabled, out bool isInitMonitorEnabled, out bool hasDate)
        {
            // Characters 9-10, prefixed with tv.cue(), form the first flag byte. Only bit 0x10 is
            // tested, for lump monitoring.
            int judgeBitWiseAndLumpMon = int.Parse(Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 9, 2)).ToString());
            bool dummyIsLumpMonEnabled = false;

            // ビットがあたっているか
            if ((judgeBitWiseAndLumpMon & 0x10) > 0)
            {
                dummyIsLumpMonEnabled = true;
            }
            // Characters 11-12 form the second byte: 0x02 error monitoring, 0x04 initial-setting
            // monitoring, 0x08 date availability. For example, 0x0A enables error monitoring and
            // the date, but not initial-setting monitoring.
            int judgeBitWiseAndErrMonitor = int.Parse(Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 11, 2)).ToString());
            bool dummyIsErrMonitorEnabled = false;
            // ビットがあたっているか
            if ((judgeBitWiseAndErrMonitor & 0x02) > 0)
            {
                dummyIsErrMonitorEnabled = true;
            }

            // ビットがあたっているか
            bool dummyIsInitMonitorEnabled = false;
            if ((judgeBitWiseAndErrMonitor & 0x04) > 0)
            {
                dummyIsInitMonitorEnabled = true;
            }
            // ビットがあたっているか
            bool dummyHasDate = false;
            if ((judgeBitWiseAndErrMonitor & 0x08) > 0)
            {
                dummyHasDate = true;
            }
            isLumpMonEnabled = dummyIsLumpMonEnabled;
            isErrMonitorEnabled = dummyIsErrMonitorEnabled;
            isInitMonitorEnabled = dummyIsInitMonitorEnabled;
            hasDate = dummyHasDate;
        }

        /// <summary>
        /// IC単体の交流トラフィック低減制御対応可否を調べる
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="isSupported">対応可 ・対応可能(True) ・対応不可能(False)</param>
        public static void JudgeTrafficReductionCommandSupportedICMonReq(string rcvCommand, out bool isSupported)
        {
            // Stays false unless the reply code, the length, the non-tv.cvo() data and both
            // thresholds all pass.
            bool dummyIsSupported = false;
            // 電文がJIC識別監視であり
            // データがJIC応答データ9-12が00000000でない
            //                           --> 中身がデータID
            if (Strings.Left(rcvCommand, 6) == (string)tv.cwj())
            {
                // At least 20 characters are required so that characters 17-20 exist, and those
                // four characters must differ from tv.cvo().
                if ((rcvCommand.Length >= 20) && (Strings.Mid(rcvCommand, 17, 4) != (string)tv.cvo()))
                {
                    // データ応答9-10と11-12を数字に変換
                    // 帰ってくる数は2桁の10進数扱いで12.01の
                    // データコードとなる

                    // データ応答9-10は09.H4からのマイコン搭載時期によって区別
                    // データ応答11-12は01.A1からのデータID F401対応を意味する
                    double num1 = Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 17, 2));
                    // Both two-character fields are prefixed with tv.cue() before Conversion.Val.
                    // Support needs num1 of at least 132 together with num2 of at least 1.
                    double num2 = Conversion.Val(tv.cue() + Strings.Mid(rcvCommand, 19, 2));

                    // 判定
                    if ((num1 >= 132) && (num2 >= 1))
                    {
                        dummyIsSupported = true;
                    }
                }
            }
            isSupported = dummyIsSupported;
        }

        /// <summary>
        /// 運転状態監視（OC）の結果を解析する
        /// </summary>
        /// <param name="rcvCommand">返信電文</param>
        /// <param name="operationStatus">OC受信可否判定</param>
        public static void OperationStatusOCMonRes(string rcvCommand, out UpdateOperationStatus.OperationStatus operationStatus)
        {
            // 運転状態
            UpdateOperationStatus.OperationStatus dummyOperationStatus = UpdateOperationStatus.OperationStatus.Others;
            // 返信電文は電源状態で解析
            string state = Strings.Mid(rcvCommand, 9, 2);
            // Characters 9-10 decide the status: tv.cud() gives Stop, tv.cuq() gives Abnomal,
            // empty text or tv.cup() gives Unsupported, and anything else gives Operation.
            // Strings.Mid returns empty text for a reply shorter than 9 characters, and the
            // initial Others value is always replaced.
            if (state == (string)tv.cud())
            {
                // 停止
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Stop;
            }
            else if (state == (string)tv.cuq())
            {
                // 異常
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Abnomal;
            }
            else if (state == "" || state == (string)tv.cup())
            {
                // 未サポートユニット
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;
            }
            else
            {
                // 運転
                dummyOperationStatus = UpdateOperationStatus.OperationStatus.Operation;
            }
            operationStatus = dummyOperationStatus;
        }

        /// <summary>
        /// 運転状態監視（OC）の結果を解析する
        /// </summary>
        /// <param name="rcvCommand">運転状態監視（OC）応答電文</param>
        /// <param name="ctrlMode">制御状態モード</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult OperationStatusOCMonRes(string rcvCommand, out OCControlMode ctrlMode)
        {
            ctrlMode = new OCControlMode();

            // 応答電文かどうか
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.MtCommandMon + tv.dae()))
            {
                // The expected code is MtCommandMon followed by tv.dae(). Any other reply gives
                // NG_NoAnswer with a default OCControlMode.
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            MnetCommand cmd = new MnetCommand(rcvCommand);

            try
            {
                // OP[3] is parsed as hex and cast to eControlMode without a range check. The low
                // bit of OP[11] sets IsErrorSuspend; for example, 0x03 sets it and 0x02 does not.
                ctrlMode.CtrlMode = (eControlMode)int.Parse(cmd.OP[3], NumberStyles.AllowHexSpecifier); // 運転情報

                // サブコードを抽出(10バイト目)
                int subCode = int.Parse(cmd.OP[11], NumberStyles.AllowHexSpecifier);

                // サブコードがビット演算（BIT0）で1であればエラー休止中（20：遠隔リセット薬）
                ctrlMode.IsErrorSuspend = (subCode & 0x01) != 0;
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 【使用していない】型式・能力・仕様監視　応答電文解析
        /// ユニットのタイプに合せて、以下に分かれる
        /// ・OS(SO)
        /// ・BC
        /// ・IC
        /// それ以外
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="unitAtr">ユニット属性</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonRes(string rcvCommand, UnitAttribute unitAtr, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // The first matching attribute test wins: OS, then BC, HB or HU, then BU through the
            // IC reader, then CC, RC or SC, and finally the generic overload.
            if (unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorOS)))
            {
                TypeMonOSRes(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            }
            else if (unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorBC)) || unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorHB)) || unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorHU)))
            {
                // The BC group builds its type string from KisyuCode, while the SC group below
                // uses AttributeCode.
                TypeMonBCRes(rcvCommand, unitAtr.KisyuCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            }
            else if (unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorBU)))
            {
                TypeMonICRes(rcvCommand, unitAtr.KisyuCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            }
            else if (unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorCC)) || unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorRC)) || unitAtr.IsIndividualMonitorType(typeof(IndividualMonitorSC)))
            {
                TypeMonSCRes(rcvCommand, unitAtr.AttributeCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            }
            else
            {
                TypeMonRes(rcvCommand, unitAtr.KisyuCode, out typeCode, out swVer, out subSwVer, out capacity, out mSpec, out unitType);
            }
        }

        /// <summary>
        /// 【使用していない】型式・能力・仕様監視　応答電文解析
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonRes(string rcvCommand, int kisyuCode, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // Unlike the per-kind readers, CreateUnitType always runs here, even when ReadTypeInf
            // returns false, using whatever values it wrote.
            unitType = "";

            // 型式情報の読込
            ReadTypeInf(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec);

            // 表示型式作成
            unitType = CreateUnitType(kisyuCode, typeCode, capacity);
        }

        /// <summary>
        ///【使用していない】型式・能力・仕様監視　応答電文解析（OS(SO)）
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonOSRes(string rcvCommand, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // unitType stays empty when ReadTypeInf returns false. The other outs always come from
            // ReadTypeInf, because they are its out parameters.
            unitType = "";
            // 型式情報の読込
            if (ReadTypeInf(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec))
            {
                // 表示型式作成
                unitType = Create_OS_UnitType(typeCode);
            }
        }

        /// <summary>
        /// 【使用していない】型式・能力・仕様監視　応答電文解析（IC（BU））
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonICRes(string rcvCommand, int kisyuCode, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // unitType stays empty on every path in this reader, whether ReadTypeInf succeeds or
            // not.
            unitType = "";
            // 型式情報の読込
            if (ReadTypeInf(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec) == false)
            {
                // Fallback when ReadTypeInf fails: VersionMonRes parses the same rcvCommand, and
                // swVer becomes characters 21-24 of its sw output joined with tv.dak() and cut to
                // six characters. The success flag from VersionMonRes is not tested.
                bool success = false;
                string rcvString = string.Empty;
                string sw = string.Empty;
                string p1 = string.Empty;
                string p2 = string.Empty;
                string p3 = string.Empty;
                string p4 = string.Empty;

                // バージョン情報の読込み
                VersionMonRes(rcvCommand, out success, out rcvString, out sw, out p1, out p2, out p3, out p4);

                // BAMよりSウエア版数転写処理
                swVer = Strings.Left(Strings.Mid(sw, 21, 4) + tv.dak(), 6);
                // On the fallback path mSpec is set to 3, replacing the value ReadTypeInf wrote.
                mSpec = 3;
            }
        }

        /// <summary>
        /// 【使用していない】型式・能力・仕様監視　応答電文解析（BC（BC,HB,HU））
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="kisyuCode">機種コード</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonBCRes(string rcvCommand, int kisyuCode, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // The type string depends only on kisyuCode and is built only when ReadTypeInf
            // succeeds.
            unitType = "";
            // 型式情報の読込
            if (ReadTypeInf(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec))
            {
                unitType = Create_BC_UnitType(kisyuCode);
            }
        }

        /// <summary>
        /// 【使用していない】型式・能力・仕様監視　応答電文解析（SC系（CC. SC. RC））
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="attributeCode">属性コード</param>
        /// <param name="typeCode">型式</param>
        /// <param name="swVer">ソフトウエアバージョン</param>
        /// <param name="subSwVer">サブソフトウエアバージョン</param>
        /// <param name="capacity">能力</param>
        /// <param name="mSpec">仕様</param>
        /// <param name="unitType">表示型式</param>
        public static void TypeMonSCRes(string rcvCommand, int attributeCode, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec, out string unitType)
        {
            // The type string combines attributeCode with the parsed typeCode and is built only
            // when ReadTypeInf succeeds.
            unitType = "";
            // 型式情報の読込
            if (ReadTypeInf(rcvCommand, out typeCode, out swVer, out subSwVer, out capacity, out mSpec))
            {
                unitType = Create_SC_UnitType(attributeCode, typeCode);
            }
        }
        #endregion

    }
}
