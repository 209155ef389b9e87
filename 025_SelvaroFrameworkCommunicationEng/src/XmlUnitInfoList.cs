/*
 * Keeps an in-memory list of unit-information records, each keyed by its Adrs number, plus one
 * list-level RequestID, and converts that list to and from XML. CreateXmlFromString parses record
 * elements into UnitInfoRecord objects whose typed XmlData slots come from the static datas table.
 * GetRecordAllValues and SetRecordAllValues copy those slots to and from the public
 * UnitInfoRecordValue struct, while the older string accessors convert through each slot's
 * valType. Every write from a caller passes through the base class's IsAttributeValueEnabled
 * check, and a refused write is dropped. CreateDataXml must run before CreateGetCommand or
 * CreateSetCommand, which clear and rebuild the shared data element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// Mnet XML 子局情報一覧
    /// </summary>
    /// <remarks>
    /// XmlUnitInfoListクラス<br />
    /// 取得・設定可能項目<br />
    /// RequestID [string]<br />
    /// Adrs [int]<br />
    /// Attr [string]<br />
    /// ModelCd [string]<br />
    /// TypeCd [string]<br />
    /// Location [string]
    /// Capa [string]
    /// Romver1 [string]
    /// Romver2 [string]
    /// SubNo [string]
    /// Mver [string]
    /// UnitType [string]
    /// ConnectInfo [string]
    /// GroupNo [int]
    /// BunkiNo [int]
    /// UnitTypeName [string]
    /// LumpMonitorEnabled [Enabled]
    /// TrendDispEnabled [Enabled]
    /// OldDispEnabled [Enabled]
    /// PreErrorDataNum [int]
    /// MonCommGene [int]
    /// ResponseCommands [string]
    /// Comment [string]
    /// </remarks>
    public sealed class XmlUnitInfoList : XmlBase
    {
        //! データ部ルートタグ名
        private static readonly string s_dataRootName = Properties.Resource.xmlUnitInfo_DataRootName;
        //! 対象タグ名
        private static readonly string s_targetName = Properties.Resource.xmlUnitInfo_Target;
        //! レコード部レコードタグ名
        private static readonly string s_recordName = Properties.Resource.xmlUnitInfo_Record;

        //! データ部
        private XmlElement m_dataElement;
        //! レコード部
        private List<UnitInfoRecord> m_records;
        //! RequestID
        private XmlData m_requestID;

        //! 子局情報一覧
        internal XmlUnitInfoList()
        {
            // Records start empty and are added only by SetRecordAllValues, SetRecordStringValue
            // or CreateXmlFromString; RequestID is held apart from the records as a single string
            // slot.
            m_records = new List<UnitInfoRecord>();
            m_requestID = new XmlData();
            m_requestID.atttibuteType = UnitInfoListAttr.RequestID;
            // validAttribute for RequestID is decided once here from the base class's IsEnabled
            // and is not re-evaluated later.
            m_requestID.validAttribute = IsEnabled(UnitInfoListAttr.RequestID);
            m_requestID.value.valType = typeof(string);
        }

        /// <summary>
        /// RequestIDの設定
        /// </summary>
        /// <param name="requestID">RequestID</param>
        public void SetRequestID(string requestID)
        {
            // When RequestID was judged disabled at construction the call returns without storing
            // anything, so the previous RequestID is what CreateTargetElement writes.
            if (m_requestID.validAttribute)
            {
                XmlValue xmlValue = new XmlValue();
                xmlValue.valType = typeof(string);
                xmlValue.stringVal = requestID;

                if (IsAttributeValueEnabled(UnitInfoListAttr.RequestID, ref xmlValue))
                {
                    // The stored RequestID changes only when IsAttributeValueEnabled accepts it, and it keeps
                    // whatever value that handler may have rewritten.
                    m_requestID.value.stringVal = xmlValue.stringVal;
                }
            }
        }

        /// <summary>
        /// 指定の子局番号の子局情報を取得する
        /// </summary>
        /// <param name="adrs">子局番号</param>
        /// <returns>指定の子局番号の子局情報</returns>
        public UnitInfoRecordValue GetRecordAllValues(int adrs)
        {
            // Every field left unset keeps the struct default: 0 for numbers, null for strings and
            // Enabled.True for the three flags, because True is the enum's first member and so has
            // the value 0.
            UnitInfoRecordValue value = new UnitInfoRecordValue();

            // Lookup is by the Adrs held in each record, not by the Adrs slot; with duplicate Adrs
            // the first record in insertion order wins.
            UnitInfoRecord record = GetRecordByAdrs(adrs);

            if (record == null)
            {
                // An unregistered Adrs is reported by wrapping ArgumentOutOfRangeException in
                // MnetXmlException rather than by returning an empty struct.
                throw new MnetXmlException(Properties.Resource.xml_Kernel, new ArgumentOutOfRangeException(Properties.Resource.error_UnregisteredAdrs));
            }

            XmlData data;

            // The indexer returns null only for an attribute that has no valid slot, and each null
            // check below then leaves the struct field at its default.
            data = record[UnitInfoListAttr.Adrs];
            if (data != null)
            {
                value.Adrs = data.value.int32Val;
            }

            data = record[UnitInfoListAttr.Attr];
            if (data != null)
            {
                value.Attr = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.ModelCd];
            if (data != null)
            {
                value.ModelCd = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.TypeCd];
            if (data != null)
            {
                value.TypeCd = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.Location];
            if (data != null)
            {
                value.Location = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.Capa];
            if (data != null)
            {
                value.Capa = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.Romver1];
            if (data != null)
            {
                value.Romver1 = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.Romver2];
            if (data != null)
            {
                value.Romver2 = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.SubNo];
            if (data != null)
            {
                value.SubNo = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.Mver];
            if (data != null)
            {
                value.Mver = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.UnitType];
            if (data != null)
            {
                value.UnitType = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.ConnectInfo];
            if (data != null)
            {
                value.ConnectInfo = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.GroupNo];
            if (data != null)
            {
                value.GroupNo = data.value.int32Val;
            }

            data = record[UnitInfoListAttr.BunkiNo];
            if (data != null)
            {
                value.BunkiNo = data.value.int32Val;
            }

            data = record[UnitInfoListAttr.UnitTypeName];
            if (data != null)
            {
                value.UnitTypeName = data.value.stringVal;
            }

            data = record[UnitInfoListAttr.LumpMonitorEnabled];
            if (data != null)
            {
                try
                {
                    // Enum.Parse with this overload is case-sensitive: the stored names "True" and
                    // "False" parse, "true" throws, and a numeric string such as "1" parses to
                    // Enabled.False.
                    value.LumpMonitorEnabled = (Enabled)Enum.Parse(typeof(Enabled), data.value.stringVal);
                }
                catch (ArgumentException ex)
                {
                    // A bad flag string, or a null one since ArgumentNullException derives from
                    // ArgumentException, is written to the console and the field stays
                    // Enabled.True; reading the rest of the record continues.
                    Console.WriteLine(Properties.Resource.error_InvalidValue + ex.Message, data.value.stringVal);
                }
            }

            data = record[UnitInfoListAttr.TrendDispEnabled];
            if (data != null)
            {
                try
                {
                    value.TrendDispEnabled = (Enabled)Enum.Parse(typeof(Enabled), data.value.stringVal);
                }
                catch (ArgumentException ex)
                {
                    Console.WriteLine(Properties.Resource.error_InvalidValue + ex.Message, data.value.stringVal);
                }
            }

            data = record[UnitInfoListAttr.OldDispEnabled];
            if (data != null)
            {
                try
                {
                    value.OldDispEnabled = (Enabled)Enum.Parse(typeof(Enabled), data.value.stringVal);
                }
                catch (ArgumentException ex)
                {
                    Console.WriteLine(Properties.Resource.error_InvalidValue + ex.Message, data.value.stringVal);
                }
            }

            data = record[UnitInfoListAttr.PreErrorDataNum];
            if (data != null)
            {
                value.PreErrorDataNum = data.value.int32Val;
            }

            data = record[UnitInfoListAttr.MonCommGene];
            if (data != null)
            {
                value.MonCommGene = data.value.int32Val;
            }

            // This entry is read without a null check; a record built from datas always holds a
            // valid ResponseCommands slot, because every predicate in that table returns true.
            data = record[UnitInfoListAttr.ResponseCommands];
            // Starting from an empty array means a stored null comes back as zero commands rather
            // than as null.
            value.ResponseCommands = new string[0];
            // Round trip with SetRecordAllValues: {"A","B"} is stored as "A,B" and split back into
            // two items, an empty array is stored as "" and comes back as one empty string, and a
            // single command "A,B" comes back as two.
            if (data.value.stringVal != null)
            {
                // コマンド名はカンマ区切りで配置される想定
                value.ResponseCommands = data.value.stringVal.Split(',');
            }

            data = record[UnitInfoListAttr.Comment];
            if (data != null)
            {
                value.Comment = data.value.stringVal;
            }

            return value;
        }

        /// <summary>
        /// レコードを取得する
        /// </summary>
        /// <returns>レコード</returns>
        public IEnumerable<UnitInfoRecordValue> GetRecords()
        {
            // Each yielded struct is a copy, so changing it does not change the stored record; to
            // change the record, pass the struct back to SetRecordAllValues.
            UnitInfoRecordValue value;
            // The iteration runs lazily over the live list, so adding a record while a caller is
            // still enumerating makes the next step throw InvalidOperationException. A record
            // whose Adrs duplicates an earlier one yields that earlier record's values.
            foreach (UnitInfoRecord record in m_records)
            {
                value = GetRecordAllValues(record.Adrs);
                yield return value;
            }
        }

        /// <summary>
        /// レコード数を取得する
        /// </summary>
        /// <returns>レコード数</returns>
        public int GetRecordCount()
        {
            // The count includes every stored record, also ones added with Adrs left at 0 by
            // SetRecordStringValue.
            return m_records.Count;
        }

        /// <summary>
        /// 指定の子局番号のレコードを設定する。
        /// 指定の子局番号が未登録の場合は、新規にレコードを追加する。
        /// </summary>
        /// <param name="adrs">子局番号</param>
        /// <param name="value">設定値</param>
        public void SetRecordAllValues(int adrs, ref UnitInfoRecordValue value)
        {
            XmlValue xmlValue;

            UnitInfoRecord record;
            // The adrs argument is used only for this lookup; afterwards the record is keyed by
            // value.Adrs, so passing adrs 5 with value.Adrs 8 moves an existing record 5 to key 8
            // once the Adrs write is accepted.
            record = GetRecordByAdrs(adrs);
            if (record == null)
            {
                // 新規
                record = new UnitInfoRecord(IsEnabled);
                // A new record is appended with Adrs 0 and all slots at their initial values; it
                // takes value.Adrs as its key below only if the Adrs write is accepted, otherwise
                // it can be found only under 0.
                m_records.Add(record);
            }

            XmlData attrData;

            attrData = record[UnitInfoListAttr.Adrs];
            if (attrData != null)
            {
                // Every field follows this pattern: copy the slot's current value so valType is
                // kept, put the new field value in, let IsAttributeValueEnabled accept or rewrite
                // it, and store the result only when it is accepted. A refused field keeps its
                // previous value.
                xmlValue = attrData.value;
                xmlValue.int32Val = value.Adrs;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Adrs, ref xmlValue))
                {
                    attrData.value.int32Val = xmlValue.int32Val;
                    // record.Adrs is the key GetRecordByAdrs searches, so it is set together with
                    // the Adrs slot to keep the two equal.
                    record.Adrs = xmlValue.int32Val;
                }
            }

            attrData = record[UnitInfoListAttr.Attr];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Attr;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Attr, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.ModelCd];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.ModelCd;
                if (IsAttributeValueEnabled(UnitInfoListAttr.ModelCd, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.TypeCd];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.TypeCd;
                if (IsAttributeValueEnabled(UnitInfoListAttr.TypeCd, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Location];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Location;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Location, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Capa];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Capa;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Capa, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Romver1];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Romver1;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Romver1, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Romver2];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Romver2;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Romver2, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.SubNo];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.SubNo;
                if (IsAttributeValueEnabled(UnitInfoListAttr.SubNo, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Mver];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Mver;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Mver, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.UnitType];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.UnitType;
                if (IsAttributeValueEnabled(UnitInfoListAttr.UnitType, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.ConnectInfo];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.ConnectInfo;
                if (IsAttributeValueEnabled(UnitInfoListAttr.ConnectInfo, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.GroupNo];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.int32Val = value.GroupNo;
                if (IsAttributeValueEnabled(UnitInfoListAttr.GroupNo, ref xmlValue))
                {
                    attrData.value.int32Val = xmlValue.int32Val;
                }
            }

            attrData = record[UnitInfoListAttr.BunkiNo];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.int32Val = value.BunkiNo;
                if (IsAttributeValueEnabled(UnitInfoListAttr.BunkiNo, ref xmlValue))
                {
                    attrData.value.int32Val = xmlValue.int32Val;
                }
            }

            attrData = record[UnitInfoListAttr.UnitTypeName];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.UnitTypeName;
                if (IsAttributeValueEnabled(UnitInfoListAttr.UnitTypeName, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.LumpMonitorEnabled];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                // Flags are stored as their names "True" or "False", the exact strings that
                // Enum.Parse in GetRecordAllValues accepts.
                xmlValue.stringVal = value.LumpMonitorEnabled.ToString();
                if (IsAttributeValueEnabled(UnitInfoListAttr.LumpMonitorEnabled, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.TrendDispEnabled];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.TrendDispEnabled.ToString();
                if (IsAttributeValueEnabled(UnitInfoListAttr.TrendDispEnabled, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.OldDispEnabled];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.OldDispEnabled.ToString();
                if (IsAttributeValueEnabled(UnitInfoListAttr.OldDispEnabled, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.PreErrorDataNum];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.int32Val = value.PreErrorDataNum;
                if (IsAttributeValueEnabled(UnitInfoListAttr.PreErrorDataNum, ref xmlValue))
                {
                    attrData.value.int32Val = xmlValue.int32Val;
                }
            }

            attrData = record[UnitInfoListAttr.MonCommGene];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.int32Val = value.MonCommGene;
                if (IsAttributeValueEnabled(UnitInfoListAttr.MonCommGene, ref xmlValue))
                {
                    attrData.value.int32Val = xmlValue.int32Val;
                }
            }

            attrData = record[UnitInfoListAttr.ResponseCommands];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                // Commands are joined with commas, so {"A","B"} becomes "A,B"; a null array is
                // stored as null, which GetRecordAllValues reads back as an empty array.
                xmlValue.stringVal = value.ResponseCommands == null ? null : string.Join(",", value.ResponseCommands);
                if (IsAttributeValueEnabled(UnitInfoListAttr.ResponseCommands, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }

            attrData = record[UnitInfoListAttr.Comment];
            if (attrData != null)
            {
                xmlValue = attrData.value;
                xmlValue.stringVal = value.Comment;
                if (IsAttributeValueEnabled(UnitInfoListAttr.Comment, ref xmlValue))
                {
                    attrData.value.stringVal = xmlValue.stringVal;
                }
            }
        }

        /// <summary>
        /// 指定の子局番号の子局情報に含まれる、指定の子局情報属性値を取得する。
        /// </summary>
        /// <param name="adrs">子局番号</param>
        /// <param name="attr">子局情報の属性値</param>
        /// <returns>指定の子局情報属性値</returns>
        [Obsolete("推奨されていません。明示的に型を指定する GetRecordAllValues() を使用するようにしてください。")]
        public string GetRecordStringValue(int adrs, UnitInfoListAttr attr)
        {
            // The empty string is returned when the record has no valid slot for attr, for example
            // for RequestID, which records never hold.
            string value = "";

            UnitInfoRecord record = GetRecordByAdrs(adrs);

            if (record == null)
            {
                throw new MnetXmlException(Properties.Resource.xml_Kernel, new ArgumentOutOfRangeException(Properties.Resource.error_UnregisteredAdrs));
            }

            XmlData data = record[attr];

            if (data != null)
            {
                // Numbers and booleans are turned into text with ToString; the flags and
                // ResponseCommands are already stored as strings and come back as stored, which
                // may be null.
                if (data.value.valType == typeof(int))
                {
                    value = data.value.int32Val.ToString();
                }
                else if (data.value.valType == typeof(double))
                {
                    value = data.value.doubleVal.ToString();
                }
                else if (data.value.valType == typeof(bool))
                {
                    value = data.value.boolVal.ToString();
                }
                else
                {
                    value = data.value.stringVal;
                }
            }

            return value;
        }

        /// <summary>
        /// レコードを取得する。
        /// </summary>
        /// <remarks>
        /// <list type="number">
        /// <item>呼出元でforeachを使用してDictionaryごとに取り出している場合、2つ例外が発生するので注意する。<br />
        /// 例外1: StringRecords中にforeachを利用する場合＠foreach内でDictionaryのデータ更新要求しているとき<br />
        /// 例外2: ""foreach文が実行している途中でインスタンスまたはXmlGenKernel.InstanceへのGenerateXml()要求しているとき</item>
        /// </list>
        /// </remarks>
        /// <returns>子局情報</returns>
        [Obsolete("推奨されていません。明示的に型を指定する GetRecords() を使用するようにしてください。")]
        public IEnumerable<Dictionary<UnitInfoListAttr, string>> GetStringRecords()
        {
            Dictionary<UnitInfoListAttr, string> value;
            // Each record yields a new dictionary with one entry per UnitInfoListAttr member,
            // RequestID included as an empty string. Values are looked up again by Adrs, so a
            // duplicate Adrs repeats the first record's values.
            foreach (UnitInfoRecord record in m_records)
            {
                value = new Dictionary<UnitInfoListAttr, string>();
                foreach (UnitInfoListAttr atrr in Enum.GetValues(typeof(UnitInfoListAttr)))
                {
                    // The outer loop runs lazily over m_records, so a setter call that adds a
                    // record while the caller is still enumerating makes the next step throw.
                    value.Add(atrr, GetRecordStringValue(record.Adrs, atrr));
                }
                yield return value;
            }
        }

        /// <summary>
        /// 指定の子局情報に含まれる、指定の子局情報属性値を設定する。<br />
        /// 指定の子局番号が未登録の場合は、新規にレコードを追加する。
        /// </summary>
        /// <remarks>
        /// <list type="number">
        /// <item>勝手にAdrsを作成してしまうため、Adrsを指定する必要あり。</item>
        /// </list>
        /// </remarks>
        /// <param name="adrs">子局番号</param>
        /// <param name="attr">子局情報の属性値</param>        
        /// <param name="value">設定値</param>
        [Obsolete("推奨されていません。明示的に型を指定する SetRecordAllValues() を使用してください。")]
        public void SetRecordStringValue(int adrs, UnitInfoListAttr attr, string value)
        {
            // Only the one named attribute is written, so a new record keeps Adrs 0 unless attr is
            // Adrs: SetRecordStringValue(7, Comment, "x") on an unregistered 7 adds a record that
            // a later lookup for 7 still cannot find.
            UnitInfoRecord record = GetRecordByAdrs(adrs);

            if (record == null)
            {
                // 新規
                record = new UnitInfoRecord(IsEnabled);
                // The record is added before the text is parsed, so a call whose text fails to
                // parse or is refused still leaves a new record with initial values.
                m_records.Add(record);
            }

            XmlData data = record[attr];

            if (data != null)
            {
                XmlValue val = new XmlValue();
                // The slot's valType picks the parser; text that does not parse, such as "abc" for
                // Adrs, is dropped without an error and the slot keeps its value.
                if (data.value.valType == typeof(int))
                {
                    int intVal;
                    if (int.TryParse(value, out intVal))
                    {
                        val.valType = typeof(int);
                        val.int32Val = intVal;
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            // The stored value is the parsed input, not any value IsAttributeValueEnabled may
                            // have written back into val.
                            data.value.int32Val = intVal;

                            // 子局情報はAdrsを子局番号として保持する
                            if (attr == UnitInfoListAttr.Adrs)
                            {
                                record.Adrs = intVal;
                            }
                        }
                    }
                }
                else if (data.value.valType == typeof(double))
                {
                    double doubleVal;
                    if (double.TryParse(value, out doubleVal))
                    {
                        val.valType = typeof(double);
                        val.doubleVal = doubleVal;
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            data.value.doubleVal = doubleVal;
                        }
                    }
                }
                else if (data.value.valType == typeof(bool))
                {
                    bool boolVal;
                    if (bool.TryParse(value, out boolVal))
                    {
                        val.valType = typeof(bool);
                        val.boolVal = boolVal;
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            data.value.boolVal = boolVal;
                        }
                    }
                }
                else
                {
                    val.valType = typeof(string);
                    val.stringVal = value;
                    if (IsAttributeValueEnabled(attr, ref val))
                    {
                        // Here too the raw argument is stored, even if the validation call rewrote
                        // val.stringVal.
                        data.value.stringVal = value;
                    }
                }
            }
        }

        /// <summary>
        /// データ部を作成する
        /// </summary>
        /// <param name="doc">XMLドキュメント</param>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // The data element is created once per document and reused; CreateGetCommand and
            // CreateSetCommand clear it before refilling it.
            m_dataElement = doc.CreateElement(s_dataRootName);
        }

        /// <summary>
        /// XML文字列から子局情報を読み込む
        /// </summary>
        /// <param name="xmlString">XML文字列</param>
        public override void CreateXmlFromString(string xmlString)
        {
            // Parsed records are appended to m_records without clearing it, so loading into a list
            // that already holds records keeps the old ones and can produce duplicate Adrs.
            XmlTextReader reader = null;
            string attrValue;
            UnitInfoRecord record = null;
            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                // A null resolver keeps the reader from fetching any external resource that the
                // XML refers to.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    record = null;
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (s_targetName == reader.Name)
                        {
                            // Only the RequestID attribute of the target element is read; a target
                            // without it leaves the current RequestID unchanged, and
                            // validAttribute is not consulted.
                            attrValue = reader.GetAttribute(UnitInfoListAttr.RequestID.ToString());
                            if (attrValue != null)
                            {
                                m_requestID.value.stringVal = attrValue;
                            }
                        }
                        if (s_recordName == reader.Name)
                        {
                            // Every record element becomes a new record; attributes listed in
                            // datas but missing from the element keep their initial slot values,
                            // and attributes not listed in datas are ignored.
                            record = new UnitInfoRecord(IsEnabled);
                            foreach (UnitInfoRecord.XmlUnitInfoRecordAttrData attrData in UnitInfoRecord.datas)
                            {
                                attrValue = reader.GetAttribute(attrData.attr.ToString());
                                if (attrValue != null)
                                {
                                    // 子局情報はAdrsを子局番号として保持する
                                    if (attrData.attr == UnitInfoListAttr.Adrs)
                                    {
                                        // int.Parse throws FormatException or OverflowException on
                                        // a bad number, which the last catch wraps as an
                                        // unexpected error; records added from earlier elements
                                        // stay in the list, the current one is not added.
                                        record.Adrs = int.Parse(attrValue);
                                    }
                                    // The conversion is chosen by the slot's valType from datas,
                                    // so the flags and ResponseCommands are kept as text.
                                    if (record[attrData.attr].value.valType == typeof(int))
                                    {
                                        record[attrData.attr].value.int32Val = int.Parse(attrValue);
                                    }
                                    else if (record[attrData.attr].value.valType == typeof(double))
                                    {
                                        record[attrData.attr].value.doubleVal = double.Parse(attrValue);
                                    }
                                    else if (record[attrData.attr].value.valType == typeof(bool))
                                    {
                                        record[attrData.attr].value.boolVal = bool.Parse(attrValue);
                                    }
                                    else
                                    {
                                        record[attrData.attr].value.stringVal = attrValue;
                                    }
                                }
                            }
                            m_records.Add(record);
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // This arises for example when xmlString is null, since StringReader rejects a
                // null string.
                throw new MnetXmlException(Properties.Resource.error_XmlArgumentNull, ex);
            }
            catch (XmlException ex)
            {
                // Malformed XML surfaces from Read as XmlException.
                throw new MnetXmlException(Properties.Resource.error_XmlParse, ex);
            }
            catch (Exception ex)
            {
                // Any other failure, number parse errors included, is wrapped as well, so callers
                // only ever see MnetXmlException from this method.
                throw new MnetXmlException(Properties.Resource.error_XmlUnexpected, ex);
            }
        }

        /// <summary>
        /// 対象タグ名を取得する
        /// </summary>
        /// <returns>対象タグ名</returns>
        protected override string GetTargetTagName()
        {
            // The same tag name is matched in CreateXmlFromString and written by
            // CreateTargetElement, so read and generated XML use one name.
            return s_targetName;
        }

        /// <summary>
        /// 取得コマンドを作成する
        /// </summary>
        /// <param name="doc">XMLドキュメント</param>
        /// <returns>データ部</returns>
        protected override XmlElement CreateGetCommand(XmlDocument doc)
        {
            // Clearing first keeps repeated calls from piling up targets; a get command carries
            // only the target element with its RequestID and no records.
            m_dataElement.RemoveAll();
            CreateTargetElement(doc);
            return m_dataElement;
        }

        /// <summary>
        /// 設定コマンドを作成する
        /// </summary>
        /// <param name="doc">XMLドキュメント</param>
        /// <returns>データ部</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // The set command is rebuilt from m_records on every call, so it reflects every value
            // accepted so far.
            m_dataElement.RemoveAll();
            XmlElement targetElement = CreateTargetElement(doc);
            XmlElement recordElement;
            XmlAttribute attribute;
            foreach (UnitInfoRecord record in m_records)
            {
                // One record element per stored record, in insertion order; with no records the
                // output holds only the target element.
                recordElement = doc.CreateElement(s_recordName);
                XmlWhitespace whitespace;
                // All slots are written as attributes in datas order, whatever their
                // validAttribute, each named by its atttibuteType.
                foreach (XmlData data in record)
                {
                    attribute = doc.CreateAttribute(data.atttibuteType.ToString());
                    if (data.value.valType == typeof(int))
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
                    recordElement.Attributes.Append(attribute);
                }
                // One newline whitespace node per record is added to the data element, while the
                // record element itself goes under the target element.
                whitespace = doc.CreateWhitespace(Environment.NewLine);
                m_dataElement.AppendChild(whitespace);
                targetElement.AppendChild(recordElement);
            }
            // The list always has exactly one entry: the whole data element holding the target and
            // its records.
            return new List<XmlElement>() { m_dataElement };
        }

        /// <summary>
        /// 対象タグを作成してデータ部に追加する
        /// </summary>
        /// <param name="doc">XMLドキュメント</param>
        /// <returns>対象タグ</returns>
        private XmlElement CreateTargetElement(XmlDocument doc)
        {
            // The leading newline and the target go straight into m_dataElement, so it has to be
            // cleared beforehand, as both command builders do.
            XmlWhitespace whitespace = doc.CreateWhitespace(Environment.NewLine);
            m_dataElement.AppendChild(whitespace);
            XmlElement targetElement = doc.CreateElement(s_targetName);
            // The attribute is named from MnetMonitorAttr.RequestID and carries the current
            // RequestID string.
            XmlAttribute attribute = doc.CreateAttribute(MnetMonitorAttr.RequestID.ToString());
            attribute.Value = m_requestID.value.stringVal;
            targetElement.Attributes.Append(attribute);
            m_dataElement.AppendChild(targetElement);
            return targetElement;
        }

        /// <summary>
        /// 指定の子局番号のレコードを取得する
        /// </summary>
        /// <param name="adrs">子局番号</param>
        /// <returns>レコード（未登録の場合はnull）</returns>
        private UnitInfoRecord GetRecordByAdrs(int adrs)
        {
            // List.Find returns the first match in insertion order or null, and callers use null
            // to choose between adding and updating a record.
            return m_records.Find(record => record.Adrs == adrs);
        }

        /// <summary>
        /// One typed attribute slot: which attribute it holds, whether it is valid, and its value,
        /// whose valType says which of the value's fields is in use.
        /// </summary>
        private sealed class XmlData
        {
            public bool validAttribute;
            public UnitInfoListAttr atttibuteType;
            public XmlValue value;
        }

        /// <summary>
        /// 子局情報のレコードクラス
        /// </summary>
        /// <remarks>
        /// 主にxmlへの出力を行うために管理しやすい形にしたクラス。
        /// </remarks>
        private sealed class UnitInfoRecord
        {

            /// <summary>
            /// 子局情報XMLの属性値を扱う構造体
            /// </summary>
            public struct XmlUnitInfoRecordAttrData
            {
                /// <summary>
                /// 属性値
                /// </summary>
                public UnitInfoListAttr attr;
                /// <summary>
                /// XmlからのSet/Get時の値の型
                /// </summary>
                public Type type;
                /// <summary>
                /// 属性値が有効かを返す
                /// </summary>
                public IsAttributeEnabled isEnabled;

                /// <summary>
                /// コンストラクタ<br />
                /// 子局情報XMLの属性値を扱う構造体
                /// </summary>
                /// <param name="attr">属性値</param>
                /// <param name="type">XmlからのSet/Get時の値の型</param>
                /// <param name="isEnabled">属性値が有効かを返す</param>
                public XmlUnitInfoRecordAttrData(UnitInfoListAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }

            /// <summary>
            /// レコード情報
            /// </summary>
            public static XmlUnitInfoRecordAttrData[] datas = new XmlUnitInfoRecordAttrData[]{
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Adrs, typeof(int),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Attr, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.ModelCd, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.TypeCd, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Location, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Capa, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Romver1, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Romver2, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.SubNo, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Mver, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.UnitType, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.ConnectInfo, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.GroupNo, typeof(int),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.BunkiNo, typeof(int),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.UnitTypeName, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.LumpMonitorEnabled, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.TrendDispEnabled, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.OldDispEnabled, typeof(string),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.PreErrorDataNum, typeof(int),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.MonCommGene, typeof(int),  x => true),
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.ResponseCommands, typeof(string),  x => true),    //Commandの項目はカンマ区切りの独自フォーマット
                    new XmlUnitInfoRecordAttrData(UnitInfoListAttr.Comment, typeof(string),  x => true),
                };

            /// <summary>
            /// Lookup key of the record, kept apart from the Adrs slot and synced with it by the
            /// setters and by CreateXmlFromString.
            /// </summary>
            private int m_adrs;
            /// <summary>
            /// One XmlData per entry of datas, in the same order, which fixes the attribute order
            /// in generated XML.
            /// </summary>
            private List<XmlData> m_records;
            private static IsAttributeEnabled m_isEnabled;

            /// <summary>
            /// Returns the first valid slot for attr, or null; since every datas predicate returns
            /// true, null comes only for attributes outside datas, such as RequestID.
            /// </summary>
            public XmlData this[UnitInfoListAttr attr]
            {
                get
                {
                    return m_records.Find(data => { return (data.atttibuteType == attr && data.validAttribute ? true : false); });
                }
            }

            /// <summary>
            /// 子局情報レコードのコンストラクタ
            /// </summary>
            public UnitInfoRecord(IsAttributeEnabled isEnabled)
            {
                m_isEnabled = isEnabled;
                m_records = new List<XmlData>();
                // Slots are built from datas: validAttribute comes from each entry's own predicate
                // and valType from its type, and valType then decides how every later read and
                // write treats the value.
                Array.ForEach<XmlUnitInfoRecordAttrData>(datas, a =>
                {
                    XmlData xmlData = new XmlData();
                    xmlData.atttibuteType = a.attr;
                    xmlData.validAttribute = a.isEnabled(a.attr);
                    xmlData.value.valType = a.type;
                    m_records.Add(xmlData);
                });
            }

            public int Adrs
            {
                get { return m_adrs; }
                set { m_adrs = value; }
            }

            /// <summary>
            /// Yields every slot, valid or not, in datas order; CreateSetCommand writes its
            /// attributes through this enumeration.
            /// </summary>
            public IEnumerator<XmlData> GetEnumerator()
            {
                foreach (var val in m_records)
                {
                    yield return val;
                }
            }
        }



        /// <summary>
        /// 子局情報一覧の有効/無効
        /// </summary>
        public enum Enabled
        {
            /// <summary>
            /// 有効
            /// </summary>
            True,
            /// <summary>
            /// 無効
            /// </summary>
            False,
        };

        /// <summary>
        /// レコード情報の構造体
        /// </summary>
        public struct UnitInfoRecordValue
        {
            //! 子局番
            public int Adrs;
            //! 属性値
            public string Attr;
            //! 型番
            public string ModelCd;
            //! 子局別符号
            public string TypeCd;
            //! 異局間距離
            public string Location;
            //! 能力値
            public string Capa;
            //! ROMバージョン1
            public string Romver1;
            //! ROMバージョン2
            public string Romver2;
            //! 子局シリアル番号
            public string SubNo;
            //! Mver
            public string Mver;
            //! 子局タイプ
            public string UnitType;
            //! 接続情報
            public string ConnectInfo;
            //! グループ番号
            public int GroupNo;
            //! 分岐番号
            public int BunkiNo;
            //! 子局タイプ名称
            public string UnitTypeName;
            //! 一括監視項目採用
            public Enabled LumpMonitorEnabled;
            //! トレンド項目採用
            public Enabled TrendDispEnabled;
            //! 測定値・その他使用状況
            public Enabled OldDispEnabled;
            //! 異常検出前の測定データ数
            public int PreErrorDataNum;
            //! 子局通信異常検知回数
            public int MonCommGene;
            //! 子局対応可能コマンド
            public string[] ResponseCommands;
            //! コメント
            public string Comment;
        };
    }
}
