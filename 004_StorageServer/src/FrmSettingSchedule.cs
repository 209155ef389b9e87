/*
 * Displays a small status window with an icon and a message saying that communication settings are
 * being written to the data storage. It has no buttons and no control box, so closing it is left
 * to whoever showed it. Load swaps the designer texts for resource strings, and Shown freezes the
 * window at its laid-out size.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.VisualBasic.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class FrmSettingSchedule : Form
    {
        public FrmSettingSchedule() : base()
        {
            Load += new global::System.EventHandler(FrmSettingSchedule_Load);
            Shown += new global::System.EventHandler(FrmSettingSchedule_Shown);
            InitializeComponent();
        }
        // フォームはコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure base.Dispose runs even if disposing the component
            // container throws.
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
            this.lblText = new global::System.Windows.Forms.Label();
            this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new global::System.Drawing.Point(67, 29);
            this.lblText.Name = "lblText";
            this.lblText.Size = new global::System.Drawing.Size(224, 12);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "データストレージに通信情報を設定しています。";
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = global::StorageServer.My.Resources.Resources.Icon_222;
            this.PictureBox1.Location = new global::System.Drawing.Point(22, 12);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new global::System.Drawing.Size(39, 47);
            this.PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PictureBox1.TabIndex = 8;
            this.PictureBox1.TabStop = false;
            // 
            // FrmSettingSchedule
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new global::System.Drawing.Size(312, 96);
            this.ControlBox = false;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.lblText);
            this.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettingSchedule";
            this.ShowIcon = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通信情報設定中";
            ((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label _lblText;

        internal virtual Label lblText
        {
            get
            {
                return _lblText;
            }
            // The setter locks on the form instance, but reads are not locked.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblText = value;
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

        private void FrmSettingSchedule_Load(object sender, EventArgs e)
        {
            // The title and the label come from resources, which replace the designer's Japanese
            // defaults.
            Text = My.Resources.Resources.FrmSettingSchedule_Title;
            lblText.Text = My.Resources.Resources.FrmSettingSchedule_lblText;
        }

        private void FrmSettingSchedule_Shown(object sender, EventArgs e)
        {
            // The size is taken once the form is on screen and scaled, and making the minimum and
            // maximum equal to it keeps the window from being resized.
            this.MinimumSize = Size;
            this.MaximumSize = Size;
        }
    }
}
