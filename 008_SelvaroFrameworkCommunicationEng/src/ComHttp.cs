/*
 * Sends XML documents to a gateway web service over HTTP or HTTPS and reports each reply through a
 * receive-completed event. SendXmlString builds a per-request CommHttpStatus and hands it to a
 * BackgroundWorker. The worker creates an HttpWebRequest, starts the asynchronous chain
 * OnGetRequestStream, OnCompletedWrite and OnGetResponse, and blocks on a ManualResetEvent that
 * those callbacks set when an attempt ends. After a failure the worker rebuilds the request and
 * retries until the retry budget is spent. The completion handler then raises RecvCompleted with
 * the reply text and, if the last attempt failed, the error. Host, port, SSL mode and the
 * authentication flag live in instance fields that together produce the request URI, and
 * XmlHttpFactory configures one ComHttp and hands out that same instance as both sender and
 * receiver.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;

using System.Security.Permissions;
using Selvaro.Framework.CommunicationEngine;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using System.Net.Security;

namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Xml
{
    /// <summary>
    /// One object serves as both sender and receiver, because the receive event is raised from the
    /// completion of a send started through SendXmlString.
    /// </summary>
    sealed class ComHttp : IXmlSend, IXmlRecv, IDisposable
    {
        /// <summary>
        /// Service path for ordinary sends, appended by the HostIPAddress setter to scheme, host
        /// and port when isAuthSend is false.
        /// </summary>
        private static readonly string commConnectAPPath = "Api/AgentCommService.svc";
        /// <summary>
        /// Path used instead when isAuthSend is true, for the bodiless GET that asks for a token
        /// with Basic credentials.
        /// </summary>
        private static readonly string commConnectAPPathToken = "Api/AgentCommService.svc/Token";
        /// <summary>
        /// This is the upper bound accepted by RetryCount and also the starting retry budget. A
        /// budget of 3 allows the first attempt plus three resends, so at most four requests are
        /// made.
        /// </summary>
        private static readonly int DefaultRetryCount = 3;

        // apiKey
        private static readonly string COMMON_USERNAME = "YOUR_API_USERNAME";
        /// <summary>
        /// These two values are joined with a colon into the Basic Authorization header, which
        /// worker_DoWork adds only to authentication requests.
        /// </summary>
        private static readonly string COMMON_PASSWORD = "YOUR_API_PASSWORD";

        private string HostIPAddressString;
        private int hostPortNo;
        /// <summary>
        /// Full request address. The HostIPAddress setter rebuilds it, and worker_DoWork reads it
        /// on every attempt, so it must be current before SendXmlString starts the worker.
        /// </summary>
        private string HttpURI;
        private int retryCount;
        private bool enableSsl;
        /// <summary>
        /// Each SendXmlString call sets this flag, and the worker and callback threads read it
        /// later. It chooses GET or POST, Basic or Bearer header, the URI path and the retry
        /// budget, so overlapping sends share whichever value was written last.
        /// </summary>
        private bool isAuthSend;
        private EventHandler<XmlSendCompletedEventArgs> sendCompleted;
        private EventHandler<XmlRecvCompletedEventArgs> recvCompleted;

        /// <summary>
        /// Per-request state passed as the async state through every callback. resetEvent links the
        /// callbacks back to the waiting worker, and a non-empty errorStr or a non-null
        /// innerException is what marks an attempt as failed.
        /// </summary>
        private class CommHttpStatus
        {
            public ManualResetEvent resetEvent;
            public HttpWebRequest request;
            public Stream stream;
            public string sendString;
            public string recvString;
            public int retryCount;
            public string tokenString = "";
            public string errorStr;
            public Exception innerException;

            /// <summary>
            /// Resets per-attempt state, closing the request stream if one was opened. sendString,
            /// retryCount and tokenString are kept, so a retry resends the same body with the same
            /// token and the remaining budget.
            /// </summary>
            public void Clear()
            {
                if (this.stream != null)
                {
                    this.stream.Close();
                    this.stream = null;
                }

                this.resetEvent = null;
                this.request = null;
                this.recvString = string.Empty;
                this.errorStr = string.Empty;
                this.innerException = null;
            }
        }

        private int defaultPortNo;

        /// <summary>
        /// ctor
        /// </summary>
        public ComHttp()
        {
            this.defaultPortNo = 80;

            this.HostIPAddressString = "localhost";
            this.hostPortNo = this.DefaultPort;
            // Built directly rather than through the HostIPAddress setter, but it matches what
            // that setter produces with SSL off and isAuthSend false.
            this.HttpURI = "http://" + this.HostIPAddressString + ":" + this.hostPortNo.ToString() + "/" + commConnectAPPath;
            this.retryCount = DefaultRetryCount;
            this.enableSsl = false;
            this.isAuthSend = false;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ComHttp()
        {
        }

        /// <summary>
        /// "<see cref="XmlSendCompletedEventArgs"/>" 送信完了イベント用デリゲート
        /// </summary>
        public event EventHandler<XmlSendCompletedEventArgs> SendCompleted
        {
            // Lock-free subscribe: the handler is combined into a new delegate and published with
            // CompareExchange. The loop repeats if another thread replaced the field in between,
            // so concurrent adds are not lost.
            add
            {
                EventHandler<XmlSendCompletedEventArgs> preHandler;
                EventHandler<XmlSendCompletedEventArgs> handler = this.sendCompleted;
                do
                {
                    preHandler = handler;
                    EventHandler<XmlSendCompletedEventArgs> newHandler = (EventHandler<XmlSendCompletedEventArgs>)Delegate.Combine(preHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<XmlSendCompletedEventArgs>>(ref this.sendCompleted, newHandler, preHandler);
                }
                while (handler != preHandler);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that
            // was never added leaves the list unchanged.
            remove
            {
                EventHandler<XmlSendCompletedEventArgs> preHandler;
                EventHandler<XmlSendCompletedEventArgs> handler = this.sendCompleted;
                do
                {
                    preHandler = handler;
                    EventHandler<XmlSendCompletedEventArgs> newHandler = (EventHandler<XmlSendCompletedEventArgs>)Delegate.Remove(preHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<XmlSendCompletedEventArgs>>(ref this.sendCompleted, newHandler, preHandler);
                }
                while (handler != preHandler);
            }
        }

        /// <summary>
        /// "<see cref="XmlRecvCompletedEventArgs"/>" 受信完了イベント用デリゲート
        /// </summary>
        public event EventHandler<XmlRecvCompletedEventArgs> RecvCompleted
        {
            // Same compare-and-swap pattern as the SendCompleted accessors, applied to the field
            // the completion handler in SendXmlString invokes.
            add
            {
                EventHandler<XmlRecvCompletedEventArgs> preHandler;
                EventHandler<XmlRecvCompletedEventArgs> handler = this.recvCompleted;
                do
                {
                    preHandler = handler;
                    EventHandler<XmlRecvCompletedEventArgs> newHandler = (EventHandler<XmlRecvCompletedEventArgs>)Delegate.Combine(preHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<XmlRecvCompletedEventArgs>>(ref this.recvCompleted, newHandler, preHandler);
                }
                while (handler != preHandler);
            }
            remove
            {
                EventHandler<XmlRecvCompletedEventArgs> preHandler;
                EventHandler<XmlRecvCompletedEventArgs> handler = this.recvCompleted;
                do
                {
                    preHandler = handler;
                    EventHandler<XmlRecvCompletedEventArgs> newHandler = (EventHandler<XmlRecvCompletedEventArgs>)Delegate.Remove(preHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler<XmlRecvCompletedEventArgs>>(ref this.recvCompleted, newHandler, preHandler);
                }
                while (handler != preHandler);
            }
        }

        /// <summary>
        /// 送受信操作を開始します
        /// </summary>
        public void Start()
        {
            return;
        }

        /// <summary>
        /// 送受信操作を開始します
        /// </summary>
        /// <param name="param">パラメータ</param>
        public void Start(object param)
        {
            return;
        }

        /// <summary>
        /// 送受信操作を停止します
        /// </summary>
        public void Stop()
        {
            return;
        }

        /// <summary>
        /// オブジェクトによって使われている非管理リソースを解放し、オプションとしてマネージ リソースも解放します
        /// </summary>
        public void Dispose()
        {
            return;
        }

        /// <summary>
        /// 指定した文字列をテキストメッセージとしてゲートウェイサーバに送信する
        /// </summary>
        /// <param name="sendDoc">送信文書</param>
        /// <param name="identifier">識別子</param>
        /// <param name="param">ユーザ定義オブジェクト</param>
        /// <returns>送信処理起動の成功可否</returns>
        public bool SendXmlString(string sendDoc, string identifier, object param, bool isAuthSend, string sendToken)
        {
            // Returns true once the worker is started, not when the reply arrives; the outcome
            // comes later through RecvCompleted. False means setup threw, for example a null
            // sendToken failing at the Equals call, and in that case no event is raised.
            bool ret = true;
            CommHttpStatus status = null;
            XmlRecvCompletedEventArgs evtArgs = null;

            try
            {
                // Assigned before EnableSsl so that the URI rebuild triggered inside the EnableSsl
                // setter already picks the token path for authentication requests.
                this.isAuthSend = isAuthSend;

                this.EnableSsl = isAuthSend || !sendToken.Equals("");

                if (this.isAuthSend)
                { // 認証要求
                    // An authentication request is a GET without a body, so any given document is
                    // dropped and the ContentLength set in worker_DoWork becomes 0.
                    sendDoc = "";
                }
                // BackgroundWorker生成
                BackgroundWorker worker = new BackgroundWorker();
                // httpステータス保持クラス生成
                status = new CommHttpStatus();
                status.sendString = sendDoc;
                // Authentication requests get a budget of 0: the first failure compares 0 <= 0 in
                // worker_DoWork and ends the loop without a resend.
                status.retryCount = (!this.isAuthSend) ? this.retryCount : 0;
                status.errorStr = string.Empty;
                status.innerException = null;
                status.tokenString = sendToken;

                // 処理記載
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                // 受信完了の処理記載
                worker.RunWorkerCompleted += (s, evt) =>
                {
                    // Runs after worker_DoWork returns, with evt.Result holding recvString. The
                    // closure captures status, so its error fields still show how the last attempt
                    // ended.
                    Console.WriteLine("----- Connect_RunWorkerCompleted : ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);

                    // A non-empty errorStr means the retry loop stopped on a failure. The reply
                    // text is still passed on; for an HTTP error status it can be the error body
                    // read in OnGetResponse.
                    if (status.errorStr != string.Empty)
                    {
                        // error
                        evtArgs = new XmlRecvCompletedEventArgs(identifier, new G50CommunicationException(status.errorStr, status.innerException));
                        evtArgs.Data = (string)evt.Result;
                        evtArgs.State = param;
                    }
                    else
                    {
                        evtArgs = new XmlRecvCompletedEventArgs(identifier);
                        evtArgs.Data = (string)evt.Result;
                        evtArgs.State = param;
                    }

                    // コールバック
                    if (this.recvCompleted != null)
                    {
                        this.recvCompleted(this, evtArgs);
                    }

                    // Runs only after the subscribers return, so they read the reply through
                    // evtArgs before the shared status is reset.
                    status.Clear();
                };

                Console.WriteLine("----- Connect_Start: ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);

                // リクエスト開始
                worker.RunWorkerAsync(status);
            }
            catch (Exception exp)
            {
                Console.WriteLine("#### Connect----- Exception");
                Console.WriteLine("#### Connect"); 
                Console.WriteLine(exp.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Drives the retry loop on the worker thread. Each pass builds a fresh request and event,
        /// starts the async chain, and waits until a callback or a catch below sets the event. The
        /// loop ends on success, on a failure with no budget left, or when no event was created.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommHttpStatus status = null;
            HttpWebRequest request = null;
            ManualResetEvent re = null;
            while (true)
            {
                try
                {
                    Console.WriteLine("* --- Send_DoWork: * ");
                    Console.WriteLine("* --- Send_DoWork:ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);

                    // A new unsignaled event for each attempt. The callbacks reach it through
                    // status.resetEvent, which is assigned before the async call starts.
                    re = new ManualResetEvent(false);
                    status = (CommHttpStatus)e.Argument;
                    // リクエスト読み出し
                    request = (HttpWebRequest)WebRequest.Create(this.HttpURI);
                    // Turns off the Expect: 100-continue handshake for this host, so the POST body
                    // is sent without first waiting for an interim response.
                    ServicePointManager.FindServicePoint(new Uri(this.HttpURI)).Expect100Continue = false; 
                    if (!this.isAuthSend)
                    {
                        request.Method = "POST";
                        request.ContentType = "text/xml;charset=utf-8";
                    }
                    else 
                    {
                        request.Method = "GET";
                        request.ContentType = "";
                    }
                    // Body length in UTF-8 bytes, matching the bytes written in
                    // OnGetRequestStream. It can exceed the character count, for example "é"
                    // counts as 2, and it is 0 for the authentication GET.
                    request.ContentLength = Encoding.UTF8.GetByteCount(status.sendString);
                    // リクエスト経由ホストから外す
                    request.Proxy = null;
                    if (this.isAuthSend)
                    {
                        // Basic credentials are the ISO-8859-1 bytes of user:password encoded in
                        // Base64; for example, a:b becomes YTpi.
                        String authstr = COMMON_USERNAME + ":" + COMMON_PASSWORD;
                        string encoded = System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(authstr));
                        request.Headers.Add("Authorization", "Basic " + encoded);
                    }
                    if (!this.isAuthSend)
                    {
                        // When the token is non-empty the POST carries a Bearer header; with an
                        // empty token it goes out without any Authorization header.
                        if (!status.tokenString.Equals(""))
                        {
                            request.Headers.Add("Authorization", "Bearer " + status.tokenString);
                        }
                    }
                    // Stored before the async call so the callbacks, which receive only status,
                    // can reach both the request and this attempt's event.
                    status.request = request;
                    status.resetEvent = re;

                    // 非同期処理（Request）開始
                    if (!this.isAuthSend)
                    {
                        // A POST first obtains the request stream so it can write the body. The
                        // GET has no body, so the other branch goes straight to the response.
                        request.BeginGetRequestStream(new AsyncCallback(OnGetRequestStream), status);
                    }
                    else
                    {
                        request.BeginGetResponse(new AsyncCallback(OnGetResponse), status);
                    }
                }
                catch (WebException webexp)
                {
                    Console.WriteLine(webexp.Message);
                    if (webexp.Status == WebExceptionStatus.ProtocolError)
                    {
                        Console.WriteLine(((HttpWebResponse)webexp.Response).StatusCode);
                        Console.WriteLine(((HttpWebResponse)webexp.Response).StatusDescription);
                    }
                    Console.WriteLine(webexp.GetType().ToString());
                    // A synchronous failure while building or starting the request records the
                    // error and sets the event here. The wait below then returns at once and the
                    // retry rule applies as for a callback failure.
                    if (status != null && re != null)
                    {
                        status.innerException = webexp;
                        status.errorStr = webexp.Message;
                        re.Set();
                    }
                }
                catch (Exception exp)
                {
                    Console.WriteLine("#### Connect----- Exception");
                    Console.WriteLine(exp.Message);
                    Console.WriteLine(exp.GetType().ToString());
                    if (status != null && re != null)
                    {
                        status.innerException = exp;
                        status.errorStr = exp.Message;
                        re.Set();
                    }
                }
                finally
                {
                    Console.WriteLine("* --- Send_DoWork: * ");
                }

                //　完了通知を送るまで待機
                if (re != null && re.WaitOne())
                {   // リセットイベントのシグナル（非シグナル状態：再送 / シグナル状態：受信完了）によって処理分岐
                    // Success requires both error fields to be clear. OnGetResponse fills
                    // recvString before it sets the event, so the text is ready here.
                    if (status.errorStr == string.Empty && status.innerException == null)
                    {    // リトライなしの受信完了
                        e.Result = status.recvString;
                        break;
                    }
                    else                                            // エラーが発生
                    {   // リトライ回数を超えているかの判定
                        // Post-decrement: the old budget is compared, then reduced. With budget 3,
                        // failures seen at 3, 2 and 1 lead to resends, and the failure seen at 0
                        // stops the loop.
                        if (status.retryCount-- <= 0)
                        {   // リトライ回数を超えているため、エラーで終了
                            break;
                        }
                        else
                        {   // リトライ回数を超えていないため、再送
                            // ステータス初期化
                            Console.WriteLine("* リトライ *");
                            // Closes the previous request stream and drops the old request and
                            // event before the next pass creates new ones.
                            status.Clear();
                            // エラー情報を初期化
                            status.errorStr = string.Empty;
                            status.innerException = null;
                        }
                    }
                }
                else
                {   // waitOneで失敗
                    // Reached only when no event was created. e.Result is not set in that case, so
                    // the completion handler receives null as Data.
                    return;
                }
            }

            // エラー又は従来通りの受信完了
            e.Result = status.recvString;
        }

        /// <summary>
        /// 非同期メソッドが完了したときの処理（Request）
        /// </summary>
        /// <param name="result"></param>
        private void OnGetRequestStream(IAsyncResult result)
        {
            // First callback of a POST: it ends the stream request, encodes the body as UTF-8 and
            // starts an async write, handing status on to OnCompletedWrite. The stream is kept in
            // status so that OnCompletedWrite can end the write and Clear can close it.
            CommHttpStatus status = null;
            Stream requestStream;
            byte[] requestBytes;

            try
            {
                Console.WriteLine("---> About OnGetRequestStream");
                Console.WriteLine("---> OnGetRequestStream:ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);
                // ステータス取り出し
                status = (CommHttpStatus)result.AsyncState;

                // ストリーム読み出し
                requestStream = status.request.EndGetRequestStream(result);
                // リクエストメッセージエンコード
                requestBytes = Encoding.UTF8.GetBytes(status.sendString);
                // ストリームポインタ保持
                status.stream = requestStream;
                // 非同期処理（Send）開始
                requestStream.BeginWrite(requestBytes, 0, requestBytes.Length, new AsyncCallback(OnCompletedWrite), status);
            }
            catch (WebException webexp)
            {
                if (webexp.Status == WebExceptionStatus.ProtocolError)
                {
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusCode);
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusDescription);
                }
                Console.WriteLine(webexp.Message);
                Console.WriteLine(webexp.GetType().ToString());
                // エラー通知
                status.innerException = webexp;
                status.errorStr = webexp.Message;
            }
            catch (IOException ioexp)
            {
                SocketException cause = ioexp.InnerException as SocketException;
                if (cause != null)
                {
                    Console.WriteLine("AAA --- about  SocketErrorCode:{0}", cause.SocketErrorCode);
                }
                Console.WriteLine(ioexp.Message);
                Console.WriteLine(ioexp.GetType().ToString());

                // エラー通知
                status.innerException = ioexp;
                status.errorStr = ioexp.Message;
            }
            catch (Exception exp)
            {
                Console.WriteLine("#### Connect----- Exception");
                Console.WriteLine(exp.Message);
                Console.WriteLine(exp.GetType().ToString());
            }
            finally
            {
                // On success the later callbacks still have work to do, so the event is set only
                // when an error was recorded. Setting it earlier would wake the worker before any
                // reply had been read.
                if ((status != null) && (status.resetEvent != null))
                {   // リセットイベントをシグナル
                    if ((status.errorStr != string.Empty) || (status.innerException != null))
                    {
                        status.resetEvent.Set();
                    }
                }
                Console.WriteLine("---> About OnGetRequestStream : Terminate");
            }
        }

        /// <summary>
        /// 非同期メソッドが完了したときの処理（Send）
        /// </summary>
        /// <param name="result"></param>
        private void OnCompletedWrite(IAsyncResult result)
        {
            // Second callback of a POST: it finishes the write and requests the response, passing
            // the same status to OnGetResponse. Like OnGetRequestStream, it sets the event only
            // when it recorded an error.
            CommHttpStatus status = null;
            SocketException cause = null;

            try
            {
                Console.WriteLine("++++ About OnCompletedWrite");
                Console.WriteLine("++++ OnCompletedWrite:ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);
                // ステータス取り出し
                status = (CommHttpStatus)result.AsyncState;
                // HTTPリクエスト取り出し
                HttpWebRequest request = status.request;
                // Send処理完了
                status.stream.EndWrite(result);
                // 非同期処理（Receive）開始
                request.BeginGetResponse(new AsyncCallback(OnGetResponse), status);
            }
            catch (IOException ioexp)
            {
                cause = ioexp.InnerException as SocketException;
                if (cause != null)
                {
                    Console.WriteLine("AAA --- about  SocketErrorCode:{0}", cause.SocketErrorCode);
                }
                Console.WriteLine(ioexp.Message);
                Console.WriteLine(ioexp.GetType().ToString());

                // エラー通知
                status.innerException = ioexp;
                status.errorStr = ioexp.Message;
            }
            catch (WebException webexp)
            {
                if (webexp.Status == WebExceptionStatus.ProtocolError)
                {
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusCode);
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusDescription);
                }
                Console.WriteLine(webexp.Message);
                Console.WriteLine(webexp.GetType().ToString());
                // エラー通知
                status.innerException = webexp;
                status.errorStr = webexp.Message;
            }
            catch (Exception exp)
            {
                Console.WriteLine("++++ OnCompletedWrite");
                Console.WriteLine("#### Connect----- Exception");
                Console.WriteLine(exp.Message);
                Console.WriteLine(exp.GetType().ToString());
            }
            finally
            {
                if ((status != null) && (status.resetEvent != null))
                {   // リセットイベントをシグナル
                    if ((status.errorStr != string.Empty) || (status.innerException != null))
                    {
                        status.resetEvent.Set();
                    }
                }

                Console.WriteLine("++++ About OnCompletedWrite : Terminate");
            }
        }

        /// <summary>
        /// 非同期メソッドが完了したときの処理（Receive）
        /// </summary>
        /// <param name="result"></param>
        void OnGetResponse(IAsyncResult result)
        {
            // Last callback for both POST and GET: it reads the whole response body as UTF-8 into
            // recvString. Its finally block sets the event whether the attempt succeeded or
            // failed.
            CommHttpStatus status = null;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream responseStream = null;
            StreamReader responseStreamReader = null;
            string responseStreamString;
            SocketException cause = null;

            try
            {
                Console.WriteLine("$$$$ About OnGetResponse");
                Console.WriteLine("$$$$ OnGetResponse:ThreadID = {0}", Thread.CurrentThread.ManagedThreadId);
                // ステータス取り出し
                status = (CommHttpStatus)result.AsyncState;
                // HTTPリクエスト取り出し
                request = status.request;
                // HTTPレスポンス取り出し
                response = (HttpWebResponse)request.EndGetResponse(result);
                // ストリーム取り出し
                responseStream = response.GetResponseStream();
                // ストリームリーダー準備
                responseStreamReader = new StreamReader(responseStream, Encoding.UTF8);
                // ストリームから文字列読み出し
                status.recvString = responseStreamReader.ReadToEnd();
            }
            catch (WebException webexp)
            {
                // リクエスト打ち切り
                request.Abort();
                // For an HTTP error status the server's body is still read into recvString, while
                // the error fields mark the attempt as failed so the worker may retry.
                if (webexp.Status == WebExceptionStatus.ProtocolError)
                {
                    response = (HttpWebResponse)webexp.Response;
                    // ストリーム取り出し
                    responseStream = response.GetResponseStream();
                    // ストリームリーダー準備
                    responseStreamReader = new StreamReader(responseStream, Encoding.UTF8);
                    // ストリームから文字列読み出し
                    status.recvString = responseStreamReader.ReadToEnd();
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusCode);
                    Console.WriteLine(((HttpWebResponse)webexp.Response).StatusDescription);
                }
                Console.WriteLine(webexp.Message);
                Console.WriteLine(webexp.GetType().ToString());
                // エラー通知
                status.innerException = webexp;
                status.errorStr = webexp.Message;
            }
            catch (IOException ioexp)
            {
                cause = ioexp.InnerException as SocketException;
                if (cause != null)
                {
                    Console.WriteLine("AAA --- about  SocketErrorCode:{0}", cause.SocketErrorCode);
                }
                Console.WriteLine(ioexp.Message);
                Console.WriteLine(ioexp.GetType().ToString());

                // エラー通知
                status.innerException = ioexp;
                status.errorStr = ioexp.Message;
            }

            catch (Exception exp)
            {
                Console.WriteLine("#### Connect----- Exception");
                Console.WriteLine(exp.Message);
                Console.WriteLine(exp.GetType().ToString());
            }
            finally
            {
                // For an authentication request that got a response with a status other than 200,
                // recvString is emptied, so the error body is not passed on in place of a token.
                if (this.isAuthSend && (response != null) && (status != null))
                {
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        status.recvString = "";
                    }
                }
                // クローズ処理
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
                // This is where every chain that reaches the response step ends, so the event is
                // set without checking the error fields.
                if ((status != null) && (status.resetEvent != null))
                {
                    // リセットイベントシグナル
                    status.resetEvent.Set();
                }
                Console.WriteLine("$$$$ About OnGetResponse : Terminate");
            }
        }

        #region プロパティ

        /// <summary>
        /// Returns the host string alone; the full address, including scheme, port and path, is
        /// HostURI.
        /// </summary>
        public string HostIPAddress
        {
            get
            {
                return this.HostIPAddressString;
            }
            // Rebuilds HttpURI from the scheme chosen by EnableSsl, the host, the current port and
            // the path chosen by isAuthSend. PortNo and EnableSsl assign the host to itself just
            // to run this rebuild.
            set
            {
                this.HostIPAddressString = value;
                string accessPath = (!this.isAuthSend) ? commConnectAPPath : commConnectAPPathToken;
                if (this.EnableSsl)
                {
                    this.HttpURI = "https://" + this.HostIPAddressString + ":" + this.hostPortNo.ToString() + "/" + accessPath;
                }
                else
                {
                    this.HttpURI = "http://" + this.HostIPAddressString + ":" + this.hostPortNo.ToString() + "/" + accessPath;
                }
            }
        }

        public string HostURI
        {
            get
            {
                return this.HttpURI;
            }
        }

        /// <summary>
        /// Port used when SSL is off, and the fallback for non-positive PortNo values. Changing it
        /// does not rebuild HttpURI; the change takes effect at the next PortNo or EnableSsl
        /// assignment.
        /// </summary>
        public int DefaultPort
        {
            get
            {
                return this.defaultPortNo;
            }
            set
            {
                this.defaultPortNo = value;
            }
        }
        /// <summary>
        /// Fixed port that the EnableSsl setter switches to when SSL is turned on.
        /// </summary>
        public int SslPort
        {
            get
            {
                return 443;
            }
        }
        
        /// <summary>
        /// Read-only view of the same host string that HostIPAddress returns, without any URI
        /// rebuild.
        /// </summary>
        public string Address
        {
            get
            {
                return this.HostIPAddressString;
            }
        }

        public int PortNo
        {
            get
            {
                return this.hostPortNo;
            }
            set
            {
                // Zero or negative values fall back to DefaultPort; for example, PortNo = 0 with
                // DefaultPort 80 gives port 80.
                if (value > 0)
                {
                    this.hostPortNo = value;
                }
                else
                {
                    this.hostPortNo = DefaultPort;
                }
                // Self-assignment that exists only to run the HostIPAddress setter, so that
                // HttpURI carries the new port.
                this.HostIPAddress = HostIPAddress;
            }
        }

        public int RetryCount
        {
            get
            {
                return this.retryCount;
            }
            set
            {
                // Accepts only 1 to DefaultRetryCount (3); 0 or 4 throws. The value is copied into
                // each request's budget at the next SendXmlString call.
                if (value > 0 && value <= DefaultRetryCount)
                {
                    this.retryCount = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Invalid Value");
                }
            }
        }

        public Boolean EnableSsl
        {
            get
            {
                return this.enableSsl;
            }
            set
            {
                this.enableSsl = value;
                // Switching SSL overwrites the port: on gives 443 and off gives DefaultPort,
                // discarding any value set through PortNo. SendXmlString assigns this property on
                // every call.
                if (this.enableSsl)
                {
                    hostPortNo = SslPort;
                }
                else
                {
                    hostPortNo = DefaultPort;
                }
                // Rebuilds HttpURI so that the scheme and port just chosen are used.
                HostIPAddress = this.HostIPAddressString;
            }
        }
        #endregion
    }

    /// <summary>
    /// Builds one ComHttp from HTTP parameters and returns that same object for both sending and
    /// receiving, so replies to sends arrive on the receiver the caller already holds.
    /// </summary>
    sealed class XmlHttpFactory : IXmlCommFactory
    {
        private HttpDataParam param;
        private ComHttp comhttp;

        /// <summary>
        /// XmlHttpFactory クラスの新しいインスタンスを生成します
        /// </summary>
        /// <param name="param"><see cref="HttpDataParam"/> クラスのインスタンス</param>
        internal XmlHttpFactory(XmlCommTypeParam param)
        {
            // Exact type comparison, so even a subclass of HttpDataParam is rejected.
            if (param.GetType() != typeof(HttpDataParam))
            {
                throw new ApplicationException();
            }
            this.param = (HttpDataParam)param;
            comhttp = new ComHttp();
            comhttp.HostIPAddress = this.param.HostIPAddress;
            // The configured port also becomes DefaultPort. A SendXmlString call without a token
            // sets EnableSsl to false, which resets the port to DefaultPort, and this keeps that
            // port instead of 80.
            comhttp.DefaultPort = this.param.PortNo;
            // Assigning PortNo rebuilds HttpURI with the host set above and this port.
            comhttp.PortNo = this.param.PortNo;
        }

        /// <summary>
        /// [<see cref="IXmlRecv"/> インターフェース]
        /// 受信側オブジェクトを生成します
        /// </summary>
        /// <returns><see cref="ComHttp"/> クラスのインスタンス</returns>
        public IXmlRecv CreateXmlRecv()
        {
            // Returns the same instance as CreateXmlSend, not a new object per call.
            return this.comhttp;
        }

        /// <summary>
        /// [<see cref="IXmlSend"/> インターフェース]
        /// 送信側オブジェクトを生成します
        /// </summary>
        /// <returns><see cref="ComHttp"/> クラスのインスタンス</returns>
        public IXmlSend CreateXmlSend()
        {
            // Returns the same instance as CreateXmlRecv, so both sides share the event fields and
            // the connection settings.
            return this.comhttp;
        }
    }
}
