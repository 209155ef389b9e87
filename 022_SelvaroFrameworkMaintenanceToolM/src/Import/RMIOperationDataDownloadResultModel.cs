namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// RMIの下書き蓄積データの実行結果モデル
    /// </summary>
    public class RMIOperationDataDownloadResultModel
    {
        /// <summary>
        /// 結果
        /// </summary>
        public ResultKind Result { get; internal set; }
        /// <summary>
        /// ユーザーによるキャンセルされたか否か
        /// </summary>
        public bool IsCancel { get; internal set; }

        /// <summary>
        /// 結果種別
        /// </summary>
        /// <remarks>
        /// <see cref="DriveOperationCsvModel.ExecuteResult"/>に設定する値の種類と同じものを使用して差し支えない
        /// </remarks>
        public enum ResultKind
        {
            /// <summary>
            /// Values mirror the execute-result kinds used elsewhere, so adding or reordering
            /// members here shifts any integer mapping shared with them. A cancel sets IsCancel
            /// alongside UserCancel.
            /// </summary>
            OK,                         // 取得成功
            InvalidModel,               // シリーズ（機種）誤り
            FailedGetSystemData,        // システムデータ受信失敗
            InvalidDatetime,            // 日時が未設定、または、設定が壊れている
            FailedGetDatetime,          // 日時設定の取得に失敗
            FailedWrite,                // 蓄積データ作成に失敗
            RetryOver,                  // 再送回数がＮＧ
            NoDownloadFile,             // 下書き蓄積データが存在しない
            UserCancel,                 // ユーザキャンセル
            NoDriveEmpty,               // ドライブなし
            CommError,                  // 通信エラー
            SequenceError,              // 処理の順番不正
            FailedOutputFile,           // ファイル生成失敗
            /// <summary>
            /// The RMI-prefixed kinds report failures signalled by the device itself, as distinct
            /// from local or communication failures above.
            /// </summary>
            RMINoDownloadFile,          // 機器:下書き蓄積データ取得失敗
            RMIDisabled,                // 機器:RMI不可通知受信
            FailedGetMaintenanceMode,   // メンテナンス情報受信失敗
        }
    }
}
