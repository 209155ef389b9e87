/*
 * Reads a unit's clock, per-channel settings and current measured values through the shared
 * polling manager. Each method builds a request with MnetCommandsGenerator, polls the address and
 * hands the reply to MnetCommandsAnalyzer, returning its success flag. Temperature values are
 * interpreted using the library's current display type.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcMonitor
	{
		/// <summary>
		/// SendSettingMonitor loops over channels 1 and 2 with a literal bound, so changing this
		/// constant alone does not change the loop.
		/// </summary>
		public const int MAX_CH_NUMBER = 2;
		private MainteToolNetLibrary _mtNetPack;
		public EnvMcMonitor(MainteToolNetLibrary mtNetPack)
		{
			this._mtNetPack = mtNetPack;
		}
		public bool SendTimeMonitor(int address, out DateTime dateTime)
		{
			string text = MnetCommandsGenerator.McDcTimeSettingMonReq(address).RequestCommand;
			string response = this._mtNetPack.MonManager.Polling(text, address);
			return MnetCommandsAnalyzer.McDcTimeSettingMonRes(response, out dateTime);
		}
		/// <summary>
		/// Results are built in a new model and assigned to mcSetting only after every request
		/// succeeds. Any failure returns false and leaves the caller's model as it was.
		/// </summary>
		public bool SendSettingMonitor(int address, ref EnvMcSettingModel mcSetting)
		{
			EnvMcSettingModel mainteToolInfoModel = new EnvMcSettingModel();
			string text;
			for (int i = 1; i <= 2; i++)
			{
				ChSettingModel item = new ChSettingModel();
				text = MnetCommandsGenerator.EnvMcMeasurementRangeMonReq(address, i).RequestCommand;
				string response = this._mtNetPack.MonManager.Polling(text, address);
				if (!MnetCommandsAnalyzer.EnvMcMeasurementRangeMonRes(response, i, this._mtNetPack.ValueDispType.TempDispType, ref item))
				{
					return false;
				}
				// Upper and lower alarm levels are requested only for a channel whose measurement
				// range is configured. Otherwise the channel is stored with just its range data.
				if (item.IsMeasurementRangeConfigured())
				{
					text = MnetCommandsGenerator.EnvMcUpperAlarmLevelSettingMonReq(address, i).RequestCommand;
					response = this._mtNetPack.MonManager.Polling(text, address);
					if (!MnetCommandsAnalyzer.EnvMcUpperAlarmLevelSettingMonRes(response, i, this._mtNetPack.ValueDispType.TempDispType, ref item))
					{
						return false;
					}
					text = MnetCommandsGenerator.EnvMcLowerAlarmLevelSettingMonReq(address, i).RequestCommand;
					response = this._mtNetPack.MonManager.Polling(text, address);
					if (!MnetCommandsAnalyzer.EnvMcLowerAlarmLevelSettingMonRes(response, i, this._mtNetPack.ValueDispType.TempDispType, ref item))
					{
						return false;
					}
				}
				// Channel settings are keyed by channel number, 1 and 2, not from zero.
				mainteToolInfoModel.ChSetting[i] = item;
			}
			// The clock reply is parsed with the same analyzer as SendTimeMonitor and fills the
			// model's Date.
			text = MnetCommandsGenerator.ClockMonReq(address).RequestCommand;
			string response2 = this._mtNetPack.MonManager.Polling(text, address);
			if (!MnetCommandsAnalyzer.McDcTimeSettingMonRes(response2, out mainteToolInfoModel.Date))
			{
				return false;
			}
			mcSetting = mainteToolInfoModel;
			return true;
		}
		/// <summary>
		/// The channel settings passed in, such as those from SendSettingMonitor, are used by the
		/// analyzer to decode each channel's value.
		/// </summary>
		public bool SendMeasuredValueMonitor(int address, EnvMcSettingModel mcSetting, ref Dictionary<int, EnvMcMeasuredValueModel> measuredValue)
		{
			string text = MnetCommandsGenerator.EnvMcMeasuredValueMonReq(address).RequestCommand;
			string response = this._mtNetPack.MonManager.Polling(text, address);
			return MnetCommandsAnalyzer.EnvMcMeasuredValueMonRes(response, this._mtNetPack.ValueDispType.TempDispType, mcSetting, ref measuredValue);
		}
		public ValueDisplayTypeModel.TempDisplayType GetTempDispType()
		{
			return this._mtNetPack.ValueDispType.TempDispType;
		}
	}
}
