/*
 * Shows a fixed-size Yes/No dialog that asks the user to confirm deleting the selected data. The
 * designer builds the icon, the message label and the two buttons. The Load handler then replaces
 * their texts and the title with resource strings, and the Shown handler pins the window size.
 * Each button carries a DialogResult, so a caller using ShowDialog gets Yes or No back and the
 * form closes without any click handler.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.VisualBasic.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class FrmRemoveConfirm : Form
    {
        public FrmRemoveConfirm() : base()
        {
            // The handlers are attached before InitializeComponent, but Load only fires when the
            // form is first shown, by which time every control exists.
            Load += new global::System.EventHandler(FrmRemoveConfirm_Load);
            Shown += new global::System.EventHandler(FrmRemoveConfirm_Shown);
            InitializeComponent();
        }
        // フォームはコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // base.Dispose sits in finally, so the form's own resources are released even if
            // disposing the container throws.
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
            this.lblConfirm = new global::System.Windows.Forms.Label();
            this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = global::System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new global::System.Drawing.Point(218, 46);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new global::System.Drawing.Size(63, 23);
            this.btnNo.TabIndex = 5;
            this.btnNo.Text = "いいえ";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = global::System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new global::System.Drawing.Point(149, 46);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new global::System.Drawing.Size(63, 23);
            this.btnYes.TabIndex = 4;
            this.btnYes.Text = "はい";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // lblConfirm
            // 
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new global::System.Drawing.Point(53, 20);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new global::System.Drawing.Size(223, 12);
            this.lblConfirm.TabIndex = 3;
            this.lblConfirm.Text = "選択したデータを削除します。よろしいですか？";
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = global::StorageServer.My.Resources.Resources.Icon_155;
            this.PictureBox1.Location = new global::System.Drawing.Point(12, 3);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new global::System.Drawing.Size(44, 42);
            this.PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PictureBox1.TabIndex = 7;
            this.PictureBox1.TabStop = false;
            // 
            // FrmRemoveConfirm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new global::System.Drawing.Size(293, 81);
            this.ControlBox = false;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lblConfirm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRemoveConfirm";
            this.ShowIcon = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "収集データ削除確認";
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
            // Synchronized makes the setter lock on the form instance while it assigns, but the
            // getter takes no lock.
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

        private Label _lblConfirm;

        internal virtual Label lblConfirm
        {
            get
            {
                return _lblConfirm;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblConfirm = value;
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

        private void FrmRemoveConfirm_Load(object sender, EventArgs e)
        {
            // The Japanese text set by the designer is only a default, and these resource strings
            // replace it for the title, the question and both buttons.
            Text = My.Resources.Resources.FrmRemoveConfirm_Title;
            lblConfirm.Text = My.Resources.Resources.FrmRemoveConfirm_lblConfirm;
            btnYes.Text = My.Resources.Resources.FrmRemoveConfirm_btnYes;
            btnNo.Text = My.Resources.Resources.FrmRemoveConfirm_btnNo;
        }

        private void FrmRemoveConfirm_Shown(object sender, EventArgs e)
        {
            // Setting both limits to the size reached after layout and DPI scaling stops the user
            // from resizing the window.
            this.MinimumSize = Size;
            this.MaximumSize = Size;
        }
    }
}
