/*
 * Record for an AH unit. It holds identification and connection data in the UnitAttribute base,
 * plus IOperationStatus values that the individual monitor fills through the setters. The
 * constructor sets the numeric codes and capacity to 999, monitor generation to 0, status to Stop
 * and the previous error count to 0. The error code stays null until SetErrorCode is called. No
 * setter checks its input, so any value passed is stored as is.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class UnitAttributeAH: UnitAttribute, IOperationStatus
    {
        public override string AttributeName
        {
            get { return global::Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources.UnitAttributeAH_AttributeName; }
        }

        #region IOperationStatus
        public int Capacity
        {
            get { return _capacity; }
        }
        private int _capacity;

        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }
        public string ErrorCode
        {
            get { return _errorCode; }
        }

        /// <summary>
        /// These are the backing fields for the read-only IOperationStatus properties, and only the
        /// Set methods below change them.
        /// </summary>
        UpdateOperationStatus.OperationStatus _operationStatus;
        int _preErrorDataNum;
        string _errorCode;

        #endregion IOperationStatus

        public UnitAttributeAH(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0.0F;
            _mSpec = 999;
            _softwareVersion = tv.dak();
            _subSoftwareVersion = tv.dak();
            _unitType = tv.dak();

            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;

            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
        }

        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            _operationStatus = operationStatus;
        }

        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        public int ErrorHistoryNum
        {
            // Fixed at 10 for this unit kind, compared with 1 for the AIC attribute.
            get { return 10; }
        }

        /// <summary>
        /// エラーコード設定
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        public void SetErrorCode(string errorCode)
        {
            _errorCode = errorCode;
        }
    }
}
