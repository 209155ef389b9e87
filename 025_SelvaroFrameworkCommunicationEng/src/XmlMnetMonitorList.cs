/*
 * Picks the XML type of a string by finding the monitor head element and offering its inner XML to
 * each child format in the order they were added; the first non-null type wins, otherwise the
 * result is null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// プロセスモニタ情報の書式を表すクラスです。
	/// </summary>
	internal sealed class XmlMnetMonitorList : List<XmlBase>, IXmlType
	{
		readonly private static string HeadName = (string)EncodedStrings.GetMonitorTag();

		#region コンストラクタ
		internal XmlMnetMonitorList()
			: base()
		{
			//作成するXMLデータのコンテナを設定
			this.Add(new XmlMnetMonitor());
			this.Add(new XmlIDList());
			this.Add(new XmlUnitInfoList());
		}
		#endregion

		#region IXmlType メンバ
		public Type GetXmlType(string xmlString)
		{
			bool isMonitorXml = false;
			string remainString = string.Empty;
			System.Xml.XmlTextReader reader = null;
			Type rt = null;

			try
			{
				reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlString));
				// A null resolver keeps the reader from fetching external resources such as DTDs
				// while scanning.
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)						
					{
						if (XmlMnetMonitorList.HeadName == reader.Name)
						{
							isMonitorXml = true;
							// ReadInnerXml moves past this element and the scan continues, so a
							// later head element replaces this text.
							remainString = reader.ReadInnerXml ();
                            if (remainString == string.Empty)
                            {
                                // An empty head element passes the whole original string to the
                                // children instead.
                                remainString = xmlString;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // A parse error ends the scan silently and keeps any head element already found.
            if (isMonitorXml == true)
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
