using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 排出ユニット用
	/// 運転状態を可能な機種は取得する
	/// ※391E0からRMモデルが増えた
	/// </summary>
	public class UnitAttributeOS : UnitAttribute, IOperationStatus
	{

		#region フィールド
		private int _capacity;
		private UpdateOperationStatus.OperationStatus _operationStatus;
		private int _preErrorDataNum;
		private string _errorCode;
		#endregion

		#region プロパティ
		// The attribute name is not in the checkout: its letters followed by "系", as the IC and GR classes spell theirs.
		private const string IndividualMonitorMode_OS = "OS系";

		/// <summary>
		/// 亜型
		/// </summary>
		public override string AttributeName
		{
			get
			{
				return IndividualMonitorMode_OS;
			}
		}

		/// <summary>
		/// 能力
		/// </summary>
		public int Capacity
		{
			get
			{
				return _capacity;
			}
		}

		/// <summary>
		/// プレ故障コードの数
		/// </summary>
		public int PreErrorDataNum
		{
			get
			{
				return _preErrorDataNum;
			}
		}

		/// <summary>
		/// 運転状態
		/// </summary>
		public UpdateOperationStatus.OperationStatus OperationStatus
		{
			get
			{
				return _operationStatus;
			}
		}

		/// <summary>
		/// 故障コード
		/// </summary>
		public string ErrorCode
		{
			get
			{
				return _errorCode;
			}
		}

		/// <summary>
		/// 故障履歴件数
		/// </summary>
		public int ErrorHistoryNum
		{
			get
			{
				// Fixed at 10 entries regardless of the unit model.
				return 10;
			}
		}
		#endregion


        #region コンストラクタ

        /// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="adr">アドレス</param>
        /// <param name="mtNetPackage">キャッシュ</param>
        public UnitAttributeOS(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = 999;
			_kisyuCode = 999;
			_typeCode = 999;
			_factoryPlaceCode = 999;
			_connectInfo = new ConnectInfo();
			// 999 marks capacity as not yet read until the monitor stores the type code.
			_capacity = 999;
			_monitorCommGeneration = 0.0f;
			_mSpec = 999;
			_softwareVersion = ParameterItem.ClearValue;
			_subSoftwareVersion = ParameterItem.ClearValue;
			_unitType = ParameterItem.ClearValue;
			_unitTypeName = "";
			_mtNetPackage = mtNetPackage;
			// Starts as Stop until the OS monitor stores the polled status or Unsupported.
			_operationStatus = UpdateOperationStatus.OperationStatus.Stop;
			_preErrorDataNum = 0;
		}
		#endregion


		#region パブリックメソッド
		/// <summary>
		/// 運転状態をセットする
		/// </summary>
		/// <param name="operationStatus">運転状態</param>
		public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
		{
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
		/// プレ故障コードの数をセットする
		/// </summary>
		/// <param name="preErrorDataNum">プレ故障コードの数をセットする</param>
		public void SetPreErrorDataNum(int preErrorDataNum)
		{
			_preErrorDataNum = preErrorDataNum;
		}

		/// <summary>
		/// 故障コードをセットする
		/// </summary>
		/// <param name="errorCode">故障コード</param>
		public void SetErrorCode(string errorCode)
		{
			_errorCode = errorCode;
		}
		#endregion
	}
}
