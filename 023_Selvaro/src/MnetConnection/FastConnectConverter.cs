using System;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace MnetConnection
{
    /// <summary>
    /// 高速接続型のMNConvertクラス。初期化時にカレンダーを設定する。
    /// MNConvert class for fast connection. Sets the calendar at initialization.
    /// </summary>
    internal class FastConnectConverter : MnetConverterDriver
    {
        /// <summary>
        /// カレンダー設定コマンドの書式 Format of the calendar setting command
        /// </summary>
        private readonly string calendarCommandFormat_;

        /// <summary>
        /// カレンダー設定応答の正規表現 Regular expression of the calendar setting reply
        /// </summary>
        private readonly string calendarResponsePattern_;

        /// <summary>
        /// コンストラクタ constructor
        /// </summary>
        /// <param name="mnConnect">接続方式 Connection type</param>
        /// <param name="comPortNo">comポート番号 com port number</param>
        /// <param name="FastConnect">高速接続 Fast connection</param>
        public FastConnectConverter(MNConverterConnect mnConnect, int comPortNo, bool FastConnect)
            : base(mnConnect, comPortNo, FastConnect)
        {
            calendarCommandFormat_ = (string)ResourceStrings.DecodeText3394Len52();
            calendarResponsePattern_ = (string)ResourceStrings.DecodeText6596Len220();
        }

        /// <summary>
        /// MNetのプロトコル通信ロジック内の共通IOの初期化
        /// カレンダー設定を実行する
        /// Initialization of common IO in MNet protocol communication logic
        /// Performs the calendar setting
        /// </summary>
        /// <remarks>オーバーロード元である抽象クラスのメソッドを拡張</remarks>
        /// <param name="mnMode">通信方式　Communication method</param>
        /// <param name="mnModel">通信機器の型番　Model number of communication device</param>
        /// <returns>成功時true (true on success)</returns>
        protected override bool oneTimeInitMNConverter(MNModeType mnMode, MNModel mnModel)
        {
            // Initialisation succeeds only for the FT_MNConvert model. For any other model it
            // returns false without sending anything.
            if (mnModel != MNModel.FT_MNConvert)
            {
                return false;
            }

            // The converter clock is set to the PC's current local time, and a failed set fails
            // the initialisation.
            if (!SetCalender(DateTime.Now))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// カレンダーを設定して、応答の日時を確認する
        /// Set the calendar and check the date and time of the reply
        /// </summary>
        /// <param name="dateTime">設定日時 Date and time to set</param>
        /// <returns>成功時true (true on success)</returns>
        private bool SetCalender(DateTime dateTime)
        {
            string response;
            // The DateTime is format argument 0, so the format string's placeholders decide which
            // fields are sent.
            string command = string.Format(calendarCommandFormat_, dateTime);

            if (!SendAndWaitResponse(command, out response, 3000, 3))
            {
                return false;
            }

            // The match ignores case. Its named groups are rebuilt into one string so they can be
            // compared with the time that was sent.
            Match match = Regex.Match(response, calendarResponsePattern_, RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return false;
            }

            string responseTime = string.Format((string)ResourceStrings.DecodeText4374Len36(),
                match.Groups[(string)ResourceStrings.DecodeText5790Len8()].Value,
                match.Groups[(string)ResourceStrings.DecodeText6638Len10()].Value,
                match.Groups[(string)ResourceStrings.DecodeText5324Len6()].Value,
                match.Groups[(string)ResourceStrings.DecodeText3492Len8()].Value,
                match.Groups[(string)ResourceStrings.DecodeText4884Len12()].Value,
                match.Groups[(string)ResourceStrings.DecodeText2754Len12()].Value);

            // Success requires an exact string match with the sent time in the same layout. If the
            // converter reports any compared field differently, the result is false.
            return responseTime == dateTime.ToString((string)ResourceStrings.DecodeText3086Len28());
        }
    }

}
