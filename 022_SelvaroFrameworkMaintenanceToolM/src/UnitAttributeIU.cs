/*
 * Attribute class for IU units that adds operation status, capacity, the S/W error memory count
 * and error history to UnitAttribute through IOperationStatus. IndividualMonitorIU stores error
 * history only in attributes that implement IOperationStatus, which this class does. Unlike IMB,
 * it has no indoor fields, so group numbers and temperatures are not kept.
 */
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IUユニット属性クラス
    /// </summary>
    public class UnitAttributeIU : UnitAttribute, IOperationStatus
    {
        /// <summary>
        /// Holds 999 until SetCapacity is called; IndividualMonitorIU does not set it.
        /// </summary>
        private int _capacity;
        private UpdateOperationStatus.OperationStatus _operationStatus;

        private int _preErrorDataNum;

        /// <summary>
        /// Null until SetErrorCode runs, because the constructor leaves it unset.
        /// </summary>
        private string _errorCode;

        #region プロパティ

        /// <summary>
        /// 機器の通信名を取得する。
        /// </summary>
        public override string AttributeName
        {
            get
            {
                return (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.gcp();
            }
        }

        /// <summary>
        /// 定格容量を取得する。
        /// </summary>
        public int Capacity { get { return _capacity; } }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を取得する。
        /// </summary>
        public int PreErrorDataNum { get { return _preErrorDataNum; } }

        /// <summary>
        /// 運転状態を取得する。
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }

        /// <summary>
        /// エラー履歴を取得する。
        /// </summary>
        public string ErrorCode { get { return _errorCode; } }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ユニット属性クラスのコンストラクタ。
        /// </summary>
        public UnitAttributeIU(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The inherited fields get the same sentinel defaults as in the IR, KA, IMB and LC
            // constructors.
            this._address = adr;

            this._attributeCode = 999;

            this._kisyuCode = 999;

            this._typeCode = 999;

            this._factoryPlaceCode = 999;

            this._connectInfo = new ConnectInfo();

            this._capacity = 999;

            this._monitorCommGeneration = 0;

            this._mSpec = 999;

            this._softwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._subSoftwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitType = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitTypeName = "";

            this._mtNetPackage = mtNetPackage;

            // Starts as Stop. PreErrorDataNum starts at 0 rather than the 999 sentinel.
            this._operationStatus = UpdateOperationStatus.OperationStatus.Stop;

            this._preErrorDataNum = 0;
        }
        #endregion

        #region SetTカテゴリ

        /// <summary>
        /// 運転状態を設定する。
        /// </summary>
        /// <param name="operationStatus">運転状態情報</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            this._operationStatus = operationStatus;
        }

        /// <summary>
        /// 定格容量を設定する。
        /// </summary>
        /// <param name="capacity">定格容量</param>
        public void SetCapacity(int capacity)
        {
            this._capacity = capacity;
        }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を設定する。
        /// </summary>
        /// <param name="preErrorDataNum">空調機ユニットS/Wエラーメモリ記憶数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            this._preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラー履歴取得数。
        /// </summary>
        public int ErrorHistoryNum
        {
            // Fixed at 10, the same as for IMB.
            get { return 10; }
        }

        /// <summary>
        /// エラー履歴情報を設定する。
        /// </summary>
        /// <param name="errorCode">エラーコード情報</param>
        public void SetErrorCode(string errorCode)
        {
            this._errorCode = errorCode;
        }

        #endregion
    }
}
