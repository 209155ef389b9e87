using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace StorageServer
{
    [DesignerGenerated]
    [ComVisible(false)]
    public class FrmDebug : Form
    {
        private IContainer components;

        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;
        [AccessedThroughProperty("txtHttpPort")]
        private TextBox _txtHttpPort;
        [AccessedThroughProperty("txtIpAddr")]
        private TextBox _txtIpAddr;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("txtPasswd")]
        private TextBox _txtPasswd;
        [AccessedThroughProperty("Label5")]
        private Label _Label5;
        [AccessedThroughProperty("txtUser")]
        private TextBox _txtUser;
        [AccessedThroughProperty("txtFtpPort")]
        private TextBox _txtFtpPort;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("Label4")]
        private Label _Label4;
        [AccessedThroughProperty("txtXmlPasswd")]
        private TextBox _txtXmlPasswd;
        [AccessedThroughProperty("Label6")]
        private Label _Label6;
        [AccessedThroughProperty("Button1")]
        private Button _Button1;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;
        [AccessedThroughProperty("GroupBox4")]
        private GroupBox _GroupBox4;
        [AccessedThroughProperty("txtTestCollectTime")]
        private TextBox _txtTestCollectTime;
        [AccessedThroughProperty("Label7")]
        private Label _Label7;
        [AccessedThroughProperty("txtFixedNum")]
        private TextBox _txtFixedNum;
        [AccessedThroughProperty("txtMultiReceiveTimeout")]
        private TextBox _txtMultiReceiveTimeout;
        [AccessedThroughProperty("Label8")]
        private Label _Label8;
        [AccessedThroughProperty("Label9")]
        private Label _Label9;

        public FrmDebug()
        {
            base.Shown += new EventHandler(FrmDebug_Shown);
            InitializeComponent();
        }

        // フォームはコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            GroupBox1 = new GroupBox();
            txtHttpPort = new TextBox();
            txtIpAddr = new TextBox();
            Label2 = new Label();
            Label1 = new Label();
            GroupBox2 = new GroupBox();
            txtPasswd = new TextBox();
            Label5 = new Label();
            txtUser = new TextBox();
            txtFtpPort = new TextBox();
            Label3 = new Label();
            Label4 = new Label();
            GroupBox3 = new GroupBox();
            txtXmlPasswd = new TextBox();
            Label6 = new Label();
            Button1 = new Button();
            Button2 = new Button();
            GroupBox4 = new GroupBox();
            txtTestCollectTime = new TextBox();
            Label7 = new Label();
            txtFixedNum = new TextBox();
            txtMultiReceiveTimeout = new TextBox();
            Label8 = new Label();
            Label9 = new Label();
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            GroupBox3.SuspendLayout();
            GroupBox4.SuspendLayout();
            SuspendLayout();
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(txtHttpPort);
            GroupBox1.Controls.Add(txtIpAddr);
            GroupBox1.Controls.Add(Label2);
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Location = new System.Drawing.Point(15, 22);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(313, 74);
            GroupBox1.TabIndex = 0;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "HTTP設定";
            // 
            // txtHttpPort
            // 
            txtHttpPort.Location = new System.Drawing.Point(154, 46);
            txtHttpPort.Name = "txtHttpPort";
            txtHttpPort.Size = new System.Drawing.Size(144, 19);
            txtHttpPort.TabIndex = 3;
            txtHttpPort.Text = "30000";
            // 
            // txtIpAddr
            // 
            txtIpAddr.Location = new System.Drawing.Point(154, 22);
            txtIpAddr.Name = "txtIpAddr";
            txtIpAddr.Size = new System.Drawing.Size(144, 19);
            txtIpAddr.TabIndex = 2;
            txtIpAddr.Text = "192.168.0.253";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(17, 49);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(57, 12);
            Label2.TabIndex = 1;
            Label2.Text = "ポート番号";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(17, 25);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(51, 12);
            Label1.TabIndex = 0;
            Label1.Text = "IPアドレス";
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(txtPasswd);
            GroupBox2.Controls.Add(Label5);
            GroupBox2.Controls.Add(txtUser);
            GroupBox2.Controls.Add(txtFtpPort);
            GroupBox2.Controls.Add(Label3);
            GroupBox2.Controls.Add(Label4);
            GroupBox2.Location = new System.Drawing.Point(15, 111);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new System.Drawing.Size(313, 101);
            GroupBox2.TabIndex = 1;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "FTP設定";
            // 
            // txtPasswd
            // 
            txtPasswd.Location = new System.Drawing.Point(154, 67);
            txtPasswd.Name = "txtPasswd";
            txtPasswd.Size = new System.Drawing.Size(144, 19);
            txtPasswd.TabIndex = 9;
            txtPasswd.Text = "ftp";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(17, 70);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(52, 12);
            Label5.TabIndex = 8;
            Label5.Text = "パスワード";
            // 
            // txtUser
            // 
            txtUser.Location = new System.Drawing.Point(154, 42);
            txtUser.Name = "txtUser";
            txtUser.Size = new System.Drawing.Size(144, 19);
            txtUser.TabIndex = 7;
            txtUser.Text = "ftp";
            // 
            // txtFtpPort
            // 
            txtFtpPort.Location = new System.Drawing.Point(154, 18);
            txtFtpPort.Name = "txtFtpPort";
            txtFtpPort.Size = new System.Drawing.Size(144, 19);
            txtFtpPort.TabIndex = 6;
            txtFtpPort.Text = "21";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new System.Drawing.Point(17, 45);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(47, 12);
            Label3.TabIndex = 5;
            Label3.Text = "ユーザ名";
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new System.Drawing.Point(17, 21);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(57, 12);
            Label4.TabIndex = 4;
            Label4.Text = "ポート番号";
            // 
            // GroupBox3
            // 
            GroupBox3.Controls.Add(txtXmlPasswd);
            GroupBox3.Controls.Add(Label6);
            GroupBox3.Location = new System.Drawing.Point(12, 225);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new System.Drawing.Size(316, 52);
            GroupBox3.TabIndex = 2;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "XML設定";
            // 
            // txtXmlPasswd
            // 
            txtXmlPasswd.Location = new System.Drawing.Point(157, 18);
            txtXmlPasswd.Name = "txtXmlPasswd";
            txtXmlPasswd.Size = new System.Drawing.Size(144, 19);
            txtXmlPasswd.TabIndex = 11;
            txtXmlPasswd.Text = "XML_PASSWORD_PLACEHOLDER";
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Location = new System.Drawing.Point(20, 21);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(52, 12);
            Label6.TabIndex = 10;
            Label6.Text = "パスワード";
            // 
            // Button1
            // 
            Button1.DialogResult = DialogResult.OK;
            Button1.Location = new System.Drawing.Point(172, 396);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(75, 23);
            Button1.TabIndex = 3;
            Button1.Text = "OK";
            Button1.UseVisualStyleBackColor = true;
            // 
            // Button2
            // 
            Button2.DialogResult = DialogResult.Cancel;
            Button2.Location = new System.Drawing.Point(253, 396);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(75, 23);
            Button2.TabIndex = 4;
            Button2.Text = "キャンセル";
            Button2.UseVisualStyleBackColor = true;
            // 
            // GroupBox4
            // 
            GroupBox4.Controls.Add(txtTestCollectTime);
            GroupBox4.Controls.Add(Label7);
            GroupBox4.Controls.Add(txtFixedNum);
            GroupBox4.Controls.Add(txtMultiReceiveTimeout);
            GroupBox4.Controls.Add(Label8);
            GroupBox4.Controls.Add(Label9);
            GroupBox4.Location = new System.Drawing.Point(12, 283);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.Size = new System.Drawing.Size(316, 101);
            GroupBox4.TabIndex = 10;
            GroupBox4.TabStop = false;
            GroupBox4.Text = "その他情報";
            // 
            // txtTestCollectTime
            // 
            txtTestCollectTime.Location = new System.Drawing.Point(157, 67);
            txtTestCollectTime.Name = "txtTestCollectTime";
            txtTestCollectTime.Size = new System.Drawing.Size(144, 19);
            txtTestCollectTime.TabIndex = 9;
            txtTestCollectTime.Text = "180000";
            // 
            // Label7
            // 
            Label7.AutoSize = true;
            Label7.Location = new System.Drawing.Point(17, 70);
            Label7.Name = "Label7";
            Label7.Size = new System.Drawing.Size(113, 12);
            Label7.TabIndex = 8;
            Label7.Text = "テスト収集時間(ミリ秒)";
            // 
            // txtFixedNum
            // 
            txtFixedNum.Location = new System.Drawing.Point(157, 42);
            txtFixedNum.Name = "txtFixedNum";
            txtFixedNum.Size = new System.Drawing.Size(144, 19);
            txtFixedNum.TabIndex = 7;
            txtFixedNum.Text = "3";
            // 
            // txtMultiReceiveTimeout
            // 
            txtMultiReceiveTimeout.Location = new System.Drawing.Point(157, 18);
            txtMultiReceiveTimeout.Name = "txtMultiReceiveTimeout";
            txtMultiReceiveTimeout.Size = new System.Drawing.Size(144, 19);
            txtMultiReceiveTimeout.TabIndex = 6;
            txtMultiReceiveTimeout.Text = "3";
            // 
            // Label8
            // 
            Label8.AutoSize = true;
            Label8.Location = new System.Drawing.Point(17, 45);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(125, 12);
            Label8.TabIndex = 5;
            Label8.Text = "収集可能時間取得定数";
            // 
            // Label9
            // 
            Label9.AutoSize = true;
            Label9.Location = new System.Drawing.Point(17, 21);
            Label9.Name = "Label9";
            Label9.Size = new System.Drawing.Size(134, 12);
            Label9.TabIndex = 4;
            Label9.Text = "連続フレーム決定時間(分)";
            // 
            // FrmDebug
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(341, 431);
            ControlBox = false;
            Controls.Add(GroupBox4);
            Controls.Add(Button2);
            Controls.Add(Button1);
            Controls.Add(GroupBox3);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmDebug";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "デバッグ値設定画面";
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            GroupBox2.ResumeLayout(false);
            GroupBox2.PerformLayout();
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            GroupBox4.ResumeLayout(false);
            GroupBox4.PerformLayout();
            ResumeLayout(false);
        }

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        internal virtual GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        internal virtual GroupBox GroupBox3
        {
            get
            {
                return _GroupBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        internal virtual TextBox txtHttpPort
        {
            get
            {
                return _txtHttpPort;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtHttpPort = value;
            }
        }

        internal virtual TextBox txtIpAddr
        {
            get
            {
                return _txtIpAddr;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtIpAddr = value;
            }
        }

        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        internal virtual TextBox txtPasswd
        {
            get
            {
                return _txtPasswd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtPasswd = value;
            }
        }

        internal virtual Label Label5
        {
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        internal virtual TextBox txtUser
        {
            get
            {
                return _txtUser;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtUser = value;
            }
        }

        internal virtual TextBox txtFtpPort
        {
            get
            {
                return _txtFtpPort;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtFtpPort = value;
            }
        }

        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        internal virtual TextBox txtXmlPasswd
        {
            get
            {
                return _txtXmlPasswd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtXmlPasswd = value;
            }
        }

        internal virtual Label Label6
        {
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        internal virtual Button Button1
        {
            get
            {
                return _Button1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Button1 = value;
            }
        }

        internal virtual Button Button2
        {
            get
            {
                return _Button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Button2 = value;
            }
        }

        internal virtual GroupBox GroupBox4
        {
            get
            {
                return _GroupBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        internal virtual TextBox txtTestCollectTime
        {
            get
            {
                return _txtTestCollectTime;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtTestCollectTime = value;
            }
        }

        internal virtual Label Label7
        {
            get
            {
                return _Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        internal virtual TextBox txtFixedNum
        {
            get
            {
                return _txtFixedNum;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtFixedNum = value;
            }
        }

        internal virtual TextBox txtMultiReceiveTimeout
        {
            get
            {
                return _txtMultiReceiveTimeout;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtMultiReceiveTimeout = value;
            }
        }

        internal virtual Label Label8
        {
            get
            {
                return _Label8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        internal virtual Label Label9
        {
            get
            {
                return _Label9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }

        private void FrmDebug_Shown(object sender, EventArgs e)
        {
            this.MinimumSize = Size;
            this.MaximumSize = Size;
        }
    }
}
