/*
 * Polls an indoor unit and writes its type, group, branch, connection, operation, mode,
 * temperature and error data into UnitAtr. Simple mode runs four single reads through base-class
 * helpers. Normal and Detail send one nine-slot batch through MultiPolling and decode it by
 * position; in Normal, the four operation-related slots hold dummy requests so the indices stay
 * fixed. Most results are stored only when UnitAtr implements IIndoorSeries or IOperationStatus,
 * so a record without those interfaces skips them. UnitAtr.IndividualMonitor is called last.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 個別監視クラス（室内機）
    /// </summary>
    internal class IndividualMonitorBU : IndividualMonitorBase, IIndividualMonitor
    {
        #region コンストラクタ
        /// <summary>
        /// 個別監視クラス（室内機）のコンストラクタ
        /// </summary>
        /// <param name="a">ユニット情報クラスのインスタンス</param>
        internal IndividualMonitorBU(UnitAttribute a)
          : base(a)
        {
        }
        #endregion

        #region メソッド

        /// <summary>
        ///簡易監視を行う
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 定格能力記録の取得
            this.SetCapacity397EF0Monitor(true, true);
            // 0x0064 号機番号要求
            this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._2);
            // 0x006C グループ№要求
            this.SetGroupNoMonitor();
            // 0x006E 分岐№要求
            this.SetBranchNoMonitor();

            // Tells the unit record that a simple pass finished, after the four reads above.
            UnitAtr.IndividualMonitor(IndividualMonitorMode.Simple);
        }

        /// <summary>
        ///個別監視を行う
        /// </summary>
        /// <param name="monitorMode">ットモニターモード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Simple mode returns here, so none of the locals below are used in that case.
            if (monitorMode == IndividualMonitorMode.Simple) { this.IndividualMonitorSimple(); return; }

            // Most locals are declared without a value because the analyzer calls fill them
            // through out. Each one is read only inside the branch that ran its decoder.
            int mSpec;
            string softwareVersion;
            string subSoftwareVersion;
            // 999 is what SetCapacity receives on the legacy path if MonitorCapacityInfo leaves
            // the value unchanged.
            int legacyCapacity = 999;
            int bitMulti;
            string unitTypeName;
            int groupNo;
            int branchNo;
            // Stays blank, and is still written at the end, if no connection info arrives.
            ConnectInfo connectInfo = new ConnectInfo();
            int capacity;
            int onOff;
            int onOffRep;
            int autoChangeover;
            int mode;
            double tempAirSet;
            double tempAirIntake;
            string errorCode;

            //アドレス取得
            int addr = UnitAtr.Address;

            // 0x0062 個別監視要求
            SessionInfo kisyuIdMonReq = MnetCommandsGenerator.KisyuIdMonReq(addr);
            // 0x006C グループ№要求
            SessionInfo groupMonReq = MnetCommandsGenerator.GroupMonReq(addr);
            // 0x006E 分岐№要求
            SessionInfo branchMonReq = MnetCommandsGenerator.BunkiMonReq(addr);
            // 0x0100 接続情報読み込み要求
            SessionInfo ConnectInfoMonReq = MnetCommandsGenerator.ConnectInfoMonReq(addr, MnetCommandsGenerator.RcvMax._18);
            // 0x6F 運転情報要求
            SessionInfo operationMonReq = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.OperationMonReq(addr) : DummyMonReq();
            // 0x6E 運転モード要求
            SessionInfo modeMonReq = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ModeMonReq(addr) : DummyMonReq();
            // 0x66 温度読み込み要求（設定・吸込）
            SessionInfo tempObjMon = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.TempObjMon(addr) : DummyMonReq();
            // 0x0102 エラー履歴読み込み要求
            SessionInfo errorHistoryMonReq = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(addr) : DummyMonReq();

            //個別監視要求コマンドしすて作成
            CommandSet monReq = new CommandSet();
            //バリエーション用
            monReq.Add(kisyuIdMonReq);
            // Slots 1 and 2 are group number and branch number; slot 0 is the type read.
            monReq.Add(groupMonReq);
            monReq.Add(branchMonReq);

            //for vLink
            if (UnitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // On the vLink path connection info is fetched separately with the _2 receive
                // limit, while the batched read on other links uses _18.
                this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);

                // Holds slot 3 so that slots 4 to 8 line up in both paths.
                monReq.Add(this.DummyMonReq());
            }
            else
            {
                monReq.Add(ConnectInfoMonReq);
            }
            // Slots 4 to 7 are operation, mode, temperature and error history; in Normal mode all
            // four are dummies.
            monReq.Add(operationMonReq);
            monReq.Add(modeMonReq);
            monReq.Add(tempObjMon);
            monReq.Add(errorHistoryMonReq);

            //通電要求コマンドインスタンス作成（電源投入ONの場合はブロークンヒューズユニット正常監視のため、デフォルトで送る）
            SessionInfo powerStatusMonReq = MnetCommandsGenerator.PowerStatusMonReq(addr);
            // Slot 8, power status, is a real request in every mode.
            monReq.Add(powerStatusMonReq);

            // マルチポーリング実行
            CommandSet monRes = this.MultiPolling(monReq);
            // Power state is read from the request object, which holds its replies after
            // MultiPolling, so it does not depend on slot positions.
            this.SetUnitPowerStatus(powerStatusMonReq);
            // A slot is decoded only if it got at least one reply command, and only the first
            // command is used.
            if (monRes[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.TypeMonICRes(monRes[0].ResponseCommands[0],
                                UnitAtr.KisyuCode,
                                out mSpec,
                                out softwareVersion,
                                out subSoftwareVersion,
                                out capacity,
                                out bitMulti,
                                out unitTypeName);

                // When an mSpec is reported, the capacity decoded from slot 0 is used. MSPEC_NON
                // leads to a second query that supplies mSpec, capacity and the other values
                // through ref.
                if (mSpec != MainteToolNetLibrary.MSPEC_NON)
                {
                    //機種毎の情報を作成
                    UnitAtr.SetUnitInformation(mSpec, bitMulti, softwareVersion, subSoftwareVersion, "", unitTypeName);
                    // Capacity is stored only on records that implement IOperationStatus.
                    if (UnitAtr is IOperationStatus)
                    {
                        ((IOperationStatus)UnitAtr).SetCapacity(capacity);
                    }
                }
                else
                {
                    //旧機種は別途情報を取る
                    UnitAtr.MonitorCapacityInfo(addr, UnitAtr.AttributeCode, UnitAtr.KisyuCode, ref legacyCapacity, ref bitMulti, ref mSpec, ref unitTypeName, ref softwareVersion);
                    //機種毎の情報を作成
                    UnitAtr.SetUnitInformation(mSpec, bitMulti, softwareVersion, subSoftwareVersion, "", unitTypeName);
                    // On this path the capacity comes from MonitorCapacityInfo, not from the value
                    // decoded from slot 0.
                    if (UnitAtr is IOperationStatus)
                    {
                        ((IOperationStatus)UnitAtr).SetCapacity(legacyCapacity);
                    }
                }

            }
            // Group and branch numbers are stored only on records that implement IIndoorSeries.
            if (monRes[1].ResponseCommands.Count > 0 && UnitAtr is IIndoorSeries)
            {
                MnetCommandsAnalyzer.GroupMonRes(monRes[1].ResponseCommands[0],
                                                                    out groupNo);
                ((IIndoorSeries)UnitAtr).SetGroupNo(groupNo);
            }
            if (monRes[2].ResponseCommands.Count > 0 && UnitAtr is IIndoorSeries)
            {
                MnetCommandsAnalyzer.BunkiMonRes(monRes[2].ResponseCommands[0],
                                                                   out branchNo);
                ((IIndoorSeries)UnitAtr).SetBranchNo(branchNo);
            }
            if (monRes[3].ResponseCommands.Count > 0)
            {
                // Connection info is decoded from the whole session rather than from its first
                // command.
                MnetCommandsAnalyzer.ConnectInfoMonRes(monRes[3],
                                                                   out connectInfo);
            }
            // Written whether or not slot 3 answered: the value is the vLink result, the slot 3
            // result, or a blank ConnectInfo.
            UnitAtr.SetConnectInfo(connectInfo);
            if (monRes[4].ResponseCommands.Count > 0 && UnitAtr is IIndoorSeries)
            {
                // onOffRep and autoChangeover are decoded but not kept; only onOff reaches the
                // unit record.
                MnetCommandsAnalyzer.OperationMonRes(monRes[4].ResponseCommands[0],
                                                                    out onOff,
                                                                    out onOffRep,
                                                                    out autoChangeover);
                ((IIndoorSeries)UnitAtr).SetOnOff(onOff);
            }
            if (monRes[5].ResponseCommands.Count > 0 && UnitAtr is IIndoorSeries)
            {
                MnetCommandsAnalyzer.ModeMonRes(monRes[5].ResponseCommands[0],
                                                                     out mode);
                ((IIndoorSeries)UnitAtr).SetMode(mode);
            }
            if (monRes[6].ResponseCommands.Count > 0 && UnitAtr is IIndoorSeries)
            {
                // Only the set temperature is stored; the intake temperature decoded with it is
                // dropped.
                MnetCommandsAnalyzer.TempObjMonRes(monRes[6].ResponseCommands[0],
                                                                   out tempAirSet,
                                                                   out tempAirIntake);
                ((IIndoorSeries)UnitAtr).SetTempAirSet(tempAirSet);
            }
            // The error code is stored only on records that implement IOperationStatus.
            if (monRes[7].ResponseCommands.Count > 0 && UnitAtr is IOperationStatus)
            {
                MnetCommandsAnalyzer.ErrorHistoryMonRes(monRes[7].ResponseCommands[0],
                                                                    out errorCode);
                ((IOperationStatus)UnitAtr).SetErrorCode(errorCode);
            }
            //独自機種のフラグを設定
            if (UnitAtr is IIndoorSeries)
            {
                ((IIndoorSeries)UnitAtr).SetIsHalfStepEnabled(true);
            }

            //ユニット名称の設定
            UnitAtr.SetUnitTypeName(UnitAtr.GetKisyuLabel(false));

            // Called after every write above, so the unit record sees the full set of refreshed
            // values.
            UnitAtr.IndividualMonitor(monitorMode);
        }
        #endregion
    }
}
