using static Selvaro.Framework.LogManager;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// Progress snapshot for the remote-controller operation-lock sequence; Status names the result
    /// it is waiting for, and Parameter carries whatever detail goes with that step.
    /// </summary>
    public class RCInHandOperationProhibitionProgressModel
    {
        /// <summary>
        /// Members are in the order the sequence moves through, with UserCanceling as the state
        /// after the user asks to stop.
        /// </summary>
        public enum ProgressKind
        {
            /// <summary>
            /// 開始
            /// </summary>
            Starting,
            /// <summary>
            /// 接続情報監視結果待ち
            /// </summary>
            ConnectInfoMonitorResWaiting,
            /// <summary>
            /// IC機能監視結果待ち
            /// </summary>
            ICFunctionMonitorResWaiting,
            /// <summary>
            /// 運転禁止機能設定結果待ち
            /// </summary>
            OperationProhibitionSettingResWaiting,
            /// <summary>
            /// 運転禁止機能監視結果待ち
            /// </summary>
            OperationProhibitionMonitorResWaiting,
            /// <summary>
            /// ユーザキャンセル中
            /// </summary>
            UserCanceling
        }
        /// <summary>
        /// ステータス
        /// </summary>
        public ProgressKind Status { get; internal set; }
        /// <summary>
        /// パラメータ
        /// </summary>
        public object Parameter { get; internal set; }
    }
}
