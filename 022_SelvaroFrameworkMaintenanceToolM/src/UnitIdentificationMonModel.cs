/*
 * Two data holders with no logic: one for unit identification results (type code, software
 * versions, capacity, a spec number and a unit type string) and one for flags and counts saying
 * which functions a unit supports. Every member starts at its type's default: zero, false or null.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class UnitIdentifyMonResModel
    {
        public int TypeCode;
        public string SwVer;
        public string SubSwVer;
        public int Capacity;
        public int MSpec;

        public string UnitType;
    }
    /// <summary>
    /// Members are independent; nothing here ties ExpansionTypeCode to HasExpansionTypeCode, so a
    /// reader must check the flag itself.
    /// </summary>
    public class FunctionIdentifyMonResModel
    {
        public bool CanLumpMonitor { get; set; }
        public bool CanOCFunctionSetting { get; set; }
        public bool IsShowErrorSystem { get; set; }
        public bool IsShowNowErrorState { get; set; }
        public bool HasDateTimeData { get; set; }
        public bool CanPreErrorMonitorByMaintenanceCommand { get; set; }
        public int PreErrorDataCount { get; set; }
        public int ErrorHistoryDataCount { get; set; }
        public bool IsTrafficReductionCommandSupport { get; set; }
        public bool CanIdentificationIndividualResponse { get; set; }
        public bool CanOperationDataDownload { get; set; }
        public bool CanChillerFunctionSetting { get; set; }
        public bool HasExpansionTypeCode { get; set; }
        public bool IsNewChillerErrorHistory { get; set; }
        public int ExpansionTypeCode { get; set; }
        public bool CanCompMonitor { get; set; }
        public bool IsMultiplePreErrorData { get; set; }
        public bool HasUnitIdentificationFunction { get; set; }
    }
}
