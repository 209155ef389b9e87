/*
 * Runs the individual monitor for this unit kind. Simple mode runs separate connection info,
 * operation status and group number monitors and then marks completion. The full modes batch
 * group, operation, error history, connection info and power requests into one poll and map the
 * replies by index. UpdateUnitOperationStatus refreshes only the operation status. The search is
 * marked complete only after every reply has been parsed and written to the attribute.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// 個別モニタの実行部
    /// （インバータターボ）
    internal class IndividualMonitorDC : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorDC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 
        /// 簡易個別モニタ実行
        /// 
        ///     主に小規模フロー用
        /// 
        /// </summary>
        public void IndividualMonitorSimple()
        {
            //接続情報モニタを行う
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

            //運転状態モニタを行う
            SetOperationStatus2D01Monitor();
            //グループ番号モニタを行う
            SetGroupNoMonitor();

            // Completion is set only after the three monitors above have run.
            Attribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);

        }

        /// <summary>
        /// 更新ボタン押下で必要なモニタ
        /// </summary>
        public override void UpdateUnitOperationStatus()
        {
            // Called on a refresh; it skips the batched poll and rereads only the operation status
            // through SetOperationStatus2D01Monitor.
            SetOperationStatus2D01Monitor();
        }

        /// <summary>
        /// 個別モニタ実行
        /// </summary>
        /// <param name="monitorMode">個別モニタ種類</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            //個別モニタ種類の判定
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
                return;
            }

            //使用する情報を用意する
            ConnectInfo connect = new ConnectInfo();
            //機種共地毎のデータ構造について補足：
            //----------------------------------
            //　D2コードもM-NET上もユニットを対象にすることをユニットモニタ、
            //　注目箇所の（運転状態モニタやファンモータ回転数モニタ）を特殊ユニットモニタとよんでいたが、
            //　市販DCからはユニットモニタを電池空調流で個別モニタ、
            //　特殊ユニットモニタをM-NET上の命名にならって機器別部分モニタということにしている。

            //共通情報
            int address = Attribute.Address;


            //複数モニタのコマンドセットを作る
            var cs = new CommandSet();

            //個別モニタはあって当たり前
            cs.Add(MnetCommandsGenerator.GroupMonReq(address));
            //運転状態モニタ
            cs.Add(MnetCommandsGenerator.OperationMonReq(address));
            //異常履歴モニタ
            cs.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());
            //接続情報モニタ

            if( Attribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS == true)
            {
                // With IsG50LanAndHTTPS set, connection info is read into connect by its own
                // monitor before the batch is sent. DummyMonReq() takes slot 3 so power status
                // stays at index 4. The check on index 3 then replaces connect only if that slot
                // has responses.
                SetConnectInfoMonitor(out connect, MnetCommandsGenerator.RcvMax._18);
                cs.Add(DummyMonReq());
            }
            else
            {
                // Otherwise connection info travels in the batch at index 3, and connect is filled
                // from its reply after polling.
                cs.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18));
            }
            var pwrMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
            cs.Add(pwrMonReq);

            //送信
            var resultSet = MultiPolling(cs);

            //電源ON/OFF情報をスナップショットする
            SetUnitPowerStatus(pwrMonReq);

            //グループ番号モニタ
            if (Attribute is IIndoorSeries && resultSet[0].ResponseCommands.Count > 0)
            {
                // The group number is read only for attributes that implement IIndoorSeries, and
                // only when slot 0 returned at least one response.
                int groupNo;
                MnetCommandsAnalyzer.GroupMonRes(resultSet[0].ResponseCommands[0], out groupNo);
                ((IIndoorSeries)Attribute).SetGroupNo(groupNo);
            }
            //運転状態モニタ
            if (Attribute is IOperationStatus)
            {
                int operationStatus, subStatus, monitorMethod;
                // Starts as Unsupported, so a missing reply or an unmapped code still leaves a
                // definite status to store.
                UpdateOperationStatus.OperationStatus acOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;
                if (resultSet[1].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.OperationMonRes(resultSet[1].ResponseCommands[0], out operationStatus, out subStatus, out monitorMethod);
                    // Codes map as 0 to Stop, 1 to Operation and 3 to Others; any other value, for
                    // example 2, leaves Unsupported.
                    switch (operationStatus)
                    {
                        case 0:
                            acOperationStatus = UpdateOperationStatus.OperationStatus.Stop;
                            break;
                        case 1:
                            acOperationStatus = UpdateOperationStatus.OperationStatus.Operation;
                            break;
                        case 3:
                            acOperationStatus = UpdateOperationStatus.OperationStatus.Others;
                            break;
                    }
                }
                ((IOperationStatus)Attribute).SetOperationStatus(acOperationStatus);
            }
            //異常履歴モニタ
            if (Attribute is IOperationStatus && resultSet[2].ResponseCommands.Count > 0)
            {
                // The error history is parsed only when the attribute implements IOperationStatus
                // and slot 2 answered; outside Detail mode that slot holds DummyMonReq().
                string error;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(resultSet[2].ResponseCommands[0], out error);
                ((IOperationStatus)Attribute).SetErrorCode(error);
            }
            // 接続情報モニタ
            if (resultSet[3].ResponseCommands.Count > 0)
            {
                //通常のコマンド受信
                MnetCommandsAnalyzer.ConnectInfoMonRes(resultSet[3], out connect);

            }

            // 設定は最後に行う
            // 後処理にてデータ更新するのは個別モニタの全てのモニタが終了した後にするため。
            // RC系のコマンド処理にてUIが止まると 個別モニタによるデータ更新の前に動き出すことがあり、その場合はデータ更新が固着してしまうような不具合があるため。。
            Attribute.SetConnectInfo(connect);     //実行した場合
            // The unit type name is always set from GetKisyuLabel(false) here, whether or not a
            // name was already stored.
            Attribute.SetUnitTypeName(Attribute.GetKisyuLabel(false));

            //パラメータによる終了前の後処理
            Attribute.SetSearchCompletedStatus(monitorMode);


        }
    }
}
