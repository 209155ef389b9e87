namespace TendencyAnalysis
{
    partial class FormFormulaDetail
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFormulaDetail));
            this.LisBox_FORMULA = new System.Windows.Forms.ListBox();
            this.COMB_ITEM_NUM = new System.Windows.Forms.ComboBox();
            this.LABEL_ITEM_NUM = new System.Windows.Forms.Label();
            this.TEXT_VALUE1_LABEL = new System.Windows.Forms.Label();
            this.TEXT_VALUE2_LABEL = new System.Windows.Forms.Label();
            this.TEXT_VALUE1_LABEL_NOTATION = new System.Windows.Forms.Label();
            this.TEXT_FORMULA_TYPE = new System.Windows.Forms.TextBox();
            this.TEXT_VALUE1_FORMULA = new System.Windows.Forms.TextBox();
            this.TEXT_VALUE2_FORMULA = new System.Windows.Forms.TextBox();
            this.AddItem = new System.Windows.Forms.Button();
            this.InitializeButton = new System.Windows.Forms.Button();
            this.GROUP_FUNCTION = new System.Windows.Forms.GroupBox();
            this.BTN_FORMULA_INT = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MOV = new System.Windows.Forms.Button();
            this.BTN_FORMULA_AVE = new System.Windows.Forms.Button();
            this.BTN_FORMULA_BEF = new System.Windows.Forms.Button();
            this.BTN_FORMULA_SELECT = new System.Windows.Forms.Button();
            this.BTN_FORMULA_FIFO = new System.Windows.Forms.Button();
            this.BTN_FORMULA_SKIP = new System.Windows.Forms.Button();
            this.BTN_FORMULA_DIF = new System.Windows.Forms.Button();
            this.BTN_FORMULA_RMD = new System.Windows.Forms.Button();
            this.BTN_FORMULA_EVENTFLAG = new System.Windows.Forms.Button();
            this.BTN_FORMULA_VALU = new System.Windows.Forms.Button();
            this.BTN_FORMULA_REM = new System.Windows.Forms.Button();
            this.BTN_FORMULA_PRE = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MAD = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MIN = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MAX = new System.Windows.Forms.Button();
            this.BTN_FORMULA_FIT = new System.Windows.Forms.Button();
            this.BTN_FORMULA_EPOW = new System.Windows.Forms.Button();
            this.BTN_FORMULA_DIV = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MUL = new System.Windows.Forms.Button();
            this.BTN_FORMULA_MINUS = new System.Windows.Forms.Button();
            this.BTN_FORMULA_PLUS = new System.Windows.Forms.Button();
            this.GROUP_DATA = new System.Windows.Forms.GroupBox();
            this.ListBox_multiplevalue = new System.Windows.Forms.ListBox();
            this.DataList_MaintenanceDetail = new System.Windows.Forms.ListBox();
            this.DataList_UserDetail = new System.Windows.Forms.ListBox();
            this.LABEL_MAINTENANCE_DATA = new System.Windows.Forms.Label();
            this.LABEL_MULTIPLE_VALUE = new System.Windows.Forms.Label();
            this.LABEL_USER_DATA = new System.Windows.Forms.Label();
            this.LABEL_FORMULA_LABEL = new System.Windows.Forms.Label();
            this.TEXT_FORMULA_LABEL = new System.Windows.Forms.TextBox();
            this.BTN_USERPRESET_REGISTER = new System.Windows.Forms.Button();
            this.GROUP_USERPRESET = new System.Windows.Forms.GroupBox();
            this.BTN_USERPRESET_DELETE = new System.Windows.Forms.Button();
            this.COMB_USERPRESET = new System.Windows.Forms.ComboBox();
            this.LABEL_USERPRESET1 = new System.Windows.Forms.Label();
            this.LABEL_USERPRESET2 = new System.Windows.Forms.Label();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.TEXT_VALUE1_LABEL_EXPLANATION = new System.Windows.Forms.Label();
            this.TEXT_VALUE2_LABEL_EXPLANATION = new System.Windows.Forms.Label();
            this.TEXT_VALUE3_LABEL_EXPLANATION = new System.Windows.Forms.Label();
            this.GROUP_MAIN = new System.Windows.Forms.GroupBox();
            this.LABEL_FORMULA_LIST = new System.Windows.Forms.Label();
            this.GROUP_FUNCTION.SuspendLayout();
            this.GROUP_DATA.SuspendLayout();
            this.GROUP_USERPRESET.SuspendLayout();
            this.GROUP_MAIN.SuspendLayout();
            this.SuspendLayout();
            // 
            // LisBox_FORMULA
            // 
            resources.ApplyResources(this.LisBox_FORMULA, "LisBox_FORMULA");
            this.LisBox_FORMULA.FormattingEnabled = true;
            this.LisBox_FORMULA.Name = "LisBox_FORMULA";
            this.LisBox_FORMULA.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_LisBox_FORMULA);
            // 
            // COMB_ITEM_NUM
            // 
            this.COMB_ITEM_NUM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMB_ITEM_NUM.FormattingEnabled = true;
            resources.ApplyResources(this.COMB_ITEM_NUM, "COMB_ITEM_NUM");
            this.COMB_ITEM_NUM.Name = "COMB_ITEM_NUM";
            this.COMB_ITEM_NUM.SelectedIndexChanged += new System.EventHandler(this.COMB_ITEM_NUM_SelectedIndexChanged);
            // 
            // LABEL_ITEM_NUM
            // 
            resources.ApplyResources(this.LABEL_ITEM_NUM, "LABEL_ITEM_NUM");
            this.LABEL_ITEM_NUM.Name = "LABEL_ITEM_NUM";
            // 
            // TEXT_VALUE1_LABEL
            // 
            resources.ApplyResources(this.TEXT_VALUE1_LABEL, "TEXT_VALUE1_LABEL");
            this.TEXT_VALUE1_LABEL.Name = "TEXT_VALUE1_LABEL";
            // 
            // TEXT_VALUE2_LABEL
            // 
            resources.ApplyResources(this.TEXT_VALUE2_LABEL, "TEXT_VALUE2_LABEL");
            this.TEXT_VALUE2_LABEL.Name = "TEXT_VALUE2_LABEL";
            // 
            // TEXT_VALUE1_LABEL_NOTATION
            // 
            resources.ApplyResources(this.TEXT_VALUE1_LABEL_NOTATION, "TEXT_VALUE1_LABEL_NOTATION");
            this.TEXT_VALUE1_LABEL_NOTATION.Name = "TEXT_VALUE1_LABEL_NOTATION";
            // 
            // TEXT_FORMULA_TYPE
            // 
            this.TEXT_FORMULA_TYPE.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.TEXT_FORMULA_TYPE, "TEXT_FORMULA_TYPE");
            this.TEXT_FORMULA_TYPE.Name = "TEXT_FORMULA_TYPE";
            this.TEXT_FORMULA_TYPE.ReadOnly = true;
            this.TEXT_FORMULA_TYPE.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TEXT_FORMULA_TYPE_MouseClick);
            // 
            // TEXT_VALUE1_FORMULA
            // 
            resources.ApplyResources(this.TEXT_VALUE1_FORMULA, "TEXT_VALUE1_FORMULA");
            this.TEXT_VALUE1_FORMULA.Name = "TEXT_VALUE1_FORMULA";
            this.TEXT_VALUE1_FORMULA.Enter += new System.EventHandler(this.OnEntered_value1);
            this.TEXT_VALUE1_FORMULA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Value1);
            this.TEXT_VALUE1_FORMULA.Validating += new System.ComponentModel.CancelEventHandler(this.Validated_Value);
            // 
            // TEXT_VALUE2_FORMULA
            // 
            resources.ApplyResources(this.TEXT_VALUE2_FORMULA, "TEXT_VALUE2_FORMULA");
            this.TEXT_VALUE2_FORMULA.Name = "TEXT_VALUE2_FORMULA";
            this.TEXT_VALUE2_FORMULA.Enter += new System.EventHandler(this.OnEntered_value2);
            this.TEXT_VALUE2_FORMULA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Value2);
            this.TEXT_VALUE2_FORMULA.Validating += new System.ComponentModel.CancelEventHandler(this.Validated_Value);
            // 
            // AddItem
            // 
            resources.ApplyResources(this.AddItem, "AddItem");
            this.AddItem.Name = "AddItem";
            this.AddItem.UseVisualStyleBackColor = true;
            this.AddItem.Click += new System.EventHandler(this.AddItem_Click);
            // 
            // InitializeButton
            // 
            resources.ApplyResources(this.InitializeButton, "InitializeButton");
            this.InitializeButton.Name = "InitializeButton";
            this.InitializeButton.UseVisualStyleBackColor = true;
            this.InitializeButton.Click += new System.EventHandler(this.InitializeButton_Click);
            // 
            // GROUP_FUNCTION
            // 
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_INT);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MOV);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_AVE);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_BEF);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_SELECT);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_FIFO);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_SKIP);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_DIF);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_RMD);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_EVENTFLAG);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_VALU);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_REM);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_PRE);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MAD);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MIN);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MAX);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_FIT);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_EPOW);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_DIV);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MUL);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_MINUS);
            this.GROUP_FUNCTION.Controls.Add(this.BTN_FORMULA_PLUS);
            resources.ApplyResources(this.GROUP_FUNCTION, "GROUP_FUNCTION");
            this.GROUP_FUNCTION.Name = "GROUP_FUNCTION";
            this.GROUP_FUNCTION.TabStop = false;
            // 
            // BTN_FORMULA_INT
            // 
            resources.ApplyResources(this.BTN_FORMULA_INT, "BTN_FORMULA_INT");
            this.BTN_FORMULA_INT.Name = "BTN_FORMULA_INT";
            this.BTN_FORMULA_INT.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_INT.Click += new System.EventHandler(this.OnClick_FORMULA_INT);
            // 
            // BTN_FORMULA_MOV
            // 
            resources.ApplyResources(this.BTN_FORMULA_MOV, "BTN_FORMULA_MOV");
            this.BTN_FORMULA_MOV.Name = "BTN_FORMULA_MOV";
            this.BTN_FORMULA_MOV.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MOV.Click += new System.EventHandler(this.OnClick_FORMULA_MOV);
            // 
            // BTN_FORMULA_AVE
            // 
            resources.ApplyResources(this.BTN_FORMULA_AVE, "BTN_FORMULA_AVE");
            this.BTN_FORMULA_AVE.Name = "BTN_FORMULA_AVE";
            this.BTN_FORMULA_AVE.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_AVE.Click += new System.EventHandler(this.OnClick_FORMULA_AVE);
            // 
            // BTN_FORMULA_BEF
            // 
            resources.ApplyResources(this.BTN_FORMULA_BEF, "BTN_FORMULA_BEF");
            this.BTN_FORMULA_BEF.Name = "BTN_FORMULA_BEF";
            this.BTN_FORMULA_BEF.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_BEF.Click += new System.EventHandler(this.OnClick_FORMULA_BEF);
            // 
            // BTN_FORMULA_SELECT
            // 
            resources.ApplyResources(this.BTN_FORMULA_SELECT, "BTN_FORMULA_SELECT");
            this.BTN_FORMULA_SELECT.Name = "BTN_FORMULA_SELECT";
            this.BTN_FORMULA_SELECT.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_SELECT.Click += new System.EventHandler(this.OnClick_FORMULA_SELECT);
            // 
            // BTN_FORMULA_FIFO
            // 
            resources.ApplyResources(this.BTN_FORMULA_FIFO, "BTN_FORMULA_FIFO");
            this.BTN_FORMULA_FIFO.Name = "BTN_FORMULA_FIFO";
            this.BTN_FORMULA_FIFO.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_FIFO.Click += new System.EventHandler(this.OnClick_FORMULA_FIFO);
            // 
            // BTN_FORMULA_SKIP
            // 
            resources.ApplyResources(this.BTN_FORMULA_SKIP, "BTN_FORMULA_SKIP");
            this.BTN_FORMULA_SKIP.Name = "BTN_FORMULA_SKIP";
            this.BTN_FORMULA_SKIP.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_SKIP.Click += new System.EventHandler(this.OnClick_FORMULA_SKIP);
            // 
            // BTN_FORMULA_DIF
            // 
            resources.ApplyResources(this.BTN_FORMULA_DIF, "BTN_FORMULA_DIF");
            this.BTN_FORMULA_DIF.Name = "BTN_FORMULA_DIF";
            this.BTN_FORMULA_DIF.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_DIF.Click += new System.EventHandler(this.OnClick_FORMULA_DIF);
            // 
            // BTN_FORMULA_RMD
            // 
            resources.ApplyResources(this.BTN_FORMULA_RMD, "BTN_FORMULA_RMD");
            this.BTN_FORMULA_RMD.Name = "BTN_FORMULA_RMD";
            this.BTN_FORMULA_RMD.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_RMD.Click += new System.EventHandler(this.OnClick_FORMULA_RMD);
            // 
            // BTN_FORMULA_EVENTFLAG
            // 
            resources.ApplyResources(this.BTN_FORMULA_EVENTFLAG, "BTN_FORMULA_EVENTFLAG");
            this.BTN_FORMULA_EVENTFLAG.Name = "BTN_FORMULA_EVENTFLAG";
            this.BTN_FORMULA_EVENTFLAG.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_EVENTFLAG.Click += new System.EventHandler(this.OnClick_FORMULA_EVENTFLAG);
            // 
            // BTN_FORMULA_VALU
            // 
            resources.ApplyResources(this.BTN_FORMULA_VALU, "BTN_FORMULA_VALU");
            this.BTN_FORMULA_VALU.Name = "BTN_FORMULA_VALU";
            this.BTN_FORMULA_VALU.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_VALU.Click += new System.EventHandler(this.OnClick_FORMULA_VALU);
            // 
            // BTN_FORMULA_REM
            // 
            resources.ApplyResources(this.BTN_FORMULA_REM, "BTN_FORMULA_REM");
            this.BTN_FORMULA_REM.Name = "BTN_FORMULA_REM";
            this.BTN_FORMULA_REM.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_REM.Click += new System.EventHandler(this.OnClick_FORMULA_REM);
            // 
            // BTN_FORMULA_PRE
            // 
            resources.ApplyResources(this.BTN_FORMULA_PRE, "BTN_FORMULA_PRE");
            this.BTN_FORMULA_PRE.Name = "BTN_FORMULA_PRE";
            this.BTN_FORMULA_PRE.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_PRE.Click += new System.EventHandler(this.OnClick_FORMULA_PRE);
            // 
            // BTN_FORMULA_MAD
            // 
            resources.ApplyResources(this.BTN_FORMULA_MAD, "BTN_FORMULA_MAD");
            this.BTN_FORMULA_MAD.Name = "BTN_FORMULA_MAD";
            this.BTN_FORMULA_MAD.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MAD.Click += new System.EventHandler(this.OnClick_FORMULA_MAD);
            // 
            // BTN_FORMULA_MIN
            // 
            resources.ApplyResources(this.BTN_FORMULA_MIN, "BTN_FORMULA_MIN");
            this.BTN_FORMULA_MIN.Name = "BTN_FORMULA_MIN";
            this.BTN_FORMULA_MIN.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MIN.Click += new System.EventHandler(this.OnClick_FORMULA_MIN);
            // 
            // BTN_FORMULA_MAX
            // 
            resources.ApplyResources(this.BTN_FORMULA_MAX, "BTN_FORMULA_MAX");
            this.BTN_FORMULA_MAX.Name = "BTN_FORMULA_MAX";
            this.BTN_FORMULA_MAX.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MAX.Click += new System.EventHandler(this.OnClick_FORMULA_MAX);
            // 
            // BTN_FORMULA_FIT
            // 
            resources.ApplyResources(this.BTN_FORMULA_FIT, "BTN_FORMULA_FIT");
            this.BTN_FORMULA_FIT.Name = "BTN_FORMULA_FIT";
            this.BTN_FORMULA_FIT.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_FIT.Click += new System.EventHandler(this.OnClick_FORMULA_FIT);
            // 
            // BTN_FORMULA_EPOW
            // 
            resources.ApplyResources(this.BTN_FORMULA_EPOW, "BTN_FORMULA_EPOW");
            this.BTN_FORMULA_EPOW.Name = "BTN_FORMULA_EPOW";
            this.BTN_FORMULA_EPOW.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_EPOW.Click += new System.EventHandler(this.OnClick_FORMULA_EPOW);
            // 
            // BTN_FORMULA_DIV
            // 
            resources.ApplyResources(this.BTN_FORMULA_DIV, "BTN_FORMULA_DIV");
            this.BTN_FORMULA_DIV.Name = "BTN_FORMULA_DIV";
            this.BTN_FORMULA_DIV.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_DIV.Click += new System.EventHandler(this.OnClick_FORMULA_DIV);
            // 
            // BTN_FORMULA_MUL
            // 
            resources.ApplyResources(this.BTN_FORMULA_MUL, "BTN_FORMULA_MUL");
            this.BTN_FORMULA_MUL.Name = "BTN_FORMULA_MUL";
            this.BTN_FORMULA_MUL.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MUL.Click += new System.EventHandler(this.OnClick_FORMULA_MUL);
            // 
            // BTN_FORMULA_MINUS
            // 
            resources.ApplyResources(this.BTN_FORMULA_MINUS, "BTN_FORMULA_MINUS");
            this.BTN_FORMULA_MINUS.Name = "BTN_FORMULA_MINUS";
            this.BTN_FORMULA_MINUS.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_MINUS.Click += new System.EventHandler(this.OnClick_FORMULA_MINUS);
            // 
            // BTN_FORMULA_PLUS
            // 
            resources.ApplyResources(this.BTN_FORMULA_PLUS, "BTN_FORMULA_PLUS");
            this.BTN_FORMULA_PLUS.Name = "BTN_FORMULA_PLUS";
            this.BTN_FORMULA_PLUS.UseVisualStyleBackColor = true;
            this.BTN_FORMULA_PLUS.Click += new System.EventHandler(this.OnClick_FORMULA_PLUS);
            // 
            // GROUP_DATA
            // 
            this.GROUP_DATA.Controls.Add(this.ListBox_multiplevalue);
            this.GROUP_DATA.Controls.Add(this.DataList_MaintenanceDetail);
            this.GROUP_DATA.Controls.Add(this.DataList_UserDetail);
            this.GROUP_DATA.Controls.Add(this.LABEL_MAINTENANCE_DATA);
            this.GROUP_DATA.Controls.Add(this.LABEL_MULTIPLE_VALUE);
            this.GROUP_DATA.Controls.Add(this.LABEL_USER_DATA);
            resources.ApplyResources(this.GROUP_DATA, "GROUP_DATA");
            this.GROUP_DATA.Name = "GROUP_DATA";
            this.GROUP_DATA.TabStop = false;
            // 
            // ListBox_multiplevalue
            // 
            this.ListBox_multiplevalue.BackColor = System.Drawing.SystemColors.Window;
            this.ListBox_multiplevalue.FormattingEnabled = true;
            resources.ApplyResources(this.ListBox_multiplevalue, "ListBox_multiplevalue");
            this.ListBox_multiplevalue.Name = "ListBox_multiplevalue";
            this.ListBox_multiplevalue.DoubleClick += new System.EventHandler(this.DoubleClick_ListBox_multiplevalue);
            // 
            // DataList_MaintenanceDetail
            // 
            this.DataList_MaintenanceDetail.FormattingEnabled = true;
            resources.ApplyResources(this.DataList_MaintenanceDetail, "DataList_MaintenanceDetail");
            this.DataList_MaintenanceDetail.Name = "DataList_MaintenanceDetail";
            this.DataList_MaintenanceDetail.DoubleClick += new System.EventHandler(this.OnClick_maintenance_detail);
            // 
            // DataList_UserDetail
            // 
            this.DataList_UserDetail.FormattingEnabled = true;
            resources.ApplyResources(this.DataList_UserDetail, "DataList_UserDetail");
            this.DataList_UserDetail.Name = "DataList_UserDetail";
            this.DataList_UserDetail.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_UserDetail);
            this.DataList_UserDetail.DoubleClick += new System.EventHandler(this.OnDoubleClick_user);
            // 
            // LABEL_MAINTENANCE_DATA
            // 
            resources.ApplyResources(this.LABEL_MAINTENANCE_DATA, "LABEL_MAINTENANCE_DATA");
            this.LABEL_MAINTENANCE_DATA.Name = "LABEL_MAINTENANCE_DATA";
            // 
            // LABEL_MULTIPLE_VALUE
            // 
            resources.ApplyResources(this.LABEL_MULTIPLE_VALUE, "LABEL_MULTIPLE_VALUE");
            this.LABEL_MULTIPLE_VALUE.Name = "LABEL_MULTIPLE_VALUE";
            // 
            // LABEL_USER_DATA
            // 
            resources.ApplyResources(this.LABEL_USER_DATA, "LABEL_USER_DATA");
            this.LABEL_USER_DATA.Name = "LABEL_USER_DATA";
            // 
            // LABEL_FORMULA_LABEL
            // 
            resources.ApplyResources(this.LABEL_FORMULA_LABEL, "LABEL_FORMULA_LABEL");
            this.LABEL_FORMULA_LABEL.Name = "LABEL_FORMULA_LABEL";
            // 
            // TEXT_FORMULA_LABEL
            // 
            resources.ApplyResources(this.TEXT_FORMULA_LABEL, "TEXT_FORMULA_LABEL");
            this.TEXT_FORMULA_LABEL.Name = "TEXT_FORMULA_LABEL";
            this.TEXT_FORMULA_LABEL.TextChanged += new System.EventHandler(this.TextChanged_TEXT_FORMULA_LABEL);
            // 
            // BTN_USERPRESET_REGISTER
            // 
            resources.ApplyResources(this.BTN_USERPRESET_REGISTER, "BTN_USERPRESET_REGISTER");
            this.BTN_USERPRESET_REGISTER.Name = "BTN_USERPRESET_REGISTER";
            this.BTN_USERPRESET_REGISTER.UseVisualStyleBackColor = true;
            this.BTN_USERPRESET_REGISTER.Click += new System.EventHandler(this.OnClick_Register_UserPreset);
            // 
            // GROUP_USERPRESET
            // 
            this.GROUP_USERPRESET.Controls.Add(this.BTN_USERPRESET_DELETE);
            this.GROUP_USERPRESET.Controls.Add(this.COMB_USERPRESET);
            this.GROUP_USERPRESET.Controls.Add(this.BTN_USERPRESET_REGISTER);
            this.GROUP_USERPRESET.Controls.Add(this.LABEL_USERPRESET1);
            this.GROUP_USERPRESET.Controls.Add(this.LABEL_USERPRESET2);
            resources.ApplyResources(this.GROUP_USERPRESET, "GROUP_USERPRESET");
            this.GROUP_USERPRESET.Name = "GROUP_USERPRESET";
            this.GROUP_USERPRESET.TabStop = false;
            // 
            // BTN_USERPRESET_DELETE
            // 
            resources.ApplyResources(this.BTN_USERPRESET_DELETE, "BTN_USERPRESET_DELETE");
            this.BTN_USERPRESET_DELETE.Name = "BTN_USERPRESET_DELETE";
            this.BTN_USERPRESET_DELETE.UseVisualStyleBackColor = true;
            this.BTN_USERPRESET_DELETE.Click += new System.EventHandler(this.OnClick_Delete_UserPreset);
            // 
            // COMB_USERPRESET
            // 
            this.COMB_USERPRESET.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMB_USERPRESET.FormattingEnabled = true;
            this.COMB_USERPRESET.Items.AddRange(new object[] {
            resources.GetString("COMB_USERPRESET.Items")});
            resources.ApplyResources(this.COMB_USERPRESET, "COMB_USERPRESET");
            this.COMB_USERPRESET.Name = "COMB_USERPRESET";
            this.COMB_USERPRESET.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_COMB_USERPRESET);
            // 
            // LABEL_USERPRESET1
            // 
            resources.ApplyResources(this.LABEL_USERPRESET1, "LABEL_USERPRESET1");
            this.LABEL_USERPRESET1.Name = "LABEL_USERPRESET1";
            // 
            // LABEL_USERPRESET2
            // 
            resources.ApplyResources(this.LABEL_USERPRESET2, "LABEL_USERPRESET2");
            this.LABEL_USERPRESET2.Name = "LABEL_USERPRESET2";
            // 
            // BTN_OK
            // 
            resources.ApplyResources(this.BTN_OK, "BTN_OK");
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.UseVisualStyleBackColor = true;
            this.BTN_OK.Click += new System.EventHandler(this.SetDialogResult_Ok);
            // 
            // BTN_CANCEL
            // 
            resources.ApplyResources(this.BTN_CANCEL, "BTN_CANCEL");
            this.BTN_CANCEL.Name = "BTN_CANCEL";
            this.BTN_CANCEL.UseVisualStyleBackColor = true;
            this.BTN_CANCEL.Click += new System.EventHandler(this.SetDialogResult_Cancel);
            // 
            // TEXT_VALUE1_LABEL_EXPLANATION
            // 
            resources.ApplyResources(this.TEXT_VALUE1_LABEL_EXPLANATION, "TEXT_VALUE1_LABEL_EXPLANATION");
            this.TEXT_VALUE1_LABEL_EXPLANATION.Name = "TEXT_VALUE1_LABEL_EXPLANATION";
            // 
            // TEXT_VALUE2_LABEL_EXPLANATION
            // 
            resources.ApplyResources(this.TEXT_VALUE2_LABEL_EXPLANATION, "TEXT_VALUE2_LABEL_EXPLANATION");
            this.TEXT_VALUE2_LABEL_EXPLANATION.Name = "TEXT_VALUE2_LABEL_EXPLANATION";
            // 
            // TEXT_VALUE3_LABEL_EXPLANATION
            // 
            resources.ApplyResources(this.TEXT_VALUE3_LABEL_EXPLANATION, "TEXT_VALUE3_LABEL_EXPLANATION");
            this.TEXT_VALUE3_LABEL_EXPLANATION.Name = "TEXT_VALUE3_LABEL_EXPLANATION";
            // 
            // GROUP_MAIN
            // 
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE3_LABEL_EXPLANATION);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE2_LABEL_EXPLANATION);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE1_LABEL_EXPLANATION);
            this.GROUP_MAIN.Controls.Add(this.BTN_CANCEL);
            this.GROUP_MAIN.Controls.Add(this.BTN_OK);
            this.GROUP_MAIN.Controls.Add(this.GROUP_USERPRESET);
            this.GROUP_MAIN.Controls.Add(this.TEXT_FORMULA_LABEL);
            this.GROUP_MAIN.Controls.Add(this.LABEL_FORMULA_LIST);
            this.GROUP_MAIN.Controls.Add(this.LABEL_FORMULA_LABEL);
            this.GROUP_MAIN.Controls.Add(this.GROUP_DATA);
            this.GROUP_MAIN.Controls.Add(this.GROUP_FUNCTION);
            this.GROUP_MAIN.Controls.Add(this.InitializeButton);
            this.GROUP_MAIN.Controls.Add(this.AddItem);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE2_FORMULA);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE1_FORMULA);
            this.GROUP_MAIN.Controls.Add(this.TEXT_FORMULA_TYPE);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE1_LABEL_NOTATION);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE2_LABEL);
            this.GROUP_MAIN.Controls.Add(this.TEXT_VALUE1_LABEL);
            this.GROUP_MAIN.Controls.Add(this.LABEL_ITEM_NUM);
            this.GROUP_MAIN.Controls.Add(this.COMB_ITEM_NUM);
            this.GROUP_MAIN.Controls.Add(this.LisBox_FORMULA);
            resources.ApplyResources(this.GROUP_MAIN, "GROUP_MAIN");
            this.GROUP_MAIN.Name = "GROUP_MAIN";
            this.GROUP_MAIN.TabStop = false;
            // 
            // LABEL_FORMULA_LIST
            // 
            resources.ApplyResources(this.LABEL_FORMULA_LIST, "LABEL_FORMULA_LIST");
            this.LABEL_FORMULA_LIST.Name = "LABEL_FORMULA_LIST";
            // 
            // FormFormulaDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GROUP_MAIN);
            this.Name = "FormFormulaDetail";
            this.GROUP_FUNCTION.ResumeLayout(false);
            this.GROUP_DATA.ResumeLayout(false);
            this.GROUP_DATA.PerformLayout();
            this.GROUP_USERPRESET.ResumeLayout(false);
            this.GROUP_USERPRESET.PerformLayout();
            this.GROUP_MAIN.ResumeLayout(false);
            this.GROUP_MAIN.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox LisBox_FORMULA;
        private System.Windows.Forms.ComboBox COMB_ITEM_NUM;
        private System.Windows.Forms.Label LABEL_ITEM_NUM;
        private System.Windows.Forms.Label TEXT_VALUE1_LABEL;
        private System.Windows.Forms.Label TEXT_VALUE2_LABEL;
        private System.Windows.Forms.Label TEXT_VALUE1_LABEL_NOTATION;
        private System.Windows.Forms.TextBox TEXT_FORMULA_TYPE;
        private System.Windows.Forms.TextBox TEXT_VALUE1_FORMULA;
        private System.Windows.Forms.TextBox TEXT_VALUE2_FORMULA;
        private System.Windows.Forms.Button AddItem;
        private System.Windows.Forms.Button InitializeButton;
        private System.Windows.Forms.GroupBox GROUP_FUNCTION;
        private System.Windows.Forms.Button BTN_FORMULA_INT;
        private System.Windows.Forms.Button BTN_FORMULA_MOV;
        private System.Windows.Forms.Button BTN_FORMULA_AVE;
        private System.Windows.Forms.Button BTN_FORMULA_BEF;
        private System.Windows.Forms.Button BTN_FORMULA_SELECT;
        private System.Windows.Forms.Button BTN_FORMULA_FIFO;
        private System.Windows.Forms.Button BTN_FORMULA_SKIP;
        private System.Windows.Forms.Button BTN_FORMULA_DIF;
        private System.Windows.Forms.Button BTN_FORMULA_RMD;
        private System.Windows.Forms.Button BTN_FORMULA_EVENTFLAG;
        private System.Windows.Forms.Button BTN_FORMULA_VALU;
        private System.Windows.Forms.Button BTN_FORMULA_REM;
        private System.Windows.Forms.Button BTN_FORMULA_PRE;
        private System.Windows.Forms.Button BTN_FORMULA_MAD;
        private System.Windows.Forms.Button BTN_FORMULA_MIN;
        private System.Windows.Forms.Button BTN_FORMULA_MAX;
        private System.Windows.Forms.Button BTN_FORMULA_FIT;
        private System.Windows.Forms.Button BTN_FORMULA_EPOW;
        private System.Windows.Forms.Button BTN_FORMULA_DIV;
        private System.Windows.Forms.Button BTN_FORMULA_MUL;
        private System.Windows.Forms.Button BTN_FORMULA_MINUS;
        private System.Windows.Forms.Button BTN_FORMULA_PLUS;
        private System.Windows.Forms.GroupBox GROUP_DATA;
        private System.Windows.Forms.ListBox DataList_MaintenanceDetail;
        private System.Windows.Forms.ListBox DataList_UserDetail;
        private System.Windows.Forms.Label LABEL_MAINTENANCE_DATA;
        private System.Windows.Forms.Label LABEL_USER_DATA;
        private System.Windows.Forms.Label LABEL_FORMULA_LABEL;
        private System.Windows.Forms.TextBox TEXT_FORMULA_LABEL;
        private System.Windows.Forms.Button BTN_USERPRESET_REGISTER;
        private System.Windows.Forms.GroupBox GROUP_USERPRESET;
        private System.Windows.Forms.Button BTN_USERPRESET_DELETE;
        private System.Windows.Forms.ComboBox COMB_USERPRESET;
        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.Button BTN_CANCEL;
        private System.Windows.Forms.Label TEXT_VALUE1_LABEL_EXPLANATION;
        private System.Windows.Forms.Label TEXT_VALUE2_LABEL_EXPLANATION;
        private System.Windows.Forms.Label TEXT_VALUE3_LABEL_EXPLANATION;
        private System.Windows.Forms.GroupBox GROUP_MAIN;
        private System.Windows.Forms.Label LABEL_FORMULA_LIST;
        private System.Windows.Forms.Label LABEL_USERPRESET1;
        private System.Windows.Forms.Label LABEL_USERPRESET2;
        private System.Windows.Forms.ListBox ListBox_multiplevalue;
        private System.Windows.Forms.Label LABEL_MULTIPLE_VALUE;
    }
}
