/*
 * Holds one unit attribute and gives monitor subclasses helpers that each build an M-NET request
 * for the unit's address with MnetCommandsGenerator. Each helper sends the request through the
 * unit's MainteToolNetLibrary.MonManager, parses the first response with MnetCommandsAnalyzer and
 * writes the result back to the unit. Results go to the unit itself, or to the IOperationStatus or
 * IIndoorSeries it implements; helpers return early when the unit lacks the needed interface. Most
 * helpers store a fallback such as 999, Unknown or Unsupported when the poll gets no response.
 * MultiPolling lets a batch contain placeholder commands that are never sent but keep their slots
 * in the returned set.
 */
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class IndividualMonitorBase
    {
        /// <summary>
        /// Shared by every helper: its Address is the request target, and its MonManager sends
        /// every poll.
        /// </summary>
        protected UnitAttribute vd;

        // The monitor classes read the unit given to the constructor under these names.
        protected UnitAttribute unitAtr => this.vd;
        protected UnitAttribute _unitAtr => this.vd;
        protected UnitAttribute UnitAtr => this.vd;
        protected UnitAttribute _mtUnitAttr => this.vd;
        protected UnitAttribute _unitAttributeBase => this.vd;
        protected UnitAttribute CurUnitAttribute => this.vd;
        protected UnitAttribute CurrentUnitAttribute => this.vd;
        protected UnitAttribute TargetUnit => this.vd;
        protected UnitAttribute Attribute => this.vd;
        protected UnitAttribute UnitAttribute => this.vd;

        /// <summary>
        /// Every helper dereferences this unit and its MainteToolNetLibrary.MonManager, so the unit
        /// passed in here must have them set.
        /// </summary>
        public IndividualMonitorBase(UnitAttribute unitAtr)
        {
            this.vd = unitAtr;
        }

        /// <summary>
        /// A placeholder entry for MultiPolling, which takes it out before sending and puts an
        /// empty entry back in its slot afterwards.
        /// </summary>
        protected SessionInfo DummyMonReq()
        {
            return new SessionInfo { IsDummyCommand = true };
        }

        protected CommandSet MultiPolling(CommandSet cmds)
        {
            // Records the position of each placeholder before any are removed, so the same
            // positions can be restored later.
            var dummys = cmds.Commands.Select(
                ((c, index) => new
                    {
                        Index = index,
                        IsDummy = c.IsDummyCommand
                    })).Where(x => x.IsDummy).Select(x => x.Index).ToList();

            if (dummys.Any())
            {
                // Removal goes from the highest index down so earlier removals do not shift later
                // ones. For example, with placeholders at 1 and 3 in five commands, 3 is removed
                // and then 1.
                foreach (var index in dummys.OrderBy(x => -x)) { cmds.Commands.RemoveAt(index); }
            }

            if (cmds.Commands.Any())
            {
                // If every entry was a placeholder, nothing is sent.
                this.vd.MainteToolNetLibrary.MonManager.MultiPolling(cmds);
            }

            if (dummys.Any())
            {
                // Inserting in ascending order puts each slot back at its original index. For
                // example, three real results plus inserts at 1 and 3 give five entries again. The
                // inserted entries are new SessionInfo objects, not the original placeholders.
                foreach (var index in dummys) { cmds.Commands.Insert(index, new SessionInfo()); }
            }

            // The same CommandSet is changed in place and returned.
            return cmds;
        }

        protected void SetUnitPowerStatus(SessionInfo info)
        {
            // Unknown is stored when the session has no response.
            var status = ePowerStatus.Unknown;
            if (info.HasResponse())
            {
                MnetCommandsAnalyzer.PowerStatusMonRes(info.ResponseCommands[0], out status);
            }
            this.vd.SetUnitPowerStatus(status);
        }

        public virtual void UpdateUnitPowerStatus()
        {
            var info = MnetCommandsGenerator.PowerStatusMonReq(this.vd.Address);
            // If Polling returns false, the unit's power status is left unchanged rather than set
            // to Unknown.
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                this.SetUnitPowerStatus(info);
            }
        }

        /// <summary>通信制御情報をセットする。</summary>
        protected void SetConnectInfo(SessionInfo info)
        {
            ConnectInfo con = new ConnectInfo();
            // Without a response, the unit's connect info is left as it was.
            if (info.HasResponse())
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(info, out con);
                vd.SetConnectInfo(con);
            }
        }

        /// <summary>
        /// 接続情報要求を単独で発行し、応答を解析する（G50 LAN/HTTPS では一括監視に入れず個別に実施）。
        /// 応答がなければ空の接続情報を返す。
        /// </summary>
        internal void SetConnectInfoMonitor(out ConnectInfo connectInfo, MnetCommandsGenerator.RcvMax rcvMax)
        {
            // The caller gets an empty ConnectInfo when the poll fails, and the unit itself is
            // never updated here.
            connectInfo = new ConnectInfo();
            var info = MnetCommandsGenerator.ConnectInfoMonReq(vd.Address, rcvMax);
            if (vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(info, out connectInfo);
            }
        }

        /// <summary>接続情報要求を単独で発行し、応答があればユニットに設定する。</summary>
        internal void SetConnectInfoMonitor(MnetCommandsGenerator.RcvMax rcvMax)
        {
            // SetConnectInfo checks HasResponse again before writing to the unit.
            var info = MnetCommandsGenerator.ConnectInfoMonReq(vd.Address, rcvMax);
            if (vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                this.SetConnectInfo(info);
            }
        }

        /// <summary>室外ユニットのキロ数及びタイプで容量を取得する</summary>
        void GetCapacity397EF0Monitor(bool isMonitorM3, bool isUseTypeMon, out int capacity, out int mSpec, out string unitType)
        {
            // Defaults of 999 and an empty type are returned if every source fails. The sources
            // are tried in order: the type monitor, then the version monitor for an FCU on M3,
            // then an address-based lookup.
            capacity = 999;
            mSpec = 999;
            unitType = "";

            int modelKubun = 999;
            string kisyuID = "";
            var info = MnetCommandsGenerator.KisyuIdMonReq(vd.Address);
            // A first response equal to Common.FFF04 is treated like no answer and falls through
            // to the other sources.
            if (vd.MainteToolNetLibrary.MonManager.Polling(info) && (info.ResponseCommands[0] != Selvaro.Framework.CommunicationEngine.Mnet.Common.FFF04))
            {
                int modelKisyu;
                string code;
                MnetCommandsAnalyzer.TypeMonRes(info.ResponseCommands[0], this.vd, out modelKubun, out kisyuID, out code, out modelKisyu, out mSpec, out unitType);
                // When isUseTypeMon is false, capacity stays 999 even though mSpec and unitType
                // were filled in.
                capacity = isUseTypeMon ? modelKisyu : capacity;
                return;
            }

            // For an FCU on M3, a failed version poll returns the defaults, and the address lookup
            // in the else-if is not reached.
            if (isMonitorM3 && vd.IsIndividualMonitorType(typeof(IndividualMonitorFCU)))
            {
                var versionInfo = MnetCommandsGenerator.VersionMonReq(vd.Address);
                if (vd.MainteToolNetLibrary.MonManager.Polling(versionInfo))
                {
                    int modelKisyu;
                    string code;
                    MnetCommandsAnalyzer.TypeMonICRes(
                        versionInfo.ResponseCommands[0], vd.KisyuCode, out modelKubun, out kisyuID, out code, out modelKisyu, out mSpec, out unitType);
                    capacity = isUseTypeMon ? modelKisyu : capacity;
                    return;
                }
            }
            // アドレスから取得
            else if ((isMonitorM3 && UnitAttribute.IsUnderM3Unit(mSpec)) || vd is UnitAttributeOS)
            {
                // modelKubun and kisyuID are filled in by this call, but this method does not
                // return them.
                vd.MonitorCapacityInfo(vd.Address, vd.AttributeCode, vd.KisyuCode, ref capacity, ref mSpec, ref modelKubun, ref unitType, ref kisyuID);
            }
        }

        /// <summary>室外ユニットのキロ数及びタイプで容量をセットする</summary>
        protected void SetCapacity397EF0Monitor(bool isMonitorM3, bool isUseTypeMon)
        {
            int capacity, mSpec;
            string unitType;
            // The capacity, spec and type outputs are discarded; only the capacity stored on the
            // unit matters to callers of this overload.
            this.SetCapacity397EF0Monitor(isMonitorM3, isUseTypeMon, out capacity, out mSpec, out unitType);
        }

        /// <summary>室外ユニットのキロ数及びタイプで容量をセットする</summary>
        protected void SetCapacity397EF0Monitor(bool isMonitorM3, bool isUseTypeMon, out int capacity, out int mSpec, out string unitType)
        {
            this.GetCapacity397EF0Monitor(isMonitorM3, isUseTypeMon, out capacity, out mSpec, out unitType);

            // Units without IOperationStatus still go through the polls above, but nothing is
            // stored.
            var op = this.vd as IOperationStatus;
            if (op != null)
            {
                op.SetCapacity(capacity);
            }
        }

        /// <summary>室外ユニットのキロ数及びタイプで容量をセットする</summary>
        protected void SetCapacity397EF0_2108Monitor(bool isMonitorM3, bool isUseTypeMon)
        {
            var op = this.vd as IOperationStatus;
            if (op == null) return;

            int capacity, mSpec;
            string unitType;
            // The unitType found here selects how the capacity response below is parsed.
            this.GetCapacity397EF0Monitor(isMonitorM3, isUseTypeMon, out capacity, out mSpec, out unitType);

            var info = MnetCommandsGenerator.CapacityMonReq(this.vd.Address);
            // If this poll fails, the capacity from the first step is kept: 999, or the type
            // monitor's value when isUseTypeMon is set.
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.CapacityMonRes(
                    info.ResponseCommands[0], this.vd.AttributeCode, this.vd.FactoryPlaceCode, unitType, out capacity);
            }

            op.SetCapacity(capacity);
        }

        /// <summary>室外ユニットのキロ数及びタイプで容量をセットする</summary>
        protected void SetCapacity2108Monitor(string unitType)
        {
            // Same flow as the second step of SetCapacity397EF0_2108Monitor, but the unit type
            // comes from the caller. 999 is stored when the poll fails.
            var capacity = 999;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.CapacityMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.CapacityMonRes(
                    info.ResponseCommands[0], this.vd.AttributeCode, this.vd.FactoryPlaceCode, unitType, out capacity);
            }

            op.SetCapacity(capacity);
        }

        /// <summary>室外ユニットのスイッチ状態で容量をセットする(AHU用)</summary>
        protected void SetCapacity397E40Monitor()
        {
            var capacity = 999;
            string unitType;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.SwitchMonitor(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                // The unit type parsed from the switch response is not used.
                MnetCommandsAnalyzer.SwitchMonResForAH(info.ResponseCommands[0], out capacity, out unitType);
            }
            op.SetCapacity(capacity);
        }

        /// <summary>室内ユニットのキロ数で容量をセットする</summary>
        protected void SetCapacity397FMonitor()
        {
            var capacity = 999;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.DebugDataMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                string logicType;
                string sw;
                // The parser is chosen by monitor type: SE uses the fan layout, VC uses the VAV
                // layout, and any other type uses the FA layout. logicType and sw are discarded.
                if (this.vd.IsIndividualMonitorType(typeof(IndividualMonitorSE)))
                {
                    MnetCommandsAnalyzer.DebugDataMonResFan(info.ResponseCommands[0], out logicType, out capacity, out sw);
                }
                else if (this.vd.IsIndividualMonitorType(typeof(IndividualMonitorVC)))
                {
                    MnetCommandsAnalyzer.DebugDataMonResVavUnit(
                        info.ResponseCommands[0], out logicType, out capacity, out sw);
                }
                else
                {
                    MnetCommandsAnalyzer.DebugDataMonResFaUnit(
                        info.ResponseCommands[0], out logicType, out capacity, out sw);
                }
            }

            op.SetCapacity(capacity);
        }

        /// <summary>
        ///  システムコントローラーを使用して、容量を取得する
        /// </summary>
        protected void SetCapacity210CMonitor()
        {
            // Stores 999 when the capacity request gets no response.
            var capacity = 999;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.LcCapacityMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.LcCapacityMonRes(info.ResponseCommands[0], out capacity);
            }

            op.SetCapacity(capacity);
        }

        /// <summary>FCUユニットモニタリング要求コマンドで容量を取得する。</summary>
        protected void SetCapacity197F20Monitor()
        {
            int capacity = 999;

            var op = this.vd as IOperationStatus;
            if (op == null) { return; }

            var info = MnetCommandsGenerator.FcuSwMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                string firmVersion;
                // The firmware version is parsed but not used.
                MnetCommandsAnalyzer.DebugDataMonResFcu(info.ResponseCommands[0], out firmVersion, out capacity);
            }

            op.SetCapacity(capacity);
        }

        /// <summary>
        /// Sends the connect info request alone in a CommandSet and reads entry 0. Unlike
        /// SetConnectInfo, it always writes to the unit, storing an empty ConnectInfo when there is
        /// no response.
        /// </summary>
        internal void GetCapacity397EF0Monitor(MnetCommandsGenerator.RcvMax rcvMax = MnetCommandsGenerator.RcvMax._18)
        {
            var con = new ConnectInfo();

            //ポーリングを行う
            var info = this.vd.MainteToolNetLibrary.MonManager.MultiPolling(
                        new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq(this.vd.Address, rcvMax)));

            if (info[0].HasResponse())
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(info[0], out con);
            }
            
            //取得データの状態をUnitAttributeへセットする。
            this.vd.SetConnectInfo(con);
        }

        /// <summary>通信制御情報をセットする。</summary>
        internal void GetCapacity397EF0Monitor(out ConnectInfo cncntcInfo, MnetCommandsGenerator.RcvMax rcvMax = MnetCommandsGenerator.RcvMax._18)
        {
            // Gives null on no response, whereas SetConnectInfoMonitor gives an empty ConnectInfo
            // in that case.
            cncntcInfo = null;
            var info = new Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo();

            // The SessionInfo created above is replaced by the one this call returns.
            GetCapacity397EF0Monitor(out info, rcvMax);

            if (info.HasResponse())
            {
                MnetCommandsAnalyzer.ConnectInfoMonRes(info, out cncntcInfo);
            }
        }

        internal void GetCapacity397EF0Monitor(out Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo info,
            MnetCommandsGenerator.RcvMax rcvMax = MnetCommandsGenerator.RcvMax._18)
        {
            // Reads entry 0, so it relies on MultiPolling returning at least one session.
            info = this.vd.MainteToolNetLibrary.MonManager.MultiPolling(
                        new CommandSet(MnetCommandsGenerator.ConnectInfoMonReq(this.vd.Address, rcvMax)))[0];
        }

        /// <summary>
        /// 単方向、151以下の運転、停止を取得する
        /// </summary>
        protected void SetOperationStatus3511Monitor()
        {
            // Unsupported is stored when the poll fails. Each of the next three methods follows
            // this pattern with a different request and parser pair.
            var status = UpdateOperationStatus.OperationStatus.Unsupported;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.OperationStatusMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.OperationStatusMonRes(info.ResponseCommands[0], out status);
            }

            op.SetOperationStatus(status);
        }

        /// <summary>
        /// 単方向、151以下の運転、停止、切替モードを取得する
        /// </summary>
        protected void SetOperationStatus397E80Monitor()
        {
            var status = UpdateOperationStatus.OperationStatus.Unsupported;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            // Uses the OC form of the request and its matching parser.
            var info = MnetCommandsGenerator.OperationStatusOCMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.OperationStatusOCMonRes(info.ResponseCommands[0], out status);
            }

            op.SetOperationStatus(status);
        }

        /// <summary>
        /// 単方向、151以上の運転、停止、切替モードを取得する
        /// </summary>
        protected void SetOperationStatus3559Monitor()
        {
            var status = UpdateOperationStatus.OperationStatus.Unsupported;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            // Uses the DU form of the request and its matching parser.
            var info = MnetCommandsGenerator.DUOperationStatusMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.DUOperationStatusMonRes(info.ResponseCommands[0], out status);
            }

            op.SetOperationStatus(status);
        }

        /// <summary>
        /// 単方向、151以下の運転、停止、切替モードを取得する
        /// </summary>
        protected void SetOperationStatus2D01Monitor()
        {
            var status = UpdateOperationStatus.OperationStatus.Unsupported;

            var op = this.vd as IOperationStatus;
            if (op == null) return;

            var info = MnetCommandsGenerator.OperationMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                int row1;
                int row2;
                int row3;
                MnetCommandsAnalyzer.OperationMonRes(info.ResponseCommands[0], out row1, out row2, out row3);
                // Only row1 is used: 0 maps to Stop, 1 to Operation and 3 to Others. Any other
                // value, such as 2, leaves Unsupported. row2 and row3 are ignored.
                switch (row1)
                {
                    case 0:
                        status = UpdateOperationStatus.OperationStatus.Stop;
                        break;
                    case 1:
                        status = UpdateOperationStatus.OperationStatus.Operation;
                        break;
                    case 3:
                        status = UpdateOperationStatus.OperationStatus.Others;
                        break;
                }
            }
            op.SetOperationStatus(status);
        }

        /// <summary>
        /// ユニット状態（運転、停止、Dr故障等）を更新する
        /// </summary>
        public virtual void UpdateUnitOperationStatus()
        {
        }

        /// <summary>室内ユニットのグループ番号を取得する</summary>
        protected void SetGroupNoMonitor()
        {
            // Only indoor-series units are polled. 999 is stored as the group number when there is
            // no response.
            int groupNo = 999;

            var indoorSeries = this.vd as IIndoorSeries;
            if (indoorSeries == null) return;

            var info = MnetCommandsGenerator.GroupMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.GroupMonRes(info.ResponseCommands[0], out groupNo);
            }

            indoorSeries.SetGroupNo(groupNo);
        }

        /// <summary>ﾒｲﾝ･ｻﾌﾞ区別の分枝番号を取得する</summary>
        protected void SetBranchNoMonitor()
        {
            // Follows the same flow as SetGroupNoMonitor, storing 999 as the branch number on
            // failure.
            int branchNo = 999;

            var indoorSeries = this.vd as IIndoorSeries;
            if (indoorSeries == null) return;

            var info = MnetCommandsGenerator.BunkiMonReq(this.vd.Address);
            if (this.vd.MainteToolNetLibrary.MonManager.Polling(info))
            {
                MnetCommandsAnalyzer.BunkiMonRes(info.ResponseCommands[0], out branchNo);
            }

            indoorSeries.SetBranchNo(branchNo);
        }
    }
}
