/*
 * Reports which maintenance operations an SC unit supports. Status monitor and error history are
 * always allowed. Self-diagnosis and memory monitor are allowed only when TypeCode is 1 and
 * KisyuCode is 17 or 86. Every other check falls back to the base class.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// SC系UnitAttribute向け、可能な操作を動的に変化させるクラス
	/// </summary>
	internal sealed class IUnitEnablesSC : UnitEnablesBase
	{
		internal IUnitEnablesSC(UnitAttribute a)
			: base(a) { }


		#region サポート・不具合の可否               ---------------------------->
		/// <summary>
		/// ステータスモニタは可能か
		/// </summary>
		public override bool CanStatusMonitor()
		{
			// 常に可能
			return true;
		}

		/// <summary>
		/// 異常履歴は可能か
		/// </summary>
		public override bool CanErrorHistory()
		{
			// 常に可能
			return true;
		}

		/// <summary>
		/// 不具合自己診断モニタは可能か
		/// </summary>
		public override bool CanSelfDiagnosisMonitor()
		{
			// Both fields must match: TypeCode 1 with KisyuCode 17 returns true here, while
			// TypeCode 2 with KisyuCode 17 fails both checks and reaches false.
			if (UnitAtr.TypeCode == 1 &&
				UnitAtr.KisyuCode == 17)
			{
				return true;
			}

			if (UnitAtr.TypeCode == 1 &&
				UnitAtr.KisyuCode == 86)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 項目メモリモニタは可能か
		/// </summary>
		public override bool CanMemoryMonitor()
		{
			// Uses the same two code pairs as CanSelfDiagnosisMonitor, so changing one list
			// without the other makes the two operations disagree.
			if (UnitAtr.TypeCode == 1 &&
				UnitAtr.KisyuCode == 17)
			{
				return true;
			}

			if (UnitAtr.TypeCode == 1 &&
				UnitAtr.KisyuCode == 86)
			{
				return true;
			}

			return false;
		}
		#endregion
	}
}
