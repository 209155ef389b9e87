/*
 * Turns response strings from Mnet devices into values for the maintenance tool. One group of
 * methods wraps the text in MnetCommand, compares HD plus CM with an expected value from
 * MnetRecieveCommands, reads numbered OP fields and returns bool or MnetCommandAnalyzerResult.
 * Another group reads fixed 1-based character positions of the raw text with Strings.Mid and
 * Conversion.Val and only fills out parameters. The shared helpers IsExpectedCommand,
 * AnalizeSetCommandRes and UnitTypeNameOrSerialNumberRes hold the header check and the OK/NG test
 * that several parsers reuse. Marker strings, type strings and formats come from tv, and no state
 * is kept between calls.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command {
   internal static partial class MnetCommandsAnalyzer {
      /// <summary>
      /// EQ-MNからの応答を解析
      /// EF制御コマンド送信の応答
      /// </summary>
      /// <param name="rcvCmdStr">受信コマンド</param>
      /// <param name="currentType">測定値表示形式</param>
      /// <param name="measuredValue">応答・測定値格納先</param>
      /// <returns></returns>
      public static bool EnvMcMeasuredValueMonRes(string rcvCmdStr, ValueDisplayTypeModel.TempDisplayType currentType, EnvMcSettingModel mcSetting, ref Dictionary<int, EnvMcMeasuredValueModel> measuredValue) {
         // The caller's dictionary is replaced before any check, so a null or mismatched response
         // hands back an empty dictionary together with false, never the old contents.
         measuredValue = new Dictionary<int, EnvMcMeasuredValueModel>();

         if (rcvCmdStr == null) {
            return false;
         }
         // The text is upper-cased before parsing, so the HD plus CM comparison and the OP values
         // do not depend on the case the device sent.
         MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.EnvMcMeasuredValueMon) {
            // ch1,ch2 で3byteずつ

            for (int chNo = 1; chNo <= 2; chNo++) {
               measuredValue[chNo] = new EnvMcMeasuredValueModel();

               // The alarm detection status of channel n is the OP field with the same number, so
               // OP[1] and OP[2] are status fields and sit outside the three-field value groups.
               measuredValue[chNo].DetectionStatus = EnvMcMeasuredValueModel.ParseToAlarmDetectionStatus(mnetCmd.OP[chNo]);

               // opIndex is 3 for channel 1 and 6 for channel 2. The first two fields of each
               // group are joined into one signed string for the value, and the third field holds
               // the unit.
               int opIndex = chNo * 3;
               // The joined value carries one decimal place, so a parsed 235 becomes 23.5 and -52
               // becomes -5.2.
               double gainedVal = EnvMcUtility.ParseSignedStr(mnetCmd.OP[opIndex] + mnetCmd.OP[opIndex + 1]) / 10.0;

               // 温度の場合は°Cで、データが取得されているので表示に合わせて変換
               if (mcSetting.ChSetting[chNo].Category == EnvMcMeasurementCategory.Temperature) {
                  // Only temperature channels go through the display-type conversion.
                  // mcSetting.ChSetting must hold keys 1 and 2 because it is looked up by channel
                  // number.
                  measuredValue[chNo].MeasuredValue = EnvMcUtility.ConvertCelToFahUseDispType(currentType, gainedVal);
               }
               else {
                  // Humidity and any other category keep the raw scaled value.
                  measuredValue[chNo].MeasuredValue = gainedVal;
               }

               // The unit comes from the device's own field, not from mcSetting, so UnitCode and
               // the category tested above can differ.
               measuredValue[chNo].UnitCode = EnvMcMeasuredValueModel.ParseToMeasurementCategory(mnetCmd.OP[opIndex + 2]);
            }


            return true;
         }


         return false;
      }




      /// <summary>
      /// 測定単位設定の照会の応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド文字列</param>
      /// <param name="data">応答で得た単位設定情報の格納先</param>
      /// <returns>解析に成功したか</returns>
      public static bool MeasureUnitSetMonReqRes(string rcvCommand, ref MeasureCategorySetHistoryModel data) {
         // A null response fails here, and data is left as the caller passed it on every false
         // return.
         if (rcvCommand == null) { return false; }
         MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());

         // Only a response whose HD plus CM match MeasureUnitSetMon is parsed. Any other header
         // returns false without touching data.
         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.MeasureUnitSetMon) {
            // Two cases count as a response with no history record: OP[2] and OP[3] both hold the
            // tv.cud() value, or OP[2] holds the tv.cup() value.
            if ((mnetCmd.OP[2] == tv.cud() && mnetCmd.OP[3] == tv.cud()) || mnetCmd.OP[2] == tv.cup()) {
               // The caller's reference is set to null while the method still returns true, so
               // callers must test data for null after a true result.
               data = null;
            }
            else {
               // OP[2] to OP[7] hold year, month, day, hour, minute and second. The year is two
               // digits offset by 2000, and Conversion.Val reads the leading digits, so a field of
               // "07" gives 7.
               int year = (int)Conversion.Val(mnetCmd.OP[2]) + 2000;
               int month = (int)Conversion.Val(mnetCmd.OP[3]);
               int day = (int)Conversion.Val(mnetCmd.OP[4]);
               int hour = (int)Conversion.Val(mnetCmd.OP[5]);
               int minute = (int)Conversion.Val(mnetCmd.OP[6]);
               int second = (int)Conversion.Val(mnetCmd.OP[7]);
               // data must already be a caller-supplied object, since its fields are written in
               // place. A field outside DateTime's ranges, such as month 0, makes the constructor
               // throw ArgumentOutOfRangeException, and nothing here catches it.
               data.Time = new DateTime(year, month, day, hour, minute, second);

               // OP[8] gives the channel number that the unit setting belongs to.
               data.ChNo = (int)Conversion.Val(mnetCmd.OP[8]);

               // The unit code is compared as text against two tv values. Anything else maps to
               // None rather than failing.
               string unitCode = mnetCmd.OP[9];
               if (unitCode == tv.cun()) {
                  // 単位1は温度
                  data.UnitCode = EnvMcMeasurementCategory.Temperature;
               }
               else if (unitCode == tv.cuo()) {
                  // 単位2は湿度
                  data.UnitCode = EnvMcMeasurementCategory.Humidity;
               }
               else {
                  // それ以外はEF-MNソフト渡し値異常
                  data.UnitCode = EnvMcMeasurementCategory.None;
               }
            }

            return true;
         }


         return false;
      }

      /// <summary>
      /// 測定値履歴の照会の応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド文字列</param>
      /// <param name="data">応答で得た測定値履歴情報の格納先</param>
      /// <returns>解析に成功したか</returns>
      public static bool MeasureHistoryMonReqRes(string rcvCommand, ValueDisplayTypeModel.TempDisplayType currentType, Dictionary<int, ChSettingModel> chSetting, ref MeasureHistoryModel data) {
         // Null and header handling match MeasureUnitSetMonReqRes. data must be a caller-created
         // object whose MeasuredValue holds at least two entries.
         if (rcvCommand == null) { return false; }
         MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());

         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.MeasureHistoryMon) {
            // The tv.cup() value in the year field means there is no record, so data is nulled and
            // true is still returned.
            if (mnetCmd.OP[2] == tv.cup()) {
               data = null;
            }
            else {
               //年月日時分秒
               int year = (int)Conversion.Val(mnetCmd.OP[2]) + 2000;
               int month = (int)Conversion.Val(mnetCmd.OP[3]);
               int day = (int)Conversion.Val(mnetCmd.OP[4]);
               int hour = (int)Conversion.Val(mnetCmd.OP[5]);
               int minute = (int)Conversion.Val(mnetCmd.OP[6]);
               int second = (int)Conversion.Val(mnetCmd.OP[7]);
               // Time uses the same two-digit year offset by 2000 as MeasureUnitSetMonReqRes.
               data.Time = new DateTime(year, month, day, hour, minute, second);
               //測定値1&2
               for (int i = 1; i <= 2; i++) {
                  // Measurement i joins two OP fields: OP[8] and OP[9] for the first, OP[10] and
                  // OP[11] for the second. The result is stored at zero-based index i - 1.
                  string str;
                  if (i == 1) {
                     str = mnetCmd.OP[8] + mnetCmd.OP[9];
                  }
                  else {
                     str = mnetCmd.OP[10] + mnetCmd.OP[11];
                  }

                  // A joined value equal to tv.cvo() marks the channel as unusable, and the
                  // tv.cui() text is stored in place of a number.
                  if (str == tv.cvo()) {
                     //使用不可
                     data.MeasuredValue[i - 1] = tv.cui();
                  }
                  else {
                     double val;
                     //通常の数値
                     int integerValue = (int)Conversion.Val(tv.cue() + str[0].ToString());
                     // With the flag clear, the whole string is read with one decimal place, so
                     // "0235" gives 235 * 0.1 = 23.5. With the flag set, a first digit of 9 is
                     // replaced by 9 & 7 = 1 and the result is negated.
                     if ((integerValue & 8) == 0) {
                        //正値
                        val = Conversion.Val(str) * 0.1;
                     }
                     else {
                        //負値
                        val = Conversion.Val((integerValue & 7).ToString(tv.cso()) + str.Substring(1)) * 0.1 * -1;
                     }

                     // chSetting is looked up by channel numbers 1 and 2, so it must hold both
                     // keys. The category decides the unit suffix and whether °C is converted.
                     if (chSetting[i].Category == EnvMcMeasurementCategory.Humidity) {
                        //湿度
                        data.MeasuredValue[i - 1] = val.ToString(tv.cuj()) + Resources.HumidityUnit;
                     }
                     else if (chSetting[i].Category == EnvMcMeasurementCategory.Temperature) {
                        //温度
                        var converted = EnvMcUtility.ConvertCelToFahUseDispType(currentType, val);
                        // The value is converted to the current display type before formatting,
                        // and the unit text comes from the same currentType, so the number and its
                        // suffix match.
                        data.MeasuredValue[i - 1] = converted.ToString(tv.cuj()) + EnvMcUtility.getMeasurementCategoryUnitStr(currentType, EnvMcMeasurementCategory.Temperature);
                     }
                     else {
                        // A channel of any other category gets an empty string.
                        data.MeasuredValue[i - 1] = "";
                     }
                  }
               }
            }

            return true;
         }


         return false;
      }

      /// <summary>
      /// 起動回数の設定の応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド文字列</param>
      /// <returns>MnetCommandAnalyzerResult列挙型</returns>
      public static MnetCommandAnalyzerResult StartupCountSetRes(string rcvCommand) {
         // Set responses share AnalizeSetCommandRes. A missing or mismatched header gives
         // NG_NoAnswer, and only the tv.dae() value in OP[1] gives NG_BadAnswer.
         return AnalizeSetCommandRes(rcvCommand, MnetRecieveCommands.StartupCountSetRes);
      }

      /// <summary>
      /// 限界リトリートアラーム履歴クリアの応答を解析
      /// ※'10年度AH-Slimから以降対応
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <returns>正常応答か</returns>
      public static bool LimitAlarmHistoryClearReqRes(string rcvCommand) {
         // A null response returns false. This parser and the next two reset parsers return a
         // plain bool, so every failure collapses into false.
         if (rcvCommand == null) { return false; }

         MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());
         // The result is true only when the header matches and OP[1] equals tv.cud(), the same
         // value UnitIdInfoWriteReqRes treats as OK. Any other OP[1], including the NG value,
         // gives false.
         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.LimitAlarmHistoryClear) {
            if (mnetCmd.OP[1] == tv.cud()) {
               return true;
            }
            return false;
         }

         return false;
      }

      /// <summary>
      /// 連動異常履歴リセットの応答を解析
      /// ※'13年度AH-Slimから以降対応
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <returns>正常応答か</returns>
      public static bool InterlockHistoryResetReqRes(string rcvCommand) {
         // Same shape as LimitAlarmHistoryClearReqRes, differing only in the expected header,
         // InterlockHistoryReset.
         if (rcvCommand == null) { return false; }

         MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());
         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.InterlockHistoryReset) {
            if (mnetCmd.OP[1] == tv.cud()) {
               return true;
            }
            return false;
         }

         return false;
      }

      /// <summary>
      /// 運転時間リセットの応答を解析
      /// ※'13年度AH-Slimから以降対応
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <returns>正常応答か</returns>
      public static bool OperationTimeResetReqRes(string rcvCommand) {
         // Same shape again, checked against the OperationTimeReset header.
         if (rcvCommand == null) { return false; }

         MnetCommand mnetCmd = new MnetCommand(rcvCommand.ToUpper());
         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OperationTimeReset) {
            if (mnetCmd.OP[1] == tv.cud()) {
               return true;
            }
            return false;
         }

         return false;
      }

      /// <summary>
      /// IG-357台数制御設定の応答を解析
      /// </summary>
      /// <param name="rcvCmdStr">受信コマンド</param>
      /// <returns></returns>
      public static bool OldMeasMcPhotocalorieRes(string rcvCmdStr) {
         // A null response returns false, and the text is upper-cased before the header check, as
         // in the other bool parsers.
         if (rcvCmdStr == null) {
            return false;
         }
         MnetCommand mnetCmd = new MnetCommand(rcvCmdStr.ToUpper());

         if (mnetCmd.HD + mnetCmd.CM == MnetRecieveCommands.OldMeasMcPhotocalorieSet) {
            // Success needs OP[1] to equal tv.cud(). Every other value, including the NG value,
            // returns false.
            if (mnetCmd.OP[1] == tv.cud()) { return true; }

            return false;
         }

         return false;
      }

      /// <summary>
      /// 装置ID情報書き込みの応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <param name="isWritingComplete">（出力値）書込完了フラグ</param>
      /// <param name="detail">（出力値）詳細</param>
      /// <returns>MnetCommandAnalyzerResult列挙型</returns>
      public static MnetCommandAnalyzerResult UnitIdInfoWriteReqRes(string rcvCommand, out bool isWritingComplete, out MnetCommandAnalyzerResultDetail detail) {
         // The out values get their failure defaults first, so every early return leaves them
         // defined.
         isWritingComplete = false;
         detail = MnetCommandAnalyzerResultDetail.Unknown;

         // IsExpectedCommand compares the raw text without upper-casing, so a reply with a
         // lower-case header is reported as NG_NoAnswer.
         if (IsExpectedCommand(rcvCommand, MnetRecieveCommands.UnitIdInfoWriteRes) == false) {
            return MnetCommandAnalyzerResult.NG_NoAnswer;
         }

         MnetCommand mnetCmd = new MnetCommand(rcvCommand);
         // OP[1] carries the result of the write.
         string res = mnetCmd.OP[1];


         // Three values are recognised here. An OP[1] matching none of them still returns OK, but
         // with isWritingComplete false and detail Unknown, so callers must check the flag and not
         // only the result.
         if (res == tv.cup()) {
            // 指定領域の読取りを実行しなかった
            detail = MnetCommandAnalyzerResultDetail.BadAnswer_Unparsable;
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }
         else if (res == tv.dae()) {
            // NG応答
            detail = MnetCommandAnalyzerResultDetail.BadAnswer_Unavailable;
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }
         else if (res == tv.cud()) {
            // OK
            isWritingComplete = true;
         }


         return MnetCommandAnalyzerResult.OK;
      }

      /// <summary>
      /// 装置種別名称書込み要求（'15年度AH-Slim～）の応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <param name="sendFrame">（出力値）データ送信フレーム</param>
      /// <param name="allFrameNum">（出力値）総フレーム数</param>
      /// <returns>MnetCommandAnalyzerResult列挙型</returns>
      public static MnetCommandAnalyzerResult UnitTypeNameWriteReqRes(string rcvCommand, out int sendFrame, out int allFrameNum) {
         // Unit type name writes and serial number writes share one parser and differ only in the
         // expected header.
         return UnitTypeNameOrSerialNumberRes(rcvCommand, MnetRecieveCommands.UnitTypeNameWriteMonRes, out sendFrame, out allFrameNum);
      }

      /// <summary>
      /// 製造番号データ書き込み（'08年度AH-slim～）の応答を解析
      /// </summary>
      /// <param name="rcvCommand">受信コマンド</param>
      /// <param name="sendFrame">（出力値）データ送信フレーム</param>
      /// <param name="allFrameNum">（出力値）総フレーム数</param>
      /// <returns>MnetCommandAnalyzerResult列挙型</returns>
      public static MnetCommandAnalyzerResult SerialNumberWriteReqRes(string rcvCommand, out int sendFrame, out int allFrameNum) {
         return UnitTypeNameOrSerialNumberRes(rcvCommand, MnetRecieveCommands.SerialNumberWriteMonRes, out sendFrame, out allFrameNum);
      }

      private static MnetCommandAnalyzerResult UnitTypeNameOrSerialNumberRes(string rcvCommand, string expectedHdcm, out int sendFrame, out int allFrameNum) {
         // Both outputs stay 0 on every failure path.
         sendFrame = 0;
         allFrameNum = 0;

         if (IsExpectedCommand(rcvCommand, expectedHdcm) == false) {
            return MnetCommandAnalyzerResult.NG_NoAnswer;
         }


         MnetCommand mnetCmd = new MnetCommand(rcvCommand);

         // An NG value in OP[1] fails before the frame byte is read.
         if (mnetCmd.OP[1] == tv.dae()) {
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }


         try {
            // OP[2] is hex text, and AllowHexSpecifier accepts the digits without a 0x prefix. A
            // null, empty or non-hex field throws, and the catch turns that into NG_BadAnswer.
            int hex = int.Parse(mnetCmd.OP[2], NumberStyles.AllowHexSpecifier);


            // The upper nibble is the frame being sent and the lower nibble is the total frame
            // count. For example, "23" is 0x23, giving sendFrame 2 and allFrameNum 3. The masks
            // drop any bits above the low byte.
            sendFrame = (hex >> 4) & 0x0f;
            allFrameNum = hex & 0x0f;
         }
         catch {
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }


         return MnetCommandAnalyzerResult.OK;
      }


      /// <summary>
      /// AH-SlimとAH-SlimAで能力の取り扱いが違うので吸収するために使用
      /// </summary>
      /// <param name="capacity"></param>
      /// <returns></returns>
      public static int ChangeCapacity(int capacity) {
         // Only the English setting changes anything: 224 becomes 200 and 280 becomes 250. Every
         // other value, and every value under other languages, passes through unchanged.
         int newCapacity = capacity;

         if (English.IsEnglish) {
            if (newCapacity == 224) { newCapacity = 200; }
            if (newCapacity == 280) { newCapacity = 250; }
         }

         return newCapacity;
      }

      /// <summary>
      /// '10年度/'12年度AH-Slim対応のEQ-MNソフトでは不可
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="unitType"></param>
      /// <param name="capacity"></param>
      public static void DebugDataMonResFcu(string rcvCommand, out string unitType, out int capacity) {
         // Strings.Mid is 1-based, so position 9 with length 2 takes zero-based characters 8 and
         // 9. These are read via Conversion.Val with the tv.cue() prefix. Codes 1 to 11 share
         // tv.edj(), codes 12 to 17 share tv.edk(), and any other code gives 999 with tv.edl().
         switch (int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 9, 2)).ToString())) {
            case 1: capacity = 150; unitType = tv.edj(); break;
            case 2: capacity = 200; unitType = tv.edj(); break;
            case 3: capacity = 300; unitType = tv.edj(); break;
            case 4: capacity = 400; unitType = tv.edj(); break;
            case 5: capacity = 600; unitType = tv.edj(); break;
            case 6: capacity = 700; unitType = tv.edj(); break;
            case 7: capacity = 800; unitType = tv.edj(); break;
            case 8: capacity = 1000; unitType = tv.edj(); break;
            case 9: capacity = 1200; unitType = tv.edj(); break;
            case 10: capacity = 1400; unitType = tv.edj(); break;
            case 11: capacity = 1800; unitType = tv.edj(); break;
            // Codes 12 to 17 restart at small capacities with a different type string. Since 150
            // and 200 occur in both groups, capacity alone does not identify the unit.
            case 12: capacity = 30; unitType = tv.edk(); break;
            case 13: capacity = 50; unitType = tv.edk(); break;
            case 14: capacity = 75; unitType = tv.edk(); break;
            case 15: capacity = 100; unitType = tv.edk(); break;
            case 16: capacity = 150; unitType = tv.edk(); break;
            case 17: capacity = 200; unitType = tv.edk(); break;
            default: capacity = 999; unitType = tv.edl(); break;
         }
      }

      /// <summary>
      /// 運転(AER-B対応)
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="operation"></param>
      /// <param name="mode"></param>
      /// <param name="tempObj"></param>
      public static void AirOpareteMonRes(string rcvCommand, out int operation, out int mode, out double tempObj) {
         // operation is read from characters 7 and 8 of the raw text, and mode from characters 13
         // and 14.
         operation = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 7, 2)).ToString());
         mode = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 13, 2)).ToString());

         // If characters 27 and 28 equal tv.ebs(), there is no temperature and 254 is returned as
         // the value.
         if (Microsoft.VisualBasic.Strings.Mid(rcvCommand, 27, 2) != tv.ebs()) {
            // Characters 27 to 30 hold four digits. The low three bits of the first digit are
            // hundreds, followed by tens, ones and tenths, and bit 8 of the first digit is the
            // sign. Digits 9, 2, 5, 3 give 125.3 (within float rounding of the tenths term) and
            // then -125.3.
            tempObj = (int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 27, 1)) & 0x07;
            tempObj *= 100;
            tempObj += (Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 28, 1)) * 10);
            tempObj += Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 29, 1));
            tempObj += Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 30, 1)) * 0.1f;

            if (((int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 27, 1)) & 0x08) == 0x08) {
               tempObj *= -1;
            }
         }
         else {
            tempObj = 254;
         }
      }


      /// <summary>
      /// 装置データの取得(AER-Kシリーズ対応：ユニット形、空調)
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="unitType"></param>
      /// <param name="capacity"></param>
      public static void DebugDataMonRes(string rcvCommand, out string unitType, out int capacity, out string swVersion, bool getType) {
         // getType chooses between two fixed layouts. True reads the capacity code from characters
         // 5 and 6 and four version characters from position 7. False reads characters 15 and 16
         // and the version from position 23, with a different capacity table.
         if (getType) {
            //形式の取得
            unitType = tv.ede();
            switch (int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2)).ToString())) {
               // Codes 0, 1 and 2 map to 36, 64 and 128, and any other code gives 999.
               // DebugDataMonResFan uses the same layout.
               case 0: capacity = 36; break;
               case 1: capacity = 64; break;
               case 2: capacity = 128; break;
               default: capacity = 999; break;
            }
            swVersion = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 7, 4);
         }
         else {
            //プロトコルの取得
            unitType = tv.edd();
            switch (int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 15, 2)).ToString())) {
               // This table (30, 60, 120) and layout match DebugDataMonResFaUnit.
               case 0: capacity = 30; break;
               case 1: capacity = 60; break;
               case 2: capacity = 120; break;
               default: capacity = 999; break;
            }
            // The version text is returned as the raw four characters, without the tv.dak()
            // padding that SlimATypeMonRes applies.
            swVersion = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 23, 4);
         }
      }


      /// <summary>
      /// アンシラリーファン／換気ファン判別(AER-Kシリーズ対応：ユニット形)
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="reibaiType"></param>
      public static void SlimAReibaiTypeMonRes(string rcvCommand, out int reibaiType) {
         // Characters 11 and 12 are read as a number via the tv.cue() prefix. The reibaiType
         // parameter of SlimATypeMonRes is tested for bit 0x20.
         reibaiType = (int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 11, 2));
      }


      /// <summary>
      /// 種別コードによって装置の属性等の判定を行うメソッド
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="oldKisyuCode"></param>
      /// <param name="placeCode"></param>
      /// <param name="reibaiType"></param>
      /// <param name="newKisyuCode"></param>
      /// <param name="swVer"></param>
      /// <param name="subSeVer"></param>
      /// <param name="unitType"></param>
      /// <param name="isUsePacSf16Mk"></param>
      public static void SlimATypeMonRes(string rcvCommand, int oldKisyuCode, int placeCode, int reibaiType, out int newKisyuCode, out string swVer, out string subSeVer, out string unitType, out bool isUsePacSf16Mk) {
         int kisyuCode = 999;
         // Both versions below take four characters from fixed positions, append tv.dak() and keep
         // the first six characters with Strings.Left, so each result has at most six characters.
         string swVersion = "";
         string SeVersion = "";
         string sUnitType = "";

         //種別コード[データ受信フレーム（2～3〔バイト目〕）]
         kisyuCode = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 9, 2)).ToString());

         // 入換機能付ユニット形エアハンドリングユニットにおいて、機種コードが既設のSlimユニット形から
         // 外気で渡され、かつ制御装置情報フラグ（b9）が有効の時に
         // 内部変換してモニタを行う
         //「（不具合004_273）」対応
         //"【パラメータ】
         //「brSutr_EPZ_ST16_Mk：内部変換対象SHASF経種別コード」
         //変更前　14
         //変更後　17"

         int internalKisyu;
         // When the helper reports a match between the stored and received codes, its internal
         // code replaces the received one. The switch below then works on the replaced code, and
         // isUsePacSf16Mk reports whether the replacement happened.
         isUsePacSf16Mk = UnitAttribute.IsPacSf16MkSlim_By2184KisyuCode(oldKisyuCode, kisyuCode, out internalKisyu);
         if (isUsePacSf16Mk) {
            kisyuCode = internalKisyu;
         }


         //現場装置ソフトVER[データ受信フレーム（21～24〔バイト目〕）]
         swVersion = Strings.Left(Microsoft.VisualBasic.Strings.Mid(rcvCommand, 21, 4) + tv.dak(), 6);

         //現場装置サブソフトVER[データ受信フレーム（27～30〔バイト目〕）]
         SeVersion = Strings.Left(Microsoft.VisualBasic.Strings.Mid(rcvCommand, 27, 4) + tv.dak(), 6);

         //現場装置種別[データ受信フレーム（41〔バイト目〕）]

         switch (kisyuCode) {
            //35'15年度装置のみ
            case 35: // KIETD_100
               //英語時はFCユニットの場合“E-Grade”を表示
               if (English.IsEnglish && placeCode == 3) {
                  // English with placeCode 3 is the only case that sets a type for code 35; every
                  // other setting leaves it empty.
                  sUnitType = tv.edi();
               }
               break;

            //33/34'15年度分（※SE10 のみ）
            case 33:
            // Codes 33 and 34 set a type only when oldKisyuCode is 0x0C. English always uses
            // tv.edf(), and other languages choose between tv.edg() and tv.edh().
            case 34:
               // SE-40/80/100/120 の場合は以下の処理を行う
               //英語時はそのままMXを表示
               //日本語使用時は＜Mシリーズ＞or＜Mシリーズ(工場間直送対応)＞を表示
               if (oldKisyuCode == 0x0c) { // 12(10進数)
                  // SE40 or SE80 or SE100 or SE120
                  if (English.IsEnglish) {
                     sUnitType = tv.edf();
                  }
                  else {
                     // For placeCode 2, the choice rests on the sub software version read in
                     // decimal from characters 27 to 30. (int)Val("1000") / 100 is 10, which
                     // reaches 0x0A and gives tv.edg(), while "0950" gives 9 and tv.edh(). Other
                     // place codes decide by bit 0x20 of reibaiType instead.
                     if (placeCode == 2) {
                        // 工場名称コードが(02H):製作所の場合
                        if (((int)Conversion.Val(Microsoft.VisualBasic.Strings.Mid(rcvCommand, 27, 4)) / 100) >= 0x0a) {
                           // SSFのサブソフトバージョンが10.00以上
                           sUnitType = tv.edg();
                        }
                        else {
                           // SSFのサブソフトバージョンが10.00未満
                           sUnitType = tv.edh();
                        }
                     }
                     else {
                        // 工場名称コードが(02H):製作所以外の場合
                        if ((reibaiType & 0x20) != 0) {
                           // reibaiType.bit05=1(PAC-SF16MK使用（ｃSFは旧タイプ））
                           sUnitType = tv.edg();
                        }
                        else {
                           // reibaiType.bit05=0(PAC-SF16MK未使用（cSF従来タイプ）)
                           sUnitType = tv.edh();
                        }
                     }
                  }
               }
               break;
         }

         // Outputs are assigned from locals at the end, so any code outside the switch cases
         // returns an empty unitType.
         newKisyuCode = kisyuCode;
         swVer = swVersion;
         subSeVer = SeVersion;
         unitType = sUnitType;
      }

      /// <summary>
      /// 異常履歴
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="errorCode"></param>
      public static void SlimAErrorHistoryMonRes(string rcvCommand, out string errorCode) {
         // tv.cvl() is the default result. It is kept when characters 9 and 10 equal tv.cup(),
         // when the text is shorter than 14 characters, or when bit 0x80 of the code is set.
         string stringValue = tv.cvl();
         if (Microsoft.VisualBasic.Strings.Mid(rcvCommand, 9, 2) != tv.cup() && rcvCommand.Length >= 14) {
            // The error code sits in characters 13 and 14, and the length check above makes sure
            // Mid returns both.
            int intValue = (int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 13, 2));

            if ((intValue & 0x80) == 0) {
               // With bit 0x80 clear, the code is returned as decimal text from int.ToString.
               stringValue = intValue.ToString();
            }
         }
         errorCode = stringValue;
      }

      /// <summary>
      /// ファンコイルデータ取得（新SEモード対応）
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="unitType"></param>
      /// <param name="capacity"></param>
      /// <param name="swVersion"></param>
      public static void DebugDataMonResFan(string rcvCommand, out string unitType, out int capacity, out string swVersion) {
         // Same layout and table as the getType branch of DebugDataMonRes.
         unitType = tv.ede();
         switch (int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2)).ToString())) {
            case 0: capacity = 36; break;
            case 1: capacity = 64; break;
            case 2: capacity = 128; break;
            default: capacity = 999; break;
         }
         swVersion = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 7, 4);
      }

      /// <summary>
      /// FAユニット形
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="unitType"></param>
      /// <param name="capacity"></param>
      /// <param name="swVersion"></param>
      public static void DebugDataMonResFaUnit(string rcvCommand, out string unitType, out int capacity, out string swVersion) {
         // Same layout and table as the other branch of DebugDataMonRes.
         unitType = tv.edd();
         switch (int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 15, 2)).ToString())) {
            case 0: capacity = 30; break;
            case 1: capacity = 60; break;
            case 2: capacity = 120; break;
            default: capacity = 999; break;
         }
         swVersion = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 23, 4);
      }

      /// <summary>
      /// VAVユニット（新SEモード対応）
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="unitType"></param>
      /// <param name="capacity"></param>
      /// <param name="swVersion"></param>
      public static void DebugDataMonResVavUnit(string rcvCommand, out string unitType, out int capacity, out string swVersion) {
         // Only bit 0 of characters 5 and 6 chooses between the two type strings.
         if (((int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2)) & 0x01) == 0) {
            unitType = tv.edb();
         }
         else {
            unitType = tv.edc();
         }
         // Type and version are padded with spaces to six characters, so both outputs are at least
         // six characters long.
         unitType = unitType.PadRight(6, ' ');

         // The capacity code is masked to seven bits, so bit 0x80 does not change the result.
         // Codes 0 to 3 give 11, 16, 36 and 64, and every other code gives 128 rather than the 999
         // used elsewhere.
         switch ((int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 7, 2)) & 0x7F) {
            case 0: capacity = 11; break;
            case 1: capacity = 16; break;
            case 2: capacity = 36; break;
            case 3: capacity = 64; break;
            default: capacity = 128; break;
         }
         swVersion = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 15, 4).PadRight(6, ' ');
      }

      /// <summary>
      /// SW（ＡＨ）専用（容量・搭載部品取得）
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="capacity"></param>
      /// <param name="unitTypeName"></param>
      public static void SwitchMonResForAH(string rcvCommand, out int capacity, out string unitTypeName) {
         // An empty response skips parsing and returns 999 with tv.ecv() padded to six characters.
         int sCapacity = 999;
         string sType = tv.ecv();

         if (rcvCommand != "") {
            // Characters 13 and 14 form one byte: bits 3 to 6 select the capacity and bits 0 to 2
            // select the type.
            int mounting = (int)Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 13, 2));

            // Capacity steps are multiples of 8. For example, 0x1A & 0x78 is 0x18, giving 50, and
            // masked values above 0x40 give 999.
            switch (mounting & 0x78) {
               case 0x0: sCapacity = 20; break;
               case 0x8: sCapacity = 30; break;
               case 0x10: sCapacity = 40; break;
               case 0x18: sCapacity = 50; break;
               case 0x20: sCapacity = 60; break;
               case 0x28: sCapacity = 80; break;
               case 0x30: sCapacity = 100; break;
               case 0x38: sCapacity = 150; break;
               case 0x40: sCapacity = 200; break;
               default: sCapacity = 999; break;
            }
            // The same 0x1A has low bits 2, which picks tv.ecy(). Values 5 to 7 fall back to
            // tv.ecv().
            switch (mounting & 0x7) {
               case 0: sType = tv.ecw(); break;
               case 1: sType = tv.ecx(); break;
               case 2: sType = tv.ecy(); break;
               case 3: sType = tv.ecz(); break;
               case 4: sType = tv.eda(); break;
               default: sType = tv.ecv(); break;
            }
         }

         capacity = sCapacity;
         sType = sType.PadRight(6, ' ');
         unitTypeName = sType;
      }

      /// <summary>
      /// 形式判別（'08年度AH-Slim～）
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="typeCode"></param>
      /// <param name="swVer"></param>
      /// <param name="mSpec"></param>
      /// <param name="unitType"></param>
      public static void TypeMonResFcuMori(string rcvCommand, int attributeCode, out int typeCode, out string swVer, out int mSpec, out string unitType) {
         // The method returns 999 and empty strings unless characters 5 and 6 equal tv.ecs().
         int sTypeCode = 999;
         string sSwVer = "";
         int sMspec = 999;
         string sUnitType = "";

         if (Microsoft.VisualBasic.Strings.Mid(rcvCommand, 5, 2) == tv.ecs()) {
            // typeCode comes from characters 9 and 10, and mSpec is the low four bits of
            // characters 19 and 20. The version is characters 21 to 24 with tv.dak() appended and
            // cut to six characters.
            sTypeCode = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 9, 2)).ToString());
            sMspec = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 19, 2)).ToString()) & 0x0f;
            sSwVer = Strings.Left(Microsoft.VisualBasic.Strings.Mid(rcvCommand, 21, 4) + tv.dak(), 6);

            // attributeCode 0x101 is tested first, so it wins over type code 17. Any other
            // combination leaves unitType empty.
            if (attributeCode == 0x101) {
               sUnitType = tv.ect();
            }
            else if (sTypeCode == 17) {
               // 17年度装置のみ
               sUnitType = tv.ecu();
            }
         }

         typeCode = sTypeCode;
         swVer = sSwVer;
         mSpec = sMspec;
         unitType = sUnitType;
      }


      /// <summary>
      /// 運転(Only LC-B30/B52/B83/B125/B150/B200)
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="onOff"></param>
      /// <returns></returns>
      public static void OperationLCMonRes(string rcvCommand, out int onOff) {
         int ret;

         // The on/off state is the value of characters 7 and 8, returned as read without mapping.
         ret = int.Parse(Conversion.Val(tv.cue() + Microsoft.VisualBasic.Strings.Mid(rcvCommand, 7, 2)).ToString());

         onOff = ret;
      }

      /// <summary>
      /// 風量(Only VAV)
      /// </summary>
      /// <param name="rcvCommand"></param>
      /// <param name="wind"></param>
      public static void VavWindMonRes(string rcvCommand, out int wind) {
         string str = Microsoft.VisualBasic.Strings.Mid(rcvCommand, 11, 2);

         // The wind value is characters 11 and 12, read with the tv.cue() prefix.
         wind = (int)Conversion.Val(tv.cue() + str);
      }


      public static bool TryParseBcd(MnetCommand cmd, int opStart, int opEnd, out int val) {
         // OP fields opStart to opEnd, inclusive, are joined into one string and read as decimal,
         // so BCD digits come out as their written value. For example, OP[3] "12" and OP[4] "34"
         // give 1234.
         val = 0;

         // A reversed range, or an end past OpCount, returns false with val 0. int.TryParse also
         // returns false on non-digit or overflowing text and leaves val at 0.
         if (opStart <= opEnd && opEnd <= cmd.OP.OpCount) {
            string tmp = "";
            for (int i = opStart; i <= opEnd; i++) {
               tmp += cmd.OP[i];
            }


            return int.TryParse(tmp, out val);
         }

         return false;
      }


      /// <summary>
      /// 符号付のBCDをdouble値に変換する。BCD値は小数点第一位で表現されている前提
      /// </summary>
      /// <param name="bcdStr">２byte文字列</param>
      /// <returns></returns>
      public static double ParseSignedBcd(string bcdStr) {
         // Null or empty input throws ArgumentException rather than returning a value.
         if (string.IsNullOrEmpty(bcdStr)) { throw new ArgumentException(); }

         // The conversion runs with a ValueDisplayTypeModel built here, so the result does not
         // depend on display settings chosen elsewhere. Its text output is read back to a double
         // by Conversion.Val.
         TrsDispDataMethod method = new TrsDispDataMethod(new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius, ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2, ValueDisplayTypeModel.CapacityDisplayType.CapacityCode, ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric));
         bool b = false;
         return Conversion.Val(method.TrsDispData(bcdStr, 1, ref b));
      }


      /// <summary>
      /// 応答が期待したコマンドか判定します。
      /// </summary>
      /// <param name="rcvCmdStr">応答コマンド</param>
      /// <param name="expect">期待するHDと番号</param>
      /// <returns></returns>
      public static bool IsExpectedCommand(string rcvCmdStr, string expect) {
         // A null response returns false. string.StartsWith is case-sensitive, so callers passing
         // raw text must match the header's case.
         return (rcvCmdStr != null && rcvCmdStr.StartsWith(expect));
      }



      /// <summary>
      /// 設定要求コマンド応答を解析
      /// </summary>
      /// <param name="recvCommand">受信コマンド文字列</param>
      /// <param name="hdcm">検査する先頭HDCM</param>
      /// <returns></returns>
      public static MnetCommandAnalyzerResult AnalizeSetCommandRes(string recvCommand, string hdcm) {
         // An empty or null response gives NG_NoAnswer, the same result as a wrong header.
         if (string.IsNullOrEmpty(recvCommand)) {
            return MnetCommandAnalyzerResult.NG_NoAnswer;
         }

         MnetCommand mnetCmd = new MnetCommand(recvCommand);

         // The header is tested against the text that MnetCommand.ToString() produces, not the
         // input string, and without upper-casing.
         if (mnetCmd.ToString().StartsWith(hdcm) == false) {
            return MnetCommandAnalyzerResult.NG_NoAnswer;
         }

         string opResult = mnetCmd.OP[1];

         // Only tv.dae() in OP[1] is treated as NG. Any other value, including an unrecognised
         // one, counts as OK.
         if (opResult == tv.dae()) {
            return MnetCommandAnalyzerResult.NG_BadAnswer;
         }

         return MnetCommandAnalyzerResult.OK;
      }


      /// <summary>
      /// 文字列のAsciiコード列を文字列に変換
      /// </summary>
      /// <param name="asciiAry"></param>
      /// <returns></returns>
      public static string AsciiCodeToString(params string[] asciiAry) {
         // Each element is one character code in hex text, so ("41", "42", "0D") gives "AB".
         string ret = string.Empty;
         foreach (var asciiStr in asciiAry) {
            int asciiCode;
            // Elements that are not hex are skipped silently, and an empty array gives an empty
            // string.
            if (int.TryParse(asciiStr, NumberStyles.AllowHexSpecifier, null, out asciiCode)) {
               // Codes below 0x20 are dropped, while 0x20 itself and everything above it are kept.
               if (asciiCode >= 0x20) { //スペースは正常に処理できないので
                  char c = (char)asciiCode;
                  ret += c.ToString();
               }
            }
         }
         return ret;
      }

      /// <summary>
      /// 文字列をAsciiコードに変換(変換結果は10進数)
      /// </summary>
      /// <param name="value"></param>
      /// <returns></returns>
      public static string StringToAsciiCode(string value) {
         // Each character's code is formatted with tv.csp() and appended with no separator, so
         // that format alone decides the width of each code in the result.
         StringBuilder dataStr = new StringBuilder();
         for (int i = 0; i < value.Length; i++) {
            dataStr.Append(Convert.ToInt32(value[i]).ToString(tv.csp()));
         }
         return dataStr.ToString();
      }
   }
}
