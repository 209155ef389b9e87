/*
 * Lets the user pick one attribute and a set of its items from the unit rows in DatabaseManager,
 * then returns matching UnitFlexGrid records through UnitItemList once the dialog closes with OK.
 * The constructor fills the attribute combo box, and Load selects its first entry, which fills the
 * checked list with that attribute's items. On Select, the checked items become AttributeItemList
 * and the two radio groups are read into AllocateStatus and IsOverwrite. In Renban mode the result
 * is built here by GetUnitList; in the other modes SettingChartNoForm is shown and its
 * UnitItemList becomes the result. The caller sets SettableChartNoList before showing this form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Managers;
using DataAnalysisSupport.Controls.FlexGrids;
using System.Drawing;

namespace DataAnalysisSupport.Forms
{
    public partial class SelectUnitForm : AbstractForm
    {
        #region Definition

        /// <summary>
        /// One chosen attribute and item pair; buttonSelect_Click fills AttributeItemList with
        /// these, and SettingChartNoForm matches them against the database rows.
        /// </summary>
        public class Record
        {
            #region Variable

            private string attribute;

            private string item;

            #endregion

            #region Property

            public string Attribute
            {
                get
                {
                    return attribute;
                }
                set
                {
                    attribute = value;
                }
            }

            public string Item
            {
                get
                {
                    return item;
                }
                set
                {
                    item = value;
                }
            }

            #endregion

        }

        /// <summary>
        /// アドレス、品目の選択状態
        /// </summary>
        public enum Allocate
        {
            /// <summary>
            /// 連番
            /// </summary>
            Renban,
            /// <summary>
            /// アドレス
            /// </summary>
            Address,
            /// <summary>
            /// 品目
            /// </summary>
            Item,
        }

        #endregion

        #region Variable

        /// <summary>
        /// Shared by every record GetUnitList builds, so all of them get the same line color.
        /// </summary>
        private static Color lineColor = Color.DarkBlue;

        private List<Record> attributeItemList = null;

        /// <summary>
        /// The dialog's result, read by the caller after OK; it is an empty list when nothing was
        /// checked.
        /// </summary>
        private List<UnitFlexGrid.Record> unitItemList = null;

        /// <summary>
        /// Only set from the radio buttons inside buttonSelect_Click, so its value before Select is
        /// not the user's choice.
        /// </summary>
        private Allocate allocateStatus = Allocate.Renban;

        private Boolean isOverwrite = false;

        /// <summary>
        /// Never read by this form; buttonSelect_Click passes it on to SettingChartNoForm.
        /// </summary>
        private List<int> settableChartNoList = null;

        #endregion

        #region Property

        public List<Record> AttributeItemList
        {
            get
            {
                return attributeItemList;
            }
            set
            {
                attributeItemList = value;
            }
        }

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

        public Allocate AllocateStatus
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

        public Boolean IsOverwrite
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

        #endregion

        #region Constructor

        /// <summary>
        /// The lists are created before anything can read them, and the Renban and NoDo buttons are
        /// checked so each group has a selection. SetAttribute fills the combo box here, but
        /// nothing is selected until Load.
        /// </summary>
        public SelectUnitForm()
        {
            this.InitializeComponent();

            this.UnitItemList = new List<UnitFlexGrid.Record>();
            this.AttributeItemList = new List<Record>();

            this.radioButton_Renban.Checked = true;
            this.radioButton_NoDo.Checked = true;

            this.SetAttribute();
        }

        #endregion

        #region [Event] EventHandler

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged, which calls SetItem. If there are no
        /// attributes, nothing is selected and the item list stays empty.
        /// </summary>
        private void SelectUnitForm_Load(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            if (this.comboBoxAttribute.Items.Count > 0)
            {
                this.comboBoxAttribute.SelectedIndex = 0;
            }

        }

        private void comboBoxAttribute_SelectedIndexChanged(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.SetItem();
        }

        /// <summary>
        /// Builds the selection from the checked items, reads both radio groups, then closes with
        /// OK either at once or after SettingChartNoForm returns OK.
        /// </summary>
        private void buttonSelect_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            // A new list on every click keeps earlier entries from being added again when the user
            // clicks Select a second time after cancelling the chart number dialog.
            this.AttributeItemList = new List<Record>();

            foreach (String item in this.checkedListBoxItem.CheckedItems)
            {
                this.AttributeItemList.Add(new Record()
                {
                    Attribute = this.comboBoxAttribute.SelectedItem.ToString(),
                    Item = item,
                });
            }

            // The radio buttons have no CheckedChanged handler, so the choice is read only here.
            // Each child is cast to RadioButton, which works because the designer puts only radio
            // buttons in this group box.
            foreach (RadioButton control in this.groupBox1.Controls)
            {
                if (control.Checked == true)
                {
                    this.GroupBox1_RadioButton_CheckedChanged(control.Name);
                }
            }

            foreach (RadioButton control in this.groupBox2.Controls)
            {
                if (control.Checked == true)
                {
                    this.GroupBox2_RadioButton_CheckedChanged(control.Name);
                }
            }

            // When nothing is checked, the dialog still ends with OK and returns an empty
            // UnitItemList.
            if(this.checkedListBoxItem.CheckedItems.Count == 0)
            {
                this.UnitItemList = new List<UnitFlexGrid.Record>();

                this.DialogResult = DialogResult.OK;
                this.Close();

            }
            else
            {
                // Renban needs no chart number input, so the result is built directly.
                if (this.AllocateStatus == Allocate.Renban)
                {
                    this.UnitItemList = this.GetUnitList();

                    this.DialogResult = DialogResult.OK;
                    this.Close();

                }
                else
                {
                    // If this dialog is cancelled, this form stays open and UnitItemList keeps its
                    // earlier value.
                    using (SettingChartNoForm form = new SettingChartNoForm(this.AttributeItemList, this.AllocateStatus, this.IsOverwrite))
                    {
                        // This must be set before ShowDialog, because SettingChartNoForm reads it
                        // in its Load handler.
                        form.SettableChartNoList = this.SettableChartNoList;

                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            this.UnitItemList = form.UnitItemList;

                            this.DialogResult = DialogResult.OK;
                            this.Close();

                        }
                    }

                }

            }

        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            this.DialogResult = DialogResult.Cancel;
            this.Close();

        }

        private void buttonCheckAll_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            for (Int32 i = 0; i < this.checkedListBoxItem.Items.Count; i++)
            {
                this.checkedListBoxItem.SetItemChecked(i, true);
            }

        }

        private void buttonUncheckAll_Click(Object sender, EventArgs e)
        {
            LogManager.Trace("");

            for (Int32 i = 0; i < this.checkedListBoxItem.Items.Count; i++)
            {
                this.checkedListBoxItem.SetItemChecked(i, false);
            }

        }

        /// <summary>
        /// Clears the combo box and adds each attribute once, in the order it first appears in
        /// UnitInfoList. If GetInstance returns null, the combo box stays empty. Example: rows
        /// (X,a), (X,b), (Y,a) give X and Y.
        /// </summary>
        private void SetAttribute()
        {
            DatabaseManager databaseManager = DatabaseManager.GetInstance();

            this.comboBoxAttribute.Items.Clear();

            if (databaseManager != null)
            {
                databaseManager.UnitInfoList.ForEach((item) =>
                {
                    this.SetAttribute(item);

                });

            }

        }

        /// <summary>
        /// Clears the checked list first, so check marks from the previous attribute are lost. It
        /// returns early when nothing is selected, so SetItem(record) never sees a null
        /// SelectedItem.
        /// </summary>
        private void SetItem()
        {
            this.checkedListBoxItem.Items.Clear();

            if (this.comboBoxAttribute.SelectedItem == null)
            {
                return;

            }

            DatabaseManager databaseManager = DatabaseManager.GetInstance();

            if (databaseManager != null)
            {
                databaseManager.UnitInfoList.ForEach((item) =>
                {
                    this.SetItem(item);

                });

            }

        }

        /// <summary>
        /// In two passes, turns the checked items into one record per matching database row.
        /// Example: with attribute X selected, items a and b checked, and rows (X,a), (Y,a), (X,b)
        /// in UnitInfoList, the result holds a then b. The order follows the database, not the
        /// check order.
        /// </summary>
        private List<UnitFlexGrid.Record> GetUnitList()
        {
            List<UnitFlexGrid.Record> unitList = new List<UnitFlexGrid.Record>();

            foreach (String item in this.checkedListBoxItem.CheckedItems)
            {
                unitList.Add(
                    new UnitFlexGrid.Record()
                    {
                        UnitInfo = new Databases.ReadTables.MonitorUnitInfo.UnitInfoRecord()
                        {
                            Attribute = this.comboBoxAttribute.SelectedItem.ToString(),
                            Item = item,
                        },
                    });
            }

            // This second pass walks UnitInfoList, so a pair that appears twice in the database
            // gives two records.
            List<UnitFlexGrid.Record> recordList = new List<UnitFlexGrid.Record>();

            DatabaseManager.GetInstance().UnitInfoList.ForEach((item) =>
            {
                UnitFlexGrid.Record record = unitList.Find((unit) =>
                {
                    return (unit.UnitInfo.Attribute == item.Attribute && unit.UnitInfo.Item == item.Item) ? true : false;
                });

                // Rows whose attribute and item were not both checked add nothing.
                if(record == null)
                {
                    return;
                }

                // Address, DispUnit and Item come from the database row. Axis comes from the
                // matching entry built in the first pass, and the color is the shared lineColor.
                recordList.Add(
                    new UnitFlexGrid.Record()
                    {
                        UnitInfo = new Databases.ReadTables.MonitorUnitInfo.UnitInfoRecord()
                        {
                            Address = item.Address,
                            DispUnit = item.DispUnit,
                            Item = item.Item,
                        },
                        Axis = record.Axis,
                        LineColor = lineColor,
                    });

                return;
            });

            return recordList;
        }

        /// <summary>
        /// Maps a radio button's name to an Allocate value. A name that matches no case leaves
        /// AllocateStatus unchanged.
        /// </summary>
        private void GroupBox1_RadioButton_CheckedChanged(string buttonName)
        {
            switch (buttonName)
            {
                case nameof(this.radioButton_Renban):
                    this.AllocateStatus = Allocate.Renban;
                    break;

                case nameof(this.radioButton_Address):
                    this.AllocateStatus = Allocate.Address;
                    break;

                case nameof(this.radioButton_Item):
                    this.AllocateStatus = Allocate.Item;
                    break;
            }
        }

        /// <summary>
        /// Do sets overwrite to true and NoDo sets it to false. Any other name leaves IsOverwrite
        /// unchanged.
        /// </summary>
        private void GroupBox2_RadioButton_CheckedChanged(string buttonName)
        {
            switch (buttonName)
            {
                case nameof(this.radioButton_Do):
                    this.IsOverwrite = true;
                    break;

                case nameof(this.radioButton_NoDo):
                    this.IsOverwrite = false;
                    break;

            }
        }

        /// <summary>
        /// Contains keeps duplicates out, because many database rows can share one attribute.
        /// </summary>
        private void SetAttribute(Databases.ReadTables.MonitorUnitInfo.UnitInfoRecord record)
        {
            if (this.comboBoxAttribute.Items.Contains(record.Attribute) == false)
            {
                this.comboBoxAttribute.Items.Add(record.Attribute);
            }
        }

        /// <summary>
        /// Only rows whose attribute is the one currently selected are added, and each item appears
        /// once.
        /// </summary>
        private void SetItem(Databases.ReadTables.MonitorUnitInfo.UnitInfoRecord record)
        {
            if (record.Attribute == this.comboBoxAttribute.SelectedItem.ToString())
            {
                if (this.checkedListBoxItem.Items.Contains(record.Item) == false)
                {
                    this.checkedListBoxItem.Items.Add(record.Item);
                }
            }
        }

        #endregion

    }

}
