using System;
using System.Globalization;
using System.Linq;
using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Members the other MnetCommandsAnalyzer parts call and no part in the checkout declares,
    /// written from their callers. Operand positions and codes the callers do not tell are chosen
    /// and say so; names that look like hidden-string accessors (STR_..., EC_..., ASTL_...) are
    /// declared without text and fail as the tv accessors do.
    /// </summary>
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>Conversion.Val prefix of hex text</summary>
        private const string COMMAND_2 = Define.MTNET_CHAR;

        /// <summary>OP1 of the outdoor unit's maintenance-command reply (the "11" MaintenanceCommand01Req sends)</summary>
        private const string OC_MON_OP1 = "11";

        private static string HiddenTextNotInTable()
        {
            throw new ArgumentOutOfRangeException("tv");
        }

        private static string STR_CW_J_J_J_J_J_J => HiddenTextNotInTable();
        private static string STR_BD_J_J_J_P_J_J_J_J_R_J_O_K_P_J_J_J => HiddenTextNotInTable();
        private static string EC_S => HiddenTextNotInTable();
        private static string EC_X => HiddenTextNotInTable();
        private static string ASTL_K_U => HiddenTextNotInTable();

        /// <summary>OP1 codes compared with an operand's text (value chosen)</summary>
        private static class ReturnCode
        {
            public const string RemainingControlTime = "FE";
        }

        /// <summary>One hex operand as a member of T (any number passes, as a cast would).</summary>
        private static T ParseEnum<T>(string value, NumberStyles style) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), int.Parse(value, style, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Two operands joined as a signed 16-bit hex number in tenths (scale chosen: the callers
        /// keep the value as a temperature).
        /// </summary>
        private static double DecimalConversion(string hex)
        {
            return (short)int.Parse(hex, NumberStyles.AllowHexSpecifier) / 10.0;
        }

        /// <summary>
        /// Operands OP[from]..OP[to] joined as one hex number; signed values are two's complement over
        /// that width. The caller scales the result by its display format.
        /// </summary>
        private static double ConvertHexOpsToValue(MnetCommand command, int from, int to, bool isSigned)
        {
            string hex = string.Concat(Enumerable.Range(from, to - from + 1).Select(i => command.OP[i]));
            long value = long.Parse(hex, NumberStyles.AllowHexSpecifier);
            int bits = hex.Length * 4;
            if (isSigned && (value & (1L << (bits - 1))) != 0)
            {
                value -= 1L << bits;
            }
            return value;
        }

        /// <summary>
        /// Whether the unit takes the traffic-reduction commands: bit 0 of OP9 of the function
        /// identification reply when that block is valid (bit chosen: not in the checkout).
        /// </summary>
        private static bool isTrafficReductionCommandSupport(MnetCommand command)
        {
            return command.OP[9] != "FF" && command.OP.GetBit(9, 0) == 1;
        }

        /// <summary>
        /// 型式情報の読込: the type reply read at the positions TryParseTypeMonRes uses (type code
        /// OP3, capacity OP5-OP6, spec OP8, software versions OP9-OP11 and OP12-OP14).
        /// </summary>
        private static bool ReadTypeInf(string rcvCommand, out int typeCode, out string swVer, out string subSwVer, out int capacity, out int mSpec)
        {
            typeCode = Consts.CodeInit;
            swVer = "";
            subSwVer = "";
            capacity = Consts.CodeInit;
            mSpec = Consts.CodeInit;
            if (string.IsNullOrEmpty(rcvCommand) || !rcvCommand.StartsWith(MnetRecieveCommands.TypeMonRes))
            {
                return false;
            }

            var cmd = new MnetCommand(rcvCommand.ToUpper());
            typeCode = int.Parse(cmd.OP[3], NumberStyles.AllowHexSpecifier);
            int capacityValue;
            capacity = int.TryParse(cmd.OP[5] + cmd.OP[6], out capacityValue) ? ChangeCapacity(capacityValue) : 0;
            mSpec = int.Parse(cmd.OP[8], NumberStyles.AllowHexSpecifier) & 15;
            swVer = cmd.OP[9] + cmd.OP[10] + cmd.OP[11];
            subSwVer = cmd.OP[12] + cmd.OP[13] + cmd.OP[14];
            return true;
        }

        /// <summary>表示型式作成: the name GetUnitTypeName gives for the type code.</summary>
        private static string CreateUnitType(int kisyuCode, int typeCode, int capacity)
        {
            return GetUnitTypeName(kisyuCode, typeCode, capacity);
        }

        private static string Create_OS_UnitType(int typeCode)
        {
            return GetUnitTypeName(0, typeCode, 0);
        }

        private static string Create_BC_UnitType(int kisyuCode)
        {
            return GetUnitTypeName(kisyuCode, 0, 0);
        }

        private static string Create_SC_UnitType(int attributeCode, int typeCode)
        {
            return GetUnitTypeName(attributeCode, typeCode, 0);
        }
    }
}
