/*
 * Reads an SO unit's connection info and power status in one MultiPolling batch, then stores them
 * with the type name and marks the search complete. Simple mode reads connection info through the
 * base helper only. Over G50 LAN with HTTPS, the connection info is read directly and a dummy
 * request takes index 0 of the batch.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 第３世代ユニットのモニタリング情報クラスです。
	/// </summary>
	internal class IndividualMonitorSO : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a">単体取得対象のUnitAttributeクラス</param>
		internal IndividualMonitorSO(UnitAttribute a)
			: base(a)
		{
		}

		public void IndividualMonitorSimple()
		{
			this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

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

			ConnectInfo connectInfo = new ConnectInfo();

			int adrs = _unitAtr.Address;

			CommandSet commandSet = new CommandSet();

			if (_unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
			{
				this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
				commandSet.Add(DummyMonReq());
			}
			else
			{
				commandSet.Add(MnetCommandsGenerator.ConnectInfoMonReq(adrs, MnetCommandsGenerator.RcvMax._18));
			}

			SessionInfo monReqPowerStatus = MnetCommandsGenerator.PowerStatusMonReq(adrs);
			commandSet.Add(monReqPowerStatus);

			CommandSet resComSet = MultiPolling(commandSet);

			SetUnitPowerStatus(monReqPowerStatus);

			// 接続情報のレスポンスデータ抽出を行う
			if (resComSet[0].ResponseCommands.Count > 0)
			{
				// When index 0 has no response, the connectInfo already held is passed on
				// unchanged to the next step.
				MnetCommandsAnalyzer.ConnectInfoMonRes(resComSet[0], out connectInfo);
			}

			// Runs even when there is no response, so in the non-HTTPS case an earlier value on
			// the attribute is replaced by a default ConnectInfo.
			_unitAtr.SetConnectInfo(connectInfo);

			_unitAtr.SetUnitTypeName(_unitAtr.GetKisyuLabel(false));

			_unitAtr.SetSearchCompletedStatus(monitorMode);
		}
	}
}
