/*
 * One history record: a timestamp and two measured-value strings, one per slot.
 */
using System;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class MeasureHistoryModel
	{
		public DateTime Time;
		public string[] MeasuredValue = new string[2];
	}
}
