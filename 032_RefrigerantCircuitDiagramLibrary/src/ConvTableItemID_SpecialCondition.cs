/*
 * An item ID defined by an eSpCondItems value. Setting SpecialItem also fills Attribute, TableNo
 * and ItemNo through the enum's extension methods. FindMatchData and GetOperationDataID hand the
 * work to a helper chosen by the item. Branch-number items go to ConvTableItem_BranchNo, and items
 * in a numeric enum range go to ConvTableItem_BcBsSv. Other items get no helper and return null.
 * Equals and GetHashCode use only SpecialItem, so the three derived fields do not affect identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 条件式付加情報
    /// </summary>
    public class ConvTableItemID_SpecialCondition : ConvTableItemID
    {
        private eSpCondItems spItem;
        /// <summary>
        /// 条件式項目
        /// </summary>
        public eSpCondItems SpecialItem
        {
            get { return spItem; }
            // The setter is the only place the three fields are derived; assigning them afterwards
            // does not change SpecialItem.
            set
            {
                spItem = value;
                Attribute = spItem.ToAttributeCode();
                TableNo = spItem.ToTableNo();
                ItemNo = spItem.ToItemNo();
            }
        }

        /// <summary>
        /// Leaves spItem at the enum's default and Attribute at the base constructor's empty
        /// string, so the three fields are not derived until SpecialItem is assigned.
        /// </summary>
        public ConvTableItemID_SpecialCondition()
        {
        }
        public ConvTableItemID_SpecialCondition(eSpCondItems item)
        {
            SpecialItem = item;
        }

        /// <summary>
        /// 特殊ユーザーアイテムマスタ作成
        /// </summary>
        /// <returns></returns>
        public static ConvTable CreateSpecialItemTbl()
        {
            Dictionary<ConvTableItemID, ConvTableItem> dic = new Dictionary<ConvTableItemID, ConvTableItem>();

            // Every enum value gets one table entry, except the two HBNM heat-source branch items
            // skipped below.
            foreach (var item in Enum.GetValues(typeof(eSpCondItems)).OfType<eSpCondItems>())
            {
                if (item == eSpCondItems.HBNM_Heatsource_BranchNo || item == eSpCondItems.HBNM_Heatsource2_BranchNo)
                {
                    continue;
                }

                var ConvItem = ConvTableItem.CreateConvTableItemSpecial(item);
                // Each entry is marked usable both as a label and as a condition, with 0 passed
                // for both conversion patterns.
                ConvItem.ApplyMask(true, true, 0, 0);
                dic[ConvItem.ID] = ConvItem;
            }

            return new ConvTable(dic);
        }

        /// <summary>
        /// 該当するデータを検索する
        /// </summary>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>該当するデータ</returns>
        public override OperationData FindMatchData(OperationDataContainer opeData)
        {
            // An item with no helper yields null instead of a search.
            IConvTableItemSc conv = MakeCheckConvTableItemSc();
            if (conv == null)
            {
                return null;
            }

            return conv.FindMatchData(this, opeData);
        }

        /// <summary>
        /// IDを取得した 
        /// </summary>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>ID</returns>
        public ConvTableItemID GetOperationDataID(OperationDataContainer opeData)
        {
            IConvTableItemSc conv = MakeCheckConvTableItemSc();
            if (conv == null)
            {
                return null;
            }

            return conv.GetOperationDataID(this, opeData);
        }

        /// <summary>
        /// 条件式項目に対応する変換方法を取得する
        /// </summary>
        /// <returns></returns>
        private IConvTableItemSc MakeCheckConvTableItemSc()
        {
            switch (SpecialItem)
            {
                case eSpCondItems.BC_Main_IcBranchNo:
                case eSpCondItems.FMBC_Main_IcBranchNo:
                case eSpCondItems.HBHS_Main_IcBranchNo:
                case eSpCondItems.HBNM_Heatsource_BranchNo:
                case eSpCondItems.HBNM_Heatsource2_BranchNo:
                case eSpCondItems.HM_ST1_BranchNo:
                case eSpCondItems.HM_ST2_BranchNo:
                case eSpCondItems.HBHS_VB3_1:
                case eSpCondItems.HBHS_TH31_1:
                    return new ConvTableItem_BranchNo();

                default:

                    // Compares underlying enum numbers, so the result depends on declaration
                    // order. It covers items after HBHS_Main_IcBranchNo up to and including
                    // BCBS_SVc_Max, other than the cases listed above.
                    if ((int)eSpCondItems.HBHS_Main_IcBranchNo < (int)SpecialItem && (int)SpecialItem <= (int)eSpCondItems.BCBS_SVc_Max)
                    {
                        return new ConvTableItem_BcBsSv();
                    }

                    return null;
            }
        }

        public override object Clone()
        {
            // Going through the constructor derives the three fields again from SpecialItem.
            return new ConvTableItemID_SpecialCondition(SpecialItem);
        }

        public override bool Equals(object obj)
        {
            ConvTableItemID_SpecialCondition target = obj as ConvTableItemID_SpecialCondition;
            if (target == null)
            {
                return false;
            }

            // Only SpecialItem is compared, so two IDs built from the same enum value are equal.
            return this.SpecialItem == target.SpecialItem;
        }

        public override int GetHashCode()
        {
            return this.SpecialItem.GetHashCode();
        }
    }
}
