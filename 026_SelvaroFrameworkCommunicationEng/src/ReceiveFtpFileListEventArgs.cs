using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp
{
	/// <summary>
	/// <see cref="MainteFtpClient.OnReceiveFileList"/> のイベントに含まれるデータを提供します。
	/// </summary>
	/// <remarks>
	/// 高速化の為にチェックしていません。
	/// </remarks>
	public class ReceiveFtpFileListEventArgs : EventArgs
	{
		/// <summary>
		/// <see cref="MainteFtpClient.OnReceiveFileList"/> のイベントに含まれるデータを提供します。
		/// </summary>
		internal ReceiveFtpFileListEventArgs(bool result, string fileList)
		{
			// On failure fileList is null, not empty. On success it holds the raw listing text,
			// which may be empty.
			this.Result = result;
			this.FileList = fileList;
		}

		/// <summary>
		///	取得が成功したかどうかを取得します。
		/// </summary>
		public bool Result { get; private set; }

		/// <summary>
		/// 取得したファイルリストを取得します。
		/// </summary>
		public string FileList { get; private set; }
	}
}
