/*
 * Posts XML to a device over HTTP or HTTPS, downloads a file list and fetches single files, and
 * reports every outcome through three events. Each public method builds an HttpWebRequest from
 * IPAddress, Port and a fixed path, puts it with any payload into an HttpStatus and starts an
 * asynchronous call. A chain of callbacks then finishes the exchange, passing that HttpStatus
 * along as AsyncState. The XML path writes the body, reads the reply and raises OnReceiveXml. A
 * file download reads the body in chunks into instance fields and writes it under LocalDirectory.
 * A WebException becomes an event with Result false.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http
{
	/// <summary>
	/// HTTPプロトコルで通信を行うクライアントクラス
	/// </summary>
	public class MainteHttpClient
	{
		#region フィールド
		/// <summary>
		/// XML送信URIパス
		/// </summary>
		private readonly string UriPathToReceiveMainte = EmbeddedTextTable.GetTextAt504Len54();

		/// <summary>
		/// ファイル一覧取得URIパス
		/// </summary>
		private readonly string UriPathToSendFileList = EmbeddedTextTable.GetTextAt676Len106();
		
		/// <summary>
		/// ファイル取得URIパス
		/// </summary>
		private readonly string UriPathToSendFile = EmbeddedTextTable.GetTextAt132Len132();

		/// <summary>
		/// クライアントのIPアドレス
		/// </summary>
		private string Target_IPAddress;

		/// <summary>
		/// クライアントのポート番号
		/// </summary>
		private int Target_Port;

        /// <summary>
        /// Http用ロガー
        /// </summary>
        private ILogOutput Logger = null;

		/// <summary>
		/// 送信用MemoryStream
		/// </summary>
		private System.IO.MemoryStream myMemoryStream = null;

		/// <summary>
		/// 送信用byte[]
		/// </summary>
		private byte[] readBuff = null;

		/// <summary>
		/// XML受信通知Eventハンドラ
		/// </summary>
		private event ReceiveXMLEventHandler OnReceivedXml = null;

		/// <summary>
		/// ファイルリスト受信通知Eventハンドラ
		/// </summary>
		private event ReceiveHttpFileListEventHandler OnReceivedFileList = null;

		/// <summary>
		/// ファイル受信通知Eventハンドラ
		/// </summary>
		private event ReceiveHttpFileEventHandler OnReceivedFile = null;
		#endregion

		#region プロパティ
		/// <summary>
		/// XML受信通知Event属性
		/// </summary>
		public event ReceiveXMLEventHandler OnReceiveXml
		{
			// Handlers added here are raised from the async callbacks, so they usually run on the
			// thread that completes the network operation rather than the caller's thread; only
			// the error branches of the public methods raise them synchronously.
			add { OnReceivedXml += value; }
			remove { OnReceivedXml -= value; }
		}

		/// <summary>
		/// ファイルリスト受信通知Event属性
		/// </summary>
		public event ReceiveHttpFileListEventHandler OnReceiveFileList
		{
			add { OnReceivedFileList += value; }
			remove { OnReceivedFileList -= value; }
		}

		/// <summary>
		/// ファイル受信通知Event属性
		/// </summary>
		public event ReceiveHttpFileEventHandler OnReceiveFile
		{
			add { OnReceivedFile += value; }
			remove { OnReceivedFile -= value; }
		}

		/// <summary>
		///クライアントのIPアドレスのセットとゲット
		/// </summary>
		public string IPAddress
		{
			set { Target_IPAddress = value; }
			get { return Target_IPAddress; }
		}

		/// <summary>
		/// クライアントのポート番号のセットとゲット
		/// </summary>
		public int Port
		{
			// Port also decides the scheme in GetUri and whether the token header is added; only
			// 443 counts as secure.
			set { Target_Port = value; }
			get { return Target_Port; }
		}

		/// <summary>
		/// ファイル格納先ローカルディレクトリのゲットとセット
		/// </summary>
		public string LocalDirectory { get; set; }

		/// <summary>
		/// 送信中止を判定するCancel処理フラグ
		/// </summary>
		public bool IsCancel { get; set; } = false;

		/// <summary>
		/// 送信トークンのセット
		/// </summary>
		public string SendToken { private get; set; } = null;

        /// <summary>
        /// XMLログ
        /// </summary>
        private ILogOutput XmlLog { get; set; }
		#endregion

		#region コンストラクタ
		/// <summary>
		/// MainteHttpClientコンストラクタ(設定なし)
		/// </summary>
		public MainteHttpClient()
		{
			// This is a process-wide setting, so POST bodies here and from any other request
			// created later in the process are sent without waiting for a 100-Continue reply.
			System.Net.ServicePointManager.Expect100Continue = false;
            this.XmlLog = LogManager.GetLogOutputInstance(LogType.Comm);

            OnReceivedXml = null;

			// With the default of 80, URIs use the non-443 scheme and no token header is sent
			// until Port is changed.
			this.Port = 80;
            this.Logger = LogManager.GetLogOutputInstance(LogType.Process);
        }
		#endregion

		#region 送信メッソド
		/// <summary>
		/// XML送信メッソド
		/// </summary>
		/// <param name="sendXml">送信するXMLデータ</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		public void SendXml(string sendXml)
		{
			// Create runs outside the try, so a malformed IPAddress surfaces as a
			// UriFormatException in the caller rather than as an event.
			System.Net.HttpWebRequest myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(GetReceiveMainteUri(""));
			
			try {
				myHttpWebRequest.Method = "POST";
				myHttpWebRequest.ContentType = "text/xml";
				// This must match the bytes written in GetSendMainteOutStreamCB, which encodes the
				// same string as UTF-8; for example "<a>é</a>" is 8 characters but 9 bytes. A null
				// sendXml makes GetByteCount throw, and the exception reaches the caller.
				myHttpWebRequest.ContentLength = System.Text.Encoding.UTF8.GetByteCount(sendXml);
				// A null proxy makes the request connect directly to the device instead of through
				// the system proxy.
				myHttpWebRequest.Proxy = null;
				// The header is added only for port 443; a null SendToken concatenates as an empty
				// string, leaving just the prefix.
				if (this.Port == 443)
				{
					myHttpWebRequest.Headers.Add(EmbeddedTextTable.GetTextAt624Len26(), EmbeddedTextTable.GetTextAt0Len14() + SendToken);
				}
				// The HttpStatus instance is the only state carried between the callbacks of this
				// XML exchange.
				HttpStatus myHttpStatus = new HttpStatus();
				myHttpStatus.SendXml = sendXml;
				myHttpStatus.HttpWebRequest = myHttpWebRequest;

				// The method returns at once; the reply arrives later, and only through
				// OnReceiveXml.
				myHttpWebRequest.BeginGetRequestStream(new System.AsyncCallback(GetSendMainteOutStreamCB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt420Len22(), errorMessage));
				// With no subscriber, the failure is only logged.
				if (OnReceivedXml != null) {
					OnReceivedXml(this, new ReceiveXMLEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				// Only WebException is turned into an event. Any other exception goes to the
				// caller here, or to the thread-pool thread inside the callbacks other than the
				// file download's.
				throw;
			}
		}

		/// <summary>
		/// ファイル一覧取得メッソド
		/// </summary>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		public void GetFileList(string targetUri)
		{
			// No Method is set, so HttpWebRequest sends its default GET with no body.
			System.Net.HttpWebRequest myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(GetSendFileListUri(targetUri));
			try {
				myHttpWebRequest.Proxy = null;
				if (this.Port == 443)
				{
					myHttpWebRequest.Headers.Add(EmbeddedTextTable.GetTextAt624Len26(), EmbeddedTextTable.GetTextAt0Len14() + SendToken);
				}
				HttpStatus myHttpStatus = new HttpStatus();
				myHttpStatus.HttpWebRequest = myHttpWebRequest;
				// With no body to send, the chain starts directly at the response.
				myHttpWebRequest.BeginGetResponse(new System.AsyncCallback(GetRecvFileListInCB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt790Len30(), errorMessage));
				if (OnReceivedFileList != null) {
					OnReceivedFileList(this, new ReceiveHttpFileListEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}

		/// <summary>
		/// ファイル取得メッソド
		/// </summary>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		public void GetFile(string directory, string fileName)
		{
			// Both arguments fill the file path template; fileName is also kept in HttpStatus to
			// name the local copy.
			System.Net.HttpWebRequest myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(GetSendFileUri(directory, fileName));
			try {
				myHttpWebRequest.Proxy = null;
				if (this.Port == 443)
				{
					myHttpWebRequest.Headers.Add(EmbeddedTextTable.GetTextAt624Len26(), EmbeddedTextTable.GetTextAt0Len14() + SendToken);
				}
				HttpStatus myHttpStatus = new HttpStatus();
				myHttpStatus.HttpWebRequest = myHttpWebRequest;
				myHttpStatus.FileName = fileName;
				// GetRecvFileIn1CB opens the response stream and GetRecvFileIn2CB reads it to the
				// end.
				myHttpWebRequest.BeginGetResponse(new System.AsyncCallback(GetRecvFileIn1CB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt288Len22(), errorMessage));
				if (OnReceivedFile != null) {
					OnReceivedFile(this, new ReceiveHttpFileEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}

		/// <summary>
		/// 接続先URI設定
		/// </summary>
		/// <returns>接続先URI</returns>
		private string GetUri()
		{
			// Only 443 selects the second scheme text; any other port, such as 80 or 8443, selects
			// the first.
			string protocolName = (Port != 443) ? EmbeddedTextTable.GetTextAt82Len8() : EmbeddedTextTable.GetTextAt372Len10();
			return string.Format(EmbeddedTextTable.GetTextAt650Len26(), protocolName, IPAddress, Port);
		}

		/// <summary>
		/// XML送信URI設定
		/// </summary>
		/// <param name="parameter">付加パラメータ</param>
		/// <returns>送信URI</returns>
		private string GetReceiveMainteUri(string parameter)
		{
			// SendXml passes an empty parameter, so nothing is added after the path.
			return string.Format(EmbeddedTextTable.GetTextAt64Len18(), GetUri(), UriPathToReceiveMainte, parameter);
		}

		/// <summary>
		/// ファイル一覧取得URI設定
		/// </summary>
		/// <param name="targetUri">取得対象</param>
		/// <returns>ファイル一覧取得URI</returns>
		private string GetSendFileListUri(string targetUri)
		{
			// The inner Format puts targetUri into the path template; the outer one joins the base
			// URI and that path.
			return string.Format(EmbeddedTextTable.GetTextAt64Len12(), GetUri(), string.Format(UriPathToSendFileList, targetUri));
		}

		/// <summary>
		/// ファイル取得URI設定
		/// </summary>
		/// <param name="directory">取得対象ディレクトリ</param>
		/// <param name="fileName">取得対象ファイル名</param>
		/// <returns>ファイル取得URI</returns>
		private string GetSendFileUri(string directory, string fileName)
		{
			// Same two-stage build as the file list URI, with directory and fileName as the two
			// path arguments.
			return string.Format(EmbeddedTextTable.GetTextAt64Len12(), GetUri(), string.Format(UriPathToSendFile, directory, fileName));
		}

		/// <summary>
		/// エラーメッセージを設定する
		/// </summary>
		/// <param name="we">WebExceptionオブジェクト</param>
		/// <param name="xml">返却XML</param>
		/// <param name="msg">返却メッセージ</param>
		private void ShowErrorMessage(System.Net.WebException we, out string xml, out string msg)
		{
			// This default stays when no response came back, for example after a timeout or a
			// failed connection.
			xml = EmbeddedTextTable.GetTextAt90Len2();
			msg = "";
			// Response is null when the failure happened before the server replied.
			System.Net.HttpWebResponse myHttpWebResponse = (System.Net.HttpWebResponse)we.Response;
			if (myHttpWebResponse != null) {
				// The server's error body, read as UTF-8, becomes the XML handed to the event;
				// disposing the reader also closes the response stream.
				using (System.IO.StreamReader sr = new System.IO.StreamReader(myHttpWebResponse.GetResponseStream(), System.Text.Encoding.UTF8)) {
					xml = sr.ReadToEnd();
				}
			}
			// The message combines the WebExceptionStatus name, such as ProtocolError or Timeout,
			// with the exception text.
			msg = string.Format(EmbeddedTextTable.GetTextAt14Len50(), we.Status.ToString(), we.Message);
		}
		#endregion

		#region 送信用コールバックメッソド
		/// <summary>
		/// 送信用コールバックメッソド
		/// </summary>
		/// <param name="ar">非同期RequestStreamの処理状態</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetSendMainteOutStreamCB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;
			try {
				// A connection failure shows up here as a WebException and is turned into a failed
				// OnReceivedXml event.
				System.IO.Stream sendStream = myHttpStatus.HttpWebRequest.EndGetRequestStream(ar);			
				// The bytes come from the same string that sized ContentLength, so the written
				// length matches the declared one.
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(myHttpStatus.SendXml);
				// The stream is stored so GetSendMainteDataOutCB can call EndWrite on it.
				myHttpStatus.Stream = sendStream;
				sendStream.BeginWrite(bytes, 0, bytes.Length, new System.AsyncCallback(GetSendMainteDataOutCB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt442Len62(), errorMessage));
				if (OnReceivedXml != null) {
					OnReceivedXml(this, new ReceiveXMLEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}

		/// <summary>
		/// 送信用コールバックメッソド
		/// </summary>
		/// <param name="ar">非同期Streamの処理状態</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetSendMainteDataOutCB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;
			try {
				myHttpStatus.Stream.EndWrite(ar);
                // The sent XML is logged only after the write has completed.
                XmlLog.OutputLog(string.Format(EmbeddedTextTable.GetTextAt782Len8(), myHttpStatus.SendXml));
				// Only after the body has been written does the response phase start, in
				// GetSendMainteDataInCB.
				myHttpStatus.HttpWebRequest.BeginGetResponse(new System.AsyncCallback(GetSendMainteDataInCB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt92Len40(), errorMessage));
				if (OnReceivedXml != null) {
					OnReceivedXml(this, new ReceiveXMLEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}

		/// <summary>
		/// 送信用コールバックメッソド
		/// </summary>
		/// <param name="ar">非同期BeginGetResponceの処理状態</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetSendMainteDataInCB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;
			try {
				// A 4xx or 5xx status makes EndGetResponse throw a WebException with the response
				// attached, so the catch below reports the server's body with Result false.
				System.Net.HttpWebResponse httpWebResponse = (System.Net.HttpWebResponse)myHttpStatus.HttpWebRequest.EndGetResponse(ar);

				System.IO.Stream recvStream = httpWebResponse.GetResponseStream();

				string recvXml = "";
				// The whole body is decoded as UTF-8 whatever charset the response declares.
				using (System.IO.StreamReader sr = new System.IO.StreamReader(recvStream, System.Text.Encoding.UTF8)) {
					recvXml = sr.ReadToEnd();
				}
				
				// The reply is logged before subscribers see it.
				XmlLog.OutputLog(string.Format(EmbeddedTextTable.GetTextAt782Len8(), recvXml));

				if (OnReceivedXml != null) {
					OnReceivedXml(this, new ReceiveXMLEventArgs(true, recvXml));
				}
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt382Len38(), errorMessage));
				if (OnReceivedXml != null) {
					OnReceivedXml(this, new ReceiveXMLEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}
		#endregion

		#region ファイル一覧取得用コールバックメソッド
		/// <summary>
		/// ファイル一覧取得用コールバックメソッド
		/// </summary>
		/// <param name="ar">非同期RequestStreamの処理状態</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetRecvFileListInCB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;
			try {
				// As with the XML reply, an error status throws a WebException here, and its body
				// becomes the FileList of a failed event.
				System.Net.HttpWebResponse httpWebResponse = (System.Net.HttpWebResponse)myHttpStatus.HttpWebRequest.EndGetResponse(ar);

				System.IO.Stream recvStream = httpWebResponse.GetResponseStream();

				string recvXml = "";
				using (System.IO.StreamReader sr = new System.IO.StreamReader(recvStream, System.Text.Encoding.UTF8)) {
					recvXml = sr.ReadToEnd();
				}

				// On success FileList carries the raw response text unparsed.
				if (OnReceivedFileList != null) {
					OnReceivedFileList(this, new ReceiveHttpFileListEventArgs(true, recvXml));
				}
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt310Len62(), errorMessage));
				if (OnReceivedFileList != null) {
					OnReceivedFileList(this, new ReceiveHttpFileListEventArgs(false, errorXml));
				}
			} catch (System.Exception) {
				throw;
			}
		}
		#endregion

		#region ファイル取得用コールバックメソッド
		/// <summary>
		/// ファイル取得用コールバックメソッド
		/// </summary>
		/// <param name="ar">非同期BeginGetResponceの処理状態</param>
		/// <exception cref="System.Net.WebException">HTTPリクエストでエラーが発生した</exception>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetRecvFileIn1CB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;
			try {
				// An error status leads to the WebException branch below, with the server's body
				// as FilePath.
				System.Net.HttpWebResponse httpWebResponse = (System.Net.HttpWebResponse)myHttpStatus.HttpWebRequest.EndGetResponse(ar);
				System.IO.Stream recvStream = httpWebResponse.GetResponseStream();

				// The buffer and memory stream live in instance fields, not in HttpStatus, and
				// GetRecvFileIn2CB reads them from the instance.
				myMemoryStream = new System.IO.MemoryStream();
				// The body is read in 1024-byte chunks; a 2500-byte file takes reads of 1024, 1024
				// and 452 bytes, and then one returning 0.
				readBuff = new byte[1024];
				myHttpStatus.Stream = recvStream;
				recvStream.BeginRead(readBuff, 0, readBuff.Length, new System.AsyncCallback(GetRecvFileIn2CB), myHttpStatus);
			} catch (System.Net.WebException we) {
				string errorXml;
				string errorMessage;
				ShowErrorMessage(we, out errorXml, out errorMessage);
				Logger.OutputLog(string.Format(EmbeddedTextTable.GetTextAt558Len66(), errorMessage));
				if (OnReceivedFile != null) {
					OnReceivedFile(this, new ReceiveHttpFileEventArgs(false, errorXml));
				}
			} catch (System.Exception ex) {
				Logger.OutputLog(ex.Message);
				if (OnReceivedFile != null) {
					OnReceivedFile(this, new ReceiveHttpFileEventArgs(false, EmbeddedTextTable.GetTextAt90Len2()));
				}
			}
		}

		/// <summary>
		/// ファイル取得用コールバックメソッド
		/// </summary>
		/// <param name="ar">非同期BeginGetResponceの処理状態</param>
		/// <exception cref="System.Exception">予期せぬエラーが発生した</exception>
		private void GetRecvFileIn2CB(System.IAsyncResult ar)
		{
			HttpStatus myHttpStatus = (HttpStatus)ar.AsyncState;

			System.IO.Stream recvStream = myHttpStatus.Stream;
			try {
				// Errors from EndRead or from writing the file are reported through
				// OnReceivedFile with Result false.
				int recvLength = recvStream.EndRead(ar);
				
				// A positive length appends the chunk and queues the next read into the same
				// buffer; EndRead returning 0 marks the end of the body.
				if (recvLength > 0) {
					myMemoryStream.Write(readBuff, 0, recvLength);
					recvStream.BeginRead(readBuff, 0, readBuff.Length, new System.AsyncCallback(GetRecvFileIn2CB), myHttpStatus);
				} else {
					// A null LocalDirectory makes Combine throw, which the catch below reports as
					// a failed event.
					string fileName = System.IO.Path.Combine(LocalDirectory, myHttpStatus.FileName);
					
					// IsCancel is checked only once the whole body is read; when set, nothing is
					// written and no event is raised, but the streams are still closed.
					if (!IsCancel) {
						// File.Create replaces any existing file of the same name, and the whole
						// buffered body is written in one call.
						using(System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Create(fileName))) {
							bw.Write(myMemoryStream.ToArray());
						}
						if (OnReceivedFile != null) {
							OnReceivedFile(this, new ReceiveHttpFileEventArgs(true, fileName));
						}
					}
					// Both streams are closed whether the file was saved or cancelled.
					recvStream.Close();
					myMemoryStream.Close();
				}
			} catch (System.Exception ex) {
				Logger.OutputLog(ex.Message);
				// Closing here too means a failed read or write doesn't leave the response stream
				// open.
				recvStream.Close();
				myMemoryStream.Close();
				if (OnReceivedFile != null) {
					OnReceivedFile(this, new ReceiveHttpFileEventArgs(false, EmbeddedTextTable.GetTextAt90Len2()));
				}
			}
		}
		#endregion
	}
}
