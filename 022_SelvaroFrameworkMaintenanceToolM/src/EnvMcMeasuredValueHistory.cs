/*
 * Polls the unit at the given address for measured-value history, sending one monitor request per
 * record index from 0 to 119 and parsing each reply with the current temperature display type and
 * the stored channel settings. Parsed records are appended, in index order, to the caller's list.
 */
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcMeasuredValueHistory
	{
		private MainteToolNetLibrary _mtNetPack;
		private EnvMcSettingModel _mcSetting;
		public EnvMcMeasuredValueHistory(MainteToolNetLibrary mtNetPack, EnvMcSettingModel mcSetting)
		{
			this._mtNetPack = mtNetPack;
			this._mcSetting = mcSetting;
		}
		public bool SendMeasuredValueHistoryMonitor(int addr, ref List<MeasureHistoryModel> data)
		{
			for (int i = 0; i < 120; i++)
			{
				string response = this._mtNetPack.MonManager.Polling(MnetCommandsGenerator.MeasureHistoryMonReq(addr, i).RequestCommand, addr);
				MeasureHistoryModel item = new MeasureHistoryModel();
				if (!MnetCommandsAnalyzer.MeasureHistoryMonReqRes(response, this._mtNetPack.ValueDispType.TempDispType, this._mcSetting.ChSetting, ref item))
				{
					return false;
				}
				// A null item means there are no more records, so the read ends early with
				// success. A failed parse returns false, and records added before it stay in the
				// list.
				if (item == null)
				{
					return true;
				}
				data.Add(item);
			}
			return true;
		}
	}
}
