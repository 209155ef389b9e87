namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// Final outcome of an operation-data download. Result and IsCancel are separate, so a
    /// cancelled run can still report OK and callers must check IsCancel as well.
    /// </summary>
    public class EcoCuteOperationDataDownloadResultModel
    {
        /// <summary>
        /// 取込みステータス
        /// </summary>
        public enum ResultKind
        {
            /// <summary>正常終了</summary>
            OK = 0,
            /// <summary>機種エラー</summary>
            InvalidModel = 1,
            /// <summary>空調機運転データ送信通知失敗</summary>
            FailedNotifyOperationDataDownload = 2,
            /// <summary>空調機運転データなし</summary>
            NoOperationData = 3,
            /// <summary>空調機運転データ書込み失敗</summary>
            FailedOperationDataWriting = 4,
            /// <summary>ユーザーキャンセル</summary>
            UserCancel = 5,
            /// <summary>応答なし</summary>
            CommNoResponse = 6
        }

        /// <summary>
        /// 結果
        /// </summary>
        public ResultKind Result { get; internal set; }

        /// <summary>
        /// キャンセルされたかどうか
        /// MonitorInfo.dat NG + キャンセルは、ResulrKindが OK / キャンセル したかどうかはこっち
        /// </summary>
        public bool IsCancel { get; internal set; }

        /// <summary>
        /// 出力ファイル
        /// </summary>
        public string OutputFilePath { get; internal set; }
    }
}
