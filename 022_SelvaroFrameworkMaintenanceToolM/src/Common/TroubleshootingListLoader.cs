/*
 * Reads a CSV file from a folder next to the executable and lazily yields the rows that apply to
 * one unit, each mapping error item names to values. The first row with more than PdfInfoItemCol
 * fields is taken as the header, and its columns from PdfInfoItemCol onward name the error items.
 * Each later row supplies a file name, model name, unit key and identification model name,
 * followed by one value per header item. Item.IsMatch filters rows using a unit-key regex and, for
 * units whose type name is overridden, the identification model name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Selvaro.Framework.CommunicationEngine.Mnet;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// 故障リストの読込み
    /// </summary>
    class TroubleshootingListLoader : CSVLoader
    {
        // エラーコード表示項目 列位置
        public const int PdfInfoItemCol = 4;

        // 保存場所
        public static string DirPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
            Resource1.Path_DirectoryName_PdfErrorInfo);

        // PDF情報項目
        public IEnumerable<Item> Load(UnitAttribute unitAttr)
        {
            string filePath = Path.Combine(DirPath, Resource1.Path_FileName_OC33ErrorPdfMapping);
            // This is an iterator, so nothing is read until enumeration starts; a missing file
            // yields an empty sequence.
            if (File.Exists(filePath) == false) yield break;

            Load(filePath, Encoding.GetEncoding(Resource1.FileIo_Encoding));


            IEnumerable<string> lines = GetCommentTrimedRows_StartToEnd(FileRows);
            using (IEnumerator<string> iter = lines.GetEnumerator())
            {
                List<string> pdfInfoItems = null;
                while (iter.MoveNext()) 
                {
                    string line = iter.Current;
                    string[] values = SplitByComma(line, PdfInfoItemCol + 1);
                    // Only the first qualifying row becomes the header. For example, with
                    // "a,b,c,d,E1,E2" the item names are ["E1","E2"].
                    if (values.Length > PdfInfoItemCol && pdfInfoItems == null)
                    {
                        // 項目名の行を読み込み、以降はこの行に従う
                        values = SplitByComma(line);
                        pdfInfoItems = values.Where((val, i) => i >= PdfInfoItemCol)
                            .Select(TrimDoubleQuote)
                            .ToList();
                        continue;
                    }
                    // Rows before the header, and rows that are too short, are skipped.
                    if (pdfInfoItems == null || values.Length <= PdfInfoItemCol) continue;

                    Item pdfInfo = new Item()
                    {
                        Name = TrimDoubleQuote(values[0]),
                        ModelName = TrimDoubleQuote(values[1]),
                        UnitKey = TrimDoubleQuote(values[2]),
                        IdentificationModelName = TrimDoubleQuote(values[3]),
                        ErrorPageMap = new Dictionary<string, string>(),
                    }; // 自分に必要なデータかどうか・・
                    if (pdfInfo.IsMatch(unitAttr) == false) continue;

                    // OC情報項目名に対し、値をセットする
                    values = SplitByComma(line);
                    for (int i = 0; i < pdfInfoItems.Count; i++)
                    {
                        // If a header item name repeats, the first column's value is kept.
                        if (pdfInfo.ErrorPageMap.ContainsKey(pdfInfoItems[i]) == false)
                        {
                            pdfInfo.ErrorPageMap.Add(pdfInfoItems[i], TrimDoubleQuote(values[PdfInfoItemCol + i]));
                        }
                    }
                    yield return pdfInfo;
                }
            }
        }

        public class Item
        {
            private string _regexUnitKey;

            public string Name { get; set; }
            public string ModelName { get; set; }
            public string UnitKey { get; set; }
            public string IdentificationModelName { get; set; }
            public Dictionary<string, string> ErrorPageMap { get; set; }

            // ファイルパス
            public string PdfFilePath
            {
                // Name is treated as a file name inside DirPath.
                get { return Path.Combine(DirPath, Name); }
            }

            /// <summary>
            /// 属性が正しい場合はTrueを返す関数
            /// </summary>
            /// <param name="a"></param>
            /// <returns></returns>
            private bool IsVisibleByNominalVersion(UnitAttribute a)
            {
                return false;
            }

            /// <summary>
            /// 属性が正しい場合はTrueを返す関数
            /// </summary>
            /// <param name="a"></param>
            /// <returns></returns>
            private bool IsVisibleByMode(UnitAttribute a)
            {
                string unitKey = GetUnitKey(a);
                // The regex is built from UnitKey on first use and cached per item, so later
                // changes to UnitKey do not affect matching.
                this._regexUnitKey = this._regexUnitKey ?? CreateRegexUnitKey(this.UnitKey);

                // The identification model name is compared only when the unit's type name is
                // overridden.
                bool identificationModelVisible = a.IsOverrideTypeName == false
                    || a.UnitTypeName == this.IdentificationModelName;

                return Regex.IsMatch(unitKey, this._regexUnitKey) && identificationModelVisible;

            }
            public bool IsMatch(UnitAttribute unitAttr)
            {
                // A row matches if either check passes.
                return IsVisibleByMode(unitAttr)
                  || IsVisibleByNominalVersion(unitAttr);
            }
        }
    }
}
