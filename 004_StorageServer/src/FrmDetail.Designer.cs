using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class FrmDetail : System.Windows.Forms.Form
    {

        // フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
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

        // メモ : 以下のプロシージャは Windows フォーム デザイナーで必要です。
        // Windows フォーム デザイナーを使用して変更できます。  
        // コード エディターを使って変更しないでください。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.lblComment = new System.Windows.Forms.Label();
            this.lblBukkenName = new System.Windows.Forms.Label();
            this.lblFinTime = new System.Windows.Forms.Label();
            this.lblBeginTime = new System.Windows.Forms.Label();
            this.lblRequestId = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblCommentTitle = new System.Windows.Forms.Label();
            this.lblBukkenTitle = new System.Windows.Forms.Label();
            this.lblReqTitle = new System.Windows.Forms.Label();
            this.lblFinTitle = new System.Windows.Forms.Label();
            this.lblBeginTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(123, 59);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(0, 12);
            this.lblComment.TabIndex = 29;
            // 
            // lblBukkenName
            // 
            this.lblBukkenName.AutoSize = true;
            this.lblBukkenName.Location = new System.Drawing.Point(123, 33);
            this.lblBukkenName.Name = "lblBukkenName";
            this.lblBukkenName.Size = new System.Drawing.Size(0, 12);
            this.lblBukkenName.TabIndex = 28;
            // 
            // lblFinTime
            // 
            this.lblFinTime.AutoSize = true;
            this.lblFinTime.Location = new System.Drawing.Point(123, 110);
            this.lblFinTime.Name = "lblFinTime";
            this.lblFinTime.Size = new System.Drawing.Size(0, 12);
            this.lblFinTime.TabIndex = 27;
            // 
            // lblBeginTime
            // 
            this.lblBeginTime.AutoSize = true;
            this.lblBeginTime.Location = new System.Drawing.Point(121, 83);
            this.lblBeginTime.Name = "lblBeginTime";
            this.lblBeginTime.Size = new System.Drawing.Size(0, 12);
            this.lblBeginTime.TabIndex = 26;
            // 
            // lblRequestId
            // 
            this.lblRequestId.AutoSize = true;
            this.lblRequestId.Location = new System.Drawing.Point(121, 9);
            this.lblRequestId.Name = "lblRequestId";
            this.lblRequestId.Size = new System.Drawing.Size(0, 12);
            this.lblRequestId.TabIndex = 25;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(360, 138);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // lblCommentTitle
            // 
            this.lblCommentTitle.AutoSize = true;
            this.lblCommentTitle.Location = new System.Drawing.Point(12, 59);
            this.lblCommentTitle.Name = "lblCommentTitle";
            this.lblCommentTitle.Size = new System.Drawing.Size(44, 12);
            this.lblCommentTitle.TabIndex = 23;
            this.lblCommentTitle.Text = "コメント：";
            // 
            // lblBukkenTitle
            // 
            this.lblBukkenTitle.AutoSize = true;
            this.lblBukkenTitle.Location = new System.Drawing.Point(12, 33);
            this.lblBukkenTitle.Name = "lblBukkenTitle";
            this.lblBukkenTitle.Size = new System.Drawing.Size(47, 12);
            this.lblBukkenTitle.TabIndex = 22;
            this.lblBukkenTitle.Text = "物件名：";
            // 
            // lblReqTitle
            // 
            this.lblReqTitle.AutoSize = true;
            this.lblReqTitle.Location = new System.Drawing.Point(12, 9);
            this.lblReqTitle.Name = "lblReqTitle";
            this.lblReqTitle.Size = new System.Drawing.Size(63, 12);
            this.lblReqTitle.TabIndex = 21;
            this.lblReqTitle.Text = "リクエストID：";
            // 
            // lblFinTitle
            // 
            this.lblFinTitle.AutoSize = true;
            this.lblFinTitle.Location = new System.Drawing.Point(12, 111);
            this.lblFinTitle.Name = "lblFinTitle";
            this.lblFinTitle.Size = new System.Drawing.Size(85, 12);
            this.lblFinTitle.TabIndex = 20;
            this.lblFinTitle.Text = "モニタ終了日時：";
            // 
            // lblBeginTitle
            // 
            this.lblBeginTitle.AutoSize = true;
            this.lblBeginTitle.Location = new System.Drawing.Point(12, 83);
            this.lblBeginTitle.Name = "lblBeginTitle";
            this.lblBeginTitle.Size = new System.Drawing.Size(85, 12);
            this.lblBeginTitle.TabIndex = 19;
            this.lblBeginTitle.Text = "モニタ開始日時：";
            // 
            // FrmDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(443, 169);
            this.ControlBox = false;
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblBukkenName);
            this.Controls.Add(this.lblFinTime);
            this.Controls.Add(this.lblBeginTime);
            this.Controls.Add(this.lblRequestId);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblCommentTitle);
            this.Controls.Add(this.lblBukkenTitle);
            this.Controls.Add(this.lblReqTitle);
            this.Controls.Add(this.lblFinTitle);
            this.Controls.Add(this.lblBeginTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDetail";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "詳細";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [AccessedThroughProperty("lblComment")]
        private System.Windows.Forms.Label _lblComment;

        internal virtual System.Windows.Forms.Label lblComment
        {
            get
            {
                return _lblComment;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblComment = value;
            }
        }

        [AccessedThroughProperty("lblBukkenName")]
        private System.Windows.Forms.Label _lblBukkenName;

        internal virtual System.Windows.Forms.Label lblBukkenName
        {
            get
            {
                return _lblBukkenName;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblBukkenName = value;
            }
        }

        [AccessedThroughProperty("lblFinTime")]
        private System.Windows.Forms.Label _lblFinTime;

        internal virtual System.Windows.Forms.Label lblFinTime
        {
            get
            {
                return _lblFinTime;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFinTime = value;
            }
        }

        [AccessedThroughProperty("lblBeginTime")]
        private System.Windows.Forms.Label _lblBeginTime;

        internal virtual System.Windows.Forms.Label lblBeginTime
        {
            get
            {
                return _lblBeginTime;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblBeginTime = value;
            }
        }

        [AccessedThroughProperty("lblRequestId")]
        private System.Windows.Forms.Label _lblRequestId;

        internal virtual System.Windows.Forms.Label lblRequestId
        {
            get
            {
                return _lblRequestId;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblRequestId = value;
            }
        }

        [AccessedThroughProperty("btnClose")]
        private System.Windows.Forms.Button _btnClose;

        internal virtual System.Windows.Forms.Button btnClose
        {
            get
            {
                return _btnClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.btnClose_Click;
                if (_btnClose is object)
                {
                    _btnClose.Click -= handler;
                }

                _btnClose = value;
                if (_btnClose is object)
                {
                    _btnClose.Click += handler;
                }
            }
        }

        [AccessedThroughProperty("lblCommentTitle")]
        private System.Windows.Forms.Label _lblCommentTitle;

        internal virtual System.Windows.Forms.Label lblCommentTitle
        {
            get
            {
                return _lblCommentTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCommentTitle = value;
            }
        }

        [AccessedThroughProperty("lblBukkenTitle")]
        private System.Windows.Forms.Label _lblBukkenTitle;

        internal virtual System.Windows.Forms.Label lblBukkenTitle
        {
            get
            {
                return _lblBukkenTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblBukkenTitle = value;
            }
        }

        [AccessedThroughProperty("lblReqTitle")]
        private System.Windows.Forms.Label _lblReqTitle;

        internal virtual System.Windows.Forms.Label lblReqTitle
        {
            get
            {
                return _lblReqTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblReqTitle = value;
            }
        }

        [AccessedThroughProperty("lblFinTitle")]
        private System.Windows.Forms.Label _lblFinTitle;

        internal virtual System.Windows.Forms.Label lblFinTitle
        {
            get
            {
                return _lblFinTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFinTitle = value;
            }
        }

        [AccessedThroughProperty("lblBeginTitle")]
        private System.Windows.Forms.Label _lblBeginTitle;

        internal virtual System.Windows.Forms.Label lblBeginTitle
        {
            get
            {
                return _lblBeginTitle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblBeginTitle = value;
            }
        }
    }
}
