/*
 * Holds the attribute data for one MB unit and implements IOperationStatus, so monitor code can
 * cast the shared UnitAttribute to that interface and store capacity, operation status, error
 * output order and error code. The constructor fills the base fields and these extra fields with
 * starting values. Each Set method overwrites its field without validation, and the matching
 * read-only property returns it. The error-history count is a constant, not stored state.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 属性：MBを管理します。
    /// </summary>
    /// <remarks></remarks>
    public class UnitAttributeMB : UnitAttribute, IOperationStatus
    {

        // 能力
        private int _capacity;
        // 運転状態
        private UpdateOperationStatus.OperationStatus _operationStatus;
        // エラー番号出力順序
        private int _preErrorDataNum;
        // エラーコード
        private string _errorCode;

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// 情報の初期化を行います。
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        /// <param name="mtNetPackage">本監視で使用しているメインテナンスツールネットライブラリ</param>
        /// <remarks></remarks>
        public UnitAttributeMB(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Operation status starts at Stop and the error output order at 0. _errorCode is not
            // assigned here, so ErrorCode returns null until SetErrorCode runs.
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0;
            _mSpec = 999;
            _softwareVersion = OT.SetSotwereVersion;
            _subSoftwareVersion = OT.SetSotwereVersion;
            _unitType = OT.SetSotwereVersion;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            _operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            _preErrorDataNum = 0;
        }
        #endregion

        #region var

        #region 属性

        /// <summary>
        /// 属性名を返します。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public override string AttributeName
        {
            get
            {
                // The name comes from the resource file, so it follows the resource culture.
                return Resources.AttributeMB;
            }
        }
        #endregion

        #region 能力

        /// <summary>
        /// 能力を返します。
        /// </summary>
        /// <returns>能力</returns>
        /// <remarks></remarks>
        public int Capacity
        {
            get
            {
                // The stored value is returned unchanged, including the 999 starting value when
                // SetCapacity has never been called.
                return _capacity;
            }
        }
        #endregion

        #region エラー番号出力順序

        /// <summary>
        /// エラー番号出力順序を返します。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public int PreErrorDataNum
        {
            get
            {
                return _preErrorDataNum;
            }
        }
        #endregion

        #region 運転状態

        /// <summary>
        /// 運転状態を返します。
        /// </summary>
        /// <returns>運転状態</returns>
        /// <remarks></remarks>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get
            {
                // This reads Stop until the first SetOperationStatus call.
                return _operationStatus;
            }
        }

        #endregion

        #region エラーコード

        /// <summary>
        /// エラーコードを返します
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public string ErrorCode
        {
            get
            {
                // This is null until the first SetErrorCode call, because the constructor does not
                // assign it.
                return _errorCode;
            }
        }
        #endregion

        #endregion

        #region 運転状態

        /// <summary>
        /// 運転状態を設定します。
        /// </summary>
        /// <param name="operationStatus">運転状態</param>
        /// <remarks></remarks>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // Any status is accepted, including Unsupported, and it is kept until the next call.
            _operationStatus = operationStatus;
        }
        #endregion

        #region 能力

        /// <summary>
        /// 能力を設定します。
        /// </summary>
        /// <param name="capacity">能力</param>
        /// <remarks></remarks>
        public void SetCapacity(int capacity)
        {
            // There is no range check, so 999 or a negative value is stored exactly as given.
            _capacity = capacity;

        }
        #endregion

        #region エラー番号出力順序

        /// <summary>
        /// エラー番号出力順序を設定します。
        /// </summary>
        /// <param name="preErrorDataNum"></param>
        /// <remarks></remarks>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            // The value is stored as given; within this class only PreErrorDataNum reads it back.
            _preErrorDataNum = preErrorDataNum;
        }
        #endregion


        #region エラー履歴取得数

        /// <summary>
        /// エラー履歴取得数を取得
        /// </summary>
        /// <returns>エラー履歴取得数</returns>
        /// <remarks></remarks>
        public int ErrorHistoryNum
        {
            // MB型の場合は取得数固定です
            get
            {
                // Callers get 10 for every MB unit, whatever its kisyu code or _mSpec.
                return 10;
            }
        }
        #endregion

        #region エラーコード

        /// <summary>
        /// エラーコードを設定します。
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <remarks></remarks>
        public void SetErrorCode(string errorCode)
        {
            // A null or empty code is stored as it is and replaces the previous one.
            _errorCode = errorCode;

        }
        #endregion

        #endregion

    }
}
