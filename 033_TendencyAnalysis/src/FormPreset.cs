/*
 * Shows a fixed-size modal list of preset names to pick from. FormPresetParam carries the preset
 * type, which chooses the label text, and the names, which are listed in order with the first one
 * preselected. The OK and Cancel buttons close the dialog through their DialogResult values, and
 * GetResult returns the chosen list position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TendencyAnalysis
{
    /// <summary>
    /// PresetList starts empty, and the caller fills it before creating the form.
    /// </summary>
    public class FormPresetParam
    {
        public Constants.PresetType PresetType;
        public List<string> PresetList;

        public FormPresetParam(Constants.PresetType preset)
        {
            PresetType = preset;
            PresetList = new List<string>();
        }
    }

    /// <summary>
    /// プリセット選択表示部
    /// </summary>
    public partial class FormPreset : Form
    {
        public FormPreset(FormPresetParam param)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;

            // Any other preset type keeps the label text from the resources.
            if (param.PresetType == Constants.PresetType.UserPreset)
            {
                labelName.Text = global::TendencyAnalysis.Properties.Resource_FormPreset.FormPresetUserPresetSelect;
            }
            else if (param.PresetType == Constants.PresetType.MakerPreset)
            {
                labelName.Text = global::TendencyAnalysis.Properties.Resource_FormPreset.FormPresetMakerPresetSelect;
            }

            // With no names the list stays empty and GetResult returns -1.
            if (param.PresetList.Count > 0)
            {
                for (int i = 0; i < param.PresetList.Count; i++)
                {
                    listBoxPreset.Items.Add(param.PresetList[i]);
                }
                listBoxPreset.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// キャンセルボタンを押した時の処理
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only logs; the button's DialogResult.Cancel closes the dialog.
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.apb());
        }

        /// <summary>
        /// OKボタンを押した時の処理
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only logs; the button's DialogResult.OK closes the dialog.
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.apc());
        }

        /// <summary>
        /// 選択されたインデックスを返す
        /// </summary>
        public Int32 GetResult()
        {
            // The result is a position in PresetList, because the items were added in that order.
            return (listBoxPreset.SelectedIndex);
        }

        private void listBoxPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.INFO(global::TendencyAnalysis.Properties.bj.aua() + listBoxPreset.SelectedItem.ToString());
        }
    }
}
