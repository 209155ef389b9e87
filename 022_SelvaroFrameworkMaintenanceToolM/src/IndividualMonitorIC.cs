/*
 * Reads the state of one IC unit through M-NET requests and writes the results into its
 * UnitAttribute. IndividualMonitor picks one layout method from the unit's IsKimukoh and IsHVRFIC
 * checks and its KisyuCode. Each layout builds a CommandSet, sends it in one MultiPolling call and
 * parses the replies by their fixed index. It then pushes the values into the unit through the
 * IIndoorSeries and IOperationStatus interfaces when the unit implements them. In Simple mode each
 * layout hands off to a matching Simple* method, which polls a few items through base-class
 * helpers and records the search as completed itself. UpdateUnitOperationStatus repeats the same
 * KisyuCode split to decide whether the operation status is polled.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperateMode;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ICユニットの個別監視クラスです。
    /// </summary>
    internal class IndividualMonitorIC : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// SDH 機種の形式コード。The product's code is not in the checkout: SDHP is chosen as 1, the
        /// first type code after 0.
        /// </summary>
        private enum TypeCode : byte
        {
            /// <summary>
            /// IndividualMonitor compares UnitAttribute.TypeCode with this value for SDH units. A
            /// match goes to the IndividualMonitorTypeTwo overload that returns function results;
            /// any other TypeCode goes to IndividualMonitorTypeOne.
            /// </summary>
            SDHP = 1,
        }

        /// <summary>
        /// 生成します。
        /// </summary>
        /// <param name="unit">UnitAttribute情報</param>
        internal IndividualMonitorIC(UnitAttribute unit) : base(unit) { }

        /// <summary>
        /// シンプル監視の処理を行います。
        /// </summary>
        public void IndividualMonitorSimple() { 
        }

        #region  IMonitorSimpleMethod

        /// <summary>
        /// Simple-mode layout reached through IndividualMonitorTypeOne, so it serves IsKimukoh,
        /// IsHVRFIC, non-matching SDH and unlisted KisyuCode units. It polls capacity, connection
        /// info, the 3511 operation status, group and branch numbers, then records a Simple-mode
        /// search completion.
        /// </summary>
        internal void SimpleMonitorTypeTwo()
        {
            /// <summary>
            /// 監視メソッド型２－１
            /// </summary>
            SetCapacity397EF0_2108Monitor(true, false);
            // The connection helper is given RcvMax._2 in every Simple layout, while the full
            // layouts poll their connection requests with RcvMax._18.
            SetConnectInfoMonitor(RcvMax._2);
            SetOperationStatus3511Monitor();
            SetGroupNoMonitor();
            SetBranchNoMonitor();
            // The completion has to be recorded here because IndividualMonitor returns early in
            // Simple mode and never reaches its own SetSearchCompletedStatus call.
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for COLD and ATMOSPHERE units, reached through the
        /// IndividualMonitorTypeTwo overload without results. Compared with SimpleMonitorTypeTwo,
        /// it passes the capacity flags in the opposite order and skips the operation status and
        /// branch number.
        /// </summary>
        internal void SimpleMonitorTypeOneHalf()
        {
            /// <summary>
            /// 監視メソッド型１－２
            /// </summary>
            SetCapacity397EF0_2108Monitor(false, true);
            SetConnectInfoMonitor(RcvMax._2);
            SetGroupNoMonitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for HOTSTORAGE units. It polls only capacity, through
        /// SetCapacity397EF0Monitor instead of the 2108 variant, and the 3511 operation status,
        /// with no connection, group or branch polling.
        /// </summary>
        internal void SimpleMonitorTypeOneQuoter3511()
        {
            /// <summary>
            /// 監視メソッド型１－4－１
            /// </summary>
            SetCapacity397EF0Monitor(false, true);
            SetOperationStatus3511Monitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for COLDCLOASS and AIRCONCOMPACTMODULEHOTWATER units. It matches
        /// SimpleMonitorTypeOneHalf step for step and adds the branch number before the completion
        /// status.
        /// </summary>
        internal void SimpleMonitorTypeOneHalfTwo()
        {
            /// <summary>
            /// 監視メソッド型１－２－２
            /// </summary>
            SetCapacity397EF0_2108Monitor(false, true);
            SetConnectInfoMonitor(RcvMax._2);
            SetGroupNoMonitor();
            SetBranchNoMonitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for SDH units whose TypeCode matches SDHP and for MP units. It is
        /// SimpleMonitorTypeTwo without the branch number.
        /// </summary>
        internal void SimpleMonitorTypeTwoOneQuoter()
        {
            /// <summary>
            /// 監視メソッド型２－１－４
            /// </summary>
            SetCapacity397EF0_2108Monitor(true, false);
            SetConnectInfoMonitor(RcvMax._2);
            SetOperationStatus3511Monitor();
            SetGroupNoMonitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for AIRMULTI units. Capacity comes from the air-multi model-info
        /// request instead of a SetCapacity helper, and that step runs only when UnitAttribute
        /// implements IOperationStatus.
        /// </summary>
        internal void SimpleMonitorTypeAirMulti()
        {
            /// <summary>
            /// 監視メソッド型３
            /// </summary>
            if (UnitAttribute is IOperationStatus unitOperationStatus)
            {
                // SetCapacity receives this starting value when Polling returns false, so a unit
                // that does not answer still has a capacity written.
                var capacity = 999;
                // This is a single request sent with Polling instead of a MultiPolling batch. The
                // model name in the reply is read into a throwaway local, and only the capacity is
                // kept.
                var cmd = AirMultiKisyuInfoMonReq(UnitAttribute.Address);
                if (UnitAttribute.MainteToolNetLibrary.MonManager.Polling(cmd))
                {
                    var tmpModelName = "";
                    // Only the first response command is parsed.
                    AirMultiKisyuInfoMonRes(cmd.ResponseCommands[0], out tmpModelName, out capacity);
                }
                unitOperationStatus.SetCapacity(capacity);
            }
            // The connection, group and branch steps run whether or not the unit implements
            // IOperationStatus.
            SetConnectInfoMonitor(RcvMax._2);
            SetGroupNoMonitor();
            SetBranchNoMonitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>
        /// Simple-mode layout for AIRCONMANAGEMENTPOWERNODE units. It calls
        /// SetCapacity397EF0Monitor with both flags true, then polls connection, group and branch,
        /// but not the operation status.
        /// </summary>
        internal void SimpleMonitorTypeThree()
        {
            /// <summary>
            /// 監視メソッド型４－１
            /// </summary>
            SetCapacity397EF0Monitor(true, true);
            SetConnectInfoMonitor(RcvMax._2);
            SetGroupNoMonitor();
            SetBranchNoMonitor();
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        #endregion
        /// <summary>
        /// Polls the 3511 operation status for exactly the units whose Simple layout also polls it:
        /// IsKimukoh, IsHVRFIC, HOTSTORAGE, SDH, MP and any KisyuCode not listed. The COLD,
        /// ATMOSPHERE, COLDCLOASS, AIRCONCOMPACTMODULEHOTWATER, AIRCONMANAGEMENTPOWERNODE and
        /// AIRMULTI cases return without any polling.
        /// </summary>
        public override void UpdateUnitOperationStatus()
        {
            // The IsKimukoh and IsHVRFIC checks come before the switch, so those units poll the
            // status whatever their KisyuCode is.
            if (UnitAttribute.IsKimukoh())
            {
                SetOperationStatus3511Monitor();
                return;
            }
            if (UnitAttribute.IsHVRFIC())
            {
                SetOperationStatus3511Monitor();
                return;
            }
            switch (UnitAttribute.KisyuCode)
            {
                case (byte)UnitAttributeIC.Kisyu.HOTSTORAGE:
                    SetOperationStatus3511Monitor();
                    break;
                case (byte)UnitAttributeIC.Kisyu.SDH:
                case (byte)UnitAttributeIC.Kisyu.MP:
                    SetOperationStatus3511Monitor();
                    break;
                case (byte)UnitAttributeIC.Kisyu.COLD:
                case (byte)UnitAttributeIC.Kisyu.ATMOSPHERE:
                    // 機種コードの更新のみ
                    break;
                case (byte)UnitAttributeIC.Kisyu.COLDCLOASS:
                case (byte)UnitAttributeIC.Kisyu.AIRCONCOMPACTMODULEHOTWATER:
                    // 機種コードの更新のみ
                    break;
                case (byte)UnitAttributeIC.Kisyu.AIRCONMANAGEMENTPOWERNODE:
                    break;
                case (byte)UnitAttributeIC.Kisyu.AIRMULTI:
                    // 機種コードの更新のみ
                    break;
                // Unlisted KisyuCode values fall back to polling the status, matching the default
                // branch in IndividualMonitor that uses IndividualMonitorTypeOne.
                default:
                    SetOperationStatus3511Monitor();
                    break;
            }
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Starts as an empty model. It stays that way for layouts with no res output (COLD,
            // ATMOSPHERE, HOTSTORAGE, AIRMULTI and AIRCONMANAGEMENTPOWERNODE), so the
            // identification and type-name steps below read this fresh model's values for those
            // units.
            var res = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            // IsKimukoh and IsHVRFIC take precedence over KisyuCode, and both go to
            // IndividualMonitorTypeOne.
            if (UnitAttribute.IsKimukoh())
            {
                IndividualMonitorTypeOne(monitorMode, out res);
            }
            else if (UnitAttribute.IsHVRFIC())
            {
                IndividualMonitorTypeOne(monitorMode, out res);
            }
            else
            {
                // Each KisyuCode maps to one layout. COLD and ATMOSPHERE use the
                // IndividualMonitorTypeTwo overload without res, while MP and matching SDH units
                // use the overload with res. The overload chosen therefore decides whether
                // function identification results reach the steps after the switch.
                switch (UnitAttribute.KisyuCode)
                {
                    case (byte)UnitAttributeIC.Kisyu.COLD:
                    case (byte)UnitAttributeIC.Kisyu.ATMOSPHERE:
                        // This overload sets the unit type name and the search status itself
                        // before returning here.
                        IndividualMonitorTypeTwo(monitorMode);
                        break;
                    case (byte)UnitAttributeIC.Kisyu.HOTSTORAGE:
                        IndividualMonitorTypeOneQuoter(monitorMode);
                        break;
                    case (byte)UnitAttributeIC.Kisyu.COLDCLOASS:
                    case (byte)UnitAttributeIC.Kisyu.AIRCONCOMPACTMODULEHOTWATER:
                        IndividualMonitorTypeOneHalfTwo(monitorMode, out res);
                        break;
                    case (byte)UnitAttributeIC.Kisyu.SDH:
                        if (UnitAttribute.TypeCode == (byte)TypeCode.SDHP)
                        {
                            IndividualMonitorTypeTwo(monitorMode, out res);
                        }
                        else
                        {
                            IndividualMonitorTypeOne(monitorMode, out res);
                        }
                        break;
                    case (byte)UnitAttributeIC.Kisyu.MP:
                        IndividualMonitorTypeTwo(monitorMode, out res);
                        break;
                    case (byte)UnitAttributeIC.Kisyu.AIRMULTI:
                        IndividualMonitorTypeAirMulti(monitorMode);
                        break;
                    case (byte)UnitAttributeIC.Kisyu.AIRCONMANAGEMENTPOWERNODE:
                        IndividualMonitorTypeThree(monitorMode);
                        break;
                    default:
                        IndividualMonitorTypeOne(monitorMode, out res);
                        break;
                }
            }
            // M制御の監視処理
            var isM3 = UnitAttribute.MSpec == 3;
            // This runs before the Simple-mode return, so MonManager receives the M3 flag in every
            // mode. The flag is true only when MSpec equals 3.
            UnitAttribute.MainteToolNetLibrary.MonManager.SetIsM3IC(UnitAttribute.Address, isM3);

            //--簡易監視モードの場合、以降の処理を行わない。
            if (monitorMode == IndividualMonitorMode.Simple) return;

            //--ユニット識別情報の有無
            UnitAttribute.MonitorUnitIdentificationInfo(res.HasUnitIdentificationFunction);

            //--[システム構成]機種名の取得
            if (string.IsNullOrEmpty(UnitAttribute.UnitTypeName))
            {
                // The unit is asked for its type name by address only when three conditions hold:
                // the OEM edition option is off, res reports lump monitoring, and res reports
                // individual identification responses. Otherwise the local label from
                // GetKisyuLabel(false) is stored. The whole block is skipped when a name is
                // already set.
                if (!Options.IsPeltetixOemEdition && res.CanLumpMonitor && res.CanIdentificationIndividualResponse)
                {
                    UnitAttribute.SetUnitTypeName(UnitAttribute.MonitorUnitTypeName(UnitAttribute.Address));
                }
                else
                {
                    UnitAttribute.SetUnitTypeName(UnitAttribute.GetKisyuLabel(false));
                }
            }
            // Reached only in Normal or Detail mode. Simple-mode completion is recorded inside the
            // Simple* methods, because the return above skips this line.
            UnitAttribute.SetSearchCompletedStatus(monitorMode);
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        /// <param name="res">機種判別/機能判別の内容</param>
        private void IndividualMonitorTypeOne(IndividualMonitorMode monitorMode, out MnetCommandsAnalyzer.FunctionIdentifyMonResModel res)
        {
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // res is an out parameter, so it must be assigned before the early return. The
                // Simple path hands back an empty model.
                res = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
                SimpleMonitorTypeTwo();
                return;
            }
            // Each local starts at 999, an empty string or a new object and is written to the unit
            // at the end whether or not its reply arrived. A missing reply therefore passes the
            // starting value on.
            var groupNo = 999;          // グループNo.
            var branchNo = 999;         // 分岐No.
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            var errorCode = "";         // 異常情報
            var onOff = 999;
            var mode = 999;
            var tempAirIntake = 999.0;
            var tempAirSet = 999.0;
            ConnectInfo connectInfo = new ConnectInfo();
            var icFcMon = new ICFunctionMonitorModel();
            // 個別監視前に運転状態を"不明"にしておく
            var status = UpdateOperationStatus.OperationStatus.Unsupported;

            res = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            // The order of the CommandSet below fixes the indices used on ret. Index 0 is the
            // group and 1 the branch. Indices 2 to 6 hold the Detail-only requests, or DummyMonReq
            // in other modes, so the later slots do not shift. Then come capacity at 7, type code
            // at 8, IC function at 9, function identification at 10, operation status at 11, power
            // at 12, and the connection requests after that.
            var address = UnitAttribute.Address;
            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ・分岐情報応答
                GroupMonReq(address),
                BunkiMonReq(address),
                // 以下、DummyMonReq() は個別監視と併用するためのダミー
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
                // 3 状態情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? OperationMonReq(address)
                    : DummyMonReq(),
                // 4 運転モード情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ModeMonReq(address)
                    : DummyMonReq(),
                // 5 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 6 温度情報　始動温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempObjMon(address)
                    : DummyMonReq(),
                // 7 機種相当能力
                CapacityMonReq(address),
                // 8 機種コード応答
                KisyuIdMonReq(address),
                // 9 IC搭載機能情報応答
                ICFunctionMonReq(address),
                // 10 機能識別情報応答
                FunctionIdentifyMonReq(address),
                // 11 (運転モード固有部)運転状態情報応答
                OperationStatusMonReq(address),
            };
            // 12 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            // The power request is kept in its own variable so SetUnitPowerStatus can inspect it
            // after polling without knowing its index.
            identifier.Add(commandPowerSource);
            // 13 接続情報応答
            var monReq = ConnectInfoMonReq(address, RcvMax._18);
            // Two identical connection requests are built up front. The second is sent only on the
            // G50 path.
            var monReq2 = ConnectInfoMonReq(address, RcvMax._18);
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // On a G50 LAN/HTTPS connection, the connection info is read by a separate helper
                // into connectInfo, and monReq is not added to the batch.
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
            }
            //--G50対応（F5接続でループ後、2本リクエストするとエラー発生の為暫定対応）
            else if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50)
            {
                // Both copies are sent as single-response requests instead of one multi-response
                // request, and the parsing step below merges their replies.
                monReq.IsMultiResponse = false;
                identifier.Add(monReq);
                monReq2.IsMultiResponse = false;
                identifier.Add(monReq2);
            }
            else
            {
                // Other devices send one connection request and leave its IsMultiResponse setting
                // unchanged.
                identifier.Add(monReq);
            }

            // 個別監視
            var ret = MultiPolling(identifier);

            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 グループ・分岐情報応答
            if (ret[0].HasResponse()) GroupMonRes(ret[0].ResponseCommands[0], out groupNo);
            // Each parse runs only when HasResponse reports a reply, and only the first response
            // command is read. Otherwise the local keeps its starting value.
            if (ret[1].HasResponse()) BunkiMonRes(ret[1].ResponseCommands[0], out branchNo);
            // 2 異常情報応答
            if (ret[2].HasResponse()) ErrorHistoryMonRes(ret[2].ResponseCommands[0], out errorCode);
            // 3) 状態情報応答
            if (ret[3].HasResponse()) OperationMonRes(ret[3].ResponseCommands[0], out onOff, out _, out _);
            // 4) 運転モード情報応答
            if (ret[4].HasResponse()) ModeMonRes(ret[4].ResponseCommands[0], out mode);
            // 5 温度情報　室内温度応答
            if (ret[5].HasResponse()) TempAirMonRes(ret[5].ResponseCommands[0], out tempAirIntake);
            // 6 温度情報　始動温度応答
            if (ret[6].HasResponse()) TempObjMonRes(ret[6].ResponseCommands[0], out tempAirSet, out double _);
            // 8 機種コード応答
            // 機種属性をコールして機種名を取得する(機種属性フィールド使用)
            if (ret[8].HasResponse() && ret[8].ResponseCommands[0] != MnetResponse.GetUnsupportedResponse())
            {
                // The type reply must be parsed before the capacity reply below, because
                // CapacityMonRes takes the anotherModelName that TypeMonRes writes here. The
                // capacity output of TypeMonRes is discarded. A reply equal to the unsupported
                // response is skipped like a missing one.
                TypeMonRes(ret[8].ResponseCommands[0], UnitAttribute.KisyuCode, out type, out typeName, out modelName, out int _, out attribute, out anotherModelName);
            }
            // 機種属性情報からユニット情報を補完する
            else if (attribute >= 999 || attribute < 4)
            {
                // Nothing earlier writes attribute, so it is still 999 here and this fallback runs
                // whenever the type-code reply is missing or unsupported. MonitorCapacityInfo
                // fills capacity, attribute, type, anotherModelName and typeName by ref from the
                // stored codes, and attribute is then forced to 3 whatever it returned.
                UnitAttribute.MonitorCapacityInfo(address, UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, ref capacity, ref attribute, ref type, ref anotherModelName, ref typeName);
                attribute = 3;
            }

            // 7 機種相当能力応答
            if (ret[7].HasResponse())
            {
                // A capacity reply overrides what the fallback wrote. If MonitorCapacityInfo set
                // one value and the index 7 reply parses to another, the unit receives the reply's
                // value.
                CapacityMonRes(ret[7].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.FactoryPlaceCode, anotherModelName, out capacity);
            }

            // 9) IC搭載機能情報応答解析
            if (ret[9].HasResponse()) ICFunctionMonRes(ret[9].ResponseCommands[0], out icFcMon);

            // 10 機能識別情報応答
            if (ret[10].HasResponse()) FunctionIdentifyMonRes(ret[10].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, type, UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice, out res);
            // 11)(運転モード固有部)運転状態情報応答
            if (ret[11].HasResponse()) OperationStatusMonRes(ret[11].ResponseCommands[0], out status);

            // 13 接続情報応答
            if (monReq.HasResponse())
            {
                // On G50 the two single-response replies are merged. The second is appended to
                // monReq only when it differs from the first: identical replies leave one entry,
                // different ones leave two.
                if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50 && monReq2.HasResponse() && monReq.ResponseCommands[0] != monReq2.ResponseCommands[0])
                {
                    monReq.ResponseCommands.Add(monReq2.ResponseCommands[0]);
                }
                // ConnectInfoMonRes receives the whole request rather than one response, so it can
                // read every appended entry.
                ConnectInfoMonRes(monReq, out connectInfo);
            }

            // type, attribute, typeName, modelName and anotherModelName arrive here either from
            // TypeMonRes or from the fallback, never from both.
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);
            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                // These setters run only for units implementing IIndoorSeries. On/off, mode and
                // both temperatures come from the Detail-only slots, so outside Detail mode they
                // are whatever the DummyMonReq slots yielded, or the starting values.
                ics.SetGroupNo(groupNo);
                ics.SetBranchNo(branchNo);
                // Half-step support comes from the IC function reply at index 9. Without that
                // reply, the fresh ICFunctionMonitorModel decides the flag.
                ics.SetIsHalfStepEnabled(icFcMon.CanSetTempHalfStep);
                ics.SetTempAirIntake(tempAirIntake);
                ics.SetTempAirSet(tempAirSet);
                ics.SetOnOff(onOff);
                ics.SetMode(mode);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                // capacity is the index 7 reply, the fallback value, or 999 when neither ran.
                ioperationStatus.SetCapacity(capacity);
                // status starts as Unsupported, so a missing index 11 reply writes Unsupported.
                ioperationStatus.SetOperationStatus(status);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
            // [要求] 集約型新機種：オリジナル通信世代情報
            UnitAttribute.SetMonitorCommGeneration(0f);
            // The generation is reset to 0 first and raised to 3 only when function identification
            // reports traffic reduction command support, so every run overwrites the previous
            // value.
            if (res.IsTrafficReductionCommandSupport) UnitAttribute.SetMonitorCommGeneration(3f);

            // 接続情報
            UnitAttribute.SetConnectInfo(connectInfo);

            // The lump-monitor flags are stored only for KisyuCode and TypeCode pairs that
            // UnitAttributeIC accepts. IndividualMonitor still reads the same flags from res for
            // its type-name choice regardless of this check.
            if (UnitAttributeIC.IsIndividualIdentificationMonitorSupportable(UnitAttribute.KisyuCode, UnitAttribute.TypeCode))
            {
                UnitAttribute.SetCanLumpMonitor(res.CanLumpMonitor, res.CanIdentificationIndividualResponse);
            }
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        private void IndividualMonitorTypeTwo(IndividualMonitorMode monitorMode)
        {
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Simple mode delegates to SimpleMonitorTypeOneHalf and returns before the label
                // and search-status steps at the end of this method.
                SimpleMonitorTypeOneHalf();
                return;
            }
            // This layout sends no branch, IC function or operation status request, so it has no
            // locals for them.
            var groupNo = 999;          // グループNo.
            var errorCode = "";         // 異常情報
            var onOff = 999;
            var mode = 999;
            var tempAirIntake = 999.0;
            var tempAirSet = 999.0;
            ConnectInfo connectInfo = new ConnectInfo();
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            // Indices follow the set order. Index 0 is the group, 1 to 5 are Detail-only requests
            // or dummies, 6 is capacity, 7 is the type code and 8 is power, followed by one or two
            // connection requests.
            int address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ情報応答
                GroupMonReq(address),
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
                // 3 状態情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? OperationMonReq(address)
                    : DummyMonReq(),
                // 4 運転モード情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ModeMonReq(address)
                    : DummyMonReq(),
                // 5 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 6 温度情報　始動温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempObjMon(address)
                    : DummyMonReq(),
                // 7 機種相当能力
                CapacityMonReq(address),
                // 8 機種コード応答
                KisyuIdMonReq(address),
            };
            // 9 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 10 接続情報応答
            var monReq = ConnectInfoMonReq(address, RcvMax._18);
            var monReq2 = ConnectInfoMonReq(address, RcvMax._18);
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // As in the other layouts, the LAN/HTTPS path reads connection info through the
                // helper and leaves monReq out of the batch.
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
            }
            //--G50対応（F5接続でループ後、2本リクエストするとエラー発生の為暫定対応）
            else if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50)
            {
                monReq.IsMultiResponse = false;
                identifier.Add(monReq);
                monReq2.IsMultiResponse = false;
                identifier.Add(monReq2);
            }
            else
            {
                identifier.Add(monReq);
            }
            // 個別監視
            var ret = MultiPolling(identifier);
            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 グループ情報応答
            if (ret[0].ResponseCommands.Count != 0) GroupMonRes(ret[0].ResponseCommands[0], out groupNo);
            // 2 異常情報応答
            if (ret[1].ResponseCommands.Count != 0) ErrorHistoryMonRes(ret[1].ResponseCommands[0], out errorCode);
            // 3 状態情報応答
            if (ret[2].ResponseCommands.Count != 0) OperationMonRes(ret[2].ResponseCommands[0], out onOff, out _, out _);
            // 4 運転モード情報応答
            if (ret[3].ResponseCommands.Count != 0) ModeMonRes(ret[3].ResponseCommands[0], out mode);
            // 5 温度情報　室内温度応答
            if (ret[4].ResponseCommands.Count != 0) TempAirMonRes(ret[4].ResponseCommands[0], out tempAirIntake);
            // 6 温度情報　始動温度応答
            if (ret[5].ResponseCommands.Count != 0) TempObjMonRes(ret[5].ResponseCommands[0], out tempAirSet, out double _);
            // 8 機種コードを取得する(機種属性フィールド使用)
            if (ret[7].ResponseCommands.Count != 0) TypeMonRes(ret[7].ResponseCommands[0], UnitAttribute.KisyuCode,
                          out type, out typeName, out modelName,
                          out capacity, out attribute, out anotherModelName);
            // 7 機種相当能力応答
            if (ret[6].ResponseCommands.Count != 0)
                CapacityMonRes(ret[6].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.FactoryPlaceCode, anotherModelName, out capacity);

            // 10 接続情報応答
            if (monReq.HasResponse())
            {
                // On G50 the second connection reply is appended only when it differs from the
                // first, so ConnectInfoMonRes sees one or two entries.
                if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50 && monReq2.HasResponse() && monReq.ResponseCommands[0] != monReq2.ResponseCommands[0])
                {
                    monReq.ResponseCommands.Add(monReq2.ResponseCommands[0]);
                }
                ConnectInfoMonRes(monReq, out connectInfo);
            }

            // ユニット情報をセットする
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                // Only group, temperatures, on/off and mode are set on indoor units here. There is
                // no branch number and no half-step flag in this layout.
                ics.SetGroupNo(groupNo);
                ics.SetTempAirIntake(tempAirIntake);
                ics.SetTempAirSet(tempAirSet);
                ics.SetOnOff(onOff);
                ics.SetMode(mode);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                // TypeMonRes writes capacity first, and the index 6 capacity reply then replaces
                // it when present. With neither reply, 999 is stored. Unlike the other type-code
                // parses, this one has no unsupported-response check and no fallback.
                ioperationStatus.SetCapacity(capacity);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
            UnitAttribute.SetConnectInfo(connectInfo);

            // This layout always uses the local model label as the type name and marks the unit
            // searched itself; the caller then sets the same status again.
            UnitAttribute.SetUnitTypeName(UnitAttribute.GetKisyuLabel(false));
            UnitAttribute.SetSearchCompletedStatus(monitorMode);
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        /// <param name="res">機種判別/機能判別の内容</param>
        private void IndividualMonitorTypeTwo(IndividualMonitorMode monitorMode, out MnetCommandsAnalyzer.FunctionIdentifyMonResModel res)
        {
            // 結果出力部品
            res = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // res is created before this check, so the Simple path returns an empty model.
                // SimpleMonitorTypeTwoOneQuoter records the search completion itself.
                SimpleMonitorTypeTwoOneQuoter();
                return;
            }
            var groupNo = 999;          // グループNo.
            var branchNo = 999;         // 分岐No.
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            var errorCode = "";         // 異常情報
            var onOff = 999;
            var mode = 999;
            var tempAirIntake = 999.0;
            var tempAirSet = 999.0;
            ConnectInfo connectInfo = new ConnectInfo();
            // Set from the index 9 reply, and the only input that decides the comm generation
            // written at the end.
            var supportsTrafficReductionCommand = false;
            // Starts as Unsupported and is written to the unit even when the index 10 reply is
            // missing.
            var status = UpdateOperationStatus.OperationStatus.Unsupported;
            // Index 0 is the group, 1 to 5 are Detail-only requests or dummies, 6 is capacity, 7
            // the type code, 8 IC function, 9 the traffic-reduction check, 10 operation status and
            // 11 power, with the connection requests after those.
            int address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ情報応答
                GroupMonReq(address),
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
                // 3 運転情報取得マルチポーリング用コマンドセット
                (monitorMode == IndividualMonitorMode.Detail)    // 運転情報
                    ? OperationMonReq(address)
                    : DummyMonReq(),
                // 4 運転モード情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ModeMonReq(address)
                    : DummyMonReq(),
                // 5 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 6 温度情報　始動温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempObjMon(address)
                    : DummyMonReq(),
                // 7 機種相当能力
                CapacityMonReq(address),
                // 8 機種コード応答
                KisyuIdMonReq(address),
                // 9 IC搭載機能情報応答
                ICFunctionMonReq(address),
                // 10 通信量削減コマンド対応判定
                JudgeTrafficReductionCommandSupportedMonReq(address),
                // 11 (運転モード固有部)運転状態情報応答
                OperationStatusMonReq(address),
            };
            // 12 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 13 接続情報応答
            var monReq = ConnectInfoMonReq(address, RcvMax._18);
            var monReq2 = ConnectInfoMonReq(address, RcvMax._18);
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
            }
            //--G50対応（F5接続でループ後、2本リクエストするとエラー発生の為暫定対応）
            else if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50)
            {
                monReq.IsMultiResponse = false;
                identifier.Add(monReq);
                monReq2.IsMultiResponse = false;
                identifier.Add(monReq2);
            }
            else
            {
                identifier.Add(monReq);
            }

            // monitor is indexed like the CommandSet. Unlike IndividualMonitorTypeOne, replies
            // here are checked with ResponseCommands.Count instead of HasResponse.
            var monitor = MultiPolling(identifier);

            //--マルチポーリング後処理
            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 グループ情報応答
            if (monitor[0].ResponseCommands.Count != 0) GroupMonRes(monitor[0].ResponseCommands[0], out groupNo);
            // 2 異常情報応答
            if (monitor[1].ResponseCommands.Count != 0) ErrorHistoryMonRes(monitor[1].ResponseCommands[0], out errorCode);
            // 3 (b形)運転情報応答
            if (monitor[2].ResponseCommands.Count != 0) OperationMonRes(monitor[2].ResponseCommands[0], out onOff, out _, out _);
            // 4 運転モード情報応答
            if (monitor[3].ResponseCommands.Count != 0) ModeMonRes(monitor[3].ResponseCommands[0], out mode);
            // 5 温度情報　室内温度応答
            if (monitor[4].ResponseCommands.Count != 0) TempAirMonRes(monitor[4].ResponseCommands[0], out tempAirIntake);
            // 6 温度情報　始動温度応答
            if (monitor[5].ResponseCommands.Count != 0) TempObjMonRes(monitor[5].ResponseCommands[0], out tempAirSet, out double _);

            // 8 機種コード応答
            // 機種属性をコールして機種名を取得する(機種属性フィールド使用)
            if (monitor[7].ResponseCommands.Count != 0 && monitor[7].ResponseCommands[0] != MnetResponse.GetUnsupportedResponse())
            {
                // The type reply is parsed before the capacity reply because CapacityMonRes needs
                // anotherModelName. The capacity output of TypeMonRes is discarded.
                TypeMonRes(monitor[7].ResponseCommands[0], UnitAttribute.KisyuCode,
                          out type, out typeName, out modelName,
                          out int _, out attribute, out anotherModelName);
            }
            // 機種属性情報からユニット情報を補完する
            else if (attribute >= 999 || attribute < 4)
            {
                // attribute is still 999 at this point, so the fallback runs whenever index 7 is
                // missing or unsupported, and attribute ends as 3.
                UnitAttribute.MonitorCapacityInfo(address, UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, ref capacity, ref attribute, ref type, ref anotherModelName, ref typeName);
                attribute = 3;
            }

            // 7 機種相当能力応答
            if (monitor[6].ResponseCommands.Count != 0)
            {
                // 機種属性をコールして定格能力を取得する(機種属性フィールド使用)
                CapacityMonRes(monitor[6].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.FactoryPlaceCode, anotherModelName, out capacity);
            }

            // 9 IC機能情報応答
            var icFcMon = new ICFunctionMonitorModel();
            // Without a reply, the fresh ICFunctionMonitorModel's CanSetTempHalfStep decides the
            // half-step flag below.
            if (monitor[8].ResponseCommands.Count != 0) ICFunctionMonRes(monitor[8].ResponseCommands[0], out icFcMon);

            // 10 通信量削減コマンド対応判定・機能識別情報応答
            if (monitor[9].ResponseCommands.Count != 0)
            {
                // The same index 9 reply feeds two parsers: one sets the traffic-reduction flag,
                // the other builds the function identification model returned in res.
                JudgeTrafficReductionCommandSupportedICMonReq(monitor[9].ResponseCommands[0], out supportsTrafficReductionCommand);
                FunctionIdentifyMonRes(monitor[9].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, type, UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice, out res);
            }

            // 11 (運転モード固有部)運転状態情報応答
            if (monitor[10].ResponseCommands.Count != 0)
            {
                OperationStatusMonRes(monitor[10].ResponseCommands[0], out status);
            }

            // 13 接続情報応答
            if (monReq.HasResponse())
            {
                // On G50 the second connection reply is appended only when it differs from the
                // first.
                if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == ConnectDeviceType.G50 && monReq2.HasResponse() && monReq.ResponseCommands[0] != monReq2.ResponseCommands[0])
                {
                    monReq.ResponseCommands.Add(monReq2.ResponseCommands[0]);
                }
                ConnectInfoMonRes(monReq, out connectInfo);
            }

            // 機能判別の解析結果をユニットに反映する
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                // This layout sends no branch request, so branchNo is written with its starting
                // value.
                ics.SetGroupNo(groupNo);
                ics.SetBranchNo(branchNo);
                // The flag is written in both directions, so a previous true is cleared when the
                // reply is missing or reports no half-step support.
                if (icFcMon.CanSetTempHalfStep)
                {
                    ics.SetIsHalfStepEnabled(true);
                }
                else
                {
                    ics.SetIsHalfStepEnabled(false);
                }
                ics.SetTempAirIntake(tempAirIntake);
                ics.SetTempAirSet(tempAirSet);
                ics.SetOnOff(onOff);
                ics.SetMode(mode);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                // capacity is the index 6 reply, or else the fallback value, or 999 when neither
                // ran.
                ioperationStatus.SetCapacity(capacity);
                ioperationStatus.SetOperationStatus(status);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
            // [要求] 集約型新機種：オリジナル通信世代情報
            if (supportsTrafficReductionCommand)
            {
                // The generation is 3 when the index 9 reply reported support and 0 otherwise,
                // including when that reply was missing.
                UnitAttribute.SetMonitorCommGeneration(3f);
            }
            else
            {
                UnitAttribute.SetMonitorCommGeneration(0f);
            }

            // 接続情報
            UnitAttribute.SetConnectInfo(connectInfo);
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        /// <param name="res">機種判別/機能判別の内容</param>
        private void IndividualMonitorTypeOneHalfTwo(IndividualMonitorMode monitorMode, out MnetCommandsAnalyzer.FunctionIdentifyMonResModel res)
        {
            // 機能判別
            res = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // res is already a fresh model here. SimpleMonitorTypeOneHalfTwo records the
                // completion.
                SimpleMonitorTypeOneHalfTwo();
                return;
            }
            var groupNo = 999;          // グループNo.
            var branchNo = 999;         // 分岐No.
            var errorCode = "";         // 異常情報
            ConnectInfo connectInfo = new ConnectInfo();
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            // Decides the comm generation at the end: 3 when the index 6 reply parses as a new IC,
            // otherwise 0.
            var isNewIC = false;
            // Index 0 is the group, 1 the branch, 2 error or a dummy, 3 connection or a dummy, 4
            // the type code, 5 capacity, 6 the new-IC check and 7 power.
            int address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ・分岐情報応答
                GroupMonReq(address),
                BunkiMonReq(address),
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
            };
            // 3 接続情報応答
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
                // The dummy keeps the connection slot at index 3, so the type code and later
                // requests stay at the indices the parsing code reads.
                identifier.Add(DummyMonReq());
            }
            else
            {
                // Only one connection request is sent here. This layout has no G50
                // duplicate-and-merge handling.
                identifier.Add(ConnectInfoMonReq(address, RcvMax._18));
            }
            // 4 機種コード応答
            identifier.Add(KisyuIdMonReq(address));
            // 5 機種相当能力
            identifier.Add(CapacityMonReq(address));
            // 6 新IC判定
            identifier.Add(IsNewICMonReq(address));
            // 7 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 個別監視
            var ret = MultiPolling(identifier);
            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // --応答解析
            // 1 グループ・分岐情報応答
            if (ret[0].ResponseCommands.Count != 0) GroupMonRes(ret[0].ResponseCommands[0], out groupNo);
            if (ret[1].ResponseCommands.Count != 0) BunkiMonRes(ret[1].ResponseCommands[0], out branchNo);
            // 2 異常情報応答
            if (ret[2].ResponseCommands.Count != 0) ErrorHistoryMonRes(ret[2].ResponseCommands[0], out errorCode);
            // 3 接続情報応答
            if (ret[3].ResponseCommands.Count != 0) ConnectInfoMonRes(ret[3], out connectInfo);
            // 4 機種コードを取得する(機種属性フィールド使用)
            if (ret[4].ResponseCommands.Count != 0) TypeMonRes(ret[4].ResponseCommands[0], UnitAttribute.KisyuCode,
                          out type, out typeName, out modelName,
                          out capacity, out attribute, out anotherModelName);
            // 5 機種相当能力応答
            // 機種属性をコールして定格能力を取得する(機種属性フィールド使用)
            if (ret[5].ResponseCommands.Count != 0)
                CapacityMonRes(ret[5].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.FactoryPlaceCode, anotherModelName, out capacity);
            // 6 新IC判定・機能識別情報応答
            if (ret[6].ResponseCommands.Count != 0)
            {
                // The new-IC reply is also the one parsed for function identification, so res and
                // isNewIC both depend on index 6.
                IsNewICMonReq(ret[6].ResponseCommands[0], out isNewIC);
                FunctionIdentifyMonRes(ret[6].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, type, UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice, out res);
            }

            // 機能判別の解析結果をユニットに反映する
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                // Only group and branch are set on indoor units. This layout requests no
                // temperatures, mode, on/off or IC function data.
                ics.SetGroupNo(groupNo);
                ics.SetBranchNo(branchNo);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                // TypeMonRes writes capacity first, and the index 5 capacity reply replaces it
                // when present.
                ioperationStatus.SetCapacity(capacity);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
            // [要求] 集約型新機種：オリジナル通信世代情報
            if (isNewIC)
            {
                UnitAttribute.SetMonitorCommGeneration(3f);
            }
            else
            {
                UnitAttribute.SetMonitorCommGeneration(0f);
            }
            UnitAttribute.SetConnectInfo(connectInfo);
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        private void IndividualMonitorTypeAirMulti(IndividualMonitorMode monitorMode)
        {
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Simple mode delegates to SimpleMonitorTypeAirMulti, which records the
                // completion.
                SimpleMonitorTypeAirMulti();
                return;
            }

            // There are no type or attribute locals. Model name and capacity come from the
            // air-multi model-info reply instead of the type-code request.
            var groupNo = 999;          // グループNo.
            var branchNo = 999;         // 分岐No.
            var errorCode = "";         // 異常情報
            var onOff = 999;
            var mode = 999;
            var tempAirIntake = 999.0;
            var tempAirSet = 999.0;
            ConnectInfo connectInfo = new ConnectInfo();
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            // Index 0 is the group, 1 the branch, 2 to 6 are Detail-only requests or dummies, 7 IC
            // function, 8 connection or a dummy, 9 model info and 10 power.
            var address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ・分岐情報応答
                GroupMonReq(address),
                BunkiMonReq(address),
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
                // 3 運転情報取得マルチポーリング用コマンドセット
                (monitorMode == IndividualMonitorMode.Detail)    // 運転情報
                    ? OperationMonReq(address)
                    : DummyMonReq(),
                // 4 運転モード情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ModeMonReq(address)
                    : DummyMonReq(),
                // 5 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 6 温度情報　始動温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempObjMon(address)
                    : DummyMonReq(),
                // 7 IC搭載機能情報応答
                ICFunctionMonReq(address),
            };
            // 8 接続情報応答
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
                // The dummy keeps index 8 for connection, so the model-info reply stays at index
                // 9.
                identifier.Add(DummyMonReq());
            }
            else
            {
                identifier.Add(ConnectInfoMonReq(address, RcvMax._18));
            }
            // 9 機種情報応答
            identifier.Add(AirMultiKisyuInfoMonReq(address));
            // 10 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 個別監視
            var ret = MultiPolling(identifier);

            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 グループ・分岐情報応答
            if (ret[0].ResponseCommands.Count != 0) GroupMonRes(ret[0].ResponseCommands[0], out groupNo);
            if (ret[1].ResponseCommands.Count != 0) BunkiMonRes(ret[1].ResponseCommands[0], out branchNo);
            // 2 異常情報応答
            if (ret[2].ResponseCommands.Count != 0) ErrorHistoryMonRes(ret[2].ResponseCommands[0], out errorCode);
            // 3 (b形)運転情報応答
            if (ret[3].ResponseCommands.Count != 0)
            {
                OperationMonRes(ret[3].ResponseCommands[0], out onOff, out int _, out int _);
            }
            // 4 運転モード情報応答
            if (ret[4].ResponseCommands.Count != 0)
            {
                ModeMonRes(ret[4].ResponseCommands[0], out mode);
            }
            // 5 温度情報　室内温度応答
            if (ret[5].ResponseCommands.Count != 0)
            {
                TempAirMonRes(ret[5].ResponseCommands[0], out tempAirIntake);
            }
            // 6 温度情報　始動温度応答
            if (ret[6].ResponseCommands.Count != 0)
            {
                TempObjMonRes(ret[6].ResponseCommands[0], out tempAirSet, out double _);
            }
            // 7 IC搭載機能情報応答
            var icFcMon = new ICFunctionMonitorModel();
            if (ret[7].ResponseCommands.Count != 0)
            {
                ICFunctionMonRes(ret[7].ResponseCommands[0], out icFcMon);
            }
            // 8 接続情報応答
            if (ret[8].ResponseCommands.Count != 0)
            {
                ConnectInfoMonRes(ret[8], out connectInfo);
            }
            // 9 機種情報応答
            if (ret[9].ResponseCommands.Count != 0)
            {
                // The model-info reply gives both the model name and the capacity. Without it,
                // modelName stays empty and capacity stays 999.
                AirMultiKisyuInfoMonRes(ret[9].ResponseCommands[0], out modelName, out capacity);
            }

            // Type and attribute are passed as 999, and the parsed model name goes in the
            // type-name position with the other name fields empty.
            UnitAttribute.SetUnitInformation(999, 999, modelName, "", "", "");

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                ics.SetGroupNo(groupNo);
                ics.SetBranchNo(branchNo);
                // The flag is written in both directions, so a missing IC function reply falls
                // back to the fresh model's value.
                if (icFcMon.CanSetTempHalfStep)
                {
                    ics.SetIsHalfStepEnabled(true);
                }
                else
                {
                    ics.SetIsHalfStepEnabled(false);
                }
                ics.SetTempAirIntake(tempAirIntake);
                ics.SetTempAirSet(tempAirSet);
                ics.SetOnOff(onOff);
                ics.SetMode(mode);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus _unitAttribute)
            {
                // capacity here comes only from the model-info reply.
                _unitAttribute.SetCapacity(capacity);
                // 異常共通情報
                _unitAttribute.SetErrorCode(errorCode);
            }
            UnitAttribute.SetConnectInfo(connectInfo);
        }
        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        private void IndividualMonitorTypeThree(IndividualMonitorMode monitorMode)
        {
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Simple mode delegates to SimpleMonitorTypeThree, which records the completion.
                SimpleMonitorTypeThree();
                return;
            }

            var groupNo = 999;          // グループNo.
            var branchNo = 999;         // 分岐No.
            var errorCode = "";         // 異常情報
            var onOff = 999;
            var mode = 999;
            var tempAirIntake = 999.0;
            var tempAirSet = 999.0;
            ConnectInfo connectInfo = new ConnectInfo();
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            // The slots match IndividualMonitorTypeAirMulti up to index 8. Index 9 is the type
            // code and 10 is power, and no capacity request is sent.
            int address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 グループ・分岐情報応答
                GroupMonReq(address),
                BunkiMonReq(address),
                // 以下、DummyMonReq() は個別監視と併用するためのダミー
                // 2 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
                // 3 運転情報取得
                (monitorMode == IndividualMonitorMode.Detail)    // 運転情報
                    ? OperationMonReq(address)
                    : DummyMonReq(),
                // 4 運転モード情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ModeMonReq(address)
                    : DummyMonReq(),
                // 5 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 6 温度情報　始動温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempObjMon(address)
                    : DummyMonReq(),
                // 7 IC搭載機能情報応答
                ICFunctionMonReq(address),
            };
            // 8 接続情報応答
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._2);
                // The dummy keeps index 8 for connection, so the type code stays at index 9.
                identifier.Add(DummyMonReq());
            }
            else
            {
                identifier.Add(ConnectInfoMonReq(address, RcvMax._18));
            }
            // 9 機種コード応答
            identifier.Add(KisyuIdMonReq(address));
            // 10 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 個別監視
            var ret = MultiPolling(identifier);
            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 グループ・分岐情報応答
            if (ret[0].ResponseCommands.Count != 0) GroupMonRes(ret[0].ResponseCommands[0], out groupNo);
            if (ret[1].ResponseCommands.Count != 0) BunkiMonRes(ret[1].ResponseCommands[0], out branchNo);
            // 2 異常情報応答
            if (ret[2].ResponseCommands.Count != 0) ErrorHistoryMonRes(ret[2].ResponseCommands[0], out errorCode);
            // 3 (b形)運転情報応答
            if (ret[3].ResponseCommands.Count != 0)
            {
                OperationMonRes(ret[3].ResponseCommands[0], out onOff, out int _, out int _);
            }
            // 4 運転モード情報応答
            if (ret[4].ResponseCommands.Count != 0)
            {
                ModeMonRes(ret[4].ResponseCommands[0], out mode);
            }
            // 5 温度情報　室内温度応答
            if (ret[5].ResponseCommands.Count != 0)
            {
                TempAirMonRes(ret[5].ResponseCommands[0], out tempAirIntake);
            }
            // 6 温度情報　始動温度応答
            if (ret[6].ResponseCommands.Count != 0)
            {
                TempObjMonRes(ret[6].ResponseCommands[0], out tempAirSet, out double _);
            }
            // 7 IC搭載機能情報応答
            var icFcMon = new ICFunctionMonitorModel();
            if (ret[7].ResponseCommands.Count != 0)
            {
                ICFunctionMonRes(ret[7].ResponseCommands[0], out icFcMon);
            }
            // 8 接続情報応答
            if (ret[8].ResponseCommands.Count != 0)
            {
                ConnectInfoMonRes(ret[8], out connectInfo);
            }
            // 9 機種コード応答
            if (ret[9].ResponseCommands.Count != 0 && ret[9].ResponseCommands[0] != MnetResponse.GetUnsupportedResponse())
            {
                // 機種属性をコールして機種名を取得する(機種属性フィールド使用)
                TypeMonRes(ret[9].ResponseCommands[0], UnitAttribute.KisyuCode,
                          out type, out typeName, out modelName,
                          out capacity, out attribute, out anotherModelName);
            }
            // 機種属性情報からユニット情報を補完する
            else if (attribute >= 999 || attribute < 4)
            {
                // attribute is still 999 here, so the fallback runs when index 9 is missing or
                // unsupported. It writes capacity along with the other ref fields and forces
                // attribute to 3.
                UnitAttribute.MonitorCapacityInfo(address, UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, ref capacity, ref attribute, ref type, ref anotherModelName, ref typeName);
                attribute = 3;
            }

            // This layout sends no capacity request, so capacity comes only from TypeMonRes or
            // from the fallback above.
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                ics.SetGroupNo(groupNo);
                ics.SetBranchNo(branchNo);
                if (icFcMon.CanSetTempHalfStep)
                {
                    ics.SetIsHalfStepEnabled(true);
                }
                else
                {
                    ics.SetIsHalfStepEnabled(false);
                }
                ics.SetTempAirIntake(tempAirIntake);
                ics.SetTempAirSet(tempAirSet);
                ics.SetOnOff(onOff);
                ics.SetMode(mode);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                ioperationStatus.SetCapacity(capacity);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
            UnitAttribute.SetConnectInfo(connectInfo);
        }

        /// <summary>
        /// 個別監視の処理を行います。
        /// </summary>
        /// <param name="monitorMode">監視モード</param>
        private void IndividualMonitorTypeOneQuoter(IndividualMonitorMode monitorMode)
        {
            //--簡易監視
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Simple mode uses SimpleMonitorTypeOneQuoter3511, which polls only capacity and
                // operation status.
                SimpleMonitorTypeOneQuoter3511();
                return;
            }
            var type = 999;             // 機種判定
            var typeName = "";          // 機種判定(文字列)
            var modelName = "";         // 型式名
            var capacity = 999;         // 機種相当能力
            var attribute = 999;        // 機種属性
            var anotherModelName = "";
            var operationStatus = 999;  // 運転状態
            var tempAirSet = 999.0;
            var tempAirIntake = 999.0;
            var errorCode = "";         // 異常情報
            // Index 0 is the type code and 1 the operation status. Indices 2 to 4 hold target
            // temperature, room temperature and error history in Detail mode, or dummies
            // otherwise, and 5 is power. No group, branch, connection or IC function request is
            // made.
            int address = UnitAttribute.Address;

            // マルチポーリング用の識別子を生成
            var identifier = new CommandSet
            {
                // 1 機種コード応答
                KisyuIdMonReq(address),
                // 2 (運転モード固有部)運転状態情報応答
                OperationStatusMonReq(address),
                // 3 目標温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TargetTempMonReq(address)
                    : DummyMonReq(),
                // 4 温度情報　室内温度応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? TempAirMonReq(address)
                    : DummyMonReq(),
                // 5 異常情報応答
                (monitorMode == IndividualMonitorMode.Detail)
                    ? ErrorHistoryMonReq(address)
                    : DummyMonReq(),
            };
            // 6 主電源ON/OFF情報応答
            var commandPowerSource = PowerStatusMonReq(address);
            identifier.Add(commandPowerSource);
            // 個別監視
            var ret = MultiPolling(identifier);

            // 主電源ON/OFFの対応確認
            SetUnitPowerStatus(commandPowerSource);
            // 応答解析
            // 1 機種コード応答
            if (ret[0].ResponseCommands.Count != 0)
            {
                // 機種属性をコールして機種名を取得する(機種属性フィールド使用)
                TypeMonRes(ret[0].ResponseCommands[0], UnitAttribute.KisyuCode,
                          out type, out typeName, out modelName,
                          out capacity, out attribute, out anotherModelName);
            }
            // 2 (運転モード固有部)運転状態情報応答
            if (ret[1].ResponseCommands.Count != 0)
            {
                OperationStatusMonResOP1(ret[1].ResponseCommands[0], out operationStatus);
            }
            // 3 目標温度応答
            if (ret[2].ResponseCommands.Count != 0)
            {
                // The target temperature is parsed with the library's ValueDispType setting and
                // becomes the unit's set temperature below.
                TargetTempMonRes(ret[2].ResponseCommands[0], out tempAirSet, UnitAttribute.MainteToolNetLibrary.ValueDispType);
            }
            // 4 温度情報　室内温度応答
            if (ret[3].ResponseCommands.Count != 0)
            {
                TempAirMonRes(ret[3].ResponseCommands[0], out tempAirIntake);
            }
            // 5 異常情報応答
            if (ret[4].ResponseCommands.Count != 0)
            {
                ErrorHistoryMonRes(ret[4].ResponseCommands[0], out errorCode);
            }
            // 機能判別の解析結果をユニットに反映する
            UnitAttribute.SetUnitInformation(type, attribute, typeName, modelName, "", anotherModelName);

            // 室内形に含まれる場合は、それぞれの情報をセットする
            if (UnitAttribute is IIndoorSeries ics)
            {
                // Only the two temperatures are set on indoor units. This layout writes no on/off,
                // mode, group or branch.
                ics.SetTempAirSet(tempAirSet);
                ics.SetTempAirIntake(tempAirIntake);
            }
            // 運転状態
            if (UnitAttribute is IOperationStatus ioperationStatus)
            {
                // capacity comes only from TypeMonRes here. This layout also writes no connection
                // info, operation status or comm generation to the unit.
                ioperationStatus.SetCapacity(capacity);
                // 異常共通情報
                ioperationStatus.SetErrorCode(errorCode);
            }
        }
    }
}
