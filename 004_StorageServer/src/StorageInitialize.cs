/*
 * Runs the startup exchange with the device behind data_logger.cgi. After reading the init
 * settings, it asks the user for an IP address. It then posts XML commands over HTTP to that
 * address and decides whether any request ID has a sequence that is on or starts later.
 * ExecInitialize calls CheckVersion, GetRequestIdList and CheckDrvCondition in that order; each
 * Make method builds a command document and each Response method parses the reply. The address is
 * shared through the static Common.cmn_strHttpIpAddr, so it must be set before any request is
 * posted. Each method catches exceptions, shows a message box and returns a failure value.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using StorageServer.My.Resources;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace StorageServer
{
	public class StorageInitialize
	{
		/// <summary>
		/// Address typed into FrmInputIpAddr, later handed to FrmDriveCondition.ShowDlg.
		/// </summary>
		public string m_strIpAddr;

		public Common m_cmn;

		public StorageInitialize()
		{
			m_cmn = new Common();
		}

		/// <summary>
		/// Returns -1 on any failure, 3 when either dialog is cancelled, 0 when no request ID has a
		/// sequence on or still ahead, and FrmDriveCondition.m_iRtn when that dialog is confirmed.
		/// </summary>
		public int ExecInitialize(bool bConnectFlg)
		{
			// Stays 0 if a dialog closes with a result other than OK or Cancel.
			int result = default(int);
			try
			{
				Common common = new Common();
				if (!common.ReadInitSetting())
				{
					result = -1;
				}
				else
				{
					FrmInputIpAddr frmInputIpAddr = new FrmInputIpAddr();
					FrmDriveCondition frmDriveCondition = new FrmDriveCondition();
					int iCondition = 0;
					string strRequestId = "";
					string strBeginTime = "";
					string strFinTime = "";
					string strVersion = "";
					// ShowDialog blocks until the form closes, so DialogResult below holds the
					// user's choice.
					frmInputIpAddr.ShowDialog();
					frmInputIpAddr.btnOK.Focus();
					Application.DoEvents();
					if (frmInputIpAddr.DialogResult == DialogResult.Cancel)
					{
						result = 3;
					}
					else if (frmInputIpAddr.DialogResult == DialogResult.OK)
					{
						// The requests below build their URL from Common.cmn_strHttpIpAddr and
						// cmn_strHttpPort, so the address typed in the dialog goes there too.
						m_strIpAddr = frmInputIpAddr.m_strIpAddr;
						Common.cmn_strHttpIpAddr = m_strIpAddr;
						if (!CheckVersion(ref strVersion))
						{
							result = -1;
						}
						else
						{
							// If the reply held no get_config element, strVersion is still empty
							// here.
							MessageBox.Show("データ蓄積装置バージョン：\r\n" + strVersion);
							ArrayList arrReqList = new ArrayList();
							if (!GetRequestIdList(ref arrReqList))
							{
								result = -1;
							}
							else
							{
								// CheckDrvCondition gives 1 when a matching request ID was found
								// and fills the three strings; 0 or -1 fall through unchanged to
								// the else branch.
								iCondition = CheckDrvCondition(arrReqList, ref strRequestId, ref strBeginTime, ref strFinTime);
								if (iCondition == 1)
								{
									// With bConnectFlg set, the collect button is hidden before
									// the dialog is shown.
									if (bConnectFlg)
									{
										frmDriveCondition.btnCollect.Visible = false;
									}
									frmDriveCondition.ShowDlg(m_strIpAddr, strRequestId, strBeginTime, strFinTime);
									if (frmDriveCondition.DialogResult == DialogResult.Cancel)
									{
										result = 3;
									}
									else if (frmDriveCondition.DialogResult == DialogResult.OK)
									{
										result = frmDriveCondition.m_iRtn;
									}
								}
								else
								{
									result = iCondition;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_ExecInitialize_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = -1;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Build, post, parse: each step runs only if the previous one succeeded, and the first
		/// failure returns false; the parsed IDs are added to arrReqList by
		/// Common.ResponseRequestList.
		/// </summary>
		private bool GetRequestIdList(ref ArrayList arrReqList)
		{
			bool result;
			try
			{
				Common common = new Common();
				string strTxt = "";
				string strRes = "";
				string url = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
				string strFuncName = Resources.Common_GetRequestIdList_Msg;
				if (!common.MakeRequestIdList(ref strTxt))
				{
					result = false;
				}
				else if (!common.PostXml(strFuncName, url, strTxt, ref strRes))
				{
					result = false;
				}
				else if (!common.ResponseRequestList(strRes, ref arrReqList))
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_GetRequestIdList_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Same build, post, parse chain as GetRequestIdList, but the command and reply handling
		/// are this class's MakeGetVersion and ResponseGetVersion.
		/// </summary>
		private bool CheckVersion(ref string strVersion)
		{
			bool result;
			try
			{
				Common common = new Common();
				string strTxt = "";
				string strRes = "";
				string url = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
				string strFuncName = Resources.StorageInitialize_GetVersion_Msg;
				if (!MakeGetVersion(ref strTxt))
				{
					result = false;
				}
				else if (!common.PostXml(strFuncName, url, strTxt, ref strRes))
				{
					result = false;
				}
				else if (!ResponseGetVersion(strRes, ref strVersion))
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_GetVersion_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		private bool MakeGetVersion(ref string strTxt)
		{
			bool result;
			// XmlTextWriter takes the encoding named in the XML declaration from this
			// StringWriter's Encoding.
			StringWriter stringWriter = new SJISStringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			try
			{
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("command");
				xmlTextWriter.WriteAttributeString("mode", "comp_info");
				xmlTextWriter.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
				xmlTextWriter.WriteStartElement("comp_info");
				xmlTextWriter.WriteStartElement("get_config");
				xmlTextWriter.WriteAttributeString("version", "?");
				xmlTextWriter.WriteEndElement();
				// WriteEndDocument closes the still-open comp_info and command elements, so only
				// get_config needs an explicit WriteEndElement.
				xmlTextWriter.WriteEndDocument();
				// Closing flushes the XML writer so the StringWriter holds the whole document
				// before ToString.
				xmlTextWriter.Close();
				strTxt = stringWriter.ToString();
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_GetVersion_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				xmlTextWriter.Close();
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// If several get_config nodes come back, the last one's version wins; with none,
		/// strVersion is left as passed in and true is still returned. A node without a version
		/// attribute makes GetNamedItem return null, and the resulting exception turns into false.
		/// </summary>
		private bool ResponseGetVersion(string strRes, ref string strVersion)
		{
			IEnumerator enumerator = default(IEnumerator);
			bool result;
			try
			{
				Common common = new Common();
				XmlDocument xmlDocument = new XmlDocument();
				if (!common.CheckResponse(strRes, Resources.StartDataCollection_ResponseGetLoggerTime_Err, ref xmlDocument))
				{
					result = false;
				}
				else
				{
					xmlDocument.LoadXml(strRes);
					XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/response/comment/get_config");
					try
					{
						enumerator = xmlNodeList.GetEnumerator();
						while (enumerator.MoveNext())
						{
							XmlNode xmlNode = (XmlNode)enumerator.Current;
							strVersion = xmlNode.Attributes.GetNamedItem("version").Value;
						}
					}
					finally
					{
						if (enumerator is IDisposable)
						{
							(enumerator as IDisposable).Dispose();
						}
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_GetVersion_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Queries each request ID in list order and stops at the first whose reply parses to 0
		/// (result 1) or -1 (result -1); replies of 1 move on to the next ID. Example: with IDs A,
		/// B, C where A gives 1 and B gives 0, strRequestId becomes B and C is never posted.
		/// </summary>
		private int CheckDrvCondition(ArrayList arrReqList, ref string strRequestId, ref string strBeginTime, ref string strFinTime)
		{
			int result;
			try
			{
				Common common = new Common();
				string strTxt = "";
				string strRes = "";
				string url = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
				string strFuncName = Resources.StorageInitialize_CheckDrvCondition_Msg;
				int iRtn = 0;
				// With an empty list iLast is -1, the loop body never runs and the result is 0.
				int iLast = checked(arrReqList.Count - 1);
				result = 0;
				for (int i = 0; i <= iLast; i = checked(i + 1))
				{
					string strReqId = Conversions.ToString(arrReqList[i]);
					if (!MakeDrvCondition(strReqId, ref strTxt))
					{
						result = -1;
						break;
					}
					if (!common.PostXml(strFuncName, url, strTxt, ref strRes))
					{
						result = -1;
						break;
					}
					// Every parsed reply can overwrite strBeginTime and strFinTime, so when no ID
					// matches they keep the times from the last reply that had an inform_seq node.
					iRtn = ResponseDrvCondition(strRes, ref strBeginTime, ref strFinTime);
					if (iRtn == 0)
					{
						strRequestId = strReqId;
						result = 1;
						break;
					}
					if (iRtn == -1)
					{
						result = -1;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_CheckDrvCondition_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = -1;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Asks for one sequence record (num 1) of the given request ID, passed as csv_dir;
		/// begin_time, fin_time and seq_sts are sent as "?" and are the attributes
		/// ResponseDrvCondition reads back.
		/// </summary>
		private bool MakeDrvCondition(string strRequestID, ref string strTxt)
		{
			bool result;
			StringWriter stringWriter = new SJISStringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			try
			{
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("command");
				xmlTextWriter.WriteAttributeString("mode", "comp_info");
				xmlTextWriter.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
				xmlTextWriter.WriteStartElement("comp_info");
				xmlTextWriter.WriteStartElement("inform_seq");
				xmlTextWriter.WriteAttributeString("cmdtype", "get");
				xmlTextWriter.WriteAttributeString("num", "1");
				xmlTextWriter.WriteAttributeString("csv_dir", strRequestID);
				xmlTextWriter.WriteAttributeString("begin_time", "?");
				xmlTextWriter.WriteAttributeString("fin_time", "?");
				xmlTextWriter.WriteAttributeString("seq_sts", "?");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndDocument();
				xmlTextWriter.Close();
				strTxt = stringWriter.ToString();
				result = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_MakeDrvCondition_Err + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				xmlTextWriter.Close();
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when an inform_seq node has seq_sts "ON" or a begin_time at or after now, 1
		/// when no node qualifies (including when there are none), and -1 when CheckResponse
		/// rejects the reply or parsing throws.
		/// </summary>
		private int ResponseDrvCondition(string strText, ref string strBeginTime, ref string strFinTime)
		{
			IEnumerator enumerator = default(IEnumerator);
			int result;
			try
			{
				Common common = new Common();
				XmlDocument xmlDocument = new XmlDocument();
				if (!common.CheckResponse(strText, Resources.StorageInitialize_ResponseDrvCondition_ERR, ref xmlDocument))
				{
					result = -1;
				}
				else
				{
					XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/response/comment/inform_seq");
					result = 1;
					try
					{
						enumerator = xmlNodeList.GetEnumerator();
						while (enumerator.MoveNext())
						{
							XmlNode xmlNode = (XmlNode)enumerator.Current;
							// A missing seq_sts, begin_time or fin_time attribute gives a null
							// from GetNamedItem, and the exception ends in the -1 path.
							string value = xmlNode.Attributes.GetNamedItem("seq_sts").Value;
							strBeginTime = xmlNode.Attributes.GetNamedItem("begin_time").Value;
							strFinTime = xmlNode.Attributes.GetNamedItem("fin_time").Value;
							// Ordinal, case-sensitive compare: "on" does not match.
							if (Operators.CompareString(value, "ON", TextCompare: false) == 0)
							{
								result = 0;
								break;
							}
							// An empty begin_time skips the date test. Example: a begin_time one
							// hour ahead compares greater than DateTime.Now and counts as a match;
							// one an hour ago does not. DateTime.Parse uses the current culture,
							// and an unparseable time throws into the -1 path.
							if (Operators.CompareString(strBeginTime, "", TextCompare: false) != 0 && DateTime.Compare(DateTime.Parse(strBeginTime), DateTime.Now) >= 0)
							{
								result = 0;
								break;
							}
						}
					}
					finally
					{
						if (enumerator is IDisposable)
						{
							(enumerator as IDisposable).Dispose();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(Resources.StorageInitialize_ResponseDrvCondition_ERR + "\r\n" + ex2.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = -1;
				ProjectData.ClearProjectError();
			}
			return result;
		}
	}
}
