/*
 * Runs a self-diagnosis exchange with one unit and turns the reply into caption/value rows for
 * display. SendMonitor looks up the unit's record in the shared UnitAttributeInfo table by
 * address. It builds an M4 or M3 request from that record, polls the unit through MonManager, and
 * records the final request and upper-cased reply as a ManualCommandModel. It then passes the
 * reply to CreateSelfCheckDisplayData, which cuts seven two-character fields from it and picks a
 * layout from the reply prefix and the first field. The fields are formatted with ConvBin2Str,
 * ConvertSelfCheckData or ConvertSelfCheckDataEdit_8Byte. GetLedNoUpperLimit stands apart and only
 * maps attribute values to a limit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using CEN = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary> 自己診断クラス </summary>
    public class SelfCheck
    {
        /// <summary>
        /// Shared library object that supplies both the UnitAttributeInfo table and the MonManager
        /// used for polling; set once by the constructor.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        public SelfCheck(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 自己診断のLED番数の上限値を取得する
        /// </summary>
        /// <param name="unitAtr"></param>
        /// <returns></returns>
        public int GetLedNoUpperLimit(UnitAttribute unitAtr)
        {
            // The order of the checks matters: attribute code 17 is tested before MSpec, so it
            // gets 4095 whatever its MSpec is.
            if (unitAtr.AttributeCode == 17)
            {
                return 4095;            //スポットエアコンの場合
            }

            // Any other unit whose MSpec is not 4 stops here, so the 131/155 test below only
            // applies to MSpec 4 units; for example, code 131 with MSpec 3 gives 255, but with
            // MSpec 4 it gives 2048.
            if (unitAtr.MSpec != 4)
            {
                return 255;
            }
            if (unitAtr.AttributeCode == 131 || unitAtr.AttributeCode == 155)
            {
                return 2048;
            }
            return 1024;
        }


        /// <summary>
        /// 自己診断モードを実行する
        /// </summary>
        /// <param name="addr">メンテナンスモード対象アドレス</param>
        /// <param name="swValue">パソコン点検スイッチ設定値</param>
        /// <param name="dispModelList">自己診断ディスプレイ表示情報</param>
        /// <returns>成否(true:成功false:失敗)</returns>
        public bool SendMonitor(int addr, int swValue, out List<SelfCheckDispModel> dispModelList, out ManualCommandModel trxModel)
        {
            //送受信履歴の初期化
            trxModel = null;

            UnitAttribute telegramUnitAtr = null;
            // An address outside the table fails before anything is sent; both out parameters are
            // then null, since trxModel was cleared above.
            if ((addr >= 0) && (addr < _mtNetPack.UnitAttributeInfo.Length))
            {
                telegramUnitAtr = _mtNetPack.UnitAttributeInfo[addr];
            }
            else
            {
                dispModelList = null;
                return false;
            }

            string reqcmd = "";
            string reccmd = "";

            //SPOT or MSpec4の場合
            if ((telegramUnitAtr.AttributeCode == 17) ||
                (telegramUnitAtr.MSpec == 4))
            {
                //自己点検Mプロトコルコマンド作成
                reqcmd = MnetCommandsGenerator.SetSelfCheckM4(addr, swValue).RequestCommand;

                //自己点検Mプロトコルコマンド送信
                reccmd = _mtNetPack.MonManager.Polling(reqcmd, addr).ToUpper();


                //応答形式が違った場合は再送信する
                if (telegramUnitAtr.AttributeCode == 127
                    && telegramUnitAtr.TypeCode == 1
                    && (telegramUnitAtr.KisyuCode == 17 ||
                        telegramUnitAtr.KisyuCode == 86))
                {
                    //以下の機種コードの場合は再度コマンドを送信しない
                }
                else if (!MnetCommandsAnalyzer.SelfCheckM4SetRes(reccmd))
                {
                    // When SelfCheckM4SetRes rejects the first reply, the alternate request is
                    // sent once and its reply replaces the first without being checked. Units with
                    // attribute 127, type 1 and KisyuCode 17 or 86 never get this retry.
                    reqcmd = MnetCommandsGenerator.SetSelfCheckM4WhenResError(addr, swValue).RequestCommand;
                    reccmd = _mtNetPack.MonManager.Polling(reqcmd, addr).ToUpper();
                }
            }
            else
            {
                // Units that are neither code 17 nor MSpec 4 get the M3 request, sent once with no
                // reply check.
                reqcmd = MnetCommandsGenerator.SetSelfCheckM3(addr, swValue).RequestCommand;
                reccmd = _mtNetPack.MonManager.Polling(reqcmd, addr).ToUpper();
            }

            //送受信履歴の登録
            trxModel = new ManualCommandModel(addr, _mtNetPack.MonManager.SelfMnetAddress, reqcmd);
            // Only the last request/reply pair is recorded, so when the M4 retry runs, the first
            // attempt does not appear in the history.
            trxModel.RxCommands = new string[] { reccmd };

            // The display rows are built from whatever reply came back; for an in-range address
            // the method returns true regardless of the reply's content.
            dispModelList = CreateSelfCheckDisplayData(reccmd, addr);

            return true;
        }

        /// <summary>
        /// 自己診断のモニタ結果表示データ
        /// </summary>
        /// <param name="recCommand">モニタ受信データ</param>
        /// <returns>モニタ結果表示データ</returns>
        private List<SelfCheckDispModel> CreateSelfCheckDisplayData(string recCommand, int addr)
        {
            // Seven two-character fields (index 0 to 6) are cut from the reply; every layout below
            // reads from this array.
            string[] resDataList = new string[7];

            ////応答Mプロトコルから、データ部分を切り出し
            if (recCommand.StartsWith((string)CEN.tv.edt()))
            {
                // Replies starting with the tv.edt() text (the same prefix that marks M6 below)
                // have their fields at 1-based position 13; all others start at 11. For example,
                // field 3 of an M6 reply is Mid(reply, 19, 2). Mid returns a shorter or empty
                // string past the end, so a short reply yields empty fields rather than an error.
                for (int i = 0; i < resDataList.Length; i++)
                {
                    resDataList[i] = Strings.Mid(recCommand, 13 + (i * 2), 2);
                }
            }
            else
            {
                for (int i = 0; i < resDataList.Length; i++)
                {
                    resDataList[i] = Strings.Mid(recCommand, 11 + (i * 2), 2);
                }
            }

            List<SelfCheckDispModel> dispModelList = new List<SelfCheckDispModel>();

            //Byte1とByte2のヌル判定用
            bool byte1IsNull = ((resDataList[1] + resDataList[2]) == (string)CEN.tv.cvo());
            // A byte counts as null when its first two fields joined equal the tv.cvo() text:
            // fields 1+2 for byte 1 and fields 4+5 for byte 2. Fields 3 and 6 play no part in the
            // test.
            bool byte2IsNull = ((resDataList[4] + resDataList[5]) == (string)CEN.tv.cvo());

            bool isSelfCheckM5 = recCommand.StartsWith((string)CEN.tv.eds());
            bool isSelfCheckM6 = recCommand.StartsWith((string)CEN.tv.edt());

            //SPOT専用品番判定 RC-kit自己診断準拠
            if (resDataList[0] == (string)CEN.tv.cud()
                && (isSelfCheckM5 || isSelfCheckM6)
                && (!byte1IsNull || !byte2IsNull))
            {
                //プロトコルがM5,M6であり,byte1及びbyte2がnull以外の場合
                string convertedByteData1 = ConvertSelfCheckData(resDataList[1] + resDataList[2] + resDataList[3]);
                // Each byte value is built from three fields (1–3 or 4–6), which
                // ConvertSelfCheckData reads as sign, decimal places and four digits.
                string convertedByteData2 = ConvertSelfCheckData(resDataList[4] + resDataList[5] + resDataList[6]);
                // A null byte is still converted above, but its text is then blanked. Because this
                // branch requires at least one non-null byte, at least one of the two rows carries
                // a value, and both rows are always added.
                if (byte1IsNull)
                {
                    convertedByteData1 = string.Empty;
                }
                if (byte2IsNull)
                {
                    convertedByteData2 = string.Empty;
                }

                dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_ByteData1, convertedByteData1));
                dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_ByteData2, convertedByteData2));
            }
            else   //旧RC-kit自己診断準拠
            {
                // This layout applies to M5/M6 replies whose byte 1 is not null. Field 0 then
                // selects one of the layouts below, and a field 0 that matches none of them leaves
                // the list empty.
                if ((resDataList[1] + resDataList[2]) != (string)CEN.tv.cvo()
                    && (isSelfCheckM5 || isSelfCheckM6))
                {
                    string editType = resDataList[0];
                    // Two bit rows: field 1 for the lit row and field 2 for the flashing row, each
                    // written as eight characters in the order produced by ConvBin2Str.
                    if (editType == (string)CEN.tv.dae())
                    {
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitLit, ConvBin2Str(resDataList[1])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitFls, ConvBin2Str(resDataList[2])));
                    }
                    else if (editType == (string)CEN.tv.cud())
                    {
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_ByteData1, ConvertSelfCheckData(resDataList[1] + resDataList[2] + resDataList[3])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_ByteData2, ConvertSelfCheckData(resDataList[4] + resDataList[5] + resDataList[6])));
                    }
                    else if (editType == (string)CEN.tv.gqp())
                    {
                        // Four bit rows, upper and lower lit/flash pairs, taken from fields 1 to
                        // 4.
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitLitUp, ConvBin2Str(resDataList[1])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitFlsUp, ConvBin2Str(resDataList[2])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitLitLow, ConvBin2Str(resDataList[3])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitFlsLow, ConvBin2Str(resDataList[4])));
                    }
                    else if (editType == (string)CEN.tv.eex())
                    {
                        // Two bit rows from fields 1 and 2, plus one value packed in fields 3–5
                        // and formatted by ConvertSelfCheckDataEdit_8Byte.
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitLit, ConvBin2Str(resDataList[1])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitFls, ConvBin2Str(resDataList[2])));
                        dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_ByteData, ConvertSelfCheckDataEdit_8Byte(resDataList[3] + resDataList[4] + resDataList[5])));
                    }
                }
                else if (recCommand.StartsWith((string)CEN.tv.gqq()))
                {
                    // For a reply with the tv.gqq() prefix, only field 0 is used, shown both as a
                    // bit row and as a number.
                    dispModelList.Add(new SelfCheckDispModel(Properties.Resources.SelfCheck_BitLit, ConvBin2Str(resDataList[0])));
                    // The number row has an empty caption; its value comes from parsing field 0
                    // with Conversion.Val after prefixing the tv.cue() text.
                    dispModelList.Add(new SelfCheckDispModel("", ((int)Conversion.Val(CEN.tv.cue() + resDataList[0])).ToString()));
                }
                else
                {
                    // Fallback for any other reply: two caption-less rows, a not-complied message
                    // followed by the unit name and software version. The list stays empty if the
                    // address is out of range.
                    UnitAttribute telegramAttr = null;
                    if ((addr >= 0) && (addr < _mtNetPack.UnitAttributeInfo.Length))
                    {
                        telegramAttr = _mtNetPack.UnitAttributeInfo[addr];

                        string softVerStr = "";
                        // The version text is built only when SoftwareVersion parses to a non-zero
                        // number. For example, "0123" gives Val("01") = 1, so the result is "1" +
                        // tv.dfx() + "23", and the leading zero is dropped.
                        if (Conversion.Val(telegramAttr.SoftwareVersion) != 0)
                        {
                            softVerStr = Conversion.Val(Strings.Left(telegramAttr.SoftwareVersion, 2)) +
                                            (string)CEN.tv.dfx() +
                                            Strings.Mid(telegramAttr.SoftwareVersion, 3, 2);
                        }
                        dispModelList.Add(new SelfCheckDispModel("", Properties.Resources.SelfCheck_NotComplied));
                        // When the version is zero, the unit name is followed by the tv.cus() text
                        // and nothing else.
                        dispModelList.Add(new SelfCheckDispModel("", telegramAttr.AttributeName + CEN.tv.cus() + softVerStr));
                    }
                }
            }

            // The result is never null but can be empty.
            return dispModelList;
        }


        /// <summary>
        /// 二進数から8桁の二進数の文字列表現に変換する
        /// 表現の順序に関しては要注意です。
        /// 
        /// 例：二進数で1を入力すると10000000と表現されるようにしている
        /// </summary>
        /// <param name="val">二進数</param>
        /// <returns></returns>
        private string ConvBin2Str(string val)
        {
            // Parses val with Conversion.Val after prefixing the tv.cue() text, then writes the
            // number in base 2 and pads it to eight digits. Example: 6 gives "110", padded to
            // "00000110". PadLeft never shortens, so a value above 255 gives more than eight
            // characters.
            string ret = Convert.ToString((int)Conversion.Val(CEN.tv.cue() + val), 2); //2進数で表示
            ret = ret.PadLeft(8, '0');   //8桁に合わせる

            string retReverse = "";
            // The digits are reversed so that bit 0 comes first: "00000110" becomes "01100000",
            // and 1 becomes "10000000".
            for (int i = ret.Length - 1; i >= 0; i--)
            {
                retReverse += ret[i];
            }

            return retReverse;
        }





        /// <summary>
        /// 表示データ変換
        /// （自己点検データ表示）
        /// </summary>
        /// <param name="data">変換データ</param>
        /// <returns>変換データ</returns>
        private string ConvertSelfCheckData(string data)
        {
            // Expects six characters (three joined fields); shorter input is padded with leading
            // zeros. Character 0 equal to '1' means negative, character 1 is the number of decimal
            // places, and the last four characters are the magnitude.
            data = data.PadLeft(6, '0');

            //小数点、正負情報を取得する。
            bool isMinus;
            isMinus = data[0] == '1';
            int pointPos = (int)Conversion.Val(data[1]);
            double conv = Conversion.Val(Strings.Mid(data, 3, 4));
            conv *= isMinus ? -1 : 1;     //負数に対する処理
            // Worked example: "021234" gives +1234 × 10^-2, about 12.34; "100050" gives -50. The
            // result is a double, so its text follows double formatting and the current culture.
            conv *= Math.Pow(10, -pointPos);        //規定の小数点桁数の桁位置で取る

            return conv.ToString();
        }
        

        /// <summary>
        /// 8ビットタイプ2表示データ変換
        /// （自己点検データ表示）
        /// </summary>
        /// <param name="data">変換データ</param>
        /// <returns>変換データ</returns>
        private string ConvertSelfCheckDataEdit_8Byte(string data)
        {
            // Expects six characters: the first two give a flag byte, and the last four are
            // display positions, each one character.
            data = data.PadLeft(6, '0');

            //記号、小数点情報を取得する
            int minusPointPos = (int)Conversion.Val(CEN.tv.cue() + Strings.Left(data, 2));
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i <= 3; i++)
            {
                //記号ビットが立っている場合、記号を出力
                if ((minusPointPos & (1 << (7 - i))) != 0)
                {
                    // Mid is 1-based, so position i is character 3+i, the characters after the two
                    // flag characters.
                    string symbol = Strings.Mid(data, 3 + i, 1);
                    if (symbol == (string)CEN.tv.cvp())
                    {
                        sb.Append(CEN.tv.cus());
                    }
                    else if (symbol == (string)CEN.tv.cvs())
                    {
                        sb.Append(CEN.tv.cui());
                    }
                    else if (symbol == (string)CEN.tv.cvr())
                    {
                        sb.Append(CEN.tv.dfk());
                    }
                    else
                    {
                        // Any symbol character other than the three recognised ones is shown with
                        // the same text as tv.cvp().
                        sb.Append(CEN.tv.cus());
                    }
                }
                else
                {
                    //数値を出力
                    sb.Append(Conversion.Val(CEN.tv.cue() + Strings.Mid(data, 3 + i, 1)).ToString());
                }

                //小数点ビットが立っている場合は、小数点を出力する
                if ((minusPointPos & (1 << (3 - i))) != 0)
                {
                    // The point text is appended after the character of its position, so it sits
                    // between positions.
                    sb.Append(CEN.tv.dfx());
                }
            }

            // The result always has exactly four position outputs, with up to four point texts
            // between them.
            return sb.ToString();
        }
    }

    /// <summary>
    /// 自己診断画面用データ
    /// </summary>
    public class SelfCheckDispModel
    {
        /// <summary>
        /// Row caption, empty for the caption-less rows built by CreateSelfCheckDisplayData;
        /// LedDisp holds the formatted value.
        /// </summary>
        public string LedCaption;
        public string LedDisp;

        public SelfCheckDispModel(string caption, string disp)
        {
            LedCaption = caption;
            LedDisp = disp;
        }
    }

}
