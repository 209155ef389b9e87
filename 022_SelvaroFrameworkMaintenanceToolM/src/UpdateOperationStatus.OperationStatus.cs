// The run state the unit classes keep (UpdateOperationStatus.OperationStatus), declared nowhere
// in the checkout; its members are the names the callers use.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public partial class UpdateOperationStatus
    {
        /// <summary>運転状態</summary>
        public enum OperationStatus
        {
            Stop,
            Operation,
            Abnomal,
            Others,
            Unsupported,
        }
    }
}
