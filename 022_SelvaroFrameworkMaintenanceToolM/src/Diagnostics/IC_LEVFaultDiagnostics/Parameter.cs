/*
 * Static read-only access to IC-LEV fault diagnosis thresholds and wait times kept in
 * ICLEVFaultDiagnosticsParameter.ini in the application folder. Each property asks the INI manager
 * for its section and key on every get and passes a built-in default. Temperature settings come in
 * Celsius and Fahrenheit pairs held under separate keys. Neither value of a pair is derived from
 * the other, so changing one default or INI value leaves its partner as it was.
 */
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// IC-LEV異常診断パラメータ管理クラス
    /// </summary>
    public static class Parameter
    {
        #region < メンバ変数一覧 >
        /// <summary>INIファイルマネージャ</summary>
        private static IniFileAccessManager ms_iniManager;
        #endregion


        #region < コンストラクタ一覧 >
        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static Parameter()
        {
            // Runs once before the first property access; if creating the manager throws, every
            // later use of the class fails with TypeInitializationException.
            ms_iniManager = new IniFileAccessManager(Path.Combine(BralefenCommon.ApplicationPath, "ICLEVFaultDiagnosticsParameter.ini"));
        }
        #endregion


        #region < プロパティ一覧 >
        #region [ 異常診断モード判定 ]
        /// <summary>
        /// 異常診断モード判定(検出モードへの移行を判定する温度(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_JudgeDiagMode_Threshold1_C
        {
            // This is an absolute temperature: the 10 °C default matches the 50 °F default below,
            // since 10 × 1.8 + 32 = 50.
            get { return ms_iniManager.GetRealValue("JudgeDiagMode", "Threshold1_C", 10d); }
        }
        /// <summary>
        /// 異常診断モード判定(検出モードへの移行を判定する温度(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_JudgeDiagMode_Threshold1_F
        {
            get { return ms_iniManager.GetRealValue("JudgeDiagMode", "Threshold1_F", 50d); }
        }
        /// <summary>
        /// 異常診断モード判定(検出モードから終了モードへの移行を判定する温度(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_JudgeDiagMode_Threshold2_C
        {
            // Likewise 20 × 1.8 + 32 gives the 68 °F default of Threshold2_F.
            get { return ms_iniManager.GetRealValue("JudgeDiagMode", "Threshold2_C", 20d); }
        }
        /// <summary>
        /// 異常診断モード判定(検出モードから終了モードへの移行を判定する温度(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_JudgeDiagMode_Threshold2_F
        {
            get { return ms_iniManager.GetRealValue("JudgeDiagMode", "Threshold2_F", 68d); }
        }
        #endregion

        #region [ モード診断用前処理 ]
        /// <summary>
        /// モード診断用前処理(MA判定用の待機時間(秒))プロパティ
        /// </summary>
        public static int ICLEVDiagnostics_WaitSecondBeforeMAJudgement
        {
            // Integer seconds from section PreModeDiag; unlike the temperatures, it is a single
            // value with no unit pair.
            get { return ms_iniManager.GetNumber("PreModeDiag", "WaitSecondBeforeMAJudgement", 30); }
        }
        #endregion

        #region [ 制御状態判定１ ]
        /// <summary>
        /// 制御状態判定１(過渡状態待機時間(秒))プロパティ
        /// </summary>
        public static int ICLEVDiagnostics_CtrlModeJdg1_WaitSecond
        {
            // The default is 16 * 60 = 960 seconds, one minute longer than the 900-second per-mode
            // wait in ModeDiag.
            get { return ms_iniManager.GetNumber("CtrlModeJdg1", "WaitSecond", 16 * 60); }
        }
        #endregion

        #region [ モード診断 ]
        /// <summary>
        /// モード診断(モード毎の待機時間(秒))プロパティ
        /// </summary>
        public static int ICLEVDiagnostics_WaitSecond
        {
            // Read from section ModeDiag, key WaitSecond; CtrlModeJdg1 uses the same key name, so
            // only the section tells the two settings apart.
            get { return ms_iniManager.GetNumber("ModeDiag", "WaitSecond", 15 * 60); }
        }
        #endregion

        #region [ 冷房モード閉塞診断 ]
        /// <summary>
        /// 冷房モード閉塞診断(ΔT有無値1(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Close_Threshold_C
        {
            // This is a temperature difference, so the Fahrenheit default scales by 1.8 with no 32
            // offset: 3 °C gives 5.4 °F.
            get { return ms_iniManager.GetRealValue("DiagCool_Close", "Threshold_C", 3d); }
        }
        /// <summary>
        /// 冷房モード閉塞診断(ΔT有無値1(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Close_Threshold_F
        {
            get { return ms_iniManager.GetRealValue("DiagCool_Close", "Threshold_F", 5.4); }
        }
        #endregion

        #region [ 冷房モード開場診断 ]
        /// <summary>
        /// 冷房モード開場診断(Y系統ΔT黒色画素有値(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold_Y_C
        {
            // The section name is Diag_Cool_Open, with an underscore after Diag, unlike
            // DiagCool_Close above; the INI file must spell it exactly this way for these keys.
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold_Y_C", 5d); }
        }
        /// <summary>
        /// 冷房モード開場診断(Y系統ΔT黒色画素有値(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold_Y_F
        {
            // The 9 °F default is the 5 °C difference × 1.8.
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold_Y_F", 9d); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件1 R2系統ΔT黒色画素点灯装置台数値(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_C
        {
            // The 11 °C default pairs with 19.8 °F below (11 × 1.8).
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold1_R2_C", 11d); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件1 R2系統ΔT黒色画素点灯装置台数値(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_F
        {
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold1_R2_F", 19.8); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件2 R2系統ΔT黒色画素点灯装置台数値(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_C
        {
            // 4 °C × 1.8 = 7.2 °F, the default of Threshold2_R2_F.
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold2_R2_C", 4d); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件2 R2系統ΔT黒色画素点灯装置台数値(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_F
        {
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold2_R2_F", 7.2); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件3 R2系統ΔT黒色画素有無値(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_C
        {
            // This is the same 3 °C / 5.4 °F pair as the cooling close threshold, but it is read
            // from its own key, so the two can be tuned separately.
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold3_R2_C", 3d); }
        }
        /// <summary>
        /// 冷房モード開場診断(条件3 R2系統ΔT黒色画素有無値(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_F
        {
            get { return ms_iniManager.GetRealValue("Diag_Cool_Open", "Threshold3_R2_F", 5.4); }
        }
        #endregion

        #region [ 暖房モード閉塞診断 ]
        /// <summary>
        /// 暖房モード閉塞診断(Y系ΔT黒色画素有値1(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_C
        {
            // The Y and R2 heating defaults are both 9 °C / 16.2 °F (9 × 1.8) yet use separate
            // keys, so either can change alone.
            get { return ms_iniManager.GetRealValue("DiagHeat_Close", "Threshold_Y_C", 9d); }
        }
        /// <summary>
        /// 暖房モード閉塞診断(Y系ΔT黒色画素有値1(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_F
        {
            get { return ms_iniManager.GetRealValue("DiagHeat_Close", "Threshold_Y_F", 16.2); }
        }
        /// <summary>
        /// 暖房モード閉塞診断(R2黒色画素有値1(℃))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_C
        {
            get { return ms_iniManager.GetRealValue("DiagHeat_Close", "Threshold_R2_C", 9d); }
        }
        /// <summary>
        /// 暖房モード閉塞診断(R2黒色画素有値1(°F))プロパティ
        /// </summary>
        public static double ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_F
        {
            get { return ms_iniManager.GetRealValue("DiagHeat_Close", "Threshold_R2_F", 16.2); }
        }
        #endregion
        #endregion
    }
}
