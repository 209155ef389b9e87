// Stand-in for the data logger (the data storage device on the M-NET) that StorageServer (004) drives:
// HTTP POST of Shift_JIS XML <command> requests to /data_logger.cgi, answered from the logger's own
// state (clock, requests with alias/comment/MTDX option, begin and fin times, the uploaded polling
// sequence, the csv files it records), and an FTP server that serves each request's csv files
// (<root>/<RequestID>/*.txt). While a monitor runs it polls the uploaded sequence against the M-NET
// units it holds (address -> reply data) and records each frame sent and received as a csv line.
// Listens on 127.0.0.1 only. Start: mono DataLogger.exe <httpPort> <ftpPort> <rootFolder> [<unitAddress>=<replyHex> ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DataLoggerStub
{
    public sealed class LoggerRequest
    {
        public string Alias = "";
        public string Comment = "";
        public string Option = "";
        public DateTime? Begin;
        public DateTime? Fin;
        public bool Started;
    }

    public sealed class DataLogger : IDisposable
    {
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private const string TimeFormat = "yyyy/MM/dd HH:mm:ss";
        private readonly TcpListener http;
        private readonly TcpListener ftp;
        private readonly Timer engine;
        private readonly object sync = new object();

        public string Root { get; }
        public string Version = "1.00";
        public long Capacity = 64L * 1024 * 1024;
        public bool ClockSet = true;
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public readonly Dictionary<string, LoggerRequest> Requests = new Dictionary<string, LoggerRequest>();
        /// <summary>The M-NET units on the bus: address -> the data bytes (hex) each answers with.</summary>
        public readonly Dictionary<int, string> Units = new Dictionary<int, string>();
        public List<string[]> Sequence = new List<string[]>();
        public int SequenceInterval = 60;
        public string Running;
        /// <summary>How many of the next commands find the logger still busy (answered "busy", not carried out).</summary>
        public int BusyReplies;
        private DateTime nextCycle;

        public DataLogger(string root, int httpPort = 0, int ftpPort = 0)
        {
            Root = Path.GetFullPath(root);
            Directory.CreateDirectory(Root);
            foreach (string dir in Directory.GetDirectories(Root))
                Requests[Path.GetFileName(dir)] = new LoggerRequest();
            http = new TcpListener(IPAddress.Loopback, httpPort);
            http.Start();
            ftp = new TcpListener(IPAddress.Loopback, ftpPort);
            ftp.Start();
            new Thread(() => Accept(http, ServeHttp)) { IsBackground = true }.Start();
            new Thread(() => Accept(ftp, ServeFtp)) { IsBackground = true }.Start();
            engine = new Timer(_ => Tick(), null, 1000, 1000);
        }

        public int HttpPort => ((IPEndPoint)http.LocalEndpoint).Port;
        public int FtpPort => ((IPEndPoint)ftp.LocalEndpoint).Port;
        public DateTime Clock => DateTime.Now + ClockOffset;

        public static void Main(string[] args)
        {
            using (var logger = new DataLogger(args[2], int.Parse(args[0]), int.Parse(args[1])))
            {
                foreach (string unit in args.Skip(3))
                    logger.Units[int.Parse(unit.Split('=')[0])] = unit.Split('=')[1];
                Console.WriteLine("data logger: http 127.0.0.1:{0}, ftp 127.0.0.1:{1}, files {2}", logger.HttpPort, logger.FtpPort, logger.Root);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private bool disposed;

        public void Dispose()
        {
            lock (sync) disposed = true;
            engine.Dispose();
            http.Stop();
            ftp.Stop();
        }

        private static void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => { using (client) { try { serve(client); } catch (IOException) { } catch (SocketException) { } } }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        // ---- HTTP: POST /data_logger.cgi ----

        private void ServeHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            var head = new List<byte>();
            while (head.Count < 4 || !(head[head.Count - 4] == '\r' && head[head.Count - 3] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 1] == '\n'))
            {
                int b = stream.ReadByte();
                if (b < 0) return;
                head.Add((byte)b);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Any(l => l.Equals("Expect: 100-continue", StringComparison.OrdinalIgnoreCase)))
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
            int length = lines.Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
            var body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) return;
                read += n;
            }
            string status = "200 OK";
            byte[] reply;
            string[] requestLine = lines[0].Split(' ');
            if (requestLine[0] != "POST" || requestLine[1] != "/data_logger.cgi")
            {
                status = "404 Not Found";
                reply = new byte[0];
            }
            else
            {
                // The body's declaration names whatever the sender's default encoding is; the bytes are Shift_JIS.
                string text = Sjis.GetString(body);
                reply = Sjis.GetBytes("<?xml version=\"1.0\" encoding=\"Shift_JIS\"?>" + Handle(text));
            }
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=Shift_JIS\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(header, 0, header.Length);
            stream.Write(reply, 0, reply.Length);
            stream.Flush();
        }

        private static string Success(params object[] comment) => new XElement("response", new XAttribute("reply", "success"), new XElement("comment", comment)).ToString(SaveOptions.DisableFormatting);
        private static string Failure(string why) => new XElement("response", new XAttribute("reply", "failure"), new XElement("comment", why)).ToString(SaveOptions.DisableFormatting);

        /// <summary>Answers one &lt;command&gt; document.</summary>
        public string Handle(string xml)
        {
            XElement command;
            try
            {
                command = XElement.Parse(xml.Substring(xml.IndexOf("<command", StringComparison.Ordinal)));
            }
            catch (Exception ex)
            {
                return Failure("bad xml: " + ex.Message);
            }
            lock (sync)
            {
                if (BusyReplies > 0)
                {
                    BusyReplies--;
                    return Failure("busy");
                }
                try
                {
                    return Command(command);
                }
                catch (Exception ex)
                {
                    return Failure(ex.Message);
                }
            }
        }

        private string Command(XElement command)
        {
            switch ((string)command.Attribute("mode"))
            {
                case "comp_info": return CompInfo(command.Element("comp_info")?.Elements().FirstOrDefault());
                case "config": return SetClock((string)command.Element("config")?.Attribute("set_time"));
                case "seq":
                    if ((string)command.Element("sequence_ctrl")?.Attribute("mode") != "stop") return Failure("unknown sequence_ctrl");
                    Stop();
                    return Success();
                case "upload": return Upload(command.Element("upload")?.Element("sequence")?.Element("main_script"));
                case "mnet_cmd": return MnetCommand(command.Element("mnet_cmd"));
                default: return Failure("unknown mode");
            }
        }

        private string CompInfo(XElement e)
        {
            if (e == null) return Failure("no comp_info request");
            string dir = (string)e.Attribute("csv_dir");
            string type = (string)e.Attribute("cmdtype");
            switch (e.Name.LocalName)
            {
                case "get_config":
                    if (e.Attribute("version") != null) return Success(new XElement("get_config", new XAttribute("version", Version)));
                    return Success(new XElement("get_config", new XAttribute("set_time", ClockSet ? Clock.ToString(TimeFormat) : "----/--/-- --:--:--")));
                case "objs_csv":
                    if (type == "get" && dir == "*.*")
                        return Success(new XElement("objs_csv", Requests.Keys.OrderBy(k => k).Select(k => new XElement("inform_csv", new XAttribute("csv_dir", k)))));
                    if (!Requests.ContainsKey(dir)) return Failure("no such csv_dir");
                    string pattern = (string)e.Attribute("csv_name") ?? "*.*";
                    if (type == "get")
                        return Success(new XElement("objs_csv", Directory.GetFiles(DirOf(dir), pattern).Select(Path.GetFileName).OrderBy(f => f).Select(f => new XElement("inform_csv", new XAttribute("csv_name", f)))));
                    if (type != "del_obj") return Failure("unknown cmdtype");
                    if (Running == dir) return Failure("monitor running");
                    Directory.Delete(DirOf(dir), true);
                    Requests.Remove(dir);
                    return Success();
                case "inform_csv":
                    return InformCsv(e, dir, type);
                case "inform_seq":
                    return InformSeq(e, dir, type);
                default:
                    return Failure("unknown comp_info request");
            }
        }

        private string InformCsv(XElement e, string dir, string type)
        {
            if (string.IsNullOrEmpty(dir)) return Failure("no csv_dir");
            if (type == "set")
            {
                if (!Requests.TryGetValue(dir, out LoggerRequest made))
                {
                    Requests[dir] = made = new LoggerRequest();
                    Directory.CreateDirectory(DirOf(dir));
                }
                made.Option = e.Value;
                if (e.Attribute("alias") != null) made.Alias = (string)e.Attribute("alias");
                if (e.Attribute("comment") != null) made.Comment = (string)e.Attribute("comment");
                return Success();
            }
            if (!Requests.TryGetValue(dir, out LoggerRequest r)) return Failure("no such csv_dir");
            if (e.Attribute("alias") != null || e.Attribute("comment") != null)
                return Success(new XElement("inform_csv", new XAttribute("csv_dir", dir), new XAttribute("alias", r.Alias), new XAttribute("comment", r.Comment)));
            return Success(new XElement("inform_csv", new XAttribute("csv_dir", dir), r.Option));
        }

        private string InformSeq(XElement e, string dir, string type)
        {
            if (type == "get" && e.Attribute("available_size") != null)
            {
                long used = Directory.GetFiles(Root, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
                return Success(new XElement("inform_seq", new XAttribute("available_size", Math.Max(0, Capacity - used))));
            }
            if (dir == null || !Requests.TryGetValue(dir, out LoggerRequest r)) return Failure("no such csv_dir");
            if (type == "get")
            {
                var reply = new XElement("inform_seq", new XAttribute("csv_dir", dir),
                    new XAttribute("begin_time", r.Begin?.ToString(TimeFormat) ?? ""), new XAttribute("fin_time", r.Fin?.ToString(TimeFormat) ?? ""));
                if (e.Attribute("seq_sts") != null) reply.Add(new XAttribute("seq_sts", Running == dir ? "ON" : "OFF"));
                return Success(reply);
            }
            if (type != "set") return Failure("unknown cmdtype");
            if (Running != null) Stop();
            if (!TryTime((string)e.Attribute("begin_time"), out DateTime? begin) || !TryTime((string)e.Attribute("fin_time"), out DateTime? fin))
                return Failure("bad time");
            r.Begin = begin ?? Clock;
            r.Fin = fin;
            r.Started = false;
            Running = dir;
            Tick();
            return Success();
        }

        private static bool TryTime(string text, out DateTime? time)
        {
            time = null;
            if (string.IsNullOrEmpty(text) || text == "?") return true;
            if (!DateTime.TryParseExact(text, new[] { TimeFormat, "yyyy/M/d H:m:s" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t)) return false;
            time = t;
            return true;
        }

        private string SetClock(string text)
        {
            if (text == null || !DateTime.TryParseExact(text, new[] { "yy/MM/dd H:mm:ss", "yy/M/d H:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
                return Failure("bad set_time");
            ClockOffset = t - DateTime.Now;
            ClockSet = true;
            return Success();
        }

        private string Upload(XElement script)
        {
            if (script == null) return Failure("no main_script");
            if (!int.TryParse((string)script.Attribute("interval"), out int interval) || interval <= 0) return Failure("bad interval");
            SequenceInterval = interval;
            Sequence = script.Elements("mnet_cmd").Select(c => c.Attributes().Select(a => a.Value).ToArray()).ToList();
            return Success();
        }

        private string MnetCommand(XElement cmd)
        {
            if (cmd == null) return Failure("no mnet_cmd");
            string frame = string.Concat(cmd.Attributes().Select(a => a.Value));
            if (frame.Length < 10) return Failure("short frame");
            string reply = Answer(frame);
            return Success(reply ?? "TIMEOUT");
        }

        /// <summary>The unit addressed by the frame (PR SA DA CC BC data...) answers, or null when none is there.</summary>
        private string Answer(string frame)
        {
            int address = Convert.ToInt32(frame.Substring(4, 2), 16);
            if (!Units.TryGetValue(address, out string data)) return null;
            string head = frame.Length >= 14 ? frame.Substring(10, 2) + (Convert.ToInt32(frame.Substring(12, 2), 16) | 0x80).ToString("X2") : "";
            string body = head + data;
            string reply = frame.Substring(0, 2) + frame.Substring(4, 2) + frame.Substring(2, 2) + frame.Substring(6, 2) + (body.Length / 2).ToString("X2") + body;
            return reply + Checksum(reply);
        }

        private static string Checksum(string hex)
        {
            int sum = 0;
            for (int i = 0; i + 1 < hex.Length; i += 2) sum += Convert.ToInt32(hex.Substring(i, 2), 16);
            return ((0x100 - (sum & 0xFF)) & 0xFF).ToString("X2");
        }

        // ---- the monitor engine ----

        private string DirOf(string request) => Path.Combine(Root, request);

        private void Tick()
        {
            lock (sync)
            {
                if (disposed || Running == null || !Requests.TryGetValue(Running, out LoggerRequest r)) return;
                DateTime now = Clock;
                if (r.Fin.HasValue && now >= r.Fin.Value) { Stop(); return; }
                if (!r.Started && now >= r.Begin)
                {
                    r.Started = true;
                    Record(now, "X", "MONITOR");
                    nextCycle = now;
                }
                if (r.Started && now >= nextCycle)
                {
                    foreach (string[] cmd in Sequence)
                    {
                        // The sequence's frames carry no source address: the logger (address 00) puts its own in.
                        string sent = cmd[0] + "00" + string.Concat(cmd.Skip(1));
                        sent += Checksum(sent);
                        Record(Clock, "T", sent);
                        string answer = Answer(sent);
                        if (answer != null) Record(Clock, "R", answer);
                    }
                    nextCycle = now.AddSeconds(SequenceInterval);
                }
            }
        }

        private void Stop()
        {
            if (Running != null && Requests.TryGetValue(Running, out LoggerRequest r) && r.Started && (!r.Fin.HasValue || r.Fin > Clock)) r.Fin = Clock;
            Running = null;
        }

        private void Record(DateTime at, string kind, string frame)
        {
            string file = Path.Combine(DirOf(Running), Requests[Running].Begin.Value.ToString("yyyyMMddHHmmss") + ".txt");
            File.AppendAllText(file, at.ToString("yy,MM,dd,HH,mm,ss", CultureInfo.InvariantCulture) + "," + kind + "," + frame + "\r\n", Sjis);
        }

        // ---- FTP: the csv files, read-only ----

        private void ServeFtp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            void Reply(string line) { byte[] b = Encoding.ASCII.GetBytes(line + "\r\n"); stream.Write(b, 0, b.Length); }
            Reply("220 data logger");
            string user = null, cwd = "/";
            bool loggedIn = false;
            TcpListener passive = null;
            try
            {
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    int space = line.IndexOf(' ');
                    string verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                    string arg = space < 0 ? "" : line.Substring(space + 1);
                    if (!loggedIn && verb != "USER" && verb != "PASS" && verb != "QUIT") { Reply("530 Not logged in"); continue; }
                    switch (verb)
                    {
                        case "USER": user = arg; Reply("331 Password required"); break;
                        case "PASS":
                            loggedIn = user == "ftp" && arg == "ftp";
                            Reply(loggedIn ? "230 Logged in" : "530 Login incorrect");
                            break;
                        case "PWD": Reply("257 \"" + cwd + "\""); break;
                        case "CWD":
                            string target = FtpPath(cwd, arg);
                            if (Directory.Exists(Path.Combine(Root, target.TrimStart('/')))) { cwd = target; Reply("250 OK"); }
                            else Reply("550 No such directory");
                            break;
                        case "TYPE": Reply("200 Type set"); break;
                        case "SYST": Reply("215 UNIX Type: L8"); break;
                        case "OPTS": Reply("200 OK"); break;
                        case "PASV":
                            passive?.Stop();
                            passive = new TcpListener(IPAddress.Loopback, 0);
                            passive.Start();
                            int port = ((IPEndPoint)passive.LocalEndpoint).Port;
                            Reply("227 Entering Passive Mode (127,0,0,1," + (port >> 8) + "," + (port & 0xFF) + ")");
                            break;
                        case "RETR":
                            string file = Path.Combine(Root, FtpPath(cwd, arg).TrimStart('/'));
                            if (passive == null) { Reply("425 Use PASV first"); break; }
                            if (!File.Exists(file) || !Path.GetFullPath(file).StartsWith(Root + Path.DirectorySeparatorChar, StringComparison.Ordinal)) { Reply("550 No such file"); break; }
                            Reply("150 Opening data connection");
                            using (TcpClient data = passive.AcceptTcpClient())
                            {
                                byte[] content = File.ReadAllBytes(file);
                                data.GetStream().Write(content, 0, content.Length);
                            }
                            passive.Stop();
                            passive = null;
                            Reply("226 Transfer complete");
                            break;
                        case "QUIT": Reply("221 Bye"); return;
                        default: Reply("502 Not implemented"); break;
                    }
                }
            }
            finally
            {
                passive?.Stop();
            }
        }

        private static string FtpPath(string cwd, string arg)
        {
            string path = arg.StartsWith("/") ? arg : cwd.TrimEnd('/') + "/" + arg;
            return "/" + string.Join("/", path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
