namespace TendencyAnalysis
{
    partial class FormExtraction
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を返します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExtraction));
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxUnitAdditionalParamRadio = new System.Windows.Forms.GroupBox();
            this.checkedListBoxUnitAdditionalParam = new System.Windows.Forms.CheckedListBox();
            this.radioButtonCapacity = new System.Windows.Forms.RadioButton();
            this.radioButtonSWVersion = new System.Windows.Forms.RadioButton();
            this.radioButtonTypeName = new System.Windows.Forms.RadioButton();
            this.radioButtonNone = new System.Windows.Forms.RadioButton();
            this.groupBoxTermSetting = new System.Windows.Forms.GroupBox();
            this.panelTermSetting = new System.Windows.Forms.Panel();
            this.buttonDayTime = new System.Windows.Forms.Button();
            this.labelDayTime = new System.Windows.Forms.Label();
            this.labelDayOfWeek = new System.Windows.Forms.Label();
            this.labelDayExcluded = new System.Windows.Forms.Label();
            this.labelMonthExcluded = new System.Windows.Forms.Label();
            this.dateTimePickerEndDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerStartDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTermSetting = new System.Windows.Forms.CheckBox();
            this.groupBoxDirectory = new System.Windows.Forms.GroupBox();
            this.buttonSCDeselectAll = new System.Windows.Forms.Button();
            this.buttonSCSelectAll = new System.Windows.Forms.Button();
            this.checkedListBoxSC = new System.Windows.Forms.CheckedListBox();
            this.groupBoxUnitAdditionalParamRadio.SuspendLayout();
            this.groupBoxTermSetting.SuspendLayout();
            this.panelTermSetting.SuspendLayout();
            this.groupBoxDirectory.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxUnitAdditionalParamRadio
            // 
            this.groupBoxUnitAdditionalParamRadio.Controls.Add(this.checkedListBoxUnitAdditionalParam);
            this.groupBoxUnitAdditionalParamRadio.Controls.Add(this.radioButtonCapacity);
            this.groupBoxUnitAdditionalParamRadio.Controls.Add(this.radioButtonSWVersion);
            this.groupBoxUnitAdditionalParamRadio.Controls.Add(this.radioButtonTypeName);
            this.groupBoxUnitAdditionalParamRadio.Controls.Add(this.radioButtonNone);
            resources.ApplyResources(this.groupBoxUnitAdditionalParamRadio, "groupBoxUnitAdditionalParamRadio");
            this.groupBoxUnitAdditionalParamRadio.Name = "groupBoxUnitAdditionalParamRadio";
            this.groupBoxUnitAdditionalParamRadio.TabStop = false;
            // 
            // checkedListBoxUnitAdditionalParam
            // 
            this.checkedListBoxUnitAdditionalParam.CheckOnClick = true;
            this.checkedListBoxUnitAdditionalParam.FormattingEnabled = true;
            this.checkedListBoxUnitAdditionalParam.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxUnitAdditionalParam.Items"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items1"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items2"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items3"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items4"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items5"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items6"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items7"),
            resources.GetString("checkedListBoxUnitAdditionalParam.Items8")});
            resources.ApplyResources(this.checkedListBoxUnitAdditionalParam, "checkedListBoxUnitAdditionalParam");
            this.checkedListBoxUnitAdditionalParam.Name = "checkedListBoxUnitAdditionalParam";
            this.checkedListBoxUnitAdditionalParam.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxUnitAdditionalParam_SelectedIndexChanged);
            // 
            // radioButtonCapacity
            // 
            resources.ApplyResources(this.radioButtonCapacity, "radioButtonCapacity");
            this.radioButtonCapacity.Name = "radioButtonCapacity";
            this.radioButtonCapacity.TabStop = true;
            this.radioButtonCapacity.UseVisualStyleBackColor = true;
            this.radioButtonCapacity.CheckedChanged += new System.EventHandler(this.radioButtonCapacity_CheckedChanged);
            // 
            // radioButtonSWVersion
            // 
            resources.ApplyResources(this.radioButtonSWVersion, "radioButtonSWVersion");
            this.radioButtonSWVersion.Name = "radioButtonSWVersion";
            this.radioButtonSWVersion.TabStop = true;
            this.radioButtonSWVersion.UseVisualStyleBackColor = true;
            this.radioButtonSWVersion.CheckedChanged += new System.EventHandler(this.radioButtonSWVersion_CheckedChanged);
            // 
            // radioButtonTypeName
            // 
            resources.ApplyResources(this.radioButtonTypeName, "radioButtonTypeName");
            this.radioButtonTypeName.Name = "radioButtonTypeName";
            this.radioButtonTypeName.TabStop = true;
            this.radioButtonTypeName.UseVisualStyleBackColor = true;
            this.radioButtonTypeName.CheckedChanged += new System.EventHandler(this.radioButtonTypeName_CheckedChanged);
            // 
            // radioButtonNone
            // 
            resources.ApplyResources(this.radioButtonNone, "radioButtonNone");
            this.radioButtonNone.Name = "radioButtonNone";
            this.radioButtonNone.TabStop = true;
            this.radioButtonNone.UseVisualStyleBackColor = true;
            this.radioButtonNone.CheckedChanged += new System.EventHandler(this.radioButtonNone_CheckedChanged);
            // 
            // groupBoxTermSetting
            // 
            this.groupBoxTermSetting.Controls.Add(this.panelTermSetting);
            this.groupBoxTermSetting.Controls.Add(this.checkBoxTermSetting);
            resources.ApplyResources(this.groupBoxTermSetting, "groupBoxTermSetting");
            this.groupBoxTermSetting.Name = "groupBoxTermSetting";
            this.groupBoxTermSetting.TabStop = false;
            // 
            // panelTermSetting
            // 
            this.panelTermSetting.Controls.Add(this.buttonDayTime);
            this.panelTermSetting.Controls.Add(this.labelDayTime);
            this.panelTermSetting.Controls.Add(this.labelDayOfWeek);
            this.panelTermSetting.Controls.Add(this.labelDayExcluded);
            this.panelTermSetting.Controls.Add(this.labelMonthExcluded);
            this.panelTermSetting.Controls.Add(this.dateTimePickerEndDate);
            this.panelTermSetting.Controls.Add(this.dateTimePickerStartDate);
            resources.ApplyResources(this.panelTermSetting, "panelTermSetting");
            this.panelTermSetting.Name = "panelTermSetting";
            // 
            // buttonDayTime
            // 
            resources.ApplyResources(this.buttonDayTime, "buttonDayTime");
            this.buttonDayTime.Name = "buttonDayTime";
            this.buttonDayTime.UseVisualStyleBackColor = true;
            this.buttonDayTime.Click += new System.EventHandler(this.buttonDayTime_Click);
            // 
            // labelDayTime
            // 
            resources.ApplyResources(this.labelDayTime, "labelDayTime");
            this.labelDayTime.Name = "labelDayTime";
            // 
            // labelDayOfWeek
            // 
            resources.ApplyResources(this.labelDayOfWeek, "labelDayOfWeek");
            this.labelDayOfWeek.Name = "labelDayOfWeek";
            // 
            // labelDayExcluded
            // 
            resources.ApplyResources(this.labelDayExcluded, "labelDayExcluded");
            this.labelDayExcluded.Name = "labelDayExcluded";
            // 
            // labelMonthExcluded
            // 
            resources.ApplyResources(this.labelMonthExcluded, "labelMonthExcluded");
            this.labelMonthExcluded.Name = "labelMonthExcluded";
            // 
            // dateTimePickerEndDate
            // 
            resources.ApplyResources(this.dateTimePickerEndDate, "dateTimePickerEndDate");
            this.dateTimePickerEndDate.Name = "dateTimePickerEndDate";
            this.dateTimePickerEndDate.ValueChanged += new System.EventHandler(this.dateTimePickerEndDay_ValueChanged);
            // 
            // dateTimePickerStartDate
            // 
            resources.ApplyResources(this.dateTimePickerStartDate, "dateTimePickerStartDate");
            this.dateTimePickerStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStartDate.Name = "dateTimePickerStartDate";
            this.dateTimePickerStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerStartDay_ValueChanged);
            // 
            // checkBoxTermSetting
            // 
            resources.ApplyResources(this.checkBoxTermSetting, "checkBoxTermSetting");
            this.checkBoxTermSetting.Name = "checkBoxTermSetting";
            this.checkBoxTermSetting.UseVisualStyleBackColor = true;
            this.checkBoxTermSetting.CheckedChanged += new System.EventHandler(this.checkBoxTermSetting_CheckedChanged);
            // 
            // groupBoxDirectory
            // 
            this.groupBoxDirectory.Controls.Add(this.buttonSCDeselectAll);
            this.groupBoxDirectory.Controls.Add(this.buttonSCSelectAll);
            this.groupBoxDirectory.Controls.Add(this.checkedListBoxSC);
            resources.ApplyResources(this.groupBoxDirectory, "groupBoxDirectory");
            this.groupBoxDirectory.Name = "groupBoxDirectory";
            this.groupBoxDirectory.TabStop = false;
            // 
            // buttonSCDeselectAll
            // 
            resources.ApplyResources(this.buttonSCDeselectAll, "buttonSCDeselectAll");
            this.buttonSCDeselectAll.Name = "buttonSCDeselectAll";
            this.buttonSCDeselectAll.UseVisualStyleBackColor = true;
            this.buttonSCDeselectAll.Click += new System.EventHandler(this.buttonSCDeselectAll_Click);
            // 
            // buttonSCSelectAll
            // 
            resources.ApplyResources(this.buttonSCSelectAll, "buttonSCSelectAll");
            this.buttonSCSelectAll.Name = "buttonSCSelectAll";
            this.buttonSCSelectAll.UseVisualStyleBackColor = true;
            this.buttonSCSelectAll.Click += new System.EventHandler(this.buttonSCSelectAll_Click);
            // 
            // checkedListBoxSC
            // 
            this.checkedListBoxSC.CheckOnClick = true;
            this.checkedListBoxSC.FormattingEnabled = true;
            this.checkedListBoxSC.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxSC.Items"),
            resources.GetString("checkedListBoxSC.Items1"),
            resources.GetString("checkedListBoxSC.Items2"),
            resources.GetString("checkedListBoxSC.Items3")});
            resources.ApplyResources(this.checkedListBoxSC, "checkedListBoxSC");
            this.checkedListBoxSC.Name = "checkedListBoxSC";
            this.checkedListBoxSC.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxSC_SelectedIndexChanged);
            // 
            // FormExtraction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxUnitAdditionalParamRadio);
            this.Controls.Add(this.groupBoxTermSetting);
            this.Controls.Add(this.groupBoxDirectory);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.Name = "FormExtraction";
            this.groupBoxUnitAdditionalParamRadio.ResumeLayout(false);
            this.groupBoxUnitAdditionalParamRadio.PerformLayout();
            this.groupBoxTermSetting.ResumeLayout(false);
            this.groupBoxTermSetting.PerformLayout();
            this.panelTermSetting.ResumeLayout(false);
            this.panelTermSetting.PerformLayout();
            this.groupBoxDirectory.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxUnitAdditionalParamRadio;
        private System.Windows.Forms.CheckedListBox checkedListBoxUnitAdditionalParam;
        private System.Windows.Forms.RadioButton radioButtonCapacity;
        private System.Windows.Forms.RadioButton radioButtonSWVersion;
        private System.Windows.Forms.RadioButton radioButtonTypeName;
        private System.Windows.Forms.RadioButton radioButtonNone;
        private System.Windows.Forms.GroupBox groupBoxTermSetting;
        private System.Windows.Forms.Panel panelTermSetting;
        private System.Windows.Forms.Button buttonDayTime;
        private System.Windows.Forms.Label labelDayTime;
        private System.Windows.Forms.Label labelDayOfWeek;
        private System.Windows.Forms.Label labelDayExcluded;
        private System.Windows.Forms.Label labelMonthExcluded;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartDate;
        private System.Windows.Forms.CheckBox checkBoxTermSetting;
        private System.Windows.Forms.GroupBox groupBoxDirectory;
        private System.Windows.Forms.CheckedListBox checkedListBoxSC;
        private System.Windows.Forms.Button buttonSCDeselectAll;
        private System.Windows.Forms.Button buttonSCSelectAll;
    }
}
