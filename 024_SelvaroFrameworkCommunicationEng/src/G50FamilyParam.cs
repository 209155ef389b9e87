using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// G50/MasterFILE通信インターフェースパラメータクラス
	/// </summary>
	public sealed class G50FamilyParam : MnetTypeParam
	{
		/// <summary>
		/// G50/MasterFILEの接続方式を取得、設定する。
		/// </summary>
		public G50ConnectMode G50Connect { get; set; }

		/// <summary>
		/// MnetMailStorageのインスタンスを取得、設定する
		/// </summary>
		public IMnetMailStorage MnetMailStorage { get; set; }

		/// <summary>
		/// G50/MasterFILE(IPアドレス)を取得設定する
		/// </summary>
		/// <remarks>
		/// ポイント切換でUSBケーブルを割り当てたい場合「null」がセットされる
		/// </remarks>
		public string G50IPAddress { get; set; }

		/// <summary>
		/// G50/MasterFILE(ポート番号）を取得設定する
		/// </summary>
		/// <remarks>
		/// G50接続に必要なポート番号を指定
		/// </remarks>
		public int PortNo { get; set; }

		/// <summary>
		/// G50/MasterFILE(VPNIPアドレス)を取得設定する
		/// </summary>
		/// <remarks>
		/// G50通信制御文通信時に使用するVPN用IPアドレスを保有する。
		/// </remarks>
		public string VPNIPAddress { get; set; }

		/// <summary>
		/// SMTPサーバ立ち上げフラグを取得設定する
		/// </summary>
		public bool IsCreateSMTPServer { get; set; }

		/// <summary>
		/// XML要求に対するXML応答受信可否を取得、設定する
		/// </summary>
		public bool CanRecvXmlResponce { get; set; }

		/// <summary>
		/// HTTPS利用可否を取得、設定する
		/// </summary>
		public bool UseHTTPS { get; set; }

		/// <summary>
		/// ローカルメッセージを伴う新規MNETルータ設定コマンドで
		/// IP Address以外のパラメータを送信可能かを判定する。
		/// </summary>
		public bool CanSendNewMnetRouter { get { return UseHTTPS; } }

		#region G50/MasterFILE(MonitorMail)送信設定

		/// <summary>
		/// G50/MasterFILE(機種名)を取得設定する
		/// </summary>
		public string G50ProductNumber { get; set; }
		
		/// <summary>
		/// G50/MasterFILE(Ｍｎｅｔアドレス)を取得設定する
		/// </summary>
		public int G50MnetAddress { get; set; }
		
		/// <summary>
		/// G50/MasterFILE（SMPTサーバ）を取得設定する
		/// </summary>
		public string SmtpServer { get; set; }

		/// <summary>
		/// G50/MasterFILE（メール送信件名）を取得設定する
		/// </summary>
		public string SmtpSubject { get; set; }

		/// <summary>
		/// G50/MasterFILE（差出人名）を取得設定する
		/// </summary>
		public string SmtpFromName { get; set; }

		/// <summary>
		/// G50/MasterFILE（差出人アドレス）を取得設定する
		/// </summary>
		public string SmtpFromAddress { get; set; }

		/// <summary>
		/// G50/MasterFILE（送信先アドレス）を取得設定する
		/// </summary>
		public string SmtpToAddress { get; set; }

		/// <summary>
		/// G50/MasterFILE（POPサーバ）を取得設定する
		/// </summary>
		public string PopServer { get; set; }

		/// <summary>
		/// G50/MasterFILE（POP3認証ユーザ）を取得設定する
		/// </summary>
		public string PopUser { get; set; }

		/// <summary>
		/// G50/MasterFILE（POP3認証パスワード）を取得設定する
		/// </summary>
		public string PopPassword { get; set; }

		/// <summary>
		/// G50/MasterFILE（モニタメール収集間隔：s）を取得設定する
		/// </summary>
		public int IntervalSec { get; set; }
		#endregion

		#region Class-instance

		/// <summary>
		/// XmlCommManagerクラスのインスタンス（G50制御文通信に対して利用する）
		/// </summary>
		public Selvaro.Framework.CommunicationEngine.IXmlCommManager XmlCommManager { get; set; }

		/// <summary>
		/// G50メール操作クラスのインスタンス
		/// </summary>
		/// <remarks>フィルターマスタファイル作成時にダイアログ表示に使用する。</remarks>
		public Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.IMnetMail MnetMail { get; set; }

		#endregion
	}
}
