// Declared nowhere in the checkout; the members are the address and the nine that every UnitAttributeXX class
// naming this interface declares, and that the monitors and screens call through it.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>運転状態・能力・異常コードを持つユニット</summary>
    public interface IOperationStatus
    {
        /// <summary>ユニットのマシンアドレス</summary>
        int Address { get; }
        int Capacity { get; }
        string ErrorCode { get; }
        UpdateOperationStatus.OperationStatus OperationStatus { get; }
        int PreErrorDataNum { get; }
        int ErrorHistoryNum { get; }
        void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus);
        void SetCapacity(int capacity);
        void SetErrorCode(string errorCode);
        void SetPreErrorDataNum(int preErrorDataNum);
    }
}
