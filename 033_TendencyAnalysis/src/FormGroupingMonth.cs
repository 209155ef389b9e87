using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TendencyAnalysis.Properties;

namespace TendencyAnalysis
{
    /// <summary>
    /// 月割り当て選択フォームクラス (FormGroupingYear と同じ作りで、12か月分)
    /// </summary>
    public class FormGroupingMonth : Form
    {
        //非公開メンバ変数(処理失敗)
        private bool Result = false;

        private System.ComponentModel.IContainer components = null;
        private Button buttonOk;
        private Button buttonCancel;
        private Panel groupBoxMonth;
        private CheckBox[] monthCheckListBox;

        /// <summary>
        /// コンストラクタ(月割り当て選択フォーム)
        /// </summary>
        /// <param name="index">編集中のグループのindex</param>
        /// <param name="monthList">月(0-11)毎の割り当て先グループ、未割当は-1</param>
        public FormGroupingMonth(int index, int[] monthList)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;

            string[] monthText = { Resource_FormGroupingMonth.FormGroupingMonth1, Resource_FormGroupingMonth.FormGroupingMonth2, Resource_FormGroupingMonth.FormGroupingMonth3,
                                   Resource_FormGroupingMonth.FormGroupingMonth4, Resource_FormGroupingMonth.FormGroupingMonth5, Resource_FormGroupingMonth.FormGroupingMonth6,
                                   Resource_FormGroupingMonth.FormGroupingMonth7, Resource_FormGroupingMonth.FormGroupingMonth8, Resource_FormGroupingMonth.FormGroupingMonth9,
                                   Resource_FormGroupingMonth.FormGroupingMonth10, Resource_FormGroupingMonth.FormGroupingMonth11, Resource_FormGroupingMonth.FormGroupingMonth12 };

            // monthList and monthText are indexed up to MaxMonthCount, so both need at least that
            // many entries; monthText has 12.
            monthCheckListBox = new CheckBox[Constants.MaxMonthCount];
            for (int i = 0; i < Constants.MaxMonthCount; i++)
            {
                monthCheckListBox[i] = new CheckBox();
                monthCheckListBox[i].Appearance = Appearance.Button;
                monthCheckListBox[i].FlatAppearance.BorderSize = 0;
                monthCheckListBox[i].FlatAppearance.CheckedBackColor = Color.FromArgb(128, 255, 128);
                monthCheckListBox[i].FlatStyle = FlatStyle.Flat;
                // Four buttons per row, 77 px apart across and 28 px down. For example, i = 5 goes
                // to column 1, row 1, at (89, 40). The last of three rows ends at y = 90, inside
                // the 100 px panel.
                monthCheckListBox[i].Location = new Point(12 + (i % 4) * 77, 12 + (i / 4) * 28);
                monthCheckListBox[i].Size = new Size(64, 22);
                monthCheckListBox[i].TextAlign = ContentAlignment.MiddleCenter;
                monthCheckListBox[i].Text = monthText[i];
                monthCheckListBox[i].UseVisualStyleBackColor = false;
                groupBoxMonth.Controls.Add(monthCheckListBox[i]);
                monthCheckListBox[i].BackColor = SystemColors.ControlLight;

                //作成中
                if (monthList[i] == index)
                {
                    monthCheckListBox[i].Enabled = true;
                    monthCheckListBox[i].Checked = true;
                }
                //未割当
                else if (monthList[i] == -1)
                {
                    monthCheckListBox[i].Enabled = true;
                }
                //他の群に割当済み
                else
                {
                    // Disabled months belong to another group. getMonthAssign skips them, because
                    // they are neither checked nor enabled.
                    monthCheckListBox[i].Enabled = false;
                    monthCheckListBox[i].BackColor = SystemColors.ControlDark;
                }
            }
        }

        /// <summary>
        /// クリック状態返却
        /// </summary>
        public bool getResult()
        {
            // Stays false unless OK was clicked, including when the form is closed some other way.
            return Result;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Result = false;
            Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Result = true;
            Close();
        }

        /// <summary>
        /// データ取得: 選択した月を index に、外した月を未割当(-1)にする。他の群の月はそのまま
        /// </summary>
        public void getMonthAssign(int index, int[] monthAssignList)
        {
            // Indexes the checkboxes by the array's length, so monthAssignList must not be longer
            // than MaxMonthCount.
            for (int i = 0; i < monthAssignList.Count(); i++)
            {
                if (monthCheckListBox[i].Checked)
                {
                    monthAssignList[i] = index;
                }
                else if (monthCheckListBox[i].Enabled)
                {
                    monthAssignList[i] = -1;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.groupBoxMonth = new Panel();
            this.SuspendLayout();
            this.buttonOk.Location = new Point(160, 110);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.buttonCancel.Location = new Point(245, 110);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.groupBoxMonth.Location = new Point(0, 0);
            this.groupBoxMonth.Name = "groupBoxMonth";
            this.groupBoxMonth.Size = new Size(330, 100);
            this.ClientSize = new Size(330, 140);
            this.Controls.Add(this.groupBoxMonth);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "FormGroupingMonth";
            this.ResumeLayout(false);
        }
    }
}
