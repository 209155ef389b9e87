/*
 * Individual monitoring for this unit type. Simple runs three separate monitors: capacity, connect
 * info and group number. Normal and Detail instead build one six-request batch whose results are
 * read by fixed index. Detail adds the control-state and error-history requests, and in Normal
 * those slots hold dummies so the layout stays the same. Parsed values are written through the
 * IIndoorSeries and IOperationStatus interfaces, and any step whose interface the unit lacks is
 * skipped.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>全熱交換ユニットの個別監視クラス</summary>
    internal class IndividualMonitorVC : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>コンストラクタ</summary>
        internal IndividualMonitorVC(UnitAttribute a) : base(a) { }

        #region IIndividualMonitor メンバ

        /// <summary>
        /// 全熱交換ユニットの個別監視API実行処理
        /// </summary>
        /// <remarks>
        /// 個別監視時に実行する機種依存のコマンドを実装する
        /// </remarks>
        public void IndividualMonitorSimple()
        {
            // The three Simple monitors run one after another, each on its own rather than as a
            // batch.
            this.SetCapacity397FMonitor();
            // BralefenXMLParameter*.xmlの内容で、接続情報要求を処理する(0x18)
            this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // グループ番号要求
            this.SetGroupNoMonitor();
            unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }
        /// <summary>個別監視 API処理 </summary>
        /// <param name="monitorMode">個別監視種別(Normal:通常監視、Simple:簡易監視、Detail:詳細監視)</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                this.IndividualMonitorSimple();
                return;
            }
            // クラスの宣言
            ConnectInfo connectInfo = new ConnectInfo();
            int adr = unitAtr.Address;

            // Slots are 0 control state or dummy, 1 group number, 2 debug data, 3 error history or
            // dummy, 4 connect info or dummy, and 5 power status. Every analysis below depends on
            // this order.
            CommandSet cmdSet = new CommandSet();
            // 空気調和機の場合、制御状態スレーブ帯域要求を発行して on/off、運転モード、設定温度を更新
            cmdSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.AirOpareteMonReq(adr) : this.DummyMonReq());
            // グループ番号要求を発行しグループ番号 を更新
            cmdSet.Add(MnetCommandsGenerator.GroupMonReq(adr));
            // 魔法のデータ要求を発行し容量・型式名を更新
            cmdSet.Add(MnetCommandsGenerator.DebugDataMonReq(adr));
            // 詳細の場合のみエラー情報要求を発行しエラーコードを更新
            cmdSet.Add((monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ErrorHistoryMonReq(adr) : this.DummyMonReq());
            // 接続情報要求を発行せず別の方法で取得する可能性あり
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
            // 空気調和機制御状態解析
            if (unitAtr is IIndoorSeries && retCmdSet[0].ResponseCommands.Count > 0)
            {
                // Parsed only when the unit implements IIndoorSeries and slot 0 has a response.
                // On/off, mode and set temperature are then written through that interface.
                int onOff;  //on・off状態
                int modeC;  //運転モードコード
                double tempAirSet;//設定温度
                MnetCommandsAnalyzer.AirOpareteMonRes(retCmdSet[0].ResponseCommands[0], out onOff, out modeC, out tempAirSet);
                ((IIndoorSeries)unitAtr).SetOnOff(onOff);
                ((IIndoorSeries)unitAtr).SetMode(modeC);
                ((IIndoorSeries)unitAtr).SetTempAirSet(tempAirSet);
            }
            // グループ番号応答解析
            if (unitAtr is IIndoorSeries && retCmdSet[1].ResponseCommands.Count > 0)
            {
                // The group number uses the same IIndoorSeries guard as the control state.
                int groupNo;
                MnetCommandsAnalyzer.GroupMonRes(retCmdSet[1].ResponseCommands[0], out groupNo);
                ((IIndoorSeries)unitAtr).SetGroupNo(groupNo);
            }
            // スレーブ魔法のデータ応答解析
            if (retCmdSet[2].ResponseCommands.Count > 0)
            {
                // Slot 2 is parsed with the VAV-unit analyzer and yields type name, capacity and
                // software version. The two code arguments are passed as 999. Capacity is stored
                // only for units implementing IOperationStatus, such as UnitAttributeVC.
                string typeName;
                int capacity;
                string softVersion;
                MnetCommandsAnalyzer.DebugDataMonResVavUnit(retCmdSet[2].ResponseCommands[0], out typeName, out capacity, out softVersion);
                unitAtr.SetUnitInformation(999, 999, softVersion, "", "", typeName);
                if (unitAtr is IOperationStatus)
                {
                    ((IOperationStatus)unitAtr).SetCapacity(capacity);
                }
            }
            // エラー情報応答解析
            if (unitAtr is IOperationStatus && retCmdSet[3].ResponseCommands.Count > 0)
            {
                // The error code is stored only for IOperationStatus units whose slot 3 has a
                // response.
                string errorCode;//エラーコード
                MnetCommandsAnalyzer.ErrorHistoryMonRes(retCmdSet[3].ResponseCommands[0], out errorCode);
                ((IOperationStatus)unitAtr).SetErrorCode(errorCode);
            }
            // 接続情報
            if (retCmdSet[4].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(retCmdSet[4], out connectInfo);
            }
            // Connect info is stored on every full pass: parsed from slot 4, or the prefetched or
            // empty value.
            unitAtr.SetConnectInfo(connectInfo);
            unitAtr.SetUnitTypeName(unitAtr.GetKisyuLabel());
            unitAtr.SetSearchCompletedStatus(monitorMode);
        }

        #endregion
    }
}
