/*
 * One history record: when a channel's measurement category was set.
 */
using System;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class MeasureCategorySetHistoryModel
	{
		public DateTime Time;
		public int ChNo;
		public EnvMcMeasurementCategory UnitCode;
	}
}
