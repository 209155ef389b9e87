/*
 * Holds the progress reported while operation data is downloaded: a stage taken from ProgressKind,
 * plus an untyped Parameter whose meaning depends on that stage. The setters are internal, so code
 * outside this assembly can only read them. ProgressKind values are numbered explicitly, from
 * Starting at 0 to UserCanceling at 10, so an integer cast of a stage always maps to the same
 * member.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    public class EcoCuteOperationDataDownloadProgressModel
    {
        /// <summary>
        /// 進捗ステータス
        /// </summary>
        public enum ProgressKind
        {
            /// <summary>開始中</summary>
            Starting = 0,
            /// <summary>機能監視応答待ち</summary>
            FunctionMonitorResWaiting = 1,
            /// <summary>基本機種の設定待ち</summary>
            SetLicenseWaiting = 2,
            /// <summary>ファイルパスの設定待ち</summary>
            SetFilePathWaiting = 3,
            /// <summary>空調機運転データ送信通知応答待ち</summary>
            OperationDataDownloadNotificationResWaiting = 4,
            /// <summary>監視対象コマンド監視応答待ち</summary>
            MonitorTargetCommandMonitorResWaiting = 5,
            /// <summary>データ識別監視応答待ち</summary>
            DataIdentificationMonitorResWaiting = 6,
            /// <summary>空調機運転データ時刻監視応答待ち</summary>
            OperationDataDateTimeMonitorResWaiting = 7,
            /// <summary>空調機運転データ監視応答待ち</summary>
            OperationDataMonitorResWaiting = 8,
            /// <summary>空調機運転データ書き込み中</summary>
            OperationDataWriting = 9,
            /// <summary>ユーザーがキャンセル中</summary>
            UserCanceling = 10
        }

        /// <summary>
        /// ステータス
        /// </summary>
        public ProgressKind Status { get; internal set; }

        /// <summary>
        /// ステータスごと任意のパラメータ
        /// </summary>
        public object Parameter { get; internal set; }
    }
}
