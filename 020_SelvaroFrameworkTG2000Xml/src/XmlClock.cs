// Clock message of the TG-2000 XML set (not in the checkout; written from its only caller, 034's
// G50Clock: GetRequestXml / SetRequestXml, GetAllValues and SetAllValues of a ClockValue).
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	public sealed class XmlClock : XmlBase
	{
		/// <summary>
		/// The element name of this message is not in the checkout: left out, so building or reading
		/// the message stops here.
		/// </summary>
		private static readonly string clockTagName;

		private XmlElement clockElement;
		private ClockValue value;

		public struct ClockValue
		{
			public int Year;
			public int Month;
			public int Day;
			public int Hour;
			public int Minute;
			public int Second;
		}

		/// <summary>
		/// The attributes of the clock element, named after the ClockValue fields.
		/// </summary>
		public enum ClockAttr
		{
			Year,
			Month,
			Day,
			Hour,
			Minute,
			Second
		}

		internal XmlClock(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
			: base(XmlFactory.SCType.None, isEnabled, isValueEnabled)
		{
		}

		public ClockValue GetAllValues()
		{
			return this.value;
		}

		/// <summary>
		/// Each field is stored when the value check accepts it.
		/// </summary>
		public void SetAllValues(ref ClockValue clockValue)
		{
			this.value.Year = Checked(ClockAttr.Year, clockValue.Year, this.value.Year);
			this.value.Month = Checked(ClockAttr.Month, clockValue.Month, this.value.Month);
			this.value.Day = Checked(ClockAttr.Day, clockValue.Day, this.value.Day);
			this.value.Hour = Checked(ClockAttr.Hour, clockValue.Hour, this.value.Hour);
			this.value.Minute = Checked(ClockAttr.Minute, clockValue.Minute, this.value.Minute);
			this.value.Second = Checked(ClockAttr.Second, clockValue.Second, this.value.Second);
		}

		private int Checked(ClockAttr attr, int newValue, int oldValue)
		{
			XmlValue v = new XmlValue();
			v.valType = typeof(int);
			v.int32Val = newValue;
			return this.IsAttributeEnabled(attr, ref v) ? v.int32Val : oldValue;
		}

		protected override void CreateDataXml(XmlDocument doc)
		{
			this.clockElement = doc.CreateElement(clockTagName);
		}

		protected override string GetTargetTagName()
		{
			return clockTagName;
		}

		protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
		{
			this.clockElement.RemoveAll();
			foreach (ClockAttr attr in Enum.GetValues(typeof(ClockAttr)))
			{
				if (this.IsAttributeEnabled(attr))
				{
					this.clockElement.SetAttribute(attr.ToString(), "*");
				}
			}
			return new List<XmlElement> { this.clockElement };
		}

		protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
		{
			this.clockElement.RemoveAll();
			int[] values = { this.value.Year, this.value.Month, this.value.Day, this.value.Hour, this.value.Minute, this.value.Second };
			foreach (ClockAttr attr in Enum.GetValues(typeof(ClockAttr)))
			{
				if (this.IsAttributeEnabled(attr))
				{
					this.clockElement.SetAttribute(attr.ToString(), values[(int)attr].ToString());
				}
			}
			return new List<XmlElement> { this.clockElement };
		}

		/// <summary>
		/// Reads the clock element of a reply; attributes that are missing or not numbers keep 0.
		/// </summary>
		public override void CreateXmlFromString(string xmlString)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xmlString));
			reader.XmlResolver = null;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.Name == clockTagName)
				{
					this.value.Year = Read(reader, ClockAttr.Year);
					this.value.Month = Read(reader, ClockAttr.Month);
					this.value.Day = Read(reader, ClockAttr.Day);
					this.value.Hour = Read(reader, ClockAttr.Hour);
					this.value.Minute = Read(reader, ClockAttr.Minute);
					this.value.Second = Read(reader, ClockAttr.Second);
				}
			}
		}

		private int Read(XmlTextReader reader, ClockAttr attr)
		{
			int number;
			return this.IsAttributeEnabled(attr) && int.TryParse(reader.GetAttribute(attr.ToString()), out number) ? number : 0;
		}
	}
}
