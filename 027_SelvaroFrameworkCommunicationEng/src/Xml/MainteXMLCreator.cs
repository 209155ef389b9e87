// Written for 022 Import/RMIOperationDataDownloadLib (not in the checkout; only the members it calls).
// The maintenance XML is posted by MainteHttpClient (027) to the central controller. Its element names
// are not in the checkout, so they are chosen here, in the controller's own XML dialect (025 XmlBase):
//   <?xml version="1.0" encoding="UTF-8"?><MELSEC><use>GET|SET</use><data>ELEMENT</data></MELSEC>
// A GET carries "*" in each attribute it asks for and the controller answers the same document with
// the values filled in (as 025 XmlSystemData and stubs/G50Controller do). Elements chosen:
//   SYSTEMDATA Model, Version                (GET; the controller's system data, names as in 025 XmlSystemData,
//                                            which names it mscml:SYSTEMDATA without a namespace; Mono writes that
//                                            as SYSTEMDATA, so this sends that form on every runtime)
//   CLOCK Year, Month, Day, Hour, Minute, Second (GET; attribute names as in 020 XmlClock)
//   MAINTENANCEMODE RMI                       (GET; "1" = the RMI unit is enabled)
//   RMIDATAWRITE Write="1"                    (SET; asks the controller to write out the RMI data files)
//   RMIDATAWRITE Status                       (GET; "0" = writing, "1" = written, anything else = failed)
namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml
{
	using System.Xml;

	/// <summary>
	/// メンテナンス用XML(集中コントローラへの要求)を作成するクラス
	/// </summary>
	public static class MainteXMLCreator
	{
		#region 要素名・属性名
		internal const string SystemDataTag = "SYSTEMDATA";
		internal static readonly string[] SystemDataAttrs = { "Model", "Version" };
		internal const string ClockTag = "CLOCK";
		internal static readonly string[] ClockAttrs = { "Year", "Month", "Day", "Hour", "Minute", "Second" };
		internal const string MaintenanceModeTag = "MAINTENANCEMODE";
		internal static readonly string[] MaintenanceModeAttrs = { "RMI" };
		internal const string RMIDataWriteTag = "RMIDATAWRITE";
		internal static readonly string[] RMIDataWriteAttrs = { "Write" };
		internal static readonly string[] RMIDataWriteMonitorAttrs = { "Status" };
		/// <summary>
		/// GET要求で値を問い合わせる属性の値
		/// </summary>
		internal const string AskValue = "*";
		#endregion

		/// <summary>
		/// システムデータ(機種・バージョン)取得要求
		/// </summary>
		public static string GetSystemInfoRequrestXML()
		{
			return CreateRequestXml("GET", SystemDataTag, SystemDataAttrs, AskValue);
		}

		/// <summary>
		/// メンテナンスモード取得要求
		/// </summary>
		public static string GetMaintenanceModeRequrestXML()
		{
			return CreateRequestXml("GET", MaintenanceModeTag, MaintenanceModeAttrs, AskValue);
		}

		/// <summary>
		/// 時刻取得要求
		/// </summary>
		public static string GetClockRequrestXML()
		{
			return CreateRequestXml("GET", ClockTag, ClockAttrs, AskValue);
		}

		/// <summary>
		/// RMIデータ書き出し要求
		/// </summary>
		public static string GetRMIDataWriteRequrestXML()
		{
			return CreateRequestXml("SET", RMIDataWriteTag, RMIDataWriteAttrs, "1");
		}

		/// <summary>
		/// RMIデータ書き出し監視要求
		/// </summary>
		public static string GetRMIDataWriteMonitorRequrestXML()
		{
			return CreateRequestXml("GET", RMIDataWriteTag, RMIDataWriteMonitorAttrs, AskValue);
		}

		/// <summary>
		/// 宣言、MELSEC、use、dataの枠に1要素を入れたXMLを作成する
		/// </summary>
		private static string CreateRequestXml(string use, string tagName, string[] attrs, string value)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
			XmlElement root = doc.CreateElement("MELSEC");
			doc.AppendChild(root);
			XmlElement useElement = doc.CreateElement("use");
			useElement.InnerText = use;
			root.AppendChild(useElement);
			XmlElement data = doc.CreateElement("data");
			root.AppendChild(data);
			XmlElement command = doc.CreateElement(tagName);
			foreach (string attr in attrs)
			{
				command.SetAttribute(attr, value);
			}
			data.AppendChild(command);
			return doc.InnerXml;
		}
	}
}
