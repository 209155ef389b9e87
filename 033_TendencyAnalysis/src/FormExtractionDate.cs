/*
 * Dialog that lets the user pick months and days of the week, each held as a bit mask. The
 * constructor checks list item i when bit i of the incoming mask is set.
 * FormExtractionDateUpdateParam later rebuilds both masks from whatever is checked at the time of
 * the call. GetResult reports whether the dialog closed through an OK that passed its check. OK
 * will not close while either list has nothing checked, Cancel closes with a false result, the
 * all/clear buttons toggle every item of one list, and the list selection handlers only write log
 * entries.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using TendencyAnalysis.Properties;

namespace TendencyAnalysis
{
    /// <summary>
    /// 抽出日付選択フォムクラス
    /// </summary>
    public class FormExtractionDate : Form
    {
        #region publicメソッド

        /// <summary>
        /// コンストラクタ(抽出日付選択フォーム)
        /// </summary>
        /// <param name="Month">月情報</param>
        /// <param name="DayOfWeek">曜日情報</param>
        public FormExtractionDate(int Month, int DayOfWeek)
        {
            // 初期化
            InitializeComponent();
            //画面の表示位置を親フォームの中心に設定
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // 最大化, 最小化ボタンを無効化
            MinimizeBox = false;
            MaximizeBox = false;
            // The fixed single border, with the maximize box off, keeps the user from resizing the
            // dialog.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;


            //月初期化
            for (int i = 0; i < this.checkedListBoxMonth.Items.Count; i++)
            {
                //選択ついている情報があればチェックを入れる
                if (0 != (Month & (1 << i)))
                {
                    // Bit i maps to item i. With the month list's 12 items, Month = 5 (binary 101)
                    // checks items 0 and 2. Bits from 12 upward are never examined, and Month = 0
                    // leaves every month unchecked.
                    checkedListBoxMonth.SetItemChecked(i, true);
                }
            }

            //曜日初期化
            for (int i = 0; i < this.checkedListBoxDayOfWeek.Items.Count; i++)
            {
                //選択ついている情報があればチェックを入れる
                if (0 != (DayOfWeek & (1 << i)))
                {
                    // The same bit mapping is used over the seven day items, so DayOfWeek = 127
                    // checks all of them and bits from 7 upward are ignored.
                    checkedListBoxDayOfWeek.SetItemChecked(i, true);
                }
            }
        }

        #endregion

        #region フォームのメソッド

        /// <summary>
        /// OKボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormExtractionDate.Info_ClickOk);
            // Both masks must end up non-zero. With either list empty the dialog shows an error,
            // logs it and stays open so the user can change the choice.
            if (checkedListBoxMonth.CheckedItems.Count == 0 || checkedListBoxDayOfWeek.CheckedItems.Count == 0)
            {
                MessageBox.Show(Resource_FormExtraction.ErrSetParam2, Resource_FormExtraction.ErrString, MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogManager.ERROR(Resource_FormExtraction.ErrSetParam2);
                // Result stays false, so closing the window afterwards without a valid OK still
                // reports failure.
                Result = false;
                return;
            }
            // Result becomes true only on this path, after both lists were found to hold at least
            // one check.
            Result = true;
            Close();
        }

        /// <summary>
        /// Canvelボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormExtractionDate.Info_ClickCancel);
            // Cancel reports false but leaves the checks as they are.
            // FormExtractionDateUpdateParam does not look at Result, so the caller decides whether
            // to read them.
            Result = false;
            Close();
        }
 
        /// <summary>
        /// allBtn_Click ／ 月リスト すべて選択ボタン押下時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void allBtn_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormExtractionDate.Info_ClickAllMonth);
            //月をすべてチェックON
            for (int i = 0; i < this.checkedListBoxMonth.Items.Count; i++)
            {
                checkedListBoxMonth.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// clrBtn_Click ／ 月リスト すべて解除ボタン押下時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void clrBtn_Click(object sender, EventArgs e)
        {

            LogManager.INFO(Resource_FormExtractionDate.Info_ClickClrMonth);
            //月をすべてチェックOFF
            for (int i = 0; i < this.checkedListBoxMonth.Items.Count; i++)
            {
                // Clearing every month makes the next OK fail validation until at least one month
                // is checked again.
                checkedListBoxMonth.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// dayOfWeekAllBtn_Click ／ 曜日リスト すべて選択ボタン押下時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void dayOfWeekAllBtn_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormExtractionDate.Info_ClickAllDayOfWeek);
            //曜日をすべてチェックON
            for (int i = 0; i < this.checkedListBoxDayOfWeek.Items.Count; i++)
            {
                checkedListBoxDayOfWeek.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// dayOfWeekClrBtn_Click ／ 曜日リスト すべて解除ボタン押下時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void dayOfWeekClrBtn_Click(object sender, EventArgs e)
        {
            LogManager.INFO(Resource_FormExtractionDate.Info_ClickClrDayOfWeek);
            //曜日をすべてチェックOFF
            for (int i = 0; i < this.checkedListBoxDayOfWeek.Items.Count; i++)
            {
                // As with months, an OK right after this is rejected until a day is checked again.
                checkedListBoxDayOfWeek.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// checkedListBoxDayOfWeek_SelectedIndexChanged   
        /// 曜日リスト 選択変更時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void checkedListBoxDayOfWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that is not a valid item index for
            // GetItemCheckState, so the log entry is skipped.
            if (checkedListBoxDayOfWeek.SelectedIndex >= 0)
            {
                // Logs the selected day position and its check state as the CheckState name, such
                // as Checked or Unchecked.
                LogManager.INFO(Resource_FormExtractionDate.Info_SelectDayOfWeek + checkedListBoxDayOfWeek.SelectedIndex.ToString() + Resource_FormExtractionDate.Info_SelectDayOfWeek_State + checkedListBoxDayOfWeek.GetItemCheckState(checkedListBoxDayOfWeek.SelectedIndex).ToString());
            }
        }

        /// <summary>
        /// checkedListBoxMonth_SelectedIndexChanged   
        /// 月リスト 選択変更時処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void checkedListBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same guard against -1 is applied before the month log entry.
            if(checkedListBoxMonth.SelectedIndex >= 0)
            {
                LogManager.INFO(Resource_FormExtractionDate.Info_SelectMonth + checkedListBoxMonth.SelectedIndex.ToString() + Resource_FormExtractionDate.Info_SelectDayOfWeek_State + checkedListBoxMonth.GetItemCheckState(checkedListBoxMonth.SelectedIndex).ToString());
            }
        }

        #endregion

        #region privateメソッド

        /// <summary>
        /// 抽出日付選択情報現状出力
        /// </summary>
        /// <param name="month">月情報</param>
        /// <param name="dayOfWeek">曜日情報</param>
        public void FormExtractionDateUpdateParam(ref int month, ref int dayOfWeek)
        {

            // Both outputs are zeroed first, so no bit from the caller's previous values survives
            // and only items checked now contribute.
            month = 0;
            dayOfWeek = 0;
            //月取得
            for (int i = 0; i < this.checkedListBoxMonth.Items.Count; i++)
            {
                if (checkedListBoxMonth.GetItemChecked(i))
                {
                    // Item i sets bit i, the inverse of the constructor. Months 0 and 2 checked
                    // give 5, and all twelve give 4095.
                    month |= (1 << i);
                }
            }

            //曜日取得
            for (int i = 0; i < this.checkedListBoxDayOfWeek.Items.Count; i++)
            {
                if (checkedListBoxDayOfWeek.GetItemChecked(i))
                {
                    // All seven days checked give 127, and none checked gives 0.
                    dayOfWeek |= (1 << i);
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only when called with disposing true and a
            // container exists. base.Dispose then disposes the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// 選択処理である成功か失敗かを返す
        /// </summary>
        /// <returns>成功ならTrue、失敗ならFalse</returns>
        public bool GetResult()
        {
            // Holds false until OK passes its check, so a dialog closed any other way reports
            // false.
            return Result;
        }

        #region フィールドハンドル定義

        //非公開メンバ変数(処理失敗)
        private bool Result = false;

        #endregion

        #region フォームの初期化

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExtractionDate));
            this.buttonOk = new System.Windows.Forms.Button();
            this.groupBoxMonth = new System.Windows.Forms.GroupBox();
            this.clrBtn = new System.Windows.Forms.Button();
            this.allBtn = new System.Windows.Forms.Button();
            this.checkedListBoxMonth = new System.Windows.Forms.CheckedListBox();
            this.groupBoxDayOfWeek = new System.Windows.Forms.GroupBox();
            this.dayOfWeekClrBtn = new System.Windows.Forms.Button();
            this.dayOfWeekAllBtn = new System.Windows.Forms.Button();
            this.checkedListBoxDayOfWeek = new System.Windows.Forms.CheckedListBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxMonth.SuspendLayout();
            this.groupBoxDayOfWeek.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // groupBoxMonth
            // 
            this.groupBoxMonth.Controls.Add(this.clrBtn);
            this.groupBoxMonth.Controls.Add(this.allBtn);
            this.groupBoxMonth.Controls.Add(this.checkedListBoxMonth);
            resources.ApplyResources(this.groupBoxMonth, "groupBoxMonth");
            this.groupBoxMonth.Name = "groupBoxMonth";
            this.groupBoxMonth.TabStop = false;
            // 
            // clrBtn
            // 
            resources.ApplyResources(this.clrBtn, "clrBtn");
            this.clrBtn.Name = "clrBtn";
            this.clrBtn.UseVisualStyleBackColor = true;
            this.clrBtn.Click += new System.EventHandler(this.clrBtn_Click);
            // 
            // allBtn
            // 
            resources.ApplyResources(this.allBtn, "allBtn");
            this.allBtn.Name = "allBtn";
            this.allBtn.UseVisualStyleBackColor = true;
            this.allBtn.Click += new System.EventHandler(this.allBtn_Click);
            // 
            // checkedListBoxMonth
            // 
            this.checkedListBoxMonth.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxMonth, "checkedListBoxMonth");
            this.checkedListBoxMonth.FormattingEnabled = true;
            this.checkedListBoxMonth.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxMonth.Items"),
            resources.GetString("checkedListBoxMonth.Items1"),
            resources.GetString("checkedListBoxMonth.Items2"),
            resources.GetString("checkedListBoxMonth.Items3"),
            resources.GetString("checkedListBoxMonth.Items4"),
            resources.GetString("checkedListBoxMonth.Items5"),
            resources.GetString("checkedListBoxMonth.Items6"),
            resources.GetString("checkedListBoxMonth.Items7"),
            resources.GetString("checkedListBoxMonth.Items8"),
            resources.GetString("checkedListBoxMonth.Items9"),
            resources.GetString("checkedListBoxMonth.Items10"),
            resources.GetString("checkedListBoxMonth.Items11")});
            this.checkedListBoxMonth.Name = "checkedListBoxMonth";
            this.checkedListBoxMonth.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxMonth_SelectedIndexChanged);
            // 
            // groupBoxDayOfWeek
            // 
            this.groupBoxDayOfWeek.Controls.Add(this.dayOfWeekClrBtn);
            this.groupBoxDayOfWeek.Controls.Add(this.dayOfWeekAllBtn);
            this.groupBoxDayOfWeek.Controls.Add(this.checkedListBoxDayOfWeek);
            resources.ApplyResources(this.groupBoxDayOfWeek, "groupBoxDayOfWeek");
            this.groupBoxDayOfWeek.Name = "groupBoxDayOfWeek";
            this.groupBoxDayOfWeek.TabStop = false;
            // 
            // dayOfWeekClrBtn
            // 
            resources.ApplyResources(this.dayOfWeekClrBtn, "dayOfWeekClrBtn");
            this.dayOfWeekClrBtn.Name = "dayOfWeekClrBtn";
            this.dayOfWeekClrBtn.UseVisualStyleBackColor = true;
            this.dayOfWeekClrBtn.Click += new System.EventHandler(this.dayOfWeekClrBtn_Click);
            // 
            // dayOfWeekAllBtn
            // 
            resources.ApplyResources(this.dayOfWeekAllBtn, "dayOfWeekAllBtn");
            this.dayOfWeekAllBtn.Name = "dayOfWeekAllBtn";
            this.dayOfWeekAllBtn.UseVisualStyleBackColor = true;
            this.dayOfWeekAllBtn.Click += new System.EventHandler(this.dayOfWeekAllBtn_Click);
            // 
            // checkedListBoxDayOfWeek
            // 
            this.checkedListBoxDayOfWeek.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxDayOfWeek, "checkedListBoxDayOfWeek");
            this.checkedListBoxDayOfWeek.FormattingEnabled = true;
            this.checkedListBoxDayOfWeek.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxDayOfWeek.Items"),
            resources.GetString("checkedListBoxDayOfWeek.Items1"),
            resources.GetString("checkedListBoxDayOfWeek.Items2"),
            resources.GetString("checkedListBoxDayOfWeek.Items3"),
            resources.GetString("checkedListBoxDayOfWeek.Items4"),
            resources.GetString("checkedListBoxDayOfWeek.Items5"),
            resources.GetString("checkedListBoxDayOfWeek.Items6")});
            this.checkedListBoxDayOfWeek.Name = "checkedListBoxDayOfWeek";
            this.checkedListBoxDayOfWeek.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxDayOfWeek_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormExtractionDate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxDayOfWeek);
            this.Controls.Add(this.groupBoxMonth);
            this.Controls.Add(this.buttonOk);
            this.Name = "FormExtractionDate";
            this.groupBoxMonth.ResumeLayout(false);
            this.groupBoxDayOfWeek.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// フォームの初期化情報を保持する変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コントロール ／ （ボタン）OK
        /// </summary>
        private Button buttonOk;

        /// <summary>
        /// コントロール ／ （ボタン）CANCEL
        /// </summary>
        private Button buttonCancel;

        /// <summary>
        /// コントロール ／ （グループボックス）月
        /// </summary>
        private GroupBox groupBoxMonth;

        /// <summary>
        /// コントロール ／ 月 一括解除
        /// </summary>
        private Button clrBtn;

        /// <summary>
        /// コントロール ／ 月 一括選択
        /// </summary>
        private Button allBtn;

        /// <summary>
        /// コントロール ／ （リストボックス）月
        /// </summary>
        private CheckedListBox checkedListBoxMonth;

        /// <summary>
        /// コントロール ／ （グループボックス）対象曜日
        /// </summary>
        private GroupBox groupBoxDayOfWeek;

        /// <summary>
        /// コントロール ／ 対象曜日 一括解除
        /// </summary>
        private Button dayOfWeekClrBtn;

        /// <summary>
        /// コントロール ／ 対象曜日 一括選択
        /// </summary>
        private Button dayOfWeekAllBtn;

        /// <summary>
        /// コントロール ／ （リストボックス）対象曜日
        /// </summary>
        private CheckedListBox checkedListBoxDayOfWeek;


        #endregion
    }
}
