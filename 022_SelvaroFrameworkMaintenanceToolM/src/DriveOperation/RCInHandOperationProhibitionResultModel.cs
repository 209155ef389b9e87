using static Selvaro.Framework.LogManager;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// Outcome of the remote-controller operation-lock sequence; IsCancel is kept apart from
    /// Result.
    /// </summary>
    public class RCInHandOperationProhibitionResultModel
    {
        /// <summary>
        /// UserCancel is a separate outcome, so a cancelled run is not reported as NG.
        /// </summary>
        public enum ResultKind
        {
            /// <summary>
            /// 正常
            /// </summary>
            OK,
            /// <summary>
            /// 異常
            /// </summary>
            NG,
            /// <summary>
            /// ユーザキャンセル
            /// </summary>
            UserCancel
        }
        /// <summary>
        /// 結果
        /// </summary>
        public ResultKind Result { get; internal set; }
        /// <summary>
        /// キャンセルされたかのフラグ
        /// </summary>
        public bool IsCancel { get; internal set; }
    }
}
