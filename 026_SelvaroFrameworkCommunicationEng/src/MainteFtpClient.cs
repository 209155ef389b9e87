/*
 * Downloads directory listings and single files from an FTP server with asynchronous FtpWebRequest
 * calls and reports each result through two events. Callers set IPAddress, Port, UserName,
 * Password and LocalDirectory, subscribe to OnReceiveFileList or OnReceiveFile, then call
 * GetFileList or GetFile. Each of these builds a request to an ftp URL made from host, port and
 * path, passes it in an FtpStatus to BeginGetResponse, and the matching callback raises the event
 * with a success flag and the data. A download is read from the response stream in 1024-byte
 * chunks into a memory stream and written to a file under LocalDirectory once the stream ends.
 * Close sends one last request with KeepAlive off and only logs failures.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp;	// ログ取得のため

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp
{



///<summary>
/// クラス：MainteFtpClient
///
/// 概要：保守用FTPのクライアントクラス
///
/// 機能：FTPサーバとの通信
///</summary>


	#region 説明
		///<summary>
		///	MainteFtpClientクラス
		///
		/// (説明）
		/// FTPにリスト要求、ファイルダウンロード発生時のイベント・終了時のイベント提供。
		/// </summary>
	#endregion


/// <summary>
/// メンテナンスFTPクライアントクラス
/// </summary>
public class MainteFtpClient
	/// <summary>MainteFtpClientクラス</summary>
{
		/// <summary>
		/// ファイルリスト受信ハンドル
		/// </summary>
		/// 
		#region Method
			///<summary>
			///	OnReceiveFileList : ファイルリスト受信
			///
			/// (説明）
			/// FTPサーバーから受け取ったファイルリスト
			/// </summary>
		#endregion

		public event ReceiveFtpFileListEventHandler OnReceiveFileList
		{
			// Adds the handler without a lock: each pass reads the current delegate and builds a
			// combined one, and CompareExchange stores it only if the field still holds what was
			// read; if another thread changed the field in between, the loop retries with the
			// newer delegate.
			add
			{
				ReceiveFtpFileListEventHandler eventhandler;
				ReceiveFtpFileListEventHandler eventhandler_prev;
				ReceiveFtpFileListEventHandler eventhandler_next;
				
				do
				{
					eventhandler		= this.receiveFileListHandler;
					eventhandler_prev	= eventhandler;
					eventhandler_next	
									= (ReceiveFtpFileListEventHandler)Delegate.Combine( eventhandler_prev, value );
					// CompareExchange returns the value the field held before the call, so
					// equality with eventhandler_prev means the swap took place.
					eventhandler		
									= System.Threading.Interlocked.CompareExchange( ref this.receiveFileListHandler, eventhandler_next, eventhandler_prev );
				}
				while( eventhandler != eventhandler_prev );
			}
			// Same retry loop as add but with Delegate.Remove; removing a handler that was never
			// added leaves the delegate unchanged, and removing the last one sets the field to
			// null, which every raise site checks before invoking.
			remove
			{
				ReceiveFtpFileListEventHandler eventhandler;
				ReceiveFtpFileListEventHandler eventhandler_prev;
				ReceiveFtpFileListEventHandler eventhandler_next;
				
				do
				{
					eventhandler		= this.receiveFileListHandler;
					eventhandler_prev	= eventhandler;
					eventhandler_next	
									= (ReceiveFtpFileListEventHandler)Delegate.Remove( eventhandler_prev, value );
					eventhandler		
									= System.Threading.Interlocked.CompareExchange( ref this.receiveFileListHandler, eventhandler_next, eventhandler_prev );
				}
				while( eventhandler != eventhandler_prev );
			}
		}

		/// <summary>
		/// ファイル受信ハンドル
		/// </summary>
		/// 

		#region Method
			///<summary>
			///	OnReceiveFile : ファイル受信
			///
			/// (説明）
			/// FTPサーバーから受け取ったファイル
			/// </summary>
		#endregion

		public event ReceiveFtpFileEventHandler OnReceiveFile
		{
			// Lock-free subscription for download results, built the same way as the
			// OnReceiveFileList accessors.
			add
			{
				ReceiveFtpFileEventHandler eventhandler;
				ReceiveFtpFileEventHandler eventhandler_prev;
				ReceiveFtpFileEventHandler eventhandler_next;
				
				do
				{
					eventhandler		= this.receiveFileHandler;
					eventhandler_prev	= eventhandler;
					eventhandler_next	
									= (ReceiveFtpFileEventHandler)Delegate.Combine( eventhandler_prev, value );
					eventhandler		
									= System.Threading.Interlocked.CompareExchange( ref this.receiveFileHandler, eventhandler_next, eventhandler_prev );
				}
				while( eventhandler != eventhandler_prev );
			}
			remove
			{
				ReceiveFtpFileEventHandler eventhandler;
				ReceiveFtpFileEventHandler eventhandler_prev;
				ReceiveFtpFileEventHandler eventhandler_next;
				
				do
				{
					eventhandler		= this.receiveFileHandler;
					eventhandler_prev	= eventhandler;
					eventhandler_next	
									= (ReceiveFtpFileEventHandler)Delegate.Remove( eventhandler_prev, value );
					eventhandler		
									= System.Threading.Interlocked.CompareExchange( ref this.receiveFileHandler, eventhandler_next, eventhandler_prev );
				}
				while( eventhandler != eventhandler_prev );
			}
		}



		//#フィールド定義
		ILogOutput logOutput;
		/// <summary>ファイル一時保存用ストリーム</summary>
		private MemoryStream memoryStream;
		/// <summary>読み込みバッファ</summary>
		private byte[] buffer;
		/// <summary>ファイルリスト受信ハンドラ</summary>
		private ReceiveFtpFileListEventHandler receiveFileListHandler;
		/// <summary>ファイル受信ハンドラ</summary>
		private ReceiveFtpFileEventHandler receiveFileHandler;
		/// <summary>IPアドレス</summary>
		private string	iPAddressPrivate;
		/// <summary>ポート</summary>
		private int		portPrivate;
		/// <summary>ユーザー名</summary>
		private string	userNamePrivate;
		/// <summary>パスワード</summary>
		private string	passwordPrivate;
		/// <summary>パス</summary>
		private string	localDirectoryPrivate;
		/// <summary>ネットワーク認証情報</summary>
		private NetworkCredential credentialPrivate;

		//#プロパティ定義
		
		//IPAddressプロパティ
		/// <summary>アドレス参照・更新</summary>
		public string IPAddress
		{
			//参照
			get { return iPAddressPrivate; }

			//更新
			set { iPAddressPrivate = value; }
		}

		//Portプロパティ
		/// <summary>ポート参照・更新</summary>
		public int Port
		{
			//参照
			get { return portPrivate; }

			//更新
			set { portPrivate = value; }
		}

		//UserNameプロパティ
		/// <summary>ユーザ名参照・更新</summary>
		public string UserName
		{
			//参照
			get { return userNamePrivate; }

			//更新
			set { userNamePrivate = value; }
		}

		//Passwordプロパティ
		/// <summary>パスワード参照・更新</summary>
		public string Password
		{
			//参照
			get { return passwordPrivate; }

			//更新
			set { passwordPrivate = value; }
		}

		//LocalDirectoryプロパティ
		/// <summary>パス参照・更新</summary>
		public string LocalDirectory
		{
			//参照
			get { return localDirectoryPrivate; }

			//更新
			set { localDirectoryPrivate = value; }
		}


		//Credentialプロパティ
		private NetworkCredential Credential
		{
			//参照
			get { return credentialPrivate; }

			//更新
			set { credentialPrivate = value; }
		}

		#region Method
			///<summary>
			///	MainteFtpClient : コンストラクタ
			///
			/// (説明）
			/// クラスの初期化を行う
			/// </summary>
		#endregion
		public MainteFtpClient()
		{
			// A null credential makes the first request build one from UserName and Password.
			receiveFileListHandler = null;

			Credential = null;
			// Port defaults to 21, the standard FTP control port; set Port afterwards to use
			// another.
			Port = 21;

			// All log lines of this class go to the communication log obtained here.
			logOutput = LogManager.GetLogOutputInstance(LogType.Comm);
		}

		/// <summary>
		/// ファイルリスト発注
		/// </summary>

		#region Method
			///<summary>
			///	GetFileList : ファイルリストの発注
			///
			/// (説明）
			/// FTPサーバーから指定したディレクトリのファイルリストを受け取る
			///
			/// (引数)
			/// directory：ディレクトリ
			/// </summary>
		#endregion
		public void GetFileList(string directory)
        {
			//認証
			if (Credential == null)
			{
				// Created once and kept, so UserName or Password changed after the first request
				// do not reach later requests.
				Credential = new NetworkCredential(UserName, Password);
			}

			//FtpWebRequestオブジェクトの作成
			var request = (FtpWebRequest)FtpWebRequest.Create(GenerateUrl(directory));

			try
			{
				// ListDirectory asks for names only, so the callback receives a plain text list
				// without sizes or dates.
				request.Method = WebRequestMethods.Ftp.ListDirectory;   //メソッド（ファイルリスト）
				request.UseBinary = true;   //バイナリモード（true）
				request.UsePassive = true;  //状態
				request.KeepAlive = true;   //状態
				request.Credentials = Credential;   //ネットワーク認証情報

				//非同期オブジェクト
				var status = new FtpStatus();
				status.FtpWebRequest = request;
				// Returns at once; GetFileListCallback runs when the server answers and gets the
				// request back through FtpStatus so it can call EndGetResponse on it.
				request.BeginGetResponse(new AsyncCallback(GetFileListCallback), status);
			}
			catch (WebException webException)
			{
				// A WebException here is reported through the event with Result false and a null
				// list, the same way the callback reports a failed response.
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
				if (receiveFileListHandler != null)
				{
					receiveFileListHandler(this, new ReceiveFtpFileListEventArgs(false, null));
				}
			}
			catch
			{
				// Any other exception reaches the caller unchanged.
				throw;
			}
		}

		/// <summary>
		/// ファイル発注
		/// </summary>

		#region Method
			///<summary>
			///	GetFile : ファイルの発注
			///
			/// (説明）
			/// FTPサーバーから指定したファイルを受け取る
			///
			/// (引数)
			/// directory：ディレクトリ
			/// fileName：ファイル名
			/// </summary>
		#endregion

		public void GetFile(string directory, string fileName)
        {
			//保存先がローカルディレクトリ配下であること
			if (!IsInsideLocalDirectory(fileName))
			{
				// Rejected before any network activity: a name such as ..\x.txt that resolves
				// outside LocalDirectory is logged and answered with Result false and an empty
				// path.
				this.logOutput.OutputLog(string.Format("保存先がディレクトリ外です：{0}", fileName));
				if (receiveFileHandler != null)
				{
					receiveFileHandler(this, new ReceiveFtpFileEventArgs(false, String.Empty));
				}
				return;
			}

			//認証
			if (Credential == null)
			{
				Credential = new NetworkCredential(UserName, Password);
			}

			//FtpWebRequestオブジェクトの作成
			var request = (FtpWebRequest)FtpWebRequest.Create(GenerateUrl(string.Format("{0}/{1}", directory, fileName)));

			// The URL joins directory and fileName with '/'; with Port 21, directory logs and file
			// a.txt it ends in ':21/logs/a.txt'.
			try
			{
				request.Method = WebRequestMethods.Ftp.DownloadFile;  //メソッド（ファイル受取）
				request.UseBinary = true;   //バイナリモード（true）
				request.UsePassive = true;  //状態
				request.KeepAlive = true;   //状態
				request.Credentials = Credential;   //ネットワーク認証情報

				//非同期オブジェクト
				var status = new FtpStatus();
				status.FtpWebRequest = request;
				// FileName travels in the state object because WriteFile, several callbacks later,
				// needs it to build the local path.
				status.FileName = fileName;
				request.BeginGetResponse(new AsyncCallback(GetFileCallback), status);
			}
			catch (WebException webException)
			{
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
				if (receiveFileHandler != null)
				{
					receiveFileHandler(this, new ReceiveFtpFileEventArgs(false, String.Empty));
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// サーバとの接続切断
		/// </summary>

		#region Method
			///<summary>
			///	Close : サーバとの接続切断
			///
			/// (説明）
			/// FTPサーバから切断を通知する
			/// </summary>
		#endregion //メソッド定義開始

		public void Close()
		{
			//認証
			if (Credential == null)
			{
				Credential = new NetworkCredential(UserName, Password);	//ユーザ名、パスワード
			}

			//FtpWebRequestオブジェクトの作成
			var request = (FtpWebRequest)FtpWebRequest.Create(GenerateUrl(string.Empty));

			// Sends an AppendFile request to the server root with KeepAlive false, so the
			// connection is not kept once this request completes; no event reports its outcome.
			try
			{
				request.Method = WebRequestMethods.Ftp.AppendFile;	//メソッド（文字列の結合）
				request.UseBinary = true;	//バイナリモード（true）
				request.UsePassive = true;	//状態
				request.KeepAlive = false;	//状態
				request.Credentials = Credential;	//ネットワーク認証情報

				//非同期オブジェクト
				var status = new FtpStatus();
				status.FtpWebRequest = request;
				request.BeginGetResponse(new AsyncCallback(CloseCallback), status);
			}
			catch (WebException webException)
			{
				// Failures of Close are only logged.
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// リストリクエストのコールバック
		/// </summary>
		private void GetFileListCallback(IAsyncResult res)
		{
			//非同期オブジェクト
			var status = (FtpStatus)res.AsyncState;

			try
			{
				//レスポンスストリーム
				var response = (FtpWebResponse)status.FtpWebRequest.EndGetResponse(res);
				var stream = response.GetResponseStream();

				//レスポンスストリームから文字列取得
				string fileList = string.Empty;
				// The listing is decoded as UTF-8 and passed whole, not split into names.
				using (var reader = new StreamReader(stream, Encoding.UTF8))
				{
					fileList = reader.ReadToEnd();
				}

				// The handler runs on the thread that completes the asynchronous call, not on the
				// thread that called GetFileList.
				if (receiveFileListHandler != null)
				{
					receiveFileListHandler(this, new ReceiveFtpFileListEventArgs(true, fileList));
				}
			}
			catch (WebException webException)
			{
				// A WebException from EndGetResponse, such as a missing directory or a rejected
				// login, becomes Result false with a null list.
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
				if (receiveFileListHandler != null)
				{
					receiveFileListHandler(this, new ReceiveFtpFileListEventArgs(false, null));
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// ファイルリクエストのコールバック
		/// </summary>
		private void GetFileCallback(IAsyncResult res)
		{
			//非同期オブジェクト
			var status = (FtpStatus)res.AsyncState;

			try
			{
				//レスポンスストリーム
				var response = (FtpWebResponse)status.FtpWebRequest.EndGetResponse(res);
				var stream = response.GetResponseStream();

				//ファイル一時保存
				memoryStream = new MemoryStream();
				// WriteFile reads both this buffer and memoryStream, so they are set before the
				// first BeginRead.
				buffer = new byte[1024];

				//ファイルダウンロード中
				status.Stream = stream;
				// Starts the read chain; each WriteFile call queues the next read until the stream
				// reports zero bytes.
				stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(WriteFile), status);
			}
			catch (WebException webException)
			{
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
				if (receiveFileHandler != null)
				{
					receiveFileHandler(this, new ReceiveFtpFileEventArgs(false, string.Empty));
				}
			}
			catch (Exception exception)
			{
				// Unlike the list callback, any other exception here is also logged and reported
				// as a failure instead of being thrown.
				this.logOutput.OutputLog(exception.Message);
				if (receiveFileHandler != null)
				{
					receiveFileHandler(this, new ReceiveFtpFileEventArgs(false, string.Empty));
				}
			}
		}

		/// <summary>
		/// ファイルダウンロードのコールバック
		/// </summary>
		private void WriteFile(IAsyncResult res)
		{
			//非同期オブジェクト
			var status = (FtpStatus)res.AsyncState;
			var stream = status.Stream;

			try
			{
				var count = stream.EndRead(res);

				// A positive count is appended and another read is queued; zero means the end of
				// the data. For a 2500-byte file the reads return 1024, 1024, 452 and then 0,
				// leaving 2500 bytes in memoryStream.
				if (count > 0)
				{
					memoryStream.Write(buffer, 0, count);

					//ファイルダウンロード中
					stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(WriteFile), status);
				}
				else
				{
					//ファイルパス
					var filePath = Path.Combine(LocalDirectory, status.FileName);

					//ファイル
					using (var fileWriter = new BinaryWriter(File.Create(filePath)))
					{
						// File.Create replaces any existing file of that name, and the whole
						// download is written from memory in one call.
						fileWriter.Write(memoryStream.ToArray());
					}

					//クローズ処理
					stream.Close();
					memoryStream.Close();

					if (receiveFileHandler != null)
					{
						// The path reported is LocalDirectory combined with the file name as given
						// to GetFile.
						receiveFileHandler(this, new ReceiveFtpFileEventArgs(true, filePath));
					}
				}
			}
			catch (Exception exception)
			{
				// A failure while reading, creating the file or writing it is logged and reported
				// with Result false and an empty path.
				this.logOutput.OutputLog(exception.Message);
				if (receiveFileHandler != null)
				{
					receiveFileHandler(this, new ReceiveFtpFileEventArgs(false, string.Empty));
				}
			}
		}

		/// <summary>
		/// サーバー接続切断のコールバック
		/// </summary>
		private void CloseCallback(IAsyncResult res)
		{
			//非同期オブジェクト
			var status = (FtpStatus)res.AsyncState;

			try
			{
				//レスポンスストリーム
				var response = (FtpWebResponse)status.FtpWebRequest.EndGetResponse(res);
				var stream = response.GetResponseStream();

				//レスポンスストリームから文字列を取得（切断したのを知らなくても良い）
				using (var reader = new StreamReader(stream, Encoding.UTF8))
				{
					// Reads and discards the reply so the response completes; its content is not
					// used.
					reader.ReadToEnd();
				}
			}
			catch (WebException webException)
			{
				this.logOutput.OutputLog(string.Format("{0}：{1}", webException.Status.ToString(), Convert.ToString(webException.Response)));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// ファイル保存先がローカルディレクトリ配下かどうか
		/// </summary>
		private bool IsInsideLocalDirectory(string fileName)
		{
			// An empty or null LocalDirectory means the current working directory.
			var baseDirectory = Path.GetFullPath(string.IsNullOrEmpty(LocalDirectory) ? "." : LocalDirectory);
			// GetFullPath resolves '..' segments, and Path.Combine returns fileName itself when it
			// is rooted, so absolute names are checked too; with base C:\data, ..\x.txt becomes
			// C:\x.txt and fails.
			var fullPath = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
			// The trailing separator keeps a sibling such as C:\database from passing as inside
			// C:\data.
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDirectory += Path.DirectorySeparatorChar;
			}
			// Case is ignored in the comparison; sub\a.txt under C:\data gives C:\data\sub\a.txt,
			// which passes.
			return fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// FTPのURL生成
		/// </summary>
		/// <returns></returns>
		string GenerateUrl(string directory)
		{
			/*定数定義開始*/
			const string FTP_URL = "ftp://{0}:{1}/{2}";			// ftpアクセス文字列
			/*定数定義終了*/

			return string.Format(FTP_URL, IPAddress, Port, directory);
		}

	}

}
