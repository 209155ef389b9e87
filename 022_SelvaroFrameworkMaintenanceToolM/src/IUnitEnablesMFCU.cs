namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// FCU用
	/// IUnitEnablesの実装
	/// </summary>
	internal sealed class IUnitEnablesMFCU : UnitEnablesBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IUnitEnablesMFCU(UnitAttribute a) : base(a) { }


		/// <summary>
		/// ステータス[個別状態]系監視可能かを返す
		/// </summary>
		/// <returns>個別状態監視可能時true、それ以外：false</returns>
		public override bool CanStatusMonitor()
		{
			// This unit kind supports status monitoring, operation, error history and connection
			// info change without conditions.
			return true;
		}

		/// <summary>
		/// 動作操作系が可能かを返す
		/// </summary>
		/// <returns>]動作操作系が可能時true、それ以外：false</returns> 
		public override bool CanOperate()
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
		/// 接続情報変更が可能かを返す
		/// </summary>
		/// <returns>接続情報変更が可能時true、それ以外：false</returns>
		public override bool CanChangeConnectInfo()
		{
			return true;
		}
	}
}
