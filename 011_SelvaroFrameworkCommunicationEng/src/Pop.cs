/*
 * Polls a POP mailbox on a timer and turns matching mails into events. Start builds a repeating
 * timer whose ticks go through Recv, which serializes runs under a lock and calls Receive; Receive
 * logs in through the shared PopDriver, lists headers, fetches flagged mails, raises RecvCompleted
 * or MnetResponceArrived according to keywords in one decoded header field, and deletes handled
 * mails. ReceiveOffline, GetMailCount and GetOfflineMailCount each log in and out on the same
 * driver. The keywords, header key and log texts come from ResourceStrings, which builds one
 * 306-byte buffer in its static constructor by unpacking a byte table and XOR-ing it with the
 * assembly name, then slices that buffer as UTF-16 text.
 */
using System;
using System.Text;
using System.Threading;

using System.Reflection;

using System.Timers;

using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family;

namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
	/// <summary>
	/// POP メール受信クライアントのエラー。
	/// </summary>
	public class PopException : ApplicationException
	{
		/// <summary>
		/// PopException クラスのインスタンスを初期化します。
		/// </summary>
		public PopException() : base()
		{
		}

		/// <summary>
		/// 指定するエラー メッセージを使用して、PopException クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="message">エラー メッセージ。</param>
		public PopException(string message) : base(message)
		{
		}

		/// <summary>
		/// 指定した各パラメータを使用して、PopException クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="info">Serializes the object データを保持 します。</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		public PopException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// 現在の例外の原因を表す例外への参照および指定するエラー メッセージを使用して、PopException クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="message">エラー メッセージ。</param>
		/// <param name="innerException">現在の例外の原因となる例外へのリファレンスです。内部例外が指定されていない場合は、null 参照。</param>
		public PopException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Carries one received text string in Data; the constructor stores the argument unchanged, so
	/// Data is null when null is passed.
	/// </summary>
	public sealed class PopEventArgs : EventArgs
	{
		#region variables
		private string data = string.Empty;
		#endregion

		public PopEventArgs(string recvData)
		{
			data = recvData;
		}

		#region properties
		public string Data
		{
			get { return data; }
			set { data = value; }
		}
		#endregion
	}

	/// <summary>
	/// POP メール受信クライアント機能を提供します。
	/// </summary>
	public sealed class Pop : IXmlRecv, IDisposable, IMnetMail
	{
		#region constuant
		/// <summary>
		/// Set once by the static constructor; the header checks below match against XmlKeyword,
		/// ControlCommand and OfflineTag with ordinal Contains, and Remark sets how much of a
		/// matching field is skipped.
		/// </summary>
		private static readonly string RecvCompleteString;
		private static readonly string XmlKeyword;
		private static readonly string ControlCommand;
		private static readonly string OfflineTag;
		private static readonly string Remark;
		#endregion

		#region variables
		/// <summary>
		/// System.Timers.Timer can raise Elapsed on different pool threads while an earlier tick is
		/// still running, so Recv locks on this object to keep two runs from driving the driver at
		/// once.
		/// </summary>
		private object thisLock = new object();

		private string server = "";
		/// <summary>
		/// The constructor does not set the port, so only the Port property changes it from the POP
		/// default.
		/// </summary>
		private int port = 110;
		private string user = "";
		private string password = "";

		/// <summary>
		/// Seconds; Start multiplies it by 1000 for the timer, so a new value only takes effect
		/// when a timer is created again after Stop.
		/// </summary>
		private int interval;

		/// <summary>
		/// One driver shared by the timer path and the public query methods; each of them logs in
		/// and out around its own work.
		/// </summary>
		private PopDriver driver;

		/// <summary>
		/// Null while stopped; Start creates a timer only when this is null.
		/// </summary>
		private System.Timers.Timer timer;

		private bool disposed = false;
		/// <summary>
		/// Handed back as the state of RecvCompleted events; set by Start(object).
		/// </summary>
		private object param = null;

		#region XmlRecvEvent
		/// <summary>
		/// Xml 受信完了通知を受ける EventHandler。
		/// </summary>
		public event System.EventHandler<XmlRecvCompletedEventArgs> RecvCompleted;
		#endregion

		#region MnetResponceEvent
		/// <summary>
		/// MNET 応答電文受信を通知します。
		/// </summary>
		public event EventHandler<MnetResponseArrivedEventArgs> MnetResponceArrived;
		#endregion
		#endregion

		#region constructor

		/// <summary>
		/// Runs once before the first use of Pop, so every instance shares the same keyword texts.
		/// </summary>
		static Pop()
		{
			RecvCompleteString = (string)ResourceStrings.KeywordText();
			XmlKeyword = (string)ResourceStrings.RecvSubjectPrefixText();
			ControlCommand = (string)ResourceStrings.MnetSubjectPrefixText();
			OfflineTag = (string)ResourceStrings.OfflineSubjectTagText();
			Remark = (string)ResourceStrings.SubjectSuffixText();
		}

		/// <summary>
		/// Pop クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="server">POP サーバ。</param>
		/// <param name="user">POP サーバに登録されているメールアカウント。</param>
		/// <param name="password">POP サーバに登録されているメールアカウントのパスワード。</param>
		/// <param name="interval">受信間隔（秒）。</param>
		internal Pop(string server, string user, string password, int interval)
		{
			// Nothing is checked or contacted here; the values are first used at the next login.
			this.server = server;
			this.user = user;
			this.password = password;
			this.interval = interval;

			//PopDriver 生成
			driver = new PopDriver();
		}

		/// <summary>
		/// finalizer
		/// </summary>
		~Pop()
		{
			// The disposed flag makes this do nothing when Dispose was already called explicitly.
			Dispose();
		}
		#endregion

		#region properties

		#region server
		/// <summary>
		/// POP サーバを取得または設定します。
		/// </summary>
		public string Server
		{
			get { return server; }
			// Read at each login, so a new value applies from the next tick or query call; the
			// same holds for Port, User and Password.
			set { server = value; }
		}
		#endregion

		#region port
		/// <summary>
		/// PopServer の ポート番号を取得または設定します。
		/// </summary>
		public int Port
		{
			get { return port; }
			set { port = value; }
		}
		#endregion

		#region user
		/// <summary>
		/// ユーザ名を取得または設定します。
		/// </summary>
		public string User
		{
			get { return user; }
			set { user = value; }
		}
		#endregion

		#region password
		/// <summary>
		/// パスワードを取得または設定します。
		/// </summary>
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		#endregion

		#region interval
		/// <summary>
		/// 受信間隔（秒）を取得または設定します。
		/// </summary>
		public int IntervalSec
		{
			get { return interval; }
			set { interval = value; }
		}
		#endregion

		#endregion

		#region methods

		#region Start
		/// <summary>
		/// 受信処理を開始します。
		/// </summary>
		public void Start()
		{
			// A second Start while running keeps the existing timer and its interval.
			if (timer == null)
			{
				// タイマ作成
				timer = new System.Timers.Timer(interval * 1000);
				// The timer constructor throws ArgumentException when the interval is zero or
				// negative, so IntervalSec must be at least 1 before Start; AutoReset keeps Recv
				// firing until Stop.
				timer.Elapsed += new ElapsedEventHandler(Recv);
				timer.AutoReset = true;

				// タイマ起動
				timer.Enabled = true;
			}
		}

		/// <summary>
		/// 受信処理を開始します。
		/// </summary>
		/// <param name="param">XmlRecvCompleted イベントで返されるオブジェクト。</param>
		public void Start(object param)
		{
			// When already started, this call only replaces param.
			Start();
			this.param = param;
		}
		#endregion

		#region Stop
		/// <summary>
		/// 受信処理を停止します。
		/// </summary>
		public void Stop()
		{
			// Has no effect when no timer exists, so Stop may be called before Start or twice.
			if (timer != null)
			{
				//タイマ停止
				timer.Enabled = false;
				// Nulling the field after release lets a later Start build a fresh timer with the
				// current interval.
				timer.Close();
				timer.Dispose();
				timer = null;
			}
		}
		#endregion

		#region  IDisposable Members
		/// <summary>
		/// リソースを解放します。
		/// </summary>
		public void Dispose()
		{
			// Stops the timer, then logs the driver out; disposed is set last, so any later call,
			// including the one from the finalizer, does nothing.
			if (!disposed)
			{
				// マネージ・リソースの解放処理
				Stop();

				//ログアウト
				driver.Logout();

				// ファイナライザが複数回呼ばれないようにする
				disposed = true;
			}
		}
		#endregion

		#region Recv

		#region Recv
		/// <summary>
		/// Timer callback; overlapping ticks wait on thisLock for the running Receive.
		/// </summary>
		private void Recv(object sender, ElapsedEventArgs e)
		{
			lock (thisLock)
			{
				Receive();
			}
		}

		private void Receive()
		{
			// Writes a banner, the method name with an action label, and the class name with the
			// managed thread id.
			Console.WriteLine((string)ResourceStrings.StartupBanner());
			Console.WriteLine((string)ResourceStrings.MethodLogFormat(), MethodBase.GetCurrentMethod().Name, ResourceStrings.ActionLabel());
			Console.WriteLine((string)ResourceStrings.ThreadLogFormat(), this.GetType().Name, Thread.CurrentThread.ManagedThreadId);

			XmlRecvCompletedEventArgs e;
			int recvCnt;
			PopMailHeader[] msgids;
			bool[] msgsizes;
			string from;
			string message;
			int lastMsg;
			int deleteCnt = 0;
			// Login returns the message count, or -1, which ends the run without any event; a
			// PopDriverException instead reaches both events, as a G50CommunicationException with
			// param for RecvCompleted and a PopException for MnetResponceArrived.
			try
			{
				//ログイン
				recvCnt = driver.Login(server, port, user, password);
			}
			catch (PopDriverException ex)
			{
				// 受信完了イベント発行
				e = new XmlRecvCompletedEventArgs(param, new G50CommunicationException(ex.Message, ex.InnerException));
				if (RecvCompleted != null)
				{
					// オフライン受信結果報告
					RecvCompleted(this, e);
				}

				if (MnetResponceArrived != null)
				{
					MnetResponceArrived(this, new MnetResponseArrivedEventArgs(new PopException(ex.Message, ex.InnerException)));
				}
				return;
			}

			if (recvCnt == -1)
			{
				return;
			}

			//受信メールヘッダ取得
			recvCnt = driver.GetMessageList(out msgids, out msgsizes);
			// GetMessageList returns the entry count and fills parallel arrays: one header and one
			// flag per message.
			if (recvCnt == -1)
			{
				return;
			}

			// Index i is POP message number i + 1; under POP3, DELE only marks a message until the
			// session ends, so numbers stay valid while the loop deletes.
			for (int i = 0; i < recvCnt; i++)
			{
				// Entries whose flag is false are neither fetched nor deleted.
				if (msgsizes[i])
				{
					lastMsg = i + 1;
					// Takes the first value of the header field named by HeaderKey and decodes it;
					// XmlKeyword is tested before ControlCommand, so a field holding both takes
					// the XML path.
					from = PopMailHeader.Decode(msgids[i][(string)ResourceStrings.HeaderKey()][0]);

					//NYK5 通知
					if (from.Contains(XmlKeyword))
					{
						if (!driver.GetMessage(lastMsg, out message))
						{
							return;
						}

						PopMailBody popMailBody = new PopMailBody(message);
						// Skips the RecvPrefix text, XmlKeyword, one more character and Remark;
						// for instance lengths 4, 6 and 2 give a start index of 13.
						e = new XmlRecvCompletedEventArgs(from.Substring(((string)ResourceStrings.RecvPrefix()).Length + XmlKeyword.Length + 1 + Remark.Length));
						e.State = param;
						// Data is the body parsed by PopMailBody, and State carries the object
						// passed to Start(object).
						e.Data = popMailBody.Text;    // PopMailBody.Text - メール本文。

						if (RecvCompleted != null)
						{
							// オフライン受信結果報告
							RecvCompleted(this, e);
						}

						// The mail is deleted only after handlers have seen it; the delete result
						// is not checked on this path.
						deleteCnt++;
						driver.DeleteMessage(lastMsg);
					}
					else if (from.Contains(ControlCommand))
					{
						if (!driver.GetMessage(lastMsg, out message))
						{
							return;
						}

						if (MnetResponceArrived != null)
						{
							// Handlers receive the whole fetched message text, not a parsed body.
							MnetResponceArrived(this, new MnetResponseArrivedEventArgs(message));
						}

						// A failed delete ends the run at once, before Logout.
						if (!driver.DeleteMessage(lastMsg))
						{
							return;
						}

						if (message.IndexOf((string)ResourceStrings.ErrorMarker()) == -1)
						{
							deleteCnt++;
						}
					}
				}
			}

			// Logout is reached only when the loop finished without an early return.
			driver.Logout();
		}
		#endregion

		#region オフライン受信
		/// <summary>
		///  オフライン受信を実行します。
		/// </summary>
		/// <returns>保持メール数</returns>
		public int ReceiveOffline(int maxRecvMailCnt, out string[] recvMessage)
		{
			// Stays null unless login reports at least one mail.
			recvMessage = null;
			int recvCnt = driver.Login(server, port, user, password);
			if (recvCnt > 0)
			{
				//取得するメール件数制限
				if ((maxRecvMailCnt > 0) && (recvCnt > maxRecvMailCnt))
				{
					recvCnt = maxRecvMailCnt;
				}

				recvMessage = new string[recvCnt];

				string message;
				int lastMsg;
				int added = 0;
				for (int i = recvCnt - 1; i >= 0; i--)
				{
					lastMsg = i + 1;
					if (driver.GetMessage(lastMsg, out message))
					{
						// The header is parsed from the full message; tagged mails are deleted
						// after the fetch, but every fetched message is stored whether tagged or
						// not.
						if (new PopMailHeader(message, true)[(string)ResourceStrings.HeaderKey()][0].Contains(OfflineTag))
						{
							driver.DeleteMessage(lastMsg);
						}
					}

					// An empty message stops the loop and the return value becomes the number
					// stored, so slots past it stay null.
					if (message.Length == 0)
					{
						recvCnt = added;
						break;
					}

					recvMessage[added++] = message;
				}
			}

			// Logout runs on every path; when login returned 0 or -1, that value is returned and
			// recvMessage stays null.
			driver.Logout();
			return recvCnt;
		}
		#endregion

		#endregion

		/// <summary>
		/// メールの保持件数を取得します。
		/// </summary>
		/// <returns>メールの保持件数。</returns>
		public int GetMailCount()
		{
			int result = driver.Login(server, port, user, password);
			// A failed login is reported as zero mails.
			if (result == -1)
			{
				result = 0;
			}
			driver.Logout();
			return result;
		}

		/// <summary>
		/// オフラインメールの保持件数を取得します。
		/// </summary>
		/// <returns>オフラインメールの保持件数。</returns>
		public int GetOfflineMailCount()
		{
			if (driver.Login(server, port, user, password) == -1)
			{
				driver.Logout();
				return 0;
			}

			PopMailHeader[] msgids;
			bool[] msgsizes;
			int ret = driver.GetMessageList(out msgids, out msgsizes);
			int recvCnt = 0;
			if (ret > 0)
			{
				string from;
				int lastMsg;
				// Walks every header regardless of the flags array; besides counting
				// offline-tagged mails, it deletes mails carrying XmlKeyword or ControlCommand.
				for (int i = 0; i < msgids.Length; i++)
				{
					from = PopMailHeader.Decode(msgids[i][(string)ResourceStrings.HeaderKey()][0]);
					if (from.Contains(OfflineTag))
					{
						recvCnt++;
					}
					else if (from.Contains(XmlKeyword) || from.Contains(ControlCommand))
					{
						lastMsg = i + 1;
						driver.DeleteMessage(lastMsg);
					}
				}
			}

			driver.Logout();
			return recvCnt;
		}
		#endregion
	}
}
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
/// <summary>
/// Serves fixed UTF-16 texts as slices of one buffer; each accessor decodes a byte offset and an
/// even byte count, and the twelve slices together cover bytes 0 to 306 without gaps or overlap.
/// </summary>
internal sealed class ResourceStrings
{
	/// <summary>
	/// The 306-byte buffer built by Decrypt, held as object and cast back in each accessor.
	/// </summary>
	private static readonly object data;
	private static readonly object encoding;

	internal static object KeywordText()
	{
		return ((Encoding)encoding).GetString((byte[])data, 50, 20);
	}

	internal static object RecvSubjectPrefixText()
	{
		return ((Encoding)encoding).GetString((byte[])data, 250, 28);
	}

	internal static object MnetSubjectPrefixText()
	{
		return ((Encoding)encoding).GetString((byte[])data, 28, 22);
	}

	internal static object OfflineSubjectTagText()
	{
		return ((Encoding)encoding).GetString((byte[])data, 244, 6);
	}

	internal static object SubjectSuffixText()
	{
		return ((Encoding)encoding).GetString((byte[])data, 70, 6);
	}

	internal static object HeaderKey()
	{
		return ((Encoding)encoding).GetString((byte[])data, 14, 14);
	}

	internal static object StartupBanner()
	{
		return ((Encoding)encoding).GetString((byte[])data, 76, 86);
	}

	internal static object MethodLogFormat()
	{
		return ((Encoding)encoding).GetString((byte[])data, 0, 14);
	}

	internal static object ActionLabel()
	{
		return ((Encoding)encoding).GetString((byte[])data, 236, 8);
	}

	internal static object ThreadLogFormat()
	{
		return ((Encoding)encoding).GetString((byte[])data, 180, 56);
	}

	internal static object RecvPrefix()
	{
		return ((Encoding)encoding).GetString((byte[])data, 162, 18);
	}

	internal static object ErrorMarker()
	{
		return ((Encoding)encoding).GetString((byte[])data, 278, 28);
	}

	static ResourceStrings()
	{
		// Decrypt runs before encoding is assigned; the accessors read both only after this
		// constructor has finished.
		data = Decrypt((object)new byte[]
		{
			213, 189, 24, 9, 174, 185, 99, 132, 63, 105,
			42, 244, 161, 49, 29, 124, 41, 250, 114, 160,
			107, 6, 180, 32, 207, 12, 155, 227, 66, 115,
			156, 74, 151, 64, 98, 162, 238, 55, 230, 70,
			170, 101, 227, 36, 87, 149, 128, 121, 41, 70,
			26, 115, 35, 170, 37, 3, 75, 0, 0, 0,
			75, 0, 0, 0, 0, 0, 0, 128, 123, 0,
			48, 0, 125, 0, 32, 0, 123, 0, 49, 101,
			22, 99, 58, 108, 23, 117, 18, 32, 70, 108,
			4, 114, 23, 117, 17, 110, 125, 101, 63, 0,
			0, 0, 128, 117, 13, 108, 28, 110, 81, 110,
			55, 107, 27, 116, 52, 101, 5, 99, 12, 108,
			22, 117, 40, 32, 97, 108, 45, 114, 38, 117,
			0, 110, 76, 101, 0, 0, 0, 128, 7, 117,
			9, 108, 6, 110, 73, 110, 40, 107, 33, 116,
			45, 101, 70, 99, 68, 108, 79, 117, 93, 32,
			1, 108, 76, 114, 89, 117, 72, 110, 16, 0,
			64, 0, 128, 101, 95, 117, 65, 108, 88, 110,
			16, 110, 72, 107, 66, 116, 84, 71, 3, 16,
			0, 38, 110, 72, 110, 7, 107, 5, 116, 28,
			101, 8, 99, 29, 108, 88, 117, 0, 0, 128,
			128, 80, 32, 119, 108, 26, 114, 68, 117, 24,
			110, 96, 101, 82, 117, 33, 108, 20, 110, 83,
			110, 4, 107, 8, 128, 15, 99, 73, 108, 54,
			117, 24, 4, 0, 0, 128, 32, 94, 1, 3,
			21, 117, 1, 110, 116, 101, 54, 117, 81, 108,
			46, 110, 70, 110, 84, 107, 18, 116, 36, 101,
			40, 99, 8, 108, 14, 117, 28, 32, 0, 0,
			32, 128, 108, 108, 12, 114, 0, 117, 55, 110,
			88, 101, 72, 117, 76, 108, 45, 110, 112, 110,
			41, 107, 61, 1, 1, 26, 99, 28, 108, 7,
			117, 3, 32, 88, 16, 16, 0, 128, 108, 47,
			114, 27, 1, 4, 84, 101, 20, 117, 21, 108,
			60, 129, 1, 17, 107, 10, 116, 11, 101, 29,
			99, 8, 108, 14, 117
		});
		encoding = Encoding.Unicode;
	}

	/// <summary>
	/// Unpacks the table into 306 bytes, then XORs every byte from index 11 on with the reversed,
	/// lowercased UTF-8 bytes of the executing assembly's full name.
	/// </summary>
	private static object Decrypt(object source)
	{
		byte[] buffer = new byte[306];
		Unpack((byte[])source, buffer);
		byte[] key = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
		// The subtraction is truncated to a byte before use.
		byte keyLength = (byte)(key.Length - 37);
		Array.Reverse((Array)key);
		for (int index = 11; index < buffer.Length; index++)
		{
			// ~keyLength is -(keyLength + 1), and C# % takes the sign of the dividend, so the key
			// index is index mod (keyLength + 1); with keyLength 20, index 30 uses key[9].
			buffer[index] = (byte)(buffer[index] ^ key[index % ~keyLength]);
		}
		return buffer;
	}

	/// <summary>
	/// Little-endian read of 1 to 4 bytes; bytes 0x34, 0x12 with size 2 give 0x1234, and any other
	/// size returns 0.
	/// </summary>
	private static uint ReadUInt(object source, int offset, int size)
	{
		byte[] bytes = (byte[])source;
		switch (size)
		{
		case 4:
			return (uint)(bytes[offset] + (bytes[offset + 1] << 8) + (bytes[offset + 2] << 16) + (bytes[offset + 3] << 24));
		case 3:
			return (uint)(bytes[offset] + (bytes[offset + 1] << 8) + (bytes[offset + 2] << 16));
		case 2:
			return (uint)(bytes[offset] + (bytes[offset + 1] << 8));
		case 1:
			return bytes[offset];
		default:
			return 0u;
		}
	}

	/// <summary>
	/// Copies forward one byte at a time, so overlapping ranges repeat a pattern: distance 1 and
	/// count 3 write the previous byte three times.
	/// </summary>
	private static void CopyBytes(object source, int sourceIndex, object destination, int destinationIndex, int count)
	{
		for (int index = 0; index < count; index++)
		{
			((byte[])destination)[destinationIndex + index] = ((byte[])source)[sourceIndex + index];
		}
	}

	/// <summary>
	/// Decodes an LZ-style stream into exactly 306 bytes: a 32-bit control word supplies one flag
	/// per item, 0 for literal bytes and 1 for a back-reference or run.
	/// </summary>
	private static void Decompress(byte[] source, int sourceIndex, byte[] destination, int destinationIndex)
	{
		int srcPos = sourceIndex;
		int dstPos = destinationIndex;
		int dstEnd = destinationIndex + 306;
		// The literal path copies 4 bytes at a time, so the last 3 output bytes are left to the
		// byte-by-byte tail loop.
		int dstLimit = dstEnd - 3;
		uint control = 1u;
		if (dstPos >= dstLimit)
		{
			// Output too short for the main loop: the 4-byte control word is skipped and the rest
			// copied as raw bytes.
			srcPos += 4;
			while (dstPos < dstEnd)
			{
				destination[dstPos++] = source[srcPos++];
			}
			return;
		}
		while (true)
		{
			if (control == 1)
			{
				// When only the value 1 is left, every flag of the previous word is spent, so the
				// next 4 bytes become the new control word.
				control = ReadUInt(source, srcPos, 4);
				srcPos += 4;
			}
			// Four bytes are always read, but srcPos advances only by the real token size of each
			// branch.
			uint token = ReadUInt(source, srcPos, 4);
			if ((control & 1) == 1)
			{
				control >>= 1;
				uint distance;
				if ((token & 3u) == 0)
				{
					// Low bits 00: a 1-byte token; 0xC8 gives distance 0xC8 >> 2 = 50 and copies 3
					// bytes from 50 back.
					distance = ((token & 0xFF) >> 2);
					CopyBytes(destination, dstPos - (int)distance, destination, dstPos, 3);
					dstPos += 3;
					srcPos++;
				}
				else if ((token & 2u) == 0)
				{
					// Low bits 01: a 2-byte token with a 14-bit distance and a length of 3.
					distance = ((token & 0xFFFFu) >> 2);
					CopyBytes(destination, dstPos - (int)distance, destination, dstPos, 3);
					dstPos += 3;
					srcPos += 2;
				}
				else if ((token & 1u) == 0)
				{
					// Low bits 10: distance from bits 6 to 15 and length from bits 2 to 5 plus 3,
					// so 3 to 18 bytes.
					distance = ((token & 0xFFFFu) >> 6);
					uint length = ((token >> 2) & 0xF) + 3;
					CopyBytes(destination, dstPos - (int)distance, destination, dstPos, (int)length);
					dstPos += (int)length;
					srcPos += 2;
				}
				else if ((token & 4u) == 0)
				{
					// Low bits 011: a 3-byte token, length from bits 3 to 7 plus 3 and distance
					// from bits 8 to 23.
					distance = ((token & 0xFFFFFFu) >> 8);
					uint length = ((token >> 3) & 0x1F) + 3;
					CopyBytes(destination, dstPos - (int)distance, destination, dstPos, (int)length);
					dstPos += (int)length;
					srcPos += 3;
				}
				else if ((token & 8u) == 0)
				{
					// Low bits 0111: a 4-byte token with distance from bit 15 up; a zero distance
					// means an explicit 4-byte length and 4-byte distance follow, 12 bytes in all.
					distance = (token >> 15);
					uint length;
					if (distance != 0)
					{
						length = ((token >> 4) & 0x7FF) + 3;
						srcPos += 4;
					}
					else
					{
						length = ReadUInt(source, srcPos + 4, 4);
						distance = ReadUInt(source, srcPos + 8, 4);
						srcPos += 12;
					}
					CopyBytes(destination, dstPos - (int)distance, destination, dstPos, (int)length);
					dstPos += (int)length;
				}
				else
				{
					// Low bits 1111: a run of one byte taken from bits 16 to 23; a zero 12-bit
					// length means a 4-byte length follows the 3-byte token.
					byte fill = (byte)(token >> 16);
					uint length = (token >> 4) & 0xFFF;
					if (length != 0)
					{
						srcPos += 3;
					}
					else
					{
						length = ReadUInt(source, srcPos + 3, 4);
						srcPos += 7;
					}
					for (int count = 0; count < (long)(ulong)length; count++)
					{
						destination[dstPos++] = fill;
					}
				}
			}
			else
			{
				// Copies 4 literal bytes but advances by the count of consecutive zero flags in
				// the low four control bits; low bits 0100 give a step of 2 and 1000 a step of 3.
				CopyBytes(source, srcPos, destination, dstPos, 4);
				int flags = (int)control & 0xF;
				int step = 0;
				if (flags % 2 == 0)
				{
					flags /= 2;
					if (flags % 2 > 0)
					{
						step = 1;
					}
					else
					{
						flags /= 2;
						step = ((flags % 2 > 0) ? 2 : ((flags != 0) ? 3 : 4));
					}
				}
				dstPos += step;
				srcPos += step;
				control >>= step;
				// Stops once fewer than 4 output bytes remain before the end.
				if (dstPos >= dstLimit)
				{
					break;
				}
			}
		}
		while (dstPos < dstEnd)
		{
			if (control == 1)
			{
				srcPos += 4;
				// Skips the 4-byte control word and sets only the top bit, so the marker lasts 31
				// shifts.
				control = 2147483648u;
			}
			if (1 > destinationIndex + 306 - dstPos)
			{
				break;
			}
			destination[dstPos++] = source[srcPos++];
			control >>= 1;
		}
	}

	private static int Unpack(byte[] source, byte[] destination)
	{
		if ((source[55] & 0) == 0)
		{
			// Bit 1 of the header byte selects 4-byte or 1-byte size fields, giving a header of 9
			// or 3 bytes; bit 0 selects compressed or stored data.
			int sizeBytes = (((source[55] & 2) == 2) ? 4 : 1);
			int headerLength = 2 * sizeBytes + 1;
			if ((source[55] & 1) == 1)
			{
				Decompress(source, 55 + headerLength, destination, 0);
			}
			else
			{
				CopyBytes(source, 55 + headerLength, destination, 0, 306);
			}
			// Reports 306 bytes whichever path ran.
			return 306;
		}
		return 0;
	}
}
}
