/*
 * Sends a string document by SMTP as a mail body, with optional file attachments, and reports the
 * outcome through the SendCompleted event. Callers set the server, addresses, subject and
 * credentials through properties, then call SendXmlString. SendXmlString builds a MailMessage and
 * starts SmtpClient.SendAsync. When the send finishes, AsyncSendCompleted raises SendCompleted
 * with the document and the caller's parameter, disposes the message and resets the state. The
 * _state field permits only one send at a time: a second call while a send is running returns
 * false. Header text and content types come from StringTable.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;
using System.Text;
using System.Reflection;
using System.Threading;

namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    public sealed class XmlSmtp : IXmlSend
    {
        //----- field -----

        private static readonly string BOUNDARY_PREFIX = StringTable.GetBoundaryPrefix();
        /// <summary>
        /// Placed between the subject infix and the caller's identifier when SendXmlString composes
        /// the subject.
        /// </summary>
        private static readonly string SUBJECT_SEPARATOR = StringTable.GetSubjectSeparator();

        /// <summary>
        /// Set to SendWaiting by the constructor, to Sending just before SendAsync is called, and
        /// back to SendWaiting in the completion callback.
        /// </summary>
        private State _state = State.None;

        private String _server = "";
        /// <summary>
        /// Default SMTP port unless Port is set.
        /// </summary>
        private int _port = 25;
        private AreaType _areaType = AreaType.None;
        private String _fromName = "";
        private String _fromAddress = "";
        private String _toAddress = "";
        private String _subject = "";
        private bool _smtpAuthEnabled = false; // <<Def-018>> add.
        private String _smtpAuthUserName = ""; // <<Def-018>> add.
        /// <summary>
        /// No property exposes this field; only the Server setter assigns it, and it becomes the
        /// credential domain when authentication is on.
        /// </summary>
        private String _smtpAuthDomainName = ""; // <<Def-018>> add.
        private String _smtpAuthPassword = ""; // <<Def-018>> add.
        /// <summary>
        /// Callers fill this list through AttachmentFileNames. Nothing here clears it, so entries
        /// stay in place for every later send until the caller removes them.
        /// </summary>
        private List<String> _attachmentFileNames = new List<String>();
        private static readonly int GARBAGE_COLLECTION_INTERVAL = 1000;       // <<Add-0039>> ガベコレ実行間隔[msec]
        private System.Timers.Timer _garbageTimer = null;                     // <<Add-0039>> 自当てタイマー
        /// <summary>
        /// Backing delegate for SendCompleted. It is changed only through compare-and-swap in the
        /// accessors and read once per completion in AsyncSendCompleted.
        /// </summary>
        private System.EventHandler<XmlSendCompletedEventArgs> _sendCompleted;


        //----- event -----

        /// <summary>
        /// 配信終了時に発生するイベント
        /// </summary>
        public event System.EventHandler<XmlSendCompletedEventArgs> SendCompleted
        {
            // Lock-free subscribe: it combines the handler with the current list, then swaps the
            // result in only if the field still holds the list it read. If another thread changed
            // the field in between, it retries with the newer value.
            add
            {
                System.EventHandler<XmlSendCompletedEventArgs> firstEventHandler = _sendCompleted;
                System.EventHandler<XmlSendCompletedEventArgs> newEventHandleer;
                do
                {
                    newEventHandleer = firstEventHandler;
                    System.EventHandler<XmlSendCompletedEventArgs> oldEventHandler = (System.EventHandler<XmlSendCompletedEventArgs>)System.Delegate.Combine(newEventHandleer, value);
                    firstEventHandler = System.Threading.Interlocked.CompareExchange(ref _sendCompleted, oldEventHandler, newEventHandleer);
                } while ((object)firstEventHandler != (object)newEventHandleer);
            }
            // Same retry loop as add, using Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged.
            remove
            {
                System.EventHandler<XmlSendCompletedEventArgs> firstEventHandler = _sendCompleted;
                System.EventHandler<XmlSendCompletedEventArgs> newEventHandleer;
                do
                {
                    newEventHandleer = firstEventHandler;
                    System.EventHandler<XmlSendCompletedEventArgs> oldEventHandler = (System.EventHandler<XmlSendCompletedEventArgs>)System.Delegate.Remove(newEventHandleer, value);
                    firstEventHandler = System.Threading.Interlocked.CompareExchange(ref _sendCompleted, oldEventHandler, newEventHandleer);
                } while ((object)firstEventHandler != (object)newEventHandleer);
            }
        }

        //----- property -----

        /// <summary>
        /// SMTPサーバのＩＰアドレスプロパティ
        /// </summary>
        public String Server
        {
            get { return _server; }
            // The auth domain is everything after the first dot, or the whole value when there is
            // none; "a.b.c" gives "b.c". Assigning null throws at IndexOf.
            set
            {
                _server = value;
                int idx = _server.IndexOf('.');
                if (idx == -1)
                {
                    _smtpAuthDomainName = _server;
                    return;
                }
                _smtpAuthDomainName = _server.Substring(idx + 1);
            }
        }

        /// <summary>
        /// メール区分プロパティ
        /// </summary>
        public AreaType AreaType
        {
            get { return _areaType; }
            set { _areaType = value; }
        }

        /// <summary>
        /// SMTPサーバのポート番号プロパティ
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// 送信者名プロパティ
        /// </summary>
        public String FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }

        /// <summary>
        /// 送信者ＩＤプロパティ
        /// </summary>
        public String FromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }

        /// <summary>
        /// 送信先アドレスプロパティ
        /// </summary>
        public String ToAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }

        /// <summary>
        /// メールの題名プロパティ
        /// </summary>
        public String Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// SMTP認証プロパティ
        /// </summary>
        public bool SmtpAuthEnabled    // <<Def-018>> add.
        {
            get { return _smtpAuthEnabled; }
            set { _smtpAuthEnabled = value; }
        }

        /// <summary>
        /// SMTP認証ユーザー名プロパティ
        /// </summary>
        public String SmtpAuthUserName    // <<Def-018>> add.
        {
            get { return _smtpAuthUserName; }
            set { _smtpAuthUserName = value; }
        }

        /// <summary>
        /// SMTP認証パスワードプロパティ
        /// </summary>
        public String SmtpAuthPassword    // <<Def-018>> add.
        {
            get { return _smtpAuthPassword; }
            set { _smtpAuthPassword = value; }
        }

        /// <summary>
        /// 添付ファイルプロパティ
        /// </summary>
        public List<String> AttachmentFileNames
        {
            // There is no setter; callers change the returned list itself.
            get { return _attachmentFileNames; }
        }


        //----- constructor -----

        internal XmlSmtp()
        {
            // Starts in SendWaiting, so the first SendXmlString call passes the state check.
            _state = State.SendWaiting;
        }


        //----- public method -----

        /// <summary>
        /// 非同期にＳＭＴＰメール送信を行います。<br/>
        /// </summary>
        /// <param name="sendDoc">[in] 送信ドキュメント</param>
        /// <param name="identifier">[in] 件名にセットする識別子</param>
        /// <param name="param">[in] ユーザ引数</param>
        /// <returns>true:送信開始成功、false:送信開始失敗</returns>
        public bool SendXmlString(String sendDoc, String identifier, object param, bool isAuthSend, String sendToken)
        {
            bool ret = true;
            SmtpClient sendEngine = null;
            MailMessage message = null;

            // Three trace lines go to the console on entry, and one more on every exit path.
            System.Console.WriteLine(StringTable.GetTraceMarker());
            System.Console.WriteLine(StringTable.GetTraceFormat(), MethodBase.GetCurrentMethod().Name, StringTable.GetTraceArgument());
            System.Console.WriteLine(StringTable.GetThreadTraceFormat(), this.GetType().Name, Thread.CurrentThread.ManagedThreadId);

            // A send is still running, so this call is refused without touching the message or
            // client.
            if (this._state != State.SendWaiting)
            {
                System.Console.WriteLine(StringTable.GetTraceMarker());
                return false;
            }

            // Encoding.GetEncoding throws when the name is not supported. That happens before
            // _state changes, so the exception reaches the caller.
            Encoding encoding = Encoding.GetEncoding(StringTable.GetEncodingName());

            // CreateMessage
            message = new MailMessage();
            // MailAddress throws on a malformed address. Like any exception before the try block,
            // this leaves _state at SendWaiting and propagates out.
            message.From = new MailAddress(_fromAddress, CreateEncodedString(_fromName, encoding));
            message.To.Add(new MailAddress(_toAddress));

            // 件名を"値１−値２−...n"に決める
            string strSubject = _subject + StringTable.GetSubjectInfix() + SUBJECT_SEPARATOR + identifier;

            // The subject is assembled in full and then encoded as a single unit, so the
            // identifier ends up inside the same encoded text.
            message.Subject = CreateEncodedString(strSubject, encoding);

            // メール本文の作成
            AlternateView body = AlternateView.CreateAlternateViewFromString(sendDoc, encoding, StringTable.GetAlternateMediaType());
            // SevenBit writes the body bytes in the chosen encoding without Base64 or
            // quoted-printable wrapping.
            body.TransferEncoding = TransferEncoding.SevenBit;
            message.AlternateViews.Add(body);

            // 添付ファイル
            if (_attachmentFileNames.Count > 0)
            {
                Attachment attach;
                foreach (String fileName in _attachmentFileNames)
                {
                    // The content type comes from the file's extension. The Attachment constructor
                    // opens the file, so a missing file throws here and propagates to the caller.
                    attach = new Attachment(fileName, CreateContentType(fileName));
                    // For Foreign mail NameEncoding is left at its default.
                    if (_areaType != AreaType.Foreign)
                    {
                        attach.NameEncoding = encoding; // <<Def-0019>>
                    }
                    attach.ContentDisposition.DispositionType = StringTable.GetAttachmentDisposition();
                    message.Attachments.Add(attach);
                }
            }

            // A new client is created per send, and AsyncSendCompleted is attached to it before
            // the send starts.
            sendEngine = new SmtpClient();
            sendEngine.Host = _server;
            sendEngine.Port = _port;

            // <<Def-018>> SMTP認証とか add.
            if (_smtpAuthEnabled)
            {
                // Credentials are set only when auth is enabled; the domain is the one derived in
                // the Server setter.
                sendEngine.Credentials = (System.Net.ICredentialsByHost)
                            new NetworkCredential(_smtpAuthUserName, _smtpAuthPassword, _smtpAuthDomainName);
            }
            // <<Def-018>> end SMTP認証とか

            // メール送信コールバックを設定
            sendEngine.SendCompleted += new SendCompletedEventHandler(
                this.AsyncSendCompleted
            );

            // Only the state switch and SendAsync are guarded. Failures that SendAsync reports
            // synchronously reset the state and make the method return false.
            try
            {
                // The message travels to the callback inside this object so it can be disposed
                // there.
                AsyncSendCompletedUserState state =
                        new AsyncSendCompletedUserState(sendDoc, message);
                state.Param = param;

                // Set before the send starts so the completion callback's reset is never
                // overwritten; a failed start puts the state back to SendWaiting and returns false.
                _state = State.Sending;

                // SendAsync returns immediately, so true means the send was started, not
                // delivered. The result arrives through SendCompleted.
                sendEngine.SendAsync(message, state);
            }
            catch (SmtpException)
            {
                // 送信時失敗
                _state = State.SendWaiting;
                ret = false;
            }
            catch (Exception)
            {
                // 送信時失敗
                _state = State.SendWaiting;
                ret = false;
            }

            System.Console.WriteLine(StringTable.GetTraceMarker());
            return ret;
        }


        //----- private method -----

        // <summary>
        // メール送信終了時に呼ばれるメソッドです
        // </summary>
        private void AsyncSendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Runs when SmtpClient finishes the send started by SendXmlString.
            System.Console.WriteLine(StringTable.GetTraceMarker());
            System.Console.WriteLine(StringTable.GetTraceFormat(), MethodBase.GetCurrentMethod().Name, StringTable.GetTraceArgument());
            System.Console.WriteLine(StringTable.GetThreadTraceFormat(), this.GetType().Name, Thread.CurrentThread.ManagedThreadId);

            // UserState is always the AsyncSendCompletedUserState passed to SendAsync.
            AsyncSendCompletedUserState state = (AsyncSendCompletedUserState)e.UserState;
            G50CommunicationException ex = null;

            // A cancelled send leaves ex null, so subscribers see it the same way as a successful
            // one.
            if (!e.Cancelled && e.Error != null)
            {
                ex = new G50CommunicationException(e.Error.Message, e.Error);
            }

            // When nobody has subscribed no notification is raised; the message is still
            // disposed and the state reset.
            System.EventHandler<XmlSendCompletedEventArgs> handler = _sendCompleted;
            // The delegate is read into a local once, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            if (handler != null)
            {
                // If a handler throws, the Dispose and state reset below are skipped. _state then
                // stays Sending, and later SendXmlString calls return false.
                handler(this, new XmlSendCompletedEventArgs(state.SendDoc, ex, state.Param));
            }

            // Disposing the message also releases the attachment file streams it holds.
            state.Message.Dispose();

            // The reset comes last, so a SendXmlString call made from inside a handler still sees
            // Sending and returns false.
            _state = State.SendWaiting;

            System.Console.WriteLine(StringTable.GetTraceMarker());
        }


        #region Message and Content-Type

        // <summary>
        // 日本語を含む文字列を base-64 でエンコードしたものを返します
        // </summary>
        private String CreateEncodedString(String txt, Encoding encoding)
        {
            // An empty string, or any text for Foreign mail, is returned unchanged. Null passes
            // the empty check and makes GetBytes throw.
            String ret = txt;
            if (ret != "" && _areaType != AreaType.Foreign)
            {
                ret = System.Convert.ToBase64String(encoding.GetBytes(ret));
                // The format receives the encoding's BodyName as argument 0 and the Base64 text as
                // argument 1. For example, "ab" in a one-byte-per-character encoding becomes bytes
                // 0x61 0x62, which gives "YWI=".
                ret = String.Format(StringTable.GetEncodedWordFormat(), encoding.BodyName, ret);
            }
            return ret;
        }

        // <summary>
        // 添付ファイルの拡張子から対応する ContentType を返します
        // </summary>
        private ContentType CreateContentType(String fileName)
        {
            // Path.GetExtension keeps the leading dot.
            String extension = System.IO.Path.GetExtension(fileName);
            // The checks use ordinal, case-sensitive string equality, and the first match wins.
            // The two primary extensions share the first content type.
            if (extension == StringTable.GetPrimaryExtensionA() || extension == StringTable.GetPrimaryExtensionB())
            {
                return new ContentType(StringTable.GetFirstContentType());
            }
            if (extension == StringTable.GetExtensionC())
            {
                return new ContentType(StringTable.GetSecondContentType());
            }
            if (extension == StringTable.GetExtensionD())
            {
                return new ContentType(StringTable.GetThirdContentType());
            }
            if (extension == StringTable.GetExtensionE())
            {
                return new ContentType(StringTable.GetFourthContentType());
            }
            if (extension == StringTable.GetExtensionF())
            {
                return new ContentType(StringTable.GetAlternateMediaType());
            }
            // Any extension not listed above gets this type.
            return new ContentType(StringTable.GetFallbackContentType());
        }

        #endregion

        // <summary>
        // メール送信進捗状態
        // </summary>
        private enum State
        {
            None = -1,
            SendWaiting = 0,
            Sending,
            MaxCnt
        }

        // <summary>
        // AsyncSendCompleted へ引き渡すユーザデータ。
        // SendXmlString メソッド内で作成して SendAsync メソッドに渡します
        // </summary>
        private class AsyncSendCompletedUserState
        {
            /// <summary>
            /// Carries the document, the message and the caller's parameter through SendAsync to
            /// AsyncSendCompleted.
            /// </summary>
            private String _sendDoc;
            private MailMessage _message;
            private object _param;

            public String SendDoc
            {
                get { return _sendDoc; }
                set { _sendDoc = value; }
            }

            public MailMessage Message
            {
                get { return _message; }
                set { _message = value; }
            }

            public object Param
            {
                get { return _param; }
                set { _param = value; }
            }

            /// <summary>
            /// Param is not taken here; SendXmlString assigns it right after construction.
            /// </summary>
            public AsyncSendCompletedUserState(String sendDoc, MailMessage message)
            {
                _sendDoc = sendDoc;
                _message = message;
            }
        }
    }
}
