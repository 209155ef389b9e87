namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml
{
	/// <summary>
	/// システムデータ取得応答の値(集中コントローラの機種名とソフトウェアバージョン)
	/// </summary>
	public class SystemDataValueModel
	{
		/// <summary>
		/// 機種名 (例: "G-50E")
		/// </summary>
		public string Model { get; internal set; }

		/// <summary>
		/// ソフトウェアバージョン (例: "7.3")
		/// </summary>
		public string Version { get; internal set; }
	}
}
