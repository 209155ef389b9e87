/*
 * Shows a message box for a message code and returns the user's button choice. The code's name
 * serves as the resource key for the message text, and its first letter chooses the caption
 * prefix, the buttons, the icon and whether the text is logged. Resource text comes from a
 * ResourceManager that is built on first use and then kept in a static field for every later call.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// メッセージフォームクラスです。
    /// </summary>
    public class MessageForm
    {
        #region 定数

        /// <summary>確認</summary>
        private const string CONFIRM = "C";

        /// <summary>エラー</summary>
        private const string ERROR = "E";

        /// <summary>警告</summary>
        private const string WARN = "W";

        /// <summary>情報</summary>
        private const string INFORMATION = "I";

        /// <summary>質問</summary>
        private const string QUESTION = "Q";

        #endregion 定数

        /// <summary>
        /// メッセージコード列挙型。
        /// メッセージリソース(Messages.resx)の名前(キー値)と同じです。
        /// </summary>
        public enum MessageCode
        {
            /// <summary>確認</summary>
            C101,

            /// <summary>確認</summary>
            C102,

            /// <summary>エラー</summary>
            E101,

            /// <summary>エラー</summary>
            E102,

            /// <summary>エラー</summary>
            E103,

            /// <summary>エラー</summary>
            E104,

            /// <summary>エラー</summary>
            E105,

            /// <summary>エラー</summary>
            E106,

            /// <summary>エラー</summary>
            E107,

            /// <summary>エラー</summary>
            E108,

            /// <summary>エラー</summary>
            E109,

            /// <summary>エラー</summary>
            E110,

            /// <summary>エラー</summary>
            E111,

            /// <summary>エラー</summary>
            E201,

            /// <summary>エラー</summary>
            E301,

            /// <summary>エラー</summary>
            E302,

            /// <summary>エラー</summary>
            E303,

            /// <summary>エラー</summary>
            E401,

            /// <summary>エラー</summary>
            E402,

            /// <summary>エラー</summary>
            E403,

            /// <summary>エラー</summary>
            E501,

            /// <summary>エラー</summary>
            E502,

            /// <summary>エラー</summary>
            E701,

            /// <summary>エラー</summary>
            E702,

            /// <summary>エラー</summary>
            E703,

            /// <summary>警告</summary>
            W101,

            /// <summary>情報</summary>
            I201,

            /// <summary>情報</summary>
            I401,

            /// <summary>情報</summary>
            I501,

            /// <summary>質問</summary>
            Q101,

            /// <summary>質問</summary>
            Q102,

            /// <summary>質問</summary>
            Q401,
        }

        #region プロパティ

        /// <summary>
        /// メッセージリソースにアクセスするResourceManager
        /// </summary>
        public static ResourceManager Resource
        {
            // Creates the manager on first read and returns the same instance afterwards. Its base
            // name is the full name of the MessageForm type, so lookups go to resources embedded
            // under that name in the type's assembly.
            get
            {
                if (_rm == null)
                {
                    _rm = new ResourceManager(typeof(MessageForm));
                }

                return _rm;
            }
        }

        /// <summary>メッセージリソースにアクセスするResourceManager</summary>
        private static ResourceManager _rm;

        #endregion プロパティ

        #region メソッド

        /// <summary>
        /// メッセージを表示
        /// </summary>
        /// <param name="code">メッセージリソース(Messages.resx)の名前(キー値)</param>
        /// <param name="args">
        /// メッセージに埋め込む値
        /// メッセージのパラメータ{0},{1}に値が入る
        /// </param>
        /// <returns>ダイアログの結果</returns>
        public static DialogResult Show(MessageCode code, params object[] args)
        {
            // メッセージコード取得
            string strCode = Enum.GetName(typeof(MessageCode), code);

            // 区分取得(1文字目)
            string division = strCode.Substring(0, 1);

            // 表示
            string msgCode = string.Format("{0}{1}", Resource.GetString(division), strCode);
            // The caption above joins the resource stored under the one-letter key with the full
            // code; for example, E101 gives the text stored under "E" followed by "E101". The
            // message text is a format string filled from args, so placeholders such as {0} and
            // {1} need matching args, or string.Format throws FormatException. A code with no
            // resource entry yields null, and string.Format then throws ArgumentNullException. The
            // code must be a defined member, since Enum.GetName returns null otherwise and
            // Substring would then throw.
            string msg = string.Format(Resource.GetString(strCode), args);
            // Confirmation and question codes get Yes/No; their callers go on only on Yes.
            MessageBoxButtons btn = division == CONFIRM || division == QUESTION ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.None;
            switch (division)
            {
                case ERROR:
                case WARN:
                    // エラー or 警告
                    // ログ記録
                    LogManager.Error(msg);
                    // Errors and warnings are logged through LogManager.Error with the formatted
                    // text before the box is shown, so a warning is also logged at error level.
                    icon = MessageBoxIcon.Hand;
                    break;

                // Information uses the Exclamation icon, question codes use Asterisk, and
                // confirmation codes use Question. Each case sets only the icon, because the
                // buttons were already chosen above.
                case INFORMATION:
                    // 通知
                    icon = MessageBoxIcon.Exclamation;
                    break;

                case QUESTION:
                    // 質問
                    icon = MessageBoxIcon.Asterisk;
                    break;

                case CONFIRM:
                    // 確認
                    icon = MessageBoxIcon.Question;
                    break;
            }

            // メッセージ表示
            return MessageBox.Show(msg, msgCode, btn, icon);
        }

        #endregion メソッド
    }
}
