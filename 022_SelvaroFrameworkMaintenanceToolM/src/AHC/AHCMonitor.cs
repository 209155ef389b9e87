/*
 * Reads and writes the settings of an AHC unit at a given network address, and holds the model
 * classes that carry those settings to and from callers. Each operation builds a request with
 * MnetCommandsGenerator and sends it through MTNetPack.MonManager, using Polling or, for the
 * connection list and DI/EI reads, MultiPolling. A null or empty reply from Polling, or a response
 * set with no commands from MultiPolling, counts as failure; otherwise the reply goes to
 * MnetCommandsAnalyzer. The I/O port setting is read and written in five groups (flag setting,
 * DI/EI, AI, DO/EO, AO), and on writes the IsChanged flags decide which groups are sent. Remote
 * I/O detail reads must follow the function number read, which stores the remote I/O mode in the
 * IsFlexible property that those reads then use.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// AHC監視を行うクラス
    /// </summary>
    public class AHCMonitor
    {
        /// <summary>アドレスの開始。</summary>
        public const int RC_ADDRESS_FROM = 101;
        /// <summary>アドレスの終わり(RC)。</summary>
        public const int RC_ADDRESS_TO = 200;
        /// <summary>アドレスの開始(その他)。</summary>
        public const int OTHER_ADDRESS_FROM = 101;
        /// <summary>アドレスの終わり。</summary>
        public const int OTHER_ADDRESS_TO = 250;

        /// <summary>未使用の機能コード。</summary>
        private const int DefaultAHCCode = 253;
        /// <summary>存在しない機能コード。</summary>
        private const int NotExistsAHCCode = 254;
        /// <summary>属性なしの属性コード。</summary>
        private const int NoAttributeCode = 999;

        #region enum
        /// <summary>エラーチェック状態</summary>
        public enum CheckStatus
        {
            /// <summary>使用可</summary>
            Available,
            /// <summary>使用不可</summary>
            NotAvailable,
            /// <summary>存在しない</summary>
            NotExists
        }
        /// <summary>AHC設定</summary>
        [EnumKeyValueCrossRefer(typeof(TabPages))]
        public enum TabPages
        {
            /// <summary>コネクション設定</summary>
            [EnumString("Connection Setting")]
            ConnectionSetting,
            /// <summary>I/O信号設定</summary>
            [EnumString("I/O Port Setting")]
            IOSetting,
            /// <summary>リモートI/O信号設定</summary>
            [EnumString("Remote I/O Setting")]
            IODataSetting
        }
        /// <summary>拡張モジュール使用方法</summary>
        [EnumKeyValueCrossRefer(typeof(UseExpandModule))]
        public enum UseExpandModule
        {
            /// <summary>なし</summary>
            [EnumString("None")]
            None = 0,
            /// <summary>EI</summary>
            [EnumString("EI")]
            EI = 1,
            /// <summary>EO</summary>
            [EnumString("EO")]
            EO = 2,
            /// <summary>AO</summary>
            [EnumString("AO")]
            AO = 3
        }
        /// <summary>使用/未使用</summary>
        public enum AHCIOUse
        {
            /// <summary>未使用</summary>
            [EnumString("Not Use")]
            NotUse = 0,
            /// <summary>使用</summary>
            Use = 1
        }
        /// <summary>AHC機種</summary>
        public enum AHCKisyu
        {
            /// <summary>AL2-24MR-DA</summary>
            [EnumString("AL2_24MR_DA")]
            AL2_24MR_DA = 1,
            /// <summary>AL2-14MR-DA</summary>
            [EnumString("AL2_14MR_DA")]
            AL2_14MR_DA = 2,

            /// <summary>未知</summary>
            [EnumString("Unknown")]
            Unknown = 255
        }
        #endregion

        #region プロパティ

        /// <summary>共通モジュールプロパティ</summary>
        protected MainteToolNetLibrary MTNetPack
        {
            // Supplies the polling manager used by every request in this class and the per-address
            // unit attribute table used by the connection setting writes. The constructor sets it
            // from its argument.
            get;
            set;
        }

        #region AHC I/O Port setting

        /// <summary>リモートI/O</summary>
        private bool IsFlexible { get; set; }

        #endregion

        #endregion

        #region コンストラクタ
        /// <summary>
        /// AHCMonitorのインスタンスを初期化します。
        /// </summary>
        /// <param name="mtNetPack">共通モジュールプロパティ</param>
        public AHCMonitor(MainteToolNetLibrary mtNetPack)
        {
            // The argument is not checked here. Every monitoring and setting method dereferences
            // MTNetPack, so a null argument only surfaces as an exception at the first call.
            MTNetPack = mtNetPack;
        }
        #endregion

        #region 監視

        #region　コネクション設定の監視

        /// <summary>
        /// コネクション設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="connectionSettingList">コネクション設定のリスト</param>
        public void MonitorConnectionSetting(int address, out List<ConnectionSettingModel> connectionSettingList)
        {
            // The list is created before polling, so callers always receive a non-null list. It
            // stays empty when the response set for the request holds no response commands.
            connectionSettingList = new List<ConnectionSettingModel>();

            var commands = new CommandSet();
            // A single request goes through MultiPolling rather than Polling, so the reply comes
            // back as a response set. Its first entry is checked for any response commands before
            // anything is parsed.
            commands.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, 16, MnetCommandsGenerator.RcvMax._18));
            var responseCommandsArray = MTNetPack.MonManager.MultiPolling(commands);
            if (responseCommandsArray[0].ResponseCommands.Count > 0)
            {
                // コネクション設定の監視応答取得
                MnetCommandsAnalyzer.ConnectInfoMonRes(responseCommandsArray[0], out var connectInfo);
                // Each unit the analyzer reports becomes one model with IsChanged false, marking
                // it as matching what the unit holds. The unit address is stored as text, which
                // IsAddressAvailable later parses back to a number.
                foreach(var u in connectInfo.UnitList)
                {
                    connectionSettingList.Add(new ConnectionSettingModel()
                    {
                        IsChanged = false,
                        Address = u.Address.ToString(),
                        AttributeCode = u.AttributeCode
                    });
                }
            }
        }

        /// <summary>
        /// I/O信号設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioPortSetting">IO信号設定</param>
        public bool MonitorIOSetting(int address, out IOPortSettingModel ioPortSetting)
        {
            // The result model starts with the flag setting and all six port lists null. Each of
            // the five reads below fills only its own part, so a failed read leaves that part null
            // while the other parts may still be filled.
            ioPortSetting = new IOPortSettingModel();

            // DI/AI指定フラグ設定
            IOPortSettingModel.DIAIFlagSettingModel diaiFlagSetting;
            // The five reads run one after another whatever the earlier ones returned. None of
            // them uses a result of another, so their order only decides the order of traffic to
            // the unit.
            bool isSuccess1 = MonitorDIAIFlagSetting(address, out diaiFlagSetting);
            if (isSuccess1)
            {
                ioPortSetting.DIAIFlagSetting = diaiFlagSetting;
            }

            // DI/EI
            List<IOPortSettingModel.PortSettingModel> diList, eiList;
            bool isSuccess2 = MonitorPortSetting1(address, out diList, out eiList);
            if (isSuccess2)
            {
                // DI and EI come from one method, so both lists are set together or both stay
                // null.
                ioPortSetting.DISettingList = diList;
                ioPortSetting.EISettingList = eiList;
            }

            // AI
            List<IOPortSettingModel.PortSettingModel> aiList;
            bool isSuccess3 = MonitorPortSetting2(address, out aiList);
            if (isSuccess3)
            {
                ioPortSetting.AISettingList = aiList;
            }

            // DO/EO
            List<IOPortSettingModel.PortSettingModel> doList, eoList;
            bool isSuccess4 = MonitorPortSetting3(address, out doList, out eoList);
            if (isSuccess4)
            {
                // Like DI and EI, DO and EO come from one reply and are assigned as a pair.
                ioPortSetting.DOSettingList = doList;
                ioPortSetting.EOSettingList = eoList;
            }

            // AO
            List<IOPortSettingModel.PortSettingModel> aoList;
            bool isSuccess5 = MonitorPortSetting4(address, out aoList);
            if (isSuccess5)
            {
                ioPortSetting.AOSettingList = aoList;
            }

            // True only when all five reads succeeded. A false result can still come with a partly
            // filled model. For example, if the unit stopped answering after the second read, the
            // flag setting and DI/EI lists are set while AI, DO/EO and AO stay null.
            return isSuccess1 && isSuccess2 && isSuccess3 && isSuccess4 && isSuccess5;
        }

        /// <summary>
        /// リモートI/O信号設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioDataSettingList">リモートI/O信号設定</param>
        /// <param name="isFlexible">リモートI/Oモード</param>
        public bool MonitorIODataSetting(int address, out List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList, out bool isFlexible)
        {
            var isSuccess = false;
            ioDataSettingList = new List<AHCRemoteIOSettingTable.RemoteIOTableModel>();
            isFlexible = false;
            List<int> ioNoList;
            // This read must come first. Besides the list of I/O numbers to fetch, it stores the
            // remote I/O mode in the IsFlexible property, which is then copied to the caller and
            // passed to every detail parse below. If it fails, the loop is skipped and an empty
            // list is returned with false.
            isSuccess = MonitorRemoteIOFunctionNoSetting(address, out ioNoList);
            if (isSuccess)
            {
                isFlexible = IsFlexible;
                // One detail request is sent per I/O number, in the order the unit listed them.
                // Each reply is parsed with the mode read above, and the resulting row is
                // appended.
                foreach (var ioNo in ioNoList)
                {
                    var sessionInfo = MnetCommandsGenerator.AHCRemoteIODetailSettingMonReq(address, ioNo);
                    var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                    // An empty response stops the loop at once and returns false; the list then
                    // holds only the items read so far and is not sorted.
                    if(string.IsNullOrEmpty(responseCommands) == false)
                    {
                        // A reply the analyzer rejects also ends the loop at once. The method
                        // returns false with the rows collected so far, in their read order.
                        isSuccess = MnetCommandsAnalyzer.AHCRemoteIODetailSettingMon(responseCommands, ioNo, IsFlexible, out var ioDataModel);
                        if(isSuccess)
                        {
                            ioDataSettingList.Add(ioDataModel);
                        }
                        else
                        {
                            return isSuccess;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // The list is sorted by I/O number only on the path where every detail was read, or
            // where the number list itself could not be read. In the second case the list is empty
            // and false is returned.
            ioDataSettingList.Sort(AHCRemoteIOSettingTable.RemoteIOTableModel.SortIoNo);
            return isSuccess;
        }
        #endregion

        #endregion

        #region 設定

        #region コネクション設定

        /// <summary>
        /// コネクション設定の削除を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        public bool ClearConnectionSetting(int address)
        {
            // The request carries the attribute code that MTNetPack.UnitAttributeInfo holds for
            // this same address, looked up before anything is sent.
            bool isSuccess = false;
            var sessionInfo = MnetCommandsGenerator.ConnectInfoClearReq(address, MTNetPack.UnitAttributeInfo[address].AttributeCode, address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            // A null or empty reply means no answer, and false is returned without parsing. The
            // reply to the clear request is checked with the same analyzer used for the set
            // request below.
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.ConnectInfoSetRes(responseCommands);
            }
            return isSuccess;
        }

        /// <summary>
        /// コネクション設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="connectionSettingList">コネクション設定リスト</param>
        public bool SettingConnectionSetting(int address, List<ConnectionSettingModel> connectionSettingList)
        {
            bool isSuccess = false;
            // The whole connection list goes out in one request together with this unit's
            // attribute code from UnitAttributeInfo. This method does not reset IsChanged on the
            // models, so clearing those flags after success is left to the caller.
            var sessionInfo = MnetCommandsGenerator.ConnectInfoSetReq(address, connectionSettingList, MTNetPack.UnitAttributeInfo[address].AttributeCode, address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.ConnectInfoSetRes(responseCommands);
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのセットアップ機能モード設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        public bool SettingAHCSettingMode(int address, bool isStart)
        {
            bool isSuccess = false;
            // isStart is passed straight to the request generator. Request and reply follow the
            // same single-poll pattern as the other setting methods: no reply gives false.
            var sessionInfo = MnetCommandsGenerator.AHCSetupFunctionModeSettingReq(address, isStart);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCSetupFunctionModeSettingRes(responseCommands);
            }
            return isSuccess;
        }
        #endregion

        #region I/O信号設定

        /// <summary>
        /// I/O信号設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioPortSetting">IO信号設定</param>
        public bool SettingIOSetting(int address, ref IOPortSettingModel ioPortSetting)
        {
            // 強制的に0に戻す
            SetUseExpandModule(ioPortSetting.DIAIFlagSetting.ExpandModule, ioPortSetting.DIAIFlagSetting.IsChanged, ref ioPortSetting);

            // Before this point SetUseExpandModule has reset the port lists of the expansion
            // modules not chosen in the flag setting, and given their rows the flag setting's
            // IsChanged. A changed expansion module therefore also resends those reset lists. Each
            // write below returns true without sending when its group has no edited rows, so only
            // edited groups reach the unit.
            bool isSuccess1 = SettingDIAIFlagSetting(address, ioPortSetting.DIAIFlagSetting);
            if(isSuccess1)
            {
                // IsChanged is cleared only for a group that was written or had nothing to write.
                // Calling again after a partial failure therefore resends just the groups that
                // failed.
                ioPortSetting.DIAIFlagSetting.IsChanged = false;
            }

            var isSuccess2 = SettingPortSetting1(address, ioPortSetting.DISettingList, ioPortSetting.EISettingList);
            if (isSuccess2)
            {
                ioPortSetting.DISettingList.ForEach(p => p.IsChanged = false);
                ioPortSetting.EISettingList.ForEach(p => p.IsChanged = false);
            }

            var isSuccess3 = SettingPortSetting2(address, ioPortSetting.AISettingList);
            if (isSuccess3)
            {
                ioPortSetting.AISettingList.ForEach(p => p.IsChanged = false);
            }

            var isSuccess4 = SettingPortSetting3(address, ioPortSetting.DIAIFlagSetting, ioPortSetting.DOSettingList, ioPortSetting.EOSettingList);
            if (isSuccess4)
            {
                ioPortSetting.DOSettingList.ForEach(p => p.IsChanged = false);
                ioPortSetting.EOSettingList.ForEach(p => p.IsChanged = false);
            }

            var isSuccess5 = SettingPortSetting4(address, ioPortSetting.DIAIFlagSetting, ioPortSetting.AOSettingList);
            if (isSuccess5)
            {
                ioPortSetting.AOSettingList.ForEach(p => p.IsChanged = false);
            }

            // All five writes are tried even when an earlier one fails. The result is true only
            // when every group either had nothing to send or was accepted by the unit.
            return isSuccess1 && isSuccess2 && isSuccess3 && isSuccess4 && isSuccess5;
        }
        #endregion

        #region リモートI/O信号設定

        /// <summary>
        /// リモートI/O信号設定モードの設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        public bool SettingIODataSettingMode(int address, bool isStart, out bool isUnitError)
        {
            // isUnitError stays false unless a reply arrived and the analyzer reported a unit
            // error in it.
            isUnitError = false;
            var isSuccess = false;
            var sessionInfo = MnetCommandsGenerator.AHCRemoteIOMonitorModeSettingReq(address, isStart);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCRemoteIOMonitorModeSettingRes(responseCommands, out isUnitError);
            }
            return isSuccess;
        }

        /// <summary>
        /// リモートI/O信号設定で編集が行われているものをカウントします。
        /// </summary>
        /// <param name="ioDataSettingList">リモートI/O信号設定リスト</param>
        /// <returns>編集された数</returns>
        private int IsChangedCount(List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList)
        {
            // Counts the rows with IsChanged set. SettingIODataSetting uses this total in two
            // ways: to skip writing in flexible mode when nothing changed, and as the batch size
            // sent with every detail request. Example: rows flagged true, false, true give 2.
            var count = 0;
            for (var i = 0; i < ioDataSettingList.Count; i++)
            {
                if (ioDataSettingList[i].IsChanged)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// リモートI/O信号設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioDataSettingList">リモートI/O信号設定リスト</param>
        /// <param name="isFlexible">リモートI/Oモード</param>
        public bool SettingIODataSetting(int address, ref List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList, bool isFlexible)
        {
            // An empty list still sends the function number setting. That setting then marks no
            // I/O number as assigned, and no detail is written.
            var isSuccess = false;
            if (ioDataSettingList.Count == 0)
            {
                isSuccess = SettingRemoteIOFunctionNoSetting(address, ioDataSettingList, isFlexible);
            }
            else
            {
                var count = IsChangedCount(ioDataSettingList);
                // In flexible mode with no edited rows, nothing is sent and true is returned. In
                // the other mode the function number setting is rewritten even with no edits. The
                // detail loop then sends nothing, and the result is that setting's result.
                if (isFlexible && count == 0)
                {
                    return true;
                }
                // The function number setting always goes before any detail. If the unit rejects
                // it or does not answer, no detail is sent and every row keeps its IsChanged flag.
                isSuccess = SettingRemoteIOFunctionNoSetting(address, ioDataSettingList, isFlexible);
                if (isSuccess == false)
                {
                    return isSuccess;
                }

                // ソートして順番を保証する
                ioDataSettingList.Sort(AHCRemoteIOSettingTable.RemoteIOTableModel.SortIoNo);
                // ioNo is the position of a detail within this batch, not the row's IONo. It
                // starts at 0 and counts only details actually sent, while count is the total of
                // edited rows. Example: edited rows with IONo 3, 7 and 9 in flexible mode are sent
                // as positions 0, 1 and 2, each with count 3.
                var ioNo = 0;
                var isAllReplied = true;
                for (var i = 0; i < ioDataSettingList.Count; i++)
                {
                    var ioData = ioDataSettingList[i];
                    if (ioData.IsChanged)
                    {
                        // This matches SettingRemoteIOFunctionNoSetting, which also leaves rows
                        // with SettingCount 0 unassigned outside flexible mode. Such a row keeps
                        // IsChanged and does not advance ioNo, but it is still included in count.
                        if (!isFlexible && ioData.SettingCount == 0)
                        {
                            continue;
                        }
                        var sessionInfoReq = MnetCommandsGenerator.AHCRemoteIODetailSettingReq(address, ioData, ioNo, count);
                        var responseCommands = MTNetPack.MonManager.Polling(sessionInfoReq.RequestCommand, address);
                        // An empty response leaves IsChanged set and makes the result false, but
                        // ioNo still advances, so the next item keeps its place in the batch.
                        if (string.IsNullOrEmpty(responseCommands) == false)
                        {
                            isSuccess = MnetCommandsAnalyzer.AHCRemoteIODetailSettingRes(responseCommands);
                            if (isSuccess)
                            {
                                ioData.IsChanged = false;
                            }
                            else
                            {
                                // A rejected detail stops the batch. Later edited rows keep
                                // IsChanged, and the false result reaches the caller.
                                break;
                            }
                        }
                        else
                        {
                            isAllReplied = false;
                        }
                        ioNo++;
                    }
                }
                // The result needs the last analyzed reply to be accepted and every sent detail to
                // have drawn some reply. If every edited row was skipped, isSuccess still holds
                // the result of the function number setting.
                isSuccess = isSuccess && isAllReplied;
            }
            return isSuccess;
        }

        /// <summary>
        /// AHC遠隔I/Oの設定ステータス監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ahcStatusList">ステータス</param>
        /// <param name="isMonitoring">MNET監視中かどうか</param>
        /// <param name="isAlpha2Error">ALPHA2異常かどうか</param>
        public bool MonitorAHCRemoteIOSettingStatus(int address, out List<int> ahcStatusList, out bool isMonitoring, out bool isAlpha2Error)
        {
            // The out values start as an empty list and two false flags. The analyzer replaces
            // them only when a reply arrived, so a silent unit gives an empty status list, both
            // flags false and a false result.
            var isSuccess = false;
            ahcStatusList = new List<int>();
            isMonitoring = false;
            isAlpha2Error = false;

            var sessionInfo = MnetCommandsGenerator.AHCRemoteIOSettingStatusMonReq(address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCRemoteIOSettingStatusMonRes(responseCommands, out ahcStatusList, out isMonitoring, out isAlpha2Error);
            }
            return isSuccess;
        }

        /// <summary>
        /// リモートI/O機能No設定のリスト取得を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioNoList">IO番号リスト</param>
        public bool MonitorRemoteIOFunctionNoSetting(int address, out List<int> ioNoList)
        {
            var isSuccess = false;
            ioNoList = new List<int>();

            SessionInfo sessionInfo;
            // isFlexible receives the mode from the analyzer along with the list of I/O numbers
            // the unit has assigned.
            var isFlexible = false;
            sessionInfo = MnetCommandsGenerator.AHCRemoteIOChangeSettingMonReq(address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCRemoteIOChangeSettingMonRes(responseCommands, out ioNoList, out isFlexible);
                // The mode is kept in the IsFlexible property, which MonitorIODataSetting reads
                // right after this call. Without a reply the property is not touched and keeps
                // whatever an earlier call stored.
                IsFlexible = isFlexible;
            }
            return isSuccess;
        }

        #endregion
        #endregion

        #region プライベート

        #region AHC I/O Port setting

        #region 監視

        /// <summary>
        /// AHCのDI/AI指定フラグ設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="diaiFlagSetting">DI/AI指定フラグ設定</param>
        private bool MonitorDIAIFlagSetting(int address, out IOPortSettingModel.DIAIFlagSettingModel diaiFlagSetting)
        {
            var isSuccess = false;
            diaiFlagSetting = new IOPortSettingModel.DIAIFlagSettingModel();

            // AHC器種とDI/AI指定設定の監視
            var sessionInfo = MnetCommandsGenerator.AHCKishiSettingMonReq(address);
            // One reply gives the expansion module choice, the unit model and the list of AI
            // flags. The model is filled only when the analyzer accepts the reply; otherwise it
            // keeps its defaults, with IsAI null.
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                UseExpandModule expandModule;
                AHCKisyu kisyu;
                List<bool> aiFlags;
                bool isFlexible;
                isSuccess = MnetCommandsAnalyzer.AHCKishiSettingMonRes(responseCommands, out expandModule, out kisyu, out aiFlags, out isFlexible);
                if (isSuccess)
                {
                    diaiFlagSetting.ExpandModule = expandModule;
                    diaiFlagSetting.Kisyu = kisyu;
                    diaiFlagSetting.IsAI = aiFlags;
                    // IsChanged false marks the flag setting as matching the unit.
                    // SettingDIAIFlagSetting then skips it until an edit sets the flag again.
                    diaiFlagSetting.IsChanged = false;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="diList">DI信号設定</param>
        /// <param name="eiList">EI信号設定</param>
        private bool MonitorPortSetting1(int address, out List<IOPortSettingModel.PortSettingModel> diList, out List<IOPortSettingModel.PortSettingModel> eiList)
        {
            var isSuccess = false;
            diList = new List<IOPortSettingModel.PortSettingModel>();
            eiList = new List<IOPortSettingModel.PortSettingModel>();

            var commands = new CommandSet();
            commands.Add(MnetCommandsGenerator.AHCNameSetting1MonReq(address, 18));
            commands.Add(MnetCommandsGenerator.AHCNameSetting1MonReq(address, 34));
            // Both requests go out in one MultiPolling call. Each of the first two entries of the
            // response set must contain response commands; otherwise nothing is parsed and both
            // lists stay empty.
            var responseCommandsArray = MTNetPack.MonManager.MultiPolling(commands);
            if (responseCommandsArray[0].ResponseCommands.Count > 0 && responseCommandsArray[1].ResponseCommands.Count > 0)
            {
                // DIの設定
                List<int> funcNosDi, funcNosEi;
                // The analyzer takes the whole response set and splits it into the DI and the EI
                // function numbers.
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting1MonRes(responseCommandsArray, out funcNosDi, out funcNosEi);
                if (isSuccess)
                {
                    foreach (var funcNo in funcNosDi)
                    {
                        // Each function number becomes one digital DI/EI row. The initializer
                        // makes a DefaultAHCCode row NotUse, and ResetUse also turns
                        // NotExistsAHCCode into NotUse. Example: a NotExistsAHCCode row passes the
                        // initializer as Use and is then set to NotUse by ResetUse, while
                        // FunctionCode keeps the code.
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.DIEI)
                        {
                            IODA = AHCIOSettingTable.IODA.Digital,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        diList.Add(model);
                    }

                    // EIの設定
                    foreach (var funcNo in funcNosEi)
                    {
                        // EI rows are built the same way and share the DIEI type, so
                        // GetFunctionName and the other table lookups search the same table
                        // entries for DI and EI codes.
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.DIEI)
                        {
                            IODA = AHCIOSettingTable.IODA.Digital,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        eiList.Add(model);
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="aiList">AI信号設定</param>
        private bool MonitorPortSetting2(int address, out List<IOPortSettingModel.PortSettingModel> aiList)
        {
            var isSuccess = false;
            aiList = new List<IOPortSettingModel.PortSettingModel>();

            var sessionInfo = MnetCommandsGenerator.AHCNameSetting2MonReq(address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                List<int> funcNos;
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting2MonRes(responseCommands, out funcNos);
                if (isSuccess)
                {
                    foreach (var funcNo in funcNos)
                    {
                        // AI rows use the AI type and are marked analog. The same DefaultAHCCode
                        // and ResetUse rules decide IOUse, and IsChanged false marks each row as
                        // read from the unit.
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.AI)
                        {
                            IODA = AHCIOSettingTable.IODA.Analog,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        aiList.Add(model);
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="doList">DO信号設定</param>
        /// <param name="eoList">EO信号設定</param>
        private bool MonitorPortSetting3(int address, out List<IOPortSettingModel.PortSettingModel> doList, out List<IOPortSettingModel.PortSettingModel> eoList)
        {
            var isSuccess = false;
            doList = new List<IOPortSettingModel.PortSettingModel>();
            eoList = new List<IOPortSettingModel.PortSettingModel>();

            var sessionInfo = MnetCommandsGenerator.AHCNameSetting3MonReq(address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                List<int> funcNosDo, funcNosEo;
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting3MonRes(responseCommands, out funcNosDo, out funcNosEo);
                if (isSuccess)
                {
                    foreach (var funcNo in funcNosDo)
                    {
                        // DO and EO come from one reply and share the DOEO type, like DI and EI.
                        // Both are digital and follow the same IOUse rules.
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.DOEO)
                        {
                            IODA = AHCIOSettingTable.IODA.Digital,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        doList.Add(model);
                    }
                    foreach (var funcNo in funcNosEo)
                    {
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.DOEO)
                        {
                            IODA = AHCIOSettingTable.IODA.Digital,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        eoList.Add(model);
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の監視を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="aoList">AO信号設定</param>
        private bool MonitorPortSetting4(int address, out List<IOPortSettingModel.PortSettingModel> aoList)
        {
            var isSuccess = false;
            aoList = new List<IOPortSettingModel.PortSettingModel>();

            var sessionInfo = MnetCommandsGenerator.AHCNameSetting4MonReq(address);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                List<int> funcNos;
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting4MonRes(responseCommands, out funcNos);
                if (isSuccess)
                {
                    foreach (var funcNo in funcNos)
                    {
                        // AO rows are analog with their own AO type. That type also decides the
                        // fallback unit in GetUnitCode when the code has no table entry.
                        var model = new IOPortSettingModel.PortSettingModel(AHCIOSettingTable.IOType.AO)
                        {
                            IODA = AHCIOSettingTable.IODA.Analog,
                            IOUse = funcNo == DefaultAHCCode ? AHCIOSettingTable.IOUse.NotUse : AHCIOSettingTable.IOUse.Use,
                            FunctionCode = funcNo,
                        };
                        model.ResetUse();
                        model.IsChanged = false;
                        aoList.Add(model);
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 使用しない拡張モジュールのポート設定を未使用に戻します。
        /// </summary>
        /// <param name="expandModule">拡張モジュール</param>
        /// <param name="isChanged">編集されたかどうか</param>
        /// <param name="ioPortSetting">IO信号設定</param>
        private void SetUseExpandModule(UseExpandModule expandModule, bool isChanged, ref IOPortSettingModel ioPortSetting)
        {
            // The port lists of the modules not chosen are reset: EI keeps only EISettingList, EO
            // keeps EOSettingList, and AO keeps AOSettingList. A reset row becomes NotUse with
            // FunctionCode DefaultAHCCode, so SettingFunctionCode also yields DefaultAHCCode. Each
            // reset row takes isChanged as its IsChanged, so the reset groups are resent when the
            // flag setting was edited. DI, AI and DO lists are never touched here.
            switch (expandModule)
            {
                case UseExpandModule.EI:
                    ioPortSetting.AOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    ioPortSetting.EOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    break;
                case UseExpandModule.EO:
                    ioPortSetting.EISettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    ioPortSetting.AOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    break;
                case UseExpandModule.AO:
                    ioPortSetting.EISettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    ioPortSetting.EOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    break;
                // UseExpandModule.None lands here, as would any value outside the enum. All three
                // expansion lists are then reset.
                default:
                    ioPortSetting.AOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    ioPortSetting.EISettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    ioPortSetting.EOSettingList.ForEach(p =>
                    {
                        p.IOUse = AHCIOSettingTable.IOUse.NotUse;
                        p.IsChanged = isChanged;
                        p.FunctionCode = DefaultAHCCode;
                    });
                    break;
            }
        }
        #endregion

        #region 設定

        /// <summary>
        /// AHCのDI/AI指定フラグ設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="diaiFlagSetting">DI/AI指定フラグ設定</param>
        private bool SettingDIAIFlagSetting(int address, IOPortSettingModel.DIAIFlagSettingModel diaiFlagSetting)
        {
            // An unedited flag setting is not sent and counts as success. After a successful
            // write, the caller clears IsChanged.
            if (diaiFlagSetting.IsChanged == false)
            {
                return true;
            }
            var isSuccess = false;

            // AHC 使用器種、拡張モジュールの設定
            var sessionInfo = MnetCommandsGenerator.AHCKishuSettingReq(address, diaiFlagSetting.ExpandModule, diaiFlagSetting.IsAI);
            // The request carries the expansion module and the AI flag list. The unit model read
            // during monitoring is not part of it.
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCKishuSettingRes(responseCommands);
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="diList">DI信号設定</param>
        /// <param name="eiList">EI信号設定</param>
        private bool SettingPortSetting1(int address, List<IOPortSettingModel.PortSettingModel> diList, List<IOPortSettingModel.PortSettingModel> eiList)
        {
            // Nothing is sent unless at least one DI or EI row is edited. When one is, both full
            // lists go out.
            if (diList.Find(p => p.IsChanged == true) == null && eiList.Find(p => p.IsChanged == true) == null)
            {
                return true;
            }
            // DIの設定
            var funcNosDi = new List<int>();
            // DI rows not set to Use are sent as DefaultAHCCode. EI rows go through
            // SettingFunctionCode, which gives DefaultAHCCode for NotUse rows.
            foreach (var model in diList)
            {
                if (model.IOUse == AHCIOSettingTable.IOUse.Use)
                {
                    funcNosDi.Add(model.SettingFunctionCode);
                }
                else
                {
                    funcNosDi.Add(DefaultAHCCode);
                }
            }
            // EIの設定
            var funcNosEi = new List<int>();
            foreach (var model in eiList)
            {
                funcNosEi.Add(model.SettingFunctionCode);
            }

            var isSuccess = false;
            // Two requests go out, tps 1 then tps 2, each built from the same two code lists.
            // isSuccess ends up holding the analyzer result of the last non-empty reply.
            for (var tps = 1; tps <= 2; tps++)
            {
                var sessionInfo = MnetCommandsGenerator.AHCNameSetting1Req(address, tps, funcNosDi, funcNosEi);
                var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                if (string.IsNullOrEmpty(responseCommands) == false)
                {
                    isSuccess = MnetCommandsAnalyzer.AHCNameSetting1Res(responseCommands);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="aiList">AI信号設定</param>
        private bool SettingPortSetting2(int address, List<IOPortSettingModel.PortSettingModel> aiList)
        {
            // The same skip rule as the other groups applies: an AI list with no edited row sends
            // nothing and returns true.
            if (aiList.Find(p => p.IsChanged == true) == null)
            {
                return true;
            }
            // AIの設定
            var funcNos = new List<int>();
            // AI codes follow the same rule as DI: a Use row sends its SettingFunctionCode, and
            // any other row sends DefaultAHCCode.
            foreach (var model in aiList)
            {
                if (model.IOUse == AHCIOSettingTable.IOUse.Use)
                {
                    funcNos.Add(model.SettingFunctionCode);
                }
                else
                {
                    funcNos.Add(DefaultAHCCode);
                }
            }

            var isSuccess = false;
            var sessionInfo = MnetCommandsGenerator.AHCNameSetting2Req(address, funcNos);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting2Res(responseCommands);
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="isAi">DI/AI指定フラグ設定</param>
        /// <param name="doList">DO信号設定</param>
        /// <param name="eoList">EO信号設定</param>
        private bool SettingPortSetting3(int address, IOPortSettingModel.DIAIFlagSettingModel isAi, List<IOPortSettingModel.PortSettingModel> doList, List<IOPortSettingModel.PortSettingModel> eoList)
        {
            // DO and EO are sent together in one request as soon as either list has an edited row.
            if (doList.Find(p => p.IsChanged == true) == null && eoList.Find(p => p.IsChanged == true) == null)
            {
                return true;
            }
            var isSuccess = false;

            // DOの設定
            var funcNosDo = new List<int>();
            // DO and EO codes come from SettingFunctionCode, so NotUse rows are sent as
            // DefaultAHCCode.
            foreach (var model in doList)
            {
                funcNosDo.Add(model.SettingFunctionCode);
            }
            // EOの設定
            var funcNosEo = new List<int>();
            foreach (var model in eoList)
            {
                funcNosEo.Add(model.SettingFunctionCode);
            }

            var sessionInfo = MnetCommandsGenerator.AHCNameSetting3Req(address, funcNosDo, funcNosEo);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting3Res(responseCommands);
            }
            return isSuccess;
        }

        /// <summary>
        /// AHCのポート設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="isAi">DI/AI指定フラグ設定</param>
        /// <param name="aoList">AO信号設定</param>
        private bool SettingPortSetting4(int address, IOPortSettingModel.DIAIFlagSettingModel isAi, List<IOPortSettingModel.PortSettingModel> aoList)
        {
            // AO follows the same pattern: skip when nothing is edited, otherwise send one request
            // for the whole list.
            if (aoList.Find(p => p.IsChanged == true) == null)
            {
                return true;
            }
            // AOの設定
            var funcNos = new List<int>();
            foreach (var model in aoList)
            {
                funcNos.Add(model.SettingFunctionCode);
            }

            var isSuccess = false;
            var sessionInfo = MnetCommandsGenerator.AHCNameSetting4Req(address, funcNos);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCNameSetting4Res(responseCommands);
            }
            return isSuccess;
        }

        #endregion
        #endregion

        #region リモートI/O信号設定

        /// <summary>
        /// リモート機能ﾌﾞﾛｯｸNo設定の設定を行います。
        /// </summary>
        /// <param name="address">AHCアドレス</param>
        /// <param name="ioDataSettingList">リモートI/O信号設定</param>
        /// <param name="isFlexible">リモートI/Oモード</param>
        private bool SettingRemoteIOFunctionNoSetting(int address, List<AHCRemoteIOSettingTable.RemoteIOTableModel> ioDataSettingList, bool isFlexible)
        {
            var isSuccess = false;

            // One flag is kept per I/O number 1 to 100, and a row marks index IONo - 1. In
            // flexible mode every row is marked; otherwise only rows with a nonzero SettingCount.
            // Example: rows with IONo 1 and 100 set indexes 0 and 99, while a row with IONo 101
            // gives index 100 and is left out. Repeated I/O numbers just set the same flag again.
            bool[] assignArr = new bool[100];
            for (int i = 0; i < ioDataSettingList.Count; i++)
            {
                AHCRemoteIOSettingTable.RemoteIOTableModel ait = ioDataSettingList[i];
                int dtlIdx = ait.IONo - 1;
                if (isFlexible || ait.SettingCount != 0)
                {
                    if (dtlIdx < 100)
                    {
                        assignArr[dtlIdx] = true;
                    }
                }
            }

            // The whole assignment array and the mode go out in one request, replacing the unit's
            // assignment in a single step.
            var sessionInfo = MnetCommandsGenerator.AHCRemoteIOChangeSettingReq(address, assignArr, isFlexible);
            var responseCommands = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(responseCommands) == false)
            {
                isSuccess = MnetCommandsAnalyzer.AHCRemoteIOChangeSettingRes(responseCommands);
            }
            return isSuccess;
        }
        #endregion
        #endregion

        #region サブクラス

        /// <summary> 
        /// コネクション設定のデータ構造の定義
        /// </summary>
        [Serializable()]
        public class ConnectionSettingModel : IEqualityComparer<ConnectionSettingModel>, IEquatable<ConnectionSettingModel>
        {
            /// <summary>
            /// 編集されたかどうか
            /// </summary>
            public bool IsChanged { get; set; }

            /// <summary>
            /// ユニットアドレス
            /// </summary>
            public string Address { get; set; }

            /// <summary>
            /// 属性コード
            /// </summary>
            /// <value>属性コード</value>
            public int AttributeCode { get; set; }

            /// <summary>
            /// 属性名
            /// </summary>
            public string AttributeName
            {
                // Past the no-attribute case, the enum name is returned only when the code is 17,
                // 18 or 127 and is also defined in AttributeCodes. Every other code is formatted
                // through MnetConsts.ATTRIBUTE, with the code and 16 as arguments.
                get
                {
                    // 999は属性なし
                    if (AttributeCode == NoAttributeCode)
                    {
                        return MessageLibrary.GetLabel(MessageLibrary.MessageKey.AttributeNone);
                    }
                    foreach (AttributeCodes code in Enum.GetValues(typeof(AttributeCodes)))
                    {
                        if ((int)code == AttributeCode)
                        {
                            if (AttributeCode == 17 || AttributeCode == 18 || AttributeCode == 127)
                            {
                                return code.ToString();
                            }
                        }
                    }
                    return string.Format(MnetConsts.ATTRIBUTE, AttributeCode, 16);
                }
            }

            /// <summary>
            /// 属性が使えるかどうか
            /// </summary>
            public bool IsAttributeAvailable
            {
                // True for the no-attribute code, for code 18, and for any code whose
                // AttributeName contains "CH"; everything else is false. The name check goes
                // through AttributeName, so it follows the same label and format rules as that
                // property.
                get
                {
                    if (AttributeCode == NoAttributeCode || AttributeCode == 18 || 
                        -1 < AttributeName.IndexOf("CH"))
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// アドレスが使えるかどうか
            /// </summary>
            public bool IsAddressAvailable
            {
                // Checks the typed address against the range for the attribute. With code 18 it
                // must lie from RC_ADDRESS_FROM to RC_ADDRESS_TO (101 to 200). For any other code,
                // 0 is accepted, and other values must lie from 101 to OTHER_ADDRESS_TO (250).
                // Examples: "150" with 18 is valid, "220" with 18 is not, "220" with another code
                // is valid, and "50" with any code is not.
                get
                {
                    if (Address == string.Empty)
                    {
                        return false;
                    }
                    int address;
                    // A text that int.TryParse cannot read leaves address at 0. That value passes
                    // for codes other than 18 and fails for 18.
                    int.TryParse(Address, out address);
                    if (AttributeCode == 18)
                    {
                        // RC
                        if (address < RC_ADDRESS_FROM || RC_ADDRESS_TO < address)
                        {

                            return false;
                        }
                    }
                    else
                    {
                        // Other
                        if (address != 0)
                        {
                            if (address < RC_ADDRESS_FROM || OTHER_ADDRESS_TO < address)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }

            /// <summary>
            /// 属性名から属性コードを取得します
            /// </summary>
            /// <param name="attributeName">属性名</param>
            public int GetAttributeCode(string attributeName)
            {
                // Maps a displayed name back to a code. The no-attribute label gives
                // NoAttributeCode, and the enum names TR, RC and SC give their enum values. Any
                // other text is matched against MnetConsts.HEXADECIMAL_REG: a match is read as
                // hexadecimal from the HEX_GROUP capture after removing MnetConsts.ZERO_STRING.
                // Text that matches nothing yields NoAttributeCode.
                if (attributeName == MessageLibrary.GetLabel(MessageLibrary.MessageKey.AttributeNone))
                {
                    return NoAttributeCode;
                }
                foreach (AttributeCodes code in Enum.GetValues(typeof(AttributeCodes)))
                {
                    if (code.ToString() == attributeName)
                    {
                        if (attributeName == AttributeCodes.TR.ToString() || attributeName == AttributeCodes.RC.ToString() ||
                            attributeName == AttributeCodes.SC.ToString())
                        {
                            return (int)code;
                        }
                    }
                }
                Regex hexReg = new Regex(MnetConsts.HEXADECIMAL_REG);
                Match match = hexReg.Match(attributeName);
                if (match.Success == true)
                {
                    return int.Parse(match.Groups[MnetConsts.HEX_GROUP].Value.Replace(MnetConsts.ZERO_STRING,""), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                return NoAttributeCode;
            }

            /// <summary>
            /// Equalsメソッドをオーバーライドします
            /// </summary>
            /// <param name="obj">比較する対象</param>
            /// <returns>参照が等しい場合はtrue、それ以外の場合はfalse</returns>
            public override bool Equals(object obj)
            {
                // very fast check
                if (obj == null)
                {
                    return false;
                }
                // 参照が等しい場合はTrueを返す
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Equalsメソッドをオーバーロードします
            /// </summary>
            /// <param name="other">比較する相手</param>
            /// <returns>比較する対象がnullの場合はfalse、参照が等しい場合はtrue、それ以外の場合はメンバの比較結果</returns>
            public bool Equals(ConnectionSettingModel other)
            {
                // very fast check
                if ((object)other == null)
                {
                    return false;
                }
                // 参照が等しい場合はTrueを返す
                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                if (Address == other.Address &&
                    AttributeCode == other.AttributeCode)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// EqualsメソッドをIEqualityComparerのジェネリックインターフェースで実装します
            /// </summary>
            /// <param name="x">比較対象となるオブジェクト</param>
            /// <param name="y">比較対象となるオブジェクト</param>
            /// <returns>比較結果</returns>
            bool IEqualityComparer<ConnectionSettingModel>.Equals(ConnectionSettingModel x, ConnectionSettingModel y)
            {
                return x.Equals(y);
            }

            /// <summary>
            /// GetHashCodeメソッドをオーバーライドします
            /// </summary>
            /// <returns>ハッシュコードとして使用する整数</returns>
            public override int GetHashCode()
            {
                // The hash uses Address only. This agrees with the typed Equals, since equal
                // models always share an Address.
                return Address.GetHashCode();
            }

            /// <summary>
            /// GetHashCodeメソッドをIEqualityComparerのジェネリックインターフェースで実装します
            /// </summary>
            /// <param name="obj">ハッシュコードを作成する対象のオブジェクト</param>
            /// <returns>ハッシュコードとして使用する整数</returns>
            int IEqualityComparer<ConnectionSettingModel>.GetHashCode(ConnectionSettingModel obj)
            {
                return GetHashCode();
            }
        }

        /// <summary> 
        /// AHCのI/O信号設定のデータ構造の定義
        /// </summary>
        [Serializable()]
        public class IOPortSettingModel
        {
            /// <summary> 
            /// DI/AI指定フラグ設定
            /// </summary>
            [Serializable()]
            public class DIAIFlagSettingModel : IEquatable<DIAIFlagSettingModel>
            {
                /// <summary>
                /// 編集されたかどうか
                /// </summary>
                public bool IsChanged { get; set; }

                /// <summary>
                /// 拡張モジュール使用方法
                /// </summary>
                public UseExpandModule ExpandModule { get; set; }

                /// <summary>
                /// AHC機種
                /// </summary>
                public AHCKisyu Kisyu { get; set; }

                /// <summary>
                /// DI/AI指定フラグ
                /// </summary>
                public List<bool> IsAI { get; set; }

                /// <summary>
                /// Equalsメソッドをオーバーライドします
                /// </summary>
                /// <param name="obj">比較する対象</param>
                /// <returns>参照が等しい場合はtrue、それ以外の場合はfalse</returns>
                public override bool Equals(object obj)
                {
                    // very fast check
                    if (obj == null)
                    {
                        return false;
                    }
                    // 参照が等しい場合はTrueを返す
                    if (ReferenceEquals(this, obj))
                    {
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// Equalsメソッドをオーバーロードします
                /// </summary>
                /// <param name="other">比較する相手</param>
                /// <returns>比較する対象がnullの場合はfalse、参照が等しい場合はtrue、それ以外の場合は拡張モジュール使用方法の比較結果</returns>
                public bool Equals(DIAIFlagSettingModel other)
                {
                    // very fast check
                    if ((object)other == null)
                    {
                        return false;
                    }
                    // 参照が等しい場合はTrueを返す
                    if (ReferenceEquals(this, other))
                    {
                        return true;
                    }
                    // Only ExpandModule decides equality; Kisyu, IsAI and IsChanged are ignored.
                    // The hash below matches this by using ExpandModule alone.
                    if (!Equals(ExpandModule, other.ExpandModule))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// GetHashCodeメソッドをオーバーライドします
                /// </summary>
                /// <returns>ハッシュコードとして使用する整数</returns>
                public override int GetHashCode()
                {
                    return ExpandModule.GetHashCode();
                }
            }

            /// <summary>
            /// DI/AI指定フラグ設定
            /// </summary>
            /// <value>DI/AI指定フラグ設定</value>
            public DIAIFlagSettingModel DIAIFlagSetting { get; set; }
            /// <summary>
            /// DI信号設定
            /// </summary>
            /// <value>DI信号設定</value>
            public List<PortSettingModel> DISettingList { get; set; }
            /// <summary>
            /// EI信号設定
            /// </summary>
            /// <value>EI信号設定</value>
            public List<PortSettingModel> EISettingList { get; set; }
            /// <summary>
            /// AI信号設定
            /// </summary>
            /// <value>AI信号設定</value>
            public List<PortSettingModel> AISettingList { get; set; }
            /// <summary>
            /// DO信号設定
            /// </summary>
            /// <value>DO信号設定</value>
            public List<PortSettingModel> DOSettingList { get; set; }
            /// <summary>
            /// EO信号設定
            /// </summary>
            /// <value>EO信号設定</value>
            public List<PortSettingModel> EOSettingList { get; set; }
            /// <summary>
            /// AO信号設定
            /// </summary>
            /// <value>AO信号設定</value>
            public List<PortSettingModel> AOSettingList { get; set; }

            /// <summary>
            /// IOPortSettingModelのインスタンスを初期化します
            /// </summary>
            public IOPortSettingModel()
			{
			}

            /// <summary> 
            /// ポート設定
            /// </summary>
            [Serializable()]
            public class PortSettingModel : IEqualityComparer<PortSettingModel>, IEquatable<PortSettingModel>
            {
                /// <summary>
                /// 編集されたかどうか
                /// </summary>
                public bool IsChanged { get; set; }

                /// <summary>
                /// DI/AI
                /// </summary>
                public AHCIOSettingTable.IODA IODA { get; set; }

                /// <summary>
                /// 使用/未使用
                /// </summary>
                public AHCIOSettingTable.IOUse IOUse { get; set; }

                /// <summary>
                /// 機能No
                /// </summary>
                public int FunctionCode { get; set; }

                /// <summary>
                /// 設定機能No
                /// </summary>
                public int SettingFunctionCode
                {
                    // This is the code the write methods send. A NotUse row gives DefaultAHCCode
                    // whatever FunctionCode holds, so FunctionCode can keep an earlier choice
                    // while the row is switched off. Example: NotUse with FunctionCode 12 gives
                    // DefaultAHCCode, and Use with 12 gives 12.
                    get
                    {
                        if(IOUse == AHCIOSettingTable.IOUse.NotUse)
                        {
                            return DefaultAHCCode;
                        }
                        else
                        {
                            return FunctionCode;
                        }
                    }
                }

                /// <summary>
                /// 機能ナンバーが使用コードかどうか
                /// </summary>
                public bool IsUseFunctionCode
                {
                    get
                    {
                        // True for any code except DefaultAHCCode and NotExistsAHCCode, the same
                        // two codes that ResetUse turns to NotUse.
                        return FunctionCode != DefaultAHCCode && FunctionCode != NotExistsAHCCode;
                    }
                }

                /// <summary>
                /// モニタリング用　AHCの機能コード
                /// </summary>
                public AHCIOSettingTable.IOType Type { get; set; }

                /// <summary>
                /// コンストラクタ
                /// </summary>
                /// <param name="type">機能コードのタイプ</param>
                public PortSettingModel(AHCIOSettingTable.IOType type)
                {
                    // Type is set per list by the monitor methods and is part of every
                    // IOSettingTable lookup, so a code is only matched against table entries of
                    // the same type.
                    Type = type;
                }

                /// <summary>
                /// 機能名称を取得します
                /// </summary>
                /// <returns>機能名称</returns>
                public string GetFunctionName()
                {
                    // A table entry wins. Without one, DefaultAHCCode and NotExistsAHCCode get
                    // their localized labels, and any other code gives an empty string.
                    var fun = AHCIOSettingTable.IOSettingTable.Find(a => a.Code == FunctionCode && a.Type == Type);
                    if (fun != null)
                    {
                        return fun.Name;
                    }
                    else if (FunctionCode == DefaultAHCCode)
                    {
                        return MessageLibrary.GetLabel(MessageLibrary.MessageKey.CONST_NOT_USE);
                    }
                    else if (FunctionCode == NotExistsAHCCode)
                    {
                        return MessageLibrary.GetLabel(MessageLibrary.MessageKey.CONST_NOT_FOUND);
                    }
                    return "";
                }

                /// <summary>
                /// 機能名称から機能番号を検索する
                /// </summary>
                /// <param name="functionName">機能名称</param>
                /// <returns>機能番号</returns>
                public int GetFunctionCodeFromName(string functionName)
                {
                    // A name not found in the table for this Type returns the current
                    // FunctionCode, so a caller applying the result keeps the old code.
                    var fun = AHCIOSettingTable.IOSettingTable.Find(a => a.Name == functionName && a.Type == Type);
                    if (fun != null)
                    {
                        return fun.Code;
                    }
                    return FunctionCode;
                }

                /// <summary>
                /// 単位を取得します
                /// </summary>
                /// <returns>単位</returns>
                public AHCIOSettingTable.UnitCode GetUnitCode()
                {
                    // Without a table entry, the analog types AI and AO fall back to
                    // ConstValueWithSign, and the digital types DIEI and DOEO fall back to OnOff.
                    var fun = AHCIOSettingTable.IOSettingTable.Find(a => a.Code == FunctionCode && a.Type == Type);
                    if (fun != null)
                    {
                        return fun.UnitCode;
                    }
                    return (Type == AHCIOSettingTable.IOType.AI || Type == AHCIOSettingTable.IOType.AO) ? AHCIOSettingTable.UnitCode.ConstValueWithSign : AHCIOSettingTable.UnitCode.OnOff;
                }

                /// <summary>
                /// 単位変換タイプを取得します
                /// </summary>
                /// <returns>単位変換タイプ</returns>
                public AHCIOSettingTable.TempUnitConvertType GetUnitConvertType()
                {
                    // Temp_Calc is the fallback when the code has no table entry for this Type.
                    var fun = AHCIOSettingTable.IOSettingTable.Find(a => a.Code == FunctionCode && a.Type == Type);
                    if (fun != null)
                    {
                        return fun.UnitConvertType;
                    }
                    return AHCIOSettingTable.TempUnitConvertType.Temp_Calc;
                }

                /// <summary>
                /// 未使用、未検索の機能番号のUseをリセットします
                /// </summary>
                public void ResetUse()
                {
                    // This runs right after each row is read from the unit. A row already NotUse
                    // stays so, and a Use row with any other code is left unchanged.
                    if (FunctionCode == DefaultAHCCode || FunctionCode == NotExistsAHCCode)
                    {
                        IOUse = AHCIOSettingTable.IOUse.NotUse;
                    }
                }

                /// <summary>
                /// Equalsメソッドをオーバーライドします
                /// </summary>
                /// <param name="obj">比較する対象</param>
                /// <returns>参照が等しい場合はtrue、それ以外の場合はfalse</returns>
                public override bool Equals(object obj)
                {
                    // very fast check
                    if (obj == null)
                    {
                        return false;
                    }
                    // 参照が等しい場合はTrueを返す
                    if (ReferenceEquals(this, obj))
                    {
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// Equalsメソッドをオーバーロードします
                /// </summary>
                /// <param name="other">比較する相手</param>
                /// <returns>比較する対象がnullの場合はfalse、参照が等しい場合はtrue、それ以外の場合はメンバの比較結果</returns>
                public bool Equals(PortSettingModel other)
                {
                    // very fast check
                    if ((object)other == null)
                    {
                        return false;
                    }
                    // 参照が等しい場合はTrueを返す
                    if (ReferenceEquals(this, other))
                    {
                        return true;
                    }

                    // Rows match on IODA, IOUse and FunctionCode; Type and IsChanged are not
                    // compared. Two rows from different lists with the same three values are
                    // therefore equal.
                    if (!Equals(IODA, other.IODA))
                    {
                        return false;
                    }
                    if (!Equals(IOUse, other.IOUse))
                    {
                        return false;
                    }
                    if (!Equals(FunctionCode, other.FunctionCode))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// EqualsメソッドをIEqualityComparerのジェネリックインターフェースで実装します
                /// </summary>
                /// <param name="x">比較対象となるオブジェクト</param>
                /// <param name="y">比較対象となるオブジェクト</param>
                /// <returns>比較結果</returns>
                bool IEqualityComparer<PortSettingModel>.Equals(PortSettingModel x, PortSettingModel y)
                {
                    return x.Equals(y);
                }

                /// <summary>
                /// GetHashCodeメソッドをオーバーライドします
                /// </summary>
                /// <returns>ハッシュコードとして使用する整数</returns>
                public override int GetHashCode()
                {
                    // The hash is the XOR of the same three values Equals compares, so equal rows
                    // always hash alike, while different rows may still collide.
                    return IODA.GetHashCode() ^
                            IOUse.GetHashCode() ^
                            FunctionCode.GetHashCode();
                }

                /// <summary>
                /// GetHashCodeメソッドをIEqualityComparerのジェネリックインターフェースで実装します
                /// </summary>
                /// <param name="obj">ハッシュコードを作成する対象のオブジェクト</param>
                /// <returns>ハッシュコードとして使用する整数</returns>
                int IEqualityComparer<PortSettingModel>.GetHashCode(PortSettingModel obj)
                {
                    return GetHashCode();
                }
            }
        }

        /// <summary>
        /// エラーチェックの信号数
        /// </summary>
        public class CheckStatusModel
        {
            /// <summary>
            /// フォーム番号
            /// </summary>
            public int IONo { get; set; }
            /// <summary>
            /// Alpha2
            /// </summary>
            public CheckStatus Alpha2 { get; set; }
            /// <summary>
            /// ユニット
            /// </summary>
            public CheckStatus AHCAdapter { get; set; }
        }

        /// <summary>
        /// AHC差分情報のデータ構造の定義
        /// </summary>
        public class AHCDifferenceModel
        {
            /// <summary>
            /// AHC設定
            /// </summary>
            public TabPages AHCSettingKind { get; set; }
            /// <summary>
            /// 差分
            /// </summary>
            public string Difference { get; set; }
            /// <summary>
            /// 現在の設定
            /// </summary>
            public string NowSetting { get; set; }
            /// <summary>
            /// ファイル選択の設定
            /// </summary>
            public string FileSetting { get; set; }

            /// <summary>
            /// AHCDifferenceModelのインスタンスを初期化します
            /// </summary>
            public AHCDifferenceModel(TabPages ahcSettingKind, string difference, string nowSetting, string fileSetting)
            {
                // Stores each argument as given, with no checks or conversion.
                AHCSettingKind = ahcSettingKind;
                Difference = difference;
                NowSetting = nowSetting;
                FileSetting = fileSetting;
            }
        }
        #endregion
    }
}
