namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http
{
	/// <summary>
	/// ファイル受信通知Event引数クラス
	/// </summary>
	public class ReceiveHttpFileEventArgs : System.EventArgs
	{
		#region フィールド
		/// <summary>
		/// 処理結果プロパティ用変数
		/// </summary>
		private bool _result;

		/// <summary>
		/// ファイル格納先フルパスプロパティ用変数
		/// </summary>
		private string _filePath;
		#endregion
		
		#region プロパティ
		/// <summary>
		/// 処理結果を取得するプロパティ
		/// </summary>
		public bool Result
		{
			// The private setters keep these values fixed after construction, so every handler of
			// one event sees the same result.
			get { return this._result; }
			private set { this._result = value; }
		}
		
		/// <summary>
		/// ファイル格納先フルパスを取得するプロパティ
		/// </summary>
		public string FilePath
		{
			get { return this._filePath; }
			private set { this._filePath = value; }
		}
		#endregion
		
		#region コンストラクタ
		/// <summary>
		/// ReceiveHttpFileEventArgsコンストラクタ
		/// </summary>
		/// <param name="result">処理結果</param>
		/// <param name="filePath">ファイル格納先フルパス</param>
		internal ReceiveHttpFileEventArgs(bool result, string filePath)
		{
			// On success FilePath is the full local path that was written. On failure it holds the
			// error response body or a default text, not a path.
			this.Result = result;
			this.FilePath = filePath;
		}
		#endregion
	}
}
