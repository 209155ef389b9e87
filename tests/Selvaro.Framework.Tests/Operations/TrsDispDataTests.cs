using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;
using VT = Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValueDisplayTypeModel;

namespace Selvaro.Framework.Tests.Operations
{
    // TrsDispDataMethod turns the hex text of a monitor reply into display text by the item's TRS pattern.
    // The converters share static unit flags, so the tests run one at a time.
    [Collection("TrsDispData")]
    public class TrsDispDataTests
    {
        private static string Show(string raw, int pattern, VT.TempDisplayType temp = VT.TempDisplayType.Celius)
        {
            var m = new TrsDispDataMethod(new VT(temp, VT.PressureDisplayType.KgfPerCm2, VT.CapacityDisplayType.CapacityCode));
            bool someBitOn = false;
            return m.TrsDispData(raw, pattern, ref someBitOn);
        }

        // Hex words are read as signed 16-bit values; capacity is kept with an offset of 65536 tenths.
        [Theory]
        [InlineData("00FA", 5, "250")]
        [InlineData("FF06", 5, "-250")]
        [InlineData("1000A", 52, "   1.0")]
        [InlineData("10000", 52, "   0.0")]
        public void HexWordsAreReadAsTheirPatternSays(string raw, int pattern, string shown)
        {
            Assert.Equal(shown, Show(raw, pattern));
        }

        // Bit 0x80 on a standard pattern swaps the two bytes before converting.
        [Fact]
        public void HighBitOfPatternSwapsBytes()
        {
            Assert.Equal(Show("00FA", 5), Show("FA00", 0x80 | 5));
        }

        // Sign-magnitude tenths follow the temperature unit chosen for display.
        [Theory]
        [InlineData("85", VT.TempDisplayType.Celius, "-.5")]
        [InlineData("05", VT.TempDisplayType.Fahrenheit, "32.9")]
        public void SignedByteTemperatureFollowsDisplayUnit(string raw, VT.TempDisplayType unit, string shown)
        {
            Assert.Equal(shown, Show(raw, 84, unit).Trim());
        }

        // The DOAS temperature (extended pattern 0xE6, decimal digits with a sign bit) takes Fahrenheit from its lookup table: 20.5 °C shows 68.
        [Fact]
        public void DoasTemperatureUsesLookupTable()
        {
            Assert.Equal("20.5", Show("0205", 0xE6).Trim());
            Assert.Equal("68.0", Show("0205", 0xE6, VT.TempDisplayType.Fahrenheit).Trim());
        }

        // Offsets around 800 are signed (a code that is not decimal shows nothing), minutes become hours and
        // minutes, unknown patterns show nothing.
        [Theory]
        [InlineData("805", 71, "+5")]
        [InlineData("700", 71, "-100")]
        [InlineData("FFFF", 71, "")]
        [InlineData("90", 62, "1:30")]
        [InlineData("12", 79, "")]
        public void OtherRules(string raw, int pattern, string shown)
        {
            Assert.Equal(shown, Show(raw, pattern));
        }
    }
}
