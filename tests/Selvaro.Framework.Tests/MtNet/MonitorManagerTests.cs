using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MnetConverterStub;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.MtNet
{
    /// <summary>
    /// 022 engine: requests the generator builds, sent through MonitorManager's transmit thread to
    /// the stand-in converter (stubs/MnetConverter) and the replies handed back to each request.
    /// The facade's own way there stops early: its constructor's key check (SKManager), and before
    /// it, under Mono, OperationLogManager's command list (hidden tv text) when the constructor is
    /// entered; behind the check the 023 converter driver MNFactory would create reads its frame
    /// strings (ResourceStrings, a hidden table) in its constructor (see Mnet/MnetEngineTests). So
    /// the driver's part, one frame a line over the link, is done here by <see cref="ConverterLink"/>
    /// with 022's own frame class.
    /// </summary>
    public class MonitorManagerTests
    {
        private const int Unit = 0x05;

        /// <summary>The serial link to the converter as the engine uses it: Poll and MultiPoll.</summary>
        private sealed class ConverterLink : IMnet
        {
            private readonly StreamReader reader;
            private readonly NetworkStream stream;

            public ConverterLink(NetworkStream stream)
            {
                this.stream = stream;
                stream.ReadTimeout = 1000;
                reader = new StreamReader(stream, Encoding.ASCII);
            }

            public string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand)
            {
                byte[] line = Encoding.ASCII.GetBytes(new MnetCommandFrame(CommDirection.Tx, 0x00, txAddress, txCommand) + "\r\n");
                stream.Write(line, 0, line.Length);
                try { return new MnetCommandFrame(reader.ReadLine()).Command.ToCommand(); }
                catch (IOException) { return ""; } // no answer on the bus
            }

            public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands)
            {
                rxCommands = new string[txCommands.Length];
                for (int i = 0; i < txCommands.Length; i++) rxCommands[i] = Poll(txAddresses[i], txCommands[i], requestID, isVirtualCommands[i]);
            }

            public string Poll(int txAddress, string txCommand, string requestID) => Poll(txAddress, txCommand, requestID, false);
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
        public void Polling_HandsEachRequestItsOwnReply_AndAnAbsentUnitNone()
        {
            string atrReply = MnetRecieveCommands.UnitAtrMon + "8001";
            string modeReply = MnetRecieveCommands.ModeMonRes + "02";
            string table = Path.GetTempFileName();
            File.WriteAllText(table, string.Format("{0:X2} {1} {2}\n{0:X2} {3} {4}\n",
                Unit, MnetSendCommands.UnitAtrMon, atrReply, MnetSendCommands.ModeMon, modeReply));
            var server = new MnetConverterServer(table);
            server.Start(0);
            try
            {
                using (var client = new TcpClient("127.0.0.1", server.Port))
                {
                    // What the facade's Connect builds over the driver; the host starts and closes it.
                    var manager = new MonitorManager(new ConverterLink(client.GetStream()), null,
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
