using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.Tests.Command;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    // 022 PreErrorDataMonitor: clearing a unit's pre-error data through the facade's monitor manager
    // against the converter stand-in (table lines "address request reply").
    public class PreErrorDataMonitorTests
    {
        [Fact]
        public void ClearSucceedsOnlyWhenTheUnitReportsResultZero()
        {
            // Unit 05 accepts the clear (OP3 00), unit 06 refuses it (OP3 01), unit 07 is absent.
            ConverterLink.WithFacade("05 0241 02C1010100\n06 0241 02C1010101\n", lib =>
            {
                var monitor = new PreErrorDataMonitor(lib, 0, true);
                Assert.True(monitor.SendClearPreErrData(0x05));
                Assert.False(monitor.SendClearPreErrData(0x06));
                Assert.False(monitor.SendClearPreErrData(0x07));
            });
        }
    }
}
