/*
 * Drives an M-NET converter reached through a direct serial port or a dial-up modem, turning text
 * commands into checksummed frames and checking the frames that come back. Connect builds and
 * opens the port, then Initialize attaches ReceivedHandler, reads the converter mode, runs the
 * start-up command sequence and picks a self address. Each request goes through
 * SendAndWaitResponse, which parks a fresh waitEvent under a lock shared by every instance;
 * ReceivedHandler stores the next message in MncResponse and sets that event, so only one
 * request-reply exchange runs at a time. Messages that arrive with no waiter either trigger
 * automatic resends or are passed on through OnMNConverterReceived, while malformed frames raise
 * OnMNConverterReset.
 */
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;

namespace MnetConnection
{
  /// <summary>
  /// Connection state such as the port, mode, self address and split-frame buffer belongs to each
  /// instance, but the request lock is static, so drivers on different ports still take turns for
  /// request-reply exchanges.
  /// </summary>
  internal class MnetConverterDriver : IMNConverter, IErrorReport, IModem
  {
    /// <summary>通常電文開始コード (シリアル上での電文フレームの先頭コード)</summary>
    protected readonly string CommandPrefix;
    /// <summary>ポートの受信区切コード</summary>
    protected readonly string PortTerminator;
    /// <summary>
    /// Read from the same resource as PortTerminator in the constructor.
    /// </summary>
    protected readonly string SpareTerminator;
    /// <summary>区切コード</summary>
    private readonly string SEPARATE_CODE;
    /// <summary>チェックサムの桁数</summary>
    private int CHECK_SUM_SIZE;
    /// <summary>
    /// Sent without waiting for a reply, only on the non-Mp branch of InitCommConverter, between
    /// two logic monitor requests.
    /// </summary>
    private readonly string MNCONV_CMD_INIT_ON;
    /// <summary>論理モニタ (自MNアドレスを取得する場合に送信して応答を受信する)</summary>
    private readonly string MNC_LOGIC_MONITOR;
    /// <summary>自MNアドレス設定要求</summary>
    private readonly string MNC_MODE_SETTING_REQUEST;
    /// <summary>
    /// ReceivedHandler resends this when certain unsolicited notices arrive, together with the
    /// battery request and the current self-address setting.
    /// </summary>
    private readonly string MNC_MODE_GET_REQUEST;
    /// <summary>IFボード判定要求</summary>
    private readonly string MNCONV_BATTERY_REQUEST;
    /// <summary>IFボード判定応答</summary>
    private readonly string MNCONV_BATTERY_RESPONSE;
    private const int DefaultRetryCount = 3;
    private const int DefaultWaitTime = 3000;
    private const int InitializeWaitTime = 1000;
    private const int AddressResponseWaitTime = 3000;
    private const int AddressSettingWaitTime = 1000;
    private const int NotifyWaitTime = 5000;

    /// <summary>CommTypeによって処理を選択する</summary>
    protected ISerial CommPort;
    /// <summary>MNコンバータの自分MNアドレスを格納する</summary>
    private int selfMnetAddress;
    /// <summary>コンバータと接続するポートのタイプを選択する</summary>
    private MNConverterConnect convertConnect;
    /// <summary>通信ポート番号</summary>
    private int convertComNo;
    /// <summary>FastConnect</summary>
    private bool fastConnect;
    /// <summary>接続先電話番号</summary>
    private string modemTelNo;
    /// <summary>モデムのToneDial時のダイアルモード</summary>
    private MNConverterModemTone modemTone;
    /// <summary>コンバータのモード</summary>
    private MNModeType cnvMnMode;
    /// <summary>コンバータの型番</summary>
    private MNModel cnvMnModel;
    /// <summary>IFボード判定</summary>
    private bool convertIFBoardFlag;
    /// <summary>MNコンバータの初期化処理中は受信イベントを呼ばせないように、その判定用のフラグ</summary>
    protected bool IsInitializing;
    /// <summary>
    /// Set once oneTimeInitMNConverter succeeds, and nothing in this class clears it, so later
    /// Initialize calls on the same instance skip that step.
    /// </summary>
    protected bool OneTimeInitDone;
    /// <summary>論理アドレス要求応答中フラグ</summary>
    private bool IsReqMyAdr;
    /// <summary>応答電文</summary>
    private string MncResponse;
    /// <summary>受信応答待ちイベント</summary>
    private ManualResetEvent waitEvent;
    /// <summary>分割で受信したデータ格納用</summary>
    private string preDividedData;

    /// <summary>ログ出力用</summary>
    protected ILogOutput Logger;
    private System.Timers.Timer errorReportTimer;
    /// <summary>強制指定された自局MNアドレス (-1 は指定なし)</summary>
    private int fixedSelfAddress;
    /// <summary>ATコマンドの応答待ち時間</summary>
    private int atCommandWaitTime;
    private const int ThreadJoinWaitTime = 5000;
    private const int CodeListCount = 10;
    private const int UnitCount = 100;
    private const int FirstUnitStart = 1;
    private const int FirstUnitEnd = 50;
    private const int SecondUnitStart = 51;
    private const int SecondUnitEnd = 100;

    /// <summary>
    /// Static, so it serialises the create-send-wait-clear cycle on waitEvent across every driver
    /// instance. ReceivedHandler never takes it, which is what lets the handler set waitEvent while
    /// a sender blocks inside the lock.
    /// </summary>
    private static object mnConverterClassLock = new object();

    /// <summary>
    /// Raised at most once per received batch, carrying every message that passed ReceivedHandler's
    /// filters together with the batch's receive time.
    /// </summary>
    public event MNConverterReceivedHandler OnMNConverterReceived;

    /// <summary>
    /// Raised for frames that are too short or fail the checksum, and by TimeoutProc; handlers
    /// receive an empty EventArgs.
    /// </summary>
    public event MNConverterResetHandler OnMNConverterReset;

    /// <summary>
    /// Writable from outside. SetSelfAddress and ReceivedHandler also overwrite it, and
    /// ReceivedHandler resends the current value in the self-address setting command when some
    /// notices arrive.
    /// </summary>
    public int SelfMnetAddress
    {
      get => this.selfMnetAddress;
      set => this.selfMnetAddress = value;
    }

    /// <summary>
    /// Holds the mode written by the last MonMode call that targeted the field, in
    /// InitCommConverter or ReqMncReset.
    /// </summary>
    public MNModeType MNMode => this.cnvMnMode;

    /// <summary>
    /// True only when, during initialization, the reply to the battery request equalled the
    /// expected response exactly.
    /// </summary>
    public bool IsConvertIFBoard => this.convertIFBoardFlag;

    /// <summary>指定ポートタイプのオブジェクト生成</summary>
    /// <param name="mnConnect">コンバータとの接続CommType</param>
    /// <param name="comPortNo">コンバータとの接続ポートComNo</param>
    /// <param name="fastConnect">FastConnect</param>
    public MnetConverterDriver(
      MNConverterConnect mnConnect,
      int comPortNo,
      bool fastConnect = false)
    {
      // The protocol strings are loaded from ResourceStrings once per instance, and nothing below
      // changes them.
      this.CommandPrefix = (string) ResourceStrings.DecodeText7528Len2();
      this.PortTerminator = (string) ResourceStrings.DecodeText6268Len6();
      this.SpareTerminator = (string) ResourceStrings.DecodeText6268Len6();
      this.SEPARATE_CODE = (string) ResourceStrings.DecodeText6268Len4();
      // ReceivedHandler reads the last CHECK_SUM_SIZE characters of every frame as a hexadecimal
      // checksum and strips them before it splits the frame into messages.
      this.CHECK_SUM_SIZE = 2;
      this.MNCONV_CMD_INIT_ON = (string) ResourceStrings.DecodeText12Len2();
      this.MNC_LOGIC_MONITOR = (string) ResourceStrings.DecodeText6218Len4();
      this.MNC_MODE_SETTING_REQUEST = (string) ResourceStrings.DecodeText1530Len4();
      this.MNC_MODE_GET_REQUEST = (string) ResourceStrings.DecodeText516Len10();
      this.MNCONV_BATTERY_REQUEST = (string) ResourceStrings.DecodeText5714Len6();
      this.MNCONV_BATTERY_RESPONSE = (string) ResourceStrings.DecodeText740Len8();
      // Must start empty, because ReceivedHandler compares it with "" to tell whether part of a
      // split frame is pending.
      this.preDividedData = "";
      // -1 means no forced address. In that case SetSelfAddress probes candidate addresses instead
      // of using a single fixed one.
      this.fixedSelfAddress = -1;
      // Passed to both SendATCommand overloads as the time to wait for the port's reply.
      this.atCommandWaitTime = 5000;
      this.Logger = LogManager.GetLogOutputInstance(LogType.Single);
      this.convertConnect = mnConnect;
      this.convertComNo = comPortNo;
      this.fastConnect = fastConnect;
    }

    /// <summary>指定ポートタイプ(モデム設定付)のオブジェクト生成</summary>
    /// <param name="mnConnect">コンバータとの接続CommType</param>
    /// <param name="comPortNo">コンバータとの接続ポートComNo</param>
    /// <param name="telNo">接続先電話番号 (接続が (MNConverterConnect.Modem) の場合のみ使用)</param>
    /// <param name="tone">モデムダイアルモード (接続が (MNConverterConnect.Modem) の場合のみ使用)</param>
    /// <param name="fastConnect">FastConnect</param>
    public MnetConverterDriver(
      MNConverterConnect mnConnect,
      int comPortNo,
      string telNo,
      MNConverterModemTone tone,
      bool fastConnect = false)
      : this(mnConnect, comPortNo, fastConnect)
    {
      // Used only when Connect builds a ModemConverterPort; the Direct path ignores them.
      this.modemTelNo = telNo;
      this.modemTone = tone;
    }

    /// <summary>ポート接続処理 (ポートを開く)</summary>
    public virtual void Connect()
    {
      try
      {
        // Set before the port exists, so the next Initialize takes the full path instead of the
        // refresh path, and so ReceivedHandler, once attached, drops unsolicited messages until
        // Initialize clears the flag.
        this.IsInitializing = true;
        switch (this.convertConnect)
        {
          case MNConverterConnect.Direct:
            // Both link types use 9600 baud, no parity, 8 data bits and one stop bit, with
            // PortTerminator as the receive delimiter; the modem port also receives the stored
            // number and dial mode.
            this.CommPort = new DirectSerialPort(this.convertComNo, 9600, Parity.None, 8, StopBits.One, this.PortTerminator);
            break;
          case MNConverterConnect.Modem:
            this.CommPort = new ModemConverterPort(this.convertComNo, 9600, Parity.None, 8, StopBits.One, this.PortTerminator, this.modemTelNo, this.modemTone);
            break;
          default:
            // Any other connection type is rejected before a port object is created.
            throw new ArgumentException((string) ResourceStrings.DecodeText4914Len64());
        }
        this.CommPort.PortOpen();
      }
      catch (Exception ex)
      {
        // A port that opened before the failure is closed before the exception is rethrown, so a
        // retry can open it again. IsInitializing stays true on this path.
        if (this.CommPort != null && this.CommPort.IsOpen())
          this.CommPort.PortClose();
        throw ex;
      }
    }

    /// <summary>初期化処理</summary>
    public virtual void Initialize()
    {
      // When IsInitializing is false, after an earlier Initialize that succeeded or failed, only a
      // DirectSerialPort is re-initialized: it is refreshed and given 1.5 s to settle. For a modem
      // link the call returns without doing anything.
      if (!this.IsInitializing)
      {
        if (!(this.CommPort is DirectSerialPort))
          return;
        this.CommPort.PortRefresh();
        this.IsInitializing = true;
        Thread.Sleep(1500);
      }
      // Runs before the subscription below, and ReceivedHandler is added again on every Initialize
      // call that gets this far.
      this.CommPort.ClearReceiveEvent();
      this.CommPort.OnCommPortReceived += new CommPortReceivedHandler(this.ReceivedHandler);
      // IsInitializing is true while this runs, so unsolicited messages are not forwarded and the
      // Monitor-mode self-address check is not started.
      if (!this.InitCommConverter())
      {
        // On failure the modem is hung up if there is one, the port is closed and IsInitializing
        // is cleared before the exception is thrown.
        this.ModemHangUp();
        this.CommPort.PortClose();
        this.IsInitializing = false;
        throw new MnetException((string) ResourceStrings.DecodeText3612Len60());
      }
      // The flag stays set for one more second after success, so ReceivedHandler still drops
      // messages that arrive in that window.
      Thread.Sleep(1000);
      this.IsInitializing = false;
    }

    /// <summary>終了処理 (ポートを閉じる)</summary>
    public virtual void Disconnect()
    {
      // Closes and then disposes the port. CommPort keeps its reference, and a later Connect
      // builds a new port object.
      this.CommPort.PortClose();
      ((IDisposable) this.CommPort).Dispose();
    }

    public void Refresh() => this.CommPort.PortRefresh();

    /// <summary>接続確認</summary>
    public bool IsConnect() => this.CommPort.IsOpen();

    /// <summary>自局MNアドレスを強制指定する</summary>
    public void FixSelfMnetAddress(int selfAdr) => this.fixedSelfAddress = selfAdr;

    /// <summary>自局MNアドレスを設定する</summary>
    public void SetSelfAddress()
    {
      // In Mp mode the address is read from the converter instead of chosen. The logic monitor
      // reply must begin with a known prefix and carry two hex digits at positions 2–3, so "FC"
      // there gives 252. If either check fails, MnetConnectionException is thrown.
      if (this.cnvMnMode == MNModeType.Mp)
      {
        string receiveCommand;
        if (!this.SendAndWaitResponse(this.MNC_LOGIC_MONITOR, out receiveCommand, 3000, 3))
          throw new MnetConnectionException((string) ResourceStrings.DecodeText7220Len30());
        int num;
        if (receiveCommand.StartsWith((string) ResourceStrings.DecodeText1538Len4()) && int.TryParse(receiveCommand.Substring(2, 2), NumberStyles.AllowHexSpecifier, (IFormatProvider) null, out num))
        {
          this.selfMnetAddress = num;
          return;
        }
        throw new MnetConnectionException((string) ResourceStrings.DecodeText6352Len34());
      }
      // Outside Mp mode a forced address is used as it is. Otherwise 252 is set first, and 251,
      // 253 and 254 are probed in that order.
      bool flag = this.fixedSelfAddress != -1;
      List<int> intList;
      if (!flag)
        intList = new List<int>()
        {
          252,
          251,
          253,
          254
        };
      else
        intList = new List<int>() { this.fixedSelfAddress };
      List<int> intList1 = intList;
      // The first candidate is sent and adopted at once, so if no probe below ends in an Ack, the
      // address stays at 252 or at the forced value.
      this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + intList1[0].ToString((string) ResourceStrings.DecodeText2686Len4()));
      this.selfMnetAddress = intList1[0];
      // A forced address skips probing entirely.
      if (flag)
        return;
      // Gives the converter one second to apply the setting before probing starts.
      Thread.Sleep(1000);
      for (int index = 1; index < intList1.Count; ++index)
      {
        string receiveCommand;
        // Follows the same create-send-wait-clear pattern as SendAndWaitResponse, but makes a
        // single attempt, with a frame addressed from the current self address to the candidate.
        lock (MnetConverterDriver.mnConverterClassLock)
        {
          this.waitEvent = new ManualResetEvent(false);
          this.SendCommandNoWait(MNConverterCommon.BuildFrame(CommDirection.Send, this.selfMnetAddress, intList1[index], (string) ResourceStrings.DecodeText5214Len8()));
          this.waitEvent.WaitOne(3000, false);
          receiveCommand = this.MncResponse;
          // A reply starting with this code is polled every millisecond for up to 3 s more, in
          // case ReceivedHandler stores a later message in MncResponse after the event was set.
          if (receiveCommand.StartsWith((string) ResourceStrings.DecodeText1048Len2()))
          {
            int tickTime = MnetCommon.GetTickTime();
            while (receiveCommand.StartsWith((string) ResourceStrings.DecodeText1048Len2()))
            {
              Thread.Sleep(1);
              receiveCommand = this.MncResponse;
              if (MnetCommon.GetTickDifference(tickTime) > 3000)
                break;
            }
          }
          // Clearing the event inside the lock makes ReceivedHandler route later messages through
          // its unsolicited path instead of MncResponse.
          this.waitEvent = (ManualResetEvent) null;
        }
        // An Ack makes the probed candidate the self address: the setting command is sent with it
        // and the method returns. For example, an Ack while probing 251 leaves selfMnetAddress at
        // 251.
        if (receiveCommand.StartsWith(MNConverterCommon.AckPrefix))
        {
          this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + intList1[index].ToString((string) ResourceStrings.DecodeText2686Len4()));
          this.selfMnetAddress = intList1[index];
          return;
        }
        // A normal response while probing 254, the last candidate, ends the loop without changing
        // the address.
        if (receiveCommand.StartsWith(MNConverterCommon.ResponsePrefix) && intList1[index] == 254)
          break;
        // Otherwise the loop waits 3 s before probing the next candidate.
        Thread.Sleep(3000);
      }
    }

    /// <summary>コマンドの送信</summary>
    public void SendCommand(string command) => this.CommPort.SendCommand(this.MakeSendData(command));

    /// <summary>コマンドの送信</summary>
    private void SendCommandNoWait(string command) => this.CommPort.SendCommand(this.MakeSendData(command));

    /// <summary>コマンドの送信と受信待ち</summary>
    internal bool SendAndWaitResponse(string command, out string receiveCommand, int waitTime = 3000, int retryCont = 3)
    {
      // Makes 1 + retryCont attempts. With the defaults of 3000 and 3, that is up to four sends
      // and about 12 s before giving up.
      bool flag = false;
      bool set = false;
      // On success this holds the message ReceivedHandler stored. On failure it holds whatever
      // MncResponse contained after the last wait, which can be an earlier message, so callers
      // test the return value first.
      receiveCommand = "";
      for (int index = 0; index < 1 + retryCont; ++index)
      {
        lock (MnetConverterDriver.mnConverterClassLock)
        {
          // The event is created before the command goes out, so a reply that arrives immediately
          // goes to MncResponse rather than down the unsolicited path.
          this.waitEvent = new ManualResetEvent(false);
          this.SendCommandNoWait(command);
          // Blocks while holding the static lock. ReceivedHandler sets the event without taking
          // the lock, so the wait can end as soon as a message arrives.
          set = this.waitEvent.WaitOne(waitTime, false);
          receiveCommand = this.MncResponse;
          // Cleared before the lock is released, so the next exchange always starts with its own
          // event.
          this.waitEvent = (ManualResetEvent) null;
        }
        if (set)
        {
          flag = true;
          break;
        }
      }
      // Both outcomes are logged with the command and this method's name; only the success log
      // also includes the reply.
      if (flag)
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText5566Len132(), (object) command, (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
      else
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText2868Len96(), (object) command, (object) MethodBase.GetCurrentMethod().Name));
      return flag;
    }

    /// <summary>チェックサムの付加</summary>
    private string MakeSendData(string command)
    {
      // Anything matching FrameTerminator followed by the resource pattern is removed first, so
      // the checksum covers only the remaining command text.
      command = Regex.Replace(command, MNConverterCommon.FrameTerminator + (string) ResourceStrings.DecodeText1028Len2(), "");
      int num = this.GetCheckSum(command);
      command += num.ToString((string) ResourceStrings.DecodeText2686Len4());
      // The prefix is added after the checksum, so it is not part of the summed text.
      command = this.CommandPrefix + command;
      return command;
    }

    /// <summary>チェックサムの生成</summary>
    private int GetCheckSum(string data)
    {
      // Sums the character codes, negates the sum and keeps the low 8 bits. For "AB", the sum is
      // 65 + 66 = 131, and ~131 + 1 = -131, whose low byte is 125 (hex 7D). Data plus checksum
      // then sums to 256, which is 0 modulo 256.
      int num = 0;
      for (int index = 0; index < data.Length; ++index)
        num += Convert.ToInt32(data[index]);
      return ~num + 1 & (int) byte.MaxValue;
    }

    /// <summary>
    /// The base version succeeds only for MNOtherDevice. Under MonMode's mapping, an MNDevice
    /// converter therefore fails initialization unless a subclass overrides this. It runs at most
    /// once per instance, guarded by OneTimeInitDone.
    /// </summary>
    protected virtual bool oneTimeInitMNConverter(
      MNModeType mnMode,
      MNModel mnModel)
    {
      return mnModel == MNModel.MNOtherDevice;
    }

    /// <summary>コンバータとの初期化処理</summary>
    private bool InitCommConverter()
    {
      // A fast connect reads the mode with a 500 ms wait and no retries; otherwise the wait is
      // 3000 ms with three retries. The results go straight into cnvMnMode and cnvMnModel, which
      // the steps below branch on.
      if (!(this.fastConnect ? this.MonMode(out this.cnvMnMode, out this.cnvMnModel, 500, 0) : this.MonMode(out this.cnvMnMode, out this.cnvMnModel)))
        return false;
      if (!this.OneTimeInitDone)
      {
        if (!this.oneTimeInitMNConverter(this.cnvMnMode, this.cnvMnModel))
          return false;
        this.OneTimeInitDone = true;
      }
      string receiveCommand;
      // Mp mode skips the init-on command and the second logic monitor. Both branches then require
      // an exact fixed reply to one command and read the battery response.
      if (this.cnvMnMode == MNModeType.Mp)
      {
        if (!this.SendAndWaitResponse(this.MNC_LOGIC_MONITOR, out receiveCommand, 3000, 3))
          return false;
        // A 5 ms pause separates each pair of consecutive commands in this sequence.
        Thread.Sleep(5);
        // The reply must equal the same fixed code that SendCommandWaitResponseWithoutOk expects;
        // any other reply aborts initialization.
        if (!this.SendAndWaitResponse((string) ResourceStrings.DecodeText516Len14(), out receiveCommand, 3000, 3) || !receiveCommand.Equals((string) ResourceStrings.DecodeText1048Len2()))
          return false;
        Thread.Sleep(5);
        if (!this.SendAndWaitResponse(this.MNCONV_BATTERY_REQUEST, out receiveCommand, 3000, 3))
          return false;
        this.convertIFBoardFlag = false;
        // The flag is set only when the reply equals the expected battery response. A reply
        // that does not start with it is logged, and the flag stays false.
        if (receiveCommand.IndexOf(this.MNCONV_BATTERY_RESPONSE) != 0)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText700Len66(), (object) MethodBase.GetCurrentMethod().Name));
        }
        else if (receiveCommand == this.MNCONV_BATTERY_RESPONSE)
          this.convertIFBoardFlag = true;
      }
      else
      {
        if (!this.SendAndWaitResponse(this.MNC_LOGIC_MONITOR, out receiveCommand, 3000, 3))
          return false;
        Thread.Sleep(5);
        // Sent without waiting for a reply; the logic monitor request that follows is the next
        // exchange.
        this.SendCommandNoWait(this.MNCONV_CMD_INIT_ON);
        Thread.Sleep(5);
        if (!this.SendAndWaitResponse(this.MNC_LOGIC_MONITOR, out receiveCommand, 3000, 3))
          return false;
        Thread.Sleep(5);
        if (!this.SendAndWaitResponse((string) ResourceStrings.DecodeText516Len14(), out receiveCommand, 3000, 3) || !receiveCommand.Equals((string) ResourceStrings.DecodeText1048Len2()))
          return false;
        Thread.Sleep(5);
        if (!this.SendAndWaitResponse(this.MNCONV_BATTERY_REQUEST, out receiveCommand, 3000, 3))
          return false;
        this.convertIFBoardFlag = false;
        if (receiveCommand.IndexOf(this.MNCONV_BATTERY_RESPONSE) != 0)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText700Len66(), (object) MethodBase.GetCurrentMethod().Name));
        }
        else if (receiveCommand == this.MNCONV_BATTERY_RESPONSE)
          this.convertIFBoardFlag = true;
      }
      // In Mp mode SetSelfAddress can throw. That exception leaves Initialize without the hang-up,
      // port close and flag reset of its false-return path.
      this.SetSelfAddress();
      // The short fast-connect timeouts apply only until the first successful initialization; any
      // later re-initialization uses the full timeouts.
      this.fastConnect = false;
      return true;
    }

    /// <summary>受信時のイベント</summary>
    private void ReceivedHandler(object sender, CommPortReceivedArgs e)
    {
      // Each entry of e.RcvData is one delimited frame whose last two characters are a hex
      // checksum over the rest of the frame.
      List<string> receivedMessages = new List<string>();
      for (int index1 = 0; index1 < e.RcvData.Count; ++index1)
      {
        if (e.RcvData[index1] != null && e.RcvData[index1].Length > 0)
        {
          string rcvDatum = e.RcvData[index1];
          // A frame shorter than the checksum, an unparsable checksum or a mismatch raises a reset
          // and returns at once. Later frames in this batch, and messages already collected from
          // it, are then never forwarded.
          if (rcvDatum.Length < this.CHECK_SUM_SIZE)
          {
            this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText7756Len142(), (object) rcvDatum));
            this.OnResetEvent();
            return;
          }
          int result;
          // For example, a frame whose body is "AB" must end in 7D to match GetCheckSum's result
          // of 125.
          if (!int.TryParse(rcvDatum.Substring(rcvDatum.Length - this.CHECK_SUM_SIZE, this.CHECK_SUM_SIZE), NumberStyles.AllowHexSpecifier, (IFormatProvider) NumberFormatInfo.CurrentInfo, out result))
          {
            this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText7898Len154(), (object) rcvDatum));
            this.OnResetEvent();
            return;
          }
          int checkSum = this.GetCheckSum(rcvDatum.Substring(0, rcvDatum.Length - this.CHECK_SUM_SIZE));
          if (result != checkSum)
          {
            this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText1596Len154(), (object) rcvDatum));
            this.OnResetEvent();
            return;
          }
          string str = rcvDatum.Substring(0, rcvDatum.Length - this.CHECK_SUM_SIZE);
          // A body ending in the continuation marker is kept in preDividedData until a frame
          // without the marker arrives.
          if (str.EndsWith((string) ResourceStrings.DecodeText7362Len8()))
          {
            this.preDividedData = this.preDividedData + str.Substring(0, str.Length);
          }
          else
          {
            if (this.preDividedData != "")
            {
              // The kept text still ends in its marker, so the joined text contains the marker
              // followed by the repeated header of the next piece. If the joined text starts with
              // one of the three headers, each marker+header pair is removed: with header H and
              // marker M, "Hab"+M+"Hcd" becomes "Habcd".
              str = this.preDividedData + str;
              foreach (string antecedentCode in new string[3]
              {
                (string) ResourceStrings.DecodeText7210Len10(),
                (string) ResourceStrings.DecodeText6436Len10(),
                (string) ResourceStrings.DecodeText1824Len18()
              })
              {
                if (str.StartsWith(antecedentCode))
                {
                  str = str.Replace((string) ResourceStrings.DecodeText7362Len8() + antecedentCode, "");
                  break;
                }
              }
              // The buffer is emptied whether or not a header matched; if none matched, the joined
              // text goes on with the marker still inside.
              this.preDividedData = "";
            }
            // One frame can carry several messages separated by SEPARATE_CODE; empty pieces are
            // dropped.
            foreach (string str1 in str.Split(new string[1]
            {
              this.SEPARATE_CODE
            }, StringSplitOptions.RemoveEmptyEntries))
            {
              try
              {
                // While a request is waiting, every message goes to it. When several arrive in one
                // batch, each one overwrites MncResponse, and the waiter reads whatever is stored
                // when it wakes.
                if (this.waitEvent != null)
                {
                  this.MncResponse = str1;
                  this.waitEvent.Set();
                }
                else if (str1.StartsWith((string) ResourceStrings.DecodeText2060Len8()))
                {
                  // In Monitor mode and outside initialization, this notice starts a self-address
                  // check: IsReqMyAdr is set, and the branch further down handles the logic
                  // monitor reply.
                  if (this.cnvMnMode == MNModeType.Monitor)
                  {
                    if (!this.IsInitializing)
                    {
                      this.IsReqMyAdr = true;
                      this.SendCommandNoWait(this.MNC_LOGIC_MONITOR);
                    }
                  }
                }
                else if (str1.StartsWith((string) ResourceStrings.DecodeText1936Len6()))
                {
                  // This notice makes the driver resend the mode request, the battery request and
                  // its current self address, then pause for 5 s on the thread that called this
                  // handler.
                  this.SendCommandNoWait(this.MNC_MODE_GET_REQUEST);
                  this.SendCommandNoWait(this.MNCONV_BATTERY_REQUEST);
                  this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + this.selfMnetAddress.ToString((string) ResourceStrings.DecodeText2686Len4()));
                  Thread.Sleep(5000);
                }
                else if (str1.StartsWith((string) ResourceStrings.DecodeText1750Len6()))
                {
                  // Performs the same resend as the branch above, but with a 5 s pause before and
                  // after, holding the handler for at least 10 s.
                  Thread.Sleep(5000);
                  this.SendCommandNoWait(this.MNC_MODE_GET_REQUEST);
                  this.SendCommandNoWait(this.MNCONV_BATTERY_REQUEST);
                  this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + this.selfMnetAddress.ToString((string) ResourceStrings.DecodeText2686Len4()));
                  Thread.Sleep(5000);
                }
                else if (str1.StartsWith((string) ResourceStrings.DecodeText1538Len4()) && this.IsReqMyAdr)
                {
                  // Substring(4, 2) throws when str1 is shorter than 6 characters. The exception
                  // is caught below, which clears IsReqMyAdr so that ordinary messages are
                  // forwarded again.
                  string s = str1.Substring(4, 2);
                  if (s == "")
                  {
                    this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + this.selfMnetAddress.ToString((string) ResourceStrings.DecodeText2686Len4()));
                  }
                  else if (s == this.selfMnetAddress.ToString((string) ResourceStrings.DecodeText2686Len4()))
                  {
                    // When these two characters equal the current self address formatted as in the
                    // setting command, a resource value is sent first. The driver then moves on to
                    // the next address: 252 becomes 253, while 254 becomes 255, which wraps to
                    // 251, before the new address is sent.
                    this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + (string) ResourceStrings.DecodeText0Len4());
                    ++this.selfMnetAddress;
                    if (this.selfMnetAddress >= (int) byte.MaxValue)
                      this.selfMnetAddress = 251;
                    this.SendCommandNoWait(this.MNC_MODE_SETTING_REQUEST + this.SelfMnetAddress.ToString((string) ResourceStrings.DecodeText2686Len4()));
                    Thread.Sleep(5);
                    Thread.Sleep(1000);
                  }
                  // Cleared after handling, so ordinary messages are forwarded again.
                  this.IsReqMyAdr = false;
                }
                else if (!str1.StartsWith((string) ResourceStrings.DecodeText1022Len4()) && !str1.Equals((string) ResourceStrings.DecodeText1048Len2()) && !str1.Equals((string) ResourceStrings.DecodeText242Len2()) && !str1.StartsWith((string) ResourceStrings.DecodeText58Len2()) && !this.IsInitializing && !this.IsReqMyAdr)
                  receivedMessages.Add(str1);
              }
              catch
              {
                this.IsReqMyAdr = false;
              }
            }
          }
        }
      }
      // Only messages that passed every branch above reach this list: ones no request was waiting
      // for, that were not a handled notice or one of the four excluded codes, and that arrived
      // outside initialization and address checks.
      if (receivedMessages.Count > 0 && this.OnMNConverterReceived != null)
        this.OnMNConverterReceived((object) this, new MNConverterReceivedArgs((IList<string>) receivedMessages, e.RcvDateTime));
      receivedMessages = (List<string>) null;
    }

    /// <summary>
    /// Does nothing when no handler is attached; otherwise it raises OnMNConverterReset on the
    /// calling thread.
    /// </summary>
    private void OnResetEvent()
    {
      if (this.OnMNConverterReset == null)
        return;
      this.OnMNConverterReset((object) this, new EventArgs());
    }

    /// <summary>タイムアウト時の処理</summary>
    private void TimeoutProc(object state, ElapsedEventArgs timerEventArgs)
    {
      // Has the signature of a System.Timers Elapsed handler; it logs and raises the same reset as
      // a malformed frame.
      this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText6140Len78()));
      this.OnResetEvent();
    }

    /// <summary>ATコマンド送信</summary>
    /// <param name="sendCommand">送信コマンド</param>
    /// <param name="retCommand">結果文字列</param>
    /// <returns>データ送信が成功した場合は true を返す</returns>
    public bool SendATCommand(string sendCommand, out string[] retCommand)
    {
      // AT commands work only over a modem link. On a direct link nothing is sent, and the method
      // returns false with a null result. The reply wait is atCommandWaitTime.
      bool flag;
      if (this.convertConnect == MNConverterConnect.Modem)
      {
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText4466Len46(), (object) sendCommand, (object) MethodBase.GetCurrentMethod().Name));
        flag = ((ModemConverterPort) this.CommPort).SendATCommand(sendCommand, out retCommand, this.atCommandWaitTime);
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3446Len46(), (object) retCommand, (object) MethodBase.GetCurrentMethod().Name));
      }
      else
      {
        retCommand = (string[]) null;
        flag = false;
      }
      return flag;
    }

    /// <summary>ATコマンド送信</summary>
    /// <param name="sendCommand">送信コマンド</param>
    /// <param name="retCommand">結果文字列</param>
    /// <returns>データ送信が成功した場合は true を返す</returns>
    public bool SendATCommand(string sendCommand, out List<string> retCommand)
    {
      // Behaves like the array overload but returns the reply lines as a list.
      bool flag;
      if (this.convertConnect == MNConverterConnect.Modem)
      {
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText4466Len46(), (object) sendCommand, (object) MethodBase.GetCurrentMethod().Name));
        flag = ((ModemConverterPort) this.CommPort).SendATCommand(sendCommand, out retCommand, this.atCommandWaitTime);
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3446Len46(), (object) retCommand, (object) MethodBase.GetCurrentMethod().Name));
      }
      else
      {
        retCommand = (List<string>) null;
        flag = false;
      }
      return flag;
    }

    /// <summary>モデムのダイアル</summary>
    public bool ModemDial(
      string telNo,
      MNConverterModemTone tone,
      Action<object> callback)
    {
      // A true result only means the dial call was passed to the modem port without throwing;
      // callback is handed on unchanged. Direct links return false.
      bool flag;
      if (this.convertConnect == MNConverterConnect.Modem)
      {
        ((ModemConverterPort) this.CommPort).ModemDial(telNo, tone, callback);
        flag = true;
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText2168Len108(), (object) telNo, (object) tone.ToString(), (object) MethodBase.GetCurrentMethod().Name));
      }
      else
        flag = false;
      return flag;
    }

    /// <summary>モデム切断</summary>
    public bool ModemHangUp()
    {
      // Initialize also calls this on failure; on a direct link it returns false without touching
      // the port.
      bool flag;
      if (this.convertConnect == MNConverterConnect.Modem)
      {
        ((ModemConverterPort) this.CommPort).ModemHangUp();
        flag = true;
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText396Len58(), (object) MethodBase.GetCurrentMethod().Name));
      }
      else
        flag = false;
      return flag;
    }

    /// <summary>送信コマンドの送信と受信待ち(レスポンス(通常or異常)文字まで指定されているもの)</summary>
    private bool SendCommandWaitResponse(
      string command,
      out string response,
      int waitTime = 3000,
      int retryCont = 3)
    {
      // Builds a regex from the command by replacing one pattern and appending a suffix, then
      // requires the reply to match it. A mismatch is logged and returns false, but response still
      // holds the received text.
      bool flag = this.SendAndWaitResponse(command, out response, waitTime, retryCont);
      if (flag)
      {
        string antecedent = Regex.Replace(command, (string) ResourceStrings.DecodeText7728Len8(), (string) ResourceStrings.DecodeText464Len6()) + (string) ResourceStrings.DecodeText4000Len4();
        if (!Regex.IsMatch(response, antecedent))
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText7370Len96(), (object) response, (object) MethodBase.GetCurrentMethod().Name));
          flag = false;
        }
      }
      return flag;
    }

    /// <summary>コマンド送信時の成功時レスポンスチェック付きの送受信関数</summary>
    private bool SendCommandWaitResponseWithoutOk(string command)
    {
      // Each Set method relies on this. Success needs a reply within the retries that also equals
      // a fixed resource code exactly; any other reply is logged and makes the result false.
      string receiveCommand;
      bool flag = this.SendAndWaitResponse(command, out receiveCommand, 3000, 3);
      if (flag && !receiveCommand.Equals((string) ResourceStrings.DecodeText1048Len2()))
      {
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText5228Len96(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
        flag = false;
      }
      return flag;
    }

    /// <summary>バージョン読み出し</summary>
    public bool MonVersion(out string version)
    {
      // The version is the reply with its matching header pattern removed; it stays empty if the
      // query fails.
      version = "";
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText3220Len12(), out receiveCommand);
      if (flag)
        version = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText3008Len14(), "");
      return flag;
    }

    /// <summary>モード読み出し</summary>
    public bool MonMode(out MNModeType mnMode, out MNModel mnModel) => this.MonMode(out mnMode, out mnModel, 3000, 3);

    /// <summary>モード読み出し</summary>
    /// <param name="mnMode">モード(MNモード、モニタモード)</param>
    /// <param name="mnModel">型番(監視装置側の型番)</param>
    /// <param name="timeout">タイムアウト</param>
    /// <param name="retry">リトライ回数</param>
    public bool MonMode(out MNModeType mnMode, out MNModel mnModel, int timeout = 3000, int retry = 3)
    {
      // The outputs start as Unknown and CommonDevice and keep those values if the query fails. On
      // success the model becomes MNOtherDevice. The first prefix yields Mp, the second yields
      // Monitor with MNDevice, and any other reply yields Monitor with MNOtherDevice.
      mnMode = MNModeType.Unknown;
      mnModel = MNModel.CommonDevice;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText2774Len14(), out receiveCommand, timeout, retry);
      if (flag)
      {
        mnModel = MNModel.MNOtherDevice;
        if (receiveCommand.StartsWith((string) ResourceStrings.DecodeText2666Len20()))
        {
          mnMode = MNModeType.Mp;
          return flag;
        }
        if (receiveCommand.StartsWith((string) ResourceStrings.DecodeText1942Len30()))
        {
          mnMode = MNModeType.Monitor;
          mnModel = MNModel.MNDevice;
          return flag;
        }
        mnMode = MNModeType.Monitor;
      }
      return flag;
    }

    /// <summary>モード設定</summary>
    public bool SetMode(MNModeType mnMode)
    {
      // Only Monitor and Mp can be written; any other mode returns false without sending anything.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText1364Len14());
      switch (mnMode)
      {
        case MNModeType.Monitor:
          stringBuilder.Append((string) ResourceStrings.DecodeText1016Len6());
          break;
        case MNModeType.Mp:
          stringBuilder.Append((string) ResourceStrings.DecodeText1038Len6());
          break;
        default:
          return false;
      }
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>MNアドレス読み出し</summary>
    public bool MonMnetAddress(out int address)
    {
      // The reply, with its header pattern removed, is parsed as a plain decimal. If parsing
      // fails, address is 0 and the raw reply is logged.
      address = 0;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText884Len14(), out receiveCommand);
      if (flag && !int.TryParse(Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText462Len16(), ""), out address))
      {
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
        return false;
      }
      return flag;
    }

    /// <summary>MNアドレス設定</summary>
    public bool SetMnetAddress(int address)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText6860Len14());
      stringBuilder.Append(address.ToString((string) ResourceStrings.DecodeText2424Len6()));
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>モデム設定読み出し</summary>
    public bool MonModem(
      out int callingTime,
      out int redialInterval,
      out bool enableRetry,
      out int redialCount,
      out int responseTimeoutTime,
      out ServerOrTool serverOrToolSelection,
      out int dataResendCount)
    {
      // Fields sit at fixed offsets in the reply: 8–9 calling time, 10–11 redial interval, 12
      // retry flag, 13 a one-digit redial count, 14–15 response timeout, 16–17 resend count. A
      // reply shorter than 18 characters or containing non-digits throws and is logged, and the
      // method returns false; outputs parsed before the failure keep their values.
      callingTime = 0;
      redialInterval = 0;
      enableRetry = false;
      redialCount = 0;
      responseTimeoutTime = 0;
      serverOrToolSelection = ServerOrTool.Tool;
      dataResendCount = 0;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText6386Len16(), out receiveCommand);
      if (flag)
      {
        string str = receiveCommand;
        try
        {
          callingTime = int.Parse(str.Substring(8, 2));
          redialInterval = int.Parse(str.Substring(10, 2));
          if (str.Substring(12, 1) == (string) ResourceStrings.DecodeText48Len2())
            enableRetry = true;
          else
            enableRetry = false;
          redialCount = int.Parse(str.Substring(13, 1));
          responseTimeoutTime = int.Parse(str.Substring(14, 2));
          // A response timeout of 0 selects Server; any other value selects Tool.
          if (responseTimeoutTime == 0)
            serverOrToolSelection = ServerOrTool.Server;
          else
            serverOrToolSelection = ServerOrTool.Tool;
          dataResendCount = int.Parse(str.Substring(16, 2));
        }
        catch (Exception)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
          return false;
        }
      }
      return flag;
    }

    /// <summary>モデム設定</summary>
    public bool SetModem(
      int callingTime,
      int redialInterval,
      bool enableRetry,
      int redialCount,
      int responseTimeoutTime,
      int dataResendCount)
    {
      // Writes the fields in the same order MonModem reads them: calling time, redial interval,
      // the retry flag character followed by redialCount, response timeout and resend count.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText1364Len16());
      stringBuilder.Append(callingTime.ToString((string) ResourceStrings.DecodeText2424Len4()));
      stringBuilder.Append(redialInterval.ToString((string) ResourceStrings.DecodeText2424Len4()));
      if (enableRetry)
        stringBuilder.Append((string) ResourceStrings.DecodeText48Len2() + redialCount.ToString((string) ResourceStrings.DecodeText54Len2()));
      else
        stringBuilder.Append((string) ResourceStrings.DecodeText54Len2() + redialCount.ToString((string) ResourceStrings.DecodeText54Len2()));
      stringBuilder.Append(responseTimeoutTime.ToString((string) ResourceStrings.DecodeText2424Len4()));
      stringBuilder.Append(dataResendCount.ToString((string) ResourceStrings.DecodeText2424Len4()));
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>ダイヤル設定と発信アスキー文字の読み出し</summary>
    public bool MonTelNo(
      out MNConverterModemTone tone,
      out bool enableInactivityTimeout,
      out int sRegisterNo,
      out int timeoutTime,
      out string phoneNo)
    {
      // After the header pattern is removed, the first two characters select the dial mode; any
      // unknown code maps to DialNothing.
      tone = MNConverterModemTone.DialNothing;
      enableInactivityTimeout = false;
      sRegisterNo = 0;
      timeoutTime = 0;
      phoneNo = "";
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText5330Len16(), out receiveCommand);
      if (flag)
      {
        string str = receiveCommand;
        try
        {
          string input = Regex.Replace(str, (string) ResourceStrings.DecodeText4896Len18(), "");
          string toneCode = input.Substring(0, 2);
          if (toneCode == (string) ResourceStrings.DecodeText4568Len4())
            tone = MNConverterModemTone.ThreePointFiveKHzPB;
          else if (toneCode == (string) ResourceStrings.DecodeText2770Len4())
            tone = MNConverterModemTone.TenPps;
          else if (toneCode == (string) ResourceStrings.DecodeText3546Len4())
            tone = MNConverterModemTone.TwentyPps;
          else
            tone = MNConverterModemTone.DialNothing;
          str = input.Remove(0, 2);
          // The next three characters show whether an inactivity timeout is present. If it is, the
          // S-register number runs up to the separator, and the timeout value follows the first
          // '='.
          if (str.Substring(0, 3) == (string) ResourceStrings.DecodeText4344Len6())
          {
            enableInactivityTimeout = true;
            str = str.Remove(0, 3);
            if (!int.TryParse(str.Substring(0, str.IndexOf((string) ResourceStrings.DecodeText4116Len2())), out sRegisterNo))
              return false;
            str = str.Remove(0, str.IndexOf('=') + 1);
            // timeoutTime is parsed from the text left after the pattern is removed, and that many
            // leading characters are then cut from str.
            if (!int.TryParse(Regex.Replace(str, (string) ResourceStrings.DecodeText3986Len18(), ""), out timeoutTime))
              return false;
            str = str.Remove(0, Regex.Replace(str, (string) ResourceStrings.DecodeText3986Len18(), "").Length);
            // With a timeout, 2, 2 or 1 further characters are skipped for ThreePointFiveKHzPB,
            // TenPps and TwentyPps; without one, 4, 4 or 3. DialNothing skips none, and whatever
            // remains is taken as the phone number.
            switch (tone)
            {
              case MNConverterModemTone.ThreePointFiveKHzPB:
                str = str.Remove(0, 2);
                break;
              case MNConverterModemTone.TenPps:
                str = str.Remove(0, 2);
                break;
              case MNConverterModemTone.TwentyPps:
                str = str.Remove(0, 1);
                break;
            }
          }
          else
          {
            enableInactivityTimeout = false;
            switch (tone)
            {
              case MNConverterModemTone.ThreePointFiveKHzPB:
                str = str.Remove(0, 4);
                break;
              case MNConverterModemTone.TenPps:
                str = str.Remove(0, 4);
                break;
              case MNConverterModemTone.TwentyPps:
                str = str.Remove(0, 3);
                break;
            }
          }
          phoneNo = str;
        }
        catch (Exception)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
          return false;
        }
      }
      return flag;
    }

    /// <summary>ダイヤル設定と発信アスキー文字の設定</summary>
    public bool SetTelNo(
      MNConverterModemTone tone,
      bool enableInactivityTimeout,
      int sRegisterNo,
      int timeoutTime,
      string phoneNo)
    {
      // Writes the dial mode code, then either the inactivity block (marker, sRegisterNo with
      // separator, timeoutTime and a tone suffix) or a tone-only suffix, then phoneNo as given. An
      // unknown tone returns false without sending, and DialNothing adds no suffix.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText3534Len16());
      switch (tone)
      {
        case MNConverterModemTone.ThreePointFiveKHzPB:
          stringBuilder.Append((string) ResourceStrings.DecodeText4568Len4());
          break;
        case MNConverterModemTone.TenPps:
          stringBuilder.Append((string) ResourceStrings.DecodeText2770Len4());
          break;
        case MNConverterModemTone.TwentyPps:
          stringBuilder.Append((string) ResourceStrings.DecodeText3546Len4());
          break;
        case MNConverterModemTone.DialNothing:
          stringBuilder.Append((string) ResourceStrings.DecodeText3082Len4());
          break;
        default:
          return false;
      }
      if (enableInactivityTimeout)
      {
        stringBuilder.Append((string) ResourceStrings.DecodeText4344Len6());
        stringBuilder.Append(sRegisterNo.ToString((string) ResourceStrings.DecodeText54Len2()) + (string) ResourceStrings.DecodeText4116Len2());
        stringBuilder.Append(timeoutTime.ToString((string) ResourceStrings.DecodeText54Len2()));
        switch (tone)
        {
          case MNConverterModemTone.ThreePointFiveKHzPB:
            stringBuilder.Append((string) ResourceStrings.DecodeText2968Len4());
            break;
          case MNConverterModemTone.TenPps:
            stringBuilder.Append((string) ResourceStrings.DecodeText2770Len4());
            break;
          case MNConverterModemTone.TwentyPps:
            stringBuilder.Append((string) ResourceStrings.DecodeText10Len2());
            break;
        }
      }
      else
      {
        switch (tone)
        {
          case MNConverterModemTone.ThreePointFiveKHzPB:
            stringBuilder.Append((string) ResourceStrings.DecodeText2964Len8());
            break;
          case MNConverterModemTone.TenPps:
            stringBuilder.Append((string) ResourceStrings.DecodeText2766Len8());
            break;
          case MNConverterModemTone.TwentyPps:
            stringBuilder.Append((string) ResourceStrings.DecodeText2746Len6());
            break;
        }
      }
      stringBuilder.Append(phoneNo);
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>NO情報読み出し</summary>
    public bool MonText(out string text)
    {
      // The header pattern is removed from the reply; text stays empty if the query fails.
      text = "";
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText2432Len14(), out receiveCommand);
      if (flag)
        text = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText2044Len16(), "");
      return flag;
    }

    /// <summary>NO情報設定</summary>
    public bool SetText(string text)
    {
      // text is appended unchanged, with no length check in this method.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText1542Len14());
      stringBuilder.Append(text);
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>異常受信の対象を読み出す</summary>
    public bool MonErrorCode(out ErrorReportTarget target, out string[] errorCodeList)
    {
      // Three target codes are recognised. Any other code returns false with target still Invalid
      // and nothing logged.
      target = ErrorReportTarget.Invalid;
      errorCodeList = (string[]) null;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText1378Len16(), out receiveCommand);
      if (flag)
      {
        string str = receiveCommand;
        try
        {
          string input = Regex.Replace(str, (string) ResourceStrings.DecodeText1030Len18(), "");
          string targetCode = input.Substring(0, 2);
          if (targetCode == (string) ResourceStrings.DecodeText846Len4())
            target = ErrorReportTarget.Dummy;
          else if (targetCode == (string) ResourceStrings.DecodeText5222Len4())
            target = ErrorReportTarget.All;
          else if (targetCode == (string) ResourceStrings.DecodeText432Len4())
            target = ErrorReportTarget.Select;
          else
            return false;
          string str1 = input.Remove(0, 2);
          // Only Select carries a code list, which is cut into 4-character codes; a tail shorter
          // than 4 is dropped, so 10 characters give 2 codes. For Dummy and All, errorCodeList
          // stays null.
          if (target == ErrorReportTarget.Select)
          {
            List<string> stringList = new List<string>();
            while (str1.Length >= 4)
            {
              stringList.Add(str1.Substring(0, 4));
              str1 = str1.Remove(0, 4);
            }
            errorCodeList = stringList.ToArray();
          }
        }
        catch (Exception)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
          return false;
        }
      }
      return flag;
    }

    /// <summary>異常受信の対象を設定する</summary>
    public bool SetErrorCode(ErrorReportTarget target, string[] errorCodeList)
    {
      // For Select, exactly 10 slots are written: the given codes first, then filler, with codes
      // past the tenth ignored. errorCodeList must be non-null when target is Select; the other
      // targets never read it.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText6526Len16());
      switch (target)
      {
        case ErrorReportTarget.Dummy:
          stringBuilder.Append((string) ResourceStrings.DecodeText846Len4());
          break;
        case ErrorReportTarget.All:
          stringBuilder.Append((string) ResourceStrings.DecodeText5222Len4());
          break;
        case ErrorReportTarget.Select:
          stringBuilder.Append((string) ResourceStrings.DecodeText432Len4());
          break;
        default:
          return false;
      }
      if (target == ErrorReportTarget.Select)
      {
        for (int index = 0; index < 10; ++index)
        {
          if (index < errorCodeList.Length)
            stringBuilder.Append(errorCodeList[index]);
          else
            stringBuilder.Append((string) ResourceStrings.DecodeText0Len8());
        }
      }
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>異常受信時のマスキング特殊マイコンを読み出し</summary>
    public bool MonMaskCode(out string[] maskCodeList)
    {
      // Uses the same 4-character chunking as MonErrorCode, without a target code; maskCodeList is
      // null only when the query fails.
      maskCodeList = (string[]) null;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText8506Len16(), out receiveCommand);
      if (flag)
      {
        string str1 = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText8136Len18(), "");
        List<string> stringList = new List<string>();
        for (; str1.Length >= 4; str1 = str1.Remove(0, 4))
          stringList.Add(str1.Substring(0, 4));
        maskCodeList = stringList.ToArray();
      }
      return flag;
    }

    /// <summary>異常受信時のマスキング特殊マイコンを設定</summary>
    public bool SetMaskCode(string[] maskCodeList)
    {
      // Writes 10 slots each time, filling unused ones with filler, and ignores entries past the
      // tenth; maskCodeList must be non-null.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText7672Len16());
      for (int index = 0; index < 10; ++index)
      {
        if (index < maskCodeList.Length)
          stringBuilder.Append(maskCodeList[index]);
        else
          stringBuilder.Append((string) ResourceStrings.DecodeText0Len8());
      }
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>ユニット読み出し</summary>
    public bool MonUnit(out bool[] unitList)
    {
      // Unit numbers come back in two replies as 3-digit decimal groups. Both queries must
      // succeed, or unitList stays null.
      unitList = (bool[]) null;
      string receiveCommand;
      List<string> unitNumbers = new List<string>();
      if (!this.SendCommandWaitResponse((string) ResourceStrings.DecodeText7316Len10(), out receiveCommand))
        return false;
      string input = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText7208Len12(), "");
      for (; input.Length >= 3; input = input.Remove(0, 3))
        unitNumbers.Add(input.Substring(0, 3));
      if (!this.SendCommandWaitResponse((string) ResourceStrings.DecodeText6548Len10(), out receiveCommand))
        return false;
      string input1 = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText6434Len12(), "");
      for (; input1.Length >= 3; input1 = input1.Remove(0, 3))
        unitNumbers.Add(input1.Substring(0, 3));
      // Each unit number N sets index N - 1. Zero, values above 100 and unparsable groups are
      // skipped; for example, groups "003" and "051" set unitList[2] and unitList[50].
      unitList = new bool[100];
      foreach (string s in unitNumbers)
      {
        int result;
        if (int.TryParse(s, out result) && result > 0 && result <= unitList.Length)
          unitList[result - 1] = true;
      }
      return true;
    }

    /// <summary>ユニット設定</summary>
    public bool SetUnit(bool[] unitList)
    {
      // unitList needs at least 100 entries. Units 1–50 go in the first command and units 51–100
      // in the second; if the first command is not acknowledged, the second is never sent.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText6226Len10());
      for (int index = 1; index <= 50; ++index)
      {
        if (unitList[index - 1])
          stringBuilder.Append(index.ToString((string) ResourceStrings.DecodeText2424Len6()));
      }
      if (!this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString()))
        return false;
      stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText6004Len10());
      for (int index = 51; index <= 100; ++index)
      {
        if (unitList[index - 1])
          stringBuilder.Append(index.ToString((string) ResourceStrings.DecodeText2424Len6()));
      }
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>ユニット情報のクリア</summary>
    public bool ClearUnit() => this.SetUnit(new bool[100]);

    /// <summary>報知時間の読み出し</summary>
    public bool MonReportTime(out int minReportTime)
    {
      // The reply, with its header pattern removed, must parse as an int; a parse error is logged
      // and the method returns false.
      minReportTime = 0;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText5698Len16(), out receiveCommand);
      if (flag)
      {
        string input = receiveCommand;
        try
        {
          minReportTime = int.Parse(Regex.Replace(input, (string) ResourceStrings.DecodeText4572Len18(), ""));
        }
        catch (Exception)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
          return false;
        }
      }
      return flag;
    }

    /// <summary>報知時間の設定</summary>
    public bool SetReportTime(int minimumReportTime)
    {
      // Sends the value with no range check; DisableErrorReport passes 61 through this method.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText4868Len16());
      stringBuilder.Append(minimumReportTime.ToString((string) ResourceStrings.DecodeText2424Len4()));
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>報知時間設定を “異常報知を行わない＝61”に設定</summary>
    public bool DisableErrorReport() => this.SetReportTime(61);

    /// <summary>ユニット内での異常一覧要求</summary>
    public bool ReqErrorReport() => this.SendCommandWaitResponseWithoutOk((string) ResourceStrings.DecodeText4520Len18());

    /// <summary>ユニット内異常一覧要求結果の読み出し</summary>
    public bool MonErrorReport(out ErrorReportResult retReportResult, int timeout)
    {
      // Polling runs on its own thread so this call can stop waiting after timeout ms. The
      // waiter's own event, not the driver's waitEvent, signals that polling finished.
      MnetConverterDriver.ErrorReportWaiter waiter = new MnetConverterDriver.ErrorReportWaiter();
      waiter.Owner = this;
      waiter.reportResult = ErrorReportResult.MonitoringHasnotFinished;
      waiter.waitEvent = new ManualResetEvent(false);
      Thread thread = new Thread(new ThreadStart(waiter.PollErrorReport));
      try
      {
        thread.Start();
      }
      catch (OutOfMemoryException)
      {
        retReportResult = ErrorReportResult.Unknown;
        this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText4198Len92(), (object) MethodBase.GetCurrentMethod().Name));
        return false;
      }
      // If the wait times out, the poll is still running, so it is aborted and joined for up to 5
      // s.
      bool flag = waiter.waitEvent.WaitOne(timeout);
      if (thread.IsAlive)
      {
        thread.Abort();
        thread.Join(5000);
        // The abort can land inside SendAndWaitResponse between creating and clearing the driver's
        // waitEvent. Clearing it here stops later messages from being taken as the reply to the
        // abandoned request.
        lock (MnetConverterDriver.mnConverterClassLock)
          this.waitEvent = (ManualResetEvent) null;
      }
      // On timeout the result is MonitoringHasnotFinished even if the thread set another value
      // after the wait. The method returns true in every case except a failure to start the
      // thread.
      if (!flag)
        waiter.reportResult = ErrorReportResult.MonitoringHasnotFinished;
      retReportResult = waiter.reportResult;
      return true;
    }

    /// <summary>報知履歴の読み出し</summary>
    public bool MonErrorLog(out ErrorReportHistoryRecord[] reportHistory)
    {
      // Each record is 9 characters: 2 hex digits of packed serial, 3 decimal digits of address
      // and 4 characters of error code. A tail shorter than 9 is ignored.
      reportHistory = (ErrorReportHistoryRecord[]) null;
      string receiveCommand;
      bool flag = this.SendCommandWaitResponse((string) ResourceStrings.DecodeText2276Len18(), out receiveCommand);
      if (flag)
      {
        string str = receiveCommand;
        try
        {
          string input = Regex.Replace(str, (string) ResourceStrings.DecodeText1822Len20(), "");
          List<ErrorReportHistoryRecord> reportHistoryRecordList = new List<ErrorReportHistoryRecord>();
          while (input.Length >= 9)
          {
            ErrorReportHistoryRecord reportHistoryRecord = new ErrorReportHistoryRecord();
            reportHistoryRecord.SerialNo = int.Parse(input.Substring(0, 2), NumberStyles.AllowHexSpecifier);
            reportHistoryRecord.Address = int.Parse(input.Substring(2, 3));
            reportHistoryRecord.ErrorCode = input.Substring(5, 4);
            input = input.Remove(0, 9);
            // The top two bits of the serial byte become the result and the low six bits the
            // serial number. For example, "C5" is 197, which gives result (197 & 192) >> 6 = 3 and
            // serial 197 & 63 = 5.
            int num = (reportHistoryRecord.SerialNo & 192) >> 6;
            reportHistoryRecord.Result = (ErrorReportResult) num;
            reportHistoryRecord.SerialNo = reportHistoryRecord.SerialNo & 63;
            reportHistoryRecordList.Add(reportHistoryRecord);
          }
          reportHistory = reportHistoryRecordList.ToArray();
        }
        catch (Exception)
        {
          this.Logger.OutputLog(string.Format((string) ResourceStrings.DecodeText3232Len88(), (object) receiveCommand, (object) MethodBase.GetCurrentMethod().Name));
          return false;
        }
      }
      return flag;
    }

    /// <summary>報知履歴のクリア</summary>
    public bool ClearErrorLog()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText1394Len18());
      return this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
    }

    /// <summary>MNコンバータ リセット要求</summary>
    public bool ReqMncReset()
    {
      // Waits 30 s after the reset request whether or not it was acknowledged. It then reads the
      // mode twice, keeping only the second result in cnvMnMode and cnvMnModel, and picks the self
      // address again. The return value reflects only the reset request, and SetSelfAddress can
      // still throw in Mp mode.
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append((string) ResourceStrings.DecodeText6584Len12());
      bool flag = this.SendCommandWaitResponseWithoutOk(stringBuilder.ToString());
      Thread.Sleep(30000);
      MNModeType mnMode;
      MNModel mnModel;
      this.MonMode(out mnMode, out mnModel);
      this.MonMode(out this.cnvMnMode, out this.cnvMnModel);
      this.SetSelfAddress();
      return flag;
    }

    /// <summary>監視装置通信プロトコルの設定</summary>
    public bool SetSerialProtocol(
      SerialDataBaudRate baudRate,
      Parity parity,
      SerialDataLength dataBits,
      StopBits stopBits,
      int timeout)
    {
      // Packs the settings into one byte: parity in bits 7–6 (Odd 0x80, Even 0xC0), bit 5 for two
      // stop bits, bit 4 for 8 data bits and the baud code in the low nibble. For example, 9600
      // baud, Even parity, 8 bits and one stop bit give 192 | 16 | 8 = 216.
      byte num = 0;
      switch (parity)
      {
        case Parity.None:
          num |= (byte) 0;
          break;
        case Parity.Odd:
          num |= (byte) 128;
          break;
        case Parity.Even:
          num |= (byte) 192;
          break;
        default:
          return false;
      }
      switch (stopBits)
      {
        case StopBits.One:
          num |= (byte) 0;
          break;
        case StopBits.Two:
          num |= (byte) 32;
          break;
        default:
          return false;
      }
      switch (dataBits)
      {
        case SerialDataLength.Bits7:
          num |= (byte) 0;
          break;
        case SerialDataLength.Bits8:
          num |= (byte) 16;
          break;
        default:
          return false;
      }
      // A baud rate not listed here leaves the low nibble at 0, and the command is still sent.
      switch (baudRate)
      {
        case SerialDataBaudRate.Bps150:
          num |= (byte) 2;
          break;
        case SerialDataBaudRate.Bps300:
          num |= (byte) 3;
          break;
        case SerialDataBaudRate.Bps600:
          num |= (byte) 4;
          break;
        case SerialDataBaudRate.Bps1200:
          num |= (byte) 5;
          break;
        case SerialDataBaudRate.Bps2400:
          num |= (byte) 6;
          break;
        case SerialDataBaudRate.Bps4800:
          num |= (byte) 7;
          break;
        case SerialDataBaudRate.Bps9600:
          num |= (byte) 8;
          break;
        case SerialDataBaudRate.Bps14400:
          num |= (byte) 9;
          break;
        case SerialDataBaudRate.Bps19200:
          num |= (byte) 10;
          break;
        case SerialDataBaudRate.Bps38400:
          num |= (byte) 11;
          break;
        case SerialDataBaudRate.Bps57600:
          num |= (byte) 12;
          break;
      }
      // The timeout must lie in 0–99. It is checked after the byte is built and before anything is
      // sent.
      if (timeout < 0 || timeout >= 100)
        return false;
      string str = (string) ResourceStrings.DecodeText898Len6() + num.ToString((string) ResourceStrings.DecodeText2686Len4()) + timeout.ToString((string) ResourceStrings.DecodeText842Len4());
      return this.SendCommandWaitResponseWithoutOk(str);
    }

    /// <summary>異常一覧要求結果の受信待ち</summary>
    private sealed class ErrorReportWaiter
    {
      /// <summary>
      /// Owner supplies the send routine. reportResult starts as MonitoringHasnotFinished and is
      /// read by MonErrorReport after its wait.
      /// </summary>
      public MnetConverterDriver Owner;
      public ErrorReportResult reportResult;
      public ManualResetEvent waitEvent;

      /// <summary>
      /// Loops until a reply arrives and matches the result pattern; each failed round costs up to
      /// four 3 s waits plus a 5 s pause. A matching reply with an unknown result code still ends
      /// the loop and leaves reportResult unchanged.
      /// </summary>
      internal void PollErrorReport()
      {
        while (true)
        {
          string receiveCommand;
          if (this.Owner.SendCommandWaitResponse((string) ResourceStrings.DecodeText6842Len18(), out receiveCommand, 3000, 3) && Regex.IsMatch(receiveCommand, (string) ResourceStrings.DecodeText6402Len32()))
          {
            string result = Regex.Replace(receiveCommand, (string) ResourceStrings.DecodeText2850Len18(), "");
            if (result == (string) ResourceStrings.DecodeText2162Len6())
              this.reportResult = ErrorReportResult.NoResults;
            else if (result == (string) ResourceStrings.DecodeText5058Len6())
              this.reportResult = ErrorReportResult.Successful;
            else if (result == (string) ResourceStrings.DecodeText7530Len6())
              this.reportResult = ErrorReportResult.SomeUnitCommunicationFailed;
            else if (result == (string) ResourceStrings.DecodeText428Len6())
              this.reportResult = ErrorReportResult.AllUnitCommunicationFailed;
            break;
          }
          Thread.Sleep(5000);
        }
        // Reached only when the loop breaks; an abort from MonErrorReport skips it, so the event
        // is never set.
        this.waitEvent.Set();
      }
    }
  }
}
