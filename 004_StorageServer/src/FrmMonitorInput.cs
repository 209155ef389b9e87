/*
 * Dialog that collects a property name, a comment and an optional monitoring start and end
 * date-time, and that can push the PC clock to the data storage over HTTP. Load replaces the
 * designer captions with resource strings and fills every date and time drop-down with a dash
 * placeholder first, then real values. The year and month handlers rebuild the day list so it only
 * offers days that exist in the chosen month. Start runs four validators in a fixed order and
 * closes with OK only when all pass. The start and end checks compare against the time shown in
 * lblPCTime, which SetLoggerTime rewrites after a successful sync through MakeSetLoggerTime,
 * Common.PostXml and ResponseSetLoggerTime.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static StorageServer.My.Resources.Resources;
using System.Text;
using System.Windows.Forms;

namespace StorageServer
{
    [DesignerGenerated()]
	[ComVisible(false)]
	public partial class FrmMonitorInput : Form
	{

		public FrmMonitorInput()
		{
			// Load and Shown are subscribed here. The control event handlers are attached by the
			// property setters when InitializeComponent assigns each control.
			Load += FrmMonitorInput_Load;
			Shown += FrmMonitorInput_Shown;
			InitializeComponent();
		}

		private void FrmMonitorInput_Load(object sender, EventArgs e)
		{

			//フォーム
			Text = FrmMonitorInput_Title;

			//グループボックス
			gbSetTime.Text = FrmMonitorInput_gbSetTime;
			gbMonitorInfo.Text = FrmMonitorInput_gbMonitorInfo;
			gbCollectableTime.Text = FrmMonitorInput_gbCollectableTime;
			gbSchedule.Text = FrmMonitorInput_gbSchedule;

			//ラベル
			lblPCTimeTitle.Text = FrmMonitorInput_lblPCTimeTitle;
			lblDSTimeTitle.Text = FrmMonitorInput_lblDSTimeTitle;
			lblRequestID.Text = FrmMonitorInput_lblRequestID;
			lblBukken.Text = FrmMonitorInput_lblBukken;
			lblComment.Text = FrmMonitorInput_lblComment;
			lblCollectableTimeTitle.Text = FrmMonitorInput_lblCollectableTime;
			lblBeginTime.Text = FrmMonitorInput_lblBeginTime;
			lblBeginYear.Text = FrmMonitorInput_Year;
			lblBeginMonth.Text = FrmMonitorInput_Month;
			lblBeginDay.Text = FrmMonitorInput_Day;
			lblBeginHour.Text = FrmMonitorInput_Hour;
			lblBeginMinute.Text = FrmMonitorInput_Minute;
			lblBeginSecond.Text = FrmMonitorInput_Second;
			lblFinTime.Text = FrmMonitorInput_lblFinTime;
			lblFinYear.Text = FrmMonitorInput_Year;
			lblFinMonth.Text = FrmMonitorInput_Month;
			lblFinDay.Text = FrmMonitorInput_Day;
			lblFinHour.Text = FrmMonitorInput_Hour;
			lblFinMinute.Text = FrmMonitorInput_Minute;
			lblFinSecond.Text = FrmMonitorInput_Second;

			//ボタン
			btnSetTime.Text = FrmMonitorInput_btnSetTime;
			btnStart.Text = FrmMonitorInput_btnStart;
			btnCancel.Text = FrmMonitorInput_btnCancel;

			//テキストボックス
			txtBukken.Text = "";
			// Clears the sample texts set in the designer so the user starts from empty fields.
			txtComment.Text = "";

			//開始年の入力欄のコンボボックスアイテム追加
            int iLoop;
			// Index 0 is the "----" placeholder meaning not entered, so real years start at index
			// 1. The range runs from the current year through 2099 as four digits, so past years
			// cannot be chosen.
			cbBeginYear.Items.Add("----");
			for (iLoop = System.DateTime.Now.Year; iLoop <= 2099; iLoop++)
			{
				cbBeginYear.Items.Add(iLoop.ToString("D4"));
			}
			// The combo is a DropDownList, so assigning Text selects the matching item, here the
			// placeholder at index 0.
			cbBeginYear.Text = Conversions.ToString(cbBeginYear.Items[0]);

			//開始月の入力欄のコンボボックスアイテム追加
			cbBeginMonth.Items.Add("--");
			// Month items "01" to "12" sit at indexes 1 to 12, so SelectedIndex equals the month
			// number. The day-limit arrays in the change handlers rely on this.
			for (iLoop = 1; iLoop <= 12; iLoop++)
			{
				cbBeginMonth.Items.Add(iLoop.ToString("D2"));
			}
			cbBeginMonth.Text = Conversions.ToString(cbBeginMonth.Items[0]);

			//開始日の入力欄のコンボボックスアイテム追加
			cbBeginDay.Items.Add("--");
			// Lists 31 days before any month is chosen. The month and year handlers later shrink
			// this list to the length of the selected month.
			for (iLoop = 1; iLoop <= 31; iLoop++)
			{
				cbBeginDay.Items.Add(iLoop.ToString("D2"));
			}
			cbBeginDay.Text = Conversions.ToString(cbBeginDay.Items[0]);

			//開始時間（時）の入力欄のコンボボックスアイテム追加
			cbBeginHour.Items.Add("--");
			// Hours run 00 to 23 and minutes and seconds 00 to 59. The "--" entry at index 0 lets
			// btnStart_Click build the text "--:--:--" for an unset time.
			for (iLoop = 0; iLoop <= 23; iLoop++)
			{
				cbBeginHour.Items.Add(iLoop.ToString("D2"));
			}
			cbBeginHour.Text = Conversions.ToString(cbBeginHour.Items[0]);

			//開始時間（分）の入力欄のコンボボックスアイテム追加
			cbBeginMinute.Items.Add("--");
			for (iLoop = 0; iLoop <= 59; iLoop++)
			{
				cbBeginMinute.Items.Add(iLoop.ToString("D2"));
			}
			cbBeginMinute.Text = Conversions.ToString(cbBeginMinute.Items[0]);

			//開始時間（秒）の入力欄のコンボボックスアイテム追加
			cbBeginSecond.Items.Add("--");
			for (iLoop = 0; iLoop <= 59; iLoop++)
			{
				cbBeginSecond.Items.Add(iLoop.ToString("D2"));
			}
			cbBeginSecond.Text = Conversions.ToString(cbBeginSecond.Items[0]);

			//終了年の入力欄のコンボボックスアイテム追加
			cbFinYear.Items.Add("----");
			for (iLoop = System.DateTime.Now.Year; iLoop <= 2099; iLoop++)
			{
				cbFinYear.Items.Add(iLoop.ToString("D4"));
			}
			cbFinYear.Text = Conversions.ToString(cbFinYear.Items[0]);

			//終了月の入力欄のコンボボックスアイテム追加
			cbFinMonth.Items.Add("--");
			for (iLoop = 1; iLoop <= 12; iLoop++)
			{
				cbFinMonth.Items.Add(iLoop.ToString("D2"));
			}
			cbFinMonth.Text = Conversions.ToString(cbFinMonth.Items[0]);

			//終了日の入力欄のコンボボックスアイテム追加
			cbFinDay.Items.Add("--");
			for (iLoop = 1; iLoop <= 31; iLoop++)
			{
				cbFinDay.Items.Add(iLoop.ToString("D2"));
			}
			cbFinDay.Text = Conversions.ToString(cbFinDay.Items[0]);

			//終了時間（時）の入力欄のコンボボックスアイテム追加
			cbFinHour.Items.Add("--");
			for (iLoop = 0; iLoop <= 23; iLoop++)
			{
				cbFinHour.Items.Add(iLoop.ToString("D2"));
			}
			cbFinHour.Text = Conversions.ToString(cbFinHour.Items[0]);

			//終了時間（分）の入力欄のコンボボックスアイテム追加
			cbFinMinute.Items.Add("--");
			for (iLoop = 0; iLoop <= 59; iLoop++)
			{
				cbFinMinute.Items.Add(iLoop.ToString("D2"));
			}
			cbFinMinute.Text = Conversions.ToString(cbFinMinute.Items[0]);

			//終了時間（秒）の入力欄のコンボボックスアイテム追加
			cbFinSecond.Items.Add("--");
			for (iLoop = 0; iLoop <= 59; iLoop++)
			{
				cbFinSecond.Items.Add(iLoop.ToString("D2"));
			}
			cbFinSecond.Text = Conversions.ToString(cbFinSecond.Items[0]);

			//カーソルを文字列入力フィールドに移動する
			txtBukken.Select();

		}

		private void FrmMonitorInput_Shown(object sender, EventArgs e)
		{
			// 画面サイズ固定
			MinimumSize = Size;
			// Pinning the minimum and maximum to the current size stops resizing. It is done in
			// Shown, after DPI autoscaling has set the final size, rather than in Load.
			MaximumSize = Size;
		}

		/// <summary>
		/// 現在日時設定ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void btnSetTime_Click(object sender, EventArgs e)
		{
			SetLoggerTime();
		}

		/// <summary>
		/// 開始ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void btnStart_Click(object sender, EventArgs e)
		{
			// SelectedItem values are joined as "HH:mm:ss". An unset field contributes its "--",
			// so a blank time becomes "--:--:--", which the begin and end checks treat as not
			// entered.
			string strBeginTime = Conversions.ToString(cbBeginHour.SelectedItem + ":" + cbBeginMinute.SelectedItem + ":" + cbBeginSecond.SelectedItem);
			string strFinTime = Conversions.ToString(cbFinHour.SelectedItem + ":" + cbFinMinute.SelectedItem + ":" + cbFinSecond.SelectedItem);

			//物件名入力値チェック
			if (checkBukkenInput(txtBukken.Text) == false)
			{
				txtBukken.Focus();
				txtBukken.SelectAll();
				return;
			}
			//コメント入力値チェック
			if (checkCommentInput(txtComment.Text) == false)
			{
				txtComment.Focus();
				txtComment.SelectAll();
				return;
			}
			//モニタ開始日時入力値チェック
			if (checkBeginInput(Conversions.ToString(cbBeginYear.SelectedItem), Conversions.ToString(cbBeginMonth.SelectedItem), Conversions.ToString(cbBeginDay.SelectedItem), strBeginTime) == false)
			{
				cbBeginYear.Focus();
				cbBeginYear.SelectAll();
				return;
			}
			//モニタ終了日時入力値チェック
			if (checkFinInput(Conversions.ToString(cbBeginYear.SelectedItem), Conversions.ToString(cbBeginMonth.SelectedItem), Conversions.ToString(cbBeginDay.SelectedItem), strBeginTime, Conversions.ToString(cbFinYear.SelectedItem), Conversions.ToString(cbFinMonth.SelectedItem), Conversions.ToString(cbFinDay.SelectedItem), strFinTime) == false)
			{
				cbFinYear.Focus();
				cbFinYear.SelectAll();
				return;
			}

			// Setting DialogResult to OK closes the modal dialog. Only this path reports success,
			// because btnCancel yields Cancel through its designer setting.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// 開始日の年が変更されたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void cbBeginYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// With the month at "--" (index 0) there is no month length to apply, so the day
				// list is left unchanged.
				if (cbBeginMonth.SelectedIndex > 0)
				{
					// Maps month index to its maximum day count. Index 0 is the placeholder, and
					// February (index 2) starts at 29.
					int iDayLimit = new[] { (31), (31), (29), (31), (30), (31), (30), (31), (31), (30), (31), (30), (31) }[cbBeginMonth.SelectedIndex];
					string strDay = "--";

					// February drops to 28 only when a real year is selected and it fails the
					// Gregorian leap rule: divisible by 4, except centuries not divisible by 400.
					// For example, 2028 keeps 29 and 2027 gives 28.
					if (cbBeginMonth.SelectedIndex == 2 & cbBeginYear.SelectedIndex > 0)
					{
						int iYear = int.Parse(Conversions.ToString(cbBeginYear.SelectedItem));
						if ((iYear % 4 == 0 & (iYear % 100 != 0 | iYear % 400 == 0)) == false)
						{
							iDayLimit -= 1;
						}
					}

					// The chosen day survives only if it still exists in the month. For example,
					// day 31 with month 04 gives limit 30, so the day resets to "--".
					if (cbBeginDay.SelectedIndex > 0)
					{
						if (iDayLimit >= int.Parse(Conversions.ToString(cbBeginDay.SelectedItem)))
						{
							strDay = Conversions.ToString(cbBeginDay.SelectedItem);
						}
					}

					// The list is rebuilt from scratch so it holds exactly the placeholder plus
					// days 01 to iDayLimit. Selection is then restored by value, because indexes
					// may have shifted.
					cbBeginDay.Items.Clear();
					cbBeginDay.Items.Add("--");
					for (int iLoop = 1, loopTo = iDayLimit; iLoop <= loopTo; iLoop++)
					{
						cbBeginDay.Items.Add(iLoop.ToString("D2"));
					}

					cbBeginDay.SelectedItem = strDay;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_Err_StartYear + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// 開始日の月が変更されたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void cbBeginMonth_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Same rebuild as the year handler, but it also runs for the "--" month. In that
				// case index 0 gives 31 days.
				int iDayLimit = new[] { (31), (31), (29), (31), (30), (31), (30), (31), (31), (30), (31), (30), (31) }[cbBeginMonth.SelectedIndex];
				string strDay = "--";

				if (cbBeginMonth.SelectedIndex == 2 & cbBeginYear.SelectedIndex > 0)
				{
					int iYear = int.Parse(Conversions.ToString(cbBeginYear.SelectedItem));
					if ((iYear % 4 == 0 & (iYear % 100 != 0 | iYear % 400 == 0)) == false)
					{
						iDayLimit -= 1;
					}
				}

				if (cbBeginDay.SelectedIndex > 0)
				{
					if (iDayLimit >= int.Parse(Conversions.ToString(cbBeginDay.SelectedItem)))
					{
						strDay = Conversions.ToString(cbBeginDay.SelectedItem);
					}
				}

				cbBeginDay.Items.Clear();
				cbBeginDay.Items.Add("--");
				for (int iLoop = 1, loopTo = iDayLimit; iLoop <= loopTo; iLoop++)
				{
					cbBeginDay.Items.Add(iLoop.ToString("D2"));
				}

				cbBeginDay.SelectedItem = strDay;

			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_Err_StartMonth + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// 終了日の年が変更されたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void cbFinYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Mirrors cbBeginYear_SelectedIndexChanged for the end date fields.
				if (cbFinMonth.SelectedIndex > 0)
				{
					int iDayLimit = new[] { (31), (31), (29), (31), (30), (31), (30), (31), (31), (30), (31), (30), (31) }[cbFinMonth.SelectedIndex];
					string strDay = "--";

					if (cbFinMonth.SelectedIndex == 2 & cbFinYear.SelectedIndex > 0)
					{
						int iYear = int.Parse(Conversions.ToString(cbFinYear.SelectedItem));
						if ((iYear % 4 == 0 & (iYear % 100 != 0 | iYear % 400 == 0)) == false)
						{
							iDayLimit -= 1;
						}
					}

					if (cbFinDay.SelectedIndex > 0)
					{
						if (iDayLimit >= int.Parse(Conversions.ToString(cbFinDay.SelectedItem)))
						{
							strDay = Conversions.ToString(cbFinDay.SelectedItem);
						}
					}

					cbFinDay.Items.Clear();
					cbFinDay.Items.Add("--");
					for (int iLoop = 1, loopTo = iDayLimit; iLoop <= loopTo; iLoop++)
					{
						cbFinDay.Items.Add(iLoop.ToString("D2"));
					}

					cbFinDay.SelectedItem = strDay;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_Err_FinYear + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// 終了日の月が変更されたときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void cbFinMonth_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Mirrors cbBeginMonth_SelectedIndexChanged for the end date fields.
				int iDayLimit = new[] { (31), (31), (29), (31), (30), (31), (30), (31), (31), (30), (31), (30), (31) }[cbFinMonth.SelectedIndex];
				string strDay = "--";

				if (cbFinMonth.SelectedIndex == 2 & cbFinYear.SelectedIndex > 0)
				{
					int iYear = int.Parse(Conversions.ToString(cbFinYear.SelectedItem));
					if ((iYear % 4 == 0 & (iYear % 100 != 0 | iYear % 400 == 0)) == false)
					{
						iDayLimit -= 1;
					}
				}

				if (cbFinDay.SelectedIndex > 0)
				{
					if (iDayLimit >= int.Parse(Conversions.ToString(cbFinDay.SelectedItem)))
					{
						strDay = Conversions.ToString(cbFinDay.SelectedItem);
					}
				}

				cbFinDay.Items.Clear();
				cbFinDay.Items.Add("--");
				for (int iLoop = 1, loopTo = iDayLimit; iLoop <= loopTo; iLoop++)
				{
					cbFinDay.Items.Add(iLoop.ToString("D2"));
				}

				cbFinDay.SelectedItem = strDay;
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_Err_FinMonth + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// 物件名入力値確認メソッド
		/// </summary>
		/// <param name="strBukken"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool checkBukkenInput(string strBukken)
		{
			try
			{

				//未入力チェック
				if (Operators.CompareString(strBukken, "", false) == 0)
				{
					MessageBox.Show(FrmMonitorInput_checkBukkenInput_Err_NoInput, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//バイト数チェック
				if (Encoding.GetEncoding("Shift_JIS").GetByteCount(strBukken) > 51)
				{
					MessageBox.Show(FrmMonitorInput_checkBukkenInput_Err_Length, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//入力チェック
				if (Regex.IsMatch(strBukken, "[\\\\/>,\\*\\$.\"]"))
				{
					MessageBox.Show(FrmMonitorInput_checkBukkenInput_Err_Input, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_checkBukkenInput_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// コメント入力値確認メソッド
		/// </summary>
		/// <param name="strComment"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool checkCommentInput(string strComment)
		{
			try
			{

				//バイト数チェック
				if (Encoding.GetEncoding("Shift_JIS").GetByteCount(strComment) > 51)
				{
					MessageBox.Show(FrmMonitorInput_checkCommentInput_Err_Length, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

                //入力チェック
                if (Regex.IsMatch(strComment, "[']"))
				{
					MessageBox.Show(FrmMonitorInput_checkCommentInput_Err_Input, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_checkCommentInput_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// モニタ開始日時入力値確認メソッド
		/// </summary>
		/// <param name="strBeginYear"></param>
		/// <param name="strBeginMonth"></param>
		/// <param name="strBeginDay"></param>
		/// <param name="strBeginTime"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool checkBeginInput(string strBeginYear, string strBeginMonth, string strBeginDay, string strBeginTime)
		{
			try
			{
				string strBeginDateTime;
				// Builds "yyyy/MM/dd HH:mm:ss" from the combo texts, which DateTime.Parse reads
				// below.
				strBeginDateTime = strBeginYear + "/" + strBeginMonth + "/" + strBeginDay + " " + strBeginTime;

				//未入力チェック
				if (Operators.CompareString(strBeginDateTime, "----/--/-- --:--:--", false) == 0)
				{
					return true;
				}

				//入力チェック
				if (Regex.IsMatch(strBeginDateTime, "[-]"))
				{
					MessageBox.Show(FrmMonitorInput_checkBeginInput_Err_Input, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//日付の妥当性チェック
				if (CheckDate(strBeginYear, strBeginMonth, strBeginDay) == false)
				{
					MessageBox.Show(FrmMonitorInput_checkBeginInput_Err_Date, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//データストレージ現在日時との妥当性チェック
				if (System.DateTime.Compare(System.DateTime.Parse(strBeginDateTime), System.DateTime.Parse(lblPCTime.Text)) < 0)
				{
					MessageBox.Show(FrmMonitorInput_checkBeginInput_Err_Time, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_checkBeginInput_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// モニタ終了日時入力値確認メソッド
		/// </summary>
		/// <param name="strBeginYear"></param>
		/// <param name="strBeginMonth"></param>
		/// <param name="strBeginDay"></param>
		/// <param name="strBeginTime"></param>
		/// <param name="strFinYear"></param>
		/// <param name="strFinMonth"></param>
		/// <param name="strFinDay"></param>
		/// <param name="strFinTime"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool checkFinInput(string strBeginYear, string strBeginMonth, string strBeginDay, string strBeginTime, string strFinYear, string strFinMonth, string strFinDay, string strFinTime)
		{
			try
			{
				string strBeginDateTime;
				strBeginDateTime = strBeginYear + "/" + strBeginMonth + "/" + strBeginDay + " " + strBeginTime;

				string strFinDateTime;
				strFinDateTime = strFinYear + "/" + strFinMonth + "/" + strFinDay + " " + strFinTime;

				//未入力チェック
				if (Operators.CompareString(strFinDateTime, "----/--/-- --:--:--", false) == 0)
				{
					return true;
				}

				//入力チェック
				if (Regex.IsMatch(strFinDateTime, "[-]"))
				{
					MessageBox.Show(FrmMonitorInput_checkFinInput_Err_Input, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//日付の妥当性チェック
				if (CheckDate(strFinYear, strFinMonth, strFinDay) == false)
				{
					MessageBox.Show(FrmMonitorInput_checkFinInput_Err_Date, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//データストレージ現在日時との妥当性チェック
				if (System.DateTime.Compare(System.DateTime.Parse(strFinDateTime), System.DateTime.Parse(lblPCTime.Text)) < 0)
				{
					MessageBox.Show(FrmMonitorInput_checkFinInput_Err_Time, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				//終了日時妥当性チェック
				if (Regex.IsMatch(strBeginDateTime, "[-]") == false)
				{
					if (System.DateTime.Compare(System.DateTime.Parse(strFinDateTime), System.DateTime.Parse(strBeginDateTime)) <= 0)
					{
						MessageBox.Show(FrmMonitorInput_checkFinInput_Err_Begin, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_checkFinInput_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// 日付の妥当性チェック
		/// </summary>
		/// <param name="strYear"></param>
		/// <param name="strMonth"></param>
		/// <param name="strDay"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool CheckDate(string strYear, string strMonth, string strDay)
		{
			try
			{
				// Index 0 is unused because months are parsed as 1 to 12. February allows 29 here
				// and is narrowed by the leap-year test below.
				int[] arrLimit = new int[] { (0), (31), (29), (31), (30), (31), (30), (31), (31), (30), (31), (30), (31) };
				// A non-numeric part such as a placeholder makes int.Parse throw. The catch block
				// then reports it and returns false.
				int iYear = int.Parse(strYear);
				int iMonth = int.Parse(strMonth);
				int iDay = int.Parse(strDay);

				if (arrLimit[iMonth] < iDay)
				{
					return false;
				}

				// Only 02/29 needs the year. It fails for years not divisible by 4, and for
				// centuries not divisible by 400, such as 1900.
				if (iMonth == 2 & iDay == 29)
				{
					if ((iYear % 4 == 0 & (iYear % 100 != 0 | iYear % 400 == 0)) == false)
					{
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_checkDate_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// データストレージ日時設定メソッド
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool SetLoggerTime()
		{
			try
			{
				Common Com = new Common();
				string PCTime = "";
				string strTempTime = "";
				// The endpoint is data_logger.cgi on the host and port held in Common's static
				// fields.
				string strUri = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
				string strMsg = FrmMonitorInput_SetLoggerTime_Msg;
				string strTxt = "";
				string strRes = "";

				// One timestamp is reused for both the message and the labels, so the labels show
				// exactly the time that was sent.
				PCTime = System.DateTime.Now.ToString();
				// Drops the first two characters of the culture-formatted timestamp. With a
				// year-first format, these are the century digits of the year.
				strTempTime = PCTime.Substring(2);

				//送信電文作成
				if (MakeSetLoggerTime(strTempTime, ref strTxt) == false)
				{
					return false;
				}

				//送信・受信処理
				if (Com.PostXml(strMsg, strUri, strTxt, ref strRes) == false)
				{
					return false;
				}

				//応答解析処理
				if (ResponseSetLoggerTime(strRes) == false)
				{
					return false;
				}

				//ラベルへ設定
				lblPCTime.Text = PCTime;
				lblDSTime.Text = PCTime;

				MessageBox.Show(FrmMonitorInput_SetTimeSuccess, FrmMonitorInput_Title, MessageBoxButtons.OK);
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_SetLoggerTime_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// データストレージ設定送信電文作成メソッド
		/// </summary>
		/// <param name="strPCTime"></param>
		/// <param name="strTxt"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool MakeSetLoggerTime(string strPCTime, ref string strTxt)
		{
			// The XML is written into the string writer and read back as text after the writer is
			// closed.
			System.IO.StringWriter sw = new SJISStringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);

			try
			{
				//レスポンスXMLのコンテンツ作成
				writer.WriteStartDocument();

				// Produces a command element with mode="config" and the password from Common,
				// holding one config element whose set_time attribute carries the time string.
				writer.WriteStartElement("command");
				writer.WriteAttributeString("mode", "config");
				writer.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

				writer.WriteStartElement("config");
				writer.WriteAttributeString("set_time", strPCTime);

				writer.WriteEndElement();

				// WriteEndDocument closes the still-open command element. Close flushes the writer
				// so sw.ToString() returns the complete document.
				writer.WriteEndDocument();
				writer.Close();
				strTxt = sw.ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_MakeSetLoggerTime_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// The writer is also closed on failure. strTxt is left as the caller passed it.
				writer.Close();
				return false;
			}

			return true;
		}

		/// <summary>
		/// データストレージ設定応答解析メソッド
		/// </summary>
		/// <param name="strRes"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool ResponseSetLoggerTime(string strRes)
		{
			try
			{
				Common Com = new Common();
				XmlDocument objXmlDoc = new XmlDocument();

				//応答XMLから受信値取得
				if (Com.CheckResponse(strRes, FrmMonitorInput_ResponseSetLoggerTime_Err, ref objXmlDoc) == false)
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FrmMonitorInput_ResponseSetLoggerTime_Err + "\r\n" + ex.Message, ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		private void txtComment_KeyPress(object sender, KeyPressEventArgs e)
		{
			//入力チェック
			if (Regex.IsMatch(Conversions.ToString(e.KeyChar), "[']"))
			{
				// Setting KeyChar to '\0' discards the typed apostrophe before it reaches the box.
				e.KeyChar = '\0';
			}
		}

		private void txtBukken_KeyPress(object sender, KeyPressEventArgs e)
		{
			//入力チェック
			if (Regex.IsMatch(Conversions.ToString(e.KeyChar), @"[\\/:,;\*\?\""<>|\$.']"))
			{
				e.KeyChar = '\0';
			}
		}
	}
}
