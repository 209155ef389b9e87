/*
 * Picks the XML type of a string by finding the router head element and passing its inner XML to
 * the single router child, returning that child's type or null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// ルータ情報の書式を表すクラスです。
	/// </summary>
	internal sealed class XmlMnetRouterList : List<XmlBase>, IXmlType
	{
		readonly private static string HeadName = TextResource.XML_ELM_ROUTER;

		#region コンストラクタ
		internal XmlMnetRouterList()
			: base()
		{
			//作成するXMLデータのコンテナを設定
			this.Add(new XmlMnetRouter());
		}
		#endregion

		#region IXmlType メンバ
		public Type GetXmlType(string xmlString)
		{
			bool isRouterXml = false;
			string remainString = string.Empty;
			System.Xml.XmlTextReader reader = null;
			Type rt = null;

			try
			{
				reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlString));
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)						
					{
						if (XmlMnetRouterList.HeadName == reader.Name)
						{
							isRouterXml = true;
							// Unlike the monitor list, an empty element passes on an empty string
							// rather than the whole input, and a later head element replaces this
							// text.
							remainString = reader.ReadInnerXml();
						}
					}
				}
			}
			catch (Exception)
			{
			}

			// Any parse error is swallowed, so malformed input with no earlier head element yields
			// null.
			if (isRouterXml == true)
			{
				this.Find(new Predicate<XmlBase>(delegate(XmlBase x)
				{
					rt = x.GetXmlType(remainString);
					if (rt != null)
					{
						return true;
					}
					return false;
				}));
				
				return rt;
			}

			return null;
		}
		#endregion
	}
}
