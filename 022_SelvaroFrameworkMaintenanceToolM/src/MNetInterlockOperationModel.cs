/*
 * Holds the settings of one interlock entry as public fields and converts them between the code
 * strings defined in Mnet.Mu103 and display text built from Properties.Resources. The static Parse
 * methods turn received code strings into the enum and double values that a caller stores in the
 * fields. The instance methods read those fields back out, either as code strings for sending or
 * as readable text. Threshold values depend on their setting: ParseThresholdBcdCode needs the
 * ThresholdSetting that ParseThresholdSettingHexCode produced, and the BCD and text methods read
 * UpperThresholdSetting, LowerThresholdSetting and MeasCategory, so those fields must be set
 * before the values are converted. An unknown condition code parses to None, and None or an
 * unmatched enum value comes out as a hyphen, an empty string or a None code.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System;
    using System.Text;
    using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

    /// <summary>
    /// Marked [Serializable] so all public fields, including the nested enum values, can be
    /// serialized together. No field is checked when it is set; each method below works from
    /// whatever value is stored at the time it runs.
    /// </summary>
    [Serializable]
    public class MNetInterlockOperationModel
    {
        /// <summary>
        /// インターロック切替タイミング
        /// </summary>
        public int SendInterval;
        /// <summary>
        /// インターロックアドレス
        /// </summary>
        public int InterlockAddress;
        /// <summary>
        /// インターロックチャンネル
        /// </summary>
        public int InterlockChNo;
        /// <summary>
        /// DC出力対象室内機
        /// </summary>
        public int DetectionChNumber;
        /// <summary>
        /// インターロック動作条件
        /// </summary>
        public InterlockCondition Condition;
        /// <summary>
        /// 上限値設定
        /// </summary>
        public ThresholdSetting UpperThresholdSetting;
        /// <summary>
        /// 下限値設定
        /// </summary>
        public ThresholdSetting LowerThresholdSetting;
        /// <summary>
        /// 上限値
        /// </summary>
        public double UpperThreshold;
        /// <summary>
        /// 下限値
        /// </summary>
        public double LowerThreshold;
        /// <summary>
        /// 条件計測種別
        /// </summary>
        public EnvMcMeasurementCategory MeasCategory;
        /// <summary>
        /// 不感帯
        /// </summary>
        public double Differential;
        /// <summary>
        /// DC出力動作
        /// </summary>
        public int InterlockOutputText;

        /// <summary>
        /// Treats InterlockOutputText as a numeric code: 0 gives the DC-output mode text followed
        /// by the stop text, 1 gives the same mode text followed by the run text, and any other
        /// number gives only the hyphen literal.
        /// </summary>
        public string InterlockOutputTextToString()
        {
            StringBuilder loStrOutputText = new StringBuilder();
            switch (InterlockOutputText)
            {
                // A newly constructed instance has InterlockOutputText 0, so it displays as the
                // stop text rather than the hyphen.
                case 0:
                    loStrOutputText.Append(Properties.Resources.InterlockOperation_Mode_DcOutput);
                    loStrOutputText.Append(Properties.Resources.DcOutput_Stop);
                    break;
                case 1:
                    loStrOutputText.Append(Properties.Resources.InterlockOperation_Mode_DcOutput);
                    loStrOutputText.Append(Properties.Resources.DcOutput_Run);
                    break;
                default:
                    loStrOutputText.Append(Mnet.Literal.Hyphen);
                    break;
            }
            
            return loStrOutputText.ToString();
        }

        /// <summary>
        /// Names only the four input-event conditions; every threshold comparison and None fall
        /// through to the hyphen, so use the overload taking a TempDisplayType when thresholds must
        /// appear in the text.
        /// </summary>
        public string InterlockConditionToString()
        {
            StringBuilder loStrCond = new StringBuilder();
            switch (Condition)
            {
                case InterlockCondition.InputRunStart:
                    loStrCond.Append(Properties.Resources.InputRunStart);
                    break;
                case InterlockCondition.InputRunStop:
                    loStrCond.Append(Properties.Resources.InputRunStop);
                    break;
                case InterlockCondition.InputErrorStart:
                    loStrCond.Append(Properties.Resources.InputErrorStart);
                    break;
                case InterlockCondition.InputErrorStop:
                    loStrCond.Append(Properties.Resources.InputErrorStop);
                    break;
                default:
                    loStrCond.Append(Mnet.Literal.Hyphen);
                    break;
            }
            return loStrCond.ToString();
        }

        /// <summary>
        /// Compares the whole string against each Mu103 condition code constant, so case, padding
        /// and surrounding spaces must match exactly; a null string reaches default. The sixteen
        /// cases mirror InterlockConditionToHexCode, so a known code survives a parse-then-format
        /// round trip unchanged.
        /// </summary>
        public static InterlockCondition ParseInterlockConditionHexCode(string hexCode)
        {
            switch (hexCode)
            {
                case Mnet.Mu103.InterlockConditionCodeRunStart:        return InterlockCondition.InputRunStart;
                case Mnet.Mu103.InterlockConditionCodeRunStop:         return InterlockCondition.InputRunStop;
                case Mnet.Mu103.InterlockConditionCodeErrorStart:      return InterlockCondition.InputErrorStart;
                case Mnet.Mu103.InterlockConditionCodeErrorStop:       return InterlockCondition.InputErrorStop;
                case Mnet.Mu103.InterlockConditionCodeGtUpper:         return InterlockCondition.InputGtUpper;
                case Mnet.Mu103.InterlockConditionCodeGeUpper:         return InterlockCondition.InputGeUpper;
                case Mnet.Mu103.InterlockConditionCodeLeUpper:         return InterlockCondition.InputLeUpper;
                case Mnet.Mu103.InterlockConditionCodeLtUpper:         return InterlockCondition.InputLtUpper;
                case Mnet.Mu103.InterlockConditionCodeGtLower:         return InterlockCondition.InputGtLower;
                case Mnet.Mu103.InterlockConditionCodeGeLower:         return InterlockCondition.InputGeLower;
                case Mnet.Mu103.InterlockConditionCodeLeLower:         return InterlockCondition.InputLeLower;
                case Mnet.Mu103.InterlockConditionCodeLtLower:         return InterlockCondition.InputLtLower;
                case Mnet.Mu103.InterlockConditionCodeLeLowerLeUpper:  return InterlockCondition.LowerLeInputLeUpper;
                case Mnet.Mu103.InterlockConditionCodeLeLowerLtUpper:  return InterlockCondition.LowerLeInputLtUpper;
                case Mnet.Mu103.InterlockConditionCodeLtLowerLeUpper:  return InterlockCondition.LowerLtInputLeUpper;
                case Mnet.Mu103.InterlockConditionCodeLtLowerLtUpper:  return InterlockCondition.LowerLtInputLtUpper;
                default:                                               break;
            }
            // Reached for any unmatched code; a None condition later formats to an empty code
            // string and to a hyphen in text.
            return InterlockCondition.None;
        }

        /// <summary>
        /// Inverse of ParseInterlockConditionHexCode for the Condition field. None, and any integer
        /// cast to the enum that has no case, return string.Empty, so a caller sending this value
        /// must handle an empty code.
        /// </summary>
        public string InterlockConditionToHexCode()
        {
            switch (Condition)
            {
                case InterlockCondition.InputRunStart:         return Mnet.Mu103.InterlockConditionCodeRunStart;
                case InterlockCondition.InputRunStop:          return Mnet.Mu103.InterlockConditionCodeRunStop;
                case InterlockCondition.InputErrorStart:       return Mnet.Mu103.InterlockConditionCodeErrorStart;
                case InterlockCondition.InputErrorStop:        return Mnet.Mu103.InterlockConditionCodeErrorStop;
                case InterlockCondition.InputGtUpper:          return Mnet.Mu103.InterlockConditionCodeGtUpper;
                case InterlockCondition.InputGeUpper:          return Mnet.Mu103.InterlockConditionCodeGeUpper;
                case InterlockCondition.InputLeUpper:          return Mnet.Mu103.InterlockConditionCodeLeUpper;
                case InterlockCondition.InputLtUpper:          return Mnet.Mu103.InterlockConditionCodeLtUpper;
                case InterlockCondition.InputGtLower:          return Mnet.Mu103.InterlockConditionCodeGtLower;
                case InterlockCondition.InputGeLower:          return Mnet.Mu103.InterlockConditionCodeGeLower;
                case InterlockCondition.InputLeLower:          return Mnet.Mu103.InterlockConditionCodeLeLower;
                case InterlockCondition.InputLtLower:          return Mnet.Mu103.InterlockConditionCodeLtLower;
                case InterlockCondition.LowerLeInputLeUpper:   return Mnet.Mu103.InterlockConditionCodeLeLowerLeUpper;
                case InterlockCondition.LowerLeInputLtUpper:   return Mnet.Mu103.InterlockConditionCodeLeLowerLtUpper;
                case InterlockCondition.LowerLtInputLeUpper:   return Mnet.Mu103.InterlockConditionCodeLtLowerLeUpper;
                case InterlockCondition.LowerLtInputLtUpper:   return Mnet.Mu103.InterlockConditionCodeLtLowerLtUpper;
                case InterlockCondition.None:
                default:                                        break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Decodes one flag value into a two-element array: index 0 comes from the high nibble and
        /// describes the upper threshold, index 1 comes from the low nibble and describes the lower
        /// threshold, the same upper-then-lower order that ThresholdSettingToHexCode writes.
        /// </summary>
        public static ThresholdSetting[] ParseThresholdSettingHexCode(string hexCode)
        {
            // Conversion.Val reads the prefixed text only as far as it forms a number and returns
            // a double, which the int cast then truncates; each nibble is tested against its bits
            // one after another, and exactly one setting is chosen per nibble.
            ThresholdSetting[] loSetting = new ThresholdSetting[2];
            //****************************
            // コードを数値に変換
            //****************************
            var loIntValue = (int)Microsoft.VisualBasic.Conversion.Val(Mnet.Literal.Decimal + hexCode);
            // 上限
            if ((loIntValue & 0x80) != 0)
            {
                //0x80：手動（F6 DAN031入室エリア更新依頼対応）
                loSetting[0] = ThresholdSetting.Manual;
            }
            else if ((loIntValue & 0x20) != 0)
            {
                // 0x20：検知
                loSetting[0] = ThresholdSetting.Detection;
            }
            else if ((loIntValue & 0x10) != 0)
            {
                // 0x10：解除
                loSetting[0] = ThresholdSetting.Cancellation;
            }
            else if ((loIntValue & 0xF0) == 0)
            {
                // 未使用
                loSetting[0] = ThresholdSetting.Unused;
            }
            else
            {
                // 該当なし
                loSetting[0] = ThresholdSetting.None;
            }

            // 下限
            if ((loIntValue & 0x08) != 0)
            {
                //0x08：手動（F6 DAN031入室エリア更新依頼対応）
                loSetting[1] = ThresholdSetting.Manual;
            }
            else if ((loIntValue & 0x02) != 0)
            {
                // 0x02：検知
                loSetting[1] = ThresholdSetting.Detection;
            }
            else if ((loIntValue & 0x01) != 0)
            {
                // 0x01：解除
                loSetting[1] = ThresholdSetting.Cancellation;
            }
            else if ((loIntValue & 0x0F) == 0)
            {
                // 未使用
                loSetting[1] = ThresholdSetting.Unused;
            }
            else
            {
                // 該当なし
                loSetting[1] = ThresholdSetting.None;
            }
            // Bits are tested highest priority first within each nibble (0x80, 0x20, 0x10 above;
            // 0x08, 0x02, 0x01 below). A parsed value of 0x30 gives upper Detection; 0x82 gives
            // Manual and Detection; 0x0C gives Unused and Manual; 0x04 gives Unused and None,
            // because bit 0x04 matches no flag yet keeps the nibble non-zero.
            return loSetting;
        }

        /// <summary>
        /// Appends one flag code for the upper setting and then one for the lower setting, taken
        /// from the Mu103 ThresholdFlgCode constants. Every branch appends exactly once, so the
        /// result is an upper part followed by a lower part; None and any enum value without a case
        /// both append ThresholdFlgCodeNone.
        /// </summary>
        public string ThresholdSettingToHexCode()
        {
            StringBuilder loStrBldr = new StringBuilder();
            //****************************
            // 上限
            //****************************
            switch (UpperThresholdSetting)
            {
                case ThresholdSetting.Manual:       // F6 DAN031入室エリア更新依頼対応
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeManual);
                    break;
                case ThresholdSetting.Detection:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeDetection);
                    break;
                case ThresholdSetting.Cancellation:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeCancellation);
                    break;
                case ThresholdSetting.Unused:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeUnused);
                    break;
                case ThresholdSetting.None:
                default:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeNone);
                    break;
            }

            //****************************
            // 下限
            //****************************
            switch (LowerThresholdSetting)
            {
                // Same mapping as the upper switch above. Keep both switches in step, because only
                // the position of each appended part tells upper from lower.
                case ThresholdSetting.Manual:       // F6 DAN031入室エリア更新依頼対応
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeManual);
                    break;
                case ThresholdSetting.Detection:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeDetection);
                    break;
                case ThresholdSetting.Cancellation:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeCancellation);
                    break;
                case ThresholdSetting.Unused:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeUnused);
                    break;
                case ThresholdSetting.None:
                default:
                    loStrBldr.Append(Mnet.Mu103.ThresholdFlgCodeNone);
                    break;
            }
            return loStrBldr.ToString();
        }

        /// <summary>
        /// Reads a threshold value code according to its setting and category. A Manual temperature
        /// is parsed as a signed value in tenths, divided by 10.00 and passed through
        /// ConvertCelToFahUseDispType with tempType. A Manual humidity is the same tenths value
        /// without that conversion. Anything else, including Manual with another category, goes
        /// through Conversion.Val.
        /// </summary>
        public static double ParseThresholdBcdCode(string bcdCode, ThresholdSetting setting, ValueDisplayTypeModel.TempDisplayType tempType, EnvMcMeasurementCategory measCategory)
        {
            // F6 DAN031入室エリア更新依頼対応
            if (setting == ThresholdSetting.Manual && measCategory == EnvMcMeasurementCategory.Temperature)
            {
                // If ParseSignedStr yields 255, the value passed on is 25.5, which the conversion
                // then handles according to tempType; 10.00 is a double literal, so the quotient
                // keeps its fraction.
                return EnvMcUtility.ConvertCelToFahUseDispType(tempType, EnvMcUtility.ParseSignedStr(bcdCode) / 10.00);
            }
            else if (setting == ThresholdSetting.Manual && measCategory == EnvMcMeasurementCategory.Humidity)
            {
                return EnvMcUtility.ParseSignedStr(bcdCode) / 10.00;
            }
            // Detection, Cancellation, Unused and None settings all land here. The code is read as
            // a number with the Decimal literal prefixed, as in ParseThresholdSettingHexCode, and
            // no scaling by ten is applied.
            return Microsoft.VisualBasic.Conversion.Val(Mnet.Literal.Decimal + bcdCode);
        }

        /// <summary>
        /// Reverse of ParseThresholdBcdCode for UpperThreshold. A Manual temperature is converted
        /// back from the display unit chosen by tempType through ConvertFahToCelUseDispType, scaled
        /// to tenths and handed to ConvertSingedBcdStr with 4 as its second argument. A Manual
        /// humidity skips the conversion.
        /// </summary>
        public string UpperThresholdToBcdCode(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // F6 DAN031入室エリア更新依頼対応
            if (UpperThresholdSetting == ThresholdSetting.Manual && this.MeasCategory == EnvMcMeasurementCategory.Temperature)
            {
                double weight = EnvMcUtility.ConvertFahToCelUseDispType(tempType, this.UpperThreshold);
                // The int cast truncates toward zero, so 25.57 becomes 255 and -3.25 becomes -32
                // before encoding; any digits past the first decimal place are dropped.
                return EnvMcUtility.ConvertSingedBcdStr((int)(weight * 10.00), 4);
            }
            else if (UpperThresholdSetting == ThresholdSetting.Manual && this.MeasCategory == EnvMcMeasurementCategory.Humidity)
            {
                return EnvMcUtility.ConvertSingedBcdStr((int)(this.UpperThreshold * 10.00), 4);
            }
            //検知/解除
            if (UpperThresholdSetting == ThresholdSetting.Detection || UpperThresholdSetting == ThresholdSetting.Cancellation)
            {
                // Both Detection and Cancellation return ThresholdCodeDetection, so the value code
                // alone does not tell them apart; ThresholdSettingToHexCode writes a different
                // named flag constant for each.
                return Mnet.Mu103.ThresholdCodeDetection;
            }
            // Unused, None, and a Manual setting whose MeasCategory is neither temperature nor
            // humidity all encode as ThresholdCodeNone, so in that last case the manual value
            // itself is not sent.
            return Mnet.Mu103.ThresholdCodeNone;
        }

        /// <summary>
        /// Mirrors UpperThresholdToBcdCode for LowerThresholdSetting and LowerThreshold; make any
        /// change to the encoding in both methods so upper and lower values stay symmetric.
        /// </summary>
        public string LowerThresholdToBcdCode(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // F6 DAN031入室エリア更新依頼対応
            if (LowerThresholdSetting == ThresholdSetting.Manual && this.MeasCategory == EnvMcMeasurementCategory.Temperature)
            {
                double weight = EnvMcUtility.ConvertFahToCelUseDispType(tempType, this.LowerThreshold);
                // Truncates to tenths in the same way as the upper value: 18.49 becomes 184.
                return EnvMcUtility.ConvertSingedBcdStr((int)(weight * 10.00), 4);
            }
            else if (LowerThresholdSetting == ThresholdSetting.Manual && this.MeasCategory == EnvMcMeasurementCategory.Humidity)
            {
                return EnvMcUtility.ConvertSingedBcdStr((int)(this.LowerThreshold * 10.00), 4);
            }
            //検知/解除
            if (LowerThresholdSetting == ThresholdSetting.Detection || LowerThresholdSetting == ThresholdSetting.Cancellation)
            {
                return Mnet.Mu103.ThresholdCodeDetection;
            }
            return Mnet.Mu103.ThresholdCodeNone;
        }

        /// <summary>
        /// Builds the full condition text. First each threshold is turned into a fragment, then
        /// Condition decides which fragments and comparison words are joined. Unlike the
        /// parameterless overload, this one also spells out the twelve threshold comparisons.
        /// </summary>
        public string InterlockConditionToString(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // 上限
            string upperThreshold;
            switch (UpperThresholdSetting)
            {
                // UpperThreshold is formatted with the current culture's default double format, so
                // the decimal separator follows the running culture. The stored value is shown as
                // it is, followed by the unit text, without the tempType conversion that the BCD
                // methods apply.
                case ThresholdSetting.Manual:
                    // 上限値-> 文字列
                    upperThreshold = string.Format("{0}{1}",
                        UpperThreshold,
                        EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasCategory));
                    break;
                case ThresholdSetting.Detection:
                    upperThreshold = Properties.Resources.UpperDetection; // ->上限検出
                    break;
                case ThresholdSetting.Cancellation:
                    upperThreshold = Properties.Resources.UpperCancellation; // ->上限解除
                    break;
                // Unused has no case here and falls into default together with None, so an Unused
                // threshold contributes an empty fragment.
                case ThresholdSetting.None:
                default:
                    upperThreshold = string.Empty;
                    break;
            }

            // 下限
            string lowerThreshold;
            // The lower fragment follows the same rules as the upper one, including the empty
            // fragment for Unused and None.
            switch (LowerThresholdSetting)
            {
                case ThresholdSetting.Manual:
                    // 下限値-> 文字列
                    lowerThreshold = string.Format("{0}{1}", LowerThreshold,
                        EnvMcUtility.getMeasurementCategoryUnitStr(tempType, MeasCategory));
                    break;
                case ThresholdSetting.Detection:
                    lowerThreshold = Properties.Resources.LowerDetection; // 下限検出
                    break;
                case ThresholdSetting.Cancellation:
                    lowerThreshold = Properties.Resources.LowerCancellation; // 下限解除
                    break;
                case ThresholdSetting.None:
                default:
                    lowerThreshold = string.Empty;
                    break;
            }

            // Single-bound conditions write the input-value word, a comparison word and one
            // fragment. Range conditions write the lower fragment first; for example,
            // LowerLeInputLtUpper gives lower, LessEqual, InputValue, LessThan, upper, which reads
            // as lower ≤ input < upper.
            StringBuilder strCond = new StringBuilder();
            switch (Condition)
            {
                case InterlockCondition.InputRunStart:
                    strCond.Append(Properties.Resources.InputRunStart);
                    break;
                case InterlockCondition.InputRunStop:
                    strCond.Append(Properties.Resources.InputRunStop);
                    break;
                case InterlockCondition.InputErrorStart:
                    strCond.Append(Properties.Resources.InputErrorStart);
                    break;
                case InterlockCondition.InputErrorStop:
                    strCond.Append(Properties.Resources.InputErrorStop);
                    break;
                // If the threshold used here is Unused or None, its fragment is empty, so the text
                // ends right after the comparison word.
                case InterlockCondition.InputGtUpper:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.GreaterThan);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.InputGeUpper:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.GreaterEqual);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.InputLeUpper:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.InputLtUpper:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.InputGtLower:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.GreaterThan);
                    strCond.Append(lowerThreshold);
                    break;
                case InterlockCondition.InputGeLower:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.GreaterEqual);
                    strCond.Append(lowerThreshold);
                    break;
                case InterlockCondition.InputLeLower:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(lowerThreshold);
                    break;
                case InterlockCondition.InputLtLower:
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(lowerThreshold);
                    break;
                case InterlockCondition.LowerLeInputLeUpper:
                    strCond.Append(lowerThreshold);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.LowerLeInputLtUpper:
                    strCond.Append(lowerThreshold);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.LowerLtInputLeUpper:
                    strCond.Append(lowerThreshold);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessEqual);
                    strCond.Append(upperThreshold);
                    break;
                case InterlockCondition.LowerLtInputLtUpper:
                    strCond.Append(lowerThreshold);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(Properties.Resources.InputValue);
                    strCond.Append(Properties.Resources.LessThan);
                    strCond.Append(upperThreshold);
                    break;
                // None and any unlisted value yield just the hyphen, the same result as the
                // parameterless overload.
                case InterlockCondition.None:
                default:
                    strCond.Append(Mnet.Literal.Hyphen);
                    break;
            }
            return strCond.ToString();
        }

        /// <summary>
        /// Returns the hyphen literal whatever SendInterval holds; the field is not read here.
        /// </summary>
        public string SendIntervalToString()
        {
            return Mnet.Literal.Hyphen;
        }

        /// <summary>
        /// インターロック動作条件
        /// </summary>
        public enum InterlockCondition
        {
            /// <summary>
            /// 該当なし
            /// </summary>
            None                = 0,
            /// <summary>
            /// 入力_運転開始
            /// </summary>
            InputRunStart       = 1,
            /// <summary>
            /// 入力_運転終了
            /// </summary>
            InputRunStop        = 2,
            /// <summary>
            /// 入力_異常開始
            /// </summary>
            InputErrorStart     = 3,
            /// <summary>
            /// 入力_異常終了
            /// </summary>
            InputErrorStop      = 4,
            /// <summary>
            /// 「入力値」＞「上限値」
            /// </summary>
            InputGtUpper        = 11,
            /// <summary>
            /// 「入力値」≧「上限値」
            /// </summary>
            InputGeUpper        = 12,
            /// <summary>
            /// 「入力値」≦「上限値」
            /// </summary>
            InputLeUpper        = 13,
            /// <summary>
            /// 「入力値」＜「上限値」
            /// </summary>
            InputLtUpper        = 14,
            /// <summary>
            /// 「入力値」＞下限値
            /// </summary>
            InputGtLower        = 21,
            /// <summary>
            /// 「入力値」≧「下限値」
            /// </summary>
            InputGeLower        = 22,
            /// <summary>
            /// 「入力値」≦「下限値」
            /// </summary>
            InputLeLower        = 23,
            /// <summary>
            /// 「入力値」＜「下限値」
            /// </summary>
            InputLtLower        = 24,
            /// <summary>
            /// 「下限値」≦「入力値」≦「上限値」
            /// </summary>
            LowerLeInputLeUpper = 31,
            /// <summary>
            /// 「下限値」≦「入力値」＜「上限値」
            /// </summary>
            LowerLeInputLtUpper = 32,
            /// <summary>
            /// 「下限値」＜「入力値」≦「上限値」
            /// </summary>
            LowerLtInputLeUpper = 33,
            /// <summary>
            /// 「下限値」＜「入力値」＜「上限値」
            /// </summary>
            LowerLtInputLtUpper = 34
        }
        
        /// <summary>
        /// 上限値／下限値／不感帯入力フラグ
        /// </summary>
        public enum ThresholdSetting
        {
            /// <summary>
            /// 該当なし
            /// </summary>
            None        = 0,
            /// <summary>
            /// 使用しない
            /// </summary>
            Unused      = 1,
            /// <summary>
            /// 手動
            /// </summary>
            Manual      = 2,
            /// <summary>
            /// 検知
            /// </summary>
            Detection   = 3,
            /// <summary>
            /// 解除
            /// </summary>
            Cancellation = 4
        }
    }
}
