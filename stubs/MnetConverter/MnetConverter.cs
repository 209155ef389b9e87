// Stand-in for the M-NET converter (the box between a COM port and the M-NET bus) that the 023
// serial drivers (DirectSerialPort / ModemConverterPort under MnetConverter, MnetConverterDriver,
// FastConnectConverter, BasicConverter) talk to. It reads hex frames as MNConverterCommon builds
// them, one a line: header, source address, destination address, frame type, byte count, payload,
// checksum (two's complement of the byte sum), then the line terminator (CR and/or LF). A frame to a
// unit in its table is answered with a frame from that unit back to the sender: header + 1
// (request -> reply), same frame type, the unit's reply payload, its checksum, then CR LF (the
// drivers read lines and trim them).
// Broadcasts (header bit 0x40), bad checksums, other lines and absent units get no answer.
// The converter's own commands (initialisation, own address) are strings of the drivers' hidden
// table, so this stand-in does not know them and answers only M-NET frames.
// Listens on 127.0.0.1 only. Start: mono MnetConverter.exe <port> <unitTable>
// A serial driver reaches it through a pseudo-terminal:
//   socat pty,link=/tmp/ttyMNET0,raw,echo=0 tcp:127.0.0.1:<port>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MnetConverterStub
{
    public sealed class MnetConverterServer
    {
        // address -> (request payload prefix -> reply payload)
        private readonly Dictionary<int, Dictionary<string, string>> units = new Dictionary<int, Dictionary<string, string>>();
        private TcpListener listener;

        public int Port { get; private set; }

        public MnetConverterServer(string unitTablePath)
        {
            foreach (string raw in File.ReadAllLines(unitTablePath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int address = int.Parse(f[0], NumberStyles.HexNumber);
                if (!units.ContainsKey(address)) units[address] = new Dictionary<string, string>();
                units[address][f[1].ToUpperInvariant()] = f[2].ToUpperInvariant();
            }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StringBuilder line = new StringBuilder();
                int b;
                try
                {
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        char c = (char)b;
                        if (c == '\r' || c == '\n')
                        {
                            if (line.Length > 0) Answer(stream, line.ToString());
                            line.Clear();
                            continue;
                        }
                        line.Append(c);
                    }
                }
                catch (IOException) { }
            }
        }

        private void Answer(NetworkStream stream, string frame)
        {
            string reply = Reply(frame.Trim());
            Console.WriteLine("rx " + frame + (reply == null ? "" : "  tx " + reply));
            if (reply == null) return;
            byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The answer to one line, or null when the network would stay silent.</summary>
        public string Reply(string frame)
        {
            byte[] data = ToBytes(frame);
            // header, source, destination, type, count, payload, checksum
            if (data == null || data.Length < 6 || data.Length != 6 + data[4]) return null;
            if (data.Aggregate(0, (sum, x) => sum + x) % 256 != 0) return null;
            int header = data[0], source = data[1], destination = data[2], type = data[3];
            if ((header & 0x40) != 0) return null;
            Dictionary<string, string> unit;
            if (!units.TryGetValue(destination, out unit)) return null;
            string payload = frame.Substring(10, data[4] * 2).ToUpperInvariant();
            string key = unit.Keys.Where(k => payload.StartsWith(k)).OrderByDescending(k => k.Length).FirstOrDefault();
            if (key == null) return null;
            string answer = unit[key];
            string body = (header + 1).ToString("X2") + destination.ToString("X2") + source.ToString("X2") + type.ToString("X2") + (answer.Length / 2).ToString("X2") + answer;
            int total = ToBytes(body).Aggregate(0, (sum, x) => sum + x);
            return body + ((~total + 1) & 255).ToString("X2");
        }

        private static byte[] ToBytes(string hex)
        {
            if (hex.Length % 2 != 0) return null;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i])) return null;
            }
            return bytes;
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: MnetConverter.exe <port> <unitTable>");
                return;
            }
            MnetConverterServer server = new MnetConverterServer(args[1]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("M-NET converter stand-in on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
