/*
 * Shows a data-collection status dialog and sends a data-collection setting to a logger over HTTP.
 * ShowDlg stores the request ID, name, comment and begin/finish times, then shows the form without
 * blocking. SetCollectionCondition reads those stored fields, builds an XML command, posts it to
 * data_logger.cgi at the address and port held in Common, and checks the reply. It leaves 0 or -1
 * in m_iRtnCode, so ShowDlg must run before it. The detail button opens FrmDetail with the same
 * stored fields, and the OK button sets m_bEndFlg and closes the form.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using StorageServer.My;
using StorageServer.My.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace StorageServer
{
	[DesignerGenerated]
	[ComVisible(false)]
	public class FrmDataCollectStatus : Form
	{
		private IContainer components;

		[AccessedThroughProperty("btnDetail")]
		private Button _btnDetail;

		[AccessedThroughProperty("lblDataCollectionStatus")]
		private Label _lblDataCollectionStatus;

		[AccessedThroughProperty("btnOK")]
		private Button _btnOK;

		/// <summary>
		/// These request fields stay empty strings until ShowDlg fills them, and both
		/// btnDetail_Click and SetCollectionCondition read them.
		/// </summary>
		private string m_strRequestID;

		private string m_strBukkenName;

		private string m_strComment;

		private string m_strBeginTime;

		private string m_strFinTime;

		/// <summary>
		/// Outcome of SetCollectionCondition: 0 when building, posting and checking the XML all
		/// succeed, and -1 on any failure or exception.
		/// </summary>
		public int m_iRtnCode;

		/// <summary>
		/// Only btnOK_Click sets this to true, so a caller can check it to see whether the user
		/// confirmed the dialog.
		/// </summary>
		public bool m_bEndFlg;

		public FrmDataCollectStatus()
		{
			base.Load += this.FrmDataCollectStatus_Load;
			base.Shown += this.FrmDataCollectStatus_Shown;
			m_strRequestID = "";
			m_strBukkenName = "";
			m_strComment = "";
			m_strBeginTime = "";
			m_strFinTime = "";
			m_iRtnCode = 0;
			m_bEndFlg = false;
			// InitializeComponent assigns the buttons through their properties, and those setters
			// attach the click handlers.
			InitializeComponent();
		}

		[DebuggerNonUserCode]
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

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.btnDetail = new System.Windows.Forms.Button();
			this.lblDataCollectionStatus = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnDetail
			// 
			this.btnDetail.Location = new System.Drawing.Point(39, 54);
			this.btnDetail.Name = "btnDetail";
			this.btnDetail.Size = new System.Drawing.Size(75, 23);
			this.btnDetail.TabIndex = 8;
			this.btnDetail.Text = "詳細表示";
			this.btnDetail.UseVisualStyleBackColor = true;
			// 
			// lblDataCollectionStatus
			// 
			this.lblDataCollectionStatus.AutoSize = true;
			this.lblDataCollectionStatus.Location = new System.Drawing.Point(12, 20);
			this.lblDataCollectionStatus.Name = "lblDataCollectionStatus";
			this.lblDataCollectionStatus.Size = new System.Drawing.Size(183, 12);
			this.lblDataCollectionStatus.TabIndex = 7;
			this.lblDataCollectionStatus.Text = "運転データ収集設定が完了しました。";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(120, 54);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// FrmDataCollectStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(207, 86);
			this.ControlBox = false;
			this.Controls.Add(this.btnDetail);
			this.Controls.Add(this.lblDataCollectionStatus);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDataCollectStatus";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "収集確認画面";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		internal virtual Button btnDetail
		{
			get
			{
				return _btnDetail;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detaching from the old button before attaching to the new one means a replaced
				// control never keeps a stale subscription, and the handler is attached only once.
				EventHandler value2 = btnDetail_Click;
				Button button = _btnDetail;
				if (button != null)
				{
					button.Click -= value2;
				}
				_btnDetail = value;
				button = _btnDetail;
				if (button != null)
				{
					button.Click += value2;
				}
			}
		}

		internal virtual Label lblDataCollectionStatus
		{
			get
			{
				return _lblDataCollectionStatus;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblDataCollectionStatus = value;
			}
		}

		internal virtual Button btnOK
		{
			get
			{
				return _btnOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = btnOK_Click;
				Button button = _btnOK;
				if (button != null)
				{
					button.Click -= value2;
				}
				_btnOK = value;
				button = _btnOK;
				if (button != null)
				{
					button.Click += value2;
				}
			}
		}

		private void FrmDataCollectStatus_Load(object sender, EventArgs e)
		{
			// These resource strings overwrite the texts that InitializeComponent set.
			Text = Resources.FrmDataCollectStatus_Title;
			lblDataCollectionStatus.Text = Resources.FrmDataCollectStatus_lblExec;
			btnOK.Text = Resources.FrmDataCollectStatus_btnOK;
			btnDetail.Text = Resources.FrmDataCollectStatus_btnDetail;
			// This class never shows the detail button or re-enables OK again, so those changes
			// must come from outside the form.
			btnDetail.Visible = false;
			btnOK.Enabled = false;
		}

		private void FrmDataCollectStatus_Shown(object sender, EventArgs e)
		{
			// Fixing the minimum and maximum sizes at first display, after layout and DPI scaling
			// have run, stops the user from resizing the form.
			MinimumSize = Size;
			MaximumSize = Size;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			m_bEndFlg = true;
			Close();
		}

		private void btnDetail_Click(object sender, EventArgs e)
		{
			FrmDetail frmDetail = new FrmDetail();
			frmDetail.lblRequestId.Text = m_strRequestID;
			frmDetail.lblBukkenName.Text = m_strBukkenName;
			frmDetail.lblComment.Text = m_strComment;
			frmDetail.lblBeginTime.Text = m_strBeginTime;
			frmDetail.lblFinTime.Text = m_strFinTime;
			frmDetail.ShowDialog();
		}

		public void ShowDlg(string strRequestID, string strBukkenName, string strComment, string strBeginTime, string strFinTime)
		{
			m_strRequestID = strRequestID;
			m_strBukkenName = strBukkenName;
			m_strComment = strComment;
			m_strBeginTime = strBeginTime;
			m_strFinTime = strFinTime;
			// Show is not modal, so this method returns at once and the form's Load handler runs
			// at this point.
			Show();
		}

		public void SetCollectionCondition()
		{
			try
			{
				Common common = new Common();
				string strDataCollectionXml = "";
				string strRes = "";
				string str = $"http://{Common.cmn_strHttpIpAddr}:{Common.cmn_strHttpPort}/data_logger.cgi";
				string cmn_strPost = Resources.FrmDataCollectStatus_SetCollectionCondition_Msg;
				// Each step runs only if the previous one succeeded, and the first failure sets
				// -1.
				if (!MakeDataCollection(m_strRequestID, m_strBeginTime, m_strFinTime, ref strDataCollectionXml))
				{
					m_iRtnCode = -1;
				}
				else if (!common.PostXml(cmn_strPost, str, strDataCollectionXml, ref strRes))
				{
					m_iRtnCode = -1;
				}
				else if (!ResponseDataCollection(strRes))
				{
					m_iRtnCode = -1;
				}
				else
				{
					m_iRtnCode = 0;
				}
			}
			catch (Exception ex)
			{
				// Exceptions from any step are reported in a message box and turned into -1 rather
				// than passed on to the caller.
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.FrmDataCollectStatus_SetCollectionCondition_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				m_iRtnCode = -1;
				ProjectData.ClearProjectError();
			}
		}

		private bool MakeDataCollection(string strRequestID, string strBeginTime, string strFinTime, ref string strDataCollectionXml)
		{
			StringWriter stringWriter = new SJISStringWriter();
			// WriteStartDocument declares the encoding of this underlying StringWriter.
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			try
			{
				string text = "";
				string text2 = "";
				// A time that contains any hyphen, such as "--", is sent as "?". Any other value
				// is passed through unchanged.
				if (Regex.IsMatch(strBeginTime, "[-]"))
				{
					text = "?";
				}
				else
				{
					text = strBeginTime;
				}
				if (Regex.IsMatch(strFinTime, "[-]"))
				{
					text2 = "?";
				}
				else
				{
					text2 = strFinTime;
				}
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("command");
				xmlTextWriter.WriteAttributeString("mode", "comp_info");
				xmlTextWriter.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
				xmlTextWriter.WriteStartElement("comp_info");
				xmlTextWriter.WriteStartElement("inform_seq");
				xmlTextWriter.WriteAttributeString("cmdtype", "set");
				xmlTextWriter.WriteAttributeString("num", "1");
				xmlTextWriter.WriteAttributeString("csv_dir", strRequestID);
				xmlTextWriter.WriteAttributeString("begin_time", text);
				xmlTextWriter.WriteAttributeString("fin_time", text2);
				xmlTextWriter.WriteEndElement();
				// WriteEndDocument closes the still-open comp_info and command elements.
				xmlTextWriter.WriteEndDocument();
				// Close flushes the writer before ToString reads the text.
				xmlTextWriter.Close();
				// The ref output is assigned only on success, so on failure the caller keeps its
				// original value.
				strDataCollectionXml = stringWriter.ToString();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.FrmDataCollectStatus_MakeDataCollection_Err, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				xmlTextWriter.Close();
				bool result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			return true;
		}

		private bool ResponseDataCollection(string strRes)
		{
			try
			{
				Common common = new Common();
				XmlDocument doc = new XmlDocument();
				// Success depends only on CheckResponse returning true, and the parsed document is
				// not inspected here.
				if (!common.CheckResponse(strRes, Resources.Common_ResponseRequestList_Err, ref doc))
				{
					m_iRtnCode = -1;
					return false;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.FrmDataCollectStatus_ResponseDataCollection_Err, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				m_iRtnCode = -1;
				ProjectData.ClearProjectError();
				return false;
			}
			return true;
		}
	}
}
