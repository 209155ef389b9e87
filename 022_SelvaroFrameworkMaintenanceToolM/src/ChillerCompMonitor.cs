/*
 * Takes snapshots of the cumulative operating time and startup count of the compressors on each
 * chiller unit, and of the pump on some units. It stores these snapshots in two database tables
 * under one request ID, reads them back, exports them as CSV, and can write new values to a unit.
 * SendMonitor polls each candidate address and keeps only units whose attribute code is 0xB0 or
 * 0xB2. It reads the values through CommandSender and collects one record per unit. StoreDataBase
 * then writes one summary row per unit, plus per-part detail rows that DrivingTotalDataToDataBase
 * builds. Readers (GetFromDatabase and the CSV export) use the detail rows when any exist for the
 * request, and otherwise fall back to the per-unit columns of the summary table. Writing values
 * follows a fixed order: CreateSettingCommands, then MultiPolling, then ReceiveSettingResponses,
 * which maps each reply back to a record by parsing the command that was sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Every network, database and configuration access goes through the _mtNetPack object handed
    /// to the constructor; the class keeps no other shared state apart from the inherited cancel
    /// flag.
    /// </summary>
    public class ChillerCompMonitor : AbstractCompMonitor
    {
        // 設定モニタコマンドのプロパティコードコード(プレフィックスとして使用)
        private const string COMP_NO1_CODE = "43";
        /// <summary>
        /// CreateSettingCommand uses this as the first characters of the compressor 2 time and
        /// count setting commands, in the same way COMP_NO1_CODE starts the compressor 1 commands.
        /// </summary>
        private const string COMP_NO2_CODE = "4A";     // モニタコマンド「4A」のプロパティコードは「4B」に変換されるので「4A」が正解
        /// <summary>
        /// In time-setting commands it appears once before the type digit and twice in a row after
        /// it; in count-setting commands it appears only before the type digit.
        /// </summary>
        private const string BLANK_STR = "      ";  // 送信コマンド作成時に空白を入れる時に使用する文字列(任意文字列であり特に意味なし)

        // リクエストIDの作成に使用する文字列
        private const string REQUEST_ID_PREFIX = "REQUEST_ID_PREFIX";
        /// <summary>
        /// Used as the format string for DateTime.ToString, and the result is appended to
        /// REQUEST_ID_PREFIX. Both tables are read and deleted by the resulting ID, so two
        /// snapshots built with the same ID would share rows.
        /// </summary>
        private const string REQUEST_ID_DATE_FORMAT = "REQUEST_ID_DATE_FORMAT";

        // 設定コマンドのヘッダ+コマンド部
        private const string SET_TIME_COMMAND = "SET_TIME_COMMAND";
        /// <summary>
        /// GetSettingCheckType compares these against the header plus command part of a parsed
        /// request command to decide whether it was a time setting or a count setting.
        /// </summary>
        private const string SET_COUNT_COMMAND = "SET_COUNT_COMMAND";

        // 設定コマンドの圧縮機プロパティコード
        private const string COMP_NO1_PROPERTY = "COMP_NO1_PROPERTY";
        /// <summary>
        /// Compared with one operand of a sent setting command: operand 2 for time commands and
        /// operand 1 for count commands. This decides which compressor the reply belongs to.
        /// </summary>
        private const string COMP_NO2_PROPERTY = "COMP_NO2_PROPERTY";

        // 設定応答の結果コード
        private const string RES_SUCCESS = "RES_SUCCESS";
        /// <summary>
        /// GetResponseStatus compares these with characters 4 and 5 of a reply. RES_ERROR is also
        /// the starting value when the reply is null or shorter than six characters.
        /// </summary>
        private const string RES_FAILED = "RES_FAILED";
        private const string RES_ERROR = "RES_ERROR";

        /// <summary>
        /// Provides the DB manager, the monitor manager used for polling, the operating mode, and
        /// the cached unit attribute table indexed by address.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// The reference is stored without checks, and every later call dereferences it.
        /// </summary>
        public ChillerCompMonitor(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// コンプレッサ稼働場モニタ送信
        /// </summary>
        /// <param name="inputComment">モニタに記載するコメント</param>
        /// <returns>モニタモデル</returns>
        public override AbstractCompMonitorModel SendMonitor(string inputComment)
        {
            // The addresses depend on the connected device type; see GetSearchUnitAddresses.
            List<int> searchUnitAdrs;
            GetSearchUnitAddresses(out searchUnitAdrs);

            return SendMonitor(inputComment, searchUnitAdrs);
        }

        public override AbstractCompMonitorModel SendMonitor(string inputComment
            , IEnumerable<int> targetAdrs)
        {
            UnitAtrInfo CompOpeDataInfo;
            string CompOpeDataNo1Count, CompOpeDataNo2Count, CompOpeDataNo1Time, CompOpeDataNo2Time;
            // The request ID is fixed from the clock before any polling starts, while MonitorDate
            // is taken after the loop ends, so the two timestamps can differ by the whole polling
            // time.
            string requestId = REQUEST_ID_PREFIX + DateTime.Now.ToString(REQUEST_ID_DATE_FORMAT);

            // Records are appended only for units that pass the attribute check and answer at
            // least one read.
            ChillerCompMonitorModel monData = new ChillerCompMonitorModel(0);
            foreach (int i in targetAdrs)
            {
                // The cancel flag is checked once per address, so cancellation takes effect
                // between units. The records gathered so far are still returned with an ID, date
                // and comment.
                if (this._isUserCancel == true)
                {
                    break;
                }

                // 対象ユニットか
                if (GetTargetUnitAttribute(i, out CompOpeDataInfo))
                {
                    // 起動回数と稼働時間を取得し、どちらも取得できなければループ先頭へ
                    bool isCountRead = ReadCompStartupCount(i, CompOpeDataInfo, out CompOpeDataNo1Count, out CompOpeDataNo2Count);
                    // Both reads are always attempted. A failed side leaves its two strings at
                    // ChillerCompMonitorModel.cz, so a unit that answers only one of the reads is
                    // still recorded.
                    bool isTimeRead = ReadCompOperatingTime(i, CompOpeDataInfo, out CompOpeDataNo1Time, out CompOpeDataNo2Time);
                    if (!isCountRead && !isTimeRead)
                    {
                        continue;
                    }

                    // ポンプ起動時間と起動回数を読む(DTR用)
                    string pumpStartupCount = null;
                    string pumpOpTime = null;
                    // Pump values are read only for units that IsDTR accepts. For other units both
                    // pump strings stay null, which tells DrivingTotalDataToDataBase to skip the
                    // pump row. A failed pump read leaves them at ChillerCompMonitorModel.cz
                    // instead, because the read results are ignored.
                    if (UnitAttribute.IsDTR(CompOpeDataInfo.AttributeCode, CompOpeDataInfo.KisyuCode))
                    {
                        ReadPumpStartupCount(i, CompOpeDataInfo, out pumpStartupCount);
                        ReadPumpOperatingTime(i, CompOpeDataInfo, out pumpOpTime);
                    }

                    ChillerCompMonitorRecord rec = new ChillerCompMonitorRecord();
                    rec.Address = i;
                    // The code is stored as two uppercase hex digits, for example 0xB2 becomes
                    // "B2". StoreDataBase parses this text back to an integer.
                    rec.Attribute = CompOpeDataInfo.AttributeCode.ToString("X2");
                    rec.Comp1TotalCount = CompOpeDataNo1Count;
                    rec.Comp1TotalTime = CompOpeDataNo1Time;
                    rec.Comp2TotalCount = CompOpeDataNo2Count;
                    rec.Comp2TotalTime = CompOpeDataNo2Time;
                    rec.Pump1TotalCount = pumpStartupCount;
                    rec.Pump1TotalTime = pumpOpTime;
                    monData.Records.Add(rec);
                }
            }

            // Header fields are filled after the loop, so they are set even when cancellation or a
            // lack of matching units leaves the record list empty.
            monData.RequestId = requestId;
            monData.MonitorDate = DateTime.Now;
            monData.Comment = inputComment;

            return monData;
        }


        /// <summary>
        /// Detail rows are deleted first, then the summary rows. The returned count comes only from
        /// the summary-table delete.
        /// </summary>
        public override int DeleteRecord(string requestID)
        {
            this._mtNetPack.DBManager.DrivingTotalData.Delete(requestID);
            return this._mtNetPack.DBManager.ChillerCompMonitor.Delete(requestID);
        }


        /// <summary>
        /// Returns false and leaves the path empty when no summary rows exist for the ID. When the
        /// write throws, the exception is swallowed and the method returns false, but the out path
        /// still holds the file it tried to write.
        /// </summary>
        public bool OutputText(string requestID, string folderPath, out string fullpathFilename)
        {
            bool bResult = false;
            fullpathFilename = "";
            List<Database.ChillerCompMonitorModel> dbRecList
                = this._mtNetPack.DBManager.ChillerCompMonitor.Get(requestID);
            if (dbRecList.Count > 0)
            {
                // The file name comes from the first row's MonitorDate in yyyyMMdd-HHmmss form.
                // Because OutputCsv opens with FileMode.Create, two snapshots taken in the same
                // second write to the same file and the later export replaces the earlier one.
                fullpathFilename = folderPath + @"\" + dbRecList[0].MonitorDate.ToString("yyyyMMdd-HHmmss") + @".csv";
                try
                {
                    // OutputCsv queries the database again, so the rows fetched here are used only
                    // for the file name and the empty check.
                    this.OutputCsv(fullpathFilename, requestID);
                    bResult = true;
                }
                catch
                {
                }
            }

            return bResult;
        }

        #region abstact func

        /// <summary>
        /// FileMode.Create truncates an existing file. The text is encoded as Shift_JIS, and
        /// disposing the writer closes the underlying stream.
        /// </summary>
        public override void OutputCsv(string filePath, string requestID)
        {
            using (var writer = new StreamWriter(File.Open(filePath, FileMode.Create)
                                                , Encoding.GetEncoding("Shift_JIS")))
            {
                this.OutputCsv(writer, requestID);
            }
        }

        /// <summary>
        /// Writes to a writer the caller owns; it neither flushes nor closes it. Both tables are
        /// queried by the same request ID each time it is called.
        /// </summary>
        public void OutputCsv(System.IO.StreamWriter writer, string requestID)
        {
            List<Database.ChillerCompMonitorModel> dbRecList = this._mtNetPack.DBManager.ChillerCompMonitor.Get(requestID);
            List<DrivingTotalDataModel> dbRecList2 = this._mtNetPack.DBManager.DrivingTotalData.Get(requestID);

            StringBuilder sb;
            // CreateCsvText builds the whole text in memory, so the output is written in a single
            // call.
            CreateCsvText(dbRecList, dbRecList2, out sb);
            writer.Write(sb.ToString());
        }

        /// <summary>
        /// Builds one header-only model per request ID; no unit records are loaded here. Collapsing
        /// works by comparing each row with the previous row's ID, so it relies on GetList
        /// returning rows with the same ID next to each other. If they were not adjacent, the same
        /// ID would appear more than once. Returns the number of models created, which is 0 for an
        /// empty table.
        /// </summary>
        public override int GetListFromDatabase(out List<AbstractCompMonitorModel> compMonitorDataList)
        {
            compMonitorDataList = new List<AbstractCompMonitorModel>();
            List<Database.ChillerCompMonitorModel> dbRecList = new List<Database.ChillerCompMonitorModel>(0);

            dbRecList = this._mtNetPack.DBManager.ChillerCompMonitor.GetList();

            if (dbRecList.Count > 0)
            {
                // requestIDにより、モニタモデル数と最大レコード数を取得
                // リストをモニタモデル数に合わせて初期化
                string oldRequestID = "";
                foreach (Database.ChillerCompMonitorModel dbRec in dbRecList)
                {
                    // テーブルから取得した情報からモニタモデルを作成
                    if (dbRec.RequestID != oldRequestID)
                    {
                        // The first row of each new ID supplies the date and comment for the whole
                        // request.
                        ChillerCompMonitorModel monData = new ChillerCompMonitorModel(0);
                        monData.RequestId = dbRec.RequestID;
                        monData.MonitorDate = dbRec.MonitorDate;
                        monData.Comment = dbRec.Comment;
                        compMonitorDataList.Add(monData);
                        oldRequestID = monData.RequestId;
                    }
                }
            }
            return compMonitorDataList.Count;
        }

        /// <summary>
        /// Returns false with an empty model when no summary rows exist for the ID, even if detail
        /// rows exist.
        /// </summary>
        public bool GetFromDatabase(string requestId, out ChillerCompMonitorModel chillerCompMonitorData)
        {
            bool bResult = false;
            chillerCompMonitorData = new ChillerCompMonitorModel(0);

            List<Database.ChillerCompMonitorModel> dbRecList
                = this._mtNetPack.DBManager.ChillerCompMonitor.Get(requestId);

            List<DrivingTotalDataModel> dbDrivingTotalDataRecList
                = this._mtNetPack.DBManager.DrivingTotalData.Get(requestId);

            // This choice is made per request, not per unit. If any detail row exists, every unit
            // loads from the detail rows, and a unit with no matching detail rows does not fall
            // back to the summary columns. Pump values are filled only on the detail path.
            bool isDBDrivingTotalDataOk = dbDrivingTotalDataRecList.Any();

            if (dbRecList.Count > 0)
            {
                // モニタモデル作成
                chillerCompMonitorData.RequestId = dbRecList[0].RequestID;
                // Header fields come from the first row; they are assumed equal across the rows of
                // one request, as StoreDataBase writes them.
                chillerCompMonitorData.MonitorDate = dbRecList[0].MonitorDate;
                chillerCompMonitorData.Comment = dbRecList[0].Comment;
                foreach (Database.ChillerCompMonitorModel dbRec in dbRecList)
                {
                    // テーブルから取得した情報を新規レコードに設定
                    ChillerCompMonitorRecord rec = new ChillerCompMonitorRecord();
                    rec.Address = dbRec.UnitAdr;

                    // The stored integer is formatted back to two-digit uppercase hex, so 178
                    // becomes "B2", matching the form SendMonitor produces.
                    rec.Attribute = dbRec.UnitAtr.ToString("X2");

                    if (isDBDrivingTotalDataOk)
                    {
                        // The record's address and the whole list for the request are passed in,
                        // so picking this unit's rows is left to the record.
                        rec.LoadFromDrivingTotalDataRecord(rec.Address, dbDrivingTotalDataRecList);
                    }
                    else
                    {
                        rec.Comp1TotalTime = dbRec.No1CompOperatingTime;
                        rec.Comp1TotalCount = dbRec.No1CompStartupCount;

                        rec.Comp2TotalTime = dbRec.No2CompOperatingTime;
                        rec.Comp2TotalCount = dbRec.No2CompStartupCount;
                    }

                    chillerCompMonitorData.Records.Add(rec);
                }

                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Models of any other type are silently ignored and nothing is written.
        /// </summary>
        public override void StoreDataBase(AbstractCompMonitorModel baseMonitorData)
        {
            ChillerCompMonitorModel chillerCompMonitorData;
            if (baseMonitorData is ChillerCompMonitorModel)
            {
                chillerCompMonitorData = (ChillerCompMonitorModel)baseMonitorData;
            }
            else
            {
                return;
            }
            // Each summary row holds only the ID, address, attribute, date and comment. The
            // compressor time and count columns are not set here; the values go to the detail
            // table at the end of the method.
            List<Database.ChillerCompMonitorModel> dbRecList = new List<Database.ChillerCompMonitorModel>(0);
            DateTime monitorDate = chillerCompMonitorData.MonitorDate;
            foreach (ChillerCompMonitorRecord record in chillerCompMonitorData.Records)
            {
                Database.ChillerCompMonitorModel Rec = new Database.ChillerCompMonitorModel();
                Rec.RequestID    = chillerCompMonitorData.RequestId;
                Rec.UnitAdr      = record.Address;

                int attributeCode = 0;
                // An empty or unparsable attribute is stored as 0. For example "B0" parses as hex
                // to 176.
                if (!string.IsNullOrEmpty(record.Attribute))
                {
                    int.TryParse(record.Attribute, System.Globalization.NumberStyles.AllowHexSpecifier, null, out attributeCode);
                }
                Rec.UnitAtr      = attributeCode;

                Rec.MonitorDate  = monitorDate;
                Rec.Comment      = chillerCompMonitorData.Comment;
                dbRecList.Add(Rec);
            }

            // The summary rows are created as one batch before the detail rows. An empty record
            // list passes an empty list.
            this._mtNetPack.DBManager.ChillerCompMonitor.Create(dbRecList);

            this.DrivingTotalDataToDataBase(chillerCompMonitorData);
        }


        /// <summary>
        /// Writes the detail rows for every record. Compressor 1 and compressor 2 each get a row
        /// for every record, and a pump row is added only when both pump strings are non-null. The
        /// part is stored as the integer value of eStartupCountParts.
        /// </summary>
        public void DrivingTotalDataToDataBase(ChillerCompMonitorModel chillerCompMonitorData)
        {
            List<DrivingTotalDataModel> dbRecList = new List<DrivingTotalDataModel>();
            DateTime monitorDate = chillerCompMonitorData.MonitorDate;

            foreach (ChillerCompMonitorRecord chillerCompMon in chillerCompMonitorData.Records)
            {
                // The lambda is rebuilt on each pass so that it captures the current record's
                // address together with the shared request ID and date.
                Action<eStartupCountParts, string, string> SetTotalCountAndTime
                    = (part, totalTimeStr, startupStr) =>
                    {
                        int tmp1, tmp2;
                        int? totalCount = null;
                        int? totalTime  = null;

                        // Strings that do not parse are stored as null rather than 0. For example
                        // "000123" is stored as 123, while null or non-numeric text becomes null.
                        if (int.TryParse(totalTimeStr, out tmp1)) { totalTime = tmp1; }
                        if (int.TryParse(startupStr  , out tmp2)) { totalCount = tmp2; }

                        var dbRec = new DrivingTotalDataModel
                        {
                            RequestID       = chillerCompMonitorData.RequestId,
                            UnitAdr         = chillerCompMon.Address,
                            Part            = (int)part,
                            OperatingTime   = totalTime,
                            StartupCount    = totalCount,
                            MonitorDate     = monitorDate
                        };
                        dbRecList.Add(dbRec);
                    };

                SetTotalCountAndTime(eStartupCountParts.Comp1, chillerCompMon.Comp1TotalTime, chillerCompMon.Comp1TotalCount);
                SetTotalCountAndTime(eStartupCountParts.Comp2, chillerCompMon.Comp2TotalTime, chillerCompMon.Comp2TotalCount);

                // ポンプの値が読めていれば設定
                if (chillerCompMon.Pump1TotalTime != null && chillerCompMon.Pump1TotalCount != null)
                {
                    SetTotalCountAndTime(eStartupCountParts.Pump1, chillerCompMon.Pump1TotalTime, chillerCompMon.Pump1TotalCount);
                }
            }

            // All detail rows go in one Create call after the loop, including when the list is
            // empty.
            this._mtNetPack.DBManager.DrivingTotalData.Create(dbRecList);
        }

        /// <summary>
        /// Returning true marks this monitor as cancellable; SendMonitor honours the request
        /// through _isUserCancel between addresses.
        /// </summary>
        public override bool isWaitCancelEnable()
        {
            return true;
        }


        /// <summary>
        /// 稼働時間、起動回数設定送信
        /// </summary>
        /// <param name="sendModel">送信モデル</param>
        public void SendSetting(ref ChillerCompMonitorModel sendModel)
        {
            // Only the items whose IsCompChecked flag is true become commands; the others are left
            // untouched on the unit.
            CommandSet sendCommands = CreateSettingCommands(sendModel);
            // The same command set comes back with replies attached, and each entry keeps its
            // original request command and send address.
            CommandSet resCommands = _mtNetPack.MonManager.MultiPolling(sendCommands);
            // Results are written into RxStatus of the model the caller passed in; the ref
            // variable itself is not reassigned.
            ReceiveSettingResponses(resCommands, ref sendModel);
        }


        #endregion

        #region gethered cmd send res

        /// <summary>
        /// 検索アドレスを取得する
        /// </summary>
        private void GetSearchUnitAddresses(out List<int> searchUnitAdrs)
        {
            List<int> unitAdrs = new List<int>(0);
            // On a G50 connection the indoor-unit addresses are listed first, followed by the
            // outdoor-unit addresses. Each address in this list is polled later, so a shorter list
            // means fewer polls.
            if (this._mtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                G50UnitInfoList list = new G50UnitInfoList(this._mtNetPack);
                unitAdrs = list.GetAddressList(UnitAddressType.UnitIC);
                List<int> unitAdrs2 = list.GetAddressList(UnitAddressType.UnitOcOs);
                unitAdrs.AddRange(unitAdrs2);
            }
            else
            {
                // Without a G50 there is no unit list, so the addresses 1 through 100 inclusive
                // are probed, which means 100 attribute polls.
                for (int i = 1; i <= 100; i++)
                {
                    unitAdrs.Add(i);
                }
            }
            searchUnitAdrs = unitAdrs;
        }


        /// <summary>
        ///  ユニットアトリビュートが対象機種かどうか判定する
        /// </summary>
        private bool GetTargetUnitAttribute(int unitAdr, out UnitAtrInfo unitAtrInfo)
        {
            // On every false return, unitAtrInfo is left as a freshly constructed default
            // instance.
            bool bResult = false;

            unitAtrInfo = new UnitAtrInfo();
            SessionInfo command = MnetCommandsGenerator.UnitAtrMonReq(unitAdr);

            // One polling round trip is made per address. A null or empty reply, or one that does
            // not start with the attribute-monitor reply prefix, means the unit is skipped.
            string responseCommand = this._mtNetPack.MonManager.Polling(command.RequestCommand, command.SendAddress);

            // 取得結果エラーが有る場合
            if (string.IsNullOrEmpty(responseCommand))
            {
                return bResult;
            }
            // モニタコマンドでなかった場合(通信エラーの場合「.LC」が帰ってくる)
            if (!responseCommand.StartsWith(MnetRecieveCommands.UnitAtrMon))
            {
                return bResult;
            }
            //レスポンスコマンドが正常値の時にコマンド解析
            if (responseCommand.Length >= 6)
            {
                // Characters 4 and 5 hold the attribute code in hex. For example "B2" is accepted,
                // and the reply is fully parsed only after this check passes.
                if (IsTargetAttributeCode(responseCommand.Substring(4, 2)))
                {
                    MnetCommandsAnalyzer.UnitAtrMonRes(responseCommand, out unitAtrInfo);
                    bResult = true;
                }
            }

            return bResult;
        }

        #endregion

        #region interface func

        /// <summary>
        /// 圧縮機稼働データ(2点分)モニタ
        /// </summary>
        /// <param name="address">設定アドレス対象</param>
        /// <param name="cmpTime">値を受ける変数</param>
        /// <returns>true:成功　false:失敗</returns>
        public override bool CompressorOperatingDataMonitor(int address, out CompTotalTime cmpTime)
        {
            // The attribute information comes from the cached table in _mtNetPack, indexed by
            // address, rather than from a new poll.
            cmpTime = new CompTotalTime();

            var unitAtr = _mtNetPack.UnitAttributeInfo[address];
            string CompOpeDataNo1Time, CompOpeDataNo2Time;
            // When the read fails, no value is parsed and false is returned with an empty result.
            if (!this.ReadCompOperatingTime(address, unitAtr.GetUnitAtrInfo(), out CompOpeDataNo1Time, out CompOpeDataNo2Time))
            {
                return false;
            }

            int tmp;
            // On success the strings are either six-digit values such as "000042", which parse to
            // 42, or ChillerCompMonitorModel.cz. A compressor whose text does not parse is left
            // unset, and the return value is whatever HasComp reports for the filled fields.
            if (int.TryParse(CompOpeDataNo1Time.Trim(), out tmp))
            {
                cmpTime.Comp1 = tmp;
            }

            if (int.TryParse(CompOpeDataNo2Time.Trim(), out tmp))
            {
                cmpTime.Comp2 = tmp;
            }

            return cmpTime.HasComp();
        }


        /// <summary>
        /// 圧縮機起動回数を読む
        /// </summary>
        /// <param name="address">設定アドレス対象</param>
        /// <param name="cmpCount"> 値を受ける変数</param>
        /// <returns>true:成功　false:失敗</returns>
        public override bool CompressorStartupNumberMonitor(int address, out CompTotalCount cmpCount)
        {
            cmpCount = new CompTotalCount();

            // As with the time monitor, the attribute comes from the cached table rather than from
            // polling.
            var unitAtr = _mtNetPack.UnitAttributeInfo[address];
            string CompOpeDataNo1Count, CompOpeDataNo2Count;
            if (!this.ReadCompStartupCount(address, unitAtr.GetUnitAtrInfo(), out CompOpeDataNo1Count, out CompOpeDataNo2Count))
            {
                return false;
            }

            int tmp;
            if (int.TryParse(CompOpeDataNo1Count.Trim(), out tmp))
            {
                cmpCount.Comp1 = tmp;
            }

            if (int.TryParse(CompOpeDataNo2Count.Trim(), out tmp))
            {
                cmpCount.Comp2 = tmp;
            }

            return cmpCount.HasComp();
        }


        /// <summary>
        /// 圧縮機稼働時間設定
        /// </summary>
        /// <param name="address">設定アドレス対象</param>
        /// <param name="cmpTime">設定すべき圧縮機稼働時間</param>
        /// <returns>true:成功　false:失敗</returns>
        public override bool CompressorOperatingDataSetting(int address, CompTotalTime cmpTime)
        {
            // When neither compressor has a value, nothing is sent and false is returned.
            if (!cmpTime.HasComp()) { return false; }

            var unitAtr = _mtNetPack.UnitAttributeInfo[address];

            // 送信する情報を設定
            ChillerCompMonitorModel sendModel = new ChillerCompMonitorModel(1);
            // A one-record model is built so that the shared setting path, SendSetting, can be
            // reused for a single address.
            sendModel.Records[0].Address = address;
            sendModel.Records[0].Attribute = unitAtr.AttributeCode.ToString("X2");

            // Only compressors that have a value are marked checked, and CreateSettingCommands
            // skips unchecked items.
            if (cmpTime.Comp1.HasValue)
            {
                sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime] = true;
                sendModel.Records[0].Comp1TotalTime = cmpTime.Comp1.ToString();
            }

            // Overall success requires each compressor to be either unchecked or to have an
            // RxStatus equal to Success. Compressor 1 is tested by comparing the enum's integer
            // value to 0, and compressor 2 by comparing with RcvStatus.Success directly.
            if (cmpTime.Comp2.HasValue)
            {
                sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalTime] = true;
                // ToSettingValue later clamps this text to the range 0 through 999999 before it is
                // sent.
                sendModel.Records[0].Comp2TotalTime = cmpTime.Comp2.ToString();
            }

            // 送信
            this.SendSetting(ref sendModel);

            // 書き込めていなければ失敗
            return   (!sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime]
                     || (int)sendModel.Records[0].RxStatus[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime] == 0)
                && (!sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalTime]
                     || sendModel.Records[0].RxStatus[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalTime] == ChillerCompMonitorRecord.RcvStatus.Success);
        }


        /// <summary>
        /// 圧縮機稼働回数設定
        /// </summary>
        /// <param name="address">設定アドレス対象</param>
        /// <param name="cmpCount">設定すべき圧縮機稼働回数</param>
        /// <returns>true:成功　false:失敗</returns>
        public override bool CompressorStartupNumberSetting(int address, CompTotalCount cmpCount)
        {
            // When neither compressor has a value, nothing is sent and false is returned.
            if (!cmpCount.HasComp()) { return false; }

            var unitAtr = _mtNetPack.UnitAttributeInfo[address];

            // 送信する情報を設定
            ChillerCompMonitorModel sendModel = new ChillerCompMonitorModel(1);
            // A one-record model is built so that the shared setting path can be reused for a
            // single address.
            sendModel.Records[0].Address = address;
            sendModel.Records[0].Attribute = unitAtr.AttributeCode.ToString("X2");

            // The index is the count-type CheckType, so time items stay unchecked and generate no
            // command.
            if (cmpCount.Comp1.HasValue)
            {
                sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount] = true;
                sendModel.Records[0].Comp1TotalCount = cmpCount.Comp1.ToString();
            }

            // The same success rule applies as for the time setting: an item must be either
            // unchecked or have an RxStatus of Success.
            if (cmpCount.Comp2.HasValue)
            {
                sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalCount] = true;
                sendModel.Records[0].Comp2TotalCount = cmpCount.Comp2.ToString();
            }

            // 送信
            this.SendSetting(ref sendModel);

            // 書き込めていなければ失敗
            return    (!sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount]
                         || (int)sendModel.Records[0].RxStatus[(int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount] == 0) // OK==0
                   && (!sendModel.Records[0].IsCompChecked[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalCount]
                         || sendModel.Records[0].RxStatus[(int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalCount] == ChillerCompMonitorRecord.RcvStatus.Success);
        }

        #endregion

        #region private methods

        /// <summary>
        /// 起動回数取得
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="unitAtrInfo">ユニット属性</param>
        /// <param name="no1Count">圧縮機1の起動回数</param>
        /// <param name="no2Count">圧縮機2の起動回数</param>
        /// <returns>true:成功　false:失敗</returns>
        private bool ReadCompStartupCount(int address, UnitAtrInfo unitAtrInfo, out string no1Count, out string no2Count)
        {
            // ChillerCompMonitorModel.cz is the value left in place for anything not read.
            no1Count = ChillerCompMonitorModel.cz;
            no2Count = ChillerCompMonitorModel.cz;

            var sender = new CommandSender.CommandSender(_mtNetPack);
            CompTotalCount compOpeData;
            // Both compressors are requested in one call. Any result other than OK leaves both
            // outputs at ChillerCompMonitorModel.cz.
            var ret = sender.MonitorStartupCount(address, unitAtrInfo, out compOpeData, eStartupCountParts.Comp1, eStartupCountParts.Comp2);
            if (ret != MnetCommandAnalyzerResult.OK)
            {
                return false;
            }
            if (compOpeData.Comp1.HasValue)
            {
                // D6 sets a minimum width: 42 becomes "000042", while 1234567 keeps all seven
                // digits.
                no1Count = compOpeData.Comp1.Value.ToString("D6");
            }
            if (compOpeData.Comp2.HasValue)
            {
                no2Count = compOpeData.Comp2.Value.ToString("D6");
            }

            return true;
        }

        /// <summary>
        /// 稼働時間取得
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="unitAtrInfo">ユニット属性</param>
        /// <param name="no1Time">圧縮機1の稼働時間</param>
        /// <param name="no2Time">圧縮機2の稼働時間</param>
        /// <returns>true:成功　false:失敗</returns>
        private bool ReadCompOperatingTime(int address, UnitAtrInfo unitAtrInfo, out string no1Time, out string no2Time)
        {
            no1Time = ChillerCompMonitorModel.cz;
            no2Time = ChillerCompMonitorModel.cz;

            var sender = new CommandSender.CommandSender(_mtNetPack);
            CompTotalTime compTime;
            // Both compressors are requested as total time with total operation type, in a single
            // call.
            var ret = sender.MonitorOperationTime(address, unitAtrInfo, out compTime, 
                                                    timType1: eTimeType.Total,
                                                    part1: eStartupCountParts.Comp1,
                                                    opeType1: eTimeOpetype.Total,
                                                    timType2: eTimeType.Total,
                                                    part2: eStartupCountParts.Comp2,
                                                    opeType2: eTimeOpetype.Total);
            if (ret != MnetCommandAnalyzerResult.OK)
            {
                return false;
            }
            if (compTime.Comp1.HasValue)
            {
                // Formatted the same way as the counts, for example 5 becomes "000005".
                no1Time = compTime.Comp1.Value.ToString("D6");
            }
            if (compTime.Comp2.HasValue)
            {
                no2Time = compTime.Comp2.Value.ToString("D6");
            }

            return true;
        }


        /// <summary>
        /// ポンプ起動回数取得
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="unitAtrInfo">ユニット属性</param>
        /// <param name="pumpCount">ポンプの起動回数</param>
        /// <returns>true:成功　false:失敗</returns>
        private bool ReadPumpStartupCount(int address, UnitAtrInfo unitAtrInfo, out string pumpCount)
        {
            string tmp;
            // Passing null as the second part requests only the pump. Its value arrives in the
            // first slot of the result, and the second output is discarded.
            return this.ReadStartupCount(address, unitAtrInfo, eStartupCountParts.Pump1, null, out pumpCount, out tmp);
        }
        /// <summary>
        /// This is the general form of ReadCompStartupCount, taking any one or two parts. It shares
        /// the same behaviour of leaving outputs at ChillerCompMonitorModel.cz and returning false
        /// when the result is not OK.
        /// </summary>
        private bool ReadStartupCount(int address, UnitAtrInfo unitAtrInfo, eStartupCountParts part1, eStartupCountParts? part2, out string count1, out string count2)
        {
            count1 = ChillerCompMonitorModel.cz;
            count2 = ChillerCompMonitorModel.cz;

            var sender = new CommandSender.CommandSender(_mtNetPack);
            CompTotalCount compOpeData;
            var ret = sender.MonitorStartupCount(address, unitAtrInfo, out compOpeData, part1, part2);
            bool success = (ret == MnetCommandAnalyzerResult.OK);
            if (success)
            {
                if (compOpeData.Comp1.HasValue)
                {
                    count1 = compOpeData.Comp1.Value.ToString("D6");
                }
                if (compOpeData.Comp2.HasValue)
                {
                    count2 = compOpeData.Comp2.Value.ToString("D6");
                }
            }

            return success;
        }

        private bool ReadPumpOperatingTime(int address, UnitAtrInfo unitAtrInfo, out string pumpTime)
        {
            string tmp;
            // Only the pump is requested; its time is taken from the first slot of the result.
            return this.ReadOperatingTime(address, unitAtrInfo, eStartupCountParts.Pump1, null, out pumpTime, out tmp);
        }
        /// <summary>
        /// Like ReadCompOperatingTime, but the parts are chosen by the caller; both use total time
        /// and total operation type.
        /// </summary>
        private bool ReadOperatingTime(int address, UnitAtrInfo unitAtrInfo, eStartupCountParts part1, eStartupCountParts? part2, out string time1, out string time2)
        {
            time1 = ChillerCompMonitorModel.cz;
            time2 = ChillerCompMonitorModel.cz;

            var sender = new CommandSender.CommandSender(_mtNetPack);
            CompTotalTime compTime;
            var ret = sender.MonitorOperationTime(address, unitAtrInfo, out compTime
                                                    , timType1: eTimeType.Total
                                                    , part1: part1
                                                    , opeType1: eTimeOpetype.Total
                                                    , timType2: eTimeType.Total
                                                    , part2: part2
                                                    , opeType2: eTimeOpetype.Total);
            var success = (ret == MnetCommandAnalyzerResult.OK);
            if (success)
            {
                if (compTime.Comp1.HasValue)
                {
                    time1 = compTime.Comp1.Value.ToString("D6");
                }
                if (compTime.Comp2.HasValue)
                {
                    time2 = compTime.Comp2.Value.ToString("D6");
                }
            }

            return success;
        }


        private CommandSet CreateSettingCommands(ChillerCompMonitorModel sendModel)
        {
            // The request ID is left empty; replies are matched later by command text and address,
            // not by ID.
            CommandSet sendCommands = new CommandSet();
            sendCommands.RequestID = "";
            // The indices 0 through 5 stand for the six CheckType items. Commands for one record
            // are added in index order, and records are processed in list order, each command
            // being addressed to that record's address.
            foreach (ChillerCompMonitorRecord baseRec in sendModel.Records)
            {
                // 1台についてのコマンド作成
                for (int i = 0; i < 6; ++i)
                {
                    // 設定チェックボックスが false の項目は何もしない
                    if (!baseRec.IsCompChecked[i]) continue;

                    // 設定コマンド作成
                    string sendCmd = CreateSettingCommand(i, baseRec);

                    // 送信コマンド追加
                    sendCommands.Add(new SessionInfo(baseRec.Address, sendCmd, false));
                }
            }

            return sendCommands;
        }


        /// <summary>
        /// 稼働時間、起動回数設定受信
        /// </summary>
        /// <param name="resCommands">コマンドセット</param>
        /// <param name="sendModel">画面データモデル</param>
        private void ReceiveSettingResponses(CommandSet resCommands, ref ChillerCompMonitorModel sendModel)
        {
            // 同じアドレスのやつをモデルから取得
            for (int i = 0; i < resCommands.Count; ++i)
            {
                // Replies whose sent command cannot be classified are skipped, leaving RxStatus
                // for that item unchanged.
                ChillerCompMonitorRecord.CheckType type;
                string sendCmd = resCommands.Commands[i].RequestCommand;
                if (GetSettingCheckType(sendCmd, out type))
                {
                    // 送信アドレスからレコードの場所特定
                    int adrIndex = GetRecordIndex(resCommands.Commands[i].SendAddress, sendModel);
                    // The record is found by the address the command was sent to. When several
                    // records share an address, the first one receives the status.
                    if (adrIndex >= 0)
                    {
                        // A command with no reply is marked Error. When there are several replies,
                        // only the first is examined.
                        ChillerCompMonitorRecord.RcvStatus status = ChillerCompMonitorRecord.RcvStatus.Error;
                        if (resCommands.Commands[i].ResponseCommands.Count > 0)
                        {
                            //レスポンスのコマンドは1個目を使用
                            string responseCmd = resCommands.Commands[i].ResponseCommands[0];
                            status = GetResponseStatus(responseCmd);
                        }

                        sendModel.Records[adrIndex].RxStatus[(int)type] = status;
                    }
                }
            }
        }


        /// <summary>
        /// 稼働時間、起動回数設定コマンド作成
        /// </summary>
        /// <param name="cmdType">コマンドタイプ</param>
        /// <param name="record">モデル</param>
        private string CreateSettingCommand(int cmdType, ChillerCompMonitorRecord record)
        {
            // Returns an empty string for an index that matches no case.
            string sendCmd = "";

            switch (cmdType)
            {
                // 圧縮機1:稼働時間
                case (int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime:
                    // For example, a time of 42 gives COMP_NO1_CODE, six spaces, '7', twelve
                    // spaces, "000042" and then "s".
                    var p_1_time = ToSettingValue(record.Comp1TotalTime);
                    sendCmd = COMP_NO1_CODE + BLANK_STR + '7' + BLANK_STR + BLANK_STR + p_1_time + "s";
                    break;

                // 圧縮機1:回数
                case (int)ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount:
                    // Count commands have no trailing padding and no suffix. For example, 42 gives
                    // COMP_NO1_CODE, six spaces, '8' and then "000042".
                    var p_1_cnt = ToSettingValue(record.Comp1TotalCount);
                    sendCmd = COMP_NO1_CODE + BLANK_STR + '8' + p_1_cnt;
                    break;

                // 圧縮機2:稼働時間
                case (int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalTime:
                    var p_2_time = ToSettingValue(record.Comp2TotalTime);
                    sendCmd = COMP_NO2_CODE + BLANK_STR + '7' + BLANK_STR + BLANK_STR + p_2_time + "s";
                    break;

                // 圧縮機2:回数
                case (int)ChillerCompMonitorRecord.CheckType.TypeComp2TotalCount:
                    var p_2_cnt = ToSettingValue(record.Comp2TotalCount);
                    sendCmd = COMP_NO2_CODE + BLANK_STR + '8' + p_2_cnt;
                    break;

                // ポンプ1稼働時間
                case (int)ChillerCompMonitorRecord.CheckType.TypePump1TotalTime:
                    // Only the generated request text is kept; the destination comes from the
                    // record's address in CreateSettingCommands, so the 0 address here is not used
                    // for sending. int.Parse always succeeds here because ToSettingValue returns a
                    // six-digit number.
                    return MnetCommandsGenerator.OperationTimeSetReq(
                        0,
                        eTimeType.Total,
                        eStartupCountParts.Pump1,
                        eUnitCodes.Hour, 
                        int.Parse(ToSettingValue(record.Pump1TotalTime))).RequestCommand;

                // ポンプ1回数
                case (int)ChillerCompMonitorRecord.CheckType.TypePump1TotalCount:
                    // Built the same way as the pump time command, using the clamped six-digit
                    // count.
                    return MnetCommandsGenerator.StartupCountSetReq(0,
                        eStartupCountParts.Pump1, 
                        int.Parse(ToSettingValue(record.Pump1TotalCount))).RequestCommand;
            }

            return sendCmd;
        }


        /// <summary>
        /// 設定応答コマンドから受信結果を取得
        /// </summary>
        /// <param name="responseCmd">応答コマンド</param>
        /// <returns>受信結果</returns>
        private ChillerCompMonitorRecord.RcvStatus GetResponseStatus(string responseCmd)
        {
            // A null reply, or one shorter than six characters, is treated as an error without
            // reading any characters.
            string resultCode = RES_ERROR;
            if (responseCmd != null && responseCmd.Length >= 6)
            {
                resultCode = responseCmd.Substring(4, 2);
            }

            switch (resultCode)
            {
                case RES_SUCCESS:
                    return ChillerCompMonitorRecord.RcvStatus.Success;
                case RES_FAILED:
                    return ChillerCompMonitorRecord.RcvStatus.Failed;
                case RES_ERROR:
                    return ChillerCompMonitorRecord.RcvStatus.Error;
                // Any code that matches none of the constants is reported as Failed, not Error.
                default:
                    return ChillerCompMonitorRecord.RcvStatus.Failed;
            }
        }


        /// <summary>
        /// 属性コードが対象機種かどうか判定する
        /// </summary>
        /// <param name="attributeCode">属性コード(16進文字列)</param>
        /// <returns>true:対象　false:対象外</returns>
        private static bool IsTargetAttributeCode(string attributeCode)
        {
            // If the text does not parse, code stays 0 and the result is false. Only the hex
            // values 0xB0 and 0xB2 are accepted.
            bool bResult = false;
            int code;
            int.TryParse(attributeCode, System.Globalization.NumberStyles.AllowHexSpecifier, null, out code);
            if (code == 0xB0 || code == 0xB2)
            {
                bResult = true;
            }
            return bResult;
        }

        public static bool IsTargetUnit(int attributeCode)
        {
            // The integer is formatted as hex and parsed back again. For example 176 becomes "B0",
            // which is accepted, while 0 becomes "00", which is rejected.
            return IsTargetAttributeCode(attributeCode.ToString("X2"));
        }

        public override bool IsTargetUnit(UnitAttribute unitAttr)
        {
            // The shown code calls this only on the cached attribute value, so no polling is done.
            return IsTargetUnit(unitAttr.AttributeCode);
        }


        /// <summary>
        /// 設定コマンドから設定項目を取得
        /// </summary>
        /// <param name="requestCommand">設定コマンド</param>
        /// <param name="checkType">設定項目</param>
        /// <returns>true:取得できた　false:取得できない</returns>
        private bool GetSettingCheckType(string requestCommand, out ChillerCompMonitorRecord.CheckType checkType)
        {
            // On a false return checkType holds a placeholder value, so callers must check the
            // boolean result.
            bool bResult = false;
            checkType = ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime;

            // The command that was sent is parsed again rather than the reply, so classification
            // depends only on the request text.
            MnetCommand command = new MnetCommand(requestCommand);
            switch (command.HD + command.CM)
            {
                // 稼働時間設定
                case SET_TIME_COMMAND:
                    // In time-setting commands the property code is operand 2, while in
                    // count-setting commands it is operand 1.
                    bResult = this.GetTimeCheckType(command.OP[2], out checkType);
                    break;

                // 起動回数設定
                case SET_COUNT_COMMAND:
                    bResult = GetCountCheckType(command.OP[1], out checkType);
                    break;
            }

            return bResult;
        }

        private bool GetTimeCheckType(string propertyCode, out ChillerCompMonitorRecord.CheckType checkType)
        {
            // Compressor property codes are tested first; the pump code is the fallback.
            checkType = ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime;
            switch (propertyCode)
            {
                case COMP_NO1_PROPERTY:
                    checkType = ChillerCompMonitorRecord.CheckType.TypeComp1TotalTime;
                    return true;
                case COMP_NO2_PROPERTY:
                    checkType = ChillerCompMonitorRecord.CheckType.TypeComp2TotalTime;
                    return true;
            }

            // 70 formatted as two hex digits is "46". Applying ToUpper to the input makes the
            // comparison ignore case, so "46" written in any letter case matches the pump time
            // item.
            if (propertyCode.ToUpper() == 70.ToString("X2"))
            {
                checkType = ChillerCompMonitorRecord.CheckType.TypePump1TotalTime;
                return true;
            }

            return false;
        }

        private bool GetCountCheckType(string propertyCode, out ChillerCompMonitorRecord.CheckType checkType)
        {
            // The same order as the time lookup: compressor codes are tested first, then the pump
            // code "46".
            checkType = ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount;
            switch (propertyCode)
            {
                case COMP_NO1_PROPERTY:
                    checkType = ChillerCompMonitorRecord.CheckType.TypeComp1TotalCount;
                    return true;
                case COMP_NO2_PROPERTY:
                    checkType = ChillerCompMonitorRecord.CheckType.TypeComp2TotalCount;
                    return true;
            }

            // A match here classifies the reply as the pump count item.
            if (propertyCode.ToUpper() == 70.ToString("X2"))
            {
                checkType = ChillerCompMonitorRecord.CheckType.TypePump1TotalCount;
                return true;
            }

            return false;
        }


        /// <summary>
        /// 同一アドレスのモデル内での配列位置の取得
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="monitorData">モデルのデータ</param>
        /// <returns>位置(見つからない場合は-1)</returns>
        private int GetRecordIndex(int address, ChillerCompMonitorModel monitorData)
        {
            // A linear search that returns the first match, or -1 when no record has the address.
            int ans = -1;

            for (int i = 0; i < monitorData.Records.Count; ++i)
            {
                if (monitorData.Records[i].Address == address)
                {
                    ans = i;
                    break;
                }
            }

            return ans;
        }

        #endregion




        private void CreateCsvText(List<Database.ChillerCompMonitorModel> dbRecList, List<Database.DrivingTotalDataModel> drivCmpDBRecList, out System.Text.StringBuilder sb)
        {
            // カンマ区切りで行作成、出力
            sb = new StringBuilder();
            // The header has eight columns: address, attribute, and then a time column and a count
            // column for each of compressor 1, compressor 2 and pump 1.
            sb.AppendLine(Resources.CompMonitor_OutputText_Address + ","
                            + Resources.CompMonitor_OutputText_Attribute + ","

                            + Resources.ChillerCompMonitor_OutputText_Compressor_1_CumOpTime + ","
                            + Resources.ChillerCompMonitor_OutputText_Compressor_1_CumStartup + ","

                            + Resources.ChillerCompMonitor_OutputText_Compressor_2_CumOpTime + ","
                            + Resources.ChillerCompMonitor_OutputText_Compressor_2_CumStartup + ","

                            + Resources.ChillerCompMonitor_OutputText_Pump_1_CumOpTime + ","
                            + Resources.ChillerCompMonitor_OutputText_Pump_1_CumStartup);

            // Like GetFromDatabase, the source is chosen once for the whole request: any detail
            // row switches every unit to the detail rows.
            bool isDBDrivingTotalDataOk = drivCmpDBRecList.Any();

            foreach (Database.ChillerCompMonitorModel dbRec in dbRecList)
            {
                // アドレス
                string line = "";
                // The address is zero-padded to three digits, for example 5 becomes "005".
                line = dbRec.UnitAdr.ToString("000");

                // アトリビュート
                line += ("," + GetAttributeName(dbRec.UnitAtr));

                // 稼働時間2点+起動回数2点

                if (isDBDrivingTotalDataOk)
                {
                    // A temporary record is filled from the detail rows for this address so that
                    // its strings can be written out.
                    ChillerCompMonitorRecord tmpRec = new ChillerCompMonitorRecord();
                    tmpRec.LoadFromDrivingTotalDataRecord(dbRec.UnitAdr, drivCmpDBRecList);
                    // ToCsvValue strips the zero padding, so "000042" is written as 42.
                    line += ("," + ToCsvValue((tmpRec.Comp1TotalTime)));
                    line += ("," + ToCsvValue((tmpRec.Comp1TotalCount)));
                    line += ("," + ToCsvValue((tmpRec.Comp2TotalTime)));
                    line += ("," + ToCsvValue((tmpRec.Comp2TotalCount)));
                    line += ("," + ToCsvValue((tmpRec.Pump1TotalTime)));
                    line += ("," + ToCsvValue((tmpRec.Pump1TotalCount)));

                }
                else
                {
                    // The summary-table path has no pump data, so the last two columns get
                    // ToCsvValue of an empty string.
                    line += ("," + ToCsvValue((dbRec.No1CompOperatingTime)));
                    line += ("," + ToCsvValue((dbRec.No1CompStartupCount)));
                    line += ("," + ToCsvValue((dbRec.No2CompOperatingTime)));
                    line += ("," + ToCsvValue((dbRec.No2CompStartupCount)));
                    line += ("," + ToCsvValue((string.Empty)));
                    line += ("," + ToCsvValue((string.Empty)));
                }

                sb.AppendLine(line);
            }
        }


        private string GetAttributeName(int attributeCode)
        {
            // Uses the enum member name when the code is defined in AttributeCodes, and the
            // decimal text otherwise. For example 178 (0xB2) appears as "178" if no member has
            // that value.
            var val = Enum.GetName(typeof(AttributeCodes), attributeCode);
            if (val == null) { val = attributeCode.ToString(); }
            return val;
        }

        /// <summary>
        /// Also used for time values despite its parameter name. Text that parses is written
        /// without padding, for example "000123" becomes 123, and anything else becomes
        /// ChillerCompMonitorModel.cz.
        /// </summary>
        private string ToCsvValue(string totalCount)
        {
            int intCnt;
            string cnt = ChillerCompMonitorModel.cz;
            if (int.TryParse(totalCount, out intCnt))
            {
                cnt = intCnt.ToString();
            }
            return cnt;
        }
        /// <summary>
        /// Converts setting text into six digits clamped to the range 0 through 999999. For example
        /// "42" becomes "000042", "1234567" becomes "999999" and "-5" becomes "000000". Text that
        /// does not parse, including numbers too large for int, leaves count at 0 and gives
        /// "000000".
        /// </summary>
        private string ToSettingValue(string totalCount)
        {
            int count;
            int.TryParse(totalCount, out count);
            if (count > 999999) { count = 999999; }
            if (count < 0) { count = 0; }
            //起動回数稼働時間は数値データの必要なフォーマットで・・・
            string cnt = String.Format("{0:D6}", count);
            return cnt;
        }

    }

}
