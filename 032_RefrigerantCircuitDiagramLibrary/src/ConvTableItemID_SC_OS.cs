/*
 * Defines a conversion-table ID that picks an outdoor unit's CU container by its 1-based OsIndex.
 * CreateSpecialItemTbl copies every OC record for OS1 and OS2, with "OS1" or "OS2" on the front of
 * each label. FindMatchData gathers the CU containers, including the caller's own, then
 * deduplicates them and sorts them by address. It picks the entry at OsIndex - 1 and returns the
 * value whose key matches this ID's attribute, table and item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// シーケンサ情報 機器状態（油分離器(室外機）ID） 変換表IDとなる
	/// </summary>
	public class ConvTableItemID_SC_OS : ConvTableItemID
	{
		int ip;
        /// <summary>
        /// 機器状態テーブル内の動作参照アドレスから求めるが、ここではそもそもインデックスである。
        /// 1-size
        /// </summary>
        public int OsIndex { get { return ip; } set { ip = value; } }

		public ConvTableItemID_SC_OS()
		{

		}

		public ConvTableItemID_SC_OS(int osIdx, string attr, int tblNo, int itemNo)
			: base(attr, tblNo, itemNo)
		{
			OsIndex = osIdx;
		}

		public static ConvTable CreateSpecialItemTbl()
		{
			Dictionary<ConvTableItemID, ConvTableItem> item = new Dictionary<ConvTableItemID, ConvTableItem>();
			const int osMin = 1;
            const int osMax = 2;
			for (int cnt = osMin; cnt <= osMax; cnt++)
			{
				foreach (var a in ConvTableManager.GetOcConvTable().Records)
				{
					var id = new ConvTableItemID_SC_OS(cnt, a.Attribute, a.ID.TableNo, a.ID.ItemNo);
					string num = string.Format("OS{0}", cnt);
					var newItem = new ConvTableItem(id, num + a.Label_Jp, num + a.Label_En);
					newItem.ApplyMask(a.CanUseAsLabel, a.CanUseAsCondition, a.ConvPattern_jp, a.ConvPattern_en);
					item[newItem.ID] = newItem;
				}
			}
			return new ConvTable(item);
		}

        public override OperationData FindMatchData(OperationDataContainer opeData)
		{
			var osDataSet = opeData.RelationUnitDatas.Concat(new[] { opeData })
				.Where(x => x.AttributeCode == "CU")
                .Distinct(new opeDataAddressComparer())
				.OrderBy(x => x.Address).ToArray();
			// OsIndex is 1-based, so OsIndex 2 selects the CU with the second-lowest address.
			int targetIdx = OsIndex - 1;
			if (targetIdx >= osDataSet.Count())
			{
				return null;
			}
			// If no key matches, FirstOrDefault yields a default pair, so the method returns null.
			return osDataSet[targetIdx].OperationDataDictionary
				.FirstOrDefault(tmp => tmp.Key.IsSameOpeData(this)).Value;
		}

        public override object Clone()
        {
			return new ConvTableItemID_SC_OS(OsIndex, Attribute, TableNo, ItemNo);
        }

		public override bool Equals(object obj)
		{
			var tar = obj as ConvTableItemID_SC_OS;
			if (tar == null)
			{
				return false;
			}
			return OsIndex == tar.OsIndex && IsSameOpeData(tar);
		}

		public override int GetHashCode()
		{
			// Combines OsIndex with the base hash, matching Equals, which requires an equal
			// OsIndex as well as the same operation data.
			return OsIndex.GetHashCode() ^ base.GetHashCode();
		}
	}
}
