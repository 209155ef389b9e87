/*
 * Holds the attribute values of one SystemData XML element and moves them between a typed
 * SystemDataValue struct and XML commands. Init rebuilds an entry list from the static attrData
 * table. It marks each entry valid or not through the shared static isEnabled predicate, which a
 * lock guards while the list is built. SetMode then switches on only one display mode's entries.
 * SetAllValues writes caller values into those entries, and CreateSetCommand or CreateGetCommand
 * writes the used, valid entries as attributes of one reused element, while CreateXmlFromString
 * reads a SystemData element back for GetAllValues to turn into the struct. CreateDataXml must run
 * before either command builder, because it creates that element.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.IO;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// SystemData ウィンドウ全体のデータを持ち、共通情報クラスとのやりとりを仲介
    /// するクラス。これは Factory でしか生成できない。
    /// コンストラクタを呼び出す場合は、参照渡しで判定関数を渡すこと。
    /// 判定関数を使用して属性に規制をかけた場合（つまり、コンストラクタを明示的に
    /// 引数付きで呼び出した場合）生成したインスタンスは以下のメソッド以外は使用不可
    /// GetAllValue, SetAllValue
    /// </summary>
    public sealed class XmlSystemData : XmlBase
    {
        #region 列挙定義
        /// <summary>
        /// システムデータ画面の表示モード。呼び出し元の Window が以下を使い分ける。
        /// </summary>
        public enum SystemDataMode
        {
            /// <summary>
            /// AttrsFromMode maps each member to one of the arrays u, v, w, x, y, z, aa, ab or ac.
            /// Any value it does not list makes it return null.
            /// </summary>
            SystemInfo,             //  システム情報
            TempUnit,               //  単位系情報
            MctMeasureTrend,        //  時系列トレンド計測間隔
            EnergySystem,           //  エネルギーシステム（ＥＳＣＯ）
            OutTempInterlockSensor, //  外気温インターロック導入センサ
            EcInfo,                 //  エコーログ情報
            MnetStatus,             //  M-NET接続
            IoNotify,               //  IO通知
            /// <summary>
            /// Its set ac shares LocationID, Name, Number, Version, Model, MnetAdrs and KaAdrs with
            /// the SystemInfo set u. It adds the LAN, mail, Prohibit and External attributes.
            /// </summary>
            MainteMode              //  メンテナンスモード
        }
        /// <summary>
        /// システムデータ画面で入力された数値を設定時に受け取るための構造体。
        /// </summary>
        public struct SystemDataValue
        {
            /// <summary>
            /// GetAllValues starts from a default instance, so any field it does not fill keeps its
            /// default: null for strings, zero for ints and the zero member for enums.
            /// </summary>
            public String LocationID;               //  現場番号
            public String Name;                     //  現場名称
            public String Number;                   //  リモコン登録番号
            public String Version;                  //  リモコン制御プログラムバージョン
            /// <summary>
            /// GetAllValues fills this only when the stored text, with hyphens turned into
            /// underscores, equals a member name exactly. Otherwise it stays Unknown. SetAllValues
            /// writes the member name back with its underscores.
            /// </summary>
            public XmlSystemData.Model Model;      //  機種
            public String VersionDb;                //  リモコンデータベースバージョン
            /// <summary>
            /// Exchanged with the device as the letters C or F through TempUnitToString and
            /// TempUnitFromString, not as the member name.
            /// </summary>
            public XmlSystemData.TempUnit TempUnit;    //  温度単位系
            public XmlSystemData.DecimalPoint DecimalPoint;    //  小数点
            public XmlSystemData.CSVSeparator CSVSeparator;      //  CSV区切り文字
            public XmlSystemData.UseEc UseEc;          //  外部エコーログ接続の有無
            public String IPEc1;                    //  関連するＥＣ１のＩＰアドレス
            public String IPEc2;                    //  関連するＥＣ２のＩＰアドレス
            public String IPEc3;                    //  関連するＥＣ３のＩＰアドレス
            public String VersionEc1;               //  エコーログ制御プログラムバージョン
            public String VersionEc2;               //  エコーログ制御プログラムバージョン
            public String VersionEc3;               //  エコーログ制御プログラムバージョン
            public String VersionDbEc1;             //  外部エコーログデータベースバージョン
            public String VersionDbEc2;             //  外部エコーログデータベースバージョン
            public String VersionDbEc3;             //  外部エコーログデータベースバージョン
            /// <summary>
            /// Read and written through the entry's int32Val, because the table types every
            /// MnetAdrsEc attribute as int.
            /// </summary>
            public int MnetAdrsEc1;                 //  外部エコーログ MNET アドレス
            public int MnetAdrsEc2;                 //  外部エコーログ MNET アドレス
            public int MnetAdrsEc3;                 //  外部エコーログ MNET アドレス
            public String KaAdrsEc1;                //  外部エコーログ KA アドレス
            public String KaAdrsEc2;                //  外部エコーログ KA アドレス
            public String KaAdrsEc3;                //  外部エコーログ KA アドレス
            public String SubnetMaskLan;            //  サブネットマスク
            public String GwLan;                    //  ゲートウェイ
            public String MacAddress;               //  MAC アドレス
            /// <summary>
            /// The table types this attribute as String, so it travels as text, while
            /// PortPowerCount on the next line travels as int.
            /// </summary>
            public String IPPowerCount;             //  IP ごとの発電量クランプが接続された個数
            public int PortPowerCount;              //  COM ポートごとの発電量クランプが接続された個数
            public int WhmNo;                       //  電力計番号
            public String IPIoNotify;               //  IO 通知設定ＩＰアドレス
            public int PortIoNotify;                //  IO 通知設定ＣＯＭポート
            public String IPDemand;                 //  デマンド情報を参照する際の IP アドレス
            public int PortDemand;                  //  デマンド情報を参照する際の COM ポート
            public String DemandUnit;               //  デマンド計測単位
            public String MCpAdrs;                  //  電力源番号
            public String IPDemandG50;              //  デマンドを確認する G50 の IP アドレス
            /// <summary>
            /// Stored in the entry as the enum's integer value, which equals the minute count; for
            /// example FiveMinutes is stored as 5.
            /// </summary>
            public XmlSystemData.TrendInterval TrendInterval;    //  時系列トレンドの計測間隔(1min,2min,5min)
            public String OutTempAdrs;              //  外気温インターロック導入センサのアドレス
            public int MnetAdrs;                    //  M-NET アドレス
            public String KaAdrs;                   //  K-NET アドレス
            public XmlSystemData.Prohibit Prohibit;    //  リモコン使用規制
            public XmlSystemData.External External;    //  リモコン外部接続設定
            /// <summary>
            /// Read back with a case-sensitive Enum.Parse on the attribute text. Unreadable text
            /// leaves it at INITIAL, the zero member.
            /// </summary>
            public XmlSystemData.MnetStatus MnetStatus;    //  M-NET接続の状態
            public XmlSystemData.MnetStatus MnetStatusEc1; //  M-NET接続の状態
            public XmlSystemData.MnetStatus MnetStatusEc2; //  M-NET接続の状態
            public XmlSystemData.MnetStatus MnetStatusEc3; //  M-NET接続の状態
            public String LocalAddress;             //  遠隔監視アドレス
            public String SmtpServer;               //  メール通知時に使用する SMTP サーバー
            /// <summary>
            /// Like PopIntervalMin, its validity follows the shared predicate. SmtpServer and
            /// LocalAddress use the constant true lambda and are always valid.
            /// </summary>
            public int PopInterval;                 //  PC にメールを転送する間隔(ms)
            public int PopIntervalMin;              //  PC にメールを転送する最小間隔(ms)

        }
        /// <summary>
        /// 温度単位系情報
        /// </summary>
        public enum TempUnit
        {
            /// <summary>
            /// TempUnitToString sends this as C. TempUnitFromString accepts C, the member name, or
            /// its numeric value 0.
            /// </summary>
            Celsius,    //  ℃
            Fahrenheit  //  ℉
        }
        /// <summary>
        /// 小数点書式
        /// </summary>
        public enum DecimalPoint
        {
            /// <summary>
            /// DecimalPoint and the other text-backed enums are written with ToString(), so the
            /// member name is the XML text. They are read back with Enum.Parse, which matches names
            /// case-sensitively.
            /// </summary>
            DOT,    //  .
            COMMA   //  ,
        }
        /// <summary>
        /// ＣＳＶ区切り文字
        /// </summary>
        public enum CSVSeparator
        {
            /// <summary>
            /// COMMA also exists in DecimalPoint. Each field is parsed against its own enum type,
            /// so the same text maps to a different member in each.
            /// </summary>
            COMMA,  //  ,
            SEMICOLON   //  ;
        }
        /// <summary>
        /// 外部エコーログ機器の有無
        /// </summary>
        public enum UseEc
        {
            /// <summary>
            /// USE is the zero member, so it is also what GetAllValues leaves when the UseEc text
            /// cannot be parsed and the error is only logged.
            /// </summary>
            USE,    //  あり
            NOT_USE //  なし
        }
        /// <summary>
        /// リモートコントローラ機器種別
        /// </summary>
        public enum Model
        {
            /// <summary>
            /// As the zero value, this is the default of a fresh SystemDataValue. GetAllValues
            /// returns it when the model attribute is invalid, unused or matches no member name.
            /// </summary>
            Unknown = 0,
            G_50,  //    G-50
            G_50A,  //    G-50A(追加分)
            G_50B,  //    G-50
            G_50BA,  //    G-50A(追加分)
            AG_150,  //    AG-150
            AG_150A,  //    AG-150A Ver.1.00
            AG_150A_A,  //    AG-150A Ver.1.50
            GB_50AD,  //    GB-50AD
            GB_50ADA_J,  //    GB-50ADA-J
            GB_50ADA_A,  //    GB-50ADA-A
            PAC_YG50EC,  //    PAC-YG50EC
            PAC_YG50ECA,  //    PAC-YG50ECA
            EB_50GU,  //    EB-50GU
            EB_50GU_J,  //    EB-50GU-J
            EB_50GU_A,  //    EB-50GU-A
            CMS_RMD_J,  //    CMS-RMD-J
            AE_200J,  //    AE-200J
            AE_200E,  //    AE-200E
            AE_200A,  //    AE-200A
            AE_200C,  //    AE-200C
            AE_50J,  //    AE-50J
            AE_50E,  //    AE-50E
            AE_50A,  //    AE-50A
            AE_50C,  //    AE-50C
            EW_50J,  //    EW-50J
            EW_50E,  //    EW-50E
            EW_50A,  //    EW-50A
            EW_50C,  //    EW-50C
            MCC_50J,  //    MCC-50J
            MCC_50E,  //    MCC-50E
            MCC_50A,  //    MCC-50A
            AC_600J,  //    AC-600J
            AC_600E,  //    AC-600E
            AC_600A,  //    AC-600A
            CW_75J,  //    CW-75J
            CW_75E,  //    CW-75E
            CW_75A   //    CW-75A
        }
        /// <summary>
        /// リモートコントローラの使用規制
        /// </summary>
        public enum Prohibit
        {
            /// <summary>
            /// SC_ALL is the zero member and therefore the value GetAllValues leaves when the
            /// Prohibit text fails to parse.
            /// </summary>
            SC_ALL,     //  SC含め全ての運転を許可
            RC_ONLY     //  RC運転のみ許可（SCの強制操作禁止）
        }
        /// <summary>
        /// リモートコントローラの外部接続設定
        /// </summary>
        public enum External
        {
            /// <summary>
            /// WITHOUT is the zero member and the value left in the struct after a failed parse of
            /// External.
            /// </summary>
            WITHOUT,    //  なし     
            EMERGENCY,  //  非常停止のみ
            ONOFF,      //  外部ON/OFF・非常停止
            ALL         //  全て接続
        }
        /// <summary>
        /// MNET接続の状態
        /// </summary>
        public enum MnetStatus
        {
            /// <summary>
            /// INITIAL is the zero member, so the four status fields read INITIAL whenever their
            /// attribute is unused or its text is unreadable.
            /// </summary>
            INITIAL,    //  初期化
            NORMAL      //  通信中
        }
        /// <summary>
        /// 時系列トレンドの計測間隔 (min)
        /// </summary>
        public enum TrendInterval
        {
            /// <summary>
            /// The explicit values equal the minutes. GetAllValues turns the stored int into text
            /// and Enum.Parse looks it up by value, so 2 becomes TwoMinutes.
            /// </summary>
            OneMinute = 1,
            TwoMinutes = 2,
            FiveMinutes = 5
        }
        #endregion


        /* ============================================================ */
        /*   データ属性のための定義構造体                               */
        /* ============================================================ */
        #region データ属性定義
        /// <summary>
        /// データを保持する要素の基本レベルの構造体。
        /// </summary>
        private class XmlData
        {
            /// <summary>
            /// Init sets this false. UseAttrsFromMode and CreateXmlFromString turn it on, and only
            /// entries with it on are read, written or put into a command.
            /// </summary>
            public bool useAttribute;                //  属性の有無
            /// <summary>
            /// Computed once per Init by the table row's predicate. An entry with false here is
            /// skipped by the indexer, so getters and setters act as if it did not exist.
            /// </summary>
            public bool validAttribute;              //  属性の適合
            /// <summary>
            /// Its ToString() is the XML attribute name, both when commands are built and when a
            /// response is read.
            /// </summary>
            public SystemDataAttr atttibuteType;    //  属性の定義
            /// <summary>
            /// valType, fixed at Init from the table, decides whether the int, double, bool or
            /// string field carries the data in every conversion.
            /// </summary>
            public XmlValue value;                  //  属性の値
        }
        /// <summary>
        /// スタートアップ時に属性リストへセットするもののための構造体。
        /// </summary>
        private class XmlSystemDataAttrData
        {
            /// <summary>
            /// If the table held an attribute twice, the indexer would only ever return the first
            /// valid entry for it.
            /// </summary>
            public SystemDataAttr attr;     //  属性の定義
            /// <summary>
            /// Init copies this into each new entry's valType. It decides how the value is parsed
            /// from and written to XML text.
            /// </summary>
            public Type type;               //  属性のデータ型
            /// <summary>
            /// Init calls it with this row's own attribute. It is either a constant true lambda or
            /// IsEnabledAttribute, which consults the shared static predicate.
            /// </summary>
            public IsAttributeEnabled isEnabled;    //  属性が有効かどうか

            public XmlSystemDataAttrData(SystemDataAttr attr, Type type, IsAttributeEnabled isEnabled)
            {
                this.attr = attr;
                this.type = type;
                this.isEnabled = isEnabled;
            }
        }
        #endregion


        /* ============================================================ */
        /*  各属性定義、各モードにおける属性のまとめ定義               */
        /* ============================================================ */
        #region 各属性定義＆モード別属性定義
        private SystemDataAttr[] u = new SystemDataAttr[]{  //  SystemInfoMode のための属性のセット定義
                SystemDataAttr.LocationID  ,
                SystemDataAttr.Name        ,
                SystemDataAttr.Number      ,
                SystemDataAttr.Version     ,
                SystemDataAttr.Model       ,
                SystemDataAttr.MnetAdrs    ,
                SystemDataAttr.KaAdrs
        };
        /// <summary>
        /// Holds only TempUnit. In this mode GetAllValues fills just the TempUnit field, and only
        /// if the shared predicate marks it valid.
        /// </summary>
        private SystemDataAttr[] v = new SystemDataAttr[]{  //  TempUnitMode のための属性のセット定義
                SystemDataAttr.TempUnit
        };
        /// <summary>
        /// DecimalPoint, CSVSeparator and TrendInterval all use IsEnabledAttribute in the table. If
        /// the shared predicate is null or refuses them, this mode enables nothing.
        /// </summary>
        private SystemDataAttr[] w = new SystemDataAttr[]{  //  MctMeasureTrendMode のための属性のセット定義
                 SystemDataAttr.DecimalPoint ,
                 SystemDataAttr.CSVSeparator,  
                 SystemDataAttr.TrendInterval
        };
        /// <summary>
        /// PortPowerCount, WhmNo and PortDemand are int in the table and the other members of this
        /// set are String. Every member depends on the shared predicate.
        /// </summary>
        private SystemDataAttr[] x = new SystemDataAttr[]{  //  EnergySystemMode のための属性のセット定義
                SystemDataAttr.IPPowerCount    ,
                SystemDataAttr.PortPowerCount  ,
                SystemDataAttr.WhmNo           ,
                SystemDataAttr.IPDemand        ,
                SystemDataAttr.PortDemand      ,
                SystemDataAttr.DemandUnit      ,
                SystemDataAttr.MCpAdrs         ,
                SystemDataAttr.IPDemandG50
        };
        /// <summary>
        /// Its one attribute uses IsEnabledAttribute, so this mode can end up with no usable
        /// attribute.
        /// </summary>
        private SystemDataAttr[] y = new SystemDataAttr[]{  //  OutTempInterlockSensorMode のための属性のセット定義
                SystemDataAttr.OutTempAdrs
        };
        /// <summary>
        /// Every member of this set uses IsEnabledAttribute in the table, so the whole EcInfo mode
        /// depends on the shared predicate.
        /// </summary>
        private SystemDataAttr[] z = new SystemDataAttr[]{  //  EcInfoMode のための属性のセット定義
                    SystemDataAttr.UseEc        ,
                    SystemDataAttr.IPEc1        ,
                    SystemDataAttr.IPEc2        ,
                    SystemDataAttr.IPEc3        ,
                    SystemDataAttr.VersionEc1   ,
                    SystemDataAttr.VersionEc2   ,
                    SystemDataAttr.VersionEc3   ,
                    SystemDataAttr.VersionDbEc1 ,
                    SystemDataAttr.VersionDbEc2 ,
                    SystemDataAttr.VersionDbEc3 ,
                    SystemDataAttr.MnetAdrsEc1  ,
                    SystemDataAttr.MnetAdrsEc2  ,
                    SystemDataAttr.MnetAdrsEc3  ,
                    SystemDataAttr.KaAdrsEc1    ,
                    SystemDataAttr.KaAdrsEc2    ,
                    SystemDataAttr.KaAdrsEc3    ,
                    SystemDataAttr.VersionDb
        };
        /// <summary>
        /// MnetStatus is always valid, while the three Ec status entries follow the shared
        /// predicate. A refusing predicate leaves only MnetStatus in use.
        /// </summary>
        private SystemDataAttr[] aa = new SystemDataAttr[]{  //  MnetStatusMode のための属性のセット定義
                SystemDataAttr.MnetStatus   ,
                SystemDataAttr.MnetStatusEc1,
                SystemDataAttr.MnetStatusEc2,
                SystemDataAttr.MnetStatusEc3
        };
        /// <summary>
        /// Both attributes use the constant true lambda, so the predicate never reduces this set.
        /// </summary>
        private SystemDataAttr[] ab = new SystemDataAttr[]{  //  IoNotifyMode のための属性のセット定義
                SystemDataAttr.IPIoNotify,
                SystemDataAttr.PortIoNotify
        };
        /// <summary>
        /// Order in these arrays has no effect on output. Commands are built in dataList order,
        /// which is the attrData table order. Here only PopInterval and PopIntervalMin depend on
        /// the predicate.
        /// </summary>
        private SystemDataAttr[] ac = new SystemDataAttr[]{  //  MainteMode のための属性のセット定義
                SystemDataAttr.LocationID       ,
                SystemDataAttr.Name             ,
                SystemDataAttr.Model            ,
                SystemDataAttr.Number           ,
                SystemDataAttr.Version          ,
                SystemDataAttr.SubnetMaskLan    ,
                SystemDataAttr.GwLan            ,
                SystemDataAttr.MacAddress       ,
                SystemDataAttr.MnetAdrs         ,
                SystemDataAttr.LocalAddress     ,
                SystemDataAttr.SmtpServer       ,
                SystemDataAttr.PopInterval      ,
                SystemDataAttr.PopIntervalMin   ,
                SystemDataAttr.KaAdrs           ,
                SystemDataAttr.Prohibit         ,
                SystemDataAttr.External
        };
        #endregion

        #region プライベートメンバ
        /// <summary>
        /// Used as the name of the element CreateDataXml creates and as the name matched while
        /// reading a response.
        /// </summary>
        private static readonly String TargetTagName = "SystemData";    //  サブウィンドウで使用する XmlData

        /// <summary>
        /// Created once in CreateDataXml and then reused. Each command builder clears and refills
        /// it, so an element handed out earlier changes when the next command is built.
        /// </summary>
        private XmlElement cmdSystemData;   //  SystemData サブウィンドウで使用するデータ属性

        /// <summary>
        /// Replaced by a new list on every Init. It holds one entry per attrData row in table
        /// order, and that order is the attribute order in built commands.
        /// </summary>
        private List<XmlData> dataList;     //  データ要素を保持してるリストオブジェクト

        /// <summary>
        /// Static, so all instances share it. Whichever instance last ran its constructor or Init
        /// decides what IsEnabledAttribute sees.
        /// </summary>
        private static IsAttributeEnabled isEnabled;    //  属性が有効かどうか判定する参照

        private static readonly object isEnabledLock = new object();    //  isEnabled の設定と属性の構築を排他するロック
        /// <summary>
        /// Static table from which Init builds each instance's entries. Rows with the constant true
        /// lambda are always valid. Rows with IsEnabledAttribute follow the shared predicate as it
        /// stands during that Init.
        /// </summary>
        private static XmlSystemDataAttrData [] attrData = new XmlSystemDataAttrData []{
            new XmlSystemDataAttrData(SystemDataAttr.LocationID   , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.Name         , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.Number       , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.Version      , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.Model        , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionDb    , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.TempUnit     , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.DecimalPoint , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.CSVSeparator , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.UseEc        , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.IPEc1        , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.IPEc2        , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.IPEc3        , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionEc1   , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionEc2   , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionEc3   , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc1 , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc2 , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.VersionDbEc3 , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc1  , typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc2  , typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetAdrsEc3  , typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc1    , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc2    , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.KaAdrsEc3    , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.SubnetMaskLan, typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.GwLan        , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.MacAddress   , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.IPPowerCount , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.PortPowerCount, typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.WhmNo        , typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.IPIoNotify   , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.PortIoNotify , typeof(int), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.IPDemand     , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.PortDemand   , typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.DemandUnit   , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MCpAdrs      , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.IPDemandG50  , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.TrendInterval, typeof(int), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.OutTempAdrs  , typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetAdrs     , typeof(int), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.KaAdrs       , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.Prohibit     , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.External     , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetStatus   , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc1, typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc2, typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.MnetStatusEc3, typeof(String), IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.LocalAddress , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.SmtpServer   , typeof(String), (Enum attr) => true)    ,
            new XmlSystemDataAttrData(SystemDataAttr.PopInterval  , typeof(int),    IsEnabledAttribute) ,
            new XmlSystemDataAttrData(SystemDataAttr.PopIntervalMin, typeof(int),   IsEnabledAttribute)
        };
        #endregion

        /// <summary>
        /// 判定関数が設定されていれば、それで属性が有効かどうかを判定する。
        /// 設定されていなければ無効とする。
        /// </summary>
        private static bool IsEnabledAttribute(Enum attr)
        {
            // With no predicate stored, every attribute routed here counts as invalid. For example
            // Model becomes invalid, while LocationID, which has its own true lambda, stays valid.
            return isEnabled != null && isEnabled(attr);
        }

        /// <summary>
        /// コンストラクタ。
        /// XmlData の初期化などを行う。
        /// </summary>
        internal XmlSystemData()
            : this(XmlFactory.SCType.RC_MANUAL)
        {
        }
        /// <summary>
        /// Passes always-true attribute and value predicates to the full constructor. Under this
        /// instance, every IsEnabledAttribute row of the table is valid if the base exposes that
        /// same predicate.
        /// </summary>
        internal XmlSystemData(XmlFactory.SCType scType)
            : this(scType, (Enum attr) => true, (Enum attr, ref XmlValue val) => true)
        {
        }
        /// <summary>
        /// Keeps RC_MANUAL as the SC type and forwards the caller's two predicates to the full
        /// constructor.
        /// </summary>
        internal XmlSystemData(IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            : this(XmlFactory.SCType.RC_MANUAL, isEnabled, isValueEnabled)
        {
        }
        /// <summary>
        /// Forwards the SC type and both predicates to the base, then copies the base's attribute
        /// predicate into the static field and builds the entry list.
        /// </summary>
        internal XmlSystemData(XmlFactory.SCType scType, IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled)
            : base(scType, isEnabled, isValueEnabled)
        {
            // This must run before Init, because Init calls each entry's isEnabled delegate, and
            // the IsEnabledAttribute entries read this static field. The field is static, so Init
            // sets it again from this instance's predicate each time it runs.
            XmlSystemData.isEnabled = base.IsEnabled;

            // Leaves every entry unused. Until SetMode or CreateXmlFromString runs, getters return
            // defaults and commands carry no attributes.
            this.Init();
        }

        #region パブリックメソッド

        /// <summary>
        /// Starts from a fresh entry list, so values set before are discarded. mode must be a
        /// listed member: for any other value AttrsFromMode returns null, and Array.ForEach in
        /// UseAttrsFromMode throws ArgumentNullException for it.
        /// </summary>
        public void SetMode(SystemDataMode mode)
        {
            this.Init();

            // Picks the fixed array of the mode; UseAttrsFromMode then turns those entries on,
            // skipping any the indexer treats as invalid.
            SystemDataAttr [] attrs = this.AttrsFromMode(mode);
            this.UseAttrsFromMode(attrs);
        }
        /// <summary>
        /// Turns on only the attributes that are both in the mode's set and in attrs. For example,
        /// mode TempUnit with attrs {TempUnit, Name} enables TempUnit alone.
        /// </summary>
        public void SetMode(SystemDataMode mode, SystemDataAttr[] attrs)
        {
            // Runs first, so that if the intersection turns out empty every entry is already
            // unused and no attribute is sent.
            this.Init();

            // This local shadows the field v. It holds the set for the given mode, or null for an
            // unlisted mode, in which case nothing more happens after Init.
            SystemDataAttr[] v = this.AttrsFromMode(mode);

            if (v != null)
            {
                List<SystemDataAttr> attAry = new List<SystemDataAttr>();
                // The nested loop keeps the mode set's order and adds an attribute once for each
                // time it appears in attrs. Duplicates only set the same flag again.
                foreach (SystemDataAttr c1 in v)
                {
                    foreach (SystemDataAttr c2 in attrs)
                    {
                        if (c1 == c2)
                        {
                            attAry.Add(c2);
                        }
                    }
                }

                // An empty result skips UseAttrsFromMode. The entries stay unused from Init, which
                // is the same outcome an empty array would give.
                if (attAry.Count > 0)
                {
                    this.UseAttrsFromMode(attAry.ToArray());
                }
            }
        }
        /// <summary>
        /// データ要素全ての値を読み出す（コマンド登録なしの場合でも有効）
        /// </summary>
        /// <returns></returns>
        public SystemDataValue GetAllValues()
        {
            XmlData xData;
            // Each block below reads one attribute through the indexer, which returns null for
            // invalid entries, and copies it only when the entry is in use. Fields skipped that
            // way keep the defaults of this new struct.
            SystemDataValue dst = new SystemDataValue();

            xData = this[SystemDataAttr.LocationID];
            if (xData != null && xData.useAttribute)
            {
                dst.LocationID = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.Name];
            if (xData != null && xData.useAttribute)
            {
                dst.Name = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.Number];
            if (xData != null && xData.useAttribute)
            {
                dst.Number = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.Version];
            if (xData != null && xData.useAttribute)
            {
                dst.Version = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.Model];
            if (xData != null && xData.useAttribute)
            {
                // A null value becomes empty text, which matches no member name. Hyphens become
                // underscores because C# identifiers, and so enum member names, cannot contain
                // hyphens.
                String value = (xData.value.stringVal ?? "").Replace('-', '_');
                // The scan compares against every member name. Enum.Parse is only reached on an
                // exact, case-sensitive match, so no exception can come from this block.
                foreach (String val in Enum.GetNames(typeof(Model)))
                {
                    if (value == val)
                    {
                        dst.Model = (Model)Enum.Parse(typeof(Model), value);
                    }
                }
            }
            xData = this[SystemDataAttr.VersionDb];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionDb = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.TempUnit];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Accepts C or F after trimming, or a TempUnit member name or number. Anything
                    // else throws ArgumentException, which the catch below takes.
                    dst.TempUnit = TempUnitFromString(xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    // After a failed parse the field keeps Celsius, the zero member. A null value
                    // also ends up here, since ArgumentNullException derives from
                    // ArgumentException.
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.DecimalPoint];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Enum.Parse matches the member name case-sensitively, so dot fails while DOT
                    // succeeds. A null value throws ArgumentNullException, which this
                    // ArgumentException catch also takes.
                    dst.DecimalPoint = (DecimalPoint)Enum.Parse(typeof(DecimalPoint), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    // Writes the message to the console and carries on, so one unreadable
                    // attribute does not stop the remaining fields from being filled.
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.CSVSeparator];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Parsed by its own enum type; unreadable text leaves COMMA, the zero member.
                    dst.CSVSeparator = (CSVSeparator)Enum.Parse(typeof(CSVSeparator), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.UseEc];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Same parse-and-log pattern; a failure leaves USE in the struct.
                    dst.UseEc = (UseEc)Enum.Parse(typeof(UseEc), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.IPEc1];
            if (xData != null && xData.useAttribute)
            {
                // Text attributes are copied as is. They may be null when SetMode enabled the
                // entry but neither SetAllValues nor a response gave it text.
                dst.IPEc1 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.IPEc2];
            if (xData != null && xData.useAttribute)
            {
                dst.IPEc2 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.IPEc3];
            if (xData != null && xData.useAttribute)
            {
                dst.IPEc3 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionEc1];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionEc1 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionEc2];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionEc2 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionEc3];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionEc3 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionDbEc1];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionDbEc1 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionDbEc2];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionDbEc2 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.VersionDbEc3];
            if (xData != null && xData.useAttribute)
            {
                dst.VersionDbEc3 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.MnetAdrsEc1];
            if (xData != null && xData.useAttribute)
            {
                // Int attributes hand back int32Val. It stays zero when the entry was enabled but
                // never given a value.
                dst.MnetAdrsEc1 = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.MnetAdrsEc2];
            if (xData != null && xData.useAttribute)
            {
                dst.MnetAdrsEc2 = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.MnetAdrsEc3];
            if (xData != null && xData.useAttribute)
            {
                dst.MnetAdrsEc3 = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.KaAdrsEc1];
            if (xData != null && xData.useAttribute)
            {
                dst.KaAdrsEc1 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.KaAdrsEc2];
            if (xData != null && xData.useAttribute)
            {
                dst.KaAdrsEc2 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.KaAdrsEc3];
            if (xData != null && xData.useAttribute)
            {
                dst.KaAdrsEc3 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.SubnetMaskLan];
            if (xData != null && xData.useAttribute)
            {
                dst.SubnetMaskLan = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.GwLan];
            if (xData != null && xData.useAttribute)
            {
                dst.GwLan = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.MacAddress];
            if (xData != null && xData.useAttribute)
            {
                dst.MacAddress = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.IPPowerCount];
            if (xData != null && xData.useAttribute)
            {
                // Copied as text because the table types this attribute as String.
                dst.IPPowerCount = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.PortPowerCount];
            if (xData != null && xData.useAttribute)
            {
                // Copied from int32Val because the table types this attribute as int.
                dst.PortPowerCount = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.WhmNo];
            if (xData != null && xData.useAttribute)
            {
                // Int in the table, so read from int32Val.
                dst.WhmNo = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.IPIoNotify];
            if (xData != null && xData.useAttribute)
            {
                dst.IPIoNotify = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.PortIoNotify];
            if (xData != null && xData.useAttribute)
            {
                // Int in the table; zero when enabled but never filled.
                dst.PortIoNotify = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.IPDemand];
            if (xData != null && xData.useAttribute)
            {
                dst.IPDemand = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.PortDemand];
            if (xData != null && xData.useAttribute)
            {
                dst.PortDemand = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.DemandUnit];
            if (xData != null && xData.useAttribute)
            {
                dst.DemandUnit = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.MCpAdrs];
            if (xData != null && xData.useAttribute)
            {
                dst.MCpAdrs = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.IPDemandG50];
            if (xData != null && xData.useAttribute)
            {
                dst.IPDemandG50 = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.TrendInterval];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // The stored int is turned into text so Enum.Parse can look it up by value.
                    // For example, 5 gives FiveMinutes.
                    dst.TrendInterval = (TrendInterval)Enum.Parse(typeof(TrendInterval), xData.value.int32Val.ToString());
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.OutTempAdrs];
            if (xData != null && xData.useAttribute)
            {
                dst.OutTempAdrs = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.MnetAdrs];
            if (xData != null && xData.useAttribute)
            {
                // Read from int32Val; this attribute is always valid, so only its use flag decides
                // whether it is copied.
                dst.MnetAdrs = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.KaAdrs];
            if (xData != null && xData.useAttribute)
            {
                // Always valid in the table; copied as text whenever in use.
                dst.KaAdrs = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.Prohibit];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Parsed by exact member name, such as SC_ALL or RC_ONLY.
                    dst.Prohibit = (Prohibit)Enum.Parse(typeof(Prohibit), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.External];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Parsed by exact member name, such as WITHOUT, EMERGENCY, ONOFF or ALL.
                    dst.External = (External)Enum.Parse(typeof(External), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.MnetStatus];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // Always valid in the table, so it is read in every mode that enables it.
                    dst.MnetStatus = (MnetStatus)Enum.Parse(typeof(MnetStatus), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc1];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    // This and the other two Ec status entries depend on the shared predicate and
                    // are skipped when it made them invalid.
                    dst.MnetStatusEc1 = (MnetStatus)Enum.Parse(typeof(MnetStatus), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc2];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    dst.MnetStatusEc2 = (MnetStatus)Enum.Parse(typeof(MnetStatus), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc3];
            if (xData != null && xData.useAttribute)
            {
                try
                {
                    dst.MnetStatusEc3 = (MnetStatus)Enum.Parse(typeof(MnetStatus), xData.value.stringVal);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(MessageResource.ParseError + e.Message, xData.value.stringVal);
                }
            }
            xData = this[SystemDataAttr.LocalAddress];
            if (xData != null && xData.useAttribute)
            {
                // Always valid in the table; copied as text when in use.
                dst.LocalAddress = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.SmtpServer];
            if (xData != null && xData.useAttribute)
            {
                dst.SmtpServer = xData.value.stringVal;
            }
            xData = this[SystemDataAttr.PopInterval];
            if (xData != null && xData.useAttribute)
            {
                // Depends on the shared predicate; read from int32Val.
                dst.PopInterval = xData.value.int32Val;
            }
            xData = this[SystemDataAttr.PopIntervalMin];
            if (xData != null && xData.useAttribute)
            {
                dst.PopIntervalMin = xData.value.int32Val;
            }
            // Callers cannot tell an attribute that was absent, unused or invalid from one that
            // really held null, zero or the zero enum member.
            return dst;
        }
        /// <summary>
        /// データ要素全ての値を書き込む（コマンド登録なしの場合でも有効）
        /// </summary>
        /// <param name="value"></param>
        public void SetAllValues(ref SystemDataValue value)
        {
            XmlData xData;
            // Every block follows one pattern. Only an in-use, valid entry is touched. buf starts
            // from the entry's current value, takes the new field and is passed by ref to the base
            // check. If that check returns true, buf's field is stored, including any change the
            // check made to it.
            XmlValue buf;
            // Attributes that SetMode or a read response did not enable are ignored here. SetMode
            // must run first for any value to be kept.
            xData = this[SystemDataAttr.LocationID];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.LocationID;
                // If the check returns false, the entry keeps its earlier value and no error is
                // raised.
                if (base.IsAttributeEnabled(SystemDataAttr.LocationID, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.Name];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.Name;
                if (base.IsAttributeEnabled(SystemDataAttr.Name, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.Number];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.Number;
                if (base.IsAttributeEnabled(SystemDataAttr.Number, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.Version];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.Version;
                if (base.IsAttributeEnabled(SystemDataAttr.Version, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.Model];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Writes the member name with underscores intact, for example Unknown. No hyphen
                // conversion happens on this side.
                buf.stringVal = value.Model.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.Model, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionDb];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionDb;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionDb, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.TempUnit];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Celsius goes out as C and Fahrenheit as F. A value outside those two goes out as
                // its number's text.
                buf.stringVal = TempUnitToString(value.TempUnit);
                if (base.IsAttributeEnabled(SystemDataAttr.TempUnit, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.DecimalPoint];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // The member name, such as DOT or COMMA, becomes the stored text.
                buf.stringVal = value.DecimalPoint.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.DecimalPoint, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.CSVSeparator];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.CSVSeparator.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.CSVSeparator, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.UseEc];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Written as the member name USE or NOT_USE.
                buf.stringVal = value.UseEc.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.UseEc, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.IPEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPEc1;
                if (base.IsAttributeEnabled(SystemDataAttr.IPEc1, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.IPEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPEc2;
                if (base.IsAttributeEnabled(SystemDataAttr.IPEc2, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.IPEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPEc3;
                if (base.IsAttributeEnabled(SystemDataAttr.IPEc3, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionEc1;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionEc1, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionEc2;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionEc2, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionEc3;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionEc3, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionDbEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionDbEc1;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionDbEc1, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionDbEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionDbEc2;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionDbEc2, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.VersionDbEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.VersionDbEc3;
                if (base.IsAttributeEnabled(SystemDataAttr.VersionDbEc3, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetAdrsEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Int attributes use int32Val in both buf and the entry.
                buf.int32Val = value.MnetAdrsEc1;
                if (base.IsAttributeEnabled(SystemDataAttr.MnetAdrsEc1, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.MnetAdrsEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.MnetAdrsEc2;
                if (base.IsAttributeEnabled(SystemDataAttr.MnetAdrsEc2, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.MnetAdrsEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.MnetAdrsEc3;
                if (base.IsAttributeEnabled(SystemDataAttr.MnetAdrsEc3, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.KaAdrsEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.KaAdrsEc1;
                if (base.IsAttributeEnabled(SystemDataAttr.KaAdrsEc1, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.KaAdrsEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.KaAdrsEc2;
                if (base.IsAttributeEnabled(SystemDataAttr.KaAdrsEc2, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.KaAdrsEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.KaAdrsEc3;
                if (base.IsAttributeEnabled(SystemDataAttr.KaAdrsEc3, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.SubnetMaskLan];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.SubnetMaskLan;
                if (base.IsAttributeEnabled(SystemDataAttr.SubnetMaskLan, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.GwLan];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.GwLan;
                if (base.IsAttributeEnabled(SystemDataAttr.GwLan, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MacAddress];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.MacAddress;
                if (base.IsAttributeEnabled(SystemDataAttr.MacAddress, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.IPPowerCount];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPPowerCount;
                if (base.IsAttributeEnabled(SystemDataAttr.IPPowerCount, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.PortPowerCount];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Int in the table, so the count travels as int32Val.
                buf.int32Val = value.PortPowerCount;
                if (base.IsAttributeEnabled(SystemDataAttr.PortPowerCount, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.WhmNo];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.WhmNo;
                if (base.IsAttributeEnabled(SystemDataAttr.WhmNo, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.IPIoNotify];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPIoNotify;
                if (base.IsAttributeEnabled(SystemDataAttr.IPIoNotify, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.PortIoNotify];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.PortIoNotify;
                if (base.IsAttributeEnabled(SystemDataAttr.PortIoNotify, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.IPDemand];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPDemand;
                if (base.IsAttributeEnabled(SystemDataAttr.IPDemand, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.PortDemand];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.PortDemand;
                if (base.IsAttributeEnabled(SystemDataAttr.PortDemand, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.DemandUnit];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.DemandUnit;
                if (base.IsAttributeEnabled(SystemDataAttr.DemandUnit, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MCpAdrs];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.MCpAdrs;
                if (base.IsAttributeEnabled(SystemDataAttr.MCpAdrs, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.IPDemandG50];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.IPDemandG50;
                if (base.IsAttributeEnabled(SystemDataAttr.IPDemandG50, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.TrendInterval];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // The cast gives the minute count, for example TwoMinutes stores 2. A struct left
                // at default supplies 0, which matches none of the named members.
                buf.int32Val = (int)value.TrendInterval;
                if (base.IsAttributeEnabled(SystemDataAttr.TrendInterval, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.OutTempAdrs];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.OutTempAdrs;
                if (base.IsAttributeEnabled(SystemDataAttr.OutTempAdrs, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetAdrs];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Int attribute, always valid in the table.
                buf.int32Val = value.MnetAdrs;
                if (base.IsAttributeEnabled(SystemDataAttr.MnetAdrs, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.KaAdrs];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.KaAdrs;
                if (base.IsAttributeEnabled(SystemDataAttr.KaAdrs, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.Prohibit];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Written as the member name SC_ALL or RC_ONLY.
                buf.stringVal = value.Prohibit.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.Prohibit, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.External];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Written as one of the External member names.
                buf.stringVal = value.External.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.External, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetStatus];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Written as INITIAL or NORMAL.
                buf.stringVal = value.MnetStatus.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.MnetStatus, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc1];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.MnetStatusEc1.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.MnetStatusEc1, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc2];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.MnetStatusEc2.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.MnetStatusEc2, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.MnetStatusEc3];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.MnetStatusEc3.ToString();
                if (base.IsAttributeEnabled(SystemDataAttr.MnetStatusEc3, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.LocalAddress];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.LocalAddress;
                if (base.IsAttributeEnabled(SystemDataAttr.LocalAddress, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.SmtpServer];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.stringVal = value.SmtpServer;
                if (base.IsAttributeEnabled(SystemDataAttr.SmtpServer, ref buf))
                {
                    xData.value.stringVal = buf.stringVal;
                }
            }
            xData = this[SystemDataAttr.PopInterval];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                // Int attribute; it depends on the shared predicate like PopIntervalMin below.
                buf.int32Val = value.PopInterval;
                if (base.IsAttributeEnabled(SystemDataAttr.PopInterval, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
            xData = this[SystemDataAttr.PopIntervalMin];
            if (xData != null && xData.useAttribute)
            {
                buf = xData.value;
                buf.int32Val = value.PopIntervalMin;
                if (base.IsAttributeEnabled(SystemDataAttr.PopIntervalMin, ref buf))
                {
                    xData.value.int32Val = buf.int32Val;
                }
            }
        }
        #region 社内システム互換用コード
        /// <summary>
        /// Marked obsolete. It returns one attribute as text, formatted according to the entry's
        /// valType.
        /// </summary>
        [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
        /// <summary>
        /// 指定されたデータ要素の値を読み出す
        /// </summary>
        public string GetStringValue(SystemDataAttr attr)
        {
            // An invalid or unused attribute yields this empty text. A string entry can also yield
            // null from stringVal.
            string strRet = "";
            XmlData xData = this[attr];
            if (xData != null && xData.useAttribute)
            {
                if(xData.value.valType == typeof(int))
                {
                    strRet = xData.value.int32Val.ToString();
                }
                else if (xData.value.valType == typeof(double))
                {
                    // double.ToString uses the current culture, so the decimal separator can
                    // differ between machines.
                    strRet = xData.value.doubleVal.ToString();
                }
                else if (xData.value.valType == typeof(bool))
                {
                    strRet = xData.value.boolVal.ToString();
                }
                else
                {
                    // String entries return stringVal as it is.
                    strRet = xData.value.stringVal;
                }
            }
            return strRet;
        }
        /// <summary>
        /// Walks every SystemDataAttr value and collects text for each valid, in-use entry. Values
        /// with no entry in the table are left out, because the indexer returns null for them.
        /// </summary>
        [Obsolete("推奨されていません。明示的に型を指定する GetAllValues() を使用するようにしてください。")]
        /// <summary>
        /// データ要素全ての値を読み出す（コマンド登録なしの場合でも有効）
        /// </summary>
        /// <returns></returns>
        public Dictionary<SystemDataAttr, String> GetAllStringValues()
        {
            Dictionary<SystemDataAttr, String> rRef = new Dictionary<SystemDataAttr, string>();
            XmlData xData;

            foreach (SystemDataAttr attr in Enum.GetValues(typeof(SystemDataAttr)))
            {
                xData = this[attr];
                if (xData != null && xData.useAttribute)
                {
                    if (xData.value.valType == typeof(int))
                    {
                        // Int entries are formatted with int.ToString.
                        rRef.Add(attr, xData.value.int32Val.ToString());
                    }
                    else if (xData.value.valType == typeof(double))
                    {
                        // Same culture-dependent double formatting as GetStringValue.
                        rRef.Add(attr, xData.value.doubleVal.ToString());
                    }
                    else if (xData.value.valType == typeof(bool))
                    {
                        rRef.Add(attr, xData.value.boolVal.ToString());
                    }
                    else
                    {
                        rRef.Add(attr, xData.value.stringVal);
                    }
                }
            }
            // Only keys whose entry is valid and in use appear. An empty dictionary means nothing
            // is enabled.
            return rRef;
        }
        /// <summary>
        /// Marked obsolete. It parses text according to the entry's valType and stores it only if
        /// the base check accepts it.
        /// </summary>
        [Obsolete("推奨されていません。明示的に型を指定する SetAllValues() を使用してください。")]
        /// <summary>
        /// 指定されたデータ要素の値を書き込む
        /// </summary>
        public void SetStringValue(SystemDataAttr attr, string value)
        {
            XmlData xData = this[attr];
            if (xData != null && xData.useAttribute)
            {
                // The check receives a fresh value carrying only valType and the one parsed field.
                // SetAllValues instead starts from the entry's current value.
                XmlValue buf = new XmlValue();
                if (xData.value.valType == typeof(int))
                {
                    int intVal;
                    // Text that is not a valid int is ignored without error. For example, 12a
                    // leaves the entry unchanged.
                    if (int.TryParse(value, out intVal))
                    {
                        buf.valType = typeof(int);
                        buf.int32Val = intVal;
                        if (base.IsAttributeEnabled(attr, ref buf))
                        {
                            // Stores intVal itself rather than buf's field.
                            xData.value.int32Val = intVal;
                        }
                    }
                }
                else if (xData.value.valType == typeof(double))
                {
                    double dblVal;
                    // double.TryParse uses the current culture, so the same text can parse
                    // differently on different machines.
                    if (double.TryParse(value, out dblVal))
                    {
                        buf.valType = typeof(double);
                        buf.doubleVal = dblVal;
                        if (base.IsAttributeEnabled(attr, ref buf))
                        {
                            xData.value.doubleVal = dblVal;
                        }
                    }
                }
                else if (xData.value.valType == typeof(bool))
                {
                    bool boolVal;
                    // bool.TryParse accepts True or False in any letter case.
                    if (bool.TryParse(value, out boolVal))
                    {
                        buf.valType = typeof(bool);
                        buf.boolVal = boolVal;
                        if (base.IsAttributeEnabled(attr, ref buf))
                        {
                            xData.value.boolVal = boolVal;
                        }
                    }
                }
                else
                {
                    // String entries skip parsing; the value is checked and stored as given.
                    buf.valType = typeof(string);
                    buf.stringVal = value;
                    if (base.IsAttributeEnabled(attr, ref buf))
                    {
                        xData.value.stringVal = value;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region プロテクトメソッド

        

        /// <summary>
        /// SystemData用の XML データを作成する。
        /// </summary>
        /// <param name="doc"></param>
        protected override void CreateDataXml(XmlDocument doc)
        {
            // Must run before CreateGetCommand and CreateSetCommand, which use this element. The
            // builders append attributes made from their own doc argument, and that must be this
            // same document, because an attribute collection rejects nodes from another document.
            this.cmdSystemData = doc.CreateElement(TargetTagName);
        }

        /// <summary>
        /// Parses a response string. For each SystemData element in it, each entry's use flag
        /// follows whether a same-named attribute is present, and that attribute's value is parsed
        /// into the entry.
        /// </summary>
        public override void CreateXmlFromString(string xmlString)
        {
            XmlTextReader textReader = null;
            try
            {
                // Reads from an in-memory StringReader. A null xmlString makes StringReader throw
                // ArgumentNullException, which the first catch maps.
                textReader = new XmlTextReader(new StringReader(xmlString));
                // A DOCTYPE in the input is skipped rather than processed.
                textReader.DtdProcessing = DtdProcessing.Ignore;
                while (textReader.Read())
                {
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        // Name is the qualified name, so an element written with a namespace
                        // prefix does not match.
                        if (TargetTagName == textReader.Name)
                        {
                            String strAtt;
                            // Covers every entry, including invalid ones. An invalid entry can be
                            // marked in use here but stays hidden from the indexer and the command
                            // builders.
                            foreach (XmlData xData in this.dataList)
                            {
                                strAtt = textReader.GetAttribute(xData.atttibuteType.ToString());
                                if(strAtt == null)
                                {
                                    // A missing attribute clears the flag. A later SystemData
                                    // element in the same string overrides the flags set from an
                                    // earlier one.
                                    xData.useAttribute = false;
                                }
                                else
                                {
                                    xData.useAttribute = true;
                                    if (xData.value.valType == typeof(int))
                                    {
                                        // int.Parse throws FormatException or OverflowException on
                                        // bad text; for example 300000000000 overflows. Entries
                                        // handled before the failure keep their new values.
                                        xData.value.int32Val = int.Parse(strAtt);
                                    }
                                    else if (xData.value.valType == typeof(double))
                                    {
                                        // double.Parse uses the current culture, matching the
                                        // formatting CreateSetCommand uses.
                                        xData.value.doubleVal = double.Parse(strAtt);
                                    }
                                    else if (xData.value.valType == typeof(bool))
                                    {
                                        // bool.Parse accepts True or False in any letter case and
                                        // throws FormatException otherwise.
                                        xData.value.boolVal = bool.Parse(strAtt);
                                    }
                                    else
                                    {
                                        xData.value.stringVal = strAtt;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                // StringReader rejecting a null string is reported through this resource message.
                throw new G50XmlException(MessageResource.ArgumentNullException, e);
            }
            catch (XmlException e)
            {
                // Malformed XML is wrapped with its own resource message.
                throw new G50XmlException(MessageResource.XmlException, e);
            }
            catch (Exception e)
            {
                // Wraps any other failure, including the parse errors above, in the same framework
                // exception type.
                throw new G50XmlException(MessageResource.Exception, e);
            }
        }

        protected override String GetTargetTagName()
        {
            // The base uses this name for the element that belongs to this class.
            return TargetTagName;
        }

        /// <summary>
        /// GetData 用の cmd を作成する
        /// </summary>
        /// <param name="doc"></param>
        protected override List<XmlElement> CreateGetCommand(XmlDocument doc)
        {
            // RemoveAll clears both the attributes and the children of the shared element, so only
            // this call's attributes remain.
            this.cmdSystemData.RemoveAll();
            XmlAttribute xAttr;
            foreach (XmlData xData in this.dataList)
            {
                if (xData.useAttribute && xData.validAttribute)
                {
                    // The attribute name is the enum member name, the same name
                    // CreateXmlFromString looks up in the response.
                    xAttr = doc.CreateAttribute(xData.atttibuteType.ToString());
                    // Every value is set to the EmptyString resource, so requests differ only in
                    // which attribute names they list.
                    xAttr.Value = MessageResource.EmptyString;
                    this.cmdSystemData.Attributes.Append(xAttr);
                }
            }
            // The list holds the shared element itself, so callers see it change on the next
            // build.
            return new List<XmlElement>() { this.cmdSystemData };
        }

        /// <summary>
        /// SetData 用の cmd を作成する。
        /// </summary>
        /// <param name="doc"></param>
        protected override List<XmlElement> CreateSetCommand(XmlDocument doc)
        {
            // Cleared again so that attributes from a previous get or set command do not remain.
            this.cmdSystemData.RemoveAll();

            XmlAttribute xAttr;
            foreach (XmlData xData in this.dataList)
            {
                if (xData.useAttribute && xData.validAttribute)
                {
                    xAttr = doc.CreateAttribute(xData.atttibuteType.ToString());
                    // The text is chosen by valType, matching how CreateXmlFromString parses it
                    // back.
                    if(xData.value.valType == typeof(int))
                    {
                        xAttr.Value = xData.value.int32Val.ToString();
                    }
                    else if (xData.value.valType == typeof(double))
                    {
                        // Culture-dependent formatting, the same as double.Parse uses on the way
                        // back in.
                        xAttr.Value = xData.value.doubleVal.ToString();
                    }
                    else if (xData.value.valType == typeof(bool))
                    {
                        // bool.ToString writes True or False, which bool.Parse in
                        // CreateXmlFromString accepts.
                        xAttr.Value = xData.value.boolVal.ToString();
                    }
                    else
                    {
                        xAttr.Value = xData.value.stringVal;
                    }
                    this.cmdSystemData.Attributes.Append(xAttr);
                }
            }
            // The same shared element is returned, as in CreateGetCommand.
            return new List<XmlElement>() { this.cmdSystemData };
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// SystemData 用の全属性のセット。
        /// </summary>
        private void Init()
        {
            // A new list rather than a cleared one, so every entry returns to its default value
            // and to unused.
            this.dataList = new List<XmlData>();

            XmlData xData;

            // Under the lock, storing the predicate and evaluating it for every row happen as one
            // step. Two instances running Init at once cannot mix their predicates.
            lock (isEnabledLock)
            {
                // Stored again here because another instance may have replaced the static field
                // since this instance's constructor ran.
                XmlSystemData.isEnabled = base.IsEnabled;

                Array.ForEach(attrData, (XmlSystemDataAttrData d) =>
                {
                    xData = new XmlData();
                    xData.atttibuteType = d.attr;
                    xData.useAttribute = false;
                    // Evaluated now and stored. Later changes to the predicate do not affect this
                    // entry until the next Init.
                    xData.validAttribute = d.isEnabled(d.attr);
                    // Fixes how this entry is parsed, formatted and read back for the life of the
                    // list.
                    xData.value.valType = d.type;

                    this.dataList.Add(xData);
                });
            }
        }
        /// <summary>
        /// Enum毎に定義したセットから属性を取り出す。
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private SystemDataAttr[] AttrsFromMode(SystemDataMode mode)
        {
            // Stays null for any mode the switch does not list.
            SystemDataAttr[] attrs = null;
            switch (mode)
            {
                case SystemDataMode.SystemInfo:
                    attrs = u;
                    break;
                case SystemDataMode.TempUnit:
                    attrs = v;
                    break;
                case SystemDataMode.MctMeasureTrend:
                    attrs = w;
                    break;
                case SystemDataMode.EnergySystem:
                    attrs = x;
                    break;
                case SystemDataMode.OutTempInterlockSensor:
                    attrs = y;
                    break;
                case SystemDataMode.EcInfo:
                    attrs = z;
                    break;
                case SystemDataMode.MnetStatus:
                    attrs = aa;
                    break;
                case SystemDataMode.IoNotify:
                    attrs = ab;
                    break;
                case SystemDataMode.MainteMode:
                    attrs = ac;
                    break;
                // Any other number cast to SystemDataMode lands here and yields null.
                default:
                    break;
            }
            return attrs;
        }
        /// <summary>
        /// 指定された属性だけ、useAttributeを有効にする。
        /// </summary>
        /// <param name="attrs"></param>
        private void UseAttrsFromMode(SystemDataAttr[] attrs)
        {
            XmlData targetData;
            foreach (XmlData xData in this.dataList)
            {
                // All flags are cleared first, so attributes enabled by an earlier call or by a
                // read response are switched off.
                xData.useAttribute = false;
            }

            // attrs must not be null, because Array.ForEach throws ArgumentNullException for it.
            Array.ForEach(attrs, (SystemDataAttr at) =>
            {
                targetData = this[at];
                // this[at] returns null for an attribute that is not valid; it stays unused.
                if (targetData != null)
                {
                    targetData.useAttribute = true;
                }
            });
        }
        /// <summary>
        /// 機器とやりとりする温度単位系の文字列（C / F）から列挙値を得る。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static TempUnit TempUnitFromString(String value)
        {
            // Trimming lets " C " count as Celsius. Only the letter comparisons use the trimmed
            // text.
            String trimmed = (value != null) ? value.Trim() : null;
            if (trimmed == "C")
            {
                return TempUnit.Celsius;
            }
            if (trimmed == "F")
            {
                return TempUnit.Fahrenheit;
            }
            // The fallback parses the original value. Celsius, or numeric text such as 1 for
            // Fahrenheit, also parse. Null throws ArgumentNullException and other text throws
            // ArgumentException.
            return (TempUnit)Enum.Parse(typeof(TempUnit), value);
        }
        /// <summary>
        /// 温度単位系の列挙値を機器とやりとりする文字列（C / F）にする。
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private static String TempUnitToString(TempUnit unit)
        {
            switch (unit)
            {
                case TempUnit.Celsius:
                    return "C";
                case TempUnit.Fahrenheit:
                    return "F";
                default:
                    // Only reached for a value outside the two members. For example, (TempUnit)2
                    // becomes the text 2.
                    return unit.ToString();
            }
        }
        /// <summary>
        /// プロパティです。
        /// 指定した AttributeType の XmlData 要素への参照があれば返す。なければ null を返す。
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        private XmlData this[SystemDataAttr att]
        {
            get
            {
                // Find scans the list in table order and returns the first match, or null when
                // none matches.
                return this.dataList.Find((XmlData xData) =>
                {
                    // Requiring validAttribute makes entries the predicate refused invisible to
                    // every getter, setter and mode switch.
                    if (xData.atttibuteType == att && xData.validAttribute)
                    {
                        return true;
                    }
                    return false;
                });
            }
        }
        #endregion
    }
}
