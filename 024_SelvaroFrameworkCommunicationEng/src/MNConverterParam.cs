namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// MNコンバータ通信インターフェースパラメータクラス
	/// </summary>
	public sealed class MNConverterParam : MnetTypeParam
	{
		/// <summary>
		/// モデルタイプを取得、設定する。
		/// </summary>
		public MNConverterModel Model { get; set; }

		/// <summary>
		/// 接続タイプを取得、設定する。
		/// </summary>
		public Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNConverterConnect ConnectType { get; set; }

		/// <summary>
		/// MnetMNStoregeクラスのインスタンス（USCM以外のMNコンバータに対して利用する）
		/// </summary>
		public IMnetMNStorage MnetMNStorage { get; set; }

		/// <summary>
		/// コネクタＮｏを取得設定する
		/// </summary>
		public int CommPortNo { get; set; }

		/// <summary>
		/// 高速接続要求フラグ
		/// </summary>
		public bool FastConnect { get; set; }

		/// <summary>
		/// モデム装置に発呼する相手の電話番号を取得設定する
		/// </summary>
		/// <remarks>
		/// USCMのみ使用する。
		/// </remarks>
		public string ModemTelNo { get; set; }

		/// <summary>
		/// USCM、MN-1に接続するモデムの種類を取得、設定する。
		/// </summary>
		public MNConverterModemTone ModemTone { get; set; }

		/// <summary>
		/// Modem制御クラスのインスタンス
		/// </summary>
		/// <remarks>
		/// Mnetクラスがマルチスレッド化されていなかった時代に
		/// モデムを使った通信をする直前にMnetライブラリ外でモデムに対しATコマンドを操作し
		/// 待ち受け設定にしていた。This firmの事例もA社の事例を踏襲した。
		/// マルチスレッドにしてIMXが接続最大4台対応になった場合は、
		/// ライブラリ内部での対応が必要になる。現状はIMXが２台同時接続した場合のシミュレーションが出来なくなっている。
		/// しかしながら、ライブラリ内部で対応すると追加した仕様に悪影響をきたすことも考えられるため、
		/// Mnetライブラリ内ではDummyのIModemを用意しMnet外でModem制御を操作する形を取っている。
		/// </remarks>
		public IModem ModemIF { get; set; }

		/// <summary>
		/// エラー受信制御クラスのインスタンス
		/// </summary>
		public IErrorReport ErrorReportIF { get; set; }

		/// <summary>
		/// MNコンバータとパソコンとの通信モードを取得設定する
		/// </summary>
		public MNModeType MNMode { get; set; }

		/// <summary>
		/// USBシリアル変換器を使うかどうかのフラグ
		/// </summary>
		/// <remarks>
		/// コネクタ番号とポート名の変換を行うのは現状一部のアプリのみなので、別アプリで定義してもよい。
		/// </remarks>
		public bool IsUsbSerialConversion { get; set; }
	}
}
