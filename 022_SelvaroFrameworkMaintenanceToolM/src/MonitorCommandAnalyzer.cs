/*
 * Builds the rows of an operation-monitor display from command strings received from connected
 * units, then fills their values. CreateStateMon turns the set bits of a monitor reply into
 * matching request and response names. CreateMonitorDisplayTable reads a state-control parameter
 * string into MonitorDispTbl rows, using conversion tables, pattern tables and edition rules.
 * CreateMonDataDsp later reads each row's bytes out of the received frames and converts them into
 * display text and a second value. CreatePreErrorLog does the same kind of lookup for
 * PreErrorDispDataTbl entries, and IsValidRxMonitorValue checks that every frame of a reply
 * arrived; conversion goes through TrsDispDataMethod, whose units are switched through its static
 * UpdateDisplayUnit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using static Microsoft.VisualBasic.Strings;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 運転監視受信フレームテーブル
    /// </summary>
    internal class MonitorCommandAnalyzer
    {
        #region 定数
        /// <summary>
        /// サービスコードコードの種類
        /// </summary>
        internal enum IdentifyMonTypes : int
        {
            /// <summary>
            /// 1byte
            /// </summary>
            TYPE_1BYTE = 1,
            /// <summary>
            /// 2byte
            /// </summary>
            TYPE_2BYTE,
            /// <summary>
            /// 3byte
            /// </summary>
            TYPE_3BYTE,
            /// <summary>
            /// 1bit:u
            /// </summary>
            TYPE_1BITB,
            /// <summary>
            /// 1bit:l
            /// </summary>
            TYPE_1BITU,
            /// <summary>
            /// 2bit
            /// </summary>
            TYPE_2BIT
        };
        /// <summary>
        /// 表示データフレームテーブルデフォルト表示タイプ0の値("ファン(室)ランプ")
        /// </summary>
        private const int DSP_TBL_NO_FAN_EN = 96;
        #endregion

        /// <summary>
        /// IGのパターンテーブルにより表示データの作成
        /// </summary>
        /// <param name="aMount">マウント機器</param>
        /// <param name="aInx">号機</param>
        /// <param name="aInyStateCodeTable">設定状況コード変換テーブル</param>
        /// <param name="aInMonitorDisplayTable">運転監視データ</param>
        internal static void CreateMonDataDsp(string[] aMount, string[] aInx, string[][] aInyStateCodeTable, ref MonitorDispTbl[] aInMonitorDisplayTable, ValueDisplayTypeModel displayModel)
        {
            // Carries across loop iterations: a 16-bit row (high nibble 0x10 of DatLen) sets it,
            // and the 8-bit rows after it (0x20, 0x30) read it to hide one half, so the order of
            // rows in the table matters. It starts at 0, so before any 16-bit row has been seen an
            // H row is hidden and an L row stays visible.
            int cntLpuKeiFg = 0;

            // One converter built with the caller's units serves every row; the static
            // UpdateDisplayUnit calls further down switch units to defaultDisplayModel and back
            // around the second value of each row.
            TrsDispDataMethod trsDispDataMethod = new TrsDispDataMethod(displayModel);

            // Fixed units (Celsius, kgf/cm2, capacity code, this brand) used only while producing
            // ItemValue2, so the second value of a row does not depend on the units chosen by the
            // user.
            ValueDisplayTypeModel defaultDisplayModel = new ValueDisplayTypeModel(
                ValueDisplayTypeModel.TempDisplayType.Celius,
                ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);

            // An exception is logged and rethrown, so rows already processed keep their new values
            // and later rows are left as they were.
            try
            {
                for (int i = 0; i < aInMonitorDisplayTable.Length; i++)
                {
                    MonitorDispTbl par_MonitorDispTbl = aInMonitorDisplayTable[i];

                    // A row whose RxPos1 falls outside 1..aInx.Length is skipped and keeps
                    // whatever DispType and values it already had.
                    if (par_MonitorDispTbl.RxPos1 >= 1 && par_MonitorDispTbl.RxPos1 <= aInx.Length)
                    {
                        // RxPos1 is a 1-based frame number; p selects the same frame in both aInx
                        // and aMount.
                        int p = par_MonitorDispTbl.RxPos1 - 1;// スタートINDEX
                        // q is the 1-based Mid start: the length of aInx[p] is skipped as a header
                        // and each RxPos2 step moves one byte, two characters. A 10-character
                        // aInx[p] with RxPos2 = 3 gives q = 10 + 6 - 1 = 15, so data starts at the
                        // 15th character.
                        int q = aInx[p].Length + (par_MonitorDispTbl.RxPos2 * 2) - 1;
                        if (par_MonitorDispTbl.RxPos1 == 0)// RXポス１＝0の場合はPg=1固定
                        {
                            par_MonitorDispTbl.DispType = MonitorDispTbl.DispTypes.Normal;
                        }
                        else if (string.IsNullOrEmpty(aMount[p]) == true)
                        {
                            // An empty received frame marks the row as an error and blanks both
                            // values, so text from an earlier pass does not remain on screen.
                            par_MonitorDispTbl.DispType = MonitorDispTbl.DispTypes.Error;
                            par_MonitorDispTbl.ItemValue = "";
                            par_MonitorDispTbl.ItemValue2 = "";
                        }
                        else //通常データ
                        {
                            // A frame with data always makes the row Normal first; only the 8-bit
                            // H/L rule further down can turn it to None.
                            par_MonitorDispTbl.DispType = MonitorDispTbl.DispTypes.Normal;

                            // Two characters, one byte, are always read first; only the DatLen
                            // 0x80, 0x90 and 0x91 cases use this byte, while the default case
                            // reads again with its own length.
                            int ReadBytes = 2;//最初は2バイト分取得する
                            string ReadStr = Mid(aMount[p], q, ReadBytes);


                            // tx is this byte after GetDispValue applies TrsPtn: the high nibble
                            // is a right shift and the low nibble a bit count. For TrsPtn 0x21 and
                            // a byte value of 6, 6 / 4 = 1, masked to one bit, gives tx = 1.
                            int tx = GetDispValue((int)Conversion.Val(English.swap_high_low_hex_string + ReadStr), par_MonitorDispTbl.TrsPtn);//請求２２

                            // The low nibble alone is the number of bits that the 0x90 and 0x91
                            // cases turn into a string of switch/open marks.
                            int trsnMask = par_MonitorDispTbl.TrsPtn & 0x0f;//請求２２

                            // DatLen chooses the conversion: 0x80 is a table lookup of the masked
                            // value, 0x90 and 0x91 are bit strings, and anything else has a byte
                            // count in the low nibble and a 16/8-bit category in the high nibble.
                            // CreateMonitorDisplayTable writes 0x80 for file types 4 to 6 and the
                            // file type itself, 1 to 3, otherwise.
                            int par_DatType = par_MonitorDispTbl.DatLen;
                            switch (par_DatType)
                            {
                                // ItemValue is entry tx of state-code table row DspTblNo - 1, or
                                // "" when out of range, or tx itself when DspTblNo is 0;
                                // ItemValue2 keeps the plain number. continue ends this row and
                                // moves to the next.
                                case 0x80:
                                    par_MonitorDispTbl.ItemValue = GetDispStr(tx.ToString(), par_MonitorDispTbl.DspTblNo, aInyStateCodeTable);
                                    par_MonitorDispTbl.ItemValue2 = tx.ToString();
                                    continue;

                                // One character per bit starting at bit 0, so the first character
                                // is bit 0; both values get the same text.
                                case 0x90:
                                    par_MonitorDispTbl.ItemValue = GetDispValue(trsnMask, tx, true);
                                    par_MonitorDispTbl.ItemValue2 = par_MonitorDispTbl.ItemValue;
                                    continue;

                                // The same bits with the highest first, so the last character is
                                // bit 0.
                                case 0x91:
                                    par_MonitorDispTbl.ItemValue = GetDispValue(trsnMask, tx, false);
                                    par_MonitorDispTbl.ItemValue2 = par_MonitorDispTbl.ItemValue;
                                    continue;

                                default:
                                    // Byte count from the low nibble at two characters per byte:
                                    // DatLen 0x12 reads 4 characters starting at q.
                                    ReadBytes = (par_MonitorDispTbl.DatLen & 0x0f) * 2;
                                    ReadStr = Mid(aMount[p], q, ReadBytes);

                                    // T53 526号対応
                                    if (English.IsEnglish)
                                    {
                                        // In English mode a row on table DSP_TBL_NO_FAN_EN with no
                                        // received characters gets an empty ItemValue directly.
                                        if (par_MonitorDispTbl.DspTblNo == DSP_TBL_NO_FAN_EN && ReadStr.Length == 0)
                                        {
                                            par_MonitorDispTbl.ItemValue = "";
                                        }
                                        else
                                        {
                                            // 請求26の対応(TCM149)
                                            par_MonitorDispTbl.ItemValue = GetDispStr(ReadStr, par_MonitorDispTbl.TrsPtn, par_MonitorDispTbl.DspTblNo, aInyStateCodeTable, trsDispDataMethod);
                                        }
                                    }
                                    else
                                    {
                                        // 請求26の対応(TCM149)
                                        par_MonitorDispTbl.ItemValue = GetDispStr(ReadStr, par_MonitorDispTbl.TrsPtn, par_MonitorDispTbl.DspTblNo, aInyStateCodeTable, trsDispDataMethod);
                                    }

                                    // ファン制御風量(In)、AT CF(Out)用
                                    TrsDispDataMethod.UpdateDisplayUnit(defaultDisplayModel);
                                    // Converted with the default units set just above and table 0,
                                    // so ItemValue2 is the TrsDispData result without a
                                    // string-table lookup.
                                    par_MonitorDispTbl.ItemValue2 = GetDispStr(ReadStr, par_MonitorDispTbl.TrsPtn, 0, aInyStateCodeTable, trsDispDataMethod);

                                    // When DspTblNo names a row of the state-code table,
                                    // ItemValue2 is replaced by (int)Conversion.Val of it,
                                    // formatted with English.format_specifier; with DspTblNo 0 or
                                    // above the row count it stays as converted.
                                    if (0 < par_MonitorDispTbl.DspTblNo && par_MonitorDispTbl.DspTblNo <= aInyStateCodeTable.GetLength(0))
                                    {
                                        par_MonitorDispTbl.ItemValue2 = ((int)Conversion.Val(par_MonitorDispTbl.ItemValue2)).ToString(English.format_specifier);
                                    }

                                    // パターン107（文字列データ）：汎用制御O区分コード入力1,2,3(請求22で6個追加しパターン89→107に変え)
                                    if (par_MonitorDispTbl.TrsPtn == 0x47)//請求２２
                                    {
                                        // Pattern 0x47 keeps the raw received characters as the
                                        // second value, overriding both earlier assignments.
                                        par_MonitorDispTbl.ItemValue2 = ReadStr;
                                    }

                                    // Restores the caller's units; without it the next row's
                                    // ItemValue would be converted with the default units.
                                    TrsDispDataMethod.UpdateDisplayUnit(displayModel);

                                    // Only the high nibble is used here; rows built by
                                    // CreateMonitorDisplayTable have 0 in it and match no case, so
                                    // they are never hidden.
                                    par_DatType = par_MonitorDispTbl.DatLen & 0xf0;
                                    switch (par_DatType)
                                    {
                                        case 0x10:// 16bitデータ
                                            // Re-converts the same characters with table 0, now in
                                            // the caller's units again, and tests the number:
                                            // codes 7, 44, 47 and 49 set the flag to 1, any other
                                            // code resets it to 0.
                                            switch ((int)Conversion.Val(GetDispStr(ReadStr, par_MonitorDispTbl.TrsPtn, 0, aInyStateCodeTable, trsDispDataMethod)))
                                            {
                                                // 電気回路１、２降雨漏水温度高、漏水温度異常上昇
                                                case 7://請求２２
                                                case 44:
                                                case 47://請求２２
                                                case 49://請求２２
                                                    cntLpuKeiFg = 1;
                                                    break;
                                                default:
                                                    cntLpuKeiFg = 0;
                                                    break;
                                            }
                                            break;

                                        // High 8-bit row: hidden (DispType None) unless the 16-bit
                                        // row before it set the flag.
                                        case 0x30:// 8bit H　（請求２２変更あり）
                                            if (cntLpuKeiFg == 0)
                                            {
                                                par_MonitorDispTbl.DispType = MonitorDispTbl.DispTypes.None;
                                            }
                                            break;
                                        // Low 8-bit row: hidden when the flag is set, so for
                                        // either flag value one of an H/L pair stays visible and
                                        // the other is hidden.
                                        case 0x20:// 8bit L（請求２２変更あり）
                                            if (cntLpuKeiFg == 1)
                                            {
                                                par_MonitorDispTbl.DispType = MonitorDispTbl.DispTypes.None;
                                            }
                                            break;
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the stack trace together with the internal-program-error message to the
                // process log; throw; then passes the same exception on to the caller with its
                // original stack.
                LogManager.GetLogOutputInstance(LogType.Process).OutputLog(
                String.Format("[{0}] {1}",
                ex.StackTrace, Logger.ErrorMsg.InternalPgmError));
                throw;
            }
        }

        #region AttributeCode
        /// <summary>
        /// 監視情報取得コマンドからStateMonを取得
        /// </summary>
        /// <param name="aMstCmdData"></param>
        /// <returns></returns>
        internal static bool CreateStateMon(string aMstCmdData,
            out string[] State,
            out string[] DataMon1)
        {
            // Both outputs stay null whenever false is returned.
            State = null;
            DataMon1 = null;

            if (string.IsNullOrEmpty(aMstCmdData) == true)
            {
                return false;
            }

            // The prefix check below is made on aMstCmdData as passed, not on this upper-cased
            // copy.
            var cmd = new MnetCommand(aMstCmdData.ToUpper());

            if (true != aMstCmdData.StartsWith(MnetRecieveCommands.CommandTypeMon))//応答フレームでないときはエラーとする
            {
                return false;
            }

            var frameStateMon = new List<string>();
            var frameDataMon = new List<string>();
            // OP byte 3 is the first bitmap byte; each pass of the outer loop moves one OP byte
            // forward and two characters along the reply, starting at character index 8.
            int cnt_OP_byte = 3;

            // The loop runs (length - 8) / 2 times, rounded up: a 16-character reply reads OP[3]
            // to OP[6].
            for (int cnt = 8; cnt < aMstCmdData.Length; cnt += 2)
            {
                // The OP byte is parsed as hexadecimal and written in binary without leading
                // zeros, so "05" becomes "101" and bit 0 is the last character.
                string bit_val = Convert.ToString(Convert.ToInt32(cmd.OP[cnt_OP_byte], 16), 2);
                // b0を左に1bit、以下左詰めで下がっていく

                for (int cnt_bit = bit_val.Length; cnt_bit > 0; cnt_bit--)
                {
                    // Walking from the last character, bit_val.Length - cnt_bit is the bit number:
                    // for "101", cnt_bit 3 is bit 0 and cnt_bit 1 is bit 2.
                    if (Mid(bit_val, cnt_bit, 1) == NKMnetSWFeatures._switch)
                    {
                        // GetBodyName gives a four-digit suffix from the byte and bit, e.g. byte
                        // 4, bit 2 gives "0102"; combinations it does not know give "" and add
                        // nothing.
                        string datMonBit = GetBodyName(cnt_OP_byte, bit_val.Length - cnt_bit);
                        if (datMonBit != "")
                        {
                            // Request and response names share the suffix and differ only in their
                            // prefix, so both lists grow together and stay index-aligned.
                            frameStateMon.Add(MnetSendCommands.MtCommandMon + datMonBit);
                            frameDataMon.Add(MnetRecieveCommands.MtCommandMon + datMonBit);
                        }
                    }
                }
                cnt_OP_byte++;
            }

            State = frameStateMon.ToArray();
            DataMon1 = frameDataMon.ToArray();

            return true;
        }

        /// <summary>
        /// State制御パラメータからMonitorDisplayTableを作る
        /// </summary>
        /// <param name="stateCmd">State制御パラメータ</param>
        /// <param name="rxNo">受信フレーム番号</param>
        /// <param name="convTbl">変換テーブル</param>
        /// <param name="PatternTbl">パターンテーブル</param>
        /// <param name="BralefenPatternTbl">IAパターンテーブル</param>
        /// <param name="unitAttribute">属性情報</param>
        /// <param name="edition">エディション</param>
        /// <returns>監視設定情報配列</returns>
        internal static MonitorDispTbl[] CreateMonitorDisplayTable(
            string stateCmd,
            int rxNo,
            ConvTbl[,] convTbl,
            PatternTbl[] PatternTbl,
            PatternTbl[] BralefenPatternTbl,
            UnitAttribute unitAttribute,
            OperationMonitorLibrary.Edition edition)
        {
            // Rows are added in the order of the attribute entries in stateCmd.
            List<MonitorDispTbl> monitorTable = new List<MonitorDispTbl>();

            // コマンド部16byteです．
            // 最初の6byteは文字列"StateCon"
            // 次のByteはStateMon部です
            // 文字列(6byte) + ファイル種類(1byte) + 属性情報区分(1byte)...


            // 属性情報区分
            int attrDivision = (int)Conversion.Val(Mid(stateCmd, 14, 1));

            // ファイル種類
            // １：ファイルタイプ１（１バイトフレーム）
            // ２：ファイルタイプ２（２バイトフレーム）
            // ３：ファイルタイプ３（３バイトフレーム）
            // ４：ファイルタイプ４（Ｔ－ＮＥＴビット１データ、４ポジション）
            // ５：ファイルタイプ５（Ｔ－ＮＥＴビット１データ、６ポジション、１２ポジション）
            // ６：ファイルタイプ６（Ｔ－ＮＥＴビット１データ、８ポジション）
            int datFileType = (int)Conversion.Val(Mid(stateCmd, 13, 1));
            // The Mid positions are 1-based: character 13 is the file type, 14 the number of
            // attribute entries and 15-16 the frame number, made 0-based here, so "03" gives 2.
            int frameNum = (int)Conversion.Val(Mid(stateCmd, 15, 2)) - 1;

            // 属性情報より
            // 変換テーブルに使用するファイル番号生成
            int fileType = GetTableFile(stateCmd, unitAttribute);

            // データバイト数が１バイトのときは先頭の1バイト＋属性情報に合致するテーブル
            // データバイト数が２バイトのときは１：先頭の2バイト，２：３、４バイト目＋属性情報に合致するテーブル、３：OP／OPP_OCに関してのみ，PZ,PS,PHの分だけ３バイト目＝は区分「１」の動作
            // データバイト数が３バイトのときは１：先頭の2バイト，２：４、５バイト目＋属性情報に合致するテーブル、３：OP／OPP_OCに関してのみ，PZ,PS,PHの分だけ３バイト目＝は区分「２」の動作
            for (int cnt = 0; cnt < attrDivision; cnt++)
            {
                // Each attribute entry is four characters, an item number then a table number, and
                // the first starts at character 17: cnt 0 gives 17, cnt 1 gives 21, cnt 2 gives
                // 25.
                int startByte = (cnt * 2 + 7) * 2 + 3;
                int itemRead = (int)Conversion.Val(English.swap_high_low_hex_string + Mid(stateCmd, startByte, 2));
                int tblRead = (int)Conversion.Val(English.swap_high_low_hex_string + Mid(stateCmd, startByte + 2, 2));

                // Item or table numbers 0 and 0xFF mark unused entries and are skipped.
                if (itemRead == 0 || itemRead == 0xFF ||
                    tblRead == 0 || tblRead == 0xFF)
                {
                    continue;
                }

                // ComparisonDspFlg returns true for any input, so only a null conversion-table
                // entry excludes an item here.
                if (convTbl[fileType, itemRead] != null &&
                    ComparisonDspFlg(convTbl[fileType, itemRead].DspFlg, edition))
                {
                    // File types other than 1 to 6 add no row for the entry.
                    switch (datFileType)
                    {
                        case 1://請求４，２６の対応(TCM152,284～285)
                        case 2:
                        case 3:
                            // ファイルタイプ：１，２，３
                            MonitorDispTbl monDspTanni = new MonitorDispTbl();
                            monDspTanni.ConvTableFileNo = fileType;
                            monDspTanni.ItemNo = itemRead;
                            monDspTanni.ItemName = convTbl[fileType, monDspTanni.ItemNo].Name;
                            monDspTanni.GridNo = convTbl[fileType, monDspTanni.ItemNo].Dsp1PosY;
                            monDspTanni.Row = 1;
                            monDspTanni.Col = convTbl[fileType, monDspTanni.ItemNo].Dsp1PosX;
                            monDspTanni.ClassicDspTitle = "";
                            monDspTanni.RxPos1 = rxNo;
                            // The byte offset advances by the file type for each entry: frameNum
                            // 2, file type 2, cnt 1 gives RxPos2 = 4. DatLen is the file type, so
                            // CreateMonDataDsp reads that many bytes in its default case.
                            monDspTanni.RxPos2 = frameNum + (cnt * datFileType);
                            monDspTanni.DatLen = datFileType;
                            monDspTanni.ClassicDspX = 0;
                            monDspTanni.ClassicDspY = 0;
                            // Display and graph enablement both come from DspFlg and text
                            // enablement from TextFlg, each checked against the edition by
                            // CheckEnabled.
                            monDspTanni.DispEnabled = CheckEnabled(convTbl[fileType, itemRead].DspFlg, edition);
                            monDspTanni.GraphEnabled = CheckEnabled(convTbl[fileType, itemRead].DspFlg, edition);
                            monDspTanni.TextEnabled = CheckEnabled(convTbl[fileType, itemRead].TextFlg, edition);
                            monDspTanni.ThreshEnabled = convTbl[fileType, itemRead].ThreshFlg;

                            // A BralefenPatternTbl entry wins over a PatternTbl entry; when both
                            // are null, TrsPtn and DspTblNo are not set here.
                            if (BralefenPatternTbl[tblRead] != null)
                            {
                                monDspTanni.TrsPtn = BralefenPatternTbl[tblRead].TrsPtn;
                                monDspTanni.DspTblNo = BralefenPatternTbl[tblRead].DspPtn;
                            }
                            else if (PatternTbl[tblRead] != null)
                            {
                                monDspTanni.TrsPtn = PatternTbl[tblRead].TrsPtn;
                                monDspTanni.DspTblNo = PatternTbl[tblRead].DspPtn;
                            }

                            monDspTanni.SpreadDisp = CheckEnabled(convTbl[fileType, itemRead].SpredDisp, edition);
                            monDspTanni.GraphDisp = CheckEnabled(convTbl[fileType, itemRead].GraphDisp, edition);

                            // PosY and PosX repeat the Dsp1PosY and Dsp1PosX values already stored
                            // in GridNo and Col.
                            monDspTanni.PosY = convTbl[fileType, itemRead].Dsp1PosY;
                            monDspTanni.PosX = convTbl[fileType, itemRead].Dsp1PosX;
                            monitorTable.Add(monDspTanni);
                            break;
                        case 4:
                        case 5:
                        case 6:
                            // ファイルタイプ：４，５，６
                            MonitorDispTbl monDspTanni1 = new MonitorDispTbl();
                            monDspTanni1.ConvTableFileNo = fileType;
                            monDspTanni1.ItemNo = itemRead;
                            monDspTanni1.ItemName = convTbl[fileType, monDspTanni1.ItemNo].Name;
                            monDspTanni1.GridNo = convTbl[fileType, monDspTanni1.ItemNo].Dsp1PosY;
                            monDspTanni1.Row = 1;
                            monDspTanni1.Col = convTbl[fileType, monDspTanni1.ItemNo].Dsp1PosX;
                            monDspTanni1.ClassicDspTitle = "";
                            monDspTanni1.RxPos1 = rxNo;
                            // Every entry of these types points at the same byte; DatLen 0x80
                            // makes CreateMonDataDsp pick one item out of it through the
                            // shift/mask in TrsPtn.
                            monDspTanni1.RxPos2 = frameNum;
                            monDspTanni1.DatLen = 0x80;
                            monDspTanni1.ClassicDspX = 0;
                            monDspTanni1.ClassicDspY = 0;
                            monDspTanni1.DispEnabled = CheckEnabled(convTbl[fileType, itemRead].DspFlg, edition);
                            monDspTanni1.GraphEnabled = CheckEnabled(convTbl[fileType, itemRead].DspFlg, edition);
                            monDspTanni1.TextEnabled = CheckEnabled(convTbl[fileType, itemRead].TextFlg, edition);
                            monDspTanni1.ThreshEnabled = convTbl[fileType, itemRead].ThreshFlg;

                            if (PatternTbl[tblRead] != null)
                            {
                                // TrsPtn is built from the file type and the 1-based entry number
                                // rather than read from the pattern table: type 6, second entry
                                // gives 0x22, a shift of 2 and two bits. Only DspTblNo comes from
                                // PatternTbl, and BralefenPatternTbl is not consulted for these
                                // types.
                                monDspTanni1.TrsPtn = CreateTableFileNo(datFileType, cnt + 1);//請求４，２６の対応(TCM153,286～287)
                                monDspTanni1.DspTblNo = PatternTbl[tblRead].DspPtn;
                            }

                            monDspTanni1.SpreadDisp = CheckEnabled(convTbl[fileType, itemRead].SpredDisp, edition);
                            monDspTanni1.GraphDisp = CheckEnabled(convTbl[fileType, itemRead].GraphDisp, edition);
                            monDspTanni1.PosY = convTbl[fileType, itemRead].Dsp1PosY;
                            monDspTanni1.PosX = convTbl[fileType, itemRead].Dsp1PosX;
                            monitorTable.Add(monDspTanni1);
                            break;
                    }
                }
            }

            return monitorTable.ToArray();
        }

        /// <summary>
        /// 変換テーブルファイル番号取得
        /// </summary>
        /// <param name="aMount">受信値データ</param>
        /// <param name="aBralefenAtr">属性情報</param>
        /// <returns>ファイル番号</returns>
        internal static int GetTableFile(string aMount, UnitAttribute aBralefenAtr)
        {
            // 改造時に追加したため
            switch (aBralefenAtr.AttributeCode)
            {
                // These attribute codes take the file number from GetClassCode, which yields 1, 2
                // or 3.
                case 0x83:    // OPST_AT
                case 0x88:    // AP
                case 0x9B:    // CU_AF_ARC
                case 0x9D:    // IC_ARC
                case 0xA7:    // CM_AF_ARC
                case 0xA8:    // CM_ARC
                case 0xA9:    // EU_ARC
                case 0xB0:    // CU_AF
                case 0xB1:    // CM_AF
                case 0xB2:    // EU
                case 0xB4:    // IC
                    return GetClassCode(aMount);

                case 0x80:    // OP
                case 0x81:    // OPP_OC
                case 0x89:    // HEX_T
                    // 2011/5/23追加：国別仕様対応：ベトナム向けに属性情報：OP、OP区分：104(OP)はHiだけ排他】
                    if (aBralefenAtr.AttributeCode == 0x80 &&
                        aBralefenAtr.KisyuCode == 124)
                    {
                        // Attribute 0x80 with KisyuCode 124 also uses GetClassCode instead of the
                        // fixed numbers below.
                        return GetClassCode(aMount);
                    }
                    // 2019年10月：OPP対応
                    // Lumpでモニタリングする機器は空調換気ユニットとする
                    if(aBralefenAtr.IsLumpMonitoredVentilationUnit()) {
                        //通風設備
                        return 2;   //OPP
                    }
                    // OP, OPP_OC and HEX_T otherwise use file 1, except lump-monitored ventilation
                    // units, which got 2 just above.
                    return 1;           // OP

                default:
                    // Every other attribute code uses file 1, so the result is always 1, 2 or 3
                    // and serves as the first index into convTbl.
                    return 1;             // ED
            }
        }


        /// <summary>
        /// 状態×機器の区分が機器側運転パタン番号(3)のときは表示区分（18バイト目）より変換テーブルのクラスを求める
        /// </summary>
        /// <param name="aMount">受信結果データ</param>
        /// <returns>変換テーブルクラス</returns>
        private static int GetClassCode(string aMount)
        {
            // Strings shorter than six characters cannot hold the class byte and give class 1.
            if (aMount.Length < 6)
            {
                return 1;
            }

            // Characters 5 and 6 (Substring index 4, length 2) are read as one number.
            int result = (int)Conversion.Val(English.swap_high_low_hex_string + aMount.Substring(4, 2));

            // 12:0 - 47:31
            if ((result >= 0) && (result < 48))
            {
                // Boundaries: 47 gives 1, 48 and 143 give 2, 144 and above give 3.
                return 1;
            }
            // 48:32 - 143:95
            else if ((result >= 48) && (result < 144))
            {
                return 2;
            }
            // 144:96 - 255:127
            else if (144 <= result)
            {
                return 3;
            }

            // Only a negative value reaches this line, and it gives class 1.
            return 1;
        }
        #endregion

        #region 変換テーブル参照
        /// <summary>
        /// 変換テーブル_表示区分で比較する
        /// </summary>
        /// <param name="aDsp">表示区分</param>
        /// <param name="aCLAN">edition</param>
        /// <returns></returns>
        internal static bool ComparisonDspFlg(string aDsp, OperationMonitorLibrary.Edition aCLAN)
        {
            // Ignores both arguments and returns true.
            return true;
        }

        /// <summary>
        /// 変換テーブル_表示区分で比較する
        /// </summary>
        /// <param name="aDsp">表示区分</param>
        /// <param name="aCLAN">edition</param>
        /// <returns></returns>
        internal static bool CheckEnabled(string aDsp, OperationMonitorLibrary.Edition aCLAN)
        {
            // The pattern depends on the edition and is matched without anchors and
            // case-insensitively.
            string tmp = "";
            switch (aCLAN)
            {
                case OperationMonitorLibrary.Edition.DomesticNormal:        // 一般仕様
                case OperationMonitorLibrary.Edition.DomesticSimple:        // 特約店仕様
                    // Domestic: an A or B followed by at least two more characters anywhere in the
                    // padded flag.
                    tmp = "[AB]..";
                    break;
                case OperationMonitorLibrary.Edition.ForeignNormal: // 海外一般仕様
                case OperationMonitorLibrary.Edition.ForeignSimple: // 海外簡易仕様
                    // Foreign: additionally needs at least one character before the A or B.
                    tmp = ".[AB]..";
                    break;
            }

            // With padding to four characters by '0', "A" becomes "A000" and passes the domestic
            // rule but not the foreign one; "0B" becomes "0B00" and passes both; "00A" becomes
            // "00A0" and passes neither.
            Regex reg = new Regex(tmp, RegexOptions.IgnoreCase);
            // 表示区分が４桁に満たない場合は末尾に’０’を足して４桁にする
            if (reg.Match(aDsp.ToString().PadRight(4, '0')).Success == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 変換テーブル_表示区分で比較する
        /// </summary>
        /// <param name="aDsp">表示区分</param>
        /// <param name="aCLAN">edition</param>
        /// <returns></returns>
        internal static bool CheckEnabled2(string aDsp, OperationMonitorLibrary.Edition aCLAN)
        {
            // Applies the same padding and the same edition patterns as CheckEnabled, so both give
            // the same answer for the same input.
            string tmp = "";
            switch (aCLAN)
            {
                case OperationMonitorLibrary.Edition.DomesticNormal:        // 一般仕様
                case OperationMonitorLibrary.Edition.DomesticSimple:        // 特約店仕様
                    tmp = "[AB]..";
                    break;
                case OperationMonitorLibrary.Edition.ForeignNormal: // 海外一般仕様
                case OperationMonitorLibrary.Edition.ForeignSimple: // 海外簡易仕様
                    tmp = ".[AB]..";
                    break;
            }

            Regex reg = new Regex(tmp, RegexOptions.IgnoreCase);
            // 表示区分が４桁に満たない場合は末尾に’０’を足して４桁にする
            if (reg.Match(aDsp.ToString().PadRight(4, '0')).Success == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shift/mask pattern (high nibble: right shift, low nibble: bit count, as GetDispValue reads it)
        /// of the itemNo-th (1-based) item packed into one byte of a 4-6 byte-kind pre-error reply
        /// (PreErrorDataMonitor). The checkout does not give the packing: chosen as 4 = eight 1-bit
        /// items, 5 = four 2-bit items, 6 = two 4-bit items, from the low bits up.
        /// </summary>
        internal static int GetTriggerPattern(int byteNum, int itemNo)
        {
            // bits is 1, 2 or 4 for byteNum 4, 5 or 6, and is both the item width and the low
            // nibble of the result.
            int bits = 1 << (byteNum - 4);
            // Item 3 with byteNum 5: bits 2, shift (3 - 1) * 2 = 4, result 0x42; GetDispValue then
            // shifts right by 4 and keeps 2 bits.
            return (((itemNo - 1) * bits) << 4) | bits;
        }

        /// <summary>
        /// 監視情報の味付けを行い値で返す
        /// </summary>
        /// <param name="src_val">監視コマンド値</param>
        /// <param name="trnptn">味つけ区分</param>
        /// <returns>味付け後の値</returns>
        private static int GetDispValue(int src_val, int trnptn)
        {
            // Dividing by a power of two acts as a right shift by the high nibble for non-negative
            // values.
            int trnShift = (trnptn & 0xf0) / 0x10;
            int trnMask = trnptn & 0x0f;

            // trnptn 0x32 with src_val 180: 180 / 8 = 22, and 22 & 3 = 2. A low nibble of 0 always
            // yields 0.
            return (int)(((int)src_val / (int)Math.Pow(2, trnShift)) & (int)(Math.Pow(2, trnMask) - 1));
        }

        /// <summary>
        /// 監視情報の味付けを行い文字列で返す
        /// </summary>
        /// <param name="trnMask">味つけ区分マスク</param>
        /// <param name="tx">EX/INの監視モニタ(dec)バイナリ値</param>
        /// <param name="lowToHigh">下位ビットから並べるか</param>
        /// <returns>味付け後文字列</returns>
        private static string GetDispValue(int trnMask, int tx, bool lowToHigh)
        {
            string Get_Disp_value = "";
            string s = "";
            // One character per bit from bit 0 to trnMask - 1; trnMask 0 gives "".
            for (int pw = 0; pw < trnMask; pw++)
            {
                if ((tx & (int)Math.Pow(2, pw)) != 0)
                {
                    s = NKMnetSWFeatures._switch;
                }
                else
                {
                    s = NKMnetSWFeatures._open;
                }
                // tx 6 with trnMask 3 (bit 0 clear, bits 1 and 2 set): lowToHigh gives open,
                // switch, switch; otherwise switch, switch, open.
                if (lowToHigh)
                {
                    Get_Disp_value += s;
                }
                else
                {
                    Get_Disp_value = s + Get_Disp_value;
                }
            }
            return Get_Disp_value;
        }

        /// <summary>
        /// 監視情報の味付けと変換テーブルによるデータの翻訳の両方を行い文字列で返す
        /// </summary>
        /// <param name="monVal">監視情報(16進数文字列)</param>
        /// <param name="trnPtn">味つけ区分</param>
        /// <param name="aTbl">変換テーブル区分</param>
        /// <param name="monConvTbl">監視データ変換テーブル３次元配列</param>
        /// <returns>Tグループ向けに変換テーブルと味付けを計算した文字列</returns>
        private static string GetDispStr(string monVal, int trnPtn, int aTbl, string[][] monConvTbl, TrsDispDataMethod trsDispDataMethod)
        {
            // An empty value returns "" without calling TrsDispData.
            if (string.IsNullOrEmpty(monVal))
            {
                return "";
            }

            bool isDispUnit = false;

            // 省エネドレン２の末尾に単位表示を追加
            string str = trsDispDataMethod.TrsDispData(monVal, trnPtn, ref isDispUnit);

            string dispStr = "";

            // 現在時刻
            if (aTbl == 0x4A)
            {
                // Table 0x4A decodes two characters at a time through GetDispStrICMode instead of
                // a single lookup.
                dispStr = GetDispStrICMode(aTbl, str, monConvTbl);
            }
            else
            {
                // Any other table does one lookup; table 0 returns the converted text unchanged.
                dispStr = GetDispStr(str, aTbl, monConvTbl);
            }

            // 省エネドレン２の末尾の単位追加
            if (trnPtn == 0x43)//請求２２
            {
                // Only pattern 0x43, and only when TrsDispData set isDispUnit, appends
                // English.empty_string, the trimmed raw value and English.start_sc_bracket.
                if (isDispUnit == true)
                {
                    dispStr += English.empty_string + monVal.Trim() + English.start_sc_bracket;
                }
            }

            return dispStr;
        }

        /// <summary>
        /// 監視機器状態（監視ｺﾝﾊﾟﾚｽｻ状態/漏洩ガス検知状態）機器（監視項目ﾃｰﾌﾞﾙの１２）の場合だけ分解して文字列化
        /// </summary>
        /// <param name="monVal">監視データ値</param>
        /// <param name="aTbl">監視値変換テーブル</param>
        /// <returns>状態を日本語化した文字列</returns>
        private static string GetDispStr(string monVal, int aTbl, string[][] monConvTbl)
        {
            string destStr = "";
            // Table 0 means no lookup: the value is returned as given.
            if (aTbl == 0)
            {
                return monVal;
            }
            // Tables are numbered from 1, so table aTbl is row aTbl - 1; a number above the row
            // count gives "".
            if (aTbl <= monConvTbl.GetLength(0))
            {
                // Conversion.Val reads a leading number and gives 0 for text without one, so such
                // text picks entry 0.
                int idx = (int)Conversion.Val(monVal);
                // An index outside the row gives "". Table 3 with value "2" gives
                // monConvTbl[2][2].
                if (idx >= 0 && idx < monConvTbl[aTbl - 1].Length)
                {
                    destStr = monConvTbl[aTbl - 1][idx];
                }
            }
            return destStr;
        }

        /// <summary>
        /// 請求22で追加．IC(現在時刻:1バイト)用に増やしたがパターン構造が違うので別メソッドにし
        /// </summary>
        /// <param name="dispPtrn"></param>
        /// <param name="dataStr"></param>
        /// <param name="monConvTbl"></param>
        /// <returns></returns>
        public static string GetDispStrICMode(int dispPtrn, string dataStr, string[][] monConvTbl)//請求２２ MonitorDisplay.cs から移植
        {
            string str = "";

            // Pairs of characters are read from the left and each lookup is put in front of the
            // text so far, reversing the order: "0102" gives row[2] followed by row[1].
            for (int i = 1; i <= dataStr.Length; i += 2)
            {
                int num2 = (int)Conversion.Val(Mid(dataStr, i, 2));
                str = monConvTbl[dispPtrn - 1][num2] + str;
            }
            return str;
        }


        /// <summary>
        /// 省エネ２１号対応
        /// CreateMonitorDisplayTable関数の引数に渡すファイル番号の作成
        /// </summary>
        /// <param name="DatFileType">ファイルタイプ</param>
        /// <param name="ClassCode">クラス</param>
        /// <returns>変換テーブルファイル番号</returns>
        internal static int CreateTableFileNo(int DatFileType, int ClassCode)
        {
            //選択する0ｘ５と0ｘ６は省エネ２１号により属性情報が増えたため
            switch (DatFileType)
            {
                // Decoded by GetDispValue as a shift in the high nibble and a bit count in the low
                // nibble: type 4 gives one bit at shifts 0 to 3, type 5 one bit at shifts 4 to 7,
                // type 6 two bits at shifts 0, 2, 4 and 6.
                case 5:
                    switch (ClassCode)
                    {
                        case 1:
                            return 0x41;//65
                        case 2:
                            return 0x51;//81
                        case 3:
                            return 0x61;//97
                        case 4:
                            return 0x71;//113
                    }
                    break;

                case 4:
                    switch (ClassCode)
                    {
                        case 1:
                            return 1;
                        case 2:
                            return 0x11;
                        case 3:
                            return 0x21;
                        case 4:
                            return 0x31;
                    }
                    break;

                case 6:
                    switch (ClassCode)
                    {
                        case 1:
                            return 2;
                        case 2:
                            return 0x22;
                        case 3:
                            return 0x42;
                        case 4:
                            return 0x62;
                    }
                    break;
            }

            // Any other type, or a class outside 1 to 4, gives 255, which GetDispValue reads as a
            // shift of 15 and a 15-bit mask.
            return 255;
        }
        #endregion


        /// <summary>
        /// 監視コマンドのボディ部取得
        /// </summary>
        /// <param name="par_bodybyte">コマンドボディバイト</param>
        /// <param name="par_bit">コマンドボディビット</param>
        /// <returns></returns>
        private static string GetBodyName(int par_bodybyte, int par_bit)
        {
            // Byte numbers 3 to 11 and bits 0 to 7 map to "0", then byte - 3, then "0", then the
            // bit: byte 7, bit 5 gives "0405". Anything else returns "", which CreateStateMon
            // skips.
            switch (par_bodybyte)
            {
                case 3:
                    switch (par_bit)
                    {
                        case 0:
                            return "0000";
                        case 1:
                            return "0001";
                        case 2:
                            return "0002";
                        case 3:
                            return "0003";
                        case 4:
                            return "0004";
                        case 5:
                            return "0005";
                        case 6:
                            return "0006";
                        case 7:
                            return "0007";
                    }
                    break;
                case 4:
                    switch (par_bit)
                    {
                        case 0:
                            return "0100";
                        case 1:
                            return "0101";
                        case 2:
                            return "0102";
                        case 3:
                            return "0103";
                        case 4:
                            return "0104";
                        case 5:
                            return "0105";
                        case 6:
                            return "0106";
                        case 7:
                            return "0107";
                    }
                    break;
                case 5:
                    switch (par_bit)
                    {
                        case 0:
                            return "0200";
                        case 1:
                            return "0201";
                        case 2:
                            return "0202";
                        case 3:
                            return "0203";
                        case 4:
                            return "0204";
                        case 5:
                            return "0205";
                        case 6:
                            return "0206";
                        case 7:
                            return "0207";
                    }
                    break;
                case 6:
                    switch (par_bit)
                    {
                        case 0:
                            return "0300";
                        case 1:
                            return "0301";
                        case 2:
                            return "0302";
                        case 3:
                            return "0303";
                        case 4:
                            return "0304";
                        case 5:
                            return "0305";
                        case 6:
                            return "0306";
                        case 7:
                            return "0307";
                    }
                    break;
                case 7:
                    switch (par_bit)
                    {
                        case 0:
                            return "0400";
                        case 1:
                            return "0401";
                        case 2:
                            return "0402";
                        case 3:
                            return "0403";
                        case 4:
                            return "0404";
                        case 5:
                            return "0405";
                        case 6:
                            return "0406";
                        case 7:
                            return "0407";
                    }
                    break;
                case 8:
                    switch (par_bit)
                    {
                        case 0:
                            return "0500";
                        case 1:
                            return "0501";
                        case 2:
                            return "0502";
                        case 3:
                            return "0503";
                        case 4:
                            return "0504";
                        case 5:
                            return "0505";
                        case 6:
                            return "0506";
                        case 7:
                            return "0507";
                    }
                    break;
                case 9:
                    switch (par_bit)
                    {
                        case 0:
                            return "0600";
                        case 1:
                            return "0601";
                        case 2:
                            return "0602";
                        case 3:
                            return "0603";
                        case 4:
                            return "0604";
                        case 5:
                            return "0605";
                        case 6:
                            return "0606";
                        case 7:
                            return "0607";
                    }
                    break;
                case 10:
                    switch (par_bit)
                    {
                        case 0:
                            return "0700";
                        case 1:
                            return "0701";
                        case 2:
                            return "0702";
                        case 3:
                            return "0703";
                        case 4:
                            return "0704";
                        case 5:
                            return "0705";
                        case 6:
                            return "0706";
                        case 7:
                            return "0707";
                    }
                    break;
                case 11:
                    switch (par_bit)
                    {
                        case 0:
                            return "0800";
                        case 1:
                            return "0801";
                        case 2:
                            return "0802";
                        case 3:
                            return "0803";
                        case 4:
                            return "0804";
                        case 5:
                            return "0805";
                        case 6:
                            return "0806";
                        case 7:
                            return "0807";
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// 警報・故障、FI値、TI値共用の要求:
        /// 監視コマンドによる文言項目を監視定義テーブルにより日本語化する
        /// </summary>
        /// <param name="rxData">受信コマンド</param>
        /// <param name="txFrameNo">リクエスト送信フレーム番号</param>
        /// <param name="oneByteMonFlg">前処理の制御参照種別</param>
        /// <param name="MonConvTbl">運転状態変換テーブル</param>
        /// <param name="edition">CLANによるエディション</param>
        /// <param name="aPreErrorList">FI情報</param>
        internal void CreatePreErrorLog(string[,] rxData, int txFrameNo, bool oneByteMonFlg, string[][] MonConvTbl, Dictionary<int, Dictionary<int, string>> ExternalMonitorMap, OperationMonitorLibrary.Edition edition, ref PreErrorDispDataTbl[] aPreErrorList, ValueDisplayTypeModel displayModel)
        {
            // 1バイト制御と2バイト制御で制御参照元の区別が異なるため両方のケースを起こして該当するカラムを取得する

            // 指定項目のコマンド受信データをPreErrorListから取得した属性情報により取得しMonConvTbl、aMonitorにより
            for (int i = 0; i < aPreErrorList.Length; i++)
            {
                // Each entry gets a fresh list, and every pass of the inner loop adds exactly one
                // string, so DispData ends with txFrameNo entries.
                aPreErrorList[i].DispData = new List<string>();

                for (int j = 0; j < txFrameNo; j++)
                {
                    string str = "";
                    int readFrame = -1;
                    int readPoint = -1;

                    // One-byte mode treats eight values as a frame: readFrame is j / 8 rounded up,
                    // so j = 1..8 read frame 1 and j = 9..16 frame 2, while j = 0 gives 0, fails
                    // the bounds check and yields the placeholder. The column is the entry's
                    // TxFrameTblNo.
                    if (oneByteMonFlg)
                    {
                        // 8バイト分を一つのフレームだと仮定して読み替える。
                        readFrame = j / 8;

                        if (j % 8 != 0)
                        {
                            readFrame += 1;
                        }

                        readPoint = aPreErrorList[i].TxFrameTblNo;
                        // ReadPoint is rewritten for every j: j = 5 gives 5 - 8 + 4 = 1, and j = 8
                        // gives 4.
                        aPreErrorList[i].ReadPoint = j - (readFrame * 8) + 4;
                    }
                    else
                    {
                        // Two-byte mode reads frame TxFrameTblNo, column j, and keeps the
                        // ReadPoint already stored in the entry.
                        readFrame = (aPreErrorList[i].TxFrameTblNo);
                        readPoint = j;
                    }

                    // Indices outside rxData leave str empty, which yields the placeholder.
                    if (readFrame >= 1 && readFrame <= rxData.GetLength(0) &&
                        readPoint >= 0 && readPoint < rxData.GetLength(1))
                    {
                        str = rxData[readFrame - 1, readPoint];
                    }

                    if (str != null && str.Length > 0)
                    {
                        // 受信データを上位に出すものは洛陽制御ルール以外は行わない
                        string tmpStr = "";
                        // DataByte with bit 0x80 set reads one byte and applies the entry's
                        // shift/mask pattern before the lookup.
                        if ((aPreErrorList[i].DataByte & 0x80) != 0)
                        {
                            // nowPoint is 4 + ReadPoint * 2 - 1: ReadPoint 1 gives 5, and
                            // ReadPoint 4 gives 11.
                            int nowPoint = 4 + ((aPreErrorList[i].ReadPoint) * 2 - 1);

                            string tmpSt = Strings.Mid(str, nowPoint, 2).Trim();
                            if (tmpSt != "")
                            {
                                string tmp = (GetDispValue((int)Conversion.Val(English.swap_high_low_hex_string + tmpSt),
                                    aPreErrorList[i].TrnPtrn)).ToString();//請求２２
                                tmpStr = GetDispStr(tmp, aPreErrorList[i], MonConvTbl, ExternalMonitorMap, edition);
                            }
                        }
                        else
                        {
                            // Otherwise the low nibble of DataByte is the byte count: 2 reads four
                            // characters.
                            int byteshift = (aPreErrorList[i].DataByte & 0x0f) * 2;
                            int nowPoint = 4 + ((aPreErrorList[i].ReadPoint) * 2 - 1);
                            string tmpSt = Strings.Mid(str, nowPoint, byteshift).Trim();
                            if (tmpSt != "")
                            {
                                // 請求26
                                TrsDispDataMethod trsDispDataMethod = new TrsDispDataMethod(displayModel);
                                bool isDispUnit = false;
                                // A new converter with the caller's units is made for each value
                                // and converts it with the entry's pattern.
                                string trsWord = trsDispDataMethod.TrsDispData(tmpSt, aPreErrorList[i].TrnPtrn, ref isDispUnit);

                                tmpStr = GetDispStr(trsWord, aPreErrorList[i], MonConvTbl, ExternalMonitorMap, edition);


                                // ファン制御情報は省エネドレン２仕様変更に伴い単位を追加表示する
                                if (isDispUnit)
                                {
                                    // When TrsDispData reports a unit, the raw characters are
                                    // appended after English.empty_string.
                                    tmpStr += English.empty_string + tmpSt.Trim();
                                }
                            }
                        }

                        // Null, empty or whitespace-only text becomes the str_Frame_tei
                        // placeholder, so every slot of DispData shows something.
                        if ((tmpStr != null) && (tmpStr.Length > 0))
                        {
                            // 表示データの中身が空白（内部変換テーブルで文言取得できなかった場合）のときは鍵かっこ”－－－”を設定
                            if (tmpStr.Trim() == "")
                            {
                                tmpStr = MessageManager.Instance.Resource.strings.str_Frame_tei;
                            }
                        }
                        else
                        {
                            tmpStr = MessageManager.Instance.Resource.strings.str_Frame_tei;
                        }
                        aPreErrorList[i].DispData.Add(tmpStr);
                    }
                    else
                    {
                        // A missing or empty frame also gets the placeholder.
                        aPreErrorList[i].DispData.Add(MessageManager.Instance.Resource.strings.str_Frame_tei);
                    }
                }
            }
        }

        /// <summary>
        /// 監視コマンド数値を文字列化
        /// 変換テーブル区分とConversionTblにより監視定義テーブルからデータを取り出す
        /// 省エネ２１で拡張監視機器対応によりMonConvTblに加えてExternalMonitorMapによる文言変換も行うこととした
        /// </summary>
        /// <param name="rxData">制御フレームの文字列{8バイトのヘッダ2バイトのコマンドサイズ1バイトの端末番号}無視{1バイトの論理ユニット番号}{6バイトのユーザiD}を除く監視データ本体部</param>
        /// <param name="aPreErrorTable">指定項目のコマンド受信データをPreErrorListから取得した属性情報</param>
        /// <param name="MonConvTbl">MNETの監視定義テーブル</param>
        /// <param name="ExternalMonitorMap">省エネ対応（測温抵抗体（白金線）	EXT0030、接点入力機器	EXT0001等に対応）</param>
        /// <param name="edition">項目の一般／特約店／海外一般／海外簡易仕様判定</param>
        /// <returns>当該項目の文言表示文字列</returns>
        private string GetDispStr(string rxData, PreErrorDispDataTbl aPreErrorTable, string[][] MonConvTbl, Dictionary<int, Dictionary<int, string>> ExternalMonitorMap, OperationMonitorLibrary.Edition edition)
        {
            string dataString = rxData;
            string dispString = "";

            int tmp;
            // tmp stays 0 when the text is not an integer. With DispPtrn 0 or an empty value the
            // trimmed text is returned; with ConversionTbl set, the number is looked up in
            // ExternalMonitorMap under key DispPtrn - 1.
            if (int.TryParse(dataString, out tmp) == false)
            {
                // 変換テーブルに記述がなかった場合は表示文字列がない（空白）とみなす
                // 記述がある場合はdataStringは記述がある名称になっているのでdataStringに空白を返す
                if (aPreErrorTable.ConversionTbl == true)
                {
                    // Non-numeric text on a ConversionTbl entry is blanked, so it comes back as
                    // "".
                    dataString = "";
                }
            }

            // 表示区分が"0"　または読み出した項目が""の場合は味付け済み変換"都度変換しない"モードと判定し対象変換テーブルをnullで返す。
            if (aPreErrorTable.DispPtrn == 0 || dataString.Trim() == "")
            {
                // 対象変換テーブルがないので表示文字列はない
                dispString = dataString.Trim();
            }

            else if (aPreErrorTable.ConversionTbl == true)
            {
                // 「省エネ２１」項目対応
                if (ExternalMonitorMap.ContainsKey(aPreErrorTable.DispPtrn - 1) == true &&
                    ExternalMonitorMap[aPreErrorTable.DispPtrn - 1].ContainsKey(tmp) == true)
                {
                    // DispPtrnは文言一覧の指定方法はパターンテーブルを共用しているため１～の連番で記述してあるのでarrayにするには-1する
                    dispString = ExternalMonitorMap[aPreErrorTable.DispPtrn - 1][tmp];
                }
            }
            else
            {
                //ICはパターンになく１バイト部の読み替え処理を入れているため格納変数をクラス化して大きな独立変数を増やしたくない。
                //IC実運用で問題なくパターンでの処理を見直すチャンスが見つからないため他の項目と実装方法が異なるがIC(現在時刻:1バイト)用の分岐を別で入れている。（不格好だが実害は少ない）
                //根本的な問題点はパターンテーブルと１バイト、４ニブルは別テーブルで運用しているが
                //DIは専用テーブルのため完全にはパターンテーブルと１バイト、４ニブルは別テーブルではないので、将来これらを統合する場合がある場合は考慮する必要がある。

                int geterOperationMonitorIC;
                // The pattern number handled as the one-byte IC form depends on the edition: 0x4A
                // for foreign editions, 0x6B for domestic ones.
                if (edition == OperationMonitorLibrary.Edition.ForeignNormal || edition == OperationMonitorLibrary.Edition.ForeignSimple)
                {
                    geterOperationMonitorIC = 0x4A;
                }
                else
                {
                    geterOperationMonitorIC = 0x6B;
                }

                if (aPreErrorTable.DispPtrn == geterOperationMonitorIC) //1バイト形式対応
                {
                    // Only that pattern is decoded pairwise through GetDispStrICMode; every other
                    // pattern does one lookup.
                    dispString = GetDispStrICMode(aPreErrorTable.DispPtrn, dataString, MonConvTbl);
                }
                else
                {
                    //パターンテーブルの共用化に伴いパターンテーブル用定義域チェックも都度行うこととした
                    int minPttn1Bytes = 0;
                    int maxPttn1Bytes = MonConvTbl.GetLength(0);
                    // DispPtrn 0 was handled above, so this check in practice admits 1 to the row
                    // count; the entry is row DispPtrn - 1, index tmp.
                    if (aPreErrorTable.DispPtrn >= minPttn1Bytes && aPreErrorTable.DispPtrn <= maxPttn1Bytes)
                    {
                        int minPttn2Nipples = 0;
                        int maxPttn2Nipples = MonConvTbl[aPreErrorTable.DispPtrn - 1].GetLength(0);
                        if (tmp >= minPttn2Nipples && tmp < maxPttn2Nipples )
                        {
                            dispString = MonConvTbl[aPreErrorTable.DispPtrn - 1][tmp];
                        }
                    }

                }
            }

            // A branch that finds no entry leaves dispString empty, and CreatePreErrorLog then
            // shows the placeholder.
            return dispString;
        }

        /// <summary>
        /// Monitorにより期待するCLANの値が取得できているかの検証:問い合わせのみでフレームの取得しない
        /// </summary>
        /// <param name="rxDataLst"></param>
        /// <param name="targetRxCommand">対象の受信コマンド</param>
        /// <returns></returns>
        internal static bool IsValidRxMonitorValue(List<string> rxDataLst, string targetRxCommand)//請求２２ ++ MonitorCommand.cs から移植
        {
            // An empty list cannot contain the reply.
            if (rxDataLst.Count <= 0) { return false; }

            // 運転監視応答フレームコマンド受信かつ返答コードが正常な場合
            var targetRxFrameLst = rxDataLst.FindAll(x => x.StartsWith(targetRxCommand));
            // The frame count is read from characters 9-10 of the first matching frame and must
            // equal the number of frames carrying the prefix.
            if (targetRxFrameLst.Count <= 0) { return false;}

            // 受信フレーム数
            int recieveFrameNum = (int)Conversion.Val(targetRxFrameLst.Find(x => x.StartsWith(targetRxCommand)).Substring(8, 2));
            
            // 期待するフレーム数との比較
            if (recieveFrameNum != targetRxFrameLst.Count) { return false;}

            // フレーム順序の整理
            targetRxFrameLst.Sort((x, y) => string.Compare(x, y));

            // 受信フレーム数ごとにフレーム順序通り受け取れているか
            for (int cntFrame = 1; cntFrame <= recieveFrameNum; cntFrame++)
            {
                // Every number from 1 to the count must appear at characters 11-12 of some frame:
                // with a count of 3, frames "01", "02" and "03" are needed, so a duplicate that
                // hides a missing number fails even though the count matched.
                if(string.IsNullOrEmpty(targetRxFrameLst.Find(x => cntFrame == (int)Conversion.Val(x.Substring(10, 2)))))
                {
                    return false;
                }
            }
            // Reached only when the count matches and every frame number is present.
            return true;
        }
    }
}
