using System;
using static DataAnalysisSupport.Controls.FlexGrids.UnitFlexGrid;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Controls.Conditions
{
    public partial class FourArithmeticOperationsControl
    {
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.comboBoxOperation1 = new System.Windows.Forms.ComboBox();
            this.comboBoxOperation2 = new System.Windows.Forms.ComboBox();
            this.numericTextBox = new DataAnalysisSupport.Controls.NumericTextBox();
            this.unitItemControl1 = new DataAnalysisSupport.Controls.Conditions.UnitItemControl();
            this.unitItemControl2 = new DataAnalysisSupport.Controls.Conditions.UnitItemControl();
            this.SuspendLayout();
            // 
            // comboBoxOperation1
            // 
            this.comboBoxOperation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation1.FormattingEnabled = true;
            this.comboBoxOperation1.Location = new System.Drawing.Point(219, 0);
            this.comboBoxOperation1.Name = "comboBoxOperation1";
            this.comboBoxOperation1.Size = new System.Drawing.Size(60, 20);
            this.comboBoxOperation1.TabIndex = 0;
            // 
            // comboBoxOperation2
            // 
            this.comboBoxOperation2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation2.FormattingEnabled = true;
            this.comboBoxOperation2.Location = new System.Drawing.Point(504, 0);
            this.comboBoxOperation2.Name = "comboBoxOperation2";
            this.comboBoxOperation2.Size = new System.Drawing.Size(60, 20);
            this.comboBoxOperation2.TabIndex = 3;
            // 
            // numericTextBox
            // 
            this.numericTextBox.Location = new System.Drawing.Point(570, 0);
            this.numericTextBox.MaxLength = 10;
            this.numericTextBox.MaxValue = 99999.999;
            this.numericTextBox.MinValue = -99999.999;
            this.numericTextBox.Name = "numericTextBox";
            this.numericTextBox.Size = new System.Drawing.Size(100, 19);
            this.numericTextBox.TabIndex = 4;
            this.numericTextBox.Text = "";
            this.numericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericTextBox.Value = 0D;
            // 
            // unitItemControl1
            // 
            this.unitItemControl1.Address = "";
            this.unitItemControl1.Attribute = "";
            this.unitItemControl1.Item = "";
            this.unitItemControl1.Location = new System.Drawing.Point(0, 0);
            this.unitItemControl1.Name = "unitItemControl1";
            this.unitItemControl1.Size = new System.Drawing.Size(213, 22);
            this.unitItemControl1.TabIndex = 5;
            this.unitItemControl1.Value = null;
            this.unitItemControl1.ChangeComboBox += new DataAnalysisSupport.Controls.Conditions.UnitItemControl.ChangeEventHandler(this.ChangeComboBox);
            // 
            // unitItemControl2
            // 
            this.unitItemControl2.Address = "";
            this.unitItemControl2.Attribute = "";
            this.unitItemControl2.Item = "";
            this.unitItemControl2.Location = new System.Drawing.Point(285, 0);
            this.unitItemControl2.Name = "unitItemControl2";
            this.unitItemControl2.Size = new System.Drawing.Size(213, 22);
            this.unitItemControl2.TabIndex = 6;
            this.unitItemControl2.Value = null;
            // 
            // FourArithmeticOperationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.unitItemControl2);
            this.Controls.Add(this.unitItemControl1);
            this.Controls.Add(this.numericTextBox);
            this.Controls.Add(this.comboBoxOperation2);
            this.Controls.Add(this.comboBoxOperation1);
            this.Name = "FourArithmeticOperationsControl";
            this.Size = new System.Drawing.Size(675, 25);
            this.Load += new System.EventHandler(this.FourArithmeticOperationsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox comboBoxOperation1;
        private System.Windows.Forms.ComboBox comboBoxOperation2;
        private NumericTextBox numericTextBox;
        private UnitItemControl unitItemControl1;
        private UnitItemControl unitItemControl2;
    }
}
