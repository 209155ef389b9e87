/*
 * Defines a conversion-table ID that picks one HB/HS unit by its 0-based index within an AD-led
 * group of containers. CreateSpecialItemTbl copies every HB record for indexes 0 and 1, with a
 * prefix on each label. FindMatchData sends index 0 on an AD container to another AD. In every
 * other case it finds the target BC/BS address, collects the AD and CU containers sorted by
 * address, cuts out the group that holds the target, and takes the entry at HbHsIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
	/// <summary>
	/// シーケンサ情報 機器状態（蓄熱HB1(サブ) ID） 変換表IDとなる
	/// </summary>
	public class ConvTableItemID_SC_HBHS : ConvTableItemID
	{
		int iu;
		public int HbHsIndex { get { return iu; } set { iu = value; } }

		public ConvTableItemID_SC_HBHS()
		{

		}

		public ConvTableItemID_SC_HBHS(int idx, string attr, int tblNo, int itemNo)
			: base(attr, tblNo, itemNo)
		{
			HbHsIndex = idx;
		}

		public static ConvTable CreateSpecialItemTbl()
		{
			var item = new Dictionary<ConvTableItemID, ConvTableItem>();
			const int hbhsMin = 0;
            const int hbhsMax = 1;
			for (int cnt = hbhsMin; cnt <= hbhsMax; cnt++)
			{
				foreach (var a in ConvTableManager.GetHbConvTable().Records)
				{
					var id = new ConvTableItemID_SC_HBHS(cnt, a.Attribute, a.ID.TableNo, a.ID.ItemNo);
					// Index 0 gets the prefix "HBHS#1", and index 1 gets "HBHS1" from the format
					// string.
					string num = cnt == 0 ? "HBHS#1" : string.Format("HBHS{0}", cnt);
					var newItem = new ConvTableItem(id, num + a.Label_Jp, num + a.Label_En);
					newItem.ApplyMask(a.CanUseAsLabel, a.CanUseAsCondition, a.ConvPattern_jp, a.ConvPattern_en);
					item[newItem.ID] = newItem;
				}
			}
			return new ConvTable(item);
		}

		public override OperationData FindMatchData(OperationDataContainer opeData)
		{
			// For index 0 on an AD container, the value comes from the first related AD at a
			// different address.
			if (opeData.AttributeCode == "AD" && HbHsIndex == 0)
			{
				return findFromOsAD(opeData);
			}

			int targetBcBsAddress;
			switch (opeData.AttributeCode)
			{
				case "AD":
					targetBcBsAddress = opeData.Address;
					break;
				case "CU":
					if (opeData.ConnectBcBsAddress.HasValue)
					{
						targetBcBsAddress = opeData.ConnectBcBsAddress.Value;
						break;
					}
					else
					{
						return null;
					}
				default:
					return null;
			}


			// The list includes the container itself, is deduplicated with opeDataAddressComparer
			// and is sorted by Address, so each AD comes before the CUs with higher addresses.
			var hbDataSet = opeData.RelationUnitDatas.Concat(new[] { opeData })
				.Where(x => x.AttributeCode == "AD" || x.AttributeCode == "CU")
                .Distinct(new opeDataAddressComparer())
				.OrderBy(x => x.Address).ToArray();

			var orderedHbDataSet = getOrderedHbDataSet(targetBcBsAddress, hbDataSet);

			// An index past the end of the group returns null instead of throwing.
			if (HbHsIndex >= orderedHbDataSet.Count())
			{
				return null;
			}

			return orderedHbDataSet.ElementAt(HbHsIndex)
				.OperationDataDictionary.Find(Attribute, TableNo, ItemNo);
		}

		OperationData findFromOsAD(OperationDataContainer opeData)
		{
			var osAd = opeData.RelationUnitDatas.FirstOrDefault(x => x.AttributeCode == "AD" && x.Address != opeData.Address);
			if (osAd == null)
			{
				return null;
			}
			return osAd.OperationDataDictionary.Find(Attribute, TableNo, ItemNo);
		}

		/// <summary>
		/// Each AD starts a new group, and the walk stops at an AD once the current group holds
		/// myAddress. For example, with AD 10, CU 11, CU 12, AD 20 and CU 21, a target of 11 gives
		/// [10, 11, 12] and a target of 20 gives [20, 21]. If no group holds the target, the last
		/// group is returned.
		/// </summary>
		IEnumerable<OperationDataContainer> getOrderedHbDataSet(int myAddress, IEnumerable<OperationDataContainer> target)
		{
			var ret = new List<OperationDataContainer>();
			foreach (var a in target)
			{
				if (a.AttributeCode == "AD")
				{
					if (ret.Any(x => x.Address == myAddress))
					{
						break;
					}
					else
					{
						ret.Clear();
					}
				}
				ret.Add(a);
			}
			return ret;
		}

		public override object Clone()
		{
			return new ConvTableItemID_SC_HBHS(HbHsIndex, Attribute, TableNo, ItemNo);
		}

		public override bool Equals(object obj)
		{
			var tar = obj as ConvTableItemID_SC_HBHS;
			if (tar == null)
			{
				return false;
			}
			return HbHsIndex == tar.HbHsIndex && IsSameOpeData(tar);
		}

		public override int GetHashCode()
		{
			return HbHsIndex.GetHashCode() ^ base.GetHashCode();
		}
	}
}
