using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IC_LEVFaultDiagnostics
{
    /// <summary>
    /// 室内機運転グループの診断対象情報クラス
    /// </summary>
    public class indoorGroupInfo
    {
        /// <summary>
        /// 室内機のグループ番号を取得
        /// </summary>
        /// <remarks>
        /// 　1～64：DC/OC内のLEV制御グループ番号。
        /// 999：診断対象グループの集約分。
        /// </remarks>
        public int GroupNo { get; private set; }

        /// <summary>
        /// 以下が格納されているコレクションを取得
        /// 　室内機の情報（UnitAttribute)
        /// 　室内機が属する室外機の情報（UnitAttributeOC）
        /// </summary>
        public IEnumerable<indoorInfo> TargetIndoors { get;  private set; }

        /// <summary>
        /// 診断エラー状態がeDiagErrorStatusIndoor.Noneであるものを取得。
        /// </summary>
        public IEnumerable<indoorInfo> TargetIndoorsErrorStatusNone
        {
            // Re-evaluated on every read, so units whose ErrorStatus changes after construction
            // drop out of this set and of GroupTotalQj at once.
            get { return TargetIndoors.Where(a => a.ErrorStatus == eDiagErrorStatusIndoor.None); }
        }

        /// <summary>
        /// 診断グループを取得または設定
        /// </summary>
        public eDiagGroup DiagGroup { get; set; }

        /// <summary>
        /// 診断エラーのない室内機の容量の合計を取得
        /// </summary>
        /// <remarks>
        /// 容量が999（データなし）の室内機は合計に含めない。
        /// </remarks>
        public int GroupTotalQj 
        {
            // Units with an error are skipped first, then a capacity of 999 is left out; for units
            // at 40, 56 and 999 the total is 96. With no units left the sum is 0.
            get { return TargetIndoorsErrorStatusNone.Select(a => (a.Me as IOperationStatus).Capacity).Where(a => a != 999).Sum(); }
        }

        /// <summary>
        /// G番を直接取得できる処理がないので、引数で受け取るようにした
        /// </summary>
        /// <param name="gNo"></param>
        /// <param name="targetIcs"></param>
        public indoorGroupInfo(int gNo, IEnumerable<indoorInfo> targetIcs)
        {
            // The group number is stored as given and is not checked against the 1 to 64 range or
            // the aggregate value 999.
            this.GroupNo = gNo;
            // The collection is kept by reference, so a lazy query passed in is evaluated again on
            // each enumeration.
            this.TargetIndoors = targetIcs;
            // Every group starts as Unexecuted until the group judgement assigns it.
            this.DiagGroup = eDiagGroup.Unexecuted;
        }
    }

    /// <summary>
    /// 室内機の情報クラス
    /// </summary>
    public class indoorInfo
    {
        /// <summary>
        /// 室内機の情報を取得
        /// </summary>
        public UnitAttribute Me { get; private set; }

        /// <summary>
        /// 室内機が属するDC/OCの情報を取得
        /// </summary>
        public UnitAttributeOC OC { get; private set; }

        /// <summary>
        /// 室内機の診断情報を取得
        /// </summary>
        public Diagnosis Diagnosis { get; private set; }

        /// <summary>
        /// 診断エラー状態を取得または設定
        /// </summary>
        public eDiagErrorStatusIndoor ErrorStatus { get; set; }

        /// <summary>
        /// 診断開始前に退避した室内機の運転状態を取得または設定
        /// </summary>
        public DriveDataStore SavedDriveData { get; set; }

        /// <summary>
        /// 診断終了後に保存した運転状態が正常に復元されたか
        /// </summary>
        public bool? RestoreResult { get; set; }

        /// <summary>
        /// ICの情報・室内機が属する室外機の情報から、室内機の情報クラスのインスタンスを作成する
        /// </summary>
        /// <param name="oc"></param>
        /// <param name="ic"></param>
        public indoorInfo(UnitAttributeOC oc, UnitAttribute ic)
        {
            this.OC = oc;
            this.Me = ic;
            this.Diagnosis = new Diagnosis();
            // Both lock results start as Unknown, so a unit that is never diagnosed can be told
            // apart from one judged free of faults.
            this.Diagnosis.HasOpenLockMalfunction = eDiaglock.Unknown;
            this.Diagnosis.HasCloseLockMalfunction = eDiaglock.Unknown;
            // Units start with no error; the operation monitor check and later steps set an error
            // status on failing units.
            this.ErrorStatus = eDiagErrorStatusIndoor.None;
        }
    }

    /// <summary>
    /// 室内機の診断情報のクラス
    /// </summary>
    public class Diagnosis
    {
        /// <summary>
        /// 開弁不良有無
        /// </summary>
        public eDiaglock HasOpenLockMalfunction { get; set; }

        /// <summary>
        /// 閉弁不良有無
        /// </summary>
        public eDiaglock HasCloseLockMalfunction { get; set; }
    }
}
