/*
 * Provides a dialog for picking a temperature unit (Celsius or Fahrenheit) and a pressure unit
 * (kgf/cm² or psi), both held by the TypeSettingManager singleton. The constructor opens the
 * stored settings and copies the manager's four flags onto the radio buttons. OK writes the
 * checked choices back, saves them and closes with DialogResult.OK; Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataAnalysisSupport.Managers;

namespace DataAnalysisSupport.Forms
{
    /// <summary>
    /// 温度・圧力設定画面クラス
    /// </summary>
    public class TypeSettingForm : AbstractForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox temperatureGroupBox;
        private System.Windows.Forms.GroupBox pressureGroupBox;
        private System.Windows.Forms.RadioButton celsiusRadioButton;
        private System.Windows.Forms.RadioButton fahrenheitRadioButton;
        private System.Windows.Forms.RadioButton poundPerInch2RadioButton;
        private System.Windows.Forms.RadioButton kilogramPerCm2RadioButton;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// 破棄
        /// </summary>
        /// <param name="disposing">マネージリソースの破棄フラグ</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.temperatureGroupBox = new System.Windows.Forms.GroupBox();
            this.fahrenheitRadioButton = new System.Windows.Forms.RadioButton();
            this.celsiusRadioButton = new System.Windows.Forms.RadioButton();
            this.pressureGroupBox = new System.Windows.Forms.GroupBox();
            this.poundPerInch2RadioButton = new System.Windows.Forms.RadioButton();
            this.kilogramPerCm2RadioButton = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.temperatureGroupBox.SuspendLayout();
            this.pressureGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // temperatureGroupBox
            // 
            this.temperatureGroupBox.Controls.Add(this.fahrenheitRadioButton);
            this.temperatureGroupBox.Controls.Add(this.celsiusRadioButton);
            this.temperatureGroupBox.Location = new System.Drawing.Point(13, 13);
            this.temperatureGroupBox.Name = "temperatureGroupBox";
            this.temperatureGroupBox.Size = new System.Drawing.Size(259, 100);
            this.temperatureGroupBox.TabIndex = 0;
            this.temperatureGroupBox.TabStop = false;
            this.temperatureGroupBox.Text = "温度";
            // 
            // fahrenheitRadioButton
            // 
            this.fahrenheitRadioButton.AutoSize = true;
            this.fahrenheitRadioButton.Location = new System.Drawing.Point(28, 59);
            this.fahrenheitRadioButton.Margin = new System.Windows.Forms.Padding(25, 15, 3, 3);
            this.fahrenheitRadioButton.Name = "fahrenheitRadioButton";
            this.fahrenheitRadioButton.Size = new System.Drawing.Size(123, 16);
            this.fahrenheitRadioButton.TabIndex = 1;
            this.fahrenheitRadioButton.TabStop = true;
            this.fahrenheitRadioButton.Text = "華氏度[°F]";
            this.fahrenheitRadioButton.UseVisualStyleBackColor = true;
            // 
            // celsiusRadioButton
            // 
            this.celsiusRadioButton.AutoSize = true;
            this.celsiusRadioButton.Location = new System.Drawing.Point(28, 25);
            this.celsiusRadioButton.Margin = new System.Windows.Forms.Padding(25, 10, 3, 3);
            this.celsiusRadioButton.Name = "celsiusRadioButton";
            this.celsiusRadioButton.Size = new System.Drawing.Size(107, 16);
            this.celsiusRadioButton.TabIndex = 0;
            this.celsiusRadioButton.TabStop = true;
            this.celsiusRadioButton.Text = "摂氏度[°C]";
            this.celsiusRadioButton.UseVisualStyleBackColor = true;
            // 
            // pressureGroupBox
            // 
            this.pressureGroupBox.Controls.Add(this.poundPerInch2RadioButton);
            this.pressureGroupBox.Controls.Add(this.kilogramPerCm2RadioButton);
            this.pressureGroupBox.Location = new System.Drawing.Point(12, 119);
            this.pressureGroupBox.Name = "pressureGroupBox";
            this.pressureGroupBox.Size = new System.Drawing.Size(259, 100);
            this.pressureGroupBox.TabIndex = 1;
            this.pressureGroupBox.TabStop = false;
            this.pressureGroupBox.Text = "圧力";
            // 
            // poundPerInch2RadioButton
            // 
            this.poundPerInch2RadioButton.AutoSize = true;
            this.poundPerInch2RadioButton.Location = new System.Drawing.Point(29, 59);
            this.poundPerInch2RadioButton.Margin = new System.Windows.Forms.Padding(25, 15, 3, 3);
            this.poundPerInch2RadioButton.Name = "poundPerInch2RadioButton";
            this.poundPerInch2RadioButton.Size = new System.Drawing.Size(86, 16);
            this.poundPerInch2RadioButton.TabIndex = 1;
            this.poundPerInch2RadioButton.TabStop = true;
            this.poundPerInch2RadioButton.Text = "psi[PSI]";
            this.poundPerInch2RadioButton.UseVisualStyleBackColor = true;
            // 
            // kilogramPerCm2RadioButton
            // 
            this.kilogramPerCm2RadioButton.AutoSize = true;
            this.kilogramPerCm2RadioButton.Location = new System.Drawing.Point(29, 25);
            this.kilogramPerCm2RadioButton.Margin = new System.Windows.Forms.Padding(25, 10, 3, 3);
            this.kilogramPerCm2RadioButton.Name = "kilogramPerCm2RadioButton";
            this.kilogramPerCm2RadioButton.Size = new System.Drawing.Size(62, 16);
            this.kilogramPerCm2RadioButton.TabIndex = 0;
            this.kilogramPerCm2RadioButton.TabStop = true;
            this.kilogramPerCm2RadioButton.Text = "kgf/cm²";
            this.kilogramPerCm2RadioButton.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(115, 227);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(197, 227);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // TypeSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.pressureGroupBox);
            this.Controls.Add(this.temperatureGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TypeSettingForm";
            this.Text = "温度・圧力設定";
            this.temperatureGroupBox.ResumeLayout(false);
            this.temperatureGroupBox.PerformLayout();
            this.pressureGroupBox.ResumeLayout(false);
            this.pressureGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TypeSettingForm()
        {
            InitializeComponent();
            TypeSettingManager manager = TypeSettingManager.GetInstance();
            // When Open returns false, Save writes out the manager's current values.
            if (!manager.Open())
            {
                manager.Save();
            }

            // The two buttons in each group box share a parent, so checking one clears the other.
            // If both flags in a group are true, the later assignment wins. If both are false,
            // neither button is checked.
            celsiusRadioButton.Checked = manager.IsCelsius;
            fahrenheitRadioButton.Checked = manager.IsFahrenheit;
            kilogramPerCm2RadioButton.Checked = manager.IsKilogramPerCm2;
            poundPerInch2RadioButton.Checked = manager.IsPoundPerInch2;
        }

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータを格納している</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");

            TypeSettingManager manager = TypeSettingManager.GetInstance();
            // At most one setter runs per group because its buttons exclude each other. A group
            // with nothing checked leaves the manager's value unchanged.
            if (celsiusRadioButton.Checked)
            {
                manager.SetCelsius();
            }
            if (fahrenheitRadioButton.Checked)
            {
                manager.SetFahrenheit();
            }
            if (kilogramPerCm2RadioButton.Checked)
            {
                manager.SetKilogramPerCm2();
            }
            if (poundPerInch2RadioButton.Checked)
            {
                manager.SetPoundPerInch2();
            }
            // Save runs on every OK, even when no choice changed.
            manager.Save();

            // Setting DialogResult lets a caller of ShowDialog tell OK from Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタン押下時処理
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータを格納している</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            LogManager.Trace("");

            // Cancel leaves the manager untouched, although the constructor may already have saved
            // it when Open failed.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}
