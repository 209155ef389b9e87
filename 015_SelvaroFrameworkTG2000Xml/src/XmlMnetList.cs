/*
 * Holds group records (group number, Web name, LCD name) and converts them to and from XML.
 * CreateXmlFromString reads entry elements into dataList, SetMnetListData adds or updates one
 * record per group, and the name getters look records up by group number. CreateDataXml builds the
 * outer element xmlList, which CreateGetCommand and CreateSetCommand later clear and refill; the
 * set command adds one entry element per record. Each record keeps its attributes in a fixed table
 * order, each with a validity flag fixed when the record is built. Only valid attributes are
 * written out, and the name getters return empty text for an invalid one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <inheritdoc/>
    public sealed class XmlMnetList : XmlBase
    {
        /// <summary>
        /// Outer element created by CreateDataXml. CreateGetCommand and CreateSetCommand reuse it,
        /// clearing its children and rebuilding the root element, so CreateDataXml must have run
        /// before either of them.
        /// </summary>
        private XmlElement xmlList = null;

        /// <summary>
        /// Scratch value that SetMnetListData reuses to pass the group number to the enable check;
        /// each call overwrites it.
        /// </summary>
        private XmlValue xmlValue = new XmlValue();

        /// <summary>
        /// Records in the order they were added. SetMnetListData keeps one per group, but
        /// CreateXmlFromString appends without checking, so the same group can appear more than
        /// once.
        /// </summary>
        private List<MnetListRecord> dataList;

        static private readonly string xmlTagName     = Tag.SettingMnetListXml;
        static private readonly string xmlRootTagName = Tag.SettingMnetList;
        static private readonly string xmlListTagName = Tag.SettingMnetListEntry;

        /// <summary>
        /// Attribute names are the enum member names, the same text Enum.GetName yields in
        /// CreateSetCommand, so written and read attributes match.
        /// </summary>
        static private readonly string xmlGroupAttr   = MnetListAttr.Group.ToString();
        static private readonly string xmlGroupNameAttr = MnetListAttr.GroupNameWeb.ToString();
        static private readonly string xmlLcdGroupNameAttr = MnetListAttr.GroupNameLcd.ToString();


        /// <summary>
        /// Xmlクラスのコンストラクタ
        /// </summary>
        internal XmlMnetList()
            : this(XmlFactory.SCType.None)
        { }

        /// <summary>
        /// Xmlクラスのコンストラクタ
        /// </summary>
        /// <param name="scType">SC種別</param>
        internal XmlMnetList(XmlFactory.SCType scType)
            : this(scType, attr => true, (Enum attr, ref XmlValue value) => true)
        { }

        /// <summary>
        /// Xmlクラスのコンストラクタ
        /// </summary>
        /// <param name="isEnabled">コマンド項目属性有効デリゲート</param>
        /// <param name="isValueEnabled">コマンド項目値有効デリゲート</param>
        internal XmlMnetList(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            : this(XmlFactory.SCType.None, isEnabled, isValueEnabled)
        { }

        /// <summary>
        /// Xmlクラスのコンストラクタ
        /// </summary>
        /// <param name="scType">SC種別</param>
        /// <param name="isEnabled">コマンド項目属性有効デリゲート</param>
        /// <param name="isValueEnabled">コマンド項目値有効デリゲート</param>
        internal XmlMnetList(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            :base(scType, isEnabled, isValueEnabled)
        {
            // Every constructor chain ends here, so the record list is never null.
            dataList = new List<MnetListRecord>();
        }

        /// <summary>
        /// GROUP名取得
        /// </summary>
        /// <param name="groupNo">GROUP番号</param>
        /// <returns></returns>
        public string GetGroupNameLcd(int groupNo)
        {
            // The lookup takes the first record with this group number; with no such record the
            // result is empty text.
            var record = GetSameGroupInfo(groupNo);

            if (record == null)
            {
                return string.Empty;
            }

            // The LCD name is returned only when the record marked the attribute valid at
            // construction, which depends on the enable delegate given then; otherwise the result
            // is empty text even if a name was stored.
            if (record[MnetListAttr.GroupNameLcd].validAttribute == true)
            {
                return record[MnetListAttr.GroupNameLcd].value.stringVal;
            }

            return string.Empty;
        }

        /// <summary>
        /// GROUP名取得
        /// </summary>
        /// <param name="groupNo">GROUP番号</param>
        /// <returns></returns>
        public string GetGroupNameWeb(int groupNo)
        {
            var record = GetSameGroupInfo(groupNo);

            if (record == null)
            {
                return string.Empty;
            }

            // Same rule as the LCD lookup, but the Web name's flag is always true because its
            // table entry always returns true.
            if (record[MnetListAttr.GroupNameWeb].validAttribute == true)
            {
                return record[MnetListAttr.GroupNameWeb].value.stringVal;
            }

            return string.Empty;
        }

        /// <summary>
        /// 更新データ設定
        /// </summary>
        /// <param name="groupNo">GROUP番号</param>
        /// <param name="mnetListData">更新データ</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool SetMnetListData(int groupNo, ref MnetListData mnetListData)
        {
            // The group number is wrapped as an int value and checked by the inherited attribute
            // check first; a rejected number returns false before any record is touched.
            xmlValue.valType = typeof(int);
            xmlValue.int32Val = groupNo;

            if (IsAttributeEnabled(MnetListAttr.Group, ref xmlValue) == false)
            {
                return false;
            }

            // Adds or updates: an existing record for the group is changed in place, otherwise a
            // new one is appended. Example: calling with group 5 twice leaves one record for 5
            // that holds the second call's names.
            var record = GetSameGroupInfo(groupNo);

            if (record == null)
            {
                record = new MnetListRecord(IsEnabled);
                dataList.Add(record);
            }

            // GroupNo drives lookups and the Group attribute is what gets written, so both are
            // kept equal.
            record.GroupNo = groupNo;
            record[MnetListAttr.Group].value.int32Val = groupNo;
            // Both names are copied as they are. A name the MnetListData setter rejected still
            // holds its earlier value (empty text for a fresh instance), and that value overwrites
            // any name the record held.
            record[MnetListAttr.GroupNameWeb].value.stringVal = mnetListData.GroupNameWeb;
            record[MnetListAttr.GroupNameLcd].value.stringVal = mnetListData.GroupNameLcd;

            return true;
        }

        /// <summary>
        /// 更新データ作成
        /// </summary>
        /// <returns>更新データ</returns>
        public MnetListData CreateNewMnetListData()
        {
            // Instances must come from here so their setters have a validation delegate; a default
            // MnetListData has none.
            return new MnetListData(IsValueEnabled);
        }

        /// <summary>
        /// 表示用Xml生成
        /// </summary>
        /// <param name="doc">XmlDocumentのインスタンス</param>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // Creates the outer element, then the first root element with its ec attribute.
            xmlList = doc.CreateElement(xmlTagName);

            CreateXmlMnetRootInfo(doc);
        }

        /// <summary>
        /// Xml文字列からデータを生成
        /// </summary>
        /// <param name="xmlString">Xmlクラス生成元文字列</param>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader reader = null;

            // A null xmlString makes StringReader throw ArgumentNullException, which the first
            // catch below handles.
            try
            {
                // XmlTextReader
                reader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver, external entities and DTDs are not fetched while reading.
                reader.XmlResolver = null;

                while (reader.Read() == true)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The root element's ec attribute, when present and convertible, replaces
                        // ScType; a value that cannot be converted leaves ScType unchanged.
                        if (xmlRootTagName == reader.Name)
                        {
                            string ecValue = reader.GetAttribute(XmlFactory.xmlAtr_Ec);

                            if (ecValue != null)
                            {
                                Console.WriteLine(reader.Name + StringTable.Comma + ecValue);
                                XmlFactory.SCType scType;

                                if (ConvertEcType(ecValue, out scType) == true)
                                {
                                    ScType = scType;
                                }
                            }

                        }

                        // Entry elements become records, and an entry without a Group attribute or
                        // with a non-integer one is skipped. Example: Group="3" GroupNameWeb="A"
                        // gives a record for group 3 with Web name A and the LCD name left at its
                        // default.
                        if (xmlListTagName == reader.Name)
                        {
                            string attrV = reader.GetAttribute(xmlGroupAttr);

                            if (attrV == null)
                            {
                                continue;
                            }

                            int groupNo;

                            if (int.TryParse(attrV, out groupNo) == false)
                            {
                                continue;
                            }

                            // A new record is appended even when the group already exists, and
                            // earlier records are never cleared, so parsing twice or repeating a
                            // group gives duplicates; lookups then see the first one.
                            var record = new MnetListRecord(IsEnabled);

                            record.GroupNo = groupNo;
                            record[MnetListAttr.Group].value.int32Val = groupNo;

                            attrV = reader.GetAttribute(xmlGroupNameAttr);

                            if (attrV != null)
                            {
                                record[MnetListAttr.GroupNameWeb].value.stringVal = attrV;
                            }

                            attrV = reader.GetAttribute(xmlLcdGroupNameAttr);

                            if (attrV != null)
                            {
                                record[MnetListAttr.GroupNameLcd].value.stringVal = attrV;
                            }

                            dataList.Add(record);
                        }

                    }
                }

            }
            catch (ArgumentNullException ex)
            {
                // A parse error ends reading early and is reported as a G50XmlException. Records
                // already added are kept.
                throw new G50XmlException(StringTable.XmlErr_Error, ex);
            }
            catch (XmlException ex)
            {
                // Malformed XML surfaces here and is reported as a parse error.
                throw new G50XmlException(StringTable.XmlErr_ParseError, ex);
            }
            catch (Exception ex)
            {
                // Any other failure during reading is wrapped as unexpected.
                throw new G50XmlException(StringTable.XmlErr_Unexpected, ex);
            }
        }

        /// <summary>
        /// ターゲットタグ文字列を返す
        /// </summary>
        /// <returns>gettarget, settarget等のターゲットタグ文字列</returns>
        protected override string GetTargetTagName()
        {
            // The root tag name, the same element CreateXmlFromString reads the ec attribute from.
            return xmlRootTagName;
        }

        /// <summary>
        /// 取得用コマンドの生成
        /// </summary>
        /// <param name="doc">XmlDocumentのインスタンス</param>
        /// <returns>取得用コマンドが格納されたXmlDocument</returns>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // Clears the previous command contents, including any records from a set command, and
            // rebuilds an empty root element, so a get command carries only the ec attribute.
            xmlList.RemoveAll();

            CreateXmlMnetRootInfo(doc);

            return new List<XmlElement>() { xmlList };
        }

        /// <summary>
        /// 設定更新用コマンドの生成
        /// </summary>
        /// <returns>設定更新用コマンドが格納されたXmlDocument</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            XmlElement xmlMnetRecord = null;
            XmlDocument docTmp = doc;
            XmlAttribute xmlMnetData = null;
            XmlElement xmlMnetList = null;

            // A set command with no records is refused with InvalidOperationException.
            if (dataList.Count <= 0)
            {
                throw new InvalidOperationException();
            }

            // Rebuilds the root element like CreateXmlMnetRootInfo does, but keeps a reference to
            // it so the records can be appended inside it.
            if (xmlList.HasChildNodes == true)
            {
                xmlList.RemoveAll();
                XmlWhitespace xmlWS = docTmp.CreateWhitespace(Environment.NewLine);
                xmlList.AppendChild(xmlWS);

                xmlMnetList = docTmp.CreateElement(xmlRootTagName);
                xmlList.AppendChild(xmlMnetList);
                // The ec attribute is written only for S1, S2 and S3, as the enum's numeric value;
                // other types, such as None, get no attribute.
                if (this.ScType == XmlFactory.SCType.S1 ||
                    this.ScType == XmlFactory.SCType.S2 ||
                    this.ScType == XmlFactory.SCType.S3)
                {
                    int scType = (int)this.ScType;
                    XmlAttribute xmlStab = docTmp.CreateAttribute(XmlFactory.xmlAtr_Ec);
                    xmlStab.Value = scType.ToString();
                    xmlMnetList.Attributes.Append(xmlStab);
                }

                xmlWS = docTmp.CreateWhitespace(Environment.NewLine);
                xmlList.AppendChild(xmlWS);
            }

            XmlWhitespace xmlWS0 = docTmp.CreateWhitespace(Environment.NewLine);
            xmlMnetList.AppendChild(xmlWS0);

            // Each record becomes one entry element followed by a newline. Invalid attributes are
            // skipped, and the rest follow table order: Group, GroupNameWeb, GroupNameLcd.
            // Example: group 3 with Web name A and an invalid LCD name yields an entry with
            // Group="3" GroupNameWeb="A".
            dataList.ForEach(record =>
            {
                xmlMnetRecord = docTmp.CreateElement(xmlListTagName);

                foreach (var data in record)
                {
                    if(data.validAttribute == false)
                    {
                        continue;
                    }

                    xmlMnetData = docTmp.CreateAttribute(Enum.GetName(typeof(MnetListAttr),data.atttibuteType));

                    // The stored type picks the field: int for Group, string for the two names.
                    if (data.value.valType == typeof(int))
                    {
                        xmlMnetData.Value = data.value.int32Val.ToString();
                    }
                    else if (data.value.valType == typeof(string))
                    {
                        xmlMnetData.Value = data.value.stringVal;
                    }

                    xmlMnetRecord.Attributes.Append(xmlMnetData);
                }

                xmlMnetList.AppendChild(xmlMnetRecord);

                XmlWhitespace xmlWS = docTmp.CreateWhitespace(Environment.NewLine);
                xmlMnetList.AppendChild(xmlWS);
            });

            return new List<XmlElement>() { xmlList };
        }

        /// <summary>
        /// utast要素属性生成
        /// </summary>
        /// <param name="doc">XmlDocumentのインスタンス</param>
        private void CreateXmlMnetRootInfo(XmlDocument doc)
        {
            // Layout is a newline, the root element and another newline, all as children of
            // xmlList.
            XmlDocument docTmp = doc;

            XmlWhitespace xmlWS = docTmp.CreateWhitespace(Environment.NewLine);
            xmlList.AppendChild(xmlWS);
            XmlElement xmlMnetList = docTmp.CreateElement(xmlRootTagName);

            xmlList.AppendChild(xmlMnetList);

            if (this.ScType == XmlFactory.SCType.S1 ||
                this.ScType == XmlFactory.SCType.S2 ||
                this.ScType == XmlFactory.SCType.S3)
            {
                int scType = (int)this.ScType;
                XmlAttribute xmlStab = docTmp.CreateAttribute(XmlFactory.xmlAtr_Ec);
                xmlStab.Value = scType.ToString();
                xmlMnetList.Attributes.Append(xmlStab);
            }

            xmlWS = docTmp.CreateWhitespace(Environment.NewLine);
            xmlList.AppendChild(xmlWS);
        }

        /// <summary>
        /// 同一GroupNo取得
        /// </summary>
        /// <param name="groupNo">GROUP番号</param>
        /// <returns>該当レコード</returns>
        private MnetListRecord GetSameGroupInfo(int groupNo)
        {
            // List.Find returns the first match in insertion order, or null when no record
            // matches.
            return dataList.Find((record) =>
                {
                    if(record.GroupNo == groupNo)
                    {
                        return true;
                    }

                    return false;
                });
        }

        #region class XmlData
        /// <summary>
        /// TG接続箇所辞書用データクラス
        /// </summary>
        private sealed class XmlData
        {
            /// <summary>
            /// Fixed when the record is built, from the table's check; true means the name getters
            /// return the attribute and CreateSetCommand writes it.
            /// </summary>
            public bool validAttribute;
            public MnetListAttr atttibuteType;
            /// <summary>
            /// Its type comes from the table and decides whether int32Val or stringVal holds the
            /// data.
            /// </summary>
            public XmlValue value;
        }
        #endregion

        #region class MnetListRecord
        /// <summary>
        /// One group entry: its number plus one XmlData per table attribute, built in table order.
        /// </summary>
        private sealed class MnetListRecord
        {
            #region class XmlMnetAttrData
            struct XmlMnetAttrData
            {
                public MnetListAttr mnetListAttr;
                public Type mnetListAttrType;
                public string mnetAttributeName;
                public IsAttributeEnabled mnetListAttrValid;

                public XmlMnetAttrData(MnetListAttr attr, Type type, string name,IsAttributeEnabled isValid)
                {
                    mnetListAttr = attr;
                    mnetListAttrType = type;
                    mnetAttributeName = name;
                    mnetListAttrValid = isValid;
                }
            }
            #endregion

            /// <summary>
            /// Per-attribute table. Group (int) and GroupNameWeb (string) are always valid, while
            /// GroupNameLcd (string) is valid only if the static IsEnabled check accepts it.
            /// </summary>
            private static XmlMnetAttrData[] mnetAttrList = new XmlMnetAttrData[]
            {
                new XmlMnetAttrData(MnetListAttr.Group, typeof(int), xmlGroupAttr, (obj) =>
                                                                                   {
                                                                                       return true;
                                                                                   }
                                                                                   ),
                new XmlMnetAttrData(MnetListAttr.GroupNameWeb, typeof(string), xmlGroupNameAttr, (obj) => 
                                                                                   {
                                                                                       return true;
                                                                                   }
                ),
                new XmlMnetAttrData(MnetListAttr.GroupNameLcd, typeof(string), xmlLcdGroupNameAttr, IsEnabled),

            };


            private int groupNo;
            private List<XmlData> mnetListData;
            /// <summary>
            /// Static, so all records share it; each constructor replaces it with its own delegate
            /// before evaluating the table.
            /// </summary>
            private static IsAttributeEnabled isEnabled;

            /// <summary>
            /// Forwards to the delegate most recently given to a constructor; with none, the LCD
            /// name is marked invalid.
            /// </summary>
            private static bool IsEnabled(System.Enum caller)
            {
                if(isEnabled != null)
                {
                    return isEnabled(caller);
                }

                return false;
            }

            public MnetListRecord(IsAttributeEnabled isValid)
            {
                XmlData xmlData;
                // Must be set before the loop so the GroupNameLcd check uses this record's
                // delegate. The result is stored, so records built later with another delegate
                // don't change this record's flags.
                isEnabled = isValid;
                mnetListData = new List<XmlData>();

                // 属性ごとのデフォルトデータを作成
                Array.ForEach<XmlMnetAttrData>(mnetAttrList, data =>
                {
                    xmlData = new XmlData();
                    xmlData.atttibuteType = data.mnetListAttr;
                    xmlData.validAttribute = data.mnetListAttrValid(data.mnetListAttr);
                    xmlData.value.valType = data.mnetListAttrType;
                    mnetListData.Add(xmlData);
                });
            }

            /// <summary>
            /// 指定属性のデータを返す
            /// </summary>
            /// <param name="attr">属性</param>
            public XmlData this[MnetListAttr attr]
            {
                get
                {
                    // Returns the first entry of that attribute type, or null for an attribute not
                    // in the table.
                    return mnetListData.Find(currentData =>
                    {
                        if (currentData.atttibuteType == attr)
                        {
                            return true;
                        }

                        return false;
                    });
                }
            }

            /// <summary>
            /// GropuNoのプロパティ
            /// </summary>
            public int GroupNo
            {
                get
                {
                    return this.groupNo;
                }

                set
                {
                    this.groupNo = value;
                }
            }

            /// <summary>
            /// A public GetEnumerator lets foreach walk the record in table order without the class
            /// implementing IEnumerable.
            /// </summary>
            public IEnumerator<XmlData> GetEnumerator()
            {
                foreach(var tmpEntry in mnetListData)
                {
                    yield return tmpEntry;
                }
            }
        }
        #endregion

        /// <summary>
        /// 更新データ格納構造体
        /// </summary>
        public struct MnetListData
        {
            string lcdName;
            string groupName;
            /// <summary>
            /// Validation delegate set by CreateNewMnetListData; both setters call it, so it must
            /// be set.
            /// </summary>
            private IsAttributeValueEnabled isAttributeValiable;
            private XmlValue xmlValue;

            internal MnetListData(IsAttributeValueEnabled isValid)
            {
                lcdName = string.Empty;
                groupName = string.Empty;
                isAttributeValiable = isValid;
                xmlValue = new XmlValue();
            }

            /// <summary>
            /// Group名 LCD
            /// </summary>
            public string GroupNameLcd
            {
                get
                {
                    return lcdName;
                }

                set
                {
                    // The new name is wrapped as a string value and checked; if the delegate
                    // rejects it, the previous name (empty text at first) stays. As this is a
                    // struct, the change applies only to the variable the setter is called on.
                    xmlValue.valType = typeof(string);
                    xmlValue.stringVal = value;

                    if (isAttributeValiable(MnetListAttr.GroupNameLcd, ref xmlValue))
                    {
                        lcdName = value;
                    }
                }
            }

            /// <summary>
            /// Group名 Web
            /// </summary>
            public string GroupNameWeb
            {
                get
                {
                    return groupName;
                }

                set
                {
                    // Same validation as GroupNameLcd, checked against the GroupNameWeb attribute.
                    xmlValue.valType = typeof(string);
                    xmlValue.stringVal = value;

                    if (isAttributeValiable(MnetListAttr.GroupNameWeb, ref xmlValue))
                    {
                        groupName = value;
                    }
                }
            }
        }
    }
}
