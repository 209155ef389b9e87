/*
 * A single-connection SMTP listener that collects mail text on a background thread and reports it
 * through events. Start binds a TCP socket, by default on port 25 of any address, and launches
 * MailExecutor. MailExecutor waits for one client, answers commands by their first four characters
 * and checks the MAIL sender against configList. It buffers body text until the end-of-mail
 * pattern matches, then raises OnMailReceive. Disconnects and errors arm a 100 ms timer that posts
 * Stop then Start through the AsyncOperation captured in the constructor, which also carries log
 * output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Timers;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// Carries one timestamped log line to OnLogOutput subscribers; the parameterless constructor
    /// gives an empty message.
    /// </summary>
    class LogOutputEventArgs : EventArgs
    {
        public string LogMessage;

        public LogOutputEventArgs() : this("") { }

        public LogOutputEventArgs(string message)
        {
            this.LogMessage = message;
        }
    }

    /// <summary>
    /// Carries the buffered text of one received mail to OnMailReceive subscribers.
    /// </summary>
    class MailReceiveEventArgs : EventArgs
    {
        public string MailData;

        public MailReceiveEventArgs() : this("") { }

        public MailReceiveEventArgs(string message)
        {
            this.MailData = message;
        }
    }


    /// <summary>
    ///     SMTP通信予測用サーバークラス
    /// </summary>
    class SMTPServer : IDisposable
    {
        /// <summary>
        ///     ログ表示用のイベント
        /// </summary>
        public event EventHandler<LogOutputEventArgs> OnLogOutput;

        /// <summary>
        ///     受信データ取得用のイベント
        /// </summary>
        public event EventHandler<MailReceiveEventArgs> OnMailReceive;

        /// <summary>
        ///     リスナーソケット
        /// </summary>
        private Socket _listener = null;

        /// <summary>
        ///     通信用ソケットハンドル
        /// </summary>
        private Socket _handler = null;

        /// <summary>
        ///     IPエンドポイント
        /// </summary>
        private System.Net.IPEndPoint _iPEndPoint = null;

        /// <summary>
        /// AcceptCallback sets _acceptDone and Stop sets _stop; MailExecutor waits for whichever is
        /// signalled first.
        /// </summary>
        private ManualResetEvent _acceptDone;
        private ManualResetEvent _stop;

        /// <summary>
        /// Incoming bytes are converted from _encodingEnvironment to _encodingTelegram before
        /// decoding, and replies are encoded with _encodingEnvironment. Each encoding is built in
        /// the constructor from a code page name in FrameworkInfo.
        /// </summary>
        private Encoding _encodingTelegram;
        private Encoding _encodingMailLog;
        private Encoding _encodingEnvironment;

        /// <summary>
        ///     メール監視のスレッド
        /// </summary>
        private Thread _thread = null;


        /// <summary>
        ///     スレッド外とのデータ交換用オブジェクト
        /// </summary>
        private AsyncOperation _asyncOperation;


        /// <summary>
        ///     スレッド外からの停止用
        /// </summary>
        private bool _threadStop;

        /// <summary>
        ///     タイマー
        /// </summary>
        private System.Timers.Timer _timer;

        /// <summary>
        /// Set by HELO and cleared when a mail body ends or a sender is rejected; unrecognised
        /// input is buffered as mail content only while it is true.
        /// </summary>
        private bool _isMailReceive;

        /// <summary>
        /// Set only after bind and listen succeed, and cleared by Stop; Dispose checks it to decide
        /// whether Stop is needed.
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        ///     有効とするメールアドレスの一覧
        /// </summary>
        private List<string> configList;

        //インスタンスの開放フラグ
        private bool disposed = false;

        /// <summary>
        /// メールサーバー起動中かを取り出します。
        /// </summary>
        public bool IsStart
        {
            get { return _isStart; }
        }

        public SMTPServer()
        {
            _encodingTelegram = Encoding.GetEncoding(FrameworkInfo.CharCodeTelegram);
            _encodingMailLog = Encoding.GetEncoding(FrameworkInfo.CharCodeMailLog);
            _encodingEnvironment = Encoding.GetEncoding(FrameworkInfo.CharCodeEnvironment);
            // The 100 ms timer is enabled only by ReStart, and its handler disables it again, so
            // it fires once per restart request.
            _timer = new System.Timers.Timer(100);
            _timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            configList = new List<string>();
            _isStart = false;
            // Captures the current synchronization context so that log output and restarts, posted
            // from the worker or timer threads, run there.
            _asyncOperation = AsyncOperationManager.CreateOperation(this);
        }

        /// <summary>
        /// 接受するメールアドレスを追加します。
        /// </summary>
        /// <param name="mailAddress"></param>
        public void AddEnabledMailAddress(string mailAddress)
        {
            // Duplicates are ignored, so each address is stored at most once; List.IndexOf
            // compares strings exactly, case included.
            if (configList.IndexOf(mailAddress) != -1) return;

            configList.Add(mailAddress);
        }

        /// <summary>
        ///     接受するメールアドレスを削除します。
        /// </summary>
        /// <param name="mailAddress"></param>
        public void DeleteEnabledMailAddress(string mailAddress)
        {
            if (configList.IndexOf(mailAddress) != -1)
            {
                configList.Remove(mailAddress);
            }
        }

        /// <summary>
        /// 受入れメールアドレスの情報をクリアします。
        /// </summary>
        public void ClearEnabledMailAddress()
        {
            configList.Clear();
        }


        /// <summary>
        ///     リスナー待受けを開始します。
        /// </summary>
        public void Start()
        {
            // Any failure, such as the port already being in use, is logged and closes the new
            // listener; _isStart stays false and no thread is started.
            try
            {
                //ソケットの作成
                this._listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                //バインド
                if (this._iPEndPoint == null)
                    this._iPEndPoint = new IPEndPoint(IPAddress.Any, 25);
                // The endpoint is built once and reused by every restart, so each Start binds the
                // same address and port; the backlog of one matches the one client handled per
                // Start cycle.
                this._listener.Bind(this._iPEndPoint);

                //接続待機開始
                _listener.Listen(1);

                // The cast to object picks the PrintLog overload that raises OnLogOutput at once
                // on the calling thread.
                PrintLog((object)FrameworkInfo.MailWaitStart);

                _isStart = true;

                _threadStop = false;
                // A background thread does not keep the process alive. _threadStop is reset first,
                // so a flag left by an earlier Stop cannot end the new loop at once.
                this._thread = new Thread(this.MailExecutor);
                this._thread.IsBackground = true;
                this._thread.Start();

                PrintLog((object)FrameworkInfo.MailRecieveStart);

            }
            catch (Exception ex)
            {
                PrintLog((object)(FrameworkInfo.MailStartError + ex.Message));
                if (this._listener != null)
                    this._listener.Close();           
            }
        }

        /// <summary>
        ///     リスナー待受けを終了します。
        /// </summary>
        public void Stop()
        {
            // Set the flag, signal _stop to release the accept wait, close the client socket to
            // unblock Receive, then Join so the worker has exited before the sockets are cleared.
            if (this._thread != null)
            {
                this._threadStop = true;
                //スレッドに停止シグナルを送る
                this._stop.Set();
                //受信待ちを解除するためクライアントソケットを閉じる
                if (this._handler != null)
                {
                    this._handler.Close();
                    this._handler = null;
                }
                //スレッド終了待ち
                this._thread.Join();
            }

            //リスナーソケットが開いていたら閉じる。
            if (this._listener != null && this._listener.Connected)
            {
                this._listener.Close();
                this._listener = null;
            }

            //クライアントソケットが開いていたら閉じる。
            if (this._handler != null && this._handler.Connected)
            {
                this._handler.Close();
                this._handler = null;
            }
            // Cleared even when no listener or thread was ever created.
            _isStart = false;

            PrintLog((object)FrameworkInfo.MailWaitStop);
        }

        /// <summary>
        ///     電文メールアドレスが正しいかをチェックします。
        /// </summary>
        /// <param name="senderMail"></param>
        /// <returns></returns>
        private bool CheckEnableMessageMailAddress(string senderMail)
        {
            //設定されているメールアドレスが存在する場合は true を返す。
            if (configList.IndexOf(senderMail) != -1) return true;

            // Only an exact, case-sensitive entry in configList passes; an empty list rejects
            // every sender.
            return false;
        }

        /// <summary>
        ///     メールメッセージ待受けを開始します。
        /// </summary>
        private void MailExecutor()
        {
            // Handles one client per Start call: wait for a connection or a stop signal, close the
            // listener, greet the client, then loop over received chunks. Disconnects and
            // unexpected errors arm a restart; a stop request does not.
            PrintLog(FrameworkInfo.ClientWait);

            // Fresh unsignalled events for this cycle, so a signal left from an earlier cycle
            // cannot end this wait early.
            _acceptDone = new ManualResetEvent(false);
            _stop = new ManualResetEvent(false);
            try
            {
                // The listener is passed as the async state so that AcceptCallback can call
                // EndAccept on it.
                this._listener.BeginAccept(new AsyncCallback(this.AcceptCallback), this._listener);
                ManualResetEvent[] events = { _acceptDone, _stop };
                // いずれかのイベントのシグナル受信まで処理中断
                WaitHandle.WaitAny(events);
            }
            finally
            {
                //ソケットを閉じる
                this._listener.Close();
            }

            //クライアントが接続しなかった場合
            if (this._handler == null)
            {
                // Reached when the wait ended without an accepted client, for example after Stop;
                // the method returns without arming a restart.
                PrintLog(FrameworkInfo.M001);
                return;
            }

            //クライアントに最初にレスポンスを送る。
            string WELCOME = FrameworkInfo.M002 + "\r\n";

            // The greeting is sent before any input is read, because an SMTP server speaks first.
            this.SendToClient(WELCOME);
            PrintLog(FrameworkInfo.M005 + WELCOME);

            //受信データバッファ
            byte[] buf = new byte[1024];

            //受信データ取得用
            StringBuilder _mailBuffer = null;


            // Each Receive returns whatever bytes have arrived, up to 1024, and each chunk is
            // matched on its own as a command or a body fragment.
            do
            {
                try
                {
                    //受信
                    int iRecvSize = this._handler.Receive(buf);

                    //受信してなかったら終了
                    if (iRecvSize == 0)
                    {
                        // Receive returns 0 once the client has closed its side; a restart is
                        // armed and the loop exits.
                        PrintLog(FrameworkInfo.M010);
                        //再接続開始
                        this.ReStart();
                        break;
                    }
                    else
                    {
                        //受信データを切り出す。
                        byte[] buf2 = new byte[iRecvSize];
                        // Only the bytes just received are copied, so leftover data from an
                        // earlier, longer read is never decoded.
                        System.Array.Copy(buf, 0, buf2, 0, iRecvSize);


                        //文字正しい文字コードに変換を行う。
                        //文字コード変換対応
                        byte[] buf3 = System.Text.Encoding.Convert(_encodingEnvironment, _encodingTelegram, buf2);
                        string message = _encodingTelegram.GetString(buf3);

                        PrintLog(FrameworkInfo.M007 + message);

                        //ヘッダを取り出し、大文字に変換。
                        string recv_header = "";
                        // Commands are recognised by their first four characters in upper case.
                        // "mail FROM:<x>" yields "MAIL", and a short input such as "quit" is
                        // upper-cased whole, giving "QUIT".
                        if (message.Length > 4)
                            recv_header = (message + FrameworkInfo.Blank).Substring(0, 4).ToUpper();
                        else
                            recv_header = message.ToUpper();

                        switch (recv_header)
                        {

                            case FrameworkInfo.HELO:
                            case "HELO":    //HELOコマンドは要件とされてはいないが、一文字ずつ送信するテスト用クライアントで必要なため対応

                                string recv_HELO = FrameworkInfo.M009 + "\r\n";
                                this.SendToClient(recv_HELO);
                                PrintLog(FrameworkInfo.M005 + recv_HELO);

                                // A new StringBuilder here drops any partly buffered body, so
                                // every HELO starts a new mail.
                                this._isMailReceive = true;
                                PrintLog(FrameworkInfo.M008);
                                _mailBuffer = new StringBuilder();

                                break;
                            // Sends the same reply as HELO but neither sets _isMailReceive nor
                            // creates the mail buffer.
                            case FrameworkInfo.EHLO:
                                //EHLO
                                string recv_EHLO = FrameworkInfo.M009 + "\r\n";
                                this.SendToClient(recv_EHLO);
                                PrintLog(FrameworkInfo.M005 + recv_EHLO);
                                break;
                            case FrameworkInfo.MAIL:

                                //クライアントからのデータから電文メールの送信元メールアドレスを取得する
                                string MailFrom = "";                              
                                // The sender comes from the FrameworkInfo.GroupMailName group. A
                                // pattern that does not match counts as a rejected sender.
                                Match mof = Regex.Match(message, FrameworkInfo.RegularMailFrom, RegexOptions.IgnoreCase);
                                if (mof.Success)
                                {
                                    //電文メールアドレスの送信元取得
                                    MailFrom = mof.Groups[FrameworkInfo.GroupMailName].Value;
                                }

                                //送信元メールアドレスが正しいかをチェックする。
                                if (mof.Success && CheckEnableMessageMailAddress(MailFrom))
                                {
                                    string recv_MAIL = FrameworkInfo.M009 + "\r\n";
                                    this.SendToClient(recv_MAIL);
                                    PrintLog(FrameworkInfo.M005 + recv_MAIL);
                                }
                                else
                                {
                                    //クライアント側に送信
                                    string recv_MAIL = FrameworkInfo.M011 + "\r\n";
                                    this.SendToClient(recv_MAIL);
                                    PrintLog(FrameworkInfo.M005 + recv_MAIL);
                                    PrintLog(FrameworkInfo.M013);

                                    // A rejected sender ends mail collection and arms a restart.
                                    // The loop keeps reading until the Stop run by the timer
                                    // closes the client socket.
                                    _isMailReceive = false;
                                    PrintLog(FrameworkInfo.M014);


                                    //再接続開始
                                    this.ReStart();
                                }
                                break;
                            case FrameworkInfo.RCPT:
                                string recv_RCPT = FrameworkInfo.M009 + "\r\n";
                                this.SendToClient(recv_RCPT);
                                PrintLog(FrameworkInfo.M005 + recv_RCPT);

                                break;
                            // Only sends the reply; body collection depends on _isMailReceive,
                            // which HELO sets, not on DATA.
                            case FrameworkInfo.DATA:
                                string recv_DATA = FrameworkInfo.M012 + "\r\n";
                                this.SendToClient(recv_DATA);
                                PrintLog(FrameworkInfo.M005 + recv_DATA);
                                break;

                            case FrameworkInfo.RSET:
                                string recv_RSET = FrameworkInfo.M009 + "\r\n";
                                this.SendToClient(recv_RSET);
                                PrintLog(FrameworkInfo.M005 + recv_RSET);

                                break;
                            // Sends the reply but keeps the socket open; the session ends when the
                            // client disconnects and Receive returns 0.
                            case FrameworkInfo.QUIT:
                                string recv_QUIT = FrameworkInfo.M003 + "\r\n";
                                this.SendToClient(recv_QUIT);
                                PrintLog(FrameworkInfo.M005 + recv_QUIT);


                                break;
                            case FrameworkInfo.ExtraCommand:
                                string recv_Extra = FrameworkInfo.M004 + "\r\n";
                                this.SendToClient(recv_Extra);
                                PrintLog(FrameworkInfo.M005 + recv_Extra);
                                break;

                            default:
                                // Any chunk that is not a recognised command counts as mail
                                // content, but only while _isMailReceive is set; otherwise it is
                                // ignored.
                                if (this._isMailReceive)
                                {
                                    _mailBuffer.Append(message);

                                    //Subject抜けを回避するためにピリオドが来るで受けをする。
                                    Match rgxEndMail = Regex.Match(message, FrameworkInfo.MailContentEand, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                                    // The end pattern is tested against the current chunk only,
                                    // with Multiline so its anchors apply to each line; the whole
                                    // buffer, this chunk included, is then delivered.
                                    if (rgxEndMail.Success)
                                    {
                                        if (OnMailReceive != null)
                                        {
                                            PrintLog(FrameworkInfo.M015 + _mailBuffer.ToString());
                                            // OnMailReceive runs synchronously on the worker
                                            // thread, while log output is posted through
                                            // _asyncOperation.
                                            OnMailReceive(this, new MailReceiveEventArgs(_mailBuffer.ToString()));
                                        }

                                        message = "";

                                        //クライアント側に送信
                                        string recvOK = FrameworkInfo.M009 + "\r\n";
                                        this.SendToClient(recvOK);
                                        PrintLog(FrameworkInfo.M005 + recvOK);
                                        PrintLog(FrameworkInfo.M013);
                                        // The same connection can start another mail only through
                                        // a new HELO.
                                        _isMailReceive = false;
                                    }
                                }
                                break;
                        }
                        message = "";
                    }
                }
                catch (Exception ex)
                {
                    //スレッド外へ処理を投げる。
                    PrintLog(FrameworkInfo.M016 + ex.Message);
                    //停止要求でなければ再接続開始
                    if (!this._threadStop)
                        this.ReStart();
                    // An explicit Stop closes the socket and makes Receive throw; that error ends
                    // the loop without a restart, while any other error arms one.
                    break;
                }
            } while (!this._threadStop);
        }

        /// <summary>
        ///     非同期でクライアントの接続を受け付けます。
        /// </summary>
        /// <param name="o"></param>
        private void AcceptCallback(IAsyncResult o)
        {
            // After a stop request EndAccept is skipped, but _acceptDone is set either way so
            // MailExecutor wakes up.
            if (!this._threadStop)
            {
                Socket so = (Socket)o.AsyncState;
                // Kept in the shared _handler field, which MailExecutor reads after its wait and
                // Stop closes.
                this._handler = so.EndAccept(o);

                PrintLog(FrameworkInfo.ClineArrival);

            }
            //非同期接受仕切りシグナルを返す。
            _acceptDone.Set();
        }

        /// <summary>
        ///     予測システム向けにメッセージを送付する
        /// </summary>
        /// <param name="data"></param>
        private void SendToClient(string data)
        {
            // Replies use _encodingEnvironment, the encoding that incoming bytes are taken to
            // arrive in.
            byte[] send_data = _encodingEnvironment.GetBytes(data);
            this._handler.Send(send_data);
        }

        /// <summary>
        ///     再接続を開始
        /// </summary>
        private void ReStart()
        {
            // Only enables the timer, so Stop and Start run from timer_Elapsed and not on the
            // worker thread; otherwise Stop's Join would wait on the thread that called it.
            _timer.Enabled = true;
        }

        /// <summary>
        ///     再接続用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, EventArgs e)
        {
            // Disabled first so the timer fires once per ReStart. Stop then Start are posted to
            // the captured context instead of running on the timer thread.
            _timer.Enabled = false;
            _asyncOperation.Post(new SendOrPostCallback((o) =>
            {
                Stop();
                Start();
            }), null);
        }

        /// <summary>
        ///     文字列（String型）の出力
        /// </summary>
        /// <param name="tObject"></param>
        private void PrintLog(Object tObject)
        {
            // The SendOrPostCallback target: it prefixes the current time in
            // FrameworkInfo.LogDateFormat, giving "time : message", then raises OnLogOutput.
            string printStr = (String)tObject;
            printStr = string.Format("{0} : {1}", DateTime.Now.ToString(FrameworkInfo.LogDateFormat), printStr);
            if (OnLogOutput != null)
            {
                OnLogOutput(this, new LogOutputEventArgs(printStr));
            }
        }
        /// <summary>
        /// スレッドの生成順を保つための出力
        /// </summary>
        /// <param name="printStr"></param>
        private void PrintLog(string printStr)
        {
            // String arguments resolve to this overload, which posts the message to the captured
            // context instead of raising OnLogOutput on the worker thread.
            _asyncOperation.Post(new SendOrPostCallback(PrintLog), printStr);
        }
        #region 破棄処理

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
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;

            if (disposing)
            {
                //メールの受信がまだ実施されている場合は終了処理を実施する。
                if (this._isStart)
                {
                    // Stop is called only while the server is running, and only on the Dispose
                    // path; the finalizer path does nothing.
                    Stop();
                }
            }
        }
        ~SMTPServer()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
