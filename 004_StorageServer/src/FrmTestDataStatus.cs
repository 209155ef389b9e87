/*
 * Drives a test data collection run against the data storage and then hands over to a
 * FrmDataCollectStatus form. ShowDlg stores the request details and shows this form modelessly.
 * StartTestData builds an XML start command, posts it over HTTP, checks the reply, waits the
 * configured collection time and stops the monitor, and sets m_iRtnCode to -1 on any failure.
 * Clicking OK either closes at once on -1 or shows the collect-status form, runs its condition
 * setting on a worker thread and waits for that form to finish.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.VisualBasic.CompilerServices;
using System.Threading;
using System.IO;
using System.Xml;

namespace StorageServer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class FrmTestDataStatus : Form
    {
        public FrmTestDataStatus() : base()
        {
            Load += new global::System.EventHandler(FrmTestDataStatus_Load);
            Shown += new global::System.EventHandler(FrmTestDataStatus_Shown);
            // Every string starts empty and the return code starts at 0, so a run with no failure
            // reports 0.
            m_strRequestID = "";
            m_strBukkenName = "";
            m_strComment = "";
            m_strBeginTime = "";
            m_strFinTime = "";
            m_iRtnCode = 0;
            m_bEndFlg = false;
            InitializeComponent();
        }
        // フォームはコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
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
        // メモ: 以下のプロシージャは、Windows フォーム デザイナーで必要ですです。
        // Windows フォーム デザイナーを使用して変更できます。  
        // コード エディターを使用して変更しないでください。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.lblTestDataStatus = new global::System.Windows.Forms.Label();
            this.btnOK = new global::System.Windows.Forms.Button();
            this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
            this.SuspendLayout();
            // 
            // lblTestDataStatus
            // 
            this.lblTestDataStatus.AutoSize = true;
            this.lblTestDataStatus.Location = new global::System.Drawing.Point(12, 20);
            this.lblTestDataStatus.Name = "lblTestDataStatus";
            this.lblTestDataStatus.Size = new global::System.Drawing.Size(185, 12);
            this.lblTestDataStatus.TabIndex = 4;
            this.lblTestDataStatus.Text = "テストデータ収集設定が完了しました。";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new global::System.Drawing.Point(120, 54);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new global::System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // FrmTestDataStatus
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new global::System.Drawing.Size(207, 86);
            this.ControlBox = false;
            this.Controls.Add(this.lblTestDataStatus);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTestDataStatus";
            this.ShowIcon = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "テストデータ収集確認画面";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private Label _lblTestDataStatus;

        internal virtual Label lblTestDataStatus
        {
            get
            {
                return _lblTestDataStatus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTestDataStatus = value;
            }
        }

        private Button _btnOK;

        internal virtual Button btnOK
        {
            get
            {
                return _btnOK;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnOK = value;
            }
        }

        string m_strRequestID;        // リクエストID（テストデータ格納フォルダ名）
        string m_strBukkenName;       // 物件名
        string m_strComment;          // 備考
        string m_strBeginTime;        // 収集予定開始時刻
        string m_strFinTime;          // 収集予定終了時刻
        /// <summary>
        /// After OK, this holds whatever code FrmDataCollectStatus reported, or -1 if anything
        /// failed.
        /// </summary>
        public int m_iRtnCode;       // データ収集確認画面からの戻り値
        /// <summary>
        /// This is set to true on every exit path of btnOK_Click.
        /// </summary>
        public bool m_bEndFlg;       // 処理終了フラグ

        private void FrmTestDataStatus_Load(object sender, EventArgs e)
        {
            this.Text = My.Resources.Resources.FrmTestDataStatus_Title;
            lblTestDataStatus.Text = My.Resources.Resources.FrmTestDataStatus_lblExec;
            btnOK.Text = My.Resources.Resources.FrmTestDataStatus_btnOK;
            // OK stays disabled until setDialogOK or setDialogNG enables it.
            btnOK.Enabled = false;
        }

        private void FrmTestDataStatus_Shown(object sender, EventArgs e)
        {
            this.MinimumSize = Size;
            this.MaximumSize = Size;
        }


        //*********************************************************************
        // 関 数 名  ：btnOK_Click
        // 機能概要   ：OKボタン処理
        // 引数       ：sender，e
        // 戻り値     : 
        // 備 考      ：
        //*********************************************************************
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                FrmDataCollectStatus f = new FrmDataCollectStatus();

                // 取得ボタンの「中止」が押下されている場合（データストレージにてテストデータ停止ができなかった場合の処理）
                if (m_iRtnCode == -1)
                {
                    this.Close();       // 自分を閉じる
                    this.m_bEndFlg = true;     // 取得ボタンの処理終了状態にする
                    return;             // 処理終了
                }

                // Hiding rather than closing keeps this form and its fields alive while the
                // collect-status form is on screen.
                this.Hide();       // 自分を非表示

                f.ShowDlg(m_strRequestID, m_strBukkenName, m_strComment, m_strBeginTime, m_strFinTime);  // データ収集確認画面表示

                // 別スレッドで通信、処理を行い、終了までOKボタンを押下不可
                System.Threading.Thread t = new System.Threading.Thread(f.SetCollectionCondition);
                t.IsBackground = true;
                t.Start();
                // Join blocks the UI thread until SetCollectionCondition returns, so neither form
                // handles input or repaints in the meantime; the worker is a background thread, so
                // it would not keep the process alive on exit.
                t.Join();

                // For example, if SetCollectionCondition leaves 0, the OK text and the detail
                // button appear, while any other value, such as -1, shows the NG text without the
                // detail button.
                m_iRtnCode = f.m_iRtnCode;

                // 設定結果によって表示を変更
                if (m_iRtnCode == 0)
                {
                    f.lblDataCollectionStatus.Text = My.Resources.Resources.FrmDataCollectStatus_lblOK;
                    f.btnDetail.Visible = true;
                }
                else
                {
                    f.lblDataCollectionStatus.Text = My.Resources.Resources.FrmDataCollectStatus_lblNG;
                }
                // OK is enabled in both outcomes so the user can act on the collect-status form,
                // and the loop below waits on that form's end flag.
                f.btnOK.Enabled = true;

                do
                {
                    // DoEvents runs a nested message loop that keeps both forms responsive while
                    // polling the other form's m_bEndFlg, and the loop only ends once that flag
                    // turns true.
                    System.Windows.Forms.Application.DoEvents();
                }
                while ((f.m_bEndFlg == false));

                // The code is read again because the collect-status form may have changed it after
                // the user acted.
                m_iRtnCode = f.m_iRtnCode;
                this.m_bEndFlg = true;     // 取得ボタンの処理終了状態にする
                this.Close();       // 自分を閉じる
            }
            catch (Exception ex)
            {
                // Any exception still leaves m_iRtnCode and m_bEndFlg reporting a failed but
                // finished run.
                MessageBox.Show(My.Resources.Resources.FrmTestDataStatus_ERR + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_iRtnCode = -1;
                this.m_bEndFlg = true;
                this.Close();       // 自分を閉じる
            }
        }


        /// <summary>
        /// The values are stored before Show so the OK handler can pass them on, and Show returns
        /// at once, so the caller continues while the form is open.
        /// </summary>
        public void ShowDlg(string strRequestID, string strBukkenName, string strComment, string strBeginTime, string strFinTime)
        {
            m_strRequestID = strRequestID;
            m_strBukkenName = strBukkenName;
            m_strComment = strComment;
            m_strBeginTime = strBeginTime;
            m_strFinTime = strFinTime;
            this.Show();
        }


        public void StartTestData()
        {
            try
            {
                Common cmn = new Common();

                // Each step below returns at the first failure with m_iRtnCode set to -1. On full
                // success the code is left untouched.
                string strTxt = "";
                string strRes = "";
                string strPostUrl = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strMsg = My.Resources.Resources.FrmTestDataStatus_StartTestData_Msg;

                //****************************************
                //データストレージにテストデータの命令を送る
                //****************************************
                //テストデータ開始命令を作る
                if (!MakeStartTestData(m_strRequestID, ref strTxt))
                {
                    m_iRtnCode = -1;
                    return;
                }
                //テストデータ開始命令を送る
                if (!cmn.PostXml(strMsg, strPostUrl, strTxt, ref strRes))
                {
                    m_iRtnCode = -1;
                    return;
                }
                //送った命令のレスポンスを受け取る
                if (!ResponseStartTestData(strRes))
                {
                    m_iRtnCode = -1;
                    return;
                }
                //データストレージに設定しましたので、収集時間をとる
                if (!StopTestData())
                {
                    m_iRtnCode = -1;
                    return;
                }
            }
            catch (Exception exception)
            {
                // Exceptions that the step methods do not handle themselves end here with a
                // message box and the failure code.
                MessageBox.Show(My.Resources.Resources.FrmTestDataStatus_StartTestData_Err + "\r\n" + exception.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_iRtnCode = -1;
            }
        }



        private void setDialogOK()
        {
            // This shows the success text and unlocks OK, which the Load handler disabled.
            lblTestDataStatus.Text = My.Resources.Resources.FrmTestDataStatus_lblOK;
            btnOK.Enabled = true;
        }

        private void setDialogNG()
        {
            lblTestDataStatus.Text = My.Resources.Resources.FrmTestDataStatus_lblNG;
             btnOK.Enabled = true;
        }

        public void setTestTextMain(string txt)
        {
            lblTestDataStatus.Text = txt;
        }

        /**
             *データストレージをstopする
             * 1.収集時間を待つ
             * 2.モニタをとめる
             *
             * @return 実行結果。正常時:true、異常時:false
             */
        private bool StopTestData()
        {
            try
            {
                Common cmn = new Common();

                // cmn_strTestCollectTime is parsed as milliseconds, so "5000" blocks the calling
                // thread for 5 s; non-numeric text throws FormatException, which the catch turns
                // into a message and false.
                Thread.Sleep(int.Parse(Common.cmn_strTestCollectTime));
                if (!cmn.StopMonitor())
                    return false;
                // After StopMonitor succeeds, a fixed 3 s pause (3 * 1000 ms) follows before
                // success is reported.
                Thread.Sleep(3 * 1000);
            }
            catch (Exception exception)
            {
                MessageBox.Show(My.Resources.Resources.FrmTestDataStatus_StopTestData_Err + "\r\n" + exception.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private bool MakeStartTestData(string strRequestID, ref string strTxt)
        {
            // XmlTextWriter writes into this SJISStringWriter, and the text is read back with
            // ToString after Close.
            StringWriter writer = new SJISStringWriter();
            XmlTextWriter xmltextwriter = new XmlTextWriter(writer);
            try
            {
                xmltextwriter.WriteStartDocument();
                // The result is a command element with mode comp_info and passwd from settings,
                // holding comp_info, which holds one inform_seq that sets csv_dir to the request
                // ID, with begin_time and fin_time of "?".
                xmltextwriter.WriteStartElement("command");
                xmltextwriter.WriteAttributeString("mode", "comp_info");
                xmltextwriter.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                xmltextwriter.WriteStartElement("comp_info");

                xmltextwriter.WriteStartElement("inform_seq");
                xmltextwriter.WriteAttributeString("cmdtype", "set");
                xmltextwriter.WriteAttributeString("num", "1");
                xmltextwriter.WriteAttributeString("csv_dir", strRequestID);
                xmltextwriter.WriteAttributeString("begin_time", "?");
                xmltextwriter.WriteAttributeString("fin_time", "?");
                xmltextwriter.WriteEndElement();

                // WriteEndDocument closes the still-open comp_info and command elements, and Close
                // flushes the writer, so the text is complete before ToString reads it.
                xmltextwriter.WriteEndDocument();
                xmltextwriter.Close();
                strTxt = writer.ToString();
            }
            catch (Exception)
            {
                MessageBox.Show(My.Resources.Resources.FrmTestDataStatus_MakeStartTestData_Err, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // On failure strTxt keeps the caller's value.
                xmltextwriter.Close();
                return false;
            }
            return true;
        }

        private bool ResponseStartTestData(string strRes)
        {
            try
            {
                Common cCommon = new Common();

                // Common.CheckResponse is given the reply and the resource error text, and a false
                // result from it is passed straight back.
                XmlDocument xmlRes = new XmlDocument();

                // レスポンスファイルのチェック
                if (!cCommon.CheckResponse(strRes, My.Resources.Resources.FrmTestDataStatus_ResponseStartTestData_Err, ref xmlRes))
                {
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(My.Resources.Resources.FrmTestDataStatus_ResponseStartTestData_Err, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
    }
}
