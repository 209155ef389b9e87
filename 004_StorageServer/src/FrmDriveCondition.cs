/*
 * Modal choice dialog. The caller opens it through ShowDlg with an IP address, request ID and
 * monitor times, then reads m_iRtn after it closes. Detail looks up the property name and comment
 * with Common.GetDetail and shows them in FrmDetail. Stop asks FrmStopConfirm and, on Yes, calls
 * Common.StopMonitor. Collect only records its choice. Cancel closes the dialog through its
 * DialogResult without touching m_iRtn.
 */
using Microsoft.VisualBasic;
using StorageServer.My.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StorageServer
{
    public partial class FrmDriveCondition
    {
        // 戻り値
        public int m_iRtn;
        // IPアドレス
        public string m_strIpAddr;
        // リクエストID
        public string m_strRequestId;
        // モニタ開始日時
        public string m_strBeginTime;
        // モニタ終了日時
        public string m_strFinTime;

        public FrmDriveCondition()
        {
            Load += FrmDriveCondition_Load;
            Shown += FrmDriveCondition_Shown;
            // The result code starts at 0 and the strings start empty until ShowDlg stores the
            // caller's values.
            m_iRtn = 0;
            m_strIpAddr = "";
            m_strRequestId = "";
            m_strBeginTime = "";
            m_strFinTime = "";
            InitializeComponent();
        }

        private void FrmDriveCondition_Load(object sender, EventArgs e)
        {
            this.Text = Resources.FrmDriveCondition_Title;
            lblDriveCondition.Text = Resources.FrmDriveCondition_lblDriveCondition;
            btnDetail.Text = Resources.FrmDriveCondition_btnDetail;
            btnCollect.Text = Resources.FrmDriveCondition_btnCollect;
            btnStop.Text = Resources.FrmDriveCondition_btnStop;
            btnCancel.Text = Resources.FrmDriveCondition_btnCancel;
        }

        private void FrmDriveCondition_Shown(object sender, EventArgs e)
        {
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            try
            {
                var common = new Common();
                var form = new FrmDetail();
                string strBukkenName = "";
                string strComment = "";

                // GetDetail fills both strings by reference. On false, no detail form appears,
                // this dialog stays open and m_iRtn is left at -1.
                if (!common.GetDetail(m_strRequestId, ref strBukkenName, ref strComment))
                {
                    m_iRtn = -1;
                    return;
                }

                form.lblRequestId.Text = m_strRequestId;
                form.lblBukkenName.Text = strBukkenName;
                form.lblComment.Text = strComment;
                form.lblBeginTime.Text = m_strBeginTime;
                form.lblFinTime.Text = m_strFinTime;
                // The detail form is modal, so this dialog waits until it is closed.
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                // The error is reported with its message, but the dialog stays open. m_iRtn
                // becomes -1, so a later Cancel still returns -1.
                MessageBox.Show(Resources.FrmDriveCondition_Err_Detail + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_iRtn = -1;
                return;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                var common = new Common();
                var frmConfirmDlg = new FrmStopConfirm();

                frmConfirmDlg.ShowDialog();

                // Only Yes goes on. Any other answer leaves this dialog open and m_iRtn unchanged.
                if (frmConfirmDlg.DialogResult == DialogResult.Yes)
                {
                    // Both branches close with DialogResult.OK, so the caller tells them apart by
                    // m_iRtn: -1 when StopMonitor returns false, 2 when it succeeds.
                    if (!common.StopMonitor())
                    {
                        m_iRtn = -1;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        m_iRtn = 2;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the detail path, an error here also closes the dialog, with m_iRtn set to
                // -1.
                MessageBox.Show(Resources.FrmDriveCondition_Err_Stop + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_iRtn = -1;
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
        }

        private void btnCollect_Click(object sender, EventArgs e)
        {
            // Code 4 tells the caller that collection was chosen. No work is done here.
            m_iRtn = 4;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void ShowDlg(string strIpAddr, string strRequestId, string strBeginTime, string strFinTime)
        {
            // The values are stored before ShowDialog so the detail handler can read them while
            // the dialog is open.
            m_strIpAddr = strIpAddr;
            m_strRequestId = strRequestId;
            m_strBeginTime = strBeginTime;
            m_strFinTime = strFinTime;

            // This blocks until the dialog closes; after that, m_iRtn holds the outcome.
            this.ShowDialog();
        }
    }
}
