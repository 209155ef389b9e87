/*
 * Decides which maintenance features an outdoor unit allows, from fields of the UnitAttribute
 * given to the base class. Most switches return true outright. The others depend on KisyuCode,
 * MSpec, IsLimitedUnit, CanUseLumpMonitor or the English setting. KisyuCode 81 and 82 turn off
 * connect info, connect-info changes, self diagnosis and capacity saving together. The system
 * diagram needs both an MSpec floor and a kisyu code from a fixed list. Each method reads the
 * attribute afresh on every call, so results follow any later update to the unit.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 室外ユニット用
	/// IUnitEnablesの実装
	/// </summary>
	internal sealed class IUnitEnablesOC : UnitEnablesBase
	{

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IUnitEnablesOC(UnitAttribute a) : base(a) { }

		/// <summary>
		/// 基本情報の接続情報は接続情報の情報に移動。
		/// [基本情報]の「接続情報」は室外ユニットでは使用不可。
		/// </summary>
		/// <returns>接続情報変更が可能時true、それ以外：false</returns>
		public override bool CanConnectInfo()
		{
			// Only the two listed codes return false. Every other value returns true, including
			// the 999 a unit keeps before it is identified.
			switch(UnitAtr.KisyuCode)
			{
				case 81:
				case 82:
					return false;

				default:
					return true;
			}
		}

		/// <summary>
		/// ステータス[個別状態]系監視可能かを返す
		/// </summary>
		/// <returns>個別状態監視可能時true、それ以外：false</returns>
		public override bool CanStatusMonitor()
		{
			return true;
		}

		/// <summary>
		/// 動作操作系が可能かを返す
		/// </summary>
		/// <returns>]動作操作系が可能時true、それ以外：false</returns> 
		public override bool CanOperate()
		{
			// The English check runs first, then the limited-unit check. Operation is allowed only
			// when neither applies.
			return English.IsEnglish ? false : UnitAtr.IsLimitedUnit() ? false : true;
		}

		/// <summary>
		/// OC用特殊運転が可能かを返す
		/// </summary>
		/// <returns>OC用特殊運転が可能時true、それ以外：false</returns>
		public override bool CanOCForceOperate()
		{
			// The result just mirrors the unit's lump-monitor capability flag.
			if (!UnitAtr.CanUseLumpMonitor)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// アクチュエータ関連操作可能かを返す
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
		/// </summary>
		/// <returns>表示可能時true、それ以外：false</returns>
		public override bool CanDispSystemDiagram()
		{
			// MSpec must be at least 4 before the kisyu list is checked. For example, MSpec 3 with
			// code 2 gives false, MSpec 4 with code 2 gives true, and MSpec 5 with code 3 gives
			// false.
			if (UnitAtr.MSpec < 4)
			{
				return false;
			}

			switch (UnitAtr.KisyuCode)
			{
				case 2:
				case 7:
				case 9:
				case 10:
				case 17:
				case 34:
				case 39:
				case 41:
				case 42:
				case 49:
				case 94:
				case 162:
				case 167:
				case 169:
				case 177:
				case 194:
				case 201:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// システム状態図タブ最上部が表示可能かを返す
		/// </summary>
		/// <returns>表示可能時true、それ以外：false</returns>
		public override bool CanSystemDiagramTop()
		{
			return true;
		}

		/// <summary>
		/// 自己診断監視可能かどうかを返す
		/// </summary>
		/// <returns>成立時true、それ以外：false</returns>
		public override bool CanSelfDiagnosisMonitor()
		{
			// This uses the same two codes as CanConnectInfo, here without the limited-unit check.
			switch (UnitAtr.KisyuCode)
			{
				case 81:
				case 82:
					return false;

				default:
					return true;
			}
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
			// A limited unit is refused before its code is looked at. Both checks must pass for a
			// true result.
			if (UnitAtr.IsLimitedUnit())
			{
				return false;
			}

			switch (UnitAtr.KisyuCode)
			{
				case 81:
				case 82:
					return false;

				default:
					return true;
			}
		}

		/// <summary>
		/// 能力保存機能が使用可能かを返す
		/// </summary>
		/// <returns>能力保存機能が使用可能：true、それ以外：false</returns>
		public override bool CanSaveCapacity()
		{
			// This follows the same two-step rule as CanChangeConnectInfo.
			if (UnitAtr.IsLimitedUnit())
			{
				return false;
			}

			switch (UnitAtr.KisyuCode)
			{
				case 81:
				case 82:
					return false;

				default:
					return true;
			}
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
