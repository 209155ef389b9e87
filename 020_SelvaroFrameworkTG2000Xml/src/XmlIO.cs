// Free-contact (I/O) message of the TG-2000 XML set (not in the checkout; written from its only
// caller, 034's G50FreeContact: AddKeyValue for a GET by M-NET address, AddAllValues for a SET,
// GetAllValues of the records read from a reply).
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	public sealed class XmlIO : XmlBase
	{
		/// <summary>
		/// The element names of this message are not in the checkout: left out, so building or
		/// reading the message stops here.
		/// </summary>
		private static readonly string ioTagName;
		private static readonly string ioRecordTagName;

		private XmlElement ioElement;
		private readonly List<IOValue> records = new List<IOValue>();

		/// <summary>
		/// One record: N is the M-NET address, S the contact states ("0", "1", "*" per contact).
		/// </summary>
		public struct IOValue
		{
			public int N;
			public string S;
		}

		public enum IOAttr
		{
			N,
			S
		}

		internal XmlIO(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
			: base(XmlFactory.SCType.None, isEnabled, isValueEnabled)
		{
		}

		/// <summary>
		/// Adds a record asking for the states of one address.
		/// </summary>
		public void AddKeyValue(int address)
		{
			IOValue value = new IOValue();
			value.N = address;
			value.S = "*";
			this.records.Add(value);
		}

		/// <summary>
		/// Adds a record to set; its state string is stored when the value check accepts it.
		/// </summary>
		public void AddAllValues(ref IOValue value)
		{
			XmlValue v = new XmlValue();
			v.valType = typeof(string);
			v.stringVal = value.S;
			if (this.IsAttributeEnabled(IOAttr.S, ref v))
			{
				IOValue record = value;
				record.S = v.stringVal;
				this.records.Add(record);
			}
		}

		public IEnumerable<IOValue> GetAllValues()
		{
			return this.records;
		}

		protected override void CreateDataXml(XmlDocument doc)
		{
			this.ioElement = doc.CreateElement(ioTagName);
		}

		protected override string GetTargetTagName()
		{
			return ioTagName;
		}

		protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
		{
			return CreateCommand(doc);
		}

		protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
		{
			return CreateCommand(doc);
		}

		private List<XmlElement> CreateCommand(XmlDocument doc)
		{
			this.ioElement.RemoveAll();
			foreach (IOValue record in this.records)
			{
				XmlElement recordElement = doc.CreateElement(ioRecordTagName);
				recordElement.SetAttribute(IOAttr.N.ToString(), record.N.ToString());
				recordElement.SetAttribute(IOAttr.S.ToString(), record.S);
				this.ioElement.AppendChild(recordElement);
			}
			return new List<XmlElement> { this.ioElement };
		}

		/// <summary>
		/// Adds a record for each record element of a reply that carries a numeric address.
		/// </summary>
		public override void CreateXmlFromString(string xmlString)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xmlString));
			reader.XmlResolver = null;
			while (reader.Read())
			{
				int address;
				if (reader.NodeType == XmlNodeType.Element && reader.Name == ioRecordTagName
					&& int.TryParse(reader.GetAttribute(IOAttr.N.ToString()), out address))
				{
					IOValue value = new IOValue();
					value.N = address;
					value.S = reader.GetAttribute(IOAttr.S.ToString()) ?? "";
					this.records.Add(value);
				}
			}
		}
	}
}
