/*
 * Adds an IC index to the item ID and resolves it to data on one of several 1-port IC units that
 * share a branch number. CreateSpecialItemTbl copies each record of the IC conversion table twice,
 * with index 1 and 2, and appends the IC number to both labels. FindMatchData reads the given
 * container's branch number and gathers ITEM_1PORTIC units with that branch number and the same
 * connected address. It keeps those at or above the container's address, sorts them by address and
 * picks one by IcIndex. It then returns the entry whose key has the same attribute, table and
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 1ポートIC主運転付加情報
    /// </summary>
    public class ConvTableItemID_SC_1PortIC : ConvTableItemID
    {
        /// <summary>
        /// IC番号(1,2)
        /// </summary>
        public int IcIndex { get; set; }

        public ConvTableItemID_SC_1PortIC() { }
        public ConvTableItemID_SC_1PortIC(int icIdx, string attr, int tblNo, int itemNo)
            : base(attr, tblNo, itemNo)
        {
            this.IcIndex = icIdx;
        }
        /// <summary>
        /// 特殊ユーザーアイテムマスタ作成
        /// </summary>
        /// <returns>特殊ユーザーアイテムマスタ作成</returns>
        public static ConvTable CreateSpecialItemTbl()
        {
            Dictionary<ConvTableItemID, ConvTableItem> dic = new Dictionary<ConvTableItemID, ConvTableItem>();

            // IcIndex takes part in Equals and GetHashCode, so the two copies of a record are
            // separate keys in dic.
            for (int i = 1; i <= 2; i++)
            {
                foreach (var item in ConvTableManager.GetIcConvTable().Records)
                {
                    ConvTableItemID_SC_1PortIC id = new ConvTableItemID_SC_1PortIC(i, item.Attribute, item.ID.TableNo, item.ID.ItemNo);
                    string icNoText = string.Format(Define.DefString.IC_No_Format, i);
                    ConvTableItem convItem = new ConvTableItem(id, item.Label_Jp + icNoText, item.Label_En + icNoText);
                    convItem.ApplyMask(item.CanUseAsLabel, item.CanUseAsCondition, item.ConvPattern_jp, item.ConvPattern_en);

                    // The indexer overwrites any earlier entry with the same ID instead of
                    // throwing on a duplicate.
                    dic[convItem.ID] = convItem;
                }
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
            var icBranchNo = ConvTableItem_BranchNo.getBranchNo(opeData);
            // A container without a readable branch-number entry cannot be matched, so nothing is
            // returned.
            if (!icBranchNo.HasValue)
            {
                return null;
            }


            // The container is concatenated so it can match itself, and Distinct by address
            // removes a second copy if it also appears among its related units.
            var findData = opeData.RelationUnitDatas.Concat(new[] { opeData })
                //1ポートIC運転データ抽出
                .Where(d => d.AttributeCode == Define.DefAttributeCode.ITEM_1PORTIC)
                //IC番号が同じ
                .Where(d => ConvTableItem_BranchNo.getBranchNo(d) == icBranchNo.Value)
                //接続先BCアドレスが同じ
                .Where(d => d.ConnectBcBsAddress == opeData.ConnectBcBsAddress)
                //自機以降のアドレスを、アドレスが若い順にソート
                .Where(d => d.Address >= opeData.Address)
                .Distinct(new opeDataAddressComparer())
                .OrderBy(d => d.Address)
                .ToArray();

            // IcIndex is used as a zero-based position. Example: with three matching units,
            // IcIndex 2 picks the third by address and IcIndex 3 returns null.
            if (IcIndex >= findData.Count())
            {
                return null;
            }


            // Stored keys are compared with IsSameOpeData, which ignores IcIndex, so a plain key
            // with the same three fields matches; no match leaves Value null.
            return findData[IcIndex].OperationDataDictionary.FirstOrDefault(kv => kv.Key.IsSameOpeData(this)).Value;
        }


        public override object Clone()
        {
            return new ConvTableItemID_SC_1PortIC(this.IcIndex, this.Attribute, this.TableNo, this.ItemNo);
        }
        public override bool Equals(object obj)
        {
            ConvTableItemID_SC_1PortIC target = obj as ConvTableItemID_SC_1PortIC;
            if (target == null)
            {
                return false;
            }

            // Two IDs are equal when both are of this type or derived from it and share IcIndex,
            // attribute, table and item.
            return this.IcIndex == target.IcIndex && this.IsSameOpeData(target);
        }

        public override int GetHashCode()
        {
            return this.IcIndex.GetHashCode() ^ base.GetHashCode();
        }
    }
}
