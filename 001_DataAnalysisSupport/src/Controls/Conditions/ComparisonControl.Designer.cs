namespace DataAnalysisSupport.Controls.Conditions
{
	partial class ComparisonControl
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.cbb_Comparison = new System.Windows.Forms.ComboBox();
			this.cbb_AlarmValue = new System.Windows.Forms.ComboBox();
			this.txt_AlarmValue = new NumericTextBox();
			this.UnitItemControl = new DataAnalysisSupport.Controls.Conditions.UnitItemControl();
			this.SuspendLayout();
			// 
			// cbb_Comparison
			// 
			this.cbb_Comparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbb_Comparison.FormattingEnabled = true;
			this.cbb_Comparison.Location = new System.Drawing.Point(219, 0);
			this.cbb_Comparison.Name = "cbb_Comparison";
			this.cbb_Comparison.Size = new System.Drawing.Size(60, 20);
			this.cbb_Comparison.TabIndex = 0;
			// 
			// cbb_AlarmValue
			// 
			this.cbb_AlarmValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbb_AlarmValue.FormattingEnabled = true;
			this.cbb_AlarmValue.Location = new System.Drawing.Point(285, 0);
			this.cbb_AlarmValue.Name = "cbb_AlarmValue";
			this.cbb_AlarmValue.Size = new System.Drawing.Size(121, 20);
			this.cbb_AlarmValue.TabIndex = 2;
			// 
			// txt_AlarmValue
			// 
			this.txt_AlarmValue.Location = new System.Drawing.Point(285, 0);
			this.txt_AlarmValue.MaxLength = 10;
			this.txt_AlarmValue.MaxValue = 99999.999;
			this.txt_AlarmValue.MinValue = -99999.999;
			this.txt_AlarmValue.Name = "txt_AlarmValue";
			this.txt_AlarmValue.Size = new System.Drawing.Size(100, 19);
			this.txt_AlarmValue.TabIndex = 1;
			this.txt_AlarmValue.Text = "0";
			this.txt_AlarmValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txt_AlarmValue.Value = 0d;
			// 
			// UnitItemControl
			// 
			this.UnitItemControl.Address = "";
			this.UnitItemControl.Attribute = "";
			this.UnitItemControl.Item = "";
			this.UnitItemControl.Location = new System.Drawing.Point(0, 0);
			this.UnitItemControl.Name = "UnitItemControl";
			this.UnitItemControl.Size = new System.Drawing.Size(213, 22);
			this.UnitItemControl.TabIndex = 3;
			this.UnitItemControl.Value = null;
			this.UnitItemControl.ChangeComboBox += new DataAnalysisSupport.Controls.Conditions.UnitItemControl.ChangeEventHandler(this.ChangeComboBox);
			// 
			// ComparisonControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.UnitItemControl);
			this.Controls.Add(this.txt_AlarmValue);
			this.Controls.Add(this.cbb_AlarmValue);
			this.Controls.Add(this.cbb_Comparison);
			this.Name = "ComparisonControl";
			this.Size = new System.Drawing.Size(420, 25);
			this.Load += new System.EventHandler(this.Load_Condition);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ComboBox cbb_Comparison;
		private System.Windows.Forms.ComboBox cbb_AlarmValue;
		private NumericTextBox txt_AlarmValue;
		private UnitItemControl UnitItemControl;
	}
}
