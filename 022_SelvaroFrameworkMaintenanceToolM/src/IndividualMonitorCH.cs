/*
 * Collects monitoring data for one unit of this group in two batches, without any connection info
 * request. The first batch returns kisyu, lump monitor capability and power status. When the
 * stored MSpec is outside 4 to 998, the kisyu data is read again through MonitorCapacityInfo. The
 * second batch holds only the error history request, whose format depends on
 * vd.IsNewErrHistoryCommand as set from the first batch. Capacity, the error code and, if empty,
 * the type name are then stored.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ビワ系 個別モニタリング情報取得用クラス
    /// </summary>
    internal class IndividualMonitorCH : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IndividualMonitorCH(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別モニタ情報を取得する。
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 能力数値（型式）取得処理を行う。
            SetCapacity397EF0Monitor(true, true);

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
                // Simple mode only reads capacity through SetCapacity397EF0Monitor and returns
                // without polling.
                IndividualMonitorSimple();
                return;
            }

            // 機種情報変数初期化
            int _kisyuCode = 999;
            string _kisyuSubCode = "";
            string _modelName = "";
            int _typeCode = 999;
            // SetCapacity below runs whether or not the kisyu reply came, so a missing reply
            // stores 999 as the capacity.
            int _capacity = 999;
            string _factoryName = "";

            // 能力域変化対応形状判定用
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel analize = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            // Mobel stays empty unless the unit returns its own type name. An empty value selects
            // the kisyu label fallback.
            string Mobel = "";

            // 自身の初期化
            var address = vd.Address;

            // 機種グループ、機能IDモニタ依頼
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

            if (result[0].ResponseCommands.Count > 0)
            {
                // 機種コード
                MnetCommandsAnalyzer.TypeMonRes(result[0].ResponseCommands[0], (int) vd.KisyuCode,
                    out _kisyuCode, out _kisyuSubCode, out _modelName, out _capacity, out _typeCode, out _factoryName);
                // The MSpec test below reads vd after this call.
                vd.SetUnitInformation(_kisyuCode, _typeCode, _kisyuSubCode, _modelName, "", _factoryName);

                // MSpecが不正な場合は機種データを再取得する
                if (vd.MSpec >= 999 || vd.MSpec < 4)
                {
                    // An MSpec of 999 or below 4 resets these locals before the re-read. For
                    // example, MSpec 3 or 999 triggers it, while 4 to 998 keeps the first result.
                    // The locals are passed by ref, so MonitorCapacityInfo starts from these
                    // defaults.
                    _capacity = 999;
                    _typeCode = 999;
                    _kisyuCode = 999;
                    _kisyuSubCode = "";
                    _factoryName = "";

                    // 機種データ再取得
                    vd.MonitorCapacityInfo(address, vd.AttributeCode, vd.KisyuCode, ref _capacity, ref _typeCode, ref _kisyuCode, ref _factoryName, ref _kisyuSubCode);

                    // 型名を再度更新する。
                    vd.SetUnitInformation(_kisyuCode, _typeCode, _kisyuSubCode, "", "", _factoryName);
                }
            }

            // 機能ID、一括モニタ可否取得成功？
            if(result[1].HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(result[1].ResponseCommands[0], (int)vd.AttributeCode, vd.KisyuCode, vd.TypeCode,
                                                           vd.MainteToolNetLibrary.OpeMode.ConnectDevice, out analize);
                vd.SetCanLumpMonitor(analize.CanLumpMonitor, analize.CanIdentificationIndividualResponse);
                
                // On UnitAttributeCH, the new-chiller test is true in three cases: the EcoV check
                // passes, the type code is 8 or more other than 999, or the kisyu code is 113 to
                // 115.
                if(((IChillerUnit)vd).IsNewChiller())
                {
                    // A count of zero keeps the size already held, which is 16 after
                    // UnitAttributeCH's constructor.
                    if(analize.ErrorHistoryDataCount > 0)
                    {
                        ((UnitAttributeCH)vd).setErrorHistoryNum(analize.ErrorHistoryDataCount);
                    }
                    vd.SetCanDateTimeMon(analize.HasDateTimeData);
                    vd.SetCanErrorStateDisp(analize.IsShowNowErrorState);
                    vd.SetIsNewErrHistoryCommand(analize.IsNewChillerErrorHistory);
                }
            }
            
            // 一括でとれる情報
            // エラー履歴データは個別モニタ詳細ならエラー履歴を送信する
            commandSet = new CommandSet();
            // The flag chooses between the two request formats. The reply below is decoded by the
            // analyzer matching the same flag, and outside Detail mode a dummy is sent.
            if(vd.IsNewErrHistoryCommand)
                commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonReq(address) : DummyMonReq());
            else
                commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonCHReq(address, 0) : DummyMonReq());
            // This result replaces the first batch's result, so index 0 is now the error history
            // reply.
            result = MultiPolling(commandSet);
            
            // errorCode starts empty and is stored again below with the capacity, so a missing
            // reply leaves an empty error code on vd.
            string errorCode = "";

            if(result[0].ResponseCommands.Count > 0)
            {
                if(vd.IsNewErrHistoryCommand)
                    MnetCommandsAnalyzer.ErrorHistoryMonRes(result[0].ResponseCommands[0], out errorCode);
                else
                    MnetCommandsAnalyzer.ErrorHistoryMonResCH(result[0].ResponseCommands[0], out errorCode);

                if(vd is IOperationStatus) ((IOperationStatus)vd).SetErrorCode(errorCode);
            }
            // 取得情報をセットする。
            if(vd is IOperationStatus)
            {
                ((IOperationStatus)vd).SetCapacity(_capacity);
                ((IOperationStatus)vd).SetErrorCode(errorCode);
            }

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
                    Mobel = vd.GetKisyuLabel(false);
                    vd.SetUnitTypeName(Mobel);
                }

            }

            // 完了
            vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
