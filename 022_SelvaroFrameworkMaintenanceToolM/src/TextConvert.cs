/*
 * Converts stored monitoring records for one request into CSV or TSV text, and reads such CSV text
 * back into records. The constructor loads the request's monitor information once, and the header
 * and time-range methods read that snapshot. The private Run first builds each unit's command
 * lists and display tables through MakeDataFile. It then writes a configuration header and title
 * rows, and walks the stored transmit and receive rows one day at a time. It groups rows by
 * monitor record number, decodes each response into the display tables and writes one line per
 * record that a caller-supplied judge delegate keeps. RunImds returns the same values in memory,
 * AppendAdditionalTsv rewrites the trailing sections of a TSV report, and CreateTextConvertData
 * parses a CSV into ConversionRecord objects that the public Run overload writes out.
 */
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Holds the request ID, edition code and monitor info for one monitoring request. Every
    /// conversion entry point reads these, so one instance serves one request. Progress is reported
    /// as a percentage through ProgressChanged.
    /// </summary>
    public class TextConvert
    {
        /// <summary>出力しきい値の余裕率</summary>
        private const double OUTPUT_THRESH_MARGIN = 0.9;

        private const double OUTPUT_READ_DB_CYCLE = 1440d;

        /// <summary>進捗率</summary>
        /// <param name="value">値</param>
        public delegate void Progress(int value);
        /// <summary>進捗イベント</summary>
        public event Progress ProgressChanged;

        /// <summary>TSVファイルのセクション</summary>
        public enum TsvSection : int
        {
            /// <summary>
            /// Each value is the position of a block in a TSV report, where blocks are separated by
            /// blank lines. FindTSVSectionIndex counts blocks from 1 and compares that count with
            /// this number, so the order here must match the order in which the report is written.
            /// </summary>
            FileInfo = 1,
            UnitInfo = 2,
            Connection = 3,
            OperationInfo = 4,
            Operation = 5,
            TotalTime = 6,
            OperationNum = 7,
        }

        /// <summary>出力形式</summary>
        public enum TxRxDataOutFormat : int
        {
            /// <summary>
            /// Csv rows use commas as delimiters and Tsv rows use tabs. The format also chooses
            /// which header builder and which leading row columns are written.
            /// </summary>
            Csv = 0,
            Tsv = 1,
        }

        /// <summary>開発モード強制</summary>
        public bool IsForceDevelop { get; set; }

        /// <summary>MaintenanceToolNetライブラリ</summary>
        protected MainteToolNetLibrary MtNetPack { get; set; }

        /// <summary>テキスト変換のみモード</summary>
        private bool IsBrinobexDev
        {
            get;
            set;
        }

        /// <summary>詳細モニタ安定化待ち時間</summary>
        public int StabilizationWaitTime { get; set; } = 0;

        /// <summary>リクエストID</summary>
        private string RequestID { get; set; }

        /// <summary>モニター情報モデル</summary>
        private MonitorInfoModel MonInfo { get; set; }

        /// <summary>版判別コード</summary>
        private int Edition { get; set; }

        /// <summary>TSVファイルのエンコーディング</summary>
        private Encoding TsvEncode { get { return Encoding.GetEncoding(Settings.mrb()); } }

        /// <summary>Date形式</summary>
        public static string DateFormat { get { return Resources.TextConvert_016; } }

        /// <summary>Time形式</summary>
        public static string TimeFormat { get { return Settings.dhb(); } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MaintenanceToolNetライブラリ</param>
        /// <param name="edition">版判別コード</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="isBrinobexDev">テキスト変換のみモード</param>
        public TextConvert(MainteToolNetLibrary mtNetPack, int edition, string requestID, bool isBrinobexDev)
        {
            // MtNetPack must already have its DBManager set up, because the monitor info is read
            // from it before the constructor returns.
            this.MtNetPack = mtNetPack;
            this.Edition = edition;
            this.RequestID = requestID;
            // MonInfo is read only here, so GetStartTime, GetEndTime, CheckStartTime and the
            // header builders all see the values as they were when this object was created.
            this.MonInfo = this.MtNetPack.DBManager.MonitorInfo.Get(this.RequestID);
            this.IsBrinobexDev = isBrinobexDev;
        }

        /// <summary>
        /// 取得済みユニットの情報を取得する
        /// </summary>
        /// <param name="mode">モード</param>
        /// <returns>ユニット情報モデル</returns>
        public TextConverUnitModel[] GetUnitModels(int mode)
        {
            // Builds the list of units that can be offered for text conversion from the units
            // stored for this request.
            List<TextConverUnitModel> list = new List<TextConverUnitModel>();

            // Each stored unit is registered in UnitInfoManager and loaded from its database row.
            // This has to happen before any of the lookups below that index UnitAttributeInfo by
            // address.
            foreach (UnitInfoModel um in MtNetPack.DBManager.UnitInfo.Get(RequestID))
            {
                MtNetPack.UnitInfoManager.CreateUnit((int)um.UnitAdrs, (int)um.UnitAttrCode, (int)um.UnitKisyuCode, (int)um.LocationCode);
                MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs].FromDB(um);
                // A new OperationMonitorLibrary is created for each unit. It is only used for the
                // trend-display check in the else branch.
                OperationMonitorLibrary opeMonLib = new OperationMonitorLibrary(this.MtNetPack, this.Edition, RequestID);
                OperationMonitorLibrary.FileName fileNameList = MtNetPack.MonDataFile.GetMonFileName(MtNetPack.UnitAttributeInfo[(int)um.UnitAdrs]);

                // A unit is listed when its master DDP file exists either in the directory for the
                // requested mode or in the default directory. Without that file, only
                // trend-display units qualify, and they also need lump-monitor support or a
                // file-name suffix that can be found. A unit that meets none of these conditions
                // is left out.
                if (MtNetPack.MonDataFile.IsExistDDPFile(fileNameList.master, (MonitorTableLoader.TableDirectory)mode) ||
                    MtNetPack.MonDataFile.IsExistDDPFile(fileNameList.master, MonitorTableLoader.TableDirectory.Default))
                {
                    TextConverUnitModel u = new TextConverUnitModel();
                    u.Address = um.UnitAdrs;
                    u.AttributeName = MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs].AttributeName;
                    list.Add(u);
                }
                else if (opeMonLib.JudgeTrendDispEnabled(MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs]))
                {
                    if (MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs].CanUseLumpMonitor)
                    {
                        TextConverUnitModel u = new TextConverUnitModel();
                        u.Address = um.UnitAdrs;
                        u.AttributeName = MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs].AttributeName;
                        list.Add(u);
                    }
                    else
                    {
                        string suffix;
                        // Only whether the suffix was found matters here; the suffix value itself
                        // is not used.
                        if (MtNetPack.MonDataFile.TryFindFileNameSuffix(MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs], out suffix))
                        {
                            TextConverUnitModel u = new TextConverUnitModel();
                            u.Address = um.UnitAdrs;
                            u.AttributeName = MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)um.UnitAdrs].AttributeName;
                            list.Add(u);
                        }
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// モニタ開始時間を取得する
        /// </summary>
        /// <returns>開始時間</returns>
        public DateTime GetStartTime()
        {
            // Returns the monitor start time from the snapshot taken when this object was
            // constructed.
            return this.MonInfo.StartDateTime;
        }

        /// <summary>
        /// モニタ終了時間を取得する
        /// </summary>
        /// <returns>終了時間</returns>
        public DateTime GetEndTime()
        {
            // The end time is the Updated field of the monitor info, not a separate end value.
            return this.MonInfo.Updated;
        }

        /// <summary>
        /// モニタ開始時間が取得済みデータの範囲内であることをチェックする
        /// </summary>
        /// <param name="startTime">モニタ開始時間</param>
        /// <returns>true:範囲内 false:範囲外</returns>
        public bool CheckStartTime(DateTime startTime)
        {
            // Adding 999 ms lets a start time given to whole seconds match a StartDateTime that
            // has a fractional second. For example, StartDateTime 10:00:00.500 and startTime
            // 10:00:00.000 gives 10:00:00.999 >= .500, so it is accepted. The upper bound is
            // inclusive.
            if (startTime.AddMilliseconds(999d) >= this.MonInfo.StartDateTime && 
                startTime <= this.MonInfo.CurTxDateTimeOrUpdateTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// テンプレートが存在するか
        /// </summary>
        /// <param name="adr">ユニットアドレス</param>
        /// <param name="mode">モード</param>
        /// <param name="outfileName">出力するファイル名</param>
        /// <returns></returns>
        public bool CheckTable(int adr, int mode, out string outfileName)
        {
            // Trend-display units need no template, so they return true with an empty file name.
            // Other units return the master name plus a settings suffix, and report whether the
            // DDP file exists in the directory for the given mode only; unlike GetUnitModels,
            // there is no fallback to the default directory.
            bool val = false;

            OperationMonitorLibrary opeMonLib = new OperationMonitorLibrary(this.MtNetPack, this.Edition, RequestID);
            if (opeMonLib.JudgeTrendDispEnabled(MtNetPack.UnitInfoManager.UnitAttributeInfo[adr]))
            {
                outfileName = "";
                val = true;
            }
            else
            {
                OperationMonitorLibrary.FileName fileNameList = MtNetPack.MonDataFile.GetMonFileName(MtNetPack.UnitAttributeInfo[adr]);
                outfileName = fileNameList.master + (string)Settings.tc();
                val = MtNetPack.MonDataFile.IsExistDDPFile(fileNameList.master, (MonitorTableLoader.TableDirectory)mode);
            }
            return val;
        }

        /// <summary>
        /// ファイルに出力する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モードリスト</param>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">終了時間</param>
        /// <param name="recordINterval">問い合わせ間隔</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="convertedDataCount">出力したデータ数</param>
        public void Run(int[] adrs, int[] mode, DateTime startTime, DateTime endTime, int recordInterval, string fileName, out int convertedDataCount)
        {
            // The CSV entry point. The judge keeps the 1st record and then every recordInterval-th
            // record after it.
            convertedDataCount = 0;
            convertedDataCount = Run(adrs, mode, startTime, endTime, TxRxDataOutFormat.Csv, fileName, (consumedRecordCount, recordNo) =>
            {
                // consumedRecordCount is the 1-based count of distinct record numbers seen so far.
                // With an interval of 3, counts 1, 4 and 7 pass. An interval of 0 throws
                // DivideByZeroException on the first row.
                if ((consumedRecordCount - 1) % recordInterval == 0)
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// ファイルに出力する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モードリスト</param>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">終了時間</param>
        /// <param name="recordINterval">問い合わせ間隔</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="convertedDataCount">出力したデータ数</param>
        public void RunTsv(int[] adrs, int[] mode, DateTime startTime, DateTime endTime, int recordInterval, string fileName, out int convertedDataCount)
        {
            // Uses the same interval selection as the CSV Run above, but writes the TSV report
            // layout.
            convertedDataCount = 0;
            convertedDataCount = Run(adrs, mode, startTime, endTime, TxRxDataOutFormat.Tsv, fileName, (consumedRecordCount, recordNo) =>
            {
                if ((consumedRecordCount - 1) % recordInterval == 0)
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// One timestamped row read from a CSV. Its values are grouped per unit address, and each
        /// group holds item name and value pairs in column order. ParseTempVersion produces these
        /// and the public Run overload writes them.
        /// </summary>
        public class ConversionRecord
        {
            public DateTime Time { get; set; }
            public List<UnitData> Units { get; private set; }

            public ConversionRecord(DateTime time)
            {
                Time = time;
                Units = new List<UnitData>();
            }

            public class UnitData
            {
                public int Address { get; private set; }
                public List<ItemAndValue> Items { get; private set; }

                public UnitData(int addr)
                {
                    Address = addr;
                    Items = new List<ItemAndValue>();
                }
            }

            public class ItemAndValue
            {
                public string ItemName { get; set; }
                public string Value { get; set; }
                public ItemAndValue(string name, string value)
                {
                    ItemName = name;
                    Value = value;
                }
            }
        }

        /// <summary>
        /// ファイルに出力する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モードリスト</param>
        /// <param name="reportTime">開始終了時間</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="convertedDataCount">出力したデータ数</param>
        public void RunTsv(int[] adrs, int[] mode, List<DateTime> reportTime, string fileName, out int convertedDataCount)
        {
            // Writes only the records that contain the given report times, over the span that
            // covers all of them.
            convertedDataCount = 0;

            List<int> recordNoList = new List<int>();
            List<DateTime> dates = new List<DateTime>();

            // Both variables are overwritten by each Get call. Only the values collected into
            // dates are used afterwards.
            DateTime start = default(DateTime), end = default(DateTime);
            foreach (DateTime d in reportTime)
            {
                // For each time, Get returns the record number containing it and that record's
                // start and end times. For example, records 12 (10:00–10:01) and 40 (14:00–14:01)
                // give a range of 10:00 to 14:01, and only records 12 and 40 are written. An empty
                // reportTime makes dates.First() throw InvalidOperationException.
                recordNoList.Add(MtNetPack.DBManager.TxRxData.Get(this.RequestID, d, out start, out end));
                dates.Add(start);
                dates.Add(end);
            }
            dates.Sort();

            convertedDataCount = Run(adrs, mode, dates.First(), dates.Last(), TxRxDataOutFormat.Tsv, fileName, (consumedRecordCount, recordNo) =>
            {
                if (recordNoList.Contains(recordNo))
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// TSVファイルに診断結果を追記する
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="info">追記情報</param>
        public void AppendAdditionalTsv(string path, TsvAdditionalInfo info)
        {
            #region 追記箇所以下の削除
            // index is the 1-based line number of the first non-blank line of the TotalTime block,
            // or -1 when that block is absent or the file is missing.
            int index = FindTSVSectionIndex(path, TsvSection.TotalTime);
            if (index != -1)
            {
                // The file is read and rewritten with TsvEncode, the same encoding used for the
                // append below.
                string[] lines = File.ReadAllLines(path, TsvEncode);
                lines = lines.Take(index - 2).ToArray();    // 空行も削除する
                File.WriteAllLines(path, lines, TsvEncode);
            }
            #endregion

            #region 追記
            // Each section starts with a blank line so that FindTSVSectionIndex counts it as a new
            // block the next time this method runs. Null totals are written as empty cells.
            StringBuilder sb = new StringBuilder();

            // ケース運転時間
            sb.AppendLine("");  // 空行
            sb.AppendLine(Resources.TextConvert_Report_006_Header);
            foreach (TsvAdditionalInfo.Unit d in info.KeitoUnits)
            {
                sb.AppendLine(string.Format(Settings.aoo(),
                    d.Address,
                    !d.TotalTime.Comp1.HasValue ? "" : d.TotalTime.Comp1.ToString(),
                    !d.TotalTime.Comp2.HasValue ? "" : d.TotalTime.Comp2.ToString(),
                    !d.TotalTime.Comp3.HasValue ? "" : d.TotalTime.Comp3.ToString()));
            }

            // ケース起動回数
            sb.AppendLine("");  // 空行
            sb.AppendLine(Resources.TextConvert_Report_007_Header);
            foreach (TsvAdditionalInfo.Unit d in info.KeitoUnits)
            {
                sb.AppendLine(string.Format(Settings.aoq(),
                    d.Address,
                    !d.TotalCount.Comp1.HasValue ? "" : d.TotalCount.Comp1.ToString()));
            }

            // The rebuilt TotalTime and OperationNum sections are appended after the truncated
            // content.
            File.AppendAllText(path, sb.ToString(), TsvEncode);
            #endregion
        }


        /// <summary>
        /// ddpテーブルを取得する
        /// </summary>
        /// <param name="adrs"></param>
        /// <param name="mode">モード</param>
        /// <returns></returns>
        protected SortedList<int, string>[] GetDdpTable(int[] adrs, int[] mode = null)
        {
            // With no mode array, every unit uses mode 0, cast to the table directory enum.
            if (mode == null)
            {
                mode = new int[adrs.Length];
            }

            // 送信管理用変数
            string[][] rxCommand;
            // Only the DDP tables are returned. The command lists and display tables built by
            // MakeDataFile are discarded.
            string[][] rxCommandAll;
            MonitorDispTbl[][] dspTbl;
            SortedList<int, string>[] dspTblList;
            MakeDataFile(adrs, mode, out rxCommand, out rxCommandAll, out dspTbl, out dspTblList);

            return dspTblList;
        }

        /// <summary>
        /// headerを出力する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="dspTblAll">表示テーブル一覧</param>
        /// <param name="ddpTables">ddpテーブル一覧</param>
        /// <param name="format">出力形式</param>
        /// <param name="stw">出力ストリーム</param>
        protected void OutputHeader(int[] adrs, MonitorDispTbl[][] dspTblAll, SortedList<int, string>[] ddpTables,
            TxRxDataOutFormat format,  StreamWriter stw)
        {
            // A null array means no unit has a template, so every title comes from the TextEnabled
            // entries of the display tables.
            if (ddpTables == null)
            {
                ddpTables = new SortedList<int, string>[adrs.Length];
            }

            // 表のヘッダ部分出力
            List<TextConvertDataTitleModel> titleList;
            // The title list has to be built before the config block, because the TSV config
            // counts items per unit from titleList. The config block is still written first and
            // the title rows follow it.
            string txtDataTitle = format == TxRxDataOutFormat.Tsv ? GetTextDataTsv(adrs, dspTblAll, ddpTables, out titleList) : GetTextData(adrs, dspTblAll, ddpTables, out titleList);
            stw.Write(format == TxRxDataOutFormat.Tsv ? GetConfigData(adrs, titleList) : GetConfigData(adrs));
            stw.Write(txtDataTitle);
        }

        /// <summary>
        /// DDPの項目を上書きして、1レコードの値を取得する
        /// </summary>
        /// <param name="time">電文時間</param>
        /// <param name="cycleNo">サイクルNO</param>
        /// <param name="dspTbl">表示テーブル</param>
        /// <param name="ddpTables">ddpテーブル</param>
        /// <param name="format">出力形式</param>
        /// <param name="stw">出力ストリーム</param>
        public void OutputRecord(DateTime time, int cycleNo, MonitorDispTbl[][] dspTbl, SortedList<int, string>[] ddpTables,
            TxRxDataOutFormat format, StreamWriter stw)
        {
            // Passing null addresses means the extra placeholder column for attribute code 128 is
            // never added by this public overload.
            OutputRecord(null, time, cycleNo, dspTbl, ddpTables, format, stw);
        }

        /// <summary>
        /// Writes one data row whose columns line up with the titles built by GetTitleList from the
        /// same tables.
        /// </summary>
        private void OutputRecord(int[] adrs, DateTime time, int cycleNo, MonitorDispTbl[][] dspTbl, SortedList<int, string>[] ddpTables,
            TxRxDataOutFormat format, StreamWriter stw)
        {
            // 値を書き込む
            string delimiter = format == TxRxDataOutFormat.Tsv ? "\t" : ",";
            StringBuilder valueStb = new StringBuilder();
            // Every row begins with date, time and cycle number, which are the three fixed leading
            // columns of the CSV title row.
            valueStb.Append(time.ToString(Resources.TextConvert_016)).Append(delimiter);
            valueStb.Append(time.ToString(Settings.dhb())).Append(delimiter);
            valueStb.Append(cycleNo).Append(delimiter);
            for (int i = 0; i < dspTbl.Count(); i++)
            {
                MonitorDispTbl[] tmpResult = dspTbl[i];
                // For units with a template, only entries whose 1-based position is a DDP key are
                // written. Other units write their TextEnabled entries. Both rules match
                // GetTitleList, so values stay under their titles.
                if (ddpTables[i] != null)
                {
                    // DDP上書き
                    for (int j = 0; j < tmpResult.Count(); j++)
                    {
                        // DDP keys are 1-based positions in the display table, so index j is
                        // looked up as j + 1.
                        if (! ddpTables[i].ContainsKey(j + 1))
                        {
                            continue;
                        }
                        valueStb.Append(tmpResult[j].ItemValue).Append(delimiter);
                    }
                }
                else
                {
                    // 表示テーブルのValueを書く
                    foreach (MonitorDispTbl mdt in tmpResult.Where(b => { return b.TextEnabled; }))
                    {
                        valueStb.Append(mdt.ItemValue).Append(delimiter);
                    }
                }
                // In text-only mode, units with attribute code 128 get a settings placeholder.
                // This fills the extra estimate column that GetTitleList adds for them.
                if (adrs != null && IsBrinobexDev && MtNetPack.UnitAttributeInfo[adrs[i]].AttributeCode == 128)
                {
                    valueStb.Append((string)Settings.mlv()).Append(delimiter);
                }
            }

            // Each value, including the last, is followed by the delimiter, so rows end with a
            // trailing delimiter.
            stw.WriteLine(valueStb.ToString());
        }

        /// <summary>
        /// 1レコード分のテキスト変換を行う
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="time">電文時間</param>
        /// <param name="cycleNo">サイクルNO</param>
        /// <param name="dspTbl">表示テーブル</param>
        /// <param name="format">出力形式</param>
        /// <param name="stw">出力ストリーム</param>
        public void TextConvetOneRecord(int[] adrs, DateTime time, int cycleNo, MonitorDispTbl[][] dspTbl,
            TxRxDataOutFormat format, StreamWriter stw)
        {
            // ddpテーブルを取得
            SortedList<int, string>[] ddpTables = GetDdpTable(adrs);

            // ヘッダを出力
            OutputHeader(adrs, dspTbl, ddpTables, format, stw);

            // レコード書き込み
            OutputRecord(adrs, time, cycleNo, dspTbl, ddpTables, format, stw);
        }

        /// <summary>
        /// 指定のセクションごとのインデックスを求める
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="section">ファイルセクション</param>
        /// <returns>-1(見つからない場合)かそれ以上</returns>
        private int FindTSVSectionIndex(string path, TsvSection section)
        {
            // A missing file gives -1, the same result as an absent section.
            if (!File.Exists(path))
            {
                return -1;
            }

            using (FileStream fs = File.OpenRead(path))
            using (StreamReader sr = new StreamReader(fs, TsvEncode))
            {
                // Blocks are counted from 1. A run of blank or whitespace-only lines raises the
                // count once, however long the run is. For lines "A", "", "", "B", FileInfo gives
                // 1 and UnitInfo gives 4. Leading blank lines also raise the count, which would
                // make FileInfo return -1.
                bool emptyBefore = false;
                int emptyFromOnefileStart = 1;
                int lineNum = 0;
                while (!sr.EndOfStream)
                {
                    lineNum++;
                    // EndOfStream is checked first, so ReadLine does not return null here.
                    if (string.IsNullOrEmpty(sr.ReadLine().Trim()))
                    {
                        if (!emptyBefore)
                        {
                            // 空行が今回はじめて出現した場合
                            emptyFromOnefileStart++;

                            emptyBefore = true;
                        }
                        continue;
                    }
                    emptyBefore = false;

                    // 空行を挟めば 1:ファイル情報 ~ 7:稼働回数 への書き込み
                    if (emptyFromOnefileStart == (int)section)
                    {
                        // Returns the 1-based line number of the first non-blank line in the
                        // requested block.
                        return lineNum;
                    }
                    else if (emptyFromOnefileStart > (int)section)
                    {
                        // Reaching a later block first means the requested one does not exist.
                        return -1; // 見なかったことにする
                    }
                }
            }
            return -1; // 特に何もなし
        }

        /// <summary>
        /// 高負荷サンプルモードで動作する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モード</param>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">終了時間</param>
        /// <param name="outTitle">出力するタイトル</param>
        /// <param name="outData">出力するデータ</param>
        public void RunImds(int[] adrs, int[] mode, DateTime startTime, DateTime endTime, out TextConvertDataTitleModel[] outTitle, out TextConvertDataModel[] outData)
        {
            // Builds the same title columns and record values as the file output, but returns them
            // as arrays and reads the whole time range in one query.
            List<TextConvertDataTitleModel> titleList = new List<TextConvertDataTitleModel>();
            List<TextConvertDataModel> dataList = new List<TextConvertDataModel>();

            #region データファイルの準備
            string[][] rxCommand = new string[adrs.Length][];      // チップアドレス又は各ユニットの問合せコマンド
            string[][] rxCommandAll = new string[adrs.Length][];   // 各ユニットの応答電文
            MonitorDispTbl[][] dspTbl = new MonitorDispTbl[adrs.Length][];     // 各ユニットの表示テーブル
            SortedList<int, string>[] dspTblList = new SortedList<int, string>[adrs.Length];

            OperationMonitorLibrary opeMonLib = new OperationMonitorLibrary(this.MtNetPack, this.Edition, this.RequestID);
            MonitorCommandGenerator cGen = new MonitorCommandGenerator(this.MtNetPack, opeMonLib);

            // The command generator here is built without IsForceDevelop, unlike the one in
            // MakeDataFile.
            for (int i = 0; i < adrs.Length; i++)
            {
                // ユニットデータファイルの読込み
                cGen.yt(adrs[i], adrs, this.RequestID, MtNetPack.UnitInfoManager.UnitAttributeInfo[adrs[i]].CanUseLumpMonitor, false, out rxCommand[i], out rxCommandAll[i], out dspTbl[i]);

                // Trend-display units get no DDP table, so their titles come from the TextEnabled
                // entries further down.
                if (!opeMonLib.JudgeTrendDispEnabled(MtNetPack.UnitInfoManager.UnitAttributeInfo[adrs[i]]))
                {
                    OperationMonitorLibrary.FileName fileNameList = MtNetPack.MonDataFile.GetMonFileName(MtNetPack.UnitAttributeInfo[adrs[i]]);

                    dspTblList[i] = MtNetPack.MonDataFile.LoadDDPTable(fileNameList.master, (MonitorTableLoader.TableDirectory)mode[i]);
                }
                else
                {
                    dspTblList[i] = null;
                }
            }
            #endregion

            // 5%
            ProgressChanged(5);

            // Follows the same rules as GetTitleList, but never adds the attribute-code-128
            // estimate column.
            for (int i = 0; i < adrs.Length; i++)
            {
                for (int j = 0; j < dspTbl[i].Length; j++)
                {
                    if (dspTblList[i] != null)
                    {
                        if (dspTblList[i].ContainsKey(j + 1))
                        {
                            TextConvertDataTitleModel t = new TextConvertDataTitleModel();
                            t.Adress = adrs[i];
                            t.AttributeName = MtNetPack.UnitAttributeInfo[adrs[i]].AttributeName;
                            t.ItemName = dspTblList[i][j + 1];
                            t.DispTblPos = j;

                            titleList.Add(t);
                        }
                    }
                    else
                    {
                        if (dspTbl[i][j].TextEnabled)
                        {
                            TextConvertDataTitleModel t = new TextConvertDataTitleModel();
                            t.Adress = adrs[i];
                            t.AttributeName = MtNetPack.UnitAttributeInfo[adrs[i]].AttributeName;
                            t.ItemName = dspTbl[i][j].ItemName;
                            t.DispTblPos = j;

                            titleList.Add(t);
                        }
                    }
                }
            }

            // 10%
            this.ProgressChanged(10);

            #region 電文取得

            // All rows for the range are fetched at once, with no daily windows as Run uses.
            List<TxRxDataModel> rxtxList = this.MtNetPack.DBManager.TxRxData.Get(RequestID, startTime, endTime, adrs);
            SortedList<int, List<TxRxDataModel>> cycleTable = new SortedList<int, List<TxRxDataModel>>();

            // 選んだ時間の中で適宜選別する
            for (int i = 0; i < rxtxList.Count; i++)
            {
                // Rows are grouped by MoniRecordNo. The SortedList keeps record numbers ascending,
                // so output follows record order.
                int recordNo = rxtxList[i].MoniRecordNo;
                if (!cycleTable.ContainsKey(recordNo))
                {
                    cycleTable.Add(recordNo, new List<TxRxDataModel>());
                }
                cycleTable[recordNo].Add(rxtxList[i]);
            }

            // 20%
            ProgressChanged(20);

            int now = 0;
            foreach (int cycleNo in cycleTable.Keys)
            {
                now++;

                DateTime txTime = DateTime.MinValue;

                // A fresh response array is made for every cycle, so a command that got no
                // response in this cycle stays null and is not filled from an earlier cycle's
                // array.
                string[][] rxDataDB = new string[rxCommandAll.GetLength(0)][];
                for (int i = 0; i < rxCommandAll.GetLength(0); i++)
                {
                    rxDataDB[i] = new string[rxCommandAll[i].Length];
                }
                foreach (TxRxDataModel d in cycleTable[cycleNo])
                {
                    // A row holding the start marker or a blank response is a send event, not a
                    // unit response. Its time becomes the time of the record.
                    if (d.HDCMOP == OperationMonitorLibrary.MONITOR_START_STRING || d.HDCMOP.Trim() == "")
                    {
                        txTime = d.TxDateTime;
                        continue;
                    }

                    // Rows from units that are not in adrs are ignored.
                    int index = Array.IndexOf(adrs, (int)d.UnitAdrs);
                    if (index <= -1)
                    {
                        continue;
                    }
                    for (int i = 0; i < rxCommandAll[index].Length; i++)
                    {
                        // A response is stored under the first command whose full text is its
                        // prefix. For example, command "AB12" matches response "AB12xyz".
                        // Strings.Left returns the whole string when the string is shorter than
                        // the requested length.
                        int checkIndex = rxCommandAll[index][i].Length;

                        if (Strings.Left(rxCommandAll[index][i], checkIndex) == Strings.Left(d.HDCMOP, checkIndex))
                        {
                            rxDataDB[index][i] = d.HDCMOP;
                            break;
                        }
                    }
                }

                // 表示テーブル更新処理
                for (int i = 0; i < adrs.Length; i++)
                {
                    // Decodes the collected responses into each unit's display table, which is
                    // passed by reference.
                    MonitorCommandAnalyzer.CreateMonDataDsp(rxDataDB[i], rxCommandAll[i], this.MtNetPack.MonDataFile.MonConvTbl, ref dspTbl[i], this.MtNetPack.ValueDispType);
                }

                // 値を書き込む

                TextConvertDataModel d1 = new TextConvertDataModel();
                d1.Record = cycleNo;
                d1.txTime = txTime;

                List<string> tmpResult = new List<string>();
                foreach (TextConvertDataTitleModel t in titleList)
                {
                    // Titles can come from several units, so each title's unit is found by its
                    // address before its display-table position is read.
                    int index = Array.IndexOf(adrs, t.Adress);

                    tmpResult.Add(dspTbl[index][t.DispTblPos].ItemValue);
                }

                d1.Values = tmpResult.ToArray();

                // Progress then runs from 20 to 90 in proportion to the cycles done. For example,
                // 50 of 100 cycles gives 20 + 35 = 55.
                dataList.Add(d1);

                // 進捗
                this.ProgressChanged(20 + (int)((double)now / (double)cycleTable.Count * 70d));
            }
            #endregion

            outTitle = titleList.ToArray();
            outData = dataList.ToArray();
        }

        #region 出力データを暗号化する
        /// <summary>
        /// 暗号化して出力する
        /// </summary>
        /// <param name="file">出力するファイルのパス</param>
        /// <param name="zipPath">暗号化したzipファイルの出力先</param>
        /// <param name="newFileName">暗号化するファイルの名前</param>
        /// <param name="pass">暗号化するパスワード</param>
        public void EncryptFile(string file, string zipPath, string newFileName = null, string pass = "YOUR_ZIP_PASSWORD")
        {
            // The file is copied into a temporary folder under newFileName, or under its own name
            // when none is given. The whole folder is zipped with the password and then deleted.
            string tmpPath = BralefenFile.GetTempFolderPath((string)Settings.oqm());
            string tmpFileName = string.IsNullOrEmpty(newFileName) ? Path.GetFileName(file) : newFileName;

            string copyName = Path.Combine(tmpPath, tmpFileName);
            // File.Copy throws when a file with that name is already in the temporary folder.
            File.Copy(file, copyName);

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                // Entry names use the same code page as TsvEncode.
                zip.ProvisionalAlternateEncoding = Encoding.GetEncoding(Settings.mrb());
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                // With ZipErrorAction.Skip, entries that fail to be read are left out instead of
                // stopping the save.
                zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip;

                zip.Password = pass;

                // The whole temporary folder is added, so anything else in it ends up in the
                // archive too.
                zip.AddDirectory(tmpPath);

                zip.Save(zipPath);
            }

            // The folder is deleted recursively only after the zip has been saved, because the
            // archive reads from it.
            Directory.Delete(tmpPath, true);    // もういらないんで、フォルダごと消しちゃいます
        }
        #endregion

        #region privateメソッド

        #region テキスト変換系

        /// <summary>
        /// データファイルを作成する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モード</param>
        /// <param name="rxCommand">応答コマンドリスト</param>
        /// <param name="rxCommandAll">応答コマンドリストall</param>
        /// <param name="dspTbl">表示テーブル</param>
        /// <param name="dspTblList">表示テーブルリスト</param>
        private void MakeDataFile(int[] adrs, int[] mode, out string[][] rxCommand, out string[][] rxCommandAll, out MonitorDispTbl[][] dspTbl, out SortedList<int, string>[] dspTblList)
        {
            // Every output array has one slot per address, in the order of adrs. All later code
            // relies on matching indexes across these arrays.
            rxCommand = new string[adrs.Length][];      // チップアドレス又は各ユニットの問合せコマンド
            rxCommandAll = new string[adrs.Length][];   // 各ユニットの応答電文
            dspTbl = new MonitorDispTbl[adrs.Length][];     // 各ユニットの表示テーブル
            dspTblList = new SortedList<int, string>[adrs.Length];

            OperationMonitorLibrary opeMonLib = new OperationMonitorLibrary(this.MtNetPack, this.Edition, this.RequestID);
            // This is the only generator built with IsForceDevelop.
            MonitorCommandGenerator cGen = new MonitorCommandGenerator(this.MtNetPack, opeMonLib, IsForceDevelop);

            for (int i = 0; i < adrs.Length; i++)
            {
                // ユニットデータファイルの読込み
                cGen.yt(adrs[i], adrs, this.RequestID, MtNetPack.UnitInfoManager.UnitAttributeInfo[adrs[i]].CanUseLumpMonitor, false, out rxCommand[i], out rxCommandAll[i], out dspTbl[i]);

                // null marks a unit without a template. GetTitleList and OutputRecord then fall
                // back to the TextEnabled entries.
                dspTblList[i] = null;
                if (!opeMonLib.JudgeTrendDispEnabled(MtNetPack.UnitInfoManager.UnitAttributeInfo[adrs[i]]))
                {
                    OperationMonitorLibrary.FileName fileNameList = MtNetPack.MonDataFile.GetMonFileName(MtNetPack.UnitAttributeInfo[adrs[i]]);

                    dspTblList[i] = MtNetPack.MonDataFile.LoadDDPTable(fileNameList.master, (MonitorTableLoader.TableDirectory)mode[i]);
                }
            }
        }

        /// <summary>
        /// 容量を取得する
        /// </summary>
        /// <param name="unitAttr">ユニット属性</param>
        /// <returns>容量</returns>
        private int GetCapacity(UnitAttribute unitAttr)
        {
            // Units that do not implement IOperationStatus report a capacity of 0.
            int capacity = 0;

            if (unitAttr is IOperationStatus)
            {
                capacity = ((IOperationStatus)unitAttr).Capacity;
                // When capacities are shown as UL model numbers, the raw capacity is converted
                // through ValueDisplayType.
                if (this.MtNetPack.ValueDispType.CapacityDispType == ValueDisplayTypeModel.CapacityDisplayType.UL_ModelNumber)
                {
                    ValueDisplayType vDisp = new ValueDisplayType(this.MtNetPack);
                    capacity = vDisp.ConvertCapacityValueCapaToULModel(capacity);
                }
            }
            return capacity;
        }

        /// <summary>
        /// バージョンを万で割る
        /// </summary>
        /// <param name="str">変換を行う文字列</param>
        /// <returns>万で割った文字列</returns>
        private string RonOverVersion(string str)
        {
            // An empty string gives "", and text that is not numeric is returned unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            double value = 0;
            if (!double.TryParse(str, out value))
            {
                return str;
            }
            // A numeric string is divided by 10000 and then formatted with the settings format
            // string. For example, "12345" becomes 1.2345 before formatting.
            return (value / 10000d).ToString((string)Settings.lzc());
        }

        /// <summary>
        /// ヘッダ情報に関する出力処理
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <returns>ヘッダ情報に関する出力結果</returns>
        private string GetConfigData(int[] adrs)
        {
            // Builds the CSV header: one line for the monitoring session, then one line per unit.
            StringBuilder temp = new StringBuilder();

            // 入力データ
            temp.Append((string)Settings.mzs());
            // The session line has start time, last update, converter model with a settings
            // substring removed, unit count, current record number and send interval.
            temp.AppendLine(string.Format(Resources.TextConvert_001,
                MonInfo.StartDateTime, MonInfo.Updated, MonInfo.MNConverterModel.Replace((string)Settings.evc(), ""),
                adrs.Length, MonInfo.CurMoniRecordNo, MonInfo.SendInterval
                    ));

            // 開始ユニット及び接続ユニット情報
            foreach (int adrData in adrs)
            {
                // Collects one formatted entry per connected unit, with its address and attribute
                // code, into a single cell.
                string connectBuf = "";

                UnitAttribute MtNetPackUnitAttr = MtNetPack.UnitAttributeInfo[adrData];
                MtNetPackUnitAttr.ConnectInfo.UnitList.ForEach(connectInfo =>
                {
                    connectBuf += string.Format((string)Settings.mhh(), connectInfo.Address, connectInfo.AttributeCode);
                });

                string unitTitle = Resources.TextConvert_002;
                // The title format switches to its UL variant whenever capacities are shown as UL
                // model numbers, matching GetCapacity.
                if (MtNetPack.ValueDispType.CapacityDispType == ValueDisplayTypeModel.CapacityDisplayType.UL_ModelNumber)
                {
                    unitTitle = Resources.TextConvert_002_ULM;
                }
                temp.Append((string)Settings.mzs());
                // Type name and serial number get a rewrite marker when their write status is
                // Market. A group or branch number of 999, or a unit that is not indoor series,
                // gets the settings placeholder.
                temp.AppendLine(string.Format(unitTitle,
                    MtNetPackUnitAttr.Address, MtNetPackUnitAttr.AttributeName,
                    MtNetPackUnitAttr.ProductBrandUnitTypeName + 
                    (MtNetPackUnitAttr.WriteSts_TypeName == Command.UnitIdFunc_WriteSts.Market ? Resources.TextConvert_UnitId_Rewrite : ""),
                    MtNetPackUnitAttr.SoftwareVersion,
                    MtNetPackUnitAttr.SubSoftwareVersion,
                    GetCapacity(MtNetPackUnitAttr),
                    MtNetPackUnitAttr.FactoryPlaceCode,
                    MtNetPackUnitAttr.TypeCode,
                    MtNetPackUnitAttr.SubNo,
                    MtNetPackUnitAttr is IIndoorSeries ? ((IIndoorSeries)MtNetPackUnitAttr).GroupNo != 999 ? ((IIndoorSeries)MtNetPackUnitAttr).GroupNo.ToString() : Settings.mlv() : Settings.mlv(),
                    MtNetPackUnitAttr is IIndoorSeries ? ((IIndoorSeries)MtNetPackUnitAttr).BranchNo != 999 ? ((IIndoorSeries)MtNetPackUnitAttr).BranchNo.ToString() : Settings.mlv() : Settings.mlv(),
                    connectBuf,
                    MtNetPackUnitAttr.SerialNumber +
                    (MtNetPackUnitAttr.WriteSts_SerialNumber == Command.UnitIdFunc_WriteSts.Market ? Resources.TextConvert_UnitId_Rewrite : "")

                ));
            }

            return (temp.ToString());
        }

        /// <summary>
        /// ヘッダ情報に関する出力処理
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="titleList">タイトル情報リスト</param>
        /// <returns>ヘッダ情報に関する出力結果</returns>
        private string GetConfigData(int[] adrs, List<TextConvertDataTitleModel> titleList)
        {
            // maxWarnNum ends up as the largest connection count of any listed unit and sets how
            // many connection columns are written. warnUnitList collects the connected units that
            // have attribute code 18.
            int maxWarnNum = 0;
            List<Units> warnUnitList = new List<Units>();

            StringBuilder sb = new StringBuilder();
            
            // The TSV header is the FileInfo block, then UnitInfo, then the Connection block,
            // separated by blank lines as FindTSVSectionIndex expects.
            sb.AppendLine(Resources.TextConvert_Report_001_Header);
            
            sb.AppendLine(string.Format(Resources.TextConvert_Report_001_Contents,
                IsBrinobexDev ? "テキスト変換（専用データ取込）" : "テキスト変換",
                MonInfo.StartDateTime, MonInfo.Updated, adrs.Length, MonInfo.CurMoniRecordNo,
                MonInfo.SendInterval));
            sb.AppendLine("");

            //テキスト変換専用モードならここの分岐へ
            if (IsBrinobexDev)
            {
                sb.AppendLine(Resources.TextConvert_Report_002_Header_102);

                foreach (int adrData in adrs)
                {
                    // The item count per unit is taken from titleList, so titles have to be built
                    // before this method runs.
                    int totalItemCountInUnit = titleList.Count(a => { return a.Adress == adrData; });

                    UnitAttribute MtNetPackUnitAttr = MtNetPack.UnitAttributeInfo[adrData];
                    sb.AppendLine(string.Format(Resources.TextConvert_Report_002_Contents_102,
                        MtNetPackUnitAttr.Address, 
                        MtNetPackUnitAttr.AttributeName,
                        MtNetPackUnitAttr.AttributeCode,
                        MtNetPackUnitAttr.KisyuCode,
                        MtNetPackUnitAttr.TypeCode,
                        RonOverVersion(MtNetPackUnitAttr.SoftwareVersion),
                        RonOverVersion(MtNetPackUnitAttr.SubSoftwareVersion),
                        GetCapacity(MtNetPackUnitAttr),
                        MtNetPackUnitAttr is IIndoorSeries ? 
                            ((IIndoorSeries)MtNetPackUnitAttr).GroupNo == 999 ? "" : ((IIndoorSeries)MtNetPackUnitAttr).GroupNo.ToString() 
                            : "",
                        MtNetPackUnitAttr is IIndoorSeries ? 
                            ((IIndoorSeries)MtNetPackUnitAttr).BranchNo == 999 ? "" : ((IIndoorSeries)MtNetPackUnitAttr).BranchNo.ToString() 
                            : "",
                        totalItemCountInUnit,
                        MtNetPackUnitAttr.ProductBrandUnitTypeName,
                        MtNetPackUnitAttr.FactoryPlaceCode,
                        (int)MtNetPackUnitAttr.WriteSts_TypeName,
                        MtNetPackUnitAttr.SerialNumber,
                        (int)MtNetPackUnitAttr.WriteSts_SerialNumber));
                    // Code-18 units are collected from every listed unit's connections and get
                    // their own rows after the loop.
                    warnUnitList.AddRange(MtNetPackUnitAttr.ConnectInfo.UnitList.FindAll(a => { return a.AttributeCode == 18; }));
                    maxWarnNum = Math.Max(maxWarnNum, MtNetPackUnitAttr.ConnectInfo.Count);
                }

                // Grouping by address writes each code-18 unit once, even when several listed
                // units connect to it. Only the address, attribute name and code are filled; the
                // other cells are empty.
                foreach (var gpByAdr in warnUnitList.ToLookup(c => { return c.Address; }))
                {
                    sb.AppendLine(string.Format(Resources.TextConvert_Report_002_Contents_102,
                        gpByAdr.Key, MtNetPack.GetAttributeName(18), 18, "", "", "", "", "", "", "", "", "", "", "", "", ""));
                }
            }
            else
            {
                sb.AppendLine(Resources.TextConvert_Report_002_Header);

                foreach (int adrData in adrs)
                {
                    int totalItemCountInUnit = titleList.Count(a => { return a.Adress == adrData; });

                    UnitAttribute MtNetPackUnitAttr = MtNetPack.UnitAttributeInfo[adrData];
                    sb.AppendLine(string.Format(Resources.TextConvert_Report_002_Contents,
                        MtNetPackUnitAttr.Address, MtNetPackUnitAttr.AttributeName,
                        MtNetPackUnitAttr.AttributeCode, MtNetPackUnitAttr.KisyuCode, MtNetPackUnitAttr.TypeCode,
                        RonOverVersion(MtNetPackUnitAttr.SoftwareVersion), RonOverVersion(MtNetPackUnitAttr.SubSoftwareVersion),
                        GetCapacity(MtNetPackUnitAttr),
                        MtNetPackUnitAttr is IIndoorSeries ?
                            ((IIndoorSeries)MtNetPackUnitAttr).GroupNo == 999 ? "" : ((IIndoorSeries)MtNetPackUnitAttr).GroupNo.ToString()
                            : "",
                        MtNetPackUnitAttr is IIndoorSeries ?
                            ((IIndoorSeries)MtNetPackUnitAttr).BranchNo == 999 ? "" : ((IIndoorSeries)MtNetPackUnitAttr).BranchNo.ToString()
                            : "",
                        totalItemCountInUnit,
                        MtNetPackUnitAttr.ProductBrandUnitTypeName,
                        MtNetPackUnitAttr.FactoryPlaceCode));
                    warnUnitList.AddRange(MtNetPackUnitAttr.ConnectInfo.UnitList.FindAll(a => { return a.AttributeCode == 18; }));
                    maxWarnNum = Math.Max(maxWarnNum, MtNetPackUnitAttr.ConnectInfo.Count);
                }

                foreach (var gpByAdr in warnUnitList.ToLookup(c => { return c.Address; }))
                {
                    sb.AppendLine(string.Format(Resources.TextConvert_Report_002_Contents,
                        gpByAdr.Key, MtNetPack.GetAttributeName(18), 18, "", "", "", "", "", "", "", "", "", ""));
                }
            }

            sb.AppendLine("");

            // header is the last tab-separated cell of the connection header and is repeated with
            // numbers 2 to maxWarnNum. For example, "Adr\tConn" with maxWarnNum 3 gives
            // "Adr\tConn\tConn2\tConn3".
            string header = Resources.TextConvert_Report_003_Header.Split(new char[] { '\t' }).ToList().Last();
            sb.Append(Resources.TextConvert_Report_003_Header).Append('\t');
            for (int i = 2; i <= maxWarnNum; i++)
            {
                sb.Append(header).Append(i.ToString()).Append('\t');
            }
            // Removes the trailing tab left after the last header cell.
            sb.Remove(sb.Length - 1, 1).AppendLine("");
            foreach (int adr in adrs)
            {
                UnitAttribute ua = MtNetPack.UnitAttributeInfo[adr];
                // Each unit row has its own address followed by the addresses of its connected
                // units.
                sb.Append(adr.ToString()).Append('\t');
                ua.ConnectInfo.UnitList.ForEach(u => sb.Append(u.Address.ToString()).Append('\t'));
                // Removes the trailing tab, which for a unit with no connections is the tab after
                // its own address.
                sb.Remove(sb.Length - 1, 1).AppendLine("");
            }
            sb.AppendLine("");

            // テキスト変換完了
            return (sb.ToString());
        }

        /// <summary>
        /// 出力対象項目情報リストを取得する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="dspTblAll">表示テーブル</param>
        /// <param name="dspTblList">表示テーブルリスト</param>
        /// <param name="titleList">タイトル情報</param>
        private void GetTitleList(int[] adrs, MonitorDispTbl[][] dspTblAll, SortedList<int, string>[] dspTblList, out List<TextConvertDataTitleModel> titleList)
        {
            // Titles are ordered by unit in the order of adrs, then by display-table position.
            // OutputRecord and Run read values in this same order.
            titleList = new List<TextConvertDataTitleModel>();
            for (int i = 0; i < adrs.Length; i++)
            {
                // そのユニット用の表示テーブルを作る
                for (int j = 0; j < dspTblAll[i].Length; j++)
                {
                    // ddpTblListがnullの時は通常通り、nullではない時はdtpTblListにkeyがあるかどうか
                    // テンプレ使用時はこっち
                    if (dspTblList[i] != null)
                    {
                        // For units with a template, the title text is the DDP entry, which
                        // replaces the display table's own item name.
                        if (dspTblList[i].ContainsKey(j + 1))
                        {
                            TextConvertDataTitleModel t = new TextConvertDataTitleModel();
                            t.Adress = adrs[i];
                            t.AttributeName = MtNetPack.UnitAttributeInfo[adrs[i]].AttributeName;
                            t.ItemName = dspTblList[i][j + 1];
                            t.DispTblPos = j;

                            titleList.Add(t);
                        }
                    }
                    else
                    {
                        if (dspTblAll[i][j].TextEnabled)
                        {
                            TextConvertDataTitleModel t = new TextConvertDataTitleModel();
                            t.Adress = adrs[i];
                            t.AttributeName = MtNetPack.UnitAttributeInfo[adrs[i]].AttributeName;
                            t.ItemName = dspTblAll[i][j].ItemName;
                            t.DispTblPos = j;

                            titleList.Add(t);
                        }
                    }
                }

                // 診断支援の場合は稼働評価温度を表示する
                if (IsBrinobexDev && MtNetPack.UnitAttributeInfo[adrs[i]].AttributeCode == 128)
                {
                    // The estimate title's DispTblPos is one past the last table entry, so this
                    // column has no table slot. Run recognises it by its caption and computes the
                    // value; it never indexes the table for it.
                    TextConvertDataTitleModel t = new TextConvertDataTitleModel();
                    t.Adress = adrs[i];
                    t.AttributeName = MtNetPack.UnitAttributeInfo[adrs[i]].AttributeName;
                    t.ItemName = EstimateSpurtTemperature.Caption;
                    t.DispTblPos = dspTblAll[i].Length;

                    titleList.Add(t);
                }          
            }
        }


        /// <summary>
        /// DDPによって数値テーブルの項目を上書き/生成して、項目情報リストを取得する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="dspTblAll">全項目の表示テーブル</param>
        /// <param name="dspTblList">ddpテーブル</param>
        /// <param name="titleList">タイトル情報</param>
        /// <returns>文字列</returns>
        private string GetTextData(int[] adrs, MonitorDispTbl[][] dspTblAll, SortedList<int, string>[] dspTblList, out List<TextConvertDataTitleModel> titleList)
        {
            // Builds the CSV title block.
            GetTitleList(adrs, dspTblAll, dspTblList, out titleList);

            StringBuilder tmpSB = new StringBuilder();
            // The first row has a settings prefix followed by one formatted cell per title, made
            // from attribute name and address.
            tmpSB.Append((string)Settings.mrx());
            for (int i = 0; i < titleList.Count; i++)
            {
                tmpSB.Append(string.Format((string)Settings.oql(), titleList[i].AttributeName, titleList[i].Adress));
            }
            tmpSB.AppendLine();
            // The second row starts with three fixed headings for date, time and record, followed
            // by the item names. Each cell ends with the settings separator.
            tmpSB.Append(Resources.TextConvert_003).Append(Settings.vr());
            tmpSB.Append(Resources.TextConvert_004).Append(Settings.vr());
            tmpSB.Append(Resources.TextConvert_005).Append(Settings.vr());
            for (int i = 0; i < titleList.Count; i++)
            {
                tmpSB.Append(titleList[i].ItemName).Append(Settings.vr());
            }
            tmpSB.AppendLine();

            return (tmpSB.ToString());
        }

        /// <summary>
        /// DDPによって数値テーブルの項目を上書きして、項目情報リストを取得する(TSV形式の場合)
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="dspTblAll">全項目の表示テーブル</param>
        /// <param name="dspTblList">ddpテーブル</param>
        /// <param name="titleList">タイトル情報</param>
        /// <returns>文字列</returns>
        private string GetTextDataTsv(int[] adrs, MonitorDispTbl[][] dspTblAll, SortedList<int, string>[] dspTblList, out List<TextConvertDataTitleModel> titleList)
        {
            // Writes the OperationInfo block, a numbered list of address and item name, with
            // numbering from 1. It then writes the Operation header row, which puts each item name
            // after its address formatted by settings.
            GetTitleList(adrs, dspTblAll, dspTblList, out titleList);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resources.TextConvert_Report_004_Header);

            for (int i = 0; i < titleList.Count; i++)
            {
                sb.Append(string.Format(Resources.TextConvert_Report_004_Contents, i + 1, titleList[i].Adress, titleList[i].ItemName));
                sb.AppendLine();
            }
            sb.AppendLine();

            sb.Append(Resources.TextConvert_Report_005_Header);
            foreach (TextConvertDataTitleModel t in titleList)
            {
                sb.Append(string.Format((string)Settings.rcj(), t.Adress)).Append(t.ItemName);
            }
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// SWの送信かどうか
        /// </summary>
        /// <param name="tx">送信データモデル</param>
        /// <returns>true:SWの送信か false:SWの送信ではない</returns>
        private bool IsSwSend(TxRxDataModel tx)
        {
            // A blank response or the start marker marks a send by the software rather than a unit
            // reply. Run takes such a row's time as the time of the record.
            if (tx.HDCMOP.Trim() == "")
            {
                return true;
            }

            if (tx.HDCMOP == OperationMonitorLibrary.MONITOR_START_STRING)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// テキスト変換
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="mode">モード</param>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">終了時間</param>
        /// <param name="format">ファイルフォーマット</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="judge">出力判定</param>
        /// <returns>出力数</returns>
        private int Run(int[] adrs, int[] mode, DateTime startTime, DateTime endTime, TxRxDataOutFormat format, string filePath,  Func<int, int, bool> judge)
        {
            // convertedCount adds up the records selected by judge over all days.
            int convertedCount = 0;
            // The estimator is created only when an estimate column is first needed, and is then
            // reused for the rest of the run.
            EstimateSpurtTemperature spt = null;

            #region データファイルの準備

            string[][] rxCommand;                                  // チップアドレス又は各ユニットの問合せコマンド
            string[][] rxCommandAll;                                // 各ユニットの応答電文
            MonitorDispTbl[][] dspTblAll;                              // 各ユニットの表示テーブル
            SortedList<int, string>[] dspTblList;
            MakeDataFile(adrs, mode, out rxCommand, out rxCommandAll, out dspTblAll, out dspTblList);
            #endregion

            ProgressChanged(5);

            // The output file is created or overwritten and written as UTF-8.
            using (StreamWriter stw = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding("UTF-8")))
            {
                // 表のヘッダ部分出力
                List<TextConvertDataTitleModel> titleList;
                // Titles are built before the config block for the same reason as in OutputHeader.
                string txtDataTitle = format == TxRxDataOutFormat.Tsv ? GetTextDataTsv(adrs, dspTblAll, dspTblList, out titleList) : GetTextData(adrs, dspTblAll, dspTblList, out titleList);
                stw.Write(format == TxRxDataOutFormat.Tsv ? GetConfigData(adrs, titleList) : GetConfigData(adrs));
                stw.Write(txtDataTitle);

                // 10%
                ProgressChanged(10);

                // lastRecord is the highest record number written so far. A record that turns up
                // again in a later day's window is skipped there, so it is written only once.
                int lastRecord = -1;
                StringBuilder stb = new StringBuilder();

                #region 電文取得
                // now is passed to judge as a running count of record numbers. It goes up each
                // time a row's record number differs from the previous row's, across all days.
                int now = 0;
                // Holds the previous row's record number. The count in now matches the number of
                // distinct records only when rows arrive grouped by record.
                int record = -1;

                // The number of windows is the whole days in the range plus one. For example,
                // 10:00 on day one to 09:00 on day three spans 1 day 23 hours, which gives 2
                // windows: a full day, then a window up to 09:00.
                int loopCount = (endTime - startTime).Days + 1;
                for (int day = 0; day < loopCount; day++)
                {
                    List<TextConvertDataModel> dataList2 = new List<TextConvertDataModel>();

                    // startTime is reused as the moving day cursor. On each pass the window runs
                    // from the old cursor to one day after it, or to endTime if that is earlier,
                    // so the caller's startTime is not kept.
                    DateTime tmpEndTime = startTime;
                    startTime = tmpEndTime.AddDays(1) < endTime ? tmpEndTime.AddDays(1) : endTime;
                    // Fetches this window's rows for the selected units.
                    List<TxRxDataModel> rxtxList = MtNetPack.DBManager.TxRxData.Get(RequestID, tmpEndTime, startTime, adrs);

                    // なかったら経過時間を出力し続ける
                    if (rxtxList.Count <= 0)
                    {
                        // 残りを同じ値で進捗を進める
                        ProgressChanged((int)(20d + ((double)day / (double)loopCount) * 80d));
                        // A day with no rows still moves progress forward before going on to the
                        // next day.
                        continue;
                    }

                    SortedList<int, List<TxRxDataModel>> cycleTable = new SortedList<int, List<TxRxDataModel>>();

                    foreach (TxRxDataModel rxtx in rxtxList)
                    {
                        if (record != rxtx.MoniRecordNo)
                        {
                            now++;
                        }
                        record = rxtx.MoniRecordNo;

                        // Rows whose record the judge rejects are dropped, either by interval
                        // count or by the list of allowed record numbers.
                        if (judge(now, rxtx.MoniRecordNo))
                        {
                            if (!cycleTable.ContainsKey(rxtx.MoniRecordNo))
                            {
                                cycleTable.Add(rxtx.MoniRecordNo, new List<TxRxDataModel>());
                            }
                            cycleTable[rxtx.MoniRecordNo].Add(rxtx);
                        }
                    }

                    // This adds every record selected in this window, before the lastRecord filter
                    // below is applied.
                    convertedCount += cycleTable.Count;

                    // Only records newer than the last one written are output, in ascending order
                    // because the keys come from a SortedList.
                    List<int> outputKeys = new List<int>(cycleTable.Keys).FindAll(a => { return a > lastRecord; });
                    outputKeys.ForEach(cycleNo =>
                    {
                        DateTime txTime = DateTime.MinValue;

                        // Fresh response slots are made for each record, as in RunImds.
                        string[][] rxDataDB = new string[rxCommandAll.GetLength(0)][];
                        for (int i = 0; i < rxCommandAll.GetLength(0); i++)
                        {
                            rxDataDB[i] = new string[rxCommandAll[i].Length];
                        }

                        cycleTable[cycleNo].ForEach(d =>
                        {
                            if (IsSwSend(d))
                            {
                                txTime = d.TxDateTime;
                                return;
                            }

                            int index = Array.IndexOf(adrs, (int)d.UnitAdrs);
                            if (index <= -1)
                            {
                                return;
                            }

                            // A response goes to the first command whose full text is its prefix.
                            for (int i = 0; i < rxCommandAll[index].Length; i++)
                            {
                                int checkIndex = rxCommandAll[index][i].Length;

                                if (Strings.Left(rxCommandAll[index][i], checkIndex) == Strings.Left(d.HDCMOP, checkIndex))
                                {
                                    rxDataDB[index][i] = d.HDCMOP;
                                    break;
                                }
                            }
                        });

                        for (int i = 0; i < adrs.Length; i++)
                        {
                            // Decodes this record's responses into the shared display tables,
                            // which the value loop then reads.
                            MonitorCommandAnalyzer.CreateMonDataDsp(rxDataDB[i], rxCommandAll[i], this.MtNetPack.MonDataFile.MonConvTbl, ref dspTblAll[i], this.MtNetPack.ValueDispType);
                        }

                        TextConvertDataModel d1 = new TextConvertDataModel();
                        d1.Record = cycleNo;
                        d1.txTime = txTime;

                        // テキスト変換の値を作成する
                        List<string> tmpVlaueList = new List<string>();
                        foreach (TextConvertDataTitleModel t in titleList)
                        {
                            int adrsIndex = Array.IndexOf(adrs, t.Adress);

                            // The estimate column is identified by its caption, because its
                            // DispTblPos points past the end of the table.
                            if (t.ItemName == EstimateSpurtTemperature.Caption)
                            {
                                string est = (string)Settings.mlv();
                                double val;

                                // Made once: a separate OperationMonitorLibrary is loaded with
                                // monitor info and the lump-monitor setting from the database. It
                                // gets command tables for all of its units in mode 0 through
                                // MakeDataFile, and then the estimator is built from it.
                                if (spt == null)
                                {
                                    OperationMonitorLibrary op = new OperationMonitorLibrary(MtNetPack, Edition, RequestID);

                                    // レコード番号、入力時間
                                    op.SetMonitorInfoFromDB();

                                    // 一斉計測実施可否
                                    op.SetLumpMonitor();

                                    // 電文実行
                                    string[][] tmpRx;
                                    string[][] tmpRxAll;
                                    MonitorDispTbl[][] tmpDispT;
                                    SortedList<int, string>[] tmpSort;
                                    MakeDataFile(op.UnitAddress, Enumerable.ToArray(Enumerable.Repeat(0, op.UnitAddress.Count())), out tmpRx, out tmpRxAll, out tmpDispT, out tmpSort);
                                    op.SetMonitorComamnds(tmpRx, tmpRxAll, tmpDispT);

                                    spt = new EstimateSpurtTemperature(this.MtNetPack, op, StabilizationWaitTime);
                                }

                                // A placeholder is written when the unit is not one the estimator
                                // computes for, when the calculation fails, or while the unit is
                                // still in its stabilisation wait. Otherwise the value is written
                                // with three decimals, so 12.34567 becomes "12.346".
                                if (spt.IsCalcUnit(t.Adress))
                                {
                                    if (spt.Calc(dspTblAll[adrsIndex], out val))
                                    {
                                        // 安定待機中でなければ出力可能とする
                                        if (!spt.IsStabilizationWaiting(t.Adress, txTime))
                                        {
                                            est = val.ToString("F3");
                                        }
                                    }
                                }

                                tmpVlaueList.Add(est);
                            }
                            else
                            {
                                tmpVlaueList.Add(dspTblAll[adrsIndex][t.DispTblPos].ItemValue);
                            }
                        }

                        d1.Values = tmpVlaueList.ToArray();
                        dataList2.Add(d1);
                        // Set after each record so that later windows skip this record number.
                        lastRecord = cycleNo;
                    });

                    stb = new StringBuilder();
                    // The threshold is 90% of the builder's capacity. A default-capacity .NET
                    // StringBuilder has 16 characters, which gives 14. It is worked out again
                    // after every flush, because each flush starts a new builder.
                    int outputThreshold = (int)(stb.Capacity * OUTPUT_THRESH_MARGIN);

                    foreach (TextConvertDataModel d in dataList2)
                    {
                        if (format == TxRxDataOutFormat.Tsv )
                        {
                            // TSV rows start with record number and time through a resource
                            // format. CSV rows start with date, time and record number.
                            stb.Append(string.Format(Resources.TextConvert_Report_005_Contents, d.Record, d.txTime)).Append('\t');
                        }
                        else
                        {
                            stb.Append(d.txTime.ToString(Resources.TextConvert_016)).Append(',');
                            stb.Append(d.txTime.ToString(Settings.dhb())).Append(',');
                            stb.Append(d.Record).Append(',');
                        }
                        for (int i = 0; i < d.Values.Length; i++)
                        {
                            // Every value is followed by a delimiter, so rows end with a trailing
                            // delimiter.
                            stb.Append(d.Values[i]).Append(format == TxRxDataOutFormat.Tsv ? '\t' : ',');
                        }
                        stb.AppendLine();

                        // しきい値超えたので出力をします
                        if (stb.Length >= outputThreshold)
                        {
                            stw.Write(stb.ToString());
                            stb = new StringBuilder();

                            // 新しいStringBUilderの仕様を考慮して設定し直します
                            outputThreshold = (int)(stb.Capacity * OUTPUT_THRESH_MARGIN);
                        }
                    }

                    // Whatever is left in the buffer is written at the end of each day. Progress
                    // is 20 + day / loopCount × 80, so day 1 of 4 gives 40.
                    stw.Write(stb.ToString());
                    // ここも進捗処理
                    ProgressChanged((int)(20d + ((double)day / (double)loopCount) * 80d));
                }
                #endregion

                // プログレスを100%に
                ProgressChanged(100);
            }
            return convertedCount;
        }

        /// <summary>
        /// 読み込んだ変換データをファイルに出力する
        /// </summary>
        /// <param name="adrs">ユニットアドレス</param>
        /// <param name="startTime">開始時間</param>
        /// <param name="endTime">終了時間</param>
        /// <param name="format">ファイルフォーマット</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="conversionRecords">変換データ</param>
        /// <returns>出力数</returns>
        public int Run(int[] adrs, DateTime startTime, DateTime endTime, TxRxDataOutFormat format, string filePath, IEnumerable<ConversionRecord> conversionRecords)
        {
            // Records are numbered from 0 in output order, and the final number is returned as the
            // count.
            int recordNo = 0;
            List<MonitorDispTbl[]> dspTblAll = new List<MonitorDispTbl[]>();

            // 先頭レコードから表示テーブルを作る
            if (conversionRecords.Any())
            {
                // Display tables are built only from the first record's units, and all entries are
                // TextEnabled. Later records are written by position, so they need the same unit
                // and item layout.
                foreach (ConversionRecord.UnitData unit in conversionRecords.First().Units)
                {
                    IEnumerable<MonitorDispTbl> tbl = unit.Items.Select(item => new MonitorDispTbl { ItemName = item.ItemName, ItemValue = item.Value, TextEnabled = true });
                    dspTblAll.Add(tbl.ToArray());
                }
            }
            // All DDP tables are null, so titles come from the item names of the first record.
            SortedList<int, string>[] ddpTables = new SortedList<int, string>[dspTblAll.Count()];

            ProgressChanged(5);

            using (StreamWriter stw = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding("UTF-8")))
            {
                // 表のヘッダ部分出力
                List<TextConvertDataTitleModel> titleList;
                // GetTitleList indexes these tables by the position of each address in adrs, so
                // adrs must not have more entries than the first record has units.
                string txtDataTitle = format == TxRxDataOutFormat.Tsv ? GetTextDataTsv(adrs, dspTblAll.ToArray(), ddpTables, out titleList) : GetTextData(adrs, dspTblAll.ToArray(), ddpTables, out titleList);
                stw.Write(format == TxRxDataOutFormat.Tsv ? GetConfigData(adrs, titleList) : GetConfigData(adrs));
                stw.Write(txtDataTitle);

                // 10%
                ProgressChanged(10);

                string delimiter = format == TxRxDataOutFormat.Tsv ? "\t" : ",";
                // The windows step forward one day from startTime, and each one picks the records
                // whose time lies within that day, bounds included.
                int loopCount = (endTime - startTime).Days + 1;
                for (int day = 0; day < loopCount; day++)
                {
                    DateTime tmpStartTime = startTime.AddDays(day);
                    DateTime tmpEndTime = tmpStartTime.AddDays(1);
                    IEnumerable<ConversionRecord> dayRecords = conversionRecords.Where(r => tmpStartTime <= r.Time && r.Time <= tmpEndTime);

                    List<TextConvertDataModel> dataList = new List<TextConvertDataModel>();
                    foreach (ConversionRecord r in dayRecords)
                    {
                        TextConvertDataModel d1 = new TextConvertDataModel();
                        d1.Record = recordNo++;
                        d1.txTime = r.Time;
                        // Values are flattened unit by unit in the record's stored order, which
                        // becomes the column order.
                        d1.Values = r.Units.SelectMany(u => u.Items.Select(v => v.Value)).ToArray();
                        dataList.Add(d1);
                    }

                    // A 1,048,576-character capacity gives a flush threshold of 943,718
                    // characters. Both formats use the TSV leading-column format here; only the
                    // delimiter differs.
                    StringBuilder sb = new StringBuilder(1048576); // 1MBの文字列
                    int threshold = (int)(sb.Capacity * OUTPUT_THRESH_MARGIN);
                    foreach (TextConvertDataModel d in dataList)
                    {
                        sb.Append(string.Format(Resources.TextConvert_Report_005_Contents, d.Record, d.txTime)).Append(delimiter);
                        for (int i = 0; i < d.Values.Length; i++)
                        {
                            sb.Append(d.Values[i]).Append(delimiter);
                        }
                        sb.AppendLine();

                        // しきい値超えたので出力をします
                        if (sb.Length >= threshold)
                        {
                            stw.Write(sb.ToString());
                            // The new builder has the same capacity, so the threshold does not
                            // need to be worked out again.
                            sb = new StringBuilder(1048576);
                        }
                    }

                    stw.Write(sb.ToString());
                    // 進捗処理
                    ProgressChanged((int)(20d + ((double)day / (double)loopCount) * 80d));
                }

                // プログレスを100%に
                ProgressChanged(100);
            }
            // Returns the total number of records written across all days.
            return recordNo;
        }

        /// <summary>
        /// CSVファイルストリームからテキスト変換に利用できる情報を読み込む
        /// </summary>
        /// <param name="csvFileStream">CSVファイルストリーム</param>
        /// <returns></returns>
        public static IEnumerable<ConversionRecord> CreateTextConvertData(Stream csvFileStream)
        {
            // Reads the whole CSV stream before searching it.
            CSVLoader csv = new CSVLoader();
            csv.Load(csvFileStream);

            int titleRowIndex;
            // The title row is the first row whose first cell is blank. A CSV with no such row
            // gives an empty sequence.
            if (!Search_TitleRow_Return_Index(csv, out titleRowIndex))
            {
                return new ConversionRecord[0];
            }

            // Unit addresses come from the title row and item names from the row after it. Data
            // starts on the row after the item names.
            IEnumerable<int?> units = ParseAddress(csv, titleRowIndex);
            IEnumerable<string> items = ParseItems(csv, titleRowIndex + 1);

            return ParseTempVersion(csv, titleRowIndex + 2, units, items);
        }

        /// <summary>
        /// タイトル行の位置を探す
        /// </summary>
        /// <param name="csv">CSV</param>
        /// <param name="titleRowIndex">タイトル行の位置</param>
        /// <returns>true:見つかった false:見つからない</returns>
        private static bool Search_TitleRow_Return_Index(CSVLoader csv, out int titleRowIndex)
        {
            titleRowIndex = 0;

            // A row with no cells counts as blank through the ?? fallback.
            string titleRow = csv.FileRows.FirstOrDefault(row =>
            {
                string[] items = csv.SplitByComma(row);
                return string.IsNullOrEmpty((items.FirstOrDefault() ?? "").Trim());
            });

            if (titleRow == null)
            {
                return false;
            }

            // IndexOf finds the first row equal to the matched text, and that is the row
            // FirstOrDefault returned.
            titleRowIndex = csv.FileRows.ToList().IndexOf(titleRow);
            return true;
        }

        /// <summary>
        /// 列ごとのユニットアドレスを読み込む
        /// </summary>
        /// <param name="csv">CSV</param>
        /// <param name="titleRowIndex">タイトル行の位置</param>
        /// <returns>ユニットアドレス(該当なしはnull)</returns>
        private static IEnumerable<int?> ParseAddress(CSVLoader csv, int titleRowIndex)
        {
            List<int?> units = new List<int?>();

            string title = csv.FileRows.ElementAt(titleRowIndex);
            foreach (string data in csv.SplitByComma(title))
            {
                // Each title cell is matched against the settings pattern, and capture group 1 is
                // parsed as the unit address.
                Match m = Regex.Match(data.Trim(), (string)Settings.aoy());
                // Cells that do not match give null, so their columns are not assigned to any
                // unit.
                units.Add(!m.Success ? (int?)null : int.Parse(m.Groups[1].Value));
            }

            return units;
        }

        /// <summary>
        /// 項目名を読み込む
        /// </summary>
        /// <param name="csv">CSV</param>
        /// <param name="itemRowIndex">項目行の位置</param>
        /// <returns>項目名</returns>
        private static IEnumerable<string> ParseItems(CSVLoader csv, int itemRowIndex)
        {
            // Returns every cell of the item row. Item names line up with the address list by
            // column index.
            return csv.SplitByComma(csv.FileRows.ElementAt(itemRowIndex));
        }

        /// <summary>
        /// レコードを読み込む
        /// </summary>
        /// <param name="csv">CSV</param>
        /// <param name="titleRowIndex">読込み開始行の位置</param>
        /// <param name="units">列ごとのユニットアドレス</param>
        /// <param name="items">項目名</param>
        /// <returns>変換データ</returns>
        private static IEnumerable<ConversionRecord> ParseTempVersion(CSVLoader csv, int titleRowIndex, IEnumerable<int?> units, IEnumerable<string> items)
        {
            List<ConversionRecord> temp = new List<ConversionRecord>();

            // Each address that appears in any column is listed once, and gets one UnitData per
            // record.
            List<int> unitNums = units.Where(u => { return u.HasValue; }).Select(u => { return u.Value; }).Distinct().ToList();

            for (int rowNum = titleRowIndex; rowNum < csv.FileRows.Count(); rowNum++)
            {
                string[] record = csv.SplitByComma(csv.FileRows.ElementAt(rowNum));

                // Reading stops at the first row with fewer than two cells, such as a blank line
                // after the data.
                if (record.Length < 2) break;


                DateTime d;
                // The date and time cells are joined with a space and parsed exactly with
                // DateFormat and TimeFormat in the current culture. Rows that do not parse are
                // skipped, not treated as the end.
                if (!DateTime.TryParseExact(record[0] + " " + record[1], DateFormat + " " + TimeFormat, null, System.Globalization.DateTimeStyles.None, out d))
                {
                    continue;
                }


                // A new UnitData is made for each address on every row, so every record lists all
                // units even when a unit has no items in it.
                var dic = unitNums.ToDictionary(d2 => d2, u => new ConversionRecord.UnitData(u));

                // Column 3 is the first value column, because columns 0 to 2 are date, time and
                // record number.
                for (int colNum = 3; colNum < units.Count(); colNum++)
                {
                    if (units.ElementAt(colNum).HasValue)
                    {
                        int unitNo = units.ElementAt(colNum).Value;
                        dic[unitNo].Items.Add(new ConversionRecord.ItemAndValue(items.ElementAt(colNum), record[colNum]));
                    }
                }

                ConversionRecord v = new ConversionRecord(d);
                v.Units.AddRange(dic.Values);
                temp.Add(v);
            }
            return temp;
        }

        #endregion
        #endregion
    }
}
