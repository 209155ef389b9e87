/*
 * Simulates the M-NET monitor manager by answering requests from canned reply lists, and registers
 * monitor collection jobs with the data storage server. MonitorManagerSimulator turns a request
 * into a reply code and picks matching replies from ResponseCommands, which callers fill per
 * address or for every address. Transmit queues one reply per address for Receive to pop, while
 * Polling and MultiPolling hand the matches back at once. CommandSet and SessionInfo carry
 * requests and their replies through MultiPolling. DataStorageManager needs SetTxRxFrame before
 * SetMonitorSetting: it builds the sequence arrays and SQL text from those frames, sends them,
 * waits, then starts collection, and CollectMonitorData later zips the collected files.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using StorageServer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// Stands in for a live monitor manager: no device is contacted, and every reply comes from
    /// strings a caller put in ResponseCommands beforehand.
    /// </summary>
    public class MonitorManagerSimulator : MonitorManager
    {
        /// <summary>
        /// Canned reply strings keyed by M-NET address; a list stored under ALL_ADDRESS is used for
        /// every address and hides any per-address list.
        /// </summary>
        public Dictionary<Int32, List<String>> ResponseCommands { get; set; }
        public const int ALL_ADDRESS = -1;
        /// <summary>
        /// Per-address stacks of replies that Transmit pushes and Receive pops, so the newest reply
        /// comes out first.
        /// </summary>
        private Dictionary<Int32, Stack<String>> ReceiveBuff { get; set; }

        /// <summary>
        /// The base gets null connectors and the MnConverter device type; both dictionaries start
        /// empty, so every lookup fails until a caller fills ResponseCommands.
        /// </summary>
        public MonitorManagerSimulator()
            : base(null, null, MaintenanceTool.MtNetLibrary.OperateMode.ConnectDeviceType.MnConverter, null)
        {
            this.ResponseCommands = new Dictionary<int, List<string>>();
            this.ReceiveBuff = new Dictionary<int, Stack<string>>();
        }

        /// <summary>
        /// Returns false only when no reply list applies to the address; otherwise returns true
        /// with resCommands holding the filtered matches, possibly none. Transmit, Polling and
        /// MultiPolling all select their replies through this method.
        /// </summary>
        private Boolean GetSimulatorResponse(Int32 address, String rcvCommand, Boolean isMultiRes, out List<String> resCommands)
        {
            resCommands = new List<string>();
            List<String> tmpResCommands = new List<string>();

            // The ALL_ADDRESS list is checked first, so once it exists the address argument no
            // longer affects which list is searched.
            if (this.ResponseCommands.ContainsKey(ALL_ADDRESS))
            {
                tmpResCommands = this.ResponseCommands[ALL_ADDRESS];
            }
            else if (this.ResponseCommands.ContainsKey(address))
            {
                tmpResCommands = this.ResponseCommands[address];
            }
            else
            {
                return false;
            }

            // A request shorter than four characters has no HD and CM code to convert, so it
            // counts as a known address with no matching replies.
            if (string.IsNullOrEmpty(rcvCommand) || rcvCommand.Length < 4)
            {
                return true;
            }
            var reqMnetCommand = new MnetCommand(rcvCommand);

            // The reply code is the request's HD and CM read as one hex number plus 0x80; for
            // example HD "01" and CM "23" give 0x0123 + 0x80 = 0x01A3, so a request "0123AB"
            // becomes "01A3AB".
            int hdCmCodeInt = int.Parse(reqMnetCommand.HD + reqMnetCommand.CM, System.Globalization.NumberStyles.AllowHexSpecifier);
            hdCmCodeInt += 0x80;

            // HD and CM are two hex digits each; the reply code keeps all four (X2 dropped the
            // leading zero of every code below 0x1000, so no recorded reply matched).
            string resCommand = hdCmCodeInt.ToString("X4") + rcvCommand.Substring(4, rcvCommand.Length - 4);

            // The pattern captures whatever follows the DataIdentificationMonitorRes prefix in the
            // reply code, matched without regard to case.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(
                    resCommand, string.Format("{0}(?<dataIdentification>\\w*)", MnetRecieveCommands.DataIdentificationMonitorRes), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (isMultiRes && match.Success)
            {
                String ptResponse = string.Format("{0}{1}(.*)", MnetRecieveCommands.DataIdentificationMonitorRes, match.Groups["dataIdentification"].Value);
                // Multi-reply data identification requests collect every recorded reply with the
                // same prefix and identification, whatever follows it.
                resCommands = tmpResCommands.FindAll(a => System.Text.RegularExpressions.Regex.IsMatch(a, ptResponse));
            }
            else if (isMultiRes && resCommand.StartsWith(MnetRecieveCommands.OperationLumpMonitorRes))
            {
                // Multi-reply lump monitor requests collect every lump monitor reply, then every
                // reply in which the OperationDataMonitorRes pattern appears, since the regex is
                // not anchored.
                resCommands = tmpResCommands.FindAll(a => a.StartsWith(MnetRecieveCommands.OperationLumpMonitorRes));
                resCommands.AddRange(tmpResCommands.FindAll(a => System.Text.RegularExpressions.Regex.IsMatch(a, string.Format("(?<DataIdentificationMonitorRes>{0})(.*)", MnetRecieveCommands.OperationDataMonitorRes))));
            }
            else if (resCommand.StartsWith(MnetRecieveCommands.ErrorHistoryMon))
            {
                // Error history requests are narrowed by OP[1] of the request, placed right after
                // the ErrorHistoryMon prefix.
                resCommands = tmpResCommands.FindAll(a => System.Text.RegularExpressions.Regex.IsMatch(a, string.Format("{0}{1}(.*)", MnetRecieveCommands.ErrorHistoryMon, reqMnetCommand.OP[1])));
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(resCommand, @"(?<response>\d6(?!15)\w{2})"))
            {
                // Taken when the reply code contains a digit, then 6, then anything but 15 and two
                // word characters; recorded replies are kept when the same digit-6 shape is
                // directly followed by the request's OP[1].
                resCommands = tmpResCommands.FindAll(a => System.Text.RegularExpressions.Regex.IsMatch(a, string.Format(@"\d6(?!15){0}(.*)", reqMnetCommand.OP[1])));
            }
            else if (resCommand.StartsWith(MnetRecieveCommands.NewMemoryMon))
            {
                // New memory monitor replies are taken as a group, whatever follows the prefix.
                resCommands = tmpResCommands.FindAll(a => a.StartsWith(MnetRecieveCommands.NewMemoryMon));
            }
            else if (resCommand.StartsWith(MnetRecieveCommands.MemoryMon) && !resCommand.StartsWith(MnetRecieveCommands.NewMemoryMon))
            {
                // NewMemoryMon is excluded on both sides so that plain memory monitor requests
                // never pick up new memory replies.
                resCommands = tmpResCommands.FindAll(a => a.StartsWith(MnetRecieveCommands.MemoryMon) && !a.StartsWith(MnetRecieveCommands.NewMemoryMon));
            }
            else
            {
                // Fallback: a recorded reply must start with the whole reply code plus the rest of
                // the request, so "0123AB" matches "01A3AB..." only.
                resCommands = tmpResCommands.FindAll(a => a.StartsWith(resCommand));
            }

            return true;
        }

        /// <summary>
        /// The simulator always reports its own M-NET address as 0.
        /// </summary>
        public override int SelfMnetAddress
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// This override and the ones through Close do nothing or return a fixed value, so
        /// connectors, request IDs and timeouts have no effect on the simulated replies.
        /// </summary>
        public override void SetMnetConnector(IMnet mnetConn)
        {
        }

        public override String CreateRequestID()
        {
            return String.Empty;
        }

        public override void SetTimeoutTime(int address, int timeOut)
        {
        }

        public override void Start()
        {
        }

        public override void Close()
        {
        }

        public override int Transmit(string cmd, int address, bool isAckNoWait)
        {
            return this.Transmit(cmd, address, "", isAckNoWait, false);
        }
        public override int Transmit(string cmd, int address, bool isAckNoWait, bool isVirtualCommand)
        {
            return this.Transmit(cmd, address, "", isAckNoWait, isVirtualCommand);
        }
        /// <summary>
        /// Returns -1 when the address has no reply list, 0 when nothing matched, and 1 after
        /// queuing a reply; multi-reply matching is never used here.
        /// </summary>
        public override int Transmit(string cmd, int address, String requestID, bool isAckNoWait, bool isVirtualCommand)
        {
            List<String> rcvCommands;
            if (!this.GetSimulatorResponse(address, cmd, false, out rcvCommands))
            {
                return -1;
            }
            if (rcvCommands.Count <= 0)
            {
                return 0;
            }

            // The stack for an address is created on its first successful Transmit and then kept
            // for later calls.
            if (!this.ReceiveBuff.ContainsKey(address))
            {
                this.ReceiveBuff.Add(address, new Stack<String>());
            }
            // Only the first match is queued, even when several recorded replies fit the request.
            this.ReceiveBuff[address].Push(rcvCommands[0]);
            return 1;
        }

        public override int Receive(int address, out string rxCommand)
        {
            return this.Receive(address, "", out rxCommand);
        }
        /// <summary>
        /// Returns -1 when the address never got a reply or its stack is empty; otherwise pops the
        /// newest reply and returns how many remain, so 0 means the last one was just taken.
        /// </summary>
        public override int Receive(int address, string requestID, out string rxCommand)
        {
            rxCommand = "";
            if (!this.ReceiveBuff.ContainsKey(address))
            {
                return -1;
            }

            if (this.ReceiveBuff[address].Count <= 0)
            {
                return -1;
            }
            rxCommand = this.ReceiveBuff[address].Pop();
            return this.ReceiveBuff[address].Count;
        }

        public override String Polling(String cmd, Int32 address)
        {
            return this.Polling(cmd, address, "", false);
        }
        public override String Polling(String cmd, Int32 address, bool isVirtualCommand)
        {
            return this.Polling(cmd, address, "", isVirtualCommand);
        }
        public override String Polling(String cmd, Int32 address, String requestID)
        {
            return this.Polling(cmd, address, requestID, false);
        }
        public override String Polling(String cmd, Int32 address, String requestID, bool isVirtualCommand)
        {
            List<String> rcvCommands;
            // The result of the lookup is ignored: an unknown address and a request with no match
            // both give an empty list and so an empty string.
            this.GetSimulatorResponse(address, cmd, false, out rcvCommands);
            if (rcvCommands.Count <= 0)
            {
                return "";
            }

            return rcvCommands[0];
        }

        /// <summary>
        /// Fills each session's ResponseCommands with all its matches, using the session's own
        /// IsMultiResponse flag, and returns the same CommandSet it was given; ResponseStatus is
        /// left as it was.
        /// </summary>
        public override CommandSet MultiPolling(CommandSet cmds)
        {
            foreach (SessionInfo session in cmds.Commands)
            {
                List<String> rcvCommands;
                this.GetSimulatorResponse(session.SendAddress, session.RequestCommand, session.IsMultiResponse, out rcvCommands);
                session.ResponseCommands = rcvCommands;
            }
            return cmds;
        }

        public override void ClearRxBuffer(int address)
        {
            // An address that never had a reply queued has nothing to clear; for the others the
            // stack stays and is just emptied.
            if (!this.ReceiveBuff.ContainsKey(address))
            {
                return;
            }
            this.ReceiveBuff[address].Clear();
        }

        /// <summary>
        /// This override and the rest of the class do nothing or return true; AddResponse ignores
        /// its arguments, so replies reach the simulator only through ResponseCommands.
        /// </summary>
        public override void SetIsM3IC(Int32 mnetAddress, Boolean isM3IC)
        {
        }

        public override void AddResponse(Int32 mnetAddress, String rcvCommand, String[] resCommands)
        {
        }

        public override void StartMonitor(MonitorCommandSet[] monitorSource, Int32 monitorInterval, Boolean isAutoCycle, MonitorCycleCompletedHandler monitorCycleCompletedHandler, MonitorCycleStartedHandler monitorCycleStartedHandler, MainteToolNetLibrary mtNetPack)
        {
        }

        public override Boolean StartMonitor(MonitorCommandSet[] monitorSource, G50MonitorMailSettingModel g50MonMailSet, UnitAttribute[] unitAttributes)
        {
            return true;
        }

        public override void EndMonitor()
        {
        }

        public override void PauseMonitor(MonitorPausedHandler monitorPausedHandler)
        {
        }

        public override void ResumeMonitor()
        {
        }

        public override void NotifyDisplayCompleted()
        {
        }

        public override void SetMonitorInterval(int monitorInterval)
        {
        }

        public override Boolean StopOperationMonitor()
        {
            return true;
        }
    }

    /// <summary>コマンド送信(アドレス、1コマンド)とその応答コマンド群を格納</summary>
    public class CommandSet : IEnumerable<SessionInfo>
    {
        /// <summary>要求ID</summary>
        public String RequestID { get; set; }
        /// <summary>アドレス順に送信コマンドとその応答コマンド群が格納されたセッション情報</summary>
        public List<SessionInfo> Commands { get; set; }
        /// <summary>Commands.Countのゲッター</summary>
        public int Count { get { return this.Commands.Count; } }
        /// <summary>
        /// Read-only indexer over Commands; List throws ArgumentOutOfRangeException for an index
        /// outside 0 to Count-1.
        /// </summary>
        public SessionInfo this[int index] { get { return this.Commands[index]; } }

        public CommandSet()
        {
            this.RequestID = "";
            this.Commands = new List<SessionInfo>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so RequestID is empty and Commands exists before
        /// the session is added.
        /// </summary>
        public CommandSet(SessionInfo session)
            : this()
        {
            this.Commands.Add(session);
        }

        /// <summary>
        /// The sessions are appended in array order, which is the order MultiPolling later visits
        /// them.
        /// </summary>
        public CommandSet(SessionInfo[] sessions)
            : this()
        {
            this.Commands.AddRange(sessions);
        }

        public void Add(SessionInfo value)
        {
            this.Commands.Add(value);
        }

        public void AddRange(IEnumerable<SessionInfo> value)
        {
            this.Commands.AddRange(value);
        }

        // The unit monitors build their command sets with collection initializers.
        public IEnumerator<SessionInfo> GetEnumerator()
        {
            // Enumerates Commands directly, so adding to Commands while a foreach is running makes
            // List throw.
            return this.Commands.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>コマンド送受信情報</summary>
    public class SessionInfo
    {
        /// <summary>送信アドレス</summary>
        public int SendAddress { get; set; }
        /// <summary>送信コマンド</summary>
        public string RequestCommand { get; set; }
        /// <summary>応答コマンド</summary>
        public List<string> ResponseCommands { get; set; }
        /// <summary>応答結果 0:正常 0以外:異常(タイムアウト値)</summary>
        public int ResponseStatus { get; set; }
        /// <summary>複数コマンドを受信するか否か</summary>
        public bool IsMultiResponse { get; set; }
        /// <summary>仮想コマンドか否か(サーバーが持つキャッシュから情報を取るならtrue)</summary>
        public bool IsVirtualCommand { get; set; }

        /// <summary>ダミーコマンドか否か</summary>
        public bool IsDummyCommand { get; set; }

        /// <summary>
        /// Only the constructors set Option; it stays null unless one of the overloads taking a
        /// CommOption was used.
        /// </summary>
        public CommOption Option { get; private set; }

        /// <summary>
        /// An empty session: address 0, empty request, single reply, not virtual.
        /// </summary>
        public SessionInfo() : this(0, "", false, false) { }
        // The command generators build single-reply requests with address and command only.
        public SessionInfo(int address, string requestCommand)
            : this(address, requestCommand, false)
        {
        }
        public SessionInfo(int address, string requestCommand, bool isMultiResponse)
            : this(address, requestCommand, isMultiResponse, false)
        {
        }
        public SessionInfo(int address, string requestCommand, bool isMultiResponse, bool isVirtualCommand)
            : this(address, requestCommand, isMultiResponse, isVirtualCommand, null)
        {

        }
        public SessionInfo(int address, string requestCommand, bool isMultiResponse, CommOption option)
            : this(address, requestCommand, isMultiResponse, false, option)
        {
        }

        /// <summary>
        /// Every other constructor ends here; ResponseCommands always starts as an empty list,
        /// ResponseStatus as 0 and IsDummyCommand as false.
        /// </summary>
        public SessionInfo(int address, string requestCommand, bool isMultiResponse, bool isVirtualCommand, CommOption option)
        {
            this.SendAddress = address;
            this.RequestCommand = requestCommand;
            this.ResponseCommands = new List<string>();
            this.ResponseStatus = 0;
            this.IsMultiResponse = isMultiResponse;
            this.IsVirtualCommand = isVirtualCommand;
            this.IsDummyCommand = false;

            this.Option = option;
        }

        /// <summary>
        /// True only when ResponseCommands is set and holds at least one entry, so a null list
        /// counts as no reply.
        /// </summary>
        public bool HasResponse()
        {
            if (this.ResponseCommands == null)
            {
                return false;
            }
            if (this.ResponseCommands.Count <= 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Adds nothing to the kernel CommOption; it gives SessionInfo an option type in this
    /// namespace.
    /// </summary>
    public class CommOption : CommunicationEngine.Kernel.Mnet.CommOption
    {
        public CommOption() { }
    }

    /// <summary>
    /// Registers monitor sequences and their table rows with the storage server and fetches the
    /// collected files afterwards. SetTxRxFrame must be called before SetMonitorSetting, which
    /// reads the stored frames.
    /// </summary>
    public class DataStorageManager
    {
        private bool _isConnect;
        /// <summary>
        /// Set to true only when both registration and collection start report Ok; Initialize
        /// resets it to false.
        /// </summary>
        private bool _isCompleteMonitorSetting;
        /// <summary>
        /// The frames given to SetTxRxFrame; the multi-data SQL reads them by a unit's position in
        /// monUnitAddrList, so they must follow that list's order.
        /// </summary>
        private MonTxFrame[] _monTxFrame;
        private MonRxFrame[] _monRxFrame;
        private string _zipFileName;

        public bool IsConnect
        {
            get { return _isConnect; }
            set { _isConnect = value; }
        }

        public bool IsCompleteMonitorSetting { get { return _isCompleteMonitorSetting; } }

        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// Units whose MonCommGene is at least this value get an "[IC.n]" prefix on their UNIT_INFO
        /// comment.
        /// </summary>
        public const int GENERATION_IC41 = 3;

        /// <summary>
        /// Sizes the address-to-sequence array, so unit and frame addresses must lie between 0 and
        /// MAXUNITADR - 1, which is 254 with this value.
        /// </summary>
        public int MAXUNITADR = 255;

        public DataStorageManager(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 監視登録情報をデータ収集ツールに登録する
        /// </summary>
        public DataStorageState SetMonitorSetting(Int32 monitorCycle, Int32[] monUnitAddrList, MonitorDispTbl[][] monDispTable)
        {
            // One request ID ties the sequence registration to the later collection start.
            var requestID = this._mtNetPack.MonManager.CreateRequestID();
            if (!this.SetMonitorSettingPreprocess(requestID, monitorCycle, monUnitAddrList, monDispTable))
            {
                return DataStorageState.Error;
            }

            // Waits 1.5 seconds after registration before collection is started under the same
            // request ID.
            System.Threading.Thread.Sleep(1500);
            var state = this.SetMonitorSettingPreprocess(requestID);
            if (state != DataStorageState.Ok)
            {
                return state;
            }

            // The flag is set only on an Ok result; any other state is returned without changing
            // it.
            this._isCompleteMonitorSetting = true;
            return state;
        }

        /// <summary>
        /// 監視し終わったデータを収集サーバから取得するメソッド
        /// </summary>
        /// <param name="dataStorageState"></param>
        /// <returns></returns>
        public string[] CollectMonitorData(ref DataStorageState dataStorageState)
        {
            StorageInitialize storageInitialize = new StorageInitialize();
            // Storage is initialized in local mode first, and the state it returns decides whether
            // collected data is read online, locally, or not at all.
            dataStorageState = (DataStorageState)storageInitialize.ExecInitialize(false);
            string[] ret = { "" };

            bool isOnline;
            switch (dataStorageState)
            {
                // データ収集サーバへ接続で監視データへアクセスする
                case DataStorageState.Ok:
                // Ok and Stop both read data through the collection server.
                case DataStorageState.Stop:
                    isOnline = true;
                    break;
                // ローカル環境で監視データへアクセスする
                case DataStorageState.Test:
                    isOnline = false;
                    break;
                // Every other state ends the call with the one-element array holding an empty
                // string, which is also the failure result below.
                default:
                    return ret;
            }

            // ExecCollection returns an untyped list of file paths, turned into a string array
            // here.
            string[] collectionDatas = (string[])new DataCollection().ExecCollection(isOnline).ToArray(typeof(string));
            string[] zipPath = new string[collectionDatas.Length];
            // 収集したデータがない場合はエラー
            if (collectionDatas.Length == 0)
            {
                return ret;
            }

            for (Int32 i = 0; i < collectionDatas.Length; i++)
            {
                // Each archive goes where the collected file was, with the online path text
                // swapped for the local path text.
                zipPath[i] = collectionDatas[i].Replace("<DataCollectionOnlinePath>", "<DataCollectionLocalPath>");

                // A missing file ends the call with the failure result; files handled before it
                // have already been zipped and deleted.
                if (File.Exists(collectionDatas[i]))
                {
                    // rootフォルダ名取得
                    String rootPath = BralefenFile.CreateTempPath();

                    // 一時フォルダ作ってZIPファイル設定
                    String copyPath = rootPath + "\\" + Path.GetFileName(collectionDatas[i]);
                    // The collected file is copied into the folder from
                    // BralefenFile.CreateTempPath, and that whole folder is what gets zipped.
                    File.Copy(collectionDatas[i], copyPath);

                    //ディレクトリを圧縮したいディレクトリに
                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                    {
                        // Entry names are written as Shift-JIS, the archive uses maximum
                        // compression, entries that fail are skipped, and the archive is
                        // password-protected.
                        zip.ProvisionalAlternateEncoding = System.Text.Encoding.GetEncoding("shift_jis");
                        //圧縮率を高くする
                        zip.CompressionLevel = Ionic.Zlib.CompressionLevel.Level9;
                        //エラーのときは無視して続行する
                        zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip;
                        //パスワードの設定
                        zip.Password = "<zip-password>";

                        //指定フォルダにあるファイルを圧縮
                        zip.AddDirectory(rootPath);

                        //アーカイブファイルの保存先指定
                        zip.Save(zipPath[i]);
                    }

                    // フォルダ削除
                    Directory.Delete(rootPath, true);
                    // Once the archive is saved, the temporary folder and the collected source
                    // file are both deleted.
                    File.Delete(collectionDatas[i]);
                }
                // ファイルが見つからなかったら失敗とする
                else
                {
                    return ret;
                }
            }
            // On success the array holds one archive path per collected file, in collection order.
            return zipPath;
        }

        /// <summary>
        /// Txフレーム情報とRxフレーム情報をクラスに格納
        /// </summary>
        /// <param name="monTxFrame"></param>
        /// <param name="monRxFrame"></param>
        public void SetTxRxFrame(MonTxFrame[] monTxFrame, MonRxFrame[] monRxFrame)
        {
            // The arrays are kept as given, not copied, so later changes by the caller are seen by
            // SetMonitorSetting.
            this._monTxFrame = monTxFrame;
            this._monRxFrame = monRxFrame;
        }

        /// <summary>
        /// データ収集サーバを初期化する
        /// </summary>
        /// <param name="isOnline"></param>
        /// <returns></returns>
        public DataStorageState Initialize(bool isOnline)
        {
            // Reinitializing storage clears the completed flag before the new state is returned.
            this._isCompleteMonitorSetting = false;
            return (DataStorageState)(new StorageInitialize().ExecInitialize(isOnline));
        }

        /// <summary>
        /// 監視情報を登録する準備のメソッドを呼び出す
        /// </summary>
        private Boolean SetMonitorSettingPreprocess(String requestID, Int32 monitorCycle, Int32[] monUnitAddrList, MonitorDispTbl[][] monDispTable)
        {
            // Monitor file names map to sequence numbers from 1 upward; units that share a file
            // name share a sequence.
            var monCommAddress = new Dictionary<String, Int32>();
            // Indexed by unit address; 0 marks an address with no sequence, so sequence numbers
            // start at 1.
            var setSeqAddressIndex = new Int32[MAXUNITADR];

            // シーケンスで取得する個別監視(ー＞マスタファイル名をキーに一意のシーケンス)のアドレスリスト作成
            foreach (var unitAddress in monUnitAddrList)
            {
                // A unit with no monitor file name, or an empty master name, stays at 0 and is
                // left out of every sequence.
                var tmpMonFileName = this._mtNetPack.MonDataFile.GetMonFileName(this._mtNetPack.UnitAttributeInfo[unitAddress]);

                //マスタファイル名
                if ((tmpMonFileName != null) && (tmpMonFileName.master != ""))
                {
                    string monFileName = tmpMonFileName.master;
                    if (monFileName == this._mtNetPack.MonDataFile.SPECIAL_MON_FILE_NAME)
                    {
                        // MonitorCommandGenerator declares the unit-keyed monitor file name as cof.
                        monFileName = MonitorCommandGenerator.cof(this._mtNetPack.UnitAttributeInfo[unitAddress]);
                    }

                    if (!monCommAddress.ContainsKey(monFileName))
                    {
                        // Numbers follow first appearance: file names A, B, A for three units give
                        // sequences 1, 2, 1.
                        monCommAddress[monFileName] = monCommAddress.Count + 1;
                    }
                    var monCommIndex = monCommAddress[monFileName];
                    setSeqAddressIndex[unitAddress] = monCommIndex;
                }
            }

            // The command array needs as many columns as the longest frame's command list, plus
            // one for the sequence number.
            int maxMonCmdCount = 0;
            //シーケンス用のコマンド配列作成
            foreach (var monTx in this._monTxFrame)
            {
                if (monTx.Command.Length > maxMonCmdCount)
                {
                    maxMonCmdCount = monTx.Command.Length;
                }
            }

            // One row per sequence: the structure row holds the sequence number and its command
            // count, and the command row holds the number as text in column 0 and the commands
            // from column 1 on.
            var setSeqStructure = new Int32[monCommAddress.Count, 2];
            var setSeqCommand = new String[monCommAddress.Count, maxMonCmdCount + 1];

            foreach (var monTx in this._monTxFrame)
            {
                var tmpIndex = setSeqAddressIndex[monTx.Address];
                // A frame whose address has no sequence gives -1 here and is skipped.
                var setSeqCommandIndex = tmpIndex - 1;

                if (setSeqCommandIndex >= 0)
                {
                    // Only the first frame seen for a sequence fills its row; frames of later
                    // units in the same sequence are ignored.
                    if (setSeqStructure[setSeqCommandIndex, 0] == 0)
                    {
                        setSeqStructure[setSeqCommandIndex, 0] = tmpIndex;
                        setSeqStructure[setSeqCommandIndex, 1] = monTx.Command.Length;
                        setSeqCommand[setSeqCommandIndex, 0] = tmpIndex.ToString();
                        for (var index = 0; index < monTx.Command.Length; index++)
                        {
                            setSeqCommand[setSeqCommandIndex, index + 1] = monTx.Command[index];
                        }
                    }
                }
            }

            //マルチデータ収集をしているか否か
            bool isMultiDataCollect = false;
            // Multi-data rows are built when any unit in UnitAttributeInfo can use lump
            // monitoring, not only the monitored ones.
            foreach (var unitAttributeInfo in this._mtNetPack.UnitAttributeInfo)
            {
                if (unitAttributeInfo.CanUseLumpMonitor)
                {
                    isMultiDataCollect = true;
                    break;
                }
            }

            // One timestamp in the current culture's format is shared by all three SQL strings, so
            // their rows carry the same collection time.
            var cmpDateTime = DateTime.Now.ToString();

            var setUnitInfoSql = this.GetSetUnitInfoSql(requestID, cmpDateTime, monUnitAddrList);
            var setMultiDataSql = this.GetSetMultiDataSql(isMultiDataCollect, cmpDateTime, monUnitAddrList);
            var setMultiRegisterSql = this.GetSetMultiRegisterSql(isMultiDataCollect, cmpDateTime, monUnitAddrList, monDispTable);
            var lastMonResponseWaitingTm = GetLastMonResponseWaitingTm();

            // The arrays go by reference to ExecSequence together with the cycle, the fixed 300 ms
            // response wait and the three SQL strings.
            var state = new SetSequence().ExecSequence(requestID, ref setSeqAddressIndex, ref setSeqStructure, ref setSeqCommand,
                                                     monitorCycle, lastMonResponseWaitingTm, setUnitInfoSql, setMultiDataSql, setMultiRegisterSql);
            return state;
        }

        /// <summary>
        /// UNIT_INFO(UnitInformationTbl)テーブルにどのユニットをどのシーケンスで取得しているかをセットするsql文を戻す
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="registerData"></param>
        /// <param name="monUnitAddrList"></param>
        /// <returns></returns>
        private String GetSetUnitInfoSql(String requestID, String registerData, Int32[] monUnitAddrList)
        {
            // The column template is written once, then each monitored unit appends one row of
            // values closed by ");".
            StringBuilder sql = new StringBuilder("INSERT INTO UNIT_INFO VALUES(");
            //■固定
            sql.Append("\'{0}\',");    //要求ID
            sql.Append("{1},");        //シーケンスID
            sql.Append("{2},");        //ユニットアドレス
            sql.Append("{3},");        //機種属性コード
            sql.Append("{4},");        //機種機器系統コード
            sql.Append("N\'{5}\',");   //機種形式コード
            sql.Append("{6},");        //機器容量コード
            sql.Append("{7},");        //機器配置番号
            sql.Append("{8},");        //MNET仕様
            sql.Append("{9},");        //ROM VER 本番
            sql.Append("{10},");       //ROM VER 追番
            sql.Append("{11},");       //ROM VER 追番番号
            sql.Append("{12},");       //ユニット形式種別コード
            sql.Append("{13},");       //グループ番号
            sql.Append("{14},");       //分岐番号
            sql.Append("{15},");       //ユニット結線情報
            sql.Append("{16},");       //コメント
            sql.Append("N\'{17}\',");  //データ収集日時
            sql.Append("N\'{18}\',");  //機種形式名称
            sql.Append("{19},");       //一括返信監視可否
            sql.Append("{20},");
            sql.Append("{21},");
            sql.Append("{22},");
            sql.Append("{23});");

            for (Int32 i = 0; i < monUnitAddrList.Length; i++)
            {
                Int32 unitAddress = monUnitAddrList[i];

                var unitInfo = this._mtNetPack.UnitAttributeInfo[unitAddress].ToDB(requestID);

                String comment = "";
                // For example, MonCommGene 4 and comment "abc" give "[IC.4]abc"; below 3 the
                // comment is used as it is.
                if (unitInfo.MonCommGene >= DataStorageManager.GENERATION_IC41)
                {
                    comment = "[IC." + unitInfo.MonCommGene + "]";
                }
                comment += unitInfo.Comment;

                sql.Append(unitInfo.RequestID).Append(",");
                // The second column gets the unit's position in monUnitAddrList, not its sequence
                // number.
                sql.Append(i).Append(",");
                sql.Append(unitAddress).Append(",");
                sql.Append(unitInfo.UnitAttrCode).Append(",");
                sql.Append(unitInfo.UnitKisyuCode).Append(",");
                sql.Append(unitInfo.UnitTypeCode).Append(",");
                sql.Append(unitInfo.UnitCapa).Append(",");
                sql.Append(unitInfo.LocationCode).Append(",");
                sql.Append(unitInfo.MNETver).Append(",");
                sql.Append(unitInfo.RomVerMain).Append(",");
                sql.Append(unitInfo.RomVerSub).Append(",");
                sql.Append(unitInfo.UnitRomSubNo).Append(",");
                sql.Append(unitInfo.UnitType).Append(",");
                sql.Append(unitInfo.GroupNo).Append(",");
                sql.Append(unitInfo.BunkiNo).Append(",");
                sql.Append(unitInfo.ConnectInfo).Append(",");
                sql.Append(comment).Append(",");
                sql.Append(registerData).Append(",");
                sql.Append(unitInfo.UnitTypeName).Append(",");
                sql.Append(unitInfo.LumpMonitorEnabled).Append(",");
                // The last four columns always get the fixed value -11111111.
                sql.Append("-11111111").Append(",");
                sql.Append("-11111111").Append(",");
                sql.Append("-11111111").Append(",");
                sql.Append("-11111111");

                sql.Append(");");
            }
            return sql.ToString();
        }

        /// <summary>
        /// MULTIDATA(MultiDataTbl)テーブルに一括返信監視の送受信コマンドをセットするsql文を戻す
        /// </summary>
        /// <param name="isMultiDataCollect"></param>
        /// <param name="registerData"></param>
        /// <param name="monUnitAddrList"></param>
        /// <returns></returns>
        private String GetSetMultiDataSql(Boolean isMultiDataCollect, String registerData, Int32[] monUnitAddrList)
        {
            // When no unit can use lump monitoring, only the INSERT prefix is returned.
            StringBuilder sql = new StringBuilder("INSERT INTO MULTIDATA VALUES(");

            if (isMultiDataCollect)
            {
                //■固定
                sql.Append("{0},");        //機種コード
                sql.Append("{1},");        //ROM VER 本番
                sql.Append("{2},");        //ROM VER 追番
                sql.Append("{3},");        //コマンド番号
                sql.Append("{4},");        //一括返信送信コマンド
                sql.Append("{5},");        //一括返信受信コマンド
                sql.Append("N\'{6}\');");  //データ収集日時

                for (Int32 k = 0; k < monUnitAddrList.Length; k++)
                {
                    var tmpUnitAttributes = this._mtNetPack.UnitAttributeInfo[monUnitAddrList[k]];

                    if (tmpUnitAttributes.CanUseLumpMonitor)
                    {
                        // The model code joins AttributeCode, KisyuCode and TypeCode as two hex
                        // digits each, with FactoryPlaceCode and MSpec between them as they are;
                        // AttributeCode 1 and KisyuCode 42 start it with "012A".
                        var sqlTmp = new StringBuilder(tmpUnitAttributes.AttributeCode.ToString("X2"))
                            .Append(tmpUnitAttributes.KisyuCode.ToString("X2"))
                            .Append(tmpUnitAttributes.FactoryPlaceCode)
                            .Append(tmpUnitAttributes.MSpec)
                            .Append(tmpUnitAttributes.TypeCode.ToString("X2"));

                        // One row per lump monitor command of the frame at the same position k as
                        // the unit, numbered from 1.
                        for (Int32 l = 0; l < this._monTxFrame[k].Command.Length; l++)
                        {
                            sql.Append(sqlTmp).Append(",");
                            sql.Append(tmpUnitAttributes.SoftwareVersion).Append(",");
                            sql.Append(tmpUnitAttributes.SubSoftwareVersion).Append(",");
                            sql.Append(l + 1).Append(",");
                            sql.Append(this._monTxFrame[k].Command[l]).Append(","); //一括返信送信コマンド
                            // The reply header with the same index as the command is stored
                            // alongside it, so a Rx frame needs at least as many headers as its Tx
                            // frame has commands.
                            sql.Append(this._monRxFrame[k].Header[l]).Append(","); //一括返信受信コマンド
                            sql.Append(registerData);
                            sql.Append(");");
                        }
                    }
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// 一括返信複数監視用のsql文を戻す
        /// </summary>
        /// <param name="isMultiDataCollect"></param>
        /// <param name="registerData"></param>
        /// <param name="monUnitAddrList"></param>
        /// <returns></returns>
        private String GetSetMultiRegisterSql(Boolean isMultiDataCollect, String registerData, Int32[] monUnitAddrList, MonitorDispTbl[][] monDispTable)
        {
            // Same model code and unit filter as the multi-data SQL, but one row per display table
            // entry of monDispTable[k].
            StringBuilder sql = new StringBuilder("INSERT INTO MULTIREGISTER VALUES(");
            if (isMultiDataCollect)
            {
                //■固定
                sql.Append("{0},");        //機種コード
                sql.Append("{1},");        //ROM VER 本番
                sql.Append("{2},");        //ROM VER 追番
                sql.Append("{3},");        //参照先変換テーブルファイル番号
                sql.Append("{4},");        //項目番号
                sql.Append("N'{5}',");     //簡易表示タイトル
                sql.Append("N'{6}',");     //項目名称
                sql.Append("{7},");        //返信コマンド有効開始位置１
                sql.Append("{8},");        //返信コマンド有効開始位置２
                sql.Append("{9},");        //データ長
                sql.Append("{10},");       //変換パターン
                sql.Append("{11},");       //表示テーブルNo
                sql.Append("{12},");       //簡易表示X座標
                sql.Append("{13},");       //簡易表示Y座標
                sql.Append("{14},");       //ROW
                sql.Append("{15},");       //COL
                sql.Append("'{16}',");     //参照先変換テーブルファイルパス
                sql.Append("N\'{17}\',");  //データ収集日時
                sql.Append("{18});");      //監視表GridNo

                for (Int32 k = 0; k < monUnitAddrList.Length; k++)
                {
                    var tmpUnitAttributes = this._mtNetPack.UnitAttributeInfo[monUnitAddrList[k]];

                    if (tmpUnitAttributes.CanUseLumpMonitor)
                    {
                        var sqlTmp = new StringBuilder(tmpUnitAttributes.AttributeCode.ToString("X2"))
                            .Append(tmpUnitAttributes.KisyuCode.ToString("X2"))
                            .Append(tmpUnitAttributes.FactoryPlaceCode)
                            .Append(tmpUnitAttributes.MSpec)
                            .Append(tmpUnitAttributes.TypeCode.ToString("X2"));

                        for (Int32 l = 0; l < monDispTable[k].Length; l++)
                        {
                            var dispTbl = monDispTable[k][l];
                            sql.Append(sqlTmp).Append(",");
                            sql.Append(tmpUnitAttributes.SoftwareVersion).Append(",");
                            sql.Append(tmpUnitAttributes.SubSoftwareVersion).Append(",");
                            sql.Append(dispTbl.ConvTableFileNo).Append(",");     //参照先変換テーブルファイル番号
                            sql.Append(dispTbl.ItemNo).Append(",");
                            sql.Append(dispTbl.ClassicDspTitle).Append(",");
                            sql.Append(dispTbl.ItemName).Append(","); //項目名称
                            sql.Append(dispTbl.RxPos1).Append(",");
                            sql.Append(dispTbl.RxPos2).Append(",");
                            sql.Append(dispTbl.DatLen).Append(",");
                            sql.Append(dispTbl.TrsPtn).Append(",");
                            sql.Append(dispTbl.DspTblNo).Append(",");
                            sql.Append(dispTbl.ClassicDspX).Append(",");
                            sql.Append(dispTbl.ClassicDspY).Append(",");
                            sql.Append(dispTbl.Row).Append(",");
                            sql.Append(dispTbl.Col).Append(",");
                            // The conversion table path column is always written as NULL.
                            sql.Append("NULL").Append(","); //参照先変換テーブルファイルパス
                            sql.Append(registerData).Append(",");
                            sql.Append(dispTbl.GridNo);
                            sql.Append(");");
                        }
                    }
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// 監視し終えたデータを取得するメソッドを呼び出す
        /// </summary>
        /// <returns></returns>
        private DataStorageState SetMonitorSettingPreprocess(String requestID)
        {
            // Starts collection for a request ID that SetMonitorSetting has already registered.
            var state = (DataStorageState)new StartDataCollection().ExecMonitorInput(requestID);
            return state;
        }

        /// <summary>
        ///  監視コマンド送信タイムアウト値のうち最も大きな値を返します
        /// </summary>
        /// <returns></returns>
        private Int32 GetLastMonResponseWaitingTm()
        {
            //監視用の応答受信待ち時間(ms)
            return 300;
        }
    }

    /// <summary>
    /// One unit's monitor send commands; Address decides its sequence, and Command supplies the
    /// sequence's commands and the multi-data rows.
    /// </summary>
    public class MonTxFrame
    {
        private int _address;
        private String[] _command;
        private Int32 _progressCount;

        public Int32 Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public String[] Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public Int32 ProgressCount
        {
            get { return _progressCount; }
            set { _progressCount = value; }
        }

        public MonTxFrame()
        {
        }
    }

    /// <summary>
    /// Reply side of a monitor frame; Header entries are paired by index with the Tx frame's
    /// commands in the multi-data rows.
    /// </summary>
    public class MonRxFrame
    {
        private Int32 _address;
        private String[] _header;
        private String[] _command;

        public Int32 Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public String[] Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public String[] Command
        {
            get { return _command; }
            set { _command = value; }
        }
        public MonRxFrame()
        {
        }
    }

    /// <summary>
    /// Request, Responses and Comment start empty rather than null, so handlers can read them
    /// without null checks.
    /// </summary>
    public class MonitorManagerEventArg : EventArgs
    {
        public Int32 Address { get; set; }
        public String Request { get; set; } = "";
        public List<String> Responses { get; set; } = new List<String>();
        public String Comment { get; set; } = "";
    }
}
