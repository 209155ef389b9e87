/*
 * Asks the user to confirm stopping the monitor in a fixed-size dialog with an icon, a message and
 * Yes/No buttons. The buttons' DialogResult values end a ShowDialog call with Yes or No and close
 * the form without any click handler. Load replaces the title and all three control texts with
 * resource strings, and Shown locks the size once layout is done.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.VisualBasic.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class FrmStopConfirm : Form
    {
        public FrmStopConfirm() : base()
        {
            // Load is subscribed before InitializeComponent, yet it only runs on first display, by
            // which point the label and buttons exist.
            Load += new global::System.EventHandler(FrmStopConfirm_Load);
            Shown += new global::System.EventHandler(FrmStopConfirm_Shown);
            InitializeComponent();
        }
        // フォームはコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes sure base.Dispose still runs if the container's Dispose
            // throws.
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Windows フォーム デザイナーで必要です。

        private System.ComponentModel.IContainer components;
        // メモ: 以下のプロシージャは、Windows フォーム デザイナーで必要ですです。
        // Windows フォーム デザイナーを使用して変更できます。  
        // コード エディターを使用して変更しないでください。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.btnNo = new global::System.Windows.Forms.Button();
            this.btnYes = new global::System.Windows.Forms.Button();
            this.lblStopConfirm = new global::System.Windows.Forms.Label();
            this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = global::System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new global::System.Drawing.Point(177, 46);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new global::System.Drawing.Size(63, 23);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "いいえ";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = global::System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new global::System.Drawing.Point(108, 46);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new global::System.Drawing.Size(63, 23);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "はい";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // lblStopConfirm
            // 
            this.lblStopConfirm.AutoSize = true;
            this.lblStopConfirm.Location = new global::System.Drawing.Point(59, 21);
            this.lblStopConfirm.Name = "lblStopConfirm";
            this.lblStopConfirm.Size = new global::System.Drawing.Size(179, 12);
            this.lblStopConfirm.TabIndex = 6;
            this.lblStopConfirm.Text = "モニタを停止します。よろしいですか？";
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = global::StorageServer.My.Resources.Resources.Icon_155;
            this.PictureBox1.Location = new global::System.Drawing.Point(12, 3);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new global::System.Drawing.Size(41, 41);
            this.PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PictureBox1.TabIndex = 8;
            this.PictureBox1.TabStop = false;
            // 
            // FrmStopConfirm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new global::System.Drawing.Size(250, 81);
            this.ControlBox = false;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lblStopConfirm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmStopConfirm";
            this.ShowIcon = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "モニタ停止確認";
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private Button _btnNo;

        internal virtual Button btnNo
        {
            get
            {
                return _btnNo;
            }
            // Synchronized locks the whole form instance for the duration of each assignment.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnNo = value;
            }
        }

        private Button _btnYes;

        internal virtual Button btnYes
        {
            get
            {
                return _btnYes;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnYes = value;
            }
        }

        private Label _lblStopConfirm;

        internal virtual Label lblStopConfirm
        {
            get
            {
                return _lblStopConfirm;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblStopConfirm = value;
            }
        }

        private PictureBox _PictureBox1;

        internal virtual PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        private void FrmStopConfirm_Load(object sender, EventArgs e)
        {
            // Resource strings override the designer's Japanese text for the title, the question
            // and both buttons.
            this.Text = My.Resources.Resources.FrmStopConfirm_Title;
            lblStopConfirm.Text = My.Resources.Resources.FrmStopConfirm_lblStopConfirm;
            btnYes.Text = My.Resources.Resources.FrmStopConfirm_btnYes;
            btnNo.Text = My.Resources.Resources.FrmStopConfirm_btnNo;
        }

        private void FrmStopConfirm_Shown(object sender, EventArgs e)
        {
            // The size is read in Shown rather than in the constructor so it reflects DPI scaling
            // and layout, and copying it to both limits forbids resizing.
            this.MinimumSize = Size;
            this.MaximumSize = Size;
        }
    }
}
