/*
 * Holds a unit's clock time and per-channel settings keyed by channel number.
 */
using System;
using System.Collections.Generic;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcSettingModel
	{
		public DateTime Date;
		public Dictionary<int, ChSettingModel> ChSetting = new Dictionary<int, ChSettingModel>();
	}
}
