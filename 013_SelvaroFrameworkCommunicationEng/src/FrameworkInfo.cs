namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// SMTPServer の定数 (コマンド語、応答、ログ文言、文字コード、受け入れる送信元)。
    /// switch のラベルに使うため const です。元の値はチェックアウトに無く、SMTP (RFC 5321) に沿って書き直したものです。
    /// </summary>
    static class FrameworkInfo
    {
        // 受け入れる送信元 (コントローラのメールアドレス)。元の値は無いため空: 利用側が AddEnabledMailAddress で登録します。
        public const string MailAddress1 = "";
        public const string MailAddress2 = "";

        // 文字コード
        public const string CharCodeTelegram = "utf-8";
        public const string CharCodeMailLog = "utf-8";
        public const string CharCodeEnvironment = "utf-8";

        // コマンド語 (受信行の先頭 4 文字を大文字にしたもの)。"HELO" は SMTPServer が別のラベルで受けるので、
        // メール受信を始める挨拶はここでは拡張挨拶の EHLO、EHLO ラベルは受信を始めない NOOP にあたります。
        public const string HELO = "EHLO";
        public const string EHLO = "NOOP";
        public const string MAIL = "MAIL";
        public const string RCPT = "RCPT";
        public const string DATA = "DATA";
        public const string RSET = "RSET";
        public const string QUIT = "QUIT";
        public const string ExtraCommand = "VRFY";

        public const string Blank = " ";
        /// <summary>
        /// Captures the text between angle brackets into the group named by GroupMailName: "MAIL
        /// FROM: &lt;abc&gt;" gives "abc", and \s* also accepts no space after the colon.
        /// </summary>
        public const string RegularMailFrom = @"MAIL FROM:\s*<(?<mail>[^>]*)>";
        /// <summary>
        /// Must equal the group name inside RegularMailFrom.
        /// </summary>
        public const string GroupMailName = "mail";
        /// <summary>
        /// Matches a line holding only a dot, with or without a trailing CR. In SMTP this ends the
        /// DATA input.
        /// </summary>
        public const string MailContentEand = @"^\.\r?$";
        /// <summary>
        /// In .NET formats, '/' is the culture's date separator. HH is the 24-hour clock, so 2:05
        /// pm shows as 14:05:00.
        /// </summary>
        public const string LogDateFormat = "yyyy/MM/dd HH:mm:ss";

        // 応答
        public const string M002 = "220 SMTP service ready";
        public const string M003 = "221 Service closing transmission channel";
        public const string M004 = "252 Cannot VRFY user";
        public const string M009 = "250 OK";
        public const string M011 = "550 Sender not accepted";
        public const string M012 = "354 Start mail input; end with <CRLF>.<CRLF>";

        // ログ文言
        public const string MailWaitStart = "Mail wait start";
        public const string MailRecieveStart = "Mail receive start";
        public const string MailStartError = "Mail start error: ";
        public const string MailWaitStop = "Mail wait stop";
        public const string ClientWait = "Waiting for client";
        public const string ClineArrival = "Client connected";
        public const string M001 = "No client connected";
        public const string M005 = "Send: ";
        public const string M007 = "Receive: ";
        public const string M008 = "Mail session start";
        public const string M010 = "Client disconnected";
        public const string M013 = "Mail session end";
        public const string M014 = "Sender rejected";
        public const string M015 = "Mail received: ";
        public const string M016 = "Error: ";
    }
}
