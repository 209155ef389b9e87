using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using MnetConverterStub;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.Operations
{
    // Operations of the root S-Z files that send a command through MonitorManager and read the reply, against
    // the stand-in converter (stubs/MnetConverter). The facade's constructor is behind the secret-key check and
    // the 023 converter driver reads its frame strings from a hidden table, so the facade is the one the check
    // would have let through, and the driver's part (one frame a line over the link) is done by Link below.
    public class ConverterOperationTests : IDisposable
    {
        private const int Unit = 0x33;
        private readonly string table = Path.GetTempFileName();
        private readonly MnetConverterServer server;
        private readonly TcpClient client;
        private readonly MainteToolNetLibrary mt;

        private sealed class Link : IMnet
        {
            private readonly NetworkStream stream;
            private readonly StreamReader reader;
            public Link(NetworkStream s) { stream = s; s.ReadTimeout = 1000; reader = new StreamReader(s, Encoding.ASCII); }
            public string Poll(int a, string c, string id, bool v)
            {
                byte[] line = Encoding.ASCII.GetBytes(new MnetCommandFrame(CommDirection.Tx, 0x00, a, c) + "\r\n");
                stream.Write(line, 0, line.Length);
                try { return new MnetCommandFrame(reader.ReadLine()).Command.ToCommand(); }
                catch (IOException) { return ""; }
            }
            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx)
            {
                rx = new string[c.Length];
                for (int i = 0; i < c.Length; i++) rx[i] = Poll(a[i], c[i], id, v[i]);
            }
            public string Poll(int a, string c, string id) => Poll(a, c, id, false);
            public void MultiPoll(int[] a, string[] c, bool[] m, string id, out string[] rx) => MultiPoll(a, c, m, new bool[c.Length], id, out rx);
            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx, Selvaro.Framework.CommunicationEngine.Kernel.Mnet.CommOption o) => MultiPoll(a, c, m, v, id, out rx);
            public int SelfMnetAddress => 0;
            public string DefaultRequestID { get; set; }
            public int CurrentCDAddress { get; set; }
            public string CreateRequestID() => "R1";
            public void Connect() { }
            public void InitializeDevice() { }
            public void Disconnect() { }
            public void Refresh() { }
            public bool IsConnect() => true;
            public void FixSelfMnetAddress(int selfAdr) { }
            public void SetNotifyRequest(MNConverterRequestHandler handler) { }
            public void RemoveNotifyRequest(MNConverterRequestHandler handler) { }
            public void SetTimeoutTime(int address, int timeOut) { }
            public int Transmit(int a, string c, string id, bool noWait) => throw new NotSupportedException();
            public int Transmit(int a, string c, string id, bool noWait, bool isVc) => throw new NotSupportedException();
            public int Receive(int address, out string rxCommand, string requestID) => throw new NotSupportedException();
            public void SetM3IcAddress(int address, bool isM3IC) { }
            public void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands) { }
            public void ClearRxBuffer(int address, string requestID) { }
        }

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
            mt.MonManager = new MonitorManager(new Link(client.GetStream()), null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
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
    }
}
