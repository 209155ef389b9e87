/*
 * Holds the data for the simple incorrect-address check: run settings, progress tracking per run
 * and per OC, error records, and a model of the unit network (an OC with its OS, BC and IC units,
 * and BC-to-IC branch ports). StatusPerOC is filled by InitializeToWaiting and then updated per OC
 * address through SetOcState and SetOcProgress. Its overall Progress and RequiredTime are computed
 * from the entries on each read. OCInfo gets its unit lists first; InitializeBcIcConnection then
 * reads unit attributes from the library to set BC thresholds and IC capacities before wiring each
 * IC to a BC, because the 2-port test depends on both values.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    public class FailureException : Exception { public FailureException() : base() { } }
    public class NotTargetUnitException : Exception { public NotTargetUnitException() : base() { } }

    /// <annotation cref="MtCommonSpec.cs" name="設定情報" />
    public class Settings
    {
        #region 定数
        /// <summary>
        /// Static and writable, so an assignment changes the five-minute per-group time for every
        /// user of Settings.
        /// </summary>
        public static TimeSpan TIME_INCORRECT_ADR_CHECK_PER_GROUP = new TimeSpan(0, 5, 0);
        #endregion
        /// <summary>対象OCのアドレス一覧を指定します。</summary>
        public IEnumerable<int> TargetOcAddresses { get; set; }
        /// <summary>顧客名を指定します。</summary>
        public string CustomerName { get; set; }
        /// <summary>保存先フォルダへのフルパスを指定します。</summary>
        public string SaveFolderPath { get; set; }
        /// <summary>検査の開始日時を指定します。</summary>
        public DateTime StartDateTime { get; set; }
        /// <summary>保存ファイル名のヘッダー部分を表します。</summary>
        public string OutputFileNameHeader
        {
            get
            {
                // Formats with the string from tv.etz(), using the start time (formatted by
                // tv.euc()) as argument 0 and CustomerName as argument 1, so both should be set
                // before this is read.
                return string.Format(tv.etz(), StartDateTime.ToString(tv.euc()), CustomerName);
            }
        }
        public Settings()
        {

        }
    }

    /// <annotation cref="" name="処理ステータス情報" />
    public class Status
    {
        /// <summary>処理の状態を示します。</summary>
        public virtual eState State { get; protected set; }
        /// <summary>処理が実行されるかを示します。</summary>
        public virtual bool Enable { get { return State != eState.Disabled; } }
        /// <summary>処理の所要時間を示します。</summary>
        public virtual TimeSpan RequiredTime { get; set; }
        /// <summary>処理の進捗をパーセンテージで表現します。</summary>
        public virtual int Progress { get; set; }
        /// <summary>処理の進捗を変更します。</summary>
        /// <param name="progress">進捗状況</param>
        public virtual void SetProgress(int progress)
        {
            Progress = progress;
        }
        /// <summary>処理ステータス情報のコンストラクタです。</summary>
        public Status()
        {
            // Sets State directly rather than through SetState, so a new Status starts Disabled
            // with Progress 0 and Enable false.
            State = eState.Disabled;
        }
        /// <summary>処理の状態と、処理の所要時間、進捗を変更します。但し、状態が完了(OK|NG)、エラー、処理なしとなった場合は、進捗を100%に更新します。</summary>
        /// <param name="state">状態</param>
        public virtual void SetState(eState state)
        {
            this.State = state;
            // Error, Finished_NG, Finished_OK and Disabled count as end states and force Progress
            // to 100; any other state keeps the current Progress, which callers move through
            // SetProgress.
            if (state == eState.Error || state == eState.Finished_NG || state == eState.Finished_OK || state == eState.Disabled)
            {
                this.Progress = 100;
            }
        }
    }
    /// <annotation cref="MtCommonSpec.cs" name="処理ステータス情報(OC毎)" />
    public abstract class StatusPerOC<T> : Status where T : Status, new()
    {
        /// <summary>処理ステータス情報のリストを表します。</summary>
        public Dictionary<int, T> StatusList { get; protected set; }
        /// <summary>処理中のOCアドレスを表します。</summary>
        public int? CurrentOC
        {
            get
            {
                // Returns the key of the first OnProgress entry in dictionary enumeration order,
                // or null when no OC is in progress; several OnProgress entries still yield one
                // address.
                if (StatusList.Any(a => a.Value.State == eState.OnProgress))
                {
                    return StatusList.First(a => a.Value.State == eState.OnProgress).Key;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>完了(OK)したOCアドレスのリストを取得します。</summary>
        public IEnumerable<int> GetOKOCs { get { return this.Get(eState.Finished_OK); } }
        /// <summary>完了(NG)したOCアドレスのリストを取得します。</summary>
        public IEnumerable<int> GetFailureOCs { get { return this.Get(eState.Finished_NG); } }
        /// <summary>エラーとなったOCアドレスのリストを取得します。</summary>
        public IEnumerable<int> GetErrorOCs { get { return this.Get(eState.Error); } }
        /// <summary>処理されなかったOCアドレスのリストを取得します。</summary>
        public IEnumerable<int> GetNotTargetOCs { get { return this.Get(eState.Disabled); } }
        /// <summary>処理が中断(未完了)となったアドレスのリストを取得します。</summary>
        public IEnumerable<int> GetCanceledOCs { get { return this.Get(eState.Waiting).Concat(this.Get(eState.OnProgress)); } }
        /// <summary>
        /// Shared filter behind the Get properties; the results are lazy and reflect the states at
        /// the moment they are enumerated.
        /// </summary>
        private IEnumerable<int> Get(eState s) { return StatusList.Where(a => a.Value.State == s).Select(a => a.Key); }
        /// <summary>処理の所要時間を示します。</summary>
        public override TimeSpan RequiredTime
        {
            // Adds the per-OC minutes and truncates the total: entries of 1.5 and 1.2 minutes give
            // 2.7, reported as 2. The empty setter ignores assignments, so times must be set on
            // the entries.
            get { return new TimeSpan(0, (int)StatusList.Values.Sum(a => a.RequiredTime.TotalMinutes), 0); }
            set { }
        }
        /// <summary>処理の進捗をパーセンテージで表現します。</summary>
        public override int Progress
        {
            // Averages entry progress as a double and then truncates: entries at 100, 50 and 0
            // give 50. The inherited setter still stores a value, but this getter ignores it, so
            // SetProgress or SetState on the aggregate does not change what it reports.
            get { return (int)(StatusList.Values.Sum(a => (double)a.Progress) / StatusList.Count); }
        }
        /// <summary>OCの処理の進捗を更新します。</summary>
        /// <param name="ocAddress">処理状況を更新するOCアドレス</param>
        /// <param name="progress">進捗状況</param>
        public void SetOcProgress(int ocAddress, int progress)
        {
            // An address with no entry is ignored, as in SetOcState.
            if (StatusList.ContainsKey(ocAddress))
            {
                StatusList[ocAddress].SetProgress(progress);
            }
        }
        /// <summary>OCの処理状態と、進捗を更新します。</summary>
        /// <param name="ocAddress">処理状況を更新するOCアドレス</param>
        /// <param name="state">状態</param>
        public void SetOcState(int ocAddress, eState state)
        {
            if (StatusList.ContainsKey(ocAddress))
            {
                StatusList[ocAddress].SetState(state);
            }
        }
        /// <summary>診断対象でないOCの処理状態を「エラー」とします。</summary>
        public void SetOcStateOutofTarget(IEnumerable<int> ocAddresses)
        {
            // Addresses without an entry are skipped by both calls; Error already brings progress
            // to 100 through SetState.
            foreach (int addr in ocAddresses)
            {
                SetOcState(addr, eState.Error);
                SetOcProgress(addr, 100);
            }
        }
        #region 処理ステータス情報(OC毎)のコンストラクタ
        /// <summary>処理ステータス情報(OC毎)のコンストラクタです。</summary>
        public StatusPerOC()
        {
            StatusList = new Dictionary<int, T>();
        }
        #endregion
        /// <summary>処理ステータス情報(OC毎)の初期化メソッドです。</summary>
        /// <param name="requiredTimePerOc">1台のOCの処理の所要時間を指定します。</param>
        public void InitializeToWaiting(TimeSpan requiredTimePerOc, IEnumerable<int> ocs)
        {
            // Clearing first drops every earlier OC; a repeated address in ocs overwrites its own
            // entry, leaving one entry per key.
            StatusList.Clear();
            foreach (int ocAddress in ocs)
            {
                // new T() is why T must have a parameterless constructor; each entry gets the same
                // per-OC time and starts Waiting.
                StatusList[ocAddress] = new T();
                StatusList[ocAddress].RequiredTime = requiredTimePerOc;
                StatusList[ocAddress].SetState(eState.Waiting);
            }
            // The aggregate state is assigned directly, not through SetState, so the end-state
            // rule for Progress does not run here.
            State = eState.Waiting;
        }
    }
    /// <annotation cref="MtCommonSpec.cs" name="処理ステータス情報(IASC専用)" />
    public class IascStatusInfo : StatusPerOC<Status>
    {
        /// <summary>グループを管理するSPIユニット数を表します。</summary>
        public int GroupNum { get; set; }
        /// <summary>検査中のグループ番号を表います。</summary>
        public int? CurrentGroupNo { get; set; }
        /// <summary>エラー情報のリストを表します。</summary>
        public List<ErrorInfo> ErrorList { get; private set; }
        /// <summary>IASC専用の処理ステータス情報の処理の所要時間を取得します。</summary>
        public override TimeSpan RequiredTime
        {
            get
            {
                // The cast applies to the first entry's minutes before the multiplication: with 5
                // minutes per OC and GroupNum 3 this gives 15 + 5 * 3 = 30 minutes. Only the first
                // entry is read, and First needs StatusList to hold at least one entry.
                int time = 15 + (int)StatusList.Values.Select(a => a.RequiredTime.TotalMinutes).First() * GroupNum;
                return new TimeSpan(0, time, 0);
            }
            set { }
        }
        public IascSimple_Result IASC_S_ResultDetail { get; set; }
        /// <summary>IASC専用の処理ステータス情報のコンストラクタです。</summary>
        public IascStatusInfo()
        {
            IASC_S_ResultDetail = new IascSimple_Result();
            ErrorList = new List<ErrorInfo>();
        }
    }
    /// <annotation cref="" name="エラー情報" />
    public class ErrorInfo
    {
        /// <summary>エラーとなったSIのOCアドレスを取得します。</summary>
        public int OcAddress { get; private set; }
        /// <summary>エラーとなったSIのアドレスを取得します。</summary>
        public int Address { get; private set; }
        /// <summary>エラーとなったグループ情報を取得します。</summary>
        public IascSimple_GroupInfo GroupInfo { get; private set; }// IASC用, 建物内確認用(null)
        /// <summary>エラーコード</summary>
        public eErrorCodes ErrorCode { get; private set; }
        /// <summary>エラー情報のコンストラクタです。</summary>
        /// <param name="ocAddress">エラーとなったSIのOCアドレス</param>
        /// <param name="address">エラーとなったSIのアドレス</param>
        /// <param name="groupInfo">エラーとなったグループ情報</param>
        /// <param name="errCode">エラーコード</param>
        public ErrorInfo(int ocAddress, int address, IascSimple_GroupInfo groupInfo, eErrorCodes errCode)
        {
            OcAddress = ocAddress;
            Address = address;
            GroupInfo = groupInfo;
            ErrorCode = errCode;
        }
        public ErrorInfo(int ocAddress, int address, eErrorCodes errCode) : this(ocAddress, address, null, errCode) { this.GroupInfo = null; }

    }
    /// <annotation cref="MtCommonSpec.cs" name="ネットワーク情報" />
    public abstract class AbsUnitInfo : IComparable, IEquatable<AbsUnitInfo>
    {
        /// <summary>機器アドレスの値を取得します。</summary>
        public int Address { get; protected set; }
        /// <summary>機器タイプの値を取得します。</summary>
        public int AttributeCode { get; protected set; }
        /// <summary>CentOS環境ではUnitAttributeからの流用が難しいのでコンストラクタの共通機能として一元化。
        /// クラス名の乱立は避け、アドレスと機器タイプだけ取得することを目的とする。</summary>
        public AbsUnitInfo(int address, int attribute)
        {
            Address = address;
            AttributeCode = attribute;
        }
        /// <summary>
        /// Orders by Address and then AttributeCode, using their differences (address 5 against 3
        /// gives 2). An argument that is not an AbsUnitInfo, null included, gives 0, so Equals
        /// reports it as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            AbsUnitInfo p = obj as AbsUnitInfo;
            if (p != null)
            {
                int i = Address - p.Address;
                if (i == 0)
                {
                    i = AttributeCode - p.AttributeCode;
                }
                return i;
            }
            else
            {
                return 0;
            }
        }
        public bool Equals(AbsUnitInfo other)
        {
            return CompareTo(other) == 0;
        }
    }
    public class OCInfo : AbsUnitInfo
    {
        /// <summary>OSユニット情報のリストを表します。</summary>
        public List<OSInfo> OSInfoList { get; set; }
        /// <summary>BCユニット情報のリストを表します。</summary>
        public List<BCInfo> BCInfoList { get; set; }
        /// <summary>ICユニット情報のリストを表します。</summary>
        public List<ICInfo> ICInfoList { get; set; }
        /// <summary>ICユニット情報のリストの内、1-PortのICのリストを表します。</summary>
        public IEnumerable<ICInfo> IC1PortList { get { return this.ICInfoList.Where(a => !a.Is2Port); } }
        /// <summary>ICユニット情報のリストの内、2-PortのICのリストを表します。</summary>
        public IEnumerable<ICInfo> IC2PortList { get { return this.ICInfoList.Where(a => a.Is2Port); } }
        /// <summary>OC情報に含まれる、システムユニットのアドレスの一覧を取得します。</summary>
        public IEnumerable<int> SystemUnitAddresses
        {
            get
            {
                // Union removes duplicates, so an address found in two lists appears once; the
                // OC's own address comes first, followed by the OS, BC and IC addresses.
                return new[] { Address }.Union(OSInfoList.Select(i => i.Address))
                                        .Union(BCInfoList.Select(i => i.Address))
                                        .Union(ICInfoList.Select(i => i.Address));
            }
        }
        #region OC情報のコンストラクタ
        /// <summary>パラメータのOCのOCアドレス・機器タイプでOCのネットワークインスタンスを作成します。</summary>
        /// <param name="address">OCアドレスを指定します。</param>
        /// <param name="attribute">機器タイプを指定します。</param>
        public OCInfo(int address, int attribute)
            : base(address, attribute)
        {
            // プロパティの初期化
            OSInfoList = new List<OSInfo>();
            BCInfoList = new List<BCInfo>();
            ICInfoList = new List<ICInfo>();
        }
        #endregion

        /// <summary>
        /// Reads lib.UnitAttributeInfo by each listed BC and IC address, keeping only the BCs whose
        /// attribute is IBranchController and the ICs whose attribute is UnitAttributeIC, sorted by
        /// address. With no such BC nothing is wired, and every IC keeps no BC, no branches and a
        /// 1-port reading.
        /// </summary>
        public void InitializeBcIcConnection(MainteToolNetLibrary lib)
        {
            IEnumerable<BCInfo> bcs = BCInfoList.Where(a => lib.UnitAttributeInfo[a.Address] is IBranchController)
                .OrderBy(a => a.Address)
                .Cast<BCInfo>();
            IEnumerable<ICInfo> ics = ICInfoList.Where(a => lib.UnitAttributeInfo[a.Address] is UnitAttributeIC)
                .OrderBy(a => a.Address)
                .Cast<ICInfo>();
            if (bcs.Any())
            {
                // BCアドレスが大きい方から順番に紐付ける
                foreach (BCInfo bc in bcs.Reverse())
                {
                    // The threshold is set before this BC's ICs are wired, because
                    // InitializeBcConnection adds the second port from Is2Port, which compares
                    // capacity with this threshold.
                    bc.QjThreshold = (int)((IBranchController)lib.UnitAttributeInfo[bc.Address]).QjThreshold;
                    // Working from the highest BC address down, each BC claims the remaining ICs
                    // whose address is at least its own minus 50. With BCs 52 and 102 and ICs 3,
                    // 55 and 60, BC 102 takes 55 and 60, then BC 52 takes 3.
                    foreach (ICInfo ic in ics.Where(i => bc.Address <= i.Address + 50))
                    {
                        UnitAttributeIC ic2 = lib.UnitAttributeInfo[ic.Address] as UnitAttributeIC;
                        // Capacity also feeds the 2-port check, so it is set before wiring.
                        ic.Capacity = (int)ic2.Capacity;
                        ic.InitializeBcConnection(bc, (int)ic2.BranchNo);
                    }
                    // Removes the ICs this BC just added to its list through
                    // InitializeBcConnection, so lower BCs cannot claim them again; the query
                    // stays lazy and is rebuilt on each pass.
                    ics = ics.Except(bc.ICInfoList);
                }
                // 接続先からこぼれたICは、一番小さいアドレスのBCにまとめて紐付ける
                foreach (ICInfo ic in ics)
                {
                    // An IC below every BC's range, such as IC 1 with lowest BC 52 (1 + 50 < 52),
                    // goes to the lowest-address BC, whose threshold the first loop has already
                    // set.
                    UnitAttributeIC ic2 = lib.UnitAttributeInfo[ic.Address] as UnitAttributeIC;
                    ic.Capacity = (int)ic2.Capacity;
                    ic.InitializeBcConnection(bcs.First(), (int)((UnitAttributeIC)lib.UnitAttributeInfo[ic.Address]).BranchNo);
                }
            }
        }
    }
    /// <annotation cref="MtCommonSpec.cs" name="OSネットワーク情報" />
    public class OSInfo : AbsUnitInfo
    {
        /// <summary>OSユニット情報のコンストラクタです。</summary>
        /// <param name="address">アドレス</param>
        /// <param name="attribute">機器情報</param>
        public OSInfo(int address, int attribute) : base(address, attribute) { }
    }
    /// <annotation cref="MtCommonSpec.cs" name="BCネットワーク情報" />
    public class BCInfo : AbsUnitInfo
    {
        /// <summary>IC情報リストを表します。</summary>
        public List<ICInfo> ICInfoList { get; set; }
        /// <summary>閾値[kW]を表します。</summary>
        public int QjThreshold { get; set; }
        /// <summary>BC情報のコンストラクタです。</summary>
        /// <param name="address">アドレスです。</param>
        /// <param name="attribute">機器情報です。</param>
        public BCInfo(int address, int attribute) : base(address, attribute) { ICInfoList = new List<ICInfo>(); }
    }
    /// <annotation cref="MtCommonSpec.cs" name="Branchネットワーク情報" />
    public class BranchPort : IComparable, IEquatable<BranchPort>
    {
        /// <summary>枝ポート番号を取得します。</summary>
        public int PortNo { get; private set; }
        /// <summary>Branchが繋がるBC情報を取得します。</summary>
        public BCInfo BC { get; private set; }
        /// <summary>BranchのIC情報を取得します。</summary>
        public ICInfo IC { get; private set; }
        public BranchPort(BCInfo bc, ICInfo ic, int no)
        {
            this.BC = bc;
            this.IC = ic;
            this.PortNo = no;
        }
        public override string ToString()
        {
            // Builds display text from tv strings with the BC address, then the IC address or a
            // separate tv text when IC is null, then the port number, each number formatted with
            // tv.ezb().
            return "" + tv.ewb() + this.BC.Address.ToString(tv.ezb()) + tv.ewc() + (this.IC == null ? tv.ewd() : this.IC.Address.ToString(tv.ezb())) + tv.ewe() + this.PortNo.ToString(tv.ezb());
        }
        /// <summary>
        /// Orders by BC address, then by IC address only when both sides have an IC, then by port
        /// number; BC must be non-null on both sides. A non-BranchPort argument gives 0, so Equals
        /// reports it as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            int i = 0;
            BranchPort p = obj as BranchPort;
            if (p != null)
            {
                i = this.BC.Address - p.BC.Address;
                if (i != 0) return i;
                if (this.IC != null && p.IC != null)
                {
                    i = this.IC.Address - p.IC.Address;
                    if (i != 0) return i;
                }
                i = this.PortNo - p.PortNo;
            }
            return i;
        }
        public bool Equals(BranchPort other)
        {
            return CompareTo(other) == 0;
        }
    }
    /// <annotation cref="MtCommonSpec.cs" name="ICネットワーク情報" />
    public class ICInfo : AbsUnitInfo
    {
        /// <summary>該当ICの「機器容量」の値（G50-ILモード）を取得します。</summary>
        public int Capacity { get; set; }
        /// <summary>接続先のBC情報を取得します。</summary>
        public BCInfo ConnectBCInfo { get; set; }
        /// <summary>IC-BC間の支管情報を取得します。</summary>
        public IEnumerable<BranchPort> BranchList { get; private set; }
        /// <summary>IC-BC間の支管情報から配管情報のリストを作成して取得します。</summary>
        public List<int> BranchNoList { get { return BranchList.Select(a => a.PortNo).ToList(); } }
        /// <summary>該当ICが2Portかを、機器容量と接続先BCの閾値から判定します。</summary>
        /// <returns>CICの機器情報が2PortならTrue、1PortならFalse</returns>
        public bool Is2Port { get { return ConnectBCInfo != null && this.Capacity > ConnectBCInfo.QjThreshold; } }
        /// <summary>IC-BC間の支管情報を作成します。</summary>
        /// <param name="bc">接続先のBC情報</param>
        /// <param name="branchNo">配管情報</param>
        public void InitializeBcConnection(BCInfo bc, int branchNo)
        {
            // Also appends this IC to the BC's own list, which InitializeBcIcConnection uses to
            // exclude claimed ICs; a null bc leaves an empty branch list.
            this.ConnectBCInfo = bc;
            var branches = new List<BranchPort>();
            if (this.ConnectBCInfo != null)
            {
                this.ConnectBCInfo.ICInfoList.Add(this);
                branches.Add(new BranchPort(this.ConnectBCInfo, this, branchNo));
                // Is2Port is a strict comparison: capacity 101 over threshold 100 gives ports
                // branchNo and branchNo + 1 (3 and 4 for branchNo 3), while capacity 100 gives
                // only the first port.
                if (Is2Port)
                {
                    branches.Add(new BranchPort(this.ConnectBCInfo, this, branchNo + 1));
                }
            }
            this.BranchList = branches;
        }
        /// <summary>コンストラクタ</summary>
        public ICInfo(int address, int attribute) : base(address, attribute)
        {
            // Until InitializeBcConnection runs, an IC has no BC and no branches, and it reads as
            // 1-port.
            ConnectBCInfo = null;
            BranchList = new List<BranchPort>();
        }
    }
}
