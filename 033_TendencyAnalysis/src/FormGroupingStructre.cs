/*
 * Shows a dialog of toggle buttons, one per structure entry, for assigning structures to one
 * grouping index, then writes the choice back into the shared assignment list. The constructor
 * builds the buttons from the list's current values, the OK and Cancel handlers set the flag that
 * getResult returns, and getStructureAssign copies the button states back. The caller should show
 * the form, check getResult, and then call getStructureAssign with the same index and list, since
 * both walks skip -2 entries the same way so button j matches the same slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace TendencyAnalysis
{
    /// <summary>
    /// フォームグルーピングのフォームに対し、構成内の部品次数選択を加えたクラス
    /// </summary>
    public partial class FormGroupingStructre : Form
    {
        /// <summary>
        /// 共通パラメータ
        /// </summary>
        /// <param name="formGroupingParam">グルーピング分析フォーム引数</param>
        /// <param name="index">グルーピング分析方法</param>
        /// <param name="structureAssignList">構成割当リスト</param>
        public FormGroupingStructre(FormGroupingParam formGroupingParam, int index, List<int> structureAssignList)
        {
            InitializeComponent();

            //初期セットアップ
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            //項目制御
            checkBtn = new CheckBox[formGroupingParam.extractCondition.structureList.Count];
            // j counts only the buttons created, so it moves only past entries that are not -2,
            // while i walks every entry.
            int j = 0;
            for (int i = 0; i < formGroupingParam.scInfoList.Count; i++)
            {

                //割当外の場合、割り当て済みの場合
                if (structureAssignList[i] != -2 && formGroupingParam.scInfoList.Count > formGroupingParam.extractCondition.structureList[j])
                {
                    byte colorRGB1 = 128;
                    byte colorRGB2 = 255;
                    byte colorRGB3 = 128;

                    checkBtn[j] = new CheckBox();
                    checkBtn[j].Appearance = System.Windows.Forms.Appearance.Button;
                    checkBtn[j].BackColor = System.Drawing.SystemColors.ControlLight;
                    checkBtn[j].FlatAppearance.BorderSize = 0;
                    checkBtn[j].FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(colorRGB1,colorRGB2,colorRGB3);
                    checkBtn[j].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    // Buttons are spaced 28 pixels apart and are 22 high, leaving a 6-pixel gap;
                    // the third button (j = 2) lands at y = 3 + 56 = 59.
                    checkBtn[j].Location = new System.Drawing.Point(5, 3 + 28 * j);
                    checkBtn[j].Size = new System.Drawing.Size(252, 22);
                    // The label is taken from scInfoList at the position stored in
                    // structureList[j], not at i.
                    checkBtn[j].Text = formGroupingParam.scInfoList[formGroupingParam.extractCondition.structureList[j]].scName;
                    checkBtn[j].UseVisualStyleBackColor = false;
                    panelStructre.Controls.Add(checkBtn[j]);

                    // A value equal to index starts checked, -1 starts enabled and unchecked, and
                    // any other value is disabled and darkened so it cannot be taken.
                    if (structureAssignList[i] == index)
                    {
                        checkBtn[j].Enabled = true;
                        checkBtn[j].Checked = true;
                    }
                    else if (structureAssignList[i] == -1){
                        checkBtn[j].Enabled = true;
                        checkBtn[j].BackColor = System.Drawing.SystemColors.ControlLight;
                    }
                    else
                    {
                        checkBtn[j].Enabled = false;
                        checkBtn[j].BackColor = System.Drawing.SystemColors.ControlDark;
                    }
                    j++;
                }
            }

        }

        //返り値取得用
        private bool valid = false;

        /// <summary>
        /// 変数コモンのチェックボタンリスト
        /// </summary>
        private CheckBox[] checkBtn;

        /// <summary>
        /// キャンセルボタン押下時
        /// </summary>
        /// <param name="sender">送信対象</param>
        /// <param name="e">発生イベント</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing through the title bar runs neither handler, so valid keeps its value, false
            // for a new form.
            valid = false;
            this.Close();
        }

        /// <summary>
        /// OKボタン押下時
        /// </summary>
        /// <param name="sender">送信対象</param>
        /// <param name="e">発生イベント</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            valid = true;
            this.Close();
        }

        /// <summary>
        /// 呼び出し条件を返す
        /// </summary>
        /// <returns></returns>
        public bool getResult() { return valid; }

        /// <summary>
        /// チェックされた場合に、パラメータに値をセットする
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="structureAssignList">構成割当リスト</param>
        public void getStructureAssign(int index, List<int> structureAssignList)
        {
            // Uses the constructor's counting, and the bounds and null checks stop at the buttons
            // that exist.
            int j = 0;
            for (int i = 0; i < structureAssignList.Count; i++)
            {
                //割り当て外の場合
                if (structureAssignList[i] != -2 && j < checkBtn.Count() && checkBtn[j] != null)
                {

                    //対象がチェックされた場合
                    if (checkBtn[j].Checked)
                    {
                        // A checked button claims the slot for this index.
                        structureAssignList[i] = index;
                    }
                    //対象が使用不可能ではなく、チェックされていない場合、
                    else if (checkBtn[j].Enabled && !checkBtn[j].Checked)
                    {
                        // An enabled unchecked button sets the slot to -1; disabled buttons match
                        // neither branch, so another group's value stays.
                        structureAssignList[i] = -1;
                    }

                    j++;
                }
                
            }
        }
    }
}
