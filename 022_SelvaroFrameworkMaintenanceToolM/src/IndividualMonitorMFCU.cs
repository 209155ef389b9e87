/*
 * Gathers individual monitoring data for an FCU unit over Mnet and writes the results into
 * TargetUnit. In the Normal and Detail modes it first seeds the unit from MonitorCapacityInfo. It
 * then sends one multi-poll batch whose responses are read back by position. Each setter is
 * guarded by a response count and, for group, operation and error data, by an interface check on
 * the unit. Simple mode only reads connect info and the group number. Every path ends by marking
 * the search as completed with the mode it ran in.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 個別監視クラス デシコンFCU用
	/// </summary>
	internal class IndividualMonitorMFCU : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IndividualMonitorMFCU(UnitAttribute a)
			: base(a)
		{

		}

		/// <summary>
		/// 個別情報(未使用)
		/// </summary>
		public void IndividualMonitorSimple()
		{
			// 接続情報取得
			SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

			// システムグループ番号であることを表示
			SetGroupNoMonitor();

			// Completion is flagged as Simple even when the caller asked for that mode through
			// IndividualMonitor.
			TargetUnit.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		/// <summary>
		/// 個別情報
		/// </summary>
		/// <param name="monitorMode">監視モード</param>
		public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			// Simple mode skips the batch below entirely.
			if (monitorMode == IndividualMonitorMode.Simple)
			{
				IndividualMonitorSimple();
				return;
			}

			var connectInfo = new ConnectInfo();

			var address = TargetUnit.Address;

			// 既知の形式情報を先に反映
			var cachedTypeCode = 999;
			var cachedKisyuCode = 999;
			var cachedAttributeCode = 999;
			var cachedMailAddress = "";
			var cachedUnitType = "";
			// All five values start at 999 and are passed by reference. Whatever
			// MonitorCapacityInfo leaves in them is stored on the unit before any polling.
			TargetUnit.MonitorCapacityInfo(address, TargetUnit.AttributeCode, TargetUnit.KisyuCode, ref cachedTypeCode, ref cachedKisyuCode, ref cachedAttributeCode, ref cachedUnitType, ref cachedMailAddress);
			TargetUnit.SetUnitInformation(cachedAttributeCode, cachedKisyuCode, cachedMailAddress, "", "", cachedUnitType);

			//KisyuIdMonReq、FunctionIdentifyMonReq、ErrorHistoryMonReq
			var commandSet1 = new CommandSet();
			// The responses are read by index below: 0 kisyu, 1 group, 2 air operation, 3 error
			// history, 4 connect info. Dummy requests keep these positions when the mode or
			// connection skips a real request, so removing one would shift every later index.
			commandSet1.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
			commandSet1.Add(MnetCommandsGenerator.GroupMonReq(address));
			commandSet1.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.AirOpareteMonReq(address) : DummyMonReq());
			commandSet1.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());
			if (TargetUnit.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
			{
				// Over G50 LAN with HTTPS, connect info is read directly beforehand, and slot 4
				// becomes a dummy.
				SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
				commandSet1.Add(DummyMonReq());
			}
			else
			{
				commandSet1.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18));
			}
			var sessionInfo = MnetCommandsGenerator.PowerStatusMonReq(address);
			commandSet1.Add(sessionInfo);
			var responseCommandSet1 = MultiPolling(commandSet1);
			// Power status is taken from the request object itself, once the batch has been
			// polled.
			SetUnitPowerStatus(sessionInfo);

			// 形式分類情報応答(0)
			if (responseCommandSet1[0].ResponseCommands.Count > 0)
			{
				int attributeCode, factoryPlaceCode;
				string mailAddress, unitType;
				MnetCommandsAnalyzer.TypeMonResFcuMori(responseCommandSet1[0].ResponseCommands[0], TargetUnit.AttributeCode, out attributeCode, out mailAddress, out factoryPlaceCode, out unitType);

				TargetUnit.SetUnitInformation(attributeCode, factoryPlaceCode, mailAddress, "", "", unitType);
			}

			// 室内グループ応答(1)

			if (TargetUnit is IIndoorSeries && responseCommandSet1[1].ResponseCommands.Count > 0)
			{
				int groupNo;
				MnetCommandsAnalyzer.GroupMonRes(responseCommandSet1[1].ResponseCommands[0], out groupNo);

				((IIndoorSeries)TargetUnit).SetGroupNo(groupNo);
			}

			// 室内状態応答(2)

			if (TargetUnit is IIndoorSeries && responseCommandSet1[2].ResponseCommands.Count > 0)
			{
				int onOff, modeStatus;
				double tempAirSet;
				MnetCommandsAnalyzer.AirOpareteMonRes(responseCommandSet1[2].ResponseCommands[0], out onOff, out modeStatus, out tempAirSet);
				((IIndoorSeries)TargetUnit).SetOnOff(onOff);
				((IIndoorSeries)TargetUnit).SetMode(modeStatus);
				((IIndoorSeries)TargetUnit).SetTempAirSet(tempAirSet);
			}

			// 故障履歴応答(3)

			if (TargetUnit is IOperationStatus && responseCommandSet1[3].ResponseCommands.Count > 0)
			{
				string errorCode;
				MnetCommandsAnalyzer.ErrorHistoryMonRes(responseCommandSet1[3].ResponseCommands[0], out errorCode);

				((IOperationStatus)TargetUnit).SetErrorCode(errorCode);
			}

			// 接続情報応答(4)
			if (responseCommandSet1[4].ResponseCommands.Count > 0)
			{
				MnetCommandsAnalyzer.ConnectInfoMonRes(responseCommandSet1[4], out connectInfo);
			}

			// If neither path filled connectInfo, the unit gets the empty ConnectInfo created at
			// the start.
			TargetUnit.SetConnectInfo(connectInfo);

			//型名取得
			TargetUnit.SetUnitTypeName(TargetUnit.GetKisyuLabel(false));

			// This runs after every setter above, so completion is flagged only once all fields
			// are stored.
			TargetUnit.SetSearchCompletedStatus(monitorMode);
		}
	}
}
