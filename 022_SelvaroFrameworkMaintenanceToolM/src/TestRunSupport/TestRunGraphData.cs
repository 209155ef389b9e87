/*
 * Builds chart data for a test run, with one group of graphs per unit whose AttributeCode is 131.
 * Construction splits the given units into such systems: each holds that unit plus the units
 * listed in its ConnectInfo.UnitList. Each system creates one GraphSetting per code-131 unit,
 * plotting Al against the AlMin and AlMax threshold lines. Every Update call pushes the same
 * OpeData sample, cycle and time label into all systems.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.TestRunSupport
{
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TestRunGraphData
    {
        private MainteToolNetLibrary m_lib;
        private Dictionary<int, ocSystemGraphData> m_graphDataList;

        /// <summary>
        /// Builds a fresh dictionary on each read, keyed by the code-131 unit's address. Callers
        /// get a snapshot of the keys, although the GraphSetting objects are shared.
        /// </summary>
        public Dictionary<int, IEnumerable<GraphSetting>> GraphSettingList => m_graphDataList.ToDictionary(a => a.Key, a => a.Value.GraphSettingList);

        public TestRunGraphData(MainteToolNetLibrary lib, IEnumerable<UnitAttribute> targetUnitAtr)
        {
            m_lib = lib;
            InitGraphData(targetUnitAtr);
        }

        void InitGraphData(IEnumerable<UnitAttribute> targetUnitAtr)
        {
            m_graphDataList = new Dictionary<int, ocSystemGraphData>();

            var ocList = targetUnitAtr.Where(p => p.AttributeCode == 131).ToArray();

            for (int i = 0; i < ocList.Length; i++)
            {
                var OC = ocList[i];
                // The code-131 unit is placed first so that ocSystemGraphData can find it with
                // FirstOrDefault. Connected units are matched by address, so if the code-131
                // unit's own address is in UnitList it appears twice.
                var units = (new UnitAttribute[] { OC}).Concat(targetUnitAtr.Where(n => OC.ConnectInfo.UnitList.Any(u => u.Address == n.Address))).ToArray();
                // The indexer overwrites silently: if two code-131 units share an address, the
                // later one replaces the earlier one.
                m_graphDataList[OC.Address] = new ocSystemGraphData(m_lib, units);
            }
        }

        /// <summary>
        /// Iterates every system in turn, so each one receives exactly one point per call.
        /// </summary>
        public void Update(OpeData data, int cycle, DateTime time)
        {
            foreach(var item in m_graphDataList.Values)
            {
                item.Update(data, cycle, time);
            }
        }

        class ocSystemGraphData
        {

            public IEnumerable<UnitAttribute> TargetSystemUnits;
            public IEnumerable<GraphSetting> GraphSettingList;

            private MainteToolNetLibrary m_lib;
            private UnitAttribute m_oc;
            private IEnumerable<UnitAttribute> m_graphAttrList;
            private IEnumerable<UnitAttribute> m_icList;

            public ocSystemGraphData(MainteToolNetLibrary lib, IEnumerable<UnitAttribute> systemUnits)
            {
                m_lib = lib;
                TargetSystemUnits = systemUnits.ToArray();
                m_oc = TargetSystemUnits.FirstOrDefault(b => b.AttributeCode == 131);
                // Every code-131 unit in the system gets its own graph, in ascending address
                // order, not just the first one.
                m_graphAttrList = TargetSystemUnits.Where(b => b.AttributeCode == 131).OrderBy(a => a.Address).ToArray();
                m_icList = TargetSystemUnits.Where(b => b.AttributeCode == 128).OrderBy(a => a.Address).ToArray();

                GraphSettingList = MakeGraphSettingList();
            }

            IEnumerable<GraphSetting> MakeGraphSettingList()
            {
                var l = new List<GraphSetting>();

                foreach (var elem in m_graphAttrList)
                {
                    int adr = elem.Address;
                    string nam = elem.AttributeName;
                    // Each lambda captures the current elem, so every series reads the values of
                    // its own unit from the OpeData passed to AddData.
                    l.Add(new GraphSetting(series: new[] {
                        new Graph.Series(adr, nam, (string)fineixfqzmhi.duvsv1, x => ((OpeData)x).GetOC(elem).Al)},
                        th_min: new Graph.Series( x => ((OpeData)x).GetOC(elem).AlMin),
                        th_max: new Graph.Series( x => ((OpeData)x).GetOC(elem).AlMax)));
                }
                return l;
            }

            double ConvTemp(double val) => TrsDispDataMethod.ConvTempDif(val, 1, m_lib.ValueDispType.TempDispType);

            public void Update(OpeData data, int cycle, DateTime time)
            {
                foreach(var item in GraphSettingList)
                {
                    // One X label is added per call, before the series points, which keeps the
                    // label count equal to the number of points added.
                    item.XLabel.Add(time.ToString((string)fineixfqzmhi.fifithraj));
                    foreach(var graph in item.Items)
                    {
                        graph.AddData(cycle, data);
                    }
                    // The threshold series are null-checked here, although MakeGraphSettingList
                    // always supplies both.
                    if (item.MaxThreshord != null)
                    {
                        item.MaxThreshord.AddData(cycle, data);
                    }
                    if (item.MinThreshord != null)
                    {
                        item.MinThreshord.AddData(cycle, data);
                    }
                }
            }
        }
    }
}
