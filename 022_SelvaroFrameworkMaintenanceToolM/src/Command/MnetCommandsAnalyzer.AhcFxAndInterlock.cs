/*
 * Turns received Mnet monitor responses into values and models for AHC/FX port and detail
 * settings, interlock modes, cycles and commands, old-type measurement devices, AHC remote I/O
 * status, ventilation-unit and chiller functions, and function identification. Nearly every method
 * follows one path: assign its out values, reject a null or empty string, wrap the text in
 * MnetCommand, compare the header (HD plus CM, or a string prefix) with the expected
 * MnetRecieveCommands constant, then decode operands OP[n] into the result. Most report success as
 * bool; the ventilation and chiller parsers return MnetCommandAnalyzerResult, and LcCapacityMonRes
 * reads a fixed slice of the raw text with no header check. The two AHC/FX detail parsers look up
 * rows in the shared FXDisplayFormatTable and FXIODataTable data and work on deep copies. The
 * range parser then completes a display-format model that already carries Digits, IsSigned and
 * UpperPoint.
 */
using Microsoft.VisualBasic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Mnet応答解析クラス
    /// </summary>
    internal static partial class MnetCommandsAnalyzer
    {
        #region AHC/FX装置監視

        /// <summary>
        /// AHC/FXポート切替監視の解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="noList"></param>
        /// <returns></returns>
        public static bool AHCFXPortChangeMonRes(string rcvCommand, out List<int> noList)
        {
            // The out list is created before any check, so callers get an empty list rather than
            // null when the response is null or carries another header.
            noList = new List<int>();
            // setNo is the running port number, and the OP[1] block code shifts its start: 1 gives
            // 101, 2 gives 201, and any other value leaves it at 1.
            int setNo = 1;
            if (rcvCommand == null) return false;
            var command = new MnetCommand(rcvCommand);
            if (command.HD + command.CM != MnetRecieveCommands.AHCFXPortChangeMon) return false;
            // OP[1] is read with Conversion.Val, which returns the number found at the start of
            // the operand text.
            int value = (int)Conversion.Val(String.Format("{0}", command.OP[1]));
            switch (value)
            {
                case 1:
                    setNo = setNo + 100;
                    break;
                case 2:
                    setNo = setNo + 200;
                    break;
            }

            int i = 2;
            int data = 0;
            // OP[2] through OP[13] each carry eight ports, bit 0 first, so these twelve operands
            // cover 96 consecutive numbers. setNo advances on every bit, set or not, which keeps
            // each number tied to its bit position.
            for (i = 2; i <= 13; i++)
            {
                data = (int)Conversion.Val(String.Format("{0}", command.OP[i]));
                for (int j = 0; j < 8; j++)
                {
                    // Example: OP[1]=1 and OP[2]=5 (bits 0 and 2 set) add 101 and 103 to the list;
                    // a clear bit only advances the counter.
                    if ((data >> j & 1) == 1)
                    {
                        noList.Add(setNo);
                    }
                    setNo++;
                }
            }
            // OP[14] supplies only its low four bits, bringing the total to 100 ports, so with
            // base 101 the last bit maps to 200.
            data = (int)Conversion.Val(String.Format("{0}", command.OP[14]));
            for (i = 0; i <= 3; i++)
            {
                if ((data >> i & 1) == 1)
                {
                    noList.Add(setNo);
                }
                setNo++;
            }

            return true;
        }

        /// <summary>
        /// AHC/FX詳細設定監視応答解析(AHC/FX表示形式詳細設定テーブル更新用)
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="displayFormat"></param>
        /// <returns></returns>
        public static bool AHCFXDetailSettingMonRes(
            string rcvCommand,
            out Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model displayFormat
            )
        {
            // The out model is assigned first so it is never null on the false paths; the table
            // lookup below replaces it.
            displayFormat = new Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model();
            if (rcvCommand == null) return false;
            var command = new MnetCommand(rcvCommand);
            if (command.HD + command.CM != MnetRecieveCommands.AHCFXDetailSettingMon) return false;

            // OP[1] is the I/O number in hex. OP[3] and OP[4] are joined as text before hex
            // parsing, so "01" and "2C" give Modbus address 0x012C = 300.
            var no = Convert.ToInt32(command.OP[1], 16);
            var modbus = Convert.ToInt32((command.OP[3] + command.OP[4]), 16);

            //b監視動作(bit0 [0:監視しない 1:監視する])
            var code5 = Convert.ToInt32(command.OP[5], 16);
            // OP[5] is one hex byte whose low bits are decoded separately: bit 0 here, and bits 1
            // and 2 below.
            var bit0 = code5 & 0x01;
            var moniOpe = (bit0 == 1) ?
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model.MoniOpeEnum.Monitor :
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model.MoniOpeEnum.Operation;

            //c(下位4ビットの構成)
            //bit0:アナログ/デジタル[0:デジタル 1:アナログ]
            var bit1 = code5 & 0x02;
            // Bit 1 is tested against its own weight 2, so 0x02 selects Analog and 0 selects
            // Digital.
            var anaDigi = (bit1 == 2) ?
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model.AnaDigiEnum.Analog :
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model.AnaDigiEnum.Digital;

            //bit1:単位[0:XXX.X 1:XXXX.XXXXXX]
            var digits = 0;
            // Digital entries keep Digits at 0, so the precision bit is ignored for them and the
            // lookup needs a table row with Digits 0.
            if (anaDigi == Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model.AnaDigiEnum.Analog)
            {
                var bit2 = code5 & 0x04;
                // Bit 2 picks 10 digits when set and 4 otherwise. For example, OP[5]=07 gives
                // Monitor, Analog and 10 digits, while 03 gives Monitor, Analog and 4 digits.
                digits = (bit2 == 4) ? 10 : 4;
            }

            //d単位コード
            var code8 = Convert.ToInt32(command.OP[8], 16);


            // A table row must match all four keys: monitor/operation, analog/digital, unit code
            // and digits. The row is deep-copied so the address appends below leave the shared
            // table unchanged.
            displayFormat = Common.BralefenCommon.DeepCopy(
                    Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.TableData.Find(
                    (t) => t.MonitorOperation == moniOpe && t.AnalogDigital == anaDigi &&
                        t.UnitCode == code8 && t.Digits == digits
                    ));
            // When no row matches, the lookup yields null and a bare model is built from the
            // decoded fields. Its SettingModbusCount is whatever the model defaults to, and that
            // value decides how many addresses are added.
            if (displayFormat == null)
            {
                displayFormat = new AHCFX.FXDisplayFormatTable.Model();
                displayFormat.IONo = no;
                displayFormat.MonitorOperation = moniOpe;
                displayFormat.AnalogDigital = anaDigi;
                displayFormat.UnitCode = code8;
                displayFormat.Digits = digits;
            }
            // IONo is set again so that a copied table row also carries this response's I/O
            // number.
            displayFormat.IONo = no;
            // A row needing three Modbus registers gets three consecutive addresses, so 300 yields
            // 300, 301 and 302; any other count adds only the base address.
            if (displayFormat.SettingModbusCount == 3)
            {
                displayFormat.ModbusAddressList.Add(modbus);
                displayFormat.ModbusAddressList.Add(modbus + 1);
                displayFormat.ModbusAddressList.Add(modbus + 2);
            }
            else
            {
                displayFormat.ModbusAddressList.Add(modbus);
            }

            return true;
        }

        /// <summary>
        /// AHC/FX詳細設定監視応答解析(AHC/FX入出力テーブル更新用)
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="ioData"></param>
        /// <returns></returns>
        public static bool AHCFXDetailSettingMonRes(
            string rcvCommand,
            out Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXIODataTable.Model ioData
            )
        {
            // This overload parses the same response as the display-format one, and the type of
            // the caller's out argument decides which overload runs.
            ioData = new AHCFX.FXIODataTable.Model();
            if (rcvCommand == null) return false;
            var command = new MnetCommand(rcvCommand);
            if (command.HD + command.CM != MnetRecieveCommands.AHCFXDetailSettingMon) return false;

            // Besides the I/O number and the joined Modbus address, this variant reads the Mnet
            // address from OP[2] and the register number from OP[6], both as hex.
            var no = Convert.ToInt32(command.OP[1], 16);
            var mnet = Convert.ToInt32(command.OP[2], 16);
            var modbus = Convert.ToInt32((command.OP[3] + command.OP[4]), 16);

            var code5 = Convert.ToInt32(command.OP[5], 16);
            // Only bit 0 of OP[5] is decoded here: it gives Monitor when set and Operation when
            // clear.
            var monOpe = (code5 & 0x01) == 1 ?
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXIODataTable.Model.MoniOpeEnum.Monitor :
                Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXIODataTable.Model.MoniOpeEnum.Operation;

            var register = Convert.ToInt32(command.OP[6], 16);
            var op8 = Convert.ToInt32(command.OP[8], 16);

            // The lookup uses the Modbus address (within the row's usable range) and OP[8], the unit
            // code the set request writes there, only. The copy keeps later list appends
            // out of the shared table.
            ioData = Common.BralefenCommon.DeepCopy(
                    AHCFX.FXIODataTable.TableData.Find(
                        t => t.AvailableModbusList.Contains(modbus)
                            && t.UnitCode == op8
                    ));
            // With no matching row, the model carries only IONo and MonitorOperation and its
            // address lists stay as the model creates them. The method still returns true, so
            // success doesn't imply a table match.
            if (ioData == null)
            {
                ioData = new AHCFX.FXIODataTable.Model
                {
                    IONo = no,
                    MonitorOperation = monOpe
                };
                return true;
            }

            ioData.IONo = no;

            // Address lists are filled according to the row's flags: the Modbus list always gets
            // one or three entries, and the Mnet and register lists get an entry only when the row
            // requires it.
            if (ioData.SettingModbusCount == 3)
            {
                ioData.ModbusAddressList.Add(modbus);
                ioData.ModbusAddressList.Add(modbus + 1);
                ioData.ModbusAddressList.Add(modbus + 2);
            }
            else
            {
                ioData.ModbusAddressList.Add(modbus);
            }
            if (ioData.IsRequiredMNet)
            {
                ioData.MNetAddressList.Add(mnet);
            }
            if (ioData.IsRequiredRegisterNo)
            {
                ioData.RegisterNoList.Add(register);
            }

            return true;
        }

        /// <summary>
        /// AHC/FX詳細設定監視応答解析(AHC/FX表示変換係数テーブル更新用)
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="displayFormat"></param>
        /// <returns></returns>
        public static bool AHCFXRangeSettingMonRes(
            string rcvCommand,
            ref Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX.FXDisplayFormatTable.Model displayFormat
            )
        {
            // displayFormat is dereferenced after the header check, so it must be non-null. It
            // should already hold Digits, IsSigned and UpperPoint, as a model from the
            // display-format overload does.
            if (rcvCommand == null) return false;
            var command = new MnetCommand(rcvCommand);
            if (command.HD + command.CM != MnetRecieveCommands.AHCFXRangeSettingMon) return false;

            //表示変換係数項目取得
            double upper, lower;
            //指定なしの場合は考慮対象外
            switch (displayFormat.Digits)
            {
                //アナログ単位(XXX.X)
                case 4:
                    // The four-digit format reads upper from OP[5]–OP[6] and lower from
                    // OP[10]–OP[11], and the ten-digit case widens both spans to five operands.
                    // IsSigned is passed along with each span.
                    upper = ConvertHexOpsToValue(command, 5, 6, displayFormat.IsSigned);//aaaa被監視90%入力値
                    lower = ConvertHexOpsToValue(command, 10, 11, displayFormat.IsSigned);//cccc被監視10%入力値
                    break;
                //アナログ単位(XXXX.XXXXXX)
                case 10:
                    upper = ConvertHexOpsToValue(command, 2, 6, displayFormat.IsSigned);//aaaaaaaaaa被監視90%入力値
                    lower = ConvertHexOpsToValue(command, 7, 11, displayFormat.IsSigned);//cccccccccc被監視10%入力値
                    break;
                default:
                    // Any other Digits value, such as the 0 used for digital entries, leaves the
                    // model untouched but still reports success.
                    return true;
            }

            //変換結果
            displayFormat.Upper = (upper / Math.Pow(10, displayFormat.UpperPoint)).ToString();
            // Both bounds are divided by the same 10^UpperPoint and stored as text, so a raw 1234
            // with UpperPoint 1 becomes "123.4". double.ToString uses the current culture's
            // decimal separator.
            displayFormat.Lower = (lower / Math.Pow(10, displayFormat.UpperPoint)).ToString();

            return true;
        }

        #endregion

        #region インターロック操作解析

        /// <summary>
        ///  インターロック動作モード監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool InterlockOperationModeMonRes(string rcvCmdStr, out InterlockOperationModeModel interlockOpe)
        {
            // Defaults are written before the null check, so a failed parse still returns both
            // interlocks with prohibition enabled and abnormal operation permitted.
            interlockOpe = new InterlockOperationModeModel();

            #region デフォルト値設定

            // Indices 1 and 2 are written, so the model's arrays need at least three elements;
            // element 0 is not touched.
            for (int i = 1; i <= 2; i++)
            {
                // 動作指令禁止有効
                interlockOpe.ProhibitionCmdEnabled[i] = true;

                // 異常中の運転を許可
                interlockOpe.OperationInAbnormalPermitted[i] = true;
            }

            #endregion

            if (rcvCmdStr == null) return false;

            // commandのOPは、データ部OP1～14のアレイ
            MnetCommand command;
            // The text is upper-cased before parsing, unlike in the AHC/FX parsers above, so
            // lower-case hex in the response reaches MnetCommand as upper case.
            command = new MnetCommand(rcvCmdStr.ToUpper());

            if ((command.HD + command.CM) != MnetRecieveCommands.InterlockOperationModeMon)
            {
                return false;
            }

            // インターロック毎にループ
            for (int i = 1; i <= 2; i++)
            {
                // Each interlock i has its own operand OP[i]: bit 0 is inverted into
                // ProhibitionCmdEnabled and bit 1 is copied into OperationInAbnormalPermitted. For
                // example, value 3 gives prohibition disabled and operation permitted, and 0 gives
                // prohibition enabled and operation not permitted.
                var data = (int)Conversion.Val(String.Format("{0}", command.OP[i]));

                // 動作指令禁止ビット取得
                if ((data & 0x01) != 0)
                {
                    interlockOpe.ProhibitionCmdEnabled[i] = false;
                }
                else
                {
                    interlockOpe.ProhibitionCmdEnabled[i] = true;
                }

                // 異常中運転ビット取得
                interlockOpe.OperationInAbnormalPermitted[i] = ((data & 0x02) != 0) ? true : false;
            }

            return true;
        }

        #endregion

        #region インターロック動作解析

        /// <summary>
        /// インターロック送信周期監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static bool InterlockIntervalMonRes(string rcvCmdStr, out int? interval)
        {
            // interval stays 0 when the method returns false; null is used only for a matching
            // response whose OP[1] is not the CC34 code.
            interval = 0;

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());
            
            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockIntervalMon)
            {
                //送信周期取得
                if (command.OP[1] == MnetRecieveCommands.OpCode.CC34.ToString())
                {
                    // OP[2] and OP[3] are joined as text before Conversion.Val, so "00" and "30"
                    // give 30.
                    interval = (int)Conversion.Val(String.Format("{0}", command.OP[2] + command.OP[3]));
                }
                else
                {
                    interval = null;
                }

                // A matching header returns true even when interval was set to null.
                return true;
            }

            return false;
        }

        /// <summary>
        ///  インターロック動作状態監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="currentType"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool MNetInterlockOperationMonRes(
            string rcvCmdStr,
            ValueDisplayTypeModel.TempDisplayType currentType,
            out InterlockOperationModel interlockOpe)
        {
            // interlockOpe stays null unless OP[2] carries the CC34 code, yet any matching header
            // returns true, so callers must test the model for null as well as the return value.
            interlockOpe = null;
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockMNetOperationMon)
            {
                // When OP[2] is the CC34 code, OP[3] gives the send interval, OP[4] the interlock
                // address and OP[6] the detection channel, all read with Conversion.Val, and OP[7]
                // is parsed as the condition code.
                if (command.OP[2] == MnetRecieveCommands.OpCode.CC34.ToString())
                {
                    // OP[8] encodes both threshold settings, with element 0 the upper one and
                    // element 1 the lower. OP[9] is the unit code: it becomes MeasCategory and is
                    // also passed, together with currentType, to each threshold and differential
                    // parser. The thresholds come from OP[10]+OP[11] and OP[12]+OP[13] joined as
                    // text, and Differential comes from OP[14].
                    interlockOpe = new InterlockOperationModel
                    {
                        SendInterval = (int)Conversion.Val(String.Format("{0}", command.OP[3])),
                        InterlockAddress = (int)Conversion.Val(String.Format("{0}", command.OP[4])),
                        DetectionChNumber = (int)Conversion.Val(String.Format("{0}", command.OP[6])),
                        Condition = InterlockOperationModel.ParseInterlockConditionHexCode(command.OP[7]),
                        UpperThresholdSetting = InterlockOperationModel.ParseThresholdSettingHexCode(command.OP[8])[0],
                        LowerThresholdSetting = InterlockOperationModel.ParseThresholdSettingHexCode(command.OP[8])[1],
                        MeasCategory = EnvMcUtility.ParseCommonUnitCode(command.OP[9]),
                        UpperThreshold = InterlockOperationModel.ParseThresholdBcdCode(
                            command.OP[10] + command.OP[11],
                            InterlockOperationModel.ParseThresholdSettingHexCode(command.OP[8])[0],
                            currentType,
                            EnvMcUtility.ParseCommonUnitCode(command.OP[9])),
                        LowerThreshold = InterlockOperationModel.ParseThresholdBcdCode(
                            command.OP[12] + command.OP[13],
                            InterlockOperationModel.ParseThresholdSettingHexCode(command.OP[8])[1],
                            currentType,
                            EnvMcUtility.ParseCommonUnitCode(command.OP[9])),
                        Differential = InterlockOperationModel.ParseDifferentialBcdCode(
                            command.OP[14],
                            currentType,
                            EnvMcUtility.ParseCommonUnitCode(command.OP[9]))
                    };
                }

                return true;
            }

            return false;
        }

        /// <summary>
        ///  インターロック動作指令監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interlockOpeCmd"></param>
        /// <returns></returns>
        public static bool InterlockOperationCmdMonRes(string rcvCmdStr, out InterlockOperationCmdModel interlockOpeCmd)
        {
            // The out model is created first, so every false return hands the caller an empty
            // model rather than null.
            interlockOpeCmd = new InterlockOperationCmdModel();

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockOperationCmdMon)
            {
                // OP[5] is the embedded command's operand count, and OP[6] and OP[7] are its
                // header and command code; their joined text selects the Category.
                interlockOpeCmd.OperandCount = (int)Conversion.Val(String.Format("{0}", command.OP[5]));
                interlockOpeCmd.HD = command.OP[6];
                interlockOpeCmd.CM = command.OP[7];
                interlockOpeCmd.Category = InterlockOperationCmdModel.ParseMnetCmdHdCmStr(command.OP[6] + command.OP[7]);

                // MnetCmd keeps the upper-cased raw text from character index 14 onward. A
                // response shorter than 14 characters makes Substring throw
                // ArgumentOutOfRangeException.
                interlockOpeCmd.MnetCmd = rcvCmdStr.ToUpper().Substring(14);
                return true;
            }

            return false;
        }

        /// <summary>
        ///  インターロック通報設定監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static bool InterlockErrorReportSettingMonRes(string rcvCmdStr)
        {

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // Only the header is checked and no operands are decoded, so true just confirms the
            // response type.
            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockErrorReportSettingMon)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// インターロック接点出力監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static bool InterlockContactOperationMonRes(string rcvCmdStr)
        {

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // As with the report-setting check above, true here only means the header matched; the
            // operands are decoded by InterlockContactRunMonRes.
            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockContactOperationMon)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 旧型計測監視時間帯設定監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <returns></returns>
        public static bool OldMeasMcTimeZoneSettingMonRes(string rcvCmdStr)
        {
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // This header-only overload accepts the same response the TimeZoneModel overload
            // decodes.
            if ((command.HD + command.CM) == MnetRecieveCommands.OldMeasMcTimeZoneSettingMon)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 旧型計測監視機器IO区分監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="ioType"></param>
        /// <param name="unitTypeCode"></param>
        /// <param name="tebleNo"></param>
        /// <param name="unitCode"></param>
        /// <returns></returns>
        public static bool OldEnvMcIOTypeMonRes(string rcvCmdStr, out int ioType, out int unitTypeCode, out int tebleNo, out int unitCode)
        {
            // All four outs are zeroed first, so each is 0 on a false return.
            ioType = 0;
            unitTypeCode = 0;
            tebleNo = 0;
            unitCode = 0;

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // OP[2], OP[3], OP[4] and OP[6] are read with Conversion.Val into the I/O type, unit
            // type, table number and unit code, in that order.
            if ((command.HD + command.CM) == MnetRecieveCommands.OldMcIOClassificationMon)
            {
                //IO種別監視
                ioType = (int)Conversion.Val(String.Format("{0}", command.OP[2]));
                //単位種別
                unitTypeCode = (int)Conversion.Val(String.Format("{0}", command.OP[3]));
                //計測器種類項目テーブルNo
                tebleNo = (int)Conversion.Val(String.Format("{0}", command.OP[4]));
                //単位コード
                unitCode = (int)Conversion.Val(String.Format("{0}", command.OP[6]));

                return true;
            }
            return false;
        }

        /// <summary>
        /// 旧型計測監視機器IO区分監視
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="connectDeviceSetting"></param>
        /// <returns></returns>
        public static bool OldMcIOClassificationMonRes(string rcvCmdStr, ref ConnectDeviceModel connectDeviceSetting)
        {
            // connectDeviceSetting is written through the ref parameter, so it must already exist;
            // on a false return it is left unchanged.
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            if ((command.HD + command.CM) == MnetRecieveCommands.OldMcIOClassificationMon)
            {
                //IO種別
                switch (command.OP[2])
                {
                    // Codes match by exact string. NotUse maps to NoConnect, and any unlisted code
                    // falls through to NoUse.
                    case MnetRecieveCommands.IOClassificationCode.APulse:
                        connectDeviceSetting.IOClassification = ConnectDeviceModel.IoClassification.aPulse;
                        break;

                    case MnetRecieveCommands.IOClassificationCode.CPulse:
                        connectDeviceSetting.IOClassification = ConnectDeviceModel.IoClassification.cPulse;
                        break;

                    case MnetRecieveCommands.IOClassificationCode.NotUse:
                        connectDeviceSetting.IOClassification = ConnectDeviceModel.IoClassification.NoConnect;
                        break;

                    default:
                        connectDeviceSetting.IOClassification = ConnectDeviceModel.IoClassification.NoUse;
                        break;
                }

                //計測器種別
                connectDeviceSetting.DeviceClassification = connectDeviceSetting.ParseDeviceClassificationCode(command.OP[3]);

                //パルス値
                var pulseChar = (int)Conversion.Val(String.Format("{0}", command.OP[4]));
                var pulseDecimal = (int)Conversion.Val(String.Format("{0}", command.OP[5]));
                // The pulse value joins an integer part from OP[4] with hundredths from OP[5]:
                // "10" and "25" give 10.25, and "10" and "5" give 10.05.
                connectDeviceSetting.PulseValue = pulseChar + (double)pulseDecimal / 100;

                //単位
                connectDeviceSetting.Unit = connectDeviceSetting.ParseUnitCode(command.OP[6]);
                return true;

            }
            return false;
        }

        /// <summary>
        /// 旧型計測監視時間帯設定監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="timeZone"></param>
        /// <returns></returns>
        public static bool OldMeasMcTimeZoneSettingMonRes(string rcvCmdStr, ref TimeZoneModel timeZone)
        {
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // StartTime and EndTime are hour/minute TimeSpans built from OP[3]/OP[4] and
            // OP[5]/OP[6], so "08" and "30" give 08:30. The double from Conversion.Val is
            // truncated to int, and an hour value of 24 becomes one day.
            if ((command.HD + command.CM) == MnetRecieveCommands.OldMeasMcTimeZoneSettingMon)
            {
                //開始時
                timeZone.StartTime = new TimeSpan((int)Conversion.Val(command.OP[3]), (int)Conversion.Val(command.OP[4]), 0);
                //終了時
                timeZone.EndTime = new TimeSpan((int)Conversion.Val(command.OP[5]), (int)Conversion.Val(command.OP[6]), 0);
                return true;
            }
            return false;
        }

        #endregion

        #region インターロック動作が3種類のもの

        /// <summary>
        ///  3種類のインターロックの、インターロック動作モード監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool InterlockRunModeMonRes(string rcvCmdStr, out InterlockRunModeModel interlockOpe)
        {
            // Six interlocks are defaulted here at indices 1 to 6, so these arrays need at least
            // seven elements.
            interlockOpe = new InterlockRunModeModel();

            #region デフォルト値設定

            for (int i = 1; i <= 6; i++)
            {
                // 動作指令禁止有効
                interlockOpe.ProhibitionCmdEnabled[i] = true;

                // 異常中の運転を許可
                interlockOpe.OperationInAbnormalPermitted[i] = true;
            }

            #endregion

            if (rcvCmdStr == null) return false;

            // commandのOPは、データ部OP1～14のアレイ
            MnetCommand command;
            command = new MnetCommand(rcvCmdStr.ToUpper());

            // This uses the same InterlockOperationModeMon header as the two-interlock parser; the
            // two differ only in how many operands they read.
            if ((command.HD + command.CM) != MnetRecieveCommands.InterlockOperationModeMon)
            {
                return false;
            }

            // インターロック毎にループ
            for (int i = 1; i <= 6; i++)
            {
                // The bit layout is the same as in the two-interlock version: bit 0 set clears
                // ProhibitionCmdEnabled and bit 1 set grants OperationInAbnormalPermitted. The ==
                // 1 and == 2 tests compare each bit with its own weight.
                var data = (int)Conversion.Val(String.Format("{0}", command.OP[i]));

                // 動作指令禁止ビット取得
                if ((data & 0x01) == 1)
                {
                    interlockOpe.ProhibitionCmdEnabled[i] = false;
                }
                else
                {
                    interlockOpe.ProhibitionCmdEnabled[i] = true;
                }

                // 異常中運転ビット取得
                if ((data & 0x02) == 2)
                {
                    interlockOpe.OperationInAbnormalPermitted[i] = true;
                }
                else
                {
                    interlockOpe.OperationInAbnormalPermitted[i] = false;
                }
            }

            return true;
        }

        #endregion

        #region 通報設定

        /// <summary>
        ///  インターロック通報設定監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool ErrorReportSettingMonRes(string rcvCmdStr, out ErrorReportSettingModel interlockOpe)
        {
            interlockOpe = new ErrorReportSettingModel();

            #region デフォルト値設定

            // OperationAbnormalityOutput defaults to true at indices 1 to 6 before any check, so a
            // failed parse reports every output as enabled.
            for (int i = 1; i <= 6; i++)
            {
                // 異常中の運転を許可
                interlockOpe.OperationAbnormalityOutput[i] = true;
            }

            #endregion

            if (rcvCmdStr == null) return false;

            // commandのOPは、データ部OP1～14のアレイ
            MnetCommand command;
            command = new MnetCommand(rcvCmdStr.ToUpper());

            // The header constant is the one the header-only InterlockErrorReportSettingMonRes
            // checks. This method also decodes bit 0 of OP[1] to OP[6], where 1 enables and 0
            // disables each interlock's output.
            if ((command.HD + command.CM) != MnetRecieveCommands.InterlockErrorReportSettingMon)
            {
                return false;
            }

            // インターロック毎にループ
            for (int i = 1; i <= 6; i++)
            {
                // 異常中運転ビット取得
                if (((int)Conversion.Val(String.Format("{0}", command.OP[i])) & 0x01) == 1)
                {
                    interlockOpe.OperationAbnormalityOutput[i] = true;
                }
                else
                {
                    interlockOpe.OperationAbnormalityOutput[i] = false;
                }
            }

            return true;
        }

        #endregion

        #region 接点出力

        /// <summary>
        /// インターロック接点出力監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="address"></param>
        /// <param name="currentType"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool InterlockContactRunMonRes(
            string rcvCmdStr,
            int address,
            ValueDisplayTypeModel.TempDisplayType currentType,
            out MNetInterlockOperationModel interlockOpe)
        {
            // address comes from the caller, not the response, and is copied into
            // InterlockAddress. As in the other CC34 parsers, a null model with a true return
            // means the header matched but OP[2] did not.
            interlockOpe = null;
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockContactOperationMon)
            {
                if (command.OP[2] == MnetRecieveCommands.OpCode.CC34.ToString())
                {
                    // OP[4] supplies the interlock number, OP[5] the output text value, OP[6] the
                    // detection channel and OP[7] the condition code.
                    interlockOpe = new MNetInterlockOperationModel
                    {
                        InterlockChNo = (int)Conversion.Val(String.Format("{0}", command.OP[4])), // インターロック番号
                        InterlockAddress = address,                                               // インターロック計測装置アドレス
                        InterlockOutputText = (int)Conversion.Val(String.Format("{0}", command.OP[5])),
                        DetectionChNumber = (int)Conversion.Val(String.Format("{0}", command.OP[6])),
                        Condition = MNetInterlockOperationModel.ParseInterlockConditionHexCode(command.OP[7])
                    };
                }

                return true;
            }

            return false;
        }


        #endregion

        #region MNET制御動作が3種類のもの

        /// <summary>
        ///  3種類のインターロックの、MNET制御動作状態監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="currentType"></param>
        /// <param name="interlockOpe"></param>
        /// <returns></returns>
        public static bool MNetInterlockRunOperationMonRes(
            string rcvCmdStr,
            ValueDisplayTypeModel.TempDisplayType currentType,
            out MNetInterlockOperationModel interlockOpe)
        {
            interlockOpe = null;
            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // This uses the same header and CC34 gate as MNetInterlockOperationMonRes, but keeps
            // only the address (OP[4]), detection channel (OP[6]) and condition (OP[7]) in the
            // smaller model.
            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockMNetOperationMon)
            {
                if (command.OP[2] == MnetRecieveCommands.OpCode.CC34.ToString())
                {
                    interlockOpe = new MNetInterlockOperationModel
                    {
                        InterlockAddress = (int)Conversion.Val(String.Format("{0}", command.OP[4])),
                        DetectionChNumber = (int)Conversion.Val(String.Format("{0}", command.OP[6])),
                        Condition = MNetInterlockOperationModel.ParseInterlockConditionHexCode(command.OP[7])
                    };
                }

                return true;
            }

            return false;
        }

        /// <summary>
        ///  インターロック動作指令監視応答
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="interlockOpeCmd"></param>
        /// <returns></returns>
        public static bool InterlockRunOperationCmdMonRes(string rcvCmdStr, out MNetInterlockOperationCmdModel interlockOpeCmd)
        {
            interlockOpeCmd = new MNetInterlockOperationCmdModel();

            if (rcvCmdStr == null) return false;

            var command = new MnetCommand(rcvCmdStr.ToUpper());

            // This mirrors InterlockOperationCmdMonRes field for field but fills the MNet model
            // type, and the same 14-character minimum applies to its Substring call.
            if ((command.HD + command.CM) == MnetRecieveCommands.InterlockOperationCmdMon)
            {
                interlockOpeCmd.OperandCount = (int)Conversion.Val(String.Format("{0}", command.OP[5]));
                interlockOpeCmd.HD = command.OP[6];
                interlockOpeCmd.CM = command.OP[7];
                interlockOpeCmd.Category = MNetInterlockOperationCmdModel.ParseMnetCmdHdCmStr(command.OP[6] + command.OP[7]);

                interlockOpeCmd.MnetCmd = rcvCmdStr.ToUpper().Substring(14);
                return true;
            }

            return false;
        }

        #endregion

        #region ループ容量 1C0C

        /// <summary>
        /// Reads characters 7 to 10 of the raw text (Strings.Mid is 1-based) with Conversion.Val,
        /// then parses that number back to int, so "0128" in those positions gives 128. There is no
        /// null or header check.
        /// </summary>
        public static void LcCapacityMonRes(string rcvcommand, out int capacity)
        {
            int integerValue;
            integerValue = int.Parse(Conversion.Val(Strings.Mid(rcvcommand, 7, 4)).ToString());
            capacity = integerValue;
        }

        #endregion

        /// <summary>
        ///    ＡＨＣリモートIO設定　実施監視
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="ahcStatusList"></param>
        /// <param name="isMonitoring"></param>
        /// <param name="isAlpha2Error"></param>
        /// <returns></returns>
        public static bool AHCRemoteIOSettingStatusMonRes(string rcvCommand, out List<int> ahcStatusList, out bool isMonitoring,
                                                            out bool isAlpha2Error)
        {
            // Outs are reset first. A false return caused by the Alpha2 error can be told apart
            // from a header mismatch only through isAlpha2Error.
            ahcStatusList = new List<int>();
            isMonitoring = false;
            isAlpha2Error = false;

            int setNo = 1;

            if (rcvCommand == null) return false;

            var command = new MnetCommand(rcvCommand);

            if ((command.HD + command.CM) != MnetRecieveCommands.AHCRemoteIOSettingStatusMonRes)
            {
                return false;
            }

            // 「ＡＨＣリモートIO設定　実施監視」応答先頭ステータス確認
            int i = 1;
            // A first status operand other than 2 sets isMonitoring and returns true with an empty
            // list.
            var value = (int)Conversion.Val(String.Format("{0}", command.OP[i]));
            if (value != 2)
            {
                isMonitoring = true;
                return true;
            }

            // 「実施監視」応答1桁目確認
            i = 2;
            value = (int)Conversion.Val(String.Format("{0}", command.OP[i]));
            // Bit 7 of OP[2] flags the Alpha2 error and returns false before any number is listed;
            // otherwise bits 0 to 6 give numbers 1 to 7.
            if ((value >> 7 & 1) == 1)
            {
                // マルチ/ADバス変換Alpha2エラー
                isAlpha2Error = true;
                return false;
            }
            for (int j = 0; j < 7; j++)
            {
                if ((value >> j & 1) == 1)
                {
                    ahcStatusList.Add(setNo);
                }
                setNo++;
            }

            // 実施回路状態項目を取得
            for (i = 3; i <= 13; i++)
            {
                // OP[3] to OP[13] add eight numbers each, so bit 0 of OP[3] is 8 and bit 7 of
                // OP[13] is 95.
                value = (int)Conversion.Val(String.Format("{0}", command.OP[i]));
                for (int j = 0; j < 8; j++)
                {
                    if ((value >> j & 1) == 1)
                    {
                        ahcStatusList.Add(setNo);
                    }
                    setNo++;
                }
            }

            i = 14;
            value = (int)Conversion.Val(String.Format("{0}", command.OP[i]));
            // OP[14] supplies only bits 0 to 4, which are numbers 96 to 100, for a total of 100
            // numbers; for example, OP[14]=1 adds 96.
            for (int j = 0; j < 5; j++)
            {
                if ((value >> j & 1) == 1)
                {
                    ahcStatusList.Add(setNo);
                }
                setNo++;
            }

            return true;
        }

        #region 換気ユニット機能設定監視応答　実施監視

        /// <summary>
        /// 換気ユニット機能設定監視応答の解析
        /// </summary>
        /// <param name="rcvCmdStr"></param>
        /// <param name="ventilationUnitFunctionSetting"></param>
        /// <returns></returns>
        public static MnetCommandAnalyzerResult VentilationUnitFunctionMonRes(
            string rcvCmdStr, out DriveOperation.VentilationUnitFunctionModel ventilationUnitFunctionSetting)
        {
            // The model is created first. A null or empty string and a wrong prefix both give
            // NG_NoAnswer, while a response whose OP[1] equals the RemainingControlTime return
            // code gives NG_BadAnswer.
            ventilationUnitFunctionSetting = new DriveOperation.VentilationUnitFunctionModel();

            if (string.IsNullOrEmpty(rcvCmdStr)) return MnetCommandAnalyzerResult.NG_NoAnswer;

            var command = new MnetCommand(rcvCmdStr);

            // The prefix is tested against the parsed command's ToString text rather than against
            // HD plus CM.
            if (!command.ToString().StartsWith(MnetRecieveCommands.VentilationUnitFunctionMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // GetBit takes an operand number and a bit position. The humidifier flags come from
            // bits 3 and 2 of OP[1], and the fan, damper and automatic flags from bits 7 to 3 of
            // OP[2]; damper presence is true when bit 5 is 0.
            if (command.OP[1] == ReturnCode.RemainingControlTime.ToString())
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            // 加湿機能選択
            ventilationUnitFunctionSetting.HasHumidifierFunction = command.OP.GetBit(1, 3) == 1;
            // 自動加湿
            ventilationUnitFunctionSetting.HasAutoHumidifier = command.OP.GetBit(1, 2) == 1;
            // 風量機能選択 
            ventilationUnitFunctionSetting.HasFanFunction = command.OP.GetBit(2, 7) == 1;
            // ダンパー機能選択 
            ventilationUnitFunctionSetting.HasDamperFunction = command.OP.GetBit(2, 5) == 0;
            // 自動ダンパー (ダンパー機能選択0の場合のみ)
            ventilationUnitFunctionSetting.HasAutoDamper = command.OP.GetBit(2, 4) == 1;
            // 風量自動切替
            ventilationUnitFunctionSetting.HasAutoWindVelocity = command.OP.GetBit(2, 3) == 1;


            // 風量機能ビットから風量切替タイプに割り当てる
            var fan = command.OP.GetBit(2, 2) << 2;
            // Bits 2, 1 and 0 of OP[2] are packed into a three-bit value with bit 2 highest, so
            // bits 0 and 1 set give 3.
            fan |= command.OP.GetBit(2, 1) << 1;
            fan |= command.OP.GetBit(2, 0);

            // Values 1, 2 and 3 map to the Step2, Step3 and Step4 types; 0 and 4 to 7 leave the
            // type None.
            switch (fan)
            {
                case 1: ventilationUnitFunctionSetting.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step2; break;
                case 2: ventilationUnitFunctionSetting.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step3; break;
                case 3: ventilationUnitFunctionSetting.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.VentilationUnit_Step4; break;
                default: ventilationUnitFunctionSetting.WindVelocityType = ICFunctionMonitorModel.ICFunctionWindVelocityType.None; break;

            }

            return MnetCommandAnalyzerResult.OK;
        }
        #endregion

        #region チラー機能設定応答解析　実施監視

        public static MnetCommandAnalyzerResult ChillerFunctionMonRes(string rcvCommand, out ChillerFunctionModel model)
        {
            model = new ChillerFunctionModel();

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            // The prefix is checked on the text as received, before padding and upper-casing.
            if (!rcvCommand.StartsWith(MnetRecieveCommands.ChillerFunctionMonRes))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }

            //0000なしプロトコルは末尾の0埋めを行う
            rcvCommand = rcvCommand.PadRight(32, '0');

            // Because of the padding, OP[5] exists even for a short reply and then reads as zero,
            // making the flag false. The bit read depends on English.IsEnglish: bit 3 when it is
            // true and bit 2 otherwise.
            var command = new MnetCommand(rcvCommand.ToUpper());

            //An5 G-50から停止（0001/0000） の場合のみ有効
            model.MainteToolOnOffOperation = command.OP.GetBit(5, English.IsEnglish ? 3 : 2) == 1;

            return MnetCommandAnalyzerResult.OK;
        }

        #endregion

        #region 機能識別
        /// <summary>
        /// 機能識別応答解析
        /// </summary>
        /// <param name="rcvCommand"></param>
        /// <param name="canReboot"></param>
        /// <returns></returns>
        public static bool FunctionIdentificationMonRes(string rcvCommand, out bool canReboot)
        {
            // canReboot stays false on every early return, including for a null or empty string.
            canReboot = false;

            if (string.IsNullOrEmpty(rcvCommand)) return false;

            // The prefix is matched on the raw text before it is upper-cased.
            if (!rcvCommand.StartsWith(MnetRecieveCommands.FunctionIdentificationMonRes))
            {
                return false;
            }

            var command = new MnetCommand(rcvCommand.ToUpper());

            // OP[1] is read as hex. 0xFF leaves canReboot false, and any other value lets bit 0
            // decide, so "01" gives true while "FF" gives false even though its bit 0 is set.
            var op1 = command.OP.AsHex(1);

            // Bit0: リブート可能(1:リブート可能、0:リブート不可)
            if (op1 != 0xFF)
            {
                canReboot = command.OP.GetBit(1, 0) == 1;
            }

            return true;
        }
        #endregion
    }
}
