/*
 * Decodes received Mnet response strings into typed values for the maintenance tool, as a static
 * partial class shared across several files. Most public methods follow one path: reject an empty
 * reply or one with the wrong command prefix as NG_NoAnswer, wrap the text in an MnetCommand, read
 * fixed OP operands (mostly hexadecimal), fill the out parameters and return OK. A mismatched
 * echoed operand or a parse exception gives NG_BadAnswer. The older methods near the end read
 * fixed character positions with Visual Basic helpers, do no checking and return nothing. Private
 * helpers handle date, data-type and operand checks for the methods beside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// J.Commandﾀﾞｳﾝﾛｰﾄﾞﾓﾆﾀ要求ｺﾏﾝﾄﾞのﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞを解析ｸﾗｽ
    /// </summary>
    internal static partial class MnetCommandsAnalyzer
    {
        #region 機種/属性/形名特定応答(1)

        /// <summary>
        /// 機種/属性特定応答(1)解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="attributeCode"></param>
        /// <param name="kisyuCode"></param>
        /// <param name="typeCode">接続機種</param>
        /// <param name="connectMode"></param>
        /// <param name="functionIdentifyMonRes"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult FunctionIdentifyMonRes(string rcvCommand, int attributeCode, int kisyuCode, int typeCode, OperateMode.ConnectDeviceType connectMode, out FunctionIdentifyMonResModel functionIdentifyMonRes)
        {
            // The overload with fewer arguments does the base parsing and creates the out model;
            // the rest of this method only adjusts that model's monitoring flags.
            MnetCommandAnalyzerResult ret = FunctionIdentifyMonRes(rcvCommand, out functionIdentifyMonRes);

            // The corrections run only on an OK parse. The G50 step below runs whatever the result
            // was.
            if (ret == MnetCommandAnalyzerResult.OK)
            {
                #region 補正
                // By default a unit cannot be monitored individually. Each case either leaves the
                // parsed flag unchanged or clears it, depending on the model code (kisyuCode) or,
                // for one code, on typeCode.
                switch (attributeCode)
                {
                    // These attribute codes keep whatever individual-monitoring flag the base
                    // parse produced.
                    case 17:
                    case 129:
                    case 137:
                    case 167:
                    case 168:
                    case 169:
                    case 180:
                        // 固有対応不要
                        break;

                    // The flag is cleared only for model codes 66, 70 and 71. For example,
                    // attribute 131 with kisyuCode 70 becomes not individually monitorable, while
                    // kisyuCode 65 leaves it unchanged.
                    case 131:
                    case 155:
                        // 形名IC が 66 / 70 / 71 の場合のみ、個別監視不可とする
                        if (kisyuCode != 66
                            && kisyuCode != 70
                            && kisyuCode != 71)
                        {
                            //固有対応不要
                        }
                        else
                        {
                            // 個別監視不可
                            functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        }
                        break;

                    // The flag survives only when the global develop option is on. In a normal run
                    // these attributes are always marked not individually monitorable.
                    case 136:
                    case 157:
                        if (Options.IsDevelop == true)
                        {
                            //固有対応不要
                        }
                        else
                        {
                            // 個別監視不可
                            functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        }
                        break;

                    // The inclusive range keeps model codes 112 through 127. For example,
                    // kisyuCode 120 keeps the flag, while 111 or 128 clears it.
                    case 176:
                        bool rev112127Flag = (112 <= kisyuCode && kisyuCode <= 127);
                        if (rev112127Flag == true)
                        {
                            //固有対応不要
                        }
                        else
                        {
                            // 個別監視不可
                            functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        }
                        break;

                    // Model codes below 6 are cleared. For example, kisyuCode 5 loses individual
                    // monitoring and 6 keeps it.
                    case 178:
                        if (kisyuCode >= 6)
                        {
                            //固有対応不要
                        }
                        else
                        {
                            // 個別監視不可
                            functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        }
                        break;


                    // The supportability decision is handed to UnitAttributeIC, using both the
                    // model code and the connected type code.
                    case 128:
                        if(UnitAttributeIC.IsIndividualIdentificationMonitorSupportable(kisyuCode, typeCode))
                        {
                            //固有対応不要
                        }
                        else
                        {
                            // 個別監視不可
                            functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        }
                        break;

                    // Any attribute code not listed above is treated as not individually
                    // monitorable.
                    default:
                        // 個別監視不可
                        functionIdentifyMonRes.CanIdentificationIndividualResponse = false;
                        break;
                }
                #endregion
            }

            // G50接続時は個別監視できないユニットが1つでも存在したらｻｰﾋﾞｽﾓﾆﾀ要求を発行できないため
            // 一括監視不可とする
            if (connectMode == OperateMode.ConnectDeviceType.G50)
            {
                // Lump monitoring is switched off only when it was on and individual monitoring is
                // off. A model with CanIdentificationIndividualResponse false and CanLumpMonitor
                // true therefore ends with both false on a G50 connection.
                if (functionIdentifyMonRes.CanIdentificationIndividualResponse == false
                    && functionIdentifyMonRes.CanLumpMonitor == true)
                {
                    functionIdentifyMonRes.CanLumpMonitor = false;
                }
            }

            // The caller gets the base parse result unchanged. The corrections never turn OK into
            // an error.
            return ret;
        }

        /// <summary>
        /// 応答 Op#7/Op#8 の値確認処理
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool IsMaxLcdCountValid(MnetCommand c)
        {
            // Operands with fewer than eight entries are treated as invalid before any of them is
            // parsed.
            if (c.OP.Count < 8)
            {
                return false;
            }

            // OP[7] and OP[8] are joined and read as one 16-bit hex value, and all-ones (FFFF =
            // 65535) is rejected. For example, "84" and "01" give 0x8401 = 33793 and pass this
            // step.
            if (65535 == int.Parse((c.OP[7] + c.OP[8]), System.Globalization.NumberStyles.AllowHexSpecifier))
            {
                return false;
            }

            // OP[7] on its own must be at least 132 as hex. "84" is exactly 132 and passes, while
            // "83" fails.
            if (132 > int.Parse(c.OP[7], System.Globalization.NumberStyles.AllowHexSpecifier))
            {
                return false;
            }

            // OP[8] must be at least 1 as hex, so "00" fails.
            if (1 > int.Parse(c.OP[8], System.Globalization.NumberStyles.AllowHexSpecifier))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region 機種/属性/形名特定応答(2)

        /// <summary>
        /// 運転ﾃﾞｰﾀ参照通知ﾓﾆﾀ解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult OperationDataDownloadNotificationRes(string rcvCommand)
        {
            // An empty or null reply counts as no answer, not a malformed one.
            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCommand.StartsWith(MnetRecieveCommands.OperationDataDownloadNotificationRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 送信したﾌﾚｰﾑと同じ Op#2、[OD]ﾃﾞｰﾀｸﾞﾙｰﾌﾟﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞでない場合
            MnetCommand res = new MnetCommand(rcvCommand.ToUpper());
            // The reply is upper-cased first, so a lowercase echo still matches. OP[2] must equal
            // the data-group command that was sent, or the answer belongs to another request.
            if (res.OP[2] != MnetSendCommands.OperationDataDataGroupCommand)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }

        #endregion

        #region 対象号機ｺﾏﾝﾄﾞﾓﾆﾀ
        /// <summary>
        /// 対象号機ｺﾏﾝﾄﾞﾓﾆﾀ要求応答解析
        /// </summary>
        /// <param name="rcvCommand">応答電文</param>
        /// <param name="mode"></param>
        /// <param name="opList">対象号機アドレス／機器種別リスト</param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult MonitorTargetCommandMonitorRes(string rcvCommand, MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode, out List<MonitorTargetCommandInfo> opList)
        {
            //-------------------------------------------------
            // 対象号機ｺﾏﾝﾄﾞﾓﾆﾀﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ群より以下の情報を取得する
            // 指定ﾘｽﾄ || 復帰号機ﾘｽﾄ
            //-------------------------------------------------

            #region 変数宣言
            string[,] opTbl = new string[,]{
                    {"", "", "", "", "", "", "", ""},
                    {"", "", "", "", "", "", "", ""},
                    {"", "", "", "", "", "", "", ""},
                    {"29", "21", "22", "23", "24", "25", "26", "27"},
                    {"41", "69", "6A", "61", "73", "74", "75", "76"},
                    {"78", "79", "7D", "7E", "7F", "80", "81", "82"},
                    {"90", "97", "99", "9C", "9B", "9A", "83", "84"},
                    {"A1", "A2", "A4", "A5", "A7", "A8", "A9", "A3"},
                    {"AA", "AB", "AC", "AD", "B1", "B2", "B3", "B5"},
                    {"B6", "B7", "B8", "B9", "BA", "BB", "BC", "BD"},
                    {"BE", "36", "6E", "BF", "C2", "C4", "C5", "C8"},
                    {"C9", "CA", "CB", "CC", "CD", "CE", "CF", "D0"},
                    {"5C", "", "", "", "", "", "", ""}};

            // The list is created before any check, so callers always get a list, and it is empty
            // on every failure path.
            opList = new List<MonitorTargetCommandInfo>();
            #endregion

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCommand.StartsWith(MnetRecieveCommands.MonitorTargetCommandMonitorRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The echoed OP[2] must equal the requested mode as two-digit uppercase hex. For
            // example, a mode value of 2 must be echoed as "02" and 26 as "1A". Any other echo
            // returns NG_BadAnswer with an empty list.
            MnetCommand res = new MnetCommand(rcvCommand.ToUpper());

            // 折返ﾃﾞｰﾀが求めるﾓﾆﾀのﾚｽﾎﾟﾝｽｺｰﾄﾞ([02])と一致しない時は不適切
            if (res.OP[2] != ((int)mode).ToString("X2"))
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // noIndex goes up only when an entry is added, so the CommandIndex values run 0, 1, 2…
            // with no gaps, however the bits are spread.
            int noIndex = 0;
            // Scanning starts at operand 3 because rows 0–2 of opTbl are empty. Each operand
            // number picks the table row and each bit picks the column.
            for (int opIndex = 3; opIndex <= res.OP.Count; opIndex++)
            {
                for (int bitIndx = 0; bitIndx < 8; bitIndx++)
                {
                    // A set bit is used only where its table cell is non-empty. Bits that fall on
                    // empty cells, such as bits 1–7 of row 12, are ignored even when set.
                    if (res.OP.GetBit(opIndex, bitIndx) == 1 && (!String.IsNullOrEmpty(opTbl[opIndex, bitIndx])))
                    {
                        // Each entry keeps the table string and a receive header built by
                        // inserting that string into the header format, for later matching against
                        // the per-target replies.
                        opList.Add(new MonitorTargetCommandInfo()
                        {
                            CommandIndex = noIndex
                            ,
                            OPString = opTbl[opIndex, bitIndx]
                            ,
                            RxHeaderString = string.Format(MnetRecieveCommandHeaders.MonitorTargetCommandMonitorRes, opTbl[opIndex, bitIndx])
                        });

                        noIndex++;
                    }
                }
            }
            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region ﾃﾞｰﾀ種別特定ﾓﾆﾀ
        /// <summary>
        /// ﾃﾞｰﾀ種別特定ﾓﾆﾀ要求応答解析
        /// </summary>
        public static MnetCommandAnalyzerResult DataIdentificationMonitorRes(
            string rcvCommand
            , out DataIdentificationFrameInfoModel frameInfo)
        {
            // The model is allocated up front, so callers get a non-null frameInfo even when the
            // reply is rejected.
            frameInfo = new DataIdentificationFrameInfoModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // ﾌﾚｰﾑｶｳﾝﾄ(7ﾊﾞｲﾄ)からﾃﾞｰﾀ開始位置迄(無印のみ)を求め分類する
            // ﾌﾚｰﾑｶｳﾝﾄと判定するﾊﾟﾀｰﾝは以下。
            // + [4A]ﾌﾚｰﾑｶｳﾝﾄ,[00]ﾌﾚｰﾑ番号,[xx]ﾃﾞｰﾀ種別,[xx]ﾃﾞｰﾀ基点,[xx]ﾃﾞｰﾀ数
            // + [4A]ﾌﾚｰﾑｶｳﾝﾄ,[00]ﾌﾚｰﾑ番号,[xx]ﾃﾞｰﾀ種別,[FF]ﾃﾞｰﾀ基点,[xx]ﾃﾞｰﾀ数
            if (!Regex.IsMatch(rcvCommand, string.Format(MnetRecieveCommandHeaders.DataIdentificationMonitorRes, MnetRecieveCommands.DataIdentificationMonitorRes)))
            {
                // Instead of a prefix check, the whole reply must match a regular expression built
                // from the header format and the command code. This checks the frame-count layout,
                // not just the command.
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // OP[3] and OP[4] are read as decimal, not hex, so a value such as "0A" would throw
            // here instead of returning an error code.
            MnetCommand res = new MnetCommand(rcvCommand.ToUpper());

            frameInfo.FrameCount = int.Parse(res.OP[3]);
            frameInfo.FrameNo = int.Parse(res.OP[4]);

            DataIdentificationFrameInfoModel.EDataType dataType = DataIdentificationFrameInfoModel.EDataType.OneByte;
            int dataCount = 0; //特定表ﾃﾞｰﾀ 1ﾌﾚｰﾑあたりの数
            // OP[5] is one hex byte: the high nibble is the data type and the low nibble is the
            // item count.
            AnalyzeDataType(int.Parse(res.OP[5], System.Globalization.NumberStyles.AllowHexSpecifier), out dataType, out dataCount);

            frameInfo.DataType = dataType;
            frameInfo.DataCount = dataCount;

            int startPoint;
            // The start point is read as decimal. A non-numeric OP[6] returns NG_BadAnswer, with
            // frame count, number, type and count already filled in.
            if (!int.TryParse(res.OP[6], out startPoint))
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            // The one-based start point is stored zero-based, so "01" gives StartOP 0.
            frameInfo.StartOP = startPoint - 1;
            // Each item takes two consecutive operands starting at OP[7]: item 0 uses OP[7]/OP[8]
            // and item 1 uses OP[9]/OP[10]. A count of 3 therefore reads up to OP[12].
            for (int i = 0; i < dataCount; i++)
            {
                DataIdentificationFrameDataInfoModel info = new DataIdentificationFrameDataInfoModel();
                // Both the item number and the pattern number in each pair are hex bytes.
                info.ItemNo = int.Parse(res.OP[7 + (i * 2)], System.Globalization.NumberStyles.AllowHexSpecifier);
                info.PatternNo = int.Parse(res.OP[7 + (i * 2) + 1], System.Globalization.NumberStyles.AllowHexSpecifier);
                frameInfo.Data.Add(info);
            }

            return MnetCommandAnalyzerResult.OK;
        }
        /// <summary>
        /// ﾃﾞｰﾀ種別 / ﾃﾞｰﾀ数解析
        /// </summary>
        private static void AnalyzeDataType(int opDataType, out DataIdentificationFrameInfoModel.EDataType dataType, out int dataCount)
        {
            // The out values are given defaults first, as the language requires before any path
            // returns.
            dataType = DataIdentificationFrameInfoModel.EDataType.OneByte;
            dataCount = 0;

            //ﾃﾞｰﾀ種別
            int typeOP = (opDataType >> 4) & 0xF;
            // The high nibble is mapped onto the enum through its decimal text, so Enum.Parse
            // picks the member by numeric value. For example, opDataType 0x23 gives type value 2.
            dataType = (DataIdentificationFrameInfoModel.EDataType)Enum.Parse(typeof(DataIdentificationFrameInfoModel.EDataType), typeOP.ToString());

            //ﾃﾞｰﾀ数
            int countOP = opDataType & 0xF;
            // The low nibble gives 0–15 items per frame. 0x23 yields 3.
            dataCount = countOP;
        }


        #endregion

        #region 室外機運転時刻/特定ﾓﾆﾀ
        /// <summary>
        /// 室外機運転時刻/特定ﾓﾆﾀ解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="operationDataDateTimeInfoList"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult OperationDataDateTimeMonitorRes(string rcvCommand, out List<OperationDataDateTimeInfoModel> operationDataDateTimeInfoList)
        {
            // An empty list is returned on every rejection. On success it always holds exactly two
            // entries, master first, whether or not their dates are valid.
            operationDataDateTimeInfoList = new List<OperationDataDateTimeInfoModel>();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCommand.StartsWith(MnetRecieveCommands.OperationDataDateTimeMonitorRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The reply is upper-cased before splitting. The master log number is OP[2]+OP[3] as
            // one hex value: "01" and "2C" give 0x012C = 300, and the subordinate entry then gets
            // 301.
            MnetCommand res = new MnetCommand(rcvCommand.ToUpper());

            //ﾛｸﾞNo.(ﾏｽﾀ号機)
            int serialNoMaster = int.Parse(res.OP[2] + res.OP[3], System.Globalization.NumberStyles.AllowHexSpecifier); //ﾌﾚｰﾑ順が先

            //運転ﾃﾞｰﾀ日時1(ﾏｽﾀ号機)
            OperationDataDateTimeInfoModel itemMaster = new OperationDataDateTimeInfoModel() { SerialNo = serialNoMaster };

            // OP[5] carries both months: its first character is checked for the master and its
            // second for the subordinate. The day spans two operands joined together.
            if (AnalyzeOperationDateTime(res.OP[4], res.OP[5].Substring(0, 1), res.OP[6] + res.OP[7], res.OP[8], res.OP[9]))
            {
                // Year, day, hour and minute are read as decimal text, so the year is 2000 plus
                // the two-digit value.
                int year = 2000 + int.Parse(res.OP[4]);
                // The master month is the high nibble of OP[5]. With OP[5] "34" the master month
                // is 3 and the subordinate month, read further down, is 4.
                int month = int.Parse(res.OP[5], System.Globalization.NumberStyles.AllowHexSpecifier) >> 4 & 0xF;
                int day = int.Parse(res.OP[6] + res.OP[7]);
                int hour = int.Parse(res.OP[8]);
                int minute = int.Parse(res.OP[9]);
                // IsValid is set only here, so an entry whose fields carry the no-data marker
                // stays invalid with its default date.
                itemMaster.DataDateTime = GetDateTime(year, month, day, hour, minute);
                itemMaster.IsValid = true;
            }
            // The master entry is added even when invalid, so the list order (master, then
            // subordinate) is fixed.
            operationDataDateTimeInfoList.Add(itemMaster);

            //ﾛｸﾞNo.(従属号機)
            int serialNoSub = serialNoMaster + 1; //ﾌﾚｰﾑ順が先
            // The subordinate log number is always the master number plus one. It is not read from
            // the reply.
            OperationDataDateTimeInfoModel itemSub = new OperationDataDateTimeInfoModel() { SerialNo = serialNoSub };

            //運転ﾃﾞｰﾀ日時2(従属号機)
            if (AnalyzeOperationDateTime(res.OP[10], res.OP[5].Substring(1, 1), res.OP[11] + res.OP[12], res.OP[13], res.OP[14]))
            {
                // The subordinate date uses OP[10]–OP[14], with the same decimal layout as the
                // master's OP[4]–OP[9].
                int year = 2000 + int.Parse(res.OP[10]);
                // The low nibble of OP[5] gives the subordinate month.
                int month = int.Parse(res.OP[5], System.Globalization.NumberStyles.AllowHexSpecifier) & 0xF;
                int day = int.Parse(res.OP[11] + res.OP[12]);
                int hour = int.Parse(res.OP[13]);
                int minute = int.Parse(res.OP[14]);
                itemSub.DataDateTime = GetDateTime(year, month, day, hour, minute);
                itemSub.IsValid = true;
            }
            // The subordinate entry is added whether valid or not, after the master.
            operationDataDateTimeInfoList.Add(itemSub);

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 運転時刻データ確認
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <returns>true:DataOK</returns>
        private static bool AnalyzeOperationDateTime(string year, string month, string day, string hour, string minute)
        {
            // A field equal to its no-data marker makes the whole date unusable. The
            // single-character month and the four-character day have markers of their own length.
            if (year == MnetRecieveCommandHeaders.OperationDataMonitorNG)
                return false;
            // Month is compared as one character, since each month is one nibble of a shared byte.
            if (month == MnetRecieveCommandHeaders.OperationDataMonitorNG_Byte1)
                return false;
            // Day is compared as the joined two-operand string, so it uses the two-byte marker.
            if (day == MnetRecieveCommandHeaders.OperationDataMonitorNG_Byte2_3)
                return false;
            if (hour == MnetRecieveCommandHeaders.OperationDataMonitorNG)
                return false;
            if (minute == MnetRecieveCommandHeaders.OperationDataMonitorNG)
                return false;

            // Passing this check only means that no field is a marker. Range errors still surface
            // later in GetDateTime as an exception.
            return true;
        }
        /// <summary>
        /// 引数よりDateTimeを取得する。
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <returns></returns>
        private static DateTime GetDateTime(int year, int month, int day, int hour, int minute)
        {
            DateTime retDateTime;

            // A zero month switches day to a count of days from the start of the year.
            if (month == 0x0)
            {
                // 月が0の場合、ﾃﾞｰﾀ日を年始(1月1日)からの日数として加算する
                retDateTime = new DateTime(year, 1, 01, hour, minute, 0);//年それぞれのJanが起準日付
                // Day is added to January 1, so day 0 is January 1 and day 45 is February 15.
                // Because DateTime handles the rollover, this can run into later months or years.
                retDateTime = retDateTime.AddDays(day);
            }
            else
            {
                // With a normal month, the DateTime constructor throws for an impossible day such
                // as 31 in a 30-day month. That exception is not caught here.
                retDateTime = new DateTime(year, month, day, hour, minute, 0);
            }
            return retDateTime;
        }

        #endregion

        #region 室外機運転時刻/特定ﾓﾆﾀ
        /// <summary>
        /// 運転ﾃﾞｰﾀ9(0)ﾓﾆﾀ解析(※運転時刻の為ﾓﾆﾀ要求ﾓｰﾄﾞは指定なし)
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="targetOP"></param>
        /// <param name="operationDataMonitorInfo"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult OperationDataMonitorRes(string rcvCommand, string targetOP, out OperationDataMonitorInfoModel operationDataMonitorInfo)
        {
            // The model is created before the checks, so callers get a non-null object on every
            // path.
            operationDataMonitorInfo = new OperationDataMonitorInfoModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCommand.StartsWith(MnetRecieveCommands.OperationDataMonitorRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The reply is upper-cased for parsing, but OP[1] must equal targetOP exactly, so
            // targetOP has to be given in uppercase. The log number is OP[3]+OP[4] as hex, so "00"
            // and "0F" give 15.
            MnetCommand res = new MnetCommand(rcvCommand.ToUpper());

            // 送信したﾌﾚｰﾑと同じ Op#1、[11]ﾃﾞｰﾀ要求のみの運転ﾃﾞｰﾀﾓﾆﾀﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞでない場合
            if (res.OP[1] != targetOP)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            //Op#3 - Op#4をﾛｸﾞﾅﾝﾊﾞｰとして保持する。(ﾌﾚｰﾑ順が先)
            operationDataMonitorInfo.SerialNo = int.Parse(res.OP[3] + res.OP[4], System.Globalization.NumberStyles.AllowHexSpecifier);
            // [10]-- 運転ﾃﾞｰﾀﾓﾆﾀ ﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ
            // ※ﾃﾞｰﾀを取り出す処理はここを呼び出した後に行う
            operationDataMonitorInfo.Data = rcvCommand;

            // OK here means only that the header matched. The payload fields are parsed later by
            // the caller from the stored raw string.
            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region AirData [40]
        /// <summary>
        /// [40]MaintenanceCommand00Mon解析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult MaintenanceCommand00Res(string rcvCmdStr, out double outdoorTemp)
        {
            // The temperature stays 0 on every rejection path, so callers must look at the result
            // and not the value.
            outdoorTemp = 0;

            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCmdStr.StartsWith(MnetRecieveCommands.MaintenanceCommand00Res))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // This reply is not upper-cased, so the operand text goes to ParseSignedBcd as
            // received.
            MnetCommand res = new MnetCommand(rcvCmdStr);

            try
            {
                // The temperature comes from OP[7] and OP[8] joined. Any exception from indexing
                // or conversion becomes NG_BadAnswer.
                outdoorTemp = ParseSignedBcd(res.OP[7] + res.OP[8]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region AirData AHC[34]
        /// <summary>
        /// [34]MaintenanceCommand20Mon解析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult MaintenanceCommand01Res(string rcvCmdStr , out double temp)
        {
            // The empty-string and prefix checks are delegated to IsExpectedCommand, which either
            // way gives NG_NoAnswer.
            temp = 0;

            if(!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.MtCommandMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand res = new MnetCommand(rcvCmdStr);

            try
            {
                // This variant reads the temperature from OP[5] and OP[6], two operands earlier
                // than the [40] form.
                temp = ParseSignedBcd(res.OP[5] + res.OP[6]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region AirData BC[34]
        /// <summary>
        /// [34]MaintenanceCommand20Mon解析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult MaintenanceCommand20Res(string rcvCmdStr ,out double condenseTemp)
        {
            condenseTemp = 0;

            if (string.IsNullOrEmpty(rcvCmdStr))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rcvCmdStr.StartsWith(MnetRecieveCommands.MtCommandMon + MnetSendCommands.OperationDataOperationDataMonitorCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand res = new MnetCommand(rcvCmdStr);

            try
            {
                // The value comes from OP[7]+OP[8], with any conversion failure reported as
                // NG_BadAnswer.
                condenseTemp = ParseSignedBcd(res.OP[7] + res.OP[8]);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region Cコマンド解析

        /// <summary>
        /// [5B]122OSDebugDataMon応答(※HBC専用)を解析
        /// </summary>
        /// <param name="rspCmd">解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="svStates">ﾓﾆﾀ状態情報</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult AnalizeBcSvStateMon(string rspCmd, out BcSvStates svStates)
        {
            // svStates stays null unless parsing succeeds, so a non-OK result always comes with a
            // null value.
            svStates = null;
            if (string.IsNullOrEmpty(rspCmd))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 異なるｺﾏﾝﾄﾞがﾚｽﾎﾟﾝｽされてきた場合NG
            if (!rspCmd.StartsWith(MnetRecieveCommands.DebugDataMon + MnetSendCommands.DebugDataHBCServiceCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            try
            {
                // All field parsing is left to BcSvStates.FromResCommand. Any exception it raises
                // is collapsed into NG_BadAnswer.
                svStates = BcSvStates.FromResCommand(rspCmd);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region B02-20解析

        /// <summary>
        /// 運転ﾃﾞｰﾀ要求[94](HBC専用)応答を取得する
        /// </summary>
        /// <param name="rspCmd"> 解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="vb3List">解析結果の出力置き場</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult BralefenCommand94ResHBC(string rspCmd, out List<int?> vb3List)
        {
            // The list has six null slots, so it always has six entries even when the reply is
            // rejected.
            vb3List = Enumerable.ToList<int?>(new int?[6]);
            if (!IsExpectedCommand(rspCmd, MnetRecieveCommands.BralefenCommand94Res))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            MnetCommand mnetCommand = new MnetCommand(rspCmd);
            try
            {
                // Each slot is a two-operand hex value: slot 0 uses OP[3]/OP[4] and slot 5 uses
                // OP[13]/OP[14]. If a later pair fails, the earlier slots keep their values, but
                // NG_BadAnswer is returned.
                vb3List[0] = mnetCommand.OP.AsHex(new int[]
                {
                    3,
                    4
                });
                vb3List[1] = mnetCommand.OP.AsHex(new int[]
                {
                    5,
                    6
                });
                vb3List[2] = mnetCommand.OP.AsHex(new int[]
                {
                    7,
                    8
                });
                vb3List[3] = mnetCommand.OP.AsHex(new int[]
                {
                    9,
                    10
                });
                vb3List[4] = mnetCommand.OP.AsHex(new int[]
                {
                    11,
                    12
                });
                vb3List[5] = mnetCommand.OP.AsHex(new int[]
                {
                    13,
                    14
                });
            }
            catch
            {
                // Any failure in the six reads, such as a short reply, ends here. Slots not yet
                // read stay null.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 運転ﾃﾞｰﾀ要求[95](HBC専用)応答を取得する
        /// </summary>
        /// <param name="rspCmd"> 解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="vb3List">解析結果の出力置き場</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult BralefenCommand95ResHBC(string rspCmd, out List<int?> vb3List)
        {
            // The same six-slot, two-operand layout as the [94] reply is used, with a different
            // expected command.
            vb3List = Enumerable.ToList<int?>(new int?[6]);
            if (!IsExpectedCommand(rspCmd, MnetRecieveCommands.BralefenCommand95Res))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            MnetCommand mnetCommand = new MnetCommand(rspCmd);
            try
            {
                // Slots map to OP[3]/OP[4] through OP[13]/OP[14] in order, two operands per value.
                vb3List[0] = mnetCommand.OP.AsHex(new int[]
                {
                    3,
                    4
                });
                vb3List[1] = mnetCommand.OP.AsHex(new int[]
                {
                    5,
                    6
                });
                vb3List[2] = mnetCommand.OP.AsHex(new int[]
                {
                    7,
                    8
                });
                vb3List[3] = mnetCommand.OP.AsHex(new int[]
                {
                    9,
                    10
                });
                vb3List[4] = mnetCommand.OP.AsHex(new int[]
                {
                    11,
                    12
                });
                vb3List[5] = mnetCommand.OP.AsHex(new int[]
                {
                    13,
                    14
                });
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 運転ﾃﾞｰﾀ要求[96](ﾒﾝﾃ)応答を取得する([02]で応答データは切り替わるが、全て[02]の内容を適用させた応答とする)
        /// </summary>
        /// <param name="rspCmd">解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="vb3List"> 解析結果の出力置き場</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult BralefenCommand96ResHBC(string rspCmd, out List<int?> vb3List)
        {
            // Only four slots are produced for this reply, covering OP[3] through OP[10].
            vb3List = Enumerable.ToList<int?>(new int?[4]);
            if (!IsExpectedCommand(rspCmd, MnetRecieveCommands.BralefenCommand96Res))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            MnetCommand mnetCommand = new MnetCommand(rspCmd);
            try
            {
                // The same pairwise hex reading as the other HBC replies is used, stopping at
                // OP[9]/OP[10].
                vb3List[0] = mnetCommand.OP.AsHex(new int[]
                {
                    3,
                    4
                });
                vb3List[1] = mnetCommand.OP.AsHex(new int[]
                {
                    5,
                    6
                });
                vb3List[2] = mnetCommand.OP.AsHex(new int[]
                {
                    7,
                    8
                });
                vb3List[3] = mnetCommand.OP.AsHex(new int[]
                {
                    9,
                    10
                });
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region E00(ｴﾗｰ履歴ﾓﾆﾀ関係)
        /// <summary>
        /// ｴﾗｰ履歴ﾓﾆﾀ応答
        /// </summary>
        /// <param name="rspCmd">解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="model"></param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult ErrorCodeMonitorRes(string rspCmd, out ErrorCodeMonModel model)
        {
            // model stays null when the response check fails, and only then. After the try starts
            // it is non-null, even on NG_BadAnswer.
            model = null;
            // The command object is built before any check; validating the reply is left to
            // CheckResponse.
            MnetCommand cmd = new MnetCommand(rspCmd);

            // A non-OK check result is passed back unchanged, so callers see the same codes as the
            // other analyzers.
            var cmdResult = cmd.CheckResponse(MnetRecieveCommands.ErrorHistoryMon, true);
            if (cmdResult != MnetCommandAnalyzerResult.OK)
            {
                return cmdResult;
            }

            try
            {
                // The model is created before parsing, so on a parse failure it is returned partly
                // filled together with NG_BadAnswer.
                model = new ErrorCodeMonModel();
                // SW1 is always read. The bits in it decide how much of the rest of the reply is
                // parsed.
                model.SW1 = cmd.OP.AsHex(1);

                // SW1のﾋﾞｯﾄ4が立っている場合のみ Order・時間以降のﾃﾞｰﾀを解析する
                if (cmd.OP.GetBit(1, 4) != 0)
                {
                    //ﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞの解析
                    model.Order = cmd.OP.AsHex(2);
                    // Order and Time are read only when SW1 bit 4 is set. Otherwise the model
                    // holds just SW1.
                    model.Time = cmd.OP.AsHex(3);

                    // SW1のﾋﾞｯﾄ5(属性・詳細情報の取り扱いの有無)による解析ﾊﾟﾀｰﾝ切り替え処理
                    if (cmd.OP.GetBit(1, 5) != 0)
                    {
                        //属性・詳細情報の取り扱い有り
                        model.Attribute = cmd.OP.AsHex(4);
                        // With SW1 bit 5 set, Attribute and Address occupy OP[4] and OP[5], which
                        // moves the error code to OP[6]/OP[7], SW2 to OP[8] and Detail to OP[9].
                        model.Address = cmd.OP.AsHex(5);
                        model.ErrorCodeAsHex = cmd.OP.AsHex(6, 7);
                        model.SW2 = cmd.OP.AsHex(8);
                        model.Detail = cmd.OP.AsHex(9);
                    }
                    else
                    {
                        //属性・詳細情報の取り扱い無し
                        model.ErrorCodeAsHex = cmd.OP.AsHex(4, 5);
                        // Without bit 5, the same fields sit two operands earlier: error code in
                        // OP[4]/OP[5], SW2 in OP[6] and Detail in OP[7].
                        model.SW2 = cmd.OP.AsHex(6);
                        model.Detail = cmd.OP.AsHex(7);
                    }
                }
            }
            catch
            {
                // An index or parse exception from any of the reads above ends here.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region I80 (設定B(MTNET上では設定18))
        /// <summary>
        /// 設定B[18]モニタ
        /// </summary>
        /// <param name="rspCmd">解析するレスポンスコマンド</param>
        /// <param name="isRemovalCompleted">Op#9 ﾋﾞｯﾄ0の状態</param>
        /// <param name="isAirventCompleted">Op#9 ﾋﾞｯﾄ1の状態</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult BralefenCommand80ResHBC(string rspCmd, out bool? isRemovalCompleted, out bool? isAirventCompleted)
        {
            // Both flags start as null, meaning unknown. They stay null on rejection and when the
            // operand is not hex.
            isRemovalCompleted = null;
            isAirventCompleted = null;

            if (!IsExpectedCommand(rspCmd, MnetRecieveCommands.BralefenCommand80Res))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            MnetCommand mnetCommand = new MnetCommand(rspCmd);
            try
            {
                int bit80results = 0;
                // The flags come from OP[9] as hex. If it is not valid hex, both flags stay null
                // but the result is still OK. For example, "03" sets both true and "02" sets only
                // isAirventCompleted.
                if (int.TryParse(mnetCommand.OP[(10 - 1)], System.Globalization.NumberStyles.AllowHexSpecifier, null, out bit80results))
                {
                    // [80]1ﾋﾞｯﾄ目
                    isRemovalCompleted = ((bit80results & 1) != 0);
                    // [80]2ﾋﾞｯﾄ目
                    isAirventCompleted = ((bit80results & 2) != 0);
                }
            }
            catch
            {
                // Any exception while reading the operand, such as a reply too short to have
                // OP[9], is reported as NG_BadAnswer.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion
        
        #region TemMon解析
        /// <summary>
        /// TemMon解析
        /// </summary>
        /// <param name="rspCmd">解析するレスポンスコマンド</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult TemMonRes(string rspCmd,
                                                          ValueDisplayTypeModel valueDispModel,
                                                          out double tem)
        {
            // NaN is the value left for the caller on every early return.
            tem = double.NaN;

            MnetCommand cmd = new MnetCommand(rspCmd);

            // The response check runs first, and its result is what the early return below gives
            // back.
            var retCmdResult = cmd.CheckResponse(MnetRecieveCommands.TemMon, false);

            // 規定のレスポンスかどうかのチェックと
            // 規定のオペレーション数かどうかを強制する
            if (retCmdResult != MnetCommandAnalyzerResult.OK || cmd.OP.OpCount < 8)
            {
                return retCmdResult;
            }

            // The display-type model decides how TrsDispData turns the raw operand text into
            // display text.
            TrsDispDataMethod dataMethod = new TrsDispDataMethod(valueDispModel);

            bool isInvalidSensor = false;

            // OP[7]+OP[8] is turned into display text and then read with Val, which takes the
            // leading numeric part and gives 0 if there is none. The invalid-sensor flag set by
            // TrsDispData is not passed on.
            tem = Microsoft.VisualBasic.Conversion.Val(
                dataMethod.TrsDispData($"{cmd.OP[7]}{cmd.OP[8]}",
                1, //小数点以下1桁無効(従来からこの値)
                ref isInvalidSensor));

            return MnetCommandAnalyzerResult.OK;
        }

        #endregion

        #region SHmMon解析
        /// <summary>
        /// SHmMon解析
        /// </summary>
        /// <param name="rspCmd">解析するレスポンスコマンド</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult SHmMonRes(string rspCmd,
                                                          ValueDisplayTypeModel valueDispModel,
                                                          out double shm)
        {
            // NaN is the value left for the caller on every early return.
            shm = double.NaN;

            MnetCommand cmd = new MnetCommand(rspCmd);

            var retCmdResult = cmd.CheckResponse(MnetRecieveCommands.SHmMon, false);

            // 規定のレスポンスかどうかのチェックと
            // 規定のオペレーション数かどうかを強制する
            if (retCmdResult != MnetCommandAnalyzerResult.OK || cmd.OP.OpCount < 10)
            {
                // This reply needs at least 10 operands, because the value sits in OP[9] and
                // OP[10].
                return retCmdResult;
            }

            TrsDispDataMethod dataMethod = new TrsDispDataMethod(valueDispModel);

            bool isInvalidSensor = false;

            // This uses the same conversion as TemMonRes, but on OP[9]+OP[10]. Val gives 0 for
            // display text with no leading number.
            shm = Microsoft.VisualBasic.Conversion.Val(
                dataMethod.TrsDispData($"{cmd.OP[9]}{cmd.OP[10]}",
                1, //小数点以下1桁無効(従来からこの値)
                ref isInvalidSensor));

            return MnetCommandAnalyzerResult.OK;
        }

        #endregion

        #region OperationMonRes解析
        /// <summary>
        /// OperationMonRes解析
        /// ※CommunicationCheckにて応答の最低レスポンス長が保障されているので、ここで長さチェックは行わない
        /// </summary>
        /// <param name="rcvCommand">解析するレスポンスコマンド</param>
        /// <param name="airOperate">送風機運転状態情報</param>
        /// <param name="delay">圧縮機停止遅延情報</param>
        /// <param name="clutchOperate">デマンド/タイマー運転情報</param>
        public static void OperationMonRes(string rcvCommand
            , out int airOperate
            , out int delay
            , out int clutchOperate)
        {
            // The 999 starting values are always overwritten by the parses below, so they never
            // reach the caller.
            int iairOperate = 999;
            int idelay = 999;
            int iclutchOperate = 999;

            // Mid is one-based, so positions 5–6, 7–8 and 9–10 are the two-character fields after
            // the first four characters. The "&H" prefix makes Val read them as hex, so "1A" gives
            // 26. There is no length or command check, so the reply must already have been
            // validated.
            iairOperate = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 5, 2)).ToString());
            idelay = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 7, 2)).ToString());
            iclutchOperate = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 9, 2)).ToString());

            airOperate = iairOperate;
            delay = idelay;
            clutchOperate = iclutchOperate;
        }
        #endregion

        #region ModeMonRes解析
        /// <summary>
        /// ModeMonRes解析
        /// ※CommunicationCheckにて応答の最低レスポンス長が保障されているので、ここで長さチェックは行わない
        /// </summary>
        /// <param name="rcvCommand">解析するレスポンスコマンド</param>
        /// <param name="mode">運転モード</param>
        public static void ModeMonRes(string rcvCommand, out int mode)
        {
            // The 999 starting value is always overwritten below.
            int imode = 999; //運転モード情報

            // Characters 5–6 (one-based) are read as hex through Val, so "0C" gives mode 12. The
            // reply is assumed to be already validated.
            imode = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 5, 2)).ToString());
            mode = imode;
        }
        #endregion

        #region HumidOpeMonRes(1) - 2016/10/28 - 加湿必須処理
        /// <summary>
        /// [F2]加湿運転ﾓﾆﾀ(1)解析
        /// </summary>
        /// <param name="rcvCommand">解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ</param>
        /// <param name="humidOpe">加湿運転データ</param>
        public static void HumidOpeMonRes(string rcvCommand, out int humidOpe)
        {
            //計算
            int ihumidOpe = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 5, 2)).ToString());
            //結果保存
            humidOpe = ihumidOpe;
        }

        /// <summary>
        /// [F2]加湿運転ﾓﾆﾀ(2)解析
        /// </summary>
        /// <param name="rcvCommand">
        /// 解析するﾚｽﾎﾟﾝｽｺﾏﾝﾄﾞ
        /// (0：OFF, 1：ON, 2：水切れ, 3：No設定, 4:No取付, 5:設定異常, 6:加湿ﾕﾆｯﾄ受渡し台数ｵｰﾊﾞｰ)
        /// </param>
        /// <param name="humidifierMode">加湿運転データ</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult HumidOpeMonRes(string rcvCommand, out eHumidifierMode humidifierMode)
        {
            // Off is the value returned on every failure.
            humidifierMode = eHumidifierMode.Off;

            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.HumidifierMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The mode is the enum value whose number equals OP[1] read as hex. A parse or
            // conversion failure inside ParseEnum becomes NG_BadAnswer.
            MnetCommand cmd = new MnetCommand(rcvCommand);

            try
            {
                // HumidifierMode is enum.
                humidifierMode = ParseEnum<eHumidifierMode>(cmd.OP[1], System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region WindValueMonRes解析1.15.0風量値取得対応
        /// <summary>
        /// Reads a two-character hex wind value at one-based characters 5–6, then checks the
        /// command prefix. windValue is assigned before the check, so it can hold a number even
        /// when NG_NoAnswer is returned.
        /// </summary>
        public static MnetCommandAnalyzerResult WindValueMonRes(string rcvCommand, out int windValue)
        {
            // As in the other character-position parsers, "&H" makes Val read the pair as hex, so
            // "3C" gives 60.
            int iWindValue = int.Parse(Microsoft.VisualBasic.Conversion.Val("&H" + Strings.Mid(rcvCommand, 5, 2)).ToString());

            //解析結果保存
            windValue = iWindValue;

            // Only this check decides the result. It does not undo the value already written to
            // windValue.
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.WindValueMon))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion
    }
}
