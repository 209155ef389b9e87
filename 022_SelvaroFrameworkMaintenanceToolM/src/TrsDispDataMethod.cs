/*
 * Turns raw Mnet values, held as strings of two-character byte fields, into display text chosen by
 * a numeric conversion pattern, and also maps data lengths and patterns to display table numbers.
 * Building an instance or calling UpdateDisplayUnit fills static unit flags and a static
 * DisplayType that every later conversion reads, so a unit change made anywhere applies to all
 * callers. TrsDispData hands the value to TrsDispData_Sub, which masks and byte-swaps some
 * patterns, resets the multiple-bit flag and dispatches through a static table of handlers.
 * Handlers format through the SprintfString overloads or through bit decoders, and many
 * unit-converting handlers first re-enter TrsDispData_Sub with a base pattern and then convert its
 * text. The public ConvTemp, ConvTempDif, ConvPres and ConvRound helpers round converted numbers
 * away from zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Linq;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Holds no per-instance data: every field and handler is static, so an instance only serves to
    /// set the shared unit settings through its constructor and the two flag properties.
    /// </summary>
    public class TrsDispDataMethod
    {
        // Data lengths of the unit-number and circuit-number items, whose display table numbers
        // OpenDBConvert keeps. Values as their names read; each has the 0x80 bit that makes
        // GetDBDispPattern use the item's own table number.
        public const int DATLEN_128B_UNIT_NO = 128;
        public const int DATLEN_144B_CIRCUIT_NO = 144;
        public const int DATLEN_145B_CIRCUIT_NO = 145;

        /// <summary>
        /// Shape of every handler in the pattern table: it gets the value text and may set the flag
        /// to true when a bit decoder counts more than one set bit; handlers that never touch the
        /// flag leave the false that TrsDispData_Sub wrote before dispatch.
        /// </summary>
        private delegate string TrsDispDataProc(string valueStr, ref bool aSomeBitOnState);

        /// <summary>
        /// True when temperatures are shown in Fahrenheit; temperature handlers apply the 9/5
        /// scale, plus 32 for absolute values, only when it is set.
        /// </summary>
        private static bool _yardPoundFlag = false;
        /// <summary>
        /// True when pressures are shown in PSI; several pressure handlers test DisplayType for MPa
        /// first, so in those this flag only matters when DisplayType is not MPa.
        /// </summary>
        private static bool _yardPoundPressureFlag = false;
        /// <summary>
        /// Wraps the static field, so assigning it on any instance changes conversions for every
        /// caller; it does not update DisplayType, so after a direct assignment the flag and
        /// DisplayType.TempDispType may no longer match.
        /// </summary>
        public bool YardPoundFlag
        {
            get
            {
                return _yardPoundFlag;
            }
            set
            {
                _yardPoundFlag = value;
            }
        }
        /// <summary>
        /// Shared in the same way as YardPoundFlag; the handlers for patterns 228, 243, 251 and 253
        /// still choose MPa from DisplayType before looking at this flag, while 224 and 227 look
        /// only at the flag.
        /// </summary>
        public bool YardPoundPressureFlag
        {
            get
            {
                return _yardPoundPressureFlag;
            }
            set
            { 
                _yardPoundPressureFlag = value;
            }
        }

        /// <summary>
        /// Copy of the last settings given to UpdateDisplayUnit; it stays null until that method or
        /// the constructor has run, and the MPa checks read its PressureDispType, so those pressure
        /// patterns need one of them called first.
        /// </summary>
        public static ValueDisplayTypeModel DisplayType
        {
            get;
            private set;
        }

        /// <summary>
        /// Refreshes the shared static settings from valueType; a second instance built with other
        /// settings overwrites what the first one set.
        /// </summary>
        public TrsDispDataMethod(ValueDisplayTypeModel valueType)
        {
            UpdateDisplayUnit(valueType);
        }

        /// <summary>
        /// Derives both flags from the temperature and pressure display types and stores a fresh
        /// model; a null valueType throws on the first line, before any static state changes, so
        /// the previous settings stay intact.
        /// </summary>
        public static void UpdateDisplayUnit(ValueDisplayTypeModel valueType)
        {
            _yardPoundFlag = (valueType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit);
            _yardPoundPressureFlag = (valueType.PressureDispType == ValueDisplayTypeModel.PressureDisplayType.PSI);
            // The stored copy keeps the caller's temperature, pressure and capacity types but
            // always carries the same fixed brand value, whatever brand valueType held.
            DisplayType = new ValueDisplayTypeModel(valueType.TempDispType, valueType.PressureDispType, valueType.CapacityDispType, ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);
        }

        #region 通常データ

        /// <summary>
        /// TRS表示パターンによる変換
        /// </summary>
        /// <param name="ValueStr">Mnetからの読み込み値</param>
        /// <param name="TransPattern">TRS表示変換パターン</param>
        /// <param name="aSomeBitOnState">複数か所ATONか判定</param>
        /// <returns>TRS表示データl</returns>
        public string TrsDispData(string ValueStr, int TransPattern, ref bool aSomeBitOnState)
        {
            // Delegates to the static worker; the result is empty for a pattern with no handler,
            // and aSomeBitOnState comes back false unless a bit decoder saw more than one set bit.
            return TrsDispData_Sub(ValueStr, TransPattern, ref aSomeBitOnState);
        }

        /// <summary>
        /// Chooses a display table number: items whose data length has the 0x80 bit use their own
        /// table number, with 0 meaning the default 1000, and other items go by pattern. For
        /// example datLen 144 (0x90) with dspTblNo 0 gives 1000 and with dspTblNo 12 gives 12,
        /// while datLen 2 with pattern 243 gives 1200.
        /// </summary>
        public static short GetDBDispPattern(int datLen, int trsPtn, int dspTblNo)
        {
            // Tested before the pattern, so for such lengths trsPtn is ignored, even an extended
            // pattern such as 243 that would otherwise give 1200.
            if ((datLen & 0x80) != 0)
            {
                if (dspTblNo == 0)
                {
                    return 1000;
                }
                return (short)dspTblNo;
            }

            // The switch uses the pattern exactly as the caller passes it, not the value
            // TrsDispData_Sub masks it to.
            switch (trsPtn)
            {
                case 0:
                case 5:
                case 11:
                case 14:
                case 18:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 48:
                case 50:
                case 51:
                case 62:
                case 67:
                case 68:
                case 69:
                case 73:
                case 74:
                case 75:
                case 76:
                case 77:
                case 78:
                case 80:
                case 81:
                    // These patterns use the item's own table number just like the 0x80 length
                    // case; dspTblNo is narrowed to short, so it must stay within short range to
                    // come back unchanged.
                    if (dspTblNo == 0)
                    {
                        return 1000;
                    }
                    return (short)dspTblNo;
                // Extended patterns map by group to the fixed numbers 1100, 1110, 1201 or 1200,
                // whatever dspTblNo holds.
                case 225:
                case 226:
                case 229:
                case 230:
                case 241:
                case 244:
                case 247:
                case 248:
                case 249:
                case 252:
                    return 1100;
                case 242:
                case 245:
                case 246:
                case 250:
                case 254:
                    return 1110;
                case 224:
                case 227:
                    return 1201;
                case 228:
                case 243:
                case 251:
                case 253:
                    return 1200;
                // Any pattern listed nowhere above, such as 79 or 139, gives 1000, even though 139
                // is displayed through pattern 11.
                default:
                    return 1000;
            }
        }

        /// <summary>
        /// Handlers keyed by the pattern after TrsDispData_Sub has masked it; keys 224 to 254 are
        /// reached unmasked, and a pattern with no key here (for example 79, 85 to 87, 90 to 127,
        /// 231 to 240 or 255) yields an empty string. The delegates are built once, when the type
        /// is first used.
        /// </summary>
        private static Dictionary<int, TrsDispDataProc> _trsDispDataProcTable =
            new Dictionary<int, TrsDispDataProc>
            {
                {0, DispTypeNormalRaw},
                {1, DispTypeNormalSigned1},
                {2, DispTypeNormalDec},
                {3, DispTypeNormalDec2},
                {4, DispTypeNormalThermistorTemp},
                {5, DispTypeNormalTempSign},
                {6, DispTypeNormalElectricPosTemp},
                {7, DispTypeNormalElectricNegTemp},
                {8, DispTypeNormalInstalledFlag},
                {9, DispTypeNormalShift4},
                {10, DispTypeNormalYeelMonitor},
                {11, DispTypeNormalLeakage},
                {12, DispTypeNormalNonZeroFlag},
                {13, DispTypeNormalTimes100},
                {14, DispTypeNormalCompStatus},
                {15, DispTypeNormalExvPosOa},
                {16, DispTypeNormalDec1},
                {17, DispTypeNormalCompType},
                {18, DispTypeNormalValidValue},
                {19, DispTypeNormalTime},
                {20, DispTypeNormalThermistorDecimal},
                {21, DispTypeNormalPercentInv},
                {22, DispTypeNormalModeCode1},
                {23, DispTypeNormalModeCode2},
                {24, DispTypeNormalModeCode3},
                {25, DispTypeNormalModeCode4},
                {26, DispTypeNormalVesselKind},
                {27, DispTypeNormalConvertDateTime},
                {28, DispTypeNormalSigned3},
                {29, DispTypeNormalStatusBit01},
                {30, DispTypeNormalStatusBit09},
                {31, DispTypeNormalStatusBit12},
                {32, DispTypeBitLabels6},
                {33, DispTypeBitLabelsShifted},
                {34, DispTypeStatusSet4},
                {35, DispTypeStatusSet7},
                {36, DispTypeStatusSet2},
                {37, DispTypeMcSource},
                {38, DispTypeBitLabels8Ex},
                {39, DispTypeStatusSet3},
                {40, DispTypeUnloadReason},
                {41, DispTypeStatusPriority},
                {42, DispTypeNormalFlagFuryUserif},
                {43, DispTypeStatusSet1},
                {44, DispTypeStatusSet5},
                {45, DispTypeBitLabels8},
                {46, DispTypeOptionBit},
                {47, DispTypeNormalThousandth},
                {48, DispTypeStatusSet6},
                {49, DispTypeMasterSxfS10Temp},
                {50, DispTypeStatusSet8},
                {51, DispTypeMasterSxfFanPos},
                {52, DispTypeMasterCapacity},
                {53, DispTypeMasterEndurance},
                {54, DispTypeMasterSigned3Valid},
                {55, DispTypeMasterSigned1Valid},
                {56, DispTypeMasterHexToDec},
                {57, DispTypeMasterTenthFix},
                {58, DispTypeMasterThirtySecond},
                {59, DispTypeMasterScale0056},
                {60, DispTypeBitStringMsbFirst},
                {61, DispTypeBitStringLsbFirst},
                {62, DispTypeMinutesToTime},
                {63, DispTypeNormalSigned2},
                {64, DispTypeNormalPercent},
                {65, DispTypeNormalAscii},
                {66, DispTypeNormalLogicData},
                {67, DispTypeMasterByOtherMessage},
                {68, DispTypeNormalLimitType2},
                {69, DispTypeNormalFDiv},
                {70, DispTypeNormalConvertShortDate},
                {71, DispTypeOffset800},
                {72, DispTypeAsciiDigits},
                {73, DispTypeTwoBitsFromByte5},
                {74, DispTypeTwoBitsFromByte4Shift2},
                {75, DispTypeTwoBitsFromByte3Shift4},
                {76, DispTypeTwoBitsFromByte2Shift6},
                {77, DispTypeTwoBitsFromByte1Shift4},
                {78, DispTypeTwoBitsFromByte4},
                {80, DispTypeTwoBitsFromByte3Shift2},
                {81, DispTypeTwoBitsFromByte2Shift4},
                {82, DispTypeNumericSigned},
                {83, DispTypeSigned2Temp},
                {84, DispTypeSignedByteTemp},
                {88, DispTypeSignedByte},
                {89, DispTypeValidWord},
                {224, DispTypeExPressure3},
                {225, DispTypeExTempSearch},
                {226, DispTypeExTempDiff16},
                {227, DispTypeExPressure2},
                {228, DispTypeExPressureHundredth},
                {229, DispTypeExTempHundredth},
                {230, DispTypeExTempClamped},
                {241, DispTypeExTempValid},
                {242, DispTypeExTempDiff},
                {243, DispTypeExPressure1},
                {244, DispTypeExTempSearch10},
                {245, DispTypeExTempDiff10},
                {246, DispTypeExTempDiff11},
                {247, DispTypeExTemp16},
                {248, DispTypeExTemp20},
                {249, DispTypeExTemp139},
                {250, DispTypeExTempDiff139},
                {251, DispTypeExPressure139},
                {252, DispTypeExTemp132},
                {253, DispTypeExPressure134},
                {254, DispTypeExTempDiff134}
            };

        /// <summary>
        /// Shared worker for the public entry point and for handlers that need a base conversion
        /// first; patterns 139, 132 and 134, which those handlers pass, mask to 11, 4 and 6 and get
        /// their two byte fields swapped.
        /// </summary>
        private static string TrsDispData_Sub(string valueStr, int transPattern, ref bool someBitOnState)
        {
            string TrsDispData_SubRet = "";
            int pattern = transPattern;
            // Applies to patterns whose 0x80 bit is set but whose top nibble is neither E nor F,
            // that is 0x80 to 0xDF: 0x8B (139) becomes 11 and "1234" becomes "3412". Patterns from
            // 0xE0 upward are left alone so they reach table entries 224 to 254, and patterns
            // below 0x80 pass through unchanged.
            if (((pattern & 0xf0) != 0xf0) && ((pattern & 0xf0) != 0xe0) && ((pattern & 0x80) != 0))
            {
                pattern = pattern & 0x7F;
                // Only a four-character value gets a true swap of its two fields: a six-character
                // "123456" becomes "5612", and a one-character value is repeated.
                valueStr = Microsoft.VisualBasic.Strings.Right(valueStr, 2) + Microsoft.VisualBasic.Strings.Left(valueStr, 2);
            }
            // Reset after masking and before dispatch, so a true from an earlier call never
            // survives; nested calls made by handlers reset it again, so an outer handler sees
            // only the inner call's outcome.
            someBitOnState = false;

            // An unknown pattern skips the call and leaves the initial empty result.
            if (_trsDispDataProcTable.ContainsKey(pattern))
            {
                TrsDispData_SubRet = _trsDispDataProcTable[pattern].Invoke(valueStr, ref someBitOnState);
            }

            return TrsDispData_SubRet;
        }

        /// <summary>
        /// Pattern 0 returns the text untouched, invalid codes included.
        /// </summary>
        private static string DispTypeNormalRaw(string value, ref bool someBitOn)
        {
            return value;
        }

        /// <summary>
        /// Pattern 1: signed through the four-argument SprintfString, where the 0x80 bit of the
        /// first field is the sign, divided by 10 and shown with one decimal in five columns.
        /// </summary>
        private static string DispTypeNormalSigned1(string value, ref bool someBitOn)
        {
            return SprintfString(value, 1, true, 1);
        }

        /// <summary>
        /// Pattern 2: unsigned, unscaled, no decimals, padded to four columns; a non-digit between
        /// the first and last character gives an empty string.
        /// </summary>
        private static string DispTypeNormalDec(string value, ref bool someBitOn)
        {
            return SprintfString(value, 0, false, 0);
        }

        /// <summary>
        /// Pattern 3: unsigned, divided by 100, two decimals in five columns.
        /// </summary>
        private static string DispTypeNormalDec2(string value, ref bool someBitOn)
        {
            return SprintfString(value, 2, false, 2);
        }

        /// <summary>
        /// Pattern 4, also reached as 132 with swapped fields: polynomial conversion in
        /// ThermistorTemp.
        /// </summary>
        private static string DispTypeNormalThermistorTemp(string value, ref bool someBitOn)
        {
            return ThermistorTemp(value);
        }

        /// <summary>
        /// Pattern 5: the value parsed by Conversion.Val with the SIGN_PLUSMINUS prefix, printed
        /// with plain ToString and no padding.
        /// </summary>
        private static string DispTypeNormalTempSign(string value, ref bool someBitOn)
        {
            string sWork = "";
            // Either of the two thermal invalid codes leaves the result empty instead of a number.
            if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_HIGH && value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
            {
                sWork = Conversion.Val(MnetConst.SIGN_PLUSMINUS + value).ToString();
            }
            return sWork;
        }

        /// <summary>
        /// Pattern 6, also reached as 134 with swapped fields: parsed value over 10 with one
        /// decimal; Right keeps the last five characters, so longer text loses its leading
        /// characters rather than widening the column.
        /// </summary>
        private static string DispTypeNormalElectricPosTemp(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 10f, 5, 1), 5);
        }

        /// <summary>
        /// Pattern 7: as pattern 6 but over 100 with two decimals, still cut to five characters.
        /// </summary>
        private static string DispTypeNormalElectricNegTemp(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 2), 5);
        }

        /// <summary>
        /// Pattern 8: the on flag only for an exact match with CONNECTSTATUS_CONNECTED_UNABLE_CTL;
        /// every other text, empty included, gives the off flag.
        /// </summary>
        private static string DispTypeNormalInstalledFlag(string value, ref bool someBitOn)
        {
            string DispTypeNormalInstalledFlag = MnetConst.DISPLAYTYPE_FLAG_OFF;
            if (value == MnetConst.CONNECTSTATUS_CONNECTED_UNABLE_CTL)
                DispTypeNormalInstalledFlag = MnetConst.DISPLAYTYPE_FLAG_ON;
            return DispTypeNormalInstalledFlag;
        }

        /// <summary>
        /// Pattern 9: the three-argument SprintfString, which always reads the first field's 0x80
        /// bit as a sign; divided by 10000 with four decimals, padded to seven columns.
        /// </summary>
        private static string DispTypeNormalShift4(string value, ref bool someBitOn)
        {
            return SprintfString(value, 4, 4);
        }

        /// <summary>
        /// Pattern 10: signed over 10 with no decimals; RTrim drops trailing spaces and Right keeps
        /// three columns, and patterns 244 and 245 reuse this as their Celsius form.
        /// </summary>
        private static string DispTypeNormalYeelMonitor(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(3) + Strings.RTrim(SprintfString(value, 1, true, 0)), 3);
        }

        /// <summary>
        /// Pattern 11, also reached as 139 with swapped fields: the same invalid codes as pattern 5
        /// give blank; otherwise the parsed value over 100 with one decimal in five columns.
        /// </summary>
        private static string DispTypeNormalLeakage(string value, ref bool someBitOn)
        {
            string sWork = "";
            if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_HIGH && value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
            {
                sWork = Strings.Right(Strings.Space(5) + SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1), 5);
            }
            return sWork;
        }

        /// <summary>
        /// Pattern 12: on unless the parsed value, truncated to an integer, is zero.
        /// </summary>
        private static string DispTypeNormalNonZeroFlag(string value, ref bool someBitOn)
        {
            string ret = MnetConst.DISPLAYTYPE_FLAG_ON;
            if ((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) == 0)
            {
                ret = MnetConst.DISPLAYTYPE_FLAG_OFF;
            }
            return ret;
        }

        /// <summary>
        /// Pattern 13: parsed value truncated to an integer and multiplied by 100, so 7 shows as
        /// 700 in five columns.
        /// </summary>
        private static string DispTypeNormalTimes100(string value, ref bool someBitOn)
        {
            return SprintfString((float)((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 100), 5, 0);
        }

        private static string DispTypeNormalCompStatus(string value, ref bool someBitOn)
        {
            return ConvertCompStatus(value);
        }

        /// <summary>
        /// Pattern 15: share of 9000 as a percentage, rounded by adding 0.5 and truncating: 4500
        /// gives 50.5 before truncation and shows 50, 100 gives about 1.61 and shows 1; the result
        /// is right-aligned in three columns.
        /// </summary>
        private static string DispTypeNormalExvPosOa(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(3) + Strings.RTrim(SprintfString((float)Conversion.Fix(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 9000d * 100d + 0.5), 5, 0)), 3);
        }

        /// <summary>
        /// Pattern 16, the base of 226 and 247: unsigned over 10 with one decimal in five columns.
        /// </summary>
        private static string DispTypeNormalDec1(string value, ref bool someBitOn)
        {
            return SprintfString(value, 1, false, 1);
        }

        /// <summary>
        /// Pattern 17: the three-argument SprintfString with no scaling, padded to six, then
        /// trailing spaces removed and the last four columns kept.
        /// </summary>
        private static string DispTypeNormalCompType(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(4) + Strings.RTrim(SprintfString(value, 0, 0)), 4);
        }

        /// <summary>
        /// Pattern 18: DATA_INVALID_CODE shows blank; otherwise the parsed value with plain
        /// ToString.
        /// </summary>
        private static string DispTypeNormalValidValue(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value != MnetConst.DATA_INVALID_CODE)
            {
                ret = Conversion.Val(MnetConst.SIGN_PLUSMINUS + value).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pattern 19: parsed value truncated and multiplied by 10, so 12 shows as "  120"; Right
        /// cuts anything over five characters.
        /// </summary>
        private static string DispTypeNormalTime(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + ((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 10).ToString(), 5);
        }

        /// <summary>
        /// Pattern 20, the base of 248: sensor count converted through ThermistorTempDecimal.
        /// </summary>
        private static string DispTypeNormalThermistorDecimal(string value, ref bool someBitOn)
        {
            return ThermistorTempDecimal(value);
        }

        /// <summary>
        /// Pattern 21: 100 minus the truncated value in three columns, so 30 shows as " 70".
        /// </summary>
        private static string DispTypeNormalPercentInv(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(3) + (100 - (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value)).ToString(), 3);
        }

        /// <summary>
        /// Patterns 22 to 25 turn set bits into a two-column mode code through the ConvertModeCode
        /// helpers, each reading a different part of the value.
        /// </summary>
        private static string DispTypeNormalModeCode1(string value, ref bool someBitOn)
        {
            return ConvertModeCode1(value);
        }

        private static string DispTypeNormalModeCode2(string value, ref bool someBitOn)
        {
            return ConvertModeCode2(value);
        }

        private static string DispTypeNormalModeCode3(string value, ref bool someBitOn)
        {
            return ConvertModeCode3(value);
        }

        private static string DispTypeNormalModeCode4(string value, ref bool someBitOn)
        {
            return ConvertModeCode4(value);
        }

        /// <summary>
        /// Pattern 26: the second field (characters 3 and 4) is parsed and shown only when the
        /// first field equals VESSEL_NO_ACTIVE; any other first field shows FORMAT_PAD.
        /// </summary>
        private static string DispTypeNormalVesselKind(string value, ref bool someBitOn)
        {
            string DispTypeNormalVesselKind = MnetConst.FORMAT_PAD;
            if (Strings.Left(value, 2) == MnetConst.VESSEL_NO_ACTIVE)
            {
                DispTypeNormalVesselKind = Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Mid(value, 3, 2)).ToString();
            }
            return DispTypeNormalVesselKind;
        }

        /// <summary>
        /// Pattern 27: the first field selects the kind and the rest is the number;
        /// DATE_TIME_YEAR_MONTH multiplies by 10, TIMER_23 by 100, and any other kind shows
        /// FORMAT_5STR_STAR.
        /// </summary>
        private static string DispTypeNormalConvertDateTime(string value, ref bool someBitOn)
        {
            string kind = Strings.Left(value, 2);
            value = Strings.Mid(value, 3);
            string dispDataReturn = "";

            if (kind == MnetConst.DATE_TIME_YEAR_MONTH)
            {
                dispDataReturn = SprintfString((float)((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 10), 5, 0);
            }
            else if (kind == MnetConst.TIMER_23)
            {
                dispDataReturn = SprintfString((float)((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 100), 5, 0);
            }
            else
            {
                dispDataReturn = MnetConst.FORMAT_5STR_STAR;
            }

            return dispDataReturn;
        }

        /// <summary>
        /// Pattern 28: signed over 1000 with three decimals in five columns, the same conversion
        /// that patterns 54 and 224 use.
        /// </summary>
        private static string DispTypeNormalSigned3(string value, ref bool someBitOn)
        {
            return SprintfString(value, 3, true, 3);
        }

        /// <summary>
        /// Patterns 29 to 31 pick one label from the first byte by bit priority and never set the
        /// multiple-bit flag.
        /// </summary>
        private static string DispTypeNormalStatusBit01(string value, ref bool someBitOn)
        {
            return DecodeStatusBit01(value);
        }

        private static string DispTypeNormalStatusBit09(string value, ref bool someBitOn)
        {
            return DecodeStatusBit09(value);
        }

        private static string DispTypeNormalStatusBit12(string value, ref bool someBitOn)
        {
            return DecodeStatusBit12(value);
        }

        /// <summary>
        /// Handlers from here that pass the flag on use decoders in which the highest set bit
        /// decides the label and a count of two or more set bits sets the flag.
        /// </summary>
        private static string DispTypeBitLabels6(string value, ref bool someBitOn)
        {
            return DecodeBitLabels6(value, ref someBitOn);
        }

        private static string DispTypeBitLabelsShifted(string value, ref bool someBitOn)
        {
            return DecodeBitLabelsShifted(value, ref someBitOn);
        }

        private static string DispTypeStatusSet4(string value, ref bool someBitOn)
        {
            return DecodeStatusSet4(value, ref someBitOn);
        }

        private static string DispTypeStatusSet7(string value, ref bool someBitOn)
        {
            return DecodeStatusSet7(value, ref someBitOn);
        }

        private static string DispTypeStatusSet2(string value, ref bool someBitOn)
        {
            return DecodeStatusSet2(value, ref someBitOn);
        }

        private static string DispTypeMcSource(string value, ref bool someBitOn)
        {
            return DecodeMcSource(value, ref someBitOn);
        }

        private static string DispTypeBitLabels8Ex(string value, ref bool someBitOn)
        {
            return DecodeBitLabels8Ex(value, ref someBitOn);
        }

        private static string DispTypeStatusSet3(string value, ref bool someBitOn)
        {
            return DecodeStatusSet3(value, ref someBitOn);
        }

        private static string DispTypeUnloadReason(string value, ref bool someBitOn)
        {
            return DecodeUnloadReason(value, ref someBitOn);
        }

        /// <summary>
        /// Unlike its neighbours, pattern 41 uses a priority decoder and does not pass the flag on.
        /// </summary>
        private static string DispTypeStatusPriority(string value, ref bool someBitOn)
        {
            return DecodeStatusPriority(value);
        }

        /// <summary>
        /// Pattern 42 likewise ignores the flag: the highest of the eight bits wins.
        /// </summary>
        private static string DispTypeNormalFlagFuryUserif(string value, ref bool someBitOn)
        {
            return DecodeFuryUserif(value);
        }

        private static string DispTypeStatusSet1(string value, ref bool someBitOn)
        {
            return DecodeStatusSet1(value, ref someBitOn);
        }

        private static string DispTypeStatusSet5(string value, ref bool someBitOn)
        {
            return DecodeStatusSet5(value, ref someBitOn);
        }

        private static string DispTypeBitLabels8(string value, ref bool someBitOn)
        {
            return DecodeBitLabels8(value, ref someBitOn);
        }

        private static string DispTypeOptionBit(string value, ref bool someBitOn)
        {
            return DecodeOptionBit(value, ref someBitOn);
        }

        /// <summary>
        /// Pattern 47: parsed value over 1000 with three decimals, right-aligned and cut to five
        /// characters.
        /// </summary>
        private static string DispTypeNormalThousandth(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 1000f, 5, 3), 5);
        }

        private static string DispTypeStatusSet6(string value, ref bool someBitOn)
        {
            return DecodeStatusSet6(value, ref someBitOn);
        }

        /// <summary>
        /// Pattern 49: the value modulo 256, scaled by -1.9176, offset by 0.1, floored by Int and
        /// divided by -10; a parsed 100 gives -191.66, floors to -192 and shows 19.2.
        /// </summary>
        private static string DispTypeMasterSxfS10Temp(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + SprintfString((float)Conversion.Int(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) % 256d * -1.9176 + 0.1) / -10f, 5, 1), 5);
        }

        private static string DispTypeStatusSet8(string value, ref bool someBitOn)
        {
            return DecodeStatusSet8(value, ref someBitOn);
        }

        /// <summary>
        /// Pattern 51: splits the text into two-character groups joined by SIGN_SPACE, then trims
        /// leading and trailing spaces.
        /// </summary>
        private static string DispTypeMasterSxfFanPos(string value, ref bool someBitOn)
        {
            string SxfFanPos = "";
            // The loop runs only while a full pair still starts inside the text, so an odd
            // trailing character is dropped: "12345" yields the groups "12" and "34".
            for (int i = 1; i < Strings.Len(value); i += 2)
            {
                SxfFanPos = SxfFanPos + Strings.Mid(value, i, 2) + MnetConst.SIGN_SPACE;
            }

            return Strings.Trim(SxfFanPos);
        }

        /// <summary>
        /// Pattern 52: parsed with HEX_PREFIX_LONG, then P/10 - 6553.6 with one decimal in six
        /// columns; P of 65536 shows 0 and 65526 shows -1 in FORMAT_DECIMAL_1 form.
        /// </summary>
        private static string DispTypeMasterCapacity(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(6) + Strings.Format(Conversion.Val(MnetConst.HEX_PREFIX_LONG + value) / 10d - 6553.6, MnetConst.FORMAT_DECIMAL_1), 6);
        }

        /// <summary>
        /// Pattern 53: P/10 truncated and then divided by 10, so the last digit is dropped: 1234
        /// becomes 123 and shows 12.3.
        /// </summary>
        private static string DispTypeMasterEndurance(string value, ref bool someBitOn)
        {
            float work = (float)Conversion.Fix(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 10d) / 10f;
            return Strings.Right(Strings.Space(6) + Strings.Format(work, MnetConst.FORMAT_DECIMAL_1), 6);
        }

        /// <summary>
        /// Patterns 54 and 55: TIMER_65535S shows DISP_NO_DATA; otherwise the same signed
        /// conversions as patterns 28 and 1.
        /// </summary>
        private static string DispTypeMasterSigned3Valid(string value, ref bool someBitOn)
        {
            string ret = MnetConst.DISP_NO_DATA;
            if (value != MnetConst.TIMER_65535S)
            {
                ret = SprintfString(value, 3, true, 3);
            }
            return ret;
        }

        private static string DispTypeMasterSigned1Valid(string value, ref bool someBitOn)
        {
            string ret = MnetConst.DISP_NO_DATA;
            if (value != MnetConst.TIMER_65535S)
            {
                ret = SprintfString(value, 1, true, 1);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 56: the all-F text of the value's size means no data and shows blank; anything
        /// else is shown in decimal, right-aligned.
        /// </summary>
        private static string DispTypeMasterHexToDec(string value, ref bool someBitOn)
        {
            // A value of up to four characters is treated as two bytes and any longer one as
            // three, so a value over six characters still uses the three-byte size; a null value
            // throws here.
            int byteCount = value.Length <= 4 ? 2 : 3;
            string invalidValue = new string('F', byteCount * 2);
            // The width is the digit count of the all-F value: "FFFF" is 65535, width 5, and
            // "FFFFFF" is 16777215, width 8.
            int width = Convert.ToUInt64(invalidValue, 16).ToString().Length;
            // Equals is an exact, case-sensitive comparison, so only upper-case F text matches the
            // no-data test.
            if (value.Equals(invalidValue))
            {
                return "";
            }
            // The value wrapped in FORMAT_HEX_VALUE is read by Val and formatted by the
            // DISPLAYTYPE_FLAG_OFF format string before padding.
            return Strings.Right(Strings.Space(width) + Strings.Format(Conversion.Val(string.Format(MnetConst.FORMAT_HEX_VALUE, value)), MnetConst.DISPLAYTYPE_FLAG_OFF), width);
        }

        /// <summary>
        /// Pattern 57: P/10 truncated and shown with FORMAT_DECIMAL_1 in six columns; 1234 shows
        /// 123.
        /// </summary>
        private static string DispTypeMasterTenthFix(string value, ref bool someBitOn)
        {
            float work = (float)Conversion.Fix(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 10d);
            return Strings.Right(Strings.Space(6) + Strings.Format(work, MnetConst.FORMAT_DECIMAL_1), 6);
        }

        /// <summary>
        /// Pattern 58: only THERMAL_SETTING_INVALID_HIGH_LOW shows blank; the high-high code is
        /// converted like any other number.
        /// </summary>
        private static string DispTypeMasterThirtySecond(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
            {
                // P/32 truncated to two decimals: 100 gives 3.125, then 312 hundredths, then 3.12.
                float work = (float)Conversion.Fix(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 32d * 100d) / 100f;
                ret = Strings.Right(Strings.Space(6) + Strings.Format(work, MnetConst.FORMAT_DECIMAL_2), 6);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 59: P times 0.056 truncated to one decimal; 50 gives 2.8.
        /// </summary>
        private static string DispTypeMasterScale0056(string value, ref bool someBitOn)
        {
            float work = (float)Conversion.Fix(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 0.056 * 10d) / 10f;
            return Strings.Right(Strings.Space(6) + Strings.Format(work, MnetConst.FORMAT_DECIMAL_1), 6);
        }

        /// <summary>
        /// Pattern 60, also the bit source for patterns 68 and 69: builds a bit string with the
        /// highest bit first.
        /// </summary>
        private static string DispTypeBitStringMsbFirst(string value, ref bool someBitOn)
        {
            float work = (float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value);
            string bits = "";
            for (int i = 0; i <= 15; i++)
            {
                // Only a two-character input stops at eight bits; any other length, four
                // characters included, gives sixteen.
                if (Strings.Len(value) == 2 && i == 8)
                {
                    break;
                }
                // Each pass isolates bit i and prepends it, so a two-character value parsing to 5
                // yields "00000101".
                bits = (((int)work & (int)Math.Pow(2d, i)) / (int)Math.Pow(2d, i)).ToString() + bits;
            }
            return bits;
        }

        /// <summary>
        /// Pattern 61: the same bits with the lowest first, so a two-character value parsing to 5
        /// yields "10100000".
        /// </summary>
        private static string DispTypeBitStringLsbFirst(string value, ref bool someBitOn)
        {
            float work = (float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value);
            string bits = "";
            for (int i = 0; i <= 15; i++)
            {
                if (Strings.Len(value) == 2 && i == 8)
                {
                    break;
                }
                bits += (((int)work & (int)Math.Pow(2d, i)) / (int)Math.Pow(2d, i)).ToString();
            }
            return bits;
        }

        private static string DispTypeMinutesToTime(string value, ref bool someBitOn)
        {
            return ConvertMinutesToTime(value);
        }

        /// <summary>
        /// Pattern 63, also the first step of pattern 83: signed over 100 with two decimals in five
        /// columns.
        /// </summary>
        private static string DispTypeNormalSigned2(string value, ref bool someBitOn)
        {
            return SprintfString(value, 2, true, 2);
        }

        /// <summary>
        /// Pattern 64: P times 0.5 minus 39 with one decimal in five columns; 100 gives 11.
        /// </summary>
        private static string DispTypeNormalPercent(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(5) + Strings.Format(Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) * 0.5 - 39d, MnetConst.FORMAT_DECIMAL_1), 5);
        }

        /// <summary>
        /// Pattern 65: the unsigned number times 2 over 10, rounded away from zero in four columns;
        /// "25" gives 5, "27" gives 5.4 and shows 5, "28" gives 5.6 and shows 6.
        /// </summary>
        private static string DispTypeNormalAscii(string value, ref bool someBitOn)
        {
            return Strings.Right(Strings.Space(4) + Math.Round(Conversion.Val(SprintfString(value, 0, false, 0)) * 2d / 10d, MidpointRounding.AwayFromZero).ToString(), 4);
        }

        /// <summary>
        /// Pattern 66: swaps the first two fields and dispatches again with LOGIC_DATA_PATTERN,
        /// which is read by Val.
        /// </summary>
        private static string DispTypeNormalLogicData(string value, ref bool someBitOn)
        {
            string work = "";
            if (Strings.Len(value) >= 2)
            {
                work = Strings.Mid(value, 1, 2);
            }

            if (Strings.Len(value) >= 4)
            {
                work = Strings.Mid(value, 3, 2) + work;
            }

            // "1234" is passed on as "3412", "12" as "12" and any shorter text as empty; the
            // nested call resets the flag before its own handler runs.
            return TrsDispData_Sub(work, (int)Conversion.Val(MnetConst.LOGIC_DATA_PATTERN), ref someBitOn);
        }

        private static string DispTypeMasterByOtherMessage(string value, ref bool someBitOn)
        {
            return DecodeByOtherMessage(value, ref someBitOn);
        }

        /// <summary>
        /// Pattern 68: for exactly four characters, keeps the first field and appends a number made
        /// from the two highest bits of the second field; other lengths show blank.
        /// </summary>
        private static string DispTypeNormalLimitType2(string value, ref bool someBitOn)
        {
            string sWork = "";

            if (Strings.Len(value) == 4)
            {
                sWork = Strings.Mid(value, 1, 2);
                // Pattern 60 on a two-character field gives eight bits, highest first, so
                // characters 1 and 2 of the bit string are bits 7 and 6.
                string bits = TrsDispData_Sub(Strings.Mid(value, 3, 2), 60, ref someBitOn);
                // In that pair the left character counts 2 and the right 1 when it equals
                // DISPLAYTYPE_FLAG_ON, and the sum goes through BinaryToHex and Val before being
                // appended.
                sWork += Conversion.Val(BinaryToHex(Strings.Mid(bits, 1, 2))).ToString();
            }
            return sWork;
        }

        /// <summary>
        /// Pattern 69: for exactly twelve characters, keeps the last field (characters 11 and 12)
        /// and appends a number made from two bits of the first field; other lengths show blank.
        /// </summary>
        private static string DispTypeNormalFDiv(string value, ref bool someBitOn)
        {
            string sWork = "";

            if (Strings.Len(value) == 12)
            {
                sWork = Strings.Mid(value, 11, 2);
                string bits = TrsDispData_Sub(Strings.Mid(value, 1, 2), 60, ref someBitOn);
                // Characters 3 and 4 of the highest-first bit string are bits 5 and 4, the masks
                // 0x20 and 0x10.
                sWork += Conversion.Val(BinaryToHex(Strings.Mid(bits, 3, 2))).ToString();
            }

            return sWork;
        }

        /// <summary>
        /// Pattern 70: when the first field has its 0x80 bit set, the DISPLAYTYPE_FLAG_OFF text is
        /// formatted in place of the value; otherwise the value is shown as an unsigned four-column
        /// number.
        /// </summary>
        private static string DispTypeNormalConvertShortDate(string value, ref bool someBitOn)
        {
            string DispTypeNormalConvertShortDate = "";
            if (((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)) & 0x80) != 0)
            {
                DispTypeNormalConvertShortDate = SprintfString(MnetConst.DISPLAYTYPE_FLAG_OFF, 0, false, 0);
            }
            else
            {
                DispTypeNormalConvertShortDate = SprintfString(value, 0, false, 0);
            }

            return DispTypeNormalConvertShortDate;
        }

        /// <summary>
        /// Pattern 71: shows a number relative to 800 with an explicit sign;
        /// CONNECTSTATUS_CONNECTED_UNABLE_CTL shows blank.
        /// </summary>
        private static string DispTypeOffset800(string value, ref bool someBitOn)
        {
            if (value == MnetConst.CONNECTSTATUS_CONNECTED_UNABLE_CTL)
            {
                return "";
            }
            // The numeric formatter returns an empty string for non-digit input, which is shown
            // blank.
            int offset;
            if (!int.TryParse(SprintfString(value, 0, false, 0), out offset))
            {
                return "";
            }
            // A parsed 850 gives 50 and shows the plus sign with 50, 760 gives the minus sign with
            // 40, and exactly 800 shows the off flag.
            offset -= 800;
            if (offset == 0)
            {
                return MnetConst.DISPLAYTYPE_FLAG_OFF;
            }
            // From 1000 up the number is shown without a sign, so a parsed 1850 shows 1050.
            if (offset >= 1000)
            {
                return offset.ToString();
            }
            return string.Format(MnetConst.FORMAT_SIGN_VALUE, offset < 0 ? MnetConst.SIGN_MINUS : MnetConst.SIGN_PLUS, Math.Abs(offset));
        }

        /// <summary>
        /// Pattern 72: reads the text as hex byte pairs that must all be the codes of the
        /// characters '0' to '9', so "3132" shows "12" and any other byte blanks the whole result;
        /// empty text shows empty.
        /// </summary>
        private static string DispTypeAsciiDigits(string value, ref bool someBitOn)
        {
            List<char> chars = new List<char>();
            for (int i = 0; i < value.Length; i += 2)
            {
                // The text must have an even length of hex digits: an odd length makes Substring
                // throw and a non-hex pair makes int.Parse throw.
                int code = int.Parse(value.Substring(i, 2), NumberStyles.AllowHexSpecifier);
                if (48 <= code && code <= 57)
                {
                    chars.Add((char)code);
                }
                else
                {
                    return "";
                }
            }
            return new string(chars.ToArray());
        }

        /// <summary>
        /// Patterns 73 to 81 make a digit from two bits of one hex byte and append another byte;
        /// each needs an exact length and shows blank otherwise, and a non-hex byte in the parsed
        /// position throws. Shifts bind tighter than &amp;, so "bits &gt;&gt; 2 &amp; 3" takes bits
        /// 2 and 3.
        /// </summary>
        private static string DispTypeTwoBitsFromByte5(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 10)
            {
                int bits = int.Parse(value.Substring(8, 2), NumberStyles.AllowHexSpecifier);
                // Pattern 73 takes the low two bits of the fifth byte: for "12345678A3", 0xA3 & 3
                // is 3, written with FORMAT_DIGIT and followed by "12".
                bits &= 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 74 uses bits 2 and 3 of the fourth byte: 0x0C gives 3 and 0x04 gives 1.
        /// </summary>
        private static string DispTypeTwoBitsFromByte4Shift2(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 8)
            {
                int bits = int.Parse(value.Substring(6, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 2 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 75 uses bits 4 and 5 of the third byte: 0x20 gives 2 and 0xF0 gives 3.
        /// </summary>
        private static string DispTypeTwoBitsFromByte3Shift4(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 6)
            {
                int bits = int.Parse(value.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 4 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 76 uses the top two bits of the second byte: 0xC0 gives 3 and 0x40 gives 1.
        /// </summary>
        private static string DispTypeTwoBitsFromByte2Shift6(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 4)
            {
                int bits = int.Parse(value.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 6 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 77 differs from the rest: bits 4 and 5 of the first byte, followed by the second
        /// byte rather than the first.
        /// </summary>
        private static string DispTypeTwoBitsFromByte1Shift4(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 4)
            {
                int bits = int.Parse(value.Substring(0, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 4 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(2, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 78 uses the low two bits of the fourth byte.
        /// </summary>
        private static string DispTypeTwoBitsFromByte4(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 8)
            {
                int bits = int.Parse(value.Substring(6, 2), NumberStyles.AllowHexSpecifier);
                bits &= 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 80 uses bits 2 and 3 of the third byte.
        /// </summary>
        private static string DispTypeTwoBitsFromByte3Shift2(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 6)
            {
                int bits = int.Parse(value.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 2 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 81 uses bits 4 and 5 of the second byte.
        /// </summary>
        private static string DispTypeTwoBitsFromByte2Shift4(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value.Length == 4)
            {
                int bits = int.Parse(value.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                bits = bits >> 4 & 3;
                ret = bits.ToString(MnetConst.FORMAT_DIGIT) + value.Substring(0, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 82: the text must match PATTERN_NUMERIC; it is then signed through the first
        /// field's 0x80 bit, left unscaled and trimmed of padding.
        /// </summary>
        private static string DispTypeNumericSigned(string value, ref bool someBitOn)
        {
            if (!Regex.IsMatch(value, MnetConst.PATTERN_NUMERIC))
            {
                return "";
            }
            return SprintfString(value, 0, true, 0).Trim();
        }

        /// <summary>
        /// Pattern 83: the pattern 63 text, converted only when Fahrenheit is on and the text is
        /// not empty.
        /// </summary>
        private static string DispTypeSigned2Temp(string value, ref bool someBitOn)
        {
            string ret = DispTypeNormalSigned2(value, ref someBitOn);
            if (ret != "" && _yardPoundFlag)
            {
                // The converted value is rounded to two decimals away from zero, passed to Between
                // with bounds of plus and minus 99.99, and printed with plain ToString, so unlike
                // the Celsius text it has no fixed width.
                double temp = BralefenCommon.CToF(Conversion.Val(ret));
                temp = Math.Round(temp, 2, MidpointRounding.AwayFromZero);
                temp = BralefenCommon.Between(temp, -99.99, 99.99);
                ret = temp.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pattern 84: one byte read as sign and magnitude in tenths; empty text, more than two
        /// characters, DATA_INVALID_CODE or non-hex text show blank.
        /// </summary>
        private static string DispTypeSignedByteTemp(string value, ref bool someBitOn)
        {
            if (string.IsNullOrEmpty(value) || value.Length > 2 || value == MnetConst.DATA_INVALID_CODE)
            {
                return "";
            }
            int raw;
            if (!int.TryParse(value, NumberStyles.AllowHexSpecifier, null, out raw))
            {
                return "";
            }
            // The 0x80 bit is the sign and the low seven bits the size: in Celsius "85" gives -0.5
            // and "7F" gives 12.7.
            float temp = ((raw & 0x80) != 0 ? -1 * (raw & 0x7F) : raw) / 10f;
            temp = _yardPoundFlag ? (float)BralefenCommon.CToF(temp) : temp;
            // Width 0 means no padding, just one decimal.
            return SprintfString(temp, 0, 1);
        }

        /// <summary>
        /// Pattern 88: the same sign-and-magnitude byte as pattern 84 but as a whole number in
        /// FORMAT_SIGNED: "85" gives -5 and "0A" gives 10.
        /// </summary>
        private static string DispTypeSignedByte(string value, ref bool someBitOn)
        {
            if (string.IsNullOrEmpty(value) || value.Length > 2 || value == MnetConst.DATA_INVALID_CODE)
            {
                return "";
            }
            int raw;
            if (!int.TryParse(value, NumberStyles.AllowHexSpecifier, null, out raw))
            {
                return "";
            }
            return ((raw & 0x80) != 0 ? -1 * (raw & 0x7F) : raw).ToString(MnetConst.FORMAT_SIGNED);
        }

        /// <summary>
        /// Pattern 89: passes a hex word through unchanged when it is valid.
        /// </summary>
        private static string DispTypeValidWord(string value, ref bool someBitOn)
        {
            string ret = value;
            if (string.IsNullOrEmpty(ret))
            {
                return string.Empty;
            }
            // Both codes become empty, which then fails the parse below and stays empty.
            if (ret == MnetConst.DATA_INVALID_CODE || ret == MnetConst.CONNECTSTATUS_CONNECTED_UNABLE_CTL)
            {
                ret = string.Empty;
            }
            int word;
            // Words with the top bit set are blanked: "7FFF" (32767) stays and "8000" (32768)
            // goes; text that is not hex is returned as it came.
            if (int.TryParse(ret, NumberStyles.AllowHexSpecifier, null, out word) && word >= 32768)
            {
                ret = string.Empty;
            }
            return ret;
        }

        /// <summary>
        /// Pattern 224: TIMER_65535S shows DISP_OVER and both connection codes show blank; the rest
        /// is signed over 1000 with three decimals.
        /// </summary>
        private static string DispTypeExPressure3(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value == MnetConst.TIMER_65535S)
            {
                ret = MnetConst.DISP_OVER;
            }
            else if (value == MnetConst.CONNECTSTATUS_CONNECTED_UNABLE_CTL || value == MnetConst.CONNECTSTATUS_INVALID)
            {
                ret = "";
            }
            else
            {
                ret = SprintfString(value, 3, true, 3);
                if (ret != "" && _yardPoundPressureFlag)
                {
                    // PSI multiplies by 145.038 into seven columns with one decimal, so 0.5
                    // becomes 72.5; this pattern reads only the flag, not DisplayType.
                    ret = SprintfString((float)Conversion.Val(ret) * 145.038f, 7, 1);
                }
            }
            return ret;
        }

        /// <summary>
        /// Pattern 225: signed over 10 with one decimal; with Fahrenheit on, a non-empty result is
        /// passed to SearchFTempMethod.SearchFTemp and reformatted in five columns.
        /// </summary>
        private static string DispTypeExTempSearch(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                ret = SprintfString(value, 1, true, 1);
                if (ret != "")
                {
                    ret = SprintfString((float)SearchFTempMethod.SearchFTemp(Conversion.Val(ret), 1), 5, 1);
                }
            }
            else
            {
                ret = SprintfString(value, 1, true, 1);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 226: the pattern 16 text; Fahrenheit scales it by 9/5 without the 32 that
        /// absolute patterns such as 229 add, so 5.0 shows 9.0.
        /// </summary>
        private static string DispTypeExTempDiff16(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                ret = TrsDispData_Sub(value, 16, ref someBitOn);
                if (ret != "")
                {
                    // LimitDisplayRange clamps to -99.9 to 999.9 before formatting.
                    ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) * 9f / 5f), 5, 1);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 16, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 227: signed over 100 with two decimals; PSI multiplies a non-empty result by
        /// 145.038 with two decimals, so 1.00 becomes 145.04.
        /// </summary>
        private static string DispTypeExPressure2(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundPressureFlag)
            {
                ret = SprintfString(value, 2, true, 2);
                if (ret != "")
                {
                    ret = SprintfString((float)Conversion.Val(ret) * 145.038f, 5, 2);
                }
            }
            else
            {
                ret = SprintfString(value, 2, true, 2);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 228: both thermal invalid codes show blank; otherwise the parsed value over 100
        /// is the starting pressure.
        /// </summary>
        private static string DispTypeExPressureHundredth(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_HIGH && value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
            {
                // Rounded to one decimal through text before conversion; this number is used only
                // in the MPa branch.
                double pressure = Conversion.Val(SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1));
                // MPa is tested before the PSI flag, so with DisplayType in MPa the flag is
                // ignored; the result has two decimals.
                if (DisplayType.PressureDispType == ValueDisplayTypeModel.PressureDisplayType.MPa)
                {
                    ret = SprintfString((float)PressureConverter.AtToMPa(pressure), 5, 2);
                }
                else if (_yardPoundPressureFlag)
                {
                    ret = SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1);
                    if (ret != "")
                    {
                        // The PSI factor 2.54 squared over 0.4536 is about 14.22, so 10.0 shows
                        // 142.2, then LimitDisplayRange clamps it.
                        ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) / 0.4536f * (float)Math.Pow(2.54, 2d)), 5, 1);
                    }
                }
                else
                {
                    ret = SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1);
                }
                // Every branch is forced to five columns here; longer text loses its leading
                // characters.
                ret = Strings.Right(Strings.Space(5) + ret, 5);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 229: thermal invalid codes show blank; otherwise the parsed value over 100 with
        /// one decimal.
        /// </summary>
        private static string DispTypeExTempHundredth(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_HIGH && value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
            {
                if (_yardPoundFlag)
                {
                    ret = SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1);
                    if (ret != "")
                    {
                        // Fahrenheit adds 32 after the 9/5 scale, so 25.0 shows 77.0, clamped by
                        // LimitDisplayRange.
                        ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) * 9f / 5f + 32f), 5, 1);
                    }
                }
                else
                {
                    ret = SprintfString((float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f, 5, 1);
                }
                ret = Strings.Right(Strings.Space(5) + ret, 5);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 230: text matching PATTERN_INVALID shows blank.
        /// </summary>
        private static string DispTypeExTempClamped(string value, ref bool someBitOn)
        {
            if (Regex.IsMatch(value, MnetConst.PATTERN_INVALID))
            {
                return "";
            }
            // Padding to four digits puts a short value in the low byte, so "85" becomes "0085"
            // and its 0x80 bit is not read as a sign.
            value = value.PadLeft(4, '0');
            string ret = SprintfString(value, 1, true, 1);
            if (string.IsNullOrEmpty(ret))
            {
                return "";
            }
            if (!_yardPoundFlag)
            {
                return ret;
            }
            // float.Parse reads the text in the current culture; the Celsius value is clamped to
            // plus and minus 99 before SearchTempMethodDOAS.ConvertCToF.
            float temp = float.Parse(ret);
            if (temp < -99f)
            {
                temp = -99f;
            }
            if (temp > 99f)
            {
                temp = 99f;
            }
            return SprintfString((float)SearchTempMethodDOAS.ConvertCToF(temp), 5, 1);
        }

        /// <summary>
        /// Pattern 241: both connection codes show blank; signed over 10 with one decimal, and
        /// Fahrenheit turns 20.0 into 68.0 within LimitDisplayRange.
        /// </summary>
        private static string DispTypeExTempValid(string value, ref bool someBitOn)
        {
            string ret = "";
            if (value != MnetConst.CONNECTSTATUS_CONNECTED_UNABLE_CTL && value != MnetConst.CONNECTSTATUS_INVALID)
            {
                if (_yardPoundFlag)
                {
                    ret = SprintfString(value, 1, true, 1);
                    if (ret != "")
                    {
                        ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) * 9f / 5f + 32f), 5, 1);
                    }
                }
                else
                {
                    ret = SprintfString(value, 1, true, 1);
                }
            }
            return ret;
        }

        /// <summary>
        /// Pattern 242: signed over 10; Fahrenheit scales by 9/5 only, so 10.0 shows 18.0.
        /// </summary>
        private static string DispTypeExTempDiff(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                ret = SprintfString(value, 1, true, 1);
                if (ret != "")
                {
                    ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) * 9f / 5f), 5, 1);
                }
            }
            else
            {
                ret = SprintfString(value, 1, true, 1);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 243: signed over 10 with one decimal; an empty result is returned at once.
        /// </summary>
        private static string DispTypeExPressure1(string value, ref bool someBitOn)
        {
            string ret = "";
            string work = SprintfString(value, 1, true, 1);
            if (string.IsNullOrEmpty(work))
            {
                return work;
            }
            double pressure = Conversion.Val(work);
            // MPa wins over the PSI flag; the PSI branch rebuilds the text and scales it by about
            // 14.22, so 5.0 shows 71.1.
            if (DisplayType.PressureDispType == ValueDisplayTypeModel.PressureDisplayType.MPa)
            {
                ret = SprintfString((float)PressureConverter.AtToMPa(pressure), 5, 2);
            }
            else if (_yardPoundPressureFlag)
            {
                ret = SprintfString(value, 1, true, 1);
                if (ret != "")
                {
                    ret = SprintfString(LimitDisplayRange((float)Conversion.Val(ret) / 0.4536f * (float)Math.Pow(2.54, 2d)), 5, 1);
                }
            }
            else
            {
                ret = SprintfString(value, 1, true, 1);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 244: Celsius goes through pattern 10, which has no decimals, while Fahrenheit
        /// keeps one decimal before SearchFTemp.
        /// </summary>
        private static string DispTypeExTempSearch10(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                ret = Strings.Trim(SprintfString(value, 1, true, 1));
                // No empty check here: an empty text reads as 0 through Val before the lookup, and
                // the float is printed with plain ToString.
                ret = ((float)SearchFTempMethod.SearchFTemp(Conversion.Val(ret), 1)).ToString();
            }
            else
            {
                ret = TrsDispData_Sub(value, 10, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 245: the pattern 10 text; Fahrenheit scales a non-empty trimmed result by 9/5
        /// into five columns with one decimal.
        /// </summary>
        private static string DispTypeExTempDiff10(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                string work = TrsDispData_Sub(value, 10, ref someBitOn);
                ret = Strings.Trim(work);
                if (ret != "")
                {
                    ret = SprintfString(LimitDisplayRange((float)(Conversion.Val(work) * 9d / 5d)), 5, 1);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 10, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 246: the pattern 11 text; Fahrenheit scales it by 9/5 and right-aligns it in
        /// five columns.
        /// </summary>
        private static string DispTypeExTempDiff11(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                // The thermal invalid codes blank the Fahrenheit result, matching the blank that
                // pattern 11 gives in Celsius.
                if (value != MnetConst.THERMAL_SETTING_INVALID_HIGH_HIGH && value != MnetConst.THERMAL_SETTING_INVALID_HIGH_LOW)
                {
                    float temp = (float)(Conversion.Val(TrsDispData_Sub(value, 11, ref someBitOn)) * 9d / 5d);
                    temp = LimitDisplayRange(temp);
                    ret = Strings.Right(Strings.Space(5) + SprintfString(temp, 5, 1), 5);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 11, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 247: the pattern 16 text; Fahrenheit adds 32 after 9/5 on a non-empty result.
        /// </summary>
        private static string DispTypeExTemp16(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                string work = TrsDispData_Sub(value, 16, ref someBitOn);
                ret = work;
                if (ret != "")
                {
                    ret = SprintfString(LimitDisplayRange((float)(Conversion.Val(work) * 9d / 5d) + 32f), 5, 1);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 16, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 248: the pattern 20 text; Fahrenheit applies 9/5 plus 32 without an empty check.
        /// </summary>
        private static string DispTypeExTemp20(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                ret = SprintfString(LimitDisplayRange((float)(Conversion.Val(TrsDispData_Sub(value, 20, ref someBitOn)) * 9d / 5d) + 32f), 5, 1);
            }
            else
            {
                ret = TrsDispData_Sub(value, 20, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 249: pattern 139, which masks to 11 with the two fields swapped; Fahrenheit adds
        /// 32 after 9/5 and right-aligns in five columns.
        /// </summary>
        private static string DispTypeExTemp139(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                // The pressure invalid codes are compared with the text as given, before the swap;
                // in Celsius, pattern 11 applies the thermal invalid codes to the swapped text
                // instead.
                if (value != MnetConst.PRESSURE_INVALID_HIGH_HIGH && value != MnetConst.PRESSURE_INVALID_HIGH_LOW)
                {
                    float temp = (float)(Conversion.Val(TrsDispData_Sub(value, 139, ref someBitOn)) * 9d / 5d) + 32f;
                    temp = LimitDisplayRange(temp);
                    ret = Strings.Right(Strings.Space(5) + SprintfString(temp, 5, 1), 5);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 139, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 250: as pattern 249 but scaling by 9/5 without adding 32.
        /// </summary>
        private static string DispTypeExTempDiff139(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                if (value != MnetConst.PRESSURE_INVALID_HIGH_HIGH && value != MnetConst.PRESSURE_INVALID_HIGH_LOW)
                {
                    float temp = (float)(Conversion.Val(TrsDispData_Sub(value, 139, ref someBitOn)) * 9d / 5d);
                    temp = LimitDisplayRange(temp);
                    ret = Strings.Right(Strings.Space(5) + SprintfString(temp, 5, 1), 5);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 139, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 251: the pattern 139 text, empty returned at once; MPa is tested before PSI.
        /// </summary>
        private static string DispTypeExPressure139(string value, ref bool someBitOn)
        {
            string ret = "";
            string work = TrsDispData_Sub(value, 139, ref someBitOn);
            if (string.IsNullOrEmpty(work))
            {
                return ret;
            }
            double pressure = Conversion.Val(work);
            if (DisplayType.PressureDispType == ValueDisplayTypeModel.PressureDisplayType.MPa)
            {
                ret = SprintfString((float)PressureConverter.AtToMPa(pressure), 5, 2);
            }
            else if (_yardPoundPressureFlag)
            {
                // With the PSI flag on, a pressure invalid code leaves the result empty; otherwise
                // the base conversion runs again and is scaled by about 14.22.
                if (value != MnetConst.PRESSURE_INVALID_HIGH_HIGH && value != MnetConst.PRESSURE_INVALID_HIGH_LOW)
                {
                    ret = SprintfString(LimitDisplayRange((float)Conversion.Val(TrsDispData_Sub(value, 139, ref someBitOn)) / 0.4536f * (float)Math.Pow(2.54f, 2d)), 5, 1);
                }
            }
            else
            {
                ret = TrsDispData_Sub(value, 139, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 252: pattern 132, which masks to 4 with swapped fields and uses ThermistorTemp;
        /// Fahrenheit adds 32 after 9/5, clamped and right-aligned in five columns.
        /// </summary>
        private static string DispTypeExTemp132(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                float temp = (float)(Conversion.Val(TrsDispData_Sub(value, 132, ref someBitOn)) * 9d / 5d) + 32f;
                temp = LimitDisplayRange(temp);
                ret = Strings.Right(Strings.Space(5) + SprintfString(temp, 5, 1), 5);
            }
            else
            {
                ret = TrsDispData_Sub(value, 132, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 253: pattern 134, which masks to 6 with swapped fields.
        /// </summary>
        private static string DispTypeExPressure134(string value, ref bool someBitOn)
        {
            string ret = "";
            // Unlike pattern 251 there is no empty check, so in MPa an empty base result reads as
            // 0 and is still converted.
            float pressure = (float)Conversion.Val(TrsDispData_Sub(value, 134, ref someBitOn));
            if (DisplayType.PressureDispType == ValueDisplayTypeModel.PressureDisplayType.MPa)
            {
                ret = SprintfString((float)PressureConverter.AtToMPa(pressure), 5, 2);
            }
            else if (_yardPoundPressureFlag)
            {
                float psi = (float)Conversion.Val(TrsDispData_Sub(value, 134, ref someBitOn)) / 0.4536f * (float)Math.Pow(2.54f, 2d);
                psi = LimitDisplayRange(psi);
                ret = Strings.Right(Strings.Space(5) + SprintfString(psi, 5, 1), 5);
            }
            else
            {
                ret = TrsDispData_Sub(value, 134, ref someBitOn);
            }
            return ret;
        }

        /// <summary>
        /// Pattern 254: the pattern 134 text; Fahrenheit scales by 9/5 without adding 32.
        /// </summary>
        private static string DispTypeExTempDiff134(string value, ref bool someBitOn)
        {
            string ret = "";
            if (_yardPoundFlag)
            {
                float temp = (float)(Conversion.Val(TrsDispData_Sub(value, 134, ref someBitOn)) * 9d / 5d);
                temp = LimitDisplayRange(temp);
                ret = Strings.Right(Strings.Space(5) + SprintfString(temp, 5, 1), 5);
            }
            else
            {
                ret = TrsDispData_Sub(value, 134, ref someBitOn);
            }
            return ret;
        }

        #endregion

        #region "TrsDispData用 汎用関数"

        /// <summary>
        /// Reads the first field with the SIGN_PLUSMINUS prefix and returns the label of the
        /// highest set bit, bit n giving BIT_LABEL_n: a mask of 0x41 gives BIT_LABEL_6 and no set
        /// bit gives SIGN_STAR.
        /// </summary>
        private static string DecodeFuryUserif(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2));
            string retStr;

            if ((nStaBit & 0x80) != 0)
            {
                retStr = MnetConst.BIT_LABEL_7;
            }
            else if ((nStaBit & 0x40) != 0)
            {
                retStr = MnetConst.BIT_LABEL_6;
            }
            else if ((nStaBit & 0x20) != 0)
            {
                retStr = MnetConst.BIT_LABEL_5;
            }
            else if ((nStaBit & 0x10) != 0)
            {
                retStr = MnetConst.BIT_LABEL_4;
            }
            else if ((nStaBit & 0x8) != 0)
            {
                retStr = MnetConst.BIT_LABEL_3;
            }
            else if ((nStaBit & 0x4) != 0)
            {
                retStr = MnetConst.BIT_LABEL_2;
            }
            else if ((nStaBit & 0x2) != 0)
            {
                retStr = MnetConst.BIT_LABEL_1;
            }
            else if ((nStaBit & 0x1) != 0)
            {
                retStr = MnetConst.BIT_LABEL_0;
            }
            else
            {
                retStr = MnetConst.SIGN_STAR;
            }
            return retStr;
        }

        /// <summary>
        /// Only bits 2, 1 and 0 count, highest first; Math.Round turns the parsed double into the
        /// integer mask.
        /// </summary>
        private static string DecodeStatusBit01(string value)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            string retStr;

            if ((nStaBit & 0x4) != 0)
            {
                retStr = MnetConst.BIT_LABEL_2;
            }
            else if ((nStaBit & 0x2) != 0)
            {
                retStr = MnetConst.BIT_LABEL_1;
            }
            else if ((nStaBit & 0x1) != 0)
            {
                retStr = MnetConst.BIT_LABEL_0;
            }
            else
            {
                retStr = MnetConst.SIGN_STAR;
            }
            return retStr;
        }

        /// <summary>
        /// Bits 7, 6 and 5 map to BIT_LABEL_2, BIT_LABEL_1 and BIT_LABEL_0 in that priority; lower
        /// bits alone give SIGN_STAR.
        /// </summary>
        private static string DecodeStatusBit09(string value)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            string retStr;

            if ((nStaBit & 0x80) != 0)
            {
                retStr = MnetConst.BIT_LABEL_2;
            }
            else if ((nStaBit & 0x40) != 0)
            {
                retStr = MnetConst.BIT_LABEL_1;
            }
            else if ((nStaBit & 0x20) != 0)
            {
                retStr = MnetConst.BIT_LABEL_0;
            }
            else
            {
                retStr = MnetConst.SIGN_STAR;
            }
            return retStr;
        }

        /// <summary>
        /// Bits fall into three groups: any of 0xE0 gives BIT_LABEL_1, else any of 0x18 gives
        /// BIT_LABEL_0, else any of 0x07 gives BIT_LABEL_2; 0x09 gives BIT_LABEL_0.
        /// </summary>
        private static string DecodeStatusBit12(string value)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            string retStr;

            if ((nStaBit & 0x80) != 0 || (nStaBit & 0x40) != 0 || (nStaBit & 0x20) != 0)
            {
                retStr = MnetConst.BIT_LABEL_1;
            }
            else if ((nStaBit & 0x10) != 0 || (nStaBit & 0x8) != 0)
            {
                retStr = MnetConst.BIT_LABEL_0;
            }
            else if ((nStaBit & 0x4) != 0 || (nStaBit & 0x2) != 0 || (nStaBit & 0x1) != 0)
            {
                retStr = MnetConst.BIT_LABEL_2;
            }
            else
            {
                retStr = MnetConst.SIGN_STAR;
            }
            return retStr;
        }

        /// <summary>
        /// Checks bits from low to high and each set bit overwrites the label, so the highest set
        /// bit wins while the counter records how many were set.
        /// </summary>
        private static string DecodeMcSource(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            // Example: 0x05 sets bits 0 and 2, so the label is DATATYPE_MC_PC and the count of 2
            // sets the flag.
            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_CENTRAL;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_WIRELESS;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_PC;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_BM;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_BM_MASTER;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_X1;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_OPTION_FLF;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_OPTION_FILTER;
                dFlg++;
            }
            // The flag is only ever set true here; clearing it is left to TrsDispData_Sub.
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Bit n maps to BIT_LABEL_n for all eight bits, highest set bit winning.
        /// </summary>
        private static string DecodeBitLabels8(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.BIT_LABEL_7;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Only bit 0 is examined, so the count never exceeds 1 and the flag is never set.
        /// </summary>
        private static string DecodeOptionBit(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.OPTION_LABEL;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Bit n maps to BIT_LABEL_(n+1) for bits 0 to 5; bits 6 and 7 are neither shown nor
        /// counted.
        /// </summary>
        private static string DecodeBitLabelsShifted(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// The highest of bits 5 to 0 wins, mapping in turn to DATATYPE_MC_CENTRAL, STATUS_LABEL_A,
        /// BIT_LABEL_4, STATUS_LABEL_B, STATUS_LABEL_C and STATUS_LABEL_D; bits 6 and 7 are
        /// ignored.
        /// </summary>
        private static string DecodeStatusPriority(string value)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            string retStr;

            if ((nStaBit & 0x20) != 0)
            {
                retStr = MnetConst.DATATYPE_MC_CENTRAL;
            }
            else if ((nStaBit & 0x10) != 0)
            {
                retStr = MnetConst.STATUS_LABEL_A;
            }
            else if ((nStaBit & 0x8) != 0)
            {
                retStr = MnetConst.BIT_LABEL_4;
            }
            else if ((nStaBit & 0x4) != 0)
            {
                retStr = MnetConst.STATUS_LABEL_B;
            }
            else if ((nStaBit & 0x2) != 0)
            {
                retStr = MnetConst.STATUS_LABEL_C;
            }
            else if ((nStaBit & 0x1) != 0)
            {
                retStr = MnetConst.STATUS_LABEL_D;
            }
            else
            {
                retStr = MnetConst.SIGN_STAR;
            }
            return retStr;
        }

        /// <summary>
        /// Bits 0 to 5 only, highest set bit winning; bits 6 and 7 are neither shown nor counted.
        /// </summary>
        private static string DecodeStatusSet1(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_E;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_A;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_F;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_BM_MASTER;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_G;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_H;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// All eight bits carry a label, highest set bit winning.
        /// </summary>
        private static string DecodeStatusSet2(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_I;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_J;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_H;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_K;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_CENTRAL;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_L;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Only bits 0, 2, 4, 5, 6 and 7 are checked; bits 1 and 3 are neither shown nor counted,
        /// so 0x0A shows SIGN_STAR.
        /// </summary>
        private static string DecodeStatusSet3(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.OPTION_LABEL;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_A;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_D;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_M;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Bits 1 to 7 count and bit 0 is ignored, so a mask of 0x01 shows SIGN_STAR.
        /// </summary>
        private static string DecodeStatusSet4(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.OPTION_LABEL;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.BIT_LABEL_7;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Only bits 0, 6 and 7 count: 0x81 shows BIT_LABEL_0 from bit 7 and sets the flag.
        /// </summary>
        private static string DecodeStatusSet5(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_7;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// All eight bits carry a label, highest set bit winning.
        /// </summary>
        private static string DecodeStatusSet6(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_PC;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_OPTION_FILTER;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_X1;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.DATATYPE_MC_BM_MASTER;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// One unload reason per bit, highest set bit winning; two or more reasons set the flag.
        /// </summary>
        private static string DecodeUnloadReason(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.UNLOAD_INVERTER;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.UNLOAD_STORE_HEATING_APP;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.UNLOAD_INDOOR_TIME;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.UNLOAD_INDOOR_STEP;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.UNLOAD_EQUIPMENT_TIME;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.UNLOAD_EQUIPMENT_STEP;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.UNLOAD_LIQUID_HIGHPRESS;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// The same labels as DecodeBitLabels8 for bits 0 to 5; bits 6 and 7 are ignored.
        /// </summary>
        private static string DecodeBitLabels6(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// All eight bits carry a label, highest set bit winning.
        /// </summary>
        private static string DecodeStatusSet7(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_I;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_J;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_H;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_L;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// The same mapping and counting as DecodeBitLabels8.
        /// </summary>
        private static string DecodeBitLabels8Ex(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_0;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 0x4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 0x8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.BIT_LABEL_7;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Only bits 0 and 1 count; both set shows STATUS_LABEL_O and sets the flag.
        /// </summary>
        private static string DecodeStatusSet8(string value, ref bool someBitOn)
        {
            int nStaBit = (int)Math.Round(Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2)));
            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 0x1) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_N;
                dFlg++;
            }
            if ((nStaBit & 0x2) != 0)
            {
                dispData = MnetConst.STATUS_LABEL_O;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Unlike the other decoders this one parses the first field directly as hex; bit n maps to
        /// BIT_LABEL_(n+1) and bit 7 to OPTION_LABEL.
        /// </summary>
        private static string DecodeByOtherMessage(string value, ref bool someBitOn)
        {
            int nStaBit;
            // Text that is not hex counts as no bits and shows SIGN_STAR; "83" sets bits 0, 1 and
            // 7, shows OPTION_LABEL and sets the flag.
            if (int.TryParse(Strings.Left(value, 2), NumberStyles.AllowHexSpecifier, null, out nStaBit) == false)
            {
                nStaBit = 0;
            }

            int dFlg = 0;
            string dispData = MnetConst.SIGN_STAR;

            if ((nStaBit & 1) != 0)
            {
                dispData = MnetConst.BIT_LABEL_1;
                dFlg++;
            }
            if ((nStaBit & 2) != 0)
            {
                dispData = MnetConst.BIT_LABEL_2;
                dFlg++;
            }
            if ((nStaBit & 4) != 0)
            {
                dispData = MnetConst.BIT_LABEL_3;
                dFlg++;
            }
            if ((nStaBit & 8) != 0)
            {
                dispData = MnetConst.BIT_LABEL_4;
                dFlg++;
            }
            if ((nStaBit & 0x10) != 0)
            {
                dispData = MnetConst.BIT_LABEL_5;
                dFlg++;
            }
            if ((nStaBit & 0x20) != 0)
            {
                dispData = MnetConst.BIT_LABEL_6;
                dFlg++;
            }
            if ((nStaBit & 0x40) != 0)
            {
                dispData = MnetConst.BIT_LABEL_7;
                dFlg++;
            }
            if ((nStaBit & 0x80) != 0)
            {
                dispData = MnetConst.OPTION_LABEL;
                dFlg++;
            }
            if (dFlg > 1)
            {
                someBitOn = true;
            }
            return dispData;
        }

        /// <summary>
        /// Reads the whole value: bit 0 clear gives 0 whatever else is set, otherwise bit 5 gives
        /// 13, bit 1 gives 7 and neither gives 8; 0x23 gives 13.
        /// </summary>
        private static string ConvertCompStatus(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value);
            int code;
            if ((nStaBit & 1) == 0)
            {
                code = 0;
            }
            else if ((nStaBit & 32) != 0)
            {
                code = 13;
            }
            else if ((nStaBit & 2) != 0)
            {
                code = 7;
            }
            else
            {
                code = 8;
            }
            // FORMAT_PAD in front and Right with 3 give a three-column code.
            return Strings.Right(MnetConst.FORMAT_PAD + code.ToString(), 3);
        }

        /// <summary>
        /// Reads the first field, testing 128, 64, 16, 32, 4 and 2 in that order; 0x30 gives 11
        /// because 16 is tested before 32, and only bit 0 or no bit gives 2.
        /// </summary>
        private static string ConvertModeCode1(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 2));
            int code;
            if ((nStaBit & 128) != 0)
            {
                code = 13;
            }
            else if ((nStaBit & 64) != 0)
            {
                code = 4;
            }
            else if ((nStaBit & 16) != 0)
            {
                code = 11;
            }
            else if ((nStaBit & 32) != 0)
            {
                code = 12;
            }
            else if ((nStaBit & 4) != 0)
            {
                code = 1;
            }
            else if ((nStaBit & 2) != 0)
            {
                code = 5;
            }
            else
            {
                code = 2;
            }
            return SprintfString((float)code, 2, 0);
        }

        /// <summary>
        /// Reads characters 3 and 4, testing 8, 4, 2, 1 and then 32; none of these gives 7.
        /// </summary>
        private static string ConvertModeCode2(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Mid(value, 3, 2));
            int code;
            if ((nStaBit & 8) != 0)
            {
                code = 5;
            }
            else if ((nStaBit & 4) != 0)
            {
                code = 6;
            }
            else if ((nStaBit & 2) != 0)
            {
                code = 2;
            }
            else if ((nStaBit & 1) != 0)
            {
                code = 3;
            }
            else if ((nStaBit & 32) != 0)
            {
                code = 8;
            }
            else
            {
                code = 7;
            }
            return SprintfString((float)code, 2, 0);
        }

        /// <summary>
        /// Reads the first four characters as one number so bits 8 and 9 (256 and 512) can be
        /// tested, in the order 8, 4, 256, 16, 2, 512, 1, with 2 as the default.
        /// </summary>
        private static string ConvertModeCode3(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 4));
            int code;
            if ((nStaBit & 8) != 0)
            {
                code = 8;
            }
            else if ((nStaBit & 4) != 0)
            {
                code = 7;
            }
            else if ((nStaBit & 256) != 0)
            {
                code = 4;
            }
            else if ((nStaBit & 16) != 0)
            {
                code = 12;
            }
            else if ((nStaBit & 2) != 0)
            {
                code = 9;
            }
            else if ((nStaBit & 512) != 0)
            {
                code = 5;
            }
            else if ((nStaBit & 1) != 0)
            {
                code = 10;
            }
            else
            {
                code = 2;
            }
            return SprintfString((float)code, 2, 0);
        }

        /// <summary>
        /// Reads the first four characters: bit 1 gives 4, else bit 0 gives 1, else 7.
        /// </summary>
        private static string ConvertModeCode4(string value)
        {
            int nStaBit = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(value, 4));
            int code;
            if ((nStaBit & 2) != 0)
            {
                code = 4;
            }
            else if ((nStaBit & 1) != 0)
            {
                code = 1;
            }
            else
            {
                code = 7;
            }
            return SprintfString((float)code, 2, 0);
        }

        /// <summary>
        /// 数値データの変換
        /// </summary>
        /// <param name="aData">変換したいデータ</param>
        /// <param name="aSftBit">小数点位置</param>
        /// <param name="aFlg">最上位ビットを符号として扱うか</param>
        /// <param name="aDecimals">小数桁数</param>
        /// <returns>変換したデータ</returns>
        private static string SprintfString(string aData, int aSftBit, bool aFlg, int aDecimals)
        {
            // Parses, optionally applies a sign, divides by 10 to the power aSftBit and pads to
            // four columns when unshifted or five when shifted.
            float sWork;
            string ret;

            // Checks only the characters from the second to the next-to-last; a non-digit there
            // returns empty, while the first and last characters, and texts of up to two
            // characters, are not checked.
            for (int i = 2; i < aData.Length; i++)
            {
                char ch = aData[i - 1];
                if (ch < '0' || ch > '9')
                {
                    return "";
                }
            }

            // 文字型を数値型に変換
            sWork = (float)Conversion.Val(aData);

            // The 0x80 bit of the first field, read with the SIGN_PLUSMINUS prefix, is the sign:
            // it is cleared, the field is rewritten with FORMAT_HEX, the text is rebuilt and
            // parsed by Val without the prefix, then negated when the bit was set.
            if (aFlg == true)
            {
                //16bit対応
                sWork = (float)Conversion.Val(Strings.Right(((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(aData, 2)) & 0x7f).ToString(MnetConst.FORMAT_HEX), 2) + Strings.Mid(aData, 3));
                if (((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(aData, 2)) & 0x80) != 0)
                {
                    sWork = sWork * -1;
                }

            }
            // aSftBit places the decimal point: 1 divides by 10 and 3 by 1000, so an unsigned 1234
            // with shift 2 and two decimals becomes 12.34.
            sWork = sWork / (float)Math.Pow(10d, aSftBit);
            // A negative shift matches neither branch and gives an empty string.
            if (aSftBit == 0)
            {
                ret = SprintfString(sWork, 4, aDecimals);
            }
            else if (aSftBit >= 1)
            {
                ret = SprintfString(sWork, 5, aDecimals);
            }
            else
            {
                ret = "";
            }

            return ret;
        }

        /// <summary>
        /// 数値データの変換
        /// </summary>
        /// <param name="aData">変換したいデータ</param>
        /// <param name="aSftBit">小数点位置</param>
        /// <param name="aDecimals">小数桁数</param>
        /// <returns>変換したデータ</returns>
        private static string SprintfString(string aData, int aSftBit, int aDecimals)
        {
            // Always applies the first field's sign bit and parses the magnitude with the
            // SIGN_PLUSMINUS prefix; it pads to six columns unshifted or seven shifted, two more
            // than the four-argument form.
            float sWork = 0;

            // 文字型を数値型に変換
            sWork = (float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + aData);

            if (((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(aData, 2)) & 0x80) != 0) //16bit表示対応　桁あふれでマイナスが出る
            {
                sWork = (float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Right(((int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + Strings.Left(aData, 2)) & 0x7f).ToString(MnetConst.FORMAT_HEX), 2) + Strings.Mid(aData, 3));
                sWork = sWork * -1;
            }
            sWork = sWork / (float)Math.Pow(10d, aSftBit);
            string ret;
            if (aSftBit == 0)
            {
                ret = SprintfString(sWork, 6, aDecimals);
            }
            else if (aSftBit >= 1)
            {
                ret = SprintfString(sWork, 7, aDecimals);
            }
            else
            {
                ret = "";
            }
            return ret;
        }

        private static string ThermistorTemp(string value)
        {
            // 文字型を数値型に変換
            float i;
            // P/100 feeds a fourth-degree polynomial from which 1.033 is subtracted; P of 0 gives
            // 5.07774 - 1.033 = 4.04474, which rounds to 4.0 at one decimal in five columns.
            i = (float)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value) / 100f;

            return SprintfString((float)(5.07774 + 0.164285 * i + 2.13123 * Math.Pow(10d, -3d) * Math.Pow(i, 2d) + 7.44303 * Math.Pow(10d, -6d) * Math.Pow(i, 3d) + 4.15188 * Math.Pow(10d, -8d) * Math.Pow(i, 4d) - 1.033), 5, 1);
        }

        private static string ThermistorTempDecimal(string value)
        {
            //入力された値を計算しやすい型に変換
            int num1 = (int)Conversion.Val(MnetConst.SIGN_PLUSMINUS + value);
            //温度センサ値の最低値を7とする
            if (num1 <= 7)
            {
                num1 = 7;
            }

            //数式1
            double Calcx1 = ((2 * num1 - 1) / 512d);

            //数式2
            double Calcx2 = ((40d * Calcx1 - 1d) / (17d * (1d - Calcx1)));

            // For counts of 257 and more, 2n - 1 exceeds 512, the denominator turns negative and
            // so does Calcx2; the substitute equals Calcx2 for a count of 7, so those inputs show
            // the same as the floor.
            if (Calcx2 <= 0d)
            {
                Calcx2 = 0.0009430626d;
            }

            //数式3
            double Calcx3 = (Math.Log(Calcx2));

            //数式4
            double Calcx4 = (4170d / (Calcx3 + 12.90422404456135) - 273.15);

            // A count of 7 gives about 429 and is capped at 140; a count of 128 gives about 31.22,
            // then Fix(312.2 + 0.5) = 312 and 31.2.
            if (Calcx4 >= 140d)
            {
                //140以上は140に丸める
                Calcx4 = 140d;
            }
            else
            {
                //小数第二位の数以下は四捨五入
                Calcx4 = Conversion.Fix(Calcx4 * 10d + 0.5) / 10d;
            }

            return SprintfString((float)Calcx4, 5, 1);
        }

        /// <summary>
        /// 桁数を変えるメソッド
        /// </summary>
        /// <param name="value">変換したい値</param>
        /// <param name="width">表示桁数</param>
        /// <param name="decimals">小数桁数</param>
        /// <returns>変換した値</returns>
        private static string SprintfString(float value, int width, int decimals)
        {
            // Builds a custom format of width '#' placeholders, followed by String_Define.POINT
            // and decimals zeros when decimals is positive.
            string sCalc;
            string mFormt;

            if (decimals >= 1)
            {
                mFormt = new string('#', width) + String_Define.POINT + new string('0', decimals);
            }
            else
            {
                // With no decimals the last placeholder is DISPLAYTYPE_FLAG_OFF instead.
                mFormt = new string('#', width) + MnetConst.DISPLAYTYPE_FLAG_OFF;
            }

            sCalc = Strings.Format(value, mFormt);
            // Shorter results are padded on the left to the width and longer ones returned whole;
            // callers that need a fixed column wrap the result in Right.
            if (Strings.Len(sCalc) <= width)
            {
                sCalc = Strings.Right(Strings.Space(width) + sCalc, width);
            }
            return sCalc;
        }

        /// <summary>
        /// 時間変換メソッド
        /// </summary>
        /// <param name="value">分</param>
        /// <returns>時間形式</returns>
        private static string ConvertMinutesToTime(string value)
        {
            string sWork;
            int workMin;
            // Prepends TIME_PAD and keeps the last four characters, so a longer value loses its
            // leading digits.
            string sMin = Strings.Right(MnetConst.TIME_PAD + value, 4);

            // IsNumeric guards the parse; non-numeric text shows FORMAT_4_STAR.
            if (Information.IsNumeric(sMin))
            {
                workMin = (int)Conversion.Val(sMin);
                // Integer division and remainder split the minutes: 125 gives 2 and 5, each
                // formatted by BIT_LABEL_0 and joined by TIME_SEPARATOR.
                sWork = Strings.Format(workMin / 60, MnetConst.BIT_LABEL_0) + MnetConst.TIME_SEPARATOR + Strings.Format(workMin % 60, MnetConst.BIT_LABEL_0);
            }
            else
            {
                sWork = MnetConst.FORMAT_4_STAR;
            }
            return sWork;
        }

        /// <summary>
        /// Clamps to the uneven range -99.9 to 999.9: -120 becomes -99.9 and 1500 becomes 999.9;
        /// NaN fails both tests and passes through.
        /// </summary>
        private static float LimitDisplayRange(float value)
        {
            float ret;
            if (value < -99.9f)
            {
                ret = -99.9f;
            }
            else if (value > 999.9)
            {
                ret = 999.9f;
            }
            else
            {
                ret = value;
            }
            return ret;
        }

        /// <summary>
        /// 2進数文字列を10進数に変換
        /// </summary>
        /// <param name="value">2進数文字列</param>
        /// <returns>10進数</returns>
        private static string BinaryToDecimal(string value)
        {
            int i;
            int bitvalue;
            int dFlg = 0;
            // Walks positions from the right: the i-th character from the right adds 2 to the
            // power i - 1 when it equals DISPLAYTYPE_FLAG_ON and nothing otherwise, so in a
            // three-character text a matching leftmost character alone gives 4.
            for (i = 1; i <= Strings.Len(value); i++)
            {
                if (Strings.Mid(value, Strings.Len(value) - i + 1, 1) == MnetConst.DISPLAYTYPE_FLAG_ON)
                {
                    bitvalue = (int)Math.Pow(2d, i - 1);
                    dFlg = dFlg + bitvalue;
                }
            }
            return Strings.Format(dFlg, MnetConst.BIT_LABEL_0);
        }

        /// <summary>
        /// 2進数文字列を16進数に変換
        /// </summary>
        /// <param name="value">2進数文字列</param>
        /// <returns>16進数</returns>
        private static string BinaryToHex(string value)
        {
            // Goes through the decimal text and Val, then writes the integer with FORMAT_HEX.
            return ((int)Conversion.Val(BinaryToDecimal(value))).ToString(MnetConst.FORMAT_HEX);
        }

        /// <summary>
        /// Fahrenheit applies 1.8 and 32 before rounding, so 25.0 with one decimal gives 77.0; any
        /// other type rounds the Celsius value.
        /// </summary>
        public static double ConvTemp(double tempC, int decCnt, ValueDisplayTypeModel.TempDisplayType type)
        {
            if (type == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                return ConvRound(tempC * 1.8 + 32d, decCnt);
            }
            return ConvRound(tempC, decCnt);
        }

        /// <summary>
        /// For differences only the 1.8 factor applies: 10 gives 18.
        /// </summary>
        public static double ConvTempDif(double tempC, int decCnt, ValueDisplayTypeModel.TempDisplayType type)
        {
            if (type == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                return ConvRound(tempC * 1.8, decCnt);
            }
            return ConvRound(tempC, decCnt);
        }

        /// <summary>
        /// PSI and MPa go through PressureConverter; any other type rounds the input as it is.
        /// </summary>
        public static double ConvPres(double kgfcm2, int decCnt, ValueDisplayTypeModel.PressureDisplayType type)
        {
            if (type == ValueDisplayTypeModel.PressureDisplayType.PSI)
            {
                return ConvRound(PressureConverter.AtToPsi(kgfcm2), decCnt);
            }
            if (type == ValueDisplayTypeModel.PressureDisplayType.MPa)
            {
                return ConvRound(PressureConverter.AtToMPa(kgfcm2), decCnt);
            }
            return ConvRound(kgfcm2, decCnt);
        }

        /// <summary>
        /// NaN is returned before rounding; other values round away from zero, so 2.5 with 0
        /// decimals gives 3 and -2.5 gives -3, and decCnt outside 0 to 15 makes Math.Round throw.
        /// </summary>
        public static double ConvRound(double value, int decCnt)
        {
            if (double.IsNaN(value))
            {
                return value;
            }
            return Math.Round(value, decCnt, MidpointRounding.AwayFromZero);
        }

        #endregion
    }
}
