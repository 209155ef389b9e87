/*
 * Parses hex command text into a two-character header, a two-character command code and
 * two-character operands, writes that text back, and judges whether a reply is acceptable. The
 * constructor fills HD, CM and the nested Operand. Operand's list keeps an empty entry at index 0,
 * so operands are numbered from 1. CheckResponse runs its checks in a fixed order and returns at
 * the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    [Serializable]
    public class MnetCommand
    {
        // Constants the BC drive operation builds and reads its frames with. The product's values
        // are not in the checkout; these follow their callers: cVal prefixes hex text for
        // Conversion.Val, cDoReqNum is both a two-digit number format and the marker sent after
        // the LEV number, cAll is every one of the 16 SVs in hex, the separated flags are binary
        // digits put in front of a bit string, and cElement (chosen) is the OP1 of a refused request.
        public const string cVal = "&H";
        public const string cDoReqNum = "00";
        public const string cFmt2 = "00";
        public const string cFmt4 = "0000";
        public const string cFmt2X = "{0:X2}";
        public const string cFmt4X = "{0:X4}";
        public const string cFlgOn = "01";
        public const string cFlgOff = "00";
        public const string cFlgSeparatedOn = "1";
        public const string cFlgSeparatedOff = "0";
        public const string cAll = "FFFF";
        public const string cElement = "FF";

        public string HD { get; private set; }
        public string CM { get; private set; }

        public Operand OP { get; private set; }

        /// <summary>
        /// オペランドクラス
        /// </summary>
        [Serializable]
        public class Operand
        {
            /// <summary>
            /// OPの文字数（0を含む）
            /// </summary>
            public int Count { get => this.OPData.Count; }

            /// <summary>
            /// OP文字数（0を含まない -> FCC計算に使用）
            /// </summary>
            public int OpCount { get => this.OPData.Count - 1; }

            /// <summary>
            /// Index 0 is an empty placeholder, so Count is one more than the number of operands;
            /// OpCount is the real count, which MnetCommandFrame uses to work out BC.
            /// </summary>
            private List<string> OPData { get; set; }

            public string this[int opNo]
            {
                // Index 0, negative numbers and numbers past the last operand read as an empty
                // string instead of throwing.
                get => (0 < opNo && opNo < this.OPData.Count) ? this.OPData[opNo] : string.Empty;
            }

            public Operand(List<string> data) => this.OPData = data;

            /// <summary>
            /// 特定オペランドの指定ビットを取得
            /// </summary>
            /// <param name="opNo"></param>
            /// <param name="bitNo"></param>
            /// <returns></returns>
            public int GetBit(int opNo, int bitNo)
            {
                // Numbers past the last operand give 0; otherwise the operand is read as hex and
                // shifted, since >> binds tighter than &, e.g. "A5" (10100101) with bitNo 2 gives
                // 1.
                if (opNo >= this.OPData.Count) return 0;
                return int.Parse(this.OPData[opNo], System.Globalization.NumberStyles.AllowHexSpecifier) >> bitNo & 0x1;
            }

            /// <summary>
            /// Joins the listed operands in order and reads them as one hex number, e.g. OP[1]="12"
            /// and OP[2]="34" give AsHex(1, 2) = 0x1234 = 4660; absent operands add nothing, and
            /// null comes back when the joined text is empty or does not parse.
            /// </summary>
            public int? AsHex(params int[] opNo)
            {
                if (int.TryParse(
                    string.Join("", opNo.Select(a => this[a]).ToArray()), System.Globalization.NumberStyles.AllowHexSpecifier, null, out int result))
                {
                    return result;
                }
                else
                {
                    return null;
                }
            }
        }

        public MnetCommand(string cmd)
        {
            // Null or empty input leaves HD, CM and OP null, which CheckResponse reports as no
            // answer.
            if (string.IsNullOrEmpty(cmd)) return;

            cmd = cmd.ToUpper();
            // Mid counts from 1, so HD is characters 1–2 and CM is 3–4; text shorter than three
            // characters leaves CM empty.
            this.HD = Microsoft.VisualBasic.Strings.Mid(cmd, 1, 2);
            this.CM = Microsoft.VisualBasic.Strings.Mid(cmd, 3, 2);
            var OPData = new List<string>();
            OPData.Add("");  // Operand[0]は無し
            // Operands are the two-character pairs after the first four characters, so "BD3901FF"
            // gives 8 / 2 - 2 = 2 operands, "01" and "FF"; an odd last character is dropped.
            int cmdOpLength = cmd.Length / 2 - 2;
            for (var i = 1; i <= cmdOpLength; i++)
            {
                OPData.Add(Microsoft.VisualBasic.Strings.Mid(cmd, (2 + i) * 2 - 1, 2));
            }
            this.OP = new Operand(OPData);
        }

        public override string ToString()
        {
            return ToCommand(false);
        }

        /// <summary>
        /// HD、CMDより以降のコマンド文字列を取得
        /// </summary>
        /// <param name="chkBlankOp">空白OPの前で終了するかどうか</param>
        /// <returns></returns>
        public string ToCommand(bool chkBlankOp = true)
        {
            var opRes = new StringBuilder();
            for (var i = 1; i <= this.OP.Count; i++)
            {
                // With chkBlankOp true the text ends at the first empty operand; each operand is
                // left-padded with '0' and cut to two characters.
                if (chkBlankOp == true && string.IsNullOrEmpty(this.OP[i])) break;
                opRes.Append(this.OP[i].PadLeft(2, '0').Substring(0, 2));
            }
            return this.HD.PadLeft(2, '0') + this.CM.PadLeft(2, '0') + opRes.ToString();
        }

        /// <summary>
        /// コマンドの応答が規定通りか判定する
        /// ※解析辞書内に応答電文の解析に必要なアイテムがない場合はOKを返す
        ///   例：CE41についてはビットデータを調べる必要がないため解析アイテムには何も入っていない）
        /// </summary>
        /// <param name="exRes">期待する応答コマンドの開始文字列</param>
        /// <param name="checkOp1">OP1の応答データを判定するか</param>
        /// <returns></returns>
        public MnetCommandAnalyzerResult CheckResponse(string exRes, bool checkOp1 = true)
        {
            // The detail is thrown away; the other overload reports why a reply failed.
            MnetCommandAnalyzerResultDetail detail;
            return CheckResponse(exRes, out detail, checkOp1);
        }

        public MnetCommandAnalyzerResult CheckResponse(string exRes, out MnetCommandAnalyzerResultDetail detail, bool checkOp1 = true)
        {
            detail = MnetCommandAnalyzerResultDetail.Unknown;

            // 応答データなしか
            if (string.IsNullOrEmpty(this.CM) || string.IsNullOrEmpty(this.HD))
            {
                detail = MnetCommandAnalyzerResultDetail.NoAnswer_NoResponse;
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            // A reply with a header and command but no operand also counts as no answer.
            if (this.OP == null || this.OP.OpCount <= 0)
            {
                detail = MnetCommandAnalyzerResultDetail.NoAnswer_NoResponse;
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // 期待したコマンドリプライと異なるか
            if (!string.IsNullOrEmpty(exRes))
            {
                // The whole ToString text is compared with case ignored, so exRes may stop after
                // the command code or reach into the operands.
                if (!this.ToString().StartsWith(exRes, StringComparison.OrdinalIgnoreCase))
                {
                    detail = MnetCommandAnalyzerResultDetail.NoAnswer_Unexpected;
                    return MnetCommandAnalyzerResult.NG_NoAnswer;
                }
            }

            // With checkOp1 false, passing the earlier checks is enough.
            if (!checkOp1) return MnetCommandAnalyzerResult.OK;

            // Only two OP[1] codes from MWMnetCommand fail; any other value is OK, with detail
            // left Unknown.
            switch (this.OP[1])
            {
                case Common.MWMnetCommand.DATA_NO_RESPONSE:
                    detail = MnetCommandAnalyzerResultDetail.BadAnswer_Unparsable;
                    return MnetCommandAnalyzerResult.NG_BadAnswer;
                case Common.MWMnetCommand.DATA_NOT_SUPPORTED:
                    detail = MnetCommandAnalyzerResultDetail.BadAnswer_Unavailable;
                    return MnetCommandAnalyzerResult.NG_BadAnswer;
            }
            return MnetCommandAnalyzerResult.OK;
        }
    }
}
