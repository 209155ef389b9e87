/*
 * Builds and parses the XML for a drive list. The data is a list of rows, each row a set of typed
 * attribute values keyed by DriveListAttr, plus an optional Area key and an Ec type on the
 * enclosing element. The static driveListAttrInfo table fixes each attribute's value type and its
 * enabled check. Initialize turns that table into attrDataList, the per-instance templates that
 * every add method looks up through the private indexer. Rows enter driveListData through
 * AddKeyValue(int), AddAllValues, AddStringAllValues or CreateXmlFromString. They leave as
 * DriveListValue structs, string dictionaries, or Get and Set command elements built for XmlBase.
 */
namespace Selvaro.Framework.TG_2000.Xml
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// ドライブリストデータ連携項目のＸＭＬを作成および操作します。
    /// </summary>
    public sealed class XmlDriveList
        : XmlBase
    {
        /// <summary>
        /// Ｇｅｔコマンドタグ
        /// </summary>
        private static readonly string commondTagName = ResourceStrings.GetCommandString();

        /// <summary>
        /// このインスタンスが対象とするタグ
        /// </summary>
        private static readonly string targetTagName = (string)ResourceStrings.GetString552();

        /// <summary>
        /// Ｓｅｔコマンドタグ
        /// </summary>
        private static readonly string binomialTagName = (string)ResourceStrings.GetString128();

        // 属性データリスト
        private List<XmlData> attrDataList;

        // 設定情報のリスト
        private List<List<XmlData>> driveListData;

        // （単数）
        private XmlData area;

        // 属性の有効属性
        private static IsAttributeEnabled isAttributeEnabled;

        /// <summary>
        /// 属性情報の一覧
        /// </summary>
        private static XmlDriveListAttrData[] driveListAttrInfo = new XmlDriveListAttrData[]
        {
            new XmlDriveListAttrData(DriveListAttr.Area, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.Group, typeof(int), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.Drive, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.Mode, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.ModeStatus, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.SetTemp, typeof(double), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.InletTemp, typeof(double), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.AirDirection, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.FanSpeed, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.RemoCon, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.DriveItem, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.ModeItem, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.SetTempItem, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.FilterItem, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.CheckWaterItem, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.Ventilation, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.VentiDrive, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.VentiFan, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.Schedule, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.EnergyControl, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.SetbackControl, typeof(string), IsStaticAttributeEnabled),
            new XmlDriveListAttrData(DriveListAttr.FilterSign, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.CheckWater, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.ErrorSign, typeof(string), (System.Enum p) => true),
            new XmlDriveListAttrData(DriveListAttr.TurnOff, typeof(string), (System.Enum p) => true),
        };

        /// <summary>
        /// 属性が有効かを判断します。
        /// </summary>
        /// <param name="p">属性情報</param>
        /// <returns>有効な場合 true</returns>
        private static bool IsStaticAttributeEnabled(System.Enum p)
        {
            // Calls whichever instance last ran the four-argument constructor, because
            // isAttributeEnabled is static and each construction overwrites it. If the field is
            // still null, the answer is false. Six table entries use this method: CheckWaterItem,
            // VentiDrive, VentiFan, Schedule, EnergyControl and SetbackControl. They are therefore
            // disabled unless the current instance's IsEnabled approves them. The other nineteen
            // entries use a lambda that always returns true and never reach this method.
            return (!object.ReferenceEquals(XmlDriveList.isAttributeEnabled, null) ? XmlDriveList.isAttributeEnabled(p) : false);
        }

        /// <summary>
        /// 属性情報のデータ構造
        /// </summary>
        private class XmlDriveListAttrData
        {
            /// <summary>
            /// 属性情報
            /// </summary>
            public DriveListAttr attr;

            /// <summary>
            /// 型情報
            /// </summary>
            public Type type;

            /// <summary>
            /// 属性の有効判断
            /// </summary>
            public IsAttributeEnabled isEnabled;

            /// <summary>
            /// 属性情報のデータ構造
            /// </summary>
            /// <param name="attr">属性情報</param>
            /// <param name="type">型情報</param>
            /// <param name="isEnabled">属性の有効判断</param>
            public XmlDriveListAttrData(DriveListAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                // Holds one row of driveListAttrInfo: the attribute, the CLR type that picks which
                // XmlValue slot (int32Val, doubleVal, boolVal or stringVal) carries its value, and
                // the check that decides validAttribute.
                this.attr = attr;
                // Initialize copies this type into each template's valType. That valType then
                // steers parsing in CreateXmlFromString and AddStringAllValues, and formatting in
                // CreateSetCommand and GetAllStringValues.
                this.type = type;
                // Invoked only from Initialize, so its verdict is fixed per instance at
                // construction time; later changes to the static delegate do not touch templates
                // that already exist.
                this.isEnabled = isEnabled;
            }
        }

        /// <summary>
        /// 設定値のデータ構造
        /// </summary>
        private class XmlData
        {
            /// <summary>
            /// 属性が有効か
            /// </summary>
            public bool validAttribute;

            /// <summary>
            /// 属性情報
            /// </summary>
            public DriveListAttr atttibuteType;

            /// <summary>
            /// 設定値
            /// </summary>
            public XmlValue value;
        }

        /// <summary>
        /// 風向
        /// </summary>
        public enum AirDirection
        {
            /// <summary>
            /// 水平
            /// </summary>
            HORIZONTAL = 0,

            /// <summary>
            /// 中間０
            /// </summary>
            MID0 = 1,

            /// <summary>
            /// 中間１
            /// </summary>
            MID1 = 2,

            /// <summary>
            /// 中間２
            /// </summary>
            MID2 = 3,

            /// <summary>
            /// 鉛直
            /// </summary>
            VERTICAL = 4,

            /// <summary>
            /// 上下スイング
            /// </summary>
            SWING = 5,
            
            /// <summary>
            /// 自動
            /// </summary>
            AUTO = 6,
        }

        /// <summary>
        /// エアコンのリモコン操作の許可
        /// </summary>
        public enum RemoCon
        {
            /// <summary>
            /// エアコンのリモコン操作の禁止
            /// </summary>
            PROHIBIT = 0,

            /// <summary>
            /// エアコンのリモコン操作の許可
            /// </summary>
            PERMIT = 1,
        }

        /// <summary>
        /// リモコンの操作項目を許可
        /// </summary>
        public enum RemoConItem
        {
            /// <summary>
            /// 許可
            /// </summary>
            CHK_ON = 0,

            /// <summary>
            /// 禁止
            /// </summary>
            CHK_OFF = 1,
        }

        /// <summary>
        /// 換気設定
        /// </summary>
        public enum Ventilation
        {
            /// <summary>
            /// 大風速
            /// </summary>
            HIGH = 0,

            /// <summary>
            /// 少風速
            /// </summary>
            LOW = 1,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = 2,
        }

        /// <summary>
        /// 風量
        /// </summary>
        public enum FanSpeed
        {
            /// <summary>
            /// 高
            /// </summary>
            HIGH = 0,

            /// <summary>
            /// 中１
            /// </summary>
            MID1 = 1,

            /// <summary>
            /// 中２
            /// </summary>
            MID2 = 2,

            /// <summary>
            /// 低
            /// </summary>
            LOW = 3,

            /// <summary>
            /// 超低
            /// </summary>
            EXLOW = 4,

            /// <summary>
            /// 自動
            /// </summary>
            AUTO = 5,
        }

        /// <summary>
        /// 運転モード
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// HEAT
            /// </summary>
            HEAT = 0,

            /// <summary>
            /// COOL
            /// </summary>
            COOL = 1,

            /// <summary>
            /// FAN
            /// </summary>
            FAN = 2,

            /// <summary>
            /// DRY
            /// </summary>
            DRY = 3,

            /// <summary>
            /// AUTO
            /// </summary>
            AUTO = 4,

            /// <summary>
            /// AUTO(HEAT)
            /// </summary>
            AUTOHEAT = 5,

            /// <summary>
            /// AUTO(COOL)
            /// </summary>
            AUTOCOOL = 6,

            /// <summary>
            /// 全熱熱交換 
            /// </summary>
            HEATRECOVERY = 7,

            /// <summary>
            /// 冷暖房自動切替
            /// </summary>
            LC_AUTO = 8,

            /// <summary>
            /// 外気冷房
            /// </summary>
            BYPASS = 9,

            /// <summary>
            /// 通常暖房
            /// </summary>
            HEATING = 10,

            /// <summary>
            /// 省エネ暖房
            /// </summary>
            HEATING_ECO = 11,

            /// <summary>
            /// 給湯運転
            /// </summary>
            HOT_WATER = 12,

            /// <summary>
            /// 不凍運転
            /// </summary>
            ANTI_FREEZE = 13,

            /// <summary>
            /// 冷房
            /// </summary>
            COOLING = 14,
        }

        /// <summary>
        /// ＯＮ／ＯＦＦ
        /// </summary>
        public enum OnOff
        {
            /// <summary>
            /// ON
            /// </summary>
            ON = 0,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = 1,
        }

        /// <summary>
        /// ドライブのＯＮ／ＯＦＦ
        /// </summary>
        public enum Drive
        {
            /// <summary>
            /// OFF
            /// </summary>
            OFF = 0,

            /// <summary>
            /// ON
            /// </summary>
            ON = 1,

            /// <summary>
            /// テスト運転
            /// </summary>
            TESTRUN = 2,
        }

        /// <summary>
        /// エンザイムオンライナーのＯＮ／ＯＦＦ／リセット
        /// </summary>
        public enum OnOffReset
        {
            /// <summary>
            /// ON
            /// </summary>
            ON = 0,

            /// <summary>
            /// OFF
            /// </summary>
            OFF = 1,

            /// <summary>
            /// RESET
            /// </summary>
            RESET = 2,
        }

        /// <summary>
        /// 弱冷房換気運転許可フラグ
        /// </summary>
        public enum VentiFan
        {
            /// <summary>
            /// 大風速
            /// </summary>
            HIGH = 0,

            /// <summary>
            /// 小風速
            /// </summary>
            LOW = 1,
        }

        /// <summary>
        /// 使用可能／使用不可
        /// </summary>
        public enum Enabled
        {
            /// <summary>
            /// 使用可能
            /// </summary>
            ENABLE = 0,

            /// <summary>
            /// 使用不可
            /// </summary>
            DISABLE = 1,
        }

        /// <summary>
        /// ドライブリスト要素データ構造体
        /// </summary>
        public struct DriveListValue
        {
            /// <summary>
            /// エリア
            /// </summary>
            public int Area;

            /// <summary>
            /// グループエコ番号
            /// </summary>
            public int Group; 

            /// <summary>
            /// ドライブのＯＮ／ＯＦＦ
            /// </summary>
            public Drive Drive;

            /// <summary>
            /// 運転モード
            /// </summary>
            public Mode Mode;

            /// <summary>
            /// ＭＯＤＥ指定
            /// </summary>
            public Enabled ModeStatus;

            /// <summary>
            /// 設定温度
            /// </summary>
            public double SetTemp; 

            /// <summary>
            /// 吸込温度 
            /// </summary>
            public double InletTemp;

            /// <summary>
            /// 変更後の風向
            /// </summary>
            public AirDirection AirDirection;

            /// <summary>
            /// 風量
            /// </summary>
            public FanSpeed FanSpeed;

            /// <summary>
            /// リモコン
            /// </summary>
            public RemoCon RemoCon;

            /// <summary>
            /// 「ON／OFF」許可
            /// </summary>
            public RemoConItem DriveItem;

            /// <summary>
            /// 「モード変更」許可
            /// </summary>
            public RemoConItem ModeItem;

            /// <summary>
            /// 「温度変更」許可
            /// </summary>
            public RemoConItem SetTempItem;

            /// <summary>
            /// 「フィルターサイン」リセット許可
            /// </summary>
            public RemoConItem FilterItem;

            /// <summary>
            /// 「冷却水量確認」リセット許可
            /// </summary>
            public RemoConItem CheckWaterItem;

            /// <summary>
            /// 換気
            /// </summary>
            public Ventilation Ventilation;

            /// <summary>
            /// 換気通風扇のＯＮ／ＯＦＦ
            /// </summary>
            public OnOff VentiDrive;

            /// <summary>
            /// 換気設定
            /// </summary>
            public VentiFan VentiFan;

            /// <summary>
            /// スケジュール
            /// </summary>
            public OnOff Schedule;

            /// <summary>
            /// 省エネ設定値
            /// </summary>
            public OnOff EnergyControl;

            /// <summary>
            /// 設定値
            /// </summary>
            public OnOff SetbackControl;

            /// <summary>
            /// フィルターサイン (フィルターお手入れ表示の有無) 
            /// </summary>
            public OnOff FilterSign;

            /// <summary>
            /// 冷却水量確認 
            /// </summary>
            public OnOff CheckWater;

            /// <summary>
            /// エラー表示
            /// </summary>
            public OnOff ErrorSign;

            /// <summary>
            /// 消し忘れ通知
            /// </summary>
            public OnOff TurnOff;
        }

        /// <summary>
        /// <see cref="XmlDriveList"/> クラス の新しいインスタンスを初期化します。
        /// </summary>
        internal XmlDriveList()
            : this(XmlFactory.SCType.None)
        {
        }

        /// <summary>
        /// <see cref="XmlDriveList"/> クラス の新しいインスタンスを初期化します。
        /// </summary>
        internal XmlDriveList(XmlFactory.SCType type)
            : this(type, (System.Enum p) => true, (System.Enum p, ref XmlValue v) => true)
        {
        }

        /// <summary>
        /// <see cref="XmlDriveList"/> クラス の新しいインスタンスを初期化します。
        /// </summary>
        internal XmlDriveList(IsAttributeEnabled onAttributeEnabled, IsAttributeValueEnabled onAttributeValueEnabled)
            : this(XmlFactory.SCType.None, onAttributeEnabled, onAttributeValueEnabled)
        {
        }

        /// <summary>
        /// <see cref="XmlDriveList"/> クラス の新しいインスタンスを初期化します。
        /// </summary>
        internal XmlDriveList(XmlFactory.SCType type, IsAttributeEnabled onAttributeEnabled, IsAttributeValueEnabled onAttributeValueEnabled)
            : base(type, onAttributeEnabled, onAttributeValueEnabled)
        {
            // Must run before Initialize, because the six entries wired to
            // IsStaticAttributeEnabled read this static field while Initialize evaluates them.
            // With the two lines swapped, the first instance would see null and disable those six
            // entries, and every later instance would be judged by the previous instance's
            // IsEnabled. Because the field is static, building another XmlDriveList rebinds it for
            // any evaluation that follows.
            XmlDriveList.isAttributeEnabled = this.IsEnabled;
            // Creates the empty row list and the per-attribute templates; every add, read and
            // command method below assumes both lists exist.
            this.Initialize();
        }

        #region メソッド

        #region "ドライブリスト取得"

        /// <summary>
        /// 登録されているドライブリストを返します。
        /// </summary>
        /// <returns>ドライブリストの一覧</returns>
        public List<DriveListValue> GetAllValues()
        {
            // Reassigned by SetAllValue for every row; the out parameter guarantees a fully
            // assigned struct each time, so no values leak from one row to the next.
            DriveListValue value;
            var list = new List<DriveListValue>();

            // 取説では１つのxmlに最大２つ記述できると記載されているのでforeach 
            foreach (List<XmlData> data in driveListData)
            {
                // Converts one stored row into a DriveListValue. Attributes that are absent from
                // the row, disabled, or unparsable keep the struct default; for example Drive
                // stays OFF (0) and Mode stays HEAT (0).
                this.SetAllValue(data, out value);
                // The result keeps the order in which rows were added or parsed, so index 0 is the
                // earliest row.
                list.Add(value);
            }

            // Returns an empty list, never null, when no rows have been stored.
            return list;
        }

        /// <summary>
        /// 登録されているドライブリストを返します。
        /// </summary>
        /// <param name="attr">検索対象の属性情報</param>
        /// <param name="key">検索するキー情報</param>
        /// <param name="values">検索結果１件分</param>
        public void GetAllValues(DriveListAttr attr, int key, out DriveListValue values)
        {
            // Assigned first so that when nothing matches, the out parameter holds an all-default
            // struct, identical to a row whose Group is 0 and whose other fields are defaults.
            values = default(DriveListValue);

            // Only Group works as a lookup key; any other attribute returns the default struct
            // without searching the rows.
            if (attr != DriveListAttr.Group)
            {
                return;
            }

            // Rows are searched in insertion order and the first match wins, so when two rows
            // carry the same Group number the later one is never returned.
            foreach (List<XmlData> data in driveListData)
            {
                foreach (XmlData x in data)
                {
                    // Since attr must be Group here, only a row's Group entry can match. Its
                    // int32Val is compared with key, and entries disabled at construction are
                    // ignored. Example: with rows holding Group 1 and Group 5, key 5 returns the
                    // second row and key 3 leaves the default struct.
                    if (x.atttibuteType == attr && x.value.int32Val == key && x.validAttribute == true)
                    {
                        // The whole matching row is converted, not just its Group entry, so the
                        // caller gets every valid attribute of that row.
                        this.SetAllValue(data, out values);
                        // Returning from inside both loops stops the search at the first matching
                        // row.
                        return;
                    }
                }
            }
        }
        #endregion

        #region "ドライブリスト更新"

        /// <summary>
        /// 指定された属性にキー情報を追加します。
        /// </summary>
        /// <param name="attr">属性情報</param>
        /// <param name="key">キー情報</param>
        public void AddKeyValue(DriveListAttr attr, string key)
        {
            // This overload accepts only Area and silently ignores any other attribute; Group keys
            // go through the int overload.
            if (attr != DriveListAttr.Area)
            {
                return;
            }

            // Area's table entry always reports enabled, so the indexer finds its template here; a
            // null result would skip the whole call.
            XmlData dat = this[attr];
            if (dat != null)
            {
                // Starting from the template's value carries over valType, which is string for
                // Area, before the key text is placed in stringVal.
                XmlValue value = dat.value;
                value.stringVal = key;

                // IsAttributeEnabled from XmlBase receives the value by ref and may adjust or
                // reject it. A rejected key leaves any Area stored earlier untouched.
                if (this.IsAttributeEnabled(attr, ref value) == true)
                {
                    // A new XmlData is built rather than writing into the template object, which
                    // stays in attrDataList for later lookups.
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = value;

                    // Replaces any earlier Area key, so only one is kept. CreateMainly writes it
                    // as an attribute of the target element rather than into any row.
                    this.area = data;
                }
            }
        }

        /// <summary>
        /// 指定された属性にキー情報を追加します。
        /// </summary>
        /// <param name="attr">属性情報</param>
        /// <param name="key">キー情報</param>
        public void AddKeyValue(DriveListAttr attr, int key)
        {
            // Only Group is accepted; each successful call appends one new row keyed by that group
            // number.
            if (attr != DriveListAttr.Group)
            {
                return;
            }

            // Group's table entry always reports enabled, so its template is found and its valType
            // is int.
            XmlData dat = this[attr];
            if (dat != null)
            {
                XmlValue value = dat.value;
                // The key is stored in the int slot, matching Group's int type from the table.
                value.int32Val = key;

                // If validation rejects the key, no row is added and driveListData is unchanged.
                if (this.IsAttributeEnabled(attr, ref value) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = value;

                    // The Group entry is placed first in the new row, ahead of the other
                    // attributes.
                    var newlist = new List<XmlData>();
                    newlist.Add(data);

                    // The rest of the row is filled with every other template from attrDataList,
                    // including Area and the disabled ones. These are the same XmlData objects
                    // that attrDataList holds, not copies made here, so the row carries the
                    // templates' unset values. Readers and CreateSetCommand drop the disabled ones
                    // by validAttribute.
                    foreach (XmlData tmp in this.attrDataList)
                    {
                        if (tmp.atttibuteType != DriveListAttr.Group)
                        {
                            newlist.Add(tmp);
                        }
                    }

                    // The row added here holds only the key plus templates. AddAllValues never
                    // fills it and always appends a separate row of its own.
                    this.driveListData.Add(newlist);
                }
            }
        }

        /// <summary>
        /// 指定された属性にキー情報以外を追加します。
        /// </summary>
        /// <param name="value">追加したい情報（上書きされるのでキーは入れないで下さい）</param>
        public void AddAllValues(ref DriveListValue value)
        {
            // Collects one XmlData for each attribute of value that passes both the template
            // lookup and IsAttributeEnabled. Area is never read from value, so an Area key must be
            // set through AddKeyValue.
            var newlist = new List<XmlData>();

            //// グループ 
            XmlData dat;
            // The indexer returns null for attributes disabled at construction; each block below
            // is then skipped and that field of value is ignored.
            dat = this[DriveListAttr.Group];
            if (dat != null)
            {
                // The template value supplies valType, and only the slot matching the table type
                // is overwritten, here int32Val with the group number.
                XmlValue temp = dat.value;
                temp.int32Val = value.Group;
                // A false result drops just this attribute; the row is still built from whatever
                // other attributes pass.
                if (this.IsAttributeEnabled(DriveListAttr.Group, ref temp) == true)
                {
                    var set = new XmlData();

                    set.atttibuteType = dat.atttibuteType;
                    set.validAttribute = dat.validAttribute;
                    set.value = temp;
                    newlist.Add(set);
                }
            }

            // ドライブ
            dat = this[DriveListAttr.Drive];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Enum names become the stored text, e.g. Drive.TESTRUN becomes "TESTRUN";
                // SetAllValue later turns the same name back into the enum with Enum.Parse.
                temp.stringVal = value.Drive.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.Drive, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // モード 
            dat = this[DriveListAttr.Mode];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Mode.AUTOHEAT is stored as "AUTOHEAT" and Mode.LC_AUTO as "LC_AUTO", the member
                // names exactly as declared.
                temp.stringVal = value.Mode.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.Mode, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // モード指定 
            dat = this[DriveListAttr.ModeStatus];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // ModeStatus uses the Enabled enum, so the stored text is "ENABLE" or "DISABLE".
                temp.stringVal = value.ModeStatus.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.ModeStatus, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 設定温度 
            dat = this[DriveListAttr.SetTemp];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Temperatures skip string conversion: the double goes straight into doubleVal,
                // matching SetTemp's double table type, and CreateSetCommand formats it with
                // double.ToString.
                temp.doubleVal = value.SetTemp; 

                if (this.IsAttributeEnabled(DriveListAttr.SetTemp, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 吸込温度 
            dat = this[DriveListAttr.InletTemp];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Same path as SetTemp: the double is stored in doubleVal and validated before it
                // is added.
                temp.doubleVal = value.InletTemp; 

                if (this.IsAttributeEnabled(DriveListAttr.InletTemp, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 変更後の風向
            dat = this[DriveListAttr.AirDirection];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // AirDirection.SWING is stored as "SWING". A value outside the enum, such as
                // (AirDirection)9, is stored by Enum.ToString as "9", which Enum.Parse also
                // accepts when reading back.
                temp.stringVal = value.AirDirection.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.AirDirection, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 風量
            dat = this[DriveListAttr.FanSpeed];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // FanSpeed.EXLOW is stored as "EXLOW", and FanSpeed.AUTO as "AUTO".
                temp.stringVal = value.FanSpeed.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.FanSpeed, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // リモコン
            dat = this[DriveListAttr.RemoCon];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // RemoCon stores "PROHIBIT" or "PERMIT"; PROHIBIT is 0, the value a default struct
                // carries.
                temp.stringVal = value.RemoCon.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.RemoCon, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 「ON／OFF」許可
            dat = this[DriveListAttr.DriveItem];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // The five permission fields share the RemoConItem enum, so each stores "CHK_ON"
                // or "CHK_OFF". CHK_ON is 0, so a default struct asks to permit.
                temp.stringVal = value.DriveItem.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.DriveItem, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 「モード変更」許可
            dat = this[DriveListAttr.ModeItem];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Mode-change permission follows the same RemoConItem conversion as DriveItem.
                temp.stringVal = value.ModeItem.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.ModeItem, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 「温度変更」許可
            dat = this[DriveListAttr.SetTempItem];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Temperature-change permission, again stored as a RemoConItem name.
                temp.stringVal = value.SetTempItem.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.SetTempItem, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 「フィルターサイン」リセット許可
            dat = this[DriveListAttr.FilterItem];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Filter-sign reset permission, again stored as a RemoConItem name.
                temp.stringVal = value.FilterItem.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.FilterItem, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 「冷却水量確認」リセット許可
            dat = this[DriveListAttr.CheckWaterItem];
            // CheckWaterItem is one of the six attributes whose template is enabled only if the
            // instance's IsEnabled approved it at construction. When it did not, dat is null and
            // this field of value is ignored.
            if (dat != null)
            {
                XmlValue temp = dat.value;

                temp.stringVal = value.CheckWaterItem.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.CheckWaterItem, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 換気
            dat = this[DriveListAttr.Ventilation];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Ventilation stores "HIGH", "LOW" or "OFF".
                temp.stringVal = value.Ventilation.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.Ventilation, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 換気通風扇のＯＮ／ＯＦＦ
            dat = this[DriveListAttr.VentiDrive];
            // VentiDrive, and the four attributes after VentiFan up to SetbackControl, are also
            // conditionally enabled at construction, so each of these blocks may be skipped
            // entirely.
            if (dat != null)
            {
                XmlValue temp = dat.value;

                temp.stringVal = value.VentiDrive.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.VentiDrive, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 換気設定
            dat = this[DriveListAttr.VentiFan];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // VentiFan stores "HIGH" or "LOW".
                temp.stringVal = value.VentiFan.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.VentiFan, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // スケジュール 
            dat = this[DriveListAttr.Schedule];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // Schedule uses OnOff, whose ON is 0, so a default struct stores "ON".
                temp.stringVal = value.Schedule.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.Schedule, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // ONSP 
            dat = this[DriveListAttr.EnergyControl];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // EnergyControl is stored as an OnOff name and is subject to the construction-time
                // enabled check.
                temp.stringVal = value.EnergyControl.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.EnergyControl, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 設定値 
            dat = this[DriveListAttr.SetbackControl];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // SetbackControl is the last of the six conditionally enabled attributes and is
                // stored as an OnOff name.
                temp.stringVal = value.SetbackControl.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.SetbackControl, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // フィルターサイン 
            dat = this[DriveListAttr.FilterSign];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // FilterSign and the three attributes after it are always enabled by the table, so
                // only IsAttributeEnabled can drop them.
                temp.stringVal = value.FilterSign.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.FilterSign, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 冷却水量確認 
            dat = this[DriveListAttr.CheckWater];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // CheckWater is stored as "ON" or "OFF".
                temp.stringVal = value.CheckWater.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.CheckWater, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // エラー表示 
            dat = this[DriveListAttr.ErrorSign];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // ErrorSign is stored as "ON" or "OFF".
                temp.stringVal = value.ErrorSign.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.ErrorSign, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 消し忘れ通知
            dat = this[DriveListAttr.TurnOff];
            if (dat != null)
            {
                XmlValue temp = dat.value;

                // TurnOff is stored as "ON" or "OFF"; it is the last attribute added, so it ends
                // the row's order.
                temp.stringVal = value.TurnOff.ToString();

                if (this.IsAttributeEnabled(DriveListAttr.TurnOff, ref temp) == true)
                {
                    var data = new XmlData();

                    data.atttibuteType = dat.atttibuteType;
                    data.validAttribute = dat.validAttribute;
                    data.value = temp;

                    newlist.Add(data);
                }
            }

            // 設定されているかの最終確認 
            if (newlist.Count > 0) 
            {
                // A row is stored only when at least one attribute survived. If every template was
                // disabled or rejected, the call leaves driveListData unchanged.
                this.driveListData.Add(newlist);
            }
        }
        #endregion

        #region "ドライブリスト取得（非推奨）"

        /// <summary>
        /// 登録されているドライブリストを返します。
        /// </summary>
        /// <returns>ドライブリストの一覧</returns>
        [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
        public List<Dictionary<DriveListAttr, string>> GetAllStringValues()
        {
            // Builds one dictionary per stored row that has at least one valid attribute, mapping
            // the attribute to its value as text.
            var list = new List<Dictionary<DriveListAttr, string>>();
            // Reused across rows until it receives an entry. Rows whose entries are all disabled
            // therefore produce no dictionary, and the list can be shorter than driveListData.
            var value = new Dictionary<DriveListAttr, string>();

            // 取説では最大です２つ記述できると記載されているのでforeach 
            foreach (List<XmlData> datas in this.driveListData)
            {
                foreach (XmlData data in datas)
                {
                    // Disabled attributes, including the disabled templates that AddKeyValue(int)
                    // pads into a row, never appear in the result.
                    if (data.validAttribute == false)
                    {
                        continue;
                    }

                    // valType chooses which slot is read: int and double values are formatted with
                    // ToString, and strings are passed through as stored.
                    if (data.value.valType == typeof(int))
                    {
                        value.Add(data.atttibuteType, data.value.int32Val.ToString());
                    }
                    else if (data.value.valType == typeof(double))
                    {
                        value.Add(data.atttibuteType, data.value.doubleVal.ToString());
                    }
                    else if (data.value.valType == typeof(bool))
                    {
                        value.Add(data.atttibuteType, data.value.boolVal.ToString());
                    }
                    else
                    {
                        // String-typed attributes, which include all the enum-like ones such as
                        // Mode, go in exactly as stored, without checking them against an enum.
                        value.Add(data.atttibuteType, data.value.stringVal);
                    }
                }

                // An empty dictionary is not added; it is kept and reused for the next row.
                if (value.Count > 0)
                {
                    list.Add(value);
                    // A new dictionary is required after adding, because the list holds a
                    // reference to the one just filled.
                    value = new Dictionary<DriveListAttr, string>();
                }
            }

            // Returns an empty list, not null, when no row has a valid attribute.
            return list;
        }
        #endregion

        #region "ドライブリスト更新（非推奨）"

        /// <summary>
        /// 指定された属性に値を追加します。
        /// </summary>
        /// <param name="values">属性と値をペアにした一覧</param>
        [Obsolete("推奨されていません。明示的に型を指定する SetKeyValue() または、SetAllValues() を使用してください。")]
        public void AddStringAllValues(Dictionary<DriveListAttr, string> values)
        {
            // Builds one row from the dictionary. An entry that fails the lookup, parsing or
            // validation is dropped on its own; the call still stores whatever passed.
            var newlist = new List<XmlData>();

            XmlData tmp;
            XmlData data;
            XmlValue v;

            foreach (DriveListAttr attr in values.Keys)
            {
                // Null for attributes disabled at construction, which are skipped along with their
                // text.
                data = this[attr];

                if (data == null)
                {
                    continue;
                }

                // Reset for every key so that only the slot chosen below carries a value for this
                // attribute.
                v = new XmlValue();

                // The template's table type decides the parser. For example, {Group: "3", SetTemp:
                // "abc"} keeps Group as 3, while SetTemp fails double.TryParse and is left out.
                if (data.value.valType == typeof(int))
                {
                    int r;

                    if (int.TryParse(values[attr], out r) == false)
                    {
                        continue;
                    }

                    // valType is set explicitly because v starts empty instead of from the
                    // template, and later readers branch on it.
                    v.valType = typeof(int);
                    v.int32Val = r;

                    // Validation sees the parsed value and may adjust it through ref before it is
                    // stored.
                    if (this.IsAttributeEnabled(attr, ref v) == false)
                    {
                        continue;
                    }

                    tmp = new XmlData();

                    tmp.atttibuteType = data.atttibuteType;
                    tmp.validAttribute = data.validAttribute;
                    tmp.value = v;

                    newlist.Add(tmp);
                }
                else if (data.value.valType == typeof(double))
                {
                    double r;

                    if (double.TryParse(values[attr], out r) == false)
                    {
                        continue;
                    }

                    // Double text such as "24.5" becomes doubleVal through double.TryParse.
                    v.valType = typeof(double);
                    v.doubleVal = r;

                    if (this.IsAttributeEnabled(attr, ref v) == false)
                    {
                        continue;
                    }

                    tmp = new XmlData();

                    tmp.atttibuteType = data.atttibuteType;
                    tmp.validAttribute = data.validAttribute;
                    tmp.value = v;

                    newlist.Add(tmp);
                }
                else if (data.value.valType == typeof(bool))
                {
                    bool r;

                    if (bool.TryParse(values[attr], out r) == false)
                    {
                        continue;
                    }

                    v.valType = typeof(bool);
                    v.boolVal = r;

                    if (this.IsAttributeEnabled(attr, ref v) == false)
                    {
                        continue;
                    }

                    tmp = new XmlData();

                    tmp.atttibuteType = data.atttibuteType;
                    tmp.validAttribute = data.validAttribute;
                    tmp.value = v;

                    newlist.Add(tmp);
                }
                else
                {
                    // All other attributes keep the raw text without checking it against any enum.
                    // SetAllValue later logs and ignores names that Enum.Parse rejects.
                    v.valType = typeof(string);
                    v.stringVal = values[attr];

                    if (this.IsAttributeEnabled(attr, ref v) == false)
                    {
                        continue;
                    }

                    tmp = new XmlData();

                    tmp.atttibuteType = data.atttibuteType;
                    tmp.validAttribute = data.validAttribute;
                    tmp.value = v;

                    newlist.Add(tmp);
                }
            }

            // Stores nothing when the dictionary is empty or every entry was rejected.
            if (newlist.Count > 0)
            {
                this.driveListData.Add(newlist);
            }
        }
        #endregion

        /// <summary>
        /// 指定されたＸＭＬ文字列を解析して、データを作成します。
        /// </summary>
        /// <param name="xmlString">ＸＭＬ文字列</param>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader xml = null;

            // Receives the raw Ec attribute text; GetAttribute returns null when the attribute is
            // missing, and that skips the type update.
            string smtpEc;
            XmlFactory.SCType type;
            XmlData data = null;

            try
            {
                // Parsing appends to driveListData without clearing it, so calling this after
                // adds, or calling it twice, accumulates rows.
                xml = new XmlTextReader(new StringReader(xmlString));
                // With a null resolver, the reader does not fetch external DTDs or entities
                // referenced by the input.
                xml.XmlResolver = null;
                // Reads the input node by node and examines only element start tags. Closing tags
                // and nesting depth do not matter, and a row element is recognised wherever it
                // occurs.
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        // On the target element, an Ec attribute that ConvertEcType accepts sets
                        // ScType; otherwise ScType keeps its current value. An Area attribute on
                        // this element is not read back into the area field.
                        if (targetTagName == xml.Name)
                        {
                            if ((smtpEc = xml.GetAttribute(XmlFactory.xmlAtr_Ec)) != null && base.ConvertEcType(smtpEc, out type))
                            {                      
                                base.ScType = type;
                            }
                        }

                        // Each element with the row tag name becomes at most one row.
                        if (binomialTagName == xml.Name)
                        {
                            var newlist = new List<XmlData>();

                            // Attributes are looked up by DriveListAttr name, e.g. Group="2" for
                            // Group. Templates disabled at construction are still read but keep
                            // validAttribute false, so they are stored yet skipped by every reader
                            // and by CreateSetCommand.
                            foreach (XmlData tmp in this.attrDataList)
                            {
                                string attr = xml.GetAttribute(tmp.atttibuteType.ToString());

                                if (attr != null)
                                {
                                    data = new XmlData();
                                    data.atttibuteType = tmp.atttibuteType;
                                    data.validAttribute = tmp.validAttribute;
                                    data.value.valType = tmp.value.valType;

                                    // Numbers go through Parse rather than TryParse. Malformed
                                    // text such as Group="x" throws FormatException, which the
                                    // last catch rethrows, and rows stored before the failure
                                    // remain in driveListData.
                                    if (tmp.value.valType == typeof(int))
                                    {
                                        data.value.int32Val = int.Parse(attr);
                                    }
                                    else if (tmp.value.valType == typeof(double))
                                    {
                                        data.value.doubleVal = double.Parse(attr);
                                    }
                                    else if (tmp.value.valType == typeof(bool))
                                    {
                                        data.value.boolVal = bool.Parse(attr);
                                    }
                                    else
                                    {
                                        // String attributes such as Drive are kept verbatim; their
                                        // enum names are checked only when SetAllValue reads them.
                                        data.value.stringVal = attr;
                                    }

                                    newlist.Add(data);
                                }
                            }

                            // 設定しているかの最終判定 
                            if (newlist.Count > 0)
                            {
                                // A row element that carries none of the known attributes adds
                                // nothing.
                                this.driveListData.Add(newlist);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // A null xmlString makes the StringReader constructor throw ArgumentNullException,
                // which is caught here before the broader handlers.
                new G50XmlException((string)ResourceStrings.GetString1420(), ex);
                // throw; rethrows the caught exception unchanged, so callers see the original type
                // and stack trace.
                throw;
            }
            catch (XmlException ex)
            {
                // Malformed markup surfaces as an XmlException from Read and is rethrown here.
                new G50XmlException((string)ResourceStrings.GetString882(), ex);
                throw;
            }
            catch (Exception ex)
            {
                // Catches the remaining failures, including FormatException and OverflowException
                // from the numeric parses, e.g. Group="99999999999".
                new G50XmlException((string)ResourceStrings.GetString570(), ex);
                throw;
            }
        }

        /// <summary>
        /// ＸＭＬ文字列にしたときタグとなるための文字列を返します。
        /// </summary>
        /// <returns>ＸＭＬタグ文字列</returns>
        protected override string GetTargetTagName()
        {
            // Supplies XmlBase with the same element name that CreateXmlFromString matches when
            // reading the Ec attribute.
            return targetTagName;
        }

        /// <summary>
        /// Get命令を作成します。
        /// </summary>
        /// <param name="doc">ＸＭＬ文書</param>
        /// <returns>Get命令</returns>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // The Get command wraps the target element in a command element. CreateMainly adds
            // only the Ec and Area attributes, and no row children are written even when rows
            // exist.
            XmlElement cmd = doc.CreateElement(commondTagName);
            XmlElement xml = doc.CreateElement(targetTagName);
            this.CreateMainly(doc, xml);

            cmd.AppendChild(xml);

            // Returns a list because XmlBase expects one; this class always returns exactly one
            // command element.
            return new List<XmlElement>() { cmd };
        }

        /// <summary>
        /// Set命令を作成します。
        /// </summary>
        /// <param name="doc">ＸＭＬ文書</param>
        /// <returns>Set命令</returns>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // A Set with no rows is refused with a G50XmlException whose inner exception is
            // InvalidOperationException.
            if (this.driveListData.Count == 0)
            {
                throw new G50XmlException((string)ResourceStrings.GetString64(), new InvalidOperationException());
            }

            // Uses the same outer command element name and attribute handling as the Get command;
            // only the row children differ.
            XmlElement cmd = doc.CreateElement(commondTagName);
            XmlElement xml = doc.CreateElement(targetTagName);
            this.CreateMainly(doc, xml);

            foreach (var data in this.driveListData)
            {
                // One child element per row, in insertion order. A row whose entries are all
                // disabled still produces an empty child element.
                var tag = doc.CreateElement(binomialTagName);

                foreach (XmlData val in data)
                {
                    // Disabled entries are left out entirely rather than written as empty
                    // attributes.
                    if (val.validAttribute)
                    {
                        // Attribute names are the DriveListAttr names, the same ones
                        // CreateXmlFromString reads, so the output can be parsed back into rows.
                        var attr = doc.CreateAttribute(val.atttibuteType.ToString());

                        // Example: a row with Group 1, Drive "ON" and SetTemp 24.5 yields a child
                        // element with Group="1", Drive="ON" and SetTemp holding 24.5 as formatted
                        // by double.ToString.
                        if (val.value.valType == typeof(int))
                        {
                            attr.Value = val.value.int32Val.ToString();
                        }
                        else if (val.value.valType == typeof(double))
                        {
                            attr.Value = val.value.doubleVal.ToString();
                        }
                        else if (val.value.valType == typeof(bool))
                        {
                            attr.Value = val.value.boolVal.ToString();
                        }
                        else
                        {
                            attr.Value = val.value.stringVal;
                        }

                        tag.Attributes.Append(attr);
                    }
                }

                // Each row element is nested under the target element, after the Ec and Area
                // attributes set by CreateMainly.
                xml.AppendChild(tag);
            }

            cmd.AppendChild(xml);

            return new List<XmlElement>() { cmd };
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        private void Initialize()
        {
            // Rows start empty. No method in this class removes rows afterwards, so an instance
            // accumulates them for its lifetime.
            this.driveListData = new List<List<XmlData>>();

            this.attrDataList = new List<XmlData>();
            // Creates one template per table entry, in table order: 25 templates, 19 always
            // enabled and 6 decided by the instance's IsEnabled through the static delegate.
            Array.ForEach(driveListAttrInfo, delegate(XmlDriveListAttrData val)
            {
                var a = new XmlData();

                a.atttibuteType = val.attr;
                // Evaluated once here; nothing in this class changes validAttribute afterwards, so
                // the indexer's enabled set is fixed per instance.
                a.validAttribute = val.isEnabled(val.attr);
                // Only valType is set. The value slots stay unset in the template, and each add
                // method writes its own value into a new XmlData.
                a.value.valType = val.type;

                this.attrDataList.Add(a);
            });
        }

        /// <summary>
        /// メインのＸＭＬを作成します。
        /// </summary>
        /// <param name="doc">ＸＭＬドキュメント</param>
        /// <param name="xml">ノード要素</param>
        private void CreateMainly(XmlDocument doc, XmlElement xml)
        {
            // Ec is written only for these three SC types. Any other type, including the default
            // None, adds no Ec attribute.
            if (this.ScType == XmlFactory.SCType.Smtp
                || this.ScType == XmlFactory.SCType.ANENC
                || this.ScType == XmlFactory.SCType.ODU)
            {
                // The Ec value is the enum's underlying integer, not its name.
                int val = (int)this.ScType;
                XmlAttribute tag = doc.CreateAttribute(XmlFactory.xmlAtr_Ec);
                
                tag.Value = val.ToString();
                
                xml.Attributes.Append(tag);
            }

            // Area appears only after AddKeyValue(Area, ...) has succeeded; before that, area is
            // null.
            if ((this.area != null) && (this.area.validAttribute == true))
            {
                XmlAttribute tag = doc.CreateAttribute(DriveListAttr.Area.ToString());
                
                tag.Value = this.area.value.stringVal;
                
                xml.Attributes.Append(tag);
            }
        }

        /// <summary>
        /// ドライブリストデータを返します。
        /// </summary>
        /// <param name="data">ドライブリスト</param>
        /// <param name="value">ドライブリストデータ出力</param>
        private void SetAllValue(IEnumerable<XmlData> data, out DriveListValue value)
        {
            // Starts from all defaults. Area has no case below, so DriveListValue.Area always
            // stays 0 in results built here.
            value = new DriveListValue();

            foreach (XmlData x in data)
            {
                // Disabled entries, including templates padded in by AddKeyValue(int), are
                // skipped.
                if (x.validAttribute == true)
                {
                    // If a row ever held two valid entries of one type, the later one would
                    // overwrite the earlier.
                    switch (x.atttibuteType)
                    {
                        // 以下はVCから間違って時を含めコンパイルエラー防止のためにキャスト（byte→Enum）は例外捕捉とする
                        case DriveListAttr.Group:
                            // Numeric attributes are assigned directly without parsing, so they
                            // cannot fail here.
                            value.Group = x.value.int32Val;
                            break;

                        case DriveListAttr.Drive:
                            try
                            {
                                // Enum.Parse is case-sensitive here and accepts either a member
                                // name or a numeric string: "ON" and "1" both give Drive.ON, while
                                // "on" throws ArgumentException.
                                value.Drive = (Drive)Enum.Parse(typeof(Drive), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                // Bad text is logged to the console and Drive keeps its default
                                // OFF, then the loop continues; null text is caught too, because
                                // ArgumentNullException derives from ArgumentException.
                                System.Console.WriteLine(ResourceStrings.GetString258() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.Mode:
                            try
                            {
                                // On failure, Mode keeps its default HEAT (0).
                                value.Mode = (Mode)Enum.Parse(typeof(Mode), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString906() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.ModeStatus:
                            try
                            {
                                // On failure, ModeStatus keeps ENABLE (0).
                                value.ModeStatus = (Enabled)Enum.Parse(typeof(Enabled), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1508() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.SetTemp:
                            // The double comes straight from doubleVal, as stored by AddAllValues,
                            // AddStringAllValues or CreateXmlFromString.
                            value.SetTemp = x.value.doubleVal;
                            break;

                        case DriveListAttr.InletTemp:
                            value.InletTemp = x.value.doubleVal;
                            break;

                        case DriveListAttr.AirDirection:
                            try
                            {
                                // On failure, AirDirection keeps HORIZONTAL (0).
                                value.AirDirection = (AirDirection)Enum.Parse(typeof(AirDirection), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString354() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.FanSpeed:
                            try
                            {
                                // On failure, FanSpeed keeps HIGH (0).
                                value.FanSpeed = (FanSpeed)Enum.Parse(typeof(FanSpeed), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString652() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.RemoCon:
                            try
                            {
                                // On failure, RemoCon keeps PROHIBIT (0).
                                value.RemoCon = (RemoCon)Enum.Parse(typeof(RemoCon), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1042() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.DriveItem:
                            try
                            {
                                // The RemoConItem fields fall back to CHK_ON (0) when parsing
                                // fails.
                                value.DriveItem = (RemoConItem)Enum.Parse(typeof(RemoConItem), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString0() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.ModeItem:
                            try
                            {
                                value.ModeItem = (RemoConItem)Enum.Parse(typeof(RemoConItem), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString490() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.SetTempItem:
                            try
                            {
                                value.SetTempItem = (RemoConItem)Enum.Parse(typeof(RemoConItem), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString490() + e.Message, x.value.stringVal);
                            }

                            break;
                        // FilterItem is parsed like the other permission fields and falls back to
                        // CHK_ON.
                        case DriveListAttr.FilterItem:
                            try
                            {
                                value.FilterItem = (RemoConItem)Enum.Parse(typeof(RemoConItem), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString796() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.CheckWaterItem:
                            try
                            {
                                // CheckWaterItem reaches this case only when the instance's
                                // IsEnabled enabled it at construction; otherwise the entry is
                                // skipped above.
                                value.CheckWaterItem = (RemoConItem)Enum.Parse(typeof(RemoConItem), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1182() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.Ventilation:
                            try
                            {
                                // On failure, Ventilation keeps HIGH (0).
                                value.Ventilation = (Ventilation)Enum.Parse(typeof(Ventilation), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1280() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.VentiDrive:
                            try
                            {
                                // The OnOff fields fall back to ON (0) on failure, the first
                                // member of that enum.
                                value.VentiDrive = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString248() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.VentiFan:
                            try
                            {
                                // On failure, VentiFan keeps HIGH (0).
                                value.VentiFan = (VentiFan)Enum.Parse(typeof(VentiFan), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString590() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.Schedule:
                            try
                            {
                                value.Schedule = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString960() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.EnergyControl:
                            try
                            {
                                value.EnergyControl = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1348() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.SetbackControl:
                            try
                            {
                                value.SetbackControl = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString174() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.FilterSign:
                            try
                            {
                                value.FilterSign = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString424() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.CheckWater:
                            try
                            {
                                value.CheckWater = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString714() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.ErrorSign:
                            try
                            {
                                value.ErrorSign = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1102() + e.Message, x.value.stringVal);
                            }

                            break;

                        case DriveListAttr.TurnOff:
                            try
                            {
                                // TurnOff ends the switch; an attribute without a case, such as
                                // Area, is passed over silently.
                                value.TurnOff = (OnOff)Enum.Parse(typeof(OnOff), x.value.stringVal);
                            }
                            catch (ArgumentException e)
                            {
                                System.Console.WriteLine(ResourceStrings.GetString1448() + e.Message, x.value.stringVal);
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 指定した属性情報を返します。
        /// </summary>
        /// <param name="attr">属性情報</param>
        /// <returns>属性情報</returns>
        private XmlData this[DriveListAttr attr]
        {
            get
            {
                // Returns the first enabled template for attr, or null when the attribute was
                // disabled at construction. Every add method relies on that null to skip disabled
                // attributes.
                return this.attrDataList.Find(p => p.atttibuteType == attr && p.validAttribute == true);
            }
        }

        #endregion
    }
}
