/*
 * Runs individual monitoring of an LC unit over Mnet commands and writes the results into the
 * shared unit attribute. Every entry point first asks the unit which command functions it
 * supports. That answer decides whether operation state is read with the reduced-traffic command,
 * and in full monitoring whether kisyu and type come back as numbers or as text. Full monitoring
 * then batches the group, state or capacity, optional detail, power and connect-info requests into
 * one MultiPolling call and reads the answers by fixed index. Simple and full passes end by
 * reporting completion, while the periodic update only refreshes operation state.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LCの個別監視を行います。
    /// </summary>
    /// <remarks></remarks>
    internal class IndividualMonitorLC : IndividualMonitorBase, IIndividualMonitor
    {

        #region プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">コントローラー属性</param>
        /// <remarks></remarks>
        internal IndividualMonitorLC(UnitAttribute unitAttribute) : base(unitAttribute)
        {
        }

        #endregion

        #endregion

        #region 簡易監視

        /// <summary>
        /// 簡易監視処理を行います。
        /// </summary>
        /// <remarks>OP状態とエラー履歴は取得しない</remarks>
        public void IndividualMonitorSimple()
        {
            // The model starts as a fresh instance, so the branch below still has an object to
            // read when polling fails and the analyzer is never called.
            var monResModel = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            var sessionInfo = MnetCommandsGenerator.FunctionIdentifyMonReq(_unitAttributeBase.Address);
            // This Polling overload reports success as a bool. Only on success is the first
            // response parsed, and the out parameter then replaces the fresh model.
            if (_unitAttributeBase.MainteToolNetLibrary.MonManager.Polling(sessionInfo))
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(
                    sessionInfo.ResponseCommands[0], _unitAttributeBase.AttributeCode, _unitAttributeBase.KisyuCode,
                    _unitAttributeBase.TypeCode, _unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice,
                    out monResModel);
            }

            // Units without reduced-command support get a capacity read instead, so one simple
            // pass reads exactly one of the two.
            if (monResModel.IsTrafficReductionCommandSupport) // 軽減コマンド対応機種はOP状態を取得
            {
                SetOperationStatus2D01Monitor();
            }
            else
            {
                // 能力情報
                SetCapacity210CMonitor();
            }

            // Connect info is requested with RcvMax._2 on every simple pass, whichever branch ran
            // above. The detailed paths use this same limit only for the G50 LAN-and-HTTPS case.
            SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax._2);

            // グループ番号
            SetGroupNoMonitor();

            // 呼出し元のカウントアップ・イベント発生・データ保存
            _unitAttributeBase.SetSearchCompletedStatus(IndividualMonitorMode.Simple);
        }

        #endregion

        #region 定周期監視

        /// <summary>
        /// 定周期監視で使用する個別監視処理を行います。
        /// </summary>
        public override void UpdateUnitOperationStatus()
        {
            // This is the same function-identify step as in the simple pass, and it needs the same
            // success check before parsing.
            var monResModel = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel();
            var sessionInfo = MnetCommandsGenerator.FunctionIdentifyMonReq(_unitAttributeBase.Address);
            if (_unitAttributeBase.MainteToolNetLibrary.MonManager.Polling(sessionInfo))
            {
                MnetCommandsAnalyzer.FunctionIdentifyMonRes(
                    sessionInfo.ResponseCommands[0], _unitAttributeBase.AttributeCode, _unitAttributeBase.KisyuCode,
                    _unitAttributeBase.TypeCode, _unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice,
                    out monResModel);
            }

            // Each cycle refreshes only the operation state; capacity, group number and connect
            // info are left as they are.
            SetFunctionSpecialInformation(monResModel);
        }

        private void SetFunctionSpecialInformation(MnetCommandsAnalyzer.FunctionIdentifyMonResModel monResModel)
        {
            // For units without reduced-command support nothing is called here, so their stored
            // operation status stays whatever was last set.
            if (monResModel.IsTrafficReductionCommandSupport) // 軽減コマンド対応機種はOP状態を取得
            {
                SetOperationStatus2D01Monitor();
            }
        }

        #endregion

        #region 詳細監視

        /// <summary>
        /// 機器情報を取得後、詳細監視を行います。
        /// </summary>
        /// <remarks>
        /// ＜監視実施項目＞
        /// OP状態
        /// 能力
        /// エラー履歴
        /// 電源状態
        /// Main/Subコントローラ
        /// </remarks>
        public void IndividualMonitor(
            IndividualMonitorMode monitorMode = IndividualMonitorMode.Normal)
        {
            // IndividualMonitorSimple reports completion itself, so returning straight after it
            // keeps completion from being reported twice.
            if (monitorMode == IndividualMonitorMode.Simple)
            {
                // 簡易監視
                IndividualMonitorSimple();
                return;
            }

            // 軽減監視データ要求
            var add = _unitAttributeBase.Address;
            // This Polling overload returns the response itself, and the response goes directly
            // into the analyzer. Because monResModel is an out argument, it is always assigned
            // before the branch below.
            var sessionInfo = MnetCommandsGenerator.FunctionIdentifyMonReq(add);
            MnetCommandsAnalyzer.FunctionIdentifyMonResModel monResModel;
            MnetCommandsAnalyzer.FunctionIdentifyMonRes(
                _unitAttributeBase.MainteToolNetLibrary.MonManager.Polling(
                    sessionInfo.RequestCommand,
                    sessionInfo.SendAddress,
                    sessionInfo.IsVirtualCommand),
                _unitAttributeBase.AttributeCode,
                _unitAttributeBase.KisyuCode,
                _unitAttributeBase.TypeCode,
                _unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice,
                out monResModel);

            // コネクトインフォの取得
            ConnectInfo connectInfoLan;
            // Units with reduced-command support report kisyu and type as numeric items and go
            // through GetUnitAttributeLc; all others are read as text items through
            // GetUnitAttribute.
            if (monResModel.IsTrafficReductionCommandSupport)
            {
                // 機番、機種は数値項目
                GetUnitAttributeLc(add, monitorMode, out connectInfoLan);
            }
            else
            {
                GetUnitAttribute(add, monitorMode, out connectInfoLan);
            }

            // Both paths always hand back a ConnectInfo, which is a new empty one when no connect
            // answer was parsed. It is stored without a condition and replaces the previous one.
            _unitAttributeBase.SetConnectInfo(connectInfoLan);

            // The identify answer's flag tells the attribute whether to monitor unit
            // identification information.
            _unitAttributeBase.MonitorUnitIdentificationInfo(
                monResModel.HasUnitIdentificationFunction);

            // 機種名
            if (string.IsNullOrEmpty(_unitAttributeBase.UnitTypeName))
            {
                // An empty string is stored when the unit cannot answer a name lookup. Because the
                // check above uses IsNullOrEmpty, later full passes keep trying until a non-empty
                // name is stored.
                var unitTypeName = "";
                // The name is requested only when the unit supports both lump monitoring and
                // individual identification responses; if either flag is false, the empty string
                // is stored.
                if (monResModel.CanLumpMonitor && monResModel.CanIdentificationIndividualResponse)
                {
                    unitTypeName = _unitAttributeBase.MonitorUnitTypeName(add);
                }

                _unitAttributeBase.SetUnitTypeName(unitTypeName);
            }

            // The lump-monitor flags are stored after the name step. Completion is reported only
            // after everything above has been written, so the data saved on completion includes
            // these values.
            _unitAttributeBase.SetCanLumpMonitor(monResModel.CanLumpMonitor, monResModel.CanIdentificationIndividualResponse);

            // 呼出し元のカウントアップ・イベント発生・データ保存
            _unitAttributeBase.SetSearchCompletedStatus(monitorMode);
        }

        /// <summary>
        /// 機番、機種が数値項目の機器から属性情報を取得します。
        /// </summary>
        /// <param name="address">アドレス番号</param>
        /// <param name="monitorMode">監視モード</param>
        /// <param name="connectInfo">接続情報</param>
        /// <remarks></remarks>
        private void GetUnitAttributeLc(int address, IndividualMonitorMode monitorMode, out ConnectInfo connectInfo)
        {
            // Assigning connectInfo first gives the out parameter a value even when no
            // connect-info answer arrives below.
            connectInfo = new ConnectInfo();
            // Type monitoring runs once here, polled on its own before the batch. Its outputs fill
            // the locals below and take the place of the attribute's current kisyu code.
            var sessionInfoTypeMon = MnetCommandsGenerator.KisyuIdMonReq(address);

            int kisyuCode;
            string typeCode;
            string factoryPlaceCode;
            int mSpec;
            int typeValue;
            string extraInfo;

            // 通常監視の場合、型式、ファクトリーコードを取得(監視専用、起動用に種別監視を複数行わないようにする)
            MnetCommandsAnalyzer.TypeMonRes(
                _unitAttributeBase.MainteToolNetLibrary.MonManager.Polling(
                    sessionInfoTypeMon.RequestCommand,
                    sessionInfoTypeMon.SendAddress),
                _unitAttributeBase.KisyuCode,
                out kisyuCode,
                out typeCode,
                out factoryPlaceCode,
                out typeValue,
                out mSpec,
                out extraInfo);

            // This path sends no capacity request, so capacity is reset to 999 rather than keeping
            // a value from an earlier run.
            if (_unitAttributeBase is IOperationStatus)
            {
                ((IOperationStatus)_unitAttributeBase).SetCapacity(999);
            }

            // 製品型番
            typeCode = Conversions.ToInteger(Strings.Mid(typeCode, 1, 2)).ToString(
                           MnetMessageStorage.SpecGetTrimZero()) + Conversions.ToInteger(Strings.Mid(typeCode, 3, 2));

            // typeCode has been rewritten above. Its first two characters and next two characters
            // are each parsed as integers, so a second pair of "05" becomes "5", and a non-numeric
            // pair makes the conversion throw. The factory code comes from the type answer, and
            // the fifth argument is empty here.
            _unitAttributeBase.SetUnitInformation(kisyuCode, mSpec, typeCode, factoryPlaceCode, "", extraInfo);

            // The order of the Add calls fixes the indexes read after polling: 0 is group, 1 is OP
            // state, 2 is error history or dummy, 3 is power, and any connect requests come after.
            var commandSet = new CommandSet();
            commandSet.Add(MnetCommandsGenerator.GroupMonReq(address)); // グループ番号
            commandSet.Add(MnetCommandsGenerator.OperationMonReq(address)); // OP状態
            // Outside detail mode a dummy request takes slot 2, so the error history index and the
            // power position stay fixed in both modes.
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq()); // エラー履歴
            var powerSessionInfo = MnetCommandsGenerator.PowerStatusMonReq(address);
            commandSet.Add(powerSessionInfo); // 電源状態

            // Two identical connect-info requests are built in every case, but they are queued
            // only in the non-HTTPS branches below.
            var sessionInfoConnectMain = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
            var sessionInfoConnetSub = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);

            if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                // For G50 over LAN with HTTPS, connect info is fetched right away through a
                // separate call with RcvMax._2, before the batch and outside it.
                SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);
            }
            else if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                // For G50, main and sub are each limited to a single response and both are queued,
                // because the sub answer is compared with the main answer further down.
                sessionInfoConnectMain.IsMultiResponse = false;
                commandSet.Add(sessionInfoConnectMain);
                sessionInfoConnetSub.IsMultiResponse = false;
                commandSet.Add(sessionInfoConnetSub); // SubがMAIN側応答情報になる場合有
            }
            else
            {
                // For other devices only the main request is queued, and its multi-response
                // setting is left as it was generated.
                commandSet.Add(sessionInfoConnectMain);
            }


            // MultiPolling sends every queued request. Answers are then read back from the same
            // session objects, either by index or through the held references.
            MultiPolling(commandSet);


            // 電源状態
            SetUnitPowerStatus(powerSessionInfo);


            // The group number is read only for indoor-series attributes that got an answer at
            // index 0; otherwise the stored group number is not touched.
            if (_unitAttributeBase is IIndoorSeries                                          // 屋内機シリーズ
                && commandSet[0].HasResponse())                                              // 応答あり
            {
                int groupNo;
                MnetCommandsAnalyzer.GroupMonRes(commandSet[0].ResponseCommands[0], out groupNo); // グループ番号
                ((IIndoorSeries)_unitAttributeBase).SetGroupNo(groupNo);
            }

            if (_unitAttributeBase is IOperationStatus)
            {
                int opState, opValue2, opValue3;
                // Unsupported is the default, and the status is written even when index 1 got no
                // answer. A missing answer therefore replaces any earlier status with Unsupported.
                UpdateOperationStatus.OperationStatus opStatus = UpdateOperationStatus.OperationStatus.Unsupported; // 未設定

                if (commandSet[1].HasResponse())
                {
                    MnetCommandsAnalyzer.OperationMonRes(commandSet[1].ResponseCommands[0], out opState, out opValue2, out opValue3); // OP状態
                    // Only the values 0, 1 and 3 are mapped. An OP state of 2 or 4, for example,
                    // falls to default and is stored as Unsupported.
                    switch (opState)
                    {
                        case 0: // 停止
                            opStatus = UpdateOperationStatus.OperationStatus.Stop;
                            break;
                        case 1: // 運転
                            opStatus = UpdateOperationStatus.OperationStatus.Operation;
                            break;
                        case 3: // 未出力
                            opStatus = UpdateOperationStatus.OperationStatus.Others;
                            break;
                        default: // それ以外は「未設定」
                            break;
                    }
                }

                ((IOperationStatus)_unitAttributeBase).SetOperationStatus(opStatus);
            }

            // The error code is replaced only when slot 2 has an answer; otherwise the previously
            // stored code stays.
            if (_unitAttributeBase is IOperationStatus && commandSet[2].HasResponse())
            {
                string errorCode;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(commandSet[2].ResponseCommands[0], out errorCode); // エラー履歴
                ((IOperationStatus)_unitAttributeBase).SetErrorCode(errorCode);
            }

            // Connect info is parsed only when the main request answered. In the HTTPS case that
            // request was never queued.
            if (sessionInfoConnectMain.HasResponse())
            {
                // Worked case for G50: if main answered A and sub answered B with A different from
                // B, main's list becomes [A, B] and both are parsed together. If the two are
                // equal, only [A] is parsed.
                if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50
                    && sessionInfoConnetSub.HasResponse()
                    && sessionInfoConnectMain.ResponseCommands[0].Equals(sessionInfoConnetSub.ResponseCommands[0]) == false) // 能力値が正しく取れてもSubのコネクト情報がない
                {
                    // G50の場合はsub-No.に0の値が返ってくる場合あり、エラー時は上書き
                    sessionInfoConnectMain.ResponseCommands.Add(sessionInfoConnetSub.ResponseCommands[0]);
                }

                // The parsed value overwrites the empty ConnectInfo assigned at the start of the
                // method.
                MnetCommandsAnalyzer.ConnectInfoMonRes(sessionInfoConnectMain, out connectInfo);
            }

        }

        /// <summary>
        /// 文字項目の機器から属性情報を取得します。
        /// </summary>
        /// <param name="address">アドレス番号</param>
        /// <param name="monitorMode">監視モード</param>
        /// <param name="connectInfo">接続情報</param>
        /// <remarks></remarks>
        private void GetUnitAttribute(int address, IndividualMonitorMode monitorMode, out ConnectInfo connectInfo)
        {
            // The out parameter gets a value first so that every exit leaves the caller a
            // ConnectInfo.
            connectInfo = new ConnectInfo();

            // These locals are passed by ref below. Any field that MonitorCapacityInfo leaves
            // untouched is stored as 999, or as an empty string for the text values.
            int attributeCode = 999;
            int mSpec = 999;
            int kisyuCode = 999;
            string typeCode = "";
            string extraInfo = "";

            // V-NetやG-50に接続されている場合、機種や製品型番を正しく取得するために種別に問い合わせる(アクセス方法次第では不要かもしれない<別IP通信など>)
            _unitAttributeBase.MonitorCapacityInfo(address, _unitAttributeBase.AttributeCode, _unitAttributeBase.KisyuCode, ref attributeCode, ref mSpec, ref kisyuCode, ref extraInfo, ref typeCode);
            // On this text-item path the factory code and the next value are stored as empty
            // strings.
            _unitAttributeBase.SetUnitInformation(kisyuCode, mSpec, typeCode, "", "", extraInfo);

            // The Add order fixes the indexes: 0 is group, 1 is LC capacity, 2 is temperature or
            // dummy, 3 is error history or dummy, 4 is power, and any connect requests come after.
            var commandSet = new CommandSet();
            // 通常監視
            commandSet.Add(MnetCommandsGenerator.GroupMonReq(address)); // グループ番号
            commandSet.Add(MnetCommandsGenerator.LcCapacityMonReq(address)); // 能力監視
            // Outside detail mode, dummy requests fill slots 2 and 3, so the capacity, error and
            // power positions do not shift between modes.
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.TempObjMon(address) : DummyMonReq()); // 室内温度監視
            commandSet.Add(monitorMode == IndividualMonitorMode.Detail ? MnetCommandsGenerator.ErrorHistoryMonReq(address) : DummyMonReq()); // エラー履歴
            var sessionInfoPower = MnetCommandsGenerator.PowerStatusMonReq(address);
            commandSet.Add(sessionInfoPower); // 電源状態
            var sessionInfoConnectMain = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);
            var sessionInfoConnetSub = MnetCommandsGenerator.ConnectInfoMonReq(address, MnetCommandsGenerator.RcvMax._18);

            // The connect-info handling here follows the numeric path: HTTPS fetches right away
            // with RcvMax._2, G50 queues main and sub as single responses, and other devices queue
            // only main.
            if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.IsG50LanAndHTTPS)
            {
                SetConnectInfoMonitor(out connectInfo, MnetCommandsGenerator.RcvMax._2);
            }
            else if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
            {
                sessionInfoConnectMain.IsMultiResponse = false;
                commandSet.Add(sessionInfoConnectMain);
                sessionInfoConnetSub.IsMultiResponse = false;
                commandSet.Add(sessionInfoConnetSub); // SubがMAIN側応答情報になる場合有
            }
            else
            {
                commandSet.Add(sessionInfoConnectMain);
            }

            // A single MultiPolling call sends the whole set, and the results are then read back
            // by index and through the held session objects.
            MultiPolling(commandSet);

            // 電源状態
            SetUnitPowerStatus(sessionInfoPower);

            // The group number is set only for indoor-series attributes that got an answer at
            // index 0.
            if (_unitAttributeBase is IIndoorSeries)  // 屋内機シリーズ
            {
                if (commandSet[0].HasResponse())  // 応答あり
                {
                    int groupNo;
                    MnetCommandsAnalyzer.GroupMonRes(commandSet[0].ResponseCommands[0], out groupNo); // グループ番号
                    ((IIndoorSeries)_unitAttributeBase).SetGroupNo(groupNo);
                }
            }

            // Capacity comes from the LC capacity answer at index 1. With no answer, the stored
            // capacity is left as it was, unlike the numeric path, which resets it to 999.
            if (_unitAttributeBase is IOperationStatus && commandSet[1].HasResponse())
            {
                int capacity;
                MnetCommandsAnalyzer.LcCapacityMonRes(commandSet[1].ResponseCommands[0], out capacity); // 能力値
                ((IOperationStatus)_unitAttributeBase).SetCapacity(capacity);


            }

            // The temperature is read only for indoor-series attributes that got an answer at slot
            // 2, which happens only when a real temperature request was sent.
            if (_unitAttributeBase is IIndoorSeries)             // 屋内機シリーズ
            {
                if (commandSet[2].HasResponse())                 // 応答あり
                {
                    double tempIntake, tempOutlet;
                    MnetCommandsAnalyzer.
                        TempObjMonRes(commandSet[2].ResponseCommands[0], out tempIntake, out tempOutlet); // 温度
                                                                                         // tempIntake:吸込み, tempOutlet:吹出し　→　LcではtempIntakeのみを使用する

                    ((IIndoorSeries)_unitAttributeBase).SetTempAirSet(tempIntake);
                }
            }

            // The error code is replaced only when slot 3 has an answer, so the previous code
            // survives otherwise.
            if (_unitAttributeBase is IOperationStatus && commandSet[3].HasResponse())
            {
                string errorCode;
                MnetCommandsAnalyzer.ErrorHistoryMonRes(commandSet[3].ResponseCommands[0], out errorCode); // エラー履歴
                ((IOperationStatus)_unitAttributeBase).SetErrorCode(errorCode);
            }

            // This is the same G50 merge as in the numeric path: a differing sub answer is
            // appended after the main answer before parsing.
            if (sessionInfoConnectMain.HasResponse())
            {
                if (_unitAttributeBase.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50
                    && sessionInfoConnetSub.HasResponse()
                    && !sessionInfoConnectMain.ResponseCommands[0].Equals(sessionInfoConnetSub.ResponseCommands[0])) // 能力値が正しく取れてもSubのコネクト情報がない
                {
                    // G50の場合はsub-No.に0の値が返ってくる場合あり、エラー時は上書き
                    sessionInfoConnectMain.ResponseCommands.Add(sessionInfoConnetSub.ResponseCommands[0]);
                }

                MnetCommandsAnalyzer.ConnectInfoMonRes(sessionInfoConnectMain, out connectInfo);
            }
        }

        #endregion

    }
}
