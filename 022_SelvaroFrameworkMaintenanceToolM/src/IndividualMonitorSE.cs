/*
 * Polls an SE unit with a debug-data request and a power-status request. It then stores the parsed
 * software revisions, capacity and type name on its attribute and marks the search complete.
 * Simple mode runs only the base capacity helper.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 第３世代ユニットのモニタリング情報クラスです。
	/// </summary>
	internal class IndividualMonitorSE : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a">単体取得対象のUnitAttributeクラス</param>
		internal IndividualMonitorSE(UnitAttribute a)
			: base(a)
		{
		}

		public void IndividualMonitorSimple()
		{
			this.SetCapacity397FMonitor();

			_unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		public void IndividualMonitor(
			IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			if (monitorMode == IndividualMonitorMode.Simple)
			{
				IndividualMonitorSimple();
				return;
			}

			int adrs = _unitAtr.Address;

			CommandSet commandSet = new CommandSet();

			// This request is index 0, and resComSet[0] below relies on that position.
			commandSet.Add(MnetCommandsGenerator.DebugDataMonReq(adrs));

			SessionInfo monReqPowerStatus = MnetCommandsGenerator.PowerStatusMonReq(adrs);
			commandSet.Add(monReqPowerStatus);

			CommandSet resComSet = MultiPolling(commandSet);

			SetUnitPowerStatus(monReqPowerStatus);

			// ソフトウェアバージョンモニタのレスポンスデータ抽出
			if (resComSet[0].ResponseCommands.Count > 0)
			{
				string fanSWVersion;

				int cap;
				string otherSWRev;

				MnetCommandsAnalyzer.DebugDataMonResFan(resComSet[0].ResponseCommands[0],
					out fanSWVersion,
					out cap,
					out otherSWRev);

				// Status codes are fixed at 999. otherSWRev goes into the software-version slot
				// and the fan version into the last argument.
				_unitAtr.SetUnitInformation(999, 999, otherSWRev, "", "", fanSWVersion);
				if (_unitAtr is IOperationStatus) ((IOperationStatus)_unitAtr).SetCapacity(cap);
			}

			_unitAtr.SetUnitTypeName(_unitAtr.GetKisyuLabel(false));

			_unitAtr.SetSearchCompletedStatus(monitorMode);
		}
	}
}
