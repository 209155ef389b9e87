using CEN = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 中継機器IP等設定保存ini操作クラス
    /// </summary>
    public class SettingManager
    {
        #region 定数宣言
        private readonly string INIFILE_PATH;
        #endregion

        #region private変数

        private IniFileAccessManager _iniManager;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingManager()
        {
            // ファイルパス
            INIFILE_PATH = (string)CEN.tv.gqg();
            _iniManager = new IniFileAccessManager(INIFILE_PATH);
        }
        #endregion

        internal bool IsIpDisplayEnabled()
        {
            // IP表示機能のON/OFF
            if (_iniManager.GetNumber((string)CEN.tv.gqe(), (string)CEN.tv.gqe(), 0) != 0)
            {
                return true;
            }
            return false;
        }

        internal int GetIpDisplayOption()
        {
            int value;
            // IP表示機能のON/OFF
            value = _iniManager.GetNumber((string)CEN.tv.gqe(), (string)CEN.tv.gqe(), 0);
            // The stored value is 1 followed by an option digit. For example, 13 means on with
            // option 3. Values up to 10, including plain 1, give option 0.
            if (value <= 10)
            {
                //10以下の場合は0を返す
                return 0;
            }
            else
            {
                //下1桁を返す
                return value % 10;
            }
        }

        /// <summary>
        /// 詳細モニタ安定化待ち時間(分): how far back EstimateSpurtTemperature looks (0 or less: not
        /// at all). Default 0, the value TextConvert starts with; the section and key names are text
        /// of the hidden table, as the other settings here.
        /// </summary>
        internal int GetStabilizationWaitTime()
        {
            return _iniManager.GetNumber(CEN.tv.STABILIZATION_WAIT_TIME_SECTION, CEN.tv.STABILIZATION_WAIT_TIME_KEY, 0);
        }

        /// <summary>
        /// Values outside 0-20 seconds fall back to the default of 10.
        /// </summary>
        internal int GetCommTestAbortWaitTime()
        {
            // 通信テスト中断 応答待機時間(ｓ)(既定値：10 、有効範囲：0～20)
            int value = _iniManager.GetNumber((string)CEN.tv.gqe(), (string)CEN.tv.gqf(), 10);
            if ((value < 0) || (20 < value))
            { // 0-20秒まで
                return 10;
            }
            return value;
        }

        internal void SetIpDisplaySetting(bool enabled, int option)
        {
            int value;
            // IP表示機能のON/OFF
            value = (enabled ? 1 : 0);

            //ON時は値を後ろの桁に付加する
            value = ((enabled && (option > 0)) ? value * 10 + option : value);
            _iniManager.SetNumber((string)CEN.tv.gqe(), (string)CEN.tv.gqe(), value);
        }




        /// <summary>
        /// 1-1.2 設定に応じ、設定画面表示を変更する
        /// </summary>
        public bool GetDispSettingEnabled()
        {
            // Only the value 1 counts as enabled; a missing key defaults to 1.
            return _iniManager.GetNumber((string)CEN.tv.gqc(), (string)CEN.tv.gqd(), 1) == 1;
        }

        /// <summary>
        /// （外部設定画面側から変更するためのメソッド）
        /// </summary>
        public void SetDispSettingEnabled(bool value)
        {
            _iniManager.SetNumber((string)CEN.tv.gqc(), (string)CEN.tv.gqd(), value ? 1 : 0);
        }  

        /// <summary>
        /// 5-1.LAN接続中メッセージ表示/非表示を取得
        /// </summary>
        public bool GetIsLanConnectionMessage()
        {

            // The getter reads a different key from the one the setter writes.
            if (_iniManager.GetNumber((string)CEN.tv.gpz(), (string)CEN.tv.gqb(), 0) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 5-1.LAN接続中メッセージ表示/非表示を設定
        /// </summary>
        /// <param name="flg"></param>
        public void SetIsLanConnectionMessage(bool flg)
        {
            _iniManager.SetNumber((string)CEN.tv.gpz(), (string)CEN.tv.gqa(), flg ? 1 : 0);
        }

        /// <summary>
        /// 6-1.トークン呼び出し間隔(ミリ秒)を取得
        /// </summary>
        public int GetTokenGetSpan()
        {
            // The default interval is 2,400,000 ms, which is 40 minutes.
            return _iniManager.GetNumber((string)CEN.tv.gpx(), (string)CEN.tv.gpy(), 2400000);
        }

        /// <summary>
        /// 7-2-1.EStartリクエスト有無フラグ取得
        /// </summary>
        public bool GetAnEStartRequest()
        {

            if (_iniManager.GetNumber((string)CEN.tv.gpu(), (string)CEN.tv.gpw(), 0) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 7-3.Mfcデバッグログ出力モード
        /// </summary>
        public bool GetMfcDebugLogMode()
        {
            return _iniManager.GetNumber((string)CEN.tv.gpu(), (string)CEN.tv.gpv(), 0) == 1;
        }

        /// <summary>
        /// BRINOBEX option on/off and function mode, which FunctionBehaviorFactory reads and writes
        /// back on every edition detection. Their section and key names are hidden strings that no
        /// accessor in the checkout declares: they are declared without text and throw as the tv
        /// accessors do when their slice is absent.
        /// </summary>
        private static string BrinobexSection() { throw new System.ArgumentOutOfRangeException(nameof(BrinobexSection)); }
        private static string BrinobexEnableKey() { throw new System.ArgumentOutOfRangeException(nameof(BrinobexEnableKey)); }
        private static string BrinobexFuncModeKey() { throw new System.ArgumentOutOfRangeException(nameof(BrinobexFuncModeKey)); }

        public bool CheckBrinobexOptionEnabled()
        {
            return _iniManager.GetNumber(BrinobexSection(), BrinobexEnableKey(), 0) != 0;
        }

        public int LoadBrinobexFuncMode()
        {
            return _iniManager.GetNumber(BrinobexSection(), BrinobexFuncModeKey(), 0);
        }

        public void SaveBrinobexFuncModeAndBrinobexEnable(bool enabled, int funcMode)
        {
            _iniManager.SetNumber(BrinobexSection(), BrinobexEnableKey(), enabled ? 1 : 0);
            _iniManager.SetNumber(BrinobexSection(), BrinobexFuncModeKey(), funcMode);
        }

    }
}
