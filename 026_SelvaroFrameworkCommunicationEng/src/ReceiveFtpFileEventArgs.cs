using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp
{
	/// <summary>
	/// <see cref="MainteFtpClient.OnReceiveFile"/> のイベントに含まれるデータを提供します。
	/// </summary>
	/// <remarks>
	/// 高速化の為にチェックしていません。
	/// </remarks>
	public class ReceiveFtpFileEventArgs : EventArgs
	{
		/// <summary>
		/// <see cref="MainteFtpClient.OnReceiveFile"/> のイベントに含まれるデータを提供します。
		/// </summary>
		internal ReceiveFtpFileEventArgs(bool result ,string filePath) 
		{
			// On failure or a rejected name, result is false and filePath is empty. On success,
			// filePath is LocalDirectory combined with the name.
			this.Result = result;
			this.FilePath = filePath;
		}
		/// <summary>
		///	取得が成功したかどうかを取得します。
		/// </summary>
		public bool Result {get; private set; }

		/// <summary>
		///	ダウンロードしたファイルの絶対パスを取得します。
		/// </summary>
		public string FilePath {get; private set; }
	}
}
