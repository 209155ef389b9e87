/*
 * Individual monitoring for a virtual unit with no model-specific class. Simple reads connect info
 * only. The full pass first gets capacity data through the unit attribute, then polls connect info
 * and power status in one batch. It stores the connect info and a type name from the kisyu label
 * before recording the search-completed status.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存のユニットが存在しない仮想ユニット（TU）の個別監視クラス</summary>
    internal class IndividualMonitorTU : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>コンストラクタ</summary>
        internal IndividualMonitorTU(UnitAttribute a) : base(a) { }

        #region IIndividualMonitor メンバ

        /// <summary>
        /// 機種依存のユニットが存在しない仮想ユニット（TU）の個別監視API実行処理
        /// </summary>
        /// <remarks>
        /// 個別監視時に実行する機種依存のコマンドを実装する
        /// </remarks>
        public void IndividualMonitorSimple()
        {
            // BralefenXMLParameter*.xmlの内容で、接続情報要求を処理する(0x18)
            this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // Simple mode reads only the connection info for this unit type.
            unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>個別監視 API処理 </summary>
        /// <param name="monitorMode">個別監視種別(Normal:通常監視、Simple:簡易監視、Detail:詳細監視)</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // Simple returns here, so the steps below run only for Normal and Detail.
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                this.IndividualMonitorSimple();
                return;
            }
            // クラスの宣言
            ConnectInfo connectInfo = new ConnectInfo();
            int adr = unitAtr.Address;

            // Outputs start at Consts.CodeInit and empty strings, so these are what
            // SetUnitInformation stores if MonitorCapacityInfo leaves them untouched.
            int attributeCode = Consts.CodeInit;
            int kisyuCode = Consts.CodeInit;
            int typeCode = Consts.CodeInit;
            string kisyuName = "";
            string softVersion = "";
            unitAtr.MonitorCapacityInfo(adr, unitAtr.AttributeCode, unitAtr.KisyuCode, ref attributeCode, ref kisyuCode, ref typeCode, ref softVersion, ref kisyuName);
            unitAtr.SetUnitInformation(typeCode, kisyuCode, kisyuName, "", "", softVersion);

            // Slot 0 is connect info or its dummy, and slot 1 is power status. The response check
            // below reads index 0.
            CommandSet cmdSet = new CommandSet();

            if (unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // G50のLAN経由でHTTPSの場合、接続情報要求は行わない
                this.SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
                // 接続情報要求を発行しないので、省略するためダミーを入れる
                cmdSet.Add(this.DummyMonReq());
            }
            else
            {
                cmdSet.Add(MnetCommandsGenerator.ConnectInfoMonReq(adr, MnetCommandsGenerator.RcvMax._18));
            }
            // 電源要求を発行してon/off状態を取得
            SessionInfo tempSsnIfPw = MnetCommandsGenerator.PowerStatusMonReq(adr);
            cmdSet.Add(tempSsnIfPw);
            // コマンド発行
            CommandSet retCmdSet = this.MultiPolling(cmdSet);
            // 現在電源状態を更新
            this.SetUnitPowerStatus(tempSsnIfPw);
            // 接続情報応答解析
            if (retCmdSet[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(retCmdSet[0], out connectInfo);
            }
            // Stores whichever ConnectInfo applies: the parsed one, the HTTPS-prefetched one or
            // the empty default.
            unitAtr.SetConnectInfo(connectInfo);
            unitAtr.SetUnitTypeName(unitAtr.GetKisyuLabel());
            unitAtr.SetSearchCompletedStatus(monitorMode);
        }

        #endregion
    }
}
