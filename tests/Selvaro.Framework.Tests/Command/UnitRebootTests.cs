using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitReboot;
using Xunit;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 UnitReboot: reboot requests with staggered delays through the engine to the converter
    /// stand-in; each unit lands in the list its answer (or silence) puts it in.
    /// </summary>
    public class UnitRebootTests
    {
        [Fact]
        public void RebootUnit_SortsUnitsByTheirAnswer()
        {
            // Three units get delays 9, 6 and 3 (one digit after the request code, which a frame of
            // whole bytes leaves out); unit 1 may reboot, unit 2 may not, unit 3 does not answer.
            string table = string.Format("01 {0} {1}00\n02 {0} {1}01\n", MnetSendCommands.RebootCommandReq, MnetRecieveCommands.RebootCommandRes);

            ConverterLink.WithFacade(table, lib =>
            {
                var reboot = new UnitRebootLib(lib);
                reboot.RebootUnit(new[] { 1, 2, 3 });

                Assert.Equal(new[] { 1 }, reboot.TargetUnitAdrs);
                Assert.Equal(new[] { 2 }, reboot.NotTargetUnitAdrs);
                Assert.Equal(new[] { 3 }, reboot.ErrorUnitAdrs);
            });
        }
    }
}
