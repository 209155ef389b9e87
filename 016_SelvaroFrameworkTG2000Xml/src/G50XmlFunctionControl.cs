/*
 * Parses function-control XML into typed per-record attribute values and builds the request
 * element that asks for all function-control records. CreateXmlFromString scans the text for
 * record elements. For each one it fills a FuncRecord through the attribute table FuncRecord.datas
 * and appends it to recordList. The Get* methods then look records up by their parsed index
 * attribute and turn them into FunctionRecordValue structs or strings. CreateDataXml must run
 * before CreateGetCommand, which clears and refills the element it creates. XmlTagFunctionControl
 * takes the data element out of a message and asks its XmlFunctionControl whether it can interpret
 * the contents.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using System.Collections;
using System.IO;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary> 機能制御情報を送受信するためのクラス
    /// </summary>
    /// <remarks>GetRecordAllValues()メソッドで Enum 氏でアクセス（非推奨メソッド GetRecordStringValue() 氏はインデックスでアクセス）</remarks>
    public sealed class XmlFunctionControl : XmlBase
    {
        /// <summary>
        /// The tag names are assigned once, in the static constructor, from YFncGeneral.
        /// </summary>
        static readonly string DATA_TAG;       // 基本タグ
        static readonly string TARGET_TAG;   // 送信対象タグ
        static readonly string RECORD_TAG;   // レコード定義タグ        

        /// <summary>
        /// Request element created by CreateDataXml and reused: each CreateGetCommand call empties
        /// it and appends the target element again.
        /// </summary>
        XmlElement getCmdElement;
        /// <summary>
        /// Records in the order their elements appear in the parsed text; only CreateXmlFromString
        /// adds to it.
        /// </summary>
        List<FuncRecord> recordList;

        /// <summary>
        /// Values start at 1 and are matched against the numeric index attribute, e.g. index="9"
        /// corresponds to BACnet and index="21" to HeatPump.
        /// </summary>
        public enum Index           { Web=1, Schedule, Account, BeforeErrorData, Mail, Eco, MainteSimple, Browser, BACnet, Mainte, PeekCut, PLC, GB50aLicense,OCMeasure,BasicLicense,EnergyLicense,GB24aLicense,Interlock,TG2000 ,GB50adaBasicLicense,HeatPump};    // 機能制御定義　function.name - 機能名        
        /// <summary>
        /// Matched by name against the status attribute text; ENABLE is 0, so it is also what
        /// remains when the text names no member.
        /// </summary>
        public enum Status          { ENABLE, DISABLE, TRIAL, RESERVED }                        // 機能制御定義 function.status - 機能状態

        /// <summary>
        /// 機能制御の指定 Index 氏のレコードを "Enum", TG2000.Xml.XmlFunctionControl.Index　氏で指定した構造体の値を返す
        /// フィールドの詳細は下記　参考
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <seealso cref="XmlFunctionControl.FunctionRecordValue"/>
        public FunctionRecordValue GetRecordAllValues(Index index)
        {
            // Fields that are not filled below keep struct defaults: Index 0, Status ENABLE,
            // TimeLimit 0, Option null.
            var fncValue = new FunctionRecordValue();

            // Looks the record up by its parsed index attribute value, not by its position in
            // recordList; the first matching record is used.
            var record = GetRecord((int)index);

            if (record == null)
            {
                throw new G50XmlException("アクセスしたインデックスに該当するレコードはありません", new ArgumentOutOfRangeException());
            }

            // Every entry in FuncRecord.datas enables its attribute, so these lookups find data;
            // the null checks cover an attribute whose enablement test returns false.
            XmlData data = record[FunctionControlAttr.Index];
            if (data != null)
            {
                fncValue.Index = (Index)data.value.int32Val;
            }
            data = record[FunctionControlAttr.Status];
            if (data != null)
            {
                try
                {
                    // Enum.Parse here is case-sensitive and also accepts numeric text: "TRIAL" and
                    // "2" both give TRIAL, while "trial" throws and Status stays ENABLE after the
                    // console message.
                    fncValue.Status = (Status)Enum.Parse(typeof(Status), data.value.stringVal);
                }
                catch (ArgumentException ex)
                {
                    Console.WriteLine("Status 値 = {0} は定義されていません\n{1}", data.value.stringVal, ex.Message);
                    // Status 値は無効な値
                }
            }
            data = record[FunctionControlAttr.TimeLimit];
            if (data != null)
            {
                fncValue.TimeLimit = data.value.int32Val;
            }
            data = record[FunctionControlAttr.Option];
            if (data != null)
            {
                fncValue.Option = data.value.stringVal;
            }
            return fncValue;
        }

        /// <summary>
        /// 機能制御情報　の FunctionRecordValue 構造体の列挙子を返す
        /// フィールドの詳細は下記 FunctionRecordValue を参考
        /// </summary>
        /// <seealso cref="XmlFunctionControl.FunctionRecordValue"/>
        public IEnumerable<FunctionRecordValue> GetRecords()
        {
            // Runs lazily: each record is converted only when the caller advances, by looking it
            // up again through its index value.
            foreach (var record in recordList)
            {
                yield return GetRecordAllValues((Index)record.Index);
            }
        }
                
        /// <summary>
        ///  XML内 機能制御定義の　レコードの個数を取得
        /// </summary>
        /// <returns>機能制御レコードの個数</returns>        
        public int GetRecordCount()
        { 
            // Counts every parsed record element, including any without an index attribute, whose
            // Index stays 0.
            return recordList.Count;
        }

        /// <summary>
        /// インデックス順の機能制御 index 番目の　属性値を取得
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <exception cref="G50XmlException" > idx が機能制御存在数を超えている
        /// </exception>
        /// <returns>インデックス順の機能制御　口の属性値</returns>        
        [Obsolete("推奨されていません。明示的に型を指定する GetRecordAllValues() を使用するようにしてください。")]        
        public string GetRecordStringValue(int index, FunctionControlAttr attr)
        {
            string retStr = "";
            // index is compared with each record's parsed index attribute value, not used as a
            // list position.
            var record = GetRecord(index);

            if (record == null)
            {
                throw new G50XmlException("アクセスしたインデックスに該当するレコードはありません", new ArgumentOutOfRangeException());
                
            }
            // data is null when the attribute is not enabled for this record, and the result then
            // stays "".
            XmlData data = record[attr];
            if (data != null)
            {
                // 現状はintとint bool以外はstringので、が無難　-- しかし将来のため
                     if (data.value.valType == typeof(int))      retStr = data.value.int32Val.ToString();
                else if (data.value.valType == typeof(double))   retStr = data.value.doubleVal.ToString() ;
                else if (data.value.valType == typeof(bool))     retStr = data.value.boolVal.ToString() ;
                else                                             retStr = data.value.stringVal;
            }            
            // Example: a TimeLimit parsed as int 30 comes back as "30"; bool and double values use
            // their default ToString forms.
            return retStr;
        }
        
        /// <summary>
        /// 機能定義の情報　のリスト(Dictionary{FunctionControlAttr, string}) の列挙子を返す
        /// </summary>        
        /// <returns>機能定義の情報　リスト(Dictionary{FunctionControlAttr, string}) の列挙子</returns>       
        [Obsolete("推奨されていません。明示的に型を指定する GetRecords() を使用するようにしてください。")]
        public IEnumerator<Dictionary<FunctionControlAttr, string>> GetStringRecords()
        {
            // Builds one dictionary per record, keyed by every FunctionControlAttr member;
            // attributes that have no enabled data map to "".
            foreach (var rec in recordList)
            { 
                var retDict = new Dictionary<FunctionControlAttr, string>();
                var enumerator = Enum.GetValues(typeof(FunctionControlAttr)).GetEnumerator();

                while(enumerator.MoveNext())
                {
                    // いやだけど、仕方ない        
                    var attr = (FunctionControlAttr)enumerator.Current;

                    // Each call repeats the index lookup in recordList for the same record.
                    retDict.Add(attr, GetRecordStringValue(rec.Index, attr));
                }
                yield return retDict;                
            }
        }

        protected override void CreateDataXml(XmlDocument doc)
        {
            // Only creates the element. CreateGetCommand fills it, so this must have run first or
            // getCmdElement is null there.
            getCmdElement = doc.CreateElement(DATA_TAG);
        }
        
        /// <summary>機能制御情報を構造化する
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader reader = null;
            string tmp;
            FuncRecord recordData = null;

            try
            {                
                // StringReader throws ArgumentNullException for null input, and the first catch
                // below turns it into the "XML text is null" G50XmlException.
                reader = new XmlTextReader(new StringReader(xmlString));
                // Stops the reader from resolving external resources referenced by the text.
                reader.XmlResolver = null;
                
                while (reader.Read())
                {
                    recordData = null;

                    // Only start elements named RECORD_TAG become records; all other nodes,
                    // including end tags, are passed over while reading continues.
                    if ((reader.NodeType == XmlNodeType.Element) && (RECORD_TAG == reader.Name))
                    {
                        // Each FuncRecord constructor also overwrites the static enablement
                        // delegate shared by all records with this instance's IsEnabled.
                        recordData = new FuncRecord(this.IsEnabled);

                        // 吸い上げた機能制御ごとの属性データ
                        foreach (FuncRecord.XmlFuncRecordAttrData atItem in FuncRecord.datas)
                        {
                            // Attributes are read by the FunctionControlAttr member name, e.g.
                            // Status reads the attribute named "Status"; an absent attribute
                            // leaves the slot as it was created.
                            tmp = reader.GetAttribute(atItem.attr.ToString());

                            // Text is parsed according to the slot's declared type: index="12"
                            // becomes int 12, while non-numeric text in an int slot raises
                            // FormatException, which the last catch wraps.
                            if (null != tmp)
                            {
                                if (FunctionControlAttr.Index == atItem.attr)
                                {   // index があれば更新する
                                    // The index is kept in the Index property used by GetRecord,
                                    // in addition to the typed value set below.
                                    recordData.Index = int.Parse(tmp);
                                }
                                // データType の確認・変換処理
                                if (recordData[atItem.attr].value.valType == typeof(int))            recordData[atItem.attr].value.int32Val  = int.Parse(tmp);
                                else if (recordData[atItem.attr].value.valType == typeof(double))    recordData[atItem.attr].value.doubleVal = double.Parse(tmp);
                                else if (recordData[atItem.attr].value.valType == typeof(bool))      recordData[atItem.attr].value.boolVal   = bool.Parse(tmp);
                                else                                                                 recordData[atItem.attr].value.stringVal = tmp;
                            }
                        }
                        // Added only after all of its attributes are parsed; a parse failure ends
                        // the whole read, and records added before it remain in the list.
                        recordList.Add(recordData);     // 1 record　AE Define 単位
                    }
                }
            }
            catch (ArgumentNullException G50Ex)
            {
                throw new G50XmlException("XMLテキストが null です", G50Ex);
            }
            catch (XmlException G50Ex)
            {
                throw new G50XmlException("XMLデータ読み込みに失敗しました", G50Ex);
            }
            catch (Exception G50Ex)
            {
                // Any other failure, e.g. FormatException from int.Parse or bool.Parse, is wrapped
                // as an internal error.
                throw new G50XmlException("内部エラー", G50Ex);
            }
        }


        /// <summary>
        /// One attribute slot of a record: which attribute it is, whether it is enabled, and its
        /// typed value.
        /// </summary>
        class XmlData
        {
            public bool validAttribute;
            public FunctionControlAttr atttibuteType;
            // 可変長値　格納クラス
            public XmlValue value;
        }
        /// <summary>
        /// 機能制御情報　レコード単位
        /// </summary>
        class FuncRecord
        {
            // In construxctor Setting
            static IsAttributeEnabled AttrEnability;
            /// <summary>
            /// Returns false when no delegate has been set; because the field is static, it holds
            /// the delegate from the most recently constructed record of any instance.
            /// </summary>
            private static bool AttributeEnabled(Enum item) => AttrEnability == null ? false : AttrEnability(item);

            int index;
            List<XmlData> dataList;

            /// <summary>
            /// Creates one slot per FuncRecord.datas entry, in table order, each typed from its
            /// table entry.
            /// </summary>
            public FuncRecord(IsAttributeEnabled isEnabled)
            {                
                AttrEnability = isEnabled;
                dataList = new List<XmlData>();
                // 有効な属性をリストに詰める
                Array.ForEach(datas, 
                thisItem =>
                {
                XmlData data = new XmlData();

                data.atttibuteType = thisItem.attr;
                // Enablement comes from the table entry's own delegate, not from the isEnabled
                // argument.
                data.validAttribute = thisItem.isEnabled(thisItem.attr);

                data.value.valType = thisItem.type;
                dataList.Add(data);
                });
            }
            // foreach 文で使用
            public IEnumerator<XmlData> GetEnumerator()
            {
                foreach (var item in dataList)
                {
                    yield return item;
                }
            }
            /// <summary>機能制御属性を取得
            /// </summary>
            /// <param name="attr"></param>
            /// <returns>XmlData が返ってくる</returns>
            public XmlData this [FunctionControlAttr attr]
            {
                get {
                    // Returns the first slot for attr that is enabled, or null; callers check for
                    // null.
                    return dataList.Find(item => (item.atttibuteType == attr) && item.validAttribute ? true : false);
                }
            }            
            /// <summary>
            /// Holds the index attribute separately from its slot; it is 0 when the element had no
            /// index attribute.
            /// </summary>
            public int Index
            {
                get { return index; }
                set { index = value; }
            }

            /// <summary>
            /// Drives both slot creation and attribute parsing, so adding an entry adds a slot and
            /// a parsed attribute; every entry enables its attribute unconditionally.
            /// </summary>
            public static XmlFuncRecordAttrData[] datas = new XmlFuncRecordAttrData[]
            {
                new XmlFuncRecordAttrData( FunctionControlAttr.Index    , typeof(int)     , (item)=>true),
                new XmlFuncRecordAttrData( FunctionControlAttr.Status    , typeof(string)   , (item)=>true),
                new XmlFuncRecordAttrData( FunctionControlAttr.TimeLimit , typeof(int)     , (item)=>true),
                new XmlFuncRecordAttrData( FunctionControlAttr.Option    , typeof(string)  , (item)=>true),
            };

            /// <summary>
            /// Describes one parsed attribute: its FunctionControlAttr, the CLR type its text is
            /// parsed into, and its enablement test.
            /// </summary>
            public class XmlFuncRecordAttrData
            {
                public FunctionControlAttr attr;
                public Type type;
                public IsAttributeEnabled isEnabled;
                
                public XmlFuncRecordAttrData(FunctionControlAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }
        }

        /// <summary>
        /// Runs before any instance is used, so the tag names are set before CreateDataXml, parsing
        /// or GetTargetTagName reads them.
        /// </summary>
        static XmlFunctionControl()
        {         
            DATA_TAG = YFncGeneral.NAME_DATA;
            TARGET_TAG = YFncGeneral.NAME_FUNCTION;
            RECORD_TAG = YFncGeneral.NAME_FUNCTIONELEMENT;
        }

        /// <summary> 通常の使い方のコンストラクタ
        /// </summary>
        internal XmlFunctionControl() : this(XmlFactory.SCType.SETTING) { }

        /// <summary> 設定
        /// </summary>
        internal XmlFunctionControl(XmlFactory.SCType sct) : this(sct, (_) => true, (Enum a, ref XmlValue b) => true) { }


        /// <summary> 属性別属性値有効判定付きコンストラクタ
        /// </summary>
        /// <param name="isEnabled">属性の定義を調査する関数</param>        
        /// <param name="isValueEnabled">属性値の定義を調査する関数</param>
        internal XmlFunctionControl(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
                                :this(XmlFactory.SCType.SETTING, isEnabled, isValueEnabled ) { }

        /// <summary> タグ別属性値有効判定付きコンストラクタ
        /// </summary>
        /// <param name="isEnabled">属性の定義を調査する関数</param>
        /// <param name="isValueEnabled">属性値の定義を調査する関数</param>
        internal XmlFunctionControl(XmlFactory.SCType sct, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled) : base(sct, isEnabled, isValueEnabled)
        {         
            // Starts empty, so GetRecordCount returns 0 until CreateXmlFromString has run.
            recordList = new List<FuncRecord>();
        }


        protected override string GetTargetTagName()
        {
            return TARGET_TAG;
        }
                
        /// <summary>
        /// 取得コマンド作成(要求電文を作るのにつかう)
        /// 
        /// このXmlクラスの機能制御レコードを全部取得する
        /// 
        /// </summary>
        /// <param name="doc">XMLドキュメントのオブジェクト</param>
        /// <returns>機能制御情報取得コマンド要素のリスト</returns>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // Clearing first keeps repeated calls from piling up target elements; the result is
            // one element holding a newline and an empty target element.
            this.getCmdElement.RemoveAll();
            CreateTargetElement(doc);
            return new List<XmlElement>() { this.getCmdElement };
        }
        /// <summary>通信対象要素作成
        /// </summary>
        /// <exception cref="ArgumentNullException" >doc が null です</exception>
        void CreateTargetElement(XmlDocument doc)
        {
            System.Xml.XmlWhitespace ws = doc.CreateWhitespace(System.Environment.NewLine);
            getCmdElement.AppendChild(ws);
            getCmdElement.AppendChild(doc.CreateElement(TARGET_TAG));
        }
             
        /// <summary> インデックスを指定して、機能制御レコードを取得する
        /// </summary>        
        /// <returns>該当する機能制御レコード (なければ null)</returns>       
        FuncRecord GetRecord(int index)
        {
            // Returns the first record whose Index equals the argument, or null when none does.
            return recordList.Find(item => (item.Index == index ? true : false));
        }

        /// <summary> GetRecords で使いやすくしてある機能制御のデータ形式
        /// </summary>
        public struct FunctionRecordValue
        {
            public Index Index;         // 機能制御定義indexをEnumで
            public Status Status;       // 機能状態をEnumで
            public int TimeLimit;       // 機能制御時間
            public string Option;       // オプション文字列 (""で、 Nodata)
        }
    }
        
    /// <summary>
    /// Holds candidate XmlBase parsers, here one XmlFunctionControl, and passes a message's data
    /// contents to them until one recognizes it.
    /// </summary>
    public sealed class XmlTagFunctionControl : List<XmlBase>, IXmlType
    {
        static readonly string DATA_TAG;       // 基本タグ
        static XmlTagFunctionControl()
        {
            DATA_TAG = YFncGeneral.NAME_DATA;
        }
        /// <summary> 初期化処理
        /// </summary>
        internal XmlTagFunctionControl()
        {
            Add(new XmlFunctionControl());

        }

        /// <summary> XMLタグからXmlクラスの型をXMLから判別して返す
        /// XmlFunctionControl
        /// </summary>
        /// <remarks>解釈できるXmlクラスの型が複数ある場合は、先に見つかった型を返す。また解釈できるXmlクラスの型がわからなければ、nullを返す</remarks>
        /// <param name="xmlString">Xmlフォーマットの文字列</param>
        /// <returns>Xmlクラスの型</returns>
        public Type GetXmlType(string xmlString)
        {
            bool isType = false;
            string remainString = string.Empty;
            XmlTextReader reader = null;
            Type xmlType = null;

            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                reader.XmlResolver = null;

                // If several data elements appear, remainString holds the inner XML of the last
                // one; ReadInnerXml also moves the reader past each element it reads.
                while (reader.Read())
                {
                    if ((reader.NodeType == XmlNodeType.Element) && (DATA_TAG == reader.Name))
                    {
                        isType = true;
                        remainString = reader.ReadInnerXml();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Parse errors are swallowed above, so a data element read before an error still leads
            // to the lookup; without one the result is null.
            if (isType)
            {
                // Find stops at the first parser whose GetXmlType returns non-null, and that type
                // is left in xmlType.
                Find(item =>
                {
                    xmlType = item.GetXmlType(remainString);
                    if (xmlType != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });

                return xmlType;
            }
            else
            {
                return null;
            }
        }
    }
}
