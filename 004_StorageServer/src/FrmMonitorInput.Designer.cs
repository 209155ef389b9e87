using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace StorageServer
{
	public partial class FrmMonitorInput : System.Windows.Forms.Form
	{

		// Form は dispose をオーバーライドしてコンポー
		// ネントの一覧をクリーンアップします。
		[System.Diagnostics.DebuggerNonUserCode()]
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

		// 必要なデザイナ変数です。
		private System.ComponentModel.IContainer components;


		private System.Windows.Forms.GroupBox _gbSetTime;

		internal virtual System.Windows.Forms.GroupBox gbSetTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbSetTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gbSetTime = value;
			}
		}

		private System.Windows.Forms.Button _btnSetTime;

		internal virtual System.Windows.Forms.Button btnSetTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnSetTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.btnSetTime_Click;
				if (_btnSetTime != null)
				{
					_btnSetTime.Click -= eventHandler;
				}

				_btnSetTime = value;
				if (_btnSetTime != null)
				{
					_btnSetTime.Click += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblDSTime;

		internal virtual System.Windows.Forms.Label lblDSTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblDSTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblDSTime = value;
			}
		}

		private System.Windows.Forms.Label _lblPCTime;

		internal virtual System.Windows.Forms.Label lblPCTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblPCTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblPCTime = value;
			}
		}

		private System.Windows.Forms.Label _lblDSTimeTitle;

		internal virtual System.Windows.Forms.Label lblDSTimeTitle
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblDSTimeTitle;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblDSTimeTitle = value;
			}
		}

		private System.Windows.Forms.Label _lblPCTimeTitle;

		internal virtual System.Windows.Forms.Label lblPCTimeTitle
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblPCTimeTitle;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblPCTimeTitle = value;
			}
		}

		private System.Windows.Forms.GroupBox _gbCollectableTime;

		internal virtual System.Windows.Forms.GroupBox gbCollectableTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbCollectableTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gbCollectableTime = value;
			}
		}

		private System.Windows.Forms.Label _lblCollectableTime;

		internal virtual System.Windows.Forms.Label lblCollectableTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblCollectableTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblCollectableTime = value;
			}
		}

		private System.Windows.Forms.Label _lblCollectableTimeTitle;

		internal virtual System.Windows.Forms.Label lblCollectableTimeTitle
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblCollectableTimeTitle;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblCollectableTimeTitle = value;
			}
		}

		private System.Windows.Forms.GroupBox _gbSchedule;

		internal virtual System.Windows.Forms.GroupBox gbSchedule
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbSchedule;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gbSchedule = value;
			}
		}

		private System.Windows.Forms.Label _lblFinSecond;

		internal virtual System.Windows.Forms.Label lblFinSecond
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinSecond;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinSecond = value;
			}
		}

		private System.Windows.Forms.Label _lblFinDay;

		internal virtual System.Windows.Forms.Label lblFinDay
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinDay;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinDay = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinSecond;

		internal virtual System.Windows.Forms.ComboBox cbFinSecond
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinSecond;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbFinSecond = value;
			}
		}

		private System.Windows.Forms.Label _lblFinMinute;

		internal virtual System.Windows.Forms.Label lblFinMinute
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinMinute;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinMinute = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinMinute;

		internal virtual System.Windows.Forms.ComboBox cbFinMinute
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinMinute;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbFinMinute = value;
			}
		}

		private System.Windows.Forms.Label _lblFinHour;

		internal virtual System.Windows.Forms.Label lblFinHour
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinHour;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinHour = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinHour;

		internal virtual System.Windows.Forms.ComboBox cbFinHour
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinHour;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbFinHour = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinDay;

		internal virtual System.Windows.Forms.ComboBox cbFinDay
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinDay;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbFinDay = value;
			}
		}

		private System.Windows.Forms.Label _lblFinMonth;

		internal virtual System.Windows.Forms.Label lblFinMonth
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinMonth;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinMonth = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinMonth;

		internal virtual System.Windows.Forms.ComboBox cbFinMonth
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinMonth;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.cbFinMonth_SelectedIndexChanged;
				if (_cbFinMonth != null)
				{
					_cbFinMonth.SelectedIndexChanged -= eventHandler;
				}

				_cbFinMonth = value;
				if (_cbFinMonth != null)
				{
					_cbFinMonth.SelectedIndexChanged += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblFinYear;

		internal virtual System.Windows.Forms.Label lblFinYear
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinYear;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinYear = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbFinYear;

		internal virtual System.Windows.Forms.ComboBox cbFinYear
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbFinYear;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.cbFinYear_SelectedIndexChanged;
				if (_cbFinYear != null)
				{
					_cbFinYear.SelectedIndexChanged -= eventHandler;
				}

				_cbFinYear = value;
				if (_cbFinYear != null)
				{
					_cbFinYear.SelectedIndexChanged += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblBeginSecond;

		internal virtual System.Windows.Forms.Label lblBeginSecond
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginSecond;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginSecond = value;
			}
		}

		private System.Windows.Forms.Label _lblBeginDay;

		internal virtual System.Windows.Forms.Label lblBeginDay
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginDay;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginDay = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginSecond;

		internal virtual System.Windows.Forms.ComboBox cbBeginSecond
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginSecond;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbBeginSecond = value;
			}
		}

		private System.Windows.Forms.Label _lblBeginMinute;

		internal virtual System.Windows.Forms.Label lblBeginMinute
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginMinute;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginMinute = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginMinute;

		internal virtual System.Windows.Forms.ComboBox cbBeginMinute
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginMinute;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbBeginMinute = value;
			}
		}

		private System.Windows.Forms.Label _lblBeginHour;

		internal virtual System.Windows.Forms.Label lblBeginHour
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginHour;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginHour = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginHour;

		internal virtual System.Windows.Forms.ComboBox cbBeginHour
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginHour;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbBeginHour = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginDay;

		internal virtual System.Windows.Forms.ComboBox cbBeginDay
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginDay;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cbBeginDay = value;
			}
		}

		private System.Windows.Forms.Label _lblBeginMonth;

		internal virtual System.Windows.Forms.Label lblBeginMonth
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginMonth;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginMonth = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginMonth;

		internal virtual System.Windows.Forms.ComboBox cbBeginMonth
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginMonth;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.cbBeginMonth_SelectedIndexChanged;
				if (_cbBeginMonth != null)
				{
					_cbBeginMonth.SelectedIndexChanged -= eventHandler;
				}

				_cbBeginMonth = value;
				if (_cbBeginMonth != null)
				{
					_cbBeginMonth.SelectedIndexChanged += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblBeginYear;

		internal virtual System.Windows.Forms.Label lblBeginYear
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginYear;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginYear = value;
			}
		}

		private System.Windows.Forms.ComboBox _cbBeginYear;

		internal virtual System.Windows.Forms.ComboBox cbBeginYear
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbBeginYear;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.cbBeginYear_SelectedIndexChanged;
				if (_cbBeginYear != null)
				{
					_cbBeginYear.SelectedIndexChanged -= eventHandler;
				}

				_cbBeginYear = value;
				if (_cbBeginYear != null)
				{
					_cbBeginYear.SelectedIndexChanged += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblFinTime;

		internal virtual System.Windows.Forms.Label lblFinTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFinTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFinTime = value;
			}
		}

		private System.Windows.Forms.Label _lblBeginTime;

		internal virtual System.Windows.Forms.Label lblBeginTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBeginTime;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBeginTime = value;
			}
		}

		private System.Windows.Forms.GroupBox _gbMonitorInfo;

		internal virtual System.Windows.Forms.GroupBox gbMonitorInfo
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbMonitorInfo;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gbMonitorInfo = value;
			}
		}

		private System.Windows.Forms.Label _lblRequestID;

		internal virtual System.Windows.Forms.Label lblRequestID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblRequestID;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblRequestID = value;
			}
		}

		private System.Windows.Forms.TextBox _txtRequestID;

		internal virtual System.Windows.Forms.TextBox txtRequestID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtRequestID;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtRequestID = value;
			}
		}

		private System.Windows.Forms.TextBox _txtComment;

		internal virtual System.Windows.Forms.TextBox txtComment
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtComment;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler eventHandler = this.txtComment_KeyPress;
				if (_txtComment != null)
				{
					_txtComment.KeyPress -= eventHandler;
				}

				_txtComment = value;
				if (_txtComment != null)
				{
					_txtComment.KeyPress += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Label _lblComment;

		internal virtual System.Windows.Forms.Label lblComment
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblComment;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblComment = value;
			}
		}

		private System.Windows.Forms.Label _lblBukken;

		internal virtual System.Windows.Forms.Label lblBukken
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblBukken;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBukken = value;
			}
		}

		private System.Windows.Forms.TextBox _txtBukken;

		internal virtual System.Windows.Forms.TextBox txtBukken
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtBukken;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler eventHandler = this.txtBukken_KeyPress;
				if (_txtBukken != null)
				{
					_txtBukken.KeyPress -= eventHandler;
				}

				_txtBukken = value;
				if (_txtBukken != null)
				{
					_txtBukken.KeyPress += eventHandler;
				}
			}
		}

		private System.Windows.Forms.Button _btnCancel;

		internal virtual System.Windows.Forms.Button btnCancel
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnCancel;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnCancel = value;
			}
		}

		private System.Windows.Forms.Button _btnStart;

		internal virtual System.Windows.Forms.Button btnStart
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnStart;
			}

			[System.Diagnostics.DebuggerNonUserCode(), MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.btnStart_Click;
				if (_btnStart != null)
				{
					_btnStart.Click -= eventHandler;
				}

				_btnStart = value;
				if (_btnStart != null)
				{
					_btnStart.Click += eventHandler;
				}
			}
		}

		// メモ : 以下のプロシージャは Windows フォーム デザイナで必要とされるものです。
		// Windows フォーム デザイナを使って変更することができます。
		// コード エディタを使っては変更しないでください。

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
        {
            gbSetTime = new GroupBox();
            btnSetTime = new Button();
            lblDSTime = new Label();
            lblPCTime = new Label();
            lblDSTimeTitle = new Label();
            lblPCTimeTitle = new Label();
            gbCollectableTime = new GroupBox();
            lblCollectableTime = new Label();
            lblCollectableTimeTitle = new Label();
            gbSchedule = new GroupBox();
            lblFinSecond = new Label();
            lblFinDay = new Label();
            cbFinSecond = new ComboBox();
            lblFinMinute = new Label();
            cbFinMinute = new ComboBox();
            lblFinHour = new Label();
            cbFinHour = new ComboBox();
            cbFinDay = new ComboBox();
            lblFinMonth = new Label();
            cbFinMonth = new ComboBox();
            lblFinYear = new Label();
            cbFinYear = new ComboBox();
            lblBeginSecond = new Label();
            lblBeginDay = new Label();
            cbBeginSecond = new ComboBox();
            lblBeginMinute = new Label();
            cbBeginMinute = new ComboBox();
            lblBeginHour = new Label();
            cbBeginHour = new ComboBox();
            cbBeginDay = new ComboBox();
            lblBeginMonth = new Label();
            cbBeginMonth = new ComboBox();
            lblBeginYear = new Label();
            cbBeginYear = new ComboBox();
            lblFinTime = new Label();
            lblBeginTime = new Label();
            gbMonitorInfo = new GroupBox();
            lblRequestID = new Label();
            txtRequestID = new TextBox();
            txtComment = new TextBox();
            lblComment = new Label();
            lblBukken = new Label();
            txtBukken = new TextBox();
            btnCancel = new Button();
            btnStart = new Button();
            gbSetTime.SuspendLayout();
            gbCollectableTime.SuspendLayout();
            gbSchedule.SuspendLayout();
            gbMonitorInfo.SuspendLayout();
            SuspendLayout();
            // 
            // gbSetTime
            // 
            gbSetTime.Controls.Add(btnSetTime);
            gbSetTime.Controls.Add(lblDSTime);
            gbSetTime.Controls.Add(lblPCTime);
            gbSetTime.Controls.Add(lblDSTimeTitle);
            gbSetTime.Controls.Add(lblPCTimeTitle);
            gbSetTime.Location = new System.Drawing.Point(11, 13);
            gbSetTime.Name = "gbSetTime";
            gbSetTime.Size = new System.Drawing.Size(459, 73);
            gbSetTime.TabIndex = 1;
            gbSetTime.TabStop = false;
            gbSetTime.Text = "現在日時設定";
            // 
            // btnSetTime
            // 
            btnSetTime.Location = new System.Drawing.Point(306, 39);
            btnSetTime.Name = "btnSetTime";
            btnSetTime.Size = new System.Drawing.Size(142, 23);
            btnSetTime.TabIndex = 1;
            btnSetTime.Text = "データストレージ日時設定";
            btnSetTime.UseVisualStyleBackColor = true;
            // 
            // lblDSTime
            // 
            lblDSTime.AutoSize = true;
            lblDSTime.Location = new System.Drawing.Point(138, 44);
            lblDSTime.Name = "lblDSTime";
            lblDSTime.Size = new System.Drawing.Size(109, 12);
            lblDSTime.TabIndex = 9;
            lblDSTime.Text = "2007/11/13 17:00:45";
            // 
            // lblPCTime
            // 
            lblPCTime.AutoSize = true;
            lblPCTime.Location = new System.Drawing.Point(138, 24);
            lblPCTime.Name = "lblPCTime";
            lblPCTime.Size = new System.Drawing.Size(109, 12);
            lblPCTime.TabIndex = 8;
            lblPCTime.Text = "2007/11/13 17:00:00";
            // 
            // lblDSTimeTitle
            // 
            lblDSTimeTitle.AutoSize = true;
            lblDSTimeTitle.Location = new System.Drawing.Point(6, 44);
            lblDSTimeTitle.Name = "lblDSTimeTitle";
            lblDSTimeTitle.Size = new System.Drawing.Size(109, 12);
            lblDSTimeTitle.TabIndex = 7;
            lblDSTimeTitle.Text = "データストレージ日時：";
            // 
            // lblPCTimeTitle
            // 
            lblPCTimeTitle.AutoSize = true;
            lblPCTimeTitle.Location = new System.Drawing.Point(6, 24);
            lblPCTimeTitle.Name = "lblPCTimeTitle";
            lblPCTimeTitle.Size = new System.Drawing.Size(50, 12);
            lblPCTimeTitle.TabIndex = 6;
            lblPCTimeTitle.Text = "PC日時：";
            // 
            // gbCollectableTime
            // 
            gbCollectableTime.Controls.Add(lblCollectableTime);
            gbCollectableTime.Controls.Add(lblCollectableTimeTitle);
            gbCollectableTime.Location = new System.Drawing.Point(12, 212);
            gbCollectableTime.Name = "gbCollectableTime";
            gbCollectableTime.Size = new System.Drawing.Size(458, 54);
            gbCollectableTime.TabIndex = 3;
            gbCollectableTime.TabStop = false;
            gbCollectableTime.Text = "収集可能時間";
            // 
            // lblCollectableTime
            // 
            lblCollectableTime.AutoSize = true;
            lblCollectableTime.Location = new System.Drawing.Point(95, 25);
            lblCollectableTime.Name = "lblCollectableTime";
            lblCollectableTime.Size = new System.Drawing.Size(101, 12);
            lblCollectableTime.TabIndex = 13;
            lblCollectableTime.Text = "****時間**分**秒";
            // 
            // lblCollectableTimeTitle
            // 
            lblCollectableTimeTitle.AutoSize = true;
            lblCollectableTimeTitle.Location = new System.Drawing.Point(6, 25);
            lblCollectableTimeTitle.Name = "lblCollectableTimeTitle";
            lblCollectableTimeTitle.Size = new System.Drawing.Size(77, 12);
            lblCollectableTimeTitle.TabIndex = 12;
            lblCollectableTimeTitle.Text = "収集可能時間";
            // 
            // gbSchedule
            // 
            gbSchedule.Controls.Add(lblFinSecond);
            gbSchedule.Controls.Add(lblFinDay);
            gbSchedule.Controls.Add(cbFinSecond);
            gbSchedule.Controls.Add(lblFinMinute);
            gbSchedule.Controls.Add(cbFinMinute);
            gbSchedule.Controls.Add(lblFinHour);
            gbSchedule.Controls.Add(cbFinHour);
            gbSchedule.Controls.Add(cbFinDay);
            gbSchedule.Controls.Add(lblFinMonth);
            gbSchedule.Controls.Add(cbFinMonth);
            gbSchedule.Controls.Add(lblFinYear);
            gbSchedule.Controls.Add(cbFinYear);
            gbSchedule.Controls.Add(lblBeginSecond);
            gbSchedule.Controls.Add(lblBeginDay);
            gbSchedule.Controls.Add(cbBeginSecond);
            gbSchedule.Controls.Add(lblBeginMinute);
            gbSchedule.Controls.Add(cbBeginMinute);
            gbSchedule.Controls.Add(lblBeginHour);
            gbSchedule.Controls.Add(cbBeginHour);
            gbSchedule.Controls.Add(cbBeginDay);
            gbSchedule.Controls.Add(lblBeginMonth);
            gbSchedule.Controls.Add(cbBeginMonth);
            gbSchedule.Controls.Add(lblBeginYear);
            gbSchedule.Controls.Add(cbBeginYear);
            gbSchedule.Controls.Add(lblFinTime);
            gbSchedule.Controls.Add(lblBeginTime);
            gbSchedule.Location = new System.Drawing.Point(8, 272);
            gbSchedule.Name = "gbSchedule";
            gbSchedule.Size = new System.Drawing.Size(462, 95);
            gbSchedule.TabIndex = 4;
            gbSchedule.TabStop = false;
            gbSchedule.Text = "スケジュール設定";
            // 
            // lblFinSecond
            // 
            lblFinSecond.AutoSize = true;
            lblFinSecond.Location = new System.Drawing.Point(434, 60);
            lblFinSecond.Name = "lblFinSecond";
            lblFinSecond.Size = new System.Drawing.Size(17, 12);
            lblFinSecond.TabIndex = 39;
            lblFinSecond.Text = "秒";
            // 
            // lblFinDay
            // 
            lblFinDay.AutoSize = true;
            lblFinDay.Location = new System.Drawing.Point(260, 59);
            lblFinDay.Name = "lblFinDay";
            lblFinDay.Size = new System.Drawing.Size(17, 12);
            lblFinDay.TabIndex = 38;
            lblFinDay.Text = "日";
            // 
            // cbFinSecond
            // 
            cbFinSecond.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinSecond.FormattingEnabled = true;
            cbFinSecond.ImeMode = ImeMode.Disable;
            cbFinSecond.Location = new System.Drawing.Point(394, 56);
            cbFinSecond.MaxLength = 2;
            cbFinSecond.Name = "cbFinSecond";
            cbFinSecond.Size = new System.Drawing.Size(40, 20);
            cbFinSecond.TabIndex = 12;
            // 
            // lblFinMinute
            // 
            lblFinMinute.AutoSize = true;
            lblFinMinute.Location = new System.Drawing.Point(377, 60);
            lblFinMinute.Name = "lblFinMinute";
            lblFinMinute.Size = new System.Drawing.Size(17, 12);
            lblFinMinute.TabIndex = 36;
            lblFinMinute.Text = "分";
            // 
            // cbFinMinute
            // 
            cbFinMinute.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinMinute.FormattingEnabled = true;
            cbFinMinute.ImeMode = ImeMode.Disable;
            cbFinMinute.Location = new System.Drawing.Point(337, 56);
            cbFinMinute.MaxLength = 2;
            cbFinMinute.Name = "cbFinMinute";
            cbFinMinute.Size = new System.Drawing.Size(40, 20);
            cbFinMinute.TabIndex = 11;
            // 
            // lblFinHour
            // 
            lblFinHour.AutoSize = true;
            lblFinHour.Location = new System.Drawing.Point(323, 60);
            lblFinHour.Name = "lblFinHour";
            lblFinHour.Size = new System.Drawing.Size(17, 12);
            lblFinHour.TabIndex = 34;
            lblFinHour.Text = "時";
            // 
            // cbFinHour
            // 
            cbFinHour.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinHour.FormattingEnabled = true;
            cbFinHour.ImeMode = ImeMode.Disable;
            cbFinHour.Location = new System.Drawing.Point(280, 56);
            cbFinHour.MaxLength = 2;
            cbFinHour.Name = "cbFinHour";
            cbFinHour.Size = new System.Drawing.Size(40, 20);
            cbFinHour.TabIndex = 10;
            // 
            // cbFinDay
            // 
            cbFinDay.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinDay.FormattingEnabled = true;
            cbFinDay.ImeMode = ImeMode.Disable;
            cbFinDay.Location = new System.Drawing.Point(220, 56);
            cbFinDay.MaxLength = 2;
            cbFinDay.Name = "cbFinDay";
            cbFinDay.Size = new System.Drawing.Size(40, 20);
            cbFinDay.TabIndex = 9;
            // 
            // lblFinMonth
            // 
            lblFinMonth.AutoSize = true;
            lblFinMonth.Location = new System.Drawing.Point(203, 60);
            lblFinMonth.Name = "lblFinMonth";
            lblFinMonth.Size = new System.Drawing.Size(17, 12);
            lblFinMonth.TabIndex = 31;
            lblFinMonth.Text = "月";
            // 
            // cbFinMonth
            // 
            cbFinMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinMonth.FormattingEnabled = true;
            cbFinMonth.ImeMode = ImeMode.Disable;
            cbFinMonth.Location = new System.Drawing.Point(163, 56);
            cbFinMonth.MaxLength = 2;
            cbFinMonth.Name = "cbFinMonth";
            cbFinMonth.Size = new System.Drawing.Size(40, 20);
            cbFinMonth.TabIndex = 8;
            // 
            // lblFinYear
            // 
            lblFinYear.AutoSize = true;
            lblFinYear.Location = new System.Drawing.Point(146, 60);
            lblFinYear.Name = "lblFinYear";
            lblFinYear.Size = new System.Drawing.Size(17, 12);
            lblFinYear.TabIndex = 29;
            lblFinYear.Text = "年";
            // 
            // cbFinYear
            // 
            cbFinYear.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFinYear.FormattingEnabled = true;
            cbFinYear.ImeMode = ImeMode.Disable;
            cbFinYear.Location = new System.Drawing.Point(94, 56);
            cbFinYear.MaxLength = 4;
            cbFinYear.Name = "cbFinYear";
            cbFinYear.Size = new System.Drawing.Size(52, 20);
            cbFinYear.TabIndex = 7;
            // 
            // lblBeginSecond
            // 
            lblBeginSecond.AutoSize = true;
            lblBeginSecond.Location = new System.Drawing.Point(434, 32);
            lblBeginSecond.Name = "lblBeginSecond";
            lblBeginSecond.Size = new System.Drawing.Size(17, 12);
            lblBeginSecond.TabIndex = 27;
            lblBeginSecond.Text = "秒";
            // 
            // lblBeginDay
            // 
            lblBeginDay.AutoSize = true;
            lblBeginDay.Location = new System.Drawing.Point(260, 31);
            lblBeginDay.Name = "lblBeginDay";
            lblBeginDay.Size = new System.Drawing.Size(17, 12);
            lblBeginDay.TabIndex = 26;
            lblBeginDay.Text = "日";
            // 
            // cbBeginSecond
            // 
            cbBeginSecond.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginSecond.FormattingEnabled = true;
            cbBeginSecond.ImeMode = ImeMode.Disable;
            cbBeginSecond.Location = new System.Drawing.Point(394, 28);
            cbBeginSecond.MaxLength = 2;
            cbBeginSecond.Name = "cbBeginSecond";
            cbBeginSecond.Size = new System.Drawing.Size(40, 20);
            cbBeginSecond.TabIndex = 6;
            // 
            // lblBeginMinute
            // 
            lblBeginMinute.AutoSize = true;
            lblBeginMinute.Location = new System.Drawing.Point(377, 32);
            lblBeginMinute.Name = "lblBeginMinute";
            lblBeginMinute.Size = new System.Drawing.Size(17, 12);
            lblBeginMinute.TabIndex = 14;
            lblBeginMinute.Text = "分";
            // 
            // cbBeginMinute
            // 
            cbBeginMinute.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginMinute.FormattingEnabled = true;
            cbBeginMinute.ImeMode = ImeMode.Disable;
            cbBeginMinute.Location = new System.Drawing.Point(337, 28);
            cbBeginMinute.MaxLength = 2;
            cbBeginMinute.Name = "cbBeginMinute";
            cbBeginMinute.Size = new System.Drawing.Size(40, 20);
            cbBeginMinute.TabIndex = 5;
            // 
            // lblBeginHour
            // 
            lblBeginHour.AutoSize = true;
            lblBeginHour.Location = new System.Drawing.Point(320, 32);
            lblBeginHour.Name = "lblBeginHour";
            lblBeginHour.Size = new System.Drawing.Size(17, 12);
            lblBeginHour.TabIndex = 12;
            lblBeginHour.Text = "時";
            // 
            // cbBeginHour
            // 
            cbBeginHour.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginHour.FormattingEnabled = true;
            cbBeginHour.ImeMode = ImeMode.Disable;
            cbBeginHour.Location = new System.Drawing.Point(280, 28);
            cbBeginHour.MaxLength = 2;
            cbBeginHour.Name = "cbBeginHour";
            cbBeginHour.Size = new System.Drawing.Size(40, 20);
            cbBeginHour.TabIndex = 4;
            // 
            // cbBeginDay
            // 
            cbBeginDay.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginDay.FormattingEnabled = true;
            cbBeginDay.ImeMode = ImeMode.Disable;
            cbBeginDay.Location = new System.Drawing.Point(220, 28);
            cbBeginDay.MaxLength = 2;
            cbBeginDay.Name = "cbBeginDay";
            cbBeginDay.Size = new System.Drawing.Size(40, 20);
            cbBeginDay.TabIndex = 3;
            // 
            // lblBeginMonth
            // 
            lblBeginMonth.AutoSize = true;
            lblBeginMonth.Location = new System.Drawing.Point(203, 32);
            lblBeginMonth.Name = "lblBeginMonth";
            lblBeginMonth.Size = new System.Drawing.Size(17, 12);
            lblBeginMonth.TabIndex = 9;
            lblBeginMonth.Text = "月";
            // 
            // cbBeginMonth
            // 
            cbBeginMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginMonth.FormattingEnabled = true;
            cbBeginMonth.ImeMode = ImeMode.Disable;
            cbBeginMonth.Location = new System.Drawing.Point(163, 28);
            cbBeginMonth.MaxLength = 2;
            cbBeginMonth.Name = "cbBeginMonth";
            cbBeginMonth.Size = new System.Drawing.Size(40, 20);
            cbBeginMonth.TabIndex = 2;
            // 
            // lblBeginYear
            // 
            lblBeginYear.AutoSize = true;
            lblBeginYear.Location = new System.Drawing.Point(146, 32);
            lblBeginYear.Name = "lblBeginYear";
            lblBeginYear.Size = new System.Drawing.Size(17, 12);
            lblBeginYear.TabIndex = 7;
            lblBeginYear.Text = "年";
            // 
            // cbBeginYear
            // 
            cbBeginYear.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBeginYear.FormattingEnabled = true;
            cbBeginYear.ImeMode = ImeMode.Disable;
            cbBeginYear.Location = new System.Drawing.Point(94, 28);
            cbBeginYear.MaxLength = 4;
            cbBeginYear.Name = "cbBeginYear";
            cbBeginYear.Size = new System.Drawing.Size(52, 20);
            cbBeginYear.TabIndex = 1;
            // 
            // lblFinTime
            // 
            lblFinTime.AutoSize = true;
            lblFinTime.Location = new System.Drawing.Point(9, 59);
            lblFinTime.Name = "lblFinTime";
            lblFinTime.Size = new System.Drawing.Size(79, 12);
            lblFinTime.TabIndex = 4;
            lblFinTime.Text = "モニタ終了日時";
            // 
            // lblBeginTime
            // 
            lblBeginTime.AutoSize = true;
            lblBeginTime.Location = new System.Drawing.Point(9, 31);
            lblBeginTime.Name = "lblBeginTime";
            lblBeginTime.Size = new System.Drawing.Size(79, 12);
            lblBeginTime.TabIndex = 3;
            lblBeginTime.Text = "モニタ開始日時";
            // 
            // gbMonitorInfo
            // 
            gbMonitorInfo.Controls.Add(lblRequestID);
            gbMonitorInfo.Controls.Add(txtRequestID);
            gbMonitorInfo.Controls.Add(txtComment);
            gbMonitorInfo.Controls.Add(lblComment);
            gbMonitorInfo.Controls.Add(lblBukken);
            gbMonitorInfo.Controls.Add(txtBukken);
            gbMonitorInfo.Location = new System.Drawing.Point(12, 92);
            gbMonitorInfo.Name = "gbMonitorInfo";
            gbMonitorInfo.Size = new System.Drawing.Size(458, 114);
            gbMonitorInfo.TabIndex = 1;
            gbMonitorInfo.TabStop = false;
            gbMonitorInfo.Text = "モニタ情報入力";
            // 
            // lblRequestID
            // 
            lblRequestID.AutoSize = true;
            lblRequestID.Location = new System.Drawing.Point(6, 27);
            lblRequestID.Name = "lblRequestID";
            lblRequestID.Size = new System.Drawing.Size(57, 12);
            lblRequestID.TabIndex = 7;
            lblRequestID.Text = "リクエストID";
            // 
            // txtRequestID
            // 
            txtRequestID.Enabled = false;
            txtRequestID.Location = new System.Drawing.Point(91, 24);
            txtRequestID.MaxLength = 50;
            txtRequestID.Name = "txtRequestID";
            txtRequestID.Size = new System.Drawing.Size(316, 19);
            txtRequestID.TabIndex = 1;
            txtRequestID.Text = "ST_YYYYMMDD_HHMMSS";
            // 
            // txtComment
            // 
            txtComment.Location = new System.Drawing.Point(91, 79);
            txtComment.MaxLength = 50;
            txtComment.Name = "txtComment";
            txtComment.Size = new System.Drawing.Size(316, 19);
            txtComment.TabIndex = 3;
            txtComment.Text = "**********";
            // 
            // lblComment
            // 
            lblComment.AutoSize = true;
            lblComment.Location = new System.Drawing.Point(6, 82);
            lblComment.Name = "lblComment";
            lblComment.Size = new System.Drawing.Size(38, 12);
            lblComment.TabIndex = 4;
            lblComment.Text = "コメント";
            // 
            // lblBukken
            // 
            lblBukken.AutoSize = true;
            lblBukken.Location = new System.Drawing.Point(6, 54);
            lblBukken.Name = "lblBukken";
            lblBukken.Size = new System.Drawing.Size(41, 12);
            lblBukken.TabIndex = 3;
            lblBukken.Text = "物件名";
            // 
            // txtBukken
            // 
            txtBukken.Location = new System.Drawing.Point(91, 51);
            txtBukken.MaxLength = 50;
            txtBukken.Name = "txtBukken";
            txtBukken.Size = new System.Drawing.Size(316, 19);
            txtBukken.TabIndex = 2;
            txtBukken.Text = "物件Ａ";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(395, 373);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "キャンセル";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnStart
            // 
            btnStart.Location = new System.Drawing.Point(314, 373);
            btnStart.Name = "btnStart";
            btnStart.Size = new System.Drawing.Size(75, 23);
            btnStart.TabIndex = 4;
            btnStart.Text = "開始";
            btnStart.UseVisualStyleBackColor = true;
            // 
            // FrmMonitorInput
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(485, 400);
            ControlBox = false;
            Controls.Add(gbSetTime);
            Controls.Add(gbCollectableTime);
            Controls.Add(gbSchedule);
            Controls.Add(gbMonitorInfo);
            Controls.Add(btnCancel);
            Controls.Add(btnStart);
            MaximizeBox = false;
            Name = "FrmMonitorInput";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "モニタ情報入力画面";
            gbSetTime.ResumeLayout(false);
            gbSetTime.PerformLayout();
            gbCollectableTime.ResumeLayout(false);
            gbCollectableTime.PerformLayout();
            gbSchedule.ResumeLayout(false);
            gbSchedule.PerformLayout();
            gbMonitorInfo.ResumeLayout(false);
            gbMonitorInfo.PerformLayout();
            ResumeLayout(false);
        }
    }
}
