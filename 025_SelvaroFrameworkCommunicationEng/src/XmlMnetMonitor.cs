/*
 * Builds and reads the XML body for command-send mail settings, which consists of a table of typed
 * attribute values plus a list of send-command records, each with DA and Data. The constructor and
 * SetMode first put the instance's IsEnabled delegate into a static field and then rebuild the
 * table, so each row's validAttribute comes from that delegate. SetMode then marks the rows its
 * mode uses, and only marked rows accept SetAllValues. Because SetMode discards earlier values, it
 * must run before the value setters. CreateSetCommand writes every valid row and every record as
 * elements, and CreateXmlFromString fills the same table and list from text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// コマンド送信メール設定/確認のXML形式メール本文を生成します。<br />
	/// このクラスで生成したXML形式テキストを <see cref="MnetXmlMail.Body"/> に設定すればメールで設定できます。
	/// </summary>
    public sealed class XmlMnetMonitor : XmlBase
	{
        #region XMLのタグ定義
        /// <summary>
        /// The three element names are read once, when the type is initialized. xmlMonitorTab names
        /// both top-level elements that CreateSetCommand builds, and it is also the element whose
        /// attributes CreateXmlFromString loads into the table.
        /// </summary>
        private static readonly string xmlMonitorTab       = (string)EncodedStrings.GetMonitorTag();
        private static readonly string xmlMonitorValueTab  = (string)EncodedStrings.GetMonitorValueTag();
        private static readonly string xmlSendCommandTab   = (string)EncodedStrings.GetSendCommandTag();
        #endregion

        #region メンバ変数
        /// <summary>
        /// Scratch element reused by CreateSetCommand. After that method returns, it holds the last
        /// element built: the second one when needValue is true, otherwise the first.
        /// </summary>
        private XmlElement xmlElement;
        /// <summary>
        /// Holds one XmlData per row of xmlMnetMonitorAttrDatas, in table order, including rows
        /// whose validAttribute is false. SetupDataStore replaces the whole list, so values stored
        /// before a SetMode call are lost.
        /// </summary>
        private List<XmlData> dataStore;
        /// <summary>
        /// Records are appended by AddRecordAllValues, SetRecordStringValue and
        /// CreateXmlFromString. SetMode does not touch this list, so records survive a mode change
        /// while attribute values do not.
        /// </summary>
        private List<SendCommandRecord> sendCommandRecord;
        /// <summary>
        /// True after construction and for the four SET-type modes, false for REFRESH and DELETE.
        /// It decides whether CreateSetCommand adds the second element, which carries the RequestID
        /// value element and the records.
        /// </summary>
        private bool needValue;
        /// <summary>
        /// The delegate IsBaseAttributeEnabled reads while SetupDataStore builds the table; each
        /// build first stores the delegate of the instance being built.
        /// </summary>
        private static new IsAttributeEnabled isAttributeEnabled;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <remarks>
        /// このクラスは、 MnetXmlMail クラスからのみコンストラクトされます。<br />
        /// コンストラクタは、内部クラスのため、内部フレームワークからのみコールされます。<br />
        /// パブリックコンストラクタはありません。このクラスを直接 new することはできません。
        /// </remarks>
		internal XmlMnetMonitor()
		{
			// Must run before SetupDataStore, because the table's delegates reach IsEnabled only
			// through this static field. If the field still held another instance's delegate, that
			// instance's rules would set validAttribute here.
			isAttributeEnabled = IsEnabled;

			// Matches the SET_NORMAL default until SetMode picks a mode.
			needValue = true;

			// 送信コマンドデータを格納するコレクション
			sendCommandRecord = new List<SendCommandRecord>();

			// Every useAttribute flag starts false here, so SetAllValues changes nothing until
			// SetMode marks attributes.
			SetupDataStore();
		}
        #endregion

        #region 公開メソッド
        /// <summary>
        /// コマンド送信メール設定のモードを変更します。<br />
        /// モード設定により、設定可能な属性が決まります。
        /// </summary>
        /// <param name="mode"><see cref="Command"/>列挙型の指定したコマンドにより、送信する属性が変化します。</param>
        /// <remarks>
        /// 特に指定がない場合のデフォルトは SET_NORMAL です。
        /// </remarks>
        public void SetMode(Command mode)
        {
            // 内部データ初期化
            isAttributeEnabled = IsEnabled;
            // The static delegate is stored again on the line above because another instance may
            // have replaced it since construction. Rebuilding the table drops every attribute
            // value set so far, but the send-command records are kept.
            SetupDataStore();

            // モードにより、使用するXMLのアトリビュートを決めます。
            MnetMonitorAttr[] attrs = SetDataStoreByMode(mode);

            // 使用するアトリビュートを指定します。
            SetUseAttribute(attrs);
        }

        /// <summary>
        ///  すべての設定値を格納された値で置き換えます。
        /// </summary>
        /// <param name="value">変更するデータ</param>
        public void SetAllValues(ref MnetMonitorValue value)
        {
            // Each attribute is handled the same way. The indexer looks it up and returns null
            // when the row is not valid. The row is skipped unless the current mode marked it.
            // Otherwise the new value goes into a copy, and only what IsAttributeValueEnabled
            // accepts is written back. Attributes are independent, so one rejected value does not
            // stop the rest.
            XmlData savedData;
            XmlValue checkValue;

            // Under REFRESH and DELETE only RequestID and Command are marked, so only the first
            // two blocks can write in those modes.
            savedData = this[MnetMonitorAttr.RequestID];
            if (savedData != null && savedData.useAttribute)
            {
                // The stored value is copied first, so its valType goes with it. IsAttributeValueEnabled can
                // then inspect or change the copy, and the stored value changes only if the check
                // passes.
                checkValue = savedData.value;
                checkValue.stringVal = value.RequestID;
                if (IsAttributeValueEnabled(MnetMonitorAttr.RequestID, ref checkValue))
                {
                    // The checked copy is stored, not the raw input, so any change IsAttributeValueEnabled made
                    // to the string is kept. A value that fails the check leaves the previous
                    // value in place.
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.Command];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                // The enum is stored as its EnumString text. For example, SET_NORMAL, SET_MONITOR
                // and both remote monitor mail modes all become "SET", while DELETE becomes
                // "DELETE".
                checkValue.stringVal = EnumStringAttribute.GetString(value.Command);
                if (IsAttributeValueEnabled(MnetMonitorAttr.Command, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            // SET_REMOTE_MONITOR_MAIL_FOR_SMTP_AUTH marks neither LocalAddress nor SmtpServer, so
            // under that mode this block and the next are skipped.
            savedData = this[MnetMonitorAttr.LocalAddress];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.LocalAddress;
                if (IsAttributeValueEnabled(MnetMonitorAttr.LocalAddress, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.SmtpServer];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SmtpServer;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SmtpServer, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.Subject];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.Subject;
                if (IsAttributeValueEnabled(MnetMonitorAttr.Subject, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            // Each address slot is its own attribute, stored and checked separately from the
            // others.
            savedData = this[MnetMonitorAttr.SendAddress1];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SendAddress1;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendAddress1, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.SendAddress2];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SendAddress2;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendAddress2, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.SendAddress3];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SendAddress3;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendAddress3, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.SendAddress4];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SendAddress4;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendAddress4, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            savedData = this[MnetMonitorAttr.SendAddress5];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.SendAddress5;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendAddress5, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            // Integer attributes use int32Val. The copy keeps the int valType from the table, so
            // IsAttributeValueEnabled sees the value with its type.
            savedData = this[MnetMonitorAttr.CommandInterval];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.CommandInterval;
                if (IsAttributeValueEnabled(MnetMonitorAttr.CommandInterval, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                }
            }

            // Only SET_NORMAL and SET_MONITOR mark LifeSpan; the two remote monitor mail modes
            // mark LifeDate in its place.
            savedData = this[MnetMonitorAttr.LifeSpan];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.LifeSpan;
                if (IsAttributeValueEnabled(MnetMonitorAttr.LifeSpan, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                }
            }

            // LifeDate is a string row in the table, so the text is stored exactly as given, with
            // no date parsing.
            savedData = this[MnetMonitorAttr.LifeDate];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.LifeDate;
                if (IsAttributeValueEnabled(MnetMonitorAttr.LifeDate, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }

            // SET_NORMAL does not mark NotifyInterval, so under that mode this block leaves the
            // stored value as it was.
            savedData = this[MnetMonitorAttr.NotifyInterval];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.NotifyInterval;
                if (IsAttributeValueEnabled(MnetMonitorAttr.NotifyInterval, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                }
            }

            savedData = this[MnetMonitorAttr.NotifyCount];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.NotifyCount;
                if (IsAttributeValueEnabled(MnetMonitorAttr.NotifyCount, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                }
            }

            savedData = this[MnetMonitorAttr.SendInterval];
            if (savedData != null && savedData.useAttribute)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.SendInterval;
                if (IsAttributeValueEnabled(MnetMonitorAttr.SendInterval, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                }
            }
        }

        /// <summary>
        ///  すべての設定値を格納された値で置き換えます。<br />
        ///  値が型にキャストできなかった場合、値は更新されません。
        /// </summary>
        /// <param name="values">変更するデータ</param>
        /// <remarks>
        ///  回避策がないため@@削除しない。<br />
        ///  モードが存在するため、すべての値を使用するメソッドを提供しておかなければ
        ///  このライブラリでXMLを作成することができなくなる。<br />
        ///  同様の理由により、Enumタイプの場合は String に変換して格納するのは不可。
        /// </remarks>
        [Obsolete("推奨されていません。明示的に型を指定する SetKeyValue() または、SetAllValues() を使用してください。")]
        public void SetStringAllValues(Dictionary<MnetMonitorAttr, string> values)
        {
            // Unlike SetAllValues, this method ignores useAttribute: any attribute whose
            // validAttribute is true can be changed, whatever the mode. The stored valType chooses
            // the parser, and text that fails to parse leaves the stored value untouched. For
            // example, for CommandInterval (int), "30" stores 30, while "3O" changes nothing.
            XmlData savedData;
            XmlValue checkValue;
            int intVal;
            double doubleVal;
            bool boolVal;

            foreach (MnetMonitorAttr key in values.Keys)
            {
                // Keys that have no valid row give null and are skipped without error.
                savedData = this[key];
                if (savedData != null)
                {
                    // The check value starts from default and only its type and the parsed value
                    // are set. IsAttributeValueEnabled sees none of the stored state.
                    checkValue = default(XmlValue);
                    // The parse target comes from the table row, not from the text, so "10" for a
                    // string attribute is stored as the string "10".
                    if (savedData.value.valType == typeof(int))
                    {
                        if (int.TryParse(values[key], out intVal))
                        {
                            checkValue.valType = typeof(int);
                            checkValue.int32Val = intVal;
                            if (IsAttributeValueEnabled(key, ref checkValue))
                            {
                                // The parsed number is stored rather than checkValue, so for int,
                                // double and bool any change IsAttributeValueEnabled makes to the
                                // copy is not kept. Only the string branch below stores the
                                // checked copy.
                                savedData.value.int32Val = intVal;
                            }
                        }
                    }
                    else if (savedData.value.valType == typeof(double))
                    {
                        if (double.TryParse(values[key], out doubleVal))
                        {
                            checkValue.valType = typeof(double);
                            checkValue.doubleVal = doubleVal;
                            if (IsAttributeValueEnabled(key, ref checkValue))
                            {
                                savedData.value.doubleVal = doubleVal;
                            }
                        }
                    }
                    else if (savedData.value.valType == typeof(bool))
                    {
                        if (bool.TryParse(values[key], out boolVal))
                        {
                            checkValue.valType = typeof(bool);
                            checkValue.boolVal = boolVal;
                            if (IsAttributeValueEnabled(key, ref checkValue))
                            {
                                savedData.value.boolVal = boolVal;
                            }
                        }
                    }
                    else
                    {
                        // Every valType other than int, double or bool falls here, which covers
                        // each string row of the table, and the text is checked as given.
                        checkValue.valType = typeof(string);
                        checkValue.stringVal = values[key];
                        if (IsAttributeValueEnabled(key, ref checkValue))
                        {
                            savedData.value.stringVal = checkValue.stringVal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 新規データを追加し、すべての設定値を格納された値で置き換えます。
        /// </summary>
        /// <param name="value">変更するデータ</param>
        public void AddRecordAllValues(ref SendCommandRecordValue value)
        {
            // A new record is appended on every call, before its values are checked. A rejected DA
            // or Data therefore still leaves a record holding its defaults in the list, and
            // records with the same DA are not merged.
            SendCommandRecord record = new SendCommandRecord(IsEnabled);
            sendCommandRecord.Add(record);

            XmlValue checkValue;
            // The record's table rows use delegates that return true, so both DA and Data are
            // valid and these lookups find a row.
            XmlData savedData = record[MnetMonitorAttr.DA];
            if (savedData != null)
            {
                checkValue = savedData.value;
                checkValue.int32Val = value.DA;
                if (IsAttributeValueEnabled(MnetMonitorAttr.DA, ref checkValue))
                {
                    savedData.value.int32Val = checkValue.int32Val;
                    // DA is kept in two places: in the XmlData that CreateSetCommand writes out,
                    // and in the DA property that GetSendCommandRecord searches. Both receive the
                    // checked value.
                    record.DA = checkValue.int32Val;
                }
            }

            savedData = record[MnetMonitorAttr.Data];
            if (savedData != null)
            {
                checkValue = savedData.value;
                checkValue.stringVal = value.Data;
                if (IsAttributeValueEnabled(MnetMonitorAttr.Data, ref checkValue))
                {
                    savedData.value.stringVal = checkValue.stringVal;
                }
            }
        }

        /// <summary>
        /// レコードのみを追加し、指定したDAに指定したアトリビュートを変更します。
        /// </summary>
        /// <param name="da">DAデバイス値が selDA と同じアトリビュートを置き換えます。</param>
        /// <param name="attr">置き換えるアトリビュート</param>
        /// <param name="value">置き換える値</param>
        /// <remarks>
        /// とりあえず実装しておくが、推奨はしない。<br />
        /// move, update のような、特定の1つの属性だけでもいいようにしたかったため追加した。
        /// レコードも、通常の入力と同様に AddRecord を利用するとほとんど同じものができるようになったので
        /// 推奨しない。
        /// </remarks>
        [Obsolete("推奨されていません。明示的に型を指定する AddRecordAllValues() を使用してください。")]
        public void SetRecordStringValue(int da, MnetMonitorAttr attr, string value)
        {
            // Find returns the first record whose DA equals da. If several records share that DA,
            // only the earliest one is changed.
            SendCommandRecord r = GetSendCommandRecord(da);
            if (r == null)
            {
                // A record created here starts with DA 0. Its DA property changes only when attr
                // is DA and the value passes the check below.
                r = new SendCommandRecord(IsEnabled);
                sendCommandRecord.Add(r);
            }

            // A record holds only DA and Data rows. Any other attr gives null and nothing is
            // stored, but a record created above stays in the list.
            XmlData data = r[attr];
            if (data != null)
            {
                XmlValue checkValue = default(XmlValue);
                if (data.value.valType == typeof(int))
                {
                    int intValue;
                    if (int.TryParse(value, out intValue))
                    {
                        checkValue.valType = typeof(int);
                        checkValue.int32Val = intValue;
                        if (IsAttributeValueEnabled(attr, ref checkValue))
                        {
                            data.value.int32Val = intValue;

                            // Keeps the DA property in step with the stored value, so later calls
                            // with the same da find this record.
                            if (attr == MnetMonitorAttr.DA)
                            {
                                r.DA = intValue;
                            }
                        }
                    }
                }
                else if (data.value.valType == typeof(double))
                {
                    double doubleValue;
                    if (double.TryParse(value, out doubleValue))
                    {
                        checkValue.valType = typeof(double);
                        checkValue.doubleVal = doubleValue;
                        if (IsAttributeValueEnabled(attr, ref checkValue))
                        {
                            data.value.doubleVal = doubleValue;
                        }
                    }
                }
                else if (data.value.valType == typeof(bool))
                {
                    bool boolValue;
                    if (bool.TryParse(value, out boolValue))
                    {
                        checkValue.valType = typeof(bool);
                        checkValue.boolVal = boolValue;
                        if (IsAttributeValueEnabled(attr, ref checkValue))
                        {
                            data.value.boolVal = boolValue;
                        }
                    }
                }
                else
                {
                    checkValue.valType = typeof(string);
                    checkValue.stringVal = value;
                    if (IsAttributeValueEnabled(attr, ref checkValue))
                    {
                        data.value.stringVal = value;
                    }
                }
            }
        }

        /// <summary>
        /// XML形式の文字列からこのクラスを初期化します。
        /// </summary>
        /// <param name="xmlString">XML文字列。</param>
        /// <remarks>
        ///  回避策がないため@@削除しない。<br />
        ///  WebなどからデバイスのXML設定ファイルや、このライブラリで生成したXMLから
        ///  復元するために必要。<br />
        /// </remarks>
        public override void CreateXmlFromString(string xmlString)
        {
            // The reader visits every node in document order, whatever the nesting, so
            // send-command elements inside the value element are reached too. Settings are merged
            // into the current table and records are appended to those already held; nothing is
            // cleared first.
            XmlTextReader reader = null;
            string attribute;
            SendCommandRecord record = null;

            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));

                while (reader.Read())
                {
                    // The record is reset on every node, so each send-command element builds a
                    // fresh record.
                    record = null;
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Values read from the monitor element are stored without IsAttributeValueEnabled. Only
                        // attributes present in the XML change, and the rest keep their current
                        // values.
                        if (reader.Name == xmlMonitorTab)
                        {
                            // Loops over every row, including rows whose validAttribute is false.
                            // Attribute names are matched by enum member name, the same names
                            // CreateSetCommand writes. Rows whose attribute is absent keep their
                            // current value.
                            foreach (XmlData data in dataStore)
                            {
                                attribute = reader.GetAttribute(data.atttibuteType.ToString());
                                if (attribute != null)
                                {
                                    if (data.value.valType == typeof(int))
                                    {
                                        // int.Parse throws on text such as "" or "abc". The
                                        // general catch below rethrows it with the parse-error
                                        // message, and attributes handled earlier in this element
                                        // stay changed.
                                        data.value.int32Val = int.Parse(attribute);
                                    }
                                    else if (data.value.valType == typeof(double))
                                    {
                                        data.value.doubleVal = double.Parse(attribute);
                                    }
                                    else if (data.value.valType == typeof(bool))
                                    {
                                        data.value.boolVal = bool.Parse(attribute);
                                    }
                                    else
                                    {
                                        data.value.stringVal = attribute;
                                    }
                                }
                            }
                        }
                        else if (reader.Name == xmlSendCommandTab)
                        {
                            // Each send-command element gets its own record. An attribute missing
                            // from the element leaves that row at its default.
                            record = new SendCommandRecord(IsEnabled);
                            foreach (var item in SendCommandRecord.datas)
                            {
                                attribute = reader.GetAttribute(item.attr.ToString());
                                if (attribute != null)
                                {
                                    if (item.attr == MnetMonitorAttr.DA)
                                    {
                                        // Sets the DA property as well as the row below, so
                                        // GetSendCommandRecord can find records loaded from XML.
                                        record.DA = int.Parse(attribute);
                                    }

                                    if (record[item.attr].value.valType == typeof(int))
                                    {
                                        record[item.attr].value.int32Val = int.Parse(attribute);
                                    }
                                    else if (record[item.attr].value.valType == typeof(double))
                                    {
                                        record[item.attr].value.doubleVal = double.Parse(attribute);
                                    }
                                    else if (record[item.attr].value.valType == typeof(bool))
                                    {
                                        record[item.attr].value.boolVal = bool.Parse(attribute);
                                    }
                                    else
                                    {
                                        record[item.attr].value.stringVal = attribute;
                                    }
                                }
                            }
                            // The record is appended even when the element carries neither DA nor
                            // Data.
                            sendCommandRecord.Add(record);
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                // StringReader throws ArgumentNullException for a null xmlString, so null input is
                // reported with the argument-null message.
                throw new MnetXmlException((string)EncodedStrings.GetArgumentNullMessage(), e);
            }
            catch (XmlException e)
            {
                // Malformed text makes reader.Read throw XmlException, which is wrapped with the
                // invalid-XML message. Values loaded before the faulty node are kept.
                throw new MnetXmlException((string)EncodedStrings.GetInvalidXmlMessage(), e);
            }
            catch (Exception e)
            {
                // Any other failure, such as FormatException or OverflowException from the Parse
                // calls, is wrapped with the parse-error message. The original exception is kept
                // as the inner exception.
                throw new MnetXmlException((string)EncodedStrings.GetParseErrorMessage(), e);
            }
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// Returns the name of the value element, the same element CreateSetCommand nests the
        /// send-command elements under.
        /// </summary>
        protected override string GetTargetTagName()
        {
            return xmlMonitorValueTab;
        }

        /// <summary>
        /// Returns one element, or two when needValue is true. The first element carries one
        /// attribute per dataStore row whose validAttribute is true, in table order. useAttribute
        /// is not consulted, so rows the mode never marked are written with whatever they hold. For
        /// example, with only RequestID and Command valid under REFRESH, the list holds one element
        /// with those two attributes.
        /// </summary>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            XmlAttribute attribute;
            List<XmlElement> top = new List<XmlElement>();

            xmlElement = doc.CreateElement(xmlMonitorTab);
            foreach (XmlData item in dataStore)
            {
                if (item.validAttribute)
                {
                    attribute = doc.CreateAttribute(item.atttibuteType.ToString());
                    // Each row is written according to its valType. Numbers use ToString with the
                    // current culture, which matches the culture-dependent Parse calls in
                    // CreateXmlFromString.
                    if (item.value.valType == typeof(int))
                    {
                        attribute.Value = item.value.int32Val.ToString();
                    }
                    else if (item.value.valType == typeof(double))
                    {
                        attribute.Value = item.value.doubleVal.ToString();
                    }
                    else if (item.value.valType == typeof(bool))
                    {
                        attribute.Value = item.value.boolVal.ToString();
                    }
                    else
                    {
                        attribute.Value = item.value.stringVal;
                    }
                    xmlElement.Attributes.Append(attribute);
                }
            }
            top.Add(xmlElement);

            // The second element starts with a newline, then holds one value element carrying
            // RequestID. The send-command elements are placed inside that value element.
            if (needValue == true)
            {
                xmlElement = doc.CreateElement(xmlMonitorTab);
                XmlWhitespace white = doc.CreateWhitespace(Environment.NewLine);
                xmlElement.AppendChild(white);
                XmlElement requestIdElement = doc.CreateElement(xmlMonitorValueTab);
                XmlAttribute requestIdAttribute = doc.CreateAttribute(MnetMonitorAttr.RequestID.ToString());
                // The lookup returns null when RequestID is not valid. In that case the RequestID
                // attribute is still appended, just without a value assigned here.
                XmlData requestIdData = this[MnetMonitorAttr.RequestID];
                if (requestIdData != null)
                {
                    requestIdAttribute.Value = requestIdData.value.stringVal;
                }
                requestIdElement.Attributes.Append(requestIdAttribute);
                xmlElement.AppendChild(requestIdElement);

                XmlElement sendCommandElement = null;
                // Each record becomes one send-command element, with DA and then Data, in the
                // record's table order.
                foreach (var item in sendCommandRecord)
                {
                    sendCommandElement = doc.CreateElement(xmlSendCommandTab);
                    foreach (var data in item)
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
                        sendCommandElement.Attributes.Append(attribute);
                    }

                    // The per-record newline goes on the outer element, after the value element,
                    // while the record element itself goes inside the value element. For example,
                    // two records give the outer element a newline, the value element, and then
                    // two newlines.
                    white = doc.CreateWhitespace(Environment.NewLine);
                    xmlElement.AppendChild(white);

                    requestIdElement.AppendChild(sendCommandElement);
                }
                top.Add(xmlElement);
            }
            return top;
        }
        #endregion



        #region プライベートメソッド

        /// <summary>
        /// 基底クラスの属性有効判定を呼び出します。
        /// </summary>
        private static bool IsBaseAttributeEnabled(Enum attr)
        {
            // Returns false while no delegate is stored. It is static because the rows of the
            // static table cannot hold a reference to an instance's IsEnabled.
            return isAttributeEnabled != null && isAttributeEnabled(attr);
        }

        /// <summary>
        /// コマンド送信メール設定属性値の初期化
        /// </summary>
        private void SetupDataStore()
        {
            // A fresh list on each call, so values from the previous table are dropped rather than
            // carried over.
            dataStore = new List<XmlData>();

            // 順序は重要なので、先にデータ格納先のコレクションを用意しておく。
            XmlData xmlData;
            // Rows are added in xmlMnetMonitorAttrDatas order, and this order fixes the attribute
            // order that CreateSetCommand writes.
            Array.ForEach(xmlMnetMonitorAttrDatas, data =>
            {
                xmlData = new XmlData();
                xmlData.atttibuteType = data.attr;
                xmlData.useAttribute = false;
                // The delegate is evaluated once, here. A later change in what IsEnabled returns
                // has no effect until the next SetupDataStore.
                xmlData.validAttribute = data.isEnabled(data.attr);
                xmlData.value.valType = data.type;
                dataStore.Add(xmlData);
            });
        }

        /// <summary>
        /// 使用可能な属性とデフォルト値の取得
        /// </summary>
        private MnetMonitorAttr[] SetDataStoreByMode(Command mode)
        {
            // Chooses the attribute list for the mode and sets needValue as a side effect. For
            // example, REFRESH gives Command and RequestID with needValue false, while SET_MONITOR
            // gives ten attributes with needValue true.
            MnetMonitorAttr[] attr = null;
            switch (mode)
            {
                case Command.SET_NORMAL:
                    attr = normalModeAttrs;
                    needValue = true;
                    break;

                case Command.SET_MONITOR:
                    attr = monitorModeAttrs;
                    needValue = true;
                    break;

                case Command.REFRESH:
                    attr = refreshModeAttrs;
                    needValue = false;
                    break;

                case Command.DELETE:
                    attr = deleteModeAttrs;
                    needValue = false;
                    break;

                case Command.SET_REMOTE_MONITOR_MAIL:
                    attr = monitorModeAttrsForRemoteMonitorMail;
                    needValue = true;
                    break;

                case Command.SET_REMOTE_MONITOR_MAIL_FOR_SMTP_AUTH:
                    attr = monitorModeAttrsForRemoteMonitorMailForSMTPAuth;
                    needValue = true;
                    break;
            }
            return attr;
        }

        /// <summary>
        /// プロパティで使用するアトリビュートを指定
        /// </summary>
        private void SetUseAttribute(MnetMonitorAttr[] attrs)
        {
            XmlData targetData;
            foreach (XmlData item in dataStore)
            {
                // Every flag is cleared first, so attributes marked by an earlier mode do not stay
                // marked.
                item.useAttribute = false;
            }

            // Marks each listed attribute through the indexer, which only returns rows whose
            // validAttribute is true.
            Array.ForEach(attrs, a =>
            {
                targetData = this[a];
                targetData.useAttribute = true;
            });
        }

        /// <summary>
        /// レコードを指定したDAで検索。
        /// </summary>
        private SendCommandRecord GetSendCommandRecord(int da)
        {
            // Returns the first record whose DA property equals da, or null when the list has
            // none.
            return sendCommandRecord.Find(delegate(SendCommandRecord record)
            {
                if (record.DA == da)
                {
                    return true;
                }
                return false;
            }
            );
        }

        /// <summary>
        /// 指定したアトリビュートの XmlData を取得
        /// </summary>
        private XmlData this[MnetMonitorAttr attr]
        {
            get
            {
                // Each attribute appears once in the table, so there is at most one match. Rows
                // with validAttribute false are treated as absent and give null.
                return dataStore.Find(delegate(XmlData data)
                {
                    if ((data.atttibuteType == attr) && (data.validAttribute == true))
                    {
                        return true;
                    }
                    return false;
                });
            }
        }
        #endregion

        #region モニタ設定別 XML アトリビュートテーブル
        /// <summary>
        /// Has sixteen rows. CommandInterval, LifeSpan, NotifyInterval, NotifyCount and
        /// SendInterval are int; the rest are string. Every row uses IsBaseAttributeEnabled, so
        /// validity always comes from the delegate held in the static field.
        /// </summary>
        private static XmlMnetMonitorAttrData[] xmlMnetMonitorAttrDatas = new XmlMnetMonitorAttrData[]
		{
            new XmlMnetMonitorAttrData(MnetMonitorAttr.RequestID,            typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.Command,              typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.LocalAddress,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SmtpServer,           typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.Subject,              typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendAddress1,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendAddress2,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendAddress3,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendAddress4,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendAddress5,         typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.CommandInterval,      typeof(int),    IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.LifeSpan,             typeof(int),    IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.LifeDate,             typeof(string), IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.NotifyInterval,       typeof(int),    IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.NotifyCount,          typeof(int),    IsBaseAttributeEnabled),
            new XmlMnetMonitorAttrData(MnetMonitorAttr.SendInterval,         typeof(int),    IsBaseAttributeEnabled)
        };

        /// <summary>
        /// Marks nine attributes for SET_NORMAL. The order of the array does not affect output,
        /// because CreateSetCommand follows the table order.
        /// </summary>
        private MnetMonitorAttr[] normalModeAttrs = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID,
            MnetMonitorAttr.LocalAddress,
            MnetMonitorAttr.SmtpServer,
            MnetMonitorAttr.SendAddress1,
            MnetMonitorAttr.Subject,
            MnetMonitorAttr.SendInterval,
            MnetMonitorAttr.CommandInterval,
            MnetMonitorAttr.LifeSpan
        };

        /// <summary>
        /// Marks the SET_NORMAL attributes plus NotifyInterval.
        /// </summary>
        private MnetMonitorAttr[] monitorModeAttrs = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID,
            MnetMonitorAttr.LocalAddress,
            MnetMonitorAttr.SmtpServer,
            MnetMonitorAttr.SendAddress1,
            MnetMonitorAttr.Subject,
            MnetMonitorAttr.SendInterval,
            MnetMonitorAttr.CommandInterval,
            MnetMonitorAttr.LifeSpan,
            MnetMonitorAttr.NotifyInterval
        };

        /// <summary>
        /// Marks the SET_MONITOR attributes, with LifeDate in place of LifeSpan.
        /// </summary>
        private MnetMonitorAttr[] monitorModeAttrsForRemoteMonitorMail = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID,
            MnetMonitorAttr.LocalAddress,
            MnetMonitorAttr.SmtpServer,
            MnetMonitorAttr.SendAddress1,
            MnetMonitorAttr.Subject,
            MnetMonitorAttr.SendInterval,
            MnetMonitorAttr.CommandInterval,
            MnetMonitorAttr.LifeDate,
            MnetMonitorAttr.NotifyInterval
        };

        /// <summary>
        /// Marks the remote monitor mail attributes minus LocalAddress and SmtpServer.
        /// </summary>
        private MnetMonitorAttr[] monitorModeAttrsForRemoteMonitorMailForSMTPAuth = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID,
            MnetMonitorAttr.SendAddress1,
            MnetMonitorAttr.Subject,
            MnetMonitorAttr.SendInterval,
            MnetMonitorAttr.CommandInterval,
            MnetMonitorAttr.LifeDate,
            MnetMonitorAttr.NotifyInterval
        };

        /// <summary>
        /// Only the request identifier and the command text are used.
        /// </summary>
        private MnetMonitorAttr[] refreshModeAttrs = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID
        };

        /// <summary>
        /// Same two attributes as refresh. The two modes differ only in the Command text that
        /// SetAllValues stores.
        /// </summary>
        private MnetMonitorAttr[] deleteModeAttrs = new MnetMonitorAttr[] {
            MnetMonitorAttr.Command,
            MnetMonitorAttr.RequestID
        };

        /// <summary>
        /// One table row. useAttribute gates SetAllValues, validAttribute gates the indexers and
        /// the attributes CreateSetCommand writes, and value holds the typed value along with its
        /// valType.
        /// </summary>
        private class XmlData
        {
            public bool useAttribute;
            public bool validAttribute;
            public MnetMonitorAttr atttibuteType;
            public XmlValue value;
        }

        /// <summary>
        /// モニタ設定属性テーブルの取得
        /// </summary>
        private class XmlMnetMonitorAttrData
        {
            /// <summary>
            /// One row of the static attribute table: the attribute, its value type, and the
            /// predicate that sets validAttribute.
            /// </summary>
            public MnetMonitorAttr attr;
            public Type type;
            public IsAttributeEnabled isEnabled;

            public XmlMnetMonitorAttrData(MnetMonitorAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                this.attr = attr;
                this.type = type;
                this.isEnabled = isEnabled;
            }
        }
        #endregion

        #region 送信コマンドデータ定義用クラス
        /// <summary>
        /// 送信データレコード用の構造体
        /// </summary>
        public struct SendCommandRecordValue
        {
            /// <summary>
            /// DAデバイス値
            /// </summary>
            public int DA;
            /// <summary>
            /// DAデバイス値に指定するデータ
            /// </summary>
            public string Data;
        }

        /// <summary>
        /// 送信コマンドデータのクラス
        /// </summary>
        private sealed class SendCommandRecord
        {
            /// <summary>
            /// Mirrors the DA row's value and is used for lookups by GetSendCommandRecord.
            /// </summary>
            private int da;
            private List<XmlData> metaData;
            /// <summary>
            /// Shared by every record, and each construction overwrites it with the delegate it was
            /// given.
            /// </summary>
            private static IsAttributeEnabled isAttributeEnabled;
            private static bool IsRecordAttributeEnabled(Enum a)
            {
                return isAttributeEnabled != null && isAttributeEnabled(a);
            }

            /// <summary>
            /// Builds the DA and Data rows from datas, with validity taken from each row's own
            /// delegate.
            /// </summary>
            public SendCommandRecord(IsAttributeEnabled isEnabled)
            {
                isAttributeEnabled = isEnabled;
                metaData = new List<XmlData>();
                XmlData xmlData;
                Array.ForEach(datas, data =>
                   {
                       xmlData = new XmlData();
                       xmlData.atttibuteType = data.attr;
                       xmlData.validAttribute = data.isEnabled(data.attr);
                       xmlData.value.valType = data.type;
                       metaData.Add(xmlData);
                   });
            }

            /// <summary>
            /// Returns the valid row for attr, or null for any attribute other than DA or Data.
            /// </summary>
            public XmlData this[MnetMonitorAttr attr]
            {
                get
                {
                    return metaData.Find(delegate(XmlData data)
                    {
                        if ((data.atttibuteType == attr) && (data.validAttribute == true))
                        {
                            return true;
                        }
                        return false;
                    }
                    );
                }
            }
            /// <summary>
            /// Plain accessor. Setting it does not change the DA row's value, so callers in this
            /// class set both.
            /// </summary>
            public int DA
            {
                get { return da; }
                set { da = value; }
            }

            /// <summary>
            ///  列挙型を使用したループ
            /// </summary>
            public IEnumerator<XmlData> GetEnumerator()
            {
                // Yields every row, valid or not, in table order. Having GetEnumerator lets
                // CreateSetCommand loop over a record with foreach.
                foreach (XmlData item in metaData)
                {
                    yield return item;
                }
            }

            #region 送信コマンドデータ属性テーブル
            /// <summary>
            /// Both predicates return true, so DA and Data are valid in every record whatever
            /// delegate the constructor received.
            /// </summary>
            public static XmlSendCommandRecordAttrData[] datas = new XmlSendCommandRecordAttrData[] {
            new XmlSendCommandRecordAttrData(MnetMonitorAttr.DA,   typeof(int), a => true),
            new XmlSendCommandRecordAttrData(MnetMonitorAttr.Data, typeof(string), a => true),
            };

            /// <summary>
            /// One record table row: the attribute, its value type, and its validity predicate.
            /// </summary>
            public struct XmlSendCommandRecordAttrData
            {
                public MnetMonitorAttr attr;
                public Type type;
                public IsAttributeEnabled isEnabled;

                public XmlSendCommandRecordAttrData(MnetMonitorAttr attr, Type type, IsAttributeEnabled isEnabled)
                {
                    this.attr = attr;
                    this.type = type;
                    this.isEnabled = isEnabled;
                }
            }
            #endregion
        }
        #endregion

        #region コンテンツ属性(enumでなく、string)
        /// <summary>
        /// The EnumString text is what SetAllValues stores for the Command attribute, so four of
        /// the six modes produce "SET" and differ only in which attributes they mark.
        /// </summary>
        public enum Command
        {
            [EnumString("SET")]
            SET_NORMAL,
            [EnumString("SET")]
            SET_MONITOR,
            [EnumString("REFRESH")]
            REFRESH,
            [EnumString("DELETE")]
            DELETE,
            [EnumString("SET")]
            SET_REMOTE_MONITOR_MAIL,
            [EnumString("SET")]
            SET_REMOTE_MONITOR_MAIL_FOR_SMTP_AUTH,
        }
        #endregion

        #region 設定値アトリビュートtable
        /// <summary>
        /// Mail データ値。
        /// </summary>
        public struct MnetMonitorValue
        {
            public string RequestID;
            /// <summary>
            /// Converted to its EnumString text when stored, not to the member name.
            /// </summary>
            public Command Command;
            public string LocalAddress;
            public string SmtpServer;
            public string Subject;
            public string SendAddress1;
            public string SendAddress2;
            public string SendAddress3;
            public string SendAddress4;
            public string SendAddress5;
            /// <summary>
            /// The int fields are stored as int32Val. The remaining fields are copied into
            /// stringVal as they are.
            /// </summary>
            public int CommandInterval;
            public int LifeSpan;
            public string LifeDate;
            public int NotifyInterval;
            public int NotifyCount;
            public int SendInterval;
        }
        #endregion

        #region 属性の有効状態を取得するメソッド群

        /// <summary>
        /// Matches the IsAttributeEnabled shape, taking an Enum and returning bool. Every attribute
        /// not listed, and LifeDate, NotifyInterval and NotifyCount, give false.
        /// </summary>
        public static bool IsAttributeEnabledMnetMonitorForSetNormal(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.SendInterval:
                // DA and Data are record attributes, and this predicate accepts them as well.
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return true;
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.NotifyCount:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Same as the SET_NORMAL predicate, but NotifyInterval is also accepted.
        /// </summary>
        public static bool IsAttributeValueEnabledMnetMonitorForSetMonitor(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.SendInterval:
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return true;
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyCount:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Accepts LifeDate instead of LifeSpan, and NotifyInterval as well. NotifyCount is
        /// rejected.
        /// </summary>
        public static bool IsAttributeValueEnabledMnetMonitorForRemoteMonitorMail(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.SendInterval:
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return true;
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.NotifyCount:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Same as the remote monitor mail predicate, but LocalAddress and SmtpServer are rejected.
        /// </summary>
        public static bool IsAttributeValueEnabledMnetMonitorForRemoteMonitorMailForSMTPAuth(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.SendInterval:
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return true;
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.NotifyCount:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Only RequestID and Command give true; every other attribute, including DA and Data,
        /// gives false.
        /// </summary>
        public static bool IsAttributeValueEnabledMnetMonitorForRefresh(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                    return true;
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.NotifyCount:
                case MnetMonitorAttr.SendInterval:
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Identical in result to the refresh predicate: only RequestID and Command give true.
        /// </summary>
        public static bool IsAttributeValueEnabledMnetMonitorForDelete(Enum attr)
        {
            switch ((MnetMonitorAttr)attr)
            {
                case MnetMonitorAttr.RequestID:
                case MnetMonitorAttr.Command:
                    return true;
                case MnetMonitorAttr.LocalAddress:
                case MnetMonitorAttr.SmtpServer:
                case MnetMonitorAttr.Subject:
                case MnetMonitorAttr.SendAddress1:
                case MnetMonitorAttr.SendAddress2:
                case MnetMonitorAttr.SendAddress3:
                case MnetMonitorAttr.SendAddress4:
                case MnetMonitorAttr.SendAddress5:
                case MnetMonitorAttr.CommandInterval:
                case MnetMonitorAttr.LifeSpan:
                case MnetMonitorAttr.LifeDate:
                case MnetMonitorAttr.NotifyInterval:
                case MnetMonitorAttr.NotifyCount:
                case MnetMonitorAttr.SendInterval:
                case MnetMonitorAttr.DA:
                case MnetMonitorAttr.Data:
                    return false;
            }
            return false;
        }
        #endregion
    }
}
