using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    public class PressureConverterTests
    {
        [Fact]
        public void AtConvertsToMPaAndPsi()
        {
            Assert.Equal(0.9807, PressureConverter.AtToMPa(10), 6);
            // 1 at is about 14.22 psi, so 10 at gives 142.2.
            Assert.Equal(142.2, PressureConverter.AtToPsi(10), 1);
        }

        [Fact]
        public void PsiStaysInsideTheDisplayRange()
        {
            // 100 at would be about 1422 psi and -10 at about -142 psi. Both are clamped to the
            // display range of -99.9 to 999.9.
            Assert.Equal(999.9, PressureConverter.AtToPsi(100));
            Assert.Equal(-99.9, PressureConverter.AtToPsi(-10));
        }
    }
}
