/*
 * Polls an IMB unit through the Mnet command layer and writes the decoded values into its
 * UnitAttribute. Simple mode runs only three monitor helpers from the base class. Normal and
 * Detail build one CommandSet with a fixed slot order, send it in a single MultiPolling call, then
 * decode each slot by index. Local values start as 999 or empty and are passed to the setters even
 * when a slot got no reply. The monitor mode is recorded after all values are stored.
 */
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal class IndividualMonitorIMB : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorIMB(UnitAttribute a) : base(a)
        {
        }

        /// <summary>
        /// Reduced path: no CommandSet is built here, and the completed status is set only after
        /// the three helper monitors return.
        /// </summary>
        public void IndividualMonitorSimple()
        {
            SetCapacity397EF0_2108Monitor(false, true);

            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._2);

            SetGroupNoMonitor();
            _unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        #region 6M型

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
                // 999 and empty strings mark values that were not received. They reach the setters
                // below unchanged whenever the matching slot has no response.
                int groupNo = 999;

                string errorInfo = "";

                int onOff = 999;
                int opMode, returnEnergyCapacity;
                int mode = 999;
                double temp = 999;
                double airOut = 999;
                double tempSetHeat;
                // Starting with a new ConnectInfo ensures SetConnectInfo gets an object even when
                // connect info produced no reply.
                ConnectInfo connectInfo = new ConnectInfo();
                int kisyuCode = 999;
                string softwareVersion = "";
                string subSoftwareVersion = "";
                int typeCode = 999;
                int capacity = 999;
                string kisyuLabel = "";
                int address = this._unitAtr.Address;
                var commandSet = new CommandSet();

                //コマンド作成＆追加
                commandSet.Add(MnetCommandsGenerator.GroupMonReq(address));
                // The slot order is 0 group, 1 error history, 2 operation, 3 mode, 4 intake
                // temperature, 5 temperature object, 6 capacity, 7 model ID, 8 power status, then
                // connect info. In Normal mode, slots 1 to 5 hold DummyMonReq placeholders, so the
                // fixed indexes read below still match.
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.OperationMonReq(address) : DummyMonReq());
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ModeMonReq(address) : DummyMonReq());
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.TempAirMonReq(address) : DummyMonReq());
                commandSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.TempObjMon(address) : DummyMonReq());
                commandSet.Add(MnetCommandsGenerator.CapacityMonReq(address));
                commandSet.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
                // Kept in a variable so SetUnitPowerStatus can inspect this same session after
                // polling.
                SessionInfo pwCmd = MnetCommandsGenerator.PowerStatusMonReq(address);
                commandSet.Add(pwCmd);
                //バイモードの場合は「情報取得要求」は返信が2つ入るとのこと。
                //その為2返信と確定で監視する。
                SessionInfo conInfo2 = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
                // Two separate sessions with an 18-reply limit are built. Only the G50 branch
                // sends both; the last branch sends conInfo alone, and the HTTPS branch sends
                // neither.
                SessionInfo conInfo = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
                if (_unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
                {
                    // On G50 LAN over HTTPS, connect info is fetched by a separate base-class call
                    // with a two-reply limit before polling, and nothing is added to commandSet.
                    SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);
                }
                else if (_unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                {
                    // For G50, both requests are sent as single-response sessions. Their replies
                    // are merged after polling.
                    conInfo.IsMultiResponse = false;
                    commandSet.Add(conInfo);
                    conInfo2.IsMultiResponse = false;
                    commandSet.Add(conInfo2);
                }
                else
                {
                    commandSet.Add(conInfo);
                }

                //マルチポーリング＆各コマンド解析
                CommandSet commandSetMulti = this.MultiPolling(commandSet);

                //電源が接続しているかのイベント
                SetUnitPowerStatus(pwCmd);

                // Each slot is decoded only when it got at least one response; otherwise the 999
                // or empty default stands.
                if (commandSetMulti[0].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.GroupMonRes(commandSetMulti[0].ResponseCommands[0], out groupNo);
                }

                if (commandSetMulti[1].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.ErrorHistoryMonRes(commandSetMulti[1].ResponseCommands[0], out errorInfo);
                }

                if (commandSetMulti[2].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.OperationMonRes(commandSetMulti[2].ResponseCommands[0], out onOff, out opMode, out returnEnergyCapacity);
                }

                if (commandSetMulti[3].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.ModeMonRes(commandSetMulti[3].ResponseCommands[0], out mode);
                }

                if (commandSetMulti[4].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.TempAirMonRes(commandSetMulti[4].ResponseCommands[0], out temp);
                }

                if (commandSetMulti[5].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.TempObjMonRes(commandSetMulti[5].ResponseCommands[0], out airOut, out tempSetHeat);
                }

                // Slot 7 (model ID) is decoded before slot 6 because CapacityMonRes needs the
                // kisyuLabel it produces. The capacity written by TypeMonRes is then overwritten
                // if slot 6 answered.
                if (commandSetMulti[7].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.TypeMonRes(commandSetMulti[7].ResponseCommands[0], this._unitAtr.KisyuCode, out kisyuCode, out softwareVersion, out subSoftwareVersion, out capacity, out typeCode, out kisyuLabel);
                }


                if (commandSetMulti[6].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.CapacityMonRes(commandSetMulti[6].ResponseCommands[0], this._unitAtr.AttributeCode, this._unitAtr.FactoryPlaceCode, kisyuLabel, out capacity);
                }

                //IMB用の後処理。
                if (conInfo.HasResponse())
                {
                    //１つ目のコマンド結果をすでに登録したので２つ目の応答コマンドを登録する。
                    if (_unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                    {
                        // The second reply is appended only when it differs from the first, so an
                        // identical reply is not decoded twice. conInfo then carries both replies
                        // into ConnectInfoMonRes.
                        if (conInfo2.HasResponse() && conInfo.ResponseCommands[0] != conInfo2.ResponseCommands[0])
                        {
                            conInfo.ResponseCommands.Add(conInfo2.ResponseCommands[0]);
                        }
                    }
                    MnetCommandsAnalyzer.ConnectInfoMonRes(conInfo, out connectInfo);
                }

                //ユニット情報が格納された返答を解析し、 パラメタに代入
                this._unitAtr.SetUnitInformation(kisyuCode, typeCode, softwareVersion, subSoftwareVersion, "", kisyuLabel);
                //室内の場合
                if (this._unitAtr is IIndoorSeries)
                {
                    // Only attributes that implement IIndoorSeries (UnitAttributeIMB does) receive
                    // the group, temperatures, on/off and mode values. airOut from TempObjMonRes
                    // is stored as the set temperature.
                    IIndoorSeries indoor = (IIndoorSeries)this._unitAtr;

                    //グループ番号情報が格納された返答を解析し、 パラメタに代入
                    indoor.SetGroupNo(groupNo);

                    //吸込温度情報を設定する。
                    indoor.SetTempAirIntake(temp);

                    //設定温度情報を設定する。
                    indoor.SetTempAirSet(airOut);

                    //運転ON/OFF情報とDeモード情報が格納された返答を解析し、 パラメタに代入
                    indoor.SetOnOff(onOff);

                    //運転モード情報を設定する。
                    indoor.SetMode(mode);

                }

                //OperationStatusを持っている場合（室内内）
                if (this._unitAtr is IOperationStatus)
                {
                    // Capacity and error history go only to attributes that implement
                    // IOperationStatus.
                    IOperationStatus unitAttribute = (IOperationStatus)this._unitAtr;
                    //定格容量情報が格納された返答を解析し、 パラメタに代入
                    unitAttribute.SetCapacity(capacity);

                    //S/Wエラー情報が格納された返答を解析し、 パラメタに代入
                    unitAttribute.SetErrorCode(errorInfo);
                }

                //冷媒配管結線情報が格納された返答を解析し、 パラメタに代入
                this._unitAtr.SetConnectInfo(connectInfo);

                //機種ラベルを取得
                this._unitAtr.SetUnitTypeName(this._unitAtr.GetKisyuLabel(false));

                //監視した時のモードを保存しておく
                _unitAtr.SetSearchCompletedStatus(monitorMode);

            }
        }

        #endregion
    }
}
