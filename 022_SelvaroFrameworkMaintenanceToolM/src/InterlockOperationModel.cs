/*
 * Holds the settings of one interlock entry and converts them to and from coded strings and
 * display text. The settings are the condition, the upper and lower threshold kinds and values,
 * hysteresis, measurement category and send interval. The static Parse methods turn codes into
 * enum values and numbers, and the instance ToHexCode and ToBcdCode methods turn the fields back
 * into codes, so each pair must use matching tv members and scaling. Temperature thresholds and
 * hysteresis are held in the unit chosen by TempDisplayType and converted when encoded, while
 * humidity is only scaled by ten. The ToString methods build localized text from Resources
 * strings.
 */
using Microsoft.VisualBasic;
using System;
using System.Text;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using tv = Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック動作情報モデル
    /// </summary>
    [Serializable]
    public class InterlockOperationModel
    {
        /// <summary>
        /// インターロック条件
        /// </summary>
        public enum InterlockCondition
        {
            /// <summary>
            /// None is the fallback value: ParseInterlockConditionHexCode returns it for null or
            /// unmatched codes, InterlockConditionToHexCode writes it as an empty string, and
            /// InterlockConditionToString shows it as tv.cvl().
            /// </summary>
            None = 0,
            /// <summary>
            /// The next eight members each compare the input with a single threshold: the first
            /// four with the upper one and the next four with the lower one, as
            /// InterlockConditionToString shows by appending upperStr or lowerStr.
            /// </summary>
            InputGtUpper,
            InputGeUpper,
            InputLeUpper,
            InputLtUpper,
            InputGtLower,
            InputGeLower,
            InputLeLower,
            InputLtLower,
            /// <summary>
            /// The last four members bound the input on both sides; Le or Lt on each side decides
            /// whether that threshold is included, and the display text puts the lower value first
            /// and the upper value last.
            /// </summary>
            LowerLeInputLeUpper,
            LowerLeInputLtUpper,
            LowerLtInputLeUpper,
            LowerLtInputLtUpper
        }

        /// <summary>
        /// しきい値設定値種類
        /// </summary>
        public enum ThresholdSetting
        {
            /// <summary>
            /// ParseThresholdSettingHexCode yields Unused when a nibble is zero and None when it is
            /// nonzero but has none of the tested bits (in the upper nibble, only 0x40 set);
            /// ThresholdSettingToHexCode writes both as tv.cvp().
            /// </summary>
            None = 0,
            Unused,
            /// <summary>
            /// Only Manual carries a numeric threshold: the BCD parse and encode methods scale it
            /// for temperature and humidity, and InterlockConditionToString prints its value with a
            /// unit.
            /// </summary>
            Manual,
            Detection,
            Cancellation
        }

        /// <summary>
        /// 送信間隔（インターロック入力があった際に、何分間隔でリレー信号を送信し続けるか。0は送信を行わない）
        /// </summary>
        public int SendInterval;

        /// <summary>
        /// インターロック端子アドレス（BCDのN2:001、N2:003、…、N2:399） 
        /// </summary>
        public int InterlockAddress;

        /// <summary>
        /// 検出チャンネル数（BCDのN2:002、N2:004、…、N2:400）
        /// </summary>
        public int DetectionChNumber;

        /// <summary>
        /// インターロック条件（BCDのN2:001、N2:003、…、N2:399の下4桁）
        /// </summary>
        public InterlockCondition Condition;

        /// <summary>
        /// 上限しきい値設定値種類（BCDのN2:002、N2:004、…、N2:400の上位2桁）
        /// </summary>
        public ThresholdSetting UpperThresholdSetting;

        /// <summary>
        /// 下限しきい値設定値種類（BCDのN2:002、N2:004、…、N2:400の下位2桁） 
        /// </summary>
        public ThresholdSetting LowerThresholdSetting;

        /// <summary>
        /// 上限しきい値
        /// </summary>
        public double UpperThreshold;

        /// <summary>
        /// 下限しきい値
        /// </summary>
        public double LowerThreshold;

        /// <summary>
        /// 計測カテゴリ
        /// </summary>
        public EnvMcMeasurementCategory MeasCategory;

        /// <summary>
        /// ヒステリシス
        /// </summary>
        public double Differential;

        /// <summary>
        /// インターロック条件16進数表現←→インターロック条件変換
        /// </summary>
        /// <param name="hexCode">インターロック条件の16進数表現</param>
        /// <returns>インターロック条件</returns>
        public static InterlockCondition ParseInterlockConditionHexCode(string hexCode)
        {
            // A null code skips every comparison and yields None instead of throwing; matching is
            // exact string equality, so any code that equals none of the twelve tv members also
            // falls through to None.
            if (hexCode != null)
            {
                // Each branch here must use the same tv member that InterlockConditionToHexCode
                // uses for that condition, or a code written by the model will not read back as
                // the same condition.
                if (hexCode == tv.cun())
                {
                    return InterlockCondition.InputGtUpper;
                }
                else if (hexCode == tv.cvt())
                {
                    return InterlockCondition.InputGeUpper;
                }
                else if (hexCode == tv.cvu())
                {
                    return InterlockCondition.InputLeUpper;
                }
                else if (hexCode == tv.cvv())
                {
                    return InterlockCondition.InputLtUpper;
                }
                else if (hexCode == tv.cvw())
                {
                    return InterlockCondition.InputGtLower;
                }
                else if (hexCode == tv.cvx())
                {
                    return InterlockCondition.InputGeLower;
                }
                else if (hexCode == tv.cvy())
                {
                    return InterlockCondition.InputLeLower;
                }
                else if (hexCode == tv.cvz())
                {
                    return InterlockCondition.InputLtLower;
                }
                else if (hexCode == tv.cwa())
                {
                    return InterlockCondition.LowerLeInputLeUpper;
                }
                else if (hexCode == tv.cwb())
                {
                    return InterlockCondition.LowerLeInputLtUpper;
                }
                else if (hexCode == tv.cwc())
                {
                    return InterlockCondition.LowerLtInputLeUpper;
                }
                else if (hexCode == tv.cwd())
                {
                    return InterlockCondition.LowerLtInputLtUpper;
                }
            }

            // Reached for null input and for any code that matched no branch above.
            return InterlockCondition.None;
        }

        /// <summary>
        /// インターロック条件←→インターロック条件16進数表現変換
        /// </summary>
        /// <returns>インターロック条件の16進数表現</returns>
        public string InterlockConditionToHexCode()
        {
            // Each case mirrors a branch of ParseInterlockConditionHexCode; None and any value
            // outside the enum reach the default and produce an empty string.
            switch (Condition)
            {
                case InterlockCondition.InputGtUpper:
                    {
                        return tv.cun();
                    }

                case InterlockCondition.InputGeUpper:
                    {
                        return tv.cvt();
                    }

                case InterlockCondition.InputLeUpper:
                    {
                        return tv.cvu();
                    }

                case InterlockCondition.InputLtUpper:
                    {
                        return tv.cvv();
                    }

                case InterlockCondition.InputGtLower:
                    {
                        return tv.cvw();
                    }

                case InterlockCondition.InputGeLower:
                    {
                        return tv.cvx();
                    }

                case InterlockCondition.InputLeLower:
                    {
                        return tv.cvy();
                    }

                case InterlockCondition.InputLtLower:
                    {
                        return tv.cvz();
                    }

                case InterlockCondition.LowerLeInputLeUpper:
                    {
                        return tv.cwa();
                    }

                case InterlockCondition.LowerLeInputLtUpper:
                    {
                        return tv.cwb();
                    }

                case InterlockCondition.LowerLtInputLeUpper:
                    {
                        return tv.cwc();
                    }

                case InterlockCondition.LowerLtInputLtUpper:
                    {
                        return tv.cwd();
                    }

                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// しきい値設定値種類16進数表現←→しきい値設定値種類変換
        /// </summary>
        /// <param name="hexCode">しきい値設定値種類の16進数表現</param>
        /// <returns>しきい値設定値種類</returns>
        public static ThresholdSetting[] ParseThresholdSettingHexCode(string hexCode)
        {
            // Index 0 receives the setting decoded from bits 4–7 and index 1 the setting from bits
            // 0–3; ThresholdSettingToHexCode appends the upper setting before the lower one,
            // matching this order.
            ThresholdSetting[] tmpThresholdSetting = new ThresholdSetting[2];

            int tmp;
            // The code is prefixed with tv.cue() before Conversion.Val, and the double result is
            // cast to int, dropping any fraction; if Val yields 0, both nibbles decode as Unused.
            tmp = (int)Conversion.Val(tv.cue() + hexCode);

            // Within a nibble the bits are tested in priority order 0x80, 0x20, 0x10, so a value
            // of 0xA0 decodes as Manual even though the 0x20 bit is also set.
            if ((tmp & 0x80) != 0)
            {
                tmpThresholdSetting[0] = ThresholdSetting.Manual;
            }
            else if ((tmp & 0x20) != 0)
            {
                tmpThresholdSetting[0] = ThresholdSetting.Detection;
            }
            else if ((tmp & 0x10) != 0)
            {
                tmpThresholdSetting[0] = ThresholdSetting.Cancellation;
            }
            else if ((tmp & 0xF0) == 0)
            {
                tmpThresholdSetting[0] = ThresholdSetting.Unused;
            }
            else
            {
                tmpThresholdSetting[0] = ThresholdSetting.None;
            }

            // The low nibble repeats the same tests four bits lower; for example 0x82 gives Manual
            // at index 0 and Detection at index 1, and 0x01 gives Unused at index 0 and
            // Cancellation at index 1.
            if ((tmp & 0x8) != 0)
            {
                tmpThresholdSetting[1] = ThresholdSetting.Manual;
            }
            else if ((tmp & 0x2) != 0)
            {
                tmpThresholdSetting[1] = ThresholdSetting.Detection;
            }
            else if ((tmp & 0x1) != 0)
            {
                tmpThresholdSetting[1] = ThresholdSetting.Cancellation;
            }
            else if ((tmp & 0xF) == 0)
            {
                tmpThresholdSetting[1] = ThresholdSetting.Unused;
            }
            else
            {
                tmpThresholdSetting[1] = ThresholdSetting.None;
            }

            return tmpThresholdSetting;
        }

        /// <summary>
        /// しきい値設定値種類←→しきい値設定値種類16進数表現変換
        /// </summary>
        /// <returns>しきい値設定値種類の16進数表現</returns>
        public string ThresholdSettingToHexCode()
        {
            // The result is the upper part followed by the lower part, each taken from one of
            // three tv members or from tv.cvp() by default.
            StringBuilder retHexCode = new StringBuilder();

            switch (UpperThresholdSetting)
            {
                case ThresholdSetting.Manual:
                    {
                        retHexCode.Append(tv.cvq());
                        break;
                    }
                case ThresholdSetting.Detection:
                    {
                        retHexCode.Append(tv.cvr());
                        break;
                    }
                case ThresholdSetting.Cancellation:
                    {
                        retHexCode.Append(tv.cvs());
                        break;
                    }

                // Unused, None and any unlisted value all become tv.cvp(), so the difference
                // between Unused and None is not kept when written.
                default:
                    {
                        retHexCode.Append(tv.cvp());
                        break;
                    }
            }

            // Appended after the upper part, keeping the upper-then-lower order that
            // ParseThresholdSettingHexCode reads as index 0 then index 1.
            switch (LowerThresholdSetting)
            {
                case ThresholdSetting.Manual:
                    {
                        retHexCode.Append(tv.cvq());
                        break;
                    }
                case ThresholdSetting.Detection:
                    {
                        retHexCode.Append(tv.cvr());
                        break;
                    }
                case ThresholdSetting.Cancellation:
                    {
                        retHexCode.Append(tv.cvs());
                        break;
                    }

                default:
                    {
                        retHexCode.Append(tv.cvp());
                        break;
                    }
            }

            return retHexCode.ToString();
        }

        /// <summary>
        /// しきい値BCD表現←→しきい値変換
        /// </summary>
        /// <param name="bcdCode">しきい値BCD表現</param>
        /// <param name="setting">しきい値設定値種類</param>
        /// <param name="tempType">温度の表示種類</param>
        /// <param name="measCategory">計測カテゴリ</param>
        /// <returns>しきい値</returns>
        /// <remarks>しきい値設定値種類が手動の場合のみ有効な値が得られる</remarks>
        public static double ParseThresholdBcdCode(string bcdCode, ThresholdSetting setting,
                                    ValueDisplayTypeModel.TempDisplayType tempType, EnvMcMeasurementCategory measCategory)
        {
            // For a manual temperature threshold, the signed value is divided by 10 to give one
            // decimal place and then converted for tempType; for example a parsed 253 becomes 25.3
            // before the display conversion.
            if (setting == ThresholdSetting.Manual && measCategory == EnvMcMeasurementCategory.Temperature)
            {
                // 計測カテゴリが温度の場合は表示種類に応じた換算を行う
                return EnvMcUtility.ConvertCelToFahUseDispType(tempType, EnvMcUtility.ParseSignedStr(bcdCode) / (double)10);
            }
            else if (setting == ThresholdSetting.Manual && measCategory == EnvMcMeasurementCategory.Humidity)
            {
                // Humidity uses the same tenths scaling without unit conversion, so a parsed 455
                // becomes 45.5.
                return EnvMcUtility.ParseSignedStr(bcdCode) / (double)10;
            }
            else
            {
                // Every non-manual setting, and a manual setting in any other category, takes this
                // path: the code is prefixed with tv.cue() and read by Conversion.Val with no
                // division by 10, so the result is not on the tenths scale of the branches above.
                return Conversion.Val(tv.cue() + bcdCode);
            }
        }

        /// <summary>
        /// ヒステリシスBCD表現←→ヒステリシス変換
        /// </summary>
        /// <param name="bcdCode">ヒステリシスBCD表現</param>
        /// <param name="tempType">温度の表示種類</param>
        /// <param name="measCategory">計測カテゴリ</param>
        /// <returns>ヒステリシス</returns>
        public static double ParseDifferentialBcdCode(string bcdCode, ValueDisplayTypeModel.TempDisplayType tempType, EnvMcMeasurementCategory measCategory)
        {
            // tv.cvp() is prefixed to the code before the signed parse, and the result is always
            // divided by 10, so a parsed 25 gives a hysteresis of 2.5.
            double retVal = EnvMcUtility.ParseSignedStr(tv.cvp() + bcdCode) / (double)10;
            // Temperature uses the offset conversion, the same kind DifferentialToBcdCode
            // reverses, rather than the absolute conversion used for thresholds; other categories
            // keep the tenths value unchanged.
            if (measCategory == EnvMcMeasurementCategory.Temperature)
            {
                // 計測カテゴリが温度の場合は表示種類に応じた換算を行う
                retVal = EnvMcUtility.ConvertOffsetCelToFahUseDispType(tempType, retVal);
            }

            return retVal;
        }

        /// <summary>
        /// 上限しきい値←→上限しきい値BCD表現変換
        /// </summary>
        /// <param name="tempType">温度の表示種類</param>
        /// <returns>上限しきい値のBCD表現</returns>
        public string UpperThresholdToBcdCode(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // Reverses ParseThresholdBcdCode: the display-unit value is converted for tempType,
            // multiplied by 10 and cast to int, which truncates toward zero (12.37 gives 123),
            // then encoded as a signed code of width 4.
            if (UpperThresholdSetting == ThresholdSetting.Manual && MeasCategory == EnvMcMeasurementCategory.Temperature)
            {
                // 計測カテゴリが温度の場合は摂氏換算を行う
                return EnvMcUtility.ConvertSingedBcdStr((int)(EnvMcUtility.ConvertFahToCelUseDispType(tempType, UpperThreshold) * (double)10), 4);
            }
            else if (UpperThresholdSetting == ThresholdSetting.Manual && MeasCategory == EnvMcMeasurementCategory.Humidity)
            {
                // Humidity skips the unit conversion; for example 45.5 becomes 455 before
                // encoding.
                return EnvMcUtility.ConvertSingedBcdStr((int)(UpperThreshold * (double)10), 4);
            }
            else if (UpperThresholdSetting == ThresholdSetting.Detection || UpperThresholdSetting == ThresholdSetting.Cancellation)
            {
                // Detection and Cancellation have no numeric value, so the fixed tv.cvn() code is
                // written and UpperThreshold is ignored.
                return tv.cvn();
            }
            else
            {
                // Unused, None, and a Manual setting whose category is neither temperature nor
                // humidity all write tv.cvo(), so a manual value in another category is not
                // encoded.
                return tv.cvo();
            }
        }

        /// <summary>
        /// 下限しきい値←→下限しきい値BCD表現変換
        /// </summary>
        /// <param name="tempType">温度の表示種類</param>
        /// <returns>下限しきい値のBCD表現</returns>
        public string LowerThresholdToBcdCode(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // Uses the same conversion as UpperThresholdToBcdCode on the lower fields; a change to
            // the scaling or width in one must be matched in the other and in
            // ParseThresholdBcdCode.
            if (LowerThresholdSetting == ThresholdSetting.Manual && MeasCategory == EnvMcMeasurementCategory.Temperature)
            {
                // 計測カテゴリが温度の場合は摂氏換算を行う
                return EnvMcUtility.ConvertSingedBcdStr((int)(EnvMcUtility.ConvertFahToCelUseDispType(tempType, LowerThreshold) * (double)10), 4);
            }
            else if (LowerThresholdSetting == ThresholdSetting.Manual && MeasCategory == EnvMcMeasurementCategory.Humidity)
            {
                return EnvMcUtility.ConvertSingedBcdStr((int)(LowerThreshold * (double)10), 4);
            }
            else if (LowerThresholdSetting == ThresholdSetting.Detection || LowerThresholdSetting == ThresholdSetting.Cancellation)
            {
                // As on the upper side, Detection and Cancellation write the fixed tv.cvn() code
                // and LowerThreshold is not used.
                return tv.cvn();
            }
            else
            {
                // Unused, None, and a Manual setting outside temperature and humidity fall through
                // to tv.cvo().
                return tv.cvo();
            }
        }

        /// <summary>
        /// ヒステリシス←→ヒステリシスBCD表現変換
        /// </summary>
        /// <param name="dispType">温度の表示種類</param>
        /// <returns>ヒステリシスのBCD表現</returns>
        public string DifferentialToBcdCode(ValueDisplayTypeModel.TempDisplayType dispType)
        {
            double chgdDifferential;
            // Temperature hysteresis goes through the offset conversion that
            // ParseDifferentialBcdCode reverses; other categories use the stored value directly.
            if (MeasCategory == EnvMcMeasurementCategory.Temperature)
            {
                // 計測カテゴリが温度の場合は摂氏換算を行う
                chgdDifferential = EnvMcUtility.ConvertOffsetFahToCelUseDispType(dispType, Differential);
            }
            else
            {
                chgdDifferential = Differential;
            }

            // 10倍する
            chgdDifferential *= 10;

            // 範囲制限を行う
            chgdDifferential = Math.Min(chgdDifferential, 99);
            // Together with the Min above, this keeps the tenths value within 0–99: 2.5 gives 25,
            // 12.0 gives 120 clipped to 99, and a negative value gives 0.
            chgdDifferential = Math.Max(chgdDifferential, 0);

            // The cast drops the fraction (2.57 gives 25.7 and then 25), and tv.cvm() supplies the
            // format string for the resulting integer.
            return ((int)chgdDifferential).ToString(tv.cvm());
        }

        /// <summary>
        /// インターロック条件を文字列化
        /// </summary>
        /// <param name="tempType">温度の表示種類</param>
        /// <returns>インターロック条件文字列</returns>
        public string InterlockConditionToString(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // 上限側

            string upperStr;
            // A Manual setting shows the stored display-unit value formatted with tv.cuj() plus
            // the category's unit text. Detection and Cancellation use fixed resource text, and
            // any other setting leaves this part empty.
            switch (UpperThresholdSetting)
            {
                case ThresholdSetting.Manual:
                    {
                        upperStr = UpperThreshold.ToString(tv.cuj()) + EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasCategory);
                        break;
                    }
                case ThresholdSetting.Detection:
                    {
                        upperStr = Resources.UpperDetection;
                        break;
                    }
                case ThresholdSetting.Cancellation:
                    {
                        upperStr = Resources.UpperCancellation;
                        break;
                    }

                default:
                    {
                        upperStr = "";
                        break;
                    }
            }

            // 下限側

            string lowerStr;
            // Built the same way as the upper part, but using LowerThreshold and the lower-side
            // resource strings.
            switch (LowerThresholdSetting)
            {
                case ThresholdSetting.Manual:
                    {
                        lowerStr = LowerThreshold.ToString(tv.cuj()) + EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasCategory);
                        break;
                    }
                case ThresholdSetting.Detection:
                    {
                        lowerStr = Resources.LowerDetection;
                        break;
                    }
                case ThresholdSetting.Cancellation:
                    {
                        lowerStr = Resources.LowerCancellation;
                        break;
                    }

                default:
                    {
                        lowerStr = "";
                        break;
                    }
            }

            StringBuilder retVal = new StringBuilder();

            // Single-bound conditions read input, operator, threshold; range conditions read
            // lower, operator, input, operator, upper. A threshold part that was left empty above
            // shows nothing after its operator.
            switch (Condition)
            {
                case InterlockCondition.InputGtUpper:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.GreaterThan);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.InputGeUpper:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.GreaterEqual);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.InputLeUpper:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.InputLtUpper:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.InputGtLower:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.GreaterThan);
                        retVal.Append(lowerStr);
                        break;
                    }
                case InterlockCondition.InputGeLower:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.GreaterEqual);
                        retVal.Append(lowerStr);
                        break;
                    }
                case InterlockCondition.InputLeLower:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(lowerStr);
                        break;
                    }
                case InterlockCondition.InputLtLower:
                    {
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(lowerStr);
                        break;
                    }
                case InterlockCondition.LowerLeInputLeUpper:
                    {
                        retVal.Append(lowerStr);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.LowerLeInputLtUpper:
                    {
                        retVal.Append(lowerStr);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.LowerLtInputLeUpper:
                    {
                        retVal.Append(lowerStr);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessEqual);
                        retVal.Append(upperStr);
                        break;
                    }
                case InterlockCondition.LowerLtInputLtUpper:
                    {
                        retVal.Append(lowerStr);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(Resources.InputValue);
                        retVal.Append(Resources.LessThan);
                        retVal.Append(upperStr);
                        break;
                    }

                default:
                    {
                        // None and any value outside the enum produce only the tv.cvl() text,
                        // ignoring both threshold parts.
                        retVal.Append(tv.cvl());
                        break;
                    }
            }

            // The text is assembled purely from resource strings and the parts above, so its
            // wording and order follow the current Resources culture.
            return retVal.ToString();
        }

        /// <summary>
        /// 送信間隔を表す文字列を返す
        /// </summary>
        /// <returns>送信間隔を表す文字列</returns>
        public string SendIntervalToString()
        {
            // Zero shows the disabled resource text instead of a number; any other value,
            // including a negative one, is printed with int.ToString using the current culture.
            if (SendInterval == 0)
            {
                return Resources.InterlockOperation_SendInterval_Disabled;
            }
            else
            {
                return SendInterval.ToString();
            }
        }
    }
}
