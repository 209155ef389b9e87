/*
 * Runs the individual monitor for this unit kind. A Simple request only marks the search complete.
 * Other modes send one batched poll and copy each answer into the unit attribute. The order of the
 * batch fixes the result indices (model ID, error history or DummyMonReq, function identification,
 * power status), so the parsing below reads resultSet by position. Completion is recorded last,
 * after every field has been set.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// 個別モニタの実行部
    /// （ミニチラー、電池空調）
    internal class IndividualMonitorCS : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorCS(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別モニタ実行
        /// </summary>
        public void IndividualMonitorSimple() => Attribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);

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

            // Created before polling so the steps after it can read the model even when the
            // function identification reply is missing; in that case it keeps the values of a
            // freshly constructed model.
            var identifyMon = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            //コマンドセットを作る
            int address = Attribute.Address;
            // Only Detail mode asks for the error history; other modes put DummyMonReq() in that
            // slot so function identification stays at index 2 and power status at index 3.
            var cs = new CommandSet();
            //個別モニタはあって当たり前
            cs.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
            //異常履歴モニタ
            cs.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());
            //個別モニタ機能確認モニタ
            cs.Add(MnetCommandsGenerator.FunctionIdentifyMonReq(address));
            //電源ON/OFFは、熱源ユニットは基本的にON/OFFを持つので常に取得するようにする
            var pwrMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
            cs.Add(pwrMonReq);
            
            //送信
            var resultSet = MultiPolling(cs);

            //電源ON/OFF情報をスナップショットする
            SetUnitPowerStatus(pwrMonReq);

            //機種IDモニタ
            if (resultSet[0].HasResponse())
            {
                int kisyuCode, typeCode, factoryPlaceCode;
                string softVerAll, monModel, productionDate;

                // Only the first response command is parsed; its model fields go to
                // SetUnitInformation with an empty string as the fifth argument.
                MnetCommandsAnalyzer.TypeMonRes(resultSet[0].ResponseCommands[0], Attribute.AttributeCode, out kisyuCode, out softVerAll, out monModel, out typeCode, out factoryPlaceCode, out productionDate);
                Attribute.SetUnitInformation(kisyuCode, factoryPlaceCode, softVerAll, monModel, "", productionDate);
            }
            //異常履歴モニタ
            if (resultSet[1].HasResponse())
            {
                string error;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(resultSet[1].ResponseCommands[0], out error);
                // The error code is stored only when the attribute implements IOperationStatus;
                // otherwise the parsed value is dropped.
                if (Attribute is IOperationStatus) ((IOperationStatus)Attribute).SetErrorCode(error);
            }
            //個別モニタ機能確認モニタ
            if (resultSet[2].HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(resultSet[2].ResponseCommands[0]
                , Attribute.AttributeCode
                , Attribute.KisyuCode
                , Attribute.TypeCode
                , Attribute.MainteToolNetLibrary.OpeMode.ConnectDevice
                , out identifyMon);

                // Both lump-monitor flags are passed to the attribute here and reused below to
                // choose how the unit type name is filled.
                Attribute.SetCanLumpMonitor(identifyMon.CanLumpMonitor, identifyMon.CanIdentificationIndividualResponse);
            }

            //ユニット識別モニタ成功を記録する
            Attribute.MonitorUnitIdentificationInfo(identifyMon.HasUnitIdentificationFunction);
            //オマケの個別モニタ
            if (string.IsNullOrEmpty(Attribute.UnitTypeName))
            {
                // The type name is filled only while it is still empty. Units that support lump
                // monitoring with individual responses are asked through MonitorUnitTypeName; all
                // others get GetKisyuLabel(false).
                if (identifyMon.CanLumpMonitor && identifyMon.CanIdentificationIndividualResponse)
                {
                    Attribute.SetUnitTypeName(Attribute.MonitorUnitTypeName(Attribute.Address));
                }
                else
                {
                    Attribute.SetUnitTypeName(Attribute.GetKisyuLabel(false));
                }
            }

            Attribute.SetSearchCompletedStatus(monitorMode);
        }

    }
}
