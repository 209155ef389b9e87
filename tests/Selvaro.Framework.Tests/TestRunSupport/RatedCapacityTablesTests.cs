using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Xunit;

namespace Selvaro.Framework.Tests.TestRunSupport
{
    // The test-run rated-capacity calculation (TestRunSupportLib.calcAL): the correction tables it
    // interpolates, read as it reads them, and the monitor items it takes its inputs from. The job
    // itself stops before it: every unit attribute reads a hidden string (tv.gmp) when it is built.
    public class RatedCapacityTablesTests
    {
        [Fact]
        public void CorrectionTablesInterpolateAndGiveTheCallersValueOutOfRange()
        {
            // heat-exchanger drain ratio ΛCH → ΛCHJP, one axis, 4.5 outside 0..0.99
            Assert.Equal(0.40 + 0.30 * 0.07 / 0.17, Lerp.Calc(new NturLerpConvertTable(), 0.4, 4.5, 4.5), 6);
            Assert.Equal(4.5, Lerp.Calc(new NturLerpConvertTable(), 1.2, 4.5, 4.5));
            // suction loss head Cf over TH4 (x) and Tc (y): between rows 0 and 10, columns 20 and 30
            Assert.Equal(445.25, Lerp.Calc(new HdLerpConvertTable(), 25, 5, 423.0, 423.0), 6);
            Assert.Equal(423.0, Lerp.Calc(new HdLerpConvertTable(), 130, 5, 423.0, 423.0));
        }

        [Fact]
        public void DischargePressureIsTheHighPressureSensorItem()
        {
            // monitor table 1: item 145 high-pressure sensor (63HS1), item 147 low-pressure sensor (63LS)
            var tbl = new Dictionary<int, MonitorDispTbl[]>
            {
                { 0x33, new[] { new MonitorDispTbl { ConvTableFileNo = 1, ItemNo = 145, ItemValue2 = "26.5" },
                                new MonitorDispTbl { ConvTableFileNo = 1, ItemNo = 147, ItemValue2 = "8.2" } } },
            };
            Assert.Equal(26.5, OperationMonitorLibrary.GetMonDispValue(tbl, 0x33, MonDspID.OC_FS));
            Assert.Equal(8.2, OperationMonitorLibrary.GetMonDispValue(tbl, 0x33, MonDspID.OC_63LS));
            Assert.True(double.IsNaN(OperationMonitorLibrary.GetMonDispValue(tbl, 0x33, MonDspID.OC_TH4)));
        }
    }
}
