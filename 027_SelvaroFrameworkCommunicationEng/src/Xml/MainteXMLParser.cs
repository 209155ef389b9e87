// Reads the controller's replies to the requests of MainteXMLCreator (element names: see there).
// Written for 022 Import/RMIOperationDataDownloadLib, with only the members it calls.
namespace Selvaro.Framework.CommunicationEngine.Kernel.Network.Xml
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// メンテナンス用XML(集中コントローラの応答)を解析するクラス
	/// </summary>
	public static class MainteXMLParser
	{
		/// <summary>
		/// システムデータ取得応答の解析
		/// </summary>
		public static bool ParseSystemInfoRequrestXML(string xml, out SystemDataValueModel systemData)
		{
			systemData = null;
			string[] values;
			if (!TryGetValues(xml, MainteXMLCreator.SystemDataTag, MainteXMLCreator.SystemDataAttrs, out values))
			{
				return false;
			}
			systemData = new SystemDataValueModel { Model = values[0], Version = values[1] };
			return true;
		}

		/// <summary>
		/// メンテナンスモード取得応答の解析
		/// </summary>
		public static bool ParseMaintenanceModeRequrestXML(string xml, out MaintenanceModeValueModel maintenanceMode)
		{
			maintenanceMode = null;
			string[] values;
			if (!TryGetValues(xml, MainteXMLCreator.MaintenanceModeTag, MainteXMLCreator.MaintenanceModeAttrs, out values))
			{
				return false;
			}
			maintenanceMode = new MaintenanceModeValueModel { RMI = values[0] };
			return true;
		}

		/// <summary>
		/// 時刻取得応答の解析
		/// </summary>
		public static bool ParseClockRequrestXML(string xml, out DateTime dateTime)
		{
			dateTime = DateTime.MinValue;
			string[] values;
			if (!TryGetValues(xml, MainteXMLCreator.ClockTag, MainteXMLCreator.ClockAttrs, out values))
			{
				return false;
			}
			int[] numbers = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				if (!int.TryParse(values[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
				{
					return false;
				}
			}
			try
			{
				dateTime = new DateTime(numbers[0], numbers[1], numbers[2], numbers[3], numbers[4], numbers[5]);
			}
			catch (ArgumentOutOfRangeException)
			{
				// 存在しない日時 (例: 2月30日)
				return false;
			}
			return true;
		}

		/// <summary>
		/// RMIデータ書き出し要求応答の解析 (result: 受け付けたWrite属性の値)
		/// </summary>
		public static bool ParseRMIDataWriteRequrestXML(string xml, out string result)
		{
			return TryGetValue(xml, MainteXMLCreator.RMIDataWriteTag, MainteXMLCreator.RMIDataWriteAttrs, out result);
		}

		/// <summary>
		/// RMIデータ書き出し監視応答の解析 (result: Status属性の値 "0" 書き出し中 / "1" 完了 / その他 失敗)
		/// </summary>
		public static bool ParseRMIDataWriteMonitorRequrestXML(string xml, out string result)
		{
			return TryGetValue(xml, MainteXMLCreator.RMIDataWriteTag, MainteXMLCreator.RMIDataWriteMonitorAttrs, out result);
		}

		private static bool TryGetValue(string xml, string tagName, string[] attrs, out string value)
		{
			string[] values;
			value = TryGetValues(xml, tagName, attrs, out values) ? values[0] : null;
			return value != null;
		}

		/// <summary>
		/// 応答の要素から属性値を取り出す。要素か属性が無い、値が "*" のまま(コントローラが答えていない)、
		/// またはXMLとして読めない場合はfalse
		/// </summary>
		private static bool TryGetValues(string xml, string tagName, string[] attrs, out string[] values)
		{
			values = null;
			if (string.IsNullOrEmpty(xml))
			{
				return false;
			}
			XmlDocument doc = new XmlDocument { XmlResolver = null };
			try
			{
				// A controller may answer with a prefix and no namespace declaration (mscml:SYSTEMDATA),
				// so the reply is read with namespaces off and the element found by its name after the prefix.
				doc.Load(new XmlTextReader(new StringReader(xml)) { Namespaces = false, XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit });
			}
			catch (XmlException)
			{
				return false;
			}
			XmlElement element = null;
			foreach (XmlElement candidate in doc.SelectNodes("/MELSEC/data//*"))
			{
				if (candidate.Name == tagName || candidate.Name.EndsWith(":" + tagName, StringComparison.Ordinal))
				{
					element = candidate;
					break;
				}
			}
			if (element == null)
			{
				return false;
			}
			string[] found = new string[attrs.Length];
			for (int i = 0; i < attrs.Length; i++)
			{
				if (!element.HasAttribute(attrs[i]) || element.GetAttribute(attrs[i]) == MainteXMLCreator.AskValue)
				{
					return false;
				}
				found[i] = element.GetAttribute(attrs[i]);
			}
			values = found;
			return true;
		}
	}
}
