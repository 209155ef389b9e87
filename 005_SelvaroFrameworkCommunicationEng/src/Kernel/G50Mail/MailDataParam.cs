/*
 * Holds the settings for the mail-based transport: the SMTP server, sender and recipient details
 * and subject for sending, and the POP server, credentials and polling interval for receiving.
 * Each value is a plain read/write property with no validation, so unset strings stay null and
 * IntervalSec stays 0 until a caller assigns them.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
	/// <summary>
	/// クライアント-サーバ間メール送受信プロトコルの
	/// 通信パラメータを保持するクラスです。
	/// </summary>
	public sealed class MailDataParam : XmlCommTypeParam
	{
		/// <summary>
		/// Every field starts at its default value (null or 0) and is read and written only through
		/// the matching property.
		/// </summary>
		private string _smtpServer;
        private string _fromName;
        private string _subject;
        private string _fromAddress;
        private string _toAddress;
        private string _popServer;
        private string _userName;
        private string _password;
        /// <summary>
        /// Interval between polls in seconds; the setter does not check it, so a value of 0 or
        /// below is stored as given.
        /// </summary>
        private int    _intervalSec;

        /// <summary>SMTPサーバー名</summary>
        public string SmtpServer
        {
            get { return _smtpServer; }
			set { _smtpServer = value; }
		}

        /// <summary>送信先ユーザ名</summary>
        public string FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }

        /// <summary>送信Ｅメールタイトル</summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>送信先Ｅメールアドレス</summary>
        public string FromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }

        /// <summary>受信Eメールのアドレス</summary>
        public string ToAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }

        /// <summary>メール受信サーバー名</summary>
        public string PopServer
        {
            get { return _popServer; }
            set { _popServer = value; }
        }

        /// <summary>認証ユーザー</summary>
        public string User
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>認証パスワード</summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>ポーリング間隔(秒)</summary>
        public int IntervalSec
        {
            get { return _intervalSec; }
            set { _intervalSec = value; }
        }
    }
}
