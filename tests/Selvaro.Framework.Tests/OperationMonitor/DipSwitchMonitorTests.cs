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
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // DIP-switch monitor: MonitorDipSwitch asks a unit through the facade's MonitorManager, the
    // converter stand-in (stubs/MnetConverter) answers, and the reply is decoded into the switch rows.
    // The facade is the object its key-checked constructor would hand back, with its manager made
    // by CreateMonitorManager over a one-frame-a-line link to the converter.
    public class DipSwitchMonitorTests
    {
        private const int Unit = 0x11;

        private sealed class ConverterLink : IMnet
        {
            private readonly NetworkStream stream;
            private readonly StreamReader reader;
            public ConverterLink(NetworkStream stream) { this.stream = stream; stream.ReadTimeout = 1000; reader = new StreamReader(stream, Encoding.ASCII); }
            public string Poll(int a, string c, string id, bool vc)
            {
                byte[] line = Encoding.ASCII.GetBytes(new MnetCommandFrame(CommDirection.Tx, 0x00, a, c) + "\r\n");
                stream.Write(line, 0, line.Length);
                try { return new MnetCommandFrame(reader.ReadLine()).Command.ToCommand(); } catch (IOException) { return ""; }
            }
            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx)
            {
                rx = new string[c.Length];
                for (int i = 0; i < c.Length; i++) rx[i] = Poll(a[i], c[i], id, v[i]);
            }
            public string Poll(int a, string c, string id) => Poll(a, c, id, false);
            public void MultiPoll(int[] a, string[] c, bool[] m, string id, out string[] rx) => MultiPoll(a, c, m, new bool[c.Length], id, out rx);
            public void MultiPoll(int[] a, string[] c, bool[] m, bool[] v, string id, out string[] rx, Selvaro.Framework.CommunicationEngine.Kernel.Mnet.CommOption option) => MultiPoll(a, c, m, v, id, out rx);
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

        [Fact]
        public void HbcBoardSwitchesAreReadFromTheUnit_AndAnAbsentUnitGivesNone()
        {
            // reply to the switch monitor: A3 switches 0x0005, A4 0x0200, A6 0x81
            string reply = "01C0" + "0000" + "0005" + "0200" + "00" + "81";
            string table = Path.GetTempFileName();
            File.WriteAllText(table, string.Format("{0:X2} {1} {2}\n", Unit, MnetSendCommands.DipSWHBMon, reply));
            var server = new MnetConverterServer(table);
            server.Start(0);
            try
            {
                using (var client = new TcpClient("127.0.0.1", server.Port))
                {
                    var mtNetPack = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                    mtNetPack.MainThreadCulture = CultureInfo.InvariantCulture;
                    mtNetPack.CreateMonitorManager(new ConverterLink(client.GetStream()), null, OperateMode.ConnectDeviceType.MnConverter);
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
                }
            }
            finally
            {
                server.Stop();
                File.Delete(table);
            }
        }
    }
}
