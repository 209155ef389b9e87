namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml
{
	/// <summary>
	/// メンテナンスモード取得応答の値
	/// </summary>
	public class MaintenanceModeValueModel
	{
		/// <summary>
		/// RMI属性の値 ("1" = RMI有効; 値はMainteXMLCreatorの冒頭を参照)
		/// </summary>
		public string RMI { get; internal set; }

		/// <summary>
		/// RMIが有効かどうか
		/// </summary>
		public bool IsRMIEnabled()
		{
			return RMI == "1";
		}
	}
}
