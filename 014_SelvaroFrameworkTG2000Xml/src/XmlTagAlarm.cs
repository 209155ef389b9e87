/*
 * Checks whether an XML string contains this class's tag and, if it does, passes the inner XML of
 * that element to each contained handler in turn. The first non-null type returned wins. As
 * constructed, the only handler is an XmlAlarmList.
 */
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	public sealed class XmlTagAlarm : List<XmlBase>, IXmlType
	{
		private static readonly string tagName;

		internal XmlTagAlarm()
		{
			this.Add(new XmlAlarmList());
		}

		public Type GetXmlType(string xmlString)
		{
			bool contain = false;
			string remainString = string.Empty;

			XmlTextReader xreader = null;

			Type xmlType = null;
			try
			{
				xreader = new XmlTextReader(new System.IO.StringReader(xmlString));
				xreader.XmlResolver = null;
				while (xreader.Read())
				{
					// If the tag appears more than once, the inner XML of the last occurrence is
					// used. Parse errors are swallowed, so malformed input returns null unless the
					// tag was read before the error.
					if (xreader.NodeType == XmlNodeType.Element && tagName == xreader.Name)
					{
						contain = true;
						remainString = xreader.ReadInnerXml();
					}
				}
			}
			catch (Exception)
			{
			}

			if (contain)
			{
				this.Find(delegate(XmlBase xmlObj)
				{
					xmlType = xmlObj.GetXmlType(remainString);
					if (xmlType != null)
					{
						return true;
					}
					return false;
				});

				return xmlType;
			}

			return null;
		}

		static XmlTagAlarm()
		{
			tagName = StringDecoder.з();
		}
	}
}
