using System.Globalization;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    /// <summary>
    /// 022 engine: requests the generator builds, sent through MonitorManager's transmit thread to
    /// the stand-in converter (stubs/MnetConverter) and the replies handed back to each request.
    /// The facade's own way there stops early: its constructor's key check (SKManager) refuses every
    /// key; behind the check the 023 converter driver MNFactory would create reads its frame
    /// strings (ResourceStrings, a hidden table) in its constructor (see Mnet/MnetEngineTests). So
    /// the driver's part, one frame a line over the link, is done by <see cref="ConverterLink"/>
    /// with 022's own frame class.
    /// </summary>
    public class MonitorManagerTests
    {
        private const int Unit = 0x05;

        [Fact]
        public void Polling_HandsEachRequestItsOwnReply_AndAnAbsentUnitNone()
        {
            string atrReply = MnetRecieveCommands.UnitAtrMon + "8001";
            string modeReply = MnetRecieveCommands.ModeMonRes + "02";
            string table = string.Format("{0:X2} {1} {2}\n{0:X2} {3} {4}\n",
                Unit, MnetSendCommands.UnitAtrMon, atrReply, MnetSendCommands.ModeMon, modeReply);
            ConverterLink.WithLink(table, link =>
            {
                // What the facade's Connect builds over the driver; the host starts and closes it.
                var manager = new MonitorManager(link, null,
                    OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
                manager.Start();

                SessionInfo one = MnetCommandsGenerator.UnitAtrMonReq(Unit);
                Assert.True(manager.Polling(one));
                Assert.Equal(atrReply, one.ResponseCommands[0]);

                // Two requests in one set: the replies come back together and are paired by
                // their header (request code + 0x80), not by order alone.
                var set = new CommandSet { MnetCommandsGenerator.ModeMonReq(Unit), MnetCommandsGenerator.UnitAtrMonReq(Unit) };
                CommandSet got = manager.MultiPolling(set);
                Assert.Equal(new[] { modeReply }, got[0].ResponseCommands);
                Assert.Equal(new[] { atrReply }, got[1].ResponseCommands);

                Assert.False(manager.Polling(MnetCommandsGenerator.UnitAtrMonReq(Unit + 1)));
                manager.Close();
            });
        }
    }
}
