/*
 * Runs the individual monitor for this unit kind. Simple mode only marks completion. Other modes
 * poll the software version and power status together, store the version, set the type name from
 * the kisyu label, and then mark completion.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// 個別モニタの実行部
    /// （インバーター）
    internal class IndividualMonitorDIF : IndividualMonitorBase, IIndividualMonitor
    {
        internal IndividualMonitorDIF(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 簡易個別モニタ実行
        ///     主に小規模フロー用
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

            //変数代入
            int address = Attribute.Address;
            //この機種は正式なコードがないのでユーザ定義
            int kisyuCode = 999;
            //コマンドセットを作る
            var cs = new CommandSet();
            //個別モニタはあって当たり前
            cs.Add(MnetCommandsGenerator.DIFVerisonMonReq(address));
            //電源ON/OFFは、熱源ユニットは基本的にON/OFFを持つので常に取得するようにする
            var pwrMonReq = MnetCommandsGenerator.PowerStatusMonReq(address);
            // Power status is always part of the batch because SetUnitPowerStatus reads this
            // request after polling.
            cs.Add(pwrMonReq);

            //送信
            var resultSet = MultiPolling(cs);

            //電源ON/OFF情報をスナップショットする
            SetUnitPowerStatus(pwrMonReq);

            //機種情報モニタ
            if (resultSet[0].ResponseCommands.Count > 0)
            {
                string softVersion;
                // Only the version comes from the reply; kisyu and factory place are passed as a
                // fixed 999, and the remaining text fields as empty strings.
                MnetCommandsAnalyzer.DIFVerisonMonRes(resultSet[0].ResponseCommands[0], out softVersion);
                Attribute.SetUnitInformation(kisyuCode, 999, softVersion, "", "", "");
            }

            // Runs whether or not the version reply arrived, so the label reflects whatever kisyu
            // code the attribute holds at this point.
            Attribute.SetUnitTypeName(Attribute.GetKisyuLabel(false));

            //パラメータによる終了前の後処理
            Attribute.SetSearchCompletedStatus(monitorMode);
        }
    }
}
