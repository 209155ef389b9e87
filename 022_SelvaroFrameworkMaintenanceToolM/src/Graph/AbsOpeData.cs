using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph
{
    /// <summary>
    /// One cycle's operation data that a chart series reads its value from (TestRunSupport.OpeData),
    /// one entry per unit address.
    /// </summary>
    public abstract class AbsOpeData
    {
        protected Dictionary<int, Unit> m_unitDataList = new Dictionary<int, Unit>();
    }
}
