/*
 * Drives an MNet converter over a serial link. Connect builds a DirectSerialPort or a
 * ModemConverterPort according to the connection type and opens it. Initialize then sends a fixed
 * command sequence, checks the confirm reply and registers a self address through SetSelfAddress.
 * OnSerialReceived handles every incoming line: it reacts to several control prefixes by resending
 * commands, and passes other lines either to OnMNConverterReceived subscribers or, while
 * initialising or during an address notice, into lastResponse while setting responseEvent to wake
 * the waiting step. isInitializing, isAddressNotified, lastResponse and responseEvent are shared
 * between the caller's thread and the receive handler, and Connect must run before any method that
 * uses serial.
 */
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace MnetConnection
{
    /// <summary>
    /// MNetコンバータ
    /// </summary>
    internal class MnetConverter : IMNConverter, IModem
    {
        #region Constant

        /// <summary> 待機時間(msec) </summary>
        private const int ResponseWaitTime = 2000;
        /// <summary> 待機時間(msec) </summary>
        private const int AddressResponseWaitTime = 3000;
        /// <summary> 待機時間(msec) </summary>
        private const int SendInterval = 1000;

        /// <summary> ｺﾏﾝﾄﾞﾀｲﾑｱｳﾄ値(msec) </summary>
        private const int CommandTimeout = 5000;

        /// <summary> 初期化時に最初に送信するコマンド </summary>
        private readonly string initCommand;

        /// <summary> 初期化時および MNET 受信時に送信するコマンド </summary>
        private readonly string switchCommand;

        /// <summary> 自局アドレス設定コマンド </summary>
        private readonly string selfAddressCommand;

        /// <summary> 接続コマンド </summary>
        private readonly string connectCommand;

        /// <summary> 接続確認コマンド </summary>
        private readonly string confirmCommand;

        /// <summary> 接続確認の正常応答 </summary>
        private readonly string okResponse;

        /// <summary> COM ポート設定 </summary>
        private ISerial serial;

        /// <summary> 自局MNet アドレス </summary>
        private int selfMnetAddress;

        /// <summary> 接続方法 </summary>
        private MNConverterConnect connectType;

        /// <summary> 使用する COM ポート番号 </summary>
        private int comPortNo;

        /// <summary> 電話番号 </summary>
        private string telNo;

        /// <summary> トーン/パルス </summary>
        private MNConverterModemTone tone;

        /// <summary> 初期化フラグ </summary>
        private bool isInitializing;

        /// <summary> 自局アドレス通知中フラグ </summary>
        private bool isAddressNotified;

        /// <summary> 受信レスポンス文字列 </summary>
        private string lastResponse;

        /// <summary> 応答受信を待ち受けるための ManualResetEvent </summary>
        private ManualResetEvent responseEvent = null;

        /// <summary> IFボードタイプコンバータフラグ(true:IFボードタイプコンバータ接続) </summary>
        private bool isConvertIFBoard;

        /// <summary> ログ出力部品 </summary>
        private ILogOutput logOutput;

        /// <summary> 自局アドレス固定値 </summary>
        private int fixedSelfAddress;

        /// <summary> ｺﾏﾝﾄﾞﾀｲﾑｱｳﾄ値(msec)(初期値５秒) </summary>
        private int commandTimeout = 5000;

        #endregion    //  Constant

        #region IMNConverter

        /// <summary>
        /// 応答文字列受信イベントハンドラ
        /// </summary>
        public event MNConverterReceivedHandler OnMNConverterReceived;

        /// <summary>
        /// 通信終了イベントハンドラ
        /// </summary>
        public event MNConverterResetHandler OnMNConverterReset;

        /// <summary>
        /// MNet の自局アドレス
        /// </summary>
        public int SelfMnetAddress
        {
            get { return this.selfMnetAddress; }
            set { this.selfMnetAddress = value; }
        }

        /// <summary>
        /// MNETモード
        /// </summary>
        public MNModeType MNMode
        {
            // The mode is constant: CS3F is reported whatever the connection type or detected
            // converter.
            get { return MNModeType.CS3F; }
        }

        /// <summary>
        /// IFボードタイプコンバータフラグ
        /// </summary>
        /// <value>true:IFボードタイプコンバータ接続</value>
        public bool IsConvertIFBoard
        {
            // Set only by Initialize after the confirm reply is checked; false until then.
            get { return isConvertIFBoard; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ。MNetドライバー用のデータを作成する。
        /// </summary>
        /// <param name="mnConnect">接続方法</param>
        /// <param name="comPortNo">使用するポート番号</param>
        public MnetConverter(MNConverterConnect mnConnect, int comPortNo)
        {
            // The command strings and the expected confirm reply are read from the resource table
            // once per instance and stay fixed.
            initCommand = (string)ResourceStrings.DecodeText12Len2();
            switchCommand = (string)ResourceStrings.DecodeText6218Len4();
            selfAddressCommand = (string)ResourceStrings.DecodeText1530Len4();
            connectCommand = (string)ResourceStrings.DecodeText516Len10();
            confirmCommand = (string)ResourceStrings.DecodeText5714Len6();
            okResponse = (string)ResourceStrings.DecodeText740Len8();

            // -1 marks "no fixed address"; SetSelfAddress compares against it, so
            // FixSelfMnetAddress(-1) brings back automatic selection.
            fixedSelfAddress = -1;

            // ログ出力部品の取得
            logOutput = LogManager.GetLogOutputInstance(LogType.File);

            connectType = mnConnect;
            this.comPortNo = comPortNo;
            isAddressNotified = false;
        }

        /// <summary>
        /// コンストラクタ。MNetドライバー用のデータを作成する。
        /// </summary>
        /// <param name="mnConnect">接続方法</param>
        /// <param name="comPortNo">使用するポート番号</param>
        /// <param name="telNo">MODEM使用時の電話番号</param>
        /// <param name="tone">トーン/パルス</param>
        public MnetConverter(MNConverterConnect mnConnect, int comPortNo, string telNo, MNConverterModemTone tone) : this(mnConnect, comPortNo)
        {
            // Telephone number and tone are used only when Connect builds a ModemConverterPort;
            // the two-argument constructor leaves them at null and the enum default.
            this.telNo = telNo;
            this.tone = tone;
        }

        #endregion

        #region IMNet メソッド

        /// <summary>
        /// MNetドライバに接続する
        /// </summary>
        public void Connect()
        {
            try
            {
                // Set before the port opens so that, until Initialize finishes, replies go to
                // lastResponse instead of subscribers; if Connect throws, the flag stays true.
                isInitializing = true;

                // 接続方法
                switch (connectType)
                {
                    // コンバータ
                    case MNConverterConnect.CONVERTOR:
                        // Both port types use 9600 baud, no parity, 8 data bits and one stop bit,
                        // with SecondaryTerminator passed as the terminator.
                        serial = new DirectSerialPort(comPortNo, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, MNConverterCommon.SecondaryTerminator);
                        break;
                    // モデム
                    case MNConverterConnect.MODEM:
                        serial = new ModemConverterPort(comPortNo, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, MNConverterCommon.SecondaryTerminator, telNo, tone);
                        break;
                    default:
                        // An unknown connection type throws here; the catch below then finds
                        // serial null, or the port from an earlier Connect, and rethrows.
                        throw new ArgumentException((string)ResourceStrings.DecodeText4914Len64());
                }

                // 通信ポートのオープン
                serial.PortOpen();
            }
            catch (Exception e)
            {
                // 通信異常が発生した場合には、通信ポートが開いている場合にはクローズしてから例外を投げる。
                if ((null != serial) && (serial.IsOpen() == true))
                {
                    serial.PortClose();
                }
                // The port is closed only if it was opened, and the same exception object reaches
                // the caller.
                throw e;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // 初期化フラグが真でない場合
            if (!isInitializing)
            {
                // シリアルポート接続でない場合
                if (serial is DirectSerialPort == false)
                {
                    // On a later call, after the flag has been cleared, only a direct serial port
                    // goes on: it refreshes the port, waits 1.5 s and repeats the full sequence; a
                    // modem port returns without doing anything.
                    return;
                }

                // リフレッシュする
                serial.PortRefresh();
                // 初期化状態にする
                isInitializing = true;
                // 1.5秒間待つ(リフレッシュされるのを保証するため)
                Thread.Sleep(1500);
            }

            // 受信イベントをリセット（設定する前にリセットしておく)
            serial.ClearReceiveEvent();
            // 受信イベントを追加する
            serial.OnCommPortReceived += OnSerialReceived;

            // 応答受信を待ち受けるための ManualResetEvent
            responseEvent = new ManualResetEvent(true);
            // The handler is cleared and re-added first, so repeated Initialize calls leave one
            // subscription. The init command goes out twice without waiting; the event is created
            // signalled, so a reply arriving now only overwrites lastResponse.
            SendToSerial(initCommand + MNConverterCommon.FrameTerminator);
            SendToSerial(initCommand + MNConverterCommon.FrameTerminator);

            // ブロック解除用オブジェクトの生成。
            responseEvent = new ManualResetEvent(false);
            // For the switch command the event starts unsignalled, and the wait returns on the
            // first stored reply or after 2 s; the outcome is not checked.
            SendToSerial(switchCommand + MNConverterCommon.FrameTerminator);

            // 受信待ち(2秒タイムアウト)
            ManualResetEvent[] responseArray = { responseEvent };
            WaitHandle.WaitAny(responseArray, 2000);

            responseEvent = new ManualResetEvent(true);
            // The connect command gets no reply check, only a fixed 1 s pause.
            SendToSerial(connectCommand + MNConverterCommon.FrameTerminator);
            // 1秒待つ
            Thread.Sleep(1000);

            //オブジェクトを再生成。
            responseEvent = new ManualResetEvent(false);
            lastResponse = null;
            // Only the confirm reply decides success; after the wait, lastResponse holds whatever
            // reply the handler last stored, or null if none arrived.
            SendToSerial(confirmCommand + MNConverterCommon.FrameTerminator);
            // 受信待ち(2秒タイムアウト)
            responseArray = new[] { responseEvent };
            WaitHandle.WaitAny(responseArray, 2000);

            // lastResponse is cleared before the confirm command, so if no reply arrives within 2 s
            // an empty string is what gets checked here.
            string string1 = lastResponse ?? string.Empty;
            // Reset before the check, so a failed re-initialisation leaves the flag false.
            isConvertIFBoard = false;
            // A reply containing okResponse anywhere counts as success; only an exact match marks
            // an IF-board converter. A reply equal to okResponse sets the flag, while the same
            // text with extra characters around it still succeeds but leaves the flag false.
            if (string1.IndexOf(okResponse) != -1)
            {
                // 応答が正常応答と一致する場合は IFボードタイプコンバータとする
                if (string1 == okResponse)
                {
                    isConvertIFBoard = true;
                }

                // 1秒待つ
                Thread.Sleep(1000);
                // 自分のアドレスを通知
                SetSelfAddress();
                // 1秒待つ
                Thread.Sleep(1000);

                // 初期化フラグをfalseにする。
                isInitializing = false;

                // ここで初期化は終了。
                return;
            }

            // Failure path: hang up, which does nothing and returns false for a direct converter,
            // then close the port and clear the flag before throwing, so a failed Initialize
            // leaves the port closed.
            ModemHangUp();
            // ポートの切断
            serial.PortClose();
            // 初期化終了
            isInitializing = false;

            throw new MnetException((string)ResourceStrings.DecodeText3612Len60());
        }

        /// <summary>
        /// 切断処理
        /// </summary>
        /// <remarks>
        /// 通信ポートを切断する
        /// </remarks>
        public void Disconnect()
        {
            // Closes and then disposes the port; serial still refers to the disposed object until
            // the next Connect replaces it.
            serial.PortClose();
            ((IDisposable)serial).Dispose();
        }

        /// <summary>
        /// 通信ポートをリフレッシュする
        /// </summary>
        public void Refresh()
        {
            serial.PortRefresh();
        }

        /// <summary>
        /// 通信状態フラグ
        /// </summary>
        /// <returns>装置の通信状態</returns>
        public bool IsConnect()
        {
            // Reports only whether the port is open, not whether Initialize succeeded.
            return serial.IsOpen();
        }

        /// <summary>
        /// 自局アドレスを固定にする
        /// </summary>
        /// <param name="selfAdr">固定する自局アドレス</param>
        public void FixSelfMnetAddress(int selfAdr)
        {
            // Takes effect at the next SetSelfAddress call, including the one inside Initialize;
            // an address already registered is not changed here.
            fixedSelfAddress = selfAdr;
        }

        /// <summary>
        /// 自局アドレスを登録する
        /// </summary>
        public void SetSelfAddress()
        {
            // 固定アドレスの設定判定
            bool hasFixedSelfMnetAddress = fixedSelfAddress != -1;

            List<int> selfAddresses;

            // Automatic mode tries 252 first, then 251, 253 and 254 in that order; fixed mode uses
            // only the fixed value.
            if (!hasFixedSelfMnetAddress)
            {
                // 自動アドレス
                selfAddresses = new List<int>();
                selfAddresses.Add(252);
                selfAddresses.Add(251);
                selfAddresses.Add(253);
                selfAddresses.Add(254);
            }
            else
            {
                // 固定アドレス
                selfAddresses = new List<int>();
                selfAddresses.Add(fixedSelfAddress);
            }


            // 先頭のアドレスを設定
            SendToSerial(selfAddressCommand + selfAddresses[0].ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
            // The first candidate is registered without any check, so it remains selfMnetAddress
            // if no later probe is acknowledged.
            selfMnetAddress = selfAddresses[0];

            // 固定アドレスの場合はここで終了
            if (hasFixedSelfMnetAddress)
            {
                // A fixed address is sent once and never probed.
                return;
            }

            // 1秒待つ
            Thread.Sleep(1000);

            // Each remaining candidate is probed with a frame from the current self address to the
            // candidate. When called from Initialize, isInitializing is true, so the reply goes to
            // lastResponse and sets responseEvent. With no acknowledgement this takes up to 1 s
            // plus three rounds of a 3 s wait and a 3 s pause, about 19 s.
            for (int i = 1; i < selfAddresses.Count; i++)
            {
                // 応答受信を待ち受けるための ManualResetEvent
                responseEvent = new ManualResetEvent(false);

                // 最初の値は設定済みなので、2つめから順に試す
                SendToSerial(MNConverterCommon.BuildFrame(CommDirection.Down, selfMnetAddress, selfAddresses[i], (string)ResourceStrings.DecodeText5214Len8()));
                // 受信待ち(3秒タイムアウト)
                ManualResetEvent[] responseArray = { responseEvent };
                WaitHandle.WaitAny(responseArray, 3000);

                // Holds the most recent reply the handler stored, or empty if none has been stored
                // since Initialize cleared it.
                string resData = lastResponse ?? string.Empty;
                if (resData.Length < 4)
                {
                    // Short replies are extended with a resource string and cut to four
                    // characters, so the fixed-length prefix tests below can take Substring(0, 4)
                    // and Substring(0, 2).
                    resData = (resData + (string)ResourceStrings.DecodeText2424Len8()).Substring(0, 4);
                }

                // An acknowledged candidate is registered and becomes selfMnetAddress, ending the
                // search; later candidates are not probed.
                if (resData.Substring(0, 4) == MNConverterCommon.AckPrefix)
                {
                    SendToSerial(selfAddressCommand + selfAddresses[i].ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                    selfMnetAddress = selfAddresses[i];
                    break;
                }
                // A reply with ResponsePrefix ends the search only for the last candidate, 254;
                // for 251 and 253 the loop moves on after the 3 s pause.
                if (resData.Substring(0, 2) == MNConverterCommon.ResponsePrefix && selfAddresses[i] == 254)
                {
                    break;
                }
                
                // 次のアドレスで試行するので、3秒待つ
                Thread.Sleep(3000);
            }               //  for (int i = 1; i < selfAddresses.Count; i++)
        }

        /// <summary>
        /// コマンドを送信する
        /// </summary>
        /// <param name="command">送信コマンド</param>
        public void SendCommand(string command)
        {
            SendToSerial(command);
        }

        /// <summary>
        /// MNetコンバータにコマンドを送信する。
        /// </summary>
        /// <param name="command">送信コマンド</param>
        private void SendToSerial(string command)
        {
            // Every outgoing command, including those sent from the receive handler, reaches
            // serial.SendCommand through here.
            serial.SendCommand(command);
        }

        /// <summary>
        /// 受信通知イベントのイベントハンドラ。受信データをイベントに通知する。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void OnSerialReceived(object sender, CommPortReceivedArgs e)
        {
            // Collects the lines to forward to subscribers; lines used as control messages or
            // replies are not added.
            List<string> stringList = new List<string>();
            for (int index = 0; index < e.RcvData.Count; ++index)
            {
                // Null and empty entries are skipped before trimming; a whitespace-only line trims
                // to empty and is then checked against the prefixes like any other.
                if (e.RcvData[index] != null && e.RcvData[index].Length > 0)
                {
                    string receiveData = e.RcvData[index].Trim();
                    // receiveData keeps the trimmed text that is forwarded or stored; defaultData
                    // is a padded copy used only for the prefix checks.
                    string defaultData = receiveData;
                    if (defaultData.Length < 4)
                    {
                        defaultData = (defaultData + (string)ResourceStrings.DecodeText2424Len8()).Substring(0, 4);
                    }
                    // The branches are tested in order and the first matching prefix decides what
                    // happens to the line; an exception while handling one line is swallowed and
                    // the remaining lines are still processed.
                    try
                    {
                        if (defaultData.Substring(0, 4) == (string)ResourceStrings.DecodeText2060Len8())
                        {
                            // During initialisation this notice is only logged. Otherwise
                            // isAddressNotified is set and the switch command is sent, so
                            // following replies go to lastResponse and a line with the
                            // two-character prefix checked further down is handled as an address
                            // report.
                            if (isInitializing)
                            {
                                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText2446Len130(), (object)MethodBase.GetCurrentMethod().Name));
                            }
                            else
                            {
                                isAddressNotified = true;
                                SendToSerial(switchCommand + MNConverterCommon.FrameTerminator);
                            }
                        }
                        else if (defaultData.Substring(0, 3) == (string)ResourceStrings.DecodeText1936Len6())
                        {
                            // Outside initialisation this prefix makes the handler resend the
                            // connect, confirm and self-address commands, then block for 5 s,
                            // delaying any remaining lines in e.RcvData.
                            if (!isInitializing)
                            {
                                SendToSerial(connectCommand + MNConverterCommon.FrameTerminator);
                                SendToSerial(confirmCommand + MNConverterCommon.FrameTerminator);
                                SendToSerial(selfAddressCommand + selfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                                Thread.Sleep(5000);
                            }
                        }
                        else if (defaultData.Substring(0, 3) == (string)ResourceStrings.DecodeText1750Len6())
                        {
                            // Same resend as the branch above, but the 5 s pause comes before the
                            // commands and only 5 ms after them.
                            if (!isInitializing)
                            {
                                Thread.Sleep(5000);
                                SendToSerial(connectCommand + MNConverterCommon.FrameTerminator);
                                SendToSerial(confirmCommand + MNConverterCommon.FrameTerminator);
                                SendToSerial(selfAddressCommand + selfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                                Thread.Sleep(5);
                            }
                        }
                        else if (defaultData.Substring(0, 2) == (string)ResourceStrings.DecodeText1538Len4() && isAddressNotified)
                        {
                            // The address is read from characters 4 and 5 of the trimmed line; a
                            // line shorter than six characters throws, the catch drops it, and
                            // isAddressNotified stays set.
                            string address = receiveData.Substring(4, 2);
                            if (address == "")
                            {
                                this.SendToSerial(this.selfAddressCommand + this.selfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                            }
                            else if (address == this.selfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()))
                            {
                                // When the reported address equals our own, a resource-defined
                                // address is sent first and ours moves to the next value: 252
                                // becomes 253, and 254 becomes 255, which wraps to 251. The new
                                // address is then sent and the handler pauses about 1 s.
                                this.SendToSerial(this.selfAddressCommand + (string)ResourceStrings.DecodeText0Len4() + MNConverterCommon.FrameTerminator);

                                // 自局アドレスを次の値に変更する(255以上は251に戻す)
                                this.selfMnetAddress++;
                                if (this.selfMnetAddress >= 255)
                                {
                                    this.selfMnetAddress = 251;
                                }
                                this.SendToSerial(this.selfAddressCommand + this.SelfMnetAddress.ToString((string)ResourceStrings.DecodeText2686Len4()) + MNConverterCommon.FrameTerminator);
                                Thread.Sleep(5);
                                Thread.Sleep(1000);
                            }
                            // Any address report, matching or not, ends the notification state.
                            isAddressNotified = false;
                        }
                        else if (defaultData.Substring(0, 2) != (string)ResourceStrings.DecodeText1022Len4() && defaultData.Substring(0, 2) != (string)ResourceStrings.DecodeText100Len4() && (defaultData.Substring(0, 1) != (string)ResourceStrings.DecodeText1048Len2() && defaultData.Substring(0, 1) != (string)ResourceStrings.DecodeText242Len2()) && defaultData.Substring(0, 1) != (string)ResourceStrings.DecodeText58Len2())
                        {
                            // Lines matching none of the five excluded prefixes are data: in
                            // normal operation they are forwarded, otherwise they become
                            // lastResponse and release the waiting step. Lines that start with an
                            // excluded prefix are dropped without logging.
                            if (!isInitializing && !isAddressNotified)
                            {
                                stringList.Add(receiveData);
                            }
                            else
                            {
                                // Stored before responseEvent is set, so the waiting code reads
                                // this line once it wakes.
                                lastResponse = receiveData;
                                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText8526Len60(), (object)receiveData, ResourceStrings.DecodeText654Len46()));
                                // 応答待ちを解除する
                                responseEvent.Set();
                            }
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }

            // Fires once per received batch with only the forwarded lines and the batch's original
            // timestamp; nothing fires when every line was consumed.
            if (0 < stringList.Count && OnMNConverterReceived != null)
            {
                OnMNConverterReceived(this,
                    new MNConverterReceivedArgs(stringList, e.RcvDateTime));
            }

            stringList = null;
        }

        /// <summary>
        /// ATコマンドを送信する。<br />
        /// 接続方法をモデムにした上で使用する。
        /// </summary>
        /// <param name="sendCommand">送信コマンド</param>
        /// <param name="retCommand">リザルトコード</param>
        /// <returns>true = 正常  false = 異常発生</returns>
        public bool SendATCommand(string sendCommand, out string[] retCommand)
        {
            bool retVal;
            // 接続方法=Modemの場合のみ, コマンドを実行させる
            if (connectType == MNConverterConnect.MODEM)
            {
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText7250Len46(), (object)sendCommand, (object)MethodBase.GetCurrentMethod().Name));
                // The cast holds because Connect creates a ModemConverterPort for MODEM;
                // commandTimeout, 5000 ms, is passed as the timeout argument.
                retVal = ((ModemConverterPort)serial).SendATCommand(sendCommand, out retCommand, commandTimeout);
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5064Len46(), (object)retCommand, (object)MethodBase.GetCurrentMethod().Name));
            }
            else
            {
                // With any other connection type nothing is sent, retCommand is null and false is
                // returned.
                retCommand = null;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// PortOpen時にモデム接続が必要な場合に用いるATコマンド。<br />
        /// 接続方法をモデムにした上で使用する。
        /// </summary>
        /// <param name="sendCommand">送信コマンド</param>
        /// <param name = "retCommand" > リザルトコード </param >
        /// <returns>true = 正常  false = 異常発生</returns>
        public bool SendATCommand(string sendCommand, out List<string> retCommand)
        {
            bool retVal;
            // 接続方法=Modemの場合のみ, コマンドを実行させる
            if (connectType == MNConverterConnect.MODEM)
            {
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText7250Len46(), (object)sendCommand, (object)MethodBase.GetCurrentMethod().Name));
                // Same as the array overload, except the result codes come back as a list.
                retVal = ((ModemConverterPort)serial).SendATCommand(sendCommand, out retCommand, commandTimeout);
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5064Len46(), (object)retCommand, (object)MethodBase.GetCurrentMethod().Name));
            }
            else
            {
                retCommand = null;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// PortOpen時にモデム接続が必要な場合に用いる。<br />
        /// 接続方法をモデムにした上で使用する。
        /// </summary>
        /// <param name="telNo">電話番号</param>
        /// <param name="tone">トーン/パルス</param>
        /// <param name="callback">リザルトコードのコールバック</param>
        /// <returns>true = 正常  false = 異常発生</returns>
        public bool ModemDial(string telNo, MNConverterModemTone tone, Action<object> callback)
        {
            bool retVal;
            // 接続方法=Modemの場合のみダイヤルを行う
            if (connectType == MNConverterConnect.MODEM)
            {
                ((ModemConverterPort)serial).ModemDial(telNo, tone, callback);
                // true only means the dial call returned without throwing; it does not report
                // whether a connection was made.
                retVal = true;
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5110Len104(), (object)telNo, (object)tone.ToString(), (object)MethodBase.GetCurrentMethod().Name));
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// モデムの接続を切断する。<br/>
        /// 接続方法をモデムにした上で使用する。
        /// </summary>
        /// <returns>true = 正常  false = 異常発生</returns>
        public bool ModemHangUp()
        {
            bool retVal;
            // 接続方法=Modemの場合のみ切断を行う
            if (connectType == MNConverterConnect.MODEM)
            {
                ((ModemConverterPort)serial).ModemHangUp();
                // Initialize calls this on its failure path; for a direct converter it returns
                // false without touching the port.
                retVal = true;
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5346Len58(), (object)MethodBase.GetCurrentMethod().Name));
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        #endregion
    }
}
