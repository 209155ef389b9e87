/*
 * Holds the state of an indoor-unit fault diagnosis run, with per-OC records carrying their indoor
 * units, groups and stop or wait status, all collected in one diagnosticsData. The target OCs, the
 * indoors whose ErrorStatus is None and the ungrouped indoors are lazy queries. They are
 * recomputed on each enumeration, so they follow later changes to status, error state or groups.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    public class diagnosticsData
    {
        public bool CompleteFlg;
        public IEnumerable<diagOcInfo> OcInfos { get; set; }
        public IEnumerable<indoorGroupInfo> GroupInfos { get; set; }
        /// <summary>
        /// OcInfos is not set by the constructor, so it must be assigned before this is read; OCs
        /// whose status is stopped are left out.
        /// </summary>
        public IEnumerable<diagOcInfo> DiagTargetOcInfos { get { return OcInfos.Where(a => a.IsDiagTarget); } }
        public diagnosticsData()
        {
            this.CompleteFlg = false;
        }
    }

    public class diagOcInfo
    {
        public UnitAttributeOC Me { get; private set; }
        public IEnumerable<indoorInfo> AllIndoors { get; private set; }
        public IEnumerable<indoorInfo> TargetIndoors { get { return this.AllIndoors.Where(a => a.ErrorStatus == eDiagErrorStatusIndoor.None); } }
        public IEnumerable<indoorInfo> UngroupedIndoors { get { return this.AllIndoors.Where(i => { return !this.indoorGroupInfos.Any(g => g.TargetIndoors.Contains(i)); }); } }
        public eDiagMode DiagnosticsMode { get; set; }
        public diagStatus Status { get; private set; }
        public List<indoorGroupInfo> indoorGroupInfos { get; set; }
        public int MasterUnitAddr { get; set; }
        public bool IsDiagTarget { get { return !Status.IsStopped; } }
        public diagOcInfo(UnitAttributeOC oc, IEnumerable<UnitAttribute> allIcs)
        {
            Me = oc;
            // ToList builds the indoorInfo objects once, so every enumeration and the group
            // Contains checks see the same instances.
            this.AllIndoors = allIcs.Select(a => new indoorInfo(this.Me, a)).ToList();
            this.Status = new diagStatus();
            indoorGroupInfos = new List<indoorGroupInfo>();
            MasterUnitAddr = oc.Address;
        }
    }

    public class diagStatus
    {
        public const int WaitingStateFlg = (int)eState.CtrlModeStablizedWaiting_2;
        public const int StoppedStateFlg = (int)eState.AbortedCleaningMode;
        public eState State { get; set; }
        /// <summary>
        /// State is tested as bit flags, so any state with the AbortedCleaningMode bit set counts
        /// as stopped; the two int constants above expose the same two flag values.
        /// </summary>
        public bool IsStopped { get { return (State & eState.AbortedCleaningMode) != 0; } }
        public bool IsWaiting { get { return (State & eState.CtrlModeStablizedWaiting_2) != 0; } }
        public diagStatus() { State = eState.None; }
    }


}
