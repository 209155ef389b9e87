using System.IO;
using System.Net;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp
{
	/// <summary>
	/// FTPの非同期処理でのステータスを保持するクラス
	/// </summary>
	class FtpStatus
	{
		/// <summary>
		/// FTPリクエスト
		/// </summary>
		public FtpWebRequest FtpWebRequest { get; set; }

		/// <summary>
		/// 読み込んだファイルストリーム格納用
		/// </summary>
		public Stream Stream { get; set; }

		/// <summary>
		/// ファイル名格納用
		/// </summary>
		public string FileName { get; set; }
	}
}
