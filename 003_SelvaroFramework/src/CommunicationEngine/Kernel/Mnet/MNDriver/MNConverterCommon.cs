using System.Text.RegularExpressions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// MN-ConverterのTCP制御用共通クラス
    /// </summary>
    public static class MNConverterCommon
    {
        #region Constants

        /// <summary>
        /// MCターミネータ
        /// </summary>
        internal static readonly string FrameTerminator = (string)TextResources.DecodeTextAt1214Length4();

        /// <summary>
        /// 開始フラグ
        /// </summary>
        internal static readonly string FrameStart = (string)TextResources.DecodeTextAt1214Length4();

        /// <summary>
        /// コンバータタグ
        /// </summary>
        internal static readonly string ConverterTag = (string)TextResources.DecodeTextAt1584Length8();

        /// <summary>
        /// コンバータバージョン
        /// </summary>
        internal static readonly string ConverterVersion = (string)TextResources.DecodeTextAt764Length4();

        /// <summary>
        /// コマンド種別の基準値(16進)
        /// </summary>
        private static readonly string FormatCommandHex = (string)TextResources.DecodeTextAt1210Length4();

        /// <summary>
        /// 区切り文字列
        /// </summary>
        private static readonly string SpaceString = (string)TextResources.DecodeTextAt1206Length4();

        #endregion

        /// <summary>
        /// 送信パケットの生成
        /// </summary>
        /// <param name="cmDirection">コマンドの方向</param>
        /// <param name="oriNetNo">データフォーマット説明書P22を参照</param>
        /// <param name="address">データフォーマット説明書P22を参照</param>
        /// <param name="tarnetCommand">送信コマンド</param>
        /// <returns>送信データ</returns>
        internal static string BuildFrame(CommDirection cmDirection, int oriNetNo, int address, string tarnetCommand)
        {
            // Frame layout in order: command type, origin net, destination address, separator,
            // payload length, payload, checksum, terminator. The checksum covers everything before
            // it, so it must be appended after the payload and before the terminator.
            System.Text.StringBuilder txCommand = new System.Text.StringBuilder();
            // The command type is the hex base value plus the direction enum value, formatted as
            // hex.
            txCommand.Append((int.Parse(FormatCommandHex, System.Globalization.NumberStyles.AllowHexSpecifier) + (int)cmDirection).ToString((string)TextResources.DecodeTextAt1738Length4()));
            txCommand.Append(oriNetNo.ToString((string)TextResources.DecodeTextAt1738Length4()));
            txCommand.Append(address.ToString((string)TextResources.DecodeTextAt1738Length4()));
            txCommand.Append(SpaceString);
            // The length is in bytes, and each byte takes two hex characters. For example, the
            // payload "6608" gives a length of 2. An odd-length payload rounds down.
            txCommand.Append((tarnetCommand.Length / 2).ToString((string)TextResources.DecodeTextAt1738Length4()));
            txCommand.Append(tarnetCommand);
            txCommand.Append(CalcMnetSumeCheck(txCommand.ToString()));
            txCommand.Append(FrameTerminator);
            return txCommand.ToString();
        }

        /// <summary>
        /// MNコンバータデータチェック
        /// </summary>
        /// <param name="rxCommand">受信データ(サムチェック付)</param>
        /// <returns>True(正常) False(異常)</returns>
        internal static bool VerifyChecksum(string rxCommand)
        {
            // The last two characters are the received checksum, and the rest is recomputed. Input
            // shorter than two characters throws from Substring.
            string rxSumeCheck = rxCommand.Substring(rxCommand.Length - 2, 2);
            string calcSumeCheck = CalcMnetSumeCheck(rxCommand.Substring(0, rxCommand.Length - 2));
            return rxSumeCheck == calcSumeCheck;
        }

        /// <summary>
        /// サムチェック算出
        /// 2桁ずつの16進値の合計をbit反転し、1を加算した値を計算します。
        /// </summary>
        /// <param name="txCommand">サムチェック対象のコマンド文字列</param>
        /// <returns>サムチェック文字列</returns>
        private static string CalcMnetSumeCheck(string txCommand)
        {
            MatchCollection m = Regex.Matches(txCommand, (string)TextResources.DecodeTextAt1666Length32());
            int total = 0;
            for (int i = 0; i < m.Count; i++)
            {
                // Every regex match is read as hex and added; only the low byte of the total
                // matters after masking.
                total += int.Parse(m[i].Value, System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            // This is the two's complement of the byte sum, kept to one byte. Because + binds
            // tighter than &, it evaluates as (~total + 1) & 255. Example: bytes 0x12 and 0x34 sum
            // to 70, -70 & 255 = 186, giving "BA".
            int ret = ~total + 1 & 255;
            return ret.ToString((string)TextResources.DecodeTextAt1738Length4());
        }
    }
}
