/*
 * Holds the monitored state of one outdoor unit: preset identity fields, capacity, operation
 * status, pre-error count, error code and an error history count. IndividualMonitorDU first fills
 * the model fields. It then sets the history count through setErrorHistoryNum, from the function
 * identification reply. Finally it sets the capacity, operation status and error code through
 * IOperationStatus. Until those calls the history count is 1 and the status is Stop.
 */
using System.Xml.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 室外機用のアドレス属性クラス
    /// </summary>
    public class UnitAttributeDU : UnitAttribute, IOperationStatus
    {
        #region フィールド
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;
        private int _preErrorDataNum;
        private string _errorCode;
        /// <summary>
        /// Replaced by the count parsed from the function identification reply; starts at
        /// DefaultErrorHistoryNum.
        /// </summary>
        private int _errorHistoryNum;
        /// <summary>
        /// Used before any monitor reports a history count; a unit whose function identification
        /// reply is missing keeps this value.
        /// </summary>
        private const int DefaultErrorHistoryNum = 1;

        /// <summary>
        /// システム構成情報取得メソッド
        /// </summary>
        public override string AttributeName => "室外ユニット";

        #endregion

        #region プロパティ

        /// <summary>
        /// 能力取得メソッド
        /// </summary>
        /// <returns>能力</returns>
        public int Capacity => _capacity;

        /// <summary>
        /// 事前異常取得メソッド
        /// </summary>
        /// <returns>事前異常</returns>
        public int PreErrorDataNum => _preErrorDataNum;

        /// <summary>
        /// 運転、停止状態を取得する
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus => _operationStatus;

        /// <summary>
        /// 異常コードを取得する
        /// </summary>
        public string ErrorCode => _errorCode;

        /// <summary>
        /// 異常履歴データの数
        /// </summary>
        public int ErrorHistoryNum => _errorHistoryNum;   // ウィンドウで表示する数ではなくて表示データの数

        #endregion //プロパティ

        #region コンストラクタ

        /// <summary>
        /// 室外機対応のアドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        public UnitAttributeDU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            // Capacity starts at 999; IndividualMonitorDU overwrites it with the parsed capacity,
            // or with 999 again when the model ID reply is missing.
            _capacity = 999;
            _monitorCommGeneration = 0.0f;
            _mSpec = 999;
            _softwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _subSoftwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _unitType = MnetCommandsAnalyzer.SoftVersionNum;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
            // Begins at 1 so ErrorHistoryNum has a value before the monitor reads the unit.
            _errorHistoryNum = DefaultErrorHistoryNum;
            _canErrorStateDisp = false;   //ウインドウ制御に関わる設定はすべてfalseにする
        }

        /// <summary>
        /// 運転、停止状態をセットする
        /// </summary>
        /// <param name="operationStatus">運転、停止状態</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // Receives Unsupported from IndividualMonitorDU when the separate operation status
            // poll gets no reply.
            _operationStatus = operationStatus;
        }

        /// <summary>
        /// 能力をセットする
        /// </summary>
        /// <param name="capacity">能力</param>
        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        /// <summary>
        /// 事前異常をセットする
        /// </summary>
        /// <param name="preErrorDataNum">事前異常</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            _preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// 異常履歴データの数を設定する
        /// </summary>
        /// <param name="errorHistoryNum">異常履歴データの数</param>
        public void setErrorHistoryNum(int errorHistoryNum)
        {
            // Takes the count unchanged; no range check is applied, so zero or negative counts are
            // stored as given.
            _errorHistoryNum = errorHistoryNum;
        }

        /// <summary>
        /// 異常コードをセットする
        /// </summary>
        /// <param name="errorCode">異常コード</param>
        public void SetErrorCode(string errorCode)
        {
            // IndividualMonitorDU calls this on every full run, passing either the parsed history
            // error or the initial value of its local variable when no history reply came.
            _errorCode = errorCode;
        }

        #endregion //コンストラクタ
    }
}
