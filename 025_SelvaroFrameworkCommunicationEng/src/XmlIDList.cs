/*
 * Holds the result of an ID list request. CreateXmlFromString scans a response string for record
 * elements and turns each one into an IDRecord, parsing its ID and RequestID attributes by their
 * declared types. Each IDRecord is appended to an in-memory list. Callers then read one record by
 * ID through GetRecordAllValues or walk all records with GetRecords, while the obsolete string
 * getters format each value as text. On the request side, CreateDataXml creates the top element
 * and CreateGetCommand refills it with one command element, so CreateDataXml has to run before
 * CreateGetCommand.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    ///<summary>
    ///ID リストの結果を受け渡される XmlDocument を扱うクラスです。
    ///</summary>
    public sealed class XmlIDList : XmlBase {
        /// <summary>
        /// Set once in the static constructor: topTag names the request root, commandTag the
        /// command child and target tag, and rcdTag the element name matched while parsing.
        /// </summary>
        private static readonly string topTag;
        private static readonly string commandTag;
        private static readonly string rcdTag;
        // Messages of this class: not in the checkout, text left out.
        private static readonly string RCD_NO_EXIST_MSG;
        private static readonly string RCD_NO_EXIST_DETAIL_MSG;
        private static readonly string XML_LOAD_ERROR;
        private static readonly string XML_LOAD_XML_ERROR;
        private static readonly string XML_LOAD_OTHER_ERROR;
        /// <summary>
        /// Records in the order they appear in the parsed string; parsing only appends, so records
        /// from an earlier CreateXmlFromString call remain in the list.
        /// </summary>
        List<IDRecord> mIDRecords;
        /// <summary>
        /// Request root element; null until CreateDataXml has run, then reused by every
        /// CreateGetCommand call.
        /// </summary>
        XmlElement mIDSearchElement;
        ///<summary>
        ///XmlIDList のインスタンスを生成します。
        ///</summary>
        internal XmlIDList()
            : base() {
            this.mIDRecords = new List<IDRecord>();
        }
        ///<summary>
        ///指定したレコードのすべての値を取得します。
        ///</summary>
        ///<param name="id">ID。</param>
        ///<returns>指定したレコードのすべての値。</returns>
        ///<exception cref="MnetXmlException">指定したレコードが存在しない。</exception>
        public IDRecordValue GetRecordAllValues(int id) {
            IDRecordValue allValue = new IDRecordValue();
            // Lookup goes through SearchRecord, so when two records share an ID the first parsed
            // one answers; a field whose attribute has no valid data keeps its default (0 or
            // null).
            IDRecord record = this.SearchRecord(id);
            if (record == null) {
                throw new MnetXmlException(RCD_NO_EXIST_MSG, new System.ArgumentOutOfRangeException(RCD_NO_EXIST_DETAIL_MSG));
            }
            XmlData data = record[IDListAttr.ID];
            if (data != null) {
                allValue.ID = data.value.int32Val;
            }
            data = record[IDListAttr.RequestID];
            if (data != null) {
                allValue.RequestID = data.value.stringVal;
            }
            return allValue;
        }
        ///<summary>
        ///すべてのレコードを取得します。
        ///</summary>
        ///<returns>すべてのレコード。</returns>
        ///<remarks>
        ///返される要素の型は XmlIDList.IDRecordValue 構造体です。
        ///</remarks>
        public IEnumerable<IDRecordValue> GetRecords() {
            // Each record is looked up again by its ID, so if records 1 and 2 both carry ID 5,
            // both iterations yield record 1's values; a record parsed without an ID attribute
            // keeps ID 0 and is found the same way.
            foreach (IDRecord rcd in this.mIDRecords) {
                yield return this.GetRecordAllValues(rcd.ID);
            }
        }

        ///<summary>
        ///レコードの数を取得します。
        ///</summary>
        ///<returns>レコードの数。</returns>
        public int GetRecordCount() {
            return this.mIDRecords.Count;
        }
        ///<summary>
        ///指定したレコードの文字列値を取得します。
        ///</summary>
        ///<param name="id">ID。</param>
        ///<param name="attr">取得する属性。</param>
        ///<returns>指定したレコードの文字列値。</returns>
        ///<exception cref="MnetXmlException">指定した ID を持つレコードが存在しない。</exception>
        [System.Obsolete("推奨されていません。明示的に型を指定する GetRecordAllValues() を使用するようにしてください。")]
        public string GetRecordStringValue(int id, IDListAttr attr) {
            // Stays empty when the record holds no valid data for attr.
            string ret = "";
            IDRecord record = this.SearchRecord(id);
            if (record == null) {
                throw new MnetXmlException(RCD_NO_EXIST_MSG, new System.ArgumentOutOfRangeException(RCD_NO_EXIST_DETAIL_MSG));
            }
            XmlData data = record[attr];
            if (data != null) {
                // The type dispatch mirrors the parsing in CreateXmlFromString; numbers and bools
                // use ToString, so true becomes "True" and doubles are formatted with the current
                // culture.
                if (data.value.valType == typeof(int)) {
                    ret = data.value.int32Val.ToString();
                }
                else if (data.value.valType == typeof(double)) {
                    ret = data.value.doubleVal.ToString();
                }
                else if (data.value.valType == typeof(bool)) {
                    ret = data.value.boolVal.ToString();
                }
                else {
                    ret = data.value.stringVal;
                }
            }
            return ret;
        }
        ///<summary>
        ///すべてのレコードを取得します。
        ///</summary>
        ///<returns>すべてのレコード。</returns>
        [System.Obsolete("推奨されていません。明示的に型を指定する GetRecords() を使用するようにしてください。")]
        public IEnumerable<Dictionary<IDListAttr, string>> GetStringRecords() {
            foreach (IDRecord rcd in this.mIDRecords) {
                Dictionary<IDListAttr, string> dic = new Dictionary<IDListAttr, string>();
                // Every member of IDListAttr becomes a key; a member with no entry in
                // IDRecord.datas finds no data and maps to an empty string.
                foreach (IDListAttr attr in Enum.GetValues(typeof(IDListAttr))) {
                    dic.Add(attr, this.GetRecordStringValue(rcd.ID, attr));
                }
                yield return dic;
            }
        }
        ///<summary>
        ///要求時に渡すデータ作成用の XmlDocument を作成します。
        ///</summary>
        ///<param name="doc">新たに作成された XmlDocument。</param>
        protected override void CreateDataXml(XmlDocument doc) {
            // Only creates and stores the element; it is not appended to doc here, and
            // CreateGetCommand fills it later.
            this.mIDSearchElement = doc.CreateElement(topTag);
        }

        ///<summary>
        ///Xmlドキュメントを文字列から読み込み、指定したオブジェクトを作成します。
        ///</summary>
        ///<param name="xmlString">インスタンスにするための元になる xmlString。</param>
        public override void CreateXmlFromString(string xmlString) {
            XmlTextReader xmlTextReader = null;
            string reAttr;
            IDRecord rcd = null;

            try {
                xmlTextReader = new XmlTextReader(new System.IO.StringReader(xmlString));
                // DTDs are refused, so input carrying a DOCTYPE raises XmlException and is wrapped
                // with XML_LOAD_XML_ERROR.
                xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                while (xmlTextReader.Read()) {
                    rcd = null;
                    if (xmlTextReader.NodeType == XmlNodeType.Element) {
                        // Only start elements with the record tag name count, at any nesting
                        // depth; other elements, text and end tags are passed over.
                        if (rcdTag == xmlTextReader.Name) {
                            rcd = new IDRecord(this.IsEnabled);
                            // Attribute names are the IDListAttr member names as produced by
                            // ToString; an attribute that is absent leaves that value at its
                            // default.
                            foreach (IDRecord.XmlIDRecordAttrData data in IDRecord.datas) {
                                reAttr = xmlTextReader.GetAttribute(data.attr.ToString());
                                if (reAttr != null) {
                                    //属性にIDが含まれている場合
                                    if (data.attr == IDListAttr.ID) {
                                        // The ID is stored twice: in rcd.ID, which SearchRecord
                                        // compares, and in the typed value set below.
                                        rcd.ID = int.Parse(reAttr);
                                    }
                                    // A value that does not parse, such as ID="abc", throws
                                    // FormatException, which the last catch wraps; records added
                                    // before it stay in the list.
                                    if (rcd[data.attr].value.valType == typeof(int)) {
                                        rcd[data.attr].value.int32Val = int.Parse(reAttr);
                                    }
                                    else if (rcd[data.attr].value.valType == typeof(double)) {
                                        rcd[data.attr].value.doubleVal = double.Parse(reAttr);
                                    }
                                    else if (rcd[data.attr].value.valType == typeof(bool)) {
                                        rcd[data.attr].value.boolVal = bool.Parse(reAttr);
                                    }
                                    else {
                                        rcd[data.attr].value.stringVal = reAttr;
                                    }
                                }
                            }
                            // The record is appended even when none of its attributes were
                            // present.
                            this.mIDRecords.Add(rcd);
                        }
                    }
                }
            }
            catch (System.ArgumentNullException e) {
                throw new MnetXmlException(XML_LOAD_ERROR, e);
            }
            catch (XmlException e) {
                throw new MnetXmlException(XML_LOAD_XML_ERROR, e);
            }
            catch (System.Exception e) {
                throw new MnetXmlException(XML_LOAD_OTHER_ERROR, e);
            }
        }
        ///<summary>
        ///このデータに対するタグ名を取得します。
        ///</summary>
        ///<returns>このデータに対するタグ名。</returns>
        protected override string GetTargetTagName() {
            return commandTag;
        }

        ///<summary>
        ///XmlElemnet やドキュメントのノードにリストを検索するためのデータをセットします。
        ///</summary>
        ///<param name="doc">データを作成または更新するための XmlDocument。</param>
        ///<returns>データがセットされた XmlElement。</returns>
        protected override XmlElement CreateGetCommand(XmlDocument doc) {
            // RemoveAll drops the children and attributes left by an earlier call, so repeated
            // requests do not stack command elements.
            this.mIDSearchElement.RemoveAll();
            CreateXmlDataElement(doc);
            return this.mIDSearchElement;
        }
        /// <summary>
        /// Produces the topTag element holding a line break followed by an empty commandTag
        /// element.
        /// </summary>
        void CreateXmlDataElement(XmlDocument doc) {

            XmlWhitespace wh = doc.CreateWhitespace(System.Environment.NewLine);
            this.mIDSearchElement.AppendChild(wh);

            XmlElement meth = doc.CreateElement(commandTag);
            this.mIDSearchElement.AppendChild(meth);
        }
        IDRecord SearchRecord(int id) {
            // List.Find returns the first match or null; the public getters turn null into
            // MnetXmlException.
            return this.mIDRecords.Find(
                delegate(IDRecord r) {
                    if (r.ID == id) {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
            );
        }

        #region ID構造体定義
        ///<summary>
        ///ID リストの各フィールドの値を定義します。
        ///</summary>
        public struct IDRecordValue {
            ///<summary>
            ///ID。
            ///</summary>
            public int ID;
            ///<summary>
            ///ユーザー要求中に指定した ID。
            ///</summary>
            public string RequestID;
        }
        #endregion

        #region ID検索結果データ処理クラス
        sealed class IDRecord {
            /// <summary>
            /// Both entries' enable delegates return true, so every XmlData built from them is
            /// valid and the indexer can find it; the array order also sets the order of each
            /// record's data.
            /// </summary>
            public static XmlIDRecordAttrData[] datas = new XmlIDRecordAttrData[]{
   new XmlIDRecordAttrData(IDListAttr.ID, typeof(int), (e)=>{return true;}),
   new XmlIDRecordAttrData(IDListAttr.RequestID, typeof(string), (e)=>{return true;})
  };
            public struct XmlIDRecordAttrData {
                public IDListAttr attr;
                public System.Type type;
                public IsAttributeEnabled isEnabled;

                public XmlIDRecordAttrData(IDListAttr attr, Type type, IsAttributeEnabled isEnabled) {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }
            ///<summary>
            ///インスタンスを使用できるかを格納します。
            ///</summary>
            static IsAttributeEnabled mIsAttrRecordEnabled;
            static bool isAttrRecordEnabled(System.Enum e) {
                return mIsAttrRecordEnabled == null ? false : mIsAttrRecordEnabled(e);
            }
            int mID;
            List<XmlData> mDatas;

            public IDRecord(IsAttributeEnabled isEnabled) {
                mIsAttrRecordEnabled = isEnabled;
                this.mDatas = new List<XmlData>();
                // One XmlData per datas entry, typed from that entry so the parser knows how to
                // read the matching attribute.
                Array.ForEach(datas, (data) => {
                    XmlData xmlData = new XmlData();
                    xmlData.atttibuteType = data.attr;
                    xmlData.validAttribute = data.isEnabled(data.attr);
                    xmlData.value.valType = data.type;
                    this.mDatas.Add(xmlData);
                });
            }

            public XmlData this[IDListAttr attr] {
                get {
                    // Returns the first entry for attr that is marked valid, or null when none
                    // matches.
                    return this.mDatas.Find(delegate(XmlData v) {
                        if (v.atttibuteType == attr && v.validAttribute == true) {
                            return true;
                        }
                        return false;
                    }
                    );
                }
            }

            public int ID {
                get {
                    return this.mID;
                }
                set {
                    this.mID = value;
                }
            }
            public IEnumerator<XmlData> GetEnumerator() {
                foreach (XmlData data in this.mDatas) {
                    yield return data;
                }
            }
        }
        #endregion
        #region XmlData構造体定義
        /// <summary>
        /// One attribute of a record: which attribute it is, whether the indexer may return it, and
        /// its typed value.
        /// </summary>
        class XmlData {
            public bool validAttribute;
            public IDListAttr atttibuteType;
            public XmlValue value;
        }
        #endregion

        #region クラス内定数定義
        /// <summary>
        /// Runs once before the class is first used, filling the three tag names from the shared
        /// Message table.
        /// </summary>
        static XmlIDList() {
            topTag = Message.H12_02;
            commandTag = Message.H12_08;
            rcdTag
          = Message.H12_07;
        }
        #endregion
    }
}
