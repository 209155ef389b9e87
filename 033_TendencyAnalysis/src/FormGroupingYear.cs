/*
 * Dialog that assigns years 2011 to 2040 to one group. The caller passes its group index and a
 * year list in which slot i holds the group that owns year 2011 + i, or -1 when the year is free.
 * The constructor turns each slot into a toggle button. It starts pressed for the caller's group,
 * unpressed for free years, and disabled for years held by another group. getResult tells whether
 * OK closed the dialog, and getYearAssign writes the toggle states back into a year list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TendencyAnalysis.Properties;

namespace TendencyAnalysis
{
    /// <summary>
    /// 年割り当て選択フォムクラス
    /// </summary>
    public class FormGroupingYear : Form
    {
        #region フィールドハンドル定義

        //非公開メンバ変数(処理失敗)
        private bool Result = false;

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
        /// コントロール ／ （グループボックス）対象年情報
        /// </summary>
        private Panel groupBoxYear;

        /// <summary>
        /// コントロール ／ （リストボックス）年情報
        /// </summary>
        private CheckBox[] yearCkeckListBox;

        #endregion

        #region publicメソッド
        /// <summary>
        /// コンストラクタ(年割り当て選択フォーム)
        /// </summary>
        /// <param name="index">編集年情報コンボボックスクラスのindex</param>
        /// <param name="yearList">年数格納配列</param>
        public FormGroupingYear(int index, int[] yearList)
        {
            // 初期化
            InitializeComponent();
            //画面の表示位置を親フォームの中心に設定
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // 最大化, 最小化ボタンを無効化
            MinimizeBox = false;
            MaximizeBox = false;
            // The fixed border stops resizing, since the 30 buttons are placed at fixed pixel
            // positions.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;


            // 年初期化
            yearCkeckListBox = new CheckBox[30];

            // Slot i always stands for year 2011 + i, so yearList must hold at least 30 entries or
            // the yearList[i] lookup below throws.
            for (int i = 0; i < 30; i++)
            {
                //色情報
                byte byteR = 128;
                byte byteG = 255;
                byte byteB = 128;

                //CheckBoxControl初期化
                yearCkeckListBox[i] = new CheckBox();

                //ボタン型に初期化
                yearCkeckListBox[i].Appearance = Appearance.Button;

                //ボーダー線消す
                yearCkeckListBox[i].FlatAppearance.BorderSize = 0;

                //チェックが入っている場合の色情報
                yearCkeckListBox[i].FlatAppearance.CheckedBackColor = Color.FromArgb(byteR, byteG, byteB);

                //フラットスタイル
                yearCkeckListBox[i].FlatStyle = FlatStyle.Flat;

                //ボタン位置指定
                yearCkeckListBox[i].Location = new Point(12 + (i % 5) * 77, 12 + (i / 5) * 28);

                //ボタンサイズ指定
                yearCkeckListBox[i].Size = new Size(64, 22);

                //テキストアラインメント配置
                yearCkeckListBox[i].TextAlign = ContentAlignment.MiddleCenter;

                // With a Japanese UI culture the resource text follows the year. Otherwise it
                // precedes the year.
                if (Thread.CurrentThread.CurrentUICulture.Name == "ja-JP" || Thread.CurrentThread.CurrentUICulture.Name == "ja-JP")
                {
                    yearCkeckListBox[i].Text = (2011 + i).ToString() + Resource_FormGroupingYear.FormGroupingYearText;
                }
                else
                {
                    yearCkeckListBox[i].Text = Resource_FormGroupingYear.FormGroupingYearText + (2011 + i).ToString();
                }

                 

                yearCkeckListBox[i].UseVisualStyleBackColor = false;

                groupBoxYear.Controls.Add(yearCkeckListBox[i]);

                // Every button starts with the light background. The disabled branch below
                // switches it to dark, and the checked color set above shows while a button is
                // pressed.
                yearCkeckListBox[i].BackColor = System.Drawing.SystemColors.ControlLight;

                //作成中(SelectedIndex番目が-1のリストにしてもらう)
                if (yearList[i] == index)
                {
                    // A slot equal to index belongs to the group being edited, so its button
                    // starts pressed. If index is -1, every free year also lands here and starts
                    // pressed.
                    yearCkeckListBox[i].Enabled = true;
                    yearCkeckListBox[i].Checked = true;
                }
                //未割当
                else if (yearList[i] == -1)
                {
                    yearCkeckListBox[i].Enabled = true;
                    yearCkeckListBox[i].BackColor = System.Drawing.SystemColors.ControlLight;
                }
                //他の郡割当済み
                else
                {
                    // Years owned by another group cannot be toggled here, which also keeps
                    // getYearAssign from changing their slots.
                    yearCkeckListBox[i].Enabled = false;
                    yearCkeckListBox[i].BackColor = System.Drawing.SystemColors.ControlDark;
                }
            }
        }
        #endregion

        #region フォームのメソッド

        /// <summary>
        /// クリック状態返却
        /// </summary>
        /// <returns></returns>
        public bool getResult()
        {
            return Result;
        }

        /// <summary>
        /// Cancelボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Result = false;
            Close();
        }

        /// <summary>
        /// OKボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベント通知元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // OK only records true. The year list is not updated until getYearAssign is called.
            Result = true;
            Close();
        }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="index">選択番号</param>
        /// <param name="yearAssignList">年数配列</param>
        public void getYearAssign(int index, int[] yearAssignList)
        {
            // Loops over yearAssignList's length, which must not exceed the 30 buttons. For
            // example, with index 3, a pressed button writes 3, an enabled unpressed one writes
            // -1, and a disabled one keeps the group it already held.
            for (int i = 0; i < yearAssignList.Count(); i++)
            {
                if (yearCkeckListBox[i].Checked)
                {
                    yearAssignList[i] = index;
                }
                else
                {
                    if (yearCkeckListBox[i].Enabled && !yearCkeckListBox[i].Checked)
                    {
                        // Unpressing a year that belonged to this group frees it by writing -1.
                        yearAssignList[i] = -1;
                    }

                }

            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only when disposing and a container exists, then
            // lets the base form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region フォームの初期化

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGroupingYear));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxYear = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxYear
            // 
            resources.ApplyResources(this.groupBoxYear, "groupBoxYear");
            this.groupBoxYear.Name = "groupBoxYear";
            // 
            // FormGroupingYear
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxYear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "FormGroupingYear";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
