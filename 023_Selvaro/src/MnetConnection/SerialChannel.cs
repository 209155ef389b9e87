using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO.Ports;
using Selvaro.Framework;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;


namespace MnetConnection
{
    /// <summary>
    /// Wraps one SerialPort and has two receive modes. FT_DataReceived reads line by line, then
    /// either raises OnCommPortReceived or, while dialing, signals a waiting AT command.
    /// Wait_DataReceived collects lines until a terminator line arrives. SendATCommand swaps
    /// between the two for the length of one command, except while dialing.
    /// </summary>
    internal class ModemConverterPort : ISerial, IDisposable
    {

        #region "Event"
        public event CommPortReceivedHandler OnCommPortReceived;
        #endregion

        #region "Field"
        private string strCrLfline_; // 改行コード line feed code
        private const int TIME_OUT_SEND_read_ms = 1000; // 実装当時のコードからコピー Copy from the code at the time of implementation
        private const int FT_SLEEP_TIME_ms = 50;        // 実装当時のコードからコピー Copy from the code at the time of implementation
        private const int ATSEND_SLEEP_ms = 300;        // 実装当時のコードからコピー Copy from the code at the time of implementation
        private SerialPort serialPort_;                 // シリアルポートクラス serial port class
        /// <summary>
        /// This list is filled on the serial port's event thread and read by callers and the dial
        /// thread. Wait_DataReceived replaces the instance instead of clearing it.
        /// </summary>
        private List<string> strRecvCommand_ = new List<string>();       // 受信コマンド received command
        /// <summary>
        /// A new unsignaled instance is created before each wait, and the receive handlers Set
        /// whichever instance is current at that moment.
        /// </summary>
        private ManualResetEvent ErrReceivedEvent_;     // エラーコマンド待機タイプのタイマー timer of waiting for error command
        private string delimiter_;                      // シリアル通信で使用しているdelimiter If you use serial communication
        private string telNo_;                          // モデムの場合の電話番号 telephone number in the case of modem
        private MNConverterModemTone tone_ = MNConverterModemTone.ToneAuto; // ダイヤルタイプ The dial type
        private Thread dialThread_ = null;              // ダイアルスレッド Dial thread
        private ILogOutput logOutput;                   // ログアウトプット log output
        private bool IsModemDialing_;                   // モデムからの受信処理かどうか Whether it is reception processing from a modem
        private bool IsHangUp_;                         // 切断中 Disconnecting
        private bool disposed = false;                  // 既にdisposeされているかの判定 Determining whether it has already been disposed
        #endregion

        #region "Constructor"
        /// <summary>
        /// コンストラクタ constructor
        /// </summary>
        /// <param name="comPortNo">comポート番号 com port number</param>
        /// <param name="baudRate">公称boudレート Nominal baud rate</param>
        /// <param name="parity">パリティチェック有無　Presence / absence of parity check</param>
        /// <param name="dataBits">データービット:7or8 Data bits:7or8</param>
        /// <param name="stopBits">ストップビット　1:normal stopbit　The stop bit  1:normal stop bit</param>
        public ModemConverterPort(int comPortNo, int baudRate, Parity parity, int dataBits, StopBits stopBits, string delimiter, string telNo, MNConverterModemTone tone)
        {

            // Initialize variable
            strCrLfline_ = (string)ResourceStrings.DecodeText6268Len4();

            this.SetupDispose();

            logOutput = LogManager.GetLogOutputInstance(LogType.PROBLEM);   // ログアウトプットの設定 Setting log output

            strRecvCommand_ = new List<string>();

            telNo_ = telNo;
            tone_ = tone;
            delimiter_ = delimiter;
            // Serial port settings
            try
            {
                // The port name is a fixed prefix followed by the number. Any failure while
                // building the port is rethrown as SerialCommException.
                string strcomPortNo = (string)ResourceStrings.DecodeText2902Len6() + comPortNo.ToString();
                // NewLine is set to the delimiter so ReadLine splits on it. The AT paths switch it
                // to CR/LF and restore it afterwards. With ReadTimeout at 1000 ms, a partial line
                // makes ReadLine throw TimeoutException, and the receive loops treat that as the
                // end of a burst.
                serialPort_ = new SerialPort(strcomPortNo, baudRate, parity, dataBits, stopBits);
                // 受信データの改行コードをdelimiterに設定　Set the line feed code of the received data to the delimiter
                serialPort_.NewLine = delimiter;
                // TimeOutの挿入
                serialPort_.ReadTimeout = 1000;
                // データ受信完了時のイベントハンドラ登録　Event handler registration when data reception is completed
                serialPort_.DataReceived += new SerialDataReceivedEventHandler(FT_DataReceived);
                serialPort_.RtsEnable = true;
                IsModemDialing_ = false;
            }
            catch (Exception ex)
            {
                throw new SerialCommException((string)ResourceStrings.DecodeText3834Len66(), ex);
            }

        }

        #endregion

        #region "Port class"
        /// <summary>
        /// Comポートのオープン。　Opening the com port.
        /// </summary>
        public void PortOpen()
        {
            // The port is closed first because SerialPort.Open throws if the port is already open.
            try
            {
                // 一度Closeしてから　Once close
                if (serialPort_.IsOpen == true)
                {
                    serialPort_.Close();
                }

                serialPort_.Open();
            }
            catch (Exception ex)
            {
                throw new SerialCommException((string)ResourceStrings.DecodeText2690Len56(), ex);
            }
        }

        /// <summary>
        /// Comポートのクローズ Close the Com port
        /// </summary>
        public void PortClose()
        {
            try
            {
                // The port is disposed here, so this SerialChannel cannot reopen it afterwards.
                if (serialPort_.IsOpen == true)
                {
                    serialPort_.Close();
                }
                // CAUTION!：ここでDispose()を呼ぶ（Closeでも出来るようにした）　 CAUTION!：Call Dispose() here (it can also be done with Close)
                serialPort_.Dispose();

            }
            catch (Exception ex)
            {
                throw new SerialCommException((string)ResourceStrings.з(), ex);
            }
        }

        /// <summary>
        ///  ポートのリフレッシュ Port refresh
        /// </summary> 
        public void PortRefresh()
        {
        }

        /// <summary>
        /// 開いているかどうかのチェック Check if it is open
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            return serialPort_.IsOpen;
        }

        /// <summary>
        ///Comポートのイベント対策(Receiveメソッドを排除し、Eventメソッドに移行するため)
        ///Comポートの排除 Countermeasures against Com port events(In order to eliminate the Receive method and shift to the Event method)
        /// </summary>
        public void ClearReceiveEvent()
        {
        }

        #endregion

        #region "Send class"
        /// <summary>
        ///   通常コマンドの指令する（改行を"CR"に指定する） Normal command command(Specify line feed to "CR")
        /// </summary>
        /// <param name="command">送信コマンド　send command</param>
        public void SendCommand(string command)
        {
            // Write failures are only logged. The caller gets no exception, and an AT command in
            // that case simply runs into its timeout.
            try
            {
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText162Len44(), ResourceStrings.DecodeText5012Len46()));

                // 改行コードなしでWriteLineｺﾏﾝﾄﾞは使用しない。 Do not use the WriteLine command without a line feed code.
                // 送信コマンドにCR+LFを付加して送信するため Because the transmission command is sent with CR + LF
                serialPort_.WriteLine(command);
                System.Threading.Thread.Sleep(5);
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5436Len22(), command));

                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText8154Len46(), ResourceStrings.DecodeText5012Len46()));
            }
            catch (Exception ex)
            {
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5404Len32(), ex.Message, ResourceStrings.DecodeText5012Len46()));
            }

        }

        /// <summary>
        /// ATコマンドの指令する（改行を"CR"に指定する）Command AT command (Specify line feed to "CR")
        /// </summary>
        /// <param name="sendCommand">送信コマンド Send command</param>
        /// <param name="retCommand">返信コマンド Reply command</param>
        /// <param name="timeout">タイムアウト時間 Timeout time</param>
        /// <returns>通信の成功（true）Success of communication (true)</returns>
        public bool SendATCommand(string sendCommand, out List<string> retCommand, int timeout)
        {
            // For one command, FT_DataReceived is replaced by Wait_DataReceived, so the reply is
            // gathered until a terminator line and is not raised through OnCommPortReceived. The
            // finally block always restores FT_DataReceived.
            bool res = true;

            retCommand = new List<string>();

            // The event is created unsignaled before sending, so a Set from an earlier reply
            // cannot satisfy this wait.
            ErrReceivedEvent_ = new ManualResetEvent(false);
            serialPort_.DataReceived -= new SerialDataReceivedEventHandler(FT_DataReceived);
            serialPort_.DataReceived += new SerialDataReceivedEventHandler(Wait_DataReceived);

            try
            {
                serialPort_.NewLine = strCrLfline_;

                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5436Len22(), sendCommand));

                SendCommand(sendCommand);
                if (ErrReceivedEvent_.WaitOne(timeout, false))
                {
                    // The lines are copied so that later receives cannot change the list returned
                    // to the caller.
                    string[] strsendData = strRecvCommand_.ToArray().Clone() as string[];

                    // 変数を新しくインスタンスして、返す　strRecvComand_が戻り値に入らないように　Create a new instance of the variable and return it, so that strRecvComand_ does not enter the return value
                    retCommand = new List<string>(strsendData);
                }
                else
                {
                    res = false;
                }
            }
            finally
            {
                // 受信処理を元に戻す　Reverted the receive process
                serialPort_.DataReceived -= new SerialDataReceivedEventHandler(Wait_DataReceived);
                serialPort_.DataReceived += new SerialDataReceivedEventHandler(FT_DataReceived);
                serialPort_.NewLine = delimiter_;
                ErrReceivedEvent_ = new ManualResetEvent(true);
            }

            return res;

        }

        /// <summary>
        /// ATコマンドの指令する（改行を"CR"に指定する）
        /// </summary>
        /// <param name="sendCommand">送信コマンド</param>
        /// <param name="retCommand">返信コマンド</param>
        /// <param name="timeout">タイムアウト時間</param>
        /// <returns>通信の成功（true）</returns>
        public bool SendATCommand(string sendCommand, out string[] retCommand, int timeout)
        {
            // While IsModemDialing_ is true, this overload keeps FT_DataReceived attached and
            // returns true with an empty array right after sending, and the reply lines stay in
            // strRecvCommand_ for the dial thread to scan.
            ErrReceivedEvent_ = new ManualResetEvent(false);
            serialPort_.NewLine = strCrLfline_;
            bool waitReply = (IsModemDialing_ == false);
            if (waitReply)
            {
                serialPort_.DataReceived -= new SerialDataReceivedEventHandler(FT_DataReceived);
                serialPort_.DataReceived += new SerialDataReceivedEventHandler(Wait_DataReceived);
            }

            bool res;

            try
            {
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText5436Len22(), sendCommand));

                SendCommand(sendCommand);

                // モデムのダイヤル中は、応答を待たずにここで終了する。　While the modem is dialing, it ends here without waiting for a reply.
                if (IsModemDialing_ == true)
                {
                    retCommand = new string[] { };
                    return true;
                }

                if (ErrReceivedEvent_.WaitOne(timeout, false))
                {
                    string[] strsendData = strRecvCommand_.ToArray();

                    List<string> retRecvCommand = new List<string>();

                    foreach (string strTemp in strsendData)
                    {
                        // 不要なデータは改行だけを送信してくる、かつ応答もナル文字列で帰ってくるようにしているため
                        // ナル文字列以外を返却文字列に格納する
                        // タイムアウトしない時はここで改行コードだけの文字列は排除する。
                        if ((strTemp != null) && (strTemp.Length > 0))
                        {
                            retRecvCommand.Add(strTemp);
                            logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText4644Len22(), strTemp));
                        }
                        else
                        {

                        }
                    }

                    retCommand = retRecvCommand.ToArray();
                    res = true;
                }
                else
                {
                    // 変数を新しくインスタンスして、返す　strRecvComand_が戻り値に入らないように
                    retCommand = new string[] { };
                    res = false;
                }

            }
            finally
            {
                // 受信処理を元に戻す　Reverted the receive process
                if (IsModemDialing_ == false)
                {
                    // While dialing, NewLine stays CR/LF. The dial thread's finally block puts the
                    // delimiter back.
                    serialPort_.NewLine = delimiter_;
                }
                if (waitReply)
                {
                    serialPort_.DataReceived -= new SerialDataReceivedEventHandler(Wait_DataReceived);
                    serialPort_.DataReceived += new SerialDataReceivedEventHandler(FT_DataReceived);
                }
                ErrReceivedEvent_ = new ManualResetEvent(true);
            }

            return res;
        }

        #endregion
        #region "Modem class"

        /// <summary>
        ///  モデムのダイヤリング処理。
        /// モデム経由の場合に電話をかけます。非同期処理になっています。
        /// Modem dialing process.
        /// Make calls when using a modem. It is an asynchronous process.
        /// </summary>
        public void ModemDial(string telNo, MNConverterModemTone tone, Action<object> callback)
        {
            // The flag is set before the thread starts so that FT_DataReceived keeps adding lines
            // across events instead of clearing and forwarding them.
            IsModemDialing_ = true; // モデム処理中 Modem processing
            IsHangUp_ = false;  // 切断処理に入る前に false にしておく。 Set to false before entering the disconnect process.

            serialPort_.DataReceived += new SerialDataReceivedEventHandler(FT_DataReceived);
            this.tone_ = tone;
            this.telNo_ = telNo;
            string dialCom; // コマンド Command
            string[] retCommand; // 返信コマンド Reply command

            // ダイヤル方式に応じたダイヤルコマンドを作る Build the dial command according to the dial type
            switch (tone_)
            {
                case MNConverterModemTone.ToneAuto:
                    dialCom = (string)ResourceStrings.DecodeText2964Len8() + telNo_;
                    break;
                case MNConverterModemTone.Tone:
                    dialCom = (string)ResourceStrings.DecodeText2766Len8() + telNo_;
                    break;
                case MNConverterModemTone.Pulse:
                    dialCom = (string)ResourceStrings.DecodeText2746Len6() + telNo_;
                    break;
                default:
                    // For an unknown tone value, the number is sent without a prefix.
                    dialCom = telNo_;
                    break;
            }

            // ダイアル処理はスレッドで非同期処理する。
            // Dial processing is asynchronous in thread.
            dialThread_ = new Thread(() =>
            {
                try
                {
                    // ダイヤル方式に応じた事前コマンドを送信する
                    // Send the preliminary command for the dial type
                    if (dialCom.StartsWith((string)ResourceStrings.DecodeText2766Len8()))
                    {
                        SendATCommand((string)ResourceStrings.DecodeText1022Len6(), out retCommand, TIME_OUT_SEND_read_ms);
                    }
                    else if (dialCom.StartsWith((string)ResourceStrings.DecodeText1022Len4()))
                    {
                        SendATCommand((string)ResourceStrings.DecodeText4118Len6(), out retCommand, TIME_OUT_SEND_read_ms);
                    }

                    Thread.Sleep(1000);
                    // IsModemDialing_ is true here, so this call returns right after sending and
                    // the large timeout is never waited out.
                    SendATCommand(dialCom, out retCommand, 1000000);

                    Thread.Sleep(500);
                    // The thread polls every 100 ms for a received line that starts with the
                    // connect prefix; ToUpper makes the match case-insensitive. It takes a
                    // snapshot with ToArray because the receive thread appends to the list
                    // concurrently.
                    int ticketTime = MnetCommon.GetTickTime();
                    int tickTimeDiff = 0;

                    do
                    {
                        bool isConnected = false;

                        // コマンド受信リスト取得
                        // Get command reception list
                        foreach (string strTemp in strRecvCommand_.ToArray())
                        {
                            // 電話はつながった。 The call is connected.
                            if (strTemp.ToUpper().StartsWith((string)ResourceStrings.DecodeText424Len14()))
                            {
                                isConnected = true;
                                break;
                            }
                        }

                        if (isConnected == true)
                        {
                            break;
                        }

                        Thread.Sleep(100);
                        tickTimeDiff = MnetCommon.GetTickDifference(ticketTime);
                    }
                    while ((IsHangUp_ == false) && (tickTimeDiff <= 60000));

                    // The callback runs on the dial thread. It gets true only when connected and
                    // not hung up. Once the elapsed time passes 60000 ms, for example 60050, the
                    // result is false. A break on connect leaves the previous reading, which is at
                    // most 60000, so the result is true.
                    if (IsHangUp_ == false)
                    {
                        if (tickTimeDiff <= 60000)
                        {
                            // Callback接続成功
                            callback(true);
                        }
                        else
                        {
                            // Callback接続失敗
                            callback(false);
                        }
                    }
                    else
                    {
                        callback(false);
                    }
                }
                finally
                {
                    // 抜けるとき NewLineは常にデフォルトに戻す
                    // When you exit The NewLine must always be reset to the default
                    serialPort_.NewLine = delimiter_;

                    strRecvCommand_.Clear();    // 受信格納変数を空にする Empty the receive storage variable
                    IsModemDialing_ = false;    // モデム処理終了 Modem processing end
                }
            });

            // スレッドスタート Thread start
            dialThread_.Start();
        }

        /// <summary>
        /// IsHangUp_ is set first so the dial loop and FT_DataReceived stop. Abort followed by Join
        /// waits until the thread's finally block has run. An aborted thread does not call the
        /// callback.
        /// </summary>
        public void ModemHangUp()
        {
            // 切断したことを示す。
            IsHangUp_ = true;

            // ダイアルを実施中ならば、スレッドを切って終了する。　If you are dialing, cut the thread and end it.
            if ((dialThread_ != null) && (dialThread_.IsAlive == true))
            {
                dialThread_.Abort();
                dialThread_.Join();

                dialThread_ = null;
            }

            // Together with the early return in FT_DataReceived, which does not reattach the
            // handler, this stops all receiving until ModemDial attaches it again.
            serialPort_.DataReceived -= new SerialDataReceivedEventHandler(FT_DataReceived);

            // Comポートが開いていたら切断処理をする。　If the Com port is open, perform the disconnect process.
            if (serialPort_.IsOpen == true)
            {
                // Closing blocks the caller for the fixed pauses: 1000 + 2000 + 1000 = 4000 ms.
                ExecuteModemClose();
            }
        }

        /// <summary>
        /// モデムのダイヤルを同期で実行する Dial the modem synchronously
        /// </summary>
        private void DialAndWaitConnect()
        {
            // This path writes directly to the port, bypassing SendATCommand. It waits up to 60000
            // ms for a Set, checks only the first received line, and throws ModemDialException
            // when that line does not match or ModemTimeoutException when nothing arrives.
            string dialCom; // コマンド Command

            switch (tone_)
            {
                case MNConverterModemTone.ToneAuto:
                    dialCom = (string)ResourceStrings.DecodeText2964Len8() + telNo_;
                    break;
                case MNConverterModemTone.Tone:
                    dialCom = (string)ResourceStrings.DecodeText2766Len8() + telNo_;
                    break;
                case MNConverterModemTone.Pulse:
                    dialCom = (string)ResourceStrings.DecodeText2746Len6() + telNo_;
                    break;
                default:
                    dialCom = telNo_;
                    break;
            }

            if (dialCom.StartsWith((string)ResourceStrings.DecodeText2766Len8()))
            {
                serialPort_.Write((string)ResourceStrings.DecodeText1022Len6() + strCrLfline_);
            }
            else if (dialCom.StartsWith((string)ResourceStrings.DecodeText1022Len4()))
            {
                serialPort_.Write((string)ResourceStrings.DecodeText4118Len6() + strCrLfline_);
            }

            ErrReceivedEvent_ = new ManualResetEvent(false);
            serialPort_.Write(dialCom + strCrLfline_);

            if (ErrReceivedEvent_.WaitOne(60000, false))
            {
                if (!strRecvCommand_[0].ToUpper().StartsWith((string)ResourceStrings.DecodeText424Len14()))
                {
                    throw new ModemDialException((string)ResourceStrings.DecodeText3550Len22());
                }
            }
            else
            {
                throw new ModemTimeoutException((string)ResourceStrings.DecodeText3550Len22());
            }

            ErrReceivedEvent_ = null;
        }

        /// <summary>
        /// 切断処理を実行する　Perform disconnect processing
        /// </summary>
        private void ExecuteModemClose()
        {
            Thread.Sleep(1000);
            serialPort_.Write((string)ResourceStrings.DecodeText1750Len6());
            System.Threading.Thread.Sleep(2000);

            serialPort_.Write((string)ResourceStrings.DecodeText3074Len8() + strCrLfline_);
            Thread.Sleep(1000);
        }

        #endregion

        #region "IDisposable test"

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing. The port is touched only on the
            // Dispose() path, not from the finalizer.
            if (disposed)
            {
                return;
            }

            disposed = true;
            if (disposing == true)
            {
                // Free any other managed objects here.
                if (serialPort_.IsOpen == true)
                {
                    serialPort_.Close();
                    serialPort_.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ModemConverterPort()
        {
            Dispose(false);
        }

        private void SetupDispose()
        {
            disposed = false;
        }

        #endregion

        #region "Receive class"

        /// <summary>
        /// プロトコル解析した受信データのチェック(FT_Check)
        /// Received data check with protocol analysis (FT_Check)
        /// </summary>
        /// <returns></returns>
        private void FT_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // メソッドに入ったら通信を一旦ストップ（処理が重なると最悪の場合うまく動かない可能性がある）
            // When entering the method, the communication is temporarily stopped (If the processing overlaps, there is a possibility that it will not work well in the worst case)
            serialPort_.DataReceived -= new SerialDataReceivedEventHandler(FT_DataReceived);
            
            // 切断したことが通知されていたら、受信全て排除する。 If you are notified that you have been disconnected, exclude all receptions.
            if(IsHangUp_ == true)
            {
                return;
            }
            
            if (!IsModemDialing_)   // 無線設定用送信あるいはUPネゴ、バージョン確認送信の時 Transmission for radio setting or UP negotiation, version confirmation transmission
            {
                // When not dialing, each event starts from an empty list. While dialing, lines
                // accumulate across events so the dial loop can find the connect line.
                strRecvCommand_.Clear();
            }

            // パケット取得ループ packet acquisition loop
            while (true)
            {
                // Each pass pauses 50 ms so more bytes can arrive. The loop ends when the buffer
                // is empty or ReadLine fails or times out.
                System.Threading.Thread.Sleep(FT_SLEEP_TIME_ms);

                int readCount = 0;


                try
                {
                    readCount = serialPort_.BytesToRead;
                }
                catch (Exception ex)
                {
                    logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText2972Len36(), ex.Message, ResourceStrings.DecodeText1050Len42()));
                }

                if (readCount <= 0)   // バッファに文字がなければ無限ループ脱出 Infinite loop escape if there is no character in the buffer
                {
                    break;
                }

                //ここから受信処理 Receive processing starts here
                string wk_str;
                logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText6014Len62(), readCount.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name));
                try
                {
                    wk_str = serialPort_.ReadLine();

                    //NullCharを消しとく
                    wk_str = wk_str.Replace((string)ResourceStrings.DecodeText7528Len2(), "");
                    logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText4410Len54(), wk_str.Replace((string)ResourceStrings.DecodeText6268Len4(), ""), System.Reflection.MethodBase.GetCurrentMethod().Name));

                    strRecvCommand_.Add(wk_str);
                }
                catch (TimeoutException)
                {
                    // readLine()実行時に途中までしかない決められた文字でない時にTimeOutすることはあり Readline() may be Time out when it is not a predetermined character that exists halfway
                    break;
                }
                catch (Exception ex)
                {
                    logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText7590Len82(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name));
                    break;
                }

                if (strRecvCommand_.Count > 0)
                {
                    if (IsModemDialing_ == false)   // データの受信通知送信 Data reception notification transmission
                    {
                        // A line shorter than 8 characters is forwarded at once, and so is a
                        // longer line whose first two characters differ from the fixed prefix. A
                        // line of 8 or more characters that starts with the prefix is held, and
                        // later lines are added to it until one of them triggers forwarding or the
                        // loop ends.
                        if (strRecvCommand_[strRecvCommand_.Count - 1].Length >= 8)
                        {
                            if (strRecvCommand_[strRecvCommand_.Count - 1].Substring(0, 2) != (string)ResourceStrings.DecodeText56Len4())
                            {
                                // 受信時刻の取得 Get reception time
                                string StrRecvTime = DateTime.Now.ToString((string)ResourceStrings.DecodeText5798Len46());

                                if (OnCommPortReceived != null) // イベントバブリング event bubbling
                                {
                                    // The same list instance is passed and then cleared right
                                    // after, so a subscriber must copy the lines if it keeps them.
                                    OnCommPortReceived(this, new CommPortReceivedArgs(strRecvCommand_, StrRecvTime));

                                }

                                strRecvCommand_.Clear();
                            }
                        }
                        else
                        {
                            // 受信時刻の取得 Get reception time
                            string StrRecvTime = DateTime.Now.ToString((string)ResourceStrings.DecodeText5798Len46());

                            if (OnCommPortReceived != null) // イベントバブリング event bubbling
                            {
                                OnCommPortReceived(this, new CommPortReceivedArgs(strRecvCommand_, StrRecvTime));

                            }

                            strRecvCommand_.Clear();
                        }
                    }
                }
            }

            System.Threading.Thread.Sleep(1);

            // Lines left over after the loop are forwarded and not cleared. While dialing, they
            // instead wake a waiting AT command.
            if (strRecvCommand_.Count > 0)
            {
                if (IsModemDialing_ == false)   // データの受信通知送信 Data reception notification transmission
                {
                    // 受信時刻の取得 Get reception time
                    string StrRecvTime = DateTime.Now.ToString((string)ResourceStrings.DecodeText5798Len46());

                    if (OnCommPortReceived != null) // イベントバブリング event bubbling
                    {
                        OnCommPortReceived(this, new CommPortReceivedArgs(strRecvCommand_, StrRecvTime));
                    }
                }
                else
                {
                    // ComポートからAT指令への返事の受信通知送信 Reception notification transmission of reply from Com port to AT command
                    ErrReceivedEvent_.Set();
                }
            }

            serialPort_.DataReceived += new SerialDataReceivedEventHandler(FT_DataReceived);
        }

        /// <summary>
        /// 応答を終わりまで待って受信する
        /// Receive and wait until the reply ends
        /// </summary>
        /// <returns></returns>
        private void Wait_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Only a line that starts with one of the two terminator prefixes, a read exception
            // or timeout, or the end of the waiting AT command ends this loop. An empty buffer
            // just keeps polling every 50 ms.
            // readString starts empty, so at least one pass always runs.
            List<string> tmpRecvCommand = new List<string>();    // 受信格納変数 Receive storage variable
            string readString = "";     // 受信格納文字列 Receive storage string

            do
            {
                // １つ目の処理とは違い、受信したことを知らせずに終了まで待つ処理を行う
                // Unlike the first process, it does not notify the reception and waits until it ends

                System.Threading.Thread.Sleep(FT_SLEEP_TIME_ms);
                int readCount = 0;
                try
                {
                    readCount = serialPort_.BytesToRead;
                }
                catch (Exception ex)
                {
                    logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText2972Len36(), ex.Message, ResourceStrings.DecodeText8084Len52()));
                }

                if (readCount <= 0)   // バッファに文字がなければ何もしない Do nothing if there are no characters in the buffer
                {
                }
                else
                {
                    logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText6014Len62(), readCount.ToString(), ResourceStrings.DecodeText8084Len52()));
                    try
                    {
                        readString = serialPort_.ReadLine();
                        tmpRecvCommand.Add(readString);
                    }
                    catch (TimeoutException)
                    {
                        // readLine()実行時に途中までしかない決められた文字でない時にTimeOutすることはあり Readline() may be Time out when it is not a predetermined character that exists halfway
                        break;
                    }
                    catch (Exception ex)
                    {
                        logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText7590Len82(), ex.Message, ResourceStrings.DecodeText8084Len52()));
                        break;
                    }
                }
            }
            while(!(readString.StartsWith((string)ResourceStrings.DecodeText808Len4()) || (readString.StartsWith((string)ResourceStrings.DecodeText2380Len10()))) && !ErrReceivedEvent_.WaitOne(0));

            // The list instance is replaced rather than appended to, so the waiting AT command
            // sees only this reply.
            strRecvCommand_ = tmpRecvCommand;
            ErrReceivedEvent_.Set();    // 受信した通知 Received notification
        }

        #endregion
    }
}
