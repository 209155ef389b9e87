/*
 * Parses received command strings into typed values: temperatures, mode temperatures, setting
 * items, demand levels, measurement-channel settings, interlock settings, parameters, clock
 * values, power status, and valve and compressor readings. Most methods wrap the string in
 * MnetCommand and check the concatenation of HD and CM, or a string prefix, against a
 * MnetRecieveCommands constant; a few slice the raw text with Mid. They then read numbered OP
 * fields or fixed positions and convert them, mostly with Conversion.Val, often after prepending
 * K24.ABT.HDXZT.vkh. Results leave through out or ref parameters, and a bool or
 * MnetCommandAnalyzerResult tells whether the response matched and parsed. None of the methods
 * touches a field. The EnvMc methods share the caller's ChSettingModel, and the alarm parsers rely
 * on the Category that EnvMcMeasurementRangeMonRes writes.
 */
using System;
using System.Collections.Generic;
using Trs = Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using System.Globalization;
using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.CommunicationEngine;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        /// Reads three two-character slices of the raw text at Mid positions 5, 7 and 9 without
        /// checking the command type, so the caller must pass the matching response.
        /// </summary>
        public static void TempObjMonRes(string rcvCommand, out double targetTemperature, out double differential)
        {
            // Both 999.0 values are placeholders, and every path below overwrites them before the
            // outputs are set.
            double TT = 999.0;
            double diff = 999.0;
            // This slice holds the sign flag. Only bit 0x80 of it is used later, to negate the
            // temperature.
            int targetTempSigned = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(5, 2)).ToString());
            int targetTempDispData = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(7, 2)).ToString());
            // This byte packs the differential as two nibbles, decoded after the temperature.
            int differentialData = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(9, 2)).ToString());

            //目標温度
            var trsDispDataMethodS = new TrsDispDataMethod(new ValueDisplayTypeModel(
                                                               ValueDisplayTypeModel.TempDisplayType.Celius,
                                                               ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                                                               ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                                                               ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric));
            // TrsDispData sets this flag through ref. It is not read afterwards, so an
            // out-of-range reading still yields whatever value TrsDispData returned.
            bool outOfRange = false;
            // The magnitude comes from the four characters starting at position 5, which covers
            // both the sign byte and the display byte.
            TT = Conversion.Val(trsDispDataMethodS.TrsDispData(
                                rcvCommand.Mid(5, 4), 1, ref outOfRange));

            // If the sign bit is set, the displayed magnitude is negated; for example 12.5 becomes
            // -12.5.
            if ((targetTempSigned & 0x80) != 0){
                TT = TT * -1;
            }

            //入/切り差温
            diff = (differentialData & 0x0F) * 0.1f;
            // The low nibble supplies tenths and the high nibble supplies whole units. For
            // example, 0x25 gives 5 × 0.1 + 2 = 2.5.
            diff += (differentialData >> 4);

            //編集結果をセット
            targetTemperature = TT;
            differential = diff;
        }

        /// <summary>
        /// Convenience overload that discards the mode value and the success flag and passes on
        /// only the five temperatures. On failure, tempMode is the all-zero array allocated by the
        /// full overload.
        /// </summary>
        public static void ModeTempObjMonRes(string rcvCommand, out double[] tempMode)
        {
			int mode;
			ModeTempObjMonRes(rcvCommand, out mode, out tempMode);
		}

		/// <summary>
		/// Returns false, leaving mode at 999 and temperatures at zero, when the string is null or
		/// empty, is not a ModeTempObjMonRes response, or OP[1] is empty or equals
		/// K24.ABT.HDXZT.vkb.
		/// </summary>
		public static bool ModeTempObjMonRes(string rcvCommand, out int mode, out double[] tempMode)
		{
			mode = 999;
			// The array is allocated before any check, so callers always receive five slots, even
			// when false is returned.
			tempMode = new double[5];

            if (string.IsNullOrEmpty(rcvCommand)) return false;

            // The string is upper-cased first, so hex fields compare and parse the same whatever
            // case the device sends.
            var command = new MnetCommand(rcvCommand.ToUpper());
            if (command.HD + command.CM != MnetRecieveCommands.ModeTempObjMonRes)
            {
                return false;
            }

            // OP[1] carries the mode. An empty value or the vkb marker is treated as no valid
            // data, and the method stops before int.Parse would see it.
            if (command.OP[1] == "" || command.OP[1] == K24.ABT.HDXZT.vkb) return false;

            // The mode is parsed as hex, so "1A" gives 26. A non-hex OP[1] makes int.Parse throw
            // instead of returning false.
            mode = int.Parse(command.OP[1], NumberStyles.AllowHexSpecifier);

            var trsDispDataMethodS = new TrsDispDataMethod(new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius,
                                                               ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2,
                                                               ValueDisplayTypeModel.CapacityDisplayType.CapacityCode,
                                                               ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric));

            // Five temperatures sit in consecutive OP pairs: mode 0 uses OP[2] and OP[3], and mode
            // 4 uses OP[10] and OP[11] (index = 2 + modeNo × 2).
            for (int modeNo = 0; modeNo < 5; modeNo++)
			{
                //モード温度(Low,Standard,Short,Middle,Long)
				int index = 2 + (modeNo * 2);

				//モード温度
				bool outOfRange = false;
				// Each pair is joined through the vkl format string and turned into Celsius
				// display text by TrsDispData, and Conversion.Val turns that text into the stored
				// number.
				tempMode[modeNo] =
					Conversion.Val(trsDispDataMethodS.TrsDispData(string.Format(K24.ABT.HDXZT.vkl, command.OP[index],
						command.OP[index + 1]), 1, ref outOfRange));
			}

			return (true);
		}
        /// <summary>
        /// 解析用メソッド（53or54コマンド分）
        /// </summary>
        public static bool DigitalSettingMonRes(string rcvCmdStr, int commandNo, int targetAttribute, out List<HWHPInitializeSettingDataItemModel> itemList)
        {
            // The list is created before validation, so it is non-null even when an exception is
            // thrown or false is returned.
            itemList = new List<HWHPInitializeSettingDataItemModel>();

            // Unlike most parsers here, a missing or wrongly prefixed response throws
            // ApplicationException instead of returning false.
            if (string.IsNullOrEmpty(rcvCmdStr)) throw new ApplicationException();
            else if (!rcvCmdStr.StartsWith(MnetRecieveCommands.DigitalSettingMonResponse)) throw new ApplicationException();

            var recvCommand = new MnetCommand(rcvCmdStr.ToUpper());

            // The echoed command number and attribute must equal the requested ones, each
            // formatted through vkm. A mismatch means the response is for another request, so
            // false is returned with an empty list.
            if (recvCommand.OP[1] != string.Format(K24.ABT.HDXZT.vkm, commandNo) || recvCommand.OP[2] != string.Format(K24.ABT.HDXZT.vkm, targetAttribute))
            {
                //コマンドNoが不一致もしくは端末No(属性)が不一致
                return false;
            }

            // Up to three items are read, each taking four OP fields starting at OP[3 + 4 ×
            // itemNo]: OP[3]–OP[6], OP[7]–OP[10] and OP[11]–OP[14].
            for (int itemNo = 0; itemNo < 3; itemNo++)
            {
                int space = 4 * itemNo;
                // An item is added only if the field count reaches past 4 + space and all four of
                // its fields are non-empty. A skipped item leaves no gap, so list positions may
                // not match item numbers.
                if ((recvCommand.OP.Count - 1) > (4 + space) && !string.IsNullOrEmpty(recvCommand.OP[3 + space]) && !string.IsNullOrEmpty(recvCommand.OP[4 + space])
                     && !string.IsNullOrEmpty(recvCommand.OP[5 + space]) && !string.IsNullOrEmpty(recvCommand.OP[6 + space]))
                {
                    // The first two fields of each item are joined through vko into one value.
                    var wtVal = string.Format(K24.ABT.HDXZT.vko, recvCommand.OP[3 + space], recvCommand.OP[4 + space]);
                    var seVal = string.Format(K24.ABT.HDXZT.vko, recvCommand.OP[5 + space], recvCommand.OP[6 + space]);
                    // The second value is passed twice, the name is empty and the three numeric
                    // arguments are zero.
                    HWHPInitializeSettingDataItemModel item = new HWHPInitializeSettingDataItemModel(
                        "",
                        wtVal, seVal, seVal,
                        0, 0, 0);
                    itemList.Add(item);
                }
            }

            // Returns true even if no item qualified, so an empty list still counts as a matching
            // response.
            return true;
        }

        /// <summary>
        /// Fills four demand levels from OP[3] to OP[6]. Only a null string, a different command,
        /// or OP[1] being empty or vkb leads to false.
        /// </summary>
        public static bool DemandIFSettingMonRes(string rcvCommand, int targetAddress, out int[] demandLevelList)
        {
            bool retStatus = false;
            // Allocated before the checks, so a failed parse returns four zeros, not null.
            demandLevelList = new int[4];
            if (null != rcvCommand)
            {
                // Upper-casing happens before the HD and CM comparison and before hex conversion
                // of the fields.
                var recvCommand = new MnetCommand(rcvCommand.ToUpper());
                if (recvCommand.HD + recvCommand.CM == MnetRecieveCommands.DemandIFSettingMonRes &&
                     recvCommand.OP[1] != "" && recvCommand.OP[1] != K24.ABT.HDXZT.vkb)
                {
                    //デマンド値自動設定コマンド解析処理
                    for (int demandLevelIndex = 0; demandLevelIndex < 4; demandLevelIndex++)
                    {
                        // Level slot 0 maps to OP[3], and slot 3 maps to OP[6].
                        int targetIndex = demandLevelIndex + 3;
                        // Each field is prefixed with vkh and read by Conversion.Val, which yields
                        // 0 for text it cannot read.
                        int demandLevel = int.Parse(Conversion.Val(K24.ABT.HDXZT.vkh + recvCommand.OP[targetIndex]).ToString());
                        demandLevelList[demandLevelIndex] = demandLevel;
                    }

                    //処理正常終了
                    retStatus = true;
                }
            }

            // Stays false unless the command and OP[1] checks both pass.
            return retStatus;
        }

        /// <summary>
        /// chNumber must be 1 or 2, since it selects the expected response as responseList[chNumber
        /// - 1]. Any other value indexes outside the two-element array and throws.
        /// </summary>
        public static bool EnvMcMeasurementRangeMonRes(string rcvCmdStr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ref ChSettingModel chSetting)
        {
            if (null == rcvCmdStr) return false;

            // Channel 1 and channel 2 answer with different command codes, so the expected code
            // depends on the requested channel.
            string[] responseList = {
                MnetRecieveCommands.EnvMcCh1MeasurementRangeMon,
                MnetRecieveCommands.EnvMcCh2MeasurementRangeMon
            };

            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            // A response for the other channel or another command returns false and leaves
            // chSetting untouched.
            if (rcvCommand.HD + rcvCommand.CM != responseList[chNumber - 1]) return false;

            //設定されている項目を表す値を取得
            int targetAttribute = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[1]);

            //測定対象
            if ((targetAttribute & 0x10) != 0)
            {
                // OP[1] holds a bitmask of which items are present. Bit 0x10 marks the measurement
                // category: vkn selects temperature, vko selects humidity, and any other value
                // gives None. If bit 0x10 is clear, true is returned at once and the limit and
                // offset bits are ignored.
                if (rcvCommand.OP[2] == K24.ABT.HDXZT.vkn) chSetting.Category = EnvMcMeasurementCategory.Temperature;
                else if (rcvCommand.OP[2] == K24.ABT.HDXZT.vko) chSetting.Category = EnvMcMeasurementCategory.Humidity;
                else chSetting.Category = EnvMcMeasurementCategory.None;
            }
            else return true;
            
            //測定レンジ上限
            if ((targetAttribute & 0x08) != 0)
            {
                // Bit 0x08 marks the upper limit, stored in OP[3] and OP[4].
                chSetting.MeasurementRange.IsUpperLimitConfigured = true;
                // The joined signed value is in tenths; for example, a parsed 255 becomes 25.5.
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[3] + rcvCommand.OP[4]) / 10.0;
                // Only temperatures go through the display-type conversion, and this test relies
                // on Category having just been set from bit 0x10.
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.MeasurementRange.UpperLimit = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
			    else
				    chSetting.MeasurementRange.UpperLimit = dVal;

            }

            //測定レンジ下限
            if ((targetAttribute & 0x02) != 0)
            {
                // Bit 0x02 marks the lower limit, read from OP[7] and OP[8] in tenths.
                chSetting.MeasurementRange.IsLowerLimitConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[7] + rcvCommand.OP[8]) / 10.0;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.MeasurementRange.LowerLimit = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.MeasurementRange.LowerLimit = dVal;
            }

            //測定オフセット
            if ((targetAttribute & 0x01) != 0)
            {
                // Bit 0x01 marks the offset, read from OP[9] and OP[10] in tenths.
                chSetting.MeasurementRange.IsOffsetConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[9] + rcvCommand.OP[10]) / 10.0;
                // The offset uses its own conversion routine, distinct from the one used for the
                // absolute limits.
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.MeasurementRange.Offset = EnvMcUtility.ConvertOffsetCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.MeasurementRange.Offset = dVal;
            }

            // True means the response matched. The Is…Configured flags record which values were
            // actually present.
            return (true);
        }

        /// <summary>
        /// Uses the same channel-selection rule as EnvMcMeasurementRangeMonRes, so chNumber must be
        /// 1 or 2. Bit 0x20 of OP[1] marks the upper detection value in OP[2] and OP[3], and bit
        /// 0x10 marks the cancellation value in OP[4] and OP[5], both in tenths.
        /// </summary>
        public static bool EnvMcUpperAlarmLevelSettingMonRes(string rcvCmdStr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ref ChSettingModel chSetting)
        {
            if (null == rcvCmdStr) return false;

            string[] responseList = {
                                        MnetRecieveCommands.EnvMcCh1UpperAlarmLevelSettingMon,
                                        MnetRecieveCommands.EnvMcCh2UpperAlarmLevelSettingMon
                                    };

            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            // A non-matching response returns false without changing chSetting.
            if (rcvCommand.HD + rcvCommand.CM != responseList[chNumber - 1]) return false;

            //設定されている項目を表す値を取得
            int targetAttribute = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[1]);

            //上限検知値
            if ((targetAttribute & 0x20) != 0)
            {
                chSetting.AlarmLevel.IsUpperDetectionConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[2] + rcvCommand.OP[3]) / 10.0;
                // This response carries no category. It uses whatever chSetting.Category already
                // holds, which EnvMcMeasurementRangeMonRes sets, so values are converted for
                // display only if Category is already Temperature.
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.AlarmLevel.UpperDetection = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.AlarmLevel.UpperDetection = dVal;
            }

            //上限解除値
            if ((targetAttribute & 0x10) != 0)
            {
                chSetting.AlarmLevel.IsUpperCancellationConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[4] + rcvCommand.OP[5]) / 10.0;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.AlarmLevel.UpperCancellation = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.AlarmLevel.UpperCancellation = dVal;
            }

            // Flags not set in the bitmask leave the matching values and Is…Configured flags as
            // they were.
            return (true);
        }        

        /// <summary>
        /// Mirrors the upper-alarm parser for the lower pair. Bit 0x20 marks detection in OP[2] and
        /// OP[3], and bit 0x10 marks cancellation in OP[4] and OP[5], each in tenths, converted
        /// only when Category is Temperature.
        /// </summary>
        public static bool EnvMcLowerAlarmLevelSettingMonRes(string rcvCmdStr, int chNumber, ValueDisplayTypeModel.TempDisplayType currentType, ref ChSettingModel chSetting)
        {
            if (null == rcvCmdStr) return false;

            string[] responseList = {
                                        MnetRecieveCommands.EnvMcCh1LowerAlarmLevelSettingMon,
                                        MnetRecieveCommands.EnvMcCh2LowerAlarmLevelSettingMon
                                    };
            
            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            if (rcvCommand.HD + rcvCommand.CM != responseList[chNumber - 1]) return false;

            //設定されている項目を表す値を取得
            int targetAttribute = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[1]);

            //下限検知値
            if ((targetAttribute & 0x20) != 0)
            {
                chSetting.AlarmLevel.IsLowerDetectionConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[2] + rcvCommand.OP[3]) / 10.0;
                // As with the upper alarm, conversion depends on the Category already stored in
                // chSetting.
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.AlarmLevel.LowerDetection = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.AlarmLevel.LowerDetection = dVal;
            }

            //下限解除値
            if ((targetAttribute & 0x10) != 0)
            {
                chSetting.AlarmLevel.IsLowerCancellationConfigured = true;
                double dVal = EnvMcUtility.ParseSignedStr(rcvCommand.OP[4] + rcvCommand.OP[5]) / 10.0;
                if (chSetting.Category == EnvMcMeasurementCategory.Temperature)
                    chSetting.AlarmLevel.LowerCancellation = EnvMcUtility.ConvertCelToFahUseDispType(currentType, dVal);
                else
                    chSetting.AlarmLevel.LowerCancellation = dVal;
            }

            // Returns true for any matching response, even if neither bit is set.
            return (true);
        }

        /// <summary>
        /// Decodes a channel number, a mode and two interlock setting blocks. On false, the numbers
        /// stay 0 and both settings stay null.
        /// </summary>
        public static bool OldEnvMcInterlockSettingMonRes(string rcvCmdStr, out int chNo, out int mode, out OldEnvMcInterlockSettingModel setting1, out OldEnvMcInterlockSettingModel setting2)
        {
            chNo = 0;
            mode = 0;
            setting1 = null;
            setting2 = null;

            if (null == rcvCmdStr) return false;

            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            // Any other command code returns false before a settings object is created.
            if (rcvCommand.HD + rcvCommand.CM != MnetRecieveCommands.OldEnvMcInterlockSettingMon) return false;

            // The channel comes from OP[1] and the mode from OP[3], both read with the vkh prefix;
            // OP[2] is not read.
            chNo = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[1]);
            mode = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[3]);

            setting1 = new OldEnvMcInterlockSettingModel();
            // The value and difference fields are read with plain Conversion.Val, without the vkh
            // prefix, so they are taken as decimal text.
            setting1.ValueUpper = (int)Conversion.Val(rcvCommand.OP[4]);
            setting1.ValueLower = (int)Conversion.Val(rcvCommand.OP[5]);
            setting1.DiffUpper = (int)Conversion.Val(rcvCommand.OP[6]);
            setting1.DiffLower = (int)Conversion.Val(rcvCommand.OP[7]);
            // Only the unit code gets the vkh prefix.
            setting1.UnitCode = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[8]);

            // The second block uses the same layout, shifted by five fields to OP[9]–OP[13].
            setting2 = new OldEnvMcInterlockSettingModel();
            setting2.ValueUpper = (int)Conversion.Val(rcvCommand.OP[9]);
            setting2.ValueLower = (int)Conversion.Val(rcvCommand.OP[10]);
            setting2.DiffUpper = (int)Conversion.Val(rcvCommand.OP[11]);
            setting2.DiffLower = (int)Conversion.Val(rcvCommand.OP[12]);
            setting2.UnitCode = (int)Conversion.Val(K24.ABT.HDXZT.vkh + rcvCommand.OP[13]);

            return (true);
        }

        /// <summary>
        /// 41or43コマンドの解析
        /// </summary>
        /// <param name="rcvCmdStr">受信電文</param>
        /// <param name="monCmdNo_a">機種毎の41or43相当の指示圧力No("U00"-"U10") Aポート</param>
        /// <param name="monCmdNo_b">機種毎の41or43相当の指示圧力No("U00"-"U10") Bポート</param>
        /// <param name="value_a">解析結果 Aポート</param>
        /// <param name="value_b">解析結果 Bポート</param>
        public static MnetCommandAnalyzerResult ParameterSettingMonRes(string rcvCmdStr, int? monCmdNo_a, int? monCmdNo_b, out string value_a, out string value_b)
        {
            // Both outputs start as null, and a port whose number is null keeps null even on OK.
            value_a = null;
            value_b = null;

            // IsExpectedCommand decides whether this is the parameter response; if not, the result
            // is NG_NoAnswer. The string is not upper-cased here.
            if (!IsExpectedCommand(rcvCmdStr, MnetRecieveCommands.ParameterSettingMonResponse))
                return MnetCommandAnalyzerResult.NG_NoAnswer;

            // This MnetCommand is built from the raw string.
            var rcvCommand = new MnetCommand(rcvCmdStr);
            if (rcvCommand.OP.OpCount < 13) // OPはインデックス0始まり、かつOP1はコマンドNo、OP2とOP3に圧力値が入っているので、少なくとも13までは必要
                return MnetCommandAnalyzerResult.NG_BadAnswer;

            try
            {
                // f returns the two-field part followed by the four-field part, or null when no
                // command number was given. Only whether a number is present matters; its value is
                // not compared with the response.
                Func<int?, string, string, string> f = (cmdNo, m, l) => cmdNo.HasValue ? m + l : null;
                // Port A joins OP[2] and OP[3], then OP[4] to OP[7]. For example, with monCmdNo_a
                // = 5 and monCmdNo_b = null, only value_a is filled.
                value_a = f(monCmdNo_a, rcvCommand.OP[2] + rcvCommand.OP[3], rcvCommand.OP[4] + rcvCommand.OP[5] + rcvCommand.OP[6] + rcvCommand.OP[7]);
                // Port B uses OP[8]–OP[9] and OP[10]–OP[13].
                value_b = f(monCmdNo_b, rcvCommand.OP[8] + rcvCommand.OP[9], rcvCommand.OP[10] + rcvCommand.OP[11] + rcvCommand.OP[12] + rcvCommand.OP[13]);
            }
            catch
            {
                // Any exception while reading fields becomes NG_BadAnswer. If port B fails,
                // value_a may already be filled.
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// Returns either a calendar date-time or a day count plus time of day, depending on the
        /// format of the response.
        /// </summary>
        public static MnetCommandAnalyzerResult ClockMonRes(string rcvCommand, out DateTime dateTime, out int? dayCnt)
        {
            dateTime = default(DateTime);
            dayCnt = default(int?);

            // Empty input and a wrong command code both report NG_NoAnswer. OP[1] equal to vkb or
            // vkd reports NG_BadAnswer.
            if (string.IsNullOrEmpty(rcvCommand)) return MnetCommandAnalyzerResult.NG_NoAnswer;

            var cmd = new MnetCommand(rcvCommand.ToUpper());
            if (cmd.HD + cmd.CM != MnetRecieveCommands.ClockMon) return MnetCommandAnalyzerResult.NG_NoAnswer;
            if (cmd.OP[1] == K24.ABT.HDXZT.vkb) return MnetCommandAnalyzerResult.NG_BadAnswer;
            if (cmd.OP[1] == K24.ABT.HDXZT.vkd) return MnetCommandAnalyzerResult.NG_BadAnswer;

            // A non-empty OP[8] together with OP[2] equal to vkn selects the day-count format. The
            // count is OP[8] and OP[3] concatenated, and the date part stays at DateTime.MinValue.
            if (cmd.OP[8] != "" && cmd.OP[2] == K24.ABT.HDXZT.vkn)
            {
                dayCnt = (int)Conversion.Val(cmd.OP[8] + cmd.OP[3]);
                dateTime = default(DateTime);
            }
            else
            {
				// Year, month and day values below 1, such as a month field of "00", are raised to
				// 1 before being passed to DateAndTime.DateSerial.
				int year = (int)Conversion.Val(cmd.OP[1]);
				year = year < DateTime.MinValue.Year ? 1 : year;

				int month = (int)Conversion.Val(cmd.OP[2]);
				month = month < DateTime.MinValue.Month ? 1 : month;

				int day = (int)Conversion.Val(cmd.OP[3]);
				day = day < DateTime.MinValue.Day ? 1 : day;

				dateTime = DateAndTime.DateSerial(year, month, day);
			}

            // The time of day is added in both branches. In the day-count case, hour 13, minute 5
            // and second 9 give 0001-01-01 13:05:09.
            int hour = (int)Conversion.Val(cmd.OP[5]);
            int minute = (int)Conversion.Val(cmd.OP[6]);
            int second = (int)Conversion.Val(cmd.OP[7]);
            
            dateTime = dateTime.AddHours((double)hour);
            dateTime = dateTime.AddMinutes((double)minute);
            dateTime = dateTime.AddSeconds((double)second);

            // OK is returned whenever the checks above pass. The field values themselves are not
            // range-checked.
            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// Builds a date-time from OP[1]–OP[3] and OP[5]–OP[7] of a clock response. Unlike
        /// ClockMonRes, it does not raise low values to 1 and does not check OP[1] against vkd.
        /// </summary>
        public static bool McDcTimeSettingMonRes(string rcvCmdStr, out DateTime dateTime)
        {
            dateTime = default(DateTime);
            if (null == rcvCmdStr) return false;

            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            if (rcvCommand.HD + rcvCommand.CM == MnetRecieveCommands.ClockMon)
            {
                int year = (int)Conversion.Val(rcvCommand.OP[1]);
                int month = (int)Conversion.Val(rcvCommand.OP[2]);
                int day = (int)Conversion.Val(rcvCommand.OP[3]);
                int hour = (int)Conversion.Val(rcvCommand.OP[5]);
                int minute = (int)Conversion.Val(rcvCommand.OP[6]);
                int second = (int)Conversion.Val(rcvCommand.OP[7]);

                // DateSerial receives the raw numbers, and the time parts are then added as
                // offsets.
                dateTime = DateAndTime.DateSerial(year, month, day);
                dateTime = dateTime.AddHours((double)hour);
                dateTime = dateTime.AddMinutes((double)minute);
                dateTime = dateTime.AddSeconds((double)second);

                return (true);
            }

            // A non-clock response returns false, with dateTime left at default.
            return (false);
        }

        /// <summary>
        /// On false, dateTime holds default(DateTime), not null; null is returned only for the vku
        /// pattern with a true result.
        /// </summary>
        public static bool McTimeSettingMonRes(string rcvCmdStr, out DateTime? dateTime)
        {
            dateTime = default(DateTime);
            if (null == rcvCmdStr) return false;

            var rcvCommand = new MnetCommand(rcvCmdStr.ToUpper());
            if (rcvCommand.HD + rcvCommand.CM == MnetRecieveCommands.ClockMon)
            {
                // The whole raw string, not its upper-cased copy, is compared with vku, so the
                // match is case-sensitive.
                if (rcvCmdStr == K24.ABT.HDXZT.vku)
                {
                    //clockNullパターン
                    dateTime = null;
                }
                else
                {
                    //取得した時計のSV値から年を求める
                    int rcvYear = (int)(Conversion.Val(rcvCommand.OP[1]));
                    int year;
                    // The two-digit year is windowed: 96 to 99 map to 1996–1999, and anything
                    // lower maps to the 2000s; for example, "05" gives 2005.
                    if (rcvYear >= 96)
                    {
                        year = 1900 + rcvYear;
                    }
                    else
                    {
                        year = 2000 + rcvYear;
                    }
                    int month = (int)Conversion.Val(rcvCommand.OP[2]);
                    int day = (int)Conversion.Val(rcvCommand.OP[3]);
                    int hour = (int)Conversion.Val(rcvCommand.OP[5]);
                    int minute = (int)Conversion.Val(rcvCommand.OP[6]);
                    int second = (int)Conversion.Val(rcvCommand.OP[7]);

					// The DateTime constructor throws on impossible components, such as month 13
					// or hour 24, instead of adjusting them.
					dateTime = new DateTime(year, month, day, hour, minute, second);
                }

                return (true);
            }

            return (false);
        }


        /// <summary>
        /// Succeeds only for a clock response whose OP[1] is not vkd. All other cases return false
        /// with dateTime at default.
        /// </summary>
        public static bool ClockMonRes(string rcvCommand, out DateTime dateTime)
        {
            dateTime = default(DateTime);
            if (null == rcvCommand) return false;

            var cmd = new MnetCommand(rcvCommand.ToUpper());
            if (cmd.HD + cmd.CM == MnetRecieveCommands.ClockMon)
            {
                if (cmd.OP[1] != K24.ABT.HDXZT.vkd)
                {
                    int year = (int)Conversion.Val(cmd.OP[1]);
					// Year, month or day values below 1 are raised to 1, the same rule the
					// result-code overload uses.
					year = year < DateTime.MinValue.Year ? 1 : year;

					int month = (int)Conversion.Val(cmd.OP[2]);
					month = month < DateTime.MinValue.Month ? 1 : month;

					int day = (int)Conversion.Val(cmd.OP[3]);
					day = day < DateTime.MinValue.Day ? 1 : day;

					int hour = (int)Conversion.Val(cmd.OP[5]);
                    int minute = (int)Conversion.Val(cmd.OP[6]);
                    int second = (int)Conversion.Val(cmd.OP[7]);

					// The date comes from DateSerial, and hours, minutes and seconds are added
					// afterwards, so large time values carry into later days.
					dateTime = DateAndTime.DateSerial(year, month, day);
					dateTime = dateTime.AddHours((double)hour);
                    dateTime = dateTime.AddMinutes((double)minute);
                    dateTime = dateTime.AddSeconds((double)second);

                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }
        }




        /// <summary>
        /// OP[1] is read as hex: 0 means power outage and 1 means energized. Any other number, or
        /// text that is not hex, gives NG_BadAnswer with status Unknown.
        /// </summary>
        public static MnetCommandAnalyzerResult PowerStatusMonRes(string rcvCommand, out ePowerStatus status)
        {
            const int POWER_OUTAGE = 0;
            const int ENERGIZED = 1;

            status = ePowerStatus.Unknown;

            // A response that fails IsExpectedCommand reports NG_NoAnswer before any field is
            // read.
            if (!IsExpectedCommand(rcvCommand, MnetRecieveCommands.PowerStatusMonRes))
                return MnetCommandAnalyzerResult.NG_NoAnswer;

            MnetCommand recvCommand = new MnetCommand(rcvCommand);
            int powerStatus;
            // AllowHexSpecifier accepts both letter cases, so the missing upper-casing does not
            // affect parsing.
            if (!int.TryParse(recvCommand.OP[1] /* OP1固定 */, NumberStyles.AllowHexSpecifier, null, out powerStatus))
                return MnetCommandAnalyzerResult.NG_BadAnswer;

            switch (powerStatus)
            {
                case POWER_OUTAGE: status = ePowerStatus.PowerOutage; break;
                case ENERGIZED: status = ePowerStatus.Energized; break;
                default : return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            return MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// Reads five two-character fields at Mid positions 5, 7, 9, 11 and 13, each as
        /// vkh-prefixed Conversion.Val. It checks neither the command type nor the length and
        /// returns nothing to signal success.
        /// </summary>
        public static void IcLevMonRes(string rcvCommand, out int valveNo, out int unitCode, out int openLevel1, out int openLevel2, out int operation)
        {
            int no = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(5, 2)).ToString());

            int unit = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(7, 2)).ToString());

            int open1 = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(9, 2)).ToString());

            int open2 = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(11, 2)).ToString());

            int oper = int.Parse(Conversion.Val(
                K24.ABT.HDXZT.vkh + rcvCommand.Mid(13, 2)).ToString());

            valveNo = no;
            unitCode = unit;
            openLevel1 = open1;
            openLevel2 = open2;
            operation = oper;
        }

        /// <summary>
        ///　圧縮機運転周波数モニター要求(M477)応答(84)の解析を行う
        /// </summary>
        /// <param name="rcvCommand">応答文字列</param>
        /// <param name="compNoCode">監視する圧縮機No.のコード("P01"～"P06")</param>
        public static bool CompFrequencyStatusMonReqRes(string rcvCommand, string compNoCode, ref CompFrequencyOperationModel status)
        {
            // An empty response returns false and leaves status unchanged.
            if (String.IsNullOrEmpty(rcvCommand))
                return false;
            var rcvCmd = new MnetCommand(rcvCommand);
            // IsFixed is reset first, so a reused status object cannot keep a stale true.
            status.IsFixed = false;
            // OP[1] equal to vkn marks the frequency as fixed.
            if (rcvCmd.OP[1] == K24.ABT.HDXZT.vkn)
            {
                status.IsFixed = true;
            }
            // The frequency is OP[3] and OP[4] joined and parsed as decimal; for example, "01" and
            // "20" give 120. If parsing fails, int.TryParse sets Frequency to 0 and false is
            // returned, but IsFixed is already written.
            return (rcvCmd.OP[3] != null && rcvCmd.OP[4] != null && int.TryParse(rcvCmd.OP[3] + rcvCmd.OP[4],out status.Frequency));
        }

        /// <summary>
        /// 電子膨張弁モニタ要求(M289)で要求した「電子膨張弁モニタ応答(76) 」を解析する
        /// </summary>
        /// <param name="rcvCommand">応答文字列</param>
        /// <param name="levNoCode">入力：要求したLEVNo(入力があれば文字列が返る)[P01-P16]</param>
        /// <param name="status">出力：LEV開度と固定中かどうか</param>
        /// <returns>解析結果</returns>
        public static MnetCommandAnalyzerResult OcLevMonReqRes(string rcvCommand, string levNoCode,out LevStatusModel status)
        {
            // status is always a new object, so on any non-OK result it holds default values.
            status = new LevStatusModel();
            if (null == rcvCommand || null == levNoCode)    
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            var retVal = MnetCommandAnalyzerResult.OK;
            // Only the response is upper-cased, so levNoCode must already be upper-case to match.
            string rcvStrUpper = rcvCommand.ToUpper();

            //すでに判定している値は高速化のためにコマンド全体ではなく範囲指定で比較
            if (rcvStrUpper.StartsWith(MnetRecieveCommands.OcLevMon))
            {
                // The two characters from Mid(5, 2) carry the valve number. If they differ from
                // levNoCode, the answer belongs to another valve, giving NG_BadAnswer.
                if (levNoCode.Equals(rcvStrUpper.Mid(5, 2)))
                {
                    // The opening is read as decimal from the four characters at Mid position 9,
                    // and negative results are clamped to 0.
                    int outLevel = (int)Conversion.Val(rcvStrUpper.Mid(9, 4));
                    if (outLevel < 0)  
                    {
                        outLevel = 0;
                    }
                    status.LevLevel = outLevel;
                    // The two characters at Mid position 13 equal to vkn mark the valve as fixed.
                    if (rcvStrUpper.Mid(13, 2).Equals(K24.ABT.HDXZT.vkn))
                    {
                        status.IsFixed = true;
                    }
                    else
                    {
                        status.IsFixed = false;
                    }
                }
                else
                {
                    retVal = MnetCommandAnalyzerResult.NG_BadAnswer;
                }
            }
            else
            {
                // A response with another prefix is treated as no answer.
                retVal = MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            return retVal;
        }

        public static bool OcLevMonReqRes(string rcvCommand, string levNoCode, out LevStatusModel status, out string recvLevNo) /*既存処理との互換性を保つためにメソッドを残してある*/
        {
            status = new LevStatusModel();
            recvLevNo = "";
            // Empty inputs return false with recvLevNo as "" and a default status.
            if (String.IsNullOrEmpty(levNoCode))
                return false;
            if (String.IsNullOrEmpty(rcvCommand))
                return false;
            // The requested number is reformatted through vkm so that it compares directly with
            // OP[1].
            levNoCode = string.Format(K24.ABT.HDXZT.vkm, levNoCode);
            var cmd = new MnetCommand(rcvCommand);

            // The prefix check runs on the MnetCommand's ToString result, not on the raw string.
            if (!cmd.ToString().StartsWith(MnetRecieveCommands.SvLevLevelMon))
                return false;
            // The received valve number is always returned, so the caller can see which valve
            // answered.
            recvLevNo = cmd.OP[1];
            // If the valve number differs, the result is still true but with level 0 and not
            // fixed; callers must compare recvLevNo themselves.
            if (recvLevNo == levNoCode)
            {
                // The level joins OP[3] and OP[4] through vkl and reads the result with
                // Conversion.Val. OP[5] equal to vkn marks the valve as fixed.
                status.LevLevel = (int)Conversion.Val(string.Format(K24.ABT.HDXZT.vkl, cmd.OP[3], cmd.OP[4]));
                status.IsFixed = false;
                if (cmd.OP[5] == K24.ABT.HDXZT.vkn)
                    status.IsFixed = true;
            }
            else
            {
                status.LevLevel = 0;
                status.IsFixed = false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the response starts with SvLevLevelMon followed by the code for
        /// op1; otherwise the outputs stay 0 and false.
        /// </summary>
        public static bool SvLevLevelMonRes(string rxCmdStr, int op1, out int outLevel, out bool outIsFixed)
        {
            outLevel = 0;
            outIsFixed = false;
            if (String.IsNullOrEmpty(rxCmdStr))
                return false;
            // The valve code is the first two characters of op1 formatted with vkf.
            string levNoCode = op1.ToString(K24.ABT.HDXZT.vkf).Substring(0, 2);
            var cmd = new MnetCommand(rxCmdStr);
            if (!cmd.ToString().StartsWith(MnetRecieveCommands.SvLevLevelMon+levNoCode))
                return false;
            // OP[3] and OP[4] are concatenated and read as decimal. OP[5] equal to vkn marks the
            // level as fixed.
            outLevel = (int)Conversion.Val(cmd.OP[3] + cmd.OP[4]);
            outIsFixed = (cmd.OP[5] == K24.ABT.HDXZT.vkn) ? true : false;
            return true;
        }

    }


}
