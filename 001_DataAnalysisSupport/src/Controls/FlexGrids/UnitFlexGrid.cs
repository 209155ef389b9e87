/*
 * Keeps an editable list of up to 300 data series in a C1FlexGrid, each data row pairing a display
 * unit and data item from the DatabaseManager unit table with a chart number, axis and line colour
 * chosen from drop-down column editors. Initialize builds the columns and editors, and the item
 * drop-down is rebuilt on entering an item cell because its choices depend on that row's unit.
 * SetList writes records into rows, and GetList and GetConditionList read visible, complete rows
 * back against the database tables. CopyData stores a selected block that PasteData writes at the
 * cursor with per-column rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Databases.ReadTables;
using static DataAnalysisSupport.Databases.ReadTables.MonitorUnitInfo;
using static DataAnalysisSupport.Databases.ReadTables.MonitorDataNameInfo;
using DataAnalysisSupport.Forms;
using static DataAnalysisSupport.Databases.ReadTables.MonitorData;

namespace DataAnalysisSupport.Controls.FlexGrids
{
    /// <summary>
    /// Row 0 is the header and data rows run from 1 to MAX_ROW; every per-row method reads and
    /// writes cells by ColumnIndex.
    /// </summary>
    public class UnitFlexGrid : AbstractFlexGrid
    {
        /// <summary>
        /// Column positions in grid order; Initialize sets the column count from the number of
        /// members, so adding a member adds a column.
        /// </summary>
        private enum ColumnIndex : int
        {
            Unit,
            Item,
            ChartNo,
            Axis,
            LineColor,
        }

        /// <summary>
        /// Highest chart number offered by the chart-number drop-down; rows up to this number get
        /// their own row number as a default chart, later rows get the no-chart text.
        /// </summary>
        public const int CHART_COUNT = 60;
        /// <summary>
        /// Number of data rows below the header; Initialize adds exactly this many, and SetList and
        /// GetEnableRowList never go beyond it.
        /// </summary>
        private const int MAX_ROW = 300;
        private const int MAX_CHART_NO = CHART_COUNT;
        /// <summary>
        /// Largest number of visible series IsAvailableData accepts on one chart number; a ninth
        /// series on the same chart makes it fail.
        /// </summary>
        private const int MAX_CHART_COUNT = 8;

        /// <summary>
        /// Raised with null sender and arguments after every unit or item change, right after
        /// UnitItemChanged.
        /// </summary>
        public event ChangeConditionEventHandler ChangeCondition;

        public event EventHandler UnitItemChanged;
        /// <summary>
        /// Called by the unit and item drop-downs; raises UnitItemChanged with the drop-down as
        /// sender, then ChangeCondition with no arguments.
        /// </summary>
        protected virtual void OnUnitItemChanged(object sender, EventArgs e)
        {
            if (UnitItemChanged != null)
            {
                UnitItemChanged(sender, e);
            }

            if (ChangeCondition != null)
            {
                ChangeCondition(null, null);
            }
        }

        public event EventHandler ChartNoChanged;
        /// <summary>
        /// Called by the item and chart-number drop-downs, so choosing a new item also counts as a
        /// chart-number change because it sets a default chart number.
        /// </summary>
        protected virtual void OnChartNoChanged(object sender, EventArgs e)
        {
            if (ChartNoChanged != null)
            {
                ChartNoChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Defaults given to a row when an item is chosen, when an item is pasted into a row with
        /// blank cells, or when SetList adds records with consecutive numbering.
        /// </summary>
        private static Color _defaultColor = Color.DarkBlue;
        private static int _defaultAxis = 1;

        /// <summary>
        /// Snapshot taken by CopyData and consumed by PasteData; null until the first copy or
        /// InitializeCopiedData.
        /// </summary>
        private CopiedUnitData CopiedData { get; set; }

        /// <summary>
        /// Registers the colour styles first, then builds an empty grid with no connection
        /// addresses, so the unit drop-down holds only the blank entry until Initialize or
        /// InitializeUnitComboBox is called with real addresses.
        /// </summary>
        public UnitFlexGrid()
        {
            InitColorComboBoxStyle();
            Initialize(new List<string>());
        }

        /// <summary>
        /// The item drop-down is one editor shared by all rows, so on entering an item cell of a
        /// data row it is rebuilt with the items of that row's unit; for a blank unit it ends up
        /// empty.
        /// </summary>
        protected override void OnEnterCell(EventArgs e)
        {
            base.OnEnterCell(e);

            //単位、データ名左端以外は何もしない
            if (Col != (int)ColumnIndex.Item || Row < 1)
            {
                return;
            }

            SetItemComboBox(GetData<string>(Row, (int)ColumnIndex.Unit, ""));
        }

        /// <summary>
        /// Rebuilds the grid from scratch: cutting Rows.Count to 1 drops every data row before
        /// MAX_ROW blank rows are added back, so all entered data is lost. SetRowsVisible must come
        /// after InitializeUnitComboBox because it reads the unit editor's items; on the fresh
        /// blank rows every row stays visible.
        /// </summary>
        public void Initialize(List<string> checkedAddressList)
        {
            Rows.Count = 1;
            Rows[0].AllowEditing = false;
            Rows.Count += MAX_ROW;

            //左上を選択
            Select(0, 0);
            Cols.Count = Enum.GetValues(typeof(ColumnIndex)).Length;   //列数
            Cols[(int)ColumnIndex.Unit].Width = 90;     //号口の列表示幅を設定
            Cols[(int)ColumnIndex.Item].Width = 205;    //データ名の列表示幅を設定
            Cols[(int)ColumnIndex.ChartNo].Width = 60;
            Cols[(int)ColumnIndex.Axis].Width = 60;
            Cols[(int)ColumnIndex.LineColor].Width = 60;
            //行表示幅
            Rows.DefaultSize = 20;
            
            //号口セルにコンボボックスをセット
            InitializeUnitComboBox(checkedAddressList);
            //データ名にコンボボックスをセット
            SetItemComboBox("");
            //グラフ番号にコンボボックスをセット
            SetChartNoComboBox();
            //軸にコンボボックスをセット
            SetAxisComboBox();
            //線色スタイルをセット
            InitializeColorComboBox((int)ColumnIndex.LineColor, ColorComboBox.AlphaColor.OFF);
            //単位とアイテムが存在する行のみを有効行とする。
            SetRowsVisible();
        }

        /// <summary>
        /// Colorに紐づく色のスタイルをセットします。
        /// </summary>
        private void InitColorComboBoxStyle()
        {
            //無色か白が色選択の候補として必要なので仮のコンボボックスにセット
            ColorComboBox cmb = new ColorComboBox();

            //スタイルを設定
            for(int i = 0; i < cmb.GetColorCount(); ++i)
            {
                // One style per palette entry is added under the colour style's name with that
                // colour as back colour; GetList and CopyData later read a row's line colour back
                // from the BackColor of its cell style.
                ColorComboBox.ColorStyle unitColor = ColorComboBox.GetColorStyle(i, ColorComboBox.AlphaColor.OFF);
                CellStyle style = Styles.Add(unitColor.Name);
                style.BackColor = unitColor.Color;
            }
        }

        /// <summary>
        /// 号口セルにドロップボックスの編集を適用し
        /// 接続先に該当する表示単位をコンボボックスにセットする。
        /// </summary>
        /// <param name="connectionList">接続先アドレスのリスト</param>
        public void InitializeUnitComboBox(List<string> connectionList)
        {
            // Choosing a unit writes it into the current row and blanks the item, chart number,
            // axis and colour, since an item from the old unit may not exist under the new one.
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                this[Row, (int)ColumnIndex.Unit] = cmb.Text;
                this[Row, (int)ColumnIndex.Item] = "";
                this[Row, (int)ColumnIndex.ChartNo] = "";
                this[Row, (int)ColumnIndex.Axis] = "";
                SetCellStyle(Row, (int)ColumnIndex.LineColor, "");

                OnUnitItemChanged(sender, e);
            };

            // The blank first entry lets a row's unit be cleared, which makes GetList and
            // GetConditionList skip that row.
            cmb.Items.Add("");

            //単位情報テーブルから接続先に該当する表示単位のリストを取得
            DatabaseManager dbManager = DatabaseManager.GetInstance();
            if (dbManager != null)
            {
                // Keeps unit-table records whose Address is in connectionList and adds each
                // distinct DispUnit once, in table order; e.g. two connected records sharing a
                // DispUnit give one entry, and an empty list leaves only the blank entry.
                dbManager.UnitInfoList.FindAll((item) =>
                    {
                        return connectionList.Exists((string address) => { return address == item.Address; });
                    })
                    .ForEach((item) =>
                    {
                        if (!cmb.Items.Contains(item.DispUnit))
                        {
                            cmb.Items.Add(item.DispUnit);
                        }
                    });
            }

            Cols[(int)ColumnIndex.Unit].Editor = cmb;
        }

        /// <summary>
        /// グリッドに設定されているチャネルで同じグラフ番号のチャネルが8より多ければFalseを返します。
        /// </summary>
        public bool IsAvailableData()
        {
            // Counts GetList records per chart number; e.g. nine visible rows set to chart 3 give
            // 9 > 8, show error E109 and return false. Rows without a chart read back as 0, which
            // the loop does not visit.
            for (int chartNo = 1; chartNo < MAX_CHART_NO; ++chartNo)
            {
                List<Record> records = GetList();
                if (records.Count(item => item.ChartNo == chartNo) > MAX_CHART_COUNT)
                {
                    //データ取得エラーポップアップ
                    MessageForm.Show(MessageForm.MessageCode.E109);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// グリッドにデータをセットします。
        /// 単位、データ名、番号、点数、色の表示内容は単位管理テーブルの表示順になります。
        /// </summary>
        /// <param name="list"></param>
        public void SetList(List<Record> list)
        {
            // Rows are filled in unit-table order, not in the order of list: each unit record with
            // a matching Attribute and Item in list takes the next row, starting at row 1.
            int cntRow = 0;
            DatabaseManager.GetInstance().UnitInfoList.ForEach(
                (UnitInfoRecord item) =>
                {
                    // Only the first record in list matching by Attribute and Item is used for
                    // each unit record.
                    Record record = list.Find((Record unit) =>
                        {
                            return unit.UnitInfo.Attribute == item.Attribute
                                && unit.UnitInfo.Item == item.Item;
                        }
                    );

                    if (record == null)
                    { 
                        return; 
                    }

                    cntRow++;
                    // Past MAX_ROW the lambda returns without writing, while ForEach still visits
                    // the remaining unit records.
                    if (MAX_ROW < cntRow)
		            {
                        return;
			        }

                    SetData(cntRow, (int)ColumnIndex.Unit, item.DispUnit);
                    SetData(cntRow, (int)ColumnIndex.Item, item.Item);

                    // The chart number follows the row: e.g. the 5th matched record lands on row 5
                    // with chart 5, while the 61st gets the no-chart text.
                    if (cntRow <= CHART_COUNT)
                    {
                        SetData(cntRow, (int)ColumnIndex.ChartNo, cntRow.ToString());
                    }
                    else
                    {
                        SetData(cntRow, (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                    }
                    SetData(cntRow, (int)ColumnIndex.Axis, record.Axis.ToString());
                    SetCellStyle(cntRow, (int)ColumnIndex.LineColor, record.LineColor.Name);
                }
            );
        }

        /// <summary>
        /// グリッドにデータをセットします。
        /// 単位、データ名、番号、点数、色は指定された順でセットします。
        /// 番号欄に「なし」がセットされた場合は指定のグラフ番号順に再設定します。
        /// </summary>
        /// <param name="list"></param>
        public void SetList(List<Record> list, bool isOverWrite, bool isRenban)
        {
            //空いている行を探す。
            List<int> rowList = GetEnableRowList();

            // Free chart numbers are taken before any row is filled, so records added here do not
            // change which numbers count as free; e.g. with charts 1 and 5 in use the list starts
            // 2, 3, 4, 6.
            List<int> renban = new List<int>();
            if (isRenban)
            {
                renban = GetSettableChartNoList();
            }

            //CSVから読み込んだ単位情報列挙
            int cnt = 0;
            // Each record takes the next row whose unit and item are blank, in row order; rows
            // holding data are left untouched, and records beyond the number of blank rows are
            // dropped.
            foreach (Record record in list)
            {
                //リストが上限以上なら強制終了
                if (rowList.Count <= cnt)
                {
                    break;
                }
            
                SetData(rowList[cnt], (int)ColumnIndex.Unit, record.UnitInfo.DispUnit);
                SetData(rowList[cnt], (int)ColumnIndex.Item, record.UnitInfo.Item);

                if (isRenban)
                {
                    // With consecutive numbering the nth record gets the nth free chart number, or
                    // the no-chart text once free numbers run out; the axis is reset to the
                    // default rather than taken from the record.
                    if (cnt < renban.Count)
                    {
                        SetData(rowList[cnt], (int)ColumnIndex.ChartNo, renban[cnt].ToString());
                    }
                    else
                    {
                        SetData(rowList[cnt], (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                    }
                    SetData(rowList[cnt], (int)ColumnIndex.Axis, _defaultAxis.ToString());
                }
                else
                {
                    // Otherwise the record's own chart number and axis are kept, with chart 0
                    // shown as the no-chart text.
                    if (record.ChartNo == 0)
                    {
                        SetData(rowList[cnt], (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                    }
                    else
                    {
                        SetData(rowList[cnt], (int)ColumnIndex.ChartNo, record.ChartNo.ToString());
                    }
                    SetData(rowList[cnt], (int)ColumnIndex.Axis, record.Axis.ToString());
                }
                
                // The line colour is always reset to the default, whatever the record holds.
                SetCellStyle(rowList[cnt], (int)ColumnIndex.LineColor, _defaultColor.Name);

                cnt++;
            }
        }

        /// <summary>
        /// グリッドの内容から表示単位の有効行を調べ
        /// 表示に必要な情報が格納されている行を取得する。
        /// </summary>
        /// <returns></returns>
        public List<Record> GetList()
        {
            List<Record> list = new List<Record>();

            // Only visible rows with both a unit and an item become records; hidden rows are those
            // whose unit the unit drop-down no longer offers.
            for (int row = 1; row < Rows.Count; row++)
            {
                //表示されている行のみ対象
                if (Rows[row].Visible == false)
                {
                    continue;
                }

                //有効な行を取り出し
                //単位名の取り出し
                string unit = GetData<string>(row, (int)ColumnIndex.Unit, "");
                //アイテム名
                string item = GetData<string>(row, (int)ColumnIndex.Item, "");

                if (string.IsNullOrEmpty(unit))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                // The first unit-table record with this display unit and item supplies UnitInfo;
                // rows that match none are skipped.
                UnitInfoRecord unitInfo = DatabaseManager.GetInstance().UnitInfoList.Find((UnitInfoRecord info) => 
                        { 
                            return info.DispUnit == unit 
                                && info.Item == item; 
                        }
                    );

                if (unitInfo == null)
                {
                    continue;
                }
                // The data-name record is matched on the unit's address and attribute code plus
                // the display pattern looked up for its DispUnitItem; if none matches, Find leaves
                // DataNameInfo null.
                int dispPattern = DatabaseManager.GetInstance().GetDispPatternNo(unitInfo.DispUnitItem);
                DataNameInfoRecord dataNameInfo = 
                    DatabaseManager.GetInstance().DataNameInfoList.Find((DataNameInfoRecord info) => 
                               {
                                   return info.Address == unitInfo.Address
                                       && info.AttributeCode == unitInfo.AttributeCode
                                       && info.DispPattern == dispPattern;
                               }
                            );

                //番号
                int chartNo = 0;
                // Text that is not a number, such as the no-chart entry or an empty cell, reads as
                // chart 0.
                if (!int.TryParse(GetData<string>(row, (int)ColumnIndex.ChartNo, ""), out chartNo))
                {
                    chartNo = 0;
                }

                int axis;
                // An unreadable or empty axis cell falls back to the default axis 1.
                if (!int.TryParse(GetData<string>(row, (int)ColumnIndex.Axis, ""), out axis))
                {
                    axis = _defaultAxis;
                }

                list.Add(new Record()
                {
                    UnitInfo = unitInfo,
                    DataNameInfo = dataNameInfo,
                    ChartNo = chartNo,
                    Axis = axis,
                    LineColor = GetCellStyle(row, (int)ColumnIndex.LineColor).BackColor
                });
            }

            return list;
        }

        /// <summary>
        /// Uses the same visible, complete rows as GetList, but emits one Condition for every
        /// unit-table record matching the display unit and item instead of only the first.
        /// </summary>
        public List<Condition> GetConditionList()
        {
            List<Condition> list = new List<Condition>();

            for (int row = 1; row < Rows.Count; row++)
            {
                //表示されている行のみ対象
                if (Rows[row].Visible == false)
                {
                    continue;
                }

                //有効な行を取り出し
                //単位名の取り出し
                string unit = GetData<string>(row, (int)ColumnIndex.Unit, "");
                //アイテム名
                string item = GetData<string>(row, (int)ColumnIndex.Item, "");

                if (string.IsNullOrEmpty(unit))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                int chartNo = 0;
                // A row without a numeric chart number is still included with chart 0, while a
                // numeric one outside 0 to MAX_CHART_NO drops the row.
                if (!int.TryParse(GetData<string>(row, (int)ColumnIndex.ChartNo, ""), out chartNo))
                {
                    chartNo = 0;
                }
                else
                {
                    //指定した番号がグラフ表示対象外なら取得対象にしない。
                    if (chartNo < 0 || MAX_CHART_NO < chartNo)
                    {
                        continue;
                    }
                }                

                DatabaseManager.GetInstance().UnitInfoList.FindAll(
                        (UnitInfoRecord info) =>
                        {
                            return info.DispUnit == unit
                                && info.Item == item;
                        }
                    ).ForEach(
                        (UnitInfoRecord info) =>
                        {
                            // Each condition carries the unit record's DispUnitItem, Address and
                            // No with the row's chart number.
                            list.Add(new Condition(info.DispUnitItem, info.Address, info.No, chartNo)); 
                        } 
                    );
            }

            return list;
        }

        /// <summary>
        /// 表示単位の選択に従って該当する行のみを表示する。
        /// </summary>
        public void SetRowsVisible()
        {
            // Relies on the unit column editor set by InitializeUnitComboBox being a ComboBox.
            ComboBox combo = (ComboBox)(Cols[(int)ColumnIndex.Unit].Editor);
            for (int row = 1; row < Rows.Count; row++)
            {
                //単位名の取り出し
                string unit = GetData<string>(row, (int)ColumnIndex.Unit, "");

                // Blank rows stay visible for new input; a row whose unit is not among the
                // drop-down entries, e.g. after reinitialising with other connection addresses, is
                // hidden but keeps its data.
                Rows[row].Visible = string.IsNullOrEmpty(unit) || combo.Items.Contains(unit);
            }
        }

        /// <summary>
        /// 選択された範囲のグリッド内容をコピーします。
        /// </summary>
        public void CopyData()
        {
            CopiedData = new CopiedUnitData();
            CopiedData.CopiedRecordList = new List<CopiedUnitData.CopiedRecord>();

            // Row and Col are the cursor and RowSel and ColSel the other corner of the selection,
            // so the smaller and larger of each pair give the copied range whichever way it was
            // dragged.
            CopiedData.Col = Col < ColSel ? Col : ColSel;
            CopiedData.ColSel = Col < ColSel ? ColSel : Col;

            int row = Row < RowSel ? Row : RowSel;
            int rowEnd = Row < RowSel ? RowSel : Row;

            // Every row of the range is captured, blank and hidden ones included, with all five
            // values regardless of the selected columns; PasteData writes only the copied column
            // range.
            for (int cntRow = row; cntRow <= rowEnd; cntRow++)
            {
                string dispUnit = GetData<string>(cntRow, (int)ColumnIndex.Unit, "");
                string item = GetData<string>(cntRow, (int) ColumnIndex.Item, "");

                int chartNo;
                string chartNoCopyData = GetData<string>(cntRow, (int) ColumnIndex.ChartNo, "");
                // Sentinels let paste tell the cases apart: an empty chart cell becomes -1,
                // non-numeric text such as the no-chart entry becomes 0, otherwise the number
                // itself.
                if (string.IsNullOrEmpty(chartNoCopyData))
                {
                    chartNo = -1;
                }
                else if(!int.TryParse(chartNoCopyData, out chartNo))
                {
                    chartNo = 0;
                }
                
                int axis = 0;
                string axisCopyData = GetData<string>(cntRow, (int)ColumnIndex.Axis, "");
                // An empty or non-numeric axis cell becomes 0, since TryParse leaves 0 on failure;
                // SetAxis reads 0 as nothing copied.
                if (string.IsNullOrEmpty(axisCopyData))
                {
                    axis = 0;
                }
                else
                {
                    int.TryParse(axisCopyData, out axis);
                }

                // White stands for a cell without a style; SetLineColor skips White when the
                // target row already has a unit and item.
                Color color = Color.White;
                if (GetCellStyle(cntRow, (int)ColumnIndex.LineColor) != null)
                {
                    color = GetCellStyle(cntRow, (int)ColumnIndex.LineColor).BackColor;
                }

                CopiedData.CopiedRecordList.Add(new CopiedUnitData.CopiedRecord()
                {
                    DispUnit = dispUnit,
                    Item = item,
                    ChartNo = chartNo,
                    Axis = axis,
                    LineColor = color
                    
                });
            }
        }
 
        /// <summary>
        /// クリップボードの内容をグリッドに貼り付けます。
        /// </summary>
        /// <returns>貼り付け内容クリップボードの列が選択された列内容と違えばFalseを返します。</returns>
        public bool PasteData()
        {
            // Nothing is pasted before a copy or after InitializeCopiedData, whose new snapshot
            // has no record list.
            if (CopiedData == null || CopiedData.CopiedRecordList == null)
            {
                return false;
            }

            // The cursor column must be the first copied column so columns line up with the
            // source; e.g. a block copied from the item and chart-number columns pastes only with
            // the cursor in the item column.
            if (Col != CopiedData.Col)
            {
                return false;
            }

            int row = Row;
            // Records are written downward from the cursor row; pasting near the bottom stops at
            // the last row and drops the remaining records.
            foreach (CopiedUnitData.CopiedRecord record in CopiedData.CopiedRecordList)
            {
                for (int col = CopiedData.Col; col <= CopiedData.ColSel; col++)
                {
                    // Columns are written left to right, so later column rules see cells pasted
                    // earlier in the same row, e.g. SetAxis sees the unit and item just written.
                    SetCopiedData(record, row, col);
                }
        
                if(row >= Rows.Count - 1)
                {
                    break;
                }
                row++;
            }

            return true;
        }
        
        /// <summary>
        /// 貼り付けの為に保持しているコピーデータを初期化します。
        /// </summary>
        public void InitializeCopiedData()
        {
            // Replaces the snapshot with one whose record list is null, which makes PasteData
            // return false until the next CopyData.
            CopiedData = new CopiedUnitData();
        }

        /// <summary>
        /// 設定可能なグラフ番号リストを取得します。
        /// </summary>
        /// <returns></returns>
        public List<int> GetSettableChartNoList()
        {
            // Any row with a unit, an item and a numeric chart number counts as using that number,
            // hidden rows included.
            List<int> usedChartNoList = new List<int>();
            
            //使用中になっているグラフ番号を取得
            for (int row = 1; row < Rows.Count; row++)
            {
                string dispUnit = GetData<string>(row, (int)ColumnIndex.Unit, "");
                string item = GetData<string>(row, (int)ColumnIndex.Item, "");
                int chartNo;
                if (!(string.IsNullOrEmpty(dispUnit) || string.IsNullOrEmpty(item)
                        || !int.TryParse(GetData<string>(row, (int)ColumnIndex.ChartNo, ""), out chartNo)))
                {
                    usedChartNoList.Add(chartNo);
                }
            }

            //表示設定部のグラフ番号コンボのItems.Add()の初期化値をそのまま使用
            List<int> renban = new List<int>();
            // Returns the unused numbers from 1 to MAX_CHART_NO in ascending order; e.g. with
            // charts 1 and 3 in use it starts 2, 4, 5.
            for (int chartNo = 1; chartNo <= MAX_CHART_NO; chartNo++)
            {
                if (!usedChartNoList.Contains(chartNo))
                {
                    renban.Add(chartNo);
                }
            }

            return renban;
        }

        /// <summary>
        /// 号口セルにドロップボックスの編集を適用し
        /// 引数の項目があればコンボボックスにセットする。
        /// 号口の項目選択内容によってデータ名のドロップボックスの内容を入れ替えます。
        /// </summary>
        /// <param name="unit">現在選択された号口</param>
        private void SetItemComboBox(string unit)
        { 
            //単位情報テーブルから表示単位のリストを取得し
            //データ名にセットする。
            DatabaseManager dbManager = DatabaseManager.GetInstance();
            // A new item drop-down replaces the previous editor on each call, listing the Item of
            // every unit-table record with this display unit, in table order and with repeats
            // kept.
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            // Choosing an item overwrites the row with defaults: chart number equal to the row
            // number up to MAX_CHART_NO, otherwise the no-chart text, e.g. row 12 gets chart 12
            // and row 75 none; then axis 1 and the default colour.
            cmb.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                this[Row, (int)ColumnIndex.Item] = cmb.Text;
                if (Row <= MAX_CHART_NO)
                {
                    this.SetData(Row, (int)ColumnIndex.ChartNo, Row.ToString());
                }
                else
                {
                    this.SetData(Row, (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                }

                this[Row, (int)ColumnIndex.Axis] = _defaultAxis.ToString();
                SetCellStyle(Row, (int)ColumnIndex.LineColor, _defaultColor.Name);

                OnUnitItemChanged(sender, e);
                OnChartNoChanged(sender, e);
            };

            //単位情報テーブルから表示単位のリストを取得
            if (dbManager != null)
            {
                dbManager.UnitInfoList.FindAll((item) => { return item.DispUnit == unit; })
                    .ForEach((item) => { cmb.Items.Add(item.Item); });
            }

            Cols[(int)ColumnIndex.Item].Editor = cmb;
        }

        /// <summary>
        /// グラフ番号にドロップボックスの編集を適用し
        /// コンボボックスにセットする。
        /// </summary>
        private void SetChartNoComboBox()
        {
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                this[Row, (int)ColumnIndex.ChartNo] = cmb.Text;
                OnChartNoChanged(sender, e);
            };

            // Offers the no-chart text first, then 1 to MAX_CHART_NO; the chosen text is written
            // to the cell.
            cmb.Items.Add(Properties.Resources.UnitFlexGrid_NoChart);
            Enumerable.Range(1, MAX_CHART_NO).ToList().ForEach((no) =>
                {
                    cmb.Items.Add(no);
                }
            );

            Cols[(int)ColumnIndex.ChartNo].Editor = cmb;
        }

        /// <summary>
        /// 軸にドロップボックスの編集を適用し
        /// コンボボックスにセットする。
        /// </summary>
        private void SetAxisComboBox()
        { 
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                this[Row, (int)ColumnIndex.Axis] = cmb.Text;
            };

            // Only axes 1 and 2 can be chosen, and an axis change raises no event.
            Enumerable.Range(1, 2).ToList().ForEach((no) =>
                {
                    cmb.Items.Add(no);
                }
            );

            Cols[(int)ColumnIndex.Axis].Editor = cmb;
        }

        /// <summary>
        /// データがない行を探し、そのリストを取得します。
        /// </summary>
        /// <returns></returns>
        private List<int> GetEnableRowList()
        { 
            List<int> list = new List<int>();
            // Scans only the MAX_ROW data rows and ignores visibility; a row is free when both
            // unit and item are blank, whatever its other cells hold.
            for (int row = 1; row <= MAX_ROW; row++)
            {
                string dispUnit = GetData<string>(row, (int)ColumnIndex.Unit, "");
                string item = GetData<string>(row, (int)ColumnIndex.Item, "");

                if (string.IsNullOrEmpty(dispUnit))
                {
                    if (string.IsNullOrEmpty(item))
                    {
                        if (!list.Contains(row))
                        {
                            list.Add(row);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// クリップボードからのデータをセットする。
        /// </summary>
        /// <param name="record">クリップボード内容</param>
        /// <param name="row">貼り付けたい行</param>
        /// <param name="col">貼り付けなは列</param>
        private void SetCopiedData(CopiedUnitData.CopiedRecord record, int row, int col)
        {
            // Dispatches on the target column, which is also the source column of the value
            // because PasteData requires the cursor column to equal the first copied column.
            switch (col)
            {
                case (int)ColumnIndex.Unit:
                    SetUnit(record, row);
                    break;
                case (int)ColumnIndex.Item:
                    SetDataItem(record, row);
                    break;
                case (int)ColumnIndex.ChartNo:
                    SetChartNo(record, row);
                    break;
                case (int)ColumnIndex.Axis:
                    SetAxis(record, row);
                    break;
                case (int)ColumnIndex.LineColor:
                    SetLineColor(record, row);
                    break;
            }
        }
        
        private void SetUnit(CopiedUnitData.CopiedRecord record, int row)
        {
            SetData(row, (int)ColumnIndex.Unit, record.DispUnit);
            // Pasting the unit column alone clears the item, since the old item may not belong to
            // the new unit; when items are copied too, SetDataItem writes them next.
            if (CopiedData.Col == (int)ColumnIndex.Unit
                && CopiedData.ColSel == (int)ColumnIndex.Unit)
            {
                SetData(row, (int)ColumnIndex.Item, "");
            }
        }

        private void SetDataItem(CopiedUnitData.CopiedRecord record, int row)
        {
            // Without the unit in the copy, the item is pasted only if the item editor lists it;
            // that editor holds the items of the unit SetItemComboBox last loaded, i.e. of the row
            // most recently entered in the item column.
            if (CopiedData.Col != (int)ColumnIndex.Unit)
            {
                if (!((ComboBox)Cols[(int)ColumnIndex.Item].Editor).Items.Contains(record.Item))
                {
                    return;
                }
            }
            
            SetData(row, (int)ColumnIndex.Item, record.Item);

            // When the copy ends at the item column and the row has no chart number, the row-based
            // default applies: row 7 gets chart 7, rows past MAX_CHART_NO get the no-chart text.
            if (CopiedData.ColSel == (int)ColumnIndex.Item
                && string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.ChartNo, ""))
                && !string.IsNullOrEmpty(record.Item))
            {
                if (row <= MAX_CHART_NO)
                {
                    SetData(row, (int)ColumnIndex.ChartNo, row.ToString());
                }
                else
                {
                    SetData(row, (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                }
            }
        
            // A blank axis cell or unstyled colour cell gets the default only when a non-empty
            // item was pasted, so pasting blank rows leaves them blank.
            if (string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Axis, ""))
                && !string.IsNullOrEmpty(record.Item))
            {
                SetData(row, (int)ColumnIndex.Axis, _defaultAxis.ToString());
            }

            if (GetCellStyle(row, (int)ColumnIndex.LineColor) == null
                && !string.IsNullOrEmpty(record.Item))
            {
                SetCellStyle(row, (int)ColumnIndex.LineColor, _defaultColor.Name); 
            }
        }

        private void SetChartNo(CopiedUnitData.CopiedRecord record, int row)
        {
            // Reverses the encoding from CopyData: a positive value is a chart number, 0 the
            // no-chart text and -1 an empty cell.
            if (0 < record.ChartNo)
            { 
                SetData(row, (int)ColumnIndex.ChartNo, record.ChartNo.ToString()); return;
            }
            
            if (record.ChartNo == 0)
            {
                SetData(row, (int)ColumnIndex.ChartNo, Properties.Resources.UnitFlexGrid_NoChart);
                return;
            } 
            
            SetData(row, (int)ColumnIndex.ChartNo, "");
            return;
        }

        private void SetAxis(CopiedUnitData.CopiedRecord record, int row)
        {
            // Copied axis 0 means the source cell was empty or unreadable; it leaves a target row
            // that already has a unit and item unchanged, and blanks the axis of an incomplete
            // row.
            if (!string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Unit, ""))
                && !string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Item, ""))
                && record.Axis == 0)
            {
                return;
            }

            if (record.Axis == 0)
            {
                SetData(row, (int)ColumnIndex.Axis, "");
                return;
            }
            
            SetData(row, (int)ColumnIndex.Axis, record.Axis.ToString());
        }

        private void SetLineColor(CopiedUnitData.CopiedRecord record, int row)
        {
            // A White colour, which CopyData records for unstyled cells, does not overwrite the
            // colour of a row with a unit and item; otherwise the style named after the copied
            // colour is applied.
            if (!string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Unit, ""))
                && !string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Item, "")))
            {
                if (record.LineColor.Name == Color.White.Name)
                {
                    return;
                }
            }

            SetCellStyle(row, (int)ColumnIndex.LineColor, record.LineColor.Name); return;
        }


        /// <summary>
        /// One data series: unit and data-name records with chart, axis and line colour, plus Value
        /// and IsNull for a fetched value; two records are equal when their units share Attribute
        /// and Item.
        /// </summary>
        public class Record : IEquatable<Record>
        {
            /// <summary>
            /// 単位の情報．
            /// </summary>
            public UnitInfoRecord UnitInfo { get; set; }
            /// <summary>
            /// データ名の情報．
            /// </summary>
            public DataNameInfoRecord DataNameInfo { get; set; }
            /// <summary>
            /// データ．
            /// </summary>
            public double Value { get; set; }
            /// <summary>
            /// データ取得値がNULLならTrue，そうでないならFalse．
            /// </summary>
            public bool IsNull { get; set; }
            /// <summary>
            /// その項目が左右どちらの軸に表示されるか。
            /// </summary>
            public int Axis { get; set; }
            /// <summary>
            /// 何番のグラフに表示されるか。
            /// </summary>
            public int ChartNo { get; set; }
            /// <summary>
            /// 線色
            /// </summary>
            public Color LineColor { get; set; }


            public bool Equals(Record other)
            {
                if (Object.ReferenceEquals(other, null))
                {
                    return false;
                }

                if (Object.ReferenceEquals(this, other))
                {
                    return true;
                }

                // Equality ignores chart number, axis, colour and value, matching the
                // Attribute-and-Item lookup that SetList uses.
                if (UnitInfo.Attribute.Equals(other.UnitInfo.Attribute) && UnitInfo.Item.Equals(other.UnitInfo.Item))
                {
                    return true;
                }

                return false;
            }

            public override int GetHashCode()
            {
                // XOR of the two hashes keeps equal records at equal hashes, as both methods use
                // only Attribute and Item; a null Attribute hashes as 0.
                int hashUnitAttribute = UnitInfo.Attribute == null ? 0 : UnitInfo.Attribute.GetHashCode();
                int hashUnitItem = UnitInfo.Item.GetHashCode();

                return hashUnitAttribute ^ hashUnitItem;
            }
        }

        /// <summary>
        /// Block captured by CopyData: Col and ColSel are the first and last copied columns, and
        /// CopiedRecordList holds one record per copied row from top to bottom.
        /// </summary>
        public class CopiedUnitData
        {
            public int Col { get; set; }
            public int ColSel { get; set; }

            public List<CopiedRecord> CopiedRecordList { get; set; }
            public class CopiedRecord
            {
                public string DispUnit { get; set; }
                public string Item { get; set; }
                public int ChartNo { get; set; }
                public int Axis { get; set; }
                public Color LineColor { get; set; }
            }
        }

        /// <summary>
        /// Handler type for ChangeCondition, with the same shape as EventHandler.
        /// </summary>
        public delegate void ChangeConditionEventHandler(object sender, EventArgs e);
    }
}
