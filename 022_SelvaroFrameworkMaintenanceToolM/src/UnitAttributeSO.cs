/*
 * Holds the identity and runtime state of an SO unit. Construction sets the codes and texts to the
 * unknown markers, capacity to CODE_UNKNOWN, status to Stop and the pre-error count to 0.
 * IndividualMonitorSO later stores connection info and the type name. Capacity, operation status,
 * pre-error count and error code change only through their setters.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 第３世代ユニット系の属性クラス。
	/// </summary>
	public class UnitAttributeSO : UnitAttribute, IOperationStatus
	{
		private int _capacity;

		private UpdateOperationStatus.OperationStatus _operationStatus;

		/// <summary>
		/// The number of pre-error entries to display; it stays 0 until SetPreErrorDataNum is
		/// called.
		/// </summary>
		private int _preErrorDataNum;

		/// <summary>
		/// Null until SetErrorCode runs, since the constructor does not assign it.
		/// </summary>
		private string _errorCode;

		/// <summary>
		/// ユニット属性名を獲得する。
		/// </summary>
		public override string AttributeName { get { return Resources.UnitAttrCentralizedControllerg; } }

		/// <summary>
		///  能力
		/// </summary>
		public int Capacity { get { return _capacity; } }

		/// <summary>
		/// ErrorData(Pre)の表示対象データの数
		/// </summary>
		public int PreErrorDataNum { get { return _preErrorDataNum; } }

		/// <summary>
		/// 運転状態の取得
		/// </summary>
		public UpdateOperationStatus.OperationStatus OperationStatus { get { return _operationStatus; } }

		/// <summary>
		/// エラーコード
		/// </summary>
		public string ErrorCode { get { return _errorCode; } }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="adr">ユニットアドレス</param>
		/// <param name="mtNetPackage">対象MainteToolNetLibraryオブジェクト</param>
		public UnitAttributeSO(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = UnitReportType.CODE_UNKNOWN;
			_kisyuCode = UnitReportType.CODE_UNKNOWN;
			_typeCode = UnitReportType.CODE_UNKNOWN;
			_factoryPlaceCode = UnitReportType.CODE_UNKNOWN;
			// Each instance gets its own ConnectInfo, which IndividualMonitorSO replaces through
			// SetConnectInfo.
			_connectInfo = new ConnectInfo();
			_capacity = UnitReportType.CODE_UNKNOWN;
			_monitorCommGeneration = 0F;
			_mSpec = UnitReportType.CODE_UNKNOWN;
			_softwareVersion = UnitReportType.TEXT_UNKNOWN;
			_subSoftwareVersion = UnitReportType.TEXT_UNKNOWN;
			_unitType = UnitReportType.TEXT_UNKNOWN;
			// Starts empty; IndividualMonitorSO sets it from GetKisyuLabel once polling finishes.
			_unitTypeName = "";
			_mtNetPackage = mtNetPackage;
			_operationStatus = UpdateOperationStatus.OperationStatus.Stop;
			_preErrorDataNum = 0;
		}

		/// <summary>
		/// 運転状態の設定
		/// </summary>
		/// <param name="operationStatus">運転状態</param>
		public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
		{
			_operationStatus = operationStatus;
		}

		/// <summary>
		///  能力を設定する
		/// </summary>
		/// <param name="capacity">能力の実データ</param>
		public void SetCapacity(int capacity)
		{
			_capacity = capacity;
		}

		/// <summary>
		/// ErrorData(Pre)の表示対象データの数
		/// </summary>
		/// <param name="preErrorDataNum"> </param>
		public void SetPreErrorDataNum(int preErrorDataNum)
		{
			_preErrorDataNum = preErrorDataNum;
		}

		/// <summary>
		/// 異常履歴 個数取得
		/// </summary>
		public int ErrorHistoryNum
		{
			// Always 10, independent of the unit's codes.
			get { return 10; }
		}

		/// <summary>
		/// エラーコードの設定
		/// </summary>
		/// <param name="errorCode">エラーコード</param>
		public void SetErrorCode(string errorCode)
		{
			_errorCode = errorCode;
		}
	}
}
