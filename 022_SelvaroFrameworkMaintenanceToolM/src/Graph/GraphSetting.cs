using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph
{
    /// <summary>
    /// One chart: its lines, optional lower and upper threshold lines, and the time label of each point.
    /// </summary>
    public class GraphSetting
    {
        public IEnumerable<Series> Items { get; private set; }
        public Series MinThreshord { get; private set; }
        public Series MaxThreshord { get; private set; }
        public List<string> XLabel { get; private set; }

        public GraphSetting(IEnumerable<Series> series, Series th_min = null, Series th_max = null)
        {
            Items = series;
            MinThreshord = th_min;
            MaxThreshord = th_max;
            XLabel = new List<string>();
        }
    }
}
