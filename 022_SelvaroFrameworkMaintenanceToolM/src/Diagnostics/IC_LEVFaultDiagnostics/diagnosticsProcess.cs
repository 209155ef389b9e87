/*
 * Runs a multi-step IC-LEV diagnosis over the units connected to chosen OC addresses, sending
 * commands to indoor units and reading their answers back from the operation monitor. The caller
 * builds diagnosticsData with CreateDiagnosticsData and then calls JudgeMode, JudgeGroup,
 * GroupingIndoor and DiagnoseLEV. Each step reads what the previous one filled in:
 * DiagnosticsMode, indoorGroupInfos and DiagGroup. Waits use the shared m_waitObj, which
 * monitor-cycle callbacks set, together with second counts from Parameter. Diagnosis 1 stores two
 * monitor snapshots in m_opeData_diag1, and diagnosis 2 compares against them. Monitor items that
 * are missing, blank or unparsable mark an indoor CommError, a status that later steps filter on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// jLEVfΉݒ菈N饌Xł
    /// </summary>
    public class diagnosticsProcess : AbsProcessBase
    {
        /// <summary>
        /// ^CݒXgiP`SOԁjso菟΂ԂnVMĂ܂B
        /// </summary>
        private Dictionary<int, sendData> m_sendDataTable;
        /// <summary>
        /// ݒxgi\-P`\-QjB
        /// </summary>
        private List<Dictionary<int, MonitorDispTbl[]>> m_opeData_diag1;
        /// <summary>
        /// Control modes, read from item 0x52 of the master unit, under which diagnosis may
        /// continue. CheckMA, WaitControlMode and doDiagnoseCommunicationMAIfNeeded all compare
        /// against this list, and a mode outside it aborts the OC.
        /// </summary>
        private eControlMode[] diagCtrlMode;

        /// <summary>
        /// kmXg
        /// </summary>
        /// <param name="lib">kmnWX</param>
        public diagnosticsProcess(MainteToolNetLibrary lib, OperationMonitorManager opeMonMng)
            : base(lib, opeMonMng)
        {
            // Preset drive state, mode and temperature for indoor addresses 1 to 50, sent by
            // offLocal before FollowupToIndoorGroup reads the units back. Every entry is a
            // different triple: 1–12 On/Cool, 13–24 On/Dry, 25–36 Off/Cool and 37–48 Off/Dry, each
            // stepping through 19 to 30, then 49 and 50 On/Auto at 19 and 20. Indoors at other
            // addresses get no command.
            m_sendDataTable = new Dictionary<int, sendData>()
            {
                {1, new sendData(eDriveState.On, eDriveMode.Cool, 19)},
                {2, new sendData(eDriveState.On, eDriveMode.Cool, 20)},
                {3, new sendData(eDriveState.On, eDriveMode.Cool, 21)},
                {4, new sendData(eDriveState.On, eDriveMode.Cool, 22)},
                {5, new sendData(eDriveState.On, eDriveMode.Cool, 23)},
                {6, new sendData(eDriveState.On, eDriveMode.Cool, 24)},
                {7, new sendData(eDriveState.On, eDriveMode.Cool, 25)},
                {8, new sendData(eDriveState.On, eDriveMode.Cool, 26)},
                {9, new sendData(eDriveState.On, eDriveMode.Cool, 27)},
                {10, new sendData(eDriveState.On, eDriveMode.Cool, 28)},
                {11, new sendData(eDriveState.On, eDriveMode.Cool, 29)},
                {12, new sendData(eDriveState.On, eDriveMode.Cool, 30)},
                {13, new sendData(eDriveState.On, eDriveMode.Dry, 19)},
                {14, new sendData(eDriveState.On, eDriveMode.Dry, 20)},
                {15, new sendData(eDriveState.On, eDriveMode.Dry, 21)},
                {16, new sendData(eDriveState.On, eDriveMode.Dry, 22)},
                {17, new sendData(eDriveState.On, eDriveMode.Dry, 23)},
                {18, new sendData(eDriveState.On, eDriveMode.Dry, 24)},
                {19, new sendData(eDriveState.On, eDriveMode.Dry, 25)},
                {20, new sendData(eDriveState.On, eDriveMode.Dry, 26)},
                {21, new sendData(eDriveState.On, eDriveMode.Dry, 27)},
                {22, new sendData(eDriveState.On, eDriveMode.Dry, 28)},
                {23, new sendData(eDriveState.On, eDriveMode.Dry, 29)},
                {24, new sendData(eDriveState.On, eDriveMode.Dry, 30)},
                {25, new sendData(eDriveState.Off, eDriveMode.Cool, 19)},
                {26, new sendData(eDriveState.Off, eDriveMode.Cool, 20)},
                {27, new sendData(eDriveState.Off, eDriveMode.Cool, 21)},
                {28, new sendData(eDriveState.Off, eDriveMode.Cool, 22)},
                {29, new sendData(eDriveState.Off, eDriveMode.Cool, 23)},
                {30, new sendData(eDriveState.Off, eDriveMode.Cool, 24)},
                {31, new sendData(eDriveState.Off, eDriveMode.Cool, 25)},
                {32, new sendData(eDriveState.Off, eDriveMode.Cool, 26)},
                {33, new sendData(eDriveState.Off, eDriveMode.Cool, 27)},
                {34, new sendData(eDriveState.Off, eDriveMode.Cool, 28)},
                {35, new sendData(eDriveState.Off, eDriveMode.Cool, 29)},
                {36, new sendData(eDriveState.Off, eDriveMode.Cool, 30)},
                {37, new sendData(eDriveState.Off, eDriveMode.Dry, 19)},
                {38, new sendData(eDriveState.Off, eDriveMode.Dry, 20)},
                {39, new sendData(eDriveState.Off, eDriveMode.Dry, 21)},
                {40, new sendData(eDriveState.Off, eDriveMode.Dry, 22)},
                {41, new sendData(eDriveState.Off, eDriveMode.Dry, 23)},
                {42, new sendData(eDriveState.Off, eDriveMode.Dry, 24)},
                {43, new sendData(eDriveState.Off, eDriveMode.Dry, 25)},
                {44, new sendData(eDriveState.Off, eDriveMode.Dry, 26)},
                {45, new sendData(eDriveState.Off, eDriveMode.Dry, 27)},
                {46, new sendData(eDriveState.Off, eDriveMode.Dry, 28)},
                {47, new sendData(eDriveState.Off, eDriveMode.Dry, 29)},
                {48, new sendData(eDriveState.Off, eDriveMode.Dry, 30)},
                {49, new sendData(eDriveState.On, eDriveMode.Auto, 19)},
                {50, new sendData(eDriveState.On, eDriveMode.Auto, 20)},
            };
            // Filled by doDiagnoseLevDiag1 with two whole-monitor snapshots: index 0 after the
            // stabilization wait and index 1 one cycle later. doDiagnoseLevDiag2 reads both
            // indexes as its diagnosis-1 baseline.
            m_opeData_diag1 = new List<Dictionary<int, MonitorDispTbl[]>>();
            diagCtrlMode = new eControlMode[]{
                eControlMode.Time,
                eControlMode.ThermoOn,
                eControlMode.SigmaQj,
                eControlMode.Oil_RH,
                eControlMode.Oil_RL,
                eControlMode.Oil_RL2,
                eControlMode.RefRec,
                eControlMode.CRefRec,
                eControlMode.HRefRec,
                eControlMode.UnifOil,
            };
        }

        /// <summary>
        /// OĈ݂H
        /// </summary>
        /// <param name="address">CAhX</param>
        /// <returns>ʂցitrue: OCB/false: s{ȊOj</returns>
        public bool IsTargetOc(int address)
        {
            // Looks the address up in UnitAttributeInfo and applies the static check below to that
            // attribute.
            return IsTargetOc(m_mtNetLibrary.UnitAttributeInfo[address]);
        }

        /// <summary>
        /// OĆݖ݂̂H
        /// </summary>
        /// <param name="ua">Unit</param>
        /// <returns>ʂցitrue: OCB/false: s{ȊOj</returns>
        public static bool IsTargetOc(UnitAttribute ua)
        {
            // Attributes that are not UnitAttributeOC give null from the as-cast and are never
            // targets.
            var oc = ua as UnitAttributeOC;
            if (oc == null) return false;

            // Only these four OC model codes qualify; for example KisyuCode 0xA7 returns true and
            // 0xA8 returns false.
            switch (oc.KisyuCode)
            {
                case 0xA2:
                case 0xA7:
                case 0xA9:
                case 0xB1:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ΏۓB̔ĎH
        /// </summary>
        public static bool IsTargetIndoorAttribute(int attributeCode)
        {
            // True only for attribute code 0x80; CreateDiagOcInfo keeps code 999 through a
            // separate test.
            return attributeCode == 0x80 ? true : false;
        }

        /// <summary>
        /// ΏۂȂB̔ĎH
        /// </summary>
        /// <param name="ua">Unit</param>
        /// <returns>ʂցitrue: Ώ/false: Ώ۔sj</returns>
        public static bool IsTargetIndoor(UnitAttribute ua)
        {
            // Units for which IsKimukoh holds are rejected before any code is checked.
            if (ua.IsKimukoh()) return false;

            int kisyu = ua.KisyuCode;
            // Requires attribute 0x80 and a kisyu code of 13, 14, 18, 19, 255 or anything from 88
            // to 111 inclusive; for example kisyu 100 passes and 112 fails.
            if (ua.AttributeCode == 0x80
                && (kisyu == 13
                || kisyu == 14
                || kisyu == 18
                || kisyu == 19
                || (88 <= kisyu && kisyu <= 111) || kisyu == 255))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ώۂ̔MuXi̐FΎj𔻒肷
        /// </summary>
        public static bool IsInvalidBC(UnitAttribute ua)
        {
            // IsTargetBC rejects only kisyu 6 among 0x84 units, so this is true exactly for an
            // 0x84 unit with KisyuCode 6. Any other attribute code gives false.
            return ua.AttributeCode == 0x84 && !IsTargetBC(ua);
        }

        /// <summary>
        /// ΏۂMuX𔻒肷B
        /// </summary>
        public static bool IsTargetBC(UnitAttribute ua)
        {
            if (ua.AttributeCode == 0x84 && ua.KisyuCode != 6) return true;
            return false;
        }

        /// <summary>
        /// OPEZCR܂ő
        /// </summary>
        public void WaitUntillNextCycle()
        {
            // act is declared before it is assigned so the lambda can remove itself from the cycle
            // callbacks after its first run, making the callback one-shot.
            Action act = null;
            act = new Action(() =>
                {
                    m_waitObj.Set();
                    m_opeMonManager.RemoveMoniorCycleCallback(act);
                });
            // Blocks until the next monitor cycle runs the callback and sets m_waitObj. The Reset
            // afterwards rearms the shared wait object, because the other waits in this class
            // reuse it.
            m_opeMonManager.AddMoniorCycleCallback(act);
            m_waitObj.WaitOne();
            m_waitObj.Reset();
        }

        /// <summary>
        /// OCɂ胂f肷
        /// </summary>
        public static bool judgeOcModel(int modelCode)
        {
            // Models 167 and 177 take their diagnosis mode from the indoor drive-mode vote in
            // JudgeMode; all other models use the temperature thresholds.
            if (modelCode == 167 || modelCode == 177) return true;
            else return false;
        }

        private static bool cRefRecCtrlModeJdg(int modelCode)
        {
            // Models 162 and 167 select the cRefRecOn open-lock check and the 0x84-unit reference
            // in the heating close-lock check. Code 167 is therefore also in judgeOcModel.
            return (modelCode == 162 || modelCode == 167);
        }

        /// <summary>
        /// HOCG`FbNisAhX͏oKˆj
        /// </summary>
        /// <returns>ʂցitrue: IK/false: ssK</returns>
        private static bool CheckConnectedOC(params MonitorDispTbl[] items)
        {
            // Every item must be present, non-blank and parse as a double, because callers follow
            // this with decimal.Parse or double.Parse on the same text. An empty argument list
            // passes.
            foreach (var item in items)
            {
                if (!CheckNotNullAndEmpty(item))
                {
                    return false;
                }
                double dummy;
                if (!double.TryParse(item.ItemValue.Trim(), out dummy))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool CheckNotNullAndEmpty(params MonitorDispTbl[] items)
        {
            // True only if every item is non-null and its ItemValue is neither empty nor
            // whitespace. Unlike CheckConnectedOC it does not require a number, so text values
            // such as drive modes pass.
            return items.All(item =>
                item != null &&
                !string.IsNullOrEmpty(item.ItemValue) && !string.IsNullOrEmpty(item.ItemValue.Trim()));
        }

        /// <summary>
        /// Ώۂ̎RLOCƉBڑԂɂ茟e肷i\bh
        /// </summary>
        public void MonitorConnectedUnits(int ocAddress)
        {
            // Walks every unit in the OC's ConnectInfo. For each one it makes sure a unit object
            // exists and has been monitored individually, then reports progress and checks for an
            // abort request.
            foreach (var item in m_mtNetLibrary.UnitAttributeInfo[ocAddress].ConnectInfo)
            {
                UnitAttribute ua = m_mtNetLibrary.UnitAttributeInfo[item.Address];
                CreateUnitIfNeeded(ua);
                // Read again so that any attribute object placed in UnitAttributeInfo by
                // CreateUnitIfNeeded is the one used below.
                ua = m_mtNetLibrary.UnitAttributeInfo[item.Address];

                // Logging only: it runs while the unit's search is incomplete, and the message
                // depends on whether the unit exists.
                if (!ua.IsSearchCompeleted)
                {
                    if (ua.ExistsUnit)
                    {
                        m_processLog.OutputLog(string.Format("OCA:{0}̉Bڑ{1}Ah:{2}TO", ocAddress, ua.AttributeCode.ToString("00"), ua.Address));
                    }
                    else
                    {
                        m_processLog.OutputLog(string.Format("OCA:{0}̉Bڑ{1}Ah:{2}݂[u݂Ȃ̂ŎY̓TOs.", ocAddress, ua.AttributeCode, ua.Address));
                    }
                }

                doIndividualMonitorIfNeeded(ua);

                updateProgress(ua);

                // The abort check runs once per unit, so a long unit list can be stopped between
                // units.
                checkAbortion();
            }
        }

        private void CreateUnitIfNeeded(UnitAttribute ua)
        {
            // Only units whose ExistsUnit is false are created; existing units are left untouched.
            if (!ua.ExistsUnit)
            {
                m_mtNetLibrary.UnitInfoManager.CreateUnit(ua.Address);
            }
        }

        /// <summary>
        /// ŏO񎟎PʂœOCɃRlNg[chΏۂg̏mFsB
        /// </summary>
        public void doIndividualMonitorIfNeeded(UnitAttribute unitAttr)
        {
            // Individual monitoring runs only while IsSearchCompeleted is false, so a unit already
            // searched is not polled again.
            if (!unitAttr.IsSearchCompeleted)
            {
                unitAttr.IndividualMonitor(IndividualMonitorMode.Normal);
            }
        }

        /// <summary>
        /// f͑OCɂȂɃfBVcĂ邩
        /// </summary>
        /// <param name="ocAddress">OCAhX</param>
        public bool HasDiagnosticsTargetIndoor(int ocAddress)
        {
            // True if at least one unit in the OC's unit list maps to an attribute that passes
            // IsTargetIndoor; an empty list gives false.
            return m_mtNetLibrary.UnitAttributeInfo[ocAddress].ConnectInfo.UnitList.Select(this.ToUnitAttribute).Any(diagnosticsProcess.IsTargetIndoor);
        }

        /// <summary>
        /// OCɐڑ\bh蕉BMu݂邩
        /// </summary>
        /// <param name="ocAddress">OCAhX</param>
        public bool HasDiagnosticsNoTargetBC(int ocAddress)
        {
            // True if any connected unit is an 0x84 unit with KisyuCode 6, as IsInvalidBC defines
            // it.
            return m_mtNetLibrary.UnitAttributeInfo[ocAddress].ConnectInfo.UnitList.Select(this.ToUnitAttributeInvalid).Any(diagnosticsProcess.IsInvalidBC);
        }

        /// <summary>
        /// fƗL̂OCێ diagnosticsData B
        /// </summary>
        public diagnosticsData CreateDiagnosticsData(IEnumerable<int> targetOcAddrs)
        {
            // Addresses that are not OCs are dropped by the null filter, so the result can hold
            // fewer entries than targetOcAddrs. ToList below forces the lazy query, so
            // CreateDiagOcInfo runs once per OC.
            var diagOcInfos = targetOcAddrs
                .Select(this.ToUnitAttributeOC)
                .Where(oc => oc != null)
                .Select(this.ToDiagOcInfo);

            return new diagnosticsData()
            {
                OcInfos = diagOcInfos.ToList(),
            };
        }

        /// <summary>
        /// PIւ̓BݒƏɂOCőAo
        /// </summary>
        /// <param name="oc">OC</param>
        private diagOcInfo CreateDiagOcInfo(UnitAttributeOC oc)
        {
            // First filters on the unit list's own attribute code 0x80, then keeps only entries
            // whose looked-up attribute is 0x80 or 999. A listed unit whose attribute now reads
            // otherwise is left out entirely.
            var allIndoors = oc.ConnectInfo.UnitList
                .Where(unit => unit.AttributeCode == 0x80)
                .Select(this.ToIndoorAttribute)
                .Where(unit => diagnosticsProcess.IsTargetIndoorAttribute(unit.AttributeCode) || unit.AttributeCode == 999);

            var diagOcInfo = new diagOcInfo(oc, allIndoors);

            // Marks indoors that cannot be diagnosed but keeps them in AllIndoors: attribute 999
            // becomes CommError, and a 0x80 unit that fails the kisyu rules becomes
            // NotTargetKisyu.
            foreach (var indoorInfo in diagOcInfo.AllIndoors)
            {
                if (indoorInfo.Me.AttributeCode == 999)
                {
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                }
                else if (!diagnosticsProcess.IsTargetIndoor(indoorInfo.Me))
                {
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.NotTargetKisyu;
                }
            }

            // One 0x84 unit with KisyuCode 6 is enough to put the whole OC into BcIsNotTarget.
            var ua = oc.ConnectInfo.UnitList.Where(unit => unit.AttributeCode == 0x84)
                .Select(this.ToIndoorInvalidAttribute)
                .FirstOrDefault(diagnosticsProcess.IsInvalidBC);

            if (ua != null)
            {
                diagOcInfo.Status.State = eState.BcIsNotTarget;
            }

            return diagOcInfo;
        }

        /// <summary>
        /// ݒ[[h𔻒肷
        /// </summary>
        public void JudgeMode(diagnosticsData data)
        {
            // Thresholds are chosen once for all OCs: the _C values, unless the display type is
            // Fahrenheit.
            var threshold1 = Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_C;
            var threshold2 = Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold2_C;
            if (m_mtNetLibrary.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                threshold1 = Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold1_F;
                threshold2 = Parameter.ICLEVDiagnostics_JudgeDiagMode_Threshold2_F;
            }

            foreach (var diagOcInfo in data.DiagTargetOcInfos)
            {
                // Indoors in NotOperationMonitor status are left out of the vote or the minimum.
                // Indoors with other error statuses, such as CommError or NotTargetKisyu, are
                // still read.
                var normalIndoors = diagOcInfo.AllIndoors.Where(indoorInfo => indoorInfo.ErrorStatus != eDiagErrorStatusIndoor.NotOperationMonitor);
                // The chosen mode is stored on the OC info. It later decides between Cool and Heat
                // test runs in doDiagnoseLevByDiagGroup and between the checks in DiagnosisLEV.
                if (judgeOcModel(diagOcInfo.Me.KisyuCode))
                {
                    m_processLog.OutputLog(
                        string.Format(
                            "OCF{0}̃f[[h̔ʂ͕ʂ894F`SӐݒHő肵܂B", diagOcInfo.Me.Address));
                    diagOcInfo.DiagnosticsMode = getDriveMode(normalIndoors);
                    m_processLog.OutputLog(
                        string.Format("OC{0}̃f[Ă15490`SӐݒ HݒŌʂ593{1}`Ă܂B", diagOcInfo.Me.Address, diagOcInfo.DiagnosticsMode));
                }
                else
                {
                    m_processLog.OutputLog(string.Format("OCF{0}̃f[[h̔ʂ͕ʉzӐݒHő肵܂B", diagOcInfo.Me.Address));
                    diagOcInfo.DiagnosticsMode = getDriveMode(normalIndoors, threshold1, threshold2, diagOcInfo.Me.Address);
                    m_processLog.OutputLog(string.Format("OC{0}̃f[Ă15490`SӐݒ HݒŌʂ593{1}`Ă܂B", diagOcInfo.Me.Address, diagOcInfo.DiagnosticsMode));
                }
            }
        }

        /// <summary>
        /// B̉^][h̑Ŏf[h𔻒肷
        /// </summary>
        /// <param name="indoors">֛̗BXg</param>
        private eDiagMode getDriveMode(IEnumerable<indoorInfo> indoors)
        {
            // AutoCool votes with Cool and Dry, and AutoHeat votes with Heat. Other modes, such as
            // Fan, count for neither side.
            eDriveMode[] coolOrDry = { eDriveMode.Cool, eDriveMode.AutoCool, eDriveMode.Dry };
            eDriveMode[] heat = { eDriveMode.Heat, eDriveMode.AutoHeat };
            int coolDryCount = 0;
            int heatCount = 0;

            foreach (var indoorInfo in indoors)
            {
                #region getDriveMode operation monitor
                // Item 0x0c of table 0x01 is read as the indoor drive mode; a missing or blank
                // value marks the indoor CommError and skips its vote.
                var opeMoniDriveMode = m_opeMonManager.GetMonitorDispTbl(indoorInfo.Me.Address, 0x01, new List<int>() { 0x0c });
                if (!CheckNotNullAndEmpty(opeMoniDriveMode))
                {
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                    continue;
                }
                #endregion

                // A value the converter cannot map throws and is swallowed, so that indoor casts
                // no vote and keeps its status.
                try
                {
                    eDriveMode driveMode = CommandValueConverter.DriveModeConvTable.ToValue(opeMoniDriveMode.ItemValue);
                    m_processLog.OutputLog(
                        string.Format(
                            "OCA{0}̃f[Ă15490`SӐHݒⴒl[h΍{1}Ă܂B", indoorInfo.Me.Address, driveMode));
                    if (coolOrDry.Contains(driveMode))
                    {
                        coolDryCount++;
                        continue;
                    }
                    if (heat.Contains(driveMode))
                    {
                        heatCount++;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Ties go to Cooling, including the case with no votes at all. For example, 2 cool/dry
            // against 2 heat gives Cooling, and 1 against 2 gives Heating.
            return coolDryCount >= heatCount ? eDiagMode.Cooling : eDiagMode.Heating;
        }

        private eDiagMode getDriveMode(IEnumerable<indoorInfo> indoors, double threshold1, double threshold2, int ocAddress)
        {
            // Item 0x07 of the OC's table 0x01 is its setting. If it is missing or not numeric,
            // the OC falls back to Cooling without reading any indoor.
            var opeMoniOcSettings = m_opeMonManager.GetMonitorDispTbl(ocAddress, 0x01, new List<int>() { 0x07 });
            if (!CheckConnectedOC(opeMoniOcSettings))
            {
                m_processLog.OutputLog(string.Format("OCF{0}̐ݒϒlɃG[Ă̂Aݒ[hgp܂B", ocAddress));
                return eDiagMode.Cooling;
            }
            var ocSettings = double.Parse(opeMoniOcSettings.ItemValue.Trim());

            // Starts at double.MaxValue so the first readable indoor sets the minimum. If no
            // indoor is readable it stays there, and the second test below forces Cooling.
            double minIndoorsSettings = double.MaxValue;
            foreach (var indoorInfo in indoors)
            {
                #region getDriveMode operation monitor
                // Reads the indoor setting from items 0x02/0x10 requested together; a failed read
                // marks the indoor CommError and skips it.
                var opeMoni = m_opeMonManager.GetMonitorDispTbl(indoorInfo.Me.Address, 0x01, new List<int>() { 0x02, 0x10 });
                if (!CheckConnectedOC(opeMoni))
                {
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                    m_processLog.OutputLog(string.Format("OCB{0}̐ݒϒlɃG[ĈVOĂ܂B", indoorInfo.Me.Address));
                    continue;
                }
                var indoorSettings = double.Parse(opeMoni.ItemValue.Trim());
                m_processLog.OutputLog(string.Format("OCA{0}̐ݒϒl1F{1}ł", indoorInfo.Me.Address, indoorSettings));
                if (minIndoorsSettings > indoorSettings)
                {
                    minIndoorsSettings = indoorSettings;
                }
                #endregion
            }

            m_processLog.OutputLog(
                string.Format(
                    "OC維ݒϒl[{0}Ɵ{1}̔lɂĒFUĂ15490@JvHOCFௗ590֍݁s܂B", ocSettings, threshold1));
            m_processLog.OutputLog(
                string.Format(
                    "Bƭݒϒl[{0}Ɵ{1}̔lɂĒFUĂ15490@JvHOCFௗ590֍݁s܂B", minIndoorsSettings, threshold2));

            // Cooling if either value reaches its threshold. For example, with threshold1 20 and
            // threshold2 22, an OC setting of 18 and an indoor minimum of 23 give Cooling, while
            // 18 and 21 give Heating.
            if (ocSettings >= threshold1 || minIndoorsSettings >= threshold2)
            {
                return eDiagMode.Cooling;
            }
            else
            {
                return eDiagMode.Heating;
            }
        }

        /// <summary>
        /// OCKisyuAs\Bݒƒˍ\݁\MподHi\bh^j
        /// </summary>
        public void JudgeGroup(diagnosticsData data)
        {
            // Collects the target indoors of every OC into one list, so a grouper can put indoors
            // from different OCs into one group; multiSysGrouping flags those OCs later.
            var orgTargetIndoors = new List<indoorInfo>();
            foreach (var ds in data.DiagTargetOcInfos)
            {
                ds.Status.State = eState.Grouping;
                orgTargetIndoors.AddRange(ds.TargetIndoors);
            }
            updateProgress(null);

            // Groupers run in a fixed order, and each sees only indoors no earlier grouper took.
            // The order is: GroupNo of units with a pairing unit, then a shared attribute-18 unit,
            // then the read-back after offLocal.
            var groupingResults = new List<indoorGroupInfo>();
            grouping(groupingResults, orgTargetIndoors, paIDUModel);
            grouping(groupingResults, orgTargetIndoors, BcToIndoorGroup);
            grouping(groupingResults, orgTargetIndoors, FollowupToIndoorGroup);
            multiSysGrouping(groupingResults, data.OcInfos);

            data.GroupInfos = groupingResults;

            // Each OC then receives every group that contains at least one of its error-free
            // indoors.
            foreach (var ds in data.DiagTargetOcInfos)
            {
                AddGroupInfo(groupingResults, ds);
            }
        }

        /// <summary>
        /// ߂ꂽO[v0512022Ă颴[hݒ̂DiagnosisLEV̓FߑԂɈڍs
        /// </summary>
        /// <param name="groupingResults">O[ٯ</param>
        /// <param name="diagTargetOcInfo">oibOCj</param>
        public void AddGroupInfo(List<indoorGroupInfo> groupingResults, diagOcInfo diagTargetOcInfo)
        {
            // A group whose error-free indoors span several OCs is added to each of them. A group
            // whose indoors all carry an error status is added to none.
            diagTargetOcInfo.indoorGroupInfos.AddRange(
                groupingResults.Where(x => x.TargetIndoorsErrorStatusNone.Any(cooling => cooling.OC.Address == diagTargetOcInfo.Me.Address)));
        }

        private void grouping(List<indoorGroupInfo> groupingResults, List<indoorInfo> orgTargetIndoors, Func<IEnumerable<indoorInfo>, IEnumerable<indoorGroupInfo>> grouper)
        {
            // An empty list skips the grouper entirely, so FollowupToIndoorGroup, which sends
            // commands and waits, does not run when nothing is left.
            if (!orgTargetIndoors.Any()) return;

            // CommError indoors are removed both before and after grouping, because the grouper
            // itself, through offLocal and getMalfunctionGroup, can mark more indoors CommError.
            orgTargetIndoors.RemoveAll(x => x.ErrorStatus == eDiagErrorStatusIndoor.CommError);

            groupingResults.AddRange(grouper(orgTargetIndoors));

            // Indoors now in any group's error-free set are consumed, so the next grouper cannot
            // group them a second time.
            orgTargetIndoors.RemoveAll(oldIndoor => groupingResults.Any(groupedIndoorInfo => groupedIndoorInfo.TargetIndoorsErrorStatusNone.Contains(oldIndoor)));
            orgTargetIndoors.RemoveAll((p) => p.ErrorStatus == eDiagErrorStatusIndoor.CommError);
        }

        private void multiSysGrouping(IEnumerable<indoorGroupInfo> groupingResults, IEnumerable<diagOcInfo> ocInfos)
        {
            m_processLog.OutputLog("OCE٨݂Ă̂łߑԂɈڍs܂B");
            // Collects every OC address that shares a group with another OC. For example, a group
            // with error-free indoors on OCs 51 and 52 adds both addresses, and both OCs are then
            // set to MultiSystemGrouping.
            var ngOcAddress = new List<int>();
            foreach (var grInfo in groupingResults)
            {
                var groupbyOC = grInfo.TargetIndoorsErrorStatusNone.GroupBy(indoorInfo => indoorInfo.OC.Address);
                if (groupbyOC.Count() >= 2)
                {
                    ngOcAddress.AddRange(groupbyOC.Select(indoorInfo => indoorInfo.Key));
                }
            }

            foreach (var ocInfo in ocInfos.Where(x => ngOcAddress.Contains(x.Me.Address)))
            {
                ocInfo.Status.State = eState.MultiSystemGrouping;
                this.m_processLog.OutputLog(
                    string.Format(
                        "OC{0}Oł珰584BȂꍇ钆ߑԂɈڍs܂B", ocInfo.Me.Address));
            }
            this.m_processLog.OutputLog(
                "OCFőSOcڂŃIC-LEVf[hNJEH݂𑪒肵܂B");
        }

        /// <summary>
        /// True when the indoor's own ConnectInfo lists any unit with attribute 17, 33 or 127;
        /// paIDUModel uses this through isPaIDUModel.
        /// </summary>
        private bool isBcInconsistencyGroup(UnitAttribute indoor)
        {
            return getBC(indoor, isPairingUnit).Any();
        }

        private IEnumerable<Units> getBC(UnitAttribute indoor)
        {
            return getBC(indoor, isBcUnit);
        }

        private IEnumerable<Units> getBC(UnitAttribute indoor, Func<Units, bool> predicate)
        {
            return indoor.ConnectInfo.UnitList.Where(x => predicate(x));
        }

        private bool isPairingUnit(Units unit)
        {
            switch (unit.AttributeCode)
            {
                case 17:
                case 33:
                case 127:
                    return true;
                default:
                    return false;
            }
        }

        private bool isBcUnit(Units unit)
        {
            return unit.AttributeCode == 18;
        }

        private IEnumerable<indoorGroupInfo> paIDUModel(IEnumerable<indoorInfo> targetIndoors)
        {
            // Keeps indoors that have such a unit and implement IIndoorSeries, then buckets them
            // by GroupNo.
            var normalIndoors = targetIndoors
                .Where(isPaIDUModel).Where(indoorInfo => indoorInfo.Me is IIndoorSeries);
            var dict = new Dictionary<int, List<indoorInfo>>();
            foreach (var e in normalIndoors)
            {
                int key = ((IIndoorSeries)e.Me).GroupNo;
                // Group numbers outside 1 to 255, including 0, are not grouped here, which leaves
                // those indoors for the later groupers. For example, indoors 3 and 5 with GroupNo
                // 2 form one group keyed 2.
                if (!validPairingGroup(key)) continue;

                if (!dict.ContainsKey(key))
                {
                    dict[key] = new List<indoorInfo>();
                }
                dict[key].Add(e);
            }

            // The Select is deferred, so each enumeration builds new indoorGroupInfo objects. The
            // logging loop and the caller's AddRange therefore see separate objects with the same
            // contents.
            var groupTargetIndoors = dict.Select(kv => new indoorGroupInfo(kv.Key, kv.Value));
            foreach (var ti in groupTargetIndoors)
            {
                m_processLog.OutputLog(string.Format(
                    "{0}O[h̎RLOCAhXFF{1}", ti.GroupNo == 0 ? "O[hݒݸׂȂB" : ti.GroupNo.ToString(), string.Join(" ", ti.TargetIndoors.Select(e => e.Me.Address.ToString()).ToArray())));
            }
            return groupTargetIndoors;
        }

        private bool validPairingGroup(int groupNo)
        {
            return 1 <= groupNo && groupNo <= 255;
        }

        /// <summary>
        /// uڑBBăO[v
        /// </summary>
        /// <returns>O[ṽIuWFNg</returns>
        private IEnumerable<indoorGroupInfo> BcToIndoorGroup(IEnumerable<indoorInfo> targetIndoors)
        {
            // Keys each indoor by the address of the first connected unit with attribute 18.
            // Indoors without one are skipped and stay for FollowupToIndoorGroup, and every group
            // here gets group number 0.
            var dict = new Dictionary<int, List<indoorInfo>>();
            foreach (var ti in targetIndoors)
            {
                var bc = getBC(ti.Me).FirstOrDefault();
                if (bc == null) continue;

                if (!dict.ContainsKey(bc.Address))
                {
                    dict[bc.Address] = new List<indoorInfo>();
                }
                dict[bc.Address].Add(ti);
            }

            var groupTargetIndoors = dict.Select(kv => new indoorGroupInfo(0, kv.Value));
            foreach (var ti in groupTargetIndoors)
            {
                m_processLog.OutputLog(string.Format(
                    "܂})̃p^[̎BęOCAhXFF{0}", ti.GroupNo == 0 ? "O[hݒݸׂȂB" : ti.GroupNo.ToString(), string.Join(" ", ti.TargetIndoors.Select(e => e.Me.Address.ToString()).ToArray())));
            }
            return groupTargetIndoors;
        }

        /// <summary>
        /// OC}`Rl[^[ijɂďO[v
        /// </summary>
        /// <returns>O[ṽIuWFNg</returns>
        private IEnumerable<indoorGroupInfo> FollowupToIndoorGroup(IEnumerable<indoorInfo> targetIndoors)
        {
            this.m_processLog.OutputLog("ܓ}Ap^[̗BḰחOCO[v73Ȃ̂ł`FbNstۂꍇO[v̒oΏۂOC݂Ȃ珜O܂B");
            // Operation monitoring is paused while commands are sent, and resumed in finally even
            // if offLocal throws.
            m_opeMonManager.PauseOperationMonitor(this);
            try
            {
                offLocal(targetIndoors);
            }
            finally
            {
                this.m_processLog.OutputLog("Ṕ⌻݉ۂɂċtۂ܂B");

                m_opeMonManager.ResumeOperationMonitor(this);
            }

            // isError is true when at least one indoor still has ErrorStatus None. Only then does
            // the code wait the configured seconds plus one full monitor cycle, so the read-backs
            // reflect the sent commands; if every indoor failed, the wait is skipped.
            var isError = targetIndoors.Any((indoorInfo) => indoorInfo.ErrorStatus == eDiagErrorStatusIndoor.None);
            if (isError)
            {
                m_processLog.OutputLog(string.Format(
                    "}Ĺ֌WۏႹ߁ɂB΍80ԑċƏŌOC猟Bڑm点҂̂ł΂炭҂܂B ({0}b)", Parameter.ICLEVDiagnostics_WaitSecondBeforeMAJudgement));

                // Waits on the shared m_waitObj with a timeout and ignores the return value, so
                // the wait ends when the object is set or when the seconds run out.
                m_waitObj.WaitOne(Parameter.ICLEVDiagnostics_WaitSecondBeforeMAJudgement * 1000);
                m_processLog.OutputLog(string.Format("}牞òeͬܵwł@{0}b܂ő҂̏IB", Parameter.ICLEVDiagnostics_WaitSecondBeforeMAJudgement));
                m_processLog.OutputLog(string.Format("OPEZC܂ő"));
                WaitUntillNextCycle();
                m_processLog.OutputLog(string.Format("OPEZCI"));
            }

            checkAbortion();

            // Groups indoors by the settings they now report. Indoors that report identical
            // triples share a group, and an indoor with a unique triple forms a group of its own.
            var grouped = getMalfunctionGroup(targetIndoors);
            var groupTargetIndoors = grouped.Select(kv => new indoorGroupInfo(0, kv.Value));
            foreach (var ti in groupTargetIndoors)
            {
                m_processLog.OutputLog(string.Format(
                    "", ti.GroupNo == 0 ? "O[hݒݸׂȂB" : ti.GroupNo.ToString(), string.Join(" ", ti.TargetIndoors.Select(e => e.Me.Address.ToString()).ToArray())));
            }
            return groupTargetIndoors;
        }

        private void offLocal(IEnumerable<indoorInfo> targetIndoors)
        {
            CommandSender.CommandSender mtNetCommand = new CommandSender.CommandSender(m_mtNetLibrary);
            foreach (var indoorInfo in targetIndoors)
            {
                var address = indoorInfo.Me.Address;
                // Only addresses 1 to 50 have a preset. Other indoors are not commanded here, but
                // getMalfunctionGroup still reads them back.
                if (!m_sendDataTable.ContainsKey(address))
                {
                    continue;
                }

                // The three sends short-circuit: if setting the drive state fails, mode and
                // temperature are not sent. Any failure marks the indoor CommError.
                if (!mtNetCommand.SetDriveState(address, m_sendDataTable[address].OnOff)
                    || !mtNetCommand.SetDriveMode(address, m_sendDataTable[address].Mode)
                    || !mtNetCommand.SetTemperature(address, m_sendDataTable[address].Temperature))
                {
                    m_processLog.OutputLog(string.Format("BS01NAhX{0}։", indoorInfo.Me.Address));
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                }
                checkAbortion();
            }
        }

        private Dictionary<sendData, List<indoorInfo>> getMalfunctionGroup(IEnumerable<indoorInfo> targetIndoors)
        {
            var targetIndoorsAndGroup = new Dictionary<sendData, List<indoorInfo>>();
            foreach (var indoorInfo in targetIndoors)
            {
                // Reads drive state (0x0b), mode (0x0c) and temperature (0x09). All three must be
                // non-blank, or the indoor is marked CommError.
                var opeDriveState = m_opeMonManager.GetMonitorDispTbl(indoorInfo.Me.Address, 0x01, new List<int>() { 0x0b });
                var opeDriveMode = m_opeMonManager.GetMonitorDispTbl(indoorInfo.Me.Address, 0x01, new List<int>() { 0x0c });
                var opeTemp = m_opeMonManager.GetMonitorDispTbl(indoorInfo.Me.Address, 0x01, new List<int>() { 0x09 });

                if (!CheckNotNullAndEmpty(opeDriveState, opeDriveMode, opeTemp))
                {
                    m_processLog.OutputLog(string.Format("BA{0}ɃG[ĈVOĂ܂B", indoorInfo.Me.Address));
                    indoorInfo.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                }
                else
                {
                    // A conversion or parse failure is swallowed, which leaves the indoor out of
                    // every group without changing its status.
                    try
                    {
                        eDriveState driveState = CommandValueConverter.DriveStateConvTable.ToValue(opeDriveState.ItemValue);
                        eDriveMode driveMode = CommandValueConverter.DriveModeConvTable.ToValue(opeDriveMode.ItemValue);
                        var temp = double.Parse(opeTemp.ItemValue.Trim());
                        // sendData acts as the key through its value equality, so two indoors
                        // reading On/Cool/21 land in one list. Temperatures compare as exact
                        // doubles: 21 and 21.0 match, but 21 and 21.5 do not.
                        var sendData = new sendData(driveState, driveMode, temp);
                        if (!targetIndoorsAndGroup.ContainsKey(sendData))
                        {
                            targetIndoorsAndGroup[sendData] = new List<indoorInfo>();
                        }
                        targetIndoorsAndGroup[sendData].Add(indoorInfo);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return targetIndoorsAndGroup;
        }

        /// <summary>
        /// OiʂjɃO[pOB
        /// </summary>
        public void GroupingIndoor(diagnosticsData data)
        {
            // The A/B split applies only to OCs with two or more groups. With one group or none,
            // every group is set to A.
            foreach (var ocInfo in data.DiagTargetOcInfos)
            {
                if (ocInfo.indoorGroupInfos.Count() >= 2)
                {
                    int total = 0;
                    int subTotal = 0;
                    foreach (var indoorGroupInfo in ocInfo.indoorGroupInfos)
                    {
                        foreach (var targetIndoor in indoorGroupInfo.TargetIndoorsErrorStatusNone)
                        {
                            // An error-free indoor reporting capacity 999 is marked CommError; its
                            // group's GroupTotalQj is still added to the total.
                            var operatingStatus = targetIndoor.Me as IOperationStatus;
                            if (operatingStatus.Capacity == 999)
                            {
                                targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                            }
                        }
                        total += indoorGroupInfo.GroupTotalQj;
                    }

                    // Groups are sorted by GroupTotalQj, smallest first, and get A while the
                    // running subtotal stays at or below half the total. For example, with totals
                    // 10, 20 and 30 half is 30: subtotals 10 and 30 give A, and 60 gives B.
                    ocInfo.indoorGroupInfos = ocInfo.indoorGroupInfos.OrderBy(p => p.GroupTotalQj).ToList();
                    foreach (var group in ocInfo.indoorGroupInfos)
                    {
                        subTotal += group.GroupTotalQj;
                        if (subTotal <= (total / 2d))
                        {
                            group.DiagGroup = eDiagGroup.A;
                        }
                        else
                        {
                            group.DiagGroup = eDiagGroup.B;
                        }
                    }
                    // The smallest group is set to A regardless of the half-total test.
                    ocInfo.indoorGroupInfos.First().DiagGroup = eDiagGroup.A;

                    m_processLog.OutputLog(string.Format("[hOC{0}S̎Bʗ{1}ł", ocInfo.Me.Address, total));
                    foreach (var indoorGroupInfo in ocInfo.indoorGroupInfos)
                    {
                        m_processLog.OutputLog(string.Format(
                            " ETΏۃ[v{0} O[h:{1}ʗ:{2} }B:{3}ɂ", indoorGroupInfo.DiagGroup.ToString(), indoorGroupInfo.GroupNo == 0 ? "O[hݒݸׂȂB" : indoorGroupInfo.GroupNo.ToString(), indoorGroupInfo.GroupTotalQj, string.Join(" ", indoorGroupInfo.TargetIndoors.Select(e => e.Me.Address + ":" + (e.Me as IOperationStatus).Capacity.ToString()).ToArray())));
                    }
                    if (ocInfo.indoorGroupInfos.Any(p => p.DiagGroup == eDiagGroup.B))
                    {
                        m_processLog.OutputLog(string.Format("2Og[vOC{0}fǤ͂ꂼ11ł܂B5885", ocInfo.Me.Address));
                    }
                    else
                    {
                        m_processLog.OutputLog(string.Format("1Og[vOC{0}f1Ap22RۂCɂs܂B", ocInfo.Me.Address));
                    }
                }
                else 
                {
                    foreach (var indoorGroupInfo in ocInfo.indoorGroupInfos)
                    {
                        indoorGroupInfo.DiagGroup = eDiagGroup.A;
                    }
                    m_processLog.OutputLog(string.Format("O[vOC{0}Ȃ͏oO[hȂ΍[p3ł", ocInfo.Me.Address));
                }
            }
        }

        /// <summary>
        /// σIC-LEVf[h𓮍_fguޏhiݒ]B
        /// </summary>
        /// <param name="data">fΏۂ̃RLOCAOȗ</param>
        public void DiagnoseLEV(diagnosticsData data)
        {
            m_processLog.OutputLog("}[Cp܂V5880,5881,5882,5883̊ecڂ菇Ɍs܂B");
            // Master unit addresses are resolved first, because every control-mode check reads
            // item 0x52 at MasterUnitAddr.
            settingMasterUnitAddress(data);

            m_processLog.OutputLog("̘RLOCOOCJiÎҌ聁MJX_Û̎キOCJj֍s܂B");
            m_processLog.OutputLog("5880̊ecڂIC-LEVf[h1sf뒆ߑԂɈڍs܂B");

            doDiagnoseLevDiag1(data);

            m_processLog.OutputLog("LEV diagnosis 1 finished.");
            updateProgress(null);

            // Diagnosis 2 runs only if some OC has a B group with at least one error-free indoor;
            // otherwise diagnosis 1 is the last step.
            if (data.DiagTargetOcInfos.Any(x => x.indoorGroupInfos.Any(g => g.TargetIndoorsErrorStatusNone.Any() && g.DiagGroup == eDiagGroup.B)))
            {
                m_processLog.OutputLog("5880̊ecڂJÎҌO[vOOCփmN禍ON[vJÎOCJJij֍s܂B");
                doDiagnoseLevDiag2(data);
                m_processLog.OutputLog("5880̊ecڂIC-LEVf[hQsf뒆ߑԂɈڍs܂B");
            }
            updateProgress(null);
        }

        private void settingMasterUnitAddress(diagnosticsData b)
        {
            // Only OCs with at least one 0x9b unit read a master setting; all other OCs keep their
            // existing MasterUnitAddr.
            foreach (var ds in b.DiagTargetOcInfos)
            {
                if (ds.Me.ConnectInfo.UnitList.Any(ua => ua.AttributeCode == 0x9b))
                {
                    var opeMoni = m_opeMonManager.GetMonitorDispTbl(ds.Me.Address, 0x02, new List<int>() { 0x74 });
                    // An unreadable master setting aborts the OC with AbortedComErr, and the
                    // continue skips its log line.
                    if (!CheckNotNullAndEmpty(opeMoni))
                    {
                        m_processLog.OutputLog(string.Format("Master unit setting of OC {0} could not be read.", ds.Me.Address));
                        ds.Status.State = eState.AbortedComErr;
                        continue;
                    }
                    var master = opeMoni.ItemValue.Trim();
                    // A value of four dashes leaves MasterUnitAddr unchanged. Any other value has
                    // a fixed marker substring removed and the rest parsed as a 1-based index;
                    // int.Parse throws on non-numeric text.
                    if (master != "----")
                    {
                        int masterNum = int.Parse(master.Replace("-マ", ""));

                        var bcUnits = ds.Me.ConnectInfo.UnitList
                            .Where(ua => ua.AttributeCode == 0x9b).Select(ToBcAttribute);

                        // An index larger than the number of 0x9b units aborts the OC with
                        // AbortedUndefined.
                        if (bcUnits.Count() < masterNum)
                        {
                            m_processLog.OutputLog(string.Format("̘RLOCOC{0}̃}[JAh֍s܂Bii݂Ȃ̂ڈsj", ds.Me.Address));
                            ds.Status.State = eState.AbortedUndefined;
                            continue;
                        }
                        // Ranks the 0x9b units by capacity, largest first, breaking ties by lower
                        // address, then takes the indexed one. For example, index 2 with capacity
                        // 80 at 53, 100 at 51 and 100 at 52 gives the order 51, 52, 53 and selects
                        // 52.
                        var orderedBcUnits = bcUnits
                            .OrderByDescending(p => ((IOperationStatus)p).Capacity)
                            .ThenBy(p => p.Address);
                        ds.MasterUnitAddr = orderedBcUnits.ElementAt(masterNum - 1).Address;
                    }
                }
                m_processLog.OutputLog(string.Format("OC{0}̋͌}[JAh{1}Ős܂B", ds.Me.Address, ds.MasterUnitAddr));
            }
        }

        private void WaitControlModeStabilized(IEnumerable<diagOcInfo> ocInfos)
        {
            // Installs the cycle callback that sets m_waitObj once every OC's control mode is
            // acceptable, then waits up to the configured seconds. The wait can also end on
            // timeout; any mode problems are then recorded in the OCs' Status by the callback.
            try
            {
                WaitControlMode(ocInfos);
                m_waitObj.WaitOne(Parameter.ICLEVDiagnostics_CtrlModeJdg1_WaitSecond * 1000);
                checkAbortion();
                m_waitObj.Reset();
            }
            finally
            {
                // Clearing the callback in finally stops the cycle check from running after the
                // wait, whether it succeeded or threw.
                m_opeMonManager.ReplaceMoniorCycleCallback(null);
            }
        }

        private void doDiagnoseLevDiag1(diagnosticsData data)
        {
            // Diagnosis 1, for each OC in turn: group A goes into a test run in the OC's cooling
            // or heating mode, and group B runs in fan.
            foreach (var ds in data.DiagTargetOcInfos)
            {
                doDiagnoseLevByDiagGroup(ds, eDiagGroup.A);
                doDiagnoseLevByNotDiagGroup(ds, eDiagGroup.B);

                if (ds.indoorGroupInfos.Any(p => p.DiagGroup == eDiagGroup.B))
                {
                    ds.Status.State = eState.CtrlModeStablizedWaiting_1;
                }
                else
                {
                    ds.Status.State = eState.CtrlModeStablizedWaiting_Only;
                }
            }
            updateProgress(null);

            m_processLog.OutputLog(string.Format("OCݒ463ꌴċvȈgȂ΃֓~҂܂B ({0}b)", Parameter.ICLEVDiagnostics_CtrlModeJdg1_WaitSecond));
            // Alert1 waits for stable control modes and aborts OCs that are not in an allowed
            // mode. If no OC is left, diagnosis 1 ends here without taking snapshots.
            if (!Alert1(data.DiagTargetOcInfos))
            {
                m_processLog.OutputLog(string.Format("Add1ʏoO[v̂߂OCO̗̗BNԓLOʌnƊm肵܂ł"));
                return;
            }
            m_processLog.OutputLog(string.Format(@"Add1ʏoO[v̂߂Add1s\AeԂɈڍs܂B"));
            updateProgress(null);

            m_processLog.OutputLog(string.Format("S[v̎BݒˍC[g451372ԊoҋƁ@({0}b)", Parameter.ICLEVDiagnostics_WaitSecond));
            foreach (var ds in data.DiagTargetOcInfos)
            {
                if (ds.indoorGroupInfos.Any(p => p.DiagGroup == eDiagGroup.B))
                {
                    ds.Status.State = eState.StablizedWaiting_1;
                }
                else
                {
                    ds.Status.State = eState.StablizedWaiting_Only;
                }
            }
            updateProgress(null);

            // Installs a cycle callback that keeps checking the master control mode during the
            // long wait and aborts any OC that leaves the allowed modes. It never sets m_waitObj,
            // so the wait below normally runs to its timeout.
            doDiagnoseCommunicationMAIfNeeded(data.DiagTargetOcInfos);

            try
            {
                m_waitObj.WaitOne(Parameter.ICLEVDiagnostics_WaitSecond * 1000);
                m_processLog.OutputLog(string.Format("}牞òe͏ݒIB܂ő҂܂B"));
                m_processLog.OutputLog(string.Format("OPEZC܂ő"));
                // One full cycle is awaited so the monitor data read next comes from a cycle after
                // the wait.
                WaitUntillNextCycle();
                m_processLog.OutputLog(string.Format("OPEZCI"));
                checkAbortion();
                // Stops if every OC has been aborted by now.
                if (data.OcInfos.All((oc) => !oc.IsDiagTarget))
                {
                    m_processLog.OutputLog(string.Format("OC̏ԂAɒʐMؒϤ߁A"));
                    return;
                }
                m_processLog.OutputLog(string.Format("ʏ삵Ă̂OCݒŔf͊JnܷB"));

                // Snapshot 0 is the whole display model, taken while A is in its test run and B in
                // fan. Each OC is then checked for close lock on A and open lock on B; open lock
                // is skipped in heating.
                m_opeData_diag1.Add(m_opeMonManager.GetDispModel());
                foreach (var ds in data.DiagTargetOcInfos)
                {
                    DiagnosisLEV(ds, eDiagGroup.A, false);
                    DiagnosisLEV(ds, eDiagGroup.B, true);
                }

                m_processLog.OutputLog(string.Format("OPEZC܂ő"));
                WaitUntillNextCycle();
                m_processLog.OutputLog(string.Format("OPEZCI"));
                m_processLog.OutputLog(string.Format("̏ݒəۂΏۂJÎҌɃ[h֍s܂B"));

                // Snapshot 1 is taken one cycle later and the checks repeat on live data. Because
                // an OK result is never overwritten, an indoor passes if either cycle passes.
                m_opeData_diag1.Add(m_opeMonManager.GetDispModel());
                foreach (var ds in data.DiagTargetOcInfos)
                {
                    DiagnosisLEV(ds, eDiagGroup.A, false);
                    DiagnosisLEV(ds, eDiagGroup.B, true);
                }
            }
            finally
            {
                // The mode-watch callback is removed whether diagnosis finishes, returns early or
                // throws.
                m_opeMonManager.ReplaceMoniorCycleCallback(null);
            }
        }

        private void doDiagnoseLevDiag2(diagnosticsData data)
        {
            // A deferred query, re-evaluated each time it is enumerated below, so its members
            // follow the current group and status data rather than a fixed list.
            var diag2TargetOCInfos = data.DiagTargetOcInfos.Where(x => x.indoorGroupInfos.Any(g => g.TargetIndoorsErrorStatusNone.Any() && g.DiagGroup == eDiagGroup.B));

            foreach (var diagOCInfo in diag2TargetOCInfos)
            {
                // Roles swap for diagnosis 2: B goes into the test run and A runs in fan.
                doDiagnoseLevByDiagGroup(diagOCInfo, eDiagGroup.B);

                doDiagnoseLevByNotDiagGroup(diagOCInfo, eDiagGroup.A);

                diagOCInfo.Status.State = eState.CtrlModeStablizedWaiting_2;
            }

            // OCs that do not need diagnosis 2 are marked Completed at once.
            foreach (var diagOCInfo in data.DiagTargetOcInfos.Where(x => !diag2TargetOCInfos.Contains(x)))
            {
                diagOCInfo.Status.State = eState.Completed;
            }
            updateProgress(null);

            m_processLog.OutputLog(string.Format("OCݒ463ꌴċvȈgȂ΃֓~҂܂B ({0}b)", Parameter.ICLEVDiagnostics_CtrlModeJdg1_WaitSecond));
            if (!Alert1(diag2TargetOCInfos))
            {
                m_processLog.OutputLog(string.Format("Add1ʏoO[v̂߂OCO̗̗BNԓLOʌnƊm肵܂ł"));
                return;
            }
            m_processLog.OutputLog(string.Format(@"Add1ʏoO[v̂߂Add1s\AeԂɈڍs܂B"));
            updateProgress(null);

            m_processLog.OutputLog(string.Format("S[v̎BݒˍC[g451372ԊoҋƁ@({0}b)", Parameter.ICLEVDiagnostics_WaitSecond));
            foreach (var ds in diag2TargetOCInfos)
            {
                ds.Status.State = eState.StablizedWaiting_2;
            }
            doDiagnoseCommunicationMAIfNeeded(diag2TargetOCInfos);

            try
            {
                m_waitObj.WaitOne(Parameter.ICLEVDiagnostics_WaitSecond * 1000);
                m_processLog.OutputLog(string.Format("}牞òe͏ݒIB܂ő҂܂B"));
                m_processLog.OutputLog(string.Format("OPEZC܂ő"));
                WaitUntillNextCycle();
                m_processLog.OutputLog(string.Format("OPEZCI"));
                checkAbortion();
                if (diag2TargetOCInfos.All((oc) => !oc.IsDiagTarget))
                {
                    m_processLog.OutputLog(string.Format("OC̏ԂAɒʐMؒϤ߁A"));
                    return;
                }
                m_processLog.OutputLog(string.Format("ʏ삵Ă̂Aݒ֌WӐݒͰȹďoO[v̏Ԃł͂Ȃ̂Ŏ{Γrٌnf̂OPE"));

                foreach (var ds in diag2TargetOCInfos)
                {
                    // Compares against diagnosis-1 snapshot 0, taken when B ran in fan and A in
                    // its test run. B is checked for close lock, which reads live data, and for
                    // open lock; A is checked for open lock with its snapshot side being its own
                    // test-run state.
                    DiagnosisLEV(ds, eDiagGroup.B, false, m_opeData_diag1[0]);
                    DiagnosisLEV(ds, eDiagGroup.B, true, m_opeData_diag1[0]);
                    DiagnosisLEV(ds, eDiagGroup.A, true, m_opeData_diag1[0]);
                }

                m_processLog.OutputLog(string.Format("OPEZC܂ő"));
                WaitUntillNextCycle();
                m_processLog.OutputLog(string.Format("OPEZCI"));
                m_processLog.OutputLog("Re-evaluating diagnosis 2 with the second data set.");

                foreach (var ds in diag2TargetOCInfos)
                {
                    // Second pass after another cycle, this time against snapshot 1; OK results
                    // from the first pass are kept.
                    DiagnosisLEV(ds, eDiagGroup.B, false, m_opeData_diag1[1]);
                    DiagnosisLEV(ds, eDiagGroup.B, true, m_opeData_diag1[1]);
                    DiagnosisLEV(ds, eDiagGroup.A, true, m_opeData_diag1[1]);
                }
            }
            finally
            {
                m_opeMonManager.ReplaceMoniorCycleCallback(null);
            }
        }

        private bool Alert1(IEnumerable<diagOcInfo> ocInfos)
        {
            // After the stabilization wait, an OC that is still a target but whose master control
            // mode is now disallowed or unreadable is set to AbortedUndefined. Returns true if at
            // least one OC remains a target.
            WaitControlModeStabilized(ocInfos);

            foreach (var ocInfo in ocInfos.Where(IsDiagTargetdiagOcInfo))
            {
                ocInfo.Status.State = eState.AbortedUndefined;
            }

            return ocInfos.Any(ocInfo => ocInfo.IsDiagTarget);
        }

        /// <summary>
        /// d~ݒ|01dxfbN
        /// </summary>
        /// <param name="c">OC</param>
        /// <returns>ʂցitrue: kmj/false: kmȂj</returns>
        private bool CheckMA(diagOcInfo c)
        {
            try
            {
                // Reads item 0x52 of table 0x02 at the master address; a conversion failure counts
                // as not allowed.
                var opeMoni = m_opeMonManager.GetMonitorDispTbl(c.MasterUnitAddr, 0x02, new List<int>() { 0x52 });
                return CheckNotNullAndEmpty(opeMoni) && diagCtrlMode.Contains(CommandValueConverter.ControlModeConvTable.ToValue(opeMoni.ItemValue));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Ώۂ̎RLOCɃfbvNACNg[((X)pCxgs\bh
        /// </summary>
        /// <param name="ocInfos">ΏۓB̏</param>
        private void WaitControlMode(IEnumerable<diagOcInfo> ocInfos)
        {
            // Each monitor cycle checks every OC. An unreadable mode marks that OC AbortedComErr
            // and moves on. A disallowed mode sets the matching abort state and ends this cycle's
            // pass, leaving later OCs for the next cycle. Only a pass that reaches the end sets
            // m_waitObj.
            var act = new Action(() =>
            {
                foreach (var ds in ocInfos)
                {
                    var opeMoni = m_opeMonManager.GetMonitorDispTbl(ds.MasterUnitAddr, 0x02, new List<int>() { 0x52 });
                    if (!CheckNotNullAndEmpty(opeMoni))
                    {
                        m_processLog.OutputLog(string.Format("OC{0}̐뒆Ӂiʐ})eXgs܂B", ds.MasterUnitAddr));
                        ds.Status.State = eState.AbortedComErr;
                        continue;
                    }
                    m_processLog.OutputLog(string.Format("OC{0}̐͐ݒ͂оׂĒЂƂȂڍsܷB[{1}]", ds.MasterUnitAddr, opeMoni.ItemValue));

                    try
                    {
                        if (!diagCtrlMode.Contains(CommandValueConverter.ControlModeConvTable.ToValue(opeMoni.ItemValue)))
                        {
                            m_processLog.OutputLog(string.Format("OC{0}͑ݒŖړIݒsſ͂܂B̂ŎO̓TȂĂsܷB", ds.MasterUnitAddr));

                            // A mode absent from DiagStateConvTable makes FirstOrDefault return
                            // the default pair, so the state becomes the default eState value.
                            ds.Status.State = DiagStateConvTable.FirstOrDefault(p => p.Key == CommandValueConverter.ControlModeConvTable.ToValue(opeMoni.ItemValue)).Value;

                            return;
                        }
                    }
                    catch (Exception)
                    {
                        m_processLog.OutputLog(string.Format("OC{0}͑ݒŖړIݒsſ͂܂B̂ŎO̓TȂĂsܷB[{1}]", ds.MasterUnitAddr, opeMoni.ItemValue));
                        ds.Status.State = eState.AbortedUndefined;
                        return;
                    }
                }
                m_waitObj.Set();
            });

            m_opeMonManager.ReplaceMoniorCycleCallback(act);
        }

        private void doDiagnoseCommunicationMAIfNeeded(IEnumerable<diagOcInfo> ocInfos)
        {
            // Runs the same checks as WaitControlMode but never sets m_waitObj. It only records
            // abort states for OCs whose mode changes while the stabilization wait runs.
            var act = new Action(() =>
            {
                foreach (var ds in ocInfos)
                {
                    var opeMoni = m_opeMonManager.GetMonitorDispTbl(ds.MasterUnitAddr, 0x02, new List<int>() { 0x52 });
                    if (!CheckNotNullAndEmpty(opeMoni))
                    {
                        m_processLog.OutputLog(string.Format("OC{0}̐뒆Ӂiʐ})eXgs܂B", ds.MasterUnitAddr));
                        ds.Status.State = eState.AbortedComErr;
                        continue;
                    }

                    try
                    {
                        var ctrlMode = CommandValueConverter.ControlModeConvTable.ToValue(opeMoni.ItemValue);
                        if (!diagCtrlMode.Contains(ctrlMode))
                        {
                            m_processLog.OutputLog(string.Format("OC{0}͑ݒŖړIݒsſ͂܂B̂ŎO̓TȂĂs܂B[{1}]", ds.MasterUnitAddr, opeMoni.ItemValue));
                            ds.Status.State = DiagStateConvTable.FirstOrDefault(p => p.Key == ctrlMode).Value;

                            return;
                        }
                    }
                    catch (Exception)
                    {
                        m_processLog.OutputLog(string.Format("OC{0}͑ݒŖړIݒsſ͂܂B̂ŎO̓TȂĂsܷB[{1}]", ds.MasterUnitAddr, opeMoni.ItemValue));
                        ds.Status.State = eState.AbortedUndefined;
                        return;
                    }
                }
            });

            m_opeMonManager.ReplaceMoniorCycleCallback(act);
        }

        /// <summary>
        /// 񓯊sil̂j[[hݒܷB
        /// </summary>
        /// <param name="ocInfo">ΏۂOC̏</param>
        /// <param name="diagGroup">O[vFA/B</param>
        private void doDiagnoseLevByDiagGroup(diagOcInfo ocInfo, eDiagGroup diagGroup)
        {
            // The test-run mode follows DiagnosticsMode from JudgeMode: Heat for Heating, Cool
            // otherwise.
            var driveMode = eDriveMode.Cool;
            if (ocInfo.DiagnosticsMode == eDiagMode.Heating)
            {
                driveMode = eDriveMode.Heat;
            }
            doDiagnoseLevByDiagGroup(ocInfo, diagGroup, eDriveState.TestRun, driveMode);
        }

        private void doDiagnoseLevByNotDiagGroup(diagOcInfo ocInfo, eDiagGroup diagGroup)
        {
            // The group not under test is set On in Fan mode.
            doDiagnoseLevByDiagGroup(ocInfo, diagGroup, eDriveState.On, eDriveMode.Fan);
        }

        private void doDiagnoseLevByDiagGroup(diagOcInfo ocInfo, eDiagGroup diagGroup, eDriveState onoff, eDriveMode mode)
        {
            // Monitoring is paused for the length of the sends and resumed in finally.
            m_opeMonManager.PauseOperationMonitor(this);

            var mtNetCom = new CommandSender.CommandSender(m_mtNetLibrary);
            // Only indoors in the chosen group's TargetIndoorsErrorStatusNone are commanded. The
            // query is lazy and is evaluated when the loop starts.
            var targetIndoors = ocInfo.indoorGroupInfos.Where(p => p.DiagGroup == diagGroup).SelectMany(p => p.TargetIndoorsErrorStatusNone);
            try
            {
                foreach (var p in targetIndoors)
                {
                    m_processLog.OutputLog(string.Format("BA{0}ɖ߂Ľސ{1}/ݒ[[h{2}({3})/FAIheBh{4}({5})/ݒx692{6}", p.Me.Address, (int)onoff, onoff.ToString(), (int)mode, mode.ToString(), (int)eFanSpeedValue.High1, eFanSpeedValue.High1.ToString()));
                    // Sends state, mode and fan speed High1 in that order, short-circuiting on the
                    // first failure, which marks the indoor CommError. The abort check runs after
                    // each indoor.
                    if (!mtNetCom.SetDriveState(p.Me.Address, onoff)
                        || !mtNetCom.SetDriveMode(p.Me.Address, mode)
                        || !mtNetCom.SetFanSpeedValue(p.Me.Address, eFanSpeedValue.High1))
                    {
                        m_processLog.OutputLog(string.Format("BA{0}ɃG[ĈVOĂ܂B", p.Me.Address));
                        p.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                    }
                    checkAbortion();
                }
            }
            finally
            {
                m_opeMonManager.ResumeOperationMonitor(this);
            }
        }

        /// <summary>
        /// IC-LEVf[h
        /// </summary>
        public void DiagnosisLEV(diagOcInfo ocInfo, eDiagGroup diagGroup, bool isOpenLockDiag, Dictionary<int, MonitorDispTbl[]> opeData_diag1 = null)
        {
            // OCs that are no longer diagnosis targets are skipped entirely.
            if (!ocInfo.IsDiagTarget) return;
            var targetIndoors = ocInfo.indoorGroupInfos.Where(p => p.DiagGroup == diagGroup).SelectMany(p => p.TargetIndoorsErrorStatusNone);   

            Action<diagOcInfo, indoorInfo, eDiagGroup, Dictionary<int, MonitorDispTbl[]>> action;
            if (ocInfo.DiagnosticsMode == eDiagMode.Heating)
            {
                // Heating has no open-lock check; only the close-lock check runs.
                if (isOpenLockDiag) return;
                action = DiagnosisLEV_Heating_Close;
            }
            else
            {
                if (isOpenLockDiag)
                {
                    action = DiagnosisLEV_Cooling_Open;
                }
                else
                {
                    action = DiagnosisLEV_Cooling_Close;
                }
            }

            foreach (var targetIndoor in targetIndoors)
            {
                // The snapshot argument is passed straight through; only the cooling open-lock
                // check uses it.
                action(ocInfo, targetIndoor, diagGroup, opeData_diag1);
            }
        }

        /// <summary>
        /// [[h
        /// </summary>
        /// <param name="ocInfo">OC </param>
        /// <param name="targetIndoor"> B</param>
        public void DiagnosisLEV_Cooling_Close(diagOcInfo ocInfo, indoorInfo targetIndoor, eDiagGroup diagGroup, Dictionary<int, MonitorDispTbl[]> opedata_diag1)
        {
            string okLogHeader = "BS";

            // Reads the indoor setting (0x02/0x10) and temperature (0x04) from live data; the
            // snapshot argument is not used.
            var opeg2 = m_opeMonManager.GetMonitorDispTbl(targetIndoor.Me.Address, 0x01, new List<int>() { 0x02, 0x10 });

            var opeTemp351 = m_opeMonManager.GetMonitorDispTbl(targetIndoor.Me.Address, 0x01, new List<int>() { 0x04 });

            if (!CheckConnectedOC(opeg2, opeTemp351))
            {
                m_processLog.OutputLog(string.Format(okLogHeader + "ɃG[Ĉꕔʂł͂܂BO̓TȂĂs܂B", targetIndoor.Me.Address));
                targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                return;
            }

            decimal settings = decimal.Parse(opeg2.ItemValue.Trim());
            decimal operationTemperature = decimal.Parse(opeTemp351.ItemValue.Trim());

            double threshold = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagCool_Close_Threshold_C : Parameter.ICLEVDiagnostics_DiagCool_Close_Threshold_F;

            // OK when the temperature is at least threshold below the setting. For example,
            // setting 26, threshold 2 and temperature 23 give 24 >= 23, which is OK; a temperature
            // of 25 would fail.
            var diagIsOk = settings - (decimal)threshold >= operationTemperature;
            // An OK verdict is never replaced. Across passes, one OK is final, while Failed or
            // Unknown can still become OK.
            if (targetIndoor.Diagnosis.HasCloseLockMalfunction != eDiaglock.OK)
            {
                targetIndoor.Diagnosis.HasCloseLockMalfunction = getDiaglockRange(diagIsOk);
            }

            m_processLog.OutputLog(string.Format(okLogHeader + "ݒx-2th:볍ܔqAN:Pm:{0}/gx:{1}/jF{2}/臍ܔ:{3}/ԉ[:{4}jݒɍꍇͣOłꍇĂƂFo܂B",
                targetIndoor.Me.Address, settings, threshold, operationTemperature, diagIsOk));

            m_processLog.OutputLog(string.Format(okLogHeader + "̐H臍ܔ:{0}"
                , targetIndoor.Me.Address, targetIndoor.Diagnosis.HasCloseLockMalfunction.ToString()));
        }

        /// <summary>
        /// [[h
        /// </summary>
        /// <param name="ocInfo">OC </param>
        /// <param name="targetIndoor"> B</param>
        public void DiagnosisLEV_Cooling_Open(diagOcInfo ocInfo, indoorInfo targetIndoor, eDiagGroup diagGroup, Dictionary<int, MonitorDispTbl[]> opedata_diag1)
        {
            // Chooses the two data sets to compare. Without a snapshot, only the tested group's
            // side is filled, with live data, and the other side is null. With a snapshot, the
            // tested group's side is the snapshot and the other side is live data.
            Dictionary<int, MonitorDispTbl[]> group_B, group_A;
            if (opedata_diag1 == null)
            {
                group_B = diagGroup == eDiagGroup.B ? m_opeMonManager.GetDispModel() : null;
                group_A = diagGroup == eDiagGroup.A ? m_opeMonManager.GetDispModel() : null;
            }
            else
            {
                group_B = diagGroup == eDiagGroup.B ? opedata_diag1 : m_opeMonManager.GetDispModel();
                group_A = diagGroup == eDiagGroup.A ? opedata_diag1 : m_opeMonManager.GetDispModel();
            }

            // Model codes 162 and 167 use the cRefRecOn variant; all other codes use cRefRecOff.
            if (!cRefRecCtrlModeJdg(ocInfo.Me.KisyuCode))
            {
                DiagnosisLEV_Cooling_Open_cRefRecOff(ocInfo, targetIndoor, group_A, group_B);
            }
            else
            {
                DiagnosisLEV_Cooling_Open_cRefRecOn(ocInfo, targetIndoor, group_A, group_B);
            }
        }

        /// <summary>
        /// HOC(63)F[[h
        /// </summary>
        /// <param name="ocInfo">OC </param>
        /// <param name="targetIndoor"> B</param>
        private void DiagnosisLEV_Cooling_Open_cRefRecOff(diagOcInfo ocInfo, indoorInfo targetIndoor, Dictionary<int, MonitorDispTbl[]> group_A, Dictionary<int, MonitorDispTbl[]> group_B)
        {
            // Needs both data sets, so in diagnosis 1, which has no snapshot, it returns without a
            // verdict.
            if (group_A == null || group_B == null)
            {
                return;
            }

            string diagLogHeader = "HOCBSd";

            MonitorDispTbl opegsB = getDispDetailInf(group_B, targetIndoor.Me.Address, 0x01, new List<int>() { 0x03 });
            MonitorDispTbl opegsA = getDispDetailInf(group_A, targetIndoor.Me.Address, 0x01, new List<int>() { 0x03 });

            if (!CheckConnectedOC(opegsB, opegsA))
            {
                m_processLog.OutputLog(string.Format(diagLogHeader + "ɃG[Ĉꕔʂł͂܂BO̓TȂĂs܂B", targetIndoor.Me.Address));
                targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                return;
            }

            decimal yB = decimal.Parse(opegsB.ItemValue.Trim());
            decimal yA = decimal.Parse(opegsA.ItemValue.Trim());

            double threshold = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold_Y_C : Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold_Y_F;

            // OK when item 0x03 differs by at least the threshold between the two data sets. For
            // example, 12.5 and 8.0 with threshold 3 give 4.5 >= 3, which is OK.
            var diagIsOk = Math.Abs(yB - yA) >= (decimal)threshold;

            if (targetIndoor.Diagnosis.HasOpenLockMalfunction != eDiaglock.OK)
            {
                targetIndoor.Diagnosis.HasOpenLockMalfunction = getDiaglockRange(diagIsOk);
            }

            m_processLog.OutputLog(string.Format(diagLogHeader + "ݒx-2th(5926{0}jAOxD(1681{1})-Xvh633{2}/jF{3}/J:{4}ԉ[:˖死NۗZ͔͈ŁA臍ܔ{4}ƂŌꍇƂFo展܂B",
                targetIndoor.Me.Address, yB, yA, threshold, diagIsOk));

            m_processLog.OutputLog(string.Format(diagLogHeader + "̐H臍ܔ:{0}/{1}", targetIndoor.Me.Address, targetIndoor.Diagnosis.HasOpenLockMalfunction.ToString()));
        }

        /// <summary>
        /// HOC(67)F[[h
        /// </summary>
        /// <param name="ocInfo">OC </param>
        /// <param name="targetIndoor"> B</param>
        private void DiagnosisLEV_Cooling_Open_cRefRecOn(diagOcInfo ocInfo, indoorInfo targetIndoor, Dictionary<int, MonitorDispTbl[]> group_A, Dictionary<int, MonitorDispTbl[]> group_B)
        {
            string diagLogHeader = "HOCBSd";

            bool _OK, _NG;
            // Computes two flags from the B data set; each one is a separate way to reach OK
            // below.
            this.DiagLockSetting(diagLogHeader, ocInfo, targetIndoor, group_B, out _OK, out _NG);

            bool diagIsOk;
            eDiaglock result_ref = eDiaglock.Unknown;
            bool beenSpecialDiag = false;

            // If one data set is missing, as in diagnosis 1, the result is Failed only when both
            // flags are false; otherwise it stays Unknown.
            if (group_A == null || group_B == null)
            {
                if (getDiaglockRange(_OK || _NG) == eDiaglock.Failed)
                {
                    result_ref = eDiaglock.Failed;
                }
            }
            else
            {
                MonitorDispTbl opefdB = getDispDetailInf(group_B, targetIndoor.Me.Address, 0x01, new List<int>() { 0x04 });
                MonitorDispTbl opefdA = getDispDetailInf(group_A, targetIndoor.Me.Address, 0x01, new List<int>() { 0x04 });

                if (!CheckConnectedOC(opefdB, opefdA))
                {
                    m_processLog.OutputLog(string.Format(diagLogHeader + "ɃG[Ĉꕔʂł͂܂BO̓TȂĂs܂B", targetIndoor.Me.Address));
                    targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                    return;
                }

                decimal zB = decimal.Parse(opefdB.ItemValue.Trim());
                decimal zA = decimal.Parse(opefdA.ItemValue.Trim());

                double f = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_C : Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold3_R2_F;
                // Third condition: item 0x04 moved by no more than f between the data sets. For
                // example, 20.0 and 21.5 with f 2 give 1.5 <= 2, which passes.
                diagIsOk = Math.Abs(zB - zA) <= (decimal)f;

                m_processLog.OutputLog(string.Format(diagLogHeader + "ݒx-2th(6116{0}jAxD(1681{1})-6088{2}/jF621@Xvh̨/J:{3}臍ܔ˖ial1jLɪѕԉ[:{4}ɂĂƔf2jׁA850IʋĎOCO,߷,١,o,ãղ=1ށj߹"
                    , targetIndoor.Me.Address, zB, zA, f, diagIsOk));

                // Any of the three conditions gives OK. beenSpecialDiag marks an OK that came from
                // _OK alone and adds a note to the log.
                result_ref = getDiaglockRange(_OK || _NG || diagIsOk);
                beenSpecialDiag = _OK && !_NG && !diagIsOk;
            }

            // An existing OK is kept. A CommError from the read just above returns before this
            // point, but one set inside DiagLockSetting does not.
            if (targetIndoor.Diagnosis.HasOpenLockMalfunction != eDiaglock.OK)
            {
                targetIndoor.Diagnosis.HasOpenLockMalfunction = result_ref;
            }

            m_processLog.OutputLog(string.Format(diagLogHeader + "̐H臍ܔ:{0}/{1}", targetIndoor.Me.Address, targetIndoor.Diagnosis.HasOpenLockMalfunction.ToString() + (beenSpecialDiag ? "Bݒ͂ňǓɉevߗ" : "")));
        }

        private void DiagLockSetting(string diagLogHeader, diagOcInfo ocInfo, indoorInfo targetIndoor, Dictionary<int, MonitorDispTbl[]> group_B, out bool _OK, out bool _NG)
        {
            _OK = false;
            _NG = false;

            // Reads the setting x (0x02/0x10), item 0x03 as y and item 0x04 as z from the B data
            // set. An unreadable value marks CommError and leaves both flags false.
            MonitorDispTbl opeg2 = getDispDetailInf(group_B, targetIndoor.Me.Address, 0x01, new List<int>() { 0x02, 0x10 });
            MonitorDispTbl opegs = getDispDetailInf(group_B, targetIndoor.Me.Address, 0x01, new List<int>() { 0x03 });
            MonitorDispTbl opefd = getDispDetailInf(group_B, targetIndoor.Me.Address, 0x01, new List<int>() { 0x04 });

            if (!CheckConnectedOC(opeg2, opegs, opefd))
            {
                m_processLog.OutputLog(string.Format(diagLogHeader + "ɃG[Ĉꕔʂł͂܂BO̓TȂĂs܂B", targetIndoor.Me.Address));
                targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                return;
            }

            decimal x = decimal.Parse(opeg2.ItemValue.Trim());
            decimal y = decimal.Parse(opegs.ItemValue.Trim());
            decimal z = decimal.Parse(opefd.ItemValue.Trim());

            double e = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_C : Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold1_R2_F;
            // _OK is set when y is more than e below x, and _NG when z is more than f below x. For
            // example, x 27, e 5 and y 20 give 22 > 20, so _OK is set; f 3 and z 25 give 24 > 25,
            // so _NG stays false.
            _OK = x - (decimal)e > y;
            double f = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_C : Parameter.ICLEVDiagnostics_DiagCool_Open_Threshold2_R2_F;
            _NG = x - (decimal)f > z;

            m_processLog.OutputLog(string.Format(diagLogHeader + "ݒx-3th{4}AO(OC{0}xD^{1})-Xvh=OĉCڐFO˔NPFT/ɂĂƔf悤оׁj臍ܔ͐H腂WV땪NHS!Bv͑΍TR߷ 臍ܔ{2}/臍ܔՐT΍:{3}", targetIndoor.Me.Address, x, e, y, _OK));
            m_processLog.OutputLog(string.Format(diagLogHeader + @"ݒx-3th{4}AOxD(OC{0}xD^{1})-OĂ蔻f-噪ܔok{2}/OĉCڐFO˔NPFT/ɂĂƔff=1؂o焎偟f߼H腁l20022402oὴ: ^todo׳āH\͂Ȃ薳ʂɂĂ:臍ܔՐT΍:{3}", targetIndoor.Me.Address, x, f, z, _NG));
        }

        /// <summary>
        /// [[h
        /// </summary>
        /// <param name="ocInfo">OC </param>
        /// <param name="targetIndoor"> B</param>
        public void DiagnosisLEV_Heating_Close(diagOcInfo ocInfo, indoorInfo targetIndoor, eDiagGroup diagGroup, Dictionary<int, MonitorDispTbl[]> opedata_diag1)
        {
            string diagLogHeader = "Heating close-lock check: ";
            MonitorDispTbl opeRef = null;
            string refLabel;
            double threshold;

            // For models 162 and 167 the reference is item 0x06 of the first 0x84 unit on the OC,
            // and without such a unit the indoor is marked CommError. Other models use item 0x24
            // at MasterUnitAddr.
            if (cRefRecCtrlModeJdg(ocInfo.Me.KisyuCode))
            {
                var masterAddress = getMasterAddress(ocInfo);
                if (!masterAddress.HasValue)
                {
                    m_processLog.OutputLog(string.Format(diagLogHeader + "indoor unit {0}: reference unit not found, excluded.", targetIndoor.Me.Address));
                    targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                    return;
                }
                opeRef = m_opeMonManager.GetMonitorDispTbl(masterAddress.Value, 0x01, new List<int>() { 0x06 });
                refLabel = "R2";
                threshold = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_C : Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_R2_F;
            }
            else
            {
                opeRef = m_opeMonManager.GetMonitorDispTbl(ocInfo.MasterUnitAddr, 0x01, new List<int>() { 0x24 });
                refLabel = "Y";
                threshold = isCelsiusMode() ? Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_C : Parameter.ICLEVDiagnostics_DiagHeat_Close_Threshold_Y_F;
            }

            var opeTemp = m_opeMonManager.GetMonitorDispTbl(targetIndoor.Me.Address, 0x01, new List<int>() { 0x04 });
            if (!CheckConnectedOC(opeTemp, opeRef))
            {
                m_processLog.OutputLog(string.Format(diagLogHeader + "indoor unit {0}: monitor data error, excluded.", targetIndoor.Me.Address));
                targetIndoor.ErrorStatus = eDiagErrorStatusIndoor.CommError;
                return;
            }

            decimal operationTemperature = decimal.Parse(opeTemp.ItemValue.Trim());
            decimal refTemperature = decimal.Parse(opeRef.ItemValue.Trim());

            // OK when the indoor temperature is no more than threshold below the reference. For
            // example, reference 40, threshold 8 and indoor 35 give 32 <= 35, which is OK; an
            // indoor temperature of 30 fails.
            var diagIsOk = refTemperature - (decimal)threshold <= operationTemperature;
            if (targetIndoor.Diagnosis.HasCloseLockMalfunction != eDiaglock.OK)
            {
                targetIndoor.Diagnosis.HasCloseLockMalfunction = getDiaglockRange(diagIsOk);
            }

            m_processLog.OutputLog(string.Format(diagLogHeader + "indoor unit {0}: {1} temperature {2} - threshold {3} <= indoor temperature {4} : {5}",
                targetIndoor.Me.Address, refLabel, refTemperature, threshold, operationTemperature, diagIsOk));
            m_processLog.OutputLog(string.Format(diagLogHeader + "indoor unit {0}: result {1}",
                targetIndoor.Me.Address, targetIndoor.Diagnosis.HasCloseLockMalfunction.ToString()));
        }

        /// <summary>
        /// MAŒڂɂĎ̔肪s䖔܂
        /// </summary>
        /// <param name="dispModels">Ď\f[^</param>
        /// <param name="address">AhX</param>
        /// <param name="convTblNo">ϊeuԍ</param>
        /// <param name="itemNo">ڂԍ</param>
        private MonitorDispTbl getDispDetailInf(Dictionary<int, MonitorDispTbl[]> dispModels, int address, int convTblNo, IEnumerable<int> itemNo)
        {
            // Returns null when the address is absent or has no item array. Otherwise the first
            // item in array order that matches the table number and any listed item number wins,
            // so the order of the list gives no priority.
            if (!dispModels.ContainsKey(address))
            {
                return null;
            }
            MonitorDispTbl[] items = dispModels[address];
            if (items == null)
            {
                return null;
            }
            return items.FirstOrDefault(p => p.ConvTableFileNo == convTblNo && itemNo.Contains(p.ItemNo));
        }

        private bool isCelsiusMode()
        {
            // Only Celius counts as Celsius here, and any other display type selects the _F
            // thresholds. JudgeMode, by contrast, picks _F only for Fahrenheit.
            return m_mtNetLibrary.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Celius;
        }

        private Nullable<int> getMasterAddress(diagOcInfo ocInfo)
        {
            // The first 0x84 unit in list order, or null if there is none.
            var masterUnit = ocInfo.Me.ConnectInfo.UnitList.FirstOrDefault(ua => ua.AttributeCode == 0x84);
            return (masterUnit != null) ? (Nullable<int>)masterUnit.Address : null;
        }

        private eDiaglock getDiaglockRange(bool diagIsOk)
        {
            return diagIsOk ? eDiaglock.OK : eDiaglock.Failed;
        }

        /// <summary>
        /// Maps disallowed control modes to the abort state recorded on the OC. A mode found
        /// neither here nor in diagCtrlMode yields the default eState value.
        /// </summary>
        private static Dictionary<eControlMode, eState> DiagStateConvTable = new Dictionary<eControlMode, eState>()
        {
            { eControlMode.PipeCleaning, eState.AbortedCleaningMode },
            { eControlMode.Stop, eState.AbortedStopMode },
            { eControlMode.ThermoOff, eState.AbortedThermoOffMode },
            { eControlMode.ErrorStop, eState.AbortedAbnomalStopMode },
            { eControlMode.Initial, eState.AbortedInitialMode },
            { eControlMode.InitialOperation, eState.AbortedInitialMode },
            { eControlMode.RefLeakDetec, eState.AbortedLeakDetectionMode },
            { eControlMode.Defrost, eState.AbortedDefrostMode },
        };

        /// <summary>
        /// ^CݒibP`SOԁj
        /// </summary>
        private class sendData
        {
            /// <summary>
            /// Holds one indoor's drive state, mode and temperature, both for the presets in
            /// m_sendDataTable and as the grouping key in getMalfunctionGroup.
            /// </summary>
            public eDriveState OnOff { get; private set; }
            public eDriveMode Mode { get; private set; }
            public double Temperature { get; private set; }
            public sendData(eDriveState onoff, eDriveMode mode, double temp)
            {
                this.OnOff = onoff;
                this.Mode = mode;
                this.Temperature = temp;
            }

            public override bool Equals(object obj)
            {
                // Equality compares all three fields, and the hash combines the same fields, so
                // equal keys hash alike as Dictionary requires.
                var other = obj as sendData;
                if (other == null) return false;
                return OnOff == other.OnOff && Mode == other.Mode && Temperature == other.Temperature;
            }

            public override int GetHashCode()
            {
                return OnOff.GetHashCode() ^ Mode.GetHashCode() ^ Temperature.GetHashCode();
            }
        }

        private UnitAttribute ToUnitAttribute(Units existUnit)
        {
            // Looks up by the listed unit's address in m_mtNetLibrary.UnitAttributeInfo; the
            // Indoor and Bc variants below read UnitInfoManager.UnitAttributeInfo instead.
            return m_mtNetLibrary.UnitAttributeInfo[existUnit.Address];
        }

        private UnitAttribute ToUnitAttributeInvalid(Units existUnit)
        {
            return m_mtNetLibrary.UnitAttributeInfo[existUnit.Address];
        }

        private UnitAttributeOC ToUnitAttributeOC(int address)
        {
            // The as-cast returns null for attributes that are not OCs, and CreateDiagnosticsData
            // filters those out.
            return m_mtNetLibrary.UnitAttributeInfo[address] as UnitAttributeOC;
        }

        private diagOcInfo ToDiagOcInfo(UnitAttributeOC oc)
        {
            return CreateDiagOcInfo(oc);
        }

        private UnitAttribute ToIndoorAttribute(Units existUnit)
        {
            return m_mtNetLibrary.UnitInfoManager.UnitAttributeInfo[existUnit.Address];
        }
        private UnitAttribute ToIndoorInvalidAttribute(Units existUnit)
        {
            return m_mtNetLibrary.UnitInfoManager.UnitAttributeInfo[existUnit.Address];
        }

        private bool isPaIDUModel(indoorInfo p)
        {
            return isBcInconsistencyGroup(p.Me);
        }

        private UnitAttribute ToBcAttribute(Units existUnit)
        {
            return m_mtNetLibrary.UnitInfoManager.UnitAttributeInfo[existUnit.Address];
        }

        private bool IsDiagTargetdiagOcInfo(diagOcInfo p)
        {
            // Selects OCs that are still targets but whose current control mode fails CheckMA, so
            // Alert1 can abort them.
            return p.IsDiagTarget && !CheckMA(p);
        }
    }
}
