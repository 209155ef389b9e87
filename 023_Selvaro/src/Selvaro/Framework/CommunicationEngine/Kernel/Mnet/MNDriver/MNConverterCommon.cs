/*
 * Builds the text frames sent to the Mnet converter and checks the checksum of received ones. Both
 * builders go through BuildFrameCore, which writes header, self address, target address, frame
 * type, payload length in bytes and the command. It then appends a checksum over everything before
 * it and the terminator. Virtual commands use a different frame type and skip the broadcast bit;
 * they also return the frame their reply is matched against.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MnetConnection;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// IMNConverterインターフェースを継承するクラスの共通処理を提供するクラス
    /// </summary>
    public static class MNConverterCommon
    {
        #region フィールド
        /// <summary>
        /// Both terminators read the same resource entry, so they hold equal strings.
        /// </summary>
        internal static readonly string FrameTerminator = (string)ResourceStrings.DecodeText6268Len4();
        internal static readonly string SecondaryTerminator = (string)ResourceStrings.DecodeText6268Len4();
        internal static readonly string AckPrefix = (string)ResourceStrings.DecodeText48Len8();
        internal static readonly string ResponsePrefix = (string)ResourceStrings.DecodeText512Len4();
        private static readonly string RequestHeaderBase = (string)ResourceStrings.DecodeText206Len4();
        private static readonly string NormalFrameType = (string)ResourceStrings.DecodeText7326Len4();
        private static readonly string VirtualFrameType = (string)ResourceStrings.DecodeText8Len4();
        #endregion
        #region 公開メソッド
        /// <summary>Mnet制御モジュールへ送信する文字列に変換する。</summary>
        /// <param name="direction">ヘッダ内容区分( 0:依頼、1:返答 ）</param>
        /// <param name="selfAddress">ＣＤ初期化時の自局アドレス</param>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="command">送信コマンド文字列</param>
        /// <returns>生成した送信文字列</returns>
        internal static string BuildFrame(CommDirection direction, int selfAddress, int txAddress, string command)
        {
            string ms = "";
            return BuildFrameCore(direction, selfAddress, txAddress, command, false, false, ref ms);
        }

        /// <summary>Mnet制御モジュールへ送信する文字列に変換する。</summary>
        /// <param name="direction">ヘッダ内容区分( 0:依頼、1:返答 ）</param>
        /// <param name="selfAddress">ＣＤ初期化時の自局アドレス</param>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="command">送信コマンド文字列</param>
        /// <param name="isVirtualCommand">自局分の内容を代行応答するコマンドかどうか</param>
        /// <param name="isBroadcast">同報送信かどうか</param>
        /// <param name="virtualFrame">代行応答時の応答待ちフレーム</param>
        /// <returns>生成した送信文字列</returns>
        internal static string BuildFrameDetailed(CommDirection direction, int selfAddress, int txAddress, string command, bool isVirtualCommand, bool isBroadcast, ref string virtualFrame)
        {
            return BuildFrameCore(direction, selfAddress, txAddress, command, isVirtualCommand, isBroadcast, ref virtualFrame);
        }
        #endregion
        #region 非公開メソッド
        private static string BuildFrameCore(CommDirection direction, int selfAddress, int txAddress, string command, bool isVirtualCommand, bool isBroadcast, ref string virtualFrame)
        {
            var sb = new StringBuilder();

            if (!isVirtualCommand)
            {
                // Header value: the resource base parsed as hex plus the direction value.
                int i2 = int.Parse(RequestHeaderBase, NumberStyles.AllowHexSpecifier) + (int)direction;

                // Broadcasts add bit 6 (64) to the header value.
                i2 |= isBroadcast ? 64 : 0;

                sb.Append(i2.ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(selfAddress.ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(txAddress.ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(NormalFrameType);
                // Payload length counts bytes as two hex characters each, so a 6-character command
                // gives 3; an odd length is rounded down by integer division.
                sb.Append((command.Length / 2).ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(command);
                // The checksum covers every character appended so far, so it comes after the
                // command and before the terminator.
                sb.Append(CalculateChecksum(sb.ToString()));
                sb.Append(FrameTerminator);

                // Normal frames have no separate wait frame; the empty string makes Transmit keep
                // the expected prefix it derived from the command.
                virtualFrame = "";
            }
            else
            {
                // 自局分の内容を代行応答する場合
                sb.Append((int.Parse(RequestHeaderBase, NumberStyles.AllowHexSpecifier) + (int)direction).ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(selfAddress.ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(txAddress.ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(VirtualFrameType);
                sb.Append((command.Length / 2).ToString((string)ResourceStrings.DecodeText2686Len4()));
                sb.Append(command);
                sb.Append(CalculateChecksum(sb.ToString()));
                sb.Append(FrameTerminator);
                // The wait frame is built from command characters 2 to 5, so the command needs at
                // least 6 characters or Substring throws.
                virtualFrame = string.Format((string)ResourceStrings.DecodeText4374Len12(), command.Substring(2, 2), command.Substring(4, 2));

            }

            return sb.ToString();
        }

        /// <summary>受信データのチェックサムを確認する。</summary>
        /// <param name="frame">受信コマンド文字列</param>
        /// <returns>確認の結果（true：正常終了　／　false：エラー終了）</returns>
        internal static bool ValidateChecksum(string frame)
        {
            // The last two characters are the received checksum, and it is recomputed over the
            // rest; a frame shorter than two characters makes Substring throw.
            string e = frame.Substring(frame.Length - 2, 2);
            string b = CalculateChecksum(frame.Substring(0, frame.Length - 2));
            return e == b;
        }
        /// <summary>EEチェックサムを作成する</summary>
        /// <param name="text">入力文字列</param>
        private static string CalculateChecksum(string text)
        {
            // Each match of the resource pattern is parsed as hex and added to the sum.
            MatchCollection matchCollection = Regex.Matches(text, (string)ResourceStrings.DecodeText8052Len32());
            int num = 0;
            for (int i = 0; i < matchCollection.Count; i++)
            {
                num += int.Parse(matchCollection[i].Value, NumberStyles.AllowHexSpecifier);
            }
            // Two's complement of the sum, kept to the low byte, so the sum plus the checksum is a
            // multiple of 256. Example: matches summing to 419 give 256 - (419 mod 256) = 93
            // (0x5D).
            int num2 = ~num + 1 & 255;
            return num2.ToString((string)ResourceStrings.DecodeText2686Len4());
        }
        #endregion
    }
}
