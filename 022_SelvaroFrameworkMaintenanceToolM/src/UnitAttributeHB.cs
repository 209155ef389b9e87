/*
 * Holds the state of an HB-series unit and implements IOperationStatus, so monitor classes can
 * write capacity, operation status, error code and pre-error count through plain setters. The
 * constructor marks the codes, spec and capacity as NotInitValueMnet and the strings as
 * NotInitValueMnetStr. The operation status starts at Stop and the pre-error count at zero. The
 * error history count is fixed at 10.
 */
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// HB系ユニットの属性インスタンス
	/// メソッドの記述は必要に応じて追加していくこと
	/// </summary>
	public class UnitAttributeHB : UnitAttribute, IOperationStatus
	{
		#region プリエラー監視共通
		/// <summary>
		/// Holds NotInitValueMnet from the constructor until a monitor calls SetCapacity.
		/// </summary>
		private int _capacity;
		private UpdateOperationStatus.OperationStatus _operationStatus;
		private int _preErrorDataNum;/// <summary> プリエラー件数 </summary>
		/// <summary>
		/// Not set in the constructor, so it is null until SetErrorCode runs.
		/// </summary>
		private string _errorCode;
		#endregion

		#region プロパティ（Properties）
		/// <summary>機種のアルファベット表現を取得する。</summary>
		/// <value>機種ごとの固有属性コード</value>
		public override string AttributeName
		{
			get
			{
				return "HB系";
			}
		}

		/// <summary> 能力を取得する </summary>
		public int Capacity { get { return _capacity; } }
		/// <summary> プリエラー件数を取得する </summary>
		public int PreErrorDataNum { get { return _preErrorDataNum; } }
		/// <summary> "運転状態蘭"表示文字列 </summary>
		public UpdateOperationStatus.OperationStatus OperationStatus { get { return _operationStatus; } }
		/// <summary> エラーコード </summary>
		public string ErrorCode { get { return _errorCode; } }

		#endregion

		#region 生成（Generation Method）
		/// <summary>コンストラクタ</summary>
		public UnitAttributeHB(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = MnetConstant.NotInitValueMnet;
			_kisyuCode = MnetConstant.NotInitValueMnet;
			_typeCode = MnetConstant.NotInitValueMnet;
			_factoryPlaceCode = MnetConstant.NotInitValueMnet;
			_connectInfo = new ConnectInfo();
			// Capacity starts at the not-initialised marker, so callers can tell a capacity that
			// was never read.
			_capacity = MnetConstant.NotInitValueMnet;
			_monitorCommGeneration = 0.0f;

			//点検対象ユニット情報
			_mSpec = MnetConstant.NotInitValueMnet;
			_softwareVersion = MnetConstant.NotInitValueMnetStr;
			_subSoftwareVersion = MnetConstant.NotInitValueMnetStr;
			_unitType = MnetConstant.NotInitValueMnetStr;
			_unitTypeName = "";

			_mtNetPackage = mtNetPackage;

			// The unit shows Stop until a monitor reports an operation status.
			_operationStatus = UpdateOperationStatus.OperationStatus.Stop;
			// No pre-errors are counted until a monitor sets the number.
			_preErrorDataNum = 0;
		}
		#endregion
		#region 運転状態 （Operation status）
		/// <summary> "運転状態蘭"表示文字列 </summary>
		public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus) { _operationStatus = operationStatus; }
		#endregion
		#region プリエラー監視共通
		/// <summary> 能力を設定する </summary>
		public void SetCapacity(int capacity) { _capacity = capacity; }
		/// <summary> プリエラー件数を設定する </summary>
		public void SetPreErrorDataNum(int preErrorDataNum) { _preErrorDataNum = preErrorDataNum; }
		/// <summary> エラー履歴件数 ※プリエラー件数分だけエラー発生件数としても使用する </summary>
		public int ErrorHistoryNum { get { return 10; } }

		/// <summary> エラーコード </summary>
		public void SetErrorCode(string errorCode) { _errorCode = errorCode; }
		#endregion
	}
}
