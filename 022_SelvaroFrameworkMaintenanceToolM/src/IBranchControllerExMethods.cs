/*
 * Sets a branch controller's QjThreshold from a switch byte, and uses that threshold to decide
 * whether a unit attribute's IC takes one port number or two. Also picks the address of a
 * connected branch-type unit near a given IC address.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public static class IBranchControllerExMethods
    {
        public static void UpdateQjThreshold(this IBranchController b, byte sw4Value)
        {
            // Only bits 0x01 and 0x20 of the switch byte are kept, so the four cases cover every
            // input. For example, 0x25 & 0x21 = 0x21 gives 8, and 0x04 & 0x21 = 0 gives 30.
            switch (sw4Value & 0x21)
            {
                case 0x00:
                    b.QjThreshold = 30;
                    break;
                case 0x20:
                    b.QjThreshold = 13; //RBCUB-0.5F1Bは適用外とする
                    break;
                case 0x01:
                    b.QjThreshold = 16;
                    break;
                case 0x21:
                    b.QjThreshold = 8;
                    break;
            }
        }

        public static int JudgeIcPortNumber(UnitAttribute b, UnitAttributeIC ic)
        {
            var threshold = 0;

            if (b is IBranchController)
            {
                threshold = ((IBranchController)b).QjThreshold;
                // A QjThreshold of 0 counts as unset and uses 30. For example, an IC of capacity
                // 32 then exceeds 30 and gets 2 ports.
                threshold = threshold == 0 ? 30 : threshold;
            }
            //リモート、バックアップは16kw
            else if (b.AttributeCode == 167 || b.AttributeCode == 168)
            {
                threshold = 16;
            }
            else { return 1; }
            return ic.Capacity > threshold ? 2 : 1;
        }

        /// <summary>指定されたアドレスIC以降の、指定したｽｲﾝﾁﾝｸﾞﾕﾆｯﾄを取得する。</summary>
        public static int? GetConnectedBcBsAddress(int icAddress, IEnumerable<UnitAttribute> connectUnits)
        {
            var bcAttributes = new AttributeCodes[]
            {
                AttributeCodes.BC,
                AttributeCodes.BS,
                AttributeCodes.HB,
                AttributeCodes.HS,
                AttributeCodes.HU
            };

            // Null units and units whose attribute code is not one of the five branch-type codes
            // are dropped, leaving their addresses in ascending order.
            var sorted = connectUnits
                            .Where(b => b != null)
                            .Where(a => bcAttributes.Contains((AttributeCodes)a.AttributeCode))
                            .Select(a => a.Address)
                            .OrderBy(a => a);

            //上位50番地を探索範囲とする。
            var found = sorted.Where(a => a <= icAddress + 50);

            // The highest address at or below icAddress + 50 wins, including addresses below
            // icAddress. With no such address, the lowest one overall is used. For example, with
            // icAddress 10, {5, 70} gives 5 and {70, 90} gives 70.
            if (found.Any()) { return found.OrderBy(a => a).Last(); }

            if (sorted.Any()) { return sorted.First(); }

            return null;
        }
    }
}
