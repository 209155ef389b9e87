/*
 * Builds and parses the alarm status list XML message: a get request holding only the target
 * element, a set request with one child element per alarm record, and the parsing of a received
 * reply into records. A fixed table of seven attributes, each with a value type, seeds a
 * per-instance template list (recvListData), whose enable flags come from the attribute filter
 * given to the constructor. AddAllValues and CreateXmlFromString both append records to
 * sendListData, each record being a list of XmlData. CreateSetCommand serializes those records,
 * and GetAllValues turns them back into AlarmStatusListValue structs. On the wire, attribute names
 * are the AlarmStatusListAttr member names and Model values are the Model member names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// ALARMSTATUSLIST XMLメッセージクラス
    /// </summary>
    public sealed class XmlAlarmStatusList : XmlBase
    {
        /// <summary>
        /// 受信リスト情報用のデータクラス
        /// </summary>
        private class XmlData
        {
            /// <summary>属性情報有効フラグ</summary>
            public Boolean validAttribute;
            /// <summary>属性型</summary>
            public AlarmStatusListAttr atttibuteType;

            /// <summary>属性値</summary>
            public XmlValue value;
        }

        /// <summary>
        /// 受信属性情報の定義
        /// </summary>
        private class XmlAlarmStatusListAttrData
        {
            /// <summary>属性型</summary>
            public AlarmStatusListAttr attr;
            /// <summary>属性値の型</summary>
            public Type type;
            /// <summary>属性情報有効判定</summary>
            public IsAttributeEnabled isEnabled;

            /// <summary>
            /// Each entry pairs an attribute with the CLR type that decides which XmlValue slot is
            /// parsed into and written from (int32Val, doubleVal, boolVal, or stringVal for any
            /// other type).
            /// </summary>
            public XmlAlarmStatusListAttrData(AlarmStatusListAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                this.attr = attr;
                this.type = type;
                this.isEnabled = isEnabled;
            }
        }

        /// <summary>警報種別</summary>
        public enum Model
        {
            /// <summary>反応槽</summary>
            IC,
            /// <summary>上記※区分けが無い場合繁用</summary>
            KIC,	    
            /// <summary>排気反応槽</summary>
            AIC,	    
            /// <summary>液供給系統</summary>
            LC,	    
            /// <summary>薬液混合装置</summary>
            FU,		   
            /// <summary>蒸留塔</summary>
            DC,		    
            /// <summary>熱媒循環装置(TG30用)</summary>
            MCt,	    
            /// <summary>熱媒循環装置(TG50以降)</summary>
            MCp,	    
            /// <summary>仕込み装置</summary>
            BU,	    
            /// <summary>加温器</summary>
            WH,	    
            /// <summary>冷却器</summary>
            CE,		    
            /// <summary>オージェ</summary>
            OC,	   
            /// <summary>オージェ等気密ドア付＋定量供給システム</summary>
            OCi,    
            /// <summary>油性開放容器</summary>
            OS,            
            /// <summary>油性密閉容器</summary>
            BC,	   
            /// <summary>汎用容器</summary>
            BS,            
            /// <summary>作製装置(グローブボックス外)</summary>
            IU,        
            /// <summary>搬送装置</summary>
            TU,	    
            /// <summary>反応制御装置</summary>
            RC,		    
            /// <summary>測定装置</summary>
            ME,            
            /// <summary>試薬容器</summary>
            CR,        
            /// <summary>ガス供給装置</summary>
            GW,        
            /// <summary>輸送/管理システム</summary>
            TR,         
            /// <summary>解析システム</summary>
            AN,        
            /// <summary>GC解析システム</summary>
            GR,             
            /// <summary>SR解析システム</summary>
            SR,             
            /// <summary>システム運転</summary>
            ST,             
            /// <summary>その他</summary>
            SC,             
            /// <summary>共通装置</summary>
            KA,
            /// <summary>未接続/未定義</summary>
            UNKNOWN,
            /// <summary>装置なし</summary>
            NONE
        }

        /// <summary>
        /// 応答用警報情報２構造体
        /// </summary>
        public struct AlarmStatusListValue
        {
            /// <summary>
            /// 装置ｱﾄﾞﾚｽ
            /// </summary>
            public Int32 Address;
            /// <summary>
            /// 警報種別
            /// </summary>
            public Model Model;
            /// <summary>
            /// 警報設置番号
            /// </summary>
            public Int32 Group;
            /// <summary>
            /// 警報設置位置名(ｳｴﾌﾞ用)
            /// </summary>
            public String GroupNameWeb;
            /// <summary>
            /// 警報識別ｺｰﾄﾞ
            /// </summary>
            public String AlarmCode;
            /// <summary>
            /// CE番号
            /// </summary>
            public Int32 CENo;
            /// <summary>
            /// CE名称
            /// </summary>
            public String CEName;
        }

        /// <summary>
        /// These alias shared XmlFactory names: the outer command element, the root target element,
        /// the per-record child element, and the wire text that stands for Model.UNKNOWN.
        /// </summary>
        private static readonly String xmlCmdListGet = XmlFactory.xmlCmdListGet;
        private static readonly String xmlTagAlarmStatusList = XmlFactory.xmlTagAlarmStatus;
        private static readonly String xmlTagAlarmStatusList2 = XmlFactory.xmlTagAlarmStatusList2;
        private static readonly String modelUnknown = XmlFactory.modelUnknown;

        // 受信リスト情報
        private List<XmlData> recvListData;

        // 送信リスト情報
        private List<List<XmlData>> sendListData;

        // 属性情報有効判定
        private static IsAttributeEnabled isEnabled;

        // 受信属性情報の定義一覧
        private static XmlAlarmStatusListAttrData[] xmlAlarmStRecvInfoArray = new XmlAlarmStatusListAttrData[]
        {
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.Address, typeof(Int32), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.Model, typeof(String), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.Group, typeof(Int32), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.GroupNameWeb, typeof(String), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.AlarmCode, typeof(String), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.CENo, typeof(Int32), attr => true),
            new XmlAlarmStatusListAttrData(AlarmStatusListAttr.CEName, typeof(String), attr => true)
        };

        #region プライベートメソッド

        /// <summary>
        /// 属性情報が有効か判定する
        /// </summary>
        /// <param name="attr">属性型</param>
        /// <returns>有効ならtrue</returns>
        private static Boolean IsEnabledAttr(Enum attr)
        {
            // With no filter assigned, every attribute counts as disabled. The filter is a static
            // field, so it holds whatever the most recently constructed instance stored.
            return isEnabled != null && isEnabled(attr);
        }

        /// <summary>
        /// コンストラクタから呼ばれる初期化
        /// </summary>
        private void Initialize()
        {
            // Both lists are created fresh for each instance; sendListData only grows afterwards,
            // through AddAllValues and CreateXmlFromString.
            sendListData = new List<List<XmlData>>();
            recvListData = new List<XmlData>();

            // This adds one template entry per table row, in table order, so recvListData always
            // has seven entries, including disabled ones. Those disabled entries stay so that the
            // indexer and the parser can still see their flags.
            Array.ForEach(xmlAlarmStRecvInfoArray, x =>
            {
                XmlData xmlData = new XmlData();
                xmlData.atttibuteType = x.attr;
                // The enable flag is fixed here, once per instance, from the instance filter
                // through IsEnabledAttr; value filtering is applied later through IsAttributeEnabled.
                xmlData.validAttribute = IsEnabledAttr(x.attr);
                // Setting the type on the value in place works because the value field is assigned
                // here without being constructed, which means XmlValue must be a value type. The
                // type chosen here steers parsing in CreateXmlFromString and formatting in
                // CreateSetCommand.
                xmlData.value.valType = x.type;
                recvListData.Add(xmlData);
            });
        }

        /// <summary>
        /// SCTypeが処理ユニットであるなら属性を追加する
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="element"></param>
        private void CreateRootElement(XmlDocument doc, XmlElement element)
        {
            // Only the three processing-unit SC types get the attribute; for any other type,
            // including None from the parameterless constructor, the target element goes out bare.
            if (this.ScType == XmlFactory.SCType.PU_OS ||
                this.ScType == XmlFactory.SCType.PU_MB ||
                this.ScType == XmlFactory.SCType.PU_AS)
            {
                // The attribute carries the enum's numeric value as decimal text, not its name.
                // CreateXmlFromString reads it back through ConvertEcType.
                Int32 scType = (int)this.ScType;

                XmlAttribute atribute = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                atribute.Value = scType.ToString();
                element.Attributes.Append(atribute);
            }
        }

        /// <summary>
        /// 警報ステータスリスト（複数要求）構築用警報情報構造体のリストの型変換を行う
        /// </summary>
        /// <param name="data"></param>
        /// <param name="alarmStatusListData"></param>
        private void ConverterToAlarmStatusListValue(List<XmlData> data, out AlarmStatusListValue alarmStatusListData)
        {
            // Fields whose attribute is disabled or absent from the record keep their defaults: 0
            // for the numbers, null for the strings, and the first Model member (IC) for Model.
            alarmStatusListData = new AlarmStatusListValue();

            foreach (XmlData item in data)
            {
                // The enable flag copied from the template is checked again here, so a record
                // built while an attribute was disabled never fills that field.
                if (!item.validAttribute)
                {
                    continue;
                }

                switch (item.atttibuteType)
                {
                    case AlarmStatusListAttr.Address:
                        alarmStatusListData.Address = item.value.int32Val;
                        break;

                    case AlarmStatusListAttr.Model:
                        // The special unknown text maps back to Model.UNKNOWN, which mirrors the
                        // mapping AddAllValues uses when it writes Model.
                        if (item.value.stringVal == modelUnknown)
                        {
                            alarmStatusListData.Model = Model.UNKNOWN;
                        }
                        else
                        {
                            try
                            {
                                // Enum.Parse is case-sensitive here, so "LC" gives Model.LC while
                                // "lc" throws. A text that matches no member also throws, and a
                                // null text raises ArgumentNullException, which derives from
                                // ArgumentException and is caught the same way.
                                alarmStatusListData.Model = (XmlAlarmStatusList.Model)Enum.Parse(typeof(Model), item.value.stringVal);
                            }
                            catch (ArgumentException ex)
                            {
                                // After a failed parse the error is only written to the console,
                                // and Model keeps its default of IC, so the record is still
                                // returned.
                                Console.WriteLine("ERROR: XmlAlarmStatusList.ConverterToAlarmStatusListValue() " + ex.Message, item.value.stringVal);
                            }
                        }
                        break;

                    case AlarmStatusListAttr.Group:
                        alarmStatusListData.Group = item.value.int32Val;
                        break;

                    case AlarmStatusListAttr.GroupNameWeb:
                        alarmStatusListData.GroupNameWeb = item.value.stringVal;
                        break;

                    case AlarmStatusListAttr.AlarmCode:
                        alarmStatusListData.AlarmCode = item.value.stringVal;
                        break;

                    case AlarmStatusListAttr.CENo:
                        alarmStatusListData.CENo = item.value.int32Val;
                        break;

                    case AlarmStatusListAttr.CEName:
                        alarmStatusListData.CEName = item.value.stringVal;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This returns the template entry for an attribute only when it is enabled, or null
        /// otherwise. AddAllValues relies on that null to drop disabled attributes without checking
        /// the flag itself.
        /// </summary>
        private XmlData this[AlarmStatusListAttr attr]
        {
            get
            {
                return recvListData.Find(a => a.atttibuteType == attr && a.validAttribute);
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// XmlAlarmStatusListのコンストラクタ
        /// </summary>
        internal XmlAlarmStatusList() : this(XmlFactory.SCType.None)
        {
        }

        /// <summary>
        /// XmlAlarmStatusListのコンストラクタ
        /// </summary>
        /// <param name="ec">装置制御(sc)</param>
        internal XmlAlarmStatusList(XmlFactory.SCType ec) : this(ec, attr => true, (Enum attr, ref XmlValue value) => true)
        {
            
        }

        /// <summary>
        /// XmlAlarmStatusListのコンストラクタ
        /// </summary>
        /// <param name="isEnabledAttr">属性情報フラグ</param>
        /// <param name="isEnabledAttrValue">属性値情報フラグ</param>
        internal XmlAlarmStatusList(IsAttributeEnabled isEnabledAttr, IsAttributeValueEnabled isEnabledAttrValue) : this(XmlFactory.SCType.None, isEnabledAttr, isEnabledAttrValue)
        {
        }

        /// <summary>
        /// XmlAlarmStatusListのコンストラクタ
        /// </summary>
        /// <param name="ec">装置制御(sc)</param>
        /// <param name="isEnabledAttr">属性情報フラグ</param>
        /// <param name="isEnabledAttrValue">属性値情報フラグ</param>
        internal XmlAlarmStatusList(XmlFactory.SCType ec, IsAttributeEnabled isEnabledAttr, IsAttributeValueEnabled isEnabledAttrValue) : base(ec, isEnabledAttr, isEnabledAttrValue)
        {
            // The filter must be stored before Initialize runs, because Initialize reads this
            // static through IsEnabledAttr to fix each template's enable flag.
            isEnabled = IsEnabled;
            Initialize();
        }
        #endregion

        #region Optionパブリックメソッド

        /// <summary>
        /// Optionの全ての情報を取得
        /// </summary>
        /// <returns></returns>
        public List<AlarmStatusListValue> GetAllValues()
        {
            // The result has one struct per stored record, in the order records were added,
            // whether they came from AddAllValues or from parsed replies. With no records it is
            // empty.
            List<AlarmStatusListValue> withReturn = new List<AlarmStatusListValue>();

            foreach (var item in sendListData)
            {
                AlarmStatusListValue asValue;
                // Each record is converted on its own, so attributes missing from one record leave
                // that struct's fields at their defaults.
                this.ConverterToAlarmStatusListValue(item, out asValue);
                withReturn.Add(asValue);
            }

            return withReturn;
        }

        /// <summary>
        /// 全ての警報情報を設定する(参照渡し)
        /// </summary>
        /// <param name="value"></param>
        /// <remarks>有効な属性情報のみ設定を行う</remarks>
        public void AddAllValues(ref AlarmStatusListValue value)
        {
            // The seven blocks below share one pattern: take the enabled template, copy its value,
            // fill in the caller's field, and let the value filter approve it. XmlValue is a value
            // type, so the template in recvListData is never changed.
            List<XmlData> setValueList = new List<XmlData>();
            {
                XmlData xmlData = this[AlarmStatusListAttr.Address];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.int32Val = value.Address;

                    // The value goes in by ref, so whatever the filter leaves in tempValue is what
                    // gets stored. When the filter returns false, only this attribute is left out
                    // of the record.
                    if (IsAttributeEnabled(AlarmStatusListAttr.Address, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.Model];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;

                    // UNKNOWN is written as the shared unknown text rather than its member name,
                    // while every other member, including NONE, is written as its name. For
                    // example, Model.CE becomes "CE".
                    if (value.Model == Model.UNKNOWN)
                    {
                        tempValue.stringVal = modelUnknown;
                    }
                    else
                    {
                        tempValue.stringVal = value.Model.ToString();
                    }

                    if (IsAttributeEnabled(AlarmStatusListAttr.Model, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.Group];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.int32Val = value.Group;

                    if (IsAttributeEnabled(AlarmStatusListAttr.Group, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.GroupNameWeb];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.stringVal = value.GroupNameWeb;

                    if (IsAttributeEnabled(AlarmStatusListAttr.GroupNameWeb, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.AlarmCode];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.stringVal = value.AlarmCode;

                    if (IsAttributeEnabled(AlarmStatusListAttr.AlarmCode, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.CENo];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.int32Val = value.CENo;

                    if (IsAttributeEnabled(AlarmStatusListAttr.CENo, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            {
                XmlData xmlData = this[AlarmStatusListAttr.CEName];

                if (xmlData != null)
                {
                    XmlValue tempValue = xmlData.value;
                    tempValue.stringVal = value.CEName;

                    if (IsAttributeEnabled(AlarmStatusListAttr.CEName, ref tempValue))
                    {
                        XmlData setXmlData = new XmlData();
                        setXmlData.atttibuteType = xmlData.atttibuteType;
                        setXmlData.validAttribute = xmlData.validAttribute;
                        setXmlData.value = tempValue;
                        setValueList.Add(setXmlData);
                    }
                }
            }

            // A record is stored only if at least one attribute survived both filters. If every
            // attribute is disabled or rejected, the call adds nothing and gives no sign of it.
            if (setValueList.Count > 0)
            {
                sendListData.Add(setValueList);
            }
        }
        #endregion
		
        #region XmlBase 実装

        /// <summary>
        /// 受信したxmlメッセージから全ての警報情報を作成する(応答用)
        /// </summary>
        /// <param name="xmlString"></param>
        public override void CreateXmlFromString(String xmlString)
        {
            // The reader walks the whole text as a stream of nodes. Only elements matter: the root
            // target element can update ScType, and each record element becomes one record.
            XmlTextReader xtr = null;

            try
            {
                xtr = new XmlTextReader(new StringReader(xmlString));
                // With the resolver cleared, the reader does not fetch external DTDs or entities
                // that the received text refers to.
                xtr.XmlResolver = null;

                while (xtr.Read())
                {
                    if (xtr.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    // 機器管理
                    if (xmlTagAlarmStatusList == xtr.Name)
                    {
                        String valSc = xtr.GetAttribute(XmlFactory.xmlAtr_Ec);
                        XmlFactory.SCType parseSc;

                        // A missing attribute or text that ConvertEcType rejects leaves ScType as
                        // it was.
                        if (valSc != null && this.ConvertEcType(valSc, out parseSc))
                        {
                            this.ScType = parseSc;
                        }
                    }
                    else if (xmlTagAlarmStatusList2 == xtr.Name)
                    {
                        List<XmlData> tempXmlDataList = new List<XmlData>();

                        XmlData tempData = null;
                        // Lookup follows the template order, and each attribute is looked up by
                        // its enum name. For example, Address="12" Model="LC" yields a two-entry
                        // record with int32Val 12 and stringVal "LC", which GetAllValues turns
                        // into Address 12 and Model.LC.
                        foreach (var item in recvListData)
                        {
                            String attr = xtr.GetAttribute(item.atttibuteType.ToString());

                            // Attributes absent from the element are skipped, so a record can hold
                            // fewer than seven entries.
                            if (attr == null)
                            {
                                continue;
                            }

                            tempData = new XmlData();
                            tempData.atttibuteType = item.atttibuteType;
                            // Disabled attributes are still parsed and stored with their false
                            // flag; GetAllValues and CreateSetCommand then skip them.
                            tempData.validAttribute = item.validAttribute;
                            tempData.value.valType = item.value.valType;

                            if (item.value.valType == typeof(Int32))
                            {
                                // A non-numeric or out-of-range value throws here. The general
                                // handler below wraps it as a parse error, and records appended
                                // before the failure stay in sendListData.
                                tempData.value.int32Val = Int32.Parse(attr);
                            }
                            else if (item.value.valType == typeof(Double))
                            {
                                tempData.value.doubleVal = Double.Parse(attr);
                            }
                            else if (item.value.valType == typeof(Boolean))
                            {
                                tempData.value.boolVal = Boolean.Parse(attr);
                            }
                            else
                            {
                                tempData.value.stringVal = attr;
                            }

                            tempXmlDataList.Add(tempData);
                        }

                        // A record element carrying none of the seven attribute names adds
                        // nothing. Parsed records are appended to any already stored, so parsing
                        // twice accumulates both sets.
                        if (tempXmlDataList.Count > 0)
                        {
                            sendListData.Add(tempXmlDataList);
                        }
                    }
                   
                }
            }
            catch (ArgumentNullException ex)
            {
                // A null input makes the StringReader constructor throw ArgumentNullException,
                // which is reported as null XML.
                throw new G50XmlException("受信したXmlは Null です", ex);
            }
            catch (XmlException ex)
            {
                // Malformed markup shows up as XmlException during Read; any other failure,
                // including number parsing, falls to the last handler.
                throw new G50XmlException("受信したXmlが不正", ex);
            }
            catch (Exception ex)
            {
                throw new G50XmlException("受信したXmlの解析エラー", ex);
            }
        }

        /// <summary>
        /// xmlに対応したXML識別子を取得する
        /// </summary>
        /// <returns>XML識別子</returns>
        protected override string GetTargetTagName()
        {
            return xmlTagAlarmStatusList;
        }

        /// <summary>
        /// 取得用xml要求メッセージをdocから作成する
        /// </summary>
        /// <param name="doc">ドキュメント</param>
        /// <returns>XmlNode</returns>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // The request is the outer command element with the target element as its only child,
            // plus the SC type attribute when CreateRootElement adds one.
            XmlElement xmlCmdListElem = doc.CreateElement(xmlCmdListGet);
            XmlElement xmlTargetElem = doc.CreateElement(xmlTagAlarmStatusList);
            this.CreateRootElement(doc, xmlTargetElem);
            xmlCmdListElem.AppendChild(xmlTargetElem);

            return new List<XmlElement>() { xmlCmdListElem };
        }

        /// <summary>
        /// 設定用xml要求メッセージをdocから作成する
        /// </summary>
        /// <param name="doc">ドキュメント</param>
        /// <returns>XmlNode</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // A set request with no records is refused outright instead of sending an empty target
            // element.
            if (this.sendListData.Count == 0)
            {
                throw new G50XmlException("設定対象の警報情報がありません", new InvalidOperationException());
            }

            XmlElement xmlCmdListElem = doc.CreateElement(xmlCmdListGet);
            XmlElement xmlTargetElem = doc.CreateElement(xmlTagAlarmStatusList);
            this.CreateRootElement(doc, xmlTargetElem);

            foreach (var item in sendListData)
            {
                // Each stored record becomes one child element under the target, in storage order,
                // with one attribute per enabled entry.
                XmlElement xmlAlarmStatusList2 = doc.CreateElement(xmlTagAlarmStatusList2);

                foreach (var innerData in item)
                {
                    if (!innerData.validAttribute)
                    {
                        continue;
                    }

                    XmlAttribute xmlAttr = doc.CreateAttribute(innerData.atttibuteType.ToString());

                    // Values are written back to text by their template type, mirroring the
                    // parsing branches in CreateXmlFromString, so a record parsed from a reply can
                    // be sent again unchanged.
                    if (innerData.value.valType == typeof(Int32))
                    {
                        xmlAttr.Value = innerData.value.int32Val.ToString();
                    }
                    else if (innerData.value.valType == typeof(Double))
                    {
                        xmlAttr.Value = innerData.value.doubleVal.ToString();
                    }
                    else if (innerData.value.valType == typeof(Boolean))
                    {
                        xmlAttr.Value = innerData.value.boolVal.ToString();
                    }
                    else
                    {
                        // A null string here is set as the attribute value as it stands; string
                        // fields the caller left unset reach this point as null.
                        xmlAttr.Value = innerData.value.stringVal;
                    }

                    xmlAlarmStatusList2.Attributes.Append(xmlAttr);
                }

                xmlTargetElem.AppendChild(xmlAlarmStatusList2);
            }

            xmlCmdListElem.AppendChild(xmlTargetElem);
            return new List<XmlElement>() { xmlCmdListElem };
        }

        #endregion
    }
}
