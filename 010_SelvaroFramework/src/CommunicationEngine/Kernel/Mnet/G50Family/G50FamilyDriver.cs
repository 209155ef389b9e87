/*
 * Drives a G50-family controller over XML: Mnet commands are wrapped in MnetRouter or MnetMonitor
 * request XML and handed to _xmlCommManager, which sends them asynchronously and later calls back
 * one of the rcv* handlers. Two reply paths feed the same state: with CanRecvXmlResponce router
 * replies come back in rcvPollingMessage, otherwise monitor results come back as mail through
 * mnetMail_MnetResponceArrived and RecvRangeMailBody. Both paths store frames in _mnetRcvBuffer,
 * mark Ack/Ans states in _mnetCommDictionary per cache slot and address, and then set a static
 * ManualResetEvent. Transmit, Poll and MultiPoll block on that event for up to 60000 ms and then
 * read the frames back through Receive. Senders must create the event and set the waiting state
 * before sending, and Poll and MultiPoll drain the buffer afterwards. The operation-monitor
 * methods set up, refresh and delete long-running monitors on the controller, and the mail for
 * such a monitor goes to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;

using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.Network;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    // The table of this assembly part, not Selvaro.Framework.StringTable of the parent namespace.
    using StringTable = Selvaro.Framework.MaintenanceTool.MtNetLibrary.StringTable;

    /// <summary>
    /// G50،v،s،G50MnetG50MneteBάXv
    /// </summary>
    internal class G50FamilyDriver :
        IMnet,
        IG50OperationMonitor
    {
        /// <summary>
        /// ŜM(~msec)
        /// </summary>
        private const int TIMEOUT_TIME_DEFAULT = 30000;

        /// <summary>
        /// ŜM(~msec)(M)
        /// </summary>
        private const int TIMEOUT_TIME_XMLMONITOR = 30000 * 6;

        /// <summary>
        /// [Nf(~msec)
        /// </summary>
        private const int INTERVAL_TIME_FLOWCONTROL = 2 * 1000;

        /// <summary>
        /// Έ͜ŜM(~msec)
        /// </summary>
        private const int TIMEOUT_TIME_POLL = 60 * 1000;

        /// <summary>
        /// @MnetRouterf[^открытьLu
        /// </summary>
        private const string STATION_NAME_MNETROUTER = "@mt";

        /// <summary>
        /// @MnetRouterf[^󂯎MGLu
        /// </summary>
        private const string STATION_NAME_MNETROUTERMAIL = "@MailRtMnet";

        /// <summary>
        /// pؑgh^
        /// g50открытьIuG50eBMode
        /// </summary>
        private G50ConnectMode _g50ConnectMode;

        /// <summary>
        /// G50MnetCpep[^
        /// </summary>
        private G50FamilyParam _g50FamilyParam;

        /// <summary>
        /// G50Mnetp XCufC^[tF[XCXMLR}h}l[W[
        /// </summary>
        private IXmlCommManager _xmlCommManager;

        /// <summary>
        /// Mneto[^MGL󂯎btp[oC_C^[tF[X
        /// </summary>
        private IMnetMail _mnetMail;
        /// <summary>
        /// Mneto[^XgbViXg󂯎btp[oC_C^[tF[X
        /// </summary>
        private IMnetMailStorage _mnetMailStorage;

        /// <summary>
        /// G50Mnetp eiscbhؑgh^
        /// g50открытьN͎Gqbg
        /// </summary>
        private string _ipAddress;

        /// <summary>
        /// ARID
        /// </summary>
        private string _requestID;

        /// <summary>
        /// XýL^tO@true:havefalse:hfault
        /// </summary>
        private bool IsDebugMode;

        /// <summary>
        /// }`tŜMsIGL[
        /// </summary>
        private MnetRcvBuffer _mnetRcvBuffer;

        /// <summary>
        /// GX|Xp[gR[hi[p}XdίCAXQbgpî߂悤Љΰ
        /// </summary>
        private string _rcvMsg;
        /// <summary>
        /// G50MnetM
        /// </summary>
        private int _ackTimeout;
        /// <summary>
        /// w=0x3f:63çQg
        /// </summary>
        private Dictionary<int, MnetCommState> _mnetCommDictionary;

        /// <summary>
        /// mn
        /// </summary>
        private int _mnetAddress;

        /// <summary>
        /// NGXg
        /// G50{CXȍ~AG50 RequestID<U@th2um<Jeb1~_CRequestIDo^
        /// NGXg}lW[iG50Mnet̏ԊǗj
        /// </summary>
        private List<string> _requestList;

        /// <summary>
        /// MnetM<U@eiscb҂<Jeb_Cuhn}`tŜANCxg
        /// </summary>
        private static ManualResetEvent AckTimeOut;

        /// <summary>
        /// RequestĪς܂ŃXbhWbNANCxg
        /// </summary>
        private static ManualResetEvent RequestThreadEvent;
        /// <summary>
        /// MnetM<U@thuhn}`tŜANCxg
        /// </summary>
        private static ManualResetEvent TransmitThreadEvent;
        /// <summary>
        /// ListRequestĪς܂ŃXbhWbNANCxg
        /// </summary>
        private static ManualResetEvent ListRequestThreadEvent;
        /// <summary>
        /// Job
        /// </summary>
        private ILogOutput _logOutputRequest;
        /// <summary>
        /// The constructor gives this the same Comm log type as _logOutputRequest. The rcv*
        /// handlers log reply XML here, while the send methods log request XML through
        /// _logOutputRequest.
        /// </summary>
        private ILogOutput _logOutputSetting;
        /// <summary>
        /// UnitCtr log that records send and receive progress, timeouts, and the constructor's
        /// fallback source address.
        /// </summary>
        private ILogOutput _logOutputControl;
        /// <summary>
        /// File log that records each arriving mail's header and body before the mail is parsed.
        /// </summary>
        private ILogOutput _logOutputMail;
        /// <summary>
        /// Request ID of the most recent router send, written by both InnerTransmit overloads.
        /// rcvPollingMessage reads it to pick the cache slot and to tag stored frames, so a reply
        /// is credited to whichever router request was sent last.
        /// </summary>
        private string monitorRequestID;
        /// <summary>
        /// XL[HɕKv
        /// </summary>
        private string _createMonitorTime;
        /// <summary>
        /// nOϐDHWσG50BUsĎgMƓRod_C
        /// </summary>
        private DateTime _logDateTime;
        /// <summary>
        /// RequestIDXg
        /// </summary>
        private List<string> _requestIDList;
        /// <summary>
        /// Request ID of the running operation monitor. A mail whose ID equals it goes to
        /// g50OperationMonitorCallback instead of waking TransmitThreadEvent.
        /// StopG50OperationMonitor and SetG50OperationMonitorUnitInfo reset it to empty.
        /// </summary>
        private string _monitorRequestID;

        /// <summary>
        /// G50OperationMonitor̒lԋp
        /// </summary>
        private RxMonitorResultCallback g50OperationMonitorCallback;

        /// <summary>
        /// mn
        /// </summary>
        public int SelfMnetAddress
        {
            get
            {
                // Read from the parameter object that was given to the constructor.
                return this._g50FamilyParam.G50MnetAddress;
            }
        }

        /// <summary>
        /// RequestID
        /// </summary>
        public string DefaultRequestID
        {
            // Fallback request ID. Transmit, Receive, Poll and MultiPoll use it whenever their
            // requestID argument is null or empty.
            set { this._requestID = value; }
            get { return this._requestID; }
        }

        /// <summary>
        /// G50@Ӑ̕KvȂẤߏKٺCN^CfbNXɏ܂
        /// </summary>
        public int CurrentCDAddress
        {
            set { }
            // Fixed value: the getter always returns 999 and the setter discards what it is given.
            get { return 999; }
        }

        #region Constructor

        /// <summary>
        /// hrbt@^
        /// </summary>
        /// <param name="g50ConnectMode">pؑgh^</param>
        /// <param name="g50FamilyParam">G50p[^</param>
        public G50FamilyDriver(G50ConnectMode g50ConnectMode, ref G50FamilyParam g50FamilyParam)
        {
            this._logOutputControl = LogManager.GetLogOutputInstance(LogType.UnitCtr);
            this._logOutputRequest = LogManager.GetLogOutputInstance(LogType.Comm);
            this._logOutputSetting = LogManager.GetLogOutputInstance(LogType.Comm);
            this._logOutputMail = LogManager.GetLogOutputInstance(LogType.File);

            this._g50ConnectMode = g50ConnectMode;
            this._g50FamilyParam = g50FamilyParam;

            this._mnetMailStorage = _g50FamilyParam.MnetMailStorage;

            this._xmlCommManager = _g50FamilyParam.XmlCommManager;

            this._mnetMail = _g50FamilyParam.MnetMail;

            // Only mnetMail_MnetResponceArrived sets TransmitThreadEvent. Without a mail provider,
            // the monitor-based send path (taken when CanRecvXmlResponce is false) can only end by
            // its 60000 ms timeout.
            if (this._mnetMail != null)
            {
                // Every arriving mail is routed to mnetMail_MnetResponceArrived, which parses the
                // mail and updates the shared reply state.
                this._mnetMail.MnetResponceArrived += new EventHandler<MnetResponseArrivedEventArgs>(this.mnetMail_MnetResponceArrived);
            }

            // Holds every request ID that this driver created or started a monitor for. Entries
            // are added and never removed. Mail carrying any other non-empty ID is treated as
            // foreign, and that ID is deleted on the controller.
            this._requestList = new List<string>();

            this._mnetRcvBuffer = new MnetRcvBuffer();
            this._mnetCommDictionary = new Dictionary<int, MnetCommState>();
            // The dictionary is filled once with keys 0 through REQUESTID_MAX inclusive. Every
            // later access indexes it first by the slot from GetCacheNo and then by Mnet address,
            // so a slot outside that range would throw KeyNotFoundException.
            for (int i = 0; i <= this._mnetRcvBuffer.REQUESTID_MAX; i++)
            {
                this._mnetCommDictionary[i] = new MnetCommState();
            }
            // Empty means no operation monitor is active until StartG50OperationMonitor sets an
            // ID.
            this._monitorRequestID = "";

            // InnerReceive treats a reply as late once this much time has passed since AckTime:
            // 30000 ms normally, and 30000 * 6 = 180000 ms when replies come by mail.
            if (_g50ConnectMode != G50ConnectMode.XmlByMail)
            {
                this._ackTimeout = TIMEOUT_TIME_DEFAULT;
            }
            else
            {
                this._ackTimeout = TIMEOUT_TIME_XMLMONITOR;
            }

            // With VPN the configured VPN address is used as is. Otherwise the local source
            // address towards the controller is looked up. In non-mail mode the monitor requests
            // later send _ipAddress as their SmtpServer value.
            if (_g50FamilyParam.G50Connect == G50ConnectMode.VPN)
            {
                this._ipAddress = _g50FamilyParam.VPNIPAddress;
            }
            else
            {
                //eisc̓ȉAxXGeBKWANݒA
                //\lq[^Ö֕ϊA}XdΏ炷ɏKvȏ
                //XgƁAeBKWANݒAľąG50Mnettif@Գz
                try
                {
                    //PCNgbNȏ񂩂
                    //M@ƑΉGPXgXetȏGAhXCߎ̂ŗp
                    this._ipAddress = NetInformation.GetSrcIPAddress(this._g50FamilyParam.G50IPAddress);
                }
                catch (Exception
                            ex)
                {
                    // Fallback when the lookup throws: GetIPAddress returns a comma-separated list
                    // and the last entry is taken, e.g. "a,b,c" gives "c". The exception is logged
                    // rather than rethrown, so construction still succeeds.
                    string[] addressExItems = NetInformation.GetIPAddress().Split(new string[] { "," }, StringSplitOptions.None);
                    this._ipAddress = addressExItems[addressExItems.Length - 1];
                    this._logOutputControl.OutputLog(string.Format("RH:{0}\rGRH:{1}\r{2}", this._g50FamilyParam.G50IPAddress, this._ipAddress, ex.ToString()));
                }
            }
        }

        #endregion

        /// <summary>
        /// G50ڑԂm[h܂
        /// </summary>
        public void Connect()
        {
        }

        /// <summary>
        /// G50ڑԂ؂鏈INNNܕKvȂ
        /// </summary>
        public void InitializeDevice()
        {
        }

        /// <summary>
        /// G50NҎgpĂAXg/ݒMpbgfeȏ񏑂݊i[p1X^jtV[PXԂ߂Q[eBouRICAXQbgǂɂȂB
        /// </summary>
        /// <param name="selfAdr">Xȏ</param>
        public void FixSelfMnetAddress(int selfAdr)
        {
        }

        /// <summary>
        /// MnetfXNVftHgTbog[^MPpp[婿VKȏ
        /// </summary>
        /// <param name="handler">C[^MPQԂ</param>
        public void SetNotifyRequest(MNConverterRequestHandler handler)
        {
        }

        /// <summary>
        /// MnetfXNVftHgTbog[^MPpp[婿VKȏ
        /// </summary>
        /// <param name="handler">C[^MPQԂ</param>
        public void RemoveNotifyRequest(MNConverterRequestHandler handler)
        {
        }

        /// <summary>
        /// G50ڑԂ؂铭s
        /// </summary>
        public void Disconnect()
        {
            // Only the mail provider is disposed; the XML manager, the buffers and the static
            // events are left as they are.
            if (this._mnetMail != null) ((IDisposable)this._mnetMail).Dispose();
        }

        /// <summary>
        /// G50ڑԂĊJݒ肩蒼铭s
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// ڑ܂ĂJȏԂA^
        /// tpCȺvZŌʂԂȖ_
        /// </summary>
        /// <returns>ڑ/͕KTRUE</returns>
        public bool IsConnect()
        {
            // Returns true unconditionally; no connection check is made here.
            return true;
        }

        /// <summary>
        /// RequestIDԂ
        /// </summary>
        /// <returns>RequestID</returns>
        public string CreateRequestID()
        {
            // The ID is the product number, an underscore, and the current local time in a format
            // read from StringTable. Two calls whose times format to the same text therefore get
            // equal IDs. The ID is recorded so that mail replies carrying it are accepted.
            string requestID = _g50FamilyParam.G50ProductNumber + "_" + DateTime.Now.ToString((string)StringTable.ReadStringAt1848Len30());

            // Duplicate IDs are appended as well.
            _requestList.Add(requestID);
            return requestID;
        }

        #region Transmit

        /// <summary>
        /// ݒ莞ԁic milliseconds jɐݒ肷
        /// </summary>
        /// <param name="address"> mpdbgX</param>
        /// <param name="timeOut">݂ݒ莞ԁimsj</param>
        public void SetTimeoutTime(int address, int timeOut)
        {
        }

        /// <summary>
        /// ڑcr}h̑MsMňՂ
        /// </summary>
        /// <param name="txAddress">sΏۃAhX</param>
        /// <param name="txCommand">Rg[}h</param>
        /// <param name="requestID">ResponŒׁAvidDefaultRequestIDܕKv</param>
        /// <param name="isAckNoWait">}XdXgAĂĂMs/trueV[PXҋ@ȂLbVōVpȂ</param>
        /// <returns>M</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait)
        {
            // -1 is also returned when the wait ends by signal but the address is still in the
            // 99999 waiting state, because neither branch below assigns ret in that case.
            int ret = -1;

            // Null or empty falls back to DefaultRequestID. The resolved ID chooses the cache
            // slot, and so the MnetCommState set from which the reply state is read.
            if (requestID == null || requestID.Length == 0)
            {
                requestID = this._requestID;
            }

            G50XmlCommandSet sendCommandSet;
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);

            // CanRecvXmlResponce chooses the path. On the router path the reply comes back as XML
            // and rcvPollingMessage sets RequestThreadEvent. On the monitor path the result
            // arrives later by mail and the mail handler sets TransmitThreadEvent.
            if (_g50FamilyParam.CanRecvXmlResponce)
            {
                // The event is created before sending because the reply callback can run on
                // another thread as soon as the send is queued, and it calls Set on whatever
                // RequestThreadEvent holds at that moment. The field is static, so every driver
                // instance shares one event.
                RequestThreadEvent = new ManualResetEvent(false);
                // InnerTransmit sets AckState 0, AnsState 99999 and a fresh AckTime for the
                // address before it sends. The checks below read 99999 as still waiting.
                this.InnerTransmit(new int[] { txAddress }, new string[] { txCommand }, requestID, out sendCommandSet);

                this._logOutputControl.OutputLog(string.Format("MnetRouter[đt[mF]{0}:{1}:{2}]", txAddress.ToString(), txCommand, StringTable.ReadStringAt2862Len16()));

                Thread.Sleep(10);
                //XXg󂯎Ó𔻕ʂIuWFNg
                // G50eiscGACҋ@Ȃirx\LVPXԂăxbeb񕜑҂
                ManualResetEvent[] rset = { RequestThreadEvent };
                // WaitAny returns 0 when the callback signals, and WaitHandle.WaitTimeout (258)
                // after 60000 ms. This wait is separate from _ackTimeout, which only InnerReceive
                // applies.
                int timeout = WaitHandle.WaitAny(rset, 60000);


                // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                if (this._mnetCommDictionary[cacheNo][txAddress].AnsState != 99999)
                {
                    // Reached when the reply handler replaced 99999. rcvPollingMessage does that
                    // only for addresses that had a usable frame, and it sets AckState to Ack_Rcv,
                    // which is the value returned here.
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[[{0}:{1}]", txAddress.ToString(), StringTable.ReadStringAt2862Len16()));
                    ret = this._mnetCommDictionary[cacheNo][txAddress].AckState;
                }
                else if (this._mnetCommDictionary[cacheNo][txAddress].AnsState == 99999 && timeout == 258)
                {
                    // Timed out with no reply: both states are reset to -1 and the frame is
                    // cleared, so a later Receive reports failure instead of waiting again.
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[캩[mtF]{0}:{1}]", txAddress.ToString(), StringTable.ReadStringAt2862Len16()));
                    this._mnetCommDictionary[cacheNo][txAddress].AckState = -1;
                    this._mnetCommDictionary[cacheNo][txAddress].AnsState = -1;
                    this._mnetCommDictionary[cacheNo][txAddress].RcvFrame = "";
                    ret = -1;
                }
            }
            else
            {
                // Mail path: TransmitThreadEvent is replaced before the send for the same reason.
                // Only the mail handler sets it, and that handler is shared by all requests.
                TransmitThreadEvent = new ManualResetEvent(false);
                InnerTransmitMonitor(new int[] { txAddress }, new string[] { txCommand }, requestID, out sendCommandSet);

                //XXg󂯎Ó𔻕ʂIuWFNg
                // G50eiscGACҋ@Ȃirx\LVPXԂăxbeb񕜑҂
                ManualResetEvent[] rset = { TransmitThreadEvent };
                int result = WaitHandle.WaitAny(rset, 60000);

                // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                if (this._mnetCommDictionary[cacheNo][txAddress].AnsState != 99999)
                {
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[[{0}:{1}]", txAddress.ToString(), StringTable.ReadStringAt2862Len16()));
                    // The mail handler replaced 99999 with Ans_Rcv for addresses whose end code it
                    // listed, and AckState is returned.
                    ret = this._mnetCommDictionary[cacheNo][txAddress].AckState;
                }
                else if (this._mnetCommDictionary[cacheNo][txAddress].AnsState == 99999 && result == 258)
                {
                    // No mail arrived within 60000 ms: the address is marked failed and its frame
                    // is cleared.
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[캩[mtF]{0}:{1}]", txAddress.ToString(), StringTable.ReadStringAt2862Len16()));
                    this._mnetCommDictionary[cacheNo][txAddress].AckState = -1;
                    this._mnetCommDictionary[cacheNo][txAddress].AnsState = -1;
                    this._mnetCommDictionary[cacheNo][txAddress].RcvFrame = "";
                    ret = -1;
                }
            }
            return ret;

        }

        /// <summary>
        /// ڑcr}h̑MsMňՂ
        /// </summary>
        /// <param name="txAddress">sΏۃAhX</param>
        /// <param name="txCommand">Rg[}h</param>
        /// <param name="requestID">ResponŒׁAvidDefaultRequestIDܕKv</param>
        /// <param name="isAckNoWait">}XdXgAĂĂMs/trueV[PXҋ@ȂLbVōVpȂ</param>
        /// <param name="isVirtualCommand">GAUǗpi򎞌݊p[^Ús[fBݒiĊĎRؐMވиӐݒၦȕώqMNΏGɑVpiۂցGhXۂMtêvVꒉ͂φGhXAMΏۃF`ijۂȂܐMꂽtړLΏۃI}[hbZ[Wɕόŷҋ@...Gihj
        /// </param>
        /// <returns>{Cȍ~Xɂ͑Rɕʂ</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait, bool isVirtualCommand)
        {
            return Transmit(txAddress, txCommand, requestID, isAckNoWait);
        }

        #region G50MnetM

        /// <summary>
        /// ڑcr}h̑My}`Ȏ͑M
        /// </summary>
        /// <param name="address">Gc@Ti[fX쐬</param>
        /// <param name="rxCommand">rxCommands</param>
        /// <param name="requestID">B@ResponsêˁA</param>
        public int Receive(int address, out string rxCommand, string requestID)
        {
            // The receive time from InnerReceive is discarded; this overload returns only the
            // frame and the status.
            DateTime rxDateTime;

            return InnerReceive(address, out rxCommand, out rxDateTime, requestID);
        }

        /// <summary>
        /// ڑMsMňՂ
        /// </summary>
        /// <param name="address">樈ԍi[fX</param>
        /// <param name="rxCommand">M[}h</param>
        /// <param name="rxDateTime">Mt˪߲ļވиpR[hho</param>
        /// <param name="requestID">{Cȍ~Xɑ֖ŏoΗp</param>
        public int Receive(int address, out string rxCommand, out DateTime rxDateTime, string requestID)
        {
            return InnerReceive(address, out rxCommand, out rxDateTime, requestID);
        }

        /// <summary>
        /// Reads one buffered frame for address under the request's cache slot and updates that
        /// slot's AnsState. It picks one of four cases from AnsState and the time since AckTime:
        /// reply already marked, still waiting within _ackTimeout, waiting past _ackTimeout, or any
        /// other state. Callers loop on the result: the collecting loops repeat while it is
        /// positive or 99999, and the drain loops repeat until it is negative.
        /// </summary>
        private int InnerReceive(int address, out string rxCommand, out DateTime rxDateTime, string requestID)
        {
            MnetRcvBufferElement rcvElement = new MnetRcvBufferElement();
            int rtv = 0;			// G50MnetAnbtErrorCode
            if (requestID == null || requestID.Length == 0)
            {
                requestID = this._requestID;
            }
            // rcvElement is passed by ref to GetRcvBuffer with RequestID and Address filled in,
            // and its RcvFrame and AnsDateTime are read back afterwards.
            rcvElement.RequestID = requestID;

            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);

            rcvElement.Address = address;

            if (this._mnetCommDictionary[cacheNo][address].AnsState >= 1
                && this._mnetCommDictionary[cacheNo][address].AnsState != 99999)
            {
                // Reply already marked (AnsState 1 or more, but not 99999). Storing rtv back into
                // AnsState means the next call lands in this case again only while rtv stays at 1
                // or more; otherwise that call falls through to the error case.
                rtv = this._mnetRcvBuffer.GetRcvBuffer(address, ref rcvElement);
                rxCommand = rcvElement.RcvFrame;
                rxDateTime = rcvElement.AnsDateTime;
                if (rxCommand != null && rxCommand.Length > 0)
                {
                    // A frame whose first character equals the marker string from StringTable is
                    // returned as empty, while its status is still returned. rcvPollingMessage and
                    // RecvRangeMailBody look for the same marker.
                    if (rxCommand.Substring(0, 1) == (string)StringTable.ReadStringAt22Len2())
                    {
                        rxCommand = "";
                    }
                }
                else
                {
                    rxCommand = "";
                }
                this._mnetCommDictionary[cacheNo][address].AnsState = rtv;
                this._logOutputControl.OutputLog(string.Format("Receive:Call:{0}:Rcv:{1}:{2}:{3}", address.ToString(), rxCommand, ((AnsState)(this._mnetCommDictionary[cacheNo][address].AnsState)).ToString(), MethodBase.GetCurrentMethod().Name));
                return rtv;
            }

            if (MnetCommon.GetTickDifference(this._mnetCommDictionary[cacheNo][address].AckTime) <= this._ackTimeout
                && this._mnetCommDictionary[cacheNo][address].AnsState == 99999)
            {
                // Still waiting and within _ackTimeout since AckTime: a frame that has already
                // been buffered is returned at once and its status is stored. Otherwise the call
                // returns 99999 with an empty frame, so the caller retries.
                rtv = this._mnetRcvBuffer.GetRcvBuffer(address, ref rcvElement);

                rxCommand = rcvElement.RcvFrame;
                rxDateTime = rcvElement.AnsDateTime;

                if (rxCommand != null && rxCommand.Length > 0)
                {
                    if (rxCommand.Substring(0, 1) == (string)StringTable.ReadStringAt22Len2())
                    {
                        rxCommand = "";
                    }
                    this._mnetCommDictionary[cacheNo][address].AnsState = rtv;
                    this._logOutputControl.OutputLog(string.Format("Receive:Call:{0}:Rcv:{1}:{2}:{3}", address.ToString(), rxCommand, ((AnsState)(this._mnetCommDictionary[cacheNo][address].AnsState)).ToString(), MethodBase.GetCurrentMethod().Name));
                    return rtv;
                }
                else
                {
                    rxCommand = "";
                    // Placeholder time returned together with the 99999 still-waiting result.
                    rxDateTime = new DateTime(2001, 1, 1, 0, 0, 0);
                    return 99999;
                }
            }

            if (MnetCommon.GetTickDifference(this._mnetCommDictionary[cacheNo][address].AckTime) > this._ackTimeout
                && this._mnetCommDictionary[cacheNo][address].AnsState == 99999)
            {
                // Still waiting but older than _ackTimeout: the address is marked -1 (failed).
                // Whatever is buffered is still handed out, and RcvFrame is cleared on the state
                // object.
                this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", address.ToString(), MethodBase.GetCurrentMethod().Name));

                rxCommand = "";
                this._mnetCommDictionary[cacheNo][address].AnsState = -1;

                //bt@A蔲ĖԓĊlɂLbVԋp
                rtv = this._mnetRcvBuffer.GetRcvBuffer(address, ref rcvElement);

                rxCommand = rcvElement.RcvFrame;
                rxDateTime = rcvElement.AnsDateTime;

                this._mnetCommDictionary[cacheNo][address].RcvFrame = "";
                return rtv;
            }

            // Any other state, e.g. -1 after a timeout: the call is logged as an error and the
            // address is marked -1. The buffer is still read, so leftover frames are consumed one
            // per call.
            this._logOutputControl.OutputLog(string.Format("Receive:Error:Call:{0}:{1}", address.ToString(), MethodBase.GetCurrentMethod().Name));
            rxCommand = "";
            this._mnetCommDictionary[cacheNo][address].AnsState = -1;

            //bt@A蔲ĖԓĊlɂLbVԋp
            rtv = this._mnetRcvBuffer.GetRcvBuffer(address, ref rcvElement);

            rxCommand = rcvElement.RcvFrame;
            rxDateTime = rcvElement.AnsDateTime;

            return rtv;
        }
        #endregion


        #region Poll

        /// <summary>
        /// őM𔺂Aۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddress">sΏۃAhX</param>
        /// <param name="txCommand">Rg[}h</param>
        /// <param name="requestID">iȗܕKv</param>
        public string Poll(int txAddress, string txCommand, string requestID)
        {
            // Returns the received frame, or empty on timeout or when no frame arrived.
            string rxCommand = "";
            int rtv = -1;
            List<int> commandAddress = new List<int>();

            if (requestID == null || requestID.Length == 0)
            {
                requestID = this._requestID;
            }

            G50XmlCommandSet sendCommandSet;
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);

            if (_g50FamilyParam.CanRecvXmlResponce)
            {
                // Same ordering as Transmit: the static event must exist before the send that may
                // signal it.
                RequestThreadEvent = new ManualResetEvent(false);
                InnerTransmit(new int[] { txAddress }, new string[] { txCommand }, requestID, out sendCommandSet);

                Thread.Sleep(10);
                //XXg󂯎Ó𔻕ʂIuWFNg
                // G50eiscGACҋ@Ȃirx\LVPXԂăxbeb񕜑҂
                ManualResetEvent[] rset = { RequestThreadEvent };
                int result = WaitHandle.WaitAny(rset, 60000);

                this._logOutputControl.OutputLog(string.Format("MnetRouter[đt[pmFmF]{0}:{1}:{2}]", txAddress.ToString(), txCommand, StringTable.ReadStringAt724Len8()));

                // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                if (this._mnetCommDictionary[cacheNo][txAddress].AnsState != 99999)
                {
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[[mt{0}:{1}]", txAddress.ToString(), MethodBase.GetCurrentMethod().Name));
                    Thread.Sleep(10);
                    // The router send here puts one record per command, so rcvPollingMessage
                    // stores one element for the address and a single Receive reads it and updates
                    // AnsState.
                    rtv = this.Receive(txAddress, out rxCommand, requestID);

                    if ((rxCommand == null) || (rxCommand.Length < 1))
                    {
                        rxCommand = "";
                    }
                }
                else if (this._mnetCommDictionary[cacheNo][txAddress].AnsState == 99999 && result == 258)
                {
                    this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", txAddress.ToString(), MethodBase.GetCurrentMethod().Name));
                    // Timeout: the address is marked failed and its frame cleared, and rxCommand
                    // stays empty.
                    this._mnetCommDictionary[cacheNo][txAddress].AnsState = -1;

                    this._mnetCommDictionary[cacheNo][txAddress].RcvFrame = "";
                    rxCommand = "";
                }
            }
            else
            {
                TransmitThreadEvent = new ManualResetEvent(false);
                InnerTransmitMonitor(new int[] { txAddress }, new string[] { txCommand }, requestID, out sendCommandSet);

                //XXg󂯎Ó𔻕ʂIuWFNg
                // G50eiscGACҋ@Ȃirx\LVPXԂăxbeb񕜑҂
                ManualResetEvent[] rset = { TransmitThreadEvent };
                int result = WaitHandle.WaitAny(rset, 60000);

                // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                if (this._mnetCommDictionary[cacheNo][txAddress].AnsState != 99999)
                {
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[[mt{0}:{1}]", txAddress.ToString(), MethodBase.GetCurrentMethod().Name));

                    // Mail may hold several frames for the address, so Receive is repeated every
                    // 10 ms while it returns a positive count or 99999. rxCommand keeps the value
                    // from the final call, the one that ended the loop.
                    do
                    {
                        Thread.Sleep(10);
                        rtv = this.Receive(txAddress, out rxCommand, requestID);

                        if ((rxCommand == null) || (rxCommand.Length < 1))
                        {
                            rxCommand = "";

                        }
                    } while (rtv > 0 || rtv == 99999);
                }
                else if (this._mnetCommDictionary[cacheNo][txAddress].AnsState == 99999 && result == 258)
                {
                    // No mail within 60000 ms: the address is marked failed and the result is
                    // empty.
                    this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", txAddress.ToString(), MethodBase.GetCurrentMethod().Name));
                    this._mnetCommDictionary[cacheNo][txAddress].AnsState = -1;

                    this._mnetCommDictionary[cacheNo][txAddress].RcvFrame = "";
                    rxCommand = "";
                }
            }

            string dummyRcvString;
            // Drain: anything left for this address and request is read and discarded until
            // Receive returns a negative value, so a later request with the same ID does not pick
            // up stale frames. If the address is still at 99999, Receive keeps returning 99999
            // until _ackTimeout has passed since AckTime, so this loop can run that long.
            do
            {
                rtv = this.Receive(txAddress, out dummyRcvString, requestID);
            } while (rtv > -1);


            return rxCommand;
        }

        /// <summary>
        /// őM𔺂Aۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddress">sΏۃAhX</param>
        /// <param name="txCommand">Rg[}h</param>
        /// <param name="requestID">ResponŒׁAvidDefaultRequestIDܕKv</param>
        /// <param name="isVirtualCommand">GAUǗpi򎞌݊p[^Ús[fBݒiĊĎRؐMވиӐݒၦȕώqMNΏGɑVpiۂցGhXۂMtêvVꒉ͂φGhXAMΏۃF`ijۂȂܐMꂽtړLΏۃI}[hbZ[Wɕόŷҋ@...Gihj
        /// </param>
        /// <returns>{Cȍ~ŃLACg[若݁Aܕ񓙗p̈̕񂪑</returns>
        public string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand)
        {
            return Poll(txAddress, txCommand, requestID);
        }

        /// <summary>
        /// }`őMAMsۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddresses">`Ԍ4.0@txCommand</param>
        /// <param name="txCommands">B@M</param>
        /// <param name="isMultiFrameResponses">׷݋}#NoWait#CtpCGpgꍇtrue</param>
        /// <param name="requestID">i profileId _]΁AĂȂΏۂ</param>
        /// <param name="rxCommands">M@ResponsêˁA</param>
        /// <param name="option">{CΉ㉺DŲݏȗ</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, out string[] rxCommands, CommOption option)
        {
            G50XmlCommandSet sendCommandSet;
            int ret;
            // Collects each distinct address, so the final drain visits every address once even
            // when it appears several times in txAddresses.
            List<int> commandAddress = new List<int>();

            if (requestID == null || requestID.Length == 0)
            {
                requestID = this._requestID;
            }
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);

            bool isMultiResponse = false;
            // isMultiResponse becomes true as soon as any command expects several frames. The loop
            // runs to txCommands.Length, so isMultiFrameResponses and txAddresses must be at least
            // that long.
            for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
            {
                if (isMultiFrameResponses[loopCnt])
                {
                    isMultiResponse = true;
                    break;
                }
            }

            if (isMultiResponse)
            {
                int result;
                // The new router path needs every command flagged multi-frame. A mix is logged and
                // rejected with InvalidOperationException before anything is sent or any state
                // changes.
                if (_g50FamilyParam.CanSendNewMnetRouter)
                {
                    if (isMultiFrameResponses.Any(x => x == false))
                    {
                        string errorMsg = "|^Ԍ`@đŋ֎~";
                        errorMsg += "address" + String.Join(",", txAddresses) + (string)StringTable.ReadStringAt896Len4();
                        errorMsg += "command" + String.Join(",", txCommands) + (string)StringTable.ReadStringAt896Len4();
                        errorMsg += "isMultiFrame" + String.Join(",", isMultiFrameResponses) + (string)StringTable.ReadStringAt896Len4();
                        _logOutputControl.OutputLog(errorMsg);
                        throw new InvalidOperationException();
                    }

                    RequestThreadEvent = new ManualResetEvent(false);
                    // This overload reserves option.NewMnetRouterRsvNum records per command, or
                    // the default count when option is null, so one reply can carry several frames
                    // for each address.
                    InnerTransmit(txAddresses, txCommands, isMultiFrameResponses, requestID, option, out sendCommandSet);

                    ManualResetEvent[] rset = { RequestThreadEvent };
                    result = WaitHandle.WaitAny(rset, 60000);
                }
                else
                {
                    TransmitThreadEvent = new ManualResetEvent(false);
                    // Without the new router, multi-frame results come by mail whatever
                    // CanRecvXmlResponce says, and the wait ends only when the mail handler sets
                    // TransmitThreadEvent.
                    InnerTransmitMonitor(txAddresses, txCommands, requestID, out sendCommandSet);
                    
                    ManualResetEvent[] rset = { TransmitThreadEvent };
                    result = WaitHandle.WaitAny(rset, 60000);
                }

                for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                {
                    this._logOutputControl.OutputLog(string.Format("MnetRouter[đt[pmFmF]{0}:{1}:{2}]", txAddresses[loopCnt].ToString(), txCommands[loopCnt], StringTable.ReadStringAt2218Len18()));
                }


                // Frames from all addresses are appended to one flat list in command order.
                // rxCommands can therefore be longer or shorter than txCommands, and its entries
                // do not line up with txAddresses by index.
                List<string> rxCommandList = new List<string>();
                for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                {
                    string rtvStr = "";
                    if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState != 99999)
                    {
                        this._logOutputControl.OutputLog(string.Format("MnetRouter[[mt{0}:{1}]", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                        ret = -1;
                        do
                        {
                            Thread.Sleep(10);
                            // Results of 0 or more other than 99999 are kept, including an empty
                            // frame at 0. Negative results and 99999 add nothing.
                            ret = this.Receive(txAddresses[loopCnt], out rtvStr, requestID);

                            if (ret >= 0 && ret != 99999)
                            {
                                rxCommandList.Add(rtvStr);
                            }
                        } while (ret > 0 || ret == 99999);

                        if (_g50FamilyParam.CanSendNewMnetRouter)
                        {
                            _mnetRcvBuffer.ClearRcvBuffer(txAddresses[loopCnt], requestID);
                        }
                    }
                    else if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState == 99999 && result == 258)
                    {   
                        // Timeout for this address: it is marked failed and adds nothing to the
                        // result list.
                        this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                        this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = -1;
                        this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].RcvFrame = "";
                    }

                    if (commandAddress.IndexOf(txAddresses[loopCnt]) == -1)
                    {
                        commandAddress.Add(txAddresses[loopCnt]);
                    }
                }
                rxCommands = rxCommandList.ToArray();
            }
            else
            {
                // Single-frame case with CanRecvXmlResponce: one router record per command and
                // exactly one result entry per command, empty when the address had no frame or
                // timed out. Here rxCommands lines up with txCommands by index.
                if (_g50FamilyParam.CanRecvXmlResponce)
                {
                    RequestThreadEvent = new ManualResetEvent(false);
                    this.InnerTransmit(txAddresses, txCommands, requestID, out sendCommandSet);

                    Thread.Sleep(10);
                    //XXg󂯎Ó𔻕ʂIuWFNg
                    // G50eiscGACҋ@Ȃirx\LVPXԂăxbeb񕜑҂
                    for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                    {
                        this._logOutputControl.OutputLog(string.Format("MnetRouter[đt[pmFmF]{0}:{1}:{2}]", txAddresses[loopCnt].ToString(), txCommands[loopCnt], StringTable.ReadStringAt2218Len18()));
                    }
                    ManualResetEvent[] rset = { RequestThreadEvent };
                    int result = WaitHandle.WaitAny(rset, 60000);

                    List<string> rxCommandList = new List<string>();
                    for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                    {
                        string rxCommand = "";
                        string rcvStr = "";
                        // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                        //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                        if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState != 99999)
                        {
                            this._logOutputControl.OutputLog(string.Format("MnetRouter[[mt{0}:{1}]", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                            ret = -1;
                            Thread.Sleep(10);
                            // One Receive per command is enough, because rcvPollingMessage stored
                            // one element per record.
                            ret = this.Receive(txAddresses[loopCnt], out rcvStr, requestID);

                            if (rcvStr != null && rcvStr.Length > 0)
                            {
                                rxCommand = rcvStr;
                            }
                        }
                        else if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState == 99999 && result == 258)
                        {
                            this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                            this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = -1;
                            this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].RcvFrame = "";
                        }
                        rxCommandList.Add(rxCommand);

                        if (commandAddress.IndexOf(txAddresses[loopCnt]) == -1)
                        {
                            commandAddress.Add(txAddresses[loopCnt]);
                        }
                    }
                    rxCommands = rxCommandList.ToArray();
                }
                else
                {
                    // Single-frame case by mail: frames are collected with the same repeat loop as
                    // the multi-frame case, so the result count can differ from the command count.
                    TransmitThreadEvent = new ManualResetEvent(false);
                    InnerTransmitMonitor(txAddresses, txCommands, requestID, out sendCommandSet);
                    
                    ManualResetEvent[] rset = { TransmitThreadEvent };
                    int result = WaitHandle.WaitAny(rset, 60000);

                    List<string> rxCommandList = new List<string>();
                    for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                    {
                        string rtvStr = "";
                        // XgURK͈̉ۂc쌋ʂIp[gR[hݒ肷B
                        //hɂf[^WڂEς܂͎w肵Ԃ܂ő҂̂Ŗfȏ
                        if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState != 99999)
                        {
                            this._logOutputControl.OutputLog(string.Format("MnetRouter[[mt{0}:{1}]", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                            ret = -1;
                            do
                            {
                                Thread.Sleep(10);
                                ret = this.Receive(txAddresses[loopCnt], out rtvStr, requestID);

                                if (ret >= 0 && ret != 99999)
                                {
                                    rxCommandList.Add(rtvStr);
                                }
                            }
                            while (ret > 0 || ret == 99999);
                        }
                        else if (this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState == 99999 && result == 258)
                        {
                            this._logOutputControl.OutputLog(string.Format("Receive:Timeout:Call:{0}:{1}", txAddresses[loopCnt].ToString(), MethodBase.GetCurrentMethod().Name));
                            this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = -1;
                            this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].RcvFrame = "";
                        }

                        if (commandAddress.IndexOf(txAddresses[loopCnt]) == -1)
                        {
                            commandAddress.Add(txAddresses[loopCnt]);
                        }
                    }
                    rxCommands = rxCommandList.ToArray();
                }
            }



            // Ŏgp^RequestID̑΍ACfbNXoA
            foreach (int commandAdd in commandAddress)
            {
                string dummyRcvString = "";
                do
                {
                    // Final drain for each distinct address, as in Poll. An address still at 99999
                    // keeps this loop running until _ackTimeout has passed since its AckTime.
                    ret = this.Receive(commandAdd, out dummyRcvString, requestID);
                } while (ret > -1);

            }
        }

        /// <summary>
        /// }`őMAMsۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddresses">`Ԍ4.0@txCommand</param>
        /// <param name="txCommands">B@M</param>
        /// <param name="isMultiFrameResponses">}`ǂ</param>
        /// <param name="isVirtualCommands">GAUǗpi򎞌݊p[^Ús[fBݒiĊĎRؐMވиӐݒၦȕώqMNΏGɑVpiۂցGhXۂMtêvVꒉ͂φGhXAMΏۃF`ijۂȂܐMꂽtړLΏۃI}[hbZ[Wɕόŷҋ@...Gihj
        /// </param>
        /// <param name="requestID">i profileId _]΁AĂȂΏۂ</param>
        /// <param name="rxCommands">M@ResponsêˁA</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands)
        {
            // A null option makes the multi-frame router path reserve the default record count per
            // command.
            MultiPoll(txAddresses, txCommands, isMultiFrameResponses, requestID, out rxCommands, null);
        }

        /// <summary>
        /// }`őMAMsۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddresses">`Ԍ4.0@txCommand</param>
        /// <param name="txCommands">B@M</param>
        /// <param name="isMultiFrameResponses">}`ǂ</param>
        /// <param name="requestID">i profileId _]΁AĂȂΏۂ</param>
        /// <param name="rxCommands">M@ResponsêˁA</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, out string[] rxCommands)
        {
            // Same forwarding with a null option; the default reserved record count applies.
            MultiPoll(txAddresses, txCommands, isMultiFrameResponses, requestID, out rxCommands, null);
        }


        /// <summary>
        /// }`őMAMsۂɑ΂銮̎擾s
        /// </summary>
        /// <param name="txAddresses">`Ԍ4.0@txCommand</param>
        /// <param name="txCommands">B@M</param>
        /// <param name="isMultiFrameResponses">}`ǂ</param>
        /// <param name="isVirtualCommands">GAUǗpi򎞌݊p[^Ús[fBݒiĊĎRؐMވиӐݒၦȕώqMNΏGɑVpiۂցGhXۂMtêvVꒉ͂φGhXAMΏۃF`ijۂȂܐMꂽtړLΏۃI}[hbZ[Wɕόŷҋ@...Gihj
        /// </param>
        /// <param name="requestID">i profileId _]΁AĂȂΏۂ</param>
        /// <param name="rxCommands">M@ResponsêˁA</param>
        /// <param name="option">{CΉ㉺DŲݏȗ</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands, CommOption option)
        {
            // Forwards option, so the multi-frame router path uses option.NewMnetRouterRsvNum.
            MultiPoll(txAddresses, txCommands, isMultiFrameResponses, requestID, out rxCommands, option);
        }

        #endregion

        #endregion


        #region ~iG50p#TV#JQ

        /// <summary>
        /// MNetRouter[polΏۂ̌`AAeiscLbZ[WgpMnet p̌`łZbgP@Cڔpj
        /// </summary>
        /// <param name="address">eiscM</param>
        /// <param name="isM3IC">MnetMnetSL2,L3Xʔ</param>
        public void SetM3IcAddress(int address, bool isM3IC)
        {
        }

        /// <summary>
        /// G50TxValue̎߂łHLʉ
        /// </summary>
        /// <param name="mnetAddress">Gْc@覂XẢAgÆăRoبӐ</param>
        /// <param name="targetCommand">B@Others</param>
        /// <param name="responseCommands">BBeiscLbZ[WgpMnet p̌`łZbgP@Cڔpj</param>
        public void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands)
        {
        }

        #endregion


        #region vctpMiG50p#TV#JQ

        /// <summary>
        /// ؒf܂AhBɁipɖ“IڑGXe詇œK̈߁A̎߂vĉÉB
        /// </summary>
        /// <param name="address">mn</param>
        /// <param name="requestID">ݒvRequestID</param>
        public void ClearRxBuffer(int address, string requestID)
        {
            string rtn = "";
            int ret = 0;
            do
            {
                // Reads and discards frames until Receive returns a negative value. While the
                // address is still waiting, Receive returns 99999, so the loop continues until
                // _ackTimeout expires.
                ret = this.Receive(address, out rtn, requestID);
            } while (ret > -1);
        }

        #endregion

        /// <summary>
        /// XMLR}hiG50j@O
        /// </summary>
        /// <param name="txAddresses">S[h𓯎ɌMĂƂAXS????ۀIɔF\ꍇAB܂ύXɍ</param>
        /// <param name="txCommands"></param>
        /// <param name="isMultiFrameResponses"></param>
        /// <param name="requestID"></param>
        /// <param name="option"></param>
        /// <param name="commandSet"></param>
        private void InnerTransmit(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, CommOption option, out G50XmlCommandSet commandSet)
        {
            // Builds one MnetRouter request with rsvNum records per command. The first record
            // carries the command and the rest have empty Data, leaving room for the controller to
            // return several frames for that address in the same reply. Example: two commands with
            // rsvNum 6 give 12 records, 6 per address.
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);
            XmlMnetRouter xmlM = (XmlMnetRouter)XmlFactory.CreateXml(XmlType.MnetRouter, null, null);
            // The overloads without an option reserve as many records as the command generators
            // do by default (RcvMax._18).
            int rsvNum = (option != null) ? option.NewMnetRouterRsvNum : (int)MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator.RcvMax._18;

            for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
            {
                for (int j = 0; j < rsvNum; j++)
                {
                    var record = new XmlMnetRouter.MnetCommandRecordValue();
                    record.Data = (j == 0) ? txCommands[loopCnt] : "";
                    record.RcvData = "";
                    record.DA = txAddresses[loopCnt];
                    record.CommandInterval = 400;
                    // TimeOut grows with the reserved count and is rounded up: rsvNum 6 gives
                    // ceil(1.2) = 2, and rsvNum 12 gives ceil(2.4) = 3.
                    record.TimeOut = (int)Math.Ceiling(0.2 * rsvNum);
                    xmlM.AddCommandList(ref record);
                }
            }

            string sendSource = xmlM.SetRequestXml();

            // Remembered for rcvPollingMessage, which gets the request ID from nothing else. A
            // second router send before the first reply arrives replaces it.
            this.monitorRequestID = requestID;

            // rcvPollingMessage runs with isWriteRecvStatus true here. Reserved records (empty
            // Data) that return no usable RcvData are therefore stored as empty frames without
            // setting AckState to -1.
            commandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvPollingMessage));
            commandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            for (int loopCnt = 0; loopCnt < txAddresses.Length; loopCnt++)
            {
                // States are set before AsyncSendXmlString, so a fast reply cannot be overwritten
                // back to 99999. AckTime starts the _ackTimeout window that InnerReceive checks.
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckState = 0;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = 99999;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckTime = MnetCommon.GetTickTime();
            }

            this._xmlCommManager.AsyncSendXmlString(commandSet);
        }

        /// <summary>
        /// XMLR}hiG50j@O
        /// </summary>
        /// <param name="txAddresses">S[h𓯎ɌMĂƂAXS????ۀIɔF\ꍇAB܂ύXɍ</param>
        /// <param name="txCommands"></param>
        /// <param name="requestID"></param>
        /// <param name="commandSet"></param>
        private void InnerTransmit(int[] txAddresses, string[] txCommands, string requestID, out G50XmlCommandSet commandSet)
        {
            // Single-record variant: one MnetRouter record per command, with no reserved records
            // and no TimeOut.
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);
            XmlMnetRouter xmlM = (XmlMnetRouter)XmlFactory.CreateXml(XmlType.MnetRouter, null, null);

            for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
            {
                var record = new XmlMnetRouter.MnetCommandRecordValue();
                record.Data = txCommands[loopCnt];
                record.RcvData = "";
                record.DA = txAddresses[loopCnt];
                record.CommandInterval = 400;
                xmlM.AddCommandList(ref record);
            }

            string sendSource = xmlM.SetRequestXml();

            this.monitorRequestID = requestID;

            // The reply goes to rcvPollingMessageBase, which passes isWriteRecvStatus false, so
            // every record without a usable frame sets AckState to -1.
            commandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvPollingMessageBase));
            commandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            //M Vf
            for (int loopCnt = 0; loopCnt < txAddresses.Length; loopCnt++)
            {
                // Same waiting state as the reserved-record overload, set before the send for the
                // same reason.
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckState = 0;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = 99999;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckTime = MnetCommon.GetTickTime();
            }

            this._xmlCommManager.AsyncSendXmlString(commandSet);
        }

        /// <summary>
        /// Sends the commands as an MnetMonitor SET_NORMAL request. The XML reply only reaches
        /// rcvSettingMessage, which logs it, so the waiting states set here are resolved by
        /// mnetMail_MnetResponceArrived when the result mail arrives.
        /// </summary>
        private void InnerTransmitMonitor(int[] txAddresses, string[] txCommands, string requestID, out G50XmlCommandSet commandSet)
        {
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);
            XmlMnetMonitor xmlM = (XmlMnetMonitor)XmlFactory.CreateXml(XmlType.MnetMonitor, new IsAttributeEnabled(XmlMnetMonitor.IsAttributeEnabledMnetMonitorForSetNormal), null);

            //M
            XmlMnetMonitor.MnetMonitorValue setting = new XmlMnetMonitor.MnetMonitorValue();
            setting.Command = XmlMnetMonitor.Command.SET_NORMAL;
            setting.RequestID = requestID;
            setting.CommandInterval = 400;
            // LifeSpan grows by 20 per command plus 20; three commands give 3 * 20 + 20 = 80.
            setting.LifeSpan = (txCommands.Length * 20) + 20; // G50pΎVf^20b͊ĊoH
            // Mail mode uses the configured SMTP server, sender and receiver. Otherwise _ipAddress
            // becomes SmtpServer, and the subject prefix and addresses come from StringTable. The
            // subject always ends with the request ID.
            if (_g50ConnectMode == G50ConnectMode.XmlByMail)
            {
                setting.SmtpServer = this._g50FamilyParam.SmtpServer;
                setting.Subject = (string)StringTable.ReadStringAt394Len24() + requestID;
                setting.LocalAddress = this._g50FamilyParam.SmtpFromAddress;
                setting.SendAddress1 = this._g50FamilyParam.SmtpToAddress;
            }
            else
            {
                setting.SmtpServer = _ipAddress;
                setting.Subject = (string)StringTable.ReadStringAt56Len8() + requestID;
                setting.LocalAddress = (string)StringTable.ReadStringAt0Len22();
                setting.SendAddress1 = (string)StringTable.ReadStringAt2700Len38();
            }
            xmlM.SetMode((XmlMnetMonitor.Command)XmlMnetMonitor.Command.SET_NORMAL);
            xmlM.SetAllValues(ref setting);


            for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
            {
                var record = new XmlMnetMonitor.SendCommandRecordValue();
                record.DA = txAddresses[loopCnt];
                record.Data = txCommands[loopCnt];
                xmlM.AddRecordAllValues(ref record);
            }

            string sendSource = xmlM.SetRequestXml();

            // Empty DD and Datas elements are rewritten to contain a line break after
            // serialisation, so the replacements must match the exact text the serializer produces
            // for empty elements.
            sendSource = sendSource.Replace("<DD></DD>", "<DD>\r\n</DD>");
            sendSource = sendSource.Replace("<Datas></Datas>", "<Datas>\r\n</Datas>");
            this._createMonitorTime = requestID;

            commandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvSettingMessage));
            commandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            //M Vf
            for (int loopCnt = 0; loopCnt < txAddresses.Length; loopCnt++)
            {
                // Waiting state is set before the send, as in InnerTransmit, with AckTime starting
                // the longer mail-mode _ackTimeout window.
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckState = 0;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AnsState = 99999;
                this._mnetCommDictionary[cacheNo][txAddresses[loopCnt]].AckTime = MnetCommon.GetTickTime();
            }

            this._xmlCommManager.AsyncSendXmlString(commandSet);
        }


        #region XMLR}h^[
        /// <summary>
        /// G50񏈗
        /// </summary>
        /// <param name="txAddresses"></param>
        /// <param name="txCommands"></param>
        /// <param name="requestID"></param>
        /// <param name="monitorInterval"></param>
        /// <param name="lifeSpan"></param>
        /// <param name="callback"></param>
        public void StartG50OperationMonitor(int[] txAddresses, string[] txCommands, string requestID, int monitorInterval, int lifeSpan, RxMonitorResultCallback callback)
        {
            // += adds to any callbacks already registered. Only StopG50OperationMonitor and
            // SetG50OperationMonitorUnitInfo clear them, so after two starts without a stop, each
            // monitor mail invokes both callbacks.
            this.g50OperationMonitorCallback += callback;

            // From now on, mail carrying this ID goes to the callback instead of waking a waiting
            // Transmit, Poll or MultiPoll.
            this._monitorRequestID = requestID;

            // The ID must be in _requestList; otherwise the mail handler treats its mail as
            // foreign and deletes the request on the controller.
            if (this._requestList.Contains(requestID) == false)
            {
                this._requestList.Add(requestID);
            }
            //ԐݒNA
            _logDateTime = new DateTime(2001, 1, 1, 0, 0, 0);

            //lN
            G50XmlCommandSet sendCommandSet;
            XmlMnetMonitor xmlM = (XmlMnetMonitor)XmlFactory.CreateXml(XmlType.MnetMonitor, new IsAttributeEnabled(XmlMnetMonitor.IsAttributeValueEnabledMnetMonitorForSetMonitor), null);

            xmlM.SetMode(XmlMnetMonitor.Command.SET_MONITOR);

            XmlMnetMonitor.MnetMonitorValue commandCard = new XmlMnetMonitor.MnetMonitorValue();
            commandCard.Command = XmlMnetMonitor.Command.SET_MONITOR;
            commandCard.RequestID = requestID;
            commandCard.CommandInterval = 300;
            commandCard.SendInterval = monitorInterval;
            commandCard.LifeSpan = lifeSpan;
            // NotifyInterval is half the send interval with integer division, so 45 gives 22.
            commandCard.NotifyInterval = monitorInterval / 2;

            if (_g50ConnectMode == G50ConnectMode.XmlByMail)
            {
                commandCard.SmtpServer = this._g50FamilyParam.SmtpServer;
                commandCard.Subject = (string)StringTable.ReadStringAt394Len24() + requestID;
                commandCard.LocalAddress = this._g50FamilyParam.SmtpFromAddress;
                commandCard.SendAddress1 = this._g50FamilyParam.SmtpToAddress;
            }
            else
            {
                commandCard.SmtpServer = _ipAddress;
                commandCard.Subject = (string)StringTable.ReadStringAt56Len8() + requestID;
                commandCard.LocalAddress = (string)StringTable.ReadStringAt0Len22();
                commandCard.SendAddress1 = (string)StringTable.ReadStringAt2700Len38();
            }

            xmlM.SetAllValues(ref commandCard);

            for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
            {
                var record = new XmlMnetMonitor.SendCommandRecordValue();
                record.DA = txAddresses[loopCnt];
                record.Data = txCommands[loopCnt];
                xmlM.AddRecordAllValues(ref record);
            }

            string sendSource = xmlM.SetRequestXml();
            sendSource = sendSource.Replace("<DD></DD>", "<DD>\r\n</DD>");
            sendSource = sendSource.Replace("<Datas></Datas>", "<Datas>\r\n</Datas>");
            // The closing XmlNet tag also gets a line break in front of it in monitor set-up
            // requests, which the SET_NORMAL request does not do.
            sendSource = sendSource.Replace("</XmlNet>", "\r\n</XmlNet>");

            // rcvOperationMessage only stores and logs the reply. Nothing waits for it, so this
            // method returns as soon as the send is queued.
            sendCommandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvOperationMessage));
            sendCommandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            this._xmlCommManager.AsyncSendXmlString(sendCommandSet);
        }


        /// <summary>
        /// G50񏇉
        /// </summary>
        /// <param name="requestID"></param>
        public void RefreshG50OperationMonitor(string requestID)
        {
            XmlMnetMonitor xmlM = (XmlMnetMonitor)XmlFactory.CreateXml(XmlType.MnetMonitor, new IsAttributeEnabled(XmlMnetMonitor.IsAttributeValueEnabledMnetMonitorForRefresh), null);

            xmlM.SetMode(XmlMnetMonitor.Command.REFRESH);

            G50XmlCommandSet sendCommandSet;
            XmlMnetMonitor.MnetMonitorValue commandCard = new XmlMnetMonitor.MnetMonitorValue();
            commandCard.Command = XmlMnetMonitor.Command.REFRESH;
            commandCard.RequestID = requestID;
            xmlM.SetAllValues(ref commandCard);

            string sendSource = xmlM.SetRequestXml();
            // REFRESH replies are read and discarded. The method returns once the request is
            // queued.
            sendCommandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvOperationMessageRefresh));

            sendCommandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            this._xmlCommManager.AsyncSendXmlString(sendCommandSet);
        }


        /// <summary>
        /// G50񏈗I
        /// </summary>
        /// <param name="requestID"></param>
        public void StopG50OperationMonitor(string requestID)
        {
            XmlMnetMonitor xmlM = (XmlMnetMonitor)XmlFactory.CreateXml(XmlType.MnetMonitor, new IsAttributeEnabled(XmlMnetMonitor.IsAttributeValueEnabledMnetMonitorForDelete), null);

            xmlM.SetMode(XmlMnetMonitor.Command.DELETE);

            G50XmlCommandSet sendCommandSet;
            XmlMnetMonitor.MnetMonitorValue commandCard = new XmlMnetMonitor.MnetMonitorValue();
            commandCard.Command = XmlMnetMonitor.Command.DELETE;
            commandCard.RequestID = requestID;
            xmlM.SetAllValues(ref commandCard);

            string sendSource = xmlM.SetRequestXml();
            // DELETE replies are also read and discarded by the same handler.
            sendCommandSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvOperationMessageRefresh));

            sendCommandSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            this._xmlCommManager.AsyncSendXmlString(sendCommandSet);

            // Clears the callback and the active monitor ID whichever requestID was deleted, so
            // stopping any ID also detaches the running monitor's callback.
            g50OperationMonitorCallback = null;
            _monitorRequestID = "";
        }

        /// <summary>
        /// G50TVpGSȏMގƂɕKvȌMԍETfWȏ̐ݒ܂ܗpiXppGSłȂNSۯƂɂȂ˂啊ȏP[Xj
        /// </summary>
        /// <returns>m菈bgtalse</returns>				
        public bool SetG50RemoteOperationSystemInfo(G50MonitorMailSettingModel g50MonMailSet)
        {
            // true means the request was built and queued. The reply is only logged by
            // rcvSettingMessageBase, so a refusal from the controller still returns true. Any
            // exception while building or queuing returns false.
            bool ret = true;
            try
            {
                //lN
                XmlSystemData xmlM = (XmlSystemData)XmlFactory.CreateXml(XmlType.SystemData, new IsAttributeEnabled(XmlSystemData.IsAttributeValueEnabledSystemDataForSMTPAuth), null);

                xmlM.SetMode(XmlSystemData.SystemDataMode.SMTPAuth);


                XmlSystemData.SystemDataValue commandCard = new XmlSystemData.SystemDataValue();
                commandCard.SmtpAuth = (g50MonMailSet.UseSmtpAuth) ? XmlSystemData.SMTPAuth.ENABLE : XmlSystemData.SMTPAuth.DISABLE;
                commandCard.PortNo = g50MonMailSet.SmtpPortNo;
                xmlM.SetAllValues(ref commandCard);

                string sendSource = xmlM.SetRequestXml();
                G50XmlCommandSet sendCommandSetSysDat = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvSettingMessageBase));
                sendCommandSetSysDat.AddXmlString(sendSource);

                this._logOutputRequest.OutputLog($"  :{sendSource}");

                this._xmlCommManager.AsyncSendXmlString(sendCommandSetSysDat);
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// G50TVpGSȏMގƂɕKv̐ݒƁ[֘̐ݒ܂ܗpiXppGSłȂNSۯƂɂȂ˂啊ȏP[Xj
        /// </summary>
        /// <param name="txAddresses"></param>
        /// <param name="txCommands"></param>
        /// <param name="g50MonMailSet"></param>
        /// <returns>m菈bgtalse</returns>
        public bool SetG50RemoteOperationMonitor(int[] txAddresses, string[] txCommands, G50MonitorMailSettingModel g50MonMailSet)
        {

            bool ret = true;
            try
            {
                //lN
                G50XmlCommandSet sendCommandSetSetting;

                // UseSmtpAuth chooses the attribute filter and the mode passed to SetMode.
                XmlMnetMonitor xmlM = (XmlMnetMonitor)XmlFactory.CreateXml(XmlType.MnetMonitor,
                                                                            (g50MonMailSet.UseSmtpAuth) ? new IsAttributeEnabled(XmlMnetMonitor.IsAttributeValueEnabledMnetMonitorForRemoteMonitorMailForSMTPAuth) : new IsAttributeEnabled(XmlMnetMonitor.IsAttributeValueEnabledMnetMonitorForRemoteMonitorMail), null);

                xmlM.SetMode((g50MonMailSet.UseSmtpAuth) ? XmlMnetMonitor.Command.SET_REMOTE_MONITOR_MAIL_FOR_SMTP_AUTH : XmlMnetMonitor.Command.SET_REMOTE_MONITOR_MAIL);

                XmlMnetMonitor.MnetMonitorValue commandCard = new XmlMnetMonitor.MnetMonitorValue();
                commandCard.Command = XmlMnetMonitor.Command.SET_REMOTE_MONITOR_MAIL;
                commandCard.RequestID = g50MonMailSet.RequestID;
                commandCard.CommandInterval = g50MonMailSet.CommandInterval;

                commandCard.SendInterval = g50MonMailSet.SendInterval;
                // LifeDate is written as twelve digits, year through minute, with no separators.
                commandCard.LifeDate = g50MonMailSet.LifeDate.ToString("yyyyMMddHHmm");

                commandCard.NotifyInterval= g50MonMailSet.MailNotifyInterval;

                // Mail mode uses the driver's configured SMTP server and sender. Otherwise a VPN
                // connection uses the VPN address and any other connection uses the server from
                // the settings model, with the sender always taken from the model.
                if (_g50ConnectMode == G50ConnectMode.XmlByMail)
                {
                    commandCard.SmtpServer = this._g50FamilyParam.SmtpServer;
                    commandCard.LocalAddress = this._g50FamilyParam.SmtpFromAddress;
                }
                else
                {
                    if(_g50FamilyParam.G50Connect == G50ConnectMode.VPN)
                    {
                        commandCard.SmtpServer = _g50FamilyParam.VPNIPAddress;
                    }
                    else
                    {
                        commandCard.SmtpServer = g50MonMailSet.SmtpServer;
                    }

                    commandCard.LocalAddress = g50MonMailSet.FromMailAddress; // FromAddress
                }
                commandCard.Subject = (string)StringTable.ReadStringAt56Len8() + g50MonMailSet.RequestID;

                // Only the first To address is used. An empty array leaves SendAddress1 unset, and
                // a null array throws, so the method returns false.
                if (g50MonMailSet.ToMailAddress.Length > 0)
                {
                    commandCard.SendAddress1 = g50MonMailSet.ToMailAddress[0];
                }


                xmlM.SetAllValues(ref commandCard);
                for (int loopCnt = 0; loopCnt < txCommands.Length; loopCnt++)
                {
                    var record = new XmlMnetMonitor.SendCommandRecordValue();
                    record.DA = txAddresses[loopCnt];
                    record.Data = txCommands[loopCnt];
                    xmlM.AddRecordAllValues(ref record);
                }

                string sendSource = xmlM.SetRequestXml();

                sendSource = sendSource.Replace("<DD></DD>", "<DD>\r\n</DD>");
                sendSource = sendSource.Replace("<Datas></Datas>", "<Datas>\r\n</Datas>");
                sendSource = sendSource.Replace("</XmlNet>", "\r\n</XmlNet>");

                sendCommandSetSetting = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvOperationMessage));

                sendCommandSetSetting.AddXmlString(sendSource);

                this._logOutputRequest.OutputLog($"  :{sendSource}");

                this._xmlCommManager.AsyncSendXmlString(sendCommandSetSetting);
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// G50OݒiRr^hɕKvȏ
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="unitInfo"></param>
        /// <returns>mFp</returns>
        public bool SetG50OperationMonitorUnitInfo(string requestID, G50MonitorUnitInfoModel[] unitInfo)
        {
            // createXml turns one group of unit records into one UnitInfoList request XML. Split
            // calls it repeatedly to measure group size, and each final group is sent as a
            // separate request.
            Func<IEnumerable<G50MonitorUnitInfoModel>, string> createXml = x =>
            {
                //lN
                XmlUnitInfoList xmlUL = (XmlUnitInfoList)XmlFactory.CreateXml(XmlType.UnitInfoList, null, null);
                xmlUL.SetRequestID(requestID);

                foreach (var item in x)
                {
                    var record = new XmlUnitInfoList.UnitInfoRecordValue();
                    record.Adrs = item.Adrs;
                    record.Attr = item.Attr.ToString((string)StringTable.з());
                    record.ModelCd = item.ModelCd.ToString((string)StringTable.з());
                    record.TypeCd = item.TypeCd.ToString((string)StringTable.з());
                    record.Location = item.Location.ToString((string)StringTable.з());
                    record.Capa = item.Capa.ToString((string)StringTable.ReadStringAt1356Len4());
                    record.Romver1 = item.Romver1;
                    record.Romver2 = item.Romver2;
                    record.SubNo = item.SubNo;
                    record.Mver = item.Mver.ToString((string)StringTable.з());
                    record.UnitType = item.UnitType;
                    record.GroupNo = item.GroupNo;
                    record.BunkiNo = item.BunkiNo;
                    StringBuilder connectInfo = new StringBuilder("");
                    for (int i = 0; i < item.ConnectInfo.GetLength(0); i++)
                    {
                        if (i != 0)
                        {
                            connectInfo.Append(",");//R}
                        }
                        // Rows of the two-column ConnectInfo array are flattened into one comma
                        // list: two rows give row0col0,row0col1,row1col0,row1col1. An array with
                        // no rows gives an empty string.
                        connectInfo.Append(item.ConnectInfo[i, 0].ToString((string)StringTable.з()) + "," + item.ConnectInfo[i, 1].ToString((string)StringTable.з()));		// q,Nfbs
                    }
                    record.ConnectInfo = connectInfo.ToString();
                    record.UnitTypeName = item.UnitTypeName;
                    if (item.LumpMonitorEnabled)
                    {
                        record.LumpMonitorEnabled = XmlUnitInfoList.Enabled.True;	//ԍpNB
                    }
                    else
                    {
                        record.LumpMonitorEnabled = XmlUnitInfoList.Enabled.False;
                    }

                    if (item.TrendDispEnabled)
                    {
                        record.TrendDispEnabled = XmlUnitInfoList.Enabled.True;		//ԍpNB
                    }
                    else
                    {
                        record.TrendDispEnabled = XmlUnitInfoList.Enabled.False;
                    }

                    if (item.OldDispEnabled)
                    {
                        record.OldDispEnabled = XmlUnitInfoList.Enabled.True;		//ԍpNB
                    }
                    else
                    {
                        record.OldDispEnabled = XmlUnitInfoList.Enabled.False;
                    }
                    record.PreErrorDataNum = item.PreErrorDataNum;
                    record.MonCommGene = (int)item.MonCommGene;
                    record.ResponseCommands = item.ResponseCommands;
                    record.Comment = item.Comment;
                    xmlUL.SetRecordAllValues(item.Adrs, ref record);
                }
                // Empty DD and GraphCapacity elements get a line break, as in the monitor
                // requests.
                return xmlUL.SetRequestXml()
                  .Replace("<DD></DD>", "<DD>" + Environment.NewLine + "</DD>")
                  .Replace("<GraphCapacity></GraphCapacity>", "<GraphCapacity>" + Environment.NewLine + "</GraphCapacity>");
            };

            // Groups are cut so that each group's XML stays within 25600 characters where a single
            // record allows it. The groups are then sent one after another through
            // InnerTransmitSplitItems.
            var items = this.Split(unitInfo, createXml, 25600);
            this.InnerTransmitSplitItems(items.Select(x => createXml(x)), 5000, rcvOperationMessage);

            // Clears the monitor callback and the active monitor ID, and always returns true.
            // Groups after the first are sent in the background after this method has returned.
            g50OperationMonitorCallback = null;
            _monitorRequestID = "";

            return true;
        }

        /// <summary>
        /// Greedy grouping: each item joins the last group, and if func then renders that group
        /// longer than size, the item moves into a new group. func renders the whole growing group
        /// on every step. Example with size 100: if [a] renders at 60 and [a,b] at 105, the groups
        /// are [a] and [b]. An item that exceeds size on its own still gets its own group, and the
        /// empty first group this leaves behind is removed at the end.
        /// </summary>
        private List<List<T>> Split<T>(IEnumerable<T> target, Func<IEnumerable<T>, string> func, int size)
        {
            List<List<T>> items = new List<List<T>>()
            {
                new List<T>()
            };

            foreach (var item in target)
            {
                items.Last().Add(item);
                if (func(items.Last()).Length > size)
                {
                    items.Last().Remove(item);
                    items.Add(new List<T>() { item });
                }
            }

            // Drops the empty group left when the very first item alone exceeded size, and returns
            // nothing for empty input.
            items.RemoveAll(x => !x.Any());
            return items;
        }
        /// <summary>
        /// Sends the strings one at a time. A string is popped and sent, and its reply callback
        /// starts a BackgroundWorker that runs receiveEventHandler and then calls this method with
        /// the remaining stack. Each send therefore starts only after the previous reply, and the
        /// recursion ends when the stack is empty.
        /// </summary>
        private void InnerTransmitSplitItems(IEnumerable<string> items, int interval_ms, EventHandler<XmlCommManagerEventArgs> receiveEventHandler)
        {
            if (!items.Any()) return;

            // The remaining strings stay in this stack, which the reply callback captures and
            // passes on.
            var xmlStack = new Stack<string>(items);
            var xml = xmlStack.Pop();

            var xmlCmdSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>((o, e) =>
            {
                var sw = new Stopwatch();
                sw.Start();

                var bw = new BackgroundWorker();
                bw.DoWork += (_o, _e) =>
                {
                    if (receiveEventHandler != null)
                    {
                        receiveEventHandler(o, e);
                    }

                    var waitmsec = (int)(sw.ElapsedMilliseconds - interval_ms);
                    if (waitmsec > 0)
                    {
                        System.Threading.Thread.Sleep(waitmsec);
                    }
                    InnerTransmitSplitItems(xmlStack, interval_ms, receiveEventHandler);
                };
                bw.RunWorkerAsync();
            }));
            xmlCmdSet.AddXmlString(xml);

            this._logOutputRequest.OutputLog($"  :{ xml}");

            this._xmlCommManager.AsyncSendXmlString(xmlCmdSet);
        }


        /// <summary>
        /// iGVfsõ[vcdAbgo^
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllRequestID()
        {
            // An empty target means every ID the controller lists is stopped.
            return DeleteAllRequestID("");
        }


        /// <summary>
        /// G50RequestIDꊇ
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllRequestID(string targetRequestID)
        {
            bool ret = true;
            string[] IDs;

            // Blocks for up to TIMEOUT_TIME_POLL (60000 ms) while the controller's ID list is
            // fetched. If that times out, nothing is stopped and false is returned.
            ret = InnerGetAllRequestID(out IDs);
            if (ret)
            {
                foreach (string ID in IDs)
                {
                    if (targetRequestID == "" || ID == targetRequestID)
                    {
                        // Each stop also clears the local monitor callback and monitor ID.
                        StopG50OperationMonitor(ID);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// G50RequestID݂ꗗ
        /// </summary>
        /// <param name="requestIdList"></param>
        /// <returns></returns>
        public bool GetAllRequestID(out string[] requestIdList)
        {
            return InnerGetAllRequestID(out requestIdList);
        }

        /// <summary>
        /// SGLXg̎
        /// </summary>
        /// <param name="requestIdList"></param>
        /// <returns></returns>
        private bool InnerGetAllRequestID(out string[] requestIdList)
        {
            // A fresh list is created before the send, because rcvRequestIDListMessage appends to
            // whatever _requestIDList refers to when the reply arrives.
            this._requestIDList = new List<string>();

            bool ret = false;

            //lN
            string sendSource = ((XmlIDList)XmlFactory.CreateXml(XmlType.IDList, null, null)).GetRequestXml();

            var xmlCmdSet = new G50XmlCommandSet(new EventHandler<XmlCommManagerEventArgs>(this.rcvRequestIDListMessage));
            xmlCmdSet.AddXmlString(sendSource);

            this._logOutputRequest.OutputLog($"  :{sendSource}");

            // Created before the send for the same reason as RequestThreadEvent. It is static and
            // shared by every instance.
            ListRequestThreadEvent = new ManualResetEvent(false);

            //M
            this._xmlCommManager.AsyncSendXmlString(xmlCmdSet);
            ManualResetEvent[] rset = { ListRequestThreadEvent };
            int result = WaitHandle.WaitAny(rset, TIMEOUT_TIME_POLL);

            //MsñƂ̂̂ڑSZbVՂO
            if (result != 258)
            {
                // Any signalled result copies the collected IDs, even when the reply was empty.
                // Only WaitTimeout (258) gives null and false.
                requestIdList = (string[])this._requestIDList.ToArray().Clone();
                ret = true;
            }
            else
            {
                requestIdList = null;
                ret = false;
            }

            return ret;
        }
        #endregion

        #region Edit@񏈗

        #region Transmitξ

        /// <summary>
        /// Gڑcr}h̑MsMňՂ
        /// </summary>
        /// <param name="o">sΏۃAhX</param>
        /// <param name="e">Rg[}h</param>
        private void rcvPollingMessage(object o, XmlCommManagerEventArgs e)
        {
            // Handler for the reserved-record router request; it passes isWriteRecvStatus true.
            rcvPollingMessage(o, e, true);
        }

        /// <summary>
        /// (!Xys񕜑҂)
        /// </summary>
        /// <param name="o">sΏۃAhX</param>
        /// <param name="e">Rg[}h</param>
        private void rcvPollingMessageBase(object o, XmlCommManagerEventArgs e)
        {
            // Handler for the single-record router request; isWriteRecvStatus false makes every
            // record without a usable frame count as a failure.
            rcvPollingMessage(o, e, false);
        }

        /// <summary>
        /// mFAQM
        /// </summary>
        /// <param name="o">sΏۃAhX</param>
        /// <param name="e">Rg[}h</param>
        /// <param name="isWriteRecvStatus"></param>
        private void rcvPollingMessage(object o, XmlCommManagerEventArgs e, bool isWriteRecvStatus)
        {

            // Only the last string from GetRespString is kept when several are returned.
            string backData = "";
            List<int> errorStatusAddress = new List<int>();
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
                backData = resMessage;
            }

            _rcvMsg = "";
            if (backData != null && backData.Length > 0)
            {
                _rcvMsg = backData;
                this._logOutputSetting.OutputLog("  :" + backData);
            }

            // The slot comes from monitorRequestID, the ID of the latest router send, and not from
            // anything in the reply.
            int cacheNo = this._mnetRcvBuffer.GetCacheNo(this.monitorRequestID);

            // dt[
            if (_rcvMsg != null && _rcvMsg.Length > 0)
            {
                // Each record in the reply is classified by its RcvData. Every record stores one
                // buffer element for its DA, tagged with monitorRequestID and the current time.
                XmlMnetRouter xmlM = (XmlMnetRouter)XmlFactory.CreateXml(XmlType.MnetRouter, backData, null, null);

                foreach (XmlMnetRouter.MnetCommandRecordValue item in xmlM.GetRecords())
                {
                    if (item.RcvData != null)
                    {
                        // Usable frame: either non-empty RcvData without the marker string, or
                        // RcvData equal to a second table string that RecvRangeMailBody also
                        // treats as a frame end code. The frame is stored as empty if it contains
                        // the marker, otherwise as RcvData, and the address is listed in
                        // errorStatusAddress.
                        if ((item.RcvData.Length > 0 && item.RcvData.Contains((string)StringTable.ReadStringAt22Len2()) == false) || item.RcvData == (string)StringTable.ReadStringAt2930Len32())
                        {
                            MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                            if (item.RcvData.Contains((string)StringTable.ReadStringAt22Len2()) == false)
                            {
                                setElement.RcvFrame = item.RcvData;
                            }
                            else
                            {
                                setElement.RcvFrame = "";
                            }

                            setElement.Address = (int)item.DA;
                            setElement.RequestID = this.monitorRequestID;
                            setElement.AnsDateTime = DateTime.Now;
                            setElement.IsGotten = false;
                            this._mnetRcvBuffer.SetRcvBuffer(setElement);
                            if (errorStatusAddress.IndexOf((int)item.DA) == -1)
                            {
                                errorStatusAddress.Add((int)item.DA);
                            }
                        }
                        else if (isWriteRecvStatus && string.IsNullOrEmpty(item.Data))
                        {
                            // Reached only with isWriteRecvStatus true: a record with empty Data,
                            // such as a reserved record, that brought back nothing usable stores
                            // an empty frame and leaves AckState alone.
                            MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                            setElement.RcvFrame = "";
                            setElement.Address = (int)item.DA;
                            setElement.RequestID = this.monitorRequestID;
                            setElement.AnsDateTime = DateTime.Now;
                            setElement.IsGotten = false;
                            this._mnetRcvBuffer.SetRcvBuffer(setElement);
                        }
                        else   //EK̃CxgIׁAʏ폈
                        {
                            // Any other record without a usable frame sets the address's AckState
                            // to -1 and leaves AnsState at 99999.
                            MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                            setElement.RcvFrame = "";
                            setElement.Address = (int)item.DA;
                            setElement.RequestID = this.monitorRequestID;
                            setElement.AnsDateTime = DateTime.Now;
                            setElement.IsGotten = false;
                            this._mnetRcvBuffer.SetRcvBuffer(setElement);
                            this._mnetCommDictionary[cacheNo][(int)item.DA].AckState = -1;
                        }
                    }
                    else
                    {
                        // RcvData missing entirely: handled like the unusable case, with AckState
                        // set to -1.
                        MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                        setElement.RcvFrame = "";
                        setElement.Address = (int)item.DA;
                        setElement.RequestID = this.monitorRequestID;
                        setElement.AnsDateTime = DateTime.Now;
                        setElement.IsGotten = false;
                        this._mnetRcvBuffer.SetRcvBuffer(setElement);
                        this._mnetCommDictionary[cacheNo][(int)item.DA].AckState = -1;
                    }
                }
            }

            foreach (int errAddress in errorStatusAddress)
            {
                // Applied after the record loop, so an address with at least one usable frame ends
                // as Ack_Rcv/Ans_Rcv even if another of its records set AckState to -1. Addresses
                // with no usable frame keep AnsState 99999. The wait event is then set even for an
                // empty reply, so waiters wake at once and see 99999.
                this._mnetCommDictionary[cacheNo][errAddress].AckState = (int)AckState.Ack_Rcv;
                this._mnetCommDictionary[cacheNo][errAddress].AnsState = (int)AnsState.Ans_Rcv;
            }

            //Mpp MRE
            RequestThreadEvent.Set();
        }

        /// <summary>
        /// ڑcr}h̑MsMňՂ
        /// </summary>
        /// <param name="o">M</param>
        /// <param name="e">Rg[}h</param>
        private void rcvSettingMessage(object o, XmlCommManagerEventArgs e)
        {
            // Keeps only the last response string in _rcvMsg and logs it. No reply state changes
            // and no event is set; the results of the SET_NORMAL request are handled by the mail
            // handler.
            string backData = "";
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
                backData = resMessage;
            }

            _rcvMsg = "";
            if (backData != null && backData.Length > 0)
            {
                _rcvMsg = backData;
                this._logOutputSetting.OutputLog("  :" + backData);
            }
        }

        /// <summary>
        /// ڑcr}h̑MsMňՂ(! Xys񕜑҂)
        /// </summary>
        /// <param name="o">M</param>
        /// <param name="e">Rg[}h</param>
        private void rcvSettingMessageBase(object o, XmlCommManagerEventArgs e)
        {
            // Same store-and-log handling; used for the SMTP system-data request.
            string backData = "";
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
                backData = resMessage;
            }


            _rcvMsg = "";
            if (backData != null && backData.Length > 0)
            {
                _rcvMsg = backData;
                this._logOutputSetting.OutputLog("  :" + backData);
            }
        }

        /// <summary>
        /// iGr}h̑MsMňՂ
        /// </summary>
        /// <param name="o">M</param>
        /// <param name="e">Rg[}h</param>
        private void rcvOperationMessage(object o, XmlCommManagerEventArgs e)
        {
            // Same store-and-log handling; used for monitor set-up and unit-info replies.
            string backData = "";
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
                backData = resMessage;
            }

            _rcvMsg = "";
            if (backData != null && backData.Length > 0)
            {
                _rcvMsg = backData;

                this._logOutputSetting.OutputLog("  :" + backData);
            }
        }

        /// <summary>
        /// iGr}h̑MsMňՂ
        /// </summary>
        /// <param name="o">M</param>
        /// <param name="e">Rg[}h</param>
        private void rcvOperationMessageRefresh(object o, XmlCommManagerEventArgs e)
        {
            // REFRESH and DELETE replies are enumerated and discarded; nothing is stored or
            // logged.
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
            }
        }

        #endregion

        #region @[vctp

        /// <summary>
        /// MailReceivedp̃ACxgn
        /// </summary>
        /// <param name="o">sΏۃAhX</param>
        /// <param name="e">Rg[}h</param>
        private void mnetMail_MnetResponceArrived(object o, MnetResponseArrivedEventArgs e)
        {
            // Filled by RecvRangeMailBody with each address whose end code was recorded as a
            // frame; those addresses are marked received below.
            List<int> errorAdd = new List<int>();
            System.DateTime logDate;
            string requestID;

            this._logOutputMail.OutputLog(string.Format("NNX:{0}{1} CONTENTS: {2}", e.MailHeader, Environment.NewLine, e.MailBody));

            // Parsing stores one buffer element per result row. It returns the request ID from the
            // mail's setting section, or empty if there was none, along with the parsed log time.
            RecvRangeMailBody(e.MailBody, ref errorAdd, out logDate, out requestID);

            // Only IDs that this driver created or registered for a monitor are acted on.
            if (this._requestList.Exists(delegate (string s) { return s == requestID; }))
            {
                int cacheNo = this._mnetRcvBuffer.GetCacheNo(requestID);

                foreach (int errorValue in errorAdd)
                {
                    this._mnetCommDictionary[cacheNo][errorValue].AckState = (int)AckState.Ack_Rcv;
                    this._mnetCommDictionary[cacheNo][errorValue].AnsState = (int)AnsState.Ans_Rcv;
                }

                // A mail for the active monitor goes to the callback with the parsed log time, or
                // the placeholder time if the mail had no log row. TransmitThreadEvent is not set
                // in that case.
                if ((this._monitorRequestID == requestID) && (this.g50OperationMonitorCallback != null))
                {
                    this.g50OperationMonitorCallback(logDate);
                }
                else if (TransmitThreadEvent != null)
                { //Transmit or Poll
                    // Any other mail for a known ID wakes the waiting Transmit, Poll or MultiPoll.
                    // The event is shared, so the waiter then checks its own address state to
                    // decide the outcome.
                    TransmitThreadEvent.Set();
                }
            }
            else if (requestID.Length > 0)
            {
                // A non-empty ID that this driver never registered is deleted on the controller.
                // This blocks the handler for up to 60000 ms while the ID list is fetched, and it
                // also clears the active monitor callback.
                DeleteAllRequestID(requestID);
            }
        }

        /// <summary>
        /// al~[h(jراXGNXgIDxg)
        /// </summary>
        /// <param name="o">M</param>
        /// <param name="e">Rg[}h</param>
        private void rcvRequestIDListMessage(object o, XmlCommManagerEventArgs e)
        {
            string backData = "";
            List<int> errorStatusAddress = new List<int>();
            foreach (string resMessage in ((G50XmlCommandSet)e.CommandSet).GetRespString())
            {
                backData = resMessage;
            }

            _rcvMsg = "";
            if (backData != null && backData.Length > 0)
            {
                _rcvMsg = backData;
                this._logOutputSetting.OutputLog("  :" + backData);
            }

            string recvMess = _rcvMsg;
            if (recvMess != null && recvMess.Length > 0)
            {
                // Appends each non-empty request ID to the list that InnerGetAllRequestID created
                // just before sending. The event below is set even for an empty reply, so the
                // caller then returns an empty array.
                XmlIDList xmlM = (XmlIDList)XmlFactory.CreateXml(XmlType.IDList, recvMess, null, null);

                foreach (XmlIDList.IDRecordValue item in xmlM.GetRecords())
                {
                    if (item.RequestID != null && item.RequestID.Length > 0)
                    {
                        this._requestIDList.Add(item.RequestID);
                    }
                }
            }

            //Mp bUp ListMRE
            ListRequestThreadEvent.Set();
        }

        /// <summary>
        /// [͔fp
        /// </summary>
        /// <param name="rcvMailBody">[</param>
        /// <returns></returns>
        private void RecvRangeMailBody(string rcvMailBody, ref List<int> errorAdd, out DateTime logDate, out string requestID)
        {
            // Setting-section values by key. One of the keys holds the request ID that is read at
            // the end.
            Hashtable hashTable = new Hashtable(13);
            string mailDate = "";
            string rcvTime = "";
            string presentDate = "";

            // Placeholder returned when the mail has no log row.
            logDate = new DateTime(2001, 1, 1, 0, 0, 0);
            // Line-by-line state machine over the mail body. A line containing the first table
            // marker switches to Setting, the second switches to Data, and the third ends parsing.
            // The marker lines themselves are not parsed.
            string[] ss = rcvMailBody.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);

            MnetAnalyzeState state = MnetAnalyzeState.None;

            foreach (string s in ss)
            {
                if (s.IndexOf((string)StringTable.ReadStringAt2192Len26()) != -1)
                {
                    state = MnetAnalyzeState.Setting;
                    continue;
                }
                if (s.IndexOf((string)StringTable.ReadStringAt1788Len12()) != -1)
                {
                    state = MnetAnalyzeState.Data;
                    continue;
                }
                if (s.IndexOf((string)StringTable.ReadStringAt418Len10()) != -1)
                {
                    state = MnetAnalyzeState.None;
                    break;
                }

                if (state == MnetAnalyzeState.Setting)
                {
                    // Setting lines are key/value pairs matched by a regex from StringTable with
                    // named groups; lines that do not match are ignored.
                    Match m = Regex.Match(s, (string)StringTable.ReadStringAt1440Len64(), RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        string key = m.Groups[(string)StringTable.ReadStringAt120Len8()].Value;
                        string value;
                        if (key == (string)StringTable.ReadStringAt24Len18())
                        {
                            value = m.Groups[(string)StringTable.ReadStringAt1482Len10()].Value;
                        }
                        else if (key == (string)StringTable.ReadStringAt2682Len18())
                        {
                            value = m.Groups[(string)StringTable.ReadStringAt1482Len10()].Value;
                        }
                        else if (key == (string)StringTable.ReadStringAt2236Len18())
                        {
                            value = m.Groups[(string)StringTable.ReadStringAt1482Len10()].Value;
                        }
                        else if (key == (string)StringTable.ReadStringAt2176Len8())
                        {
                            // Date key: the value must have at least eight digits, year first, or
                            // Substring or int.Parse throws. A year of 2070 or more is reduced by
                            // 100, the month and day digits are kept, and mailDate becomes
                            // year-month-day joined by dashes.
                            value = m.Groups[(string)StringTable.ReadStringAt1482Len10()].Value;
                            mailDate = value;
                            if (int.Parse(value.Substring(0, 4)) >= 2070)
                            {
                                value = (Int32.Parse(value.Substring(0, 4)) - 100) + value.Substring(4, 4);
                            }
                            mailDate = value.Substring(0, 4) + "-" + value.Substring(4, 2) + "-" + value.Substring(6, 2);
                        }
                        else
                        {
                            value = m.Groups[(string)StringTable.ReadStringAt1482Len10()].Value;
                        }
                        // A later line with the same key overwrites the earlier value.
                        hashTable[key] = value;
                    }
                }
                else if (state == MnetAnalyzeState.Data)
                {
                    // Data lines are matched by a second regex from StringTable. Its groups give
                    // the sequence number (stored as the buffer address, 0 when the group is
                    // empty), the end code, and a six-digit time.
                    Match m = Regex.Match(s, (string)StringTable.ReadStringAt1878Len106(), RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        int sequenceNo = 0;
                        if (m.Groups[(string)StringTable.ReadStringAt42Len14()].Value != "")
                        {
                            sequenceNo = Int32.Parse(m.Groups[(string)StringTable.ReadStringAt42Len14()].Value);
                        }

                        string endCode = m.Groups[(string)StringTable.ReadStringAt1956Len16()].Value;
                        string conRcvTimeHeader = m.Groups[(string)StringTable.ReadStringAt1886Len8()].Value;
                        // presentDate keeps the previous row's time, so that a backward step can
                        // be detected.
                        presentDate = rcvTime;
                        // The six digits become hh:mm:ss, e.g. 235950 becomes 23:59:50.
                        rcvTime = conRcvTimeHeader.Substring(0, 2) + ":" + conRcvTimeHeader.Substring(2, 2) + ":" + conRcvTimeHeader.Substring(4, 2);

                        // XVէꍇO̍XVoߎsɕς
                        if ((string.Compare(rcvTime, 0, presentDate, 0, 8)) < 0)
                        {
                            // Day rollover: when this row's time sorts before the previous one by
                            // more than 12 hours, mailDate moves forward one day. Example:
                            // 23:59:50 then 00:00:05 differ by 23:59:45, so the date advances.
                            // 10:00:00 after 10:05:00 differs by 5 minutes and the date is kept.
                            // On the first data row presentDate is empty, so the comparison is
                            // positive and nothing changes.
                            TimeSpan span1 = new TimeSpan(Int32.Parse(presentDate.Substring(0, 2)), Int32.Parse(presentDate.Substring(3, 2)), Int32.Parse(presentDate.Substring(6, 2)));
                            TimeSpan span2 = new TimeSpan(Int32.Parse(rcvTime.Substring(0, 2)), Int32.Parse(rcvTime.Substring(3, 2)), Int32.Parse(rcvTime.Substring(6, 2)));
                            TimeSpan timeResult = span1.Subtract(span2);

                            if (timeResult > new TimeSpan(12, 0, 0))
                            {
                                mailDate = ((new DateTime(Int32.Parse(mailDate.Substring(0, 4)), Int32.Parse(mailDate.Substring(5, 2)), Int32.Parse(mailDate.Substring(8, 2)))) + new TimeSpan(1, 0, 0, 0)).ToString("yyyy-MM-dd");
                            }
                        }
                        // An end code equal to this table string marks the log-time row and sets
                        // logDate. Any other end code is a result for sequenceNo.
                        if (endCode != (string)StringTable.ReadStringAt314Len28())
                        {
                            // The four-way test decides whether the address is listed in errorAdd,
                            // which the mail handler marks Ack_Rcv/Ans_Rcv, or gets AckState -1.
                            // In both cases the end code itself is stored as the frame.
                            bool isErrorRcv = false;
                            if (endCode == (string)StringTable.ReadStringAt1762Len26())
                            {
                                isErrorRcv = false;
                            }
                            else if (endCode == (string)StringTable.ReadStringAt2930Len32())
                            {
                                isErrorRcv = true;
                            }
                            else if (endCode.Contains((string)StringTable.ReadStringAt22Len2()))
                            {
                                isErrorRcv = false;
                            }
                            else
                            {
                                isErrorRcv = true;
                            }

                            if (isErrorRcv)
                            {
                                MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                                setElement.RcvFrame = endCode;
                                setElement.Address = sequenceNo;
                                setElement.RequestID = (string)hashTable[(string)StringTable.ReadStringAt24Len18()];
                                // AnsDateTime combines mailDate with this row's time. The date key
                                // must appear in the setting section before the data rows, since
                                // an empty mailDate makes Substring throw.
                                setElement.AnsDateTime = new DateTime(Int32.Parse(mailDate.Substring(0, 4)), Int32.Parse(mailDate.Substring(5, 2)), Int32.Parse(mailDate.Substring(8, 2)), Int32.Parse(rcvTime.Substring(0, 2)), Int32.Parse(rcvTime.Substring(3, 2)), Int32.Parse(rcvTime.Substring(6, 2)));
                                setElement.IsGotten = false;
                                this._mnetRcvBuffer.SetRcvBuffer(setElement);

                                if (errorAdd.IndexOf(sequenceNo) == -1)
                                {
                                    errorAdd.Add(sequenceNo);
                                }
                            }
                            else
                            {
                                MnetRcvBufferElement setElement = new MnetRcvBufferElement();
                                setElement.RcvFrame = endCode;
                                setElement.Address = sequenceNo;
                                setElement.RequestID = (string)hashTable[(string)StringTable.ReadStringAt24Len18()];
                                setElement.AnsDateTime = new DateTime(Int32.Parse(mailDate.Substring(0, 4)), Int32.Parse(mailDate.Substring(5, 2)), Int32.Parse(mailDate.Substring(8, 2)), Int32.Parse(rcvTime.Substring(0, 2)), Int32.Parse(rcvTime.Substring(3, 2)), Int32.Parse(rcvTime.Substring(6, 2)));
                                setElement.IsGotten = false;
                                this._mnetRcvBuffer.SetRcvBuffer(setElement);

                                // The slot is looked up from the request ID in the setting
                                // section, so that section must come before the data rows.
                                int cacheNo = this._mnetRcvBuffer.GetCacheNo(setElement.RequestID);
                                this._mnetCommDictionary[cacheNo][sequenceNo].AckState = -1;
                            }
                        }
                        else
                        {
                            string[] logDateYMD = mailDate.Split(new string[] { "-" }, StringSplitOptions.None);
                            string[] logDateHMS = rcvTime.Split(new string[] { ":" }, StringSplitOptions.None);

                            // _logDateTime keeps the latest log row's time on the instance, and
                            // logDate hands it to the caller.
                            this._logDateTime = new DateTime(Int32.Parse(logDateYMD[0]), Int32.Parse(logDateYMD[1]), Int32.Parse(logDateYMD[2]), Int32.Parse(logDateHMS[0]), Int32.Parse(logDateHMS[1]), Int32.Parse(logDateHMS[2]));

                            logDate = this._logDateTime;
                        }
                    }
                }
            }

            // requestID is empty when the setting section had no request-ID key; the mail handler
            // then leaves the mail unused apart from the buffered rows.
            if (hashTable.ContainsKey((string)StringTable.ReadStringAt24Len18()))
                requestID = (string)hashTable[(string)StringTable.ReadStringAt24Len18()];
            else
                requestID = "";
        }
        #endregion
        #endregion

        /// <summary>
        /// Parser states for RecvRangeMailBody: None before the first section marker and at the end
        /// marker, Setting for key/value lines, and Data for result rows.
        /// </summary>
        private enum MnetAnalyzeState : int
        {
            None = 0,
            Setting = 1,
            Data = 2,
        }
    }
}
