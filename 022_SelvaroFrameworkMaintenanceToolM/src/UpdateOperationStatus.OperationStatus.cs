// UpdateOperationStatus.OperationStatus, the run state the unit classes keep, stands in this
// half of the partial class so that the unit interfaces build before the rest of the class
// (UpdateOperationStatus.cs), which waits for MainteToolNetLibrary.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public partial class UpdateOperationStatus
    {
        public enum OperationStatus
        {
            /// <summary>
            /// 運転中
            /// </summary>
            Operation,
            /// <summary>
            /// 停止中
            /// </summary>
            Stop,
            /// <summary>
            /// 異常あり
            /// </summary>
            Abnomal,
            /// <summary>
            /// 未対応
            /// </summary>
            Unsupported,
            /// <summary>
            /// その他
            /// </summary>
            Others
        }
    }
}
