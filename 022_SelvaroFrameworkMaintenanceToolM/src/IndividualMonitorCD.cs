/*
 * Collects monitoring data for one unit into vd with a single batch: connection info (a dummy on
 * G50 LAN over HTTPS), then error history in Detail mode or a dummy, then power status. Replies
 * are read by index in that order. Connection info and the error code are taken from a reply only
 * when one came back. The type name is always set from the kisyu label, since no kisyu or function
 * ID request is sent here.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// キャビネットファンレス系統 個別モニタリング情報取得用クラス
    /// </summary>
    internal class IndividualMonitorCD : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IndividualMonitorCD(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別モニタ情報を取得する。
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 接続仕様セット
            SetConnectInfoMonitor(RcvMax._18);

            // 完了
            vd.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 個別モニタ情報を取得する。
        /// </summary>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // モードが0の場合は簡易モニタを呼び出す
            if(monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
                return;
            }

            // 初期化(機種判定だめだった時用)
            ConnectInfo connectInfo = new ConnectInfo();
            var address = vd.Address;

            // 接続情報を更新
            // 個別モニタ詳細・簡易
            // 電源ぺーじ
            CommandSet commandSet = new CommandSet();

            if (vd.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // On G50 LAN over HTTPS, the connection info is read beforehand into connectInfo
                // through SetConnectInfoMonitor, and a dummy holds index 0 in the batch.
                SetConnectInfoMonitor(out connectInfo, RcvMax._18);
                commandSet.Add(DummyMonReq());
            }
            else
            {
                commandSet.Add(ConnectInfoMonReq(address, RcvMax._18));
            }

            // 個別モニタ
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonReq(address) : DummyMonReq());
            SessionInfo mons = PowerStatusMonReq(address);
            commandSet.Add(mons);
            // Index 0 is the connection info or dummy, index 1 is the error history or dummy, and
            // index 2 is power status.
            CommandSet result = MultiPolling(commandSet);

            // 運転状態
            SetUnitPowerStatus(mons);

            // 接続仕様取得成功？
            if (result[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(result[0], out connectInfo);
            }
            // 取得情報をセットする。
            vd.SetConnectInfo(connectInfo);

            // 統合エラー有無情報取得成功？
            if (vd is IOperationStatus && result[1].ResponseCommands.Count > 0)
            {
                string errorCode;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(result[1].ResponseCommands[0], out errorCode);
                ((IOperationStatus)vd).SetErrorCode(errorCode);
            }

            // 機種名称
            vd.SetUnitTypeName(vd.GetKisyuLabel(false));

            // 完了
            vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
