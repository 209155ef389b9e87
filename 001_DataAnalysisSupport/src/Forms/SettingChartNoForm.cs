/*
 * Lets the user assign chart numbers and axes to selected units in a ChartNoFlexGrid, keyed by
 * address or by item depending on the Allocate mode SelectUnitForm passes in. The constructor
 * turns the attribute and item pairs into UnitItemList and sets up the grid for the mode. Load
 * then fills the grid using SettableChartNoList and the overwrite flag, which the caller must set
 * before ShowDialog. On Select, the grid's rows are written back onto UnitItemList, and the caller
 * reads that list after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Controls.FlexGrids;

namespace DataAnalysisSupport.Forms
{
    public partial class SettingChartNoForm : AbstractForm
    {
        #region Variable

        private List<UnitFlexGrid.Record> unitItemList = null;

        /// <summary>
        /// Assigned by the caller after construction, so it is first read in the Load handler, not
        /// in the constructor.
        /// </summary>
        private List<Int32> settableChartNoList = null;

        private SelectUnitForm.Allocate allocateStatus = SelectUnitForm.Allocate.Renban;

        private Boolean isOverwrite = false;

        #endregion

        #region Property

        public List<UnitFlexGrid.Record> UnitItemList
        {
            get
            {
                return unitItemList;
            }
            set
            {
                unitItemList = value;
            }
        }

        public List<Int32> SettableChartNoList
        {
            get
            {
                return settableChartNoList;
            }
            set
            {
                settableChartNoList = value;
            }
        }

        private SelectUnitForm.Allocate AllocateStatus
        {
            get
            {
                return allocateStatus;
            }
            set
            {
                allocateStatus = value;
            }
        }

        private Boolean IsOverwrite
        {
            get
            {
                return isOverwrite;
            }
            set
            {
                isOverwrite = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The mode and overwrite flag are stored before SetUnitList runs, and the grid is set up
        /// for the mode before Load fills it.
        /// </summary>
        public SettingChartNoForm(List<SelectUnitForm.Record> attributeItemList, SelectUnitForm.Allocate allocateStatus, Boolean isOverwrite)
        {
            this.InitializeComponent();

            this.UnitItemList = new List<UnitFlexGrid.Record>();

            this.AllocateStatus = allocateStatus;
            this.IsOverwrite = isOverwrite;

            this.SetUnitList(attributeItemList);

            this.chartNoFlexGrid.Initialize(allocateStatus);

        }

        #endregion

        #region [Event] EventHandler

        /// <summary>
        /// The grid is filled here rather than in the constructor, so that it sees the
        /// SettableChartNoList the caller assigned after construction.
        /// </summary>
        private void SettingChartNoForm_Load(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.chartNoFlexGrid.SetList(this.UnitItemList, this.SettableChartNoList, this.IsOverwrite);

        }

        /// <summary>
        /// Copies each grid row's ChartNo and Axis onto the matching units in UnitItemList before
        /// closing with OK.
        /// </summary>
        private void buttonSelect_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.SetUnitList(this.chartNoFlexGrid.GetList());

            this.DialogResult = DialogResult.OK;
            this.Close();

        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.DialogResult = DialogResult.Cancel;
            this.Close();

        }

        /// <summary>
        /// Adds one record for each database row whose attribute and item match a selected pair, in
        /// database order. Only DispUnit and Item are filled in, since the grid keys on one of
        /// these.
        /// </summary>
        private void SetUnitList(List<SelectUnitForm.Record> attributeItemList)
        {
            DatabaseManager databaseManager = DatabaseManager.GetInstance();

            databaseManager.UnitInfoList.ForEach((item) =>
            {
                SelectUnitForm.Record attributeItem = attributeItemList.Find((attribItemlist) =>
                {
                    return (attribItemlist.Attribute == item.Attribute && attribItemlist.Item == item.Item) ? true : false;
                });

                if (attributeItem == null)
                {
                    return;
                }

                this.UnitItemList.Add(new UnitFlexGrid.Record()
                {
                    UnitInfo = new Databases.ReadTables.MonitorUnitInfo.UnitInfoRecord()
                    {
                        DispUnit = item.DispUnit,
                        Item = attributeItem.Item,
                    },
                });
            });
        }

        /// <summary>
        /// Changes the existing records in UnitItemList in place. For each unit it takes the first
        /// grid row whose AllocateItem equals the key.
        /// </summary>
        private void SetUnitList(List<ChartNoFlexGrid.Record> chartNoRecordList)
        {
            this.UnitItemList.ForEach((unit) =>
            {
                String searchValue = "";

                // In Address mode the key is DispUnit; in every other mode it is Item. Example: if
                // a unit's Item is "a" and a grid row with AllocateItem "a" has ChartNo 2, that
                // unit gets ChartNo 2 and that row's Axis.
                if(this.AllocateStatus == SelectUnitForm.Allocate.Address)
                {
                    searchValue = unit.UnitInfo.DispUnit;
                }
                else
                {
                    searchValue = unit.UnitInfo.Item;
                }

                ChartNoFlexGrid.Record chartNoRecord = chartNoRecordList.Find((allocate) =>
                {
                    return (allocate.AllocateItem == searchValue) ? true : false;
                });

                // A unit with no matching row keeps the ChartNo and Axis it already had.
                if (chartNoRecord == null)
                {
                    return;
                }

                unit.ChartNo = chartNoRecord.ChartNo;
                unit.Axis = chartNoRecord.Axis;

                return;
            });

        }

        #endregion

    }

}
