/*
 * Holds one incident report as a fixed set of attribute entries, fills them from setter calls or
 * from downloaded XML text, and writes them back as attributes of a single element. The entries
 * are built per instance from the static datas table, one per IncidentReportAttr row. The private
 * indexer returns an entry only when it is enabled. SetAllValues and SetStringValue pass each
 * candidate value through the base class IsAttributeEnabled check before storing it, while
 * CreateXmlFromString stores parsed values directly. CreateDataXml must run before
 * CreateSetCommand, which clears and refills the element CreateDataXml creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    // IncidentReportダウンロードXMLに対応するクラス
    // E50Xmlen-154_v2.01対応
    public sealed class XmlIncidentReport : XmlBase
    {
        /// <summary>
        /// Used for both reading and writing: CreateXmlFromString takes values only from elements
        /// with this name, CreateSetCommand writes them onto an element with it, and
        /// GetTargetTagName returns it.
        /// </summary>
        private static readonly string targetTagName = "IncidentReport_DownLoadChg";    // 処理対象タグ名

        /// <summary>
        /// Element made by CreateDataXml and cleared and refilled by each CreateSetCommand call.
        /// </summary>
        private XmlElement setCommand;
        /// <summary>
        /// One entry per datas row, in table order; this is also the order in which attributes are
        /// read and written.
        /// </summary>
        private List<XmlData> xmlDataList;

        // データ保持用クラス
        // Attributeと値を管理する
        // 派生させない
        private class XmlData
        {
            /// <summary>
            /// Taken from the row's enable delegate at construction; disabled entries are hidden
            /// from the indexer and skipped on write.
            /// </summary>
            public bool validAttribute;             // 有効Attributeフラグ
            public IncidentReportAttr atttibuteType; // Attribute種別
            /// <summary>
            /// valType decides which field holds the value; every branch below falls back to
            /// stringVal for types other than Int32, double and bool.
            /// </summary>
            public XmlValue value;                  // Attributeの値
        }

        // XMLデータ作成時のデータ補助クラス
        private class XmlInciReportAttrData
        {
            /// <summary>
            /// attr names both the entry and its XML attribute; type becomes the entry's valType;
            /// isEnabled decides validAttribute once, at construction.
            /// </summary>
            public IncidentReportAttr attr;
            public Type type;
            public IsAttributeEnabled isEnabled;
            public XmlInciReportAttrData(IncidentReportAttr attr, Type type, IsAttributeEnabled isAttributeEnabled)
            {
                this.attr = attr;
                this.type = type;
                this.isEnabled = isAttributeEnabled;
            }
        }

        // 外部へ公開する構造体
        // 処理に応じてメンバを隠蔽して管理しやすくする
        public struct IncidentReportValue
        {
            public string RequestID;
            public string LocalAddress;
            public string SmtpServer;
            public string Subject;
            public string SendAddress1;
            public string SendAddress2;
            public string SendAddress3;
            public string SendAddress4;
            public string SendAddress5;
            /// <summary>
            /// The only non-string member; it goes to the Int32 CommandInterval entry.
            /// </summary>
            public int CommandInterval;
            public string LifeDate;
        }

        /// <summary>
        /// Every row's delegate returns true, so every entry starts enabled; CommandInterval is the
        /// only Int32 row and the rest are strings. A row added here is read and written by
        /// CreateXmlFromString and CreateSetCommand, but SetAllValues sets only the members it
        /// names.
        /// </summary>
        private static XmlInciReportAttrData[] datas = { 
                        new XmlInciReportAttrData(IncidentReportAttr.RequestID, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.LocalAddress, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SmtpServer, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.Subject, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SendAddress1, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SendAddress2, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SendAddress3, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SendAddress4, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.SendAddress5, typeof(string), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.CommandInterval, typeof(Int32), delegate(Enum attr) { return true; }),
                        new XmlInciReportAttrData(IncidentReportAttr.LifeDate, typeof(string), delegate(Enum attr) { return true; })
        };

        /// <summary>
        /// Static, so each constructed instance overwrites it for all instances; the datas rows
        /// decide enabling with their own delegates, not with this one.
        /// </summary>
        private static IsAttributeEnabled isAttributeEnabledDelegate = null;

        /// <summary>
        /// Returns false while no delegate has been stored.
        /// </summary>
        private static bool isEnabled(Enum attr)
        {
            return isAttributeEnabledDelegate != null ? isAttributeEnabledDelegate(attr) : false;
        }

        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentReport() : this(XmlFactory.SCType.Normal) {}

        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentReport(XmlFactory.SCType scType) :
            this(scType,
                delegate(Enum attr) { return true; },
                delegate(Enum attr, ref XmlValue value) { return true; })
        {
        }

        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentReport(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) :
            this(XmlFactory.SCType.Normal, isEnabled, isValueEnabled)
        {
        }

        //　将来公開する構築子
        internal XmlIncidentReport(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) :
            base(scType, isEnabled, isValueEnabled)
        {
            // Stores this instance's enable delegate in the shared static field before the entries
            // are built.
            isAttributeEnabledDelegate = this.IsEnabled;
            xmlDataList = new List<XmlData>();
            XmlData data;

            // Each row gives one entry typed by the row's type and enabled by the row's delegate,
            // not by the constructor's isEnabled argument.
            Array.ForEach(datas, d =>
            {
                data = new XmlData();
                data.atttibuteType = d.attr;
                data.validAttribute = d.isEnabled(d.attr);
                data.value.valType = d.type;

                xmlDataList.Add(data);
            });
        }

        //　Attribute文字列から対応するデータを検索する
        private XmlData this[IncidentReportAttr attr]
        {
            get
            {
                // Returns null for an attribute with no entry or with a disabled entry, so every
                // setter treats both cases alike and does nothing.
                return xmlDataList.Find(xmlData => xmlData.atttibuteType == attr && xmlData.validAttribute);
            }
        }

        // インシデントレポートの値を更新する
        public void SetAllValues(ref IncidentReportValue value)
        {
            // RequestID
            XmlData xmlData = this[IncidentReportAttr.RequestID];
            // Each block below follows one pattern: skip when the entry is absent, put the new
            // value into a candidate, ask IsAttributeEnabled, and store only on true. A rejected
            // member keeps its old value while the others are still set.
            XmlValue xVal;
            if (xmlData != null)
            {
                // The check sees the entry's valType together with the new value.
                xVal = xmlData.value;
                xVal.stringVal = value.RequestID;
                if (this.IsAttributeEnabled(IncidentReportAttr.RequestID, ref xVal))
                {
                    xmlData.value.stringVal = value.RequestID;
                }
            }

            // LocalAddress
            xmlData = this[IncidentReportAttr.LocalAddress];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.LocalAddress;
                if (this.IsAttributeEnabled(IncidentReportAttr.LocalAddress, ref xVal))
                {
                    xmlData.value.stringVal = value.LocalAddress;
                }
            }

            // SmtpServer
            xmlData = this[IncidentReportAttr.SmtpServer];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SmtpServer;
                if (this.IsAttributeEnabled(IncidentReportAttr.SmtpServer, ref xVal))
                {
                    xmlData.value.stringVal = value.SmtpServer;
                }
            }

            // Subject
            xmlData = this[IncidentReportAttr.Subject];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.Subject;
                if (this.IsAttributeEnabled(IncidentReportAttr.Subject, ref xVal))
                {
                    xmlData.value.stringVal = value.Subject;
                }
            }

            // SendAddress1
            xmlData = this[IncidentReportAttr.SendAddress1];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SendAddress1;
                if (this.IsAttributeEnabled(IncidentReportAttr.SendAddress1, ref xVal))
                {
                    xmlData.value.stringVal = value.SendAddress1;
                }
            }

            // SendAddress2
            xmlData = this[IncidentReportAttr.SendAddress2];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SendAddress2;
                if (this.IsAttributeEnabled(IncidentReportAttr.SendAddress2, ref xVal))
                {
                    xmlData.value.stringVal = value.SendAddress2;
                }
            }

            // SendAddress3
            xmlData = this[IncidentReportAttr.SendAddress3];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SendAddress3;
                if (this.IsAttributeEnabled(IncidentReportAttr.SendAddress3, ref xVal))
                {
                    xmlData.value.stringVal = value.SendAddress3;
                }
            }

            // SendAddress4
            xmlData = this[IncidentReportAttr.SendAddress4];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SendAddress4;
                if (this.IsAttributeEnabled(IncidentReportAttr.SendAddress4, ref xVal))
                {
                    xmlData.value.stringVal = value.SendAddress4;
                }
            }

            // SendAddress5
            xmlData = this[IncidentReportAttr.SendAddress5];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.SendAddress5;
                if (this.IsAttributeEnabled(IncidentReportAttr.SendAddress5, ref xVal))
                {
                    xmlData.value.stringVal = value.SendAddress5;
                }
            }

            // CommandInterval
            xmlData = this[IncidentReportAttr.CommandInterval];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                // CommandInterval goes to int32Val, the field CreateSetCommand reads for this
                // Int32 entry.
                xVal.int32Val = value.CommandInterval;
                if (this.IsAttributeEnabled(IncidentReportAttr.CommandInterval, ref xVal))
                {
                    xmlData.value.int32Val = value.CommandInterval;
                }
            }

            // LifeDate
            xmlData = this[IncidentReportAttr.LifeDate];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.LifeDate;
                if (this.IsAttributeEnabled(IncidentReportAttr.LifeDate, ref xVal))
                {
                    xmlData.value.stringVal = value.LifeDate;
                }
            }
        }

        // 推奨されていません。
        // 明示的に型を指定する public void SetAllValues(){...} を使用してください。
        [Obsolete("推奨されていません。明示的に型を指定する SetAllValues() を使用してください。", false)]
        public void SetStringValue(IncidentReportAttr attr, string value)
        {
            // An absent or disabled attribute ends the call with no change.
            XmlData xmlData = this[attr];
            if (xmlData != null)
            {
                XmlValue xVal = new XmlValue();

                // Text is parsed to the entry's type with the current culture; failed parsing
                // leaves the entry as it was. Example: for CommandInterval, "60" stores 60 if the
                // check allows it, while "60s" stores nothing.
                if (xmlData.value.valType == typeof(Int32))
                {
                    Int32 intVal;
                    if (Int32.TryParse(value, out intVal))
                    {
                        xVal.valType = typeof(Int32);
                        xVal.int32Val = intVal;
                        if (this.IsAttributeEnabled(attr, ref xVal))
                        {
                            xmlData.value.int32Val = intVal;
                        }
                    }
                }
                else if (xmlData.value.valType == typeof(double))
                {
                    double doubleVal;
                    if (Double.TryParse(value, out doubleVal))
                    {
                        xVal.valType = typeof(double);
                        xVal.doubleVal = doubleVal;
                        if (this.IsAttributeEnabled(attr, ref xVal))
                        {
                            xmlData.value.doubleVal = doubleVal;
                        }
                    }
                }
                else if (xmlData.value.valType == typeof(bool))
                {
                    bool boolVal;
                    if (Boolean.TryParse(value, out boolVal))
                    {
                        xVal.valType = typeof(bool);
                        xVal.boolVal = boolVal;
                        if (this.IsAttributeEnabled(attr, ref xVal))
                        {
                            xmlData.value.boolVal = boolVal;
                        }
                    }
                }
                else
                {
                    // String is the fallback for types not matched above; the text goes to the
                    // check unchanged.
                    xVal.valType = typeof(string);
                    xVal.stringVal = value;

                    if (this.IsAttributeEnabled(attr, ref xVal))
                    {
                        xmlData.value.stringVal = value;
                    }
                }
            }
        }

        protected override void CreateDataXml(XmlDocument doc)
        {
            // Must run before CreateSetCommand, which uses this element without creating it.
            setCommand = doc.CreateElement(targetTagName);
        }

        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader reader = null;

            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver set, the reader does not fetch external resources named in the
                // text.
                reader.XmlResolver = null;
                
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Only elements with the target name are read. If several appear, a later
                        // one overwrites the values an earlier one set for the attributes it
                        // carries.
                        if (targetTagName == reader.Name)
                        {
                            string value = reader.GetAttribute(XmlFactory.xmlAtr_Ec);

                            // ScType changes only when the ec attribute exists and ConvertEcType
                            // accepts it.
                            if (null != value)
                            {
                                XmlFactory.SCType ecType;
                                if (this.ConvertEcType(value, out ecType))
                                {
                                    this.ScType = ecType;
                                }
                            }

                            // Loops over all entries, disabled ones included, and reads the
                            // attribute named after each enum member; a missing attribute leaves
                            // that entry's earlier value.
                            foreach (XmlData data in xmlDataList)
                            {
                                value = reader.GetAttribute(data.atttibuteType.ToString());
                                
                                if (value != null)
                                {
                                    if (data.value.valType == typeof(Int32))
                                    {
                                        // Int32.Parse throws on bad text. The attributes after the
                                        // failing one are then left unread, and the error reaches
                                        // the caller as a G50XmlException.
                                        data.value.int32Val = Int32.Parse(value);
                                    }
                                    else if (data.value.valType == typeof(double))
                                    {
                                        data.value.doubleVal = Double.Parse(value);
                                    }
                                    else if (data.value.valType == typeof(bool))
                                    {
                                        data.value.boolVal = Boolean.Parse(value);
                                    }
                                    else
                                    {
                                        // String entries take the attribute text as is, including
                                        // an empty string.
                                        data.value.stringVal = value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ae)
            {
                // A null xmlString ends up here, since StringReader rejects null with
                // ArgumentNullException.
                throw new G50XmlException((string)TextResources.GetNullArgumentMessage(), ae);
            }
            catch (XmlException xe)
            {
                // XMLフォーマットにエラーがある
                throw new G50XmlException((string)TextResources.GetXmlErrorMessage(), xe);
            }
            catch (Exception e)
            {
                // Bad double or bool text lands here, as do Int32 values out of range.
                throw new G50XmlException((string)TextResources.GetGeneralErrorMessage(), e);
            }
        }
        
        protected override string GetTargetTagName()
        {
            // The same name CreateXmlFromString looks for.
            return targetTagName;
        }

        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // RemoveAll clears the attributes from the last call, so the output does not repeat
            // them.
            setCommand.RemoveAll();

            // Runs first, so the ec attribute, when written, comes before the data attributes.
            setupSetCommand(doc);
            XmlAttribute attribute;
            foreach (XmlData data in xmlDataList)
            {
                // Disabled entries write nothing, so only attributes enabled by their row
                // delegates appear.
                if (data.validAttribute)
                {
                    attribute = doc.CreateAttribute(data.atttibuteType.ToString());
                    // Int32 and double are formatted with ToString() in the current culture; bool
                    // gives True or False.
                    if (data.value.valType == typeof(Int32))
                    {
                        attribute.Value = data.value.int32Val.ToString();
                    }
                    else if (data.value.valType == typeof(double))
                    {
                        attribute.Value = data.value.doubleVal.ToString();
                    }
                    else if (data.value.valType == typeof(bool))
                    {
                        attribute.Value = data.value.boolVal.ToString();
                    }
                    else
                    {
                        attribute.Value = data.value.stringVal;
                    }
                    setCommand.Attributes.Append(attribute);
                }
            }

            // The result holds exactly this one element, with the values as its attributes.
            return new List<XmlElement> { setCommand };
        }

        private void setupSetCommand(XmlDocument doc)
        {
            // Only Scp, Scn and Scz write ec, as the enum's integer value in decimal; any other
            // ScType leaves the element without it.
            if ((ScType == XmlFactory.SCType.Scp) || (ScType == XmlFactory.SCType.Scn) || (ScType == XmlFactory.SCType.Scz))
            {
                int type = (int)ScType;
                XmlAttribute ecAttribute = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                ecAttribute.Value = type.ToString();
                setCommand.Attributes.Append(ecAttribute);
            }
        }
    }   // end of class XmlIncidentReport
}
