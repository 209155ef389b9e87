/*
 * Lets the user pick a temperature unit and a pressure unit from two drop-down lists and reports
 * the choice back as Constants enums. The constructor maps the incoming units to list positions,
 * and GetTemperature and GetPressure map positions back. Index 1 means F or Pound, and every other
 * index means C or KG. The window has no control box, so the exit button is its visible way to
 * close. Each change of selection writes an info log entry.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TendencyAnalysis
{
    public class FormSetTempAndPressure : System.Windows.Forms.Form
    {
        #region デザイナ
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label lblPressure;
        private System.Windows.Forms.ComboBox cmbTemperature;
        private System.Windows.Forms.ComboBox cmbPressure;
        private System.Windows.Forms.Button btnExit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetTempAndPressure));
            this.lblTemperature = new System.Windows.Forms.Label();
            this.lblPressure = new System.Windows.Forms.Label();
            this.cmbTemperature = new System.Windows.Forms.ComboBox();
            this.cmbPressure = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTemperature
            // 
            resources.ApplyResources(this.lblTemperature, TendencyAnalysis.Properties.bj.bgs());
            this.lblTemperature.Name = TendencyAnalysis.Properties.bj.bgs();
            // 
            // lblPressure
            // 
            resources.ApplyResources(this.lblPressure, TendencyAnalysis.Properties.bj.bgt());
            this.lblPressure.Name = TendencyAnalysis.Properties.bj.bgt();
            // 
            // cmbTemperature
            // 
            this.cmbTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemperature.FormattingEnabled = true;
            this.cmbTemperature.Items.AddRange(new object[] {
            resources.GetString(TendencyAnalysis.Properties.bj.bgu()),
            resources.GetString(TendencyAnalysis.Properties.bj.bgv())});
            resources.ApplyResources(this.cmbTemperature, TendencyAnalysis.Properties.bj.bgw());
            this.cmbTemperature.Name = TendencyAnalysis.Properties.bj.bgw();
            this.cmbTemperature.SelectedIndexChanged += new System.EventHandler(this.cmbTemperature_SelectedIndexChanged);
            // 
            // cmbPressure
            // 
            this.cmbPressure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPressure.FormattingEnabled = true;
            this.cmbPressure.Items.AddRange(new object[] {
            resources.GetString(TendencyAnalysis.Properties.bj.bgx()),
            resources.GetString(TendencyAnalysis.Properties.bj.bgy())});
            resources.ApplyResources(this.cmbPressure, TendencyAnalysis.Properties.bj.bgz());
            this.cmbPressure.Name = TendencyAnalysis.Properties.bj.bgz();
            this.cmbPressure.SelectedIndexChanged += new System.EventHandler(this.cmbPressure_Selc);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, TendencyAnalysis.Properties.bj.aoe());
            this.btnExit.Name = TendencyAnalysis.Properties.bj.aoe();
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            resources.ApplyResources(this, TendencyAnalysis.Properties.bj.anp());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.cmbPressure);
            this.Controls.Add(this.cmbTemperature);
            this.Controls.Add(this.lblPressure);
            this.Controls.Add(this.lblTemperature);
            this.Name = TendencyAnalysis.Properties.bj.bha();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public FormSetTempAndPressure(Constants.MeasureOfTemperature temp , Constants.MeasureOfPressure pressure)
        {
            this.InitializeComponent();

            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;

            // NotDefined selects index 0 just as C does, so a round trip through this form turns
            // NotDefined into C; pressure behaves the same with KG. Setting SelectedIndex here
            // already raises the SelectedIndexChanged handlers wired in InitializeComponent, so
            // constructing the form logs both initial selections.
            if (temp == Constants.MeasureOfTemperature.F)
            {
                cmbTemperature.SelectedIndex = 1;
            }
            else
            {
                cmbTemperature.SelectedIndex = 0;
            }
            if (pressure == Constants.MeasureOfPressure.Pound)
            {
                cmbPressure.SelectedIndex = 1;
            }
            else
            {
                cmbPressure.SelectedIndex = 0;
            }
        }

        private void btnExit_Click(object sender , EventArgs e   )
        {
            LogManager.INFO(TendencyAnalysis.Properties.bj.apc());
	        Close();
        }

        public Constants.MeasureOfPressure GetPressure()
        {
            // With nothing selected, SelectedIndex is -1, which also falls to KG.
            if (cmbPressure.SelectedIndex == 1)
            {
                return Constants.MeasureOfPressure.Pound;
            }
            else
            {
                return Constants.MeasureOfPressure.KG;
            }

        }

        public Constants.MeasureOfTemperature GetTemperature()
        {
            if (cmbTemperature.SelectedIndex == 1)
            {
                return Constants.MeasureOfTemperature.F;
            }
            else
            {
                return Constants.MeasureOfTemperature.C;
            }
        }
            #region フォームイベント

            private void cmbTemperature_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.bj.bgr() + cmbTemperature.SelectedItem);
        }
        private void cmbPressure_Selc(object sender, EventArgs e)
        {
            LogManager.INFO(TendencyAnalysis.Properties.bj.bgq() + cmbPressure.SelectedItem);
        }
        #endregion
    }
}
