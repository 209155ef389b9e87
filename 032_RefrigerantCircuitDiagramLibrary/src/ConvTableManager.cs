/*
 * Loads every conversion table file from a folder next to the executing assembly into one static
 * ConvTable, then overlays flags and patterns from a separate mask file. It serves filtered views
 * of that merged table. ConvTable keys items by ConvTableItemID, so loading, merging and
 * construction all let a later item replace an earlier one with the same ID. File names carry the
 * attribute and table number that become part of every ID, and header rows in the mask file use
 * the same name pattern to say which table the rows below them address. Filtered tables share the
 * same item objects as the master table.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 変換テーブル管理
    /// </summary>
    public class ConvTableManager
    {
        /// <summary>
        /// Folder name under the assembly directory, also used by GetTablePath to locate the mask
        /// file.
        /// </summary>
        static string CONV_TABLE_FOLDER = MTTX.yt;
        /// <summary>
        /// Starts empty, so if loading fails each getter still returns a table, possibly empty or
        /// partial.
        /// </summary>
        static ConvTable m_convTbl = new ConvTable();

        /// <summary>
        /// CSVファイルのパスを返却する
        /// </summary>
        public static string GetTablePath(string filename)
        {
            // With an empty filename the result is the folder itself, which the static constructor
            // uses to list files.
            return Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), CONV_TABLE_FOLDER), filename);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        static ConvTableManager()
        {
            // Any exception, such as a missing folder or a failing file, is swallowed. This keeps
            // whatever was merged before the failure and skips the mask if it had not run yet.
            try
            {//変換テーブルを読み込む
                string path = GetTablePath("");
                foreach (string file in Directory.GetFiles(path))
                {
                    // Directory.GetFiles returns full paths, and Path.Combine returns its second
                    // argument when that is rooted, so this is the file path itself; Load returns
                    // null for names that do not match the pattern.
                    ConvTable tbl = ConvTable.Load(Path.Combine(path, file));
                    if(tbl != null)
                    {
                        // Files are merged in directory order, so a later file overrides an
                        // earlier one on a shared ID.
                        m_convTbl = ConvTable.Merge(m_convTbl, tbl);
                    }
                }
                //別編集できるようにマスクファイルを読み込んで適用する
                ConvTableMask.ApplyMask(m_convTbl, ConvTableManager.GetTablePath(MTTX.wx_mask_conv_csv));
            }
            catch
            { }
        }
        public static ConvTable GetAllConvTable()
        {
            return m_convTbl;
        }
        /// <summary>
        /// Each of these five getters filters the master table by one attribute code and builds a
        /// new table on every call.
        /// </summary>
        public static ConvTable GetIcConvTable()
        {
            return Where(a => a.Attribute == MTTX.apw);
        }
        public static ConvTable GetIcHvrfConvTable()
        {
            return Where(a => a.Attribute == MTTX.apx);
        }
        public static ConvTable GetBcConvTable()
        {
            return Where(a => a.Attribute == MTTX.apy);
        }
        public static ConvTable GetHbConvTable()
        {
            return Where(a => a.Attribute == MTTX.apz);
        }
        public static ConvTable GetOcConvTable()
        {
            return Where(a => a.Attribute == MTTX.aqa);
        }

        public static ConvTable Where(ConvTable tbl, System.Func<ConvTableItem, bool> selector)
        {
            return new ConvTable(tbl.Records.Where(a => selector(a)));
        }
        public static ConvTable Where(System.Func<ConvTableItem, bool> selector)
        {
            return Where(m_convTbl, selector);
        }

        /// <summary>
        /// Gets the conv pattern.
        /// </summary>
        /// <param name="id">The id.</param>
        public static int GetConvPattern(ConvTableItemID id)
        {
            // Returns the current-language pattern of the first item whose ID matches under
            // IsSameOpeData, or 0 when none does; 0 is also the value of any item the mask never
            // set.
            ConvTableItem item = m_convTbl.Records.FirstOrDefault(a => a.ID.IsSameOpeData(id));
            if (item != null)
            {
                return item.ConvPattern;
            }
            return 0;
        }

        public static bool GetAttributeAndConvTableNoFromFilename(string filename, out string attribute, out int convTableNo)
        {
            attribute = "";
            convTableNo = 0;

            // Group 1 of the MTTX.aoy pattern gives the attribute and group 2 the table number,
            // matched without regard to case.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(filename, MTTX.aoy, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success)
                return false;
            attribute = m.Groups[1].Value;
            // A number that fails to parse leaves convTableNo at 0, yet the method still returns
            // true; on an early false both outputs are already empty and 0.
            int.TryParse(m.Groups[2].Value, out convTableNo);
            return true;
        }

        public static string MakeItemNameWithAttribute(string attributeName, string itemName)
        {
            return attributeName + MTTX.aqb + itemName;
        }
    }

    /// <summary>
    /// 変換テーブル
    /// </summary>
    public class ConvTable
    {
        /// <summary>
        /// Enumerates the live dictionary values, so no copy is made.
        /// </summary>
        public IEnumerable<ConvTableItem> Records { get { return m_RecordDict.Values; } }

        /// <summary>
        /// Built on the first GetDupulicateItems call from the labels current at that moment, and
        /// reused afterwards.
        /// </summary>
        Dictionary<string, IEnumerable<ConvTableItem>> m_DupToIDs; // Dictionary<名称, IEnumerable<ConvTableItem>>

        /// <summary>
        /// 変換テーブルアイテム
        /// </summary>
        Dictionary<ConvTableItemID, ConvTableItem> m_RecordDict = new Dictionary<ConvTableItemID, ConvTableItem>(); // Dictionary<ID, 変換テーブルItem>

        /// <summary>
        /// Constructor
        /// </summary>
        public ConvTable()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConvTable(IEnumerable<ConvTableItem> records)
        {
            foreach (ConvTableItem rec in records)
            {
                m_RecordDict[rec.ID] = rec;
            }
        }

        public ConvTable(Dictionary<ConvTableItemID, ConvTableItem> records)
        {
            // Copies the dictionary, so later changes to the argument do not affect this table;
            // the items themselves are shared.
            m_RecordDict = records.ToDictionary(a => a.Key, b => b.Value);
        }

        /// <summary>
        /// 名称が重複しているIDに紐づくテーブルアイテムを返却する
        /// データ数が多いとGroupByが遅いので必要になったときにしか処理しない
        /// </summary>
        public IEnumerable<ConvTableItem> GetDupulicateItems(string name)
        {
            // Every label gets a group, so a name used once returns a one-element list, and an
            // unknown name returns an empty array.
            if (m_DupToIDs == null)
            {
                m_DupToIDs = GroupingByName();
            }
            if (m_DupToIDs.ContainsKey(name))
                return m_DupToIDs[name];
            else
                return new ConvTableItem[] { };
        }

        /// <summary>
        /// 名称ごとでグループ化した辞書を返却する
        /// </summary>
        private Dictionary<string, IEnumerable<ConvTableItem>> GroupingByName()
        {
            Dictionary<string, IEnumerable<ConvTableItem>> names = new Dictionary<string, IEnumerable<ConvTableItem>>();
            foreach (var g in Records.GroupBy(a => a.Label))
            {
                names[g.Key] = new List<ConvTableItem>(g);
            }
            return names;
        }

        /// <summary>
        /// 名称が重複しているIDに紐づくテーブルアイテムを返却する
        /// データ数が多いとGroupByが遅いので必要になったときにしか処理しない
        /// </summary>
        public IEnumerable<ConvTableItem> GetDupulicateItems(ConvTableItemID id)
        {
            ConvTableItem item;
            // An unknown ID or a null item yields an empty array instead of a lookup on its label.
            if (m_RecordDict.TryGetValue(id, out item) && item != null)
                return GetDupulicateItems(item.Label);
            else
                return new ConvTableItem[] { };
        }

        /// <summary>
        /// 複数の変換テーブルを1つの入力テーブルにマージ
        /// </summary>
        public static ConvTable Merge(params ConvTable[] tbls)
        {
            // Tables are copied in argument order, so for a shared ID the last table's item wins;
            // the inputs are left unchanged.
            ConvTable mergedTbl = new ConvTable();
            foreach (ConvTable tbl in tbls)
            {
                foreach (KeyValuePair<ConvTableItemID, ConvTableItem> pair in tbl.m_RecordDict)
                {
                    mergedTbl.m_RecordDict[pair.Key] = pair.Value;
                }
            }
            return mergedTbl;
        }

        /// <summary>
        /// IDの名称をキー、IDを値に持ったテーブルを作成する
        /// ※重複はデータを上書きするのに注意
        /// </summary>
        public ConvTableNameToIdDictionary CreateNameToIDDictionary(System.Func<ConvTableItem, string> keySelector)
        {
            ConvTableNameToIdDictionary dict = new ConvTableNameToIdDictionary();
            foreach (ConvTableItem item in m_RecordDict.Values)
            {
                dict[keySelector(item)] = item.ID;
            }
            return dict;
        }

        /// <summary>
        /// 変換テーブルCSVファイル
        /// </summary>
        public static ConvTable Load(string path)
        {
            string attribute;
            int convTableNo;
            // A file whose name does not match the pattern is not treated as a table, and null is
            // returned.
            if (!ConvTableManager.GetAttributeAndConvTableNoFromFilename(Path.GetFileName(path), out attribute, out convTableNo))
                return null;

            ConvTable table = new ConvTable();
            RefrigerantCircuitDiagramLibrary.Utility.CSVLoader loader = new RefrigerantCircuitDiagramLibrary.Utility.CSVLoader();

            // Table files are read through LoadEncrypted, whereas the mask file uses plain Load.
            loader.LoadEncrypted(path);

            foreach (string row in loader.GetCommentTrimedRows_StartToEnd())
            {
                string[] tokens = RefrigerantCircuitDiagramLibrary.Utility.CSVLoader.SplitByComma(row);
                int itemNo = 0;
                // A row needs more than three tokens and a hex first token, for example 1A for
                // item 26. Rows failing either test are skipped, and a repeated item number
                // replaces the earlier row.
                if (tokens.Count() > 3 && int.TryParse(tokens[0].Trim(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out itemNo))
                {
                    ConvTableItemID id = new ConvTableItemID(attribute, convTableNo, itemNo);
                    // Only the two label columns are kept; columns from the fourth on are ignored
                    // here.
                    table.m_RecordDict[id] = new ConvTableItem(id, tokens[1].Trim(), tokens[2].Trim());  //Label_Jp, Label_En
                }
            }
            return table;
        }
    }
    /// <summary>
    /// 変換テーブルのマスククラス
    /// </summary>
    public class ConvTableMask
    {
        /// <summary>
        /// 変換テーブルにマスクデータを適用する
        /// </summary>
        public static void ApplyMask(ConvTable convTbl, string filepath)
        {
            Utility.CSVLoader loader = new RefrigerantCircuitDiagramLibrary.Utility.CSVLoader();
            // Rows are read in order, because each header row sets the attribute and table number
            // used by the item rows below it until the next header; item rows before any header
            // use an empty attribute and table 0.
            loader.Load(filepath);

            string attribute = "";
            int convTableNo = 0;
            foreach (string row in loader.GetCommentTrimedRows_StartToEnd())
            {
                string[] tokens = Utility.CSVLoader.SplitByComma(row);
                if (tokens.Count() < 1)
                {
                    continue;
                }
                int itemNo = 0;
                if (int.TryParse(tokens[0], System.Globalization.NumberStyles.AllowHexSpecifier, null, out itemNo))
                {
                    if (tokens.Count() < 3)
                    {
                        continue;
                    }
                    ConvTableItemID id = new ConvTableItemID(attribute, convTableNo, itemNo);
                    // A flag is true only when the token equals MTTX.cmd_1, so any other value
                    // turns that use off for the item.
                    bool canUseAsLabel = tokens[1].Trim() == MTTX.cmd_1;   //ラベルに
                    bool canUseAsCond = tokens[2].Trim() == MTTX.cmd_1;    //条件作成に
                    //互換パターン
                    int convPtn = 0;
                    int convPtnEn = 0;
                    // Missing pattern columns leave 0, and a value that is not hex also becomes 0
                    // through GetIntFrom16.
                    if (tokens.Count() >= 4)
                    {
                        convPtn = GetIntFrom16(tokens[3]);
                    }
                    if (tokens.Count() >= 5)
                    {
                        convPtnEn = GetIntFrom16(tokens[4]);
                    }
                    //条件をマージする
                    foreach (ConvTableItem item in convTbl.Records.Where(a => a.ID.Equals(id)))
                    {
                        // Matching items are updated in place, so the change shows in every table
                        // sharing these objects; a row whose ID is not in the table does nothing.
                        item.ApplyMask(canUseAsLabel, canUseAsCond, convPtn, convPtnEn);
                    }
                }
                else
                {//1番先頭の要素が数字じゃない場合はアトリビュートとテーブル番号が渡ってくる
                    // A header that does not match the name pattern resets the attribute to empty
                    // and the table number to 0 through the out parameters.
                    ConvTableManager.GetAttributeAndConvTableNoFromFilename(tokens[0], out attribute, out convTableNo);
                }
            }
        }

        /// <summary>
        /// Parses as hex and returns 0 for anything that does not parse.
        /// </summary>
        private static int GetIntFrom16(string a)
        {
            int result = 0;
            int.TryParse(a.Trim(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out result);
            return result;
        }
    }
    /// <summary>
    /// 変換テーブルアイテム名称からIDへの辞書
    /// </summary>
    public class ConvTableNameToIdDictionary : Dictionary<string, ConvTableItemID>
    {
    }
}
