/*
 * Collects monitoring data for one chiller-group unit in two batches. The first batch asks for
 * kisyu, lump-monitor capability and power status. Its replies set unit information, capacity and
 * the lump monitor flags; for units judged new chillers they also set the error history size and
 * related flags. The second batch is built only afterwards, because the choice between the two
 * error history request formats depends on vd.IsNewErrHistoryCommand, which the first batch may
 * change. Connection info, the error code and, if still empty, the type name are then stored.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラーロスナイ系 個別モニタリング情報取得用クラス
    /// </summary>
    internal class IndividualMonitorCE : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IndividualMonitorCE(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別モニタ情報を取得する。
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 能力数値（型式）取得処理を行う。
            SetCapacity397EF0Monitor(false, true);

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
                // Simple mode reads only capacity and connection info, and skips both batches
                // below.
                IndividualMonitorSimple();
                return;
            }

            // 機種情報変数初期化
            int _kisyuCode = 999;
            string _kisyuSubCode = "";
            string _modelName = "";
            int _typeCode = 999;
            int _capacity = 999;
            string _factoryName = "";

            // 能力域変化対応形状判定用
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel analize = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            // 初期化(機種判定だめだった時用)
            ConnectInfo connectInfo = new ConnectInfo();
            string KisyuLabel = "";
            // Mobel stays empty unless the unit returns its own type name. An empty value selects
            // the kisyu label fallback.
            string Mobel = "";

            var address = vd.Address;

            // 機種グループ、機能IDモニタ依頼
            // 機能IDモニタ
            // 電源ぺーじ
            CommandSet commandSet = new CommandSet();
            commandSet.Add(KisyuIdMonReq(address));
            commandSet.Add(JudgeLumpMonEnabledMonReq(address));
            SessionInfo mons = PowerStatusMonReq(address);
            commandSet.Add(mons);
            // Index 0 is the kisyu reply, index 1 is the lump monitor reply, and index 2 is power
            // status.
            CommandSet result = MultiPolling(commandSet);

            // 運転状態を納める
            SetUnitPowerStatus(mons);


            // 取得情報をセットする。
            // 機種判定(機種コード、機能ID)
            if (result[0].ResponseCommands.Count > 0)
            {
                // 機種コード
                MnetCommandsAnalyzer.TypeMonRes(result[0].ResponseCommands[0], (int) vd.KisyuCode,
                    out _kisyuCode, out _kisyuSubCode, out _modelName, out _capacity, out _typeCode, out _factoryName);
                // Unit information is stored before the function ID reply is analysed, so the
                // kisyu and type codes passed to that analysis are read after this call.
                vd.SetUnitInformation(_kisyuCode, _typeCode, _kisyuSubCode, _modelName, "", _factoryName);

                // 能力数値（型式）取得
                if (vd is IOperationStatus) ((IOperationStatus) vd).SetCapacity(_capacity);
            }

            // 機能ID、一括モニタ可否取得成功？
            if(result[1].HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(result[1].ResponseCommands[0], (int)vd.AttributeCode, vd.KisyuCode, vd.TypeCode,
                                                            vd.MainteToolNetLibrary.OpeMode.ConnectDevice, out analize);
                vd.SetCanLumpMonitor(analize.CanLumpMonitor, analize.CanIdentificationIndividualResponse);

                // The new-chiller test reads the type code just stored. On UnitAttributeCE, a type
                // code of 8 or more other than 999 counts as new, so a unit whose kisyu reply
                // failed keeps the old settings.
                if(((IChillerUnit)vd).IsNewChiller())
                {
                    // A count of zero keeps the size already held, which is 16 after
                    // UnitAttributeCE's constructor. Attribute code 178 selects the
                    // UnitAttributeCL cast, and any other code selects UnitAttributeCE.
                    if(analize.ErrorHistoryDataCount > 0)
                    {
                        // チラー冷却ユニット
                        if(vd.AttributeCode == 178) ((UnitAttributeCL)vd).setErrorHistoryNum(analize.ErrorHistoryDataCount);
                        else ((UnitAttributeCE)vd).setErrorHistoryNum(analize.ErrorHistoryDataCount);
                    }
                    vd.SetCanDateTimeMon(analize.HasDateTimeData);
                    vd.SetCanErrorStateDisp(analize.IsShowNowErrorState);
                    vd.SetIsNewErrHistoryCommand(analize.IsNewChillerErrorHistory);
                }
            }
            
            // エラー履歴、接続情報を更新
            commandSet = new CommandSet();
            // The flag chooses between ErrorHistoryMonReq and ErrorHistoryMonCHReq. The reply is
            // decoded below by the matching analyzer, so both places test the same flag. Outside
            // Detail mode a dummy is sent either way.
            if(vd.IsNewErrHistoryCommand)
                commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonReq(address) : DummyMonReq());
            else
                commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonCHReq(address, 0) : DummyMonReq());

            // On G50 LAN over HTTPS, the connection info comes from SetConnectInfoMonitor before
            // the batch, and a dummy holds index 1.
            if (vd.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, RcvMax._18);
                commandSet.Add(DummyMonReq());
            }
            else
            {
                commandSet.Add(ConnectInfoMonReq(address, RcvMax._18));
            }

            // This result replaces the first batch's result. Index 0 is now the error history
            // reply and index 1 the connection info.
            result = MultiPolling(commandSet);

            if(result[0].ResponseCommands.Count > 0)
            {
                string errorCode;
                if(vd.IsNewErrHistoryCommand)
                    MnetCommandsAnalyzer.ErrorHistoryMonRes(result[0].ResponseCommands[0], out errorCode);
                else
                    MnetCommandsAnalyzer.ErrorHistoryMonResCH(result[0].ResponseCommands[0], out errorCode);

                if(vd is IOperationStatus) ((IOperationStatus)vd).SetErrorCode(errorCode);
            }

            // 接続仕様取得成功？
            if (result[1].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(result[1], out connectInfo);
            }
            // 取得情報をセットする。
            vd.SetConnectInfo(connectInfo);

            // 機能種別
            vd.MonitorUnitIdentificationInfo(analize.HasUnitIdentificationFunction);

            // 形状判定
            if(string.IsNullOrEmpty(vd.UnitTypeName))
            {
                if(analize.CanLumpMonitor)
                {
                    // On an EXBACNet connection, the type name is read from the unit even without
                    // individual identification support, provided lump monitoring is supported.
                    if(analize.CanIdentificationIndividualResponse || vd.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.EXBACNet)
                    {
                        // 個別で取得できる場合はそちらを優先
                        Mobel = vd.MonitorUnitTypeName(address);
                    }
                }
                // An empty string from MonitorUnitTypeName also falls through to the kisyu label.
                if(Mobel != "")
                {
                    vd.SetUnitTypeName(Mobel);
                }
                else
                {
                    // 形状判定が個別で取れない場合は機種名称
                    KisyuLabel = vd.GetKisyuLabel(false);
                    vd.SetUnitTypeName(KisyuLabel);
                }
            }

            // 完了
            vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
