/*
 * Collects unit information for bus addresses 1 to 100, either from cached attributes or by
 * polling. It sorts the units by attribute and kisyu codes and reads HB capacities, which select
 * one of two configuration files. It then runs a VirtualOcManager at a vacant address from 51 to
 * 100 using that file. While the virtual OC runs, the class tracks air-vent control requests from
 * the HB and answers status and DIP switch queries through the manager's UnitManager. A nested
 * timer-driven monitor writes one CSV row per polling cycle of the HB and HS units. Expected
 * order: CreateUnitInfoHBC/CreateUnitInfoIC, getCapacity, StartVirtualOC, StartStatusMonitoring,
 * then DisposeVirtualOC, which stops the monitor before the manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionManager;

using Selvaro.Framework.CommunicationEngine.Mnet;
using static Selvaro.Framework.LogManager;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Commissioning
{
    public partial class CommissioningHVRFR2Lib
    {
        /// <summary>
        /// Library that supplies cached unit attributes, the monitor manager and the main-thread
        /// culture; it is passed on to every CommandSender, VirtualOcManager and status monitor
        /// created here.
        /// </summary>
        private MainteToolNetLibrary m_mtLib;

        /// <summary>
        /// Starts with an empty handler so the delegate is never null when it is forwarded to the
        /// virtual OC manager in StartVirtualOC.
        /// </summary>
        public event Action<int?> OnErrorReceived = errorCode => { };

        /// <summary>
        /// The only two capacities that getConfigFilePath maps to a configuration file; any other
        /// capacity makes getCapacity return false.
        /// </summary>
        public const int VALID_CAPACITY1 = 350;
        public const int VALID_CAPACITY2 = 500;

        /// <summary>
        /// Set by StartVirtualOC and cleared by DisposeVirtualOC; the VOC query methods return
        /// defaults when it is null, except the status and DIP switch monitors, which dereference
        /// it directly.
        /// </summary>
        private VirtualOcManager m_vocMng;
        /// <summary>
        /// At most one monitor exists at a time; StartStatusMonitoring creates it only when this is
        /// null and StopStatusMonitoring resets it.
        /// </summary>
        private statusMonitor m_statusMonitor;

        /// <summary>
        /// 当該グループのユニット情報
        /// </summary>
        public Dictionary<int, UnitInfo> UnitInfoDict = new Dictionary<int, UnitInfo>();

        /// <summary>
        /// HSアドレスごとの設定容量
        /// </summary>
        public Dictionary<int, int> setHbToCapacityDict = new Dictionary<int, int>();

        public CommissioningHVRFR2Lib(MainteToolNetLibrary mtLib)
        {
            // Only stores the library; UnitInfoDict stays empty until one of the CreateUnitInfo
            // methods runs, and HbAddress, HsAddresses and GetVacantOcAddress depend on it being
            // filled.
            this.m_mtLib = mtLib;
        }

        /// <summary>
        /// 試運転対象HBのアドレス（最低1台ある前提＠異常時はException）
        /// </summary>
        public int HbAddress => this.UnitInfoDict.Values.First(x => x != null && this.IsTargetHB(x)).Address;

        public IEnumerable<int> HsAddresses
        {
            get
            {
                // ToArray takes a snapshot, so later changes to UnitInfoDict do not alter an
                // address list already handed out, for example the one passed to the status
                // monitor.
                return this.UnitInfoDict.Values.Where(x => x != null && this.IsTargetHS(x)).Select(x => x.Address).ToArray();
            }
        }

        /// <summary>
        /// VOCから監視するユニットアドレスのリスト
        /// </summary>
        public static IEnumerable<int> MonitorAddressListHBC
        {
            // Addresses 51 through 100 inclusive, because Range takes a start and a count; a new
            // array is built on every access.
            get
            {
                return Enumerable.Range(51, 50).ToArray();
            }
        }

        /// <summary>
        /// 当該グループのユニット情報作成
        /// </summary>
        /// <returns></returns>
        public bool CreateUnitInfoHBC(Func<UnitInfo, double, bool> monitorCallback)
        {
            // Each address is overwritten in UnitInfoDict, and a unit that does not answer is
            // stored as null rather than left out, so later lookups by address find a key.
            var adrs = MonitorAddressListHBC;
            int i = 0;
            foreach (var adr in adrs)
            {
                UnitInfoDict[adr] = this.CreateUnitInfo(adr);
                i++;
                // Progress is the fraction done so far: with 50 addresses the 25th call reports
                // 0.5 and the last reports 1.0. A false return from the callback stops the scan at
                // once, so later addresses keep whatever value they held before.
                if (!monitorCallback(UnitInfoDict[adr], (double)i / adrs.Count())) return false;
            }
            return true;
        }

        public static IEnumerable<int> MonitorAddressListIC
        {
            get
            {
                return Enumerable.Range(1, 50).ToArray();
            }
        }

        /// <summary>
        /// 当該グループのユニット情報作成
        /// </summary>
        /// <returns></returns>
        public bool CreateUnitInfoIC(Func<UnitInfo, double, bool> monitorCallback)
        {
            // Same scan as CreateUnitInfoHBC over addresses 1 to 50, plus capacity and branch data
            // for units that IsIC accepts.
            var adrs = MonitorAddressListIC;
            int i = 0;
            foreach (var adr in adrs)
            {
                UnitInfoDict[adr] = this.CreateUnitInfo(adr);
                if (UnitInfoDict[adr] != null && this.IsIC(UnitInfoDict[adr])) this.CreateCapacityInfo(UnitInfoDict[adr]);
                i++;
                if (!monitorCallback(UnitInfoDict[adr], (double)i / adrs.Count())) return false;
            }
            return true;
        }

        /// <summary>
        /// ユニット情報作成（型式コードのみ）
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private UnitInfo CreateUnitInfo(int a)
        {
            // The indexer requires the library to hold an attribute entry for every scanned
            // address. A searched entry is reused and avoids a bus round trip.
            UnitAttribute unitAtr = this.m_mtLib.UnitAttributeInfo[a];
            if (unitAtr.IsSearched) return new UnitInfo(a, unitAtr.AttributeCode, unitAtr.KisyuCode, unitAtr.SpecVersion);

            CommandSender.CommandSender commandSender = new CommandSender.CommandSender(this.m_mtLib);
            UnitAtrInfo res;
            var rt = commandSender.MonitorUnitAttribute(a, out res);
            // Only an OK analyzer result yields a UnitInfo; any other result makes this return
            // null, which callers treat as an absent unit.
            if (rt == MnetCommandAnalyzerResult.OK) return new UnitInfo(a, res.AttributeCode, res.KisyuCode, res.SpecVersion);

            return null;
        }

        /// <summary>
        /// 容量とBranchNo作成
        /// </summary>
        /// <param name="unitInfo"></param>
        private void CreateCapacityInfo(UnitInfo unitInfo)
        {
            // Cached IC attributes are preferred; otherwise capacity and branch number are polled
            // separately.
            UnitAttribute unit = this.m_mtLib.UnitAttributeInfo[unitInfo.Address];
            if (unit.IsSearched && unit is UnitAttributeIC)
            {
                // A cached value of 999 is replaced by capacity 0 and branch 1, the same defaults
                // used when a poll fails below, so both paths give the same fallback.
                unitInfo.Capacity = (unit as UnitAttributeIC).Capacity == 999 ? 0 : (unit as UnitAttributeIC).Capacity;
                unitInfo.BranchNo = (unit as UnitAttributeIC).BranchNo == 999 ? 1 : (unit as UnitAttributeIC).BranchNo;
            }
            else
            {
                var comSender = new CommandSender.CommandSender(this.m_mtLib);
                int capacity;
                // A failed capacity poll does not abort the branch poll; each value falls back on
                // its own.
                if (!comSender.MonitorCapacity(unitInfo.Address, out capacity)) capacity = 0;
                int branchNo;
                if (!comSender.MonitorBranchNo(unitInfo.Address, out branchNo)) branchNo = 1;

                unitInfo.Capacity = capacity;
                unitInfo.BranchNo = branchNo;
            }
        }

        /// <summary>
        /// 新型HBの存在チェック
        /// </summary>
        /// <param name="unitInfoList"></param>
        /// <returns></returns>
        public bool? CheckExistsNewHB(IEnumerable<UnitInfo> unitInfoList)
        {
            // Starts at false, so a list with no qualifying units, or an empty list, returns
            // false. It becomes true once any unit confirms and never reverts.
            bool? rt = false;
            foreach (var unitInfo in unitInfoList.Where(x => x != null))
            {
                bool? isNewHB;
                // Only units with attribute code 167 or 168 that are not the old kisyu codes
                // tested by IsOldHB/IsOldHS are queried.
                if (unitInfo.AttributeCode == 167 || unitInfo.AttributeCode == 168)
                {
                    if (!this.IsOldHB(unitInfo) && !this.IsOldHS(unitInfo))
                    {
                        isNewHB = this.CheckExistsUnitToSmartServer(unitInfo.Address);
                        // One failed query makes the whole check return null at once; units after
                        // it are not queried.
                        if (isNewHB == null) return null;

                        if (isNewHB == true) rt = true;
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Tri-state result: null when the reply is missing or of an unexpected command type, false
        /// when the second OP byte equals the not-exist constant, and true for any other OP value.
        /// </summary>
        private bool? CheckExistsUnitToSmartServer(int ohpAddress)
        {
            var res = this.m_mtLib.MonManager.Polling(MnetSendCommands.BralefenCommand81, ohpAddress);
            if (!MnetCommandsAnalyzer.IsExpectedCommand(res, MnetRecieveCommands.MtCommandMon)) return null;
            var mnetCommand = new MnetCommand(res);
            if (mnetCommand.OP[1] == MT_SERVERLESS_MON_SMARTHEAT_NOT_EXIST) return false;
            return true;
        }

        /// <summary>
        /// 容量と台数のチェック
        /// </summary>
        /// <param name="unitInfoList"></param>
        /// <returns></returns>
        public bool? getCapacity(IEnumerable<UnitInfo> unitInfoList)
        {
            // Queries each non-old unit with attribute code 167 and records its identified
            // capacity by address. The first failed query returns null, but entries stored before
            // it stay in setHbToCapacityDict.
            foreach (var unitInfo in unitInfoList.Where(x => x != null))
            {
                if (unitInfo.AttributeCode == 167 && !this.IsOldHB(unitInfo))
                {
                    UnitIdentifyMonResModel resModel;
                    if (!new CommandSender.CommandSender(this.m_mtLib).MonitorUnitIdentify(unitInfo.Address, out resModel)) return null;
                    this.setHbToCapacityDict[unitInfo.Address] = resModel.Capacity;
                }
            }

            // True only when every recorded capacity is 350 or 500. Entries from earlier calls are
            // never cleared and count too, and an empty dictionary gives true because All is
            // vacuously satisfied.
            return this.setHbToCapacityDict.Values.All(x => this.getConfigFilePath(x) != null);
        }

        /// <summary>
        /// ICごとに接続するHSアドレスを計算して返す
        /// ICのアドレス, Branch No, HSアドレスの順
        /// </summary>
        /// <param name="icUnitList"></param>
        /// <param name="hsAddresses"></param>
        /// <returns></returns>
        private Dictionary<int, Dictionary<int, List<int>>> GetIcToHsAddressDictionary(IEnumerable<UnitInfo> icUnitList, IEnumerable<int> hsAddresses)
        {
            // Builds a map from HS address to branch number to the IC addresses on that branch.
            var rt = new Dictionary<int, Dictionary<int, List<int>>>();
            var targetbusHSAddresses = hsAddresses.OrderBy(x => x).ToList();
            // Every address passed in must be a key of UnitInfoDict with a non-null value, since
            // the indexer and property reads run on each one. Addresses for which
            // IsHbcVerticalSeparate is true take no ICs.
            targetbusHSAddresses.RemoveAll(hsAddr => UnitAttribute.IsHbcVerticalSeparate(this.UnitInfoDict[hsAddr].AttributeCode, this.UnitInfoDict[hsAddr].KisyuCode, this.UnitInfoDict[hsAddr].SpecVersion));

            int lastHsAddr = 0;
            foreach (var icUnit in icUnitList)
            {
                // Because the list is sorted, Last gives the highest HS address not above IC
                // address + 50. With HS addresses 51, 53 and 55, an IC at 2 (limit 52) goes to 51
                // and an IC at 4 (limit 54) goes to 53.
                var matchAdrs = targetbusHSAddresses.Where(adr => adr <= icUnit.Address + 50);
                if (matchAdrs.Any()) lastHsAddr = matchAdrs.Last();
                else lastHsAddr = targetbusHSAddresses.FirstOrDefault();

                // If no HS address is low enough, the IC falls back to the lowest address, or to
                // key 0 when every address was removed. ICs sharing an HS and branch number end up
                // in one list.
                if (!rt.ContainsKey(lastHsAddr)) rt[lastHsAddr] = new Dictionary<int, List<int>>();
                if (!rt[lastHsAddr].ContainsKey(icUnit.BranchNo)) rt[lastHsAddr][icUnit.BranchNo] = new List<int>();
                rt[lastHsAddr][icUnit.BranchNo].Add(icUnit.Address);
            }

            return rt;
        }

        /// <summary>
        /// 2ポートのICを一つと計算するため台数を差し引く
        /// </summary>
        /// <returns></returns>
        public int GetHbsToIcPortCount()
        {
            // Result = number of ICs + number of ICs with capacity 17 or more − number of (HS,
            // branch) groups holding two or more ICs. For example, three ICs with capacities 10,
            // 20 and 25, two of them on the same branch, give 3 + 2 − 1 = 4.
            int twoPortICCount = 0;
            int onePortICCount = 0;
            int twoPortICPortCount = 0;
            
            var icList = this.UnitInfoDict.Values.Where(u => u != null)
                                                 .Where(this.IsIC)
                                                 .ToArray();

            twoPortICCount = icList.Count();
            onePortICCount = icList.Where((unit) => (unit.Capacity >= 17)).Count();

            // The HB address is listed first, ahead of the HS addresses, so ICs can also be
            // matched to the HB. HbAddress throws if UnitInfoDict holds no target HB.
            var l = new List<int> { this.HbAddress };
            var icAdrs = l.Concat(this.HsAddresses);

            var icToHSAddrDict = this.GetIcToHsAddressDictionary(icList, icAdrs);

            foreach (var branchDict in icToHSAddrDict.Values)
            {
                foreach (var kv in branchDict)
                {
                    if (kv.Value.Count >= 2)
                    {
                        twoPortICPortCount += 1;
                    }
                }
            }

            return twoPortICCount + onePortICCount - twoPortICPortCount;
        }
        
        /// <summary>
        /// Converts a port count into an air-bleed time in seconds; portCount * 10 / 2 is integer
        /// arithmetic and equals portCount * 5.
        /// </summary>
        public int GetScheduledTimeToAirBleed(int portCount)
        {
            // Examples: 3 ports give 40 + 15 = 55, rounded up to 60. 0 ports give 40, raised to
            // the floor of 50. 60 ports give 340, cut to 290.
            double scheduledTime = 40 + (portCount * 10 / 2);

            // 10秒単位に切り上げる
            scheduledTime = Math.Ceiling(scheduledTime / 10) * 10;

            // 50秒以上290秒以下とする
            if (scheduledTime < 50) scheduledTime = 50;
            if (scheduledTime > 290) scheduledTime = 290;
            
            return (int)scheduledTime;
        }
        /// <summary>
        /// 試運転対象のHBユニットか
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        public bool IsTargetHB(UnitInfo unitInfo)
        {
            // Only kisyu code 4 counts as a target HB, while IsOldHB covers codes below 4, so a
            // unit with code 167 and kisyu above 4 is neither.
            return unitInfo.AttributeCode == 167 && unitInfo.KisyuCode == 4;
        }

        /// <summary>
        /// 試運転対象のHSユニットか
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        public bool IsTargetHS(UnitInfo unitInfo)
        {
            // Target HS units have kisyu code 5; codes below 5 are old per IsOldHS, and codes
            // above 5 fall in neither group.
            return unitInfo.AttributeCode == 168 && (unitInfo.KisyuCode == 5);
        }

        /// <summary>
        /// 旧型式のHBユニットか
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        public bool IsOldHB(UnitInfo unitInfo)
        {
            return unitInfo.AttributeCode == 167 && unitInfo.KisyuCode < 4;
        }

        /// <summary>
        /// 旧型式のHSユニットか
        /// </summary>
        /// <param name="unitInfo"></param>
        /// <returns></returns>
        public bool IsOldHS(UnitInfo unitInfo)
        {
            return unitInfo.AttributeCode == 168 && unitInfo.KisyuCode < 5;
        }

        /// <summary>
        /// True for any unit whose attribute code is neither 167 nor 168, IC units included.
        /// </summary>
        public bool IsOtherUnit(UnitInfo unitInfo)
        {
            return unitInfo.AttributeCode != 167 && unitInfo.AttributeCode != 168;
        }

        public bool IsIC(UnitInfo unitInfo)
        {
            return unitInfo.AttributeCode == 128;
        }

        /// <summary>
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public string getConfigFilePath(int capacity)
        {
            // Each path joins the application path, a per-capacity folder constant and a file-name
            // constant. Any capacity other than the two valid ones gives null.
            switch (capacity)
            {
                case VALID_CAPACITY1:
                    return System.IO.Path.Combine(System.IO.Path.Combine(BralefenCommon.ApplicationPath, PATH_CONFIG_FILE1), FILE_CONFIG_FILE_350);
                case VALID_CAPACITY2:
                    return System.IO.Path.Combine(System.IO.Path.Combine(BralefenCommon.ApplicationPath, PATH_CONFIG_FILE2), FILE_CONFIG_FILE_500);
            }
            return null;
        }

        /// <summary>
        /// Written only by the Mnet handler below: true after an air-vent start request, false
        /// after a stop request. It keeps its last value across StopVirtualOC and DisposeVirtualOC.
        /// </summary>
        public bool CommissioningControlStatus
        {
            private set;
            get;
        }

        /// <summary>
        /// Returns the lowest address from 51 to 100 whose entry is null, meaning no unit answered
        /// there. Every address in that range must already be a key of UnitInfoDict, which
        /// CreateUnitInfoHBC provides when it runs to completion.
        /// </summary>
        public int? GetVacantOcAddress()
        {
            var vocAddrs = Enumerable.Range(51, 50).Where(x => this.UnitInfoDict[x] == null);
            if (!vocAddrs.Any()) return null;
            return vocAddrs.First();
        }

        /// <summary>
        /// Needs getCapacity to have stored an entry for the current HbAddress, or the indexer
        /// throws; a capacity other than 350 or 500 sends a null path to Start.
        /// </summary>
        public void StartVirtualOC(int ocAddress, Action startupCompletedCallback, Action startupTimedOutCallback)
        {
            string configFilePath = this.getConfigFilePath(this.setHbToCapacityDict[this.HbAddress]);
            var vocMng = new VirtualOcManager(this.m_mtLib);
            // Inside the declaring class this reads the current delegate, so only handlers
            // subscribed to OnErrorReceived before this call are forwarded to the manager.
            vocMng.OnErrorCodeReceived += this.OnErrorReceived;
            vocMng.OnMNetCommunication += this.m_vocMng_OnMNetCommunication;
            vocMng.Start(configFilePath, ocAddress, startupCompletedCallback, startupTimedOutCallback);
            // The manager is stored only after Start returns; the query and stop methods see it
            // from then on.
            this.m_vocMng = vocMng;
        }

        private void m_vocMng_OnMNetCommunication(object sender, UnitControlNotifyCommandEventArg e)
        {
            // Reacts only to air-vent control requests sent from the HB to the virtual OC's own
            // address; frames between other units are ignored.
            if (e.Frame.Sa == this.HbAddress && e.Frame.Da == this.m_vocMng.OcAddress &&
                MnetCommandsAnalyzer.IsExpectedCommand(e.Frame.Command.ToString(), MnetSendCommands.AirVentCtrlReq))
            {
                bool? isStart;
                MnetCommandsAnalyzer.AirVentControlReq(e.Frame.Command.ToString(), out isStart);
                // A request that parses to null leaves CommissioningControlStatus unchanged.
                if (isStart == true)
                {
                    this.CommissioningControlStatus = true;
                }
                else if (isStart == false)
                {
                    this.CommissioningControlStatus = false;
                }
            }
        }

        /// <summary>
        /// Stops the virtual OC but keeps the manager, so its error state and 7-segment display
        /// remain readable until DisposeVirtualOC.
        /// </summary>
        public void StopVirtualOC()
        {
            if (this.m_vocMng != null)
            {
                this.m_vocMng.StopVirtualOC();
            }
        }

        /// <summary>
        /// Status monitoring is stopped first because its timer polls through this manager's
        /// UnitManager. The field is cleared last, so a second call returns at once.
        /// </summary>
        public void DisposeVirtualOC()
        {
            if (this.m_vocMng == null) return;
            this.StopStatusMonitoring();
            this.StopVirtualOC();
            this.m_vocMng.DisposeVirtualOC();
            this.m_vocMng = null;
        }

        /// <summary>
        /// Gives false, null and an empty string respectively when no manager exists, instead of
        /// throwing.
        /// </summary>
        public bool isErrorCodeReportRecieved()
        {
            if (this.m_vocMng == null) return false;
            return this.m_vocMng.IsErroCodeReportRecieved;
        }

        public int? GetLastErrorCode()
        {
            if (this.m_vocMng == null) return null;
            return this.m_vocMng.LastErrorCode;
        }

        public string GetVirtualOC7SegDisplay()
        {
            if (this.m_vocMng == null) return "";
            return this.m_vocMng.Get7SegDisplay();
        }

        /// <summary>
        /// Requires a started virtual OC, because m_vocMng is dereferenced without a null check.
        /// </summary>
        public bool MonitorCommissioningStatusHBViaVoc(out bool? isCompleted, out bool? isAirvent)
        {
            return this.MonitorCommissioningStatusViaVoc(this.HbAddress, out isCompleted, out isAirvent);
        }

        /// <summary>
        /// Both outputs stay null and the result is false when the unit does not answer. When it
        /// does answer, the result is true only if the analyzer reports OK; the outputs then hold
        /// whatever the analyzer set.
        /// </summary>
        public bool MonitorCommissioningStatusViaVoc(int address, out bool? isCompleted, out bool? isAirvent)
        {
            isCompleted = null;
            isAirvent = null;

            var res = this.m_vocMng.UnitManager.Poll(address, MnetSendCommands.OperationStatusOCMon);
            if (!res.Any()) return false;

            return MnetCommandsAnalyzer.BralefenCommand80ResHBC(res.First(), out isCompleted, out isAirvent) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// Returns a DipSw with both switches false unless a reply arrives and parses as OK. Switch
        /// matrix cell [1,0] maps to SW2_1 and cell [1,2] to SW2_3.
        /// </summary>
        public DipSw MonitorDipSwHBViaVoc()
        {
            DipSw dipSw = new DipSw();

            var command = MnetCommandsGenerator.SwitchMonitor(this.HbAddress);
            var res = this.m_vocMng.UnitManager.Poll(this.HbAddress, command.RequestCommand);
            if (res.Any())
            {
                MonitorDipSwitchModel switchModel = new MonitorDipSwitchModel(BoardKind.Hydro_MAIN);
                if (MnetCommandsAnalyzer.DipSwitchHydroMonRes(res.First(), ref switchModel.SwitchValue) == MnetCommandAnalyzerResult.OK)
                {
                    dipSw.SW2_1 = switchModel.SwitchValue[1, 0];
                    dipSw.SW2_3 = switchModel.SwitchValue[1, 2];
                }
            }
            return dipSw;
        }

        /// <summary>
        /// The HB and HS addresses are copied into the monitor when it is created, so units found
        /// after this call are not logged until monitoring is restarted.
        /// </summary>
        public void StartStatusMonitoring()
        {
            if (this.m_statusMonitor == null)
            {
                this.m_statusMonitor = new statusMonitor(this.m_mtLib, this.m_vocMng, this.HbAddress, this.HsAddresses);
                this.m_statusMonitor.Start();
            }
        }

        /// <summary>
        /// Stopping disposes the timer and closes the CSV file, and clearing the field allows a
        /// later StartStatusMonitoring to create a fresh log.
        /// </summary>
        public void StopStatusMonitoring()
        {
            if (this.m_statusMonitor != null)
            {
                this.m_statusMonitor.Stop();
                this.m_statusMonitor = null;
            }
        }

        /// <summary>
        /// Holds only the two switch bits read by MonitorDipSwHBViaVoc; both default to false.
        /// </summary>
        public class DipSw
        {
            public bool SW2_1 = false;
            public bool SW2_3 = false;
        }

        /// <summary>
        /// あるアドレスの1ユニットの情報
        /// </summary>
        public class UnitInfo
        {
            /// <summary>
            /// Address, attribute and kisyu codes are fixed at construction. Capacity and BranchNo
            /// stay 0 unless CreateCapacityInfo fills them for IC units.
            /// </summary>
            public int Address { get; private set; }
            public int AttributeCode { get; private set; }
            public int KisyuCode { get; private set; }
            public int SpecVersion { get; set; }
            public int Capacity { get; set; }
            public int BranchNo { get; set; }

            public UnitInfo(int adr, int atr, int kisyu, int specVer)
            {
                this.Address = adr;
                this.AttributeCode = atr;
                this.KisyuCode = kisyu;
                this.SpecVersion = specVer;
            }
        }

        #region private StatusMonitor

        /// <summary>
        /// Polls one address per timer tick and writes a CSV row once the last address of the
        /// HB-then-HS list has been polled.
        /// </summary>
        private class statusMonitor
        {
            private MainteToolNetLibrary m_mtLib;

            private VirtualOcManager m_vocMng;
            /// <summary>
            /// The HB address is always first and the HS addresses follow in the given order; the
            /// timer callback relies on the first and last positions to begin and finish a record.
            /// </summary>
            private List<int> m_addresses = new List<int>();
            private unitStatusCsv m_csv;

            private Timer m_statusMonitorTimer;
            private bool m_isTimerDisposed;
            /// <summary>
            /// Shared by Stop and the timer callback, so a tick never runs while the timer is being
            /// disposed.
            /// </summary>
            private object m_timLock = new object();

            private unitStatusCsv.csvRecord m_csvRecord;
            private int m_counter;

            public statusMonitor(MainteToolNetLibrary mtLib, VirtualOcManager vocMng, int hbAddress, IEnumerable<int> hsAddresses)
            {
                this.m_mtLib = mtLib;
                this.m_vocMng = vocMng;

                this.m_addresses.Add(hbAddress);
                this.m_addresses.AddRange(hsAddresses);

                // The CSV writer receives the same addresses, so its header columns line up with
                // the data appended per record.
                this.m_csv = new unitStatusCsv(this.m_mtLib, hbAddress, hsAddresses);
            }

            public void Start()
            {
                this.m_csv.CreateCsvFile();
                // The first tick runs immediately and later ones follow every 60 seconds. The file
                // must be created before the timer starts, or the first records would be dropped.
                this.m_statusMonitorTimer = new Timer(this.StatusMonitorTimerDelegate, null, 0, 60 * 1000);
            }

            public void Stop()
            {
                lock (this.m_timLock)
                {
                    // The timer is disabled and disposed under the lock, and the flag is set so
                    // any callback already queued returns without polling.
                    this.m_statusMonitorTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                    this.m_statusMonitorTimer.Dispose();
                    this.m_isTimerDisposed = true;
                }
                // Closed outside the timer lock; AppendToFile then returns early because the
                // writer is null.
                this.m_csv.Close();
            }

            private void StatusMonitorTimerDelegate(Object state)
            {
                lock (this.m_timLock)
                {
                    if (this.m_isTimerDisposed) return;   // 停止中はスキップ
                    // Timer callbacks run on thread-pool threads, so the main thread's culture is
                    // copied on each tick to keep date and number formatting consistent.
                    Thread.CurrentThread.CurrentCulture = this.m_mtLib.MainThreadCulture;
                    Thread.CurrentThread.CurrentUICulture = this.m_mtLib.MainThreadCulture;
                    
                    if (this.m_csvRecord == null) this.m_csvRecord = new unitStatusCsv.csvRecord();

                    // Ticks past the last address do nothing, which pads short lists to a
                    // five-tick cycle.
                    if (this.m_counter < this.m_addresses.Count)
                    {
                        int address = this.m_addresses[this.m_counter];
                        var vbValues = this.StatusMonitorIcHsUnit(address);

                        // The HB tick starts the record: it stamps the time, stores the HB values
                        // and reads the error history, which is read only for the HB.
                        if (this.m_addresses.First() == address)
                        {
                            this.m_csvRecord.Time = DateTime.Now;
                            this.m_csvRecord.HbData = vbValues;
                            this.StatusMonitorIcHsUnitError(address, this.m_csvRecord);
                        }
                        else
                        {
                            this.m_csvRecord.HsDataList.Add(vbValues);
                        }

                        // With no HS units the HB is both first and last, so the record is written
                        // on the same tick it starts.
                        if (address == this.m_addresses.Last())
                        {
                            this.m_csv.Append(this.m_csvRecord);
                        }
                    }
                    this.m_counter++;
                    // A cycle lasts at least five ticks. With the HB and two HS units, ticks 0 to
                    // 2 poll, ticks 3 and 4 are idle and one row is written every five minutes;
                    // with seven addresses a row is written every seven minutes.
                    var loopCount = this.m_addresses.Count > 5 ? this.m_addresses.Count : 5;
                    if (this.m_counter >= loopCount)
                    {
                        this.m_counter = 0;
                        // Clearing the record makes the next tick start a new one, so HS values
                        // from different cycles never mix.
                        this.m_csvRecord = null;
                    }
                }
            }

            /// <summary>
            /// Runs three polls in sequence and appends each parsed list, so VB3Values holds the
            /// three results in command order. FirstOrDefault passes null to the analyzer when the
            /// unit does not reply.
            /// </summary>
            private unitStatusCsv.vbValues StatusMonitorIcHsUnit(int address)
            {
                unitStatusCsv.vbValues rt = new unitStatusCsv.vbValues();

                List<int?> vb3Values;

                MnetCommandsAnalyzer.BralefenCommand94ResHBC(this.m_vocMng.UnitManager.Poll(address, MnetSendCommands.BralefenCommand94).FirstOrDefault(), out vb3Values);
                rt.VB3Values.AddRange(vb3Values);

                MnetCommandsAnalyzer.BralefenCommand95ResHBC(this.m_vocMng.UnitManager.Poll(address, MnetSendCommands.BralefenCommand95).FirstOrDefault(), out vb3Values);
                rt.VB3Values.AddRange(vb3Values);

                MnetCommandsAnalyzer.BralefenCommand96ResHBC(this.m_vocMng.UnitManager.Poll(address, MnetSendCommands.BralefenCommand96).FirstOrDefault(), out vb3Values);
                rt.VB3Values.AddRange(vb3Values);

                return rt;
            }

            private void StatusMonitorIcHsUnitError(int address, unitStatusCsv.csvRecord csvRec)
            {
                MnetCommandsAnalyzer.ErrorCodeMonModel errModel;

                var commandSet = MnetCommandsGenerator.ErrorHistoryMonReq(address);

                MnetCommandsAnalyzer.ErrorCodeMonitorRes(
                    this.m_vocMng.UnitManager.Poll(address, commandSet.RequestCommand).FirstOrDefault(),
                    out errModel);
                // The error fields are left at null when no model is parsed, and the CSV row then
                // shows blank error columns.
                if (errModel != null)
                {
                    csvRec.ErrorAddress = errModel.Address;
                    csvRec.ErrorCode = errModel.ErrorCodeAsHex;
                    csvRec.ErrorDetail = errModel.Detail;
                    csvRec.NowErrorState = errModel.NowErrorState;
                }
            }
        }
        #endregion

        #region csv

        /// <summary>
        /// Writes the commissioning log: one header line, then one line per record, through a
        /// single StreamWriter guarded by m_writerLock.
        /// </summary>
        private class unitStatusCsv
        {
            public int HbAddress;
            public IEnumerable<int> HsAddresses;

            private PatternTbl[] m_ptnTbl;
            private TrsDispDataMethod m_trsDspData;
            private string m_filePath;
            private StreamWriter m_csvWriter;
            private object m_writerLock = new object();

            public unitStatusCsv(MainteToolNetLibrary mtLib, int hbAddr, IEnumerable<int> hsAddrs)
            {
                this.HbAddress = hbAddr;
                // Copies the HS addresses so that later changes to the caller's sequence cannot
                // shift the header columns.
                this.HsAddresses = new List<int>(hsAddrs);

                this.m_trsDspData = new TrsDispDataMethod(mtLib.ValueDispType);
                // Loads the pattern table for the current operational mode; ParseVbValues later
                // takes the value conversion pattern from entry 14.
                this.m_ptnTbl = mtLib.MonDataFile.LoadPatternTable((Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary.Edition)Behavior.IFunctionDriveMonitor.GetOperationalMode());
            }

            public void CreateCsvFile()
            {
                // The file name comes from the current time. OpenOrCreate with FileShare.Read lets
                // other programs read the log while it is being written.
                this.m_filePath = Path.Combine(Path.Combine(BralefenCommon.ApplicationPath, PATH_COMMISSIONING_LOG), DateTime.Now.ToString(FORMAT_DATETIME_FILENAME) + EXTENSION_CSV);

                Directory.CreateDirectory(Path.GetDirectoryName(this.m_filePath));
                lock (this.m_writerLock)
                {
                    // Text is written in Shift_JIS. The header is flushed at once, so the file
                    // holds at least the header even if no record is ever written.
                    this.m_csvWriter = new StreamWriter(File.Open(this.m_filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read), Encoding.GetEncoding("Shift_JIS"));
                    this.WriteHeadersToCsv(this.m_csvWriter);
                    this.m_csvWriter.Flush();
                }
            }
            
            public void Close()
            {
                lock (this.m_writerLock)
                {
                    // Idempotent: once the writer is null, repeated calls and later appends do
                    // nothing.
                    if (this.m_csvWriter == null) return;
                    this.m_csvWriter.Dispose();
                    this.m_csvWriter = null;
                }
            }

            /// <summary>
            /// The path argument is not used for opening; records go to the writer opened in
            /// CreateCsvFile.
            /// </summary>
            public void Append(csvRecord record)
            {
                this.AppendToFile(this.m_filePath, record);
            }

            private void WriteHeadersToCsv(StreamWriter writer)
            {
                // A fresh vbValues instance is used only to read the fixed column count per unit.
                var vb = new vbValues();

                List<string> rt = new List<string>();
                rt.Add(CSV_HEADER_TIME1);
                rt.Add(CSV_HEADER_TIME);
                rt.Add(CSV_HEADER_ERROR_CODE);
                rt.Add(CSV_HEADER_ERROR_DETAIL);
                rt.Add(CSV_HEADER_ERROR_ADDRESS);

                // Each unit takes a label cell followed by VB3ValuesCount − 1 = 15 empty cells,
                // giving 16 columns per unit. With an HB and two HS units the header has 5 + 48 =
                // 53 columns.
                rt.Add($"{MT_COMMISSIONING_TXT_8}{this.HbAddress.ToString(FORMAT_ADDRESS)}");
                // The array holds null strings, and String.Join writes them as empty fields.
                rt.AddRange(new string[vb.VB3ValuesCount - 1]);

                foreach (var hsaddr in this.HsAddresses)
                {
                    rt.Add($"{MT_COMMISSIONING_TXT_9}{hsaddr.ToString(FORMAT_ADDRESS)}");
                    rt.AddRange(new string[vb.VB3ValuesCount - 1]);
                }

                writer.WriteLine(String.Join(COMMA, rt.ToArray()));
            }

            private void AppendToFile(String path, csvRecord record)
            {
                lock (this.m_writerLock)
                {
                    if (this.m_csvWriter == null) return;

                    // Seeking to the end before each record keeps appends after the existing
                    // content.
                    this.m_csvWriter.BaseStream.Seek(0, SeekOrigin.End);
                    this.AppendToFile(this.m_csvWriter, record);
                    // Flushing after every record keeps the file readable while monitoring
                    // continues.
                    this.m_csvWriter.Flush();
                }
            }

            private void AppendToFile(StreamWriter writer, csvRecord record)
            {
                List<string> rt = new List<string>();
                // The first two columns format the same timestamp in two formats, matching the two
                // time headers.
                rt.Add(record.Time.ToString(Properties.Resources.TextConvert_016));
                rt.Add(record.Time.ToString(FORMAT_DATETIME2));

                // Error columns are filled only while the unit reports an active error; a null or
                // false state writes three blanks, so the columns stay aligned.
                if (record.NowErrorState == true)
                {
                    rt.Add(record.ErrorCode.HasValue ? record.ErrorCode.Value.ToString(FORMAT_HEX4) : "");
                    // For a null int?, ToString returns an empty string, so a missing detail or
                    // address gives an empty cell.
                    rt.Add(record.ErrorDetail.ToString());
                    rt.Add(record.ErrorAddress.ToString());
                }
                else
                {
                    var a = new List<string> { "", "", "" };
                    rt.AddRange(a);
                }

                // Units are written in the same order as the header: the HB first, then HS data in
                // the order the monitor polled them.
                rt.AddRange(this.ParseVbValues(record.HbData));
                foreach (var data in record.HsDataList)
                {
                    rt.AddRange(this.ParseVbValues(data));
                }

                writer.WriteLine(String.Join(COMMA, rt.ToArray()));
            }

            private IEnumerable<string> ParseVbValues(vbValues vbValue)
            {
                List<string> rt = new List<string>();
                // Always emits exactly VB3ValuesCount cells. Missing or null entries become empty
                // cells, and values past index 15 are ignored.
                for (int i = 0; i < vbValue.VB3ValuesCount; i++)
                {
                    // Reset on every iteration because TrsDispData may change it through ref.
                    var vbIsCXUnit = true;
                    if (i < vbValue.VB3Values.Count && vbValue.VB3Values[i] != null)
                    {
                        string vbString = "";
                        try
                        {
                            vbString = this.m_trsDspData.TrsDispData(
                                vbValue.VB3Values[i].Value.ToString(FORMAT_INT),
                                this.m_ptnTbl[14].TrsPtn, ref vbIsCXUnit);
                        }
                        catch
                        {
                        }
                        rt.Add(vbString);
                    }
                    else
                    {
                        rt.Add("");
                    }
                }

                return rt;
            }

            /// <summary>
            /// One CSV row: the timestamp and error fields come from the HB tick, and HsDataList
            /// grows by one entry per HS tick.
            /// </summary>
            public class csvRecord
            {
                public DateTime Time;
                public int? ErrorCode;
                public int? ErrorDetail;
                public int? ErrorAddress;
                public bool? NowErrorState;

                public vbValues HbData;
                public List<vbValues> HsDataList = new List<vbValues>();
            }

            public class vbValues
            {
                /// <summary>
                /// Fixed at 16 columns per unit for both the header and the data rows; the list
                /// itself can hold more values after the three polls.
                /// </summary>
                public readonly int VB3ValuesCount = 16;
                public List<int?> VB3Values = new List<int?>();
            }
        }
        #endregion
    }
}
