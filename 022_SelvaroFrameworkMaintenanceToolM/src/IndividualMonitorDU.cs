/*
 * Runs the individual monitor for outdoor units in two polls. The first batch asks for model ID,
 * function identification, error history (Detail mode only, otherwise DummyMonReq) and power
 * status, and its replies are read by index. The second poll is sent only when the attribute
 * implements IOperationStatus, and it asks for the operation status. Capacity, operation status
 * and error code are written together at the end, followed by the completion mark. Simple mode
 * instead runs the capacity and operation status monitors and then marks completion.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// 個別モニタの実行部
    /// （室外）
    internal class IndividualMonitorDU : IndividualMonitorBase, IIndividualMonitor
    {

        internal IndividualMonitorDU(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 個別モニタ実行
        /// </summary>
        public void IndividualMonitorSimple()
        {

            //能力モニタと運転状態モニタを行う
            SetCapacity397EF0Monitor(false, true);
            SetOperationStatus3559Monitor();

            Attribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);

        }

        /// <summary>
        /// 更新ボタン押下で必要なモニタ
        /// </summary>
        public override void UpdateUnitOperationStatus()
        {
            // A refresh rereads only the operation status, using the same monitor that Simple mode
            // runs.
            SetOperationStatus3559Monitor();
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

            //使用するデータを用意する
            int kisyuCode = 999;
            string softCodeAll = "";
            string monModel = "";

            // These defaults reach SetUnitInformation and SetCapacity unchanged when the model ID
            // reply is missing, so capacity stays 999 in that case.
            int capacity = 999;
            int factoryPlaceCode = 999;
            string updateDate = "";

            //機種共地毎のデータ構造について補足：
            //----------------------------------
            //  D2コードもM-NET上もユニットを対象にすることをユニットモニタ、
            //  注目箇所の（運転状態モニタやファンモータ回転数モニタ）を特殊ユニットモニタとよんでいたが、
            //  市販ではユニットモニタを電池空調流で個別モニタ、
            //  特殊ユニットモニタをM-NET上の命名にならって機器別部分モニタということにしている。

            //共通情報
            int address = Attribute.Address;

            var identifyMon = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();

            //複数モニタのコマンドセットを作る
            var cs = new CommandSet();
            //個別モニタはあって当たり前
            cs.Add(MnetCommandsGenerator.KisyuIdMonReq(address));
            // Slot 1 is parsed below with FunctionIdentifyMonRes, which yields the lump-monitor
            // flags and the error history count.
            cs.Add(MnetCommandsGenerator.JudgeLumpMonEnabledMonReq(address));

            // Outside Detail mode, DummyMonReq() fills this slot so power status keeps index 3.
            cs.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq());

            var pwrMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
            cs.Add(pwrMonReq);

            //送信
            var resultSet = MultiPolling(cs);

            //電源ON/OFF情報をスナップショットする
            SetUnitPowerStatus(pwrMonReq);


            //機種共地毎のデータ構造について補足：
            //ユニット詳細画面の-ユニットモニタ-でOK
            //----------------------------------
            //機種IDモニタと能力タイプモニタに同時モニタ応答が省略されている機種があるため
            //機種型式コードの取得を必須取得のモニタの処理に入れた。
            if (resultSet[0].HasResponse())
            {
                MnetCommandsAnalyzer.TypeMonRes(resultSet[0].ResponseCommands[0]
                , Attribute.KisyuCode
                , out kisyuCode
                , out softCodeAll
                , out monModel
                , out capacity
                , out factoryPlaceCode
                , out updateDate);
            }

            // Called even without a model ID reply, in which case the 999 and empty-string
            // defaults above are stored.
            Attribute.SetUnitInformation(kisyuCode, factoryPlaceCode, softCodeAll, monModel, "", updateDate);

            var error = "";
            //個別モニタ機能確認モニタ
            if (resultSet[1].HasResponse())
            {
                // The freshly parsed kisyuCode goes in as the fourth argument, so this step must
                // follow the model ID parsing above.
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(resultSet[1].ResponseCommands[0]
                , Attribute.AttributeCode
                , Attribute.KisyuCode
                , kisyuCode
                , Attribute.MainteToolNetLibrary.OpeMode.ConnectDevice
                , out identifyMon);

                // The cast that sets the error history count below requires Attribute to be a
                // UnitAttributeDU; any other type throws InvalidCastException.
                Attribute.SetCanLumpMonitor(identifyMon.CanLumpMonitor, identifyMon.CanIdentificationIndividualResponse);

                // 異常履歴件数をセットする
                //新DU系の場合は履歴件数が10件となる
                //旧DU系の場合は履歴件数が1件となる
                ((UnitAttributeDU)Attribute).setErrorHistoryNum(identifyMon.ErrorHistoryDataCount);

            }

            //異常履歴モニタ
            if (resultSet[2].HasResponse())
            {
                // error changes only if slot 2 answered; outside Detail mode that slot holds
                // DummyMonReq().
                MnetCommandsAnalyzer.ErrorHistoryMonRes(resultSet[2].ResponseCommands[0], out error);
            }

            //ユニット識別モニタ成功を記録する
            Attribute.MonitorUnitIdentificationInfo(identifyMon.HasUnitIdentificationFunction);

            // オマケの個別モニタ
            string oldUnitTypeName = "";
            if (string.IsNullOrEmpty(Attribute.UnitTypeName))
            {
                if (identifyMon.CanLumpMonitor && identifyMon.CanIdentificationIndividualResponse)
                {
                    // Without lump support with individual responses, oldUnitTypeName keeps its
                    // initial value and is stored as it is.
                    oldUnitTypeName = Attribute.MonitorUnitTypeName(address);
                }
                Attribute.SetUnitTypeName(oldUnitTypeName);
            }
            //その他モニタ
            if (Attribute is IOperationStatus)
            {
                var cs2 = new CommandSet();
                cs2.Add(MnetCommandsGenerator.DUOperationStatusMonReq(address));
                // A separate single-command poll; if it gets no reply, the operation status stays
                // Unsupported.
                var resultSet2 = MultiPolling(cs2);
                //運転状態モニタ
                UpdateOperationStatus.OperationStatus unitOperationStatus = UpdateOperationStatus.OperationStatus.Unsupported;
                if (resultSet2[0].HasResponse())
                {
                    MnetCommandsAnalyzer.DUOperationStatusMonRes(resultSet2[0].ResponseCommands[0], out unitOperationStatus);
                }

                //能力
                ((IOperationStatus)Attribute).SetCapacity(capacity);
                //運転状態
                ((IOperationStatus)Attribute).SetOperationStatus(unitOperationStatus);
                //異常履歴
                ((IOperationStatus)Attribute).SetErrorCode(error);
            }

            // The search is marked complete only after both polls and every attribute update
            // above.
            Attribute.SetSearchCompletedStatus(monitorMode);
        }

    }
}
