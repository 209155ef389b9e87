namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http
{
	/// <summary>
	/// ファイルリスト受信通知Event引数クラス
	/// </summary>
	public class ReceiveHttpFileListEventArgs : System.EventArgs
	{
		#region フィールド
		/// <summary>
		/// 処理結果プロパティ用変数
		/// </summary>
		private bool _result;

		/// <summary>
		/// ファイルリストプロパティ用変数
		/// </summary>
		private string _fileList;
		#endregion
		
		#region プロパティ
		/// <summary>
		/// 処理結果を取得するプロパティ
		/// </summary>
		public bool Result
		{
			// Result and FileList are set only by the internal constructor, so handlers receive
			// values they cannot change.
			get { return this._result; }
			private set { this._result = value; }
		}

		/// <summary>
		/// ファイルリストを取得するプロパティ
		/// </summary>
		public string FileList
		{
			get { return this._fileList; }
			private set { this._fileList = value; }
		}
		#endregion
		
		#region コンストラクタ
		/// <summary>
		/// ReceiveHttpFileListEventArgsコンストラクタ
		/// </summary>
		/// <param name="result">処理結果</param>
		/// <param name="fileList">ファイルリスト</param>
		internal ReceiveHttpFileListEventArgs(bool result, string fileList)
		{
			// Result false means the request failed, and FileList then holds the error response
			// body or a default text instead of a list.
			this.Result = result;
			this.FileList = fileList;
		}
		#endregion
	}
}
