namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// G50モニタユニット情報モデルクラス
	/// </summary>
	public class G50MonitorUnitInfoModel
	{
		#region メンバ変数宣言

		/// <summary>
		/// アドレス（G50自局接続IO機器等に付与する通信用ID）
		/// </summary>
		public int Adrs;

		/// <summary>
		/// アトリビュート（１０進数９つのビットを使用し各ビットにより情報を表す）
		/// </summary>
		public int Attr;

		/// <summary>
		/// ３桁ユニットモデルコード（下１桁仕様も含む３桁）
		/// </summary>
		public int ModelCd;

		/// <summary>
		/// ９桁形式型コード
		/// </summary>
		public int TypeCd;

		/// <summary>
		/// ６桁設置場所コード
		/// </summary>
		public int Location;

		/// <summary>
		/// 容量
		/// </summary>
		public int Capa;

		/// <summary>
		/// ROMバージョン１（電通用）
		/// </summary>
		public string Romver1;

		/// <summary>
		/// ROMバージョン２（お客様用）
		/// </summary>
		public string Romver2;

		/// <summary>
		/// 内部仕様番号
		/// </summary>
		public string SubNo;

		/// <summary>
		/// Mnetバージョン
		/// </summary>
		public int Mver;

		/// <summary>
		/// ユニット機種
		/// </summary>
		public string UnitType;

		/// <summary>
		/// ２桁グループ番号
		/// </summary>
		public int GroupNo;

		/// <summary>
		/// ２桁分岐番号
		/// </summary>
		public int BunkiNo;

		/// <summary>
		/// 接続情報
		/// </summary>
		public int[,] ConnectInfo;

		/// <summary>
		/// ユニットタイプ名称
		/// （連携用の内部処理で使用するだけでなく、
		/// Mnetライブラリで持っている定義と一致するなら、
		/// 表示用文字列にも使ってよい）
		/// </summary>
		public string UnitTypeName;

		/// <summary>
		/// 伝送交換基本値（通信用）
		/// </summary>
		public float MonCommGene;

		/// <summary>
		/// ロングモニタ対応かどうか
		/// </summary>
		public bool LumpMonitorEnabled;

		/// <summary>
		/// トレンド監視対応かどうか
		/// </summary>
		public bool TrendDispEnabled;

		/// <summary>
		/// 旧機種監視データ表示対応かどうか
		/// </summary>
		public bool OldDispEnabled;

		/// <summary>
		/// ＰＲＯから読み出すユニットエラー情報数（CONNECT TOOL用の特別な場所）
		/// </summary>
		/// <remarks>３の倍数を想定する。</remarks>
		public int PreErrorDataNum;

		/// <summary>
		/// Mnetコマンド応答のComment
		/// </summary>
		public string Comment;

		/// <summary>
		/// 応答解析に使用するコマンド
		/// </summary>
		public string[] ResponseCommands = new string[] { };
		#endregion
	}
}
