/*
 * Reads an RMD unit's identity over M-NET and records it on its UnitAttributeRMD. A normal pass
 * sends a software-version request and a function-identification request together in one
 * MultiPolling batch. It stores the version through SetUnitInformation, derives the lump-monitor
 * and unit-identification flags, and finally marks the search complete. Simple mode only marks
 * completion, and the power-status update does nothing for this type.
 */
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// RMD型のモニタリング情報クラスです。
	/// </summary>
	internal class IndividualMonitorRMD : IndividualMonitorBase, IIndividualMonitor
	{
		private UnitAttributeRMD _unitAtr = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a">単体取得対象のUnitAttributeクラス</param>
		internal IndividualMonitorRMD(UnitAttribute a)
			: base(a)
		{
			// The cast throws InvalidCastException unless a is a UnitAttributeRMD, so only RMD
			// attributes may be passed.
			_unitAtr = (UnitAttributeRMD)a;
		}

		public void IndividualMonitorSimple()
		{
			_unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

		public override void UpdateUnitPowerStatus() 
		{
		}

		public void IndividualMonitor(
			IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
			if (monitorMode == IndividualMonitorMode.Simple)
			{
				IndividualMonitorSimple();
				return;
			}

			// Nothing below assigns the status codes, so they keep 999; statusMonStatusCode is
			// also passed unchanged to FunctionIdentifyMonRes.
			int statusMonStatusCode = 999;
			int statusMemStatusCode = 999;
			string statusMonSwVersion = "";
			string statusMemSwVersion = "";
			string swVersion = "";
			string kType = "";

			int adrs = _unitAtr.Address;

			// ソフトウェアバージョンモニタ(区分)
			SessionInfo swVersionMonReq =
				MnetCommandsGenerator.SwVerisonMonReq(adrs);
			// Ｍ-ＮＥＴ通信識別（本体）モニタ
			SessionInfo mtFunctionIdentifyMonReq =
				MnetCommandsGenerator.MtFunctionIdentifyMonReq(adrs);

			CommandSet commandSet = new CommandSet();
			commandSet.Add(swVersionMonReq);
			commandSet.Add(mtFunctionIdentifyMonReq);

			MultiPolling(commandSet);

			// ソフトウェアバージョンモニタ(区分)のレスポンスデータ抽出
			if (swVersionMonReq.ResponseCommands.Any() &&
				MnetCommandsAnalyzer.SwVersionMonRes(swVersionMonReq.ResponseCommands[0], out swVersion) ==
				MnetCommandAnalyzerResult.OK)
			{
				statusMonSwVersion = swVersion;
			}

			// Runs whether or not the version parsed; with no response or a non-OK result, the
			// version is stored as an empty string.
			_unitAtr.SetUnitInformation(
				statusMonStatusCode,
				statusMemStatusCode,
				statusMonSwVersion,
				statusMemSwVersion,
				"",
				kType);

			// Ｍ-ＮＥＴ通信識別（本体）モニタのレスポンスデータ抽出
			MnetCommandsAnalyzer.FunctionIdentifyMonResModel fimr = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
			// Without a response, fimr keeps its default-constructed values, and those values
			// still feed the two flag setters below.
			if (mtFunctionIdentifyMonReq.HasResponse())
			{
				MnetCommandsAnalyzer.FunctionIdentifyMonRes(mtFunctionIdentifyMonReq.ResponseCommands[0],
				_unitAtr.AttributeCode,
				_unitAtr.KisyuCode,
				statusMonStatusCode,
				_unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice,
				out fimr);
			}

			// 機能フラグを設定する
			_unitAtr.SetCanLumpMonitor(fimr.CanLumpMonitor, fimr.CanIdentificationIndividualResponse);

			// Ｍ-ＮＥＴユニット識別機能有無を設定する。
			_unitAtr.MonitorUnitIdentificationInfo(fimr.HasUnitIdentificationFunction);

			// Called last, so completion is signalled only after the attribute holds everything
			// from this pass.
			_unitAtr.SetSearchCompletedStatus(monitorMode);
		}
	}
}
