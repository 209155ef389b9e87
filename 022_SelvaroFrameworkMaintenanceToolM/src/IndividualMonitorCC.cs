/*
 * Gathers monitoring data for one unit and writes it into the shared unit attribute object vd.
 * Simple mode only refreshes connection info. Other modes send one batch through MultiPolling with
 * five requests in a fixed order: kisyu, error history in Detail mode or a dummy otherwise,
 * function ID, power status and connection info. The responses are then applied by index. Unit
 * information is stored before the function ID reply is analysed, because that analysis receives
 * vd.KisyuCode and vd.TypeCode.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsGenerator;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ロスナイ系 個別モニタリング情報取得用クラス
    /// </summary>
    internal class IndividualMonitorCC : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IndividualMonitorCC(UnitAttribute a) : base(a) { }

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
                // Simple mode sends no batch; IndividualMonitorSimple sets the completion status
                // itself before this return.
                IndividualMonitorSimple();
                return;
            }

            // Default flags stay in place when the function ID reply is missing, and the
            // identification and type name steps below still read them.
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel analize = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            var address = vd.Address;

            // 機種グループ、機能IDモニタ依頼
            // 個別モニタ詳細・簡易
            // 電源ぺーじ
            // 接続情報を更新
            CommandSet commandSet = new CommandSet();
            commandSet.Add(KisyuIdMonReq(address));
            // A dummy request holds index 1 outside Detail mode, so the function ID reply stays at
            // index 2.
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? ErrorHistoryMonReq(address) : DummyMonReq());
            commandSet.Add(FunctionIdentifyMonReq(address));
            SessionInfo mons = PowerStatusMonReq(address);
            commandSet.Add(mons);
            SessionInfo sic = null;

            // For a G50 LAN over HTTPS connection, the connection info is polled on its own
            // through MonManager and a dummy fills its slot in the batch. Otherwise it travels at
            // index 4. In both cases sic is later passed to SetConnectInfo.
            if (vd.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                sic = ConnectInfoMonReq(address, RcvMax._18); vd.MainteToolNetLibrary.MonManager.Polling(sic);
                commandSet.Add(DummyMonReq());
            }
            else
            {
                sic = ConnectInfoMonReq(address, RcvMax._18);
                commandSet.Add(sic);
            }

            // 個別モニタ
            CommandSet result = MultiPolling(commandSet);

            // 運転状態
            SetUnitPowerStatus(mons);

            // 接続仕様
            SetConnectInfo(sic);

            // 取得情報をセットする。
            // 機種判定(機種コード、機能ID)
            if (result[0].HasResponse())
            {
                // 機種コード
                int _kisyuCode;
                string _kisyuSubCode;
                string _modelName;
                int _typeCode;
                int _capacity;
                string _factoryName;

                // Only the first response command of the kisyu reply is decoded. The values come
                // back through out parameters.
                MnetCommandsAnalyzer.TypeMonSCRes(result[0].ResponseCommands[0], (int)vd.AttributeCode, out _kisyuCode, out _kisyuSubCode, out _modelName, out _capacity, out _typeCode, out _factoryName);

                vd.SetUnitInformation(_kisyuCode, _typeCode, _kisyuSubCode, _modelName, "", _factoryName);
            }

            // 統合エラー有無取得成功？
            if (result[1].HasResponse())
            {
                string errorCode;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(result[1].ResponseCommands[0], out errorCode);
                // The error code is stored only when vd implements IOperationStatus; otherwise it
                // is dropped.
                if(vd is IOperationStatus) ((IOperationStatus)vd).SetErrorCode(errorCode);
            }

            // 機能ID、一括モニタ可否取得成功？
            if (result[2].HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(result[2].ResponseCommands[0], (int)vd.AttributeCode, vd.KisyuCode, vd.TypeCode,
                                                           vd.MainteToolNetLibrary.OpeMode.ConnectDevice, out analize);
                vd.SetCanLumpMonitor(analize.CanLumpMonitor, analize.CanIdentificationIndividualResponse);
            }

            // 機能種別
            vd.MonitorUnitIdentificationInfo(analize.HasUnitIdentificationFunction);

            // The type name is filled only while it is empty, so a name held from an earlier
            // search is kept. It is read from the unit only when both lump monitor and individual
            // identification are supported; otherwise it falls back to the kisyu label.
            if (string.IsNullOrEmpty(vd.UnitTypeName))
            {
                // 形状判定
                if(analize.CanLumpMonitor && analize.CanIdentificationIndividualResponse)
                {
                    // 個別で取得できる場合はそちらを優先
                    vd.SetUnitTypeName(vd.MonitorUnitTypeName(address));
                }
                else
                {
                    // 形状判定が個別で取れない場合は機種名称
                    vd.SetUnitTypeName(vd.GetKisyuLabel(false));
                }

            }

            // 完了
            vd.SetSearchCompletedStatus(monitorMode);
        }
    }
}
