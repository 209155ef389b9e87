namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http
{
	/// <summary>
	/// XML受信通知Event引数クラス
	/// </summary>
	public class ReceiveXMLEventArgs : System.EventArgs
	{
		#region フィールド
		/// <summary>
		/// 処理結果プロパティ用変数
		/// </summary>
		private bool _result;

		/// <summary>
		/// 返却XMLプロパティ用変数
		/// </summary>
		private string _responseXML;
		#endregion
		
		#region プロパティ
		/// <summary>
		/// 処理結果を取得するプロパティ
		/// </summary>
		public bool Result
		{
			// The value is set once through the internal constructor, and handlers can only read
			// it.
			get { return this._result; }
			private set { this._result = value; }
		}

		/// <summary>
		/// 返却XMLを取得するプロパティ
		/// </summary>
		public string ResponseXML
		{
			get { return this._responseXML; }
			private set { this._responseXML = value; }
		}
		#endregion
		
		#region コンストラクタ
		/// <summary>
		/// ReceiveXMLEventArgsコンストラクタ
		/// </summary>
		/// <param name="result">処理結果</param>
		/// <param name="responseXML">返却XML</param>
		internal ReceiveXMLEventArgs(bool result, string responseXML)
		{
			// ResponseXML holds the device reply on success, and on failure the error response
			// body or a default text. Check Result before parsing it.
			this.Result = result;
			this.ResponseXML = responseXML;
		}
		#endregion
	}
}
