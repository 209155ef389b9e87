namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 室外ユニット用
	/// IUnitEnablesの実装
	/// </summary>
	internal sealed class IUnitEnablesOS : UnitEnablesBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IUnitEnablesOS(UnitAttribute a) : base(a) { }

		/// <summary>
		/// ステータス[個別状態]系監視可能かを返す
		/// </summary>
		/// <returns>個別状態監視可能時true、それ以外：false</returns>
		public override bool CanStatusMonitor()
		{
			return true;
		}

		/// <summary>
		/// アクチュエータユニット関連操作可能かを返す
		/// </summary>
		/// <returns>データ設定高度な設定が可能時true、それ以外：false</returns>
		public override bool CanActuatorOperate()
		{
			return true;
		}

		/// <summary>
		/// プレ故障メッセージの監視を行えるかを返す
		/// </summary>
		/// <returns>プレ故障メッセージの監視を行える：true、それ以外：false</returns>
		public override bool CanPreErrorMonitor()
		{
			return true;
		}

		/// <summary>
		/// 故障監視系が可能かを返す
		/// </summary>
		/// <returns>故障監視系が可能時true、それ以外：false</returns> 
		public override bool CanErrorHistory()
		{
			return true;
		}

		/// <summary>
		/// システム状態図を表示可能か
		/// OS全般にある機能
		/// </summary>
		/// <returns>表示可能時true、それ以外：false</returns>
		public override bool CanDispSystemDiagram()
		{
			return true;
		}

		/// <summary>
		/// 自己診断監視可能かどうかを返す
		/// </summary>
		/// <returns>成立時true、それ以外：false</returns>
		public override bool CanSelfDiagnosisMonitor()
		{
			// Self diagnosis needs type code 193 or above; the initial 999 passes this check too.
			if (UnitAtr.TypeCode >= 193)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// MEMORY監視可能かを返す
		/// </summary>
		/// <returns>MEMORY監視可能：true、それ以外：false</returns>
		public override bool CanMemoryMonitor()
		{
			return UnitAtr.IsLimitedUnit() ? false : true;
		}

		/// <summary>
		/// 接続情報変更が可能かを返す
		/// </summary>
		/// <returns>接続情報変更が可能時true、それ以外：false</returns>
		public override bool CanChangeConnectInfo()
		{
			return UnitAtr.IsLimitedUnit() ? false : true;
		}

		/// <summary>
		/// 能力保存機能が使用可能かを返す
		/// </summary>
		/// <returns>能力保存機能が使用可能：true、それ以外：false</returns>
		public override bool CanSaveCapacity()
		{
			// Capacity saving is allowed only for the pair kisyu 169 and type 193.
			if (UnitAtr.KisyuCode == 169 && UnitAtr.TypeCode == 193)
			{
				return true;
			}

			// The result of this call is discarded; false is returned either way.
			UnitAtr.IsLimitedUnit();
			return false;
		}

		/// <summary>
		/// ソフトパワーセーブの設定ができるかを返す
		/// </summary>
		/// <returns>ソフトパワーセーブの設定ができる：true、それ以外：false</returns>
		public override bool CanSoftPowerSaveSetting()
		{
			return true;
		}

		/// <summary>
		/// 機能バックアップが使用可能かを返す
		/// </summary>
		/// <returns>機能バックアップが使用可能：true、それ以外：false</returns>
		public override bool CanFunctionBackUp()
		{
			return true;
		}

	}
}
