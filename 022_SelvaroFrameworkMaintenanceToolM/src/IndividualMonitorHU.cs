/*
 * Monitors one unit over the bus and records the results on its UnitAttributeHU. Simple mode runs
 * only the base capacity and connection-info monitors. The other modes put up to five requests
 * into one CommandSet and send them together through MultiPolling. Each reply is then parsed in
 * turn and written to the attribute, with defaults written when a reply is missing. Marking the
 * search complete is the last step on both paths, so that status is set only after every other
 * write.
 */
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hexユニットのモニタリング処理クラス
    /// </summary>
    class IndividualMonitorHU : IndividualMonitorBase, IIndividualMonitor
    {
        UnitAttributeHU _unitAtr;

        internal IndividualMonitorHU(UnitAttribute unitAtr) : base(unitAtr)
        {
            // The cast throws InvalidCastException unless the attribute passed in is a
            // UnitAttributeHU, and every later step uses this field.
            this._unitAtr = (UnitAttributeHU)unitAtr;
        }
        /// <summary>
        /// Hex単体機器モニタリング簡易処理
        /// </summary>
        public void IndividualMonitorSimple()
		{
            //能力検索
            base.SetCapacity397EF0Monitor(false, true);
            //通信情報モニタ
            base.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);

            this._unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
		}

        /// <summary>
        /// Hex単体機器モニタリング処理
        /// </summary>
        /// <param name="monitorMode">モニタモード</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
		{
            // 簡易モニタの場合
            if (monitorMode == IndividualMonitorMode.Simple)
			{
                this.IndividualMonitorSimple();
				return;// ここで処理を終える
			}

            // 999 and the empty strings are the values stored when the model reply below is
            // missing. 999 is also the capacity UnitAttributeHU starts with.
            int capa = 999;

            int _kaisyu = 999;
            int _dummy = 999;
            string _unitName = "";
            string _outdoorUnitName = "";
            string _errorCode = "";


            // モニタリングの必要なもの全部
            var commandSet = new CommandSet();

            int adr = this._unitAtr.Address;

            SessionInfo sessionTypeMonBC = MnetCommandsGenerator.KisyuIdMonReq(adr);
            // Only Detail mode asks for error history. Other modes put a dummy request in its
            // slot, so the set holds one entry for it either way.
            SessionInfo sessionErrorHistoryMon = monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(adr) : base.DummyMonReq();

            SessionInfo sessionConnectInfoMon = MnetCommandsGenerator.ConnectInfoMonReq(adr, MnetCommandsGenerator.RcvMax._18);
            ConnectInfo connectInfo = new ConnectInfo();

            SessionInfo sessionFunctionIdentifyMon = MnetCommandsGenerator.JudgeLumpMonEnabledMonReq(adr);

            SessionInfo sessionPowerStatusMon = MnetCommandsGenerator.PowerStatusMonReq(adr);


            // 各コマンドシーケンスをセットする
            commandSet.Add(sessionTypeMonBC);
            commandSet.Add(sessionErrorHistoryMon);
            // Over G50 LAN with HTTPS, SetConnectInfoMonitor fetches the connection info
            // separately and a dummy takes its slot. sessionConnectInfoMon is then never added to
            // the set, so the connectInfo filled here is what SetConnectInfo stores when that
            // session has no response.
            if(this._unitAtr.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo,MnetCommandsGenerator.RcvMax._18);
                commandSet.Add(base.DummyMonReq());
            }
            else
            {
                commandSet.Add(sessionConnectInfoMon);
            }
            commandSet.Add(sessionFunctionIdentifyMon);
            commandSet.Add(sessionPowerStatusMon);

            // ポーリング(上で得たコマンドセットを一括送受信)
            this.MultiPolling(commandSet);

            // Power status is applied straight after polling, before any reply is parsed.
            SetUnitPowerStatus(sessionPowerStatusMon);

            #region 101命令関連

            // （101命令応答にエラーが発生していなければ）
            if (sessionTypeMonBC.ResponseCommands.Any())
            {
                // Only the first response is parsed. With an empty list, the defaults above flow
                // unchanged into SetUnitInformation and SetCapacity.
                MnetCommandsAnalyzer.TypeMonBCRes(sessionTypeMonBC.ResponseCommands[0], 
                    this._unitAtr.KisyuCode, // 機種コードがあればその機種キャパをいれる
                    out _kaisyu, out _unitName, out _outdoorUnitName,
                    out capa, out _dummy, out _errorCode);
            }
            this._unitAtr.SetUnitInformation(_kaisyu, _dummy, _unitName, _outdoorUnitName, "", _errorCode);
            this._unitAtr.SetCapacity(capa);

            #endregion


            #region エラー履歴関連

            string errorCode = "";

            // （エラー履歴ﾓﾆﾀ命令応答にエラーが発生していなければ）
            if (sessionErrorHistoryMon.HasResponse())
            {
                // エラー履歴ﾓﾆﾀ命令応答分析
                MnetCommandsAnalyzer.ErrorHistoryMonRes(sessionErrorHistoryMon.ResponseCommands[0], out errorCode);
            }
            // An empty string replaces any earlier code when no error history reply arrives.
            this._unitAtr.SetErrorCode(errorCode);

            #endregion // エラー履歴ﾓﾆﾀ 

            #region 通信情報モニタ

            // （通信情報モニタ命令応答にエラーが発生していなければ）
            if (sessionConnectInfoMon.HasResponse())
            {
                // 通信情報モニタ命令応答分析(アドレスと伝送確認のみ)
                MnetCommandsAnalyzer.ConnectInfoMonRes(sessionConnectInfoMon, out connectInfo);
            }
            this._unitAtr.SetConnectInfo(connectInfo);
            #endregion // 通信情報モニタ

            #region 機能識別モニタ

            // With no reply, this default-constructed model still feeds the setters below.
            // Lump-monitor flags, pre-error count, history count and identification info all take
            // its default values.
            var info = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            if (sessionFunctionIdentifyMon.HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(
                    sessionFunctionIdentifyMon.ResponseCommands[0],
                    this._unitAtr.AttributeCode,
                    this._unitAtr.KisyuCode,
                    _kaisyu,
                    this._unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice,
                    out info);
            }

            //一括モニタ可否と個別応答識別可否を設定
            this._unitAtr.SetCanLumpMonitor(info.CanLumpMonitor, info.CanIdentificationIndividualResponse);
            //事前エラーデータ数を設定
            this._unitAtr.SetPreErrorDataNum(info.PreErrorDataCount);
            //エラー履歴データ数を設定
            this._unitAtr.ErrorHistoryNum = info.ErrorHistoryDataCount;
            //ユニット識別情報機能を格納・反映
            this._unitAtr.MonitorUnitIdentificationInfo(info.HasUnitIdentificationFunction);

            // A name that is already set is kept. Otherwise the name is queried by address only
            // when CanUseLumpMonitor holds, and an empty name is stored when it does not, so the
            // next pass tries again.
            if (string.IsNullOrEmpty(this._unitAtr.UnitTypeName))
            {
                //未設定機器名
                var uinm = "";

                if (this._unitAtr.CanUseLumpMonitor)
                {
                    uinm = this._unitAtr.MonitorUnitTypeName(adr);
                }

                this._unitAtr.SetUnitTypeName(uinm);
            }
            #endregion // 機能識別モニタ

            //モニタ処理が終了
            this._unitAtr.SetSearchCompletedStatus(monitorMode);
		}

    }
}
