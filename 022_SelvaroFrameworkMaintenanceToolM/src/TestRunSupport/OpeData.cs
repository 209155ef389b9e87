/*
 * Builds unit data objects, keyed by address, from a set of unit attributes and lets callers fetch
 * them by attribute. The constructor creates an OC for OC and OS attribute codes and an IC for the
 * IC code. An OC copies its analog value, maximum and minimum from the attribute's TestRunUnitInfo
 * cycle data. When no entry of the requested type exists, a lookup builds a fresh object with
 * cycle -1 and an empty table.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    public class OpeData : AbsOpeData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="targetUnitAtr">対象ユニットリスト</param>
        public OpeData(IEnumerable<UnitAttribute> targetUnitAtr, int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
        {
            // Attributes whose code is not OC, OS or IC get no entry.
            foreach (UnitAttribute unitAtr in targetUnitAtr)
            {
                switch (unitAtr.AttributeCode)
                {
        case (int)AttributeCodes.OC:
        case (int)AttributeCodes.OS:
                        // OS units share the OC data class, so GetOC serves both codes.
                        m_unitDataList[unitAtr.Address] = new OC(unitAtr, cycle, dspTbl);
                        break;
        case (int)AttributeCodes.IC:
          m_unitDataList[unitAtr.Address] = new IC(unitAtr, cycle, dspTbl);
          break;
        }
      }
    }

        public OpeData.OC GetOC(UnitAttribute attr)
        {
            // The fallback object is built on each call and is not stored in the list.
            return getData<OC>(attr) ?? new OC(attr, -1,
              new Dictionary<int, MonitorDispTbl[]>());
        }

        public OpeData.IC GetIC(UnitAttribute attr)
        {
            return getData<IC>(attr) ?? new IC(attr, -1,
              new Dictionary<int, MonitorDispTbl[]>());
        }

        private T getData<T>(UnitAttribute a) where T : Unit
        {
            if (m_unitDataList.ContainsKey(a.Address))
                return m_unitDataList[a.Address] as T;
            return null;
        }
        /// <summary>
        /// 室外ユニットデータ管理クラス
        /// </summary>
        public class OC : Unit
        {
            /// <summary>
            /// アナログ値
            /// </summary>
            public double Al;

            /// <summary>
            /// アナログ値最大
            /// </summary>
            public double AlMax;

            /// <summary>
            /// アナログ値最小
            /// </summary>
            public double AlMin;

            public OC(UnitAttribute unitAtr, int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
              : base(unitAtr)
            {
                TestRunUnitInfo.TestRunData datacycle, testdatacycle;
                ((TestRunUnitInfo)unitAtr.ExtendedData).GetCycleData
                  (cycle, out datacycle, out testdatacycle);

                Al = datacycle.Al;
                AlMax = datacycle.AlMax;
                AlMin = datacycle.AlMin;
            }
        }

        /// <summary>
        /// 室内ユニットデータ管理クラス
        /// </summary>
        public class IC : Unit
        {
            public IC(UnitAttribute unitAtr, int cycle, Dictionary<int, MonitorDispTbl[]> dspTbl)
              : base(unitAtr)
            {
            }

        }
    }
}
