/*
 * Holds a list of incident code records, fills it from setter calls or from downloaded XML text,
 * and writes it back out as an XML element tree. Each record is an InciCodeRecord whose attribute
 * entries are built from the static datas table. The private string indexer finds records by their
 * incident code. SetRecordAllValues and SetRecordStringValue pass each candidate value through the
 * base class IsAttributeEnabled check before storing it, while CreateXmlFromString stores parsed
 * values without that check. CreateDataXml must run before CreateSetCommand, because it creates
 * the setCommand element that CreateSetCommand clears and fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    // IncidentCodeListダウンロードXMLに対応するクラス
    // E50Xmlen-1294_v3.00対応
    public sealed class XmlIncidentCodeList : XmlBase
    {
        /// <summary>
        /// On reading, this element's ec attribute sets ScType; on writing, the Incident elements
        /// are placed under it. GetTargetTagName also returns this name.
        /// </summary>
        private static readonly string RootTagName = "C00101ReqChg";                   // Rootタグ名
        /// <summary>
        /// Name of the outer element created by CreateDataXml; all output of CreateSetCommand hangs
        /// under it.
        /// </summary>
        private static readonly string targetTagName = "IncidentCodeList_DownLoadChg";  // 処理対象タグ名
        /// <summary>
        /// Name of the element for one record; CreateXmlFromString makes a record for each such
        /// element it meets, and CreateSetCommand writes one per record.
        /// </summary>
        private static readonly string incidentCodeTagName = "Incident";                // インシデントコードタグ名

        /// <summary>
        /// Outer element made by CreateDataXml and reused by each CreateSetCommand call, which
        /// clears it first.
        /// </summary>
        private XmlElement setCommand;
        /// <summary>
        /// Records kept in the order they were added; lookups by code take the first match, so if
        /// two records share a code, the setters only ever reach the first.
        /// </summary>
        List<InciCodeRecord> incidentCodeList;

        // データ保持用クラス
        // Attributeと値を管理する
        // 派生させない
        private sealed class XmlData
        {
            /// <summary>
            /// Set once at construction from the datas row's enable delegate; the attribute indexer
            /// skips entries where it is false.
            /// </summary>
            public bool validAttribute;             // 有効Attributeフラグ
            public IncidentCodeListAttr atttibuteType; // Attribute種別
            /// <summary>
            /// valType decides which field holds the value; readers and writers branch on it to
            /// pick int32Val, doubleVal, boolVal or stringVal, with stringVal as the fallback.
            /// </summary>
            public XmlValue value;                  // Attributeの値
        }

        // インシデントコードレコードクラス
        // デフォルトコンストラクタは無し
        private sealed class InciCodeRecord
        {
            /// <summary>
            /// Key used by the outer string indexer; it is set only when an IncidentCode value is
            /// accepted or read, so a record can hold null here.
            /// </summary>
            private string inciCode;
            private List<XmlData> xmlDataList;
            /// <summary>
            /// Static, so every record construction overwrites it for all records.
            /// </summary>
            private static IsAttributeEnabled isAttributeEnabledDelegate = null;

            /// <summary>
            /// Returns false while no delegate has been stored.
            /// </summary>
            private static bool isEnabled(Enum attr)
            {
                return isAttributeEnabledDelegate != null ? isAttributeEnabledDelegate(attr) : false;
            }

            /// <summary>
            /// Builds one entry per datas row, in table order, each typed by the row's type and
            /// enabled by the row's own delegate; the isEnabled argument is only stored in the
            /// static field.
            /// </summary>
            public InciCodeRecord(IsAttributeEnabled isEnabled)
            {
                XmlData data;
                isAttributeEnabledDelegate = isEnabled;

                xmlDataList = new List<XmlData>();
                Array.ForEach(datas, d => {
                    data = new XmlData();
                    data.atttibuteType = d.attr;
                    data.validAttribute = d.isEnabled(d.attr);
                    data.value.valType = d.type;

                    xmlDataList.Add(data); 
                });
            }

            //　Attribute文字列から対応するデータを検索する
            public XmlData this[IncidentCodeListAttr attr]
            {
                get
                {
                    // Returns null both when no entry has the attribute and when the entry is
                    // disabled, so callers treat a disabled attribute as absent.
                    return xmlDataList.Find(xmlData => xmlData.atttibuteType == attr && xmlData.validAttribute);
                }
            }

            public string InciCode
            {
                get { return inciCode; }
                set { inciCode = value; }
            }

            /// <summary>
            /// Yields every entry, disabled ones included; CreateSetCommand writes an attribute for
            /// each one it gets here.
            /// </summary>
            public IEnumerator<XmlData> GetEnumerator()
            {
                foreach (XmlData xmlData in xmlDataList)
                {
                    yield return xmlData;
                }
            }

            public class XmlInciCodeRecordAttrData
            {
                public IncidentCodeListAttr attr;
                public Type type;
                public IsAttributeEnabled isEnabled;
                public XmlInciCodeRecordAttrData(IncidentCodeListAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }

            /// <summary>
            /// One row per attribute a record carries; with the single IncidentCode row, whose
            /// delegate always returns true, every record has exactly one enabled string entry.
            /// </summary>
            public static XmlInciCodeRecordAttrData[] datas = { 
                        new XmlInciCodeRecordAttrData(IncidentCodeListAttr.IncidentCode, typeof(string), (attr)=>{ return true; })
            };

        }   // End of sub class InciCodeRecord

        // 外部へ公開する構造体
        // 処理に応じてメンバを隠蔽して管理しやすくする
        public struct IncidentCodeRecordValue
        {
            /// <summary>
            /// Only field of the value passed to SetRecordAllValues; it becomes the record's code
            /// when the check accepts it.
            /// </summary>
            public string IncidentCode;
        }

        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentCodeList() : this(XmlFactory.SCType.Normal) {}

        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentCodeList(XmlFactory.SCType scType) :
            this(scType,
                delegate(Enum attr) { return true; },
                delegate(Enum attr, ref XmlValue value) { return true; })
        {
        }
        
        // プロトタイプ公開オプションで使用するための構築子
        internal XmlIncidentCodeList(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) :
            this(XmlFactory.SCType.Normal, isEnabled, isValueEnabled)
        {
        }

        //　将来公開する構築子
        internal XmlIncidentCodeList(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) :
            base(scType, isEnabled, isValueEnabled)
        {
            // Starts empty; records are added by the setters and by CreateXmlFromString, and
            // nothing in this class removes them.
            incidentCodeList = new List<InciCodeRecord>();
        }

        // インシデントコードレコードの値を更新する
        public void SetRecordAllValues(string incidentCode, ref IncidentCodeRecordValue value)
        {
            // Finds the record by the incidentCode argument or appends a new one. Example: with an
            // empty list, incidentCode "A" and value.IncidentCode "A" add a record that gets code
            // "A"; a later call with "A" and value.IncidentCode "B" finds that record and renames
            // it to "B".
            InciCodeRecord targetRecord = this[incidentCode];
            if (targetRecord == null)
            {
                // The new record is added before the check below, so if the check rejects the
                // code, the record stays in the list with a null code.
                targetRecord = new InciCodeRecord(this.IsEnabled);
                incidentCodeList.Add(targetRecord);
            }

            // IncidentCode
            XmlValue xVal;
            XmlData xmlData = targetRecord[IncidentCodeListAttr.IncidentCode];
            if (xmlData != null)
            {
                xVal = xmlData.value;
                xVal.stringVal = value.IncidentCode;
                // The base class check sees the entry's valType along with the new text; on false,
                // neither the entry nor the record's code changes.
                if (this.IsAttributeEnabled(IncidentCodeListAttr.IncidentCode, ref xVal))
                {
                    xmlData.value.stringVal = value.IncidentCode;
                    targetRecord.InciCode = value.IncidentCode;
                }
            }
        }

        // 推奨されていません。
        // 明示的に型を指定する public void SetRecordAllValues(){...} を使用してください。
        [Obsolete("推奨されていません。明示的に型を指定する SetRecordAllValues() を使用してください。", false)]
        public void SetRecordStringValue(string incidentCode, IncidentCodeListAttr attr, string value)
        {
            // Same find-or-append step as SetRecordAllValues; attr picks which entry of the record
            // to set.
            InciCodeRecord targetRecord = this[incidentCode];
            if (targetRecord == null)
            {
                targetRecord = new InciCodeRecord(this.IsEnabled);
                incidentCodeList.Add(targetRecord);
            }

            XmlData xmlData = targetRecord[attr];
            if (xmlData != null)
            {
                XmlValue xVal = new XmlValue();

                // The text is parsed to the entry's declared type with the current culture; text
                // that fails TryParse leaves the entry unchanged and raises no error. Example: for
                // an Int32 entry, "12" stores 12 if the check allows it, while "x" stores nothing.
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
                    // String is the fallback for any valType not matched above.
                    xVal.valType = typeof(string);
                    xVal.stringVal = value;

                    if (this.IsAttributeEnabled(attr, ref xVal))
                    {
                        xmlData.value.stringVal = value;
                        // Only the IncidentCode entry also renames the record, which keeps the
                        // string indexer matching the stored value.
                        if (attr == IncidentCodeListAttr.IncidentCode)
                        {
                            targetRecord.InciCode = value;
                        }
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

            string value;
            InciCodeRecord record = null;

            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver set, the reader does not fetch external resources named in the
                // text.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    // record only lives for one element, so it is reset for every node read.
                    record = null;
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // ScType changes only when the ec attribute is present and ConvertEcType
                        // accepts it; otherwise the previous ScType stays.
                        if (RootTagName == reader.Name)
                        {
                            value = reader.GetAttribute(XmlFactory.xmlAtr_Ec);

                            if (null != value)
                            {
                                XmlFactory.SCType ecType;
                                if (this.ConvertEcType(value, out ecType))
                                {
                                    this.ScType = ecType;
                                }
                            }
                        }
                        
                        if (incidentCodeTagName == reader.Name)
                        {
                            // Each Incident element adds a new record without looking for one with
                            // the same code. The list is not cleared first, so reading the same
                            // text twice appends its records twice.
                            record = new InciCodeRecord(this.IsEnabled);

                            foreach (InciCodeRecord.XmlInciCodeRecordAttrData data in InciCodeRecord.datas)
                            {
                                // Attribute names are the enum member names of the datas rows; a
                                // missing attribute leaves that entry at its default value.
                                value = reader.GetAttribute(data.attr.ToString());

                                if (value != null)
                                {

                                    if (data.attr == IncidentCodeListAttr.IncidentCode)
                                    {
                                        record.InciCode = value;
                                    }

                                    // Values are converted by the entry's valType with the
                                    // throwing Parse methods. Bad text raises an exception that
                                    // the catch blocks below wrap, and records added before it
                                    // stay in the list.
                                    if (record[data.attr].value.valType == typeof(Int32))
                                    {
                                        record[data.attr].value.int32Val = Int32.Parse(value);
                                    }
                                    else if (record[data.attr].value.valType == typeof(double))
                                    {
                                        record[data.attr].value.doubleVal = Double.Parse(value);
                                    }
                                    else if (record[data.attr].value.valType == typeof(bool))
                                    {
                                        record[data.attr].value.boolVal = Boolean.Parse(value);
                                    }
                                    else
                                    {
                                        record[data.attr].value.stringVal = value;
                                    }
                                }
                            }
                            incidentCodeList.Add(record);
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
                // Parse failures such as FormatException or OverflowException fall through to this
                // general case.
                throw new G50XmlException((string)TextResources.GetGeneralErrorMessage(), e);
            }
        }

        protected override string GetTargetTagName()
        {
            // Returns the inner element name, not targetTagName.
            return RootTagName;
        }

        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // RemoveAll drops the children and attributes from the previous call, so repeated
            // calls do not pile up output.
            setCommand.RemoveAll();

            XmlElement rootElement = setupSetCommand(doc);

            // Each record becomes one Incident element under the element returned by
            // setupSetCommand, with one attribute per entry named after its enum member.
            foreach (InciCodeRecord record in incidentCodeList)
            {
                XmlElement incidentCodeElement = doc.CreateElement(incidentCodeTagName);

                foreach (XmlData data in record)
                {
                    XmlAttribute attribute = doc.CreateAttribute(data.atttibuteType.ToString());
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
                    incidentCodeElement.Attributes.Append(attribute);
                }
                XmlWhitespace whitespace = doc.CreateWhitespace(System.Environment.NewLine);
                setCommand.AppendChild(whitespace);
                rootElement.AppendChild(incidentCodeElement);
            }
            // Only setCommand is returned; the record elements reach the caller as its
            // descendants.
            return new List<XmlElement> { setCommand };
        }

        private XmlElement setupSetCommand(XmlDocument doc)
        {
            XmlWhitespace whitespace = doc.CreateWhitespace(System.Environment.NewLine);
            setCommand.AppendChild(whitespace);
            XmlElement versionElement = doc.CreateElement(RootTagName);
                        
            setCommand.AppendChild(versionElement);
            // Only Scp, Scn and Scz write an ec attribute, holding the enum's integer value as
            // decimal text; any other ScType writes none.
            if ((ScType == XmlFactory.SCType.Scp) || (ScType == XmlFactory.SCType.Scn) || (ScType == XmlFactory.SCType.Scz))
            {
                int type = (int)ScType;
                XmlAttribute ecAttribute = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                ecAttribute.Value = type.ToString();
                versionElement.Attributes.Append(ecAttribute);
            }
            setCommand.AppendChild(versionElement);
            return versionElement;
        }

        //　インシデントコードから対応するレコードを検索する
        private InciCodeRecord this[string incidentCode]
        {
            get
            {
                // Compares with ==, so the match is ordinal and case-sensitive, and a null
                // incidentCode matches records whose code was never set.
                return incidentCodeList.Find(inciCodeRecord => inciCodeRecord.InciCode == incidentCode);
            }
        }
    }   // end of class XmlIncidentCodeList
}
