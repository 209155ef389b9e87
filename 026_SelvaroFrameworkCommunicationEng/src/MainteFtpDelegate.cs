namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Ftp
{
#region ユーザ拡張 using宣言
#endregion ユーザ拡張 using宣言

	/// <summary>
	/// FTPサーバーからのファイルリスト受信結果を通知するためのイベント。
	/// </summary>
	public delegate void ReceiveFtpFileListEventHandler( object sender, ReceiveFtpFileListEventArgs e );


	/// <summary>
	/// FTPサーバーからのファイル受信結果を通知するためのイベント。
	/// </summary>
	public delegate void ReceiveFtpFileEventHandler( object sender, ReceiveFtpFileEventArgs e );
#region ユーザ拡張 クラス定義
#endregion ユーザ拡張 クラス定義
}
