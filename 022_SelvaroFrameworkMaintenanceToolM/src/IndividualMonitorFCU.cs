/*
 * Polls one unit at its address over MNET and writes the parsed results into the UnitAttribute it
 * was built with. IndividualMonitorSimple runs three separate monitors and then marks the search
 * complete. IndividualMonitor sends one batched CommandSet and reads each reply by its fixed
 * position. When the model ID reply is missing it falls back to a version request, then stores the
 * values through the attribute's interfaces. SetSearchCompletedStatus is the last call on both
 * paths, after every value has been stored.
 */
using static Selvaro.Framework.LogManager;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

    /// <summary>
    /// MNET IUnitのモニタ機能(FCU)
    /// </summary>
    internal class IndividualMonitorFCU : IndividualMonitorBase, IIndividualMonitor
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">アドレスごとに管理元となるインスタンス</param>
        internal IndividualMonitorFCU(UnitAttribute unitAttribute)
        :base(unitAttribute)
        {}
        
        /// <summary>
        /// MNET 簡略機器モニタ (最初の起動時 / モニタリセット)
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // 能力モニタ
            SetCapacity397EF0_2108Monitor(true, false);
            // コネクト情報モニタ
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // 親グループ情報モニタ
            SetGroupNoMonitor();

            // ユニットプロパティ最終更新処理
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// MNET FCU個別モニタリング
        /// </summary>
        /// <param name="monitorMode">通常モニタ / 詳細モニタ</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // 簡略モード時は簡略モニタを実施
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // Simple mode skips the batched poll; the completion status is still set, inside
                // IndividualMonitorSimple.
                IndividualMonitorSimple();
                return;
            }

            // 後続処理で使用する変数
            var branchNo = UnitAttribute.UnknownCode;
            // These values start at UnitAttribute.UnknownCode or empty text, so a command that
            // gets no reply leaves the unknown marker to be stored at the end of the method.
            var capacity = UnitAttribute.UnknownCode;
            var kisyuCode = UnitAttribute.UnknownCode;
            var softwareVersion = "";
            var unitType = "";
            var typeCode = UnitAttribute.UnknownCode;
            var factoryPlaceCode = UnitAttribute.UnknownCode;
            var attributeName = "";
            var groupNo = UnitAttribute.UnknownCode;
            var errorCode = "";
            var bunkiNo = UnitAttribute.UnknownCode;
            var cooling5MinAvgMonitor = UnitAttribute.UnknownCode;
            var onOff = UnitAttribute.UnknownCode;
            var mode = UnitAttribute.UnknownCode;
            // The temperatures hold the unknown marker converted to double, the same value the
            // unit attribute constructors use and CanDispTempAirSet compares against.
            var tempAirIntake = Convert.ToDouble(UnitAttribute.UnknownCode);
            var tempAirSet = Convert.ToDouble(UnitAttribute.UnknownCode);
            var t1Monitor = 0.0d;
            var connectInfo = new ConnectInfo();
            ICFunctionMonitorModel icFunctionMonitor;

            // The set below is read back by position as commandsRes[0] to commandsRes[8]. In
            // Normal mode the detail-only requests become DummyMonReq, so the group, IC function,
            // model ID and capacity replies keep indexes 0, 6, 7 and 8.
            var adr = UnitAttribute.Address;
            // 最新データ取得
            var commands = new CommandSet()
            {
                // 親グループ情報
                MnetCommandsGenerator.GroupMonReq(adr),
                // エラー履歴
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ErrorHistoryMonReq(adr) : DummyMonReq(),
                // 運転状態
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.OperationMonReq(adr) : DummyMonReq(),
                // 運転モード
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ModeMonReq(adr) : DummyMonReq(),
                // 吸込空気温度
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.TempAirMonReq(adr) : DummyMonReq(),
                // 吸込空気温度/設定温度モニタ
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.TempObjMon(adr) : DummyMonReq(),
                // IC親機能モニタ
                MnetCommandsGenerator.ICFunctionMonReq(adr),
                // 機種IDモニタ
                MnetCommandsGenerator.KisyuIdMonReq(adr),
                // 冷房能力モニタ
                MnetCommandsGenerator.CapacityMonReq(adr)
            };
            // コントローラ用運転状態モニタ
            var powerStatusSession = MnetCommandsGenerator.PowerStatusMonReq(adr);
            // Power status is appended as index 9, and its session object is kept so
            // SetUnitPowerStatus can read the reply right after polling.
            commands.Add(powerStatusSession);
            // コネクト情報要求
            var connectInfoSession = MnetCommandsGenerator.ConnectInfoMonReq(adr, MnetCommandsGenerator.RcvMax._18);
            // A second, identical request is built in every mode but is added to the set only in
            // the plain G50 branch.
            var connectInfoSessionSub = MnetCommandsGenerator.ConnectInfoMonReq(adr, MnetCommandsGenerator.RcvMax._18);
            // Over G50 with HTTPS, connect info comes from its own call with RcvMax._2 and neither
            // session is added to the set, so connectInfo keeps that result unless
            // connectInfoSession.HasResponse() later reports a reply.
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // G50経由(HTTPS)の場合はコネクト情報要求を個別に実施する
                SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);
            }
            else if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                // G50経由の場合は単一応答で2回要求する
                connectInfoSession.IsMultiResponse = false;
                // With G50, both requests are switched to single response and become indexes 10
                // and 11; their replies are compared after polling.
                commands.Add(connectInfoSession);
                connectInfoSessionSub.IsMultiResponse = false;
                commands.Add(connectInfoSessionSub);
            }
            else
            {
                // Other connections send one request with IsMultiResponse left as generated.
                commands.Add(connectInfoSession);
            }
            // The index reads below assume the results come back in the order the commands were
            // added.
            var commandsRes = MultiPolling(commands);
            SetUnitPowerStatus(powerStatusSession);

            // A reply is parsed only when at least one response came back; otherwise the variable
            // keeps its unknown value. In Normal mode indexes 1 to 5 hold dummies.
            if (commandsRes[0].ResponseCommands.Count > 0)
            {
                // 親グループ番号要求分析
                MnetCommandsAnalyzer.GroupMonRes(commandsRes[0].ResponseCommands[0], out groupNo);
            }

            if (commandsRes[1].ResponseCommands.Count > 0)
            {
                // エラーヒストリモニタを分析
                MnetCommandsAnalyzer.ErrorHistoryMonRes(commandsRes[1].ResponseCommands[0], out errorCode);
            }

            if (commandsRes[2].ResponseCommands.Count > 0)
            {
                // FCU運転状態を読む
                MnetCommandsAnalyzer.OperationMonRes(commandsRes[2].ResponseCommands[0], out onOff, out bunkiNo, out cooling5MinAvgMonitor);
            }

            if (commandsRes[3].ResponseCommands.Count > 0)
            {
                // 運転モード要求の分析
                MnetCommandsAnalyzer.ModeMonRes(commandsRes[3].ResponseCommands[0], out mode);
            }

            if (commandsRes[4].ResponseCommands.Count > 0)
            {
                // 吸込空気温度要求分析
                MnetCommandsAnalyzer.TempAirMonRes(commandsRes[4].ResponseCommands[0], out tempAirIntake);
            }

            if (commandsRes[5].ResponseCommands.Count > 0)
            {
                // 吸込空気温度/設定温度モニタ分析
                MnetCommandsAnalyzer.TempObjMonRes(commandsRes[5].ResponseCommands[0], out tempAirSet, out t1Monitor);
            }

            // IC親機能モニタ分析
            icFunctionMonitor = new ICFunctionMonitorModel();
            if (commandsRes[6].ResponseCommands.Count > 0)
            {
                // icFunctionMonitor is created before this check, so a missing reply still leaves
                // a non-null model for the half-step test below.
                MnetCommandsAnalyzer.ICFunctionMonRes(commandsRes[6].ResponseCommands[0], out icFunctionMonitor);
            }

            // A model ID reply equal to the offline error log text is handled the same as no
            // reply.
            if (commandsRes[7].ResponseCommands.Count > 0 &&
                commandsRes[7].ResponseCommands[0] != MainteToolNetLibrary.MtNetText.OfflineErrorLog)
            {
                // 機種IDモニタ要求分析
                MnetCommandsAnalyzer.TypeMonRes(commandsRes[7].ResponseCommands[0], UnitAttribute.KisyuCode, out kisyuCode, out softwareVersion, out unitType, out typeCode, out factoryPlaceCode, out attributeName);
            }
            else
            {
                // 機種IDモニタが取得できない場合はバージョン情報モニタで取得する
                var commandsVer = new CommandSet
                {
                    MnetCommandsGenerator.VersionMonReq(adr),// バージョン情報モニタリング
                };
                // This fallback is a second, separate MultiPolling round trip with one version
                // request, parsed by TypeMonICRes into the same variables.
                var commandsResVer = MultiPolling(commandsVer);

                if (commandsResVer[0].ResponseCommands.Count > 0)
                {
                    // バージョン情報モニタ要求分析(ICの場合)
                    MnetCommandsAnalyzer.TypeMonICRes(commandsResVer[0].ResponseCommands[0], UnitAttribute.KisyuCode, out kisyuCode, out softwareVersion, out unitType, out typeCode, out factoryPlaceCode, out attributeName);
                }
            }

            // Capacity parsing must run after the model step, because it takes the attributeName
            // produced there; run earlier, it would get an empty name.
            if (commandsRes[8].ResponseCommands.Count > 0)
            {
                // 能力要求分析
                MnetCommandsAnalyzer.CapacityMonRes(commandsRes[8].ResponseCommands[0], UnitAttribute.AttributeCode, UnitAttribute.FactoryPlaceCode, attributeName, out capacity);
            }

            // コネクト情報要求分析
            if (connectInfoSession.HasResponse())
            {
                // G50経由で2回の応答が不一致の場合は応答を追加する
                if (UnitAttribute.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 &&
                    connectInfoSessionSub.HasResponse() &&
                    connectInfoSession.ResponseCommands[0] != connectInfoSessionSub.ResponseCommands[0])
                {
                    // When the two G50 replies differ, the second is appended to the first
                    // session's list so ConnectInfoMonRes sees both; matching replies are passed
                    // once.
                    connectInfoSession.ResponseCommands.Add(connectInfoSessionSub.ResponseCommands[0]);
                }
                // 取得したレスポンスを設定
                MnetCommandsAnalyzer.ConnectInfoMonRes(connectInfoSession, out connectInfo);
            }

            // factoryPlaceCode and softwareVersion come from whichever of the model ID or version
            // parses ran.
            UnitAttribute.SetUnitInformation(kisyuCode, factoryPlaceCode, softwareVersion, unitType, "", attributeName);
            if (UnitAttribute is IIndoorSeries)
            {
                var indoorSeries = (IIndoorSeries)UnitAttribute;
                indoorSeries.SetGroupNo(groupNo);
                indoorSeries.SetBranchNo(branchNo);
                // Decimalにするか否か
                if (icFunctionMonitor.CanSetTempHalfStep)
                {
                    // The half-step flag follows CanSetTempHalfStep from the IC function reply,
                    // and GetTempAirSet later passes it to the temperature conversion.
                    indoorSeries.SetIsHalfStepEnabled(true);
                }
                else
                {
                    indoorSeries.SetIsHalfStepEnabled(false);
                }
                indoorSeries.SetTempAirIntake(tempAirIntake);
                indoorSeries.SetTempAirSet(tempAirSet);
                indoorSeries.SetOnOff(onOff);
                indoorSeries.SetMode(mode);
            }
            // Capacity and error code go through IOperationStatus, so an attribute without that
            // interface skips them.
            if (UnitAttribute is IOperationStatus)
            {
                ((IOperationStatus)UnitAttribute).SetCapacity(capacity);
                ((IOperationStatus)UnitAttribute).SetErrorCode(errorCode);
            }
            // When no reply arrived and the HTTPS branch did not run, this passes the new, empty
            // ConnectInfo created at the start.
            UnitAttribute.SetConnectInfo(connectInfo);
            // The label is read only after the unit information above has been stored.
            UnitAttribute.SetUnitTypeName(UnitAttribute.GetKisyuLabel(false));
            // ユニットプロパティ最終更新処理
            UnitAttribute.SetSearchCompletedStatus(monitorMode);
        }
    }
}
