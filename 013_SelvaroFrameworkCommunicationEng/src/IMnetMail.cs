using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// M-NET の応答メールを受け取る受信口 (SMTP 待受けの MnetSMTPMail、POP 受信の Pop)。
    /// </summary>
    public interface IMnetMail : IDisposable
    {
        /// <summary>
        /// MNET 応答電文受信を通知します。
        /// </summary>
        event EventHandler<MnetResponseArrivedEventArgs> MnetResponceArrived;

        /// <summary>
        /// 受信を開始します。
        /// </summary>
        void Start();

        /// <summary>
        /// 受信を停止します。
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// 受信した応答メール (ヘッダと本文) または受信エラーを渡します。
    /// </summary>
    public class MnetResponseArrivedEventArgs : EventArgs
    {
        private readonly string mailHeader = string.Empty;
        private readonly string mailBody = string.Empty;
        private readonly Exception error;

        /// <summary>
        /// 受信したメール全体 (ヘッダ、空行、本文) から作ります。
        /// </summary>
        public MnetResponseArrivedEventArgs(string mail)
        {
            int idx = mail.IndexOf("\r\n\r\n");
            if (idx == -1)
            {
                mailBody = mail;
            }
            else
            {
                mailHeader = mail.Substring(0, idx);
                mailBody = mail.Substring(idx + 4);
            }
        }

        /// <summary>
        /// 受信エラーから作ります。
        /// </summary>
        public MnetResponseArrivedEventArgs(Exception error)
        {
            this.error = error;
        }

        public string MailHeader
        {
            get { return mailHeader; }
        }

        public string MailBody
        {
            get { return mailBody; }
        }

        public Exception Error
        {
            get { return error; }
        }
    }
}
