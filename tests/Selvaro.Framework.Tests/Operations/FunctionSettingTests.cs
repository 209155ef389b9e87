using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    // Step-25 function rows carry the release levels as three "1"/"0" flags (BRINOBEX, advanced, distributor):
    // a row not released for the current level loses its name and is not a valid function.
    public class FunctionSettingTests
    {
        [Theory]
        [InlineData("011", FuncReleaseLevel.Advanced, true)]
        [InlineData("100", FuncReleaseLevel.Advanced, false)]
        [InlineData("01", FuncReleaseLevel.Advanced, false)]
        public void RowIsShownOnlyForItsReleaseLevels(string levels, FuncReleaseLevel now, bool valid)
        {
            var row = new FuncSetValueSet(7, true, levels, "F7", true, now);
            Assert.Equal(valid, row.IsValidFunction);
            Assert.Equal(valid ? "F7" : "", row.FunctionName);
        }
    }
}
