/*
 * Turns Mnet monitor-reply strings into typed values: unit type names, error codes, feature flags,
 * group numbers, capacities and DIP switch states. Results come back through out or ref
 * parameters, and nothing is kept between calls. Some methods index the OP entries of an
 * MnetCommand built from the reply and parse each entry as hexadecimal digits. Others cut fixed
 * fields with the 1-based Strings.Mid and read them with Conversion.Val after prefixing
 * Mnet.tv.cue(). Private lookups map numeric type, sub-type and kind codes to names, and each
 * wider JudgeLumpMonEnabledMonRes overload calls a narrower one first.
 */
using System;
using Microsoft.VisualBasic;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    internal static partial class MnetCommandsAnalyzer
    {
        /// <summary>
        /// Sets every out value to a fallback first (999 for the numbers, "" for the names), so a
        /// false return still leaves defined values. Returns true only for a non-empty reply that
        /// begins with MnetRecieveCommands.TypeMonRes. That prefix test runs before the MnetCommand
        /// is built, so OP is indexed only for matching replies. An OP entry that is not valid
        /// hexadecimal makes int.Parse throw instead of returning false.
        /// </summary>
        private static bool TryParseTypeMonRes(string rcvCommand, out int attributeCode, out string unitTypeName, out string unitSubTypeName, out int capacity, out int unitKind)
        {
            attributeCode = 999;
            unitTypeName = "";
            unitSubTypeName = "";
            capacity = 999;
            unitKind = 999;

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return false;
            }
            if (!rcvCommand.StartsWith(MnetRecieveCommands.TypeMonRes))
            {
                return false;
            }

            // The reply is uppercased before the command is built; UnitTypeMonRes, by contrast,
            // passes its reply through unchanged.
            var cmd = new MnetCommand(rcvCommand.ToUpper());
            // The whole OP[3] entry is read as hexadecimal, so for example "80" gives an
            // attributeCode of 128.
            attributeCode = int.Parse(cmd.OP[3], System.Globalization.NumberStyles.AllowHexSpecifier);
            // Three OP entries are combined by the format string from Mnet.tv.dau() and then
            // padded on the right with spaces to at least six characters. A longer result is kept
            // whole, because PadRight never truncates.
            unitTypeName = string.Format(Mnet.tv.dau(), cmd.OP[9], cmd.OP[10], cmd.OP[11]).PadRight(6, ' ');
            // Built the same way as the type name, from OP entries 12 to 14 instead of 9 to 11.
            unitSubTypeName = string.Format(Mnet.tv.dau(), cmd.OP[12], cmd.OP[13], cmd.OP[14]).PadRight(6, ' ');
            int capacityValue;
            // Two OP entries are joined with the format from Mnet.tv.cts() and read as a decimal
            // integer. Only a successful parse goes through ChangeCapacity; text that fails to
            // parse yields 0, not the 999 fallback.
            capacity = int.TryParse(string.Format(Mnet.tv.cts(), cmd.OP[5], cmd.OP[6]), out capacityValue) ? ChangeCapacity(capacityValue) : 0;
            // Keeps only the low four bits of OP[8]: an entry "2A" is 42, and 42 & 15 gives a
            // unitKind of 10.
            unitKind = int.Parse(cmd.OP[8], System.Globalization.NumberStyles.AllowHexSpecifier) & 15;
            return true;
        }

        /// <summary>
        /// Maps a type code to a display name of fixed length, using the sub-code to choose between
        /// names for some types. A type code with no case, or a sub-code that its case does not
        /// list, leaves the name empty before the fixed-length step.
        /// </summary>
        private static string GetUnitTypeName(int subCode, int typeCode, int capacity)
        {
            var rtn = "";

            switch (typeCode)
            {
                case 1:
                    rtn = Mnet.tv.egn();
                    break;
                case 2:
                    rtn = Mnet.tv.ego();
                    break;
                case 3:
                    rtn = Mnet.tv.egp();
                    break;
                case 4:
                    rtn = Mnet.tv.egq();
                    break;
                case 5:
                    rtn = Mnet.tv.egr();
                    break;
                case 6:
                    rtn = Mnet.tv.egs();
                    break;
                case 7:
                    rtn = Mnet.tv.egt();
                    break;
                // Types 8 and 9 get the same name from this switch; only type 8 is changed later
                // by the English rule.
                case 8:
                    rtn = Mnet.tv.egu();
                    break;
                case 9:
                    rtn = Mnet.tv.egu();
                    break;
                case 16:
                    rtn = Mnet.tv.egv();
                    break;
                case 33:
                    rtn = Mnet.tv.egw();
                    break;
                // For type 34 the sub-code picks one of two names, and any other sub-code falls
                // back to a third.
                case 34:
                    if (subCode == 12)
                    {
                        rtn = Mnet.tv.egy();
                    }
                    else if (subCode == 42)
                    {
                        rtn = Mnet.tv.egx();
                    }
                    else
                    {
                        rtn = Mnet.tv.egz();
                    }
                    break;
                // Type 35 has no fallback: a sub-code other than 41 or 42 leaves rtn empty.
                case 35:
                    if (subCode == 41)
                    {
                        rtn = Mnet.tv.ehb();
                    }
                    else if (subCode == 42)
                    {
                        rtn = Mnet.tv.eha();
                    }
                    break;
                case 37:
                    rtn = Mnet.tv.ehc();
                    break;
                case 39:
                    rtn = Mnet.tv.ehd();
                    break;
                case 40:
                    rtn = Mnet.tv.ehe();
                    break;
                case 41:
                    // Type 41 has a name only for sub-code 40.
                    if (subCode == 40)
                    {
                        rtn = Mnet.tv.ehf();
                    }
                    else
                    {
                        rtn = "";
                    }
                    break;
                case 48:
                    rtn = Mnet.tv.ehg();
                    break;
                case 49:
                    rtn = Mnet.tv.ehh();
                    break;
                case 51:
                    rtn = Mnet.tv.ehi();
                    break;
                case 52:
                    rtn = Mnet.tv.ehj();
                    break;
                // Types 53 and 54 accept the same sub-codes 8, 9 and 10 but return separate names;
                // any other sub-code gives "".
                case 53:
                    switch (subCode)
                    {
                        case 8:
                            rtn = Mnet.tv.ehk();
                            break;
                        case 9:
                            rtn = Mnet.tv.ehl();
                            break;
                        case 10:
                            rtn = Mnet.tv.ehm();
                            break;
                        default:
                            rtn = "";
                            break;
                    }
                    break;
                case 54:
                    switch (subCode)
                    {
                        case 8:
                            rtn = Mnet.tv.ehn();
                            break;
                        case 9:
                            rtn = Mnet.tv.eho();
                            break;
                        case 10:
                            rtn = Mnet.tv.ehp();
                            break;
                        default:
                            rtn = "";
                            break;
                    }
                    break;
                case 55:
                    rtn = Mnet.tv.ehq();
                    break;
                case 56:
                    rtn = Mnet.tv.ehr();
                    break;
                case 57:
                    rtn = Mnet.tv.ehs();
                    break;
                case 64:
                    rtn = Mnet.tv.eht();
                    break;
                case 68:
                    rtn = Mnet.tv.ehu();
                    break;
                case 69:
                    rtn = Mnet.tv.ehv();
                    break;
                case 70:
                    rtn = Mnet.tv.ehw();
                    break;
                case 71:
                    rtn = Mnet.tv.ehx();
                    break;
                case 72:
                    rtn = Mnet.tv.ehy();
                    break;
                case 73:
                    rtn = Mnet.tv.ehz();
                    break;
                case 80:
                    rtn = Mnet.tv.eia();
                    break;
                case 81:
                    rtn = Mnet.tv.eib();
                    break;
                case 82:
                    rtn = Mnet.tv.eic();
                    break;
                case 83:
                    switch (subCode)
                    {
                        case 9:
                            rtn = Mnet.tv.eid();
                            break;
                        case 14:
                            rtn = Mnet.tv.eie();
                            break;
                        default:
                            rtn = "";
                            break;
                    }
                    break;
                case 84:
                    switch (subCode)
                    {
                        case 41:
                            rtn = Mnet.tv.eif();
                            break;
                        case 46:
                            rtn = Mnet.tv.eig();
                            break;
                        default:
                            rtn = "";
                            break;
                    }
                    break;
                case 85:
                    rtn = Mnet.tv.egk();
                    break;
                case 86:
                    rtn = Mnet.tv.egl();
                    break;
                // Cases 87, 88, 98 and 99 have no default branch, so a sub-code they do not list
                // leaves rtn at its initial "".
                case 87:
                    switch (subCode)
                    {
                        case 34:
                            rtn = Mnet.tv.eih();
                            break;
                        case 39:
                            rtn = Mnet.tv.eii();
                            break;
                    }
                    break;
                case 88:
                    switch (subCode)
                    {
                        case 2:
                            rtn = Mnet.tv.eij();
                            break;
                        case 7:
                            rtn = Mnet.tv.eik();
                            break;
                    }
                    break;
                case 89:
                    rtn = Mnet.tv.eil();
                    break;
                case 96:
                    rtn = Mnet.tv.eim();
                    break;
                case 97:
                    rtn = Mnet.tv.ein();
                    break;
                case 98:
                    switch (subCode)
                    {
                        case 99:
                            rtn = Mnet.tv.eio();
                            break;
                        case 100:
                            rtn = Mnet.tv.eip();
                            break;
                    }
                    break;
                // Type 99 accepts only sub-code 100, which gives the same value as type 98 with
                // sub-code 100.
                case 99:
                    if (subCode == 100)
                    {
                        rtn = Mnet.tv.eip();
                    }
                    break;
                case 100:
                    rtn = Mnet.tv.eiq();
                    break;
                case 102:
                    rtn = Mnet.tv.eir();
                    break;
                case 103:
                    rtn = Mnet.tv.eis();
                    break;
                case 104:
                    rtn = Mnet.tv.eit();
                    break;
                case 105:
                    rtn = Mnet.tv.eiu();
                    break;
                case 112:
                    rtn = Mnet.tv.eiv();
                    break;
                case 113:
                    rtn = Mnet.tv.eiw();
                    break;
                case 114:
                    rtn = Mnet.tv.eix();
                    break;
                case 115:
                    rtn = Mnet.tv.eiy();
                    break;
                case 116:
                    rtn = Mnet.tv.eiz();
                    break;
                case 117:
                    rtn = Mnet.tv.eja();
                    break;
                case 118:
                    rtn = Mnet.tv.ejb();
                    break;
                case 119:
                    rtn = Mnet.tv.ejc();
                    break;
                default:
                    rtn = "";
                    break;
            }

            // Appends the value of Mnet.tv.dak() and keeps the first six characters. Every name
            // leaving this step is at most six characters long. dak's text fills the tail of a
            // shorter name, and a longer name is cut to six.
            rtn = Strings.Left(rtn + Mnet.tv.dak(), 6);

            // When English.IsEnglish is true, type 8 with sub-code 9 replaces the looked-up name.
            // Capacities 200 and 250 give Mnet.tv.ejd() without the six-character cut. Any other
            // capacity gives the first six characters of Mnet.tv.dak() alone.
            if (English.IsEnglish && subCode == 9 && typeCode == 8)
            {
                if (capacity == 200 || capacity == 250)
                {
                    rtn = Mnet.tv.ejd();
                }
                else
                {
                    rtn = Strings.Left(Mnet.tv.dak(), 6);
                }
            }

            return rtn;
        }

        /// <summary>
        /// Names four type codes (38, 85, 86 and 101) and returns Mnet.tv.dak() for all others. The
        /// result gets no six-character cut. Codes 85 and 86 return the same values that
        /// GetUnitTypeName starts from for those codes.
        /// </summary>
        private static string GetExtendedUnitTypeName(int typeCode)
        {
            switch (typeCode)
            {
                case 38:
                    return Mnet.tv.egj();
                case 85:
                    return Mnet.tv.egk();
                case 86:
                    return Mnet.tv.egl();
                case 101:
                    return Mnet.tv.egm();
                default:
                    return Mnet.tv.dak();
            }
        }

        /// <summary>
        /// Only kind codes 2 and 22 have their own names; every other value, including zero and
        /// negatives, maps to Mnet.tv.egi().
        /// </summary>
        private static string GetUnitKindName(int kindCode)
        {
            switch (kindCode)
            {
                case 2:
                    return Mnet.tv.egg();
                case 22:
                    return Mnet.tv.egh();
                default:
                    return Mnet.tv.egi();
            }
        }

        /// <summary>
        /// Returns a name only for the pair kindCode 1 and typeCode 127; every other combination
        /// yields "".
        /// </summary>
        private static string GetSpecialUnitTypeName(int typeCode, int kindCode)
        {
            if (kindCode == 1)
            {
                if (typeCode == 127)
                {
                    return Mnet.tv.egf();
                }
                return "";
            }
            return "";
        }

        #region MonResコマンドの解析

        /// <summary>
        /// Reads characters 11–12 of the reply as a switch byte and picks a sub-number string from
        /// its bits. An empty reply gives "".
        /// </summary>
        public static void SwitchMonResForBCSubNo(string rcvCommand, string swVer, out string subNo)
        {
            string rtn = "";
            string swdata = "";

            if (rcvCommand != "")
            {
                swdata = Strings.Mid(rcvCommand, 11, 2);

                // swVer is compared with Mnet.tv.egb() as text, ignoring case, so the result
                // follows character order, not numeric value. At or above that value, bit 0x01
                // takes priority over bit 0x20: a byte of 0x21 gives egc, 0x20 gives egd and 0x00
                // gives ege.
                if (string.Compare(swVer, Mnet.tv.egb(), true) >= 0)
                {
                    var sw = int.Parse(Conversion.Val(Mnet.tv.cue() + swdata).ToString());
                    if ((sw & 0x01) == 0x01)
                    {
                        rtn = Mnet.tv.egc();
                    }
                    else if ((sw & 0x20) == 0x20)
                    {
                        rtn = Mnet.tv.egd();
                    }
                    else
                    {
                        rtn = Mnet.tv.ege();
                    }
                }
                else
                {
                    // Below that version only bit 0x01 is checked, so 0x20 and 0x00 both give egd.
                    var sw = int.Parse(Conversion.Val(Mnet.tv.cue() + swdata).ToString());
                    if ((sw & 0x01) == 0x01)
                    {
                        rtn = Mnet.tv.egc();
                    }
                    else
                    {
                        rtn = Mnet.tv.egd();
                    }
                }
            }
            subNo = rtn;
        }

        /// <summary>
        /// Characters 5–6 hold a status byte. Bit 0x10 gates reading a four-character code, and bit
        /// 0x20 chooses where that code starts. For example, 0x30 reads characters 15–18, 0x10
        /// reads 11–14, and 0x20 alone or 0x00 keeps the Mnet.tv.cvl() default.
        /// </summary>
        public static void ErrorHistoryMonRes(string rcvCommand, out string errorCode)
        {
            var RetVal = Mnet.tv.cvl();

            var sw = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 5, 2)).ToString());
            if ((sw & 0x10) != 0)
            {
                if ((sw & 0x20) != 0)
                {
                    RetVal = Strings.Mid(rcvCommand, 15, 4);
                }
                else
                {
                    RetVal = Strings.Mid(rcvCommand, 11, 4);
                }
            }
            errorCode = RetVal;
        }

        /// <summary>
        /// Unlike the other error-history readers, no status bit is checked. Any non-empty reply
        /// yields characters 11–14, and an empty reply keeps the Mnet.tv.cvl() default.
        /// </summary>
        public static void ErrorHistoryMonResCH(string rcvCommand, out string errorCode)
        {
            var RetVal = Mnet.tv.cvl();

            if (rcvCommand != "")
            {
                RetVal = Strings.Mid(rcvCommand, 11, 4);
            }

            errorCode = RetVal;
        }

        /// <summary>
        /// Uses the same status-byte test and field positions as ErrorHistoryMonRes.
        /// </summary>
        public static void ErrorHistoryMonResVD(string rcvCommand, out string errorCode)
        {
            var RetVal = Mnet.tv.cvl();

            var sw = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 5, 2)).ToString());
            if ((sw & 0x10) != 0)
            {
                if ((sw & 0x20) != 0)
                {
                    RetVal = Strings.Mid(rcvCommand, 15, 4);
                }
                else
                {
                    RetVal = Strings.Mid(rcvCommand, 11, 4);
                }
            }
            errorCode = RetVal;
        }

        /// <summary>
        /// Calls the three-output overload and drops the pre-error count.
        /// </summary>
        public static void JudgeLumpMonEnabledMonRes(string rcvCommand, out bool isLumpMonEnabled)
        {
            int cntPreErrorData;
            MnetCommandsAnalyzer.JudgeLumpMonEnabledMonRes(rcvCommand, out isLumpMonEnabled, out cntPreErrorData);
        }

        /// <summary>
        /// The reply is read only when its first six characters differ from Mnet.tv.cxl() and
        /// characters 9–10 differ from Mnet.tv.cup(). Otherwise the outputs stay false and -1, so
        /// -1 means the count was not read.
        /// </summary>
        public static void JudgeLumpMonEnabledMonRes(string rcvCommand, out bool isLumpMonEnabled, out int cntPreErrorData)
        {
            var isEnabled = false;
            var preErrorCount = -1;
            if (Strings.Left(rcvCommand, 6) != Mnet.tv.cxl() && (Strings.Mid(rcvCommand, 9, 2) != Mnet.tv.cup()))
            {
                // Bit 0x10 of the byte in characters 9–10 enables lump monitoring. The pre-error
                // count in characters 13–14 is read whether or not that bit is set.
                if ((int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 9, 2)).ToString()) & 0x10) > 0)
                {
                    isEnabled = true;
                }

                preErrorCount = (int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 13, 2));
            }
            isLumpMonEnabled = isEnabled;
            cntPreErrorData = preErrorCount;
        }

        /// <summary>
        /// Gets the enable flag from the two-output overload, then repeats its guard before reading
        /// characters 11–12 and 15–16. This overload always reports cntPreErrorData as 0, not the
        /// value the three-output overload reads from characters 13–14.
        /// </summary>
        public static void JudgeLumpMonEnabledMonRes(string rcvCommand, out bool isLumpMonEnabled, out int cntPreErrorData, out int errorHistoryNum, out bool canDateTimeMon, out bool canErrorStateDisp)
        {
            int errHisDataNum = 0;
            bool canDateMon = false;
            bool canErrorDisp = false;
            MnetCommandsAnalyzer.JudgeLumpMonEnabledMonRes(rcvCommand, out isLumpMonEnabled);
            if (Strings.Left(rcvCommand, 6) != Mnet.tv.cxl() && (Strings.Mid(rcvCommand, 9, 2) != Mnet.tv.cup()))
            {
                // The masks are Mnet.tv.efz() and Mnet.tv.ega() read as base-2 digit strings by
                // Convert.ToInt32 with base 2. If the flag byte shares any set bit with a mask,
                // the matching capability is turned on.
                if (((int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 11, 2)) & System.Convert.ToInt32(Mnet.tv.efz(), 2)) != 0)
                {
                    canDateMon = true;
                }
                if (((int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 11, 2)) & System.Convert.ToInt32(Mnet.tv.ega(), 2)) != 0)
                {
                    canErrorDisp = true;
                }
                // The error-history count in characters 15–16 is read under the same guard; when
                // the guard fails it stays 0.
                errHisDataNum = (int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 15, 2));
            }
            errorHistoryNum = errHisDataNum;
            canDateTimeMon = canDateMon;
            canErrorStateDisp = canErrorDisp;
            cntPreErrorData = 0;
        }

        /// <summary>
        /// Gets every other output from the six-output overload and adds one flag from characters
        /// 21–22.
        /// </summary>
        public static void JudgeLumpMonEnabledMonRes(string rcvCommand, out bool isLumpMonEnabled, out int cntPreErrorData, out int errorHistoryNum, out bool canDateTimeMon, out bool canErrorStateDisp, out bool isNewErrHistoryCommand)
        {
            bool isNewHistoryCommand = false;
            MnetCommandsAnalyzer.JudgeLumpMonEnabledMonRes(rcvCommand, out isLumpMonEnabled, out cntPreErrorData, out errorHistoryNum, out canDateTimeMon, out canErrorStateDisp);
            // The && chain short-circuits, so characters 21–22 are examined only after both guard
            // tests pass. The mask is Mnet.tv.efy() read as a binary digit string.
            if (Strings.Left(rcvCommand, 6) != Mnet.tv.cxl() && (Strings.Mid(rcvCommand, 9, 2) != Mnet.tv.cup()) && ((int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 21, 2)) & System.Convert.ToInt32(Mnet.tv.efy(), 2)) != 0)
            {
                isNewHistoryCommand = true;
            }

            isNewErrHistoryCommand = isNewHistoryCommand;
        }

        /// <summary>
        /// The type code stays 0xFFFF (65535) when the guard fails or the enable bit is clear, and
        /// the flag stays false.
        /// </summary>
        public static void ExpansionTypeCodeEnabledMonRes(string rcvCommand, out bool isExpansionTypeCodeEnabled, out int typeCode)
        {
            var isEnabled = false;
            var retVal = 0xFFFF;

            if ((Strings.Left(rcvCommand, 6) != Mnet.tv.cxl() && (Strings.Mid(rcvCommand, 9, 2) != Mnet.tv.cup())))
            {
                // The enable bit is tested in characters 21–22 against the binary mask from
                // Mnet.tv.efw().
                if (((int)Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 21, 2)) & System.Convert.ToInt32(Mnet.tv.efw(), 2)) != 0)
                {
                    isEnabled = true;
                }
                if (isEnabled == true)
                {
                    var sTypeCodeL = Strings.Mid(rcvCommand, 23, 2);
                    var sTypeCodeH = Strings.Mid(rcvCommand, 25, 2);

                    // The low part sits in characters 23–24 and the high part in 25–26. The format
                    // from Mnet.tv.efx() receives the high part first, then the low part, and
                    // Conversion.Val reads the joined text.
                    retVal = (int)Conversion.Val(string.Format(Mnet.tv.efx(), sTypeCodeH, sTypeCodeL));
                }
            }

            isExpansionTypeCodeEnabled = isEnabled;
            typeCode = retVal;
        }

        /// <summary>
        /// Builds a name from the OP entries, with each entry taken as one character code. This
        /// reply is not uppercased, unlike in TryParseTypeMonRes.
        /// </summary>
        public static void UnitTypeMonRes(string rcvCommand, out string unitTypeName)
        {
            var rtn = "";

            var cmd = new MnetCommand(rcvCommand);
            //新規型式
            for (var i = 4; i < cmd.OP.Count; i++)
            {
                // Each entry from index 4 onward is parsed as hexadecimal; an entry that is not
                // hexadecimal makes int.Parse throw.
                var chartype = int.Parse(cmd.OP[i],
                    System.Globalization.NumberStyles.AllowHexSpecifier);
                // Values below 32 are skipped and the rest are cast directly to a char, so entries
                // "41", "00", "42" build "AB".
                if (chartype >= 32)
                {
                    rtn += ((char)chartype).ToString();
                }

            }

            unitTypeName = rtn;
        }

        #endregion ' MonResコマンドの解析

        #region グループ・容量情報のMon_Res解析

        /// <summary>
        /// Reads the group number from characters 7–8. It is kept only when the reply is non-empty
        /// and the value is nonzero and at most 50; otherwise the output is 999. The value is read
        /// before the emptiness test, and an accepted value is parsed a second time from the same
        /// characters.
        /// </summary>
        public static void GroupMonRes(string rcvCommand, out int groupNo)
        {
            var groupNoTemp = 999;

            var groupno = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());
            if (rcvCommand != "" && groupno != 0 && groupno <= 50)
            {
                groupNoTemp = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());
            }

            groupNo = groupNoTemp;
        }

        /// <summary>
        /// Uses the same field, the same range and the same 999 fallback as GroupMonRes.
        /// </summary>
        public static void GroupMonResVD(string rcvCommand, out int groupNo)
        {
            var groupNoTemp = 999;

            var groupno = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());
            if (rcvCommand != "" && groupno != 0 && groupno <= 50)
            {
                groupNoTemp = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());
            }

            groupNo = groupNoTemp;
        }

        /// <summary>
        /// Reads the capacity from characters 7–8; an empty reply outputs 999.
        /// </summary>
        public static void CapacityMonRes(string rcvCommand, int attributeCode, int factoryPlaceCode, string unitType,
           out int capacity)
        {
            var ret = 999;

            if (rcvCommand != "")
            {
                ret = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 7, 2)).ToString());

                //変圧器換算表示(海外向け対応)
                //特定機種、呼称の容量が１／２の容量になっているのを、外部に見えないように値を１／２に換算する
                if (English.IsEnglish && attributeCode == 0x80 && factoryPlaceCode == 0x02 && unitType == Mnet.tv.edf())
                {
                    // The adjustment runs only when all four conditions hold. It doubles just the
                    // two listed values, 20 to 40 and 25 to 50, and passes any other capacity
                    // through unchanged.
                    if (ret == 20)
                    {
                        ret = 40;
                    }
                    else if (ret == 25)
                    {
                        ret = 50;
                    }
                }
            }

            capacity = ret;
        }

        #endregion ' グループ・容量情報のMon_Res解析

        #region メモリDIPSW情報のMon_Res解析

        /// <summary>
        /// Both outputs stay 0 for a null or empty reply, or one shorter than 22 characters.
        /// Otherwise OP[5] and OP[9] are read as hexadecimal from the uppercased reply. No success
        /// flag is returned.
        /// </summary>
        public static void MemoryDipSWMonRes(string rcvCommand, out int op5, out int op9)
        {
            op5 = 0;
            op9 = 0;

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return;
            }
            if (rcvCommand.Length < 22)
            {
                return;
            }

            var cmd = new MnetCommand(rcvCommand.ToUpper());
            op5 = int.Parse(cmd.OP[5], System.Globalization.NumberStyles.AllowHexSpecifier);
            op9 = int.Parse(cmd.OP[9], System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// Unlike MemoryDipSWMonRes, reports why nothing was read. It returns NG_NoAnswer for null
        /// or empty, NG_BadAnswer for fewer than 18 characters, and OK once OP[6] and OP[7] are
        /// parsed. Both outputs are 0 on either failure.
        /// </summary>
        public static MnetCommandAnalyzerResult NewMemoryDipSWMonRes(string rcvCommand, out int op6, out int op7)
        {
            op6 = 0;
            op7 = 0;

            if (string.IsNullOrEmpty(rcvCommand))
            {
                return MnetCommandAnalyzerResult.NG_NoAnswer;
            }
            if (rcvCommand.Length < 18)
            {
                return MnetCommandAnalyzerResult.NG_BadAnswer;
            }

            var cmd = new MnetCommand(rcvCommand.ToUpper());
            op6 = int.Parse(cmd.OP[6], System.Globalization.NumberStyles.AllowHexSpecifier);
            op7 = int.Parse(cmd.OP[7], System.Globalization.NumberStyles.AllowHexSpecifier);
            return MnetCommandAnalyzerResult.OK;
        }

        #endregion ' メモリDIPSW情報のMon_Res解析

        #region DIPSW1情報のMon_Res解析

        /// <summary>
        /// Sets rows of the caller's switch array from 4-character fields of the reply, one row per
        /// field and one column per switch. A null reply or an unlisted board kind leaves the array
        /// unchanged. The MPRotation group needs at least eight rows and ten columns.
        /// </summary>
        public static void DipSwitch1MonRes(string rcvCommand, OptionalConfiguration.BoardKind board, ref bool[,] dipSwitchValue)
        {
            if (rcvCommand != null)
            {
                switch (board)
                {
                    case OptionalConfiguration.BoardKind.MPRotation:
                    case OptionalConfiguration.BoardKind.MPRotationEnhance:
                    case OptionalConfiguration.BoardKind.MPRotationCO2:
                    case OptionalConfiguration.BoardKind.MPRotationPump:
                        // This board group needs at least 28 characters, enough for the last field
                        // at 25–28; a shorter reply changes nothing.
                        if (rcvCommand.Length >= 28)
                        {
                            //MPRotation
                            var rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 9, 4)).ToString());

                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                // Row 3 is combined with |=, so a switch that is already true
                                // stays true even when this reply has its bit clear. Rows 5, 6 and
                                // 7 below are overwritten outright.
                                dipSwitchValue[3, i] |= (pos == 1);
                            }

                            //DM-SW
                            rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 17, 4)).ToString());
                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                dipSwitchValue[5, i] = (pos == 1);
                            }
                            //Std.DM-SW
                            rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 21, 4)).ToString());
                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                dipSwitchValue[6, i] = (pos == 1);
                            }
                            //Enh.DM-SW
                            rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 25, 4)).ToString());
                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                dipSwitchValue[7, i] = (pos == 1);
                            }
                        }
                        break;
                    case OptionalConfiguration.BoardKind.EXVmtn:
                    case OptionalConfiguration.BoardKind.MMInverter:
                    case OptionalConfiguration.BoardKind.MMInverterPac:
                    case OptionalConfiguration.BoardKind.espEXV:
                    case OptionalConfiguration.BoardKind.espEXV2:
                        // For this board group, row 3 is assigned rather than combined, and each
                        // field has its own length check.
                        if (rcvCommand.Length >= 10)
                        {
                            //MPRotation
                            var rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 9, 4)).ToString());

                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                dipSwitchValue[3, i] = (pos == 1);
                            }
                        }
                        // With at least 20 characters, characters 17–20 go into row 6 here,
                        // whereas the MPRotation group puts the same field into row 5.
                        if (rcvCommand.Length >= 20)
                        {
                            //DM-SW
                            var rcvVal = int.Parse(Conversion.Val(Mnet.tv.cue() + Strings.Mid(rcvCommand, 17, 4)).ToString());
                            rcvVal = rcvVal & 0x3FF;
                            for (var i = 0; i < 10; i++)
                            {
                                var pos = (rcvVal >> i) & 1;
                                dipSwitchValue[6, i] = (pos == 1);
                            }
                        }
                        break;
                }
            }
        }

        #endregion ' DIPSW1情報のMon_Res解析
    }
}
