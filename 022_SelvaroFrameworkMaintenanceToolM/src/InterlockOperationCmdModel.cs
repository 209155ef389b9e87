/*
 * Models one interlock operation command and renders it as display text. A header/command string
 * is mapped to a category by exact comparison against string-table entries. MnetCmdToString then
 * reads fixed-position two-character fields of MnetCmd according to Category, maps known codes to
 * resource texts and falls back to a string-table placeholder for unknown ones. Category must be
 * set and MnetCmd long enough for its fields before rendering, or Substring throws.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	[Serializable]
	public class InterlockOperationCmdModel
	{
		/// <summary>
		/// The values are declared without explicit numbers, so None is 0 and Self through FanSpeed
		/// are 1 to 7.
		/// </summary>
		public enum MnetCmdCategory
		{
			None = 0,
			Self,
			DC,
			OnOff,
			RunMode,
			TemperatureSetting,
			CapacitySave,
			FanSpeed
		}
		/// <summary>
		/// Equals the number of categories after None.
		/// </summary>
		public const int MNET_CMD_CATEGORIES_COUNT = 7;
		public int OperandCount;
		public InterlockOperationCmdModel.MnetCmdCategory Category;
		public string HD;
		public string CM;
		public string MnetCmd;
		/// <summary>
		/// Self is never returned here; any string that matches none of the entries gives None.
		/// </summary>
		public static InterlockOperationCmdModel.MnetCmdCategory ParseMnetCmdHdCmStr(string mnetCmdHdCmStr)
		{
			string left = mnetCmdHdCmStr;
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvf(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.DC;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvg(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.OnOff;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvh(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.RunMode;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvi(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.TemperatureSetting;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvj(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.CapacitySave;
			}
			if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvk(), false) == 0)
			{
				return InterlockOperationCmdModel.MnetCmdCategory.FanSpeed;
			}
			return InterlockOperationCmdModel.MnetCmdCategory.None;
		}
		/// <summary>
		/// The header text for the category always comes first, followed by the decoded value. The
		/// temperature case also uses tempType to choose units and conversion.
		/// </summary>
		public string MnetCmdToString(ValueDisplayTypeModel.TempDisplayType tempType)
		{
			StringBuilder stringBuilder = new StringBuilder();
			switch (this.Category)
			{
			case InterlockOperationCmdModel.MnetCmdCategory.Self:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_DcOutput);
				// Self reads the first two characters, so MnetCmd needs at least 2.
				string left = this.MnetCmd.Substring(0, 2);
				if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cud(), false) == 0)
				{
					stringBuilder.Append(Resources.Stop);
				}
				else
				{
					if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuq(), false) == 0)
					{
						stringBuilder.Append(Resources.Run);
					}
					else
					{
						stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
					}
				}
				break;
			}
			case InterlockOperationCmdModel.MnetCmdCategory.DC:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_DcOutput);
				// Scans six two-character fields starting at offset 4 (4, 6, …, 14), so MnetCmd
				// needs 16 characters. Only the first field with bit 16 set is shown: 16 is stop,
				// 17 is run, and any other value gets the placeholder, followed by the channel
				// caption and the field's number 1 to 6. If no field has the bit, only the header
				// is output.
				for (int i = 1; i <= 6; i++)
				{
					int num = (i - 1) * 2;
					int num2 = (int)Math.Round(Conversion.Val((string)CommunicationEngine.Mnet.tv.cue() + this.MnetCmd.Substring(4 + num, 2)));
					if ((num2 & 16) != 0)
					{
						if (num2 == 16)
						{
							stringBuilder.Append(Resources.DcOutput_Stop);
						}
						else
						{
							if (num2 == 17)
							{
								stringBuilder.Append(Resources.DcOutput_Run);
							}
							else
							{
								stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
							}
						}
						stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cus());
						stringBuilder.Append(Resources.CaptionCh);
						stringBuilder.Append(i);
						break;
					}
				}
				break;
			}
			case InterlockOperationCmdModel.MnetCmdCategory.OnOff:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_OnOff);
				// OnOff reads two fields, characters 4–5 for the on/off state and 8–9 for the
				// Lossnay state, so MnetCmd needs 10 characters.
				string left2 = this.MnetCmd.Substring(4, 2);
				if (Operators.CompareString(left2, (string)CommunicationEngine.Mnet.tv.cud(), false) == 0)
				{
					stringBuilder.Append(Resources.OnOff_Stop);
				}
				else
				{
					if (Operators.CompareString(left2, (string)CommunicationEngine.Mnet.tv.cuq(), false) == 0)
					{
						stringBuilder.Append(Resources.OnOff_Run);
					}
					else
					{
						if (Operators.CompareString(left2, (string)CommunicationEngine.Mnet.tv.cut(), false) == 0)
						{
							stringBuilder.Append(Resources.OnOff_TestRun);
						}
						else
						{
							stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
						}
					}
				}
				stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cuu());
				stringBuilder.Append(Resources.InterlockOperation_Mode_Lossnay);
				string left3 = this.MnetCmd.Substring(8, 2);
				if (Operators.CompareString(left3, (string)CommunicationEngine.Mnet.tv.cud(), false) == 0)
				{
					stringBuilder.Append(Resources.Stop);
				}
				else
				{
					if (Operators.CompareString(left3, (string)CommunicationEngine.Mnet.tv.cuq(), false) == 0)
					{
						stringBuilder.Append(Resources.RunLow);
					}
					else
					{
						if (Operators.CompareString(left3, (string)CommunicationEngine.Mnet.tv.cuv(), false) == 0)
						{
							stringBuilder.Append(Resources.RunHigh);
						}
						else
						{
							stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
						}
					}
				}
				break;
			}
			case InterlockOperationCmdModel.MnetCmdCategory.RunMode:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_RunMode);
				// The run-mode code is in characters 4–5; six codes are known and the rest get the
				// placeholder.
				string left = this.MnetCmd.Substring(4, 2);
				if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuw(), false) == 0)
				{
					stringBuilder.Append(Resources.Heat);
				}
				else
				{
					if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cux(), false) == 0)
					{
						stringBuilder.Append(Resources.Cool);
					}
					else
					{
						if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuy(), false) == 0)
						{
							stringBuilder.Append(Resources.Fan);
						}
						else
						{
							if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuz(), false) == 0)
							{
								stringBuilder.Append(Resources.Dry);
							}
							else
							{
								if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cva(), false) == 0)
								{
									stringBuilder.Append(Resources.Ventilation);
								}
								else
								{
									if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvb(), false) == 0)
									{
										stringBuilder.Append(Resources.Auto);
									}
									else
									{
										stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
									}
								}
							}
						}
					}
				}
				break;
			}
			case InterlockOperationCmdModel.MnetCmdCategory.TemperatureSetting:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_Temperature);
				// Four characters from offset 4 hold tenths of a degree Celsius, so "0255" gives
				// 25.5. For Fahrenheit the table value is truncated to an int; for Celsius it is
				// formatted with a string-table format.
				double num3 = Math.Round(Conversion.Val(this.MnetCmd.Substring(4, 4)) * 0.1, 1, MidpointRounding.AwayFromZero);
				double num4 = EnvMcUtility.ConvertCelToFahUseTable(tempType, num3);
				if (tempType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
				{
					stringBuilder.Append(((int)num4).ToString());
				}
				else
				{
					stringBuilder.Append(num4.ToString((string)CommunicationEngine.Mnet.tv.cuj()));
				}
				stringBuilder.Append(EnvMcUtility.getMeasurementCategoryUnitStr(tempType, EnvMcMeasurementCategory.Temperature));
				break;
			}
			case InterlockOperationCmdModel.MnetCmdCategory.CapacitySave:
				stringBuilder.Append(Resources.InterlockOperation_Mode_CapacitySave);
				// Characters 6–7, prefixed with a string-table value, are parsed and shown with
				// the humidity unit label.
				stringBuilder.Append(Conversion.Val((string)CommunicationEngine.Mnet.tv.cue() + this.MnetCmd.Substring(6, 2)));
				stringBuilder.Append(EnvMcUtility.getMeasurementCategoryUnitStr(tempType, EnvMcMeasurementCategory.Humidity));
				break;
			case InterlockOperationCmdModel.MnetCmdCategory.FanSpeed:
			{
				stringBuilder.Append(Resources.InterlockOperation_Mode_FanSpeed);
				// The fan-speed code is in characters 4–5. The first compared code is the same
				// string-table entry the run-mode case compares first.
				string left = this.MnetCmd.Substring(4, 2);
				if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cuw(), false) == 0)
				{
					stringBuilder.Append(Resources.FunSpeedHigh);
				}
				else
				{
					if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvc(), false) == 0)
					{
						stringBuilder.Append(Resources.FunSpeedMid_H);
					}
					else
					{
						if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cvd(), false) == 0)
						{
							stringBuilder.Append(Resources.FunSpeedMid_L);
						}
						else
						{
							if (Operators.CompareString(left, (string)CommunicationEngine.Mnet.tv.cve(), false) == 0)
							{
								stringBuilder.Append(Resources.FunSpeedLow);
							}
							else
							{
								stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
							}
						}
					}
				}
				break;
			}
			default:
				stringBuilder.Append((string)CommunicationEngine.Mnet.tv.cur());
				break;
			}
			return stringBuilder.ToString();
		}
	}
}
