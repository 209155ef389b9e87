using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary> 検査対象グループ情報 </summary>
    public class IascSimple_GroupInfo
    {
        #region c.

        /// <summary> 対象OCのアドレス </summary>
        public int OcAddress { get; private set; }

        /// <summary> グループ番号 </summary>
        public int GroupNo { get; private set; }

        /// <summary> 登録済み室内機アドレスのコレクション </summary>
        public IEnumerable<int> GroupUnitAddresses
        {
            // Callers get the live list, not a copy, so a later AddUnit shows up in any sequence
            // they hold; enumerating it while AddUnit runs throws.
            get { return m_groupUnits; }
        }
        /// <summary>
        /// Kept in ascending order by AddUnit; duplicates are not rejected.
        /// </summary>
        private List<int> m_groupUnits = new List<int>();

        /// <summary> 室外機が通信エラーを起こしているかどうか </summary>
        public bool IsOcError { get; set; }

        /// <summary> 検査結果 </summary>
        public eGroupResult Result { get; set; }

        /// <summary> コンストラクタ </summary>
        /// <param name="ocAddress"> 室外機アドレス </param>
        /// <param name="groupNo"> グループ番号 </param>
        public IascSimple_GroupInfo(int ocAddress, int groupNo)
        {
            OcAddress = ocAddress;
            GroupNo = groupNo;
            IsOcError = false;
            // A new group starts with no OC error and no result until the check sets them.
            Result = eGroupResult._None;
        }

        /// <summary> このグループに属している室内機のアドレスを登録する </summary>
        /// <param name="address"> 追加する室内機アドレス </param>
        public void AddUnit(int address)
        {
            m_groupUnits.Add(address);
            // Re-sorting after every add keeps the units ascending, e.g. adding 5, 2, 9 yields 2,
            // 5, 9.
            m_groupUnits.Sort();
        }

        #endregion
    }
}
