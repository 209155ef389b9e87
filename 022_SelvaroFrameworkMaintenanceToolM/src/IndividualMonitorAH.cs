/*
 * Reads an AH unit's details from the network and stores them on its UnitAttribute. Simple mode
 * runs three base-class monitor helpers and marks the search done. The other modes first read
 * capacity and model data through the attribute, then build one CommandSet whose slots 0 to 5 are
 * fixed. They poll it once with MultiPolling and copy each answered slot into the attribute by
 * index. Slots that a mode does not need, or that the HTTPS gateway path handles separately, hold
 * dummy requests so the indexes never shift.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// AH個別情報監視
    /// </summary>
    internal class IndividualMonitorAH : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorAH(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別情報監視(簡易監視用)
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 機種能力
            SetCapacity397E40Monitor();

            // コネクト情報
            SetConnectInfoMonitor(RcvMax._18);

            SetGroupNoMonitor();

            // The unit is marked searched last, once the AH-specific values are stored.
            this.vd.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 個別情報監視
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Simple mode returns here, and none of the batch below is sent.
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
                return;
            }

            // 初期化
            ConnectInfo connectInfo = new ConnectInfo();

            int adr = CurUnitAttribute.Address;

            // 機種情報
            int typeCode = 999;
            int mSpec = 999;
            int softVerNum = 999;
            string softwareVersion = "";
            string kisyuName = "";
            // The 999 and empty values are placeholders passed by ref. MonitorCapacityInfo
            // overwrites those it fills, and whatever remains goes to SetUnitInformation.
            CurUnitAttribute.MonitorCapacityInfo(adr, CurUnitAttribute.AttributeCode, CurUnitAttribute.KisyuCode, ref typeCode, ref mSpec, ref softVerNum, ref kisyuName, ref softwareVersion);
            // The sub-software version and the next text field are passed empty for this unit
            // kind.
            CurUnitAttribute.SetUnitInformation(softVerNum, mSpec, softwareVersion, "", "", kisyuName);

            // Mnetコマンド設定
            CommandSet mCommandSet;
            mCommandSet = new CommandSet();

            // Request order fixes the result indexes used below: 0 capacity/switch, 1 group, 2
            // operation, 3 error history, 4 connect info, 5 power status.
            mCommandSet.Add(SwitchMonitor(adr));
            mCommandSet.Add(GroupMonReq(adr));
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? AirOpareteMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            if (CurUnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._18);
                // The dummy keeps connect info at slot 4 and power status at slot 5 when connect
                // info is fetched by the separate call above.
                mCommandSet.Add(DummyMonReq());
            }
            else
            {
                mCommandSet.Add(ConnectInfoMonReq(adr, RcvMax._18));
            }
            // 状態監視
            SessionInfo sessionInfoPowerStatus;
            // The session object is kept so SetUnitPowerStatus can read its reply after polling,
            // without going through a slot index.
            sessionInfoPowerStatus = PowerStatusMonReq(adr);
            mCommandSet.Add(sessionInfoPowerStatus);

            // ポーリング
            CommandSet monitoringResult;
            // A single MultiPolling call sends every request. Each slot is then checked for at
            // least one response before it is parsed, so an unanswered slot leaves the attribute's
            // earlier value in place.
            monitoringResult = MultiPolling(mCommandSet);

            SetUnitPowerStatus(sessionInfoPowerStatus);

            // 能力
            if (monitoringResult[0].ResponseCommands.Count > 0)
            {
                int capacity;
                string unitTypeName;
                SwitchMonResForAH(monitoringResult[0].ResponseCommands[0], out capacity, out unitTypeName);
                // Capacity is stored only for attributes implementing IOperationStatus, while the
                // type name is set either way.
                if (CurUnitAttribute is IOperationStatus)
                {
                    ((IOperationStatus)CurUnitAttribute).SetCapacity(capacity);
                }

                // 機種名を設定
                CurUnitAttribute.SetUnitTypeName(unitTypeName);
            }

            // グループNo.
            if (CurUnitAttribute is IIndoorSeries && monitoringResult[1].ResponseCommands.Count > 0)
            {
                int groupNo;
                GroupMonRes(monitoringResult[1].ResponseCommands[0], out groupNo);
                ((IIndoorSeries)CurUnitAttribute).SetGroupNo(groupNo);
            }

            // 運転状態・モード・目標温度
            if (CurUnitAttribute is IIndoorSeries && monitoringResult[2].ResponseCommands.Count > 0)
            {
                int onOff;
                int mode;
                double tempAirSet;
                // Slot 2 carries a real operation request only in Detail mode and is a dummy
                // request in Normal mode.
                AirOpareteMonRes(monitoringResult[2].ResponseCommands[0], out onOff, out mode, out tempAirSet);
                ((IIndoorSeries)CurUnitAttribute).SetOnOff(onOff);
                ((IIndoorSeries)CurUnitAttribute).SetMode(mode);
                ((IIndoorSeries)CurUnitAttribute).SetTempAirSet(tempAirSet);
            }

            // エラー情報
            if (CurUnitAttribute is IOperationStatus && monitoringResult[3].ResponseCommands.Count > 0)
            {
                string errorCode;
                // As with slot 2, the error-history request is real only in Detail mode.
                ErrorHistoryMonRes(monitoringResult[3].ResponseCommands[0], out errorCode);
                ((IOperationStatus)CurUnitAttribute).SetErrorCode(errorCode);
            }

            // コネクト情報設定
            if (monitoringResult[4].ResponseCommands.Count > 0)
            {
                // The whole session is passed, not a single response command.
                ConnectInfoMonRes(monitoringResult[4], out connectInfo);
            }
            // Connect info is stored even without a reply. In that case it is the empty
            // ConnectInfo created at the start, or the one filled by SetConnectInfoMonitor on the
            // HTTPS path.
            CurUnitAttribute.SetConnectInfo(connectInfo);



            // 機種名を設定
            CurUnitAttribute.SetUnitTypeName(CurUnitAttribute.GetKisyuLabel());

            // Reports the mode that actually ran, Normal or Detail, as completed.
            this.vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
