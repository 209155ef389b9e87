/*
 * Polls an HB-series unit and stores the results in its UnitAttribute. Simple mode refreshes
 * capacity and connect info with an 18-reply limit. The other modes send one batch of five
 * requests: type ID, error history or a dummy, connect info or a dummy, lump-monitor judgment, and
 * power status. Each reply is read by index. When the software version passes a threshold, a
 * separate switch-monitor poll fills the remark. When the type reply gives an out-of-range code,
 * the unit falls back to MonitorCapacityInfo.
 */
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// StepⅡ4Eマルチ室内機個別監視制御クラス及びTH4HB系個別監視制御
    /// </summary>
    internal class IndividualMonitorHB : IndividualMonitorBase, IIndividualMonitor
    {
        #region 生成 Generation method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IndividualMonitorHB(UnitAttribute a) : base(a) { }

        #endregion

        #region IIndividualMonitor Members

        /// <summary>
        /// A simple pass updates capacity and connect info, then marks the search complete in
        /// Simple mode.
        /// </summary>
        public void IndividualMonitorSimple()
        {
            this.SetCapacity397EF0Monitor(true, true);
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            _mtUnitAttr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 詳細監視の場合は監視制御クラスが持っているメソッドの返答電文からデータを取得してTH4にデータを設定する。
        /// 
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                this.IndividualMonitorSimple();
                return;
            }
            // These defaults stay in place when a reply is missing; the function-identify model
            // starts as a fresh default instance.
            int unitModelNo = 999;
            ConnectInfo connectInfo = new ConnectInfo();
            int maxCapa = 999;
            int kantenToKisyu = 999;
            string softwareVersion = "";
            string subSoftwareVersion = "";
            string remark = "";
            string unitType = "";
            string unitTypeName = "";
            string errCode = "";
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel funcIdentifyMonResModel = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            int address = _mtUnitAttr.Address;
            var kisyuIdMonReq = MnetCommandsGenerator.KisyuIdMonReq(address);
            // A dummy request keeps error history at index 1 in non-detail modes.
            var errorHistoryMonReq = monitorMode == IndividualMonitorMode.Detail ?
                                     MnetCommandsGenerator.ErrorHistoryMonReq(address) : base.DummyMonReq();
            var connectInfoMonReq = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
            var capaFixMonReq = MnetCommandsGenerator.JudgeLumpMonEnabledMonReq(address);
            CommandSet cmds = new CommandSet();
            cmds.Add(kisyuIdMonReq);///Res20:種別コード(2) 型名略号BCDｺｰﾄﾞ(3) ｿﾌﾄ型式(2) ｻﾌﾞｿﾌﾄ型式(1)
            cmds.Add(errorHistoryMonReq);
            // With G50 LAN and HTTPS, connect info is read directly and a dummy holds index 2, so
            // index 3 stays the lump-monitor reply.
            if (_mtUnitAttr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                base.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
                cmds.Add(base.DummyMonReq());
            }
            else
            {
                cmds.Add(connectInfoMonReq);
            }
            cmds.Add(capaFixMonReq);
            var unitPowerStatusMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
            cmds.Add(unitPowerStatusMonReq);

            // Replies follow the order of the requests added above; power status is read through
            // its own reference.
            var resCmds = this.MultiPolling(cmds);
            this.SetUnitPowerStatus(unitPowerStatusMonReq);

            if (resCmds[0].ResponseCommands.Count > 0)
            {
                // The type reply is parsed first because its unitModelNo is passed into
                // FunctionIdentifyMonRes at index 3 instead of the stored type code.
                MnetCommandsAnalyzer.TypeMonBCRes(resCmds[0].ResponseCommands[0], _mtUnitAttr.KisyuCode, out unitModelNo, out softwareVersion, out subSoftwareVersion, out maxCapa, out kantenToKisyu, out unitType);
            }
            if (resCmds[1].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ErrorHistoryMonRes(resCmds[1].ResponseCommands[0], out errCode);
            }
            if (resCmds[2].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(resCmds[2], out connectInfo);
            }
            if (resCmds[3].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(resCmds[3].ResponseCommands[0], _mtUnitAttr.AttributeCode,
                _mtUnitAttr.KisyuCode, unitModelNo, _mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice, out funcIdentifyMonResModel);
            }
            ///090828ケミカル漏えい検知ユニットの場合切り替え器監視を行う。----
            if (string.Compare(softwareVersion, "UNREADABLE", true) >= 0) //変数「090828ケミカル漏えい検知ユニット」の値より大きい場合切替器監視処理を行う
            {
                // The switch monitor is a separate one-request poll, and only its reply sets the
                // remark.
                var commandSwitchMnon = MnetCommandsGenerator.SwitchMonitor(address);///切替器監視コマンド生成
                CommandSet cmdsSwitchMon = new CommandSet();
                cmdsSwitchMon.Add(commandSwitchMnon);
                var resCmdsSwitchMon = this.MultiPolling(cmdsSwitchMon);
                if (resCmdsSwitchMon[0].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.SwitchMonResForBCSubNo(resCmdsSwitchMon[0].ResponseCommands[0], softwareVersion, out remark);
                }
            }
            else
            {
                // Below the threshold the remark stays empty.
                remark = "";
            }

            // A code at or above NotInitValueMnet, or below Hb4Model, triggers a fallback read
            // through MonitorCapacityInfo, which may overwrite the values passed by ref.
            if (kantenToKisyu >= MnetConstant.NotInitValueMnet || kantenToKisyu < MnetConstant.Hb4Model)
            {
                //伝送量軽減不可
                _mtUnitAttr.MonitorCapacityInfo(address, _mtUnitAttr.AttributeCode, _mtUnitAttr.KisyuCode,
                    ref maxCapa, ref kantenToKisyu, ref unitModelNo, ref unitType, ref softwareVersion);
            }
            ///伝送世代は5.0中継を設定しているので、独自に設定する。(2013/10/27)
            _mtUnitAttr.SetUnitInformation(unitModelNo, kantenToKisyu, softwareVersion, subSoftwareVersion, remark, unitType);

            _mtUnitAttr.SetConnectInfo(connectInfo);
            // Uses the default model flags when no lump-monitor reply arrived.
            _mtUnitAttr.SetCanLumpMonitor(funcIdentifyMonResModel.CanLumpMonitor, funcIdentifyMonResModel.CanIdentificationIndividualResponse);
            // Capacity, error code and pre-error count go only to attributes that implement
            // IOperationStatus.
            if (_mtUnitAttr is IOperationStatus)
            {
                ((IOperationStatus)_mtUnitAttr).SetCapacity(maxCapa);
                ((IOperationStatus)_mtUnitAttr).SetErrorCode(errCode);
                ((IOperationStatus)_mtUnitAttr).SetPreErrorDataNum(funcIdentifyMonResModel.PreErrorDataCount);
            }
            else
            {
                (_mtUnitAttr as IOperationStatus)?.SetPreErrorDataNum(0);
            }
            _mtUnitAttr.MonitorUnitIdentificationInfo(funcIdentifyMonResModel.HasUnitIdentificationFunction);
            //個別

            if (string.IsNullOrEmpty(_mtUnitAttr.UnitTypeName))
            {
                // The name is queried only when lump monitoring works, and then either individual
                // identification response is available or the device is WinTH4.
                if (funcIdentifyMonResModel.CanLumpMonitor)
                {
                    //ID対応監視が可能、またはTH4の場合は個別モニタリングを行い、型名を取得する。
                    if (funcIdentifyMonResModel.CanIdentificationIndividualResponse || _mtUnitAttr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.WinTH4)
                        unitTypeName = _mtUnitAttr.MonitorUnitTypeName(address);
                }
                // If the query gives nothing, the kisyu label is used as the type name.
                if (string.IsNullOrEmpty(unitTypeName))
                {
                    unitTypeName = _mtUnitAttr.GetKisyuLabel(false);
                }
                _mtUnitAttr.SetUnitTypeName(unitTypeName);
            }
            // Marks the search complete for the mode that ran.
            _mtUnitAttr.SetSearchCompletedStatus(monitorMode);
        }

        #endregion
    }
}
