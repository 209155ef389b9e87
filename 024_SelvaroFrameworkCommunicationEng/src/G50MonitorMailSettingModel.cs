namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// G50モニタメール設定モデルクラス
	/// </summary>
	public class G50MonitorMailSettingModel
	{
		#region フィールド宣言
		/// <summary>
		/// G50モニタメール設定要求ID
		/// </summary>
		/// <remarks>(139)</remarks>
		public string RequestID;

		/// <summary>
		/// G50送信元メールアドレス
		/// </summary>
		public string FromMailAddress;

		/// <summary>
		/// G50送信先メールアドレス
		/// </summary>
		public string[] ToMailAddress;

		/// <summary>
		/// G50SMTPサーバ
		/// </summary>
		public string SmtpServer;

		/// <summary>
		/// G50SMTPポート番号
		/// </summary>
		public int SmtpPortNo = 25;

		/// <summary>
		/// G50SMTP認証
		/// </summary>
		public bool UseSmtpAuth;

		/// <summary>
		/// メール送信間隔
		/// </summary>
		public int SendInterval;

		/// <summary>
		/// G50コマンド送信間隔
		/// </summary>
		public int CommandInterval;

		/// <summary>
		/// G50モニタメール設定適用時刻
		/// </summary>
		public System.DateTime LifeDate;

		/// <summary>
		/// G50モニタメール通知時間
		/// </summary>
		/// <remarks>
		/// HRの送信間隔を使用、時間（秒）
		/// </remarks>
		public int MailNotifyInterval;

		#endregion
	}
}
