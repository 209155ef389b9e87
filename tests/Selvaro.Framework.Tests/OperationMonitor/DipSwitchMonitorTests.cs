using System.Globalization;
using System.Runtime.Serialization;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // DIP-switch monitor: MonitorDipSwitch asks a unit through the facade's MonitorManager, the
    // converter stand-in (stubs/MnetConverter) answers, and the reply is decoded into the switch rows.
    // The facade is the object its key-checked constructor would hand back, with its manager made
    // by CreateMonitorManager over the shared one-frame-a-line ConverterLink.
    public class DipSwitchMonitorTests
    {
        private const int Unit = 0x11;

        [Fact]
        public void HbcBoardSwitchesAreReadFromTheUnit_AndAnAbsentUnitGivesNone()
        {
            // reply to the switch monitor: A3 switches 0x0005, A4 0x0200, A6 0x81
            string reply = "01C0" + "0000" + "0005" + "0200" + "00" + "81";
            string table = string.Format("{0:X2} {1} {2}\n", Unit, MnetSendCommands.DipSWHBMon, reply);
            ConverterLink.WithLink(table, link =>
            {
                var mtNetPack = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                mtNetPack.MainThreadCulture = CultureInfo.InvariantCulture;
                mtNetPack.CreateMonitorManager(link, null, OperateMode.ConnectDeviceType.MnConverter);
                var manager = (MonitorManager)mtNetPack.GetMonitorManager();
                manager.Start();
                var monitor = new MonitorDipSwitch(mtNetPack);

                MonitorDipSwitchModel model = monitor.SendDipSwitchMonitor(Unit, BoardKind.HBC);
                Assert.NotNull(model);
                Assert.Equal(BoardKind.HBC, model.Board);
                Assert.True(model.SwitchValue[2, 0] && !model.SwitchValue[2, 1] && model.SwitchValue[2, 2]);
                Assert.True(model.SwitchValue[3, 9] && !model.SwitchValue[3, 0]);
                Assert.True(model.SwitchValue[4, 0] && model.SwitchValue[4, 7] && !model.SwitchValue[4, 1]);

                Assert.Null(monitor.SendDipSwitchMonitor(Unit + 1, BoardKind.HBC));
                Assert.Null(monitor.SendDipSwitchMonitor(Unit, BoardKind.Invalid));
                manager.Close();
            });
        }

        [Fact]
        public void GroupABoardA11uSwitchesGoToTheirRow_AndARereadClearsThem()
        {
            // a11u switches 0x0005 at characters 23-26; a second reply has them all off
            var values = new bool[(int)SwitchKind.Count, MonitorDipSwitchModel.KnobMax];
            MnetCommandsAnalyzer.DipSwitch2MonRes("0000000000" + "000000000000" + "0005" + "00" + "0000", BoardKind.MAIN10, ref values);
            Assert.True(values[3, 0] && !values[3, 1] && values[3, 2]);
            MnetCommandsAnalyzer.DipSwitch2MonRes("0000000000" + "000000000000" + "0000" + "00" + "0000", BoardKind.MAIN10, ref values);
            Assert.False(values[3, 0] || values[3, 2]);
        }
    }
}
