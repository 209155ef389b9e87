/*
 * Turns each mail accepted by an SMTPServer into an MnetResponceArrived event that carries the
 * mail text. The constructor creates the server, subscribes to its receive event and registers two
 * accepted sender addresses taken from FrameworkInfo. Start and Stop forward to the server.
 * Dispose stops and disposes the server only while it is running.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    public class MnetSMTPMail : IMnetMail, IDisposable
    {
        //インスタンスの開放フラグ
        private bool disposed = false;
        private SMTPServer _serverG50;


        public event EventHandler<MnetResponseArrivedEventArgs> MnetResponceArrived;

        public MnetSMTPMail()
        {
            _serverG50 = new SMTPServer();
            _serverG50.OnMailReceive += new EventHandler<MailReceiveEventArgs>(responseMonitor_OnMailReceive);
            //メールアドレスの登録
            _serverG50.AddEnabledMailAddress(FrameworkInfo.MailAddress1);
            _serverG50.AddEnabledMailAddress(FrameworkInfo.MailAddress2);
        }

        /// <summary>
        ///     メール受信待機スタート
        /// </summary>
        public void Start()
        {
            _serverG50.Start();
        }

        /// <summary>
        ///     メール受信待機ストップ
        /// </summary>
        public void Stop()
        {
            _serverG50.Stop();
        }

        private void responseMonitor_OnMailReceive(object sender, MailReceiveEventArgs e)
        {
            // With no subscriber the received mail text is dropped.
            if (MnetResponceArrived != null)
            {
                MnetResponseArrivedEventArgs eventArgsMnet = new MnetResponseArrivedEventArgs(e.MailData);
                MnetResponceArrived(this, eventArgsMnet);
            }
        }
        #region "破棄処理"
        /// <summary>
        /// このインスタンスに使用されているすべてのリソースを解放する
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// このインスタンスに使用されているすべてのリソースを解放する
        /// </summary>
        /// <param name="disposing">マネージリソース解放ならTrue、アンマネージリソース解放ならFalse</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns a second Dispose call into a no-op.
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;

            // The finalizer passes false, so that path never touches the managed server object.
            if (disposing)
            {
                //メールサーバーが起動中の場合は停止しておく
                if (this._serverG50.IsStart)
                {
                    _serverG50.Stop();
                    _serverG50.Dispose();
                }
            }
        }
        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~MnetSMTPMail()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
