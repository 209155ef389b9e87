using System;
using System.Collections.Generic;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// G-50系のXmlコマンドセットクラスです。
	/// </summary>
	internal sealed class G50XmlCommandSet : ICommandSet
	{
		/// <summary>
		/// 受信完了時に発行するイベント
		/// </summary>
		private EventHandler<XmlCommManagerEventArgs> receiveCompleted;

		/// <summary>
		/// Xmlコマンドのリスト
		/// </summary>
		private List<XmlStringPair> commands;

		/// <summary>
		/// 受信待機のタイムアウト時間
		/// </summary>
		private int recvTimeout;

		/// <summary>
		/// 認証データの問い合わせ用のデータか
		/// </summary>
		/// <remarks>認証データの問い合わせを行う場合はtrue</remarks>
		private bool isAuth;

		/// <summary>
		/// G-50Xmlコマンドの情報クラスです。
		/// </summary>
		private sealed class XmlStringPair
		{
			/// <summary>
			/// 送信文字列
			/// </summary>
			private string commandString;

			/// <summary>
			/// 応答文字列
			/// </summary>
			private string responseString;

			/// <summary>
			/// 送信文字列を取得または設定します。
			/// </summary>
			public string CommandString
			{
				get { return this.commandString; }
				set { this.commandString = value; }
			}

			/// <summary>
			/// 応答文字列を取得または設定します。
			/// </summary>
			public string ResponseString
			{
				get { return this.responseString; }
				set { this.responseString = value; }
			}
		}

		/// <summary>
		/// G50XmlCommandSetクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="eventHandler">受信時に発するイベントハンドラ</param>
		/// <param name="isAuth">認証データの問い合わせの場合はtrue</param>
		/// <remarks>コレクションクラスを初期化します。</remarks>
		public G50XmlCommandSet(EventHandler<XmlCommManagerEventArgs> eventHandler, bool isAuth = false)
		{
			this.receiveCompleted = eventHandler;
			this.commands = new List<XmlStringPair>();
			this.isAuth = isAuth;
		}

		/// <summary>
		/// 送受信に使用するコマンドを文字列で取得します。
		/// </summary>
		/// <returns>送受信に使用するコマンド文字列</returns>
		/// <remarks>送受信したい送信文字列を返します。</remarks>
		public string SendXmlCommand
		{
			get { return ToString(); }
		}

		/// <summary>
		/// XMLコマンドの数を取得します。
		/// </summary>
		/// <returns>XMLコマンド数</returns>
		/// <remarks>XMLコマンドセット中のXMLコマンド数を返します。</remarks>
		public int XmlCommandCount
		{
			get { return commands.Count; }
		}

		/// <summary>
		/// 送信文字列が含まれている事を取得します。
		/// </summary>
		/// <returns>true : 送信文字列が含まれている／false : それ以外</returns>
		/// <remarks>
		/// 応答文字列が空のコマンドがあるかの判断により、未送信の送信文字列が含まれているか返します。
		/// </remarks>
		public bool ExistSendCommand
		{
			get
			{
				// A command counts as unsent while its response is empty. An actual empty reply
				// therefore leaves it looking unsent.
				if (commands.Find(i => i.ResponseString.Equals(string.Empty)) != null)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// 受信待機のタイムアウト時間を取得／設定します。
		/// </summary>
		/// <remarks>プロパティにタイムアウトのミリ秒時間が設定されます。</remarks>
		public int RecvTimeout
		{
			get { return recvTimeout; }
			set { recvTimeout = value; }
		}

		/// <summary>
		/// 認証データの問い合わせ用のデータかを取得します。
		/// </summary>
		/// <returns>true : 認証データの問い合わせ／ false : それ以外</returns>
		public bool IsAuthCommand
		{
			get { return isAuth; }
		}

		/// <summary>
		/// 受信完了時の処理を行います。
		/// </summary>
		/// <param name="eventArgs">受信Xmlコマンドのイベントデータ</param>
		public void OnReceiveCompleted(XmlCommManagerEventArgs eventArgs)
		{
			if (this.receiveCompleted != null)
			{
				this.receiveCompleted(this, eventArgs); // 解釈しているクラスへ受け渡すEvent発行
			}
		}

		/// <summary>
		/// 応答Xmlのコマンド文字列を設定します。（１つのコマンドに対しての送受信を想定）
		/// </summary>
		/// <param name="recvString">応答Xmlのコマンド文字列</param>
		public void AppendXmlResponse(string recvString)
		{
			// Responses are matched to commands in insertion order: each reply fills the first
			// command still lacking one. A reply with no pending command is dropped.
			XmlStringPair commandSet = this.commands.Find(i => i.ResponseString.Equals(string.Empty));
			if (commandSet != null)
			{
				commandSet.ResponseString = recvString;
			}
		}

		/// <summary>
		/// 送受信を行うXmlコマンドをXmlコマンドセット内から取得します。
		/// </summary>
		/// <returns>送受信を行うXmlコマンド文字列</returns>
		/// <remarks>送受信を行うXmlコマンドをXmlコマンドセット内から抜き出して文字列にして返します。</remarks>
		public override string ToString()
		{
			// Returns the first command without a response, or null once every command has one;
			// SendXmlCommand depends on this.
			XmlStringPair commandSet = this.commands.Find(i => i.ResponseString.Equals(string.Empty));
			if (commandSet == null)
			{
				return null;
			}

			return commandSet.CommandString;
		}

		/// <summary>
		/// XmlコマンドセットにXmlコマンドを挿入します。
		/// </summary>
		/// <param name="xmlString">XmlコマンドのString</param>
		/// <remarks>逐次呼び出し、Xmlコマンドセットに格納可能です。</remarks>
		public void AddXmlString(string xmlString)
		{
			var commandSet = new XmlStringPair();
			commandSet.CommandString = xmlString;
			// Empty, not null, marks the command as pending; the Equals calls above would throw on
			// null.
			commandSet.ResponseString = string.Empty;
			commands.Add(commandSet);
		}

		/// <summary>
		/// 列挙子を取得します。
		/// </summary>
		/// <returns>
		/// 列挙子情報
		/// </returns>
		/// <remarks>
		/// Xmlコマンドセットの数だけ送信文字列をforeach可能です。
		/// </remarks>
		public IEnumerator<string> GetEnumerator()
		{
			foreach (XmlStringPair commandString in this.commands)
			{
				yield return commandString.CommandString;
			}
		}

		/// <summary>
		/// Xmlコマンドセットの応答文字列を列挙します。
		/// </summary>
		/// <returns>応答文字列の列挙</returns>
		public IEnumerable<string> GetRespString()
		{
			foreach (XmlStringPair commandString in this.commands)
			{
				// Pending commands yield an empty string, so callers that keep the last value get
				// "" when the final command has no reply yet.
				yield return commandString.ResponseString;
			}
		}
	}
}
