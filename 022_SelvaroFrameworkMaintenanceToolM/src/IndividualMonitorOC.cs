/*
 * Gathers individual monitoring data for an outdoor unit over Mnet and stores it on TargetUnit.
 * The full path sends a batch of type, error-history, function-identify and power requests, read
 * by position. It then polls connect info. Next it either refills the codes through
 * MonitorCapacityInfo or polls operation status, depending on the kisyu code just received. Parsed
 * values start as 999 or empty sentinels, so they survive when a reply is missing. The Simple path
 * and partial updates read capacity and operation status through SetCapacity397EF0Monitor.
 * SetOperationStatusMonitor then decides whether the unit supports operation status at all.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// 個別監視クラス デシコンOC用
	/// 391E0版との変更部分
	/// </summary>
	internal class IndividualMonitorOC : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IndividualMonitorOC(UnitAttribute a) : base(a) { }

		/// <summary>
		/// 個別情報(未使用)
		/// </summary>
		public void IndividualMonitorSimple()
		{
			int capacity, operationStatus;
			string kisyuCode;
			// The operationStatus value returned here is what SetOperationStatusMonitor uses to
			// decide M3 support.
			SetCapacity397EF0Monitor(true, true, out capacity, out operationStatus, out kisyuCode);

			// Units whose AttributeCode is 155 request connect info with RcvMax._2. All others use
			// RcvMax._18.
			if (TargetUnit.AttributeCode == 155)
			{
				SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._2);
			}
			else
			{
				SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
			}

			SetOperationStatusMonitor(operationStatus);

			TargetUnit.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		/// <summary>
		/// 個別部分更新運転状態
		/// </summary>
		public override void UpdateUnitOperationStatus()
		{
			int capacity, operationStatus;
			string kisyuCode;
			SetCapacity397EF0Monitor(true, true, out capacity, out operationStatus, out kisyuCode);
			SetOperationStatusMonitor(operationStatus);
		}

		/// <summary>
		/// 運転状態を監視する
		/// M3未満のユニットは運転状態非対応とする
		/// </summary>
		/// <param name="operationStatus">判定に用いる値</param>
		private void SetOperationStatusMonitor(int operationStatus)
		{
			// A unit that is not under M3 has its status polled through the 397E80 monitor. A unit
			// under M3 is marked Unsupported, but only when TargetUnit implements
			// IOperationStatus.
			if (!UnitAttribute.IsUnderM3Unit(operationStatus))
			{
				SetOperationStatus397E80Monitor();
				return;
			}

			IOperationStatus action = TargetUnit as IOperationStatus;
			if (action != null)
			{
				action.SetOperationStatus(UpdateOperationStatus.OperationStatus.Unsupported);
			}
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

			//各変数は初期値を設定
			var attributeCode = 999;
			var typeCode = 999;
			var kisyuCode = 999;
			var mailAddress = "";
			var scale = "";
			var unitType = "";
			var errorCode1 = "";
			var commandSet1 = new CommandSet();
			var connectInfo = new ConnectInfo();
			var typeMonRes = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
			string unitTypeName = null;
			UpdateOperationStatus.OperationStatus updateOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;

			var address = TargetUnit.Address;

			//KisyuIdMonReq、FunctionIdentifyMonReq、ErrorHistoryMonReq同時送信
			commandSet1.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
			commandSet1.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());//KisyuIdMonへの返答の次に返される故障履歴応答を切り捨てる
			// Slot order is 0 type, 1 error history or dummy, 2 function identify, 3 power. The
			// index reads below depend on it.
			commandSet1.Add(MnetCommandsGenerator.FunctionIdentifyMonReq(address));
			var sessionInfo = MnetCommandsGenerator.PowerStatusMonReq(address);
			commandSet1.Add(sessionInfo);
			var responseCommandSet1 = MultiPolling(commandSet1);
			SetUnitPowerStatus(sessionInfo);

			// 形式分類情報応答(0)
			if (responseCommandSet1[0].HasResponse())
			{
				MnetCommandsAnalyzer.TypeMonRes(responseCommandSet1[0].ResponseCommands[0], TargetUnit.KisyuCode, out attributeCode, out mailAddress, out scale, out typeCode, out kisyuCode, out unitType);
			}

			//故障履歴応答(1)
			if (responseCommandSet1[1].HasResponse())
			{
				MnetCommandsAnalyzer.ErrorHistoryMonRes(responseCommandSet1[1].ResponseCommands[0], out errorCode1);
			}

			// [形式分類情報応答]の返答をもとに、[機能識別応答]を解析する
			if (responseCommandSet1[2].HasResponse())
			{
				// The attributeCode parsed from slot 0 is passed in here, so slot 0 must be read
				// first.
				MnetCommandsAnalyzer.FunctionIdentifyMonRes(responseCommandSet1[2].ResponseCommands[0], TargetUnit.AttributeCode, TargetUnit.KisyuCode, attributeCode, TargetUnit.MainteToolNetLibrary.OpeMode.ConnectDevice, out typeMonRes);

				// This applies only in develop builds. For example, attributeCode 0xFF with an
				// expansion code of 0x1234 becomes 0x1234. An expansion code of 0 or 0xFFFF leaves
				// 0xFF in place.
				if (Options.IsDevelop && attributeCode == 0xFF && typeMonRes.HasExpansionTypeCode && typeMonRes.ExpansionTypeCode != 0 && typeMonRes.ExpansionTypeCode != 0xFFFF)
				{
					attributeCode = typeMonRes.ExpansionTypeCode;
				}
			}

			//接続情報応答
			var responseCommandSet2 = MultiPolling(new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18)));
			if (responseCommandSet2[0].HasResponse())
			{
				MnetCommandsAnalyzer.ConnectInfoMonRes(responseCommandSet2[0], out connectInfo);
			}

			// 能力
			if (kisyuCode >= 999 || kisyuCode < 4)
			{
				// If the kisyu code is still 999 or below 4, the codes are refilled by reference
				// from the capacity query. In that case updateOperationStatus stays Unsupported.
				TargetUnit.MonitorCapacityInfo(address, TargetUnit.AttributeCode, TargetUnit.KisyuCode, ref typeCode, ref kisyuCode, ref attributeCode, ref unitType, ref mailAddress);
			}
			else
			{
				//OperationStatus
				var responseCommandSet = MultiPolling(new CommandSet(MnetCommandsGenerator.OperationStatusOCMonReq(address)));
				// Operation status is polled only for kisyu codes from 4 up to 998.
				if (responseCommandSet[0].HasResponse())
				{
					MnetCommandsAnalyzer.OperationStatusOCMonRes(responseCommandSet[0].ResponseCommands[0], out updateOperationStatus);
				}
			}

			TargetUnit.SetUnitInformation(attributeCode, kisyuCode, mailAddress, scale, "", unitType);
			TargetUnit.SetConnectInfo(connectInfo);

			// If slot 2 had no reply, these flags come from the default model created at the
			// start.
			TargetUnit.SetCanLumpMonitor(typeMonRes.CanLumpMonitor, typeMonRes.CanIdentificationIndividualResponse);

			//***ここから機種亜型ごとの処理***
			IOperationStatus _action = TargetUnit as IOperationStatus;
			if (_action != null)
			{
				_action.SetCapacity(typeCode);
				_action.SetErrorCode(errorCode1);
				_action.SetPreErrorDataNum(typeMonRes.PreErrorDataCount);

				//運転状態
				_action.SetOperationStatus(updateOperationStatus);
			}

			TargetUnit.MonitorUnitIdentificationInfo(typeMonRes.HasUnitIdentificationFunction);

			//型名取得
			if (string.IsNullOrEmpty(TargetUnit.UnitTypeName))
			{
				if (Options.IsPeltetixOemEdition)
				{
					unitTypeName = TargetUnit.GetKisyuLabel(false);
				}
				else
				{
					// The unit is asked for its type name only when it supports lump monitoring
					// and either answers individually or is reached through G50.
					if (typeMonRes.CanLumpMonitor && (typeMonRes.CanIdentificationIndividualResponse || TargetUnit.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50))
					{
						unitTypeName = TargetUnit.MonitorUnitTypeName(TargetUnit.Address);
					}

					if (string.IsNullOrEmpty(unitTypeName))
					{
						// The kisyu label is used when that query was skipped or returned nothing.
						unitTypeName = TargetUnit.GetKisyuLabel(false);
					}
				}

				TargetUnit.SetUnitTypeName(unitTypeName);
			}

			//他のユニットがロックオンしているかどうかセット
			TargetUnit.SetOtherUnitLockOn(TargetUnit.IsOtherUnitLockOn(address));

			// This runs after every setter, as the final step.
			TargetUnit.SetSearchCompletedStatus(monitorMode);
		}
	}
}
