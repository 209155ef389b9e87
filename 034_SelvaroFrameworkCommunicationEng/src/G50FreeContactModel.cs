namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 自由接点の状態設定要求・応答用の情報モデルデータです。
	/// </summary>
	public class G50FreeContactModel
	{
		/// <summary>
		/// 自由接点制御機器の自由接点数
		/// </summary>
		public static readonly int CONTACT_NUM = 7;

		/// <summary>
		/// M-NETアドレス
		/// </summary>
		public int Address;

		/// <summary>
		/// 自由接点制御機器を表す。
		/// </summary>
		/// <remarks>
		/// <para><b>true:自由接点制御機器が存在する場合</b></para>
		/// <para><b>false:自由接点制御機器が存在しないM-NETのアドレスに対し、取得を行った場合</b></para>
		/// </remarks>
		public bool IsFreeOperation;

		/// <summary>
		/// 自由接点1〜7の各ON／OFF状態
		/// </summary>
		/// <remarks>true : ON／false : OFF</remarks>
		public bool[] ContactState = new bool[CONTACT_NUM];
	}
}
