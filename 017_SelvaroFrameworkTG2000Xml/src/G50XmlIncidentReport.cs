/*
 * Converts an incident send list between XML text and an in-memory list of per-priority records,
 * and works out which incident message handler an XML string belongs to. XmlIncidentSendList keeps
 * its records in a list. The setters find or create a record by level, CreateXmlFromString appends
 * records parsed from record elements, and CreateSetCommand writes them under the root element
 * that CreateDataXml must have created first. XmlTagIncidentReport asks its three handlers in
 * order to classify the inner XML of the root element. Element names and error messages come from
 * TextResources, which builds a 236-byte UTF-16 table once by unpacking an embedded byte array and
 * XOR-ing it with the executing assembly's lowercase full name.
 */
using Selvaro.Framework.TG_2000;
using Selvaro.Framework.TG_2000.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// Holds the priority-level records plus the SC type kept by XmlBase. m_oData is the root
    /// element made by CreateDataXml and emptied and refilled on each CreateSetCommand call.
    /// </summary>
    public sealed class XmlIncidentSendList : XmlBase
    {
        /// <summary>
        /// Element names are read once from TextResources. SchemeName is the same text that
        /// XmlTagIncidentReport looks for as its root tag.
        /// </summary>
        private static readonly string SchemeName;
        private static readonly string DataTag;
        private static readonly string RecordTag;

        /// <summary>
        /// Null until CreateDataXml runs, so CreateSetCommand depends on that call having happened
        /// first.
        /// </summary>
        private XmlElement m_oData;
        /// <summary>
        /// Records are kept in insertion order. The setters look records up by PriorityLevel, but
        /// parsing appends without a lookup, so parsed records with the same level can coexist and
        /// FindInciRecord returns the first of them.
        /// </summary>
        private List<InciSendRecord> m_InciSendList;

        /// <summary>
        /// Runs at type initialization; the first use of TextResources triggers its own table
        /// decoding before these reads.
        /// </summary>
        static XmlIncidentSendList()
        {
            SchemeName = (string)TextResources.GetRootTagText();
            DataTag = (string)TextResources.GetTargetTagText();
            RecordTag = (string)TextResources.GetRecordTagText();
        }

        /// <summary>
        /// Uses default(SCType), the enum's zero value, together with filters that accept every
        /// attribute and value.
        /// </summary>
        internal XmlIncidentSendList() : this(default(XmlFactory.SCType))
        {
        }

        internal XmlIncidentSendList(XmlFactory.SCType scType) : this(scType, new IsAttributeEnabled((Enum attr) => true), new IsAttributeValueEnabled((Enum attr, ref XmlValue value) => true))
        {
        }

        internal XmlIncidentSendList(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) : this(default(XmlFactory.SCType), isEnabled, isValueEnabled)
        {
        }

        /// <summary>
        /// Every constructor ends here, and the record list starts empty.
        /// </summary>
        internal XmlIncidentSendList(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) : base(scType, isEnabled, isValueEnabled)
        {
            m_InciSendList = new List<InciSendRecord>();
        }

        /// <summary>
        /// Finds the record whose level equals priorityLevel, or appends a new one whose level is
        /// still 0 (CommError), then stores value.PriorityLevel if the filter accepts it. The
        /// lookup uses the argument but the stored level comes from value: calling with
        /// UnitErrorDelay and value.PriorityLevel = UnitError turns the level-1 record into a
        /// level-2 one. A new record stays in the list even when the filter rejects the value.
        /// </summary>
        public void SetRecordAllValues(PriorityLevel priorityLevel, ref IncidentSendRecordValue value)
        {
            InciSendRecord inciSendRecord = FindInciRecord(priorityLevel);
            if (inciSendRecord is null)
            {
                inciSendRecord = new XmlIncidentSendList.InciSendRecord(base.IsEnabled);
                m_InciSendList.Add(inciSendRecord);
            }
            // Null when the record has no enabled PriorityLevel entry; nothing is written then.
            XmlData xmlData = inciSendRecord[IncidentSendListAttr.PriorityLevel];
            if (xmlData != null)
            {
                // value2 is handed to the filter by ref. Its int32Val after that call is what gets
                // stored, both in the attribute value and as the record's lookup level.
                XmlValue value2 = xmlData.value;
                value2.int32Val = (int)value.PriorityLevel;
                if (base.IsAttributeEnabled(IncidentSendListAttr.PriorityLevel, ref value2))
                {
                    xmlData.value.int32Val = value2.int32Val;
                    inciSendRecord.PriorityLevel = value2.int32Val;
                }
            }
        }

        /// <summary>
        /// Sets one attribute from text, parsing it by the valType fixed for that attribute in
        /// InciSendRecord.datas; text that does not parse is dropped without error. Because datas
        /// holds only PriorityLevel as an int, "2" stores 2 and also moves the record to level 2.
        /// "abc" changes nothing, except that a missing record has already been added.
        /// </summary>
        [Obsolete("推奨されていません。明示的に型を指定する SetRecordAllValues() を使用してください。")]
        public void SetRecordStringValue(int priorityLevel, IncidentSendListAttr attr, string value)
        {
            InciSendRecord inciSendRecord = FindInciRecord((PriorityLevel)priorityLevel);
            if (inciSendRecord is null)
            {
                inciSendRecord = new InciSendRecord(base.IsEnabled);
                m_InciSendList.Add(inciSendRecord);
            }
            // Null for an attribute that is not in datas or that its filter disabled; the method
            // then ends having only ensured the record exists.
            XmlData xmlData = inciSendRecord[attr];
            if (xmlData != null)
            {
                XmlValue xmlValue = default;
                // Each typed branch returns, so the string branch below runs only for a valType
                // other than int, double or bool.
                if (xmlData.value.valType == typeof(int))
                {
                    if (int.TryParse(value, out int num))
                    {
                        xmlValue.valType = typeof(int);
                        xmlValue.int32Val = num;
                        if (base.IsAttributeEnabled(attr, ref xmlValue))
                        {
                            xmlData.value.int32Val = num;
                            // Only PriorityLevel doubles as the lookup key, so it alone updates
                            // the record's level.
                            if (attr == IncidentSendListAttr.PriorityLevel)
                            {
                                inciSendRecord.PriorityLevel = num;
                            }
                        }
                    }
                    return;
                }
                if (xmlData.value.valType == typeof(double))
                {
                    // Parses with the current culture, the same culture that CreateSetCommand's
                    // ToString writes with.
                    if (double.TryParse(value, out double num2))
                    {
                        xmlValue.valType = typeof(double);
                        xmlValue.doubleVal = num2;
                        if (base.IsAttributeEnabled(attr, ref xmlValue))
                        {
                            xmlData.value.doubleVal = num2;
                        }
                    }
                    return;
                }
                if (xmlData.value.valType == typeof(bool))
                {
                    if (bool.TryParse(value, out bool flag))
                    {
                        xmlValue.valType = typeof(bool);
                        xmlValue.boolVal = flag;
                        if (base.IsAttributeEnabled(attr, ref xmlValue))
                        {
                            xmlData.value.boolVal = flag;
                        }
                    }
                    return;
                }
                // Any other valType is treated as text and stored unchanged.
                xmlValue.valType = typeof(string);
                xmlValue.stringVal = value;
                if (base.IsAttributeEnabled(attr, ref xmlValue))
                {
                    xmlData.value.stringVal = value;
                }
            }
        }

        /// <summary>
        /// Must run before CreateSetCommand, since every later write goes under this element.
        /// </summary>
        protected override void CreateDataXml(XmlDocument doc)
        {
            this.m_oData = doc.CreateElement(SchemeName);
        }

        /// <summary>
        /// Adds one record for each record element in xmlString without clearing the list, so
        /// parsing the same text twice doubles the records. The data element only supplies the SC
        /// type, through the XmlFactory.xmlAtr_Ec attribute. Each attribute named after an entry in
        /// datas is parsed by that entry's valType, so PriorityLevel="3" becomes a level-3 (Other)
        /// record.
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader xmlTextReader = null;
            try
            {
                xmlTextReader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver set, DTDs and external entities named in the text are not
                // fetched.
                xmlTextReader.XmlResolver = null;
                while (xmlTextReader.Read())
                {
                    InciSendRecord inciSendRecord = null;
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        if (XmlIncidentSendList.DataTag == xmlTextReader.Name)
                        {
                            string attribute = xmlTextReader.GetAttribute(XmlFactory.xmlAtr_Ec);
                            // A value that fails conversion leaves ScType as it was.
                            if (attribute != null && base.ConvertEcType(attribute, out XmlFactory.SCType scType))
                            {
                                base.ScType = scType;
                            }
                        }
                        if (XmlIncidentSendList.RecordTag == xmlTextReader.Name)
                        {
                            inciSendRecord = new InciSendRecord(base.IsEnabled);
                            InciSendRecord.XmlInciSendRecordAttrData[] array = XmlIncidentSendList.InciSendRecord.datas;
                            for (int i = 0; i < array.Length; i++)
                            {
                                InciSendRecord.XmlInciSendRecordAttrData xmlInciSendRecordAttrData = array[i];
                                // Attribute names are the enum member names, so the level is read
                                // from an attribute literally named PriorityLevel.
                                string attribute2 = xmlTextReader.GetAttribute(xmlInciSendRecordAttrData.attr.ToString());
                                if (attribute2 != null)
                                {
                                    if (xmlInciSendRecordAttrData.attr == IncidentSendListAttr.PriorityLevel)
                                    {
                                        // int.Parse throws on non-numeric text; the general catch
                                        // below wraps that in a G50XmlException, and records added
                                        // before the failure stay in the list.
                                        inciSendRecord.PriorityLevel = int.Parse(attribute2);
                                    }
                                    // The typed parsing mirrors SetRecordStringValue but uses
                                    // Parse, so bad text raises an exception instead of being
                                    // skipped.
                                    if (inciSendRecord[xmlInciSendRecordAttrData.attr].value.valType == typeof(int))
                                    {
                                        inciSendRecord[xmlInciSendRecordAttrData.attr].value.int32Val = int.Parse(attribute2);
                                    }
                                    else if (inciSendRecord[xmlInciSendRecordAttrData.attr].value.valType == typeof(double))
                                    {
                                        inciSendRecord[xmlInciSendRecordAttrData.attr].value.doubleVal = double.Parse(attribute2);
                                    }
                                    else if (inciSendRecord[xmlInciSendRecordAttrData.attr].value.valType == typeof(bool))
                                    {
                                        inciSendRecord[xmlInciSendRecordAttrData.attr].value.boolVal = bool.Parse(attribute2);
                                    }
                                    else
                                    {
                                        inciSendRecord[xmlInciSendRecordAttrData.attr].value.stringVal = attribute2;
                                    }
                                }
                            }
                            this.m_InciSendList.Add(inciSendRecord);
                        }
                    }
                }
            }
            catch (ArgumentNullException inner)
            {
                // A null xmlString makes the StringReader constructor throw ArgumentNullException.
                throw new G50XmlException((string)TextResources.GetNullArgumentMessage(), inner);
            }
            catch (XmlException inner2)
            {
                // Malformed markup surfaces from Read as an XmlException.
                throw new G50XmlException((string)TextResources.GetXmlErrorMessage(), inner2);
            }
            catch (Exception inner3)
            {
                // Everything else lands here, including FormatException or OverflowException from
                // the Parse calls.
                throw new G50XmlException((string)TextResources.GetGeneralErrorMessage(), inner3);
            }
        }

        /// <summary>
        /// Returns the data element name, the same one that parsing checks for the SC type.
        /// </summary>
        protected override string GetTargetTagName()
        {
            return XmlIncidentSendList.DataTag;
        }

        /// <summary>
        /// Empties m_oData first, so repeated calls do not pile up output. Each record becomes one
        /// record element with one attribute per XmlData entry, and disabled entries are included
        /// because the enumerator ignores validAttribute. A level-2 record yields a record element
        /// with PriorityLevel="2" inside the data element.
        /// </summary>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            this.m_oData.RemoveAll();
            XmlElement parentNode = this.CreateData(doc);
            foreach (InciSendRecord inciSendRecord in this.m_InciSendList)
            {
                XmlElement xmlElement = doc.CreateElement(XmlIncidentSendList.RecordTag);
                foreach (XmlData xmlData in inciSendRecord)
                {
                    // The enum member name becomes the attribute name, matching what
                    // CreateXmlFromString reads.
                    XmlAttribute xmlAttribute = doc.CreateAttribute(xmlData.atttibuteType.ToString());
                    if (xmlData.value.valType == typeof(int))
                    {
                        xmlAttribute.Value = xmlData.value.int32Val.ToString();
                    }
                    else if (xmlData.value.valType == typeof(double))
                    {
                        // ToString uses the current culture, as does double.Parse on the reading
                        // side.
                        xmlAttribute.Value = xmlData.value.doubleVal.ToString();
                    }
                    else if (xmlData.value.valType == typeof(bool))
                    {
                        // Writes "True" or "False", which bool.Parse reads back because it ignores
                        // case.
                        xmlAttribute.Value = xmlData.value.boolVal.ToString();
                    }
                    else
                    {
                        xmlAttribute.Value = xmlData.value.stringVal;
                    }
                    xmlElement.Attributes.Append(xmlAttribute);
                }
                // The newline goes onto the root element while the record goes into the data
                // element, so the root gains one line break after the data element for each
                // record.
                XmlWhitespace xmlWhitespace = doc.CreateWhitespace(Environment.NewLine);
                this.m_oData.AppendChild(xmlWhitespace);
                parentNode.AppendChild(xmlElement);
            }
            // The base class receives a single element, the root.
            return new List<XmlElement>
        {
            this.m_oData
        };
        }

        /// <summary>
        /// Starts the root with a newline and adds the data element. The XmlFactory.xmlAtr_Ec
        /// attribute is written only for SC1st, SC2nd and SC3rd, as the enum's integer value. Other
        /// SC types produce no attribute, and when that output is parsed ScType keeps its current
        /// value.
        /// </summary>
        private XmlElement CreateData(XmlDocument doc)
        {
            XmlWhitespace newChild = doc.CreateWhitespace(Environment.NewLine);
            this.m_oData.AppendChild(newChild);
            XmlElement xmlElement = doc.CreateElement(XmlIncidentSendList.DataTag);
            m_oData.AppendChild(xmlElement);
            if (base.ScType == XmlFactory.SCType.SC1st || base.ScType == XmlFactory.SCType.SC2nd || base.ScType == XmlFactory.SCType.SC3rd)
            {
                int scType = (int)base.ScType;
                XmlAttribute xmlAttribute = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                xmlAttribute.Value = scType.ToString();
                xmlElement.Attributes.Append(xmlAttribute);
            }
            this.m_oData.AppendChild(xmlElement);
            return xmlElement;
        }


        /// <summary>
        /// Linear search for the first record whose level equals the enum's integer value,
        /// returning null if none matches; PriorityLevel.UnitError matches level 2.
        /// </summary>
        private InciSendRecord FindInciRecord(PriorityLevel priorityLevel)
        {
            return this.m_InciSendList.Find(delegate (InciSendRecord cnt)
            {
                return cnt.PriorityLevel == (int)priorityLevel;
            });
        }

        /// <summary>
        /// One attribute slot of a record: which attribute it is, whether its filter enabled it,
        /// and a value whose valType decides which typed field is read and written.
        /// </summary>
        private sealed class XmlData
        {
            public bool validAttribute;
            public IncidentSendListAttr atttibuteType;
            public XmlValue value;
        }

        /// <summary>
        /// A record with one XmlData per entry in datas. PriorityLevel mirrors the PriorityLevel
        /// attribute value and serves as the lookup key in the outer list.
        /// </summary>
        private sealed class InciSendRecord
        {
            private int m_PriorityLevel;
            private List<XmlData> m_List;
            private static IsAttributeEnabled isEnabled;
            /// <summary>
            /// Table of the attributes that every record carries, each with its value type and
            /// enable filter. It has one entry, an int PriorityLevel that is always enabled. Adding
            /// an entry adds an attribute to every new record, to parsing and to output.
            /// </summary>
            public static InciSendRecord.XmlInciSendRecordAttrData[] datas = new InciSendRecord.XmlInciSendRecordAttrData[]
            {
            new InciSendRecord.XmlInciSendRecordAttrData(IncidentSendListAttr.PriorityLevel, typeof(int), new IsAttributeEnabled((Enum attr) => true))
            };

            /// <summary>
            /// Copies each table entry into a new XmlData. validAttribute comes from the entry's
            /// own filter, not from the isEnabled argument, and the value fields other than valType
            /// keep their defaults, so an int starts at 0.
            /// </summary>
            public InciSendRecord(IsAttributeEnabled isEnabled)
            {
                XmlData xmlData = null;
                InciSendRecord.isEnabled = isEnabled;
                this.m_List = new List<XmlData>();
                Array.ForEach<InciSendRecord.XmlInciSendRecordAttrData>(InciSendRecord.datas, delegate (InciSendRecord.XmlInciSendRecordAttrData data)
                {
                    xmlData = new XmlData();
                    xmlData.atttibuteType = data.attr;
                    xmlData.validAttribute = data.isEnabled(data.attr);
                    xmlData.value.valType = data.type;
                    this.m_List.Add(xmlData);
                });
            }

            /// <summary>
            /// Returns the first entry for attr that is enabled, or null when attr is absent or
            /// disabled.
            /// </summary>
            public XmlData this[IncidentSendListAttr attr]
            {
                get
                {
                    return this.m_List.Find(delegate (XmlData cnt)
                    {
                        return cnt.atttibuteType == attr && cnt.validAttribute;
                    });
                }
            }

            /// <summary>
            /// Plain backing field kept apart from the XmlData value; callers that change the level
            /// set both.
            /// </summary>
            public int PriorityLevel
            {
                get
                {
                    return this.m_PriorityLevel;
                }
                set
                {
                    this.m_PriorityLevel = value;
                }
            }

            /// <summary>
            /// Yields every entry in table order, disabled ones included. A public GetEnumerator is
            /// enough for foreach to work over a record.
            /// </summary>
            public IEnumerator<XmlData> GetEnumerator()
            {
                List<XmlIncidentSendList.XmlData>.Enumerator enumerator = this.m_List.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    XmlData xmlData = enumerator.Current;
                    yield return xmlData;
                }
                yield break;
            }

            /// <summary>
            /// One row of datas: the attribute, its value type and its enable filter.
            /// </summary>
            public class XmlInciSendRecordAttrData
            {
                public XmlInciSendRecordAttrData(IncidentSendListAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }

                public IncidentSendListAttr attr;
                public Type type;
                public IsAttributeEnabled isEnabled;
            }
        }

        /// <summary>
        /// Argument bundle for SetRecordAllValues, passed by ref although that method only reads
        /// it.
        /// </summary>
        public struct IncidentSendRecordValue
        {
            public PriorityLevel PriorityLevel;
        }

        /// <summary>
        /// Written as its integer value: CommError 0, UnitErrorDelay 1, UnitError 2, Other 3.
        /// Reordering the members changes the numbers stored in XML and matched by FindInciRecord.
        /// </summary>
        public enum PriorityLevel
        {
            CommError,
            UnitErrorDelay,
            UnitError,
            Other
        }
    }

    /// <summary>
    /// A list of the three incident handlers, asked in order which of them an XML string belongs
    /// to.
    /// </summary>
    public sealed class XmlTagIncidentReport : List<XmlBase>, IXmlType
    {
        /// <summary>
        /// Same text as XmlIncidentSendList.SchemeName, both coming from GetRootTagText, so the
        /// root this class looks for is the one that class writes.
        /// </summary>
        private static readonly string TagName;

        static XmlTagIncidentReport()
        {
            TagName = (string)TextResources.GetRootTagText();
        }

        /// <summary>
        /// Order matters, because GetXmlType returns the answer of the first handler that claims
        /// the text.
        /// </summary>
        internal XmlTagIncidentReport()
        {
            base.Add(new XmlIncidentReport());
            base.Add(new XmlIncidentCodeList());
            base.Add(new XmlIncidentSendList());
        }

        /// <summary>
        /// Scans the string for a root element and passes its inner XML to each handler's
        /// GetXmlType until one returns non-null. When that inner XML is empty, as for an empty
        /// root element, the full string is passed instead. Returns null when no root element was
        /// found or no handler matched.
        /// </summary>
        public Type GetXmlType(string xmlString)
        {
            bool rootEntered = false;
            string remainString = string.Empty;
            XmlTextReader xmlTextReader = null;
            Type xmlType = null;
            try
            {
                xmlTextReader = new XmlTextReader(new StringReader(xmlString));
                xmlTextReader.XmlResolver = null;
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element && XmlTagIncidentReport.TagName == xmlTextReader.Name)
                    {
                        rootEntered = true;
                        // ReadInnerXml moves the reader past the element and the loop carries on,
                        // so if several root elements appear the last one wins.
                        remainString = xmlTextReader.ReadInnerXml();
                        if (remainString == string.Empty)
                        {
                            remainString = xmlString;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Parse errors are swallowed above, so a root found before an error is still used.
            // Text with no root, including a null string, returns null.
            if (rootEntered)
            {
                // Find is used for its early stop; its result is ignored, and xmlType holds the
                // answer.
                base.Find(delegate (XmlBase cnt)
                {
                    xmlType = cnt.GetXmlType(remainString);
                    return xmlType != null;
                });
                return xmlType;
            }
            return null;
        }
    }

    /// <summary>
    /// Serves fixed strings cut from a 236-byte table built once in the static constructor. The
    /// eight getters read slices starting at 0, 20, 52, 88, 116, 152, 176 and 204 whose lengths
    /// tile the table exactly, so changing one offset or length shifts text into its neighbour.
    /// </summary>
    internal sealed class TextResources
    {
        private static readonly object textData;
        private static readonly object textEncoding;

        internal static object GetRootTagText()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 176, 28);
        }

        internal static object GetTargetTagText()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 20, 32);
        }

        internal static object GetRecordTagText()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 116, 36);
        }

        internal static object GetNullArgumentMessage()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 88, 28);
        }

        internal static object GetXmlErrorMessage()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 152, 24);
        }

        internal static object GetGeneralErrorMessage()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 0, 20);
        }

        internal static object GetReservedText()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 204, 32);
        }

        internal static object GetAlternateText()
        {
            return ((Encoding)textEncoding).GetString((byte[])textData, 52, 36);
        }

        static TextResources()
        {
            // Both fields are set here, before any getter can run, so the table is unpacked once
            // per process.
            textData = Decode(new byte[]
            {
                28, 161, 92, 128, 213, 95, 121, 246, 176, 42, 162, 223, 69, 16, 0, 3,
                165, 0, 0, 0, 165, 0, 0, 0, 0, 0, 0, 128, 136, 78, 31, 103,
                91, 48, 108, 48, 168, 48, 233, 48, 252, 48, 103, 48, 89, 48, 2, 48,
                73, 0, 110, 0, 99, 0, 105, 0, 100, 0, 101, 1, 0, 0, 128, 40,
                27, 116, 42, 101, 14, 99, 7, 108, 6, 117, 60, 32, 69, 108, 18, 114,
                0, 117, 37, 108, 27, 110, 94, 110, 12, 107, 11, 116, 28, 101, 0, 0,
                32, 128, 5, 99, 29, 108, 33, 117, 31, 32, 72, 108, 4, 114, 38, 117,
                9, 108, 22, 110, 82, 110, 23, 104, 33, 101, 38, 99, 37, 108, 229, 16,
                39, 0, 0, 16, 129, 123, 59, 62, 45, 66, 26, 117, 25, 108, 25, 110,
                81, 110, 2, 91, 54, 68, 123, 85, 34, 57, 1, 1, 117, 25, 10, 13,
                26, 117, 24, 108, 38, 110, 40, 8, 0, 128, 88, 110, 11, 208, 43, 161,
                1, 10, 108, 13, 117, 2, 104, 57, 114, 57, 117, 32, 108, 242, 11, 106,
                53, 114, 57, 35, 68, 116, 43, 8, 8, 14, 0, 64, 10, 128, 92, 59,
                69, 114, 16, 101, 108, 15, 114, 23, 117, 5, 108, 17, 10, 13, 27, 116,
                6, 13, 25, 10, 13, 88, 108, 40, 114, 26, 117, 15, 108, 28, 110, 89,
                0, 4, 0, 128, 110, 0, 107, 1, 116, 13, 101, 40, 99, 6, 217, 2,
                21, 32, 96, 108, 8, 114, 7, 117, 24, 108
            });
            // Encoding.Unicode is UTF-16 little-endian with two bytes per character, which is why
            // every slice offset and length is even: 28 bytes give 14 characters.
            textEncoding = Encoding.Unicode;
        }

        /// <summary>
        /// Unpacks into a 236-byte buffer, then XORs the bytes from index 34 onward with the
        /// reversed, lowercased UTF-8 full name of the executing assembly. The output therefore
        /// changes if the assembly's name, version, culture or key token changes. ~shift equals
        /// -(shift + 1), and the C# remainder takes the dividend's sign, so the key index is index
        /// % (shift + 1). A 60-byte name gives shift 9 and cycles through key bytes 0 to 9.
        /// </summary>
        private static object Decode(object source)
        {
            byte[] buffer = new byte[236];
            Unpack((byte[])source, buffer);
            byte[] nameBytes = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower());
            // The name must be at least 51 bytes long for the key index to stay inside it; a
            // 50-byte name would make this byte wrap to 255.
            byte shift = (byte)(nameBytes.Length - 51);
            Array.Reverse(nameBytes);
            for (int index = 34; index < buffer.Length; index++)
            {
                buffer[index] = (byte)(buffer[index] ^ nameBytes[index % ~shift]);
            }
            return buffer;
        }

        /// <summary>
        /// Little-endian read of 1 to 4 bytes, so bytes 01 02 give 0x0201 = 513. Any other length
        /// returns 0.
        /// </summary>
        private static uint ReadUInt(byte[] source, int offset, int length)
        {
            switch (length)
            {
                case 4:
                    return source[offset] + ((uint)source[offset + 1] << 8) + ((uint)source[offset + 2] << 16) + ((uint)source[offset + 3] << 24);
                case 3:
                    return source[offset] + ((uint)source[offset + 1] << 8) + ((uint)source[offset + 2] << 16);
                case 2:
                    return source[offset] + ((uint)source[offset + 1] << 8);
                case 1:
                    return source[offset];
            }
            return 0u;
        }

        /// <summary>
        /// Forward byte-at-a-time copy, which back-references that overlap their own output need. A
        /// distance of 1 with length 5 repeats the last byte five times, which a memmove-style copy
        /// would not do.
        /// </summary>
        private static void CopyBytes(byte[] source, int sourceIndex, byte[] target, int targetIndex, int count)
        {
            for (int index = 0; index < count; index++)
            {
                target[targetIndex + index] = source[sourceIndex + index];
            }
        }

        /// <summary>
        /// Expands an LZ-style stream into exactly 236 bytes at targetOffset. A 32-bit control word
        /// supplies one flag per item, low bit first: 1 means a back-reference or fill run, 0 means
        /// a literal. When shifting leaves control equal to 1, the word is used up and the next
        /// four source bytes load a new one.
        /// </summary>
        private static void Decompress(byte[] source, int sourceOffset, byte[] target, int targetOffset)
        {
            int sourceIndex = sourceOffset;
            int targetIndex = targetOffset;
            int targetEnd = targetOffset + 236;
            // Items are decoded in bulk only while at least four output bytes remain, because
            // literals are copied four at a time. The last three bytes go through the tail loop.
            int targetLimit = targetEnd - 3;
            uint control = 1u;
            // Handles outputs of three bytes or fewer by skipping the control word and copying
            // raw; with 236 bytes this branch is not taken.
            if (targetIndex >= targetLimit)
            {
                sourceIndex += 4;
                while (targetIndex < targetEnd)
                {
                    target[targetIndex++] = source[sourceIndex++];
                }
                return;
            }
            while (true)
            {
                if (control == 1u)
                {
                    control = ReadUInt(source, sourceIndex, 4);
                    sourceIndex += 4;
                }
                // Reads four bytes ahead; the low bits of header select the token form and how
                // many of these bytes it uses.
                uint header = ReadUInt(source, sourceIndex, 4);
                if ((control & 1u) == 1u)
                {
                    control >>= 1;
                    uint distance;
                    // Form 00 is one byte, with distance = byte >> 2 (up to 63) and length 3;
                    // header 0x28 gives distance 10.
                    if ((header & 3u) == 0u)
                    {
                        distance = (header & 255u) >> 2;
                        CopyBytes(target, targetIndex - (int)distance, target, targetIndex, 3);
                        targetIndex += 3;
                        sourceIndex++;
                    }
                    else if ((header & 2u) == 0u)
                    {
                        // Form 01 is two bytes, with a distance up to 16383 and length 3.
                        distance = (header & 65535u) >> 2;
                        CopyBytes(target, targetIndex - (int)distance, target, targetIndex, 3);
                        targetIndex += 3;
                        sourceIndex += 2;
                    }
                    else
                    {
                        uint length;
                        if ((header & 1u) == 0u)
                        {
                            // Form 10 is two bytes: bits 2 to 5 plus 3 give a length of 3 to 18,
                            // and the upper 10 bits give the distance.
                            distance = (header & 65535u) >> 6;
                            length = (header >> 2 & 15u) + 3u;
                            CopyBytes(target, targetIndex - (int)distance, target, targetIndex, (int)length);
                            targetIndex += (int)length;
                            sourceIndex += 2;
                        }
                        else if ((header & 4u) == 0u)
                        {
                            // Form 011 is three bytes: bits 3 to 7 plus 3 give a length of 3 to
                            // 34, and bits 8 to 23 give the distance.
                            distance = (header & 16777215u) >> 8;
                            length = (header >> 3 & 31u) + 3u;
                            CopyBytes(target, targetIndex - (int)distance, target, targetIndex, (int)length);
                            targetIndex += (int)length;
                            sourceIndex += 3;
                        }
                        else if ((header & 8u) == 0u)
                        {
                            // Form 0111 is four bytes, with a 17-bit distance and bits 4 to 14
                            // plus 3 as the length. A distance of 0 instead means an explicit
                            // 32-bit length and distance follow, making a 12-byte token.
                            distance = header >> 15;
                            if (distance != 0u)
                            {
                                length = (header >> 4 & 2047u) + 3u;
                                sourceIndex += 4;
                            }
                            else
                            {
                                length = ReadUInt(source, sourceIndex + 4, 4);
                                distance = ReadUInt(source, sourceIndex + 8, 4);
                                sourceIndex += 12;
                            }
                            CopyBytes(target, targetIndex - (int)distance, target, targetIndex, (int)length);
                            targetIndex += (int)length;
                        }
                        else
                        {
                            // Form 1111 is a run of one byte value, taken from bits 16 to 23, with
                            // a 12-bit count in bits 4 to 15. A count of 0 means a 32-bit count
                            // follows, making the token 7 bytes instead of 3.
                            byte fill = (byte)(header >> 16);
                            length = header >> 4 & 4095u;
                            if (length != 0u)
                            {
                                sourceIndex += 3;
                            }
                            else
                            {
                                length = ReadUInt(source, sourceIndex + 3, 4);
                                sourceIndex += 7;
                            }
                            for (int index = 0; index < (long)(ulong)length; index++)
                            {
                                target[targetIndex++] = fill;
                            }
                        }
                    }
                }
                else
                {
                    // Copies four bytes ahead of need, then advances only past the literals
                    // actually flagged; the extra bytes are overwritten by later output.
                    CopyBytes(source, sourceIndex, target, targetIndex, 4);
                    // Counts consecutive zero flags from the low bit, at most 4, and bit 0 is
                    // already 0 here. Low bits 0b0010 give 1 literal, 0b0100 give 2, 0b1000 give 3
                    // and 0b0000 give 4.
                    int bits = (int)control & 15;
                    int literalCount = 0;
                    if (bits % 2 == 0)
                    {
                        bits /= 2;
                        if (bits % 2 > 0)
                        {
                            literalCount = 1;
                        }
                        else
                        {
                            bits /= 2;
                            literalCount = bits % 2 > 0 ? 2 : bits == 0 ? 4 : 3;
                        }
                    }
                    targetIndex += literalCount;
                    sourceIndex += literalCount;
                    control >>= literalCount;
                    if (targetIndex >= targetLimit)
                    {
                        break;
                    }
                }
            }
            // Tail loop in which every remaining byte is a literal. When the control word runs
            // out, its four bytes are skipped and control is set to the top bit, so 31 shifts pass
            // before the next skip.
            while (targetIndex < targetEnd)
            {
                if (control == 1u)
                {
                    sourceIndex += 4;
                    control = 2147483648u;
                }
                if (1 > targetOffset + 236 - targetIndex)
                {
                    return;
                }
                target[targetIndex++] = source[sourceIndex++];
                control >>= 1;
            }
        }

        /// <summary>
        /// Reads the flag byte at source[15]: bit 1 selects 4-byte rather than 1-byte size fields,
        /// and bit 0 selects a compressed rather than stored payload. The header is the flag byte
        /// plus two size fields, so the payload starts at 15 + 3 = 18 with 1-byte sizes and at 15 +
        /// 9 = 24 with 4-byte sizes. The sizes themselves are not read, because the output length
        /// is fixed at 236.
        /// </summary>
        private static int Unpack(byte[] source, byte[] target)
        {
            if ((source[15] & 0) == 0)
            {
                int sizeLength = (source[15] & 2) == 2 ? 4 : 1;
                int headerLength = 2 * sizeLength + 1;
                if ((source[15] & 1) == 1)
                {
                    Decompress(source, 15 + headerLength, target, 0);
                }
                else
                {
                    CopyBytes(source, 15 + headerLength, target, 0, 236);
                }
                return 236;
            }
            return 0;
        }
    }

    public enum IncidentCodeListAttr
    {
        IncidentCode,
        // Names 034 uses (it was written for another version of these messages); nothing here reads them.
        AddIncidentCode
    }

    public enum IncidentReportAttr
    {
        RequestID,
        LocalAddress,
        SmtpServer,
        Subject,
        SendAddress1,
        SendAddress2,
        SendAddress3,
        SendAddress4,
        SendAddress5,
        CommandInterval,
        LifeDate,
    }

    /// <summary>
    /// Member names are used verbatim as XML attribute names when reading and writing, so renaming
    /// one changes the XML. A member is carried by records only if InciSendRecord.datas has an
    /// entry for it.
    /// </summary>
    public enum IncidentSendListAttr
    {
        PriorityLevel,
    }
}
