/*
 * Holds one measured reading together with its alarm state and measurement category, and converts
 * raw reply text into those values. The alarm state is a bit set in which each bit marks one upper
 * or lower alarm level. A static parser fills that bit set, and AlarmDetectionStatusToString turns
 * a single-bit state into display text.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcMeasuredValueModel
	{
		/// <summary>
		/// The three lower levels use bits 1, 2 and 4, and the three upper levels use bits 8, 16
		/// and 32, so several levels can be set at once.
		/// </summary>
		[Flags]
		public enum AlarmDetectionStatus : byte
		{
			None = 0,
			DetectLowerAlarmLevel3 = 1,
			DetectLowerAlarmLevel2 = 2,
			DetectLowerAlarmLevel1 = 4,
			DetectUpperAlarmLevel3 = 8,
			DetectUpperAlarmLevel2 = 16,
			DetectUpperAlarmLevel1 = 32
		}
		public EnvMcMeasuredValueModel.AlarmDetectionStatus DetectionStatus;
		public double MeasuredValue;
		public EnvMcMeasurementCategory UnitCode;
		/// <summary>
		/// The text is prefixed with a value from the engine's string table, read with
		/// Conversion.Val and rounded to an int. Each of the six low bits is then copied to its
		/// flag, and higher bits are ignored. For example, a parsed value of 9 gives
		/// DetectLowerAlarmLevel3 | DetectUpperAlarmLevel3.
		/// </summary>
		public static EnvMcMeasuredValueModel.AlarmDetectionStatus ParseToAlarmDetectionStatus(string value)
		{
			EnvMcMeasuredValueModel.AlarmDetectionStatus alarmDetectionStatus = EnvMcMeasuredValueModel.AlarmDetectionStatus.None;
			int num = (int)Math.Round(Conversion.Val((string)CommunicationEngine.Mnet.tv.cue() + value));
			if ((num & 1) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel3;
			}
			if ((num & 2) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel2;
			}
			if ((num & 4) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel1;
			}
			if ((num & 8) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel3;
			}
			if ((num & 16) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel2;
			}
			if ((num & 32) != 0)
			{
				alarmDetectionStatus |= EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel1;
			}
			return alarmDetectionStatus;
		}
		/// <summary>
		/// The switch matches exact values, so it handles only None or a single flag. A combined
		/// state such as 9 falls through to the final return. Only Level1 and None map to resource
		/// texts; every other case returns a string-table entry.
		/// </summary>
		public string AlarmDetectionStatusToString()
		{
			switch (this.DetectionStatus)
			{
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel3:
				return (string)CommunicationEngine.Mnet.tv.cui();
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel2:
				return (string)CommunicationEngine.Mnet.tv.cui();
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectLowerAlarmLevel1:
				return Resources.LowerAlarmDetection;
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel3:
				return (string)CommunicationEngine.Mnet.tv.cui();
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel2:
				return (string)CommunicationEngine.Mnet.tv.cui();
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.DetectUpperAlarmLevel1:
				return Resources.UpperAlarmDetection;
			case EnvMcMeasuredValueModel.AlarmDetectionStatus.None:
				return Resources.NotDetected;
			}
			return (string)CommunicationEngine.Mnet.tv.cui();
		}
		/// <summary>
		/// The comparison is an exact, case-sensitive match (textCompare false). Any unmatched
		/// value, including empty text, gives None.
		/// </summary>
		public static EnvMcMeasurementCategory ParseToMeasurementCategory(string value)
		{
			string left = value;
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cun(), false) == 0)
			{
				return EnvMcMeasurementCategory.Temperature;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuo(), false) == 0)
			{
				return EnvMcMeasurementCategory.Humidity;
			}
			return EnvMcMeasurementCategory.None;
		}
	}
}
