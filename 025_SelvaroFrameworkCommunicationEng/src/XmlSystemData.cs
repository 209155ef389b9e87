/*
 * Keeps a per-instance list of system-data entries, one for each row of the static
 * xmlSystemDataAttrDataList table. Each entry holds a declared type, a typed value, a
 * model-validity flag and an in-use flag, and the list is turned into mscml:SYSTEMDATA get and set
 * elements and read back from responses. SetMode rebuilds the list and switches on one attribute
 * group. CreateGetCommand then asks for each selected, valid attribute with "*",
 * CreateXmlFromString stores what the response carries and marks the rest unused, and GetAllValues
 * copies the result into a SystemDataValue struct. For writing, SetAllValues copies struct fields
 * into the selected entries through the base value check, and CreateSetCommand emits them. Model
 * validity comes from a static delegate shared by all instances, which is stored and used under
 * one lock on every rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// システム情報を制御するクラスです。
    /// </summary>
    public sealed class XmlSystemData : XmlBase
    {
        #region XmlDefinition

        /// <summary>
        /// Qualified element name used in three places: CreateDataXml creates the request element
        /// with it, CreateXmlFromString compares it with reader.Name, which includes the prefix,
        /// and GetTargetTagName hands it to the base class. A response element with another prefix,
        /// such as x:SYSTEMDATA, is therefore not matched.
        /// </summary>
        private static readonly string XML = "mscml:SYSTEMDATA";

        #endregion

        /// <summary>
        /// XML要素
        /// </summary>
        private XmlElement Xml;

        /// <summary>
        /// XML項目情報のリスト
        /// </summary>
        private List<XmlData> xmlDataList;

        /// <summary>
        /// 対象機種において属性が有効かどうかを判断する関数
        /// </summary>
        private static IsAttributeEnabled enabled;

        /// <summary>
        /// enabled の設定とタグ属性構築を排他するためのロック
        /// </summary>
        private static readonly object enabledLock = new object();

        /// <summary>
        /// 対象機種において属性が有効かどうか判断して返します
        /// </summary>
        /// <param name="attr">対象attribute</param>
        /// <returns>有効な場合はtrue</returns>
        private static bool isEnabled(Enum attr)
        {
            // Returns false while no delegate has been stored, so every table row that forwards
            // here counts as invalid until a constructor or AddTagAttribute has set enabled. The
            // delegate read here is whichever instance stored it last. That is why AddTagAttribute
            // stores it and evaluates all rows inside one lock.
            return enabled != null && enabled(attr);
        }

        #region Class

        /// <summary>
        /// XML項目情報を保持する構造体
        /// </summary>
        private class XmlData
        {
            /// <summary>
            /// 属性が有効かどうか
            /// </summary>
            public bool useAttribute;

            /// <summary>
            /// 対象機種において属性が有効かどうか
            /// </summary>
            public bool validAttribute;

            /// <summary>
            /// XML属性型
            /// </summary>
            public SystemDataAttr atttibuteType;

            /// <summary>
            /// 値
            /// </summary>
            public XmlValue value;
        }

        /// <summary>
        /// XML属性の有効/無効条件情報を保持する構造体
        /// </summary>
        private class XmlSystemDataAttrData
        {
            /// <summary>
            /// タグ属性
            /// </summary>
            public SystemDataAttr attr;
            /// <summary>
            /// タグ属性値の型
            /// </summary>
            public Type type;
            /// <summary>
            /// タグ属性の有効/無効を検出する関数
            /// </summary>
            public IsAttributeEnabled isEnabled;

            /// <summary>
            /// A table row pairs an attribute with the type its value is parsed and formatted as,
            /// and with a validity test. Only typeof(string) and typeof(int) occur in the table,
            /// and the test runs once per rebuild in AddTagAttribute.
            /// </summary>
            public XmlSystemDataAttrData(SystemDataAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                this.attr = attr;
                this.type = type;
                // The test is only stored here, not called. A row that forwards to
                // XmlSystemData.isEnabled therefore sees whatever delegate is current when
                // AddTagAttribute runs, not the one that existed when the static table was
                // initialised.
                this.isEnabled = isEnabled;
            }
        }

        #endregion

        /// <summary>
        /// XMLメンバー変数初期化
        /// </summary>
        internal XmlSystemData() : this(XmlFactory.SCType.AG) { }
        /// <summary>
        /// XMLメンバー変数初期化
        /// </summary>
        internal XmlSystemData(XmlFactory.SCType type)
            : this(type, (attr =>
            {
                // Accept-all attribute test that the four-argument constructor hands to the base
                // class as isEnabled. What base.IsEnabled reports later, once it is stored in the
                // static enabled, is up to the base class.
                return true;
            }),
                           ((Enum attr, ref XmlValue value) =>
                           {
                               // Accept-all value check passed as isValueEnabled; it returns true
                               // and leaves the ref value unchanged.
                               return true;
                           })
                  )
        { }
        /// <summary>
        /// XMLメンバー変数初期化
        /// </summary>
        internal XmlSystemData(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            : this(XmlFactory.SCType.AG, isEnabled, isValueEnabled) { }
        /// <summary>
        /// XMLメンバー変数初期化
        /// </summary>
        /// <param name="type">SCの機種情報</param>
        internal XmlSystemData(XmlFactory.SCType type, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            : base(type, isEnabled, isValueEnabled)
        {
            // The static delegate must be set before AddTagAttribute runs, because the entries in
            // xmlSystemDataAttrDataList call isEnabled while the list is built. The field is
            // static, so it is shared by every instance. Each rebuild stores its own instance's
            // delegate again under a lock, so validity follows the instance being rebuilt.
            enabled = base.IsEnabled;
            // タグ属性を追加
            AddTagAttribute();
        }

        #region SystemInfo

        // SystemInfo 属性
        private SystemDataAttr[] attrsSystemInfo =
        {
            SystemDataAttr.LocationID,
            SystemDataAttr.Name,
            SystemDataAttr.Number,
            SystemDataAttr.Version,
            SystemDataAttr.Model,
            SystemDataAttr.MnetAdrs,
            SystemDataAttr.KaAdrs,
        };

        #endregion

        #region TempUnit

        // TempUnit 属性
        private SystemDataAttr[] attrsTempUnit =
        {
            SystemDataAttr.TempUnit,
        };

        #endregion

        #region MctMeasureTrend

        // MctMeasureTrend 属性
        private SystemDataAttr[] attrsMctMeasureTrend =
        {
            SystemDataAttr.DecimalPoint,
            SystemDataAttr.CSVSeparator,
            SystemDataAttr.TrendInterval,
        };

        #endregion

        #region EnergySystem

        // EnergySystem 属性
        private SystemDataAttr[] attrsEnergySystem =
        {
            SystemDataAttr.IPPowerCount,
            SystemDataAttr.PortPowerCount,
            SystemDataAttr.WhmNo,
            SystemDataAttr.IPDemand,
            SystemDataAttr.PortDemand,
            SystemDataAttr.DemandUnit,
            SystemDataAttr.MCpAdrs,
            SystemDataAttr.IPDemandG50,
        };

        #endregion

        #region OutTempInterlockSensor

        // OutTempInterlockSensor 属性
        private SystemDataAttr[] attrsOutTempInterlockSensor =
        {
            SystemDataAttr.OutTempAdrs,
        };

        #endregion

        #region EcInfo

        // EcInfo 属性
        private SystemDataAttr[] attrsEcInfo =
        {
            SystemDataAttr.UseEc,
            SystemDataAttr.IPEc1,
            SystemDataAttr.IPEc2,
            SystemDataAttr.IPEc3,
            SystemDataAttr.VersionEc1,
            SystemDataAttr.VersionEc2,
            SystemDataAttr.VersionEc3,
            SystemDataAttr.VersionDbEc1,
            SystemDataAttr.VersionDbEc2,
            SystemDataAttr.VersionDbEc3,
            SystemDataAttr.MnetAdrsEc1,
            SystemDataAttr.MnetAdrsEc2,
            SystemDataAttr.MnetAdrsEc3,
            SystemDataAttr.KaAdrsEc1,
            SystemDataAttr.KaAdrsEc2,
            SystemDataAttr.KaAdrsEc3,
            SystemDataAttr.VersionDb,
        };

        #endregion

        #region MnetStatus

        // MnetStatus 属性
        private SystemDataAttr[] attrsMnetStatus =
        {
            SystemDataAttr.MnetStatus,
            SystemDataAttr.MnetStatusEc1,
            SystemDataAttr.MnetStatusEc2,
            SystemDataAttr.MnetStatusEc3,
        };

        #endregion

        #region IoNotify

        // IoNotify 属性
        private SystemDataAttr[] attrsIoNotify =
        {
            SystemDataAttr.IPIoNotify,
            SystemDataAttr.PortIoNotify,
        };

        #endregion

        #region MainteMode

        // MainteMode 属性
        private SystemDataAttr[] attrsMainteMode =
        {
            SystemDataAttr.LocationID,
            SystemDataAttr.Name,
            SystemDataAttr.Model,
            SystemDataAttr.Number,
            SystemDataAttr.Version,
            SystemDataAttr.SubnetMaskLan,
            SystemDataAttr.GwLan,
            SystemDataAttr.MacAddress,
            SystemDataAttr.MnetAdrs,
            SystemDataAttr.LocalAddress,
            SystemDataAttr.SmtpServer,
            SystemDataAttr.PopInterval,
            SystemDataAttr.PopIntervalMin,
            SystemDataAttr.KaAdrs,
            SystemDataAttr.Prohibit,
            SystemDataAttr.External,
        };

        #endregion

        #region SMTPAuth

        // SMTPAuth 属性
        private SystemDataAttr[] attrsSMTPAuth =
        {
            SystemDataAttr.SmtpAuth,
            SystemDataAttr.PortNo,
        };

        #endregion

        #region IsAttributeValueEnabled

        /// <summary>
        /// 対象attributeの値が有効かどうか判断して返します(SystemDataのSMTPAuth用)
        /// </summary>
        /// <param name="attr">対象attribute</param>
        /// <returns>属性値処理を行う場合はtrueを、行わない場合はfalseを返す</returns>
        public static bool IsAttributeValueEnabledSystemDataForSMTPAuth(Enum attr)
        {
            // Its Enum-to-bool shape matches the isEnabled delegate the constructors accept,
            // unlike the IsAttributeValueEnabled delegate, which also takes a ref XmlValue.
            bool ret;
            
            // The argument is cast to SystemDataAttr, so members of that enum are expected.
            // Example: SmtpAuth or PortNo returns true, while Name, MnetAdrs or any other member
            // falls to default and returns false.
            switch ((SystemDataAttr)attr)
            {
                case SystemDataAttr.SmtpAuth:
                case SystemDataAttr.PortNo:
                    ret = true;
                    break;
                
                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// SyatemDataGetの取得モードを設定します
        /// </summary>
        public void SetMode(SystemDataMode mode)
        {
            // Rebuilding the list throws away any values and flags parsed from an earlier
            // response. It also re-evaluates validAttribute with this instance's delegate.
            // Every flag starts false, and then only the mode's group is switched on.
            AddTagAttribute();
            // GetAttribute maps the mode to one of the instance arrays above. SystemInfo and
            // MainteMode share LocationID, Name, Number, Version, Model, MnetAdrs and KaAdrs, and
            // VersionDb is selected only by the EcInfo group.
            SystemDataAttr[] attrs = GetAttribute(mode);
            // Clears every useAttribute flag, then sets it for each group member that is valid for
            // the model; a member the model rejects stays off because the indexer cannot find it.
            // For a mode outside the ten handled cases attrs is null, and Array.ForEach throws
            // ArgumentNullException after the flags have already been cleared.
            SetAttributeEnabled(attrs);
        }

        /// <summary>
        /// SyatemDataGetの取得モードを設定し、引数に指定した属性のみを取得します
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="attrs"></param>
        public void SetMode(SystemDataMode mode, SystemDataAttr[] attrs)
        {
            // Performs the same rebuild as the single-argument overload, so values parsed earlier
            // are dropped and every flag starts false.
            AddTagAttribute();
            // This is null only for a mode outside the ten handled cases. The method then returns
            // with every flag still false from the rebuild.
            SystemDataAttr[] modeAttrs = this.GetAttribute(mode);
            if (modeAttrs != null)
            {
                // Collects the intersection of the mode's group and the caller's list, in group
                // order. Example: mode SMTPAuth with attrs {Name, PortNo} yields {PortNo}; Name is
                // dropped because attrsSMTPAuth does not contain it.
                List<SystemDataAttr> enables = new List<SystemDataAttr>();

                foreach (SystemDataAttr modeAttr in modeAttrs)
                {
                    // attrs must not be null, because a foreach over a null array throws
                    // NullReferenceException. A member listed twice in attrs is added twice, which
                    // only sets the same flag twice.
                    foreach (SystemDataAttr attr in attrs)
                    {
                        if (modeAttr == attr)
                        {
                            enables.Add(attr);
                        }
                    }
                }

                // When the intersection is empty, SetAttributeEnabled is skipped and nothing is
                // selected, so CreateGetCommand adds no attributes. The method does not fall back
                // to the whole group.
                if (enables.Count > 0)
                {
                    this.SetAttributeEnabled(enables.ToArray());
                }
            }
        }

        /// <summary>
        /// 項目の値を取得
        /// </summary>
        /// <returns></returns>
        public SystemDataValue GetAllValues()
        {
            // The indexer returns an entry only when it is valid for the model. useAttribute tells
            // whether the last parsed response carried the attribute, or whether SetMode selected
            // it if nothing has been parsed since. Both checks guard every block below.
            XmlData data;
            // SystemDataValue is a struct, so each field not filled below keeps its default: null
            // for strings, 0 for Int32 fields and the zero member for enums, such as Model.G_50 or
            // TempUnit.C. A caller cannot tell an unselected or missing attribute from one that
            // really holds that default.
            SystemDataValue value = new SystemDataValue();

            #region SystemInfo

            // 装置名
            data = this[SystemDataAttr.LocationID];
            // stringVal holds the attribute text exactly as CreateXmlFromString stored it; no
            // trimming or format check is applied.
            if (data != null && data.useAttribute)
            {
                // 値
                value.LocationID = data.value.stringVal;
            }

            // システム名
            data = this[SystemDataAttr.Name];
            // LocationID, Name, Number and Version have always-true rows in the table, so their
            // entries are found for every model.
            if (data != null && data.useAttribute)
            {
                // 値
                value.Name = data.value.stringVal;
            }

            // 機体番号
            data = this[SystemDataAttr.Number];
            if (data != null && data.useAttribute)
            {
                // 値
                value.Number = data.value.stringVal;
            }

            // SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.Version];
            // The ROM version stays text; nothing here parses or compares version numbers.
            if (data != null && data.useAttribute)
            {
                // 値
                value.Version = data.value.stringVal;
            }

            // 機種
            data = this[SystemDataAttr.Model];
            // The hyphen-to-underscore mapping lets a response value such as AG-150A match the
            // enum name AG_150A. The match is exact and case-sensitive, so ag-150a or an unlisted
            // model leaves Model at its default G_50. A null stringVal becomes "" and likewise
            // matches nothing.
            if (data != null && data.useAttribute)
            {
                // 取得XMLを加工(列挙子名にはハイフンが使えないため)
                string work = (data.value.stringVal ?? "").Replace('-', '_');

                // Names are compared one by one before Enum.Parse runs, so Parse only ever
                // receives a name that exists and cannot throw here, unlike the try blocks below.
                foreach (string name in Enum.GetNames(typeof(Model)))
                {
                    if (work == name)
                    {
                        // 値
                        value.Model = (Model)Enum.Parse(typeof(Model), work);
                    }
                }
            }

            // SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDb];
            // VersionDb is read in this SystemInfo block, but only the EcInfo group selects it
            // through SetMode.
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionDb = data.value.stringVal;
            }
            #endregion

            #region TempUnit

            // 温度単位切換 
            data = this[SystemDataAttr.TempUnit];
            // Enum.Parse is case-sensitive here and also accepts numeric text. "F" and "1" both
            // give TempUnit.F, while "f" or "X" throws ArgumentException.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    // A failed parse is only written to the console. TempUnit keeps its default C
                    // and the remaining fields are still filled. A null text raises
                    // ArgumentNullException, which derives from ArgumentException and is caught
                    // here as well.
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            #endregion

            #region MctMeasureTrend

            // 小数点形式切換
            data = this[SystemDataAttr.DecimalPoint];
            if (data != null && data.useAttribute)
            {
                try
                {
                    // Accepted texts are DOT and COMMA or their numbers 0 and 1. Any other text
                    // leaves DecimalPoint at DOT.
                    value.DecimalPoint = (DecimalPoint)Enum.Parse(typeof(DecimalPoint), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // 区切り文字切換
            data = this[SystemDataAttr.CSVSeparator];
            if (data != null && data.useAttribute)
            {
                try
                {
                    // CSVSeparator.COMMA and DecimalPoint.COMMA belong to different enums, but
                    // both parse from the same text "COMMA". Here SEMICOLON or "1" gives the
                    // second member.
                    value.CSVSeparator = (CSVSeparator)Enum.Parse(typeof(CSVSeparator), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }
            #endregion

            #region EcInfo

            // エコ設定
            data = this[SystemDataAttr.UseEc];
            if (data != null && data.useAttribute)
            {
                try
                {
                    // USE is 0 and NOT_USE is 1, so a missing or unparsable UseEc reads back as
                    // USE.
                    value.UseEc = (UseEc)Enum.Parse(typeof(UseEc), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // エコ設定1 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc1];
            // The numbered Ec fields 1 to 3 for IP, ROM version, data version, M-NET address and
            // extended address each have their own table row. A model can therefore accept some
            // indexes and reject others, and each block checks its own entry.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPEc1 = data.value.stringVal;
            }

            // エコ設定2 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc2];
            // The IP texts are copied as sent; no address format is checked.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPEc2 = data.value.stringVal;
            }

            // エコ設定3 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc3];
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPEc3 = data.value.stringVal;
            }

            // エコ設定1 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc1];
            // The three Ec ROM versions are strings, like Version itself.
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionEc1 = data.value.stringVal;
            }

            // エコ設定2 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc2];
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionEc2 = data.value.stringVal;
            }

            // エコ設定3 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc3];
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionEc3 = data.value.stringVal;
            }

            // エコ設定1 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc1];
            // The Ec data versions follow the same string pattern as VersionDb.
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionDbEc1 = data.value.stringVal;
            }

            // エコ設定2 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc2];
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionDbEc2 = data.value.stringVal;
            }

            // エコ設定3 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc3];
            if (data != null && data.useAttribute)
            {
                // 値
                value.VersionDbEc3 = data.value.stringVal;
            }

            // エコ設定1 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc1];
            // The Ec M-NET addresses are Int32 rows, so int32Val was filled by Int32.Parse, and a
            // response text of "012" arrives here as 12. Malformed numbers never get this far,
            // because CreateXmlFromString throws MnetXmlException.
            if (data != null && data.useAttribute)
            {
                // 値
                value.MnetAdrsEc1 = data.value.int32Val;
            }

            // エコ設定2 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc2];
            if (data != null && data.useAttribute)
            {
                // 値
                value.MnetAdrsEc2 = data.value.int32Val;
            }

            // エコ設定3 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc3];
            if (data != null && data.useAttribute)
            {
                // 値
                value.MnetAdrsEc3 = data.value.int32Val;
            }

            // エコ設定1 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc1];
            // The extended-function addresses are string rows, unlike MnetAdrsEc1 to 3. A text
            // such as "012" keeps its leading zero.
            if (data != null && data.useAttribute)
            {
                // 値
                value.KaAdrsEc1 = data.value.stringVal;
            }

            // エコ設定2 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc2];
            if (data != null && data.useAttribute)
            {
                // 値
                value.KaAdrsEc2 = data.value.stringVal;
            }

            // エコ設定3 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc3];
            if (data != null && data.useAttribute)
            {
                // 値
                value.KaAdrsEc3 = data.value.stringVal;
            }

            #endregion

            #region MainteMode

            // SC ﾊﾟﾈﾙ設定 ｻﾌﾞﾈｯﾄﾏｽｸ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.SubnetMaskLan];
            // SubnetMaskLan, GwLan and MacAddress have always-true rows, so every model accepts
            // them, but only the MainteMode group selects them.
            if (data != null && data.useAttribute)
            {
                // 値
                value.SubnetMaskLan = data.value.stringVal;
            }

            // SC ﾊﾟﾈﾙ設定 ｿﾌﾄｳｪｱ ｹﾞｰﾄｳｪｲｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.GwLan];
            if (data != null && data.useAttribute)
            {
                // 値
                value.GwLan = data.value.stringVal;
            }

            // SC ﾊﾟﾈﾙ設定 MACｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MacAddress];
            // The MAC address text is copied without normalising separators or case.
            if (data != null && data.useAttribute)
            {
                // 値
                value.MacAddress = data.value.stringVal;
            }

            #endregion

            #region EnergySystem

            // IF省エネ設計値 動力回路数
            data = this[SystemDataAttr.IPPowerCount];
            // IPPowerCount is a string row, while PortPowerCount below is an Int32 row, so the two
            // counts arrive with different types.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPPowerCount = data.value.stringVal;
            }

            // ﾎﾟｰﾄ省エネ設計値 動力回路数
            data = this[SystemDataAttr.PortPowerCount];
            // int32Val came from Int32.Parse, so "08" arrives as 8; an unselected entry leaves the
            // struct field at 0.
            if (data != null && data.useAttribute)
            {
                // 値
                value.PortPowerCount = data.value.int32Val;
            }

            // WHM接続台数
            data = this[SystemDataAttr.WhmNo];
            // The meter count is an Int32 row that depends on the model test; 0 in the result can
            // mean either a reported zero or an entry that was not read.
            if (data != null && data.useAttribute)
            {
                // 値
                value.WhmNo = data.value.int32Val;
            }
            #endregion

            #region IoNotify

            // PortIoNotify IPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.IPIoNotify];
            // Both IoNotify rows are always-true, so this group works on every model and yields an
            // IP text plus an Int32 port.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPIoNotify = data.value.stringVal;
            }

            // PortIoNotify ﾎﾟｰﾄ番号
            data = this[SystemDataAttr.PortIoNotify];
            // The port arrives as a number, e.g. "8080" becomes 8080. A text beyond Int32 range,
            // such as "3000000000", makes CreateXmlFromString throw, so no value is stored.
            if (data != null && data.useAttribute)
            {
                // 値
                value.PortIoNotify = data.value.int32Val;
            }

            #endregion

            #region EnergySystem

            // IF現在電力演算 演算対象外のIPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.IPDemand];
            // IPDemand and IPDemandG50 are separate rows with separate struct fields, although
            // both carry IP text.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPDemand = data.value.stringVal;
            }

            // ﾎﾟｰﾄ現在電力演算 演算対象外のﾎﾟｰﾄNO
            data = this[SystemDataAttr.PortDemand];
            // Same Int32 handling as PortPowerCount.
            if (data != null && data.useAttribute)
            {
                // 値
                value.PortDemand = data.value.int32Val;
            }

            // 現在電力演算データの単位
            data = this[SystemDataAttr.DemandUnit];
            // The unit stays free text and is not mapped to an enum as TempUnit is.
            if (data != null && data.useAttribute)
            {
                // 値
                value.DemandUnit = data.value.stringVal;

            }

            // CPｱﾄﾞﾚｽ 収集対象外CPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MCpAdrs];
            // The CP address list is copied as one string without splitting.
            if (data != null && data.useAttribute)
            {
                // 値
                value.MCpAdrs = data.value.stringVal;
            }

            // IF現在電力演算(G-50専用) 演算対象外のIPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.IPDemandG50];
            // Its own model test decides whether this entry exists for the current model,
            // independently of IPDemand.
            if (data != null && data.useAttribute)
            {
                // 値
                value.IPDemandG50 = data.value.stringVal;
            }

            #endregion

            #region MctMeasureTrend

            // TR周期切換
            data = this[SystemDataAttr.TrendInterval];
            // TrendInterval is an Int32 row, so the number is turned back into text for
            // Enum.Parse: 5 becomes "5" and then FiveMinutes. Enum.Parse accepts any numeric text,
            // so an undefined 3 yields (TrendInterval)3 without an exception.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.TrendInterval = (TrendInterval)Enum.Parse(typeof(TrendInterval), data.value.int32Val.ToString());
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }
            #endregion

            #region OutTempInterlockSensor

            // 外気ｾﾝｻｰｱﾄﾞﾚｽ
            data = this[SystemDataAttr.OutTempAdrs];
            // OutTempAdrs is the only member of the OutTempInterlockSensor group and is read as
            // text.
            if (data != null && data.useAttribute)
            {
                // 値
                value.OutTempAdrs = data.value.stringVal;

            }
            #endregion

            #region SystemInfo

            // M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrs];
            // MnetAdrs is an Int32 row with an always-true test, while its Ec1 to Ec3 counterparts
            // depend on the model test.
            if (data != null && data.useAttribute)
            {
                // 値
                value.MnetAdrs = data.value.int32Val;
            }

            // 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrs];
            // Extended-function address is a string row, read for both the SystemInfo and the
            // MainteMode group.
            if (data != null && data.useAttribute)
            {
                // 値
                value.KaAdrs = data.value.stringVal;
            }

            #endregion

            #region MainteMode

            // SC操作禁止
            data = this[SystemDataAttr.Prohibit];
            // SC_ALL is 0 and RC_ONLY is 1, so a missing or failed value reads as SC_ALL.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.Prohibit = (Prohibit)Enum.Parse(typeof(Prohibit), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // 使用機能
            data = this[SystemDataAttr.External];
            // The value may be a name or a number. ALL is EMERGENCY | ONOFF, i.e. 1 | 2 = 3, so
            // "ALL", "3" and the comma list "EMERGENCY, ONOFF" all yield ALL, while "0" or
            // "WITHOUT" yields WITHOUT.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.External = (External)Enum.Parse(typeof(External), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            #endregion

            #region MnetStatus

            // SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatus];
            // INITIAL is 0, so a MnetStatus that is missing or fails to parse looks the same as a
            // real INITIAL report.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.MnetStatus = (MnetStatus)Enum.Parse(typeof(MnetStatus), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // エコ設定1 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc1];
            // The three Ec status rows depend on the model test, while MnetStatus itself is
            // always-true. Each has its own try block, so one bad value does not keep the others
            // from being filled.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.MnetStatusEc1 = (MnetStatus)Enum.Parse(typeof(MnetStatus), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // エコ設定2 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc2];
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.MnetStatusEc2 = (MnetStatus)Enum.Parse(typeof(MnetStatus), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // エコ設定3 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc3];
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.MnetStatusEc3 = (MnetStatus)Enum.Parse(typeof(MnetStatus), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            #endregion

            #region MainteMode

            // SC ﾊﾟﾈﾙ設定 SCﾊﾟﾈﾙｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.LocalAddress];
            // LocalAddress is a MainteMode-only string row with an always-true test.
            if (data != null && data.useAttribute)
            {
                // 値
                value.LocalAddress = data.value.stringVal;
            }

            // メール通知設定 SMTPｻｰﾊﾞ ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.SmtpServer];
            // The SMTP server text is copied as sent.
            if (data != null && data.useAttribute)
            {
                // 値
                value.SmtpServer = data.value.stringVal;
            }

            // メール通知設定 受信ﾒｰﾙ確認時間
            data = this[SystemDataAttr.PopInterval];
            // PopInterval and PopIntervalMin are both Int32 rows selected by MainteMode. Nothing
            // here checks that the interval is at least the minimum.
            if (data != null && data.useAttribute)
            {
                // 値
                value.PopInterval = data.value.int32Val;
            }

            // メール通知設定 受信ﾒｰﾙ確認最小値
            data = this[SystemDataAttr.PopIntervalMin];
            if (data != null && data.useAttribute)
            {
                // 値
                value.PopIntervalMin = data.value.int32Val;
            }

            #endregion

            #region SMTPAuth
            
            // SMTPAuthあり/なし
            data = this[SystemDataAttr.SmtpAuth];
            // DISABLE is 0, so a missing SmtpAuth reads as DISABLE.
            if (data != null && data.useAttribute)
            {
                try
                {
                    value.SmtpAuth = (SMTPAuth)Enum.Parse(typeof(SMTPAuth), data.value.stringVal);
                }
                catch (ArgumentException error)
                {
                    Console.WriteLine("補集合エラー:" + error.Message, data.value.stringVal);
                }
            }

            // SMTPAuthポート番号
            data = this[SystemDataAttr.PortNo];
            // The SMTP port is the Int32 half of the SMTPAuth group.
            if (data != null && data.useAttribute)
            {
                // 値
                value.PortNo = data.value.int32Val;
            }
            
            #endregion

            // The struct is returned by value. Editing it does not affect the stored entries until
            // it is passed to SetAllValues.
            return value;
        }

        /// <summary>
        /// 項目の値を設定
        /// </summary>
        /// <param name="value">設定文字列</param>
        public void SetAllValues(ref SystemDataValue value)
        {
            // Writes struct fields only into entries that are valid for the model and in use;
            // fields for other attributes are ignored. useAttribute itself is never changed here,
            // so SetMode or the last parsed response decides what CreateSetCommand sends.
            XmlData data;

            #region SystemInfo

            // 装置名
            data = this[SystemDataAttr.LocationID];
            if (data != null && data.useAttribute)
            {
                // val starts from the stored entry, so it carries valType and the other fields.
                // Only stringVal is replaced before the check.
                XmlValue val = data.value;
                val.stringVal = value.LocationID;

                // The base-class IsAttributeValueEnabled receives val by reference and may adjust
                // it. On true the possibly adjusted stringVal is stored. On false the entry keeps
                // its earlier value, and CreateSetCommand still sends that value while the entry
                // is in use.
                if (IsAttributeValueEnabled(SystemDataAttr.LocationID, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // システム名
            data = this[SystemDataAttr.Name];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.Name;

                // Same check-then-store pattern; a rejected Name leaves the text from the last
                // response in place.
                if (IsAttributeValueEnabled(SystemDataAttr.Name, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // 機体番号
            data = this[SystemDataAttr.Number];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.Number;

                // Number and Version pass through the value check one by one, so the check can
                // accept one and reject the other.
                if (IsAttributeValueEnabled(SystemDataAttr.Number, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.Version];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.Version;

                if (IsAttributeValueEnabled(SystemDataAttr.Version, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // 機種
            data = this[SystemDataAttr.Model];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // ToString gives the enum name with underscores, e.g. AG_150A, because the hyphen
                // mapping done in GetAllValues is not applied in reverse here. A value with no
                // name, such as (Model)99, becomes "99".
                val.stringVal = value.Model.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.Model, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDb];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The data version is stored as the caller's text.
                val.stringVal = value.VersionDb;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionDb, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }
            #endregion

            #region TempUnit

            // 温度単位切換 
            data = this[SystemDataAttr.TempUnit];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // Enum values travel as their names, so TempUnit.F is stored as "F".
                val.stringVal = value.TempUnit.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.TempUnit, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MctMeasureTrend

            // 小数点形式切換
            data = this[SystemDataAttr.DecimalPoint];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // DecimalPoint.COMMA is stored as "COMMA", the same text as CSVSeparator.COMMA
                // below.
                val.stringVal = value.DecimalPoint.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.DecimalPoint, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // 区切り文字切換
            data = this[SystemDataAttr.CSVSeparator];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // Stored by name, COMMA or SEMICOLON.
                val.stringVal = value.CSVSeparator.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.CSVSeparator, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }
            #endregion

            #region EcInfo

            // エコ設定
            data = this[SystemDataAttr.UseEc];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // NOT_USE is written with its underscore, because that is what ToString returns.
                val.stringVal = value.UseEc.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.UseEc, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定1 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The Ec IP texts pass through unchanged apart from whatever the value check does
                // to val.
                val.stringVal = value.IPEc1;

                if (IsAttributeValueEnabled(SystemDataAttr.IPEc1, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定2 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.IPEc2;

                if (IsAttributeValueEnabled(SystemDataAttr.IPEc2, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定3 エコロケーションアドレス
            data = this[SystemDataAttr.IPEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.IPEc3;

                if (IsAttributeValueEnabled(SystemDataAttr.IPEc3, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定1 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The Ec ROM version texts follow the same string pattern.
                val.stringVal = value.VersionEc1;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionEc1, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定2 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.VersionEc2;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionEc2, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定3 SC ROM ﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.VersionEc3;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionEc3, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定1 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The Ec data version texts are stored the same way.
                val.stringVal = value.VersionDbEc1;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionDbEc1, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定2 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.VersionDbEc2;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionDbEc2, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定3 SC Dataﾊﾞｰｼﾞｮﾝ
            data = this[SystemDataAttr.VersionDbEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.VersionDbEc3;

                if (IsAttributeValueEnabled(SystemDataAttr.VersionDbEc3, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定1 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // Int32 entries replace int32Val instead of stringVal. CreateSetCommand later
                // formats it with ToString, e.g. 12 becomes "12".
                val.int32Val = value.MnetAdrsEc1;

                if (IsAttributeValueEnabled(SystemDataAttr.MnetAdrsEc1, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // エコ設定2 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.int32Val = value.MnetAdrsEc2;

                if (IsAttributeValueEnabled(SystemDataAttr.MnetAdrsEc2, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // エコ設定3 M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrsEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.int32Val = value.MnetAdrsEc3;

                if (IsAttributeValueEnabled(SystemDataAttr.MnetAdrsEc3, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // エコ設定1 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The Ec extended addresses are string rows, so the caller's text is stored as is.
                val.stringVal = value.KaAdrsEc1;

                if (IsAttributeValueEnabled(SystemDataAttr.KaAdrsEc1, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定2 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.KaAdrsEc2;

                if (IsAttributeValueEnabled(SystemDataAttr.KaAdrsEc2, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定3 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrsEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.KaAdrsEc3;

                if (IsAttributeValueEnabled(SystemDataAttr.KaAdrsEc3, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MainteMode

            // SC ﾊﾟﾈﾙ設定 ｻﾌﾞﾈｯﾄﾏｽｸ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.SubnetMaskLan];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The LAN fields are valid on every model but are in use only after
                // SetMode(MainteMode) or a response that carried them.
                val.stringVal = value.SubnetMaskLan;

                if (IsAttributeValueEnabled(SystemDataAttr.SubnetMaskLan, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // SC ﾊﾟﾈﾙ設定 ｿﾌﾄｳｪｱ ｹﾞｰﾄｳｪｲｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.GwLan];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.GwLan;

                if (IsAttributeValueEnabled(SystemDataAttr.GwLan, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // SC ﾊﾟﾈﾙ設定 MACｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MacAddress];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.MacAddress;

                if (IsAttributeValueEnabled(SystemDataAttr.MacAddress, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region EnergySystem

            // IF省エネ設計値 動力回路数
            data = this[SystemDataAttr.IPPowerCount];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The power-circuit count for IP is written as text, matching its string row.
                val.stringVal = value.IPPowerCount;

                if (IsAttributeValueEnabled(SystemDataAttr.IPPowerCount, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // ﾎﾟｰﾄ省エネ設計値 動力回路数
            data = this[SystemDataAttr.PortPowerCount];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // PortPowerCount and WhmNo are written as numbers, matching their Int32 rows.
                val.int32Val = value.PortPowerCount;

                if (IsAttributeValueEnabled(SystemDataAttr.PortPowerCount, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // WHM接続台数
            data = this[SystemDataAttr.WhmNo];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.int32Val = value.WhmNo;

                if (IsAttributeValueEnabled(SystemDataAttr.WhmNo, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            #endregion

            #region IoNotify

            // PortIoNotify IPアドレス
            data = this[SystemDataAttr.IPIoNotify];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The IoNotify IP text and port are written separately, each with its own value
                // check.
                val.stringVal = value.IPIoNotify;

                if (IsAttributeValueEnabled(SystemDataAttr.IPIoNotify, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // PortIoNotify ポート番号
            data = this[SystemDataAttr.PortIoNotify];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The port number is stored as an Int32; range limits, if any, belong to the value
                // check.
                val.int32Val = value.PortIoNotify;

                if (IsAttributeValueEnabled(SystemDataAttr.PortIoNotify, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            #endregion

            #region EnergySystem

            // IF現在電力演算 演算対象外のIPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.IPDemand];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // IPDemand, DemandUnit, MCpAdrs and IPDemandG50 are string rows, while PortDemand
                // is Int32.
                val.stringVal = value.IPDemand;

                if (IsAttributeValueEnabled(SystemDataAttr.IPDemand, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // ﾎﾟｰﾄ現在電力演算 演算対象外のﾎﾟｰﾄNO
            data = this[SystemDataAttr.PortDemand];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The port value is stored as an Int32 after the value check.
                val.int32Val = value.PortDemand;

                if (IsAttributeValueEnabled(SystemDataAttr.PortDemand, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // 現在電力演算データの単位
            data = this[SystemDataAttr.DemandUnit];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.DemandUnit;

                if (IsAttributeValueEnabled(SystemDataAttr.DemandUnit, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // CPｱﾄﾞﾚｽ 収集対象外CPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MCpAdrs];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.MCpAdrs;

                if (IsAttributeValueEnabled(SystemDataAttr.MCpAdrs, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // IF現在電力演算(G-50専用) 演算対象外のIPｱﾄﾞﾚｽ
            data = this[SystemDataAttr.IPDemandG50];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.IPDemandG50;

                if (IsAttributeValueEnabled(SystemDataAttr.IPDemandG50, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MctMeasureTrend

            // TR周期切換
            data = this[SystemDataAttr.TrendInterval];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The enum is cast to its number, so FiveMinutes is stored as 5 and sent as "5".
                // GetAllValues reverses this through Enum.Parse.
                val.int32Val = (Int32)value.TrendInterval;

                if (IsAttributeValueEnabled(SystemDataAttr.TrendInterval, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }
            #endregion

            #region OutTempInterlockSensor

            // 外気ｾﾝｻｰｱﾄﾞﾚｽ
            data = this[SystemDataAttr.OutTempAdrs];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The outside-air sensor address is written as text.
                val.stringVal = value.OutTempAdrs;

                if (IsAttributeValueEnabled(SystemDataAttr.OutTempAdrs, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }
            #endregion

            #region SystemInfo

            // M-NET機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.MnetAdrs];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // MnetAdrs is written as an Int32, unlike the string KaAdrs below.
                val.int32Val = value.MnetAdrs;

                if (IsAttributeValueEnabled(SystemDataAttr.MnetAdrs, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // 拡張機能ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.KaAdrs];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.KaAdrs;

                if (IsAttributeValueEnabled(SystemDataAttr.KaAdrs, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MainteMode

            // SC操作禁止
            data = this[SystemDataAttr.Prohibit];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // RC_ONLY is stored as the text "RC_ONLY", not as 1.
                val.stringVal = value.Prohibit.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.Prohibit, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // 使用機能
            data = this[SystemDataAttr.External];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // ALL becomes "ALL". A value with no name, such as (External)5, becomes "5".
                val.stringVal = value.External.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.External, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MnetStatus

            // SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatus];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The status names INITIAL or NORMAL are stored as text, as for the three Ec
                // statuses below.
                val.stringVal = value.MnetStatus.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.MnetStatus, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定1 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc1];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.MnetStatusEc1.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.MnetStatusEc1, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定2 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc2];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.MnetStatusEc2.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.MnetStatusEc2, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // エコ設定3 SC M-NET異常検出状態
            data = this[SystemDataAttr.MnetStatusEc3];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.stringVal = value.MnetStatusEc3.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.MnetStatusEc3, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            #endregion

            #region MainteMode

            // SC ﾊﾟﾈﾙ設定 SCﾊﾟﾈﾙｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)
            data = this[SystemDataAttr.LocalAddress];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The panel address is written as text.
                val.stringVal = value.LocalAddress;

                if (IsAttributeValueEnabled(SystemDataAttr.LocalAddress, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // メール通知設定 SMTPｻｰﾊﾞ ｱﾄﾞﾚｽ
            data = this[SystemDataAttr.SmtpServer];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // The SMTP server text is stored as given.
                val.stringVal = value.SmtpServer;

                if (IsAttributeValueEnabled(SystemDataAttr.SmtpServer, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // メール通知設定 受信ﾒｰﾙ確認時間
            data = this[SystemDataAttr.PopInterval];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // Both POP values are Int32 entries and are checked separately, so each may be
                // accepted or rejected on its own.
                val.int32Val = value.PopInterval;

                if (IsAttributeValueEnabled(SystemDataAttr.PopInterval, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            // メール通知設定 受信ﾒｰﾙ確認最小値
            data = this[SystemDataAttr.PopIntervalMin];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                val.int32Val = value.PopIntervalMin;

                if (IsAttributeValueEnabled(SystemDataAttr.PopIntervalMin, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            #endregion

            #region SMTPAuth

            // SMTP認証
            data = this[SystemDataAttr.SmtpAuth];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // DISABLE or ENABLE is stored by name.
                val.stringVal = value.SmtpAuth.ToString();

                if (IsAttributeValueEnabled(SystemDataAttr.SmtpAuth, ref val))
                {
                    // 値
                    data.value.stringVal = val.stringVal;
                }
            }

            // SMTP認証 ポート番号
            data = this[SystemDataAttr.PortNo];
            if (data != null && data.useAttribute)
            {
                XmlValue val = data.value;
                // This is the last block. The method returns without telling the caller which
                // fields the value check accepted or rejected.
                val.int32Val = value.PortNo;

                if (IsAttributeValueEnabled(SystemDataAttr.PortNo, ref val))
                {
                    // 値
                    data.value.int32Val = val.int32Val;
                }
            }

            #endregion
        }

        #region 呼出し禁止

        /// <summary>
        /// 指定した項目の文字列値を取得
        /// </summary>
        /// <param name="attr">項目</param>
        /// <returns>文字列値</returns>
        [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
        public string GetStringValue(SystemDataAttr attr)
        {
            // Returns "" when the attribute has no table row, is invalid for the model, or is not
            // in use; a caller cannot tell these cases from a genuinely empty value.
            string ret = "";
            XmlData data = this[attr];
            if (data != null && data.useAttribute)
            {
                // Formats by the row's declared type. Int32 values go through ToString, e.g. 12
                // becomes "12".
                if (data.value.valType == typeof(Int32))
                {
                    ret = data.value.int32Val.ToString();
                }
                else if (data.value.valType == typeof(double))
                {
                    ret = data.value.doubleVal.ToString();
                }
                else if (data.value.valType == typeof(bool))
                {
                    ret = data.value.boolVal.ToString();
                }
                else
                {
                    ret = data.value.stringVal;
                }
            }
            return ret;
        }

        /// <summary>
        /// 現在取得している項目をディクショナリで返す
        /// </summary>
        /// <returns></returns>
        [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
        public Dictionary<SystemDataAttr, string> GetAllStringValues()
        {
            Dictionary<SystemDataAttr, string> values = new Dictionary<SystemDataAttr, string>();
            XmlData data;

            // Walks every SystemDataAttr member, not only the table rows. Members with no row or
            // an invalid row fail the null check, so the dictionary holds only valid, in-use
            // attributes.
            foreach (SystemDataAttr key in Enum.GetValues(typeof(SystemDataAttr)))
            {
                data = this[key];

                if (data != null && data.useAttribute)
                {
                    // Uses the same type-based formatting as GetStringValue.
                    if (data.value.valType == typeof(Int32))
                    {
                        values.Add(key, data.value.int32Val.ToString());
                    }
                    else if (data.value.valType == typeof(Double))
                    {
                        values.Add(key, data.value.doubleVal.ToString());
                    }
                    else if (data.value.valType == typeof(bool))
                    {
                        values.Add(key, data.value.boolVal.ToString());
                    }
                    else
                    {
                        values.Add(key, data.value.stringVal);
                    }
                }
            }

            // A new dictionary is built on each call; it is empty when nothing is in use.
            return values;
        }

        /// <summary>
        /// 指定した項目の文字列値を格納
        /// </summary>
        /// <param name="attr">項目</param>
        /// <param name="value">文字列値</param>
        [Obsolete("推奨されていません。明示的に型を指定する SetAllValues() を使用してください。")]
        public void SetStringValue(SystemDataAttr attr, string value)
        {
            // Like GetStringValue, does nothing for an attribute that is invalid or not in use,
            // and never switches useAttribute on.
            XmlData data = this[attr];
            if (data != null && data.useAttribute)
            {
                // A fresh XmlValue is built for the check instead of starting from the stored
                // entry as SetAllValues does. Only valType and the one parsed field are set in it.
                XmlValue val = new XmlValue();
                if (data.value.valType == typeof(Int32))
                {
                    int tryVal;
                    // Text that does not parse is ignored without notice: "42" sets 42, while "4x"
                    // or "3000000000" leaves the stored value unchanged.
                    if (Int32.TryParse(value, out tryVal))
                    {
                        val.valType = typeof(Int32);
                        val.int32Val = tryVal;
                        // On approval the parsed tryVal is stored, not val, so changes the check
                        // makes to val are not kept.
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            data.value.int32Val = tryVal;
                        }
                    }
                }
                else if (data.value.valType == typeof(double))
                {
                    double tryVal;
                    // double.TryParse uses the current culture, so "1.5" and "1,5" are read
                    // differently depending on where the code runs.
                    if (double.TryParse(value, out tryVal))
                    {
                        val.valType = typeof(double);
                        val.doubleVal = tryVal;
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            data.value.doubleVal = tryVal;
                        }
                    }
                }
                else if (data.value.valType == typeof(bool))
                {
                    bool tryVal;
                    // bool.TryParse accepts "true" or "False" in any case, but not "1" or "0".
                    if (bool.TryParse(value, out tryVal))
                    {
                        val.valType = typeof(bool);
                        val.boolVal = tryVal;
                        if (IsAttributeValueEnabled(attr, ref val))
                        {
                            data.value.boolVal = tryVal;
                        }
                    }
                }
                else
                {
                    // Every text is accepted for string rows, including an empty one.
                    val.valType = typeof(string);
                    val.stringVal = value;
                    if (IsAttributeValueEnabled(attr, ref val))
                    {
                        data.value.stringVal = value;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 取得コマンド作成
        /// </summary>
        /// <returns></returns>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // Creates the single element that every later command reuses. Xml has no element until
            // this runs, and CreateGetCommand and CreateSetCommand dereference it, so this must be
            // called on a document first.
            Xml = doc.CreateElement(XML);
        }

        /// <summary>
        /// 戻りﾃﾞｰﾀXML解析
        /// </summary>
        /// <returns>解析結果</returns>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader reader = null;
            try
            {
                // A null xmlString makes the StringReader constructor throw ArgumentNullException,
                // which the first catch wraps.
                reader = new XmlTextReader(new StringReader(xmlString));
                // With XmlResolver set to null, the reader fetches no external DTDs or entities
                // referenced by the response.
                reader.XmlResolver = null;

                // Reads the whole response. Every element whose name equals XML updates the list,
                // so when several occur, the last one decides each flag and value.
                while (reader.Read())
                {
                    if ((reader.NodeType == XmlNodeType.Element) && (XML == reader.Name))
                    {
                        // Every entry is touched, including those invalid for the model, so their
                        // useAttribute can become true. They stay hidden because the indexer and
                        // both command builders also require validAttribute.
                        foreach (XmlData xmlData in xmlDataList)
                        {
                            // The lookup uses the enum member name, e.g. SystemDataAttr.PortNo
                            // becomes "PortNo", matched case-sensitively as XML names are.
                            string val = reader.GetAttribute(xmlData.atttibuteType.ToString());

                            if (val == null)
                            {
                                // An attribute missing from the response is marked unused even if
                                // SetMode had selected it, so GetAllValues then skips it and the
                                // struct keeps its default. The entry's old value is not cleared.
                                xmlData.useAttribute = false;
                            }
                            else
                            {
                                // A present attribute is marked in use even if SetMode had not
                                // selected it, so a response can widen the selection seen by
                                // GetAllValues, SetAllValues and CreateSetCommand.
                                xmlData.useAttribute = true;

                                if (xmlData.value.valType == typeof(Int32))
                                {
                                    // Int32.Parse throws FormatException for text such as "12a"
                                    // and OverflowException beyond Int32 range, and the general
                                    // catch wraps both. Entries handled before the failing one
                                    // keep their new flags and values.
                                    xmlData.value.int32Val = Int32.Parse(val);
                                }
                                else if (xmlData.value.valType == typeof(double))
                                {
                                    // double.Parse follows the current culture, as its TryParse
                                    // counterpart does.
                                    xmlData.value.doubleVal = double.Parse(val);
                                }
                                else if (xmlData.value.valType == typeof(bool))
                                {
                                    // bool.Parse accepts True or False in any case and rejects 1
                                    // or 0.
                                    xmlData.value.boolVal = bool.Parse(val);
                                }
                                else
                                {
                                    xmlData.value.stringVal = val;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                // Each handler passes the original exception as the inner exception of
                // MnetXmlException, so callers see a single exception type for every parse
                // failure.
                throw new MnetXmlException("応答XML解析失敗(ArgumentNullException)", e);
            }
            catch (XmlException e)
            {
                throw new MnetXmlException("応答XML解析失敗(XmlException)", e);
            }
            catch (Exception e)
            {
                // All other exceptions end here, including FormatException and OverflowException
                // from the number parses, and are reported with the XmlException label.
                throw new MnetXmlException("応答XML解析失敗(XmlException)", e);
            }
        }

        /// <summary>
        /// XMLタグ属性定義
        /// </summary>
        private void AddTagAttribute()
        {
            // XMLタグ属性の初期化
            xmlDataList = new List<XmlData>();

            // The lock covers both storing enabled and evaluating every row. Another instance
            // rebuilding at the same time therefore cannot swap the delegate while this list is
            // being built.
            lock (enabledLock)
            {
                // base.IsEnabled becomes a delegate bound to this instance, so rows that forward
                // to XmlSystemData.isEnabled reach this instance's base-class test.
                enabled = base.IsEnabled;

                // 定義配列昇順のlistにする
                Array.ForEach( xmlSystemDataAttrDataList, xmlSystemDataAttrData => 
                {
                    // XMLタグ属性を作る
                    XmlData xmlData = new XmlData();
                    // Each row gets a new entry, so instances never share XmlData objects. List
                    // order follows the table, and the indexer's Find returns the first entry for
                    // an attribute.
                    xmlData.atttibuteType = xmlSystemDataAttrData.attr;
                    // Entries start unselected. validAttribute is computed once per rebuild and
                    // not rechecked, so a change in the model test takes effect only after the
                    // next SetMode or construction.
                    xmlData.useAttribute = false;

                    // 属性が有効かどうか
                    xmlData.validAttribute = xmlSystemDataAttrData.isEnabled(xmlSystemDataAttrData.attr);

                    // 値の初期化 Typeを設定しておく
                    xmlData.value.valType = xmlSystemDataAttrData.type;

                    // 属性のListに追加
                    xmlDataList.Add(xmlData);
                } );
            }
        }

        /// <summary>
        /// 対象タグ名を取得
        /// </summary>
        /// <returns></returns>
        protected override string GetTargetTagName()
        {
            // Returns the same prefixed constant that is used to build and match the element.
            return XML;
        }

        /// <summary>
        /// 取得コマンド
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected override XmlElement CreateGetCommand(XmlDocument doc)
        {
            // ﾃﾞｰﾀ取得要求雛形
            Xml.RemoveAll();
            // 使用属性追加
            XmlAttribute attr;
            // Xml.RemoveAll above clears whatever the last get or set command left on the shared
            // element. Each entry that is in use and valid then becomes an attribute with value
            // "*", in table order. Example: after SetMode(SMTPAuth) on a model that accepts both
            // rows, the element carries SmtpAuth="*" and PortNo="*".
            foreach (XmlData xmlData in xmlDataList)
            {
                if ((xmlData.useAttribute) && (xmlData.validAttribute))
                {
                    // doc must be the document the element was created in by CreateDataXml,
                    // because appending an attribute from a different document throws.
                    attr = doc.CreateAttribute(xmlData.atttibuteType.ToString());
                    attr.Value = "*";
                    Xml.Attributes.Append(attr);
                }
            }
            // The same element object is returned on every call, so a reference kept from an
            // earlier call is rewritten by the next command.
            return Xml;
        }

        /// <summary>
        /// 設定コマンド.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // ﾃﾞｰﾀ設定要求雛形
            Xml.RemoveAll();
            // 使用属性追加
            XmlAttribute attr;
            // Uses the same selection rule as the get command, but each attribute carries the
            // stored value formatted by its row type.
            foreach (XmlData xmlData in xmlDataList)
            {
                if ((xmlData.useAttribute) && (xmlData.validAttribute))
                {
                    attr = doc.CreateAttribute(xmlData.atttibuteType.ToString());
                    // typeof(int) and typeof(Int32) are the same type, so every Int32 row lands
                    // here, e.g. PortNo 25 becomes PortNo="25".
                    if (xmlData.value.valType == typeof(int))
                    {
                        attr.Value = xmlData.value.int32Val.ToString();
                    }
                    else if (xmlData.value.valType == typeof(double))
                    {
                        attr.Value = xmlData.value.doubleVal.ToString();
                    }
                    else if (xmlData.value.valType == typeof(bool))
                    {
                        attr.Value = xmlData.value.boolVal.ToString();
                    }
                    else
                    {
                        // String rows send stringVal unchanged.
                        attr.Value = xmlData.value.stringVal;
                    }
                    Xml.Attributes.Append(attr);
                }
            }
            // Always a one-element list holding the shared element. An empty selection gives one
            // element with no attributes, not an empty list.
            return new List<XmlElement>() { Xml };
        }

        /// <summary>
        /// 取得モードに対応する属性を返す
        /// </summary>
        /// <param name="mode">取得モード</param>
        /// <returns>属性配列(該当なしの場合はnull)</returns>
        private SystemDataAttr[] GetAttribute(SystemDataMode mode)
        {
            // Null is the result for any SystemDataMode value outside the ten cases, such as a
            // number cast to the enum. The two SetMode overloads react to it differently.
            SystemDataAttr[] attrs = null;

            switch (mode)
            {
                case SystemDataMode.SystemInfo:
                    attrs = attrsSystemInfo;
                    break;
                case SystemDataMode.TempUnit:
                    attrs = attrsTempUnit;
                    break;
                case SystemDataMode.MctMeasureTrend:
                    attrs = attrsMctMeasureTrend;
                    break;
                case SystemDataMode.EnergySystem:
                    attrs = attrsEnergySystem;
                    break;
                case SystemDataMode.OutTempInterlockSensor:
                    attrs = attrsOutTempInterlockSensor;
                    break;
                // EcInfo is the largest group, with seventeen attributes: UseEc, five numbered
                // fields times three, and VersionDb.
                case SystemDataMode.EcInfo:
                    attrs = attrsEcInfo;
                    break;
                case SystemDataMode.MnetStatus:
                    attrs = attrsMnetStatus;
                    break;
                case SystemDataMode.IoNotify:
                    attrs = attrsIoNotify;
                    break;
                // MainteMode is the only group that selects the LAN, panel address, SMTP server,
                // POP interval, Prohibit and External entries.
                case SystemDataMode.MainteMode:
                    attrs = attrsMainteMode;
                    break;
                case SystemDataMode.SMTPAuth:
                    attrs = attrsSMTPAuth;
                    break;
            }

            return attrs;
        }

        /// <summary>
        /// 指定した属性のみを使用するように設定
        /// </summary>
        /// <param name="attrs">使用する属性</param>
        private void SetAttributeEnabled(SystemDataAttr[] attrs)
        {
            // Resets every entry, including those invalid for the model, so selections never carry
            // over between calls.
            foreach (XmlData xmlData in xmlDataList)
            {
                xmlData.useAttribute = false;
            }

            Array.ForEach(attrs, attr =>
            {
                // The indexer hides entries the model rejects, so such attributes are skipped and
                // stay unselected. An attribute with no table row is skipped the same way.
                XmlData targetData = this[attr];
                if (targetData != null)
                {
                    targetData.useAttribute = true;
                }
            });
        }

        /// <summary>
        /// 対象機種で有効な項目情報を取得
        /// </summary>
        /// <param name="attr">項目</param>
        /// <returns>項目情報(該当なしの場合はnull)</returns>
        private XmlData this[SystemDataAttr attr]
        {
            get
            {
                // Linear search on attribute and validAttribute. Null means either no row for the
                // attribute or a row the model rejected, and every caller treats both cases the
                // same.
                return xmlDataList.Find(data => data.atttibuteType == attr && data.validAttribute);
            }
        }

        /// <summary>
        /// tagのSystemDataのリストを作る
        /// </summary>
        private static XmlSystemDataAttrData[] xmlSystemDataAttrDataList =
        {
               new XmlSystemDataAttrData(SystemDataAttr.LocationID        , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.Name              , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.Number            , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.Version           , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.Model             , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionDb         , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.TempUnit          , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.DecimalPoint      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.CSVSeparator      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.UseEc             , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.IPEc1             , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.IPEc2             , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.IPEc3             , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionEc1        , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionEc2        , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionEc3        , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc1      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc2      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc3      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc1       , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc2       , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc3       , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc1         , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc2         , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc3         , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.SubnetMaskLan     , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.GwLan             , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.MacAddress        , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.IPPowerCount      , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.PortPowerCount    , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.WhmNo             , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.IPIoNotify        , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.PortIoNotify      , typeof(int)    , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.IPDemand          , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.PortDemand        , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.DemandUnit        , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MCpAdrs           , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.IPDemandG50       , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.TrendInterval     , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.OutTempAdrs       , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetAdrs          , typeof(int)    , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.KaAdrs            , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.Prohibit          , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.External          , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.MnetStatus        , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc1     , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc2     , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc3     , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.LocalAddress      , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.SmtpServer        , typeof(string) , (attr) => true),
               new XmlSystemDataAttrData(SystemDataAttr.PopInterval       , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.PopIntervalMin    , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.SmtpAuth          , typeof(string) , (attr) => XmlSystemData.isEnabled(attr)),
               new XmlSystemDataAttrData(SystemDataAttr.PortNo            , typeof(int)    , (attr) => XmlSystemData.isEnabled(attr)),
        };

        #region SystemData
        /// <summary>
        /// SystemData項目
        /// </summary>
        public struct SystemDataValue
        {
            /// <summary>
            /// 装置名
            /// </summary>
            public string LocationID;

            /// <summary>
            /// システム名
            /// </summary>
            public string Name;

            /// <summary>
            /// 機体番号
            /// </summary>
            public string Number;

            /// <summary>
            /// SC ROM ﾊﾞｰｼﾞｮﾝ
            /// </summary>
            public string Version;

            /// <summary>
            /// 機種
            /// </summary>
            public Model Model;

            ///<summary>
            ///<para>SC Dataﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionDb;

            /// <summary>
            /// 温度単位切換
            /// </summary>
            public TempUnit TempUnit;

            /// <summary>
            /// 小数点形式切換
            /// </summary>
            public DecimalPoint DecimalPoint;

            /// <summary>
            /// 区切り文字切換
            /// </summary>
            public CSVSeparator CSVSeparator;

            ///<summary>
            ///<para>エコ設定</para>
            ///</summary>
            public UseEc UseEc;

            ///<summary>
            ///<para>エコ設定1 エコロケーションアドレス</para>
            ///</summary>
            public string IPEc1;

            ///<summary>
            ///<para>エコ設定2 エコロケーションアドレス</para>
            ///</summary>
            public string IPEc2;

            ///<summary>
            ///<para>エコ設定3 エコロケーションアドレス</para>
            ///</summary>
            public string IPEc3;

            ///<summary>
            ///<para>エコ設定1 SC ROM ﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionEc1;

            ///<summary>
            ///<para>エコ設定2 SC ROM ﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionEc2;

            ///<summary>
            ///<para>エコ設定3 SC ROM ﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionEc3;

            ///<summary>
            ///<para>エコ設定1 SC Dataﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionDbEc1;

            ///<summary>
            ///<para>エコ設定2 SC Dataﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionDbEc2;

            ///<summary>
            ///<para>エコ設定3 SC Dataﾊﾞｰｼﾞｮﾝ</para>
            ///</summary>
            public string VersionDbEc3;

            ///<summary>
            ///<para>エコ設定1 M-NET機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public Int32 MnetAdrsEc1;

            ///<summary>
            ///<para>エコ設定2 M-NET機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public Int32 MnetAdrsEc2;

            ///<summary>
            ///<para>エコ設定3 M-NET機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public Int32 MnetAdrsEc3;

            ///<summary>
            ///<para>エコ設定1 拡張機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public string KaAdrsEc1;

            ///<summary>
            ///<para>エコ設定2 拡張機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public string KaAdrsEc2;

            ///<summary>
            ///<para>エコ設定3 拡張機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public string KaAdrsEc3;

            ///<summary>
            ///<para>SC ﾊﾟﾈﾙ設定 ｻﾌﾞﾈｯﾄﾏｽｸ(SCのﾊﾟﾈﾙ設定毎に有効値決定)</para>
            ///</summary>
            public string SubnetMaskLan;

            ///<summary>
            ///<para>SC ﾊﾟﾈﾙ設定 ｿﾌﾄｳｪｱ ｹﾞｰﾄｳｪｲｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)</para>
            ///</summary>
            public string GwLan;

            ///<summary>
            ///<para>SC ﾊﾟﾈﾙ設定 MACｱﾄﾞﾚｽ</para>
            ///</summary>
            public string MacAddress;

            ///<summary>
            ///<para>IF省エネ設計値 動力回路数</para>
            ///</summary>
            public string IPPowerCount;

            ///<summary>
            ///<para>ﾎﾟｰﾄ省エネ設計値 動力回路数</para>
            ///</summary>
            public Int32 PortPowerCount;

            ///<summary>
            ///<para>WHM接続台数</para>
            ///</summary>
            public Int32 WhmNo;

            ///<summary>
            ///<para>PortIoNotify IPアドレス</para>
            ///</summary>
            public string IPIoNotify;

            ///<summary>
            ///<para>PortIoNotify ポート番号</para>
            ///</summary>
            public Int32 PortIoNotify;

            ///<summary>
            ///<para>IF現在電力演算 演算対象外のIPｱﾄﾞﾚｽ</para>
            ///</summary>
            public string IPDemand;

            ///<summary>
            ///<para>ﾎﾟｰﾄ現在電力演算 演算対象外のﾎﾟｰﾄNO</para>
            ///</summary>
            public Int32 PortDemand;

            ///<summary>
            ///<para>現在電力演算データの単位</para>
            ///</summary>
            public string DemandUnit;

            ///<summary>
            ///<para>CPｱﾄﾞﾚｽ 収集対象外CPｱﾄﾞﾚｽ</para>
            ///</summary>
            public string MCpAdrs;

            ///<summary>
            ///<para>IF現在電力演算(G-50専用) 演算対象外のIPｱﾄﾞﾚｽ</para>
            ///</summary>
            public string IPDemandG50;

            /// <summary>
            /// TR周期切換
            /// </summary>
            public TrendInterval TrendInterval;

            ///<summary>
            ///<para>外気ｾﾝｻｰｱﾄﾞﾚｽ</para>
            ///</summary>
            public string OutTempAdrs;

            ///<summary>
            ///<para>M-NET機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public Int32 MnetAdrs;

            ///<summary>
            ///<para>拡張機能ｱﾄﾞﾚｽ</para>
            ///</summary>
            public string KaAdrs;

            /// <summary>
            /// SC操作禁止
            /// </summary>
            public Prohibit Prohibit;

            /// <summary>
            /// 使用機能
            /// </summary>
            public External External;

            /// <summary>
            /// SC M-NET異常検出状態
            /// </summary>
            public MnetStatus MnetStatus;

            /// <summary>
            /// エコ設定1 SC M-NET異常検出状態
            /// </summary>
            public MnetStatus MnetStatusEc1;

            /// <summary>
            /// エコ設定2 SC M-NET異常検出状態
            /// </summary>
            public MnetStatus MnetStatusEc2;

            /// <summary>
            /// エコ設定3 SC M-NET異常検出状態
            /// </summary>
            public MnetStatus MnetStatusEc3;

            ///<summary>
            ///<para>SC ﾊﾟﾈﾙ設定 SCﾊﾟﾈﾙｱﾄﾞﾚｽ(SCのﾊﾟﾈﾙ設定毎に有効値決定)</para>
            ///</summary>
            public string LocalAddress;

            ///<summary>
            ///<para>メール通知設定 SMTPｻｰﾊﾞ ｱﾄﾞﾚｽ</para>
            ///</summary>
            public string SmtpServer;

            ///<summary>
            ///<para>メール通知設定 受信ﾒｰﾙ確認時間</para>
            ///</summary>
            public Int32 PopInterval;

            ///<summary>
            ///<para>メール通知設定 受信ﾒｰﾙ確認最小値</para>
            ///</summary>
            public Int32 PopIntervalMin;

            ///<summary>
            ///<para>SMTP認証あり/なし</para>
            ///</summary>
            public SMTPAuth SmtpAuth;

            ///<summary>
            ///<para>SMTP認証 ポート番号</para>
            ///</summary>
            public Int32 PortNo;
        }

        ///<summary>
        ///SystemDataの取得モード
        ///</summary>
        public enum SystemDataMode
        {
            ///<summary>
            ///<para>System情報</para>
            ///</summary>
            SystemInfo,

            ///<summary>
            ///<para>温度単位</para>
            ///</summary>
            TempUnit,

            ///<summary>
            ///<para>TR周期</para>
            ///</summary>
            MctMeasureTrend,

            ///<summary>
            ///<para>省エネ</para>
            ///</summary>
            EnergySystem,

            ///<summary>
            ///<para>外気温インターロックセンサー</para>
            ///</summary>
            OutTempInterlockSensor,

            ///<summary>
            ///<para>エコ設定情報</para>
            ///</summary>
            EcInfo,

            ///<summary>
            ///<para>SCのM-NET異常検出状態</para>
            ///</summary>
            MnetStatus,

            ///<summary>
            ///<para>IoNotify情報</para>
            ///</summary>
            IoNotify,

            ///<summary>
            ///<para>メンテナンスモードに移行して、データを取得し終わった情報</para>
            ///</summary>
            MainteMode,

            ///<summary>
            ///<para>SMTP認証情報</para>
            ///</summary>
            SMTPAuth,
        }

        /// <summary>
        /// システム情報温度単位切換
        /// </summary>
        public enum TempUnit
        {
            /// <summary>
            /// ｾﾝﾁｸﾞﾚｰﾄﾞ
            /// </summary>
            C,
            /// <summary>
            /// ﾌｧﾚﾝﾍﾀｰﾄ
            /// </summary>
            F,
        }

        /// <summary>
        /// システム情報区切り文字切換
        /// </summary>
        public enum CSVSeparator
        {
            /// <summary>
            /// 「,」カンマ
            /// </summary>
            COMMA,
            /// <summary>
            /// 「;」セミコロン
            /// </summary>
            SEMICOLON,
        }

        /// <summary>
        /// システム情報小数点形式切換
        /// </summary>
        public enum DecimalPoint
        {

            /// <summary>
            /// 「.」ドット
            /// </summary>
            DOT,

            /// <summary>
            /// 「,」カンマ
            /// </summary>
            COMMA,
        }

        /// <summary>
        /// システム情報TR周期切換
        /// </summary>
        public enum TrendInterval
        {
            /// <summary>
            /// 1分
            /// </summary>
            OneMinute = 1,
            /// <summary>
            /// 2分
            /// </summary>
            TwoMinutes = 2,
            /// <summary>
            /// 5分
            /// </summary>
            FiveMinutes = 5,
        }

        /// <summary>
        /// システム情報エコ設定
        /// </summary>
        public enum UseEc
        {
            /// <summary>
            /// 使用
            /// </summary>
            USE,
            /// <summary>
            /// 未使用
            /// </summary>
            NOT_USE,
        }

        /// <summary>
        /// SCのM-NET異常検出状態
        /// </summary>
        public enum MnetStatus
        {
            /// <summary>
            /// 初期設定中
            /// </summary>
            INITIAL,

            /// <summary>
            /// 正常
            /// </summary>
            NORMAL,
        }

        /// <summary>
        /// SCのSMTP認証
        /// </summary>
        public enum SMTPAuth
        {
            /// <summary>
            /// なし
            /// </summary>
            DISABLE,

            /// <summary>
            /// あり
            /// </summary>
            ENABLE,
        }

        /// <summary>
        /// システム情報機種
        /// </summary>
        public enum Model
        {
            /// <summary>
            /// G-50標準形
            /// </summary>
            G_50,
            /// <summary>
            /// G-50標準形 A形
            /// </summary>
            G_50A,
            /// <summary>
            /// G-50標準形 B形
            /// </summary>
            G_50B,
            /// <summary>
            /// G-50標準形 BA形
            /// </summary>
            G_50BA,
            /// <summary>
            /// AG-150A本体連動システム用 
            /// </summary>
            AG_150,
            /// <summary>
            /// AG-150A本体連動システム用 A形
            /// </summary>
            AG_150A,
            /// <summary>
            /// AG-150A 内蔵用 A形
            /// </summary>
            AG_150A_A,
            /// <summary>
            /// GB-50AD
            /// </summary>
            GB_50AD,
            /// <summary>
            /// GB-50ADA 
            /// </summary>
            GB_50ADA_J,
            /// <summary>
            /// GB-50ADA A形 
            /// </summary>
            GB_50ADA_A,
            /// <summary>
            /// PAC-YG50（ECO）
            /// </summary>
            PAC_YG50EC,
            /// <summary>
            /// PAC-YG50（ECO）A形
            /// </summary>
            PAC_YG50ECA,
            /// <summary>
            /// EB-50GU
            /// </summary>
            EB_50GU,
            /// <summary>
            /// EB-50GU J形 
            /// </summary>
            EB_50GU_J,
            /// <summary>
            /// EB-50GU A形 
            /// </summary>
            EB_50GU_A,
            /// <summary>
            /// CMS-RMD J形
            /// </summary>
            CMS_RMD_J,
            /// <summary>
            /// AE-200J
            /// </summary>
            AE_200J,
            /// <summary>
            /// AE-200E
            /// </summary>
            AE_200E,
            /// <summary>
            /// AE-200A
            /// </summary>
            AE_200A,
            /// <summary>
            /// AE-200C
            /// </summary>
            AE_200C,
            /// <summary>
            /// AE-50J
            /// </summary>
            AE_50J,
            /// <summary>
            /// AE-50E
            /// </summary>
            AE_50E,
            /// <summary>
            /// AE-50A
            /// </summary>
            AE_50A,
            /// <summary>
            /// AE-50C
            /// </summary>
            AE_50C,
            /// <summary>
            /// EW-50J
            /// </summary>
            EW_50J,
            /// <summary>
            /// EW-50E
            /// </summary>
            EW_50E,
            /// <summary>
            /// EW-50A
            /// </summary>
            EW_50A,
            /// <summary>
            /// EW-50C
            /// </summary>
            EW_50C,
        }

        /// <summary>
        /// SC操作禁止
        /// </summary>
        public enum Prohibit
        {
            /// <summary>
            /// 禁止しない
            /// </summary>
            SC_ALL,
            /// <summary>
            /// 禁止する
            /// </summary>
            RC_ONLY,
        }

        /// <summary>
        /// 使用機能を設定
        /// </summary>
        public enum External
        {
            /// <summary>
            /// なし
            /// </summary>
            WITHOUT,
            /// <summary>
            /// 緊急停止
            /// </summary>
            EMERGENCY,
            /// <summary>
            /// ON/OFF
            /// </summary>
            ONOFF,
            /// <summary>
            /// 緊急停止 + ON/OFF
            /// </summary>
            ALL = EMERGENCY | ONOFF,
        }

        #endregion
    }
}
