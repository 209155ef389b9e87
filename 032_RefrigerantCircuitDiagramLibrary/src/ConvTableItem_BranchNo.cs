/*
 * Resolves branch-number special conditions to a concrete item in the data of the unit a container
 * connects to. getBranchNo reads the container's branch number from its branch-number entry,
 * mapping 0 to 16. GetOperationDataID turns SpecialItem and that number into an item number in the
 * item's table. FindMatchData looks the resulting ID up in the related unit whose address equals
 * the container's ConnectBcBsAddress.
 */
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// IC分岐No用コンバートテーブル項目
    /// </summary>
    public class ConvTableItem_BranchNo : IConvTableItemSc
    {
        /// <summary>
        /// 該当するデータを検索する
        /// </summary>
        /// <param name="id">検索元となる条件式付加情報</param>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>該当するデータ</returns>
        public OperationData FindMatchData(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData)
        {
            var connectedBcBsAddress = opeData.ConnectBcBsAddress;

            // Without a connected address there is no unit to search, so nothing matches.
            if (!connectedBcBsAddress.HasValue)
            {
                return null;
            }

            // A null ID means the branch number was missing or unreadable, or the item or number
            // could not be mapped.
            var convId = GetOperationDataID(id, opeData);
            if (convId == null)
            {
                return null;
            }


            // The lookup runs in the connected unit's data, not in the container's own.
            return opeData.RelationUnitDatas.First(d => d.Address == connectedBcBsAddress.Value)
                .OperationDataDictionary.Find(convId);
        }

        /// <summary>
        /// IDを取得した
        /// </summary>
        /// <param name="id">検索元となる条件式付加情報</param>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>ID</returns>
        public ConvTableItemID GetOperationDataID(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData)
        {
            // The branch number always comes from the container passed in.
            var branchNo = getBranchNo(opeData);
            if (!branchNo.HasValue)
            {
                return null;
            }

            return GetOperationDataID(id, branchNo.Value);
        }
        /// <summary>
        /// IDを取得した
        /// </summary>
        /// <param name="id">検索元となる条件式付加情報</param>
        /// <param name="branchNo">分岐No</param>
        /// <returns>ID</returns>
        public ConvTableItemID GetOperationDataID(ConvTableItemID_SpecialCondition id, int branchNo)
        {
            // These items point one branch further. Example: branch number 3 becomes 4, and 16
            // becomes 17, which the next check rejects.
            if (id.SpecialItem == eSpCondItems.BC_Main_IcBranchNo
             || id.SpecialItem == eSpCondItems.FMBC_Main_IcBranchNo
             || id.SpecialItem == eSpCondItems.HBHS_Main_IcBranchNo
             || id.SpecialItem == eSpCondItems.HBHS_VB3_1
             || id.SpecialItem == eSpCondItems.HBHS_TH31_1)
            {
                branchNo += 1; // eSpCondItems.BC_Main_IcBranchNo等はBC,SV機を指定し、そのBC,SV機に接続されているBC,SV機が変換対象
            }

            // Branch numbers run from 1 to 16, so anything higher has no item.
            if (branchNo > 16)
            {
                return null;
            }

            // The item number starts as the branch number, and the offsets below are added per
            // item.
            int wkTblItemNo = branchNo;
            //運転データ場合は他のデータより性質が特殊なので、コンバートテーブルの項目マスタを参照しない
            switch (id.SpecialItem)
            {
                case eSpCondItems.BCBS_SVa:
                case eSpCondItems.BCBS_SVa_1:
                    // Example: BCBS_SVa with branch number 2 gives item 34; SVb and SVc add 48 and
                    // 64 in the same way.
                    wkTblItemNo = (wkTblItemNo + 32);
                    break;

                case eSpCondItems.BCBS_SVb:
                case eSpCondItems.BCBS_SVb_1:
                    wkTblItemNo = (wkTblItemNo + 48);
                    break;

                case eSpCondItems.BCBS_SVc:
                case eSpCondItems.BCBS_SVc_1:
                    wkTblItemNo = (wkTblItemNo + 64);
                    break;

                default:

                    if (id.SpecialItem == eSpCondItems.HM_ST1_BranchNo
                     || id.SpecialItem == eSpCondItems.HM_ST2_BranchNo)
                    {
                        // Example: HM_ST1_BranchNo with branch number 5 gives item 45.
                        wkTblItemNo += 40;
                    }
                    else if (id.SpecialItem == eSpCondItems.HBNM_Heatsource_BranchNo
                     || id.SpecialItem == eSpCondItems.HBNM_Heatsource2_BranchNo)
                    {
                        // The else operand is -8 + 27, which is 19. Example: branch number 3 gives
                        // item 9, and branch number 10 gives item 29.
                        wkTblItemNo += (wkTblItemNo <= 8) ? 6 : -8 + 27;
                    }
                    else if (id.SpecialItem == eSpCondItems.BC_Main_IcBranchNo
                     || id.SpecialItem == eSpCondItems.FMBC_Main_IcBranchNo
                     || id.SpecialItem == eSpCondItems.HBHS_Main_IcBranchNo
                     || id.SpecialItem == eSpCondItems.HBHS_VB3_1
                     || id.SpecialItem == eSpCondItems.HBHS_TH31_1)
                    {
                        // The offset branch number above is used as the item number as is.
                    }
                    else
                    {
                        // Any other item has no mapping and yields null.
                        return null; //本来は存在しないはず
                    }

                    break;
            }

            // Attribute and table come from SpecialItem; only the item number is computed.
            return new ConvTableItemID(id.SpecialItem.ToAttributeCode(), id.SpecialItem.ToTableNo(), wkTblItemNo);
        }

        /// <summary>
        /// 分岐Numを取得する
        /// </summary>
        /// <param name="opeData"></param>
        /// <returns></returns>
        public static int? getBranchNo(OperationDataContainer opeData)
        {
            // The first entry whose key is (SH, 1, 18) or (ITEM_1PORTIC, 1, 18) is used. With
            // none, the default pair's Value is null.
            var icBranchNo = opeData.OperationDataDictionary
                .Where(kv => kv.Key.IsIcBranchNo())
                .FirstOrDefault().Value; //分岐No用の項目を取得

            if (icBranchNo == null)
            {
                return null;
            }

            int branchNo;
            // A stored value that is not an integer string gives no branch number.
            if (!int.TryParse(icBranchNo.Value_Inner, out branchNo))
            {
                return null;
            }

            // A stored 0 is read as branch 16, so callers see numbers 1 to 16.
            if (branchNo == 0)
            {
                branchNo = 16;
            }

            return branchNo;
        }
    }
}
