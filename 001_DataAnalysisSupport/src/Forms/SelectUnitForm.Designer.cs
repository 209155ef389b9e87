namespace DataAnalysisSupport.Forms
{
    partial class SelectUnitForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUnitForm));
            this.comboBoxAttribute = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkedListBoxItem = new System.Windows.Forms.CheckedListBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_Item = new System.Windows.Forms.RadioButton();
            this.radioButton_Address = new System.Windows.Forms.RadioButton();
            this.radioButton_Renban = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton_NoDo = new System.Windows.Forms.RadioButton();
            this.radioButton_Do = new System.Windows.Forms.RadioButton();
            this.buttonUncheckAll = new System.Windows.Forms.Button();
            this.buttonCheckAll = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxAttribute
            // 
            resources.ApplyResources(this.comboBoxAttribute, "comboBoxAttribute");
            this.comboBoxAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAttribute.FormattingEnabled = true;
            this.comboBoxAttribute.Name = "comboBoxAttribute";
            this.comboBoxAttribute.SelectedIndexChanged += new System.EventHandler(this.comboBoxAttribute_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkedListBoxItem
            // 
            resources.ApplyResources(this.checkedListBoxItem, "checkedListBoxItem");
            this.checkedListBoxItem.CheckOnClick = true;
            this.checkedListBoxItem.FormattingEnabled = true;
            this.checkedListBoxItem.MultiColumn = true;
            this.checkedListBoxItem.Name = "checkedListBoxItem";
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButton_Item);
            this.groupBox1.Controls.Add(this.radioButton_Address);
            this.groupBox1.Controls.Add(this.radioButton_Renban);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton_Item
            // 
            resources.ApplyResources(this.radioButton_Item, "radioButton_Item");
            this.radioButton_Item.Name = "radioButton_Item";
            this.radioButton_Item.TabStop = true;
            this.radioButton_Item.UseVisualStyleBackColor = true;
            // 
            // radioButton_Address
            // 
            resources.ApplyResources(this.radioButton_Address, "radioButton_Address");
            this.radioButton_Address.Name = "radioButton_Address";
            this.radioButton_Address.TabStop = true;
            this.radioButton_Address.UseVisualStyleBackColor = true;
            // 
            // radioButton_Renban
            // 
            resources.ApplyResources(this.radioButton_Renban, "radioButton_Renban");
            this.radioButton_Renban.Name = "radioButton_Renban";
            this.radioButton_Renban.TabStop = true;
            this.radioButton_Renban.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.radioButton_NoDo);
            this.groupBox2.Controls.Add(this.radioButton_Do);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radioButton_NoDo
            // 
            resources.ApplyResources(this.radioButton_NoDo, "radioButton_NoDo");
            this.radioButton_NoDo.Name = "radioButton_NoDo";
            this.radioButton_NoDo.TabStop = true;
            this.radioButton_NoDo.UseVisualStyleBackColor = true;
            // 
            // radioButton_Do
            // 
            resources.ApplyResources(this.radioButton_Do, "radioButton_Do");
            this.radioButton_Do.Name = "radioButton_Do";
            this.radioButton_Do.TabStop = true;
            this.radioButton_Do.UseVisualStyleBackColor = true;
            // 
            // buttonUncheckAll
            // 
            resources.ApplyResources(this.buttonUncheckAll, "buttonUncheckAll");
            this.buttonUncheckAll.Name = "buttonUncheckAll";
            this.buttonUncheckAll.UseVisualStyleBackColor = true;
            this.buttonUncheckAll.Click += new System.EventHandler(this.buttonUncheckAll_Click);
            // 
            // buttonCheckAll
            // 
            resources.ApplyResources(this.buttonCheckAll, "buttonCheckAll");
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.UseVisualStyleBackColor = true;
            this.buttonCheckAll.Click += new System.EventHandler(this.buttonCheckAll_Click);
            // 
            // SelectUnitForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCheckAll);
            this.Controls.Add(this.buttonUncheckAll);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.checkedListBoxItem);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxAttribute);
            this.Name = "SelectUnitForm";
            this.Load += new System.EventHandler(this.SelectUnitForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxAttribute;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckedListBox checkedListBoxItem;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_Item;
        private System.Windows.Forms.RadioButton radioButton_Address;
        private System.Windows.Forms.RadioButton radioButton_Renban;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButton_Do;
        private System.Windows.Forms.RadioButton radioButton_NoDo;
        private System.Windows.Forms.Button buttonUncheckAll;
        private System.Windows.Forms.Button buttonCheckAll;


    }
}
