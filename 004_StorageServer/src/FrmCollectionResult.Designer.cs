using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic.CompilerServices;
using StorageServer.My.Resources;

namespace StorageServer;

[DesignerGenerated]
[global::System.Runtime.InteropServices.ComVisible(false)]
public class FrmCollectionResult : Form
{
	private IContainer components;

	[AccessedThroughProperty("btnRemove")]
	private Button _btnRemove;

	[AccessedThroughProperty("lblCollectionList")]
	private Label _lblCollectionList;

	[AccessedThroughProperty("btnCancel")]
	private Button _btnCancel;

	[AccessedThroughProperty("btnStart")]
	private Button _btnStart;

	[AccessedThroughProperty("dgCollectionList")]
	private DataGridView _dgCollectionList;

	[AccessedThroughProperty("RequestID")]
	private DataGridViewTextBoxColumn _RequestID;

	[AccessedThroughProperty("BukkenName")]
	private DataGridViewTextBoxColumn _BukkenName;

	[AccessedThroughProperty("DateTime")]
	private DataGridViewTextBoxColumn _DateTime;

	[AccessedThroughProperty("Comment")]
	private DataGridViewTextBoxColumn _Comment;

	[AccessedThroughProperty("BeginTime")]
	private DataGridViewTextBoxColumn _BeginTime;

	[AccessedThroughProperty("FinTime")]
	private DataGridViewTextBoxColumn _FinTime;

	internal virtual Button btnRemove
	{
		get
		{
			return this._btnRemove;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler value2 = new EventHandler(this.btnRemove_Click);
			Button btnRemove = this._btnRemove;
			if (btnRemove != null)
			{
				btnRemove.Click -= value2;
			}
			this._btnRemove = value;
			btnRemove = this._btnRemove;
			if (btnRemove != null)
			{
				btnRemove.Click += value2;
			}
		}
	}

	
	internal virtual Label lblCollectionList
	{
		get
		{
			return this._lblCollectionList;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._lblCollectionList = value;
		}
	}

	
	internal virtual Button btnCancel
	{
		get
		{
			return this._btnCancel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._btnCancel = value;
		}
	}

	
	internal virtual Button btnStart
	{
		get
		{
			return this._btnStart;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler value2 = new EventHandler(this.btnStart_Click);
			Button btnStart = this._btnStart;
			if (btnStart != null)
			{
				btnStart.Click -= value2;
			}
			this._btnStart = value;
			btnStart = this._btnStart;
			if (btnStart != null)
			{
				btnStart.Click += value2;
			}
		}
	}

	
	private DataGridView dgCollectionList
	{
		get
		{
			return this._dgCollectionList;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._dgCollectionList = value;
		}
	}
	
	internal virtual DataGridViewTextBoxColumn RequestID
	{
		get
		{
			return this._RequestID;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._RequestID = value;
		}
	}

	
	internal virtual DataGridViewTextBoxColumn BukkenName
	{
		get
		{
			return this._BukkenName;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._BukkenName = value;
		}
	}

	
	internal virtual DataGridViewTextBoxColumn DateTime
	{
		get
		{
			return this._DateTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._DateTime = value;
		}
	}

	
	internal virtual DataGridViewTextBoxColumn Comment
	{
		get
		{
			return this._Comment;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._Comment = value;
		}
	}

	
	internal virtual DataGridViewTextBoxColumn BeginTime
	{
		get
		{
			return this._BeginTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._BeginTime = value;
		}
	}

	
	internal virtual DataGridViewTextBoxColumn FinTime
	{
		get
		{
			return this._FinTime;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._FinTime = value;
		}
	}

	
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
		this.btnRemove = new Button();
		this.lblCollectionList = new Label();
		this.btnCancel = new Button();
		this.btnStart = new Button();
		this.dgCollectionList = new DataGridView();
		this.RequestID = new DataGridViewTextBoxColumn();
		this.BukkenName = new DataGridViewTextBoxColumn();
		this.DateTime = new DataGridViewTextBoxColumn();
		this.Comment = new DataGridViewTextBoxColumn();
		this.BeginTime = new DataGridViewTextBoxColumn();
		this.FinTime = new DataGridViewTextBoxColumn();
		((ISupportInitialize)this.dgCollectionList).BeginInit();
		base.SuspendLayout();
		this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.btnRemove.Location = new Point(20, 281);
		this.btnRemove.Name = "btnRemove";
		this.btnRemove.Size = new Size(75, 23);
		this.btnRemove.TabIndex = 2;
		this.btnRemove.Text = "削除";
		this.btnRemove.UseVisualStyleBackColor = true;
		this.lblCollectionList.AutoSize = true;
		this.lblCollectionList.Location = new Point(17, 14);
		this.lblCollectionList.Name = "lblCollectionList";
		this.lblCollectionList.Size = new Size(81, 12);
		this.lblCollectionList.TabIndex = 7;
		this.lblCollectionList.Text = "収集データ一覧";
		this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Location = new Point(749, 281);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new Size(75, 23);
		this.btnCancel.TabIndex = 4;
		this.btnCancel.Text = "キャンセル";
		this.btnCancel.UseVisualStyleBackColor = true;
		this.btnStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnStart.DialogResult = DialogResult.OK;
		this.btnStart.Location = new Point(668, 281);
		this.btnStart.Name = "btnStart";
		this.btnStart.Size = new Size(75, 23);
		this.btnStart.TabIndex = 3;
		this.btnStart.Text = "開始";
		this.btnStart.UseVisualStyleBackColor = true;
		this.dgCollectionList.AllowUserToAddRows = false;
		this.dgCollectionList.AllowUserToDeleteRows = false;
		this.dgCollectionList.AllowUserToResizeRows = false;
		this.dgCollectionList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.dgCollectionList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.dgCollectionList.Columns.AddRange(new DataGridViewColumn[]
		{
			this.RequestID,
			this.BukkenName,
			this.DateTime,
			this.Comment,
			this.BeginTime,
			this.FinTime
		});
		this.dgCollectionList.Location = new Point(19, 34);
		this.dgCollectionList.Name = "dgCollectionList";
		this.dgCollectionList.ReadOnly = true;
		this.dgCollectionList.RowHeadersVisible = false;
		this.dgCollectionList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		this.dgCollectionList.RowTemplate.Height = 21;
		this.dgCollectionList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		this.dgCollectionList.Size = new Size(802, 229);
		this.dgCollectionList.StandardTab = true;
		this.dgCollectionList.TabIndex = 1;
		this.RequestID.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		this.RequestID.HeaderText = "リクエストID";
		this.RequestID.Name = "RequestID";
		this.RequestID.ReadOnly = true;
		this.RequestID.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.RequestID.Width = 63;
		this.BukkenName.HeaderText = "物件名";
		this.BukkenName.Name = "BukkenName";
		this.BukkenName.ReadOnly = true;
		this.BukkenName.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.BukkenName.Width = 150;
		this.DateTime.HeaderText = "モニタ日時";
		this.DateTime.Name = "DateTime";
		this.DateTime.ReadOnly = true;
		this.DateTime.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.DateTime.Width = 300;
		this.Comment.HeaderText = "コメント";
		this.Comment.Name = "Comment";
		this.Comment.ReadOnly = true;
		this.Comment.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.Comment.Width = 286;
		this.BeginTime.HeaderText = "モニタ開始日時";
		this.BeginTime.Name = "BeginTime";
		this.BeginTime.ReadOnly = true;
		this.BeginTime.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.BeginTime.Visible = false;
		this.FinTime.HeaderText = "モニタ終了日時";
		this.FinTime.Name = "FinTime";
		this.FinTime.ReadOnly = true;
		this.FinTime.SortMode = DataGridViewColumnSortMode.NotSortable;
		this.FinTime.Visible = false;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(838, 313);
		base.ControlBox = false;
		base.Controls.Add(this.btnRemove);
		base.Controls.Add(this.lblCollectionList);
		base.Controls.Add(this.btnCancel);
		base.Controls.Add(this.btnStart);
		base.Controls.Add(this.dgCollectionList);
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "FrmCollectionResult";
		base.ShowIcon = false;
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = "収集データ回収画面";
		((ISupportInitialize)this.dgCollectionList).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	
	public FrmCollectionResult()
	{
		base.Load += this.FrmCollectionResult_Load;
		base.Shown += this.FrmCollectionResult_Shown;
		this.m_bCollectionKind = false;
		this.m_strMtdxFileName = "";
		this.m_lstMtdxFileName = new ArrayList();
		this.InitializeComponent();
	}

	
	private void FrmCollectionResult_Load(object sender, EventArgs e)
	{
		this.Text = My.Resources.Resources.FrmCollectionResult_Title;
		this.lblCollectionList.Text = My.Resources.Resources.FrmCollectionResult_lblCollectionList;
		this.dgCollectionList.Columns[0].HeaderText = My.Resources.Resources.FrmCollectionResult_dgReq;
		this.dgCollectionList.Columns[1].HeaderText = My.Resources.Resources.FrmCollectionResult_dgBukken;
		this.dgCollectionList.Columns[2].HeaderText = My.Resources.Resources.FrmCollectionResult_dgDateTime;
		this.dgCollectionList.Columns[3].HeaderText = My.Resources.Resources.FrmCollectionResult_dgComment;
		this.btnRemove.Text = My.Resources.Resources.FrmCollectionResult_btnRemove;
		this.btnStart.Text = My.Resources.Resources.FrmCollectionResult_btnStart;
		this.btnCancel.Text = My.Resources.Resources.FrmCollectionResult_btnCancel;
	}

	
	private void FrmCollectionResult_Shown(object sender, EventArgs e)
	{
		this.MinimumSize = this.Size;
		this.dgCollectionList.Columns[0].Width = checked((int)Math.Round((double)this.dgCollectionList.Width * 0.18));
		this.dgCollectionList.Columns[1].Width = checked((int)Math.Round((double)this.dgCollectionList.Width * 0.18));
		this.dgCollectionList.Columns[2].Width = checked((int)Math.Round((double)this.dgCollectionList.Width * 0.38));
		this.dgCollectionList.Columns[3].Width = checked((int)Math.Round((double)this.dgCollectionList.Width * 0.26));
		int wid = this.dgCollectionList.Columns[0].Width;
		this.dgCollectionList.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
		this.dgCollectionList.Columns[0].Width = wid;
		this.dgCollectionList.Refresh();
	}

	
	private void btnRemove_Click(object sender, EventArgs e)
	{
		checked
		{
			try
			{
				int idx = this.dgCollectionList.Rows.GetRowCount(DataGridViewElementStates.Selected);
				FrmRemoveConfirm removeConfirm = new FrmRemoveConfirm();
				bool isFirstConfirm = true;
				int target = idx - 1;
				for (int Count = 0; Count <= target; Count++)
				{
					if (isFirstConfirm)
					{
						removeConfirm.ShowDialog();
						isFirstConfirm = false;
					}
					if (removeConfirm.DialogResult == DialogResult.No)
					{
						break;
					}
					if (removeConfirm.DialogResult == DialogResult.Yes)
					{
						string requestId = Conversions.ToString(this.dgCollectionList.SelectedRows[0].Cells[0].Value);
						if (this.RemoveList(requestId))
						{
							if (this.GetRequestIndex(requestId, ref idx))
							{
								this.dgCollectionList.Rows.RemoveAt(idx);
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				ProjectData.ClearProjectError();
			}
		}
	}

	
	private void btnStart_Click(object sender, EventArgs e)
	{
		checked
		{
			try
			{
				int idx = this.dgCollectionList.Rows.GetRowCount(DataGridViewElementStates.Selected);
				ArrayList errReq = new ArrayList();
				int target = idx - 1;
				for (int i = 0; i <= target; i++)
				{
					int monitorCnt = 0;
					int dataCnt = 0;
					string reqId = "";
					string bukkenName = "";
					string Comment = "";
					string beginTime = "";
					string trueBeginTime = "";
					string trueFinTime = "";
					ArrayList csvFileList = new ArrayList();
					bool blnFileLast = false;
					reqId = Conversions.ToString(this.dgCollectionList.SelectedRows[i].Cells[0].Value);
					bukkenName = Conversions.ToString(this.dgCollectionList.SelectedRows[i].Cells[1].Value);
					Comment = Conversions.ToString(this.dgCollectionList.SelectedRows[i].Cells[3].Value);
					beginTime = Conversions.ToString(this.dgCollectionList.SelectedRows[i].Cells[4].Value);
					this.Cursor = Cursors.WaitCursor;
					this.m_frmExecCollectStatus = new FrmExecCollectStatus();
					this.m_frmExecCollectStatus.Show();
					this.m_frmExecCollectStatus.lblText.Text = string.Format(My.Resources.Resources.FrmExecCollectStatus_lblText1, reqId, Convert.ToString(checked(i + 1)), idx.ToString());
					Application.DoEvents();
					if (this.GetCsvList(reqId, ref csvFileList))
					{
						if (this.FtpCsvFile(reqId, csvFileList))
						{
							string txtPath = "";
							bool blnFirst = true;
							bool blnErr = false;
							this.m_frmExecCollectStatus.lblText.Text = string.Format(My.Resources.Resources.FrmExecCollectStatus_lblText2, reqId, Convert.ToString(checked(i + 1)), idx.ToString());
							this.m_frmExecCollectStatus.ProgressBar1.Value = 0;
							Application.DoEvents();
							int target2 = csvFileList.Count - 1;
							for (int j = 0; j <= target2; j++)
							{
								ArrayList txtList = new ArrayList();
								ArrayList filteringResult = new ArrayList();
								if (csvFileList[j].ToString().EndsWith(".txt"))
								{
									txtPath = FrmCollectionResult.GetCsvTmpPath(csvFileList[j]);
									StreamReader SR = new StreamReader(txtPath, Encoding.GetEncoding("Shift_JIS"));
									while (!SR.EndOfStream)
									{
										txtList.Add(SR.ReadLine());
									}
									SR.Close();
								}
								if (!this.DataFiltering(ref txtList, beginTime, ref filteringResult, ref monitorCnt, ref dataCnt, ref trueBeginTime, ref trueFinTime, blnFirst, ref blnFileLast))
								{
									this.m_strMtdxFileName = "";
									this.m_frmExecCollectStatus.Dispose();
									Application.DoEvents();
									this.Cursor = Cursors.Default;
									errReq.Add(reqId);
									blnErr = true;
									break;
								}
								if (!this.MakeMTDX(reqId, bukkenName, Comment, trueBeginTime, trueFinTime, monitorCnt, filteringResult, blnFirst))
								{
									this.m_frmExecCollectStatus.Dispose();
									Application.DoEvents();
									this.Cursor = Cursors.Default;
									errReq.Add(reqId);
									blnErr = true;
									break;
								}
								txtList.Clear();
								filteringResult.Clear();
								blnFirst = false;
								this.m_frmExecCollectStatus.ProgressBar1.Value = checked((int)Math.Round((double)(100 * (j + 1)) / (double)csvFileList.Count));
							}
							if (!blnErr)
							{
								try
								{
									string optData = "";
									Common comLib = new Common();
									string optTempPath = this.m_strMtdxFileName + "_";
									Encoding enc = Encoding.GetEncoding("Shift_JIS");
									this.m_frmExecCollectStatus.lblText.Text = string.Format(My.Resources.Resources.FrmExecCollectStatus_lblText3, reqId, Convert.ToString(checked(i + 1)), idx.ToString());
									this.m_frmExecCollectStatus.ProgressBar1.Value = 0;
									Application.DoEvents();
									comLib.GetMtdxOpt(reqId, ref optData);
									File.WriteAllText(optTempPath, "MTDX_Version=3\r\n");
									File.AppendAllText(optTempPath, "RequestID=" + reqId + "\r\n");
									optData = optData.Replace("$gt$", "<");
									optData = optData.Replace("$lt$", ">");
									optData = optData.Replace("$'BUKKEN_NAME'$", bukkenName);
									optData = optData.Replace("$'COMMENT'$", Comment);
									optData = optData.Replace("$'BEGIN_TIME'$", trueBeginTime);
									optData = optData.Replace("$'END_TIME'$", trueFinTime);
									optData = optData.Replace("$'MONI_CNT'$", monitorCnt.ToString());
									File.AppendAllText(optTempPath, optData + "\r\n", enc);
									StringBuilder writeTxt = new StringBuilder();
									using (StreamReader mtdxData = new StreamReader(this.m_strMtdxFileName, Encoding.GetEncoding("Shift_JIS")))
									{
										long lineNumber = 0L;
										while (!mtdxData.EndOfStream)
										{
											writeTxt.AppendLine(mtdxData.ReadLine());
											lineNumber += 1L;
											if (lineNumber % 32767L == 32766L)
											{
												File.AppendAllText(optTempPath, writeTxt.ToString(), enc);
												writeTxt = new StringBuilder();
												GC.Collect();
												GC.SuppressFinalize(writeTxt);
												GC.Collect();
											}
											this.m_frmExecCollectStatus.ProgressBar1.Value = checked((int)Math.Round((double)(100L * lineNumber) / (double)(dataCnt + 2)));
										}
										File.AppendAllText(optTempPath, writeTxt.ToString(), enc);
										writeTxt.Remove(0, writeTxt.Length);
										mtdxData.Close();
									}
									if (this.m_strMtdxFileName != "")
									{
										File.AppendAllText(optTempPath, "\u001a");
										File.Copy(optTempPath, this.m_strMtdxFileName, true);
										File.Delete(optTempPath);
										this.m_lstMtdxFileName.Add(this.m_strMtdxFileName);
										this.m_strMtdxFileName = "";
									}
									this.m_frmExecCollectStatus.Dispose();
									Application.DoEvents();
									this.Cursor = Cursors.Default;
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									Exception ex2 = ex;
									MessageBox.Show(My.Resources.Resources.FrmCollectionResult_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									this.m_strMtdxFileName = "";
									this.m_frmExecCollectStatus.Dispose();
									Application.DoEvents();
									this.Cursor = Cursors.Default;
									errReq.Add(reqId);
									ProjectData.ClearProjectError();
								}
							}
						}
						else
						{
							this.m_strMtdxFileName = "";
							this.m_frmExecCollectStatus.Dispose();
							Application.DoEvents();
							this.Cursor = Cursors.Default;
							errReq.Add(reqId);
						}
					}
					else
					{
						this.m_strMtdxFileName = "";
						this.m_frmExecCollectStatus.Dispose();
						Application.DoEvents();
						this.Cursor = Cursors.Default;
						errReq.Add(reqId);
					}
				}
				if (errReq.Count > 0)
				{
					StringBuilder errMsg = new StringBuilder();
					errMsg.AppendLine(My.Resources.Resources.FrmCollectionResult_collectErr);
					foreach (object req in errReq)
					{
						string errReqId = Conversions.ToString(req);
						errMsg.AppendLine(errReqId);
					}
					MessageBox.Show(errMsg.ToString(), My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex3 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_Err + "\r\n" + ex3.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.m_strMtdxFileName = "";
				this.m_frmExecCollectStatus.Dispose();
				Application.DoEvents();
				this.Cursor = Cursors.Default;
				ProjectData.ClearProjectError();
			}
		}
	}

	
	public void ShowDlg(bool bCollectionKind, ArrayList arrCollectionList)
	{
		checked
		{
			try
			{
				this.m_bCollectionKind = bCollectionKind;
				if (!bCollectionKind)
				{
					this.btnRemove.Visible = false;
				}
				if (arrCollectionList.Count <= 0)
				{
					this.btnStart.Enabled = false;
					this.btnRemove.Enabled = false;
				}
				int target = arrCollectionList.Count - 1;
				for (int i = 0; i <= target; i++)
				{
					this.dgCollectionList.Rows.Add();
					this.dgCollectionList["RequestID", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 0 }, null));
					this.dgCollectionList["BukkenName", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 1 }, null));
					this.dgCollectionList["DateTime", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 2 }, null));
					this.dgCollectionList["Comment", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 3 }, null));
					this.dgCollectionList["BeginTime", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 4 }, null));
					this.dgCollectionList["FinTime", i].Value = RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(arrCollectionList[i], new object[] { 5 }, null));
				}
				this.ShowDialog();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				ProjectData.ClearProjectError();
			}
		}
	}

	
	private bool RemoveList(string strRequestID)
	{
		bool result;
		try
		{
			Common comLib = new Common();
			string reqStr = "";
			string responseStr = "";
			string URL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
			string tagName = My.Resources.Resources.FrmCollectionResult_RemoveList_Msg;
			if (!this.MakeRemove(strRequestID, ref reqStr))
			{
				result = false;
			}
			else if (!comLib.PostXml(tagName, URL, reqStr, ref responseStr))
			{
				result = false;
			}
			else if (!this.ResponseRemove(responseStr))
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
			MessageBox.Show(My.Resources.Resources.FrmCollectionResult_RemoveList_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			result = false;
			ProjectData.ClearProjectError();
		}
		return result;
	}

	
	private bool GetCsvList(string strRequestID, ref ArrayList arrCsvList)
	{
		bool result;
		try
		{
			Common comLib = new Common();
			string reqStr = "";
			string responseStr = "";
			string URL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
			string tagName = My.Resources.Resources.FrmCollectionResult_GetCsvList_Msg;
			if (!this.MakeCsvList(strRequestID, ref reqStr))
			{
				result = false;
			}
			else if (!comLib.PostXml(tagName, URL, reqStr, ref responseStr))
			{
				result = false;
			}
			else if (!this.ResponseCsvList(responseStr, ref arrCsvList))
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
			MessageBox.Show(My.Resources.Resources.FrmCollectionResult_GetCsvList_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			result = false;
			ProjectData.ClearProjectError();
		}
		return result;
	}

	
	private bool FtpCsvFile(string strRequestID, ArrayList arrCsvList)
	{
		Common.SetMethodRequiresCWD();
		checked
		{
			bool result;
			try
			{
				string strURL = "";
				strURL = "ftp://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strFtpPort + "/" + strRequestID + "/";
				byte[] buffer = new byte[8193];
				NetworkCredential crindential = new NetworkCredential(Common.cmn_strFtpUser, Common.cmn_strFtpPasswd);
				int target = arrCsvList.Count - 1;
				for (int i = 0; i <= target; i++)
				{
					Uri uri = new Uri(Conversions.ToString(Operators.AddObject(strURL, arrCsvList[i])));
					string savePath = FrmCollectionResult.GetCsvTmpPath(arrCsvList[i]);
					FtpWebRequest FTPReq = (FtpWebRequest)WebRequest.Create(uri);
					FTPReq.Credentials = crindential;
					FTPReq.Method = "RETR";
					FTPReq.KeepAlive = false;
					FTPReq.UseBinary = false;
					FTPReq.UsePassive = true;
					FTPReq.Proxy = null;
					using (FtpWebResponse res = (FtpWebResponse)FTPReq.GetResponse())
					{
						using (Stream resStrm = res.GetResponseStream())
						{
							using (FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write))
							{
								for (;;)
								{
									int size = resStrm.Read(buffer, 0, buffer.Length);
									if (size == 0)
									{
										break;
									}
									fs.Write(buffer, 0, size);
								}
							}
						}
					}
					this.m_frmExecCollectStatus.ProgressBar1.Value = (int)Math.Round((double)(100 * (i + 1)) / (double)arrCsvList.Count);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_FtpCsvFile_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			result = true;
			return result;
		}
	}

	
	private bool DataFiltering(ref ArrayList arrAllData, string strBeginTime, ref ArrayList arrFilteringData, ref int iMonitorCnt, ref int iDataCnt, ref string strTrueBeginTime, ref string strTrueFinTime, bool isFisrt, ref bool blnFileLast)
	{
		checked
		{
			bool result;
			try
			{
				ArrayList arrTmp = new ArrayList();
				string tmp = "";
				string strTime = "";
				string strTimeStamp = "";
				string strFisrtTimeStamp = "";
				string[] arrData = new string[0];
				string[] arrData2 = new string[0];
				string strSelfAdrs = "";
				string strUnitAdrs = "";
				string strStartSelfAdrs = "";
				string strStartUnitAdrs = "";
				string HDCMOP = "";
				string strXML = "";
				string strUpdate = "1";
				int[] ARRAY_DATA_BASE = new int[256];
				for (int j = 0; j <= 255; j++)
				{
					ARRAY_DATA_BASE[j] = -1;
				}
				if (m_bCollectionKind && Operators.CompareString(strBeginTime, "?", TextCompare: false) != 0)
				{
					strTrueBeginTime = strBeginTime;
				}
				if (isFisrt)
				{
					arrFilteringData.Add("[MnetTxRxData]");
					arrFilteringData.Add("$gt$No$lt$\t$gt$MoniRecordNo$lt$\t$gt$TxDateTime$lt$\t$gt$RxDateTime$lt$\t$gt$SelfAdrs$lt$\t$gt$UnitAdrs$lt$\t$gt$HDCMOP$lt$\t$gt$XML$lt$\t$gt$TxOrRx$lt$\t$gt$Updated$lt$\t$gt$Comment$lt$");
				}
				int target = arrAllData.Count - 1;
				for (int i = 0; i <= target; i++)
				{
					tmp = arrAllData[i].ToString().Replace(" ", "");
					string[] result2 = tmp.Split(new char[1]
					{
						','
					});
					if (result2.Length == 8)
					{
						if (Operators.CompareString(result2[6], "X", TextCompare: false) == 0)
						{
							arrTmp.Add(tmp);
						}
						else if (result2[7].Length > 1 && Operators.CompareString(result2[7].Substring(0, 2), "BD", TextCompare: false) == 0 | Operators.CompareString(result2[7].Substring(0, 2), "BE", TextCompare: false) == 0)
						{
							arrTmp.Add(tmp);
						}
					}
				}
				int target2 = arrTmp.Count - 1;
				for (int k = 0; k <= target2; k++)
				{
					arrData2 = arrTmp[k].ToString().Split(new char[1]
					{
						','
					});
					if (blnFileLast)
					{
						if (k < arrTmp.Count - 1)
						{
							arrData = arrTmp[0].ToString().Split(new char[1]
							{
								','
							});
							iMonitorCnt++;
							iDataCnt++;
							strSelfAdrs = "0";
							strUnitAdrs = "0";
							strXML = "#Monitor Start";
							strUpdate = "1";
							strTimeStamp = "20" + int.Parse(arrData[0]).ToString("D2") + "-" + int.Parse(arrData[1]).ToString("D2") + "-" + int.Parse(arrData[2]).ToString("D2") + " " + int.Parse(arrData[3]).ToString("D2") + ":" + int.Parse(arrData[4]).ToString("D2") + ":" + int.Parse(arrData[5]).ToString("D2") + ".000";
							strTime = "20" + int.Parse(arrData[0]).ToString("D2") + "-" + int.Parse(arrData[1]).ToString("D2") + "-" + int.Parse(arrData[2]).ToString("D2") + " " + int.Parse(arrData[3]).ToString("D2") + ":" + int.Parse(arrData[4]).ToString("D2") + ":" + int.Parse(arrData[5]).ToString("D2") + ".000";
							HDCMOP = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strSelfAdrs + "\t" + strUnitAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
							arrFilteringData.Add(HDCMOP);
						}
						blnFileLast = false;
					}
					if (Operators.CompareString(arrData2[6], "X", TextCompare: false) == 0)
					{
						if (k < arrTmp.Count - 1)
						{
							arrData = arrTmp[k + 1].ToString().Split(new char[1]
							{
								','
							});
							iMonitorCnt++;
							iDataCnt++;
							strSelfAdrs = "0";
							strUnitAdrs = "0";
							strXML = "#Monitor Start";
							strUpdate = "1";
							strTimeStamp = "20" + int.Parse(arrData[0]).ToString("D2") + "-" + int.Parse(arrData[1]).ToString("D2") + "-" + int.Parse(arrData[2]).ToString("D2") + " " + int.Parse(arrData[3]).ToString("D2") + ":" + int.Parse(arrData[4]).ToString("D2") + ":" + int.Parse(arrData[5]).ToString("D2") + ".000";
							strTime = "20" + int.Parse(arrData[0]).ToString("D2") + "-" + int.Parse(arrData[1]).ToString("D2") + "-" + int.Parse(arrData[2]).ToString("D2") + " " + int.Parse(arrData[3]).ToString("D2") + ":" + int.Parse(arrData[4]).ToString("D2") + ":" + int.Parse(arrData[5]).ToString("D2") + ".000";
							HDCMOP = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strSelfAdrs + "\t" + strUnitAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
							arrFilteringData.Add(HDCMOP);
						}
						else
						{
							blnFileLast = true;
						}
					}
					else if (Operators.CompareString(arrData2[6], "T", TextCompare: false) == 0)
					{
						if (Convert.ToInt32(arrData2[7].Substring(12, 2), 16) < 128)
						{
							ARRAY_DATA_BASE[Convert.ToInt32(arrData2[7].Substring(4, 2), 16)] = k;
						}
					}
					else
					{
						int ClientAdrs = Convert.ToInt32(arrData2[7].Substring(2, 2), 16);
						int BaseTimeStampIndex = ARRAY_DATA_BASE[ClientAdrs];
						if (Convert.ToInt32(arrData2[7].Substring(12, 2), 16) >= 128 & BaseTimeStampIndex > -1)
						{
							string[] arrDataTmp = arrTmp[BaseTimeStampIndex].ToString().Split(new char[1]
							{
								','
							});
							strTimeStamp = "20" + int.Parse(arrDataTmp[0]).ToString("D2") + "-" + int.Parse(arrDataTmp[1]).ToString("D2") + "-" + int.Parse(arrDataTmp[2]).ToString("D2") + " " + int.Parse(arrDataTmp[3]).ToString("D2") + ":" + int.Parse(arrDataTmp[4]).ToString("D2") + ":" + int.Parse(arrDataTmp[5]).ToString("D2") + ".000";
							strSelfAdrs = Convert.ToInt32(arrData2[7].Substring(4, 2), 16).ToString();
							strUnitAdrs = Convert.ToInt32(arrData2[7].Substring(2, 2), 16).ToString();
							strUpdate = "1";
							strTime = "20" + int.Parse(arrData2[0]).ToString("D2") + "-" + int.Parse(arrData2[1]).ToString("D2") + "-" + int.Parse(arrData2[2]).ToString("D2") + " " + int.Parse(arrData2[3]).ToString("D2") + ":" + int.Parse(arrData2[4]).ToString("D2") + ":" + int.Parse(arrData2[5]).ToString("D2") + ".000";
							if (m_bCollectionKind && Operators.CompareString(strBeginTime, "?", TextCompare: false) != 0)
							{
								strFisrtTimeStamp = "20" + int.Parse(arrData2[0]).ToString("D2") + "/" + int.Parse(arrData2[1]).ToString("D2") + "/" + int.Parse(arrData2[2]).ToString("D2") + " " + int.Parse(arrData2[3]).ToString("D2") + ":" + int.Parse(arrData2[4]).ToString("D2") + ":" + int.Parse(arrData2[5]).ToString("D2");
								if (System.DateTime.Compare(System.DateTime.Parse(strBeginTime), System.DateTime.Parse(strFisrtTimeStamp)) <= 0)
								{
									if (isFisrt && arrFilteringData.Count == 2)
									{
										iMonitorCnt++;
										iDataCnt++;
										strStartSelfAdrs = "0";
										strStartUnitAdrs = "0";
										strXML = "#Monitor Start";
										strUpdate = "1";
										string NG = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strStartUnitAdrs + "\t" + strStartSelfAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
										arrFilteringData.Add(NG);
									}
									iDataCnt++;
									strXML = arrData2[7].Substring(10);
									strXML = strXML.Substring(0, strXML.Length - 2);
									HDCMOP = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strSelfAdrs + "\t" + strUnitAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
									arrFilteringData.Add(HDCMOP);
								}
								else
								{
									while (arrFilteringData.Count > 2)
									{
										arrFilteringData.RemoveAt(2);
										iMonitorCnt--;
										iDataCnt--;
									}
									if (!isFisrt)
									{
										iMonitorCnt -= arrFilteringData.Count - 1;
										iDataCnt -= arrFilteringData.Count - 1;
										arrFilteringData.Clear();
									}
								}
							}
							else
							{
								if (isFisrt && arrFilteringData.Count == 2)
								{
									iMonitorCnt++;
									iDataCnt++;
									strStartSelfAdrs = "0";
									strStartUnitAdrs = "0";
									strXML = "#Monitor Start";
									strUpdate = "1";
									string NG = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strStartUnitAdrs + "\t" + strStartSelfAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
									arrFilteringData.Add(NG);
								}
								iDataCnt++;
								strXML = arrData2[7].Substring(10);
								strXML = strXML.Substring(0, strXML.Length - 2);
								HDCMOP = iDataCnt + "\t" + iMonitorCnt + "\t" + strTimeStamp + "\t" + strTime + "\t" + strSelfAdrs + "\t" + strUnitAdrs + "\t" + strXML + "\t" + "\0" + "\t" + strUpdate + "\t" + strTime + "\t" + "\0";
								arrFilteringData.Add(HDCMOP);
							}
						}
					}
					if (Operators.CompareString(strTrueBeginTime, "", TextCompare: false) == 0 && strTimeStamp.Length > 4)
					{
						strTrueBeginTime = strTimeStamp.Substring(0, strTimeStamp.Length - 4);
						strTrueBeginTime = strTrueBeginTime.Replace("-", "/");
					}
					if (k == arrTmp.Count - 1 && strTime.Length > 4)
					{
						strTrueFinTime = strTime.Substring(0, strTime.Length - 4);
						strTrueFinTime = strTrueFinTime.Replace("-", "/");
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_DataFiltering_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			result = true;
			return result;
		}
	}

	
	private bool MakeMTDX(string strRequestID, string strBukkenName, string strComment, string strBeginTime, string strFinTime, int iMonitorCnt, ArrayList arrFilterData, bool isFirst)
	{
		checked
		{
			bool result;
			try
			{
				Common comLib = new Common();
				string mtdxPath = "";
				string bakFileName = "";
				string strMtdxFileName = strRequestID + ".MTDX";
				mtdxPath = Application.StartupPath + "\\Data\\" + strMtdxFileName;
				if (isFirst && File.Exists(mtdxPath))
				{
					bakFileName = mtdxPath + ".bak";
					if (File.Exists(bakFileName))
					{
						File.Delete(bakFileName);
					}
					File.Move(mtdxPath, bakFileName);
				}
				StringBuilder writeTxt = new StringBuilder();
				int target = arrFilterData.Count - 1;
				for (int i = 0; i <= target; i++)
				{
					string writeLine = arrFilterData[i].ToString();
					if (i == 1)
					{
						writeLine = writeLine.Replace("$gt$", "<");
						writeLine = writeLine.Replace("$lt$", ">");
					}
					writeTxt.Append(writeLine + "\r\n");
					if (i % 32767 == 32766)
					{
						File.AppendAllText(mtdxPath, writeTxt.ToString());
						writeTxt.Remove(0, writeTxt.Length);
					}
				}
				File.AppendAllText(mtdxPath, writeTxt.ToString());
				this.m_strMtdxFileName = mtdxPath;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_MakeMTDX_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.m_strMtdxFileName = "";
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			result = true;
			return result;
		}
	}

	
	private bool MakeRemove(string strRequestId, ref string strTxt)
	{
		bool result;
		StringWriter sw = new SJISStringWriter();
		XmlTextWriter tw = new XmlTextWriter(sw);
		checked
		{
			try
			{
				tw.WriteStartDocument();
				tw.WriteStartElement("command");
				tw.WriteAttributeString("mode", "comp_info");
				tw.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
				tw.WriteStartElement("comp_info");
				tw.WriteStartElement("objs_csv");
				tw.WriteAttributeString("cmdtype", "del_obj");
				tw.WriteAttributeString("csv_dir", strRequestId);
				tw.WriteAttributeString("csv_name", "*.*");
				tw.WriteEndElement();
				tw.WriteEndDocument();
				tw.Close();
				strTxt = sw.ToString();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_MakeRemove_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tw.Close();
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			result = true;
			return result;
		}
	}

	
	private bool ResponseRemove(string strRes)
	{
		bool result;
		try
		{
			Common comLib = new Common();
			XmlDocument doc = new XmlDocument();
			if (!comLib.CheckResponse(strRes, My.Resources.Resources.FrmCollectionResult_ResponseRemove_Err, ref doc))
			{
				result = false;
				return result;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			MessageBox.Show(My.Resources.Resources.FrmCollectionResult_ResponseRemove_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			result = false;
			ProjectData.ClearProjectError();
			return result;
		}
		result = true;
		return result;
	}

	
	private bool MakeCsvList(string strRequestID, ref string strCsvListXml)
	{
		bool result;
		StringWriter sw = new SJISStringWriter();
		XmlTextWriter tw = new XmlTextWriter(sw);
		checked
		{
			try
			{
				tw.WriteStartDocument();
				tw.WriteStartElement("command");
				tw.WriteAttributeString("mode", "comp_info");
				tw.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
				tw.WriteStartElement("comp_info");
				tw.WriteStartElement("objs_csv");
				tw.WriteAttributeString("cmdtype", "get");
				tw.WriteAttributeString("csv_dir", strRequestID);
				tw.WriteAttributeString("csv_name", "*.txt");
				tw.WriteEndElement();
				tw.WriteEndDocument();
				tw.Close();
				strCsvListXml = sw.ToString();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(My.Resources.Resources.FrmCollectionResult_MakeCsvList_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tw.Close();
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			result = true;
			return result;
		}
	}

	
	private bool ResponseCsvList(string strRes, ref ArrayList arrCsvList)
	{
		bool result;
		try
		{
			Common comLib = new Common();
			XmlDocument doc = new XmlDocument();
			if (!comLib.CheckResponse(strRes, My.Resources.Resources.FrmCollectionResult_ResponseCsvList_Err, ref doc))
			{
				result = false;
				return result;
			}
			doc.LoadXml(strRes);
			XmlNodeList xnList = doc.SelectNodes("/response/comment/objs_csv/inform_csv");
			foreach (XmlNode xnNode in xnList)
			{
				arrCsvList.Add(xnNode.Attributes.GetNamedItem("csv_name").Value);
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			MessageBox.Show(My.Resources.Resources.FrmCollectionResult_ResponseCsvList_Err + "\r\n" + ex2.Message, My.Resources.Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			result = false;
			ProjectData.ClearProjectError();
			return result;
		}
		result = true;
		return result;
	}

	
	private static string GetCsvTmpPath(object fileName)
	{
		string baseDir = Path.GetFullPath(Application.StartupPath + "\\csv_tmp\\");
		string fullPath = Path.GetFullPath(Conversions.ToString(Operators.AddObject(Application.StartupPath + "\\csv_tmp\\", fileName)));
		if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= baseDir.Length)
		{
			throw new IOException("Invalid file name: " + Conversions.ToString(fileName));
		}
		return fullPath;
	}

	private bool GetRequestIndex(string strRequestID, ref int Idx)
	{
		bool result;
		checked
		{
			try
			{
				int target = this.dgCollectionList.Rows.Count - 1;
				for (int Count = 0; Count <= target; Count++)
				{
					if (Operators.ConditionalCompareObjectEqual(this.dgCollectionList.Rows[Count].Cells[0].Value, strRequestID, TextCompare: false))
					{
						Idx = Count;
						result = true;
						return result;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			result = false;
			return result;
		}
	}

	private bool m_bCollectionKind;

	public string m_strMtdxFileName;

	public ArrayList m_lstMtdxFileName;

	private FrmExecCollectStatus m_frmExecCollectStatus;
}
