namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 區域
	using System;
	using Selvaro.Framework.TG_2000.Xml;
	#endregion using 區域
	/// <summary>
	/// 類別描述：G50 主機的 XML 規格
	/// 編寫日期：2014-04-14
	/// </summary>
	internal sealed class G_50 : G50Base
	{
		#region 建構子
		
		/// <summary>
		/// 建構子
		/// </summary>
		/// <param name="xmlCommManager">XmlCommManager</param>
		/// <param name="version">G50Version</param>
		public G_50(IXmlCommManager xmlCommManager, float version)
			: base(xmlCommManager)
		{
			// No version-based support lists are built here. Support comes only from whatever the
			// factory adds.
			Version = version;
		}

		#endregion 建構子
	}
}
