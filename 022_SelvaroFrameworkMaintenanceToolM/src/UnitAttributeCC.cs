/*
 * Unit record for a central controller that implements IOperationStatus. Besides the base fields
 * it keeps capacity, operation status, previous error count and error code, each with a plain
 * setter and no checks. The constructor puts placeholders in every field except the error code,
 * which stays null until it is set.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 集中コントローラのユニット情報クラス
    /// </summary>
    public class UnitAttributeCC : UnitAttribute, IOperationStatus
    {
        #region Private フィールド

        /// <summary>能力</summary>
        private int _capacity;
        /// <summary>上位コントローラよりの運転ステータス</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;
        /// <summary>直前エラーデータ数</summary>
        private int _preErrorDataNum;
        /// <summary>エラーコード</summary>
        private string _errorCode;

        #endregion Private フィールド

        #region プロパティ

        /// <summary> ユニットタイプ名を取得する。 </summary>
        public override string AttributeName
        {
            // Fixed constant, independent of any monitored data.
            get { return Constants.UnitTypeNameCc; }
        }

        /// <summary>
        /// 能力のプロパティ
        /// </summary>
        public int Capacity
        {
            // 999 from the constructor until SetCapacity runs.
            get { return this._capacity; }
        }

        /// <summary>
        /// 直前エラーデータ数のプロパティ
        /// </summary>
        public int PreErrorDataNum
        {
            // 0 from the constructor until SetPreErrorDataNum runs.
            get { return this._preErrorDataNum; }
        }

        /// <summary>
        /// 上位コントローラよりの運転ステータスのプロパティ
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            // Stop from the constructor until SetOperationStatus runs.
            get { return this._operationStatus; }
        }

        /// <summary>
        /// エラーコードのプロパティ
        /// </summary>
        public string ErrorCode
        {
            // null until SetErrorCode runs, because the constructor does not set it.
            get { return this._errorCode; }
        }
        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// 集中コントローラのユニット情報クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        public UnitAttributeCC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            // 999 marks the attribute, kisyu, type and factory codes as unknown until real values
            // are set.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            // Capacity starts at the 999 placeholder rather than at the default value of 0.
            _capacity = 999;
            _monitorCommGeneration = 0f;
            _mSpec = MainteToolNetLibrary.MSPEC_NON;
            _softwareVersion = Constants.NOT_SOFTWAREVERSION;
            _subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
            _unitType = Constants.NOT_BNRUNITTYPE;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // Operation status starts as Stop, and the previous error count as 0.
            this._operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            this._preErrorDataNum = 0;
        }
        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// 上位コントローラよりの運転ステータスを設定する。
        /// </summary>
        /// <param name="operationStatus">上位コントローラよりの運転ステータス</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // Stored as given.
            this._operationStatus = operationStatus;
        }

        /// <summary>
        /// 能力を設定する。
        /// </summary>
        /// <param name="capacity">能力</param>
        public void SetCapacity(int capacity)
        {
            // Any int is stored as given, with no range check.
            this._capacity = capacity;
        }

        /// <summary>
        /// 直前エラーデータ数を設定する。
        /// </summary>
        /// <param name="preErrorDataNum">直前エラーデータ数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            // Any int is stored as given; negative values are not rejected.
            this._preErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラー履歴最大件数
        /// </summary>
        public int ErrorHistoryNum
        {
            // Fixed at 10 entries and independent of the stored error data.
            get { return 10; }
        }

        /// <summary>
        /// エラコードを設定する。
        /// </summary>
        /// <param name="errorCode">エラコード</param>
        public void SetErrorCode(string errorCode)
        {
            // Stored as given, null included.
            this._errorCode = errorCode;
        }
        #endregion メソッド
    }
}
