/*
 * Shows a fixed-size about dialog with a picture, a version label and an exit button, whose texts
 * and layout come from the form's resources. The constructor builds the designer controls, then
 * centres the dialog on its parent and fixes its border. Exit logs an info entry and closes the
 * form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Drawing;

namespace TendencyAnalysis
{
    /// <summary>
    /// バージョン情報画面
    /// </summary>
    public class FormAbout : System.Windows.Forms.Form
    {
        #region デザイナ
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblVersion;

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then lets the base
        /// form release its controls.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.btnExit = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.btnExit, TendencyAnalysis.Properties.bj.aoe());
            this.btnExit.Name = TendencyAnalysis.Properties.bj.aoe();
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            this.pictureBox2.Image = global::TendencyAnalysis.Properties.Resources.t_06;
            resources.ApplyResources(this.pictureBox2, TendencyAnalysis.Properties.bj.bhb());
            this.pictureBox2.Name = TendencyAnalysis.Properties.bj.bhb();
            this.pictureBox2.TabStop = false;
            resources.ApplyResources(this.lblVersion, TendencyAnalysis.Properties.bj.bhc());
            this.lblVersion.Name = TendencyAnalysis.Properties.bj.bhc();
            resources.ApplyResources(this, TendencyAnalysis.Properties.bj.anp());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnExit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = TendencyAnalysis.Properties.bj.bhd();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region フォームイベント
        /// <summary>
        /// 基本初期化
        /// </summary>
        public FormAbout()
	    {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
		    this.FormBorderStyle = FormBorderStyle.FixedSingle;
	    }
		
        void btnExit_Click(object sender , EventArgs e   )
        {
            LogManager.INFO(TendencyAnalysis.Properties.bj.apc());
	        Close();
        }
        #endregion
    }
}
