/*
 * Shared helpers for environment-unit data. They convert between category codes and their wire
 * strings, and between Celsius and Fahrenheit either by formula or by lookup table. They also
 * encode and decode signed numeric strings whose first digit carries a sign bit, and pick the unit
 * label for a category. Every temperature conversion returns its input unchanged unless the
 * display type is Fahrenheit.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class EnvMcUtility
	{
		/// <summary>
		/// The match is exact and case-sensitive; anything else, including empty text, gives None.
		/// </summary>
		public static EnvMcMeasurementCategory ParseCommonUnitCode(string unitCodeStr)
		{
			string left = unitCodeStr;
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
		/// <summary>
		/// Categories other than Temperature and Humidity, None included, map to a third
		/// string-table entry.
		/// </summary>
		public static string MeasCategotyToUnitCodeStr(EnvMcMeasurementCategory category)
		{
			string result;
			switch (category)
			{
			case EnvMcMeasurementCategory.Temperature:
				result = (string)CommunicationEngine.Mnet.tv.cun();
				return result;
			case EnvMcMeasurementCategory.Humidity:
				result = (string)CommunicationEngine.Mnet.tv.cuo();
				return result;
			default:
				result = (string)CommunicationEngine.Mnet.tv.cup();
				break;
			}
			return result;
		}
		/// <summary>
		/// The result is rounded to one decimal, with halves away from zero. For example, 36.7
		/// gives 36.7 * 1.8 + 32 = 98.06, which rounds to 98.1.
		/// </summary>
		public static double ConvertCelToFahUseDispType(ValueDisplayTypeModel.TempDisplayType dispType, double celsius)
		{
			double result = celsius;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = Math.Round(celsius * 1.8 + 32.0, 1, MidpointRounding.AwayFromZero);
			}
			return result;
		}
		/// <summary>
		/// This is the inverse formula, also rounded to one decimal. For example, 98.1 gives (98.1
		/// - 32) / 1.8 = 36.72, which rounds to 36.7.
		/// </summary>
		public static double ConvertFahToCelUseDispType(ValueDisplayTypeModel.TempDisplayType dispType, double fahrenheit)
		{
			double result = fahrenheit;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = Math.Round((fahrenheit - 32.0) / 1.8, 1, MidpointRounding.AwayFromZero);
			}
			return result;
		}
		/// <summary>
		/// An offset is a difference, so it is scaled without the 32 shift. For example, 2.5 gives
		/// 4.5.
		/// </summary>
		public static double ConvertOffsetCelToFahUseDispType(ValueDisplayTypeModel.TempDisplayType dispType, double celOffset)
		{
			double result = celOffset;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = Math.Round(celOffset * 1.8, 1, MidpointRounding.AwayFromZero);
			}
			return result;
		}
		public static double ConvertOffsetFahToCelUseDispType(ValueDisplayTypeModel.TempDisplayType dispType, double fahOffset)
		{
			double result = fahOffset;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = Math.Round(fahOffset / 1.8, 1, MidpointRounding.AwayFromZero);
			}
			return result;
		}
		/// <summary>
		/// Uses SearchFTempMethod's lookup table instead of the formula, so results can differ from
		/// ConvertCelToFahUseDispType.
		/// </summary>
		public static double ConvertCelToFahUseTable(ValueDisplayTypeModel.TempDisplayType dispType, double celsius)
		{
			double result = celsius;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = SearchFTempMethod.SearchFTemp(celsius, 1);
			}
			return result;
		}
		public static double ConvertFahToCelUseTable(ValueDisplayTypeModel.TempDisplayType dispType, double fahrenheit)
		{
			double result = fahrenheit;
			if (dispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
			{
				result = SearchFTempMethod.SearchCTemp(fahrenheit);
			}
			return result;
		}
		/// <summary>
		/// The first character, prefixed with a string-table value, is read as an int whose bit 8
		/// is the sign flag. If the flag is clear, the whole string is read as is. If it is set,
		/// the low three bits replace the first character and the result is negated; a first value
		/// of 9 becomes 1. An empty value throws at value[0].
		/// </summary>
		public static double ParseSignedStr(string value)
		{
			int num = (int)Math.Round(Conversion.Val((string)CommunicationEngine.Mnet.tv.cue() + value[0].ToString()));
			if ((num & 8) == 0)
			{
				return Conversion.Val(value);
			}
			string text = (num & 7).ToString((string)CommunicationEngine.Mnet.tv.cso());
			if (value.Length > 1)
			{
				text += value.Substring(1);
			}
			return Conversion.Val(text) * -1.0;
		}
		/// <summary>
		/// Reverses ParseSignedStr. Non-negative values are zero-padded to length and are not cut
		/// if longer. For a negative value, the absolute value is padded and its first digit is
		/// combined with bit 8. For example, -125 with length 4 gives "0125", and its first digit 0
		/// becomes 8 followed by "125". An empty string is returned when length is 0 or less, or
		/// when the first digit is already 8 or more.
		/// </summary>
		public static string ConvertSingedBcdStr(int value, int length)
		{
			string result;
			if (length <= 0)
			{
				result = "";
			}
			else
			{
				if (value >= 0)
				{
					result = value.ToString().PadLeft(length, '0');
				}
				else
				{
					int value2 = value * -1;
					string text = value2.ToString().PadLeft(length, '0');
					int chrKeepAtLen = Conversion.Val(text[0]);
					if (chrKeepAtLen < 8)
					{
						string text2 = (chrKeepAtLen | 8).ToString((string)CommunicationEngine.Mnet.tv.cso());
						if (text.Length > 1)
						{
							text2 += text.Substring(1);
						}
						result = text2;
					}
					else
					{
						result = "";
					}
				}
			}
			return result;
		}
		/// <summary>
		/// For temperature, the label depends on the display type and on whether the resource unit
		/// text starts with a string-table prefix. If it does, a ready-made string is used;
		/// otherwise a degree sign is joined to a suffix. Humidity uses its resource, and None or
		/// any other category gives an empty string.
		/// </summary>
		public static string getMeasurementCategoryUnitStr(ValueDisplayTypeModel.TempDisplayType tempType, EnvMcMeasurementCategory category)
		{
			string result;
			switch (category)
			{
			case EnvMcMeasurementCategory.None:
				break;
			case EnvMcMeasurementCategory.Temperature:
			{
				string text;
				if (tempType == ValueDisplayTypeModel.TempDisplayType.Celius)
				{
					if (Resources.CelsiusUnit.StartsWith((string)CommunicationEngine.Mnet.tv.cuk()))
					{
						text = (string)CommunicationEngine.Mnet.tv.cul();
					}
					else
					{
						text = Convert.ToChar('°').ToString() + (string)CommunicationEngine.Mnet.tv.з();
					}
				}
				else
				{
					if (Resources.FahrenheitUnit.StartsWith((string)CommunicationEngine.Mnet.tv.cuk()))
					{
						text = (string)CommunicationEngine.Mnet.tv.cum();
					}
					else
					{
						text = Convert.ToChar('°').ToString() + (string)CommunicationEngine.Mnet.tv.crx();
					}
				}
				result = text;
				return result;
			}
			case EnvMcMeasurementCategory.Humidity:
				result = Resources.HumidityUnit;
				return result;
			default:
				result = "";
				return result;
			}
			result = "";
			return result;
		}
	}
}
