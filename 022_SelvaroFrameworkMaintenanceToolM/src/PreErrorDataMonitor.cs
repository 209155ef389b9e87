/*
 * Reads a unit's pre-error (checklist history) data, either live over the M-NET link or by
 * replaying a saved monitoring session, turns the replies into display rows, and can export them
 * as CSV. GetPreErrorData drives the work. It picks a monitor type, then builds a transmit-frame
 * table (PreErrorTxFrameTbl) and a display table, either from the device's function-identify and
 * monitor-target replies plus database master rows or from table files. It then polls each frame
 * online or matches stored replies offline, writes the session to the database, and converts the
 * replies into a PreErrorDataMonitorModel. Instance state links these steps: UnitAddress and
 * RequestID select the unit and session, GetFuncitonIdentify must fill FunctionIdentify before any
 * online run, and MonitorType and MonStartDateTime, set early in a run, are read by later steps.
 * MonitorPreErrorData wraps one run for a numbered data set and first selects that set on the
 * device when the unit keeps several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using Selvaro.Framework.CommunicationEngine.Mnet;
using FileName = Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary.FileName;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class PreErrorDataMonitor
    {
        /// <summary>
        /// Row capacity of every PreErrorTxFrameTbl array and the number of display slots in
        /// CreatePreErrorDispDataTable; file start-address indexes and display positions (Dsp5PosX)
        /// have to stay below it.
        /// </summary>
        private const int EFM_MAXDISPCNT = 765;
        /// <summary>
        /// Column capacity of the frame tables, so the number of data frames per start address
        /// (TxFrameCnt) must not exceed it.
        /// </summary>
        private const int EFM_MAXDATACNT = 50;

        /// <summary>
        /// Appended to the name from GetFileName to find the transmit-frame table file and the
        /// display table file under BralefenFile.TableDirectory.
        /// </summary>
        private static readonly string EXT_TXFILE = FileName.EFM_EXTTXFILE;
        private static readonly string EXT_DSPFILE = FileName.EFM_EXTDSPFILE;

        /// <summary>
        /// LoadFile strips everything from this apostrophe to the end of the line before any other
        /// cleanup, so markers or values inside a comment are ignored.
        /// </summary>
        private static readonly char COMMENT_CHAR = '\'';
        /// <summary>
        /// Field separator for table-file lines; display-file lines are first split on a tab and
        /// only the part after it is split on this.
        /// </summary>
        private static readonly char DELIMITER = ',';

        /// <summary>
        /// Only text after the last START marker and before the first END marker of a table file
        /// survives LoadFile.
        /// </summary>
        private static readonly string START_STRING = "<START>";
        private static readonly string END_STRING = "<END>";

        /// <summary>
        /// SetDataConversionTable reads exactly this many pattern fields per line, keyed 1 through
        /// 8.
        /// </summary>
        private const int CONVERSION_PTN_NO_MIN = 1;
        private const int CONVERSION_PTN_NO_MAX = 8;

        public int UnitAddress { get; set; }

        public string RequestID { get; set; }

        private MainteToolNetLibrary MtNetPack { get; set; }

        /// <summary>
        /// Stamped by GetPreErrorDataForOnline just before polling and written as the start and
        /// current transmit time of the session's monitor row; the offline path does not set it.
        /// </summary>
        private DateTime MonStartDateTime { get; set; }

        /// <summary>
        /// Chosen at the start of GetPreErrorData and read later by the choice of frame builder, by
        /// GetSwToFile, by the R2WR2 flag passed to CreatePreErrorLog and by the CSV header.
        /// </summary>
        private PreErrorMonitorType MonitorType { get; set; }

        /// <summary>
        /// Selects, in every branch of a run, between polling the device (true) and rebuilding from
        /// the rows stored under RequestID (false).
        /// </summary>
        private bool IsOnlineMode { get; set; }

        private OperationMonitorLibrary.Edition Edition { get; set; }

        /// <summary>
        /// Starts empty and is handed to CreatePreErrorLog; SetDataConversionTable builds a
        /// dictionary of the same shape, table number to patterns 1-8.
        /// </summary>
        private Dictionary<int, Dictionary<int, string>> _dataConversionTbl = new Dictionary<int, Dictionary<int, string>>();

        /// <summary>
        /// Null until GetFuncitonIdentify runs; the online monitor-type choice,
        /// GetIsMultiplePreErrorData and GetPreErrorDataForOnline all dereference it.
        /// </summary>
        private MnetCommandsAnalyzer.FunctionIdentifyMonResModel FunctionIdentify { get; set; }

        /// <summary>
        /// Transmit/receive grid for one run. Row j is a start address (BaseTxFrameCnt rows used)
        /// and column k a data number (TxFrameCnt columns used), so TxFrame, RxFrame and RxDateTime
        /// share [j, k] indexing; ErrCode holds the status reply and MonDate the time the data was
        /// taken.
        /// </summary>
        public class PreErrorTxFrameTbl
        {
            public int TargetAddress { get; set; }
            public string TxCommand { get; set; }
            public int DataLength { get; set; }
            public int BaseTxFrameCnt { get; set; }
            public int TxFrameCnt { get; set; }
            public string[] StartAddr { get; set; }
            /// <summary>
            /// Per-row data length used by the R2WR2 frame builder; 0 means fall back to
            /// DataLength.
            /// </summary>
            public int[] StartAddrDataLength { get; set; }
            public string[,] TxFrame { get; set; }
            public string[,] RxFrame { get; set; }
            public DateTime[,] RxDateTime { get; set; }
            public string ErrCode { get; set; }
            public DateTime MonDate { get; set; }


            /// <summary>
            /// Allocates the fixed-size arrays up front, so cells beyond the used counts stay null
            /// or default.
            /// </summary>
            public PreErrorTxFrameTbl()
            {
                StartAddr = new string[EFM_MAXDISPCNT];
                StartAddrDataLength = new int[EFM_MAXDISPCNT];
                TxFrame = new string[EFM_MAXDISPCNT, EFM_MAXDATACNT];
                RxFrame = new string[EFM_MAXDISPCNT, EFM_MAXDATACNT];
                RxDateTime = new DateTime[EFM_MAXDISPCNT, EFM_MAXDATACNT];
            }
        }

        /// <summary>
        /// edition is cast to the Edition enum without any range check.
        /// </summary>
        public PreErrorDataMonitor(MainteToolNetLibrary mtNetPack, int edition, bool isOnlineMode)
        {
            MtNetPack = mtNetPack;
            Edition = (OperationMonitorLibrary.Edition)edition;
            IsOnlineMode = isOnlineMode;
        }

        /// <summary>
        /// 対象装置により発生するプログレスイベントハンドラ
        /// </summary>
        /// <param name="value"></param>
        public delegate void Progress(int value);
        /// <summary>
        /// Raised during online polling after each reply with the percentage of frames handled so
        /// far.
        /// </summary>
        public event Progress ProgressChanged;

        public enum PreErrorMonitorType
        {
            None,
            MemDumpNormal,
            MemDumpR2WR2,
            Maintenance,
        }

        /// <summary>
        /// SendSettingPreErrData sends these as the digits 0, 1 and 2; its int overload maps data
        /// numbers 1-3 onto them.
        /// </summary>
        public enum PreErrorDataSelection
        {
            PreErrorData00,
            PreErrorData01,
            PreErrorData02,
        }

        /// <summary>
        /// 対象装置の機能識別情報を取得します。
        /// </summary>
        /// <returns></returns>
        public bool GetFuncitonIdentify()
        {
            // Reset to an empty model first, so a failed query leaves blank identify data rather
            // than the previous unit's.
            FunctionIdentify = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            SessionInfo session = MnetCommandsGenerator.FunctionIdentifyMonReq(UnitAddress);
            string recieveCmd = MtNetPack.MonManager.Polling(session.RequestCommand, UnitAddress);

            MnetCommandsAnalyzer.FunctionIdentifyMonResModel funcInfo;
            // A reply the function-identify parser rejects is tried again through the unit's
            // lump-monitor judge; if that accepts it, its model is used and the result is forced
            // to OK.
            MnetCommandAnalyzerResult analyzeResult = MnetCommandsAnalyzer.FunctionIdentifyMonRes(recieveCmd, out funcInfo);
            if (analyzeResult == MnetCommandAnalyzerResult.OK)
            {
                FunctionIdentify = funcInfo;
            }
            // MNCNVの場合はＧ５０の機能識別情報を使用する
            else if (MtNetPack.UnitAttributeInfo[UnitAddress].JudgeLumpMonitorResponse(recieveCmd, out funcInfo))
            {
                FunctionIdentify = funcInfo;
                analyzeResult = MnetCommandAnalyzerResult.OK;
            }
            return (analyzeResult == MnetCommandAnalyzerResult.OK);
        }

        public enum GetPreErrorDataResult
        {
            /// <summary>
            /// 取得成功
            /// </summary>
            OK,
            /// <summary>
            /// サポートしない機種の場合
            /// </summary>
            NG_InvalidType,
            /// <summary>
            /// 機能識別問合せが失敗した場合
            /// </summary>
            NG_FailedGetBralefenDataIdentity,
            /// <summary>
            /// Returned only by MonitorPreErrorData, when selecting the data set on the device
            /// fails.
            /// </summary>
            NG_CommError,
        }
        /// <summary>
        /// チェックリスト履歴データを取得します。
        /// </summary>
        /// <param name="preErrData"></param>
        /// <returns></returns>
        /// <remarks>
        /// 取得したチェックリスト履歴データはDB登録時する。
        /// </remarks>
        public GetPreErrorDataResult GetPreErrorData(out PreErrorDataMonitorModel preErrData)
        {
            // preErrData stays null on every failure return.
            preErrData = null;

            // Has to come first: the online type choice reads FunctionIdentify and the offline one
            // reads stored rows for RequestID; None ends the run before any table is built.
            MonitorType = GetMonitorType(UnitAddress);
            if (MonitorType == PreErrorMonitorType.None)
            {
                return GetPreErrorDataResult.NG_InvalidType;
            }

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[UnitAddress];
            PreErrorTxFrameTbl retWriteTable;
            PreErrorDispDataTbl[] retDispTable;
            // Both branches produce the frame table and the display table. Online failures pass
            // through their own result code, while any offline failure is reported as
            // NG_InvalidType.
            if (IsOnlineMode)
            {
                // ONLINE
                GetPreErrorDataResult result = GetPreErrorDataForOnline(unitInfo, out retWriteTable, out retDispTable);
                if (result != GetPreErrorDataResult.OK)
                {
                    return result;
                }
            }
            else
            {
                // OFFLINE
                if (!GetPreErrorDataForOffline(unitInfo, out retWriteTable, out retDispTable))
                {
                    return GetPreErrorDataResult.NG_InvalidType;
                }
            }
            // DB登録
            DBRegistPreErrorMonitorPolling(UnitAddress, ref retWriteTable);

            // チェックリスト履歴データ作成
            preErrData = CreatePreErrorMonitorData(UnitAddress, retWriteTable, retDispTable);
            return GetPreErrorDataResult.OK;
        }

        /// <summary>
        /// チェックリスト履歴データをクリアします。
        /// </summary>
        /// <param name="unitAddr"></param>
        /// <returns></returns>
        public bool SendClearPreErrData(int unitAddr)
        {
            // Sends the clear request with an empty request ID; an empty reply or one without the
            // expected reply prefix counts as failure.
            string response = MtNetPack.MonManager.Polling(string.Format("{0}", MnetSendCommands.PreErrDataGroupClearReq), unitAddr, "");
            if (string.IsNullOrEmpty(response))
            {
                return false;
            }
            if (!response.StartsWith(MnetRecieveCommands.PreErrDataGroupClearRes))
            {
                return false;
            }
            // The third operand of the reply is the result field, and only 0 counts as success.
            if (new MnetCommand(response.ToUpper()).OP[3] != "00")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 取得対象のチェックリスト履歴データを設定します。
        /// </summary>
        /// <param name="unitAddr"></param>
        /// <param name="dataNo"></param>
        /// <returns></returns>
        public bool SendSettingPreErrData(int unitAddr, int dataNo)
        {
            // Data numbers 1, 2 and 3 become PreErrorData00 to 02; any other number casts to an
            // undefined value, which the overload's switch rejects with false.
            PreErrorDataSelection selection = (PreErrorDataSelection)(dataNo - 1);
            return SendSettingPreErrData(unitAddr, selection);
        }

        /// <summary>
        /// 取得対象のチェックリスト履歴データを設定します。
        /// </summary>
        /// <param name="unitAddr"></param>
        /// <param name="selection"></param>
        /// <returns></returns>
        public bool SendSettingPreErrData(int unitAddr, PreErrorDataSelection selection)
        {
            string dataNo = "";
            switch (selection)
            {
                case PreErrorDataSelection.PreErrorData00:
                    dataNo = "0";
                    break;
                case PreErrorDataSelection.PreErrorData01:
                    dataNo = "1";
                    break;
                case PreErrorDataSelection.PreErrorData02:
                    dataNo = "2";
                    break;
                default:
                    return false;
            }

            // The selection digit is appended to the setting request, e.g. PreErrorData01 sends
            // the request followed by 1.
            string response = MtNetPack.MonManager.Polling(string.Format("{0}{1}", MnetSendCommands.PreErrDataGroupSettingReq, dataNo), unitAddr, "");
            if (string.IsNullOrEmpty(response))
            {
                return false;
            }
            // For the first data set a bare ACK counts as success; every other reply must carry
            // the setting reply prefix and a third operand of 0.
            if (selection == PreErrorDataSelection.PreErrorData00 && response == "ACK")
            {
                return true;
            }
            if (!response.StartsWith(MnetRecieveCommands.PreErrDataGroupSettingRes))
            {
                return false;
            }
            if (new MnetCommand(response.ToUpper()).OP[3] != "0")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 監視設定情報を保存します。
        /// </summary>
        public void SaveMonitorSetting(int targetAdr, string monitorName, string comment, string areaName, string customerName, string systemName, string appVersion, string osVersion, string connectInfo)
        {
            // Builds a model with only the naming and environment fields filled, keyed by the
            // current RequestID, and hands it to SetName.
            MonitorInfoModel model = new MonitorInfoModel();
            model.RequestID = RequestID;
            model.MonitorName = monitorName;
            model.Comment = comment;
            model.CustomerName = customerName;
            model.AreaName = areaName;
            model.AcSystemName = systemName;
            model.Updated = DateTime.Now;
            model.BralefenToolVersion = appVersion;
            model.OSVersion = osVersion;
            model.ConnectStatus = connectInfo;
            MtNetPack.DBManager.MonitorInfo.SetName(model);
        }

        /// <summary>
        /// 監視データを削除します。
        /// </summary>
        public void DeleteMonitorData()
        {
            // Removes the monitor, unit and transmit/receive rows stored under RequestID.
            MtNetPack.DBManager.MonitorInfo.Delete(RequestID);
            MtNetPack.DBManager.UnitInfo.Delete(RequestID);
            MtNetPack.DBManager.TxRxData.Delete(RequestID);
        }

        /// <summary>
        /// DBからユニット情報を設定します。
        /// </summary>
        public void SetMonitorInfoFromDB()
        {
            // Takes the first unit row stored for RequestID, recreates that unit in the unit
            // manager and loads its attributes from the row; UnitAddress switches to it
            // afterwards, so later calls act on the restored unit.
            UnitInfoModel unitModel = MtNetPack.DBManager.UnitInfo.Get(RequestID)[0];
            int address = unitModel.UnitAdrs;
            MtNetPack.UnitInfoManager.CreateUnit((int)unitModel.UnitAdrs, (int)unitModel.UnitAttrCode, (int)unitModel.UnitKisyuCode, (int)unitModel.LocationCode);
            MtNetPack.UnitInfoManager.UnitAttributeInfo[address].FromDB(unitModel);
            UnitAddress = address;
        }

        /// <summary>
        /// 表示文字列を取得します。
        /// </summary>
        public string GetDispStrICMode(int dispPtrn, string dataStr, string[][] strTable)
        {
            string retStr = "";
            // Walks dataStr in two-character decimal chunks. Each chunk indexes the display
            // pattern's string list and is prepended, so the output reverses the chunk order:
            // "0102" gives strTable[p][2] + strTable[p][1], and an empty dataStr gives "".
            for (int i = 0; i < dataStr.Length; i += 2)
            {
                int index = (int)Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(dataStr, i + 1, 2));
                retStr = strTable[dispPtrn][index] + retStr;
            }
            return retStr;
        }

        /// <summary>
        /// 複数のチェックリスト履歴データを保持しているか判定します。
        /// </summary>
        public bool GetIsMultiplePreErrorData(int address)
        {
            // Both the unit type's capability and the function-identify flag must allow several
            // data sets; FunctionIdentify has to be filled already.
            if (!MtNetPack.UnitInfoManager.UnitAttributeInfo[address].IUnitEnables.CanMultiplePreErrorMonitor())
            {
                return false;
            }
            if (!FunctionIdentify.IsMultiplePreErrorData)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// チェックリスト履歴データの保持数を取得します。
        /// </summary>
        public int GetPreErrorDataRetentionSum(int address)
        {
            // Attribute 176 with type 1 reports 3 without consulting FunctionIdentify; otherwise
            // GetIsMultiplePreErrorData decides between 2 and 1.
            if (IsLargeChiller(address))
            {
                return 3;
            }
            if (GetIsMultiplePreErrorData(address))
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// 指定番号のチェックリスト履歴データを取得します。
        /// </summary>
        public GetPreErrorDataResult MonitorPreErrorData(int address, int dataNo, out PreErrorDataMonitorModel preErrorModel)
        {
            preErrorModel = null;
            UnitAddress = address;
            // Clearing RequestID makes the online path create a fresh session ID for this data
            // set.
            RequestID = null;

            int retentionSum = GetPreErrorDataRetentionSum(UnitAddress);
            // Asking for a data number beyond what the unit keeps is not an error. For example,
            // retention 1 and dataNo 2 return OK with a null model.
            if (retentionSum < dataNo)
            {
                return GetPreErrorDataResult.OK;
            }
            // A unit keeping a single data set needs no selection; with two or three, the device
            // is told which one before reading, e.g. dataNo 2 sends digit 1.
            if (retentionSum > 1 && !SendSettingPreErrData(UnitAddress, dataNo))
            {
                return GetPreErrorDataResult.NG_CommError;
            }
            return GetPreErrorData(out preErrorModel);
        }

        private GetPreErrorDataResult GetPreErrorDataForOnline(UnitAttribute unitInfo, out PreErrorTxFrameTbl retWriteTable, out PreErrorDispDataTbl[] retDispTable)
        {
            retWriteTable = null;
            retDispTable = null;

            // Reuses an existing session ID when set; otherwise a new one is created, and every DB
            // row of this run is keyed by it.
            if (RequestID == null)
            {
                RequestID = MtNetPack.MonManager.CreateRequestID();
            }

            // Lump-capable units build their frames from the device's monitor-target reply; others
            // use the table files.
            if (FunctionIdentify.CanLumpMonitor)
            {
                // 機能識別応答により、まとめ監視で実施する
                if (!GetPreErrorDataByLumpMonitor(unitInfo, ref retWriteTable, ref retDispTable))
                {
                    return GetPreErrorDataResult.NG_FailedGetBralefenDataIdentity;
                }
            }
            else
            {
                if (!GetPreErrorDataByNormalMonitor(unitInfo, ref retWriteTable, ref retDispTable))
                {
                    return GetPreErrorDataResult.NG_InvalidType;
                }
            }
            // TargetAddress picks the unit whose attributes the DB writers store; MonStartDateTime
            // is stamped here, before polling, and becomes the monitor row's start time.
            retWriteTable.TargetAddress = UnitAddress;
            MonStartDateTime = DateTime.Now;
            return GetPreErrorDataResult.OK;
        }

        #region チェックリスト履歴データを取得

        #region チェックリスト履歴データを取得(ONLINE)

        /// <summary>
        /// 機能識別を使用した監視でチェックリスト履歴データを取得します。
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <param name="retWriteTable"></param>
        /// <param name="retDispTable"></param>
        /// <returns>true=OK/false=NG</returns>
        private bool GetPreErrorDataByLumpMonitor(UnitAttribute unitInfo, ref PreErrorTxFrameTbl retWriteTable, ref PreErrorDispDataTbl[] retDispTable)
        {
            // チェックリスト履歴データ警告数を設定
            if (unitInfo is IOperationStatus) { (unitInfo as IOperationStatus).SetPreErrorDataNum(FunctionIdentify.PreErrorDataCount); }
            // The data count from FunctionIdentify is stored on the unit just before this call,
            // because SetMonitorCommandFromDB sizes each row by the PreErrorDataNum of the status
            // object it receives; null means the monitor-target query failed.
            retWriteTable = SetMonitorCommandFromDB(MtNetPack.UnitInfoManager.GetIOperationStatus(UnitAddress));
            if (retWriteTable == null)
            {
                return false;
            }

            //送信フレーム生成
            SetStartAddrString(retWriteTable, out var strCmdArr, out var cmdListArr);

            // チェックリスト履歴データセット
            List<string> listRealDate = new List<string>();
            OperationMonitorLibrary oscMonPack = new OperationMonitorLibrary(MtNetPack, (int)Edition, RequestID);
            MonitorCommandGenerator monitorCommandGenerator = new MonitorCommandGenerator(MtNetPack, oscMonPack);
            // The call used depends on the connected device type, and a false result ends the lump
            // path with false; any other device type is unsupported. The out list of reply strings
            // feeds CreatePreErrorDispDataTable.
            switch (MtNetPack.OpeMode.ConnectDevice)  //通信装置区分
            {
                case OperateMode.ConnectDeviceType.MnConverter:  //MN変換器
                    if (!monitorCommandGenerator.yt(unitInfo.Address, strCmdArr, cmdListArr, out listRealDate, MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.PreErrorMonitor))
                    {
                        return false;
                    }
                    break;
                case OperateMode.ConnectDeviceType.G50:  //G50
                    // A G50 that cannot identify individual replies falls back to the file-based
                    // path, which replaces the frame table just built and also supplies the
                    // display table.
                    if (!unitInfo.CanIdentificationIndividualResponse)
                    {
                        return GetPreErrorDataByNormalMonitor(unitInfo, ref retWriteTable, ref retDispTable);
                    }

                    if (!monitorCommandGenerator.yu(unitInfo.Address, strCmdArr, cmdListArr, out listRealDate, MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.PreErrorMonitor))
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            // Builds the display rows from the reply strings and also saves them as master display
            // rows for this unit.
            retDispTable = CreatePreErrorDispDataTable(UnitAddress, retWriteTable, listRealDate);
            return true;
        }

        /// <summary>
        /// Stops at the first empty start address, so only the leading filled rows are used. Each
        /// row yields the plain request (TxCommand + address) and a list entry made of
        /// GetRetryCommand applied to TxCommand, the text 0001, the address and a trailing comma.
        /// </summary>
        private void SetStartAddrString(PreErrorTxFrameTbl retWriteTable, out string[] strCmdArr, out string[] cmdListArr)
        {
            List<string> tmpStrCmdList = new List<string>();
            List<string> tmpCmdList = new List<string>();

            foreach (string startAddr in retWriteTable.StartAddr)
            {
                if (string.IsNullOrEmpty(startAddr))
                {
                    break;
                }

                tmpStrCmdList.Add(string.Format("{0}{1}", retWriteTable.TxCommand, startAddr));
                tmpCmdList.Add(string.Format("{0:x2}0001{1},", GetRetryCommand(retWriteTable.TxCommand), startAddr));
            }

            strCmdArr = tmpStrCmdList.ToArray();
            cmdListArr = tmpCmdList.ToArray();
        }

        /// <summary>
        /// 通常方式の監視でチェックリスト履歴データを取得します。
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <param name="retWriteTable"></param>
        /// <param name="retDispTable"></param>
        /// <returns>true=OK/false=NG</returns>
        private bool GetPreErrorDataByNormalMonitor(UnitAttribute unitInfo, ref PreErrorTxFrameTbl retWriteTable, ref PreErrorDispDataTbl[] retDispTable)
        {
            // 送信フレームテーブル作成
            // ファイルからチェックリスト履歴データ予約送信文字列取得
            retWriteTable = SetPreErrorTxFrameTableFromFile(UnitAddress);
            // A missing transmit table file gives null, which the online caller reports as
            // NG_InvalidType.
            if (retWriteTable == null)
            {
                return false;
            }

            // Comes from the matching display file and is null when that file cannot be read.
            retDispTable = SetPreErrorDispTable(UnitAddress);

            // チェックリスト履歴データ警告数を設定
            if (unitInfo is IOperationStatus) { (unitInfo as IOperationStatus).SetPreErrorDataNum(retWriteTable.TxFrameCnt); }

            return true;
        }
        #endregion チェックリスト履歴データを取得(ONLINE)

        #region チェックリスト履歴データを取得(OFFLINE)
        /// <summary>
        /// チェックリスト履歴データを取得します。(OFFLINE)
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <param name="retWriteTable"></param>
        /// <param name="retDispTable"></param>
        /// <returns>true=OK/false=NG</returns>
        private bool GetPreErrorDataForOffline(UnitAttribute unitInfo, out PreErrorTxFrameTbl retWriteTable, out PreErrorDispDataTbl[] retDispTable)
        {
            retWriteTable = null;
            retDispTable = null;

            // Offline replay needs the session ID of the stored monitoring run.
            if (RequestID == null)
            {
                return false;
            }

            MtNetPack.DBManager.MonitorInfo.Get(RequestID);

            // Lump-monitor units read frame and display rows stored under RequestID, falling back
            // to the master rows; the others rebuild both tables from the table files and fail if
            // either file is missing.
            if (unitInfo.CanUseLumpMonitor)
            {
                // 機能識別により、まとめ監視を使用している
                retWriteTable = SetMonitorCommandFromDB(RequestID, MtNetPack.UnitInfoManager.GetIOperationStatus(UnitAddress));
                retDispTable = SetPreErrorDispTable(RequestID, UnitAddress);
            }
            else
            {
                // 機能識別が使用できない
                retWriteTable = SetPreErrorTxFrameTableFromFile(UnitAddress);
                retDispTable = SetPreErrorDispTable(UnitAddress);
                if (retWriteTable == null || retDispTable == null)
                {
                    return false;
                }

                // チェックリスト履歴データ警告数を設定
                if (unitInfo is IOperationStatus) { (unitInfo as IOperationStatus).SetPreErrorDataNum(retWriteTable.TxFrameCnt); }
            }

            return true;
        }
        #endregion チェックリスト履歴データを取得(OFFLINE)

        #endregion チェックリスト履歴データを取得

        #region DB登録

        /// <summary>
        /// 監視テーブル情報登録
        /// </summary>
        /// <param name="retWriteTable"></param>
        private void DBRegistPreErrorMonitorPolling(PreErrorTxFrameTbl retWriteTable)
        {
            //------------------------------------
            //監視設定情報 書込み
            MonitorInfoModel model = new MonitorInfoModel();
            // Monitor row for the session: its name is the session ID, the data type is pre-error,
            // and the mail, dial-up and interval fields are blank or zero.
            model.RequestID = RequestID;
            model.MonitorName = RequestID;
            model.G50_ProductNo = null;
            model.G50_Name = null;
            model.G50_LocationID = null;
            model.Finished = 0;
            model.DataType = Resources.EDataType_PreErrors;
            model.MoniType = string.Empty;
            model.DialUpName = null;
            model.G50_IpAddress = null;
            model.G50_MailFrom = null;
            model.SMTP_IpAddress = null;
            model.G50_MailTo1 = null;
            model.G50_MailTo2 = null;
            model.G50_MailTo3 = null;
            model.G50_MailTo4 = null;
            model.G50_MailTo5 = null;
            model.Comment = null;
            model.StartDateTime = MonStartDateTime;
            model.SendInterval = 0;
            model.CommandInterval = 0;
            model.NotifyInterval = 0;
            model.PopAccessInterval = 0;
            // The end time comes from a default date string in the resources.
            model.EndDateTime = DateTime.Parse(Resources.DefVal_ProtEndDate_Yyyy);
            model.CurTxDateTime = MonStartDateTime;
            model.CurMoniRecordNo = 0;
            model.Updated = DateTime.Now;
            model.CustomerName = null;
            model.DatabaseName = null;
            model.TableName = null;
            model.AreaName = null;
            model.AcSystemName = null;
            model.OperateMode = 0;
            model.AccessNo = null;
            model.SeriesNo = 0;
            model.SeriesName = null;
            model.IsFlexibleCycle = 0;
            model.BralefenToolVersion = null;
            model.OSVersion = null;
            model.OSLocalizeInfo = null;
            model.ConnectStatus = null;
            model.SupportComment = null;
            // The login password is stored only in password mode.
            if (MtNetPack.IsPasswordMode)
            {
                model.LoginPassword = MtNetPack.LoginPassword;
            }
            else
            {
                model.LoginPassword = null;
            }
            // Deleting before inserting makes a rerun under the same RequestID replace the row
            // instead of adding another; the unit table below follows the same pattern.
            MtNetPack.DBManager.MonitorInfo.Delete(RequestID);
            MtNetPack.DBManager.MonitorInfo.Set(model);

            //------------------------
            //ユニット情報 書込み
            List<UnitInfoModel> UnitAdrsDBList = new List<UnitInfoModel>();
            // Stores the unit at TargetAddress as unit number 1.
            UnitInfoModel UnitAdrsModel = MtNetPack.UnitAttributeInfo[retWriteTable.TargetAddress].ToDB(RequestID);
            UnitAdrsModel.UnitNo = 1;
            UnitAdrsModel.Updated = DateTime.Now;
            UnitAdrsDBList.Add(UnitAdrsModel);

            MtNetPack.DBManager.UnitInfo.Delete(RequestID);
            MtNetPack.DBManager.UnitInfo.Create(UnitAdrsDBList);

        }

        /// <summary>
        /// チェックリスト履歴データ情報登録
        /// </summary>
        /// <param name="unitNo">ユニット管理番号</param>
        /// <param name="retWriteTable"></param>
        private void DBRegistPreErrorMonitorPolling(int unitNo, PreErrorTxFrameTbl retWriteTable)
        {
            //------------------------------------
            //監視情報テーブル書き込み(MoniRecorNo、TxDateTime、RxDateTimeを取得日時に書き換え)
            MonitorInfoModel bralefenModel = new MonitorInfoModel();
            // Updates the session's monitor row with the start time and record number 1; in the
            // online run the other overload writes the full row just before this one.
            bralefenModel.RequestID = RequestID;
            bralefenModel.MonitorName = RequestID;
            bralefenModel.MoniType = Resources.MoniType_Polling;
            bralefenModel.StartDateTime = MonStartDateTime;
            bralefenModel.CurTxDateTime = MonStartDateTime;
            bralefenModel.CurMoniRecordNo = 1;
            bralefenModel.Updated = DateTime.Now;
            MtNetPack.DBManager.MonitorInfo.SetDateTimeRecordNumber(bralefenModel);

            //-----------------------
            //入出力情報書込み
            int RecordNumber = 0;
            List<TxRxDataModel> txRxDataList = new List<TxRxDataModel>();

            //送信情報
            RecordNumber++;
            // Every session starts with a blank placeholder row dated MonDate, with both addresses
            // 0 and an empty frame.
            TxRxDataModel txRxDataTx = new TxRxDataModel();
            txRxDataTx.MoniRecordNo = 1;
            txRxDataTx.TxDateTime = retWriteTable.MonDate;
            txRxDataTx.RxDateTime = retWriteTable.MonDate;
            txRxDataTx.SelfAdrs = 0;
            txRxDataTx.UnitAdrs = 0;
            txRxDataTx.HDCMOP = "";
            txRxDataTx.XML = "";
            txRxDataTx.TxOrRx = 1;
            txRxDataTx.Updated = DateTime.Now;
            txRxDataTx.Comment = "";
            txRxDataList.Add(txRxDataTx);

            //機器からの応答
            if (IsVersionHigh(MtNetPack.UnitAttributeInfo[retWriteTable.TargetAddress]) && retWriteTable.ErrCode != null && retWriteTable.ErrCode.Length > 0)
            {
                // For units where IsVersionHigh holds and a status reply was captured, that reply
                // becomes its own row, timed with the first frame's receive time.
                RecordNumber++;
                TxRxDataModel txRxDataErr = new TxRxDataModel();
                txRxDataErr.MoniRecordNo = 1;
                txRxDataErr.TxDateTime = retWriteTable.MonDate;
                txRxDataErr.RxDateTime = retWriteTable.RxDateTime[0, 0];
                txRxDataErr.SelfAdrs = (byte)MtNetPack.MonManager.SelfMnetAddress;
                txRxDataErr.UnitAdrs = (byte)retWriteTable.TargetAddress;
                txRxDataErr.HDCMOP = retWriteTable.ErrCode;
                txRxDataErr.XML = "";
                txRxDataErr.TxOrRx = 1;			//受信
                txRxDataErr.Updated = DateTime.Now;
                txRxDataErr.Comment = "";
                txRxDataList.Add(txRxDataErr);
            }

            //異常検出以外の電文
            for (int j = 0; j < retWriteTable.BaseTxFrameCnt; j++)
            {
                // Frame rows go in row-major order, one per [j, k] cell with empty replies
                // included; 2 rows of 3 frames add 6 rows.
                for (int k = 0; k < retWriteTable.TxFrameCnt; k++)
                {
                    RecordNumber++;
                    TxRxDataModel txRxData = new TxRxDataModel();
                    txRxData.MoniRecordNo = 1;
                    txRxData.TxDateTime = retWriteTable.MonDate;
                    txRxData.RxDateTime = retWriteTable.RxDateTime[j, k];
                    txRxData.SelfAdrs = (byte)MtNetPack.MonManager.SelfMnetAddress;
                    txRxData.UnitAdrs = (byte)retWriteTable.TargetAddress;
                    txRxData.HDCMOP = retWriteTable.RxFrame[j, k];
                    txRxData.XML = "";
                    txRxData.TxOrRx = 1;			//受信
                    txRxData.Updated = DateTime.Now;
                    txRxData.Comment = "";
                    txRxDataList.Add(txRxData);
                }
            }
            MtNetPack.DBManager.TxRxData.Create(RequestID, txRxDataList);

            //------------------------------------------
            //エラー送信フレーム情報
            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            // The master key from GetOscFileName selects this unit's ErrTxFrame and ErrDspMaster
            // rows for its software versions. They are copied under RequestID and the unit number,
            // which is where the offline loaders look first.
            string masterFileName = GetOscFileName(unitInfo).master;

            List<ErrTxFrameModel> eftTableArray =
                MtNetPack.DBManager.ErrTxFrame.Get(masterFileName, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            MtNetPack.DBManager.TxRxData.SetErrTxFrame(RequestID, unitNo, eftTableArray);

            //エラー表示データマスタ情報
            List<ErrDspMasterModel> edmTableArray =
                MtNetPack.DBManager.ErrDspMaster.Get(masterFileName, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            MtNetPack.DBManager.TxRxData.SetErrDspMaster(RequestID, unitNo, edmTableArray);

        }

        private PreErrorTxFrameTbl SetMonitorCommandFromDB(IOperationStatus iOpeStatus)
        {
            int unitNo = iOpeStatus.Address;
            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            FileName fileName = GetOscFileName(unitInfo);

            PreErrorTxFrameTbl retTable = new PreErrorTxFrameTbl();

            SessionInfo result =
                MnetCommandsGenerator.MonitorTargetCommandMonReq(unitNo, MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.PreErrorMonitor);
            List<MnetCommandsAnalyzer.MonitorTargetCommandInfo> response;
            // Asks the device which monitor-target commands it uses for pre-error monitoring; any
            // analyzer result other than OK returns null.
            if (MnetCommandsAnalyzer.MonitorTargetCommandMonitorRes(MtNetPack.MonManager.Polling(result.RequestCommand, result.SendAddress), MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.PreErrorMonitor, out response)
                != MnetCommandAnalyzerResult.OK)
            {
                return null;
            }

            // Lump frames use command X1 with no fixed data length.
            retTable.TxCommand = "X1";
            retTable.DataLength = 0;
            retTable.BaseTxFrameCnt = 0;

            // Each reply entry becomes one row, and each row gets PreErrorDataNum frames numbered
            // 001 upward. Two entries and a count of 3 give BaseTxFrameCnt 2, TxFrameCnt 3 and
            // frames X1 + op + 001 to 003; with a count of 0 the rows are still counted but hold
            // no address or frames.
            response.ForEach(monitorTargetCommandInfo =>
            {
                Enumerable.Range(1, iOpeStatus.PreErrorDataNum).ToList().ForEach(txFrameCnt =>
                {
                    retTable.TxFrameCnt = iOpeStatus.PreErrorDataNum;
                    retTable.StartAddr[retTable.BaseTxFrameCnt] = monitorTargetCommandInfo.OPString;
                    retTable.StartAddrDataLength[retTable.BaseTxFrameCnt] = 0;
                    retTable.TxFrame[retTable.BaseTxFrameCnt, txFrameCnt - 1] = string.Format("{0}{1}{2:D3}", retTable.TxCommand, monitorTargetCommandInfo.OPString, txFrameCnt);
                });
                retTable.BaseTxFrameCnt++;
            });

            // The table is also saved as master ErrTxFrame rows with 1-based frame and data
            // numbers, replacing any rows with the same key and versions, so it can be rebuilt
            // later from the database.
            List<ErrTxFrameModel> eftTable = new List<ErrTxFrameModel>();
            for (int j = 1; j <= retTable.BaseTxFrameCnt; j++)
            {
                for (int k = 1; k <= retTable.TxFrameCnt; k++)
                {
                    ErrTxFrameModel eftModel = new ErrTxFrameModel();
                    eftModel.UnitKey = fileName.master;
                    eftModel.SWVer1 = unitInfo.SoftwareVersion;
                    eftModel.SWVer2 = unitInfo.SubSoftwareVersion;
                    eftModel.TxFrameNo = (short)j;
                    eftModel.TxDataNo = (short)k;
                    eftModel.TxCommand = retTable.TxCommand;
                    eftModel.DataLength = (short)(retTable.DataLength);
                    eftModel.TxFrameCnt = (short)(retTable.TxFrameCnt);
                    eftModel.BaseTxFrameCnt = (short)(retTable.BaseTxFrameCnt);
                    eftModel.StartAddr = retTable.StartAddr[j - 1];
                    eftModel.TxFrame = retTable.TxFrame[j - 1, k - 1];
                    eftModel.Updated = DateTime.Now;
                    eftTable.Add(eftModel);
                }
            }
            MtNetPack.DBManager.ErrTxFrame.Delete(fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            MtNetPack.DBManager.ErrTxFrame.Set(eftTable);

            return retTable;
        }

        private PreErrorTxFrameTbl SetMonitorCommandFromDB(string requestID, IOperationStatus iOpeStatus)
        {
            int unitNo = iOpeStatus.Address;

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            FileName fileName = GetOscFileName(unitInfo);

            //送信フレームデータ作成
            PreErrorTxFrameTbl retTable = new PreErrorTxFrameTbl();
            //送信フレームデータ取得(送信日時は、写すモニタの日時を使用)
            List<ErrTxFrameModel> eftACArray = MtNetPack.DBManager.TxRxData.GetErrTxFrame(requestID, unitNo, fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            // 送信フレームデータ取得(送信日時は、写すモニタの日時を使用し、)
            if (eftACArray.Count == 0)
            {
                eftACArray = MtNetPack.DBManager.ErrTxFrame.Get(fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            }
            // Stored rows carry 1-based positions, turned 0-based here. The scalar fields are
            // repeated on every row, so the last row's values stand; an empty list leaves a table
            // with zero counts.
            foreach (ErrTxFrameModel model in eftACArray)
            {
                int txFrameNo = model.TxFrameNo - 1;
                int txDataNo = model.TxDataNo - 1;
                retTable.StartAddr[txFrameNo] = model.StartAddr;
                retTable.TxFrame[txFrameNo, txDataNo] = model.TxFrame;
                retTable.TxCommand = model.TxCommand;
                retTable.DataLength = model.DataLength;
                retTable.TxFrameCnt = model.TxFrameCnt;
                retTable.BaseTxFrameCnt = model.BaseTxFrameCnt;
            }
            return retTable;
        }

        private PreErrorDispDataTbl[] CreatePreErrorDispDataTable(int unitNo, PreErrorTxFrameTbl retWriteTable, List<string> realDateArray)
        {
            List<PreErrorDispDataTbl> retDispTable = null;

            var unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            var fileName = GetOscFileName(unitInfo);

            // 表示テーブルを記録用に退避
            PreErrorDispDataTbl[] dspTable = new PreErrorDispDataTbl[EFM_MAXDISPCNT];
            // Every slot starts as a blank row with ItemNo 0; only slots later filled with a
            // positive item number survive the compaction below.
            for (int l = 0; l < EFM_MAXDISPCNT; l++)
            {
                var data = new PreErrorDispDataTbl();
                data.TableNo = 0;
                data.ItemNo = 0;
                data.DispDataName = "";
                data.TxFrameTblNo = 0;
                data.ReadPoint = 0;
                data.DataByte = 0;
                data.TrnPtrn = 0;
                data.DispPtrn = 0;
                data.DispPosY = 0;
                data.ConversionTbl = false;
                dspTable[l] = data;
            }

            // Conversion entries are looked up by [table id, item number], and pattern tables by
            // display number, with the per-unit file taking precedence over the common one.
            ConvTbl[,] convTbl = MtNetPack.MonDataFile.LoadConvTable(unitInfo, Edition);            // 対象装置用変換テーブル
            PatternTbl[] tableCommon = MtNetPack.MonDataFile.LoadPatternTable(Edition);             // DSP,TRSテーブル
            PatternTbl[] separateTable = MtNetPack.MonDataFile.LoadPatternTable(fileName, Edition); // DSP,TRSテーブル(個別ファイル)

            foreach (string receiveString in realDateArray)
            {
                // Each reply is read at fixed 1-based positions: start address at 5-6, hex byte
                // count at 13, hex item count at 14 and a decimal start position at 15-16; the
                // table id comes from GetTableFile.
                int kanSysID = MonitorCommandAnalyzer.GetTableFile(receiveString, unitInfo);

                int byteNum = (int)Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(receiveString, 13, 1)); //バイト数
                int itemCnt = (int)Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(receiveString, 14, 1)); // 項目数
                int startPoint = (int)Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(receiveString, 15, 2)); //読込み開始位置

                for (int j = 0; j < itemCnt; j++)
                {
                    // Item j occupies four characters, item code then display number: j = 0 reads
                    // positions 17 and 19, and j = 1 reads 21 and 23.
                    int itemNoIndex = ((j * 2) + 7) * 2 + 3;
                    string itemNoL = Microsoft.VisualBasic.Strings.Mid(receiveString, itemNoIndex, 2); //項目コード下位
                    int itemNo = (int)Microsoft.VisualBasic.Conversion.Val("&H" + itemNoL);

                    int dspNoIndex = ((j * 2) + 8) * 2 + 3;
                    string dspNoL = Microsoft.VisualBasic.Strings.Mid(receiveString, dspNoIndex, 2); //表示データNO下位
                    int dspNo = (int)Microsoft.VisualBasic.Conversion.Val("&H" + dspNoL);

                    // Codes 0 and FF mark unused entries; an item is also dropped when the
                    // conversion table has no entry for it or its pre-error flag is not enabled
                    // for this edition.
                    if (itemNoL != "0" && itemNoL != "FF" && dspNoL != "0" && dspNoL != "FF")
                    {
                        if (convTbl[kanSysID, itemNo] != null && MonitorCommandAnalyzer.CheckEnabled(convTbl[kanSysID, itemNo].PreErrFlg, Edition))
                        {
                            // The display slot is the conversion entry's Dsp5PosX, so when two
                            // items share a position only the later one is kept.
                            int number = convTbl[kanSysID, itemNo].Dsp5PosX;

                            var dispData = new PreErrorDispDataTbl();
                            dispData.TableNo = kanSysID;
                            dispData.ItemNo = itemNo;
                            dispData.DispDataName = convTbl[kanSysID, itemNo].Name;
                            // 1-based number of the frame row whose start address equals reply
                            // positions 5-6; 0 when none matches.
                            dispData.TxFrameTblNo = Array.IndexOf(retWriteTable.StartAddr, Microsoft.VisualBasic.Strings.Mid(receiveString, 5, 2)) + 1;
                            // Byte counts 1-3 give per-item read positions, e.g. start 10, byte
                            // count 2 and item j = 3 read at 16. Counts 4-6 share the start
                            // position with a data byte value of 128 and a trigger pattern from
                            // GetTriggerPattern; any other count leaves position and patterns at
                            // 0.
                            if (byteNum == 1 || byteNum == 2 || byteNum == 3)
                            {
                                dispData.ReadPoint = startPoint + j * byteNum;
                                dispData.DataByte = byteNum;
                                if (separateTable[dspNo] != null)
                                {
                                    // The per-unit patterns are used only when both are set (not
                                    // -1); otherwise the common table's entry is used when
                                    // present.
                                    if (separateTable[dspNo].TrsPtn != -1 && separateTable[dspNo].DspPtn != -1)
                                    {
                                        dispData.TrnPtrn = separateTable[dspNo].TrsPtn;
                                        dispData.DispPtrn = separateTable[dspNo].DspPtn;
                                    }
                                    else if (tableCommon[dspNo] != null)
                                    {
                                        //共通テーブルから取得する。
                                        dispData.TrnPtrn = tableCommon[dspNo].TrsPtn;
                                        dispData.DispPtrn = tableCommon[dspNo].DspPtn;
                                    }
                                }
                                else if (tableCommon[dspNo] != null)
                                {
                                    //共通テーブルから取得する。
                                    dispData.TrnPtrn = tableCommon[dspNo].TrsPtn;
                                    dispData.DispPtrn = tableCommon[dspNo].DspPtn;
                                }
                            }
                            else if (byteNum == 4 || byteNum == 5 || byteNum == 6)
                            {
                                dispData.ReadPoint = startPoint;
                                dispData.DataByte = 128;
                                if (tableCommon[dspNo] != null)
                                {
                                    dispData.TrnPtrn = MonitorCommandAnalyzer.GetTriggerPattern(byteNum, j + 1);
                                    dispData.DispPtrn = tableCommon[dspNo].DspPtn;
                                }
                            }
                            dispData.ConversionTbl = false;
                            dspTable[number] = dispData;
                        }
                    }
                }
            }

            retDispTable = new List<PreErrorDispDataTbl>();

            // Compaction keeps slot order and numbers DispPosY from 1, so filled slots 4 and 9
            // become rows 1 and 2.
            for (int i = 0; i < EFM_MAXDISPCNT; i++)
            {
                if (dspTable[i].ItemNo > 0)
                {
                    dspTable[i].DispPosY = retDispTable.Count + 1;
                    retDispTable.Add(dspTable[i]);
                }
            }

            //DB保存
            List<ErrDspMasterModel> edmTableDspArray = new List<ErrDspMasterModel>();
            foreach (var dispData in retDispTable)
            {
                // The frame row number is saved as RxPos1 and the read position as RxPos2, the
                // columns SetPreErrorDispTable(requestID, unitNo) maps back.
                ErrDspMasterModel edmModel = new ErrDspMasterModel();
                edmModel.UnitKey = fileName.master;
                edmModel.SWVer1 = unitInfo.SoftwareVersion;
                edmModel.SWVer2 = unitInfo.SubSoftwareVersion;
                edmModel.TableNo = (short)dispData.TableNo;
                edmModel.ItemNo = (short)dispData.ItemNo;
                edmModel.Name = dispData.DispDataName;
                edmModel.RxPos1 = (short)dispData.TxFrameTblNo;
                edmModel.RxPos2 = (short)dispData.ReadPoint;
                edmModel.DatLen = (short)dispData.DataByte;
                edmModel.TrsPtn = (short)dispData.TrnPtrn;
                edmModel.DspTblNo = (short)dispData.DispPtrn;
                edmModel.DispPosY = (short)dispData.DispPosY;
                // true is stored as -1 and false as 0.
                edmModel.ConversionTbl = dispData.ConversionTbl ? (short)-1 : (short)0;
                edmModel.Updated = DateTime.Now;

                edmTableDspArray.Add(edmModel);
            }

            // Replaces the master display rows for this unit key and versions.
            MtNetPack.DBManager.ErrDspMaster.Delete(fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            MtNetPack.DBManager.ErrDspMaster.Set(edmTableDspArray);

            return retDispTable.ToArray();
        }

        private PreErrorDispDataTbl[] SetPreErrorDispTable(string requestID, int unitNo)
        {
            List<PreErrorDispDataTbl> dispDataList = null;

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            FileName fileName = GetOscFileName(unitInfo);

            //エラー表示データマスタ情報読み込み
            List<ErrDspMasterModel> masterList =
                MtNetPack.DBManager.TxRxData.GetErrDspMaster(requestID, unitNo, fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            // エラー表示データマスタ情報読み込み(データが無かったときのみ実行)
            if (masterList.Count == 0)
            {
                masterList = MtNetPack.DBManager.ErrDspMaster.Get(fileName.master, unitInfo.SoftwareVersion, unitInfo.SubSoftwareVersion);
            }

            dispDataList = new List<PreErrorDispDataTbl>();
            // Rebuilds each row field by field; any nonzero ConversionTbl reads as true.
            foreach (ErrDspMasterModel model in masterList)
            {
                PreErrorDispDataTbl data = new PreErrorDispDataTbl();
                data.TableNo = model.TableNo;
                data.ItemNo = model.ItemNo;
                data.DispDataName = model.Name;
                data.TxFrameTblNo = model.RxPos1;
                data.ReadPoint = model.RxPos2;
                data.DataByte = model.DatLen;
                data.TrnPtrn = model.TrsPtn;
                data.DispPtrn = model.DspTblNo;
                data.DispPosY = model.DispPosY;
                data.ConversionTbl = (model.ConversionTbl == 0 ? false : true);
                dispDataList.Add(data);
            }

            return dispDataList.ToArray();
        }

        #endregion DB登録

        #region ファイル読み込みから取得

        /// <summary>
        /// 送信テーブルデータ設定
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private PreErrorTxFrameTbl SetPreErrorTxFrameTableFromFile(int unitNo)
        {
            PreErrorTxFrameTbl retTable = new PreErrorTxFrameTbl();

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];

            //送信フレームテーブル作成
            string fileName = GetFileName(unitInfo) + EXT_TXFILE;
            // The file name depends on the unit via GetFileName; an unreadable file returns null.
            string[] contents = LoadFile(Path.Combine(BralefenFile.TableDirectory, fileName));
            if (contents == null) { return null; }

            // The first line is a header of command, data length and frame count, so "AB, 16, 5"
            // gives TxCommand AB, DataLength 16 and TxFrameCnt 5.
            if (contents.Length != 0)
            {
                string[] items = contents[0].Split(DELIMITER);
                retTable.TxCommand = GetItem(items, 0).Trim();
                retTable.DataLength = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(items, 1).Trim());
                retTable.TxFrameCnt = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(items, 2).Trim());
            }

            // Each further line is index, start address, data length, with a 1-based index; lines
            // with an index of 765 or more are skipped. BaseTxFrameCnt counts accepted lines
            // rather than the highest index, and the frame builders read only that many leading
            // rows.
            for (int j = 1; j < contents.Length; j++)
            {
                string[] items = contents[j].Split(DELIMITER);
                int index = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(items, 0).Trim());
                if (index < retTable.StartAddr.Length)
                {
                    retTable.StartAddr[index - 1] = GetItem(items, 1).Trim();
                    retTable.StartAddrDataLength[index - 1] = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(items, 2).Trim());
                    retTable.BaseTxFrameCnt++;
                }
            }

            // 送信フレーム作成
            if (MtNetPack.MonDataFile.GetPreErrorFileName(unitInfo) != "")
            {
                // A protocol master file name, the Maintenance type, attribute 131 with a type
                // above 34, or attribute 155 selects numbered frames; everything else gets R2WR2
                // address frames. The && binds before the ||.
                SetNormalTxFrame(ref retTable);
            }
            else if (MonitorType == PreErrorMonitorType.Maintenance || (unitInfo.AttributeCode == 131 && unitInfo.TypeCode > 34 || unitInfo.AttributeCode == 155))
            {
                SetNormalTxFrame(ref retTable);
            }
            else
            {
                SetR2WR2TxFrame(ref retTable);
            }

            return retTable;
        }

        /// <summary>
        /// 送信フレーム作成【通常】
        /// </summary>
        /// <param name="retTable"></param>
        private void SetNormalTxFrame(ref PreErrorTxFrameTbl retTable)
        {
            for (int j = 0; j < retTable.BaseTxFrameCnt; j++)
            {
                for (int k = 0; k < retTable.TxFrameCnt; k++)
                {
                    // The frame suffix is the last two digits of the 1-based data number padded
                    // to three digits. Example: k + 1 = 7 gives "007" and the suffix "07"; k + 1 =
                    // 12 gives "012" and "12".
                    retTable.TxFrame[j, k] = retTable.TxCommand + retTable.StartAddr[j] + (k + 1).ToString("d3").Substring(1, 2);
                }
            }
        }

        /// <summary>
        /// 送信フレーム作成【R2WR2】
        /// </summary>
        /// <param name="retTable"></param>
        private void SetR2WR2TxFrame(ref PreErrorTxFrameTbl retTable)
        {
            // Address frames step through memory: row j's start address plus dataLength per frame,
            // printed as six hex digits and byte-reversed. With start 001000 and length 16, frame
            // k = 2 is 0x001020 and is sent as TxCommand + 201000.
            for (int j = 0; j < retTable.BaseTxFrameCnt; j++)
            {
                int dataLength =
                    retTable.StartAddrDataLength[j] == 0 ? retTable.DataLength : retTable.StartAddrDataLength[j];

                for (int k = 0; k < retTable.TxFrameCnt; k++)
                {
                    //並びが逆なのでひっくり返す
                    string addr =
                        ((int)Microsoft.VisualBasic.Conversion.Val("&h" + retTable.StartAddr[j]) + (dataLength * k))
                        .ToString("x6").Substring(0, 6);

                    addr = addr.Substring(4, 2) + addr.Substring(2, 2) + addr.Substring(0, 2);
                    retTable.TxFrame[j, k] = retTable.TxCommand + addr;
                }
            }
        }

        /// <summary>
        /// 表示テーブルデータ設定
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private PreErrorDispDataTbl[] SetPreErrorDispTable(int unitNo)
        {
            List<PreErrorDispDataTbl> dispDataList = new List<PreErrorDispDataTbl>();

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];

            //エラー表示テーブルデータ作成
            string dspDataFileName = GetFileName(unitInfo) + EXT_DSPFILE;
            // An unreadable display file returns null.
            string[] dspDataContents = LoadFile(Path.Combine(BralefenFile.TableDirectory, dspDataFileName));
            if (dspDataContents == null) { return null; }

            for (int i = 0; i < dspDataContents.Length; i++)
            {
                PreErrorDispDataTbl data = new PreErrorDispDataTbl();
                // Each line is a name, a tab, then comma fields: frame row, read position, hex
                // byte count, hex trigger pattern, display pattern, row position and conversion
                // flag. Lines without a tab are skipped, and full-width spaces are removed from
                // the name.
                string[] items = Regex.Split(dspDataContents[i], "\t");
                data.DispDataName = GetItem(items, 0).Trim().Replace("　", string.Empty);
                if (items.Length > 1)
                {
                    string[] subItems = items[1].Split(DELIMITER);
                    data.TxFrameTblNo = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(subItems, 0).Trim());
                    data.ReadPoint = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(subItems, 1).Trim());
                    data.DataByte = (int)Microsoft.VisualBasic.Conversion.Val("&H" + GetItem(subItems, 2).Trim());
                    data.TrnPtrn = (int)Microsoft.VisualBasic.Conversion.Val("&H" + GetItem(subItems, 3).Trim());
                    data.DispPtrn = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(subItems, 4).Trim());
                    data.DispPosY = (int)Microsoft.VisualBasic.Conversion.Val(GetItem(subItems, 5).Trim());
                    data.ConversionTbl = ((int)Microsoft.VisualBasic.Conversion.Val(GetItem(subItems, 6).Trim()) == 0 ? false : true);
                    dispDataList.Add(data);
                }
            }

            return dispDataList.ToArray();
        }

        /// <summary>
        /// テーブルデータ読込み
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string[] LoadFile(string path)
        {
            // Any exception while reading returns null, which callers treat as a missing table.
            string text;
            try
            {
                using (FCReader reader = new FCReader(path))
                {
                    text = reader.ReadLineAll();
                }
            }
            catch
            {
                return null;
            }

            // Cleanup order matters. Comments go first, then everything up to the last START
            // marker, then everything from the first END marker, then whitespace-only lines, and
            // finally spaces at the very start of the text; the rest is split on CRLF.
            text = Regex.Replace(text, COMMENT_CHAR + ".*", "");
            text = Regex.Replace(text, ".*" + START_STRING, "", RegexOptions.Singleline);
            text = Regex.Replace(text, END_STRING + ".*", "", RegexOptions.Singleline);
            text = Regex.Replace(text, "^\\s*$", "", RegexOptions.Multiline);
            text = Regex.Replace(text, "^ *", "", RegexOptions.Singleline);

            return Regex.Split(text, "\r\n");
        }

        /// <summary>
        /// アイテム取得
        /// </summary>
        /// <param name="items"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetItem(string[] items, int index)
        {
            // An index past the end gives an empty string, so a missing field parses to 0 through
            // Val.
            if (items.Length > index)
            {
                return items[index].Trim();
            }
            else
            {
                return "";
            }
        }

        #endregion ファイル読み込みから取得

        /// <summary>
        /// チェックリスト履歴データ取得
        /// </summary>
        /// <param name="unitNo"></param>
        /// <param name="retWriteTable"></param>
        private void DBRegistPreErrorMonitorPolling(int unitNo, ref PreErrorTxFrameTbl retWriteTable)
        {
            // Online it polls the device, writes the monitor and unit rows, and then writes the
            // update that adds the frame rows, so the session rows exist before the frames keyed
            // by RequestID. Offline it fills RxFrame, ErrCode and MonDate from the rows stored
            // under RequestID.
            string errCode = "";
            // チェックリスト履歴データタイプによって処理を分ける
            if (IsOnlineMode)
            {
                // オンライン
                retWriteTable.MonDate = DateTime.Now;

                // Units where IsVersionHigh holds are first asked for their status under the
                // session ID, and the raw reply is kept as ErrCode.
                if (IsVersionHigh(MtNetPack.UnitAttributeInfo[unitNo]))
                {
                    //送信
                    errCode = MtNetPack.MonManager.Polling(MnetSendCommands.BralefenNormalStatusChangeReq, unitNo, RequestID);
                    retWriteTable.ErrCode = errCode;
                }

                // Total frame count for progress: 2 rows of 3 frames report 16, 33, 50, 66, 83 and
                // 100 percent.
                int frameCount = retWriteTable.BaseTxFrameCnt * retWriteTable.TxFrameCnt;
                int count = 0;
                for (int i = 0; i < retWriteTable.BaseTxFrameCnt; i++)
                {
                    // マルチポーリング送信コマンド作成
                    CommandSet msList = new CommandSet();
                    // Each row's frames go out as one multi-polling batch, so result k lines up
                    // with frame k of that row.
                    msList.RequestID = RequestID;
                    for (int j = 0; j < retWriteTable.TxFrameCnt; j++)
                    {
                        string frame = retWriteTable.TxFrame[i, j];
                        SessionInfo ses = new SessionInfo(unitNo, frame, false);
                        msList.Add(ses);
                    }

                    CommandSet resultList = MtNetPack.MonManager.MultiPolling(msList);
                    for (int k = 0; k < resultList.Count; k++)
                    {
                        if (resultList[k].ResponseCommands.Count > 0)
                        {
                            string response = resultList[k].ResponseCommands[0];
                            // チェックリスト履歴データは応答高位に80bitをたすと、実際に来る応答になるので、実際に来る応答のコマンドを作成
                            string ctype = Microsoft.VisualBasic.Strings.Mid(resultList[k].RequestCommand, 1, 2);
                            // The expected reply is the first two request characters, the next two
                            // read as hex with 0x80 set and printed as three decimal digits, then
                            // the rest; a request starting 0A gives 138 there. A reply that is
                            // empty, shorter or missing that prefix is stored as an empty frame,
                            // and the receive time is recorded either way.
                            int byteLow = (int)Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(resultList[k].RequestCommand, 3, 2)) | 0x80;
                            string answerComand = ctype + byteLow.ToString("d3") + Microsoft.VisualBasic.Strings.Mid(resultList[k].RequestCommand, 5);
                            //正しいフレームならセットする
                            if (!string.IsNullOrEmpty(response) && response.Length >= answerComand.Length && response.StartsWith(answerComand))
                            {
                                retWriteTable.RxFrame[i, k] = response;
                                retWriteTable.RxDateTime[i, k] = DateTime.Now;
                            }
                            else
                            {
                                retWriteTable.RxFrame[i, k] = "";
                                retWriteTable.RxDateTime[i, k] = DateTime.Now;
                            }
                        }
                        else
                        {
                            retWriteTable.RxFrame[i, k] = "";
                            retWriteTable.RxDateTime[i, k] = DateTime.Now;
                        }

                        // プログレスイベント
                        count++;
                        if (ProgressChanged != null)
                        {
                            int value = (int)((double)count / (double)frameCount * 100);
                            ProgressChanged(value);
                        }
                    }
                }
                // DBにテーブルを登録
                DBRegistPreErrorMonitorPolling(retWriteTable);

                // DBにユニット情報、監視情報、送受信データを登録
                DBRegistPreErrorMonitorPolling(unitNo, retWriteTable);
            }
            else
            {
                // オフライン
                List<TxRxDataModel> monitorList = MtNetPack.DBManager.TxRxData.Get(RequestID, 1, true);
                List<TxRxDataModel> receivedList = new List<TxRxDataModel>();

                // Only received rows (TxOrRx 1) that begin with one of the three status reply
                // prefixes are candidates.
                foreach (TxRxDataModel model in monitorList)
                {
                    if (model.TxOrRx == 1)
                    {
                        if (model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusChangeRes) ||
                            model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusMonRes) ||
                            model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusRes))
                        {
                            receivedList.Add(model);
                        }
                    }
                }

                // For each frame, the first candidate starting with GetRetryCommand of that frame
                // becomes its reply; unmatched cells stay null, and RxDateTime is not set on this
                // path.
                for (int i = 0; i < retWriteTable.BaseTxFrameCnt; i++)
                {
                    for (int j = 0; j < retWriteTable.TxFrameCnt; j++)
                    {
                        foreach (TxRxDataModel model in receivedList)
                        {
                            string response = GetRetryCommand(retWriteTable.TxFrame[i, j]);
                            if (model.HDCMOP.StartsWith(response))
                            {
                                retWriteTable.RxFrame[i, j] = model.HDCMOP;
                                break;
                            }
                        }
                    }
                }

                if (IsVersionHigh(MtNetPack.UnitAttributeInfo[unitNo]))
                {
                    // The last candidate starting with the status reply becomes ErrCode.
                    foreach (TxRxDataModel model in receivedList)
                    {
                        if (model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusRes))
                        {
                            retWriteTable.ErrCode = model.HDCMOP;
                        }
                    }
                }

                // MonDate is the receive time of the first stored row; with no rows it keeps its
                // default.
                if (monitorList.Count > 0)
                {
                    retWriteTable.MonDate = monitorList[0].RxDateTime;
                }
            }
        }

        /// <summary>
        /// 送信フレームの正の論理を返します。
        /// </summary>
        /// <param name="commandString"></param>
        /// <returns></returns>
        private string GetRetryCommand(string commandString)
        {
            // Commands shorter than four characters return the Dummy command. Otherwise characters
            // 3-4 are read as hex, 0x80 is added, the sum is cut to eight bits and printed as
            // three decimal digits: 01 becomes 129, and 90 becomes 016 (0x90 + 0x80 = 0x110, low
            // byte 16).
            var retryCommand = MnetSendCommands.Dummy;
            if (commandString.Length >= 4)
            {
                var protocol = commandString.Substring(2, 2);
                var replaceProtocol = ((((int)Microsoft.VisualBasic.Conversion.Val("&H" + protocol)) & 0xFF) + 0x80 & 0xFF)
                    .ToString("d3");
                retryCommand = string.Format("{0}{1}{2}", commandString.Substring(0, 2), replaceProtocol,
                    commandString.Substring(4));
            }
            return retryCommand;
        }

        /// <summary>
        /// チェックリスト履歴データ作成
        /// </summary>
        /// <param name="unitNo"></param>
        /// <param name="retWriteTable"></param>
        /// <param name="retDispTable"></param>
        /// <returns></returns>
        private PreErrorDataMonitorModel CreatePreErrorMonitorData(int unitNo, PreErrorTxFrameTbl retWriteTable, PreErrorDispDataTbl[] retDispTable)
        {

            PreErrorDataMonitorModel retModel = new PreErrorDataMonitorModel();

            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            // Starts as the type name and may get an error-code suffix below.
            retModel.UnitInfo = unitInfo.GetUnitTypeName(true);
            retModel.Date = retWriteTable.MonDate;

            // チェックリスト履歴データ警告数(PreErrorDataNum)を取得
            if (unitInfo is IOperationStatus)
            {
                var operationStatusInfo = (IOperationStatus)unitInfo;
                // The count set on the unit earlier in the run; it drives the CSV data-number
                // line.
                retModel.DataNum = operationStatusInfo.PreErrorDataNum;
            }

            //エラーコード
            if (IsVersionHigh(MtNetPack.UnitAttributeInfo[unitNo]))
            {
                // Characters 5-6 of the status reply are read as hex flags: bit 0x10 means a code
                // is present, and bit 0x20 picks characters 15-18 over 11-14. So 30 gives 15-18,
                // 10 gives 11-14, and 20 keeps the empty placeholder.
                string tmp = MnetRecieveCommands.BralefenNormalStatusEmptyData;
                if (retWriteTable.ErrCode != null && retWriteTable.ErrCode.Length > 0 && retWriteTable.ErrCode.StartsWith(MnetRecieveCommands.BralefenNormalStatusRes))
                {
                    int type = (int)Microsoft.VisualBasic.Conversion.Val("&H" + Microsoft.VisualBasic.Strings.Mid(retWriteTable.ErrCode, 5, 2));
                    if ((type & 0x10) != 0)
                    {
                        if ((type & 0x20) != 0)
                        {
                            tmp = Microsoft.VisualBasic.Strings.Mid(retWriteTable.ErrCode, 15, 4);
                        }
                        else
                        {
                            tmp = Microsoft.VisualBasic.Strings.Mid(retWriteTable.ErrCode, 11, 4);
                        }
                    }
                }
                retModel.UnitInfo = String.Format("{0} {1}{2}", retModel.UnitInfo, Resources.PreErrorDataMonitor_Caption_ErrorCode, tmp);
            }

            //表示テーブル作成
            new MonitorCommandAnalyzer().CreatePreErrorLog(
                retWriteTable.RxFrame, retWriteTable.TxFrameCnt,
                MonitorType == PreErrorMonitorType.MemDumpR2WR2,
                MtNetPack.MonDataFile.MonConvTbl, _dataConversionTbl,
                Edition, ref retDispTable, MtNetPack.ValueDispType
                );

            // CreatePreErrorLog takes the display table by ref and fills each row's DispData,
            // which is copied into ItemValues; rows without data get no values.
            retModel.PreErrorDataDispInfoList = new List<PreErrorDataMonitorModel.PreErrorDataDispInfo>();
            foreach (PreErrorDispDataTbl model in retDispTable)
            {
                PreErrorDataMonitorModel.PreErrorDataDispInfo tmpModel = new PreErrorDataMonitorModel.PreErrorDataDispInfo();
                tmpModel.ItemName = model.DispDataName;
                tmpModel.ItemDispPosY = model.DispPosY;
                tmpModel.TableNo = (int)model.TableNo;
                tmpModel.ItemNo = (int)model.ItemNo;
                if (model.DispData != null)
                {
                    tmpModel.ItemValues = model.DispData.ToArray();
                }
                retModel.PreErrorDataDispInfoList.Add(tmpModel);
            }

            return retModel;
        }

        #region チェックリスト履歴データリストにのせるか判定する


        /// <summary>
        /// チェックリスト履歴データタイプを判定
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private PreErrorMonitorType GetMonitorType(int unitNo)
        {
            UnitAttribute unitInfo = MtNetPack.UnitAttributeInfo[unitNo];
            if (IsOnlineMode)
            {
                return GetMonitorTypeForOnline(unitInfo);
            }
            else
            {
                return GetMonitorTypeForOffline(unitInfo);

            }
        }
        
        private PreErrorMonitorType GetMonitorTypeForOnline(UnitAttribute unitModel)
        {
            // Unit attributes outside the listed set get no pre-error data online.
            if (!IsPreErrDataTarget(unitModel.AttributeCode))
            {
                return PreErrorMonitorType.None;
            }

            var monitorType = PreErrorMonitorType.None;
            // MSpec 4 or 6 defaults to MemDumpNormal, is upgraded to Maintenance when
            // FunctionIdentify allows the maintenance command, and for attribute 128 is then
            // refined by GetMonitorByUnitAttributes. Other MSpec values go by KisyuCode: 2 gives
            // MemDumpR2WR2, 8, 10 or 12 give MemDumpNormal, and the rest give None.
            if (unitModel.MSpec == 4 || unitModel.MSpec == 6)
            {
                //特定の装置以外は保守コマンドを使用しないためスペック類で分ける。
                monitorType = PreErrorMonitorType.MemDumpNormal;

                // 保守コマンドでのチェックリスト履歴データ情報取得判定
                if (FunctionIdentify.CanPreErrorMonitorByMaintenanceCommand)
                {
                    monitorType = PreErrorMonitorType.Maintenance;
                }

                //パッケージエアコンの場合のみR2WR2対応している状態もチェックする必要があるため
                if (unitModel.AttributeCode == 128)
                {
                    monitorType = GetMonitorByUnitAttributes(unitModel, monitorType);
                }
            }
            else
            {
                switch (unitModel.KisyuCode)
                {
                    case 2:
                        return PreErrorMonitorType.MemDumpR2WR2;
                    case 8:
                    case 10:
                    case 12:
                        return PreErrorMonitorType.MemDumpNormal;
                    default:
                        return PreErrorMonitorType.None;
                }
            }
            return monitorType;
        }

        /// <summary>
        /// 機器属性の情報で分別してチェックリスト履歴データタイプを取得します。
        /// </summary>
        /// <param name="unitModel"></param>
        /// <param name="monitorType"></param>
        /// <returns></returns>
        private PreErrorMonitorType GetMonitorByUnitAttributes(UnitAttribute unitModel, PreErrorMonitorType monitorType)
        {
            PreErrorMonitorType retMonitorType;
            // Kisyu 25, 30 and 31 give None and 81 and 82 give Maintenance whatever the input.
            // Otherwise the input type stands, except that units where IsVersionHigh holds keep
            // only Maintenance, so Kisyu 40 with MemDumpNormal becomes None.
            switch (unitModel.KisyuCode)
            {
                case 25:
                case 30:
                case 31:
                    retMonitorType = PreErrorMonitorType.None;
                    break;
                case 81:
                case 82:
                    retMonitorType = PreErrorMonitorType.Maintenance;
                    break;
                default:
                    retMonitorType = monitorType;
                    if (IsVersionHigh(MtNetPack.UnitAttributeInfo[unitModel.Address]))
                    {
                        if (retMonitorType != PreErrorMonitorType.Maintenance)
                        {
                            retMonitorType = PreErrorMonitorType.None;
                        }
                    }
                    break;
            }
            return retMonitorType;

        }

        /// <summary>
        /// Attribute list checked by the online type choice.
        /// </summary>
        private bool IsPreErrDataTarget(int unitAttribute)
        {
            switch (unitAttribute)
            {
                case 128: //パッケージエアコン
                case 131: //家庭用ルームエアコン
                case 136: //家庭用ビルエアコン
                case 155: //チリングユニット
                case 157: //熱源ユニット
                case 167: //南極RHC
                case 168: //南極SRC40
                case 169: //北極機
                case 176: //大温度差ユニット
                case 177: //スクロールチラー
                case 178: //アツカイ
                case 180: //デシカント
                case 192: //YVAヘッド
                case 193: //YVAアウト
                    return true;
                default:
                    return false;
            }
        }

        private PreErrorMonitorType GetMonitorTypeForOffline(UnitAttribute unitModel)
        {
            // Scans the stored rows in order: the first status-change reply means Maintenance, the
            // first status-monitor reply hands over to UnitAttributesForDB, and no match gives
            // None.
            List<TxRxDataModel> monitorList = MtNetPack.DBManager.TxRxData.Get(RequestID, 1, true);

            foreach (TxRxDataModel model in monitorList)
            {
                if (model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusChangeRes))
                {
                    //保守
                    return PreErrorMonitorType.Maintenance;
                }
                if (model.HDCMOP.StartsWith(MnetRecieveCommands.BralefenNormalStatusMonRes))
                {
                    return UnitAttributesForDB(unitModel);
                }
            }
            return PreErrorMonitorType.None;
        }

        /// <summary>
        /// 機器属性でR2,R2WR2、通常を判定
        /// </summary>
        /// <param name="unitModel"></param>
        /// <returns></returns>
        private static PreErrorMonitorType UnitAttributesForDB(UnitAttribute unitModel)
        {
            // Attributes 131, 155 and 176 give MemDumpNormal; 128 does so when
            // IsAmIndoorOrAmOutdoorAc holds or Kisyu is 87, and otherwise falls through. After
            // that, MSpec 4 or 6 gives MemDumpNormal, Kisyu 2 gives MemDumpR2WR2, and anything
            // else MemDumpNormal.
            switch (unitModel.AttributeCode)
            {
                case 131: //家庭用ルームエアコン
                case 155: //家庭用ブルエアコン
                case 176: //大温度差
                    return PreErrorMonitorType.MemDumpNormal;
                case 128:
                    if (unitModel.IsAmIndoorOrAmOutdoorAc() || unitModel.KisyuCode == 87)
                    {
                        return PreErrorMonitorType.MemDumpNormal;
                    }
                    break;
            }

            if (unitModel.MSpec == 4|| unitModel.MSpec == 6)
            {
                return PreErrorMonitorType.MemDumpNormal;
            }
            else if (unitModel.KisyuCode == 2)
            {
                return PreErrorMonitorType.MemDumpR2WR2;
            }
            else
            {
                return PreErrorMonitorType.MemDumpNormal;
            }

        }

        #endregion チェックリスト履歴データリストにのせるか判定する

        /// <summary>
        /// ユニット識別
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        private FileName GetOscFileName(UnitAttribute unitInfo)
        {
            FileName retFileName = new FileName();
            string fileName = "";

            // Master key in uppercase hex: two digits each for attribute and Kisyu, one each for
            // factory and MSpec, then the type as two digits, or four when above 255. Attribute
            // 128, Kisyu 2, factory 1, MSpec 4 and type 7 give 80021407, and type 300 would end in
            // 012C.
            if (unitInfo.TypeCode > 255) //600系
            {
                fileName = string.Format("{0:X2}{1:X2}{2:X}{3:X}{4:X4}", unitInfo.AttributeCode, unitInfo.KisyuCode, unitInfo.FactoryPlaceCode, unitInfo.MSpec, unitInfo.TypeCode);
            }
            else
            {
                fileName = string.Format("{0:X2}{1:X2}{2:X}{3:X}{4:X2}", unitInfo.AttributeCode, unitInfo.KisyuCode, unitInfo.FactoryPlaceCode, unitInfo.MSpec, unitInfo.TypeCode);
            }
            retFileName.master = fileName;
            return retFileName;
        }

        /// <summary>
        /// ルームエアコンか判定する
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        private bool IsAc(UnitAttribute unitInfo)
        {
            // A -1 in the type column matches any TypeCode, while attribute 128 with Kisyu 80
            // matches only type 90.
            int[][] targets = new int[][]
            {
                new int[] { 128, 49, -1 },
                new int[] { 128, 50, -1 },
                new int[] { 128, 80, 90 },
                new int[] { 128, 83, 92 },
            };
            return targets.Any(target =>
                target[0] == unitInfo.AttributeCode &&
                target[1] == unitInfo.KisyuCode &&
                (target[2] == -1 || target[2] == unitInfo.TypeCode));
        }

        /// <summary>
        /// モジュール属性がパッケージエアコンかつV6000のエラー予測か判定します
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        private bool IsVersionHigh(UnitAttribute unitInfo)
        {
            // True for attribute 128 unless the Kisyu code is in the list below: Kisyu 40 gives
            // true and 87 gives false.
            if (unitInfo.AttributeCode != 128)
            {
                return false;
            }

            switch (unitInfo.KisyuCode)
            {
                case 25:
                case 30:
                case 31:
                case 33:
                case 34:
                case 35:
                case 36:
                case 48:
                case 81:
                case 82:
                case 87:
                case 135:
                case 136:
                case 239:
                    return false;
                default:
                    return true;
            }
        }
        #region チェックリスト履歴データ送信フレームファイル作成

        /// <summary>
        /// 送信フレームファイル名設定
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        private string GetFileName(UnitAttribute unitInfo)
        {
            string retFileName = "";

            // Fixed file names for the special unit kinds come first, then the common file for
            // units where IsVersionHigh holds that are not in IsAc's list, then a protocol master
            // file name, and only then a name built from the codes.
            if (unitInfo.IsKimukoh())
            {
                //機傾制御Fanチェックリスト履歴データ
                return FileName.EFM_KIMUKOH;
            }
            else if (unitInfo.IsHVRFIC())
            {
                //DVM-Sチェックリスト履歴データ
                return FileName.EFM_DVM_S;
            }
            else if (unitInfo.IsMds())
            {
                // MDS
                return FileName.EFM_MDS;
            }
            else if (IsVersionHigh(unitInfo) && !IsAc(unitInfo))
            {
                //通常とエラー予測
                return FileName.EFM_NORMAL;
            }

            // イニシャル端末に設定したプロトコルマスターファイルを使用する
            retFileName = MtNetPack.MonDataFile.GetPreErrorFileName(unitInfo);
            if (!string.IsNullOrEmpty(retFileName))
            {
                return retFileName;
            }

            // The built name takes leading digits of zero-padded lowercase hex: Kisyu 40 gives
            // "028" and so "02", factory 1 gives "01" and so "0". Types up to 255 end with two
            // type digits (9 becomes 88) plus the GetSwToFile digit; larger types start with the
            // attribute and take four type digits with no version digit.
            StringBuilder tmpFileName = new StringBuilder();
            if (unitInfo.TypeCode > 255) //600系
            {
                tmpFileName.Append(unitInfo.AttributeCode.ToString("x3").Substring(0, 2));
                tmpFileName.Append(unitInfo.KisyuCode.ToString("x3").Substring(0, 2));
                tmpFileName.Append(unitInfo.FactoryPlaceCode.ToString("x2").Substring(0, 1));
                tmpFileName.Append(unitInfo.MSpec.ToString("x2").Substring(0, 1));
                tmpFileName.Append(unitInfo.TypeCode.ToString("x5").Substring(0, 4));
            }
            else
            {
                tmpFileName.Append(unitInfo.KisyuCode.ToString("x3").Substring(0, 2)); //機種コード
                tmpFileName.Append(unitInfo.FactoryPlaceCode.ToString("x2").Substring(0, 1)); //生産工場
                tmpFileName.Append(unitInfo.MSpec.ToString("x2").Substring(0, 1)); //仕様区分
                if (unitInfo.TypeCode == 9)
                {
                    //ヒーポンは形式が同じでタイプが違ったので置き換えを行った
                    tmpFileName.Append("88");
                }
                else
                {
                    tmpFileName.Append(unitInfo.TypeCode.ToString("x3").Substring(0, 2)); //型式
                }

                //ソフトウエアバージョン
                tmpFileName.Append(GetSwToFile(unitInfo));
            }
            return tmpFileName.ToString();
        }

        public bool IsLargeChiller(int adr)
        {
            // Only attribute 176 with type 1; this is what makes GetPreErrorDataRetentionSum
            // return 3.
            if (MtNetPack.UnitAttributeInfo[adr].AttributeCode == 176 && MtNetPack.UnitAttributeInfo[adr].TypeCode == 1)
            {
                return true;
            }
            return false;
        }

        private string GetSwToFile(UnitAttribute unitInfo)
        {
            float swVersion;
            // The first four characters of SoftwareVersion are read as a number and divided by
            // 100, so "0123" gives 1.23; a blank version gives 0.
            if (unitInfo.SoftwareVersion.Trim() == "")
            {
                swVersion = 0.00E+000F;
            }
            else
            {
                swVersion = (float)Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Left(unitInfo.SoftwareVersion, 4)) / 100f;
            }

            //CMB≒ソフトウェアバージョン違いを確立する。
            string tmpVersion = "0";
            // The returned digit separates file variants by type code, MSpec and version range;
            // unmatched combinations return 0.
            switch (unitInfo.TypeCode)
            {
                case 4: //961X
                    //961X ソフトウェアバージョンより、CMB出力なし ソフトウェアバージョン1.22以上、CMB対応
                    if (unitInfo.MSpec == 4)
                    {
                        // Type 4 with MSpec 4: up to 1.22 gives 1, and above it gives 2, so 1.23
                        // gives 2.
                        if (0 <= swVersion && swVersion <= 1.22)
                        {
                            tmpVersion = "1";
                        }
                        else
                        {
                            tmpVersion = "2";
                        }
                    }
                    break;
                case 7: //962X
                    //ソフトウェア番号30.10～32まで、CMB出力なし ソフトウェア番号33以上、CMB対応
                    //仕様区分3
                    if (unitInfo.MSpec == 3)
                    {
                        // Type 7 with MSpec 3: 30.1 to 32 gives 1 and 33 or more gives 2; values
                        // between 32 and 33 keep 0.
                        if (30.1 <= swVersion && swVersion <= 32)
                        {
                            tmpVersion = "1";
                        }
                        else if (33 <= swVersion)
                        {
                            tmpVersion = "2";
                        }
                    }
                    break;
                case 8: //962X水セパ
                case 9: //ヒーポン
                    //960X ソフトウェア番号1.99まで CMB出力なし
                    //ソフトウェア番号2.00以上、CMB対応
                    //エラー予想で呼出した場合はCMBを拾わない。
                    if (unitInfo.MSpec == 4)
                    {
                        // Types 8 and 9 with MSpec 4: up to 1.99 gives 1, and higher versions give
                        // 2, or 3 under Maintenance.
                        if (0 <= swVersion && swVersion <= 1.99)
                        {
                            tmpVersion = "1";
                        }
                        else if (MonitorType != PreErrorMonitorType.Maintenance)
                        {
                            tmpVersion = "2";
                        }
                        else
                        {
                            tmpVersion = "3";
                        }
                    }
                    break;
                case 16: //びるりの
                    //ソフトウェア番号1.02～2.99まで、CMB出力なし
                    //ソフトウェア番号3.04以上、CMB対応
                    if (unitInfo.MSpec == 4)
                    {
                        // Type 16 with MSpec 4: 1.02 to 2.99 gives 1 and 3.04 or more gives 2;
                        // anything else, including below 1.02, keeps 0.
                        if (1.02 <= swVersion && swVersion <= 2.99)
                        {
                            tmpVersion = "1";
                        }
                        else if (3.04 <= swVersion)
                        {
                            tmpVersion = "2";
                        }
                    }
                    break;
                case 33: //びるらく
                    //ソフトウェア番号のDSP出力順序違いを拾うようにした。
                    if (1.30 <= swVersion)
                    {
                        // Type 33 ignores MSpec: 1.30 or more gives 1.
                        tmpVersion = "1";
                    }
                    break;
                case 34: //36シリーズ
                case 35: //36インバータ
                    if (unitInfo.MSpec == 4)
                    {
                        // UnitType is compared as trimmed text; the four listed values give 1
                        // under Maintenance and 2 otherwise, and other unit types keep 0.
                        switch (unitInfo.UnitType.Trim())
                        {
                            case "46":
                            case "56":
                            case "66":
                            case "86":
                                //最新のソフトウェアかつエラー予想で呼出した場合は処理しない。
                                if (MonitorType != PreErrorMonitorType.Maintenance)
                                {
                                    tmpVersion = "2";
                                }
                                else
                                {
                                    tmpVersion = "1";
                                }
                                break;
                        }
                    }
                    break;
                case 81: //PREPACK
                    // Types 81 and 82 give 1 regardless of version.
                    tmpVersion = "1";
                    break;
                case 82: //PREPACK
                    tmpVersion = "1";
                    break;
            }
            return tmpVersion;
        }

        #endregion チェックリスト履歴データ送信フレームファイル作成

        /// <summary>
        /// モニタ表示データCSV出力用ファイルパス取得
        /// </summary>
        /// <returns></returns>
        public string OutputPreErrorDataText(PreErrorDataMonitorModel monitorModel)
        {
            string filePath = "";
            // The file name starts from the monitor name stored for RequestID; online runs store
            // the RequestID itself as that name.
            MonitorInfoModel model = MtNetPack.DBManager.MonitorInfo.Get(RequestID);
            string fileName = model.MonitorName;

            int fileCnt = 1;
            // Tries counters 1, 2 and so on until the path does not exist, so with (1) and (2)
            // present it writes (3).
            do
            {
                filePath = Resources.DefValue_PreErrorMontiorFilePath + "\\" + fileName +
                           Resources.CsvCaption_FormalFormatCaptionParenthesesLeft + fileCnt +
                           Resources.CsvCaption_FormalFormatCaptionParenthesesRightAndCsv;
                fileCnt++;
            } while (File.Exists(filePath));

            // File-system errors while writing are caught and reported as a null path.
            try
            {
                //ＣＳＶデータ書き込み
                OutputCsv(filePath, monitorModel);
            }
            catch (UnauthorizedAccessException)
            {
                filePath = null;
            }
            catch (PathTooLongException)
            {
                filePath = null;
            }
            catch (DirectoryNotFoundException)
            {
                filePath = null;
            }
            catch (IOException)
            {
                filePath = null;
            }

            return filePath;
        }

        /// <summary>
        /// モニタ表示データをCSVに出力します。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="model"></param>
        public void OutputCsv(string filePath, PreErrorDataMonitorModel model)
        {
            // The folder is created first so that a missing directory does not fail the open;
            // FileMode.Create overwrites an existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            using (StreamWriter writer = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding(Resources.CsvDefValue_DefaultEncodingName)))
            {
                OutputCsv(writer, model);
            }
        }
        /// <summary>
        /// The header line holds type info, date, item count, DataNum and the numeric MonitorType,
        /// each followed by the comma resource.
        /// </summary>
        public void OutputCsv(StreamWriter writer, PreErrorDataMonitorModel monitorModel)
        {
            //行用StringBuilder
            StringBuilder sb = new StringBuilder();

            //チェックリスト履歴データ時の機種情報
            sb.Append(Resources.PreErrorDataMonitor_OutputCSV_TypeName + monitorModel.UnitInfo +
                             Resources.CsvValue_Comma);
            //日時情報
            sb.Append(Resources.PreErrorDataMonitor_OutputCSV_DateTime +
                             monitorModel.Date.ToString(Resources.PreErrorDataMonitor_OutputCSV_DateFormat) +
                             Resources.CsvValue_Comma);
            //項目数
            sb.Append(Resources.PreErrorDataMonitor_OutputCSV_ItemQnty + monitorModel.PreErrorDataDispInfoList.Count +
                             Resources.CsvValue_Comma);
            //データ数
            sb.Append(Resources.PreErrorDataMonitor_OutputCSV_DataQnty + monitorModel.DataNum +
                             Resources.CsvValue_Comma);
            //監視タイプ

            sb.Append(Resources.PreErrorDataMonitor_OutputCSV_MonitorType + ((int)MonitorType).ToString("0") +
                             Resources.CsvValue_Comma);
            //改行
            writer.WriteLine(sb.ToString());


            //データ番号情報
            StringBuilder dataNo = new StringBuilder();
            // Data numbers are written in descending order with no trailing separator: DataNum 3
            // gives caption, 3, 2, 1, and DataNum 0 gives just the caption.
            dataNo.Append(Resources.PreErrorDataMonitor_OutputCSV_Item + Resources.CsvValue_Comma);
            for (int i = 1, j = monitorModel.DataNum; i <= j; j--)
            {
                string tmp;
                if (j != i)
                {
                    tmp = j + Resources.CsvValue_Comma;
                }
                else
                {
                    tmp = j.ToString();
                }
                dataNo.Append(tmp);
            }
            //改行
            writer.WriteLine(dataNo.ToString());

            //チェックリスト履歴データデータを書き出す。
            foreach (PreErrorDataMonitorModel.PreErrorDataDispInfo model in monitorModel.PreErrorDataDispInfoList)
            {
                StringBuilder tmpStr = new StringBuilder();
                tmpStr.Append(model.ItemName + Resources.CsvValue_Comma);
                // Values are written last to first to match the descending header, so [a, b, c]
                // becomes name, c, b, a; an empty array writes only the name.
                for (int i = 0, j = model.ItemValues.Length - 1; j >= i; j--)
                {
                    string data;
                    if (j != i)
                    {
                        data = model.ItemValues[j] + Resources.CsvValue_Comma;
                    }
                    else
                    {
                        data = model.ItemValues[j];
                    }
                    tmpStr.Append(data);
                }

                //改行
                writer.WriteLine(tmpStr.ToString());
            }
        }

        /// <summary>
        /// 子機テーブル作成
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, Dictionary<int, string>> SetDataConversionTable()
        {
            Dictionary<int, Dictionary<int, string>> convTable = new Dictionary<int, Dictionary<int, string>>();

            // Returns null when the conversion file cannot be read.
            string[] contents = LoadFile(Path.Combine(BralefenFile.TableDirectory, FileName.EFM_TABLECNV));
            if (contents == null) { return null; }

            string[] lineData = null;    //1行のデータ
            // Returns field index of the current line trimmed, or empty when the line is too
            // short; it captures lineData, which the loop reassigns before each use.
            Converter<int, string> conv = new Converter<int, string>(delegate(int index)
            {
                if (lineData.Length > index)
                {
                    return Regex.Replace(lineData[index], @"^\s*(.*?)\s*$", "$1");
                }
                else
                {
                    return "";
                }
            });

            for (int i = 0; i < contents.Length; i++)
            {
                //書いてある情報をDelimiter区切りを配列に格納する
                lineData = contents[i].Split(DELIMITER);

                int itemIndex = 0;
                // Field 0 is the table number in hex, so 1A gives 26; field 1 is skipped, and
                // fields 2-9 become patterns 1-8.
                int TableNo = (int)Microsoft.VisualBasic.Conversion.Val("&H" + conv(itemIndex++));
                itemIndex++;

                //ポインタのキー
                Dictionary<int, string> pointers = new Dictionary<int, string>();
                //ポインタバターン1-8
                for (int j = CONVERSION_PTN_NO_MIN; j <= CONVERSION_PTN_NO_MAX; j++)
                {
                    //CSVの項目区切で1項目ずつ読み込む
                    string ptn = conv(itemIndex++);
                    pointers.Add(j, ptn);
                }

                // A repeated table number replaces the earlier line, so the last one in the file
                // wins.
                if (convTable.ContainsKey(TableNo))
                {
                    convTable.Remove(TableNo);
                }
                convTable.Add(TableNo, pointers);
            }
            return convTable;
        }
    }
}
