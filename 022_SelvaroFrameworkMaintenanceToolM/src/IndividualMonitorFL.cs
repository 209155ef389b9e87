/*
 * Reads one unit's state over MNET and stores it on its UnitAttribute. Both paths first call
 * MonitorCapacityInfo to fill the attribute, model and type codes by reference. The simple path
 * then runs the capacity, connect info and group monitors. The full path adds a batched poll read
 * by position, a separate switch-monitor poll when the type code is not 17, and a final model ID
 * parse. Later SetUnitInformation calls come after earlier ones, so their order decides which
 * values are left.
 */
using static Selvaro.Framework.LogManager;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

    /// <summary>
    /// MNET IUnitのモニタ機能(FL)
    /// </summary>
    internal class IndividualMonitorFL : IndividualMonitorBase, IIndividualMonitor
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">アドレスごとに管理元となるインスタンス</param>
        internal IndividualMonitorFL(UnitAttribute unitAttribute)
        :base(unitAttribute)
        {}

        /// <summary>
        /// MNET FL簡易モニタリング(最初の起動時/モニタリセット)
        /// </summary>
        public void IndividualMonitorSimple()
        {
            // These locals are ref arguments to MonitorCapacityInfo and start at the unknown
            // marker or empty text.
            var attributeCode = UnitAttribute.UnknownCode;
            var typeCode = UnitAttribute.UnknownCode;
            var kisyuCode = UnitAttribute.UnknownCode;
            var attributeName = "";
            var versionInfo = "";
            var adr = UnitAttribute.Address;
            UnitAttribute.MonitorCapacityInfo(adr, UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, ref attributeCode, ref kisyuCode, ref typeCode, ref attributeName, ref versionInfo);
            // The type code tested here is the one MonitorCapacityInfo just returned, not the
            // value stored on the attribute.
            if (typeCode != 17)
            {
                // 能力情報要求 (タイプコード17以外の場合)
                SetCapacity197F20Monitor();
            }
            // コネクト情報要求
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._18);
            // 親グループ番号モニタ要求
            SetGroupNoMonitor();

            // ユニットプロパティ最終更新処理
            UnitAttribute.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        /// <summary>
        /// MNET FL個別モニタリング
        /// </summary>
        /// <param name="monitorMode">通常モニタ / 詳細モニタ</param>
        public void IndividualMonitor(IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // 簡略モード時は簡略モニタを実施
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // The simple monitor marks the search complete itself, so nothing more runs here.
                IndividualMonitorSimple();
                return;
            }
            // 後続処理で引数として使用する変数
            var connectInfo = new ConnectInfo();

            // WNPSパラメータの代入はマルチポーリング前に実施
            var adr = UnitAttribute.Address;
            var attributeCode = UnitAttribute.UnknownCode;
            var typeCode = UnitAttribute.UnknownCode;
            var kisyuCode = UnitAttribute.UnknownCode;
            var attributeName = "";
            var versionInfo = "";
            // Both calls run before MultiPolling, as the existing comment requires; the later
            // UnitAttribute.TypeCode test reads the attribute after this SetUnitInformation.
            UnitAttribute.MonitorCapacityInfo(adr, UnitAttribute.AttributeCode, UnitAttribute.KisyuCode, ref attributeCode, ref kisyuCode, ref typeCode, ref attributeName, ref versionInfo);
            UnitAttribute.SetUnitInformation(typeCode, kisyuCode, versionInfo, "", "", attributeName);

            // 最新データ取得
            var commands = new CommandSet()
            {
                // 親グループ情報
                MnetCommandsGenerator.GroupMonReq(adr),
                // 運転状態
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.AirOpareteMonReq(adr) : DummyMonReq(),
                // エラー履歴
                (monitorMode == IndividualMonitorMode.Detail) ? MnetCommandsGenerator.ErrorHistoryMonReq(adr) : DummyMonReq()
            };

            // Over G50 with HTTPS, connect info is fetched by its own call and a DummyMonReq takes
            // index 3, so model ID and power status stay at indexes 4 and 5.
            if (UnitAttribute.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)// G50経由(HTTPS)の場合コネクト情報要求を個別に実施
            {
                SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._18);
                commands.Add(DummyMonReq());
            }
            else
            {
                // コネクト情報要求
                commands.Add(MnetCommandsGenerator.ConnectInfoMonReq(adr, MnetCommandsGenerator.RcvMax._18));
            }
            // 機種ID要求
            commands.Add(MnetCommandsGenerator.KisyuIdMonReq(adr));
            // コントローラ用運転状態
            var powerStatusSession = MnetCommandsGenerator.PowerStatusMonReq(adr);
            commands.Add(powerStatusSession);

            // Results are read by the position each command was added at: 0 group, 1 operation, 2
            // error history, 3 connect info, 4 model ID.
            var commandsRes = MultiPolling(commands);
            SetUnitPowerStatus(powerStatusSession);

            // 作成したレスポンスを参照する
            if (UnitAttribute is IIndoorSeries && commandsRes[0].ResponseCommands.Count > 0)
            {
                // 親グループ番号要求分析
                MnetCommandsAnalyzer.GroupMonRes(commandsRes[0].ResponseCommands[0], out int branchNo);
                ((IIndoorSeries)UnitAttribute).SetGroupNo(branchNo);
            }

            // Operation and error replies are parsed only when the attribute has the matching
            // interface and a reply exists; in Normal mode these slots hold dummies.
            if (UnitAttribute is IIndoorSeries && commandsRes[1].ResponseCommands.Count > 0)
            {
                // 運転状態取得
                MnetCommandsAnalyzer.AirOpareteMonRes(commandsRes[1].ResponseCommands[0], out int onOff, out int mode, out double tempAirSet);
                ((IIndoorSeries)UnitAttribute).SetOnOff(onOff);
                ((IIndoorSeries)UnitAttribute).SetMode(mode);
                ((IIndoorSeries)UnitAttribute).SetTempAirSet(tempAirSet);
            }

            if (UnitAttribute is IOperationStatus && commandsRes[2].ResponseCommands.Count > 0)
            {
                // エラーヒストリモニタを分析
                MnetCommandsAnalyzer.ErrorHistoryMonRes(commandsRes[2].ResponseCommands[0], out string errorCode);
                ((IOperationStatus)UnitAttribute).SetErrorCode(errorCode);
            }

            // Here the whole result at index 3 is passed to ConnectInfoMonRes, not just its first
            // response.
            if (commandsRes[3].ResponseCommands.Count > 0)
            {
                // コネクト情報要求分析
                MnetCommandsAnalyzer.ConnectInfoMonRes(commandsRes[3], out connectInfo);
            }
            // With no reply, this stores either the empty instance made at the start or the result
            // of the HTTPS call.
            UnitAttribute.SetConnectInfo(connectInfo);

            var versionInfo2 = "";
            // タイプコード17以外の場合
            if (UnitAttribute.TypeCode != 17)
            {
                // FCU SWモニタ
                var sessionInfo = MnetCommandsGenerator.FcuSwMonReq(adr);
                // This request goes through its own MonManager.Polling call, outside the batched
                // set; the reply is parsed for a version string and a capacity.
                MnetCommandsAnalyzer.DebugDataMonResFcu(UnitAttribute.MainteToolNetLibrary.MonManager.Polling(sessionInfo.RequestCommand, sessionInfo.SendAddress), out versionInfo2, out int capacity);
                // Type code, MSpec and software version are read back from the attribute itself,
                // with versionInfo2 as the last argument.
                UnitAttribute.SetUnitInformation(UnitAttribute.TypeCode, UnitAttribute.MSpec, UnitAttribute.SoftwareVersion, "", "", versionInfo2);
                if (UnitAttribute is IOperationStatus)
                {
                    ((IOperationStatus)UnitAttribute).SetCapacity(capacity);
                }
            }
            // 機種ID要求分析
            // 機種を判別できた場合
            if (commandsRes[4].ResponseCommands.Count > 0)
            {
                // A model ID reply is stored after the switch-monitor result, so its values,
                // including a new versionInfo2, come last.
                MnetCommandsAnalyzer.TypeMonResFcuMori(commandsRes[4].ResponseCommands[0], UnitAttribute.AttributeCode, out int typeCode2, out string skindCode, out int mSpec, out versionInfo2);
                // ユニット情報を更新する
                UnitAttribute.SetUnitInformation(typeCode2, mSpec, skindCode, "", "", versionInfo2);
            }

            // The label is read after the last SetUnitInformation call.
            UnitAttribute.SetUnitTypeName(UnitAttribute.GetKisyuLabel(false));
            // ユニットプロパティ最終更新処理
            UnitAttribute.SetSearchCompletedStatus(monitorMode);
        }
    }
}
