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
using CommandSender = Selvaro.Framework.MaintenanceTool.MtNetLibrary.CommandSender.CommandSender;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 CommandSender: a drive operation sent through the facade's monitor manager to the
    /// converter stand-in. The facade's constructor is behind its key check (SKManager) and the 023
    /// converter driver reads hidden frame strings (see Mnet/MnetEngineTests), so the test takes the
    /// facade as the gate would have handed it over (not constructed here) with a monitor manager
    /// over a line link to the stand-in, one frame a line as 022's own frame class writes it.
    /// </summary>
    public class CommandSenderTests
    {
        private const int Unit = 0x05;

        private sealed class LineLink : IMnet
        {
            private readonly NetworkStream stream;
            private readonly StreamReader reader;

            public LineLink(NetworkStream stream)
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
                catch (IOException) { return ""; }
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

        /// <summary>The facade behind its gate, polling the stand-in's units (table lines "address prefix reply").</summary>
        internal static void WithFacade(string unitTable, Action<MainteToolNetLibrary> job)
        {
            string table = Path.GetTempFileName();
            File.WriteAllText(table, unitTable);
            var server = new MnetConverterServer(table);
            server.Start(0);
            try
            {
                using (var client = new TcpClient("127.0.0.1", server.Port))
                {
                    var lib = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                    lib.MonManager = new MonitorManager(new LineLink(client.GetStream()), null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
                    lib.MonManager.Start();
                    try
                    {
                        job(lib);
                    }
                    finally
                    {
                        lib.MonManager.Close();
                    }
                }
            }
            finally
            {
                server.Stop();
                File.Delete(table);
            }
        }

        [Fact]
        public void DamperIsMonitored_ButTheSetReplyStopsAtItsHiddenNgCode()
        {
            string set = MnetCommandsGenerator.SetDamper(Unit, eDamper.Lossnay).RequestCommand;
            string table = string.Format("{0:X2} {1} {2}00\n{0:X2} {3} {4}00\n",
                Unit, MnetSendCommands.DumperOpeMon, MnetRecieveCommands.DamperMonRes, set, MnetRecieveCommands.DamperSetRes);

            WithFacade(table, lib =>
            {
                var sender = new CommandSender(lib);
                eDamper damper;
                Assert.Equal(MnetCommandAnalyzerResult.OK, sender.MonitorDamper(Unit, out damper));
                Assert.Equal(eDamper.Lossnay, damper);

                // The set goes out and is answered; judging the answer needs the NG code tv.dae(),
                // a hidden string that is not in the checkout.
                Assert.Throws<ArgumentOutOfRangeException>(() => sender.SendDamper(Unit, eDamper.Lossnay));
            });
        }
    }
}
