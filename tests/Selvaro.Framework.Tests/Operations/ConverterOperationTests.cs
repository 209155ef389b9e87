using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization;
using MnetConverterStub;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    // Operations of the root S-Z files that send a command through MonitorManager and read the reply, against
    // the stand-in converter (stubs/MnetConverter). The facade's constructor is behind the secret-key check and
    // the 023 converter driver reads its frame strings from a hidden table, so the facade is the one the check
    // would have let through, and the driver's part (one frame a line over the link) is done by the shared ConverterLink.
    public class ConverterOperationTests : IDisposable
    {
        private const int Unit = 0x33;
        private readonly string table = Path.GetTempFileName();
        private readonly MnetConverterServer server;
        private readonly TcpClient client;
        private readonly MainteToolNetLibrary mt;

        public ConverterOperationTests()
        {
            // unit 0x33: soft power-save level 2, unit-function flags 0x40, a function-setting monitor reply
            File.WriteAllText(table, string.Format("{0:X2} {1} {2}02\n{0:X2} {3} {4}00000040\n{0:X2} 0150 01D001\n", Unit,
                MnetSendCommands.SoftPowerSaveLevelMon, MnetRecieveCommands.SoftPowerSaveLevelMonRes,
                ConstantsManager.Command.MONITOR_UNITFUNCTION, ConstantsManager.Command.MONITOR_UNITFUNCTION_ACK));
            server = new MnetConverterServer(table);
            server.Start(0);
            client = new TcpClient("127.0.0.1", server.Port);
            mt = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
            mt.OpeMode = new OperateMode();
            mt.MonManager = new MonitorManager(new ConverterLink(client.GetStream()), null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
            mt.MonManager.Start();
        }

        public void Dispose()
        {
            mt.MonManager.Close();
            client.Close();
            server.Stop();
            File.Delete(table);
        }

        // The soft power-save level is read from the unit's reply; a unit that does not answer gives none.
        [Fact]
        public void SoftPowerSaveLevelIsReadFromTheReply()
        {
            var setting = new SettingSoftPowerSaveLevel(mt);
            Assert.True(setting.MonitorSoftPowerSaveLevel(Unit, out SoftPowerSaveLevel level));
            Assert.Equal(SoftPowerSaveLevel.Level2, level);
            Assert.False(setting.MonitorSoftPowerSaveLevel(Unit + 1, out level));
        }

        // A manual command goes to its address and every reply comes back with it.
        [Fact]
        public void ManualCommandReturnsTheReplies()
        {
            ManualCommandModel rx = new SendManualCommand(mt).Send(new ManualCommandModel(Unit, 0, "0150"));
            Assert.Equal(Unit, rx.ToAddress);
            Assert.Equal(new[] { "01D001" }, rx.RxCommands);
        }

        // Step 25: bit 0x40 of the unit-function reply's flags byte tells whether standard function setting is supported.
        [Fact]
        public void UnitFunctionSupportIsReadFromTheFlags()
        {
            var step25 = new SettingStep25(mt, FuncReleaseLevel.Advanced);
            Assert.True(step25.MonUnitFunc(Unit, out bool supported));
            Assert.True(supported);
            Assert.False(step25.MonUnitFunc(Unit + 1, out supported));
        }

        // Step 25: a row of the FST file (here the default one, for a unit without its own) gives its function with
        // the release levels the row holds, so at the Advanced level a function marked for it keeps its name and is shown.
        [Fact]
        public void FuncSetTableRowKeepsItsReleaseLevel()
        {
            string dir = Path.GetFullPath("MonitorData");
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(Path.Combine(dir, "FuncSet"));
            using (var writer = new FCWriter(ConstantsManager.FileName.FUNCSET_DEFAULT)) writer.WriteLine("1  12  Auto restart (1)  011");
            try
            {
                SettingStep25Model model = new SettingStep25(mt, FuncReleaseLevel.Advanced).ReadFuncSetTable("Default.FST");
                FuncSetValueSet row = Assert.Single(model.FuncSetValueList);
                Assert.Equal(12, row.FunctionNumber);
                Assert.Equal(FuncReleaseLevel.Advanced | FuncReleaseLevel.Distributer, row.FunctionReleaseLevel);
                Assert.True(row.IsValidFunction);
            }
            finally
            {
                // Under Mono's MONO_IOMAP File.Delete does not map the backslash path the reader opened.
                File.Delete(ConstantsManager.FileName.FUNCSET_DEFAULT);
                File.Delete(Path.Combine(dir, "FuncSet", "Default.FST"));
                if (made) Directory.Delete(dir, true);
            }
        }

        // Step 25: the index file names a unit's FST file by its codes, separated by spaces (the unit is built without its
        // constructor, which reads a hidden text).
        [Fact]
        public void FuncSetFileNameIsFoundInTheIndex()
        {
            string dir = Path.GetFullPath("MonitorData");
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(Path.Combine(dir, "FuncSet"));
            using (var writer = new FCWriter(ConstantsManager.FileName.FUNCSET_INDEX)) writer.WriteLine("04 10 01  02 33 B001.FST");
            try
            {
                var unit = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeIC));
                unit.SetUnitAttributeCode(Unit, 4, 10, 1);
                unit.SetUnitInformation(33, 2, "");
                Assert.Equal("B001.FST", new SettingStep25(mt, FuncReleaseLevel.Advanced).GetFuncSetFileName(unit));
            }
            finally
            {
                File.Delete(ConstantsManager.FileName.FUNCSET_INDEX);
                File.Delete(Path.Combine(dir, "FuncSet", "FuncSetIndex.dat"));
                if (made) Directory.Delete(dir, true);
            }
        }
    }
}
