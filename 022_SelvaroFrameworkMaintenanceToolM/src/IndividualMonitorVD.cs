/*
 * Individual monitoring for a VAV unit, with every request sent through the current CD address the
 * library holds. A first poll asks for the VAV group number. Only when the stored GroupNo differs
 * from Consts.CodeInit does a second batch fetch the error code and connect info.
 * IndividualMonitorSimple and the power update do nothing. IndividualMonitor runs the same steps
 * for every mode and records Detail.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>VAVユニットの個別監視クラス</summary>
    internal class IndividualMonitorVD : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>コンストラクタ</summary>
        internal IndividualMonitorVD(UnitAttribute a) : base(a) { }

        #region IIndividualMonitor メンバ

        /// <summary>
        /// VAVユニットの個別監視API実行処理
        /// </summary>
        /// <remarks>
        /// 個別監視時に実行する機種依存のコマンドを実装する
        /// </remarks>
        public void IndividualMonitorSimple()
        {
        }

        /// <summary>
        /// VAVユニットのユニット電源状態更新
        /// </summary>
        public override void UpdateUnitPowerStatus()
        {
            // VAVはユニット電源状態を更新しない
        }
        /// <summary>個別監視 API処理 </summary>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // 個別監視はVAVグループ番号の取得も目的とするため、現在のカレントCD経由で取得したVAVグループ番号から
            // 個別監視してVAVユニットのアドレスへの経由CDを確認
            int vavGroupNo = Consts.CodeInit;
            string errorCode;
            int adr = unitAtr.Address;
            // Each request carries this CD address together with the unit address.
            int currentCD = unitAtr.MainteToolNetLibrary.CurrentCDAddress;

            // VAVグループ
            CommandSet cmdSet = new CommandSet();
            cmdSet.Add(MnetCommandsGenerator.GroupMonReqVD(currentCD, adr));
            CommandSet retCmdSet = this.MultiPolling(cmdSet);
            // Without a group response, SetGroupNo is not called, so GroupNo keeps its previous
            // value, which is Consts.CodeInit on a fresh attribute.
            if (retCmdSet[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.GroupMonResVD(retCmdSet[0].ResponseCommands[0], out vavGroupNo);
                ((UnitAttributeVD)unitAtr).SetGroupNo(vavGroupNo);
            }

            // VAVグループが取れたら、このときにカレントCDが経由CCになっているはずのためエラーコード・接続情報を監視する
            if (((UnitAttributeVD)unitAtr).GroupNo != Consts.CodeInit)
            {
                // The branch is entered on the stored GroupNo, so a value left from an earlier run
                // opens it even when this poll got no answer.
                ConnectInfo connectInfo = new ConnectInfo();
                cmdSet = new CommandSet();
                cmdSet.Add(MnetCommandsGenerator.ErrorHistoryMonReqVD(currentCD, adr));

                // Over G50 LAN with HTTPS, the connect info request is polled on its own and
                // parsed first. A dummy then fills slot 1 so the error code stays at index 0 and
                // connect info at index 1.
                if (unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
                {
                    // G50のLAN経由でHTTPSの場合、接続情報要求は個別に行う
                    CommandSet elseCmdSet = new CommandSet();
                    elseCmdSet.Add(MnetCommandsGenerator.ConnectInfoMonReqVD(currentCD, adr, MnetCommandsGenerator.RcvMax._18));
                    this.MultiPolling(elseCmdSet);
                    if (elseCmdSet[0].HasResponse())
                    {
                        MnetCommandsAnalyzer.ConnectInfoMonResVD(elseCmdSet[0], out connectInfo);
                    }
                    // 接続情報要求を発行しないので、省略するためダミーを入れる
                    cmdSet.Add(this.DummyMonReq());
                }
                else
                {
                    cmdSet.Add(MnetCommandsGenerator.ConnectInfoMonReqVD(currentCD, adr, MnetCommandsGenerator.RcvMax._18));
                }

                // コマンド発行
                retCmdSet = null;
                retCmdSet = this.MultiPolling(cmdSet);

                // エラーコード応答解析
                if (retCmdSet[0].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.ErrorHistoryMonResVD(retCmdSet[0].ResponseCommands[0], out errorCode);
                    ((UnitAttributeVD)unitAtr).SetErrorCode(errorCode);
                }
                // A slot 1 response replaces connectInfo, including any value parsed in the HTTPS
                // branch.
                if (retCmdSet[1].ResponseCommands.Count > 0)
                {
                    MnetCommandsAnalyzer.ConnectInfoMonResVD(retCmdSet[1], out connectInfo);
                }
                unitAtr.SetConnectInfo(connectInfo);
            }
            unitAtr.SetUnitTypeName(unitAtr.GetKisyuLabel());
            // Detail is recorded whatever mode was requested, and also when no group number was
            // found.
            unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Detail);
        }

        #endregion
    }
}
