/*
 * Runs per-unit monitoring for FA-type units and declares which features such units support.
 * Normal and detail modes build a four-command batch: data address, error history or a dummy,
 * connection info or a dummy, and power status. The batch is polled in one pass, each parsed
 * response is copied into the unit's attribute object, and the search is then marked complete in
 * the requested mode. Simple mode instead runs only the capacity and connection-info monitors. The
 * enables class reports every feature it overrides as available.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary

{
    /// <summary>
    /// FA個別監視対応
    /// </summary>
    internal class IndividualMonitorFA : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// 基本コンストラクタ
        /// </summary>
        /// <param name="obj"></param>
        internal IndividualMonitorFA(UnitAttribute obj) : base(obj) { }

        /// <summary>
        /// 簡易監視
        /// </summary>
        /// <remarks>
        /// Ver.1.39 簡易監視バグ対応
        /// </remarks>
        public void IndividualMonitorSimple()
        {
            // 能力区分を取得するためだけに能力区分表駆動監視コマンドを実行
            SetCapacity397FMonitor();

            // Simple mode builds no batch; connection info is monitored on its own, with the same
            // receive limit of 18 that normal mode uses.
            this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

            // Completion is recorded only after both monitors have run, and always as Simple here.
            this.CurrentUnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 個別監視
        /// </summary>
        /// <param name="monitorMode"></param>
        /// <remarks>
        /// ① データ番地監視
        /// ② エラー履歴監視
        /// ③ 接続先監視
        /// ④ 電源監視
        /// </remarks>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Ver.1.39 簡易監視分岐追加
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Returning here keeps simple mode from also running the full batch below.
                this.IndividualMonitorSimple();
                return;
            }

            // An empty instance is created up front so SetConnectInfo at the end always receives
            // an object, even when no connection response arrives.
            ConnectInfo connectInfo = new ConnectInfo();
            int address = this.CurrentUnitAttribute.Address;

            CommandSet monitoringCommand = new CommandSet();

            // FA パッケージの場合、698:データ番地監視が必要
            monitoringCommand.Add(MnetCommandsGenerator.DebugDataMonReq(address));
            // Only detail mode asks for error history; other modes put a dummy in slot 1 so
            // results keep their positions 0 to 3.
            monitoringCommand.Add((monitorMode == IndividualMonitorMode.Detail) ?
                 MnetCommandsGenerator.ErrorHistoryMonReq(address) : this.DummyMonReq());


            if (this.CurrentUnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // G-50（LAN)は接続先監視を使用しない。
                this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
                // Ver.1.37 2HITしないようにダミー追加
                monitoringCommand.Add(this.DummyMonReq());
            }
            else
            {
                // Slot 2 holds the real connection-info request only outside the G-50 LAN/HTTPS
                // case, where connectInfo was already filled by the separate call above.
                monitoringCommand.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18));
            }

            // Kept in a variable because power status is later read from this SessionInfo object,
            // not from the result set by index.
            SessionInfo powerStatusSi = MnetCommandsGenerator.PowerStatusMonReq(address); // 電源監視
            monitoringCommand.Add(powerStatusSi);

            // 実行
            CommandSet resultCommandSet = this.MultiPolling(monitoringCommand);

            // 取得結果を属性へ設定
            this.SetUnitPowerStatus(powerStatusSi);

            // 698:データ番地監視
            if (resultCommandSet[0].ResponseCommands.Count > 0)
            {
                string divLabel;
                int capacity;
                string capacityLabel;


                MnetCommandsAnalyzer.DebugDataMonResFaUnit(resultCommandSet[0].ResponseCommands[0],
                    out divLabel, out capacity, out capacityLabel);

                // Only the capacity label and division label come from the parsed response; the
                // other arguments are fixed.
                this.CurrentUnitAttribute.SetUnitInformation(999, 999, capacityLabel, string.Empty, string.Empty, divLabel);

                // Numeric capacity is stored only when the attribute implements IOperationStatus;
                // other attributes keep just the labels.
                if (this.CurrentUnitAttribute is IOperationStatus)
                {
                    ((IOperationStatus)this.CurrentUnitAttribute).SetCapacity(capacity);
                }//if
            }//if

            // 762:エラー履歴
            if (this.CurrentUnitAttribute is IOperationStatus &&
                resultCommandSet[1].ResponseCommands.Count > 0)
            {
                // Reached only with an IOperationStatus attribute and a response in slot 1, which
                // outside detail mode is the dummy request.
                string errorCode;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(resultCommandSet[1].ResponseCommands[0], out errorCode);
                ((IOperationStatus)this.CurrentUnitAttribute).SetErrorCode(errorCode);
            }//if

            // 101:接続先監視
            if (resultCommandSet[2].ResponseCommands.Count > 0)
            {
                // The whole slot 2 entry is passed, not just its first response, and the result
                // replaces connectInfo.
                MnetCommandsAnalyzer.ConnectInfoMonRes(resultCommandSet[2], out connectInfo);
            }

            this.CurrentUnitAttribute.SetConnectInfo(connectInfo);

            // 機種名前取得処理
            this.CurrentUnitAttribute.SetUnitTypeName(this.CurrentUnitAttribute.GetKisyuLabel(false));

            // Records the mode actually requested, Normal or Detail.
            this.CurrentUnitAttribute.SetSearchCompletedStatus(monitorMode);
        }//IndividualMonitor
    }

    /// <summary>
    /// FA機能適用クラス
    /// </summary>
    /// <remarks>
    /// -CanStatusMonitor
    /// -CanOperate
    /// -CanErrorHistory
    /// -CanChangeConnectInfo
    /// </remarks>
    internal sealed class IUnitEnablesFA : UnitEnablesBase
    {
        /// <summary>
        /// Each override below returns true without checking the unit attribute.
        /// </summary>
        internal IUnitEnablesFA(UnitAttribute obj) : base(obj) { }

        public override bool CanStatusMonitor()
        {
            return true;
        }

        public override bool CanOperate()
        {
            return true;
        }
        public override bool CanErrorHistory()
        {
            return true;
        }
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
    }
}
