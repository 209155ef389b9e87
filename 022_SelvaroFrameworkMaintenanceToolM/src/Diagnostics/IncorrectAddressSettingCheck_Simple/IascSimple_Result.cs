/*
 * Holds the group entries of a diagnosis result in a list that is re-sorted by GroupNo after every
 * change. AddGroup builds one group from an OC address, a group number and its IC addresses. Merge
 * appends groups from another source.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    using System.Collections.Generic;
    using System.Linq;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common;

    /// <summary>３）判定結果リスト(IASC計算結果)</summary>
    public class IascSimple_Result
    {
        #region クラス変数
        #endregion

        #region メンバ変数

        /// <summary>グループ情報リスト</summary>
        private List<IascSimple_GroupInfo> m_groupList = new List<IascSimple_GroupInfo>();

        #endregion

        #region プロパティ

        /// <summary>グループ情報リスト</summary>
        public IEnumerable<IascSimple_GroupInfo> GroupList
        {
            get { return m_groupList; }
        }

        #endregion

        #region コンストラクタ
        #endregion

        #region publicメソッド

        /// <summary>グループ情報リストをマージ</summary>
        public void Merge(IEnumerable<IascSimple_GroupInfo> other)
        {
            // マージ後はグループ番号順に整列
            m_groupList.AddRange(other);
            // OrderBy is stable, so groups with equal GroupNo keep their insertion order, and
            // duplicates are not merged. The sort builds a new list, so a GroupList reference
            // taken earlier keeps showing the old contents.
            m_groupList = m_groupList.OrderBy(a => a.GroupNo).ToList();
        }

        /// <summary>グループ情報を追加</summary>
        public IascSimple_GroupInfo AddGroup(int ocAddress, int groupNo, IEnumerable<int> icAddrList)
        {
            var group = new IascSimple_GroupInfo(ocAddress, groupNo);
            foreach (var addr in icAddrList)
            {
                group.AddUnit(addr);
            }
            m_groupList.Add(group);
            // Example: existing groups 3 and 1 plus a new group 2 become 1, 2, 3.
            m_groupList = m_groupList.OrderBy(a => a.GroupNo).ToList();

            return group;
        }

        #endregion

        #region privateメソッド

        #endregion

        #region protectedメソッド
        #endregion

        #region イベントハンドラ
        #endregion
    }
}
