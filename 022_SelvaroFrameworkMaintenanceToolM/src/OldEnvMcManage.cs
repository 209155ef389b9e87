/*
 * Monitors and configures an older environment controller unit through the polling channel of a
 * MainteToolNetLibrary. Each private helper builds one request with MnetCommandsGenerator, sends
 * it for a given address through MonManager.Polling and parses the reply with
 * MnetCommandsAnalyzer. monInit reads IO types for channels 1 to 9, derives a tenth channel from
 * channel 4, then reads inputs, outputs and five measurements, and reads the interlock only when
 * every channel reported a nonzero machine type. Results go into private fields only after every
 * poll succeeds. GetModel turns those fields into a ten-row screen model, choosing a full or
 * reduced layout from StartupState. Setting and Boot rebuild channel IO types from fixed tables
 * and write them back, and Setting also writes the interlock kept from the last monitor.
 */
using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Holds the latest results between calls. An instance is not bound to one address: each call
    /// passes addr, so the stored results reflect whichever address was last monitored
    /// successfully.
    /// </summary>
    public class OldEnvMcManage
    {
        #region 旧PAC監視/設定用の構造体

        /// <summary>
        /// 入出力種別監視・結果クラス
        /// </summary>
        public class OldEnvMcIoTypeMonResult
        {
            /// <summary>入出力種別</summary>
            public int IoType { get; set; }

            /// <summary>機器タイプコード</summary>
            public int MachineTypeCode { get; set; }

            /// <summary>テーブル№</summary>
            public int TableNo { get; set; }

            /// <summary>単位コード</summary>
            public eUnitCode UnitCode { get; set; }

            /// <summary>
            /// インスタンスのコピーを作成
            /// </summary>
            /// <remarks>複製して返す。</remarks>
            /// <returns>インスタンスのコピー</returns>
            public OldEnvMcIoTypeMonResult GetCopy()
            {
                // Field-by-field copy, so a caller can edit the result without touching the stored
                // entry. SetIoTypeMonResult relies on this to leave the readonly setting tables
                // unchanged.
                OldEnvMcIoTypeMonResult returnValue = new OldEnvMcIoTypeMonResult()
                {
                    IoType = this.IoType,
                    MachineTypeCode = this.MachineTypeCode,
                    TableNo = this.TableNo,
                    UnitCode = this.UnitCode,
                };

                return returnValue;
            }
        }

        /// <summary>
        /// 環境入力監視・結果クラス
        /// </summary>
        public class OldEnvMcEnvMeasureMonResult
        {
            /// <summary>計測値</summary>
            public int Value { get; set; }

            /// <summary>単位コード</summary>
            public eUnitCode UnitCode { get; set; }
        }

        /// <summary>
        /// 連動設定監視・結果クラス
        /// </summary>
        public class OldEnvMcInterlockMonResult
        {
            /// <summary>チャンネル番号（0・1～10）</summary>
            public int ChNo { get; set; }

            /// <summary>連動モード</summary>
            public eInterlockMode InterlockMode { get; set; }

            /// <summary>連動値1</summary>
            public int Value1 { get; set; }

            /// <summary>ヒステリシス1</summary>
            public int Hysteresis1 { get; set; }

            /// <summary>単位コード1</summary>
            public eUnitCode Unit1 { get; set; }

            /// <summary>連動値2</summary>
            public int Value2 { get; set; }

            /// <summary>ヒステリシス2</summary>
            public int Hysteresis2 { get; set; }

            /// <summary>単位コード2</summary>
            public eUnitCode Unit2 { get; set; }

            /// <summary>Active Hi/Lo設定値取得用</summary>
            public bool IsActiveHi
            {
                // Only bit 0 of Value1 decides the level, so for example a Value1 of 3 reads as
                // high and a Value1 of 2 reads as low.
                get
                {
                    if ((Value1 & 0x01) != 0)
                    {
                        return true;
                    }
                    return false;
                }

                // Writing replaces all of Value1 with 1 or 0, so any other bits or threshold held
                // in Value1 are lost.
                set
                {
                    if (value == true)
                    {
                        this.Value1 = 1;
                    }
                    else
                    {
                        this.Value1 = 0;
                    }
                }
            }

            /// <summary>リザーブタイム（分）設定用</summary>
            public int SeresvTimeMinute
            {
                get
                {
                    // Hysteresis1 is read as minutes times 100 plus seconds. For example, 1230
                    // gives 12 here and 30 in SeresvTimeSecond.
                    return this.Hysteresis1 / 100;
                }

                set
                {
                    // Current seconds are read first so they survive the rewrite, and the new
                    // minute is cut to 0 to 99 by the modulo. For example, setting 5 on 1230 gives
                    // 530, and setting 105 also gives 530.
                    int sec = this.SeresvTimeSecond;

                    this.Hysteresis1 = ((value % 100) * 100) + sec;
                }
            }

            /// <summary>リザーブタイム（秒）設定用</summary>
            public int SeresvTimeSecond
            {
                get
                {
                    return this.Hysteresis1 % 100;
                }

                set
                {
                    // Minutes are kept and the seconds are reduced modulo 100 rather than carried
                    // into minutes. For example, setting 75 seconds on 1230 gives 1275.
                    int min = this.SeresvTimeMinute;

                    this.Hysteresis1 = (min * 100) + (value % 100);
                }
            }

            /// <summary>
            /// インスタンスのコピーを作成
            /// </summary>
            /// <remarks>複製して返す。</remarks>
            /// <returns>インスタンスのコピー</returns>
            public OldEnvMcInterlockMonResult GetCopy()
            {
                // Only the stored fields are copied. IsActiveHi and the reserve-time properties
                // are views over Value1 and Hysteresis1, so they come along with those fields.
                OldEnvMcInterlockMonResult returnValue = new OldEnvMcInterlockMonResult()
                {
                    ChNo = this.ChNo,
                    InterlockMode = this.InterlockMode,
                    Value1 = this.Value1,
                    Hysteresis1 = this.Hysteresis1,
                    Unit1 = this.Unit1,
                    Value2 = this.Value2,
                    Hysteresis2 = this.Hysteresis2,
                    Unit2 = this.Unit2,
                };

                return returnValue;
            }
        }

        /// <summary>
        /// 画面表示用データ
        /// </summary>
        public class OldEnvMcDisplayModel
        {
            /// <summary>
            /// One display row per channel, keyed 1 to 10 in Items. Table and IsInterlockValue are
            /// filled only for enabled rows of the launched layout, and Table also stays null when
            /// a channel's table number is 0xFF.
            /// </summary>
            public class Item
            {
                /// <summary>入力項目の有効フラグ</summary>
                public bool Enabled { get; set; }

                /// <summary>項目名</summary>
                public string ItemName { get; set; }

                /// <summary>監視値</summary>
                public string MonitorValue { get; set; }

                /// <summary>テーブル</summary>
                public string Table { get; set; }

                /// <summary>連動設定対象</summary>
                public string IsInterlockValue { get; set; }
            }

            /// <summary>
            /// Text form of the interlock setting. Value and hysteresis strings are filled for
            /// channels 1 to 5, ActiveHiLo and ReserveTime for channels 6 to 9, and unfilled fields
            /// stay null.
            /// </summary>
            public class InterlockData
            {
                /// <summary>チャンネル番号（0・1～10）</summary>
                public int ChNo { get; set; }

                /// <summary>項目名</summary>
                public string ItemName { get; set; }

                /// <summary>連動モード</summary>
                public string InterlockMode { get; set; }

                /// <summary>連動値1</summary>
                public string Value1 { get; set; }

                /// <summary>ヒステリシス1</summary>
                public string Hysteresis1 { get; set; }

                /// <summary>連動値2</summary>
                public string Value2 { get; set; }

                /// <summary>ヒステリシス2</summary>
                public string Hysteresis2 { get; set; }

                /// <summary>アクティブ時のHi/Lo</summary>
                public string ActiveHiLo { get; set; }

                /// <summary>リザーブタイム</summary>
                public string ReserveTime { get; set; }

            }

            /// <summary>
            /// Null in the not-launched layout. In the launched layout it is always set, with ChNo
            /// 0 when the linked channel has no row.
            /// </summary>
            public InterlockData Interlock;

            /// <summary>
            /// Keyed by channel number 1 to 10. Both model builders add all ten entries before
            /// filling any of them.
            /// </summary>
            public Dictionary<int, Item> Items = new Dictionary<int, Item>();
        }

        #endregion

        #region 旧 PAC 列挙型

        /// <summary>
        /// ユニットコード列挙型
        /// </summary>
        public enum eUnitCode
        {
            /// <summary>温度</summary>
            Temperature = 17,

            /// <summary>湿度</summary>
            Humidity = 27,

            /// <summary>CO2</summary>
            CO2 = 55,

            /// <summary>風速</summary>
            FanSpeed = 46,

            /// <summary>計測値（無単位）</summary>
            Analog = 170,
        }

        /// <summary>
        /// 前回電源投入時機器監視モード列挙型
        /// </summary>
        public enum eStartupState
        {
            /// <summary>未発報</summary>
            NotLaunched = 0,

            /// <summary>発報済み</summary>
            Launched = 1,
        }

        /// <summary>
        /// 機器種別列挙型（旧PAC）
        /// </summary>
        public enum eMcType
        {
            /// <summary>未使用</summary>
            Release = 0,

            /// <summary>温度計測（PAC）</summary>
            Temperature = 1,

            /// <summary>湿度計測（PAC）</summary>
            Humidity = 2,

            /// <summary>風速計測（PAC）</summary>
            FanSpeed = 3,

            /// <summary>汎用アナログ入力（PAC）</summary>
            GeneralA = 4,

            /// <summary>CO2計測（PAC）</summary>
            CO2 = 5,

            /// <summary>汎用電圧入力（PAC）</summary>
            GeneralV = 6,

            /// <summary>異常送風</summary>
            AbnormalFanSpeed = 7,

            /// <summary>人感センサ</summary>
            HumanBody = 8,

            /// <summary>冷媒漏洩検知</summary>
            RefrigerantLeak = 9,

            /// <summary>汎用入力（IOPAC）</summary>
            GeneralInput = 10,
        }

        /// <summary>
        /// 連動モード列挙型
        /// </summary>
        public enum eInterlockMode
        {
            /// <summary>モード0</summary>
            Mode0 = 0,

            /// <summary>モード1</summary>
            Mode1 = 1,

            /// <summary>モード2</summary>
            Mode2 = 2,

            /// <summary>モード3</summary>
            Mode3 = 3,

            /// <summary>モード4</summary>
            Mode4 = 4,

            /// <summary>本体登録解除</summary>
            Release = 0xFF,

        }

        #endregion

        /// <summary>ブート後の待ち時間（ミリ秒）</summary>
        private const int CHECK_WAIT_TIME = 2000;

        /// <summary>機種タイプコード：なし</summary>
        private static readonly int MACHNE_TYPE_CODE_NONE = 152;

        /// <summary>機種タイプコード：CO2</summary>
        private static readonly int MACHNE_TYPE_CODE_CO2 = 83;

        /// <summary>
        /// Source of the MonManager used for every poll. It is the only link to the device, so it
        /// must be non-null before any monitor, setting or boot call.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack = null;

        /// <summary>前回電源投入時機器監視モード</summary>
        public eStartupState StartupState { get; set; }

        /// <summary>入出力種別列挙型監視結果</summary>
        private Dictionary<int, OldEnvMcIoTypeMonResult> _monResultIoTypeList = new Dictionary<int, OldEnvMcIoTypeMonResult>();

        /// <summary>汎用入力ビット情報（オプション）</summary>
        private int _monResultInputBitDataOpt = 0;

        /// <summary>汎用出力ビット情報</summary>
        private int _monResultOutputBitData = 0;

        /// <summary>環境入力監視結果</summary>
        private Dictionary<int, OldEnvMcEnvMeasureMonResult> _monResultEnvMeasureList = new Dictionary<int, OldEnvMcEnvMeasureMonResult>();

        /// <summary>連動設定結果</summary>
        private OldEnvMcInterlockMonResult _monResultInterlock = null;

        /// <summary>各チャンネルの設定画面に表示する設定値テーブル</summary>
        private readonly Dictionary<int, OldEnvMcIoTypeMonResult> IOTYPE_SETTING_TABLE = new Dictionary<int, OldEnvMcIoTypeMonResult>()
        { 
            { 1, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x50,
                TableNo = 0x01,
                UnitCode = eUnitCode.Temperature,
            } },
            { 2, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x51,
                TableNo = 0x01,
                UnitCode = eUnitCode.Humidity,
            } },
            { 3, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x54,
                TableNo = 0x01,
                UnitCode = eUnitCode.FanSpeed,
            } },
            { 5, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
            { 6, new OldEnvMcIoTypeMonResult() {
                IoType = 0x41,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
            { 7, new OldEnvMcIoTypeMonResult() {
                IoType = 0x41,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
            { 8, new OldEnvMcIoTypeMonResult() {
                IoType = 0x41,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
            { 9, new OldEnvMcIoTypeMonResult() {
                IoType = 0x41,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
        };

        /// <summary>ＣＨ４用の設定値テーブル</summary>
        private readonly Dictionary<eMcType, OldEnvMcIoTypeMonResult> IOTYPE_SETTING_TABLE_CH4 = new Dictionary<eMcType, OldEnvMcIoTypeMonResult>()
        {
            { eMcType.CO2, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x53,
                TableNo = 0x01,
                UnitCode = eUnitCode.CO2,
            } },
            { eMcType.GeneralA, new OldEnvMcIoTypeMonResult() {
                IoType = 0x43,
                MachineTypeCode = 0x99,
                TableNo = 0xFF,
                UnitCode = eUnitCode.Analog,
            } },
        };

        /// <summary>各チャンネルの設定値リセット時に使う設定値</summary>
        private readonly OldEnvMcIoTypeMonResult IOTYPE_SETTING_RESET = new OldEnvMcIoTypeMonResult()
        {
            IoType = 0x3F,
            MachineTypeCode = 0x98,
            TableNo = 0xFF,
            UnitCode = eUnitCode.Analog,
        };

        /// <summary>
        /// Only stores the library. No communication happens until a monitor, setting or boot call
        /// is made.
        /// </summary>
        public OldEnvMcManage(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 旧型PACの監視実行メイン
        /// </summary>
        public bool OldEnvMcMonitor(int addr, out OldEnvMcDisplayModel outModel)
        {
            // Cleared first so the out value is null on every failure path.
            outModel = null;

            // monInit commits state only when all of its polls succeed, so a false return leaves
            // the previous results and StartupState untouched.
            if (this.monInit(addr) == false)
            {
                return false;
            }

            outModel = this.GetModel();
            return true;
        }

        /// <summary>
        /// 旧型PACの監視実行メイン
        /// </summary>
        public bool OldEnvMcRealtimeMonitor(int addr, out OldEnvMcDisplayModel outModel)
        {
            // Realtime polling refreshes only the input bits, output bits and measurements. It
            // reuses the IO types and interlock from the last full monitor, so OldEnvMcMonitor
            // must have succeeded first: GetModel indexes channels 1 to 10 of the stored IO-type
            // list.
            outModel = null;

            // 汎用入力
            int inputBitDataOpt;
            if (this.GetGeneralPurposeInput(addr, out inputBitDataOpt) == false)
            {
                return false;
            }

            // 汎用出力
            int outputBitData;
            if (this.GetGeneralPurposeOutput(addr, out outputBitData) == false)
            {
                return false;
            }

            // 環境入力（ＣＨ１～ＣＨ５）
            Dictionary<int, OldEnvMcEnvMeasureMonResult> measureResult = new Dictionary<int, OldEnvMcEnvMeasureMonResult>();
            // Channels 1 to 5 carry measurements, each read by its own poll. Any failure returns
            // before a single stored value changes.
            for (int i = 1; i <= 5; i++)
            {
                OldEnvMcEnvMeasureMonResult oneMeasureResult;
                if (this.GetOldEnvMcMeasurement(addr, i, out oneMeasureResult) == false)
                {
                    return false;
                }

                measureResult.Add(i, oneMeasureResult);
            }

            // データコミット
            this._monResultInputBitDataOpt = inputBitDataOpt;
            this._monResultOutputBitData = outputBitData;
            this._monResultEnvMeasureList = measureResult;
            // Built from the fields committed just above, so the model combines this round's
            // readings with the IO types, interlock and StartupState kept from monInit.
            outModel = this.GetModel();

            return true;
        }

        /// <summary>
        /// 初期化時データ取得
        /// </summary>
        private bool monInit(int addr)
        {
            // ＩＯＰＡＣ機器種別監視
            Dictionary<int, OldEnvMcIoTypeMonResult> ioTypeMonList = new Dictionary<int, OldEnvMcIoTypeMonResult>();
            // Stays true only if every channel 1 to 9 reports a nonzero machine type code. A
            // single zero marks the unit as not launched, which skips the interlock read and
            // switches GetModel to the reduced layout.
            bool isLaunchedFlag = true;

            // Ch1～Ch9
            for (int i = 1; i <= 9; i++)
            {
                OldEnvMcIoTypeMonResult monResult;

                // A failed read on any channel aborts the whole initialization before anything is
                // committed.
                if (this.GetOldMcIOType(addr, i, out monResult) == true)
                {
                    ioTypeMonList.Add(i, monResult);
                    if (monResult.MachineTypeCode == 0)
                    {
                        isLaunchedFlag = false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Ch10
            OldEnvMcIoTypeMonResult ioTypeMonResultCh10 = new OldEnvMcIoTypeMonResult();
            // Channel 10 has no poll of its own and is built from channel 4's reply. It must be in
            // the list before GetOldEnvMcInterlockSetting runs, because that method reads entry
            // 10.
            ioTypeMonList.Add(10, ioTypeMonResultCh10);

            OldEnvMcIoTypeMonResult ioTypeMonResultCh4 = ioTypeMonList[4];
            ioTypeMonResultCh10.IoType = ioTypeMonResultCh4.IoType;
            ioTypeMonResultCh10.MachineTypeCode = ioTypeMonResultCh4.MachineTypeCode;
            ioTypeMonResultCh10.TableNo = ioTypeMonResultCh4.TableNo;
            // The single channel 4 reply is shown as two logical channels: channel 10 is labelled
            // analog and channel 4 is labelled CO2, whatever unit the device reported.
            ioTypeMonResultCh10.UnitCode = eUnitCode.Analog;
            ioTypeMonResultCh4.UnitCode = eUnitCode.CO2;

            // When launched, channel 4's code picks which of the pair stays in use. 0x53, the same
            // value as MACHNE_TYPE_CODE_CO2, marks channel 10 unused. 0x99 marks channel 4 unused,
            // so its value shows on channel 10. Any other code leaves both in use.
            if (isLaunchedFlag == true)
            {
                if (ioTypeMonResultCh4.MachineTypeCode == 0x53)
                {
                    ioTypeMonResultCh10.MachineTypeCode = MACHNE_TYPE_CODE_NONE;
                }

                if (ioTypeMonResultCh4.MachineTypeCode == 0x99)
                {
                    ioTypeMonResultCh4.MachineTypeCode = MACHNE_TYPE_CODE_NONE;
                }
            }
            else
            {
                // When not launched, channel 4 is always marked unused, while channel 10 keeps the
                // code copied from it.
                ioTypeMonResultCh4.MachineTypeCode = MACHNE_TYPE_CODE_NONE;
            }

            // 汎用入力
            int inputBitDataOpt;
            if (this.GetGeneralPurposeInput(addr, out inputBitDataOpt) == false)
            {
                return false;
            }

            // 汎用出力
            int outputBitData;
            if (this.GetGeneralPurposeOutput(addr, out outputBitData) == false)
            {
                return false;
            }

            // 環境入力（ＣＨ１～ＣＨ５）
            Dictionary<int, OldEnvMcEnvMeasureMonResult> measureResult = new Dictionary<int, OldEnvMcEnvMeasureMonResult>();
            for (int i = 1; i <= 5; i++)
            {
                OldEnvMcEnvMeasureMonResult oneMeasureResult;
                if (this.GetOldEnvMcMeasurement(addr, i, out oneMeasureResult) == false)
                {
                    return false;
                }

                measureResult.Add(i, oneMeasureResult);
            }

            // 連動設定
            OldEnvMcInterlockMonResult interlockMonResult = null;
            // The interlock is read only when launched. Otherwise null is committed, which
            // TranceIoTypeValue checks for, and StartupState becomes NotLaunched, so
            // GetModel_Launched is not used with it.
            if (isLaunchedFlag == true)
            {
                if (this.GetOldEnvMcInterlockSetting(addr, ioTypeMonList, out interlockMonResult) == false)
                {
                    return false;
                }
            }

            // データコミット
            this._monResultIoTypeList = ioTypeMonList;
            this._monResultInputBitDataOpt = inputBitDataOpt;
            this._monResultOutputBitData = outputBitData;
            this._monResultEnvMeasureList = measureResult;
            this._monResultInterlock = interlockMonResult;

            // StartupState is set after the commit and from the same flag, so GetModel's layout
            // matches the data just stored.
            if (isLaunchedFlag == true)
            {
                this.StartupState = OldEnvMcManage.eStartupState.Launched;
            }
            else
            {
                this.StartupState = OldEnvMcManage.eStartupState.NotLaunched;
            }

            return true;
        }

        /// <summary>
        /// 最新の監視内容を返す。
        /// </summary>
        public OldEnvMcDisplayModel GetModel()
        {
            OldEnvMcDisplayModel outModel = null;

            // The launched layout uses the interlock and table numbers, so it is chosen only when
            // the last monInit saw every channel configured.
            if (this.StartupState == eStartupState.Launched)
            {
                outModel = this.GetModel_Launched();
            }
            else
            {
                outModel = this.GetModel_NotLaunched();
            }

            return outModel;
        }

        /// <summary>
        /// パラメータを設定
        /// </summary>
        /// <param name="addr">監視対象のiU号機</param>
        /// <param name="ch4Type">ＣＨ４にて使用する種別</param>
        /// <param name="chState">ＣＨ１～ＣＨ９の使用状態</param>
        /// <remarks>クラス内部でmonResultにパラメタを格納して内部ＰＡＣを設定</remarks>
        public bool Setting(int addr, eMcType ch4Type, Dictionary<int, bool> chState)
        {
            // Overwrites channels 1 to 9 of the stored IO-type list from the fixed tables, and
            // channel 10 keeps its monitored value. chState needs keys 1 to 9 and ch4Type must be
            // CO2 or GeneralA, otherwise a KeyNotFoundException is thrown.
            this.SetIoTypeMonResult(ch4Type, chState);

            // Uses the interlock kept from the last monitor. ChNo 0 is tested first, so chState is
            // looked up only for a real channel, and that channel must then also be a key of
            // chState.
            if ((this._monResultInterlock.ChNo == 0) || (chState[this._monResultInterlock.ChNo] == false))
            {
                // 連動対象が何も設定されていないか未使用の場合はリセット
                this._monResultInterlock.ChNo = 0;
                // Channel 0 with Release mode is what SettingInterlockMode then sends to clear the
                // link on the device.
                this._monResultInterlock.InterlockMode = eInterlockMode.Release;
            }

            // 入出力種別
            for (int i = 1; i <= 9; i++)
            {
                // Writes each channel in turn and stops at the first rejected reply, so earlier
                // channels may already be changed on the device. The interlock is sent only after
                // all nine are accepted.
                if (this.SettingIoType(addr, i) == false)
                {
                    return false;
                }
            }

            // 連動設定
            if (this.SettingInterlockMode(addr) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ＰＡＣブート
        /// </summary>
        public bool Boot(int addr, eMcType ch4Type, Dictionary<int, bool> chState)
        {
            // PAC ブート
            if (this.PacBoot(addr) == false)
            {
                return false;
            }

            // 少し待つ
            Thread.Sleep(CHECK_WAIT_TIME);

            // monResult をリセット
            this.SetIoTypeMonResult(ch4Type, chState);

            // 入出力種別の設定
            for (int i = 1; i <= 9; i++)
            {
                // Same per-channel write as in Setting, made after the boot request and the
                // CHECK_WAIT_TIME pause of 2000 ms. The first rejected reply stops the loop.
                // Unlike Setting, no interlock is written and StartupState is left as it was.
                if (this.SettingIoType(addr, i) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ＣＨ４の種別を取得
        /// </summary>
        /// <returns>ＣＨ４の種別</returns>
        public eMcType GetCh4Type()
        {
            // Before any monitor the list is empty and GeneralA is returned. After monInit, a
            // channel 4 code of 0x99 has already become 152, so only code 83 gives CO2, and every
            // other code, including the unused marker, gives GeneralA.
            if (this._monResultIoTypeList.ContainsKey(4) == true)
            {
                if (this._monResultIoTypeList[4].MachineTypeCode == MACHNE_TYPE_CODE_CO2)
                {
                    return eMcType.CO2;
                }
            }

            return eMcType.GeneralA;
        }

        /// <summary>
        /// 入出力種別監視・結果を取得
        /// </summary>
        public OldEnvMcIoTypeMonResult GetIoTypeMonResult(int chNo)
        {
            // Throws KeyNotFoundException for a channel outside 1 to 10 or before the list is
            // filled. A copy is returned so that a caller's edits do not reach the stored state.
            return this._monResultIoTypeList[chNo].GetCopy();

        }

        /// <summary>
        /// 連動設定監視・結果を取得
        /// </summary>
        public OldEnvMcInterlockMonResult GetInterlockMonResult()
        {
            // Copies the stored interlock, which is non-null only when the last successful monInit
            // ran in the launched state. Edits to the copy have no effect until they are passed to
            // UpdateInterlockData.
            return this._monResultInterlock.GetCopy();
        }

        /// <summary>
        /// 連動設定の値を変更
        /// </summary>
        public void UpdateInterlockData(OldEnvMcInterlockMonResult interlockData)
        {
            // Stores a copy, so later edits to the caller's object are not sent by Setting.
            // Nothing is written to the device here; Setting sends it.
            this._monResultInterlock = interlockData.GetCopy();
        }

        /// <summary>
        /// 入出力種別を設定
        /// </summary>
        private bool SettingIoType(int addr, int chNo)
        {
            // A missing channel returns false just as a rejected reply does, so Setting cannot
            // tell the two apart.
            if (this._monResultIoTypeList.ContainsKey(chNo) == false)
            {
                return false;
            }

            OldEnvMcIoTypeMonResult settingData = this._monResultIoTypeList[chNo];

            // The unit code is sent as its enum number, for example Temperature as 17 and Analog
            // as 170.
            var req = MnetCommandsGenerator.SetOldEnvMcIOClassification(
                addr,
                chNo,
                settingData.IoType,
                settingData.MachineTypeCode,
                settingData.TableNo,
                (int)settingData.UnitCode
                );

            var res = this._mtNetPack.MonManager.Polling(req.RequestCommand, addr);

            // Polling returns the raw reply string, and only the analyzer decides whether the
            // device accepted the setting.
            return MnetCommandsAnalyzer.OldMcIOClassificationRes(res);
        }

        /// <summary>
        /// 連動設定を設定
        /// </summary>
        private bool SettingInterlockMode(int addr)
        {
            #region 連動値１作成

            MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel settingData1 = new MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel();
            // Each value is sent as two base-100 digits of its magnitude. For example, Value1 of
            // -255 gives ValueUpper 2 and ValueLower 55. The % 10000 drops anything from 10000 up,
            // so 12345 goes out as 23 and 45.
            settingData1.ValueUpper = (Math.Abs(this._monResultInterlock.Value1) % 10000) / 100;
            settingData1.ValueLower = Math.Abs(this._monResultInterlock.Value1) % 100;
            // Hysteresis is split the same way, using its magnitude only.
            settingData1.DiffUpper = (Math.Abs(this._monResultInterlock.Hysteresis1) % 10000) / 100;
            settingData1.DiffLower = Math.Abs(this._monResultInterlock.Hysteresis1) % 100;
            settingData1.UnitCode = (int)this._monResultInterlock.Unit1;

            // The sign travels in bit 0x80 of the unit code, so Temperature 17 becomes 145 for a
            // negative value. The hysteresis sign is not sent separately.
            if (this._monResultInterlock.Value1 < 0)
            {
                settingData1.UnitCode |= 0x80;
            }

            #endregion

            #region 連動値２作成

            // The second value uses the same digit split and sign bit as the first.
            MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel settingData2 = new MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel();
            settingData2.ValueUpper = (Math.Abs(this._monResultInterlock.Value2) % 10000) / 100;
            settingData2.ValueLower = Math.Abs(this._monResultInterlock.Value2) % 100;
            settingData2.DiffUpper = (Math.Abs(this._monResultInterlock.Hysteresis2) % 10000) / 100;
            settingData2.DiffLower = Math.Abs(this._monResultInterlock.Hysteresis2) % 100;
            settingData2.UnitCode = (int)this._monResultInterlock.Unit2;

            if (this._monResultInterlock.Value2 < 0)
            {
                settingData2.UnitCode |= 0x80;
            }

            #endregion

            // The mode goes out as its enum number, so Release is sent as 0xFF together with the
            // stored channel number.
            var req = MnetCommandsGenerator.SetOldEnvMcInterlockSetting(
                addr,
                this._monResultInterlock.ChNo,
                (int)this._monResultInterlock.InterlockMode,
                settingData1,
                settingData2
                );

            var res = this._mtNetPack.MonManager.Polling(req.RequestCommand, addr);

            return MnetCommandsAnalyzer.OldEnvMcInterlockSettingRes(res);
        }

        /// <summary>
        /// ＰＡＣブート
        /// </summary>
        private bool PacBoot(int addr)
        {
            // A unit attribute monitor request is the command sent to boot, and only the response
            // check decides success.
            string com = MnetCommandsGenerator.UnitAtrMonReq(addr).RequestCommand;

            string res = this._mtNetPack.MonManager.Polling(com, addr);

            return MnetCommandsAnalyzer.UnitAtrMonRes_RspCheck(res);
        }

        /// <summary>
        /// 旧ＭＣの入出力種別監視
        /// </summary>
        private bool GetOldMcIOType(int addr, int channel, out OldEnvMcIoTypeMonResult monResult)
        {
            // A fresh result is handed out even on failure, left at default field values.
            monResult = new OldEnvMcIoTypeMonResult();

            string req = MnetCommandsGenerator.OldMcIOClassificationMonReq(addr, channel).RequestCommand;

            int ioType;
            int machineTypeCode;
            int tableNo;
            int unitCode;

            if (MnetCommandsAnalyzer.OldEnvMcIOTypeMonRes(this._mtNetPack.MonManager.Polling(req, addr), out ioType, out machineTypeCode, out tableNo, out unitCode) == true)
            {
                monResult.IoType = ioType;
                monResult.MachineTypeCode = machineTypeCode;
                monResult.TableNo = tableNo;
                // The unit code is cast without a range check, so a code outside eUnitCode is kept
                // as a plain number and matches no case later.
                monResult.UnitCode = (eUnitCode)unitCode;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// 汎用入力監視
        /// </summary>
        private bool GetGeneralPurposeInput(int addr, out int bitData)
        {
            string req = MnetCommandsGenerator.OldEnvMcGeneralPurposeInputMonReq(addr).RequestCommand;

            int bitTaijouOut;

            // The analyzer's first out value, bitTaijouOut, is discarded. Only the second becomes
            // bitData, whose bits 0 to 3 are shown as channels 6 to 9 in MonitorItemToString.
            return MnetCommandsAnalyzer.OldEnvMcGeneralPurposeInputMonRes(this._mtNetPack.MonManager.Polling(req, addr), out bitTaijouOut, out bitData);
        }

        /// <summary>
        /// 汎用出力監視
        /// </summary>
        private bool GetGeneralPurposeOutput(int addr, out int bitData)
        {
            string req = MnetCommandsGenerator.OldEnvMcGeneralPurposeOutputMonReq(addr).RequestCommand;

            // Bit 0 of this value is shown as channel 10's state in MonitorItemToString.
            return MnetCommandsAnalyzer.OldEnvMcGeneralPurposeOutputMonRes(this._mtNetPack.MonManager.Polling(req, addr), out bitData);
        }

        /// <summary>
        /// 旧ＭＣの環境入力監視
        /// </summary>
        private bool GetOldEnvMcMeasurement(int addr, int channel, out OldEnvMcEnvMeasureMonResult measurement)
        {
            measurement = new OldEnvMcEnvMeasureMonResult();

            string req = MnetCommandsGenerator.OldEnvMcMeasurementMonReq(addr, channel).RequestCommand;

            int value;
            int unitCode;

            if (MnetCommandsAnalyzer.OldEnvMcMeasurementMonRes(this._mtNetPack.MonManager.Polling(req, addr), out value, out unitCode) == true)
            {
                // Only channel 1 reads bit 0x80 of the unit code as a sign. For example, value 35
                // with unit 145 becomes -35 with Temperature 17, which displays as -3.5. Other
                // channels keep the flag inside their unit code.
                if ((channel == 1) && ((unitCode & 0x0080) != 0))
                {
                    // 温度が０未満
                    value = -value;
                    unitCode -= 0x0080;
                }

                measurement.Value = value;
                measurement.UnitCode = (eUnitCode)unitCode;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 連動設定監視
        /// </summary>
        private bool GetOldEnvMcInterlockSetting(int addr, Dictionary<int, OldEnvMcIoTypeMonResult> ioTypeList, out OldEnvMcInterlockMonResult monResult)
        {
            string req = MnetCommandsGenerator.OldEnvMcInterlockSettingMonReq(addr).RequestCommand;

            int chNo;
            int interlockMode;
            MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel interlock1;
            MnetCommandsAnalyzer.OldEnvMcInterlockSettingModel interlock2;

            if (MnetCommandsAnalyzer.OldEnvMcInterlockSettingMonRes(this._mtNetPack.MonManager.Polling(req, addr), out chNo, out interlockMode, out interlock1, out interlock2) == true)
            {
                monResult = new OldEnvMcInterlockMonResult();

                monResult.ChNo = chNo;
                monResult.InterlockMode = (eInterlockMode)interlockMode;

                // Channel 0 means no linked channel. Both values and both hysteresis values are
                // zeroed, and the units stay at their default.
                if (chNo == 0)
                {
                    // ｃｈ０の場合は他項目はで送信されていないので、
                    // 計算なしの設定值、判定単位にしておく
                    monResult.Value1 = 0;
                    monResult.Hysteresis1 = 0;
                    monResult.Value2 = 0;
                    monResult.Hysteresis2 = 0;
                }
                else
                {
                    // 変換
                    int unitCodeMask = 0xFF;
                    // Channel 5, and channel 4 when channel 10 holds code 0x99, keep only the low
                    // nibble of each upper byte, so an upper byte of 0x23 counts as 3. The
                    // ioTypeList must therefore contain key 10.
                    if (((chNo == 4) && (ioTypeList[10].MachineTypeCode == 0x99)) || ((chNo == 5)))
                    {
                        unitCodeMask = 0x0F;
                    }

                    // Channels 1 to 5 combine the bytes as upper times 100 plus lower, so 2 and 55
                    // give 255. Channels 6 and up just add them, so 1 and 0 give 1, which is the
                    // bit later read by IsActiveHi.
                    if (chNo < 6)
                    {
                        monResult.Value1 = ((interlock1.ValueUpper & unitCodeMask) * 100) + (interlock1.ValueLower);
                    }
                    else
                    {
                        monResult.Value1 = (interlock1.ValueUpper & unitCodeMask) + (interlock1.ValueLower);
                    }

                    // Hysteresis and the second value always use the times-100 form, so a reserve
                    // time arriving as 12 and 30 becomes 1230.
                    monResult.Hysteresis1 = ((interlock1.DiffUpper & unitCodeMask) * 100) + (interlock1.DiffLower);
                    monResult.Unit1 = (eUnitCode)interlock1.UnitCode;

                    monResult.Value2 = ((interlock2.ValueUpper & unitCodeMask) * 100) + (interlock2.ValueLower);
                    monResult.Hysteresis2 = ((interlock2.DiffUpper & unitCodeMask) * 100) + (interlock2.DiffLower);
                    monResult.Unit2 = (eUnitCode)interlock2.UnitCode;

                    // Bit 0x80 marks a negative value, but Analog is 170, which also has that bit
                    // set, so Analog is excluded. A flagged unit negates the value and hysteresis
                    // and then drops the bit, so 145 returns to Temperature 17.
                    if ((monResult.Unit1 != eUnitCode.Analog) && ((monResult.Unit1 & (eUnitCode)0x80) != 0))
                    {
                        // 連動値が負
                        monResult.Value1 = -monResult.Value1;
                        monResult.Hysteresis1 = -monResult.Hysteresis1;
                        monResult.Unit1 -= 0x80;
                    }

                    if ((monResult.Unit2 != eUnitCode.Analog) && ((monResult.Unit2 & (eUnitCode)0x80) != 0))
                    {
                        // 連動値が負
                        monResult.Value2 = -monResult.Value2;
                        monResult.Hysteresis2 = -monResult.Hysteresis2;
                        monResult.Unit2 -= 0x80;
                    }
                }

                return true;
            }

            // Null on failure. monInit then returns false without committing anything.
            monResult = null;
            return false;
        }

        /// <summary>
        /// 画面表示用，モデル取得（起動中バージョン）
        /// </summary>
        private OldEnvMcDisplayModel GetModel_Launched()
        {
            OldEnvMcDisplayModel outModel = new OldEnvMcDisplayModel();

            // All ten rows exist before any of them is filled, so the code below can index 1 to 10
            // freely.
            for (int i = 1; i <= 10; i++)
            {
                OldEnvMcDisplayModel.Item model = new OldEnvMcDisplayModel.Item();
                outModel.Items.Add(i, model);
            }

            outModel.Items[1].ItemName = Resources.OldEnvMcManage_ItemName_Ch1;
            outModel.Items[2].ItemName = Resources.OldEnvMcManage_ItemName_Ch2;
            outModel.Items[3].ItemName = Resources.OldEnvMcManage_ItemName_Ch3;

            // Channel 4's caption follows the stored type, and only machine code 83 selects the
            // CO2 caption.
            if (this.GetCh4Type() == OldEnvMcManage.eMcType.CO2)
            {
                outModel.Items[4].ItemName = Resources.OldEnvMcManage_ItemName_Ch4_2;
            }
            else
            {
                outModel.Items[4].ItemName = Resources.OldEnvMcManage_ItemName_Ch4_1;
            }

            outModel.Items[5].ItemName = Resources.OldEnvMcManage_ItemName_Ch5;
            outModel.Items[6].ItemName = Resources.OldEnvMcManage_ItemName_Ch6;
            outModel.Items[7].ItemName = Resources.OldEnvMcManage_ItemName_Ch7;
            outModel.Items[8].ItemName = Resources.OldEnvMcManage_ItemName_Ch8;
            outModel.Items[9].ItemName = Resources.OldEnvMcManage_ItemName_Ch9;
            outModel.Items[10].ItemName = Resources.OldEnvMcManage_ItemName_Ch10;

            // チャンネルの使用状況
            this.TranceIoTypeValue(ref outModel);

            // 監視値
            for (int i = 1; i <= 10; i++)
            {
                // Disabled rows keep MonitorValue, Table and IsInterlockValue null.
                if (outModel.Items[i].Enabled == true)
                {
                    OldEnvMcDisplayModel.Item inputModel = outModel.Items[i];

                    inputModel.MonitorValue = this.MonitorItemToString(i);

                    #region テーブル

                    // Table numbers exist only for channels 1 to 5. A value of 0xFF means none and
                    // leaves Table null, while channels 6 to 10 get an empty string.
                    if ((i >= 1) && i <= 5)
                    {
                        if (this._monResultIoTypeList[i].TableNo != 0xFF)
                        {
                            inputModel.Table = this._monResultIoTypeList[i].TableNo.ToString();
                        }
                    }
                    else
                    {
                        inputModel.Table = "";
                    }

                    #endregion

                    // The check mark goes only on the row of the linked channel, and every other
                    // enabled row gets an empty string.
                    if (i == this._monResultInterlock.ChNo)
                    {
                        inputModel.IsInterlockValue = Resources.OldEnvMcManage_InterlockItem_Check;
                    }
                    else
                    {
                        inputModel.IsInterlockValue = "";
                    }
                }
            }

            // ChNo 0, or any number outside 1 to 10, has no row, so the else branch yields an
            // InterlockData holding only ChNo 0.
            int interlockChNo = this._monResultInterlock.ChNo;

            if (outModel.Items.ContainsKey(interlockChNo) == true)
            {
                OldEnvMcDisplayModel.Item interlockInputModel = outModel.Items[interlockChNo];

                outModel.Interlock = new OldEnvMcDisplayModel.InterlockData();

                outModel.Interlock.ChNo = interlockChNo;
                outModel.Interlock.ItemName = interlockInputModel.ItemName;
                outModel.Interlock.InterlockMode = this.ModeToStr(this._monResultInterlock.InterlockMode);

                // Channels 1 to 5 carry numeric thresholds. Because channel 5 is caught here, the
                // next branch only sees 6 to 9, and channel 10 gets only its name and mode.
                if ((interlockChNo >= 1) && (interlockChNo <= 5))
                {
                    double chUnit = 1;
                    string denominator = (string)CommunicationEngine.Mnet.tv.gxf();

                    // 連動値の分母
                    if ((this._monResultInterlock.ChNo == 1) || (this._monResultInterlock.ChNo == 3))
                    {
                        // Channels 1 and 3 are stored in tenths, so a Value1 of 255 is scaled to
                        // 25.5 before formatting.
                        chUnit = 0.1;
                    }
                    else
                    {
                        chUnit = 1;
                    }

                    // 0.01単位を考慮した分母の設定
                    if ((this._monResultIoTypeList[interlockChNo].MachineTypeCode == 80) || (this._monResultIoTypeList[interlockChNo].MachineTypeCode == 84))
                    {
                        // ｃｈ１・ｃｈ３の場合は、分母は小数第一位
                        denominator = (string)CommunicationEngine.Mnet.tv.gxe();
                    }
                    else
                    {
                        // 上記以外の場合の書式
                        denominator = (string)CommunicationEngine.Mnet.tv.gxf();
                    }

                    // The format string was chosen above from the machine type. Codes 80 and 84,
                    // which are the table codes of channels 1 and 3, use one format, and every
                    // other code uses the other one.
                    outModel.Interlock.Value1 = (this._monResultInterlock.Value1 * chUnit).ToString(denominator);
                    outModel.Interlock.Hysteresis1 = (this._monResultInterlock.Hysteresis1 * chUnit).ToString(denominator);

                    // 連動モード3と4以外の場合は、連動値2とヒステリシス2の表示を行わない
                    if ((this._monResultInterlock.InterlockMode == eInterlockMode.Mode3) || (this._monResultInterlock.InterlockMode == eInterlockMode.Mode4))
                    {
                        // The second value and hysteresis are shown only for Mode3 and Mode4. For
                        // any other mode they are empty strings.
                        outModel.Interlock.Value2 = (this._monResultInterlock.Value2 * chUnit).ToString(denominator);
                        outModel.Interlock.Hysteresis2 = (this._monResultInterlock.Hysteresis2 * chUnit).ToString(denominator);
                    }
                    else
                    {
                        outModel.Interlock.Value2 = "";
                        outModel.Interlock.Hysteresis2 = "";
                    }
                }
                else if ((interlockChNo >= 5) && (interlockChNo <= 9))
                {
                    // 汎用入出力１～４の場合
                    if (this._monResultInterlock.IsActiveHi == true)
                    {
                        // The level shown comes from bit 0 of Value1 through IsActiveHi.
                        outModel.Interlock.ActiveHiLo = Resources.OldEnvMcManage_Interlock_ActiveHi;
                    }
                    else
                    {
                        outModel.Interlock.ActiveHiLo = Resources.OldEnvMcManage_Interlock_ActiveLo;
                    }

                    // Hysteresis1 holds minutes times 100 plus seconds, as in SeresvTimeMinute.
                    // For example, 1230 shows 12 and 30, each followed by its unit string.
                    int minute = this._monResultInterlock.Hysteresis1 / 100;
                    int second = this._monResultInterlock.Hysteresis1 % 100;

                    outModel.Interlock.ReserveTime = minute.ToString((string)CommunicationEngine.Mnet.tv.cud()) + Resources.OldEnvMcManage_Interlock_ReservationTimeMinute +
                        second.ToString((string)CommunicationEngine.Mnet.tv.cud()) + Resources.OldEnvMcManage_Interlock_ReservationTimeSecond;
                }
            }
            else
            {
                // Taken when the linked channel has no row, which includes ChNo 0.
                outModel.Interlock = new OldEnvMcDisplayModel.InterlockData();
                outModel.Interlock.ChNo = 0;    // なし
            }

            return outModel;
        }

        /// <summary>
        /// 画面表示用，モデル取得（未起動バージョン）
        /// </summary>
        private OldEnvMcDisplayModel GetModel_NotLaunched()
        {
            // The reduced layout used when any channel reported machine type 0. It shows no
            // interlock and no table numbers.
            OldEnvMcDisplayModel outModel = new OldEnvMcDisplayModel();

            for (int i = 1; i <= 10; i++)
            {
                OldEnvMcDisplayModel.Item model = new OldEnvMcDisplayModel.Item();
                outModel.Items.Add(i, model);
            }

            outModel.Items[1].ItemName = Resources.OldEnvMcManage_ItemName_Ch1;
            outModel.Items[2].ItemName = Resources.OldEnvMcManage_ItemName_Ch2;
            outModel.Items[3].ItemName = Resources.OldEnvMcManage_ItemName_Ch3;
            // Channel 4 always gets the first caption here, since monInit marked it unused when
            // not launched.
            outModel.Items[4].ItemName = Resources.OldEnvMcManage_ItemName_Ch4_1;
            outModel.Items[5].ItemName = Resources.OldEnvMcManage_ItemName_Ch5;
            outModel.Items[6].ItemName = Resources.OldEnvMcManage_ItemName_Ch6;
            outModel.Items[7].ItemName = Resources.OldEnvMcManage_ItemName_Ch7;
            outModel.Items[8].ItemName = Resources.OldEnvMcManage_ItemName_Ch8;
            outModel.Items[9].ItemName = Resources.OldEnvMcManage_ItemName_Ch9;
            outModel.Items[10].ItemName = Resources.OldEnvMcManage_ItemName_Ch10;

            // チャンネルの使用状況
            this.TranceIoTypeValue(ref outModel);

            // 監視値
            for (int i = 1; i <= 10; i++)
            {
                // Every row gets a monitor value, enabled or not. In this state
                // MonitorItemToString fixes each unit by channel number.
                outModel.Items[i].MonitorValue = this.MonitorItemToString(i);
            }

            return outModel;
        }
        
        /// <summary>
        /// 入出力種別から、入力項目の有効無効を判定
        /// </summary>
        private void TranceIoTypeValue(ref OldEnvMcDisplayModel model)
        {
            // A channel is enabled unless its code is 152. 152 is also the code written by
            // IOTYPE_SETTING_RESET (0x98), so channels reset by Setting or Boot appear disabled.
            for (int i = 1; i <= 9; i++)
            {
                if (this._monResultIoTypeList[i].MachineTypeCode == MACHNE_TYPE_CODE_NONE)
                {
                    model.Items[i].Enabled = false;
                }
                else
                {
                    model.Items[i].Enabled = true;
                }
            }

            // Ｃｈ１０が使用中の場合、Ｃｈ４を有効
            if (this._monResultIoTypeList[10].MachineTypeCode != MACHNE_TYPE_CODE_NONE)
            {
                // Channel 10 was derived from channel 4's reply, so row 4 is enabled whenever
                // channel 10 is in use, even if channel 4 itself was marked unused.
                model.Items[4].Enabled = true;
            }

            // Ｃｈ１０
            if (this._monResultInterlock != null)
            {
                // Row 10 is enabled only while an interlock channel is set. With a null interlock,
                // row 10 keeps the default false.
                if (this._monResultInterlock.ChNo != 0)
                {
                    model.Items[10].Enabled = true;
                }
                else
                {
                    model.Items[10].Enabled = false;
                }
            }
        }

        /// <summary>
        /// 監視値を文字列にして返す
        /// </summary>
        private string MonitorItemToString(int chNo)
        {
            string returnStr = "";

            switch (chNo)
            {
                #region ＣＨ１～５

                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    // Reads the measurement committed for this channel. Entries 1 to 5 exist after
                    // any successful monitor.
                    OldEnvMcEnvMeasureMonResult measure = this._monResultEnvMeasureList[chNo];
                    StringBuilder buf = new StringBuilder();
                    // Launched: the unit code reported with the value decides the format. A unit
                    // code outside the five handled ones gives an empty string.
                    if (this.StartupState == eStartupState.Launched)
                    {
                        switch (measure.UnitCode)
                        {
                            case eUnitCode.Temperature:
                                // Temperature and fan speed arrive in tenths, so 235 is shown as
                                // 23.5 followed by the unit string.
                                buf.Append((measure.Value / 10.0f).ToString((string)CommunicationEngine.Mnet.tv.gxe()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_Temperature);
                                break;

                            case eUnitCode.Humidity:
                                buf.Append(measure.Value.ToString((string)CommunicationEngine.Mnet.tv.gxf()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_Humidity);
                                break;

                            case eUnitCode.CO2:
                                buf.Append(measure.Value.ToString((string)CommunicationEngine.Mnet.tv.gxf()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_CO2);
                                break;

                            case eUnitCode.FanSpeed:
                                buf.Append((measure.Value / 10.0f).ToString((string)CommunicationEngine.Mnet.tv.gxe()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_WindSpeed);
                                break;

                            case eUnitCode.Analog:
                                buf.Append(measure.Value.ToString((string)CommunicationEngine.Mnet.tv.gxf()));
                                break;
                        }
                    }
                    else
                    {
                        // Not launched: the reported unit code is ignored. Channel 1 is shown as
                        // temperature, 2 as humidity, 3 as wind speed, and 4 and 5 as plain
                        // numbers.
                        switch (chNo)
                        {
                            case 1:
                                buf.Append((measure.Value / 10.0f).ToString((string)CommunicationEngine.Mnet.tv.gxe()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_Temperature);
                                break;

                            case 2:
                                buf.Append(measure.Value.ToString((string)CommunicationEngine.Mnet.tv.gxf()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_Humidity);
                                break;

                            case 3:
                                buf.Append((measure.Value / 10.0f).ToString((string)CommunicationEngine.Mnet.tv.gxe()));
                                buf.Append(Resources.OldEnvMcManage_UnitString_WindSpeed);
                                break;

                            case 4:
                            case 5:
                                buf.Append(measure.Value.ToString((string)CommunicationEngine.Mnet.tv.gxf()));
                                break;
                        }

                    }

                    returnStr = buf.ToString();
                    break;

                #endregion

                #region ＣＨ６～９

                case 6:
                case 7:
                case 8:
                case 9:
                    // Channels 6 to 9 map to bits 0 to 3 of the input bits, so channel 8 tests
                    // 0x04.
                    if ((this._monResultInputBitDataOpt & (0x01 << (chNo - 6))) != 0)
                    {
                        returnStr = Resources.OldEnvMcManage_ItemValue_On;
                    }
                    else
                    {
                        returnStr = Resources.OldEnvMcManage_ItemValue_Off;
                    }

                    break;

                #endregion

                #region ＣＨ１０

                case 10:
                    // Channel 10 shows bit 0 of the output bits.
                    if ((this._monResultOutputBitData & 0x0001) != 0)
                    {
                        returnStr = Resources.OldEnvMcManage_ItemValue_On;
                    }
                    else
                    {
                        returnStr = Resources.OldEnvMcManage_ItemValue_Off;
                    }

                    break;

                #endregion
            }

            // Channel numbers outside 1 to 10 fall through with an empty string.
            return returnStr;
        }

        /// <summary>
        /// 連動モード列挙型を文字列にして返す
        /// </summary>
        private string ModeToStr(eInterlockMode mode)
        {
            // A mode number outside the listed members returns an empty string.
            string returnStr = "";

            switch (mode)
            {
                case eInterlockMode.Mode0:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Mode0;
                    break;

                case eInterlockMode.Mode1:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Mode1;
                    break;

                case eInterlockMode.Mode2:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Mode2;
                    break;

                case eInterlockMode.Mode3:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Mode3;
                    break;

                case eInterlockMode.Mode4:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Mode4;
                    break;

                case eInterlockMode.Release:
                    returnStr = Resources.OldEnvMcManage_InterlockMode_Release;
                    break;

            }

            return returnStr;
        }

        /// <summary>
        /// 各種変数設定
        /// </summary>
        private void SetIoTypeMonResult(eMcType ch4Type, Dictionary<int, bool> chState)
        {
            // Builds channels 1 to 9 only. Entry 10 and the interlock are left as they were.
            for (int i = 1; i <= 9; i++)
            {
                OldEnvMcIoTypeMonResult ioTypeData;

                if (i != 4)
                {
                    // Copies keep the readonly tables unchanged. Channel 4 comes from the separate
                    // table chosen by ch4Type, since the main table has no key 4.
                    ioTypeData = this.IOTYPE_SETTING_TABLE[i].GetCopy();
                }
                else
                {
                    ioTypeData = this.IOTYPE_SETTING_TABLE_CH4[ch4Type].GetCopy();
                }

                // 入出力種別変更
                if (chState[i] == false)
                {
                    // Disabled channels take the reset values. Their code 0x98 equals 152, so
                    // GetModel shows them as unused.
                    ioTypeData.IoType = this.IOTYPE_SETTING_RESET.IoType;
                    ioTypeData.MachineTypeCode = this.IOTYPE_SETTING_RESET.MachineTypeCode;
                    ioTypeData.TableNo = this.IOTYPE_SETTING_RESET.TableNo;
                    ioTypeData.UnitCode = this.IOTYPE_SETTING_RESET.UnitCode;
                }

                // Indexer assignment adds or replaces an entry, so this works on an empty list as
                // well as after monInit.
                this._monResultIoTypeList[i] = new OldEnvMcIoTypeMonResult()
                {
                    IoType = ioTypeData.IoType,
                    MachineTypeCode = ioTypeData.MachineTypeCode,
                    TableNo = ioTypeData.TableNo,
                    UnitCode = ioTypeData.UnitCode,
                };
            }
        }

        /// <summary>
        /// 監視・設定変更時に渡す引数操作メソッド
        /// </summary>
        public static int McTypeToChNo(eMcType mcType)
        {
            int returnChNo;

            switch (mcType)
            {
                // Default is stacked with Release, so any value outside the enum maps to channel
                // 0.
                default:
                case eMcType.Release:
                    returnChNo = 0;
                    break;

                case eMcType.Temperature:
                    returnChNo = 0x1;
                    break;

                case eMcType.Humidity:
                    returnChNo = 0x2;
                    break;

                case eMcType.FanSpeed:
                    returnChNo = 0x3;
                    break;

                case eMcType.GeneralA:
                // GeneralA and CO2 share channel 4, which Setting and Boot switch between through
                // ch4Type.
                case eMcType.CO2:
                    returnChNo = 0x4;
                    break;

                case eMcType.GeneralV:
                    returnChNo = 0x5;
                    break;

                case eMcType.AbnormalFanSpeed:
                    returnChNo = 0x6;
                    break;

                case eMcType.HumanBody:
                    returnChNo = 0x7;
                    break;

                case eMcType.RefrigerantLeak:
                    returnChNo = 0x8;
                    break;

                case eMcType.GeneralInput:
                    returnChNo = 0x9;
                    break;
            }

            return returnChNo;
        }
    }
}
