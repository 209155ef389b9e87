using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Properties;
using C1.Win.C1FlexGrid;
using System.Drawing;

namespace DataAnalysisSupport.Controls.FlexGrids
{
    #region class

    /// <summary>
    /// The flex grid of the chart
    /// </summary>
    public class ChartFlexGrid : AbstractFlexGrid
    {
        #region enum

        /// <summary>
        /// The column index of the flex grid
        /// </summary>
        private enum ColumnIndex

        {
            #region member

            /// <summary>
            /// Display the chart number
            /// </summary>
            ChartNo = 0,

            /// <summary>
            /// Display the presence or absence of automatic scaling
            /// </summary>
            Auto = 1,

            /// <summary>
            /// Display the upper limit value of the first axis
            /// </summary>
            Upper1 = 2,

            /// <summary>
            ///  Display the lower limit value of the first axis
            /// </summary>
            Lower1 = 3,

            /// <summary>
            /// Display the upper limit value of the second axis
            /// </summary>
            Upper2 = 4,

            /// <summary>
            ///  Display the lower limit value of the second axis
            /// </summary>
            Lower2 = 5,
            #endregion member
        }

        /// <summary>
        /// Automatic scaling
        /// </summary>
        public enum Auto
        {
            ON = 0,
            OFF = 1
        }

        #endregion enum

        #region class

        /// <summary>
        /// The information one record
        /// </summary>
        public class Record
        {
            #region Property

            /// <summary>
            /// The chart number
            /// </summary>
            public int No { get; set; }

            /// <summary>
            /// The automatic scaling
            /// </summary>
            public Auto Auto { get; set; }

            /// <summary>
            /// The upper limit value of the first axis
            /// </summary>
            public double Upper1 { get; set; }

            /// <summary>
            /// The lower limit value of the first axis
            /// </summary>
            public double Lower1 { get; set; }

            /// <summary>
            /// The upper limit value of the second axis
            /// </summary>
            public double Upper2 { get; set; }

            /// <summary>
            /// The lower limit value of the second axis
            /// </summary>
            public double Lower2 { get; set; }

            #endregion Property
            public Record(int no, Auto auto, double upper1, double lower1, double upper2, double lower2)
            {
                this.No = no;
                this.Auto = auto;

                if (this.Auto == Auto.OFF)
                {
                    this.Upper1 = upper1;
                    this.Lower1 = lower1;
                    this.Upper2 = upper2;
                    this.Lower2 = lower2;
                }
            }
        }


        /// <summary>
        /// Overwriting the information of the flexgrid
        /// </summary>
        public class CopiedChartData
        {
            #region Property

            /// <summary>
            /// The column which start copied
            /// </summary>
            public int Col { get; set; }

            /// <summary>
            /// The column which end copied
            /// </summary>
            public int ColSel { get; set; }

            /// <summary>
            /// The information of copied
            /// </summary>
            public List<Record> CopiedRecordList { get; set; }

            #endregion Property
        }

        #endregion class

        #region fields
        #region control-constants

        public const int CHART_COUNT = 60;
        
        #endregion control-constants
        #region fields-controls

        private CopiedChartData CopiedData;

        #endregion fields-controls
        #endregion fields

        #region constructors

        public ChartFlexGrid()
        {
            if (base.DesignMode == true)
            {
                return;
            }

            this.AddControlStyle();
            this.Initialize();

        }
        #endregion constructors


        #region handlers

        protected override void OnStartEdit(RowColEventArgs e)
        {
            base.OnStartEdit(e);

            //Do not edit the numerical value columns at the time of Auto ON
            if (e.Col != (int)ColumnIndex.Upper1 && e.Col != (int)ColumnIndex.Lower1 &&
                e.Col != (int)ColumnIndex.Upper2 && e.Col != (int)ColumnIndex.Lower2)
            {

                return;

            }

            if (this.GetData<Auto>(e.Row, (int)ColumnIndex.Auto, Auto.OFF) == Auto.ON)
            {

                e.Cancel = true;

                return;

            }
        }



        protected override void OnAfterEdit(RowColEventArgs e)
        {
            base.OnAfterEdit(e);

            //Do not edit except upper limit·Lower limit value of the numerical value
            if (e.Col != (int)ColumnIndex.Upper1 && e.Col != (int)ColumnIndex.Lower1 &&
                e.Col != (int)ColumnIndex.Upper2 && e.Col != (int)ColumnIndex.Lower2)
            {

                return;

            }

            //Processing will end unless the Auto OFF
            if (this.GetData<Auto>(e.Row, (int)ColumnIndex.Auto, Auto.OFF) == Auto.ON)
            {

                return;

            }

            var val = this.GetData<double>(e.Row, e.Col, 0);

            if (val < -99999.999 || 99999.999 < val)
            {

                this.SetData(e.Row, e.Col, 0d);
                e.Cancel = true;
            }

        }

        #endregion handlers

        

        #region methods

        /// <summary>
        /// Initialize the flex grid of the chart
        /// </summary>
        public void Initialize()
        {
            //Row count
            this.Rows.Count = 1;
            this.Rows[0].AllowEditing = false;
            this.Rows.Count += CHART_COUNT;
            this.Select(0, 0);

            //Col count
            this.Cols.Count = Enum.GetValues(typeof(ColumnIndex)).Length;
            this.Cols[(int)ColumnIndex.ChartNo].Width = 80;
            this.Cols[(int)ColumnIndex.Auto].Width = 60;
            this.Cols[(int)ColumnIndex.Upper1].Width = 74;
            this.Cols[(int)ColumnIndex.Lower1].Width = 74;
            this.Cols[(int)ColumnIndex.Upper2].Width = 74;
            this.Cols[(int)ColumnIndex.Lower2].Width = 74;

            //Define a row height
            this.Rows.DefaultSize = 20;

            //Specify the format of the numerical value

            //double
            this.Cols[(int)ColumnIndex.Upper1].DataType = typeof(double);
            this.Cols[(int)ColumnIndex.Lower1].DataType = typeof(double);
            this.Cols[(int)ColumnIndex.Upper1].Format = Constants.FLEX_GRID_FORMAT_NUMBER;
            this.Cols[(int)ColumnIndex.Lower1].Format = Constants.FLEX_GRID_FORMAT_NUMBER;

            this.Cols[(int)ColumnIndex.Upper2].DataType = typeof(double);
            this.Cols[(int)ColumnIndex.Lower2].DataType = typeof(double);
            this.Cols[(int)ColumnIndex.Upper2].Format = Constants.FLEX_GRID_FORMAT_NUMBER;
            this.Cols[(int)ColumnIndex.Lower2].Format = Constants.FLEX_GRID_FORMAT_NUMBER;

            //Set the combo box of the column
            SetDropdown();

            //Set the type of each row's data
            this.Cols[(int)ColumnIndex.Auto].DataType = typeof(Auto);

            foreach (var i in Enumerable.Range(1, CHART_COUNT))
            {
                this[i, (int)ColumnIndex.ChartNo] = Resources.DataAnalysisSupportForm_ChartNo + i;
                this[i, (int)ColumnIndex.Auto] = Auto.ON;
                this[i, (int)ColumnIndex.Upper1] = "";
                this[i, (int)ColumnIndex.Lower1] = "";
                this.SetCellStyle(i, (int)ColumnIndex.Upper1, Color.Gray.Name);
                this.SetCellStyle(i, (int)ColumnIndex.Lower1, Color.Gray.Name);
                this[i, (int)ColumnIndex.Upper2] = "";
                this[i, (int)ColumnIndex.Lower2] = "";
                this.SetCellStyle(i, (int)ColumnIndex.Upper2, Color.Gray.Name);
                this.SetCellStyle(i, (int)ColumnIndex.Lower2, Color.Gray.Name);

            }

        }

        /// <summary>
        /// Check whether it is with the automatic scaling
        /// </summary>
        /// <returns>true can be registered false are not registered</returns>
        public bool IsAvailableData()
        {
            for (var i = 1; i < this.Rows.Count; i++)
            {
                if (this.GetData<Auto>(i, (int)ColumnIndex.Auto, Auto.ON) == Auto.OFF)
                {

                    var upper1 = this.GetData<double>(i, (int)ColumnIndex.Upper1, double.NaN);
                    var lower1 = this.GetData<double>(i, (int)ColumnIndex.Lower1, double.NaN);
                    var upper2 = this.GetData<double>(i, (int)ColumnIndex.Upper2, double.NaN);
                    var lower2 = this.GetData<double>(i, (int)ColumnIndex.Lower2, double.NaN);

                    if (!(upper1 > lower1) || !(upper2 > lower2))
                    {

                        MessageForm.Show(MessageForm.MessageCode.E108, i);
                        return false;
                    }
                }
            }
            return true;

        }


        /// <summary>
        /// Add the chart data information to the flex grid
        /// </summary>
        /// <param name="list"></param>
        public void SetList(List<Record> list)
        {
            list.ForEach(SetData);
        }

        /// <summary>
        /// Bind and get the information of the flex grid
        /// </summary>
        /// <returns>1column information</returns>
        public List<Record> GetList()
        {
            var list = new List<Record>();

            for (var i = 1; i < this.Rows.Count; i++)
            {
                list.Add(new Record(i, this.GetData<Auto>(i, (int)ColumnIndex.Auto, Auto.ON),
                    this.GetData<double>(i, (int)ColumnIndex.Upper1, 0), this.GetData<double>(i, (int)ColumnIndex.Lower1, 0),
                    this.GetData<double>(i, (int)ColumnIndex.Upper2, 0), this.GetData<double>(i, (int)ColumnIndex.Lower2, 0)));

            }
            return list;
        }


        /// <summary>
        /// The copy of processing
        /// </summary>
        public void CopyData()
        {
            this.CopiedData = new CopiedChartData();
            this.CopiedData.CopiedRecordList = new List<Record>();

            this.CopiedData.Col = this.Col < this.ColSel ? this.Col : this.ColSel;
            this.CopiedData.ColSel = this.Col < this.ColSel ? this.ColSel : this.Col;

            var startRow = this.Row < this.RowSel ? this.Row : this.RowSel;
            var endRow = this.Row < this.RowSel ? this.RowSel : this.Row;

            for (var i = startRow; i <= endRow; i++)
            {
                this.CopiedData.CopiedRecordList.Add(
                     new Record(
                         this.GetData<int>(i, (int)ColumnIndex.ChartNo, 0),
                         this.GetData<Auto>(i, (int)ColumnIndex.Auto, Auto.ON),
                         this.GetData<double>(i, (int)ColumnIndex.Upper1, 0),
                         this.GetData<double>(i, (int)ColumnIndex.Lower1, 0),
                         this.GetData<double>(i, (int)ColumnIndex.Upper2, 0),
                         this.GetData<double>(i, (int)ColumnIndex.Lower2, 0)));
            }
        }

        /// <summary>
        /// The paste of processing
        /// </summary>
        /// <returns></returns>
        public bool PasteData()
        {
            //Return false if not has already been copied
            if (this.CopiedData == null || this.CopiedData.CopiedRecordList == null)
            {
                return false;
            }

            //Return false if the column of pasted from and pasted point are not the same
            if (this.Col != this.CopiedData.Col)
            {
                return false;
            }

            var dataRow = this.Row;
            foreach (var record in this.CopiedData.CopiedRecordList)
            {

                for (var i = this.CopiedData.Col; i <= this.CopiedData.ColSel; i++)
                {
                    this.SetData(record, dataRow, i);
                }

                if (dataRow >= this.Rows.Count - 1)
                {
                    break;
                }

                dataRow += 1;
            }
            return true;
        }

        /// <summary>
        /// Copied data initialization
        /// </summary>
        public void InitializeCopiedData()
        {
            this.CopiedData = new CopiedChartData();
        }
        #endregion methods

        #region helpers

        /// <summary>
        /// Add a control style
        /// </summary>
        private void AddControlStyle()
        {
            base.Styles.Add(Color.Gray.Name).BackColor = Color.Gray;
        }

        /// <summary>
        /// Set a combo box
        /// </summary>
        private void SetDropdown()
        {
            var cmb = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            cmb.SelectedIndexChanged += (sender, e) =>
            {
                if (cmb.SelectedItem == null || (Auto)cmb.SelectedItem == this.GetData<Auto>(this.Row, (int)ColumnIndex.Auto, Auto.ON))
                {
                    return;
                }

                //Can not edit the column of Upper1·Lower1·Upper2·Lower2 at the time of Auto ON so change color of  Upper1·Lower1·Upper2·Lower2 to Gray
                string color = (Auto)cmb.SelectedItem == Auto.ON ? Color.Gray.Name : Color.White.Name;

                this.SetCellStyle(this.Row, (int)ColumnIndex.Upper1, color);
                this.SetCellStyle(this.Row, (int)ColumnIndex.Lower1, color);
                this.SetCellStyle(this.Row, (int)ColumnIndex.Upper2, color);
                this.SetCellStyle(this.Row, (int)ColumnIndex.Lower2, color);

                //To blank the numerical value of the target row at the time of Auto ON
                if ((Auto)cmb.SelectedItem == Auto.ON)
                {
                    this[this.Row, (int)ColumnIndex.Upper1] = null;
                    this[this.Row, (int)ColumnIndex.Lower1] = null;
                    this[this.Row, (int)ColumnIndex.Upper2] = null;
                    this[this.Row, (int)ColumnIndex.Lower2] = null;
                }
                else
                {
                    this[this.Row, (int)ColumnIndex.Upper1] = 0;
                    this[this.Row, (int)ColumnIndex.Lower1] = 0;
                    this[this.Row, (int)ColumnIndex.Upper2] = 0;
                    this[this.Row, (int)ColumnIndex.Lower2] = 0;
                }
            };

            cmb.Items.AddRange(new object[] { Auto.ON, Auto.OFF });
            this.Cols[(int)ColumnIndex.Auto].Editor = cmb;

        }


        /// <summary>
        /// Overwriting the information of the flexgrid
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>
        /// <param name="colIndex">column index</param>
        private void SetData(Record record, int rowIndex, int colIndex)
        {
            switch (colIndex)
            {
                case (int)ColumnIndex.Auto:
                    this.SetData(record, rowIndex);
                    break;

                case (int)ColumnIndex.Upper1:
                    this.SetUpper1(record, rowIndex);
                    break;

                case (int)ColumnIndex.Lower1:
                    this.SetLower1(record, rowIndex);
                    break;

                case (int)ColumnIndex.Upper2:
                    this.SetUpper2(record, rowIndex);
                    break;

                case (int)ColumnIndex.Lower2:
                    this.SetLower2(record, rowIndex);
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Overwriting the column of Auto
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>

        private void SetData(Record record, int rowIndex)
        {
            this.SetData(rowIndex, (int)ColumnIndex.Auto, record.Auto);

            string color;

            if (record.Auto == Auto.ON)
            {
                this[rowIndex, (int)ColumnIndex.Upper1] = null;
                this[rowIndex, (int)ColumnIndex.Lower1] = null;
                this[rowIndex, (int)ColumnIndex.Upper2] = null;
                this[rowIndex, (int)ColumnIndex.Lower2] = null;

                color= Color.Gray.Name;
            }
            else
            {
                this[rowIndex, (int)ColumnIndex.Upper1] = 0;
                this[rowIndex, (int)ColumnIndex.Lower1] = 0;
                this[rowIndex, (int)ColumnIndex.Upper2] = 0;
                this[rowIndex, (int)ColumnIndex.Lower2] = 0;

                color = Color.White.Name;
            }

            this.SetCellStyle(rowIndex, (int)ColumnIndex.Upper1, color);
            this.SetCellStyle(rowIndex, (int)ColumnIndex.Lower1, color);
            this.SetCellStyle(rowIndex, (int)ColumnIndex.Upper2, color);
            this.SetCellStyle(rowIndex, (int)ColumnIndex.Lower2, color);
        }

        /// <summary>
        /// Overwriting the column of Upper1
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>
        private void SetUpper1(Record record, int rowIndex)
        {
            if (this.GetData<Auto>(rowIndex, (int)ColumnIndex.Auto, Auto.ON) == Auto.OFF)
            {
                this.SetData(rowIndex, (int)ColumnIndex.Upper1, record.Upper1);
            }

        }

        /// <summary>
        /// Overwriting the column of Lower1
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>
        private void SetLower1(Record record, int rowIndex)
        {

            if (this.GetData<Auto>(rowIndex, (int)ColumnIndex.Auto, Auto.ON) == Auto.OFF)
            {

                this.SetData(rowIndex, (int)ColumnIndex.Lower1, record.Lower1);
            }


        }

        /// <summary>
        /// Overwriting the column of Upper2
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>
        private void SetUpper2(Record record, int rowIndex)
        {
            if (this.GetData<Auto>(rowIndex, (int)ColumnIndex.Auto, Auto.ON) == Auto.OFF)
            {
                this.SetData(rowIndex, (int)ColumnIndex.Upper2, record.Upper2);
            }

        }

        /// <summary>
        /// Overwriting the column of Lower2
        /// </summary>
        /// <param name="record">chart data information</param>
        /// <param name="rowIndex">chart number</param>
        private void SetLower2(Record record, int rowIndex)
        {

            if (this.GetData<Auto>(rowIndex, (int)ColumnIndex.Auto, Auto.ON) == Auto.OFF)
            {
                this.SetData(rowIndex, (int)ColumnIndex.Lower2, record.Lower2);
            }
        }

        /// <summary>
        /// Before overwriting to the flexgrid, check
        /// </summary>
        /// <param name="record">chart data information</param>
        private void SetData(Record record)
        {
            //Skip a chart number beyond the last row
            if (record.No > this.Rows.Count - 1)
            {
                return;
            }

            this.SetData(record.No, (int)ColumnIndex.Auto, record.Auto);
            if (record.Auto == Auto.OFF)
            {
                this.SetData(record.No, (int)ColumnIndex.Upper1, record.Upper1);
                this.SetData(record.No, (int)ColumnIndex.Lower1, record.Lower1);
                this.SetCellStyle(record.No, (int)ColumnIndex.Upper1, Color.White.Name);
                this.SetCellStyle(record.No, (int)ColumnIndex.Lower1, Color.White.Name);
                this.SetData(record.No, (int)ColumnIndex.Upper2, record.Upper2);
                this.SetData(record.No, (int)ColumnIndex.Lower2, record.Lower2);
                this.SetCellStyle(record.No, (int)ColumnIndex.Upper2, Color.White.Name);
                this.SetCellStyle(record.No, (int)ColumnIndex.Lower2, Color.White.Name);
            }
        }

        #endregion helpers
    }

}
#endregion class
