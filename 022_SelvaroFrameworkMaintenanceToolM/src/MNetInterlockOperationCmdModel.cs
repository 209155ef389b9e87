/*
 * Describes one interlock operation command and turns it into readable text. ParseMnetCmdHdCmStr
 * maps a joined HD and CM string to a category. MnetCmdToString reads fixed-position fields of
 * MnetCmd for the current Category, appends localized captions from Resources, and falls back to
 * InterlockCmdOperation placeholder strings for unknown codes. MnetCmd must be long enough for the
 * offsets used by its category, because Substring throws otherwise. Temperatures are converted to
 * the requested display unit through EnvMcUtility.
 */
using System;
using System.Linq;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.ComponentModel;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック操作データクラス
    /// </summary>
    [Serializable]
    public class MNetInterlockOperationCmdModel
    {
        // インターロック操作カテゴリ数
        public const int MNET_CMD_CATEGORIES_COUNT = 7;

        /// <summary>
        /// インターロック設定 入力装置操作
        /// </summary>
        public enum MnetCmdCategory
        {
            /// <summary>
            /// None is what ParseMnetCmdHdCmStr returns for an unrecognized string, and it renders
            /// as the generic placeholder.
            /// </summary>
            None = 0,
            /// <summary>
            /// Self has no HD/CM case in ParseMnetCmdHdCmStr, so that method never returns it; it
            /// only arises when Category is set directly.
            /// </summary>
            Self,
            DC,
            OnOff,
            RunMode,
            TemperatureSetting,
            CapacitySave,
            FanSpeed,
        }

        /// <summary>
        /// MnetCmdToString reads only Category and MnetCmd; OperandCount, HD and CM play no part in
        /// the text.
        /// </summary>
        public int OperandCount;
        public MnetCmdCategory Category;
        public string HD;
        public string CM;
        public string MnetCmd;

        /// <summary>
        /// HD, CM からカテゴリを取得
        /// </summary>
        /// <param name="mnetCmdHdCmStr">HD CM をつないだ文字列</param>
        /// <returns></returns>
        public static MNetInterlockOperationCmdModel.MnetCmdCategory ParseMnetCmdHdCmStr(string mnetCmdHdCmStr)
        {
            // The match is exact and case-sensitive; any other string, including null, falls to
            // the default and gives None.
            switch (mnetCmdHdCmStr)
            {
                case InterlockCmdOperation.MNET_CMD_DCOUTPUT_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.DC;

                case InterlockCmdOperation.MNET_CMD_ONOFF_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.OnOff;

                case InterlockCmdOperation.MNET_CMD_RUNMODE_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.RunMode;

                case InterlockCmdOperation.MNET_CMD_TEMPERATURE_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.TemperatureSetting;

                case InterlockCmdOperation.MNET_CMD_CAPACITYSAVE_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.CapacitySave;

                case InterlockCmdOperation.MNET_CMD_FANSOPEED_HD_CM:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.FanSpeed;

                default:
                    return MNetInterlockOperationCmdModel.MnetCmdCategory.None;
            }
        }

        /// <summary>
        /// コマンドの操作内容を表す文を返す
        /// </summary>
        /// <param name="tempType">温度表示単位</param>
        /// <returns></returns>
        public string MnetCmdToString(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            StringBuilder ret = new StringBuilder();

            switch (Category)
            {
                case MnetCmdCategory.Self:
                    ret.Append(Resources.InterlockOperation_Mode_DcOutput);
                    // The first two characters of MnetCmd choose stop or run; any other pair
                    // appends the self-mode placeholder.
                    switch (this.MnetCmd.Substring(0, 2))
                    {
                        case InterlockCmdOperation.MNET_OPCMD_DCOUTPUT_SELF_SYUDOU:
                            ret.Append(Resources.Stop);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_DCOUTPUT_SELF_SETTENAI:
                            ret.Append(Resources.Run);
                            break;
                        default:
                            ret.Append(InterlockCmdOperation.MNET_OPCMD_DCOUTPUT_SELF_NULL);
                            break;
                    }
                    break;
                case MnetCmdCategory.DC:    // DC出力操作
                    ret.Append(Resources.InterlockOperation_Mode_DcOutput);
                    // 対象ch番号を個別に
                    for (int i = 1; i <= 6; i++)
                    {
                        // Each channel takes two characters: channel i starts at the CH1 offset
                        // plus (i - 1) * 2, so channel 3 starts four characters after channel 1.
                        int digit = (i - 1) * 2;
                        // The two characters are prefixed with MNET_CHARG_DCOUTPUT_CH1_STR before
                        // Val turns them into a number.
                        string chArg = InterlockCmdOperation.MNET_CHARG_DCOUTPUT_CH1_STR + this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_DCOUTPUT_CH1_ADDR_DIGT + digit, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH);
                        int chArg_val = (int)Microsoft.VisualBasic.Conversion.Val(chArg);
                        // 0x0X かつ $10 の場合はch表示
                        if ((chArg_val & (int)16) != 0)	// $10
                        {
                            // 運転指令 
                            switch (chArg_val)
                            {
                                // Among values with bit 0x10 set, 16 (0x10) reads as stop and 17
                                // (0x11) as run. A value such as 0x12 gets the placeholder but
                                // still shows its channel.
                                case 16:	// $10
                                    ret.Append(Resources.DcOutput_Stop);
                                    break;
                                case 17:	// $11
                                    ret.Append(Resources.DcOutput_Run);
                                    break;
                                default:
                                    ret.Append(InterlockCmdOperation.MNET_OPCMD_DCOUTPUT_NULL);
                                    break;
                            }
                            ret.Append(InterlockCmdOperation.MNET_OPCMD_DCOUTPUT_DELIMIT);
                            ret.Append(Resources.CaptionCh);	// CH.
                            ret.Append(i);	// 1~
                            // Leaves the channel loop, so only the first channel with bit 0x10 set
                            // is described. If none of the six channels has it, only the mode
                            // caption is output.
                            break;
                        }
                    }
                    break;
                case MnetCmdCategory.OnOff: // ON/OFF操作
                    ret.Append(Resources.InterlockOperation_Mode_OnOff);
                    // The first field is the operation code. A second field follows after the
                    // delimiter, and each unknown code gets its own placeholder.
                    switch (this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_ONOFF_OPE_ADDR_DIGT, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH))
                    {
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_OPE_STOP:
                            ret.Append(Resources.OnOff_Stop);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_OPE_OPERATION:
                            ret.Append(Resources.OnOff_Run);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_OPE_TESTRUN:
                            ret.Append(Resources.OnOff_TestRun);
                            break;
                        default:
                            ret.Append(InterlockCmdOperation.MNET_OPCMD_ONOFF_OPE_NULL);
                            break;
                    }

                    ret.Append(InterlockCmdOperation.MNET_OPCMD_ONOFF_OPE_DELIMIT);
                    ret.Append(Resources.InterlockOperation_Mode_Lossnay);

                    // Second field of the on/off command, read at its own offset and described
                    // with the stop, low or high captions.
                    switch (this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_ONOFF_LOSSNAY_ADDR_DIGT, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH))
                    {
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_LOSSNAY_SYUDOU:
                            ret.Append(Resources.Stop);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_LOSSNAY_NOWLOW:
                            ret.Append(Resources.RunLow);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_ONOFF_LOSSNAY_NOWHIGH:
                            ret.Append(Resources.RunHigh);
                            break;
                        default:
                            ret.Append(InterlockCmdOperation.MNET_OPCMD_ONOFF_LOSSNAY_NULL);
                            break;
                    }
                    break;
                case MnetCmdCategory.RunMode:
                    ret.Append(Resources.InterlockOperation_Mode_RunMode);
                    // An unknown mode code appends the run-mode placeholder in place of a mode
                    // name.
                    switch (this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_RUNMODE_ADDR_DIGT,InterlockCmdOperation.MNET_CHARG_HEX_LENGTH))
                    {
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_HEAT:
                            // HEAT
                            ret.Append(Resources.Heat);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_COOL:
                            // COOL
                            ret.Append(Resources.Cool);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_FAN:
                            // FAN
                            ret.Append(Resources.Fan);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_DRY:
                            // DRY
                            ret.Append(Resources.Dry);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_VENTILATION:
                            // VENTILATION
                            ret.Append(Resources.Ventilation);
                            break;
                        case InterlockCmdOperation.MNET_OPCMD_RUNMODE_AUTO:
                            // AUTO
                            ret.Append(Resources.Auto);
                            break;
                        default:
                            ret.Append(InterlockCmdOperation.MNET_OPCMD_RUNMODE_NULL);
                            break;
                    }
                    break;
                case MnetCmdCategory.TemperatureSetting:
                    ret.Append(Resources.InterlockOperation_Mode_Temperature);

                    // The field is read by Val with no hex prefix, multiplied by 0.1 and rounded
                    // to one decimal, with halves rounded away from zero. For example, digits
                    // "0255" give 255 and then 25.5.
                    double setTempCel = (Math.Round(Microsoft.VisualBasic.Conversion.Val(this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_TEMP_ADDR_DIGT, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH2)) * 0.1, 1, MidpointRounding.AwayFromZero));
                    double tempUnitVal = EnvMcUtility.ConvertCelToFahUseTable(tempType, setTempCel);	// 単位変換
                    if (tempType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
                    {
                        // The int cast truncates, so 77.9 becomes 77; other units use the
                        // one-decimal format constant.
                        ret.Append(((int)tempUnitVal).ToString());	// 整数
                    }
                    else
                    {
                        ret.Append(tempUnitVal.ToString(InterlockCmdOperation.MNET_OPCMD_TEMPALATURE_FORMAT));	// 小数点1ケタ
                    }
                    ret.Append(EnvMcUtility.getMeasurementCategoryUnitStr(tempType, EnvMcMeasurementCategory.Temperature));
                    break;
                case MnetCmdCategory.CapacitySave:
                    ret.Append(Resources.InterlockOperation_Mode_CapacitySave);
                    // Unlike the temperature field, this field is prefixed with
                    // MNET_CHARG_HEX_HEADER before Val reads it, and the number is followed by the
                    // humidity unit string.
                    ret.Append(Microsoft.VisualBasic.Conversion.Val(InterlockCmdOperation.MNET_CHARG_HEX_HEADER + this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_CAPASAVE_ADDR_DIGT, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH)));
                    ret.Append(EnvMcUtility.getMeasurementCategoryUnitStr(tempType, EnvMcMeasurementCategory.Humidity));
                    break;
                case MnetCmdCategory.FanSpeed:
                    ret.Append(Resources.InterlockOperation_Mode_FanSpeed);
                        // An unknown fan speed code appends the fan-speed placeholder.
                        switch (this.MnetCmd.Substring(InterlockCmdOperation.MNET_CHARG_FUNSPEED_ADDR_DIGT, InterlockCmdOperation.MNET_CHARG_HEX_LENGTH))
                        {
                            case InterlockCmdOperation.MNET_OPCMD_FUNSPEED_HIGH:
                                ret.Append(Resources.FunSpeedHigh);
                                break;
                            case InterlockCmdOperation.MNET_OPCMD_FUNSPEED_MID_H:
                                ret.Append(Resources.FunSpeedMid_H);
                                break;
                            case InterlockCmdOperation.MNET_OPCMD_FUNSPEED_MID_L:
                                ret.Append(Resources.FunSpeedMid_L);
                                break;
                            case InterlockCmdOperation.MNET_OPCMD_FUNSPEED_LOW:
                                ret.Append(Resources.FunSpeedLow);
                                break;
                            default:
                                ret.Append(InterlockCmdOperation.MNET_OPCMD_FUNSPEED_NULL);
                                break;
                        }
                    break;
                case MnetCmdCategory.None:
                default:
                    // None and any category not listed append only the generic placeholder, with
                    // no mode caption.
                    ret.Append(InterlockCmdOperation.MNET_OPCMD_NULL);
                    break;
            }
            return ret.ToString();
        }
    }
}
