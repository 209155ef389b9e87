using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // GRAC compressor tables: interpolation over suction/discharge pressure and speed.
    public class LinearInterpolationTests
    {
        [Fact]
        public void GracLeapInterpolatesPressuresAndSpeed()
        {
            var leap = new GracLeap();
            // at a table speed: halfway between 69 and 58 on the first row
            Assert.Equal(63.5, leap.Calc(eCompressorModel.ENB52, 15, 2.75, 8), 6);
            // between speeds 60 and 120
            Assert.Equal(82.15, leap.Calc(eCompressorModel.ENB52, 90, 2, 8), 6);
            // no speed, no reading
            Assert.Equal(0, leap.Calc(eCompressorModel.ENB52, 0, 2, 8));
        }

        [Fact]
        public void GracLeapCellsKeepTheSpeedRatioOfTheirModel()
        {
            var leap = new GracLeap();
            // HNB84, discharge 8, suction 6.5: 81 at speed 15, 347 at 60, 720 at 120
            Assert.Equal(347, leap.Calc(eCompressorModel.HNB84, 60, 6.5, 8), 6);
            Assert.Equal(533.5, leap.Calc(eCompressorModel.HNB84, 90, 6.5, 8), 6);
            // HNB83, discharge 32, suction 5: 85 at speed 15, 294 at 50
            Assert.Equal(85, leap.Calc(eCompressorModel.HNB83, 15, 5, 32), 6);
            // HNS68, discharge 26, suction 11: 154.1 at speed 15, 653.6 at 60, 1507.9 at 140
            Assert.Equal(653.6, leap.Calc(eCompressorModel.HNS68, 60, 11, 26), 6);
        }

        [Fact]
        public void LerpOutOfRangeGivesDefaultsOrExtrapolates()
        {
            var tbl = new LerpConvertTable { LabelX = new double[] { 0, 10 }, LabelY = new double[0], Value = new double[,] { { 0, 100 } } };
            Assert.Equal(50, Lerp.Calc(tbl, 5));
            Assert.Equal(-8, Lerp.Calc(tbl, 20, -7, -8));
            Assert.Equal(-7, Lerp.Calc(tbl, -5, -7, -8));
            Assert.Equal(200, Lerp.Calc(tbl, 20));
        }
    }
}
