using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// Mnet正規表現クラス
	/// </summary>
	public static class MnetRegularExpression
	{
		/// <summary>
		/// ユニット情報・ロングモニタ要求
		/// </summary>
		/// <remarks>要求と応答は同じ(1O00 0000 0000 0000)</remarks>
		public static string LumpMonitorReq = @"^S[A-Z0-9]{1}-[A-Z]{1}1O000000000000$";

		/// <summary>
		/// ユニット情報・ロングモニタ応答
		/// </summary>
		/// <remarks>フレーム数をFormatで指定(1O00 0000 000N G)</remarks>
		public static string LumpMonitorResFormat = @"^S[A-Z0-9]{{1}}-[A-Z]{{1}}1O000000{0}G" + "$";

		/// <summary>
		/// ローカルＦＡユニット識別記号要求
		/// </summary>
		public static string UnitNameMonitorReq = @"^S[A-Z0-9]{1}-[A-Z]{1}1D0000000000$";

		/// <summary>
		/// ローカルＦＡユニット識別記号応答
		/// </summary>
		public static string UnitNameMonitorRes = @"^S[A-Z0-9]{1}-[A-Z]{1}1D0000000(?<frameNum>[0-9A-F]{1})(?:9|A|B|C|D)[A-Z0-9]{3}$";

		/// <summary>
		/// 複数フレーム応答に対応している要求正規表現
		/// </summary>
		public static List<string> MultiResponsesReq = new List<string> { LumpMonitorReq, UnitNameMonitorReq };
	}
}
