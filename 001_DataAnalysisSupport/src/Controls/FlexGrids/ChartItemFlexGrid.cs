/*
 * Edits chart items in a grid of one header row plus ten item rows, where the row index equals the
 * item number. SetList writes each Record into the row given by its No. GetList reads back every
 * row whose Name cell is not empty, rebuilding No, Name, Type and the expression parts from the
 * cell texts, and DeleteData blanks one row so GetList skips it. Condition types are stored in
 * cells as display names and mapped back through ConditionTypeList. CellClick hides the base event
 * and is raised from OnClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DataAnalysisSupport.Properties;

namespace DataAnalysisSupport.Controls.FlexGrids
{
    /// <summary>チャート項目用FlexGrid</summary>
    public class ChartItemFlexGrid : AbstractFlexGrid
    {
        /// <summary>行数</summary>
        private const int RowCounts = 10;

        /// <summary>必要なデザイナー変数</summary>
        private IContainer components = null;

        /// <summary>条件種別一覧（表示名-値）</summary>
        public static Dictionary<string, Record.ConditionType> ConditionTypeList = new Dictionary<string, Record.ConditionType>
        {
            { Resources.AlarmZoneInfoManager_FourArithmeticOperations, Record.ConditionType.ArithmeticOperations },
            { Resources.AlarmZoneInfoManager_AmountOfChange, Record.ConditionType.AmountOfChange },
            { Resources.AlarmZoneInfoManager_RateOfChange, Record.ConditionType.RateOfChange },
        };

        /// <summary>列番列挙型</summary>
        private enum ColumnIndex
        {
            /// <summary>No</summary>
            No,
            /// <summary>名称</summary>
            Name,
            /// <summary>属性</summary>
            Attribute,
            /// <summary>種別</summary>
            Type,
            /// <summary>変化量/変化率/算術式</summary>
            ArithmeticExpression,
        }

        /// <summary>レコード</summary>
        public class Record
        {
            public enum ConditionType
            {
                /// <summary>
                /// None is also the result for any type name that is not in ConditionTypeList.
                /// </summary>
                None = 0,
                ArithmeticOperations = 1,
                AmountOfChange = 2,
                RateOfChange = 3
            }

            /// <summary>No</summary>
            public int No { get; set; }
            /// <summary>名称</summary>
            public string Name { get; set; }
            /// <summary>属性</summary>
            public string Attribute { get; set; }
            /// <summary>種別</summary>
            public ConditionType Type { get; set; }
            /// <summary>項目1</summary>
            public string Item1 { get; set; }
            /// <summary>算術記号</summary>
            public ChartItemControl.OperationSymbols Operator { get; set; }
            /// <summary>項目2</summary>
            public string Item2 { get; set; }
        }

        event EventHandler _cellClick;
        /// <summary>FlexGridがクリックされた時に呼ばれるイベントハンドラ</summary>
        public new event EventHandler CellClick
        {
            add { _cellClick += value; }
            remove { _cellClick -= value; }
        }

        /// <summary>コンストラクタ</summary>
        public ChartItemFlexGrid() : base()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>使用中のリソースをすべてクリーンアップする</summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>コンポーネントを初期化する</summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>セルクリック時の処理</summary>
        /// <param name="e">イベント引数</param>
        protected override void OnClick(EventArgs e)
        {
            // Only _cellClick is raised; base.OnClick is not called from here.
            if (_cellClick != null)
            {
                _cellClick(this, e);
            }
        }

        /// <summary>条件種別の表示名を取得する</summary>
        /// <param name="type">条件種別</param>
        /// <returns>条件種別</returns>
        public static string GetConditionTypeName(Record.ConditionType type)
        {
            switch (type)
            {
                case Record.ConditionType.ArithmeticOperations:
                    return Resources.AlarmZoneInfoManager_FourArithmeticOperations;
                case Record.ConditionType.AmountOfChange:
                    return Resources.AlarmZoneInfoManager_AmountOfChange;
                case Record.ConditionType.RateOfChange:
                    return Resources.AlarmZoneInfoManager_RateOfChange;
                default:
                    // None and unknown values write an empty Type cell, which GetConditionType
                    // maps back to None when no key matches it.
                    return "";
            }
        }

        /// <summary>条件種別を取得する</summary>
        /// <param name="typeName">条件種別名</param>
        /// <returns>条件種別</returns>
        public static Record.ConditionType GetConditionType(string typeName)
        {
            Record.ConditionType type = Record.ConditionType.None;
            // On a miss TryGetValue sets the out value to default, which is None (0).
            ConditionTypeList.TryGetValue(typeName, out type);
            return type;
        }

        /// <summary>レコードリストを設定する</summary>
        /// <param name="recordList">レコードリスト</param>
        public void SetList(List<Record> recordList)
        {
            // Rows that no record names keep their current contents.
            recordList.ForEach(record => AddRecordData(record));
        }

        /// <summary>レコードリストを取得する</summary>
        /// <returns>レコードリスト</returns>
        public List<Record> GetList()
        {
            List<Record> recordList = new List<Record>();
            // Row 0 is the header, so scanning starts at 1.
            for (int row = 1; row < Rows.Count; row++)
            {
                // Rows with an empty Name, including rows cleared by DeleteData, produce no
                // record.
                if (!string.IsNullOrEmpty(GetData<string>(row, (int)ColumnIndex.Name, "")))
                {
                    int no = 0;
                    // No is parsed from the No column text written in Initialize, using the named
                    // group "No". Without a match it stays 0. Int32.Parse throws if the group is
                    // not an integer.
                    var regex = new Regex(Resources.AnalysisItemControl_NoMatchRegex);
                    var match = regex.Match(GetData<string>(row, (int)ColumnIndex.No, ""));
                    if (match.Success)
                    {
                        no = Int32.Parse(match.Groups["No"].ToString());
                    }
                    recordList.Add(new Record()
                    {
                        No = no,
                        Name = string.Format(Resources.AlarmZoneInfoManager_PropertyFormat, no, GetData<string>(row, (int)ColumnIndex.Name, "")),
                        Attribute = GetData<string>(row, (int)ColumnIndex.Attribute, ""),
                        Type = GetConditionType(GetData<string>(row, (int)ColumnIndex.Type, "")),
                    });

                    string typeStr = GetData<string>(row, (int)ColumnIndex.ArithmeticExpression, "");
                    // Arithmetic cells hold three space-separated parts. For "A * B", Split(' ')
                    // gives ["A", "*", "B"], so Item1 is "A", the operator comes from "*", and
                    // Item2 is "B". Fewer than three parts throws IndexOutOfRangeException.
                    if (GetConditionType(GetData<string>(row, (int)ColumnIndex.Type, "")) == Record.ConditionType.ArithmeticOperations)
                    {
                        recordList[recordList.Count - 1].Item1 = typeStr.Split(' ')[0];
                        recordList[recordList.Count - 1].Operator = ChartItemControl.GetOperationSymbols(typeStr.Split(' ')[1]);
                        recordList[recordList.Count - 1].Item2 = typeStr.Split(' ')[2];
                    }
                    else
                    {
                        // Other types keep the whole cell text in Item1, leaving Operator and
                        // Item2 at their defaults.
                        recordList[recordList.Count - 1].Item1 = typeStr;
                    }
                }
            }
            return recordList;
        }

        /// <summary>項目を削除する</summary>
        /// <param name="no">No</param>
        public void DeleteData(int no)
        {
            // no is the row index. The No column is kept so numbering survives, and the cleared
            // Name makes GetList skip the row.
            SetData(no, (int)ColumnIndex.Name, string.Empty);
            SetData(no, (int)ColumnIndex.Attribute, string.Empty);
            SetData(no, (int)ColumnIndex.Type, string.Empty);
            SetData(no, (int)ColumnIndex.ArithmeticExpression, string.Empty);
        }

        /// <summary>初期化</summary>
        private void Initialize()
        {
            // Resetting to the header alone before adding RowCounts gives exactly 11 rows and
            // drops any earlier rows.
            this.Rows.Count = 1;
            this.Rows[0].AllowEditing = false;
            this.Rows.Count += RowCounts;
            this.Select(0, 0);
            this.Rows.DefaultSize = 20;
            this.Cols[(int)ColumnIndex.No].Width = 30;
            this.Cols[(int)ColumnIndex.Name].Width = 205;
            this.Cols[(int)ColumnIndex.Attribute].Width = 50;
            this.Cols[(int)ColumnIndex.Type].Width = 200;
            this.Cols[(int)ColumnIndex.ArithmeticExpression].Width = 200;
            this.Rows.DefaultSize = 20;
            for (int i = 1; i < this.Rows.Count; i++)
            {
                // GetList parses this text back into No with its regex, so the two must stay
                // compatible.
                SetData(i, (int)ColumnIndex.No, string.Format(Resources.AlarmZoneDialog_INDEX, i));
            }
            return;
        }

        /// <summary>レコードを行に追加する</summary>
        /// <param name="record">レコード</param>
        private void AddRecordData(Record record)
        {
            // If the name does not match, the Name cell is left as it was.
            var regex = new Regex(Resources.AlarmZoneInfoManager_NoMatchRegex);
            var match = regex.Match(record.Name);
            if (match.Success)
            {
                // record.No is used directly as the row index, so it is expected to be between 1
                // and RowCounts.
                SetData(record.No, (int)ColumnIndex.Name, match.Groups["PropertyName"].ToString());
            }
            SetData(record.No, (int)ColumnIndex.Attribute, record.Attribute);
            SetData(record.No, (int)ColumnIndex.Type, GetConditionTypeName(record.Type));
            if (record.Type == Record.ConditionType.ArithmeticOperations)
            {
                // GetList splits this cell on single spaces into exactly three parts, so the
                // formatted output must keep that shape.
                SetData(record.No, (int)ColumnIndex.ArithmeticExpression, string.Format(Resources.AlarmZoneInfoManager_OperatorFormat, record.Item1, ChartItemControl.GetOperationString(record.Operator), record.Item2));
            }
            else
            {
                SetData(record.No, (int)ColumnIndex.ArithmeticExpression, record.Item1);
            }
        }
    }
}
