using Microsoft.VisualBasic.CompilerServices;
using StorageServer.My.Resources;
using System.Runtime.CompilerServices;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class FrmDriveCondition : System.Windows.Forms.Form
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
            this.btnDetail = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnCollect = new System.Windows.Forms.Button();
            this.lblDriveCondition = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new System.Drawing.Point(22, 51);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(75, 23);
            this.btnDetail.TabIndex = 1;
            this.btnDetail.Text = "詳細表示";
            this.btnDetail.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(265, 51);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(184, 51);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "モニタ停止";
            this.btnStop.UseVisualStyleBackColor = true;
            // 
            // btnCollect
            // 
            this.btnCollect.Location = new System.Drawing.Point(103, 51);
            this.btnCollect.Name = "btnCollect";
            this.btnCollect.Size = new System.Drawing.Size(75, 23);
            this.btnCollect.TabIndex = 2;
            this.btnCollect.Text = "収集確認";
            this.btnCollect.UseVisualStyleBackColor = true;
            // 
            // lblDriveCondition
            // 
            this.lblDriveCondition.AutoSize = true;
            this.lblDriveCondition.Location = new System.Drawing.Point(67, 21);
            this.lblDriveCondition.Name = "lblDriveCondition";
            this.lblDriveCondition.Size = new System.Drawing.Size(229, 12);
            this.lblDriveCondition.TabIndex = 5;
            this.lblDriveCondition.Text = "データストレージ装置がデータ収集処理中です。";
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = Resources.Icon_155;
            this.PictureBox1.Location = new System.Drawing.Point(21, 6);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(40, 39);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PictureBox1.TabIndex = 6;
            this.PictureBox1.TabStop = false;
            // 
            // FrmDriveCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(358, 80);
            this.ControlBox = false;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.btnDetail);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnCollect);
            this.Controls.Add(this.lblDriveCondition);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDriveCondition";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運転状態確認画面";
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [AccessedThroughProperty("btnDetail")]
        private System.Windows.Forms.Button _btnDetail;

        internal virtual System.Windows.Forms.Button btnDetail
        {
            get
            {
                return _btnDetail;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.btnDetail_Click;
                if (_btnDetail is object)
                {
                    _btnDetail.Click -= handler;
                }

                _btnDetail = value;
                if (_btnDetail is object)
                {
                    _btnDetail.Click += handler;
                }
            }
        }

        [AccessedThroughProperty("btnCancel")]
        private System.Windows.Forms.Button _btnCancel;

        internal virtual System.Windows.Forms.Button btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnCancel = value;
            }
        }

        [AccessedThroughProperty("btnStop")]
        private System.Windows.Forms.Button _btnStop;

        internal virtual System.Windows.Forms.Button btnStop
        {
            get
            {
                return _btnStop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.btnStop_Click;
                if (_btnStop is object)
                {
                    _btnStop.Click -= handler;
                }

                _btnStop = value;
                if (_btnStop is object)
                {
                    _btnStop.Click += handler;
                }
            }
        }

        [AccessedThroughProperty("btnCollect")]
        private System.Windows.Forms.Button _btnCollect;

        internal virtual System.Windows.Forms.Button btnCollect
        {
            get
            {
                return _btnCollect;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = this.btnCollect_Click;
                if (_btnCollect is object)
                {
                    _btnCollect.Click -= handler;
                }

                _btnCollect = value;
                if (_btnCollect is object)
                {
                    _btnCollect.Click += handler;
                }
            }
        }

        [AccessedThroughProperty("lblDriveCondition")]
        private System.Windows.Forms.Label _lblDriveCondition;

        internal virtual System.Windows.Forms.Label lblDriveCondition
        {
            get
            {
                return _lblDriveCondition;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDriveCondition = value;
            }
        }

        [AccessedThroughProperty("PictureBox1")]
        private System.Windows.Forms.PictureBox _PictureBox1;

        internal virtual System.Windows.Forms.PictureBox PictureBox1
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
    }
}
