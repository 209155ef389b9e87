using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using static TendencyAnalysis.ControllerSettings;

namespace TendencyAnalysis
{
    /// <summary>
    /// グループ設定変更ダイアログ
    /// </summary>
    public class FormGrouping : Form
    {
        /// <summary>
        /// IContainer
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ButtonブロックOK
        /// </summary>
        private System.Windows.Forms.Button buttonBlockDecide;
        /// <summary>
        /// ButtonブロックCANCEL
        /// </summary>
        private System.Windows.Forms.Button buttonBlockCancel;
        /// <summary>
        /// GroupBoxブロック
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxBlock;
        /// <summary>
        /// PanelBoxブロック
        /// </summary>
        private System.Windows.Forms.Panel panelBlock;
        /// <summary>
        /// GroupBoxユニット
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxUnit;
        /// <summary>
        /// RadioButtonブロック
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonBlock;
        /// <summary>
        /// RadioButtonグループ
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonGroup;
        /// <summary>
        /// RadioButton冷媒系統
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonRefrigerantSystem;
        /// <summary>
        /// RadioButtonユニットグループ
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonUnitGroup;
        /// <summary>
        /// RadioButtonユニット
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonUnit;
        /// <summary>
        /// RadioButtonインバータ
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonInverter;
        /// <summary>
        /// RadioButton地区
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonArea;
        /// <summary>
        /// RadioButton機種名
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonModelName;
        /// <summary>
        /// RadioButtonSW
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonSw;
        /// <summary>
        /// RadioButton能力コード
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonCapacityCode;
        /// <summary>
        /// GroupBoxインバータ
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxInverter;
        /// <summary>
        /// Button設置環境クリア
        /// </summary>
        private System.Windows.Forms.Button buttonLocationClear;
        /// <summary>
        /// Button設置環境初期化
        /// </summary>
        private System.Windows.Forms.Button buttonLocationInitial;
        /// <summary>
        /// Panel設置環境
        /// </summary>
        private System.Windows.Forms.Panel panelLocation;
        /// <summary>
        /// GroupBox設置環境
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxLocation;
        /// <summary>
        /// RadioButton期間
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonPeriod;
        /// <summary>
        /// RadioButton月
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonMonth;
        /// <summary>
        /// RadioButton日付
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonDate;
        /// <summary>
        /// RadioButton曜日
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonWeekday;
        /// <summary>
        /// RadioButton年
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonYear;
        /// <summary>
        /// GroupBox期間
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxPeriod;
        /// <summary>
        /// GroupBox内訳
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxBreakdown;
        /// <summary>
        /// Panel内訳
        /// </summary>
        private System.Windows.Forms.Panel panelBreakdown;
        /// <summary>
        /// CheckBox期間内訳
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxBreakdownPeriod;
        /// <summary>
        /// CheckBoxSWサブバージョン
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxSwSubVersion;
        /// <summary>
        /// Label区切り線
        /// </summary>
        private System.Windows.Forms.Label labelSeparator;

        // ブロック設定ダイアログ
        private FormGroupingBlock form;
        // 設置環境設定ダイアログ
        private FormGroupingStructre formStructure;
        // OKボタンが押されたかどうか
        private bool resultOk;
        // 押下された設定ボタン
        private System.Windows.Forms.Button buttonBlockApply;

        // ブロック数分のButtonが格納された配列
        private Button[] buttonBlockArray;
        // ブロック数分のブロック名テキストボックスが格納された配列
        private TextBox[] textBoxBlockNameArray;
        // ブロック数分のLabelが格納された配列
        private Label[] labelBlockArray;

        // 設置環境数分のButtonが格納された配列
        private Button[] buttonStructureArray;
        // 設置環境数分の設置環境名名テキストボックスが格納された配列
        private TextBox[] textBoxStructureNameArray;
        // 設置環境数分のLabelが格納された配列
        private Label[] labelStructureArray;

        // 期間数分のButtonが格納された配列
        private Button[] buttonPeriodArray;
        // 期間数分のブロック名テキストボックスが格納された配列
        private TextBox[] textBoxPeriodNameArray;
        // 期間数分のLabelが格納された配列
        private Label[] labelPeriodArray;

        // ブロック数分のブロック番号設定Labelが格納された配列
        private Label[] labelBlockAssignArray;
        // 設置環境数分の設置環境番号設定Labelが格納された配列
        private Label[] labelStructureAssignArray;
        // 期間数分のLabelが格納された配列
        private Label[] labelPeriodAssignArray;

        /// <summary>
        /// Parameter given to the constructor; the handlers read its address list, structure lists,
        /// extract condition and current grouping condition to build and preload rows, and this
        /// class only reads it, while FormGroupingUpdateParam writes to whichever object it is
        /// passed.
        /// </summary>
        FormGroupingParam param;
        
        // 設置環境未選択とする設置環境番号の一時保存用のリスト
        List<int> structureTmpList;
        // ブロック未選択とする設置環境番号の一時保存用のリスト
        List<int> blockTmpList;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose (disposing is true)
            // and only when one was created; the finalizer path skips managed cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the Form base releases its handle and its child controls, including
            // the rows that ShowBlockSetup placed in the panels.
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGrouping));
            this.buttonBlockDecide = new System.Windows.Forms.Button();
            this.buttonBlockCancel = new System.Windows.Forms.Button();
            this.groupBoxBlock = new System.Windows.Forms.GroupBox();
            this.panelBlock = new System.Windows.Forms.Panel();
            this.groupBoxUnit = new System.Windows.Forms.GroupBox();
            this.radioButtonBlock = new System.Windows.Forms.RadioButton();
            this.radioButtonGroup = new System.Windows.Forms.RadioButton();
            this.radioButtonRefrigerantSystem = new System.Windows.Forms.RadioButton();
            this.radioButtonUnitGroup = new System.Windows.Forms.RadioButton();
            this.radioButtonUnit = new System.Windows.Forms.RadioButton();
            this.radioButtonInverter = new System.Windows.Forms.RadioButton();
            this.radioButtonArea = new System.Windows.Forms.RadioButton();
            this.radioButtonModelName = new System.Windows.Forms.RadioButton();
            this.radioButtonSw = new System.Windows.Forms.RadioButton();
            this.radioButtonCapacityCode = new System.Windows.Forms.RadioButton();
            this.groupBoxInverter = new System.Windows.Forms.GroupBox();
            this.checkBoxSwSubVersion = new System.Windows.Forms.CheckBox();
            this.buttonLocationClear = new System.Windows.Forms.Button();
            this.buttonLocationInitial = new System.Windows.Forms.Button();
            this.panelLocation = new System.Windows.Forms.Panel();
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this.radioButtonPeriod = new System.Windows.Forms.RadioButton();
            this.radioButtonMonth = new System.Windows.Forms.RadioButton();
            this.radioButtonDate = new System.Windows.Forms.RadioButton();
            this.radioButtonWeekday = new System.Windows.Forms.RadioButton();
            this.radioButtonYear = new System.Windows.Forms.RadioButton();
            this.groupBoxPeriod = new System.Windows.Forms.GroupBox();
            this.checkBoxBreakdownPeriod = new System.Windows.Forms.CheckBox();
            this.groupBoxBreakdown = new System.Windows.Forms.GroupBox();
            this.panelBreakdown = new System.Windows.Forms.Panel();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.groupBoxBlock.SuspendLayout();
            this.groupBoxUnit.SuspendLayout();
            this.groupBoxInverter.SuspendLayout();
            this.groupBoxLocation.SuspendLayout();
            this.groupBoxPeriod.SuspendLayout();
            this.groupBoxBreakdown.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBlockDecide
            // 
            resources.ApplyResources(this.buttonBlockDecide, "buttonBlockDecide");
            this.buttonBlockDecide.Name = "buttonBlockDecide";
            this.buttonBlockDecide.UseVisualStyleBackColor = true;
            this.buttonBlockDecide.Click += new System.EventHandler(this.ButtonBlockOnClicked);
            // 
            // buttonBlockCancel
            // 
            resources.ApplyResources(this.buttonBlockCancel, "buttonBlockCancel");
            this.buttonBlockCancel.Name = "buttonBlockCancel";
            this.buttonBlockCancel.UseVisualStyleBackColor = true;
            this.buttonBlockCancel.Click += new System.EventHandler(this.ButtonCancelOnClicked);
            // 
            // groupBoxBlock
            // 
            this.groupBoxBlock.Controls.Add(this.panelBlock);
            resources.ApplyResources(this.groupBoxBlock, "groupBoxBlock");
            this.groupBoxBlock.Name = "groupBoxBlock";
            this.groupBoxBlock.TabStop = false;
            // 
            // panelBlock
            // 
            resources.ApplyResources(this.panelBlock, "panelBlock");
            this.panelBlock.BackColor = System.Drawing.SystemColors.HighlightText;
            this.panelBlock.Name = "panelBlock";
            // 
            // groupBoxUnit
            // 
            this.groupBoxUnit.Controls.Add(this.radioButtonBlock);
            this.groupBoxUnit.Controls.Add(this.radioButtonGroup);
            this.groupBoxUnit.Controls.Add(this.radioButtonRefrigerantSystem);
            this.groupBoxUnit.Controls.Add(this.radioButtonUnitGroup);
            this.groupBoxUnit.Controls.Add(this.groupBoxBlock);
            resources.ApplyResources(this.groupBoxUnit, "groupBoxUnit");
            this.groupBoxUnit.Name = "groupBoxUnit";
            this.groupBoxUnit.TabStop = false;
            // 
            // radioButtonBlock
            // 
            resources.ApplyResources(this.radioButtonBlock, "radioButtonBlock");
            this.radioButtonBlock.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonBlock.Name = "radioButtonBlock";
            this.radioButtonBlock.TabStop = true;
            this.radioButtonBlock.UseVisualStyleBackColor = false;
            this.radioButtonBlock.CheckedChanged += new System.EventHandler(this.RadioButtonBlockOnChanged);
            // 
            // radioButtonGroup
            // 
            resources.ApplyResources(this.radioButtonGroup, "radioButtonGroup");
            this.radioButtonGroup.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonGroup.Name = "radioButtonGroup";
            this.radioButtonGroup.TabStop = true;
            this.radioButtonGroup.UseVisualStyleBackColor = false;
            this.radioButtonGroup.CheckedChanged += new System.EventHandler(this.RadioButtonGroupOnChanged);
            // 
            // radioButtonRefrigerantSystem
            // 
            resources.ApplyResources(this.radioButtonRefrigerantSystem, "radioButtonRefrigerantSystem");
            this.radioButtonRefrigerantSystem.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonRefrigerantSystem.Name = "radioButtonRefrigerantSystem";
            this.radioButtonRefrigerantSystem.TabStop = true;
            this.radioButtonRefrigerantSystem.UseVisualStyleBackColor = false;
            this.radioButtonRefrigerantSystem.CheckedChanged += new System.EventHandler(this.RadioButtonRefrigerantSystemOnChanged);
            // 
            // radioButtonUnitGroup
            // 
            resources.ApplyResources(this.radioButtonUnitGroup, "radioButtonUnitGroup");
            this.radioButtonUnitGroup.Name = "radioButtonUnitGroup";
            this.radioButtonUnitGroup.TabStop = true;
            this.radioButtonUnitGroup.UseVisualStyleBackColor = true;
            this.radioButtonUnitGroup.CheckedChanged += new System.EventHandler(this.RadioButtonUnitGroupOnChanged);
            // 
            // radioButtonUnit
            // 
            resources.ApplyResources(this.radioButtonUnit, "radioButtonUnit");
            this.radioButtonUnit.Name = "radioButtonUnit";
            this.radioButtonUnit.TabStop = true;
            this.radioButtonUnit.UseVisualStyleBackColor = true;
            this.radioButtonUnit.CheckedChanged += new System.EventHandler(this.RadioButtonUnitOnChanged);
            // 
            // radioButtonInverter
            // 
            resources.ApplyResources(this.radioButtonInverter, "radioButtonInverter");
            this.radioButtonInverter.Name = "radioButtonInverter";
            this.radioButtonInverter.TabStop = true;
            this.radioButtonInverter.UseVisualStyleBackColor = true;
            this.radioButtonInverter.CheckedChanged += new System.EventHandler(this.RadioButtonInverterOnChanged);
            // 
            // radioButtonArea
            // 
            resources.ApplyResources(this.radioButtonArea, "radioButtonArea");
            this.radioButtonArea.Name = "radioButtonArea";
            this.radioButtonArea.TabStop = true;
            this.radioButtonArea.UseVisualStyleBackColor = true;
            this.radioButtonArea.CheckedChanged += new System.EventHandler(this.RadioButtonLocationOnChanged);
            // 
            // radioButtonModelName
            // 
            resources.ApplyResources(this.radioButtonModelName, "radioButtonModelName");
            this.radioButtonModelName.Name = "radioButtonModelName";
            this.radioButtonModelName.TabStop = true;
            this.radioButtonModelName.UseVisualStyleBackColor = true;
            this.radioButtonModelName.CheckedChanged += new System.EventHandler(this.RadioButtonModelNameOnChanged);
            // 
            // radioButtonSw
            // 
            resources.ApplyResources(this.radioButtonSw, "radioButtonSw");
            this.radioButtonSw.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonSw.Name = "radioButtonSw";
            this.radioButtonSw.TabStop = true;
            this.radioButtonSw.UseVisualStyleBackColor = false;
            this.radioButtonSw.CheckedChanged += new System.EventHandler(this.RadioButtonSwOnChanged);
            // 
            // radioButtonCapacityCode
            // 
            resources.ApplyResources(this.radioButtonCapacityCode, "radioButtonCapacityCode");
            this.radioButtonCapacityCode.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonCapacityCode.Name = "radioButtonCapacityCode";
            this.radioButtonCapacityCode.TabStop = true;
            this.radioButtonCapacityCode.UseVisualStyleBackColor = false;
            this.radioButtonCapacityCode.CheckedChanged += new System.EventHandler(this.radioButtonCapacityCodeOnChanged);
            // 
            // groupBoxInverter
            // 
            this.groupBoxInverter.Controls.Add(this.checkBoxSwSubVersion);
            this.groupBoxInverter.Controls.Add(this.radioButtonCapacityCode);
            this.groupBoxInverter.Controls.Add(this.radioButtonSw);
            this.groupBoxInverter.Controls.Add(this.radioButtonModelName);
            resources.ApplyResources(this.groupBoxInverter, "groupBoxInverter");
            this.groupBoxInverter.Name = "groupBoxInverter";
            this.groupBoxInverter.TabStop = false;
            // 
            // checkBoxSwSubVersion
            // 
            resources.ApplyResources(this.checkBoxSwSubVersion, "checkBoxSwSubVersion");
            this.checkBoxSwSubVersion.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxSwSubVersion.Name = "checkBoxSwSubVersion";
            this.checkBoxSwSubVersion.UseVisualStyleBackColor = false;
            this.checkBoxSwSubVersion.CheckedChanged += new System.EventHandler(this.checkBoxSwSubVersionOnChange);
            // 
            // buttonLocationClear
            // 
            resources.ApplyResources(this.buttonLocationClear, "buttonLocationClear");
            this.buttonLocationClear.Name = "buttonLocationClear";
            this.buttonLocationClear.UseVisualStyleBackColor = true;
            this.buttonLocationClear.Click += new System.EventHandler(this.ButtonBlockClearClicked);
            // 
            // buttonLocationInitial
            // 
            resources.ApplyResources(this.buttonLocationInitial, "buttonLocationInitial");
            this.buttonLocationInitial.Name = "buttonLocationInitial";
            this.buttonLocationInitial.UseVisualStyleBackColor = true;
            this.buttonLocationInitial.Click += new System.EventHandler(this.ButtonBlockInitialClicked);
            // 
            // panelLocation
            // 
            resources.ApplyResources(this.panelLocation, "panelLocation");
            this.panelLocation.BackColor = System.Drawing.SystemColors.HighlightText;
            this.panelLocation.Name = "panelLocation";
            // 
            // groupBoxLocation
            // 
            this.groupBoxLocation.Controls.Add(this.panelLocation);
            this.groupBoxLocation.Controls.Add(this.buttonLocationInitial);
            this.groupBoxLocation.Controls.Add(this.buttonLocationClear);
            resources.ApplyResources(this.groupBoxLocation, "groupBoxLocation");
            this.groupBoxLocation.Name = "groupBoxLocation";
            this.groupBoxLocation.TabStop = false;
            // 
            // radioButtonPeriod
            // 
            resources.ApplyResources(this.radioButtonPeriod, "radioButtonPeriod");
            this.radioButtonPeriod.Name = "radioButtonPeriod";
            this.radioButtonPeriod.TabStop = true;
            this.radioButtonPeriod.UseVisualStyleBackColor = true;
            this.radioButtonPeriod.CheckedChanged += new System.EventHandler(this.RadioButtonPeriodOnChanged);
            // 
            // radioButtonMonth
            // 
            resources.ApplyResources(this.radioButtonMonth, "radioButtonMonth");
            this.radioButtonMonth.Name = "radioButtonMonth";
            this.radioButtonMonth.TabStop = true;
            this.radioButtonMonth.UseVisualStyleBackColor = true;
            this.radioButtonMonth.CheckedChanged += new System.EventHandler(this.RadioButtonMonthOnChanged);
            // 
            // radioButtonDate
            // 
            resources.ApplyResources(this.radioButtonDate, "radioButtonDate");
            this.radioButtonDate.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonDate.Name = "radioButtonDate";
            this.radioButtonDate.TabStop = true;
            this.radioButtonDate.UseVisualStyleBackColor = false;
            this.radioButtonDate.CheckedChanged += new System.EventHandler(this.RadioButtonDateOnChanged);
            // 
            // radioButtonWeekday
            // 
            resources.ApplyResources(this.radioButtonWeekday, "radioButtonWeekday");
            this.radioButtonWeekday.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonWeekday.Name = "radioButtonWeekday";
            this.radioButtonWeekday.TabStop = true;
            this.radioButtonWeekday.UseVisualStyleBackColor = false;
            this.radioButtonWeekday.CheckedChanged += new System.EventHandler(this.RadioButtonWeekdayOnChanged);
            // 
            // radioButtonYear
            // 
            resources.ApplyResources(this.radioButtonYear, "radioButtonYear");
            this.radioButtonYear.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonYear.Name = "radioButtonYear";
            this.radioButtonYear.TabStop = true;
            this.radioButtonYear.UseVisualStyleBackColor = false;
            this.radioButtonYear.CheckedChanged += new System.EventHandler(this.RadioButtonYearOnChanged);
            // 
            // groupBoxPeriod
            // 
            this.groupBoxPeriod.Controls.Add(this.checkBoxBreakdownPeriod);
            this.groupBoxPeriod.Controls.Add(this.radioButtonYear);
            this.groupBoxPeriod.Controls.Add(this.radioButtonWeekday);
            this.groupBoxPeriod.Controls.Add(this.radioButtonDate);
            this.groupBoxPeriod.Controls.Add(this.radioButtonMonth);
            this.groupBoxPeriod.Controls.Add(this.groupBoxBreakdown);
            resources.ApplyResources(this.groupBoxPeriod, "groupBoxPeriod");
            this.groupBoxPeriod.Name = "groupBoxPeriod";
            this.groupBoxPeriod.TabStop = false;
            // 
            // checkBoxBreakdownPeriod
            // 
            resources.ApplyResources(this.checkBoxBreakdownPeriod, "checkBoxBreakdownPeriod");
            this.checkBoxBreakdownPeriod.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxBreakdownPeriod.Name = "checkBoxBreakdownPeriod";
            this.checkBoxBreakdownPeriod.UseVisualStyleBackColor = false;
            this.checkBoxBreakdownPeriod.CheckedChanged += new System.EventHandler(this.CheckBoxBreakdownPeriodOnChanged);
            // 
            // groupBoxBreakdown
            // 
            this.groupBoxBreakdown.Controls.Add(this.panelBreakdown);
            resources.ApplyResources(this.groupBoxBreakdown, "groupBoxBreakdown");
            this.groupBoxBreakdown.Name = "groupBoxBreakdown";
            this.groupBoxBreakdown.TabStop = false;
            // 
            // panelBreakdown
            // 
            resources.ApplyResources(this.panelBreakdown, "panelBreakdown");
            this.panelBreakdown.BackColor = System.Drawing.SystemColors.HighlightText;
            this.panelBreakdown.Name = "panelBreakdown";
            // 
            // labelSeparator
            // 
            this.labelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSeparator.ForeColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.labelSeparator, "labelSeparator");
            this.labelSeparator.Name = "labelSeparator";
            // 
            // FormGrouping
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.groupBoxPeriod);
            this.Controls.Add(this.radioButtonPeriod);
            this.Controls.Add(this.radioButtonArea);
            this.Controls.Add(this.buttonBlockDecide);
            this.Controls.Add(this.buttonBlockCancel);
            this.Controls.Add(this.groupBoxUnit);
            this.Controls.Add(this.radioButtonUnit);
            this.Controls.Add(this.groupBoxLocation);
            this.Controls.Add(this.groupBoxInverter);
            this.Controls.Add(this.radioButtonInverter);
            this.Name = "FormGrouping";
            this.groupBoxBlock.ResumeLayout(false);
            this.groupBoxUnit.ResumeLayout(false);
            this.groupBoxUnit.PerformLayout();
            this.groupBoxInverter.ResumeLayout(false);
            this.groupBoxInverter.PerformLayout();
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxPeriod.ResumeLayout(false);
            this.groupBoxPeriod.PerformLayout();
            this.groupBoxBreakdown.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // 年一時保存用
        private int[] termYearTmp = new int[30];
        // 月一時保存用
        private int[] termMonthTmp = new int[12];
        // 日一時保存用
        private int[] termDayTmp = new int[31];
        // 曜日一時保存用
        private int[] termWeekdayTmp = new int[7];

        /// <summary>
        /// FormGroupingコンストラクタです。
        /// </summary>
        public FormGrouping(FormGroupingParam formGroupingParam)
        {
            // Must run first: it creates every control and attaches the CheckedChanged handlers
            // that the switch below triggers.
            this.InitializeComponent();
            // Stored before any radio button is checked, because the handlers fired by the switch
            // read this.param for the address list, structure list and saved grouping.
            this.param = formGroupingParam;
            // Centred on the owner with a fixed single border and no minimize or maximize buttons,
            // so the window keeps its designer size.
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Stays false unless the OK handler passes its duplicate-name check; closing by any
            // other route leaves it false.
            this.resultOk = false;
            // Both lists must exist before the switch, since checking the block or area option
            // below fills them through their handlers.
            this.structureTmpList = new List<int>();
            this.blockTmpList = new List<int>();
            // 現在の設定グループ内容から各コントロールの値を現状に合わせる
            switch (formGroupingParam.groupingCondition.type)
            {
                // Checking radioButtonUnit first runs RadioButtonUnitOnChanged, which already
                // selects the unit-group option when nothing in that box is checked; the explicit
                // sub-option check and the hidden block box then settle the final state.
                case Constants.GroupingType.Unit:
                    this.radioButtonUnit.Checked = true;
                    this.radioButtonUnitGroup.Checked = true;
                    this.groupBoxBlock.Visible = false;
                    break;
                // Same sequence as the unit case; checking the refrigerant-system option moves the
                // selection away from the unit-group option inside groupBoxUnit.
                case Constants.GroupingType.RefrigerantSystem:
                    this.radioButtonUnit.Checked = true;
                    this.radioButtonRefrigerantSystem.Checked = true;
                    this.groupBoxBlock.Visible = false;
                    break;
                case Constants.GroupingType.Group:
                    this.radioButtonUnit.Checked = true;
                    this.radioButtonGroup.Checked = true;
                    this.groupBoxBlock.Visible = false;
                    break;
                // Order matters: radioButtonUnit selects the unit-group option and hides the block
                // box, then checking radioButtonBlock moves the selection within groupBoxUnit and
                // fires RadioButtonBlockOnChanged, which builds one row per address, preloads the
                // saved blocks and shows the block box.
                case Constants.GroupingType.Block:
                    this.radioButtonUnit.Checked = true;
                    this.radioButtonBlock.Checked = true;
                    break;
                // The inverter handler already selects model name when none of its three options
                // is checked, so the explicit check here causes no further change.
                case Constants.GroupingType.TypeName:
                    this.radioButtonInverter.Checked = true;
                    this.radioButtonModelName.Checked = true;
                    break;
                // SwVersion and SwSubVersion share the Sw option and differ only in the
                // sub-version check box; checking Sw fires RadioButtonSwOnChanged, which enables
                // that box.
                case Constants.GroupingType.SwVersion:
                    this.radioButtonInverter.Checked = true;
                    this.radioButtonSw.Checked = true;
                    // Setting the check box fires checkBoxSwSubVersionOnChange, which only logs
                    // the new state.
                    this.checkBoxSwSubVersion.Checked = false;
                    break;
                case Constants.GroupingType.SwSubVersion:
                    this.radioButtonInverter.Checked = true;
                    this.radioButtonSw.Checked = true;
                    this.checkBoxSwSubVersion.Checked = true;
                    break;
                case Constants.GroupingType.Capacity:
                    this.radioButtonInverter.Checked = true;
                    this.radioButtonCapacityCode.Checked = true;
                    break;
                // Location needs no sub-option; RadioButtonLocationOnChanged builds one row per
                // extracted structure and preloads any saved location groups.
                case Constants.GroupingType.Location:
                    this.radioButtonArea.Checked = true;
                    break;
                // Checking radioButtonPeriod runs RadioButtonPeriodOnChanged, which selects the
                // year option when no period option is checked and so builds the 30 year rows; the
                // year check that follows changes nothing.
                case Constants.GroupingType.TermYear:
                    this.radioButtonPeriod.Checked = true;
                    this.radioButtonYear.Checked = true;
                    // The saved breakdown flag sets the check box, whose handler also sets
                    // visibility, and the breakdown box directly.
                    this.checkBoxBreakdownPeriod.Checked = formGroupingParam.groupingCondition.termSetting;
                    this.groupBoxBreakdown.Visible = formGroupingParam.groupingCondition.termSetting;
                    break;
                // The period handler first builds the 30 year rows without preloading, because the
                // saved type is not TermYear; checking the month option then rebuilds the panel
                // with 12 rows and preloads the saved month groups.
                case Constants.GroupingType.TermMonth:
                    this.radioButtonPeriod.Checked = true;
                    this.radioButtonMonth.Checked = true;
                    this.checkBoxBreakdownPeriod.Checked = formGroupingParam.groupingCondition.termSetting;
                    this.groupBoxBreakdown.Visible = formGroupingParam.groupingCondition.termSetting;
                    break;
                // Same sequence as the month case, ending with 31 date rows preloaded from the
                // saved groups.
                case Constants.GroupingType.TermDate:
                    this.radioButtonPeriod.Checked = true;
                    this.radioButtonDate.Checked = true;
                    this.checkBoxBreakdownPeriod.Checked = formGroupingParam.groupingCondition.termSetting;
                    this.groupBoxBreakdown.Visible = formGroupingParam.groupingCondition.termSetting;
                    break;
                // Same sequence, ending with 7 weekday rows whose slots outside the extraction
                // weekday mask are marked -2.
                case Constants.GroupingType.TermWeekday:
                    this.radioButtonPeriod.Checked = true;
                    this.radioButtonWeekday.Checked = true;
                    this.checkBoxBreakdownPeriod.Checked = formGroupingParam.groupingCondition.termSetting;
                    this.groupBoxBreakdown.Visible = formGroupingParam.groupingCondition.termSetting;
                    break;
            }

        }
        /// <summary>
        /// FormGroupingUpdateParam処理ルーチンです。
        /// 引数で与えられた変数formGroupingParamに画面の設定内容を書き込む
        /// </summary>
        /// param: FormGroupingParam:編集対象
        public void FormGroupingUpdateParam(FormGroupingParam formGroupingParam)
        {
            // The four top-level radio buttons sit directly on the form, so at most one is checked
            // and only its branch runs; if none is checked the param is left as it was.
            if(this.radioButtonUnit.Checked)
            {
                if(this.radioButtonUnitGroup.Checked)
                {
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.Unit;
                }
                else if(this.radioButtonRefrigerantSystem.Checked)
                {
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.RefrigerantSystem;
                }
                else if(this.radioButtonGroup.Checked)
                {
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.Group;
                }
                else if(this.radioButtonBlock.Checked)
                {
                    // Block grouping also rebuilds detail from blockTmpList, whose entry at each
                    // address position holds the row that address is assigned to.
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.Block;
                    // Scratch list with one entry per row; rows are appended in order from zero,
                    // so a row's position equals the group number stored in blockTmpList.
                    List<GroupingConditionDetail> groupingConditionDetail = new List<GroupingConditionDetail>();

                    // 一時配列データを設定する
                    for (int index = 0; index < blockTmpList.Count; index++)
                    {
                        GroupingConditionDetail detail = new GroupingConditionDetail();
                        // Caps the row count at the number of name boxes; both equal
                        // addressList.Count when the rows came from RadioButtonBlockOnChanged.
                        if (index < this.textBoxBlockNameArray.Count())
                        {
                            // The row's current text, not the previously saved name, becomes the
                            // group name.
                            detail.name = this.textBoxBlockNameArray[index].Text;
                            groupingConditionDetail.Add(detail);
                            groupingConditionDetail[index].data = new List<int>();
                        }
                    }
                    for (int index = 0; index < blockTmpList.Count; index++)
                    {
                        // Skips unassigned (-1) and unselectable (-2) entries, group numbers
                        // beyond the built rows, and positions past the end of addressList.
                        if (blockTmpList[index] != -2
                            && blockTmpList[index] != -1
                            && blockTmpList[index] < groupingConditionDetail.Count
                            && index < formGroupingParam.addressList.Count)
                        {
                            // Stores the address value itself, so detail.data holds addresses;
                            // e.g. addressList [10, 20, 30] with blockTmpList [1, -1, 1] gives row
                            // 1 the data [10, 30].
                            groupingConditionDetail[blockTmpList[index]]
                                .data.Add(formGroupingParam.addressList[index]);
                        }
                    }
                    // 要素数が0のものは保存しない
                    formGroupingParam.groupingCondition.detail.Clear();
                    // Only rows with at least one member are copied, so empty rows vanish and
                    // later groups move down: with only rows 0 and 2 filled, row 2 is saved as the
                    // second detail entry.
                    for (int index = 0; index < groupingConditionDetail.Count; index++)
                    {
                        if (groupingConditionDetail[index].data.Count > 0)
                        {
                            formGroupingParam.groupingCondition.detail.Add(
                                groupingConditionDetail[index]);
                        }
                    }
                }
            }
            else if(this.radioButtonInverter.Checked)
            {
                if (this.radioButtonModelName.Checked)
                {
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.TypeName;
                }
                else if (this.radioButtonSw.Checked)
                {
                    // The sub-version box matters only while Sw is selected, where it chooses
                    // between the two version grouping types.
                    if (this.checkBoxSwSubVersion.Checked)
                    {
                        formGroupingParam.groupingCondition.type = Constants.GroupingType.SwSubVersion;
                    }
                    else
                    {
                        formGroupingParam.groupingCondition.type = Constants.GroupingType.SwVersion;
                    }
                }
                else if (this.radioButtonCapacityCode.Checked)
                {
                    formGroupingParam.groupingCondition.type = Constants.GroupingType.Capacity;
                }
            }
            else if(this.radioButtonArea.Checked)
            {
                // Location grouping mirrors the block case, but structureTmpList is indexed by
                // structure number and the stored data are those structure numbers rather than
                // addresses.
                formGroupingParam.groupingCondition.type = Constants.GroupingType.Location;
                List<GroupingConditionDetail> groupingConditionDetail = new List<GroupingConditionDetail>();

                // 一時配列データを設定する
                for (int index = 0; index < structureTmpList.Count; index++)
                {
                    GroupingConditionDetail detail = new GroupingConditionDetail();
                    // Rows exist only for the structures in the extraction condition, so the
                    // number of groups is capped by the number of name boxes.
                    if (index < this.textBoxStructureNameArray.Count())
                    {
                        detail.name = this.textBoxStructureNameArray[index].Text;
                        groupingConditionDetail.Add(detail);
                        groupingConditionDetail[index].data = new List<int>();
                    }
                }
                for (int index = 0; index < structureTmpList.Count; index++)
                {
                    // Only entries of 0 or more inside the row range count; -2 marks structures
                    // outside the extraction and -1 extracted but unassigned ones.
                    if (structureTmpList[index] != -2
                        && structureTmpList[index] != -1
                        && structureTmpList[index] < groupingConditionDetail.Count)
                    {
                        // E.g. structureTmpList [-2, 0, -2, 0] gives row 0 the data [1, 3].
                        groupingConditionDetail[structureTmpList[index]]
                            .data.Add(index);
                    }
                }
                // 要素数が0のものは保存しない
                formGroupingParam.groupingCondition.detail.Clear();
                // Empty groups are dropped here too, so saved positions can be lower than the rows
                // they came from.
                for (int index = 0; index < groupingConditionDetail.Count; index++)
                {
                    if (groupingConditionDetail[index].data.Count > 0)
                    {
                        formGroupingParam.groupingCondition.detail.Add(
                            groupingConditionDetail[index]);
                    }
                }
            }
            else if(this.radioButtonPeriod.Checked)
            {
                // 内訳設定の書き込み
                formGroupingParam.groupingCondition.termSetting = 
                    this.checkBoxBreakdownPeriod.Checked;
                // Existing details are cleared before the period option is examined; if no period
                // option is checked the method returns below with detail empty and the type
                // unchanged.
                formGroupingParam.groupingCondition.detail.Clear();
                
                // Filled from whichever slot table matches the checked option; each group's saved
                // data are zero-based slot positions in that table.
                List<GroupingConditionDetail> groupingConditionDetail = 
                    new List<GroupingConditionDetail>();

                // Year slots are stored as positions 0 to 29, not converted to any other value.
                if (this.radioButtonYear.Checked)
                {
                    // 年集計

                    formGroupingParam.groupingCondition.type = Constants.GroupingType.TermYear;

                    // 一時配列データを設定する
                    for (int index = 0; index < termYearTmp.Count(); index++)
                    {
                        GroupingConditionDetail detail = new GroupingConditionDetail();
                        // Name boxes exist only for the rows currently built; with the year option
                        // there are 30, one per termYearTmp slot.
                        if (index < this.textBoxPeriodNameArray.Count())
                        {
                            detail.name = this.textBoxPeriodNameArray[index].Text;
                            groupingConditionDetail.Add(detail);
                            groupingConditionDetail[index].data = new List<int>();
                        }
                    }
                    for (int index = 0; index < termYearTmp.Count(); index++)
                    {
                        if (termYearTmp[index] != -2
                            && termYearTmp[index] != -1
                            && termYearTmp[index] < groupingConditionDetail.Count)
                        {
                            // E.g. termYearTmp with slots 0 and 5 set to 0 and the rest -1 gives
                            // row 0 the data [0, 5].
                            groupingConditionDetail[termYearTmp[index]]
                                .data.Add(index);
                        }
                    }
                }
                else if (this.radioButtonMonth.Checked)
                {
                    // 月集計

                    formGroupingParam.groupingCondition.type = Constants.GroupingType.TermMonth;

                    // 一時配列データを設定する
                    for (int index = 0; index < termMonthTmp.Count(); index++)
                    {
                        GroupingConditionDetail detail = new GroupingConditionDetail();
                        // With the month option ShowBlockSetup built 12 rows, one per termMonthTmp
                        // slot.
                        if (index < this.textBoxPeriodNameArray.Count())
                        {
                            detail.name = this.textBoxPeriodNameArray[index].Text;
                            groupingConditionDetail.Add(detail);
                            groupingConditionDetail[index].data = new List<int>();
                        }
                    }
                    for (int index = 0; index < termMonthTmp.Count(); index++)
                    {
                        // Slots set to -2, months outside the extraction mask, are never stored.
                        if (termMonthTmp[index] != -2
                            && termMonthTmp[index] != -1
                            && termMonthTmp[index] < groupingConditionDetail.Count)
                        {
                            groupingConditionDetail[termMonthTmp[index]]
                                .data.Add(index);
                        }
                    }
                }
                else if (this.radioButtonDate.Checked)
                {
                    // 日付集計

                    formGroupingParam.groupingCondition.type = Constants.GroupingType.TermDate;

                    // 一時配列データを設定する
                    for (int index = 0; index < termDayTmp.Count(); index++)
                    {
                        GroupingConditionDetail detail = new GroupingConditionDetail();
                        // With the date option there are 31 rows, one per termDayTmp slot.
                        if (index < this.textBoxPeriodNameArray.Count())
                        {
                            detail.name = this.textBoxPeriodNameArray[index].Text;
                            groupingConditionDetail.Add(detail);
                            groupingConditionDetail[index].data = new List<int>();
                        }
                    }
                    for (int index = 0; index < termDayTmp.Count(); index++)
                    {
                        if (termDayTmp[index] != -2
                            && termDayTmp[index] != -1
                            && termDayTmp[index] < groupingConditionDetail.Count)
                        {
                            groupingConditionDetail[termDayTmp[index]]
                                .data.Add(index);
                        }
                    }
                }
                else if (this.radioButtonWeekday.Checked)
                {
                    // 曜日集計

                    formGroupingParam.groupingCondition.type = Constants.GroupingType.TermWeekday;

                    // 一時配列データを設定する
                    for (int index = 0; index < termWeekdayTmp.Count(); index++)
                    {
                        GroupingConditionDetail detail = new GroupingConditionDetail();
                        // With the weekday option there are 7 rows, one per termWeekdayTmp slot.
                        if (index < this.textBoxPeriodNameArray.Count())
                        {
                            detail.name = this.textBoxPeriodNameArray[index].Text;
                            groupingConditionDetail.Add(detail);
                            groupingConditionDetail[index].data = new List<int>();
                        }
                    }
                    for (int index = 0; index < termWeekdayTmp.Count(); index++)
                    {
                        // Weekday slots outside the extraction mask hold -2 and are skipped here
                        // as well.
                        if (termWeekdayTmp[index] != -2
                            && termWeekdayTmp[index] != -1
                            && termWeekdayTmp[index] < groupingConditionDetail.Count)
                        {
                            groupingConditionDetail[termWeekdayTmp[index]]
                                .data.Add(index);
                        }
                    }
                }
                else
                {
                    // エラー処理
                    return;
                }

                // 要素数が0のものは保存しない
                formGroupingParam.groupingCondition.detail.Clear();
                // As in the other categories only groups with members survive, so a group's saved
                // position may be lower than its row number.
                for (int index = 0; index < groupingConditionDetail.Count; index++)
                {
                    if (groupingConditionDetail[index].data.Count > 0)
                    {
                        formGroupingParam.groupingCondition.detail.Add(
                            groupingConditionDetail[index]);
                    }
                }
            }
        }

        //戻り値はOKボタンが押されたかどうか
        public bool GetResult()
        {
            // Read after the dialog closes; only ButtonBlockOnClicked sets it to true.
            return this.resultOk;
        }

        /// <summary>
        /// Cancel closes without writing anything to the param and leaves GetResult false.
        /// </summary>
        private void ButtonCancelOnClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonCancel);
            this.resultOk = false;
            this.Close();
        }

        /// <summary>
        /// OK handler: checks the rows of the active grouping for duplicate names before accepting.
        /// </summary>
        private void ButtonBlockOnClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonBlockDecide);
            // Set when any pair of assigned rows has the same name text.
            Boolean displayBlockPoresent = false;
            // Block rows are checked only when both the unit and block options are selected, so a
            // block table left from an earlier choice is ignored.
            if(this.radioButtonUnit.Checked && this.radioButtonBlock.Checked)
            {
                // 表示ブロック名の重複チェック
                for (int index = 0; index < this.textBoxBlockNameArray.Count() - 1; index++)
                {
                    // Compares each row with every later row; with 4 rows the pairs (0,1), (0,2),
                    // (0,3), (1,2), (1,3) and (2,3) are tested.
                    for (int innerIndex = index + 1; innerIndex < this.textBoxBlockNameArray.Count(); innerIndex++)
                    {
                        // A row counts as assigned when its count label shows anything other than
                        // the none text, so unassigned rows may share a name freely.
                        if (this.labelBlockAssignArray[index].Text
                                != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.labelBlockAssignArray[innerIndex].Text 
                                    != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.textBoxBlockNameArray[index].Text
                                == this.textBoxBlockNameArray[innerIndex].Text)
                        {
                            displayBlockPoresent = true;
                            // The inner break ends the scan for the current row, and the flag
                            // check below then leaves the outer loop as well.
                            break;
                        }
                    }
                    if(displayBlockPoresent == true)
                    {
                        break;
                    }

                }
            }
            else if(this.radioButtonArea.Checked)
            {
                // 表示ポイント名の重複チェック
                for (int index = 0; index < this.textBoxStructureNameArray.Count() - 1; index++)
                {
                    // Same pairwise check over the structure rows; rows set by the clear button
                    // show the on text, so they count as assigned.
                    for (int innerIndex = index + 1; innerIndex < this.textBoxStructureNameArray.Count(); innerIndex++)
                    {
                        if (this.labelStructureAssignArray[index].Text
                                != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.labelStructureAssignArray[innerIndex].Text
                                    != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.textBoxStructureNameArray[index].Text
                                == this.textBoxStructureNameArray[innerIndex].Text)
                        {
                            displayBlockPoresent = true;
                            break;
                        }
                    }
                    if (displayBlockPoresent == true)
                    {
                        break;
                    }

                }
            }
            else if (this.radioButtonPeriod.Checked
                && (this.radioButtonYear.Checked
                || this.radioButtonMonth.Checked
                || this.radioButtonDate.Checked
                || this.radioButtonWeekday.Checked))
            {
                // 表示期間名の重複チェック
                for (int index = 0; index < this.textBoxPeriodNameArray.Count() - 1; index++)
                {
                    // Period rows are checked only when one of the four period options is
                    // selected.
                    for (int innerIndex = index + 1; innerIndex < this.textBoxPeriodNameArray.Count(); innerIndex++)
                    {
                        if (this.labelPeriodAssignArray[index].Text
                                != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.labelPeriodAssignArray[innerIndex].Text
                                    != TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone
                            && this.textBoxPeriodNameArray[index].Text
                                == this.textBoxPeriodNameArray[innerIndex].Text)
                        {
                            displayBlockPoresent = true;
                            break;
                        }
                    }
                    if (displayBlockPoresent == true)
                    {
                        break;
                    }

                }
            }
            // On a duplicate the user sees an error box, the message is logged, and the dialog
            // stays open with resultOk still false.
            if(displayBlockPoresent == true)
            {
               System.Windows.Forms.MessageBox.Show(
                 TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxCheck,
                 TendencyAnalysis.Properties.Resource_FormGrouping.ErrString,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Error);
               LogManager.ERROR(
                   TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxCheck);

                return;
            }

            // Inverter options and unit options other than block have no names to check and always
            // reach this point.
            this.resultOk = true;
            this.Close();
        }

        //処理部分
        private void RadioButtonUnitOnChanged(object sender, EventArgs e)
        {
            // Fires on both check and uncheck; only the newly checked button does any work.
            if(this.radioButtonUnit.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonUnit);

                // Only the unit group box stays enabled, and the location rows and period
                // breakdown are hidden so they cannot be edited while unit grouping is active.
                this.groupBoxUnit.Enabled = true;
                this.groupBoxInverter.Enabled = false;
                this.groupBoxLocation.Enabled = false;
                this.groupBoxPeriod.Enabled = false;
                this.panelLocation.Visible = false;
                this.groupBoxBreakdown.Visible = false;

                // Defaults to unit group when no unit option is checked, as on the first
                // selection.
                if ((!this.radioButtonUnitGroup.Checked) && (!this.radioButtonRefrigerantSystem.Checked)
                    && (!this.radioButtonGroup.Checked) && (!this.radioButtonBlock.Checked))
                {
                    this.radioButtonUnitGroup.Checked = true;
                }

                // Block grouping can be chosen only when the extraction condition holds exactly
                // one structure; with zero or several the block option is disabled.
                if(param.extractCondition.structureList.Count == 1)
                {
                    // 設置環境が1つの場合のみブロック分類を選択可能とする
                    this.radioButtonBlock.Enabled = true;
                }
                else
                {
                    this.radioButtonBlock.Enabled = false;
                }

                // The block rows are shown only while the block option is checked.
                this.groupBoxBlock.Visible = this.radioButtonBlock.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the rows and reloads blockTmpList from the param each time the block option is
        /// checked, so assignments made in the dialog are discarded when the option is left and
        /// chosen again.
        /// </summary>
        private void RadioButtonBlockOnChanged(object sender, EventArgs e)
        {
            if(this.radioButtonBlock.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonBlock);
                // Row count equals addressList.Count, so there can be as many blocks as addresses.
                this.ShowBlockSetup(Constants.GroupingType.Block, this.param.addressList.Count);
                this.blockTmpList.Clear();
                // Every address starts unassigned at -1; the block table has no unselectable
                // entries.
                for (int index = 0; index < this.param.addressList.Count; index++)
                {
                    this.blockTmpList.Add(-1);
                }

                // グループ分類
                if(this.param.groupingCondition.type == Constants.GroupingType.Block)
                {
                    // まずdetail.dataに設定されているアドレスを数字化してtmpListに保存する
                    for(int i = 0 ; i < this.param.groupingCondition.detail.Count ; i++)
                    {
                        // For each saved address a linear search finds its position k in
                        // addressList; addresses no longer in the list are ignored.
                        for(int j = 0 ; j < this.param.groupingCondition.detail[i].data.Count ; j++)
                        {
                            int k = 0;
                            Boolean dataAddressAssignRrsult = false;
                            for (k = 0; k < this.param.addressList.Count ; k++)
                            {
                                if(this.param.groupingCondition.detail[i].data[j] == this.param.addressList[k])
                                {
                                    dataAddressAssignRrsult = true;
                                    break;
                                }
                            }
                            // An address saved in several groups ends in the later one; e.g.
                            // addressList [10, 20, 30] with detail 0 = [10, 30] and detail 1 =
                            // [20] gives blockTmpList [0, 1, 0].
                            if(dataAddressAssignRrsult == true && k < this.blockTmpList.Count)
                            {
                                this.blockTmpList[k] = i;
                            }
                        }
                    }
                    // Saved names fill the first rows, and rows past the number of saved groups
                    // keep empty boxes.
                    for(int i = 0 ; i < this.param.groupingCondition.detail.Count ; i++)
                    {
                        if(i < this.textBoxBlockNameArray.Count())
                        {
                            this.textBoxBlockNameArray[i].Text =
                                this.param.groupingCondition.detail[i].name;
                        }
                    }

                    // Counts members per row for the labels; continuing the example, counts [2, 1,
                    // 0] show 2, 1 and the none text.
                    int[] calcTmpNums = new int[this.labelBlockAssignArray.Count()];
                    for (int i = 0; i < this.labelBlockAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.blockTmpList.Count; i++)
                    {
                        if (this.blockTmpList[i] < calcTmpNums.Count()
                            && this.blockTmpList[i] != -1
                            && this.blockTmpList[i] != -2) 
                        {
                            ++calcTmpNums[this.blockTmpList[i]];
                        }
                    }
                    for(int i = 0 ; i < this.labelBlockAssignArray.Count() ; i++)
                    {
                        if(calcTmpNums[i] == 0)
                        {
                            this.labelBlockAssignArray[i].Text = 
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelBlockAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
                
                // Shown only after the rows are built and loaded.
                this.groupBoxBlock.Visible = true;
            }
            else
            {
                // Unchecking hides the rows but keeps blockTmpList and the row controls until the
                // next rebuild.
                this.groupBoxBlock.Visible = false;
            }
        }

        /// <summary>
        /// Selecting inverter grouping defaults to model name and enables only the inverter group
        /// box.
        /// </summary>
        private void RadioButtonInverterOnChanged(object sender, EventArgs e)
        {
            if(this.radioButtonInverter.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonInverter);
                if (!this.radioButtonModelName.Checked
                    && !this.radioButtonSw.Checked
                    && !this.radioButtonCapacityCode.Checked)
                {
                    this.radioButtonModelName.Checked = true;
                }
                this.groupBoxUnit.Enabled = false;
                this.groupBoxInverter.Enabled = true;
                this.groupBoxLocation.Enabled = false;
                this.groupBoxPeriod.Enabled = false;

                this.groupBoxBlock.Visible = false;
                this.panelLocation.Visible = false;
                this.groupBoxBreakdown.Visible = false;

                // The sub-version box is usable only with Sw selected; RadioButtonSwOnChanged
                // keeps this in step afterwards.
                this.checkBoxSwSubVersion.Enabled = this.radioButtonSw.Checked;
            }
        }

        /// <summary>
        /// Like the block handler, this rebuilds the rows and reloads structureTmpList from the
        /// param each time the area option is checked.
        /// </summary>
        private void RadioButtonLocationOnChanged(object sender, EventArgs e)
        {
            if(this.radioButtonArea.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonArea);
                this.groupBoxUnit.Enabled = false;
                this.groupBoxInverter.Enabled = false;
                this.groupBoxLocation.Enabled = true;
                this.groupBoxPeriod.Enabled = false;

                this.groupBoxBlock.Visible = false;
                this.panelLocation.Visible = true;
                this.groupBoxBreakdown.Visible = false;

                // One row per structure in the extraction condition, so location groups cannot
                // outnumber the extracted structures.
                ShowBlockSetup(Constants.GroupingType.Location, 
                    this.param.extractCondition.structureList.Count);
                // The table is indexed by structure number across scInfoList, and every entry
                // starts at -2 (not selectable).
                this.structureTmpList.Clear();
                for (int index = 0; index < this.param.scInfoList.Count; index++)
                {
                    this.structureTmpList.Add(-2);
                }
                // Extracted structures become -1 (selectable, unassigned) and numbers beyond
                // scInfoList are skipped; e.g. 5 structures with structureList [1, 3] gives [-2,
                // -1, -2, -1, -2].
                for (int index = 0; index < this.param.extractCondition.structureList.Count; index++)
                {
                    if(this.param.extractCondition.structureList[index] < this.structureTmpList.Count)
                    {
                        this.structureTmpList[this.param.extractCondition.structureList[index]] = -1;
                    }
                }

                // グループ分類
                if (this.param.groupingCondition.type == Constants.GroupingType.Location)
                {
                    // まずdetail.dataに設定されている設置環境番号をtmpListに保存する
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        for (int j = 0; j < this.param.groupingCondition.detail[i].data.Count; j++)
                        {
                            // A saved structure is restored only if it is in range and still
                            // selectable; in the example, saved data [3, 4] for group 0 sets entry
                            // 3 to 0 and leaves entry 4 at -2.
                            if (this.param.groupingCondition.detail[i].data[j] < this.structureTmpList.Count
                                && this.structureTmpList[this.param.groupingCondition.detail[i].data[j]] != -2)
                            {
                                this.structureTmpList[
                                    this.param.groupingCondition.detail[i].data[j]] = i;
                            }
                        }
                    }
                    // Saved names fill the first rows; rows beyond the saved groups keep empty
                    // boxes.
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        if(i < this.textBoxStructureNameArray.Count())
                        {
                            this.textBoxStructureNameArray[i].Text =
                            this.param.groupingCondition.detail[i].name;
                        }
                    }

                    // Counts members per row for the labels, as in the block handler.
                    int[] calcTmpNums = new int[this.labelStructureAssignArray.Count()];
                    for (int i = 0; i < this.labelStructureAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.structureTmpList.Count; i++)
                    {
                        if (this.structureTmpList[i] != -1
                            && this.structureTmpList[i] != -2
                            && this.structureTmpList[i] < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.structureTmpList[i]];
                        }
                    }
                    for(int i = 0 ; i < this.labelStructureAssignArray.Count() ; i++)
                    {
                        if (calcTmpNums[i] == 0)
                        {
                            this.labelStructureAssignArray[i].Text =
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelStructureAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selecting period grouping defaults to the year option and enables only the period group
        /// box.
        /// </summary>
        private void RadioButtonPeriodOnChanged(object sender, EventArgs e)
        {
            if(this.radioButtonPeriod.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonPeriod);
                if (!this.radioButtonYear.Checked
                    && !this.radioButtonMonth.Checked
                    && !this.radioButtonDate.Checked
                    && !this.radioButtonWeekday.Checked)
                {
                    // Fires RadioButtonYearOnChanged, which rebuilds the breakdown panel with 30
                    // rows.
                    this.radioButtonYear.Checked = true;
                }

                this.groupBoxUnit.Enabled = false;
                this.groupBoxInverter.Enabled = false;
                this.groupBoxLocation.Enabled = false;
                this.groupBoxPeriod.Enabled = true;

                this.groupBoxBlock.Visible = false;
                this.panelLocation.Visible = false;
                // The breakdown rows are visible only while the breakdown check box is ticked.
                this.groupBoxBreakdown.Visible = this.checkBoxBreakdownPeriod.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the rows and resets termYearTmp each time the year option is checked.
        /// </summary>
        private void RadioButtonYearOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonYear.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonYear);
                // 30 rows, one per slot of termYearTmp, so there can be up to 30 groups.
                ShowBlockSetup(Constants.GroupingType.Term, 30);

                // Year slots have no extraction mask, so all start at -1.
                for (int index = 0; index < this.termYearTmp.Count(); index++)
                {
                    // 年の数のテーブル作成
                    this.termYearTmp[index] = -1;
                }

                // グループ分類
                if (this.param.groupingCondition.type == Constants.GroupingType.TermYear)
                {
                    // まず一時変数に設定されているアドレスを数字化してtmpListに保存する
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        for (int j = 0; j < this.param.groupingCondition.detail[i].data.Count; j++)
                        {
                            // Saved positions beyond 29 are ignored, and a slot saved in two
                            // groups takes the later group.
                            if (this.param.groupingCondition.detail[i].data[j] < this.termYearTmp.Count())
                            {
                                // 現在ループ中の設定を入力
                                this.termYearTmp[this.param.groupingCondition.detail[i].data[j]] = i;
                            }
                        }
                    }
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        if(i < this.textBoxPeriodNameArray.Count())
                        { 
                            // グループ分類データの設定を反映
                            this.textBoxPeriodNameArray[i].Text =
                                this.param.groupingCondition.detail[i].name;
                        }
                    }

                    // Counts members per row; e.g. slots 0 and 5 in group 0 show 2 on the row
                    // numbered 1.
                    int[] calcTmpNums = new int[this.labelPeriodAssignArray.Count()];
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.termYearTmp.Count(); i++)
                    {
                        if (this.termYearTmp[i] != -1
                            && this.termYearTmp[i] != -2
                            && this.termYearTmp[i] < calcTmpNums.Count()) 
                        {
                            ++calcTmpNums[this.termYearTmp[i]];
                        }
                    }
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        if (calcTmpNums[i] == 0)
                        {
                            this.labelPeriodAssignArray[i].Text =
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelPeriodAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds 12 rows each time the month option is checked; month slots are masked by the
        /// extraction condition.
        /// </summary>
        private void RadioButtonMonthOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonMonth.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonMonth);
                ShowBlockSetup(Constants.GroupingType.Term, 12);
                // Bit i of extractCondition.month covers slot i; when the extraction has its term
                // setting on, slots with a clear bit become -2, so mask 0b101 leaves slots 0 and 2
                // at -1 and marks all others -2.
                for (int index = 0; index < this.termMonthTmp.Count(); index++)
                {
                    // 月の数のテーブル作成
                    if (this.param.extractCondition.termSetting
                       && (this.param.extractCondition.month & (1 << index)) == 0)
                    {
                        this.termMonthTmp[index] = -2;
                    }
                    else
                    {
                        this.termMonthTmp[index] = -1;
                    }
                }

                // グループ分類
                if (this.param.groupingCondition.type == Constants.GroupingType.TermMonth)
                {
                    // まず一時変数に設定されているアドレスを数字化してtmpListに保存する
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        for (int j = 0; j < this.param.groupingCondition.detail[i].data.Count; j++)
                        {
                            // Saved months that are now masked (-2) are not restored, so they drop
                            // out of their group.
                            if (this.param.groupingCondition.detail[i].data[j] < this.termMonthTmp.Count()
                                && this.termMonthTmp[this.param.groupingCondition.detail[i].data[j]] != -2)
                            {
                                this.termMonthTmp[this.param.groupingCondition.detail[i].data[j]] = i;
                            }
                        }
                    }
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        if (i < this.textBoxPeriodNameArray.Count())
                        {
                            this.textBoxPeriodNameArray[i].Text =
                                this.param.groupingCondition.detail[i].name;
                        }
                    }

                    // Counts members per row for the labels; masked slots are never counted.
                    int[] calcTmpNums = new int[this.labelPeriodAssignArray.Count()];
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.termMonthTmp.Count(); i++)
                    {
                        if (this.termMonthTmp[i] != -1
                            && this.termMonthTmp[i] != -2
                            && this.termMonthTmp[i] < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termMonthTmp[i]];
                        }
                    }
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        if (calcTmpNums[i] == 0)
                        {
                            this.labelPeriodAssignArray[i].Text =
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelPeriodAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds 31 rows each time the date option is checked.
        /// </summary>
        private void RadioButtonDateOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonDate.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonMonth);
                ShowBlockSetup(Constants.GroupingType.Term, 31);
                // Date slots have no mask, so all start at -1.
                for (int index = 0; index < this.termDayTmp.Count(); index++)
                {
                    // 日の数のテーブル作成
                    this.termDayTmp[index] = -1;
                }

                // グループ分類
                if (this.param.groupingCondition.type == Constants.GroupingType.TermDate)
                {
                    // まず一時変数に設定されているアドレスを数字化してtmpListに保存する
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        for (int j = 0; j < this.param.groupingCondition.detail[i].data.Count; j++)
                        {
                            // Saved positions beyond 30 are ignored.
                            if (this.param.groupingCondition.detail[i].data[j] < this.termDayTmp.Count())
                            {
                                this.termDayTmp[this.param.groupingCondition.detail[i].data[j]] = i;
                            }
                        }
                    }
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        if (i < this.textBoxPeriodNameArray.Count())
                        {
                            this.textBoxPeriodNameArray[i].Text =
                                this.param.groupingCondition.detail[i].name;
                        }
                    }

                    int[] calcTmpNums = new int[this.labelPeriodAssignArray.Count()];
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.termDayTmp.Count(); i++)
                    {
                        if (this.termDayTmp[i] != -1
                            && this.termDayTmp[i] != -2
                            && this.termDayTmp[i] < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termDayTmp[i]];
                        }
                    }
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        if (calcTmpNums[i] == 0)
                        {
                            this.labelPeriodAssignArray[i].Text =
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelPeriodAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds 7 rows each time the weekday option is checked; slots are masked by
        /// extractCondition.dayOfWeek the same way months are.
        /// </summary>
        private void RadioButtonWeekdayOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonWeekday.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonWeekday);
                ShowBlockSetup(Constants.GroupingType.Term, 7);
                // Bit i of dayOfWeek covers slot i; with the term setting on, a clear bit makes
                // the slot -2, so mask 0b0111110 leaves slots 1 to 5 at -1.
                for (int index = 0; index < this.termWeekdayTmp.Count(); index++)
                {
                    // 曜日の数のテーブル作成
                    if (this.param.extractCondition.termSetting
                       && (this.param.extractCondition.dayOfWeek & (1 << index)) == 0)
                    {
                        this.termWeekdayTmp[index] = -2;
                    }
                    else
                    {
                        this.termWeekdayTmp[index] = -1;
                    }
                }

                // グループ分類
                if (this.param.groupingCondition.type == Constants.GroupingType.TermWeekday)
                {
                    // まず一時変数に設定されているアドレスを数字化してtmpListに保存する
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        for (int j = 0; j < this.param.groupingCondition.detail[i].data.Count; j++)
                        {
                            // Masked weekdays are not restored to their saved group.
                            if (this.param.groupingCondition.detail[i].data[j] < this.termWeekdayTmp.Count()
                                && this.termWeekdayTmp[this.param.groupingCondition.detail[i].data[j]] != -2)
                            {
                                this.termWeekdayTmp[this.param.groupingCondition.detail[i].data[j]] = i;
                            }
                        }
                    }
                    for (int i = 0; i < this.param.groupingCondition.detail.Count; i++)
                    {
                        if (i < this.textBoxPeriodNameArray.Count())
                        {
                            this.textBoxPeriodNameArray[i].Text =
                                this.param.groupingCondition.detail[i].name;
                        }
                    }

                    int[] calcTmpNums = new int[this.labelPeriodAssignArray.Count()];
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        calcTmpNums[i] = 0;
                    }
                    for (int i = 0; i < this.termWeekdayTmp.Count(); i++)
                    {
                        if (this.termWeekdayTmp[i] != -1
                            && this.termWeekdayTmp[i] != -2
                            && this.termWeekdayTmp[i] < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termWeekdayTmp[i]];
                        }
                    }
                    for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                    {
                        if (calcTmpNums[i] == 0)
                        {
                            this.labelPeriodAssignArray[i].Text =
                                TendencyAnalysis.Properties.Resource_FormGrouping
                                               .FormGroupingTextBoxLabelNone;
                        }
                        else
                        {
                            this.labelPeriodAssignArray[i].Text =
                                calcTmpNums[i].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles every block row button; the row index comes back from the button's Name, which
        /// ShowBlockSetup sets to the index as text.
        /// </summary>
        private void AssignButtonOnClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonBlockSetting);
            this.buttonBlockApply = (Button)sender;
            int index;
            // A name that is not a number is logged as an error and no dialog opens.
            if (!int.TryParse(this.buttonBlockApply.Name, out index))
            {
                LogManager.ERROR(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonBlockSettingGetBlockNumberError);
                return;
            }
            // The child dialog gets the param, the row index and the shared blockTmpList, and is
            // shown modally, so the code below waits for it to close.
            this.form = new FormGroupingBlock(
                this.param, index, this.blockTmpList);
            this.form.ShowDialog();

            // ブロック数分の一時保存リスト内のデータを計算
            if(this.form.getResult())
            {
                // Only after the child reports OK is getBlockAssign called with this row and
                // blockTmpList; every row label is then recounted from the whole list, not only
                // this row.
                this.form.getBlockAssign(index, this.blockTmpList);
                int[] calcTmpNums = new int[this.labelBlockAssignArray.Count()];
                for (int i = 0; i < this.labelBlockAssignArray.Count(); i++)
                {
                    calcTmpNums[i] = 0;
                }
                for (int i = 0; i < this.blockTmpList.Count; i++)
                {
                    if (this.blockTmpList[i] < calcTmpNums.Count()
                        && this.blockTmpList[i] != -1
                        && this.blockTmpList[i] != -2)
                    {
                        ++calcTmpNums[this.blockTmpList[i]];
                    }
                }
                for (int i = 0; i < this.labelBlockAssignArray.Count(); i++)
                {
                    if (calcTmpNums[i] == 0)
                    {
                        this.labelBlockAssignArray[i].Text =
                            TendencyAnalysis.Properties.Resource_FormGrouping
                                           .FormGroupingTextBoxLabelNone;
                    }
                    else
                    {
                        this.labelBlockAssignArray[i].Text =
                            calcTmpNums[i].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Handles every structure row button in the same way, using FormGroupingStructre and
        /// structureTmpList.
        /// </summary>
        private void StructureButtonOnClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonStructureSetting);
            this.buttonBlockApply = (Button)sender;
            int index;
            if (!int.TryParse(this.buttonBlockApply.Name, out index))
            {
                LogManager.ERROR(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonStructureSettingGetStructureNumberError);
                return;
            }
            // Shown modally with the param, the row index and the shared structureTmpList.
            this.formStructure = new FormGroupingStructre(
                this.param, index, this.structureTmpList);
            this.formStructure.ShowDialog();

            // 設置環境数分の一時保存リスト内のデータを計算
            if (this.formStructure.getResult())
            {
                // After OK the table is read back for this row and every label is recounted,
                // skipping -1 and -2 entries.
                this.formStructure.getStructureAssign(index, this.structureTmpList);
                int[] calcTmpNums = new int[this.labelStructureAssignArray.Count()];
                for (int i = 0; i < this.labelStructureAssignArray.Count(); i++)
                {
                    calcTmpNums[i] = 0;
                }
                for (int i = 0; i < this.structureTmpList.Count; i++)
                {
                    if (this.structureTmpList[i] != -1
                        && this.structureTmpList[i] != -2
                        && this.structureTmpList[i] < calcTmpNums.Count())
                    {
                        ++calcTmpNums[this.structureTmpList[i]];
                    }
                }
                for (int i = 0; i < this.labelStructureAssignArray.Count(); i++)
                {
                    if (calcTmpNums[i] == 0)
                    {
                        this.labelStructureAssignArray[i].Text =
                            TendencyAnalysis.Properties.Resource_FormGrouping
                                           .FormGroupingTextBoxLabelNone;
                    }
                    else
                    {
                        this.labelStructureAssignArray[i].Text =
                            calcTmpNums[i].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Logs the new state and shows or hides the breakdown rows; the rows and slot tables are
        /// kept either way.
        /// </summary>
        private void CheckBoxBreakdownPeriodOnChanged(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckBoxBreakdownPeriodStatus +
                checkBoxBreakdownPeriod.CheckState.ToString());
            this.groupBoxBreakdown.Visible = this.checkBoxBreakdownPeriod.Checked;
        }

        /// <summary>
        /// Handles the period row buttons; which child dialog opens depends on the checked period
        /// option.
        /// </summary>
        private void PeriodAssignButtonOnClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonPeriodSetting);
            FormGroupingYear formYear;
            FormGroupingMonth formMonth;
            FormGroupingWeekday formWeekday;
            FormGroupingDay formDay;
            bool resultPeriodAssign = false;
            this.buttonBlockApply = (Button)sender;
            int index;
            // The row index is read from the button's Name; a non-numeric name is logged and
            // nothing opens.
            if (!int.TryParse(this.buttonBlockApply.Name, out index))
            {
                LogManager.ERROR(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonPeriodSettingGetPeriodNumberError);
                return;
            }

            // 期間数分の一時データの再計算
            int[] calcTmpNums = new int[this.labelPeriodAssignArray.Count()];
            // Counts start at zero and are filled only when the child dialog returns OK.
            for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
            {
                calcTmpNums[i] = 0;
            }

            // Each branch passes the row index and the matching slot table to its child dialog and
            // recounts that table only after getResult is true.
            if (this.radioButtonYear.Checked)
            {
                // 年単位集計
                formYear = new FormGroupingYear(index, this.termYearTmp);
                formYear.ShowDialog();
                resultPeriodAssign = formYear.getResult();
                if (resultPeriodAssign)
                {
                    formYear.getYearAssign(index, this.termYearTmp);
                    for (int innerIndex = 0; innerIndex < this.termYearTmp.Count(); innerIndex++)
                    {
                        if (this.termYearTmp[innerIndex] != -1
                            && this.termYearTmp[innerIndex] != -2
                            && this.termYearTmp[innerIndex]
                                < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termYearTmp[innerIndex]];
                        }
                    }
                }
            }
            else if (this.radioButtonMonth.Checked)
            {
                // 月単位集計
                formMonth = new FormGroupingMonth(index, this.termMonthTmp);
                formMonth.ShowDialog();
                resultPeriodAssign = formMonth.getResult();
                if (resultPeriodAssign)
                {
                    formMonth.getMonthAssign(index, this.termMonthTmp);
                    for (int innerIndex = 0; innerIndex < this.termMonthTmp.Count(); innerIndex++)
                    {
                        if (this.termMonthTmp[innerIndex] != -1
                            && this.termMonthTmp[innerIndex] != -2
                            && this.termMonthTmp[innerIndex]
                                < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termMonthTmp[innerIndex]];
                        }
                    }
                }
            }
            else if (this.radioButtonDate.Checked)
            {
                // 日付単位集計
                formDay = new FormGroupingDay(index, this.termDayTmp);
                formDay.ShowDialog();
                resultPeriodAssign = formDay.getResult();
                if (resultPeriodAssign)
                {
                    formDay.getDayAssign(index, this.termDayTmp);
                    for (int innerIndex = 0; innerIndex < this.termDayTmp.Count(); innerIndex++)
                    {
                        if (this.termDayTmp[innerIndex] != -1
                            && this.termDayTmp[innerIndex] != -2
                            && this.termDayTmp[innerIndex]
                                < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termDayTmp[innerIndex]];
                        }
                    }
                }
            }
            else if (this.radioButtonWeekday.Checked)
            {
                // 曜日単位集計
                formWeekday = new FormGroupingWeekday(index, this.termWeekdayTmp);
                formWeekday.ShowDialog();
                resultPeriodAssign = formWeekday.getResult();
                if (resultPeriodAssign)
                {
                    formWeekday.getWeekdayAssign(index, this.termWeekdayTmp);
                    for (int innerIndex = 0; innerIndex < this.termWeekdayTmp.Count(); innerIndex++)
                    {
                        if (this.termWeekdayTmp[innerIndex] != -1
                            && this.termWeekdayTmp[innerIndex] != -2
                            && this.termWeekdayTmp[innerIndex]
                                < calcTmpNums.Count())
                        {
                            ++calcTmpNums[this.termWeekdayTmp[innerIndex]];
                        }
                    }
                }
            }
            else
            {
                // エラー処理
                return;
            }

            // Labels are rewritten only after OK, so a cancelled child dialog leaves them as they
            // were.
            if(resultPeriodAssign)
            {
                // ラベル書き込み
                for (int i = 0; i < this.labelPeriodAssignArray.Count(); i++)
                {
                    if (calcTmpNums[i] == 0)
                    {
                        this.labelPeriodAssignArray[i].Text =
                            TendencyAnalysis.Properties.Resource_FormGrouping
                                           .FormGroupingTextBoxLabelNone;
                    }
                    else
                    {
                        this.labelPeriodAssignArray[i].Text =
                            calcTmpNums[i].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Builds count rows for one category and stores the four new arrays in that category's
        /// fields before filling them, so the fields and the panel end up holding the same
        /// controls.
        /// </summary>
        private void ShowBlockSetup(Constants.GroupingType type, int count)
        {
            Label[] labelArray = new Label[count];
            TextBox[] textBoxArray = new TextBox[count];
            Button[] buttonArray = new Button[count];
            Label[] labelAssignArray = new Label[count];
            // Block, Location and Term are the only handled types; any other returns before any
            // panel is cleared.
            switch (type)
            {
                case Constants.GroupingType.Block:
                    // Old rows are removed from the panel and the previous arrays replaced, so
                    // earlier names and labels are not carried over.
                    this.panelBlock.Controls.Clear();
                    this.labelBlockArray = labelArray;
                    this.labelBlockAssignArray = labelAssignArray;
                    this.textBoxBlockNameArray = textBoxArray;
                    this.buttonBlockArray = buttonArray;
                    break;
                case Constants.GroupingType.Location:
                    this.panelLocation.Controls.Clear();
                    this.labelStructureArray = labelArray;
                    this.labelStructureAssignArray = labelAssignArray;
                    this.textBoxStructureNameArray = textBoxArray;
                    this.buttonStructureArray = buttonArray;
                    break;
                case Constants.GroupingType.Term:
                    this.panelBreakdown.Controls.Clear();
                    this.labelPeriodArray = labelArray;
                    this.labelPeriodAssignArray = labelAssignArray;
                    this.textBoxPeriodNameArray = textBoxArray;
                    this.buttonPeriodArray = buttonArray;
                    break;
                default:
                    return;
            }
            // Each row sits 25 pixels below the previous one: number label at x 6, name box at x
            // 32, count label at x 238 and button at x 264; row 2 is at y 60, with its name box 2
            // pixels lower.
            for (int index = 0; index < count; index++)
            {
                labelArray[index] = new System.Windows.Forms.Label();
                labelArray[index].Location = new System.Drawing.Point(6, 10 + 25 * index);
                labelArray[index].Name = "labelNo" + index;
                labelArray[index].Size = new System.Drawing.Size(20, 23);
                labelArray[index].TabIndex = 0;
                // Shows the 1-based row number, so row 0 reads 1.
                labelArray[index].Text = (index + 1).ToString();
                labelArray[index].TextAlign = System.Drawing.ContentAlignment.MiddleRight;

                textBoxArray[index] = new System.Windows.Forms.TextBox();
                textBoxArray[index].Location = new System.Drawing.Point(32, 12 + 25 * index);
                // Group names are limited to 30 characters.
                textBoxArray[index].MaxLength = 30;
                textBoxArray[index].Name = "textBox" + index;
                textBoxArray[index].Size = new System.Drawing.Size(200, 23);
                textBoxArray[index].TabIndex = 1;

                labelAssignArray[index] = new System.Windows.Forms.Label();
                labelAssignArray[index].Location = new System.Drawing.Point(238, 10 + 25 * index);
                labelAssignArray[index].Name = "labelNum" + index;
                labelAssignArray[index].Size = new System.Drawing.Size(20, 23);
                labelAssignArray[index].TabIndex = 2;
                // New rows start with the none text, which the OK check treats as unassigned.
                labelAssignArray[index].Text = TendencyAnalysis.Properties.Resource_FormGrouping
                                                              .FormGroupingTextBoxLabelNone;
                labelAssignArray[index].TextAlign = System.Drawing.ContentAlignment.MiddleRight;

                buttonArray[index] = new System.Windows.Forms.Button();
                buttonArray[index].Location = new System.Drawing.Point(264, 10 + 25 * index);
                // The numeric name is how the click handlers find the row.
                buttonArray[index].Name = index.ToString();
                buttonArray[index].TabIndex = 3;
                buttonArray[index].UseVisualStyleBackColor = true;

                // Button width, caption and click handler differ per category.
                switch (type)
                {
                    case Constants.GroupingType.Block:
                        this.panelBlock.Controls.Add(labelArray[index]);
                        this.panelBlock.Controls.Add(labelAssignArray[index]);
                        this.panelBlock.Controls.Add(textBoxArray[index]);
                        buttonArray[index].Size = new System.Drawing.Size(80, 23);
                        buttonArray[index].Text = TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingBlockSelect;
                        buttonArray[index].Click += new System.EventHandler(this.AssignButtonOnClicked);
                        this.panelBlock.Controls.Add(buttonArray[index]);
                        break;
                    case Constants.GroupingType.Location:
                        this.panelLocation.Controls.Add(labelArray[index]);
                        this.panelLocation.Controls.Add(labelAssignArray[index]);
                        this.panelLocation.Controls.Add(textBoxArray[index]);
                        buttonArray[index].Size = new System.Drawing.Size(120, 23);
                        buttonArray[index].Text = TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingSCSelect;
                        buttonArray[index].Click += new System.EventHandler(this.StructureButtonOnClicked);
                        this.panelLocation.Controls.Add(buttonArray[index]);
                        break;
                    case Constants.GroupingType.Term:
                        this.panelBreakdown.Controls.Add(labelArray[index]);
                        this.panelBreakdown.Controls.Add(labelAssignArray[index]);
                        this.panelBreakdown.Controls.Add(textBoxArray[index]);
                        buttonArray[index].Size = new System.Drawing.Size(75, 23);
                        buttonArray[index].Text = TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingPeriodSelect;
                        buttonArray[index].Click += new System.EventHandler(this.PeriodAssignButtonOnClicked);
                        this.panelBreakdown.Controls.Add(buttonArray[index]);
                        break;
                }
            }
        }

        /// <summary>
        /// Wired to the location clear button: puts each extracted structure in its own group,
        /// numbered by its position in structureList, and names the group after the structure.
        /// </summary>
        private void ButtonBlockClearClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonBlockSettingClear);
            // 選択中の設置環境ごとに個別のグループを割り当てる
            this.structureTmpList.Clear();
            // Resets every structure to -2 before marking the extracted ones.
            for (int index = 0; index < this.param.scInfoList.Count; index++)
            {
                this.structureTmpList.Add(-2);
            }

            for (int index = 0; index < this.param.extractCondition.structureList.Count; index++)
            {
                if(this.param.extractCondition.structureList[index] < this.structureTmpList.Count)
                {
                    // E.g. structureList [1, 3] sets entry 1 to 0 and entry 3 to 1, so row 0 holds
                    // structure 1 and row 1 holds structure 3.
                    this.structureTmpList[this.param.extractCondition.structureList[index]] = index;
                    if (index < this.textBoxStructureNameArray.Count()
                     && this.param.extractCondition.structureList[index] < this.param.scInfoList.Count)
                    {
                        // The row name comes from scInfoList's scName for that structure, and the
                        // label shows the on text rather than a count, which the OK check still
                        // treats as assigned.
                        this.textBoxStructureNameArray[index].Text =
                            this.param.scInfoList[this.param.extractCondition.structureList[index]].scName;
                        this.labelStructureAssignArray[index].Text =
                            TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelOn;
                     }
                }
            }
        }

        /// <summary>
        /// Wired to the location initialise button: returns every extracted structure to unassigned
        /// and blanks its row.
        /// </summary>
        private void ButtonBlockInitialClicked(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogPushButtonBlockSettingInitialize);
            // 設置環境番号設定を初期化
            this.structureTmpList.Clear();
            for (int index = 0; index < this.param.scInfoList.Count; index++)
            {
                this.structureTmpList.Add(-2);
            }

            for (int index = 0; index < this.param.extractCondition.structureList.Count; index++)
            {
                // Both bounds are checked because the rows were built from structureList and the
                // table from scInfoList.
                if(index < this.textBoxStructureNameArray.Count()
                && this.param.extractCondition.structureList[index] < structureTmpList.Count)
                {
                    this.textBoxStructureNameArray[index].Text = "";
                    this.structureTmpList[this.param.extractCondition.structureList[index]] = -1;
                    this.labelStructureAssignArray[index].Text = 
                        TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingTextBoxLabelNone;
                }
            }
        }

        /// <summary>
        /// Only logs; the inverter box state is set by RadioButtonInverterOnChanged.
        /// </summary>
        private void RadioButtonModelNameOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonModelName.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonModel);
            }
        }

        /// <summary>
        /// Only logs; hiding the block rows when another unit option is picked is done by
        /// RadioButtonBlockOnChanged firing on uncheck.
        /// </summary>
        private void RadioButtonUnitGroupOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonUnitGroup.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonUnitGroup);
            }
        }

        private void RadioButtonRefrigerantSystemOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonRefrigerantSystem.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonRefrigerantSystem);
            }
        }

        private void RadioButtonGroupOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonGroup.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonGroup);
            }
        }

        /// <summary>
        /// Logs on selection, and on both check and uncheck enables the sub-version box only while
        /// Sw is selected.
        /// </summary>
        private void RadioButtonSwOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonSw.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonSw);
            }
            this.checkBoxSwSubVersion.Enabled = this.radioButtonSw.Checked;
        }

        /// <summary>
        /// Only logs; capacity grouping needs no extra controls.
        /// </summary>
        private void radioButtonCapacityCodeOnChanged(object sender, EventArgs e)
        {
            if (this.radioButtonCapacityCode.Checked)
            {
                LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedRadioButtonCapacityCode);
            }
        }

        /// <summary>
        /// Logs the check state; the value itself is read only in FormGroupingUpdateParam.
        /// </summary>
        private void checkBoxSwSubVersionOnChange(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.Resource_FormGrouping.FormGroupingLogCheckedCheckBoxSwSubVersion + 
                checkBoxSwSubVersion.CheckState.ToString());
        }
    }
}
