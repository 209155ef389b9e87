namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// SO系UnitAttribute向け、可能な操作を動的に変化させるクラス
	/// </summary>
	internal sealed class IUnitEnablesSO : UnitEnablesBase
	{
		/// <summary>
		/// Only error history and connect-info change are forced on; all else comes from
		/// UnitEnablesBase.
		/// </summary>
		internal IUnitEnablesSO(UnitAttribute a)
			: base(a) { }


		#region サポート・不具合の可否               ---------------------------->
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
