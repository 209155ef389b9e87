namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// IC駆動操作のモデル
    /// </summary>
    public class DriveOperationDisplayModel
    {
        /// <summary>
        /// IC駆動操作の範囲の設定
        /// </summary>
        public enum ICDriveOperationMode
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,
            /// <summary>
            /// 全
            /// </summary>
            All = 1,
            /// <summary>
            /// シリーズ
            /// </summary>
            Series = 2,
            /// <summary>
            /// マルチ
            /// </summary>
            Multi = 3,
            /// <summary>
            /// 個別
            /// </summary>
            Individual = 4
        }

        /// <summary>
        /// IC駆動操作の範囲
        /// </summary>
        public ICDriveOperationMode DriveOperationMode { get; set; }

        /// <summary>
        /// OnOffチェック有無確認
        /// </summary>
        public bool IsCheckedOnOff { get; set; }
        /// <summary>
        /// 運転モードチェック有無確認
        /// </summary>
        public bool IsCheckedMode { get; set; }
        /// <summary>
        /// 設定温度チェック有無確認
        /// </summary>
        public bool IsCheckedTemp { get; set; }
        /// <summary>
        /// ファンスピードチェック有無確認
        /// </summary>
        public bool IsCheckedFan { get; set; }
        /// <summary>
        /// ダンパーチェック有無確認
        /// </summary>
        public bool IsCheckedDamper { get; set; }
        /// <summary>
        /// 加湿器チェック有無確認
        /// </summary>
        public bool IsCheckedHumidifier { get; set; }
        /// <summary>
        /// LEV開度Lev1チェック有無確認
        /// </summary>
        public bool IsCheckedLev { get; set; }
        /// <summary>
        /// LEV開度Lev2チェック有無確認
        /// </summary>
        public bool IsCheckedLev2 { get; set; }
        /// <summary>
        /// 外調用ベンドレスバルブチェック有無確認
        /// </summary>
        public bool IsCheckedValveOpen { get; set; }
        /// <summary>
        /// 外調用モード・設定温度チェック有無確認
        /// </summary>
        public bool IsCheckedDOASModeTemp { get; set; }
        /// <summary>
        /// 外調用連動チェック有無確認
        /// </summary>
        public bool IsCheckedDOASInterlock { get; set; }
        /// <summary>
        /// 外調LEV開度チェック有無確認
        /// </summary>
        public bool IsCheckedDOASLevLevel { get; set; }
        /// <summary>
        /// OnOffデータ情報
        /// </summary>
        public OnOff OnOffStatus { get; set; }
        /// <summary>
        /// 運転モードデータ情報
        /// </summary>
        public Mode ModeStatus { get; set; }        
        /// <summary>
        /// 運転モードデータ情報（BuWh用）
        /// </summary>
        public ModeBuWh ModeStatusForBuWh { get; set; }
        /// <summary>
        /// 設定温度
        /// </summary>
        public double SetTemp { get; set; }
        /// <summary>
        /// その他空調機用表示モード設定温度
        /// </summary>
        public double[] SetModeTemp { get; set; }
        /// <summary>
        /// 無効データ
        /// </summary>
        public static readonly double InvalidModeTempValue = -1000;
        /// <summary>
        /// ファンスピード情報
        /// </summary>
        public Fan FanStatus { get; set; }
        /// <summary>
        /// ダンパー情報
        /// </summary>
        public Damper DamperStatus { get; set; }
        /// <summary>
        /// 加湿器情報
        /// </summary>
        public Humidifier HumidifierStatus { get; set; }
        /// <summary>
        /// LEV開度info
        /// </summary>
        public LevFix LevOpenStatus { get; set; }
        /// <summary>
        /// LEV開度の数値
        /// </summary>
        public int LevOpenNum { get; set; }
        /// <summary>
        /// LEV開度info2
        /// </summary>
        public LevFix Lev2OpenStatus { get; set; }
        /// <summary>
        /// LEV開度の数値2
        /// </summary>
        public int Lev2OpenNum { get; set; }
        /// <summary>
        /// ベンドレスバルブ開度情報
        /// </summary>
        public LevFix ValveOpenStatus { get; set; }

        /// <summary>
        /// ベンドレスバルブ開度の数値
        /// </summary>
        public int ValveOpenNum { get; set; }

        /// <summary>
        /// 外調用IC駆動操作のモデル
        /// </summary>
        public DOASDriveOperationDisplayModel DOASStatusModel { get; set; }

        /// <summary>
        /// 外調用IC駆動操作のモデル
        /// </summary>
        public class DOASDriveOperationDisplayModel
        {
            /// <summary>
            /// 外調運転モード
            /// </summary>
            public DOASMode ModeStatus { get; set; }

            /// <summary>
            /// 冷却除湿コイル温度（自動）
            /// </summary>
            public double AutoColdCoilTemp { get; set; }
            /// <summary>
            /// 給気温度（自動）
            /// </summary>
            public double AutoSupplyAirTemp { get; set; }
            /// <summary>
            /// 冷却除湿コイル温度（手動）
            /// </summary>
            public double ManualColdCoilTemp { get; set; }
            /// <summary>
            /// 給気温度（手動）
            /// </summary>
            public double ManualSupplyAirTemp { get; set; }

            /// <summary>
            /// 外調連動
            /// </summary>
            public DOASInterlock InterlockStatus { get; set; }

            /// <summary>
            /// LEV開度の数値
            /// </summary>
            public int LevOpenNum { get; set; }

            /// <summary>
            /// Sets every property to its neutral value, so a new model carries no mode, no
            /// interlock and a zero LEV opening until a caller fills it in.
            /// </summary>
            public DOASDriveOperationDisplayModel()
            {
                // None is 0 in every enum used here, so these assignments match the default field
                // values; they keep the starting state written out in one place.
                ModeStatus = DOASMode.None;
                AutoColdCoilTemp = 0;
                AutoColdCoilTemp = 0;
                ManualColdCoilTemp = 0;
                ManualColdCoilTemp = 0;
                InterlockStatus = DOASInterlock.None;
                LevOpenNum = 0;

            }

        }

        /// <summary>
        /// 外調運転モード
        /// </summary>
        public enum DOASMode
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 自動
            /// </summary>
            AUTO = 1,

            /// <summary>
            /// 手動
            /// </summary>
            MANUAL = 2,
        }

        /// <summary>
        /// 外調連動
        /// </summary>
        public enum DOASInterlock
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,

            /// <summary>
            /// する
            /// </summary>
            ON = 1,

            /// <summary>
            /// しない
            /// </summary>
            OFF = 2,
        }

        /// <summary>
        /// OnOffデータ情報
        /// </summary>
        public enum OnOff
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,
            /// <summary>
            /// 運転
            /// </summary>
            Operation = 1,
            /// <summary>
            /// 停止
            /// </summary>
            Stop = 2,
            /// <summary>
            /// テスト
            /// </summary>
            Test = 3
        }

        /// <summary>
        /// 運転モードデータ情報
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 送風
            /// </summary>
            Fan         = 1,
            /// <summary>
            /// 除湿
            /// </summary>
            Dry         = 2,
            /// <summary>
            /// 冷房
            /// </summary>
            Cool        = 3,
            /// <summary>
            /// 暖房
            /// </summary>
            Heat        = 4,
            /// <summary>
            /// 自動
            /// </summary>
            Auto        = 5,
            /// <summary>
            /// 換気
            /// </summary>
            Ventilation = 6,
            /// <summary>
            /// 冷暖
            /// </summary>
            Auto2       = 7,
            /// <summary>
            /// セットバック
            /// </summary>
            Setback     = 8
        }


        /// <summary>
        /// 運転モードデータ情報(BuWh用)
        /// </summary>
        public enum ModeBuWh
        {
            /// <summary>
            /// なし
            /// </summary>
            None            = 0,
            /// <summary>
            /// 暖房
            /// </summary>
            Heating         = 1,
            /// <summary>
            /// 過熱防止ヒートエコノ
            /// </summary>
            HeatEco         = 2,
            /// <summary>
            /// 湯張り
            /// </summary>
            HotWater        = 3,
            /// <summary>
            /// 不凍液
            /// </summary>
            AntiFreeze      = 4,
            /// <summary>
            /// 冷房
            /// </summary>
            Cooling         = 5
        }

        /// <summary>
        /// ファンスピードデータ情報
        /// </summary>
        public enum Fan
        {
            /// <summary>
            /// なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 自動
            /// </summary>
            Auto        = 1,
            /// <summary>
            /// 強Plus
            /// </summary>
            Highest     = 2,
            /// <summary>
            /// 強
            /// </summary>
            High        = 3,
            /// <summary>
            /// 中強
            /// </summary>
            MiddleHigh  = 4,
            /// <summary>
            /// 中
            /// </summary>
            Middle      = 5,
            /// <summary>
            /// 中弱
            /// </summary>
            MiddleLow   = 6,
            /// <summary>
            /// 弱
            /// </summary>
            Low         = 7,
            /// <summary>
            /// 弱Plus
            /// </summary>
            Lowest      = 8
        }

        /// <summary>
        /// ダンパーデータ情報
        /// </summary>
        public enum Damper
        {
            /// <summary>
            /// なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 自動
            /// </summary>
            Auto        = 1,
            /// <summary>
            /// 全熱交
            /// </summary>
            Lossnay     = 2,
            /// <summary>
            /// バイパス
            /// </summary>
            ByPass      = 3
        }

        /// <summary>
        /// 加湿器
        /// </summary>
        public enum Humidifier
        {
            /// <summary>
            /// なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 自動
            /// </summary>
            Auto        = 1,
            /// <summary>
            /// 運転
            /// </summary>
            Operation   = 2,
            /// <summary>
            /// 停止
            /// </summary>
            Stop        = 3

        }

        /// <summary>
        /// LEV開度
        /// </summary>
        public enum LevFix
        {
            /// <summary>
            /// なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 開度固定
            /// </summary>
            Fix         = 1,
            /// <summary>
            /// 開度固定解除
            /// </summary>
            FixRelease  = 2
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public DriveOperationDisplayModel()
        {
            // The constructor leaves every selection at None (0), so a fresh model asks for no
            // change until the caller sets both a status and its IsChecked flag.
            OnOffStatus = OnOff.None;
            ModeStatus = Mode.None;
            ModeStatusForBuWh = ModeBuWh.None;
            FanStatus = Fan.None;
            SetTemp = 0;
            // Five slots for the per-mode set temperatures of other unit types; slots a unit does
            // not use can hold InvalidModeTempValue (-1000) to mark them as having no data.
            SetModeTemp = new double[5];
            DamperStatus = Damper.None;
            HumidifierStatus = Humidifier.None;
            LevOpenNum = 0;
            LevOpenStatus = LevFix.None;
            Lev2OpenNum = 0;
            Lev2OpenStatus = LevFix.None;
            // The nested DOAS model is created here so callers can set its properties without
            // checking for null.
            DOASStatusModel = new DOASDriveOperationDisplayModel();
        }
    }
}
