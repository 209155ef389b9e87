/*
 * Shows alarm-definition output conditions in a five-column grid and can render each row as a
 * separate bitmap. The constructor creates a header row plus HIGHLIGHT_COUNT blank rows and sets
 * the column widths. It also registers one named cell style per palette colour, plus White, so
 * that SetList can colour each ZoneColor cell by the record's colour name. SetList replaces the
 * rows with one checked row per record, and GetCheckedNoList reads back the No of each row still
 * checked. GetBitmapList copies each row into a throwaway one-row grid and draws that grid to an
 * image.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util.BaseControls;
using System;
using System.Linq;
using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Controls.FlexGrids {
    /// <summary>
    /// アラーム定義出力条件フレックスグリッド
    /// </summary>
    public class ConditionFlexGrid : AbstractFlexGrid {

        /// <summary>
        /// ハイライトカウント数
        /// </summary>
        public const int HIGHLIGHT_COUNT = 20;

        /// <summary>
        /// コンポーネントコンテナ
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here; the grid's own resources are released
            // by the base call that follows.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.Text = cs.aku();
        }

        #region ■コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConditionFlexGrid() {
            InitializeComponent();

            // Order matters: InitializeStyle must have run before SetList, because SetList assigns
            // the style names it registers.
            Initialize();

            InitializeStyle();
        }

        #endregion

        ///========================================================
        /// <summary>
        /// フレックスグリッド管理クラスの初期化
        /// </summary>
        ///========================================================
        public void Initialize() {

            // 行初期化
            Rows.Count = 1;

            // 明示的にＨＧに出力するマーカーの行数を作る
            Rows.Count += HIGHLIGHT_COUNT;

            Select(0, 0);

            // The first four widths total 300 pixels; GetBitmapList repeats them and gives
            // Condition the remaining width minus 2.
            Cols[(int)ColumnIndex.No].Width = 40;
            Cols[(int)ColumnIndex.Visible].Width = 50;
            Cols[(int)ColumnIndex.ZoneColor].Width = 50;
            Cols[(int)ColumnIndex.Type].Width = 160;
            Cols[(int)ColumnIndex.Condition].Width = 138;

            // 標準行サイズ
            Rows.DefaultSize = HIGHLIGHT_COUNT;
        }

        ///========================================================
        /// <summary>
        /// スタイルクラスの初期化
        /// </summary>
        ///========================================================
        public void InitializeStyle() {

            var colorCombo = new ColorComboBox();

            // White is registered apart from the palette loop, so a style named after White exists
            // whatever the palette holds.
            Styles.Add(System.Drawing.Color.White.Name).BackColor = System.Drawing.Color.White;

            // 他のスタイル名、作成
            for (int i = 0; i < colorCombo.GetColorCount(); i++) {

                var color = ColorComboBox.GetColorStyle(i, ColorComboBox.AlphaColor.ON);
                Styles.Add(color.Name).BackColor = color.Color;
            }
        }

        #region ■パブリックメソッド

        /// <summary>
        /// レコードをグリッドに出力
        /// </summary>
        /// <param name="list">レコードリスト</param>
        public void SetList(List<AlarmFlexGrid.Record> list) {

            // 1行目はカラム名列
            var row = 1;
            // Row 0 is the header, so record k (counting from 0) lands on row k+1; for example,
            // three records give Rows.Count 4.
            Rows.Count = list.Count + 1;

            list.ForEach(record => {
                this.SetData(row, (int)ColumnIndex.No, record.No);
                // Every row starts checked whatever the record holds; GetCheckedNoList later
                // reports only the rows that are still checked.
                this.SetCellCheck(row, (int)ColumnIndex.Visible, CheckEnum.Checked);
                this.SetCellStyle(row, (int)ColumnIndex.ZoneColor, record.ZoneColor.Name);

                // The same replacement string is also the separator used below to join the type
                // names, so both columns use one delimiter.
                var formula = record.GetFormula().Replace(cs.ahc(), cs.ahd());

                var typeList = new List<string>();
                // Type names follow ConditionList order, one name per condition.
                record.ConditionList.ForEach(condition => typeList.Add(AlarmFlexGrid.Record.Condition.GetConditionTypeName(condition.Type)));

                this.SetData(row, (int)ColumnIndex.Type, string.Join(cs.ahd(), typeList.ToArray()));
                this.SetData(row, (int)ColumnIndex.Condition, formula);

                // The row height is grown to fit the type and formula text after both are set.
                this.AutoSizeRow(row);
                row = row + 1;
            });
            Rows.Count = list.Count + 1;
        }

        /// <summary>
        /// グリッドの行を１つずつbitmapで切り取り、リストで返す
        /// </summary>
        /// <returns>グリッドの行を切り取ったbitmapのリスト</returns>
        public List<System.Drawing.Bitmap> GetBitmapList() {

            var bitmapList = new List<System.Drawing.Bitmap>();

            // A count of 1 means only the header exists, so an empty list is returned.
            if (Rows.Count == 1) {
                return bitmapList;
            }

            // The loop includes row 0, so bitmap i is grid row i and the first bitmap is the
            // header.
            for (var i = 0; i < Rows.Count; i++) {

                // A fresh one-row grid per row makes each bitmap exactly as tall as that row.
                var grid = new C1FlexGrid();

                grid.Width = Width;
                grid.Rows.Count = 1;
                grid.Cols.Count = 5;
                grid.Rows.DefaultSize = HIGHLIGHT_COUNT;

                grid.Select(-1, -1);
                grid.Cols[(int)ColumnIndex.No].Width = 40;
                grid.Cols[(int)ColumnIndex.Visible].Width = 50;
                grid.Cols[(int)ColumnIndex.ZoneColor].Width = 50;
                grid.Cols[(int)ColumnIndex.Type].Width = 160;
                // 302 is the 300 pixels of fixed widths plus 2, so the copy spans the source
                // control's width; for example, Width 600 gives Condition 298.
                grid.Cols[(int)ColumnIndex.Condition].Width = Width - 302;

                // 0行目は固定にして、カラム名列以外はコピーする
                if (i == 0) {
                    // The header copy is a fixed row with a 3D border, so it is drawn in header
                    // style.
                    grid.Rows.Fixed = 1;
                    grid.BorderStyle = BorderStyleEnum.Light3D;

                    grid.SetData(0, (int)ColumnIndex.No, this[i, (int)ColumnIndex.No]);
                    grid.SetData(0, (int)ColumnIndex.Visible, this[i, (int)ColumnIndex.Visible]);
                    grid.SetData(0, (int)ColumnIndex.ZoneColor, this[i, (int)ColumnIndex.ZoneColor]);
                    grid.SetData(0, (int)ColumnIndex.Type, this[i, (int)ColumnIndex.Type]);
                    grid.SetData(0, (int)ColumnIndex.Condition, this[i, (int)ColumnIndex.Condition]);

                }
                else {
                    grid.Rows.Fixed = 0;
                    grid.Cols.Fixed = 0;
                    grid.BorderStyle = BorderStyleEnum.Flat;

                    // With a bool data type, the Visible cell shows a checkbox, so the copied
                    // check state is visible in the image.
                    grid.Cols[(int)ColumnIndex.Visible].DataType = typeof(bool);
                    grid.SetData(0, (int)ColumnIndex.No, this[i, (int)ColumnIndex.No]);
                    grid.SetCellCheck(0, (int)ColumnIndex.Visible, GetCellCheck(i, (int)ColumnIndex.Visible));
                    grid.SetCellStyle(0, (int)ColumnIndex.ZoneColor, GetCellStyle(i, (int)ColumnIndex.ZoneColor));
                    grid.SetData(0, (int)ColumnIndex.Type, this[i, (int)ColumnIndex.Type]);
                    grid.SetData(0, (int)ColumnIndex.Condition, this[i, (int)ColumnIndex.Condition]);
                }

                grid.AutoSizeRow(0);
                // Two extra pixels beyond the row's displayed height leave room for the border.
                grid.Height = grid.Rows[0].HeightDisplay + 2;

                // ビットマップに切り取り
                var bitmap = new System.Drawing.Bitmap(grid.Width, grid.Height);
                // The bitmaps are handed to the caller and are not disposed here.
                grid.DrawToBitmap(bitmap, new System.Drawing.Rectangle(new System.Drawing.Point(), bitmap.Size));
                bitmapList.Add(bitmap);
            }

            return bitmapList;
        }

        /// <summary>
        /// チェック有の行のＮＯリストを返す
        /// </summary>
        /// <returns>チェック有りの行のＮＯリスト</returns>
        public List<int> GetCheckedNoList() {
            var list = new List<int>();

            // Starting at 1 skips the header row.
            for (var i = 1; i < Rows.Count; i++) {
                if (GetCellCheck(i, (int)ColumnIndex.Visible) == CheckEnum.Checked) {
                    // No is read as text and parsed; an empty or non-numeric No makes int.Parse
                    // throw a FormatException.
                    list.Add(int.Parse(GetData<string>(i, (int)ColumnIndex.No, "")));
                }
            }

            return list;
        }
        #endregion

        /// <summary>
        /// フレックスグリッドのカラム名・インデックス
        /// </summary>
        public enum ColumnIndex {
            /// <summary>
            /// The values 0 to 4 are used directly as column indexes, so their order must match the
            /// layout that the widths and the row copies assume.
            /// </summary>
            No,
            Visible,
            ZoneColor,
            Type,
            Condition,
        }
    }
}
