/*
 * Models one frame as five header bytes (PR, SA, DA, CC, BC), then BC bytes of command text parsed
 * by MnetCommand, then a trailing FCC checksum byte. Received frames are taken apart byte by byte.
 * Frames built for sending or as replies get BC and FCC computed from their command. ToString and
 * ToBytes give the hex text and raw bytes with a freshly computed checksum, and CalcFCC serves all
 * of them.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    [Serializable]
    public class MnetCommandFrame
    {
        /// <summary>
        /// フレーム内の各項目の位置
        /// </summary>
        public enum FrameIndex
        {
            PR,
            SA,
            DA,
            CC,
            BC,
            HD,
            CMD,
            OP
        }

        /// <summary>
        /// リクエスト発行時に自動で採番されるID
        /// </summary>
        public string RequestID { get; set; }

        /// <summary>
        /// Pr
        /// </summary>
        public int Pr { get; private set; }

        /// <summary>
        /// Sa
        /// </summary>
        public int Sa { get; private set; }

        /// <summary>
        /// Da
        /// </summary>
        public int Da { get; private set; }

        /// <summary>
        /// Cc
        /// </summary>
        public int Cc { get; private set; }

        /// <summary>
        /// Bc
        /// </summary>
        public int Bc { get; private set; }

        /// <summary>
        /// Command
        /// </summary>
        public MnetCommand Command { get; private set; }


        /// <summary>
        /// コマンド種別（送信 or 応答）
        /// </summary>
        public CommDirection Direction
        {
            get
            {
                // Only bit 0x02 decides, so a PR of 0xBE reads as Tx and 0xBD as Rx.
                return ((Pr & 0x02) == 0x02) ?
                        CommDirection.Tx : CommDirection.Rx;
            }
        }

        /// <summary>
        /// FCC値（計算値）
        /// </summary>
        public int Fcc { get; private set; }

        private MnetCommandFrame()
        { }

        /// <summary>
        /// コンストラクタ：受信用
        /// </summary>
        /// <param name="frame"></param>
        public MnetCommandFrame(string frame) : this(frame.To16Bytes())
        { }

        /// <summary>
        /// コンストラクタ：受信用
        /// </summary>
        /// <param name="frame"></param>
        public MnetCommandFrame(byte[] frame)
        {
            this.RequestID = "";
            // FrameIndex.CMD - 1 is 5, so a frame of five bytes or fewer leaves every field at
            // zero and Command null, and HasCommand then returns false.
            if (frame.Length <= (int)FrameIndex.CMD - 1)
            {
                return;
            }

            // PR～BCをビット値として取得
            this.Pr = frame[(int)FrameIndex.PR];
            this.Sa = frame[(int)FrameIndex.SA];
            this.Da = frame[(int)FrameIndex.DA];
            this.Cc = frame[(int)FrameIndex.CC];
            this.Bc = frame[(int)FrameIndex.BC];

            // コマンド長が電文長に対して0の場合は以降無し
            if (this.Bc <= 0)
            {
                return;
            }

            // コマンド部長がBC・FCC以外残っていた場合は正常
            byte[] commandData = new byte[this.Bc];
            Array.Copy(frame, (int)FrameIndex.HD, commandData, 0, this.Bc);
            // The bytes become uppercase hex without dashes, e.g. 0xBD 0x39 0x01 gives "BD3901",
            // the form MnetCommand's constructor splits into pairs.
            this.Command = new MnetCommand(BitConverter.ToString(commandData).Replace("-", string.Empty));

            // Fcc here is the received byte, not one computed from the data.
            this.Fcc = frame[(int)FrameIndex.BC + this.Bc + 1];
        }

        /// <summary>
        /// コンストラクタ：送信用
        /// </summary>
        /// <param name="direction">コマンド方向（PRを0xBD / 0xBEとして設定）</param>
        /// <param name="sa"></param>
        /// <param name="da"></param>
        /// <param name="command"></param>
        public MnetCommandFrame(CommDirection direction, int sa, int da, string command)
        {
            this.RequestID = "";

            // 送信データ⇔受信データのフラグもここで設定してしまう
            this.Pr = 0xbd + (int)direction; // 0xBD / 0xBE
            this.Sa = sa;
            this.Da = da;
            this.Cc = 0x3f;

            this.Command = new MnetCommand(command);
            // BC is two bytes for header and command plus one per operand, e.g. "BD3901FF" gives 2
            // + 2 = 4.
            this.Bc = this.Command.OP.OpCount + 2;
            var src = this.ToString();
            // ToString already ends in the checksum, so its last two characters are cut off before
            // CalcFCC runs on the rest.
            this.Fcc = CalcFCC(src.Substring(0, src.Length - 2));
        }

        /// <summary>
        /// Commandディクショナリをもっているか
        /// </summary>
        /// <returns></returns>
        public bool HasCommand()
        {
            return (this.Command != null && !string.IsNullOrEmpty(this.Command.HD) && !string.IsNullOrEmpty(this.Command.CM));
        }

        /// <summary>
        /// コマンドフレームを文字列として取得
        /// </summary>
        /// <returns></returns>
        public sealed override string ToString()
        {
            // Each header field is written as two uppercase hex digits, and the command text stops
            // at its first empty operand.
            string src = string.Format("{0:X02}{1:X02}{2:X02}{3:X02}{4:X02}{5}", new Object[] { Pr, Sa, Da, Cc, Bc, Command.ToCommand() });
            return src + CalcFCC(src).ToString("X2");
        }

        /// <summary>
        /// コマンドフレームを配列に展開
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            string src = ToString();
            var ba = new byte[src.Length / 2];
            var j = 0;
            for (var i = 0; i < src.Length; i += 2)
            {
                ba[j++] = Convert.ToByte(src.Substring(i, 2), 16);
            }

            return ba;
        }
        /// <summary>
        /// 応答に変換したオブジェクトを取得
        /// </summary>
        /// <param name="resCommand">応答コマンド</param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException">Member that mut not be null is null</exception>
        public MnetCommandFrame ToResponse(string resCommand)
        {
            // The copy is then turned around: PR becomes 0xBE, SA and DA swap, and BC and FCC are
            // recomputed for the new command; CC is not reset here.
            var res = BralefenCommon.DeepCopy(this);
            res.Command = new MnetCommand(resCommand);
            res.Pr = 0xbe;
            res.Sa = this.Da;
            res.Da = this.Sa;
            res.Bc = res.Command.OP.OpCount + 2;

            var src = res.ToString();
            res.Fcc = CalcFCC(src.Substring(0, src.Length - 2));
            return res;
        }

        /// <summary>
        /// CheckSum値（FCC）を求める
        /// </summary>
        /// <param name="src">プライオリティから最終フラグまでの文字列</param>
        /// <returns></returns>
        public static int CalcFCC(string src)
        {
            // Each run of two hex digits is one byte; the sum is negated in two's complement and
            // cut to one byte, so all bytes plus FCC add up to a multiple of 256, e.g. BD 01 02 3F
            // 04 sums to 259, giving 0xFD (253), and 259 + 253 = 512.
            var matches = Regex.Matches(src, @"[0-9a-fA-F]{2}");
            var castSum = 0;
            for (var i = 0; i < matches.Count; i++)
            {
                castSum += int.Parse(matches[i].Value, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return (~castSum + 1) & 0xff;
        }

        /// <summary>
        /// 複数応答コマンド(BD39,BD3C)か
        /// </summary>
        /// <returns></returns>
        public bool IsMultiResponse()
        {
            // Command must be set; its text up to the first empty operand is tested against each
            // pattern in MnetRegularExpression.MultiResponsesReq with case ignored, and any match
            // gives true.
            var cmd = this.Command.ToCommand();
            return MnetRegularExpression.MultiResponsesReq.Any<string>(pattern
                => System.Text.RegularExpressions.Regex.IsMatch(cmd, pattern, RegexOptions.IgnoreCase));
        }
    }
}
