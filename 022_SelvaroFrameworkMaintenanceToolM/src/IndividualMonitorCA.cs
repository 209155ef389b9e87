/*
 * Monitors a simple-remote unit. Simple mode only notifies UnitAtr. The other modes send one
 * power-status request, record the power state from it, then notify UnitAtr with the mode. No
 * type, capacity or error data is read here.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 個別監視クラス（簡易版リモコン）
    /// </summary>
    internal class IndividualMonitorCA : IndividualMonitorBase, IIndividualMonitor
    {
        #region コンストラクタ
        /// <summary>
        /// 個別監視クラス（簡易版リモコン）のコンストラクタ
        /// </summary>
        /// <param name="a">ユニット情報クラスのインスタンス</param>
        internal IndividualMonitorCA(UnitAttribute a)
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
            // No request is sent in simple mode.
            UnitAtr.IndividualMonitor(IndividualMonitorMode.Simple);
        }

        /// <summary>
        ///個別監視を行う
        /// </summary>
        /// <param name="monitorMode">ットモニターモード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Simple mode returns here without polling.
            if (monitorMode == IndividualMonitorMode.Simple) { this.IndividualMonitorSimple(); return; }

            // アドレス取得
            int addr = UnitAtr.Address;

            // コマンドセット作成
            CommandSet shudoReq = new CommandSet();

            // The only request in the set, sent in both Normal and Detail modes.
            SessionInfo powerStatusMonReq = MnetCommandsGenerator.PowerStatusMonReq(addr);
            shudoReq.Add(powerStatusMonReq);

            // コマンドセットを送信
            this.MultiPolling(shudoReq);
            // The returned CommandSet is not used; power state comes from the request object,
            // which holds its replies after MultiPolling.
            this.SetUnitPowerStatus(powerStatusMonReq);
            UnitAtr.IndividualMonitor(monitorMode);
        }
        #endregion
    }
}
