namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 未判別用　監視しないので空実装
	/// </summary>
	internal class IndividualMonitorNONE : IIndividualMonitor
	{
		/// <summary>
		/// 個別情報
		/// </summary>
		/// <param name="monitorMode">監視モード</param>
		public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal) { }
		
		/// <summary>
		/// 個別情報(未使用)
		/// </summary>
		public void IndividualMonitorSimple() { }

		/// <summary>
		/// 個別運転部分更新
		/// </summary>
		public void UpdateUnitOperationStatus() { }

		/// <summary>
		/// 個別電源部分更新
		/// </summary>
		public void UpdateUnitPowerStatus() { }
	}
}
