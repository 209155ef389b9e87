/*
 * Holds router command data as command lists and converts it between XML and an in-memory form.
 * Each list carries optional DA, CommandInterval and TimeOut values plus records holding Data and
 * RcvData strings. Data comes in either through AddCommandList, which checks each value with the
 * inherited IsEnabled and IsAttributeValueEnabled before storing it, or through
 * CreateXmlFromString, which parses list and record elements from a string. GetRecords flattens
 * the lists into one MnetCommandRecordValue per record. CreateSetCommand rebuilds the root element
 * made by CreateDataXml, merging lists that share a DA value into one list element;
 * EnumStringAttribute separately attaches labels to enum fields and reads them back by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class EnumStringAttribute : Attribute
    {
        private string label;

        public EnumStringAttribute(string label)
        {
            this.label = label;
        }

        /// <summary>
        /// Finds the field that declares the enum value by its name and returns the label of the
        /// attribute on it. The member must carry an EnumStringAttribute; with none, attribs is
        /// empty and attribs[0] throws IndexOutOfRangeException.
        /// </summary>
        public static string GetString(Enum value)
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            var attribs = (EnumStringAttribute[])type.GetField(name).GetCustomAttributes(typeof(EnumStringAttribute), false);
            return attribs[0].label;
        }
    }

    public sealed class XmlMnetRouter : XmlBase
    {
        #region Xml要素名
        /// <summary>
        /// Name of the root element that CreateDataXml creates and CreateSetCommand fills with list
        /// elements.
        /// </summary>
        private static readonly string DA_ELEMENT = TextResource.XML_ELM_ROUTER;
        private static readonly string COMMAND_LIST_ELEMENT = TextResource.XML_ELM_COMMAND_LIST;
        private static readonly string COMMAND_RECORD_ELEMENT = TextResource.XML_ELM_COMMAND_RECORD;
        #endregion

        #region メンバ変数
        private XmlElement m_DataElement;
        /// <summary>
        /// Lists in insertion order. Both AddCommandList and CreateXmlFromString append here and
        /// neither clears it, so repeated loads accumulate.
        /// </summary>
        private List<MnetCommandList> commandLists;
        /// <summary>
        /// Distinct DA values in the order CreateDAElement first meets them, so the closing
        /// whitespace pass in CreateSetCommand runs once per list element.
        /// </summary>
        private List<int> daList;
        /// <summary>
        /// Maps a DA value to the list element already emitted for it, which lets later lists with
        /// the same DA reuse that element.
        /// </summary>
        private Hashtable daHashList;
        #endregion

        #region 内部クラス
        /// <summary>
        /// Flat view of one record together with the values of its list. DA and CommandInterval
        /// stay 0 when absent, while TimeOut stays null so an absent timeout can be told apart from
        /// zero.
        /// </summary>
        public struct MnetCommandRecordValue
        {
            public int DA;
            public int CommandInterval;
            public int? TimeOut;
            public string Data;
            public string RcvData;
        }

        /// <summary>
        /// One attribute slot. An entry whose validAttribute is false is kept but skipped by the
        /// indexer, GetRecords and CreateDAElement.
        /// </summary>
        private sealed class XmlData
        {
            public bool validAttribute;
            public MnetRouterAttr atttibuteType;
            public XmlValue value;
        }

        /// <summary>
        /// One list element or one AddCommandList call. Each of the three list attributes is null
        /// when it was absent or rejected.
        /// </summary>
        private sealed class MnetCommandList
        {
            public XmlData daData;
            public XmlData commandIntervalData;
            public XmlData timeoutData;
            public List<MnetCommandRecord> mnetCommandRedors;
            public MnetCommandList()
            {
                mnetCommandRedors = new List<MnetCommandRecord>();
            }
        }

        private sealed class MnetCommandRecord
        {
            public struct XmlMnetCommandRecordAttrData
            {
                public MnetRouterAttr attr;
                public Type type;
                public IsAttributeEnabled isEnabled;
                public XmlMnetCommandRecordAttrData(MnetRouterAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }

            /// <summary>
            /// Static table of record attributes; its order fixes the attribute order in serialized
            /// records and the parse order. Both predicates return true, so every record slot is
            /// valid.
            /// </summary>
            public static XmlMnetCommandRecordAttrData[] datas = new XmlMnetCommandRecordAttrData[]
            {
                new XmlMnetCommandRecordAttrData(MnetRouterAttr.Data, typeof(string), _ => true),
                new XmlMnetCommandRecordAttrData(MnetRouterAttr.RcvData, typeof(string), _ => true),
            };

            private List<XmlData> attributes;

            // 共通属性取得
            private static IsAttributeEnabled IsEnabled;
            private static bool IsAttributeEnabled(Enum param)
            {
                if (IsEnabled == null) return false;
                return IsEnabled(param);
            }

            /// <summary>
            /// Stores the delegate in the static field, which all records share and each new record
            /// overwrites. Validity of each slot comes from the table's own predicate, not from
            /// this argument.
            /// </summary>
            public MnetCommandRecord(IsAttributeEnabled isEnabled)
            {
                IsEnabled = isEnabled;
                attributes = new List<XmlData>();
                Array.ForEach(datas ,(x) =>
                {
                    var xmlData = new XmlData();
                    xmlData.atttibuteType = x.attr;
                    xmlData.validAttribute = x.isEnabled(x.attr);
                    xmlData.value.valType = x.type;
                    attributes.Add(xmlData);
                });
            }

            /// <summary>
            /// Returns the first slot of the given type whose validAttribute is true, or null when
            /// there is none, which is why callers test for null.
            /// </summary>
            public XmlData this[MnetRouterAttr attr]
            {
                get
                {
                    return attributes.Find((x) =>
                    {
                        if (x.atttibuteType == attr && x.validAttribute)
                        {
                            return true;
                        }
                        return false;
                    });
                }
            }

             /// <summary>
             /// Lets foreach in CreateSetCommand walk the slots through the pattern-based
             /// enumerator; it yields invalid slots too.
             /// </summary>
             public IEnumerator<XmlData> GetEnumerator()
            {
                foreach ( var x in attributes)
                {
                    yield return x;
                }
            }
        }
        #endregion

        #region 公開メソッド

        internal XmlMnetRouter() : base()
        {
            commandLists = new List<MnetCommandList>();
        }

        /// <summary>
        /// Builds a new list holding exactly one record, so lists that share a DA are only merged
        /// later, when CreateDAElement runs. Each value is staged in xmlValue and stored only if
        /// its attribute is enabled and IsAttributeValueEnabled accepts it. Whatever that call
        /// leaves in xmlValue through ref is what gets stored.
        /// </summary>
        public void AddCommandList(ref MnetCommandRecordValue values)
        {
            XmlValue xmlValue;
            var commandList = new MnetCommandList();
            if (IsEnabled(MnetRouterAttr.DA))
            {
                xmlValue = new XmlValue();
                xmlValue.valType = typeof(int);
                xmlValue.int32Val = values.DA;
                if (IsAttributeValueEnabled(MnetRouterAttr.DA, ref xmlValue))
                {
                    commandList.daData = new XmlData();
                    commandList.daData.atttibuteType = MnetRouterAttr.DA;
                    commandList.daData.validAttribute = true;
                    commandList.daData.value.int32Val = xmlValue.int32Val;
                }
            }
            if (IsEnabled(MnetRouterAttr.CommandInterval))
            {
                xmlValue = new XmlValue();
                xmlValue.valType = typeof(int);
                xmlValue.int32Val = values.CommandInterval;
                if (IsAttributeValueEnabled(MnetRouterAttr.CommandInterval, ref xmlValue))
                {
                    commandList.commandIntervalData = new XmlData();
                    commandList.commandIntervalData.atttibuteType = MnetRouterAttr.CommandInterval;
                    commandList.commandIntervalData.validAttribute = true;
                    commandList.commandIntervalData.value.int32Val = xmlValue.int32Val;
                }
            }
            // A null TimeOut leaves timeoutData null, so GetRecords later returns TimeOut as null
            // instead of 0.
            if (IsEnabled(MnetRouterAttr.TimeOut) && values.TimeOut != null)
            {
                xmlValue = new XmlValue();
                xmlValue.valType = typeof(int);
                xmlValue.int32Val = (int)values.TimeOut;
                if (IsAttributeValueEnabled(MnetRouterAttr.TimeOut, ref xmlValue))
                {
                    commandList.timeoutData = new XmlData();
                    commandList.timeoutData.atttibuteType = MnetRouterAttr.TimeOut;
                    commandList.timeoutData.validAttribute = true;
                    commandList.timeoutData.value.int32Val = xmlValue.int32Val;
                }
            }
            // The record is added before the list itself; both end up in place either way, since
            // only references are stored.
            AddCommandRecord(commandList, ref values);

            commandLists.Add(commandList);
        }

        /// <summary>
        /// Each record is paired with its list's values. For example, a list with DA 3, no valid
        /// interval and two records yields two values with DA 3, CommandInterval 0 and TimeOut
        /// null. The sequence is lazy, so changes to commandLists before enumeration are seen.
        /// </summary>
        public IEnumerable<MnetCommandRecordValue> GetRecords()
        {
            foreach (var list in commandLists)
            {
                foreach (var record in list.mnetCommandRedors)
                {
                    var values = new MnetCommandRecordValue();
                    if (list.daData != null && list.daData.validAttribute)
                    {
                        values.DA = list.daData.value.int32Val;
                    }
                    if (list.commandIntervalData != null && list.commandIntervalData.validAttribute)
                    {
                        values.CommandInterval = list.commandIntervalData.value.int32Val;
                    }
                    if (list.timeoutData != null && list.timeoutData.validAttribute)
                    {
                        values.TimeOut = list.timeoutData.value.int32Val;
                    }

                    XmlData xmlData;
                    xmlData = record[MnetRouterAttr.Data];
                    if (xmlData != null)
                    {
                        values.Data = xmlData.value.stringVal;
                    }

                    xmlData = record[MnetRouterAttr.RcvData];
                    if (xmlData != null)
                    {
                        values.RcvData = xmlData.value.stringVal;
                    }

                    yield return values;
                }
            }
        }

        /// <summary>
        /// Counts the same records GetRecords would yield, without building the values.
        /// </summary>
        public int GetRecordCount()
        {
            var count = 0;
            foreach (var list in commandLists)
            {
                foreach (var record in list.mnetCommandRedors)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Xmlデータ生成
        /// </summary>
        /// <param name="doc">親のXmlドキュメント</param>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // DATA設定
            m_DataElement = doc.CreateElement(DA_ELEMENT);
        }

        /// <summary>
        /// Xmlから属性値を取得する
        /// </summary>
        /// <param name="xmlString">Xml文字列</param>
        public override void CreateXmlFromString(string xmlString)
        {
            // Reads the string as a stream of nodes. A list element starts a new list, and each
            // record element after it is attached to the most recent list.
            XmlTextReader reader = null;
            string value;

            MnetCommandList commandList = null;
            MnetCommandRecord commandRecord = null;

            try
            {
                // XMLを読込
                reader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver, external DTDs and entities named in the input are not fetched.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    // Cleared every node, so a record object lives only while its own element is
                    // being handled.
                    commandRecord = null;
                    // 要素による分岐
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (COMMAND_LIST_ELEMENT == reader.Name)
                        {
                            // The list is appended at once, so a list element with no records
                            // still yields an empty list.
                            commandList = new MnetCommandList();
                            commandLists.Add(commandList);
                            value = reader.GetAttribute(MnetRouterAttr.DA.ToString());
                            if (value != null)
                            {
                                commandList.daData = new XmlData();
                                commandList.daData.atttibuteType = MnetRouterAttr.DA;
                                // Attributes present in the XML are stored even when disabled.
                                // validAttribute records the IsEnabled answer, and readers skip a
                                // disabled value. A value that is not an integer makes int.Parse
                                // throw, which the final catch wraps.
                                commandList.daData.validAttribute = IsEnabled(commandList.daData.atttibuteType);
                                commandList.daData.value.int32Val = int.Parse(value);
                            }
                            value = reader.GetAttribute(MnetRouterAttr.CommandInterval.ToString());
                            if (value != null)
                            {
                                commandList.commandIntervalData = new XmlData();
                                commandList.commandIntervalData.atttibuteType = MnetRouterAttr.CommandInterval;
                                commandList.commandIntervalData.validAttribute = IsEnabled(commandList.commandIntervalData.atttibuteType);
                                commandList.commandIntervalData.value.int32Val = int.Parse(value);
                            }
                            value = reader.GetAttribute(MnetRouterAttr.TimeOut.ToString());
                            if (value != null)
                            {
                                commandList.timeoutData = new XmlData();
                                commandList.timeoutData.atttibuteType = MnetRouterAttr.TimeOut;
                                commandList.timeoutData.validAttribute = IsEnabled(commandList.timeoutData.atttibuteType);
                                commandList.timeoutData.value.int32Val = int.Parse(value);
                            }
                        }
                        if (COMMAND_RECORD_ELEMENT == reader.Name)
                        {
                            // Attributes are looked up by the enum member names from the static
                            // table. Both table entries are string-typed, so the raw attribute
                            // text is stored unchanged.
                            commandRecord = new MnetCommandRecord(IsEnabled);

                            foreach (var data in MnetCommandRecord.datas)
                            {
                                value = reader.GetAttribute(data.attr.ToString());
                                if (value != null)
                                {
                                    if ((commandRecord[data.attr].value.valType == typeof(int)))
                                    {
                                        commandRecord[data.attr].value.int32Val = int.Parse(value);
                                    }
                                    else if (commandRecord[data.attr].value.valType == typeof(double))
                                    {
                                        commandRecord[data.attr].value.doubleVal = double.Parse(value);
                                    }
                                    else if (commandRecord[data.attr].value.valType == typeof(bool))
                                    {
                                        commandRecord[data.attr].value.boolVal = bool.Parse(value);
                                    }
                                    else
                                    {
                                        commandRecord[data.attr].value.stringVal = value;
                                    }
                                }
                            }
                            // A record that appears before any list element is parsed but dropped.
                            if (commandList != null)
                            {
                                commandList.mnetCommandRedors.Add(commandRecord);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                throw new MnetXmlException(TextResource.XML_PARSE_ARGUMENT_NULL_EXCEPTION, ane);
            }
            catch (XmlException xe)
            {
                throw new MnetXmlException(TextResource.XML_PARSE_XML_EXCEPTION, xe);
            }
            catch (Exception e)
            {
                throw new MnetXmlException(TextResource.XML_PARSE_EXCEPTION, e);
            }
        }

        /// <summary>
        /// 対象のタグ名を取得する
        /// </summary>
        /// <returns>対象のタグ名</returns>
        protected override string GetTargetTagName()
        {
            return COMMAND_LIST_ELEMENT;
        }

        /// <summary>
        /// Routerのセットコマンドを生成
        /// </summary>
        /// <param name="doc">親のXmlドキュメント</param>
        /// <returns>XmlElementのリスト</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // Clears the root's children and attributes, and resets the DA grouping maps, so each
            // call serializes the current lists from scratch.
            m_DataElement.RemoveAll();
            daList = new List<int>();
            daHashList = new Hashtable();

            foreach (var commandList in commandLists)
            {
                // Returns the existing element when this DA was already emitted. For lists with DA
                // 1, 2 and 1, daList becomes [1, 2], and the third list's records land in the
                // first element.
                var daElement = CreateDAElement(doc, commandList.daData, commandList.commandIntervalData, commandList.timeoutData);

                foreach (var record in commandList.mnetCommandRedors)
                {
                    var recordElement = doc.CreateElement(COMMAND_RECORD_ELEMENT);
                    foreach (var attr in record)
                    {
                        var attribute = doc.CreateAttribute(attr.atttibuteType.ToString());
                        // RcvData is always written as the blank-symbol resource rather than the
                        // stored text.
                        if (attr.atttibuteType == MnetRouterAttr.RcvData)
                        {
                            attribute.Value = TextResource.XML_SYMBOL_BLANK;
                        }
                        else if (attr.value.valType == typeof(int))
                        {
                            attribute.Value = attr.value.int32Val.ToString();
                        }
                        else if (attr.value.valType == typeof(double))
                        {
                            attribute.Value = attr.value.doubleVal.ToString();
                        }
                        else if (attr.value.valType == typeof(bool))
                        {
                            attribute.Value = attr.value.boolVal.ToString();
                        }
                        else
                        {
                            attribute.Value = attr.value.stringVal;
                        }
                        recordElement.Attributes.Append(attribute);
                    }

                    // Line break and indentation before each record, for readable output.
                    var whitespace = doc.CreateWhitespace(Environment.NewLine + TextResource.XML_SPACE_COUNT_24);
                    daElement.AppendChild(whitespace);
                    daElement.AppendChild(recordElement);
                }
            }

            // Adds the closing line break and indentation once to each distinct list element,
            // after all its records.
            for (int i = 0; i < daList.Count; i++)
            {
                var daElement = (XmlElement)daHashList[daList[i]];
                var whitespace = doc.CreateWhitespace(Environment.NewLine + TextResource.XML_SPACE_COUNT_8);
                daElement.AppendChild(whitespace);
            }

            return new List<XmlElement> { m_DataElement };
        }
        #endregion

        #region プレイベートメソッド
        /// <summary>
        /// Builds a list element carrying every valid attribute. When the DA is missing or invalid,
        /// daValue stays 0, so such lists share one element with any list whose DA is 0.
        /// </summary>
        private XmlElement CreateDAElement(XmlDocument doc, XmlData da, XmlData commandInterval, XmlData timeout)
        {
            var daValue = 0;
            var daElement = doc.CreateElement(COMMAND_LIST_ELEMENT);
            if (da != null && da.validAttribute)
            {
                var daAttribute = doc.CreateAttribute(da.atttibuteType.ToString());
                daAttribute.Value = da.value.int32Val.ToString();
                daElement.Attributes.Append(daAttribute);
                daValue = da.value.int32Val;
            }
            if (commandInterval != null && commandInterval.validAttribute)
            {
                var daAttribute = doc.CreateAttribute(commandInterval.atttibuteType.ToString());
                daAttribute.Value = commandInterval.value.int32Val.ToString();
                daElement.Attributes.Append(daAttribute);
            }
            if (timeout != null && timeout.validAttribute)
            {
                var daAttribute = doc.CreateAttribute(timeout.atttibuteType.ToString());
                daAttribute.Value = timeout.value.int32Val.ToString();
                daElement.Attributes.Append(daAttribute);
            }

            // For a DA already in the table, the element just built is discarded along with its
            // CommandInterval and TimeOut attributes, and the first list's element and attributes
            // are kept.
            if (!daHashList.ContainsKey(daValue))
            {
                daList.Add(daValue);
                daHashList.Add(daValue, daElement);

                // Only new elements go into the root, each wrapped in indentation before and a
                // line break after.
                var whitespace = doc.CreateWhitespace(Environment.NewLine + TextResource.XML_SPACE_COUNT_8);
                m_DataElement.AppendChild(whitespace);
                m_DataElement.AppendChild(daElement);
                whitespace = doc.CreateWhitespace(Environment.NewLine);
                m_DataElement.AppendChild(whitespace);
            }
            else
            {
                daElement = (XmlElement)daHashList[daValue];
            }
            return daElement;
        }

        /// <summary>
        /// The caller's values are read but not changed. A string that IsAttributeValueEnabled
        /// rejects leaves the slot's stringVal as it was when the record was created. A null slot,
        /// which the all-true table does not produce, is skipped.
        /// </summary>
        private void AddCommandRecord(MnetCommandList commandList, ref MnetCommandRecordValue records)
        {
            var record = new MnetCommandRecord(IsEnabled);
            commandList.mnetCommandRedors.Add(record);
            XmlData data;
            XmlValue xmlValue;
            data = record[MnetRouterAttr.Data];
            if (data != null)
            {
                xmlValue = data.value;
                xmlValue.stringVal = records.Data;
                if (IsAttributeValueEnabled(MnetRouterAttr.Data, ref xmlValue))
                {
                    data.value.stringVal = xmlValue.stringVal;
                }
            }

            data = record[MnetRouterAttr.RcvData];
            if (data != null)
            {
                xmlValue = data.value;
                xmlValue.stringVal = records.RcvData;
                if (IsAttributeValueEnabled(MnetRouterAttr.RcvData, ref xmlValue))
                {
                    data.value.stringVal = xmlValue.stringVal;
                }
            }
        }
        #endregion
    }
}
