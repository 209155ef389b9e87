using Microsoft.VisualBasic.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class FrmInputIpAddr : global::System.Windows.Forms.Form
    {
        // フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Windows フォーム デザイナーで必要です
        private global::System.ComponentModel.IContainer components;

        // メモ: 以下のプロシージャは Windows フォーム デザイナーで必要です
        // Windows フォーム デザイナーを使って変更できます。  
        // コード エディターを使って変更しないでください。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            btnCancel = new global::System.Windows.Forms.Button();
            btnOK = new global::System.Windows.Forms.Button();
            txtIpAddr = new global::System.Windows.Forms.TextBox();
            lblIpAddr = new global::System.Windows.Forms.Label();
            SuspendLayout();
            btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new global::System.Drawing.Point(164, 61);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new global::System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "キャンセル";
            btnCancel.UseVisualStyleBackColor = true;
            btnOK.Location = new global::System.Drawing.Point(83, 61);
            btnOK.Name = "btnOK";
            btnOK.Size = new global::System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            txtIpAddr.ImeMode = global::System.Windows.Forms.ImeMode.Disable;
            txtIpAddr.Location = new global::System.Drawing.Point(14, 35);
            txtIpAddr.Name = "txtIpAddr";
            txtIpAddr.Size = new global::System.Drawing.Size(225, 19);
            txtIpAddr.TabIndex = 1;
            lblIpAddr.AutoSize = true;
            lblIpAddr.Location = new global::System.Drawing.Point(12, 10);
            lblIpAddr.Name = "lblIpAddr";
            lblIpAddr.Size = new global::System.Drawing.Size(227, 12);
            lblIpAddr.TabIndex = 4;
            lblIpAddr.Text = "データストレージのIPアドレスを入力してください。";
            AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new global::System.Drawing.Size(255, 90);
            ControlBox = false;
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(txtIpAddr);
            Controls.Add(lblIpAddr);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmInputIpAddr";
            ShowIcon = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "IPアドレス入力画面";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual global::System.Windows.Forms.Button btnCancel
        {
            get => _btnCancel;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _btnCancel = value;
        }

        private global::System.Windows.Forms.Button _btnCancel;
        internal virtual global::System.Windows.Forms.Button btnOK
        {
            get => _btnOK;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_btnOK != null)
                {
                    _btnOK.Click -= btnOK_Click;
                }

                _btnOK = value;
                if (_btnOK != null)
                {
                    _btnOK.Click += btnOK_Click;
                }
            }
        }

        private global::System.Windows.Forms.Button _btnOK;
        internal virtual global::System.Windows.Forms.TextBox txtIpAddr
        {
            get => _txtIpAddr;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.Windows.Forms.KeyPressEventHandler obj = txtIpAddr_KeyPress;
                if (_txtIpAddr != null)
                {
                    _txtIpAddr.KeyPress -= obj;
                }

                _txtIpAddr = value;
                if (_txtIpAddr != null)
                {
                    _txtIpAddr.KeyPress += obj;
                }
            }
        }

        private global::System.Windows.Forms.TextBox _txtIpAddr;
        internal virtual global::System.Windows.Forms.Label lblIpAddr
        {
            get => _lblIpAddr;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set => _lblIpAddr = value;
        }

        private global::System.Windows.Forms.Label _lblIpAddr;
    }
}
