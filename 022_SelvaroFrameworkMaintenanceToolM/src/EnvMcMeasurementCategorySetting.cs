/*
 * Reads a unit's measurement-category setting history for up to 10 record indexes, one polling
 * request each, appending each parsed record to the caller's list. It also maps a category to its
 * localized display name.
 */
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcMeasurementCategorySetting
	{
		private MainteToolNetLibrary _mtNetPack;
		public EnvMcMeasurementCategorySetting(MainteToolNetLibrary mtNetPack)
		{
			this._mtNetPack = mtNetPack;
		}
		public bool SendMeasureUnitHistoryMonitor(int addr, ref List<MeasureCategorySetHistoryModel> data)
		{
			for (int i = 0; i < 10; i++)
			{
				string response = this._mtNetPack.MonManager.Polling(MnetCommandsGenerator.MeasureUnitSetMonReq(addr, i).RequestCommand, addr);
				MeasureCategorySetHistoryModel item = new MeasureCategorySetHistoryModel();
				if (!MnetCommandsAnalyzer.MeasureUnitSetMonReqRes(response, ref item))
				{
					return false;
				}
				// A null item marks the end of the history and counts as success. A parse failure
				// returns false but keeps the records already added.
				if (item == null)
				{
					return true;
				}
				data.Add(item);
			}
			return true;
		}
		/// <summary>
		/// Only Temperature and Humidity have resource names; None and any other value give an
		/// empty string.
		/// </summary>
		public string UnitCodeToString(EnvMcMeasurementCategory code)
		{
			string result;
			if (code != EnvMcMeasurementCategory.Temperature)
			{
				if (code != EnvMcMeasurementCategory.Humidity)
				{
					result = "";
				}
				else
				{
					result = Resources.EnvMcMeasurementCategorySettingForm_CategoryHumidity;
				}
			}
			else
			{
				result = Resources.EnvMcMeasurementCategorySettingForm_CategoryTemp;
			}
			return result;
		}
	}
}
