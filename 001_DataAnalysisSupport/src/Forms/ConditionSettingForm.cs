/*
 * Dialog for editing up to four numbered alarm conditions against the given unit list, working on
 * the caller's condition list directly. The constructor gathers the four combo boxes and four
 * panels into parallel lists, where list index i holds condition number i + 1. On load, every
 * combo box gets the condition type names, and each saved condition with No > 0 is shown by
 * selecting its type and building a matching editor control in its panel. Choosing a type in a
 * combo box rebuilds that slot's editor. OK gathers a condition from every slot whose type is not
 * None; it stops at the first invalid slot, and otherwise clears and refills the caller's list
 * object in place, so the caller sees the result without a return value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataAnalysisSupport.Controls;
using DataAnalysisSupport.Controls.Conditions;
using DataAnalysisSupport.Controls.FlexGrids;
using static DataAnalysisSupport.Controls.FlexGrids.AlarmFlexGrid;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// 条件設定フォームを示すクラスです。
    /// </summary>
    public class ConditionSettingForm : AbstractForm
    {
        #region 定数

        /// <summary>
        /// 条件数
        /// </summary>
        public const int CONDITION_COUNT = 4;

        #endregion

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="unitList">ユニットの一覧</param>
        /// <param name="alarmCondition">アラームの条件の一覧</param>
        public ConditionSettingForm(List<UnitFlexGrid.Record> unitList, List<AlarmFlexGrid.Record.Condition> alarmCondition)
        {
            InitializeComponent();
            UnitItemList = unitList;
            AlarmConditionList = alarmCondition;
            // Adding the controls in designer order ties index 0 to condition 1, index 3 to
            // condition 4; SetConditionControl and buttonOK_Click depend on this mapping.
            ComboBoxConditionList = new List<ComboBox>();
            ComboBoxConditionList.Add(comboBoxCondition1);
            ComboBoxConditionList.Add(comboBoxCondition2);
            ComboBoxConditionList.Add(comboBoxCondition3);
            ComboBoxConditionList.Add(comboBoxCondition4);
            PanelList = new List<Panel>();
            PanelList.Add(panelCondition1);
            PanelList.Add(panelCondition2);
            PanelList.Add(panelCondition3);
            PanelList.Add(panelCondition4);
            // Each slot starts with a plain AbstractConditionControl so the list always holds
            // CONDITION_COUNT entries and can be indexed by position before any type is chosen.
            PanelControlList = new List<AbstractConditionControl>();
            for (int i = 0; i < CONDITION_COUNT; i++)
            {
                PanelControlList.Add(new AbstractConditionControl());
            }
        }

        #region イベント
        /// <summary>
        /// フォーム破棄時処理を行います。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components before the base form releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 行一覧を取得または設定します。
        /// </summary>
        private List<UnitFlexGrid.Record> UnitItemList { get; set; }

        /// <summary>
        /// 条件のComboBoxの一覧を取得または設定します。
        /// </summary>
        private List<ComboBox> ComboBoxConditionList { get; set; }

        /// <summary>
        /// 条件のパネルの一覧を取得または設定します。
        /// </summary>
        private List<Panel> PanelList { get; set; }

        /// <summary>
        /// 条件のコントロールの一覧を取得または設定します。
        /// </summary>
        private List<AbstractConditionControl> PanelControlList { get; set; }

        /// <summary>
        /// アラームの条件の一覧を取得または設定します。
        /// </summary>
        private List<AlarmFlexGrid.Record.Condition> AlarmConditionList { get; set; }

        #endregion

        #region 機能

        /// <summary>
        /// 条件ComboBoxを表示用に初期化する機能です。
        /// </summary>
        private void HideProcess()
        {
            // Every type name is appended to all four combo boxes, so all share the same item
            // order; calling this more than once would duplicate the items.
            AlarmFlexGrid.Record.Condition.GetConditionTypeNameList().ForEach(x => ComboBoxConditionList.ForEach(cmb => cmb.Items.Add(x)));
        }

        /// <summary>
        /// 設定されているアラーム条件を表示する機能です。
        /// </summary>
        private void ShowCurrentCondition()
        {
            // Only conditions numbered above zero are restored, and No must be 1 to 4 or the index
            // falls outside the lists; for example No = 3 gives index 2, which is
            // comboBoxCondition3 and panelCondition3.
            AlarmConditionList.FindAll(x => x.No > 0)
                            .ForEach(x =>
                            {
                                var index = x.No - 1;
                                // Setting Text on a DropDownList combo selects the matching item,
                                // which can raise SelectedIndexChanged and already build the
                                // editor; the explicit call below makes sure the editor is built
                                // in any case.
                                ComboBoxConditionList[index].Text = AlarmFlexGrid.Record.Condition.GetConditionTypeName(x.Type);
                                SetConditionControl(x.No);
                            });
        }

        /// <summary>
        /// 指定された条件の設定用コントロールを初期化する機能です。
        /// </summary>
        /// <param name="noCondition">条件の番号</param>
        private void SetConditionControl(int noCondition)
        {
            var no = noCondition;
            var index = no - 1;
            var panelCondition = PanelList[index];
            // Removes the previous editor so each panel holds at most the control added below.
            panelCondition.Controls.Clear();
            AbstractConditionControl currentCondition = null;
            // The type comes from the combo box text, not from the saved condition, so a slot
            // follows whatever the user currently has selected.
            var conditionType = AlarmFlexGrid.Record.Condition.GetConditionType(ComboBoxConditionList[index].Text);
            // A saved condition is reused only when both its number and its type match; for
            // example, if slot 2 was saved as Comparison and the user switches to RateOfChange,
            // nothing matches and the editor starts from a new empty Condition.
            var conditionSaved = AlarmConditionList.FirstOrDefault(X => Equals(X.No, no) && Equals(X.Type, conditionType));
            conditionSaved = conditionSaved ?? new AlarmFlexGrid.Record.Condition();
            // For any type not listed, such as None, currentCondition stays null, and that null is
            // what gets stored for the slot; buttonOK_Click only calls GetCondition on slots whose
            // type is not None.
            switch (conditionType)
            {
                case AlarmFlexGrid.Record.Condition.ConditionType.Comparison:
                    currentCondition = new ComparisonControl(this.UnitItemList, conditionSaved);
                    break;
                case AlarmFlexGrid.Record.Condition.ConditionType.MatrixComparison:
                    currentCondition = new MatrixComparisonControl(this.UnitItemList, conditionSaved);
                    break;
                case AlarmFlexGrid.Record.Condition.ConditionType.ArithmeticOperations:
                    currentCondition = new FourArithmeticOperationsControl(this.UnitItemList, conditionSaved);
                    break;
                case AlarmFlexGrid.Record.Condition.ConditionType.AmountOfChange:
                    currentCondition = new AmountOfChangeControl(this.UnitItemList, conditionSaved);
                    break;
                case AlarmFlexGrid.Record.Condition.ConditionType.RateOfChange:
                    currentCondition = new RateOfChangeControl(this.UnitItemList, conditionSaved);
                    break;
            }
            panelCondition.Controls.Add(currentCondition);

            // Keeps PanelControlList in step with the panel, so OK reads values from the editor
            // that is actually shown.
            PanelControlList[index] = currentCondition;
        }
        #endregion

        #region UIイベント

        /// <summary>
        /// フォームが読み込まれたときに実行します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void Form_Load(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // The items must be filled before ShowCurrentCondition sets the combo text, because a
            // DropDownList combo can only show text that matches one of its items.
            HideProcess();
            ShowCurrentCondition();
        }

        /// <summary>
        /// 条件1に対応したコントロールを表示します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void comboBoxCondition1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // Condition number 1 maps to index 0 in the combo, panel and editor lists.
            SetConditionControl(1);
        }

        /// <summary>
        /// 条件2に対応したコントロールを表示します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void comboBoxCondition2_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.Trace("");

            SetConditionControl(2);
        }

        /// <summary>
        /// 条件3に対応したコントロールを表示します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void comboBoxCondition3_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.Trace("");

            SetConditionControl(3);}

        /// <summary>
        /// 条件4に対応したコントロールを表示します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void comboBoxCondition4_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.Trace("");

            SetConditionControl(4);
        }

        /// <summary>
        /// OKボタンをおされたとき
        /// フォームのOKボタンがクリックされた際の処理を定義します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");
            // Results are collected here first so that a failed check leaves AlarmConditionList
            // exactly as it was.
            var tempList = new List<AlarmFlexGrid.Record.Condition>();

            #region 入力チェック
            for (int i = 0; i < PanelControlList.Count; i++)
            {
                if (AlarmFlexGrid.Record.Condition.GetConditionType(ComboBoxConditionList[i].Text) != AlarmFlexGrid.Record.Condition.ConditionType.None)
                {
                    // The slot's condition number (i + 1) is passed to the editor; a null result
                    // marks the slot's input as invalid.
                    var condition = PanelControlList[i].GetCondition(i + 1);
                    if (condition != null)
                    {
                        tempList.Add(PanelControlList[i].GetCondition(i + 1));
                    }
                    else
                    {
                        // Shows error E502 with the slot number, for example "3" for the third
                        // slot, and returns without closing, so the user can correct the input.
                        MessageForm.Show(MessageForm.MessageCode.E502, (i + 1).ToString());
                        return;
                    }
                }
            }
            #endregion

            #region アラーム条件の設定
            // The list is cleared and refilled instead of replaced, so the instance the caller
            // passed in receives the new conditions; slots set to None are simply left out.
            AlarmConditionList.Clear();
            tempList.ForEach(x => AlarmConditionList.Add(x));
            #endregion

            // Setting DialogResult to OK tells the caller to use the updated list.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// キャンセルボタンが押されたとき
        /// フォームのキャンセルボタンがクリックされた際の処理を定義します。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // AlarmConditionList is not touched on this path, so the caller keeps its earlier
            // conditions.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// キーが押されたときに発生するイベントです。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント情報</param>
        private void ConditionSettingForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            LogManager.Trace("");

            // The Enter key goes through buttonOK.PerformClick, so it runs the same checks and
            // closing steps as clicking OK.
            if (e.KeyChar == '\r')
            {
                buttonOK.PerformClick();
            }
        }

        #endregion

        #region デザイナー

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionSettingForm));
            this.panelCondition1 = new System.Windows.Forms.Panel();
            this.comboBoxCondition1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxCondition2 = new System.Windows.Forms.ComboBox();
            this.comboBoxCondition3 = new System.Windows.Forms.ComboBox();
            this.comboBoxCondition4 = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelCondition2 = new System.Windows.Forms.Panel();
            this.panelCondition3 = new System.Windows.Forms.Panel();
            this.panelCondition4 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelCondition1
            // 
            resources.ApplyResources(this.panelCondition1, (string)StringTable.GetTextAt5536Len12());
            this.panelCondition1.Name = (string)StringTable.GetTextAt5536Len12();
            // 
            // comboBoxCondition1
            // 
            this.comboBoxCondition1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCondition1, (string)StringTable.GetTextAt4410Len36());
            this.comboBoxCondition1.Name = (string)StringTable.GetTextAt4410Len36();
            this.comboBoxCondition1.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition1_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, (string)StringTable.GetTextAt6898Len30());
            this.label1.Name = (string)StringTable.GetTextAt6898Len30();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, (string)StringTable.GetTextAt6712Len30());
            this.label2.Name = (string)StringTable.GetTextAt6712Len30();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, (string)StringTable.GetTextAt7580Len30());
            this.label3.Name = (string)StringTable.GetTextAt7580Len30();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, (string)StringTable.GetTextAt7240Len30());
            this.label4.Name = (string)StringTable.GetTextAt7240Len30();
            // 
            // comboBoxCondition2
            // 
            this.comboBoxCondition2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCondition2, (string)StringTable.GetTextAt3696Len36());
            this.comboBoxCondition2.Name = (string)StringTable.GetTextAt3696Len36();
            this.comboBoxCondition2.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition2_SelectedIndexChanged);
            // 
            // comboBoxCondition3
            // 
            this.comboBoxCondition3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCondition3, (string)StringTable.GetTextAt5634Len36());
            this.comboBoxCondition3.Name = (string)StringTable.GetTextAt5634Len36();
            this.comboBoxCondition3.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition3_SelectedIndexChanged);
            // 
            // comboBoxCondition4
            // 
            this.comboBoxCondition4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition4.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCondition4, (string)StringTable.GetTextAt5438Len36());
            this.comboBoxCondition4.Name = (string)StringTable.GetTextAt5438Len36();
            this.comboBoxCondition4.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition4_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, (string)StringTable.GetTextAt5766Len16());
            this.buttonOK.Name = (string)StringTable.GetTextAt5766Len16();
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, (string)StringTable.GetTextAt9390Len24());
            this.buttonCancel.Name = (string)StringTable.GetTextAt9390Len24();
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelCondition2
            // 
            resources.ApplyResources(this.panelCondition2, (string)StringTable.GetTextAt6328Len12());
            this.panelCondition2.Name = (string)StringTable.GetTextAt6328Len12();
            // 
            // panelCondition3
            // 
            resources.ApplyResources(this.panelCondition3, (string)StringTable.GetTextAt4330Len12());
            this.panelCondition3.Name = (string)StringTable.GetTextAt4330Len12();
            // 
            // panelCondition4
            // 
            resources.ApplyResources(this.panelCondition4, (string)StringTable.GetTextAt3740Len12());
            this.panelCondition4.Name = (string)StringTable.GetTextAt3740Len12();
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, (string)StringTable.GetTextAt3670Len18());
            this.label5.Name = (string)StringTable.GetTextAt3670Len18();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, (string)StringTable.GetTextAt7826Len12());
            this.label6.Name = (string)StringTable.GetTextAt7826Len12();
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, (string)StringTable.GetTextAt3466Len12());
            this.label7.Name = (string)StringTable.GetTextAt3466Len12();
            // 
            // ConditionSettingForm
            // 
            resources.ApplyResources(this, (string)StringTable.GetTextAt9004Len10());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxCondition4);
            this.Controls.Add(this.comboBoxCondition3);
            this.Controls.Add(this.comboBoxCondition2);
            this.Controls.Add(this.comboBoxCondition1);
            this.Controls.Add(this.panelCondition4);
            this.Controls.Add(this.panelCondition3);
            this.Controls.Add(this.panelCondition2);
            this.Controls.Add(this.panelCondition1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = (string)StringTable.GetTextAt3276Len40();
            this.Load += new System.EventHandler(this.Form_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConditionSettingForm_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer-created controls; the four combo boxes and four panels are also referenced
        /// through the lists built in the constructor.
        /// </summary>
        private System.Windows.Forms.Panel panelCondition1;
        private System.Windows.Forms.ComboBox comboBoxCondition1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxCondition2;
        private System.Windows.Forms.ComboBox comboBoxCondition3;
        private System.Windows.Forms.ComboBox comboBoxCondition4;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelCondition2;
        private System.Windows.Forms.Panel panelCondition3;
        private System.Windows.Forms.Panel panelCondition4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;

        #endregion

    }
}
