/*
 * Tests one operation-data item against a fixed value. IsMatch finds the item that ItemNo selects
 * in the container, or, for a complex item ID, passes the test to that ID with isMatch as the
 * callback. isMatch compares the item's trimmed inner value with ItemValue, using the operator
 * that Cond selects. When both values parse as numbers they are compared as numbers; otherwise
 * they are compared as strings, and then only equality or inequality can succeed.
 */
using System;
using System.Windows.Markup;
using System.Globalization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary
{
    [ContentProperty("ItemNo")]
    public class InterlockCondition : InterlockConditionBase
    {
        private int condNo;

        public int CondNo
        {
            get { return condNo; }
            set { condNo = value; }
        }

        /// <summary>
        /// 構成品システム対応変換テーブル　項目No.
        /// </summary>
        private ConvTableItemID itemNo;

        public ConvTableItemID ItemNo
        {
            get { return itemNo; }
            set { itemNo = value; }
        }

        private string cond;

        public string Cond
        {
            get { return cond; }
            set { cond = value; }
        }
        private string itemValue;

        public string ItemValue
        {
            get { return itemValue; }
            set { itemValue = value; }
        }

        public override bool IsMatch(OperationDataContainer opeData)
        {
            if(ItemNo is ConvTableItemID_Complex)
            {
                var compFuncId = ItemNo as ConvTableItemID_Complex;
                return compFuncId.Judge(opeData, this.isMatch);
            }

            // FindMatchData can return null; isMatch then treats the real value as an empty
            // string.
            OperationData opeItem = ItemNo.FindMatchData(opeData);
            return isMatch(opeItem);

        }
        private bool isMatch(OperationData opeItem)
        {
            string realValue = "";
            if (opeItem != null)
            {
                realValue = T(opeItem.Value_Inner);
            }


            // 16進数かどうか判定
            bool isHex = this.isNotNull(this.ItemValue) && this.isNotNull(realValue);

            // Hexadecimal parsing is used only when both strings parse as hexadecimal. For
            // example, ItemValue "10" and real value "0A" become 16 and 10. "1.5" fails the
            // hexadecimal test, so both sides are then parsed as double in the current culture.
            decimal? itemValue = getDecimal(this.ItemValue, isHex);
            decimal? realValueDec = this.getDecimal(realValue, isHex);

            // If either side fails to parse, the string branch runs instead. For example, a
            // missing item gives "", which fails both parses, so the Prm.Fun_001 case compares ""
            // with the trimmed ItemValue.
            if (itemValue != null && realValueDec != null)
            {
                switch (Cond)
                {
                    case Prm.Fun_001:
                        return realValueDec == itemValue;
                    case Prm.Fun_002:
                        return realValueDec != itemValue;
                    case Prm.Fun_003:
                        return realValueDec > itemValue;
                    case Prm.Fun_004:
                        return realValueDec >= itemValue;
                    case Prm.Fun_005:
                        return realValueDec < itemValue;
                    case Prm.Fun_006:
                        return realValueDec <= itemValue;
                }
            }
            else
            {
                var target = T(this.ItemValue);
                switch (Cond)
                {
                    case Prm.Fun_001:
                        return realValue == target;
                    case Prm.Fun_002:
                        return realValue != target;
                }
            }

            // This line is reached, giving no match, for any Cond outside the listed cases and for
            // ordering operators on values that are not numbers.
            return false;

        }

        private string T(string a)
        {
            return a == null ? null : a.Trim();
        }

        private bool isNotNull(string a)
        {
            int res;
            // Returns true only when the trimmed text parses as a hexadecimal int, which allows no
            // prefix or sign; null gives false.
            return a != null ? int.TryParse(a.Trim(), NumberStyles.AllowHexSpecifier, null, out res) : false;
        }

        /// <summary>
        /// Returns null for null input or when the chosen parse fails. A hexadecimal result is
        /// widened from int, and any other result is converted from double.
        /// </summary>
        private decimal? getDecimal(string val, bool isHex)
        {
            if (val != null)
            {
                if (isHex)
                {
                    int temp;
                    if (int.TryParse(val.Trim(), NumberStyles.AllowHexSpecifier, null, out temp))
                    {
                        return temp;
                    }
                } 
                else
                {
                    double temp;
                    if (double.TryParse(val.Trim(), out temp))
                    {
                        return (decimal)temp;
                    }
                }
            }
            return null;
        }

        public override object Clone()
        {
            return new InterlockCondition()
            {
                CondNo = this.CondNo,
                ItemNo = (ConvTableItemID)this.ItemNo.Clone(),
                Cond = this.Cond,
                ItemValue = this.ItemValue
            };
        }

        public override bool Equals(object obj)
        {
            InterlockCondition ic = obj as InterlockCondition;

            if (ic == null)
            {
                return false;
            }

            // All four settings are compared, and the string fields are compared ordinally with
            // ==.
            return this.Cond == ic.Cond
                && this.CondNo.Equals(ic.CondNo)
                && this.ItemNo.Equals(ic.ItemNo)
                && this.ItemValue == ic.ItemValue;
        }
        

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
