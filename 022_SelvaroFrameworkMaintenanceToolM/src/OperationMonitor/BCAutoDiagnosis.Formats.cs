namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor {
    /// <summary>
    /// BC自動診断クラス 書式
    /// </summary>
    /// <remarks>
    /// The formats BCAutoDiagnosis.cs builds its commands, log lines and result file with. The checkout
    /// lacks them and no hidden accessor names them, so each is chosen to fit its callers:
    /// command operands follow the layouts the project's own BC/IC drive operation sends
    /// (DriveOperationBc.SendLev/CreateSvSendCommand, MnetCommandsGenerator.SetICLev), the other
    /// operands are two hex digits a value (MnetCommand.cFmt2X), and the result file is one
    /// comma-separated row a judged unit under the resource header.
    /// </remarks>
    public partial class BCAutoDiagnosis {
        /// <summary>通信ログ: 状態, イベント</summary>
        private const string BCAutoDiagStateAndEventOutputFormat = "BCAutoDiag {0} {1}";

        /// <summary>結果ファイル1行: OC, BC/BS, 分岐番号, 室内アドレス, 属性, SCJ, 結果</summary>
        private const string BCAutoDiagResultFileOutPutFormat = "{0},{1},{2},{3},{4},{5},{6}";

        /// <summary>結果ファイルのSCJ値(閾値0.67と同じ桁)</summary>
        private const string ResultFileFormatDouble = "{0:F2}";

        /// <summary>運転: ON/OFF, 遅延, インターロック(各2桁hex)</summary>
        private const string DriveOperationOnOffTempDetectSettingFormat = "{0:X2}{1:X2}{2:X2}";

        /// <summary>運転モード・風速: 値(2桁hex)</summary>
        private const string DriveModeSettingFormat = "{0:X2}";

        /// <summary>テンプ設定(BU): 水温末端温度情報(4桁hex), 水温差異値(2桁hex)</summary>
        private const string SetTempSettingFormat = "{0:X4}{1:X2}";

        /// <summary>BC LEV: LEV番号(2桁), 区分"00", 開度(4桁), 固定フラグ(2桁) as DriveOperationBc.SendLev</summary>
        private const string BCLevSettingFormat = "{0:00}00{1:0000}{2:00}";

        /// <summary>BC SV(SVMのみ): 機種コード(2桁), 仕向"0", 送信フラグ(2桁), ABC対象"0000", M対象(2桁hex),
        /// A/B/C値"0000"x3, M値(2桁hex) as DriveOperationBc.CreateSvSendCommand</summary>
        private const string BCSvmSettingFormat = "{0:00}0{1:00}0000{2:X2}000000000000{3:X2}";

        /// <summary>IC LEV: LEV番号(2桁), "09", 開度(4桁, 固定) as MnetCommandsGenerator.SetICLev</summary>
        private const string ICLevSettingFormat = "{0:00}09{1:0000}";
    }
}
