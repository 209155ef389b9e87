/*
 * Reads a unit's software versions and connection data over the network and stores them on its
 * UnitAttribute. Simple mode only runs the base connect-info monitor. Other modes batch three
 * requests: a version request, then connect info (or a dummy when the HTTPS gateway path reads
 * connect info separately), then power status. They poll these together and parse slots 0 and 1 by
 * index.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// CCH個別情報監視
    /// </summary>
    internal class IndividualMonitorAHC : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorAHC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別情報監視(簡易監視用)
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // コネクト情報
            SetConnectInfoMonitor(RcvMax._18);

            this.vd.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 個別情報監視
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
                return;
            }

            // softVerNum keeps 999 throughout this method, and the version strings stay empty if
            // the version request gets no answer.
            int softVerNum = 999;
            string softwareVersion = "";
            string subSoftwareVersion = "";

            SessionInfo sessionInfoVersionMonitor;
            sessionInfoVersionMonitor = VersionMonReq(CurUnitAttribute.Address);
            SessionInfo sessionInfoConnectInfoMonitor;
            sessionInfoConnectInfoMonitor = ConnectInfoMonReq(CurUnitAttribute.Address, RcvMax._18);

            CommandSet mCommandSet;
            mCommandSet = new CommandSet();
            // Slot 0 is the version request, slot 1 is connect info or a dummy, and slot 2 is
            // power status.
            mCommandSet.Add(sessionInfoVersionMonitor);

            ConnectInfo connectInfo = new ConnectInfo();
            if (CurUnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._18);

                // The dummy keeps slot 1 occupied so power status stays at slot 2.
                mCommandSet.Add(DummyMonReq());
            }
            else
            {
                mCommandSet.Add(sessionInfoConnectInfoMonitor);
            }

            // 状態監視
            SessionInfo sessionInfoPowerStatus;
            sessionInfoPowerStatus = PowerStatusMonReq(CurUnitAttribute.Address);
            mCommandSet.Add(sessionInfoPowerStatus);

            CommandSet monitoringResult;
            monitoringResult = MultiPolling(mCommandSet);

            // Power status is read from the kept session object, not through its slot index.
            SetUnitPowerStatus(sessionInfoPowerStatus);

            if (monitoringResult[0].ResponseCommands.Count > 0)
            {
                bool status;
                string dispUnitTye;         // 対応盤
                string devAdrSub;           // 割当機能コード
                string unitCoolingMode;     // 冷蔵・冷凍モード
                string befSoftwareVersion;  // 以前のソフトウェアバージョン

                // Only the two version strings leave this block; the other outputs are locals
                // scoped to it.
                VersionMonRes(monitoringResult[0].ResponseCommands[0], out status, out dispUnitTye, out devAdrSub, out unitCoolingMode, out softwareVersion, out subSoftwareVersion, out befSoftwareVersion);
            }

            if (monitoringResult[1].ResponseCommands.Count > 0)
            {
                ConnectInfoMonRes(monitoringResult[1], out connectInfo);
            }

            // The numeric spec field is passed as 999 and the last two text fields empty.
            CurUnitAttribute.SetUnitInformation(softVerNum, 999, softwareVersion, subSoftwareVersion, "", "");
            CurUnitAttribute.SetConnectInfo(connectInfo);


            this.vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
