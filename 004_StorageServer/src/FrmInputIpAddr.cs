/*
 * Asks the user for the data storage IP address and writes it into StorageServer.ini once a TCP
 * connection to it has worked. The text box starts with the address in Common and only accepts
 * digits, dots and backspace from typing. On OK, CheckInput and then CheckConnect run in that
 * order. Only when both pass is m_strIpAddr set and the dialog closed with DialogResult.OK; the
 * Cancel button closes it with Cancel and leaves m_strIpAddr untouched.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace StorageServer
{
    public partial class FrmInputIpAddr : global::System.Windows.Forms.Form
    {
        public FrmInputIpAddr()
        {
            Load += FrmInputIpAddr_Load;
            Shown += FrmInputIpAddr_Shown;
            InitializeComponent();
        }

        /// <summary>
        /// Set only on a successful OK, so callers should read it only after the dialog returns
        /// DialogResult.OK.
        /// </summary>
        public string m_strIpAddr;
        private void FrmInputIpAddr_Load(object sender, global::System.EventArgs e)
        {
            Text = My.Resources.Resources.FrmInputIpAddr_Title;
            lblIpAddr.Text = My.Resources.Resources.FrmInputIpAddr_lblIpAddr;
            btnOK.Text = My.Resources.Resources.FrmInputIpAddr_btnOk;
            btnCancel.Text = My.Resources.Resources.FrmInputIpAddr_btnCancel;
            txtIpAddr.Text = Common.cmn_strHttpIpAddr;
            btnOK.Focus();
        }

        private void btnOK_Click(object sender, global::System.EventArgs e)
        {
            // On either failure the dialog stays open and the text is selected, so the user can
            // type over it at once.
            if (!CheckInput(txtIpAddr.Text))
            {
                txtIpAddr.Focus();
                txtIpAddr.SelectAll();
                return;
            }

            if (!CheckConnect(txtIpAddr.Text))
            {
                txtIpAddr.Focus();
                txtIpAddr.SelectAll();
                return;
            }

            m_strIpAddr = txtIpAddr.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Rejects an empty string, then anything that is not only digits and dots. This is a
        /// character check only: "999..1" passes here and is left for CheckConnect to reject.
        /// </summary>
        private bool CheckInput(string strInput)
        {
            bool CheckInputRet = default;
            // IPアドレス入力のチェック
            try
            {
                if (Operators.CompareString(strInput, "", false) == 0)
                {
                    MessageBox.Show(My.Resources.Resources.FrmInputIpAddr_CheckInput_Err_NoInput, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(strInput, @"^[0-9.]+$"))
                {
                    MessageBox.Show(My.Resources.Resources.FrmInputIpAddr_CheckInput_Err_Input, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                MessageBox.Show(My.Resources.Resources.FrmInputIpAddr_CheckInput_Err + "\r\n" + exc.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                CheckInputRet = false;
                ProjectData.ClearProjectError();
                return CheckInputRet;
            }

            CheckInputRet = true;
            return CheckInputRet;
        }

        private bool CheckConnect(string strInput)
        {
            bool CheckConnectRet = default;
            // 接続チェック
            var objIpAddr = new TcpClient();
            try
            {
                // A numeric string is parsed here rather than looked up, and only the first
                // address returned is used. The port comes from Common.cmn_strHttpPort, so a
                // non-numeric value throws and lands in the catch.
                var ipHostInfo = System.Net.Dns.GetHostAddresses(strInput);
                var ipAddress = ipHostInfo[0];
                var ipEndPoint = new System.Net.IPEndPoint(ipAddress, Conversions.ToInteger(Common.cmn_strHttpPort));
                // A failed Connect throws, so most connection failures show the CheckConnect_Err
                // message from the catch rather than the Connected check below.
                objIpAddr.Connect(ipEndPoint);
                if (objIpAddr.Connected == false)
                {
                    MessageBox.Show(My.Resources.Resources.FrmInputIpAddr_CheckConnect_Err_Connect, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    objIpAddr.Close();
                    return false;
                }

                // storageserver.iniのIPアドレスを書き換え

                // XMLドキュメントのロード
                var doc = new System.Xml.XmlDocument();
                // The ini file is XML beside the executable, and the first init_setting/IpAddress
                // node is overwritten. A missing file or node throws into the catch, so
                // CheckConnect returns false even though the connection worked.
                string fileName = Application.StartupPath + @"\StorageServer.ini";
                doc.Load(fileName);

                // IPアドレスの書き換え
                doc.SelectNodes("/init_setting/IpAddress")[0].InnerText = strInput;
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                // The client is closed on this path as well, because the method returns early and
                // skips the Close at the end.
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                MessageBox.Show(My.Resources.Resources.FrmInputIpAddr_CheckConnect_Err + "\r\n" + exc.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                objIpAddr.Close();
                CheckConnectRet = false;
                ProjectData.ClearProjectError();
                return CheckConnectRet;
            }

            objIpAddr.Close();
            CheckConnectRet = true;
            return CheckConnectRet;
        }

        private void txtIpAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key other than a digit, dot or backspace is changed to '\0', which cancels it.
            // Pasted text is not filtered here; CheckInput rejects it later.
            if (!System.Text.RegularExpressions.Regex.IsMatch(Conversions.ToString(e.KeyChar), @"^[0-9.\b]+$"))
                e.KeyChar = '\0';
        }

        private void FrmInputIpAddr_Shown(object sender, EventArgs e)
        {
            TopMost = true;
            // Setting both limits to the current size stops the user from resizing the dialog.
            MinimumSize = Size;
            MaximumSize = Size;
        }
    }
}
