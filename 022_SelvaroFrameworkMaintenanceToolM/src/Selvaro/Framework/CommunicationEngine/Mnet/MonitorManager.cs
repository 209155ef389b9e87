/*
 * Wraps an M-NET driver (IMnet) so callers can send, poll and receive commands, and run monitor
 * cycles. Transmit, Broadcast, Response and MultiPolling wrap commands in a CommandSet and queue
 * them on a MonitorManagerTxThread. The blocking calls then wait on a ManualResetEvent until a
 * private callback stores the result in a field and signals the event. Completed exchanges are
 * reported through OnCommandReceived. Operation-monitor calls work only when the driver also
 * implements IG50OperationMonitor, and some of them run on a short-lived thread that uses the main
 * thread's UI culture. MonitorCommandSet and the event-argument types carry per-address monitor
 * state to and from the monitor thread.
 */
using Selvaro.Framework.CommunicationEngine.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperateMode;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Ｍ−ＮＥＴ通信制御クラス
    /// </summary>
    public class MonitorManager : IMonitorManager
    {
        /// <summary>
        /// Ｍ−ＮＥＴ通信ドライバ・インスタンスの取得・設定プロパティ
        /// </summary>
        private IMnet _mnet;

        /// <summary>
        /// XmlManager・インスタンスの取得・設定プロパティ
        /// </summary>
        private IXmlManager _xmlMng;

        /// <summary>
        /// スレッド間の同期を取るためのオブジェクト（受信データ）
        /// </summary>
        private ManualResetEvent _rcvWaitEvents;

        /// <summary>
        /// 各子機の受信データ格納用
        /// </summary>
        private CommandSet _rcvCommandList;

        /// <summary>
        /// スレッド間の同期を取るためのオブジェクト（ACKフラグ受信）
        /// </summary>
        private ManualResetEvent _ackWaitEvents;

        /// <summary>
        /// ACKフラグ受信結果格納用
        /// </summary>
        private int _ackState;

        /// <summary>
        /// 送信スレッド制御クラス・インスタンスの保持
        /// </summary>
        private MonitorManagerTxThread _txThread;

        /// <summary>
        /// モニタ要求スレッド制御クラス・インスタンスの保持
        /// </summary>
        private MonitorManagerMonitorThread _monitorThread;

        /// <summary>
        /// 接続機種の保持
        /// </summary>
        private ConnectDeviceType _conType;

        /// <summary>
        /// Background thread that DeleteId runs on during StopOperationMonitor(); it is created
        /// anew on each call.
        /// </summary>
        private Thread _delIdThread;

        /// <summary>
        /// Static, so every MonitorManager instance shares it; DeleteId sets it so that
        /// StopOperationMonitor() can stop waiting.
        /// </summary>
        private static ManualResetEvent _waitEventsDelId;

        /// <summary>
        /// Result of DeleteAllRequestID, written by DeleteId on its own thread and read after the
        /// Join.
        /// </summary>
        private bool _retDelId;

        /// <summary>
        /// UI culture copied onto each worker thread this class starts, so code on those threads
        /// uses the same culture as the caller's main thread.
        /// </summary>
        private CultureInfo _mainThreadCulture;

        /// <summary>
        /// コマンド送受信通知イベント
        /// </summary>
        public event MonitorManagerReceiveHandler OnCommandReceived;

        /// <summary>
        /// 自M-NETアドレスの取得プロパティ
        /// </summary>
        public virtual int SelfMnetAddress
        {
            // Read straight from the current driver, so after SetMnetConnector it reflects the new
            // instance.
            get { return _mnet.SelfMnetAddress; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MonitorManager(IMnet mnetInstance, IXmlManager xmlMng, ConnectDeviceType conType, CultureInfo mainThreadCulture)
        {
            // The constructor exits early only when both arguments are null; if just one is null,
            // the statements below still run.
            if ((mnetInstance == null) && (xmlMng == null))
            {
                return;
            }

            _mainThreadCulture = mainThreadCulture;
            _mnet = mnetInstance;
            // Gives the driver a fresh default request ID at construction. Overloads that pass ""
            // as the request ID then leave the choice of ID to the driver.
            _mnet.DefaultRequestID = _mnet.CreateRequestID();
            _xmlMng = xmlMng;
            _conType = conType;
            // The transmit thread is created here but does not run until Start is called; it gets
            // the same driver and culture as this manager.
            _txThread = new MonitorManagerTxThread(_mnet, _mainThreadCulture);
        }


        /// <summary>
        /// Ｍ−ＮＥＴ通信ドライバ・インスタンスの設定
        /// </summary>
        /// <param name="mnetConn">Ｍ−ＮＥＴ通信ドライバ・インスタンス</param>
        public virtual void SetMnetConnector(IMnet mnetConn)
        {
            // Only the field is replaced. The transmit thread was built with the driver passed to
            // the constructor and is not rebuilt here.
            _mnet = mnetConn;
        }

        public void FixSelfMnetAddress(int selfAdr)
        {
            // Passes straight through to the driver; what fixing the address does is up to the
            // driver.
            _mnet.FixSelfMnetAddress(selfAdr);
        }

        /// <summary>
        /// Ｍ−ＮＥＴ通信ドライバ・インスタンスの取得
        /// </summary>
        /// <returns>Ｍ−ＮＥＴ通信ドライバ・インスタンス</returns>
        public virtual IMnet GetMnetConnector()
        {
            return _mnet;
        }

        /// <summary>
        /// 送信要求用のリクエストIDを作成します。
        /// </summary>
        /// <returns>生成したリクエストID</returns>
        public virtual string CreateRequestID()
        {
            // Each call asks the driver for a new ID; it does not reuse DefaultRequestID.
            return _mnet.CreateRequestID();
        }

        /// <summary>
        /// 応答受信待ちのタイムアウト時間を設定
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="timeOut">タイムアウト時間(0.5c)</param>
        public virtual void SetTimeoutTime(int address, int timeOut)
        {
            // Passed through unchanged; the unit follows the parameter doc, so for example 4 would
            // mean two counts.
            _mnet.SetTimeoutTime(address, timeOut);
        }

        /// <summary>
        /// 送信スレッドの起動
        /// </summary>
        public virtual void Start()
        {
            // 送信スレッド起動
            _txThread.StartTxThread();
        }

        /// <summary>
        /// 送信スレッドの終了
        /// </summary>
        public virtual void Close()
        {
            // コマンド送信停止
            _txThread.FinishTxThread();

            // M-NETドライバ切断
            _mnet.Disconnect();
        }

        /// <summary>
        /// 所定のトランスミッション・コマンドを送信
        /// </summary>
        /// <param name="cmd">トランスミッション・コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="isAckNoWait">送信成否確認(送信後、宛て先にACKを要求するか否か)</param>
        /// <returns>1=成功, -1=再実行無効,0=再実行可能</returns>
        public virtual int Transmit(string cmd, int address, bool isAckNoWait)
        {
            // Uses an empty request ID and marks the command as not virtual.
            return Transmit(cmd, address, "", isAckNoWait, false);
        }

        /// <summary>
        /// 所定のトランスミッション・コマンドを送信
        /// </summary>
        /// <param name="cmd">トランスミッション・コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="isAckNoWait">送信成否確認(送信後、宛て先にACKを要求するか否か)</param>
        /// <param name="isVirtualCommand">仮想コマンド判定用</param>
        /// <returns>1=成功, -1=再実行無効,0=再実行可能</returns>
        public virtual int Transmit(string cmd, int address, bool isAckNoWait, bool isVirtualCommand)
        {
            // Same as the three-argument overload, but the caller picks the virtual-command flag.
            return Transmit(cmd, address, "", isAckNoWait, isVirtualCommand);
        }

        /// <summary>
        /// 所定のトランスミッション・コマンドを送信
        /// </summary>
        /// <param name="cmd">トランスミッション・コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="requestID">要求ID</param>
        /// <param name="isAckNoWait">送信成否確認(送信後、宛て先にACKを要求するか否か)</param>
        /// <param name="isVirtualCommand">仮想コマンド判定用</param>
        /// <returns>1=成功, -1=再実行無効,0=再実行可能</returns>
        public virtual int Transmit(string cmd, int address, string requestID, bool isAckNoWait, bool isVirtualCommand)
        {
            // Starts at -1, but each branch below overwrites it.
            int ret = -1;
            // A CommandSet with a single session, so the transmit thread handles one address and
            // one command.
            var cmdList = new CommandSet();
            // The queued set carries the request ID passed to this overload.
            cmdList.RequestID = requestID;
            // The third SessionInfo argument is false here and in every other session this file
            // builds.
            cmdList.Add(new SessionInfo(address, cmd, false, isVirtualCommand));

            // Despite the parameter name, true means fire-and-forget: the command is queued with
            // no callback, and 1 is returned before anything is sent.
            if (isAckNoWait)
            {
                // No callback is attached, so nothing in this class learns whether the send
                // succeeded.
                _txThread.PushTxBufferQue(new TxBufferInfo(cmdList, null, TxFunctionKind.Transmit));
                // Reports success as soon as the command is queued; it says nothing about
                // delivery.
                ret = 1;
            }
            else
            {
                // A new unsignalled event for each call, stored in a field so Command_SendComplite
                // can signal it from the thread that runs the callback.
                _ackWaitEvents = new ManualResetEvent(false);
                // Command_SendComplite is the callback; it casts its state to int and stores it in
                // _ackState.
                _txThread.PushTxBufferQue(new TxBufferInfo(cmdList, Command_SendComplite, TxFunctionKind.Transmit));

                // Blocks with no timeout until the callback signals the event; with one handle
                // this is the same as WaitOne.
                WaitHandle.WaitAny(new ManualResetEvent[] { _ackWaitEvents });

                // The value the callback stored, read after the wait: 1, 0 or -1 as in the return
                // doc.
                ret = _ackState;
            }

            // Returns 1 at once when not waiting, otherwise whatever the callback reported.
            return ret;
        }

        /// <summary>
        /// ブロードキャスト・コマンドを送信
        /// </summary>
        /// <param name="cmd">ブロードキャスト・コマンド</param>
        public virtual void Broadcast(string cmd)
        {
            // Address 0 is used only for the session entry; the event below reports address 255
            // instead.
            var cmds = new CommandSet(new SessionInfo(0, cmd, false));
            // Queued as a broadcast with no callback, so this method returns without waiting.
            _txThread.PushTxBufferQue(new TxBufferInfo(cmds, null, TxFunctionKind.Broadcast));

            #region イベント発火

            // Fires one event with a single empty response and the no-response comment, since a
            // broadcast produces no reply here.
            InvokeOnCommandReceived(255, cmd, new List<string> { "" }, Resources.Comment_NoResponseCommand);

            #endregion
        }

        /// <summary>
        /// 所定のレスポンス・コマンドを送信
        /// </summary>
        /// <param name="cmd">レスポンス・コマンド</param>
        /// <param name="address">送信先アドレス</param>
        public virtual void Response(string cmd, int address)
        {
            // Sends to a single address; no callback, no wait and no event are raised for replies.
            var cmdList = new CommandSet(new SessionInfo(address, cmd, false));
            // Queued as a Response kind, so the transmit thread can tell it apart from Transmit
            // and Broadcast entries.
            _txThread.PushTxBufferQue(new TxBufferInfo(cmdList, null, TxFunctionKind.Response));
        }

        /// <summary>
        /// 特定のアドレスからのコマンドを受信
        /// </summary>
        /// <param name="address">受信対象アドレス</param>
        /// <param name="rxCommand">受信コマンド</param>
        /// <returns>1=成功, -1=再実行無効,0=再実行可能</returns>
        public virtual int Receive(int address, out string rxCommand)
        {
            // Reads directly from the driver with an empty request ID, bypassing the transmit
            // queue.
            int ret = _mnet.Receive(address, out rxCommand, "");

            #region イベント発火

            // Fires an event only when something was received; InvokeOnCommandTransmitReceived
            // works out the request code from the response.
            InvokeOnCommandTransmitReceived(address, rxCommand);

            #endregion

            // The driver's own status code is returned unchanged.
            return ret;
        }

        /// <summary>
        /// 特定のアドレスからのコマンドを受信
        /// </summary>
        /// <param name="address">受信対象アドレス</param>
        /// <param name="requestID">要求ID</param>
        /// <param name="rxCommand">受信コマンド</param>
        /// <returns>1=成功, -1=再実行無効,0=再実行可能</returns>
        public virtual int Receive(int address, string requestID, out string rxCommand)
        {
            // Same as the two-argument overload, but the caller's request ID is passed to the
            // driver.
            int ret = _mnet.Receive(address, out rxCommand, requestID);

            #region イベント発火

            // Empty or null responses raise no event.
            InvokeOnCommandTransmitReceived(address, rxCommand);

            #endregion

            // Driver status, unchanged.
            return ret;
        }
        /// <summary>
        /// ドライバからポーリング処理（応答取得）を取得
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <returns>受信コマンド</returns>
        public virtual string Polling(string cmd, int address)
        {
            // Empty request ID and not virtual; returns "" when no response arrives.
            return Polling(cmd, address, "", false);
        }

        /// <summary>
        /// Polls one session and appends the reply to that session's own ResponseCommands list.
        /// </summary>
        public virtual bool Polling(SessionInfo commandInfo)
        {
            // Always adds an entry, even "" when nothing was received, so the list grows by one on
            // each call.
            commandInfo.ResponseCommands.Add(
                Polling(
                    commandInfo.RequestCommand,
                    commandInfo.SendAddress,
                    "",
                    commandInfo.IsVirtualCommand
                    )
                );

            // Checks index 0, not the entry just added. If the list already held an entry such as
            // "X", the result reflects "X" whatever the new reply is.
            return !string.IsNullOrEmpty(commandInfo.ResponseCommands[0]);

        }

        /// <summary>
        /// ドライバからポーリング処理（応答取得）を取得
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="isVirtualCommand">遠隔診断時の仮想コマンド判定用</param>
        /// <returns>受信コマンド</returns>
        public virtual string Polling(string cmd, int address, bool isVirtualCommand)
        {
            // Empty request ID; the caller picks the virtual flag.
            return Polling(cmd, address, "", isVirtualCommand);
        }

        /// <summary>
        /// ドライバからポーリング処理（応答取得）を取得
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="requestID">要求ID</param>
        /// <returns>受信コマンド</returns>
        public virtual string Polling(string cmd, int address, string requestID)
        {
            // Caller's request ID; not virtual.
            return Polling(cmd, address, requestID, false);
        }

        /// <summary>
        /// ドライバからポーリング処理（応答取得）を取得
        /// </summary>
        /// <param name="cmd">送信コマンド</param>
        /// <param name="address">送信先アドレス</param>
        /// <param name="requestID">要求ID</param>
        /// <param name="isVirtualCommand">遠隔診断時の仮想コマンド判定用</param>
        /// <returns>受信コマンド</returns>
        public virtual string Polling(string cmd, int address, string requestID, bool isVirtualCommand)
        {
            // Builds a one-session CommandSet so that single polls go through the same blocking
            // path as MultiPolling.
            var cmds = new CommandSet();
            cmds.RequestID = requestID;
            cmds.Add(new SessionInfo(address, cmd, false, isVirtualCommand));
            // Blocks until the transmit thread delivers its result set.
            var cmdList = MultiPolling(cmds);

            // Only the first entry is read; if there is no response, "" is returned instead of
            // throwing.
            if (cmdList[0].ResponseCommands.Count == 0)
            {
                return "";
            }
            else
            {
                // Any further responses for this session are ignored by this overload.
                return cmdList[0].ResponseCommands[0];
            }
        }

        /// <summary>
        /// 複数のコマンドを送信し、その結果リストを受け取る。
        /// </summary>
        /// <param name="cmds">送信コマンドリスト</param>
        /// <returns>受信コマンドリスト</returns>
        public virtual CommandSet MultiPolling(CommandSet cmds)
        {
            // Picks the event comment before sending. One session without IsMultiResponse gets the
            // single-response text; an empty set, two or more sessions, or a multi-response
            // session gets the multi-response text.
            string index = ((cmds.Count == 1 && !cmds.Commands[0].IsMultiResponse) ? Resources.Comment_SingleResponseCommand : Resources.Comment_MultiResponseCommand);

            // スレッド間の同期を取るためのオブジェクトを初期化
            _rcvWaitEvents = new ManualResetEvent(false);

            // Command_ArrywaitEvent is the callback; it expects its state to be a CommandSet.
            _txThread.PushTxBufferQue(
                new TxBufferInfo(cmds, Command_ArrywaitEvent));

            // Blocks with no timeout until the callback has stored the result set and signalled.
            WaitHandle.WaitAny(new ManualResetEvent[] { _rcvWaitEvents });

            // The field is copied to a local before the events fire, so the method returns this
            // set even if the field is overwritten while handlers run.
            CommandSet rcvCmdList = _rcvCommandList;
            // The events are built from the sessions in the input set, not the returned set, one
            // event per session.
            InvokeOnCommandReceived(cmds, index);

            return rcvCmdList;
        }

        /// <summary>
        /// 受信バッファをクリア
        /// </summary>
        /// <param name="address">対象アドレス</param>
        public virtual void ClearRxBuffer(int address)
        {
            // Clears through the driver with an empty request ID.
            _mnet.ClearRxBuffer(address, "");
        }

        /// <summary>
        /// 同期オブジェクトを通じた応答取得
        /// </summary>
        /// <param name="state">各子機の受信データ格納用</param>
        private void Command_ArrywaitEvent(object state)
        {
            // Throws InvalidCastException if the state is not a CommandSet. The result is stored
            // before Set, so the waiting thread reads it after it wakes.
            CommandSet tmpState = (CommandSet)state;
            _rcvCommandList = tmpState;
            _rcvWaitEvents.Set();
        }

        /// <summary>
        /// 同期オブジェクトを通じたACKフラグ受信
        /// </summary>
        /// <param name="state">ACKフラグ受信結果</param>
        private void Command_SendComplite(object state)
        {
            // Unboxes the state as int; any other type throws. Storing before Set lets Transmit
            // read _ackState once its wait ends.
            int tmpState = (int)state;
            _ackState = tmpState;
            _ackWaitEvents.Set();
        }

        /// <summary>
        /// IndoorUnitに対して新しいバージョンのM-NETCommに対応したRAS3（ＩＣ）かどうか設定
        /// </summary>
        public virtual void SetIsM3IC(int mnetAddress, bool isM3IC)
        {
            // Passed through to the driver's per-address flag.
            _mnet.SetM3IcAddress(mnetAddress, isM3IC);
        }

        /// <summary>
        /// OutdoorUnitから受けたコマンドに対する応答を格納
        /// </summary>
        /// <param name="mnetAddress">応答相手アドレス（OutdoorUnit）</param>
        /// <param name="rcvCommand">受信コマンド</param>
        /// <param name="resCommands">対応するレスポンスコマンド</param>
        public virtual void AddResponse(int mnetAddress, string rcvCommand, string[] resCommands)
        {
            // Hands a received command and its prepared replies to the driver. What the driver
            // does with them is not handled here.
            _mnet.AddResponseSet(mnetAddress, rcvCommand, resCommands);
        }

        /// <summary>
        /// モニタ対象アドレスに、モニタ要求を送信
        /// </summary>
        /// <param name="monitorSource">モニタ対象情報</param>
        /// <param name="monitorInterval">モニタ要求送信間隔</param>
        /// <param name="isAutoCycle">自動サイクルモード</param>
        /// <param name="monitorCycleCompletedHandler">サイクル完了イベント発生時の処理内容</param>
        /// <param name="monitorCycleStartedHandler">サイクル開始イベント発生時の処理内容</param>
        public virtual void StartMonitor(MonitorCommandSet[] monitorSource, int monitorInterval, bool isAutoCycle, MonitorCycleCompletedHandler monitorCycleCompletedHandler, MonitorCycleStartedHandler monitorCycleStartedHandler, MainteToolNetLibrary mtNetPack)
        {
            // Each call creates a new monitor thread and replaces the reference; it shares this
            // manager's transmit thread, driver, XML manager, device type and culture.
            _monitorThread = new MonitorManagerMonitorThread(_txThread, _mnet, _xmlMng, _conType, _mainThreadCulture, mtNetPack);
            // EndMonitor, PauseMonitor and the other monitor controls act on the thread created
            // here.
            _monitorThread.Start(monitorSource, monitorInterval, isAutoCycle, monitorCycleCompletedHandler, monitorCycleStartedHandler);
        }

        /// <summary>
        /// Registers an operation monitor with the driver and returns true only if every driver
        /// call it makes succeeds. unitAttributes is indexed in step with monitorSource, so it must
        /// have at least as many entries.
        /// </summary>
        public virtual bool StartMonitor(MonitorCommandSet[] monitorSource, G50MonitorMailSettingModel g50MonMailSet, UnitAttribute[] unitAttributes)
        {
            bool ret = false;
            // Without IG50OperationMonitor, nothing is sent and false is returned.
            if (_mnet is IG50OperationMonitor)
            {
                IG50OperationMonitor g50Mnet = (IG50OperationMonitor)this._mnet;

                // モニタ要求リストの作成
                List<int> monAdrs = new List<int>(0);
                // Two parallel lists: one entry per (address, command) pair, so the same address
                // repeats once for each of its commands.
                List<string> monCmds = new List<string>(0);

                //モニタ対象のコマンド一覧作成
                for (int i = 0; i < monitorSource.Length; i++)
                {
                    // Each TxCommand must be non-null; the MonitorCommandSet constructor leaves it
                    // null.
                    for (int j = 0; j < monitorSource[i].TxCommand.Length; j++)
                    {
                        // Example: address 5 with commands "A","B" and address 7 with "C" gives
                        // addresses 5,5,7 and commands A,B,C.
                        monAdrs.Add(monitorSource[i].Address);
                        monCmds.Add(monitorSource[i].TxCommand[j]);
                    }
                }

                // モニタ要求リストが空では無い場合
                if (monCmds.Count > 0)
                {
                    // ret becomes true only when there is something to monitor; each later driver
                    // result is ANDed in, so one false stays false.
                    ret = true;

                    //モニタリングシステム情報登録
                    if (g50MonMailSet.UseSmtpAuth)
                        ret &= g50Mnet.SetG50RemoteOperationSystemInfo(g50MonMailSet);

                    //モニタリングコマンドを送る
                    ret &= g50Mnet.SetG50RemoteOperationMonitor(monAdrs.ToArray(), monCmds.ToArray(), g50MonMailSet);
                }

                // The unit-info step runs whenever there are sources, even if no commands were
                // collected. In that case ret is still false, so the call's result cannot make it
                // true.
                if (monitorSource.Length > 0)
                {
                    // One G50MonitorUnitInfoModel per monitor source, built from the attribute
                    // entry at the same index.
                    List<G50MonitorUnitInfoModel> unitInfos = new List<G50MonitorUnitInfoModel>(0);
                    for (int i = 0; i < monitorSource.Length; i++)
                    {
                        G50MonitorUnitInfoModel unitInfo = new G50MonitorUnitInfoModel();
                        // Pairs by index only: monitorSource[i] and unitAttributes[i] are assumed
                        // to describe the same unit, but their addresses are not compared.
                        unitInfo.Adrs = unitAttributes[i].Address;
                        unitInfo.Attr = unitAttributes[i].AttributeCode;
                        unitInfo.ModelCd = unitAttributes[i].KisyuCode;
                        unitInfo.TypeCd = unitAttributes[i].TypeCode;
                        unitInfo.Location = unitAttributes[i].FactoryPlaceCode;
                        if (unitAttributes[i] is IOperationStatus)
                        {
                            // Capacity comes only from attributes that also implement
                            // IOperationStatus.
                            unitInfo.Capa = ((IOperationStatus)unitAttributes[i]).Capacity;
                        }
                        else
                        {
                            // Fallback capacity for attributes without IOperationStatus.
                            unitInfo.Capa = 999;
                        }
                        unitInfo.Romver1 = unitAttributes[i].SoftwareVersion;
                        unitInfo.Romver2 = unitAttributes[i].SubSoftwareVersion;
                        unitInfo.SubNo = unitAttributes[i].SubNo;
                        unitInfo.Mver = unitAttributes[i].MSpec;
                        unitInfo.UnitType = unitAttributes[i].UnitType;
                        if (unitAttributes[i] is IIndoorSeries)
                        {
                            // Group and branch numbers exist only on IIndoorSeries attributes;
                            // other unit kinds send 0 for both.
                            unitInfo.GroupNo = ((IIndoorSeries)unitAttributes[i]).GroupNo;
                            unitInfo.BunkiNo = ((IIndoorSeries)unitAttributes[i]).BranchNo;
                        }
                        else
                        {
                            unitInfo.GroupNo = 0;
                            unitInfo.BunkiNo = 0;
                        }
                        // One row per connection, with the address in column 0 and the attribute
                        // code in column 1; for example, two connections give an int[2,2].
                        int[,] connectList = new int[unitAttributes[i].ConnectInfo.Count, 2];
                        for (int cnt = 0; cnt < unitAttributes[i].ConnectInfo.Count; cnt++)
                        {
                            connectList[cnt, 0] = unitAttributes[i].ConnectInfo[cnt].Address;
                            connectList[cnt, 1] = unitAttributes[i].ConnectInfo[cnt].AttributeCode;
                        }
                        unitInfo.ConnectInfo = connectList;
                        unitInfo.UnitTypeName = unitAttributes[i].UnitTypeName;
                        // Enabled exactly when the source has at least one A0 command; the
                        // empty-array default from the constructor makes it false.
                        unitInfo.LumpMonitorEnabled = monitorSource[i].A0Commands.Length != 0;
                        // TrendDispEnabled and OldDispEnabled are set to true for every unit.
                        unitInfo.TrendDispEnabled = true;
                        unitInfo.OldDispEnabled = true;
                        // PreErrorDataNum is 0 for every unit.
                        unitInfo.PreErrorDataNum = 0;
                        if (unitAttributes[i] is IIndoorSeries)
                        {
                            // Read from the base attribute but used only for IIndoorSeries; all
                            // other kinds send 0.
                            unitInfo.MonCommGene = unitAttributes[i].MonitorCommGeneration;
                        }
                        else
                        {
                            unitInfo.MonCommGene = 0;
                        }
                        // Shares the source's A0Commands array rather than copying it.
                        unitInfo.ResponseCommands = monitorSource[i].A0Commands;

                        // A UnitInfoModel is filled with internal bits, the attribute response
                        // and, for branch controllers, the threshold, and only its Comment is
                        // copied to the unit info.
                        UnitInfoModel unitInfoModel = new UnitInfoModel();
                        unitInfoModel.InternalBit = unitAttributes[i].InternalBit;
                        unitInfoModel.UnitAttrRes = unitAttributes[i].UnitAttrRes;
                        if (unitAttributes[i] is IBranchController)
                        {
                            // Only IBranchController attributes set QjThreshold; for other kinds
                            // it keeps its default.
                            unitInfoModel.QjThreshold = ((IBranchController)unitAttributes[i]).QjThreshold;
                        }
                        unitInfo.Comment = unitInfoModel.Comment;

                        unitInfos.Add(unitInfo);
                    }

                    // All units go to the driver in one call, under the request ID from the mail
                    // settings.
                    G50MonitorUnitInfoModel[] unitInfoModels = unitInfos.ToArray();
                    ret &= g50Mnet.SetG50OperationMonitorUnitInfo(g50MonMailSet.RequestID, unitInfoModels);
                }
            }
            else
            {
                // Redundant with the initial value, but it makes the non-G50 result explicit.
                ret = false;
            }


            return ret;
        }

        /// <summary>
        /// 未送信モニタコマンドが残っている場合を含め、モニタを中止
        /// </summary>
        public virtual void EndMonitor()
        {
            // No null check, unlike the other monitor controls, so the first StartMonitor overload
            // must have been called first.
            _monitorThread.Close();
        }

        /// <summary>
        /// 未送信モニタコマンドが残っている場合は送信完了後、モニタに一時停止要求
        /// </summary>
        public virtual void PauseMonitor(MonitorPausedHandler monitorPausedHandler)
        {
            // Does nothing before the first StartMonitor overload has run. false asks for a pause
            // once pending monitor commands are sent.
            if (_monitorThread == null) return;
            _monitorThread.SetOnMonitorPaused(monitorPausedHandler, false);
        }

        public virtual void ForcedPauseMonitor(MonitorPausedHandler monitorPausedHandler)
        {
            if (_monitorThread == null) return;
            // true requests the forced variant of the pause; the handler is passed as in
            // PauseMonitor.
            _monitorThread.SetOnMonitorPaused(monitorPausedHandler, true);
        }

        /// <summary>
        /// モニタに再開要求
        /// </summary>
        public virtual void ResumeMonitor()
        {
            if (_monitorThread == null) return;
            // No-op before a monitor thread exists.
            _monitorThread.ResetMonitorPauseEvents();
        }

        /// <summary>
        /// 画面の表示要求を受理してよいことの通知
        /// </summary>
        public virtual void NotifyDisplayCompleted()
        {
            if (_monitorThread == null) return;
            // Tells the monitor thread that the display is ready for its next result; this does
            // nothing if no monitor has been started.
            _monitorThread.SetMonitorResultCallback();
        }

        /// <summary>
        /// 画面の表示要求を受理してほしい最短待ち時間を指定
        /// </summary>
        /// <param name="monitorInterval">画面の表示要求を受理してほしい最短待ち時間</param>
        public virtual void SetMonitorInterval(int monitorInterval)
        {
            if (_monitorThread == null) return;
            // Changes the interval of the running monitor thread; it is ignored if none exists.
            _monitorThread.MonitorInterval = monitorInterval;
        }

        public virtual bool StopOperationMonitor()
        {
            // Defaults to true, so a driver without IG50OperationMonitor reports success without
            // deleting anything.
            _retDelId = true;
            if (_mnet is IG50OperationMonitor)
            {
                // DeleteAllRequestID runs on its own background thread, which uses the main
                // thread's culture, while this thread waits.
                _delIdThread = new Thread(DeleteId);
                _delIdThread.IsBackground = true;
                _waitEventsDelId = new ManualResetEvent(false);

                _delIdThread.Start();

                ManualResetEvent[] waitEvents = new ManualResetEvent[] { _waitEventsDelId };

                // Waits for DeleteId to signal, then Join makes sure the thread has ended before
                // _retDelId is read.
                WaitHandle.WaitAny(waitEvents);
                _delIdThread.Join();
            }
            return _retDelId;
        }

        void DeleteId()
        {
            // Copies the caller's UI culture so any culture-dependent work on this thread matches
            // the main thread.
            Thread.CurrentThread.CurrentUICulture = _mainThreadCulture;

            // The cast is only reached through StopOperationMonitor(), which has already checked
            // the interface.
            IG50OperationMonitor g50Mnet = (IG50OperationMonitor)this._mnet;
            // Stored before the event is set, so the waiting caller sees the final result.
            _retDelId = g50Mnet.DeleteAllRequestID();

            _waitEventsDelId.Set();
        }

        /// <summary>
        /// Stops each listed request ID on a worker thread and blocks until all are done; it does
        /// nothing if the driver lacks IG50OperationMonitor.
        /// </summary>
        public virtual void StopOperationMonitor(IEnumerable<string> requestIdList)
        {
            Thread delThread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentUICulture = _mainThreadCulture;

                IG50OperationMonitor g50Mnet = this._mnet as IG50OperationMonitor;
                if (g50Mnet == null) return;
                // IDs are stopped one at a time in enumeration order, and each result is
                // discarded.
                foreach (string id in requestIdList)
                {
                    g50Mnet.StopG50OperationMonitor(id);
                }
            });
            delThread.Start();
            // Join makes this call synchronous even though the work runs on another thread.
            delThread.Join();
        }

        public virtual bool GetAllRequestID(out IEnumerable<string> requestIdList)
        {
            // Stays false, and the out list stays null, when the driver lacks
            // IG50OperationMonitor.
            bool ret = false;
            string[] tmpList = null;
            Thread getIdThread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentUICulture = _mainThreadCulture;

                IG50OperationMonitor g50Mnet = this._mnet as IG50OperationMonitor;
                if (g50Mnet == null)
                    return;

                // Both results are captured by the lambda and read only after the Join below.
                ret = g50Mnet.GetAllRequestID(out tmpList);
            });
            getIdThread.Start();
            getIdThread.Join();
            // The driver's array is returned directly as the enumerable, without a copy.
            requestIdList = tmpList;
            return ret;
        }

        /// <summary>
        /// 通信コマンドの送受信が行われたことを通知するイベントを発火させます。
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="request">送信コマンド</param>
        /// <param name="responses">受信コマンドのリスト</param>
        /// <param name="comment">コメント</param>
        protected virtual void InvokeOnCommandReceived(int adr, string request, List<string> responses, string comment = "")
        {
            // Each handler gets its own copy of the response list, so later changes to the
            // session's list do not alter an event already raised. With no subscribers, nothing is
            // built.
            OnCommandReceived?.Invoke(this, new MonitorManagerEventArg
            {
                Address = adr,
                Request = request,
                Responses = new List<string>(responses),
                Comment = comment
            });
        }

        /// <summary>
        /// 複数台のユニットに送信したコマンドに対する応答が行われたことを通知するイベントを発火させます。
        /// </summary>
        /// <param name="commandSet">コマンド通信用データセット</param>
        /// <param name="comment">コメント</param>
        protected virtual void InvokeOnCommandReceived(CommandSet commandSet, string comment = "")
        {
            // One event per session, all sharing the comment chosen by the caller.
            foreach (SessionInfo sessionInfo in commandSet.Commands)
            {
                InvokeOnCommandReceived(
                    sessionInfo.SendAddress,
                    sessionInfo.RequestCommand,
                    sessionInfo.ResponseCommands,
                    comment);
            }
        }

        /// <summary>
        /// 送信コマンドに対する応答が行われたことを通知するイベントを発火させます。
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="response">受信したレスポンスデータ</param>
        protected virtual void InvokeOnCommandTransmitReceived(int adr, string response)
        {
            // Empty or null responses are ignored, so polls that got no reply raise no event here.
            if (string.IsNullOrEmpty(response)) return;
            // The first four characters are read as hex and 128 is subtracted. For example, "0A85"
            // gives 2693-128=2565, reported as "0A05". The response needs at least four hex
            // characters, or Substring or Parse throws.
            string request = (int.Parse(response.Substring(0, 4), NumberStyles.AllowHexSpecifier) - 128).ToString("X4");
            InvokeOnCommandReceived(adr, request, new List<string> { response }, Resources.Comment_EventCallback);
        }
    }

    /// <summary>
    /// モニタ要求制御情報用クラス
    /// </summary>
    public class MonitorCommandSet
    {
        /// <summary>
        /// 全コマンドの送受信が完了しているかの取得・設定プロパティ
        /// </summary>
        public bool IsMonitorCompleted { get; set; }

        /// <summary>
        /// ユニット集約による高速モニターが有効であるかの取得・設定プロパティ
        /// </summary>
        public bool UseLumpMonitorUnit { get; set; }

        /// <summary>
        /// モニタ時にユニットからの応答が個別に識別できるかの取得・設定プロパティ
        /// </summary>
        public bool CanIdentificationIndividualResponse { get; set; }

        /// <summary>
        /// モニタ対象アドレスの取得・設定プロパティ
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// モニタ要求IDの取得・設定プロパティ
        /// </summary>
        public string RequestID { get; set; }

        /// <summary>
        /// A0から始まる要求データ（モニタコマンド）が回答するコマンドのリストの取得・設定プロパティ
        /// </summary>
        public string[] TxCommand { get; set; }

        /// <summary>
        /// モニ要求に対する受信データリストの取得・設定プロパティ
        /// </summary>
        public string[] RxCommand { get; set; }

        /// <summary>
        /// 受信コマンドの優先位置情報の取得・設定プロパティ
        /// </summary>
        public string[] RxCommandPlace { get; set; }

        /// <summary>
        /// 送信日時リストの取得・設定プロパティ
        /// </summary>
        public DateTime[] TxDateTime { get; set; }

        /// <summary>
        /// 受信日時リストの取得・設定プロパティ
        /// </summary>
        public DateTime[] RxDateTime { get; set; }

        /// <summary>
        /// 送信対象コマンドの取得・設定プロパティ
        /// </summary>
        public int NextTxDataIndex { get; set; }

        /// <summary>
        /// 送信するA0コマンド取得・設定プロパティ
        /// </summary>
        public string[] A0Commands { get; set; }

        /// <summary>
        /// モニタ要求制御情報用クラスの初期化処理
        /// </summary>
        public MonitorCommandSet()
        {
            // Defaults for a new monitor entry: no address, an empty request ID, and no command or
            // timestamp arrays until the caller assigns them.
            this.IsMonitorCompleted = false;
            this.Address = 0;
            this.RequestID = "";
            this.TxCommand = null;
            this.RxCommand = null;
            this.TxDateTime = null;
            this.RxDateTime = null;
            this.NextTxDataIndex = 0;
            // An empty array rather than null, so A0Commands.Length can be read directly, as
            // StartMonitor does.
            this.A0Commands = new string[0];
        }
    }

    /// <summary>
    /// The manager a host gets from MainteToolNetLibrary.GetMonitorManager. Nothing in the
    /// checkout calls members through it, so it names none.
    /// </summary>
    public interface IMonitorManager
    {
    }

    /// <summary>Command sent or received (MonitorManager.OnCommandReceived).</summary>
    public delegate void MonitorManagerReceiveHandler(object sender, MonitorManagerEventArg e);

    /// <summary>One monitor cycle has delivered its data.</summary>
    public delegate void MonitorCycleCompletedHandler(object sender, MonitorCycleCompletedArgs e);

    /// <summary>A monitor cycle starts.</summary>
    public delegate void MonitorCycleStartedHandler(object sender, MonitorCycleStartedArgs e);

    /// <summary>The monitor has paused.</summary>
    public delegate void MonitorPausedHandler(object sender, EventArgs e);

    /// <summary>
    /// モニタ要求送信後のデータ格納用
    /// </summary>
    public class MonitorCycleCompletedArgs : EventArgs
    {
        /// <summary>
        /// モニタ要求処理結果の保持
        /// </summary>
        public MonitorCommandSet[] MonitorData;

        /// <summary>
        /// モニタ要求の送信日時の保持
        /// </summary>
        public DateTime DispTxDateTime;

        /// <summary>
        /// モニタ要求送信後のデータ格納用クラスの初期化処理
        /// </summary>
        public MonitorCycleCompletedArgs(MonitorCommandSet[] monitorData, DateTime dispTxDateTime)
        {
            // Array.Clone is shallow: handlers get their own array but the same MonitorCommandSet
            // objects, so changes to entries are shared with the monitor thread.
            MonitorData = (MonitorCommandSet[])monitorData.Clone();
            DispTxDateTime = dispTxDateTime;
        }
    }

    /// <summary>
    /// モニタ開始時のデータ格納用
    /// </summary>
    public class MonitorCycleStartedArgs : EventArgs
    {
        /// <summary>
        /// モニタ要求周期の保持
        /// </summary>
        public int MonitorInterval;

        /// <summary>
        /// モニタ開始時のデータ格納用クラスの初期化処理
        /// </summary>
        public MonitorCycleStartedArgs(int monitorInterval)
        {
            // Just stores the interval for cycle-start handlers.
            MonitorInterval = monitorInterval;
        }
    }
}
