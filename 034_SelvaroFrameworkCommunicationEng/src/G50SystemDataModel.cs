using System;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 形式及び基板状態の要求・応答用の情報モデルデータです。
	/// </summary>
	public class G50SystemDataModel
	{
		/// <summary>
		/// 基板番号
		/// </summary>
		public string Number;

		/// <summary>
		/// 基板バージョン
		/// </summary>
		public string Version;

		/// <summary>
		/// 形式
		/// </summary>
		public string Model;

		/// <summary>
		/// M-NETアドレス
		/// </summary>
		public int MnetAdrs;
	}
}
