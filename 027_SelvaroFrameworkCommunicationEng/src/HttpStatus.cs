namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Http
{
	/// <summary>
	/// 非同期通信用状態格納クラス
	/// </summary>
	internal class HttpStatus
	{
		#region プロパティ
		/// <summary>
		/// System.Net.HttpWebRequest型のオブジェクト
		/// </summary>
		public System.Net.HttpWebRequest HttpWebRequest { get; set; }
		
		/// <summary>
		/// 送信XML
		/// </summary>
		public string SendXml { get; set; }

		/// <summary>
		/// ファイル格納ファイル名
		/// </summary>
		public string FileName { get; set; }
		
		/// <summary>
		/// System.IO.Stream型のオブジェクト
		/// </summary>
		public System.IO.Stream Stream { get; set; }
		#endregion
	}
}
