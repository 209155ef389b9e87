/*
 * Writes one text row per monitoring cycle to a daily file, keeping only the items named in a
 * settings CSV under the application folder. On the first Output call it loads the settings and
 * builds a filtered DDP name table per address, then reuses both, so the address list should stay
 * the same across calls. Each cycle's received tables are copied with TextEnabled flags set from
 * the settings, queued, and then written. A new file with a header starts whenever a cycle's date
 * differs from the last file's date. A failed write is swallowed, and that cycle and any after it
 * stay queued and are retried on the next Output.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// リアルタイムテキスト変換クラス
    /// </summary>
    public class RealtimeTextConvert : TextConvert
    {
        /// <summary>
        /// 設定ファイルパス
        /// </summary>
        public static string SettingFilePath
        {
            // The settings CSV name comes from resources and sits in the application folder.
            get { return Path.Combine(BralefenCommon.ApplicationPath, ResString.Setting_CsvName_RealtimeTextConvert); }
        }

        /// <summary>
        /// リアルタイムテキスト変換設定ファイルが存在するか
        /// </summary>
        public static bool IsAvailable
        {
            // Only checks that the file exists; Output loads it without checking this first.
            get { return File.Exists(SettingFilePath); }
        }

        /// <summary>
        /// 出力結果保存先パス
        /// </summary>
        private string m_outputDirPath;
        private SettingFile m_settingFile;
        /// <summary>
        /// 最終出力日時. 未出力はnull
        /// </summary>
        private DateTime? m_lastOutputDt;
        /// <summary>
        /// Path of the current day's file, set whenever NewFile creates one.
        /// </summary>
        private string m_filePath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="outputDirPath"></param>
        /// <param name="mtNetPack"></param>
        public RealtimeTextConvert(string outputDirPath, MainteToolNetLibrary mtNetPack, int edition, string requestID, bool isBrinobexDev)
            : base(mtNetPack, edition, requestID, isBrinobexDev)
        {
            // The output directory is used as given; file names are built from the cycle date.
            this.m_outputDirPath = outputDirPath;
        }

        /// <summary>
        /// サイクル単位の情報を出力リストに追加する
        /// </summary>
        /// <param name="adrs"></param>
        /// <param name="dspTbl">受信データ</param>
        /// <param name="cycleNo"></param>
        /// <param name="currentDt"></param>
        public void Output(DateTime currentDt, int cycleNo, int[] adrs, MonitorDispTbl[][] dspTbl, TxRxDataOutFormat format = TxRxDataOutFormat.Csv)
        {
            // Loaded once; edits to the settings file after the first Output are not picked up.
            if (this.m_settingFile == null)
            {
                this.m_settingFile = SettingFile.Load(SettingFilePath);
            }

            // Built from the first call's addresses and reused; later calls must pass addresses in
            // the same order for the positions to match.
            if (this.m_ddpTables == null)
            {
                this.m_ddpTables = GetDdpTblNames(adrs);
            }

            var filteredDspTbl = GetFilteredDspTbl(adrs, dspTbl, m_ddpTables);
            this.m_cycleInfos.Add(new cycleInfo(currentDt, cycleNo, filteredDspTbl));
            try
            {
                // Iterating over a snapshot allows removal inside the loop. A cycle is removed
                // only after a successful write, so a failure leaves it and the later cycles
                // queued in order.
                foreach (var cycleInfo in this.m_cycleInfos.ToArray())
                {
                    this.Write(cycleInfo, adrs, this.m_ddpTables, format);
                    this.m_cycleInfos.Remove(cycleInfo);
                }
            }
            catch { }
        }

        /// <summary>
        /// 設定ファイルに登録されたIndexNo以外を除外したDDPテーブルを作成する
        /// </summary>
        /// <param name="adrs"></param>
        /// <returns></returns>
        private SortedList<int, string>[] GetDdpTblNames(int[] adrs)
        {
            // One entry per address position, and an entry may be null; null entries stay null so
            // GetFilteredDspTbl can fall back to attribute-name matching.
            var ddpTbls = GetDdpTable(adrs, null);
            List<SortedList<int, string>> filteredDdpTbls = new List<SortedList<int, string>>();

            for (int i = 0; i < ddpTbls.GetLength(0); i++)
            {
                SortedList<int, string> filteredDdpTbl = null;
                if (ddpTbls[i] != null)
                {
                    filteredDdpTbl = new SortedList<int, string>();
                    var attr = MtNetPack.UnitAttributeInfo[adrs[i]];
                    // Settings rows for DDP units are keyed by the master monitor file name of the
                    // unit.
                    var master = MtNetPack.MonDataFile.GetMonFileName(attr).master;
                    foreach (var item in ddpTbls[i])
                    {
                        if (this.m_settingFile.Contains(master, item.Value))
                        {
                            // Keeps the original index key, so positions still line up with the
                            // received items.
                            filteredDdpTbl[item.Key] = item.Value;
                        }
                    }
                }

                filteredDdpTbls.Add(filteredDdpTbl);
            }

            return filteredDdpTbls.ToArray();
        }

        /// <summary>
        /// 設定ファイルに登録されたItemName項目を表示対象にする
        /// </summary>
        /// <param name="adrs"></param>
        /// <param name="unfilteredDspTbls"></param>
        /// <param name="ddpTbNames"></param>
        /// <returns></returns>
        private MonitorDispTbl[][] GetFilteredDspTbl(int[] adrs, MonitorDispTbl[][] unfilteredDspTbls, SortedList<int, string>[] ddpTbNames)
        {
            MonitorDispTbl[][] monitorDispTbl = MonitorDispTbl.Clone(unfilteredDspTbls);

            // Item j of unit i is checked against DDP key j+1, because DDP keys start at 1: item 0
            // is enabled only if key 1 exists and its name is listed under the unit's master.
            for (int i = 0; i < monitorDispTbl.GetLength(0); i++)
            {
                UnitAttribute attr = this.MtNetPack.UnitAttributeInfo[adrs[i]];
                var master = this.MtNetPack.MonDataFile.GetMonFileName(attr).master;
                for (int j = 0; j < monitorDispTbl[i].Length; j++)
                {
                    MonitorDispTbl tbl = monitorDispTbl[i][j];
                    if (ddpTbNames[i] != null)
                    {
                        tbl.TextEnabled =
                            ddpTbNames[i].ContainsKey(j + 1) && this.m_settingFile.Contains(master, ddpTbNames[i][j + 1]);
                    }
                    else
                    {
                        // Without a DDP table, the key is the attribute name and the trimmed item
                        // name must match exactly. A settings row "X,Temp" enables an item named "
                        // Temp " for units whose AttributeName is X.
                        tbl.TextEnabled = this.m_settingFile.Contains(attr.AttributeName, tbl.ItemName.Trim());
                    }
                }
            }
            return monitorDispTbl;
        }

        /// <summary>
        /// 監視サイクル情報を出力する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="adrs"></param>
        /// <param name="format"></param>
        /// <exception cref="Exception">出力中に発生</exception>
        private void Write(cycleInfo value, int[] adrs, SortedList<int, string>[] ddpTblNames, TxRxDataOutFormat format)
        {
            // A new file is started for the first cycle or when the date changes. A cycle at
            // 00:00:05 after one at 23:59:50 the day before opens a new file.
            if (!this.m_lastOutputDt.HasValue ||
                this.m_lastOutputDt.Value.Date != value.Datetime.Date)
            {
                // The header is written from this cycle's tables, so its columns reflect the
                // TextEnabled flags at that moment.
                this.m_filePath = NewFile(value.Datetime, adrs, value.DspTbls, ddpTblNames, format);
                this.m_lastOutputDt = value.Datetime;
            }

            this.Write(m_filePath, value.Datetime, value.CycleNo, adrs, value.DspTbls, format);
        }

        private string NewFile(DateTime dt, int[] adrs, MonitorDispTbl[][] dspTbls, SortedList<int, string>[] ddpTblNames, TxRxDataOutFormat format)
        {
            // The file name is the date in the resource format followed by the realtime suffix.
            string fileName = dt.ToString(ResString.TextConvert_Format_FileName) + ResString.TextConvert_FileName_Realtime;
            string filePath = Path.Combine(this.m_outputDirPath, fileName);

            // FileMode.Create truncates any existing file at this path before the header is
            // written.
            using (StreamWriter writeMonitor = new StreamWriter(File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.Read), Encoding.GetEncoding(ResString.TextConvert_CSVEncord)))
            {
                this.OutputHeader(adrs, dspTbls, ddpTblNames, format, writeMonitor);
            }

            return filePath;
        }

        private void Write(string filePath, DateTime dt, int cycleNo, int[] adrs, MonitorDispTbl[][] dspTbl, TxRxDataOutFormat format)
        {
            // OpenOrCreate together with the seek to the end appends rows; FileShare.Read lets
            // other programs read the file while it is being written.
            using (StreamWriter writeMonitor = new StreamWriter(File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read), Encoding.GetEncoding(ResString.TextConvert_CSVEncord)))
            {
                writeMonitor.BaseStream.Seek(0, SeekOrigin.End);
                StringBuilder tmpText = new StringBuilder();
                // Each row holds date, time, cycle number and then every enabled item value, each
                // followed by the delimiter, so the row ends with a delimiter.
                tmpText.Append(dt.ToString(Resources.TextConvert_016)).Append(ResString.TextConvert_delimiter);
                tmpText.Append(dt.ToString(ResString.TextConvert_Format_Hms)).Append(ResString.TextConvert_delimiter);
                tmpText.Append(cycleNo).Append(ResString.TextConvert_delimiter);
                foreach (var dspTable in dspTbl)
                {
                    // Values follow unit order and then item order, skipping items whose
                    // TextEnabled is false.
                    foreach (var dspTableItem in dspTable.Where(item => item.TextEnabled))
                    {
                        tmpText.Append(dspTableItem.ItemValue).Append(ResString.TextConvert_delimiter);
                    }
                }

                writeMonitor.WriteLine(tmpText.ToString());
            }
        }

        /// <summary>
        /// 出力リスト
        /// </summary>
        private List<cycleInfo> m_cycleInfos = new List<cycleInfo>();

        /// <summary>
        /// 監視サイクル情報
        /// </summary>
        private class cycleInfo
        {

            /// <summary>
            /// 監視サイクル取得日時
            /// </summary>
            public DateTime Datetime { get; set; }

            /// <summary>
            /// 監視サイクル数
            /// </summary>
            public int CycleNo { get; set; }

            /// <summary>
            /// 受信サイクルデータ
            /// </summary>
            public MonitorDispTbl[][] DspTbls { get; set; }

            /// <summary>
            /// 監視情報
            /// </summary>
            /// <param name="dt">監視サイクル取得日時</param>
            /// <param name="cycleNo">監視サイクル数</param>
            /// <param name="dspTbls">受信データ</param>
            public cycleInfo(DateTime dt, int cycleNo, MonitorDispTbl[][] dspTbls)
            {
                // Holds the cycle until Output writes it; the tables are the filtered copy, not
                // the caller's originals.
                this.Datetime = dt;
                this.CycleNo = cycleNo;
                this.DspTbls = dspTbls;
            }
        }

        /// <summary>
        /// One sorted index-to-name list per address position, null where a unit has no DDP table;
        /// built once per instance.
        /// </summary>
        private SortedList<int, string>[] m_ddpTables;

        /// <summary>
        /// Maps a key, either a master file name or an attribute name, to the set of item names
        /// allowed for output.
        /// </summary>
        public class SettingFile
        {
            /// <summary>
            /// Each non-comment row is split by commas; the first field is the key and the
            /// remaining fields are item names. "M1,A,B,A" gives M1 the set {A, B}, and a row with
            /// a single field is ignored.
            /// </summary>
            public static SettingFile Load(string filePath)
            {
                SettingFile setting = new SettingFile();
                CSVLoader loader = new CSVLoader();
                loader.Load(filePath);
                foreach (var line in loader.GetCommentTrimedRows(loader.FileRows))
                {
                    var items = loader.SplitByComma(line);
                    if (items.Count() > 1)
                    {
                        string key = items[0];

                        foreach (var itemName in items.Skip(1))
                        {
                            setting.Add(key, itemName);
                        }
                    }
                }

                return setting;
            }

            /// <summary>
            /// Keys match case-insensitively, while the inner item-name dictionaries use the
            /// default case-sensitive comparer.
            /// </summary>
            public Dictionary<string, Dictionary<string, string>> m_items = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            public void Add(string key, string itemName)
            {
                // Rows sharing a key, in any case, merge into one item set.
                if (!this.m_items.ContainsKey(key))
                {
                    this.m_items.Add(key, new Dictionary<string, string>());
                }

                // A duplicate item name is skipped instead of throwing.
                if (!this.m_items[key].ContainsKey(itemName))
                {
                    this.m_items[key].Add(itemName, itemName);
                }
            }

            public bool Contains(string key, string itemName)
            {
                // An unknown key gives false without any item lookup.
                return this.m_items.ContainsKey(key) && this.m_items[key].ContainsKey(itemName);
            }
        }
    }
}
