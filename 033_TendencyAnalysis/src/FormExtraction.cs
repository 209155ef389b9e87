/*
 * Edits an extraction condition in a modal dialog. FormExtractionParam carries the condition, the
 * equipment list, the per-unit value lists and a default date range into the constructor, which
 * loads the checks, the radio choice, the dates and the month and weekday bit masks into the
 * controls. The OK and Cancel handlers only set result and close the dialog. The caller reads
 * GetResult, and FormExtractionUpdateParam writes the control state back into the condition; that
 * write can still fail on a reversed date range. The month and dayOfWeek fields carry the masks
 * between the constructor, the day-selection sub-dialog and the write-back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TendencyAnalysis
{
    /// <summary>
    /// Bundles what the dialog reads: the condition being edited, the equipment whose names fill
    /// checkedListBoxSC, the value lists shown for each radio choice, and the dates used when no
    /// term is saved. scInfoList refers to the caller's list object.
    /// </summary>
    public class FormExtractionParam
    {
        /// <summary>
        /// Edited in place by FormExtractionUpdateParam. Its structureList and
        /// unitAdditionalParamList hold item positions in the dialog's two checked list boxes.
        /// </summary>
        public ControllerSettings.ExtractCondition extractCondition;
        public List<DataManager.ScInfo> scInfoList;
        public DataManager.UnitAdditionalParamInfo unitAdditionalParamInfo;

        /// <summary>
        /// Fills the pickers only when the saved condition has termSetting off.
        /// </summary>
        public DateTime startDateTime;
        public DateTime endDateTime;


        public FormExtractionParam(ControllerSettings.ExtractCondition ExtractCondition, List<DataManager.ScInfo> SCInfoList, DataManager.UnitAdditionalParamInfo UnitAdditionalParamInfo, DateTime StartDateTime, DateTime EndDateTime)
        {
            extractCondition = ExtractCondition;
            scInfoList = SCInfoList;
            unitAdditionalParamInfo = UnitAdditionalParamInfo;
            startDateTime = StartDateTime;
            endDateTime = EndDateTime;
        }
    }

    /// <summary>
    /// 抽出条件
    /// </summary>
    public partial class FormExtraction : Form
    {
        /// <summary>
        /// Set to true only by the OK handler, and only after at least one equipment entry is
        /// checked. Cancel leaves it false.
        /// </summary>
        private bool result = false;
        /// <summary>
        /// Bit masks in which bit i stands for the i-th name of Constants.Month or
        /// Constants.DayOfWeek. They are kept in fields so the day-selection dialog can change them
        /// before they are written back.
        /// </summary>
        private int month;
        private int dayOfWeek;
        private FormExtractionParam param = null;
        /// <summary>
        /// Stays true until a radio handler first runs. The first non-None choice restores the
        /// saved unitAdditionalParamList checks, and any later choice checks every item. Choosing
        /// None also clears this flag, so a condition that starts at None never restores its saved
        /// checks.
        /// </summary>
        private bool unitAdditionalParamFirst = true;
        /// <summary>
        /// Keeps the monitor-data notice to at most one showing per dialog instance.
        /// </summary>
        private bool semiConductorDataChange = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormExtraction(FormExtractionParam formExtractionParam)
        {
            InitializeComponent();

            // Must be assigned before the radio switch below. Setting Checked raises
            // CheckedChanged, and those handlers read param.
            param = formExtractionParam;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            // Unknown enum values fall back to None. The handler that runs here sees
            // unitAdditionalParamFirst still true, so a saved Type name, Version or Capacity
            // choice gets its saved item checks back.
            switch (formExtractionParam.extractCondition.unitAdditionalParam)
            {
                case Constants.UnitAdditionalParam.None: radioButtonNone.Checked = true; break;
                case Constants.UnitAdditionalParam.TypeName: radioButtonTypeName.Checked = true; break;
                case Constants.UnitAdditionalParam.SwVersion: radioButtonSWVersion.Checked = true; break;
                case Constants.UnitAdditionalParam.Capacity: radioButtonCapacity.Checked = true; break;
                default: radioButtonNone.Checked = true; break;
            }

            // When the current culture name equals either of the two compared values, the pickers
            // use the Long format. Otherwise they use Custom, which is the only format that shows
            // the CustomFormat assigned below.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == global::TendencyAnalysis.Properties.bj.atx() || System.Threading.Thread.CurrentThread.CurrentCulture.Name == global::TendencyAnalysis.Properties.bj.aod())
            {
                dateTimePickerEndDate.Format = DateTimePickerFormat.Long;
                dateTimePickerStartDate.Format = DateTimePickerFormat.Long;
            }
            else
            {
                dateTimePickerEndDate.Format = DateTimePickerFormat.Custom;
                dateTimePickerStartDate.Format = DateTimePickerFormat.Custom;
            }
            dateTimePickerEndDate.CustomFormat = global::TendencyAnalysis.Properties.Resource_FormExtraction.DateTimePickerCustomFormat;
            dateTimePickerStartDate.CustomFormat = global::TendencyAnalysis.Properties.Resource_FormExtraction.DateTimePickerCustomFormat;

            // A saved term restores its masks and reads the saved date strings back through the
            // pickers' Text. Without one, the pickers take the supplied default range and every
            // month and weekday bit is set.
            if (formExtractionParam.extractCondition.termSetting)
            {
                month = formExtractionParam.extractCondition.month;
                dayOfWeek = formExtractionParam.extractCondition.dayOfWeek;

                dateTimePickerEndDate.Text = formExtractionParam.extractCondition.endDate;
                dateTimePickerStartDate.Text = formExtractionParam.extractCondition.startDate;
            }
            else
            {
                dateTimePickerStartDate.Value = formExtractionParam.startDateTime;
                dateTimePickerEndDate.Value = formExtractionParam.endDateTime;

                // Sets the low n bits, where n is the enum's name count. For example, 7 names give
                // 0b1111111 = 127.
                int size = Enum.GetNames(typeof(Constants.Month)).Length;
                month = 0;
                for (int i = 0; i < size; i++)
                {
                    month |= (1 << i);
                }

                size = Enum.GetNames(typeof(Constants.DayOfWeek)).Length;
                dayOfWeek = 0;
                for (int i = 0; i < size; i++)
                {
                    dayOfWeek |= (1 << i);
                }
            }

            // Shows the date panel only when a term is in use. checkBoxTermSetting_CheckedChanged
            // keeps the two in step after this.
            checkBoxTermSetting.Checked = formExtractionParam.extractCondition.termSetting;
            panelTermSetting.Visible = formExtractionParam.extractCondition.termSetting;

            // SetItemChecked does not change SelectedIndex, so restoring the equipment checks here
            // does not run checkedListBoxSC_SelectedIndexChanged or disable the other groups.
            InitializeStructure();
        }

        /// <summary>
        /// Formの設定を抽出条件に反映
        /// </summary>
        public bool FormExtractionUpdateParam(FormExtractionParam formExtractionParam)
        {
            // Returns false, without touching the condition, when the end day is earlier than the
            // start day. Only the date parts are compared, so a start and end on the same day give
            // CompareTo 0 and pass.
            if (checkBoxTermSetting.Checked)
            {
                int ret = dateTimePickerEndDate.Value.Date.CompareTo(dateTimePickerStartDate.Value.Date);
                if (ret < 0)
                {
                    MessageBox.Show(global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrStartEndDay, global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    LogManager.ERROR(global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrStartEndDay);
                    return false;
                }
            }

            // Stores the positions of the checked equipment entries in list order. For example,
            // checks on entries 0 and 2 of four store [0, 2].
            formExtractionParam.extractCondition.structureList.Clear();
            for (int i = 0; i < checkedListBoxSC.Items.Count; i++)
            {
                if (checkedListBoxSC.GetItemChecked(i)) formExtractionParam.extractCondition.structureList.Add(i);
            }

            if (radioButtonNone.Checked) formExtractionParam.extractCondition.unitAdditionalParam = Constants.UnitAdditionalParam.None;
            else if (radioButtonTypeName.Checked) formExtractionParam.extractCondition.unitAdditionalParam = Constants.UnitAdditionalParam.TypeName;
            else if (radioButtonSWVersion.Checked) formExtractionParam.extractCondition.unitAdditionalParam = Constants.UnitAdditionalParam.SwVersion;
            else if (radioButtonCapacity.Checked) formExtractionParam.extractCondition.unitAdditionalParam = Constants.UnitAdditionalParam.Capacity;

            // Stores item positions in whichever list the current radio choice loaded. With None
            // the list box was cleared and hidden, so nothing is stored.
            formExtractionParam.extractCondition.unitAdditionalParamList.Clear();
            if (!radioButtonNone.Checked)
            {
                for (int i = 0; i < checkedListBoxUnitAdditionalParam.Items.Count; i++)
                {
                    if (checkedListBoxUnitAdditionalParam.GetItemChecked(i)) formExtractionParam.extractCondition.unitAdditionalParamList.Add((uint)i);
                }
            }

            // Saves the dates as strings using the format string passed to ToString. The
            // constructor later reads them back through the pickers' Text.
            if (checkBoxTermSetting.Checked)
            {
                formExtractionParam.extractCondition.termSetting = true;
                formExtractionParam.extractCondition.startDate = dateTimePickerStartDate.Value.ToString(global::TendencyAnalysis.Properties.bj.aey());
                formExtractionParam.extractCondition.endDate = dateTimePickerEndDate.Value.ToString(global::TendencyAnalysis.Properties.bj.aey());
            }
            else
            {
                // Without a term, any mask changes from the day-selection dialog are dropped, and
                // both masks reset to all bits set, the same default the constructor uses.
                formExtractionParam.extractCondition.termSetting = false;
                formExtractionParam.extractCondition.startDate = "";
                formExtractionParam.extractCondition.endDate = "";

                int size = Enum.GetNames(typeof(Constants.Month)).Length;
                month = 0;
                for (int i = 0; i < size; i++)
                {
                    month |= (1 << i);
                }

                size = Enum.GetNames(typeof(Constants.DayOfWeek)).Length;
                dayOfWeek = 0;
                for (int i = 0; i < size; i++)
                {
                    dayOfWeek |= (1 << i);
                }
            }

            // Written after both branches, so the condition always receives the current field
            // values.
            formExtractionParam.extractCondition.month = month;
            formExtractionParam.extractCondition.dayOfWeek = dayOfWeek;

            return true;
        }

        /// <summary>
        /// 処理結果を返す
        /// </summary>
        public bool GetResult()
        {
            // True only after OK closed the dialog with at least one equipment entry checked.
            return result;
        }

        /// <summary>
        /// キャンセルボタンを押した時の処理
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.apb());
            result = false;
            Close();
        }

        /// <summary>
        /// OKボタンを押した時の処理
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.apc());

            // 装置未選択ならエラーメッセージ表示
            if (checkedListBoxSC.CheckedItems.Count == 0)
            {
                // The dialog stays open so the user can pick equipment. The date order is not
                // checked here; FormExtractionUpdateParam checks it.
                MessageBox.Show(global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrSetParam, global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogManager.ERROR(global::TendencyAnalysis.Properties.Resource_FormExtraction.ErrSetParam);
                result = false;
                return;
            }

            result = true;
            Close();
        }

        /// <summary>
        /// 日選択設定ボタンを押した時の処理
        /// </summary>
        private void buttonDayTime_Click(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avw());
            // The sub-dialog starts from the current masks. month and dayOfWeek are overwritten
            // through the ref parameters only when its GetResult is true, so cancelling keeps the
            // previous masks.
            FormExtractionDate form = new FormExtractionDate(month, dayOfWeek);
            form.ShowDialog();
            if (form.GetResult())
            {
                form.FormExtractionDateUpdateParam(ref month, ref dayOfWeek);
            }
        }

        /// <summary>
        /// Rebuilds the equipment list from scInfoList in order, so item i matches scInfoList[i],
        /// then re-checks the saved positions. A position at or beyond the item count is skipped;
        /// for example, a saved 5 with only 3 entries is ignored.
        /// </summary>
        private void InitializeStructure()
        {
            checkedListBoxSC.Items.Clear();
            for (int i = 0; i < param.scInfoList.Count; i++)
            {
                checkedListBoxSC.Items.Add(param.scInfoList[i].scName);
            }
            for (int i = 0; i < param.extractCondition.structureList.Count; i++)
            {
                if (checkedListBoxSC.Items.Count > param.extractCondition.structureList[i])
                {
                    checkedListBoxSC.SetItemChecked((int)param.extractCondition.structureList[i], true);
                }
            }
        }

        /// <summary>
        /// Only toggles the panel's visibility and leaves the pickers' values alone.
        /// FormExtractionUpdateParam decides from Checked whether the dates are used.
        /// </summary>
        private void checkBoxTermSetting_CheckedChanged(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avv() + checkBoxTermSetting.Enabled.ToString());
            panelTermSetting.Visible = checkBoxTermSetting.Checked;
        }

        /// <summary>
        /// Choosing None empties and hides the value list, so no values are saved, and ends the
        /// first-time restore of saved checks.
        /// </summary>
        private void radioButtonNone_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNone.Checked == true)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avu());
                checkedListBoxUnitAdditionalParam.Items.Clear();
                checkedListBoxUnitAdditionalParam.Visible = false;
                unitAdditionalParamFirst = false;
            }
        }

        /// <summary>
        /// Loads the type names from param. On the first non-None choice it re-checks the saved
        /// positions that still fit the list; on any later switch it checks every item.
        /// </summary>
        private void radioButtonTypeName_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTypeName.Checked == true)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avt());
                checkedListBoxUnitAdditionalParam.Items.Clear();
                checkedListBoxUnitAdditionalParam.Visible = true;
                for (int i = 0; i < param.unitAdditionalParamInfo.TypeNameList.Count; i++)
                {
                    checkedListBoxUnitAdditionalParam.Items.Add(param.unitAdditionalParamInfo.TypeNameList[i]);
                }

                if (unitAdditionalParamFirst)
                {
                    for (int i = 0; i < param.extractCondition.unitAdditionalParamList.Count; i++)
                    {
                        // Saved positions are uint. Any position not below the item count is
                        // skipped before the cast to int.
                        if (checkedListBoxUnitAdditionalParam.Items.Count > param.extractCondition.unitAdditionalParamList[i])
                        {
                            checkedListBoxUnitAdditionalParam.SetItemChecked((int)param.extractCondition.unitAdditionalParamList[i], true);
                        }
                    }
                    unitAdditionalParamFirst = false;
                }
                else
                {
                    // After a switch the saved positions belong to a different list, so every item
                    // starts checked instead.
                    for (int i = 0; i < checkedListBoxUnitAdditionalParam.Items.Count; i++)
                    {
                        checkedListBoxUnitAdditionalParam.SetItemChecked(i, true);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the type-name handler, using VersionList.
        /// </summary>
        private void radioButtonSWVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSWVersion.Checked == true)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avs());
                checkedListBoxUnitAdditionalParam.Items.Clear();
                checkedListBoxUnitAdditionalParam.Visible = true;
                for (int i = 0; i < param.unitAdditionalParamInfo.VersionList.Count; i++)
                {
                    checkedListBoxUnitAdditionalParam.Items.Add(param.unitAdditionalParamInfo.VersionList[i]);
                }

                if (unitAdditionalParamFirst)
                {
                    for (int i = 0; i < param.extractCondition.unitAdditionalParamList.Count; i++)
                    {
                        if (checkedListBoxUnitAdditionalParam.Items.Count > param.extractCondition.unitAdditionalParamList[i])
                        {
                            checkedListBoxUnitAdditionalParam.SetItemChecked((int)param.extractCondition.unitAdditionalParamList[i], true);
                        }
                    }
                    unitAdditionalParamFirst = false;
                }
                else
                {
                    for (int i = 0; i < checkedListBoxUnitAdditionalParam.Items.Count; i++)
                    {
                        checkedListBoxUnitAdditionalParam.SetItemChecked(i, true);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the type-name handler, using CapacityList.
        /// </summary>
        private void radioButtonCapacity_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCapacity.Checked == true)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avr());
                checkedListBoxUnitAdditionalParam.Items.Clear();
                checkedListBoxUnitAdditionalParam.Visible = true;
                for (int i = 0; i < param.unitAdditionalParamInfo.CapacityList.Count; i++)
                {
                    checkedListBoxUnitAdditionalParam.Items.Add(param.unitAdditionalParamInfo.CapacityList[i]);
                }

                if (unitAdditionalParamFirst)
                {
                    for (int i = 0; i < param.extractCondition.unitAdditionalParamList.Count; i++)
                    {
                        if (checkedListBoxUnitAdditionalParam.Items.Count > param.extractCondition.unitAdditionalParamList[i])
                        {
                            checkedListBoxUnitAdditionalParam.SetItemChecked((int)param.extractCondition.unitAdditionalParamList[i], true);
                        }
                    }
                    unitAdditionalParamFirst = false;
                }
                else
                {
                    for (int i = 0; i < checkedListBoxUnitAdditionalParam.Items.Count; i++)
                    {
                        checkedListBoxUnitAdditionalParam.SetItemChecked(i, true);
                    }
                }
            }
        }

        /// <summary>
        /// Checks every entry, shows the monitor-data notice at most once, forces None and disables
        /// the parameter and term groups. No handler in this form sets their Enabled back to true.
        /// </summary>
        private void buttonSCSelectAll_Click(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avq() + buttonSCSelectAll.Enabled.ToString());
            // Compares against scInfoList.Count, which equals the item count because
            // InitializeStructure adds one item per entry.
            if (checkedListBoxSC.CheckedItems.Count == param.scInfoList.Count) return;

            for (int i = 0; i < checkedListBoxSC.Items.Count; i++)
            {
                checkedListBoxSC.SetItemChecked(i, true);
            }
            if (semiConductorDataChange)
            {
                MessageBox.Show(global::TendencyAnalysis.Properties.Resource_FormExtraction.MonitorDataChangedMsg, global::TendencyAnalysis.Properties.Resource_FormMain.FormMainMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                semiConductorDataChange = false;
            }
            radioButtonNone.Checked = true;
            groupBoxUnitAdditionalParamRadio.Enabled = false;
            groupBoxTermSetting.Enabled = false;
            radioButtonNone.Checked = true;
        }

        /// <summary>
        /// Unchecks every entry and forces None. It then clears the three value lists held by
        /// param.unitAdditionalParamInfo, which the radio handlers load from, so Type name, Version
        /// and Capacity show empty lists afterward.
        /// </summary>
        private void buttonSCDeselectAll_Click(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avp() + buttonSCDeselectAll.Enabled.ToString());
            for (int i = 0; i < checkedListBoxSC.Items.Count; i++)
            {
                checkedListBoxSC.SetItemChecked(i, false);
            }

            radioButtonNone.Checked = true;
            param.unitAdditionalParamInfo.CapacityList.Clear();
            param.unitAdditionalParamInfo.TypeNameList.Clear();
            param.unitAdditionalParamInfo.VersionList.Clear();
        }

        /// <summary>
        /// Does nothing while no entry is selected. Once any entry is checked, it forces None,
        /// disables the parameter and term groups, and shows the monitor-data notice at most once
        /// per dialog.
        /// </summary>
        private void checkedListBoxSC_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBoxSC.SelectedIndex >= 0)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avo() + checkedListBoxSC.SelectedIndex.ToString() + global::TendencyAnalysis.Properties.bj.aov() + checkedListBoxSC.GetItemCheckState(checkedListBoxSC.SelectedIndex).ToString());
            }
            else
            {
                return;
            }

            if (checkedListBoxSC.CheckedItems.Count != 0)
            {
                radioButtonNone.Checked = true;
                groupBoxUnitAdditionalParamRadio.Enabled = false;
                groupBoxTermSetting.Enabled = false;

                if (semiConductorDataChange)
                {
                    MessageBox.Show(global::TendencyAnalysis.Properties.Resource_FormExtraction.MonitorDataChangedMsg, global::TendencyAnalysis.Properties.Resource_FormMain.FormMainMsgString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    semiConductorDataChange = false;
                }
            }
        }


        /// <summary>
        /// Only logs the selected position and its check state.
        /// </summary>
        private void checkedListBoxUnitAdditionalParam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBoxUnitAdditionalParam.SelectedIndex >= 0)
            {
                LogManager.INFO(global::TendencyAnalysis.Properties.bj.avn() + checkedListBoxUnitAdditionalParam.SelectedIndex.ToString() + global::TendencyAnalysis.Properties.bj.aov() + checkedListBoxUnitAdditionalParam.GetItemCheckState(checkedListBoxUnitAdditionalParam.SelectedIndex).ToString());
            }
        }

        /// <summary>
        /// Logging only; FormExtractionUpdateParam checks the date order.
        /// </summary>
        private void dateTimePickerStartDay_ValueChanged(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avm() + dateTimePickerStartDate.Value.ToString());
        }

        private void dateTimePickerEndDay_ValueChanged(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.avl() + dateTimePickerEndDate.Value.ToString());
        }
    }
}
