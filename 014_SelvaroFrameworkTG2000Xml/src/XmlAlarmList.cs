/*
 * Holds an alarm list read from an XML string and builds the XML elements for get and set requests
 * about it. CreateXmlFromString reads the list element's Ec and PriorityLevel attributes and turns
 * each record element into an AlarmRecord of typed slots. GetRecordAllValues, GetRecords and the
 * obsolete string getters then read those slots, finding records by their Index attribute rather
 * than by list position. CreateDataXml has to run before CreateGetCommand or CreateSetCommand,
 * because both clear and refill the dataElement it creates. The priority level is written as an
 * attribute on every list element that gets built; it can come from SetPriorityLevel or from
 * parsed XML.
 */
namespace Selvaro.Framework.TG_2000.Xml
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	public sealed class XmlAlarmList : XmlBase
	{
		private static readonly string dataTagName;
		private static readonly string alarmListTagName;
		private static readonly string alarmRecordTagName;
		private static readonly string operationValue;

		private XmlElement dataElement;
		private List<AlarmRecord> records;
		private XmlData priorityLevelData;

		internal XmlAlarmList()
			: this(XmlFactory.SCType.Undefined)
		{
		}

		internal XmlAlarmList(XmlFactory.SCType scType)
			: this(scType, (Enum attr) => true, (Enum attr, ref XmlValue value) => true)
		{
		}

		internal XmlAlarmList(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
			: this(XmlFactory.SCType.Undefined, isEnabled, isValueEnabled)
		{
		}

		internal XmlAlarmList(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
			: base(scType, isEnabled, isValueEnabled)
		{
			// Parsed records are appended to this list in document order.
			this.records = new List<AlarmRecord>();

			// The priority slot is valid and int-typed from the start, with value 0, so a list
			// whose level is never set sends PriorityLevel 0 (CommError).
			this.priorityLevelData = new XmlData();
			this.priorityLevelData.atttibuteType = AlarmListAttr.PriorityLevel;
			this.priorityLevelData.validAttribute = true;
			this.priorityLevelData.value.valType = typeof (int);
			this.priorityLevelData.value.int32Val = 0;
		}

		/// <summary>
		/// アラーム優先レベルを設定します。
		/// </summary>
		/// <param name="priorityLevel">アラーム優先レベル</param>
		public void SetPriorityLevel(PriorityLevel priorityLevel)
		{
			if (this.priorityLevelData.validAttribute)
			{
				XmlValue v = new XmlValue();
				v.valType = typeof (int);
				v.int32Val = (int) priorityLevel;

				// The value goes to the base filter by ref, and the filter may change it. Only the
				// int32Val it returns is stored; a rejected value leaves the old level in place.
				// For example, SetPriorityLevel(UnitError) passes 2, and with the always-true
				// default filter the stored level becomes 2.
				if (this.IsAttributeEnabled(AlarmListAttr.PriorityLevel, ref v))
				{
					this.priorityLevelData.value.int32Val = v.int32Val;
				}
			}
		}

		public AlarmRecordValue GetRecordAllValues(int index)
		{
			AlarmRecordValue ret = new AlarmRecordValue();

			// If two records share an Index, the first one in parse order is returned.
			AlarmRecord record = this.FindRecord(index);
			if (record == null)
			{
				throw new G50XmlException(StringDecoder.GetSegment40_48(), new ArgumentOutOfRangeException(StringDecoder.GetSegment88_10()));
			}

			// The indexer returns null for a slot that is disabled, and the matching field then
			// keeps its default, 0 or null. The Recov fields are strings while the alarm-time
			// fields are ints, which follows the slot types in AlarmRecord.datas.
			XmlData d;
			d = record[AlarmListAttr.Index]; if (d != null) { ret.Index = d.value.int32Val; }
			d = record[AlarmListAttr.LocationID]; if (d != null) { ret.LocationID = d.value.stringVal; }
			d = record[AlarmListAttr.Address]; if (d != null) { ret.Address = d.value.stringVal; }
			d = record[AlarmListAttr.Detect]; if (d != null) { ret.Detect = d.value.stringVal; }
			d = record[AlarmListAttr.AlarmCode]; if (d != null) { ret.AlarmCode = d.value.stringVal; }
			d = record[AlarmListAttr.Year]; if (d != null) { ret.Year = d.value.int32Val; }
			d = record[AlarmListAttr.Month]; if (d != null) { ret.Month = d.value.int32Val; }
			d = record[AlarmListAttr.Day]; if (d != null) { ret.Day = d.value.int32Val; }
			d = record[AlarmListAttr.Hour]; if (d != null) { ret.Hour = d.value.int32Val; }
			d = record[AlarmListAttr.Minute]; if (d != null) { ret.Minute = d.value.int32Val; }
			d = record[AlarmListAttr.Second]; if (d != null) { ret.Second = d.value.int32Val; }
			d = record[AlarmListAttr.RecovYear]; if (d != null) { ret.RecovYear = d.value.stringVal; }
			d = record[AlarmListAttr.RecovMonth]; if (d != null) { ret.RecovMonth = d.value.stringVal; }
			d = record[AlarmListAttr.RecovDay]; if (d != null) { ret.RecovDay = d.value.stringVal; }
			d = record[AlarmListAttr.RecovHour]; if (d != null) { ret.RecovHour = d.value.stringVal; }
			d = record[AlarmListAttr.RecovMinute]; if (d != null) { ret.RecovMinute = d.value.stringVal; }
			d = record[AlarmListAttr.RecovSecond]; if (d != null) { ret.RecovSecond = d.value.stringVal; }

			return ret;
		}

		/// <summary>
		/// The sequence is lazy, and each record is looked up again by its Index. Two records with
		/// the same Index therefore both yield the values of the first one.
		/// </summary>
		public IEnumerable<AlarmRecordValue> GetRecords()
		{
			foreach (AlarmRecord record in this.records)
			{
				yield return this.GetRecordAllValues(record.Index);
			}
		}

		public int GetRecordCount()
		{
			return this.records.Count;
		}

		[Obsolete("推奨されていません。明示的に型を指定する GetRecordAllValues() を使用するようにしてください。")]
		public string GetRecordStringValue(int index, AlarmListAttr attr)
		{
			// A disabled or absent slot produces an empty string.
			string ret = "";

			AlarmRecord record = this.FindRecord(index);
			if (record == null)
			{
				throw new G50XmlException(StringDecoder.GetSegment40_48(), new ArgumentOutOfRangeException(StringDecoder.GetSegment88_10()));
			}

			XmlData d = record[attr];
			if (d != null)
			{
				// The text form depends on the stored type: int, double and bool go through
				// ToString, and any other type returns stringVal. That can be null when the XML
				// lacked the attribute.
				if (d.value.valType == typeof (int))
				{
					ret = d.value.int32Val.ToString();
				}
				else if (d.value.valType == typeof (double))
				{
					ret = d.value.doubleVal.ToString();
				}
				else if (d.value.valType == typeof (bool))
				{
					ret = d.value.boolVal.ToString();
				}
				else
				{
					ret = d.value.stringVal;
				}
			}

			return ret;
		}

		[Obsolete("推奨されていません。明示的に型を指定する GetRecords() を使用するようにしてください。")]
		public IEnumerator<Dictionary<AlarmListAttr, string>> GetStringRecords()
		{
			foreach (AlarmRecord record in this.records)
			{
				Dictionary<AlarmListAttr, string> dic = null;

				dic = new Dictionary<AlarmListAttr, string>();
				// PriorityLevel and Operation belong to the list element rather than to records,
				// so they are skipped. Any other member without a record slot maps to an empty
				// string.
				foreach (AlarmListAttr attr in Enum.GetValues(typeof (AlarmListAttr)))
				{
					switch (attr)
					{
						case AlarmListAttr.PriorityLevel:
						case AlarmListAttr.Operation:
							break;

						default:
							dic.Add(attr, this.GetRecordStringValue(record.Index, attr));
							break;
					}
				}
				yield return dic;
			}
		}

		protected override void CreateDataXml(XmlDocument doc)
		{
			// The command builders below reuse this element.
			this.dataElement = doc.CreateElement(dataTagName);
		}

		public override void CreateXmlFromString(string xmlString)
		{
			XmlTextReader xreader = null;

			string val;
			AlarmRecord rec = null;
			try
			{
				xreader = new XmlTextReader(new System.IO.StringReader(xmlString));
				// With a null resolver, references to external resources in the input are not
				// fetched.
				xreader.XmlResolver = null;
				while (xreader.Read())
				{
					rec = null;

					if (xreader.NodeType == XmlNodeType.Element)
					{
						// An Ec value is applied only when ConvertEcType accepts it. A
						// PriorityLevel that is not an integer makes int.Parse throw, and the
						// catch below wraps that error.
						if (alarmListTagName == xreader.Name)
						{
							val = xreader.GetAttribute(XmlFactory.xmlAtr_Ec);
							XmlFactory.SCType type;
							if (val != null && this.ConvertEcType(val, out type))
							{
								this.ScType = type;
							}

							// The parsed level is stored directly and skips the IsAttributeEnabled
							// filter that SetPriorityLevel applies.
							val = xreader.GetAttribute(AlarmListAttr.PriorityLevel.ToString());
							if (val != null)
							{
								this.priorityLevelData.value.int32Val = int.Parse(val);
							}
						}

						if (alarmRecordTagName == xreader.Name)
						{
							// Slot validity comes from each datas entry's own predicate, and every
							// entry's predicate returns true. That is why the indexer below always
							// finds the slot.
							rec = new AlarmRecord(this.IsEnabled);

							foreach (AlarmRecord.XmlAlarmRecordAttrData data in AlarmRecord.datas)
							{
								val = xreader.GetAttribute(data.attr.ToString());
								if (val != null)
								{
									// Index is also copied to rec.Index, because FindRecord looks
									// records up by that property.
									if (data.attr == AlarmListAttr.Index)
									{
										rec.Index = int.Parse(val);
									}

									// Text is converted by the slot's declared type. For example,
									// Month="3" becomes int32Val 3, while LocationID is kept as
									// raw text.
									if (rec[data.attr].value.valType == typeof (int))
									{
										rec[data.attr].value.int32Val = int.Parse(val);
									}
									else if (rec[data.attr].value.valType == typeof (double))
									{
										rec[data.attr].value.doubleVal = double.Parse(val);
									}
									else if (rec[data.attr].value.valType == typeof (bool))
									{
										rec[data.attr].value.boolVal = bool.Parse(val);
									}
									else
									{
										rec[data.attr].value.stringVal = val;
									}
								}
							}

							// A record is added only after all of its attributes parse. If parsing
							// fails partway, records added earlier stay in the list.
							this.records.Add(rec);
						}
					}
				}
			}
			catch (ArgumentNullException ex)
			{
				// Each failure below is thrown as a G50XmlException, so the caller learns that
				// parsing stopped.
				throw new G50XmlException(StringDecoder.GetSegment118_28(), ex);
			}
			catch (XmlException ex)
			{
				// An ArgumentNullException, for example from a null xmlString, and malformed XML
				// each get their own message. Other errors, such as FormatException or
				// OverflowException from Parse, fall through to the general catch.
				throw new G50XmlException(StringDecoder.GetSegment158_24(), ex);
			}
			catch (Exception ex)
			{
				throw new G50XmlException(StringDecoder.GetSegment98_20(), ex);
			}
		}

		protected override string GetTargetTagName()
		{
			return alarmListTagName;
		}

		protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
		{
			// RemoveAll drops both children and attributes, so each build starts from an empty
			// element.
			this.dataElement.RemoveAll();

			this.CreateAlarmList(doc);

			return new List<XmlElement>() {this.dataElement};
		}

		protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
		{
			this.dataElement.RemoveAll();

			// A set request is the same list element as a get request, plus an Operation attribute
			// and a trailing newline.
			XmlElement alarmList = this.CreateAlarmList(doc);

			XmlAttribute operation = doc.CreateAttribute(AlarmListAttr.Operation.ToString());
			operation.Value = operationValue;
			alarmList.Attributes.Append(operation);

			XmlWhitespace wspace = doc.CreateWhitespace(Environment.NewLine);
			this.dataElement.AppendChild(wspace);

			return new List<XmlElement>() {this.dataElement};
		}

		private XmlElement CreateAlarmList(XmlDocument doc)
		{
			XmlWhitespace wspace = doc.CreateWhitespace(Environment.NewLine);
			this.dataElement.AppendChild(wspace);

			XmlElement alarmList = doc.CreateElement(alarmListTagName);
			this.dataElement.AppendChild(alarmList);

			// Ec is written only for Single, Double and IO, as the enum's integer value. For
			// Undefined the attribute is left out.
			if (this.ScType == XmlFactory.SCType.Single || this.ScType == XmlFactory.SCType.Double || this.ScType == XmlFactory.SCType.IO)
			{
				int scType = (int) this.ScType;
				XmlAttribute ec = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
				ec.Value = scType.ToString();
				alarmList.Attributes.Append(ec);
			}

			XmlAttribute priorityLevel = doc.CreateAttribute(AlarmListAttr.PriorityLevel.ToString());
			priorityLevel.Value = this.priorityLevelData.value.int32Val.ToString();
			alarmList.Attributes.Append(priorityLevel);

			// Appending a node that is already a child moves it instead of duplicating it, so the
			// list element appears once, after the newline.
			this.dataElement.AppendChild(alarmList);

			return alarmList;
		}

		private AlarmRecord FindRecord(int index)
		{
			// This is a linear scan that returns the first record whose Index matches, or null if
			// none does.
			return this.records.Find(delegate(AlarmRecord rec) { if (rec.Index == index) { return true; }
				return false;
			});
		}

		/// <summary>
		/// One typed attribute value. When validAttribute is false, the record indexer does not
		/// return the slot.
		/// </summary>
		private sealed class XmlData
		{
			public bool validAttribute;
			public AlarmListAttr atttibuteType;
			public XmlValue value;
		}

		private sealed class AlarmRecord
		{
			private int index;
			private List<XmlData> xmlDatas;
			private static IsAttributeEnabled isEnabledCallback;

			/// <summary>
			/// The order of this table sets the order in which slots are created and parsed, and it
			/// fixes each attribute's value type.
			/// </summary>
			public static XmlAlarmRecordAttrData[] datas =
			{
				new XmlAlarmRecordAttrData(AlarmListAttr.Index, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.LocationID, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Address, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Detect, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.AlarmCode, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Year, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Month, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Day, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Hour, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Minute, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.Second, typeof (int), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovYear, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovMonth, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovDay, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovHour, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovMinute, typeof (string), (_) => true),
				new XmlAlarmRecordAttrData(AlarmListAttr.RecovSecond, typeof (string), (_) => true),
			};

			public AlarmRecord(IsAttributeEnabled isEnabled)
			{
				// This field is static, so every AlarmRecord shares it and the most recently built
				// record sets its value.
				isEnabledCallback = isEnabled;

				this.xmlDatas = new List<XmlData>();

				Array.ForEach(datas, delegate(XmlAlarmRecordAttrData attrData)
				{
					XmlData xmlData = new XmlData();
					xmlData.atttibuteType = attrData.attr;
					xmlData.validAttribute = attrData.isEnabled(attrData.attr);
					xmlData.value.valType = attrData.type;
					this.xmlDatas.Add(xmlData);
				});
			}

			/// <summary>
			/// Returns null when the attribute has no slot or its slot is disabled.
			/// </summary>
			public XmlData this[AlarmListAttr attr]
			{
				get
				{
					return this.xmlDatas.Find(delegate(XmlData xmlData)
					{
						if (xmlData.atttibuteType == attr && xmlData.validAttribute)
						{
							return true;
						}
						return false;
					});
				}
			}

			public int Index
			{
				get { return this.index; }
				set { this.index = value; }
			}

			public class XmlAlarmRecordAttrData
			{
				public AlarmListAttr attr;
				public Type type;
				public IsAttributeEnabled isEnabled;

				public XmlAlarmRecordAttrData(AlarmListAttr attr, Type type, IsAttributeEnabled isEnabled)
				{
					this.attr = attr;
					this.type = type;
					this.isEnabled = isEnabled;
				}
			}

			/// <summary>
			/// Enumerates every slot in datas order, including disabled ones.
			/// </summary>
			public IEnumerator<XmlData> GetEnumerator()
			{
				foreach (XmlData xmlData in this.xmlDatas)
				{
					yield return xmlData;
				}
			}
		}

		/// <summary>
		/// A flat copy of one record's values, built by GetRecordAllValues.
		/// </summary>
		public struct AlarmRecordValue
		{
			public int Index;
			public string LocationID;
			public string Address;
			public string Detect;
			public string AlarmCode;
			public int Year;
			public int Month;
			public int Day;
			public int Hour;
			public int Minute;
			public int Second;
			public string RecovYear;
			public string RecovMonth;
			public string RecovDay;
			public string RecovHour;
			public string RecovMinute;
			public string RecovSecond;
		}

		/// <summary>
		/// The numeric values are written as text into the PriorityLevel attribute.
		/// </summary>
		public enum PriorityLevel
		{
			CommError = 0,
			UnitErrorDelay = 1,
			UnitError = 2,
			DCError = 3,
		}

		/// <summary>
		/// Fills the tag names and the operation value once, before any instance uses them.
		/// </summary>
		static XmlAlarmList()
		{
			dataTagName = StringDecoder.з();
			alarmListTagName = StringDecoder.GetSegment22_18();
			alarmRecordTagName = StringDecoder.GetSegment0_22();
			operationValue = StringDecoder.GetSegment146_12();
		}
	}
}
