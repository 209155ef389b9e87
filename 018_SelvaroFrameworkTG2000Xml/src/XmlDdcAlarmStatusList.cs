/*
 * Holds a list of DDC alarm status rows and turns them into and out of XML. Rows arrive from
 * callers through AddAllValues or from a reply string through CreateXmlFromString. Each row is
 * kept as a list of attribute entries that were cloned from a fixed per-instance template.
 * CreateGetCommand and CreateSetCommand build the outgoing request elements, and GetAllValues
 * reads the rows back as structs. Whether each attribute is enabled is decided once in Init,
 * through a filter field that all instances share.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;

#endregion

namespace Selvaro.Framework.TG_2000.Xml
{
    public sealed class XmlDdcAlarmStatusList : XmlBase
    {
        #region Methods

        /// <summary>
        /// With no arguments, the instance uses the default SCType and accepts every attribute and
        /// every value.
        /// </summary>
        internal XmlDdcAlarmStatusList() : this(default(XmlFactory.SCType)) { }
        internal XmlDdcAlarmStatusList(XmlFactory.SCType scType) : this(scType,
            a => true,
            (Enum a, ref XmlValue b) => true) { }
        internal XmlDdcAlarmStatusList(IsAttributeEnabled isEnabled, IsAttributeValueEnabled valueEnabled) : this(default(XmlFactory.SCType), isEnabled, valueEnabled) { }
        /// <summary>
        /// The filter has to be stored before Init runs, because Init reads it to mark each
        /// template entry as enabled or disabled. The field is static, so each construction
        /// replaces the filter for every instance.
        /// </summary>
        internal XmlDdcAlarmStatusList(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled valueEnabled) : base(scType, isEnabled, valueEnabled)
        {
            _isAttributeEnabled = IsEnabled;
            Init();
        }

        /// <summary>
        /// Converts each stored row through ParseXmlData, keeping the order in which rows were
        /// added or parsed. An empty list comes back when there are no rows.
        /// </summary>
        public List<DdcAlarmStatusListValue> GetAllValues()
        {
            List<DdcAlarmStatusListValue> alarmStatusLstValList = new List<DdcAlarmStatusListValue>();
            foreach (List<XmlData> xmlDatas in _xmlDdcAlarmStatusList)
            {
                DdcAlarmStatusListValue value;
                ParseXmlData(xmlDatas, out value);
                alarmStatusLstValList.Add(value);
            }

            return alarmStatusLstValList;
        }

        /// <summary>
        /// Builds one row from a struct, one attribute at a time. The indexer only returns enabled
        /// templates, so disabled attributes are skipped. An enabled attribute is also dropped when
        /// the value check, which gets val by ref, returns false. For example, with Address=3,
        /// Group=12 and all attributes enabled, the row holds five entries and later serializes as
        /// Address="3" and Group="12". If every attribute is filtered out, no row is added.
        /// </summary>
        public void AddAllValues(ref DdcAlarmStatusListValue value)
        {
            List<XmlData> forAddAttributes = new List<XmlData>();
            XmlData srcData;
            XmlData forAddAttribute;
            XmlValue val;

            if ((srcData = this[DdcAlarmStatusListAttr.Address]) != null)
            {
                // Starting from the template's value keeps its valType, which CreateSetCommand
                // uses later to choose how the value is formatted.
                val = srcData.value;
                val.int32Val = value.Address;

                if (IsAttributeEnabled(DdcAlarmStatusListAttr.Address, ref val))
                {
                    forAddAttribute = new XmlData();
                    forAddAttribute.atttibuteType = srcData.atttibuteType;
                    forAddAttribute.validAttribute = srcData.validAttribute;
                    forAddAttribute.value = val;
                    forAddAttributes.Add(forAddAttribute);
                }
            }
            if ((srcData = this[DdcAlarmStatusListAttr.Contact]) != null)
            {
                val = srcData.value;
                val.int32Val = value.Contact;

                if (IsAttributeEnabled(DdcAlarmStatusListAttr.Contact, ref val))
                {
                    forAddAttribute = new XmlData();
                    forAddAttribute.atttibuteType = srcData.atttibuteType;
                    forAddAttribute.validAttribute = srcData.validAttribute;
                    forAddAttribute.value = val;
                    forAddAttributes.Add(forAddAttribute);
                }
            }
            if ((srcData = this[DdcAlarmStatusListAttr.Group]) != null)
            {
                val = srcData.value;
                val.int32Val = value.Group;

                if (IsAttributeEnabled(DdcAlarmStatusListAttr.Group, ref val))
                {
                    forAddAttribute = new XmlData();
                    forAddAttribute.atttibuteType = srcData.atttibuteType;
                    forAddAttribute.validAttribute = srcData.validAttribute;
                    forAddAttribute.value = val;
                    forAddAttributes.Add(forAddAttribute);
                }
            }
            if ((srcData = this[DdcAlarmStatusListAttr.GroupNameWeb]) != null)
            {
                val = srcData.value;
                val.stringVal = value.GroupNameWeb;
                if (IsAttributeEnabled(DdcAlarmStatusListAttr.GroupNameWeb, ref val))
                {
                    forAddAttribute = new XmlData();
                    forAddAttribute.atttibuteType = srcData.atttibuteType;
                    forAddAttribute.validAttribute = srcData.validAttribute;
                    forAddAttribute.value = val;
                    forAddAttributes.Add(forAddAttribute);
                }
            }
            if ((srcData = this[DdcAlarmStatusListAttr.AlarmCode]) != null)
            {
                val = srcData.value;
                val.stringVal = value.AlarmCode;
                if (IsAttributeEnabled(DdcAlarmStatusListAttr.AlarmCode, ref val))
                {
                    forAddAttribute = new XmlData();
                    forAddAttribute.atttibuteType = srcData.atttibuteType;
                    forAddAttribute.validAttribute = srcData.validAttribute;
                    forAddAttribute.value = val;
                    forAddAttributes.Add(forAddAttribute);
                }
            }

            // An empty row would still produce a SELECT element with no attributes, so it is not
            // stored.
            if (forAddAttributes.Count > 0)
            {
                _xmlDdcAlarmStatusList.Add(forAddAttributes);
            }
        }

        /// <summary>
        /// Adds rows parsed from a reply document to any rows already stored. Earlier rows are not
        /// cleared.
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader xmlReader = null;
            string val;
            XmlFactory.SCType scType;
            XmlData xmlData = null;

            try
            {
                xmlReader = new XmlTextReader(new System.IO.StringReader(xmlString));
                // With no resolver, external entities or DTDs are never fetched while the string
                // is being read.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    // On the root element, the ec attribute overrides ScType only when
                    // ConvertEcType accepts it. An unknown or missing value leaves ScType as it
                    // was.
                    if (ROOT == xmlReader.Name)
                    {
                        if (null != (val = xmlReader.GetAttribute(XmlFactory.xmlAtr_Ec)) &&
                            ConvertEcType(val, out scType))
                        {
                            ScType = scType;
                        }
                        continue;
                    }

                    if (SELECT == xmlReader.Name)
                    {
                        List<XmlData> xmlDataList = new List<XmlData>();
                        // Loops over every template entry, including disabled ones. A parsed entry
                        // copies the template's validAttribute flag, so a disabled attribute found
                        // in the XML is kept but ParseXmlData ignores it later. XML attributes
                        // with no template entry are never read.
                        foreach (XmlData data in _dDcAlarmStatusListList)
                        {
                            val = xmlReader.GetAttribute(data.atttibuteType.ToString());

                            if (null == val)
                            {
                                continue;
                            }

                            xmlData = new XmlData();
                            xmlData.atttibuteType = data.atttibuteType;
                            xmlData.validAttribute = data.validAttribute;
                            xmlData.value.valType = data.value.valType;

                            if (data.value.valType == typeof(int))
                            {
                                // A malformed number or boolean throws a FormatException. The
                                // general catch below wraps it. double.Parse follows the current
                                // culture.
                                xmlData.value.int32Val = int.Parse(val);
                            }
                            else if (data.value.valType == typeof(double))
                            {
                                xmlData.value.doubleVal = double.Parse(val);
                            }
                            else if (data.value.valType == typeof(bool))
                            {
                                xmlData.value.boolVal = bool.Parse(val);
                            }
                            else
                            {
                                xmlData.value.stringVal = val;
                            }

                            xmlDataList.Add(xmlData);
                        }

                        // A SELECT element with no known attributes adds no row.
                        if (xmlDataList.Count > 0)
                        {
                            _xmlDdcAlarmStatusList.Add(xmlDataList);
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                throw new G50XmlException(StringTable.GetStringAt830(), e);
            }
            catch (XmlException e)
            {
                throw new G50XmlException(StringTable.GetStringAt804(), e);
            }
            catch (Exception e)
            {
                throw new G50XmlException(StringTable.GetStringAt0(), e);
            }
        }

        protected override string GetTargetTagName()
        {
            return ROOT;
        }

        /// <summary>
        /// A get request is just the outer element wrapping the root, plus the optional ec
        /// attribute, with no SELECT children.
        /// </summary>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            XmlElement rataherNode = doc.CreateElement(E_PARSOL);
            XmlElement head = doc.CreateElement(ROOT);

            this.SetHeadAttribute(doc, head);
            rataherNode.AppendChild(head);

            return new List<XmlElement> { rataherNode };
        }

        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // A set request needs at least one row.
            if (_xmlDdcAlarmStatusList.Count == 0)
            {
                throw new G50XmlException(StringTable.GetStringAt242(), new InvalidOperationException());
            }

            XmlElement rataherNode = doc.CreateElement(E_PARSOL);
            XmlElement head = doc.CreateElement(ROOT);
            this.SetHeadAttribute(doc, head);

            // Each stored row becomes one SELECT element, in the order stored. Entries marked
            // invalid are left out.
            foreach (List<XmlData> list in _xmlDdcAlarmStatusList)
            {
                XmlElement select = doc.CreateElement(SELECT);
                foreach (XmlData data in list)
                {
                    if (!data.validAttribute)
                    {
                        continue;
                    }

                    // The attribute name is the enum member's name, which is also the name
                    // CreateXmlFromString looks up when it parses.
                    XmlAttribute attr = doc.CreateAttribute(data.atttibuteType.ToString());
                    if (data.value.valType == typeof(int))
                    {
                        attr.Value = data.value.int32Val.ToString();
                    }
                    else if (data.value.valType == typeof(double))
                    {
                        attr.Value = data.value.doubleVal.ToString();
                    }
                    else if (data.value.valType == typeof(bool))
                    {
                        attr.Value = data.value.boolVal.ToString();
                    }
                    else
                    {
                        attr.Value = data.value.stringVal;
                    }

                    select.Attributes.Append(attr);
                }

                head.AppendChild(select);
            }

            rataherNode.AppendChild(head);
            return new List<XmlElement> { rataherNode };
        }

        /// <summary>
        /// Creates an empty row list and a template with one entry for each attrData item, in array
        /// order. Each entry is flagged through the shared filter. The per-item isEnabled delegate
        /// in attrData is not consulted here.
        /// </summary>
        private void Init()
        {
            _xmlDdcAlarmStatusList = new List<List<XmlData>>();
            _dDcAlarmStatusListList = new List<XmlData>();

            Array.ForEach(attrData, delegate (XmlDdcAlarmStatusListAttrData attribute)
            {
                XmlData xmlData = new XmlData();
                xmlData.atttibuteType = attribute.attr;
                // Each template's enabled flag is fixed here from the instance filter; values are
                // checked later by the value filter.
                xmlData.validAttribute = IsAttributeEnabled(attribute.attr);
                xmlData.value.valType = attribute.type;

                _dDcAlarmStatusListList.Add(xmlData);
            });
        }

        private void SetHeadAttribute(XmlDocument doc, XmlElement head)
        {
            // The ec attribute is written only for these three SC types, as the enum's integer
            // value. Other types produce a root with no ec.
            if ((ScType == XmlFactory.SCType.SC) || (ScType == XmlFactory.SCType.HobbitSC) || (ScType == XmlFactory.SCType.GaonSC))
            {
                int head_ec = (int)(ScType);
                XmlAttribute attr = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                attr.Value = head_ec.ToString();
                head.Attributes.Append(attr);
            }
        }

        /// <summary>
        /// Fields with no enabled entry in the row keep their defaults: 0 for the numbers and null
        /// for the strings. If an attribute appears twice, the later entry wins.
        /// </summary>
        private void ParseXmlData(List<XmlData> datas, out DdcAlarmStatusListValue value)
        {
            value = new DdcAlarmStatusListValue();
            foreach (XmlData data in datas)
            {
                if (!data.validAttribute)
                {
                    continue;
                }

                switch (data.atttibuteType)
                {
                    case DdcAlarmStatusListAttr.Address:
                        value.Address = data.value.int32Val;
                        break;
                    case DdcAlarmStatusListAttr.Contact:
                        value.Contact = data.value.int32Val;
                        break;
                    case DdcAlarmStatusListAttr.Group:
                        value.Group = data.value.int32Val;
                        break;
                    case DdcAlarmStatusListAttr.GroupNameWeb:
                        value.GroupNameWeb = data.value.stringVal;
                        break;
                    case DdcAlarmStatusListAttr.AlarmCode:
                        value.AlarmCode = data.value.stringVal;
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the element names once, before any instance is used.
        /// </summary>
        static XmlDdcAlarmStatusList()
        {
            E_PARSOL = StringTable.з();
            ROOT = StringTable.GetStringAt206();
            SELECT = StringTable.GetStringAt1518();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns null both for an attribute that has no template entry and for one that is
        /// disabled, so callers treat both cases the same way.
        /// </summary>
        private XmlData this[DdcAlarmStatusListAttr attr]
        {
            get
            {
                return _dDcAlarmStatusListList.Find(a => (a.atttibuteType == attr) && a.validAttribute);
            }
        }

        #endregion

        #region IsAttribute delegate function

        /// <summary>
        /// When no filter is set, the result is false, so every attribute would be disabled.
        /// </summary>
        private static bool IsAttributeEnabled(Enum type) => _isAttributeEnabled?.Invoke(type) == true;

        #endregion

        #region XmlData

        /// <summary>
        /// One attribute entry. The same type serves as the template entry and as the entry stored
        /// in a row.
        /// </summary>
        private class XmlData
        {
            public bool validAttribute;
            public DdcAlarmStatusListAttr atttibuteType;
            public XmlValue value;
        }

        private class XmlDdcAlarmStatusListAttrData
        {
            public DdcAlarmStatusListAttr attr;
            public Type type;
            public IsAttributeEnabled isEnabled;

            public XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                this.attr = attr;
                this.type = type;
                this.isEnabled = isEnabled;
            }
        }

        /// <summary>
        /// One row in caller-facing form. GetAllValues fills it from stored rows, and AddAllValues
        /// reads it to create them.
        /// </summary>
        public struct DdcAlarmStatusListValue
        {
            public int Address;
            public int Contact;
            public int Group;
            public string GroupNameWeb;
            public string AlarmCode;
        }

        #endregion

        #region Fields

        private static readonly string E_PARSOL;
        private static readonly string ROOT;
        private static readonly string SELECT;

        /// <summary>
        /// Static and set by each constructor. The most recently constructed instance decides the
        /// filter that later Init calls see.
        /// </summary>
        private static IsAttributeEnabled _isAttributeEnabled = null;
        private List<XmlData> _dDcAlarmStatusListList;
        /// <summary>
        /// Each inner list is one row, matching one SELECT element.
        /// </summary>
        private List<List<XmlData>> _xmlDdcAlarmStatusList;

        /// <summary>
        /// Sets which attributes exist and how their values are typed: int for the numbers and
        /// string for the others. This type drives the parsing and formatting branches.
        /// </summary>
        private static XmlDdcAlarmStatusListAttrData[] attrData = new XmlDdcAlarmStatusListAttrData[]
        {
            new XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr.Address, typeof(int), a => true),
            new XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr.Contact, typeof(int), a => true),
            new XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr.Group, typeof(int), a => true),
            new XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr.GroupNameWeb, typeof(string), a => true),
            new XmlDdcAlarmStatusListAttrData(DdcAlarmStatusListAttr.AlarmCode, typeof(string), a => true)
        };

        #endregion
    }
}
