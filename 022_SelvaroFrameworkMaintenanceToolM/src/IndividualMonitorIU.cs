/*
 * Polls an IU unit and stores its model information, error history and refrigerant connect info in
 * its UnitAttribute. Simple mode only refreshes connect info. Normal and Detail send a four-slot
 * CommandSet in one MultiPolling call and decode it by index: model ID, error history or a dummy,
 * connect info or a dummy, and power status. The monitor mode is recorded after everything is
 * stored.
 */
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region IU
    internal class IndividualMonitorIU : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorIU(UnitAttribute a) : base(a)
        {
        }

        public void IndividualMonitorSimple()
        {
            // Simple mode uses an 18-reply limit for connect info, whereas the IMB simple path
            // uses 2.
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            _unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// IndividualMonitor本体
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
            }
            else
            {
                //初期化
                ConnectInfo connectInfo = new ConnectInfo();

                //変数定義
                var address = this._unitAtr.Address;
                var commandSet = new CommandSet();
                commandSet.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());
                if (_unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
                {
                    // Connect info is fetched separately before polling, and a dummy keeps slot 2
                    // in place, so the indexes read below stay fixed.
                    SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
                    commandSet.Add(DummyMonReq());
                }
                else
                {
                    commandSet.Add(MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18));
                }
                SessionInfo pwCmd = MnetCommandsGenerator.PowerStatusMonReq(address);
                commandSet.Add(pwCmd);

                //要求を送信し、結果を保存する
                CommandSet resCommandSet = MultiPolling(commandSet);

                //電源が接続しているかのイベント
                SetUnitPowerStatus(pwCmd);
                
                // Model information is set only when slot 0 answered. Unlike the IMB path, a
                // missing reply leaves the attribute's existing values rather than writing 999
                // defaults.
                if (resCommandSet[0].ResponseCommands.Count > 0)
                {
                    int kisyuCode;
                    string softwareVersion, subSoftwareVersion;
                    int typeCode, capacity;
                    string kisyuLabel;
                    // Passes AttributeCode in the position where the IMB monitor passes the
                    // current KisyuCode.
                    MnetCommandsAnalyzer.TypeMonRes(resCommandSet[0].ResponseCommands[0], _unitAtr.AttributeCode, out kisyuCode, out softwareVersion, out subSoftwareVersion, out capacity, out typeCode, out kisyuLabel);
                    //ユニット情報が格納された返答を解析し、 パラメタに代入
                    this._unitAtr.SetUnitInformation(kisyuCode, typeCode, softwareVersion, subSoftwareVersion, "", kisyuLabel);
                }

                // Error history is stored only for IOperationStatus attributes and only when slot
                // 1 answered; otherwise ErrorCode keeps its previous value.
                if (this._unitAtr is IOperationStatus && resCommandSet[1].ResponseCommands.Count > 0)
                {
                    //S/Wエラー情報が格納された返答を解析し、 パラメタに代入
                    string errorInfo;
                    MnetCommandsAnalyzer.ErrorHistoryMonRes(resCommandSet[1].ResponseCommands[0], out errorInfo);
                    IOperationStatus unitAtr = (IOperationStatus)this._unitAtr;
                    unitAtr.SetErrorCode(errorInfo);
                }

                //後始末
                if (resCommandSet[2].ResponseCommands.Count > 0)
                {
                    // The whole session is passed rather than only its first response, so
                    // multi-reply connect info is decoded together. If slot 2 has no response,
                    // connectInfo keeps its earlier value: either a new ConnectInfo or the one
                    // fetched separately.
                    MnetCommandsAnalyzer.ConnectInfoMonRes(resCommandSet[2], out connectInfo);
                }

                //冷媒配管結線情報が格納された返答を解析し、 パラメタに代入
                this._unitAtr.SetConnectInfo(connectInfo);

                //機種ラベルを取得
                this._unitAtr.SetUnitTypeName(this._unitAtr.GetKisyuLabel(false));

                //監視した時のモードを保存しておく
                _unitAtr.SetSearchCompletedStatus(monitorMode);
            }
        }
    }
    #endregion
}
