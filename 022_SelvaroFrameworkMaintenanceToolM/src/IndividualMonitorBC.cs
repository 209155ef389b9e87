/*
 * Polls a branch-controller unit over the Mnet link and copies what it learns into the unit record
 * UnitAtr held by the base class. Simple mode only refreshes connection info and hands off. Normal
 * and Detail build one CommandSet whose slot order is fixed, send it once through MultiPolling and
 * decode each reply by that same index. A second single-request poll reads switch data when the
 * software version is new enough. The decoded values are written back to UnitAtr, and
 * UnitAtr.IndividualMonitor is called last with the requested mode.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 個別監視クラス（分岐コントローラ）
    /// </summary>
    internal class IndividualMonitorBC : IndividualMonitorBase, IIndividualMonitor
    {
        #region コンストラクタ
        /// <summary>
        /// 個別監視クラス（分岐コントローラ）のコンストラクタ
        /// </summary>
        /// <param name="a">ユニット情報クラスのインスタンス</param>
        internal IndividualMonitorBC(UnitAttribute a)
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
            // Simple mode asks only for connection info, with the same _18 receive limit the full
            // poll uses for this unit type.
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // Tells the unit record that a simple pass finished; type, error and power data are
            // not refreshed on this path.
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

            // These defaults stand in for any reply that is missing: mSpec stays MSPEC_NON, the
            // numbers stay DATA_NONE and the strings stay empty, and those are the values written
            // to UnitAtr.
            int mSpec = MainteToolNetLibrary.MSPEC_NON;
            ConnectInfo connectInfo = new ConnectInfo();
            int capacity = MainteToolNetLibrary.DATA_NONE;
            int bitMulti = MainteToolNetLibrary.DATA_NONE;
            string softwareVersion = "";
            string subSoftwareVersion = "";
            string subCombSoftVer = "";
            string unitTypeName = "";
            string errCode = "";

            //アドレス取得
            int addr = UnitAtr.Address;

            // 0x0062 接続種別読み込み要求
            SessionInfo kisyuIdMonReq = MnetCommandsGenerator.KisyuIdMonReq(addr);
            // 0x0102 エラー履歴読み込み要求
            SessionInfo errorHistoryMonReq = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(addr) : DummyMonReq();

            // for V Link
            // 0x0100 接続情報読み込み要求
            SessionInfo ConnectInfoMonReq = MnetCommandsGenerator.ConnectInfoMonReq(addr, MnetCommandsGenerator.RcvMax._18);
            // 0xDE 入力情報(DI1,DI2)切替機能 読み込み要求（システム切替データ）
            SessionInfo dipSwitchBCBSMonReq = MnetCommandsGenerator.DipSwitchBCBSMonReq(addr);
            //0xF1 機能識別
            SessionInfo functionIdentifyMonReq = MnetCommandsGenerator.FunctionIdentifyMonReq(addr);

            //個別監視要求コマンドしすて作成
            CommandSet monReq = new CommandSet();

            //バリエーション用
            monReq.Add(kisyuIdMonReq);
            // Slot 1. In Normal mode a dummy request takes the place of the error-history read, so
            // the later slots keep the same indices in every mode.
            monReq.Add(errorHistoryMonReq);

            //for vLink
            if (UnitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // Over a G50 LAN/HTTPS link, connection info is fetched here in a separate
                // exchange and written straight into connectInfo before the batch is sent.
                this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);

                // The dummy only holds slot 2, so the input-switch read stays at index 3.
                monReq.Add(this.DummyMonReq());
            }
            else
            {
                // On other links the connection-info read travels in the batch and is decoded from
                // monRes[2].
                monReq.Add(ConnectInfoMonReq);
            }
            //システム切替、もしくは複数R上位分岐時、R分岐時
            monReq.Add(dipSwitchBCBSMonReq);
            // Slot 4 is function identification; slot 3 above is the input-switch read.
            monReq.Add(functionIdentifyMonReq);

            //通電要求コマンドインスタンス作成（電源投入ONの場合はブロークンヒューズユニット正常監視のため、デフォルトで送る）
            SessionInfo powerStatusMonReq = MnetCommandsGenerator.PowerStatusMonReq(addr);
            // Slot 5, power status, is a real request in every mode.
            monReq.Add(powerStatusMonReq);


            // One batched exchange. monRes is read by the order in which requests were added, so
            // reordering the Add calls above breaks every index below.
            CommandSet monRes = this.MultiPolling(monReq);
            // Power state is read from the request object itself, which holds its replies after
            // MultiPolling, so it does not depend on slot positions.
            this.SetUnitPowerStatus(powerStatusMonReq);
            // A slot is decoded only if it got at least one reply command, and only the first
            // command is used.
            if (monRes[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.TypeMonBCRes(monRes[0].ResponseCommands[0],
                                                         UnitAtr.KisyuCode,
                                  out mSpec,
                                  out softwareVersion,
                                  out subSoftwareVersion,
                                  out capacity,
                                  out bitMulti,
                                  out unitTypeName);
            }
            if (monRes[1].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ErrorHistoryMonRes(monRes[1].ResponseCommands[0],
                                                               out errCode);
            }
            if (monRes[2].ResponseCommands.Count > 0)
            {
                // Connection info is decoded from the whole session rather than from its first
                // command.
                MnetCommandsAnalyzer.ConnectInfoMonRes(monRes[2],
                                                                   out connectInfo);
            }
            if (monRes[3].ResponseCommands.Count > 0)
            {
                // The out parameter overwrites this 0. The cast below expects UnitAtr to implement
                // IBranchController, as UnitAttributeBC and UnitAttributeBS do.
                byte dipSwitch = 0;
                MnetCommandsAnalyzer.DipSwitchBCBSMonRes(monRes[3].ResponseCommands[0],
                                                                        out dipSwitch);
                ((IBranchController)UnitAtr).UpdateQjThreshold(dipSwitch);
            }
            // When function identification got no reply, result keeps its default-constructed
            // values, and HasUnitIdentificationFunction below comes from those.
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel result = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            if (functionIdentifyMonReq.ResponseCommands.Count > 0)
            {
                // Takes the mSpec decoded from slot 0, so it has to run after TypeMonBCRes.
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(functionIdentifyMonReq.ResponseCommands[0],
                                UnitAtr.AttributeCode,
                                UnitAtr.KisyuCode,
                                mSpec,
                                UnitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice,
                                out result);
            }

            // SW-Ver. ACD or later
            if (string.Compare(softwareVersion, Constants.SOFTWARE_VER_ACD, true) >= 0)
            {
                // Reached when string.Compare, ignoring case, puts softwareVersion at or after
                // SOFTWARE_VER_ACD. If slot 0 had no reply, softwareVersion is empty; an empty
                // string sorts before any non-empty constant, so the else branch runs.
                SessionInfo switchMonitor = MnetCommandsGenerator.SwitchMonitor(addr);
                CommandSet reqSw = new CommandSet();
                reqSw.Add(switchMonitor);
                // A separate one-request poll; the sub-combination version is derived from its
                // reply together with softwareVersion.
                CommandSet resSw = this.MultiPolling(reqSw);
                if (resSw[0].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.SwitchMonResForBCSubNo(resSw[0].ResponseCommands[0],
                                                                               softwareVersion,
                                                                               out subCombSoftVer);
                }
            }
            // SW-Ver. ACC or earlier
            else
            {
                // Older versions, or a missing version, get an empty sub-combination version.
                subCombSoftVer = "";
            }
            //for vLink
            if (bitMulti >= MainteToolNetLibrary.DATA_NONE || bitMulti < 4)
            {

                // MonitorCapacityInfo may overwrite capacity, bitMulti, mSpec, unitTypeName and
                // softwareVersion through ref, and the updated values flow into SetUnitInformation
                // below.
                UnitAtr.MonitorCapacityInfo(addr, UnitAtr.AttributeCode, UnitAtr.KisyuCode, ref capacity, ref bitMulti, ref mSpec, ref unitTypeName, ref softwareVersion);
            }

            // The switch check above used softwareVersion as it was before MonitorCapacityInfo
            // could change it.
            UnitAtr.SetUnitInformation(mSpec, bitMulti, softwareVersion, subSoftwareVersion, subCombSoftVer, unitTypeName);
            // connectInfo holds the vLink result, the slot 2 result, or a blank ConnectInfo if
            // neither arrived.
            UnitAtr.SetConnectInfo(connectInfo);
            //機能識別有効／無効判定
            UnitAtr.MonitorUnitIdentificationInfo(result.HasUnitIdentificationFunction);

            //ユニット名称の設定
            if (string.IsNullOrEmpty(UnitAtr.UnitTypeName)) UnitAtr.SetUnitTypeName(UnitAtr.GetKisyuLabel(false));

            //能力とエラーコードを設定
            if (UnitAtr is IOperationStatus)
            {
                ((IOperationStatus)UnitAtr).SetCapacity(capacity);
                ((IOperationStatus)UnitAtr).SetErrorCode(errCode);
            }

            // Called after every write above, so the unit record sees the full set of refreshed
            // values.
            UnitAtr.IndividualMonitor(monitorMode);
        }
        #endregion
    }
}
