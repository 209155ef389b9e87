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

namespace Selvaro.Framework.Tests
{
    /// <summary>
    /// The serial link to the converter as the 022 engine uses it (Poll and MultiPoll), to the stand-in
    /// converter (stubs/MnetConverter) over TCP, one frame a line with 022's own frame class. The 023
    /// converter driver MNFactory would create reads its frame strings (ResourceStrings, a hidden table)
    /// in its constructor (see Mnet/MnetEngineTests), so the tests use this link in its place.
    /// </summary>
    internal sealed class ConverterLink : IMnet
    {
        private readonly StreamReader reader;
        private readonly NetworkStream stream;

        public ConverterLink(NetworkStream stream)
        {
            this.stream = stream;
            stream.ReadTimeout = 1000;
            reader = new StreamReader(stream, Encoding.ASCII);
        }

        /// <summary>How long a poll waits for an answer (ms) before taking the unit as silent.</summary>
        internal int ReadTimeout { set => stream.ReadTimeout = value; }

        /// <summary>Runs the job over a link to a stand-in converter serving the unit table (lines "address request reply").</summary>
        internal static void WithLink(string unitTable, Action<ConverterLink> job)
        {
            string table = Path.GetTempFileName();
            File.WriteAllText(table, unitTable);
            var server = new MnetConverterServer(table);
            server.Start(0);
            try
            {
                using (var client = new TcpClient("127.0.0.1", server.Port))
                {
                    job(new ConverterLink(client.GetStream()));
                }
            }
            finally
            {
                server.Stop();
                File.Delete(table);
            }
        }

        /// <summary>The facade behind its gate (its constructor's key check, SKManager, is not entered),
        /// polling the stand-in's units through a started monitor manager.</summary>
        internal static void WithFacade(string unitTable, Action<MainteToolNetLibrary> job)
        {
            WithLink(unitTable, link =>
            {
                var lib = (MainteToolNetLibrary)FormatterServices.GetUninitializedObject(typeof(MainteToolNetLibrary));
                lib.MonManager = new MonitorManager(link, null, OperateMode.ConnectDeviceType.MnConverter, CultureInfo.InvariantCulture);
                lib.MonManager.Start();
                try
                {
                    job(lib);
                }
                finally
                {
                    lib.MonManager.Close();
                }
            });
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
}
