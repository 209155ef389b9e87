/*
 * Loads the monitor conversion table once from a fixed CSV under the conv_tables folder and caches
 * it in a static field. Each non-empty row becomes one record numbered from 1, holding a map from
 * hex codes to strings. GetValueFromStringValue turns a hex string into the mapped text for one
 * record.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// モニタ変換テーブル管理クラス
    /// </summary>
    public class MonConvTableManager
    {
        static string CONV_TABLE_FOLDER = @"conv_tables";
        /// <summary>
        /// モニタ変換テーブルパスを取得する
        /// </summary>
        public static string GetTablePath()
        {
            // The file name is fixed, and the folder name here is a literal separate from the one
            // ConvTableManager uses.
            return Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), CONV_TABLE_FOLDER), "モニタ変換テーブル.csv");
        }

        /// <summary>
        /// モニタ変換テーブルを取得する
        /// </summary>
        public static MonConvTable GetMonConvTable()
        {
            string path = GetTablePath();
            try
            {
                // The table is cached only after a successful load; if Load throws, an empty table
                // is returned and the next call tries the file again.
                if (m_tbl == null)
                {
                    m_tbl = MonConvTable.Load(path);
                }
                return m_tbl;
            }
            catch
            {
                return new MonConvTable();
            }
        }
        /// <summary>
        /// tbl
        /// </summary>
        static MonConvTable m_tbl;
    }

    /// <summary>
    /// モニタ変換テーブル
    /// </summary>
    public class MonConvTable
    {
        /// <summary>
        /// テーブル
        /// </summary>
        public Dictionary<int, MonConvTableItem> Records { get { return m_Records; } }
        /// <summary>
        /// 変換テーブルアイテム
        /// </summary>
        Dictionary<int, MonConvTableItem> m_Records = new Dictionary<int, MonConvTableItem>();

        /// <summary>
        /// Constructor
        /// </summary>
        public MonConvTable()
        { }


        /// <summary>
        /// 変換テーブルCSVファイル
        /// </summary>
        public static MonConvTable Load(string filepath)
        {
            MonConvTable table = new MonConvTable();
            RefrigerantCircuitDiagramLibrary.Utility.CSVLoader loader = new RefrigerantCircuitDiagramLibrary.Utility.CSVLoader();

            loader.LoadEncrypted(filepath);


            // Numbers count only kept rows, since rows with no tokens are skipped before lineNo
            // advances.
            int lineNo = 1;
            foreach (string row in loader.GetCommentTrimedRows_StartToEnd())
            {
                string[] tokens = RefrigerantCircuitDiagramLibrary.Utility.CSVLoader.SplitByComma(row);
                if (tokens.Any() == false)
                    continue;
                Dictionary<int, string> items = new Dictionary<int, string>();
                foreach (string item in tokens)
                {
                    // Each token is read as a hex code and text separated by a colon; for example
                    // 1A:text maps 26 to text. Tokens that do not split into exactly two parts, or
                    // whose code is not hex, are dropped.
                    string[] pair = RefrigerantCircuitDiagramLibrary.Utility.CSVLoader.SplitBy(item, ':');
                    int value;
                    if (pair.Count() == 2 && int.TryParse(pair[0], System.Globalization.NumberStyles.AllowHexSpecifier, null, out value))
                    {
                        // A code repeated within one row makes Add throw, which aborts the whole
                        // load.
                        items.Add(value, pair[1]);
                    }
                }
                // Add cannot collide here because lineNo only increases.
                table.m_Records.Add(lineNo, new MonConvTableItem(lineNo, items));
                lineNo++;
            }
            return table;
        }
    }
    /// <summary>
    /// モニタ変換テーブルアイテム
    /// </summary>
    public class MonConvTableItem
    {
        int m_No;
        Dictionary<int, string> m_Values;

        /// <summary>
        /// No
        /// </summary>
        public int No
        {
            get
            {
                return m_No;
            }

            private set
            {
                m_No = value;
            }
        }

        /// <summary>
        /// 値
        /// </summary>
        public Dictionary<int, string> Values
        {
            get
            {
                return m_Values;
            }

            private set
            {
                m_Values = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MonConvTableItem(int no, Dictionary<int, string> values)
        {
            No = no;
            Values = values;
        }

        /// <summary>
        /// 16進文字列で表現された値から変換後の文字表現を返却する
        /// </summary>
        public string GetValueFromStringValue(string valueAsHexStr)
        {
            string val = "";
            int intValue;
            // Parses the input as hex, so 0A looks up key 10; an unparsable string or a code
            // missing from this row gives an empty string.
            if (int.TryParse(valueAsHexStr, System.Globalization.NumberStyles.AllowHexSpecifier, null, out intValue) && Values.ContainsKey(intValue))
            {
                val = Values[intValue];
            }
            return val;
        }
    }
}
