/*
 * Shows up to twenty alarm conditions in a C1FlexGrid with one header row. Each data row keeps a
 * Record in its UserData, shows that Record's joined formula in column 1, and keeps its zone
 * colour as the cell style of column 0. Double-clicking a cell or pressing a Condition cell's
 * button opens ConditionSettingForm, writes the rebuilt formula back and raises ChangeCondition.
 * SetList and GetList move Records into and out of the rows, and IsAvailableData checks each
 * operand against a condition list and UnitList. CopyData and PasteData pass a block of rows
 * through the private CopiedData snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using static DataAnalysisSupport.Controls.Conditions.UnitItemControl;
using static DataAnalysisSupport.Databases.ReadTables.MonitorData;

namespace DataAnalysisSupport.Controls.FlexGrids
{
    public partial class AlarmFlexGrid : AbstractFlexGrid
    {
        #region Public - Delegate

        /// <summary>
        /// Signature for ChangeCondition; Set raises it with a null sender and null arguments, so
        /// handlers must not rely on either.
        /// </summary>
        public delegate void ChangeConditionEventHandler(object sender, EventArgs e);

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AlarmFlexGrid()
        {
            // In the designer the constructor returns early, so no handlers, styles or rows are
            // set up.
            if(this.DesignMode == true)
            {
                return;
            }

            this.DoubleClick += new EventHandler(OnDoubleClicked);

            // The named colour styles must exist before any SetCellStyle call looks them up by
            // colour name, so they are registered ahead of Initialize.
            InitializeColorStyles();
            this.Initialize();
        }

        #region Public - Methods - Load & Save

        /// <summary>
        /// Number of alarm rows below the header; it also sets the default row height, and
        /// SetUnitData drops records whose No is above it.
        /// </summary>
        public const int HIGHLIGHT_COUNT = 20;

        /// <summary>
        /// データを初期化します
        /// </summary>
        public void Initialize()
        {
            // Cutting back to the header row alone throws away every data row before fresh ones
            // are added.
            this.Rows.Count = 1;
            this.Rows[0].AllowEditing = false;

            // With the header this gives 21 rows, numbered 0 to 20.
            this.Rows.Count += HIGHLIGHT_COUNT;
            // カーソル規定位置
            this.Select(0, 0);

            // ここが開いてる操作エリアの最初の状態
            this.Rows.DefaultSize = HIGHLIGHT_COUNT;
            this.Cols[(int)ColumnIndex.Condition].Width = 894;
            this.Cols[(int)ColumnIndex.ZoneColor].Width = 50;
            this.Rows.DefaultSize = AlarmFlexGrid.HIGHLIGHT_COUNT;

            // Colors
            this.Styles.Add(AlarmFlexGrid.ColumnType.Name);
            this.Styles[AlarmFlexGrid.ColumnType.Name].DataType = typeof(string);
            // A ComboList of "..." makes C1FlexGrid draw an ellipsis button in each Condition
            // cell, and pressing it calls OnCellButtonClick.
            this.Styles[AlarmFlexGrid.ColumnType.Name].ComboList = "...";

            this.Cols[(int)ColumnIndex.Condition].Style = this.Styles[AlarmFlexGrid.ColumnType.Name];

            this.InitializeColorComboBox(0, ColorComboBox.AlphaColor.ON);

            // Every data row gets an empty Record whose No equals its row index, so later casts of
            // UserData find a Record; the header row gets none.
            for(int i = 1; i < this.Rows.Count; i++)
            {
                this.Rows[i].UserData = new Record(i);
            }
            // Set replaces a null UnitList with an empty list before it opens the dialog.
            this.UnitList = null;
            // The tooltip's Tag holds the row whose text is showing; OnMouseMove depends on it
            // starting out null.
            this._toolTip = new ToolTip() { IsBalloon = true };
        }

        /// <summary>
        /// データのクラスの整合性を確認します
        /// </summary>
        /// <returns></returns>
        public DataInfo IsAvailableData(List<Condition> conditionList)
        {
            DataInfo dataInfo = DataInfo.Available;
            this.Styles.Add(System.Drawing.Color.Red.Name).BackColor = System.Drawing.Color.Red;

            // The header is included, so any red left from an earlier check is cleared before rows
            // are checked again.
            for(int i = 0; i < this.Rows.Count; i++)
            {
                this.SetCellStyle(i, (int)ColumnIndex.Condition, System.Drawing.Color.White.Name);
            }
            // GetList leaves out rows with an empty formula, so those rows find no record and are
            // skipped. Because No equals the row index, the lookup by No maps a record back to its
            // row.
            List<Record> recordList = this.GetList();
            for(int rowCount = 0; rowCount < this.Rows.Count; rowCount++)
            {
                Record record = recordList.Find(alarm => alarm.No == rowCount);
                if(record == null)
                {
                    continue;
                }
                foreach(Record.Condition condition in record.ConditionList)
                {
                    // An operand that isn't already a display name in conditionList is looked up
                    // in UnitList by attribute and item.
                    if(conditionList.Exists(item => item.DispUnitItem == condition.Value1) == false)
                    {
                        string column = "";
                        bool isSucceed = this.PathItemCheck(condition.Value1, out column);
                        if(isSucceed == false)
                        {
                            // Invalid is kept once set, so a later operand that is renumbered
                            // does not hide a failed one.
                            dataInfo = DataInfo.Invalid;
                            this.SetCellStyle(rowCount, (int)ColumnIndex.Condition, System.Drawing.Color.Red.Name);
                        }
                        else
                        {
                            // Raises Available to AutoNumbering but never lowers Invalid. For
                            // example, if Value1 fails and Value2 is then remapped, the result
                            // stays Invalid.
                            dataInfo = (dataInfo == DataInfo.Invalid) ? DataInfo.Invalid : DataInfo.AutoNumbering;
                            // Rewrites the operand inside the row's own Record and refreshes the
                            // cell, so a later GetList returns the renamed operand.
                            condition.Value1 = column;
                            this.SetData(rowCount, (int)ColumnIndex.Condition, record.GetFormula());
                        }
                    }
                    else
                    {
                        // A known operand marks its conditionList entries as needed.
                        this.ConditionItemCheckEx(conditionList, condition.Value1);
                    }
                    // Value2 is checked as an operand only for these two types; for the other
                    // types it is not looked up.
                    if(condition.Type == Record.Condition.ConditionType.MatrixComparison ||
                       condition.Type == Record.Condition.ConditionType.ArithmeticOperations)
                    {
                        if(conditionList.Exists(item => item.DispUnitItem == condition.Value2) == false)
                        {
                            string column = "";
                            bool isSucceed = this.PathItemCheck(condition.Value2, out column);
                            if(isSucceed == false)
                            {
                                dataInfo = DataInfo.Invalid;
                                this.SetCellStyle(rowCount, (int)ColumnIndex.Condition, System.Drawing.Color.Red.Name);
                            }
                            else
                            {
                                dataInfo = (dataInfo == DataInfo.Invalid) ? DataInfo.Invalid : DataInfo.AutoNumbering;
                                condition.Value2 = column;
                                this.SetData(rowCount, (int)ColumnIndex.Condition, record.GetFormula());
                            }
                        }
                        else
                        {
                            this.ConditionItemCheckEx(conditionList, condition.Value2);
                        }
                    }
                }
            }
            return dataInfo;
        }

        /// <summary>
        /// リストの内容を Gridに渡す
        /// </summary>
        /// <param name="list"></param>
        public void SetList(List<Record> list)
        {
            // Each record goes to the row given by its No; rows that no record names keep what
            // they held before.
            list.ForEach(alarm => SetUnitData(alarm));
        }

        /// <summary>
        /// Gridのリストを返す
        /// </summary>
        /// <returns></returns>
        public List<Record> GetList()
        {
            List<Record> list = new List<Record>();
            // Row 0 is the header and has no Record.
            for(int rowCount = 1; rowCount < this.Rows.Count; rowCount++)
            {
                var record = (Record)this.Rows[rowCount].UserData;
                // An empty formula marks an unused row, so it is not returned.
                if(string.IsNullOrEmpty(record.GetFormula()) == false)
                {
                    // ZoneColor is refreshed from column 0's current style. The Record in the list
                    // is the one stored in the row, so a caller who changes it changes the grid.
                    record.ZoneColor = new ColorComboBox.ColorStyle { Name = this.GetCellStyle(rowCount, 0).Name, Color = this.GetCellStyle(rowCount, 0).BackColor, };
                    list.Add(record);
                }
            }
            return list;
        }

        #endregion Public - Methods - Load & Save

        #region Public - Methods - Copy & Paste

        /// <summary>
        /// Snapshot made by CopyData: Col and ColSel are the low and high copied columns, and the
        /// list holds the copied rows' Records from top to bottom.
        /// </summary>
        public class CopiedAlarmData
        {
            public int Col { get; set; }

            public int ColSel { get; set; }

            public List<Record> CopiedRecordList { get; set; }
        }

        /// <summary>
        /// セルをコピーする
        /// </summary>
        public void CopyData()
        {
            this.CopiedData = new CopiedAlarmData();
            this.CopiedData.CopiedRecordList = new List<Record>();
            // The range is put in order whatever the drag direction. Dragging from column 1 to
            // column 0 gives Col 0 and ColSel 1.
            this.CopiedData.Col = this.Col < this.ColSel ? this.Col : this.ColSel;
            this.CopiedData.ColSel = this.Col < this.ColSel ? this.ColSel : this.Col;

            int rowSource = (this.Row < this.RowSel) ? this.Row : this.RowSel;
            int rowSel = (this.Row < this.RowSel) ? this.RowSel : this.Row;

            for(int rowCount = rowSource; rowCount <= rowSel; rowCount++)
            {
                // The row's own Record is added without cloning, and its ZoneColor is overwritten
                // with the current cell colour.
                var rowData = (Record)this.Rows[rowCount].UserData;
                // A row with no colour style is copied as white.
                rowData.ZoneColor = this.GetCellStyle(rowCount, 0) == null ?
                            new ColorComboBox.ColorStyle { Name = System.Drawing.Color.White.Name, Color = System.Drawing.Color.White } :
                            new ColorComboBox.ColorStyle { Name = this.GetCellStyle(rowCount, 0).Name, Color = this.GetCellStyle(rowCount, 0).BackColor };
                this.CopiedData.CopiedRecordList.Add(rowData);
            }
        }

        /// <summary>
        /// アラームのコピー情報をペーストする
        /// </summary>
        /// <returns></returns>
        public bool PasteData()
        {
            if(this.CopiedData == null || this.CopiedData.CopiedRecordList == null)
            {
                return false;
            }
            // Paste only starts when the cursor is in the first copied column, so the copied
            // column range lines up with the target. With columns 0 to 1 copied and the cursor in
            // column 1, it returns false.
            if(this.Col != this.CopiedData.Col)
            {
                return false;
            }
            int rowDes = this.Row; //ペースト開始行
            foreach(var rowData in this.CopiedData.CopiedRecordList)
            {
                // Columns run from high to low, so Condition is pasted before ZoneColor.
                // PasteColorStyle then sees the condition list that was just pasted into the row.
                for(int col = this.CopiedData.ColSel; this.CopiedData.Col <= col; col--)
                {
                    this.PasteData(rowData, rowDes, col);
                }
                // Paste stops at the last row and drops the rest. Three copied rows pasted at row
                // 19 fill rows 19 and 20 only.
                if(rowDes < this.Rows.Count - 1)
                {
                    rowDes++;
                }
                else
                {
                    break;
                }
            }
            return true;
        }

        public void InitializeCopiedData()
        {
            // The new snapshot has a null list, so PasteData returns false until the next
            // CopyData.
            this.CopiedData = new CopiedAlarmData();
        }

        #endregion Public - Methods - Copy & Paste

        #region Protected - Methods

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // On the header or outside the Condition column the tooltip is cleared, but only once,
            // when Tag still holds a row.
            if(this.MouseRow < 1 || this.MouseCol != (int)ColumnIndex.Condition)
            {
                if(this._toolTip.Tag != null)
                {
                    this._toolTip.Tag = null;
                    this._toolTip.SetToolTip(this, null);
                }
                return;
            }
            // The tooltip text is replaced only when the mouse moves to another row, not on every
            // move within the same row.
            if(this._toolTip.Tag == null || (int)this._toolTip.Tag != this.MouseRow)
            {
                this._toolTip.Hide(this);
                this._toolTip.Tag = this.MouseRow;
                // The cell text has its formula separators replaced for display; the cell itself
                // is not changed.
                this._toolTip.SetToolTip(this, this.GetData<string>(this.MouseRow, this.MouseCol, "").Replace(AlarmFlexGrid.FormulaSeparator, AlarmFlexGrid.ToolTipSeparator));
            }
        }

        #endregion Protected - Methods

        #region Private - Methods

        /// <summary>
        /// アラームの表示色を初期化します
        /// </summary>
        private void InitializeColorStyles()
        {
            // Adds White and one style per palette colour, each named after its colour, so code
            // elsewhere can set a zone colour by name.
            var CBox = new ColorComboBox();
            this.Styles.Add(System.Drawing.Color.White.Name).BackColor = System.Drawing.Color.White;
            for(int count = 0; count < CBox.GetColorCount(); count++)
            {
                var colorStyle = ColorComboBox.GetColorStyle(count, ColorComboBox.AlphaColor.ON);
                this.Styles.Add(colorStyle.Name).BackColor = colorStyle.Color;
            }
        }

        private void OnDoubleClicked(object sender, EventArgs e)
        {
            // Opens the condition dialog for the current cell.
            this.Set(this.Col, this.Row);
        }

        protected override void OnCellButtonClick(RowColEventArgs e)
        {
            base.OnCellButtonClick(e);
            // Reached from the "..." button set on the Condition column in Initialize.
            this.Set(e.Col, e.Row);
        }

        /// <summary>
        /// 条件設定を行います
        /// </summary>
        /// <param name="colSet"></param>
        /// <param name="rowSet"></param>
        private void Set(int colSet, int rowSet)
        {
            // Lets the dialog open before any unit list has been assigned.
            if(this.UnitList == null)
            {
                this.UnitList = new List<UnitFlexGrid.Record>();
            }

            var record = (Record)this.Rows[rowSet].UserData;
            // The dialog is given the row Record's own ConditionList, and after OK the formula is
            // rebuilt from that same list.
            Forms.ConditionSettingForm conditionSettingForm = new Forms.ConditionSettingForm(this.UnitList, record.ConditionList);
            if(conditionSettingForm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string dispFormula = record.GetFormula();
            this.SetData(rowSet, colSet, dispFormula);
            // A row with no colour style gets palette entry rowSet - 1, so row 1 takes entry 0; an
            // empty formula always sets white.
            if(this.GetCellStyle(rowSet, 0) == null)
            {
                this.SetCellStyle(rowSet, 0, string.IsNullOrEmpty(dispFormula) ? System.Drawing.Color.White.Name : ColorComboBox.GetColorStyle(rowSet - 1, ColorComboBox.AlphaColor.ON).Name);
            }
            else
            {
                this.SetCellStyle(rowSet, 0, string.IsNullOrEmpty(dispFormula) ? System.Drawing.Color.White.Name : this.GetCellStyle(rowSet, 0).Name);
            }

            if(this.ChangeCondition != null)
            {
                this.ChangeCondition(null, null);
            }
        }

        /// <summary>
        /// Builds a UnitItemControl.Record from the stored operand and returns the DispUnitItem of
        /// the first unit whose Attribute and Item both match. On a miss it returns false and an
        /// empty outValue. UnitList must be non-null here.
        /// </summary>
        private bool PathItemCheck(string value, out string outValue)
        {
            bool isSucceed = false;
            outValue = "";

            Conditions.UnitItemControl.Record item = new Conditions.UnitItemControl.Record(value);
            if(item != null)
            {
                for(int i = 0; i < this.UnitList.Count; i++)
                {
                    if(item.Attribute == this.UnitList[i].UnitInfo.Attribute &&
                        item.Item == this.UnitList[i].UnitInfo.Item)
                    {
                        outValue = this.UnitList[i].UnitInfo.DispUnitItem;
                        isSucceed = true;
                        break;
                    }
                }
            }
            return isSucceed;
        }

        private void ConditionItemCheckEx(List<Condition> conditionList, string value)
        {
            string value2 = value;
            // Sets Need to true on every entry whose DispUnitItem matches value and whose Need is
            // false.
            conditionList.FindAll(item => item.Need == false && item.DispUnitItem == value2).ForEach(item => item.Need = true);
        }

        /// <summary>
        /// アラームの情報を貼り付けします）
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="rowDes"></param>
        /// <param name="colCopy"></param>
        private void PasteData(Record rowData, int rowDes, int colCopy)
        {
            // Only the two known columns paste anything; any other column index is ignored.
            switch (colCopy)
            {                
                case (int)ColumnIndex.Condition:
                    PasteFormulaData(rowData, rowDes);
                    break;
                case (int)ColumnIndex.ZoneColor:
                    PasteColorStyle(rowData, rowDes);
                    break;
                default:
                    break;
            }
        }

        private void PasteFormulaData(Record rowData, int rowDes)
        {
            // Column 1 is the Condition column.
            this.SetData(rowDes, 1, rowData.GetFormula());            
            // A new Record numbered by the destination row keeps No equal to the row index. The
            // condition list is new, but it holds the same Condition objects as the source.
            this.Rows[rowDes].UserData =
                new Record(rowDes)
                {
                    ConditionList = new List<Record.Condition>(rowData.ConditionList),
                };
            // Only a row with no colour style gets a default: white for an empty formula,
            // otherwise the palette entry for its row.
            if(this.GetCellStyle(rowDes, 0) == null)
            {
                this.SetCellStyle(rowDes, 0, string.IsNullOrEmpty(rowData.GetFormula()) ? System.Drawing.Color.White.Name : ColorComboBox.GetColorStyle(rowDes - 1, ColorComboBox.AlphaColor.ON).Name);
            }
        }

        /// <summary>
        /// Loadで使用する
        /// </summary>
        private void SetUnitData(Record data)
        {
            // Records numbered above twenty have no row and are skipped.
            if(data.No > HIGHLIGHT_COUNT)
            {
                return;
            }
            this.SetData(data.No, (int)ColumnIndex.Condition, data.GetFormula());
            this.SetCellStyle(data.No, (int)ColumnIndex.ZoneColor, data.ZoneColor.Name);
            this.Rows[data.No].UserData = data;
        }

        private void PasteColorStyle(Record rowData, int rowDes)
        {
            // A white source colour doesn't overwrite a row that already has conditions. Any other
            // colour, or any colour on an empty row, is applied.
            if (this.Rows[rowDes].UserData != null &&
                ((Record)this.Rows[rowDes].UserData).ConditionList.Count > 0)
            {
                if (rowData.ZoneColor.Name == System.Drawing.Color.White.Name)
                {
                    return;
                }
            }
            this.SetCellStyle(rowDes, (int)ColumnIndex.ZoneColor, rowData.ZoneColor.Name);
        }

        #endregion Private - Methods

        #region Enum

        /// <summary>
        /// Values are C1FlexGrid column indexes.
        /// </summary>
        private enum ColumnIndex
        {
            ZoneColor = 0,
            Condition = 1,
        }

        #endregion // Enum

        #region Properties

        private ToolTip _toolTip;

        private List<UnitFlexGrid.Record> _unitList;
        public List<UnitFlexGrid.Record> UnitList
        {
            get { return _unitList; }
            set { _unitList = value; }
        }

        private CopiedAlarmData _copied;
        private CopiedAlarmData CopiedData
        {
            get { return _copied; }
            set { _copied = value; }
        }

        #endregion // Properties

        /// <summary>
        /// Results of IsAvailableData.
        /// </summary>
        public enum DataInfo
        {
            Available = 0, Invalid = 1, AutoNumbering = 2
        }

        public event ChangeConditionEventHandler ChangeCondition;

        #region Record

        /// <summary>
        /// One alarm row. No equals its grid row index, ConditionList holds the conditions shown
        /// joined together, and ZoneColor starts white.
        /// </summary>
        public class Record
        {
            public int No { get; set; }

            public List<Record.Condition> ConditionList { get; set; }

            public ColorComboBox.ColorStyle ZoneColor { get; set; }

            public Record(int no)
            {
                this.No = no;
                this.ConditionList = new List<Record.Condition>();
                this.ZoneColor = new ColorComboBox.ColorStyle { Color = System.Drawing.Color.White, Name = System.Drawing.Color.White.Name };
            }

            /// <summary>
            /// 条件の表示用論理式を返す
            /// </summary>
            /// <returns></returns>
            public string GetFormula()
            {
                // Joins each condition's display formula with FormulaSeparator. An empty
                // ConditionList gives an empty string, which GetList and Set treat as an unused
                // row.
                var formula = new StringBuilder();
                this.ConditionList.ForEach(condition =>
                {
                    if(formula.Length > 0)
                    {
                        formula.Append(AlarmFlexGrid.FormulaSeparator);
                    }
                    formula.Append(condition.GetDispFormula());
                });
                return formula.ToString();
            }

            public class Condition
            {
                public ConditionType Type { get; set; }

                public int No { get; set; }

                public string DispPatternName { get; set; }

                public string Value1 { get; set; }

                public string Value2 { get; set; }

                public string Value3 { get; set; }

                public string Condition1 { get; set; }

                public string Condition2 { get; set; }

                public string Condition3 { get; set; }

                /// <summary>
                /// Comparison and MatrixComparison fill their formats with the same three fields.
                /// ArithmeticOperations adds Condition2 and Value3, and the change types return an
                /// empty string.
                /// </summary>
                public string GetFormula()
                {
                    switch (this.Type)
                    {
                        case ConditionType.Comparison:
                            return string.Format(AlarmFlexGrid.ComparisonFormat, this.Value1, this.Condition1, this.Value2);
                        case ConditionType.MatrixComparison:
                            return string.Format(AlarmFlexGrid.MatrixComparisonFormat, this.Value1, this.Condition1, this.Value2);
                        case ConditionType.ArithmeticOperations:
                            return string.Format(AlarmFlexGrid.ArithmeticFormat, this.Value1, this.Condition1, this.Value2, this.Condition2, this.Value3);
                        default:
                            return string.Empty;
                    }
                }

                /// <summary>
                /// Compares an already computed column against a threshold. ArithmeticOperations
                /// uses Condition2 and Value3, while the change types use Condition1 and Value2.
                /// </summary>
                public string GetFormula(string column_cal)
                {
                    switch (this.Type)
                    {
                        case ConditionType.ArithmeticOperations:
                            return string.Format(AlarmFlexGrid.ComparisonFormat, column_cal, this.Condition2, this.Value3);
                        case ConditionType.AmountOfChange:
                        case ConditionType.RateOfChange:
                            return string.Format(AlarmFlexGrid.ComparisonFormat, column_cal, this.Condition1, this.Value2);
                        default:
                            return string.Empty;
                    }
                }

                /// <summary>
                /// Only ArithmeticOperations has a calculation, built from Value1, Condition1 and
                /// Value2 with MatrixComparisonFormat; the comparison types return an empty string.
                /// </summary>
                public string GetCalculationFormula()
                {
                    switch (this.Type)
                    {
                        case ConditionType.Comparison:
                        case ConditionType.MatrixComparison:
                            return "";
                        case ConditionType.ArithmeticOperations:
                            return string.Format(AlarmFlexGrid.MatrixComparisonFormat, this.Value1, this.Condition1, this.Value2);
                        default:
                            return string.Empty;
                    }
                }

                /// <summary>
                /// Only AmountOfChange uses the column_t1 form; any other type returns an empty
                /// string.
                /// </summary>
                public string GetCalculationFormula(string column_t1)
                {
                    if(this.Type == ConditionType.AmountOfChange)
                    {
                        return string.Format(AlarmFlexGrid.AmountOfChangeFormat, this.Value1, column_t1);
                    }
                    return string.Empty;
                }

                /// <summary>
                /// Only RateOfChange uses the two-column form; any other type returns an empty
                /// string.
                /// </summary>
                public string GetCalculationFormula(string column_t1, string column_t2)
                {
                    if(this.Type == ConditionType.RateOfChange)
                    {
                        return string.Format(AlarmFlexGrid.RateOfChangeFormat, this.Value1, column_t1, column_t2);
                    }
                    return string.Empty;
                }

                public string GetDispFormula()
                {
                    switch (this.Type)
                    {
                        case ConditionType.Comparison:
                            // A Comparison shows DispPatternName instead of Value2 whenever one is
                            // set.
                            return string.Format(AlarmFlexGrid.ComparisonFormat, this.Value1, this.Condition1, string.IsNullOrEmpty(this.DispPatternName) ? this.Value2 : this.DispPatternName);
                        case ConditionType.AmountOfChange:
                        case ConditionType.RateOfChange:
                            // The change types are written out here because GetFormula returns an
                            // empty string for them.
                            return string.Format(AlarmFlexGrid.ComparisonFormat, this.Value1, this.Condition1, this.Value2);
                        default:
                            return this.GetFormula();
                    }
                }

                public static List<string> GetConditionTypeNameList()
                {
                    List<string> list = new List<string>();
                    // Enum.GetValues returns values in ascending order and only Formula is
                    // skipped. None is kept, and its name is the empty string, so the list starts
                    // with "".
                    foreach(ConditionType type in Enum.GetValues(typeof(ConditionType)))
                    {
                        if(type != ConditionType.Formula)
                        {
                            list.Add(GetConditionTypeName(type));
                        }
                    }
                    return list;
                }

                /// <summary>
                /// Matches the enum identifier, not the resource display name; an unknown name
                /// gives None.
                /// </summary>
                public static ConditionType GetFavoriteConditionType(string typeName)
                {
                    foreach(ConditionType type in Enum.GetValues(typeof(ConditionType)))
                    {
                        if(type.ToString() == typeName)
                        {
                            return type;
                        }
                    }
                    return ConditionType.None;
                }

                public static ConditionType GetConditionType(string typeName)
                {
                    ConditionType type = ConditionType.None;
                    // On a miss TryGetValue sets type to default(ConditionType), which is None. A
                    // null typeName throws ArgumentNullException.
                    _conditionTypeDictionary.TryGetValue(typeName, out type);
                    return type;
                }

                public static string GetConditionTypeName(ConditionType type)
                {
                    switch (type)
                    {
                        case ConditionType.Comparison:
                            return DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_Comparison;
                        case ConditionType.MatrixComparison:
                            return DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_MatrixComparison;
                        case ConditionType.ArithmeticOperations:
                            return DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_FourArithmeticOperations;
                        case ConditionType.AmountOfChange:
                            return DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_AmountOfChange;
                        case ConditionType.RateOfChange:
                            return DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_RateOfChange;
                        default:
                            return "";
                    }
                }

                /// <summary>
                /// Maps the resource display names back to types. It is the reverse of
                /// GetConditionTypeName and has no entry for None or Formula.
                /// </summary>
                private static Dictionary<string, ConditionType> _conditionTypeDictionary = new Dictionary<string, ConditionType>()
                {
                    { DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_Comparison, ConditionType.Comparison },
                    { DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_MatrixComparison, ConditionType.MatrixComparison },
                    { DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_FourArithmeticOperations, ConditionType.ArithmeticOperations },
                    { DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_AmountOfChange, ConditionType.AmountOfChange },
                    { DataAnalysisSupport.Properties.Resources.AlarmZoneInfoManager_RateOfChange, ConditionType.RateOfChange },
                };

                public enum ConditionType
                {
                    None = 0,
                    Comparison = 1,
                    MatrixComparison = 2,
                    ArithmeticOperations = 3,
                    AmountOfChange = 4,
                    RateOfChange = 5,
                    /// <summary>
                    /// Formula has no display name, and none of the formula methods has a case for
                    /// it.
                    /// </summary>
                    Formula = 6,
                }
            }
        }

        #endregion // Record

    }
}
