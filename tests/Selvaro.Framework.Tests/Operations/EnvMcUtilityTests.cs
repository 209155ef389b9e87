using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;
using TempType = Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValueDisplayTypeModel.TempDisplayType;

namespace Selvaro.Framework.Tests.Operations
{
    public class EnvMcUtilityTests
    {
        // Values and offsets shown in Fahrenheit go back to Celsius to one decimal; Celsius passes through.
        [Fact]
        public void TemperaturesAndOffsetsConvertBothWays()
        {
            Assert.Equal(98.5, EnvMcUtility.ConvertCelToFahUseDispType(TempType.Fahrenheit, 36.95));
            Assert.Equal(25.0, EnvMcUtility.ConvertFahToCelUseDispType(TempType.Fahrenheit, 77.0));
            Assert.Equal(4.5, EnvMcUtility.ConvertOffsetCelToFahUseDispType(TempType.Fahrenheit, 2.5));
            Assert.Equal(2.5, EnvMcUtility.ConvertOffsetFahToCelUseDispType(TempType.Fahrenheit, 4.5));
            Assert.Equal(36.95, EnvMcUtility.ConvertCelToFahUseDispType(TempType.Celius, 36.95));
        }

        // Positive setting values are sent zero-padded to the field length; no length gives nothing.
        [Fact]
        public void PositiveValuesArePaddedToTheFieldLength()
        {
            Assert.Equal("0042", EnvMcUtility.ConvertSingedBcdStr(42, 4));
            Assert.Equal("", EnvMcUtility.ConvertSingedBcdStr(42, 0));
        }
    }
}
