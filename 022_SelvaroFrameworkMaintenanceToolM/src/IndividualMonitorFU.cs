/*
 * Polls one unit through the Mnet command layer and writes the decoded replies into its
 * UnitAttribute. Simple mode refreshes capacity, connect info, operation status, group number and
 * branch number through base helpers. The other modes first poll function identification, then
 * send one batch to MultiPolling and read each reply by its fixed index. Detail mode fills slots 2
 * to 6 with error history, operation, mode and temperature requests, and other modes put dummies
 * there. Every path ends with SetSearchCompletedStatus for the mode that ran.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// StepⅡ4E室外機・GRリモコン個別監視制御クラス
	/// </summary>
	internal class IndividualMonitorFU : IndividualMonitorBase, IIndividualMonitor
	{
		#region 生成 Generation method

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal IndividualMonitorFU(UnitAttribute a) : base(a) { }

		#endregion
		
		#region public method

		/// <summary> パトロール監視 </summary>
		public void IndividualMonitorSimple()
		{
			// Only attributes that implement IOperationStatus get their capacity refreshed here;
			// any other attribute skips straight to the connect-info step.
			var operationStatusUnit = _mtUnitAttr as IOperationStatus;
			if (operationStatusUnit != null)
			{
				this.SetCapacity2108Monitor("");
				var funcIdentify = MnetCommandsGenerator.FunctionIdentifyMonReq(_mtUnitAttr.Address);
				// The reply is parsed only when Polling reports success, so a failed poll leaves
				// the capacity untouched.
				if (_mtUnitAttr.MainteToolNetLibrary.MonManager.Polling(funcIdentify))
				{
					MnetCommandsAnalyzer.FunctionIdentifyMonResModel funcIdentifyMonResModel;
					MnetCommandsAnalyzer.FunctionIdentifyMonRes(
						funcIdentify.ResponseCommands[0], _mtUnitAttr.AttributeCode, _mtUnitAttr.KisyuCode, _mtUnitAttr.TypeCode,
						_mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice, out funcIdentifyMonResModel);
					// Units that support the traffic-reduction command skip this extra capacity
					// read.
					if (!funcIdentifyMonResModel.IsTrafficReductionCommandSupport)///伝送量軽減不可能機種判定
					{
						// These placeholders go in by ref only to satisfy MonitorCapacityInfo;
						// only capacity is written back to the unit.
						int capacityHit = 999;
						int unitCapacityClassCode = 999;
						string kikoKikaku = "";
						string kantenToName = "";
						// Seeding with the current capacity means the old value is written back
						// when MonitorCapacityInfo leaves it unchanged.
						int capacity = operationStatusUnit.Capacity;
						_mtUnitAttr.MonitorCapacityInfo(_mtUnitAttr.Address, _mtUnitAttr.AttributeCode, _mtUnitAttr.KisyuCode,
														   ref capacity, ref capacityHit, ref unitCapacityClassCode,
														   ref kantenToName, ref kikoKikaku);
						operationStatusUnit.SetCapacity(capacity);
					}
				}
			}
			SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._2);
			this.SetOperationStatus3511Monitor();
			this.SetGroupNoMonitor();
			this.SetBranchNoMonitor();

			// Marks the simple search as done once every refresh above has run.
			_mtUnitAttr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		/// <summary> 運転状態させをする </summary>
		public override void UpdateUnitOperationStatus()
		{
			// Refreshes only the operation status, which is lighter than a full IndividualMonitor
			// pass.
			this.SetOperationStatus3511Monitor();
		}

		/// <summary>
		///     詳細監視の場合は監視制御クラスが持っているメソッドの返答電文からデータを取得してTH4にデータを設定する。
		///     FU系ユニット対応済み
		/// </summary>
		/// <param name="monitorMode">監視モード</param>
		public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			// Simple mode goes to the lighter routine and skips the batch below.
			if(monitorMode == IndividualMonitorMode.Simple)
			{
				this.IndividualMonitorSimple();
				return ;
			}
			// The 999 and empty defaults stay in place for every slot whose request gets no reply.
			int groupNo = 999;
			int bunkiNo = 999;
			string uname = "";
			int typeNameBcdCodeHigh = 999;
			int typeNameBcdCodeLow; int operationFlag;
			int mode = 999;
			double tempAirIntake = 999; double tempAirSet = 999; double tempObjSub;
			// These start from the attribute's current values, so SetUnitInformation writes them
			// back unchanged when no later step updates them.
			int onNewTypeCode = _mtUnitAttr.TypeCode;
			string onSoftwareVer = _mtUnitAttr.SoftwareVersion;
			string onSubSoftwareVer = _mtUnitAttr.SubSoftwareVersion;
			int capacity = 999;
			int maxCapa;
			int mSpec = _mtUnitAttr.MSpec;
			string unitType = _mtUnitAttr.UnitType;
			ConnectInfo connectInfo = new ConnectInfo();
			UpdateOperationStatus.OperationStatus operationStatus;

			int address = _mtUnitAttr.Address;
			var funcIdentifyMonReq = MnetCommandsGenerator.FunctionIdentifyMonReq(address);
			MnetCommandsAnalyzer.FunctionIdentifyMonResModel funcIdentifyMonResModel;
			// Function identification is polled on its own before the batch, because its
			// traffic-reduction flag decides whether slot 9 holds a type request.
			MnetCommandsAnalyzer.FunctionIdentifyMonRes(
				_mtUnitAttr.MainteToolNetLibrary.MonManager.Polling(funcIdentifyMonReq.RequestCommand, funcIdentifyMonReq.SendAddress, funcIdentifyMonReq.IsVirtualCommand),
				_mtUnitAttr.AttributeCode, _mtUnitAttr.KisyuCode, _mtUnitAttr.TypeCode, _mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice,
				out funcIdentifyMonResModel);
			CommandSet cmds = new CommandSet();
			cmds.Add(MnetCommandsGenerator.GroupMonReq(address));
			cmds.Add(MnetCommandsGenerator.BunkiMonReq(address));
			// A dummy request in non-detail modes keeps slots 2 to 6 in place, so the fixed
			// resCmds indices below stay valid in every mode.
			cmds.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : this.DummyMonReq());
			cmds.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.OperationMonReq(address) : this.DummyMonReq());
			cmds.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ModeMonReq(address) : this.DummyMonReq());
			cmds.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.TempAirMonReq(address) : this.DummyMonReq());
			cmds.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.TempObjMon(address) : this.DummyMonReq());
			cmds.Add(MnetCommandsGenerator.CapacityMonReq(address));
			cmds.Add(MnetCommandsGenerator.OperationStatusMonReq(address));
			// The type request only goes in when traffic reduction is supported. The later read of
			// index 9 is guarded by the same flag.
			if (funcIdentifyMonResModel.IsTrafficReductionCommandSupport)
			{
				cmds.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
			}
			// The power-status request is kept in a variable and read through that reference after
			// polling, so its shifting position in the batch does not matter.
			var unitPowerStatusMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
			cmds.Add(unitPowerStatusMonReq);

			var connectInfoCmd = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
			var connectInfoGMonReq = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
			// Under G50 LAN with HTTPS, connect info comes from the base helper, and no
			// connect-info request joins the batch.
			if (_mtUnitAttr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
			{
				this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);
			}
			else if (_mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
			{
				// Under G50 two identical single-response connect-info requests are sent; a
				// differing second reply is merged further down.
				connectInfoCmd.IsMultiResponse = false; cmds.Add(connectInfoCmd);
				connectInfoGMonReq.IsMultiResponse = false;
				cmds.Add(connectInfoGMonReq);
			}
			else
				cmds.Add(connectInfoCmd);

			// Results come back in the order the requests were added, so index 0 is group, 1 is
			// branch, and so on up to 8 for operation status.
			var resCmds = MultiPolling(cmds);
			this.SetUnitPowerStatus(unitPowerStatusMonReq);

			if (resCmds[0].HasResponse())
			{
				MnetCommandsAnalyzer.GroupMonRes(resCmds[0].ResponseCommands[0], out groupNo);
			}
			if (resCmds[1].HasResponse())
			{
				MnetCommandsAnalyzer.BunkiMonRes(resCmds[1].ResponseCommands[0], out bunkiNo);
			}
			if (resCmds[2].HasResponse())
			{
				MnetCommandsAnalyzer.ErrorHistoryMonRes(resCmds[2].ResponseCommands[0], out uname);
			}
			if (resCmds[3].HasResponse())
			{
				MnetCommandsAnalyzer.OperationMonRes(resCmds[3].ResponseCommands[0], out typeNameBcdCodeHigh, out typeNameBcdCodeLow, out operationFlag);
			}
			if (resCmds[4].HasResponse())
			{
				MnetCommandsAnalyzer.ModeMonRes(resCmds[4].ResponseCommands[0], out mode);
			}
			if (resCmds[5].HasResponse())
			{
				MnetCommandsAnalyzer.TempAirMonRes(resCmds[5].ResponseCommands[0], out tempAirIntake);
			}
			if (resCmds[6].HasResponse())
			{
				MnetCommandsAnalyzer.TempObjMonRes(resCmds[6].ResponseCommands[0], out tempAirSet, out tempObjSub);
			}
			if (resCmds[7].HasResponse())
			{
				// Capacity is decoded using the attribute and factory-place codes, with an empty
				// string passed for the third argument.
				MnetCommandsAnalyzer.CapacityMonRes(resCmds[7].ResponseCommands[0], _mtUnitAttr.AttributeCode, _mtUnitAttr.FactoryPlaceCode, "", out capacity);
			}
			if (resCmds[8].HasResponse())
			{
				MnetCommandsAnalyzer.OperationStatusMonRes(resCmds[8].ResponseCommands[0], out operationStatus);
			}
			else
			{
				// No reply means the unit is recorded as Unsupported rather than keeping an
				// unassigned status.
				operationStatus = UpdateOperationStatus.OperationStatus.Unsupported ;
			}
			if (funcIdentifyMonResModel.IsTrafficReductionCommandSupport)
			{
				if (resCmds[9].HasResponse())
				{
					MnetCommandsAnalyzer.TypeMonRes(resCmds[9].ResponseCommands[0], _mtUnitAttr.KisyuCode, out onNewTypeCode, out onSoftwareVer, out onSubSoftwareVer, out maxCapa, out mSpec, out unitType);
				}
			}
			else
			{
				// Without traffic reduction, capacity, spec, type code, unit type and software
				// version come from MonitorCapacityInfo, starting from the current values.
				_mtUnitAttr.MonitorCapacityInfo(address, _mtUnitAttr.AttributeCode, _mtUnitAttr.KisyuCode, ref capacity, ref mSpec, ref onNewTypeCode, ref unitType, ref onSoftwareVer);
			}

			if (connectInfoCmd.HasResponse())
			{
				// Under G50 the second reply is appended only when it differs from the first, so
				// ConnectInfoMonRes parses both without a duplicate.
				if (_mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 && connectInfoGMonReq.HasResponse() &&
					connectInfoCmd.ResponseCommands[0] != connectInfoGMonReq.ResponseCommands[0])
					connectInfoCmd.ResponseCommands.Add(connectInfoGMonReq.ResponseCommands[0]);
				MnetCommandsAnalyzer.ConnectInfoMonRes(connectInfoCmd, out connectInfo);
			}

			//点検で使用する通信世代を設定する
			_mtUnitAttr.SetUnitInformation(onNewTypeCode, mSpec, onSoftwareVer, onSubSoftwareVer, "", unitType);
			// Indoor fields are set only for attributes that implement IIndoorSeries; on/off is
			// always written as 999 here.
			if (_mtUnitAttr as IIndoorSeries != null)
			{
				IIndoorSeries indoor = (IIndoorSeries)_mtUnitAttr;
				indoor.SetGroupNo(groupNo);
				indoor.SetBranchNo(bunkiNo);
				indoor.SetTempAirIntake(tempAirIntake);
				indoor.SetTempAirSet(tempAirSet);
				indoor.SetOnOff(999);
				indoor.SetMode((mode));
			}
			// Capacity, operation status and error history code go only to attributes that
			// implement IOperationStatus.
			if (_mtUnitAttr as IOperationStatus != null)
			{
				IOperationStatus model = (IOperationStatus)_mtUnitAttr;
				model.SetCapacity(capacity);
				model.SetOperationStatus(operationStatus);
				model.SetErrorCode(uname);
			}

			// The generation is reset to 0.0 and raised to 3.0 only for units with
			// traffic-reduction support.
			_mtUnitAttr.SetMonitorCommGeneration(0.0f);
			if (funcIdentifyMonResModel.IsTrafficReductionCommandSupport)
				_mtUnitAttr.SetMonitorCommGeneration(3.0f);

			_mtUnitAttr.SetConnectInfo(connectInfo);
			_mtUnitAttr.MonitorUnitIdentificationInfo(funcIdentifyMonResModel.HasUnitIdentificationFunction);
			// The type name is fetched only while empty. It is queried only when lump monitoring
			// and individual identification response are both possible; otherwise an empty name is
			// stored.
			if (string.IsNullOrEmpty(_mtUnitAttr.UnitTypeName))
			{
				string detailInfoUnitTypeName = "";
				if (funcIdentifyMonResModel.CanLumpMonitor && funcIdentifyMonResModel.CanIdentificationIndividualResponse)
				{
					detailInfoUnitTypeName = _mtUnitAttr.MonitorUnitTypeName(address);
				}
				_mtUnitAttr.SetUnitTypeName(detailInfoUnitTypeName);
			}
			_mtUnitAttr.SetCanLumpMonitor(funcIdentifyMonResModel.CanLumpMonitor, funcIdentifyMonResModel.CanIdentificationIndividualResponse);
			// Records completion for the mode actually run, Normal or Detail.
			_mtUnitAttr.SetSearchCompletedStatus(monitorMode);
		}
		#endregion

	}
}
