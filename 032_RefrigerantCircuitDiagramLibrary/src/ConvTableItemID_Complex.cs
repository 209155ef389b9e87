/*
 * Defines a conversion-table ID that carries an operator and is judged through a predicate instead
 * of a single looked-up value. CreateSpecialItemTbl builds its table from each IC/HVRF record,
 * labelled "(Max)" under ALL, plus the HB record for table 1, item 36, labelled 予約 under NoUse.
 * FindMatchData is not supported, so callers use Judge. Judge sends IC and RF containers to
 * JudgeForIC, which either applies the predicate to related CU values or builds a range-width
 * value and passes it to the predicate. Equals and GetHashCode include Operator, so the same
 * attribute, table and item under different operators are separate dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// シーケンサ情報 機器状態（最小動作容量率(HV/RF)）、（最大動作容量率(HV/RF)）
    /// シーケンサ情報 機器状態（最小動作容量率(HB)）変換表IDとなる
    /// ※表示しないので変換そのものは行わないが、存在しないものは色塗りなしにしたいので
    /// </summary>
    public class ConvTableItemID_Complex : ConvTableItemID
    {
        /// <summary>
        /// Only ALL has its own branch in judgeComplexCondition, and NoUse reaches the default
        /// branch, which behaves the same way.
        /// </summary>
        public enum eOperators
        {
            NoUse = 0,
            ALL = 1,
        }
        eOperators ir;

        public eOperators Operator { get { return ir; } set { ir = value; } }

        public ConvTableItemID_Complex()
        {

        }

        public ConvTableItemID_Complex(eOperators ope, string attr, int tblNo, int itemNo)
            : base(attr, tblNo, itemNo)
        {
            Operator = ope;
        }

        public static ConvTable CreateSpecialItemTbl()
        {
            var item = new Dictionary<ConvTableItemID, ConvTableItem>();
            foreach (var a in ConvTableManager.GetIcHvrfConvTable().Records)
            {
                var id = new ConvTableItemID_Complex(eOperators.ALL, a.Attribute, a.ID.TableNo, a.ID.ItemNo);
                // Assigning by key means a later record with an equal ID replaces the earlier
                // entry.
                item[id] = new ConvTableItem(id, a.Label_Jp + "(Max)", a.Label_En + "(Max)");
                item[id].ApplyMask(a.CanUseAsLabel, a.CanUseAsCondition, a.ConvPattern_jp, a.ConvPattern_en);
            }
            {
                var a = ConvTableManager.GetHbConvTable().Records.FirstOrDefault(x => x.ID.TableNo == 1 && x.ID.ItemNo == 36);
                // If the HB table has no table 1, item 36 record, the result holds only the HVRF
                // entries.
                if (a != null)
                {
                    var id = new ConvTableItemID_Complex(eOperators.NoUse, a.Attribute, a.ID.TableNo, a.ID.ItemNo);
                    item[id] = new ConvTableItem(id, "予約", "予約");
                    item[id].ApplyMask(a.CanUseAsLabel, a.CanUseAsCondition, a.ConvPattern_jp, a.ConvPattern_en);
                }
                return new ConvTable(item);
            }
        }

        public override OperationData FindMatchData(OperationDataContainer opeData)
        {
            throw new NotSupportedException();
        }

        public virtual bool Judge(OperationDataContainer opeData, Func<OperationData, bool> method)
        {
            // Only IC and RF containers are judged, and every other attribute code returns false.
            switch (opeData.AttributeCode)
            {
                case "IC":
                case "RF":
                    return JudgeForIC(opeData, method);
                default:
                    return false;
            }
        }

        bool JudgeForIC(OperationDataContainer a, Func<OperationData, bool> method)
        {
            var myAddress = a.Address;
            if (Attribute == "AD")
            {
                // The query collects this ID's value from every related CU unit connected to this
                // container's address. If there is no such unit, All returns true.
                var query = a.RelationUnitDatas.Where(x => x.AttributeCode == "CU").Where(x => x.ConnectBcBsAddress == myAddress).Select(x => x.OperationDataDictionary.Find(Attribute, TableNo, ItemNo));
                return judgeComplexCondition(query, method);
            }
            else if (Attribute == "IC")
            {
                // The container's own value is treated as the maximum, and the same item from the
                // first related IC at another address as the minimum. For example, 80 and 30 give
                // 50, which is passed as both the inner and the displayed value.
                var myData = a.OperationDataDictionary.Find(Attribute, TableNo, ItemNo);
                var queryMin = a.RelationUnitDatas.Where(x => x.AttributeCode == "IC" && x.Address != myAddress)
                    .Select(x => x.OperationDataDictionary.Find(Attribute, TableNo, ItemNo)).FirstOrDefault();
                if (myData == null || queryMin == null)
                {
                    return false;
                }

                decimal maxVal;
                decimal minVal;
                // Both values are parsed with the invariant culture, and if either parse fails the
                // method falls through to false.
                if(decimal.TryParse(myData.Value_Inner, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out maxVal)
                    && decimal.TryParse(queryMin.Value_Inner, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out minVal))
                {
                    var rangeWidth = maxVal - minVal;
                    return method(new OperationData(this, myData.Name, rangeWidth.ToString(), rangeWidth.ToString(), myData.CanDisplay));
                }
                
            }
            // Attributes other than AD and IC, a missing value and a failed parse all end here.
            return false;

        }

        protected virtual bool judgeComplexCondition(IEnumerable<OperationData> opeData, Func<OperationData, bool> method)
        {
            switch (Operator)
            {
                case eOperators.ALL:
                default:
                    return opeData.All(method);
            }
        }

        public override object Clone()
        {
            return new ConvTableItemID_Complex(Operator, Attribute, TableNo, ItemNo);
        }

        public override bool Equals(object obj)
        {
            var tar = obj as ConvTableItemID_Complex;
            if (tar == null)
            {
                return false;
            }
            return Operator.Equals(tar.Operator) && IsSameOpeData(tar);
        }

        public override int GetHashCode()
        {
            // XORs the operator hash with the base hash, matching Equals, which compares Operator
            // together with IsSameOpeData.
            return Operator.GetHashCode() ^ base.GetHashCode();
        }
    }
}
