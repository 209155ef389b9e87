/*
 * Reads an AIC unit's model, capacity, connection and group data, plus operating data in Detail
 * mode, and writes it to its UnitAttribute. Simple mode polls the refrigerant-select type and then
 * the model ID one at a time, because the model-ID parser needs the refrigerant type. It then uses
 * base helpers for capacity, connect info and group. Other modes build one CommandSet with eleven
 * fixed slots and append zero, one or two connect-info requests at the end. They poll once and
 * parse the slots in index order, so earlier results feed later parsers.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// AIC個別情報監視
    /// </summary>
    internal class IndividualMonitorAIC : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorAIC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別情報監視(簡易監視用)
        /// </summary>
        public void IndividualMonitorSimple()
        {
            int attributeCode = 999;
            int slimReibaiType = 0;
            string kisyuName = "";

            //A形冷却モード情報
            var DevdemandMonitor = SlimAReibaiTypeMonReq(CurUnitAttribute.Address);

            // A response is parsed only when Polling reports success; otherwise slimReibaiType
            // stays 0 and that value reaches the model-ID parser.
            if (CurUnitAttribute.MainteToolNetLibrary.MonManager.Polling(DevdemandMonitor))
            {
                SlimAReibaiTypeMonRes(DevdemandMonitor.ResponseCommands[0], out slimReibaiType);
            }

            //機種ID
            var sessionInfoKisyuMonitor = KisyuIdMonReq(CurUnitAttribute.Address);

            if (CurUnitAttribute.MainteToolNetLibrary.MonManager.Polling(sessionInfoKisyuMonitor))
            {
                // If this poll fails, attributeCode stays 999 and kisyuName stays empty, and both
                // are still used by the calls below.
                string typeCode, factoryPlaceCode;
                bool isSf16PacMk2;
                //属性コード014C40(HEX)を機種ID及び冷暖モード情報から取得する。
                SlimATypeMonRes(sessionInfoKisyuMonitor.ResponseCommands[0], CurUnitAttribute.KisyuCode, CurUnitAttribute.FactoryPlaceCode, slimReibaiType, out attributeCode, out typeCode, out factoryPlaceCode, out kisyuName, out isSf16PacMk2);
                if (isSf16PacMk2)
                {
                    // This runs only when the parser sets isSf16PacMk2; nothing here clears the
                    // setting.
                    CurUnitAttribute.SetUsePacSf16Mk();
                }
            }

            //機種能力
            //kisyuNameに応じて機種能力を変更する
            SetCapacity2108Monitor(kisyuName);

            // コネクト情報
            SetConnectInfoMonitor(RcvMax._2);

            //属性コード等は機種でデータが異なる場合が存在するため個別で取得
            SetGroupNoMonitor();

            // The attribute code from the model-ID parse is applied after the helper monitors have
            // run.
            CurUnitAttribute.SetUnitAttributeCode(CurUnitAttribute.Address, CurUnitAttribute.AttributeCode, attributeCode, CurUnitAttribute.FactoryPlaceCode);

            this.vd.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 個別情報監視
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                IndividualMonitorSimple();
                return;
            }

            //初期化
            int attributeCode = 999;
            // These placeholders reach the attribute unchanged when their request is a dummy or
            // gets no reply. For example, in Normal mode onOff, mode and both temperatures are all
            // written as 999.
            string softwareVersion = "";
            string subSoftwareVersion = "";
            int capacity = 999;
            string errorCode = "";
            int slimReibaiType = 0;
            string kisyuName = "";
            //属性コード014B40(HEX)から取得
            int groupNo = 999;
            int onOff = 999, operationModeType, temperatureControlType;
            int mode = 999;
            double tempAirIntake = 999;
            double tempAirSet = 999, tempObjIntake;
            ConnectInfo connectInfo = new ConnectInfo();


            //Mnetコマンド設定
            int adr = CurUnitAttribute.Address;
            CommandSet mCommandSet;
            mCommandSet = new CommandSet();
            SessionInfo sessionInfoPowerStatus;//該当なし
            // Slot map: 0 group, 1 error history, 2 operation, 3 mode, 4 intake temperature, 5
            // target temperature. Slots 1 to 5 are dummies unless the mode is Detail.
            mCommandSet.Add(GroupMonReq(adr));
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? SlimAErrorHistoryMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? OperationMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ModeMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? TempAirMonReq(adr) : DummyMonReq());
            //ゲスト用MTⅡに必要なコマンドを導通する (2009.8.26 追加)
            mCommandSet.Add(monitorMode == IndividualMonitorMode.Detail ? TempObjMon(adr) : DummyMonReq());

            // Slots 6 to 10 follow: refrigerant type, model ID, control functions, capacity and
            // power status. Connect-info requests are added after them, so their varying count
            // cannot shift these indexes.
            mCommandSet.Add(SlimAReibaiTypeMonReq(adr));
            mCommandSet.Add(KisyuIdMonReq(adr));
            mCommandSet.Add(ICFunctionMonReq(adr));
            mCommandSet.Add(CapacityMonReq(adr));
            sessionInfoPowerStatus = PowerStatusMonReq(adr);    //該当なし
            mCommandSet.Add(sessionInfoPowerStatus);            //該当なし
            var sessionInfoConnectInfoSeries8Monitor = ConnectInfoMonReq(adr, RcvMax._18);
            // Both connect-info sessions are held in variables because they are read by reference
            // after polling, not by slot.
            var sessionInfoConnectInfoAICMonitor = ConnectInfoMonReq(adr, RcvMax._18);
            if (CurUnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // On the HTTPS gateway path, this separate call reads connect info and no connect
                // request joins the batch.
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
            }
            else if (CurUnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                // For G50 both requests are sent with IsMultiResponse off, and their answers are
                // combined after polling.
                sessionInfoConnectInfoSeries8Monitor.IsMultiResponse = false;
                mCommandSet.Add(sessionInfoConnectInfoSeries8Monitor);
                sessionInfoConnectInfoAICMonitor.IsMultiResponse = false;
                mCommandSet.Add(sessionInfoConnectInfoAICMonitor);
            }
            else
            {
                // Other connections send one request and leave IsMultiResponse as it was created.
                mCommandSet.Add(sessionInfoConnectInfoSeries8Monitor);
            }

            //ポーリング
            CommandSet monitoringResult;
            monitoringResult = MultiPolling(mCommandSet);

            SetUnitPowerStatus(sessionInfoPowerStatus);//該当なし

            //グループ代表機能情報
            if (monitoringResult[0].ResponseCommands.Count > 0)
            {
                // The parse writes straight into groupNo, which stays 999 when slot 0 is
                // unanswered.
                GroupMonRes(monitoringResult[0].ResponseCommands[0], out groupNo);
            }

            // エラー履歴/運転状態/モード/温度
            if (monitoringResult[1].ResponseCommands.Count > 0)
            {
                SlimAErrorHistoryMonRes(monitoringResult[1].ResponseCommands[0], out errorCode);
            }
            if (monitoringResult[2].ResponseCommands.Count > 0)
            {
                OperationMonRes(monitoringResult[2].ResponseCommands[0], out onOff, out operationModeType, out temperatureControlType);
            }
            if (monitoringResult[3].ResponseCommands.Count > 0)
            {
                ModeMonRes(monitoringResult[3].ResponseCommands[0], out mode);
            }
            if (monitoringResult[4].ResponseCommands.Count > 0)
            {
                TempAirMonRes(monitoringResult[4].ResponseCommands[0], out tempAirIntake);
            }
            if (monitoringResult[5].ResponseCommands.Count > 0)
            {
                // Slot 5 supplies tempAirSet, while the intake temperature comes from slot 4.
                TempObjMonRes(monitoringResult[5].ResponseCommands[0], out tempAirSet, out tempObjIntake);
            }

            // 機種IDの取得前にA形冷媒選択のモードを取得しておく必要がある
            if (monitoringResult[6].ResponseCommands.Count > 0)
            {
                //A形冷却モード情報
                SlimAReibaiTypeMonRes(monitoringResult[6].ResponseCommands[0], out slimReibaiType);
            }

            //GUI用設定
            if (monitoringResult[7].ResponseCommands.Count > 0)
            {
                // The kisyuName produced here is an input to the capacity parse of slot 9.
                bool isSf16PacMk2;
                //属性コード014C40(HEX)を機種ID及び冷暖モード情報から取得する
                SlimATypeMonRes(monitoringResult[7].ResponseCommands[0], CurUnitAttribute.KisyuCode, CurUnitAttribute.FactoryPlaceCode, slimReibaiType, out attributeCode, out softwareVersion, out subSoftwareVersion, out kisyuName, out isSf16PacMk2);
                if (isSf16PacMk2)
                {
                    CurUnitAttribute.SetUsePacSf16Mk();
                }
            }

            //制御情報
            var icFunctionMonitorModel = new ICFunctionMonitorModel();// 返事がなくても初期値を入れておく
            // Without a reply, the fresh model's CanSetTempHalfStep is false, so half-step is
            // disabled further down.
            if (monitoringResult[8].ResponseCommands.Count > 0)
            {
                ICFunctionMonRes(monitoringResult[8].ResponseCommands[0], out icFunctionMonitorModel);
            }
            // 能力
            if (monitoringResult[9].ResponseCommands.Count > 0)
            {
                // This parse depends on kisyuName from slot 7, so it must stay after that parse.
                // Capacity remains 999 if slot 9 is unanswered.
                CapacityMonRes(monitoringResult[9].ResponseCommands[0], CurUnitAttribute.AttributeCode, CurUnitAttribute.FactoryPlaceCode, kisyuName, out capacity);
            }

            // コネクト情報設定
            if (sessionInfoConnectInfoSeries8Monitor.HasResponse())
            {
                // Only the G50 path sent the second request; on other paths the series-8 session
                // is parsed alone.
                if (CurUnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                {
                    if (sessionInfoConnectInfoAICMonitor.HasResponse())
                    {
                        // When both sessions answered and their first responses compare unequal
                        // with !=, the second response is appended so ConnectInfoMonRes parses
                        // both. Equal responses are parsed once.
                        if (sessionInfoConnectInfoSeries8Monitor.ResponseCommands[0] != sessionInfoConnectInfoAICMonitor.ResponseCommands[0])
                        {
                            // シリーズ8形式
                            sessionInfoConnectInfoSeries8Monitor.ResponseCommands.Add(sessionInfoConnectInfoAICMonitor.ResponseCommands[0]);
                        }
                    }
                }

                // This is reached only when the series-8 session answered. Otherwise connectInfo
                // is the empty one or the one from the HTTPS call.
                ConnectInfoMonRes(sessionInfoConnectInfoSeries8Monitor, out connectInfo);
            }

            CurUnitAttribute.SetUnitAttributeCode(adr, CurUnitAttribute.AttributeCode, attributeCode, CurUnitAttribute.FactoryPlaceCode);
            // The two version strings come from the slot 7 parse, and both numeric fields are
            // fixed at 999.
            CurUnitAttribute.SetUnitInformation(999, 999, softwareVersion, subSoftwareVersion, "", kisyuName);
            CurUnitAttribute.SetConnectInfo(connectInfo);

            if (CurUnitAttribute is IIndoorSeries)
            {
                IIndoorSeries indoorSeriesInstanse = (IIndoorSeries)CurUnitAttribute;
                indoorSeriesInstanse.SetGroupNo(groupNo);
                // Half-step follows the control-function flag exactly, true or false.
                if (icFunctionMonitorModel.CanSetTempHalfStep)
                {
                    indoorSeriesInstanse.SetIsHalfStepEnabled(true);
                }
                else
                {
                    indoorSeriesInstanse.SetIsHalfStepEnabled(false);
                }
                indoorSeriesInstanse.SetTempAirIntake(tempAirIntake);
                indoorSeriesInstanse.SetTempAirSet(tempAirSet);
                indoorSeriesInstanse.SetOnOff(onOff);
                indoorSeriesInstanse.SetMode(mode);
                indoorSeriesInstanse.SetSlimReibaiType(slimReibaiType);
            }
            // Capacity and error code are written even when unanswered, so 999 and an empty string
            // become the stored values.
            if (CurUnitAttribute is IOperationStatus)
            {
                ((IOperationStatus)CurUnitAttribute).SetCapacity(capacity);
                ((IOperationStatus)CurUnitAttribute).SetErrorCode(errorCode);
            }

            //機種名を設定
            CurUnitAttribute.SetUnitTypeName(CurUnitAttribute.GetKisyuLabel());

            this.vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
