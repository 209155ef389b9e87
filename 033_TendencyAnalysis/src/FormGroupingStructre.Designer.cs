using System;
using System.Windows.Forms;
using C1.Win.C1Chart;
using System.Drawing;

using TendencyAnalysis.Properties;

namespace TendencyAnalysis
{
    /// <summary>
    /// フォームグルーピングのフォームに対し、構成内の部品次数選択を加えたクラス
    /// </summary>
    partial class FormGroupingStructre
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }//if
            base.Dispose(disposing);
        }//Dispose

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGroupingStructre));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.panelStructre = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, bj.aoe());
            this.okButton.Name = bj.aoe();
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, bj.aof());
            this.cancelBtn.Name = bj.aof();
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelStructre
            // 
            resources.ApplyResources(this.panelStructre, bj.awl());
            this.panelStructre.Name = bj.awl();
            // 
            // FormGroupingStructre
            // 
            resources.ApplyResources(this, bj.anp());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelStructre);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okButton);
            this.Name = bj.awm();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Okボタン（選択された場合、データの上書き処理を行う）
        /// </summary>
        private Button okButton;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private Button cancelBtn;

        /// <summary>
        /// チェックボタンを取得するパネル
        /// </summary>
        private Panel panelStructre;


    }
}
