/*
 * Holds interlock temperature bounds; the default constants are 19.0–28.0 for input and 12.0–18.5
 * for heat, but the fields start at 0.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class InterlockTemperatureSettingModel
	{
		public const double DEFAULT_INPUT_TEMP_MAX = 28.0;
		public const double DEFAULT_INPUT_TEMP_MIN = 19.0;
		public const double DEFAULT_HEAT_MAX = 18.5;
		public const double DEFAULT_HEAT_MIN = 12.0;
		public double InputTempValueMax;
		public double InputTempValueMin;
		public double HeatValueMax;
		public double HeatValueMin;
	}
}
