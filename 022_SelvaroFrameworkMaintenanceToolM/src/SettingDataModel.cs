/*
 * Holds the freezer setting values keyed by item code and moves them to and from a three-column
 * Shift_JIS setting file. Save writes a fixed first row, then the code, manual flag and set value
 * for each record, leaving the value empty for automatic items. Load reads those columns back,
 * rebuilds each record from the item table, and takes its monitor value from the previous model.
 * SettingDataModelRecord adds the manual-control flags. Its IsAuto rule decides what Save writes
 * and which items UpdateSetValueAuto changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// iST専用の設定データモデルです
    /// </summary>
    [Serializable]
    public class SettingDataModel : HWHPInitializeSettingDataModel
    {
        #region Properties ...

        /// <summary>
        /// 設定ファイルレコード一覧を返します
        /// </summary>
        public IEnumerable<SettingDataModelRecord> Records
        {
            get
            {
                // The cast throws InvalidCastException if an item of the base type was stored
                // through the inherited indexer.
                return _dataDic.Values.Select(p => (SettingDataModelRecord)p);
            }
        }
        #endregion

        #region method …internal

        /// <summary>
        /// 指定したパスに設定データモデルが持つ設定値を空調制御ファイルに保存する
        /// </summary>
        /// <param name="path">ファイルフルパス</param>
        /// <exception cref="System.UnauthorizedAccessException">UnauthorizedAccessException</exception>
        /// <exception cref="System.ArgumentNullException">ArgumentNullException</exception>
        /// <exception cref="System.ArgumentException">ArgumentExceptione</exception>
        /// <exception cref="System.Security.SecurityException">SecurityException</exception>
        /// <exception cref="System.IO.IOException">IOException</exception>
        internal void Save( String path )
        {
            // The directory is created first so saving into a new folder works, and the false
            // append flag overwrites any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            using ( StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding("Shift_JIS")) )
            {
                // When read back, this row has only two fields, fewer than Count (3), so the
                // loader's length check skips it.
                sw.WriteLine("商品区分,1.0.0.0");

                foreach ( SettingDataModelRecord record in Records )
                {
                    List<string> list = new List<string>();

                    list.Add(record.ItemCode);
                    list.Add(GetManualValue(record.IsManualChecked));
                    // Empty is written both for automatic items and for a stored VALUE_AUTO, so
                    // the text AUTO never reaches the file; Load turns an empty field back into a
                    // null SetValue.
                    list.Add(record.IsAuto || record.SetValue == HWHPInitializeSettingDataItemModel.VALUE_AUTO ? "" : record.SetValue);

                    sw.WriteLine(String.Join(",", list.ToArray()));
                }
            }
        }

        /// <summary>
        /// 指定した空調制御ファイルのパスを読み込み、空調制御ファイルに記録された内容で設定データモデルを上書きする
        /// </summary>
        /// <param name="path">ファイルフルパス</param>
        /// <param name="lastSetting">前回の設定データモデル</param>
        /// <param name="istTable">iST専用設定テーブル</param>
        /// <exception cref="System.UnauthorizedAccessException">UnauthorizedAccessException</exception>
        /// <exception cref="System.ArgumentNullException">ArgumentNullException</exception>
        /// <exception cref="System.ArgumentException">ArgumentExceptione</exception>
        /// <exception cref="System.Security.SecurityException">SecurityException</exception>
        /// <exception cref="System.IO.IOException">IOException</exception>
        internal void Load( String path, SettingDataModel lastSetting, IstItemTable istTable )
        {
            SettingFileLoader loader = new SettingFileLoader();
            // A ref argument needs a variable, so this instance is put into a local; the loader
            // then writes rows into this model through its indexer.
            SettingDataModel settingDataModel = this;
            loader.Load(path, lastSetting, istTable, ref settingDataModel);
        }

        #endregion

        #region static　method ...

        private static string GetManualValue( bool isManualChecked )
        {
            return isManualChecked ? "1" : "0";
        }

        private static bool GetBooleanManual( string manual )
        {
            // Val reads the leading number, so "1" and "1.0" mean manual, while blank, "0" or
            // other text mean not manual.
            return Conversion.Val( manual ) == 1;
        }

        #endregion

        /// <summary>
        /// 空調制御設定ファイルの読み込みクラスです
        /// </summary>
        private class SettingFileLoader : CSVLoader
        {
            /// <summary>
            /// Count is 3, the minimum number of fields a setting row must have.
            /// </summary>
            public enum Columns
            {
                ItemCode,   // アイテムコード
                Manual,     // 手動設定記録
                SetValue,   // 設定値

                Count,
            }

            internal void Load(String path, SettingDataModel lastSetting, IstItemTable istTable, ref SettingDataModel settingDataModel)
            {
                // Plain Shift_JIS read, unlike the encrypted read used for the item table.
                Load(path, Encoding.GetEncoding("Shift_JIS"));
                foreach ( string line in GetCommentTrimedRows(FileRows) )
                {
                    String[] columnArray = SplitByComma(line);

                    if ( columnArray.Length >= (int)Columns.Count )
                    {
                        // Codes are left-padded to four characters: "12" becomes "00012", whose
                        // right four characters are "0012". A code longer than four characters
                        // keeps only its last four.
                        string itemCode    = Strings.Right("000" + TrimDoubleQuote(columnArray[(int)Columns.ItemCode    ]), 4);

                        bool   manual      = GetBooleanManual         (        columnArray[(int)Columns.Manual      ]);
                        string setValue    = TrimDoubleQuote(columnArray[(int)Columns.SetValue]).Trim();
                        
                        // Set values are padded the same way, so "5" gives "0005". A blank value
                        // yields null instead, as set below.
                        string resultSetValue    = Strings.Right("000" + setValue, 4);

                        // Each record is rebuilt from the table definition, so name, range and
                        // manual capability come from the table rather than the file.
                        SettingDataModelRecord itemCodeModel = SettingDataModelRecord.Convert( istTable[itemCode] );

                        itemCodeModel.IsManualChecked = manual;
                        itemCodeModel.SetValue = setValue == "" ? null : resultSetValue;
                        // Monitor values are taken from lastSetting so an import keeps the last
                        // values read; codes missing there get null.
                        itemCodeModel.MonValue = lastSetting[itemCode] != null ? lastSetting[itemCode].MonValue : null;

                        // Each row replaces the entry for its code; items not named in the file
                        // keep whatever the model already held.
                        settingDataModel[itemCode] = itemCodeModel;
                    }
                }
            }
        }

        /// <summary>
        /// 手動化できない設定値をAUTOにする
        /// </summary>
        public void UpdateSetValueAuto()
        {
            // Only items in the automatic state change; set values of all other items are left as
            // they are.
            foreach ( var record in Records.Where(p=>p.IsAuto) )
            {
                record.SetValue = HWHPInitializeSettingDataItemModel.VALUE_AUTO;
            }
        }

        /// <summary>
        /// 手動化できる項目について、手動チェックをモニタ値に一致させる
        /// </summary>
        /// <remarks>モニタ値がない項目は変更しない</remarks>
        public void UpdateManualByMonitorValue()
        {
            foreach ( var record in Records.Where(p => p.CanChangeManual) )
            {
                if ( record.MonValue != null )
                {
                    // Any monitor value other than VALUE_AUTO, including an empty string, marks
                    // the item manual.
                    record.IsManualChecked = record.MonValue != HWHPInitializeSettingDataItemModel.VALUE_AUTO;
                }
            }
        }

    }

    /// <summary>
    /// iST専用の設定データモデルのアイテムモデルです
    /// </summary>
    [Serializable]
    public class SettingDataModelRecord : HWHPInitializeSettingDataItemModel
    {
        /// <summary>
        /// 全台を取得または設定する
        /// </summary>
        public string AllOrIndividual { get; set; }
        /// <summary>
        /// 横シーケンスセットを取得または設定する
        /// </summary>
        public string SlideSW { get; set; }

        /// <summary>
        /// 手動化を取得または設定する
        /// </summary>
        public bool CanChangeManual { get; set; }

        /// <summary>
        /// 手動チェックを入れるかどうかを取得または設定する。手動化の出来ない設定値には手動チェックできない。
        /// </summary>
        public bool IsManualChecked { get; set; }

        #region プロパティ

        /// <summary>
        /// 自動かどうかを取得する
        /// </summary>
        public bool IsAuto
        {
            get
            {
                // An item that cannot be made manual is never automatic, whatever IsManualChecked
                // holds. For example, CanChangeManual false gives IsAuto false and IsManual true.
                return CanChangeManual && !IsManualChecked;
            }
        }

        /// <summary>
        /// 手動かどうかを取得する
        /// </summary>
        public bool IsManual
        {
            get
            {
                return !IsAuto;
            }
        }

        #endregion

        #region method …internal

        /// <summary>
        /// iST専用設定テーブルのアイテムモデルから、そのテーブルを反映した設定データモデルのアイテムモデルを作る
        /// </summary>
        /// <param name="istTableModel">iST専用設定テーブルのアイテムモデル</param>
        /// <returns>設定データモデルのアイテムモデル</returns>
        internal static SettingDataModelRecord Convert(IstItemTableRecord istTableModel)
        {
            // Set and monitor values start null and the manual check starts false, so a
            // manual-capable item begins in the automatic state.
            return new SettingDataModelRecord(
                    istTableModel.AllOrIndividual,
                    istTableModel.ItemName,
                    istTableModel.ItemCode,
                    istTableModel.SlideSW,
                    istTableModel.CanChangeManual,
                    false,
                    null,
                    null,
                    istTableModel.MinValue,
                    istTableModel.MaxValue,
                    istTableModel.StepValue);
        }

        /// <summary>
        /// iST専用の設定データモデルのアイテムモデル
        /// </summary>
        /// <param name="allOrIndividual">全台</param>
        /// <param name="itemName">項目名</param>
        /// <param name="itemCode">項目コード</param>
        /// <param name="slideSW">横シーケンスセット</param>
        /// <param name="canChangeManual">手動化が可能か</param>
        /// <param name="isManualChecked">手動チェックを入れるかどうか</param>
        /// <param name="setValue">設定値</param>
        /// <param name="monValue">モニタ値</param>
        /// <param name="minValue">最小値</param>
        /// <param name="maxValue">最大値</param>
        /// <param name="stepValue">刻み値</param>
        internal SettingDataModelRecord(
                    String allOrIndividual,
                    String itemName,
                    String itemCode,
                    String slideSW,
                    Boolean canChangeManual,
                    Boolean isManualChecked,
                    String setValue,
                    String monValue,
                    Double minValue,
                    Double maxValue,
                    Double stepValue)
            : base(itemName, itemCode, setValue, monValue, minValue, maxValue, stepValue)
        {

            // The four iST-only fields are set after the base constructor has filled the shared
            // item values.
            this.AllOrIndividual = allOrIndividual;
            this.SlideSW = slideSW;
            this.CanChangeManual = canChangeManual;
            this.IsManualChecked = isManualChecked;
        }
        #endregion
    }

}
