/*
 * Runs individual monitoring for a button or touch remote controller. A Simple pass reads connect
 * info only, and a full pass polls the unit in one batch. A controller that is the G50 itself,
 * found when the connection is G50 and its address equals the monitor manager's own address, is
 * filled from the G50 system data instead. IndividualMonitor and UpdateUnitPowerStatus test that
 * same condition. Results are written into the shared unit attribute, and each path ends by
 * recording a search-completed status.
 */
using System;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>ボタン・タッチリモコンの個別監視クラス</summary>
    internal class IndividualMonitorTR : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>コンストラクタ</summary>
        internal IndividualMonitorTR(UnitAttribute a) : base(a)
        {
        }

        #region IIndividualMonitor メンバ

        /// <summary>
        /// 上位タッチリモコンの個別監視API実行処理
        /// </summary>
        /// <remarks>
        /// 個別監視時に実行する機種依存のコマンドを実装する
        /// </remarks>
        public void IndividualMonitorSimple()
        {
            // BralefenXMLParameter*.xmlの内容で、接続情報要求を処理する(0x18)
            this.SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // Marks the search complete at Simple level, whereas the full pass records the mode it
            // was given.
            unitAtr.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// 上位タッチリモコンのユニット電源状態更新
        /// </summary>
        public override void UpdateUnitPowerStatus()
        {
            // G50に搭載されているTR
            if (unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                unitAtr.Address == unitAtr.MainteToolNetLibrary.MonManager.SelfMnetAddress)
            {
                // Power status is skipped for the G50's own controller, the same case that
                // IndividualMonitor routes to IndividualMonitorG50TR. All other controllers use
                // the base update.
                return;
            }
            base.UpdateUnitPowerStatus();
        }
        /// <summary>個別監視 API処理 </summary>
        /// <param name="monitorMode">個別監視種別(Normal:通常監視、Simple:簡易監視、Detail:詳細監視)</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // G50に搭載されているTR
            if (unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                unitAtr.Address == unitAtr.MainteToolNetLibrary.MonManager.SelfMnetAddress)
            {
                // The G50-hosted controller takes the system-data path for every mode, including
                // Simple, so the Simple branch below never applies to it.
                this.IndividualMonitorG50TR(monitorMode);
                return;
            }
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                this.IndividualMonitorSimple();
                return;
            }
            // クラスの宣言
            ConnectInfo connectInfo = new ConnectInfo();
            int adr = unitAtr.Address;

            // Batch slots are fixed: 0 type request, 1 connect info or a dummy, 2 function
            // identification, 3 power status. The analysis below reads results by these indexes,
            // so inserting or reordering a request shifts every later read.
            CommandSet cmdSet = new CommandSet();
            // 型式要求を発行してユニット種別・型式情報を取得
            cmdSet.Add(MnetCommandsGenerator.KisyuIdMonReq(adr));
            // Over G50 LAN with HTTPS, SetConnectInfoMonitor fills connectInfo before polling, and
            // a dummy holds slot 1 so the later indexes stay aligned.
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
            cmdSet.Add(MnetCommandsGenerator.MtFunctionIdentifyMonReq(adr));
            SessionInfo tempSsnIfPw = MnetCommandsGenerator.PowerStatusMonReq(adr);
            cmdSet.Add(tempSsnIfPw);
            // コマンド発行
            CommandSet retCmdSet = this.MultiPolling(cmdSet);
            // 現在電源状態を更新
            this.SetUnitPowerStatus(tempSsnIfPw);
            // 型式データ応答解析
            if (retCmdSet[0].ResponseCommands.Count > 0)
            {
                // Parses the first type response using the current AttributeCode. It then stores
                // the kisyu and type codes, their IDs and the software version on the unit.
                int kisyuCode;//ユニット種別コード
                string kisyuId;//ユニット種別ID
                string typeId;//型式ID
                int typeCode;//型式コード
                int attributeCode;//メンテナンスツール属性ユニットコード
                string softVersion;//ソフトウェア番号
                MnetCommandsAnalyzer.TypeMonSCRes(retCmdSet[0].ResponseCommands[0], unitAtr.AttributeCode, out kisyuCode, out kisyuId, out typeId, out typeCode, out attributeCode, out softVersion);
                unitAtr.SetUnitInformation(kisyuCode, typeCode, kisyuId, typeId, "", softVersion);
            }
            // 接続情報
            if (retCmdSet[1].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(retCmdSet[1], out connectInfo);
            }
            // Connect info is stored on every full pass. It is the parsed value if slot 1
            // answered, otherwise the HTTPS-prefetched value or an empty ConnectInfo.
            unitAtr.SetConnectInfo(connectInfo);
            // ユニット識別機能解析
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel retFuncIdModel = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            // With no response in slot 2, the default model is kept, so
            // MonitorUnitIdentificationInfo receives the model's default
            // HasUnitIdentificationFunction value.
            if (retCmdSet[2].HasResponse())
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(retCmdSet[2].ResponseCommands[0],
                    unitAtr.AttributeCode, unitAtr.KisyuCode, unitAtr.TypeCode, unitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice, out retFuncIdModel);
            }
            unitAtr.MonitorUnitIdentificationInfo(retFuncIdModel.HasUnitIdentificationFunction);
            // An existing type name is kept, and the kisyu label only fills an empty one.
            if (string.IsNullOrEmpty(unitAtr.UnitTypeName))
            {
                unitAtr.SetUnitTypeName(unitAtr.GetKisyuLabel());
            }
            unitAtr.SetSearchCompletedStatus(monitorMode);
        }

        #endregion

        /// <summary>
        /// 上位コントローラの個別監視処理
        /// </summary>
        /// <param name="monitorMode">個別監視種別</param>
        /// <remarks>G50を対象とする</remarks>
        private void IndividualMonitorG50TR(IndividualMonitorMode monitorMode)
        {
            // The cast throws InvalidCastException if this monitor holds any attribute other than
            // UnitAttributeTR.
            UnitAttributeTR unitAttributeTR = (UnitAttributeTR)this.unitAtr;
            // ユニット型式
            string modelName = unitAtr.MainteToolNetLibrary.G50SystemData.Model;
            // ユニットバージョン
            int version = (int)Math.Round(Conversion.Val(unitAtr.MainteToolNetLibrary.G50SystemData.Version) * 100);
            // Conversion.Val reads the leading number of the version text. For example, "1.23"
            // times 100 gives 123 after Math.Round, and text with no leading number gives 0. The
            // formatted result is padded on the right with '0' to at least six characters.
            string versionStr = version.ToString(Consts.MachineInfoFormat).PadRight(6, '0');

            unitAttributeTR.ModelName = modelName;
            unitAttributeTR.Version = versionStr;
            // 形名を取得し、自分自身の情報をセットする
            if (unitAttributeTR.IsBM8(modelName))
            {
                // The checks run in order, and the first match decides the codes. A model matching
                // none leaves the attribute code and unit information as they were. The BM8 and
                // BM100FUni branches set only the attribute code.
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x01, 0xFF);
            }
            else if (unitAttributeTR.IsBM8FUni(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x01, 0xFF);
                unitAtr.SetUnitInformation(1, 4, versionStr);
            }
            else if (unitAttributeTR.IsBM100(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x02, 0x02);
                unitAtr.SetUnitInformation(1, 4, versionStr);
            }
            else if (unitAttributeTR.IsBM100FUni(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x01, 0xFF);
            }
            else if (unitAttributeTR.IsBMS1(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x03, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSType(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsBMS1FUni(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x04, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSTypeFUni(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsBMS2(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x05, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSType2(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsBMS2FUni(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x05, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSType2FUni(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsPAR21(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x06, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSTypePAR21(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsPAC31(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x07, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSTypePAC31(modelName), 4, versionStr);
            }
            else if (unitAttributeTR.IsPAC5100(modelName))
            {
                unitAtr.SetUnitAttributeCode(unitAtr.Address, 0x11, 0x08, 0x02);
                unitAtr.SetUnitInformation(unitAttributeTR.GetSTypePAC5100(modelName), 4, versionStr);
            }

            // The type name is always overwritten here, unlike the full pass, which fills it only
            // when empty.
            unitAtr.SetUnitTypeName(unitAtr.GetKisyuLabel());
            // A Simple request is recorded as Normal because this path always does the whole G50
            // read. Normal and Detail are recorded unchanged.
            unitAtr.SetSearchCompletedStatus(monitorMode == IndividualMonitorMode.Simple ? IndividualMonitorMode.Normal : monitorMode);
        }
    }
}
