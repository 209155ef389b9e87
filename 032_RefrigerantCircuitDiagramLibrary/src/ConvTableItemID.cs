/*
 * Identifies an item in operating data by attribute code, table number and item number, and finds
 * that item's value in a data container. FindMatchData first chooses which container to search. It
 * uses the given container, or a related unit picked by the container's attribute code together
 * with this ID's Attribute. It then looks the ID up in that container's OperationDataDictionary.
 * Equals and GetHashCode use the three fields plus the exact runtime type, while IsSameOpeData
 * compares only the three fields. The static factories build the fixed IDs that mark branch-number
 * entries.
 */
using System;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 項目マスタID
    /// </summary>
    public class ConvTableItemID : ICloneable
    {
        /// <summary>
        /// 機種属性コード
        /// </summary>
        public string Attribute { get; set; }

        /// <summary>
        /// テーブル番号
        /// </summary>
        public int TableNo { get; set; }

        /// <summary>
        /// 項目番号
        /// </summary>
        public int ItemNo { get; set; }

        public ConvTableItemID()
        {
            // GetHashCode calls Attribute.GetHashCode directly, so a default-constructed ID still
            // has a non-null Attribute to hash and compare.
            this.Attribute = "";        //null検索防止
        }
        public ConvTableItemID(string attr, int tblNo, int itemNo)
        {
            this.Attribute = attr;
            this.TableNo = tblNo;
            this.ItemNo = itemNo;
        }

        /// <summary>
        /// 該当するデータを検索する
        /// </summary>
        /// <param name="opeData">検索対象の運転データ群</param>
        /// <returns>該当するデータ</returns>
        public virtual OperationData FindMatchData(OperationDataContainer opeData)
        {
            // The search stays on the given container unless its attribute code is one of the
            // cases below.
            var targetData = opeData;

            // This switch reads the container's attribute code, while the helper methods switch on
            // this ID's Attribute, so a redirect needs a match in both.
            switch (opeData.AttributeCode)
            {
                case Define.DefAttributeCode.LIPVALVE: // 膨張弁はBC機の情報を参照(St1,FMは自機情報)
                    targetData = ByNMFindBC(opeData);
                    break;
                case Define.DefAttributeCode.MainFan:
                case Define.DefAttributeCode.ITEM_1PORTIC:
                case Define.DefAttributeCode.ITEM_FLOWCTRL:
                case Define.DefAttributeCode.RefSelector1:
                case Define.DefAttributeCode.RefSelector2:
                    targetData = BySvFindBc(opeData); //SV機から対応するBCを検索（各項目はSV機に定義されているけど、統合制御設定はBC機に定義）
                    break;
            }

            // A redirect that found no related unit leaves targetData null, and the result is then
            // null instead of an exception.
            return targetData?.OperationDataDictionary.Find(this);
        }

        /// <summary>
        ///  NM機の場合、BC機の情報を参照（St1の絞り量は2分岐分）
        /// </summary>
        /// <param name="opeData"></param>
        /// <returns></returns>
        private OperationDataContainer ByNMFindBC(OperationDataContainer opeData)
        {
            // With an SH-attribute ID, the first related unit with code SC is searched. With SC or
            // LIPVALVE IDs, the search goes to the related unit at ConnectBcBsAddress. With
            // ITEM_1PORTIC IDs, it goes to the first related unit with code SH. Any other ID
            // attribute keeps the given container.
            switch (this.Attribute)
            {
                case Define.DefAttributeCode.SH: //BC機接続数値取得用

                    return opeData.RelationUnitDatas.FirstOrDefault(d => d.AttributeCode == Define.DefAttributeCode.SC);

                case Define.DefAttributeCode.SC: // BC機絞り量
                case Define.DefAttributeCode.LIPVALVE:

                    // With no connected address set there is no unit to move to, so the
                    // container's own data is searched.
                    if (!opeData.ConnectBcBsAddress.HasValue)
                    {
                        return opeData;
                    }

                    // If no related unit has the connected address, this yields null and
                    // FindMatchData returns null.
                    return opeData.RelationUnitDatas.FirstOrDefault(d => d.Address == opeData.ConnectBcBsAddress.Value);

                case Define.DefAttributeCode.ITEM_1PORTIC: //SV機接続数値取得用

                    return opeData.RelationUnitDatas.FirstOrDefault(d => d.AttributeCode == Define.DefAttributeCode.SH);
            }

            return opeData;
        }

        /// <summary>
        /// SV/フロー機の場合、BC機の情報を参照
        /// </summary>
        /// <param name="opeData"></param>
        /// <returns></returns>
        private OperationDataContainer BySvFindBc(OperationDataContainer opeData)
        {
            // Only MainFan and ITEM_FLOWCTRL IDs move to the first related unit with code SCFLOW;
            // IDs with any other attribute keep the given container.
            switch (this.Attribute)
            {
                case Define.DefAttributeCode.MainFan: //SV/フロー機のファンデータはBC機のアイテム参照するので
                case Define.DefAttributeCode.ITEM_FLOWCTRL:

                    return opeData.RelationUnitDatas.FirstOrDefault(d => d.AttributeCode == Define.DefAttributeCode.SCFLOW);
            }

            return opeData;
        }


        public virtual object Clone()
        {
            // Builds a base-class instance; subclasses override Clone so their extra fields are
            // copied too.
            return new ConvTableItemID(this.Attribute, this.TableNo, this.ItemNo);
        }

        /// <summary>
        /// 機種属性とテーブルNOと項目NO以外は、Anyで検索
        /// HBHS⇒機種別
        /// HBNM⇒BC/Sub接続番号
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool IsSameOpeData(object obj)
        {
            // Accepts any subclass and ignores its extra fields, so a subclass ID can match a
            // plain key that has the same attribute, table and item.
            ConvTableItemID target = obj as ConvTableItemID;
            if (target == null)
            {
                return false;
            }

            return this.Attribute == target.Attribute
                && this.TableNo == target.TableNo
                && this.ItemNo == target.ItemNo;
        }

        public override bool Equals(object obj)
        {
            ConvTableItemID target = obj as ConvTableItemID;
            if (target == null)
            {
                return false;
            }

            // The exact-type check makes a base ID and a subclass ID with the same three fields
            // unequal, which keeps them apart as dictionary keys.
            if (!obj.GetType().Equals(this.GetType()))
            {
                return false;
            }

            return this.Attribute == target.Attribute
                && this.TableNo == target.TableNo
                && this.ItemNo == target.ItemNo;
        }

        public override int GetHashCode()
        {
            // XOR of the three field hashes; IDs that Equals treats as equal share all three
            // fields and so get the same hash.
            return this.Attribute.GetHashCode()
                ^ this.TableNo.GetHashCode()
                ^ this.ItemNo.GetHashCode();
        }

        /// <summary>
        /// BC/SVの分岐No計算に利用するIDか判定する
        /// </summary>
        /// <returns></returns>
        public bool IsIcBranchNo()
        {
            // True for (SH, 1, 18) or (ITEM_1PORTIC, 1, 18) whatever the runtime type;
            // ConvTableItem_BranchNo.getBranchNo uses it to locate the branch-number entry.
            return IsSameOpeData(MakeID_SH_SC()) || IsSameOpeData(MakeID_LifeTime());
        }

        /// <summary>
        /// BC,SV区分に対応する分岐No用IDを作成
        /// </summary>
        /// <param name="tableAttributeName"></param>
        /// <returns></returns>
        public static ConvTableItemID MakeID_BranchNo(string tableAttributeName)
        {
            // Example: BCBS or HBC_HBS gives (ITEM_1PORTIC, 1, 18), and any other name gives (SH,
            // 1, 18).
            switch (tableAttributeName)
            {
                case Define.DefAttributeCode.BCBS:
                case Define.DefAttributeCode.HBC_HBS:
                    return MakeID_LifeTime();

                default:
                    return MakeID_SH_SC();
            }
        }

        /// <summary>
        /// BSC or BSH ID作成
        /// </summary>
        /// <returns></returns>
        private static ConvTableItemID MakeID_SH_SC()
        {
            return new ConvTableItemID(Define.DefAttributeCode.SH, 1, 18);
        }

        /// <summary>
        /// Life Time ID作成
        /// </summary>
        /// <returns></returns>
        private static ConvTableItemID MakeID_LifeTime()
        {
            return new ConvTableItemID(Define.DefAttributeCode.ITEM_1PORTIC, 1, 18);
        }
        /// <summary>
        /// SH ID作成
        /// </summary>
        /// <returns></returns>
        public static ConvTableItemID MakeID_SH()
        {
            return new ConvTableItemID(Define.DefAttributeCode.SH, 1, 6);
        }
        /// <summary>
        /// SC ID作成
        /// </summary>
        /// <returns></returns>
        public static ConvTableItemID MakeID_SC()
        {
            return new ConvTableItemID(Define.DefAttributeCode.SC, 1, 7);
        }


        public override string ToString()
        {
            // The format string receives Attribute, TableNo and ItemNo as arguments 0, 1 and 2.
            return string.Format(Define.DefString.ItemID_ToString, Attribute, TableNo, ItemNo);
        }
    }
}
