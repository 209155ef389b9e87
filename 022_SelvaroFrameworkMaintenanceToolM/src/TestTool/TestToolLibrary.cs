using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Data;

using Selvaro;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestTool
{
    /// <summary> テストツールのライブラリです </summary>
    public class TestToolLibrary
    {
        //============================================================================================================
        // プログラム以外の動作をするスレッドとの通信<プロパティ>
        //============================================================================================================
        public MainteToolNetLibrary MtNetLibrary { get; private set; }

        /// <summary> コンストラクタです </summary>
        /// <param name="lib"> 通信に使用するライブラリ </param>
        public TestToolLibrary(MainteToolNetLibrary lib)
        {
            this.MtNetLibrary = lib;
        }

        //============================================================================================================
        // 主処理
        //============================================================================================================
        /// <summary> 通信のロックオブジェクト </summary>
        public static Object _commLock = new Object();

        /// <summary> 対象のアドレスが室内機かどうかを判定します </summary>
        /// <param name="attributeCode"> 機種属性コード </param>
        /// <returns> 室内機なら真 </returns>
        public static bool IsTargetIndoorUnit(int attributeCode)
        {
            // Indoor units are recognised by attribute code alone; the outdoor checks below also
            // need the model code, because all three outdoor types share attribute 0x83.
            if (attributeCode == 0x80 || attributeCode == 0xc0 || attributeCode == 0xc1) { return true; }
            return false;
        }

        /// <summary> 対象のアドレスがＲ２室外機かどうかを判定します </summary>
        /// <param name="attributeCode"> 機種属性コード </param>
        /// <param name="kisyuCode"> 機種コード </param>
        /// <returns> R2室外機なら真 </returns>
        public static bool IsR2OutdoorUnit(int attributeCode, int kisyuCode)
        {
            // Both codes must match. Attribute 0x83 alone does not tell R2, WR2 and Y outdoor
            // units apart.
            return (attributeCode == 0x83 && kisyuCode == 0xa2);
        }

        /// <summary> 対象のアドレスがＷＲ２室外機かどうかを判定します </summary>
        /// <param name="attributeCode"> 機種属性コード </param>
        /// <param name="kisyuCode"> 機種コード </param>
        /// <returns> WR2室外機なら真 </returns>
        public static bool IsWR2OutdoorUnit(int attributeCode, int kisyuCode)
        {
            return (attributeCode == 0x83 && kisyuCode == 0xa7);
        }

        /// <summary> 対象のアドレスがＹ室外機かどうかを判定します </summary>
        /// <param name="attributeCode"> 機種属性コード </param>
        /// <param name="kisyuCode"> 機種コード </param>
        /// <returns> Y室外機なら真 </returns>
        public static bool IsYOutdoorUnit(int attributeCode, int kisyuCode)
        {
            return (attributeCode == 0x83 && kisyuCode == 0xa9);
        }

        /// <summary> ポーリングパケットを送信して応答を受信します </summary>
        /// <param name="session"> 送信アドレスと送信コマンド </param>
        /// <returns> 受信したレスポンス </returns>
        /// <remarks> 2016/12/16 本プログラム外のスレッドから通信が発生するようになったため、通信でロックオブジェクトを触る </remarks>
        public string polling(SessionInfo session)
        {
            String idu_res = "";

            // Every request on the bus goes through this static lock, so callers on any thread and
            // any instance send one request and read its reply before the next request starts.
            lock (TestToolLibrary._commLock)
            {
                // An empty response string is what later checks, such as MonitorUnitAttribute,
                // treat as no reply.
                idu_res = MtNetLibrary.MonManager.Polling(session.RequestCommand, session.SendAddress);
            }// end of lock

            return idu_res;
        }

        public CommandSet multiPolling(CommandSet command)
        {
            CommandSet result = new CommandSet();

            // MultiPolling uses the same lock as polling, so a batch of requests is never
            // interleaved with single requests from other threads.
            lock (TestToolLibrary._commLock)
            {
                result = MtNetLibrary.MonManager.MultiPolling(command);
            }// end of lock

            return result;
        }


        //------------------------------------------------------------------------------------------------------------
        // 設定
        //------------------------------------------------------------------------------------------------------------
        #region ドライブ制御系

        /// <summary> ドライブ状態設定要求を送信します </summary>
        /// <param name="address"> 制御を行う室外機のアドレス </param>
        /// <param name="state"> 設定する状態 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool SetDriveState(int address, eDriveState state)
        {
            // The state number is formatted with tv.csp() and followed by tv.cud(), in that order,
            // to build the sub-command passed to SetDriveOpe.
            SessionInfo session = MnetCommandsGenerator.SetDriveOpe(address, ((int)state).ToString(tv.csp()) + tv.cud());
            return MnetCommandsAnalyzer.DriveOperationSettingRes(polling(session));
        }

        /// <summary> ドライブモード切替処理要求を送信します </summary>
        /// <param name="address"> 制御を行う室外機のアドレス </param>
        /// <param name="mode"> 切り替えるモード </param>
        /// <returns> 応答受信時に真 </returns>
        public bool SetDriveMode(int address, eDriveMode mode)
        {
            SessionInfo session = MnetCommandsGenerator.SetDriveMode(address, ((int)mode).ToString(tv.csp()));
            return MnetCommandsAnalyzer.DriveModeSettingRes(polling(session));
        }


        /// <summary> リモートＬＥＶ制御要求を送信します </summary>
        /// <param name="address"> 制御を行う室外機のアドレス </param>
        /// <param name="levNo"> 開閉を行うＬＥＶのＩＤ </param>
        /// <param name="openValue"> 開度％(10～90)10の倍数、サブクール５０％はIC100で制御するため指定しない </param>
        /// <param name="operation"> 開閉設定 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool OperateLev(int address, eValveNo levNo, int openValue, eLevOperation operation)
        {
            // The sub-command is built in a fixed order: valve id, tv.cud(), the opening formatted
            // with tv.dep(), then the operation. Reordering the parts changes the request sent.
            SessionInfo session = MnetCommandsGenerator.SetICLev(address, ((int)levNo).ToString(tv.csp()) + tv.cud() + openValue.ToString(tv.dep()) + ((int)operation).ToString(tv.csp()));
            return MnetCommandsAnalyzer.IcLevControlRes(polling(session));
        }

        #endregion

        #region ファン制御系
        public bool OperateFan(int address, eFanOperation operation, int fanNo, int fanValue)
        {
            // The fourth argument is always sent as 0 here. Only the operation, fan number and fan
            // value come from the caller.
            SessionInfo session = MnetCommandsGenerator.FanOutputControlReq(address, (int)operation, fanNo, 0, fanValue);
            return (MnetCommandsAnalyzer.FanOutputControlRes(polling(session)) == MnetCommandAnalyzerResult.OK);
        }
        #endregion

        #region ＤＩＤＴ／ＴＩＤＴ制御系

        /// <summary> バルブ制御キックを送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="region"> 対象領域 </param>
        /// <param name="fixRel"> 固定解除設定 </param>
        /// <param name="onOff"> ON/OFF設定 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool OperateValve(int address, eValveRegion region, eFixRelease fixRel, eValveOnOff onOff)
        {
            SessionInfo session = MnetCommandsGenerator.ValveSetReq(address, fixRel, region, onOff);
            return (MnetCommandsAnalyzer.AnalizeSetCommandRes(polling(session), MnetRecieveCommands.ValveSetRes) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> 目標SH/SC温度固定解除要求を送信します </summary>
        /// <param name="address"> 制御を室外機のアドレス </param>
        /// <param name="fix"> 固定解除設定 </param>
        /// <param name="targetSH"> 目標SH温度 </param>
        /// <param name="targetSC"> 目標SC温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool OperateTargetShScFix(int address, eFixRelease fix, double? targetSH, double? targetSC)
        {
            // A null target is sent as 65535.0, so one call can set only SH or only SC. For
            // example, targetSH = 5.0 with targetSC = null sends 5.0 and 65535.0.
            SessionInfo session = MnetCommandsGenerator.TargetSHSCSetReq(address, (int)fix, targetSH ?? 65535.0, targetSC ?? 65535.0);
            return (MnetCommandsAnalyzer.TargetSHSCSetRes(polling(session)) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> 風量固定解除要求を送信します </summary>
        /// <param name="address"> 制御を室外機のアドレス </param>
        /// <param name="fix"> 設定する固定解除 </param>
        /// <param name="fanSpeed"> 風量 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool OperateFanSpeedFix(int address, eFixRelease fix, eFanSpeedValue fanSpeed)
        {
            SessionInfo session = MnetCommandsGenerator.WindLevelFixSetReq(address, (int)fix, (int)fanSpeed);
            return (MnetCommandsAnalyzer.WindLevelFixSetRes(polling(session)) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> ＢＣユニット状態監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="dipSW4"> DIPSW4状態を代入する変数 </param>
        /// <returns> 応答受信時に真</returns>
        /// <remarks> BCユニットのメンテナンスで使う </remarks>
        public bool MonitorDipSwBCBS(int address, out byte dipSW4)
        {
            SessionInfo session = MnetCommandsGenerator.DipSwitchBCBSMonReq(address);
            return MnetCommandsAnalyzer.DipSwitchBCBSMonRes(polling(session), out dipSW4) == MnetCommandAnalyzerResult.OK;
        }


        #endregion

        #region BC関連

        /// <summary> 凍結防止モード解除要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <returns> 応答受信時に真 </returns>
        public bool ResetAntiFreezing(int address)
        {
            SessionInfo session = MnetCommandsGenerator.BcSvSet(address, Constants.RESET);
            // Success here means only that the reply begins with the expected response code; the
            // reply body is not parsed.
            return polling(session).StartsWith(MnetRecieveCommands.BcSvSet);
        }

        /// <summary> ＢＣ主膨張弁制御要求を送信します </summary>
        /// <param name="SvState"> 各設定の状態</param>
        /// <returns> 応答受信時に真 </returns>
        /// <remarks> 2013/12/25 RES解析を変更 </remarks>
        public bool OperateBcEv(int address, BcSvStates SvState)
        {
            // OperateBcEv and FixBcSv send the same set command built from SvState and differ only
            // in name. RleaseBcSv sends the reset command instead.
            SessionInfo session = SvState.ToSetCommand(address);
            return MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(polling(session));
        }

        /// <summary> ＢＣ電磁弁制御要求を送信します </summary>
        /// <param name="SvState"> 各設定の状態</param>
        /// <returns> 応答受信時に真 </returns>
        public bool FixBcSv(int address, BcSvStates SvState)
        {
            SessionInfo session = SvState.ToSetCommand(address);
            return MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(polling(session));
        }

        /// <summary> ＢＣ電磁弁制御解除要求を送信します </summary>
        /// <param name="SvState"> 各設定の状態</param>
        /// <returns> 応答受信時に真 </returns>
        public bool RleaseBcSv(int address, BcSvStates SvState)
        {
            SessionInfo session = SvState.ToResetCommand(address);
            return MnetCommandsAnalyzer.GeneralControl_BcSVMControlRes(polling(session));
        }
        #endregion

        //------------------------------------------------------------------------------------------------------------
        // 監視
        //------------------------------------------------------------------------------------------------------------
        #region 情報監視系

        /// <summary> 接続情報監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="connectInfo"> 接続情報クラス </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorConnectionInfo(int address, out ConnectInfo connectInfo)
        {
            // connectInfo stays null when there is no reply, so callers must check the return
            // value before using it.
            connectInfo = null;
            // One request asks for up to 8 entries with the _18 receive limit; only the first
            // response in the set is examined below.
            CommandSet commandSet = new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq(address, 8, MnetCommandsGenerator.RcvMax._18));
            CommandSet responses = multiPolling(commandSet);

            // RESがない時一応落としておく
            if (!responses[0].HasResponse()) { return false; }

            // Once any reply is present the method returns true, whatever this parse produces.
            MnetCommandsAnalyzer.ConnectInfoMonRes(responses[0], out connectInfo);
            return true;
        }

        /// <summary> 現在のグループ番号の監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="groupNo"> グループ番号 </param>
        /// <returns> 応答受信時に真</returns>
        public bool MonitorGroupNo(int address, out int groupNo)
        {
            String response = polling(MnetCommandsGenerator.GroupMonReq(address));
            // groupNo is filled from whatever was received, so it is meaningful only when the
            // reply is the expected command.
            MnetCommandsAnalyzer.GroupMonRes(response, out groupNo);
            return MnetCommandsAnalyzer.IsExpectedCommand(response, MnetRecieveCommands.GroupMon);
        }

        /// <summary> 機種属性コードの監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="attrCode"> 機種属性コード </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorUnitAttribute(int address, out int attrCode, out int kisyuCode)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.UnitAtrMonReq(address);
            String response = polling(session);
            UnitAtrInfo monitorCode;
            // The attribute and model codes are read even when nothing was received; success is
            // judged only by a non-empty response.
            MnetCommandsAnalyzer.UnitAtrMonRes(response, out monitorCode);

            //-- 返却
            attrCode = monitorCode.AttributeCode;
            kisyuCode = monitorCode.KisyuCode;
            return (response != "");
        }

        /// <summary> 容量コードの監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="capacity"> 容量コード </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorCapacity(int address, out int capacity)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.CapacityMonReq(address);
            String response = polling(session);
            // A capacity of 999 from the analyzer means no valid reply, and that is the only
            // failure test here.
            MnetCommandsAnalyzer.CapacityMonRes(response, 0, 0, "", out capacity);

            //-- 返却
            return (capacity != 999);
        }

        /// <summary> 温度監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="op2After"> 送受信の間のオペアフター時間[秒] </param>
        /// <param name="dspModel"> 数値表示可否モデル情報 </param>
        /// <param name="tem"> 温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorTem(int address, String op2After, ValueDisplayTypeModel dspModel, out double tem)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.TemMonReq(address, op2After);
            MnetCommandAnalyzerResult response = MnetCommandsAnalyzer.TemMonRes(polling(session), dspModel, out tem);

            //-- 返却
            return (response == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> S-LD開度値監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="dspModel"> 数値表示可否モデル情報 </param>
        /// <param name="shm"> S-LD開度値 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorSHm(int address, ValueDisplayTypeModel dspModel, out double shm)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.SHmMonReq(address);
            MnetCommandAnalyzerResult response = MnetCommandsAnalyzer.SHmMonRes(polling(session), dspModel, out shm);

            //-- 返却
            return (response == MnetCommandAnalyzerResult.OK);
        }
        #endregion

        #region 冷媒系監視
        /// <summary> 分岐番号監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="branchNo"> 分岐回路番号 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorBranchNo(int address, out int branchNo)
        {
            //-- 送受信
            branchNo = 0;
            // branchNo starts at 0 and 0 means failure, so a unit that reports branch 0 cannot be
            // told apart from no reply.
            SessionInfo session = MnetCommandsGenerator.BunkiMonReq(address);
            MnetCommandsAnalyzer.BunkiMonRes(polling(session), out branchNo);

            //-- 返却
            return (branchNo != 0);
        }

        /// <summary> ＬＥＶ情報監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="levNo"> ＬＥＶ番号 </param>
        /// <param name="sjIC2"> IC段数 </param>
        /// <param name="isFixed"> 固定状態時に真 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorLev(int address, eValveNo levNo, out int sjIC2, out bool isFixed)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.SvLevLevelMonReq(address, (int)levNo);
            return MnetCommandsAnalyzer.SvLevLevelMonRes(polling(session), (int)levNo, out sjIC2, out isFixed);
        }

        /// <summary> バルブ情報監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="region"> 監視領域 </param>
        /// <param name="fixRel"> 固定解除状態 </param>
        /// <param name="onOff"> 固定ＯＮ/ＯＦＦ状態 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorValve(int address, eValveRegion region, out eFixRelease fixRel, out eValveOnOff onOff)
        {
            //-- 送受信
            SessionInfo session = new SessionInfo(address, MnetSendCommands.ValveMon + ((int)region).ToString(tv.csp()));
            eValveRegion monitorRegion;
            // The reply must both parse with result 0 and echo the region that was asked for. A
            // reply for another region is treated as failure.
            return (((int)MnetCommandsAnalyzer.ValveMonRes(polling(session), out monitorRegion, out fixRel, out onOff) == 0) && (region == monitorRegion));
        }

        /// <summary> 周波数状態確認要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="compNo"> 圧縮機No1～2 </param>
        /// <param name="freq"> 周波数 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorCompFreqStatus(int address, int compNo, out int freq)
        {
            // The compressor number, 1 or 2, is formatted as the sub-address and is also passed to
            // the analyzer so the reply can be matched to it.
            var subAddress = compNo.ToString(tv.csp());
            SessionInfo session = MnetCommandsGenerator.CompFrequencyStatusMonReq(address, subAddress);
            String idu_res = polling(session);

            // Frequency is preset to 0, so freq is 0 when the analyzer does not fill the model.
            var model = new CompFrequencyOperationModel() { Frequency = 0 };
            var result = MnetCommandsAnalyzer.CompFrequencyStatusMonReqRes(idu_res, subAddress, ref model);
            freq = model.Frequency;
            return result;
        }
        #endregion

        #region 温度監視系
        /// <summary> 冷凍機系温度監視要求を送信します </summary>
        /// <param name="address"> BCアドレス </param>
        /// <param name="region"> IC1/ICG領域 </param>
        /// <param name="branchNo"> 冷凍機系統Ｎｏ </param>
        /// <param name="temp"> 温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorRefSystemTemp(int address, eRefSysTempMonitorRegion region, int branchNo, out double temp)
        {
            SessionInfo session = MnetCommandsGenerator.MonitorRefSystemTempReq(address, region, branchNo);
            return (MnetCommandsAnalyzer.MonitorRefSystemTempRes(polling(session), out temp) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> サブクール量監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="monRegion"> 監視領域 </param>
        /// <param name="scValue"> 固定値 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorSubCool(int address, eShScMonitorRegion monRegion, out double scValue)
        {
            // Sub-index 0 is used both in the request and in the check of the reply; the two must
            // stay equal.
            SessionInfo session = MnetCommandsGenerator.MonitorSCReq(address, (int)monRegion, 0);
            return (MnetCommandsAnalyzer.MonitorSCRes(polling(session), (int)monRegion, 0, out scValue) == MnetCommandAnalyzerResult.OK);
        }
        
        #endregion

        #region 運転状態監視系

        /// <summary> 運転状態確認要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="status"> 運転状態情報 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorOperationStatus(int address, out OperationStatus status)
        {
            return MnetCommandsAnalyzer.MonitorOperationStatusAllRes(polling(MnetCommandsGenerator.OperationStatusMonReq(address)), out status) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary> ＴＨ２、ＴＨ１監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="th1"> ＴＨ１温度 </param>
        /// <param name="th2"> ＴＨ２温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorRegionTempTH2TH1(int address, out double? th1, out double? th2)
        {
            // The regions are asked for in TH2, TH1 order, and both outputs are read back by key,
            // not by position.
            var regionl = new [] { eTempRegion.TH2, eTempRegion.TH1 };
            var result = MonitorRegionTemp(address, regionl, out Dictionary<eTempRegion, double?> dict);
            th1 = dict[eTempRegion.TH1];
            th2 = dict[eTempRegion.TH2];
            return result;
        }

        public bool MonitorRegionTemp(int address, IEnumerable<eTempRegion> monitorTarget, out Dictionary<eTempRegion, double?> regionTempInfoDict)
        {
            var buff = MnetCommandsGenerator.RegionTempMonReq(address, monitorTarget.Select(a => (int)a).ToArray());
            var result = MnetCommandsAnalyzer.RegionTempMonRes(polling(buff), out List<MnetCommandsAnalyzer.RegionTempInfo> infoList);

            regionTempInfoDict = new Dictionary<eTempRegion, double?>();
            // Every eTempRegion value gets a key, with null for any region that was not asked for
            // or not in the reply. This lets lookups such as dict[eTempRegion.TH1] never throw for
            // a missing key.
            foreach (var monitorRegion in Enum.GetValues(typeof(eTempRegion)))
            {
                var temp = infoList
                    .FirstOrDefault(a => a.No == (int)monitorRegion);
                regionTempInfoDict[(eTempRegion)monitorRegion] = temp?.Value;
            }
            return result == MnetCommandAnalyzerResult.OK;
        }

        /// <summary> エラー履歴監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="errorCode"> エラーコード </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorErrorCode(int address, out String errorCode)
        {
            String idu_res = polling(MnetCommandsGenerator.ErrorHistoryMonReq(address));
            MnetCommandsAnalyzer.ErrorHistoryMonRes(idu_res, out errorCode);
            return MnetCommandsAnalyzer.IsExpectedCommand(idu_res, MnetRecieveCommands.ErrorHistory);
        }

        /// <summary> 外気温監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="outdoorTemp"> 外気温 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorOutdoorTemp(int address, out double outdoorTemp)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.MaintenanceCommand00Req(address);
            return (MnetCommandsAnalyzer.MaintenanceCommand00Res(polling(session), out outdoorTemp) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> ＢＣサーミスタ値監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="th15"> ＴＨ１５温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorBcTh15(int address, out double th15)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.MaintenanceCommand01Req(address);
            return (MnetCommandsAnalyzer.MaintenanceCommand01Res(polling(session), out th15) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> 凝縮温度監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="outdoorTemp"> 凝縮温度 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorCondenseTemp(int address, out double outdoorTemp)
        {
            //-- 送受信
            SessionInfo session = MnetCommandsGenerator.MaintenanceCommand20Req(address);
            return (MnetCommandsAnalyzer.MaintenanceCommand20Res(polling(session), out outdoorTemp) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> 運転モード監視要求を送信します </summary>
        /// <param name="address"> 送信アドレス </param>
        /// <param name="ctrlMode"> 運転モード </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorControlMode(int address, out OCControlMode ctrlMode)
        {
            // The request is built by hand from OperationStatusOCMon plus tv.cud(), not through
            // MnetCommandsGenerator.
            var session = new SessionInfo(address, MnetSendCommands.OperationStatusOCMon + tv.cud());
            return (MnetCommandsAnalyzer.OperationStatusOCMonRes(polling(session), out ctrlMode) == MnetCommandAnalyzerResult.OK);
        }

        /// <summary> BC制御情報監視リクエストを送信する </summary>
        /// <param name="address"> BCアドレス </param>
        /// <param name="svState"> BC制御情報 </param>
        /// <returns> 応答受信時に真 </returns>
        public bool MonitorBcSvState(int address, out BcSvStates svState)
        {
            // The BC solenoid valve state is read through a debug data request with the tv.ebz()
            // suffix.
            var session = new SessionInfo(address, MnetSendCommands.DebugDataMon + tv.ebz());
            return (MnetCommandsAnalyzer.AnalizeBcSvStateMon(polling(session), out svState) == MnetCommandAnalyzerResult.OK);
        }

        #endregion
    }
}
