/*
 * Connects to a G-50 controller over XML, sent either by mail or over HTTP as chosen when the
 * object is built, and exposes one request method per kind of data. Each data method builds a new
 * helper object and returns what its send call returns, with no caching. The token path sends an
 * empty request on a background thread, blocks until OnG50Response signals or three seconds pass,
 * and hands the token to the comm manager. After a non-empty token, a repeating timer refreshes it
 * and raises GetToken. The comm manager, G50Base, log and culture are static, so each new instance
 * replaces them for all instances.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.G50Mail;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Timers;

namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
    /// <summary>
    /// G50XmlManagerクラス群生成を行う
    /// </summary>
    public class XmlManager : IXmlManager
    {
        /// <summary>
        /// Reset to null by every constructor and filled by CreateG50Base; being static, one
        /// instance's call replaces it for all.
        /// </summary>
        internal static G50Base g50Base = null;
        /// <summary>
        /// Set by Initialize on construction, replaceable through SetXmlCommManager, and given each
        /// new token by PrvGetAuthTokenData.
        /// </summary>
        internal static IXmlCommManager xmlCommManager = null;
        internal static ILogOutput logOutput;
        /// <summary>
        /// Applied to the send thread so culture-dependent formatting there matches the thread that
        /// built this object.
        /// </summary>
        internal static CultureInfo mainThreadCulture;

        /// <summary>
        /// Static handle recreated before each token request and signalled by OnG50Response when
        /// the reply arrives.
        /// </summary>
        private static ManualResetEvent g50ResponseEvent;
        private Thread thread = null;
        /// <summary>
        /// Last reply text, never cleared between requests; PrvGetAuthTokenData pairs it with the
        /// wait result so a reply left from an earlier request is not used after a timeout.
        /// </summary>
        private string responseXml = null;
        private System.Timers.Timer authTimer = null;
        /// <summary>
        /// Holds only tokens fetched by the timer; the first token is returned by GetAuthTokenData,
        /// not stored here.
        /// </summary>
        private string sendToken = "";

        /// <summary>
        /// GetTokenEventArgs 
        /// </summary>
        public class GetTokenEventArgs : EventArgs
        {
            /// <summary>
            /// SendToken
            /// </summary>
            public string SendToken { get; private set; }
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="token"></param>
            public GetTokenEventArgs(string token)
            {
                this.SendToken = token;
            }
        }

        /// <summary>
        /// GetToken
        /// </summary>
        public event EventHandler<EventArgs> GetToken;

        /// <summary>
        /// SendToken
        /// </summary>
        public string SendToken
        {
            get
            {
                return this.sendToken;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="g50Param">G50接続パラメータ</param>
        /// <param name="mainThreadCulture"></param>
        /// <exception cref="ApplicationException">例外発生</exception>
        public XmlManager(G50FamilyParam g50Param, CultureInfo mainThreadCulture)
        {
            // The static field may still hold a G50Base from an earlier instance; it stays null
            // until CreateG50Base runs again.
            g50Base = null;
            XmlManager.mainThreadCulture = mainThreadCulture;
            Initialize(g50Param);
        }

        /// <summary>
        /// XmlCommManager変更
        /// </summary>
        /// <param name="xmlCommManager"></param>
        public void SetXmlCommManager(IXmlCommManager xmlCommManager)
        {
            XmlManager.xmlCommManager = xmlCommManager;
        }

        /// <summary>
        /// // G50Base生成
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ApplicationException">例外発生</exception>
        public bool CreateG50Base(float g50Version)
        {
            try
            {
                AG150Factory factoryData = new AG150Factory();
                // Built with the comm manager current at this moment, so a SetXmlCommManager call
                // must come first to take effect here.
                g50Base = factoryData.CreateG50BaseInstance(XmlManager.xmlCommManager,g50Version);
            }
            catch (Exception e)
            {
                // Any factory failure surfaces as ApplicationException with the cause inside, so a
                // normal return is always true.
                throw new ApplicationException(STR0032Resources.STR0016, e);
            }
            return true;
        }

        /// <summary>
        /// GetAuthTokenData
        /// </summary>
        /// <returns>トークン</returns>
        public string GetAuthTokenData(int getSpan)
        {
            // Blocks for up to three seconds waiting for the controller's reply.
            var responseToken = PrvGetAuthTokenData();
            // An empty token means a timeout or an empty reply; no refresh timer is started then.
            if (!responseToken.Equals(""))
            {
                authTimer = new System.Timers.Timer();
                authTimer.Enabled = false;
                // Milliseconds, so a getSpan of 600000 refreshes the token every ten minutes;
                // AutoReset makes it repeat until DisposeAuthTimer.
                authTimer.Interval = getSpan; //access Span時間取得
                authTimer.AutoReset = true;
                authTimer.Elapsed += OnAuthTimerElapsed;
                authTimer.Start();
            }

            return responseToken;
        }

        /// <summary>
        /// TOKEN更新タイマーの破棄
        /// </summary>
        /// <returns></returns>
        public void DisposeAuthTimer()
        {
            // The null check lets this be called repeatedly or before any timer exists.
            if (authTimer != null)
            {
                authTimer.Close();
                authTimer.Dispose();
                authTimer = null;
            }
        }

        private void OnAuthTimerElapsed(object sender, EventArgs e)
        {
            // Runs on a timer thread; a failed refresh stores an empty token both here and on the
            // comm manager.
            sendToken = PrvGetAuthTokenData();
            // Plain EventArgs carry no data, so handlers read the new token from SendToken.
            GetToken(this, new EventArgs());
        }

        /// <summary>
        /// 外部からのApi通知用の処理権限チェック処理
        /// </summary>
        /// <returns></returns>
        private string PrvGetAuthTokenData()
        {
            G50XmlCommandSet sendSet = new G50XmlCommandSet(this.OnG50Response, true);
            sendSet.AddXmlString("");
            // Created before sending so a reply that arrives while the send is still running is
            // not lost.
            g50ResponseEvent = new ManualResetEvent(false);
            // Returns once the send call returns; the reply can come later through the callback,
            // hence the wait below.
            PrvSendG50(sendSet);

            // WaitAny gives 0 when the event is signalled and WaitTimeout after 3000 ms.
            int waitData = WaitHandle.WaitAny(new[] { g50ResponseEvent }, 3000 /* タイムアウト時間 ms */);
            ILogOutput log = LogManager.GetLogOutputInstance(LogType.Process);
            string token = ""; ;
            // The token is used only when the event was signalled and the reply is non-empty.
            if (this.responseXml != null && this.responseXml.Length > 0 && waitData != (int)WaitHandle.WaitTimeout)
            {
                token = this.responseXml;
                log.OutputLog(string.Format(STR0036Resources.STR0036, this.responseXml));
            }
            else
            {
                log.OutputLog(STR0036Resources.STR0024);
            }
            // Passed on even when empty, which replaces any earlier token on the comm manager.
            xmlCommManager.SendToken = token;
            return token;
        }

        /// <summary>
        /// G-50送信処理
        /// </summary>
        /// <param name="sendSet"></param>
        private void PrvSendG50(G50XmlCommandSet sendSet)
        {
            // The send runs on its own thread but is joined at once, so the caller still blocks;
            // IsBackground keeps it from holding the process open.
            thread = new Thread(this.SendThreadProc);
            thread.IsBackground = true;
            thread.Start(sendSet);
            thread.Join();
        }

        private void SendThreadProc(object sendSetObj)
        {
            // A new thread does not take the caller's culture, so the stored one is applied before
            // sending.
            Thread.CurrentThread.CurrentCulture = mainThreadCulture;
            Thread.CurrentThread.CurrentUICulture = mainThreadCulture;
            G50XmlCommandSet sendSet = (G50XmlCommandSet)sendSetObj;

            xmlCommManager.AsyncSendXmlString(sendSet);
        }

        private void OnG50Response(object sender, XmlCommManagerEventArgs e)
        {
            var respSet = (G50XmlCommandSet)e.CommandSet;
            IEnumerable<string> g50Resps = respSet.GetRespString();
            // Only the last reply string is kept; with no replies, responseXml keeps its earlier
            // value.
            foreach (string resp in g50Resps)
            {
                this.responseXml = resp;
            }
            // Releases the WaitAny in PrvGetAuthTokenData.
            g50ResponseEvent.Set();
        }

        /// <summary>
        /// G-50システム関連情報取得
        /// </summary>
        /// <returns></returns>
        public G50SystemDataModel GetG50SystemData()
        {
            // A fresh helper per call; the same pattern holds for the other data methods below.
            G50SystemData data = new G50SystemData();

            return data.Send();
        }

        /// <summary>
        /// ユーザータイプ別ライセンス情報取得
        /// </summary>
        /// <param name="userType"></param>
        /// <returns></returns>
        public G50FunctionControlDataModel GetG50FunctionControlData(G50FunctionControlIndex userType)
        {
            G50FunctionControl data = new G50FunctionControl();

            // The index selects which licence record is read, for example Advanced (0x0A).
            return data.Send(userType);
        }

        /// <summary>
        /// G-50アラームリスト情報取得
        /// </summary>
        /// <returns></returns>
        public G50AlarmListDataModel GetAlarmListData()
        {
            G50AlarmList data = new G50AlarmList();

            return data.Send();
        }

        /// <summary>
        /// G-50アラームリスト登録
        /// </summary>
        /// <param name="priorityLevel"></param>
        /// <returns></returns>
        public bool SetAlarmListCommand(G50AlarmListPriorityLevel priorityLevel)
        {
            G50AlarmList data = new G50AlarmList();

            // The level goes to the helper unchanged; the defined values run from CommError (0) to
            // UnitError (2).
            return data.SendCommand(priorityLevel);
        }


        /// <summary>
        /// G-50時刻情報取得
        /// </summary>
        /// <returns></returns>
        public G50ClockDataModel GetClockData()
        {
            G50Clock data = new G50Clock();

            return data.Send();
        }

        /// <summary>
        /// G-50時刻設定
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool SetClockData(G50ClockDataModel data)
        {
            G50Clock model = new G50Clock();

            // The result is the helper's success flag for the clock setting.
            return model.SendSetting(data);
        }

        /// <summary>
        /// G-50 フリー接点情報取得(欧州向け)
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public G50FreeContactModel GetFreeContactState(int addr)
        {
            G50FreeContact data = new G50FreeContact();

            // Reads the contact state of the one unit at addr.
            return data.SendMonitor(addr);
        }

        /// <summary>
        /// G-50 フリー接点状態設定(欧州向け)
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="outContactNo"></param>
        /// <param name="isOn"></param>
        /// <returns></returns>
        public bool SetFreeContactState(int addr, int outContactNo, bool isOn)
        {
            G50FreeContact data = new G50FreeContact();

            // Sets one output contact, numbered by outContactNo, on the unit at addr.
            return data.SendSetting(addr, outContactNo, isOn);
        }

        /// <summary>
        /// 監視機器ステータス・制御機器有無情報取得（軽量版）
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="endAddress"></param>
        /// <returns></returns>
        public List<G50MnetDataModel> GetG50MnetMinimumData(int startAddress, int endAddress)
        {
            G50Mnet data = new G50Mnet();

            // Takes an address range, while GetG50MnetData takes an explicit list of addresses.
            return data.SendMinimum(startAddress, endAddress);
        }

        /// <summary>
        /// 監視機器ステータス・制御機器有無情報取得
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<G50MnetDataModel> GetG50MnetData(int[] address)
        {
            G50Mnet data = new G50Mnet();

            return data.Send(address);
        }

        private bool Initialize(G50FamilyParam g50Param)
        {
            // The static log goes to the communication log type.
            logOutput = LogManager.GetLogOutputInstance(LogType.Comm);

            try
            {
                // XmlByMail selects mail parameters; every other connection mode uses HTTP.
                XmlCommTypeParam param;
                // 接続モードを確認する
                if (g50Param.G50Connect == G50ConnectMode.XmlByMail)
                {
                    // Mail mode sends through SMTP and receives through POP, polling every
                    // IntervalSec.
                    param = new MailDataParam()
                    {
                        SmtpServer = g50Param.SmtpServer,
                        Subject = g50Param.SmtpSubject,
                        FromName = g50Param.SmtpFromName,
                        FromAddress = g50Param.SmtpFromAddress,
                        ToAddress = g50Param.SmtpToAddress,
                        PopServer = g50Param.PopServer,
                        User = g50Param.PopUser,
                        Password = g50Param.PopPassword,
                        IntervalSec = g50Param.IntervalSec

                    };

                    xmlCommManager = CommunicationEngineKernel.CreateCommunicationManager(XmlCommType.XmlMailFactory, param);
                }
                else
                {
                    // HTTP mode needs only the controller's IP address and port.
                    param = new HttpDataParam
                    {
                        HostIPAddress = g50Param.G50IPAddress,
                        PortNo = g50Param.PortNo,
                    };

                    xmlCommManager = CommunicationEngineKernel.CreateCommunicationManager(XmlCommType.XmlHttpFactory, param);
                }

            }
            catch (Exception e)
            {
                // Any failure, including creating the comm manager, becomes an
                // ApplicationException that the constructor passes on.
                throw new ApplicationException(STR0036Resources.STR0029, e);
            }

            // Only ever returns true; failures throw instead.
            return true;
        }

    }
}
