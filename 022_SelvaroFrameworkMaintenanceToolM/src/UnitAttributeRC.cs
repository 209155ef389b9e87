using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// リモコン用
	/// </summary>
	public class UnitAttributeRC : UnitAttribute
	{
		/// <summary>
		/// 故障履歴最大件数
		/// </summary>
		public int ErrorHistoryInitialCount
		{
			get
			{
				return 10;
			}
		}

		/// <summary>
		/// インドアユニットシリーズ判別 
		/// 室内ユニット系列の室外ユニット亜型に継承しているかどうか
		/// </summary>
		public bool IsIndoorUnitSeries
		{
			// A remote controller is never counted in the indoor unit series.
			get { return false; }
		}

		// The attribute name is not in the checkout: its letters followed by "系", as the IC and GR classes spell theirs.
		private const string RemoteControl = "RC系";

		/// <summary>
		/// 亜型
		/// </summary>
		public override string AttributeName
		{
			get
			{
				return RemoteControl;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UnitAttributeRC()
		{ }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="adr">アドレス</param>
		/// <param name="mtNetPackage">キャッシュ</param>
		public UnitAttributeRC(int adr, MainteToolNetLibrary mtNetPackage)
		{
			// 999 marks the codes as not yet known; the parameterless constructor leaves every
			// field at its type default.
			_address = adr;
			_attributeCode = 999;
			_kisyuCode = 999;
			_typeCode = 999;
			_factoryPlaceCode = 999;
			_connectInfo = new ConnectInfo();
			_monitorCommGeneration = 0.0f;
			_mSpec = 999;
			_softwareVersion = ParameterItem.ClearValue;
			_subSoftwareVersion = ParameterItem.ClearValue;
			_unitType = ParameterItem.ClearValue;
			_unitTypeName = "";
			_mtNetPackage = mtNetPackage;
		}
	}
}
