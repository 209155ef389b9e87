/*
 * Speaks POP3 over a TcpClient and wraps the retrieved message text. PopDriver logs in with USER
 * and PASS and reads the message count from STAT. It lists the mailbox's unique IDs with UIDL and
 * flags IDs missing from the previous listing as new. It then fetches headers with "TOP n 0" and
 * reads or deletes messages with RETR and DELE. Every reply is read line by line through one
 * shared StreamReader, and multi-line replies end at a line holding only ".". PopMail,
 * PopMailHeader, PopMailBody and PopMailMultipart split raw text at the first blank line into
 * header and body, split multipart bodies on their boundary, and decode B-encoded header words.
 * The state field orders the calls: Login works only from Start, the mailbox methods only after
 * LoginCompleted, and Logout returns the instance to Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;



namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop 
{
	/// <summary>
	/// POPメールのヘッダ部を管理するクラスです。
	/// </summary>
	public class PopMailHeader 
	{
		/// <summary>
		/// ヘッダテキストを抽出してヘッダ情報を初期化します。
		/// </summary>
		/// <param name="mail">メール情報</param>
		/// <param name="searchFlg">true:メール情報内を検索して抽出 false:何もしない</param>
		public PopMailHeader(string mail, bool searchFlg)
		{
			// The lazy HEADER group stops at the first CRLF CRLF; if the text has no blank line
			// the match fails and the header becomes an empty string.
			if (searchFlg) {
				Match m = new Regex("^(?<HEADER>.+?)\\r\\n\\r\\n(?<BODY>.*)$",RegexOptions.Singleline).Match(mail);
				headerStr = m.Groups["HEADER"].Value;
			}
			else {
				// Used when the text is already header-only, for example when copying another
				// header's Text.
				headerStr = mail;
			}
		}

		/// <summary>
		/// Raw header text with CRLF line breaks; folded continuation lines are kept as they
		/// arrived.
		/// </summary>
		private string headerStr;

		/// <summary>
		/// ヘッダ文字列を返します。
		/// </summary>
		public string Text
		{
			get { return headerStr; }
		}

		/// <summary>
		/// ヘッダ項目名を元にヘッダ項目値を特定して返します。存在しない場合は空の配列を返します。
		/// </summary>
		public string[] this[string name]
		{
			// Folded lines are first joined, so "Subject: a\r\n b" becomes "Subject: a b" before
			// matching. The name is lowercased and given a trailing colon, so "Subject" and
			// "subject:" both match a line starting "SUBJECT:". Whole lines are returned, name
			// prefix included.
			get {
				// ヘッダ項目を取得
				string headerStr = System.Text.RegularExpressions.Regex.Replace(
					this.headerStr,@"\r\n\s+"," ");

				// 検索
				if (name != null  &&  name != "") {
					// The colon keeps a short name such as "To" from matching a longer header name
					// that merely starts with those letters.
					if (!name.EndsWith(":")) { name += ":"; }
					name = name.ToLower();
				}
				else {
					// A null or empty name selects every header line.
					name = null;
				}
				ArrayList al = new ArrayList();
				// A trailing line break would leave an empty last element, which only a null or
				// empty name returns.
				foreach (string line in headerStr.Replace("\r\n","\n").Split('\n')) {
					if (name == null  ||  line.ToLower().StartsWith(name)) {
						al.Add(line);
					}
				}
				// No match gives an empty array, never null.
				return (string[])al.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// Q､B文字列を解読して、通常の日本語文字列を返します。
		/// </summary>
		public static string Decode(string encodedtext) 
		{
			// Consumes one encoded word per pass: text before it, the word itself, and the
			// remainder in etc, which becomes the next input.
			string decodedtext = "";
			// For "A =?cs?B?xx?= B" the first pass appends "A " and the decoded xx, the second
			// finds no encoded word and appends " B" unchanged.
			while (encodedtext != "") {
				Match m = new Regex(@"(?<bdf>.*?)=\?(?<charset>[\w\-]+)\?(?<encoding>\w)\?(?<encodedstr>.+?)\?=(?<etc>.*)").Match(encodedtext);
				if (m.Groups["charset"].Value == "" 
					|| m.Groups["encoding"].Value == "" 
					|| m.Groups["encodedstr"].Value == "") 
				{
					// No complete encoded word is left, so the rest is copied as is and the loop
					// ends.
					decodedtext += encodedtext;
					encodedtext = "";
					continue;
				}

				// 平文を連結
				decodedtext += m.Groups["bdf"].Value;

				// Ｂ方式
				if (m.Groups["encoding"].Value == "B") {
					// Ｂ文字列を解釈して取得
					char[] b64buf = m.Groups["encodedstr"].Value.ToCharArray();
					// An invalid Base64 payload or a charset name unknown to Encoding.GetEncoding
					// throws, and the exception leaves Decode.
					byte[] b= System.Convert.FromBase64CharArray(b64buf, 0, b64buf.Length);
					// デコードして連結
					string decodedstr = System.Text.Encoding.GetEncoding(
						m.Groups["charset"].Value).GetString(b);
					// Only an uppercase "B" is decoded; "Q" and every other letter go to the
					// branch below and are rebuilt unchanged.
					decodedtext += decodedstr;
				}

				// 不明な方式
				else {
					// そのまま連結
					decodedtext += "=?" + m.Groups["charset"].Value + "?"
						+ m.Groups["encoding"].Value + "?" 
						+ m.Groups["encodedstr"].Value + "?=";
				}

				// 残りの文字列
				encodedtext = m.Groups["etc"].Value;
			}
			// Plain text and decoded words in their original order.
			return decodedtext;
		}
	}

	/// <summary>
	/// POPメールの本文部分を管理するクラスです。
	/// </summary>
	public class PopMailBody 
	{
		/// <summary>
		/// メール情報を元に本文部分を展開して初期化します。
		/// </summary>
		/// <param name="mail">メール情報</param>
		public PopMailBody(string mail)
		{
			// メール情報をヘッダ部と本文部に分離
			Match m = new Regex("^(?<HEADER>.+?)\\r\\n\\r\\n(?<BODY>.*)$",RegexOptions.Singleline).Match(mail);
			// Same split as PopMailHeader; with no blank line both header and body come out empty.
			string headerStr = m.Groups["HEADER"].Value;
			// Everything after the first blank line, including any multipart delimiters.
			this.bodyStr = m.Groups["BODY"].Value;

			// 本文情報の解釈
			m = new Regex("^Content-Type: multipart/.+; boundary=\"(?<KEYWORD>.+)\"\r?$",RegexOptions.IgnoreCase | RegexOptions.Multiline)
				.Match(headerStr);
			// The header regex needs one unfolded line with a quoted boundary, e.g. boundary="x";
			// an unquoted or folded boundary leaves KEYWORD empty and the body counts as
			// single-part.
			if (m.Groups["KEYWORD"].Value != "") {
				// Escaped so characters such as "+" or "." in the boundary match literally.
				string multipartKeyword = Regex.Escape(m.Groups["KEYWORD"].Value);

				// boundaryキーワードで本文を分割
				m = new Regex("--" + multipartKeyword + @"\r\n(?:(?<M>.+?)\r\n--" + multipartKeyword + @"\r\n)*(?<M>.+?)\r\n--" + multipartKeyword + "--",RegexOptions.Singleline)
					.Match(bodyStr);

				// ヘッダ情報に基づいてマルチパート情報を生成
				ArrayList al = new ArrayList();
				// The split regex needs the opening "--x\r\n", parts joined by "\r\n--x\r\n" and a
				// closing "\r\n--x--". Every part lands in the same group M, so
				// "--x\r\nP1\r\n--x\r\nP2\r\n--x--" yields captures "P1" and "P2" in order.
				// Without a closing delimiter nothing matches and the list stays empty.
				for (int i=0; i<m.Groups["M"].Captures.Count; i++) {
					if (m.Groups["M"].Captures[i].Value != "") {
						// マルチパート情報生成
						PopMailMultipart mp = new PopMailMultipart(m.Groups["M"].Captures[i].Value);
						al.Add(mp);
					}
				}
				this.multiparts = (PopMailMultipart[])al.ToArray(typeof(PopMailMultipart));
			}
			else {
				// 初期化
				this.multiparts = new PopMailMultipart[0];
			}
		}

		/// <summary>
		/// Body text after the first blank line.
		/// </summary>
		private string bodyStr;
		/// <summary>
		/// Empty array for single-part mail, never null.
		/// </summary>
		private PopMailMultipart[] multiparts;

		/// <summary>
		/// 本文情報文字列を返します。
		/// </summary>
		public string Text
		{
			get { return bodyStr; }
		}

		/// <summary>
		/// マルチパート情報を返します。
		/// </summary>
		public PopMailMultipart[] Multiparts
		{
			get { return multiparts; }
		}
	}

	/// <summary>
	/// POPメールのマルチパート情報を管理するクラスです。
	/// </summary>
	public class PopMailMultipart 
	{
		/// <summary>
		/// メール情報文字列を元にマルチパート情報を初期化します。
		/// </summary>
		/// <param name="mail">メール情報文字列</param>
		public PopMailMultipart(string mail)
		{
			// Raw part text, with its own header block, blank line and content.
			mailStr = mail;
		}

		private string mailStr;

		/// <summary>
		/// ヘッダ部を取得します。
		/// </summary>
		public PopMailHeader Header
		{
			// Parsed again on each access; nothing is cached.
			get { return new PopMailHeader(mailStr,true); }
		}

		/// <summary>
		/// 本文部を取得します。
		/// </summary>
		public PopMailBody Body
		{
			// A nested multipart inside this part is split the same way through the returned
			// body's Multiparts.
			get { return new PopMailBody(mailStr); }
		}
	}

	/// <summary>
	/// POPメールを管理するクラスです。
	/// </summary>
	public class PopMail {
		/// <summary>
		/// 新着メールのメール情報文字列を元に初期化します。新着メールの種類は不明として初期化されます。
		/// </summary>
		/// <param name="mail">メール情報文字列</param>
		public PopMail(string mail) : this(mail,PopMailType.Unknown) {}

		/// <summary>
		/// 新着メールのメール情報文字列とメール種類を指定して初期化します。
		/// </summary>
		/// <param name="mail">メール情報文字列</param>
		/// <param name="mailType">新着メール種類</param>
		public PopMail(string mail, PopMailType mailType)
		{
			// Removes a trailing "\r\n.\r\n" POP3 terminator when the given text still ends with
			// one.
			this.mailStr = Regex.Replace(mail,@"\r\n\.\r\n$","");
			this.mailType = mailType;
		}

		private string mailStr;
		private PopMail.PopMailType mailType;

		/// <summary>
		/// ヘッダ情報を返します。
		/// </summary>
		public PopMailHeader Header
		{
			// A new parse on each access.
			get { return new PopMailHeader(mailStr,true); }
		}

		/// <summary>
		/// 本文情報を返します。
		/// </summary>
		public PopMailBody Body
		{
			// A new parse on each access.
			get { return new PopMailBody(mailStr); }
		}

		/// <summary>
		/// 新着メールの種類を返します。
		/// </summary>
		public PopMail.PopMailType MailType
		{
			get { return mailType; }
			// Settable after construction; the one-argument constructor starts it at Unknown.
			set { mailType = value; }
		}

		/// <summary>
		/// 新着メールの種類を示す列挙型です。
		/// </summary>
		public enum PopMailType 
		{
			/// <summary>
			/// 新着メールの種類が不明です
			/// </summary>
			Unknown	= 0,
			/// <summary>
			/// メールオーダの情報メールです
			/// </summary>
			Monitor	= 1,
			/// <summary>
			/// メールオーダのエラー情報メールです。
			/// </summary>
			Error	= 2
		}
	}

	/// <summary>
	/// POP3サーバから警告メールを取得するクラスです。
	/// </summary>
	public class PopDriver {
		/// <summary>
		/// Prefix every POP3 success reply starts with.
		/// </summary>
		private static readonly string CHAR_OK = "+OK";
		private static readonly string CHAR_IDLE = "-ERR";

		/// <summary>
		/// None holds only inside the constructor; Start means ready to log in, LoginCompleted
		/// means a session is open.
		/// </summary>
		private enum State {
			None = -1,
			Start = 0,
			LoginCompleted = 1,
			MaxCnt = 2,
		}

		#region メンバ変数
		private PopDriver.State state;
		private TcpClient tcpclient;
		private StreamReader sr;
		/// <summary>
		/// Message count from STAT at login, returned as is by GetMessageList.
		/// </summary>
		private int receivedMessageCount;
		/// <summary>
		/// Current UIDL listing, rebuilt by getMailList on each GetMessageList call.
		/// </summary>
		List<UIDLInfo> servermaillist;
		/// <summary>
		/// Snapshot of the previous listing. Logout does not clear it, so new-mail detection
		/// carries across sessions of the same instance.
		/// </summary>
		List<UIDLInfo> localmaillist;

		private List<PopMail> m_MailList;

		/// <summary>
		/// 取得したメール情報を保持する配列を返します．
		/// </summary>
		public List<PopMail> MailList
		{
			get
			{
				return m_MailList;
			}
		}

		private ILogOutput LogDirector = null;
		#endregion

		#region POPドライバ自身の実装
		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public PopDriver() {
			// Ends in Start, so a new instance can go straight to Login.
			state = State.None;
			LogDirector = LogManager.GetLogOutputInstance(LogType.Pop);

			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			localmaillist = new System.Collections.Generic.List<UIDLInfo>();
			state = State.Start;

			// チェック用
			Console.WriteLine("------------------------------------------");
		}

		/// <summary>
		/// POP3サーバへのログインを行います。
		/// ログインが完了すると物理接続されたインスタンスとして状態を保つため、
		/// 受信及びログアウトを行うまで他のメソッドを使用することはできません。
		/// </summary>
		/// <param name="server">POP3サーバ名／IPアドレス</param>
		/// <param name="port">ポート番号</param>
		/// <param name="user">POP3サーバユーザ名</param>
		/// <param name="password">POP3サーバパスワード</param>
		/// <returns>受信メール数、エラー時は-1を返します</returns>
		public int Login(string server, int port, string user, string password) {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// 状態チェック
			if (state != State.Start) {
				// A second Login without Logout is refused here.
				return -1;
			}

			// A fresh TcpClient for each session; closeConnection disposes and nulls it.
			tcpclient = new TcpClient();

			try {
				System.Net.IPAddress ipAddr = null;
				// A literal address is used directly; anything else is passed to Connect as a host
				// name and resolved there.
				if (!System.Net.IPAddress.TryParse(server, out ipAddr))
				{
					//接続先情報がIPでない場合は名前解決の後、接続
					tcpclient.Connect(server, port);
					LogDirector.OutputLog("POPサーバ接続開始 ホスト：" + server +
						"  ポート：" + port.ToString());
				}
				else
				{
					//接続先情報が IP の場合
					tcpclient.Connect(ipAddr, port);
					LogDirector.OutputLog("POPサーバ接続開始 ホスト：" + ipAddr +
						"  ポート：" + port.ToString());
				}
			}
			catch (System.Net.Sockets.SocketException SocketEx)
			{
				// チェック用
				Console.WriteLine(SocketEx.ErrorCode.ToString());
				Console.WriteLine(SocketEx.Message);
				Console.WriteLine(SocketEx.GetType().ToString());
				if (SocketEx.InnerException != null)
				{
					Console.WriteLine(SocketEx.InnerException.Message);
				}

				closeConnection();
				LogDirector.OutputLog("POP接続エラー");

				// Socket failures close whatever was opened and are wrapped with the original
				// exception as inner exception; other exceptions are printed and rethrown
				// unchanged.
				throw new PopDriverException("POPサーバへの接続に失敗しました。", SocketEx);
			}
			catch (Exception Ex) {
				// チェック用
				Console.WriteLine("--ERROR--");
				Console.WriteLine(Ex.Message);
				Console.WriteLine(Ex.GetType().ToString());
				Console.WriteLine("------------------------------------------");

				throw;
			}

			// Replies are decoded as ASCII, so bytes above 127 read as '?'.
			sr = new System.IO.StreamReader(tcpclient.GetStream(), Encoding.ASCII);

			// サーバの応答を確認
			string cres = this.recieveRequest();
			// A rejected greeting returns -1, while rejected USER or PASS below throws, so callers
			// must handle both.
			if (!cres.StartsWith(CHAR_OK)) {
				// チェック用
				Console.WriteLine("--ERROR--" + cres + "-&-");
				Console.WriteLine("------------------------------------------");
				closeConnection();

				LogDirector.OutputLog("--ERROR--" + cres + "-&-");

				return -1;
			}

			// ユーザ名の送信
			this.sendRequest("USER " + user);
			cres = this.recieveRequest();
			if (!cres.StartsWith(CHAR_OK)) {
				// チェック用
				Console.WriteLine("--ERROR--" + cres + "-&-");
				Console.WriteLine("------------------------------------------");
				closeConnection();

				LogDirector.OutputLog("--ERROR--" + cres + "-&-");

				throw new PopDriverException("USERコマンドＮＧ");
			}

			// パスワードの送信
			this.sendRequest("PASS " + password);
			cres = this.recieveRequest();
			if (!cres.StartsWith(CHAR_OK)) {
				// チェック用
				Console.WriteLine("--ERROR--" + cres + "-&-");
				Console.WriteLine("------------------------------------------");
				closeConnection();

				LogDirector.OutputLog("--ERROR--" + cres + "-&-");

				throw new PopDriverException("PASSコマンドＮＧ");
			}

			// メール情報の取得
			this.sendRequest("STAT");
			cres = this.recieveRequest();
			if (!cres.StartsWith(CHAR_OK)) {
				// チェック用
				Console.WriteLine("--ERROR--" + cres + "-&-");
				Console.WriteLine("------------------------------------------");
				closeConnection();

				LogDirector.OutputLog("--ERROR--" + cres + "-&-");

				return -1;
			}

			// 受信したメール数を取得
			string[] result = cres.Split(' ');
			// For "+OK 3 1200" the second token "3" gives a count of 3; a malformed reply makes
			// int.Parse throw.
			receivedMessageCount = int.Parse(result[1]);

			// ステータスをログイン完了に設定
			this.state = State.LoginCompleted;

			// チェック用
			Console.WriteLine("-接続完了- メール数:{0}", receivedMessageCount);
			Console.WriteLine("------------------------------------------");

			LogDirector.OutputLog(string.Format("POPサーバ接続完了 メール数：{0}", receivedMessageCount));

			// Only after STAT succeeds does the state become LoginCompleted and the count get
			// returned.
			return receivedMessageCount;
		}

		/// <summary>
		/// POP3サーバからログアウトを行います。
		/// ログアウトを行い、コネクションと内部リソースを開放します。エラー時はfalseを返します。
		/// </summary>
		/// <returns>ログアウト成否</returns>
		public bool Logout() {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// 状態チェック
			if (state != State.LoginCompleted) {
				return false;
			}

			// QUITの送信
			this.sendRequest("QUIT");

			LogDirector.OutputLog("QUIT");

			string cRes = this.recieveRequest();
			bool ret = true;
			if (!cRes.StartsWith("+OK")) {
				// チェック用
				Console.WriteLine("--ERROR--" + cRes + "-&-");

				ret = false;

				LogDirector.OutputLog("--ERROR--" + cRes + "-&-");
			}

			// The connection closes and the state resets even after an -ERR reply, so the instance
			// can log in again.
			closeConnection();

			// チェック用
			Console.WriteLine("------------------------------------------");

			state = State.Start;

			return ret;
		}

		/// <summary>
		/// メール一覧情報を取得します。メール本体を取得したい場合はGetMessageメソッドを使用します。
		/// </summary>
		/// <param name="headers">ヘッダ情報</param>
		/// <param name="newArrivedFlgs">新着メールのフラグ</param>
		/// <returns>メール数（エラー時は-1)</returns>
		public int GetMessageList(out PopMailHeader[] headers, out bool[] newArrivedFlgs) {
			// 戻り値の初期化
			int ret = this.receivedMessageCount;

			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// 状態チェック
			headers = null;
			// Both outputs stay null on error and when the mailbox was empty at login; 0 is
			// returned in the empty case.
			newArrivedFlgs = null;
			if (state != State.LoginCompleted) {
				return -1;
			}

			// メール一覧情報の取得
			if (this.receivedMessageCount > 0) {
				// サーバ上のメール一覧情報を取得
				if (!getMailList()) {
					return -1;
				}

				// 新着メールを判定
				int newMailNum = setNewFlag();

				// 前回取得分を更新
				if (this.localmaillist.Count > 0) {
					// Reuses headers from the previous listing so that only new messages cost a
					// TOP round trip.
					updateMailList();
				}

				// 新着メールのヘッダ情報を取得
				if (newMailNum > 0) {
					// Fetches a header for every entry whose Header is still null, which after the
					// copy above means the new ones.
					if (!getMailHeader()) {
						return -1;
					}
					LogDirector.OutputLog(string.Format("メール一覧情報の取得 メール数：{0}", newMailNum));
				}

				// The current listing becomes the baseline for the next call; headers are copied
				// into new objects.
				this.localmaillist.Clear();
				foreach (UIDLInfo umi in this.servermaillist) {
					this.localmaillist.Add(
						new UIDLInfo(umi.UIDL,umi.NewArrivedFlg,
						new PopMailHeader(umi.Header.Text,false)));
				}

				// 戻り値生成
				headers = new PopMailHeader[this.servermaillist.Count];
				newArrivedFlgs = new bool[this.servermaillist.Count];
				// Arrays follow UIDL listing order, so index i stands for message number i + 1.
				for (int i=0; i<this.servermaillist.Count; i++) {
					headers[i] = new PopMailHeader(this.servermaillist[i].Header.Text,false);
					newArrivedFlgs[i] = this.servermaillist[i].NewArrivedFlg;
				}
			}

			return ret;
		}

		/// <summary>
		/// メール本文情報を取得します。
		/// </summary>
		/// <param name="msgNo">メール番号</param>
		/// <param name="mailStr">メール情報（本文ではありません）</param>
		/// <returns>取得成否</returns>
		public bool GetMessage(int msgNo, out string mailStr) {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// Callers get an empty string on every failure path.
			mailStr = string.Empty;

			// 状態チェック
			if (state != State.LoginCompleted) {
				return false;
			}

			// RETRコマンドを送信
			this.sendRequest("RETR " + msgNo);
			string cRes = this.recieveRequest();

			StringBuilder sb = new StringBuilder();
			if (!cRes.StartsWith("+OK")) {
				// チェック用
				Console.WriteLine("--ERROR--" + cRes + "-&-");

				// A rejected RETR closes the connection, though the state stays LoginCompleted.
				closeConnection();

				LogDirector.OutputLog(string.Format("--ERROR--" + cRes + "-&-", new object[] {}));

				return false;
			}
			else {
				// 終端行まで読み込む
				while (true) {
					cRes = this.recieveRequest();
					// After an I/O error recieveRequest returns "" rather than null, so sr == null
					// is the test that catches it; null means the stream ended.
					if (cRes == null || this.sr == null) {
						closeConnection();
						return false;
					}
					if (cRes == ".") {
						break;
					}
					sb.Append(cRes);
					// Lines are rejoined with CRLF, which the header/body split regexes depend on.
					sb.Append("\r\n");
				}

				// 戻り値生成用
				mailStr = sb.ToString();

				// チェック用
				Console.WriteLine("------------------------------------------");

				// The whole message text goes to the log.
				LogDirector.OutputLog("メール本文情報の取得：" + sb.ToString());

				return true;
			}
		}

		/// <summary>
		/// 指定したメール番号のメールを削除します。
		/// </summary>
		/// <param name="msgNo">メール番号</param>
		/// <returns>削除成否</returns>
		public bool DeleteMessage(int msgNo) {
			bool ret = true;

			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// 状態チェック
			if (state != State.LoginCompleted) {
				return false;
			}

			// DELEコマンドを送信
			this.sendRequest("DELE " + msgNo);

			LogDirector.OutputLog("DELE " + msgNo);

			string cRes = this.recieveRequest();

			if (!cRes.StartsWith("+OK")) {
				// チェック用
				Console.WriteLine("--ERROR--" + cRes + "-&-");

				closeConnection();

				LogDirector.OutputLog("--ERROR--" + cRes + "-&-");

				ret = false;
			}

			// チェック用
			Console.WriteLine("------------------------------------------");

			return ret;
		}
		#endregion

		#region コネクションの実装
		private void sendRequest(string str) {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);
			// The password is masked on the console only; the real command is sent below.
			Console.WriteLine("-SEND- {0}", str.StartsWith("PASS ") ? "PASS ********" : str);

			// コマンドを送信
			byte[] sendData = Encoding.ASCII.GetBytes(str + "\r\n");
			try {
				// With no client the command is silently dropped; after an IOException the
				// connection is closed, so the following read returns "" and the caller's "+OK"
				// check fails.
				if (tcpclient != null)
					this.tcpclient.GetStream().Write(sendData, 0, sendData.Length);
			}
			catch (System.IO.IOException ioEx) {
				// チェック用
				Console.WriteLine(ioEx.Message);
				if (ioEx.InnerException != null)
					Console.WriteLine(ioEx.InnerException.Message);
				Console.WriteLine(ioEx.GetType().ToString());

				closeConnection();
			}
			catch (Exception ex) {
				// チェック用
				Console.WriteLine("--ERROR--");
				Console.WriteLine(ex.Message);
				Console.WriteLine(ex.GetType().ToString());
			}

			// チェック用
			Console.WriteLine("------------------------------------------");
		}

		/// <summary>
		/// サーバからの応答データを受信します。
		/// </summary>
		/// <returns>サーバからの応答データ</returns>
		private string recieveRequest() {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// Stays "" when the reader is gone or an exception occurs; ReadLine itself returns
			// null at end of stream.
			string cResult = "";

			// サーバからのレスポンスを受け取る
			try {
				if (this.sr != null)
					cResult = sr.ReadLine();
			}
			catch (System.IO.IOException ioEx) {
				// チェック用
				Console.WriteLine(ioEx.Message);
				if (ioEx.InnerException != null)
					Console.WriteLine(ioEx.InnerException.Message);
				Console.WriteLine(ioEx.GetType().ToString());

				closeConnection();
			}
			catch (Exception ex) {
				// チェック用
				Console.WriteLine("--ERROR--");
				Console.WriteLine(ex.Message);
				Console.WriteLine(ex.GetType().ToString());
			}

			// チェック用
			Console.WriteLine("-RECV- {0}", cResult);
			Console.WriteLine("------------------------------------------");

			return cResult;
		}

		/// <summary>
		/// POP3コネクションを閉じます。
		/// </summary>
		private void closeConnection() {
			// ストリームを解放する
			if (this.sr != null) {
				// Both fields are nulled, so a second call does nothing and later sends and reads
				// become no-ops.
				this.sr.Dispose();
				this.sr = null;
			}

			if (this.tcpclient != null) {
				this.tcpclient.Close();

				this.tcpclient = null;
			}
		}
		#endregion

		#region UIDLを利用した新着メール判定用のメソッド
		/// <summary>
		/// サーバ上のメール一覧情報を取得します。
		/// </summary>
		private bool getMailList() {
			// チェック用
			Console.WriteLine("------------------------------------------");
			Console.WriteLine(MethodBase.GetCurrentMethod().Name);

			// 初期化
			this.servermaillist = new System.Collections.Generic.List<UIDLInfo>();

			// UIDLコマンドを送信
			this.sendRequest("UIDL");
			string cRes = this.recieveRequest();
			if (!cRes.StartsWith("+OK")) {
				// チェック用
				Console.WriteLine("--ERROR--" + cRes + "-&-");
				Console.WriteLine("------------------------------------------");
				this.closeConnection();
				return false;
			}
			else {
				// 終端行まで一覧を読み込む
				while (true) {
					cRes = this.recieveRequest();
					if (cRes == null || this.sr == null) {
						this.closeConnection();
						return false;
					}
					if (cRes == ".") {
						break;
					}
					// For "1 abc" idx is 1 and the UIDL is "abc". The message number is dropped,
					// so list position must match message number. Lines with no space, or starting
					// with one, are skipped.
					int idx = cRes.IndexOf(' ');
					if (idx > 0) {
						this.servermaillist.Add(new UIDLInfo(cRes.Substring(idx + 1),false,null));
					}
				}

				// 正常終了
				return true;
			}
		}

		/// <summary>
		/// 直近に取得したメールを基に、未取得のメールにメールフラグを立てます。
		/// </summary>
		/// <returns>新着メール数</returns>
		private int setNewFlag() {
			// ナイーブなアルゴリズムを採用している
			int i;
			int ret = 0;
			// With no earlier listing, as on an instance's first call, every message counts as
			// new.
			if (this.localmaillist.Count == 0) {
				// サーバ上のメールをすべて新着とする
				ret = this.servermaillist.Count;
				for (i=0; i<this.servermaillist.Count; i++) {
					this.servermaillist[i].NewArrivedFlg = true;
				}
			}
			else {
				// Plain nested search. For previous {a,b} and current {b,c} only c is flagged,
				// giving 1. Flags start false from getMailList, so unmatched entries are the only
				// ones set.
				for (i=0; i<this.servermaillist.Count; i++) {
					// フラグをクリア
					bool bFound = false;

					// 前回のユニークIDを検索
					for (int j=0; j<this.localmaillist.Count; j++) {
						if (this.servermaillist[i].UIDL == this.localmaillist[j].UIDL) {
							// 一致した場合
							bFound = true;
							break;
						}
					}

					// 戻り値生成用
					if (!bFound) {
						this.servermaillist[i].NewArrivedFlg = true;
						ret++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// 前回取得したメールのヘッダ部をメール一覧にコピーします。
		/// </summary>
		private void updateMailList() {
			// 前回の分を更新
			for (int i=0; i<this.servermaillist.Count; i++) {
				// 新着メールのフラグがONになっていないものを対象とする
				if (!this.servermaillist[i].NewArrivedFlg) {
					// ユニークＩＤが一致するものを検索
					for (int j=0; j<this.localmaillist.Count; j++) {
						if (this.servermaillist[i].UIDL == this.localmaillist[j].UIDL) {
							// Fresh header object from the old text; searchFlg false because it
							// already holds only the header.
							this.servermaillist[i].Header = new PopMailHeader(this.localmaillist[j].Header.Text,false);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// サーバから新着メールのヘッダ部を取得します。
		/// </summary>
		private bool getMailHeader() {
			// 戻り値初期化
			bool ret = true;

			// 最新のメールのヘッダのみを取得する
			for (int i=0; i<this.servermaillist.Count; i++) {
				// ヘッダ情報が存在しない場合に限りサーバから取得
				if (this.servermaillist[i].Header == null) {
					// メールのヘッダを読み取る
					int j = i + 1;
					// "TOP n 0" asks for the header plus zero body lines; n = i + 1 relies on
					// listing order matching message numbers.
					this.sendRequest("TOP " + j.ToString() + " 0");
					string cRes = this.recieveRequest();
					if (!cRes.StartsWith("+OK")) {
						// チェック用
						Console.WriteLine("--ERROR--" + cRes + "-&-");
						this.closeConnection();
						ret = false;
						// Headers after a failed TOP stay null and the method reports failure.
						break;
					}
					else {
						// ヘッダを読み込む
						StringBuilder sb = new StringBuilder();
						while (true) {
							cRes = this.recieveRequest();
							if (cRes == null || this.sr == null) {
								this.closeConnection();
								return false;
							}
							if (cRes == ".") {
								break;
							}
							sb.Append(cRes);
							sb.Append("\r\n");
						}

						// ヘッダ情報を生成
						this.servermaillist[i].Header = new PopMailHeader(sb.ToString(),true);
					}
				}
			}

			// 戻り値を返す
			return ret;
		}
		#endregion

		#region 内部使用クラスの定義
		/// <summary>
		/// One mailbox entry: unique ID, new flag and header, which is null until fetched or
		/// copied.
		/// </summary>
		private class UIDLInfo {
			public UIDLInfo(string uidl, bool newArrivedFlg, PopMailHeader header) {
				UIDL = uidl;
				NewArrivedFlg = newArrivedFlg;
				Header = header;
			}
			private string uidl;
			private bool newArrivedFlg;
			private PopMailHeader header;

			/// <summary>
			/// ユニークＩＤ
			/// </summary>
			public string UIDL
			{
				get { return uidl; }
				set { uidl = value; }
			}

			/// <summary>
			/// 新着メールフラグ
			/// </summary>
			public bool NewArrivedFlg
			{
				get { return newArrivedFlg; }
				set { newArrivedFlg = value; }
			}

			/// <summary>
			/// ヘッダ情報
			/// </summary>
			public PopMailHeader Header
			{
				get { return header; }
				set { header = value; }
			}
		}
		#endregion
	}

	/// <summary>
	/// Thrown by Login when connecting fails or the server rejects USER or PASS.
	/// </summary>
	public class PopDriverException : Exception
	{
		public PopDriverException()
		{
		}

		public PopDriverException(string message)
			: base(message)
		{
		}

		public PopDriverException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
