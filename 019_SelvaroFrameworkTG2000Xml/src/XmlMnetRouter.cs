/*
 * Keeps an in-memory table of MNET/II router forwarding commands, grouped into command lists that
 * each carry a DA and CommandInterval and hold records with Data and RcvData strings. Entries come
 * in through AddCommandList, which builds one list with one record per call, or through
 * CreateXmlFromString, which parses list and record elements from XML and appends them. GetRecords
 * and GetRecordCount read the table back as flat values. For output, CreateDataXml must create the
 * root element first. CreateSetCommand then rebuilds the root's children, merging lists that share
 * a DA into one list element through createChildDataXml and a per-call address table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;


namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// [OK] TG-2000で使用されるMNET/IIルーターの転送元・先コマンドテーブル
    /// </summary>
    public sealed class XmlMnetRouter : XmlBase
    {
        #region field
        /// <summary>
        /// Tag names for the router root, the command list and the record elements, filled once by
        /// the static constructor from embedded strings.
        /// </summary>
        private static readonly string xmlTag_MnetRouter;
        private static readonly string xmlTag_MnetCommandList;
        private static readonly string xmlTag_MnetCommandRecord;

        /// <summary>
        /// Root element of the output: null until CreateDataXml has run, then emptied and refilled
        /// on each CreateSetCommand call.
        /// </summary>
        private XmlElement xmlMnetRouter;

        /// <summary>
        /// Command lists in the order they were added; nothing in this class removes entries, so
        /// repeated adds or parses accumulate.
        /// </summary>
        private List<CommandListData> _mnetCommandLists;
        /// <summary>
        /// Rebuilt by each CreateSetCommand call: the distinct DA addresses in order of first
        /// appearance, while _xmlCommandListTable maps each address to its list element. Lists
        /// without a valid DA use address 0.
        /// </summary>
        private List<int> _targetAddressList;
        private Hashtable _xmlCommandListTable;
        #region MnetCommandRecord
        /// <summary>
        /// XmlMnetRouter.MnetCommandRecord
        /// </summary>
        private sealed class AttributeData
        {
            /// <summary>
            /// 属性有効true / 属性無効false
            /// </summary>
            public bool validAttribute;
            /// <summary>
            /// 属性タイプ
            /// </summary>
            public MnetRouterAttr atttibuteType;
            /// <summary>
            /// 属性値
            /// </summary>
            public XmlValue value;
        }
        /// <summary>
        /// One command list; DA and CommandInterval stay null when not set or when rejected, and
        /// readers treat null the same as an invalid attribute.
        /// </summary>
        private sealed class CommandListData
        {
            public AttributeData daData;
            public AttributeData commandIntervalData;
            // レコードデータ
            public List<CommandRecord> mnetCommandRedors;
            public CommandListData()
            {
                mnetCommandRedors = new List<CommandRecord>();
            }
        }
        /// <summary>
        /// Selvaro.Framework.TG_2000.Xml.XmlMnetRouter.MnetCommandRecord
        /// </summary>
        private sealed class CommandRecord
        {
            /// <summary>
            /// One AttributeData per entry of datas, in the same order; this order sets the order
            /// of attributes written by CreateSetCommand.
            /// </summary>
            private List<AttributeData> mnetCommandRecordDatas;
            private static IsAttributeEnabled isAttributeEnabled = null;
            private static bool isValid(Enum attr)
            {
                bool result = false;
                if (isAttributeEnabled != null)
                {
                    result = isAttributeEnabled(attr);
                }

                return result;
            }
            // attribute構造体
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

            // 属性定義
            public static XmlMnetCommandRecordAttrData[] datas =
                new XmlMnetCommandRecordAttrData[]{
                    // 転送元コマンド列
                    new XmlMnetCommandRecordAttrData(
                        MnetRouterAttr.Data,
                            typeof(string),
                            attr =>
                            {
                                // Both table entries report enabled unconditionally, so every
                                // record built from this table has Data and RcvData marked valid
                                // and the indexer finds both.
                                return true;
                            }),
                    // 転送先コマンド列
                    new XmlMnetCommandRecordAttrData(
                        MnetRouterAttr.RcvData,
                            typeof(string),
                            attr =>
                            {
                                return true;
                            }),
            };

            //------------------------------------------------------------
            // ■ Constructor
            //------------------------------------------------------------
            public CommandRecord(IsAttributeEnabled isEnabled)
            {
                isAttributeEnabled = isEnabled;
                mnetCommandRecordDatas = new List<AttributeData>();
                Array.ForEach(datas, data =>
                {
                    var xmlData = new AttributeData();
                    xmlData.atttibuteType = data.attr;
                    // validAttribute comes from the table entry's own delegate, not from the
                    // isEnabled argument passed to the constructor.
                    xmlData.validAttribute = data.isEnabled(data.attr);
                    xmlData.value.valType = data.type;
                    mnetCommandRecordDatas.Add(xmlData);
                });
            }
            //------------------------------------------------------------
            // ■ indexer
            //------------------------------------------------------------
            public AttributeData this[MnetRouterAttr attr]
            {
                get
                {
                    // Returns the entry of that type only when it is also valid, otherwise null;
                    // GetRecords and addRecordAllValues check for null before use.
                    return mnetCommandRecordDatas.Find(xmlData =>
                    {
                        if (xmlData.atttibuteType == attr && xmlData.validAttribute)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });
                }
            }
            /// <summary>
            /// Yields every entry in table order, including disabled ones, so a consumer that wants
            /// only valid attributes must check validAttribute itself.
            /// </summary>
            public IEnumerator<AttributeData> GetEnumerator()
            {
                foreach (var xmlData in mnetCommandRecordDatas)
                {
                    yield return xmlData;
                }
            }
        }
        #endregion

        #endregion field



        #region method
        #region Constructor
        /// <summary>
        /// Omitted arguments fall back to the default SCType and to delegates that accept every
        /// attribute and every value.
        /// </summary>
        internal XmlMnetRouter() : this(default(XmlFactory.SCType)) { }
        internal XmlMnetRouter(XmlFactory.SCType type) : this(type,
            attr => true,
            (Enum attr, ref XmlValue value) => true)
        { }
        internal XmlMnetRouter(IsAttributeEnabled isEnabled,
            IsAttributeValueEnabled isValueEnabled)
            : this(default(XmlFactory.SCType), isEnabled, isValueEnabled) { }
        internal XmlMnetRouter(XmlFactory.SCType type,
            IsAttributeEnabled isEnabled,
            IsAttributeValueEnabled isValueEnabled)
            : base(type, isEnabled, isValueEnabled)
        {
            // Starts empty; the address list and table are created later by CreateSetCommand.
            _mnetCommandLists = new List<CommandListData>();
        }
        static XmlMnetRouter()
        {
            xmlTag_MnetRouter = EmbeddedStrings.GetRouterTagLabel();
            xmlTag_MnetCommandList = EmbeddedStrings.GetLabelAt96();
            xmlTag_MnetCommandRecord = EmbeddedStrings.GetLabelAt126();
        }
        #endregion
        #region public
        /// <summary>
        /// Flat view of one record together with the DA and CommandInterval of its list, used as
        /// input to AddCommandList and as output of GetRecords.
        /// </summary>
        public struct MnetCommandRecordValue
        {
            public int DA;
            public int CommandInterval;
            public string Data;
            public string RcvData;
        }
        /// <summary>
        /// MnetCommandRecordデータの作成
        /// </summary>
        /// <param name="values">MnetRouterTable情報</param>
        public void AddCommandList(ref MnetCommandRecordValue values)
        {
            // XML情報は、MNETデバイス#(DataA)ごとにまとめて出力する
            // 新規リストを作成し、値を書き込んで保持しておき、まとめて出力する

            var mnetCommandList = new CommandListData();
            // Each call yields exactly one new list holding one record, even when the DA matches
            // an earlier call; grouping by DA happens only when XML is written. For example, three
            // calls with DA 5, 5 and 7 give three lists here and two list elements on output.
            XmlValue xmlValue;
            // DA
            if (IsEnabled(MnetRouterAttr.DA))
            {
                // DA is kept only when the attribute is enabled and the value check passes;
                // otherwise daData stays null, no DA is written for the list and it is grouped
                // under address 0.
                xmlValue = new XmlValue();
                xmlValue.valType = typeof(int);
                xmlValue.int32Val = values.DA;
                if (IsAttributeEnabled(MnetRouterAttr.DA, ref xmlValue))
                {
                    mnetCommandList.daData = new AttributeData();
                    mnetCommandList.daData.atttibuteType = MnetRouterAttr.DA;
                    mnetCommandList.daData.validAttribute = true;
                    // Copies back the value as the check left it; the check takes it by ref and so
                    // can adjust it.
                    mnetCommandList.daData.value.int32Val = xmlValue.int32Val;
                }
            }
            // CommandInterval
            if (IsEnabled(MnetRouterAttr.CommandInterval))
            {
                // Same rules as DA: kept only when enabled and accepted, otherwise
                // commandIntervalData stays null and no interval is written.
                xmlValue = new XmlValue();
                xmlValue.valType = typeof(int);
                xmlValue.int32Val = values.CommandInterval;
                if (IsAttributeEnabled(MnetRouterAttr.CommandInterval, ref xmlValue))
                {
                    mnetCommandList.commandIntervalData = new AttributeData();
                    mnetCommandList.commandIntervalData.atttibuteType = MnetRouterAttr.CommandInterval;
                    mnetCommandList.commandIntervalData.validAttribute = true;
                    mnetCommandList.commandIntervalData.value.int32Val = xmlValue.int32Val;
                }
            }

            // Adds the single record carrying Data and RcvData before the list is stored.
            addRecordAllValues(mnetCommandList, ref values);

            _mnetCommandLists.Add(mnetCommandList);
        }
        /// <summary>
        /// MnetCommandRecordデータの取得
        /// </summary>
        public IEnumerable<MnetCommandRecordValue> GetRecords()
        {
            // Flattens lazily, one value per record, with its list's DA and CommandInterval
            // repeated on each; a list with no records yields nothing. Changing _mnetCommandLists
            // during enumeration makes the List enumerator throw.
            foreach (CommandListData commandList in _mnetCommandLists)
            {
                foreach (CommandRecord record in commandList.mnetCommandRedors)
                {
                    MnetCommandRecordValue values = new MnetCommandRecordValue();
                    // Missing or invalid DA and CommandInterval are left at 0, which a caller
                    // cannot tell apart from a real 0.
                    if (commandList.daData != null && commandList.daData.validAttribute)
                    {
                        values.DA = commandList.daData.value.int32Val;
                    }
                    if (commandList.commandIntervalData != null && commandList.commandIntervalData.validAttribute)
                    {
                        values.CommandInterval = commandList.commandIntervalData.value.int32Val;
                    }

                    // Data and RcvData stay null when the record lacks a valid entry.
                    var xmlData = record[MnetRouterAttr.Data];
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
        /// MnetCommandRecordの総数の取得
        /// </summary>
        /// <returns></returns>
        public int GetRecordCount()
        {
            // Counts records, not lists, so it matches the number of values GetRecords yields.
            int count = 0;
            foreach (var commandList in _mnetCommandLists)
            {
                foreach (var record in commandList.mnetCommandRedors)
                {
                    count++;
                }
            }
            return count;
        }
        #endregion public
        #region 子クラスのメソッドのオーバーライド
        protected override void CreateDataXml(XmlDocument doc)
        {
            // Only creates the empty root element; CreateSetCommand fills it and relies on this
            // having run first.
            xmlMnetRouter = doc.CreateElement(xmlTag_MnetRouter);
        }
        /// <summary>
        /// MNET/IIルーターの転送元・先コマンドテーブルのXMLデータを作成します。
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            // Parses a router table from XML and appends its lists to those already held; nothing
            // is cleared first, so parsing the same text twice duplicates entries.
            XmlTextReader xmlTextReader = null;
            string scType;
            CommandListData mnetCommandList = null;
            CommandRecord record = null;
            try
            {
                // A null xmlString makes StringReader throw ArgumentNullException, which the first
                // catch wraps.
                StringReader sr = new StringReader(xmlString);
                xmlTextReader = new XmlTextReader(sr);
                // With no resolver, external DTDs and entities referenced by the input are not
                // fetched.
                xmlTextReader.XmlResolver = null;
                // List and record elements are matched by name alone, wherever they sit in the
                // tree.
                while (xmlTextReader.Read())
                {
                    record = null;

                    // ノードがELementのみ処理する．
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        // MNETルーター
                        if (xmlTag_MnetCommandList == xmlTextReader.Name)
                        {
                            // The list is stored before its attributes are read, so if parsing
                            // fails part way it stays in _mnetCommandLists with whatever was
                            // filled.
                            mnetCommandList = new CommandListData();
                            _mnetCommandLists.Add(mnetCommandList);

                            // An Ec attribute that converts sets the shared ScType; with several
                            // lists the last convertible one wins, and an unconvertible value is
                            // ignored.
                            scType = xmlTextReader.GetAttribute(XmlFactory.xmlAtr_Ec);
                            XmlFactory.SCType type;
                            if (null != scType)
                            {
                                if (ConvertEcType(scType, out type))
                                {
                                    ScType = type;
                                }
                            }

                            // DA and CommandInterval go through int.Parse, so a non-numeric or
                            // out-of-range value throws and is wrapped below. Validity comes from
                            // IsEnabled alone; the value check used by AddCommandList is not
                            // applied here.
                            scType = xmlTextReader.GetAttribute(MnetRouterAttr.DA.ToString());
                            if (null != scType)
                            {
                                mnetCommandList.daData = new AttributeData();
                                mnetCommandList.daData.atttibuteType = MnetRouterAttr.DA;
                                mnetCommandList.daData.validAttribute = IsEnabled(MnetRouterAttr.DA);
                                mnetCommandList.daData.value.int32Val = int.Parse(scType);
                            }
                            scType = xmlTextReader.GetAttribute(MnetRouterAttr.CommandInterval.ToString());
                            if (null != scType)
                            {
                                mnetCommandList.commandIntervalData = new AttributeData();
                                mnetCommandList.commandIntervalData.atttibuteType = MnetRouterAttr.CommandInterval;
                                mnetCommandList.commandIntervalData.validAttribute = IsEnabled(MnetRouterAttr.CommandInterval);
                                mnetCommandList.commandIntervalData.value.int32Val = int.Parse(scType);
                            }
                        }

                        // 転送ちゃん
                        if (xmlTag_MnetCommandRecord == xmlTextReader.Name)
                        {
                            // Passing IsEnabled does not change which attributes are valid; that
                            // comes from the datas table.
                            record = new CommandRecord(IsEnabled);

                            // Each attribute in datas is read by its enum name; absent attributes
                            // keep their default value.
                            foreach (var data in CommandRecord.datas)
                            {
                                scType = xmlTextReader.GetAttribute(data.attr.ToString());
                                if (null != scType)
                                {
                                    // Parses by the declared type; both current entries are
                                    // string, so the text is stored unchanged in stringVal.
                                    if (record[data.attr].value.valType == typeof(int))
                                    {
                                        record[data.attr].value.int32Val = int.Parse(scType);
                                    }
                                    else if (record[data.attr].value.valType == typeof(double))
                                    {
                                        record[data.attr].value.doubleVal = double.Parse(scType);
                                    }
                                    else if (record[data.attr].value.valType == typeof(bool))
                                    {
                                        record[data.attr].value.boolVal = bool.Parse(scType);
                                    }
                                    else
                                    {
                                        record[data.attr].value.stringVal = scType;
                                    }
                                }
                            }
                            // Records met before any list element have no list to join and are
                            // dropped; later records join the most recently opened list, even if
                            // they sit outside it.
                            if (null != mnetCommandList)
                            {
                                mnetCommandList.mnetCommandRedors.Add(record);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // Exceptions are wrapped and thrown, so parse failures reach the caller.
                throw new G50XmlException(EmbeddedStrings.GetLabelAt44(), ex);
            }
            catch (XmlException ex)
            {
                // Malformed XML is wrapped here.
                throw new G50XmlException(EmbeddedStrings.GetLabelAt20(), ex);
            }
            catch (Exception ex)
            {
                // Any other failure, such as FormatException or OverflowException from int.Parse,
                // is wrapped with a generic message.
                throw new G50XmlException(EmbeddedStrings.GetLabelAt0(), ex);
            }
        }

        protected override string GetTargetTagName()
        {
            // Reports the command-list tag, not the router tag, as this class's target tag.
            return xmlTag_MnetCommandList;
        }

        // オーバーロードメソッド
        /// <summary>
        /// [OK] XML出力
        /// </summary>
        /// <param name="doc">doc</param>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // RemoveAll drops both children and attributes, so each call rebuilds the output from
            // _mnetCommandLists alone.
            xmlMnetRouter.RemoveAll();

            // Fresh per call, so addresses seen in an earlier call do not suppress list elements
            // now.
            _targetAddressList = new List<int>();
            _xmlCommandListTable = new Hashtable();
            foreach (var commandList in _mnetCommandLists)
            {
                // Gets the list element for this list's DA, reusing one created earlier in this
                // call, so records of lists sharing a DA are appended under the first of them.
                XmlElement xmlMnetCommandList = createChildDataXml(doc, commandList.daData, commandList.commandIntervalData);

                foreach (var record in commandList.mnetCommandRedors)
                {
                    // MNET/IIルーター転送コマンド設定 - MnetCommandList - MnetCommandRecord
                    XmlElement xmlMnetCommandRecord = doc.CreateElement(xmlTag_MnetCommandRecord);

                    // 属性ごと処理
                    foreach (var xmlData in record)
                    {
                        // 属性を生成
                        XmlAttribute xmlAttribute = doc.CreateAttribute(xmlData.atttibuteType.ToString());
                        // Every entry is written, valid or not. RcvData is always written as a
                        // fixed embedded string rather than its stored value; other attributes are
                        // formatted by their value type.
                        if (xmlData.atttibuteType == MnetRouterAttr.RcvData)
                        {
                            xmlAttribute.Value = EmbeddedStrings.GetLabelAt160(); // テーブル固定
                        }
                        else if (xmlData.value.valType == typeof(int))
                        {
                            xmlAttribute.Value = xmlData.value.int32Val.ToString();
                        }
                        else if (xmlData.value.valType == typeof(double))
                        {
                            // double.ToString follows the current culture, so the decimal
                            // separator depends on the machine's settings.
                            xmlAttribute.Value = xmlData.value.doubleVal.ToString();
                        }
                        else if (xmlData.value.valType == typeof(bool))
                        {
                            xmlAttribute.Value = xmlData.value.boolVal.ToString();
                        }
                        else
                        {
                            xmlAttribute.Value = xmlData.value.stringVal;
                        }
                        xmlMnetCommandRecord.Attributes.Append(xmlAttribute);
                    }

                    // 子ノードの設定
                    XmlWhitespace xmlWhitespace = doc.CreateWhitespace(Environment.NewLine + EmbeddedStrings.GetLabelAt80());
                    // Whitespace before each record gives the indented layout; it is text only and
                    // does not change the element structure.
                    xmlMnetCommandList.AppendChild(xmlWhitespace);
                    xmlMnetCommandList.AppendChild(xmlMnetCommandRecord);
                }
            }

            // After all records are placed, each distinct list element gets one closing whitespace
            // node so its end tag is indented; doing this in the first loop would repeat it for
            // merged lists.
            for (int i = 0; i < _targetAddressList.Count; i++)
            {
                var xmlMnetCommandList = (XmlElement)_xmlCommandListTable[_targetAddressList[i]];
                // 子ノードの設定
                XmlWhitespace xmlWhitespace = doc.CreateWhitespace(Environment.NewLine + EmbeddedStrings.GetLabelAt72());
                xmlMnetCommandList.AppendChild(xmlWhitespace);
            }

            // The whole table goes back as the single root element.
            return new List<XmlElement>() { xmlMnetRouter };
        }
        /// <summary>
        /// XMLデータの追加
        /// </summary>
        /// <param name="doc"></param>
        private XmlElement createChildDataXml(XmlDocument doc, AttributeData daData, AttributeData commandIntervalData)
        {
            // The address key stays 0 when there is no valid DA, so all such lists merge into one
            // element.
            int address = 0;
            // MNET/IIルーター転送コマンド設定 - MnetCommandList
            XmlElement xmlMnetCommandList = doc.CreateElement(xmlTag_MnetCommandList);
            // SC
            if (ScType == XmlFactory.SCType.SC1 || ScType == XmlFactory.SCType.SC2 || ScType == XmlFactory.SCType.SC3)
            {
                int sc = (int)ScType;
                XmlAttribute xmlAtt_Sc = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                xmlAtt_Sc.Value = sc.ToString();
                xmlMnetCommandList.Attributes.Append(xmlAtt_Sc);
            }
            // DA
            if (daData != null && daData.validAttribute)
            {
                XmlAttribute xmlAttribute = doc.CreateAttribute(daData.atttibuteType.ToString());
                xmlAttribute.Value = daData.value.int32Val.ToString();
                xmlMnetCommandList.Attributes.Append(xmlAttribute);
                address = daData.value.int32Val;
            }
            // CommandInterval
            if (commandIntervalData != null && commandIntervalData.validAttribute)
            {
                XmlAttribute xmlAttribute = doc.CreateAttribute(commandIntervalData.atttibuteType.ToString());
                xmlAttribute.Value = commandIntervalData.value.int32Val.ToString();
                xmlMnetCommandList.Attributes.Append(xmlAttribute);
            }
            // For the first list with this address, the element is appended to the root between
            // whitespace nodes and remembered. A later list with the same address reuses it, and
            // the element just built for that list, with its own Ec, DA and CommandInterval, is
            // discarded, so the first list's CommandInterval wins.
            if (!_xmlCommandListTable.ContainsKey(address))
            {
                _targetAddressList.Add(address);
                _xmlCommandListTable.Add(address, xmlMnetCommandList);
                // 子ノードの設定
                XmlWhitespace xmlWhitespace = doc.CreateWhitespace(Environment.NewLine + EmbeddedStrings.GetLabelAt72());
                xmlMnetRouter.AppendChild(xmlWhitespace);
                xmlMnetRouter.AppendChild(xmlMnetCommandList);
                XmlWhitespace xmlWhitespaceEnter = doc.CreateWhitespace(Environment.NewLine);
                xmlMnetRouter.AppendChild(xmlWhitespaceEnter);
            }
            else
            {
                xmlMnetCommandList = (XmlElement)_xmlCommandListTable[address];
            }
            return xmlMnetCommandList;
        }
        private void addRecordAllValues(CommandListData commandList, ref MnetCommandRecordValue value)
        {
            // The record is added to the list first and then filled in place, so a rejected value
            // leaves that attribute at its default.
            var record = new CommandRecord(IsEnabled);
            commandList.mnetCommandRedors.Add(record);
            XmlValue xmlValue;

            var xmlData = record[MnetRouterAttr.Data];
            if (xmlData != null)
            {
                // The candidate takes the entry's current value with the new string and goes to
                // the check by ref; only the resulting stringVal is written back, and only when
                // accepted.
                xmlValue = xmlData.value;
                xmlValue.stringVal = value.Data;
                if (IsAttributeEnabled(MnetRouterAttr.Data, ref xmlValue))
                {
                    xmlData.value.stringVal = xmlValue.stringVal;
                }
            }
            // RcvData follows the same steps as Data.
            xmlData = record[MnetRouterAttr.RcvData];
            if (xmlData != null)
            {
                xmlValue = xmlData.value;
                xmlValue.stringVal = value.RcvData;
                if (IsAttributeEnabled(MnetRouterAttr.RcvData, ref xmlValue))
                {
                    xmlData.value.stringVal = xmlValue.stringVal;
                }
            }
        }
        #endregion 子クラスのメソッドのオーバーライド
        #endregion
    }
}
