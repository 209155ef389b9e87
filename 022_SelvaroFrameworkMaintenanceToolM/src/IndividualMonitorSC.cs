/*
 * Reads an SC unit's model, software version, connection info and power status and writes them to
 * its attribute. When the tool connects through a G50 and the unit sits at the G50's own M-NET
 * address, no request is sent. In that case, if the G50 reports CMS-RMD-J, fixed codes and a
 * version built from the G50 data are stored. Otherwise the method polls a batch of model-ID,
 * connection-info and power-status requests and reads the responses by position. Both paths end by
 * setting the type name and marking the search complete.
 */
using System;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 第３世代ユニットのモニタリング情報クラスです。
	/// </summary>
	internal class IndividualMonitorSC : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a">単体取得対象のUnitAttributeクラス</param>
		internal IndividualMonitorSC(UnitAttribute a)
			: base(a)
		{
		}

		public void IndividualMonitorSimple()
		{
			// Simple mode skips polling and fills capacity and connection info through the
			// base-class helpers before marking completion.
			this.SetCapacity397EF0Monitor(false, true);
			this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

			_unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		// [V3.3 LIFE MONITOR] G50単体時は何もしない
		public override void UpdateUnitPowerStatus()
		{
			// Skips the base power-status update for the G50's own address, which matches the
			// branch in IndividualMonitor that sends no requests for that unit.
			if ((_unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50) &&
				(_unitAtr.Address == _unitAtr.MainteToolNetLibrary.MonManager.SelfMnetAddress))
			{
				return;
			}
			base.UpdateUnitPowerStatus();
		}

		public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			ConnectInfo connectInfo = new ConnectInfo();

			int adrs = _unitAtr.Address;

			// [V3.2.0] 他型ちがいの影響を排除する為自機分岐らしいユニットを対象にしている.
			if ((_unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50) &&
				(_unitAtr.Address == _unitAtr.MainteToolNetLibrary.MonManager.SelfMnetAddress))
			{
				UnitAttributeSC unitAtrSC = (UnitAttributeSC)_unitAtr;
				string selfBranchModel = _unitAtr.MainteToolNetLibrary.G50SystemData.Model;
				// Conversion.Val reads the leading number of the version text. For example, "1.23"
				// gives 123.0, which rounds to 123, formats as "0123", then pads to "012300".
				string selfBranchVersion = ((int)Math.Round(Conversion.Val(_unitAtr.MainteToolNetLibrary.G50SystemData.Version) * 100.0)).ToString("D4").PadRight(6, '0');
				// Any other G50 model leaves the attribute's codes and information untouched on
				// this path.
				if (unitAtrSC.IsModel_CMSRMDJ(selfBranchModel))
				{
					_unitAtr.SetUnitAttributeCode(_unitAtr.Address, 0x7F, 0x60, 0x02);
					_unitAtr.SetUnitInformation(231, 4, selfBranchVersion, "", "", "");
				}
			}
			else
			{
				// Simple mode is honoured only outside the G50 self-address branch.
				if (monitorMode == IndividualMonitorMode.Simple)
				{
					IndividualMonitorSimple();
					return;
				}

				CommandSet commandSet = new CommandSet();

				// This request is index 0 of the batch, and resComSet[0] below depends on that
				// order.
				commandSet.Add(MnetCommandsGenerator.KisyuIdMonReq(adrs));

				// Over G50 LAN with HTTPS, connection info is read directly and a dummy request
				// fills index 1, so the response indices match in both branches.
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

				// Reads the power-status response through its session object rather than an index,
				// so it does not depend on batch order.
				SetUnitPowerStatus(monReqPowerStatus);

				// ソフトウェアバージョンモニタのレスポンスデータ抽出
				if (resComSet[0].ResponseCommands.Count > 0)
				{
					int statusMonStatusCode;

					string statusMonSwVersion;

					string statusMonSwSubVersion;

					int memStatusCode;

					int cap;
					string nameplateReservationModel;

					// TypeMonSCRes fills all six outputs from the first response to the model-ID
					// request.
					MnetCommandsAnalyzer.TypeMonSCRes(resComSet[0].ResponseCommands[0],
					_unitAtr.AttributeCode,
					out statusMonStatusCode,
					out statusMonSwVersion,
					out statusMonSwSubVersion,
					out cap,
					out memStatusCode,
					out nameplateReservationModel);

					_unitAtr.SetUnitInformation(statusMonStatusCode,
						memStatusCode,
						statusMonSwVersion,
						statusMonSwSubVersion,
						"",
						nameplateReservationModel);
					// Capacity is stored only when the attribute implements IOperationStatus.
					if (_unitAtr is IOperationStatus)
					{
						((IOperationStatus)_unitAtr).SetCapacity(cap);
					}
				}

				// 接続情報のレスポンスデータ抽出を行う
				if (resComSet[1].HasResponse())
				{
					// When index 1 has no response, the connectInfo already held is stored
					// unchanged; that is either a new instance or the value read directly over
					// HTTPS.
					MnetCommandsAnalyzer.ConnectInfoMonRes(resComSet[1], out connectInfo);
				}

				_unitAtr.SetConnectInfo(connectInfo);

			}
			// Runs on both paths, so a G50 self unit also gets a label built from whatever codes
			// it now holds.
			_unitAtr.SetUnitTypeName(_unitAtr.GetKisyuLabel(false));

			_unitAtr.SetSearchCompletedStatus(monitorMode);
		}
	}
}
