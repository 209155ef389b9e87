/*
 * Reads mail from a POP server on port 110 and keeps only messages whose subject marks them as
 * monitor mail or as a TOOMS reply. Matching messages can be deleted from the server, and
 * ProgressChanged is raised as the work moves along. GetMail logs in, fetches and logs out, and it
 * reports failures through errorMessage instead of throwing. GetG50Mail does the per-message work
 * and needs an open session. Both return the same _mailBodyList instance, which is never cleared
 * after construction, so results build up across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	#region 外部モジュールイベント用宣言

	/// <summary>
	/// G50メールチェックタイマー用通知デリゲート（進捗状況通知用デリゲート）
	/// </summary>
	/// <param name="sender">イベントの型//sender.ToString();</param>
	/// <param name="e">イベント引数</param>
	public delegate void OnMailCheckProgressChanged(object sender, ProgressChangedEventArgs e);

	#endregion

	/// <summary>
	/// G50メールチェッククラス
	/// </summary>
	public class G50MailCheck
	{
		#region メンバ変数
		//設定用変数
		//接続済みpop
		private string _popServer = "";                               //!< POPサーバ
		private string _popUser = "";                                 //!< POPユーザ名
		private string _popPassword = "";                             //!< POPパスワード
		/// <summary>
		/// Fixed at the standard POP3 port; only server, user and password vary per call.
		/// </summary>
		private readonly int _popPortNo = 110;                         //!< POPポート番号

		//取得変数
		private PopDriver _g50mailPop;                                           //!< G50メール設定クラス
		private PopMailHeader[] _mailHeaders;                                    //!< メイルヘッダ格納用配列
		private bool[] _isNewMail;                                               //!< メールが新着かどうかの判定値格納用配列
		private List<PopMail> _mailBodyList;                                     //!< 受信メールのポップメール格納用配列
		#endregion

		//----
		//イベント
		//----
		/// <summary>イベント定義：メールチェックタイマー用通知デリゲート（進捗状況通知用デリゲート）</summary>
		public event OnMailCheckProgressChanged ProgressChanged;

		//G50Mail駆動クラスインスタンス
		/// <summary>コンストラクタ</summary>
		public G50MailCheck()
		{
			// One PopDriver is reused for every call, and the result list starts empty.
			this._g50mailPop = new PopDriver();
			this._mailBodyList = new List<PopMail>(0);
		}

        /// <summary>
        /// ポップメール取得メソッド
        /// </summary>
        /// <param name="popServer">ポップサーバ</param>
        /// <param name="popUser">ポップユーザ名</param>
        /// <param name="popPassword">ポップパスワード</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>ポップメール格納用配列</returns>
		public List<PopMail> GetMail(string popServer, string popUser, string popPassword, out string errorMessage)
		{
			//ログイン先pop,username,passwordを登録
			this._popServer = popServer;
			this._popUser = popUser;
			this._popPassword = popPassword;

			// Stays empty on success. If both login and logout fail, the logout message replaces
			// the login one.
			errorMessage = "";

			//pop ログイン
			int mailCount = 0;
			try
			{
				// If Login throws, mailCount stays 0, so no messages are fetched but Logout is
				// still attempted.
				mailCount = this._g50mailPop.Login(this._popServer, this._popPortNo, this._popUser, this._popPassword);
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
			}
			//受信したメールが1件以上の場合はメール内容の取得
			if (mailCount > 0)
			{
				// Assigns back the same list GetG50Mail appended to, so earlier results stay at
				// its front.
				this._mailBodyList = this.GetG50Mail(true, mailCount);
			}
			//pop ログアウト
			try
			{
				this._g50mailPop.Logout();
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
			}

			// The accumulated list is returned even when an error message was set.
			return this._mailBodyList;
		}

        /// <summary>
        /// G50mail取得メソッド
        /// </summary>
        /// <param name="deleteReceivedMail">受信したメールを削除するかどうか</param>
        /// <param name="mailCount">メール数</param>
        /// <returns>ポップメール格納用配列</returns>
		public List<PopMail> GetG50Mail(bool deleteReceivedMail, int mailCount)
		{
			//進捗率変数
			int reportedProgress = 0;

			//初期化
			this._mailHeaders = new PopMailHeader[0];
			this._isNewMail = new bool[0];

			//取得したメール数分のメール内容に対して添付ファイルかどうかを解析
			for (int i = 0; i < mailCount; i++)
			{
				// Messages are numbered from 1, so i = 0 fetches message 1; one that cannot be
				// retrieved is skipped but still counts toward progress.
				System.Threading.Thread.Sleep(10);

				//メール本文格納用文字列変数
				string orgMailMessage = "";
				//メールNO
				int count = i + 1;
				//メール本文を取得できた場合の処理
				if (this._g50mailPop.GetMessage(count, out orgMailMessage) == true)
				{
					//メール本文格納用変数
					PopMail popMail = new PopMail(orgMailMessage);
					//サブジェクト取得
					string subject = string.Join("", popMail.Header["Subject"]);

					//メール本文に受信ボックスが入っている(定期メールや現状メールの場合"G50:受信ボックス"が入っている)
					PopMailBody popMailBody = new PopMailBody(orgMailMessage);

					//定期メールや現状メールの場合
					if (subject.Contains("受信ボックス") == true)
					{
						// The inbox subject is tested first, so a subject that also contains TOOMS
						// is kept as Monitor. Mail matching neither test is left on the server.
						popMail.MailType = PopMail.PopMailType.Monitor;
						this._mailBodyList.Add(popMail);
						//該当するメールを削除
						if (deleteReceivedMail == true)
						{
							// Under POP3 a deleted message keeps its number until the session
							// ends, so later numbers in this loop still point to the same
							// messages.
							this._g50mailPop.DeleteMessage(count);
						}
					}
					//メール等送信応答メールの場合
					else if (subject.ToUpper().Contains("TOOMS"))
					{
						// ToUpper makes the TOOMS match case-insensitive.
						popMail.MailType = PopMail.PopMailType.Error;
						this._mailBodyList.Add(popMail);
						//該当するメールを削除
						if (deleteReceivedMail == true)
						{
							this._g50mailPop.DeleteMessage(count);
						}
					}
				}

				//進捗処理（進捗率が変わった場合のみ、進捗通知を行う）
				if (this.ProgressChanged != null)
				{
					//進捗計算
					int progress = (int)((double)i / (double)mailCount * 100.0);

					//もし新しい進捗率が前の進捗率と異なっていたらイベント発生
					if (progress != reportedProgress)
					{
						//イベント発生
						this.ProgressChanged(this, new ProgressChangedEventArgs(progress, null));

						//進捗率を保持
						reportedProgress = progress;
					}
				}
			}

			// Progress is taken from i before each message finishes, so it never reaches 100. With
			// mailCount 4 the values are 0, 25, 50, 75; 0 equals the starting value, so events
			// fire only for 25, 50 and 75.
			return this._mailBodyList;
		}
	}
}
