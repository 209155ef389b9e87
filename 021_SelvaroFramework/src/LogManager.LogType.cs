namespace Selvaro.Framework
{
	/// <summary>
	/// ログ種別
	/// </summary>
	public enum LogType
	{
		/// <summary>
		/// プロセス用ログ
		/// </summary>
		Process,

		/// <summary>
		/// 通信用ログ
		/// </summary>
		Comm,

		/// <summary>
		/// POP用
		/// </summary>
		Pop,

		/// <summary>
		/// SMTP用
		/// </summary>
		Smtp,

		/// <summary>
		/// 送信XMLログ
		/// </summary>
		SendXml,

		/// <summary>
		/// 受信XMLログ
		/// </summary>
		RecvXml,

		/// <summary>
		/// 受注以外のXMLログ
		/// </summary>
		Xml,

		/// <summary>
		/// ユニットコントローラー用
		/// </summary>
		UnitCtr,

		/// <summary>
		/// なにもしない
		/// </summary>
		None,
		// Names the M-NET drivers (003, 023) log under: their communication log.
		File = Comm,
		FILE = Comm,
		PROBLEM = Comm,
		Single = Comm,
		TransactionSignal = Comm,
		MCL = Comm,
		// The maintenance tool's own log (022 EcoCuteOperationDataDownloadLib): the process log, as the RMI download beside it logs.
		MainteToolLog = Process
	}
}
