/*
 * Wraps a converter that talks to Mnet stations and turns its event-driven receive path into
 * blocking send-and-wait calls. Transmit builds a frame through MNConverterCommon and records
 * per-station expectations in commState: ack state, answer state, send tick and the reply prefix
 * it expects. It then waits on the shared ack events. OnConverterReceived is raised by the
 * converter; it parses each incoming line, sets those events and states, and stores matching
 * replies in rcvBuffer. Receive reads that buffer back and moves the answer state on, while Poll
 * and MultiPoll loop Transmit and Receive with per-station timeouts and retries, and unrequested
 * frames go to OnNotifyRequest subscribers or to registered response sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;




namespace MnetConnection
{
    /// <summary>
    /// MnetコントロールG クラス
    /// </summary>
    internal class MnetConnector : IMnet, IMnetBroadcaster, IMnetResponser
    {
        #region 定数定義
        /// <summary>送信後の応答待ち時間</summary>
        private const int ResponseWaitTime = 3000;
        /// <summary>受信⇒受信の待ち時間</summary>
        private const int ReceiveWaitTime = 2000;
        #endregion
        #region 入力接点ack・ackw・nck受信待ち用フラグインデクス定義
        /// <summary>入力接点ack・ackw・nck受信待ち用フラグインデクスの定義を行う列挙体。</summary>
        private enum AckWaitFlagKind
        {
            /// <summary>正常応答ack受信。</summary>
            AckReceive = 0,
            /// <summary>異常応答nck受信。</summary>
            NackReceive = 1,
            /// <summary>通信異常受信。</summary>
            ErrorReceive = 2
        }
        #endregion

        #region 定数

        /// <summary>
        /// Selects how Transmit builds the frame: Response uses the reply direction, Broadcast sets
        /// the broadcast bit, and Request is the plain request.
        /// </summary>
        private enum MnetPrType
        {
            Request,
            Broadcast,
            Response
        }

        #endregion
        #region フィールド
        /// <summary>MNConverterインスタンス</summary>
        private IMNConverter converter;
        /// <summary>MNConverterパラメータ</summary>
        private MNConverterParam converterParam;
        /// <summary>MNストレージ</summary>
        private IMnetMNStorage mnStorage;
        /// <summary>局ごとの通信状態</summary>
        private MnetCommState commState;
        /// <summary>最後に送信した局アドレス</summary>
        private int lastTxAddress;
        /// <summary>既定のリクエストID</summary>
        private string defaultRequestId;
        /// <summary>送信中のリクエストID</summary>
        private string currentRequestId;
        /// <summary>受信スレッド処理中フラグ</summary>
        private bool isReceiveProcessing;
        /// <summary>受信バッファ</summary>
        private MnetRcvBuffer rcvBuffer;
        /// <summary>ack・nck・通信異常の受信待ちイベント</summary>
        private static ManualResetEvent[] ackWaitEvents;
        /// <summary>m3-ic のIDかどうかのフラグ（局アドレス毎）</summary>
        private bool[] m3IcAddresses;
        /// <summary>応答コマンドの管理</summary>
        private ResponseCommandManager responseCommandManager;
        /// <summary>ログ出力</summary>
        private ILogOutput logOutput;
        /// <summary>ポーリング開始時刻</summary>
        private int pollStartTick;
        /// <summary>現在通信を行っているＣＤアドレス</summary>
        private volatile int currentCdAddress;
        /// <summary>初期化処理中フラグ</summary>
        private volatile bool isInitializing;
        /// <summary>局アドレス毎のタイムアウト時間</summary>
        private volatile int[] timeoutTimes;
        /// <summary>初期化処理の排他用オブジェクト</summary>
        private static object initializeLock = new object();
        #endregion
        #region インターフェイス

        #region 「IMnetインターフェイス」プロパティー、メソッドの実装
        /// <summary>Mnet自局アドレスを返す read only property</summary>
        public int SelfMnetAddress
        {
            get
            {
                // Read from the converter on every call rather than cached, so it follows
                // FixSelfMnetAddress at once.
                return this.converter.SelfMnetAddress;
            }
        }
        /// <summary>リクエストIDを取得・設定する property</summary>
        public string DefaultRequestID
        {
            get
            {
                return this.defaultRequestId;
            }
            set
            {
                // Used by Transmit, Receive, Poll and MultiPoll whenever they are given a null or
                // empty request ID.
                this.defaultRequestId = value;
            }
        }
        #endregion

        #region 「IMnetBroadcasterインターフェイス」プロパティー、メソッドの実装
        /// <summary>受信スレッド処理中であることを返す read only property</summary>
        public bool IsReceiveEventProcessing
        {
            get
            {
                // True while OnConverterReceived is working through a batch; Receive returns early
                // without touching the buffer while it is set.
                return this.isReceiveProcessing;
            }
        }
        #endregion

        #region 「IMnetResponserインターフェイス」プロパティー、メソッドの実装
        /// <summary>現在通信を行っているかを取得・設定する Property</summary>
        public int CurrentCDAddress
        {
            get
            {
                return this.currentCdAddress;
            }
            set
            {
                // OnConverterReceived compares each reply's source address with this value to
                // choose between reading the payload at offset 12 or 10.
                this.currentCdAddress = value;
            }
        }
        #endregion
        #endregion
        #region コンストラクタ・デストラクタ
        /// <summary>コントロールの初期化を行う。</summary>
        public MnetConnector(IMNConverter mnConverterInstance, ref MNConverterParam mnConverterParam)
        {
            this.logOutput = Selvaro.Framework.LogManager.GetLogOutputInstance(Selvaro.Framework.LogType.TransactionSignal);
            this.converterParam = mnConverterParam;
            this.mnStorage = this.converterParam.MnetMNStorage;
            this.commState = new MnetCommState();
            this.rcvBuffer = new MnetRcvBuffer();
            // One flag per station address 0 to 255; OnConverterReceived indexes it with a
            // two-hex-digit address, so that index can never exceed 255.
            this.m3IcAddresses = new bool[256];
            this.responseCommandManager = new ResponseCommandManager();
            // Sized from the enum, giving three slots for ack, nack and error; the slots stay null
            // here, and Transmit fills them with fresh events before each send.
            int count = Enum.GetNames(typeof(AckWaitFlagKind)).Length;
            ManualResetEvent[] evt = new ManualResetEvent[count];
            // The array is static, so every MnetConnector instance shares these events.
            ackWaitEvents = evt;

            // 999 is outside 0 to 255, so no address parsed from two hex digits matches it until a
            // caller sets CurrentCDAddress.
            this.currentCdAddress = 999;

            // Per-station reply timeout in milliseconds, indexed by address 0 to 255; every
            // station starts at 3000 until SetTimeoutTime changes it.
            this.timeoutTimes = new int[256];
            for (int i = 0; i < this.timeoutTimes.Length; i++)
            {
                timeoutTimes[i] = 3000;
            }
            try
            {
                this.converter = mnConverterInstance;

                // Incoming data and converter resets reach this class only through these two
                // handlers.
                converter.OnMNConverterReceived += new MNConverterReceivedHandler(this.OnConverterReceived);
                this.converter.OnMNConverterReset += new MNConverterResetHandler(this.OnConverterReset);

                // Writes the converter's mode back into the caller's parameter, which is why it is
                // passed by ref.
                mnConverterParam.MNMode = this.converter.MNMode;
            }
            catch (Exception)
            {
                // A failure here is only logged, and the constructor still returns normally.
                this.logOutput.OutputLog((string)ResourceStrings.DecodeText1198Len82());
            }
        }
        #endregion

        #region 「IMnetインターフェイス」プロパティー、メソッドの実装
        /// <summary>ＭＮｅｔ装置に対して接続を行う。</summary>
        public void Connect()
        {
            this.converter.Connect();
        }

        public void InitializeDevice()
        {
            // TryEnter does not block, and the lock is static: if any instance is already
            // initializing, this call returns at once without initializing.
            bool isLocked = Monitor.TryEnter(initializeLock);
            bool flag = true;
            if (isLocked)
            {
                // While set, Transmit returns -1 without sending.
                this.isInitializing = true;
                // Settling delay before initialization: 500 ms with FastConnect, otherwise 1000
                // ms.
                System.Threading.Thread.Sleep(this.converterParam.FastConnect ? 500 : 1000);
                try
                {
                    this.converter.Initialize();
                    // Cleared only when Initialize returns, so the finally block can tell success
                    // from failure.
                    flag = false;
                    return;
                }
                catch (MnetCancelException)
                {
                    // Cancellation passes through unchanged; any other failure is wrapped in
                    // MnetException with the original as the inner exception.
                    throw;
                }
                catch (Exception ex)
                {
                    throw new MnetException((string)ResourceStrings.DecodeText7536Len54(), ex);
                }
                finally
                {
                    // After a failure with FastConnect the wait is 1 ms; after success, or without
                    // FastConnect, it is 1000 ms. Example: FastConnect true and Initialize
                    // throwing gives 1 ms before the flag is cleared and the lock released.
                    System.Threading.Thread.Sleep(flag && this.converterParam.FastConnect ? 1 : 1000);
                    this.isInitializing = false;
                    Monitor.Exit(initializeLock);
                }
            }
        }

        public void FixSelfMnetAddress(int selfAdr)
        {
            // Logs the self address before and after the change.
            this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText6274Len78(), (object)this.converter.SelfMnetAddress, (object)selfAdr));
            this.converter.FixSelfMnetAddress(selfAdr);
            // The new self address takes effect through a full reinitialization, which is skipped
            // if another initialization already holds the lock.
            this.InitializeDevice();
        }

        /// <summary>ＭＮｅｔ装置に対して切断を行う。</summary>
        public void Disconnect()
        {
            this.converter.Disconnect();
        }

        public void Refresh()
        {
            converter.Refresh();
        }

        public bool IsConnect()
        {
            return this.converter.IsConnect();
        }
        /// <summary>リクエストIDを生成する。</summary>
        /// <returns>生成されたリクエストID</returns>
        public string CreateRequestID()
        {
            // A fixed resource prefix followed by the current local time in a resource-defined
            // format, so the value depends on the clock at the moment of the call.
            return (string)ResourceStrings.DecodeText240Len4() + DateTime.Now.ToString((string)ResourceStrings.DecodeText4538Len30());
        }
        #endregion
        #region 「IMnetBroadcasterインターフェイス」プロパティー、メソッドの実装
        public void SetTimeoutTime(int address, int timeOut)
        {
            // There is no range check: address must be 0 to 255 or the array index throws. The
            // value is in milliseconds and is compared with tick differences in Transmit, Receive,
            // PollCore and MultiPollCore.
            this.timeoutTimes[address] = timeOut;
        }

        /// <summary>コマンドデータを送信する。</summary>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        /// <param name="isAckNoWait">ACKを待つ／待たないを指定する</param>
        /// <returns>AckNack制御状態値（0:返答待ち／１：正常返答／-1:nack or 送信エラー）</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait)
        {
            // A plain request with the PC-address flag false, so PollCore and MultiPollCore clear
            // the expected reply prefix after receiving.
            return this.Transmit(txAddress, txCommand, requestID, isAckNoWait, false, false, MnetPrType.Request);
        }

        /// <summary>コマンドデータを送信する。</summary>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        /// <param name="isAckNoWait">ACKを待つ／待たないを指定する</param>
        /// <returns>AckNack制御状態値（0:返答待ち／１：正常返答／-1:nack or 送信エラー）</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait, bool isVirtualCommand)
        {
            return this.Transmit(txAddress, txCommand, requestID, isAckNoWait, false, isVirtualCommand, MnetPrType.Request);
        }

        /// <summary>コマンドデータを全局に同報送信する。</summary>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        public void Broadcast(string txCommand, string requestID)
        {
            // Goes to address 255, which OnConverterReceived also accepts as a destination, and
            // never waits for an ack.
            this.Transmit(255, txCommand, requestID, true, false, false, MnetPrType.Broadcast);
        }

        /// <summary>応答コマンドを送信する。</summary>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        public void Response(int txAddress, string txCommand, string requestID)
        {
            // Replies are sent with the reply direction and without waiting for an ack.
            this.Transmit(txAddress, txCommand, requestID, true, false, false, MnetPrType.Response);
        }

        /// <summary>
        /// Returns -1 while initializing, on a nack, or when no event arrives within 2000 ms. It
        /// returns -2 on an error line, 99999 when the station still has an outstanding or unread
        /// answer, and 1 on ack or when not waiting. It returns 0 if an event fired but this
        /// station's ack state stayed 0.
        /// </summary>
        private int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait, bool isHasPcAddress, bool isVirtualCommand, MnetPrType prType = MnetPrType.Request)
        {
            int sta = 0;

            if (!this.isInitializing)
            {
                if (requestID == null || requestID.Length == 0)
                {
                    requestID = this.defaultRequestId;
                }
                // An answer state older than the station's timeout is treated as stale and reset
                // to -1, which lets the send go ahead below.
                if (this.commState[txAddress].AnsState > 0)
                {
                    if (MnetCommon.GetTickDifference(this.commState[txAddress].AckTime) > this.timeoutTimes[txAddress])
                    {
                        this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText3900Len86(), (object)txAddress.ToString(), (object)MethodBase.GetCurrentMethod().Name));
                        this.commState[txAddress].AnsState = -1;
                    }
                }
                // 99999 is the state written below on every send; while it is still within the
                // timeout, the previous request counts as outstanding and nothing is sent.
                if (this.commState[txAddress].AnsState == 99999)
                {
                    if (MnetCommon.GetTickDifference(this.commState[txAddress].AckTime) <= this.timeoutTimes[txAddress])
                    {
                        this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText2068Len94(), (object)txAddress.ToString(), (object)MethodBase.GetCurrentMethod().Name));
                        return 99999;
                    }
                }
                // A positive answer that Receive has not yet read also blocks a new send, until it
                // is read or ages past the timeout.
                if (this.commState[txAddress].AnsState > 0 && this.commState[txAddress].AnsState != 99999)
                {
                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText238Len98(), (object)txAddress.ToString(), (object)MethodBase.GetCurrentMethod().Name));
                    return 99999;
                }
                // OnConverterReceived applies nack and error lines to this address rather than to
                // one parsed from the line.
                this.lastTxAddress = txAddress;
                // Ack state 0, answer state 99999 and a fresh send tick mark the request as
                // outstanding; Receive and the timeout checks above read these three values.
                this.commState[txAddress].AckState = 0;
                this.commState[txAddress].AnsState = 99999;
                this.commState[txAddress].AckTime = MnetCommon.GetTickTime();
                // Expected reply prefix: the command's first two characters plus its second byte
                // with bit 7 set. Example: a second byte of 12 hex is 18, and 18 | 128 = 146
                // (0x92), written back with the shared number format.
                this.commState[txAddress].RcvFrame = txCommand.Substring(0, 2) + (int.Parse(txCommand.Substring(2, 2), NumberStyles.AllowHexSpecifier) | 128).ToString((string)ResourceStrings.DecodeText2686Len4());
                // MultiPollCore passes its multi-frame flag here, so multi-frame requests keep
                // their expected prefix after receiving; PollCore and MultiPollCore clear it only
                // when this is true.
                this.commState[txAddress].DoInitializeRcvFrameAfterReceive = !isHasPcAddress;
                // Fresh unsignaled events on every send, so a signal left over from an earlier
                // request cannot end this wait.
                for (int i2 = 0; i2 <= 2; i2++)
                {
                    ackWaitEvents[i2] = new ManualResetEvent(false);
                }
                this.logOutput.OutputLog((string)ResourceStrings.DecodeText6874Len174());
                this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText3114Len106(), (object)txAddress.ToString(), (object)txCommand, (object)MethodBase.GetCurrentMethod().Name));


                string virtualCmd = "";
                // The builder returns the frame to wait for in virtualCmd only for virtual
                // commands; for normal frames it sets virtualCmd to empty.
                string convCommand = MNConverterCommon.BuildFrameDetailed(prType == MnetPrType.Response ? CommDirection.Reply : CommDirection.Request, this.SelfMnetAddress, txAddress, txCommand, isVirtualCommand, prType == MnetPrType.Broadcast, ref virtualCmd);
                if (virtualCmd.Length > 0)
                {
                    // For a virtual command the expected prefix is derived the same way, but from
                    // the builder's wait frame instead of the command.
                    this.commState[txAddress].RcvFrame = virtualCmd.Substring(0, 2) + (int.Parse(virtualCmd.Substring(2, 2), NumberStyles.AllowHexSpecifier) | 128).ToString((string)ResourceStrings.DecodeText2686Len4());
                }
                // OnConverterReceived tags every stored reply with this ID, whichever station the
                // reply came from.
                this.currentRequestId = requestID;

                this.converter.SendCommand(convCommand);

                sta = 0;
                // Without waiting, the ack is assumed: ack state 1 with the answer still
                // outstanding, so the return value is 1.
                if (isAckNoWait)
                {
                    this.commState[txAddress].AckState = 1;
                    this.commState[txAddress].AnsState = 99999;
                    this.commState[txAddress].AckTime = MnetCommon.GetTickTime();
                    sta = this.commState[txAddress].AckState;
                }
                else
                {
                    WaitHandle[] waitHandleList = ackWaitEvents;
                    // Waits up to 2000 ms for any of the ack, nack or error events that
                    // OnConverterReceived sets.
                    int num = WaitHandle.WaitAny(waitHandleList, 2000, false);
                    // The station's ack state decides the result, not which event fired: 1 for
                    // ack, -1 for nack, -2 for an error line.
                    if (this.commState[txAddress].AckState != 0)
                    {
                        this.commState[txAddress].AckTime = MnetCommon.GetTickTime();
                        sta = (int)this.commState[txAddress].AckState;
                    }
                    else if (this.commState[txAddress].AckState == 0)
                    {
                        // 258 is WaitHandle.WaitTimeout: with no event in 2000 ms the request is
                        // abandoned and its expected prefix cleared. If an event fired for another
                        // station, sta stays 0.
                        if (num == 258)
                        {
                            this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText1122Len76(), (object)txAddress.ToString(), (object)MethodBase.GetCurrentMethod().Name));
                            this.commState[txAddress].AnsState = -1;
                            this.commState[txAddress].RcvFrame = "";
                            sta = -1;
                        }
                    }
                }
            }
            else
            {
                sta = -1;
            }
            return sta;
        }


        /// <summary>応答コマンドを読み込み、応答受信状態を返す。</summary>
        /// <param name="address">MnetＣＤの自局を含む局アドレス</param>
        /// <param name="rxCommand">応答コマンド</param>
        /// <param name="requestID">応答待ちのリクエストＩＤ</param>
        /// <returns>応答受信状態（1：受信した応答コマンド正常（ＣＤ初期化済））</returns>
        public int Receive(int address, out string rxCommand, string requestID)
        {
            // While the receive handler runs, the buffer is not read: the result is 99999 within
            // the station's timeout and -1 after it, matching the outstanding and timeout branches
            // below.
            if (this.isReceiveProcessing)
            {
                // 下記と条件あわせ
                rxCommand = "";

                if (MnetCommon.GetTickDifference(this.commState[address].AckTime) <= this.timeoutTimes[address])
                {
                    return 99999;
                }
                else
                {
                    return -1;
                }
            }
            int num = 0;
            
            // Carries the address and request ID into GetRcvBuffer, which writes the frame back
            // through the ref parameter.
            MnetRcvBufferElement mnetRcvBufferElement = new MnetRcvBufferElement();
            if (requestID == null || requestID.Length == 0)
            {
                requestID = this.defaultRequestId;
            }
            mnetRcvBufferElement.RequestID = requestID;
            mnetRcvBufferElement.Address = address;
            // A completed answer not yet consumed: read it, and let the buffer's return value
            // become the new answer state.
            if (this.commState[address].AnsState >= 1 && this.commState[address].AnsState != 99999)
            {
                num = this.rcvBuffer.GetRcvBuffer(address, ref mnetRcvBufferElement);
                rxCommand = mnetRcvBufferElement.RcvFrame;
                if (rxCommand != null && rxCommand.Length > 0)
                {
                    // Frames starting with this resource prefix are handed back as empty strings,
                    // though the buffer's status is still returned.
                    if (rxCommand.Substring(0, 1) == (string)ResourceStrings.DecodeText3330Len2())
                    {
                        rxCommand = "";
                    }
                }
                else
                {
                    rxCommand = "";
                }
                // Replacing the positive answer state with the buffer's result is what Transmit
                // checks before it will send again.
                this.commState[address].AnsState = num;
                this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText8200Len118(), new object[]
                {
                    address.ToString(),
                    rxCommand,
                    ((AnsState)this.commState[address].AnsState).ToString(),
                    MethodBase.GetCurrentMethod().Name
                }));
            }
            else if (MnetCommon.GetTickDifference(this.commState[address].AckTime) <= this.timeoutTimes[address] && this.commState[address].AnsState == 99999)
            {
                // Still within the timeout and outstanding: poll the buffer. An empty frame keeps
                // the answer outstanding and returns 99999 so callers keep waiting.
                num = this.rcvBuffer.GetRcvBuffer(address, ref mnetRcvBufferElement);
                rxCommand = mnetRcvBufferElement.RcvFrame;
                if (rxCommand != null && rxCommand.Length > 0)
                {
                    if (rxCommand.Substring(0, 1) == (string)ResourceStrings.DecodeText3330Len2())
                    {
                        rxCommand = "";
                    }
                    this.commState[address].AnsState = num;
                }
                else
                {
                    rxCommand = "";
                    return 99999;
                }
            }
            else
            {
                // Outstanding past the timeout: the answer becomes -1 and the expected prefix is
                // cleared, so late replies no longer match. Whatever the buffer still holds is
                // returned.
                if (MnetCommon.GetTickDifference(this.commState[address].AckTime) > this.timeoutTimes[address] && this.commState[address].AnsState == 99999)
                {
                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5720Len70(), (object)address.ToString(), (object)MethodBase.GetCurrentMethod().Name));
                    rxCommand = "";
                    this.commState[address].AnsState = -1;
                    num = this.rcvBuffer.GetRcvBuffer(address, ref mnetRcvBufferElement);
                    rxCommand = mnetRcvBufferElement.RcvFrame;
                    this.commState[address].RcvFrame = "";
                }
                else
                {
                    // Any other state, such as no request sent or an answer already consumed, is
                    // forced to -1. The buffer is still read, so callers can loop until the result
                    // is -1 or less.
                    rxCommand = "";
                    this.commState[address].AnsState = -1;
                    num = this.rcvBuffer.GetRcvBuffer(address, ref mnetRcvBufferElement);
                    rxCommand = mnetRcvBufferElement.RcvFrame;
                }
            }
            return num;
        }
        /// <summary>コマンドデータを送信し応答コマンドを読み込み返す。</summary>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        /// <returns>応答コマンド</returns>
        public string Poll(int txAddress, string txCommand, string requestID)
        {
            return this.PollCore(txAddress, txCommand, requestID, false);
        }

        /// <summary>コマンドデータを送信し応答コマンドを読み込み返す。</summary>
        /// <param name="txAddress">送信局アドレス</param>
        /// <param name="txCommand">送信電文文字列</param>
        /// <param name="requestID">リクエストID(パラメータセット名)</param>
        /// <returns>応答コマンド</returns>
        public string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand)
        {
            return this.PollCore(txAddress, txCommand, requestID, isVirtualCommand);
        }

        /// <summary>
        /// Sends a request and waits for one non-empty reply. The outer loop ends on a send result
        /// of -1 or -2, on a non-empty reply, or on a receive result of 0. It also ends once three
        /// sends have returned a non-zero state.
        /// </summary>
        private string PollCore(int txAddress, string txCommand, string requestID, bool isVirtualCommand)
        {
            string str = "";

            if (requestID == null || requestID.Length == 0)
            {
                requestID = this.defaultRequestId;
            }
            int num = 0;
            int num2 = -1;
            int num3 = -1;
            while (true)
            {
                // After a timeout with the answer still outstanding the request is not resent; the
                // loop only reads again.
                if (num2 != 99999)
                {
                    num3 = this.Transmit(txAddress, txCommand, requestID, false, false, isVirtualCommand, MnetPrType.Request);
                    if (num3 == -1 || num3 == -2)
                    {
                        break;
                    }
                    // The wait window restarts at each send and is not reset when the loop only
                    // reads again.
                    this.pollStartTick = MnetCommon.GetTickTime();
                    if (num3 != 0)
                    {
                        num++;
                    }
                }
                do
                {
                    // Reads every 10 ms until a result other than 99999 arrives or the station's
                    // timeout has passed since the last send.
                    Thread.Sleep(10);
                    num2 = this.Receive(txAddress, out str, requestID);
                }
                while (MnetCommon.GetTickDifference(this.pollStartTick) <= this.timeoutTimes[txAddress] && num2 == 99999);
                if (num2 == 99999)
                {
                    continue;
                }

                if (str != null && str.Length > 0)
                {
                    break;
                }
                Thread.Sleep(1);
                // Example: three sends each acked with 1 but no frame coming back end the loop
                // here with an empty string.
                if (num >= 3 || num2 == 0)
                {
                    break;
                }
            }
            // Clears the expected prefix so replies arriving after the poll no longer match and
            // are not stored.
            if (this.commState[txAddress].DoInitializeRcvFrameAfterReceive)
            {
                this.commState[txAddress].RcvFrame = "";
            }
            string a = "";
            // Empties the buffer for this station and request ID until Receive returns -1 or less,
            // so leftovers do not reach the next poll.
            do
            {
                num2 = this.Receive(txAddress, out a, requestID);
            }
            while (num2 > -1);
            return str;
        }
        /// <summary>マルチ局へ複数のデータを送信し、返事のあるデータは返事を取得し、返事を全て取得したら次の送信データを送信する。
        /// <seealso cref="Poll">Poll</seealso></summary>
        /// <param name="txAddresses">送信局アドレスの配列</param>
        /// <param name="txCommands">送信電文文字列の配列</param>
        /// <param name="isMultiFrameResponses">応答が複数データの配列</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rxCommands">応答コマンドの配列</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, out string[] rxCommands)
        {
            // All false, so every command is sent as a normal, non-virtual frame.
            bool[] isVirtualCommands = new bool[isMultiFrameResponses.Length];
            this.MultiPoll(txAddresses, txCommands, isMultiFrameResponses, isVirtualCommands, requestID, out rxCommands);
        }

        /// <summary>
        /// The option is not passed on; the virtual flags are used as given.
        /// </summary>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands, CommOption option)
        {
            this.MultiPoll(txAddresses, txCommands, isMultiFrameResponses, isVirtualCommands, requestID, out rxCommands);
        }

        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands)
        {
            this.MultiPollCore(txAddresses, txCommands, isMultiFrameResponses, isVirtualCommands, requestID, out rxCommands);
        }

        /// <summary>マルチ局へ複数のデータを送信し、返事のあるデータは返事を取得し、返事を全て取得したら次の送信データを送信する。
        /// <seealso cref="Poll">Poll</seealso></summary>
        /// <param name="txAddresses">送信局アドレスの配列</param>
        /// <param name="txCommands">送信電文文字列の配列</param>
        /// <param name="isMultiFrameResponses">応答が複数データの配列</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rxCommands">応答コマンドの配列</param>
        private void MultiPollCore(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands)
        {
            // Commands are sent one at a time, in order, each to its own address. The next one
            // goes out only after the current one has a complete answer, has timed out or has used
            // up its retries. Each answer is split back into frames, so rxCommands can hold more
            // entries than txCommands.
            if (requestID == null || requestID.Length == 0)
            {
                requestID = this.defaultRequestId;
            }
            int num;
            List<string> list = new List<string>();
            List<int> list2 = new List<int>();
            // flag marks a failed send for the current index, and num2 counts resends of that
            // index.
            bool flag = false;
            int num2 = 0;
            int num4 = 0;
            int num5 = 0;
            int i = 0;
            while (i < txCommands.Length)
            {
                // The multi-frame flag is passed as the PC-address flag, so multi-frame requests
                // keep their expected prefix while further frames arrive.
                num = this.Transmit(txAddresses[i], txCommands[i], requestID, false, isMultiFrameResponses[i], isVirtualCommands[i], MnetPrType.Request);
                this.pollStartTick = MnetCommon.GetTickTime();
                string text = "";
                string b = "";
                int num3 = 0;
                num4 = 0;
                // Every frame received for this command, duplicates included, feeds the
                // multi-frame completion check.
                List<string> list3 = new List<string>();
                for (; ; )
                {
                    Thread.Sleep(1); // コマンド受信間隔
                    flag = false;
                    // A failed send is not waited on; the retry counter below decides whether to
                    // resend.
                    if (num == -1 || num == -2)
                    {
                        // 送信失敗はリトライに任せる
                        flag = true;
                        break;
                    }
                    // Reads every 10 ms while Receive reports a positive value or 99999. Each new
                    // non-empty frame is appended after the resource separator, and exact repeats
                    // of earlier frames are skipped.
                    do
                    {
                        Thread.Sleep(10);
                        b = "";
                        num4 = this.Receive(txAddresses[i], out b, requestID);
                        if (num4 != -1 && b != null && b.Length > 0)
                        {
                            if (text != null && text.Length > 0)
                            {
                                if (!list3.Contains(b))
                                {
                                    text = text + (string)ResourceStrings.DecodeText1898Len2() + b;
                                }
                            }
                            else
                            {
                                text = b;
                            }
                            list3.Add(b);
                            // Tick of the last frame received; the gap allowed between multi-frame
                            // parts is measured from it.
                            num3 = MnetCommon.GetTickTime();
                        }
                    }
                    while (num4 > 0 || num4 == 99999);
                    if (isMultiFrameResponses[i])
                    {
                        string text2;
                        if (text != null && text.Length > 0)
                        {
                            text2 = txCommands[i];
                            // Virtual commands drop their first two characters before the
                            // completion check.
                            if (isVirtualCommands[i] && text2.Length > 2)
                            {
                                text2 = text2.Substring(2);
                            }
                            // The check also returns num5, the time allowed between frames.
                            // Example: with num5 at 200, a last frame 150 ms ago keeps the loop
                            // waiting, while one 250 ms ago ends it with what has arrived.
                            if (MnetCommon.IsMultiFrameCommandComplate(text2, list3, out num5))
                            {
                                break;
                            }
                            // A frame has just been read, so more may follow and the loop reads
                            // again at once.
                            if (b != null)
                            {
                                if (b.Length > 0)
                                {
                                    continue;
                                }
                            }
                            if (MnetCommon.GetTickDifference(num3) <= num5)
                            {
                                continue;
                            }
                            break;
                        }
                        else if (MnetCommon.GetTickDifference(this.pollStartTick) <= this.timeoutTimes[txAddresses[i]])
                        {
                            // No frame yet for a multi-frame request: keep waiting until the
                            // station's timeout since the send.
                            continue;
                        }
                    }
                    else if (text != null && text.Length > 0)
                    {
                        // Single-frame requests stop at the first non-empty answer.
                        break;
                    }
                    // The timeout since the send ends the wait even with no answer.
                    if (MnetCommon.GetTickDifference(this.pollStartTick) > this.timeoutTimes[txAddresses[i]])
                    {
                        break;
                    }
                }
                if (!flag)
                {
                    // Splits the joined text back into frames. An empty text still yields one
                    // empty entry, so every command sent without failure adds at least one
                    // element.
                    string[] array2 = text.Split(new string[]
                    {
                        (string)ResourceStrings.DecodeText1898Len2()
                    }, StringSplitOptions.None);
                    foreach (string item in array2)
                    {
                        list.Add(item);
                    }
                    // Each address is kept once for the final drain.
                    if (list2.IndexOf(txAddresses[i]) == -1)
                    {
                        list2.Add(txAddresses[i]);
                    }
                    // The retry count resets for the next command.
                    num2 = 0;
                    i++;
                }
                else if (num2 < 3)
                {
                    // A failed send is retried up to three times; the fourth failure clears the
                    // buffer, records one empty result and moves on. Example: failures at num2 0,
                    // 1 and 2 raise it to 3, and the next failure takes the give-up branch.
                    num2++;
                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText4290Len54(), (object)num2, (object)MethodBase.GetCurrentMethod().Name));
                }
                else
                {
                    num2 = 0;
                    this.ClearRxBuffer(txAddresses[i], requestID);
                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText3022Len52(), (object)MethodBase.GetCurrentMethod().Name));
                    list.Add("");
                    i++;
                }
                if (i != txCommands.Length)
                {
                    // A 50 ms gap separates consecutive commands and is skipped after the last
                    // one.
                    Thread.Sleep(50);
                }
            }
            // Same cleanup as PollCore, done once for each address whose send did not fail.
            foreach (int num6 in list2)
            {
                if (this.commState[num6].DoInitializeRcvFrameAfterReceive)
                {
                    this.commState[num6].RcvFrame = "";
                }
                string text3 = "";
                do
                {
                    num4 = this.Receive(num6, out text3, requestID);
                }
                while (num4 > -1);
            }
            rxCommands = list.ToArray();
        }
        /// <summary>指定アドレスが m3-ic のIDかどうかを設定する。</summary>
        /// <param name="address">アドレス</param>
        /// <param name="isM3IC">m3-ic のIDかどうか</param>
        public void SetM3IcAddress(int address, bool isM3IC)
        {
            // Marks stations whose replies OnConverterReceived inspects for a turnback request;
            // address must be 0 to 255.
            this.m3IcAddresses[address] = isM3IC;
        }
        /// <summary>折り返しのアドレスを指定　</summary>
        /// <param name="recvCommand">受信したコマンド</param>
        private string CreateTurnbackCommand(string recvCommand)
        {
            // Reads the hex byte at characters 4 and 5 and maps it: 5 and 6 become 4, other odd
            // values go up by one and other even values down by one. Examples: 03 gives 4, 04
            // gives 3, 06 gives 4, 07 gives 8. Zero yields an empty string, which the caller
            // treats as nothing to send.
            string text = "";
            string text2 = recvCommand.Substring(4, 2);
            if (text2 != "")
            {
                int num = int.Parse(text2, NumberStyles.HexNumber);
                if (num > 0)
                {
                    if (num == 5 || num == 6)
                    {
                        num = 4;
                    }
                    else if (num % 2 == 1)
                    {
                        // 奇数
                        num++;
                    }
                    else
                    {
                        // 偶数
                        num--;
                    }
                    // The result is a fixed resource prefix followed by the new number in the
                    // shared number format.
                    text = ResourceStrings.DecodeText2036Len8() + num.ToString((string)ResourceStrings.DecodeText2686Len4());
                }
            }
            return text;
        }
        /// <summary>要求に応答するためのコマンドセットを追加する</summary>
        /// <param name="mnetAddress">相手先アドレス</param>
        /// <param name="targetCommand">処理対象とするコマンド</param>
        /// <param name="responseCommands">応答するコマンドの配列</param>
        public void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands)
        {
            // OnConverterReceived uses these sets for unrequested frames, but only when no
            // OnNotifyRequest handler is registered.
            this.responseCommandManager.Add(mnetAddress, targetCommand, responseCommands);
        }
        /// <summary>指定アドレスの受信バッファをバッファが受信が無くなるまで受信し続ける。
        /// </summary>
        /// <param name="address">入力アドレス</param>
        public void ClearRxBuffer(int address, string requestID)
        {
            // Reads until Receive returns -1 or less, pausing 100 ms while an answer is
            // outstanding and 1 ms otherwise. It can therefore take up to the station's timeout
            // before it returns.
            string text = "";
            int num = 0;
            do
            {
                num = this.Receive(address, out text, requestID);
                if (num == 99999)
                {
                    Thread.Sleep(100);
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
            while (num > -1);
        }
        #endregion
        #region private メソッドの定義
        /// <summary>MNConverterデータ受信時の処理を行う。</summary>
        private void OnConverterReceived(object sender, MNConverterReceivedArgs e)
        {
            // Set for the whole batch so Receive does not read the buffer while it is being
            // filled.
            this.isReceiveProcessing = true;
            this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText1756Len66(), (object)e.RcvData.Count.ToString(), (object)MethodBase.GetCurrentMethod().Name));
            for (int i = 0; i < e.RcvData.Count; i++)
            {
                if (e.RcvData[i] != null && e.RcvData[i].Length > 0)
                {
                    // A line shorter than four characters is padded and cut to four, so the prefix
                    // comparisons below cannot throw; the unpadded text is used for the parsing
                    // further down.
                    string text = e.RcvData[i].Trim();
                    string text2 = text;
                    if (text2.Length < 4)
                    {
                        text2 = (text2 + (string)ResourceStrings.DecodeText2424Len8()).Substring(0, 4);
                    }
                    try
                    {
                        // Ack line: the station address comes from characters 4 and 5 when the
                        // four-character prefix matches, otherwise from characters 2 and 3.
                        if (text2.Substring(0, 2) == (string)ResourceStrings.DecodeText512Len4() || text2.Substring(0, 4) == (string)ResourceStrings.DecodeText454Len8())
                        {
                            int num;
                            if (text2.Substring(0, 4) == (string)ResourceStrings.DecodeText454Len8())
                            {
                                num = int.Parse(text2.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                            }
                            else
                            {
                                num = int.Parse(text2.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                            }
                            // Signals the ack event only on the first ack for the station, so a
                            // repeated ack changes nothing.
                            if (this.commState[num].AckState != 1)
                            {
                                this.commState[num].AckState = 1;
                                ackWaitEvents[0].Set();
                            }
                        }
                        else if (text2.Substring(0, 2) == (string)ResourceStrings.DecodeText206Len4() || text2.Substring(0, 2) == (string)ResourceStrings.DecodeText56Len4() || text2.Substring(0, 2) == (string)ResourceStrings.DecodeText8Len4() || text2.Substring(0, 2) == (string)ResourceStrings.DecodeText8586Len4())
                        {
                            // Data frame: characters 2 and 3 give the station the reply comes
                            // from, which indexes commState, and characters 4 and 5 give its
                            // destination.
                            int num2 = int.Parse(text.Substring(2, 2), NumberStyles.AllowHexSpecifier); // 待ち受けアドレスかを確認

                            int num3 = int.Parse(text.Substring(4, 2), NumberStyles.AllowHexSpecifier);  // 自分宛かを確認

                            // 自分宛でないことは違うエラーか自分宛以外の返信がきたか・・・
                            if (num3 != this.SelfMnetAddress && num3 != 255)
                            {
                                // A frame addressed to neither this station nor 255 is logged.
                                // Over a COM connection the device is reinitialized and the rest
                                // of the batch is skipped. Otherwise two commands are sent with
                                // short pauses and a 1-second wait, and the frame is still
                                // processed.
                                this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText8318Len188(), (object)num2, (object)num3,(object)text));
                                if (converterParam.ConnectType == MNConverterConnect.COM)
                                {
                                    InitializeDevice();
                                    return;
                                }

                                converter.SendCommand((string)ResourceStrings.DecodeText1530Len8() + MNConverterCommon.FrameTerminator);
                                Thread.Sleep(5);
                                converter.SendCommand((string)ResourceStrings.DecodeText1530Len4() + this.SelfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                                Thread.Sleep(5);
                                Thread.Sleep(1000);
                            }
                            // The payload offset is 12 when the frame comes from currentCdAddress
                            // and the expected prefix matches there; otherwise it is 10.
                            int num4 = 10; // 受信データ格納リード位置
                            bool flag = false;

                            if (num2 == this.currentCdAddress)
                            {
                                num4 = 12;
                                // Compares only as many characters as the expected prefix holds,
                                // so an empty prefix always matches; the check below therefore
                                // also requires the prefix to be non-empty.
                                flag = text.Substring(12, this.commState[num2].RcvFrame.Length) == this.commState[num2].RcvFrame;
                            }
                            if (!flag)
                            {
                                num4 = 10;
                                flag = text.Substring(10, this.commState[num2].RcvFrame.Length) == this.commState[num2].RcvFrame;
                            }

                            // 受信データが自分が要求して返事を返しているかを確認し
                            if (this.commState[num2].AckState == 1 && this.commState[num2].RcvFrame.Trim() != "" && flag != false)
                            {
                                // 受信データのチェックサムを確認し
                                if (MNConverterCommon.ValidateChecksum(text))
                                {
                                    // 受信に成功したが
                                    // 内容により IFボード用の返事を返しかどうか
                                    // 折り返しアドレスを要求しているかを判断する
                                    if (this.m3IcAddresses[num2])
                                    {
                                        // The byte at characters 8 and 9 is a payload length in
                                        // bytes, doubled to hex characters. Example: 03 gives 6
                                        // characters read from the payload offset.
                                        int num5 = int.Parse(text.Substring(8, 2), NumberStyles.HexNumber) * 2;

                                        string recvCommand = text.Substring(num4, num5);

                                        // 折り返しアドレスを要求してきた場合
                                        if (recvCommand.Substring(0, 4) == (string)ResourceStrings.DecodeText4512Len8())
                                        {
                                            // ▽▽▽折り返しアドレスを決定し
                                            string txCommand = this.CreateTurnbackCommand(recvCommand);


                                            // An empty turnback command, from a zero byte, sends
                                            // nothing.
                                            if (!string.IsNullOrEmpty(txCommand))
                                            {
                                                // ▽▽▽rcdBoardと通信しているかを確認し
                                                if (this.converter.IsConvertIFBoard)
                                                {
                                                    // ▼▼▼通信しているならファームを考慮した通信を

                                                    this.converter.SendCommand((string)ResourceStrings.DecodeText4350Len20() + MNConverterCommon.BuildFrame(CommDirection.Request, this.SelfMnetAddress, num2, txCommand));

                                                }
                                                else
                                                {
                                                    // ▼▼▼通信していなけたなだの通信を
                                                    this.converter.SendCommand(MNConverterCommon.BuildFrame(CommDirection.Request, this.SelfMnetAddress, num2, txCommand));
                                                }
                                            }
                                        }

                                    }

                                    

                                    // Stores the reply under the current request ID and sets the
                                    // answer to 1, which Receive then picks up.
                                    MnetRcvBufferElement mnetRcvBufferElement = new MnetRcvBufferElement();
                                    // Takes text.Length - 12 characters from the offset. At offset
                                    // 10 this leaves out the last two characters, the checksum; at
                                    // offset 12 it runs to the end. Example: a 30-character frame
                                    // at offset 10 gives 18 characters, indices 10 to 27.
                                    mnetRcvBufferElement.RcvFrame = text.Substring(num4, text.Length - 12);
                                    mnetRcvBufferElement.Address = num2;
                                    mnetRcvBufferElement.RequestID = this.currentRequestId;
                                    mnetRcvBufferElement.AnsDateTime = DateTime.Now; // 受信時刻（開始時刻）
                                    mnetRcvBufferElement.IsGotten = false;
                                    this.rcvBuffer.SetRcvBuffer(mnetRcvBufferElement);
                                    this.commState[num2].AnsState = 1;

                                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText3740Len94(), (object)num2.ToString(), (object)text, (object)MethodBase.GetCurrentMethod().Name));
                                }
                                else
                                {
                                    // A checksum mismatch is only logged and no state changes, so
                                    // the waiting caller times out.
                                    this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText1842Len94(), (object)num2.ToString(), (object)text, (object)MethodBase.GetCurrentMethod().Name));
                                }
                            }
                            else
                            {
                                // 要求した返事ではない場合
                                if (this.HasNotifyRequestHandler())
                                {
                                    // 受信リクエストイベントをサブクラスにコールバック
                                    this.InvokeOnNotifyRequest(new MNConverterRequestArgs(e.RcvData, e.RcvDateTime));
                                }
                                else
                                {
                                    // 自分が応答しなければならないリクエストか
                                    string act_cmd = text.Substring(num4, 4); // 受信したコマンド
                                    // When a subscriber exists, it receives the whole received
                                    // batch rather than this line alone, and these response sets
                                    // are skipped. Otherwise a set registered for this source
                                    // address and four-character command is answered by sending
                                    // each stored reply in order.
                                    if (this.responseCommandManager.IsRequest(num2, act_cmd))
                                    {
                                        // 応答登録があるのでメモリから取得し
                                        string[] array = this.responseCommandManager.GetResponse(num2, act_cmd);

                                        // 返信登録分だけ返事を行う
                                        for (int i2 = 0; i2 < array.Length; i2++)
                                        {
                                            this.converter.SendCommand(MNConverterCommon.BuildFrame(CommDirection.Reply, this.SelfMnetAddress, num2, array[i2]));
                                        }
                                    }
                                }
                            }
                        }
                        else if (text2.Substring(0, 4) == (string)ResourceStrings.DecodeText48Len8())
                        {
                            // Nack line: applied to the last address sent to, setting both ack and
                            // answer to -1 and waking Transmit through the second event.
                            this.commState[this.lastTxAddress].AckState = -1;
                            this.commState[this.lastTxAddress].AnsState = -1;
                            this.commState[this.lastTxAddress].AckTime = MnetCommon.GetTickTime();
                            ackWaitEvents[1].Set();
                        }
                        else if (text2.Substring(0, 2) == (string)ResourceStrings.DecodeText48Len4() || text2.Substring(0, 2) == (string)ResourceStrings.DecodeText6222Len4())
                        {
                            // Error line: the ack state of the last address sent to becomes -2 and
                            // the third event is signaled; the answer state is left as it is.
                            this.commState[this.lastTxAddress].AckState = -2;
                            this.commState[this.lastTxAddress].AckTime = MnetCommon.GetTickTime();
                            ackWaitEvents[2].Set();
                        }
                    }
                    catch
                    {
                    }
                    // Each non-empty line is followed by a 10 ms pause. Parse errors on a line are
                    // swallowed by the empty catch, so one bad line does not stop the batch.
                    Thread.Sleep(10);
                }
            }
            this.isReceiveProcessing = false;
        }
        /// <summary>MNConverterリセット受信時の処理を行う。</summary>
        private void OnConverterReset(object sender, EventArgs e)
        {
            // A converter reset runs the same guarded initialization, so it is skipped if one is
            // already running.
            InitializeDevice();
        }
        #endregion



        public event MNConverterRequestHandler OnNotifyRequest;
        public void SetNotifyRequest(MNConverterRequestHandler handler)
        {
            // Removing first means a handler that is set again is not registered twice.
            this.RemoveNotifyRequest(handler);
            this.OnNotifyRequest += handler;
        }

        public void RemoveNotifyRequest(MNConverterRequestHandler handler)
        {
            this.OnNotifyRequest -= handler;
        }

        private bool HasNotifyRequestHandler()
        {
            // False when there are no subscribers: the null-conditional yields null, and comparing
            // null with 0 gives false.
            return OnNotifyRequest?.GetInvocationList().Length > 0;
        }

        protected virtual void InvokeOnNotifyRequest(MNConverterRequestArgs e)
        {
            OnNotifyRequest?.Invoke(this, e);
        }

    }
}
