namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// RMIの下書き蓄積データの進捗状況モデル
    /// </summary>
    public class RMIOperationDataDownloadProgressModel
    {
        /// <summary>
        /// 状態（種別）
        /// </summary>
        public ProgressKind Status { get; internal set; }
        /// <summary>
        /// パラメーター
        /// </summary>
        /// <remarks>
        /// <see cref="Status"/>に設定されている状態に応じて、
        /// 種別ごとに使用されているパラメーターを、データへ格納する
        /// （種別と格納されるパラメーターは以下の通り）
        /// <list type="bullet">
        ///     <item>
        ///         <term>FileDownloading</term>
        ///         <description>ダウンロード対象のファイル名（string型）を格納</description>
        ///     </item>
        /// </list>
        /// </remarks>
        public object Parameter { get; internal set; }

        /// <summary>
        /// 状態（種別）
        /// </summary>
        public enum ProgressKind
        {
            /// <summary>
            /// Progress states in the order a download walks through them; Parameter is set only
            /// for FileDownloading, where it holds the file name as a string. Other states leave it
            /// unset, so readers must check Status before casting.
            /// </summary>
            Starting,                           // 起動中
            SetLicenseWaiting,                  // ライセンス番号送信待ち
            GetSystemDataResWaiting,            // システムデータ受信待ち
            SetRMIFilePathWaiting,              // RMIファイルパス情報送信待ち
            GetDateTimeResWaiting,              // 日時情報の受信待ち
            OrderRMIWriteResWaiting,            // 蓄積データ作成要求の受信待ち
            OrderRMIWriteMonitorResWaiting,     // 蓄積データ作成進捗状況の受信待ち
            OrderRMIWriteMonitorTimerWaiting,   // 蓄積データ作成進捗状況受信タイマー待ち
            GetFileListResWaiting,              // ファイル一覧の取得待ち
            SetDownloadDataDateRangeWaiting,    // ダウンロードデータの日付範囲指定の受信待ち
            FileDownloading,                    // ファイルダウンロード中
            /// <summary>
            /// UserCanceling may follow any waiting state, so handlers should not assume it comes
            /// after FileDownloading.
            /// </summary>
            UserCanceling,                      // ユーザーキャンセル中
            GetMaintenanceModeResWaiting,       // メンテナンス情報受信待ち
        };
    }
}
