/*
 * Shows analysis records in a read-only C1FlexGrid. There is one row per record below two header
 * rows, and one column per extraction condition after two leading columns that hold each record's
 * date-time and record number. The constructor registers named cell styles for every alarm zone
 * plus gray and white. The Load handler then builds the header from the conditions, hides columns
 * whose condition has no chart, and writes each unit value into the visible column that matches
 * its position. Each unit cell's style depends on how many of its alarm numbers appear in
 * AlarmList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using C1.Win.C1FlexGrid;

using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using DataAnalysisSupport.Databases.ReadTables;
using static DataAnalysisSupport.Databases.ReadTables.MonitorData;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// スプレッドシートフォームクラス。
    /// </summary>
    public class SpreadSheetForm : AbstractForm
    {
        #region Enumerations

        /// <summary>
        /// 行インデックス種類。
        /// </summary>
        private enum RowIndex
        {
            /// <summary>
            /// 日時。
            /// </summary>
            DateTime = 0,

            /// <summary>
            /// 記録番号。
            /// </summary>
            RecordNo = 1,

            /// <summary>
            /// ユニットデータ。
            /// </summary>
            UnitData = 2
        }

        /// <summary>
        /// 列インデックス種類。
        /// </summary>
        private enum ColumnIndex
        {
            /// <summary>
            /// ユニット。
            /// </summary>
            Unit = 0,

            /// <summary>
            /// アイテム。
            /// </summary>
            Item = 1
        }

        #endregion

        #region Fields

        /// <summary>
        /// ヘッダ行数。
        /// </summary>
        private const int HeaderRowCount = 2;

        /// <summary>
        /// ヘッダ列数。
        /// </summary>
        private const int HeaderColumnCount = 2;

        /// <summary>
        /// 複数警報該当時の背景色。
        /// </summary>
        private static Color Gray = Color.Gray;

        /// <summary>
        /// デザイナ用コンテナ。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// スプレッドシート。
        /// </summary>
        private C1FlexGrid _flxGrid;

        /// <summary>
        /// 閉じるボタン。
        /// </summary>
        private Button _btnClose;

        /// <summary>
        /// スクロール位置保持チェックボックス。
        /// </summary>
        private CheckBox _chkScroll;

        #endregion

        #region ctor

        /// <summary>
        /// コンストラクタ。
        /// </summary>


        public SpreadSheetForm(
                              List<Condition> conditionList,
                              List<ChartForm.AnalysRecord> analysList,
                              List<Record> alarmZoneInfotList)
        {
            // Must run first, because it creates the grid, button and checkbox used by the
            // following lines and by CreateAlarmStyle, and it attaches the Load and Click
            // handlers.
            this.InitializeComponent();    // フォームデザイナ管理メソッド。            


            // 摘出条件リスト
            this.ConditionList = conditionList;

            // 取得済み解析データレコードリスト
            this.AnalysList = analysList;

            // 入力不可
            this._flxGrid.AllowEditing = false;


            // 警報ゾーン情報
            this.CreateAlarmStyle(alarmZoneInfotList);
            // Kept so that CreateUnitAlarmStyle can match each unit's alarm numbers against these
            // records when Load or SetColor runs.
            this.AlarmList = alarmZoneInfotList;
        }

        #endregion

        #region Events

        /// <summary>
        /// 当該フォームのロード時に呼び出されるイベントメソッド。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト。呼出元による定義なし。</param>
        /// <param name="e">イベント引数クラスのインスタンス。コントロールによる定義済み。</param>
        private void SpreadSheetForm_Load(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // The header must be built before the data loop, because it sets the row and column
            // counts and the column visibility that the loop relies on.
            this.InitializeHeader();

            try
            {
                // Each record i goes to grid row 2 + i, so the third record (i = 2) lands in row
                // 4, below the two header rows.
                for(int analysisDataIndex = 0; analysisDataIndex < this.AnalysList.Count; analysisDataIndex++)
                {
                    int rowIndex = (int) RowIndex.UnitData + analysisDataIndex;

                    // In data rows, column 0 holds the record's date-time, formatted with the
                    // resource format string, and column 1 holds its record number.
                    this._flxGrid[rowIndex, (int) ColumnIndex.Unit] = this.AnalysList[analysisDataIndex].DateTime.ToString(Resources.DateTimeFormat);
                    this._flxGrid[rowIndex, (int) ColumnIndex.Item] = this.AnalysList[analysisDataIndex].RecordNo.ToString();

                    for(int unitItemIndex = 0; unitItemIndex < this.AnalysList[analysisDataIndex].UnitItemList.Count; unitItemIndex++)
                    {
                        // 表示状態にあるユニットを取り出す。
                        // 検出条件の順に解析データ中のユニットが並んでいるよう、
                        // 検出条件表示状態列インデックスを算出する。
                        int columnIndex = (int) ColumnIndex.Item;
                        int visibleCount = 0;
                        // Walks right from column 1 until it has passed unitItemIndex + 1 visible
                        // columns, so unit items map onto visible condition columns in order.
                        // Example: with conditions in columns 2, 3 and 4 and column 3 hidden, item
                        // 0 goes to column 2, and item 1 skips column 3 and goes to column 4.
                        for(; visibleCount != unitItemIndex + 1; )
                        {
                            columnIndex++;    //update clolumnIndex.
                            if(this._flxGrid.Cols[columnIndex].Visible)
                                visibleCount++;
                        }

                        UnitFlexGrid.Record unit = this.AnalysList[analysisDataIndex].UnitItemList[unitItemIndex];
                        // A null entry leaves its cell empty and unstyled.
                        if(unit != null)
                        {
                            // The style is set before the value. The displayed text is the pattern
                            // name when one is set, otherwise the raw unit value.
                            this.CreateUnitAlarmStyle(unitInfo: unit.UnitInfo, rowIndex: rowIndex, columnIndex: columnIndex);

                            // 表示パターン名が設定されている場合は、表示パターン名を使用する。
                            if(!string.IsNullOrEmpty(value: unit.UnitInfo.DispPatternName))
                                this._flxGrid[rowIndex, columnIndex] = unit.UnitInfo.DispPatternName;

                            // 設定されていない場合は、ユニットの値を使用する。
                            else this._flxGrid[rowIndex, columnIndex] = unit.Value;
                        }
                    }
                }
            }
            catch(System.OutOfMemoryException ex)
            {
                // On running out of memory the load stops, the message is logged and the error
                // form is shown; rows already filled stay in the grid.
                LogManager.Error(ex.Message);

                // F00501：メモリオーバー
                MessageForm.Show(code: MessageForm.MessageCode.E501);
            }
        }

        /// <summary>
        /// 閉じるボタンのクリック時に呼び出されるイベントメソッド。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト。インスタンス。</param>
        /// <param name="e">イベント引数クラスのインスタンス。定義なし(EventArgs.Empty)。</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.Close();
        }

        #endregion

        #region Properties

        /// <summary>
        /// 警報ZoneInfoを取得または設定する。
        /// </summary>
        public List<Record> AlarmList { get; set; }

        /// <summary>
        /// 摘出条件リストを取得または設定する。
        /// </summary>
        private List<Condition> ConditionList { get; set; }

        /// <summary>
        /// 取得済み解析データレコードリストを取得または設定する。
        /// </summary>
        private List<ChartForm.AnalysRecord> AnalysList { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// スプレッドシートの選択行を移動する。
        /// </summary>
        public void SetSelectRow(int col, int row)
        {
            // Calls made after the form has been disposed are ignored.
            if(this.IsDisposed)
                return;

            try
            {
                // Suspends grid repainting so that the selection and the scroll restore appear as
                // one change; EndUpdate in the finally block resumes it even if Select throws.
                this._flxGrid.BeginUpdate();

                int leftScrollPosition;
                // The horizontal offset is captured before Select, because selecting can scroll
                // the grid to bring the cell into view.
                leftScrollPosition = this._flxGrid.ScrollPosition.X;

                // Selection is skipped while the form is hidden or when row or col is at or past
                // the grid's counts; the horizontal position is still restored below.
                if(this.Visible &&
                    row < this._flxGrid.Rows.Count &&
                   col < this._flxGrid.Cols.Count)
                    this._flxGrid.Select(row, col);


                // With the checkbox ticked, only the horizontal offset is put back. The vertical
                // position set by Select is kept, so the selected row stays in view.
                if(this._chkScroll.Checked)
                    this._flxGrid.ScrollPosition = new Point(leftScrollPosition, this._flxGrid.ScrollPosition.Y);
            }
            finally
            {
                this._flxGrid.EndUpdate();
            }
        }
        
        /// <summary>
        /// 各セルに警報色を設定する。
        /// </summary>
        public void SetColor()
        {
            // Same disposed check as in SetSelectRow.
            if(this.IsDisposed)
                return;

            // Re-applies alarm styles to every data cell using the same row and visible-column
            // mapping as the Load handler, without changing any cell values.
            for(int analysisDataIndex = 0; analysisDataIndex < this.AnalysList.Count; analysisDataIndex++)
            {
                int rowIndex = (int) RowIndex.UnitData + analysisDataIndex;
                for(int unitItemIndex = 0; unitItemIndex < this.AnalysList[analysisDataIndex].UnitItemList.Count; unitItemIndex++)
                {
                    // 表示状態にあるユニットを取り出す。
                    // 検出条件の順に解析データ中のユニットが並んでいるよう、
                    // 検出条件表示状態列インデックスを算出する。
                    int columnIndex = (int) ColumnIndex.Item;
                    int visibleCount = 0;
                    for(; visibleCount != unitItemIndex + 1; )
                    {
                        columnIndex++;    //update columnIndex.
                        if(this._flxGrid.Cols[columnIndex].Visible)
                            visibleCount++;
                    }

                    UnitFlexGrid.Record unit = this.AnalysList[analysisDataIndex].UnitItemList[unitItemIndex];
                    // Only the style is updated here; null entries are skipped, as in Load.
                    if(unit != null)
                        this.CreateUnitAlarmStyle(unitInfo: unit.UnitInfo, rowIndex: rowIndex, columnIndex: columnIndex);
                }
            }
        }

        /// <summary>
        /// ヘッダを初期化する。
        /// </summary>
        private void InitializeHeader()
        {
            // Widths for the date-time and record-number columns.
            this._flxGrid.Cols[(int) ColumnIndex.Unit].Width = 130;
            this._flxGrid.Cols[(int) ColumnIndex.Item].Width = 60;

            // One column per condition after the two leading columns; for example, 4 conditions
            // give 6 columns.
            this._flxGrid.Cols.Count = HeaderColumnCount + this.ConditionList.Count;
            // Two header rows plus one row per record; for example, 5 records give 7 rows.
            this._flxGrid.Rows.Count = (int) RowIndex.UnitData + this.AnalysList.Count;

            for (int conditionIndex = 0; conditionIndex < this.ConditionList.Count; conditionIndex++)
            {
                // ユニット ＞ 項目のフォーマットなので、ユニットと項目にわけて格納する。
                Regex regex = new Regex(pattern: StringTable.GetTextAt6514Len52());
                // The condition's display text is split by the pattern into two named groups. The
                // first group fills header row 0 and the second fills header row 1 of that
                // condition's column.
                Match match = regex.Match(input: this.ConditionList[index: conditionIndex].DispUnitItem);

                // When the text does not match, both header cells stay empty and the column's
                // visibility is left as it was.
                if (match.Success)
                {
                    this._flxGrid[(int) RowIndex.DateTime,
                                  HeaderColumnCount + conditionIndex] = match.Groups[groupname: StringTable.GetTextAt464Len8()].Value;

                    this._flxGrid[(int) RowIndex.RecordNo,
                                  HeaderColumnCount + conditionIndex] = match.Groups[groupname: StringTable.GetTextAt16Len8()].Value;


                    // Columns for conditions with a ChartNo of 0 or less are hidden, and the
                    // visible-column walk in Load and SetColor then skips them.
                    this._flxGrid.Cols[HeaderColumnCount + conditionIndex].Visible = (this.ConditionList[index: conditionIndex].ChartNo > 0);
                }
            }
        }

        /// <summary>
        /// 警報ゾーン情報に基づいて、
        /// 文字列描画関連オブジェクトであるC1.Win.C1FlexGrid.CellStyle オブジェクトを作成し、
        /// C1.Win.C1FlexGrid.C1FlexGrid の Styles メソッドで返されるコレクションに加える。
        /// </summary>
        /// <param name="alarmZoneInfo">警報ゾーン情報リスト。</param>
        private void CreateAlarmStyle(List<Record> alarmZoneInfo)
        {
            // 警報が含まれない場合や警報Noを設定していない場合でも、スキップしてWhiteスタイルは必ず作る。
            this._flxGrid.Styles.Add(name: Color.Gray.Name).BackColor = Gray;
            // The gray and white styles are registered regardless of the alarm list, because
            // CreateUnitAlarmStyle applies them by these names to multi-alarm and no-alarm cells.
            this._flxGrid.Styles.Add(name: Color.White.Name).BackColor = Color.White;

            // Adds one style per alarm record, named by its number as text and using the zone
            // color as background; CreateUnitAlarmStyle picks it by the same name.
            alarmZoneInfo.ForEach(action: alarm => this._flxGrid.Styles.Add(name: alarm.No.ToString()).BackColor = alarm.ZoneColor.Color);
        }

        /// <summary>
        /// 単位警報情報に基づいて、
        /// 指定セルに警報ゾーンの文字描画スタイルを設定する。
        /// </summary>
        /// <param name="unitInfo">ユニット情報レコード。</param>
        /// <param name="rowIndex">行インデックス。</param>
        /// <param name="columnIndex">列インデックス。</param>
        private void CreateUnitAlarmStyle(MonitorUnitInfo.UnitInfoRecord unitInfo, int rowIndex, int columnIndex)
        {
            MonitorUnitInfo.UnitInfoRecord record = unitInfo;
            // A unit with no alarm numbers returns here and keeps the cell's current style. A unit
            // whose numbers match nothing is set to white instead.
            if(record.AlarmNoList.Count <= 0)
                return;

            // Example: for unit numbers {3, 7} with AlarmList holding only 3, this list becomes
            // [3] and the style is "3". If AlarmList holds both, the list has two entries and the
            // cell is gray; if it holds neither, the cell is white.
            List<int> alarmNoList = new List<int>();

            // ユニット警報Noリストに記録されているNoをアラームゾーン警報情報リストから探し、alarmNoList に格納する。
            this.AlarmList.ForEach(action: alarm =>
                                                    {
                                                        // Collects each AlarmList entry whose number is in
                                                        // the unit's list, so a number repeated in AlarmList
                                                        // is added once per entry and counts toward the gray
                                                        // case.
                                                        if(record.AlarmNoList.Contains(alarm.No))
                                                            alarmNoList.Add(alarm.No);
                                                    });

            // 2警報以上該当する場合は灰色とする。
            if(1 < alarmNoList.Count)
                this._flxGrid.SetCellStyle(rowIndex, columnIndex, Color.Gray.Name);

            // 1警報該当する場合はアラームゾーン色とする。
            else if(1 == alarmNoList.Count)
                this._flxGrid.SetCellStyle(rowIndex, columnIndex, alarmNoList[0].ToString());

            // 該当しない場合は白とする。
            else this._flxGrid.SetCellStyle(rowIndex, columnIndex, Color.White.Name);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing is true and the container
            // exists; base.Dispose then releases the form itself.
            if(disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームデザイナ管理メソッド。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpreadSheetForm));
            this._chkScroll = new CheckBox();
            this._btnClose = new Button();
            this._flxGrid = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize) this._flxGrid).BeginInit();
            this.SuspendLayout();

            // _chkScroll
            resources.ApplyResources(this._chkScroll, StringTable.GetTextAt5836Len30());
            this._chkScroll.Name = StringTable.GetTextAt5836Len30();
            this._chkScroll.UseVisualStyleBackColor = true;

            // _btnClose
            resources.ApplyResources(this._btnClose, StringTable.GetTextAt2510Len22());
            this._btnClose.Name = StringTable.GetTextAt2510Len22();
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new EventHandler(this.CloseButton_Click);

            // _flxGrid
            this._flxGrid.AllowDragging = AllowDraggingEnum.None;
            this._flxGrid.AllowEditing = false;
            this._flxGrid.AllowSorting = AllowSortingEnum.None;
            resources.ApplyResources(this._flxGrid, StringTable.GetTextAt1650Len20());
            this._flxGrid.FocusRect = FocusRectEnum.None;
            this._flxGrid.Name = StringTable.GetTextAt1650Len20();
            this._flxGrid.Rows.Count = 2;
            this._flxGrid.Rows.DefaultSize = 18;
            this._flxGrid.Rows.Fixed = 2;
            this._flxGrid.SelectionMode = SelectionModeEnum.Row;
            this._flxGrid.ShowSort = false;

            // SpreadSheetForm
            resources.ApplyResources(this, StringTable.GetTextAt9004Len10());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._chkScroll);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._flxGrid);
            this.Name = StringTable.GetTextAt5358Len30();
            this.Load += new EventHandler(this.SpreadSheetForm_Load);
            ((System.ComponentModel.ISupportInitialize) this._flxGrid).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
