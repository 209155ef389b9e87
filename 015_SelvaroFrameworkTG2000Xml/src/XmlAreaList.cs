/*
 * Keeps an in-memory list of list-area records, each pairing an area number with an area name, and
 * converts it to and from XML. Callers get an AreaListData from CreateNewAreaListData, set its
 * name, and pass it to SetAreaListData. That method validates the number, then updates or appends
 * the record keyed by it, and GetAreaName reads the name back. CreateXmlFromString fills the list
 * from received XML. CreateDataXml builds the ListArea element that CreateGetCommand and
 * CreateSetCommand later clear and refill, so it must run before either of them. Each record holds
 * one XmlData per entry of a fixed attribute table, and that table decides which attributes are
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;


namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// リストエリア設定のXML
    /// </summary>
    public sealed class XmlAreaList : XmlBase
    {
        #region XMLタグ文字列

        /// <summary>タグ文字列 ListArea</summary>
        private static readonly string ListArea = (string)ResourceStrings.з();

        /// <summary>タグ文字列 TargetTag</summary>
        private static readonly string TargetTag = (string)ResourceStrings.GetString780();

        /// <summary>タグ文字列 AreaRecord</summary>
        private static readonly string AreaRecordTag = (string)ResourceStrings.GetString862();

        /// <summary>タグ文字列 Area</summary>
        private static readonly string Area = (string)ResourceStrings.GetShortString338();

        /// <summary>タグ文字列 AreaName</summary>
        private static readonly string AreaName = (string)ResourceStrings.GetString338();

        #endregion XMLタグ文字列

        #region 定数

        /// <summary>リストエリア番号 最小値</summary>
        private static readonly int areaNoMin = 1;

        /// <summary>リストエリア番号 最大値</summary>
        private static readonly int areaNoMax = 150;

        /// <summary>リストエリア名 最大文字列長</summary>
        private static readonly int areaNameStrLenMax = 20;

        #endregion 定数

        #region サブクラス

        /// <summary>
        /// XML要素<AreaList>単位の内部値クラス
        /// </summary>
        private sealed class XmlData
        {
            #region プロパティ

            /// <summary>属性が表示可能か True: 可能 False:否</summary>
            public bool validAttribute;

            /// <summary>属性データ</summary>
            public AreaListAttr atttibuteType;

            /// <summary>属性の値</summary>
            public XmlValue value;

            #endregion プロパティ
        }

        /// <summary>
        /// リストエリア設定XmlのAreaListタグ単位の内部値クラス
        /// </summary>
        private sealed class AreaRecord
        {
            #region フィールド

            /// <summary>リストエリア番号</summary>
            private int areaNo;

            /// <summary>有効な属性を保持するリスト</summary>
            private List<XmlData> xmlDataList;

            /// <summary>リスト内属性の有効/無効を調べるデレゲート</summary>
            private static IsAttributeEnabled isAttributeEnabled;

            #endregion フィールド

            #region メソッド

            /// <summary>
            /// 属性が有効かどうかを調べる
            /// </summary>
            /// <param name="attr">属性enum</param>
            /// <returns></returns>
            private static bool IsAttributeValid(Enum attr)
            {
                // Reads the static delegate last stored by any AreaRecord constructor, so every
                // record shares whichever check was passed most recently; a null delegate counts
                // as disabled.
                if (isAttributeEnabled != null && isAttributeEnabled(attr))
                {
                    return true;
                }
                return false;
            }

            #endregion メソッド

            #region コンストラクタ

            /// <summary>
            /// XMLの属性情報構造体
            /// </summary>
            private struct XmlAreaAttrData
            {
                #region プロパティ

                /// <summary>AreaList属性</summary>
                public AreaListAttr areaListAttr;

                /// <summary>AreaList属性に対応するクラスおよび値の型</summary>
                public Type areaListAttrType;

                /// <summary>AreaList属性に対応する属性名称文字列</summary>
                public string areaAttributeName;

                /// <summary>AreaList属性が有効か調べる</summary>
                public IsAttributeEnabled areaListAttrValid;

                #endregion プロパティ

                #region コンストラクタ

                /// <summary>
                /// コンストラクタ
                /// </summary>
                /// <param name="attr">属性</param>
                /// <param name="type">属性モデル型</param>
                /// <param name="name">属性名称</param>
                /// <param name="isEnabled">有効/無効確認メソッド</param>
                public XmlAreaAttrData(AreaListAttr attr, Type type, string name,
                    IsAttributeEnabled isEnabled)
                {
                    // Plain copy of the four arguments with no checks, so a null isEnabled only
                    // fails later, when the AreaRecord constructor invokes it.
                    areaListAttr = attr;
                    areaListAttrType = type;
                    areaAttributeName = name;
                    areaListAttrValid = isEnabled;
                }

                #endregion コンストラクタ
            }

            /// <summary>AreaList属性、属性モデル型、属性名、属性有効/無効確認デレゲートのセット</summary>
            private static XmlAreaAttrData[] areaDataSet =
            {
                new XmlAreaAttrData(AreaListAttr.Area, typeof(int), Area,
                    delegate(Enum attr)
                    {
                        // Area is marked displayable whatever enum value is passed in.
                        return true;
                    }),
                new XmlAreaAttrData(AreaListAttr.AreaName, typeof(string), AreaName,
                    delegate(Enum attr)
                    {
                        // AreaName is likewise always marked displayable, so CreateSetCommand
                        // writes both table attributes for every record.
                        return true;
                    }),
            };

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="isValid">属性有効/無効の判定を求めるデレゲート</param>
            public AreaRecord(IsAttributeEnabled isValid)
            {
                // Overwrites the field shared by all AreaRecord instances; the per-attribute
                // validAttribute flags set below come from the table's delegates, not from this
                // argument.
                isAttributeEnabled = isValid;
                xmlDataList = new List<XmlData>();

                // Creates one XmlData per table entry in table order (Area, then AreaName); that
                // is also the order the indexer searches and the enumerator yields.
                Array.ForEach(areaDataSet, delegate (XmlAreaAttrData attrSet)
                {
                    XmlData xmlData = new XmlData();
                    xmlData.atttibuteType = attrSet.areaListAttr;
                    xmlData.validAttribute = attrSet.areaListAttrValid(attrSet.areaListAttr);
                    // Setting valType here lets CreateSetCommand pick the int or string branch for
                    // records built by SetAreaListData, which never sets it.
                    xmlData.value.valType = attrSet.areaListAttrType;
                    xmlDataList.Add(xmlData);
                });
            }

            #endregion コンストラクタ

            #region プロパティ

            /// <summary>
            /// AreaList属性エレメント
            /// </summary>
            /// <param name="attr">AreaList属性</param>
            /// <returns>AreaList属性値保持クラスのエレメント</returns>
            public XmlData this[AreaListAttr attr]
            {
                get
                {
                    // Linear search returning the first entry for that attribute, or null if the
                    // table has no such entry, in which case callers that dereference the result
                    // throw.
                    return xmlDataList.Find(data => data.atttibuteType == attr);
                }
            }

            /// <summary>
            /// リストエリア番号
            /// </summary>
            public int AreaNo
            {
                set
                {
                    areaNo = value;
                }
                get
                {
                    return areaNo;
                }
            }
            #endregion プロパティ

            #region メソッド

            /// <summary>
            /// 内部状態を調べる列挙子を返す
            /// </summary>
            /// <returns>LocationData列挙子</returns>
            public IEnumerator<XmlData> GetEnumerator()
            {
                // Yields the live XmlData objects, so changes made through them change the record
                // itself.
                foreach (XmlData xmlData in xmlDataList)
                {
                    yield return xmlData;
                }
            }

            #endregion メソッド
        }

        /// <summary>
        /// Value type that carries an area name into SetAreaListData; a name is kept only when the
        /// value-check delegate accepts it. Because it is a struct, setting AreaName on a copy
        /// leaves the original unchanged, and only CreateNewAreaListData supplies the delegate.
        /// </summary>
        public struct AreaListData
        {
            private string areaName;
            private IsAttributeValueEnabled isAttributeValiable;
            private XmlValue xmlValue;

            internal AreaListData(IsAttributeValueEnabled isValid)
            {
                areaName = string.Empty;
                isAttributeValiable = isValid;
                xmlValue = new XmlValue();
            }

            /// <summary>
            /// リストエリア名
            /// </summary>
            public string AreaName
            {
                get { return areaName; }
                set
                {
                    // Loads the candidate into the scratch XmlValue that is passed by ref to the
                    // check; on rejection areaName keeps its previous value (empty for a new
                    // instance) and no error is raised.
                    xmlValue.valType = typeof(string);
                    xmlValue.stringVal = value;
                    if (isAttributeValiable(AreaListAttr.AreaName, ref xmlValue))
                    {
                        areaName = value;
                    }
                }
            }
        }
        #endregion サブクラス

        /// <summary>Selvaro.Framework.XML.ListAreaのエレメント</summary>
        private XmlElement areaList;

        #region リストエリア設定XMLデータ保持リスト

        /// <summary>
        /// リストエリア設定XMLデータ保持リスト
        /// リストエリア設定XML1エリアレコードが格納される
        /// </summary>
        private List<AreaRecord> areaDataList;
        #endregion リストエリア設定XMLデータ保持リスト

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal XmlAreaList()
            : this(XmlFactory.SCType.None)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="scType">xmlのマシン種類</param>
        internal XmlAreaList(XmlFactory.SCType scType)
            : this(scType, delegate (Enum attr)
            {
                // Default checks accept every attribute and every value, so the only range check
                // left is FindAreaRecord's 1 to 150.
                return true;
            }, delegate (Enum attr, ref XmlValue xml)
            {
                return true;
            })
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="attrDelegate">属性有効/無効を調べるデレゲート</param>
        /// <param name="valueDelegate">属性値が有効か調べるデレゲート</param>
        internal XmlAreaList(IsAttributeEnabled attrDelegate, IsAttributeValueEnabled valueDelegate)
            : this(XmlFactory.SCType.None, attrDelegate, valueDelegate)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="scType">xmlのマシン種類</param>
        /// <param name="attrDelegate">属性有効/無効を調べるデレゲート</param>
        /// <param name="valueDelegate">属性値が有効か調べるデレゲート</param>
        internal XmlAreaList(XmlFactory.SCType scType, IsAttributeEnabled attrDelegate, IsAttributeValueEnabled valueDelegate)
            : base(scType, attrDelegate, valueDelegate)
        {
            // Starts empty; records are added only by SetAreaListData and CreateXmlFromString.
            areaDataList = new List<AreaRecord>();
        }
        #endregion コンストラクタ

        #region パブリックメソッド

        /// <summary>
        /// リストエリア名の取得
        /// </summary>
        /// <param name="areaNo">リストエリア番号</param>
        /// <returns>リストエリア名</returns>
        public string GetAreaName(int areaNo)
        {
            // Throws ArgumentOutOfRangeException for numbers outside 1 to 150 instead of returning
            // empty; for example 151 throws, while 150 with no record returns empty.
            AreaRecord areaRecord = FindAreaRecord(areaNo);

            if (areaRecord == null)
            {
                return string.Empty;
            }

            // validAttribute comes from the fixed table, where AreaName is always true, so a found
            // record returns its stored name.
            if (areaRecord[AreaListAttr.AreaName].validAttribute)
            {
                return areaRecord[AreaListAttr.AreaName].value.stringVal;
            }

            return string.Empty;
        }

        /// <summary>
        /// リストエリア情報の設定、正常に設定できたかを返す
        /// </summary>
        /// <param name="areaNo">リストエリア番号</param>
        /// <param name="areaListData">リストエリア情報</param>
        /// <returns>設定した結果</returns>
        public bool SetAreaListData(int areaNo, ref AreaListData areaListData)
        {
            // The number is wrapped as an int XmlValue so the base class's value check can reject
            // it before any lookup; a rejection returns false and leaves the list unchanged.
            XmlValue xmlArea = new XmlValue();

            xmlArea.valType = typeof(int);
            xmlArea.int32Val = areaNo;
            //リストエリア番号を妥当性チェック
            if (!IsAttributeEnabled(AreaListAttr.Area, ref xmlArea))
            {
                return false;
            }

            // Numbers that pass the value check but lie outside 1 to 150 still throw here.
            AreaRecord areaRecord = FindAreaRecord(areaNo);

            //見つかってなければ新規作成
            if (areaRecord == null)
            {
                // New records get the base class's IsEnabled as the shared attribute check.
                areaRecord = new AreaRecord(IsEnabled);
                areaDataList.Add(areaRecord);
            }

            // An existing record is overwritten in place, so setting the same number twice keeps
            // one record holding the latest name.
            areaRecord.AreaNo = areaNo;
            areaRecord[AreaListAttr.Area].value.int32Val = areaNo;
            // Copies whatever AreaName currently holds, which is the last value the check accepted
            // or, if none was accepted, empty.
            areaRecord[AreaListAttr.AreaName].value.stringVal = areaListData.AreaName;
            return true;
        }

        /// <summary>
        /// リストエリア情報の新規作成
        /// </summary>
        /// <returns>リストエリア情報</returns>
        public AreaListData CreateNewAreaListData()
        {
            // Binds the base class's value check, so names set on the result are validated the
            // same way as this instance's other values.
            return new AreaListData(IsValueEnabled);
        }
        #endregion パブリックメソッド

        #region プロテクトメソッド

        /// <summary>
        /// Xmlの生成
        /// </summary>
        /// <param name="doc">xmlドキュメント</param>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // 親Element(<ListArea>)を作成
            areaList = doc.CreateElement(ListArea);
            // Leaves areaList holding a newline, an empty TargetTag element and a newline;
            // CreateSetCommand rebuilds its target only when such children exist.
            AppendTargetTag(doc);
        }

        /// <summary>
        /// Parses a received XML string and appends one record per AreaRecord element whose Area
        /// attribute parses as an int. Existing records are not cleared, the number is not
        /// range-checked and duplicates are not detected, so parsing area 3 twice gives two records
        /// and lookups find the first. Elements without a numeric Area are skipped.
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader reader = null;
            int areaNo;
            AreaRecord areaRecord = null;

            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                // With no resolver, external resources referenced by the document are not fetched.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Elements are matched on Name, which includes any prefix.
                        if (AreaRecordTag == reader.Name)
                        {
                            string attr = reader.GetAttribute(Area);

                            if ((attr != null) && int.TryParse(attr, out areaNo))
                            {
                                areaRecord = new AreaRecord(IsEnabled);
                                areaRecord.AreaNo = areaNo;
                                areaRecord[AreaListAttr.Area].value.valType = typeof(int);
                                areaRecord[AreaListAttr.Area].value.int32Val = areaNo;

                                // A missing AreaName attribute leaves the name value as the
                                // AreaRecord constructor left it.
                                attr = reader.GetAttribute(AreaName);

                                if (attr != null)
                                {
                                    areaRecord[AreaListAttr.AreaName].value.valType = typeof(string);
                                    areaRecord[AreaListAttr.AreaName].value.stringVal = attr;
                                }
                                areaDataList.Add(areaRecord);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ae)
            {
                // A null xmlString surfaces as ArgumentNullException from StringReader. Each
                // failure is rethrown as G50XmlException with the original as the inner exception,
                // and records added before the failure stay in the list.
                throw new G50XmlException((string)ResourceStrings.GetString1420(), ae);
            }
            catch (XmlException xe)
            {
                throw new G50XmlException((string)ResourceStrings.GetString882(), xe);
            }
            catch (Exception e)
            {
                throw new G50XmlException((string)ResourceStrings.GetString570(), e);
            }
        }

        /// <summary>
        /// 対象Tag名を取得
        /// </summary>
        /// <returns>タグ名</returns>
        protected override string GetTargetTagName()
        {
            // The same tag names the target element that AppendTargetTag and CreateSetCommand
            // place inside ListArea.
            return TargetTag;
        }

        /// <summary>
        /// getのXmlエレメント作成
        /// </summary>
        /// <param name="doc">xmlドキュメント</param>
        /// <returns>送信するxmlエレメントのリスト</returns>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // Clears any records from an earlier set, so the get request carries only an empty
            // TargetTag element.
            areaList.RemoveAll();
            AppendTargetTag(doc);
            return new List<XmlElement>() { areaList };
        }

        /// <summary>
        /// setのXmlエレメント作成
        /// </summary>
        /// <param name="doc">xmlドキュメント</param>
        /// <returns>送信するxmlエレメントのリスト</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            XmlElement xmlAreaList = null;
            XmlElement xmlAreaRecord = null;
            XmlAttribute xmlAreaData = null;

            // A set with no records is refused with InvalidOperationException.
            if (areaDataList.Count <= 0)
            {
                throw new InvalidOperationException();
            }

            // Children left by AppendTargetTag or CreateGetCommand are discarded and the layout is
            // rebuilt, and the records are appended to the new TargetTag element held in
            // xmlAreaList.
            if (areaList.HasChildNodes)
            {
                areaList.RemoveAll();

                XmlWhitespace blankLine_Parent = doc.CreateWhitespace(Environment.NewLine);
                areaList.AppendChild(blankLine_Parent);

                xmlAreaList = doc.CreateElement(TargetTag);
                areaList.AppendChild(xmlAreaList);

                XmlWhitespace blankLine_Child = doc.CreateWhitespace(Environment.NewLine);
                areaList.AppendChild(blankLine_Child);
            }

            // Leading newline inside TargetTag so that each AreaRecord starts on its own line.
            XmlWhitespace blankLine = doc.CreateWhitespace(Environment.NewLine);
            xmlAreaList.AppendChild(blankLine);

            areaDataList.ForEach(delegate (AreaRecord areaRecord)
            {
                //<AreaRecord>からなるエレメント作成
                xmlAreaRecord = doc.CreateElement(AreaRecordTag);

                // Enumerates in table order, so Area comes before AreaName in each element's
                // attributes.
                foreach (XmlData xmlData in areaRecord)
                {
                    if (!xmlData.validAttribute)
                    {
                        continue;
                    }

                    // Attribute names come from the AreaListAttr member names, not from the Area
                    // and AreaName tag strings that CreateXmlFromString reads.
                    xmlAreaData = doc.CreateAttribute(Enum.GetName(typeof(AreaListAttr), xmlData.atttibuteType));

                    // A value whose valType is neither int nor string is appended without its
                    // Value being set.
                    if (xmlData.value.valType == typeof(int))
                    {
                        xmlAreaData.Value = xmlData.value.int32Val.ToString();
                    }
                    else if (xmlData.value.valType == typeof(string))
                    {
                        xmlAreaData.Value = xmlData.value.stringVal;
                    }

                    //<ListArea>を<AreaRecord>の子として追加
                    xmlAreaRecord.Attributes.Append(xmlAreaData);
                }

                //<ListArea>の子として<AreaRecord>を追加
                xmlAreaList.AppendChild(xmlAreaRecord);

                //子エレメント間の間隔作成
                blankLine = doc.CreateWhitespace(Environment.NewLine);
                xmlAreaList.AppendChild(blankLine);
            });

            // get and set both return the same areaList element, so each call replaces the content
            // built by the previous one.
            return new List<XmlElement>() { areaList };
        }

        #endregion プロテクトメソッド

        #region プライベートメソッド

        /// <summary>
        /// TargetTag以下の追加
        /// </summary>
        /// <param name="doc">xmlドキュメント</param>
        private void AppendTargetTag(XmlDocument doc)
        {
            // Appends a newline, an empty TargetTag element and a newline after whatever areaList
            // already holds.
            XmlWhitespace blankLin1 = doc.CreateWhitespace(Environment.NewLine);
            areaList.AppendChild(blankLin1);

            XmlElement targetTag = doc.CreateElement(TargetTag);
            areaList.AppendChild(targetTag);

            XmlWhitespace blankLine2 = doc.CreateWhitespace(Environment.NewLine);
            areaList.AppendChild(blankLine2);
        }

        /// <summary>
        /// リストエリア番号に対応するリストエリアレコードを検索
        /// </summary>
        /// <param name="areaNo">リストエリア番号</param>
        /// <returns>リストエリア番号に対応するリストエリアレコード</returns>
        private AreaRecord FindAreaRecord(int areaNo)
        {
            // Valid range is 1 to 150 inclusive; for example 0 and 151 throw, while 1 and 150 are
            // searched.
            if (areaNo < areaNoMin || areaNo > areaNoMax)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Returns the first record with that number, or null when none exists.
            return areaDataList.Find(record => record.AreaNo == areaNo);
        }
        #endregion プライベートメソッド

    }
}
