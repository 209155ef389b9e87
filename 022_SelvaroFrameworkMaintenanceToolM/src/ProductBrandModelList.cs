/*
 * Maps unit type names to the names shown for a chosen brand. LoadFromFile is the only way to
 * build an instance: it reads key-value pairs from an encrypted CSV table, or returns an empty map
 * when no table applies, in which case both conversion methods give back their input.
 * ConvertOperationMonitorUnitTypeName builds on ConvertUnitTypeName by converting a label found
 * inside a longer name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class ProductBrandModelList : Dictionary<string, string>
    {
        #region constructor
        /// <summary>
        /// Private constructors leave LoadFromFile as the only factory.
        /// </summary>
        private ProductBrandModelList() { }
        private ProductBrandModelList(IDictionary<string, string> dictionary)
            : base(dictionary)
        { }
        #endregion

        public static ProductBrandModelList LoadFromFile(ValueDisplayTypeModel.ProductBrandDisplayType type)
        {
            //何もしない時は、カラのリストを返す
            var ret = new ProductBrandModelList();
            // For the own brand (the initial choice) the empty list makes every conversion return
            // its input unchanged.
            if (type == ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric)
            {
                return ret;
            }

            var filePath = Path.Combine(BralefenFile.TableDirectory, "W.Brand.csv");
            if (!File.Exists(filePath))
            {
                return ret;
            }

            var csvLoader = new CSVLoader();
            csvLoader.LoadEncrypted(filePath);
            var tmpList = csvLoader.GetCommentTrimedRows(csvLoader.FileRows);
            foreach (var line in tmpList)
            {
                // Each row is split on commas, and its first two columns, after TrimDoubleQuote,
                // become key and value; extra columns are ignored.
                var items = csvLoader.SplitByComma(line);
                if (items.Count() < 2)
                {
                    continue;
                }
                var key = csvLoader.TrimDoubleQuote(items[0]);
                var value = csvLoader.TrimDoubleQuote(items[1]);
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                {
                    continue;
                }
                // A key repeated in the file makes Dictionary.Add throw ArgumentException, which
                // ends the load.
                ret.Add(key, value);
            }

            // Rebuilds the map with its entries added from the longest key to the shortest.
            return new ProductBrandModelList
                (ret.OrderByDescending(a => a.Key.Length).ToDictionary(a => a.Key, a => a.Value));
        }

        /// <summary>
        /// siteNo１つ分の単元種類名を置き換える
        /// </summary>
        public string ConvertUnitTypeName(string unitTypeName)
        {
            if (string.IsNullOrEmpty(unitTypeName))
            {
                return unitTypeName;
            }

            var dispUnitTypeName = "";
            // Only an exact, case-sensitive key match is replaced: with an entry "A1" to "B1",
            // "A1" gives "B1" but "A1X" comes back unchanged.
            if (this.TryGetValue(unitTypeName, out dispUnitTypeName))
            {
                //単元種類名と完全に一致したモノを差し替えて返す
                return dispUnitTypeName;
            }

            return unitTypeName;
        }

        /// <summary>
        /// 単元種類名からラベルを取り出し、差し替えたうえで単元種類名に戻し、
        /// OperationMonitorに書き込む用のデータを返す
        /// </summary>
        public string ConvertOperationMonitorUnitTypeName(UnitAttribute unitAttr, string opUnitTypeName)
        {
            if (string.IsNullOrEmpty(opUnitTypeName))
            {
                return opUnitTypeName;
            }

            string kisyLabel;
            // When the unit attribute yields no label, the name is returned as it is.
            if (!unitAttr.ExtractKisyLabelFromUnitTypeName(opUnitTypeName, out kisyLabel))
            {
                return opUnitTypeName;
            }

            var convedKisyLabel = ConvertUnitTypeName(kisyLabel);
            if (convedKisyLabel != kisyLabel)
            {
                // String.Replace swaps every occurrence of the label, so with "K1" mapped to "Z9",
                // "K1-K1" becomes "Z9-Z9".
                return opUnitTypeName.Replace(kisyLabel, convedKisyLabel);
            }
            return opUnitTypeName;
        }

    }
}
