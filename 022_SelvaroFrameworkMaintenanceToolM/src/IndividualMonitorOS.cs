/*
 * Gathers individual monitoring data for an OS unit over Mnet and stores it on TargetUnit. It
 * follows the same batch-by-position pattern as the outdoor monitor. The differences are the OS
 * type parser, connect info requested with RcvMax._2, and operation status polled every time with
 * no capacity fallback. The Simple path is handed to an IndividualMonitorOC built on the same
 * unit. Partial status updates go straight to the 397E80 monitor.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	// 室外監視と割ともろかぶりしてる

	/// <summary>
	/// 個別監視クラス デシコンOS用
	/// 391E0版との変更部分
	/// ※391E0からRMモデルが増えた
	/// </summary>
	internal class IndividualMonitorOS : IndividualMonitorBase, IIndividualMonitor
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="a">UnitAttribute</param>
		internal IndividualMonitorOS(UnitAttribute a) : base(a) { }

		/// <summary>
		/// 個別情報(未使用)
		/// </summary>
		public void IndividualMonitorSimple()
		{
			// This reuses the outdoor Simple path on the same unit, including its AttributeCode
			// 155 check.
			new IndividualMonitorOC(TargetUnit).IndividualMonitorSimple();
		}

		/// <summary>
		/// 個別部分更新運転状態
		/// </summary>
		public override void UpdateUnitOperationStatus()
		{
			// Unlike the outdoor class, there is no M3 check here: the 397E80 monitor is always
			// used.
			SetOperationStatus397E80Monitor();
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

			//定数
			var _UNKNOWN = 999;

			//各変数は初期値を設定
			var attributeCode = _UNKNOWN;
			var typeCode = _UNKNOWN;
			var kisyuCode = _UNKNOWN;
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
			// Slots are 0 type, 1 error history or dummy, 2 function identify, 3 power, and they
			// are read by these indexes below.
			commandSet1.Add(MnetCommandsGenerator.FunctionIdentifyMonReq(address));
			var sessionInfo = MnetCommandsGenerator.PowerStatusMonReq(address);
			commandSet1.Add(sessionInfo);
			var responseCommandSet1 = MultiPolling(commandSet1);
			SetUnitPowerStatus(sessionInfo);

			// 形式分類情報応答(0)
			if (responseCommandSet1[0].HasResponse())
			{
				// The OS parser, unlike the outdoor one, is not given the unit's current
				// KisyuCode.
				MnetCommandsAnalyzer.TypeMonOSRes(responseCommandSet1[0].ResponseCommands[0], out attributeCode, out mailAddress, out scale, out typeCode, out kisyuCode, out unitType);
			}

			//故障履歴応答(1)
			if (responseCommandSet1[1].HasResponse())
			{
				MnetCommandsAnalyzer.ErrorHistoryMonRes(responseCommandSet1[1].ResponseCommands[0], out errorCode1);
			}

			// [形式分類情報応答]の返答をもとに、[機能識別応答]を解析する
			if (responseCommandSet1[2].HasResponse())
			{
				// This needs the attributeCode already parsed from slot 0.
				MnetCommandsAnalyzer.FunctionIdentifyMonRes(responseCommandSet1[2].ResponseCommands[0], TargetUnit.AttributeCode, TargetUnit.KisyuCode, attributeCode, TargetUnit.MainteToolNetLibrary.OpeMode.ConnectDevice, out typeMonRes);
				
				// 拡張型形式コードが存在するか確認
				if (Options.IsDevelop && attributeCode == 0xFF && typeMonRes.HasExpansionTypeCode && typeMonRes.ExpansionTypeCode != 0 && typeMonRes.ExpansionTypeCode != 0xFFFF)
				{
					//通常の亜型コードの値が0xFFの場合に拡張型形式コードが入る
					attributeCode = typeMonRes.ExpansionTypeCode;
				}
			}

			//接続情報応答
			var responseCommandSet2 = MultiPolling(new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._2)));
			// Connect info is requested with RcvMax._2 here, where the outdoor monitor uses _18.
			if (responseCommandSet2[0].HasResponse())
			{
				MnetCommandsAnalyzer.ConnectInfoMonRes(responseCommandSet2[0], out connectInfo);
			}

			//OperationStatus
			var responseCommandSet = MultiPolling(new CommandSet(MnetCommandsGenerator.OperationStatusOCMonReq(address)));
			// This poll runs on every full pass, so updateOperationStatus stays Unsupported only
			// when there is no reply.
			if (responseCommandSet[0].HasResponse())
			{
				MnetCommandsAnalyzer.OperationStatusOCMonRes(responseCommandSet[0].ResponseCommands[0], out updateOperationStatus);
			}

			// Any code left unparsed is stored as 999, and any unparsed text as empty.
			TargetUnit.SetUnitInformation(attributeCode, kisyuCode, mailAddress, scale, "", unitType);
			TargetUnit.SetConnectInfo(connectInfo);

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
				if (Options.IsPeltetixOemEdition) //OEM版
				{
					unitTypeName = TargetUnit.GetKisyuLabel(false);
				}
				else //OEM版ではない場合
				{
					if (typeMonRes.CanLumpMonitor)
					{
						// The type name query needs lump monitoring plus either individual
						// response or a G50 connection. Otherwise, or if the query returns
						// nothing, the kisyu label is used.
						if (typeMonRes.CanIdentificationIndividualResponse || TargetUnit.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
						{
							unitTypeName = TargetUnit.MonitorUnitTypeName(TargetUnit.Address);
						}
					}
					
					if (string.IsNullOrEmpty(unitTypeName))
					{
						unitTypeName = TargetUnit.GetKisyuLabel(false);
					}
				}

				TargetUnit.SetUnitTypeName(unitTypeName);
			}

			//他のユニットがロックオンしているかどうかセット
			TargetUnit.SetOtherUnitLockOn(TargetUnit.IsOtherUnitLockOn(address));

			// Completion is flagged last, with the requested mode.
			TargetUnit.SetSearchCompletedStatus(monitorMode);
		}
	}
}
