// Base class of the TG-2000 XML messages (declared nowhere in the checkout; worked out from its
// callers in 014-020 and 034, after the G50Family copy in 025 XmlBase.cs).
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// XMLクラスの基本クラスです。
	/// </summary>
	public abstract class XmlBase : IXmlType
	{
		private static readonly string xmlAtr_Document = "MELSEC";
		private static readonly string xmlAtr_Use = "use";
		private static readonly string strValue_Get = "GET";
		private static readonly string strValue_Set = "SET";
		private static readonly string xmlAtr_Data = "data";

		private XmlDocument xmlDocument = null;
		private XmlElement xmlElement_Use = null;
		private XmlElement xmlElement_Data = null;

		private IsAttributeEnabled isAttributeEnabled;
		private IsAttributeValueEnabled isAttributeValueEnabled;
		private XmlFactory.SCType scType;

		/// <summary>
		/// No connection type and no attribute checks, so every attribute and value is accepted.
		/// </summary>
		internal XmlBase()
			: this(XmlFactory.SCType.None, null, null)
		{
		}

		protected XmlBase(XmlFactory.SCType scType, IsAttributeEnabled enabled, IsAttributeValueEnabled valueEnabled)
		{
			this.scType = scType;
			// A null check becomes accept-all, so the object works without checks. Setting
			// IsEnabled or IsValueEnabled to null later makes the checks throw
			// NullReferenceException.
			this.isAttributeEnabled = enabled ?? delegate(Enum type) { return true; };
			this.isAttributeValueEnabled = valueEnabled ?? delegate(Enum type, ref XmlValue value) { return true; };

			// Must run here because GetRequestXml, SetRequestXml and ToString use the document and
			// the use and data elements it builds.
			CreateBaseXml();
		}

		/// <summary>
		/// 接続先の種類です。
		/// </summary>
		public XmlFactory.SCType ScType
		{
			get { return scType; }
			set { scType = value; }
		}

		/// <summary>
		/// 属性が有効かどうかのデリゲートのプロパティです。
		/// </summary>
		internal IsAttributeEnabled IsEnabled
		{
			set { isAttributeEnabled = value; }
			get { return isAttributeEnabled; }
		}

		/// <summary>
		/// 属性の値が有効かどうかのデリゲートのプロパティです。
		/// </summary>
		internal IsAttributeValueEnabled IsValueEnabled
		{
			set { isAttributeValueEnabled = value; }
			get { return isAttributeValueEnabled; }
		}

		/// <summary>
		/// 自身に入力されているデータからデータ要求用のXMLを作成します。
		/// </summary>
		public String GetRequestXml()
		{
			// CreateGetCommand runs first, as an argument. If it throws (NotSupportedException
			// unless overridden), the document keeps its earlier request.
			CreateRequestXml(strValue_Get, CreateGetCommand(xmlDocument));
			return ToString();
		}

		/// <summary>
		/// 自身に入力されているデータから設定要求用のXMLを作成します。
		/// </summary>
		public String SetRequestXml()
		{
			CreateRequestXml(strValue_Set, CreateSetCommand(xmlDocument));
			return ToString();
		}

		/// <summary>
		/// XMLを文字列形式で取得します。
		/// </summary>
		public override String ToString()
		{
			// InnerXml includes the XML declaration and the whitespace nodes.
			return xmlDocument.InnerXml;
		}

		/// <summary>
		/// XMLの&lt;data&gt;～&lt;/data&gt;の元になる要素を作成します。
		/// </summary>
		protected virtual void CreateDataXml(XmlDocument doc) { }

		public abstract void CreateXmlFromString(string xmlString);

		/// <summary>
		/// XMLの種類毎に設定するTagを取得します。
		/// </summary>
		protected abstract string GetTargetTagName();

		/// <summary>
		/// データ取得要求の要素を返します。
		/// </summary>
		protected virtual List<XmlElement> CreateGetCommand(XmlDocument doc)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// データ設定要求の要素を返します。
		/// </summary>
		protected virtual List<XmlElement> CreateSetCommand(XmlDocument doc)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// XMLを判別し、自身の種類であれば自身の型を返します。
		/// </summary>
		public virtual Type GetXmlType(string xmlString)
		{
			XmlTextReader structureReader = null;
			try
			{
				structureReader = new XmlTextReader(new StringReader(xmlString));
				// No DTD or external entity is fetched while the text is read.
				structureReader.XmlResolver = null;
				// Stops at the first element with the target tag, at any depth. A parse error, a
				// null string or no match gives null.
				while (structureReader.Read())
				{
					if ((structureReader.NodeType == XmlNodeType.Element) &&
						(structureReader.Name == GetTargetTagName()))
					{
						return GetType();
					}
				}
			}
			catch (Exception) { }

			return null;
		}

		/// <summary>
		/// 属性に値が指定されていて、属性を設定出来る場合はTrueを返します。
		/// </summary>
		internal bool IsAttributeEnabled(Enum type)
		{
			return isAttributeEnabled(type);
		}

		/// <summary>
		/// 属性にキャラクタを設定する際に有効かどうかを判定します。
		/// </summary>
		internal bool IsAttributeEnabled(Enum type, ref XmlValue value)
		{
			return isAttributeValueEnabled(type, ref value);
		}

		/// <summary>
		/// ec属性の値(SCTypeの番号)をSCTypeに変換します。
		/// </summary>
		internal bool ConvertEcType(string value, out XmlFactory.SCType type)
		{
			int number;
			type = XmlFactory.SCType.None;
			// "2" gives the SCType with value 2 if one is defined; "x" or an undefined number
			// gives false and None.
			if (!int.TryParse(value, out number) || !Enum.IsDefined(typeof(XmlFactory.SCType), number))
			{
				return false;
			}
			type = (XmlFactory.SCType)number;
			return true;
		}

		internal void CreateKernelCommand()
		{
			CreateDataXml(xmlDocument);
		}

		private void CreateRequestXml(string use, List<XmlElement> commands)
		{
			// RemoveAll clears the previous request's text and commands, so one object can build a
			// GET and then a SET.
			xmlElement_Use.RemoveAll();
			xmlElement_Use.AppendChild(xmlDocument.CreateTextNode(use));

			xmlElement_Data.RemoveAll();
			xmlElement_Data.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
			foreach (XmlElement command in commands)
			{
				// Each command must be created from this document, which CreateGetCommand and
				// CreateSetCommand receive as doc. AppendChild throws for a node of another
				// document.
				xmlElement_Data.AppendChild(command);
				xmlElement_Data.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
			}
		}

		/// <summary>
		/// 宣言、MELSEC、use、dataの枠を作成します。
		/// </summary>
		private void CreateBaseXml()
		{
			xmlDocument = new XmlDocument();
			// The encoding in the declaration is only text, because ToString returns a .NET
			// string.
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));

			XmlElement item = xmlDocument.CreateElement(xmlAtr_Document);
			xmlDocument.AppendChild(item);
			item.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

			xmlElement_Use = xmlDocument.CreateElement(xmlAtr_Use);
			item.AppendChild(xmlElement_Use);
			item.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));

			xmlElement_Data = xmlDocument.CreateElement(xmlAtr_Data);
			item.AppendChild(xmlElement_Data);
			item.AppendChild(xmlDocument.CreateWhitespace(Environment.NewLine));
		}
	}
}
