/*
 * Unit attribute for a ventilation unit that also implements IOperationStatus. It adds capacity,
 * operation status, a stored error-history number and the last error code to the common fields.
 * IndividualMonitorVC writes capacity and error code through that interface. Each setter stores
 * its value as given, without checks.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 換気ユニットのクラス
    /// </summary>
    public class UnitAttributeVC : UnitAttribute, IOperationStatus
    {
        /// <summary>外気処理エアコン容量</summary>
        private int _capacity;

        /// <summary>運転状態</summary>
        private UpdateOperationStatus.OperationStatus _operationStatus;

        /// <summary>メンテナンスツール接続アドレスのエラー履歴番号</summary>
        private int _preErrorDataNum;

        /// <summary>エラーコード</summary>
        private string _errorCode;

        public override string AttributeName
        {
            get { return Consts.tp_val_043; }
        }
        /// <summary>外気処理エアコン容量</summary>
        public int Capacity
        {
            get { return _capacity; }
        }
        /// <summary>エラー履歴番号</summary>
        public int PreErrorDataNum
        {
            get { return _preErrorDataNum; }
        }
        /// <summary>運転状態</summary>
        public UpdateOperationStatus.OperationStatus OperationStatus
        {
            get { return _operationStatus; }
        }
        /// <summary>エラーコード</summary>
        public string ErrorCode
        {
            get { return _errorCode; }
        }
        /// <summary>セットアップ アドレス</summary>
        public UnitAttributeVC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            this._address = adr;									// アドレス
            this._attributeCode = Consts.CodeInit;					// メンテナンスツール属性ユニットコード
            this._kisyuCode = Consts.CodeInit;						// ユニット種別コード
            this._typeCode = Consts.CodeInit;						// 型式コード
            this._factoryPlaceCode = Consts.CodeInit;				// 工場コード
            this._connectInfo = new ConnectInfo();					// 接続情報
            // Capacity stays Consts.CodeInit until SetCapacity is called, which
            // IndividualMonitorVC does only after a debug-data response.
            this._capacity = Consts.CodeInit;						// 外気処理エアコン容量
            this._monitorCommGeneration = 0;						// 通信世代
            this._mSpec = Consts.CodeInit;							// ユニットの仕様
            this._softwareVersion = Consts.SoftwareVersionInit;		// ソフトウェア番号
            this._subSoftwareVersion = Consts.SoftwareVersionInit;	// ソフトウェアサブ番号
            this._unitType = Consts.SoftwareVersionInit;			// ユニット形式
            this._unitTypeName = "";								// ユニット種別略称
            this._mtNetPackage = mtNetPackage;
            // A new unit starts as Stop with error-history number 0. _errorCode is not assigned
            // here, so it stays null until SetErrorCode runs.
            this._operationStatus = UpdateOperationStatus.OperationStatus.Stop;
            this._preErrorDataNum = 0;
        }


        /// <summary>運転状態</summary>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            this._operationStatus = operationStatus;
        }
        /// <summary>容量</summary>
        public void SetCapacity(int capacity)
        {
            this._capacity = capacity;
        }

        /// <summary>エラー履歴番号</summary>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            this._preErrorDataNum = preErrorDataNum;
        }

        /// <summary>エラー履歴数</summary>
        public int ErrorHistoryNum
        {
            // The error-history count is fixed at 10 for this unit type and reads no stored field.
            get { return 10; }
        }
        /// <summary>エラーコード</summary>
        public void SetErrorCode(string errorCode)
        {
            // Stores the string as given, including null or empty.
            this._errorCode = errorCode;
        }
    }
}
