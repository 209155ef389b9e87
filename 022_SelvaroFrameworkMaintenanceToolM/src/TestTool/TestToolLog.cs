namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool
{
    /// <summary>
    /// Log lines of the simple wrong-address check (IascSimpleProcess). The checkout lacks their text: the
    /// number formats, separators and line layouts are written from how the check uses them (a line is
    /// "function [address] message"); every other message holds its own name, followed by a place for each
    /// value the check formats into it.
    /// </summary>
    public static class TestToolLog
    {
        /// <summary>
        /// These are format strings for int.ToString. X2 pads to at least two upper-case hex digits
        /// and X4 to four, so 10 gives 0A and 000A; larger values keep all their digits.
        /// </summary>
        public const string Fmt_Hex2 = "X2";
        public const string Fmt_Hex4 = "X4";
        public const string IASCs_Cool = nameof(IASCs_Cool);
        public const string IASCs_DispNotFound = nameof(IASCs_DispNotFound) + " {0} {1}";
        public const string IASCs_DispNotNumeric = nameof(IASCs_DispNotNumeric) + " {0} {1} {2} {3}";
        public const string IASCs_EndGeneralDiag = nameof(IASCs_EndGeneralDiag);
        public const string IASCs_ErrorResult_IcErr = nameof(IASCs_ErrorResult_IcErr);
        public const string IASCs_ErrorResult_NgResult = nameof(IASCs_ErrorResult_NgResult);
        public const string IASCs_ErrorResult_OcErr = nameof(IASCs_ErrorResult_OcErr);
        public const string IASCs_ErrorResult_OkResult = nameof(IASCs_ErrorResult_OkResult);
        public const string IASCs_ErrorResult_OtherInformation = nameof(IASCs_ErrorResult_OtherInformation);
        public const string IASCs_ErrorResult_ThermoOff = nameof(IASCs_ErrorResult_ThermoOff);
        public const string IASCs_ErrorResult_ThermoOn = nameof(IASCs_ErrorResult_ThermoOn);
        public const string IASCs_GroupInfo_Format = "{0}: {1}";
        /// <summary>
        /// The group number follows the letter G: {0} is the function, {1} the group, {2} the
        /// message. For example, group 5 shows as [G5].
        /// </summary>
        public const string IASCs_GroupLog = "{0} [G{1}] {2}";
        /// <summary>
        /// The same layout as the group line, with the unit in brackets between the group and the
        /// message.
        /// </summary>
        public const string IASCs_GroupUnitLog = "{0} [G{1}] [{2}] {3}";
        public const string IASCs_Heat = nameof(IASCs_Heat);
        public const string IASCs_IcFanStart = nameof(IASCs_IcFanStart);
        public const string IASCs_IcFanStart_CommError = nameof(IASCs_IcFanStart_CommError);
        public const string IASCs_IcPVClose = nameof(IASCs_IcPVClose);
        public const string IASCs_IcStart = nameof(IASCs_IcStart);
        public const string IASCs_IcStart_CommError = nameof(IASCs_IcStart_CommError);
        public const string IASCs_IcStart_SVClose = nameof(IASCs_IcStart_SVClose);
        public const string IASCs_IcUnstart_SVOpen = nameof(IASCs_IcUnstart_SVOpen);
        public const string IASCs_ModJudge_Cool_IC13 = nameof(IASCs_ModJudge_Cool_IC13) + " {0} {1} {2} {3} {4}";
        public const string IASCs_ModJudge_Cool_IC56 = nameof(IASCs_ModJudge_Cool_IC56) + " {0} {1} {2} {3}";
        public const string IASCs_ModJudge_GoodResult = nameof(IASCs_ModJudge_GoodResult);
        public const string IASCs_ModJudge_Heat_IC34_Good = nameof(IASCs_ModJudge_Heat_IC34_Good) + " {0} {1} {2}";
        public const string IASCs_ModJudge_Heat_IC34_Ng = nameof(IASCs_ModJudge_Heat_IC34_Ng) + " {0} {1} {2}";
        public const string IASCs_ModJudge_NgResult = nameof(IASCs_ModJudge_NgResult);
        public const string IASCs_ModMon_CommError = nameof(IASCs_ModMon_CommError);
        public const string IASCs_ModMon_Cool = nameof(IASCs_ModMon_Cool);
        public const string IASCs_ModMon_Get = nameof(IASCs_ModMon_Get) + " {0} {1}";
        public const string IASCs_ModMon_Heat = nameof(IASCs_ModMon_Heat);
        public const string IASCs_ModTarget_CommError = nameof(IASCs_ModTarget_CommError);
        public const string IASCs_ModTarget_Get = nameof(IASCs_ModTarget_Get);
        public const string IASCs_ModWaitEnd = nameof(IASCs_ModWaitEnd);
        public const string IASCs_ModWaitEnd_TimeOut = nameof(IASCs_ModWaitEnd_TimeOut);
        public const string IASCs_NoInfoChar = "-";
        public const string IASCs_OcAttribute_Air = nameof(IASCs_OcAttribute_Air);
        public const string IASCs_OcAttribute_CommError = nameof(IASCs_OcAttribute_CommError);
        public const string IASCs_OcAttribute_Get = nameof(IASCs_OcAttribute_Get);
        public const string IASCs_OcAttribute_Invalid = nameof(IASCs_OcAttribute_Invalid);
        public const string IASCs_OcAttribute_NotFoundBC = nameof(IASCs_OcAttribute_NotFoundBC);
        public const string IASCs_OcAttribute_NotFoundIC = nameof(IASCs_OcAttribute_NotFoundIC);
        public const string IASCs_OcAttribute_Water = nameof(IASCs_OcAttribute_Water);
        public const string IASCs_OcConnect = nameof(IASCs_OcConnect);
        public const string IASCs_OcConnect_CommError = nameof(IASCs_OcConnect_CommError);
        public const string IASCs_OcConnect_UnitLog = ":";
        public const string IASCs_OcConnect_UnitSep = ",";
        public const string IASCs_OcCtrlMode_CommError = nameof(IASCs_OcCtrlMode_CommError);
        public const string IASCs_OcCtrlMode_Get = nameof(IASCs_OcCtrlMode_Get) + " {0} {1}";
        public const string IASCs_OcCtrlMode_OtherSystem = nameof(IASCs_OcCtrlMode_OtherSystem);
        public const string IASCs_OcFanFix = nameof(IASCs_OcFanFix);
        public const string IASCs_OcFanFix_CommError = nameof(IASCs_OcFanFix_CommError);
        public const string IASCs_OcTH7_CommError = nameof(IASCs_OcTH7_CommError);
        public const string IASCs_OcTH7_Get = nameof(IASCs_OcTH7_Get);
        public const string IASCs_OcWait_Cycle = nameof(IASCs_OcWait_Cycle) + " {0}";
        public const string IASCs_StartMonitor = nameof(IASCs_StartMonitor);
        public const string IASCs_StartMonitor_Failure = nameof(IASCs_StartMonitor_Failure);
        public const string IASCs_UnitAddress_Separator = ",";
        /// <summary>
        /// A unit line without a group; {1} is placed inside the brackets.
        /// </summary>
        public const string IASCs_UnitLog = "{0} [{1}] {2}";
    }
}
