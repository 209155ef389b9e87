using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph
{
    /// <summary>
    /// One line of a chart: the value its reader takes from each cycle's operation data, one point per cycle.
    /// </summary>
    public class Series
    {
        private readonly Func<AbsOpeData, double> m_reader;
        private readonly List<KeyValuePair<int, double>> m_points = new List<KeyValuePair<int, double>>();

        public int Address { get; private set; }
        public string Name { get; private set; }
        public string UnitName { get; private set; }

        /// <summary>(cycle, value) in the order they were added.</summary>
        public IList<KeyValuePair<int, double>> Points
        {
            get { return m_points; }
        }

        public Series(int address, string name, string unitName, Func<AbsOpeData, double> reader)
        {
            Address = address;
            Name = name;
            UnitName = unitName;
            m_reader = reader;
        }

        /// <summary>A line without a unit of its own (a threshold line).</summary>
        public Series(Func<AbsOpeData, double> reader) : this(0, null, null, reader)
        {
        }

        public void AddData(int cycle, AbsOpeData data)
        {
            m_points.Add(new KeyValuePair<int, double>(cycle, m_reader(data)));
        }
    }
}
