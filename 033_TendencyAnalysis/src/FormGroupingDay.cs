/*
 * A modal dialog shows 31 toggle buttons, one for each day of the month, and lets the user pick
 * which days belong to the group identified by index. The constructor reads dayList: a day whose
 * value equals index starts checked, a day holding -1 is free and enabled, and any other value
 * leaves the day disabled and darkened. OK and Cancel record the outcome in result and close the
 * form. The caller then reads getResult and, if it is true, calls getDayAssign to write the
 * choices back into an assignment list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Linq;
using System.Threading;

namespace TendencyAnalysis
{
    public class FormGroupingDay : Form
    {
        private CheckBox[] dayCheck;

        /// <summary>
        /// 「OK」がクリックされたかどうか
        /// </summary>
        private bool result = false;

        private IContainer components = null;
        private Button cancelButton;
        private Button okButton;
        private Panel panelDay;

        public FormGroupingDay(int index, int[] dayList)
        {
            // This must run first, because the loop below adds each check box to panelDay, which
            // is created here.
            InitializeComponent();

            //Formの設定
            StartPosition = FormStartPosition.CenterParent;  //親ウィンドウの中央に表示
            MinimizeBox = false;  //最小化ボタンは表示しない
            MaximizeBox = false;  //最大化ボタンは表示しない
            FormBorderStyle = FormBorderStyle.FixedSingle;  //サイズ変更は不可能とする

            //CheckBoxの生成、登録処理
            dayCheck = new CheckBox[31];
            for (int i = 0; i < 31; i++)
            {
                //checkboxの装飾の設定
                string _str;
                Byte TR = 128, TG = 255, TB = 128;
                dayCheck[i] = new CheckBox();
                dayCheck[i].Appearance = Appearance.Button;
                dayCheck[i].FlatAppearance.BorderSize = 0;
                dayCheck[i].FlatAppearance.CheckedBackColor = Color.FromArgb(TR, TG, TB);
                dayCheck[i].FlatStyle = FlatStyle.Flat;
                // Buttons are laid out ten per row, 77 pixels apart horizontally and 28
                // vertically; for example, i = 23 lands at x = 12 + 3 * 77 = 243 and y = 12 + 2 *
                // 28 = 68.
                dayCheck[i].Location = new System.Drawing.Point(12 + i % 10 * 77, 12 + i / 10 * 28);
                dayCheck[i].Size = new System.Drawing.Size(64, 22);
                dayCheck[i].TextAlign = ContentAlignment.MiddleCenter;

                if (Thread.CurrentThread.CurrentUICulture.Name == EnumLanguage.Japanese || Thread.CurrentThread.CurrentUICulture.Name == EnumLanguage.Japanese)
                {
                    _str = Properties.Resource_FormGroupingDay.FormGroupingDayText;
                }
                else
                {
                    // Indices 0, 20 and 30 (days 1, 21 and 31) get dayText1, indices 1 and 21 get
                    // dayText2, indices 2 and 22 get dayText3, and every other day gets the form's
                    // shared suffix.
                    switch (i)
                    {
                        case 0: case 20: _str = Properties.Resource_TendencyAnalysis.dayText1; break;
                        case 1: case 21: _str = Properties.Resource_TendencyAnalysis.dayText2; break;
                        case 2: case 22: _str = Properties.Resource_TendencyAnalysis.dayText3; break;
                        case 30: _str = Properties.Resource_TendencyAnalysis.dayText1; break;
                        default: _str = Properties.Resource_FormGroupingDay.FormGroupingDayText; break;
                    }
                }

                // The label is the 1-based day number followed by the suffix; for example, i = 21
                // gives "22" plus dayText2.
                dayCheck[i].Text = ( i + 1 ) + _str;

                dayCheck[i].UseVisualStyleBackColor = false;
                this.panelDay.Controls.Add(dayCheck[i]);
                dayCheck[i].BackColor = System.Drawing.SystemColors.ControlLight;
                // dayList needs at least 31 entries, one per button.
                if (dayList[i] == index)
                {
                    dayCheck[i].Enabled = true;
                    dayCheck[i].Checked = true;
                }
                else if (dayList[i] == -1)
                {
                    dayCheck[i].Enabled = true;
                    dayCheck[i].BackColor = System.Drawing.SystemColors.ControlLight;
                }
                else
                {
                    dayCheck[i].Enabled = false;
                    dayCheck[i].BackColor = System.Drawing.SystemColors.ControlDark;
                }
            }
        }

        //===================================
        //  プロパティ：result
        //===================================
        public bool getResult()
        {
            return result;
        }
        //===================================
        //  「キャンセル」がクリックされたとき
        //===================================
        private void cancelButton_Click(object sender, EventArgs e)
        {
            result = false;
            Close();
        }

        //===================================
        //  「ＯＫ」がクリックされたとき
        //===================================
        private void okButton_Click(object sender, EventArgs e)
        {
            // Callers read this flag through getResult after the dialog closes.
            result = true;
            Close();
        }

        /// <summary>
        ///選択された項目を割り当てリストに反映する
        /// </summary>
        public void getDayAssign(int index, int[] dayAssignList)
        {
            // Each entry is matched to dayCheck[i], so the list must not hold more than 31
            // entries.
            for (int i = 0; i < dayAssignList.Count(); i++)
            {
                // Disabled days match neither branch and stay unchanged, which keeps the days of
                // other groups intact.
                if (dayCheck[i].Checked)
                {
                    dayAssignList[i] = index;
                }
                else if (dayCheck[i].Enabled && !dayCheck[i].Checked)
                {
                    dayAssignList[i] = -1;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two buttons and the day panel and applies their localized layout and text
        /// from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormGroupingDay));
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.panelDay = new Panel();
            this.SuspendLayout();
            //
            // cancelButton
            //
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            //
            // okButton
            //
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            //
            // panelDay
            //
            resources.ApplyResources(this.panelDay, "panelDay");
            this.panelDay.Name = "panelDay";
            //
            // FormGroupingDay
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDay);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "FormGroupingDay";
            this.ResumeLayout(false);
        }

    }
}
