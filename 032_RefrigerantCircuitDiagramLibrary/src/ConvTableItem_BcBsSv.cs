/*
 * Resolves a special-condition ID to data on one of the BC or SV units around a container. The
 * ID's SpecialItem selects a zero-based position. Units with code BC or SV, taken from the related
 * units plus the container itself, are deduplicated by address and sorted by ascending address.
 * The unit at the chosen position is then searched for a key with the ID's attribute, table and
 * item.
 */
using System;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// BC_SV台数計算用コンバートテーブル項目
    /// </summary>
    public class ConvTableItem_BcBsSv : IConvTableItemSc
    {

        /// <summary>
        /// 該当するデータを検索する
        /// </summary>
        /// <param name="id">検索元となる条件式付加情報</param>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>該当するデータ</returns>
        public OperationData FindMatchData(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData)
        {

            // The position comes only from the SpecialItem range, not from the container.
            int branchNo = getIdx(id);

            OperationDataContainer[] findData = opeData.RelationUnitDatas.Concat(new[] { opeData })
                .Where(d => d.AttributeCode == Define.DefAttributeCode.BC || d.AttributeCode == Define.DefAttributeCode.SV)
                .Distinct(new opeDataAddressComparer())
                .OrderBy(d => d.Address)
                .ToArray();

            // Fewer BC or SV units than the position needs gives no match.
            if (branchNo >= findData.Count())
            {
                return null;
            }

            // The three fields are compared directly, so a stored key matches whatever its runtime
            // type; no match leaves Value null.
            return findData[branchNo].OperationDataDictionary.FirstOrDefault(a => a.Key.Attribute == id.Attribute
                                                                               && a.Key.TableNo == id.TableNo
                                                                               && a.Key.ItemNo == id.ItemNo)
                                                                               .Value;
        }
        private static int getIdx(ConvTableItemID_SpecialCondition a)
        {
            // The thresholds are checked in ascending order, so the first bound that is not
            // exceeded decides. Example: an item above BCBS_SV1_Max but at or below BCBS_SV2_Max
            // returns 1, which selects the second unit by address.
            if (a.SpecialItem <= eSpCondItems.BCBS_SV1_Max) { return 0; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV2_Max) { return 1; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV3_Max) { return 2; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV4_Max) { return 3; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV5_Max) { return 4; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV6_Max) { return 5; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV7_Max) { return 6; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV8_Max) { return 7; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SV9_Max) { return 8; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SVa_Max) { return 9; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SVb_Max) { return 10; }
            if (a.SpecialItem <= eSpCondItems.BCBS_SVc_Max) { return 11; }
            // Items beyond BCBS_SVc_Max map to position 0.
            return 0;
        }
        /// <summary>
        /// IDを取得した
        /// </summary>
        /// <param name="id">検索元となる条件式付加情報</param>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>ID</returns>
        public ConvTableItemID GetOperationDataID(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData)
        {
            // opeData is not used; the plain ID is rebuilt from SpecialItem alone.
            return new ConvTableItemID(id.SpecialItem.ToAttributeCode(), id.SpecialItem.ToTableNo(), id.SpecialItem.ToItemNo());
        }

    }
}
