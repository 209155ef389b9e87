/*
 * Reads a unit's error history over the monitor connection, fills an ErrorReportHistoryModel with
 * display records and column flags, and turns that model into delimited CSV text.
 * SetErrorHistryStatus runs first to decide which columns apply, which capabilities the unit
 * reports and how many history slots to read. MonitorErrorHistory then loads the error-code table
 * into shared state and picks one reader based on attribute code, connection type and address.
 * Each reader sends requests through MonManager.MultiPolling or XmlMng and decodes hex replies
 * with the ProcessCHData overloads, whose byte offsets count pairs of hex characters after the
 * first two characters. MakeCsvString and OutputCsv render the model's enabled columns, and
 * ProgressChanged reports percentage progress while reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Reflection;

using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using Selvaro.Framework.CommunicationEngine.G50Xml;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

using static Microsoft.VisualBasic.Conversion;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ErrorReportHistory
{
    /// <summary>
    /// Holds the shared library object plus the error-code table loaded by the latest
    /// MonitorErrorHistory call, so calls on one instance share that table.
    /// </summary>
    public class ErrorReportHistoryLibrary
    {
        /// <summary>
        /// Callback for progress percentages; the readers cap the value at 100 with Math.Min or
        /// step it toward 90 and then 100.
        /// </summary>
        public delegate void Progress(int value);
        /// <summary>
        /// Raised directly from the monitor loops between polling round trips, on the thread that
        /// called the monitor method.
        /// </summary>
        public event Progress ProgressChanged;
        /// <summary>
        /// Composite-format pattern with a single {0} slot for building a CSV file name.
        /// </summary>
        public const string FILENAME_CSV = "ML_{0}.CSV";

        /// <summary>
        /// The numeric values are cast directly to and from G50AlarmListPriorityLevel in
        /// ClearErrorHistory(ErrorType) and in MonitorG50, so they must keep matching that type's
        /// values.
        /// </summary>
        public enum ErrorType {
            CommError = 0,
            UnitErrorDelay = 1,
            UnitError = 2
        }

        /// <summary>
        /// Win32 shell call that finds the program associated with a file and writes its path into
        /// the StringBuilder; a return value above 32 means success.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "FindExecutable")]
        static extern int FindExecutable(string lpFsle, string lpDir, StringBuilder sb);

        /// <summary>
        /// Source of unit attribute info, operate mode, the monitor manager, the XML manager and
        /// the data file loader used throughout this class.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// Reloaded for the target unit on each MonitorErrorHistory call; GetErrorDescription reads
        /// it, so descriptions depend on that load having happened first.
        /// </summary>
        private ErrorCodeTbl[] _errCodeTbls;
        private static string _pdfLauncher;

        /// <summary>
        /// Only stores the shared library object; no communication happens until a method is
        /// called.
        /// </summary>
        public ErrorReportHistoryLibrary(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// エラー履歴の設定を行います。
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="errHistModel">エラー履歴表示モデルのインスタンス</param>
        public void SetErrorHistryStatus(int adr, ErrorReportHistoryModel errHistModel)
        {
            /*--- ユニット属性情報取得 ---*/
            var unitAtr = _mtNetPack.UnitAttributeInfo[adr];

            // Capability flags and the slot count are reset before branching, so each branch
            // starts from false and 0. EnableInfo flags are only switched on below, never off, so
            // a model reused across units keeps columns that were enabled earlier.
            errHistModel.CanDateTimeMon = false;
            errHistModel.CanStatusMon = false;
            errHistModel.CanSystemMon = false;
            errHistModel.ErrorHistoryCount = 0;

            // Units whose AttributeCode is 176, 177 or 178 take their capabilities from cached
            // attribute info without polling; the column layout depends on whether the unit uses
            // the new error-history command.
            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                // New-command units show date/time and flag columns, with Status and UnitDatetime
                // following the cached capability values copied just above.
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    errHistModel.CanStatusMon = unitAtr.CanErrorStateDisp;
                    errHistModel.CanDateTimeMon = unitAtr.CanDateTimeMon;

                    /*--- 表示項目 ---*/
                    errHistModel.EnableInfo.Address = true;
                    errHistModel.EnableInfo.Attribute = true;
                    errHistModel.EnableInfo.Code = true;
                    errHistModel.EnableInfo.Detail = true;
                    errHistModel.EnableInfo.Description = true;
                    errHistModel.EnableInfo.Datatime = true;
                    errHistModel.EnableInfo.Flag = true;
                    errHistModel.EnableInfo.Status = errHistModel.CanStatusMon;
                    errHistModel.EnableInfo.UnitDatetime = errHistModel.CanDateTimeMon;
                }
                else
                {
                    /*--- 表示項目 ---*/
                    errHistModel.EnableInfo.Address = true;
                    errHistModel.EnableInfo.Attribute = true;
                    errHistModel.EnableInfo.Code = true;
                    errHistModel.EnableInfo.Detail = true;
                    errHistModel.EnableInfo.Description = true;
                    // Older units show line, outbreak and restoration columns instead of
                    // date/time, flag and status; MonitorHW fills those fields.
                    errHistModel.EnableInfo.Line = true;
                    errHistModel.EnableInfo.Outbreak = true;
                    errHistModel.EnableInfo.Restoration = true;
                }
                // History clearing is offered for these units unless KisyuCode is 2.
                if (unitAtr.KisyuCode != 2) {
                    errHistModel.EnableInfo.ClearErrorHistory = true;
                }

                /*--- エラー履歴数 ---*/
                if (_mtNetPack.UnitAttributeInfo[adr] is IOperationStatus)
                {
                    // The model's count comes only from attribute info that implements
                    // IOperationStatus, otherwise it stays 0; MonitorHP and MonitorHW read the
                    // same source for their loop count.
                    errHistModel.ErrorHistoryCount = ((IOperationStatus)_mtNetPack.UnitAttributeInfo[adr]).ErrorHistoryNum;
                }
            }
            else
            {
                // When connected through a G-50 and the address is that controller's own M-NET
                // address, columns are set without polling; the history itself comes later from
                // the XML alarm list in MonitorG50.
                if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                    adr == _mtNetPack.MonManager.SelfMnetAddress)
                {
                    /*--- G-50のエラー履歴 ---*/
                    /*--- 表示項目 ---*/
                    errHistModel.EnableInfo.Address = true;
                    errHistModel.EnableInfo.Attribute = true;
                    errHistModel.EnableInfo.System = errHistModel.CanSystemMon;
                    errHistModel.EnableInfo.Code = true;
                    errHistModel.EnableInfo.Detail = true;
                    errHistModel.EnableInfo.Description = true;
                    errHistModel.EnableInfo.Datatime = true;
                    errHistModel.EnableInfo.Flag = true;
                    errHistModel.EnableInfo.Status = errHistModel.CanStatusMon;
                    errHistModel.EnableInfo.UnitDatetime = errHistModel.CanDateTimeMon;

                    /*--- ログ履歴表示項目 ---*/
                    errHistModel.EnableInfo.ClearErrorHistory = true;
                    // Only this branch turns on ChangeErrorType; MonitorG50 tags each record with
                    // an ErrorType.
                    errHistModel.EnableInfo.ChangeErrorType = true;
                }
                else
                {
                    /*--- 親機を指定機種一覧取得の流れで取得している場合があるため、伝送モニタ ---*/
                    CommandSet cmdSet = new CommandSet();
                    // Other units are asked directly for their function-identify data, because
                    // cached attribute info may have come from a different listing path; one reply
                    // supplies both capability bits and the slot count.
                    cmdSet.Add(MnetCommandsGenerator.MtFunctionIdentifyMonReq(adr));
                    cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);
                    // A missing or empty reply leaves the flags false and the count 0, which the
                    // fallback further down then fills.
                    if (cmdSet.Commands[0].ResponseCommands.Count > 0 && cmdSet.Commands[0].ResponseCommands[0] != "")
                    {
                        // Byte 4 holds the supported-command bits and byte 6 the history count,
                        // two hex characters each; a reply too short for the offset yields an
                        // empty string.
                        string strSupported = ProcessCHData(cmdSet.Commands[0].ResponseCommands[0], 4, 1);
                        string strErrorCount = ProcessCHData(cmdSet.Commands[0].ResponseCommands[0], 6, 1);

                        if (strSupported != "")
                        {
                            // Each Support constant is a binary-digit string turned into a mask,
                            // and a capability is on when that bit is set in the hex byte. For
                            // example, a mask string "100" gives 4, and a byte "0C" (12) has that
                            // bit set.
                            if (((int)Val("&H" + strSupported) & Convert.ToInt32(MnetCommandValues.SupportCommandDateTime, 2)) != 0)
                            {
                                errHistModel.CanDateTimeMon = true;
                            }
                            if (((int)Val("&H" + strSupported) & Convert.ToInt32(MnetCommandValues.SupportCommandStatus, 2)) != 0)
                            {
                                errHistModel.CanStatusMon = true;
                            }
                            if (((int)Val("&H" + strSupported) & Convert.ToInt32(MnetCommandValues.SupportCommandSystem, 2)) != 0)
                            {
                                //システム監視対応の空調機は0xF1015で対応ビットがON
                                errHistModel.CanSystemMon = true;
                            }
                        }
                        // The count byte is used only when present and neither the success code
                        // nor the error marker; for example "0A" becomes 10 slots.
                        if (strErrorCount != "" && strErrorCount != MnetCommandValues.SuccessCode &&
                            strErrorCount != MnetCommandValues.Error)
                        {
                            errHistModel.ErrorHistoryCount = Convert.ToInt32(strErrorCount, 16);
                        }
                    }

                    /*--- エラー履歴数 ---*/
                    if (errHistModel.ErrorHistoryCount == 0)
                    {
                        /*--- 保持しているエラー履歴取得数 ---*/
                        if (_mtNetPack.UnitAttributeInfo[adr] is IOperationStatus)
                        {
                            // With no count from the reply, the cached ErrorHistoryNum is tried
                            // next.
                            errHistModel.ErrorHistoryCount = ((IOperationStatus)_mtNetPack.UnitAttributeInfo[adr]).ErrorHistoryNum;
                        }
                        if (errHistModel.ErrorHistoryCount == 0)
                        {
                            // A final default of 10 slots applies when neither the reply nor the
                            // cache gives a count.
                            errHistModel.ErrorHistoryCount = 10;
                        }
                    }

                    /*--- 表示項目 ---*/
                    errHistModel.EnableInfo.Address = true;
                    errHistModel.EnableInfo.Attribute = true;
                    errHistModel.EnableInfo.System = errHistModel.CanSystemMon;
                    errHistModel.EnableInfo.Code = true;
                    errHistModel.EnableInfo.Detail = true;
                    errHistModel.EnableInfo.Description = true;
                    errHistModel.EnableInfo.Datatime = true;
                    errHistModel.EnableInfo.Flag = true;
                    errHistModel.EnableInfo.Status = errHistModel.CanStatusMon;
                    errHistModel.EnableInfo.UnitDatetime = errHistModel.CanDateTimeMon;

                    /*--- ログ履歴表示項目 ---*/
                    errHistModel.EnableInfo.ClearErrorHistory = true;
                }
            }
        }

        /// <summary>
        /// Entry point for reading: loads the error-code table first, then dispatches by unit type.
        /// Expects SetErrorHistryStatus to have run on the same model, because MonitorCommon sizes
        /// its requests from ErrorHistoryCount and the date/time steps read CanDateTimeMon.
        /// </summary>
        public void MonitorErrorHistory(int adr, ErrorReportHistoryModel errHistModel)
        {
            /*--- ユニット属性情報取得 ---*/
            UnitAttribute unitAtr = _mtNetPack.UnitAttributeInfo[adr];

            /* 警報コードテーブル取得 */
            _errCodeTbls = _mtNetPack.MonDataFile.LoadErrorCode(unitAtr);

            /*--- モニタ ---*/
            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                // New-command units are read slot by slot with MonitorHP, older ones with
                // MonitorHW.
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    MonitorHP(adr, errHistModel);
                }
                else
                {
                    MonitorHW(adr, errHistModel);
                }
            }
            else if (unitAtr.AttributeCode == 128 && unitAtr.KisyuCode >= 33 && unitAtr.KisyuCode <= 36)
            {
                // AttributeCode 128 with KisyuCode 33 to 36 inclusive reads a single entry through
                // MonitorInverterTEWP.
                MonitorInverterTEWP(adr, errHistModel);
            }
            else if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                     adr == _mtNetPack.MonManager.SelfMnetAddress)
            {
                /*--- G-50のエラー履歴は、G50XMLによる取得 ---*/
                #region G-50のエラー履歴一覧
                MonitorG50(errHistModel);
                #endregion
            }
            else
            {
                // For the remaining units the unit clock is read before MonitorCommon when
                // date/time is supported.
                if (errHistModel.CanDateTimeMon)
                {
                    GetClockInfo(adr, errHistModel);
                }
                MonitorCommon(adr, errHistModel);
            }
            // This clock read runs after whichever branch was taken whenever CanDateTimeMon is
            // set, so UnitDatetime reflects a read made after the history when that read returns
            // data.
            if (errHistModel.CanDateTimeMon)
            {
                GetClockInfo(adr, errHistModel);
            }
        }

        /// <summary>
        /// 室内機スキャン対応 エラー履歴取得
        /// </summary>
        /// <param name="adr">取得対象のアドレス</param>
        private void MonitorHP(int adr, ErrorReportHistoryModel errHistModel)
        {
            // Reads new-command history one slot per round trip: each reply is decoded into a
            // record, and only records with a real error code get a second request for their
            // date/time.
            var unitAtr = _mtNetPack.UnitAttributeInfo[adr];

            int count = 0;
            // The loop count comes from the cached ErrorHistoryNum, not from the model's
            // ErrorHistoryCount.
            if (_mtNetPack.UnitAttributeInfo[adr] is IOperationStatus)
            {
                count = ((IOperationStatus)_mtNetPack.UnitAttributeInfo[adr]).ErrorHistoryNum;
            }

            for (int j = 0; j < count; j++)
            {
                CommandSet cmdSet = new CommandSet();
                cmdSet.Add(MnetCommandsGenerator.ErrorHistoryMonReq(adr, j));

                /*--- 送受信処理 ---*/
                cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);
                // A reply counts as valid when it is present, non-empty and not the error-history
                // command echoed with the error marker.
                if (cmdSet.Commands[0].ResponseCommands.Count > 0 && cmdSet.Commands[0].ResponseCommands[0] != "" &&
                    cmdSet.Commands[0].ResponseCommands[0] != MnetRecieveCommands.ErrorHistoryMon + MnetCommandValues.Error)
                {
                    string res = cmdSet.Commands[0].ResponseCommands[0];

                    ErrorReportHistoryDispInfo recData;
                    // Decodes code, description and detail, plus the system and status columns
                    // when those capabilities are on.
                    ProcessCHData(res, errHistModel.CanSystemMon, errHistModel.CanStatusMon, out recData);

                    // Slots holding the no-error code skip the date/time request, saving a round
                    // trip.
                    if (recData.Code != MnetCommandValues.NoErrorCode)
                    {
                        /*--- エラー発生日時取得 ---*/
                        CommandSet cmdSet2 = new CommandSet();
                        cmdSet2.Add(MnetCommandsGenerator.ErrorHistoryMonTimeReq(adr, j));

                        /*--- 送受信処理 ---*/
                        cmdSet2 = _mtNetPack.MonManager.MultiPolling(cmdSet2);
                        if (cmdSet2.Commands[0].ResponseCommands.Count > 0)
                        {
                            string res2 = cmdSet2.Commands[0].ResponseCommands[0];
                            // If byte 1 equals the error marker, the time request failed and the
                            // record keeps no date/time.
                            if (res2 != "" && ProcessCHData(res2, 1, 1) != MnetCommandValues.Error)
                            {
                                ProcessCHData(res2, recData);
                            }
                        }
                    }
                    // The record is added whether or not its time was read. Progress is
                    // slot-based: with 8 slots, finishing slot index 1 reports (2/8)*100 = 25.
                    errHistModel.AddDispRecord(recData);

                    // ProgressChanged is raised here only when a caller has subscribed.
                    ProgressChanged?.Invoke(Math.Min(100, (int)(((j + 1) / (double)count) * 100)));
                }
                else
                {
                    // Only a failure on the first slot marks the whole unit as not answering; a
                    // later failure keeps the records already read.
                    if (j == 0)
                    {
                        errHistModel.NoAnswer = true;
                    }
                    // Fills every remaining slot, the failed one included, with NotCollected
                    // placeholders so the record count still equals the slot count; failing at j=3
                    // of 10 adds 7 placeholders.
                    for (int i = j; i < count; i++)
                    {
                        var noAnswerRec = new ErrorReportHistoryDispInfo();
                        noAnswerRec.Code = MnetCommandValues.NotCollected;
                        errHistModel.AddDispRecord(noAnswerRec);
                    }

                    // Polling stops at the first failure rather than trying later slots.
                    break;
                }
            }
        }
    
        /// <summary>
        /// クリアエラー履歴
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        public bool ClearErrorHistory(int adr)
        {
            // The unit's attribute code goes into the clear request. Success means byte 1 of the
            // reply equals the success code; a missing reply or any other value returns false.
            int unitKindCode = _mtNetPack.UnitAttributeInfo[adr].AttributeCode;

            CommandSet cmdSet = new CommandSet();
            cmdSet.Add(MnetCommandsGenerator.ErrorHistoryClearReq(adr, unitKindCode));

            /*--- 送受信処理 ---*/
            cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);
            if (cmdSet.Commands[0].ResponseCommands.Count > 0 &&
                ProcessCHData(cmdSet.Commands[0].ResponseCommands[0], 1, 1) == MnetCommandValues.SuccessCode)
            {
                return true;
            }

            return false;
        }        
        /// <summary>
        /// Clears one priority level of the G-50 alarm list through XmlMng and returns whatever
        /// SetAlarmListCommand reports.
        /// </summary>
        public bool ClearErrorHistory(ErrorType errType)
        {
            return _mtNetPack.XmlMng.SetAlarmListCommand((G50AlarmListPriorityLevel)errType);
        }
        public void OutputCsv(string filePath, int targetAddress, ErrorReportHistoryModel model)
        {
            // Directory.CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            // FileMode.Create overwrites an existing file, and the using block disposes the
            // writer, which flushes and closes the file even if writing throws.
            using (StreamWriter writer = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding("Shift_JIS"))) {                
                OutputCsv(writer, targetAddress, model);
            }
        }
        /// <summary>
        /// Always uses a comma delimiter and writes the model as it already stands, without polling
        /// the unit.
        /// </summary>
        public void OutputCsv(StreamWriter writer, int targetAddress, ErrorReportHistoryModel model)
        {
            string csvString = MakeCsvString(targetAddress, model, ",");
            writer.Write(csvString);
        }
        /// <summary>
        /// Builds CSV for one address with a fresh model. The status step must run before the
        /// monitor step, because the monitor reads the flags and slot count it sets.
        /// </summary>
        public string MakeCsvString(int adr, string deliminater)
        {
            var tmpErrHistModel = new ErrorReportHistoryModel();
            this.SetErrorHistryStatus(adr, tmpErrHistModel);

            /*--- エラー履歴モニタ ---*/
            this.MonitorErrorHistory(adr, tmpErrHistModel);

            return MakeCsvString(adr, tmpErrHistModel, deliminater);
        }
        /// <summary>
        /// Layout: two timestamp lines, a header row, one row per record numbered from 1, then
        /// PC-date and unit-date lines. Columns appear only for EnableInfo flags that are on, in
        /// the same order in the header and the rows, so the two blocks must be edited together.
        /// </summary>
        public string MakeCsvString(int adr, ErrorReportHistoryModel errDispModel, string deliminater)
        {
            /*--- ユニット属性情報取得 ---*/
            var unitAtr = _mtNetPack.UnitAttributeInfo[adr];

            StringBuilder sb = new StringBuilder();

            /*--- 保存日時 ---*/
            sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_SaveDay).Append(deliminater).AppendLine(DateTime.Now.ToString("G"));
            // Save day uses the general "G" format and save time the long-time "T" format of the
            // current culture, each from its own DateTime.Now call.
            sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_SaveTime).Append(deliminater).AppendLine(DateTime.Now.ToString("T"));

            /*--- ヘッダ ---*/
            sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_NO).Append(deliminater);
            if (errDispModel.EnableInfo.Address)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Address).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Attribute)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Attribute).Append(deliminater);
            }
            if (errDispModel.EnableInfo.System)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_System).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Code)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Code).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Detail)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Detail).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Description)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Description).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Datatime)
            {
                sb.Append(this.GetDatetimeHeader(unitAtr)).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Flag)
            {
                sb.Append(this.GetFlagHeader(unitAtr)).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Status)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Status).Append(deliminater);
            }
            // The Line column reuses the System title resource.
            if (errDispModel.EnableInfo.Line)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_System).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Outbreak)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Outbreak).Append(deliminater);
            }
            if (errDispModel.EnableInfo.Restoration)
            {
                sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_Restoration).Append(deliminater);
            }
            // Drops the last character, which is the trailing delimiter when the delimiter is one
            // character long; the NO column keeps the row from being empty.
            sb.Remove(sb.Length - 1, 1).AppendLine();

            // Row numbers count from 1 in DispInfo order.
            int no = 0;
            foreach (var rec in errDispModel.DispInfo)
            {
                sb.Append((++no).ToString()).Append(deliminater);
                if (errDispModel.EnableInfo.Address)
                {
                    sb.Append(rec.Address).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Attribute)
                {
                    sb.Append(rec.Attribute).Append(deliminater);
                }
                if (errDispModel.EnableInfo.System)
                {
                    sb.Append(rec.System).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Code)
                {
                    // Codes go through ConvertCodeValue, so empty or no-error codes on new-command
                    // units print as NotCollected.
                    sb.Append(this.ConvertCodeValue(unitAtr, rec.Code)).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Detail)
                {
                    sb.Append(rec.Detail).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Description)
                {
                    // Only the description is wrapped in double quotes; quotes inside it are
                    // written as they are.
                    sb.Append("\"").Append(rec.Description).Append("\"").Append(deliminater);
                }
                if (errDispModel.EnableInfo.Datatime)
                {
                    // Date/time goes through ConvertDatetimeValue, which turns empty values on
                    // new-command units into NotCollected.
                    sb.Append(ConvertDatetimeValue(unitAtr, rec.Datatime)).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Flag)
                {
                    sb.Append(rec.Flag).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Status)
                {
                    sb.Append(rec.Status).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Line)
                {
                    sb.Append(rec.Line).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Outbreak)
                {
                    sb.Append(rec.Outbreak).Append(deliminater);
                }
                if (errDispModel.EnableInfo.Restoration)
                {
                    sb.Append(rec.Restoration).Append(deliminater);
                }
                // Same trailing-delimiter removal as the header row.
                sb.Remove(sb.Length - 1, 1).AppendLine();
            }

            // The PC date line uses the resource date format with a fresh DateTime.Now, so it can
            // differ slightly from the save lines above.
            string saveDatetime = DateTime.Now.ToString(Properties.Resources.ErrorReportHistory_OutputCSV_DateFormat);
            sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_PCDate).Append(deliminater)
                .AppendLine(saveDatetime);

            string unitDatetime = "";
            // UnitDatetime is reformatted only when DateTime.TryParse accepts it under the current
            // culture; otherwise the unit date cell stays empty.
            if (DateTime.TryParse(errDispModel.UnitDatetime, out DateTime conDateTime))
            {
                unitDatetime = conDateTime.ToString(Properties.Resources.ErrorReportHistory_OutputCSV_DateFormat);
            }

            sb.Append(Properties.Resources.ErrorReportHistory_OutputCSV_UnitDate).Append(deliminater)
                .AppendLine(unitDatetime);

            return sb.ToString();
        }
        /// <summary>
        /// EcovBrineCooler units get the plain flag title before the attribute check, so they never
        /// receive the HWHP title even with attribute code 176 to 178.
        /// </summary>
        public string GetFlagHeader(UnitAttribute unitAtr)
        {
            if (unitAtr.IsEcovBrineCooler())
            {
                return Properties.Resources.ErrorReportHistory_OutputCSV_Flag;
            }

            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    return Properties.Resources.ErrorReportHistory_OutputCSV_Flag_HWHP;
                }
            }

            return Properties.Resources.ErrorReportHistory_OutputCSV_Flag;
        }
        /// <summary>
        /// New-command units with attribute code 176, 177 or 178 get the HWHP date/time title; all
        /// others get the common one.
        /// </summary>
        public string GetDatetimeHeader(UnitAttribute unitAtr)
        {
            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    return Properties.Resources.ErrorReportHistory_OutputCSV_DateTime_HWHP;
                }
            }

            return Properties.Resources.ErrorReportHistory_OutputCSV_Datatime;
        }
        /// <summary>
        /// Returns the value unchanged except for new-command units with those attribute codes,
        /// where an empty string becomes NotCollected.
        /// </summary>
        public string ConvertDatetimeValue(UnitAttribute unitAtr, string value)
        {
            string replaceValue = value;

            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    if (value == "")
                    {
                        replaceValue = MnetCommandValues.NotCollected;
                    }
                }
            }

            return replaceValue;
        }
        /// <summary>
        /// Works like ConvertDatetimeValue, but the no-error code also becomes NotCollected, so
        /// empty slots read the same either way.
        /// </summary>
        public string ConvertCodeValue(UnitAttribute unitAtr, string value)
        {
            string replaceValue = value;

            if (unitAtr.AttributeCode == 176 || unitAtr.AttributeCode == 177 || unitAtr.AttributeCode == 178)
            {
                if (unitAtr.IsNewErrHistoryCommand)
                {
                    if (value == "" || value == MnetCommandValues.NoErrorCode)
                    {
                        replaceValue = MnetCommandValues.NotCollected;
                    }
                }
            }

            return replaceValue;
        }

        /// <summary>
        /// エラー履歴モニタ
        /// </summary>
        /// <param name="adr">取得対象のアドレス</param>
        private void MonitorCommon(int adr, ErrorReportHistoryModel errHistModel)
        {
            // Builds one history request and one time request per slot up front, then sends them
            // one at a time over a G-50 or in batches of up to 20 otherwise. The arrays are sized
            // from ErrorHistoryCount, so a count of 0 sends nothing.
            SessionInfo[] mons = new SessionInfo[errHistModel.ErrorHistoryCount];
            SessionInfo[] monsClock = new SessionInfo[errHistModel.ErrorHistoryCount];

            for (int j = 0; j < errHistModel.ErrorHistoryCount; j++)
            {
                mons[j] = MnetCommandsGenerator.ErrorHistoryMonReq(adr, j);
                // AttributeCode 138 with KisyuCode 244 uses the NewDC variant of the time request;
                // every other unit uses the standard one.
                if (_mtNetPack.UnitAttributeInfo[adr].AttributeCode == 138 && _mtNetPack.UnitAttributeInfo[adr].KisyuCode == 244)
                {
                    monsClock[j] = MnetCommandsGenerator.ErrorHistoryMonTimeNewDCReq(adr, j);
                }
                else
                {
                    monsClock[j] = MnetCommandsGenerator.ErrorHistoryMonTimeReq(adr, j);
                }
            }

            // Through a G-50 each command is polled on its own. Progress for the code phase tops
            // out at 50 when date/time follows, otherwise at 100.
            if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                /*--- G-50とのシリアル通信はコマンド単位 ---*/
                int targetCount = 0;
                for (int j = 0; j < errHistModel.ErrorHistoryCount; j++)
                {
                    // Starts empty so that a missing or empty reply still adds a blank record and
                    // keeps slot positions aligned.
                    var recData = new ErrorReportHistoryDispInfo();

                    /*--- モニタ ---*/
                    CommandSet cmdSet = new CommandSet();
                    cmdSet.Add(mons[j]);
                    cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);

                    if (cmdSet.Commands[0].ResponseCommands.Count > 0)
                    {
                        string res = cmdSet.Commands[0].ResponseCommands[0];
                        if (res != "")
                        {
                            ProcessCHData(res, errHistModel.CanSystemMon,
                                errHistModel.CanStatusMon, out recData);
                        }
                    }
                    // Progress example: with 10 slots and date/time on, finishing slot index 4
                    // gives 5/10*100/2 = 25.
                    errHistModel.AddDispRecord(recData);

                    /*--- 処理状況(1/2)表示 ---*/
                    ProgressChanged?.Invoke(Math.Min(
                        100, (int)((j + 1) / (double)errHistModel.ErrorHistoryCount * 100 / (errHistModel.CanDateTimeMon ? 2 : 1))));

                    /*--- エラー履歴取得 ---*/
                    if (recData.Code != MnetCommandValues.NoErrorCode)
                    {
                        // targetCount counts slots with a real code and sets the step size of the
                        // second progress phase.
                        targetCount++;
                    }
                }

                if (errHistModel.CanDateTimeMon)
                {
                    /*--- 制御アドレスのみレスポンスがあるので、ここで日時情報を取得 ---*/
                    for (int j = 0; j < errHistModel.ErrorHistoryCount; j++)
                    {
                        // DispInfo[j] pairs with slot j only when the model held no records before
                        // this method ran; times are fetched only for slots with a real code.
                        if (errHistModel.DispInfo[j].Code != MnetCommandValues.NoErrorCode)
                        {
                            /*--- モニタ(時計) ---*/
                            CommandSet cmdSetClock = new CommandSet();
                            cmdSetClock.Add(monsClock[j]);
                            // Second-phase progress is 50 plus (50 / targetCount) in integer
                            // division times (j + 1). Because j counts all slots, the value can
                            // pass 100 and is capped: targetCount 4 gives 12 per step, and j=9
                            // gives 170, capped to 100.
                            cmdSetClock = _mtNetPack.MonManager.MultiPolling(cmdSetClock);

                            if (cmdSetClock.Commands[0].ResponseCommands.Count > 0)
                            {
                                string rec = cmdSetClock.Commands[0].ResponseCommands[0];
                                // A byte 1 equal to the error marker rejects the time reply;
                                // otherwise the decoder writes into the record already held in
                                // DispInfo.
                                if (rec != "" && ProcessCHData(rec, 1, 1) != MnetCommandValues.Error)
                                {
                                    ProcessCHData(rec, errHistModel.DispInfo[j]);
                                }
                            }

                            /*--- 処理状況(2/2)表示 ---*/
                            ProgressChanged?.Invoke(Math.Min(
                                100, 50 + ((50 / targetCount) * (j + 1))));
                        }
                    }
                }
            }
            else
            {
                // Replies are gathered in request order, and resCmd and resClk are later indexed
                // by slot, which lines up only while each batch yields one entry per request.
                List<string> resCmd = new List<string>();
                List<string> resClk = new List<string>();
                // The batch count is the ceiling of count/20: 45 slots give (44/20)+1 = 3 batches,
                // 20 give 1, and 0 gives 0.
                int maxMulti = errHistModel.ErrorHistoryCount <= 0 ? 0 : (errHistModel.ErrorHistoryCount - 1) / 20 + 1;

                /*--- プログレスを90％とし、割る数を算出 ---*/
                int targetCount = errHistModel.CanDateTimeMon ? maxMulti * 2 : maxMulti;
                // Up to 90 percent is split evenly across batches, time batches included. With 3
                // batches and date/time on, targetCount 6 gives 15 per batch: 15, 30, 45, then 60,
                // 75, 90, then 100 at the end.
                int processPerTarget = targetCount == 0 ? 90 : 90 / targetCount;

                /*--- 処理状況(1/2)表示 ---*/
                if (ProgressChanged != null) ProgressChanged(0);

                /*--- シリアル通信はアドレス単位 ---*/
                for (int i = 0; i < maxMulti; i++)
                {
                    /*--- 最大20アドレス ---*/
                    /*--- モニタ ---*/
                    CommandSet cmdSet = new CommandSet();
                    // Skip/Take selects slots i*20 through i*20+19; the last batch may be shorter.
                    cmdSet.AddRange(mons.Skip(i*20).Take(20));
                    cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);

                    // A command without a response contributes an empty string, so positions stay
                    // matched to slots.
                    resCmd.AddRange(cmdSet.Commands.Select(c => c.HasResponse() ? c.ResponseCommands[0] : ""));

                    /*--- 処理状況(1/2)表示 ---*/
                    if (ProgressChanged != null) ProgressChanged(processPerTarget * (i + 1));
                }
                if (errHistModel.CanDateTimeMon)
                {
                    /*--- エラー発生日時取得 ---*/
                    for (int i = 0; i < maxMulti; i++)
                    {
                        /*--- 最大20アドレス ---*/
                        CommandSet cmdSetClock = new CommandSet();
                        cmdSetClock.AddRange(monsClock.Skip(i*20).Take(20));

                        /*--- 送受信処理 ---*/
                        cmdSetClock = _mtNetPack.MonManager.MultiPolling(cmdSetClock);

                        resClk.AddRange(cmdSetClock.Commands.Select(c => c.HasResponse() ? c.ResponseCommands[0] : ""));

                        /*--- 処理状況(2/2)表示 ---*/
                        if (ProgressChanged != null) ProgressChanged(processPerTarget * (maxMulti + i + 1));
                    }
                }

                // Decoding runs after all polling. A slot with an empty reply gets a blank record,
                // and a time reply is applied only when date/time is on and the code is real, so
                // resClk is read only when it was filled.
                for (int j = 0; j < errHistModel.ErrorHistoryCount; j++)
                {
                    ErrorReportHistoryDispInfo recData = new ErrorReportHistoryDispInfo();

                    string res = resCmd[j];
                    if (!string.IsNullOrEmpty(res))
                    {
                        ProcessCHData(res, errHistModel.CanSystemMon, errHistModel.CanStatusMon, out recData);
                        if (errHistModel.CanDateTimeMon)
                        {
                            if (recData.Code != MnetCommandValues.NoErrorCode)
                            {
                                string res2 = resClk[j];
                                if (!string.IsNullOrEmpty(res2))
                                {
                                    ProcessCHData(res2, recData);
                                }
                            }
                        }
                    }

                    errHistModel.AddDispRecord(recData);
                }
                // The final report reaches 100 even when no batch was sent.
                if (ProgressChanged != null) ProgressChanged(100);
            }
        }

        /// <summary>
        /// 強制保存エラー履歴モニタ
        /// </summary>
        /// <param name="adr">取得対象のアドレス</param>
        private void MonitorHW(int adr, ErrorReportHistoryModel errHistModel)
        {
            // Reads older-command history one slot per round trip with the CH request, decoding
            // line, code, outbreak and restoration times and detail from fixed byte offsets;
            // failures are handled the same way as in MonitorHP.
            var unitAtr = _mtNetPack.UnitAttributeInfo[adr];

            int count = 0;
            if (_mtNetPack.UnitAttributeInfo[adr] is IOperationStatus)
            {
                count = ((IOperationStatus)_mtNetPack.UnitAttributeInfo[adr]).ErrorHistoryNum;
            }

            for (int j = 0; j < count; j++)
            {
                /*--- コマンド生成 ---*/
                CommandSet cmdSet = new CommandSet();
                cmdSet.Add(MnetCommandsGenerator.ErrorHistoryMonCHReq(adr, j));

                /*--- 送受信処理 ---*/
                cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);

                /*--- 応答コマンドの分割および表示 ---*/
                if (cmdSet.Commands[0].ResponseCommands.Count > 0 && cmdSet.Commands[0].ResponseCommands[0] != "" &&
                    cmdSet.Commands[0].ResponseCommands[0] != MnetRecieveCommands.MtCommandMon + MnetCommandValues.Error)
                {
                    // This branch runs only for a reply that is present, non-empty and not the
                    // MtCommandMon response with the error marker.
                    string res = cmdSet.Commands[0].ResponseCommands[0];
                    var recData = new ErrorReportHistoryDispInfo();
                    // Address is the requested one, zero-padded to two digits, so 5 becomes "05".
                    recData.Address = adr.ToString("D02"); //アドレス
                    recData.Attribute = unitAtr.AttributeName;
                    // Line comes from byte 3 read as hex, then formatted with SuccessCode used as
                    // a numeric format string.
                    recData.Line = Convert.ToInt32(ProcessCHData(res, 3, 1), 16).ToString(MnetCommandValues.SuccessCode); //系統

                    // The error code is the two bytes at offset 4, kept as four hex characters.
                    recData.Code = ProcessCHData(res, 4, 2); //エラーコード
                    recData.Description = GetErrorDescription(recData.Code); //エラー内容

                    // Attribute info is read through IChillerUnit to decide which optional fields
                    // this unit reports.
                    var iCh = unitAtr as IChillerUnit;
                    if (iCh.CanShowEdgeTime()) {
                        // Outbreak joins bytes 6 to 9, each left-padded to two characters, with
                        // the day, hour and minute separators from MnetCommandValues between them;
                        // restoration does the same with bytes 10 to 13.
                        recData.Outbreak = ProcessCHData(res, 6, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Nichi
                                         + ProcessCHData(res, 7, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Jikan
                                         + ProcessCHData(res, 8, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Hun
                                         + ProcessCHData(res, 9, 1).PadLeft(2, '0');  //エラー発生時刻
                        recData.Restoration = ProcessCHData(res, 10, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Nichi
                                            + ProcessCHData(res, 11, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Jikan
                                            + ProcessCHData(res, 12, 1).PadLeft(2, '0') + MnetCommandValues.Kanji_Hun
                                            + ProcessCHData(res, 13, 1).PadLeft(2, '0');  //エラー復帰時刻

                        // Outdoor-unit series with edge times also take detail from byte 14,
                        // converted from hex to two decimal digits, so "0C" becomes "12".
                        if(unitAtr.IsOutdoorUnitSeries())
                        {
                            recData.Detail = Convert.ToInt32(ProcessCHData(res, 14, 1), 16).ToString("D02");
                        }
                    }
                    // Detail is read from the same byte when the unit reports detail codes, so
                    // this can set the same value a second time.
                    if (iCh.CanShowErrorDetailCode())
                    {
                        recData.Detail = Convert.ToInt32(ProcessCHData(res, 14, 1), 16).ToString("D02"); //エラー詳細コード(室内、エアハンドリング)
                    }
                    errHistModel.AddDispRecord(recData);

                    ProgressChanged?.Invoke(Math.Min(100, (int)(((j + 1) / (double)count) * 100)));
                }
                else
                {
                    // Failure handling mirrors MonitorHP: NoAnswer is set only on the first slot,
                    // NotCollected placeholders fill the rest, then the loop stops.
                    if (j == 0)
                    {
                        errHistModel.NoAnswer = true;
                    }
                    for (int i = j; i < count; i++)
                    {
                        var noAnswerRec = new ErrorReportHistoryDispInfo();
                        noAnswerRec.Code = MnetCommandValues.NotCollected;
                        errHistModel.AddDispRecord(noAnswerRec);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Reads only slot 0 and adds at most one record; nothing is added when the reply is
        /// missing or flagged invalid.
        /// </summary>
        private void MonitorInverterTEWP(int adr, ErrorReportHistoryModel errHistModel)
        {
            ErrorReportHistoryDispInfo recData = new ErrorReportHistoryDispInfo();

            /*--- コマンド生成 ---*/
            CommandSet cmdSet = new CommandSet();
            cmdSet.Add(MnetCommandsGenerator.ErrorHistoryMonCHReq(adr, 0));

            /*--- 送受信処理 ---*/
            cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);

            /*--- 応答コマンドの分割および表示 ---*/
            if (cmdSet.Commands[0].ResponseCommands.Count > 0)
            {
                // Byte 5 is both the first byte of the error code and the validity check: if it is
                // empty or has bit 0x80 set, as in "8A", the entry is skipped.
                string res = cmdSet.Commands[0].ResponseCommands[0];

                // 無効(0x80)を弾く必要がある
                if (ProcessCHData(res, 5, 1) != "" && (Convert.ToInt32(ProcessCHData(res, 5, 1), 16) & 0x80) == 0)
                {
                    // Address and attribute come from the reply, bytes 4 and 3 read as hex, not
                    // from the requested address.
                    recData.Address = ((int)Val("&H" + ProcessCHData(res, 4, 1))).ToString("D02"); //アドレス
                    recData.Attribute = GetAttributeNameByCode((int)Val("&H" + ProcessCHData(res, 3, 1)));

                    // The code spans bytes 5 and 6.
                    recData.Code = ProcessCHData(res, 5, 2); //エラーコード
                    recData.Description = GetErrorDescription(recData.Code); //エラー内容

                    errHistModel.AddDispRecord(recData);
                }
            }
        }

        /// <summary>
        /// G-50 エラー履歴モニタ
        /// </summary>
        private void MonitorG50(ErrorReportHistoryModel errHistModel)
        {
            // Uses the G-50 XML interface instead of M-NET polling: the controller clock becomes
            // UnitDatetime, and each alarm-list record becomes a display record tagged with its
            // priority level. An invalid clock or record date makes the DateTime constructor
            // throw, and nothing here catches it.
            var clock = _mtNetPack.XmlMng.GetClockData();
            var dateTime = new DateTime(clock.Year, clock.Month, clock.Day, clock.Hour, clock.Minute, clock.Second);
            errHistModel.UnitDatetime = dateTime.ToString("G");

            var errHist = _mtNetPack.XmlMng.GetAlarmListData();
            foreach (var rec in errHist.GetRecords())
            {
                var recData = new ErrorReportHistoryDispInfo();
                recData.Address = rec.Address.ToString("D02"); //アドレス

                recData.Code = rec.ErrCode; //エラーコード
                recData.Description = GetErrorDescription(rec.ErrCode); //エラー内容

                var dateTimeOccurred = new DateTime(rec.Year, rec.Month, rec.Day , rec.Hour, rec.Minute, rec.Second);
                recData.Datatime = dateTimeOccurred.ToString("G");

                // priorityLevel is cast straight to ErrorType, so its numbers must match the 0, 1
                // and 2 defined above.
                errHistModel.AddDispRecord(recData, (ErrorType)rec.priorityLevel);
            }
        }

        /// <summary>
        /// 現在日時を取得
        /// </summary>
        /// <param name="adr">取得対象のアドレス</param>
        private void GetClockInfo(int adr, ErrorReportHistoryModel errHistModel)
        {
            // Reads the unit clock into UnitDatetime using one of two reply layouts. Any
            // exception, such as an out-of-range date, leaves UnitDatetime empty, while a missing
            // reply or one that matches neither layout leaves it unchanged.
            try
            {
                CommandSet cmdSet = new CommandSet();
                cmdSet.Add(MnetCommandsGenerator.ClockMonReq(adr));

                /*--- 送受信処理 ---*/
                cmdSet = _mtNetPack.MonManager.MultiPolling(cmdSet);

                /*--- 応答コマンドの年月日時分、秒表示 ---*/
                if (cmdSet.Commands[0].ResponseCommands.Count > 0)
                {
                    // Full layout: byte 8 is present and byte 2 equals the success code. The text
                    // is joined from raw bytes 8 and 3 and the time bytes with separators, not
                    // reformatted.
                    string res = cmdSet.Commands[0].ResponseCommands[0];

                    /*--- 何げに応答内容が機種によって異なるのでおっかなっびっくりで ---*/
                    if (ProcessCHData(res, 8, 1) != "" && ProcessCHData(res, 2, 1) == MnetCommandValues.SuccessCode)
                    {
                        errHistModel.UnitDatetime = ProcessCHData(res, 8, 1) + ProcessCHData(res, 3, 1) + 
                                                    MnetCommandValues.Kanji_Jikan + ProcessCHData(res, 5, 1) + 
                                                    MnetCommandValues.Kanji_Hun + ProcessCHData(res, 6, 1) + 
                                                    MnetCommandValues.Kanji_Hun + ProcessCHData(res, 7, 1);
                    }
                    else if (ProcessCHData(res, 7, 1) != "")
                    {
                        /*--- 全機種共通項目部分だけ返ってきた場合 など（キモチの宅内は0x21/0x50に非対応） ---*/
                        var dateTime = new DateTime(2000 + (int)Val(ProcessCHData(res, 1, 1)),
                                                    (int)Val(ProcessCHData(res, 2, 1)),
                                                    (int)Val(ProcessCHData(res, 3, 1)),
                                                    (int)Val(ProcessCHData(res, 5, 1)),
                                                    (int)Val(ProcessCHData(res, 6, 1)),
                                                    (int)Val(ProcessCHData(res, 7, 1))
                                                    );
                        // In the short layout, year is 2000 plus byte 1, and month, day, hour,
                        // minute and second come from bytes 2, 3, 5, 6 and 7 read as decimal text,
                        // so "24" gives 2024; byte 4 is not used.
                        errHistModel.UnitDatetime = dateTime.ToString("G");
                    }
                }
            }
            catch
            {
                errHistModel.UnitDatetime = "";
            }
        }

        /// <summary>
        /// エラー履歴内容振り分け（時刻情報）
        /// </summary>
        void ProcessCHData(string response, ErrorReportHistoryDispInfo data)
        {
            // Decodes a time reply into the record's Datatime and Flag. Byte 4 read as hex picks
            // the form: 0 gives a compact string built from bytes 5 to 10, and anything else gives
            // a full date with year 2000 plus byte 3.
            try
            {
                // In the compact form, bytes 5-6 give a two-digit value and bytes 8, 9 and 10
                // follow, all parsed as decimal text and concatenated without separators.
                if ((int)Val("&H" + ProcessCHData(response, 4, 1)) == 0)
                {
                    /*--- ヘッダFが0の場合は、年月日秒 ---*/
                    data.Datatime = ((int)Val(ProcessCHData(response, 5, 2))).ToString("D02")
                                  + ((int)Val(ProcessCHData(response, 8, 1))).ToString("D01")
                                  + ((int)Val(ProcessCHData(response, 9, 1))).ToString("D01")
                                  + ((int)Val(ProcessCHData(response, 10, 1))).ToString(MnetCommandValues.SuccessCode);
                }
                else
                {
                    /*--- それ以外は、年月日時分秒 ---*/
                    var dateTime = new DateTime(2000 + (int)Val(ProcessCHData(response, 3, 1)),
                        (int)Val(ProcessCHData(response, 4, 1)),
                        (int)Val(ProcessCHData(response, 5, 2)),
                        (int)Val(ProcessCHData(response, 8, 1)),
                        (int)Val(ProcessCHData(response, 9, 1)),
                        (int)Val(ProcessCHData(response, 10, 1))
                        );
                    // Full form: month from byte 4, day from the four characters of bytes 5 and 6,
                    // and hour, minute and second from bytes 8 to 10, written in the "G" format.
                    data.Datatime = dateTime.ToString("G");
                }
                // Flag comes from byte 11: a missing value or the error marker means out of
                // service, the success code means normal, and anything else gives the Hokyuu text.
                if (ProcessCHData(response, 11, 1) != "" && ProcessCHData(response, 11, 1) != MnetCommandValues.Error)
                {
                    if (ProcessCHData(response, 11, 1) != MnetCommandValues.SuccessCode)
                    {
                        data.Flag = MnetCommandValues.Kanji_Hokyuu;
                    }
                    else
                    {
                        data.Flag = MnetCommandValues.DisplayStatus_Norma;
                    }
                }
                else
                {
                    data.Flag = MnetCommandValues.Kanji_OutOfService;
                }
            }
            catch
            {
                // A throw, for example from an invalid date, clears Datatime. Flag is set after
                // the date, so in that case it keeps its previous value.
                data.Datatime = "";
            }
        }

        /// <summary>
        /// エラー履歴内容振り分け（警報コード）
        /// </summary>
        private void ProcessCHData(string response, bool isSystemMon, bool isStatusMon, out ErrorReportHistoryDispInfo data)
        {
            // Decodes a history reply; byte 1 is a bit field. Without 0x10 the new record stays
            // empty; with 0x10 and 0x20 the controller layout applies, and with 0x10 alone the
            // direct layout. So "30" gives the controller layout, "10" the direct one and "20" an
            // empty record.
            data = new ErrorReportHistoryDispInfo();

            string supportCheck = ProcessCHData(response, 1, 1);
            bool isBasePrtcl = false;

            /*--- 対応コマンド（0xF1013）が00以外 ---*/
            if (supportCheck != "" && (Convert.ToInt32(supportCheck, 16) & 0x10) != 0)
            {
                /*--- ヘッダが0xFF1以上の場合は、統括コントローラ接続からのレスポンス ---*/
                if ((Convert.ToInt32(supportCheck, 16) & 0x20) != 0)
                {
                    /*--- 0xFF1以上 ---*/
                    isBasePrtcl = true;

                    // Controller layout: address from byte 5, attribute from byte 4, code from
                    // bytes 6-7, and detail from byte 9 as two decimal digits.
                    data.Address = ((int)Val("&H" + ProcessCHData(response, 5, 1))).ToString("D02"); //アドレス
                    data.Attribute = GetAttributeNameByCode((int)Val("&H" + ProcessCHData(response, 4, 1)));

                    data.Code = ProcessCHData(response, 6, 2); //エラーコード
                    data.Description = GetErrorDescription(data.Code); //エラー内容

                    if (ProcessCHData(response, 9, 1) != "")
                    {
                        data.Detail = ((int)Val("&H" + ProcessCHData(response, 9, 1))).ToString("D02"); //エラー詳細コード
                    }
                }
                else
                {
                    /*--- ヘッダが0xFF0以下の場合は、メンテ直接接続からのレスポンス ---*/
                    /*--- 0xFF0以下 ---*/
                    isBasePrtcl = false;

                    // The direct layout carries no address or attribute: code comes from bytes 4-5
                    // and detail from byte 7.
                    data.Code = ProcessCHData(response, 4, 2); //エラーコード
                    data.Description = GetErrorDescription(data.Code); //エラー内容

                    if (ProcessCHData(response, 7, 1) != "")
                    {
                        data.Detail = ((int)Val("&H" + ProcessCHData(response, 7, 1))).ToString("D02"); //エラー詳細コード
                    }
                }

                // isBasePrtcl tells GetMachine which byte holds the machine value for the layout
                // in use.
                if (isSystemMon)
                {
                    /*--- 空調機の場合、0xF1015の対応ビットがONであること ---*/
                    data.System = GetMachine(response, isBasePrtcl); //機種
                }
                // Status is taken from byte 1 whichever layout was used.
                if (isStatusMon)
                {
                    data.Status = GetMachineStatus(response); //状態
                }
            }
        }
        /// <summary>
        /// Reads byte 8 in the controller layout or byte 6 in the direct layout as hex, maps 48
        /// (0x30), 32 (0x20) and 16 (0x10) to their texts, and returns the normal text for any
        /// other value.
        /// </summary>
        private string GetMachine(string response, bool isBasePrtcl)
        {
            int kisyu;
            if (isBasePrtcl)
            {
                kisyu = (int)Val("&H" + ProcessCHData(response, 8, 1));
            }
            else
            {
                kisyu = (int)Val("&H" + ProcessCHData(response, 6, 1));
            }

            if (kisyu == 48)
            {
                return Properties.Resources.ErrorReportHistory_Monitor_Vrf;
            }
            else if (kisyu == 32)
            {
                return Properties.Resources.ErrorReportHistory_Monitor_Other;
            }
            else if (kisyu == 16)
            {
                return MnetCommandValues.Kanji_Hokyuu;
            }
            else
            {
                return MnetCommandValues.DisplayStatus_Norma;
            }
        }
        private string GetMachineStatus(string response)
        {
            // Bit 0x04 of byte 1 selects the Hokyuu text, otherwise the normal text; "34" has the
            // bit and "30" does not.
            if (((int)Val("&H" + ProcessCHData(response, 1, 1)) & 0x04) > 0)
            {
                return MnetCommandValues.Kanji_Hokyuu;
            }
            else
            {
                return MnetCommandValues.DisplayStatus_Norma;
            }
        }

        /// <summary>
        /// エラー内容の取得
        /// </summary>
        private string GetErrorDescription(string errCode)
        {
            // Returns the description of the first table entry whose pattern matches, or an empty
            // string if none does. Needs _errCodeTbls loaded by MonitorErrorHistory first.
            string ret = "";

            foreach (var errCodeTbl in _errCodeTbls)
            {
                // Each '*' in a table code becomes the regex '.', meaning any one character. Other
                // regex characters keep their regex meaning, and the match is not anchored, so it
                // can hit anywhere in errCode.
                var code = errCodeTbl.Code.Replace('*', '.');
                if (System.Text.RegularExpressions.Regex.IsMatch(errCode, code, System.Text.RegularExpressions.RegexOptions.Singleline))
                {
                    //判定した後
                    if (errCodeTbl.Code.IndexOf('*') != -1)
                    {
                        // The wildcard span runs from the first to the last '*'. The characters of
                        // errCode at that position replace a run of the same number of Wildcard
                        // characters in the description: table code "12**" with errCode "1234"
                        // gives sIndex 2, len 2 and number "34".
                        int sIndex= errCodeTbl.Code.IndexOf('*');
                        int len = errCodeTbl.Code.LastIndexOf('*') - sIndex + 1;
                        string number = errCode.Substring(sIndex, len);
                        string replaceChars = "";
                        for (int i = 0; i < len; ++i)
                        {
                            replaceChars = string.Format("{0}{1}", replaceChars, MnetCommandValues.Wildcard);
                        }
                        // Only a run of exactly that length is replaced; a description without
                        // such a run comes back unchanged.
                        ret = errCodeTbl.Description.Replace(replaceChars, number);
                        break;
                    }
                    else
                    {
                        ret = errCodeTbl.Description;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 文字列からデータ部分を抜き出す
        /// </summary>
        private string ProcessCHData(string response, int skip, int length)
        {
            // Offsets count two-character bytes after the first two characters, so skip 4 with
            // length 1 reads characters 10 and 11. Only the start is checked: a 20-character reply
            // with skip 9 (start 20) returns empty.
            if (response.Length > 2 + skip * 2)
            {
                return response.Substring(2 + skip * 2, (length * 2));
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Code 179 maps to the AHC resource name; other codes return the AttributeCodes enum
        /// member name, or an empty string when the code is not defined.
        /// </summary>
        private string GetAttributeNameByCode(int unitKindCode)
        {
            if (unitKindCode == 179)
            {
                return Properties.Resources.UnitAttributeAHC_AttributeName;
            }

            if (Enum.IsDefined(typeof(AttributeCodes), unitKindCode))
            {
                return Enum.GetName(typeof(AttributeCodes), unitKindCode);
            }

            return "";
        }
        /// <summary>
        /// Folder of the assembly that contains this code, taken from its Location.
        /// </summary>
        public string GetAppPath()
        {
            return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }
        /// <summary>
        /// Cached attribute name for the address; no polling.
        /// </summary>
        public string GetUnitAttributeName(int adr)
        {
            return _mtNetPack.UnitAttributeInfo[adr].AttributeName;
        }
    }
}
