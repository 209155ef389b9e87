/*
 * Gathers individual monitoring data for a remote controller over Mnet. It sends kisyu,
 * connect-info and power requests in one batch and reads the responses by position. The results
 * are stored on TargetUnit, and the type name is set from the kisyu label. Simple mode only reads
 * connect info. Both paths end by marking the search complete.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 個別監視クラス リモコン用
	/// 391E0版との変更部分
	/// </summary>
	internal class IndividualMonitorRC : IndividualMonitorBase, IIndividualMonitor
	{
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IndividualMonitorRC(UnitAttribute a) : base(a) { }


		/// <summary>
		/// 個別情報(未使用)
		/// </summary>
		public void IndividualMonitorSimple()
		{
			// 接続情報取得
			SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

			// The completion mode is Simple whichever entry point led here.
			TargetUnit.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}


		/// <summary>
		/// 個別情報
		/// </summary>
		/// <param name="monitorMode">監視モード</param>
		public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			if (monitorMode == IndividualMonitorMode.Simple)
			{
				IndividualMonitorSimple();
				return;
			}

			ConnectInfo connectInfo = new ConnectInfo();
			var address = TargetUnit.Address;

			CommandSet commandSet1 = new CommandSet();
			commandSet1.Add(MnetCommandsGenerator.KisyuIdMonReq(address));

			// With G50 LAN over HTTPS, connect info is read directly first. Slot 1 then holds a
			// dummy so the indexes stay fixed.
			if (TargetUnit.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
			{
				SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
				commandSet1.Add(DummyMonReq());
			}
			else
			{
				commandSet1.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18));
			}

			var sessionInfo = MnetCommandsGenerator.PowerStatusMonReq(address);
			commandSet1.Add(sessionInfo);

			// Slots are 0 kisyu, 1 connect info or dummy, 2 power status.
			var responseCommandSet1 = MultiPolling(commandSet1);

			SetUnitPowerStatus(sessionInfo);

			//機種種族コード、機種コード 応答
			if (responseCommandSet1[0].ResponseCommands.Count > 0)
			{
				int typeCode;
				string software, subSoftware;
				int kisyuCode, factoryCode;
				string unitType;

				// The SC parser fills software versions that are stored alongside the type and
				// factory codes.
				MnetCommandsAnalyzer.TypeMonSCRes(responseCommandSet1[0].ResponseCommands[0], TargetUnit.AttributeCode, out typeCode, out software, out subSoftware, out kisyuCode, out factoryCode, out unitType);

				TargetUnit.SetUnitInformation(typeCode, factoryCode, software, subSoftware, "", unitType);
			}

			if (responseCommandSet1[1].ResponseCommands.Count > 0)
			{
				MnetCommandsAnalyzer.ConnectInfoMonRes(responseCommandSet1[1], out connectInfo);
			}

			// An empty ConnectInfo is stored if no path filled one.
			TargetUnit.SetConnectInfo(connectInfo);

			//型名取得
			TargetUnit.SetUnitTypeName(TargetUnit.GetKisyuLabel(false));

			TargetUnit.SetSearchCompletedStatus(monitorMode);
		}
	}
}
