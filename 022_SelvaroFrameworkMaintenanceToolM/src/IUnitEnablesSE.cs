namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// SE系UnitAttribute向け、可能な操作を動的に変化させるクラス
	/// </summary>
	internal sealed class IUnitEnablesSE : UnitEnablesBase
	{
		/// <summary>
		/// Only the four operations below are always allowed; all others fall back to
		/// UnitEnablesBase.
		/// </summary>
		internal IUnitEnablesSE(UnitAttribute a)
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
		/// 強制運転操作は可能か
		/// </summary>
		public override bool CanOperate()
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
		/// 接続情報変更は可能か
		/// </summary>
		public override bool CanChangeConnectInfo()
		{
			// 常に可能
			return true;
		}
		#endregion
	}
}
