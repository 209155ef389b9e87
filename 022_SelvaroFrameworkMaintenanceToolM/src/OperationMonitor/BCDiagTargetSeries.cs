/*
 * Groups the outdoor, branch-controller and indoor units of one diagnosis target system under the
 * outdoor unit's address. UnitList merges the three lists on demand.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動診断対象系統
    /// </summary>
    public class BCDiagTargetSeries
    {
        /// <summary>室外ユニットアドレス</summary>
        public int ParentUnitAddress;

        /// <summary>系統切替ユニットアドレス</summary>
        public int SystemBCAddress;

        /// <summary>室外系統</summary>
        public List<Units> OCList;

        /// <summary>系統切替系統</summary>
        public List<Units> BCList;

        /// <summary>室内系統</summary>
        public List<Units> ICList;

        /// <summary>室外・系統切替・室内系統の全ユニット</summary>
        public List<Units> UnitList
        {
            get
            {
                // A new list is built on every read, in the order OC, then BC, then IC, so adding
                // to or removing from the result does not change the three source lists.
                List<Units> nRetList = new List<Units>();
                nRetList.AddRange(OCList);
                nRetList.AddRange(BCList);
                nRetList.AddRange(ICList);
                return nRetList;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parentUnitAddress">室外ユニットアドレス</param>
        public BCDiagTargetSeries(int parentUnitAddress)
        {
            ParentUnitAddress = parentUnitAddress;

            // All three lists start empty so UnitList works before anything is added.
            // SystemBCAddress is not set here and stays 0 until assigned.
            OCList = new List<Units>();
            BCList = new List<Units>();
            ICList = new List<Units>();
        }
    }
}
