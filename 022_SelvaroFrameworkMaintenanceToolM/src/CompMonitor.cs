/*
 * Reads and writes compressor running-time totals and startup counts on outdoor units over Mnet
 * commands, then stores, reloads and exports the results. SendMonitor builds one CompMonitorModel
 * in stages: it sends time queries to the target units, merges startup counts into the finished
 * records by address, and sets the comment last. StoreDataBase writes each record to two tables
 * keyed by request ID (CompMonitor and StartupCountInfo); the read, delete and export methods use
 * that same key. The setting methods build a one-record model and pass it to SendSetting, which
 * sends time commands first and then startup-count commands. SendSetting writes each outcome back
 * into the record's status arrays.
 */
using Ionic.Zip;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using RefrigerantCircuitDiagramLibrary;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;
using DbCompMonitorModel = Selvaro.Framework.MaintenanceTool.Database.CompMonitorModel;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// コンプ積算監視クラス
    /// </summary>
    public class CompMonitor : AbstractCompMonitor
    {
        /// <summary>
        /// The three module codes map to record slots 0, 1 and 2: getCompNoCode puts them into
        /// time-setting commands, and getCompNoValue reads them back from the sent command to find
        /// the slot.
        /// </summary>
        private const string MOD_CD_COMP_NO1 = SpecialStrings.SystemCharactor.ADDRESS_SEG_CONTROLLER_ID;          // impモジュールコード：コンプ積算時間No1用
        private const string MOD_CD_COMP_NO2 = SpecialStrings.SystemCharactor.ADDRESS_SEG_UNIT_CONN_GROUP;          // impモジュールコード：コンプ積算時間No2用
        private const string MOD_CD_COMP_NO3 = SpecialStrings.SystemCharactor.ADDRESS_SEG_ADDRESS_FOR_CENTRALIZED_INSTRUCTIONS; // impモジュールコード：コンプ積算時間No3用

        /// <summary>
        /// The shared library object, set once in the constructor. Every method reaches unit
        /// attributes, the polling manager, the operating mode and the database through it.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>テキストのファイル名フォーマット</summary>
        public const string FILENAME_TXT = "CT_{0}.TXT";

        // Texts and formats the checkout lacks. Those whose names tell them carry them (a space, a
        // double quote, three decimal digits, the Shift-JIS code page); the others are declared
        // without text and fail when read, so the jobs that need them stop there.
        private const string SENCHAR_SPACE = " ";
        private const string SENCHAR_DOUBLE_QUOTE = "\"";
        private const string MTSTR_3WORDS_DEC = "D3";
        private const int CSV_ENCODE_SJIS = 932;
        private static string MODEL_NAME_COMP_MONITOR => throw new InvalidOperationException(nameof(MODEL_NAME_COMP_MONITOR));
        private static string MAINTETOOL_DATE_FORMAT => throw new InvalidOperationException(nameof(MAINTETOOL_DATE_FORMAT));
        private static string MAINTETOOL_DATE_FORMAT_FILENAME => throw new InvalidOperationException(nameof(MAINTETOOL_DATE_FORMAT_FILENAME));
        private static string MAINTETOOL_CALCULATION_VALUE_FORMAT => throw new InvalidOperationException(nameof(MAINTETOOL_CALCULATION_VALUE_FORMAT));
        private static string ZZ_NO_OPTION => throw new InvalidOperationException(nameof(ZZ_NO_OPTION));

        /// <summary>
        /// コンプ積算監視クラスの初期化処理を行います。
        /// </summary>
        /// <param name="mtNetPack">mtnetパック</param>
        public CompMonitor(MainteToolNetLibrary mtNetPack)
        {
            // Kept as passed, with no null check, so any later call fails if the argument was
            // null.
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 監視対象の機器にコンプ積算監視要求を送信します。
        /// </summary>
        /// <param name="inputComment"></param>
        /// <returns></returns>
        public override AbstractCompMonitorModel SendMonitor(string inputComment)
        {
            // The target set comes from polling unit attributes and keeping only the attribute
            // codes accepted by IsTargetCompMonAttr.
            Dictionary<int, UnitAtrInfo> unitInfoDic = getTargetUnitInfoList();
            return this.SendMonitor(inputComment, unitInfoDic);
        }

        public override AbstractCompMonitorModel SendMonitor(string inputComment, IEnumerable<int> targetAdrs)
        {
            // Duplicate addresses in targetAdrs collapse to one key, so each unit is queried once
            // in the later steps.
            Dictionary<int, UnitAtrInfo> unitInfoDic = new Dictionary<int, UnitAtrInfo>();
            foreach (var adr in targetAdrs)
            {
                // Whatever GetUnitAtrInfo places in the out value is stored, whether or not its
                // return value signals success.
                _mtNetPack.GetUnitAtrInfo(adr, out var unitAtrInfo);
                unitInfoDic[adr] = unitAtrInfo;
            }
            return this.SendMonitor(inputComment, unitInfoDic);
        }


        /// <summary>
        /// コンプレッサ積算稼働時間の取得を行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="cmpTime">取得したコンプ積算稼働時間</param>
        /// <returns>true:正常 false:異常 </returns>
        public override bool CompressorOperatingDataMonitor(int address, out CompTotalTime cmpTime)
        {
            // １バイトモジュールは対象外 
            if (SendTotalTimeMonitor(address, out cmpTime) == MnetCommandAnalyzerResult.OK)
                return true;
            else
                return false;
        }

        /// <summary>
        /// コンプレッサ起動回数の取得を行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="cmpCount">取得した起動回数</param>
        /// <returns>true:正常 false:異常 </returns>
        public override bool CompressorStartupNumberMonitor(int address, out CompTotalCount cmpCount)
        {
            // A one-record model carrying the address, because SendStartupCountMonitor finds the
            // record to fill by matching addresses.
            var result = new CompMonitorModel(1);
            result.Records[0].Address = address;
            result.MonitorDate = DateTime.Now;

            cmpCount = new CompTotalCount();
            if (this.SendStartupCountMonitor(address, result) != MnetCommandAnalyzerResult.OK)
                return false;

            // Copies record index i-1 into comp number i for i from 1 up to CompMax-1. With
            // CompMax 3, for example, comps 1 and 2 take StartupCount[0] and [1].
            for (int i = 1; i < cmpCount.CompMax; i++)
            {
                cmpCount.SetComp(i, result.Records[0].StartupCount[i - 1]);
            }

            // Succeeds only if at least one comp number received a value.
            return cmpCount.HasComp();
        }

        /// <summary>
        /// コンプレッサ積算稼働時間の設定を行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="cmpTime">設定する積算稼働時間</param>
        /// <returns>true:正常 false:異常 </returns>
        public override bool CompressorOperatingDataSetting(int address, CompTotalTime cmpTime)
        {
            // When no comp carries a value, it returns false without sending anything.
            if (!cmpTime.HasComp())
                return false;

            var unitAttributeInfo = _mtNetPack.UnitAttributeInfo[address];

            // Builds a one-record model so that SendSetting and the status check below work on the
            // same record.
            var sendModel = new CompMonitorModel(1);
            sendModel.Records[0].Address = address;
            sendModel.Records[0].Attribute = unitAttributeInfo.AttributeCode.ToString(MainteToolNetLibrary.MONITOR_RECORD_ATTRIBUTE_FORMAT);
            // CompTotalTime numbers comps from 1, while record arrays are 0-based. For example,
            // GetComp(2) fills index 1. Only comps with a value are flagged, and SendSetting sends
            // commands only for flagged slots.
            for (int i = 0; i < cmpTime.CompMax; i++)
            {
                if (cmpTime.GetComp(i + 1).HasValue)
                {
                    sendModel.Records[0].IsCompChecked[i] = true;
                    sendModel.Records[0].CompTotalTime[i] = cmpTime.GetComp(i + 1).ToString();
                }
            }

            // SendSetting writes RxStatus for each flagged slot that it sent.
            this.SendSetting(sendModel);

            // True only when every flagged slot reports Success; unflagged slots are skipped.
            // Example: slots 0 and 2 flagged, with 0 Success and 2 Failed, gives false.
            return Enumerable.Range(0, cmpTime.CompMax).ToList().All(a => !sendModel.Records[0].IsCompChecked[a] || sendModel.Records[0].RxStatus[a] == CompMonitorRecord.RcvStatus.Success);
        }

        /// <summary>
        /// コンプレッサ起動回数の設定を行います。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="cmpCount">設定する起動回数</param>
        /// <returns>true:正常 false:異常 </returns>
        public override bool CompressorStartupNumberSetting(int address, CompTotalCount cmpCount)
        {
            // Same early exit as the time setting: nothing to set gives false and no traffic.
            if (!cmpCount.HasComp())
                return false;

            var unitAttributeInfo = _mtNetPack.UnitAttributeInfo[address];

            var sendModel = new CompMonitorModel(1);
            sendModel.Records[0].Address = address;
            sendModel.Records[0].Attribute = unitAttributeInfo.AttributeCode.ToString(MainteToolNetLibrary.MONITOR_RECORD_ATTRIBUTE_FORMAT);
            // Only IsStartupCountChecked is set here. SendSetting therefore sends no time commands
            // for this model, and only its per-record SendStartupCountConfig step does any work.
            for (int i = 0; i < cmpCount.CompMax; i++)
            {
                if (cmpCount.GetComp(i + 1).HasValue)
                {
                    sendModel.Records[0].IsStartupCountChecked[i] = true;
                    sendModel.Records[0].StartupCount[i] = cmpCount.GetComp(i + 1);
                }
            }

            this.SendSetting(sendModel);

            // True when every flagged startup-count slot has RxStatusStartupCount equal to
            // Success.
            return Enumerable.Range(0, cmpCount.CompMax).ToList().All(a => !sendModel.Records[0].IsStartupCountChecked[a] || sendModel.Records[0].RxStatusStartupCount[a] == CompMonitorRecord.RcvStatus.Success);
        }

        // private メソッド↓

        /// <summary>
        /// コンプ積算監視要求(0x6B)を送信し、コンプ積算情報取得データモデルを返します。
        /// </summary>
        /// <param name="comment">コメント</param>
        /// <param name="unitInfoDic">監視対象ユニット属性リスト</param>
        /// <returns></returns>
        private AbstractCompMonitorModel SendMonitor(string comment, Dictionary<int, UnitAtrInfo> unitInfoDic)
        {
            // Starts with no records; the two send steps below add them.
            var comp = new CompMonitorModel(0);
            comp.MonitorDate = DateTime.Now;    //表示日付
            comp.RequestId = MODEL_NAME_COMP_MONITOR + DateTime.Now.ToString(MAINTETOOL_DATE_FORMAT);   //表示ＩＤ
            // City-multi outdoor units are queried in one batched poll, one record per answered
            // unit.
            sendTotalTimeMonitor(unitInfoDic, ref comp);

            // Every other unit is queried one address at a time; only units answering OK get a
            // record.
            sendStartupCountMonitor(unitInfoDic, ref comp);

            // Startup counts are read for each record already collected and merged into it by
            // address. Units that produced no record get no count.
            foreach (var record in comp.Records)
            {
                SendStartupCountMonitor(record.Address, comp);
            }
            comp.Comment = comment;

            return comp;
        }

        /// <summary>
        /// コンプレッサ対象ユニットに積算時間取得要求送信を行います。
        /// </summary>
        /// <param name="unitInfoDic">ユニット属性リスト</param>
        /// <param name="compMonData">コンプ積算情報</param>
        private void sendTotalTimeMonitor(Dictionary<int, UnitAtrInfo> unitInfoDic, ref CompMonitorModel compMonData)
        {
            // Only city-multi outdoor units are handled here. With none present, compMonData is
            // left unchanged and nothing is polled.
            KeyValuePair<int, UnitAtrInfo>[] targets = unitInfoDic.Where(e => UnitAttribute.IsCityMultiOutdoor(e.Value.AttributeCode, e.Value.KisyuCode)).ToArray();
            if (!targets.Any())
                return;
            Selvaro.Framework.CommunicationEngine.Mnet.CommandSet commandSet = new Selvaro.Framework.CommunicationEngine.Mnet.CommandSet();
            commandSet.RequestID = compMonData.RequestId;
            string timeCommand = MnetSendCommands.CompTimeMon;
            string lumpCommand = MnetSendCommands.JudgeLumpMonEnabledMon;
            // Adds two sessions per address in a fixed order, time query then lump-monitor
            // judgement. setMonitorDataModel depends on this pairing when it steps through the
            // results by two.
            foreach (var adr in targets.Select(e => e.Key))
            {
                commandSet.Add(new Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo(adr, timeCommand, false));
                commandSet.Add(new Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo(adr, lumpCommand, false));
            }
            // MultiPolling returns the command set with responses attached, which
            // setMonitorDataModel then reads.
            var apolling = _mtNetPack.MonManager.MultiPolling(commandSet);
            setMonitorDataModel(apolling, unitInfoDic, ref compMonData);
        }

        /// <summary>
        /// コンプレッサ対象ユニットに積算時間取得要求送信を行います。
        /// </summary>
        /// <param name="a">ユニット属性リスト</param>
        /// <param name="b">コンプ積算情報</param>
        private void sendStartupCountMonitor(Dictionary<int, UnitAtrInfo> a, ref CompMonitorModel b)
        {
            // This is the complement of sendTotalTimeMonitor's filter, so each unit is handled by
            // exactly one of the two methods.
            var adrList = a.Where(e => !UnitAttribute.IsCityMultiOutdoor(e.Value.AttributeCode, e.Value.KisyuCode)).ToArray();
            var cmdSender = new CommandSender.CommandSender(_mtNetPack);
            foreach (var item in adrList)
            {
                var adr = item.Key;
                var unitAtrInfo = item.Value;
                CompTotalTime totalTime;
                // Requests total time for comp 1 and comp 2 in one exchange. A result other than
                // OK skips the unit entirely.
                if (cmdSender.MonitorOperationTime(adr, out totalTime, eTimeType.Total, eStartupCountParts.Comp1, eTimeOpetype.Total, eTimeType.Total, eStartupCountParts.Comp2, eTimeOpetype.Total) == MnetCommandAnalyzerResult.OK)
                {
                    var record = new CompMonitorRecord
                    {
                        Address = adr,
                        Attribute = unitAtrInfo.AttributeCode.ToString(MainteToolNetLibrary.MONITOR_RECORD_ATTRIBUTE_FORMAT),
                    };
                    if (totalTime.Comp1.HasValue)
                    {
                        // Comps without a value keep the record's default text; Comp3TotalTime is
                        // never set on this path.
                        record.Comp1TotalTime = totalTime.Comp1.Value.ToString(MAINTETOOL_CALCULATION_VALUE_FORMAT);
                    }
                    if (totalTime.Comp2.HasValue)
                    {
                        record.Comp2TotalTime = totalTime.Comp2.Value.ToString(MAINTETOOL_CALCULATION_VALUE_FORMAT);
                    }

                    b.Records.Add(record);
                }
            }
        }

        /// <summary>
        /// コンプレッサ積算稼働時間の取得を行います。
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="totalTime">取得したコンプ積算稼働時間</param>
        /// <returns>MnetCommandAnalyzerResult</returns>
        public MnetCommandAnalyzerResult SendTotalTimeMonitor(int adr, out CompTotalTime totalTime)
        {
            // １バイトモジュールは対象外 
            if (!_mtNetPack.UnitAttributeInfo[adr].IsCityMultiOutdoor())
            {
                // Units that are not city-multi outdoor use the same CommandSender query as
                // sendStartupCountMonitor.
                var cmdSender = new CommandSender.CommandSender(_mtNetPack);
                return cmdSender.MonitorOperationTime(adr, out totalTime, eTimeType.Total, eStartupCountParts.Comp1, eTimeOpetype.Total, eTimeType.Total, eStartupCountParts.Comp2, eTimeOpetype.Total);
            }

            // totalTime is assigned first, so the out value is an empty CompTotalTime if
            // identification fails.
            totalTime = new CompTotalTime();

            MnetCommandsAnalyzer.FunctionIdentifyMonResModel responseModel;
            // For city-multi units, a function-identification poll must succeed first. Its parsed
            // model is then passed to the time parser below; a failure returns that result
            // immediately.
            var result = MnetCommandsAnalyzer.FunctionIdentifyMonRes(
                _mtNetPack.MonManager.Polling(MnetCommandsGenerator.FunctionIdentifyMonReq(adr).RequestCommand, adr),
                out responseModel);

            if (result != MnetCommandAnalyzerResult.OK)
                return result;

            return MnetCommandsAnalyzer.CompTotalTimeMonRes(
                _mtNetPack.MonManager.Polling(MnetCommandsGenerator.CompTotalTimeMonReq(adr).RequestCommand, adr),
                responseModel,
                out totalTime);
        }

        /// <summary>
        /// マルチ室外機のコンプレッサ起動回数を取得する
        /// </summary>
        /// <param name="unitAddress"></param>
        /// <param name="comp"></param>
        /// <returns>MnetCommandAnalyzerResult</returns>
        private MnetCommandAnalyzerResult SendStartupCountMonitor(int unitAddress, CompMonitorModel comp)
        {
            // Reads comp 1 into record index 0 and comp 2 into index 1.
            return SendStartupCountMonitor(unitAddress, comp, 0, eStartupCountParts.Comp1, 1, eStartupCountParts.Comp2);
        }

        /// <summary>
        /// マルチ室外機のコンプレッサ起動回数を取得する
        /// </summary>
        /// <param name="unitAddress"></param>
        /// <param name="comp"></param>
        /// <param name="compNo"></param>
        /// <param name="parts"></param>
        /// <param name="compNo2"></param>
        /// <param name="parts2"></param>
        /// <returns>MnetCommandAnalyzerResult</returns>
        private MnetCommandAnalyzerResult SendStartupCountMonitor(int unitAddress, CompMonitorModel comp, int compNo, eStartupCountParts parts, int? compNo2 = null, eStartupCountParts? parts2 = null)
        {
            var adr = unitAddress;
            var cmdSender = new CommandSender.CommandSender(_mtNetPack);
            CompTotalCount totalCount;

            // When parts2 is null, only the first part is requested.
            var result = cmdSender.MonitorStartupCount(adr, out totalCount, parts, parts2);

            // Any result other than OK leaves the record untouched and is simply returned.
            if (result == MnetCommandAnalyzerResult.OK)
            {
                // The first record with a matching address receives the counts.
                var record = comp.Records.FirstOrDefault(a => a.Address == adr);
                record.StartupCount[compNo] = totalCount.Comp1;

                if (compNo2.HasValue)
                {
                    record.StartupCount[compNo2.Value] = totalCount.Comp2;
                }
            }

            return result;
        }

        /// <summary>
        /// コンプ監視データの削除
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public override int DeleteRecord(string requestID)
        {
            // Startup counts are deleted first; the value returned is the result of the
            // CompMonitor table delete.
            _mtNetPack.DBManager.StartupCountInfo.Delete(requestID);
            return _mtNetPack.DBManager.CompMonitor.Delete(requestID);
        }

        /// <summary>
        /// テキストの作成
        /// </summary>
        /// <param name="requestID">テキストにｴｸｽﾎﾟｰﾄするコンプ積算監視データのﾘｸｴｽﾄID</param>
        /// <param name="folderPath">保存先パス</param>
        /// <param name="fullpathFilename">作成したテキストファイルのパスを格納する</param>
        /// <returns>true：正常　false：異常</returns>
        public bool OutputText(string requestID, string folderPath, out string fullpathFilename)
        {
            // Left empty when the request ID has no rows, and the method then returns false
            // without creating a file.
            fullpathFilename = "";

            var dbCompMonitor = _mtNetPack.DBManager.CompMonitor.Get(requestID);
            if (dbCompMonitor.Count > 0)
            {
                fullpathFilename = folderPath + SpecialStrings.SystemCharactor.FILE_PATH_SEP + string.Format(FILENAME_TXT, dbCompMonitor[0].Monitordate.ToString(MAINTETOOL_DATE_FORMAT_FILENAME));

                var csv = new StringBuilder();
                // Header with five columns joined by SEP_SPACE: address, attribute and comps 1 to
                // 3.
                csv.AppendLine(
                    Resources.CompMonitor_OutputText_Address
                    + MnetCommandsGenerator.SEP_SPACE
                    + Resources.CompMonitor_OutputText_Attribute
                    + MnetCommandsGenerator.SEP_SPACE
                    + Resources.CompMonitor_OutputText_No1
                    + MnetCommandsGenerator.SEP_SPACE
                    + Resources.CompMonitor_OutputText_No2
                    + MnetCommandsGenerator.SEP_SPACE
                    + Resources.CompMonitor_OutputText_No3);
                foreach (var row in dbCompMonitor)
                {
                    string lineStr = "";
                    // The address is written as three decimal digits, for example 5 becomes "005".
                    lineStr = row.UnitAdr.ToString(MTSTR_3WORDS_DEC);
                    // The attribute is written as its AttributeCodes member name. Enum.GetName
                    // gives null for an undefined code, which concatenates as nothing.
                    lineStr += MnetCommandsGenerator.SEP_SPACE + System.Enum.GetName(typeof(AttributeCodes), row.UnitAtr);
                    // A blank value appends SENCHAR_SPACE with no SEP_SPACE before it; a non-blank
                    // value is appended after a separator.
                    if (row.No1Comp.Trim() != "")
                        lineStr += MnetCommandsGenerator.SEP_SPACE + row.No1Comp;
                    else
                        lineStr += SENCHAR_SPACE;

                    if (row.No2Comp.Trim() != "")
                        lineStr += MnetCommandsGenerator.SEP_SPACE + row.No2Comp;
                    else
                        lineStr += SENCHAR_SPACE;

                    if (row.No3Comp.Trim() != "")
                        lineStr += MnetCommandsGenerator.SEP_SPACE + row.No3Comp;
                    else
                        lineStr += SENCHAR_SPACE;

                    csv.AppendLine(lineStr);
                }
                // FileMode.Create truncates an existing file. Disposing the writer flushes the
                // text and closes the file stream.
                using (var writer = new StreamWriter(File.Open(fullpathFilename, FileMode.Create), Encoding.GetEncoding(CSV_ENCODE_SJIS)))
                {
                    writer.Write(csv.ToString());
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// CSVの作成
        /// </summary>
        /// <param name="requestID">CSVにｴｸｽﾎﾟｰﾄするコンプ積算監視データのﾘｸｴｽﾄID</param>
        /// <param name="folderPath">保存先パス</param>
        /// <param name="fullpathFilename">作成したCSVファイルのパスを格納する</param>
        /// <returns>true：正常　false：異常</returns>
        public bool OutputCsv(string requestID, string folderPath, out string fullpathFilename)
        {
            fullpathFilename = "";

            var dbCompMonitor = _mtNetPack.DBManager.CompMonitor.Get(requestID);
            if (dbCompMonitor.Count > 0)
            {
                // Uses the same .TXT name pattern as OutputText, so the file name does not show
                // which export made it.
                fullpathFilename = folderPath + SpecialStrings.SystemCharactor.FILE_PATH_SEP + string.Format(FILENAME_TXT, dbCompMonitor[0].Monitordate.ToString(MAINTETOOL_DATE_FORMAT_FILENAME));
                OutputCsv(fullpathFilename, requestID);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens or truncates filePath and disposes the writer after writing; the writer overload
        /// below does not dispose it.
        /// </summary>
        public override void OutputCsv(string filePath, string requestID)
        {
            using (var writer = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding(CSV_ENCODE_SJIS)))
            {
                this.OutputCsv(writer, requestID);
            }
        }

        /// <summary>
        /// The caller owns the writer. Both tables are read by request ID and matched row by row on
        /// unit address.
        /// </summary>
        public void OutputCsv(StreamWriter writer, string requestID)
        {
            var compMonitorData = _mtNetPack.DBManager.CompMonitor.Get(requestID);
            var startupCountData = _mtNetPack.DBManager.StartupCountInfo.Get(requestID);

            var baseHeaders = new[] { Resources.CompMonitor_OutputText_Address, Resources.CompMonitor_OutputText_Attribute };
            // Eight header columns in total: address, attribute, then a time/count pair for each
            // of comps 1, 2 and 3.
            var columnFormat1 = new[] { this.getTotalTimeColumnName(1), this.getStartupCountColumnName(1), this.getTotalTimeColumnName(2), this.getStartupCountColumnName(2), this.getTotalTimeColumnName(3), this.getStartupCountColumnName(3) };

            writer.WriteLine(string.Join(MnetCommandsGenerator.SEP_SPACE, baseHeaders.Concat(columnFormat1)));

            foreach (var compData in compMonitorData)
            {
                // A unit with no startup-count row uses a fresh StartupCountInfoModel, so its
                // counts print through convertOutputValue's blank case.
                var startupCount = startupCountData.FirstOrDefault(a => a.UnitAdr == compData.UnitAdr) ?? new StartupCountInfoModel();
                var columnFormat2 = new[]
                {
                    compData.UnitAdr.ToString(MTSTR_3WORDS_DEC),
                    Enum.GetName(typeof(AttributeCodes), compData.UnitAtr),
                    this.convertOutputValue(compData.No1Comp),
                    this.convertOutputValue(startupCount.Count1.ToString()),
                    this.convertOutputValue(compData.No2Comp),
                    this.convertOutputValue(startupCount.Count2.ToString()),
                    this.convertOutputValue(compData.No3Comp),
                    this.convertOutputValue(startupCount.Count3.ToString())
                };
                // Each data row has the same eight columns as the header.
                writer.WriteLine(string.Join(MnetCommandsGenerator.SEP_SPACE, columnFormat2.ToArray()));
            }
        }

        /// <summary>
        /// CSVのコンプ積算時間のカラム名称を取得する
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string getTotalTimeColumnName(int i)
        {
            // The resource text is a format string whose {0} receives the comp number, 1 to 3.
            return string.Format(Resources.CompMonitor_OutputText_TotalTime, i);
        }

        /// <summary>
        /// CSVのコンプ起動回数のカラム名称を取得する
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string getStartupCountColumnName(int i)
        {
            return string.Format(Resources.CompMonitor_OutputText_TotalCount, i);
        }

        /// <summary>
        /// CSV対象の値を取得する
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private string convertOutputValue(string count)
        {
            // Null or blank input gives SEP_COMMA; a null count converted with ToString arrives
            // here as an empty string.
            if (count == null || count.Trim() == string.Empty)
                return MnetCommandsGenerator.SEP_COMMA;
            else
            {
                // Leading zeros are stripped, for example "000120" becomes "120". All zeros, such
                // as "000000", leave an empty string, which is replaced by SENCHAR_DOUBLE_QUOTE.
                var result = count.TrimStart('0');
                if (string.IsNullOrEmpty(result))
                    result = SENCHAR_DOUBLE_QUOTE;
                return result;
            }
        }

        /// <summary>
        /// コンプ積算監視データを所得します。
        /// </summary>
        /// <param name="compMonitorDataList"></param>
        /// <returns></returns>
        public override int GetListFromDatabase(out List<AbstractCompMonitorModel> compMonitorDataList)
        {
            // The list created on this line is replaced by the GetList result on the next line.
            List<DbCompMonitorModel> monitorList = new List<DbCompMonitorModel>(0);
            monitorList = _mtNetPack.DBManager.CompMonitor.GetList();

            compMonitorDataList = new List<AbstractCompMonitorModel>(0);
            if (monitorList.Count > 0)
            {
                // Adds one summary per run of equal RequestIDs, so it expects GetList rows grouped
                // by request. Rows A, A, B give two entries; A, B, A would give three.
                var beforeId = "";
                foreach (var monData in monitorList)
                {
                    if (monData.RequestID != beforeId)
                    {
                        var compMonitorData = new CompMonitorModel(0);
                        compMonitorData.RequestId = monData.RequestID;
                        compMonitorData.MonitorDate = monData.Monitordate;
                        compMonitorData.Comment = monData.Comment;
                        compMonitorDataList.Add(compMonitorData);
                        beforeId = compMonitorData.RequestId;
                    }
                }
            }
            // Returns the number of distinct runs, which is 0 when the table is empty.
            return compMonitorDataList.Count;
        }

        /// <summary>
        /// データベースからコンプ積算監視データを所得します。
        /// </summary>
        /// <returns></returns>
        public bool GetFromDatabase(string requestId, out CompMonitorModel compMonitorData)
        {
            List<DbCompMonitorModel> dbRows = _mtNetPack.DBManager.CompMonitor.Get(requestId);
            var startupCountRows = _mtNetPack.DBManager.StartupCountInfo.Get(requestId);
            // compMonitorData is always assigned, so callers get an empty model on false.
            compMonitorData = new CompMonitorModel(0);
            if (dbRows.Count > 0)
            {
                // The date and comment come from the first row; all rows of one request carry the
                // same values from StoreDataBase.
                compMonitorData.MonitorDate = dbRows[0].Monitordate;
                compMonitorData.Comment = dbRows[0].Comment;
                foreach (var compMonDbRecord in dbRows)
                {
                    var compMonRow = new CompMonitorRecord();
                    compMonRow.Address = compMonDbRecord.UnitAdr;
                    // StoreDataBase parses Attribute back as hex, so the round trip relies on this
                    // format producing hex digits.
                    compMonRow.Attribute = compMonDbRecord.UnitAtr.ToString(MainteToolNetLibrary.MONITOR_RECORD_ATTRIBUTE_FORMAT);
                    compMonRow.Comp1TotalTime = compMonDbRecord.No1Comp;
                    compMonRow.Comp2TotalTime = compMonDbRecord.No2Comp;
                    compMonRow.Comp3TotalTime = compMonDbRecord.No3Comp;
                    var row = startupCountRows.FirstOrDefault(a => a.UnitAdr == compMonDbRecord.UnitAdr) ?? new StartupCountInfoModel();
                    // Only counts 1 and 2 are loaded into the record; Count3 is not read back.
                    compMonRow.StartupCount[0] = row.Count1;
                    compMonRow.StartupCount[1] = row.Count2;
                    compMonitorData.Records.Add(compMonRow);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// コンプ積算監視データをデータベースに登録します。
        /// </summary>
        /// <param name="baseMonitorData"></param>
        public override void StoreDataBase(AbstractCompMonitorModel baseMonitorData)
        {
            CompMonitorModel monitorData;
            // Any model type other than CompMonitorModel is ignored without storing anything.
            if (baseMonitorData is CompMonitorModel castedData)
            {
                monitorData = castedData;
            }
            else
            {
                return;
            }

            List<DbCompMonitorModel> dbRows = new List<DbCompMonitorModel>(0);
            DateTime monitorDate = monitorData.MonitorDate;
            foreach (var row in monitorData.Records)
            {
                DbCompMonitorModel dbRow = new DbCompMonitorModel();
                dbRow.RequestID = monitorData.RequestId;
                dbRow.UnitAdr = row.Address;
                // An empty or null Attribute leaves UnitAtr at its default instead of parsing.
                if (row.Attribute != null && row.Attribute != "")
                {
                    dbRow.UnitAtr
                        = Int32.Parse(row.Attribute, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                // Every row of one request shares the model's monitor date and comment.
                dbRow.Monitordate = monitorDate;
                dbRow.No1Comp = row.Comp1TotalTime;
                dbRow.No2Comp = row.Comp2TotalTime;
                dbRow.No3Comp = row.Comp3TotalTime;
                dbRow.Comment = monitorData.Comment;
                dbRows.Add(dbRow);
            }
            _mtNetPack.DBManager.CompMonitor.Create(dbRows);
            // The startup-count rows are written after the CompMonitor rows, using the same
            // request ID.
            StoreStartupCountToDataBase(monitorData);
        }

        /// <summary>
        /// コンプ起動回数データをデータベースに登録します。
        /// </summary>
        /// <param name="monitorData"></param>
        public void StoreStartupCountToDataBase(CompMonitorModel monitorData)
        {
            List<StartupCountInfoModel> dbRows = new List<StartupCountInfoModel>();
            foreach (var row in monitorData.Records)
            {
                var dbRow = new StartupCountInfoModel
                {
                    RequestID = monitorData.RequestId,
                    UnitAdr = row.Address,
                    UnitAtr = Int32.Parse(row.Attribute, System.Globalization.NumberStyles.AllowHexSpecifier),
                    Count1 = row.StartupCount[0],
                    Count2 = row.StartupCount[1],
                    Count3 = row.StartupCount[2],
                    MonitorDate = monitorData.MonitorDate
                };
                dbRows.Add(dbRow);
            }
            _mtNetPack.DBManager.StartupCountInfo.Create(dbRows);
        }

        /// <summary>
        /// 待機中のキャンセルが有効かを返します。
        /// </summary>
        /// <returns></returns>
        public override bool isWaitCancelEnable()
        {
            // Waiting cannot be cancelled for this monitor.
            return false;
        }

        /// <summary>
        /// コンプ稼働時間のデータ設定
        /// </summary>
        /// <param name="sendModel"></param>
        /// <returns></returns>
        public CompMonitorModel SendSetting(CompMonitorModel sendModel)
        {
            CommandSet commandSet = new CommandSet();
            // The request ID for the setting batch is left empty.
            commandSet.RequestID = "";
            foreach (var rec in sendModel.Records)
            {
                // The loop checks three time slots per record and sends only the flagged ones.
                for (int i = 0; i < 3; i++)
                {
                    if (rec.IsCompChecked[i])
                    {
                        string compTime = "";
                        switch (i)
                        {
                            case 0:
                                compTime = rec.Comp1TotalTime;
                                break;
                            case 1:
                                compTime = rec.Comp2TotalTime;
                                break;
                            case 2:
                                compTime = rec.Comp3TotalTime;
                                break;
                        }
                        // Values are left-padded to six digits, for example "1234" becomes
                        // "001234"; longer text is not shortened.
                        compTime = compTime.PadLeft(6, '0');
                        // The command is the base setting command, the slot's module code, the
                        // six-digit time and the option suffix, in that order.
                        string command = MnetSendCommands.CompTimeCondSet + getCompNoCode(i)
                                            + compTime + ZZ_NO_OPTION;
                        commandSet.Add(new SessionInfo(rec.Address, command, false));
                    }
                }
            }

            
            if (commandSet.Count > 0)
            {
                var apoling = _mtNetPack.MonManager.MultiPolling(commandSet);
                // Response i is paired with sent command i, which relies on MultiPolling keeping
                // the order of commandSet.
                for (int i=0;i<apoling.Count;i++)
                {
                    // Reads the two characters at offset 6, where the module code sits when
                    // CompTimeCondSet is six characters long. An unknown code falls back to slot
                    // 0.
                    int compNo = getCompNoValue(commandSet.Commands[i].RequestCommand.Substring(6, 2));
                    // Defaults to record 0 if no record matches the responding address.
                    int model_index = 0;
                    for (int j = 0; j < sendModel.Records.Count; j++)
                    {
                        if (sendModel.Records[j].Address == apoling.Commands[i].SendAddress)
                        {
                            model_index = j;
                            break;
                        }
                    }
                    if (apoling.Commands[i].ResponseCommands.Count > 0)
                    {

                        // Response characters 4 and 5 choose the status: "00" is Success, "09" is
                        // Failed and "0F" is Error. Any other pair leaves RxStatus as it was.
                        switch (apoling.Commands[i].ResponseCommands[0].Substring(4, 2))
                        {
                            case "00":
                                sendModel.Records[model_index].RxStatus[compNo] = CompMonitorRecord.RcvStatus.Success;
                                break;
                            case "09":
                                sendModel.Records[model_index].RxStatus[compNo] = CompMonitorRecord.RcvStatus.Failed;
                                break;
                            case "0F":
                                sendModel.Records[model_index].RxStatus[compNo] = CompMonitorRecord.RcvStatus.Error;
                                break;
                        }
                    }
                    else
                    {
                        // No response at all counts as Error.
                        sendModel.Records[model_index].RxStatus[compNo] = CompMonitorRecord.RcvStatus.Error;
                    }
                }
            }


            // Startup-count settings run for every record after the time settings, whether or not
            // any time command was sent.
            foreach (var item in sendModel.Records)
            {
                SendStartupCountConfig(item);
            }

            return sendModel;
        }

        /// <summary>
        /// コンプ起動回数のデータ設定
        /// </summary>
        /// <param name="rec"></param>
        private void SendStartupCountConfig(CompMonitorRecord rec)
        {
            // Only comps 1 and 2 (indices 0 and 1) have startup-count settings.
            SendStartupCountConfig(rec, 0, eStartupCountParts.Comp1);
            SendStartupCountConfig(rec, 1, eStartupCountParts.Comp2);
        }
        private void SendStartupCountConfig(CompMonitorRecord rec, int compNo, eStartupCountParts compParts)
        {
            // Sends only for slots that are flagged and hold a value; other slots keep their
            // existing status.
            if (rec.IsStartupCountChecked[compNo] && rec.StartupCount[compNo].HasValue)
            {
                var cmdSender = new CommandSender.CommandSender(_mtNetPack);
                var apoling = cmdSender.polling(MnetCommandsGenerator.StartupCountSetReq(
                              rec.Address, compParts, rec.StartupCount[compNo].Value));
                var result = MnetCommandsAnalyzer.StartupCountSetRes(apoling);

                var cmd = new MnetCommand(apoling);
                // Success needs an OK result and the second operand equal to the expected code. An
                // OK result with a different operand falls through to Error; only NG_BadAnswer
                // maps to Failed.
                if (result == MnetCommandAnalyzerResult.OK && cmd.OP[1] == SpecialStrings.SystemCharactor.ADDRESS_SEG_RESET_INTERLOCK)
                {
                    rec.RxStatusStartupCount[compNo] = CompMonitorRecord.RcvStatus.Success;
                }
                else if (result == MnetCommandAnalyzerResult.NG_BadAnswer)
                {
                    rec.RxStatusStartupCount[compNo] = CompMonitorRecord.RcvStatus.Failed;
                }
                else
                {
                    rec.RxStatusStartupCount[compNo] = CompMonitorRecord.RcvStatus.Error;
                }
            }
        }

        /// <summary>
        /// 監視対象ユニット属性リストを取得します。
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, UnitAtrInfo> getTargetUnitInfoList()
        {
            var result = new Dictionary<int, UnitAtrInfo>();

            var unitAddresses = new List<int>(0);
            // With a G50 connection, the addresses come from G50UnitInfoList.
            if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                var g50UnitInfoList = new G50UnitInfoList(_mtNetPack);
                unitAddresses = g50UnitInfoList.GetAddressList(UnitAddressType.UnitOcOs);
            }

            var CommandSet = new CommandSet();
            string request = MnetSendCommands.UnitAtrMon;

            CommandSet response;
            if (_mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                foreach (var adr in unitAddresses)
                {
                    CommandSet.Add(new SessionInfo(adr, request, false));
                }
            }
            else
            {
                // Without a G50 connection, it polls every address from 51 through 100 inclusive,
                // which is 50 sessions.
                for (int i = 51; i <= 100; i++)
                {
                    CommandSet.Add(new SessionInfo(i, request, false));
                }
            }
            response = _mtNetPack.MonManager.MultiPolling(CommandSet);
            for (int i = 0; i < response.Count; i++)
            {
                UnitAtrInfo info;
                // A unit is kept only if it answered, the attribute response parsed OK and its
                // code passes IsTargetCompMonAttr.
                if ((response.Commands[i].ResponseCommands.Count > 0) && (MnetCommandsAnalyzer.UnitAtrMonRes(response.Commands[i].ResponseCommands[0], out info) == MnetCommandAnalyzerResult.OK))
                {
                    if (IsTargetCompMonAttr(info.AttributeCode))
                    {
                        // Results are keyed by the address the session was sent to.
                        result[response.Commands[i].SendAddress] = info;
                    }
                }
            }

            return result;
        }

        // アトリビュートがコンプ積算監視対象（131:i-netシリーズ、155:屋内冷暖同時（同時対向2管式）シリーズ）
        private static bool IsTargetCompMonAttr(int attributeCode)
        {
            if (attributeCode == 131 || attributeCode == 155)
                return true;
            else
                return false;
        }

        // アトリビュートがコンプ積算監視対象かを返します。
        public static bool IsTargetUnit(int attributeCode)
        {
            // A public entry point to the same attribute test, used by GetMonitorLibrary-style
            // callers and the overload below.
            return IsTargetCompMonAttr(attributeCode);
        }

        public override bool IsTargetUnit(UnitAttribute unitAttr)
        {
            // Decides from the attribute code alone; the model code plays no part here.
            return IsTargetUnit(unitAttr.AttributeCode);
        }

        /// <summary>
        /// 電文解析後のデータからコンプ積算データをセットします。
        /// </summary>
        /// <param name="commandSet"></param>
        /// <param name="unitInfoDic">接続形態、機器種別を含んだユニット属性情報</param>
        /// <param name="compMonData"></param>
        private void setMonitorDataModel(CommandSet commandSet, Dictionary<int, UnitAtrInfo> unitInfoDic, ref CompMonitorModel compMonData)
        {
            // Even indexes hold time responses and the odd index after each holds that unit's
            // lump-monitor judgement, following the order in sendTotalTimeMonitor.
            for (int i = 0; i < commandSet.Commands.Count; i += 2)
            {
                // Units with no response, or whose response lacks the expected prefix, get no
                // record.
                if (commandSet[i].HasResponse() && commandSet[i].ResponseCommands[0].StartsWith(MnetRecieveCommands.MtCommandCompMonitorMon))
                {
                    var response = new MnetCommand(commandSet[i].ResponseCommands[0]);

                    var monRec = new CompMonitorRecord();
                    monRec.Address = commandSet[i].SendAddress;
                    // The address comes from unitInfoDic's keys in sendTotalTimeMonitor, so this
                    // lookup finds an entry.
                    var attr = unitInfoDic[commandSet[i].SendAddress].AttributeCode;

                    monRec.Attribute = attr.ToString(MainteToolNetLibrary.MONITOR_RECORD_ATTRIBUTE_FORMAT);
                    bool isLumpMonitor = false;
                    if (commandSet[i + 1].HasResponse())
                    {
                        MnetCommandsAnalyzer.FunctionIdentifyMonResModel judgeLumpMonitor;
                        MnetCommandsAnalyzer.FunctionIdentifyMonRes(commandSet[i + 1].ResponseCommands[0], out judgeLumpMonitor);
                        // The analyzer result is not checked; the flag is taken from whatever the
                        // out model holds.
                        isLumpMonitor = judgeLumpMonitor.CanLumpMonitor;
                    }

                    if (response.OP.Count > 5)
                    {
                        // Comp 1 time is the operands at positions 3 to 5 joined, for example
                        // "00", "12" and "34" give "001234". It needs at least six operands.
                        monRec.Comp1TotalTime = response.OP[3] + response.OP[4] + response.OP[5];
                    }
                    //一括監視可能なi-netシリーズの場合はコンプ1のみ
                    if (attr == 131 & isLumpMonitor)
                    {
                        // For attribute 131 with lump monitoring, the record is added with comp 1
                        // only and comps 2 and 3 are skipped.
                        compMonData.Records.Add(monRec);
                        continue;
                    }

                    if (response.OP.Count > 8)
                    {
                        // Comp 2 needs at least 9 operands; comp 3 below needs at least 12.
                        // Shorter responses leave those fields unset.
                        monRec.Comp2TotalTime = response.OP[6] + response.OP[7] + response.OP[8];
                    }
                    if (response.OP.Count > 11)
                    {
                        monRec.Comp3TotalTime = response.OP[9] + response.OP[10] + response.OP[11];
                    }
                    compMonData.Records.Add(monRec);
                }
            }
        }

        /// <summary>
        /// impモジュールコードからコンプ積算時間配列添え字へ変換します。
        /// </summary>
        /// <param name="compNo"></param>
        /// <returns></returns>
        private int getCompNoValue(string compNo)
        {
            int compIndex;
            switch (compNo)
            {
                // The cases match the module codes produced by getCompNoCode; any other code falls
                // to the default slot 0.
                case MOD_CD_COMP_NO1:
                    compIndex = 0;
                    break;
                case MOD_CD_COMP_NO2:
                    compIndex = 1;
                    break;
                case MOD_CD_COMP_NO3:
                    compIndex = 2;
                    break;
                default:
                    compIndex = 0;
                    break;
            }
            return compIndex;
        }

        //コンプ積算時間配列添え字からimpモジュールコードへ変換する
        private string getCompNoCode(int compIndex)
        {
            // Indexes outside 0 to 2 give an empty module code.
            string modCode = "";
            switch (compIndex)
            {
                case 0:
                    modCode = MOD_CD_COMP_NO1;
                    break;
                case 1:
                    modCode = MOD_CD_COMP_NO2;
                    break;
                case 2:
                    modCode = MOD_CD_COMP_NO3;
                    break;
            }
            return modCode;
        }

        /// <summary>
        /// コンプ積算監視のインスタンスを作成します。
        /// </summary>
        /// <param name="mtLib"></param>
        /// <param name="unitAttr"></param>
        /// <returns></returns>
        public static AbstractCompMonitor GetMonitorLibrary(MainteToolNetLibrary mtLib, UnitAttribute unitAttr)
        {
            // The chiller test runs first; any unit it rejects gets this class.
            if (ChillerCompMonitor.IsTargetUnit(unitAttr.AttributeCode))
                return new ChillerCompMonitor(mtLib);
            else
                return new CompMonitor(mtLib);
        }
    }
}
